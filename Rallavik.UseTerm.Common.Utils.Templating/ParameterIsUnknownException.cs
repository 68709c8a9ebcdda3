using System;

namespace Rallavik.UseTerm.Common.Utils.Templating
{
	/// <summary>
	/// Исключение о наличии неизвестного параметра в шаблоне.
	/// </summary>
	public class ParameterIsUnknownException
		: System.InvalidOperationException
	{
		/// <summary>
		/// Исключение о наличии неизвестного параметра.
		/// </summary>
		/// <param name="paramName">Имя параметра.</param>
		public ParameterIsUnknownException(string paramName)
			: this(paramName, null)
		{
		}
		/// <summary>
		/// Исключение о наличии неизвестного параметра. Задается шаблон, в котором об этом известно.
		/// </summary>
		/// <param name="paramName">Имя параметра.</param>
		/// <param name="templateString">Строка шаблона, в которой обраружен неизвестный параметр.</param>
		public ParameterIsUnknownException(string paramName, string templateString)
			: base("Parameter '" + paramName + "' is unknown"
				+ (string.IsNullOrEmpty(templateString) ? "" : " in template string '" + templateString + "'"))
		{
			// The message is fixed in the base constructor, so setting ParameterName or
			// TemplateString afterwards leaves Message unchanged.
			this.ParameterName = paramName;
			// Kept as given even when null or empty, in which case the message leaves out the
			// template part. A null name appears as empty quotes.
			this.TemplateString = templateString;
		}

		private string m_paramName;
		/// <summary>
		/// Параметр, который неизвестен.
		/// </summary>
		public string ParameterName { get { return this.m_paramName; } set { this.m_paramName = value; } }

		private string m_templateString;
		/// <summary>
		/// Строка шаблона, в которой обраружен неизвестный параметр.
		/// </summary>
		public string TemplateString { get { return this.m_templateString; } set { this.m_templateString = value; } }
	}
}
