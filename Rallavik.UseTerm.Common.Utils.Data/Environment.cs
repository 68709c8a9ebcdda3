namespace Rallavik.UseTerm.Common.Utils.Data
{
	public static class Environment
	{
		/// <summary>
		/// English name of the pseudo-language whose texts show where each resource comes from.
		/// </summary>
		public const string DiagnosticLangName = "Diagnostic";
	}
}
