/*
 * Wires the core services into a TinyIoC container. The resolver wrapping the container and the
 * given configuration are registered as instances. Each later service type is registered as a
 * singleton, so every resolve of that type from this container returns the same object.
 */
using TinyIoC;
namespace WelreLio.Core
{
    public static class DependencyConfig
    {
        public static void Register(TinyIoCContainer container, CoreConfiguration configuration)
        {
            // Registering the resolver lets components ask for dependencies through this same
            // container.
            var resolver = new TinyIoCDependencyResolver(container);
            container.Register<IDependencyResolver>(resolver);
            container.Register(configuration);
  
            container.Register<Services.ICoreQueue, Services.Implementations.CoreQueue>().AsSingleton();
            container.Register<Services.ICoreCache, Services.Implementations.CoreCache>().AsSingleton();
            container.Register<SessionTracker>().AsSingleton();
            container.Register<Indexing.IndexService>().AsSingleton();
            container.Register<Repositories.ThoughtRepository>().AsSingleton();
            container.Register<Repositories.LinkRepository>().AsSingleton();
            container.Register<Repositories.AttachmentRepository>().AsSingleton();
            container.Register<Origins.OriginRegistry>().AsSingleton();
            container.Register<NotificationService>().AsSingleton();
            container.Register<Platform.PlatformServices>().AsSingleton();
        }
    }
}
