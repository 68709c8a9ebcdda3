/*
 * Builds and returns the Unity container behind the Word add-in, and makes it the global locator
 * for `ServiceLocator.Current`. Most services are registered as container-wide singletons. Several
 * are assembled by factories that wire in their collaborators: the scope manager with its
 * predefined scopes, the searcher manager with its searchers, the hyperlink handler on the user
 * informer. The term-selection form is cached only until it closes, after which a new one is
 * built.
 */
using System;
using System.Collections.Generic;
using NLog;
using UseTermWordAddin.Utils;
using Application = System.Windows.Forms.Application;
using CommonServiceLocator;
using Unity; using Unity.Injection; using Unity.Lifetime; using Unity.ServiceLocation;
using Rallavik.UseTerm.Abstract;
using Rallavik.UseTerm.Abstract.Store;
using Rallavik.UseTerm.Abstract.Store.DataSets;
using Rallavik.UseTerm.Abstract.UI;
using Rallavik.UseTerm.Abstract.UI.FormManagement;
using Rallavik.UseTerm.Abstract.UI.SearchScopesEditing;
using Rallavik.UseTerm.Abstract.UsageContexts;
using Rallavik.UseTerm.Abstract.Utils;
using UseTermWordAddin.Documents;
using UseTermWordAddin.Documents.Search;
using UseTermWordAddin.Documents.Storages;
using OpenerManager = Rallavik.UseTerm.Abstract.Documents.OpenerManager;
using Rallavik.UseTerm.Abstract.Settings;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.Documents;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Abstract.ErrorHandling;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;

namespace UseTermWordAddin
{
	class Configurator
	{
		/// <summary>
		/// Used only to log exceptions thrown while following a clicked link.
		/// </summary>
		private static Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Call once at startup. A second call builds a separate container and replaces the global
		/// locator provider with it.
		/// </summary>
		public static IServiceLocator Configure(Microsoft.Office.Interop.Word.Application application)
		{
			// The folder registrations below capture this object in lambdas, so each `Get` reads
			// the folder from `config` when called.
			var config = new Config();

			var container = new UnityContainer();
			var unityServiceLocator = new UnityServiceLocator(container);
			// From here on, `ServiceLocator.Current` returns this container's locator.
			ServiceLocator.SetLocatorProvider(() => unityServiceLocator);
			// Arguments in this chain run as each call is reached. `container.Resolve` for
			// `CurrentFolderLocationProvider` and `WordDocOpener` therefore runs after their own
			// singleton registrations and reuses those instances. `FileSystem` has no registration
			// and is built when it is resolved. `UsageContext` has no lifetime manager, so each
			// resolve reads the provider's current context afresh.
			container
				.RegisterInstance<IServiceLocator>(unityServiceLocator)
				.RegisterInstance(application)
				.RegisterInstance(new Configuration_DataSetRepositoryProviderFilesFolder { Get = () => config.CacheFilesFolder })
				.RegisterInstance(new Configuration_SettingsFilesFolder { Get = () => config.SettingsFilesFolder })
				.RegisterType<FormManager>(new ContainerControlledLifetimeManager())
				.RegisterType<UsageContextProvider, ActiveDocUsageContextInfoProvider>(new ContainerControlledLifetimeManager())
				.RegisterType<UsageContext>(new InjectionFactory(c => c.Resolve<UsageContextProvider>().Current))
				.RegisterType<ConfigurationHelper>(new ContainerControlledLifetimeManager())
				.RegisterType<CurrentUsageContextSettings, CurrentUsageContextSettingsImpl>(new ContainerControlledLifetimeManager())
				.RegisterType<CurrentFolderProvider, ActiveWordDocCurrentFolderProvider>(new ContainerControlledLifetimeManager())
				.RegisterType<CurrentDocumentScope>(new ContainerControlledLifetimeManager())
				.RegisterType<CurrentFolderScope>(new ContainerControlledLifetimeManager())
				.RegisterType<OpenDocumentsScope>(new ContainerControlledLifetimeManager())
				.RegisterType<ScopeManager>(new ContainerControlledLifetimeManager(),
					new InjectionFactory(c =>
					{
						// Built by this factory and kept as a singleton.
						var scopeManager = new ScopeManager(c.Resolve<ConfigurationHelper>());
						scopeManager.RegisterPredefinedScopes(c.Resolve<CurrentDocumentScope>(),
							c.Resolve<CurrentFolderScope>(),
							c.Resolve<OpenDocumentsScope>());
						// Resolves the singleton on each call, so it always returns the same
						// `CurrentDocumentScope` instance that was registered above.
						scopeManager.DefaultScopeGetter = () => c.Resolve<CurrentDocumentScope>();
						return scopeManager;
					}))
				.RegisterType<StorageManager>(new ContainerControlledLifetimeManager(),
					new InjectionConstructor(new object[] { new Storage[] { container.Resolve<FileSystem>() } }))
				.RegisterType<CurrentFolderLocationProvider>(new ContainerControlledLifetimeManager())
				.RegisterType<LocationProviderManager>(new ContainerControlledLifetimeManager(),
					new InjectionConstructor(
					new object[] { new LocationProvider[] { container.Resolve<CurrentFolderLocationProvider>(), new ScopeWithLocations.LocationProvider() } }))
				.RegisterType<TermSerializer>(new ContainerControlledLifetimeManager())
				.RegisterType<TermRefSerializer>(new ContainerControlledLifetimeManager())
				.RegisterType<WordDocOpener>(new ContainerControlledLifetimeManager())
				.RegisterType<OpenerManager>(new ContainerControlledLifetimeManager(),
					new InjectionConstructor(
					new object[] { new Opener[] { container.Resolve<WordDocOpener>() } }))
				.RegisterType<SearcherInLocations>(new ContainerControlledLifetimeManager())
				.RegisterType<CurrentDocumentSearcher>(new ContainerControlledLifetimeManager())
				.RegisterType<OpenDocumentsSearcher>(new ContainerControlledLifetimeManager())
				.RegisterType<AggregatedScopeSearcher>(new ContainerControlledLifetimeManager())
				.RegisterType<SearcherManager>(new ContainerControlledLifetimeManager(),
					new InjectionFactory(c => new SearcherManager
					{
						Searchers = new Searcher[]
						{
							container.Resolve<SearcherInLocations>(),
							container.Resolve<AggregatedScopeSearcher>(),
							container.Resolve<CurrentDocumentSearcher>(),
							container.Resolve<OpenDocumentsSearcher>()
						}
					}))
				.RegisterType<Controller>(new ContainerControlledLifetimeManager())
				.RegisterType<RepositoryProvider, DataSetRepositoryProvider>(new ContainerControlledLifetimeManager())
				.RegisterType<TermProviderProvider>(new ContainerControlledLifetimeManager())
				.RegisterType<UserInformer>(new ContainerControlledLifetimeManager(),
					new InjectionFactory((c) =>
					{
						var userInformer = new UserInformer();
						// Opens the target of a clicked link in the log pane through Word's
						// hyperlink handling.
						userInformer.ActiveTextClicked += (args) =>
						{
							// These stay null unless the address parses as absolute and yields a
							// term location.
							string textToFind = null;
							Location location = null;
							Uri href;
							// The parse result is ignored; only whether location came back
							// non-null decides which target is opened. An address that is not
							// absolute is opened as it is.
							if (Uri.TryCreate(args.ElementHref, UriKind.Absolute, out href))
								href.TryParseUriToTerm(out location, out textToFind);
							// If a term location was found, its string form is opened. Otherwise
							// the raw `ElementHref` is passed to Word unchanged.
							object activeTextClickedOpenTarget = null;
							if (location != null)
								activeTextClickedOpenTarget = location.ToString();
							else
								activeTextClickedOpenTarget = args.ElementHref;
							// The interop call takes every argument by `ref object`, so each value
							// is boxed into its own local.
							object textToFindObj = textToFind;
							object confirmConversions = Declarations.TRUE;
							object newWindow = Declarations.TRUE;
							object missing = Declarations.MISSING;
							object nullObj = Declarations.MISSING;
							object headerObj = Declarations.MISSING;
							try
							{
								// Uses the document active at click time, not when the handler was
								// attached.
								application.ActiveDocument.FollowHyperlink(ref activeTextClickedOpenTarget,
									ref textToFindObj, ref confirmConversions, ref newWindow,
									ref missing, ref nullObj, ref headerObj);
							}
							catch (Exception e)
							{
								// The failure is logged and swallowed, so a bad link never escapes
								// the click handler.
								logger.Error(e);
							}
						};
						return userInformer;
					}))
				.RegisterType<ScopeViewSettingsEditorProvider>(new TransientLifetimeManager(),
					new InjectionFactory(c => new ScopeViewSettingsEditorProvider(new Dictionary<ScopeType, Type>
					{
						{ ScopeWithLocations.ScopeType, typeof(EditableFolderList) },
						{ AggregatedScope.ScopeType, typeof(AggregatedScopeEditor) }
					})));
			// Holds the form only until it is cleared. While it holds one, resolving
			// `SelectTermForm` returns that same form.
			var selectTermFormLifetimeManager = new ExternallyControlledLifetimeManager();
			container
				.RegisterType<SelectTermForm>(selectTermFormLifetimeManager,
					new InjectionFactory(c =>
					{
						// The form's dependencies come from the container, so it shares the
						// singleton providers and settings.
						var selectTermForm = new SelectTermForm(
							c.Resolve<TermProviderProvider>(),
							c.Resolve<CurrentUsageContextSettings>(),
							c.Resolve<UsageContextProvider>());
						selectTermForm.FormClosed += (sender, args) =>
						{
							// Clears the cached form on close, so the next resolve creates a new
							// `SelectTermForm`.
							selectTermFormLifetimeManager.RemoveValue();
						};
						return selectTermForm;
					}));

			// The same locator that was installed globally above.
			return unityServiceLocator;
		}
	}
}
