/*
 * Storage contract for one location type: Browse lists Locations under a given Location by search
 * patterns and filters, and CanHandle accepts either a Location or a Uri.
 */
using System;
using System.Collections.Generic;

using Rallavik.UseTerm.Abstract.Documents.Search;

namespace Rallavik.UseTerm.Abstract.Documents.Storages
{
    public interface Storage
    {
        string LocationType { get; }
        
        IEnumerable<Location> Browse(Location location, string[] searchPatterns, IEnumerable<LocationFilter> filters);

        bool CanHandle(Location location);

        bool CanHandle(Uri uri);
    }
}
