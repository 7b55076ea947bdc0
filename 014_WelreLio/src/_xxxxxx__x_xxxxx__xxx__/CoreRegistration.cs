/*
 * Wires the core's services into a TinyIoC container. It registers a resolver that wraps the
 * container itself and the caller's settings object. It then registers a series of types as
 * singletons, two of them mapped from the queue and cache interfaces to concrete types.
 */
using TinyIoC;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    public static class CoreRegistration
    {
        public static void Register(TinyIoCContainer container, CoreSettings settings)
        {
            // Consumers asking for IDependencyResolver get this wrapper around the same container.
            IDependencyResolver item = new TinyIoCContainerResolver(container);
            container.Register<IDependencyResolver>(item);
            // Registering the instance means every consumer receives this same settings object, so
            // changes made through its setters are seen by all of them.
            container.Register<CoreSettings>(settings);
            // AsSingleton makes the container build one instance on first resolve and return that
            // instance on every later resolve.
            container.Register<WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.ICoreQueue, WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.____x_x_xx____xxx_x__xx_.__xxxx_xxx___xxxx____xxx>().AsSingleton();
            container.Register<WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.ICoreCache, WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.____x_x_xx____xxx_x__xx_.__xx___xxx_________xx_x_>().AsSingleton();
            container.Register<IUserInteraction>().AsSingleton();
            container.Register<WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils>().AsSingleton();
            container.Register<WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__._xxx__x_xxxxxxxx__xx__x_>().AsSingleton();
            container.Register<WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__._x_xxx___x_xxxxxxxx_x_xx>().AsSingleton();
            container.Register<WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__._x______xxx___xxxx_x_x_>().AsSingleton();
            container.Register<WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______.ISettingsStore>().AsSingleton();
            container.Register<___xx_____xxx_x_xxxxx___>().AsSingleton();
            container.Register<WelreLio.__xxxxx_x__x_xx__xxx_x_x._xxxx_xx_x__xxxxxx_x__x>().AsSingleton();
        }
    }
}
