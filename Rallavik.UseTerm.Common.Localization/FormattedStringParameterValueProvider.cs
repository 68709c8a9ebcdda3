using System;
using Rallavik.UseTerm.Common.Localization.Interfaces;
using Rallavik.UseTerm.Common.Utils.Templating;

namespace Rallavik.UseTerm.Common.Localization
{
	/// <summary>
	/// Текстовый параметр-строка (при наличии которых выводились бы только для одного языка - качестве перебивки значения исходного параметра 
	/// под конкретную векрсию языка).
	/// </summary>
	internal class FormattedStringParameterValueProvider : ParameterValueProviderBase
	{
		/// <summary>
		/// This wraps another provider and narrows its multilingual values to one language.
		/// </summary>
		private readonly IParameterValueProvider innerProvider;
		private readonly string languageCode;

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="innerProvider"> Исходный параметр.</param>
		/// <param name="languageCode"> Код целевого языка.</param>
		public FormattedStringParameterValueProvider(IParameterValueProvider innerProvider, string languageCode)
		{
			// Neither argument is checked here. Any exception raised later in TryGetParameter
			// turns into the "#error#" value.
			this.innerProvider = innerProvider;
			this.languageCode = languageCode;
		}

		#region Члены IParameterValueProvider

		/// <summary>
		/// Проверяет, определён ли находящийся вб провайдере параметр с заданным именем.
		/// Если да, то присваивает параметру <paramref name="value"/> его тип 
		/// (возвращается тип <see cref="IMultilingualString"/>).
		/// </summary>
		/// <param name="parameterName"> Имя искомого параметра.</param>
		/// <param name="value"> Тип значения искомого параметра (при его существовании).</param>
		/// <returns> <b>true</b> - значение параметра с заданным именем определено, параметру <paramref name="value"/> присвоен его тип;<br/>
		/// <b>false</b> - не определено. Значение параметра <paramref name="value"/> неопределено и потому м.б. любым.</returns>
		public override bool TryGetParameterType(string parameterName, out Type value)
		{
			try
			{
				object parameterValue;
				// This also returns true for a parameter that failed, because TryGetParameter
				// reports those as defined.
				if (TryGetParameter(parameterName, out parameterValue))
				{
					// The type is reported as IMultilingualString even though TryGetParameter
					// returns the value already resolved to one language.
					value = typeof(IMultilingualString); // для MultilingualConcatenatedString это тоже явл. правильным
					return true;
				}
			}
// ReSharper disable EmptyGeneralCatchClause
			catch
// ReSharper restore EmptyGeneralCatchClause
			{ }

			value = null;
			return false;
		}

		/// <summary>
		/// Проверяет, определён ли находящийся вб провайдере параметр с заданным именем.
		/// Если да, то присваивает параметру <paramref name="value"/> его значение.
		/// </summary>
		/// <param name="parameterName"> Имя искомого параметра.</param>
		/// <param name="value"> Значение искомого параметра (при его существовании).</param>
		/// <returns> <b>true</b> - значение параметра с заданным именем определено, параметру <paramref name="value"/> присвоено его значение;
		/// <b>false</b> - не определено. Значение параметра <paramref name="value"/> неопределено и потому м.б. любым.</returns>
		public override bool TryGetParameter(string parameterName, out object value)
		{
			try
			{
				if (innerProvider.TryGetParameter(parameterName, out value))
				{
					var innerString = value as IMultilingualString;
					// Multilingual values become their text in languageCode. Other values pass
					// through unchanged.
					value = innerString == null ? value : innerString[languageCode];

					return true;
				}
			}
// ReSharper disable EmptyGeneralCatchClause
			catch
// ReSharper restore EmptyGeneralCatchClause
			{
				// A failing parameter still counts as defined, so the template renders the
				// placeholder instead of failing.
				value = "#error#";
				return true;
			}

			// The parameter is unknown to the inner provider.
			value = null;
			return false;
		}

		/// <summary>
		/// Возвращает заголовок заданного параметра.
		/// </summary>
		/// <param name="parameterName"> Имя искомого параметра.</param>
		/// <param name="title"> Заголовок параметра.</param>
		/// <returns> <b>true</b> - заголовок определён;
		/// <b>false</b> - нет.</returns>
		public override bool TryGetParameterTitle(string parameterName, out IMultilingualString title)
		{
			return base.TryGetParameterTitle(parameterName, out title);
		}

		#endregion
	}
}
