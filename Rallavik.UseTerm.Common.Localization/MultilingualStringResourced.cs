using System.Collections.Generic;
using System.Resources;
using Rallavik.UseTerm.Common.Localization.Exceptions;
using Rallavik.UseTerm.Common.Localization.Interfaces;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Localization
{
	/// <summary>
	/// The text of one resource key, read from the resource manager in the language asked for.
	/// </summary>
	public class MultilingualStringResourced : IMultilingualString
	{
		private readonly ResourceManager resourceManager;
		private readonly string resourceKey;

		/// <summary>
		/// Throws ResourceNotFoundException when the neutral resources have no such key.
		/// </summary>
		public MultilingualStringResourced(ResourceManager resourceManager, string resourceKey)
		{
			Preconditions.NotNull(resourceManager, "resourceManager");
			Preconditions.NotEmpty(resourceKey, "resourceKey");
			if (GetStringResource(resourceManager, resourceKey) == null)
				throw new ResourceNotFoundException(resourceKey);

			this.resourceManager = resourceManager;
			this.resourceKey = resourceKey;
		}

		/// <summary>
		/// The text of the key in the current UI culture, or null when there is none.
		/// </summary>
		public static string GetStringResource(ResourceManager rm, string resourceKey)
		{
			try
			{
				return rm.GetString(resourceKey);
			}
			catch (MissingManifestResourceException)
			{
				return null;
			}
		}

		public string this[string languageCode]
		{
			get { return resourceManager.GetString(resourceKey, Globalization.GetCultureInfo(languageCode)); }
		}

		public bool IsEmpty
		{
			get { return string.IsNullOrEmpty(TextInDefaultLanguage); }
		}

		public string TextInDefaultLanguage
		{
			get { return this[LanguagePreferenceHierarchyProviderFactory.Singleton.Provider.DefaultLanguage]; }
		}

		public string TextInCurrentLanguage
		{
			get { return this[LanguagePreferenceHierarchyProviderFactory.Singleton.Provider.CurrentLanguage]; }
		}

		public IEnumerable<KeyValuePair<string, string>> GetLocalizedStrings()
		{
			foreach (LanguagePreferenceHierarchyNode node in LanguagePreferenceHierarchy.Current.GetAllNodes())
			{
				yield return new KeyValuePair<string, string>(node.LanguageCode, this[node.LanguageCode]);
			}
		}

		public override string ToString()
		{
			return TextInCurrentLanguage;
		}

		public bool EqualsTo(IMultilingualString compared)
		{
			foreach (KeyValuePair<string, string> pair in compared.GetLocalizedStrings())
			{
				if (this[pair.Key] != pair.Value)
					return false;
			}
			return true;
		}
	}
}
