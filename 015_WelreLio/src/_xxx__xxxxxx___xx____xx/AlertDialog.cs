/*
 * Provides a borderless, non-resizable, taskbar-hidden window whose surface is a canvas that
 * paints a rounded box through DrawBackground. The constructor creates the canvas, sets it as the
 * base content and queues a draw. It then schedules a callback after 50 that presents the window
 * on Windows, shows any hosted content and runs AfterShow. Subclasses shape the box by overriding
 * ExtraWidth, ExtraHeight, CornerRadius and DrawBackground, and add widgets through Content, which
 * forwards to the canvas.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
    /// <summary>
    /// Base alert dialog.
    /// </summary>
    public class AlertDialog : _x___xx__x___xx_xx__ {

        /// <summary>
        /// Padding.
        /// </summary>
        virtual protected double ExtraHeight {
            get {
                return 0;
            }
        }

        /// <summary>
        /// Padding.
        /// </summary>
        virtual protected double ExtraWidth {
            get {
                return 0;
            }
        }

        /// <summary>
        /// Corner radius.
        /// </summary>
        virtual protected float CornerRadius {
            get {
                return 5;
            }
        }
        #region Attributes.

        /// <summary>
        /// Current control.
        /// </summary>
        protected _xxxxxxx____x_x_____x_x_ canvas;

        #endregion

        #region Properties.


        public Color BackgroundColor;

        /// <summary>
        /// Content.
        /// </summary>
        protected Widget Content {
            // Forwards to the canvas, so it only works after the constructor has created it.
            get {
                return canvas.Content; 
            }
            set {
                canvas.Content = value;
            }
        }

        #endregion

        #region Constructor.

        public AlertDialog(Widget parent): base(parent) {

            __x__x_xx__x_x_xx___x_x.Platform._xx_xx__x_x_x__x_x__x__x(this);
            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;
            BackgroundColor = Colors.Transparent;
            Padding = 0;

            // The canvas calls DrawBackground to paint itself. CornerRadius is read during
            // construction, before any subclass constructor body has run.
            canvas = new _xxxxxxx____x_x_____x_x_(DrawBackground);

            __x__x_xx__x_x_xx___x_x.Platform._xxxx_xx___x_xx_____x__(canvas, true);
            __x__x_xx__x_x_xx___x_x.Platform.__x_x__xx_xxxx_xxx__xx__(canvas, CornerRadius);

            base.Content = canvas;




            canvas.QueueDraw();

            _x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(50, () => {



                // Every path returns false. The disposed check skips all work if the dialog was
                // closed before the callback fires.
                if (IsDisposed) return false;

                if (global::WelreLio.Common.RuntimeOptions.IsWindows) {
                
                    Present();
                }

                if (canvas.Content != null) {
                
                    canvas.Content.Visible = true;
                
                }

                AfterShow();

                return false;
            });


        }
        #endregion

        virtual protected void AfterShow() {

        }

        #region Tool functions.
        virtual protected void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds) {


            // For example, bounds (0, 0, 200, 100) become (0.5, 0.5, 199, 99), then ExtraWidth and
            // ExtraHeight are added; both are 0 unless overridden.
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width-= 1;
            bounds.Height -= 1;

            bounds.Height += ExtraHeight;
            bounds.Width += ExtraWidth;


            DrawRoundedBox(context, bounds, CornerRadius, BackgroundColor, __x__x___x_xx_x__xxx__x_._x_xx_x_xx_xx_x_xxxx__x.__xx__xx_x_x____x_x__xx);


        }
        #endregion

        public static void DrawRoundedBox(Context context, Rectangle rect, double radius, Color fillColor, __x__x___x_xx_x__xxx__x_._x_xx_x_xx_xx_x_xxxx__x shadowType = __x__x___x_xx_x__xxx__x_._x_xx_x_xx_xx_x_xxxx__x.__xx__xx_x_x____x_x__xx) {

            // Runs before the fill and stroke, so those paint over whatever it draws.
            __x__x___x_xx_x__xxx__x_._x_xx_xx___xx_xxx__xx_x(context, rect, radius, shadowType,12,0.5);




            #region Fill.

            // A fully transparent colour, such as the default BackgroundColor, is replaced by one
            // of two platform-dependent colours.
            if(fillColor.Alpha > 0) {

                context.SetColor(fillColor);

            } else {
                context.SetColor(global::WelreLio.Common.RuntimeOptions.IsWindows ? _x_xxx_x_xxx_xx_xx__x_x_.__xxxxx_x_xxxx__x_x__xx : _x_xxx_x_xxx_xx_xx__x_x_._xx___x_xxxx_x_xx_xxx___);
            }

            // FillPreserve keeps the current path, so the stroke below outlines the same shape.
            context.FillPreserve();


            context.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.__x_x___xxxx____xx_xx);
            context.SetLineWidth(global::WelreLio.Common.RuntimeOptions.IsWindows ? 1 : 0.5);


            context.Stroke();

            #endregion



        }



    }
}
