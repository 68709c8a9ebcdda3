using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using Rallavik.UseTerm.Common.Utils.Data;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    /// <summary>
    /// Searches each child of an aggregated scope with the child's own searcher.
    /// </summary>
    public class AggregatedScopeSearcher : Searcher
    {
        /// <summary>
        /// Taken when needed: the searcher manager is built with this searcher in it.
        /// </summary>
        private SearcherManager SearcherManager
        {
            get { return ServiceLocator.Current.GetInstance<SearcherManager>(); }
        }

        public void Search(Scope searchScope, SearchSession session)
        {
            foreach (var child in ((AggregatedScope)searchScope).Scopes)
                SearcherManager.GetSearcher(child).Search(child, session);
        }

        public string GetSearchContextId(Scope searchScope)
        {
            return string.Join(";", ((AggregatedScope)searchScope).Scopes.Select(c => SearcherManager.GetSearcher(c).GetSearchContextId(c)));
        }

        public bool CanHandle(Scope searchScope)
        {
            return searchScope is AggregatedScope;
        }

        public IEnumerable<ScopeType> KnownScopeTypes
        {
            get { return AggregatedScope.ScopeType.AsEnumerable(); }
        }
    }
}
