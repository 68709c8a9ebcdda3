/*
 * Name-keyed stack of named providers used by the registry; Nest and CreateNew keep nested levels
 * typed as this class, which the cast in Nest needs.
 */
using Rallavik.UseTerm.Common.Localization.Interfaces;
using Rallavik.UseTerm.Common.Utils.Data;

namespace Rallavik.UseTerm.Common.Utils.Templating
{
	public class NamedParameterValueProviders : DictionaryStack<string, INamedParameterValueProvider>
	{
		public new NamedParameterValueProviders Nest()
		{
			return (NamedParameterValueProviders)base.Nest();
		}

		protected override DictionaryStack<string, INamedParameterValueProvider> CreateNew()
		{
			return new NamedParameterValueProviders();
		}
	}
}
