using Rallavik.UseTerm.Common.Utils.Data.Transliteration;

namespace Rallavik.UseTerm.Common.Localization
{
	/// <summary>
	/// Holds the provider of the default and current languages and their preference hierarchy.
	/// </summary>
	public class LanguagePreferenceHierarchyProviderFactory
	{
		public static readonly LanguagePreferenceHierarchyProviderFactory Singleton = new LanguagePreferenceHierarchyProviderFactory();

		private LanguagePreferenceHierarchyProvider provider = new LanguagePreferenceHierarchyProvider(LocalizationSettings.Default);

		public LanguagePreferenceHierarchyProvider Provider
		{
			get { return provider; }
			set { provider = value; }
		}
	}

	/// <summary>
	/// Reads the languages from localization settings on each call: the last language of the
	/// sequence is the default one and the root of the hierarchy, each other language falls back to
	/// the one after it, and the languages of the list that are not in the sequence fall back to the
	/// default one.
	/// </summary>
	public class LanguagePreferenceHierarchyProvider
	{
		private readonly LocalizationSettings settings;

		public LanguagePreferenceHierarchyProvider(LocalizationSettings settings)
		{
			this.settings = settings;
		}

		public string DefaultLanguage
		{
			get { return settings.DefaultLanguageCode; }
		}

		public string CurrentLanguage
		{
			get { return settings.CurrentLanguageCode; }
		}

		public LanguagePreferenceHierarchy CurrentLanguagePreferenceHierarchy
		{
			get
			{
				var hierarchy = new LanguagePreferenceHierarchy(DefaultLanguage);
				string[] sequence = settings.LanguageSequence ?? new string[0];
				for (int i = sequence.Length - 2; i >= 0; i--)
				{
					if (sequence[i] != DefaultLanguage)
						hierarchy.AddLanguage(sequence[i], sequence[i + 1]);
				}
				foreach (string code in settings.LanguageList ?? new string[0])
				{
					if (!hierarchy.HasLanguage(code))
						hierarchy.AddLanguage(code, DefaultLanguage);
				}
				if (!hierarchy.HasLanguage(CurrentLanguage))
					hierarchy.AddLanguage(CurrentLanguage, DefaultLanguage);
				return hierarchy;
			}
		}

		public LanguagePreferenceHierarchyNode CurrentLanguagePreferenceHierarchyNode
		{
			get { return CurrentLanguagePreferenceHierarchy.GetLanguageNode(CurrentLanguage); }
		}
	}
}
