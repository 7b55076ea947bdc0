/*
 * Shows a borderless, non-resizable splash window that draws a scaled background image and
 * overlays version, status, expiry, day-count and user-name labels, followed by either a check box
 * or a purchase button. The constructor stores the texts and flags and then calls Initialize,
 * which sizes the window from the image, builds the canvas tree, wires click-to-close and lays out
 * the labels through BuildLayout. On platforms that report accessible-text support it also runs a
 * short timed render probe on a tiny widget. A background task loads license data and then re-runs
 * BuildLayout on the application thread with the refreshed status and user name. DecodeString
 * turns the scrambled string literals into text at run time.
 */
using SkiaSharp;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using Xwt;
using Xwt.Drawing;
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class SplashWindow : __xx__xx__xx_x_x_xxx_xx
    {
        private Xwt.Drawing.Image splashImage;
        private Canvas rootCanvas;
        private __x___x__x_xx___xxx__x_x drawingCanvas;
        private string statusText;
        private string userName;
        private string checkBoxMessage;
        private readonly bool showCheckBox;
        private readonly bool closeOnClick;
        /// <summary>
        /// Layout multiplier, 1 by default or 0.8 when the image would not fit the screen; every
        /// pixel offset and font size below is multiplied by it.
        /// </summary>
        private double scale;
        private Widget skiaTestWidget;
        private WelreLio._x___x__xxx_x_x_x____x_x.ISkiaTestView skiaTestView;
        /// <summary>
        /// Side length in pixels of the render-probe widget placed in the bottom-right corner.
        /// </summary>
        private const int SkiaTestSize = 4;
        /// <summary>
        /// Left margin of the text.
        /// </summary>
        private int TextLeft
        {
            // Cast to int truncates, so scaled offsets lose their fraction.
            get { return (int)(___x_x_____xx__x__x__xxx._xx__xxx__xx____ * scale); }
        }
        /// <summary>
        /// Line space. Height
        /// </summary>
        private int LineHeight
        {
            // Gives 18 at full scale and 14 at 0.8, since 14.4 is truncated.
            get { return (int)(18 * scale); }
        }
        private double ImageScale
        {
        	// The image is always drawn at half its pixel size times scale, so 0.5 at full scale
        	// and 0.4 when shrunk.
        	get { return scale * 0.5; }
        }
        public SplashWindow(string statusText, string userName, bool showCheckBox, string checkBoxMessage, bool closeOnClick)
            : base(_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_?.Content)
        {
            // Fields are set before Initialize because Initialize and BuildLayout read them, and
            // the click handler reads closeOnClick later.
            this.statusText = statusText;
            this.userName = userName;
            this.showCheckBox = showCheckBox;
            this.checkBoxMessage = checkBoxMessage;
            this.closeOnClick = closeOnClick;
            Initialize();
        }
        public void CloseSplash()
        {
        	// Closing the splash is done by disposing the window itself.
        	Dispose();
        }
        public override bool _x__xxxxx_xxx___xx_xx
        {
        	// Fixed to true for every splash window.
        	get{return true;}
        }
        private void DrawSplash(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
        {
        	// dirtyRect and bounds are ignored; the whole image is redrawn at the origin at full
        	// opacity on each paint.
        	context.DrawImage(splashImage, 0, 0, splashImage.Width * ImageScale, splashImage.Height * ImageScale, 1);
        }
        private void Initialize()
        {
            _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__x__x_x_x_x_x___xx__x__(this);
            _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._x_x______________xxxxx_(this);
            // Window settings
            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;
            // The image loads before any sizing, because scale and the window size are both
            // derived from its dimensions.
            splashImage = _x__x_x__x_xxxx________x._x_xx__xxxx__xx_x__xx._x__xx_xx_xx_____xxxx_(___x_x_____xx__x__x__xxx._x_x__x__x__x___xxxxxxxx(DecodeString("ªnhViC@^\u0019z ?8.\u000E\u0018A?\u0010åì÷ê\u008EæÌÚÉ·ä¡¶¸", "")));
            scale = 1;
            // ImageScale is still 0.5 here. For example, a 1200-pixel-tall image gives 600, and on
            // a 640-pixel screen the limit is 580, so scale becomes 0.8 and the window ends up 480
            // tall.
            if (splashImage.Height * ImageScale > (Desktop.PrimaryScreen.Bounds.Height - 60))
            {
                scale = 0.8;
            }
            // Window size is taken after scale is final, so it matches what DrawSplash paints.
            Width = splashImage.Width * ImageScale;
            Height = splashImage.Height * ImageScale;
            Padding = 0;
            rootCanvas = new Xwt.Canvas();
            Content = rootCanvas;
            drawingCanvas = new __x___x__x_xx___xxx__x_x(DrawSplash);
            // The drawing canvas covers the whole window, so any click on the splash reaches the
            // ButtonReleased handler.
            rootCanvas.AddChild(drawingCanvas, new Rectangle(0, 0, Width, Height));
            drawingCanvas.ButtonReleased += delegate
            {
                if(closeOnClick)
                {
                    CloseSplash();
                }
            };
            // The first layout uses the texts passed to the constructor; the background task may
            // rebuild it later.
            BuildLayout();
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
            {
                skiaTestWidget = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__x__xx_xx_x_x___xx___x_(this, out skiaTestView);
                // Placed 1 pixel in from the right and bottom edges, so the probe sits in a corner
                // of the image.
                rootCanvas.AddChild(skiaTestWidget, new Rectangle(Width - SkiaTestSize - 1, Height - SkiaTestSize - 1, SkiaTestSize, SkiaTestSize));
                skiaTestView.____x_x___xx_x______xx_x(new SKColor(0, 0, 0));
                int tickCount = 0;
                // The callback runs every 100 ms while it returns true. Ticks at about 100 and 200
                // ms paint the probe red and raise tickCount to 2; the third tick, around 300 ms,
                // evaluates the probe and returns false to stop the timer.
                Xwt.Application.TimeoutInvoke(100, () =>
                {
                    if (tickCount == 2)
                    {
                        // When this check fails, a message is logged and the timer stops with the
                        // probe widget still in the canvas.
                        if (!________xxxxx_x__xx__xx.___xxxx_xxxx___x_x_x_x(skiaTestWidget))
                        {
                            Logger._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("", "")));
                            return false;
                        }
                        // The result is read before the widget is removed and disposed, since the
                        // view belongs to that widget.
                        bool rendered = skiaTestView.__x______x_xx__x_x____();
                        rootCanvas.RemoveChild(skiaTestWidget);
                        skiaTestWidget.Dispose();
                        if (rendered)
                        {
                            Logger.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("", "")));
                        }
                        else
                        {
                            Logger.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("5\u0006\u001D\u001A¢èþþóÄØÚÕ¯è©·´\u0088\u008E\u0096×!O}wmLBQJ`#<<*\u0006\u0018Q\u0011\u000C¦ãûï\u0082ÞßÅÕ¬¢´ú\u0080\u0086\u008BÖ\u0095d~wm@ZJ\u0016O!%6<\u0012\u000E\0\u0012\\ðâþíóÂ\u008DÖÞâ\u00AD¹¤¿\u0087\u0080\u0096\u009E,", "")));
                        }
                        if (!_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.___x_xxx_x__xxxx____x_xx)
                        {
                            // The probe result is forwarded only when the flag checked above is
                            // false.
                            __x__xxx_xx_x__x__x__x_._x_xxx___x_x_xx_xx__x_(rendered);
                        }
                        return false;
                    }
                    skiaTestView.____x_x___xx_x______xx_x(new SKColor(255, 0, 0));
                    tickCount++;
                    return true;
                });
            }
            // License lookup runs off the UI thread so the splash can appear without waiting for
            // it; any exception is caught and logged.
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    // The null-conditional yields null when the collection is missing.
                    // SingleOrDefault throws if more than one entry matches, and that exception
                    // lands in the catch below.
                    WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx licenseInfo = _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__._xx_x_xxxx__x_x__x_____x?.SingleOrDefault(info => info._x_x__x___x_x__x__xxxx_x == _x__x_x__x_xxxx________x.__xx_xx_xx_x_xx___x____ && info.____xx___xxxxx_x__x___);
                    if (licenseInfo is not null)
                    {
                        _x__x_x__x_xxxx________x._x_x_xxxx_x_____x_xxx_x_(licenseInfo, false, true);
                        // Widget changes must happen on the application thread, so the refreshed
                        // status and user name are applied and the layout rebuilt there.
                        Xwt.Application.ExecuteOnApplicationThread(() =>
                        {
                            statusText = _x__x_x__x_xxxx________x.___xxxx_xxxxx_xx_xx___xx;
                            userName = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xxxx_xxxx___x_x_xx____;
                            BuildLayout();
                        }, true);
                    }
                }
                catch (Exception ex)
                {
                    Logger.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("×áÃÂÞÁÕ¬¤ñ»·\u0083\u008E\u009F\u0092mm1~pT\rAK%;13;_L", "\u00AD-¿÷\u0019\u0006È") + ex?.ToString()));
                }
            });
        }
        private void BuildLayout()
        {
            // This runs on drawingCanvas before any label is added, and it runs on every call,
            // because BuildLayout executes both at startup and again after the license refresh.
            ________xxxxx_x__xx__xx._x_x_x___xx_x__x__xxxxxx(drawingCanvas);
            string licenseKindText = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "lzø\u0007òOV"), 0, false);
            int top = (int)(___x_x_____xx__x__x__xxx.___x______xx______x____ * scale);
            int left = (int)(___x_x_____xx__x__x__xxx._____x__x_xxxx_x_xx__x_ * scale);
            // When the entry assembly has no version, only the prefix constant is shown.
            Label versionLabel = new ____xx_x______x_xx__x_(___x_x_____xx__x__x__xxx._xxxxx_x_x____x__xxxxx + Assembly.GetEntryAssembly().GetName().Version?.ToString()) { TextColor = ___x_x_____xx__x__x__xxx.__x___x_xx__x_xxxx_____ };
            versionLabel.Font = versionLabel.Font.WithSize(___x_x_____xx__x__x__xxx._xxx___xxxx__xxx_x_xx__ * scale);
            drawingCanvas.AddChild(versionLabel, left, top);
            // Advances by the scaled version font size plus 4 scaled pixels of gap.
            top += (int)(___x_x_____xx__x__x__xxx._xxx___xxxx__xxx_x_xx__ * scale + 4 * scale);
            double fontSize = ___x_x_____xx__x__x__xxx.__xxx_x____xx_x___xxxx_x * scale;
            // Expiry date
            if (_x__x_x__x_xxxx________x.____xxx_xxx_x____x_____ != -1)
            {
                Label expiryLabel = new ____xx_x______x_xx__x_(licenseKindText + DecodeString("\u0093ä", "\u0013JøgS\u0098±ÌÇÞ") +
                    string.Format(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "^K\\ZeæJ6mñ\u0083Lp"), 0, false),
                    WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxx______________x___x(_x__x_x__x_xxxx________x._xxxxxxxxxxx_xxx__x__xx, true, true, false, false)))
                {
                    TextColor = ___x_x_____xx__x__x__xxx._x___x_xx_xx_______x_x__
                };
                expiryLabel.Font = expiryLabel.Font.WithSize(fontSize);
                expiryLabel.WidthRequest = expiryLabel.MinWidth = 250;
                drawingCanvas.AddChild(expiryLabel, left, top);
            }
            // The status block starts at its own fixed offset, independent of the lines above.
            top = (int)(___x_x_____xx__x__x__xxx._x_xx_____x__xxx_____xx_ * scale);
            bool hasUserName = !string.IsNullOrEmpty(userName);
            // Moves the block up one line so that the extra user-name line still fits.
            if (hasUserName && ___x_x_____xx__x__x__xxx._x___x_xxx__xxx________x)
            {
                top -= LineHeight;
            }
            // Status
            Label statusLabel = new ____xx_x______x_xx__x_(statusText)
            {
                TextColor = ___x_x_____xx__x__x__xxx._x___x_xx_xx_______x_x__
            };
            statusLabel.Font = statusLabel.Font.WithSize(fontSize);
            drawingCanvas.AddChild(statusLabel, TextLeft, top);
            top += LineHeight;
            // Days left
            int daysLeft = -1;
            if (_x__x_x__x_xxxx________x.____xxx_xxx_x____x_____ != -1)
            {
                daysLeft = _x__x_x__x_xxxx________x.____xxx_xxx_x____x_____;
            }
            if (_x__x_x__x_xxxx________x.__xxx_xxx_x___xxx____xxx != -1)
            {
                if (_x__x_x__x_xxxx________x.__xxx_xxx_x___xxx____xxx < daysLeft || daysLeft == -1)
                {
                    daysLeft = _x__x_x__x_xxxx________x.__xxx_xxx_x___xxx____xxx;
                }
            }
            // The warning appears only when fewer than 30 days remain.
            if (daysLeft != -1 && daysLeft < 30)
            {
                string expiringText;
                // Chosen when the second counter supplied the minimum, including when both
                // counters are equal; its wording then depends on whether the license kind is
                // Subscription.
                if (daysLeft == _x__x_x__x_xxxx________x.__xxx_xxx_x___xxx____xxx)
                {
                    if (_x__x_x__x_xxxx________x._x_x____x_x_x___x___x__x == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_xxx__xxx__x_xx__x.Subscription)
                    {
                        expiringText = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", ""), 0, false);
                    }
                    else
                    {
                        expiringText = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("SwD@\\]o\t-9(\u0010E>\u0010ãâàæù", ""), 0, false);
                    }
                }
                else
                {
                    expiringText = licenseKindText;
                }
                // Exactly one day uses a fixed text; any other count is formatted into a template.
                string daysText = daysLeft == 1 ? WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "(\u009DFÏ\u0080H#À"), 0, false) : string.Format(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "\nmJ§\u009E1ÕP"), 0, false), daysLeft);
                daysText = expiringText + DecodeString("\u009C", "") + daysText;
                // When this flag is set, the whole computed text is replaced.
                if (_x__x_x__x_xxxx________x._xxxx__xx_xx_xx__x_____)
                {
                    daysText = licenseKindText + DecodeString("x", "®Õ,§rqz") + WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "£Ð¿£z"), 0, false);
                }
                Label daysLabel = new ____xx_x______x_xx__x_(daysText)
                {
                    TextColor = _xxxxx_x_x_xx___xxxx.__x__xxxx__x_x____xx__
                };
                daysLabel.Font = daysLabel.Font.WithWeight(FontWeight.Bold).WithSize(fontSize);
                // This tests the first counter directly, not daysLeft, when deciding on the larger
                // font.
                if (_x__x_x__x_xxxx________x.____xxx_xxx_x____x_____ < 8)
                {
                    daysLabel.Font = daysLabel.Font.WithSize(15 * scale);
                }
                // Unlike the expiry label, this fixed width is scaled.
                daysLabel.WidthRequest = daysLabel.MinWidth = 250 * scale;
                drawingCanvas.AddChild(daysLabel, TextLeft, top);
                top += LineHeight;
            }
            // User name
            if (hasUserName)
            {
                Label userNameLabel = new ____xx_x______x_xx__x_(userName)
                {
                    TextColor = ___x_x_____xx__x__x__xxx._x___x_xx_xx_______x_x__
                };
                userNameLabel.Font = userNameLabel.Font.WithSize(fontSize);
                drawingCanvas.AddChild(userNameLabel, TextLeft, top);
                top += LineHeight;
            }
            if (showCheckBox)
            {
                // Adds 15 scaled pixels of extra gap above the check box.
                top += (int)(15 * scale);
                // Check box
                ____xxx___x__xxxxxxx_ checkBox = new ____xxx___x__xxxxxxx_ { ___x__x_xxxx_x_x_x_x_x = ___x_x_____xx__x__x__xxx._xx_xx__x_____x__xxx_xx_ };
                // Message
                Label checkBoxLabel = new ____xx_x______x_xx__x_(checkBoxMessage)
                {
                    TextColor = ___x_x_____xx__x__x__xxx._x___x_xx_xx_______x_x__
                };
                checkBoxLabel.Font = checkBoxLabel.Font.WithSize(fontSize);
                // Either fixed scaled coordinates, with the message 25 scaled pixels below the
                // box, or inline after the box width plus 5 pixels and 2 pixels lower.
                if (___x_x_____xx__x__x__xxx.__xx____xx__x____)
                {
                    drawingCanvas.AddChild(checkBox, (int)(___x_x_____xx__x__x__xxx._xxx_xxxxx_x_x_xxxx_x__x * scale), (int)(___x_x_____xx__x__x__xxx._____x_xxx_x_xx_xx__x_ * scale));
                    drawingCanvas.AddChild(checkBoxLabel, (int)(___x_x_____xx__x__x__xxx._xxx_xxxxx_x_x_xxxx_x__x * scale), (int)(___x_x_____xx__x__x__xxx._____x_xxx_x_xx_xx__x_ * scale) + (int)(25 * scale));
                }
                else
                {
                    drawingCanvas.AddChild(checkBox, TextLeft, top);
                    drawingCanvas.AddChild(checkBoxLabel, TextLeft + checkBox.Bounds.Width + 5, top + 2);
                }
                // Returning here means the purchase button is never shown together with the check
                // box.
                return;
            }
            // Purchase button
            if ((_x__x_x__x_xxxx________x._x_x____x_x_x___x___x__x == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_xxx__xxx__x_xx__x.Subscription && !_x__x_x__x_xxxx________x.___xx_x__xxx_x_xxxxxxxx_) || !_x__x_x__x_xxxx________x._xx_xx_x__x__xx__x____xx)
            {
                Button purchaseButton = new _______x___x_xx__xxx__(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "½\u0089u/Þ»ª"), 0, false), _xx_xxxxx_xxxx__x__xxxx.__xx____x_xxxxxx___, _xx_xxxxx_xxxx__x__xxxx._x__xxxxxxxxx_xx_xx_xxxx);
                double buttonWidth = 140 * scale;
                double buttonHeight = 24 * scale;
                // The button is 140 by 24 scaled pixels and sits 5 scaled pixels below the last
                // line.
                drawingCanvas.AddChild(purchaseButton, new Rectangle(TextLeft, top + (int)(5 * scale), buttonWidth, buttonHeight));
                purchaseButton.Clicked += (sender, e) =>
                {
                    _xx_xxxxx_xxxx__x__xxxx._xx___x__x__x__xxxxxxx();
                };
            }
        }
        /// <summary>
        /// Reverses the character scrambling in literals: key supplies a seed, and each character
        /// is XORed with a mask that depends on its position. Because XOR is its own inverse, the
        /// same call with the same key also produces the encoded form.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the first four key characters, truncated to a char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask is (seed + 7i) mod 255. For example, with a
                // seed of 300, index 2 gives (300 + 14) % 255 = 59.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Static initializer, so the logger exists before any instance code logs through it.
        /// </summary>
        private static readonly ILogger Logger = ____x_xxx__xx_x___xxx_x.GetLogger(DecodeString("çÒ¤\u008A½·´\u008AÅ¶\u009Crc{ym\njPV53\n<=\u000F\u0005\u0016", "\u001Eék@\u000E"));
    }
}
