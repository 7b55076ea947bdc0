/*
 * Registers the desktop application's services in a TinyIoC container in one static call, before
 * anything is resolved from it. Most registrations are singletons, so every resolve of those types
 * returns one shared instance. The method ends by passing the same container and arguments on to
 * AiInitializers.
 */
using WelreLio.Client;
using WelreLio.Client.Data;
using WelreLio.Client.Server;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Data.BlobStorage;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Files;
using WelreLio.Data.Sqlite;
using WelreLio.Search;
using WelreLio.Search.Indexing;
using TinyIoC;

namespace WelreLio.Desktop
{
    public static class Initializers
	{
		public static void RegisterServices(TinyIoCContainer container, IMainAppLogic mainAppLogic, IMainUiThreadInvoker mainUiThreadInvoker)
		{
			// Messenger is a singleton so that the IMessengerUi factory below hands out this same
			// instance.
			container.Register<Messenger>().AsSingleton();
			// A factory delegate, so resolving IMessengerUi goes through the Messenger
			// registration and never builds a second messenger.
			container.Register<IMessengerUi>((resolver, parameters) => resolver.Resolve<Messenger>());
            container.Register<IClientLogic, ClientLogic>().AsSingleton();
            container.Register<ICoreBlobStore, CoreBlobStore>().AsSingleton();
            container.Register<IBrainFilePathResolverFactory, BrainFilePathResolverFactory>().AsSingleton();
            container.Register<IFileSystemEventProcessor, FileSystemEventProcessor>().AsSingleton();
            container.Register<IAttachmentSourceDirectoryVerifier, AttachmentSourceDirectoryVerifier>().AsSingleton();
            // No lifetime is given for this and the next registration, so the container's default
            // lifetime applies.
            container.Register<IServerLogicConnectorFactory, ServerLogicConnectorFactory>();
            container.Register<IDataExchangeLoggerProvider, DataExchangeLoggerProvider>();
            container.Register<ClientCoordinator>().AsSingleton();
            container.Register<IClientDataConnectionManager, ClientDataConnectionManager>().AsSingleton();
            container.Register<IBrainDataConnectionManager, SqliteBrainDataConnectionManager>().AsSingleton();
            container.Register<IBrainAccessEntryProvider, BrainAccessEntryProvider>().AsSingleton();
            container.Register<IAllowProProvider, AllowProProvider>().AsSingleton();
            container.Register<ISearcher, Searcher>().AsSingleton();
            container.Register<SearchIndexer>().AsSingleton();
            container.Register<SearchResultProcessor>().AsSingleton();
            container.Register<ISearchResultAccessControlFilter, SearchResultAccessControlFilter>().AsSingleton();
            container.Register<SearchIndexUpdater>().AsSingleton();
            // Multi-instance, so each resolve creates a new session handler, unlike the singletons
            // around it.
            container.Register<ISessionHandler, SessionHandler>().AsMultiInstance();
            container.Register<DataConnectionMonitor>().AsSingleton();
		    container.Register<DesktopEnvironment>().AsSingleton();
            container.Register<IActivationPreventer, ActivationPreventer>().AsSingleton();

            // Runs last, so a registration there for a type already registered above replaces the
            // earlier one.
            AiInitializers.RegisterServices(container, mainAppLogic, mainUiThreadInvoker);
        }
	}
}
