/*
 * Extension helpers that let a plain string-to-object dictionary carry template parameters plus
 * optional multilingual titles. Titles live inside the same dictionary under the reserved key
 * "__titles", as a nested name-to-title dictionary created on the first SetTitle, and
 * ForEachExceptTitles hides that entry when enumerating. Names may be given as strings or as
 * multilingual strings, whose default-language text becomes the key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rallavik.UseTerm.Common.Localization.Interfaces;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Utils.Templating
{
	public static class ExtensionMethods
	{
		/// <summary>
		/// Reads alternating name and value items: ("Count", 3, ml, "x") adds Count=3 and, if ml's
		/// default text is "Title", Title="x" plus a title entry for Title. An odd item count fails
		/// the precondition, a null name throws with its index as the parameter name, and a
		/// repeated name throws from Add.
		/// </summary>
		public static void FillWithNameAndValues(this IDictionary<string, object> dict, params object[] nameOrMultilingualNameValuePairs)
		{
			Preconditions.Ensure(nameOrMultilingualNameValuePairs.Length % 2 == 0, "nameOrMultilingualNameValuePairs.Length is multiple of 2");
			for (int index = 0; index < nameOrMultilingualNameValuePairs.Length; index += 2)
			{
				if (nameOrMultilingualNameValuePairs[index] == null)
					throw new ArgumentNullException(index.ToString());

				string name = GetName(nameOrMultilingualNameValuePairs[index]);
				dict.Add(name, nameOrMultilingualNameValuePairs[index + 1]);

				var mlName = nameOrMultilingualNameValuePairs[index] as IMultilingualString;
				if (mlName != null)
				{
					dict.SetTitle(name, mlName);
				}
			}
		}

		const string TitlesKey = "__titles";

		public static IEnumerable<KeyValuePair<string, object>> ForEachExceptTitles(this IDictionary<string, object> dict)
		{
			foreach (KeyValuePair<string, object> entry in dict)
			{
				if (entry.Key == TitlesKey)
					continue;

				yield return entry;
			}
		}

		/// <summary>
		/// Strings pass through and multilingual strings yield their default-language text; an
		/// empty result, from "" or from empty default text, is rejected with the same
		/// unsupported-type message.
		/// </summary>
		public static string GetName(object stringOrMultilingualString)
		{
			if (stringOrMultilingualString == null) throw new ArgumentNullException("stringOrMultilingualString");

			string name = stringOrMultilingualString as string;
			if (name == null)
			{
				var mlName = stringOrMultilingualString as IMultilingualString;
				if (mlName != null)
				{
					name = mlName.TextInDefaultLanguage;
				}
			}

			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException("A name of an unsupported type is passed. Type: " + stringOrMultilingualString.GetType().FullName);
			}

			return name;
		}

		/// <summary>
		/// Uses the indexer, so an existing value is overwritten, and records the multilingual name
		/// itself as the title.
		/// </summary>
		public static void Set(this IDictionary<string, object> dict, IMultilingualString variableName, object value)
		{
			string name = variableName.TextInDefaultLanguage;
			Preconditions.NotEmpty(name, "variableName.TextInDefaultLanguage");
			dict[name] = value;
			dict.SetTitle(name, variableName);
		}

		public static bool TryGetValue(this IDictionary<string, object> dict, IMultilingualString variableName, out object value)
		{
			string name = variableName.TextInDefaultLanguage;
			Preconditions.NotEmpty(name, "variableName.TextInDefaultLanguage");
			return dict.TryGetValue(name, out value);
		}

		/// <summary>
		/// A missing name throws IndexOutOfRangeException carrying its default-language text.
		/// </summary>
		public static object Get(this IDictionary<string, object> dict, IMultilingualString variableName)
		{
			object value;
			if (!dict.TryGetValue(variableName, out value))
			{
				throw new IndexOutOfRangeException(variableName.TextInDefaultLanguage);
			}

			return value;
		}

		public static T Get<T>(this IDictionary<string, object> dict, IMultilingualString variableName)
		{
			return (T)dict.Get(variableName);
		}

		public static bool TryGetTitle(this IDictionary<string, object> dict, string parameterName, out IMultilingualString title)
		{
			Preconditions.NotNull(dict, "dict");
			Preconditions.NotNull(parameterName, "parameterName");
			var titles = TryGetTitles(dict, false);
			if (titles != null)
			{
				return titles.TryGetValue(parameterName, out title);
			}
			else
			{
				title = null;
				return false;
			}
		}

		public static void SetTitle(this IDictionary<string, object> dict, string parameterName, IMultilingualString title)
		{
			Preconditions.NotNull(dict, "dict");
			Preconditions.NotNull(parameterName, "parameterName");
			var titles = TryGetTitles(dict, true);
			titles[parameterName] = title;
		}

		/// <summary>
		/// With autoCreate false this returns null when no title dictionary exists; with true, a
		/// missing or differently typed "__titles" entry is replaced by a new one.
		/// </summary>
		static Dictionary<string, IMultilingualString> TryGetTitles(IDictionary<string, object> dict, bool autoCreate)
		{
			Dictionary<string, IMultilingualString> titles = null;

			object titlesObj;
			if (dict.TryGetValue(TitlesKey, out titlesObj))
			{
				titles = titlesObj as Dictionary<string, IMultilingualString>;
			}

			if (titles == null && autoCreate)
			{
				titles = new Dictionary<string, IMultilingualString>(1);
				dict[TitlesKey] = titles;
			}

			return titles;
		}
	}
}
