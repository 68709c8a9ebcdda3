// Stand-in for Word's object model (Microsoft.Office.Interop.Word): ranges, the selection and
// the units they move by (word, sentence, paragraph).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Range
    {
        private readonly Document document;
        private int start;
        private int end;

        internal Range(Document document, int start, int end)
        {
            this.document = document;
            this.start = Math.Max(0, Math.Min(start, document.text.Length));
            this.end = Math.Max(this.start, Math.Min(end, document.text.Length));
        }

        public Document Document
        {
            get { return document; }
        }

        public int Start
        {
            get { return start; }
            set { start = value; end = Math.Max(start, end); }
        }

        public int End
        {
            get { return end; }
            set { end = value; start = Math.Min(start, end); }
        }

        public string Text
        {
            get { return document.text.Substring(start, end - start); }
        }

        public Bookmarks Bookmarks
        {
            get { return new Bookmarks(document, document.In(document.bookmarks, start, end)); }
        }

        public Hyperlinks Hyperlinks
        {
            get { return new Hyperlinks(document, document.In(document.hyperlinks, start, end)); }
        }

        public Tables Tables
        {
            get { return new Tables(document.tables.Where(t => t.cells.Any(c => c.Overlaps(start, end))).ToList()); }
        }

        public Cells Cells
        {
            get { return new Cells(document.In(document.tables.SelectMany(t => t.cells), start, end).ToList()); }
        }

        /// <summary>
        /// The character style at the start of the range; setting one applies it to the range.
        /// </summary>
        public object Style
        {
            get
            {
                var run = document.In(document.styleRuns, start, Math.Max(end, start + 1)).FirstOrDefault();
                return run == null ? null : run.Style;
            }
            set { document.SetStyle(start, end, (Style)value); }
        }

        public void SetRange(int Start, int End)
        {
            start = Start;
            end = Math.Max(Start, End);
        }

        public void Select()
        {
            document.ActiveWindow.Selection.Set(start, end);
        }

        /// <summary>
        /// Widens the range to whole sentences; returns the number of characters added.
        /// </summary>
        public int Expand(object Unit)
        {
            var ends = document.SentenceEnds();
            int newStart = ends.Where(e => e <= start).DefaultIfEmpty(0).Max();
            int newEnd = ends.Where(e => e >= Math.Max(end, start + 1)).DefaultIfEmpty(document.text.Length).Min();
            int added = start - newStart + newEnd - end;
            start = newStart;
            end = newEnd;
            return added;
        }

        /// <summary>
        /// The paragraph after the one where the range ends, or null after the last.
        /// </summary>
        public Range Next(ref object Unit, ref object Count)
        {
            int from = document.ParagraphEnd(Math.Max(start, end - 1));
            return from >= document.text.Length ? null : new Range(document, from, document.ParagraphEnd(from));
        }

        /// <summary>
        /// Moves the start back by a word (Count -1): over the spaces before it, then over the word
        /// or the single sign before them.
        /// </summary>
        public int MoveStart(object Unit, object Count)
        {
            string text = document.text;
            int p = start;
            while (p > 0 && text[p - 1] == ' ')
                p--;
            if (p > 0 && IsWordChar(text[p - 1]))
                while (p > 0 && IsWordChar(text[p - 1]))
                    p--;
            else if (p > 0)
                p--;
            int moved = p - start;
            start = p;
            return moved;
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }
    }

    public class Selection : Span
    {
        internal Selection(Document document)
        {
            this.document = document;
        }

        public Document Document
        {
            get { return document; }
        }

        public string Text
        {
            get { return Range.Text; }
        }

        public Bookmarks Bookmarks
        {
            get { return Range.Bookmarks; }
        }

        public void ClearCharacterStyle()
        {
            document.SetStyle(Start, End, null);
        }

        /// <summary>
        /// Moves the selection and tells the application, as a user's selection does.
        /// </summary>
        internal void Set(int start, int end)
        {
            Start = start;
            End = end;
            document.OnSelectionSet();
            document.Application.OnSelectionChange(this);
        }
    }

    public partial class Document
    {
        internal int[] SentenceEnds()
        {
            var ends = new List<int>();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\r')
                    ends.Add(ParagraphEnd(i));
                else if (".!?".IndexOf(text[i]) >= 0 && (i + 1 == text.Length || text[i + 1] == ' '))
                {
                    int j = i + 1;
                    while (j < text.Length && text[j] == ' ')
                        j++;
                    if (j < text.Length && text[j] != '\r')
                        ends.Add(j);
                }
            }
            return ends.ToArray();
        }

        /// <summary>
        /// The position after the paragraph mark (and end-of-cell mark) of the paragraph holding
        /// the given position.
        /// </summary>
        internal int ParagraphEnd(int position)
        {
            int mark = text.IndexOf('\r', Math.Min(position, text.Length));
            if (mark < 0)
                return text.Length;
            return mark + 1 < text.Length && text[mark + 1] == '\a' ? mark + 2 : mark + 1;
        }

        /// <summary>
        /// Applies a character style to the text between start and end, or removes the styles
        /// there when style is null.
        /// </summary>
        internal void SetStyle(int start, int end, Style style)
        {
            foreach (var run in styleRuns.Where(r => r.Start < end && r.End > start).ToList())
            {
                styleRuns.Remove(run);
                if (run.Start < start)
                    styleRuns.Add(new StyleRun { document = this, Start = run.Start, End = start, Style = run.Style });
                if (run.End > end)
                    styleRuns.Add(new StyleRun { document = this, Start = end, End = run.End, Style = run.Style });
            }
            if (style != null && start < end)
                styleRuns.Add(new StyleRun { document = this, Start = start, End = end, Style = style });
            OnChanged();
        }
    }
}
