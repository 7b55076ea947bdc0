/*
 * Builds a fixed-size, undecorated window that paints a background image and stacks text labels
 * over it. The window's size comes from the image, shrunk when the image would not fit the primary
 * screen. Labels show the version, an optional serial line, a remaining-count notice, update text,
 * and then either a progress bar or a button. On Windows a small test widget checks rendering on a
 * 100 ms timer. A background task looks up a matching license and, if it finds one, rebuilds the
 * labels on the UI thread with new text.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.___xx_xxxxx__xx_xxxx_xx_;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.____x___xxxxx_x_xx_xxxx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
    public class _x_xx____x_x__x__x___xxx : _xx_x_xx_x_x_x__x_xxx_x_ {
        static readonly ILogger logger = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(Decode("", "®jedÁ\u009A"));
        /// <summary>
        /// Serves as the pixel gap in the label layout and as the side length of the 4x4 test
        /// widget placed in the bottom-right corner.
        /// </summary>
        const int SpacingUnit = 4;
        Image backgroundImage;
        Xwt.Canvas rootCanvas;
        __xx_x_xx_x_____x_____x_ drawingCanvas;
        string versionText;
        string updateText;
        string progressText;
        readonly bool showProgress;
        readonly bool closeOnClick;
        /// <summary>
        /// Set to 1 or 0.8 in Initialize before any layout is done; IndentX, LineHeight, ImageScale
        /// and every scaled offset in BuildLabels derive from it.
        /// </summary>
        double scale;
        Widget testWidget;
        ISkiaTestView testView;
        int IndentX {
            get {
                return (int)(_x___x_x_xxx_xx___xx_xx.___xxx_xx_xx_x___xx_xxx_ * scale);
            }
        }
        int LineHeight {
            get {
                // Casting truncates, so this is 18 at scale 1 and 14 at scale 0.8 (18 * 0.8 =
                // 14.4).
                return (int)(18 * scale);
            }
        }
        double ImageScale {
            get {
                // The background is drawn at half of scale: 0.5 normally, or 0.4 once the window
                // has been shrunk.
                return scale * 0.5;
            }
        }
        public _x_xx____x_x__x__x___xxx (string versionText, string updateText, bool showProgress, string progressText, bool closeOnClick)
            : base(_x__x__x___x_x__xxxx_x.MainWindow?.Content) {
            this.versionText = versionText;
            this.updateText = updateText;
            this.showProgress = showProgress;
            this.progressText = progressText;
            this.closeOnClick = closeOnClick;
            // Initialize runs last because BuildLabels reads the text and flag fields assigned
            // above.
            Initialize ();
        }
        public void _xx__x__xxxx__x__x_xx__ () {
            Dispose();
        }
        public override bool ShouldPreventActionItemCommands {
            get {
                return true;
            }
        }
        static string Decode (string encoded, string key) {
            // The seed is the sum of the first four key characters. Each character at index i is
            // XORed with (seed + 7 * i) % 255. For example, with a seed of 100, index 2 is XORed
            // with 114. Applying the same key twice restores the input.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i]
                 ^ (seed + i * 7) % 255);
            return new string(chars);
        }
        void DrawBackground (Context ctx, Rectangle dirtyRect, Rectangle bounds) {
            // Draws the image from the origin at the same size as the window computed in
            // Initialize, so it covers the whole window.
            ctx.DrawImage(backgroundImage, 0f, 0f, backgroundImage.Width * ImageScale, backgroundImage.Height * ImageScale, 1);
        }
        void Initialize () {
            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.______xx_x_x_x__xx_x_xx(this);
            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__xxx__xx___xx_x____xxx_(this);
            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;
            backgroundImage = __x____x__x_xx_xxxx_xxx._x_x_xxxxxxxx__x__x_x_x.___x___xx_xx_xxxxxx__xxx(_x___x_x_xxx_xx___xx_xx.______x_x__xx_xxxx(Decode("Epzd_UR,g\u00142-\u000E\u0018\u001C\n¯Áâ÷úÁØ\u009Cø¢¨»¡ò\u0093\u0084\u0096", "OÊC³9í<\u000Eì-")));
            // scale must be 1 here, because the height test on the next line uses ImageScale,
            // which depends on it.
            scale = 1;
            // For example, an image 2000 high gives 1000 at scale 1. On a 1000-high screen the
            // limit is 940, so scale becomes 0.8 and the window height becomes 800.
            if (backgroundImage.Height * ImageScale > Xwt.Desktop.PrimaryScreen.Bounds.Height - 60) {
                scale = 0.8;
            }
            // The window size is taken only after scale is final, so it matches what
            // DrawBackground paints.
            Width = backgroundImage.Width * ImageScale;
            Height = backgroundImage.Height * ImageScale;
            Padding = 0;
            rootCanvas = new Xwt.Canvas();
            Content = rootCanvas;
            drawingCanvas = new __xx_x_xx_x_____x_____x_(DrawBackground);
            // The drawing canvas spans the full window, so a release anywhere on the background
            // reaches the handler below.
            rootCanvas.AddChild(drawingCanvas, new Rectangle(0, 0, Width, Height));
            drawingCanvas.ButtonReleased += (sender, e) => {
                if (closeOnClick) {
                    _xx__x__xxxx__x__x_xx__();
                }
            };
            // This first pass uses the texts passed to the constructor; the license task may call
            // BuildLabels again with replacement texts.
            BuildLabels();
            if (ApplicationInfo.IsWindows) {
                // The timer lambda captures tickCount, so ticks 0 and 1 paint the widget red and
                // count up. Tick 2, about 300 ms in, runs the check.
                int tickCount = 0;
                testWidget = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.____x_xxxxxx_x_x_x_xx__x(this, out testView);
                // The widget sits 1 pixel in from the bottom-right corner and is SpacingUnit
                // pixels square.
                rootCanvas.AddChild(testWidget, new Rectangle(Width - SpacingUnit - 1, Height - SpacingUnit - 1, SpacingUnit, SpacingUnit));
                testView._x_xx___x_x_xx_x______x_(new SkiaSharp.SKColor(0, 0, 0));
                Application.TimeoutInvoke(100, () => {
                    if (tickCount == 2) {
                        if (!____x_xxxx_x____xx_x._____xxxxxxx____x____xx_(testWidget)) {
                            logger.Warn(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("!\u000F\u001C\u0010æî±ìð\u0086ÎÛÖ²¥µ£»Å\u009F\u0098\u0093c)qywHMGS.&o\"8\u0017\u001F\\", "ozË±\u009B~")));
                            // Returning false from the TimeoutInvoke callback stops the timer.
                            // Returning true, as on the red-painting ticks, schedules another
                            // tick.
                            return false;
                        }
                        bool rendered = testView.___xx_x_x_x__xx_xxxx_();
                        // The widget is removed and disposed only after its result has been read.
                        rootCanvas.RemoveChild(testWidget);
                        testWidget.Dispose();
                        if (rendered) {
                            logger._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("", "")));
                        } else {
                            logger.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("yZQ^f,:2\u000F\u0008\u0004\u001E\u0011ë¬õûÈÄÊÒ\u0093ä\u008C\u00A0¸\u0090\u008F\u0087\u0096\u008F$o`pVB\\\u0015U0j?7+F\u001A\u001B\téàþð¾ÄÂ×\u009A©©½²ª\u0085\u0099\u0097ÙsmarxVB\\^`4&:)\u000F\u000EQ\u001A\u001A¦éýèÃËÜÒÚë", "\u0003úåF{(T AN°ï-Tø")));
                        }
                        if (!__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x_xx_x_xxx____xxxx___) {
                            _x__x__xxxxxx_xx_x_xx_._xx___x_xxx_xxxxx__x(rendered);
                        }
                        return false;
                    }
                    testView._x_xx___x_x_xx_x______x_(new SkiaSharp.SKColor(255, 0, 0));
                    tickCount++;
                    return true;
                });
            }
            Task.Run(() => {
                try {
                    // SingleOrDefault throws if more than one license matches; the catch below
                    // logs that case. When the list is null, the null-conditional yields null and
                    // nothing happens.
                    _xxx__xx_x_x____xxxxx_x.___xx___xxx__x___xxxxx_x activeDigitalLicense = __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._______x__x_xx__x_?.SingleOrDefault(license => license._xx__x_x_x___x_xx_x___x_ == __x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_ && license._xxxxx___x_x_xx_____xx__);
                    if (activeDigitalLicense != null) {
                        __x____x__x_xx_xxxx_xxx.__x_x__xxx_x_____xxxx_xx(activeDigitalLicense, false);
                        // Field updates and BuildLabels go through the application thread because
                        // this code runs on a thread-pool thread.
                        Application.ExecuteOnApplicationThread(() => {
                            versionText = __x____x__x_xx_xxxx_xxx._xx_xxxx___x__xx__xx_x_;
                            updateText = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x_____x_x_x_xxxxxx;
                            BuildLabels();
                        }, true);
                    }
                } catch (Exception ex) {
                    logger.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("$\u0010\u000C\u0013\rðâý÷\u0080ÄÆÐß¨£¿¿ÿ\u0080\u0082\u0086Ûvzvj~BH\u000E\u001B", "»_\u007FÆÎÐÐ?.P;`=oM") + ex));
                }
            });
        }
        void BuildLabels () {
            // BuildLabels can run twice, and each run adds a full set of children to drawingCanvas
            // after this call.
            ____x_xxxx_x____xx_x.____x_x_x_xxx_xx____x__(drawingCanvas);
            // White at 70% opacity is shared by every plain label below.
            var color = new Color(1, 1, 1, 0.7);
            string product = _x_xxxx____xxx_x__x_x__x.GetText(Decode("\\vGA[\\l\u000828+\u0011B!\u001Fííîåø", ""), 0, false);
            int curY = (int)(_x___x_x_xxx_xx___xx_xx._xxxxx__x__xx__x______xx * scale);
            int curX = (int)(_x___x_x_xxx_xx___xx_xx._x_xxx__xxx__x_x_xxxxxx_ * scale);
            // If the entry assembly has no version, the null-conditional yields null and the
            // concatenation leaves only the prefix.
            var label = new _xxx__xxx__x_xx_xx_x(_x___x_x_xxx_xx___xx_xx._xxxxx_____xxx_x____x__x + Assembly.GetEntryAssembly().GetName().Version?.ToString()) { TextColor = color };
            label.Font = label.Font.WithSize(_x___x_x_xxx_xx___xx_xx.___xx__xx_xx_x_xxxx___ * scale);
            drawingCanvas.AddChild(label, curX, curY);
            // Advances by the scaled font size plus a scaled SpacingUnit.
            curY += (int)(_x___x_x_xxx_xx___xx_xx.___xx__xx_xx_x_xxxx___ * scale + SpacingUnit * scale);
            var fontSize = _x___x_x_xxx_xx___xx_xx.___xxxx___xx_xxx__xx_x * scale;
            if (__x____x__x_xx_xxxx_xxx.__x_xxxxxxxx________xx != -1) {
                // This line appears only when the first limit value is not -1, and its width is
                // fixed at 250 unscaled pixels.
                var serialNum = new _xxx__xxx__x_xx_xx_x(product + Decode("µ\u0082", "Ã<g4È\u008Db\u0089") + string.Format(_x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), 0, false), _x_xxxx____xxx_x__x_x__x._xxx__x__xxx_xxxxxxx_x_(__x____x__x_xx_xxxx_xxx.____xx__x_xx_x_x_xx__, true, true, false, false))) { TextColor = color };
                serialNum.Font = serialNum.Font.WithSize(fontSize);
                serialNum.WidthRequest = serialNum.MinWidth = 250;
                drawingCanvas.AddChild(serialNum, curX, curY);
                curY += LineHeight;
            }
            // The second block starts from its own fixed offset, not from where the first block
            // ended. It moves up one line when there is update text and the flag is set, which
            // leaves room for the extra line.
            curY = (int)(_x___x_x_xxx_xx___xx_xx.__x_xxx_xxxxx______xx__x * scale);
            var isUpdated = !String.IsNullOrEmpty(updateText);
            if (isUpdated && _x___x_x_xxx_xx___xx_xx.___x_xxxx___xxxx_xxx_xx_) {
                curY -= LineHeight;
            }
            var version = new _xxx__xxx__x_xx_xx_x(versionText) { TextColor = color };
            version.Font = version.Font.WithSize(fontSize);
            drawingCanvas.AddChild(version, IndentX, curY);
            curY += LineHeight;
            // Takes the smaller of the two limit values, treating -1 as unset. For example, 12 and
            // 5 give 5, 12 and -1 give 12, and -1 and -1 leave -1, so no notice is shown.
            var lookLimit = -1;
            if (__x____x__x_xx_xxxx_xxx.__x_xxxxxxxx________xx != -1) {
                lookLimit = __x____x__x_xx_xxxx_xxx.__x_xxxxxxxx________xx;
            }
            if (__x____x__x_xx_xxxx_xxx._xxxxxx_xxxxxx_x__xx___x != -1) {
                if (__x____x__x_xx_xxxx_xxx._xxxxxx_xxxxxx_x__xx___x < lookLimit || lookLimit == -1) {
                    lookLimit = __x____x__x_xx_xxxx_xxx._xxxxxx_xxxxxx_x__xx___x;
                }
            }
            if (lookLimit != -1 && lookLimit < 30) {
                // When both values are equal, the comparison matches the second value, so the
                // mode-dependent text is used. Only a minimum that comes from the first value
                // alone uses the product name.
                string hoursMinutes = lookLimit == __x____x__x_xx_xxxx_xxx._xxxxxx_xxxxxx_x__xx___x
                    ? __x____x__x_xx_xxxx_xxx.__xx_______xxxx_xxxx_x == _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_.Evaluation
                        ? _x_xxxx____xxx_x__x_x__x.GetText(Decode("\u008F»¸\u008C\u0088\u0089Û½fdgm\u000Ew\\Zh1#04", "\u0015\u0004ïÂ1Ñ'-*"), 0, false)
                        : _x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), 0, false)
                    : product;
                // A count of 1 gets its own text; any other count is formatted into a template.
                var s = lookLimit == 1 ? _x_xxxx____xxx_x__x_x__x.GetText(Decode("", "áá\u0013UÁdÅî"), 0, false) :
                    string.Format(_x_xxxx____xxx_x__x_x__x.GetText(Decode("\u001A\u000C\r\u001F\u0015æ¦ÎôòÑß\u009Cü¸·§§¹\u0090£\u009F¼a~}", "\r\u009B*\u008B2q,"), 0, false), lookLimit);
                s = hoursMinutes + Decode("=", "") + s;
                // When this flag is set, the whole notice is replaced, whatever the count.
                if (__x____x__x_xx_xxxx_xxx.__x______x_x_xxxx_xxx) {
                    s = product + Decode("Ñ", "") + _x_xxxx____xxx_x__x_x__x.GetText(Decode("", "I\u008C²ë:~"), 0, false);
                }
                var demo = new _xxx__xxx__x_xx_xx_x(s) { TextColor = _x__x_xx__xxx_x_xx___._x_____xxx__x_x_xx___ };
                demo.Font = demo.Font.WithWeight(FontWeight.Bold).WithSize(fontSize);
                // The comparison is also true when the first value is -1 and the notice came from
                // the second value alone.
                if (__x____x__x_xx_xxxx_xxx.__x_xxxxxxxx________xx < 8) {
                    demo.Font = demo.Font.WithSize(15 * scale);
                }
                demo.WidthRequest = demo.MinWidth = 250 * scale;
                drawingCanvas.AddChild(demo, IndentX, curY);
                curY += LineHeight;
            }
            if (isUpdated) {
                var isUpdatedLabel = new _xxx__xxx__x_xx_xx_x(updateText) { TextColor = color };
                isUpdatedLabel.Font = isUpdatedLabel.Font.WithSize(fontSize);
                drawingCanvas.AddChild(isUpdatedLabel, IndentX, curY);
                curY += LineHeight;
            }
            if (showProgress) {
                // An extra 15 scaled pixels separate the progress row from the lines above.
                curY += (int)(15 * scale);
                var pBar = new _x__x___xx_____xxxx_x_ {
                    _x___xxx_xxx__x_x_xx__x = _x___x_x_xxx_xx___xx_xx.__xx__xxxx_x_x__x_x_xx_
                };
                var pBarLabel = new _xxx__xxx__x_xx_xx_x(progressText) { TextColor = color };
                pBarLabel.Font = pBarLabel.Font.WithSize(fontSize);
                // With this flag set, the bar and label go to fixed scaled coordinates, with the
                // label 25 scaled pixels below the bar. Otherwise they follow curY, with the label
                // 5 pixels to the right of the bar.
                if (_x___x_x_xxx_xx___xx_xx._x__x___xx___xxxx_x___x) {
                    drawingCanvas.AddChild(pBar, (int)(_x___x_x_xxx_xx___xx_xx.__x_x_____x__xxx_____xxx * scale),
                        (int)(_x___x_x_xxx_xx___xx_xx._xxxx_xxx_x_xx_xxx * scale));
                    drawingCanvas.AddChild(pBarLabel, (int)(_x___x_x_xxx_xx___xx_xx.__x_x_____x__xxx_____xxx * scale),
                        (int)(_x___x_x_xxx_xx___xx_xx._xxxx_xxx_x_xx_xxx * scale) + (int)(25 * scale));
                } else {
                    drawingCanvas.AddChild(pBar, IndentX, curY);
                    drawingCanvas.AddChild(pBarLabel, IndentX + pBar.Bounds.Width + 5, curY + 2);
                }
                curY += LineHeight;
            } else if (__x____x__x_xx_xxxx_xxx.__xx_______xxxx_xxxx_x == _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_.Evaluation && !__x____x__x_xx_xxxx_xxx._____xx_xx_x_x_x__xxx_x_
                || !__x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______) {
                var openSaleBtn = new _xxx_x__x_xx_xxx____(_x_xxxx____xxx_x__x_x__x.GetText(Decode("Ø×ÉÖÿ¥¡»¿²\u008AÅ§\u0089fznrxjDE", "o\u0015è1WW·b"), 0, false), __xx__xx_xxx_x__x_xxxxx._xxxxx_xxxx______x_xxxx_, __xx__xx_xxx_x__x_xxxxx.__x_x__xx_x_x_x_x__xx_x);
                double btnWidth = 140 * scale;
                double btnHeight = 24 * scale;
                // The 140x24 button is scaled and placed 5 scaled pixels below curY; curY is not
                // advanced afterward.
                drawingCanvas.AddChild(openSaleBtn, new Rectangle(IndentX, curY + (int)(5 * scale), btnWidth, btnHeight));
                openSaleBtn.Clicked += (sender, e) => {
                    __xx__xx_xxx_x__x_xxxxx.___x____x__x__xxxxx__x_x();
                };
            }
        }
    }
}
