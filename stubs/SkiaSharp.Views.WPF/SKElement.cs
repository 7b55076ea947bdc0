// Stand-in for SkiaSharp.Views.WPF (not served by any registry): a WPF element that lets its owner paint on a
// SkiaSharp surface laid over a WriteableBitmap, and the BitmapSource conversion.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SkiaSharp.Views.Desktop;

namespace SkiaSharp.Views.WPF
{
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

    public class SKElement : FrameworkElement
    {
        WriteableBitmap bitmap;

        public bool IgnorePixelScaling { get; set; }

        public SKSize CanvasSize => bitmap == null ? SKSize.Empty : new SKSize(bitmap.PixelWidth, bitmap.PixelHeight);

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            var scale = IgnorePixelScaling ? new DpiScale(1, 1) : VisualTreeHelper.GetDpi(this);
            int width = (int)(ActualWidth * scale.DpiScaleX), height = (int)(ActualHeight * scale.DpiScaleY);
            if (width <= 0 || height <= 0)
                return;

            if (bitmap == null || bitmap.PixelWidth != width || bitmap.PixelHeight != height)
                bitmap = new WriteableBitmap(width, height, 96 * scale.DpiScaleX, 96 * scale.DpiScaleY, PixelFormats.Pbgra32, null);

            var info = new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Premul);
            bitmap.Lock();
            try
            {
                using (var surface = SKSurface.Create(info, bitmap.BackBuffer, bitmap.BackBufferStride))
                    OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
                bitmap.AddDirtyRect(new Int32Rect(0, 0, width, height));
            }
            finally
            {
                bitmap.Unlock();
            }
            drawingContext.DrawImage(bitmap, new Rect(0, 0, ActualWidth, ActualHeight));
        }
    }
}
