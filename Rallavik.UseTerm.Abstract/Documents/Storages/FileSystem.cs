using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rallavik.UseTerm.Abstract.Documents.Search;

namespace Rallavik.UseTerm.Abstract.Documents.Storages
{
    /// <summary>
    /// Folders and files on disk.
    /// </summary>
    public class FileSystem : Storage
    {
        public const string FileSystemLocationType = "FileSystem";

        public string LocationType
        {
            get { return FileSystemLocationType; }
        }

        /// <summary>
        /// The files of the folder that match any of the patterns and pass every filter. Errors,
        /// such as a missing folder, reach the caller.
        /// </summary>
        public IEnumerable<Location> Browse(Location location, string[] searchPatterns, IEnumerable<LocationFilter> filters)
        {
            string folder = location.ToString();
            return searchPatterns
                .SelectMany(pattern => Directory.GetFiles(folder, pattern))
                .Distinct()
                .OrderBy(path => path)
                .Select(path => new Uri(path).ToLocation())
                .Where(l => filters.All(f => f.Check(l)));
        }

        public bool CanHandle(Location location)
        {
            return location.Type == LocationType;
        }

        public bool CanHandle(Uri uri)
        {
            return Handles(uri);
        }

        internal static bool Handles(Uri uri)
        {
            return uri.IsAbsoluteUri && uri.IsFile;
        }
    }
}
