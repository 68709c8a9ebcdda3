/*
 * Replaces $Name and $(Name) placeholders in a string with values or type descriptors from a
 * parameter provider. Each static entry creates a short-lived evaluator holding the template,
 * provider and error mode, and passes one of its match callbacks to FindParameterRegEx.Replace.
 * Evaluate substitutes values, while PrepareEvaluate substitutes V<TypeName>("Name") expressions.
 * With ignoreErrorsOrUnknownParameters set, failures and unknown names become bracketed text
 * instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Rallavik.UseTerm.Framework.DesignByContract;
using Rallavik.UseTerm.Common.Localization.Interfaces;

namespace Rallavik.UseTerm.Common.Utils.Templating
{
	/// <summary>
	/// Template uses .NET-like parameter format:
	///		$ParamName or $(ParamName)
	/// </summary>
	public class StringTemplateEvaluator
	{
		private readonly IParameterValueProvider parametersProvider;
		private readonly string stringTemplate;
		private readonly bool ignoreErrorsOrUnknownParameters;

		/// <summary>
		/// Builds a placeholder that the registry routes to a named provider: ("user", "Name")
		/// gives "$(user:Name)".
		/// </summary>
		public static string ComposeTemplateStringWithNamedProvider(string providerName, string parameterValueKeyInProvider)
		{ 
			return string.Format("$({0}:{1})", providerName, parameterValueKeyInProvider);
		}

		public static bool IsTemplateString(string stringTemplateCandidate)
		{
			return !string.IsNullOrEmpty(stringTemplateCandidate) && FindParameterRegEx.IsMatch(stringTemplateCandidate);
		}

		public static string Evaluate(string stringTemplate, IDictionary<string, object> parameters)
		{
			return Evaluate(stringTemplate, new DictionaryParameterValueProvider(parameters));
		}

		public static string Evaluate(string stringTemplate, IParameterValueProvider parametersProvider)
		{
			return Evaluate(stringTemplate, parametersProvider, false);
		}

		public static string Evaluate(string stringTemplate, IParameterValueProvider parametersProvider, bool ignoreErrorsOrUnknownParameters)
		{
			// A null or empty template is returned as is, before the provider is checked.
			if (string.IsNullOrEmpty(stringTemplate))
				return stringTemplate;

			Preconditions.NotNull(parametersProvider, "parametersProvider");
			var evaluator = new StringTemplateEvaluator(stringTemplate, parametersProvider, ignoreErrorsOrUnknownParameters);
			return FindParameterRegEx.Replace(stringTemplate, evaluator.ProcessParameters);
		}

		public static string PrepareEvaluate(string stringTemplate, IParameterValueProvider parametersProvider, bool ignoreErrorsOrUnknownParameters)
		{
			if (string.IsNullOrEmpty(stringTemplate))
				return stringTemplate;

			Preconditions.NotNull(parametersProvider, "parametersProvider");
			var evaluator = new StringTemplateEvaluator(stringTemplate, parametersProvider, ignoreErrorsOrUnknownParameters);
			return FindParameterRegEx.Replace(stringTemplate, evaluator.ProcessTypeParameters);
		}

		private StringTemplateEvaluator(string stringTemplate, IParameterValueProvider parametersProvider, bool ignoreErrorsOrUnknownParameters)
		{
			this.stringTemplate = stringTemplate;
			this.parametersProvider = parametersProvider;
			this.ignoreErrorsOrUnknownParameters = ignoreErrorsOrUnknownParameters;
		}

		/// <summary>
		/// Uses the first successful group: group 1 for $Name, group 2 for $(Name). "$($)" gives
		/// parameter "$" and yields a literal dollar sign.
		/// </summary>
		private string ProcessParameters(Match match)
		{
			for (int index = 1; index < match.Groups.Count; ++index)
			{
				Group group = match.Groups[index];
				if (group.Success)
				{
					string parameter = group.Value;
					if (parameter == "$") return "$";

					object value;
					bool found;
					try
					{
						// In ignore mode provider exceptions have already become "##error[...]"
						// values, so this catch only sees them in strict mode and adds the
						// template and parameter to the message.
						found = TryGetParameterSafe(parametersProvider, ignoreErrorsOrUnknownParameters, parameter, out value);
					}
					catch (Exception ex)
					{
						throw new InvalidOperationException(string.Format("Could not evaluate template string {0} because parameter {1} could not be derived", stringTemplate, parameter), ex);
					}

					if (!found)
					{
						if (ignoreErrorsOrUnknownParameters)
						{
							return "[Unknown parameter " + parameter + "]";
						}
						throw new ParameterIsUnknownException(parameter, stringTemplate);
					}

					// Null values, and values the emptiness check flags, print as two single
					// quotes, so "Hi $x" with x null becomes "Hi ''".
					if (value == null || value.IfStringOrMlStringIsEmpty())
						return "''";

					return value.ToString();
				}
			}

			return null;
		}

		/// <summary>
		/// In ignore mode an exception becomes a found value "##error[message]", falling back to
		/// "##error" if reading the message throws; otherwise the exception is rethrown unchanged.
		/// </summary>
		public static bool TryGetParameterSafe(IParameterValueProvider parametersProvider, bool ignoreErrors, string pname, out object value)
		{
			try
			{
				return parametersProvider.TryGetParameter(pname, out value);
			}
			catch (Exception ex)
			{
				if (ignoreErrors)
				{
					try
					{
						value = "##error[" + ex.Message + "]";
					}
					catch
					{
						value = "##error";
					}
					return true;
				}

				throw;
			}
		}

		/// <summary>
		/// $Name takes word characters only, so "$a.b" captures "a" and leaves ".b"; the
		/// parenthesised form takes everything up to the first closing parenthesis, including
		/// colons for provider prefixes.
		/// </summary>
		public static Regex FindParameterRegEx = new Regex(@"\$(\w+)|\$\(([^)]+)\)", RegexOptions.Compiled | RegexOptions.Singleline);

		private string ProcessTypeParameters(Match match)
		{
			for (int index = 1; index < match.Groups.Count; ++index)
			{
				Group group = match.Groups[index];
				if (group.Success)
				{
					string parameter = group.Value;
					if (parameter == "$") return "$";

					Type valueType;
					bool found;
					try
					{
						found = parametersProvider.TryGetParameterType(parameter, out valueType);
					}
					catch (Exception ex)
					{
						// In ignore mode a lookup exception becomes inline text with its message
						// instead of propagating.
						if (ignoreErrorsOrUnknownParameters)
						{
							string errorMsg;
							try
							{
								errorMsg = ex.Message;
							}
							catch
							{
								errorMsg = "[!Error message could not be retrieved!]";
							}

							return "[Getting parameter " + parameter + " has caused an error:" + errorMsg;
						}

						throw new InvalidOperationException(string.Format("Could not evaluate template string {0} because parameter {1} could not be derived", stringTemplate, parameter), ex);
					}

					if (!found)
					{
						if (ignoreErrorsOrUnknownParameters)
						{
							return "[Unknown parameter " + parameter + "]";
						}
						throw new ParameterIsUnknownException(parameter, stringTemplate);
					}

					// A found but null type prints as V<object>; otherwise the full type name is
					// used, for example V<System.String>("Name").
					if (valueType == null)
					{
						return string.Format("V<{0}>(\"{1}\")", "object", parameter);
					}
					
					return string.Format("V<{0}>(\"{1}\")", valueType.FullName, parameter);
				}
			}

			return null;
		}
	}
}
