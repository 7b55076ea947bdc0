/*
 * Builds a prompt window sized from an image drawn at half its pixel size, with a centered
 * message, two buttons and a text block read from an embedded resource, all placed at fixed
 * coordinates on a canvas. The first button passes an address built from several parts to a helper
 * and then disposes the window; the second button only disposes it. When delayClose is set, a
 * one-second repeating timer counts down from five, and until it reaches zero the second button is
 * disabled and OnCloseRequested refuses closing. A nested countdown notification shows a small
 * window that ticks once a second and runs a callback at zero; the static starter keeps one at a
 * time and cancels the previous one. Displayed strings pass through Decrypt, a per-character XOR.
 */
using System.Linq;
using WelreLio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    /// <summary>
    ///     Window to prompt the user.
    /// </summary>
    public class _xx_x__xxx__x___x_____x : __x_xxx_______xxxxxx__
    {
        // The picture to display.
        Xwt.Drawing.Image _picture;

        private const int DefaultWidth = 180;
        private const int DefaultHeight = 18;

        /// <summary>
        /// True whenever the Branding value is non-empty; both colors and the message font scale
        /// (1.1 instead of 1.25) switch on it.
        /// </summary>
        private static bool IsDarkTheme
        {
            get
            {
                return !string.IsNullOrEmpty(Branding._x_xx__xx_xx_x______x__x);
            }
        }

        /// <summary>
        /// Foreground color, used for both labels' text and as the first color argument of both
        /// buttons.
        /// </summary>
        public static Xwt.Drawing.Color _x_xx_x_xxx_xxx__x
        {
            get
            {
                // We use a dark gray.
                if (!IsDarkTheme) return new Xwt.Drawing.Color(0.2, 0.2, 0.2);

                // For dark theme.
                return new Xwt.Drawing.Color(0.8, 0.8, 0.8);
            }
        }

        /// <summary>
        /// Second color argument of both buttons, the inverse of the foreground: white against dark
        /// gray, black against light gray.
        /// </summary>
        public static Xwt.Drawing.Color _xx_x_x__x____xx___xx_x
        {
            get
            {
                // We use white.
                if (!IsDarkTheme) return new Xwt.Drawing.Color(1.0, 1.0, 1.0);

                // For dark theme.
                return new Xwt.Drawing.Color(0, 0, 0);
            }
        }

        // Can we close the window?
        private bool _canClose = true;

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="message">Message to display.</param>
        public _xx_x__xxx__x___x_____x(string message, bool delayClose)
        {
            Initialize(message, delayClose);
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, truncated to a char. Because %
        /// binds tighter than ^, each character i is XORed with (seed + 7i) % 255, a mask from 0 to
        /// 254, and the output keeps the input length. Example: seed 300 at i = 2 gives (300 + 14)
        /// % 255 = 59. Applying the same key twice restores the text.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] msg = text.ToCharArray();
            for (int i = 0; i < msg.Length; i++) msg[i] = (char)(msg[i] ^ (seed + i * 7) % 255);
            return new string(msg);
        }

        /// <summary>
        /// Both buttons close the window by disposing it through this method.
        /// </summary>
        public void ___xxxxx___xx_x_xxx__xxx() { this.Dispose(); }

        public override bool ____x__xxx_xxxx_xxxxx__ => true;

        /// <summary>
        ///     Draws the picture.
        /// </summary>
        private void DrawPicture(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
        {
            // Draws at half the image's pixel width and height with full opacity, which matches
            // the Width and Height that Initialize sets. For example, an 800×600 image fills a
            // 400×300 window.
            context.DrawImage(_picture, 0, 0, _picture.Width / 2, _picture.Height / 2, 1);
        }

        /// <summary>
        ///     Initialize.
        /// </summary>
        private void Initialize(string message, bool delayClose)
        {
            // The picture has to be loaded first, because the window size and the canvas drawing
            // both depend on it.
            _picture = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___._____xx_xx_x__x_x_xxx(
                                                Branding._x__x_xx_xxx____xx___x__(
                                                Decrypt("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\0íæéðï\u008DÿÁßÍ§©±õ\u0092\u0087\u0097", "H\u00973î©^")));
            Width = _picture.Width / 2;
            Height = _picture.Height / 2;
            Padding = 0;

            // The canvas paints the picture through DrawPicture, and every child added below is
            // placed over it at an absolute rectangle.
            _x__xxxxx_x_x_xxxx______ canvas = new _x__xxxxx_x_x_xxxx______(DrawPicture);
            Content = canvas;

            // Only null is replaced with looked-up text; a message given by the caller, even an
            // empty one, is shown as is.
            if (message == null)
            {
                message = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decrypt("", "Luiªkx7q."), 0, false);
            }

            // Here's a label
            Xwt.Label messageLabel = new ___xx_____x_x_x__xx_x_(message)
            {
                HorizontalPlacement = Xwt.WidgetPlacement.Center,
                Wrap = Xwt.WrapMode.Word,
                TextAlignment = Xwt.Alignment.Center,
                Font = canvas.Font.WithScaledSize
                                (IsDarkTheme ? 1.1 : 1.25),
                TextColor = _x_xx_x_xxx_xxx__x
            };

            // The message wraps at word boundaries inside a 380-wide, 40-high box near the top.
            canvas.AddChild(messageLabel,
                new Xwt.Rectangle(15, 20, 380, 40));

            ____x_xx__x_x__xx_xxxxx_ openButton = new
                ____x_xx__x_x__xx_xxxxx_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decrypt("0\u000Fáî×ýÉÓÇÚÒí\u009F¡¿\u00AD\u0087\u0089\u0091µl}", "ÑÑW{â\u008FÛE4? "), 0, false),
                                                                          _x_xx_x_xxx_xxx__x, _xx_x_x__x____xx___xx_x);
            // The two buttons sit on either side of x = 205. The first starts at 205 − 140 − 10 =
            // 55 and ends at 195, the second spans 215 to 355, which leaves a 20-pixel gap.
            double buttonWidth = 140;
            double buttonHeight = 24;

            // The first button
            canvas.AddChild(openButton,
                new Xwt.Rectangle(205 - buttonWidth - 10, 126, buttonWidth, buttonHeight));
            // _canClose is set back to true before the address helper runs and the window is
            // disposed, so this button closes the window even in the middle of a delayed-close
            // countdown.
            openButton.Clicked += delegate
            {
                _canClose = true;
                _xx_x_x___x_x__x_____x__();
                ___xxxxx___xx_x_xxx__xxx();
            };

            // Second button.
            Xwt.Button closeButton = new ____x_xx__x_x__xx_xxxxx_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decrypt("N}sxaO[M)( {\u0011\u0002\u0013\u0013\u001D3çùñé", "R\u0013ÕÌÖ¨1W\u0096"), 0, false),
                                                             _x_xx_x_xxx_xxx__x, _xx_x_x__x____xx___xx_x);
            canvas.AddChild(closeButton,
                new Xwt.Rectangle(215, 126, buttonWidth, buttonHeight));
            // This handler only disposes the window. During a countdown the button is insensitive,
            // so it cannot fire then.
            closeButton.Clicked += delegate
            {
                ___xxxxx___xx_x_xxx__xxx();
            };

            // The text display.
            string text;
            // The whole resource is read into one string, and both using blocks dispose the stream
            // and the reader once it has been read.
            using (System.IO.Stream stream = System.Reflection.Assembly.GetAssembly(typeof(_xx_x__xxx__x___x_____x)).GetManifestResourceStream(Decrypt("", "")))
            using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                text = reader.ReadToEnd();

            // Placed below the buttons in a 340×260 box, in the foreground color and the default
            // font size.
            Xwt.Label textLabel = new ___xx_____x_x_x__xx_x_(text)
            {
                TextColor = _x_xx_x_xxx_xxx__x
            };
            canvas.AddChild(textLabel,
                new Xwt.Rectangle(35, 160, 340, 260));

            // Set the label on cancel button to indicate when it's possible to close.
            if (delayClose)
            {
                // Both the button and a window close request stay blocked until the timer below
                // reaches zero.
                closeButton.Sensitive = false;
                _canClose = false;
                int seconds = 5;
                closeButton.Label = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decrypt("", "\u001DEÏ¶?©z\u0087Á"), 0, false) + Decrypt("\u009Aé", "RäO4")
                                + seconds + Decrypt("ì", "\u0097Ê@#è¶\u009C");
                // The callback runs every 1000 ms. It returns true to keep ticking and false to
                // stop once the count is finished.
                ___x_xx_xx_x__xx______xx._x__x___xxx__________x__(
                    1000,
                    () =>
                {
                    // Trace: the label first shows 5, then the ticks show 4, 3, 2 and 1. On the
                    // fifth tick seconds is 0, so the label shows the base text without a number,
                    // the button and closing are enabled again, and the timer stops.
                    seconds--;
                    closeButton.Label = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decrypt("´\u008BdmJrtPB]Wn\n/,>\u0006&\u0010\u000C\u001Aô", ""), 0, false)
                        + (seconds > 0
                            ? Decrypt("a`", "\u0002\u0018v°ñ_T\n¸u\u00981/") + seconds + Decrypt("¹", "2aÈ4\u009Ee\u0001òÌl³È")
                            : "");
                    if (seconds == 0)
                    {
                        closeButton.Sensitive = true;
                        _canClose = true;
                        return false;
                    }

                    return true;
                });
            }
        }

        /// <summary>
        /// A close request is refused only while a delayed-close countdown is running.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            return _canClose;
        }

        /// <summary>
        /// The address is the base plus a fragment, the entry assembly's version (a null Version
        /// adds nothing through ?.), another fragment and a platform string chosen by IsMac. When
        /// the stored id is neither the given constant nor Guid.Empty, the matching account's value
        /// is appended. SingleOrDefault throws if two accounts share that id and adds nothing if
        /// none matches.
        /// </summary>
        public static void _xx_x_x___x_x__x_____x__()
        {
            string platform = WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac
                                            ? Decrypt("", "")
                                            : Decrypt("ÌÉÌùî", "Z;\u001Eí¶\u0084B");
            string address = BaseAddress
                                + Decrypt("X\u001D\u001A\tñéô¥", "\u000C(±\u0081Ù\u001E§")
                                + System.Reflection.Assembly.GetEntryAssembly().GetName().Version?.ToString()
                                + Decrypt("q1\u0016Q", "\u000812ë\u007F")
                                + platform;

            if (_xx_____xx_xxxx_xx__xxx_._x___xx___x_x___x___xx__ != WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______
                            && _xx_____xx_xxxx_xx__xxx_._x___xx___x_x___x___xx__ != System.Guid.Empty)
            {
                var accounts = _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._x_xx__x____x_xxx__xx_x_;

                var account = accounts.SingleOrDefault(
                    item => item._x__x____x_xxxx____xx__x == _xx_____xx_xxxx_xx__xxx_._x___xx___x_x___x___xx__);
                if (account != null)
                {
                    address += Decrypt("\u0089ÓÐ¥¢¾ä", "") + account._x___xxxx_x_x__x_xx_x;
                }
            }

            // The finished address is passed to the helper together with the flag true.
            ___x_xx_xx_x__xx______xx._xxx_xxx_xx____xx_____x(address, true);
        }

        /// <summary>
        /// At most one notification is tracked. An existing one is cancelled before a new one is
        /// created and started; cancelling one that has already elapsed does nothing, because
        /// Cancel checks Active.
        /// </summary>
        public static void _xx_x___xx_x_x_xx_x_x__(Xwt.Widget parent, string message, int seconds, System.Action onElapsed)
        {
            if (_notification != null)
            {
                _notification.Cancel();
            }

            _notification = new _xx_x__xxx__x___x_____x.CountdownNotification(parent,
                message, seconds, onElapsed);
            _notification.Start();
        }

        private static readonly string BaseAddress = Decrypt("ñÔÓÞÆ\u0086ìå¦¯¨È\u0099\u009C\u009Eaxpqq\u0008N[Vm:$8,\0C", "");

        private static _xx_x__xxx__x___x_____x.CountdownNotification _notification = null;

        /// <summary>
        /// A 300×80 window with a flat image button, the message and a countdown label, placed near
        /// the parent and closed when its seconds run out or it is cancelled.
        /// </summary>
        private class CountdownNotification
        {
            /// <summary>
            /// Set by Start and cleared when the countdown elapses or Cancel runs. The timer checks
            /// it on every tick, so a cancelled notification stops on its next tick without running
            /// the callback.
            /// </summary>
            public bool Active;
            private ____x__x_xx_x___xx_x___x _window;
            private int _secondsLeft;
            private System.Action _onElapsed;

            private Xwt.Label _countdownLabel;

            public CountdownNotification(
                Xwt.Widget parent, string message,
                int seconds, System.Action onElapsed)
            {
                _secondsLeft = seconds;
                _onElapsed = onElapsed;

                _window = new ____x__x_xx_x___xx_x___x(
                    _x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx._xx_x__x_xx_x_x__xx_x_xx, 300, 80);

                Xwt.Box box = new Xwt.VBox
                {
                    HorizontalPlacement = Xwt.WidgetPlacement.Center
                };

                // The flat button shows an image; a click calls a helper with null and false.
                ___xxxx_xx_x__xx_xxx_x_x linkButton =
                    new ___xxxx_xx_x__xx_xxx_x_x(
                        _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___._____xx_xx_x__x_x_xxx(
                            Decrypt("è«¯\u0093ª¾\u008F\u0083Ú¿fyzlpV\u0003}V#.5$p5\u001E\u001CTñæè", "²s8^0âÖ^Q")), Xwt.ButtonStyle.Flat)
                    {
                        MarginTop = 5,
                        ExpandHorizontal = false
                    };

                linkButton._______xx__xx__x_____x_x += delegate
                {
                    _xx_____xx_xxxx_xx__xxx_._xx_xx_x__xx_x___x_x____(null, false);
                };

                box.PackStart(linkButton);

                box.PackStart(new ___xx_____x_x_x__xx_x_(message) { HorizontalPlacement = Xwt.WidgetPlacement.Center });

                _countdownLabel = new ___xx_____x_x_x__xx_x_
                {
                    HorizontalPlacement = Xwt.WidgetPlacement.Center
                };

                box.PackStart(_countdownLabel);

                // The label starts with the full count, and each tick then shows the decremented
                // value.
                _countdownLabel.Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decrypt("", "Ôµññ"), new string[] { seconds.ToString(Decrypt("õò", "")) });

                _window.Content = box;
                // Centers the window horizontally on the parent's screen bounds, 150 below their
                // top. For example, bounds at x = 100 with width 1000 and a 300-wide window give x
                // = 100 + 350 = 450.
                Xwt.Rectangle bounds = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetScreenBounds(parent);
                Xwt.Point location = bounds.Location;
                location.X += (bounds.Width - ((Xwt.WindowFrame)_window).Width) / 2;
                location.Y += 150;
                ((Xwt.WindowFrame)_window).Location = location;
            }

            public void Start()
            {
                Active = true;
                _window.Show();

                ___x_xx_xx_x__xx______xx._x__x___xxx__________x__(
                    1000,
                    () =>
                    {
                        // A notification that has been cancelled stops its timer here without
                        // touching the disposed window.
                        if (!Active) return false;

                        _secondsLeft--;

                        _countdownLabel.Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decrypt("\u009A\u0091\u008F\u0094½dnz|sM\u0004c]I#? 2\u000C\u000E9\u0019=êùýîÅÇØØ", "ÞÚ\u0001\"oU@SX\u001A®1Â¡"),
                            new string[] { _secondsLeft.ToString(Decrypt("d\u0001", "")) });

                        // Trace for seconds = 3: the label reads 3, then 2, 1 and 0. At 0 the
                        // callback runs before the window is disposed, and returning the cleared
                        // Active stops the timer.
                        if (_secondsLeft == 0)
                        {
                            _onElapsed();
                            _window.Dispose();
                            Active = false;
                        }

                        return Active;
                    });
            }

            /// <summary>
            /// Only an active notification is disposed, so calling this more than once, or after
            /// the countdown has elapsed, does nothing.
            /// </summary>
            public void Cancel()
            {
                if (Active)
                {
                    _window.Dispose();
                    Active = false;
                }
            }

            private static string Decrypt(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] msg = text.ToCharArray();
                for (int i = 0; i < msg.Length; i++) msg[i] = (char)(msg[i] ^ (seed + i * 7) % 255);
                return new string(msg);
            }
        }
    }
}
