using CoreFx.System.Drawing;
using CoreGraphics;
using WelreLio._xxx__xxx__xx__x__x_xxxx;

namespace LorroTo
{
	public static class MacPointExtensions
	{
		[UmbraPreserve]
		public static ___xxx____x____xxxxxxxx_ ToPointF (this CGPoint point)
		{
			return new ___xxx____x____xxxxxxxx_ (
				(float)point.X,
				(float)point.Y);
		}

		[UmbraPreserve]
		public static CGPoint ToCGPoint (this ___xxx____x____xxxxxxxx_ point)
		{
			return new CGPoint (
				point.__x__x__xx____xxx_x_xxxx,
				point._x_xx__x____xxx___);
		}
	}
}
