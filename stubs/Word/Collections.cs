// Stand-in for Word's object model (Microsoft.Office.Interop.Word): bookmarks, hyperlinks,
// styles and tables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Bookmarks of a document, by name, or of a range, by position.
    /// </summary>
    public class Bookmarks : IEnumerable
    {
        private readonly Document document;
        private readonly List<Bookmark> items;

        internal Bookmarks(Document document, IEnumerable<Bookmark> items)
        {
            this.document = document;
            this.items = items.ToList();
        }

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// By 1-based index or by name.
        /// </summary>
        public Bookmark Item(ref object Index)
        {
            var name = Index as string;
            return name != null ? items.First(b => b.Name == name) : items[(int)Index - 1];
        }

        /// <summary>
        /// Marks the range with a bookmark; a bookmark of the same name moves there.
        /// </summary>
        public Bookmark Add(string Name, ref object Range)
        {
            var range = (Range)Range;
            document.bookmarks.RemoveAll(b => b.Name == Name);
            var bookmark = new Bookmark { document = document, Name = Name, Start = range.Start, End = range.End };
            document.bookmarks.Add(bookmark);
            document.OnChanged();
            return bookmark;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class Bookmark : Span
    {
        public string Name { get; internal set; }

        public Application Application
        {
            get { return document.Application; }
        }

        /// <summary>
        /// Removes the bookmark; the text stays.
        /// </summary>
        public void Delete()
        {
            document.bookmarks.Remove(this);
            document.OnChanged();
        }
    }

    public class Hyperlinks : IEnumerable
    {
        private readonly Document document;
        private readonly List<Hyperlink> items;

        internal Hyperlinks(Document document, IEnumerable<Hyperlink> items)
        {
            this.document = document;
            this.items = items.ToList();
        }

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Replaces the anchor's text with TextToDisplay and makes it a link to Address#SubAddress.
        /// </summary>
        public Hyperlink Add(object Anchor, ref object Address, ref object SubAddress, ref object ScreenTip, ref object TextToDisplay, ref object Target)
        {
            // The Target argument is ignored in this stub, while Word keeps it as the frame or
            // window the link opens in.
            var anchor = (Range)Anchor;
            string text = TextToDisplay as string ?? anchor.Text;
            int start = anchor.Start;
            document.hyperlinks.RemoveAll(h => h.Overlaps(anchor.Start, anchor.End));
            document.Replace(anchor.Start, anchor.End, text);
            var hyperlink = new Hyperlink
            {
                document = document, Start = start, End = start + text.Length,
                Address = Address as string, SubAddress = SubAddress as string, screenTip = ScreenTip as string
            };
            document.hyperlinks.Add(hyperlink);
            document.OnChanged();
            return hyperlink;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class Hyperlink : Span
    {
        internal string screenTip;

        public string Address { get; internal set; }

        public string SubAddress { get; internal set; }

        public string ScreenTip
        {
            get { return screenTip; }
            set { screenTip = value; document.OnChanged(); }
        }

        /// <summary>
        /// Only readable in this stub, while in Word TextToDisplay, Address and SubAddress can also
        /// be set on an existing link.
        /// </summary>
        public string TextToDisplay
        {
            get { return Range.Text; }
        }
    }

    public class Styles : IEnumerable
    {
        /// <summary>
        /// The list starts empty in this stub, while a Word document comes with built-in styles
        /// such as Normal and Heading 1 that a lookup by name finds.
        /// </summary>
        private readonly List<Style> items = new List<Style>();

        /// <summary>
        /// Word refuses a name that is taken.
        /// </summary>
        public Style Add(string Name, object Type)
        {
            if (items.Any(s => s.NameLocal == Name))
                throw new ArgumentException("The style name '" + Name + "' already exists.");
            // When Type is left as Type.Missing, this cast throws in this stub, while Word then
            // creates a paragraph style.
            var style = new Style { NameLocal = Name, Type = (WdStyleType)Type };
            items.Add(style);
            return style;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class Style
    {
        public Style()
        {
            Font = new Font();
        }

        public string NameLocal { get; internal set; }

        public WdStyleType Type { get; internal set; }

        public Font Font { get; private set; }

        public object NextParagraphStyle
        {
            get { return null; }
        }
    }

    public class Font
    {
        public int Bold { get; set; }
    }

    public class Tables
    {
        private readonly List<Table> items;

        internal Tables(List<Table> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }
    }

    /// <summary>
    /// Rows of cells; each cell's text ends with the end-of-cell mark "\r\a".
    /// </summary>
    public class Table
    {
        internal readonly List<Cell> cells = new List<Cell>();
    }

    public class Cells
    {
        private readonly List<Cell> items;

        internal Cells(List<Cell> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public Cell this[int index]
        {
            get { return items[index - 1]; }
        }
    }

    public class Cell : Span
    {
        internal Table table;

        public int RowIndex { get; internal set; }

        /// <summary>
        /// The next cell in reading order; null after the last.
        /// </summary>
        public Cell Next
        {
            get
            {
                int index = table.cells.IndexOf(this) + 1;
                return index < table.cells.Count ? table.cells[index] : null;
            }
        }
    }
}
