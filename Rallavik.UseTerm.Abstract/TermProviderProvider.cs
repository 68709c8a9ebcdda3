/*
 * Creates TermProvider instances for a given scope from injected opener and searcher managers, a
 * repository provider and a user informer, binding each one to the usage context that is current
 * when Get is called.
 */
using Rallavik.UseTerm.Abstract.Documents;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.ErrorHandling;
using Rallavik.UseTerm.Abstract.Store;
using Rallavik.UseTerm.Abstract.UsageContexts;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract
{
	public class TermProviderProvider
	{
		private readonly OpenerManager openerManager;
		private readonly SearcherManager searcherManager;
		private readonly RepositoryProvider repositoryProvider;
		private readonly UsageContextProvider usageContextInfoProvider;
		private readonly UserInformer userInformer;

		/// <summary>
		/// The current usage context is read on every call, so providers created before and after a
		/// context switch are bound to different contexts, while all of them share the same
		/// managers, repository provider and informer.
		/// </summary>
		public TermProvider Get(Scope scope)
		{
			return new TermProvider(scope, openerManager, searcherManager, repositoryProvider,
			                  usageContextInfoProvider.Current, userInformer);
		}

		public TermProviderProvider(
			OpenerManager openerManager,
			SearcherManager searcherManager,
			RepositoryProvider repositoryProvider,
			UsageContextProvider usageContextInfoProvider,
			UserInformer userInformer)
		{
			// These checks run before any field is assigned, so a failed check stops construction
			// before the instance holds any dependency.
			Preconditions.NotNull(openerManager, "openerManager");
			Preconditions.NotNull(searcherManager, "searcherManager");
			Preconditions.NotNull(repositoryProvider, "repositoryProvider");
			Preconditions.NotNull(usageContextInfoProvider, "usageContextInfoProvider");

			this.openerManager = openerManager;
			this.searcherManager = searcherManager;
			this.repositoryProvider = repositoryProvider;
			this.usageContextInfoProvider = usageContextInfoProvider;
			this.userInformer = userInformer;
		}
	}
}
