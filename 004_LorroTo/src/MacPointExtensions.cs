/*
 * Converts points between CGPoint and PointF, narrowing each coordinate to float in one direction
 * and widening it back in the other.
 */
using CoreFx.System.Drawing;
using CoreGraphics;
using WelreLio._xxx__xxx__xx__x__x_xxxx;

namespace LorroTo
{
	public static class MacPointExtensions
	{
		[UmbraPreserve]
		public static PointF ToPointF (this CGPoint point)
		{
			return new PointF (
				(float)point.X,
				(float)point.Y);
		}

		[UmbraPreserve]
		public static CGPoint ToCGPoint (this PointF point)
		{
			return new CGPoint (
				point.X,
				point.Y);
		}
	}
}
