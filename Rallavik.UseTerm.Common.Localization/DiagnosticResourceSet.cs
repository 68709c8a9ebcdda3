/*
 * Builds an in-memory resource set for the diagnostic culture from the manager's invariant-culture
 * resources. Each string value is replaced by whatever ResourceHasher.GetKeyedResourceIdInBrackets
 * returns for its key. Entries that are not key–string pairs are copied unchanged.
 */
using System.Collections;
using System.Globalization;
using System.Resources;

namespace Rallavik.UseTerm.Common.Localization
{
	/// <summary>
	/// Resource set for the diagnostic language.
	/// </summary>
	public class DiagnosticResourceSet : ResourceSet
	{
		private readonly System.Globalization.CultureInfo culture;
		private Hashtable resourceTable;
		private ResourceManager resourceManager;

		public DiagnosticResourceSet(ResourceManager resourceManager, System.Globalization.CultureInfo culture) :
			base()
		{
			// Both arguments are checked before ReadResources runs, because it needs the manager.
			if (culture == null)
				throw new System.ArgumentNullException("culture");
			if (resourceManager == null)
				throw new System.ArgumentNullException("resourceManager");

			this.culture = culture;
		    this.resourceManager = resourceManager;

            ReadResources();
		}

		protected override void ReadResources()
		{
			// The table is built only once, and later calls reuse it.
			if (resourceTable != null)
			{
				this.Table = resourceTable;
			}
			else
			{
				// The invariant set is requested with creation and parent fallback allowed.
				var invCultureResourceSet = resourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true);

			    resourceTable = new Hashtable();
			    var enumerator = invCultureResourceSet.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (enumerator.Key is string && enumerator.Value is string)
                    {
                        resourceTable[enumerator.Key] =
                            ResourceHasher.GetKeyedResourceIdInBrackets(resourceManager, (string) enumerator.Key);
                    }
                    else
                    {
                        resourceTable.Add(enumerator.Key, enumerator.Value);
                    }
                }
                this.Table = resourceTable;
			}
		}
	}
}
