/*
 * Chooses the searcher for a scope and resolves scope types by class name from the types the
 * searchers know. Searchers must be set before any of these members are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    public class SearcherManager
    {
        public Searcher[] Searchers { get; set; }

        public IEnumerable<ScopeType> KnownScopeTypes
        {
            get { return Searchers.SelectMany(s => s.KnownScopeTypes).Distinct(); }
        }

        public Searcher GetSearcher(Scope scope)
        {
            var searcher = Searchers.FirstOrDefault(s => s.CanHandle(scope));
            if (searcher == null)
                throw new NotSupportedException("No searcher handles the scope " + scope);
            return searcher;
        }

        /// <summary>
        /// The scope type whose class has the given short name.
        /// </summary>
        public ScopeType GetScopeType(string typeName)
        {
            // Matches the short class name only, for example "AggregatedScope" without its
            // namespace; if two known types share that name, the first wins.
            var scopeType = KnownScopeTypes.FirstOrDefault(t => t.SystemType.Name == typeName);
            if (scopeType == null)
                throw new NotSupportedException("Unknown scope type " + typeName);
            return scopeType;
        }
    }
}
