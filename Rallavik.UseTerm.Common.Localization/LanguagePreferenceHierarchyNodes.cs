using System;
using System.Collections.Generic;
using Rallavik.UseTerm.Common.Utils.Data;

namespace Rallavik.UseTerm.Common.Localization
{
    /// <summary>
	/// Коллекция узлов с предпочтениями выбора языков.
	/// </summary>
	public class LanguagePreferenceHierarchyNodes : KeyedSet<string, LanguagePreferenceHierarchyNode>
	{
		#region Overrides of KeyedSet<string,LanguagePreferenceHierarchyNode>

		/// <summary>
		/// Получение ключа для элемента коллекции.
		/// </summary>
		/// <param name="item"> Элемент коллекции.</param>
		/// <returns> Ключ.</returns>
		protected override string GetKeyForItem(LanguagePreferenceHierarchyNode item)
		{
			// Nodes are keyed by language code, so the set holds one node per code.
			return item.LanguageCode;
		}

		#endregion

		/// <summary>
		/// Получение отсортированного списка языков этой иерархии.
		/// </summary>
		/// <returns>Список языков: язык по умолчанию, затем текущий, затем остальные по алфавиту.</returns>
		public List<LanguagePreferenceHierarchyNode> GetSorted()
		{
			// Sorting a copy leaves the set's own order unchanged.
			var nodes = new List<LanguagePreferenceHierarchyNode>(this);
			nodes.Sort(Compare);
			return nodes;
		}

		/// <summary>
		/// The default language comes first, then the current one, then the rest by code, ignoring
		/// case. For example, default "en" and current "ru" with "fr" and "de" give en, ru, de, fr.
		/// Both providers are read on every comparison.
		/// </summary>
		private static int Compare(LanguagePreferenceHierarchyNode x, LanguagePreferenceHierarchyNode y)
		{
			string currentLangCode = LanguagePreferenceHierarchyProviderFactory.Singleton.Provider.CurrentLanguagePreferenceHierarchyNode.LanguageCode;
			string defaultLangCode = LanguagePreferenceHierarchy.Current.DefaultLanguageCode;

			// Equal codes return 0 first, so two default nodes do not both claim to come first.
			if (x.LanguageCode == y.LanguageCode)
			{
				return 0;
			}
			if (x.LanguageCode == defaultLangCode) // default - всегда во главе
			{
				return -1;
			}
			if (y.LanguageCode == defaultLangCode)
			{
				return 1;
			}
			if (x.LanguageCode == currentLangCode) // then current - со второго места
			{
				return -1;
			}
			if (y.LanguageCode == currentLangCode)
			{
				return 1;
			}

			return string.Compare(x.LanguageCode, y.LanguageCode, true);
		}
	}
}
