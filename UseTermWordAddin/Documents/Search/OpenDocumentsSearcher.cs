/*
 * Searches the open-documents scope by reporting the location of every saved document open in
 * Word; the same lazy enumeration also builds the search context id.
 */
using System.Collections.Generic;
using Rallavik.UseTerm.Abstract.Documents;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.Documents.Search.UI;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Common.Utils.Data;
using Rallavik.UseTerm.Framework.DesignByContract;
using Word = Microsoft.Office.Interop.Word;

namespace UseTermWordAddin.Documents.Search
{
    public class OpenDocumentsSearcher : Searcher
    {
        private readonly Word.Application application;

        public OpenDocumentsSearcher(Word.Application application)
        {
            Preconditions.NotNull(application, "application");
            this.application = application;
        }

        public void Search(Scope searchScope, SearchSession session)
        {
            foreach (var loc in Search())
            {
                session.OnFound(loc);
            }
        }

        /// <summary>
        /// Lazy iterator: Documents is read only when enumeration starts, and each caller
        /// enumerates afresh.
        /// </summary>
        private IEnumerable<Location> Search()
        {
            var docs = application.Documents;
            // Word's Documents collection is 1-based, so the loop runs from Count down to 1 and
            // reports documents in reverse index order; unsaved documents, with an empty Path, are
            // skipped.
            for (int i = docs.Count; i >= 1; --i)
            {
                var doc = docs[i];
                if (string.IsNullOrEmpty(doc.Path))
                    continue;
                var uri = new System.Uri(doc.FullName);
                Location loc;
                if (uri.TryCastToLocation(out loc))
                {
                    yield return loc;
                }
            }
        }

        /// <summary>
        /// Joins each Location's string form with commas in loop order; with saved documents at
        /// indexes 1 and 2, index 2 comes first, so the id changes whenever the set or order of
        /// saved open documents changes.
        /// </summary>
        public string GetSearchContextId(Scope searchScope)
        {
            return string.Join(",", Search());
        }

        public bool CanHandle(Scope searchScope)
        {
            return searchScope is OpenDocumentsScope;
        }

        public IEnumerable<ScopeType> KnownScopeTypes
        {
            get { return OpenDocumentsScope._scopeType.AsEnumerable(); }
        }
    }
}
