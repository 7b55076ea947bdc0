/*
 * Registers the desktop application's services in a TinyIoC container, mapping interfaces to
 * desktop, file or SQLite-backed implementations, mostly as singletons. It then passes the same
 * container and both settings objects to ClientContainerInitializer.Initialize. Messenger and
 * IMessenger resolve to one shared instance, while each resolution of IBeanLogic yields a new
 * BeanLogic.
 */
using TinyIoC;

using WelreLio.Search;
using WelreLio.Client;
using WelreLio.Client.Connections;
using WelreLio.Client.ServerLogic;
using WelreLio.Data.Sqlite;
using WelreLio.Search.Local;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Data.Blobs;
using WelreLio.Core.Paths;
using WelreLio.Core.DataExchange;

namespace WelreLio.Desktop
{
    public static class ValviDexContainerInitializer
    {
        /// <summary>
        /// The two settings objects are not read here and are only forwarded to the client
        /// initializer at the end.
        /// </summary>
        public static void Initialize(TinyIoCContainer container, ClientInitializationSettings clientSettings, CoreInitializationSettings coreSettings)
        {
            // The IMessenger factory resolves the concrete Messenger, so this registration must
            // remain a singleton for both types to share one instance.
            container.Register<Messenger>().AsSingleton();

            //Messenger
            container.Register<IMessenger>((resolver, parameters) => resolver.Resolve<Messenger>());
            container.Register<IClientLogic, ClientLogic>().AsSingleton();
            container.Register<ICoreBlobStore, FileBlobStore>().AsSingleton();

            container.Register<IBrainFilePathResolverFactory, BrainFilePathResolverFactory>().AsSingleton();
            container.Register<IFileSystemEventProcessor, FileSystemEventProcessor>().AsSingleton();
            container.Register<IAttachmentSourceDirectoryVerifier, AttachmentSourceDirectoryVerifier>().AsSingleton();

            // No lifetime is chosen for this registration or the logger provider below, so both
            // use the container's default.
            container.Register<IServerLogicConnectorFactory, ServerLogicConnectorFactory>();

            container.Register<IDataExchangeLoggerProvider, DataExchangeLoggerProvider>();

            container.Register<RestClient>().AsSingleton(); //Rest client

            //Login Sync
            container.Register<IClientDataConnectionManager, ClientDataConnectionManager>().AsSingleton();
            container.Register<IBrainDataConnectionManager, SqliteBrainDataConnectionManager>().AsSingleton();
            container.Register<IBrainAccessEntryProvider, BrainAccessEntryProvider>().AsSingleton();
            container.Register<IAllowProProvider, DesktopAllowProProvider>().AsSingleton();

            // The searcher, data bank, matchers and result filter are singletons, so every
            // resolver shares one set of search state.
            container.Register<ISearcher, LocalSearcher>().AsSingleton();
            container.Register<SearchDataBank>().AsSingleton();
            container.Register<SearchMatcherFactory>().AsSingleton(); //Search Matcher
            container.Register<ISearchResultAccessControlFilter, DesktopSearchResultAccessControlFilter>().AsSingleton(); //Result Filter
            container.Register<SearchResultApplicationsMatcher>().AsSingleton();

            //Bean
            container.Register<IBeanLogic, BeanLogic>().AsMultiInstance();

            container.Register<ConnectionSynchronizer>().AsSingleton();
            container.Register<DesktopStartupCoordinator>().AsSingleton();
            container.Register<IActivationPreventer, DesktopActivationPreventer>().AsSingleton();

            // Runs after all the desktop registrations above.
            ClientContainerInitializer.Initialize(container, clientSettings, coreSettings);
        }
    }
}
