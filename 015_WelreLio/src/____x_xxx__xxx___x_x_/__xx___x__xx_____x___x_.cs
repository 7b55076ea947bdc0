/*
 * Builds a fixed-size window whose canvas paints a background image at half its pixel size and
 * overlays a title, a body text read from an embedded resource, and two buttons. When lockClose is
 * set, a one-second timer keeps the close button disabled and close requests refused for five
 * ticks. The info button reopens closing, builds a url from BaseUrl, the entry assembly version,
 * an edition string and, when available, an account value, hands it on, and disposes the window. A
 * separate static helper keeps one shared CountdownWindow, stopping the old one before starting a
 * new one. Colours and the title scale follow IsDarkMode.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class __xx___x__xx_____x___x_ : _xxxxx_xxx_xxxx____x_x_
    {
        /// <summary>
        /// Loaded in Initialize; DrawBackground relies on it being set, and half its size gives the
        /// window's Width and Height.
        /// </summary>
        Image backgroundImage;

        const int BaseWidth = 180;
        const int BaseMargin = 18;

        /// <summary>
        /// Decoded once when the type initialises; _xx__x__xxx_xx_xx appends the rest of the url to
        /// it.
        /// </summary>
        private static readonly string BaseUrl = DecodeString("HSZEOye~/(\u0011C\0\u0013çëâö÷Ë\u0082ÐÕ¬ç¼¢²\u0096\u008EÝ", "£\rÜ\u0092ÔJ-");

        /// <summary>
        /// True whenever the referenced string setting is neither null nor empty; it selects the
        /// colours below and the title font scale.
        /// </summary>
        static bool IsDarkMode
        {
            get
            {
                return !string.IsNullOrEmpty(_x____xx_xx__xx_xxxx_x_x.____x_xx__x__x___x_xx_x_);
            }
        }

        /// <summary>
        /// Foreground for the title, body and button text: 0.2 grey on light, 0.8 grey on dark.
        /// </summary>
        public static Color __x_xx______x__x_x_xxxx
        {
            get
            {
                if (!IsDarkMode)
                {
                    return new Color(0.2, 0.2, 0.2);
                }
                return new Color(0.8, 0.8, 0.8);
            }
        }

        /// <summary>
        /// Button background: white on light and black on dark, the inverse of the foreground.
        /// </summary>
        public static Color __xxx_____xx_xxx___x___
        {
            get
            {
                if (!IsDarkMode)
                {
                    return new Color(1, 1, 1);
                }
                return new Color(0, 0, 0);
            }
        }

        /// <summary>
        /// Shared by all instances, so a new countdown can find and stop the one before it.
        /// </summary>
        private static CountdownWindow countdownWindow = null;

        /// <summary>
        /// Returned by OnCloseRequested; cleared while the close lock runs, set again when the lock
        /// ends or the info button is clicked.
        /// </summary>
        bool canClose = true;

        public __xx___x__xx_____x___x_(string text, bool lockClose)
        {
            Initialize(text, lockClose);
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the first
        /// four key characters truncated to a char; % binds tighter than ^, so the mask stays in
        /// 0..254 and only the low byte changes. For seed 100 the masks run 100, 107, 114 and so
        /// on. XOR is its own inverse, so the same routine both produces and reverses the text, and
        /// only the first four key characters matter.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Small window counting down once per second: Start shows it, and when the count reaches
        /// zero it calls the elapsed action and disposes itself, while Stop disposes it early
        /// without calling the action.
        /// </summary>
        class CountdownWindow
        {
            /// <summary>
            /// Checked on every tick; once Stop clears it, the next tick returns false before
            /// decrementing.
            /// </summary>
            public bool IsRunning;

            ____xx__xxx_xx___x_x_xx_ window;
            int secondsLeft;
            Action onElapsed;
            Label remainingLabel;

            public CountdownWindow(Widget owner, string message, int seconds, Action elapsedAction)
            {
                secondsLeft = seconds;
                onElapsed = elapsedAction;

                // Its width is read back below to centre the window over the owner.
                window = new ____xx__xxx_xx___x_x_xx_(___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x, 300, 80);
                var box = new VBox() { HorizontalPlacement = WidgetPlacement.Center };

                var cancelButton = new __xxx__xxxxxx___x_______(___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x____x_x__xxx_x_xx__x_x(Decode("", "q¡\u0082/K7")), ButtonStyle.Flat) { MarginTop = 5, ExpandHorizontal = false };
                cancelButton._xx__x_xx__xx___xx_x___x += (sender, e) =>
                {
                    ___xx__x_x__x_______x._xx_xxxxxx__x___x_xx_xx(null, false);
                };
                box.PackStart(cancelButton);

                box.PackStart(new _x____xxx__x_x__x__x_xx(message) { HorizontalPlacement = WidgetPlacement.Center });

                remainingLabel = new _x____xxx__x_x__x__x_xx() { HorizontalPlacement = WidgetPlacement.Center };
                box.PackStart(remainingLabel);

                // Shows the full starting count before the first tick.
                remainingLabel.Text = __x____x____x___xxx__x_x.GetText(Decode("", "\u0088à\u009E(å@h"), new string[] { seconds.ToString(Decode("$A", "dÜ+ý§ª")) });

                window.Content = box;

                Rectangle ownerBounds = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x__xx__xx_xxxx___xx_xxx(owner);

                Point position = ownerBounds.Location;
                // Centred horizontally on the owner's bounds and placed 150 below their top; for
                // an 800-wide owner and this 300-wide window, X moves right by 250.
                position.X += ((ownerBounds.Width - window.Width) / 2);
                position.Y += (150);
                window.Location = position;
            }

            public void Start()
            {
                IsRunning = true;

                window.Show();

                // Ticks every 1000 ms, and the callback returns IsRunning, so it reports false
                // once the countdown finished or Stop ran.
                _xx__x_x__xx_x_____x_x_._x__x___x_xxx___x_xxx___(1000, () =>
                {
                    if (!IsRunning)
                    {
                        return false;
                    }

                    secondsLeft--;

                    remainingLabel.Text = __x____x____x___xxx__x_x.GetText(Decode("ÇúêóØÀÂÆÐ¯©à\u0087¹\u0095\u008F\u0083\u008Ciii\\r`EDVK\"\"#5", ",|[}\u0015Öö~Â5"), new string[] { secondsLeft.ToString(Decode("µ3", "ä4È\u001Aû")) });

                    // onElapsed runs before the window is disposed and while IsRunning is still
                    // true.
                    if (secondsLeft == 0)
                    {
                        onElapsed();
                        window.Dispose();

                        IsRunning = false;
                    }

                    return IsRunning;
                });
            }

            /// <summary>
            /// Does nothing once the countdown has ended, so the window is disposed at most once.
            /// </summary>
            public void Stop()
            {
                if (IsRunning)
                {
                    window.Dispose();
                    IsRunning = false;
                }
            }

            /// <summary>
            /// Same transform as the outer DecodeString, kept here for the nested class.
            /// </summary>
            private static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] buffer = text.ToCharArray();
                for (int index = 0; index < buffer.Length; index++)
                {
                    buffer[index] = (char)(buffer[index] ^ (seed + index * 7) % 255);
                }
                return new string(buffer);
            }
        }

        public override bool _x___xx_x____x_xxxxxxxx => true;

        /// <summary>
        /// Refuses close requests while the close lock holds canClose false.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            return canClose;
        }

        void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            // Draws the image at the origin scaled to half its size, matching the Width and Height
            // set in Initialize.
            context.DrawImage(backgroundImage, 0, 0, backgroundImage.Width / 2, backgroundImage.Height / 2, 1);
        }

        void Initialize(string text, bool lockClose)
        {
            backgroundImage = ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x____x_x__xxx_x_xx__x_x(_x____xx_xx__xx_xxxx_x_x._x_xxx_x_x_____xxxx_xx__(DecodeString("è«¯\u0093ª¾\u008F\u0083Ú¿fyzlpV\u0003}V#.5$p0\u001C\u0014\u0008àìê¸íÊÌ", "Æå^±ó&Æ¾T:\u001C\u0010et")));
            // Half the image's size, so the background fills the window exactly.
            Width = backgroundImage.Width / 2;
            Height = backgroundImage.Height / 2;
            Padding = 0;

            ______xx_x_x_xx_x__xx.DrawRoutine drawRoutine = DrawBackground;

            var canvas = new ______xx_x_x_xx_x__xx(drawRoutine);
            Content = canvas;

            // A null text falls back to a default title from GetText.
            var title = text ?? __x____x____x___xxx__x_x.GetText(DecodeString(">\rãèÑÿËÝÙØÐë\u0099£½\u0093\u0089\u008B\u0093©j\\au", ""), 0, false);

            var titleLabel = new _x____xxx__x_x__x__x_xx(title)
            {
                HorizontalPlacement = WidgetPlacement.Center,
                Wrap = WrapMode.Word,
                TextAlignment = Alignment.Center,
                Font = canvas.Font.WithScaledSize(IsDarkMode ? 1.1 : 1.25),
                TextColor = __x_xx______x__x_x_xxxx
            };
            canvas.AddChild(titleLabel, new Rectangle(15, 20, 380, 40));

            var infoButton = new __xx__xx_xx_x_xxx___xx_(__x____x____x___xxx__x_x.GetText(DecodeString("", "RJ§\u0092\u000C0?"), 0, false), __x_xx______x__x_x_xxxx, __xxx_____xx_xxx___x___);
            // Both buttons are 140 wide at y 126: this one at x 205 - 140 - 10 = 55, the close
            // button at 215, leaving a 20-pixel gap between them.
            canvas.AddChild(infoButton, new Rectangle(205 - 140 - 10, 126, 140, 24));
            infoButton.Clicked += (sender, e) =>
            {
                // Reopens closing before the url is handed on and the window disposed, even while
                // the lock countdown is still running.
                canClose = true;
                _xx__x__xxx_xx_xx();
                _xxx___x___x___xx_x___xx();
            };

            Button closeButton = new __xx__xx_xx_x_xxx___xx_(__x____x____x___xxx__x_x.GetText(DecodeString(":ñïôÝûÏÙÝÔ¬ç\u009D¶§\u0087\u0089¿\u009Bvlb", ""), 0, false), __x_xx______x__x_x_xxxx, __xxx_____xx_xxx___x___);

            canvas.AddChild(closeButton, new Rectangle(215, 126, 140, 24));

            closeButton.Clicked += (sender, e) =>
            {
                _xxx___x___x___xx_x___xx();
            };

            string bodyText;
            // The resource must exist in the assembly holding this class, since
            // GetManifestResourceStream returns null otherwise; both the stream and the reader are
            // disposed once the text is read.
            using (Stream stream = Assembly.GetAssembly(typeof(__xx___x__xx_____x___x_)).GetManifestResourceStream(DecodeString("×âôÚíÇÄÚ\u0095\u0086¬£¼ª\u008A\u009CÝ¯rnbvz@nFV--;%s\u0010\u0013\u0006", "RwoJþNõj")))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    bodyText = reader.ReadToEnd();
                }
            }

            var bodyLabel = new _x____xxx__x_x__x__x_xx(bodyText)
            {
                TextColor = __x_xx______x__x_x_xxxx
            };
            canvas.AddChild(bodyLabel, new Rectangle(35, 160, 340, 260));

            // The lock starts with the close button disabled and the count 5 appended to its
            // label.
            if (lockClose)
            {
                closeButton.Sensitive = false;
                canClose = false;

                var secondsLeft = 5;

                closeButton.Label = __x____x____x___xxx__x_x.GetText(DecodeString("Ø×ÉÖÿ¥¡»¿²\u008AÅ¿\u0098xjjZ|PN@", "Øì\u008EJÐ"), 0, false) + DecodeString("IX", "S¨\"K[éDf;;") + $"{secondsLeft}" + DecodeString("&", "6\n\u000BÃ§\u0010ì");

                // Each second decrements the count and rebuilds the label: at 4, 3, 2 and 1 the
                // number is appended, and at 0 the bare label is shown, the button and closing are
                // re-enabled, and the callback returns false.
                _xx__x_x__xx_x_____x_x_._x__x___x_xxx___x_xxx___(1000, () =>
                {
                    secondsLeft--;

                    closeButton.Label = __x____x____x___xxx__x_x.GetText(DecodeString("vE[ \t73\u0015\u0001\0\u0018SÉêëûÅëÏÁÙ±", "Ì}-¸\u0018\r\u009D"), 0, false) + (secondsLeft > 0 ? DecodeString("'&", "¼Ïp\n#") + $"{secondsLeft}" + DecodeString("Ã", "µÈì\u007F\u0011õÇhl#fmK\u0002ql") : "");

                    if (secondsLeft == 0)
                    {
                        closeButton.Sensitive = true;
                        canClose = true;

                        return false;
                    }
                    return true;
                });
            }
        }

        /// <summary>
        /// Stops any countdown still running before replacing the shared instance, so its pending
        /// tick returns false and its elapsed action is never called.
        /// </summary>
        public static void _x___xxxx_x_x__xx_xxxx__(Widget owner, string message, int seconds, Action onElapsed)
        {
            if (countdownWindow != null)
            {
                countdownWindow.Stop();
            }

            countdownWindow = new CountdownWindow(owner, message, seconds, onElapsed);
            countdownWindow.Start();
        }

        /// <summary>
        /// Both buttons end here.
        /// </summary>
        public void _xxx___x___x___xx_x___xx()
        {
            Dispose();
        }

        public static void _xx__x__xxx_xx_xx()
        {
            // The edition part of the url is chosen by the ClientInfo flag.
            string edition = ClientInfo._xx___xx_xx_x__x__xxx__x ? DecodeString("$\u0013ïìàáî", "") : DecodeString("V#*\u001F\u0004", "");
            // Version is read with ?., so a missing version adds nothing, because concatenating
            // null adds an empty string.
            string url = BaseUrl + DecodeString("", "CÓæÇr\u0084(P9") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + DecodeString("\u0005EB\u0005", "") + edition;

            // The account part is added only when the id is neither Guid.Empty nor the particular
            // value it is compared against.
            if (___xx__x_x__x_______x.__x_x____xxxxxx__xx_xx_ != WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____ && ___xx__x_x__x_______x.__x_x____xxxxxx__xx_xx_ != Guid.Empty)
            {
                // SingleOrDefault yields null when no account matches, which skips the suffix, and
                // throws if more than one account shares the id.
                var account = ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx.__x_x_xxx_xxxxx__xxx__xx.SingleOrDefault(item => item.__x_x_x_xx_xxx_x__xxxxx == ___xx__x_x__x_______x.__x_x____xxxxxx__xx_xx_);
                if (account is not null)
                {
                    url = url + DecodeString("", "") + account._xx__x_x_____xx__xx___x_;
                }
            }

            _xx__x_x__xx_x_____x_x_.___x__x_____xx__xxxxx_xx(url, true);
        }
    }
}
