/*
 * Shows an about window sized from a background image drawn at half scale, with a message,
 * embedded about text, a version-page button and an accept button placed at fixed coordinates on a
 * canvas. When the accept is delayed, the accept button is disabled and canClose, which
 * OnCloseRequested returns, blocks closing until a five-second countdown ends. OpenVersionPage
 * builds a link from BaseUrl, the entry assembly version, a platform edition and sometimes a
 * matched item's field, then opens it. Literal strings pass through Decode, a position-dependent
 * XOR. ShowCountdown keeps at most one CountdownPopup in a shared static field, cancelling the old
 * one before starting a new one.
 */
using System;
using System.Linq;
using System.Reflection;
using WelreLio.__x_x___xx_x_x_x___xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x;
using Xwt;
using Xwt.Drawing;
namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    /// <summary>
    /// About window showing welreLio.
    /// </summary>
    public class AboutWindow : __xx_x_xxxx___x__x__x___
    {
        /// <summary>
        /// The image drawn as the window background.
        /// </summary>
        private Xwt.Drawing.Image backgroundImage;

        private const int HeaderHeight = 180;

        private const int RightMargin = 18;

        /// <summary>
        /// Return true if the main window would render with a black theme (light text,dark background).
        /// </summary>
        private static bool IsDarkTheme
        {
            get
            {
                // The dark palette is used when the referenced setting holds any text; a null or
                // empty value selects the light palette.
                return !string.IsNullOrEmpty(_____xxx__xx_x__xx_x_xx.__x__xxxxx_x_x____x__x);
            }
        }

        /// <summary>
        /// The text color for the current theme.
        /// </summary>
        public static Xwt.Drawing.Color TextColor
        {
            // Channels are on a 0 to 1 scale, so the text is dark grey on the light theme and
            // light grey on the dark one.
            get
            {
                if (!IsDarkTheme)
                {
                    return new Xwt.Drawing.Color(0.2, 0.2, 0.2);
                }
                return new Xwt.Drawing.Color(0.8, 0.8, 0.8);
            }
        }


        /// <summary>
        /// Uses the same IsDarkTheme test as TextColor; both buttons receive this pair of colors.
        /// </summary>
        public static Xwt.Drawing.Color BackgroundColor
        {
            get
            {
                if (!IsDarkTheme)
                {
                    return new Xwt.Drawing.Color(1, 1, 1);
                }
                return new Xwt.Drawing.Color(0, 0, 0);
            }
        }

        /// <summary>
        /// True if the window may be closed.
        /// </summary>
        private bool canClose = true;


        /// <summary>
        /// Create the about window.
        /// </summary>
        /// <param name="message">Message to display.</param>
        public AboutWindow(string message, bool delayAccept)
        {
            // All setup is in Initialize; a null message is replaced there by a localized default.
            Initialize(message, delayAccept);
        }


        /// <summary>
        /// Disposes the window directly; the version button sets canClose to true before calling
        /// this.
        /// </summary>
        public void CloseWindow()
        {
            Dispose();
        }

        /// <summary>
        ///     Allow the window to be closed without cancellation.
        /// </summary>
        public override bool _______xx__xx___xxxxxx__
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Draw the background image.
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="dirtyRect">Rectangle</param>
        /// <param name="bounds">Rectangle</param>
        private void DrawBackground(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
        {
            // Draws at half the image's pixel size with full opacity, matching the window size
            // that Initialize derives from the same image.
            context.DrawImage(backgroundImage, 0, 0, backgroundImage.Width / 2, backgroundImage.Height / 2, 1);
        }

        /// <summary>
        /// Actual processing for the constructor.
        /// </summary>
        /// <param name="message">Message text.</param>
        /// <param name="delayAccept">If true, then delay the accept option.</param>
        private void Initialize(string message, bool delayAccept)
        {
            // The image must be loaded first because the window size comes from it; for example,
            // an 820 by 900 image gives a 410 by 450 window.
            backgroundImage = __x_xx___x__xxx____xx_._xx__x_xx_x____xx_____._xx__x_xxx_xx______xxxxx(_____xxx__xx_x__xx_x_xx._xx__x_xxxx__x__xx_x_x__(Decode("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×HenqxW\u0005gI'5/19M\u001A\u001F\u001F", "çOÂ\u008F!A7\u0083!_")));
            base.Width = backgroundImage.Width / 2;
            base.Height = backgroundImage.Height / 2;
            base.Padding = 0;
            // The canvas paints through DrawBackground, and each child is placed with an absolute
            // rectangle.
            ___xx__xxx__xx__xx___xxx canvas = new ___xx__xxx__xx__xx___xxx(DrawBackground);
            Content = canvas;
            if (message == null)
            {
                message = _xxx_xx_x_x__xx__x_____x.GetText(Decode("", ""));
            }

            // The font is scaled by 1.1 on the dark theme and by 1.25 on the light one.
            Xwt.Label messageLabel = new ___x_____xx_x_x_x_xx_x__(message)
            {
                HorizontalPlacement = WidgetPlacement.Center, Wrap = WrapMode.Word, TextAlignment = Alignment.Center, Font = canvas.Font.WithScaledSize(IsDarkTheme ? 1.1 : 1.25), TextColor = TextColor
            };
            canvas.AddChild(messageLabel, new Rectangle(15, 20, 380, 40));
            _x___xxxx__xx_x__x_x_xxx versionButton = new _x___xxxx__xx_x__x_x_xxx(_xxx_xx_x_x__xx__x_____x.GetText(Decode("", "£314hö³I")), TextColor, BackgroundColor);
            double buttonWidth = 140;
            double buttonHeight = 24;
            // The x position is 205 - 140 - 10 = 55, so this button spans 55 to 195 and the accept
            // button spans 215 to 355, leaving a 20-wide gap centred at 205.
            canvas.AddChild(versionButton, new Rectangle(205 - buttonWidth - 10, 126, buttonWidth, buttonHeight));
            // The window is marked closable before it opens the page and disposes itself, so this
            // button works even while the accept delay runs.
            versionButton.Clicked += delegate
            {
                canClose = true;
                OpenVersionPage();
                CloseWindow();
            };
            Xwt.Button okButton = new _x___xxxx__xx_x__x_x_xxx(_xxx_xx_x_x__xx__x_____x.GetText(Decode("", "]ÇÐÚþÎ\u001CP5\u001A\u000E6Çç\u008B>¨")), TextColor, BackgroundColor);
            canvas.AddChild(okButton, new Rectangle(215, 126, buttonWidth, buttonHeight));
            okButton.Clicked += delegate
            {
                CloseWindow();
            };

            //
            // Add the about text
            //
            string aboutText;
            // The about text is an embedded resource of this assembly, read in full; the using
            // blocks release the reader and the stream.
            using (System.IO.Stream stream = System.Reflection.Assembly.GetAssembly(typeof(AboutWindow)).GetManifestResourceStream(Decode("úÝÙ\u0081¸°±±È©\u0091\u0088h~~h1s]SI#-5\u0015+\t\0\u0016\u000Eò¦ûîé", "\u0016×wI?\u00ADïÉm")))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                {
                    aboutText = reader.ReadToEnd();
                }
            }

            Xwt.Label aboutLabel = new ___x_____xx_x_x_x_xx_x__(aboutText)
            {
                TextColor = TextColor
            };
            // The text sits below the buttons, which end at y = 126 + 24 = 150.
            canvas.AddChild(aboutLabel, new Rectangle(35, 160, 340, 260));

            //
            // Process the delay information. The button is temporarily turned off and after a delay turned on.
            //
            if (delayAccept)
            {
                // While the countdown runs, the accept button is disabled and close requests are
                // refused.
                okButton.Sensitive = false;
                canClose = false;
                int secondsLeft = 5;
                // The label is built from localized text, a decoded prefix, the seconds left and a
                // decoded suffix.
                okButton.Label = _xxx_xx_x_x__xx__x_____x.GetText(Decode("öÅÛ\u00A0\u0089·³\u0095\u0081\u0080\u0098ÓHmjxDdNBX6", "@Âî¾Ñ²±\u0002$K\u0099û\u0098¥")) + Decode("qp", "Õ2µ\u0093\u0002") + $"{secondsLeft}" + Decode("ª", "");

                // The tick runs every 1000 ms and repeats while it returns true. Starting from 5,
                // the fifth tick brings secondsLeft to 0, which drops the number from the label
                // and re-enables the button and closing.
                ______xxx_x__xxxxxxx_x_x._x_x____x_x___x_xx____x_(1000, delegate
                {
                    secondsLeft--;
                    okButton.Label = _xxx_xx_x_x__xx__x_____x.GetText(Decode("", "§JF¸WÊG\u0097")) + (secondsLeft > 0 ? Decode("jy", "»5\u000FJñÉ\u008E") + $"{secondsLeft}" + Decode("\u0093", "I\u008C&¾\u0004") : "");

                    if (secondsLeft == 0)
                    {
                        okButton.Sensitive = true;
                        canClose = true;
                        return false;
                    }
                    return true;
                });
            }
        }

        /// <summary>
        /// XORs each character with (seed + 7i) mod 255, where the seed is the sum of the key's
        /// first four characters truncated to a char. For a seed of 400, index 0 uses 145 and index
        /// 1 uses 152. Running it twice with the same key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Returning false refuses the close request, which holds the window open during the accept
        /// delay.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            return canClose;
        }

        /// <summary>
        /// Build the version link with version and edition information and open it.
        /// </summary>
        public static void OpenVersionPage()
        {
            // The edition text depends only on whether the platform is Windows.
            string edition = ____xx__xxxx_xx__x____xx.IsWindows ? Decode("¸\u009F\u0093acdi", "") : Decode("DQTq\u0016", "íO\náoIhó");
            // If the version is null, the null-conditional gives null, and the concatenation
            // treats it as empty.
            string url = BaseUrl + Decode("H\rêùáùÄ\u0095", "ü;\u0012-ðé") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("o?$c", "") + edition;
            // The item suffix is added only when the Guid differs from both the reference value
            // and Guid.Empty.
            if (__x_xx___x__xxx____xx_._xx__x__x_xxx____xx___x != WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_.__x__xxx_x__x___x__xxx_x && __x_xx___x__xxx____xx_._xx__x__x_xxx____xx___x != Guid.Empty)
            {
                // SingleOrDefault returns null when no item matches and throws when more than one
                // does.
                WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_ match = __x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x.___x__xx_x___xx__xx_x___.SingleOrDefault((WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_ item) => item._x_xxx___xxx___xxx_x___x == __x_xx___x__xxx____xx_._xx__x__x_xxx____xx___x);
                if (match != null)
                {
                    url = url + Decode("»ÁÆÓÐ¬ú", "Ô\n\u001B£|\u0010Í/") + match._xx_xx____xx__x_x_x__xx_;
                }
            }
            // Opens the finished link, passing true as the second argument.
            ______xxx_x__xxxxxxx_x_x._x_xxxxx_x__xx_x__x__x_x(url, true);
        }

        #region Countdown popup
        /// <summary>
        /// The countdown popup currently shown.
        /// </summary>
        private static AboutWindow.CountdownPopup currentCountdown = null;

        /// <summary>
        /// A small popup that counts down a number of seconds and then disposes itself and calls the callback.
        /// </summary>
        private class CountdownPopup
        {
            /// <summary>
            /// This flag is shared by the timer tick, Cancel and the timeout path; once it is
            /// false, the next tick stops the timer.
            /// </summary>
            public bool running = false;
            private __x_x__x_xxxxxx___x_xxx_ window;
            private int secondsLeft = 0;
            private System.Action onTimeout;
            private Xwt.Label countdownLabel;

            /// <summary>
            /// Build the countdown popup.
            /// </summary>
            public CountdownPopup(Xwt.Widget owner, string message, int seconds, System.Action timeoutAction)
            {
                secondsLeft = seconds;
                onTimeout = timeoutAction;
                // The popup window is 300 by 80.
                window = new __x_x__x_xxxxxx___x_xxx_(__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_.___x__xxx_xxxxx__xxxx__x, 300, 80);

                Xwt.Box box = new Xwt.VBox { HorizontalPlacement = WidgetPlacement.Center };
                _x_xxx_x__xx__xxxx_x__x logoButton = new _x_xxx_x__xx__xxxx_x__x(__x_xx___x__xxx____xx_._xx__x_xx_x____xx_____._xx__x_xxx_xx______xxxxx(Decode("ÖáõÕìÄÅÝ\u0094\u0085\u00AD¼½©\u008B\u009BÜ°lihsn\n{@Vn7 2", "y\u0085E>CýÃPrqÙ")), ButtonStyle.Flat) { MarginTop = 5, ExpandHorizontal = false };
                // A click on the logo makes a single call with a null argument.
                logoButton.________xxx_______xx += (object sender, System.EventArgs e) =>
                {
                    __x_xx___x__xxx____xx_._xx_____x_xxx_xx_x__x_(null);
                };

                //
                // Put all of this inside and layout
                // 
                box.PackStart(logoButton);
                box.PackStart(new ___x_____xx_x_x_x_xx_x__(message) { HorizontalPlacement = WidgetPlacement.Center });
                countdownLabel = new ___x_____xx_x_x_x_xx_x__() { HorizontalPlacement = WidgetPlacement.Center };
                box.PackStart(countdownLabel);
                // The initial text is the localized format filled with the starting seconds.
                countdownLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(Decode("^mCHq_+=980K>\u0016\u000CäúûÿóÃâÜú¯²\u00A0¡¸\u008C\u009D\u009F", "êtbV&¸\\)\u0084>¢y½Á\u001EÁ\u0083"), seconds.ToString(Decode("#D", "\n\u00ADÔà\u009AØË")));
                window.Content = box;

                // For an owner 800 wide, the popup moves 250 right of the owner's left edge, which
                // centres it, and 150 down from the owner's top.
                Rectangle ownerBounds = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.__xxx_xxxxxx__x_x_x__xxx(owner);
                Point location = ownerBounds.Location;

                // Center the popup horizontally
                location.X += (ownerBounds.Width - window.Width) / 2;

                // Bump down a bit so that it is not in the center of the underlying window
                location.Y += 150;
                window.Location = location;
            }

            /// <summary>
            /// Start the countdown.
            /// </summary>
            public void Start()
            {
                running = true;
                // The window is shown before the timer starts, so the first decrement comes one
                // second after it appears.
                window.Show();

                ______xxx_x__xxxxxxx_x_x._x_x____x_x___x_xx____x_(1000, () =>
                {
                    // An intentional end
                    if (running == false)
                        return false;

                    // Each tick lowers the count by one and refreshes the label.
                    secondsLeft--;

                    countdownLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(Decode("üÔáã¼º»³÷åínjdMoc^mK'+%=&$H&6 3 #+ \u0019", "~\u00AD8ZÌ\u008A\u0082"), secondsLeft.ToString(Decode("¹Î", "±\u009F¼\u009Cê¶ò")));

                    if (secondsLeft == 0)
                    {
                        // The callback runs before the window is disposed; clearing running makes
                        // this tick return false, which ends the repeat, and makes a later Cancel
                        // do nothing.
                        onTimeout();
                        window.Dispose();
                        running = false;
                    }
                    return running;
                });
            }

            /// <summary>
            /// Stop the timer from invoking the callback and close the popup.
            /// </summary>
            public void Cancel()
            {
                // Only a running popup is disposed, so cancelling after a timeout or a second
                // Cancel does not dispose the window again.
                if (running == true)
                {
                    window.Dispose();
                    running = false;
                }
            }

            /// <summary>
            /// This is the same XOR transform as the outer Decode, repeated inside the nested
            /// class.
            /// </summary>
            private static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
                }
                return new string(chars);
            }
        }


        /// <summary>
        /// Show a countdown popup for some amount of time and then
        /// call the timeout function on a UI thread.
        /// </summary>
        public static void ShowCountdown(Xwt.Widget owner, string message, int seconds, System.Action timeoutAction)
        {
            // Cancelling any previous popup first keeps a single countdown live, since the static
            // field keeps only the newest.
            if (currentCountdown != null)
                currentCountdown.Cancel();

            currentCountdown = new AboutWindow.CountdownPopup(owner, message, seconds, timeoutAction);
            currentCountdown.Start();
        }

        /// <summary>
        /// This is the link prefix used by OpenVersionPage, decoded once when the class initializes
        /// its static fields.
        /// </summary>
        private static readonly string BaseUrl = Decode("", "");


        #endregion
    }
}
