/*
 * Declares the change handler delegate and an interface that exposes the current change and events
 * raised on dirtying and on each change.
 */
using System;
namespace Rallavik.UseTerm.Common.Utils.Data.ChangeTracking
{
	public delegate void NotifyChangedEventHandler(object sender, NotifyChangedEventArgs e);
	public interface INotifyChanged
	{
		ChangeInfo CurrentChange
		{
			get;
		}
		event EventHandler ObjectDirtied;
		event NotifyChangedEventHandler ObjectChanged;
	}
}
