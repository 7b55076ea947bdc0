/*
 * Implements ISkiaNativeImageLoader with a method that ignores its path and always returns null.
 */
using SkiaSharp;

namespace WelreLio.Drawing.SkiaSharp
{
    public class NullSkiaNativeImageLoader : ISkiaNativeImageLoader
    {
        public SKBitmap ____xxxx_xxxx__xx___xx__(string path)
        {
            return null;
        }
    }
}
