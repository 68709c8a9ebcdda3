/*
 * Wraps a multilingual template and fills in its parameters separately for each language when
 * read. The indexer takes the template text for a language code and evaluates it with a
 * FormattedStringParameterValueProvider built from the stored provider and that code. The
 * default-language and current-language properties, GetLocalizedStrings and EqualsTo all go
 * through the indexer, so nothing is cached and every read evaluates the template again.
 */
using System.Collections.Generic;
using Rallavik.UseTerm.Common.Localization.Interfaces;
using Rallavik.UseTerm.Common.Utils.Templating;
using Rallavik.UseTerm.Framework.DesignByContract;


namespace Rallavik.UseTerm.Common.Localization
{
	public class MultilingualFormattedString : IMultilingualString
	{
		public IMultilingualString Template
		{
			get { return template; }
			set { template = value; }
		}
		private IMultilingualString template;


		public IParameterValueProvider ParametersProvider
		{
			get { return parametersProvider; }
			set { parametersProvider = value; }
		}
		private IParameterValueProvider parametersProvider;


		public string this[string languageCode]
		{
			get 
			{
				// The ignore flag set at construction decides how the evaluator treats errors and
				// unknown parameters.
				return StringTemplateEvaluator.Evaluate(template[languageCode], new FormattedStringParameterValueProvider(parametersProvider, languageCode), ignoreErrorsOrUnknownParameters);
			}
		}


		public string TextInDefaultLanguage
		{
			get { return this[LanguagePreferenceHierarchyProviderFactory.Singleton.Provider.DefaultLanguage]; }
		}


		public string TextInCurrentLanguage
		{
			get { return this[LanguagePreferenceHierarchyProviderFactory.Singleton.Provider.CurrentLanguage]; }
		}


		public bool IsEmpty
		{
			get { return template.IsEmpty; }
		}


		/// <summary>
		/// Raw name/value pairs become a DictionaryParameterValueProvider, and the ignore flag
		/// defaults to false.
		/// </summary>
		public MultilingualFormattedString(IMultilingualString template, params object[] nameValuePairs)
			: this(template, new DictionaryParameterValueProvider(nameValuePairs))
		{ }


		public MultilingualFormattedString(IMultilingualString template, IParameterValueProvider parametersProvider)
			: this(template, parametersProvider, false)
		{ }


		public MultilingualFormattedString(IMultilingualString template, IParameterValueProvider parametersProvider, bool ignoreErrorsOrUnknownParameters)
		{
			// Only the template is checked for null; a null parameters provider is stored as
			// given.
			Preconditions.NotNull(template, "template");

			this.template = template;
			this.parametersProvider = parametersProvider;
			this.ignoreErrorsOrUnknownParameters = ignoreErrorsOrUnknownParameters;
		}


		public override string ToString()
		{
			// Unlike the indexer, this uses the template's own ToString text and the stored
			// provider directly, with no language code or ignore flag.
			return StringTemplateEvaluator.Evaluate(template.ToString(), parametersProvider);
		}


		public IEnumerable<KeyValuePair<string, string>> GetLocalizedStrings()
		{
			// Languages are taken from the current preference hierarchy, not from those the
			// template defines.
			foreach (LanguagePreferenceHierarchyNode node in LanguagePreferenceHierarchy.Current.GetAllNodes())
			{
				string languageCode = node.LanguageCode;

				yield return new KeyValuePair<string, string>(languageCode, this[languageCode]);
			}
		}


		public bool EqualsTo(IMultilingualString compared)
		{
			// Only languages listed by the compared string are checked, so an empty list returns
			// true; extra languages here are not checked.
			foreach (KeyValuePair<string, string> comparedKeyValuePair in compared.GetLocalizedStrings())
			{
				string languageCode = comparedKeyValuePair.Key;
				string comparedText = comparedKeyValuePair.Value;

				if (this[languageCode] != comparedText)
					return false;
			}

			return true;
		}


		private bool ignoreErrorsOrUnknownParameters;
	}
}
