/*
 * Converts between terms and URIs made of the location URI, "#" and the term id, and reads and
 * writes the last sought scope key in the current usage context settings.
 */
using System;
using Rallavik.UseTerm.Abstract.Documents;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Abstract.Settings;

namespace Rallavik.UseTerm.Abstract
{
	public static class ExtensionMethods
	{
		public static Uri GetUri(this Term term)
		{
			return new Uri(term.Location.Uri + "#" + term.Id);
		}

		public static bool TryParseUriToTerm(this Uri uriToTerm, out Location docLocation, out string termId)
		{
			var uriString = uriToTerm.ToString();
			var startIndex = uriString.LastIndexOf("#");
			if (startIndex > 0)
			{
				termId = uriString.Substring(startIndex + 1);
				uriString = uriString.Substring(0, startIndex);
				
				return new Uri(uriString).TryCastToLocation(out docLocation);
			}
			termId = null;
			docLocation = null;
			return false;
		}
		
		// Задание настроечных параметров
		public static string GetLastSoughtScopeKey(this CurrentUsageContextSettings settings)
		{
			return settings.Get("LastSoughtScopeKey", default(string));
		}

		public static void SetLastSoughtScopeKey(this CurrentUsageContextSettings settings, string value)
		{
			settings.Set("LastSoughtScopeKey", value);
		}
	}
}
