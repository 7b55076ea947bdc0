/*
 * Holds client option flags and registers the client's services in a TinyIoC container.
 * ClientConfiguration is a plain settings holder with no checks or defaults beyond those of the
 * language. RegisterServices first registers the connection arguments it is given, then the
 * client's own services, each as a singleton, and finally passes the container and database
 * provider to the shared registration, so the shared services end up in the same container.
 */
using Microsoft.Data.Sqlite;
using System.Data.Common;
using WelreLio.Client.Data;
using WelreLio.Client.Entities;
using WelreLio.Client.Sync;
using WelreLio.Shared;
using WelreLio.Shared.Sync;
using WelreLioCore;
using TinyIoC;

namespace WelreLio.Client {
    public class ClientConfiguration {


        public bool EnableSync {
            get; set;
        }

        public string  DataPath {
            get; set;
        }

        public bool EnableAttachments {
            get; set;
        }
        public bool EnableLogging {
            get; set;
        }

        public bool ReadOnly {
            get; set;
        }

        public HashTypes.HashAlgorithm DefaultHashAlgorithm { get; set; }

        public BrainSyncTypes.StorageType AttachmentStorageType {
            get; set;
        }
        public bool CompressStorage {
            get; set;
        }
    }

    public static partial class ClientServiceRegistration {

        /// <summary>
        /// The arguments object is registered as the given instance itself; every other type uses
        /// AsSingleton, so the container gives out one shared instance per type.
        /// </summary>
        public static void RegisterServices(TinyIoCContainer container, IDataConnectionArguments arguments, DatabaseProvider databaseProvider) {
            container.Register(arguments);

            container.Register<IHttpClientFactory, HttpClientFactory>()
                .AsSingleton();

            container.Register<IClientSyncOrchestrator, ClientSyncOrchestrator>().AsSingleton();

            container.Register<ISyncDataStore, SyncDataStore>().AsSingleton();

          
            container.Register<IAttachmentSourceDirectoryVerifier, AttachmentSourceDirectoryVerifier>()
                .AsSingleton();


            // These concrete classes are registered without an interface and can be resolved only
            // by their own type.
            container.Register<StoreFileLocationProvider>().AsSingleton();

            container.Register<WebHostEnvironment>().AsSingleton();

            container.Register<BrainSettingsGetter>().AsSingleton();
            container.Register<DataConnectionManager>().AsSingleton();

            container.Register<RepositoryProvider>().AsSingleton();

            // The shared registrations come last and use the same container, after all the client
            // registrations.
            WelreLio.Shared.SharedServiceRegistration.RegisterServices(container, databaseProvider);
        }
    }
}
