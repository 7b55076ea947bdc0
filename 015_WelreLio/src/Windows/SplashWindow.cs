using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Windows
{
    /// <summary>
    /// A borderless, non-resizable splash window. It paints a scaled bitmap and overlays labels
    /// built by BuildContent. It can also run a short Skia rendering probe and try an automatic
    /// sign-in in the background.
    /// </summary>
    public class SplashWindow : AppWindow
    {
        private Xwt.Drawing.Image splashImage;
        private Xwt.Canvas rootCanvas;
        private DrawingCanvas drawingCanvas;
        private string userName;
        private string licenseSummary;
        private string progressMessage;
        /// <summary>
        /// Set once in the constructor. When true, BuildContent shows the spinner and progress
        /// message and then returns early, so the buy button never appears alongside progress.
        /// </summary>
        private readonly bool showProgress;
        private readonly bool closeOnClick;

        /// <summary>
        /// Layout multiplier, either 1 or 0.8, fixed in Initialize before any widget is placed.
        /// Every pixel offset and font size below is multiplied by it.
        /// </summary>
        private double scale;
        private Xwt.Widget skiaTestWidget;
        private WelreLio.Skia.ISkiaTestView skiaTestView;
        /// <summary>
        /// Edge length in pixels of the square probe widget placed in the window's bottom-right
        /// corner.
        /// </summary>
        private const int SkiaTestSize = 4;
        /// <summary>
        /// Scaled values are truncated to int. For example, 18 * 0.8 = 14.4 gives a line height of
        /// 14.
        /// </summary>
        private int TextLeft { get => (int)(SplashLayout.TextLeft * scale); }
        private int LineHeight { get => (int)(18 * scale); }
        /// <summary>
        /// The image is always drawn at half of the layout scale: 0.5 when scale is 1, and 0.4 when
        /// scale is 0.8.
        /// </summary>
        private double ImageScale { get => scale * 0.5; }

        /// <summary>
        /// Static logger shared by all instances. The numbers passed with each log call are plain
        /// integers that travel with the message.
        /// </summary>
        private static readonly WelreLio.Diagnostics.Logging.ILogger Logger = WelreLio.Diagnostics.Logging.LogManager.GetLogger(DecodeString("OJLrE_,\"}\u001E\u0004\u001B\u0004\u0002\u0012ô¥ÓûÏÒÚñÕ¢¦¾¿", ""));

        /// <summary>
        /// All settings are stored before Initialize runs because BuildContent reads them. The base
        /// receives the current main window's content, or null when no main window exists.
        /// </summary>
        public SplashWindow(string userName, string licenseSummary, bool showProgress, string progressMessage, bool closeOnClick)
            : base(MainWindow.Current?.Content)
        {
            this.userName = userName;
            this.licenseSummary = licenseSummary;
            this.showProgress = showProgress;
            this.progressMessage = progressMessage;
            this.closeOnClick = closeOnClick;

            Initialize();
        }

        /// <summary>
        /// Disposing the window is how the splash closes. The click handler calls this only when
        /// closeOnClick is set.
        /// </summary>
        public void CloseSplash()
        {
            Dispose();
        }

        public override bool IsSplashWindow { get => true; }

        /// <summary>
        /// XORs each character with a mask derived from the key. The seed is the sum of the key's
        /// first four characters, and the mask at position i is (seed + 7i) % 255, so it stays in
        /// 0..254. Because XOR undoes itself, the same call maps encoded text back and forth.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();

            for(int i = 0; i < chars.Length; i ++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }



        /// <summary>
        /// Draw callback handed to DrawingCanvas. It paints the image from the top-left corner at
        /// the same size assigned to the window, so the image fills it.
        /// </summary>
        void DrawSplash(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
        {
            context.DrawImage(splashImage, 0, 0, splashImage.Width * ImageScale, splashImage.Height * ImageScale);
        }


        /// <summary>
        /// Order matters here. The image must be loaded to choose scale, scale must be set before
        /// sizing the window, and the canvases must exist before BuildContent adds labels.
        /// </summary>
        void Initialize()
        {
            App.Platform.PrepareWindow(this);
            App.Platform.ApplyWindowStyle(this);

            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;
           
            splashImage = App.ImageConverter.ToXwtImage(SplashLayout.LoadImage(DecodeString("Ðã÷ÛÒÆÇÛ\u0092\u0087¯¢³«\u0089\u009DÚ²nkv}l\u0008lVT7=~'0\u0002", "")));
            
            scale = 1;
            // Shrinks once if the drawn height would exceed the primary screen height minus 60.
            // For example, a 1600 px image is 800 at ImageScale 0.5; on a 768 px screen 800 > 708,
            // so scale becomes 0.8 and the height becomes 640. The height is not checked again
            // after this step.
            if(splashImage.Height * ImageScale > Xwt.Desktop.PrimaryScreen.Bounds.Height - 60)
            {
                scale = 0.8;
            }
            // Sized after scale is final so the window matches what DrawSplash paints.
            Width = splashImage.Width * ImageScale;
            Height = splashImage.Height * ImageScale;
            Padding = 0;
            rootCanvas = new Xwt.Canvas();
            
            Content = rootCanvas;

            drawingCanvas = new DrawingCanvas(DrawSplash);

            // The drawing canvas covers the whole root canvas. Labels go on it, while the probe
            // widget is added to the root canvas so it sits above the image.
            rootCanvas.AddChild(drawingCanvas, new Xwt.Rectangle(0, 0, Width, Height));

            drawingCanvas.ButtonReleased += (sender, args) =>
            {
                if(closeOnClick)
                {
                    CloseSplash();
                }
            };

            // First build uses the constructor's user name and license summary; the sign-in task
            // may rebuild it later.
            BuildContent();
            
            // Probe sequence: start black, then a 100 ms timer turns the probe red on the first
            // two ticks. On the third tick (about 300 ms) it evaluates the result. Returning true
            // keeps the timer running and false stops it.
            if(WelreLio.Common.DiagnosticSettings.RunSkiaTest)
            {
                skiaTestWidget = App.Platform.CreateSkiaTestWidget(this, out skiaTestView);
                rootCanvas.AddChild(skiaTestWidget, new Xwt.Rectangle(Width - SkiaTestSize - 1, Height - SkiaTestSize - 1, SkiaTestSize, SkiaTestSize));

                skiaTestView.SetColor(new SkiaSharp.SKColor(0, 0, 0));

                int tickCount = 0;
                
                Xwt.Application.TimeoutInvoke(100, () =>
                {
                    if(tickCount == 2)
                    {
                        // If the probe is not visible, only a warning is logged and the timer
                        // stops. The widget stays in place and the Skia support flag is left
                        // unchanged.
                        if(!UiHelper.IsWidgetVisible(skiaTestWidget))
                        {
                            Logger.LogWarning(WelreLio.Diagnostics.Logging.LogMessage.Format(DecodeString("", "")), 121);
                            return false;
                        }

                        bool rendered = skiaTestView.CheckRendered();
                        // The probe is removed and disposed once it has been checked, so it only
                        // exists during the test.
                        rootCanvas.RemoveChild(skiaTestWidget);
                        skiaTestWidget.Dispose();

                        if(rendered)
                        {
                            Logger.LogInfo(WelreLio.Diagnostics.Logging.LogMessage.Format(DecodeString("", "Ù\u0007<Ê¤k\u0018")), 130);
                        }
                        else
                        {
                            Logger.LogError(WelreLio.Diagnostics.Logging.LogMessage.Format(DecodeString("\\}tE\u000BSW)*/!5\u000C\u0004Q\u001E\u001Eïáñÿ\u008C\u0089÷Åßµ¤º¹\u0092È\u008B\u0084\u0094sia:H[\u000FXR0k%6\u0012\u000C\u0007\u001B\u001B£ëÿü¿ÎÌÆßµ¨¢²þ\u0097\u0089\u009D\u009Eg{yyy\u0005_[U4$+v?\u0001K\u0016\u0010óæìùùÇ\u0084", "Ú\u0001Íe=BeÎ\u008F£Ð8")), 132);
                        }

                        // A renderer forced for the session keeps its setting; otherwise the probe
                        // result decides whether Skia is marked supported.
                        if(!App.Session.RendererForced)
                        {
                            UiHelper.SetSkiaSupported(rendered);
                        }

                        return false;
                    }

                    skiaTestView.SetColor(new SkiaSharp.SKColor(255, 0, 0));
                    tickCount++;
                    
                    return true;
                });
            }

            // Auto sign-in runs off the UI thread so the splash keeps painting while signing in.
            System.Threading.Tasks.Task.Run(new Action(() =>
            {                
                try
                {

                    var accounts = App.AccountManager.Accounts;

                    // Matches the last used account only if auto-login is enabled for it. A null
                    // list yields null and skips sign-in. More than one match makes
                    // SingleOrDefault throw, which the catch below logs.
                    var autoLoginAccount = accounts?.SingleOrDefault(account => account.Id == App.LastAccountId && account.AutoLogin);

                    if(autoLoginAccount != null)
                    {
                        App.SignIn(autoLoginAccount, false, true);

                        // UI state is only touched on the application thread. The fields are
                        // refreshed from the signed-in session and then the labels are rebuilt.
                        Xwt.Application.ExecuteOnApplicationThread(new Action(() =>
                        {
                            userName = App.UserName;
                            licenseSummary = App.Session.LicenseSummary;

                            BuildContent();
                        }), true);
                    }

                }
                catch(Exception ex)
                {
                    // Any failure from the account list or sign-in is logged with the exception
                    // text appended, and the splash stays as it was.
                    Logger.LogError(WelreLio.Diagnostics.Logging.LogMessage.Format(DecodeString("", "Y\u001F0¹û\u0086å") + ex), 160);
                }
            }));
        }

        /// <summary>
        /// Clears the drawing canvas and re-adds every label, so it can run more than once. It lays
        /// out two blocks: version and expiry from VersionLeft/VersionTop, then user, days,
        /// license, progress or buy button from TextLeft/TextTop.
        /// </summary>
        void BuildContent()
        {
            UiHelper.ClearCanvas(drawingCanvas);

            string subscriptionText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("åÁÎÚÒ£å\u0093»\u008F\u0092\u009AÛ®agwxSB", ""));
            int top = (int)(SplashLayout.VersionTop * scale);
            int versionLeft = (int)(SplashLayout.VersionLeft * scale);
            
            // Uses the entry assembly's version. A null Version appends nothing after the prefix.
            var versionLabel = new SplashLabel(SplashLayout.VersionPrefix + System.Reflection.Assembly.GetEntryAssembly()!.GetName().Version?.ToString())
            {
                TextColor = SplashLayout.VersionColor
            };
            
            versionLabel.Font = versionLabel.Font.WithSize(SplashLayout.VersionFontSize * scale);
            drawingCanvas.AddChild(versionLabel, versionLeft, top);
            // Advances by the font size plus 4 scaled pixels. For example, a font size of 12 at
            // scale 0.8 gives 9.6 + 3.2 = 12.8, truncated to 12.
            top += (int)((SplashLayout.VersionFontSize * scale) + 4 * scale);

            double fontSize = SplashLayout.TextFontSize * scale;
            // A value of -1 means there is no subscription count, so the expiry date line is shown
            // only when a count exists.
            if(App.SubscriptionDaysLeft != -1)
            {
                var expiryLabel = new SplashLabel(subscriptionText + DecodeString("#4", "") + string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("û¯¬¸´\u0085Ç±\u0095\u0091sy:^ZYYE[6\u00082.\u0004", "buI\u009Eâà"), 0), WelreLio.Common.Localization.FormatDate(App.SubscriptionEndDate, true, true)))
                {
                    TextColor = SplashLayout.TextColor
                };
                expiryLabel.Font = expiryLabel.Font.WithSize(fontSize);
                expiryLabel.WidthRequest = expiryLabel.MinWidth = 250;

                drawingCanvas.AddChild(expiryLabel, versionLeft, top);
                top += LineHeight;
            }
            

            // Reset to the text block's own top, so the version block's advances never push the
            // text column down.
            top = (int)(SplashLayout.TextTop * scale);

            bool hasLicenseSummary = !string.IsNullOrEmpty(licenseSummary);

            // When a license summary will add an extra line and the layout allows it, the block
            // starts one line higher.
            if(hasLicenseSummary && SplashLayout.ShiftTextForLicense)
            {
                top -= LineHeight;
            }
            var userLabel = new SplashLabel(userName)
            {
                TextColor = SplashLayout.TextColor
            };
            userLabel.Font = userLabel.Font.WithSize(fontSize);
            drawingCanvas.AddChild(userLabel, TextLeft, top);
            top += LineHeight;

            // Takes the smaller of the subscription and trial day counts, ignoring -1. For
            // example, subscription 20 and trial 5 gives 5; subscription -1 and trial 12 gives 12;
            // both -1 stays -1 and shows no warning.
            int daysLeft = -1;
            if(App.SubscriptionDaysLeft != -1)
            {
                daysLeft = App.SubscriptionDaysLeft;
            }
            if(App.TrialDaysLeft != -1)
            {
                if(App.TrialDaysLeft < daysLeft || daysLeft == -1)
                {
                    daysLeft = App.TrialDaysLeft;
                }
            }
            
            // The alert line appears only when fewer than 30 days remain.
            if(daysLeft != -1 && daysLeft < 30)
            {
                string prefix = null;
                // When both counts are equal, this comparison makes the trial prefix win over the
                // subscription one.
                if(daysLeft == App.TrialDaysLeft)
                {
                    if(App.LicenseKind == WelreLio.Common.LicenseState.LicenseKind.Trial)
                    {
                        prefix = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "úv\u001DXy]"));
                    }
                    else
                    {
                        prefix = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("dNOYS$d\u0010:0\u0013\u0019Z7ëêõùíÀ", "\u0099ÊíÍ\u0015Ù\u00A0"));
                    }
                }
                else
                {
                    prefix = subscriptionText;
                }
                prefix += DecodeString("³", "ðR£¬");
                
                // Exactly one day uses its own text; any other count is formatted into the plural
                // template.
                string daysText = daysLeft == 1 ? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u008Aë»\u000CäZÐ/N")) : string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("]IFBZ[m\u000B37*\u0012C1\u0003òàâòíìÂ÷Û¸»", "\u0005Bkf)\u008F@")), daysLeft);
                daysText = prefix + daysText;

                // An expired subscription replaces the whole countdown text.
                if(App.IsSubscriptionExpired)
                {
                    daysText = subscriptionText + DecodeString("+", "äÐWýk«\u00ADUr") + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""));
                }
                
                var daysLabel = new SplashLabel(daysText)
                {
                    TextColor = ThemeColors.Alert
                };
                daysLabel.Font = daysLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold).WithSize(fontSize);
                
                // Tests SubscriptionDaysLeft rather than the chosen daysLeft. A value of -1 also
                // passes this test, so the larger font then applies as well.
                if(App.SubscriptionDaysLeft < 8)
                {
                    daysLabel.Font = daysLabel.Font.WithSize(15 * scale);
                }

                daysLabel.WidthRequest = daysLabel.MinWidth = 250 * scale;

                drawingCanvas.AddChild(daysLabel, TextLeft, top);
                top += LineHeight;
            }

            if(hasLicenseSummary)
            {
                var licenseLabel = new SplashLabel(licenseSummary)
                {
                    TextColor = SplashLayout.TextColor
                };

                licenseLabel.Font = licenseLabel.Font.WithSize(fontSize);

                drawingCanvas.AddChild(licenseLabel, TextLeft, top);
                top += LineHeight;
            }


            if(showProgress)
            {
                top += (int)(15 * scale);
                var spinner = new ProgressSpinner()
                {
                    SpinnerColor = SplashLayout.SpinnerColor
                };
                
                var progressLabel = new SplashLabel(progressMessage)
                {
                    TextColor = SplashLayout.TextColor
                };

                progressLabel.Font = progressLabel.Font.WithSize(fontSize);

                // The spinner either sits at a fixed layout spot with the message 25 scaled pixels
                // below it, or sits inline with the message 5 px to its right and 2 px lower.
                if(SplashLayout.UseFixedSpinnerPosition)
                {
                    drawingCanvas.AddChild(spinner, (int)(SplashLayout.SpinnerLeft * scale), (int)(SplashLayout.SpinnerTop * scale));
                    drawingCanvas.AddChild(progressLabel, (int)(SplashLayout.SpinnerLeft * scale), (int)(SplashLayout.SpinnerTop * scale) + (int)(25 * scale));
                }
                else
                {
                    drawingCanvas.AddChild(spinner, TextLeft, top);
                    drawingCanvas.AddChild(progressLabel, TextLeft + spinner.Bounds.Width + 5, top + 2);
                }

                top += LineHeight;
                return;
            }
            
            // The buy button appears for an unpurchased trial or for any unregistered install.
            if((App.LicenseKind == WelreLio.Common.LicenseState.LicenseKind.Trial && !App.HasPurchased) || !App.IsRegistered)
            {
                var buyButton = new StyledButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("îÝÓØ\u0081¯»\u00AD\u0089\u0088\u0080Û©tl`xDB`ZK", "\u009AäÞJ´yð°^Ôyõ\t"))
                                      , StoreLinks.ButtonColor
                                      , StoreLinks.ButtonTextColor);
                
                double buttonWidth = 140 * scale;
                double buttonHeight = 24 * scale;
                drawingCanvas.AddChild(buyButton, new Rectangle(TextLeft, top + (int)(5 * scale), buttonWidth, buttonHeight));

                // A click only opens the purchase page; the splash stays open.
                buyButton.Clicked += (sender, args) => { StoreLinks.OpenPurchasePage(); };
            }
        }
    }
}
