using System.IO;
using SkiaSharp;

namespace WelreLio.SkiaCommon
{
    /// <summary>
    /// Decodes image files (PNG, JPEG, WebP, GIF ...) into bitmaps for the image manager.
    /// </summary>
    public static class SkiaBitmapDecoder
    {
        /// <summary>
        /// Returns null when the stream holds no image that SkiaSharp can read.
        /// </summary>
        public static SKBitmap Decode(Stream stream)
        {
            return SKBitmap.Decode(stream);
        }
    }
}
