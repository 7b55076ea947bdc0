using CoreFx.System.Drawing;
using WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x;
using WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___;
using WelreLio.Core.Maths;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreImageCacheTests
    {
        // An image cached under a Windows path is found by a request naming the same file with forward slashes, at the
        // size the request's bounds fit it to; a request whose bounds need a smaller size than any cached finds nothing.
        [Fact]
        public void CachedImage_IsFoundByPathAtTheFittedSizeOnly()
        {
            var cache = new ImageCache<string>();
            cache.Add(@"brains\b1\picture.png", new CachedImage<string>("picture", new SizeF(100, 50), new SizeF(100, 50), 32));

            var request = new ImageRequest
            {
                Source = new WelreLio._xxx_____xx_x_x_xx__x.ImageSourceInfo { Location = "brains/b1/picture.png" },
                Size = new SizeF(200, 200),
                SizeMode = ZoomMode.Fit,
            };
            Assert.True(request.IsValid);
            Assert.True(cache.Contains(request));
            Assert.Equal("picture", cache.Get(request));

            request.Size = new SizeF(50, 50);
            Assert.False(cache.Contains(request));
            Assert.Null(cache.Get(request));
        }
    }
}
