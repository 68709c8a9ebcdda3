/*
 * Reads the terms stored as bookmarks in a Word document and yields them in document order. The
 * serializer decides which bookmarks are terms and parses them, and each term is given the latest
 * level-0 term seen before it as its parent. The optional dispose action runs when the reader is
 * disposed.
 */
namespace UseTermWordAddin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Office.Interop.Word;
    using Rallavik.UseTerm.Abstract;
    using Rallavik.UseTerm.Abstract.Documents.Storages;
    using Rallavik.UseTerm.Framework.DesignByContract;

    public class WordTermReader : TermReader
        //Generic IDisposable creates bogus warning CA2000: http://connect.microsoft.com/VisualStudio/feedback/details/525469/call-to-code-analysis-should-have-catch-for-unused-disposable-object-dont-warn
        , IDisposable
    {
        private readonly Location location;
        private readonly Document document;
        private readonly TermSerializer termSerializer;

        private readonly Action disposeAction;

        public WordTermReader(
            Location location,
            Document document,
            TermSerializer termSerializer,
            Action disposeAction = null)
        {
            Preconditions.NotNull(document, "document");
            Preconditions.NotNull(termSerializer, "termSerializer");
            Preconditions.NotNull(location, "location");

            this.location = location;
            this.document = document;
            this.termSerializer = termSerializer;
            this.disposeAction = disposeAction;
        }

        public IEnumerable<Term> Read()
        {
            Term parent = null;

            // Read is an iterator, so this snapshot of the bookmarks is taken on the first
            // MoveNext and not when Read is called.
            Bookmark[] bookmarks = document.Bookmarks.Cast<Bookmark>().ToArray();

            foreach (Bookmark bookmark in bookmarks.OrderBy(b => b.Start))
            {
                if (!termSerializer.IsTerm(bookmark))
                {
                    continue;
                }

                // For bookmarks A (level 0), B (level 1), C (level 0) and D (level 1), B receives
                // A as its parent and D receives C. A term that comes before any level-0 term
                // receives null.
                Term term = termSerializer.ParseTerm(location, bookmark, parent);

                // Terms with a blank name are skipped and never become a parent.
                if (string.IsNullOrWhiteSpace(term.Name))
                {
                    continue;
                }

                if (term.Level == 0)
                {
                    parent = term;
                }

                yield return term;
            }
        }

        void IDisposable.Dispose()
        {
            // If no action was supplied, disposing does nothing.
            if (disposeAction != null)
            {
                disposeAction();
            }
        }
    }
}
