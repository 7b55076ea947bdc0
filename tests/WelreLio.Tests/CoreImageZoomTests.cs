using CoreFx.System.Drawing;
using WelreLio.Core.Maths;
using WelreLio.Data.Definitions;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreImageZoomTests
    {
        // An image larger than its frame is zoomed keeping its ratio: Fit keeps it inside the frame, Fill covers the
        // frame; a smaller one stays as it is unless the zoom is forced. The zoomed image is placed by its alignment,
        // and an image over the area limit is shrunk to that area keeping its ratio.
        [Fact]
        public void Image_IsZoomedIntoItsFrame_AndPlacedByItsAlignment()
        {
            var frame = new SizeF(100, 100);
            Assert.Equal(new SizeF(100, 50), SizeMath.ZoomSize(new SizeF(400, 200), frame, ZoomMode.Fit));
            Assert.Equal(new SizeF(200, 100), SizeMath.ZoomSize(new SizeF(400, 200), frame, ZoomMode.Fill));
            Assert.Equal(new SizeF(50, 20), SizeMath.ZoomSize(new SizeF(50, 20), frame, ZoomMode.Fit));
            Assert.Equal(new SizeF(100, 40), SizeMath.ZoomSize(new SizeF(50, 20), frame, ZoomMode.Fit, true));

            var bounds = new RectangleF(10, 20, 100, 100);
            RectangleF bottomRight = SizeMath.ZoomRectangle(bounds, new SizeF(400, 200), ZoomMode.Fit, false, Alignment.BottomRight);
            Assert.Equal(new RectangleF(10, 70, 100, 50), bottomRight);
            RectangleF centered = SizeMath.ZoomRectangle(bounds, new SizeF(20, 40), ZoomMode.Fit, false, Alignment.MiddleCenter);
            Assert.Equal(new RectangleF(50, 50, 20, 40), centered);

            Assert.Equal(new SizeF(200, 50), SizeMath.LimitArea(new SizeF(400, 100), 10000));
        }
    }
}
