/*
 * Filter contract that tests one Location through Check; filters can also be compared for equality
 * with each other.
 */
using System;

using Rallavik.UseTerm.Abstract.Documents.Storages;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    public interface LocationFilter: IEquatable<LocationFilter>
    {
        bool Check(Location fileLocation);
    }
}
