using Xunit;
using Xwt.Drawing;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the spinner subscribes to the app's animation clock
    public class UiChunkD10SpinnerTests
    {
        // The busy spinner (Widgets/BusySpinner, the one the login progress control of _xxxxx_xx____x___x_____ shows) takes white spokes while the host is in dark mode, black ones otherwise.
        [Fact]
        public void Spinner_TakesWhiteSpokesOnlyInDarkMode()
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
