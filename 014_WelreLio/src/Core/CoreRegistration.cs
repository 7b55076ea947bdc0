using TinyIoC;
using WelreLio.Core.Queuing;
using WelreLio.Synchronization.Interfaces;
using Local = WelreLio.Synchronization.Services.Local;

namespace WelreLio.Core
{
    public static class CoreRegistration
    {
        public static void RegisterServices(TinyIoCContainer container,
            CoreOptions options)
        {
            IDependencyResolver dependencyResolver = new TinyIoCDependencyResolver(container);

            container.Register(dependencyResolver);
            container.Register(options);
            container.Register<ICoreQueue, Local.LocalCoreQueue>()
                .AsSingleton();
            container.Register<ICoreCache, Local.LocalCoreCache>()
                .AsSingleton();
            container.Register<CoreEnvironment>().AsSingleton();
            container.Register<Storage.StorageManager>().AsSingleton();
            container.Register<Services.IndexService>().AsSingleton();
            container.Register<Services.SyncService>().AsSingleton();
            container.Register<Services.BackupService>().AsSingleton();
            container.Register<Launching.ClientLauncher>().AsSingleton();
            container.Register<EventDispatcher>().AsSingleton();
            container.Register<WelreLio.Assistant.AssistantService>()
                .AsSingleton();
        }
    }
}
