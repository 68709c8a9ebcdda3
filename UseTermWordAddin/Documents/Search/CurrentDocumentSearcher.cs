/*
 * Searches the current-document scope by reporting the active Word document's location, and
 * supplies an id for that search context.
 */
using System.Collections.Generic;
using Rallavik.UseTerm.Abstract.Documents;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Common.Utils.Data;
using Rallavik.UseTerm.Framework.DesignByContract;
using Word = Microsoft.Office.Interop.Word;

namespace UseTermWordAddin.Documents.Search
{
    public class CurrentDocumentSearcher : Searcher
    {
        private readonly Word.Application application;

        public CurrentDocumentSearcher(Word.Application application)
        {
            Preconditions.NotNull(application, "application");
            this.application = application;
        }

        public void Search(Scope searchScope, SearchSession session)
        {
            var doc = application.ActiveDocument;
            // An unsaved document has an empty Path and is not reported; a saved one is reported
            // at most once, and only when its full name converts to a Location.
            if (!string.IsNullOrEmpty(doc.Path))
            {
                var uri = new System.Uri(doc.FullName);
                Location loc;
                if (uri.TryCastToLocation(out loc))
                {
                    session.OnFound(loc);
                }
            }
        }

        /// <summary>
        /// The id is the active document's full name, or null when that name is empty.
        /// </summary>
        public string GetSearchContextId(Scope searchScope)
        {
            var id = application.ActiveDocument.FullName;
            return string.IsNullOrEmpty(id) ? null : id;
        }

        public bool CanHandle(Scope searchScope)
        {
            // Only CurrentDocumentScope instances are handled.
            return searchScope is CurrentDocumentScope;
        }

        public IEnumerable<ScopeType> KnownScopeTypes
        {
            get{ return CurrentDocumentScope._scopeType.AsEnumerable(); }
        }
    }
}
