/*
 * Extension methods that turn two library value types into SkiaSharp's SKColor and SKRect.
 */
using CoreFx.System.Drawing;

using SkiaSharp;

using WelreLio.Drawing;
using WelreLio.__x__xxxxx_x_xx__x______;

namespace WelreLio.Drawing.SkiaSharp
{
    public static class SkiaConversionExtensions
    {
        public static SKColor ToSKColor(this ___x_xx__x__xxx_xxx_x__x color)
        {
            // The packed value is cast to uint, which the SKColor constructor reads as 0xAARRGGBB
            // channels.
            return new SKColor((uint)color.__xxxxxxxxxxxxx_x_xxxx_());
        }

        public static SKRect ToSKRect(this _x_x_x____xx_xx__x___x_ rect)
        {
            // SKRect's constructor takes left, top, right and bottom in that order, so the four
            // members are passed in that sequence.
            return new SKRect(
                rect._xx______________xxxx__x,
                rect._x_xx_______xx__xx__xx,
                rect._x__x__xxx____xxxx,
                rect._x_x_xxxx__x_xxx____x_x_);
        }
    }
}
