/*
 * Shows a tab's view in a borderless, 75% opaque window while it is dragged, then hands that view
 * to a main window once it is dropped. The constructor places the view and a second widget taken
 * from it on a canvas that paints a background behind them. OpenInNewWindow builds a new main
 * window at the preview's position, using the stored size. MoveToWindow adds the tab to an
 * existing window. Both clear the canvas first and dispose the preview last.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._xxxx__x_xxxx__x_xxxx__xxx;
using WelreLio.____xxxxx_x__xx__xx;
using WelreLio._____x__xx_x_x__x____x;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class DragPreviewWindow : Window
    {
        #region NEW
        private TabItem view;
        private BackgroundCanvas canvas;
        private Size windowSize;

        /// <summary>
        /// Added to the preview's X when placing a new window; the Mac check comes before the flag
        /// check.
        /// </summary>
        private static double LocationOffsetX
        {
            get
            {
                if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
                {
                    return 0;
                }
                if (_x_xx__xx__x_xxx___x_xx_.__x____x_xxxx__xxx_x_x_)
                {
                    return 7;
                }
                return 0;
            }
        }
        /// <summary>
        /// Added to the preview's Y: -13 on Mac, -1 when the flag is set, otherwise -24.
        /// </summary>
        private static double LocationOffsetY
        {
            get
            {
                if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
                {
                    return -13;
                }
                if (_x_xx__xx__x_xxx___x_xx_.__x____x_xxxx__xxx_x_x_)
                {
                    return -1;
                }
                return -24;
            }
        }
        public DragPreviewWindow(TabItem view, double x, double y, Size size)
        {
            _x_xx__xx__x_xxx___x_xx_.Platform.__xxx_x_x_xxxx__x__xx__(this);
            _x_xx__xx__x_xxx___x_xx_.Platform._xxxxx_xx_xx___xx__x__x_(this);
            base.ShowInTaskbar = false;
            base.Decorated = false;
            this.view = view;
            windowSize = size;
            Rectangle viewBounds = view.__x_xx_x_x__xx______x_x;
            // viewBounds places the view itself, while childBounds places the second widget and is
            // the area the background paints.
            Rectangle childBounds = view.__xxxx__xx_xx_xxx_____;
            canvas = new BackgroundCanvas(childBounds);
            Content = this.canvas;
            this.canvas.AddChild(view, viewBounds);
            this.canvas.AddChild(view.___xxxx_x_x______x_xx__, childBounds);
            canvas.WidthRequest = childBounds.Width;
            // The width follows the second widget only, while the height stacks both: a child 300
            // high under a view 30 high gives 330.
            canvas.HeightRequest = childBounds.Height + viewBounds.Height;
            base.X = x;
            base.Y = y;
            view.___xxxx_x_x______x_xx__.Show();
            base.Opacity = 0.75;
            base.Padding = 0;
            base.Show();
            _x_xx__xx__x_xxx___x_xx_.Platform._x_xx_____xx____xxxxxxxx(this);
        }
        public void OpenInNewWindow()
        {
            // Detaches the view and its child from the canvas before the tab goes to another
            // window.
            this.canvas.Clear();
            DesktopMainWindow newWindow = DesktopMainWindow.CreateForTab(view);
            newWindow.Width = windowSize.Width;
            newWindow.Height = windowSize.Height;
            // A preview at (100, 200) on a non-Mac system with the flag set opens at (107, 199).
            newWindow.Location = new Point(base.X + LocationOffsetX, base.Y + LocationOffsetY);
            newWindow.Show();
            if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
            {
                newWindow.KeepOnScreen();
            }
            Dispose();
        }
        public void MoveToWindow(DesktopMainWindow targetWindow)
        {
            this.canvas.Clear();
            targetWindow.AddTab(view);
            Dispose();
        }
        public class BackgroundCanvas : Canvas
        {
            private Rectangle bounds;

            public BackgroundCanvas(Rectangle bounds)
            {
                this.bounds = bounds;
            }
            /// <summary>
            /// Paints only the stored bounds and ignores dirtyRect: a filled rectangle, then a line
            /// along its top edge in a second colour.
            /// </summary>
            protected override void OnDraw(Context ctx, Rectangle dirtyRect)
            {
                ctx.Rectangle(bounds);
                ctx.SetColor(GuiColors._x_xxxxx_xxxxx_x_x_xx___);
                ctx.Fill();
                ctx.MoveTo(bounds.Left, bounds.Top);
                ctx.LineTo((bounds.Left + bounds.Width), bounds.Top);
                ctx.SetColor(GuiColors.____x_x_x_x____xxxx_x_xx);
                ctx.Stroke();
            }
        }
        #endregion
    }
}
