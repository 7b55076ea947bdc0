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
            container.Register<Paths.IBrainPathResolver>((resolver, overloads) => new WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.StoragePaths(resolver.Resolve<WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription>(), (WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions)options));
            container.Register((resolver, overloads) => (WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.StoragePaths)resolver.Resolve<Paths.IBrainPathResolver>());
            container.Register((resolver, overloads) => new IO.BrainStorageSettings { BrainsFolderPath = ((WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.StoragePaths)resolver.Resolve<Paths.IBrainPathResolver>()).GetBrainsRootFolder(), ShortRootFolderPath = ((WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions)options).ShortRootFolder });
            // Join: the core configuration the client's classes take (CoreConfiguration: the client database manager, the file
            // path resolvers, the brain-folder factory) is the core settings the start hands in here, which this registration's
            // other versions register under that name (Core/DependencyConfig.2.cs; Client/ClientServiceRegistration.2.cs,
            // handed it by 005 MacPlatformRegistration.cs where MacMain.cs hands these settings): their data root, brains folder, name.
            container.Register((resolver, overloads) => new CoreConfiguration { ApplicationDataDirectory = ((WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions)options).DataDirectory, BrainDataDirectory = ((WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.StoragePaths)resolver.Resolve<Paths.IBrainPathResolver>()).GetBrainsRootFolder(), ApplicationName = options.ApplicationName });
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
