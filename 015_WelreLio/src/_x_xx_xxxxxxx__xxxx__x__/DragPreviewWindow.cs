/*
 * Shows a borderless, 75% opaque window that carries a DockedPanel while it is dragged, then
 * passes the panel to a new owner when the drag ends. The constructor places the panel and its
 * body widget on a PreviewCanvas, sizes the window to fit and shows it. FloatPanel and DockPanel
 * both clear the canvas, hand the panel on and then dispose the preview window.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    public class DragPreviewWindow : Window {
        DockedPanel panel;

        PreviewCanvas previewCanvas;

        Size floatingSize;

        /// <summary>
        /// Fills only the rectangle it was given with the control background colour, behind the
        /// widgets added over it.
        /// </summary>
        public class PreviewCanvas : Canvas {
            Rectangle fillRect;

            public PreviewCanvas(Rectangle rect) {
                fillRect = rect;
            }

            protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
                ctx.Rectangle(fillRect);
                ctx.SetColor(global::Styling.UiColors.ControlBackground);
                ctx.Fill();
            }
        }

        /// <summary>
        /// Offsets added to the preview position when the floating window is placed: (0, -13) on
        /// Gtk, otherwise (7, -1) or (0, -24) depending on the static flag.
        /// </summary>
        static double FloatingOffsetX =>
            WelreLio.Common.PlatformInfo.IsGtk ? 0 :
            _x__x_x__x_xxxx________x._xxxxxx__xxx_x__x___x_ ? 7 : 0;
        static double FloatingOffsetY =>
            WelreLio.Common.PlatformInfo.IsGtk ? -13 :
            _x__x_x__x_xxxx________x._xxxxxx__xxx_x__x___x_ ? -1 : -24;

        public DragPreviewWindow(DockedPanel panel, double x,
            double y, Size floatingSize) {

            // These two calls get the window before any of its properties are set, and the call at
            // the end gets it only after Show.
            _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._xx__x_x__xx_xx__x_x_xxx(this);
            _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__x__x_x_x_x_x___xx__x__(this);

            ShowInTaskbar = false;
            Decorated = false;

            this.panel = panel;

            this.floatingSize = floatingSize;

            var headerRect = panel._x_xxx_xx_xxx___x_x__;

            var bodyRect = panel.___xxxxx_x____x_x__x__x;

            previewCanvas = new PreviewCanvas(bodyRect);

            Content = previewCanvas;

            // The panel itself sits in the header rectangle and its body widget sits in the body
            // rectangle, over the painted area.
            previewCanvas.AddChild(panel, headerRect);

            previewCanvas.AddChild(panel._x__x_xxx_x_xx_x_x___, bodyRect);

            // The height adds the header to the body: for example, a 200x300 body with a 24-high
            // header requests 200x324.
            previewCanvas.WidthRequest = bodyRect.Width;
            previewCanvas.HeightRequest = bodyRect.Height + headerRect.Height;

            X = x;
            Y = y;

            panel._x__x_xxx_x_xx_x_x___.Show();

            Opacity = 0.75;
            Padding = 0;

            Show();

            _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._x_x______________xxxxx_(this);
        }

        public void FloatPanel() {
            // The canvas is cleared first so the panel leaves the preview before the new window
            // takes it.
            previewCanvas.Clear();

            var window = _xxxx__x__x___xx_xxx____.__x__xx___x______xxx____(
                panel);

            window.Width = floatingSize.Width;
            window.Height = floatingSize.Height;

            // Example: a preview at (100, 200) on Gtk places the floating window at (100, 187).
            window.Location = new Point(
                X + FloatingOffsetX, Y + FloatingOffsetY);

            window.Show();

            if (WelreLio.Common.PlatformInfo.IsGtk)
                window.___x_xxxx__xx_xxxxx_x_x();

            Dispose();
        }

        public void DockPanel(_xxxx__x__x___xx_xxx____ target) {

            // Clearing first detaches the panel from the canvas before the target receives it.
            previewCanvas.Clear();

            target.___x___xx____x__xx_x_xxx(
                panel);
            Dispose();
        }
    }
}
