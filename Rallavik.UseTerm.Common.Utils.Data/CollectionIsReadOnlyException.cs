/*
 * Exception raised when code tries to change a read-only collection; each constructor chains into
 * the next, ending at the base Exception.
 */
using System;

namespace Rallavik.UseTerm.Common.Utils.Data
{
    public class CollectionIsReadOnlyException : Exception
    {
        /// <summary>
        /// Supplies a default message and passes a null inner exception.
        /// </summary>
        public CollectionIsReadOnlyException()
            : this("Collection is readonly and cannot be modified")
        {            
        }

        public CollectionIsReadOnlyException(string message)
            : this(message, null)
        {
        }

        public CollectionIsReadOnlyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
