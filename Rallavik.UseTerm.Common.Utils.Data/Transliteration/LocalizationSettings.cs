using System;
using System.Linq;
using System.Globalization;

namespace Rallavik.UseTerm.Common.Utils.Data.Transliteration
{
    /// <summary>
    /// Defines localization settings.
    /// </summary>
    public class LocalizationSettings
    {
        /// <summary>
        /// One shared instance is built when the type is first used, so its codes come from the UI
        /// culture of the thread at that moment. Later culture changes do not update it, and
        /// setting a property here changes it for every caller of Default.
        /// </summary>
        private static readonly LocalizationSettings defaultSettings = new LocalizationSettings();

        private string currentLanguageCode;
        private string defaultLanguageCode;
        private string[] languageSequence;
        private string[] languageList;

        /// <summary>
        /// Gets default localization settings.
        /// </summary>
        public static LocalizationSettings Default
        {
            get
            {
                return LocalizationSettings.defaultSettings;
            }
        }

        /// <summary>
        /// Defines the current language as ISO 639-1 two-letter code.
        /// </summary>
        public string CurrentLanguageCode
        {
            get
            {
                return currentLanguageCode;
            }
            set
            {
                currentLanguageCode = value;
            }
        }

        /// <summary>
        /// Defines the default language as ISO 639-1 two-letter code.
        /// </summary>
        public string DefaultLanguageCode
        {
            get
            {
                return defaultLanguageCode;
            }
            set
            {
                defaultLanguageCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the language sequence by its ISO 639-1 two-letter codes separated by comma/semicolon.
        /// Setting of sequence set also CurrentLanguage and DefaultLanguage sets.
        /// </summary>
        public string LanguageSequenceString
        {
            get
            {
                if (this.languageSequence == null)
                    return null;

                return String.Join(",", this.languageSequence);
            }
            set
            {
                // A null value throws here. Commas and semicolons both separate entries, empty
                // entries are dropped, and each code is trimmed and lowercased, so " RU; en,,"
                // gives ["ru", "en"].
                this.languageSequence = value.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = this.languageSequence.GetLowerBound(0); i <= this.languageSequence.GetUpperBound(0); ++i)
                {
                    this.languageSequence[i] = this.languageSequence[i].Trim().ToLowerInvariant();
                }

                // The last entry becomes the default and the first becomes the current language,
                // so "ru,de,en" gives current "ru" and default "en". An input with no entries,
                // such as ",;", stores an empty sequence and then throws IndexOutOfRangeException
                // here.
                this.defaultLanguageCode = this.languageSequence[this.languageSequence.GetUpperBound(0)];
                this.currentLanguageCode = this.languageSequence[0];
            }
        }

        /// <summary>
        /// Gets the language sequence as languages ISO 639-1 two-letter codes in appropriate order.
        /// </summary>
        public string[] LanguageSequence
        {
            get
            {
                // This returns the stored array itself, so editing its elements changes the
                // sequence.
                return this.languageSequence;
            }
        }

        /// <summary>
        /// Gets or sets the language list by its ISO 639-1 two-letter codes separated by comma/semicolon.
        /// </summary>
        public string LanguageListString
        {
            get
            {
                if (this.languageList == null)
                    return null;

                return String.Join(",", languageList);
            }
            set
            {
                this.languageList = value.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = this.languageList.GetLowerBound(0); i <= this.languageList.GetUpperBound(0); ++i)
                {
                    this.languageList[i] = this.languageList[i].Trim().ToLowerInvariant();
                }
            }
        }

        /// <summary>
        /// Gets the language list as languages ISO 639-1 two-letter codes in appropriate order.
        /// </summary>
        public string[] LanguageList
        {
            get
            {
                return this.languageList;
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public LocalizationSettings()
        {
            // Default settings - current UI language followed by English
            this.defaultLanguageCode = "en";
            this.currentLanguageCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // The check keeps the sequence from holding "en" twice when the UI language is already
            // English.
            if (this.defaultLanguageCode != this.currentLanguageCode)
                this.LanguageSequenceString = this.currentLanguageCode + "," + this.defaultLanguageCode;
            else
                this.LanguageSequenceString = this.defaultLanguageCode;
            // The list starts with the same codes as the sequence, but the setter splits the
            // string again, so the two arrays are separate.
            this.LanguageListString = this.LanguageSequenceString;
        }

        /// <summary>
        /// Returns ISO 639-1 two-letter code for next language in defined sequence.
        /// </summary>
        /// <param name="languageCode">Language for whichs next language needed.</param>
        /// <returns>String with ISO 639-1 two-letter code for next language in defined sequence.</returns>
        public string GetNextLanguageCode(string languageCode)
        {
            // For the sequence "ru,de,en": "ru" gives "de", "en" gives null because it is last,
            // and "fr" gives the default "en". The comparison is case-sensitive against lowercased
            // entries, so "RU" counts as unknown.
            if (this.languageSequence != null)
            {
                bool valueFound = false;
                foreach (string code in this.languageSequence)
                {
                    if (valueFound)
                        return code;

                    if (languageCode == code)
                        valueFound = true;
                }

                if (!valueFound)
                    return this.defaultLanguageCode;
            }

            return null;
        }
    }
}
