using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx {
	public class CircleButton : Canvas {
		private Color color;
		private bool crossed = false;

		protected double ___xx__xx_x___x_xx__xx__;
		protected double _x_xxx__xxx_x_x__xxxxx_;
		protected double _xx_xx_xxxxx_x__x__x__x_;
		public Color _x__x_x_xx___xx_xx____ {
			get {
				return color;
			}
			set {
				color = value;
				QueueDraw();
			}
		}
		public bool _x_____x_xxxxx_xxx_xx_x_ {
			get {
				return crossed;
			}
			set {
				if (crossed == value) return;
				crossed = value;
				color = Colors.White;
				QueueDraw();
			}
		}

		public CircleButton(Color initialColor, double radius, double centerX, double centerY) {
			_x__x_x_xx___xx_xx____ = initialColor;
			_xx_xx_xxxxx_x__x__x__x_ = radius;
			___xx__xx_x___x_xx__xx__ = centerX;
			_x_xxx__xxx_x_x__xxxxx_ = centerY;
		}

		protected virtual void ___x__xxxxxxxx_xxx_x__xx(Context ctx, Rectangle bounds) {
			ctx.Arc(___xx__xx_x___x_xx__xx__, _x_xxx__xxx_x_x__xxxxx_, _xx_xx_xxxxx_x__x__x__x_, 0, 360);
			ctx.SetColor(_x__x_x_xx___xx_xx____);
			ctx.Fill();

			Color borderColor = ___x_xx_xx_x__xx______xx._xx_x_xx_xxx__xx_______x(_x__x_x_xx___xx_xx____);
			ctx.Arc(___xx__xx_x___x_xx__xx__, _x_xxx__xxx_x_x__xxxxx_, _xx_xx_xxxxx_x__x__x__x_ - 0.5, 0, 360);
			ctx.SetColor(borderColor);
			ctx.Stroke();

			if (_x_____x_xxxxx_xxx_xx_x_) {
				double crossSize = 2.5;
				ctx.MoveTo(new Point(___xx__xx_x___x_xx__xx__ - crossSize, _x_xxx__xxx_x_x__xxxxx_ - crossSize));
				ctx.LineTo(___xx__xx_x___x_xx__xx__ + crossSize, _x_xxx__xxx_x_x__xxxxx_ + crossSize);
				ctx.SetColor(Colors.Black);
				ctx.Stroke();

				ctx.MoveTo(new Point(___xx__xx_x___x_xx__xx__ + crossSize, _x_xxx__xxx_x_x__xxxxx_ - crossSize));
				ctx.LineTo(___xx__xx_x___x_xx__xx__ - crossSize, _x_xxx__xxx_x_x__xxxxx_ + crossSize);
				ctx.SetColor(Colors.Black);
				ctx.Stroke();
			}
		}
		protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
			___x__xxxxxxxx_xxx_x__xx(ctx, dirtyRect);
		}
	}
}
