/*
 * Hands out new instances of one client type. Each is wired with the credentials and connection
 * manager given at construction, an HTTP client taken from the factory, a lazily resolved
 * IClientLogic, and the caller's target and options.
 */
using System.Collections.Concurrent;
using WelreLio;
using WelreLio._xx_____x_xxx___x_xxxxx_xx_;
using WelreLio._xx_____x_xxx___x_xxxxx_xx_._xx__x____xx_xx_x_x____;
using WelreLio.Logic;
using WelreLio.Logic.xxx__x_________xxxx_xxxxx__;
using WelreLio.Logic.xxx__x_________xxxx_xxxxx__.xx_xx____x___xxx__;
using WelreLio.x___xxxx_xxxx_x__xx___;
using WelreLio.x___xxxx_xxxx_x__xx___.____x_x___x__x__x_xx_;
using WelreLio.xx_x_____xxxxx_xx_x___._xx_____x_xxx___x_xxxxx_xx_;
using WelreLio.xx_x_____xxxxx_xx_x___.___xx__xx__x_______xx_;
using WelreLio.xx_x_____xxxxx_xx_x___.x_x__xx_x___x_x________;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public sealed class ____xxxxx____x_x__x_____
    {
        /// <summary>
        /// Resolution waits until the first call that needs the logic. Lazy's default mode runs the
        /// resolver only once, even when first calls race, and later calls reuse that same
        /// instance.
        /// </summary>
        private readonly Lazy<IClientLogic> _clientLogic;

        private readonly WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x _credentials;

        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ___xx_____xxxx_x_x___x_x.IClientDataConnectionManager _connectionManager;

        public ____xxxxx____x_x__x_____(WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x credentials,
            IHttpClientFactory httpClientFactory, ___xx_____xxxx_x_x___x_x.IClientDataConnectionManager connectionManager,
            WelreLio.Core.IDependencyResolver dependencyResolver)
        {
            _credentials = credentials;
            _httpClientFactory = httpClientFactory;
            _connectionManager = connectionManager;
            _clientLogic =
                new Lazy<IClientLogic>(() => dependencyResolver.__x_xx_x___xxxxxx_x<IClientLogic>());
        }

        /// <summary>
        /// Every call asks the factory for an HTTP client. The credentials, connection manager and
        /// resolved logic are the same objects in every result.
        /// </summary>
        public _x__xxx_x_x_x_x__x__ __xx___x__xxx_x_xxx_xxx_(
            _xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x target,
            _xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ options)
        {
            var httpClient = _httpClientFactory._____x__xx_____xx_x_xx();
            var clientLogic = _clientLogic.Value;

            return new _x__xxx_x_x_x_x__x__(httpClient, _credentials, target, clientLogic,
                _connectionManager, options);
        }
    }
}
