using Xunit;
using Xwt.Drawing;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the spinner subscribes to the app's animation clock
    public class UiChunkD10SpinnerTests
    {
        // The spinner of _xxxxx_xx____x___x_____ takes white spokes while the host is in dark mode, black ones otherwise.
        [Fact]
        public void Spinner_TakesWhiteSpokesOnlyInDarkMode()
        {
            bool dark = PlatformServices.UiPlatform.IsDarkTheme;
            try
            {
                PlatformServices.UiPlatform.IsDarkTheme = false;
                using (var light = new WelreLio._xxxxx_xx____x___x_____._xxxxx_xxxxxxxxx_x_x_xx())
                    Assert.Equal(Colors.Black, light.__xx___xxxx_xxx__xx_x__x);

                PlatformServices.UiPlatform.IsDarkTheme = true;
                using (var onDark = new WelreLio._xxxxx_xx____x___x_____._xxxxx_xxxxxxxxx_x_x_xx())
                    Assert.Equal(Colors.White, onDark.__xx___xxxx_xxx__xx_x__x);
            }
            finally
            {
                PlatformServices.UiPlatform.IsDarkTheme = dark;
            }
        }
    }
}
