using System;
using Rallavik.UseTerm.Abstract.Utils;

namespace Rallavik.UseTerm.Abstract.Documents.Storages
{
    /// <summary>
    /// A place a storage can browse or open: a folder or a document. Two locations are equal when
    /// their types and URIs are, ignoring case.
    /// </summary>
    public class Location
    {
        public Location(Uri uri, string type)
        {
            Uri = uri;
            Type = type;
        }

        public Uri Uri { get; private set; }

        public string Type { get; private set; }

        /// <summary>
        /// The local path of a file-system location, the URI otherwise.
        /// </summary>
        public override string ToString()
        {
            return Uri.GetFilePath();
        }

        public override bool Equals(object obj)
        {
            var other = obj as Location;
            return other != null && string.Equals(Type, other.Type) &&
                string.Equals(Uri.ToString(), other.Uri.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Uri.ToString());
        }
    }
}
