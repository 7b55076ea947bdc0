/*
 * Fills a TinyIoC container for the client. The given configuration object is registered as an
 * instance, then several interface-to-type and concrete-type registrations follow, each as a
 * singleton. A further registration step runs last and receives the options.
 */
using HttpCommon;
using Microsoft.Net.Http;
using WelreLio.__xxx_x__xxx_x____x_x___.___xxx_xx____x_xx__;
using WelreLio.__________x___x_xx___x_x.Client;
using TinyIoC;

namespace WelreLio.__xxx_x__xxx_x____x_x___
{
    public static class _x__xx__xx___x_xxx_xx
    {
        public static void __x_xxxxx__xx_x_x__xx__x(TinyIoCContainer container,
            ____xx_x_xxx_xx____x_xxx configuration,
            _x_xx__xx_____xxx___x__x._x____x___xx_x options)
        {
            // Registers the given configuration instance, so resolving its type returns this very
            // object.
            container.Register(configuration);
            // AsSingleton makes the container build one instance on first resolve and hand out
            // that same instance afterwards.
            container.Register<IHttpClientFactory, __xxxxxxxxx_xx____xxxx__>().AsSingleton();
            container.Register<WelreLio.__xxx_x__xxx_x____x_x___.__x__x__x_________xx.IClientSyncOrchestrator, WelreLio.__xxx_x__xxx_x____x_x___.__x__x__x_________xx.__x_x_xx_x_x___xxx_x_x_>().AsSingleton();
            container.Register<WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__.ISyncDataStore, WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__.__xx__xx_xxxxx_x___xx_>().AsSingleton();
            container.Register<IAttachmentSourceDirectoryVerifier, _xxxx_x_xx__x__x_x_x___x>().AsSingleton();
            container.Register<WelreLio.__xxx_x__xxx_x____x_x___.__x__x__x_________xx._x_x__xx_x_xxx_xxxxx__>().AsSingleton();
            container.Register<______xx_x___x___x_xxxxx>().AsSingleton();
            container.Register<__x__xx_x___xxx__x_x____>().AsSingleton();
            container.Register<_x_xx_xxx_xxxx__xxxx_x_x>().AsSingleton();
            container.Register<_xxxxxx___xxxx_x__xx>().AsSingleton();
            
            // Runs after the registrations above and is the only place the options are used.
            WelreLio._x_xx__xx_____xxx___x__x._xx__x_xxx__xx_xxxxx_x._xxx_x____xx_x_x___xxx__(container,
                options);
        }
    }
}
