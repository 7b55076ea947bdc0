/*
 * A movable window type that places itself on screen relative to the mouse pointer, a widget's
 * bounds or an explicit point, and computes dropdown-style rectangles that stay inside a screen's
 * visible area. Showing runs the location step first and then the base Show. When an instance is
 * shown, the instance returned by the inherited lookup is closed. Closing or hiding records a
 * timestamp that later property reads compare against. Disposal raises a public event and writes a
 * log entry before the base disposal runs.
 */
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx {
    public class _x___xx__x___xx_xx__ : _x__xx_xxx___x____xx__ {

        /// <summary>
        /// Null until the first Closed or Hidden event; then it holds the local time of the most
        /// recent one.
        /// </summary>
        protected System.Nullable<System.DateTime> _xx__x____x_xx_x__xx_x__;
        private Xwt.Widget anchorWidget;
        public System.EventHandler _x_x__x_xxxxxx_xx_x_x__x;

        public override bool _xx_____x__x__xx___x_xxx {
            get { return false; }
        }

        /// <summary>
        /// Button bounds are adjusted only on Windows; on other platforms all four adjustments are
        /// zero.
        /// </summary>
        private static int ButtonOffsetX {
            get {
                if (global::WelreLio.Common.RuntimeOptions.IsWindows) {
                    return 6;
                }
                return 0;
            }
        }

        private static int ButtonOffsetY {
            get {
                if (global::WelreLio.Common.RuntimeOptions.IsWindows) {
                    return 7;
                }
                return 0;
            }
        }

        private static int ButtonWidthAdjust {
            get {
                if (global::WelreLio.Common.RuntimeOptions.IsWindows) {
                    return -12;
                }
                return 0;
            }
        }

        private static int ButtonHeightAdjust {
            get {
                if (global::WelreLio.Common.RuntimeOptions.IsWindows) {
                    return -16;
                }
                return 0;
            }
        }

        /// <summary>
        /// On Windows a button's bounds shrink inward, for example (100,50) 80x30 becomes (106,57)
        /// 68x14; any other widget's bounds are returned unchanged.
        /// </summary>
        public static Xwt.Rectangle _x_______xxxx_xx___xx__x(Xwt.Widget widget) {
            Xwt.Rectangle bounds = __x__x_xx__x_x_xx___x_x.Platform._xx____x__x_x___x___xx__(widget);
            if (widget is Xwt.Button) {
                return new Xwt.Rectangle(bounds.X + ButtonOffsetX, bounds.Y + ButtonOffsetY, bounds.Width + ButtonWidthAdjust, bounds.Height + ButtonHeightAdjust);
            } else {
                return bounds;
            }
        }

        public void _x__xxx_x____x__x____() {
            ___x__xxxx_xxxx__xx_x_x();
            base.Show();
        }

        public void ___x__xxxx_xxxx__xx_x_x() {
            // Centers the window on the pointer by subtracting half its current size, so Width and
            // Height must already be set for the centering to be exact.
            Xwt.Point location = Xwt.Desktop.MouseLocation;
            location.X -= base.Width / 2.0;
            location.Y -= base.Height / 2.0;
            base.Location = location;
            __x_xx____x_x__xxxx__xx();
        }

        /// <summary>
        /// XORs each character with (seed + i*7) % 255, where seed is the sum of the key's first
        /// four characters; % binds tighter than ^, so with seed 10 the character at i=2 is XORed
        /// with 24. The key must have at least four characters.
        /// </summary>
        private static string DecodeString(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void _x_xxxxxxx_x_xx__xxx_x_(Xwt.Widget widget) {
            __x_x____x_x______x(widget);
            base.Show();
        }

        public void __x_x____x_x______x(Xwt.Widget widget) {
            Xwt.Rectangle bounds = __x__x_xx__x_x_xx___x_x.Platform._xx____x__x_x___x___xx__(widget);
            // Averaging the edges gives the widget's center, which is then shifted by half this
            // window's size.
            Xwt.Point center = new Xwt.Point(bounds.Left * 0.5 + bounds.Right * 0.5, bounds.Top * 0.5 + bounds.Bottom * 0.5);
            center.X -= base.Width / 2.0;
            center.Y -= base.Height / 2.0;
            base.Location = center;
            __x_xx____x_x__xxxx__xx();
        }

        public void __x__xx______x_x_xxx_xx(Xwt.Point location) {
            base.Location = location;
        }

        protected void __x_xx____x_x__xxxx__xx() {
            // The screen overload runs only when that static field is set; the field is cast to
            // WindowFrame so that its Screen can be read.
            if (______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_ != null) {
                __x_xx____x_x__xxxx__xx(((Xwt.WindowFrame)______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_).Screen);
            }
        }

        public _x___xx__x___xx_xx__(Xwt.Widget anchor) {
            __x__x_xx__x_x_xx___x_x.Platform.__xx_x_xx_xx__xx(this);
            anchorWidget = anchor;
            // The platform call with the anchor happens here only when UI testing is enabled;
            // OnShown repeats it on Windows.
            if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled && anchor != null) {
                __x__x_xx__x_x_xx___x_x.Platform.___xxx_x___xxxx__xxx__xx(this, anchor);
            }
            base.Shown += new System.EventHandler(OnShown);
            base.Closed += new System.EventHandler(OnClosedOrHidden);
            base.Hidden += new System.EventHandler(OnClosedOrHidden);
            // The inherited action is set to dispose this instance.
            _xxx_x___x__xxx___x__x__ = new System.Action(delegate () { Dispose(); });
        }

        private void OnShown(object sender, System.EventArgs e) {
            // Any other instance returned by the lookup is closed before the rest of the shown
            // handling runs.
            _x__xx_xxx___x____xx__ other = _xx___x_xxxx_x___x_____();
            if (other != null) {
                other.Close();
            }
            if (global::WelreLio.Common.RuntimeOptions.IsWindows && anchorWidget != null) {
                __x__x_xx__x_x_xx___x_x.Platform.___xxx_x___xxxx__xxx__xx(this, anchorWidget);
            }
            ___x_xxx_x__xxx__xxxx__x();
            __x__x_xx__x_x_xx___x_x.Platform._x_x__x___x_x_x___x__x(this);
        }

        /// <summary>
        /// The flag is ignored and the window is disposed either way.
        /// </summary>
        public virtual void __xxxxxx__x__xx_x___x_x(bool value) {
            Dispose();
        }

        private void OnClosedOrHidden(object sender, System.EventArgs e) {
            _x___xxxxxxxxxx_xxxx();
            // Closed and Hidden share this handler, so either event refreshes the timestamp.
            _xx__x____x_xx_x__xx_x__ = new System.Nullable<System.DateTime>(System.DateTime.Now);
        }

        protected override void Dispose(bool disposing) {
            // Subscribers are notified before logging and before the base disposal runs.
            _x_x__x_xxxxxx_xx_x_x__x?.Invoke(this, System.EventArgs.Empty);

            Log.__xxx___x_x_x_xxxxx__xxx(
                WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
                    DecodeString("¸mxbvSN@R\u001C\u0013%!-/\"\u0004\u0015\u0017íîª·", "SG?#J°¤") + GetType().Name), 153);
            base.Dispose(disposing);
        }

        public virtual bool ___x___x_x__x______xx_x_ {
            get { return true; }
        }

        public virtual Xwt.Rectangle _xx_xxx_xx___xx__x_x_ {
            get { return base.ScreenBounds; }
        }

        public virtual System.Collections.Generic.IEnumerable<Xwt.Rectangle> _xxx_x_xx_xxxxx__xx__x_x {
            // Each read returns a new empty list.
            get { return new System.Collections.Generic.List<Xwt.Rectangle>(); }
        }

        public bool _____x__xx_xxx_x___x_xx_ {
            get {
                if (_xx__x____x_xx_x__xx_x__.HasValue) {
                    // Ticks are 100 ns, so this is true for roughly a third of a second after the
                    // last close or hide.
                    return System.DateTime.Now.Ticks - _xx__x____x_xx_x__xx_x__.Value.Ticks < 3333333;
                }
                return false;
            }
        }

        public bool __xx_xxxx__x_xx_xx____x {
            get { return _xx__x____x_xx_x__xx_x__.HasValue; }
        }

        public Xwt.Command Run() {
            return Run(null);
        }

        public Xwt.Command Run(Xwt.WindowFrame parent) {
            // Both Run overloads always throw.
            throw new System.InvalidOperationException(DecodeString("üÐæ£»¯Â\u008A\u0091\u009B\u0092&_au\u0002F^\u0017_e\u001C<*\u0014\u0018+\u001F\u001Cèäõ·\u0080êÁÀÏ¦\u008E¾¯±Æ\u0088\u0082\u009Em~b8hOAX\u001B,&$w<\0L\0\u001Fïü¯âò\u0084ßÚÜà\u008A¡\u00A0¯\u0086®\u009E\u008FnOo{xOOC\u0018^()t\u000B\r\u0019\u0005\u0007^òåÿö\u0081ÆÀÂ\u009D¦®ò©\u0092\u0088\u009E\u0090\u008Ehr2}ITC\\O0/5v", "h]à\u0012oÕ"));
        }

        public void _xxx__xxxx__x____x___x(double offsetX, double offsetY, Xwt.Widget widget) {
            Xwt.Rectangle bounds = __x__x_xx__x_x_xx___x_x.Platform._xx____x__x_x___x___xx__(widget);
            Xwt.Rectangle screenBounds = widget.ParentWindow.Screen.VisibleBounds;
            // The target point is the widget's origin plus the offsets, with the window centered
            // on it. The result is clamped to the visible bounds. The minimum is applied after the
            // maximum, so a window wider than the screen ends up past the left edge. Example: with
            // a visible width of 1920, a window width of 200 and a target x of 1860, x becomes
            // 1760 and then 1720. widget.ParentWindow must not be null.
            double x = bounds.X + offsetX - base.Width / 2.0;
            x = System.Math.Max(x, screenBounds.X);
            x = System.Math.Min(x, screenBounds.Right - base.Width);
            double y = bounds.Y + offsetY - base.Height / 2.0;
            y = System.Math.Max(y, screenBounds.Y);
            y = System.Math.Min(y, screenBounds.Bottom - base.Height);
            base.Location = new Xwt.Point(x, y);
        }

        public static Xwt.Rectangle _xxx___xx__xxx_x_x_x_(Xwt.Rectangle anchor, double height, int minHeight, Xwt.Screen screen, bool fitToScreen = false) {
            // The rectangle starts just below the anchor at full height. Example: anchor Bottom
            // 520, height 300, minHeight 100 and visible Bottom 700 gives 820 > 700. Since 620 <=
            // 700, the height is cut to 180 below the anchor.
            Xwt.Rectangle result = new Xwt.Rectangle(anchor.Left, anchor.Bottom, anchor.Width, height);
            if (!(anchor.Bottom + height <= screen.VisibleBounds.Bottom)) {
                // fitToScreen pins the rectangle to the visible bottom, with its height capped at
                // the screen's visible height.
                if (fitToScreen) {
                    result.Height = System.Math.Min(screen.VisibleBounds.Height, height);
                    result.Top = screen.VisibleBounds.Bottom - result.Height;
                } else if (anchor.Bottom + minHeight <= screen.VisibleBounds.Bottom) {
                    result.Height = screen.VisibleBounds.Bottom - anchor.Bottom;
                } else if (anchor.Top - height >= screen.VisibleBounds.Top) {
                    result.Y = anchor.Top - height;
                } else if (anchor.Top - minHeight >= screen.VisibleBounds.Top) {
                    result.Height = anchor.Top - screen.VisibleBounds.Top;
                    result.Y = anchor.Top - result.Height;
                } else {
                    // When no branch fits, only a log entry is written, and the rectangle stays
                    // below the anchor overflowing the screen.
                    Log.__xxx__xxxxxxx_x___x____(
                        WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
                            "",
                            new object[] { screen.Bounds.Height }), 242);
                }
            }

            // Horizontal clamping always runs last; if the rectangle is wider than the screen, the
            // right-edge check wins.
            if (result.X < screen.VisibleBounds.Left) {
                result.X = screen.VisibleBounds.Left;
            }

            if (result.X + result.Width > screen.VisibleBounds.Right) {
                result.X = screen.VisibleBounds.Right - result.Width;
            }
            return result;
        }

        /// <summary>
        /// Static initialization calls DecodeString for the logger's name.
        /// </summary>
        private static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Log = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(DecodeString("Y|~`[Q^Pk\u00086)\n\u001C\0\u0006SÔäâìÐãÇÔÐ¬\u00AD", "ë?7ªØ\u0082\u0091;Ôî¶>]L\u009D6éò-"));
    }
}
