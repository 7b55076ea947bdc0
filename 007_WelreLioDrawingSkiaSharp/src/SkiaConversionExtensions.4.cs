/*
 * Extension methods that convert color and rectangle values into SkiaSharp's SKColor and SKRect.
 */
namespace WelreLio.Drawing.SkiaSharp
{
    using CoreFx.System.Drawing;
    using global::SkiaSharp;
    using _x_x__xx__x_x_x__xxxx_xx;

    public static class SkiaConversionExtensions
    {
        public static SKColor ToSKColor(this ___x__xx_xxxx___x_xx___ color)
        {
            // The method's result is cast to uint, which SKColor's constructor reads as a packed
            // ARGB value.
            return new SKColor((uint)color.__xxx_xx_xx___xxx__xxx__());
        }

        public static SKRect ToSKRect(this _x_xx_x_xx_xxx___x___xx_ rect)
        {
            // SKRect's constructor takes left, top, right, bottom in that order.
            return new SKRect(rect._x___xx_xxx___x____xx_x_,
                rect._x_x_xx__x___xxxxxxx__x_,
                rect.___x_x_x______xx__x__xxx,
                rect._xxxxxx_x__x_________xx_);
        }
    }
}
