// Stand-in for SkiaSharp.Views.Desktop (not served by any registry): the pixel conversions between a SkiaSharp bitmap and a
// System.Drawing bitmap.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace SkiaSharp.Views.Desktop
{
    public static class Extensions
    {
        public static Bitmap ToBitmap(this SKBitmap skiaBitmap)
        {
            var bitmap = new Bitmap(skiaBitmap.Width, skiaBitmap.Height, PixelFormat.Format32bppPArgb);
            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
            try
            {
                var info = new SKImageInfo(bitmap.Width, bitmap.Height, SKColorType.Bgra8888, SKAlphaType.Premul);
                using (var pixmap = skiaBitmap.PeekPixels())
                    pixmap.ReadPixels(info, data.Scan0, data.Stride, 0, 0);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }

        public static SKBitmap ToSKBitmap(this Bitmap bitmap)
        {
            var info = new SKImageInfo(bitmap.Width, bitmap.Height, SKColorType.Bgra8888, SKAlphaType.Premul);
            var result = new SKBitmap(info);
            using (var argb = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format32bppPArgb))
            {
                using (var graphics = Graphics.FromImage(argb))
                    graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
                var data = argb.LockBits(new Rectangle(0, 0, argb.Width, argb.Height), ImageLockMode.ReadOnly, argb.PixelFormat);
                try
                {
                    result.InstallPixels(info, data.Scan0, data.Stride);
                    result = result.Copy();
                }
                finally
                {
                    argb.UnlockBits(data);
                }
            }
            return result;
        }
    }
}
