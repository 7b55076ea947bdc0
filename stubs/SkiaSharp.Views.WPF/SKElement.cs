// Stand-in for SkiaSharp.Views.WPF (not served by any registry): the conversion of a WPF BitmapSource to a SkiaSharp bitmap,
// and the WPF element that SkiaSharp draws on (SKElement), which the Windows desktop utilities' Skia test view and the editor's
// print element derive from.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SkiaSharp.Views.Desktop;

namespace SkiaSharp.Views.WPF
{
    /// <summary>An element drawn with SkiaSharp: on each render it raises PaintSurface with a surface of its size and puts the
    /// drawn frame on its WPF drawing context as one bitmap.</summary>
    public class SKElement : FrameworkElement
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        protected override void OnRender(DrawingContext drawingContext)
        {
            int width = (int)ActualWidth, height = (int)ActualHeight;
            if (width <= 0 || height <= 0)
                return;
            var info = new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Premul);
            using (var surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                using (var image = surface.Snapshot())
                using (var bitmap = SKBitmap.FromImage(image))
                {
                    var source = BitmapSource.Create(width, height, 96, 96, PixelFormats.Pbgra32, null, bitmap.Bytes, bitmap.RowBytes);
                    drawingContext.DrawImage(source, new Rect(0, 0, width, height));
                }
            }
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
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
