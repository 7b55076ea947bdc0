/*
 * Registers the core's services in a TinyIoC container so they can be built by constructor
 * injection. One call wires up three things: a resolver over the same container, the given options
 * instance, and a set of types that each live as a single shared instance.
 */
using TinyIoC;
using WelreLio.ElementColorPicker;
using WelreLio.WelreLioCore.Queue;
using WelreLio.WelreLioCore.Queue.Implementation;
using WelreLio.WelreLioCore.Systems.Data;
using WelreLio.WelreLioCore.Systems.Data.Extensions;
using WelreLio.WelreLioCore.Systems.ServerBase;

namespace WelreLio.WelreLioCore;

public static class TinyIoCContainerExtensions
{
    public static void RegisterHandlers(TinyIoCContainer self, WelreLio.Core.CoreOptions settings)
    {
        // This is registered first, so any singleton that asks for IDependencyResolver gets a
        // wrapper over this same container.
        IDependencyResolver resolver = new TinyIocDependencyResolver(self);
        self.Register(resolver);
        self.Register(settings);
        self.Register<ICoreQueue, CoreQueue>().AsSingleton();
        self.Register<ICoreCache, CoreCache>().AsSingleton();
        self.Register<CommandSystem>().AsSingleton();
        self.Register<CoreDatabase>().AsSingleton();
        self.Register<CoreDatabaseExtension>().AsSingleton();
        self.Register<UserDatabaseExtension>().AsSingleton();
        self.Register<DataDatabaseExtension>().AsSingleton();
        self.Register<CoreServerBase>().AsSingleton();
        self.Register<CrashManager>().AsSingleton();
        self.Register<WindowElementColorPicker>().AsSingleton();
    }
}
