// Gap: the proxy the HTTP client factories route through (ProxyHttpClientFactory and its listed-out copies,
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
