/*
 * Stack of unnamed parameter providers whose Nest returns this subclass; CreateNew supplies the
 * child instance, with capacity 0, that the cast in Nest relies on.
 */
using Rallavik.UseTerm.Common.Utils.Data;

namespace Rallavik.UseTerm.Common.Utils.Templating
{
	public class ParameterValueProviders : BagStack<IParameterValueProvider>
	{
		public ParameterValueProviders() { }

		public ParameterValueProviders(int capacity) : base(capacity) { }

		public new ParameterValueProviders Nest()
		{
			return (ParameterValueProviders)base.Nest();
		}

		protected override BagStack<IParameterValueProvider> CreateNew()
		{
			return new ParameterValueProviders(0);
		}
	}
}
