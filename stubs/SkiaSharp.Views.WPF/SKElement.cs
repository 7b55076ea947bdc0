// Stand-in for SkiaSharp.Views.WPF (not served by any registry): the conversion of a WPF BitmapSource to a SkiaSharp bitmap,
// and the WPF element that SkiaSharp draws on (SKElement), which the Windows desktop utilities' Skia test view derives from.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SkiaSharp.Views.Desktop;

namespace SkiaSharp.Views.WPF
{
    public class SKElement : FrameworkElement
    {
    }

    public static class WPFExtensions
    {
        public static SKBitmap ToSKBitmap(this BitmapSource source)
        {
            var converted = new FormatConvertedBitmap(source, PixelFormats.Pbgra32, null, 0);
            var info = new SKImageInfo(converted.PixelWidth, converted.PixelHeight, SKColorType.Bgra8888, SKAlphaType.Premul);
            var bitmap = new SKBitmap(info);
            converted.CopyPixels(Int32Rect.Empty, bitmap.GetPixels(), info.BytesSize, bitmap.RowBytes);
            return bitmap;
        }
    }
}
