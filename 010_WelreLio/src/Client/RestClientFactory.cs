using WelreLio.Common;

namespace WelreLio.Client
{
    public sealed class RestClientFactory
    {
        private readonly System.Lazy<NotificationClient> _notificationClient;

        private readonly ClientCredentials _credentials;

        private readonly IHttpClientFactory _httpClientFactory;

        private readonly WelreLio.Client.Data.IClientDataConnectionManager _connectionManager;

        public RestClientFactory(ClientCredentials credentials, IHttpClientFactory httpClientFactory, WelreLio.Client.Data.IClientDataConnectionManager connectionManager, IDependencyResolver dependencyResolver)
        {
            _credentials = credentials;
            _httpClientFactory = httpClientFactory;
            _connectionManager = connectionManager;
            _notificationClient = new System.Lazy<NotificationClient>(() =>
            {
                return dependencyResolver.Resolve<NotificationClient>();
            });
        }

        public RestClient CreateClient(WelreLio.Client.Models.ClientIdentity identity, WelreLio.Client.Models.ClientOptions options)
        {
            var httpClient = _httpClientFactory.CreateHttpClient();

            var notificationClient = _notificationClient.Value;

            return new RestClient(httpClient, _credentials, identity, notificationClient, _connectionManager, options);
        }
    }
}
