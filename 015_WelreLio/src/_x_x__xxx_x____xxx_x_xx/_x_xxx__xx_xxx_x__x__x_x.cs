/*
 * Hosts HTML content in a web view widget and serves that content back by numeric id. Each
 * instance takes a unique id from a static counter and registers itself in a static dictionary.
 * The builder method fills in the placeholders of a header template, wraps the caller's body
 * between that header and a footer template, then points the web view at an address carrying the
 * id. The static stream method looks the id up and returns that instance's HTML as UTF-8. Both
 * templates are read from embedded resources on first construction and shared by all instances.
 */
using WelreLio.Core;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;
namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class _x_xxx__xx_xxx_x__x__x_x : IDisposable
    {
        private static string headerTemplate;
        private static string footerTemplate;

        private readonly int id;
        private string html;
        private IAttachmentWebView webView;

        public Action<string> _xx_x_x_x__xxx_xx__x___x { get; set; }
        public Widget _xxxxxx_x_xxxx__xxxxxx__ { get; private set; }

        /// <summary>
        /// Each character is XORed with (c + 7 * i) % 255, where c is the sum of the key's first
        /// four characters; for example, with c = 300, index 0 uses 45 and index 1 uses 52.
        /// </summary>
        static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c2 = text.ToCharArray();
            for (int i = 0; i < c2.Length; i++) c2[i] = (char)(c2[i] ^ ((c + i * 7) % 255));
            return new string(c2);
        }
        public bool ____xx_xx__xxxx___xxx_x_
        {
            get; set;
        } = true;
        public _x_xxx__xx_xxx_x__x__x_x()
        {
            // The templates are static, so only the first constructed instance reads the
            // resources; the footer is read inside the header block, so both are set together.
            if (headerTemplate == null)
            {
                Assembly assembly = Assembly.GetAssembly(typeof(_x_xxx__xx_xxx_x__x__x_x));

                using (Stream stream = assembly.GetManifestResourceStream(Decode("\"\u0015áÉàøÉÉ\u0080ñÙ°¡¥·¯È¾\u009D\u0096sftOzDzFZ295%\u000E\u0017\t\u0015\u0013ù¦ûîé", "")))
                using (StreamReader reader = new StreamReader(stream))
                {
                    headerTemplate = reader.ReadToEnd();
                    using (Stream footerStream = assembly.GetManifestResourceStream(Decode("÷ÂÔúÍ§¤ºõ¦\u008C\u0083\u009C\u008Ai}:HKD@[[\u0012)1\r\u0013\t\u001F\u0006\u0018öØçÿÆÎÖ\u009BÈ»¾", "Ï\u0089Ê\u007F")))
                    using (StreamReader footerReader = new StreamReader(footerStream))
                    {
                        footerTemplate = footerReader.ReadToEnd();
                    }
                }
            }
            // The web view reports navigations to OnNavigate, and the wrapped widget is what
            // callers place in their layout.
            webView = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.___xx___x_x___xx_x____xx(_x_xx__xxx________xx____.__xx___x_xx_xxxx_xxxxx_x, OnNavigate);
            _xxxxxx_x_xxxx__xxxxxx__ = Toolkit.CurrentEngine.WrapWidget(webView);

            // Registering the instance lets the static stream method find this instance's HTML
            // from the id in the address.
            id = nextId++;
            instances.Add(id, this);
        }

        private void OnNavigate(string url)
        {
            // The handler takes precedence; without it, the flag chooses between handing the URL
            // to the external call and loading it in this web view.
            if (_xx_x_x_x__xxx_xx__x___x != null)
            {
                _xx_x_x_x__xxx_xx__x___x(url);
            }
            else if (____xx_xx__xxxx___xxx_x_)
            {
                __x_xxx__xx__xx__x__x__._x____xx___xx_x___xx(url, true);
            }
            else
            {
                webView.__xxxxxxxx_____xx__x_x__ = url;
            }
        }

        public void ___xxxx____x___x__x__xxx(string body, int sizeValue, int firstValue, int secondValue, bool alternate)
        {
            // Fills five header placeholders: the two numeric values, a colour picked by
            // alternate, a second colour, and the size.
            string header = (headerTemplate.Replace(Decode("\u0014\u001B\u001Cöìû÷Ý", "Aâ6\u0015ÝÉ¹\r"), firstValue.ToString()).Replace(Decode("ÏË£\u00AD´¾°\u0082\u0091", "3ªØýÁÞé\u0082ÖÕ"), secondValue.ToString()).Replace(Decode("", "ò\u000E}\u0014´~"), alternate ? __xxx___x__xx__xx__x_._x__x__x_xx____x_xx_x__x.ToHexString(false) : __xxx___x__xx__xx__x_.___xxx____x____xxxx__.ToHexString(false)).Replace(Decode("`AF\\XL8", ""), __xxx___x__xx__xx__x_.___xxxxxx_xxxx_xx_x_.ToHexString(false)).Replace(Decode("", "ó\u001B¹c\u000B\u0084ñÌ"), sizeValue.ToString()));

            html = header + body + footerTemplate;
            // Appending the HTML's hash makes the address change whenever the content changes,
            // barring hash collisions.
            webView.__xxxxxxxx_____xx__x_x__ = Decode("MEF\\2)/9fLE\u0015\u0001\u0011çàýø\u008D", "") + $"{id}" + Decode("\u0086", "") + $"{html.GetHashCode()}";
        }

        public void Dispose()
        {
            // After this, lookups of this id take the unknown-id path.
            instances.Remove(id);
        }
        static readonly __xxxxx_xxx______x_x__x_.ILogger Logger = __xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(Decode("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À¦\u0095i{~|wBLbN\":!=-", ""));

        public static Stream _____x__xxxx__xxxxx_xxx_(int id)
        {
            if (!instances.ContainsKey(id))
            {
                Logger.__xx_xxxxxxxx___xxxxx_xx(__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("", "") + $"{id}" + Decode("ñ¶°\u0092Í\u0095\u008Dbc}y}JH\u001A\u001B\u000F()w6\u0004\u001A\u0016Zãíêø½ÀÂÁÉ¬¨½°¸ÍÊ²\u0097uizpn\u0019\n", "") + $"{nextId}" + Decode("\u001C", "ùÞ\u001C=$æÍfY"), Array.Empty<object>()), 100);
                // An unknown id is logged and answered with a one-byte stream instead of an
                // exception.
                return new MemoryStream(new byte[1]);
            }
            return new MemoryStream(Encoding.UTF8.GetBytes(instances[id].html));
        }
        public static string __xxx_x__xx___xxx_x_xx(int id)
        {
            return Decode("", "\u0008¿\u0014âr¨©SF");
        }

        static int nextId = 0;
        static Dictionary<int, _x_xxx__xx_xxx_x__x__x_x> instances = new Dictionary<int, _x_xxx__xx_xxx_x__x__x_x>();
    }
}
