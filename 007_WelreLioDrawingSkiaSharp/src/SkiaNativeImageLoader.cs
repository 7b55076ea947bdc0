/*
 * Supplies the Skia image loader; LoadImage returns null for every path.
 */
using SkiaSharp;

namespace WelreLio.Drawing.SkiaSharp
{
    public class SkiaNativeImageLoader : ISkiaNativeImageLoader
    {
        public SKBitmap LoadImage(string imagePath)
        {
            return null;
        }
    }
}
