using System.IO;
using Rallavik.UseTerm.Abstract.Documents.Storages;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    /// <summary>
    /// Leaves out hidden files and the owner (lock) files "~$..." that Office keeps beside open
    /// documents.
    /// </summary>
    public class ExcludeHiddenOfficeDocFilter : LocationFilter
    {
        public static readonly ExcludeHiddenOfficeDocFilter Singleton = new ExcludeHiddenOfficeDocFilter();

        public bool Check(Location fileLocation)
        {
            string path = fileLocation.ToString();
            return !Path.GetFileName(path).StartsWith("~$") &&
                (File.GetAttributes(path) & FileAttributes.Hidden) == 0;
        }

        public bool Equals(LocationFilter other)
        {
            return ReferenceEquals(this, other);
        }
    }
}
