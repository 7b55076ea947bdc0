/*
 * Registers the core's services in a TinyIoC container. The resolver wrapper and the options
 * object are registered as the given instances. The queue, cache, run state, AI service clients,
 * connection monitoring, database and status types are registered as singletons, so every resolve
 * from this container returns one shared object per type.
 */
using TinyIoC;
using WelreLio.Core.Base;
using WelreLio.Core.Base.Implementation;
using WelreLio.Synchronization.Interfaces;
using CoreQueue = WelreLio.Synchronization.Services.Local.LocalCoreQueue;
using CoreCache = WelreLio.Synchronization.Services.Local.LocalCoreCache;
namespace WelreLio.Core;
public static class DependencyConfig
{
    public static void ConfigureDependencies(TinyIoCContainer container, CoreOptions bootstrapSettings)
    {
        // Wraps this same container and registers it, so resolved services can look up other
        // registrations through IDependencyResolver.
        IDependencyResolver dependencyResolver = new TinyIoCDependencyResolver(container);
        container.Register<IDependencyResolver>(dependencyResolver);
        container.Register<CoreOptions>(bootstrapSettings);
        // Binds the interfaces to the local queue and cache types through the aliases above, so
        // consumers that depend on ICoreQueue or ICoreCache receive the local implementations.
        container.Register<ICoreQueue, CoreQueue>().AsSingleton();
        container.Register<ICoreCache, CoreCache>().AsSingleton();
        container.Register<CoreMethodQueueRunState>().AsSingleton();
        container.Register<WelreLio.Core.OpenAi.CoreOpenAiService>().AsSingleton();
        container.Register<WelreLio.Core.AiServices.CorePerplexityService>().AsSingleton();
        container.Register<WelreLio.Core.AiServices.CoreHuggingFaceService>().AsSingleton();
        container.Register<WelreLio.Core.AiServices.CoreOllamaService>().AsSingleton();
        container.Register<WelreLio.Core.Services.ConnectionMonitoringService>().AsSingleton();
        container.Register<CoreDataBase>().AsSingleton();
        container.Register<WelreLio.Status.CoreStatus>().AsSingleton();
    }
}
