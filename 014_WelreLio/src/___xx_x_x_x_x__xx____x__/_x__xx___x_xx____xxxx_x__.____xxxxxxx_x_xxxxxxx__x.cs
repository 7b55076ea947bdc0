/*
 * Wires the application's services into a TinyIoC container in one static call that takes the
 * container and a ___x_xx_xxx_x_x_xx_x_ settings object. The container is wrapped as the
 * IDependencyResolver and registered as an instance, and so is the settings object, so
 * constructors resolved later can receive either one. Every other registration is a singleton, so
 * each resolves to one shared instance per container.
 */
using System.Collections.Concurrent;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_;
using WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx;
using WelreLio.___xx_x_x_x_x__xx____x__.__x__xx__xxxx___x_____xx;
using WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using TinyIoC;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    public static class _x__xx___x_xx____xxxx_x
    {
        public static void __xxxx__x____x__x_x__x(TinyIoCContainer container, ___x_xx_xxx_x_x_xx_x_ settings)
        {
            // The resolver wraps this same container, so anything resolved through
            // IDependencyResolver sees every registration made below.
            IDependencyResolver dependencyResolver = new _x_xx_x__x_xxx_x_xx_x_x_(container);
            container.Register<IDependencyResolver>(dependencyResolver);
            container.Register<___x_xx_xxx_x_x_xx_x_>(settings);
            // Only the two EntityFramework interfaces are mapped to implementations; the remaining
            // lines register concrete classes as themselves, so callers must request those exact
            // types.
            container.Register<EntityFramework.ICoreQueue, EntityFramework.______x_xx_x_xxxx_xx__x.______x_xxxxx_x___xxxxx>().AsSingleton();
            container.Register<EntityFramework.ICoreCache, EntityFramework.______x_xx_x_xxxx_xx__x.___x_xx__xxxx_x_____xx>().AsSingleton();
            container.Register<UserMessageService>().AsSingleton();
            container.Register<_x_xx__xx__x___x___x_x_.DatabaseFolderHelpers>().AsSingleton();
            container.Register<___x_x_xx____x_x_xx__xxx._____x__x_x___x__x__x_xx>().AsSingleton();
            container.Register<___x_x_xx____x_x_xx__xxx.___xxxxxx_xx_________xx_>().AsSingleton();
            container.Register<___x_x_xx____x_x_xx__xxx._x__xx_x_xx__xx_xx_xxx_x>().AsSingleton();
            container.Register<__x__xx__xxxx___x_____xx._x_xx___xxxx_xx__xx_>().AsSingleton();
            container.Register<_x_xxxxxx______xx_x____x>().AsSingleton();
            container.Register<WelreLio.________x_xx_x_xxxxxx_xx._xxx__xxxxxx_xx_xxx_xx_>().AsSingleton();
        }
    }
}
