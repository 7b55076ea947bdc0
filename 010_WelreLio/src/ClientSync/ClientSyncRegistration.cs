/*
 * Registers the client-sync components in a TinyIoC container. The given settings object is
 * registered as that instance. The HTTP client factory, orchestrator, data store, directory
 * verifier, job runner and the attachment, struct, data and sync-state services are registered as
 * singletons. Core registration then runs on the same container using the core settings.
 */
using TinyIoC;
using WelreLio.Core;
using WelreLio.Core.Storage;
using WelreLio.ClientSync.Orchestration;

namespace WelreLio.ClientSync {

    public static class ClientSyncRegistration {
        public static void Register(TinyIoCContainer container, ClientSyncSettings settings, CoreSettings coreSettings) {
            container.Register<ClientSyncSettings>(settings);
            container.Register<IHttpClientFactory, DefaultHttpClientFactory>().AsSingleton();
            container.Register<IClientSyncOrchestrator, ClientSyncOrchestrator>().AsSingleton();
            container.Register<ISyncDataStore, SyncDataStore>().AsSingleton();
            container.Register<IAttachmentSourceDirectoryVerifier, AttachmentSourceDirectoryVerifier>().AsSingleton();
            container.Register<SyncJobRunner>().AsSingleton();
            container.Register<AttachmentSyncService>().AsSingleton();
            container.Register<StructSyncService>().AsSingleton();
            container.Register<DataSyncService>().AsSingleton();
            container.Register<SyncStateService>().AsSingleton();
            CoreRegistration.RegisterCore(container, coreSettings);
        }
    }
}
