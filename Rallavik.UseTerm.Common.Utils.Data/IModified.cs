/*
 * Exposes one read-only flag for whether an object was modified.
 */
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public interface IModified
	{
		bool Modified
		{
			get;
		}
	}
}
