/*
 * Keeps settings separate for each usage context by prefixing every name with the current context
 * id and a colon before passing it to the configuration helper.
 */
using Rallavik.UseTerm.Abstract.Utils;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.Settings
{
	public class CurrentUsageContextSettingsImpl: CurrentUsageContextSettings
	{
		private readonly Rallavik.UseTerm.Abstract.UsageContexts.UsageContextProvider usageContextProvider;
		private ConfigurationHelper configHelper;

		public CurrentUsageContextSettingsImpl(Rallavik.UseTerm.Abstract.UsageContexts.UsageContextProvider usageContextProvider, ConfigurationHelper configHelper)
		{
			Preconditions.NotNull(usageContextProvider, "usageContextProvider");
			Preconditions.NotEmpty(configHelper, "configHelper");
			this.usageContextProvider = usageContextProvider;
			this.configHelper = configHelper;
		}

		public void Set<T>(string name, T value)
		{
			// The context id is read on each call, so after a context switch the same name
			// addresses a different stored value; context "A" and name "X" give key "A:X".
			string contextId = usageContextProvider.Current.ContextId;
			configHelper.SetSetting(contextId + ":" + name, value);
		}

		public T Get<T>(string name, T defaultValue = default(T))
		{
			string contextId = usageContextProvider.Current.ContextId;
			return configHelper.GetSetting(contextId + ":" + name, defaultValue);
		}
	}
}
