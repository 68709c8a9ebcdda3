/*
 * Holds the project document XML namespace constants and boxed values for Word interop calls.
 */
using System.Reflection;

namespace UseTermWordAddin
{
    public static class Declarations
    {
        /// <summary>
        /// The prefix mapping repeats the namespace URI and prefix, so changing either constant
        /// means updating the mapping string too.
        /// </summary>
        public const string PROJECT_DOCUMENT_NS = "http://www.Rallavik.UseTerm.ru/schemas/ProjectDocument.xsd";
        public const string PROJECT_DOCUMENT_NAMESPACEPREFIX = "ns";
        public const string PROJECT_DOCUMENT_NAMESPACEPREFIXMAPPING = "xmlns:ns='http://www.Rallavik.UseTerm.ru/schemas/ProjectDocument.xsd'";
        /// <summary>
        /// Static object fields rather than constants, so they can be passed as ref object
        /// arguments; Missing.Value marks an omitted optional COM argument.
        /// </summary>
        public static object MISSING = Missing.Value;
        public static object READONLY = true;
        public static object FALSE = false;
        public static object TRUE = true;
    }
}
