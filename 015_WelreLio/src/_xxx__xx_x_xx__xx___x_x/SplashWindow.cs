/*
 * Shows a borderless, non-resizable splash window whose size comes from a background image, with
 * version, licensee, expiry, account and warning labels drawn over it. InitializeWindow sizes the
 * window, builds the canvases and calls BuildInfoLabels for a first layout. On Windows it also
 * runs a short timed rendering check with a tiny SkiaSharp widget. A background task looks up a
 * saved account and, if one matches, updates the licensee and account text on the application
 * thread and calls BuildInfoLabels again. DecodeString supplies the literal strings through a
 * per-string XOR key.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SkiaSharp;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    /// <summary>
    /// Closing goes through CloseSplash, which calls Dispose, either from outside or from a click
    /// on the background when the window was created with closeOnClick.
    /// </summary>
    public class SplashWindow : MenuPopup
    {
        private Image _backgroundImage;

        private Canvas _rootCanvas;

        /// <summary>
        /// Child canvas that paints the background image through DrawBackground and holds every
        /// label, button and spinner that BuildInfoLabels adds.
        /// </summary>
        private _x___xxxxx_xxxxxxxxxxx_ _drawingCanvas;

        /// <summary>
        /// Licensee and account text start as the constructor arguments and are replaced by the
        /// saved-account task before BuildInfoLabels runs again.
        /// </summary>
        private string _licenseeText;

        private string _accountText;

        private string _progressText;

        private readonly bool _showProgress;

        private readonly bool _closeOnClick;

        /// <summary>
        /// Layout factor for the whole window: 1, or 0.8 when the image would not fit the primary
        /// screen; it is set before any size or label position is computed.
        /// </summary>
        private double _scale;

        private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Logger =
            WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(
                DecodeString("ÕàêÔïÅÂÜ\u0097\u0084¢½¾¨\u008C\u009Aß¹bh{aXJK]WX", "A¤\u0089\u00127Q"));

        private Widget _skiaTestWidget;

        private WelreLio.____x_x_xxx___x_x__xx___.ISkiaTestView _skiaTestView;

        /// <summary>
        /// Side length of the test widget, which sits one unit in from the bottom-right corner so
        /// it stays inside the window.
        /// </summary>
        private const int SkiaTestSize = 4;

        private int TextLeft
        {
            // Left edge for the licensee, warning, account, progress and purchase rows, scaled
            // like every other position.
            get { return (int) (_xx_xx__xxxxx_xx__x___x_.___xx___xxxx_xx_xxx_x__*_scale); }
        }

        private int LineHeight
        {
            // Vertical step between rows, truncated to int: 18 at scale 1, and 14 at scale 0.8
            // (14.4 truncated).
            get { return (int) (18d*_scale); }
        }

        private double ImageScale
        {
            // The image is always drawn at half of _scale, so at scale 1 a 1000x600 image gives a
            // 500x300 window.
            get { return _scale*0.5; }
        }

        public SplashWindow(string licenseeText, string accountText,
            bool showProgress, string progressText, bool closeOnClick) : base(
            __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx?.Content)
        {
            _licenseeText = licenseeText;
            _accountText = accountText;
            _showProgress = showProgress;
            _progressText = progressText;
            _closeOnClick = closeOnClick;
            // Every field must be assigned before this call, because InitializeWindow builds the
            // labels from them straight away.
            InitializeWindow();
        }

        public void CloseSplash()
        {
            Dispose();
        }

        public override bool ___xx_xxx_xx_x_x__xxx_x { get { return true; } }

        private void DrawBackground(Context context, Rectangle dirtyRect,
            Rectangle bounds)
        {
            // Draws the whole image from the origin at ImageScale and ignores the dirty rectangle;
            // the canvas covers exactly Width by Height, so the image fills it.
            context.DrawImage(_backgroundImage, 0, 0, _backgroundImage.Width*ImageScale,
                _backgroundImage.Height*ImageScale);
        }

        private void InitializeWindow()
        {
            ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.___xxxx_xx_x_xxx______x(this);
            ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x_x_xxx__xxx__xx__xx__x(this);
            this.ShowInTaskbar = false;
            this.Decorated = false;
            this.Resizable = false;

            _backgroundImage =
                ___xx__xx__xx___xxx_x_x.__x__________xxxxx_x_xxx.__x_x_x_x_x_xxx_xxx__x__(
                    _xx_xx__xxxxx_xx__x___x_.___xx__xx_xxx_x_x_xx_(DecodeString("ïª¬\u0092¥¿\u008C\u0082Ý¾gz{cqU\u0002zW /*%s%\t\u001D\u000Cô©þûû", "D\u0017O\u0011þ·Dý×í¸\u0019Ï!")));
            // Size check: at scale 1 an image 1600 high is drawn 800 high; on a screen 768 high
            // the limit is 708, so the scale drops to 0.8 and the window becomes 640 high. The
            // check runs only once, so 0.8 is used even if the result still does not fit.
            _scale = 1;
            if (_backgroundImage.Height * ImageScale > (Desktop.PrimaryScreen.Bounds.Height - 60))
            {
                _scale = 0.8;
            }

            // Width and Height must be set before the canvases are placed, because the drawing
            // canvas and the test widget are positioned from them.
            Width = _backgroundImage.Width*ImageScale;
            Height = _backgroundImage.Height*ImageScale;
            Padding = 0;

            _rootCanvas = new Canvas();
            Content = _rootCanvas;

            _drawingCanvas = new _x___xxxxx_xxxxxxxxxxx_(DrawBackground);
            _rootCanvas.AddChild(_drawingCanvas, new Rectangle(0, 0, Width, Height));

            // Released mouse buttons on the background close the splash only when the constructor
            // asked for it; otherwise clicks are ignored.
            _drawingCanvas.ButtonReleased += (sender, args) =>
            {
                if (_closeOnClick)
                {
                    CloseSplash();
                }
            };

            // First layout uses the constructor text; the background task may replace it later.
            BuildInfoLabels();
            if (WelreLio.Common.ClientInfo.IsWindows)
            {
                _skiaTestWidget =
                    ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx_xx__x__xx_x__xx_xxx(this, out _skiaTestView);
                // Test widget goes in the bottom-right corner: at a width of 500 its left edge is
                // 500 - 4 - 1 = 495.
                _rootCanvas.AddChild(_skiaTestWidget, new Rectangle(Width - SkiaTestSize - 1,
                    Height - SkiaTestSize - 1, SkiaTestSize, SkiaTestSize));
                _skiaTestView._x_xx___xx___xxx__x__x_(new SKColor(0, 0, 0));
                // The timer callback runs every 100 ms and keeps running while it returns true.
                // Ticks 0 and 1 paint the test view red and count up; tick 2 evaluates the result
                // and returns false, which stops the timer.
                int tickCount = 0;
                Application.TimeoutInvoke(100, () =>
                {
                    if (tickCount == 2)
                    {
                        // Widget check fails: the error is logged and the timer stops without
                        // reading the test view or removing the widget.
                        if (!_xx_xxx__x___x_x_____x.___xx_x__xxx___x_xx__x__(_skiaTestWidget))
                        {
                            Logger.__x_xxxx__xxx___x__x____(
                                WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                                    DecodeString("¡\u008F\u009C\u0090ao2mO\u0007MZQ3&4,:F\u001E\u001F\u0012ã©ñù÷ÈÍÇÓ®¦ï¢¸\u0097\u009FÜ", "½çXéY_\u009Föâ")), 111);
                            return false;
                        }

                        // The result is read before the widget is removed and disposed, because
                        // the view belongs to that widget.
                        var skiaWorks = _skiaTestView._xx_xxx___x_xxxx_xx();
                        _rootCanvas.RemoveChild(_skiaTestWidget);
                        _skiaTestWidget.Dispose();

                        if (skiaWorks)
                        {
                            Logger._xxx__x__x____xxx__x__(
                                WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                                    DecodeString("", "hNCFm\u0082\u009B")), 120);
                        }
                        else
                        {
                            Logger._x_______x_xx__x_xxx____(
                                WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                                    DecodeString("ï¨£°ø¾\u0088\u0084\u0099\u009Awc~v?@L]W'-~w\u0019\u0017\r\u0003\u0012èëü¶ùÖÂÄÜ²ç§¦ü\u008D\u0085\u0085Øwh|~uMM\u0011YQ\"m<:\u0010\r\u0007\u0016\u000Cà¬áÿÏÌÊÄÔª¬òª\u0088\u0088\u009B\u0099\u0098$iw9DN]T^//5v", "±\u008C¶ÇÖºÖ")), 122);
                        }

                        // The result is passed on only when this flag is false; either way the
                        // timer ends.
                        if (!___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxx_x_x___x__x_xx_xx_x_)
                        {
                            __xx_xx__xx_x_x___x_xx_x._xx_xxx___xxx_xx_x_xx_xx(skiaWorks);
                        }

                        return false;
                    }

                    _skiaTestView._x_xx___xx___xxx__x__x_(new SKColor(255, 0, 0));
                    tickCount++;
                    return true;
                });
            }

            // Account lookup runs off the UI thread so the splash can show without waiting.
            Task.Run(() =>
            {
                try
                {
                    // SingleOrDefault throws if more than one saved account matches; the catch
                    // below logs that case like any other failure.
                    var savedAccount =
                        ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._x_xx_xxxxx_x__x_x_x?
                        .SingleOrDefault(account =>
                            account._x_x__x_xxxxxx_x__xxx_xx ==
                            ___xx__xx__xx___xxx_x_x._xx_xxxxx__x_x__x_xxx_x && account._xx_x__x_xxx_xxxxxxx__x);
                    if (savedAccount != null)
                    {
                        ___xx__xx__xx___xxx_x_x._xx_x__x__xxx_xx___x__xx(savedAccount, false);
                        // Label fields and BuildInfoLabels change widgets, so this work is sent to
                        // the application thread.
                        Application.ExecuteOnApplicationThread(() =>
                        {
                            _licenseeText = ___xx__xx__xx___xxx_x_x._xx_x___x_xx____xxxxxx;
                            _accountText = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___xx_xx_xxx_x_xxxxxxxx;
                            BuildInfoLabels();
                        }, true);
                    }
                }
                catch (Exception ex)
                {
                    Logger._x_______x_xx__x_xxx____(
                        WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                            DecodeString("ÁóñüÐÓÇÚÒã©¹½¼\u008D\u0084\u009A\u009C#l~j?S]SI#-5m~", "ì\u0089Ú3-r?") + ex), 150);
                }
            });
        }

        /// <summary>
        /// Lays out all overlay widgets from the current fields and the scale, working down the
        /// window with a running top coordinate. It runs at startup and again after a saved account
        /// is applied.
        /// </summary>
        private void BuildInfoLabels()
        {
            _xx_xxx__x___x_x_____x.__xx_x_x____x_xx_x_x__(_drawingCanvas);
            var textColor = new Color(1f, 1f, 1f, 0.7);

            var productName = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0,
                false);
            var top = (int) (_xx_xx__xxxxx_xx__x___x_._xxxxxxx___x_xxx___x___x*_scale);
            var left = (int) (_xx_xx__xxxxx_xx__x___x_._xx__xx_xxxxxxx_xxx_xxx*_scale);

            var versionLabel = new _x_xx__xx_x__xxx_xx_x_x(_xx_xx__xxxxx_xx__x___x_.___xx___x___x_xx__xxx_ +
                                                         Assembly.GetEntryAssembly().GetName().Version?.ToString())
            {
                TextColor = textColor
            };
            versionLabel.Font = versionLabel.Font.WithSize(_xx_xx__xxxxx_xx__x___x_.__xxx___x__x_x_xx_x__xx_*_scale);
            _drawingCanvas.AddChild(versionLabel, left, top);
            // The next row starts one font height plus 4 below the version label, both scaled.
            top += (int) (_xx_xx__xxxxx_xx__x___x_.__xxx___x__x_x_xx_x__xx_ *_scale +
                                 4*_scale);

            var fontSize = _xx_xx__xxxxx_xx__x___x_._x__xx____x__x_xx_xxx*_scale;

            if (___xx__xx__xx___xxx_x_x._x_x_xxxx_x_xxxx__x__xx != -1)
            {
                var expiryLabel = new _x_xx__xx_x__xxx_xx_x_x(productName + DecodeString("\u0008\r", "Ý\u0093õ¾¤ó\t-%î-Òþ") +
                    string.Format(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "-OãyÞ\u0007"), 0, false),
                        WelreLio.___xx_xxx_________xx_x__.Localization.FormatShortDate(
                            ___xx__xx__xx___xxx_x_x.__xx______x_xx______xx__, true, true, false, false)))
                {
                    TextColor = textColor
                };
                expiryLabel.Font = expiryLabel.Font.WithSize(fontSize);
                expiryLabel.WidthRequest = expiryLabel.MinWidth = 250d;
                _drawingCanvas.AddChild(expiryLabel, left, top);
            }

            // Licensee block starts at its own fixed offset, not below the expiry row. When
            // account text will be shown and this flag is set, the block moves up one LineHeight
            // to make room for the extra row.
            top = (int) (_xx_xx__xxxxx_xx__x___x_._xxxx__xx___xxx___xxx__x*_scale);
            var hasAccountText = !string.IsNullOrEmpty(_accountText);
            if (hasAccountText && _xx_xx__xxxxx_xx__x___x_.___x_xxx_x_x__xx_x_xxxxx)
            {
                top -= LineHeight;
            }

            var licenseeLabel = new _x_xx__xx_x__xxx_xx_x_x(_licenseeText)
            {
                TextColor = textColor
            };
            licenseeLabel.Font = licenseeLabel.Font.WithSize(fontSize);
            _drawingCanvas.AddChild(licenseeLabel, TextLeft, top);
            top += LineHeight;

            // daysLeft becomes the smaller of the two counters, and -1 means no value. For
            // counters 45 and 10 it is 10; for -1 and 20 it is 20; if both are -1 it stays -1 and
            // no warning is shown.
            var daysLeft = -1;
            if (___xx__xx__xx___xxx_x_x._x_x_xxxx_x_xxxx__x__xx != -1)
            {
                daysLeft = ___xx__xx__xx___xxx_x_x._x_x_xxxx_x_xxxx__x__xx;
            }

            if (___xx__xx__xx___xxx_x_x._____xxx_x_____x_x__xx != -1)
            {
                if (___xx__xx__xx___xxx_x_x._____xxx_x_____x_x__xx < daysLeft || daysLeft == -1)
                {
                    daysLeft = ___xx__xx__xx___xxx_x_x._____xxx_x_____x_x__xx;
                }
            }

            // A warning shows only when fewer than 30 days remain.
            if (daysLeft != -1 && daysLeft < 30)
            {
                string subject;
                // Subject depends on which counter won: the second counter (this also covers a
                // tie) gets a text chosen by the Trial check, and otherwise the product name is
                // used.
                if (daysLeft == ___xx__xx__xx___xxx_x_x._____xxx_x_____x_x__xx)
                {
                    if (___xx__xx__xx___xxx_x_x._x__x__xxx__x_xx__x_x___ ==
                        WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x.Trial)
                    {
                        subject = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false);
                    }
                    else
                    {
                        subject = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            DecodeString("aERV./a\u0017?\u000B\u001E\u0006WÌîíðòÐÏ", "gY\u001BIè(\u0004"), 0, false);
                    }
                }
                else
                {
                    subject = productName;
                }

                // Exactly one day uses its own text; any other count is put into a format string.
                var warningText = daysLeft == 1
                    ? WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        DecodeString("øª«½·¸È¬\u0096\u0094v~?]gVDF^1\0>\u00180\0(\u0012\u0003", ""), 0, false)
                    : string.Format(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false),
                        daysLeft);
                warningText = subject + DecodeString("\u0010", "rÇV\u009FVø") + warningText;
                // When this flag is set, the countdown text is replaced by the product name plus a
                // fixed localized message.
                if (___xx__xx__xx___xxx_x_x._xxx______x_x_xxx_____x_)
                {
                    warningText = productName + DecodeString("!", "´\u0011³\u0087X-ïÈ") +
                                  WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                      DecodeString("", "Ú\u008EÅÉ¥À\u0098Ô\u0087MëYCÊ\næ\u000C"), 0, false);
                }

                var warningLabel = new _x_xx__xx_x__xxx_xx_x_x(warningText)
                {
                    TextColor = __x_____x_x_xxx__x_x_x_.__x____x_xxxx_xx_xxxx_x
                };
                warningLabel.Font = warningLabel.Font.WithWeight(FontWeight.Bold).WithSize(fontSize);
                // This size test reads the first counter directly, not daysLeft.
                if (___xx__xx__xx___xxx_x_x._x_x_xxxx_x_xxxx__x__xx < 8)
                {
                    warningLabel.Font = warningLabel.Font.WithSize(15d*_scale);
                }

                warningLabel.WidthRequest = warningLabel.MinWidth = 250d*_scale;
                _drawingCanvas.AddChild(warningLabel, TextLeft, top);
                top += LineHeight;
            }

            if (hasAccountText)
            {
                var accountLabel = new _x_xx__xx_x__xxx_xx_x_x(_accountText)
                {
                    TextColor = textColor
                };
                accountLabel.Font = accountLabel.Font.WithSize(fontSize);
                _drawingCanvas.AddChild(accountLabel, TextLeft, top);
                top += LineHeight;
            }

            // With progress turned on, the spinner and its label take the place of the purchase
            // button, so the method returns early.
            if (_showProgress)
            {
                top += (int) (15d*_scale);
                var spinner = new ___x____xx_xxxx_x__xx_x_
                {
                    _xx__xxxx_xxxx_xx_xx_x = _xx_xx__xxxxx_xx__x___x_._______x_xx_______x_xxx
                };
                var progressLabel = new _x_xx__xx_x__xxx_xx_x_x(_progressText)
                {
                    TextColor = textColor
                };
                progressLabel.Font = progressLabel.Font.WithSize(fontSize);
                // Two placements: a fixed scaled position with the label 25 scaled units below the
                // spinner, or inline on the current row with the label 5 units right of the
                // spinner's width and 2 units lower.
                if (_xx_xx__xxxxx_xx__x___x_.___x_xxxx__x____x_x___)
                {
                    var progressLeft = (int) (_xx_xx__xxxxx_xx__x___x_.__x_x_xx__x_xxxxxx__x*_scale);
                    var progressTop = (int) (_xx_xx__xxxxx_xx__x___x_.__x_xx__xx__xx___x_x___*_scale);
                    _drawingCanvas.AddChild(spinner, progressLeft, progressTop);
                    _drawingCanvas.AddChild(progressLabel, progressLeft, progressTop + (int) (25d*_scale));
                }
                else
                {
                    _drawingCanvas.AddChild(spinner, TextLeft, top);
                    _drawingCanvas.AddChild(progressLabel, TextLeft + spinner.Bounds.Width + 5d, top + 2);
                }

                return;
            }

            // && binds tighter than ||, so this reads as (Trial and first flag false) or second
            // flag false; a false second flag alone is enough to show the button.
            if (___xx__xx__xx___xxx_x_x._x__x__xxx__x_xx__x_x___ ==
                WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x.Trial &&
                !___xx__xx__xx___xxx_x_x.____x_x_xx__xxx___xxx_x || !___xx__xx__xx___xxx_x_x._xxxx_x______x__x__x_x_x)
            {
                var purchaseButton = new _xx_xx__xxx__xxx_xx__x_(
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        DecodeString("", "{YªÕò¸(Ï\u0095Feî\u008DÇ"), 0, false),
                    _x_x__x___x__xxx_xxx_xxx._x___xx_x_x_xxxx__xxxx__, _x_x__x___x__xxx_xxx_xxx.___xxxx__xxxxxxxxx_xx);
                var buttonWidth = 140d*_scale;
                var buttonHeight = 24d*_scale;
                // Button is 140 by 24 at scale 1 and sits 5 scaled units below the last row.
                _drawingCanvas.AddChild(purchaseButton,
                    new Rectangle(TextLeft, top + (int) (5d*_scale), buttonWidth, buttonHeight));
                purchaseButton.Clicked += (sender, args) =>
                {
                    _x_x__x___x__xxx_xxx_xxx._xx_x_x_x_x_xx_____xxx__();
                };
            }
        }

        /// <summary>
        /// XOR with a position-dependent key. The seed is the sum of the first four key characters
        /// cast to char; character i is XORed with (seed + 7i) mod 255. For a seed of 300, position
        /// 2 uses (300 + 14) % 255 = 59. Because XOR undoes itself, applying the same key twice
        /// gives back the input. Key characters after the fourth are not used.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i*7)%255);
            }

            return new string(chars);
        }
    }
}
