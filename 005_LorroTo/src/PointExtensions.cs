/*
 * Converts between CGPoint and __x_x_x__xx__xxxxx_xx_xx in both directions, narrowing CGPoint's
 * nfloat coordinates to float.
 */
using AppKit;
using CoreFx.System.Drawing;
using CoreGraphics;
using Foundation;
using UmbraPreserve = WelreLio._x_xxxx___xx_xx_xx_x_.UmbraPreserveAttribute;

namespace LorroTo
{
    public static class PointExtensions
    {
        [UmbraPreserve]
        public static __x_x_x__xx__xxxxx_xx_xx ToPointF(this CGPoint point)
        {
            // Where nfloat is 64-bit, this cast can lose precision.
            return new __x_x_x__xx__xxxxx_xx_xx((float)point.X, (float)point.Y);
        }

        [UmbraPreserve]
        public static CGPoint ToCGPoint(this __x_x_x__xx__xxxxx_xx_xx point)
        {
            return new CGPoint(point._x_x_xxxxx_____x_xxxx___, point.___x_x_xx___xx__x_xxx_);
        }
    }
}
