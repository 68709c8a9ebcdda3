/*
 * Wraps a HasValue<T> with the source's getter and setter, but raises Changed only when the value
 * read differs from the one seen at the previous source change.
 */
using System;
using System.Collections.Generic;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.UI.ValueBindings
{
	public class HasValueWithThrottledChanges<T> : HasValue<T>
	{
		public T OldValue { get; protected set; }
		public T NewValue { get; protected set; }

		public HasValueWithThrottledChanges(HasValue<T> source) : base(source.getter, source.setter)
		{
			DebugName = source.DebugName + "!ThrottleChanges";
			source.Disposed += Dispose;
			source.Changed += () =>
				{
					// Both start as default(T), so a first change fires only if the new value
					// differs from default(T).
					OldValue = NewValue;
					NewValue = Value;
					if (!EqualityComparer<T>.Default.Equals(NewValue, OldValue))
					{
						NotifyChanged();
					}
				};
		}
	}
}
