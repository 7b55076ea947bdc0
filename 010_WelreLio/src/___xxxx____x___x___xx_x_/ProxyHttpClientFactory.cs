/*
 * Creates HttpClient instances that send traffic through a web proxy with explicit credentials
 * when the settings enable one, and connect directly otherwise. The settings are read on every
 * CreateClient call. If building the proxied client throws, the exception is logged and a direct
 * client is returned instead, so a client is always returned. Both kinds of client get a
 * two-minute timeout.
 */
using System;
using System.Net;
using System.Net.Http;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio.___xxxx____x___x___xx_x_;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    public sealed class ProxyHttpClientFactory : WelreLio.Client.IHttpClientFactory
    {
        private readonly WelreLio.Client.ProxySettings _settings;

        private static readonly ILogger Log = ______xx_x__x___xxxx_xxx.GetLogger(Unscramble("", "bÀ¥#ê\u00039\u0091³Î"));
        public ProxyHttpClientFactory(WelreLio.Client.ProxySettings settings)
        {
            _settings = settings;
        }
        public HttpClient CreateClient()
        {
            HttpClient client;
            if (_settings.UseProxy)
            {
                try
                {
                    // Formats the proxy address from the configured host and port.
                    String uri = String.Format(Unscramble("=})a\u0019X\r", "j»n±d"), _settings.Host, _settings.Port);
                    NetworkCredential credential = new NetworkCredential(_settings.UserName, _settings.Password);
                    // Passing false for bypassOnLocal sends local addresses through the proxy as
                    // well.
                    var proxy = new WebProxy(uri, false);
                    proxy.Credentials = credential;

                    // UseDefaultCredentials is false so the configured proxy credentials are used
                    // instead of the process identity. PreAuthenticate lets later requests send
                    // credentials without waiting for a challenge.
                    client = new HttpClient(new HttpClientHandler()
                    {
                        Proxy = proxy,
                        PreAuthenticate = true,
                        UseDefaultCredentials = false
                    });
                }
                catch (Exception ex)
                {
                    Log.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(Unscramble("", "\u0088\u0014ÓF"), $"{ex}"), Array.Empty<object>()), 43);
                    client = new HttpClient();
                }
            }
            else
            {
                client = new HttpClient();
            }
            // Set after both branches, so proxied, fallback and direct clients all share the same
            // timeout.
            client.Timeout = TimeSpan.FromMinutes(2);
            return client;
        }
        /// <summary>
        /// Same XOR scheme as in PreferencesBase, but with no short-key check; the key must have at
        /// least four characters.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
