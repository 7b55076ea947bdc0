/*
 * Implements ISkiaNativeImageLoader's bitmap-from-path method, which returns null for every path,
 * so callers receive no bitmap.
 */
using CoreFx.System.Drawing;
using SkiaSharp;
using WelreLio;
using WelreLio.Drawing.SkiaSharp;
using WelreLio.Sys;

namespace WelreLio.Drawing.SkiaSharp
{
  public class SkiaNativeImageLoader : ISkiaNativeImageLoader

  {
    public SKBitmap __xxx_x_x_xxxx_x_______x(string path)
    {
      return (SKBitmap) null;
    }
  }
}
