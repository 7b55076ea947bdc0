using Xunit;
using Xwt.Drawing;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the spinner ticks on the Xwt stand-in's application loop
    public class UiBusySpinnerTests
    {
        // The busy spinner draws its arms white on a dark theme and black on a light one (it asks the host platform).
        [Fact]
        public void BusySpinner_TakesWhiteArmsOnlyOnADarkTheme()
        {
            bool dark = PlatformServices.UiPlatform.IsDarkTheme;
            try
            {
                PlatformServices.UiPlatform.IsDarkTheme = false;
                using (var light = new WelreLio.Widgets.BusySpinner())
                    Assert.Equal(Colors.Black, light.SpokeColor);

                PlatformServices.UiPlatform.IsDarkTheme = true;
                using (var onDark = new WelreLio.Widgets.BusySpinner())
                    Assert.Equal(Colors.White, onDark.SpokeColor);
            }
            finally
            {
                PlatformServices.UiPlatform.IsDarkTheme = dark;
            }
        }
    }
}
