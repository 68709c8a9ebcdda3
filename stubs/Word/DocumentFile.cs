// Stand-in for Word's file formats: a document is saved as a small XML file of this stand-in's
// own (text, styles, bookmarks, hyperlinks, tables). A file that is not such XML opens as plain
// text: each line is a paragraph, and consecutive lines with tabs make a table whose cells are
// the tab-separated parts.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
    internal static class DocumentFile
    {
        /// <summary>
        /// Word opens its own binary and Open XML formats. This stub reads only its own XML and
        /// treats any other file as plain text. Word would keep the tabs of such a text file as
        /// characters inside paragraphs rather than build a table from them.
        /// </summary>
        public static Document Load(Application application, string path)
        {
            string content = File.ReadAllText(path);
            XElement root = null;
            try
            {
                root = XElement.Parse(content);
            }
            catch (System.Xml.XmlException)
            {
            }
            var document = new Document(application, path, Path.GetFileName(path), "");
            if (root != null && root.Name == "document")
                Read(document, root);
            else
                ReadText(document, content);
            return document;
        }

        private static void ReadText(Document document, string content)
        {
            var text = new StringBuilder();
            Table table = null;
            foreach (var line in content.Replace("\r\n", "\n").TrimEnd('\n').Split('\n'))
            {
                if (line.Contains("\t"))
                {
                    if (table == null)
                        document.tables.Add(table = new Table());
                    int row = table.cells.Count == 0 ? 1 : table.cells.Last().RowIndex + 1;
                    foreach (var cellText in line.Split('\t'))
                    {
                        int start = text.Length;
                        text.Append(cellText).Append("\r\a");
                        table.cells.Add(new Cell { document = document, table = table, RowIndex = row, Start = start, End = text.Length });
                    }
                    text.Append("\r\a");
                }
                else
                {
                    table = null;
                    text.Append(line).Append('\r');
                }
            }
            document.text = text.Length == 0 ? "\r" : text.ToString();
        }

        private static void Read(Document document, XElement root)
        {
            document.text = Unescape((string)root.Element("text"));
            foreach (var e in root.Elements("style"))
                document.Styles.Add((string)e.Attribute("name"), (WdStyleType)(int)e.Attribute("type")).Font.Bold = (int)e.Attribute("bold");
            var styles = document.Styles.Cast<Style>().ToList();
            foreach (var e in root.Elements("run"))
                document.styleRuns.Add(new StyleRun { document = document, Start = (int)e.Attribute("start"), End = (int)e.Attribute("end"), Style = styles.First(s => s.NameLocal == (string)e.Attribute("style")) });
            foreach (var e in root.Elements("bookmark"))
                document.bookmarks.Add(new Bookmark { document = document, Name = (string)e.Attribute("name"), Start = (int)e.Attribute("start"), End = (int)e.Attribute("end") });
            foreach (var e in root.Elements("hyperlink"))
                document.hyperlinks.Add(new Hyperlink
                {
                    document = document, Start = (int)e.Attribute("start"), End = (int)e.Attribute("end"),
                    Address = (string)e.Attribute("address"), SubAddress = (string)e.Attribute("subaddress"), screenTip = (string)e.Attribute("screentip")
                });
            foreach (var t in root.Elements("table"))
            {
                var table = new Table();
                foreach (var e in t.Elements("cell"))
                    table.cells.Add(new Cell { document = document, table = table, RowIndex = (int)e.Attribute("row"), Start = (int)e.Attribute("start"), End = (int)e.Attribute("end") });
                document.tables.Add(table);
            }
        }

        /// <summary>
        /// Word's Save writes the format that matches the document's file type. This stub always
        /// writes its XML, whatever the extension, so a ".doc" saved here can be read back only by
        /// this Load.
        /// </summary>
        public static void Save(Document document, string path)
        {
            var root = new XElement("document",
                new XElement("text", Escape(document.text)),
                document.Styles.Cast<Style>().Select(s => new XElement("style", new XAttribute("name", s.NameLocal), new XAttribute("type", (int)s.Type), new XAttribute("bold", s.Font.Bold))),
                document.styleRuns.Select(r => new XElement("run", new XAttribute("style", r.Style.NameLocal), Position(r))),
                document.bookmarks.Select(b => new XElement("bookmark", new XAttribute("name", b.Name), Position(b))),
                document.hyperlinks.Select(h => new XElement("hyperlink", new XAttribute("address", h.Address ?? ""), new XAttribute("subaddress", h.SubAddress ?? ""),
                    new XAttribute("screentip", h.ScreenTip ?? ""), Position(h))),
                document.tables.Select(t => new XElement("table", t.cells.Select(c => new XElement("cell", new XAttribute("row", c.RowIndex), Position(c))))));
            root.Save(path);
        }

        private static XAttribute[] Position(Span span)
        {
            return new[] { new XAttribute("start", span.Start), new XAttribute("end", span.End) };
        }

        /// <summary>
        /// XML cannot hold "\a" nor keep "\r": the text is written with backslash escapes.
        /// </summary>
        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\a", "\\a");
        }

        private static string Unescape(string text)
        {
            var result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    char c = text[++i];
                    result.Append(c == 'r' ? '\r' : c == 'a' ? '\a' : c);
                }
                else
                    result.Append(text[i]);
            }
            return result.ToString();
        }
    }
}
