/*
 * Label whose text colour is set to the theme foreground by both constructors, after any initial
 * text is set.
 */
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class ThemedLabel : Label
    {
        public ThemedLabel()
        {
            ApplyStyle();
        }

        public ThemedLabel(string text)
        {
            this.Text = text;

            ApplyStyle();
        }

        private void ApplyStyle()
        {
            this.TextColor = global::WelreLio.ThemeColors.Foreground;
        }
    }
}
