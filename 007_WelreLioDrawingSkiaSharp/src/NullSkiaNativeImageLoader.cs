/*
 * Native image loader that loads nothing: LoadImage ignores its path and returns null for every
 * input.
 */
using SkiaSharp;
using WelreLio.Drawing;

namespace WelreLio.Drawing.SkiaSharp
{
    public class NullSkiaNativeImageLoader : ISkiaNativeImageLoader
    {
        public SKBitmap LoadImage(string path)
        {
            return null;
        }
    }
}
