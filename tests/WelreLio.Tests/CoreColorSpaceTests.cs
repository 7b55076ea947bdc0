using WelreLio.Graphics;
using WelreLio.Maths;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreColorSpaceTests
    {
        // ColorSpace.FromHsl: a hue on the circle gives its channel, zero saturation gives a grey
        // whose channels all equal the lightness.
        [Fact]
        public void FromHsl_GivesTheHueAndGreyForZeroSaturation()
        {
            ArgbColor red = ColorSpace.FromHsl(0.0, 1.0, 0.5);
            ArgbColor green = ColorSpace.FromHsl(1.0 / 3.0, 1.0, 0.5);
            ArgbColor grey = ColorSpace.FromHsl(0.7, 0.0, 0.5);

            Assert.Equal((255, 0, 0), (red.R, red.G, red.B));
            Assert.Equal((0, 255, 0), (green.R, green.G, green.B));
            Assert.Equal((128, 128, 128), (grey.R, grey.G, grey.B));
        }

        // ColorSpace.RgbToLabD50: white has the full lightness of 100.
        [Fact]
        public void RgbToLabD50_GivesWhiteTheLightness100()
        {
            ColorSpace.RgbToLabD50(255, 255, 255, out double l, out _, out _);

            Assert.Equal(100.0, l, 3);
        }
    }
}
