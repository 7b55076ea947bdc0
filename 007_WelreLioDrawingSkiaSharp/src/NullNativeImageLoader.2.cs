/*
 * Satisfies the native image loader interface by returning null for every path and loading
 * nothing.
 */
using SkiaSharp;

using WelreLio.Drawing;

namespace WelreLio.Drawing.SkiaSharp
{
    public class NullNativeImageLoader : ISkiaNativeImageLoader
    {
        public SKBitmap LoadImage(string path)
        {
            return null;
        }
    }
}
