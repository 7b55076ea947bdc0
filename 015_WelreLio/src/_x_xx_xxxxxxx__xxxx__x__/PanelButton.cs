/*
 * Base canvas for the toolbar buttons. It keeps a hover flag, which the mouse handlers update, and
 * paints a rounded background from it. When hovered, the whole button is filled strongly and
 * outlined. When idle, it gets a faint fill that is inset along the axis given by the owner's
 * DeviceOrientation. Subclasses call this OnDraw first and then draw their icon over it.
 */
using System;

using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
	class PanelButton : Canvas {
		protected WelreLio.Toolbar.MainTabWindow owner;

        protected bool isHovered;
        /// <summary>
        /// A redraw is queued only when the value actually changes, so repeated move events do not
        /// repaint.
        /// </summary>
        public bool IsHovered {
            get {
                return isHovered;
            }
            set {
                if (isHovered == value) return;
                isHovered = value;
                QueueDraw();
            }
        }

        const double CornerRadius = 4, IdleAlpha = 0.1, HoverAlpha = 0.8;

        void OnMouseExited(object sender, EventArgs e) { IsHovered = false; }
        void OnMouseEntered(object sender, EventArgs e) { IsHovered = true; }
        /// <summary>
        /// Any movement inside the button sets hover again, even when no enter event came first.
        /// </summary>
        void OnMouseMoved(object sender, MouseMovedEventArgs e) { IsHovered = true; }
        public PanelButton(WelreLio.Toolbar.MainTabWindow owner) {
            this.owner = owner;
            MouseEntered += OnMouseEntered;
            MouseExited += OnMouseExited;
            MouseMoved += OnMouseMoved;
            Cursor = CursorType.Arrow;
        }
        /// <summary>
        /// The hovered branch returns early, so the idle inset and faint fill never apply while
        /// hovered.
        /// </summary>
        protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
            Rectangle rect;
            if (isHovered) {
                rect = Bounds;
                ctx.RoundRectangle(rect, CornerRadius);
                ctx.SetColor(WelreLio.Toolbar._ToolbarColorScheme.HilightFillColor.WithAlpha(HoverAlpha));
                ctx.Fill();
                // Shrinking by half a unit on each side keeps a stroke centred on the path inside
                // Bounds.
                rect = rect.Inflate(-0.5, -0.5);
                ctx.RoundRectangle(rect, CornerRadius);
                ctx.SetColor(WelreLio.Toolbar._ToolbarColorScheme.HilightStrokeColor);
                ctx.Stroke();
                return;
            }
            Rectangle bounds = Bounds;
            // The idle shape loses 2 units on the orientation's axis and moves by 1. For example,
            // an x of 0 and width of 30 become x 1 and width 28, which leaves a 1-unit gap on each
            // side.
            if (owner.DeviceOrientation == 0) {
                bounds.Width -= 2;
                bounds.X++;
            } else {
                bounds.Height -= 2;
                bounds.Y++;
            }
            ctx.RoundRectangle(bounds, CornerRadius);
            ctx.SetColor(WelreLio.Toolbar._ToolbarColorScheme.HilightFillColor.WithAlpha(IdleAlpha));
            ctx.Fill();
        }
	}
}
