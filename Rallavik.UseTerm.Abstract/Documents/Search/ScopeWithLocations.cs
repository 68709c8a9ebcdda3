/*
 * Defines a user-defined scope of folder paths and, nested in it, the location provider that turns
 * those paths into locations and a search context id. The scope's name is its key and title. The
 * provider accepts only this scope type and casts to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallavik.UseTerm.Abstract.Documents.Search.UI;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Abstract.Properties;
using Rallavik.UseTerm.Common.Localization;
using Rallavik.UseTerm.Common.Localization.Interfaces;
using Rallavik.UseTerm.Common.Utils.Data;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    /// <summary>
    /// A user-defined scope: the documents in a list of folders.
    /// </summary>
    public class ScopeWithLocations : Scope
    {
        public static readonly ScopeType ScopeType = new ScopeType
        {
            Title = MLResources.ScopeType_OnDisk,
            SystemType = typeof(ScopeWithLocations),
            Configurable = true,
            ScopeViewItemConvertor = new ScopeWithLocationsViewItemConvertor()
        };

        public string Name { get; set; }

        /// <summary>
        /// Defaults to an empty array, so a new scope has no locations and an empty context id.
        /// </summary>
        public string[] Paths { get; set; } = new string[0];

        public override ScopeType Type
        {
            get { return ScopeType; }
        }

        public override string Key
        {
            get { return Name; }
        }

        public override IMultilingualString Title
        {
            get { return new MultilingualConcatenatedString(Name); }
        }

        public override bool Predefined
        {
            get { return false; }
        }

        public class LocationProvider : Rallavik.UseTerm.Abstract.Documents.Search.LocationProvider
        {
            public IEnumerable<ScopeType> KnownScopeTypes
            {
                get { return ScopeWithLocations.ScopeType.AsEnumerable(); }
            }

            public bool CanHandle(Scope searchScope)
            {
                return searchScope is ScopeWithLocations;
            }

            public IEnumerable<Location> GetLocations(Scope searchScope)
            {
                // new Uri throws for a relative or malformed path;
                // ScopeWithLocationsViewItemConvertor rejects any path that is not an absolute
                // file URI before it builds a scope.
                return ((ScopeWithLocations)searchScope).Paths.Select(p => new Uri(p).ToLocation());
            }

            public string GetSearchContextId(Scope searchScope)
            {
                // Paths are sorted before joining, so the same folders in any order give the same
                // id; for example, D:\b and C:\a give "C:\a;D:\b".
                return string.Join(";", ((ScopeWithLocations)searchScope).Paths.OrderBy(p => p));
            }
        }
    }
}
