/*
 * Contract for looking up template parameters by name: value, type and multilingual title, with
 * Try forms returning false when unknown, plus an exclusion flag the registry checks.
 */
using System;
using Rallavik.UseTerm.Common.Localization.Interfaces;

namespace Rallavik.UseTerm.Common.Utils.Templating
{
	public interface IParameterValueProvider
	{
		object GetParameter(string parameterName);
		bool TryGetParameter(string parameterName, out object value);

		Type GetParameterType(string parameterName);
		bool TryGetParameterType(string parameterName, out Type value);

		bool TryGetParameterTitle(string parameterName, out IMultilingualString title);

		bool ProviderExcluded { get; set; }
	}
}
