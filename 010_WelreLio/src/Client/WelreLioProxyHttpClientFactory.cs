/*
 * Creates HttpClient instances for the program. When the settings enable a proxy, the client sends
 * its requests through it with the configured user name and password. If anything throws while the
 * proxy is being set up, the error is logged and a client without a proxy is returned. Every
 * client gets a two-minute timeout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http;
using WelreLio.Logging;

namespace WelreLio.Client;

public sealed class WelreLioProxyHttpClientFactory : IHttpClientFactory
{
    private readonly ProxySettings _proxySettings;

    [SuppressMessage("Usage", "RS0030")] // manually setting a proxy
    public WelreLioProxyHttpClientFactory(ProxySettings proxySettings)
    {
        _proxySettings = proxySettings;
    }

    /// <summary>
    /// Same routine as in ClientDataSettingsBase: each character is XORed with (seed + index * 7) %
    /// 255, where seed is the sum of the key's first four characters.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
        }

        return new string(chars);
    }

    [SuppressMessage("Usage", "RS0030")] // manually setting a proxy
    public HttpClient CreateClient()
    {
        HttpClient client;

        if (_proxySettings.UseProxy)
        {
            try
            {
                // Builds the proxy address from Host and Port through a format string.
                var proxyAddress =
                    string.Format(Decode("û·ó¯ç\u0092×", "¨å§J\u0092Ç|¸ë\u00074L°"), _proxySettings.Host,
                        _proxySettings.Port);
                var credentials = new NetworkCredential(_proxySettings.UserName,
                    _proxySettings.Password);

                var proxy = new WebProxy(proxyAddress)
                {
                    Credentials = credentials
                };

                // UseDefaultCredentials is false, so the process's own identity is not offered to
                // the proxy. PreAuthenticate lets the handler send the proxy credentials on later
                // requests without waiting for a challenge.
                client = new HttpClient(new HttpClientHandler
                {
                    Proxy = proxy,
                    PreAuthenticate = true,
                    UseDefaultCredentials = false
                });
            }
            catch (Exception exception)
            {
                // Requests from the fallback client go out directly, not through the proxy.
                Logger.Error(LogText.Format(string.Concat(
                    Decode("ÎîÿñÁÏ\u0092Í¯ç½°¨\u0096\u009AÑ\u0088rhvl2\u0003oI[Z69=4\u000CSP", "*Ìu\u001C½î"),
                    $"{exception}"), Array.Empty<object>()), 53);
                client = new HttpClient();
            }
        }
        else
        {
            client = new HttpClient();
        }
        // Applied on all three paths, including the fallback.
        var timeout = TimeSpan.FromMinutes(2);

        client.Timeout = timeout;
        return client;
    }

    private static readonly ILogger Logger =
        LogManager.GetLogger(Decode("", "[¨\u0010EL"));
}
