/*
 * Read-only contract for text keyed by language code, with default- and current-language views and
 * comparison.
 */
using System.Collections.Generic;

namespace Rallavik.UseTerm.Common.Localization.Interfaces
{
    public interface IMultilingualString
    {
        string this[string languageCode] { get; }

        bool IsEmpty { get; }

        string TextInDefaultLanguage { get; }

        string TextInCurrentLanguage { get; }

        IEnumerable<KeyValuePair<string, string>> GetLocalizedStrings();

        /// <summary>
        /// Declared new, hiding object.ToString for callers typed as this interface.
        /// </summary>
        new string ToString();

        bool EqualsTo(IMultilingualString compared);
    }
}
