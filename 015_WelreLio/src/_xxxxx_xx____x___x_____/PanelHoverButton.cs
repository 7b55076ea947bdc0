/*
 * Serves as the base for the panel buttons. It tracks hover state from mouse enter, move and exit
 * events and paints a rounded background, filled and outlined when hovered and faintly filled when
 * idle. Subclasses call this OnDraw first and then draw their icon over it.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.utils;

namespace WelreLio._xxxxx_xx____x___x_____;

class PanelHoverButton : Canvas
{
    protected _x__x__xx_xxx_x_xx__x_xx owner;

    protected bool isHovered;

    private const int CornerRadius = 4;

    private const double IdleAlpha = 0.1;

    private const double HoverAlpha = 0.8;

    public bool IsHovered
    {
        get
        {
            return isHovered;
        }
        set
        {
            // Comparing first means the frequent MouseMoved events trigger a redraw only on an
            // actual change.
            if (isHovered != value)
            {
                isHovered = value;
                base.QueueDraw();
            }
        }
    }

    private void HandleMouseExited(object sender, EventArgs e)
    {
        IsHovered = false;
    }

    private void HandleMouseEntered(object sender, EventArgs e)
    {
        IsHovered = true;
    }

    /// <summary>
    /// Moving inside the button also sets the hover state, even without a preceding enter event.
    /// </summary>
    private void HandleMouseMoved(object sender, MouseMovedEventArgs e)
    {
        IsHovered = true;
    }

    public PanelHoverButton(_x__x__xx_xxx_x_xx__x_xx ownerPanel)
    {
        owner = ownerPanel;
        base.MouseEntered += HandleMouseEntered;
        base.MouseExited += HandleMouseExited;
        base.MouseMoved += HandleMouseMoved;
        base.Cursor = CursorType.Arrow;
    }

    protected override void OnDraw(Context ctx, Rectangle dirtyRect)
    {
        if (isHovered)
        {
            Rectangle bounds = base.Bounds;
            ctx.RoundRectangle(bounds, 4.0);
            ctx.SetColor(___xxx__x___x___x_xx_._xxx_xxxx___x_xxxx_xx_xx.WithAlpha(HoverAlpha));
            ctx.Fill();
            // Insetting by half a pixel keeps the outline stroke, which is centred on the path,
            // inside the bounds.
            bounds = bounds.Inflate(-0.5, -0.5);
            ctx.RoundRectangle(bounds, 4.0);
            ctx.SetColor(___xxx__x___x___x_xx_._xxxx__xxx__xxxxxxxxxx__);
            ctx.Stroke();
        }
        else
        {
            Rectangle bounds2 = base.Bounds;
            // The idle background shrinks by 1 on each side. With Left, bounds 24 wide at X 0
            // become 22 wide at X 1; otherwise height and Y change in the same way.
            if (owner.___xx_______x_x_xx__xx == Postion.Left)
            {
                bounds2.Width -= 2.0;
                bounds2.X += 1.0;
            }
            else
            {
                bounds2.Height -= 2.0;
                bounds2.Y += 1.0;
            }
            ctx.RoundRectangle(bounds2, 4.0);
            ctx.SetColor(___xxx__x___x___x_xx_._xxx_xxxx___x_xxxx_xx_xx.WithAlpha(IdleAlpha));
            ctx.Fill();
        }
    }
}
