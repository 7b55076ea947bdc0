/*
 * Adds extension methods that turn two library types into SkiaSharp SKColor and SKRect values.
 */
using SkiaSharp;

namespace WelreLio.Drawing.SkiaSharp
{
    public static class SkiaConversionExtensions
    {
        public static SKColor ToSKColor(this __xxxxxx_x_xxxxx_x_xxx_x._xx_x_xx_x_x___xx_xxxx_ color)
        {
            // SKColor reads the cast uint as packed ARGB bits.
            return new SKColor((uint)color._____xx__xx_xx_____xx_xx());
        }

        public static SKRect ToSKRect(this CoreFx.System.Drawing.__xxxx__xxx____x_xx_xx__ rect)
        {
            // SKRect's constructor takes left, top, right, bottom, in that order.
            return new SKRect(rect.__xx__x_xx_xxxxxx_____, rect._x_x__x_x__xxxx_____x__x, rect._x__x_xxx_xxx_x___xxx_x, rect.__xx_xx__xx___xxx_xxx___);
        }
    }
}
