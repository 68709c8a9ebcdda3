/*
 * Combines several providers into one by asking them in list order and taking the first answer. It
 * does not consult ProviderExcluded on its members, and stores its own flag only for callers such
 * as the registry.
 */
using System;
using System.Collections.Generic;
using Rallavik.UseTerm.Common.Localization.Interfaces;

namespace Rallavik.UseTerm.Common.Utils.Templating
{
	public class ParameterValueProviderList : List<IParameterValueProvider>, IParameterValueProvider
	{
		public object GetParameter(string parameterName)
		{
			object value;
			if (!TryGetParameter(parameterName, out value))
				throw new ParameterIsUnknownException(parameterName);

			return value;
		}

		/// <summary>
		/// A provider reporting false passes the name on to the next one, so earlier providers
		/// shadow later ones holding the same name.
		/// </summary>
		public bool TryGetParameter(string parameterName, out object value)
		{
			foreach (IParameterValueProvider pvp in this)
			{
				if (pvp.TryGetParameter(parameterName, out value))
				{
					return true;
				}
			}

			value = null;
			return false;
		}

		public Type GetParameterType(string parameterName)
		{
			Type value;
			if (!TryGetParameterType(parameterName, out value))
			{
				throw new ParameterIsUnknownException(parameterName);
			}

			return value;
		}

		public bool TryGetParameterType(string parameterName, out Type value)
		{
			foreach (IParameterValueProvider pvp in this)
			{
				if (pvp.TryGetParameterType(parameterName, out value))
				{
					return true;
				}
			}

			value = null;
			return false;
		}

		/// <summary>
		/// Titles are never taken from member providers; this always reports none.
		/// </summary>
		public bool TryGetParameterTitle(string parameterName, out IMultilingualString title)
		{
			title = null;
			return false;
		}

		private bool excludeProvider;
		public bool ProviderExcluded
		{
			get { return excludeProvider; }
			set { excludeProvider = value; }
		}
	}
}
