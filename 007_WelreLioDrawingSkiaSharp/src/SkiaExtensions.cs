/*
 * Converts colors and float rectangles into SkiaSharp types.
 */
using CoreFx.System.Drawing;
using SkiaSharp;
using WelreLio.Sys.Drawing;

namespace WelreLio.Drawing.SkiaSharp
{
    public static class SkiaExtensions
    {
        public static SKColor ToSys(this WelreLio.Sys.Drawing.Color color)
        {
            return new SKColor((uint)color.ToArgb());
        }

        public static SKRect ToSys(this RectangleF rect)
        {
            // SKRect takes edges rather than a size, so width and height become Right and Bottom.
            return new SKRect(rect.X, rect.Y, rect.Right, rect.Bottom);
        }
    }
}
