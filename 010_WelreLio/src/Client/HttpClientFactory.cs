/*
 * Builds HttpClient instances, sending traffic through a credentialed proxy when
 * ProxySettings.UseProxy is set. If proxy setup throws, the error is logged and a plain client is
 * used instead. Both paths give the client a two-minute timeout.
 */
using System;
using System.Net;
using System.Net.Http;

using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public sealed class HttpClientFactory : IHttpClientFactory
    {
        readonly ProxySettings _proxySettings;
        public HttpClientFactory(
            ProxySettings proxySettings)
        {
            _proxySettings = proxySettings;
        }
        static string Decode(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            return new string(chars);
        }
        public HttpClient CreateClient() {
            HttpClient client;
            if (_proxySettings.UseProxy)
            {
                try
                {
                    // The format string is filled with Host and Port.
                    string proxyAddress = string.Format(Decode("O`rRh@H?zQg?xQ{=x{?3:tT?>4?liX$^WF\b2>P30a@?8*>3&?y;~&0!p_", "Yap¶f³â"), _proxySettings.Host, _proxySettings.Port);
                    NetworkCredential proxyCredentials = new NetworkCredential(_proxySettings.UserName, _proxySettings.Password);
                    // false turns off bypassOnLocal, so local addresses also go through the proxy.
                    WebProxy proxy = new WebProxy(proxyAddress, false) { Credentials = proxyCredentials};
                    // PreAuthenticate sends the credentials with later requests without waiting
                    // for a challenge.
                    client = new HttpClient(new HttpClientHandler()
                    {
                        Proxy = proxy,
                        PreAuthenticate = true,
                        UseDefaultCredentials = false
                    });
                }
                catch (Exception ex) {
                    // Any failure, including a malformed proxy address, ends up here.
                    Logger.Error(LogFormatter.Format(Decode("r\0\x12\x06\x12\n", "\u0082ZöÎ\\ï§\u0084xNbÔ\u0094,") + string.Format("{0}", ex)), 53);
                    client = new HttpClient();
                }
            }
            else
            {
                client = new HttpClient();
            }
            // Set after both branches, so every returned client has it.
            client.Timeout = TimeSpan.FromMinutes(2);
            return client;
        }
        static readonly ILogger Logger = LogManager.GetLogger(Decode("̬YªeܳۙCʰZի", "NÕ\u009C\u000FL\u00A0\"ºI©9ì"));
    }
}
