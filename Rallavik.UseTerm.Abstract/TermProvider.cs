/*
 * Supplies the terms found in one scope and caches them in a repository. The repository is chosen
 * at construction from the usage context id and the searcher's search context id for the scope.
 * GetTerms rescans when the repository is empty or a reload is asked for, saves the results, and
 * then returns what is stored. Scan runs the searcher to collect locations and reads the terms
 * from each one through its opener. A location that fails to read is reported and skipped.
 */
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using Rallavik.UseTerm.Abstract.Documents;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Abstract.ErrorHandling;
using Rallavik.UseTerm.Abstract.Store;
using Rallavik.UseTerm.Abstract.UsageContexts;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;
using Rallavik.UseTerm.Common.Localization;
using Rallavik.UseTerm.Framework.DesignByContract;
using Rallavik.UseTerm.Abstract.Properties;

namespace Rallavik.UseTerm.Abstract
{
	public class TermProvider
	{
		private readonly Scope scope;
		private readonly OpenerManager openerManager;
		private readonly SearcherManager searcherManager;
		private readonly RepositoryProvider repositoryProvider;
		private readonly UsageContext usageContext;
		private readonly UserInformer userInformer;
		private readonly Repository repository;

		public Scope Scope
		{
			get { return scope; }
		}

		public TermProvider(Scope scope, OpenerManager openerManager, SearcherManager searcherManager,
			RepositoryProvider repositoryProvider, UsageContext usageContext, UserInformer userInformer)
		{
			Preconditions.NotNull(scope, "scope");
			Preconditions.NotNull(openerManager, "openerManager");
			Preconditions.NotNull(searcherManager, "searcherManager");
			Preconditions.NotNull(repositoryProvider, "repositoryProvider");
			Preconditions.NotNull(usageContext, "usageContextInfoProvider");
			Preconditions.NotNull(userInformer, "userInformer");

			this.scope = scope;
			this.openerManager = openerManager;
			this.searcherManager = searcherManager;
			this.repositoryProvider = repositoryProvider;
			this.usageContext = usageContext;
			this.userInformer = userInformer;
			// The repository is fixed here, so the searcher for the scope must already be
			// available when the provider is constructed.
			repository = GetRepository();
		}

		public bool TryGetById(string id, out Term term)
		{
			return repository.TryGetById(id, out term);
		}

		public IEnumerable<Term> GetTerms(bool reload = false)
		{
			var isEmpty = repository.IsEmpty();
			// With reload false and a non-empty repository, no scan happens and the stored terms
			// are returned as they are.
			if (isEmpty || reload)
			{
				var scanResults = Scan();
				// The duplicate handler comes from the service locator, so Handlers must be
				// registered before a scan is saved.
				var handler = ServiceLocator.Current.GetInstance<Handlers>().HandlerOnDuplicateFound;
				// Scan is an iterator, so the search and the reading only run while SaveAll
				// enumerates the results.
				repository.SaveAll(scanResults, handler);
			}

			return repository.GetAll();
		}

		private Repository GetRepository()
		{
			var searchContextId = searcherManager.GetSearcher(Scope).GetSearchContextId(Scope);
			return repositoryProvider.Get(usageContext.ContextId, searchContextId);
		}

		private IEnumerable<Term> Scan()
		{
			var searchSession = new SearchSession(userInformer);
			searcherManager.GetSearcher(Scope).Search(Scope, searchSession);
			foreach (Location location in searchSession.Findings)
			{
				// Terms are gathered into a list first, because C# forbids yield return inside a
				// try block that has a catch clause.
				var termsFound = new List<Term>();
				try
				{
					// The using block disposes the reader even when reading throws.
					using (var reader = openerManager.GetOpenerForLocation(location).ReadTerms(location))
					{
						termsFound.AddRange(reader.Read());
					}
				}
				catch (Exception ex)
				{
					userInformer.AddMessage(
						new LogPaneMessage(ex)
						{
							Severity = LogPaneMessageSeverities.Error,
							Text =
								new MultilingualFormattedString(MLResources.Error_CannotReadTerms, "location",
								                                LogPaneMessage.CreateHyperlink(location.ToString(), location.ToString())).ToString()
						});
				}

				foreach (var term in termsFound)
					yield return term;
			}
		}
	}
}
