/*
 * Draws a borderless, transparent-backed popup whose visible surface is a rounded, filled and
 * stroked shape painted by a callback canvas. The canvas becomes the window's real content, and
 * the protected Content property places subclass widgets inside that canvas. Subclasses can change
 * the look by overriding the corner radius, the size adjustments or DrawBackground itself. After a
 * 50 ms timeout the inner content is set visible and the OnContentMadeVisible hook runs.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_ {

    public class RoundedPopupWindow : __xx_x___xxxxxxxx_x_x_x {

        protected DrawCallbackCanvas backgroundCanvas;
        public Xwt.Drawing.Color BackgroundColor;

        public RoundedPopupWindow (Xwt.Widget owner)
            : base (owner)
        {
            // The window is made transparent so that only the rounded shape drawn on the canvas
            // shows, not a rectangular frame.
            _xxxxx_____x_xxxx___x.
                Platform.
                    MakeWindowTransparent (this);
            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;

            BackgroundColor = Xwt.Drawing.Colors.Transparent;
            Padding = 0;

            backgroundCanvas = new DrawCallbackCanvas (DrawBackground);

            _xxxxx_____x_xxxx___x.
                Platform.
                    SetWantsLayer (backgroundCanvas, true);

            _xxxxx_____x_xxxx___x.
                Platform.
                    SetCornerRadius (
                        backgroundCanvas,
                        WindowCornerRadius
                    );

            // The canvas is assigned through base.Content, because this class's own Content
            // property redirects into the canvas.
            base.Content = backgroundCanvas;
            backgroundCanvas.QueueDraw ();

            _x_x_x__xxx__x___x_x_.
                TimeoutInvoke (
                    50,
                    () => {
                        if (backgroundCanvas.Content != null) {
                            backgroundCanvas.Content.Visible = true;
                        }
                        OnContentMadeVisible ();
                        return false;
                    }
                );
        }

        #region Methods

        /// <summary>
        /// Hook that runs once the delayed visibility step has finished; subclasses can override it
        /// to act after their content is shown.
        /// </summary>
        protected virtual void OnContentMadeVisible () { }

        protected virtual void DrawBackground (
            Xwt.Drawing.Context context,
            Xwt.Rectangle dirtyRect,
            Xwt.Rectangle bounds
        )
        {
            // These lines move the rectangle by half a unit and shrink it by one, so the border
            // stroke falls on pixel centres. For example, bounds (0, 0, 100, 50) become (0.5, 0.5,
            // 99, 49).
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1;
            bounds.Height -= 1;

            bounds.Height += HeightAdjustment;
            bounds.Width += WidthAdjustment;

            DrawRoundedBackground (
                context,
                bounds,
                WindowCornerRadius,
                BackgroundColor
            );
        }

        public static void DrawRoundedBackground (
            Xwt.Drawing.Context context,
            Xwt.Rectangle rect,
            double radius,
            Xwt.Drawing.Color color,

            _x_x_x_x_x_xxx_xx_____x.____xx___xx_xx__x__xx corners = 
                _x_x_x_x_x_xxx_xx_____x.____xx___xx_xx__x__xx.___x_x__xxxx__xxx_x_xx__
        )
        {
            _x_x_x_x_x_xxx_xx_____x.__x__xxxxxxxxx_x_x_x___ (
                context,
                rect,
                radius,
                corners,
                12,
                0.5
            );

            // A colour with zero alpha, such as the default Transparent, is treated as "use the
            // theme colour", and that colour differs between macOS and other platforms.
            if (color.Alpha > 0) {
                context.SetColor (color);
            }
            else {
                context.SetColor (
                    WelreLio.
                            Core.ClientInfo.
                                IsMacOs ? _x__xx__xx__xxxx_xx__x_.
                                    WindowBackground : _x__xx__xx__xxxx_xx__x_.
                                        PopupBackground
                );
            }

            // FillPreserve keeps the path so that the following Stroke draws the separator border
            // along the same outline.
            context.FillPreserve ();
            context.SetColor (
                _x__xx__xx__xxxx_xx__x_.
                    Separator
            );
            context.SetLineWidth (
                WelreLio.
                        Core.ClientInfo.
                            IsMacOs ? 1 : 0.5
            );
            context.Stroke ();
        }

        protected virtual float WindowCornerRadius {
            get { return 5f; }
        }

        protected virtual double HeightAdjustment {
            get { return 0; }
        }

        protected virtual double WidthAdjustment {
            get { return 0; }
        }

        /// <summary>
        /// Reads and writes the widget placed inside the background canvas, not the window's own
        /// content.
        /// </summary>
        protected Xwt.Widget Content {
            get { return backgroundCanvas.Content; }
            set { backgroundCanvas.Content = value; }
        }

        #endregion

    }
}
