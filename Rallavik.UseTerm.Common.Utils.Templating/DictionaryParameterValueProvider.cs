using System;
using System.Collections.Generic;
using Rallavik.UseTerm.Common.Localization.Interfaces;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Utils.Templating
{
	/// <summary>
	/// Provider over a key/value table; titles, when present, live in the same dictionary under the
	/// reserved "__titles" key.
	/// </summary>
	public class DictionaryParameterValueProvider : ParameterValueProviderBase
	{
		public readonly IDictionary<string, object> Parameters;

		public DictionaryParameterValueProvider(IDictionary<string, object> parameters)
		{
			Preconditions.NotNull(parameters, "parameters");
			Parameters = parameters;
		}

		/// <summary>
		/// Takes alternating name and value arguments, e.g. ("a", 1, "b", 2); an odd count fails
		/// the precondition and a repeated name throws from Dictionary.Add.
		/// </summary>
		public DictionaryParameterValueProvider(params object[] nameValuePairs)
		{
			Parameters = new Dictionary<string, object>();
			Parameters.FillWithNameAndValues(nameValuePairs);
		}

		public override bool TryGetParameterType(string parameterName, out Type value)
		{
			value = null;
			object v;
			// A key stored with a null value has no instance to ask for its type.
			if (Parameters.TryGetValue(parameterName, out v) && v != null)
			{
				value = v.GetType();
			}

			// The answer rests on the type being non-null, so a missing key or a null value
			// reports false.
			return value != null;
		}

		public override bool TryGetParameter(string parameterName, out object value)
		{
			return Parameters.TryGetValue(parameterName, out value);
		}

		public override bool TryGetParameterTitle(string parameterName, out IMultilingualString title)
		{
			return Parameters.TryGetTitle(parameterName, out title);
		}
	}
}
