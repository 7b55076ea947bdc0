/*
 * Sets up the core services in a TinyIoC container, and must run before any of them are resolved.
 * A resolver built around this same container is registered first, so anything that asks for
 * IDependencyResolver is handed that instance. The caller's settings object is registered next.
 * Every remaining registration is a singleton: two map an interface to an implementation, and the
 * rest register concrete types.
 */
using WelreLio.__x_x_x____xxxxx_.xx_xxx_xx_x___.___x_xx_x_x_xxxx_xx_x_;
using WelreLio.__x_xx_x_x__xx_x___.__x__x_x____xx_x____x__x_x;
using WelreLio.__xx__x_xx__xx_____.xx_xxx___xx____x_x_____;
using WelreLio.__xx__x_xx__xx_____.xx_xxx___xx____x_x_____.__xx_xxx_x_x__x_x____;
using WelreLio._xx_xx_xx_xx_____xx___x_.x____xxxx_x__xx__;
using WelreLio._xxx_xxx_xx_x_x___x_.____xxx_x_x__xx_x_x__x_;
using WelreLio._xxx_xxx_xx_x_x___x_._x__x__xxxxx_xx_;
using WelreLio._xxx_xxx_xx_x_x___x_.__xxxxxxxxx__x_xxxx;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx____xx_xxxxxx_x_x__;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_;
using TinyIoC;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public static class CoreRegistration
    {
        public static void Register(TinyIoCContainer container, CoreSettings settings)
        {
            IDependencyResolver resolver = new __x____xx___x___xxx_x(container);
            // Registering the existing object means each resolve of IDependencyResolver returns
            // this one resolver, not a new one.
            container.Register<IDependencyResolver>(resolver);

            // This is an instance registration, so every consumer gets the caller's own settings
            // object and sees later property changes.
            container.Register(settings);
            // AsSingleton makes the container create one shared implementation on first resolve
            // and reuse it afterwards.
            container.Register<__x__x__xx______xxxx____.ICoreQueue, __x__x__xx______xxxx____._x____x__x____x__x______.___x_xx_x_x_xxxx_xx_x_>().AsSingleton();
            container.Register<__x__x__xx______xxxx____.ICoreCache, __x__x__xx______xxxx____._x____x__x____x__x______.___xx_xxx____xx__x____x>().AsSingleton();
            container.Register<_xxx_xxx_x____x___x_x_xx>().AsSingleton();
            container.Register<_x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx>().AsSingleton();
            container.Register<_xxx_x_x_xxx_x__x___x.__x_xx_xx__x_x_x_xxx>().AsSingleton();
            container.Register<_xxx_x_x_xxx_x__x___x.___xx_x__x___xxx________>().AsSingleton();
            container.Register<_xxx_x_x_xxx_x__x___x._x_x_xx____x_xxxx___xx_>().AsSingleton();
            container.Register<__xxxx___x_x_x_xxxx__xx_._x_x__xx_xx_x_x___x__x_>().AsSingleton();
            container.Register<__xxxx_x_x_xx_x_xx_x___>().AsSingleton();
            container.Register<_xx_xx_xx_xx_____xx___x_._xx___xxx____x___x___>().AsSingleton();
        }
    }
}
