/*
 * Supplies the locations for the current-folder scope. It takes whatever location the current
 * folder provider holds at call time and uses the scope object only to check its type.
 */
using System.Collections.Generic;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Common.Utils.Data;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    public class CurrentFolderLocationProvider : LocationProvider
    {
        private readonly CurrentFolderProvider currentFolderProvider;

        public CurrentFolderLocationProvider(CurrentFolderProvider currentFolderProvider)
        {
            this.currentFolderProvider = currentFolderProvider;
        }

        public IEnumerable<ScopeType> KnownScopeTypes
        {
            get { return CurrentFolderScope.ScopeType.AsEnumerable(); }
        }

        public bool CanHandle(Scope searchScope)
        {
            return searchScope is CurrentFolderScope;
        }

        public IEnumerable<Location> GetLocations(Scope searchScope)
        {
            return currentFolderProvider.CurrentLocation.AsEnumerable();
        }

        public string GetSearchContextId(Scope searchScope)
        {
            // The context id is the current location's string, so it changes whenever the current
            // folder does, and two searches in the same folder share it.
            return currentFolderProvider.CurrentLocation.ToString();
        }
    }
}
