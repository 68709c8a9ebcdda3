/*
 * Finds document locations inside a search scope. A location provider is picked for the scope and
 * lists its locations. For each location, the matching storage browses it using the search
 * patterns and location filters gathered from all openers. Every hit goes to the session's
 * OnFound. If one location fails, an error message goes to the session's user informer and the
 * loop moves on to the next location.
 */
using System.Collections.Generic;
using System.Linq;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;
using Rallavik.UseTerm.Common.Localization;
using Rallavik.UseTerm.Framework.DesignByContract;
using Rallavik.UseTerm.Abstract.Properties;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
	public class SearcherInLocations : Searcher
	{
		private readonly StorageManager storageManager;
		private readonly OpenerManager openerManager;
		private readonly LocationProviderManager locationProviderManager;

		public SearcherInLocations(StorageManager storageManager, OpenerManager openerManager,
			LocationProviderManager locationProviderManager)
		{
			Preconditions.NotNull(storageManager, "storageManager");
			Preconditions.NotNull(openerManager, "openerManager");
			Preconditions.NotNull(locationProviderManager, "locationProviderManager");
			
			this.storageManager = storageManager;
			this.openerManager = openerManager;
			this.locationProviderManager = locationProviderManager;
		}

		public string GetSearchContextId(Scope searchScope)
		{
			// Both this and GetLocations resolve the provider from the scope, so ids and locations
			// come from the same provider.
			return locationProviderManager.GetProvider(searchScope).GetSearchContextId(searchScope);
		}

		public bool CanHandle(Scope searchScope)
		{
			return locationProviderManager.CanHandle(searchScope);
		}

		public IEnumerable<ScopeType> KnownScopeTypes
		{
			get { return locationProviderManager.KnownScopeTypes; }
		}

		public void Search(Scope searchScope, SearchSession session)
		{
			// Distinct means each pattern is passed once, even when several openers share it, e.g.
			// two openers with the same pattern give one entry.
			var myDocumentSearchPatterns = openerManager.Openers
				.Select(o => o.SearchPatternForMyDocuments)
				.Distinct().ToArray();

			var locationFilters = openerManager.Openers
				.SelectMany(o => o.LocationFilters)
				.Distinct().ToArray();

			// The patterns and filters above are computed once per Search and reused for every
			// location.
			var locations = GetLocations(searchScope);
			foreach (var location in locations)
			{
				var storage = storageManager.GetStorageForLocation(location);
				// The try covers each location on its own, so an unreadable folder only adds a log
				// entry and does not stop the search.
				try
				{
					var locationsFound = storage.Browse(location, myDocumentSearchPatterns, locationFilters);
					foreach (var l in locationsFound)
						session.OnFound(l);
				}
				catch (System.Exception ex)
				{
					// The location text is URL-encoded before it goes into the formatted message.
					session.UserInformer.AddMessage(
						new LogPaneMessage(ex)
						{
							Severity = LogPaneMessageSeverities.Error,
							Text = new MultilingualFormattedString(MLResources.Error_CannotReadDocumentsInFolder,
								"location", LogPaneMessage.EncodeUrl(location.ToString())).ToString()
						});
				}
			}
		}

		private IEnumerable<Location> GetLocations(Scope searchScope)
		{
			var provider = locationProviderManager.GetProvider(searchScope);
			return provider.GetLocations(searchScope);
		}
	}
}
