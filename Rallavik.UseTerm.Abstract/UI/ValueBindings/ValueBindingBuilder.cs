/*
 * Extension methods that build a ValueBinding fluently: BindTo makes it two-way, BindOneWayTo
 * copies forward only, and the Block methods gate one direction on another value's Changing flag.
 */
using Rallavik.UseTerm.Abstract.UI;
using Rallavik.UseTerm.Framework.DesignByContract;
using System.Linq;

namespace Rallavik.UseTerm.Abstract.UI.ValueBindings
{
	public static class ValueBindingBuilder
	{
		public static ValueBinding<T> BindTo<T>(this HasValue<T> from, HasValue<T> to)
		{
			return new ValueBinding<T>(false).From(from).To(to);
		}
		public static ValueBinding<T> BindOneWayTo<T>(this HasValue<T> from, HasValue<T> to)
		{
			return new ValueBinding<T>(true).From(from).To(to);
		}

		public static ValueBinding<T> BlockForwardWhenChanging<T, V>(this ValueBinding<T> binding, HasValue<V> blockerIfChanging)
		{
			// Assigning here replaces any earlier forward semaphore, so only the last blocker
			// counts. Forward pushes are skipped while blockerIfChanging.Changing is true.
			binding.ForwardSemaphore = () => !blockerIfChanging.Changing;
			return binding;
		}
		public static ValueBinding<T> BlockBackwardWhenChanging<T, V>(this ValueBinding<T> binding, HasValue<V> blockerIfChanging)
		{
			binding.BackwardSemaphore = () => !blockerIfChanging.Changing;
			return binding;
		}
	}
}
