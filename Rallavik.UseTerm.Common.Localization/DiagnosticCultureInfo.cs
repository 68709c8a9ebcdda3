using System.Globalization;
using Environment=Rallavik.UseTerm.Common.Utils.Data.Environment;

namespace Rallavik.UseTerm.Common.Localization
{
	/// <summary>
	/// The pseudo-culture of the diagnostic language. It is built over the invariant culture but
	/// has its own name, so it never equals the invariant culture.
	/// </summary>
	public class DiagnosticCultureInfo : CultureInfo
	{
		public const string DiagnosticCultureName = "x-diag";

		public DiagnosticCultureInfo() : base("")
		{}

		public override string Name
		{
			get { return DiagnosticCultureName; }
		}

		public override string EnglishName
		{
			get { return Environment.DiagnosticLangName; }
		}

		public override bool Equals(object value)
		{
			return value is DiagnosticCultureInfo;
		}

		public override int GetHashCode()
		{
			return DiagnosticCultureName.GetHashCode();
		}
	}
}
