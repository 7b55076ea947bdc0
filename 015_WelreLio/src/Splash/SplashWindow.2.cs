/*
 * Shows a borderless, fixed-size splash window. It is sized to a bundled image and overlays labels
 * for the version, licence and trial or subscription status, with an optional progress spinner or
 * a purchase button. The constructor stores the texts and calls Build, which loads the image,
 * picks a scale, creates the canvas and places the labels through LayoutTexts. Build also starts a
 * background task that looks up a valid licence, activates it and then, on the application thread,
 * swaps in new primary and secondary texts and reruns LayoutTexts. When a startup flag is set, a
 * timer checks a small Skia test view, logs the result and may update the render settings.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SkiaSharp;
using WelreLio.Controls;
using WelreLio.Licensing;
using WelreLio.Logging;
using WelreLio.SkiaCommon;
using WelreLio.Sys;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Splash
{
    /// <summary>
    /// Application window used as the splash screen; all layout depends on _scale, which is chosen
    /// once in Build from the image height and the primary screen height.
    /// </summary>
    public class SplashWindow : AppWindow
    {
        private static readonly ILogger Logger =
            LogManager.GetLogger("");

        private Image _splashImage;

        private Canvas _rootCanvas;

        private DrawingCanvas _imageCanvas;

        private string _primaryText;

        private string _secondaryText;

        private string _progressText;

        private readonly bool _showProgress;

        private readonly bool _closeOnClick;

        /// <summary>
        /// Either 1.0 or 0.8, set in Build before any size or position is computed; every layout
        /// value in LayoutTexts is multiplied by it.
        /// </summary>
        private double _scale;

        private Widget _testViewWidget;

        private ISkiaTestView _testView;

        /// <summary>
        /// Extra gap in unscaled pixels added below the version line; multiplied by _scale where it
        /// is used.
        /// </summary>
        private const int LineSpacing = 4;

        /// <summary>
        /// Left edge of the info texts, truncated to whole pixels, for example a layout value of 75
        /// at scale 0.8 gives 60.
        /// </summary>
        private int TextLeft
        {
            get
            {
                return (int)((double)SplashLayout.TextLeft*
                             _scale);
            }
        }

        /// <summary>
        /// Vertical step between text lines: 18 at scale 1.0, and 14 at scale 0.8 because 14.4 is
        /// truncated.
        /// </summary>
        private int LineHeight
        {
            get
            {
                return (int)(18.0*
                             _scale);
            }
        }

        /// <summary>
        /// The image is always drawn at half of _scale, so at scale 1.0 a 1000x600 image shows as
        /// 500x300.
        /// </summary>
        private double ImageScale
        {
            get
            {
                return _scale*
                       0.5;
            }
        }

        /// <summary>
        /// The owner passed to the base window is the main window's content, or null when there is
        /// no main window yet.
        /// </summary>
        public SplashWindow(string primaryText,
            string secondaryText,
            bool showProgress,
            string progressText,
            bool closeOnClick) : base(
            MainApp.MainWindow?.Content)
        {
            _primaryText =
                primaryText;
            _secondaryText =
                secondaryText;
            _showProgress =
                showProgress;
            _progressText =
                progressText;
            _closeOnClick =
                closeOnClick;
            // Build runs last because LayoutTexts reads the text and flag fields assigned above.
            Build();
        }

        /// <summary>
        /// Derives a one-character seed from the first four key characters and XORs each character
        /// with that seed plus seven times its index, taken modulo 255; applying it twice with the
        /// same key gives back the input.
        /// </summary>
        private static string DecodeString(
            string value,
            string key)
        {
            // The four characters are added as integers and the sum is truncated to a 16-bit char
            // before it is used as the seed.
            var seed =
                (char)
                (key[0] + key[1] +
                 key[2] + key[3]);

            var chars = value.ToCharArray();

            for (var index = 0;
                index < chars.Length;
                index++)
            {
                // The mask changes with position, so equal input characters at different indexes
                // give different output characters.
                chars[index] =
                    (char)
                    (chars[index] ^ (seed + index*7)%255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Closing the splash means disposing the window; the click handler in Build calls this
        /// when _closeOnClick is set.
        /// </summary>
        public void CloseSplash()
        {
            Dispose();
        }

        /// <summary>
        /// Always true, so the splash window asks for action item commands to be blocked while it
        /// is the active window.
        /// </summary>
        public override bool ShouldPreventActionItemCommands
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Draw routine for the image canvas; it ignores the dirty rectangle and always repaints
        /// the whole image from the origin at ImageScale with full opacity.
        /// </summary>
        private void DrawImage(Context context,
            Rectangle dirtyRect,
            Rectangle bounds)
        {
            context.DrawImage(_splashImage, 0.0,
                0.0, _splashImage.Width*
                     ImageScale,
                _splashImage.Height*
                ImageScale, 1.0);
        }

        private void Build()
        {
            WindowUtils.ApplyIcon(this);
            WindowUtils.ApplyTheme(this);
            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;
            // The resource name comes from DecodeString and is mapped through SplashLayout before
            // the image is loaded.
            _splashImage =
                ImageResources.LoadImage(SplashLayout.
                GetImageResourceName(
                    DecodeString(
                        "øÛß\u0083º®¿³Ê¯\u0097\u008Aj|`f3mFS^%4`" +
                        "\u0014>\u000C\u001F\u0005V\u000Fèê",
                        "±äû\u001A\u0085M\u000C«~K\u000B")));
            // Start from full scale and drop to 0.8 only when the half-size image would not fit
            // the primary screen with 60 pixels to spare, for example a 1600-pixel-high image (800
            // shown) on a 768-pixel screen.
            _scale =
                1.0;
            if (_splashImage.Height*
                ImageScale >
                Desktop.PrimaryScreen.Bounds.Height - 60.0)
            {
                _scale = 0.8;
            }
            // The window size uses the final scale, so after shrinking the same 1600-pixel image
            // gives a window 640 pixels high.
            Width =
                _splashImage.Width*
                ImageScale;
            Height =
                _splashImage.Height*
                ImageScale;
            Padding = 0.0;
            _rootCanvas = new Canvas();
            Content = _rootCanvas;
            // Labels, the spinner and the button are children of this drawing canvas, so
            // LayoutTexts can clear and rebuild them without touching the image.
            _imageCanvas = new DrawingCanvas(
                new DrawingCanvas.DrawRoutine(
                    DrawImage));
            _rootCanvas.AddChild(_imageCanvas,
                new Rectangle(0.0, 0.0, Width, Height));
            // A click closes the splash only when the caller asked for it; otherwise the release
            // is ignored.
            _imageCanvas.ButtonReleased +=
                (sender, args) =>
                {
                    if (_closeOnClick)
                    {
                        CloseSplash();
                    }
                };
            LayoutTexts();
            // Optional rendering self-test: a 4x4 Skia view is placed one pixel inside the
            // bottom-right corner, and a timer later reads back the colour it drew.
            if (WelreLio.Sys.StartupFlags.TestSkiaRendering)
            {
                _testViewWidget =
                    WindowUtils.CreateSkiaTestView(
                        this,
                        out _testView);
                _rootCanvas.AddChild(_testViewWidget,
                    new Rectangle(Width - 4.0 -
                                  1.0,
                        Height - 4.0 -
                        1.0, 4.0, 4.0));
                _testView.SetColor(new SKColor(0, 0, 0));
                // Counts timer ticks; it is captured by the closure, so it persists across
                // callbacks.
                var tickCount =
                    0;
                // The callback runs every 100 ms while it returns true. On the first two ticks it
                // sets the colour to red and counts up. On the third tick, about 300 ms in, it
                // performs the check and returns false to stop.
                Application.TimeoutInvoke(
                    100,
                    () =>
                    {
                        if (tickCount == 2)
                        {
                            // If the view has not been rendered by then, only a warning is logged
                            // and the timer stops; the test widget stays in place and the render
                            // settings are left unchanged.
                            if (!WidgetHelper.IsRendered(_testViewWidget))
                            {
                                Logger.Warn(
                                    LogText.Format(
                                        DecodeString(
                                            "\u000C013\u0003\tT\u000Fí©óøóÕÀÖÎ¤è¼½"
                                            + "´\u0085Ë\u0093\u0097henbtKE\u0012M%4:{",
                                            "")), 121);
                                return false;
                            }
                            // The colour is read back before the widget is removed and disposed.
                            var rendered =
                                _testView.CheckRenderedColor();
                            _rootCanvas.RemoveChild(
                                _testViewWidget);
                            _testViewWidget.Dispose();
                            if (rendered)
                            {
                                Logger.Info(LogText.Format(
                                    DecodeString(
                                        " \u0011èé¯÷óÍÆÓÍ©¨\u00A0õ¯\u0096\u0089\u0092" +
                                        "\u009Dsth`p\r",
                                        "%ÖÀ¶D\u0019îh")), 130);
                            }
                            else
                            {
                                Logger.Error(LogText.Format(
                                    DecodeString(
                                        "ýÞÕ¢ê°¶¶\u008B\u008C\u0080\u0092ld1~~OAQ_li" +
                                        "\u0017%?\u0015\u0004\u001A\u0019ò¨ëäôÒÎÀ" +
                                        "\u0099©´î»³\u0097Ê\u0086\u0097rlg{{\u0003K_" +
                                        "\\\u001F.,&?\u0015\u0008\u0002\u0012^÷éýþÄÚÆ" +
                                        "ØÚä¸º¶\u0095\u008B\u008AÕ\u009Ea+vpSFL" +
                                        "YY'd", "")),
                                    132);
                            }
                            // A user choice to force Skia takes precedence, so the availability
                            // flag is only updated from the test result when Skia was not forced.
                            if (!AppInfo.SkiaForcedByUser)
                            {
                                RenderSettings.SetSkiaAvailable(
                                    rendered);
                            }
                            return false;
                        }
                        _testView.SetColor(new SKColor(255, 0, 0));
                        tickCount++;
                        return true;
                    });
            }
            // Licence lookup runs off the UI thread so the splash can appear without waiting for
            // it.
            Task.Run(() =>
            {
                try
                {
                    // SingleOrDefault gives null when the list is null or has no valid licence for
                    // this product, and throws when more than one matches; that exception is
                    // caught and logged below.
                    var license =
                        LicenseManager.Account.Licenses?.SingleOrDefault(
                            (candidate) =>
                                candidate.ProductId ==
                                LicenseManager.ProductId &&
                                candidate.IsValid);
                    if (license !=
                        null)
                    {
                        LicenseManager.ActivateLicense(
                            license, false);
                        // Widgets may only change on the application thread, so the new texts and
                        // the relayout are marshalled there.
                        Application.ExecuteOnApplicationThread(() =>
                        {
                            _primaryText =
                                LicenseManager.LicenseeName;
                            _secondaryText =
                                AppInfo.LicenseDescription;
                            LayoutTexts();
                        }, true);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure during lookup or activation is logged together with the
                    // exception text, and the splash keeps its original texts.
                    Logger.Error(LogText.Format(
                            DecodeString("iKY$8;?2\nK\u0011\u0011åäåüòÄ\u008A××Íæ¸¤¼\u0090\u0088\u0094\u0092Ä&", "þ7/ÆzÌ)6`©X") +
                            ex), 160);
                }
            });
        }

        /// <summary>
        /// Rebuilds every overlay widget from the current fields and licence state. It is called
        /// once from Build and again after a background licence activation, so it must start from
        /// an empty canvas.
        /// </summary>
        private void LayoutTexts()
        {
            // Clearing first keeps a second call from stacking duplicate labels over the first
            // set.
            WidgetHelper.RemoveAllChildren(_imageCanvas);
            Color textColor = new Color(1.0, 1.0, 1.0, 0.7);
            string trialText = Localizer.GetText(DecodeString("", "O¿\u009CÒm\u0007ÞY"), 0, false);

            // The version line is placed at its own scaled layout position, independent of the
            // info block below.
            int top = (int) (SplashLayout.
                             VersionTop*
                             _scale);
            int left = (int) (SplashLayout.
                            VersionLeft*
                            _scale);
            var versionLabel = new SplashLabel(
                SplashLayout.
                    VersionPrefix +
                Assembly.
                    GetEntryAssembly().
                    GetName().Version?.ToString())
            {
                TextColor = textColor
            };
            versionLabel.Font = versionLabel.Font.
                WithSize(SplashLayout.
                    VersionFontSize*
                    _scale);
            _imageCanvas.AddChild(versionLabel, left, top);
            // Moves down by the version font height plus the scaled spacing, for example 10 + 4 =
            // 14 at scale 1.0.
            top +=
                (int)
                (SplashLayout.
                     VersionFontSize*
                 _scale +
                 LineSpacing*
                 _scale);
            double fontSize =
                SplashLayout.
                TextFontSize*
                _scale;
            // A value of -1 means no trial, so the expiry date line appears only while a trial
            // count exists.
            if (LicenseManager.
                TrialDaysLeft != -1)
            {
                var expiryLabel =
                    new SplashLabel(
                        trialText +
                        DecodeString(
                            "õÂ",
                            "Z\rh\u000C\u0095S3zg\u009DÙÙ") +
                        string.Format(
                            Localizer.
                            GetText(
                                DecodeString(
                                    "", "QÑ\u0087ÑÊ\u007Fs"),
                                0,
                                false),
                            Localizer.
                            FormatDate(
                                LicenseManager.
                                TrialExpiry,
                                true,
                                true,
                                false,
                                false)))
                    {
                        TextColor = textColor
                    };
                expiryLabel.Font = expiryLabel.Font.
                    WithSize(fontSize);
                expiryLabel.WidthRequest = expiryLabel.MinWidth = 250.0;
                _imageCanvas.AddChild(expiryLabel, left, top);
                top +=
                    LineHeight;
            }
            // The info block restarts at its own scaled top, whatever lines were placed above.
            top =
                (int)(SplashLayout.
                      InfoTop*
                      _scale);
            bool hasSecondaryText =
                !string.
                    IsNullOrEmpty(_secondaryText);
            // When the layout requests it, a second line moves the block up by one LineHeight so
            // both lines fit in the same area.
            if (hasSecondaryText &&
                SplashLayout.ShiftUpForSecondLine)
            {
                top -= LineHeight;
            }
            var primaryLabel = new SplashLabel(_primaryText)
            {
                TextColor = textColor
            };
            primaryLabel.Font = primaryLabel.Font.WithSize(fontSize);
            _imageCanvas.AddChild(primaryLabel, TextLeft,
                top);
            top += LineHeight;
            // Picks the smaller of the trial and subscription day counts, ignoring -1. For
            // example, trial 10 and subscription 5 give 5, and trial -1 and subscription 20 give
            // 20.
            var daysLeft = -1;
            if (LicenseManager.
                TrialDaysLeft != -1)
            {
                daysLeft =
                    LicenseManager.
                        TrialDaysLeft;
            }
            if (LicenseManager.
                SubscriptionDaysLeft != -1)
            {
                if (LicenseManager.
                    SubscriptionDaysLeft < daysLeft || daysLeft == -1)
                {
                    daysLeft =
                        LicenseManager.
                            SubscriptionDaysLeft;
                }
            }
            // The countdown is shown only when fewer than 30 days remain.
            if (daysLeft != -1 &&
                daysLeft < 30)
            {
                string prefix;
                // Equal counts are treated as a subscription countdown; the prefix then depends on
                // the edition, otherwise the trial text is used.
                if (daysLeft ==
                    LicenseManager.
                    SubscriptionDaysLeft)
                {
                    if (LicenseManager.
                        Edition ==
                        ProductInfo.
                        Edition.
                        Advanced)
                    {
                        prefix =
                            Localizer.
                                GetText(
                                    DecodeString(
                                        "y-*>6\u0007I/\u0017\u0013öþ¿ÈíÉùÆÒ£¥",
                                        "O¨óQÈ¿b,\u008F"),
                                    0,
                                    false);
                    }
                    else
                    {
                        prefix =
                            Localizer.
                                GetText(
                                    DecodeString(
                                        "", "ÈSB%$o\u0096C"),
                                    0,
                                    false);
                    }
                }
                else
                {
                    prefix = trialText;
                }
                // One day uses its own text; any other count is formatted into a text with a
                // placeholder, for example 5 days.
                string message =
                    daysLeft == 1
                        ? Localizer.
                            GetText(
                                DecodeString("", "«á7\u009Eî/IUt_"), 0,
                                false)
                        : string.
                            Format(Localizer.
                                GetText(
                                    DecodeString(
                                        "F`q{qB\u0002rX.=;x\u0018\u001C\u001B\u001B\u000BåôÇûØÂÓÂ",
                                        ""),
                                    0,
                                    false),
                                daysLeft);
                message =
                    prefix +
                    DecodeString(
                        "Ù", "ÏM8¤Ï\u0004Ü") +
                    message;
                // An expired trial replaces the whole countdown message with the trial text and an
                // expiry notice.
                if (LicenseManager.IsTrialExpired)
                {
                    message =
                        trialText +
                        DecodeString(
                            "]",
                            "£0l=`XP\u0085") +
                        Localizer.
                            GetText(
                                DecodeString(
                                    "",
                                    "<:\u001Bá\u009919©\u0088Ù[ZYå"),
                                0,
                                false);
                }
                var statusLabel = new SplashLabel(message)
                {
                    TextColor =
                        ThemeColors.Highlight
                };
                statusLabel.Font = statusLabel.Font.WithWeight(FontWeight.Bold).WithSize(fontSize);
                // This check reads only TrialDaysLeft, so -1 also passes it and a
                // subscription-only countdown gets the 15-point size as well.
                if (LicenseManager.
                    TrialDaysLeft < 8)
                {
                    statusLabel.Font =
                        statusLabel.Font.WithSize(15.0*
                                                  _scale);
                }
                statusLabel.WidthRequest =
                    250.0*
                    _scale;
                statusLabel.MinWidth =
                    250.0*
                    _scale;
                _imageCanvas.AddChild(statusLabel,
                    TextLeft, top);
                top +=
                    LineHeight;
            }
            if (hasSecondaryText)
            {
                var secondaryLabel = new SplashLabel(_secondaryText)
                {
                    TextColor = textColor
                };
                secondaryLabel.Font = secondaryLabel.Font.WithSize(fontSize);
                _imageCanvas.AddChild(secondaryLabel, TextLeft,
                    top);
                top += LineHeight;
            }
            // When progress is shown, the spinner and its text are placed and the method returns,
            // so the purchase button is never added alongside them.
            if (_showProgress)
            {
                top += (int)(15.0*
                             _scale);
                var spinner = new ProgressSpinner
                {
                    SpinnerSize =
                        SplashLayout.SpinnerSize
                };
                var progressLabel = new SplashLabel(_progressText)
                {
                    TextColor = textColor
                };
                progressLabel.Font = progressLabel.Font.WithSize(fontSize);
                // Either both go to a fixed scaled position with the text 25 scaled pixels below
                // the spinner, or they flow after the texts with the label to the right of the
                // spinner.
                if (SplashLayout.
                    ProgressAtFixedPosition)
                {
                    _imageCanvas.AddChild(spinner,
                        (int)(SplashLayout.ProgressLeft*
                              _scale),
                        (int)(SplashLayout.ProgressTop*
                              _scale));
                    _imageCanvas.AddChild(progressLabel,
                        (int)(SplashLayout.ProgressLeft*
                              _scale),
                        (int)(SplashLayout.ProgressTop*
                              _scale) +
                        (int)(25.0* _scale));
                }
                else
                {
                    _imageCanvas.AddChild(spinner, TextLeft,
                        top);
                    // The label starts 5 pixels after the spinner's width and 2 pixels lower so
                    // that it lines up with the spinner.
                    _imageCanvas.AddChild(progressLabel,
                        TextLeft +
                        spinner.Bounds.Width + 5.0,
                        top +
                        2);
                }
                return;
            }
            // Since && binds tighter than ||, the button appears for the Advanced edition without
            // a subscription, or whenever the product is unlicensed.
            if (LicenseManager.
                    Edition ==
                ProductInfo.
                Edition.Advanced &&
                !LicenseManager.
                    HasSubscription ||
                !LicenseManager.
                    IsLicensed)
            {
                var buyButton = new FlatButton(Localizer.
                    GetText(
                        DecodeString(
                            "", ""), 0,
                        false),
                    PurchaseHelper.
                        ButtonColor,
                    PurchaseHelper.
                        ButtonHoverColor);
                double buttonWidth =
                    140.0*
                    _scale;
                double buttonHeight =
                    24.0*
                    _scale;
                // The button sits 5 scaled pixels below the last line at 140x24 scaled, and
                // clicking it opens the purchase page.
                _imageCanvas.AddChild(buyButton,
                    new Rectangle(TextLeft,
                        top +
                        (int)(5.0*
                              _scale),
                        buttonWidth, buttonHeight));
                buyButton.Clicked += (sender, args) =>
                    {
                        PurchaseHelper.OpenPurchasePage();
                    };
            }
        }
    }
}
