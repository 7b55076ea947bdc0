/*
 * Converts points between CoreGraphics CGPoint and PointF, narrowing CGPoint coordinates to float
 * on the way in.
 */
using CoreFx.System.Drawing;
using CoreGraphics;
using WelreLio.Common;

namespace LorroTo
{
	public static class CoreGraphicsExtensions
	{
		[UmbraPreserve]
		public static PointF ToPointF(this CGPoint point) => new PointF((float)point.X, (float)point.Y);
		[UmbraPreserve]
		public static CGPoint ToCGPoint(this PointF point) => new CGPoint(point.X, point.Y);
	}
}
