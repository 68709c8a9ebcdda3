/*
 * Contract for objects that carry a settable string Id and a storage Location.
 */
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract
{
    public interface Identifiable
    {
        string Id { get; set; }

        Location Location { get; set; }
    }
}
