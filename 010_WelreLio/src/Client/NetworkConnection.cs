/*
 * Builds HttpClient instances from NetworkSettings, which are read afresh on each call, so a
 * settings change takes effect for the next client. When a proxy is enabled, the client sends
 * requests through a credentialed WebProxy. If building the proxy fails, the error is logged and a
 * direct client is returned instead, so a caller gets a client in every case.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;

namespace WelreLio.Client
{
    public sealed class NetworkConnection : IHttpClientFactory
    {
        private readonly NetworkSettings _settings;

        public NetworkConnection(NetworkSettings settings)
        {
            _settings = settings;
        }

        public HttpClient CreateClient()
        {
            HttpClient httpClient;
            if (_settings.UseProxy)
            {
                try
                {
                    string proxyUri = string.Format(Decrypt("ú¸ò¬æ\u0095Ö", "È©ï\u001F<~îÍ¾X"), _settings.ProxyHost, _settings.ProxyPort);
                    var credentials = new NetworkCredential(_settings.ProxyUserName, _settings.ProxyPassword);
                    // BypassOnLocal false sends local addresses through the proxy too.
                    var proxy = new WebProxy(proxyUri, BypassOnLocal: false)
                    {
                        Credentials = credentials,
                    };

                    // The client owns this handler and disposes it with itself. PreAuthenticate
                    // sends the credentials again on later requests after the first
                    // authentication.
                    httpClient = new HttpClient(new HttpClientHandler()
                    {
                        Proxy = proxy,
                        PreAuthenticate = true,
                        UseDefaultCredentials = false
                    });
                }
                catch (System.Exception ex)
                {
                    Logger.Error(WelreLio.Core.Logging.StringFormatter.Format(string.Concat(Decrypt("", "ÚÊ Ô"), $"{ex}"), System.Array.Empty<object>()), 43);
                    // Falls back to a direct connection with no proxy rather than throwing.
                    httpClient = new HttpClient();
                }
            }
            else
            {
                httpClient = new HttpClient();
            }

            // Applies to both branches, so every client returned here times out after two minutes.
            httpClient.Timeout = TimeSpan.FromMinutes(2);
            return httpClient;
        }

        /// <summary>
        /// Works the same way as the ClientSettings helper: the key's first four characters form
        /// the seed for a position-dependent XOR, so running it twice with the same key gives back
        /// the input.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var charArray = text.ToCharArray();

            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(charArray);
        }

        private static readonly WelreLio.Core.Logging.ILogger Logger = WelreLio.Core.Logging.LogManager.GetLogger(Decrypt("vAUuL$%=t\"\u0004\u0006\u0013\u0013ð¥ÁíÁÉÊÔÎ§\u0082¥¬¯¥\u0081\u009D\u009Em~Wy|RBFB", "q³_\u009D\u0013¼KßäMª"));
    }
}
