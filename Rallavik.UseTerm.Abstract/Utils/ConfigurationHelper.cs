using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;

using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.Utils
{
    /// <summary>
    /// Keeps user settings and search scopes in settings.config inside the given folder. The folder
    /// and file are created on first use, so later code can assume the file exists.
    /// </summary>
    public class ConfigurationHelper
    {
        private const string _configFileName = "settings.config";
        public System.Configuration.Configuration Configuration { get; protected set; }

        public KeyValueConfigurationCollection AppSettings
        {
            get { return Configuration.AppSettings.Settings; }
        }

        public ConfigurationHelper(Configuration_SettingsFilesFolder settingsFilesFolder)
        {
            Preconditions.NotNull(settingsFilesFolder, "settingsFilesFolder");

            string fileName = Path.Combine(settingsFilesFolder.Get(), _configFileName);
            if (!File.Exists(fileName))
            {
                if (!Directory.Exists(settingsFilesFolder.Get()))
                    Directory.CreateDirectory(settingsFilesFolder.Get());

                // A new file gets only a bare configuration root, so it opens as a configuration
                // with no sections or settings.
                using (var sw = File.CreateText(fileName))
                {
                    sw.Write("<configuration></configuration>");
                }
            }
            
            var fileMap = new ExeConfigurationFileMap { ExeConfigFilename = fileName };
            // With ConfigurationUserLevel.None, the mapped file itself is opened and saved, not a
            // per-user copy.
            Configuration = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
        }

        protected OtherSettings OtherSettings
        {
            get { return OtherSection.GetOrCreateSection("Other", Configuration).ConfigurationItem; }
        }

        /// <summary>
        /// Scopes.
        /// </summary>
        public IEnumerable<Scope> Scopes
        {
            get { return OtherSettings.Scopes.Select(sc => sc.Scope); }
            set
            {
                // The stored list is replaced whole, not merged, and written to disk at once. A
                // null value throws from Select. Full mode, since Mono writes a changed custom
                // section again only then.
                this.OtherSettings.Scopes = new List<ScopeConfig>(value.Select(s => new ScopeConfig { Scope = s }));
                Configuration.Save(ConfigurationSaveMode.Full);
            }
        }
        
        /// <summary>
        /// Gets value of setting.
        /// </summary>
        /// <typeparam name="T">The type of one setting.</typeparam>
        /// <param name="key">The key of setting.</param>
        /// <param name="defaultValue">The default value returned in case setting with provided key was not found.</param>
        /// <returns>Value of setting.</returns>
        public T GetSetting<T>(string key, T defaultValue = default(T))
        {
            Preconditions.NotEmpty(key,"key");

            var setting = AppSettings[key];
            if (setting != null)
                return (T) Convert.ChangeType(setting.Value, typeof (T));
            else
                return defaultValue;
        }

        /// <summary>
        /// Sets value of setting.
        /// </summary>
        /// <typeparam name="T">The type of one setting.</typeparam>
        /// <param name="key">The key of setting.</param>
        /// <param name="value">Value of setting.</param>
        public void SetSetting<T>(string key, T value)
        {
            Preconditions.NotEmpty(key, "key");

            bool save = true;
            var setting = AppSettings[key];
            var stringValue = (string)Convert.ChangeType(value, TypeCode.String);

            if (setting != null)
            {
                // An unchanged value skips the save, so setting the same value again leaves the
                // file untouched.
                if (setting.Value == stringValue)
                {
                    save = false;
                }
                else
                {
                    setting.Value = stringValue;
                }
            }
            else
            {
                AppSettings.Add(key, stringValue);
            }
            
            if (save)
            {
                // Modified mode writes only properties changed since the file was loaded.
                Configuration.Save(ConfigurationSaveMode.Modified);
            }
        }
    }
}
