/*
 * Base for providers that implement only the two Try lookups; GetParameter and GetParameterType
 * turn a false result into ParameterIsUnknownException. Titles default to none, and
 * ProviderExcluded is a plain stored flag that this class never reads itself.
 */
using System;
using Rallavik.UseTerm.Common.Localization.Interfaces;

namespace Rallavik.UseTerm.Common.Utils.Templating
{
	public abstract class ParameterValueProviderBase : IParameterValueProvider
	{
		public abstract bool TryGetParameterType(string parameterName, out Type value);

		public virtual Type GetParameterType(string parameterName)
		{
			Type value;
			if (!TryGetParameterType(parameterName, out value))
				throw new ParameterIsUnknownException(parameterName);

			return value;
		}

		public abstract bool TryGetParameter(string parameterName, out object value);

		public virtual object GetParameter(string parameterName)
		{
			object value;
			if (!TryGetParameter(parameterName, out value))
				throw new ParameterIsUnknownException(parameterName);

			return value;
		}

		/// <summary>
		/// Providers without titles inherit this; the dictionary-backed provider overrides it to
		/// read titles stored in its dictionary.
		/// </summary>
		public virtual bool TryGetParameterTitle(string parameterName, out IMultilingualString title)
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
