/*
 * Shows an undecorated, fixed-size window with a half-scale background image and text laid over it
 * at absolute positions. The constructor stores the texts and options, then Initialize sizes the
 * window from the image, builds a full-size drawing canvas and calls FillContent to place the
 * version, day-count, primary, secondary and footer or purchase content. When a static flag is
 * set, a small test widget is sampled on a 100 ms timer and the result is logged. A background
 * task may find a matching item, replace the two texts and rerun FillContent on the application
 * thread. Many literal strings pass through Decode, a positional XOR routine.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.____xxxxxxx_x_xxx_xx.____x_x_x__xxx__xxx__x;
using WelreLio.______x__xxx_x__x__xx_x;
using WelreLio.______x__xxx_xxx_x__x_xx;
using WelreLio._______x____xxxxx_x_xxxx.__xx___x___xxxx_x__x__;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    /// <summary>
    /// About dialog.
    /// </summary>
    public class ____x__x_x__xxxxx__xxx_ : _xxx___x_x____x___xxx_
    {
        #region Private members

        /// <summary>
        /// Drawn by DrawBackground at ImageScale, so its pixel size sets the window size in
        /// Initialize.
        /// </summary>
        private Xwt.Drawing.Image _backgroundImage;

        private Xwt.Canvas _canvas;

        /// <summary>
        /// Covers the whole window and holds every label, so FillContent and the click handler both
        /// work through it.
        /// </summary>
        private __x___xx_xx____xxxxxxxx _drawingCanvas;

        private string _primaryText;

        private string _secondaryText;

        private string _footerText;

        private readonly bool _showFooter;

        private readonly bool _closeOnClick;

        /// <summary>
        /// Either 1 or 0.8; every position, font size and the window size are multiplied by it, so
        /// it must be set before any layout.
        /// </summary>
        private double _scale;

        private Widget _testWidget;

        private ISkiaTestView _testView;

        /// <summary>
        /// Doubles as the test widget's side length, the limit on timer ticks and part of the gap
        /// below the version label.
        /// </summary>
        private const int TestViewSize = 4;

        private int LeftMargin
        {
            get
            {
                // Truncates after scaling, e.g. a constant of 30 at scale 0.8 gives 24.
                return (int)((double)__xx_x__xx_x_xx_xxxx__xx.______x__xxx_xxx_x__x_xx * _scale);
            }
        }
        private int LineHeight
        {
            get
            {
                // At scale 0.8 this is 14.4, truncated to 14.
                return (int)(18.0 * _scale);
            }
        }

        private double ImageScale
        {
            get
            {
                // Half of _scale: 0.5 at full scale and 0.4 after shrinking.
                return _scale * 0.5;
            }
        }

        #endregion

        /// <summary>
        /// Creates an instance of the about dialog.
        /// </summary>
        public ____x__x_x__xxxxx__xxx_(string primaryText,
           string secondaryText,
           bool showFooter,
           string footerText,
           bool closeOnClick)
            : base(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__?.Content)
        {
            // The fields are assigned before Initialize because FillContent, which Initialize
            // calls, reads them.
            _primaryText = primaryText;
            _secondaryText = secondaryText;
            _showFooter = showFooter;
            _footerText = footerText;
            _closeOnClick = closeOnClick;
            Initialize();
        }

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        public void _x____xx_xx_x__xx__xxx_x()
        {
            Dispose();
        }

        /// <summary>
        /// Returns true for every instance, with no dependence on dialog state.
        /// </summary>
        public override bool _x_xx_______x____xxx_xxx
        {
            get
            {
                return true;
            }
        }

        #region Private methods

        /// <summary>
        /// Draws the background image to the canvas.
        /// </summary>
        /// <param name="context">Graphics context for drawing.</param>
        /// <param name="destination">Destination rectangle (where to draw).</param>
        /// <param name="source">Source rectangle (where to get source from).</param>
        private void DrawBackground(Xwt.Drawing.Context context, Xwt.Rectangle destination, Xwt.Rectangle source)
        {
            // Ignores destination and source and draws the whole image from the origin at
            // ImageScale, which matches the window size set in Initialize.
            context.DrawImage(_backgroundImage, 0, 0, _backgroundImage.Width * ImageScale, _backgroundImage.Height * ImageScale, 1);
        }

        private void Initialize()
        {
            ___x__x___xxx__xxxx_____.WindowManager._xxxx____xxx_x_xxx___x_x(this);
            ___x__x___xxx__xxxx_____.WindowManager._____xx___x_xx____xx_xxx(this);
            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;

            _backgroundImage = ___x__x___xxx__xxxx_____.Images.__x_____x___xx_xxxx___(__xx_x__xx_x_xx_xxxx__xx._x_x_xxxxx_x_x____xx_(Decode("'\u0012äÊý÷ôÊ\u0085öÜ³¬ºº¬Í£\u009C\u0099gb};]AEDL\u00116#3", "Yhûµ©\u009Aç\u0091")));

            _scale = 1;
            // Checked only once, so at most one step down. Example: image height 1200 gives 600 at
            // scale 1; on a 640-high screen 600 exceeds 580, so the scale becomes 0.8 and the
            // height 480.
            if (_backgroundImage.Height * ImageScale > Xwt.Desktop.PrimaryScreen.Bounds.Height - 60)
            {
                _scale = 0.8;
            }

            // Depends on _scale being final, so this must come after the screen-height check.
            Width = _backgroundImage.Width * ImageScale;
            Height = _backgroundImage.Height * ImageScale;
            Padding = 0;
            _canvas = new Canvas();

            Content = _canvas;

            _drawingCanvas = new __x___xx_xx____xxxxxxxx(DrawBackground);
            // Placed at the full window size so the labels and the background share one coordinate
            // space.
            _canvas.AddChild(_drawingCanvas, new Rectangle(0, 0, Width, Height));
            // Button release anywhere on the canvas disposes the dialog only when closeOnClick was
            // passed as true.
            _drawingCanvas.ButtonReleased += delegate
            {
                if (_closeOnClick)
                {
                    _x____xx_xx_x__xx__xxx_x();
                }
            };
            // Called before the test widget is added, so the widget stays on top in the
            // bottom-right corner.
            FillContent();
            if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______)
            {
                _testWidget = ___x__x___xxx__xxxx_____.WindowManager.__xxxx_xx__xxxxx_xxxxx__(this, out _testView);
                // Sits one unit inside the bottom-right corner, e.g. a 400-wide window places it
                // at x = 395.
                _canvas.AddChild(_testWidget, new Rectangle(Width - TestViewSize - 1, Height - TestViewSize - 1, TestViewSize, TestViewSize));
                _testView.____xx_x_xxxxx_xx__xx_x_(new SkiaSharp.SKColor(0, 0, 0));
                var ticks = 0;
                // The callback runs every 100 ms while it returns true. Ticks 0 and 1 paint red
                // and continue; tick 2 reaches the check and stops the timer by returning false.
                Application.TimeoutInvoke(100, () =>
                {
                    if (ticks == 2)
                    {
                        // If this check fails, the timer stops after logging and the widget is
                        // left on the canvas.
                        if (!____xx____xx_x__xx_xxx_x.____x_xx__xx_x_x_xx__x(_testWidget))
                        {
                            Logger._xxx_xx_x_xx_xxx_xxxx_x_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Decode("lPQS#)t/\rI\u0013\u0018\u0013õàöîÄ\u0088ÜÝÔ¥ë³·\u0089\u008A\u008F\u0081\u0095ke2mETZ\u001B", "µ\u0005^\u0011Ì¾ÅüK")), 111);
                            return false;
                        }
                        // The result is read before the widget is removed and disposed.
                        var passed = _testView._xxxx_xxx____xxx_x___x();
                        _canvas.RemoveChild(_testWidget);
                        _testWidget.Dispose();
                        if (passed)
                        {
                            Logger._x__xxx_xx_______x_xxxx_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Decode("\x1B$?<D\n\x1C\x10íæúüóÍ\u008AÂÍÜ¥¨§¨\u0084\u009C\u009CÙ", "^?`Jý\u001Dir+fË")), 120);
                        }
                        else
                        {
                            Logger.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Decode("\\}tE\x0BSW)*/!5\x0C\x04Q\x1E\x1Eïáñÿ\u008C\u0089÷Åßµ¤º¹\u0092È\u008B\u0084\u0094sia:H[\x0FXR0k%6\x12\x0C\x07\x1B\x1B£ëÿü¿ÎÌÆßµ¨¢²þ\u0097\u0089\u009D\u009Eg{yyy\x05_[U4$+v?\x01K\x16\x10óæìùùÇ\u0084", "5=Ä×á\u008Cýõ")), 122);
                        }
                        // The result is passed on only when this flag is false, while logging
                        // happens either way.
                        if (!___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_xxxx__xx____x_x____)
                        {
                            _x___xxxxxxxx__x_x_____.__x_xxx__xx_x____xx_(passed);
                        }
                        return false;
                    }
                    _testView.____xx_x_xxxxx_xx__xx_x_(new SkiaSharp.SKColor(255, 0, 0));
                    return ticks++ < TestViewSize;
                });
            }

            // Runs off the UI thread. Every exception, including the one SingleOrDefault throws
            // when more than one item matches, is caught and logged.
            Task.Run(() =>
            {
                try
                {
                    var match = ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x__x_xx____xxxx_xx_x_xx?.SingleOrDefault(item => item._xx___xxx_x__x_x___xxxxx == ___x__x___xxx__xxxx_____.___xxxx_________xxxxx___ && item.___xxxxx_xxxxxxx_xx___xx);
                    if (match != null)
                    {
                        ___x__x___xxx__xxxx_____._xxxx_x_x_x_x_x_x_x_x_(match, false, true);

                        // FillContent touches widgets, so the text update and relayout are
                        // marshalled back to the application thread.
                        Xwt.Application.ExecuteOnApplicationThread(() =>
                        {
                            _primaryText = ___x__x___xxx__xxxx_____._xx___xxx__x_xxxxx_xxxx;
                            _secondaryText = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._____xx_x___xx_xxx_x_x_x;
                            FillContent();
                        }, true);
                    }
                }
                catch (Exception ex)
                {
                    Logger.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Decode("þºªµ§ª\u008C\u0083\u009DÚaautuLBT\u001A''=v(\x14\x0C\0\x18äâ´µ", "*°P\u0090Ë5") + ex), 150);
                }
            });
        }

        /// <summary>
        /// Fills the dialog canvas with content.
        /// </summary>
        private void FillContent()
        {
            // Runs on the drawing canvas before anything is added; FillContent can run a second
            // time from the background refresh in Initialize.
            ____xx____xx_x__xx_xxx_x._x__x_x_xx_____xxxx_x___(_drawingCanvas);

            var licenseCaption = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("lFWQ+,|\u0018\u0002\u0008\u001B\u0001RÑïýýþÕÈ", "êDK\u00ADý\u008F½Ç³Æ\u0080·Ø_"), 0, false);

            var top = (int)(__xx_x__xx_x_xx_xxxx__xx.__xxxxx___xx_x_xx_xxx_ * _scale);

            var left = (int)(__xx_x__xx_x_xx_xxxx__xx.__xx__xx_xx____x_x_x_xx_ * _scale);

            // Appends the entry assembly version to a constant prefix; a null Version adds nothing
            // through the null-conditional.
            var versionLabel = new __xx____x_x_xxx____x_xxx(__xx_x__xx_x_xx_xxxx__xx._x_x__xxx___x___xxxxx___ + Assembly.GetEntryAssembly().GetName().Version?.ToString())
            {
                TextColor = __xx_x__xx_x_xx_xxxx__xx.___x____x__xx_xx__xx_x__
            };
            versionLabel.Font = versionLabel.Font.WithSize(__xx_x__xx_x_xx_xxxx__xx._xx_x_xx__xx_xx__x______ * _scale);

            _drawingCanvas.AddChild(versionLabel, (double)left, (double)top);
            // Advances by the version font size plus 4 × scale, e.g. size 12 at scale 1 gives 16.
            top += (int)((double)__xx_x__xx_x_xx_xxxx__xx._xx_x_xx__xx_xx__x______ * _scale + TestViewSize * _scale);

            var fontSize = __xx_x__xx_x_xx_xxxx__xx._x___________xx__xx_xx_ * _scale;

            // A value of -1 marks the count as absent, so no expiry line is shown.
            if (___x__x___xxx__xxxx_____.__x_x__xxxxxx__x__xxx != -1)
            {
                var expiryLabel = new __xx____x_x_xxx____x_xxx(licenseCaption + Decode("sD", "\u0088\ntV\\") + string.Format(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", ""), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__._x__xxxx___xxx_xx__xxxxx(___x__x___xxx__xxxx_____.___x_xxx_x_xx_xxxxx_xx__, true, true, false, false)))
                {
                    TextColor = __xx_x__xx_x_xx_xxxx__xx.____xx_x_xxx____xxx___xx
                };
                expiryLabel.Font = expiryLabel.Font.WithSize(fontSize);
                // This width is not scaled, unlike the day-count label's 250 × _scale.
                expiryLabel.WidthRequest = expiryLabel.MinWidth = 250;
                _drawingCanvas.AddChild(expiryLabel, (double)left, (double)top);
                top += LineHeight;
            }

            // Resets to a fixed start, so the advances made for the version and expiry lines do
            // not move the blocks below.
            top = (int)((double)__xx_x__xx_x_xx_xxxx__xx._xxxxx_x_x___xxx_xx___ * _scale);

            var hasSecondaryText = !string.IsNullOrEmpty(_secondaryText);

            // Moves the block up one line to make room for the extra secondary line when the flag
            // allows it.
            if (hasSecondaryText && __xx_x__xx_x_xx_xxxx__xx.___xxx_____xx__x_x_xxx__)
            {
                top -= LineHeight;
            }

            var primaryLabel = new __xx____x_x_xxx____x_xxx(_primaryText)
            {
                TextColor = __xx_x__xx_x_xx_xxxx__xx.____xx_x_xxx____xxx___xx
            };
            primaryLabel.Font = primaryLabel.Font.WithSize(fontSize);
            _drawingCanvas.AddChild(primaryLabel, (double)LeftMargin, (double)top);
            top += LineHeight;
            // Chooses the smaller of the two counts, ignoring -1. Examples: (-1, 10) gives 10,
            // (20, 10) gives 10 and (5, 10) gives 5.
            int daysLeft = -1;
            if (___x__x___xxx__xxxx_____.__x_x__xxxxxx__x__xxx != -1)
            {
                daysLeft = ___x__x___xxx__xxxx_____.__x_x__xxxxxx__x__xxx;
            }
            if (___x__x___xxx__xxxx_____._x_xx_x__xxxx_xxx__xx != -1)
            {
                if (___x__x___xxx__xxxx_____._x_xx_x__xxxx_xxx__xx < daysLeft || daysLeft == -1)
                {
                    daysLeft = ___x__x___xxx__xxxx_____._x_xx_x__xxxx_xxx__xx;
                }
            }
            // Only counts from 0 to 29 produce the highlighted line.
            if (daysLeft != -1 && daysLeft < 30)
            {
                string prefix;
                // When the second count won, the prefix depends on whether the licence type is
                // Trial; otherwise the shared licence caption is used.
                if (daysLeft == ___x__x___xxx__xxxx_____._x_xx_x__xxxx_xxx__xx)
                {
                    if (___x__x___xxx__xxxx_____.__x__x__x_xx_x_xx__xxx_x == __x_xxxxx____xxxx_x_xx_._____x_xx_xx___x__x_xx_x.Trial)
                    {
                        prefix = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("çÃÐÔÐ¡ã\u0095¹\u008D\u009C\u0084Ù®tb@iKH\\", "j\u000B÷6\u0086ZØ©6"), 0, false);
                    }
                    else
                    {
                        prefix = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("¾kh|xy\u000BmQU4<a\u001A4\u0007\u000E\u001C\nå", "OÑ±"), 0, false);
                    }
                }
                else
                {
                    prefix = licenseCaption;
                }

                // Uses a singular text for exactly one day and a format string filled with the
                // number otherwise.
                var daysText = daysLeft == 1
                    ? WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("K\u007F|HDU\x17\x01%! (M/\t\x08\x16ôèçÒÌæÞÒú¤µ", "¾ÅS7E5\u0086e\u0087"), 0, false)
                    : string.Format(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("\x0F>7>Z&%oë\x01¼Øå¨í\x13æ", "s=É}Ñ¬ÎÛ_\""), 0, false), daysLeft);
                daysText = prefix + " | " + daysText;
                // When this flag is set, the whole day text is replaced by the caption and a fixed
                // message.
                if (___x__x___xxx__xxxx_____._____x_xx_x_x___x___x_)
                {
                    daysText = licenseCaption + Decode("é", "nÉ-d¿H]âª²¹cB") + WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("Ì\u00886NÀPOð¢¨ì@qù\u0003øïü*ºÈ\u008CöÔ", "æ\u008A¯°:ù\tílº,\u0080û"), 0, false);
                }

                var daysLabel = new __xx____x_x_xxx____x_xxx(daysText)
                {
                    TextColor = ___xxxxxx____x_x__xx_xxx.__xxxx__xx_____x_x___xxx
                };
                daysLabel.Font = daysLabel.Font.WithWeight(FontWeight.Bold).WithSize(fontSize);
                // This tests the first count directly, not daysLeft, and shrinks the bold label to
                // 15 × _scale.
                if (___x__x___xxx__xxxx_____.__x_x__xxxxxx__x__xxx < 8)
                {
                    daysLabel.Font = daysLabel.Font.WithSize(15 * _scale);
                }
                daysLabel.WidthRequest = daysLabel.MinWidth = 250 * _scale;
                _drawingCanvas.AddChild(daysLabel, (double)LeftMargin, (double)top);
                top += LineHeight;
            }
            if (hasSecondaryText)
            {
                var secondaryLabel = new __xx____x_x_xxx____x_xxx(_secondaryText)
                {
                    TextColor = __xx_x__xx_x_xx_xxxx__xx.____xx_x_xxx____xxx___xx
                };
                secondaryLabel.Font = secondaryLabel.Font.WithSize(fontSize);
                _drawingCanvas.AddChild(secondaryLabel, (double)LeftMargin, (double)top);
                top += LineHeight;
            }

            // Layout ends with the footer, and the return below skips the purchase button.
            if (_showFooter)
            {
                top += (int)(15 * _scale);

                var footerIcon = new ____xx_xx_xx_xxxxxxx_x_()
                {
                    _x_xxxxx_x__xxxxxx_x_x_x = __xx_x__xx_x_xx_xxxx__xx.___x_xx__xx_xx____x_xx__
                };

                var footerLabel = new __xx____x_x_xxx____x_xxx(_footerText)
                {
                    TextColor = __xx_x__xx_x_xx_xxxx__xx.____xx_x_xxx____xxx___xx
                };
                footerLabel.Font = footerLabel.Font.WithSize(fontSize);

                // The flag chooses fixed, scaled constant positions (label 25 × scale below the
                // icon) over the flowing top position.
                if (__xx_x__xx_x_xx_xxxx__xx.___xx__xx___x______)
                {
                    _drawingCanvas.AddChild(footerIcon, (double)(int)(__xx_x__xx_x_xx_xxxx__xx.__x___x__xxx__xx_x___x_ * _scale), (double)(int)(__xx_x__xx_x_xx_xxxx__xx._x__x_xxx__x__x___xx_xx_ * _scale));
                    _drawingCanvas.AddChild(footerLabel, (double)(int)(__xx_x__xx_x_xx_xxxx__xx.__x___x__xxx__xx_x___x_ * _scale), (double)((int)(__xx_x__xx_x_xx_xxxx__xx._x__x_xxx__x__x___xx_xx_ * _scale) + (int)(25 * _scale)));
                }
                else
                {
                    _drawingCanvas.AddChild(footerIcon, (double)LeftMargin, (double)top);
                    // Puts the label 5 units to the right of the icon and 2 units lower.
                    _drawingCanvas.AddChild(footerLabel, LeftMargin + footerIcon.Bounds.Width + 5, top + 2);
                }

                top += LineHeight;
                return;
            }

            // && binds tighter than ||, so this reads (Trial and not the first flag) or not the
            // second flag.
            if (___x__x___xxx__xxxx_____.__x__x__x_xx_x_xx__xxx_x == __x_xxxxx____xxxx_x_xx_._____x_xx_xx___x__x_xx_x.Trial && !___x__x___xxx__xxxx_____._xx_x_xx__xxxxx__
                || !___x__x___xxx__xxxx_____._x__x_xxxx__xxx_xx_x_x_)
            {
                var purchaseButton = new _xxxxxxx_x______x__xxxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("¬\u0083\u009DeBj|hJE_\u0016j6*&:\x06\x0C>\x18\t", "\x12ÔS°\x0C¡\u009A·Ò3EÅºO\u0082ò{'\u009C"), 0, false),
                    _x__xxxx____x_x____x___x.__x__xxx__xx__xx_x_x_,
                     _x__xxxx____x_x____x___x.___xxxxxx_xx__x_xx___x__);
                var buttonWidth = (double)(140 * _scale);
                var buttonHeight = (double)(24 * _scale);
                // Placed 5 × scale below the current top, at a size of 140 × 24 scaled.
                _drawingCanvas.AddChild(purchaseButton, new Rectangle(LeftMargin, (double)top + (int)(5 * _scale), buttonWidth, buttonHeight));
                purchaseButton.Clicked += delegate
                {
                    _x__xxxx____x_x____x___x._x_xxxx___x__xxx__x_();
                };
            }
        }

        /// <summary>
        /// XOR is its own inverse, so the same routine turns a string either way. The key's first
        /// four characters set the starting offset, and each position adds 7 before the sum is
        /// reduced mod 255.
        /// </summary>
        private static string Decode(string encrypted, string key)
        {
            var offset = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encrypted.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                // % binds tighter than ^, so the mask is (offset + 7i) mod 255; e.g. offset 300
                // gives 45 at i = 0 and 52 at i = 1.
                chars[i] = (char)(chars[i] ^ (offset + i * 7) % 255);
            }
            return new string(chars);
        }

        #endregion

        /// <summary>
        /// A static initializer, so it runs before any instance is built and the logger exists when
        /// Initialize logs from its callbacks.
        /// </summary>
        private static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger Logger = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(Decode("X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÂèþíëâÄÕ×\u00AD®", ")º·pçIÑ®<"));
    }
}
