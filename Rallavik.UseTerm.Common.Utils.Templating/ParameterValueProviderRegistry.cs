/*
 * Routes parameter lookups to a set of providers, either by an explicit provider prefix or by
 * searching unnamed providers. Assigning Providers sorts each entry into a named collection keyed
 * by its Name or into an unnamed one, then makes both read-only. Lookups parse
 * "provider:parameter"; without a colon they try unnamed providers in order, skipping null and
 * excluded ones. Nest builds a child registry from nested copies of both collections.
 */
using System;
using Rallavik.UseTerm.Common.Localization.Interfaces;
using Rallavik.UseTerm.Common.Utils.Data;
using System.Text.RegularExpressions;

namespace Rallavik.UseTerm.Common.Utils.Templating
{
	public class ParameterValueProviderRegistry : ParameterValueProviderBase
	{
		private IParameterValueProvider[] providers;
		public IParameterValueProvider[] Providers
		{
			get { return this.providers; }
			set
			{
				this.providers = value;
				// Both collections are rebuilt from scratch on each assignment, so earlier
				// registrations are dropped.
				unnamedProviders = new ParameterValueProviders(value.Length);
				namedProviders = new NamedParameterValueProviders();
				foreach (IParameterValueProvider provider in value)
				{
					INamedParameterValueProvider namedProvider = provider as INamedParameterValueProvider;
					if (namedProvider != null)
					{
						namedProviders.Add(namedProvider.Name, namedProvider);
					}
					else
					{
						unnamedProviders.Add(provider);
					}
				}

				unnamedProviders.SetReadOnly();
				namedProviders.SetReadOnly();
			}
		}

		ParameterValueProviders unnamedProviders;
		public ParameterValueProviders UnnamedProviders
		{
			get { return unnamedProviders; }
		}

		NamedParameterValueProviders namedProviders;
		public NamedParameterValueProviders NamedProviders
		{
			get { return namedProviders; }
		}

		protected ParameterValueProviderRegistry() { }

		/// <summary>
		/// The child's providers field stays null; only the two collections are set.
		/// </summary>
		public ParameterValueProviderRegistry Nest()
		{
			ParameterValueProviderRegistry registry = new ParameterValueProviderRegistry();
			registry.namedProviders = namedProviders.Nest();
			registry.unnamedProviders = unnamedProviders.Nest();
			return registry;
		}

		/// <summary>
		/// Unknown names raise IndexOutOfRangeException here, not the base class's
		/// ParameterIsUnknownException.
		/// </summary>
		public override object GetParameter(string parameterName)
		{
			object value;
			if (!TryGetParameter(parameterName, out value))
			{
				throw new IndexOutOfRangeException(string.Format("Parameter with name {0} is unknown", parameterName));
			}

			return value;
		}

		private const string unnamedParameterIsEmpty = "Parameter {0} is requested but no unnamed parameter providers are currently defined in system to process this parameter";
		private const string parameterIsNotDefined = "Parameter {0} is requested but parameter provider with name {1} is not defined in system to process this parameter";
		/// <summary>
		/// Both parts need at least one character and the first is greedy: "user:Name" gives
		/// provider "user" and parameter "Name", "a:b:c" gives "a:b" and "c", and ":x" does not
		/// match, so it goes to the unnamed providers.
		/// </summary>
		private static Regex findProviderAndParameterRegEx = new Regex("(.+):(.+)", RegexOptions.Compiled | RegexOptions.Singleline);

		public override bool TryGetParameter(string parameterName, out object value)
		{
			Match match = findProviderAndParameterRegEx.Match(parameterName);
			if (!match.Success)
			{
				// An empty unnamed collection throws instead of reporting the parameter as
				// missing.
				if (this.UnnamedProviders.Count == 0)
								throw new InvalidOperationException(string.Format(unnamedParameterIsEmpty, parameterName));

				foreach (IParameterValueProvider pvp in this.UnnamedProviders)
				{
					// Order matters: the first unnamed provider that finds the name wins.
					if (pvp != null && !pvp.ProviderExcluded)
						if (pvp.TryGetParameter(parameterName, out value))
							return true;
				}

				value = null;
				return false;
			}

			INamedParameterValueProvider provider;
			// A known but excluded provider yields false, while an unknown provider name throws
			// with the full requested name.
			if (this.NamedProviders.TryGetValue(match.Groups[1].Value, out provider))
			{
				parameterName = match.Groups[2].Value;

				if (!provider.ProviderExcluded)
				{
					return provider.TryGetParameter(parameterName, out value);
				}
				else 
				{
					value = null;
					return false;
				}
			}

			throw new InvalidOperationException(string.Format(parameterIsNotDefined, parameterName, match.Groups[1].Value));
		}

		/// <summary>
		/// Mirrors TryGetParameter but reports the runtime type of the found value; an excluded
		/// named provider yields false and an unknown prefix throws.
		/// </summary>
		public override bool TryGetParameterType(string parameterName, out Type value)
		{
			Match match = findProviderAndParameterRegEx.Match(parameterName);
			object valueTmp;
			if (!match.Success)
			{
				if (this.UnnamedProviders.Count == 0)
								throw new InvalidOperationException(string.Format(unnamedParameterIsEmpty, parameterName));

				foreach (IParameterValueProvider pvp in this.UnnamedProviders)
				{
					if (pvp != null && !pvp.ProviderExcluded)
						if (pvp.TryGetParameter(parameterName, out valueTmp))
						{
							// The type is read from the value itself, and a null value is of type
							// object; member providers' TryGetParameterType is not used.
							value = valueTmp == null ? typeof(object) : valueTmp.GetType();
							return true;
						}
				}

				value = null;
				return false;
			}

			INamedParameterValueProvider provider;
			if (!this.NamedProviders.TryGetValue(match.Groups[1].Value, out provider))
				throw new InvalidOperationException(string.Format(parameterIsNotDefined, parameterName, match.Groups[1].Value));

			parameterName = match.Groups[2].Value;
			if (!provider.ProviderExcluded && provider.TryGetParameter(parameterName, out valueTmp))
			{
				value = valueTmp == null ? typeof(object) : valueTmp.GetType();
				return true;
			}
			else
			{
				value = null;
				return false;
			}
		}
	}
}
