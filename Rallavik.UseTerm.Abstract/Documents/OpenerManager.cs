/*
 * Picks the opener for a document location from a fixed array of openers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallavik.UseTerm.Abstract.Documents.Storages;

namespace Rallavik.UseTerm.Abstract.Documents
{
    public class OpenerManager
    {
        private readonly Opener[] openers;

        public OpenerManager(Opener[] openers)
        {
            this.openers = openers;
        }

        public IEnumerable<Opener> Openers
        {
            get { return openers; }
        }

        public Opener GetOpenerForLocation(Location location)
        {
            // The first opener in array order that handles the location wins, so the array's order
            // sets priority. When none handles it, NotSupportedException is thrown rather than
            // null being returned.
            var opener = openers.FirstOrDefault(o => o.CanHandle(location));
            if (opener == null)
                throw new NotSupportedException("No opener handles the document " + location);
            return opener;
        }
    }
}
