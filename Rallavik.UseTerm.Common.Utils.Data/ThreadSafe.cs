/*
 * Lazily creates a shared reference with double-checked locking: the factory runs under a lock on
 * the given object only while the field is still null, and its result is stored through the ref
 * parameter.
 */
using System;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	public static class ThreadSafe
	{
		public static T GetOrCreate<T>(ref T value, object whomToLock, Func<T> logicToGet)
			where T : class
		{
			Preconditions.NotNull(whomToLock, "whomToLock");
			Preconditions.NotNull(logicToGet, "logicToGet");
			
			if (value == null)
			{
				lock (whomToLock)
				{
					// Checked again inside the lock because another thread may have filled the
					// field between the first test and taking the lock; if the factory returns
					// null, the next call runs it again.
					if (value == null)
						value = logicToGet();
				}
			}

			return value;
		}
	}
}
