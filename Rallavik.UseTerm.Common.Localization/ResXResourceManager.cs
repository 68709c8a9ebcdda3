/*
 * Loads resource sets from .resx files in a folder, one per culture, and caches each lookup.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;

namespace Rallavik.UseTerm.Common.Localization
{
	/// <summary>
	/// Resource manager over .resx files in a folder: "Strings.resx" holds the neutral resources,
	/// "Strings.de.resx" those of a culture.
	/// </summary>
	public class ResXResourceManager : ResourceManager
	{
		private readonly string folder;
		private readonly Dictionary<CultureInfo, ResourceSet> sets = new Dictionary<CultureInfo, ResourceSet>();

		public ResXResourceManager(string baseName, string folder)
		{
			BaseNameField = baseName;
			this.folder = folder;
		}

		protected override ResourceSet InternalGetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
		{
			lock (sets)
			{
				ResourceSet set;
				if (!sets.TryGetValue(culture, out set))
				{
					// The invariant culture has an empty name and maps to the bare base name; for
					// example, "de-AT" maps to Strings.de-AT.resx.
					string fileName = Path.Combine(folder, BaseNameField + (culture.Name.Length == 0 ? "" : "." + culture.Name) + ".resx");
					if (File.Exists(fileName))
						set = new ResXResourceSet(fileName);
					else if (tryParents && !culture.Equals(CultureInfo.InvariantCulture))
						set = InternalGetResourceSet(culture.Parent, createIfNotExists, true);
					// The result is cached per culture even when it is null, so a later call does
					// not look for the file again, whatever tryParents it passes.
					sets[culture] = set;
				}
				return set;
			}
		}
	}
}
