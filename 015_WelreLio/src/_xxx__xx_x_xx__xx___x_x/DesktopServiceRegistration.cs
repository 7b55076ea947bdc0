/*
 * Fills a TinyIoC container with the desktop-side service bindings and then hands the container,
 * application and platform to the shared client registration. Singleton registrations mean each
 * such service is built once and then reused for later resolves.
 */
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._x_____x_xxxxxx__xx___x.___x__x____xxxxxxxxx___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public static class DesktopServiceRegistration
	{
		public static void RegisterServices(TinyIoC.TinyIoCContainer container,
			__x__x_x_x_x__xxxxxx__x_ application,
			_x__xxxxxx___x_xxxxxxxxx platform)
		{
			container.Register<_xxxxx_x______xxx_xx_x_x>().AsSingleton();
			// Resolving this type goes through the singleton registered just above, so both types
			// resolve to the same instance.
			container.Register<_xxx_xxxxx_x___x_x_xx>(
				(resolver, parameters) =>
					resolver.Resolve<_xxxxx_x______xxx_xx_x_x>());
			container.Register<___x_x_x_x__xxxx_x_x_x__>().AsSingleton();
			container.Register<ICoreBlobStore, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.__x___xx___xx_xx_xx__xx_._xxx____x____xxx__x__>().AsSingleton();
			container.Register<IBrainFilePathResolverFactory, __xxx_x_xxx___x_x___xx__>().AsSingleton();
			container.Register<___x___x__xxx_xxxxx___xx>().AsSingleton();
			container.Register<___x_x_x__xxxxx_x___x_x_>().AsSingleton();
			// Unlike most registrations here, these two are registered without AsSingleton.
			container.Register<IServerLogicConnectorFactory, _x_xxx___xxxxxxxxxxxx_x_>();
			container.Register<IDataExchangeLoggerProvider, _xxxxxxxx__xxx_x_x__x_>();
			container.Register<_xxxx___x____xxx__x__x_x>().AsSingleton();
			// The shared client registration runs only after all desktop bindings above are in
			// place.
			_x_____x_xxxxxx__xx___x.ClientServiceRegistration._xx___x____x_____xx__(container,
				application, platform);
		}
	}
}
