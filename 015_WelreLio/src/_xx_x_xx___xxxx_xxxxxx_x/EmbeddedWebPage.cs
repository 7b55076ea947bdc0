/*
 * Wraps a web view in an Xwt widget that is built lazily by Initialize. A factory creates the view
 * with OnWebMessage as its message callback, the toolkit wraps it, and one of three decoded
 * strings is assigned to the view depending on a global flag and on showShortVersion. Messages
 * posted back by the page are compared with decoded strings and routed to the three Open*Page
 * methods or to one other call. View stays null until Initialize has run, and Release tears both
 * objects down only after initialization.
 */
using Xwt;
using Xwt.Drawing;

using WelreLio._______xxxxxxxx____xxxx_._xx_____xxxx___x_x___x;
using WelreLio._____x_x___xxx_x_.__xx_x_xx___xxxx___x_x___xx_.__xx___x___xx__xxxxx__x;
using WelreLio._xx_x__xx__xxx_x_xxx_x.__x_x__x__xxxx___x_xxx;
using WelreLio;
using WelreLio._______xxxxxxxx____xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio._____x_x___x_____xxx___.______xx__x___xxx;
using WelreLio._x_x_x_xx_xx___xxx_x______._xx_x_x_x__xxxx_;
using WelreLio._x___xxxxxxx______x_x.__x_x___x_xxxx_x;
using WelreLio._x______xxxx_x_x__x_xx_;
using System.Timers;
using System.IO.Compression;
using System.Security.Cryptography;
using SkiaSharp;
using WelreLio._x_x_x__xxxx___x____.___xx_x___xx____xx_____;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio._______xxxxxxxx____xxxx_._x___xxxxx_x_x___x_._xxx___xxx__x_x;
using WelreLio._x_xx_xx_x__x_xx_____.__x_x___xxx____x_.___x_x_x__x____x;
using WelreLio._for_____xxx_xxx_x_xxx___x_.__x__x_x_xxx____xx_____x;
using WelreLio._____x_x___xxx_x_.___xx_x___x_x_.__xxx_____xx___xxx_x_x;
using WelreLio._0___x_xxxxx_xxxx_xx__x_._x_x_xxx_xx______x_x_x_xx_x_x;
using WelreLio._x_x_x__xxxx___x____.__x___x_x___x_xx___.__x___x_x___x_xx___xx;
using WelreLio._xxx_xxxx______xxx__x_._x_xxx__x_xxx_x_x___xx_;
using WelreLio._xx____xx_x___x_xx_xx.__x_x_x___x___x_x____x_;
using WelreLio._xx_x__xx__xxx_x_xxx_x.__x_x__x__xxxx___x_xxx.___x__x____x___x_x__x;
using WelreLio._xxxx___xx___x___._xxxx___x___xxxx_x_xx_x;
using WelreLio._x_x_x__xxxx___x____.___x__xx_xx__x___.__x_xx_x_xx_x________x;
using WelreLio._xxx_xxxx______xxx__x_;
using Xwt.Backends;
using WelreLio.___xx_x_x_x_x__xx____x__._xxxx_x_____x_xxxx_x__x.____x___xx__x;
using WelreLio._x_x__xx___xx_x_xx_xx_x_._____xx__x_____xx_x_x__x;
using WelreLio._x_xx_xx_x__x_xx_____.____x_xxxx_xx_x_x_x_x__x_.__xx_x_x_x___x_xxx_x_x;
using WelreLio._xx_x___________xxx__x_x._____x_xx_____x_x_x___;
using WelreLio._0___x_xxxxx_xxxx_xx__x_._xxx__x_x__x__xx_____xxx;
using WelreLio._xx_x_x_xx___x_xx__x__x;
using WelreLio._x_____xx___x__xx_;
using WelreLio._x_x__xx___xx_x_xx_xx_x_._x___x_x__x_xx_x.__xx___xx_x__x;
using WelreLio._____x_x___xxx_x_.__xx_x_xx___xxxx___x_x___xx_;
using WelreLio._x_x_x__xxxx___x____.___x__xx_xx__x___.__x_xx_x_xx_x________x.__x;
using WelreLio._x_____xx___xxxx__x_x__._____xx___x_x___x;
using WelreLio._0___x_xxxxx_xxxx_xx__x_.__x__xxx_x_x_x__xxx_x__x_____;
using WelreLio.___xx_x_x_x_x__xx____x__._____x_x___xxx_x_;
using System.Diagnostics.CodeAnalysis;
using WelreLio._xxx_x_x_x_x_x_x___x__x_;
using WelreLio._x_x_x_x_xx_x_x____x.__xxxx__x_xx___x_x___x_x;
using WelreLio._xx____xx_x___x_xx_xx.___x_xx_x__x___x;
using WelreLio.___xx_x_x_x_x__xx____x__.__x_x_xx_xxx_x_x____;
using WelreLio._xx_x___________xxx__x_x.___xxx_xx_xxxxx_xxx___;
using WelreLio._xxx_xxxx______xxx__x_._x__xx_x_x_xx_x__;
using WelreLio._0___x_xxxxx_xxxx_xx__x_.__x_xx___x__x_xx_xxxx_x_x_x_x;
using WelreLio._x___xxxxxxx______x_x.___x___x_x_x_xx___x___xx___x_x;
using WelreLio._xx_x___________xxx__x_x.____xx_xxxx___xx_x;
using WelreLio._x______xxxx_x_x__x_xx_.__x__x__x_xxxx;
using WelreLio._xx____xx_x___x_xx_xx._xxx_x__xx_x__x_x_x;
using WelreLio._x_____xx___xxxx__x_x__._____x_xxx___x_x___x_;
using WelreLio._xxx_____x_x__xxx__x_;

using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;


namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class EmbeddedWebPage
    {
        /// <summary>
        /// Null until Initialize runs; created and owned by this instance, and released in Release.
        /// </summary>
        private IAttachmentWebView webView = null;

        private static readonly ILogger Log = __x_xx__x_x____x____x_x_.GetLogger(DecodeString("", ""));

        /// <summary>
        /// This is what View returns. It is null until Initialize, so a caller putting View into a
        /// layout must call Initialize first.
        /// </summary>
        private Widget hostWidget = null;

        public Widget View
        {
            get
            {
                return hostWidget;
            }
        }

        /// <summary>
        /// Calls a method on the web view before disposing the widget that wraps it. It does
        /// nothing when Initialize was never called, so it is harmless on an unused instance.
        /// </summary>
        public void Release()
        {
            if (initialized)
            {
                webView.____xxx__xx__xx_x__xx();
                hostWidget.Dispose();
            }
        }

        /// <summary>
        /// Guards Initialize so the view is built at most once, and tells Release whether there is
        /// anything to tear down.
        /// </summary>
        private bool initialized = false;

        public EmbeddedWebPage()
        {
            initialized = false;
        }

        /// <summary>
        /// Only the first call does any work. Later calls return at once, so showShortVersion has
        /// effect on that first call alone.
        /// </summary>
        internal void Initialize(bool showShortVersion)
        {
            if (!initialized)
            {
                // The flag is set before the view is created, so a repeated or re-entrant call
                // cannot build a second view.
                initialized = true;
                webView = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._xx____x__x___x_x_xx____(_x____xx_x_x_x__x__xx_x_.___xx___x_xxx_____xxx_, OnWebMessage);
                // NativeWidgetSizing.External leaves the native view's size to the Xwt layout; the
                // wrapper, not the raw view, is what View exposes.
                hostWidget = Xwt.Toolkit.CurrentEngine.WrapWidget(webView, NativeWidgetSizing.External, true);
                // When the flag is set, showShortVersion picks one of two strings; otherwise a
                // third string is used whatever showShortVersion is.
                if (_x__x_x_xx____x____xx_xx._x_xxx___x__xxxxxx_xx_)
                {
                    if (showShortVersion)
                    {
                        webView._xxxxxx__x_x__x_x_x__x_x = DecodeString("ðÎÓËÇÒ¢¦ë÷ð\u0091\u0088\u0098\u0098lgt7hCAWT/,~?*\u0008\0", "\\é\tJL5\u001F\u000F÷");
                    }
                    else
                    {
                        webView._xxxxxx__x_x__x_x_x__x_x = DecodeString("G[H&8?93\\B[\u000CçåóøóÀ\u0083Äß\u00AD«\u00A0»¸É\u0087\u009D\u009A`d\"w~GDGW4i&!1\u000F", "ø}{<\u001AEw¤f\u0093");
                    }
                }
                else
                {
                    webView._xxxxxx__x_x__x_x_x__x_x = DecodeString("n`ayQDPT\u0005ib#>\u000E\n\u001F\u001A\u001BªûööÂÇÂÓ\u0090¶®³½Í\u0088\u0080\u0099\u0085*cftL", "¸mB\u009Eþ\u0018Ì«Å");
                }
            }
        }

        /// <summary>
        /// Same XOR routine as in EditionSettings: the mask at position i is (sum of the first four
        /// salt chars + 7*i) mod 255.
        /// </summary>
        private static string DecodeString(string value, string salt)
        {
            char key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Invoked through the callback handed to the factory in Initialize. Each check is a
        /// separate if rather than else-if, so every message is compared with all four strings and
        /// a match does not stop the later checks. The strings are decoded again on every message.
        /// </summary>
        private void OnWebMessage(string message)
        {
            if (message == DecodeString("", "mX\u0082\u0094?h"))
            {
                OpenFirstPage();
            }
            if (message == DecodeString("öËÝÛÉ¶ä¤µæ", ""))
            {
                OpenSecondPage();
            }
            if (message == DecodeString("\u0001\u001B\u001Cëç", "³ô6\u008E\u00110|Î6"))
            {
                // Passes the result of one static call straight into another; no page is opened on
                // this branch.
                ______xxxxx__x____xxxxxx._xxx__xx___x____xx_xxx__(_x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._xx___x_x_xxx_xx__xxxxxx());
            }
            if (message == DecodeString("divider", "nQ¼îÜ"))
            {
                OpenThirdPage();
            }
        }

        /// <summary>
        /// Resolves an object by its type argument and calls it with a new instance built from a
        /// shared value. OpenSecondPage and OpenThirdPage follow the same pattern and differ only
        /// in the type argument.
        /// </summary>
        public void OpenFirstPage()
        {
            _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xx_x_x__x___x__x_x>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
        }

        /// <summary>
        /// Public, so it can be called directly as well as from OnWebMessage.
        /// </summary>
        public void OpenSecondPage()
        {
            _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._x_x____xxxxxx___x___xxx>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
        }

        public void OpenThirdPage()
        {
            _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_.__xx_____xx_xxx_xx_xxx>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
        }
    }
}
