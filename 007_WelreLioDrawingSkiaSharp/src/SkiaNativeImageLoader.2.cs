/*
 * Implements ISkiaNativeImageLoader; its single method takes a path and returns no bitmap.
 */
using SkiaSharp;

using WelreLio.Drawing;

namespace WelreLio.Drawing.SkiaSharp
{
    public class SkiaNativeImageLoader : ISkiaNativeImageLoader
    {
        public SKBitmap __x_xxx_________xxx__xx(string path)
        {
            return null;
        }
    }
}
