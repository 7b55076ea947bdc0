/*
 * Creates DataConnection objects that share one set of credentials and one connection manager,
 * each with a freshly created HTTP client. The IClientLogic is resolved from the dependency
 * resolver on the first Create call and reused for every later one.
 */
using WelreLio.Core;
using WelreLio.Client.Models;

namespace WelreLio.Client
{
    public sealed class DataConnectionFactory
    {
        private readonly Credentials _credentials;
        private readonly System.Lazy<IClientLogic> _clientLogic;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly Interfaces.IClientDataConnectionManager _connectionManager;

        public DataConnectionFactory(
            Credentials credentials,
            IHttpClientFactory httpClientFactory,
            Interfaces.IClientDataConnectionManager connectionManager,
            IDependencyResolver dependencyResolver
            )
        {
            _credentials = credentials;
            _httpClientFactory = httpClientFactory;
            _connectionManager = connectionManager;

            // Resolution waits until first use, and Lazy's default mode runs the resolver once
            // even under concurrent calls.
            _clientLogic = new System.Lazy<IClientLogic>(() => dependencyResolver.
                Resolve<IClientLogic>());
        }

        public DataConnection Create
            (Models.DataConnectionInfo connectionInfo, DataConnectionOptions options)
        {
            // Each call asks the HTTP client factory for a new client instead of sharing one
            // between connections.
            var httpClient = _httpClientFactory.CreateHttpClient();
            var clientLogic = _clientLogic.Value;
            return new DataConnection(httpClient, _credentials, connectionInfo, clientLogic, _connectionManager, options);
        }
    }
}
