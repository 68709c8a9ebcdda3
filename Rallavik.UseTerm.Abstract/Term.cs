/*
 * Term contract that extends Identifiable with a parent id, a name, a description and an integer
 * level.
 */
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract
{
    public interface Term: Identifiable
    {
        string ParentId { get; set; }
        string Name { get; set; }
        string Description {get;set;}
        int Level { get; set; }
    }
}
