/*
 * Shows a borderless splash popup whose background image is drawn at half size, with version,
 * license, expiry, progress or purchase widgets placed over it. The constructor stores the caption
 * values and calls Initialize, which sizes the window from the image and builds the widgets once
 * through BuildContent. A background task then looks up the active license and, on the application
 * thread, refreshes the two caption fields and calls BuildContent again. When
 * StartupOptions.TestRendering is set, a tiny Skia test view is polled on a 100 ms timer to decide
 * whether hardware rendering works. Text strings are obtained through Decode before use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Core.Logging;
using WelreLio.Licensing.Models;
using WelreLio.Rendering;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Splash
{
    public class SplashWindow : PopupWindow
    {
        /// <summary>
        /// The logger name passes through Decode at type initialisation, so the key given here must
        /// have at least four characters.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("üÇÓÿ¶ª»·Î£\u008B\u0086\u0097pdb7aEA@H\u0007#040\u0001", "©LÛÖÞ-¨\u0008K´P\u0002Ú"));

        private Image _backgroundImage;
        private Canvas _rootCanvas;
        private DrawingCanvas _drawingCanvas;
        private string _licensedTo;
        private string _organization;
        private string _statusText;
        private readonly bool _showProgress;
        private readonly bool _closeOnClick;
        /// <summary>
        /// Multiplier for every position and font size; Initialize sets it to 1 or 0.8 before any
        /// widget is built.
        /// </summary>
        private double _scale;
        private Widget _skiaTestWidget;
        private ISkiaTestView _skiaTestView;
        /// <summary>
        /// Left edge for the license block, truncated to whole pixels after scaling.
        /// </summary>
        private int LeftMargin => (int)(SplashTheme.TextLeft * _scale);
        /// <summary>
        /// Side length in pixels of the rendering test view, placed one pixel in from the
        /// bottom-right corner.
        /// </summary>
        private const int TestViewSize = 4;
        /// <summary>
        /// For example 18 at scale 1, and 14 at scale 0.8 because 14.4 is truncated.
        /// </summary>
        private int LineHeight => (int)(18d * _scale);

        /// <summary>
        /// The background image is drawn at half its pixel size, so at scale 0.8 it is drawn at
        /// 0.4.
        /// </summary>
        private double ImageScale => _scale * 0.5;

        public SplashWindow(
            string licensedTo,
            string organization,
            bool showProgress,
            string statusText,
            bool closeOnClick) :
            base(MainWindow.Current?.Content)
        {
            _licensedTo = licensedTo;
            _organization = organization;
            _showProgress = showProgress;
            _statusText = statusText;
            _closeOnClick = closeOnClick;

            Initialize();
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters; for a seed of 100 the character at index 2 is XORed with 114. Applying
        /// it twice with the same key restores the text, and only the first four key characters
        /// matter.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Disposes the window; this is also what a click does when closeOnClick was passed.
        /// </summary>
        public void Dismiss()
        {
            Dispose();
        }

        public override bool IsSplashScreen => true;

        private void DrawBackground(
            Context context,
            Rectangle bounds,
            Rectangle dirtyRect)
        {
            // Draws at the scaled image size from the top-left, matching the window size set in
            // Initialize.
            context.DrawImage(_backgroundImage, 0d, 0d, _backgroundImage.Width * ImageScale, _backgroundImage.Height * ImageScale);
        }

        private void Initialize()
        {
            // Registration and platform styling come before the window properties and content are
            // set.
            App.Platform.RegisterWindow(this);
            App.Platform.ApplyWindowStyle(this);

            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;
            _backgroundImage = App.Images.Load(SplashTheme.GetImagePath(Decode("", "l¤½á\n¦")));
            _scale = 1d;
            // Only one step down is tried: a 1600-pixel image is drawn 800 tall, which exceeds 708
            // on a 768-pixel screen, so scale drops to 0.8 (640 tall) and is not checked again.
            if (_backgroundImage.Height * ImageScale > Xwt.Desktop.PrimaryScreen.Bounds.Height - 60d)
            {
                _scale = 0.8d;
            }

            // Window size is taken after the scale is final so it equals the drawn image size.
            Width = _backgroundImage.Width * ImageScale;
            Height = _backgroundImage.Height * ImageScale;
            Padding = 0;
            _rootCanvas = new Canvas();
            Content = _rootCanvas;
            // The drawing canvas paints the background and is also the parent that BuildContent
            // fills and clears.
            _drawingCanvas = new DrawingCanvas(DrawBackground);
            _rootCanvas.AddChild(_drawingCanvas, new Rectangle(0, 0, Width, Height));
            _drawingCanvas.ButtonReleased += delegate
            {
                if (_closeOnClick)
                {
                    Dismiss();
                }
            };
            // First build uses the caption values from the constructor; the license task may
            // rebuild them later.
            BuildContent();
            if (StartupOptions.TestRendering)
            {
                _skiaTestWidget = App.Platform.CreateSkiaTestView(this, out _skiaTestView);
                _rootCanvas.AddChild(_skiaTestWidget, new Rectangle(Width - TestViewSize - 1, Height - TestViewSize - 1, TestViewSize, TestViewSize));
                _skiaTestView.SetColor(new SkiaSharp.SKColor(0, 0, 0));
                // Counts timer ticks: the first two ticks set the view to red, and the third
                // (about 300 ms in) runs the check.
                int tick = 0;
                Xwt.Application.TimeoutInvoke(100, delegate
                {
                    // Returning false from any branch here stops the timer, so the check runs
                    // once.
                    if (tick == 2)
                    {
                        if (!WidgetUtil.IsShown(_skiaTestWidget))
                        {
                            Logger.Warning(LogText.Format(Decode("Öö÷ÉÉ×\u009Aµ§ïµ²\u0089\u009B\u009E\u009Cum/evMJ\u0012X..#4(\n\u0005\u001FX\u000Bãþàµ", "")), 121);
                            // When the test widget never became visible, the timer stops without
                            // removing or disposing it and without touching the rendering setting.
                            return false;
                        }

                        // The result is read before the widget is removed and disposed.
                        bool rendered = _skiaTestView.CheckRendered();
                        _rootCanvas.RemoveChild(_skiaTestWidget);
                        _skiaTestWidget.Dispose();
                        if (rendered)
                        {
                            Logger.Info(LogText.Format(Decode("C|wD\u000CRT(%.\"4\u000B\u0005R\nõäíðïÐÌÄÔ\u0091", "")), 130);
                        }
                        else
                        {
                            Logger.Error(LogText.Format(Decode("@qHI\u000FWS-&3-\t\u0008\0U\u001Aâãýýû\u0088\u008DóÉ£¹¸¾½\u0096Ì\u0097\u0088k\u007Fue>L_\u0013T.<o!2\u0016\0\u001B\u0017ç§ïûø\u0083ÂÐÊÛ±¬¦¾Â\u009B\u0095\u0099\u009Ac\u007F}uE\tC_Q0 7z\u0003\rO\u0012\u0014÷êðõÅÃ\u0080", "")), 132);
                        }

                        // The rendering preference is written from this test only while
                        // App.Settings.RenderingChecked is false.
                        if (!App.Settings.RenderingChecked)
                        {
                            RenderingSettings.SetHardwareRendering(rendered);
                        }

                        return false;
                    }

                    _skiaTestView.SetColor(new SkiaSharp.SKColor(255, 0, 0));
                    tick++;
                    return true;
                });
            }

            // License lookup runs off the UI thread so it does not block showing the splash.
            Task.Run(
                delegate
                {
                    try
                    {
                        IReadOnlyCollection<LicenseEntry> licenses = App.LicenseManager.Licenses;
                        // SingleOrDefault throws when more than one active entry matches the
                        // product; that exception reaches the catch below and is logged. A null
                        // collection or no match leaves the splash unchanged.
                        LicenseEntry license = licenses?.SingleOrDefault(entry => entry.ProductId == App.ProductId && entry.IsActive);
                        if (license is not null)
                        {
                            App.ApplyLicense(license, false, true);
                            // Field updates and the rebuild run on the application thread because
                            // they touch widgets.
                            Xwt.Application.ExecuteOnApplicationThread(
                                delegate
                                {
                                    _licensedTo = App.LicensedTo;
                                    _organization = App.Settings.LicenseOrganization;
                                    BuildContent();
                                },
                                true
                            );
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(LogText.Format(Decode("", "zæÈ\u001D/å¾(") + ex), 160);
                    }
                }
            );
        }

        private void BuildContent()
        {
            // Clearing first lets BuildContent be called again without duplicating widgets.
            WidgetUtil.RemoveChildren(_drawingCanvas);
            string licenseCaption = Strings.Get(Decode("@bsuO@\0t^,?%v\r\u0003\u0001\u0011\u001Añì", "Ra:\u0016`aÌî"), 0, false);
            int y = (int)(SplashTheme.VersionTop * _scale);
            int x = (int)(SplashTheme.VersionLeft * _scale);
            Label versionLabel = new SplashLabel(SplashTheme.VersionPrefix + Assembly.GetEntryAssembly().GetName().Version?.ToString())
            {
                TextColor = SplashTheme.VersionColor
            };
            versionLabel.Font = versionLabel.Font.WithSize(SplashTheme.VersionFontSize * _scale);
            _drawingCanvas.AddChild(versionLabel, x, y);
            // Advances past the version line by its font size plus 4 scaled pixels.
            y += (int)(SplashTheme.VersionFontSize * _scale + 4 * _scale);
            double fontSize = SplashTheme.TextFontSize * _scale;
            int daysLeft;
            // A value of -1 is treated as "no value" here and in the day counts below.
            if (App.LicenseDaysLeft != -1)
            {
                Label expiryLabel = new SplashLabel(licenseCaption + Decode("FO", "\u0013)Gäô½c\u0006xE") + string.Format(Strings.Get(Decode("ÉýúÎÆ×\u0099ÿ§£¦®Ï\u00AD\u0097\u0086\u0094wi`^@\\J", ""), 0, false), Strings.FormatDate(App.ExpirationDate, true, true, false, false)))
                {
                    TextColor = SplashTheme.TextColor
                };
                expiryLabel.Font = expiryLabel.Font.WithSize(fontSize);
                expiryLabel.WidthRequest = expiryLabel.MinWidth = 250d;
                _drawingCanvas.AddChild(expiryLabel, x, y);
                y += LineHeight;
            }

            // The license block starts from its own theme position regardless of the lines above.
            y = (int)(SplashTheme.LicenseTop * _scale);
            bool hasOrganization = !string.IsNullOrEmpty(_organization);
            if (hasOrganization && SplashTheme.MoveUpForOrganization)
            {
                // Moves the block up one line so the extra organization line still fits.
                y -= LineHeight;
            }

            Label nameLabel = new SplashLabel(_licensedTo)
            {
                TextColor = SplashTheme.TextColor
            };
            nameLabel.Font = nameLabel.Font.WithSize(fontSize);
            _drawingCanvas.AddChild(nameLabel, LeftMargin, y);
            y += LineHeight;
            // Picks the smaller of license and subscription days, ignoring -1: license 20 and
            // subscription 10 give 10; license -1 and subscription 45 give 45, which is then not
            // shown because it is not below 30.
            daysLeft = -1;
            if (App.LicenseDaysLeft != -1)
            {
                daysLeft = App.LicenseDaysLeft;
            }

            if (App.SubscriptionDaysLeft != -1 && (App.SubscriptionDaysLeft < daysLeft || daysLeft == -1))
            {
                daysLeft = App.SubscriptionDaysLeft;
            }

            if (daysLeft != -1 && daysLeft < 30)
            {
                // When both counts are equal the subscription branch is taken, and its text then
                // depends on whether the license kind is Subscription.
                string prefix = daysLeft == App.SubscriptionDaysLeft
                    ? App.LicenseKind != LicenseKind.Subscription
                        ? Strings.Get(Decode("\u0087£°´°\u0081Ãµ\u0099l\u007Fe6SONQU1,", ""), 0, false)
                        : Strings.Get(Decode("VpAKAR\u0012\u0002(>-+H=\u0006\u0014Öûùöò", "yi+\u0004ôÍTG\u001AÊýþ¦"), 0, false)
                    : licenseCaption;
                // Uses a separate string for exactly one day; other counts are formatted into a
                // string with a placeholder.
                string text = daysLeft == 1 ? Strings.Get(Decode("\u000E893\t\nZ:àæåã°àÔÃÓ³\u00AD¼\u009F³«\u0085\u0097½`q", "gÙ¥cöü\u009E7)iR¨"), 0, false)
                               : string.Format(Strings.Get(Decode("", "\u0007²@Ú±Óq~4Ñ"), 0, false), daysLeft);
                text = prefix + Decode("Ç", "çáPÍ¬ËÁ¦") + text;
                // In developer mode the warning text is replaced while keeping the warning style.
                if (App.IsDeveloperMode)
                {
                    text = licenseCaption + Decode("a", "Êý°Ç=©/") + Strings.Get(Decode("", "nßÌ^ß"), 0, false);
                }

                Label daysLabel = new SplashLabel(text)
                {
                    TextColor = Palette.Warning
                };
                daysLabel.Font = daysLabel.Font.WithWeight(FontWeight.Bold).WithSize(fontSize);
                // This size test reads App.LicenseDaysLeft directly, not the combined daysLeft.
                if (App.LicenseDaysLeft < 8)
                {
                    daysLabel.Font = daysLabel.Font.WithSize(15d * _scale);
                }

                daysLabel.WidthRequest = daysLabel.MinWidth = 250d * _scale;
                _drawingCanvas.AddChild(daysLabel, LeftMargin, y);
                y += LineHeight;
            }

            if (hasOrganization)
            {
                Label organizationLabel = new SplashLabel(_organization)
                {
                    TextColor = SplashTheme.TextColor
                };
                organizationLabel.Font = organizationLabel.Font.WithSize(fontSize);
                _drawingCanvas.AddChild(organizationLabel, LeftMargin, y);
                y += LineHeight;
            }

            if (_showProgress)
            {
                y += (int)(15d * _scale);
                Spinner spinner = new Spinner
                {
                    Color = SplashTheme.SpinnerColor
                };
                Label statusLabel = new SplashLabel(_statusText)
                {
                    TextColor = SplashTheme.TextColor
                };
                statusLabel.Font = statusLabel.Font.WithSize(fontSize);
                // Either the theme's fixed spinner position, with the status 25 scaled pixels
                // below it, or inline after the license lines with the status 5 pixels right of
                // the spinner.
                if (SplashTheme.ProgressAtFixedPosition)
                {
                    _drawingCanvas.AddChild(spinner, (int)(SplashTheme.ProgressLeft * _scale), (int)(SplashTheme.ProgressTop * _scale));
                    _drawingCanvas.AddChild(statusLabel, (int)(SplashTheme.ProgressLeft * _scale), (int)(SplashTheme.ProgressTop * _scale) + (int)(25d * _scale));
                }
                else
                {
                    _drawingCanvas.AddChild(spinner, LeftMargin, y);
                    _drawingCanvas.AddChild(statusLabel, LeftMargin + spinner.Bounds.Width + 5d, y + 2);
                }

                y += LineHeight;
            }
            else if (App.LicenseKind == LicenseKind.Subscription && !App.HasActiveSubscription || !App.IsRegistered)
            {
                Button buyButton = new ColoredButton(Strings.Get(Decode("áÜÐÙ\u0086®¸¬¶\u0089\u0083Ú®smcy{Cc[L", ""), 0, false), Store.ButtonColor, Store.ButtonTextColor);
                _drawingCanvas.AddChild(buyButton, new Rectangle(LeftMargin, y + (int)(5d * _scale), 140d * _scale, 24d * _scale));
                buyButton.Clicked += delegate
                {
                    Store.OpenPurchasePage();
                };
            }
        }
    }
}
