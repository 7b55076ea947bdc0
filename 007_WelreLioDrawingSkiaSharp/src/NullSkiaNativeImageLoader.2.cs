/*
 * Implements the image loader interface but never loads anything: every path, including null,
 * yields no bitmap.
 */
using System.Collections.Concurrent;
using SKBitmap = SkiaSharp.SKBitmap;

namespace WelreLio.Drawing.SkiaSharp
{
    public class NullSkiaNativeImageLoader : ISkiaNativeImageLoader
    {
        public SKBitmap? LoadBitmap(string path)
        {
            return null;
        }
    }
}
