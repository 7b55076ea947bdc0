/*
 * Fills a TinyIoC container with this assembly's services, stores, factories and providers, then
 * passes the same container, resolver and options on to another registration routine. Most entries
 * are singletons, so one shared instance is built when first resolved and then reused.
 */
using TinyIoC;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public static class _xxxx__xxx____x_________
    {
        public static void _x_xx__xxxx_xx_xx__x__x_(TinyIoCContainer container, WelreLio.__xx__x___x_xxxx____x_x.__xx_____x_xx__xx_xx___ dependencyResolver, WelreLio.____x___xxxxx_x_xx_xxxx._xx_x__xxxxxx____xxx_xx options)
        {
            container.Register<_xxxxx_x__x_xx_x___xx_x>().AsSingleton();
            // The interface is bound through a factory delegate that resolves the concrete
            // singleton registered just above, so both the interface and the concrete type give
            // the same instance; this relies on that earlier registration.
            container.Register<WelreLio.__xx__x___x_xxxx____x_x.__x_xx_x__xx___x_x___x__>((ioc, parameters) => ioc.Resolve<_xxxxx_x__x_xx_x___xx_x>());
            
            container.Register<WelreLio.__xx__x___x_xxxx____x_x.__xxxxxxx_xxxxxxxx_xxxxx>().AsSingleton();
            // This interface mapping is marked singleton, so every consumer of the blob store gets
            // one shared instance.
            container.Register<WelreLio.____x___xxxxx_x_xx_xxxx._x_____xx__xxx_xxxx__x.ICoreBlobStore, WelreLio.____x___xxxxx_x_xx_xxxx._x_____xx__xxx_xxxx__x._x____xx__x__x_x__x__x__._xx__xxx_x______x_xx_xx_>().AsSingleton();

            container.Register<WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_.IBrainFilePathResolverFactory, WelreLio.__xx__x___x_xxxx____x_x.__xxxxxx_x___xx____xx_xx>().AsSingleton();

            container.Register<WelreLio.__xx__x___x_xxxx____x_x._xx_____xx____x___xx>().AsSingleton();
            container.Register<WelreLio.__xx__x___x_xxxx____x_x._x__x___xxx___xx_xx__x__>().AsSingleton();
            // This mapping and the next one leave out AsSingleton, so they take the container's
            // default lifetime for that kind of registration.
            container.Register<WelreLio.__xx__x___x_xxxx____x_x._x__x_______x__x__xx__xx.IServerLogicConnectorFactory, WelreLio.__xx__x___x_xxxx____x_x._x__x_______x__x__xx__xx.__xx_xxx_____xx_______x>();
            container.Register<WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.IDataExchangeLoggerProvider, WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_._xxxxx__xx_xxx__xxxxxxx_>();

            container.Register<WelreLio.__xx__x___x_xxxx____x_x.__x_xxx__xx_x__x_x__xxx>().AsSingleton();
            // The resolver and options are not used in this method except here, where they are
            // passed through unchanged.
            WelreLio.__xx__x___x_xxxx____x_x._xxxxxx__xxxx__xx_______.____x__xx_x_xxxx_xxxxx_(container, dependencyResolver, options);
        }
    }
}
