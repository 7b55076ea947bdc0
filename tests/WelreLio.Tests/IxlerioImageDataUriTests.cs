using System;
using System.Threading.Tasks;
using Ixlerio.Images;
using SkiaSharp;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioImageDataUriTests
    {
        // A note image given as a data URI is decoded from its base64 data (no file is read): the bitmap's
        // size becomes the image's size and the loaded callback runs.
        [Fact]
        public async Task DataUriImage_LoadsItsBitmapSize()
        {
            string base64;
            using (var bitmap = new SKBitmap(3, 2))
            using (var image = SKImage.FromBitmap(bitmap))
            using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
            {
                base64 = Convert.ToBase64String(data.ToArray());
            }
            var note = new IxlerioImage("data:image/png;base64," + base64, "/nonexistent-folder");
            bool loaded = false;

            await note.LoadAsync(() => loaded = true);

            Assert.True(loaded);
            Assert.Equal(3f, note.Width);
            Assert.Equal(2f, note.Height);
        }

        // An SVG data URI takes its size from the drawing's canvas, as a bitmap takes its pixel size.
        [Fact]
        public async Task SvgDataUriImage_LoadsItsCanvasSize()
        {
            string svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"40\" height=\"20\"><rect width=\"40\" height=\"20\"/></svg>";
            var note = new IxlerioImage("data:image/svg+xml;base64," + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(svg)), "/nonexistent-folder");

            await note.LoadAsync(() => { });

            Assert.True(note.IsSvg);
            Assert.Equal(40f, note.Width);
            Assert.Equal(20f, note.Height);
        }
    }
}
