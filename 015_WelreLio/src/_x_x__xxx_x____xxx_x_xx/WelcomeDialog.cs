/*
 * Builds a welcome window on a canvas with a background image drawn at half its size, a centred
 * title, two buttons and a block of text read from an embedded resource. When asked to delay, the
 * second button stays disabled and close requests are refused for a five-second countdown shown on
 * that button's label. The continue button opens a web page whose address OpenWelcomePage composes
 * from the entry assembly's version, the platform and, when a matching account exists, one of its
 * values. ShowCountdown keeps at most one static CountdownWindow, stopping the previous one before
 * starting a new one.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class WelcomeDialog : ___xxx___x____xxx__xx_x
    {
        private Image image;

        private const int ReservedSize = 180;
        private const int ReservedSpacing = 18;

        /// <summary>
        /// The theme is inferred from whether a shared static string is set; it drives both colours
        /// and the title font scale.
        /// </summary>
        private static bool IsDarkTheme
        {
            get { return !string.IsNullOrEmpty(__x__xxxx_xx__xxx__xx_x._xx_xxx____x_xxxxxxx_x_x); }
        }

        public static Color ForegroundColor
        {
            // Light grey text on black in the dark theme, dark grey text on white otherwise.
            get { return IsDarkTheme ? new Color(0.8, 0.8, 0.8) : new Color(0.2, 0.2, 0.2); }
        }

        public static Color BackgroundColor
        {
            get { return IsDarkTheme ? new Color(0.0, 0.0, 0.0) : new Color(1.0, 1.0, 1.0); }
        }

        /// <summary>
        /// Starts true. The delayed countdown sets it false and back to true at zero, and
        /// OnCloseRequested returns it to allow or refuse closing.
        /// </summary>
        private bool canClose = true;

        public WelcomeDialog(string title, bool delayRemoteButton)
        {
            Initialize(title, delayRemoteButton);
        }

        /// <summary>
        /// Closes by disposing the window rather than by requesting a close.
        /// </summary>
        public void CloseDialog()
        {
            Dispose();
        }

        public override bool ShouldPreventActionItemCommands
        {
            get { return true; }
        }

        /// <summary>
        /// Draws at half the image's size, matching the Width and Height set in Initialize, so the
        /// image and the window have the same size.
        /// </summary>
        private void DrawBackground(Context context, Rectangle bounds, Rectangle dirtyRect)
        {
            context.DrawImage(image, 0, 0, image.Width / 2, image.Height / 2);
        }


        private void Initialize(string caption, bool delayRemoteButton)
        {
            // The image is loaded first because the window's width and height are derived from it.
            image = _xxx_x__x__x__xxxx__xx__.Images.__x_xxx__xx_x_xxx_xxx_xx(__x__xxxx_xx__xxx__xx_x._x_xxx__xxx_x_xxx_x___x_(DecodeString("GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÃüùøÃÞ\u009Aî²®¢¶º\u0080Â\u0083\u0094e", "ÝØsèîÓ-¹2X")));
            Width = image.Width / 2;
            Height = image.Height / 2;
            Padding = 0;

            _xxxxx_x__x__x___x_____x canvas = new _xxxxx_x__x__x___x_____x(DrawBackground);
            this.Content = canvas;

            // A null caption falls back to a default text obtained through GetText.
            if (caption == null)
            {
                caption = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "\u0084ÝL\u008F"));
            }

            // The title font is scaled by 1.1 in the dark theme and by 1.25 otherwise.
            Label titleLabel = new ___x__xx___xx__x_xx__x__(caption) { HorizontalPlacement = WidgetPlacement.Center, Wrap = WrapMode.Word, TextAlignment = Alignment.Center, Font = canvas.Font.WithScaledSize(IsDarkTheme ? 1.1 : 1.25), TextColor = ForegroundColor };
            canvas.AddChild(titleLabel, new Rectangle(15, 20, 380, 40));
            _x_x__xx_xxx_x___x__xxx continueButton = new _x_x__xx_xxx_x___x__xxx(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("³\u008EanW}ISGZRm\u001F!?-\u0007\t\u00115íþ", "")), ForegroundColor, BackgroundColor);
            // Both buttons are 140 by 24 at y 126. The first starts at 205 − 140 − 10 = 55 and
            // ends at 195, and the second starts at 215, leaving a 20-pixel gap centred on x 205.
            double w = 140, h = 24;
            canvas.AddChild(continueButton, new Rectangle(205 - w - 10, 126, w, h));
            // canClose is reset first so close requests are no longer refused, then the welcome
            // page opens and the dialog is disposed.
            continueButton.Clicked += delegate (object sender, EventArgs e)
            {
                canClose = true;
                OpenWelcomePage();
                CloseDialog();
            };

            var remoteWelcomeButton = new _x_x__xx_xxx_x___x__xxx(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "R;/\u009D'ÆI¯")), ForegroundColor, BackgroundColor);
            canvas.AddChild(remoteWelcomeButton, new Rectangle(215, 126, w, h));
            remoteWelcomeButton.Clicked += delegate (object sender, EventArgs e)
            {
                CloseDialog();
            };

            // The whole resource is read into a string and shown as label text; the using blocks
            // dispose the stream and the reader.
            string xml;
            using (var stream = Assembly.GetAssembly(typeof(WelcomeDialog)).GetManifestResourceStream(DecodeString(":\u001D\u0019Áøðññ\u0088éÑÈ©½¿§ð°\u009C\u0094\u0088cmuUkI@VN2f;.)", "\u0014-Jâí,Ü\u0008í")))
            {
                using (var reader = new StreamReader(stream))
                {
                    xml = reader.ReadToEnd();
                }
            }

            var text = new ___x__xx___xx__x_xx__x__(xml);

            text.TextColor = ForegroundColor;
            canvas.AddChild(text, new Rectangle(35, 160, 340, 260));

            // The label first shows the counter 5, and each 1000 ms tick lowers it. After five
            // ticks it reaches 0: the label loses its number, the button is enabled and closing is
            // allowed again. The callback returns false at zero and true on earlier ticks.
            if (delayRemoteButton)
            {
                remoteWelcomeButton.Sensitive = false;
                canClose = false;
                int autoContinueCounter = 5;
                remoteWelcomeButton.Label = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("=ðìõÒúÌØÚÕ¯æ\u0082·¤\u0086\u008E¾\u0098um}", "¼Ðº3\u009FH")) + DecodeString("\u001Dl", "\u009FØ\u0017\u00AD¾") + autoContinueCounter + DecodeString("ô", "thR®\u001D56$ØiË@%");
                __x_xxx__xx__xx__x__x__._x___xxxx_x_x____x_x(1000, () =>
                {
                    autoContinueCounter = autoContinueCounter - 1;
                    remoteWelcomeButton.Label = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "")) + (autoContinueCounter > 0 ? DecodeString("\u0007\u0006", "³øb\u0018R«ï") + autoContinueCounter + DecodeString("g", "") : string.Empty);
                    if (autoContinueCounter == 0)
                    {
                        remoteWelcomeButton.Sensitive = true;
                        canClose = true;
                        return false;
                    }
                    return true;
                });
            }
        }

        /// <summary>
        /// Refuses window close requests while canClose is false, which is during the delayed
        /// countdown.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            return canClose;
        }

        /// <summary>
        /// The version comes from Assembly.GetEntryAssembly, so it reflects the running program
        /// rather than this assembly. The platform part depends only on IsWindows.
        /// </summary>
        public static void OpenWelcomePage()
        {
            string platform = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows ? DecodeString("", "Ìoù¥«\u0099%") : DecodeString("\u001A\u001FæÃÀ", "");
            string url = WelcomePageUrl + DecodeString("\u0094ÁÖµµ\u00AD°á", "yÊzì{+\u0016\u0003R8æ\u0010Ü^\u0002wõk\u0096ÊJ") + Assembly.GetEntryAssembly().GetName().Version + DecodeString("\u0007G\\\u000B", "\u001E\"a\u007F¼\"") + platform;

            // The account part is added only when the stored Guid is neither Guid.Empty nor one
            // specific static value. SingleOrDefault throws if more than one account matches and
            // yields null if none does, and in that case the URL is left without the account part.
            if (_xxx_x__x__x__xxxx__xx__.__x___x_xx____xx_x__x_xx != WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_.__xx___x_x__xxxx___x_x._xx__xxxx__x_xx_x_x_x_
                && _xxx_x__x__x__xxxx__xx__.__x___x_xx____xx_x__x_xx != Guid.Empty)
            {
                var account = _xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_.___xxxx_x__xx____xxx.SingleOrDefault(candidate => candidate.__x_xx_xx_x__xx_xxxxx__x == _xxx_x__x__x__xxxx__xx__.__x___x_xx____xx_x__x_xx);

                if (account != null)
                {
                    url += DecodeString("Í\u0097\u0094`ac+", "ëL\r¦ÝßÚE") + account._____x_xxx__x__xx;
                }
            }

            __x_xxx__xx__xx__x__x__._x____xx___xx_x___xx(url, true);
        }

        /// <summary>
        /// Only one countdown exists at a time: the previous one is stopped, which disposes its
        /// window if it is still running, before the new one replaces it and starts.
        /// </summary>
        public static void ShowCountdown(Widget parent, string message, int seconds, Action onElapsed)
        {
            if (currentCountdown != null)
            {
                currentCountdown.Stop();
            }
            currentCountdown = new CountdownWindow(parent, message, seconds, onElapsed);
            currentCountdown.Start();
        }

        private static readonly string WelcomePageUrl = DecodeString("ÐË²½§áÍÆ\u0087\u0080\u0089(y|~@[Q^Pk/<7N\u001B\u001B\u0019\u000Fá¤", "");

        /// <summary>
        /// Holds the last countdown created by ShowCountdown, or null before the first call.
        /// </summary>
        private static CountdownWindow currentCountdown;

        /// <summary>
        /// Uses the same per-position XOR as WebSearchDialog's decoder: (sum of the first four key
        /// characters + 7·i) mod 255.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Small window showing a message, a button and a seconds counter. Start ticks it down once
        /// per second and runs the callback at zero, while Stop ends it early.
        /// </summary>
        private class CountdownWindow
        {
            /// <summary>
            /// Set by Start and cleared by Stop or at zero; the tick callback reads it so that a
            /// stopped countdown never touches its disposed window.
            /// </summary>
            public bool Running = false;

            private _xx____xxx_x_xxx_xxx__x window;

            private int secondsLeft;

            private Action onElapsed;

            private Label countdownLabel;


            public CountdownWindow(Widget parent, string message, int seconds, Action elapsedAction)
            {
                secondsLeft = seconds;
                onElapsed = elapsedAction;
                window = new _xx____xxx_x_xxx_xxx__x(__x___x_x__xxxx_xx_x___x.Current.Brain, 300, 80);

                var box = new VBox() { HorizontalPlacement = WidgetPlacement.Center };

                var okButton = new _xxx_x__xx_x_xxxxx___x_x(_xxx_x__x__x__xxxx__xx__.Images.__x_xxx__xx_x_xxx_xxx_xx(DecodeString("\t\u000C\u000E0\u000Báîà»ØÆÙÚÌÐ¶ã\u009D¶\u0083\u008E\u0095\u0084ÐV\u007F{5RGW", "Ã\u00AD!Êçt{@°5")), ButtonStyle.Flat) { MarginTop = 5, ExpandHorizontal = false };
                okButton._x__xxx__x_x_xxx_x__xx_ += delegate (object sender, EventArgs e)
                {
                    _xxx_x__x__x__xxxx__xx__._xxx_x____x_x____x_x___x(null, false);
                };
                box.PackStart(okButton);

                box.PackStart(new ___x__xx___xx__x_xx__x__(message) { HorizontalPlacement = WidgetPlacement.Center });
                countdownLabel = new ___x__xx___xx__x_xx__x__() { HorizontalPlacement = WidgetPlacement.Center };
                box.PackStart(countdownLabel);
                // The label starts with the full number of seconds, formatted through GetText with
                // a format string.
                countdownLabel.Text = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("\u0015(\u0004\r*\u0012\u0014ðâý÷\u008EõËÃÙ±¾¸¶¸¯\u0083·\u0094vde|pQC", "vBf4\u0082Ìt\\F\u0018Ø1\tv"), seconds.ToString(DecodeString("\u0014Q", "f¥Ð}")));

                window.Content = box;

                // The window is centred horizontally over the parent's screen rectangle and placed
                // 150 pixels below its top. With a parent 800 wide and a window 300 wide, the left
                // edge lands 250 pixels right of the parent's left edge.
                Rectangle screenRectangle = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._xxxxx_x_x_x_x_x__xx_xx_(parent);
                var topLeft = screenRectangle.Location;
                topLeft.X = topLeft.X + (screenRectangle.Width - window.Width) / 2;
                topLeft.Y = topLeft.Y + 150;
                window.Location = topLeft;
            }

            public void Start()
            {
                Running = true;
                window.Show();
                // Each tick first checks Running, so a Stop between ticks ends the timer without
                // touching the disposed window; otherwise it decrements the counter and refreshes
                // the label. At zero it calls onElapsed before disposing the window and clearing
                // Running, then returns Running. With 3 seconds the label reads 2, then 1, then 0
                // as the callback fires.
                __x_xxx__xx__xx__x__x__._x___xxxx_x_x____x_x(1000, () =>
                    {
                        if (!Running)
                        {
                            return false;
                        }
                        secondsLeft--;
                        countdownLabel.Text = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "$êqMb\u008Cç\u0002"), secondsLeft.ToString(DecodeString("{\u000C", "¢T¤\u0099ØU8&\u001B-\u0086o")));
                        if (secondsLeft == 0)
                        {
                            onElapsed();
                            window.Dispose();
                            Running = false;
                        }
                        return Running;
                    }
                );
            }

            /// <summary>
            /// The Running check makes repeated calls harmless and avoids disposing a window that
            /// the tick already disposed at zero.
            /// </summary>
            public void Stop()
            {
                if (Running)
                {
                    window.Dispose();
                    Running = false;
                }
            }

            /// <summary>
            /// Same decoder as the outer class, used here by this class's constructor and Start.
            /// </summary>
            private static string DecodeString(string value, string key)
            {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = value.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }
    }
}
