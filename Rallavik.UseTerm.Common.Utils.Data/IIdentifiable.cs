/*
 * Exposes a read-only string identity for an object.
 */
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public interface IIdentifiable
	{
		string Identity
		{
			get;
		}
	}
}
