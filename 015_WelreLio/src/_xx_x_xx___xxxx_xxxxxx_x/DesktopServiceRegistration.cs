/*
 * Fills a TinyIoC container with the desktop implementations, mostly as singletons. Last, it hands
 * the container, the platform and the configuration to one shared registration routine.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public static class DesktopServiceRegistration
    {
        public static void Register(TinyIoC.TinyIoCContainer container, WelreLio._x______xxxx_x_x__x_xx_.___xx_xxxx_x_xx_x___x_x platform, WelreLio.___xx_x_x_x_x__xx____x__.___x_xx_xxx_x_x_xx_x_ configuration)
        {
            container.Register<__x____xxxx_x_xx___x_xx_>().AsSingleton();
            // The factory resolves the singleton registered just above, so asking for this
            // abstraction or for the concrete type yields the same instance.
            container.Register<WelreLio._x______xxxx_x_x__x_xx_.__xx_xxxxx___xxx__>((TinyIoC.TinyIoCContainer resolver, TinyIoC.NamedParameterOverloads overloads) =>
            {
                return resolver.Resolve<__x____xxxx_x_xx___x_xx_>();
            });
            container.Register<WelreLio._x______xxxx_x_x__x_xx_._xx__x_xx_xxxx_xx___xx>().AsSingleton();
            container.Register<WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.ICoreBlobStore, WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.______x_xx_x_xxxx_xx__x._x___xx_x___x______xx_x>().AsSingleton();
            container.Register<WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.IBrainFilePathResolverFactory, WelreLio._x______xxxx_x_x__x_xx_.___x_xx_xxx_______x__x__>().AsSingleton();
            container.Register<WelreLio._x______xxxx_x_x__x_xx_.___x__xxx__xxx_x_xx___x_>().AsSingleton();
            container.Register<WelreLio._x______xxxx_x_x__x_xx_._x_x__x_x_x_______x_____>().AsSingleton();
            // This registration and the next set no lifetime explicitly, so they get TinyIoC's
            // default for an interface-to-type mapping.
            container.Register<WelreLio._x______xxxx_x_x__x_xx_.__xxxxxx_xx__xx___xxx__.IServerLogicConnectorFactory, WelreLio._x______xxxx_x_x__x_xx_.__xxxxxx_xx__xx___xxx__.________xx__x_xx__xx_xx_>();
            container.Register<WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx.IDataExchangeLoggerProvider, WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx.___xxx__x_xxxxx__xxx___>();
            container.Register<WelreLio._x______xxxx_x_x__x_xx_.___xxxx__xxxxx_x__xxxxx_>().AsSingleton();
            // Runs last, and TinyIoC keeps one registration per type and name. So any type this
            // routine registers again replaces the entry made above.
            WelreLio._x______xxxx_x_x__x_xx_.__x_x_xxx_xx__x_xxxx_xx_.___x___x__xx__x_xxxxxx_x(container, platform, configuration);
        }
    }
}
