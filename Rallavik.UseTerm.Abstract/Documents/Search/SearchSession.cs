/*
 * Gathers the locations that one search turns up, dropping repeats, and carries the user informer
 * that the search reports through.
 */
using System.Collections.Generic;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Abstract.ErrorHandling;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    /// <summary>
    /// Collects the documents found by one search, each once, in the order found.
    /// </summary>
    public class SearchSession
    {
        private readonly List<Location> findings = new List<Location>();

        public SearchSession(UserInformer userInformer)
        {
            UserInformer = userInformer;
        }

        public UserInformer UserInformer { get; private set; }

        public IEnumerable<Location> Findings
        {
            get { return findings; }
        }

        public void OnFound(Location location)
        {
            // Repeats are judged by Location equality in a linear scan. Findings is this same
            // list, so adding while it is being enumerated throws.
            if (!findings.Contains(location))
                findings.Add(location);
        }
    }
}
