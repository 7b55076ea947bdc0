/*
 * Shows a chromeless reminder dialog with a message, a buy button, a continue button and a notice
 * read from an embedded resource, all placed at fixed coordinates on a canvas sized from a themed
 * background image. When a delay is enforced, a one-second timer runs for five ticks, keeping the
 * continue button disabled and _canClose false so close requests are refused until it reaches
 * zero. The buy button opens a purchase URL built from a base address, the entry assembly version,
 * a platform note and, when one is found, the current product name. A static helper shows a small
 * borderless countdown popup, cancelling any previous one held in _activeCountdown before starting
 * the new one. Displayed texts and resource names are stored scrambled and pass through Unscramble
 * before use.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;
using WelreLio.Core;

namespace WelreLio.Desktop {

    public class PurchaseReminderDialog : BaseDialog {

        private const int DefaultButtonWidth  = 180;
        private const int DefaultButtonHeight = 18;

        /// <summary>
        /// Loaded at the start of Build, because the window size and the background drawing both
        /// depend on it.
        /// </summary>
        Image _backgroundImage;
        /// <summary>
        /// The theme counts as dark whenever ThemeResources reports a non-empty suffix; the colours
        /// and the message font scale below key off this.
        /// </summary>
        private static bool IsDarkTheme => !string.IsNullOrEmpty(
                                                            ThemeResources.DarkThemeSuffix);

        /// <summary>
        /// Computed on every read, giving dark grey text on a light theme and light grey on a dark
        /// one.
        /// </summary>
        public static Color ForegroundColor => (!IsDarkTheme) ?
                                                     new Color(0.2, 0.2, 0.2) :
                                                     new Color(0.8, 0.8, 0.8);
        
        public static Color BackgroundColor => (!IsDarkTheme) ?
                                                         new Color(1.0, 1.0, 1.0) :
                                                         new Color(0.0, 0.0, 0.0);

        /// <summary>
        /// Starts true and is cleared only while an enforced delay runs; OnCloseRequested returns
        /// it.
        /// </summary>
        private         bool           _canClose = true;

        public PurchaseReminderDialog(string message,
                                                   bool enforceDelay) : base()
            => Build(message, enforceDelay);

        /// <summary>
        /// Draws the image at half its pixel size, matching the Width and Height set in Build; an
        /// 820x600 image fills a 410x300 window.
        /// </summary>
        private void DrawBackground(Xwt.Drawing.Context context,
                                                  Xwt.Rectangle       dirtyRect,
                                                  Xwt.Rectangle       bounds) 
        {
            context.DrawImage(_backgroundImage
                                            , 0
                                            , 0
                                            , _backgroundImage.Width / 2.0
                                            , _backgroundImage.Height / 2.0
                                            , 1);
        }
            
        /// <summary>
        /// Closes by disposing the window; both buttons end up here.
        /// </summary>
        public void CloseDialog()
            => Dispose();

        public override bool IsChromeless => true;

        /// <summary>
        /// Adds the first four characters of key into one seed (wrapped to a 16-bit char), then
        /// XORs character i of text with (seed + 7*i) % 255. With a seed of 100, index 0 is XORed
        /// with 100, index 1 with 107 and index 2 with 114. Applying it again with the same key
        /// restores the input.
        /// </summary>
        private static string Unscramble(string text,
                                                             string key) 
        {
            char _temp = (char)(key[0] +
                                key[1] +
                                key[2] +
                                key[3]);

            char[] _cArray = text.ToCharArray();

            for (int _i1 = 0; _i1 < _cArray.Length; _i1++) {
                // The % binds tighter than ^, so the mask is reduced modulo 255 before the XOR.
                _cArray[_i1] = (char)(_cArray[_i1] ^ (_temp + _i1 * 7) % 255);
            }
            return new string(_cArray);
        }
        private void Build(string message,
                                                     bool   enforceDelay) 
        {
            _backgroundImage = App.ImageCache.Load(
                                        ThemeResources.GetImagePath(Unscramble("pO!.\u0017=\t\u0013\u0007\u001A\u0012\u00ADßáÿíÇÉÑõ\u00AD¾", "")));
            // Half the image size, matching the scale DrawBackground uses.
            Width        = _backgroundImage.Width  / 2;
            Height       = _backgroundImage.Height / 2;
            Padding = 0;
            var           canvas = new DrawingCanvas(DrawBackground);
            Content = canvas;
            // A null message falls back to a localized default text.
            if (message == null)
            {
                message = Localizer.GetText(Unscramble("", ""), 0, false);
            }
            var messageLabel     = new ThemedLabel(message) {
                HorizontalPlacement = Xwt.WidgetPlacement.Center,
                Wrap = Xwt.WrapMode.Word,
                TextAlignment = Xwt.Alignment.Center,
                Font = canvas.Font.WithScaledSize(IsDarkTheme ? 1.1 : 1.25),
                TextColor = ForegroundColor
            };

            // Child positions are absolute canvas coordinates tied to the background artwork, not
            // to a layout container.
            canvas.AddChild(messageLabel, new Xwt.Rectangle(15, 20, 380, 40));

            var buyButton      = new ColoredButton(Localizer.GetText(Unscramble("pO!.\u0017=\t\u0013\u0007\u001A\u0012\u00ADßáÿíÇÉÑõ\u00AD¾", ""), 0, false), ForegroundColor, BackgroundColor);
            var   buttonWidth = 140.0;
            var buttonHeight = 24.0; 


            // The buy button ends 10 px left of x=205 (205-140-10 = 55, spanning 55 to 195) and
            // the continue button starts at 215, so the pair straddles x=205 with 20 px between
            // them.
            canvas.AddChild(buyButton, new Xwt.Rectangle(205 - buttonWidth - 10, 126, buttonWidth, buttonHeight));
            buyButton.Clicked += delegate (object sender, EventArgs e) 
            {
                // Clears the close lock so a purchase click ends any enforced delay before the
                // page opens and the dialog closes.
                _canClose = true;
                OpenPurchasePage();
                CloseDialog();
            };

            var continueButton      = new ColoredButton(Localizer.GetText(Unscramble("FukpYGCEQP(c\u0019:\u001B\u000B\u0015;\u001Fñéá", ""), 0, false), ForegroundColor, BackgroundColor);
            
            canvas.AddChild(continueButton, new Xwt.Rectangle(215, 126, buttonWidth, buttonHeight));
            continueButton.Clicked += delegate (object sender, EventArgs e)
            {
                CloseDialog();
            };

            string noticeText;
            // The whole embedded text resource of this assembly is read into one string for the
            // notice label.
            using (Stream stream = Assembly
                        .GetAssembly(typeof(PurchaseReminderDialog))
                        .GetManifestResourceStream(Unscramble("", "nI\u0004\u0014½Q")))
            using (StreamReader reader = new StreamReader(stream))
                noticeText = reader.ReadToEnd();

            var noticeLabel = new ThemedLabel(noticeText) {
                TextColor = ForegroundColor
            };

            canvas.AddChild(noticeLabel, new Xwt.Rectangle(35, 160, 340, 260));

            if (enforceDelay)
            {
                continueButton.Sensitive = false;

                _canClose = false;

                // Trace: the label first shows 5, ticks then show 4, 3, 2 and 1, and on the fifth
                // tick the count reaches 0, so the bare text is shown, the button is enabled and
                // the callback returns false to stop.
                int secondsLeft = 5;
                continueButton.Label = Localizer.GetText(Unscramble("Ø×ÉÖÿ¥¡»¿²\u008AÅ¿\u0098xjjZ|PN@", "ì\u0097MÌ§$ÇÃg"), 0, false) + Unscramble("Ù)", "m\u0001U6o") + $"{secondsLeft}" +
                                                Unscramble("°", "");

                UiHelper.StartTimer(1000, () =>
                {
                    --secondsLeft;

                    continueButton.Label = Localizer.GetText(Unscramble("", ""), 0, false) +
                                                    (secondsLeft > 0 ? Unscramble("\u0015\u0014", "è´,kÅ\tÑDRñ") + $"{secondsLeft}" + Unscramble("x", "") : "");

                    if (secondsLeft == 0) {
                        continueButton.Sensitive = true;

                        _canClose = true;

                        // Returning false ends the timer; returning true below keeps it ticking.
                        return false;
                    }
                    return true;
                });
            }

        }

        /// <summary>
        /// Window close requests are refused while an enforced countdown is still running.
        /// </summary>
        protected override bool OnCloseRequested() 
            => _canClose;

        public static void OpenPurchasePage() 
        {
            string platformNote   = WelreLio.Core.Platform
                                                .IsMac ? 
                                                    Unscramble("æÑÑ¢¢£¨", "v\u0082ÓäòRá«¢") : 
                                                    Unscramble("{|Gda", "3Q&kò");
            // If the entry assembly has no version, the null-conditional yields null and the
            // concatenation inserts an empty segment.
            string url   = PurchaseUrl + Unscramble("\u0091ÆÓ¶¸²½â", "") +
                                                Assembly.GetEntryAssembly().GetName().Version?.ToString() + Unscramble("\u000C^K\u0002", "§aWÉýo^±¼") +
                                                platformNote;
            // The product name is appended only when the current product id is neither
            // Product.None nor Guid.Empty and exactly one catalog entry matches; SingleOrDefault
            // throws if several match.
            if (App.CurrentProductId != WelreLio.
                Model.Licensing.Product.None && 
                    App.CurrentProductId != Guid.Empty)
            {
                var product = App.ProductCatalog.Products.
                                                SingleOrDefault(candidate =>
                                                    candidate.Id == App.CurrentProductId);

                if (product != null)
                    url += Unscramble("\u0010X)*;5]", "\u008F~\u0085¢a\"WÜ|") + product.Name;
            }

            UiHelper.OpenUrl(url, true);
        }

        public static void ShowCountdown(Xwt.Widget owner,
                                                           string      message,
                                                    int    seconds,
                                                    Action onElapsed) 
        {
            // Cancelling first ensures the earlier popup's window is disposed and its timer stops
            // on its next tick.
            _activeCountdown?.Cancel();

            _activeCountdown = new CountdownPopup(owner, message, seconds, onElapsed);
            _activeCountdown.Start();
        }

        readonly static string                                                      PurchaseUrl = Unscramble("MXGJ2r`y*\u0013\u001C\\\rèâìçýÊÄ\u009FÛÐ«â§¯\u008D\u009B\u0095Ø", "\u0099²gqhëT");

        static          CountdownPopup                                    _activeCountdown = null;

        /// <summary>
        /// A borderless popup that counts down once per second, then runs a callback and closes
        /// itself.
        /// </summary>
        class CountdownPopup {

            /// <summary>
            /// True from Start until the count ends or Cancel runs; each timer tick checks it, so
            /// clearing it stops the countdown.
            /// </summary>
            public          bool                         IsRunning;
            readonly        PopupWindow     _window;
            int                          _secondsLeft;
            readonly        Action                       _onElapsed;
            readonly        Xwt.Label                    _countdownLabel;

            /// <summary>
            /// Builds the 300x80 window, centres it horizontally over the owner and places it 150
            /// px below the owner's top; with an owner 800 px wide, X shifts by (800-300)/2 = 250.
            /// </summary>
            public CountdownPopup(Xwt.Widget owner,
                                           string      message,
                                                int    seconds,
                                                Action onElapsed) 
            {
                _secondsLeft = seconds;
                _onElapsed = onElapsed;

                _window = new PopupWindow(
                    UiIds.WindowStyle.Borderless,
                    300,
                    80
                );

                var box = new Xwt.VBox();

                {

                    box.HorizontalPlacement = Xwt.WidgetPlacement.Center;

                    var logoButton = new LinkButton(App
                                                    .ImageCache
                                                    .Load(Unscramble("æÑ¥\u0085¼´µ\u008DÄµ\u009Dslzzl\rc\\YX#>z\u000B\u0010\u0006^\u0007\u0010â", "kß¼ªO@wÜbjM´_©*")),
                                                    Xwt.ButtonStyle.Flat)
                    {
                        MarginTop = 5,
                        ExpandHorizontal  = false 
                    };

                    // Clicking the logo opens the preferences window.
                    logoButton.Activated +=
                        delegate (object sender, EventArgs e)
                    {
                        App.OpenPreferences(null, false);
                    };

                    box.PackStart(logoButton);

                    box.PackStart(new ThemedLabel(message) {
                        HorizontalPlacement = Xwt.WidgetPlacement.Center
                    });

                    _countdownLabel = new ThemedLabel() {
                        HorizontalPlacement = Xwt.WidgetPlacement.Center
                    };
                    box.PackStart(_countdownLabel);
                }

                // The initial label shows the full seconds count before the first tick.
                _countdownLabel.Text = Localizer.GetText(Unscramble("2\tçìÕó÷ÑÅÜÔï\u009Aª\u00A0¸\u0096\u009F\u009B\u0097fAaUrQEF]/0 ", "¹®³Xê\u0085`{\u009FyÅì"), new string[] { seconds.ToString(Unscramble("pu", "")) });

                _window.Content = box;

                var ownerBounds = App. Layout. GetScreenBounds(owner);
                var location = ownerBounds.Location;
                location.X += (ownerBounds.Width - _window.Width) / 2;
                location.Y += 150;
                _window.Location = location;
            }

            public void Start() 
            {
                IsRunning = true;
                _window.Show();

                UiHelper.StartTimer(1000, () => {
                    // A cancelled popup stops the timer on the next tick without updating or
                    // calling back.
                    if (!IsRunning)
                        return false;

                    _secondsLeft--;

                    _countdownLabel.Text = Localizer.GetText(Unscramble(".\u001D\u0013\u0018ÁïûíÉÈÀ\u009Bî¦¼´ª«\u008F\u0083\u0093²mI~mqRI[L,", "BÝÐwC¾\u00824S\u008D~E"), new string[] { _secondsLeft.ToString(Unscramble("g\0", "\u001A}6[«\u0083")) });

                    if (_secondsLeft == 0) 
                    {
                        // The callback runs before the window is disposed and IsRunning is
                        // cleared.
                        _onElapsed();

                        _window.Dispose();

                        IsRunning = false;
                    }

                    return IsRunning;
                });
            }

            /// <summary>
            /// Same scheme as the outer Unscramble.
            /// </summary>
            private static string Unscramble(string   text,
                                                                  string   key) 
            {
                char _temp = (char)(key[0] +
                                    key[1] +
                                    key[2] +
                                    key[3]);

                char[] _cArray = text.ToCharArray();

                for (int _i1 = 0; _i1 < _cArray.Length; _i1++) {
                    _cArray[_i1] = (char)(_cArray[_i1] ^ (_temp + (_i1 * 7)) % 255);
                }
                return new string(_cArray);
            }

            public void Cancel()
            {
                // Acting only while running keeps a finished or already cancelled popup from being
                // disposed a second time.
                if (IsRunning)
                {
                    _window.Dispose();

                    IsRunning = false;
                }
            }
        }

    }

}
