/*
 * Searcher contract: runs a search over a Scope into a SearchSession, and reports the scope types
 * it knows and the context id for a Scope.
 */
using System.Collections.Generic;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    public interface Searcher
    {
        void Search(Scope searchScope, SearchSession session);

        string GetSearchContextId(Scope searchScope);

        bool CanHandle(Scope searchScope);

        IEnumerable<ScopeType> KnownScopeTypes { get; }
    }
}
