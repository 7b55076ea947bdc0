/*
 * Fills a TinyIoC container with the desktop program's services. Most services are registered as
 * singletons, so every resolve returns one shared instance, and a few take other lifetimes. The
 * last step passes the container and both context objects on to a further registration call.
 */
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__;
using WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x;
using WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.__xx__x_x_xxx__x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__;
using WelreLio._xxx_____xx_x_x_xx__x.________x_x____x_xxxxx;
using WelreLio._xxxxx_x__xx_xx_xx_____;
using WelreLio._xxxxx_x__xx_xx_xx_____.________x___________x_x_;
using WelreLio.Data.Sqlite;
namespace WelreLio.__x_xxxx____xx_xxx_xx {
    public static class DesktopServiceRegistration {
        public static void RegisterServices(TinyIoC.TinyIoCContainer container, __xx_x_x_x_xx__x_xxxx___ clientContext, _x____x_xxx_x__x____xx_x coreContext) {
            // One instance of this concrete type is created and shared for the life of the
            // container.
            container.Register<_x_x_x__x_x____x_xx_x__x>().AsSingleton();
            // The factory runs at resolve time and returns the singleton from the line above, so
            // both registrations share one object instead of getting separate ones.
            container.Register<_x__xx_xxxxx_xx_x__x_x>((resolver, overloads) => {
                return resolver.Resolve<_x_x_x__x_x____x_xx_x__x>();
            });
            container.Register<IClientLogic, _______xx_x_x__x__xx_x_>().AsSingleton();
            container.Register<ICoreBlobStore, _xx_x____xx_xxx__xxx_xxx>().AsSingleton();
            container.Register<IBrainFilePathResolverFactory, _x__valleren_x_x__>().AsSingleton();
            container.Register<IFileSystemEventProcessor, _x_xxx_x_x_xxx__x_x_xx>().AsSingleton();
            container.Register<IAttachmentSourceDirectoryVerifier, _x______x__x______x_xx_x>().AsSingleton();
            // No lifetime is set here or on the next line, so these two registrations use
            // TinyIoC's default lifetime rather than an explicit singleton.
            container.Register<IServerLogicConnectorFactory, __xx_x__x_x__xx__x_xx__x>();
            container.Register<IDataExchangeLoggerProvider, __xx___xxx_x_xxxx_xx_x>();
            container.Register<_x_xx_xxxx____xx_____xxx>().AsSingleton();
            container.Register<IClientDataConnectionManager, _x_xxx___x__x_x__x__xxx_>().AsSingleton();
            container.Register<IBrainDataConnectionManager, __xx__xxxxx_xx______x_>().AsSingleton();
            container.Register<IBrainAccessEntryProvider, _xx___xx_____x_xxxx___x_>().AsSingleton();
            container.Register<IAllowProProvider, __xx_x___xx_xxx_x____x>().AsSingleton();
            container.Register<ISearcher, _xxxxxx___xxxx_x___x____>().AsSingleton();
            container.Register<_xxx___x__xxxx_x__xxxxx>().AsSingleton();
            container.Register<_xxxx_xx_x_xx_xxx___x__x>().AsSingleton();
            container.Register<ISearchResultAccessControlFilter, __x__xx_xxx___x__x__x__x>().AsSingleton();
            container.Register<__xx_x_xx__x_xxx___x>().AsSingleton();
            // Each resolve of this interface builds a new instance, so callers never share state
            // through it.
            container.Register<_x_x_xx__x_____xxx_xx_, __x_xx_xx_x_xx_x_x_x_x_>().AsMultiInstance();
            container.Register<____xxx_xxx_______x_x_x_>().AsSingleton();
            container.Register<_xxx___xxx__x_xx_x___>().AsSingleton();
            container.Register<IActivationPreventer, __x_____x__x_x__xx___x__>().AsSingleton();
            // Runs after all registrations above, so the method receives a container that already
            // holds them, along with the same two contexts.
            __xx_xx_x___x_______xxxx.___xxxx_xxx_xxx_x_xx__x(container, clientContext, coreContext);
        }
    }
}
