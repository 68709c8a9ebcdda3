using System;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	public static class ProductVersion
	{
		/// <summary>
		/// Возвращает версию в формате majorVersion.minorVersion.DayOfYear2000.buildRevision
		/// </summary>
		/// <param name="majorVersion">Обозначает основную версию – номер основного релиза. 
		/// Основной релиз – это такой релиз, при выполнении которого нарушается обратная 
		/// совместимость интерфейсов, используемых внешними программами, и/или формат файлов, 
		/// и/или используемый формат базы данных, и/или другие критичные изменения, мешающие 
		/// безболезненно заменить текущую версию программы на новую</param>
		/// <param name="minorVersion">Обозначает дополнительную версию – номер дополнительного релиза. 
		/// Дополнительный релиз — это любой релиз, не являющийся основным релизом. При 
		/// выполнении любого дополнительного релиза обратная совместимость со старой версией 
		/// сохраняется и требуется только замена одного из модулей, имя которых начинается 
		/// со слова "Configuration".</param>
		/// <param name="buildRevision">Число, обозначающее ревизию данного исходного кода от системы контроля исходного кода. 
		/// На сегодня это TFS</param>
		public static string GetCurrentVersion(string majorVersion, string minorVersion, string buildRevision)
		{
			DateTime startOfMillenia = new DateTime(2000, 1, 1);

			string dayOfYear2000 = (DateTime.Now - startOfMillenia).Days.ToString();
			string version = String.Format(
				"{0}.{1}.{2}.{3}",
				majorVersion,
				minorVersion,
				dayOfYear2000,
				buildRevision);

			return version;
		}

		public static string GetCurrentVersion()
		{
			// Local date only, e.g. 5 March 2012 gives "20120305".
			string version = DateTime.Today.ToString("yyyyMMdd");
			return version;
		}
	}
}
