/*
 * Picks the storage for a location: the first storage in array order that handles it, or
 * NotSupportedException when none does.
 */
using System;
using System.Linq;

namespace Rallavik.UseTerm.Abstract.Documents.Storages
{
    public class StorageManager
    {
        private readonly Storage[] storages;

        public StorageManager(Storage[] storages)
        {
            this.storages = storages;
        }

        public Storage GetStorageForLocation(Location location)
        {
            var storage = storages.FirstOrDefault(s => s.CanHandle(location));
            if (storage == null)
                throw new NotSupportedException("No storage handles the location " + location);
            return storage;
        }
    }
}
