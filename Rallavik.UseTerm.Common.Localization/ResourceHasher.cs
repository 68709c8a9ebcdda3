using System.IO;
using System.Resources;

namespace Rallavik.UseTerm.Common.Localization
{
	/// <summary>
	/// Builds the text shown for a resource in the diagnostic language: a short hash of the resource
	/// source and the key in brackets, e.g. "[1A2B3C4D:Save]".
	/// </summary>
	public static class ResourceHasher
	{
		public static string GetKeyedResourceIdInBrackets(string resxFilePath, string resourceKey)
		{
			return GetKeyedResourceIdInBracketsForSource(Path.GetFileName(resxFilePath), resourceKey);
		}

		public static string GetKeyedResourceIdInBrackets(ResourceManager rm, string resourceKey)
		{
			return GetKeyedResourceIdInBracketsForSource(rm.BaseName, resourceKey);
		}

		private static string GetKeyedResourceIdInBracketsForSource(string source, string resourceKey)
		{
			return "[" + GetHash(source) + ":" + resourceKey + "]";
		}

		/// <summary>
		/// FNV-1a over the lower-cased name, so it is the same in every process.
		/// </summary>
		private static string GetHash(string source)
		{
			uint hash = 2166136261;
			foreach (char c in source.ToLowerInvariant())
			{
				hash = (hash ^ c) * 16777619;
			}
			return hash.ToString("X8");
		}
	}
}
