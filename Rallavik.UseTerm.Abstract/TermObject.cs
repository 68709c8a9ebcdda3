/*
 * A plain property holder for a term as read from a document, with no checks. ToString returns the
 * name, so lists that show terms display their names.
 */
using Rallavik.UseTerm.Abstract.Documents.Storages;

namespace Rallavik.UseTerm.Abstract
{
    /// <summary>
    /// A term as read from a document.
    /// </summary>
    public class TermObject : Term
    {
        public string Id { get; set; }

        public Location Location { get; set; }

        public string ParentId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int Level { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
