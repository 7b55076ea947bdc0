/*
 * Shows a panel in an undecorated, taskbar-less window at 75% opacity while it is dragged, and
 * then either rebuilds it as a standalone _xx_x___xxx__x_x_x_xx_x_ window (Detach) or hands it to
 * an existing one (DockInto). The constructor stacks the panel and its _xx_xxxx_________xx_xx_x
 * widget on a BackgroundCanvas, one rectangle each. It makes two WindowManager calls before
 * showing the window and a third after it. Both ending methods clear the canvas before passing the
 * panel on, and then dispose this window.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxx_xx____x___x_____;

public class PanelDragWindow : Window
{
    public class BackgroundCanvas : Canvas
    {
        private Rectangle backgroundRect;

        public BackgroundCanvas(Rectangle rect)
        {
            backgroundRect = rect;
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            // Fills only the rectangle given at construction, whatever dirtyRect covers.
            ctx.Rectangle(backgroundRect);
            ctx.SetColor(___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_);
            ctx.Fill();
        }
    }

    private _xxx__xx_x____xxx___x___ panel;

    private BackgroundCanvas canvas;

    private Size windowSize;

    /// <summary>
    /// Offsets that Detach adds to this window's position when placing the new window: (0, -13)
    /// when the AppDescription flag is set, otherwise (7, -1) when the _x_xxx____x___x__x_____x
    /// flag is set, otherwise (0, -24).
    /// </summary>
    private static double OffsetX
    {
        get
        {
            if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_)
            {
                return 0.0;
            }
            if (_x_xxx____x___x__x_____x._xxx__xxx___xxx_x_xx_x_)
            {
                return 7.0;
            }
            return 0.0;
        }
    }

    private static double OffsetY
    {
        get
        {
            if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_)
            {
                return -13.0;
            }
            if (_x_xxx____x___x__x_____x._xxx__xxx___xxx_x_xx_x_)
            {
                return -1.0;
            }
            return -24.0;
        }
    }

    public PanelDragWindow(_xxx__xx_x____xxx___x___ draggedPanel, double x, double y, Size size)
    {
        _x_xxx____x___x__x_____x.WindowManager.___xx__xx_xx_x_xxxx__x__(this);
        _x_xxx____x___x__x_____x.WindowManager._xx___x_xx_x_xxx____x_x_(this);
        base.ShowInTaskbar = false;
        base.Decorated = false;
        panel = draggedPanel;
        windowSize = size;
        Rectangle rectangle = draggedPanel.______x_________x__xxxxx;
        Rectangle rectangle2 = draggedPanel._x___xx___x__x_x__x__xx;
        canvas = new BackgroundCanvas(rectangle2);
        base.Content = canvas;
        canvas.AddChild(draggedPanel, rectangle);
        canvas.AddChild(draggedPanel._xx_xxxx_________xx_xx_x, rectangle2);
        // Width follows the background rectangle, and height stacks both rectangles: heights of 20
        // and 300 give a canvas 320 high.
        canvas.WidthRequest = rectangle2.Width;
        canvas.HeightRequest = rectangle2.Height + rectangle.Height;
        base.X = x;
        base.Y = y;
        draggedPanel._xx_xxxx_________xx_xx_x.Show();
        base.Opacity = 0.75;
        base.Padding = 0.0;
        Show();
        _x_xxx____x___x__x_____x.WindowManager._xx__xx_x_x_xx__x_xxx__(this);
    }

    public void Detach()
    {
        // Clearing first detaches the panel from this canvas before another window takes it.
        canvas.Clear();
        _xx_x___xxx__x_x_x_xx_x_ window = _xx_x___xxx__x_x_x_xx_x_.___x__x__x_x_______xxx_x(panel);
        window.Width = windowSize.Width;
        window.Height = windowSize.Height;
        window.Location = new Point(base.X + OffsetX, base.Y + OffsetY);
        window.Show();
        if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_)
        {
            window._xx___x_xx_xx_xxx_xx_();
        }
        Dispose();
    }

    public void DockInto(_xx_x___xxx__x_x_x_xx_x_ target)
    {
        canvas.Clear();
        target.__x_x_x_xxxx_x__xx____xx(panel);
        Dispose();
    }
}
