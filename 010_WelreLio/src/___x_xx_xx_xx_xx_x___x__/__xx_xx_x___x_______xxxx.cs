/*
 * Fills a TinyIoC container. It first registers the given instance, then registers interface
 * mappings and concrete types as singletons. Last, it passes the container and options to
 * _xx__xxxx__x____x___xxx for further registrations.
 */
using _x___x_____xxxxxxx____xx;
using Humanizer;
using TinyIoC;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public static class __xx_xx_x___x_______xxxx
    {
        public static void ___xxxx_xxx_xxx_x_xx__x(
            TinyIoCContainer container,
            __xx_x_x_x_xx__x_xxxx___ instance,
            WelreLio._xxx_____xx_x_x_xx__x._x____x_xxx_x__x____xx_x options
        )
        {
            // Registering an existing object makes the container hand back that same object on
            // every resolve.
            container.Register(instance);
            // AsSingleton makes the container create one implementation on first resolve and reuse
            // it afterwards.
            container.Register<IHttpClientFactory, ____x_xx__x_xxx______xxx>().AsSingleton();

            container
                .Register<
                    WelreLio.___x_xx_xx_xx_xx_x___x__.______xxx___xx___x_____.IClientSyncOrchestrator,
                    WelreLio.___x_xx_xx_xx_xx_x___x__.______xxx___xx___x_____._xx_x___x_x_____xxxx_>()
                .AsSingleton();
            container
                .Register<
                    WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.ISyncDataStore,
                    WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x._xx_____xxxx__x__x_xxxxx>()
                .AsSingleton();

            container.Register<IAttachmentSourceDirectoryVerifier, _x______x__x______x_xx_x>().AsSingleton();

            container
                .Register<WelreLio.___x_xx_xx_xx_xx_x___x__.______xxx___xx___x_____._x_x_x____x_xxxxxxxxxx>().AsSingleton();

            container.Register<____xxx_x_xxx_x_xxxxxxx_>().AsSingleton();

            container.Register<_x___x_x_xx_x_xx__x_x___>().AsSingleton();
            container.Register<_xx_x___xx___x__xxx__xx_>().AsSingleton();
            container.Register<_xx_xxxxxxxxx__xxx>().AsSingleton();

            // Runs after every registration above. In TinyIoC, registering the same type again
            // replaces the earlier registration.
            WelreLio._xxx_____xx_x_x_xx__x._xxx__x___xxx_xx___x____._xx__xxxx__x____x___xxx(
                container,
                options
            );
        }
    }
}
