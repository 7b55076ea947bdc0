/*
 * Implements ISkiaNativeImageLoader, but LoadBitmap returns null for every path without reading
 * it.
 */
using SkiaSharp;

namespace WelreLio.Drawing.SkiaSharp;

public class BitmapLoader :
    ISkiaNativeImageLoader
{
    #region "ISkiaNativeImageLoader Members"

    public SKBitmap LoadBitmap(string path)
    {
        return null!;
    }

    #endregion
}
