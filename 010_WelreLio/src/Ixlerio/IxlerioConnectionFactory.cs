/*
 * Produces HttpClient instances that go through an authenticated web proxy when the ProxySettings
 * given at construction enable one, and connect directly otherwise. A failure while building the
 * proxy is logged and answered with a direct client, and every client gets a two-minute timeout.
 * Unscramble derives the logger name, the address format and the error text at run time.
 */
using System;
using System.Net;
using System.Net.Http;
using WelreLio.Client;

namespace WelreLio.IxlerioApp {
    /// <summary>
    /// Creates HttpClient instances, routed through the configured proxy when one is enabled.
    /// </summary>
    public sealed class IxlerioConnectionFactory : IHttpClientFactory {
        private static readonly WelreLio.Sys.Logging.ILogger
           Log
               = WelreLio.Sys.Logging.LogManager
                   .GetLogger(Unscramble(
               ")ìîÐëÁÎÀ\u009Bÿ¯£´¶«È¾\u0080\u009Amnpj{nY@K\u0001%920\u0011*\u0012\u0019õçýï",
               "à6À¥ÀF"));

        private readonly ProxySettings _proxySettings;

        public IxlerioConnectionFactory(ProxySettings proxySettings) {
            _proxySettings = proxySettings;
        }

        public HttpClient CreateClient() {
            HttpClient client;

            if (_proxySettings.UseProxy) {
                try {
                    string proxyAddress = string.Format(
                        Unscramble(
                            "\u001E\\\u000E@ú¹ò",
                            @"ÜÏìÔÏÛÜÍ½×ÏØÐÚ"),
                        _proxySettings.Host,
                        _proxySettings.Port);

                    NetworkCredential credentials = new NetworkCredential(
                        _proxySettings.UserName,
                        _proxySettings.Password);

                    // Passing false for bypassOnLocal sends local addresses through the proxy too.
                    WebProxy proxy = new WebProxy(
                        proxyAddress,
                        false) {
                        Credentials = credentials
                    };

                    // Only the explicit proxy credentials are used; UseDefaultCredentials false
                    // keeps the logged-on user's credentials from being sent.
                    client = new HttpClient(
                        new HttpClientHandler {
                            Proxy = proxy,
                            PreAuthenticate = true,
                            UseDefaultCredentials = false
                        });
                }
                catch (Exception ex) {
                    Log.Error(WelreLio.Sys.Logging.LogMessage.Format(
                        Unscramble(
                            "ôØ©««±ü\u0097\u0085Ñ\u008Bes{e<SX^@Fhm\u0011#\u0001\u000C\0\u0003\u0017êâ©º",
                            "\u000EM\u000CK£\u0091§®r") +
                        $"{ex}"));
                    // A direct client replaces the proxied one, so a proxy error never reaches the
                    // caller.
                    client = new HttpClient();
                }
            }
            else {
                client = new HttpClient();
            }

            client.Timeout = TimeSpan.FromMinutes(2d);

            return client;
        }

        /// <summary>
        /// XORs each char with (seed + 7i) mod 255, where seed is the sum of the first four key
        /// chars cut to a char, so running it again with the same key restores the input. Example:
        /// seed 300 gives masks 45, 52, 59 for positions 0, 1, 2. Keys shorter than four chars
        /// throw.
        /// </summary>
        private static string Unscramble(string
                text, string key) {
            char seed = (char)(key[0] +
                                                 key[1] +
                                                 key[2] +
                                                 key[3]);

            char[] chars = text.ToCharArray();

            for (int i = 0; i <
                                                 chars.
                                                     Length; i++) {
                chars[i] =
                    (char)(chars[i] ^
                           ((seed +
                             i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
