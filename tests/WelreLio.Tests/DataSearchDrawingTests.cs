using CoreFx.System.Drawing;
using SkiaSharp;
using WelreLio.Drawing.SkiaSharp;
using WelreLio.Drawing;
using Xunit;

namespace WelreLio.Tests
{
    public class DataSearchDrawingTests
    {
        [Fact]
        public void ConvertedColourAndRectangleDrawWhereTheProgramPlacesThem()
        {
            // An opaque colour packs to a negative ARGB int; the rectangle is given by size, and
            // SKRect wants edges.
            var color = ArgbColor.FromArgb(255, 200, 30, 40);
            var bounds = new RectangleF(4, 6, 10, 5);
            Assert.True(color.ToArgb() < 0);

            using (var surface = SKSurface.Create(new SKImageInfo(32, 32, SKColorType.Rgba8888, SKAlphaType.Premul)))
            using (var paint = new SKPaint { Color = color.ToSKColor(), IsAntialias = false })
            using (var bitmap = new SKBitmap(32, 32, SKColorType.Rgba8888, SKAlphaType.Premul))
            {
                surface.Canvas.Clear(SKColors.Transparent);
                surface.Canvas.DrawRect(bounds.ToSKRect(), paint);
                surface.ReadPixels(bitmap.Info, bitmap.GetPixels(), bitmap.RowBytes, 0, 0);

                Assert.Equal(new SKColor(200, 30, 40, 255), bitmap.GetPixel(4, 6));
                Assert.Equal(new SKColor(200, 30, 40, 255), bitmap.GetPixel(13, 10));
                Assert.Equal(0, bitmap.GetPixel(14, 10).Alpha);
                Assert.Equal(0, bitmap.GetPixel(13, 11).Alpha);
            }
        }
    }
}
