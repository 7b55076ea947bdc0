/*
 * Shows a window asking the user to buy the program. The window draws a half-scale background
 * image and shows a message, a purchase button, a dismiss button and text read from an embedded
 * resource. The purchase button builds a URL from a fixed address, the entry assembly's version, a
 * platform string and, when a matching record is found, one of that record's fields, then opens
 * it. With delayClose, closing is refused and the dismiss button stays disabled during a
 * five-second countdown driven by a one-second repeating callback. A nested popup runs its own
 * per-second countdown below a widget, and the static ShowCountdown keeps at most one popup
 * running.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x;
using WelreLio.Generic_Code._Core.SQLite;
using WelreLio_Desktop.Modules.Core;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x_x_________xx_____x {
    public class PurchaseReminderWindow : _xxx__xxx___xx___x_xxx {
        private Image _backgroundImage;
        private const int ColumnWidth = 180;
        private const int LineHeight = 18;

        /// <summary>
        /// Unmasked once, when the class is initialised, and used as the start of every URL that
        /// OpenPurchasePage builds.
        /// </summary>
        private static readonly string PurchaseUrl = Decode("\"%,/\u0015W[Tõþç¹êÍÉÑÈ\u00A0¡¡ø¾\u008B\u0086Ý\u008Aug}s2", "¡ªÃ:");

        /// <summary>
        /// Dark mode is on whenever that setting string is neither null nor empty; both colours and
        /// the message font scale in BuildContent follow it.
        /// </summary>
        private static bool IsDarkMode => !string.IsNullOrEmpty(__xxx_____xx_xx_x_x__.____x___xx_x__xxx_xx_xxx);

        public static Color ForegroundColor => IsDarkMode
            ? new Color(0.8, 0.8, 0.8)
            : new Color(0.2, 0.2, 0.2);

        public static Color BackgroundColor => IsDarkMode
            ? new Color(0, 0, 0)
            : new Color(1, 1, 1);

        /// <summary>
        /// Static, so ShowCountdown can cancel the previous popup before starting the next one;
        /// null until the first call.
        /// </summary>
        private static PurchaseReminderWindow.CountdownPopup _activeCountdown = null;

        /// <summary>
        /// Returned by OnCloseRequested; BuildContent sets it false only while the delayClose
        /// countdown runs.
        /// </summary>
        private bool _canClose = true;

        public PurchaseReminderWindow(string message, bool delayClose) {
            BuildContent(message, delayClose);
        }

        public void CloseWindow() {
            Dispose();
        }

        /// <summary>
        /// Sums the first four key characters into a seed, then XORs character i with (seed + 7i)
        /// mod 255, so each mask lies in 0..254; with seed 100 the mask for index 2 is 114. Because
        /// XOR undoes itself, running the same routine again restores the input.
        /// </summary>
        private static string Decode(string text, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public override bool _x_x__xxx_____xxx__x_xx => true;

        /// <summary>
        /// Draws the image at half its pixel size to match the window size set in BuildContent, so
        /// an 800×600 image fills a 400×300 window exactly.
        /// </summary>
        private void DrawBackground(Context ctx, Rectangle dirtyRect,
            Rectangle bounds) {
            ctx.DrawImage(_backgroundImage, 0, 0,
                _backgroundImage.Width / 2, _backgroundImage.Height / 2,
                1);
        }

        private void BuildContent(string message, bool delayClose) {
            // The window takes half the image's dimensions, and DrawBackground paints the image at
            // that same half scale.
            _backgroundImage = __x_xxx_xx_x_xxxxxxxx_._____x_x_x__xxx__x_xx_._____x_x___x_xxx__xxxxxx(__xxx_____xx_xx_x_x__._x_xx__x_x_x______xx__(Decode("", "M2ÎJÕl\u0095\u0088Ï"))); 
            Width = _backgroundImage.Width / 2;
            Height = _backgroundImage.Height / 2;
            Padding = 0;

            var c = new _xxx_x__xxxxx_x_x_xx_xxx(DrawBackground);
            Content = c;

            // A null message is replaced by a text from the lookup, so callers may pass null to
            // get the default wording.
            if (message == null) {
                message = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("çÚÊÓø\u00A0¢¦°\u008F\u0089À\u00A0\u008Ccys}EsAeN,", "Ç</n\u000F¨%¯úa\u000B"), 0, false);
            }
            var l = new __xx_xx___xx_xx__xx___(message) {HorizontalPlacement = WidgetPlacement.Center, Wrap = WrapMode.Word, TextAlignment = Alignment.Center, Font = c.Font.WithScaledSize((IsDarkMode ? 1.1 : 1.25)), TextColor = ForegroundColor
            };
            c.AddChild(l, new Rectangle(15, 20, 380, 40));

            var b = new __x___x____x_xxxxx_x_xx_(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("}0,5\u0012:\u000C\u0018\u001A\u0015ï¦ÚæúÖÊÖÜ\u008E¨¹", "\"à\u0092¥ÔIE\u0001"), 0, false), 
                ForegroundColor, BackgroundColor);
            double w = 140;
            double h = 24;
            // The buttons are 140×24 at y 126. This one starts at (205 − 140) − 10 = 55 and ends
            // at 195, and the other starts at 215, leaving a 20-pixel gap centred on x 205.
            c.AddChild(b, new Rectangle((205 - w) - 10, 126, w, h));

            b.Clicked += (sender, args) => {
                // Setting _canClose first means OnCloseRequested stops refusing before CloseWindow
                // disposes the window.
                _canClose = true;
                OpenPurchasePage();
                CloseWindow();
            };

            var b2 = new __x___x____x_xxxxx_x_xx_(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("kF^'\u000C4>*\u000C\u0003\u001DTÌéöôøèÊÆÜ²", "¥Áª\u001B*÷ª~Ø"), 0, false), 
                ForegroundColor, BackgroundColor);
            c.AddChild(b2, new Rectangle(215, 126, w, h));

            b2.Clicked += (sender, args) => {
                CloseWindow();
            };

            string text;

            // The ! only silences the compiler's null warning; if the resource is absent,
            // StreamReader throws on the null stream.
            using (var stream = Assembly.GetAssembly(typeof(PurchaseReminderWindow)).GetManifestResourceStream(Decode("", ""))!)
            using (var reader = new StreamReader(stream)) {
                text = reader.ReadToEnd();
            }

            var l2 = new __xx_xx___xx_xx__xx___(text) {TextColor = ForegroundColor};
            c.AddChild(l2, new Rectangle(35, 160, 340, 260));

            // The dismiss button stays disabled and close requests are refused until the counter
            // below reaches zero.
            if (delayClose) {
                b2.Sensitive = false;
                _canClose = false;
                
                var secondsLeft = 5;
                b2.Label = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("ôË¥¢\u008B±µ\u0097\u0083\u009E\u0096.Jol~FfPLZ4", "\u007FÅ§Åï"), 0, false) 
                                + Decode("dc", "-\u0091S2\nÈ\u0017") + $"{secondsLeft}" + Decode("ï", "ÚÃÞI§\u0017");
                
                // Runs every 1000 ms. The label starts with 5, then shows 4, 3, 2 and 1 on the
                // first four ticks. The fifth tick reaches 0, drops the number from the label,
                // re-enables the button, allows closing and returns false, which ends the
                // repetition.
                ___x_xx___xxxxxxx__x_x_._______xx_x_xx__xxxx_x_x(1000, () => {
                    secondsLeft--;
                    b2.Label = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("vE[ \t73\u0015\u0001\0\u0018SÉêëûÅëÏÁÙ±", ""), 0, false)
                                + (secondsLeft > 0 ? Decode("65", "") + $"{secondsLeft}" + Decode("\u007F", "Ú\u001D\u0090ÍÈÙÄOÜ)®?") : "");
                    if (secondsLeft == 0) {
                        b2.Sensitive = true;
                        _canClose = true;
                        return false;
                    }
                    return true;
                });
            }
        }

        /// <summary>
        /// Any close request is refused while _canClose is false, so the window cannot be dismissed
        /// during the countdown.
        /// </summary>
        protected override bool OnCloseRequested() {
            return _canClose;
        }

        public static void OpenPurchasePage() {
            // The platform suffix depends only on whether the program runs on Windows.
            var platform = 
                _xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ? 
                    Decode("ÒåýþÎßÜ", "Ö7ú|\u0085y$ö\u0003Óf") : 
                    Decode("ÙÚ¡\u0086\u0083", "4e^¼ª\u009A\u0016");

            var body = PurchaseUrl + Decode("", "#«ç.\u0080-õ") + Assembly.GetEntryAssembly().GetName().Version + Decode("ä¦£ê", "") + platform;
            // The record lookup is skipped when the Guid is Guid.Empty or equals that specific
            // constant; in those cases the URL has no record suffix.
            if (__x_xxx_xx_x_xxxxxxxx_.__xxxx_x___xxxxx_______ != WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____.__xxxx_xx_xx______x___x
                && __x_xxx_xx_x_xxxxxxxx_.__xxxx_x___xxxxx_______ != Guid.Empty) {
                var match =
                    __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.___x__x_xxxxxx_x_x_xx_xx.SingleOrDefault(item => item.__x__xx__xx__xx_xxxx__xx == __x_xxx_xx_x_xxxxxxxx_.__xxxx_x___xxxxx_______);

                if (match != null) {
                    body = body + Decode("\"n\u007FxIK\u0013", "$Ê`´") + match.__xx__xxxxx____x_xxx_x__;
                }
            }
            ___x_xx___xxxxxxx__x_x_.OpenUrl(body, true);
        }

        /// <summary>
        /// A small window that counts down once per second below an anchor widget, calls _onElapsed
        /// at zero and then disposes itself; Cancel ends it early.
        /// </summary>
        private class CountdownPopup {
            public bool IsShowing;

            private _xxx_xxx_xx______x___xxx _window;

            private int _secondsLeft;
            private Action _onElapsed;
            private Label _countdownLabel;

            public CountdownPopup(Widget anchor, string message,
                int seconds, Action onElapsed) {
                _secondsLeft = seconds;
                _onElapsed = onElapsed;

                // A 300×80 window; the layout below fills it and places it on screen.
                _window = new _xxx_xxx_xx______x___xxx(
                    __x_xx__xxxx_x___xxxx__.Current._x_xx__xx__x__x_x_xx_, 300, 80);

                var box = new VBox() {HorizontalPlacement = WidgetPlacement.Center};

                var b3 = new _xx_xx____x_x__x__x__xxx(__x_xxx_xx_x_xxxxxxxx_._____x_x_x__xxx__x_xx_._____x_x___x_xxx__xxxxxx(Decode("U`jToEB\\\u0017\u0004\"=>(\u000C\u001A_1\u0012çêñè\u008CùÂØ\u0090µ¢´", "")), 
                    ButtonStyle.Flat) {MarginTop = 5, ExpandHorizontal = false};
                b3._x_xx_xx_xxx____x_x_xx += (sender, args) => {
                    // The flat button's handler passes null and false to that call regardless of
                    // the countdown state.
                    __x_xxx_xx_x_xxxxxxxx_.__x_____xxx____x_xx__x(null, false);
                };
                box.PackStart(b3);

                box.PackStart(new __xx_xx___xx_xx__xx___(message) {HorizontalPlacement = WidgetPlacement.Center});

                _countdownLabel = new __xx_xx___xx_xx__xx___() {HorizontalPlacement = WidgetPlacement.Center};
                box.PackStart(_countdownLabel);
                _countdownLabel.Text = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "Âs\u0089\u0087dç7n%cQî\u0015<"), seconds.ToString(Decode("x\r", "")));

                _window.Content = box;
                
                // Centres the popup horizontally on the anchor's screen bounds and puts its top
                // 150 pixels below the anchor's top. For example, a 600-wide anchor and a 300-wide
                // window shift it 150 pixels right.
                var r = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.GetWidgetScreenBounds(anchor);
                
                var lp = r.Location;
                lp.X += (r.Width - _window.Width) / 2;
                lp.Y += 150;
                _window.Location = lp;
            }

            public void Start() {
                IsShowing = true;
                _window.Show();

                // Each tick first checks IsShowing, so a popup cancelled between ticks stops
                // without decrementing or calling back.
                ___x_xx___xxxxxxx__x_x_._______xx_x_xx__xxxx_x_x(1000, () => {
                    if (!IsShowing) {
                        return false;
                    }
                    _secondsLeft--;
                    _countdownLabel.Text = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "\u0080ÏÚ+\u0010¥§B\u000BA("), 
                        _secondsLeft.ToString(Decode("å\u0082", "")));
                
                    // At zero, the callback runs before the window is disposed, and returning
                    // IsShowing as false ends the ticks.
                    if (_secondsLeft == 0) {
                        _onElapsed();
                        _window.Dispose();
                        IsShowing = false;
                    }
                    return IsShowing;
                });
            }

            /// <summary>
            /// Disposes only while showing, so a second call does nothing; the pending tick then
            /// sees IsShowing false and stops.
            /// </summary>
            public void Cancel() {
                if (IsShowing) {
                    _window.Dispose();
                    IsShowing = false;
                }
            }

            /// <summary>
            /// Same masking as the outer Decode, repeated for the nested class.
            /// </summary>
            private static string Decode(string text, string key) {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = text.ToCharArray();
                for (var i = 0; i < chars.Length; i++) {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }

        public static void ShowCountdown(Widget anchor, string message, int seconds, Action onElapsed) {
            // Cancelling first ensures that only the newest popup can reach zero and invoke its
            // callback.
            _activeCountdown?.Cancel();
            _activeCountdown =
                new CountdownPopup(anchor, message,
                    seconds, onElapsed);
            _activeCountdown.Start();
        }
    }
}
