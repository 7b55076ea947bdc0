/*
 * Builds a fixed-layout splash window from a background image drawn at half its pixel size, a text
 * label, two buttons and a license text read from an embedded resource. With animate set, the
 * second button is disabled and a one-second timer counts down from 5. At zero it re-enables the
 * button and lets the window close, since OnCloseRequested returns canClose. ReportVersion builds
 * a string from the product title, the entry assembly version, a platform word and, for a
 * signed-in non-guest user, a profile field, then passes it to LaunchUrl. The nested
 * CountdownWindow shows a message with its own per-second countdown and runs a callback at zero;
 * ShowCountdown keeps at most one running through a static field.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    /// <summary>
    /// The splash screen.
    /// </summary>
    public class SplashWindow : _xx_xx_xx_x__x_x___x_xxx
    {
        private Image imageScreen;
        private const int _splashWidth = 180;
        private const int splashHeight = 18;
        /// <summary>
        /// Starts true and is false only while the animated countdown runs.
        /// </summary>
        private bool canClose = true;

        private static bool IsDark
        {
            // Dark mode is on whenever this string is non-empty; it picks colors and font scale
            // below.
            get { return !string.IsNullOrEmpty(__xx__x__________x__xx_x.___xxxxxx_x_x_xx_xxx___); }
        }

        /// <summary>
        /// Gets the color of the foreground.
        /// </summary>
        /// <value>The color of the foreground.</value>
        public static Color ForegroundColor =>
            IsDark ? new Color(0.8, 0.8, 0.8) : new Color(0.2, 0.2, 0.2);

        /// <summary>
        /// Gets the splash color.
        /// </summary>
        /// <value>The splash color.</value>
        public static Color SplashColor => IsDark ? new Color(0.0, 0.0, 0.0) : new Color(1.0, 1.0, 1.0);

        /// <summary>
        /// Initializes a new instance of the <see cref="SplashWindow"/> class.
        /// </summary>
        /// <param name="aboutData">About data.</param>
        /// <param name="animate">If set to <c>true</c> animate.</param>
        public SplashWindow(string aboutData, bool animate)
        {
            Initialize(aboutData, animate);
        }

        /// <summary>
        /// Same XOR scheme as the other Decode methods: each char is XORed with ((seed + 7*i) %
        /// 255), where the seed is the 16-bit sum of the key's first four chars.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Closes the splash screen.
        /// </summary>
        public void CloseSplash() => Dispose();

        public override bool ___xxxx_xxxxx___xxx__x_x => true;

        /// <summary>
        /// Draws the splash screen.
        /// </summary>
        /// <param name="ctx">Drawing context.</param>
        /// <param name="dirtyRect">Dirty rectangle.</param>
        /// <param name="screenRect">Screen rectangle.</param>
        private void DrawSplash(
            Context ctx,
            Rectangle dirtyRect,
            Rectangle screenRect)
        {
            // Drawn at half size to match the Width and Height set in Initialize; an 800x600 image
            // fills a 400x300 window.
            ctx.DrawImage(imageScreen, 0d, 0d, imageScreen.Width / 2d, imageScreen.Height / 2d, 1d);
        }

        /// <summary>
        /// Builds the splash screen content.
        /// </summary>
        /// <param name="aboutData">About data.</param>
        /// <param name="animate">If set to <c>true</c> animate.</param>
        private void Initialize(string aboutData, bool animate)
        {
            imageScreen = _x_xx__xx__x_xxx___x_xx_.Images
                ._xx__xxx___x______x_xxxx(__xx__x__________x__xx_x._x_x____x_____xxx_xxxx__(
                    Decode(".éíÍäüÍÅ\u009Cý¥´¥¡³\u0093Ä¸\u0095a`kf2vZVJ^\"(z+\u000C\u000E", "¨\u0003Uy\u0004Mw")));
            Width = imageScreen.Width / 2d;
            Height = imageScreen.Height / 2d;
            Padding = 0d;
            // Children of this widget are placed at absolute rectangles, and DrawSplash paints the
            // background.
            _x____xxxx_____xxx_xxxxx contentWidget = new _x____xxxx_____xxx_xxxxx(DrawSplash);
            Content = contentWidget;

            // Only null falls back to the localized text; an empty string is kept as is.
            if (aboutData == null)
                aboutData = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x
                    .GetText(Decode(".¨\u0003US\u0004Myw", "°Æ\u00A0UÍ\u009E"), 0, false);

            Label textLabel = new ______x_x_xxx______x__x(aboutData)
            {
                HorizontalPlacement = WidgetPlacement.Center,
                Wrap = WrapMode.Word,
                TextAlignment = Alignment.Center,
                Font = contentWidget.Font.WithScaledSize(IsDark ? 1.1 : 1.25),
                TextColor = ForegroundColor
            };

            contentWidget.AddChild(textLabel, new Rectangle(15, 20, 380, 40));

            ____xx______xxxxxx___x_x aboutBitMapButton = new ____xx______xxxxxx___x_x(
                _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                    Decode("°Æ?¦®ÏÐ©\u0080#qtnmw", "%\n\u0004\t¨®@\u008Fq"), 0, false),
                ForegroundColor, SplashColor);
            // Width 140 puts the first button at x = 205 - 140 - 10 = 55, spanning 55 to 195. The
            // second starts at 215, leaving a 20-unit gap around x = 205.
            var buttonWidth = 70d + 70d;
            var buttonHeightAbout = 24d;
            contentWidget.AddChild(aboutBitMapButton,
                new Rectangle(205d - buttonWidth - 10d, 126, buttonWidth, buttonHeightAbout));

            aboutBitMapButton.Clicked += (_0, _) =>
            {
                // This button resets canClose and closes even during the countdown, after
                // reporting the version.
                canClose = true;
                ReportVersion();
                CloseSplash();
            };

            Button defaultBitMapButton = new ____xx______xxxxxx___x_x(
                _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                    Decode("ÏâòûàÈÚÎ¨§¡ø\u0090\u0085\u0092\u0090\u009CMi{so", "óûîª\"L\ní¡\u0083µ0"), 0, false),
                ForegroundColor, SplashColor);

            contentWidget.AddChild(defaultBitMapButton,
                new Rectangle(215, 126, buttonWidth, buttonHeightAbout));

            defaultBitMapButton.Clicked += (_0, _) => { CloseSplash(); };

            string licenseText;
            // Reads the whole license resource. If the name matches no resource, the stream is
            // null and the StreamReader constructor throws ArgumentNullException.
            using (Stream stream =
                Assembly.GetAssembly(typeof(SplashWindow)).GetManifestResourceStream(
                    Decode("8\u001B\u001FÃúîÿó\u008Aï×Ê«³¡¥ò¶\u009A\u0096\u008AackWiOFTLLh9,/", "ÂºÄ*g¼x\u000C»fàK")))
            using (StreamReader reader = new StreamReader(stream))
                licenseText = reader.ReadToEnd();

            var copyright_text = new ______x_x_xxx______x__x(licenseText)
                {TextColor = ForegroundColor};
            contentWidget.AddChild(copyright_text, new Rectangle(35, 160, 340, 260));

            if (animate)
            {
                defaultBitMapButton.Sensitive = false;
                canClose = false;

                int counter = 5;
                // The label starts as localized text, a decoded prefix, the counter value 5 and a
                // decoded suffix.
                defaultBitMapButton.Label =
                    _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                        Decode("àßÑÞ\u0087\u00AD¹£·\u008A\u0082Ý·cprrRDXVH", "'\u0010$KñÒÆç"), 0, false) +
                    Decode("èç", "÷\u0082]ðuSÓ¬") + $"{counter}" + Decode("Ý", "É¹K&¯t");

                // Ticks every 1000 ms; returning true keeps the timer and false ends it. The
                // counter goes 5 to 4 to 3 to 2 to 1 to 0, and on the fifth tick the number is
                // dropped, the button is re-enabled and closing is allowed.
                _xx_x_x______x____xx__.TimeoutInvoke(1000, () =>
                {
                    counter--;
                    defaultBitMapButton.Label =
                        _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                            Decode("\b\u0006\u001E\u0011°å§äüío", "\u0019un×Wfà\u0011°v"),
                            0, false) +
                        (counter > 0 ? Decode("ÉØ", "ï\u0013×\u000Fw") + $"{counter}" + ")" : "");
                    if (counter == 0)
                    {
                        defaultBitMapButton.Sensitive = true;
                        canClose = true;
                        return false;
                    }

                    return true;
                });
            }
        }

        /// <summary>
        /// Refuses close requests while canClose is false, so the window can't be closed during the
        /// countdown.
        /// </summary>
        protected override bool OnCloseRequested() => canClose;

        public static void ReportVersion()
        {
            // The platform word is chosen by the IsWindows check.
            string mode = _____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows
                ? Decode("òÅÝÞ®¿¼", "Ç5ö±\u0091«lzÂÈßûµ\u001D")
                : Decode("ÌÉÌùî", "tÌ§¸½Æ=");
            string title =
                ProductTitle +
                " " +
                Assembly.GetEntryAssembly().GetName().Version +
                Decode("+{h\u001F", "£¨éÖ:E\u0083D¤\u0084m\u000BxÇ\u008E") + mode;

            // The profile field is added only for a non-guest, non-empty user id. SingleOrDefault
            // returns null when no profile matches and throws if several do.
            if (_x_xx__xx__x_xxx___x_xx_.ActiveUserId != _xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx.GuestUserId &&
                _x_xx__xx__x_xxx___x_xx_.ActiveUserId != Guid.Empty)
            {
                _xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx p =
                    _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._x_x___x_xx___x__xxx__x.SingleOrDefault(
                        w => w.UserId == _x_xx__xx__x_xxx___x_xx_.ActiveUserId);
                if (p != null)
                {
                    title += Decode("\u0089ÓÐ¥¢¾ä", "¶ä\r\u0007~\u0083öÃ÷") + p._x_xxx____x_xxxx_x_xx_x;
                }
            }

            _xx_x_x______x____xx__.LaunchUrl(title, true);
        }

        /// <summary>
        /// Shows a countdown notice and runs the action when it ends.
        /// </summary>
        public static void ShowCountdown(
            Widget parent,
            string message,
            int seconds,
            Action onTimeout)
        {
            // Only one countdown runs at a time. Stopping the old one disposes its window, and its
            // pending tick then sees Running false and ends its timer.
            if (countdownWindow != null)
            {
                countdownWindow.Stop();
            }

            countdownWindow =
                new CountdownWindow(parent, message, seconds,
                    onTimeout);
            countdownWindow.Start();
        }

        /// <summary>
        /// Decoded once when the type initializes, then reused by every ReportVersion call.
        /// </summary>
        private static readonly string ProductTitle =
            Decode("+>%(,\\B[\u000Cõþ¾ãöÀÎÁÛ¨¦áµ²\u0089Ä\u0081\u008Dnzj9", "I¨\u0090À\u001AÂ?");


        /// <summary>
        /// The single active countdown, replaced on each ShowCountdown call.
        /// </summary>
        private static CountdownWindow countdownWindow;

        private class CountdownWindow
        {
            /// <summary>
            /// Read by the timer callback each tick; Stop or reaching zero sets it false, which
            /// ends the timer.
            /// </summary>
            public bool Running;
            private _x_____xxxx_xxxx______xx window;
            private int secondsLeft;
            private Action onTimeout;
            private Label countdownLabel;

            /// <summary>
            /// Automatic close window with a timer and text.
            /// </summary>
            public CountdownWindow(
                Widget parent,
                string message,
                int seconds,
                Action timeoutAction)
            {
                secondsLeft = seconds;
                onTimeout = timeoutAction;
                window = new _x_____xxxx_xxxx______xx(
                    DesktopMainWindow.Current.BrainView, 300, 80);
                VBox box = new VBox {HorizontalPlacement = WidgetPlacement.Center};
                TabsDropDownButton iconButton = new TabsDropDownButton(
                    _x_xx__xx__x_xxx___x_xx_.Images._xx__xxx___x______x_xxxx(
                        Decode("\\aWP&V_Ym\u0005", "½rìE~.S")),
                    ButtonStyle.Flat) {MarginTop = 5, ExpandHorizontal = false};
                iconButton.___xx___xx__xxx______x += (_0, _2) =>
                {
                    _x_xx__xx__x_xxx___x_xx_._x_xx__xx_x_xx__xxx___x_(null, false);
                };
                box.PackStart(iconButton);

                box.PackStart(new ______x_x_xxx______x__x(message)
                    {HorizontalPlacement = WidgetPlacement.Center});

                countdownLabel = new ______x_x_xxx______x__x
                    {HorizontalPlacement = WidgetPlacement.Center};
                box.PackStart(countdownLabel);

                // The initial label shows the full seconds value, formatted with a decoded format
                // string.
                countdownLabel.Text =
                    _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                        Decode("\u009C\u0093\u008D\u008A³\u0099lxzuO\u0006}SK!9&0\u000E\0'\u001B?ìÿÿìûÉÚÚ", "\u00025ÝÅº\u0098+u[Jo"),
                        new string[] {seconds.ToString(Decode("Ü©", "Ç\u0017t?£\u000C~½\u000EÖ¼Ø"))});
                window.Content = box;

                //calculate position of the countdown window
                Rectangle parentBounds = _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_xx_x______x_xx_x_(
                    parent);
                Point parentScreenLocation = parentBounds.Location;
                // Centers horizontally over the parent. For example, a parent at X = 100 with
                // width 800 and a window width of 300 gives X = 100 + 250 = 350.
                parentScreenLocation.X += (parentBounds.Width - window.Width) / 2d;
                // Places the window 150 units below the parent's top edge.
                parentScreenLocation.Y += 150;
                window.Location = parentScreenLocation;
            }

            /// <summary>
            /// Shows the window, then ticks once per second until the count reaches zero or Stop is
            /// called.
            /// </summary>
            public void Start()
            {
                Running = true;
                window.Show();
  
                _xx_x_x______x____xx__.TimeoutInvoke(1000, () =>
                {
                    // A countdown stopped from outside ends its timer here without running the
                    // callback.
                    if (!Running)
                        return false;

                    secondsLeft--;
                    countdownLabel.Text =
                        _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                            Decode("Ø×ÉÖÿ¥¡»¿²\u008AÅ\u00A0\u009Cwm}btJL{W\u0003(;;(\u0007\u0005\u0006\u0016", "Ã\u007Fëoè«"),
                            new string[] {secondsLeft.ToString(Decode("Á¦", "\u009D³#\u001B\u00ADêè@("))});
                    // The callback runs only when the count hits exactly zero; with seconds = 3
                    // that is the third tick. A start value of 0 or less goes negative without
                    // matching, and ticking continues until Stop.
                    if (secondsLeft == 0)
                    {
                        onTimeout();
                        window.Dispose();
                        Running = false;
                    }

                    return Running;
                });
            }

            public void Stop()
            {
                // The guard keeps a second Stop, or a Stop after the timeout, from disposing the
                // window again.
                if (Running)
                {
                    window.Dispose();
                    Running = false;
                }
            }

            /// <summary>
            /// Same scheme as the outer Decode. For example, with seed 100, char 0 is XORed with
            /// 100 and char 1 with 107. Keys shorter than four chars throw.
            /// </summary>
            private static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                return new string(chars);
            }
        }
    }
}
