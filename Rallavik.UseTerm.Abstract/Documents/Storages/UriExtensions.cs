/*
 * Turns a URI into a Location: a file URI becomes a file-system location, while any other URI
 * gives false and null from TryCastToLocation and a NotSupportedException from ToLocation.
 */
using System;

namespace Rallavik.UseTerm.Abstract.Documents.Storages
{
    public static class UriExtensions
    {
        /// <summary>
        /// A file URI becomes a file-system location; no storage handles other URIs.
        /// </summary>
        public static bool TryCastToLocation(this Uri uri, out Location location)
        {
            // Handles needs an absolute file URI, so a relative URI gives null here too.
            location = FileSystem.Handles(uri) ? new Location(uri, FileSystem.FileSystemLocationType) : null;
            return location != null;
        }

        public static Location ToLocation(this Uri uri)
        {
            Location location;
            if (!uri.TryCastToLocation(out location))
                throw new NotSupportedException("No storage handles the location " + uri);
            return location;
        }
    }
}
