/*
 * Wires core services into a TinyIoC container. It registers a resolver that wraps the container
 * itself, the given settings instance, and a set of types that are each registered as a singleton,
 * two of them behind the ICoreQueue and ICoreCache interfaces. TinyIoC builds each singleton on
 * its first resolve, so the order of registration here does not set the order of construction.
 */
using TinyIoC;

namespace WelreLio._xxxxxx___xxx____xx_x__x;

public static class CoreRegistration
{
    public static void
        Register(TinyIoCContainer container, CoreSettings settings)
    {
        // The resolver wraps this same container, so resolving through it sees every registration
        // made here, including the ones below.
        IDependencyResolver resolver = new _xxxxxxxxxx_xx___xxx__x(container);
        container.Register(resolver);
        // Registered as an instance, so every consumer gets this exact object, and changes to its
        // mutable properties are seen everywhere.
        container.Register(settings);
        // Each request for ICoreQueue resolves to one shared implementation instance per
        // container.
        container
            .Register<WelreLio.
                    _xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.ICoreQueue,
                WelreLio.
                    _xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.__x_x___x__xxx_x_x__x__x._x_x__x______x___xx_x_xx>()
            .AsSingleton();
        container
            .Register<WelreLio.
                    _xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.ICoreCache,
                WelreLio.
                    _xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.__x_x___x__xxx_x_x__x__x._x_x_x_____x_x>()
            .AsSingleton();
        // A concrete type registered as itself; AsSingleton gives one shared instance per
        // container.
        container.Register<_x____xxxxxx____x_x_x__x>().AsSingleton();
        container
            .Register<WelreLio
                    ._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx>()
            .AsSingleton();
        container
            .Register<WelreLio
                    ._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.__x___x________x___x>()
            .AsSingleton();
        container
            .Register<WelreLio
                    ._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xxx_xxxxxx_x_x_xxx__xxx>()
            .AsSingleton();
        container
            .Register<WelreLio
                    ._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._x_x__x_xx__x_xxx_x__x_x>()
            .AsSingleton();
        container
            .Register<WelreLio._xxxxxx___xxx____xx_x__x._xx_x_xxxx_x_x__x_xx_._x_xx__x_x__x__xx_x___>()
            .AsSingleton();
        container.Register<__xx_x__x_xxx__x________>().AsSingleton();
        container
            .Register<WelreLio
                .__x____x_xx___xx___x___x._xx__x______x______xxx__>()
            .AsSingleton();
    }
}
