/*
 * Exposes one read-only flag for whether an object is marked deleted.
 */
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public interface IGhostable
	{
		bool IsDeleted
		{
			get;
		}
	}
}
