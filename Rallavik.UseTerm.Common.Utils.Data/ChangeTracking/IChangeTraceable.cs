/*
 * Contract for change tracking: dirty flags, per-property checks, a change set and a reset, along
 * with initialization and notification.
 */
namespace Rallavik.UseTerm.Common.Utils.Data.ChangeTracking
{
	public interface IChangeTraceable : IInitializable, INotifyChanged
	{
		bool IsDirty
		{
			get;
		}
		bool IsPropertyChanged(string propertyName);
		void ResetChanges();
		ChangeInfoSet GetChanges();
		bool IsDirtyDeep();
	}
}
