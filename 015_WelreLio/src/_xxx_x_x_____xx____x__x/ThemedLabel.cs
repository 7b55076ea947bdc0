using System;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class ThemedLabel : Label
    {
        public ThemedLabel()
        {
            ApplyStyle();
        }

        public ThemedLabel(String text)
        {
            Text = text;
            ApplyStyle();
        }

        void ApplyStyle()
        {
            TextColor = _x_xx____xxxxxxxx_xx__._xx_xx_x_xxxxxx_xxxxx_xx;
        }
    }
}
