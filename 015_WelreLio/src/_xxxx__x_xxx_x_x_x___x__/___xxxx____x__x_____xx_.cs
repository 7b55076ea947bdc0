/*
 * Shows a borderless, fixed-size window whose size comes from a background image, and draws that
 * image with text labels, an optional loading indicator and an optional action button on top. The
 * constructor stores the texts and flags, then InitializeComponent picks a scale, builds a root
 * canvas with a drawing canvas the size of the window, and calls BuildContent to lay out the
 * labels from top to bottom. On Windows a tiny test widget is polled by a timer and then removed.
 * A worker task looks up a signed-in entry for the active user and, if one is found, replaces the
 * licensee texts and calls BuildContent again on the application thread. A click closes the window
 * through Dispose only when closeOnClick was passed.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxxx___x___x___xxx___x__;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class ___xxxx____x__x_____xx_ : _x_____xxx__x_x__xxx_xx_
    {
        /// <summary>
        /// Its size, times ImageScale, sets both the window size and the area the background is
        /// drawn into.
        /// </summary>
        private Xwt.Drawing.Image _backgroundImage;
        private Canvas _rootCanvas;
        private const int SkiaTestSize = 4;
        private readonly bool _showLoadingIndicator;
        /// <summary>
        /// Hosts every label and control added by BuildContent, and raises the click that may close
        /// the window.
        /// </summary>
        private _x____xxxx_____xxx_xxxxx _drawingCanvas;
        private readonly bool _closeOnClick;

        /// <summary>
        /// Scaled and truncated to whole pixels, like the other layout values.
        /// </summary>
        private int LeftMargin => (int) (__xx__x__________x__xx_x.___xxx_xxxxx____xx___xxx*_scale);
        /// <summary>
        /// 18 pixels at scale 1; at scale 0.8 it is 14.4, truncated to 14.
        /// </summary>
        private int LineHeight => (int) (18*_scale);

        /// <summary>
        /// Either 1 or 0.8, fixed once in InitializeComponent before any layout runs.
        /// </summary>
        private double _scale;
        /// <summary>
        /// Created only on Windows and removed after the timer check.
        /// </summary>
        private Widget _skiaTestWidget;

        /// <summary>
        /// Replaced by the worker task, followed by a BuildContent call.
        /// </summary>
        private string _licenseeText;
        private string _licenseDetails;
        private string _statusText;
        private WelreLio._xx_x___xx___xxx______x_.ISkiaTestView _skiaTestView;
        /// <summary>
        /// The image is drawn at half size: an 800x600 image gives a 400x300 window at scale 1, or
        /// 320x240 at scale 0.8.
        /// </summary>
        private double ImageScale => _scale * 0.5d;

        /// <summary>
        /// The base receives the current main window's content, or null when there is no current
        /// main window; fields are set before InitializeComponent because BuildContent reads them.
        /// </summary>
        public ___xxxx____x__x_____xx_(string licenseeText, string licenseDetails, bool showLoadingIndicator, string statusText, bool closeOnClick) : base(DesktopMainWindow.Current?.Content)
        {
            _licenseeText = licenseeText;
            _licenseDetails = licenseDetails;
            _showLoadingIndicator = showLoadingIndicator;
            _statusText = statusText;
            _closeOnClick = closeOnClick;

            InitializeComponent();
        }

        /// <summary>
        /// Closing is done by disposing the window; the click handler calls this.
        /// </summary>
        public void _xxx__xx___xx__x__xxxx_()
        {
            Dispose();
        }

        public override bool ___xxxx_xxxxx___xxx__x_x => true;


        private void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            // The whole image is drawn at the origin at full opacity, whatever the dirty
            // rectangle.
            context.DrawImage(_backgroundImage, 0, 0, _backgroundImage.Width*ImageScale, _backgroundImage.Height*ImageScale, 1);
        }

        /// <summary>
        /// Scale drops to 0.8 when the half-size image would be taller than the primary screen
        /// minus 60 pixels, and the window size is set only after that. On Windows a 4x4 black
        /// widget sits one pixel in from the bottom-right corner; a 100 ms timer paints it red on
        /// ticks one and two and checks it on tick three, logging the result and, unless a setting
        /// is on, passing it on. Returning false stops the timer. In the worker task,
        /// SingleOrDefault throws if more than one entry matches, and that exception is caught and
        /// logged.
        /// </summary>
        private void InitializeComponent()
        {
            _x_xx__xx__x_xxx___x_xx_.Platform._xxxxx_xx_xx___xx__x__x_(this);
            _x_xx__xx__x_xxx___x_xx_.Platform._x_xx_____xx____xxxxxxxx(this);
            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;
            _backgroundImage = _x_xx__xx__x_xxx___x_xx_.Images._xx__xxx___x______x_xxxx(__xx__x__________x__xx_x._x_x____x_____xxx_xxxx__(Decode("ÕàêÔïÅÂÜ\u0097\u0084¢½¾¨\u008C\u009Aß±mfipo\rkSWJ2c$5\u0005", "\u0001}Ø*ÚËò")));
            _scale = 1;
            if (_backgroundImage.Height*ImageScale > Desktop.PrimaryScreen.Bounds.Height - 60)
            {
                _scale = 0.8;
            }

            Width = _backgroundImage.Width*ImageScale;
            Height = _backgroundImage.Height*ImageScale;
            Padding = 0;

            _rootCanvas = new Canvas();
            Content = _rootCanvas;
            _drawingCanvas = new _x____xxxx_____xxx_xxxxx(DrawBackground);
            _rootCanvas.AddChild(_drawingCanvas, new Rectangle(0, 0, Width, Height));

            _drawingCanvas.ButtonReleased += (sender, args) =>
            {
                if (_closeOnClick)
                {
                    _xxx__xx___xx__x__xxxx_();
                }
            };

            BuildContent();

            if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
            {
                _skiaTestWidget = _x_xx__xx__x_xxx___x_xx_.Platform._xxx_____x__xxxxx_x__xxx(this,
                    out _skiaTestView);
                _rootCanvas.AddChild(_skiaTestWidget,
                    new Rectangle(Width - 4 - 1, Height - 4 - 1, 4, 4));
                _skiaTestView._x__x_x_x____x_x__x_x__(new SkiaSharp.SKColor(0, 0, 0));
                var tickCount = 0;


                Application.TimeoutInvoke(100, () =>
                {
                    if (tickCount == 2)
                    {
                        if (!TitleBarLayoutHelper._x_xx_______x_xxxxxxx__x(_skiaTestWidget))
                        {
                            s_logger.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x
                                                                            .__x_xx_xx_xxx_x_xxxx_x_x(
                                                                                Decode("ÃíúöÄÌ\u008FÂÒä¨½´\u0090\u008B\u008B\u0081\u0099$xypA\u0007O[U.+%10\u0008M\0\u001Eñý¾",
                                                                                    "£.hK\u0096ßOu2y\u0084<ã")));
                            return false;
                        }

                        var testPassed = _skiaTestView._x____x__xxxx_x_x_____xx();
                        _rootCanvas.RemoveChild(_skiaTestWidget);
                        _skiaTestWidget.Dispose();
                        if (testPassed)
                        {
                            s_logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x
                                                                                .__x_xx_xx_xxx_x_xxxx_x_x(
                                                                                    Decode("è©\u00A0±÷¿\u008B\u0085\u009E\u009Bv`\u007Fy>VYPY$;<0(\u0008E",
                                                                                        ",L¸\u008A\u001Bb(¾Ã»A")));
                        }
                        else
                        {
                            s_logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x
                                                                               .__x_xx_xx_xxx_x_xxxx_x_x(
                                                                                   Decode("^\u007FrC\tQYW(-'3\u000E\u0006O\u0010\u001Cíç÷ý\u008E\u0087éÇÝ³¢¸»¬Æ\u0089\u0086\u0092uoc8vU\rZT6i'8,\u000E\u0005\u001D\u001D¡éáò½ÌÊÀÝ·¦¼°ü\u0091\u008F\u009F\u009Ceug{{\u0003YYWJ*)t9\u0007I\u0014\u001E\räîÿÿÅ\u0086",
                                                                                       "\u009DCò9n")));
                        }

                        if (!_x_xx__xx__x_xxx___x_xx_.Settings._____x_x__xx_xx_)
                        {
                            __x__xxxx_xxx__x_xxxx_x_._x_xx__x_x__x___xxx_x___(testPassed);
                        }

                        return false;
                    }

                    _skiaTestView._x__x_x_x____x_x__x_x__(new SkiaSharp.SKColor(255, 0, 0));
                    tickCount = tickCount + 1;
                    return true;
                });
            }

            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    var license = _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._x_x___x_xx___x__xxx__x?.SingleOrDefault(candidate 
                                                                                  => candidate.UserId ==
                                                                                     _x_xx__xx__x_xxx___x_xx_.ActiveUserId &&
                                                                                     candidate.IsSignedIn);
                    if (license != null)
                    {
                        _x_xx__xx__x_xxx___x_xx_._x_x__x_xx____xx_xxxxx(license, false);

                        Application.ExecuteOnApplicationThread(() =>
                        {
                            _licenseeText =
                                _x_xx__xx__x_xxx___x_xx_.__x_xx__xx__xx__x_xx_xx_;
                            _licenseDetails = _x_xx__xx__x_xxx___x_xx_.Settings
                                .__xx_x_x_xx__xx_x__xx_xx;
                            BuildContent();
                        }, true);
                    }
                }
                catch (Exception exception)
                {
                    s_logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x
                                                                       .__x_xx_xx_xxx_x_xxxx_x_x(
                                                                           Decode("hLX'9$>1\u000BL\u0010\u0012äëäÿóÃ\u008BÔÖ²ç»¥»\u0091\u008B\u0095\u009D:'", "")
                                                                           + exception));
                }
            });
        }

        private void BuildContent()
        {
            TitleBarLayoutHelper._x_xxxx_xx_x___xx_____x(_drawingCanvas);


            var textColor = new Xwt.Drawing.Color(1.0, 1.0, 1.0, 0.7);

            var trialText =
                WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                    Decode("", "è\u0019zç\u0086H"));

            // The version line sits at a fixed scaled position.
            var top = (int) (__xx__x__________x__xx_x._xxxxxxx__xx__x___xx_x_x*_scale);
            var versionLeft = (int) (__xx__x__________x__xx_x.____xxxx_xx_xxxx______x*_scale);

            var versionLabel =
                new ______x_x_xxx______x__x(__xx__x__________x__xx_x.____xx___xxx__x_x__x__x_ +
                          System.Reflection.Assembly.
                              GetEntryAssembly().GetName().Version?.ToString())
                    {TextColor = textColor};

            versionLabel.Font =
                versionLabel.Font.WithSize(
                    __xx__x__________x__xx_x.__xxxx__x____x__x_xxxx_*_scale);
            _drawingCanvas.AddChild(versionLabel, versionLeft, top);

            // Advances by the version font size plus 4 pixels, both scaled.
            top +=
                (int) ((__xx__x__________x__xx_x.__xxxx__x____x__x_xxxx_*_scale) +
                       4.0*
                       _scale);

            var fontSize =
                __xx__x__________x__xx_x._x____xxxxxx__x_x_____x*_scale;

            // A value of -1 means there is no expiry to show.
            if (_x_xx__xx__x_xxx___x_xx_.__xxxxx______x____x_xx_x != -1)
            {
                var expiryLabel = new ______x_x_xxx______x__x(trialText + Decode("\u009B\u009C", "UDã8hd¿ ") +
                                                             string.Format(
                                                                 WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                                                                     Decode("T~\u007FICT\u0014\0* #)J.\n\téõëæØÂÞÔ", "ùÊ¸\u0092zx\u0006")),
                                                                 WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x._xx_x_xxxxx_x_x___xx_x(
                                                                     _x_xx__xx__x_xxx___x_xx_.__x_xx_x_x__xxxxx_____xx, true, true, false, false)))
                    {TextColor = textColor};
                expiryLabel.Font = expiryLabel.Font.WithSize(fontSize);
                // Width request and minimum width are both fixed at 250 unscaled.
                expiryLabel.WidthRequest = expiryLabel.MinWidth = 250;
                _drawingCanvas.AddChild(expiryLabel, versionLeft, top);
                top += LineHeight;
            }

            // Resets to a fixed position, so the licensee block does not depend on how many lines
            // were placed above it.
            top = (int) (__xx__x__________x__xx_x.______xx__x_____x_x_x__*_scale);
            var hasLicenseDetails = !string.IsNullOrEmpty(_licenseDetails);
            // With details present and this flag set, the block starts one line higher to make
            // room for the extra line.
            if (hasLicenseDetails && __xx__x__________x__xx_x._x_xxxxx______x_xx___x_x)
            {
                top -= LineHeight;
            }

            var licenseeLabel = new ______x_x_xxx______x__x(_licenseeText) {TextColor = textColor};
            licenseeLabel.Font = licenseeLabel.Font.WithSize(fontSize);
            _drawingCanvas.AddChild(licenseeLabel, LeftMargin, top);
            top += LineHeight;

            // Takes the smaller of two day counters, where -1 means that counter is absent: 10 and
            // 5 give 5, -1 and 20 give 20, and both -1 leave -1.
            var daysLeft = -1;
            if (_x_xx__xx__x_xxx___x_xx_.__xxxxx______x____x_xx_x != -1)
            {
                daysLeft = _x_xx__xx__x_xxx___x_xx_.__xxxxx______x____x_xx_x;
            }

            if (_x_xx__xx__x_xxx___x_xx_._xx_x______x___x___xx_xx != -1)
            {
                if (_x_xx__xx__x_xxx___x_xx_._xx_x______x___x___xx_xx < daysLeft ||
                    daysLeft == -1)
                {
                    daysLeft = _x_xx__xx__x_xxx___x_xx_._xx_x______x___x___xx_xx;
                }
            }

            // The warning appears only for counts below 30, and never for -1.
            if (daysLeft != -1 && daysLeft < 30)
            {
                string prefix;

                // When the second counter supplied the value (including a tie such as 5 and 5),
                // the prefix depends on the Busy state; otherwise the trial text is used.
                if (daysLeft == _x_xx__xx__x_xxx___x_xx_._xx_x______x___x___xx_xx)
                {
                    if (_x_xx__xx__x_xxx___x_xx_._x__x___xx_____xxxx____ ==
                        WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx___x_x_x_xxxx__x.Busy)
                    {
                        prefix = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                            Decode("\u0008:;\r\u0007\u0008X<æäçí\u008E÷ÜÚè±£°´", ""));
                    }
                    else
                    {
                        prefix = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                            Decode("Õضª¹ÅÕ±øöåç", "$\u00ADÎUAë²D!1¹ÈÛm«"));
                    }
                }
                else
                {
                    prefix = trialText;
                }

                // Exactly 1 day uses its own text; any other count is formatted into a template.
                var daysText = daysLeft == 1
                    ? WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                        Decode("Ø¯", ".+Ã(¦"))
                    : string.Format(
                        WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                            Decode("", "/\u00A0å\u009D1¸ý9")), daysLeft);

                daysText = prefix + Decode("y", "Õ\u0018\u0010[©") + daysText;

                // When this flag is set, the whole warning is replaced by the trial text plus
                // another message.
                if (_x_xx__xx__x_xxx___x_xx_._x_xx_xx__x___x____x__x)
                {
                    daysText = trialText + Decode("ä", "mí\u0013VÎÈ") +
                               WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                                   Decode("", "1·ÀS\u0012eÑ¾ë®"));
                }


                var warningLabel = new ______x_x_xxx______x__x(daysText)
                {
                    TextColor = GuiColors.___x__xx_x_x___x_xx__x__
                };
                warningLabel.Font =
                    warningLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold).WithSize(fontSize);
                // This tests the first counter, not daysLeft, so a value of -1 also selects the
                // 15-pixel font.
                if (_x_xx__xx__x_xxx___x_xx_.__xxxxx______x____x_xx_x < 8)
                {
                    warningLabel.Font =
                        warningLabel.Font.WithSize(15*_scale);
                }

                warningLabel.WidthRequest = warningLabel.MinWidth =
                    250*_scale;
                _drawingCanvas.AddChild(warningLabel, LeftMargin, top);

                top += LineHeight;
            }

            if (hasLicenseDetails)
            {
                var detailsLabel = new ______x_x_xxx______x__x(_licenseDetails) {TextColor = textColor};
                detailsLabel.Font = detailsLabel.Font.WithSize(fontSize);
                _drawingCanvas.AddChild(detailsLabel, LeftMargin, top);
                top += LineHeight;
            }

            if (_showLoadingIndicator)
            {
                // Adds 15 scaled pixels of space above the indicator row.
                top += (int) (15*_scale);

                var loadingIndicator = new _xx_x_x_xx_xxx__x__x__x_()
                    {_x__xxxx_x_x__xxx_xx__x = __xx__x__________x__xx_x.__xxx___xxx_x_x_____xx_x};

                var statusLabel =
                    new ______x_x_xxx______x__x(_statusText) {TextColor = textColor};
                statusLabel.Font = statusLabel.Font.WithSize(fontSize);

                // Either fixed scaled coordinates, with the status label 25 scaled pixels below
                // the indicator, or inline on the current row.
                if (__xx__x__________x__xx_x.____xx_x___x______xxxx_)
                {
                    _drawingCanvas.AddChild(
                        loadingIndicator,
                        (int) (__xx__x__________x__xx_x.___xxxxxxxx_x_xx_x_x__x*_scale),
                        (int) (__xx__x__________x__xx_x._xx___x_x_xx__x_x___*_scale));

                    _drawingCanvas.AddChild(
                        statusLabel,
                        (int) (__xx__x__________x__xx_x.___xxxxxxxx_x_xx_x_x__x*_scale),
                        (int) (__xx__x__________x__xx_x._xx___x_x_xx__x_x___*_scale) +
                        (int) (25d*_scale));
                }
                else
                {
                    _drawingCanvas.AddChild(loadingIndicator, LeftMargin, top);

                    // The status label sits 5 pixels right of the indicator and 2 pixels lower.
                    _drawingCanvas.AddChild(statusLabel,
                        LeftMargin + loadingIndicator.Bounds.Width + 5,
                        top + 2);
                }


                top += LineHeight;
            }
            else if (_x_xx__xx__x_xxx___x_xx_._x__x___xx_____xxxx____ ==
                     WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx___x_x_x_xxxx__x.Busy &&
                     !_x_xx__xx__x_xxx___x_xx_._xx___x__x__xx__x__x___x ||
                     !_x_xx__xx__x_xxx___x_xx_._x_x____xxx_xxxx___x__)
            {
                // Reached only without the loading indicator, when the state is Busy and the first
                // flag is clear, or when the second flag is clear; && binds before ||.
                var actionButton = new ____xx______xxxxxx___x_x(
                    WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                        Decode("Éßì®v­®x½×¤¹¸È±¼¿¯º±§§É¿ßÒ­®®¯·³ê", "4Ô\rGûÔ0\u0081]\u0016")),
                    UndoNotice.______x___x_xx_____x___x,
                    UndoNotice.__xxxxxx____x_x_x_xx__);

                // 140x24 at scale 1, or 112x19.2 at scale 0.8, placed 5 scaled pixels below the
                // current row.
                var buttonWidth = 140*_scale;
                var buttonHeight = 24*_scale;
                _drawingCanvas.AddChild(actionButton,
                    new Rectangle(LeftMargin,
                        top + (int) (5d*_scale),
                        buttonWidth,
                        buttonHeight));

                actionButton.Clicked += (sender, args) =>
                {
                    UndoNotice.___xxxxx_xxxxxx_x__xxx__();
                };
            }
        }

        /// <summary>
        /// Reads the first four key characters, so any key shorter than four throws.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum of four characters is an int, and the cast keeps its low 16 bits.
            var seed = (char) (key[0] +
                                                key[1] + key[2] +
                                                key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // % binds before +, so each character is XORed with seed plus (i*7)%255: position
                // 1 adds 7, and position 37 adds 259%255, which is 4.
                chars[i] = (char) (chars[i] ^ (seed + (i*7))%255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Initialised through Decode when the class is first used, so the logger is ready before
        /// any instance logs.
        /// </summary>
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger s_logger =
            WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x
                .GetLogger(
                    Decode("¼ôÆ³»åôûY'c", "¸\u0086ÏU\u0099¡rý"));
    }
}
