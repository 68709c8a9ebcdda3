/*
 * Lets a collection get and set the object that owns it.
 */
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public interface IOwnableCollection
	{
		object Owner
		{
			get;
			set;
		}
	}
}
