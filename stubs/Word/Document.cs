// Stand-in for Word's object model (Microsoft.Office.Interop.Word): a document is its text, with
// paragraph marks "\r" and end-of-cell marks "\r\a", and the spans laid over it: bookmarks,
// hyperlinks, character styles and table cells. An edit shifts the spans after it, as in Word.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public partial class Document
    {
        internal string text;
        internal readonly List<Bookmark> bookmarks = new List<Bookmark>();
        internal readonly List<Hyperlink> hyperlinks = new List<Hyperlink>();
        internal readonly List<StyleRun> styleRuns = new List<StyleRun>();
        internal readonly List<Table> tables = new List<Table>();
        private Window window;

        internal Document(Application application, string fullName, string name, string text)
        {
            Application = application;
            FullName = fullName ?? name;
            Name = name;
            Path = fullName == null ? "" : System.IO.Path.GetDirectoryName(fullName);
            this.text = text;
            Styles = new Styles();
        }

        /// <summary>
        /// Raised after every change of the text or of its spans.
        /// </summary>
        internal event Action Changed;

        public Application Application { get; private set; }

        public string FullName { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// The folder of the file; empty while the document has not been saved.
        /// </summary>
        public string Path { get; private set; }

        public bool ReadOnly { get; internal set; }

        public Styles Styles { get; private set; }

        public Bookmarks Bookmarks
        {
            get { return new Bookmarks(this, bookmarks.OrderBy(b => b.Name, StringComparer.OrdinalIgnoreCase)); }
        }

        public Hyperlinks Hyperlinks
        {
            get { return new Hyperlinks(this, hyperlinks); }
        }

        public Range Content
        {
            get { return new Range(this, 0, text.Length); }
        }

        /// <summary>
        /// The document's window; null for a document opened without one.
        /// </summary>
        public Window ActiveWindow
        {
            get { return window; }
        }

        public Range Range(object Start, object End)
        {
            return new Range(this, (int)Start, (int)End);
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            var closing = window;
            window = null;
            if (closing != null)
                closing.Form.Close();
            Application.OnClosed(this, closing != null);
        }

        /// <summary>
        /// Opens the document at Address in a window, or activates its window, and selects the
        /// bookmark named SubAddress.
        /// </summary>
        public void FollowHyperlink(ref object Address, ref object SubAddress, ref object NewWindow, ref object AddHistory,
            ref object ExtraInfo, ref object Method, ref object HeaderInfo)
        {
            var target = Application.Documents.OpenInWindow(Address);
            target.ActiveWindow.Activate();
            string name = SubAddress as string;
            var bookmark = target.bookmarks.FirstOrDefault(b => b.Name == name);
            if (bookmark != null)
                bookmark.Range.Select();
        }

        /// <summary>
        /// Writes the document to its file.
        /// </summary>
        public void Save()
        {
            DocumentFile.Save(this, FullName);
        }

        public void SaveAs(string fileName)
        {
            FullName = System.IO.Path.GetFullPath(fileName);
            Name = System.IO.Path.GetFileName(FullName);
            Path = System.IO.Path.GetDirectoryName(FullName);
            Save();
            OnChanged();
        }

        internal void ShowWindow()
        {
            if (window == null)
                window = new Window(this);
            window.Activate();
        }

        internal void OnSelectionSet()
        {
            if (window != null)
                window.Form.ShowSelection();
        }

        internal void OnChanged()
        {
            Changed?.Invoke();
        }

        /// <summary>
        /// Replaces the text between start and end. Spans after the edit move with the text; a span
        /// that covered the replaced text covers the new text.
        /// </summary>
        internal void Replace(int start, int end, string newText)
        {
            text = text.Substring(0, start) + newText + text.Substring(end);
            var spans = bookmarks.Cast<Span>().Concat(hyperlinks).Concat(styleRuns).Concat(tables.SelectMany(t => t.cells));
            foreach (var span in window == null ? spans : spans.Concat(new[] { window.Selection }))
            {
                span.Start = Shift(span.Start, start, end, newText.Length, true);
                span.End = Math.Max(span.Start, Shift(span.End, start, end, newText.Length, false));
            }
            OnChanged();
        }

        private static int Shift(int position, int start, int end, int length, bool isStart)
        {
            if (position < start || (position == start && (start < end || !isStart)))
                return position;
            if (position >= end)
                return position + length - (end - start);
            return start + length;
        }

        internal IEnumerable<T> In<T>(IEnumerable<T> spans, int start, int end) where T : Span
        {
            return spans.Where(s => s.Overlaps(start, end)).OrderBy(s => s.Start).ThenBy(s => s.End);
        }
    }

    /// <summary>
    /// A stretch of a document's text that moves with the edits.
    /// </summary>
    public abstract class Span
    {
        internal Document document;

        public int Start { get; internal set; }

        public int End { get; internal set; }

        /// <summary>
        /// A span is in a range when they share text, or, for an empty range, when the span holds
        /// its position.
        /// </summary>
        internal bool Overlaps(int start, int end)
        {
            return start == end ? Start <= start && End >= start && Start < End : Start < end && End > start;
        }

        public Range Range
        {
            get { return new Range(document, Start, End); }
        }
    }

    internal class StyleRun : Span
    {
        public Style Style;
    }

    public class Window
    {
        internal Window(Document document)
        {
            Document = document;
            Selection = new Selection(document);
            Form = new DocumentForm(this);
        }

        internal Document Document { get; private set; }

        internal Selection Selection { get; private set; }

        internal DocumentForm Form { get; private set; }

        public int Hwnd
        {
            get { return Form.Handle.ToInt32(); }
        }

        public void SetFocus()
        {
            Activate();
        }

        internal void Activate()
        {
            Document.Application.Activate(Document);
            Form.ShowAndActivate();
        }
    }
}
