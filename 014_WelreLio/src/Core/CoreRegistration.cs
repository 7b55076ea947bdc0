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
            container.Register<Paths.IBrainPathResolver>((resolver, overloads) => new WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.StoragePaths(resolver.Resolve<WelreLio._xxxxxx__x_xxxxx__xxx__._x_x__xx_xxx_x__x__x_xxx>(), (WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxxxx_xx__xxx_xxxxxx)options));
            container.Register((resolver, overloads) => (WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.StoragePaths)resolver.Resolve<Paths.IBrainPathResolver>());
            container.Register((resolver, overloads) => new IO.BrainStorageSettings { BrainsFolderPath = ((WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.StoragePaths)resolver.Resolve<Paths.IBrainPathResolver>()).GetBrainsRootFolder(), ShortRootFolderPath = ((WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxxxx_xx__xxx_xxxxxx)options)._x_xxx_x___xxx___x_xx___ });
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
