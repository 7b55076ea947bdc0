// Gap: the proxy the HTTP client factories route through (ProxyHttpClientFactory, WelreLioProxyHttpClientFactory,
// ClientBrain's ConnectionSettings); declared nowhere. Members as those callers read them.
namespace WelreLio.Client
{
    public class ProxySettings
    {
        public bool UseProxy { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}

namespace WelreLio.Client
{
    // Gap: the proxy settings NetworkConnection (src/Client/NetworkConnection.cs) routes its HTTP client through,
    // declared nowhere; members as that caller reads them.
    public class NetworkSettings
    {
        public bool UseProxy { get; set; }

        public string ProxyHost { get; set; }

        public int ProxyPort { get; set; }

        public string ProxyUserName { get; set; }

        public string ProxyPassword { get; set; }
    }
}
