using System;

using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
	class PanelButton : Canvas {
		protected __xx___x_x_xx_x_____ owner;

        protected bool isHovered;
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
        void OnMouseMoved(object sender, MouseMovedEventArgs e) { IsHovered = true; }
        public PanelButton(__xx___x_x_xx_x_____ owner) {
            this.owner = owner;
            MouseEntered += OnMouseEntered;
            MouseExited += OnMouseExited;
            MouseMoved += OnMouseMoved;
            Cursor = CursorType.Arrow;
        }
        protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
            Rectangle rect;
            if (isHovered) {
                rect = Bounds;
                ctx.RoundRectangle(rect, CornerRadius);
                ctx.SetColor(_xxxxx_x_x_xx___xxxx.__xx__xx__x_xxxx_xx_xx.WithAlpha(HoverAlpha));
                ctx.Fill();
                rect = rect.Inflate(-0.5, -0.5);
                ctx.RoundRectangle(rect, CornerRadius);
                ctx.SetColor(_xxxxx_x_x_xx___xxxx._x_x_xxx_xxx__x__xx_xxx);
                ctx.Stroke();
                return;
            }
            Rectangle bounds = Bounds;
            if (owner.___x_x_x__xxxx___x_x_xxx == 0) {
                bounds.Width -= 2;
                bounds.X++;
            } else {
                bounds.Height -= 2;
                bounds.Y++;
            }
            ctx.RoundRectangle(bounds, CornerRadius);
            ctx.SetColor(_xxxxx_x_x_xx___xxxx.__xx__xx__x_xxxx_xx_xx.WithAlpha(IdleAlpha));
            ctx.Fill();
        }
	}
}
