using Xunit;
using Xwt.Drawing;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the spinner ticks on the Xwt stand-in's application loop
    public class UiChunkCD4bSpinnerTests
    {
        // The busy spinner of chunk C draws its arms white on a dark theme and black on a light one (it asks the app).
        [Fact]
        public void BusySpinner_TakesWhiteArmsOnlyOnADarkTheme()
        {
            bool dark = App.ForceDarkTheme;
            try
            {
                App.ForceDarkTheme = false;
                using (var light = new WelreLio.___x____x_x__x_x_x__xxx_.BusySpinner())
                    Assert.Equal(Colors.Black, light.SpinnerColor);

                App.ForceDarkTheme = true;
                using (var onDark = new WelreLio.___x____x_x__x_x_x__xxx_.BusySpinner())
                    Assert.Equal(Colors.White, onDark.SpinnerColor);
            }
            finally
            {
                App.ForceDarkTheme = dark;
            }
        }
    }
}
