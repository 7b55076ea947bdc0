using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    public class UiAppColorsDarkThemeTests
    {
        // The dark theme inverts each theme-dependent light colour and pulls it toward the 0.9 grey by 85%
        // (white: 0, then 0.9 + (0 - 0.9) x 0.85 = 0.135); colours it doesn't list, such as errors, keep their value.
        [Fact]
        public void ApplyDarkTheme_InvertsAndBlendsThemeColours_KeepsTheOthers()
        {
            var error = AppColors.ErrorColor;

            AppColors.ApplyDarkTheme();

            Assert.Equal(0.135, AppColors.CardBackgroundColor.Red, 3);
            Assert.Equal(0.135, AppColors.CardBackgroundColor.Blue, 3);
            Assert.Equal(error, AppColors.ErrorColor);
        }
    }
}
