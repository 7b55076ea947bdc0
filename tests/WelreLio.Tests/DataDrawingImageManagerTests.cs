using System;
using System.IO;
using SkiaSharp;
using WelreLio.Drawing;
using WelreLio.Graphics;
using WelreLio.Drawing.SkiaSharp;
using WelreLio.Graphics.Images;
using Xunit;

namespace WelreLio.Tests
{
    public class DataDrawingImageManagerTests
    {
        // The image manager loads a picture file once and averages its colour weighted by each
        // pixel's alpha, so transparent pixels do not tint it; a path that is neither a file nor a
        // platform image gives no colour.
        [Fact]
        public void AverageColourOfALoadedImageIgnoresTransparentPixels_MissingImageGivesEmpty()
        {
            string path = Path.Combine(Path.GetTempPath(), "data4-image-" + Guid.NewGuid().ToString("N") + ".png");
            try
            {
                using (var bitmap = new SKBitmap(20, 20))
                using (var canvas = new SKCanvas(bitmap))
                {
                    canvas.Clear(new SKColor(0, 0, 255, 0));
                    using (var paint = new SKPaint { Color = new SKColor(200, 40, 10) })
                        canvas.DrawRect(new SKRect(0, 0, 10, 20), paint);
                    using (var data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
                    using (var file = File.Create(path))
                        data.SaveTo(file);
                }

                var manager = new SkiaImageManager(new NullSkiaNativeImageLoader());

                Assert.Equal(ArgbColor.FromArgb(200, 40, 10), manager.GetAverageColor(new ImageReference(path)));
                Assert.Equal(ArgbColor.Empty, manager.GetAverageColor(new ImageReference(path + ".missing")));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
