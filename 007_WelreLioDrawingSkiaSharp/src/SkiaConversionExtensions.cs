/*
 * Extension methods that convert library color and rectangle values into SkiaSharp types.
 */
using SkiaSharp;
using WelreLio.Drawing;

namespace WelreLio.Drawing.SkiaSharp
{
    public static class SkiaConversionExtensions
    {
        public static SKColor ToSKColor(this WelreLio.Color color)
        {
            // The cast hands SKColor the packed value as an unsigned 0xAARRGGBB color.
            return new SKColor((uint)color.GetArgb());
        }

        public static SKRect ToSKRect(this CoreFx.System.Drawing.RectangleF rectf)
        {
            // SKRect takes edges rather than origin and size, so the edges are passed straight
            // through.
            return new SKRect(rectf.Left, rectf.Top, rectf.Right, rectf.Bottom);
        }
    }
}
