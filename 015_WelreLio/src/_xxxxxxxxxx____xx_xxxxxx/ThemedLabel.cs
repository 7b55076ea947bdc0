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
            this.TextColor = _xx_xxxx__x_____xx_x__x._xxx_x_____x_xxxx_xx_;
        }
    }
}
