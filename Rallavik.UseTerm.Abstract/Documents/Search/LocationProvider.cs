/*
 * Contract for turning a search Scope into Locations, with a CanHandle test, the ScopeTypes it
 * knows and a search context id for each Scope.
 */
using System.Collections.Generic;

using Rallavik.UseTerm.Abstract.Documents.Storages;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    public interface LocationProvider
    {
        IEnumerable<ScopeType> KnownScopeTypes { get; }

        bool CanHandle(Scope searchScope);

        IEnumerable<Location> GetLocations(Scope searchScope);

        string GetSearchContextId(Scope searchScope);
    }
}
