/*
 * Builds TradingClient instances that share one set of credentials, one data connection manager
 * and one IClientLogic. Each client gets a new HttpClient from the factory. The logic is resolved
 * lazily on the first Create call and reused by every later client.
 */
using System;
using System.Net.Http;
using WelreLio.Client.Data;
using WelreLio.Client.Models;
using WelreLio.Core;

namespace WelreLio.Client
{
    public sealed class ClientFactory
    {
        private readonly Lazy<IClientLogic> _clientLogic;
        private readonly ApiCredentials _credentials;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IClientDataConnectionManager _dataConnectionManager;

        public ClientFactory(
            ApiCredentials credentials,
            IHttpClientFactory httpClientFactory,
            IClientDataConnectionManager dataConnectionManager,
            IDependencyResolver dependencyResolver
        )
        {
            _credentials = credentials;
            _httpClientFactory = httpClientFactory;
            _dataConnectionManager = dataConnectionManager;
            // Lazy's default thread-safe mode runs the resolver at most once, even under
            // concurrent Create calls, and caches any exception it throws.
            _clientLogic = new(() => dependencyResolver.Resolve<IClientLogic>());
        }

        public TradingClient Create(
            ClientOptions options,
            ClientAccount account
        )
        {
            // A fresh HttpClient per client, with pooling of its handlers left to
            // IHttpClientFactory.
            var httpClient = _httpClientFactory.CreateClient();
            var clientLogic = _clientLogic.Value;
            return new(
                httpClient,
                _credentials,
                options,
                clientLogic,
                _dataConnectionManager,
                account
            );
        }
    }
}
