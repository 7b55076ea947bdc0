using Ixlerio._xx_xxx__x_x____x__xx_xx;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioImageCacheTests
    {
        // The note's image cache hands back one image per file (keyed by folder and path) and marks it
        // in use; the options after '#' are not part of the image's path.
        [Fact]
        public void ImageCache_GivesOneImagePerFileAndFolder()
        {
            var first = FileCacheHelper.Instance.GetFile("pics/cache-test.png#x=1", "/notes/a");
            var again = FileCacheHelper.Instance.GetFile("pics/cache-test.png#x=1", "/notes/a");
            var otherFolder = FileCacheHelper.Instance.GetFile("pics/cache-test.png#x=1", "/notes/b");

            Assert.Same(first, again);
            Assert.NotSame(first, otherFolder);
            Assert.True(first.IsLocked);
            Assert.Equal("pics/cache-test.png", first.SourcePath);
            Assert.Null(FileCacheHelper.Instance.GetFile(null, "/notes/a"));
        }
    }
}
