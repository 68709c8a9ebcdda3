/*
 * Event data that carries one ChangeInfo, fixed when it is built and read-only afterwards.
 */
using System;

namespace Rallavik.UseTerm.Common.Utils.Data.ChangeTracking
{
	public class NotifyChangedEventArgs : EventArgs
	{
		private readonly ChangeInfo change;

		public NotifyChangedEventArgs(ChangeInfo change)
		{
			this.change = change;
		}

		public ChangeInfo Change
		{
			get { return change; }
		}
	}
}
