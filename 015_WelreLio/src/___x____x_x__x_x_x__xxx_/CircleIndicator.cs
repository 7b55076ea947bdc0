/*
 * Paints a filled circle at a fixed center and radius on an Xwt canvas, outlines it in a color
 * derived from the fill, and can draw a small black X on top. Setting FillColor or IsCrossed
 * queues a redraw, and OnDraw hands off to the virtual DrawCircle so subclasses can change the
 * painting.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public class CircleIndicator : Canvas
	{
		protected double centerX;

		protected double centerY;

		private Color fillColor;

		protected double radius;

		public Color FillColor
		{
			get
			{
				return fillColor;
			}
			set
			{
				fillColor = value;
				base.QueueDraw();
			}
		}

		private bool isCrossed;

		public bool IsCrossed
		{
			get
			{
				return isCrossed;
			}
			set
			{
				if (isCrossed != value)
				{
					isCrossed = value;
					// Changing IsCrossed in either direction resets the fill to white, replacing
					// any color set earlier.
					fillColor = Colors.White;
					base.QueueDraw();
				}
			}
		}

		public CircleIndicator(Color color, double circleRadius, double x, double y)
		{
			FillColor = color;
			radius = circleRadius;
			centerX = x;
			centerY = y;
		}

		protected virtual void DrawCircle(Context ctx, Rectangle dirtyRect)
		{
			ctx.Arc(centerX, centerY, radius, 0.0, 360.0);
			ctx.SetColor(FillColor);
			ctx.Fill();
			Color borderColor = _x_x_x__xxx__x___x_x_._xxx__xx__xxx__xx_x__xxx(FillColor);
			// The outline is drawn half a unit inside the fill radius.
			ctx.Arc(centerX, centerY, radius - 0.5, 0.0, 360.0);
			ctx.SetColor(borderColor);
			ctx.Stroke();
			if (!IsCrossed)
			{
				return;
			}
			// A half-size of 2.5 gives a 5-by-5 X centered on the circle, drawn as two separate
			// black strokes.
			double crossHalf = 2.5;
			ctx.MoveTo(new Point(centerX - crossHalf, centerY - crossHalf));
			ctx.LineTo(centerX + crossHalf, centerY + crossHalf);
			ctx.SetColor(Colors.Black);
			ctx.Stroke();
			ctx.MoveTo(new Point(centerX + crossHalf, centerY - crossHalf));
			ctx.LineTo(centerX - crossHalf, centerY + crossHalf);
			ctx.SetColor(Colors.Black);
			ctx.Stroke();
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			DrawCircle(ctx, dirtyRect);
		}
	}
}
