using System;
using System.IO;
using System.Threading;
using CoreFx.System.Drawing;
using WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x;
using WelreLio.Core.Maths;
using WelreLio.Graphics;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreImageManagerTests
    {
        private sealed class TextImageManager : ImageManager<string>
        {
            public ArgbColor TintedWith;

            protected override LoadedImage<string> LoadFromFile(string fileName) =>
                new LoadedImage<string> { Success = true, Image = "file:" + fileName, Size = new SizeF(100, 50), BitsPerPixel = 32 };

            protected override LoadedImage<string> LoadFromStream(Stream stream) => new LoadedImage<string>();

            protected override LoadedImage<string> LoadFromName(string name) => new LoadedImage<string>();

            protected override string Resize(string image, SizeF size) => image + "@" + size.Width;

            protected override string Recolor(string image, ArgbColor color)
            {
                TintedWith = color;
                return "tinted " + image;
            }

            public override ArgbColor GetAverageColor(ImageRequest request) => GetAverageColor(GetImage(request));

            public override ArgbColor GetAverageColor(string image) => ArgbColor.FromArgb(10, 10, 10);
        }

        // A requested file image is loaded off the caller's thread, tinted white when it may be and comes out dark, cached
        // under its location, and announced by the request's id; then the manager holds it at the size the request fits.
        [Fact]
        public void RequestedImage_IsLoadedTintedCachedAndAnnounced()
        {
            var manager = new TextImageManager();
            var request = new ImageRequest
            {
                Id = Guid.NewGuid(),
                Size = new SizeF(200, 200),
                SizeMode = ZoomMode.Fit,
                Source = new WelreLio._xxx_____xx_x_x_xx__x.ImageSourceInfo
                {
                    Location = "icons/dark.png",
                    Kind = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.ImageSourceKind.____x__xxx_xx___xxx_,
                    AllowTint = true,
                },
            };
            Guid announced = Guid.Empty;
            using var loaded = new ManualResetEventSlim();
            manager.ImageLoaded += (sender, args) => { announced = args.Id; loaded.Set(); };

            Assert.False(manager.IsCached(request));
            manager.RequestImage(request);

            Assert.True(loaded.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(request.Id, announced);
            Assert.True(manager.IsCached(request));
            Assert.Equal("tinted file:icons/dark.png", manager.GetImage(request));
            Assert.Equal(ArgbColor.White, manager.TintedWith);
            Assert.Equal(new SizeF(100, 50), manager.GetImageSize(request));
        }
    }
}
