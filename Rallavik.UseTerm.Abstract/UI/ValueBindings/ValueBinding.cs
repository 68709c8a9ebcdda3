/*
 * Links two HasValue<T> ends: once From and To have both been set, a source change is copied into
 * the target and, unless OneWay, a target change is copied back. Each direction can be gated by
 * its semaphore, and a null semaphore allows the copy.
 */
using System;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.UI.ValueBindings
{
	public class ValueBinding<T>
	{
		private HasValue<T> source;
		private HasValue<T> target;
		public Func<bool> ForwardSemaphore {get; set; }
		public Func<bool> BackwardSemaphore { get; set; }
		public bool OneWay {get; protected set; }

		public ValueBinding<T> From(HasValue<T> source)
		{
			this.source = source;
			MayBind();
			return this;
		}

		public ValueBinding<T> To(HasValue<T> target)
		{
			this.target = target;
			MayBind();
			return this;
		}

		private ActionScope myScope = new ActionScope();

		public ValueBinding(bool oneWay)
		{
			OneWay = oneWay;
		}

		/// <summary>
		/// Needs both ends set; if either is null, the copy inside Dive throws.
		/// </summary>
		public void PushForwardNow()
		{
			myScope.Dive(() => target.Value = source.Value);
		}

		private void MayBind()
		{
			if (source != null && target != null)
			{
				source.Changed += () =>
					{
						// A copy runs only while myScope.Inside is false and the semaphore is null
						// or returns true.
						if (!myScope.Inside && (ForwardSemaphore == null || ForwardSemaphore()))
							myScope.Dive(() => target.Value = source.Value);
					};
				if (!OneWay)
				{
					target.Changed += () =>
						{
							if (!myScope.Inside && (BackwardSemaphore == null || BackwardSemaphore()))
								myScope.Dive(() => source.Value = target.Value);
						};
				}
			}
		}

		public override string ToString()
		{
			return UIRoutines.MayGet(source, s => s.DebugName) + " - " + UIRoutines.MayGet(target, t => t.DebugName);
		}
	}
}
