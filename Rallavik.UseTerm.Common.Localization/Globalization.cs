using System.Globalization;

namespace Rallavik.UseTerm.Common.Localization
{
	/// <summary>
	/// Maps language codes to cultures; "iv" is the invariant culture.
	/// </summary>
	public static class Globalization
	{
		public const string InvariantLanguageCode = "iv";

		public static CultureInfo GetCultureInfo(string languageCode)
		{
			return languageCode == InvariantLanguageCode
				? CultureInfo.InvariantCulture
				: CultureInfo.GetCultureInfo(languageCode);
		}

		/// <summary>
		/// A specific culture for formatting numbers and dates: "en" gives "en-US".
		/// </summary>
		public static CultureInfo GetSpecificCultureInfo(string languageCode)
		{
			return languageCode == InvariantLanguageCode
				? CultureInfo.InvariantCulture
				: CultureInfo.CreateSpecificCulture(languageCode);
		}
	}
}
