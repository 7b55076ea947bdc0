/*
 * Provides custom Xwt desktop widgets: a toolbar separator, an HTML web view wrapper, a round
 * touch button and a square spacer. The web view wrapper loads header and footer text from
 * embedded resources once, shared by all instances. Each instance splices caller content between
 * them and stores the page under a numeric identifier in a static registry. StaticGetHtmlContent
 * later serves that page by identifier. Messages coming back from the view go to OnData, or else
 * open a URL or are sent back to the view. Dispose drops the registry entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using WelreLio.Logic.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public class Separator : ToolbarItem
    {
        public Separator() : base(Kind.Separator,
                            ToolbarIcons.None, null, null, null, false)
        {
            // The base constructor sets the item up as a separator; clearing the label and then
            // setting kind to Horizontal replaces what it chose.
            Label = "";
            kind = Kind.Horizontal;
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            DrawBackground(ctx);
            ctx.SetColor(LineColor);
            ctx.SetLineWidth(0.5);
            // The line runs across the middle of the dirty rectangle, so with Top 10 and Height 20
            // it is drawn at y 20.
            ctx.MoveTo(dirtyRect.Left,  dirtyRect.Top + dirtyRect.Height / 2);
            ctx.LineTo(dirtyRect.Right, dirtyRect.Top + dirtyRect.Height / 2);
            ctx.Stroke();
        }
    }
    public class WrapperContentWebView : IDisposable
    {

        private static string _htmlHeader;
        private static string _htmlFooter;

        private readonly int _identifier;
        private string _htmlContent;
        private IAttachmentWebView _webView;

        private static readonly ILogger _logger = LogManager.GetLogger(Decode("", "\u0091»âg-6pì8"));

        public WrapperContentWebView()
        {
            // Header and footer are static and loaded together, so only the first instance reads
            // the resources and later instances reuse the text.
            if (_htmlHeader == null)
            {
                Assembly assembly = Assembly.GetAssembly(typeof(WrapperContentWebView));
                using (var stream = assembly.GetManifestResourceStream(Decode("completion.js", "")))
                {
                    using (var reader = new StreamReader(stream))
                    {
                        _htmlHeader = reader.ReadToEnd();
                    }
                }

                using (var stream = assembly.GetManifestResourceStream(Decode("¨lnPkAN@\u001Bx&9:,0\u0016C'\u0012ïùüòÉÀÎäÈ\u00A0¸¿³¯·\u009E\u0094\u009Fhp!beP", "")))
                {
                    using (var reader = new StreamReader(stream))
                    {
                        _htmlFooter = reader.ReadToEnd();
                    }
                }
            }

            // OnMessage is passed as the callback, so every message from the view is routed
            // through it.
            var attachmentWebView = AttachmentWebViewFactory.Create(WebViewKind.Html, new Action<string>(OnMessage));
            _webView = attachmentWebView;
            Widget = Toolkit.CurrentEngine.WrapWidget(attachmentWebView, NativeWidgetSizing.External, true);

            // The post-increment gives the first instance 0 and the next 1. Identifiers are not
            // reused after Dispose, so the Add below does not meet an existing key.
            _identifier = _identifierGenerator;
            _identifierGenerator++;

            _staticInstances.Add(_identifier, this);
        }

        public Action<string> OnData { get; set; }
        public bool AutomaticOpenInNewWindowWhenClickingOnLink { get; set; } = true;
        public Widget Widget { get; private set; }


        /// <summary>
        /// OnData, when set, takes the message. Otherwise it is opened as a URL or written back to
        /// the view, depending on AutomaticOpenInNewWindowWhenClickingOnLink.
        /// </summary>
        private void OnMessage(string message)
        {
            if (OnData != null)
            {
                OnData(message);
            }
            else
            {
                if (AutomaticOpenInNewWindowWhenClickingOnLink)
                {
                    UiHelper.OpenUrl(message, true);
                }
                else
                {
                    _webView.MessageToWebView = message;
                }
            }
        }

        public void SetHtmlContentAndUrlEncoded(string htmlContent, int viewWidth, int viewHeight, int windowWidth, bool isDark)
        {
            // Each Replace swaps a placeholder in the header for a layout size, the dark or light
            // background colour chosen by isDark, or the accent colour.
            var html = _htmlHeader
                .Replace(Decode("D+,&<\u000B\u0007\r", "\u0002bcwi\u008Fóý"), viewHeight.ToString())
                .Replace(Decode("ˆ\x90\x91\x89", " :ô Æ¹õ\u009F"), windowWidth.ToString())
                .Replace(Decode("Ç¡«²³¸\u0094\u0082\u0081\u0095gI~tpTP", "iÌÜ©W"), isDark ? ThemeColors.DarkBackground.ToHexString(false) : ThemeColors.LightBackground.ToHexString(false))
                .Replace(Decode("ZK@ZR66", ""), ThemeColors.Accent.ToHexString(false))
                .Replace(Decode("^*‡Y", ""), viewWidth.ToString());

            // The whole page is kept in _htmlContent so StaticGetHtmlContent can hand it out
            // later.
            _htmlContent = html
                    + htmlContent
                    + _htmlFooter;

            // The message sent to the view is built from two decoded strings, this instance's
            // identifier (the key StaticGetHtmlContent looks up) and the page's hash code.
            _webView.MessageToWebView =
                        Decode("¿³\u0090\u008E\u0080\u0097`d592@R\\X-.-z", "-²!Õw7¨5") + string.Format("{0}", _identifier) +

                        Decode("'", "£\u0002Æ\u009BLO$½Ø")               + string.Format("{0}", _htmlContent.GetHashCode())
                ;
        }


        public void Dispose()
        {
            // Only the registry entry is removed, after which StaticGetHtmlContent no longer finds
            // this identifier.
            _staticInstances.Remove(_identifier);
        }


        private static readonly Dictionary<int, WrapperContentWebView> _staticInstances = new Dictionary<int, WrapperContentWebView>();
        private static int _identifierGenerator = 0;




        public static Stream StaticGetHtmlContent(int identifier)
        {
            if (!_staticInstances.ContainsKey(identifier))
            {
                // The log line includes the current value of the identifier counter next to the
                // requested identifier.
                _logger.Write(LogFormatter.Format(Decode("\"\u000C\rãìù»", "âàr;?¸lÚK\u0099§´") + string.Format("{0}", identifier) + Decode("#d~l?G[UR.(2;;KL>\u001Bø¨ç÷ëÁ\u008BÐÜ¥©î±µ\u0090\u009A\u009D\u0097sbj;<`EDVK#?n{", "Üï\u008F¦ãl") + string.Format("{0}", _identifierGenerator) + Decode("r", "9Eøäõ6"), Array.Empty<object>()), 90);
                // An unknown identifier still yields a stream: one byte with value zero.
                return new MemoryStream(new byte[1]);
            }

            // The stored page is returned as UTF-8 bytes in a new stream on each call.
            return new MemoryStream(Encoding.UTF8.GetBytes(_staticInstances[identifier]._htmlContent));
        }
        public static string GetUrl(int identifier) {
            // The result is a decoded constant and does not depend on identifier.
            return Decode("°‘³³±Ï¼®ĞüÄ®", "àÉÉÏü");
        }

        /// <summary>
        /// Each character is XORed with (sum + i * 7) % 255, where sum is the total of the first
        /// four key characters, because % binds tighter than ^. With a sum of 400, index 2 uses
        /// (400 + 14) % 255 = 159.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char sum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] ac = text.ToCharArray();
            for (int i = 0; i < ac.Length; i++)
                ac[i] = (char)(ac[i] ^ (sum + i * 7) % 255);

            return new string(ac);
        }
    }

    public class TouchButton : Canvas
    {
        private Color _color;
        private bool _outline = false;

        protected double _radius;
        protected double _centerX;
        protected double _centerY;

        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                QueueDraw();
            }
        }

        public bool Outline
        {
            get { return _outline; }
            set
            {
                // Setting the current value again does nothing. A real change also resets the
                // colour to white.
                if (_outline == value) return;
                _outline = value;
                _color = Colors.White;
                QueueDraw();
            }
        }

        public TouchButton(Color color, double w, double x, double y)
        {
            Color = color;

            _radius = w;
            _centerX = x;
            _centerY = y;
        }

        protected virtual void DrawButton(Context ctx, Rectangle dirtyRect)
        {
            // The circle is filled first, and a ring in a LightDark colour derived from the fill
            // is stroked 0.5 inside the edge.
            ctx.Arc(_centerX, _centerY, _radius, 0, 360);
            ctx.SetColor(_color);
            ctx.Fill();

            var outline = UiHelper.LightDark(_color);

            ctx.Arc(_centerX, _centerY, _radius - 0.5, 0, 360);
            ctx.SetColor(outline);
            ctx.Stroke();

            if (_outline)
            {
                // s is half the size of the cross, so each diagonal runs from centre minus 2.5 to
                // centre plus 2.5, giving a 5 by 5 black X.
                var s = 2.5;
                ctx.MoveTo(new Point(_centerX - s, _centerY - s));
                ctx.LineTo(_centerX + s, _centerY + s);
                ctx.SetColor(Colors.Black);
                ctx.Stroke();

                ctx.MoveTo(new Point(_centerX + s, _centerY - s));
                ctx.LineTo(_centerX - s, _centerY + s);
                ctx.SetColor(Colors.Black);
                ctx.Stroke();
            }
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            DrawButton(ctx, dirtyRect);
        }
    }

    public class TouchSeparator : Canvas
    {
        public TouchSeparator(double width)
        {
            // The same value is used for width and height, so the spacer is square.
            WidthRequest = HeightRequest = width;
        }
    }

}
