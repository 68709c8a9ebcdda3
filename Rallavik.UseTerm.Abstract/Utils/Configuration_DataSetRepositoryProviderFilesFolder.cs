/*
 * Get is a public field holding a string-returning delegate that callers replace by assignment.
 */
using System;

namespace Rallavik.UseTerm.Abstract.Utils
{
    public class Configuration_DataSetRepositoryProviderFilesFolder
    {
        public Configuration_DataSetRepositoryProviderFilesFolder() { }
        public Func<string> Get = Functions.Undefined<string>(); 
    }
}
