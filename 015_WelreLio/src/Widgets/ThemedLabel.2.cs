/*
 * Gives a label the theme foreground colour from either constructor, after any text is set.
 */
using Xwt;
using WelreLio;

namespace WelreLio.Widgets
{
    // Label with theme colors
    public class ThemedLabel : Label
    {
        public ThemedLabel()
        {
            ApplyTheme();
        }

        public ThemedLabel(string text)
        {
            Text = text;
            ApplyTheme();
        }

        private void ApplyTheme()
        {
            TextColor = ThemeColors.Foreground;
        }
    }
}
