/*
 * Builds ClientChain objects for sending API requests. Each BuildChain call takes a fresh
 * HttpClient from the factory and pairs it with the stored settings and connection manager. It
 * also adds an IClientLogic that is resolved once and then shared by every chain this instance
 * builds.
 */
using Newtonsoft.Json;
using WelreLio.Client.Data;

namespace WelreLio.Client {
    /// <summary>
    /// Represents a client capable of sending HTTP requests to the API.
    /// </summary>
    public sealed class ApiClient {
        private readonly Lazy<IClientLogic> _clientLogic;
        private readonly WelreLio.Common.ApiSettings _settings;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IClientDataConnectionManager _connectionManager;

        public ApiClient(WelreLio.Common.ApiSettings settings, IHttpClientFactory httpClientFactory, IClientDataConnectionManager connectionManager, WelreLio.Common.IDependencyResolver dependencyResolver) {
            _settings = settings;
            _httpClientFactory = httpClientFactory;
            _connectionManager = connectionManager;
            // Resolution waits until the first BuildChain call and is then cached, so the resolver
            // need not supply IClientLogic while this client is being constructed.
            _clientLogic = new Lazy<IClientLogic>(() => dependencyResolver.Resolve<IClientLogic>());
        }

        /// <summary>
        /// Builds a <see cref="ClientChain"/> capable of building and sending HTTP requests.
        /// </summary>
        public ClientChain BuildChain(WelreLio.Client.Chain.RequestBuilder buildRequestAsync, WelreLio.Client.Chain.RequestLabelProvider labelRequest) {
            // A new HttpClient per chain, so chains built by one ApiClient do not share a client
            // instance.
            var httpClient = _httpClientFactory.CreateClient();
            var clientLogic = _clientLogic.Value;
            return new ClientChain(httpClient,
                _settings,
                buildRequestAsync,
                clientLogic,
                _connectionManager,
                labelRequest);
        }
    }
}
