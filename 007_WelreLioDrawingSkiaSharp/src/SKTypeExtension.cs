/*
 * Extension methods convert drawing colors and rectangles to SkiaSharp types, beside an image
 * loader class.
 */
using CoreFx.Skia.Drawing;
using CoreFx.System.Drawing;
using WelreLio.NativeFunctions;
using WelreLio.Native;
using WelreLio.IO;
using WelreLio.Graphics;
using SkiaSharp;

namespace WelreLio.Drawing.SkiaSharp
{
    public class SkiaNativeImageLoader: ISkiaNativeImageLoader
    {
        public SKBitmap AsSKBitmap(string imageUrl)
        {
            return null;
        }
    }
    public static class SKTypeExtensions
    {
        public static SKColor AsSKColor(this Color c)
        {
            // The cast keeps the packed ARGB bits, so opaque red (-65536) becomes 0xFFFF0000.
            return new SKColor((uint)c.ToArgb());
        }
        public static SKRect AsSKRect(this Rectangle rect)
        {
            // SKRect takes edges, not a size.
            return new SKRect(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }
    }
}
