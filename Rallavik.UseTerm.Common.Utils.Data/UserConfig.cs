/*
 * Reads and writes named string settings in a per-user configuration file, and on reads falls back
 * to the application's applicationSettings group. The user section is opened lazily and cached in
 * static fields; if it is missing, it is created and saved. If opening the user configuration
 * fails, every later read returns an empty string. The typed getters parse with the invariant
 * culture and return the default on empty or unparseable text, except the boolean and enum
 * getters, whose parse errors propagate.
 */
using System.Configuration;
using System;
using System.Globalization;
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public class UserConfig
	{
		private const string keyUserSettings = "application.userSettings";
		private static Configuration userConfig;
		/// <summary>
		/// Set once the user configuration fails to open; it prevents every later attempt to open
		/// it.
		/// </summary>
		private static bool userSettingsDisabled;
		private static AppSettingsSection userSettings;
		private static Configuration appConfig;
		private static ClientSettingsSection appSettings;
		private static AppSettingsSection UserSettings
		{
			get
			{
				if (UserConfig.userSettings == null && !UserConfig.userSettingsDisabled)
				{
					try
					{
					    UserConfig.userConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
					}
					catch
					{
						UserConfig.userSettingsDisabled = true;
						return null;
					}
					try
					{
					}
					finally
					{
					    UserConfig.userSettings = (AppSettingsSection)UserConfig.userConfig.Sections[keyUserSettings];
						// A missing section is created with MachineToLocalUser so it can be
						// defined at user level, then saved so the file contains it.
						if (UserConfig.userSettings == null)
						{
						    UserConfig.userSettings = new AppSettingsSection();
						    UserConfig.userSettings.SectionInformation.AllowExeDefinition = ConfigurationAllowExeDefinition.MachineToLocalUser;
							try
							{
							    // Errors from adding the section are swallowed, and Save still
							    // runs after them.
							    UserConfig.userConfig.Sections.Add(keyUserSettings, UserConfig.userSettings);
							}
							catch
							{
							}
						    UserConfig.userConfig.Save();
						}
					}
				}
			    return UserConfig.userSettings;
			}
		}
		private static ClientSettingsSection AppSettings
		{
			get
			{
				if (UserConfig.appSettings == null)
				{
					UserConfig.appConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
					ConfigurationSectionGroup sectionGroup = UserConfig.appConfig.GetSectionGroup("applicationSettings");
					// Only the first section in the group is used; if the group is absent or
					// empty, appSettings stays null and the lookup repeats on every access.
					if (sectionGroup != null && sectionGroup.Sections.Count > 0)
					{
						UserConfig.appSettings = (ClientSettingsSection)sectionGroup.Sections.Get(0);
					}
				}
				return UserConfig.appSettings;
			}
		}
		public static string GetSetting(string name)
		{
			string result;
			if (UserConfig.userSettingsDisabled)
			{
			    result = string.Empty;
			}
			else
			{
				AppSettingsSection userSettings = UserConfig.UserSettings;
				if (userSettings == null)
				{
				    result = string.Empty;
				}
				else
				{
					// User-level values take precedence, and the application setting is read only
					// when the user section lacks the name.
					KeyValueConfigurationElement keyValueConfigurationElement = userSettings.Settings[name];
					if (keyValueConfigurationElement != null)
					{
					    result = keyValueConfigurationElement.Value;
					}
					else
					{
						if (UserConfig.AppSettings != null)
						{
							SettingElement settingElement = UserConfig.AppSettings.Settings.Get(name);
							if (settingElement != null)
							{
							    // The application value is returned as the inner text of its
							    // serialized XML element.
							    return settingElement.Value.ValueXml.InnerText;
							}
						}
						result = string.Empty;
					}
				}
			}
		    return result;
		}
		public static int GetSettingAsInt(string name, int defaultValue)
		{
		    string setting = GetSetting(name);
			int result;
			if (!string.IsNullOrEmpty(setting))
			{
				try
				{
				    // Parsing uses the invariant culture: "42" gives 42, while "4,2" or "abc"
				    // throw and fall back to defaultValue.
				    result = int.Parse(setting, CultureInfo.InvariantCulture);
				}
				catch
				{
				    result = defaultValue;
				}
			}
			else
			{
			    result = defaultValue;
			}
		    return result;
		}
		public static DateTime GetSettingAsDateTime(string name, DateTime defaultValue)
		{
		    string setting = GetSetting(name);
            DateTime result;
			if (!string.IsNullOrEmpty(setting))
			{
				try
				{
				    // Any text DateTime.Parse rejects under the invariant culture falls back to
				    // defaultValue.
				    result = DateTime.Parse(setting, CultureInfo.InvariantCulture);
				}
				catch
				{
				    result = defaultValue;
				}
			}
			else
			{
			    result = defaultValue;
			}
		    return result;
		}
		public static DateTime? GetSettingAsDateTime(string name)
		{
		    string setting = GetSetting(name);
            DateTime? result;
			if (!string.IsNullOrEmpty(setting))
			{
				try
				{
				    result = DateTime.Parse(setting, CultureInfo.InvariantCulture);
				}
				catch
				{
				    result = null;
				}
			}
			else
			{
			    result = null;
			}
		    return result;
		}
		public static bool GetSettingAsBoolean(string name, bool defaultValue)
		{
		    string setting = GetSetting(name);
			// bool.Parse accepts True or False in any letter case; any other non-empty text throws
			// FormatException instead of returning the default.
			return (!string.IsNullOrEmpty(setting)) ? bool.Parse(setting) : defaultValue;
		}
		public static T GetSettingAsEnum<T>(string name, T defaultValue)
		{
		    string setting = GetSetting(name);
		    // Enum.Parse is case-sensitive, accepts numeric strings and throws on unknown names.
		    return (!string.IsNullOrEmpty(setting)) ? (T)Enum.Parse(typeof(T), setting) : defaultValue;
		}
		public static void SetSetting(string name, string value)
		{
		    if (UserSettings != null && UserSettings.Settings != null)
			{
			    // Removing the name before adding it makes the call a replace, so each name holds
			    // one value.
			    UserSettings.Settings.Remove(name);
			    UserSettings.Settings.Add(name, value);
			}
			if (userConfig != null)
			{
			    // Each write saves the file at once; when opening failed, userConfig stays null
			    // and nothing is saved.
			    userConfig.Save(ConfigurationSaveMode.Minimal);
			}
		}
		public static void RemoveSetting(string name)
		{
			if (UserSettings != null && UserSettings.Settings != null)
			{
			    UserSettings.Settings.Remove(name);
			}
			if (userConfig != null)
			{
			    userConfig.Save(ConfigurationSaveMode.Minimal);
			}
		}
		public static void SetSetting<T>(string name, T value)
		{
		    if (UserSettings != null)
			{
			    UserSettings.Settings.Remove(name);
			    // Values are stored as invariant-culture strings so the getters, which parse with
			    // the same culture, can read them back; 1.5 is stored as "1.5" whatever the UI
			    // culture.
			    UserSettings.Settings.Add(name, Convert.ToString(value, CultureInfo.InvariantCulture));
			}
			if (userConfig != null)
			{
			    userConfig.Save(ConfigurationSaveMode.Minimal);
			}
		}
	}
}
