/*
 * Fills a TinyIoC container with the desktop client's services, most of them as singletons so that
 * every consumer shares one instance. It then hands the container and both settings objects to a
 * brain-client registration step. Mostly interfaces are bound to implementations, but a few
 * concrete types are registered directly and one interface is routed through a factory.
 */
using CalsaVia.Application;
using WelreLio.__x_xxxx_____x_xxx_x_x;
using WelreLio.Sys.Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public static class DesktopServiceRegistrar
    {
        /// <summary>
        /// The two settings objects are not read here; they only pass through to the call at the
        /// end.
        /// </summary>
        public static void RegisterServices(
            TinyIoC.TinyIoCContainer container,
            WelreLio.___xxxx____x___x___xx_x_.IClientDependencies clientSettings,
            WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions coreSettings)
        {
            // Registering the concrete type as a singleton first gives the factory on the next
            // line one shared instance to hand back.
            container.Register<__x_xxxxxx__x__xx____x_>().AsSingleton();
            // The interface is mapped through a factory that resolves the concrete singleton
            // instead of getting its own binding, so resolving either type yields the same object;
            // a separate AsSingleton binding would build a second instance.
            container.Register<WelreLio.___xxxx____x___x___xx_x_._x_xxx___x_x_xxx_xx_xx__>((resolver, overloads) => resolver.Resolve<__x_xxxxxx__x__xx____x_>());
            // Join: the message service the client logic takes (its MessageNotifier; the copy Desktop/DesktopRegistration.cs registers
            // it here, on a DesktopMessageService declared nowhere) is the desktop's built one, shown as the toolkit's dialogs.
            container.Register(WelreLio.Desktop.MessageService.Default);
            // Gap: the notifier the client's notification manager takes (UserNotifierGap.cs); no copy registers one.
            container.Register<WelreLio.Client.IUserNotifier, WelreLio.Client.UserNotifier>().AsSingleton();
            container.Register<WelreLio.Client.IClientLogic, WelreLio.Client.ClientLogic>().AsSingleton();
            container.Register<WelreLio.Core.Services.ICoreBlobStore, WelreLio.Core.Storage.Local.CoreBlobStore>().AsSingleton();
            // Two interfaces share this name in different namespaces (Core.IO here,
            // Core.FileSystem below); each gets its own binding and its own implementation.
            container.Register<WelreLio.Core.IO.IBrainFilePathResolverFactory, WelreLio.Core.IO.BrainFilePathResolverFactory>().AsSingleton();
            // Join: the client's own brain-folder factory, which the attachment-folder verifier takes (one layout: account key, brain key, source).
            container.Register<WelreLio.Core.FileSystem.IBrainFilePathResolverFactory, WelreLio.Client.ClientBrainFilePathResolverFactory>().AsSingleton();
            container.Register<WelreLio.Client.IFileSystemEventProcessor, WelreLio.Client.FileSystemEventProcessor>().AsSingleton();
            container.Register<WelreLio.Client.IAttachmentSourceDirectoryVerifier, WelreLio.Client.AttachmentSourceDirectoryVerifier>().AsSingleton();
            // This binding and the next set no lifetime, so they take the container's default for
            // interface registrations.
            container.Register<WelreLio.Client.Connectors.IServerLogicConnectorFactory, WelreLio.Client.Connectors.RemoteServerLogicConnectorFactory>();
            container.Register<WelreLio.Core.DataExchange.IDataExchangeLoggerProvider, WelreLio.Core.DataExchange.DataExchangeLoggerProvider>();
            container.Register<WelreLio.___xxxx____x___x___xx_x_.ClientCoordinator>().AsSingleton();
            // Client data and brain data each get their own SQLite-backed connection manager, and
            // both are held as singletons.
            container.Register<WelreLio.Client.Data.IClientDataConnectionManager, WelreLio.Client.Data.SqliteClientDataConnectionManager>().AsSingleton();
            // Welrelio data connection manager is bound to the SQLite implementation, so core code
            // reaches storage through this interface only.
            container.Register<WelreLio.Core.Data.IBrainDataConnectionManager, WelreLio.Data.Sqlite.SqliteBrainDataConnectionManager>().AsSingleton();
            container.Register<WelreLio.Client.IBrainAccessEntryProvider, WelreLio.Client.BrainAccessEntryProvider>().AsSingleton();
            container.Register<WelreLio.Core.IAllowProProvider, _x_xxx____x___x__x_____x>().AsSingleton();
            // The searcher, indexer, result processor, access filter and index updater are each
            // created once per container and shared by everything that resolves them.
            container.Register<WelreLio.ISearcher, WelreLio.Search.Indexing.LuceneSearcher>().AsSingleton();
            container.Register<WelreLio.__xx_xx_xxxx___xxx_x_x__.SearchIndexer>().AsSingleton();
            container.Register<WelreLio.__xx_xx_xxxx___xxx_x_x__.SearchResultProcessor>().AsSingleton();
            container.Register<WelreLio.ISearchResultAccessControlFilter, WelreLio.Search.SearchResultAccessControlFilter>().AsSingleton();
            container.Register<WelreLio.__xx_xx_xxxx___xxx_x_x__.SearchIndexUpdater>().AsSingleton();
            // This is the only multi-instance binding here, so every resolve of this interface
            // builds a fresh object.
            container.Register<WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx, WelreLio.___xxxx____x___x___xx_x_._____xxx__x_x____x___x_>().AsMultiInstance();
            container.Register<WelreLio.___xxxx____x___x___xx_x_.__xxx___xxxx___xxxxxxx.DataConnectionMonitor>().AsSingleton();
            container.Register<__x_xx____xx_x_xx_xx___x>().AsSingleton();
            // The desktop project supplies the activation preventer that the client code asks for.
            container.Register<WelreLio.Client.IActivationPreventer, WelreLio.Desktop.ActivationPreventer>().AsSingleton();

            // Runs last, after all the bindings above are in place, with the container and both
            // settings objects.
            WelreLio.___xxxx____x___x___xx_x_.BrainClientRegistration.___x_xxxxx_xxx_____x_x__(container, clientSettings, coreSettings);
        }
    }
}
