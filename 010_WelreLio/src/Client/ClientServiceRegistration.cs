/*
 * Fills a TinyIoC container for the client, then hands it to the core registration. The caller's
 * configuration object goes in as an instance. The data connection managers, HTTP client factory,
 * attachment search, sync and transfer services and the managers go in as singletons.
 */
using TinyIoC;
using WelreLio.Client;
using WelreLio.Client.Data;
using WelreLio.Client.Services;
using WelreLio.Core;

namespace WelreLio.Client
{
public static partial class ClientServiceRegistration
    {
        public static void RegisterServices(TinyIoCContainer container, ClientConfiguration configuration, WelreLio.Core.IPlatformServices platformServices)
        {
            // Registers the given object itself, so each resolve returns this same configuration.
            container.Register(configuration);
            // AsSingleton creates one instance on first resolve and reuses it after that.
            container.Register<WelreLio.Core.Data.IBrainDataConnectionManager, WelreLio.Data.Sqlite.SqliteBrainDataConnectionManager>().AsSingleton();
            container.Register<WelreLio.Client.Data.IClientDataConnectionManager, WelreLio.Client.Data.ClientDataConnectionManager>().AsSingleton();
            container.Register<IHttpClientFactory, HttpClientFactory>().AsSingleton();
            container.Register<WelreLio.Core.IAttachmentSearchLogic, AttachmentSearchLogic>().AsSingleton();
            container.Register<WelreLio.Client.Services.SyncService>().AsSingleton();
            container.Register<WelreLio.Client.Services.TransferService>().AsSingleton();
            container.Register<BrainListManager>().AsSingleton();
            container.Register<BrainManager>().AsSingleton();
            container.Register<NoteManager>().AsSingleton();
            container.Register<AttachmentManager>().AsSingleton();

            // This runs after the client registrations, so a core registration of the same type
            // replaces the one made above.
            CoreServiceRegistration.RegisterServices(container, platformServices);
        }
    }
}
