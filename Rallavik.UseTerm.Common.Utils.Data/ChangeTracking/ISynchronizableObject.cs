/*
 * Exposes one event for changes to synchronize, using the change handler signature.
 */
namespace Rallavik.UseTerm.Common.Utils.Data.ChangeTracking
{
	public interface ISynchronizableObject
	{
		event NotifyChangedEventHandler SynchronizeChange;
	}
}
