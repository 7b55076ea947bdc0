using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using Xwt;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WelreLio.Design;

namespace WelreLio.___xx__x___x__xxx__xxx {
    public class HtmlContentView : IDisposable {
        private static string headerTemplate = null;
        private static string footerHtml = null;

        private readonly int id;
        private string html;
        private IAttachmentWebView webView;

        public Action<string> _x____xx__xxx__x_xx____x { get; set; }
        public Xwt.Widget __x__x___x_x_xxx_x_x { get; private set; }

        private static string DecodeString(string value, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public bool _x___x_xx_x_x_xx_x__xx_x { get; set; } = true;
        public HtmlContentView() {
            if (headerTemplate == null) {
                var assembly = System.Reflection.Assembly.GetAssembly(typeof(HtmlContentView));
                using (Stream stream = assembly.GetManifestResourceStream(DecodeString("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À¦\u0095i{~|wBLbN\":!=-6\u001F\u0011\u001Dëñ¾ãæÑ", "³¥³q"))) {
                    using (StreamReader reader = new StreamReader(stream)) {
                        headerTemplate = reader.ReadToEnd();
                    }
                }

                using (var footerStream = assembly.GetManifestResourceStream(DecodeString("", ""))) {
                    using (var footerReader = new StreamReader(footerStream)) {
                        footerHtml = footerReader.ReadToEnd();
                    }
                }
            }

            webView = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.____x__xx_xxxxx_xx___x__(_xx__x_xxxxxxxxxx_xx_xx_.__xx__x_x______x__xxx_xx, OnLinkClicked);
            __x__x___x_x_xxx_x_x = Toolkit.CurrentEngine.WrapWidget(webView);
            id = nextId;
            nextId++;
            instances.Add(id, this);
        }

        private void OnLinkClicked(string url) {
            if (_x____xx__xxx__x_xx____x != null) {
                _x____xx__xxx__x_xx____x(url);
            } else {
                if (_x___x_xx_x_x_xx_x__xx_x) {
                    ___x_xx_xx_x__xx______xx._xxx_xxx_xx____xx_____x(url, true);
                } else {
                    webView._xxxx_____x_xxx_xx_x_xx_ = url;
                }
            }
        }

        public void _xx__x__x_xxx___xxxx___x(string body, int fontSize, int marginX, int marginY, bool darkBackground) {
            var header = headerTemplate
                .Replace(DecodeString("", "YÇ«xÉê\u009B"), marginX.ToString())
                .Replace(DecodeString("û÷ïñøÊÄÖÅ", ""), marginY.ToString())
                .Replace(DecodeString("hx@KDQO+><=#\u0008\u0002\u001A\u000Eþ", ""), darkBackground ? _x_x_____x____xx___xx_._xxxxx__x_x__x__xxxxx_x.ToHexString(false) : _x_x_____x____xx___xx_._xx_x_xx_xxxxxxxx_xx__xx.ToHexString(false))
                .Replace(DecodeString("\u0081af|xlX", "«ìõl\u0013"), _x_x_____x____xx___xx_._xxx_x_x__x____x____x_.ToHexString(false))
                .Replace(DecodeString("\u0089\u009Fnf{Et^NO", "&ïL\u0090w\u000F¬(Cs"), fontSize.ToString());

            html = header + body + footerHtml;
            webView._xxxx_____x_xxx_xx_x_xx_ = DecodeString("þðÑÉÁÔ\u00A0¤õùò\u0080\u0092\u009C\u0098lal9", "0\u00A0\u00906Á%") + $"{id}" + DecodeString("j", "©èkG") + $"{html.GetHashCode()}";
        }

        public void Dispose() {
            instances.Remove(id);
        }

        private static readonly ILogger logger = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger(DecodeString("ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FûÆÛÍ¨®\u0085¼\u0082°\u009C\u0094\u008Ctn`", "\u0096#é\u008DÜµ"));
        private static int nextId = 0;
        private static Dictionary<int, HtmlContentView> instances = new Dictionary<int, HtmlContentView>();

        public static Stream __xxx_xxxxx_x_x____x_x_(int requestedId) {
            if (!instances.ContainsKey(requestedId)) {
                logger.__xxxx_x_xxxxxxx__x_x_x_(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(DecodeString("", "»@$'³L") + $"{requestedId}" + DecodeString("\"g\u007Fc>DZRS-)-:8JK?\u0018ù§æôêÆ\u008AÓÝÚ¨í°²\u0091\u0099\u009C\u0098\u008Dci:;aFEYJ >iz", "") + $"{nextId}" + DecodeString("D", "7G0»*rùÑä\u0091ë ")), 100);
                return new MemoryStream(new byte[1]);
            }

            return new MemoryStream(Encoding.UTF8.GetBytes(instances[requestedId].html));
        }

        public static string ___xx_x__xxxx_xx__xxx__x(int requestedId) {
            return DecodeString("éÁÓÆ\u0096¨³£¹", "");
        }
    }
}
