/*
 * Shows a borderless startup splash window whose background is a scaled image, with version, user,
 * trial or subscription warnings, account, status and upgrade controls laid over it. Initialize
 * sizes the window from the image and screen, hooks click-to-close and calls BuildContent, which
 * clears and rebuilds every overlay control from the current fields and AppState. An optional
 * rendering check runs on a 100 ms UI timer against a tiny widget in the corner and stores its
 * result. A background task then loads the active account and, on the application thread,
 * refreshes the user and account text and calls BuildContent again.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SkiaSharp;
using WelreLio.UI;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Startup
{
    /// <summary>
    /// Splash dialog; the scale field, set once in Initialize, drives every size and offset, and
    /// overlay controls live on drawingCanvas so they can be cleared and rebuilt.
    /// </summary>
    public class SplashWindow : BrainDialogWindow
    {
        private Image splashImage;
        private Canvas rootCanvas;
        private DrawingCanvas drawingCanvas;
        private string userText;
        private string accountText;
        private string statusMessage;
        private readonly bool showStatusMessage;
        private readonly bool closeOnClick;
        private double scale;
        private Widget skiaTestWidget;
        private WelreLio.Rendering.ISkiaTestView skiaTestView;

        private const int SkiaTestSize = 4;

        /// <summary>
        /// Horizontal start of the info block, scaled and truncated to whole pixels.
        /// </summary>
        private int TextLeft => (int)(SplashTheme.TextLeft *
                                      scale);

        /// <summary>
        /// Spacing between info lines; 18 at full scale, 14 (truncated from 14.4) at scale 0.8.
        /// </summary>
        private int LineHeight => (int)(18 * scale);

        /// <summary>
        /// The image is always drawn at half of scale, so at scale 1 a 1200-pixel image draws 600
        /// pixels wide.
        /// </summary>
        private double ImageScale => scale * 0.5;

        /// <summary>
        /// The main window's content, or null when there is no main window, is passed to the base
        /// as owner. The fields must be set before Initialize, because BuildContent reads them
        /// while it runs.
        /// </summary>
        public SplashWindow(string userText, string accountText,
                            bool showStatusMessage, string statusMessage,
                            bool closeOnClick) : base(MainWindowHost.MainWindow
                                                          ?.Content)

        {
            this.userText = userText;
            this.accountText = accountText;
            this.showStatusMessage = showStatusMessage;
            this.statusMessage = statusMessage;
            this.closeOnClick = closeOnClick;

            Initialize();
        }

        /// <summary>
        /// Closing is done by disposing the window, so it can't be shown again afterwards.
        /// </summary>
        public void CloseSplash() => Dispose();

        public override bool IsChromeless => true;

        /// <summary>
        /// Repaints the whole image from the origin at ImageScale, whatever the dirty area.
        /// </summary>
        private void DrawBackground(Context context, Rectangle dirtyRect,
                                    Rectangle bounds) =>
            context.DrawImage(splashImage, 0, 0,
                              splashImage.Width * ImageScale,
                              splashImage.Height * ImageScale);

        /// <summary>
        /// Sets up window flags, size, canvases and click handling, then starts the optional
        /// rendering check and the background account load; BuildContent must run after
        /// drawingCanvas exists because it clears and fills it.
        /// </summary>
        private void Initialize()
        {
            AppState.Windows.ApplyIcon(this);
            AppState.Windows.CenterOnScreen(this);

            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;

            splashImage =
                AppState.Images.Load(
                    SplashTheme.ResolveImagePath("ÅÀdSVZW¦ß÷fZÄS\bØèoó.DVÊÌÁÅÂô¿·²¨­¶óÈÅÆÏÙH%ÛúÛô¤üúß´²³_ÖE2&6%#Ë´Æ»»¸õù÷ÓÇÈÕñH\u0001ZW¤­¯mZ_KOJGL[Ûþ×WQYQ8#BÈò¯¹mÚÔ"));
            // Scale drops to 0.8 only when the half-size image would not fit the primary screen
            // with 60 pixels spare: an image 2000 tall draws 1000, which fails on a 900-pixel
            // screen (limit 840), so it draws at 800.
            scale = 1;
            if (splashImage.Height * ImageScale > Desktop.PrimaryScreen.Bounds.Height - 60)
                scale = 0.8;
            // Window size follows the final ImageScale, so it matches the drawn background
            // exactly.
            Width = splashImage.Width * ImageScale;
            Height = splashImage.Height * ImageScale;
            Padding = 0;

            rootCanvas = new Canvas();
            Content = rootCanvas;

            drawingCanvas = new DrawingCanvas(DrawBackground);
            // The drawing canvas covers the whole window, so a click anywhere on the image reaches
            // the release handler.
            rootCanvas.AddChild(drawingCanvas, new Rectangle(0, 0, Width, Height));
            drawingCanvas.ButtonReleased += (sender, args) =>
            {
                // With closeOnClick false the window stays until CloseSplash is called elsewhere.
                if (closeOnClick) CloseSplash();
            };

            BuildContent();

            // The test widget sits in the bottom-right corner, SkiaTestSize pixels square and
            // inset by one pixel, and starts black.
            if (WelreLio.Common.RenderingSettings.RunSkiaTest)
            {
                skiaTestWidget =
                    AppState.Windows.CreateSkiaTestWidget(this,
                                                          out skiaTestView);
                rootCanvas.AddChild(skiaTestWidget,
                                    new Rectangle(Width - SkiaTestSize - 1,
                                                  Height - SkiaTestSize - 1,
                                                  SkiaTestSize,
                                                  SkiaTestSize));
                skiaTestView.SetColor(new SKColor(0, 0, 0));
                int testTicks = 0;
                // The callback repeats while it returns true. On ticks 0 and 1 it turns the widget
                // red and counts; on tick 2, about 300 ms in, it checks the result and stops.
                Application.TimeoutInvoke(100, () =>
                {
                    switch (testTicks)
                    {
                        case 2:
                        {
                            // If the widget was never realized the check is abandoned after a
                            // warning, leaving the widget in place and storing no result.
                            if (!WidgetUtil.IsRealized(skiaTestWidget))
                            {
                                Log.Warn(WelreLio.Logging.LogText.Format("©¤\u008E²ª±³½¡\u008C\b¶ÿ¥æë²ó",
                                                                         Array.Empty<object>()), 111);
                                return false;
                            }

                            // Verification happens before the widget is removed and disposed,
                            // since it needs the rendered widget.
                            var renderedCorrectly = skiaTestView.VerifyRendering();
                            rootCanvas.RemoveChild(skiaTestWidget);
                            skiaTestWidget.Dispose();

                            if (renderedCorrectly)
                            {
                                Log.Info(WelreLio.Logging.LogText.Format("¯µ(xMBI?UZVY\u001C",
                                                                         Array.Empty<object>()), 120);
                            }
                            else
                            {
                                Log.Error(WelreLio.Logging.LogText.Format("ú×ïÙÿ¦§óïî+xtpqy)[/WYQ\\Zª±³½§©ØìØðèçÔê«§ú¡:QOa=_XZ0/\u001C[^<m2cqtlMA>>??.",
                                                                          Array.Empty<object>()), 122);
                            }

                            // A locked preference keeps an earlier stored result; the outcome is
                            // still logged.
                            if (!AppState.Preferences.SkiaTestResultLocked)
                            {
                                SkiaTestResults.Store(renderedCorrectly);
                            }

                            return false;
                        }
                    }

                    skiaTestView.SetColor(new SKColor(255, 0, 0));
                    testTicks++;

                    return true;
                });
            }

            // Account lookup runs off the UI thread. SingleOrDefault throws when more than one
            // active entry matches the current user, and that exception, like any other here, is
            // logged and the splash keeps its original text.
            Task.Run(() =>
            {
                try
                {
                    var accounts = AppState.AccountRegistry.Accounts;
                    var account = accounts?.SingleOrDefault(entry =>
                                                                entry.UserId ==
                                                                AppState.CurrentUserId &&
                                                                entry.IsActive);
                    if (account != null)
                    {
                        AppState.ApplyAccount(account, false, true);
                        // Field updates and the rebuild are sent to the application thread because
                        // they touch widgets.
                        Application.ExecuteOnApplicationThread(() =>
                        {
                            userText = AppState.UserDisplayText;
                            accountText = AppState.Preferences.AccountSummary;

                            BuildContent();
                        }, true);
                    }
                }
                catch (Exception e)
                {
                    Log.Error(WelreLio.Logging.LogText.Format(
                                  "òÄü¿±þ±ÒÓÓÐÐË£¹º!cnt*UWG[HBV\\ÁÇÓÀÞ$v\u0004^Y&&²¿·§sã\u0083\u007f\u008D\u0087\u0084" + e,
                                  Array.Empty<object>()), 150);
                }
            });
        }

        /// <summary>
        /// Each character is XORed with (seed + 7·i) mod 255, where seed is the sum of the first
        /// four key characters, so only those four matter; for key "ABCD" the seed is 266, giving
        /// masks 11, 18, 25 for the first three characters. Applying it twice with the same key
        /// restores the input.
        /// </summary>
        private static string Unscramble(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Rebuilds all overlay controls from scratch, so it can be called again after the text
        /// fields change. Layout is top-down: version, optional expiry, then the info block from
        /// InfoTop.
        /// </summary>
        private void BuildContent()
        {
            WidgetUtil.ClearChildren(drawingCanvas);
            string trialLabel = WelreLio.Common.Strings.Get(Unscramble("\u008D¹¶²\u008A\u008BÝ»`fec0wI__ ;*", "GkÏGRØ9ó®D·6"), 0, false);
            int top = (int)(SplashTheme.VersionTop * scale);
            int left = (int)(SplashTheme.VersionLeft * scale);

            Label versionLabel = new SplashLabel(SplashTheme.VersionPrefix + Assembly.GetEntryAssembly().GetName().Version?.ToString())
            {
                TextColor = SplashTheme.VersionColor
            };
            versionLabel.Font = versionLabel.Font.WithSize(SplashTheme.VersionFontSize * scale);
            drawingCanvas.AddChild(versionLabel, left, top);
            // Moves down by the version font height plus 4, both scaled, so the expiry line sits
            // just under the version.
            top += (int)(SplashTheme.VersionFontSize * scale + 4 * scale);

            double fontSize = SplashTheme.TextFontSize * scale;
            // TrialDaysLeft of -1 means no trial, and then no expiry line is added.
            if (AppState.TrialDaysLeft != -1)
            {
                Label expiryLabel = new SplashLabel(trialLabel + Unscramble("x}", "ÏÂ\u0006½ðòL") +
                                                    string.Format(WelreLio.Common.Strings.Get(Unscramble("", "5Î½\u008Fi¥Òlò²\u001C"), 0, false),
                                                                  WelreLio.Common.Strings.FormatDate(AppState.ExpirationDate, true, true, false, false)))
                {
                    TextColor = SplashTheme.TextColor
                };
                expiryLabel.Font = expiryLabel.Font.WithSize(fontSize);
                expiryLabel.WidthRequest = expiryLabel.MinWidth = 250;
                drawingCanvas.AddChild(expiryLabel, left, top);
            }

            // The info block restarts at a fixed scaled top, independent of the version and expiry
            // lines above; with account text and the theme flag it moves up one line to make room.
            top = (int)(SplashTheme.InfoTop * scale);
            bool hasAccountText = !string.IsNullOrEmpty(accountText);
            if (hasAccountText && SplashTheme.ShiftInfoForAccount)
            {
                top -= LineHeight;
            }

            Label userLabel = new SplashLabel(userText) { TextColor = SplashTheme.TextColor };
            userLabel.Font = userLabel.Font.WithSize(fontSize);
            drawingCanvas.AddChild(userLabel, TextLeft, top);
            top += LineHeight;

            // daysLeft becomes the smaller of the trial and subscription counts, ignoring any -1:
            // trial 10 and subscription 5 give 5; trial -1 and subscription 40 give 40, which
            // shows no warning because it is not under 30.
            int daysLeft = -1;
            if (AppState.TrialDaysLeft != -1)
            {
                daysLeft = AppState.TrialDaysLeft;
            }

            if (AppState.SubscriptionDaysLeft != -1)
            {
                if (AppState.SubscriptionDaysLeft < daysLeft || daysLeft == -1)
                {
                    daysLeft = AppState.SubscriptionDaysLeft;
                }
            }

            if (daysLeft != -1 && daysLeft < 30)
            {
                string prefix;
                // When both counts are equal the subscription branch is taken, so the prefix comes
                // from the license type rather than the trial label.
                if (daysLeft == AppState.SubscriptionDaysLeft)
                {
                    if (AppState.LicenseType == WelreLio.Common.LicenseInfo.LicenseType.Trial)
                    {
                        prefix = WelreLio.Common.Strings.Get(Unscramble("", "7Çã\u0093Ïã¬\u00089d"), 0, false);
                    }
                    else
                    {
                        prefix = WelreLio.Common.Strings.Get(Unscramble("\r962\n\u000B];ãçúâ³èÂÑÜ®´«", "â8\\ÑÊxE"), 0, false);
                    }
                }
                else
                {
                    prefix = trialLabel;
                }

                // Exactly one day uses its own text; other counts are formatted into a template
                // with the number.
                string warning = daysLeft == 1
                    ? WelreLio.Common.Strings.Get(Unscramble("ÕñþÊÂÓ\u0095\u0083«¿¢ªË©\u008B\u008Ak{udWKc]_\u0005)6", ""), 0, false)
                    : string.Format(WelreLio.Common.Strings.Get(Unscramble("\u008C¦·±\u008B\u008CÜ¸cgzb3aSBP2\"=\u001C2'\u000B\u0008\u000B", ""), 0, false), daysLeft);
                warning = prefix + Unscramble("\u001E", "\u0088\r,|\u0092\u00A0}¯÷") + warning;
                // An expired state replaces the whole warning, whatever count was computed.
                if (AppState.IsExpired)
                {
                    warning = trialLabel + Unscramble("r", "") + WelreLio.Common.Strings.Get(Unscramble("", ""), 0, false);
                }

                Label warningLabel = new SplashLabel(warning) { TextColor = Palette.WarningColor };
                warningLabel.Font = warningLabel.Font.WithWeight(FontWeight.Bold).WithSize(fontSize);
                // The larger fixed size applies whenever TrialDaysLeft is below 8, which includes
                // -1 when there is no trial.
                if (AppState.TrialDaysLeft < 8)
                {
                    warningLabel.Font = warningLabel.Font.WithSize(15 * scale);
                }

                warningLabel.WidthRequest = warningLabel.MinWidth = 250 * scale;
                drawingCanvas.AddChild(warningLabel, TextLeft, top);
                top += LineHeight;
            }

            if (hasAccountText)
            {
                Label accountLabel = new SplashLabel(accountText) { TextColor = SplashTheme.TextColor };
                accountLabel.Font = accountLabel.Font.WithSize(fontSize);
                drawingCanvas.AddChild(accountLabel, TextLeft, top);
                top += LineHeight;
            }

            // When a status message is shown the method returns early, so the upgrade button is
            // never shown together with it.
            if (showStatusMessage)
            {
                top += (int)(15 * scale);
                ImageBox statusIcon = new ImageBox { Image = SplashTheme.StatusImage };
                Label statusLabel = new SplashLabel(statusMessage) { TextColor = SplashTheme.TextColor };
                statusLabel.Font = statusLabel.Font.WithSize(fontSize);
                // A fixed theme position places the label 25 scaled pixels below the icon;
                // otherwise the label follows the icon's width plus 5 pixels on the current line,
                // 2 pixels lower.
                if (SplashTheme.HasFixedStatusPosition)
                {
                    drawingCanvas.AddChild(statusIcon, (int)(SplashTheme.StatusLeft * scale),
                                           (int)(SplashTheme.StatusTop * scale));
                    drawingCanvas.AddChild(statusLabel, (int)(SplashTheme.StatusLeft * scale),
                                           (int)(SplashTheme.StatusTop * scale) + (int)(25 * scale));
                }
                else
                {
                    drawingCanvas.AddChild(statusIcon, TextLeft, top);
                    drawingCanvas.AddChild(statusLabel, TextLeft + statusIcon.Bounds.Width + 5, top + 2);
                }

                return;
            }

            // The upgrade button appears for an unpurchased trial or when no one is signed in, 5
            // scaled pixels below the last line, at 140 by 24 scaled pixels.
            if ((AppState.LicenseType == WelreLio.Common.LicenseInfo.LicenseType.Trial && !AppState.HasPurchased) ||
                !AppState.IsSignedIn)
            {
                Button upgradeButton = new ColoredButton(WelreLio.Common.Strings.Get(Unscramble("", ""), 0, false),
                                                         UpgradeActions.ButtonBackground,
                                                         UpgradeActions.ButtonForeground);
                double buttonWidth = 140 * scale;
                double buttonHeight = 24 * scale;
                drawingCanvas.AddChild(upgradeButton,
                                       new Rectangle(TextLeft, top + (int)(5 * scale), buttonWidth, buttonHeight));
                upgradeButton.Clicked += (sender, args) =>
                {
                    UpgradeActions.ShowUpgrade();
                };
            }
        }

        /// <summary>
        /// Shared logger for this window, created once per type with a name decoded by Unscramble
        /// during static initialization.
        /// </summary>
        private static readonly WelreLio.Logging.ILogger
            Log = WelreLio.Logging.LogManager.GetLogger(
                                                        Unscramble("\u0084¿»§\u009E\u0092\u0093l'TrmNX\\Jo\t-9(\u0010/\u001B\u0018ìèé",
                                                                   "Ò¾,\u0013'\u0083ä"));
    }
}
