/*
 * Shows a blocking window that sizes itself to half of a loaded background image, draws that image
 * on a canvas, and lays out a message, two buttons and a text read from an embedded resource. The
 * first button opens a web page whose address is built in OpenUpgradePage and then disposes the
 * window; the second button only disposes it. When delayClose is set, the canClose flag makes
 * OnCloseRequested refuse closing until a countdown reaches zero. A nested CountdownNotice class,
 * started through the static ShowCountdownNotice, shows a separate timed popup, and the static
 * currentNotice lets each new notice cancel the one before it.
 */
namespace WelreLio.__x_x__xxx_x_______xxx_ {
    public class UpgradePromptWindow : _x__x_x__x__xx___xx_xxx_ {
        private Xwt.Drawing.Image backgroundImage;
        private const int PanelWidth = 180;
        private const int RowHeight = 18;
        /// <summary>
        /// True when the string member read here is non-empty; it picks the colour pair below and
        /// the font scale of the message label.
        /// </summary>
        private static bool IsDarkTheme {
            get { return !string.IsNullOrEmpty(_xxxxx_x_xx_xxx_xxxxxx._xxx_x___xxxxxx___x_xx__); }
        }
        public static Xwt.Drawing.Color ForegroundColor {
            get { return IsDarkTheme ? new Xwt.Drawing.Color(0.8, 0.8, 0.8) : new Xwt.Drawing.Color(0.2, 0.2, 0.2); }
        }
        public static Xwt.Drawing.Color BackgroundColor { get { return IsDarkTheme ? new Xwt.Drawing.Color(0.0, 0.0, 0.0) : new Xwt.Drawing.Color(1.0, 1.0, 1.0); } }
        /// <summary>
        /// Returned by OnCloseRequested. It starts true, is cleared only while the delayed-close
        /// countdown runs, and is set again when the count reaches zero or the first button is
        /// clicked.
        /// </summary>
        private bool canClose = true;
        public UpgradePromptWindow(string message, bool delayClose) { Initialize(message, delayClose); }
        public void CloseWindow() { Dispose(); }
        public override bool ShouldBlockUI { get { return true; } }
        /// <summary>
        /// Draws the image at the origin at half its pixel size with full opacity, which matches
        /// the Width and Height set in Initialize.
        /// </summary>
        private void DrawBackground(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds) { context.DrawImage(backgroundImage, 0, 0, backgroundImage.Width / 2, backgroundImage.Height / 2, 1); }
        private void Initialize(string message, bool delayClose) {
            // The image has to be loaded before the next two lines, because they read its
            // dimensions.
            backgroundImage = _x_x__x_xx_xx_xx__xx._xxxxxxx_x______xxxxxxxx.__x__x_xx_xxx_xxxxxxx_x(_xxxxx_x_xx_xxx_xxxxxx.__xxxxxxxxxx__xxx__x_x__(Decode("ïª¬\u0092¥¿\u008C\u0082Ý¾gz{cqU\u0002zW /*%s1\u001B\u0015\u000Báãë»ìÍÍ", "4ycªÓ|ÕÇG\u00A0")));
            Width = backgroundImage.Width / 2;
            Height = backgroundImage.Height / 2;
            Padding = 0;
            ________xx_xxx____xxx canvas = new ________xx_xxx____xxx(new ________xx_xxx____xxx.DrawRoutine(DrawBackground));
            Content = canvas;
            // Only null falls back to the translated default text; an empty string is shown as
            // given.
            if (message == null)
                message = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("TkEBkQU7#>6q3\u001D\u0013\tãíõÃñõÞÜ", "\u00831ëq{ G*"), 0, false);
            Xwt.Label messageLabel = new _x_xx___xxx___xx__xx_x(message)
            {
                HorizontalPlacement = Xwt.WidgetPlacement.Center,
                Wrap = Xwt.WrapMode.Word,
                TextAlignment = Xwt.Alignment.Center,
                Font = canvas.Font.WithScaledSize(IsDarkTheme ? 1.1 : 1.25),
                TextColor = ForegroundColor
            };
            canvas.AddChild(messageLabel, new Xwt.Rectangle(15, 20, 380, 40));
            __xxxxxxx___x_xx_______x upgradeButton = new __xxxxxxx___x_xx_______x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("3\u000EæïÔüöÒÄÛÕì\u009C\u00A0°¬\u0084\u0088\u0096´m~", "q¹pÙ\u0094N"), 0, false), ForegroundColor, BackgroundColor);
            double buttonWidth = 140;
            double buttonHeight = 24;
            // Both buttons are 140 wide and placed around x = 205. This one spans 205 - 140 - 10 =
            // 55 to 195, and the other starts at 215, which leaves a 20-unit gap.
            canvas.AddChild(upgradeButton, new Xwt.Rectangle(205 - buttonWidth - 10, 126, buttonWidth, buttonHeight));
            upgradeButton.Clicked += new System.EventHandler((sender, e) => {
                // Clears any delayed-close block before the window is disposed.
                canClose = true;
                OpenUpgradePage();
                CloseWindow();
            });
            Xwt.Button closeButton = new __xxxxxxx___x_xx_______x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("\n!?\u0004-\u000B\u001F\tíäü·íÆ××Ù\u008F«¥½\u00AD", "io\u0008k¬yX\u0002ÆYÃ("), 0, false), ForegroundColor, BackgroundColor);
            canvas.AddChild(closeButton, new Xwt.Rectangle(215, 126, buttonWidth, buttonHeight));
            closeButton.Clicked += new System.EventHandler((sender, e) => {
                CloseWindow();
            });
            string pitchText;
            // Reads the whole embedded resource as text, and the using blocks dispose the reader
            // and the stream even if reading throws. If the resource name is not found, the stream
            // is null and the StreamReader constructor throws.
            using (System.IO.Stream stream = System.Reflection.Assembly.GetAssembly(typeof(UpgradePromptWindow)).GetManifestResourceStream(Decode("ýØÒü·\u00ADº´Ï¬\u008A\u0085\u0096qcc4tXHD\\ .\u0010,\u000C\u000B\u000B\u0001\u000F\u00ADþéì", "]®7f¯\u001BiT")))
            using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                pitchText = reader.ReadToEnd();
            Xwt.Label pitchLabel = new _x_xx___xxx___xx__xx_x(pitchText)
            {
                TextColor = ForegroundColor
            };
            canvas.AddChild(pitchLabel, new Xwt.Rectangle(35, 160, 340, 260));
            // With delayClose, the close button starts disabled, closing is refused, and the label
            // shows a count of 5.
            if (delayClose) {
                closeButton.Sensitive = false;
                canClose = false;
                int secondsLeft = 5;
                closeButton.Label = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("N°ñöÿÍ£½â.9)\a\n333", "%n\u0080¸øU\u0081|"), 0, false) + Decode("âá", ".\u0080\u009Ay<Õ_,Aþz7»Mw") + secondsLeft + Decode("x", "÷$kÉïG\u0084¾\u0093");
                // The callback is handed 1000 together with this closure, which returns true to
                // keep counting and false once the count is zero. Trace: the label first shows 5,
                // then 4, 3, 2 and 1. At 0 the number is dropped from the label, the button is
                // enabled again and canClose is restored.
                _____x______xx______xxxx.__x__xx_x_xxx_x____x_x__(1000, () => {
                    int current = secondsLeft;
                    secondsLeft = current - 1;
                    closeButton.Label = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("´\u008BdmJrtPB]Wn\n/,>\u0006&\u0010\u000C\u001Aô", "þ¶¤\u0098\u0093"), 0, false) + (secondsLeft > 0 ? Decode("\t\u0018", "\u007fÒµLV=\"C") + secondsLeft + Decode("A", "$3Vý¡Fu\f+À[!") : "");
                    if (secondsLeft == 0) {
                        closeButton.Sensitive = true;
                        canClose = true;
                        return false;
                    }
                    return true;
                });
            }
        }
        /// <summary>
        /// Returns text with each character XORed by (seed + 7 * i) % 255, where seed is the sum of
        /// the first four key characters cast to char. Because XOR undoes itself, applying the same
        /// key twice gives back the input. Example: with a seed of 300, the character at index 2 is
        /// XORed with (300 + 14) % 255 = 59.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Consulted when a close is requested; returning false blocks it while the delayed-close
        /// countdown is running.
        /// </summary>
        protected override bool OnCloseRequested() { return canClose; }

        static readonly string UpgradeUrlBase = Decode("(3:%/YE^\u000F\u0008ñ£àóÇËÂÖ×«â°µ\u008CÇ\u009C\u0082\u0092wi<", "Û'¸\u0084cç\u001A");
        /// <summary>
        /// Builds the address from the base, the entry assembly's version and a platform name; a
        /// null Version adds nothing. It then opens the address.
        /// </summary>
        public static void OpenUpgradePage() {
            string platformName = global::WelreLio.Common.PlatformInfo.IsWindows ? Decode("|[W$(9&", "%mZ>J\rWB×\u0013") : Decode("àõøíú", "Ú");
            string url = UpgradeUrlBase + Decode("CðåäêüÃ\u0090", "¼þ\u0097\u009e±¿²") + System.Reflection.Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("\"da$", "×ÎG") + platformName;
            // The license suffix is added only when the id in ___x__x__xx__x_x_x__ is neither that
            // constant nor Guid.Empty and a license in the list has that id. SingleOrDefault
            // throws if several licenses match.
            if (_x_x__x_xx_xx_xx__xx.___x__x__xx__x_x_x__ != WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x._x______xx_x_______xxxx && _x_x__x_xx_xx_xx__xx.___x__x__xx__x_x_x__ != System.Guid.Empty) {
                WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x license = System.Linq.Enumerable.SingleOrDefault(_x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.___x_xxx_xx_xx_x_x______, (item) => item.____x_xxx_xx__xxx__xxx_ == _x_x__x_xx_xx_xx__xx.___x__x__xx__x_x_x__);
                if (license != null)
                    url = url + Decode("\u001D'$1>2X", "\u00adÛ«±°Ò¬\u008Cº") + license.__xx___x___xxxx_x_xxx;
            }
            _____x______xx______xxxx.______x_x__xxx___x__(url, true);
        }
        /// <summary>
        /// Shared by all callers of ShowCountdownNotice. It holds the latest notice so that the
        /// next call can cancel it.
        /// </summary>
        static UpgradePromptWindow.CountdownNotice currentNotice = null;
        public static void ShowCountdownNotice(Xwt.Widget anchor, string message, int seconds, System.Action onElapsed) {
            // Cancel does nothing on a notice that has already expired, so an old finished notice
            // is simply replaced.
            if (currentNotice != null)
                currentNotice.Cancel();
            currentNotice = new UpgradePromptWindow.CountdownNotice(anchor, message, seconds, onElapsed);
            currentNotice.Start();
        }
        /// <summary>
        /// A popup with a logo button, a message and a countdown label. Start shows it and lowers
        /// the count on each timer callback. Either reaching zero or Cancel disposes it, and
        /// isActive is the flag the two paths share.
        /// </summary>
        private class CountdownNotice {
            /// <summary>
            /// Read by the tick callback; when Cancel clears it, the next tick returns false
            /// without touching the disposed popup.
            /// </summary>
            public bool isActive;
            __xxx_xxxxx__x___x______ popup;
            int secondsLeft;
            System.Action onElapsed;
            Xwt.Label countdownLabel;

            public CountdownNotice(Xwt.Widget anchor, string message, int seconds, System.Action elapsedAction) {
                secondsLeft = seconds;
                onElapsed = elapsedAction;
                popup = new __xxx_xxxxx__x___x______(___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.__x__x_xx____xxx__x_x_xx, 300, 80);
                Xwt.Box box = new Xwt.VBox() {
                    HorizontalPlacement = Xwt.WidgetPlacement.Center
                };
                _xx_xx_x___x_xxx_xxxx_x logoButton = new _xx_xx_x___x_xxx_xxxx_x(_x_x__x_xx_xx_xx__xx._xxxxxxx_x______xxxxxxxx.__x__x_xx_xxx_xxxxxxx_x(Decode("ÛþøæÙÓÐ®é\u008A°¯\u0088\u009E\u009E\u0088.Nct{FY\u001FhM)c$5\u0005", "Ø:\u001C`Ù")), Xwt.ButtonStyle.Flat)
                {
                    MarginTop = 5,
                    ExpandHorizontal = false
                };
                logoButton._x_x___xx_xx__x____x_xx += (sender, e) => {
                    _x_x__x_xx_xx_xx__xx._x_xx_x__x_x_____xx_xxx(null, false);
                };
                box.PackStart(logoButton);
                box.PackStart(new _x_xx___xxx___xx__xx_x(message) {
                    HorizontalPlacement = Xwt.WidgetPlacement.Center
                });
                countdownLabel = new _x_xx___xxx___xx__xx_x() {
                    HorizontalPlacement = Xwt.WidgetPlacement.Center
                };
                box.PackStart(countdownLabel);
                countdownLabel.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("S.1\": .t\"vr\u001F+«\u009a¡\u009f«\u009f²\u0096\u00ad§²\u00ad¡§¤ª\u000fJ^\u0014d[ }.", "\u001F-||dÅc%Þ\u0001\\"), new string[] { seconds.ToString(Decode("b\u0003", "òxrNñ")) });
                popup.Content = box;
                Xwt.Rectangle anchorBounds = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.____xx__xxxxx___x_x_x_x(anchor);
                Xwt.Point location = anchorBounds.Location;
                // Centres the popup horizontally on the anchor and places it 150 below the
                // anchor's top. For an anchor at x 100 that is 500 wide and a 300-wide popup, X
                // becomes 100 + (500 - 300) / 2 = 200.
                location.X += (anchorBounds.Width - popup.Width) / 2;
                location.Y += 150;
                popup.Location = location;
            }
            public void Start() {
                isActive = true;
                popup.Show();
                _____x______xx______xxxx.__x__xx_x_xxx_x____x_x__(1000, () => {
                    if (!isActive) {
                        return false;
                    }
                    // Decrements before updating the label, so a 3-second notice shows 3 at start
                    // and then 2, 1 and 0 on the following ticks.
                    secondsLeft--;
                    countdownLabel.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("À³·¨äæìêÙô×æâä\u00adß\u00adá\u00adáàßââ\u00adÉ", "e+ºd*\u0016@O*½§\\"), new string[] { secondsLeft.ToString(Decode("^'", "È¡JCæÆΪ")) });
                    if (secondsLeft == 0) {
                        // onElapsed runs before the popup is disposed; if it throws, the popup
                        // stays open and isActive stays true.
                        onElapsed();
                        popup.Dispose();
                        isActive = false;
                    }
                    return isActive;
                });
            }

            private static string Decode(string text, string key) {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
                return new string(chars);
            }

            public void Cancel() {
                // The flag check makes repeated calls, and calls after expiry, do nothing, so the
                // popup is disposed only once.
                if (isActive) {
                    popup.Dispose();
                    isActive = false;
                }
            }
        }
    }
}
