/*
 * Fills a TinyIoC container with the desktop client's services and then hands the container,
 * together with the client settings and application object, to a further registration step. Nearly
 * every mapping is a singleton, so the container builds each service once and shares that one
 * instance. Nothing is built here: TinyIoC creates each instance the first time it is resolved.
 */
using TinyIoC;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.__x_x___x__xxx_x_x__x__x;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___._xxx____x_x_xx_xx__x_x__;
using WelreLio.____xx_x_xxxxx_xxxxx___._x_xxx_xxx_x_xx____xx_xx;
using WelreLio.Data.Sqlite;
using WelreLio._xxx_x_x_x_xx___xx___xx;
using WelreLio._xxx_x_x_x_xx___xx___xx.__x___xxx__x_xxxxx_x____;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public static class DesktopServiceRegistration
    {
        /// <summary>
        /// The settings and application arguments are used only by the final call; the mappings
        /// above need nothing but the container.
        /// </summary>
        public static void RegisterServices(TinyIoCContainer container,
            __x___xxxxxxx_xx_xx_xx clientSettings,
            _xx_xx__xx__x___x_x___xx application)
        {
            container.Register<___xxx____xxx____x__xx_>().AsSingleton();
            // A factory that resolves the singleton registered on the line above, so both
            // registrations yield one shared instance instead of two separate objects. It depends
            // on that registration existing by the time this type is first resolved.
            container.Register<_xx_xxxx_xx_x_x____x___>((resolver, overloads) => {
                return resolver.Resolve<___xxx____xxx____x__xx_>();
            });
            container.Register<IClientLogic, ___xxx_x___x__xx___xx_xx>()
                .AsSingleton();
            container.Register<ICoreBlobStore, _xx_x__xxx_x___x_xx_x>().AsSingleton();
            container.Register<IBrainFilePathResolverFactory, ________x__xx_x___x_>().AsSingleton();
            container.Register<IFileSystemEventProcessor, _x_xx_x_x_x_x___x___xx>()
                .AsSingleton();
            container.Register<IAttachmentSourceDirectoryVerifier, _x_xx__x__x_x__xx__x_x_x>().AsSingleton();
            container.Register<IServerLogicConnectorFactory, _x___x__xxxx_xx__x__x__x>();

            container.Register<IDataExchangeLoggerProvider, _xx____x__x_xxxxx_x__>();

            container.Register<_xx__xx__x_x_xx_xx_x__>().AsSingleton();
            container.Register<IClientDataConnectionManager, ___xxxxxxx___xxx__xx_xx_>().AsSingleton();
            container.Register<IBrainDataConnectionManager, _xx_____x_x___x__xxxx___>()
                .AsSingleton();

            container.Register<IBrainAccessEntryProvider, __x_xxxxxx_x___x_x_x_xx>().AsSingleton();
            container.Register<IAllowProProvider, ___xx__x_x__x_______x>().AsSingleton();

            container.Register<ISearcher, __xxx__x___xx___x_x__x>()
                .AsSingleton();

            container.Register<_x_x_x__xxxx__xxx__x__xx>().AsSingleton();

            container.Register<__x_xx__x_xxxx___x>().AsSingleton();

            container.Register<ISearchResultAccessControlFilter, _____xxxx__x_x_xxx_x_xx_>()
                .AsSingleton();

            container.Register<_xx_x__xxxxx_xx_x____xx_>().AsSingleton();

            // Multi-instance means every resolve builds a new object, so nothing held in it is
            // shared between its consumers.
            container.Register<_xxx__xxx__x____x____x__, _x_xxxx_xxxx_xxx__xxx_x_>()
                .AsMultiInstance();

            container.Register<_x___x_x__x__xxx__xxxxx>()
                .AsSingleton();
            container.Register<__x___xx_x_x_xx___x_>().AsSingleton();
            container.Register<IActivationPreventer, __x__x__xxxx_x___xxx_x>()
                .AsSingleton();

            // Passes the same container on, so later registrations can build on the services
            // mapped here.
            _x_x_xxxxxxx__x_____xx_.__x__xxxxx____x_____x_x_(container, clientSettings, application);
        }
    }
}
