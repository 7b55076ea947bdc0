/*
 * Extension method that registers services in a TinyIoC container. The given logger instance is
 * registered as it is. Four interfaces are mapped to implementation classes and five concrete
 * types are registered, each as a singleton, so every resolve returns one shared instance. The
 * configuration is not used here; it is only passed on, with the container, to a further
 * registration method.
 */
using TinyIoC;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio.BackgroundSync;
using WelreLio._x__xx_____x____xx_xx_x_._x_x_x____xx_x__xxxx___;
using WelreLio._x__xx_____x____xx_xx_x_.BackgroundSync;
using WelreLio._x__xx_____x____xx_xx_x_.BackgroundSync._xx__xx_xxxxx_x_x_;
using WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;

namespace WelreLio._x__xx_____x____xx_xx_x_;

public static class _xxxxxxxxx___xxx___x___
{
    public static void _x__xxx_x_x____xxxx(
        this TinyIoCContainer container,
        __x_x__x_xx_xx_x_xxxx_x_ logger,
        _xxxxx_xxxx__x_xx____x._x___xx_x__x____x___x_x_ configuration
    )
    {
        container.Register<
            __x_x__x_xx_xx_x_xxxx_x_
        >(logger);
        container.Register<IHttpClientFactory, _x__xx_xx__xxxx__xx_xx__>().AsSingleton();
        container
            .Register<IClientSyncOrchestrator, _xxxxxx______xxxxxx__x_x>()
            .AsSingleton();
        container
            .Register<ISyncDataStore, _x_xxxxxxxx__xx____x_x>()
            .AsSingleton();
        container.Register<IAttachmentSourceDirectoryVerifier, ____x_x_x_x___xxx_xxxx__>().AsSingleton();
        container.Register<___x_x_xxx__x___x___xxx_>().AsSingleton();
        container.Register<_x____xxx___xxx_x_xxx_x>().AsSingleton();
        container.Register<__xxxxxx_x__x_xx_x_x_>().AsSingleton();
        container.Register<_xxx_xxxxx_x_xx_x_xx_xx>().AsSingleton();
        container
            .Register<__xxx_xx_x__x_x__xxx___x>()
            .AsSingleton();

        // Runs last, after all the registrations above are in place, and receives the
        // configuration that was passed in.
        _xxxxx_xxxx__x_xx____x._xxx__xxx___xxx_xxxxx_x_.___x__xxx_x_x__xxxxx____(container, configuration);
    }
}
