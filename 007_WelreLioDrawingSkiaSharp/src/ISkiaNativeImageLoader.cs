using SkiaSharp;

namespace WelreLio.Drawing.SkiaSharp
{
    /// <summary>
    /// Loads the platform's own image for a path (such as a file's icon). The front end registers
    /// its implementation; SkiaImageManager calls it for images that are not plain files.
    /// </summary>
    public interface ISkiaNativeImageLoader
    {
        /// <summary>
        /// Returns null when the platform has no image for the path.
        /// </summary>
        SKBitmap LoadImage(string path);
    }
}
