/*
 * Exposes one read-only flag for whether an aggregate counts as dirty.
 */
namespace Rallavik.UseTerm.Common.Utils.Data.ChangeTracking
{
	public interface IAggregateChangeTraceable
	{
		bool IsAggregateDirty
		{
			get;
		}
	}
}
