/*
 * Turns template parameter names into localized string values: each lookup wraps the shared
 * ResXResourceManager and the requested name in a new MultilingualStringResourced, and
 * TryGetParameterType reports IMultilingualString whenever TryGetParameter succeeds.
 */
using Rallavik.UseTerm.Common.Localization.Interfaces;
using Rallavik.UseTerm.Common.Utils.Templating;

namespace Rallavik.UseTerm.Common.Localization
{
    /// <summary>
    /// Provides multilingual string resources as parameter values, using the parameter name as the resource key.
    /// </summary>
    public class MultilingualStringResourcedNameProvider : ParameterValueProviderBase, INamedParameterValueProvider
    {
        private readonly ResXResourceManager innerProvider;

        private string name;
        /// <summary>
        /// Only stored here; neither lookup method reads it.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        public MultilingualStringResourcedNameProvider(ResXResourceManager innerProvider)
        {
            this.innerProvider = innerProvider;
        }

        /// <summary>
        /// TryGetParameter is called only to see whether it succeeds; the object it builds is
        /// thrown away.
        /// </summary>
        public override bool TryGetParameterType(string parameterName, out System.Type value)
        {
            try
            {
                if (TryGetParameter(parameterName, out var result))
                {
                    value = typeof(IMultilingualString);
                    return true;
                }
            }
            catch
            {}

            value = null;
            return false;
        }

        public override bool TryGetParameter(string parameterName, out object value)
        {
            try
            {
                value = new MultilingualStringResourced(this.innerProvider, parameterName);
                return true;
            }
            catch
            {
                // A failing construction still reports success, handing back the plain string
                // "#error#" instead of an IMultilingualString.
                value = "#error#";
                return true;
            }
        }
    }
}
