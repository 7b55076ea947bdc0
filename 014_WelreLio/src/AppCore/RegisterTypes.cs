/*
 * Wires the core's services into a TinyIoC container: a resolver wrapping the container, the given
 * CoreConfig instance, and singleton registrations, so each service is shared per container. Call
 * it before resolving any of these types.
 */
using WelreLio.AppCore.Components;
using WelreLio.AppCore.Components.Default;
using WelreLio.AppCore.Files;
using WelreLio.AppCore.Notifications;
using WelreLio.AppCore.Services;
using WelreLio.Server;
using TinyIoC;

namespace WelreLio.AppCore
{
    public static class RegisterTypes
    {
        public static void RegisterAll(TinyIoCContainer container, CoreConfig config)
        {
			IDependencyResolver resolver = new DependencyResolver(container);
			container.Register<IDependencyResolver>(resolver);
            // Registers the passed object itself, so every resolution returns that same instance.
            container.Register<CoreConfig>(config);
            // Interfaces map to their default implementations; the remaining registrations are
            // concrete types.
            container.Register<ICoreQueue, CoreQueue>().AsSingleton();
            container.Register<ICoreCache, CoreCache>().AsSingleton();
            container.Register<TempFile>().AsSingleton();
            container.Register<EmailLog>().AsSingleton();
            container.Register<UrlFiles>().AsSingleton();
            container.Register<TransferServer>().AsSingleton();
            container.Register<FileIndexer>().AsSingleton();
            container.Register<Log4NetProvider>().AsSingleton();
            container.Register<StatusTracker>().AsSingleton();
			container.Register<CoreServer>().AsSingleton();
        }
    }
}
