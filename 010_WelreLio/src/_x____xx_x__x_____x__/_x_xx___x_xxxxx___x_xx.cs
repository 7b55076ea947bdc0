/*
 * Registers the client's services in a TinyIoC container, starting with the given instance. Most
 * other services go in as singletons, so the container builds each one on first resolve and reuses
 * it afterwards. Some are bound under an interface and some under their own type. The
 * environment-specific registrations run last, so any of them that use the same type as an earlier
 * one replace it.
 */
namespace WelreLio._x____xx_x__x_____x__
{
	public static class _x_xx___x_xxxxx___x_xx
	{
		public static void _xx__xxxx_xxx_____xxx_(TinyIoC.TinyIoCContainer container, ___xxxxx__xxxxx_xx______ instance, WelreLio._xx_xx_x___xxx_x_xx__._xxxxx_xx_xx_x_x__xx_x_x environment)
		{
			// Registering a ready-made instance makes the container return that same object on
			// every resolve of its type.
			container.Register(instance);
			container.Register<IHttpClientFactory, _xxx_x___xx_xx__xxx_x__x>().AsSingleton();
			container.Register<WelreLio._x____xx_x__x_____x__._x_x__x_x_x___xxx_____.IClientSyncOrchestrator, WelreLio._x____xx_x__x_____x__._x_x__x_x_x___xxx_____.______xx_xx_____xxxxxxxx>().AsSingleton();
			container.Register<WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__.ISyncDataStore, WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__.__x____xxx_xxx_x____x>().AsSingleton();
			container.Register<IAttachmentSourceDirectoryVerifier, __xxx__x_x_xxxx_xxx_x>().AsSingleton();
			container.Register<WelreLio._x____xx_x__x_____x__._x_x__x_x_x___xxx_____.___xxxxx___x__x_____x_x_>().AsSingleton();
			container.Register<__x_xxx_x_x__x___xx_xxxx>().AsSingleton();
			container.Register<___xx_xx__x____xx_xxx_>().AsSingleton();
			container.Register<___x__x__xxx_xx____xxx_x>().AsSingleton();
			container.Register<_xx__xxx_x__x_x_xxx_x___>().AsSingleton();
			WelreLio._xx_xx_x___xxx_x_xx__._x_x_x_xx_x_xxxx_x____xx._xx____xxxxxx_x_x_xx_x(container, environment);
		}
	}
}
