/*
 * Adds extension methods that convert an ARGB color and a float rectangle into SkiaSharp's color
 * and rectangle types.
 */
using CoreFx.System.Drawing;
using SkiaSharp;
using WelreLio.Graphics;

namespace WelreLio.Drawing.SkiaSharp
{
    public static class SkiaConversionExtensions
    {


        public static SKColor ToSKColor(this ArgbColor color)
        {
            return new SKColor((uint)color.ToArgb());
        }

        public static SKRect ToSKRect(this RectangleF rectangle)
        {
            // SKRect takes the four edges, not a width and height.
            return new SKRect(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom);
        }
    }
}
