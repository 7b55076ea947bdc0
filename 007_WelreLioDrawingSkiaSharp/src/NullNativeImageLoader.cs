/*
 * Image loader stub whose one method ignores the path and always returns null.
 */
namespace WelreLio.Drawing.SkiaSharp
{
    using global::SkiaSharp;
    using _x_x__xx__x_x_x__xxxx_xx;

    public class NullNativeImageLoader : ISkiaNativeImageLoader
    {
        public SKBitmap _x__xx__xxx__x_x__xx__xx(string path)
        {
            return null;
        }
    }
}
