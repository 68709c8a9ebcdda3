/*
 * Routes a search scope to the first location provider that handles it, and lists the scope types
 * that all providers know.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    public class LocationProviderManager
    {
        private readonly LocationProvider[] providers;

        public LocationProviderManager(LocationProvider[] providers)
        {
            this.providers = providers;
        }

        public IEnumerable<ScopeType> KnownScopeTypes
        {
            // Types are concatenated without removing repeats, so a type known to two providers
            // appears twice.
            get { return providers.SelectMany(p => p.KnownScopeTypes); }
        }

        public bool CanHandle(Scope scope)
        {
            // Lets callers test first, because GetProvider throws NotSupportedException when
            // nothing matches.
            return providers.Any(p => p.CanHandle(scope));
        }

        public LocationProvider GetProvider(Scope scope)
        {
            var provider = providers.FirstOrDefault(p => p.CanHandle(scope));
            if (provider == null)
                throw new NotSupportedException("No location provider handles the scope " + scope);
            return provider;
        }
    }
}
