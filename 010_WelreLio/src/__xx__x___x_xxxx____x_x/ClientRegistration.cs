/*
 * Sets up a TinyIoC container for the client. The caller's settings object is registered as a
 * ready instance. The brain and client data connection managers, the HTTP client factory, the
 * attachment search logic and several concrete services are registered as singletons, so each type
 * resolves to one shared instance built on first request. Last, the container and the platform
 * object go to a static method in another namespace, which runs only after every registration
 * above is in place.
 */
using System.Net.Http;
using TinyIoC;
using WelreLio.____x___xxxx_x___xx_xx_._xx_x____x_x_xxx;
using WelreLio.____x___xxx_xx___x___xx._x____x_xx_;
using WelreLio.____x___xxx_xx___x___xx._x____x_xx_.__x___x_x_xx__x_x_x___xxx;
using WelreLio.____x___xxx_xx___x___xx._x____x_xx_.__x___x_x_xx__x_x_x___xxx._xx_x___x___;
using WelreLio.____x___xxx_xx___x___xx._x____x_xx_.__x___x_x_xx__x_x_x___xxx._xx_x_x__;
using WelreLio.__x___xx___xx__x_x_____x_.__xx__x___x_xxxx____x_x;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_x_x_x__x_x__xx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_x__xx____x_____x_xxx;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_xxx__;
using WelreLio.__xx__x___x_xxxx____x_x._xx_x_x_xxx__x_xxxx_xxx_;
using WelreLio.__xx__x___x_xxxx____x_x._xx__xx_xxx_xx__x_xxx;
using WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_x_x___x_x;
using WelreLio.__x___xx___xx__x_x_____x_;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_x_x___xxxxx___;
using WelreLio.____x___xxx_xx___x___xx._x____x_xx_.____xxxx___xxx___xx__xx_x_;
using WelreLio.____x___xxx_xx___x___xx._x____x_xx_.____xxxx___xxx___xx__xx_x_._x_x_x__x_xx____xx_;
using WelreLio.__xxxx____xxxx_x_x__.___x__xx___x_xxxx_xx__xxx_;
using ___x_.__x__xxx_xx______x_;
using ___x_.__x_x_x_x_x___xx_;
using ___x_.__xx_xxx___;
using ___x_._x____xx_____xx;
using ___x_.__xx__x_x_x_;
using ___x_._xx_x_x_xx_;
using ___x_._xx_____x__x__xxx_;
using ___x_._xx______x___x__x_;
using ___x_.___xx_xxx_x_x_x_;
using ___x_._x_x_x_x_x___x___x_;
using ___x_.___x__xx_x_x__x____;
using ___x_._xx_x_x_xx_;
using ___x_.__x__x__x_x_____xxx__xx_;
using ___x_.__xxx__xx__xx_xxx_x_;
using ___x_.___xx__x_x__x_x__x_;
using ___x_.___xx___x_xxx_;
using ___x_.___xx___xxxx_x_;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_x__xx____x_____x_xxx.__x___xx__x_;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_x_x_x__x_x__xx.L1;
using WelreLio.__xx__x___x_xxxx____x_x._xx__xx_xxx_xx__x_xxx.__x_x_x__;
using WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_xxx__._x_x_x_x__x_x__xx;
using WelreLio.__xx__x___x_xxxx____x_x._xx_x_x_xxx__x_xxxx_xxx_._x_x___xxxxx___;
using ___x_.__x__x_xxx_x_x__;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_x__x_xxxxxx_x_x__;
using ___x_.___x_xx_x_xx__x_xx;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
  public static class ClientRegistration
  {
    /// <summary>
    /// The platform argument is not registered here; it is only passed on to the final call.
    /// </summary>
    public static void RegisterServices(
      TinyIoCContainer container,
      __xx_____x_xx__xx_xx___ settings,
      WelreLio.____x___xxxxx_x_xx_xxxx._xx_x__xxxxxx____xxx_xx platform)
    {
      // The caller's own settings object is registered, not a copy, so every consumer that
      // resolves this type gets that same reference and sees any later changes to it.
      container.Register<__xx_____x_xx__xx_xx___>(settings);
      // Consumers depend on the connection-manager interfaces, and the container returns the
      // Sqlite-backed implementations. As singletons, every service that asks for one shares the
      // same manager instance.
      container.Register<WelreLio.____x___xxxxx_x_xx_xxxx._x_____xx__xxx_xxxx__x.IBrainDataConnectionManager, WelreLio.Data.Sqlite.__________x__x_xx__x>().AsSingleton();
      container.Register<WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_xxx__.IClientDataConnectionManager, WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_xxx__.SqliteClientDataConnectionManager>().AsSingleton();
      // Any type that takes IHttpClientFactory in its constructor gets the one shared instance of
      // the class registered here.
      container.Register<IHttpClientFactory, _x__x_x_xx____xx__x____>().AsSingleton();
      container.Register<WelreLio.Core.IAttachmentSearchLogic, __xx__xx_x_x_x_xxx_xxxxx>().AsSingleton();
      // These concrete types are registered under their own type rather than an interface. TinyIoC
      // builds each one on first resolve and fills its constructor parameters from the
      // registrations in this method.
      container.Register<WelreLio.__xx__x___x_xxxx____x_x._xx_x_x_xxx__x_xxxx_xxx_._x_x_x___xxxxx___>().AsSingleton();
      container.Register<WelreLio.__xx__x___x_xxxx____x_x._xx_x_x_xxx__x_xxxx_xxx_.___x__x_x__x__x_xx__x_>().AsSingleton();
      container.Register<_x_x____xx_x_x__x_x_xxx>().AsSingleton();
      container.Register<____xxxx___xxx_____x_x>().AsSingleton();
      container.Register<__xxx_x_x____x__xxxxxx_>().AsSingleton();
      container.Register<___x__x_xx__x_xx_x__xxx_>().AsSingleton();
      // This call comes after all registrations, so anything it resolves from the container can
      // already see the types registered above.
      WelreLio.____x___xxxxx_x_xx_xxxx._xx_x__xxx_x_xxxx_xxxxx.____xx__xx_x_xxx_xxxxxx_(container, platform);
    }
  }
}
