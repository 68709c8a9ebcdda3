/*
 * Builds a generated resource set whenever resources are requested for the culture whose English
 * name equals Environment.DiagnosticLangName, and leaves every other culture to the normal
 * component resource manager lookup.
 */
using System;
using System.Resources;
using System.Globalization;
using System.ComponentModel;
using Rallavik.UseTerm.Common.Utils.Data;
using Environment=Rallavik.UseTerm.Common.Utils.Data.Environment;

namespace Rallavik.UseTerm.Common.Localization
{
	/// <summary>
	/// Resource manager for the diagnostic language.
	/// </summary>
	public class DiagnosticComponentResourceManager : ComponentResourceManager
	{
		public DiagnosticComponentResourceManager(Type type) :
			base(type)
		{ }

		protected override ResourceSet InternalGetResourceSet(
			System.Globalization.CultureInfo culture, bool createIfNotExists, bool tryParents)
		{
			// The match is by English name only, createIfNotExists and tryParents are ignored for
			// it, and a new set is built on each such call.
			return culture.EnglishName == Environment.DiagnosticLangName
				? new DiagnosticResourceSet(this, culture)
				: base.InternalGetResourceSet(culture, createIfNotExists, tryParents);
		}
	}
}
