/*
 * Fills a TinyIoC container with the core services, and must run before any of them are resolved
 * from it. It registers a resolver built over the same container, the caller's configuration
 * object, and a set of concrete types that are all marked as singletons.
 */
namespace WelreLio.___xx_xxx_________xx_x__
{
    public static class _xx__xxxxxxxx_x_xxx____x
    {
        /// <summary>
        /// Registers the core services with the dependency resolver
        /// </summary>
        /// <param name="container">The dependency resolver</param>
        /// <param name="configuration">The configuration</param>
        public static void __x_xx_xxx_x_x__xx_x__x(TinyIoC.TinyIoCContainer container, _xx___xxx_xxxxx____xxxx_ configuration)
        {
            // --- The dependency resolver
            IDependencyResolver resolver = new _________x__x_x_x_(container);

            // The resolver is registered as a ready instance, so anything that depends on
            // IDependencyResolver receives this wrapper around the same container.
            container.Register<IDependencyResolver>(resolver);

            // --- The configuration
            container.Register<_xx___xxx_xxxxx____xxxx_>(configuration);

            // --- Services
            container.Register<_xx_x__x_x_xx_xxx____xx.ICoreQueue, _xx_x__x_x_xx_xxx____xx._xx__x___x_x_xx__xxx_._____x_xx_xxx_xxx___x_x>().AsSingleton();
            // Each interface is mapped to one concrete type, and AsSingleton makes every resolve
            // from this container return the same shared instance.
            container.Register<_xx_x__x_x_xx_xxx____xx.ICoreCache, _xx_x__x_x_xx_xxx____xx._xx__x___x_x_xx__xxx_._x___x___xx_xxx_x___x>().AsSingleton();
            // Concrete types are registered under their own type, so callers resolve them by class
            // rather than through an interface.
            container.Register<_xx_x_xx_x_x_xx____xxxx>().AsSingleton();

            // --- The data context
            container.Register<__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x>().AsSingleton();

            // --- Instructions
            container.Register<_x_xx__xx__xx_xxxxxx_.__x___x____x___xxxxx___x>().AsSingleton();
            container.Register<_x_xx__xx__xx_xxxxxx_._xxx_xxx_x__x_____xxxx>().AsSingleton();
            container.Register<_x_xx__xx__xx_xxxxxx_.__x__x_xxx___xxxxx_xxx_>().AsSingleton();

            // --- The plugin provider
            container.Register<__x_xx___x_x__x__xxx_._xx__xxx_x_xx__xxx_____x>().AsSingleton();
            container.Register<_____x_xx_____x_x_xx___>().AsSingleton();
            container.Register<WelreLio.__xxxx__xx_xxx_xxx__x.__x__x__x__x_x______x_xx>().AsSingleton();
        }
    }
}
