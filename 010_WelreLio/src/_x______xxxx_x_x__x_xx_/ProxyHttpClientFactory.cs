using System;
using System.Net;
using System.Net.Http;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio._x______xxxx_x_x__x_xx_
{
    public sealed class ProxyHttpClientFactory : WelreLio.Client.IHttpClientFactory
    {
        private static readonly ILogger Logger = __x_xx__x_x____x____x_x_.GetLogger(DecryptString("Ôïë×îÂÃß\u0096üª¤±µ\u0096Ç£\u0083\u009FhiuiFaDCN\u0006 :?\u000F\u001C)\u0017\u001Eðäàà", "faQgê\u0091\u00ADY"));
        private readonly WelreLio.Client.ProxySettings _settings;
        public ProxyHttpClientFactory(WelreLio.Client.ProxySettings settings)
        {
            _settings = settings;
        }
        private static string DecryptString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[3] + key[2]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        public HttpClient CreateClient()
        {
            HttpClient client;
            if (_settings.UseProxy)
            {
                try
                {
                    string proxyAddress = string.Format(DecryptString("\u0094Æ\u0080?w\"g", "W,Ñ\u009A(oè]}"), (object)_settings.Host, (object)_settings.Port);
                    NetworkCredential credentials = new NetworkCredential(_settings.UserName, _settings.Password);
                    WebProxy proxy = new WebProxy(proxyAddress, false)
                    {
                        Credentials = credentials,
                    };
                    client = new HttpClient(new HttpClientHandler
                    {
                        Proxy = proxy,
                        PreAuthenticate = true,
                        UseDefaultCredentials = false,
                    });
                }
                catch (Exception ex)
                {
                    Logger._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecryptString("èÔÕ¯¯µø«\u0089Í\u0087\u009Ew\u007Fa8oTBLBli\u0015/=\0\u001C\u0007\u0013îæµ¶", "è½7ÐpBl") + string.Format("{0}", (object)ex)));
                    client = new HttpClient();
                }
            }
            else
            {
                client = new HttpClient();
            }
            client.Timeout = TimeSpan.FromMinutes(2.0);
            return client;
        }
    }
}
