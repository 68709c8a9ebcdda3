/*
 * Document opener contract: a search pattern and LocationFilters for finding its documents, a
 * CanHandle test per Location, and ReadTerms, which returns a disposable TermReader for one file.
 */
using System.Collections.Generic;

using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.Documents.Storages;

namespace Rallavik.UseTerm.Abstract.Documents
{
    public interface Opener
    {
        string SearchPatternForMyDocuments { get; }

        IEnumerable<LocationFilter> LocationFilters { get; }

        TermReader ReadTerms(Location fileLocation);

        bool CanHandle(Location location);
    }
}
