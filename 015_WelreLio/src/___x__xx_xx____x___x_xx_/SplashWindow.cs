/*
 * Builds a fixed, undecorated start-up window whose size comes from a background image drawn at
 * half scale, or smaller on short screens. Initialize loads the image, sizes the window, layers a
 * drawing surface on a canvas and calls BuildLabels to place the text and buttons on that surface.
 * A background task may then pick a single matching entry and re-run BuildLabels on the UI thread
 * with a new title and subtitle. On Windows a 4×4 test widget is polled by a UI timer and removed
 * after the third tick. Every text literal is passed through Decode before use.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Application = Xwt.Application;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    /// <summary>
    /// Borderless start-up window that draws a background image and shows
    /// version, licence and remaining-days information on top of it.
    /// </summary>
    public class SplashWindow : __x__xxx_______x_xx_xxx_
    {
        /// <summary>
        /// Loaded once in Initialize; its pixel size, times ImageScale, sets the window size and
        /// the drawn size.
        /// </summary>
        private Xwt.Drawing.Image backgroundImage;
        private Xwt.Canvas rootCanvas;
        /// <summary>
        /// Holds every label and button; created before the first BuildLabels call, which adds to
        /// it directly.
        /// </summary>
        private ___x_xxx_xx__xxx__xx__ drawingSurface;
        private string titleText;
        private string subtitleText;
        private string exampleText;

        /// <summary>
        /// Fixed at construction; decides whether BuildLabels shows the examples block, which also
        /// suppresses the buy button.
        /// </summary>
        private readonly bool showExamples;
        private readonly bool closeOnClick;

        /// <summary>
        /// Layout multiplier, 1 or 0.8, set in Initialize before any size or position is computed;
        /// every offset and font size in BuildLabels is multiplied by it.
        /// </summary>
        private double scale;

        /// <summary>
        /// Edge length in pixels of the test widget placed in the bottom-right corner; it is not
        /// scaled.
        /// </summary>
        private const int TestWidgetSize = 4;
        /// <summary>
        /// Both exist only on Windows and only until the timer's third tick removes and disposes
        /// the widget.
        /// </summary>
        private Xwt.Widget testWidget;
        private WelreLio._____x___xxxx_xxx_xx_xx.ISkiaTestView testView;
        static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Log =
            WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(Decode("Cv@nA[(&a\u00128\u0017\0\u0006\u0016ð©Ï÷óÖÞõÑÞª¢³", "°\u0012?\u0015¿´"));

        /// <summary>
        /// The value is truncated to int after scaling, so positions snap to whole pixels.
        /// </summary>
        private int LeftColumnX
        {
            get { return (int)(_xxxx__x_xx__x_xx__.___xxx____xx__x_x___x_xx * scale); }
        }

        /// <summary>
        /// At scale 0.8 this gives (int)14.4 = 14 pixels between rows.
        /// </summary>
        private int LineHeight
        {
            get { return (int)(18 * scale); }
        }

        /// <summary>
        /// The image is always drawn at half of scale: 0.5 normally, 0.4 after the shrink in
        /// Initialize.
        /// </summary>
        private double ImageScale
        {
            get { return scale * 0.5; }
        }


        /// <summary>
        /// The window is fully built by the end of the constructor; the base receives null if the
        /// value before ?.Content is null.
        /// </summary>
        public SplashWindow(string title, string subtitle,
            bool showExamples, string exampleText, bool closeOnClick)
            : base(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_?.Content)
        {
            titleText = title;
            subtitleText = subtitle;
            this.showExamples = showExamples;
            this.exampleText = exampleText;
            this.closeOnClick = closeOnClick;

            Initialize();
        }

        /// <summary>
        /// Closing is done only by disposing the window, so nothing may use it after this call.
        /// </summary>
        public void CloseWindow()
        {
            Dispose();
        }

        public override bool _x_xxx__x_x_x__xx_xxxxx_
        {
            get { return true; }
        }

        void DrawBackground(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect,
            Xwt.Rectangle bounds)
        {
            // Uses the same ImageScale as the Width and Height set in Initialize, so the image
            // fills the window exactly.
            context.DrawImage(backgroundImage, 0, 0, backgroundImage.Width * ImageScale, backgroundImage.Height * ImageScale, 1);
        }

        /// <summary>
        /// The order matters: the image must be loaded before scale and size are computed, and the
        /// size before the surface rectangle and the test widget position.
        /// </summary>
        void Initialize()
        {
            _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._x_xxx__xxxx_x_xx__xx_x(this);
            _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.__xxxxx_xx__x__x________(this);

            // With no taskbar entry, no frame and no resizing, the window can only be closed from
            // code or by a click when closeOnClick is set.
            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;

            backgroundImage = _xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx.___xx_xx_xx_x_x___xxx__x(_xxxx__x_xx__x_xx__.__xxx_x_x_____xxxxx____x(Decode("bU!\t 8\t\t@1\u0019ðáå÷ï\u0088äÙÚ¥¬£ù\u009F\u0087\u0083\u0086\u008E,y~p", "¾\u008F\u0010×òéÝ")));
            // Example: a 1600-pixel-tall image is 800 at 0.5; on a 768-pixel screen the limit is
            // 708, so scale becomes 0.8 and the height becomes 640.
            scale = 1d;
            if (backgroundImage.Height * ImageScale > Xwt.Desktop.PrimaryScreen.Bounds.Height - 60)
            {
                scale = 0.8;
            }

            // These use ImageScale after the possible shrink, so the window and the drawing match.
            Width = backgroundImage.Width * ImageScale;
            Height = backgroundImage.Height * ImageScale;
            Padding = 0;

            rootCanvas = new Xwt.Canvas();
            Content = rootCanvas;

            // DrawBackground is the surface's draw callback, so the image is painted beneath the
            // labels added later.
            drawingSurface = new ___x_xxx_xx__xxx__xx__(DrawBackground);
            rootCanvas.AddChild(drawingSurface, new Xwt.Rectangle(0, 0, Width, Height));
            // The handler is always attached but closes the window only when closeOnClick was
            // passed as true.
            drawingSurface.ButtonReleased += (sender, args) =>
            {
                if (closeOnClick) CloseWindow();
            };

            // First synchronous build; the background task below may call it again with new text.
            BuildLabels();

            if (WelreLio.Core.ClientInfo.IsWindows)
            {
                // The helper returns the widget and, through the out parameter, the view whose
                // colour is set and later checked.
                testWidget = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.____x_xxxxx__x______x(this, out testView);
                // Placed one pixel inside the bottom-right corner, so it overlaps the image at
                // (Width-5, Height-5) for a 4-pixel widget.
                rootCanvas.AddChild(testWidget, new Xwt.Rectangle(Width - TestWidgetSize - 1, Height - TestWidgetSize - 1, TestWidgetSize, TestWidgetSize));
                testView._x_xxx_x__x__x_x__xx__xx(new SkiaSharp.SKColor(0, 0, 0));

                // Captured by the timer lambda, so it persists across ticks; returning true
                // repeats the 100 ms timer and false stops it.
                int tickCount = 0;
                Application.TimeoutInvoke(100, () =>
                {
                    // Ticks one and two paint the view red and count up; the third tick, about 300
                    // ms after start, runs the check and ends the timer.
                    if (tickCount == 2)
                    {
                        // If this check fails the widget is left in place, a message is logged and
                        // the timer stops without reading a result.
                        if (!_x___x__xx_xx_xxx_x_xx__._x_x_xxx______xx____xx_x(testWidget))
                        {
                            Log.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("WyvJHP\u001B6&p41\u0008\u001C\u001F\u001Fõí¯åöÍÊ\u0092Ø®®£´¨\u008A\u0085\u009FØtb}a2", "6Y·ÉX»\u0080Y"), Array.Empty<object>()), 111);
                            return false;
                        }

                        // The result is read before the widget is removed and disposed, because
                        // the view belongs to that widget.
                        var testPassed = testView._x_xxxx_x__xx_xx_xx___x();
                        rootCanvas.RemoveChild(testWidget);
                        testWidget.Dispose();

                        if (testPassed)
                        {
                            Log._x_xxx______x_xx___x__x(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("ÂóöÇ\u008DÕÕ«¤±£·\u008A\u0082Ó\u0089wjsrmVJFVo", ""), Array.Empty<object>()), 120);
                        }
                        else
                        {
                            Log._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("j+./u=\r\u0003\u001C\u0019\u000Bïâú»ÄÈÙÛÛ¡âó\u009D\u0093\u0089\u009F\u009E\u0094f\u007F3~SAYSOd\"!y\u000E\u0008\u001AU\u000BìøúññÁ\u008DÕÕ¦é¸¶¬\u0081\u009B\u0092\u0088g)brpAIAS//o%5\u000B\u001E\u001E\u001D\u00A0åëµøÊÙÐÚÓ£©ú", ""), Array.Empty<object>()), 122);
                        }

                        // The result is passed on only when this flag is false; the widget is
                        // removed and the result logged in either case.
                        if (!_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____xxxx_______xx___xxx)
                        {
                            ___xx___x__xx___xx__xx_._x__xxxx__xxxxx_xxx_x_xx(testPassed);
                        }
                        return false;
                    }
                    testView._x_xxx_x__x__x_x__xx__xx(new SkiaSharp.SKColor(255, 0, 0));
                    tickCount++;
                    return true;
                });
            }

            // Runs off the UI thread; any widget change must go through
            // ExecuteOnApplicationThread, as done below.
            Task.Run(() =>
            {
                try
                {
                    var engines = _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx.__x___x__x_x_____x___x_x;
                    // SingleOrDefault yields null for no match or a null list, and throws for two
                    // or more matches, which lands in the catch and is logged.
                    var engine = engines?.SingleOrDefault(
                        candidate => candidate._x_xx_xxxx_____xxxx_x_x_ == _xxxxxxxx_xx__x___xx_x__.__xxx__xx_x_xx__xxxx__x_ &&
                        candidate.__x__x__xx_x__x_x_x_x_xx);
                    if (engine != null)
                    {
                        _xxxxxxxx_xx__x___xx_x__._x__x_xxx___x___xxxx_xx_(engine, false, true);
                        // Title and subtitle are changed on the application thread, and
                        // BuildLabels runs there, because it creates widgets and adds them to the
                        // drawing surface.
                        Application.ExecuteOnApplicationThread(() =>
                        {
                            titleText = _xxxxxxxx_xx__x___xx_x__.__x__xxxxxxx_x_xx_x__x;
                            subtitleText = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._____x_x_x__x_xx__x_x_xx;
                            BuildLabels();
                        }, true);
                    }
                }
                catch (Exception ex)
                {
                    // Every failure in the task, including a failed SingleOrDefault, is only
                    // logged, so the window stays open with its first labels.
                    Log._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("\x000b)\u001c\x001c-\x001d", "é&p=\u0005G´") + ex?.ToString(), Array.Empty<object>()), 150);
                }
            });
        }

        /// <summary>
        /// XORs each character with (seed + 7n) % 255, where seed is the sum of the first four key
        /// characters truncated to 16 bits. Example: if those four sum to 100, character 0 is XORed
        /// with 100, character 1 with 107 and character 2 with 114. The key must have at least four
        /// characters; any beyond the fourth are ignored. The mask is at most 254, so only the low
        /// eight bits change, and applying Decode twice with the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] +
                key[2] + key[3]);

            var chars = text.ToCharArray();
            for (int n = 0; n < chars.Length; n++)
            {
                chars[n] = (char)(chars[n] ^ ((seed + n * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Runs both from Initialize and from the background task, so it must be called on the UI
        /// thread.
        /// </summary>
        void BuildLabels()
        {
            // Called first on every build, before any label is added.
            _x___x__xx_xx_xxx_x_xx__.___xx___x__x_____xx_x((Xwt.Canvas)drawingSurface);

            // Fetched once and used as the licence label prefix and as the days-message prefix.
            var licenseName = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0010Jn\u0014\\usì­È\x0013", "¯6ù/Ö\u000C"), 0, false);

            // The version and licence lines form a block at their own fixed origin; the
            // left-column block below resets y and uses LeftColumnX.
            int y = (int)(_xxxx__x_xx__x_xx__._____xx_x_____x_xxxx_x_ * scale);
            int x = (int)(_xxxx__x_xx__x_xx__.___x_x_x___x_xxx___ * scale);

            // If the entry assembly has no version, ?. gives null and the concatenation shows the
            // prefix alone.
            Xwt.Label versionLabel = new ___xx__x_xx__xxxx__x(_xxxx__x_xx__x_xx__.___x_____x___xx__x_xxx + Assembly.GetEntryAssembly().GetName().Version?.ToString())
            {
                TextColor = _xxxx__x_xx__x_xx__._x_xx_xxx_x______xx____x,
            };
            versionLabel.Font = versionLabel.Font.WithSize(_xxxx__x_xx__x_xx__._xx_xxx__x_xxx___x___x_ * scale);
            drawingSurface.AddChild(versionLabel, x, y);
            // Advances by the version font size plus a 4-pixel gap, both scaled, so the next line
            // starts just below it.
            y += (int)(_xxxx__x_xx__x_xx__._xx_xxx__x_xxx___x___x_ * scale + 4 * scale);

            var textSize = _xxxx__x_xx__x_xx__._x_x_x___x___x_xxxx_x_ * scale;

            // -1 means no value, and then the licence line is skipped.
            if (_xxxxxxxx_xx__x___xx_x__.___x___x__xx__xxx_x__x != -1)
            {
                Xwt.Label licenseLabel = new ___xx__x_xx__xxxx__x(licenseName +
                    Decode("kl", ",\u009C£Ø8ç@r") +
                    string.Format(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("F`q{qB\u0002rX.=;x\u0018\u001C\u001B\u001B\u000BåôÊôèÆ", "ÚÕ\u0004MA;\u0088QªûÌúe\u0099"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.FormatShortDate(_xxxxxxxx_xx__x___xx_x__._____xx_x_xxxxx_x____, true, true, false, false)))
                {
                    TextColor = _xxxx__x_xx__x_xx__.___xx_x__xxx____x___xx_
                };
                licenseLabel.Font = licenseLabel.Font.WithSize(textSize);
                // This width is not multiplied by scale, unlike the days label.
                licenseLabel.WidthRequest = licenseLabel.MinWidth = 250;

                drawingSurface.AddChild(licenseLabel, x, y);
                y += LineHeight;
            }

            // Second block start; the earlier y is discarded here.
            y = (int)(_xxxx__x_xx__x_xx__.____xx_xxx_x_x_xx_x__x_ * scale);

            // With a subtitle and the flag set, the block starts one line higher so the extra row
            // fits.
            bool hasSubtitle = !string.IsNullOrEmpty(subtitleText);
            if (hasSubtitle && _xxxx__x_xx__x_xx__.___x_x_xxx______x_xxxx)
            {
                y -= LineHeight;
            }

            Xwt.Label titleLabel = new ___xx__x_xx__xxxx__x(titleText)
            {
                TextColor = _xxxx__x_xx__x_xx__.___xx_x__xxx____x___xx_,
            };
            titleLabel.Font = titleLabel.Font.WithSize(textSize);
            drawingSurface.AddChild(titleLabel, LeftColumnX, y);
            y += LineHeight;

            // Picks the smaller of the two counts, ignoring any that are -1. Example: 20 and 10
            // gives 10; -1 and 45 gives 45, which the under-30 test then hides.
            int daysLeft = -1;
            if (_xxxxxxxx_xx__x___xx_x__.___x___x__xx__xxx_x__x != -1)
            {
                daysLeft = _xxxxxxxx_xx__x___xx_x__.___x___x__xx__xxx_x__x;
            }
            if (_xxxxxxxx_xx__x___xx_x__.__x___x_xx__x__xxxxxx_x_ != -1)
            {
                if (_xxxxxxxx_xx__x___xx_x__.__x___x_xx__x__xxxxxx_x_ < daysLeft || daysLeft == -1)
                    daysLeft = _xxxxxxxx_xx__x___xx_x__.__x___x_xx__x__xxxxxx_x_;
            }
            if (daysLeft != -1 && daysLeft < 30)
            {
                string prefix;
                // When both counts are equal this branch is taken, and the prefix depends on the
                // licence type.
                if (daysLeft == _xxxxxxxx_xx__x___xx_x__.__x___x_xx__x__xxxxxx_x_)
                {
                    if (_xxxxxxxx_xx__x___xx_x__._x___x_xxxxx___xx____x__ == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_x__x_xxxx__x__xx_.Trial)
                    {
                        prefix = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("c<052?:Ƹ,\x001fÓç¼| Qß¿çvîïÊõéý", "2\u0092\\Ç"), 0, false);
                    }
                    else
                    {
                        prefix = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Ko^zıÚ¥ú\x0012§Äx\x00b6\x007f~t}nfd~}~ld01Fg", "&TÄ#«|ß"), 0, false);
                    }
                }
                else
                {
                    prefix = licenseName;
                }

                // The singular text is used for exactly 1; any other value, including 0, uses the
                // formatted text with the number.
                string daysMessage = daysLeft == 1
                    ? WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("·\u0093ce\u007Fp0dN\\O5f\n.-\r\u0019\u0017\nÉéÁûùçËÈ", "v,nâCp\u0083\u009EbQód"), 0, false)
                    : string.Format(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("àÂÓÕ¯\u00A0à\u0094¾\u008C\u009F\u0085ÖE\u007F~|nFYxV{'4'", "Ã\u0007\x0011\t\u0007)C(&:K\x002ã"), 0, false), daysLeft);
                daysMessage = prefix + Decode("U", "\u0085m\u0086ûèx·l") + daysMessage;

                // When this flag is set the whole message is replaced and the prefix built above
                // is discarded.
                if (_xxxxxxxx_xx__x___xx_x__._xx___x_xx__x_xxx)
                {
                    daysMessage = licenseName + Decode("ï", "V6lÖÑè£\u0091\u0084") +
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Ó÷ÄÀÜÝï\u0089\u00AD¹¨\u0090Å·\u0081qa}sy", ",Y@F\x0001\u008aǶè"), 0, false);
                }

                Xwt.Label daysLabel = new ___xx__x_xx__xxxx__x(daysMessage)
                {
                    TextColor = ___xx__x_x____x___x_x__._xxxxx__x__xx__xx__x_,
                };
                daysLabel.Font = daysLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold).WithSize(textSize);
                // Tests the first count, not daysLeft, so the larger 15-point font depends on that
                // value alone.
                if (_xxxxxxxx_xx__x___xx_x__.___x___x__xx__xxx_x__x < 8)
                {
                    daysLabel.Font = daysLabel.Font.WithSize(15 * scale);
                }
                daysLabel.WidthRequest = daysLabel.MinWidth = 250 * scale;
                drawingSurface.AddChild(daysLabel, LeftColumnX, y);
                y += LineHeight;
            }

            // The subtitle follows the days line when present, otherwise it takes that row.
            if (hasSubtitle)
            {
                Xwt.Label subtitleLabel = new ___xx__x_xx__xxxx__x(subtitleText)
                {
                    TextColor = _xxxx__x_xx__x_xx__.___xx_x__xxx____x___xx_,
                };
                subtitleLabel.Font = subtitleLabel.Font.WithSize(textSize);
                drawingSurface.AddChild(subtitleLabel, LeftColumnX, y);
                y += LineHeight;
            }

            // Leaves an extra scaled 15-pixel gap before the examples.
            if (showExamples)
            {
                // Show example images
                y += (int)(15 * scale);

                var examples = new BusySpinner
                {
                    _x_xx_xx_x_xxxx___xx___x = _xxxx__x_xx__x_xx__._xx_xxxx___xx_xx__xxx__x
                };

                Xwt.Label exampleLabel = new ___xx__x_xx__xxxx__x(exampleText)
                {
                    TextColor = _xxxx__x_xx__x_xx__.___xx_x__xxx____x___xx_,
                };
                exampleLabel.Font = exampleLabel.Font.WithSize(textSize);

                // Either a fixed scaled position with the label 25 pixels below, or inline in the
                // left column.
                if (_xxxx__x_xx__x_xx__._____x__x_x_____x_xx___x)
                {
                    drawingSurface.AddChild(examples, (int)(_xxxx__x_xx__x_xx__._x_x_______xx_x___x____ * scale), (int)(_xxxx__x_xx__x_xx__.___x_x____x__xxx__x__xxx * scale));
                    drawingSurface.AddChild(exampleLabel, (int)(_xxxx__x_xx__x_xx__._x_x_______xx_x___x____ * scale), (int)(_xxxx__x_xx__x_xx__.___x_x____x__xxx__x__xxx * scale) + (int)(25 * scale));
                }
                else
                {
                    drawingSurface.AddChild(examples, LeftColumnX, y);
                    // The label sits 5 pixels right of the spinner's width and 2 pixels lower to
                    // line up with it.
                    drawingSurface.AddChild(exampleLabel, LeftColumnX + examples.Bounds.Width + 5, y + 2);
                }

                y += LineHeight;

                // Returning here means the buy button is never shown together with the examples.
                return;
            }

            // Shown for a trial when the first flag is false, or whenever the second flag is
            // false.
            if ((_xxxxxxxx_xx__x___xx_x__._x___x_xxxxx___xx____x__ == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_x__x_xxxx__x__xx_.Trial && !_xxxxxxxx_xx__x___xx_x__._x_xxx_x______x__xxx__) ||
                !_xxxxxxxx_xx__x___xx_x__._xxxxx_xxxxxxxxxx_xxxx__)
            {
                Xwt.Button buyButton = new __xxxx_xx_x_____x_x_x___(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("QYV_\t%ֽ\x0010ùꢥϨ۫¶|ØGP=cV", "Û@Tü%\u0081ßñSÌ"), 0, false), __xxx_xx___xxx_x__x.__________xx_xxxx__x_x_, __xxx_xx___xxx_x__x.__xx_x____x_xxx_x_xx_x_x);

                double buttonWidth = 140 * scale;
                double buttonHeight = 24 * scale;

                // Placed 5 scaled pixels below the last row, with a 140 × 24 size that is also
                // scaled.
                drawingSurface.AddChild(buyButton, new Xwt.Rectangle(LeftColumnX, y + (int)(5 * scale), buttonWidth, buttonHeight));
                buyButton.Clicked += (sender, args) =>
                {
                    __xxx_xx___xxx_x__x._x_xxx_x__xx_x__xx_x_x();
                };
            }
        }
    }
}
