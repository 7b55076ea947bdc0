using System;
using System.Net;
using System.Net.Http;
using WelreLio.Common;
using WelreLio.Common.Logging;

namespace WelreLio.Client
{
    public sealed class ProxyHttpClientFactory : IHttpClientFactory
    {
        private readonly ProxySettings _settings;
        private static readonly ILogger _logger = LogManager.GetLogger(DecompileString("¡\u0094aI`xII\0vP*/?,q5\u0019\u0015\u0015æèâóÖÑØÃù\u00AD¡ª¸©¢\u008A\u0091\u008Dnzv", ""));

        public ProxyHttpClientFactory(ProxySettings settings)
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
                    // Decompile the obfuscated constant string
                    string urlFormat = DecompileString(
                        "f\u0014V\u0008Bq:",
                        ""
                    );

                    string proxyUrl = string.Format(
                        urlFormat,
                        _settings.Host,
                        _settings.Port
                    );

                    var proxyNetworkCredential = new NetworkCredential(
                        _settings.UserName,
                        _settings.Password
                    );

                    var proxy = new WebProxy(proxyUrl, false)
                    {
                        Credentials = proxyNetworkCredential,
                    };

                    client = new HttpClient(
                        new HttpClientHandler
                        {
                            Proxy = proxy,
                            PreAuthenticate = true,
                            UseDefaultCredentials = false,
                        }
                    );
                }
                catch (Exception exception)
                {
                    // Obfuscated log prefix + exception message
                    string obfMessage = DecompileString(
                        "¾anbpx\u0003^^\u0018L#9!+B\u0019\u0002\u0018\u0006"
                        + "ü¢³ßÙËÊÆÉ\u00AD¤¼ãÀ", 
                        "³H/Íþ\u0005"
                    );

                    string finalMessage = LogText.Format(obfMessage + string.Format("{0}", exception), Array.Empty<object>());

                    _logger.Error(finalMessage, 43);

                    client = new HttpClient();
                }
            }
            else
            {
                client = new HttpClient();
            }

            client.Timeout = TimeSpan.FromMinutes(2);
            return client;
        }

        // =======================
        // String obfuscation
        // =======================
        private static string DecompileString(string encoded, string key)
        {
            if (key.Length < 4) return encoded;
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
