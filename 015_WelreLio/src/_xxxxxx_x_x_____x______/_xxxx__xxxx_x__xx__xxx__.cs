/*
 * A popup window frame that positions itself around the mouse, a widget or an anchor rectangle,
 * and records when it last closed or hid. The constructor and OnShown register it with the
 * platform layer and tie it to its owner widget, on Windows at construction and on Mac when shown.
 * Showing it first closes any popup returned by _xxxx__x__x______x____xx. Closing or hiding stamps
 * a time that two properties read. Disposal raises __xx_x_xxxx__xx___x__xx_ before the base frame
 * is released.
 */
using SkiaSharp;

using Xwt;
using Xwt.Backends;
using Xwt.Drawing;

using __xxx_xxx___x_x_____xxx_ = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_;
using __x_x_x_xxx____x__x__x_ = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio._xxxxxx_x_x_____x______
{

    public class _xxxx__xxxx_x__xx__xxx__ : __x_x_x_______xx_x_x_xxx
    {
        /// <summary>
        /// Set to the current time on every Closed or Hidden event, and null until the first one.
        /// </summary>
        protected System.DateTime? ____xx___xx_xxx_xx__x__x;

        private Xwt.Widget _ownerWidget;

        public System.EventHandler __xx_x_xxxx__xx___x__xx_;

        public override bool ___x__x__xxx__x___xxx__
        {
            get
            {
                return false;
            }
        }

        public _xxxx__xxxx_x__xx__xxx__ (Xwt.Widget ownerWidget)
        {
            ___xxxx_x_x_xx__x_____x.Platform.__x_xx__x_xx_x__xx_x___x(this);

            _ownerWidget = ownerWidget;
            if (__xxx_xxx___x_x_____xxx_.IsWindows && ownerWidget != null)
            {
                ___xxxx_x_x_xx__x_____x.Platform._____xx_x_xx_xx__x_x_xx(this, ownerWidget);
            }
            Shown += OnShown;
            Closed += OnClosedOrHidden;
            Hidden += OnClosedOrHidden;

            // The delegate disposes this popup, so whatever invokes it tears the frame down rather
            // than only hiding it.
            _xx_xx_x__xx_xx_xxxx_xxx = () =>
            {
                Dispose();
            };
        }

        private void OnShown(object sender, System.EventArgs e)
        {
            // Any other popup is closed before this one finishes showing.
            Xwt.WindowFrame previousPopup = _xxxx__x__x______x____xx();
            if (previousPopup != null)
            {
                previousPopup.Close();
            }

            if (__xxx_xxx___x_x_____xxx_.IsMac == true)
            {
                if (_ownerWidget != null)
                {
                    ___xxxx_x_x_xx__x_____x.Platform._____xx_x_xx_xx__x_x_xx(this, _ownerWidget);
                }
            }

            __xxxxxx_xx_xx_x_x_x___();

            ___xxxx_x_x_xx__x_____x.Platform._x_xxxxx__x___x__xx____(this);
        }

        /// <summary>
        /// Hides the base member; the argument is ignored and the popup is disposed either way.
        /// </summary>
        new public virtual void __x__xxxxx_x______xx____(bool show)
        {
            Dispose();
        }

        private void OnClosedOrHidden(object sender, System.EventArgs e)
        {
            _xxx__x____x__x_x__x();
            
            ____xx___xx_xxx_xx__x__x = System.DateTime.Now;
        }

        protected override void Dispose(bool disposing)
        {
            // The event is raised before logging and base disposal, so handlers run while the
            // frame is still undisposed.
            __xx_x_xxxx__xx___x__xx_?.Invoke(this, System.EventArgs.Empty);
            Log._x__x_xx_x_xxx__x_xx_xxx(__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("¸mxbvSN@R\u001C\u0013%!-/\"\u0004\u0015\u0017íîª·", "ô|ô\u0096ðº\u0088") + GetType().Name, System.Array.Empty<object>()), 162);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Can hide when focus is lost.
        /// </summary>
        public virtual bool _xx__x_x____x_x_x__x_x__
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The widget bounds for collision against tooltips.
        /// This defaults to ScreenBounds.
        /// </summary>
        public virtual Xwt.Rectangle _x__xx___xx_xxx___x__xx_
        {
            get
            {
                return ScreenBounds;
            }
        }

        /// <summary>
        /// The widget bounds for collision against tooltips.
        /// This defaults to nothing.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<Xwt.Rectangle> __x_xx__x_x_x__xx_xxx_x
        {
            get
            {
                // A new empty list is built on each read, so callers may change it without
                // affecting later reads.
                return new System.Collections.Generic.List<Xwt.Rectangle>();
            }
        }

        public bool _____x_xx___x__xxxx__
        {
            get
            {
                // True only within 3,333,333 ticks (about a third of a second, at 100 ns per tick)
                // of the last close or hide.
                if (____xx___xx_xxx_xx__x__x.HasValue)
                {
                    return System.DateTime.Now.Ticks - ____xx___xx_xxx_xx__x__x.Value.Ticks < 3333333L;
                }
                return false;
            }
        }

        public bool ___x___xxxx_________x_x
        {
            get
            {
                // Stays true after the first close or hide, even if the popup is shown again.
                return ____xx___xx_xxx_xx__x__x.HasValue;
            }
        }

        public new Xwt.Command Run()
        {
            // Forwards with a null parent, so both overloads end in the same exception.
            return Run(null);
        }

        public new Xwt.Command Run(Xwt.WindowFrame parent)
        {
            throw new System.InvalidOperationException(DecodeString("\u0080¤ò·\u008F\u0093Î\u0096\u009Dhg2KUI\u000EZRc+q\u00080\u0016\u0018\u0004?ëèüøù\u008B\u008CþÕ´»ª\u0092²\u0093\u0085Ò\u009Cwmabn\u0004\\[U,g :(C\u0008\u0014X\u000Cããà»ÖÆ\u0090ÃÖ\u00A0ì\u009Eµ\u0094\u009B\u008A²\u0092rb[{OLCSOd*<=@7\u0001\u0005\tóªæñóÊ\u008DÚÔ¶é²²þ\u0095\u009E\u009C\u008Ag{|n>AE@W(;<39J", ""));
        }

        
        /// <summary>
        /// On Mac, button bounds are shifted by these offsets and shrunk by the adjustments below;
        /// elsewhere all four are zero.
        /// </summary>
        static int ButtonOffsetX => __xxx_xxx___x_x_____xxx_.IsMac  ? 6  : 0;

        static int ButtonOffsetY => __xxx_xxx___x_x_____xxx_.IsMac ? 7 : 0;

        /// <summary>
        /// XORs each character with (keySum + i*7) % 255, using only the first four key characters.
        /// For example, if keySum were 100, the character at index 2 is XORed with 114. The mask is
        /// below 255, so only the low eight bits change, and a second pass with the same key
        /// restores the input.
        /// </summary>
        private static string DecodeString(string encoded, string key) {
			char keySum = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (keySum + i * 7) % 255);
			}
			return new string(chars);
		}

        static int ButtonWidthAdjust => __xxx_xxx___x_x_____xxx_.IsMac ? -12 : 0;
        

        static int ButtonHeightAdjust => __xxx_xxx___x_x_____xxx_.IsMac ? -16 : 0;

        
        /// <summary>
        /// For a button on Mac, bounds of (100, 50, 80×30) become (106, 57, 68×14); any other
        /// widget keeps its platform bounds unchanged.
        /// </summary>
        public static Xwt.Rectangle _x_xx___x_x___x___xx_(Xwt.Widget widget)
        {
            Xwt.Rectangle widgetBounds = ___xxxx_x_x_xx__x_____x.Platform.____xx_x__xxxxxx_x__xxx(widget);
            Xwt.Rectangle result;

            if (widget is Xwt.Button)
            {
                result = new Xwt.Rectangle(widgetBounds.X + ButtonOffsetX, widgetBounds.Y + ButtonOffsetY,
                    widgetBounds.Width + ButtonWidthAdjust, widgetBounds.Height + ButtonHeightAdjust);
            }
            else
            {
                result = widgetBounds;
            }

            return result;
        }

        /// <summary>
        /// Positions at the mouse before Show, so the frame appears in place.
        /// </summary>
        public void _____x_xx_xxx_xx__xxxx()
        {
            _x___x__xx_xx___x_xx__x_();

            Show();
        }

        public void _x___x__xx_xx___x_xx__x_()
        {
            // Centers the popup on the pointer: a mouse at (500, 400) and a 200×100 popup give a
            // location of (400, 350).
            Xwt.Point popup_location = Xwt.Desktop.MouseLocation;
            popup_location.X -= this.Width / 2;
            popup_location.Y -= this.Height / 2;
            
            this.Location = popup_location;
            
            // Screen adjustment is skipped when there is no active window.
            _xx___xxx__x_x_x_xx_xx_();
        }

        public void _x__x__xxxx__x_x__xx__x_(Xwt.Widget widget)
        {
            _xx__x_x__xx____x_x_xx (widget);
            
            Show();
        }
        
        public void _xx__x_x__xx____x_x_xx (Xwt.Widget widget)
        {
            Xwt.Rectangle widgetBounds = ___xxxx_x_x_xx__x_____x.Platform.____xx_x__xxxxxx_x__xxx(widget);
            // Averaging the two edges gives the midpoint: Left 100 and Right 300 give X 200.
            Xwt.Point center = new Xwt.Point((widgetBounds.Left * 0.5) + (widgetBounds.Right * 0.5),
                (widgetBounds.Top * 0.5) + (widgetBounds.Bottom * 0.5));

            center.X -= this.Width / 2;
            center.Y -= this.Height / 2;
            
            this.Location = center;
            
            _xx___xxx__x_x_x_xx_xx_();
        }

        /// <summary>
        /// Sets the location directly, with no centering or screen step, unlike the other placement
        /// methods.
        /// </summary>
        public void __x______x___x__xx___xxx(Xwt.Point location)
        {
            this.Location = location;
        }
        
        protected void _xx___xxx__x_x_x_xx_xx_ ()
        {
            var activeWindow = _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx;
            if (activeWindow != null)
            {
                _xx___xxx__x_x_x_xx_xx_(activeWindow.Screen);
            }
        }

        public void _x_x__xxxx_x_xxx___x_x__(double offsetX, double offsetY, Xwt.Widget widget)
        {
            Xwt.Rectangle widgetBounds = ___xxxx_x_x_xx__x_____x.Platform.____xx_x__xxxxxx_x__xxx(widget);
            Xwt.Rectangle screenBounds = widget.ParentWindow.Screen.VisibleBounds;

            // Max is applied before Min. A widget at X 10 with offset 0 and width 200 gives -90,
            // which is raised to the screen's left edge. If the popup is wider than the screen,
            // Min wins and x ends at Right minus Width.
            double x = widgetBounds.X + offsetX - this.Width / 2;
            x = System.Math.Max(x, screenBounds.X);
            x = System.Math.Min(x, screenBounds.Right - this.Width);

            double y = widgetBounds.Y + offsetY - this.Height / 2;
            y = System.Math.Max(y, screenBounds.Y);
            y = System.Math.Min(y, screenBounds.Bottom - this.Height);

            this.Location = new Xwt.Point(x, y);
        }

        /// <summary>
        /// Places a rectangle of the given height directly below the anchor, at the anchor's width.
        /// If it does not fit, it tries in order: fitting to the screen when fitToScreen is set, a
        /// shortened rectangle below if at least minHeight fits, the full height above, then a
        /// shortened rectangle above. Example: anchor bottom 900, height 300, visible bottom 1000
        /// and minHeight 50 give a rectangle of height 100 below the anchor.
        /// </summary>
        public static Xwt.Rectangle _xx_x_xxx___xx_____x__x(Xwt.Rectangle anchor, double height, int minHeight, Xwt.Screen screen, bool fitToScreen = false)
        {
            Xwt.Rectangle result = new Xwt.Rectangle(anchor.Left, anchor.Bottom, anchor.Width, height);

            if (!(anchor.Bottom + height <= screen.VisibleBounds.Bottom))
            {
                if (fitToScreen)
                {
                    result.Height = System.Math.Min(screen.VisibleBounds.Height, height);
                    // Height is capped at the visible height, and Top is computed as the visible
                    // bottom minus that height.
                    result.Top = screen.VisibleBounds.Bottom - result.Height;
                }
                else if (anchor.Bottom + minHeight <= screen.VisibleBounds.Bottom)
                {
                    result.Height = screen.VisibleBounds.Bottom - anchor.Bottom;
                }
                else if (anchor.Top - height >= screen.VisibleBounds.Top)
                {
                    result.Y = anchor.Top - height;
                }
                else if (anchor.Top - minHeight >= screen.VisibleBounds.Top)
                {
                    // The height becomes the space above the anchor, and Y is set so the bottom
                    // meets the anchor's top.
                    result.Height = anchor.Top - screen.VisibleBounds.Top;
                    result.Y = anchor.Top - result.Height;
                }
                else
                {
                    // When no case fits, the result keeps its full height below the anchor and
                    // only the screen height is logged.
                    Log._xxxx_x_x__xx_xx_x__x_(__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "]«\u00830\u008Fô2°"), new object[] { screen.Bounds.Height }), 251);
                }
            }

            // The horizontal clamp runs after the vertical choice. The right-edge check runs last,
            // so it wins for rectangles wider than the visible area.
            if (result.X < screen.VisibleBounds.Left)
            {
                result.X = screen.VisibleBounds.Left;
            }

            if (result.X + result.Width > screen.VisibleBounds.Right)
            {
                result.X = screen.VisibleBounds.Right - result.Width;
            }

            return result;
        }
        
        /// <summary>
        /// A static readonly logger, shared by every instance and used both in Dispose and in the
        /// placement fallback.
        /// </summary>
        private static readonly __x_x_x_xxx____x__x__x_.ILogger Log = __x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(DecodeString("£\u0096cOfzKG\u001Es[6''5\u0011F?\u0019\rñûÖðÁËÁÒ", "εÿ°ç¡êš\u0083ü\u009Dáö·äõ"));
    }

}
