/*
 * Creates ServerConnection objects that share one identity, data connection manager and
 * IClientLogic instance, while each connection gets its own HttpClient from the factory.
 */
using System;

namespace WelreLio.Client {
    public sealed class ServerConnectionFactory {
        private readonly Lazy<IClientLogic> _clientLogic;
        private readonly WelreLio.Core.ClientIdentity _identity;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly WelreLio.Client.Data.IClientDataConnectionManager _dataConnectionManager;

        public ServerConnectionFactory(WelreLio.Core.ClientIdentity identity, IHttpClientFactory httpClientFactory, WelreLio.Client.Data.IClientDataConnectionManager dataConnectionManager, WelreLio.Core.IDependencyResolver dependencyResolver) {
            _identity = identity;
            _httpClientFactory = httpClientFactory;
            _dataConnectionManager = dataConnectionManager;
            // Resolution is deferred until the first CreateConnection call. The default Lazy mode
            // runs Resolve once even under concurrent calls and caches any exception it throws.
            _clientLogic = new Lazy<IClientLogic>(() => dependencyResolver.Resolve<IClientLogic>());
        }

        public ServerConnection CreateConnection(WelreLio.Client.Sync.Account account, WelreLio.Client.Sync.SyncOptions options) {
            // A new client comes from the factory for every connection.
            System.Net.Http.HttpClient httpClient = _httpClientFactory.CreateClient();
            IClientLogic clientLogic = _clientLogic.Value;
            return new ServerConnection(httpClient, _identity, account, clientLogic, _dataConnectionManager, options);
        }
    }
}
