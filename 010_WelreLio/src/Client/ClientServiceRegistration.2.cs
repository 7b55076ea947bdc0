/*
 * Fills a TinyIoC container with the client's services, including SQLite-backed data connection
 * managers, HTTP, attachment-search and sync components, then adds the core services to the same
 * container.
 */
using WelreLio.Client.Data;
using WelreLio.Client.Sync;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Data.Sqlite;

namespace WelreLio.Client
{
    public static partial class ClientServiceRegistration
    {


        public static void Register(TinyIoC.TinyIoCContainer container, ClientContainer clientContainer, CoreConfiguration coreConfiguration)
        {
            // Registers the passed object itself, so every resolve of ClientContainer returns that
            // instance instead of building a new one.
            container.Register<ClientContainer>(clientContainer);
            // AsSingleton makes the container create one shared instance and return it on every
            // resolve.
            container.Register<IBrainDataConnectionManager, SqliteBrainDataConnectionManager>().AsSingleton();
            container.Register<IClientDataConnectionManager, SqliteClientDataConnectionManager>().AsSingleton();

            container.Register<IHttpClientFactory, StandardHttpClientFactory>().AsSingleton();
            container.Register<IAttachmentSearchLogic, ClientAttachmentSearchLogic>().AsSingleton();
            container.Register<ClientSyncOrchestrator>().AsSingleton();
            container.Register<AutoSyncManager>().AsSingleton();
            container.Register<FileDownloader>().AsSingleton();
            container.Register<RemoteClientFactory>().AsSingleton();
            container.Register<UserMetaDataManager>().AsSingleton();
            container.Register<BrainDataManager>().AsSingleton();
            CoreServiceRegistration.Register(container, coreConfiguration);
        }


    }
}
