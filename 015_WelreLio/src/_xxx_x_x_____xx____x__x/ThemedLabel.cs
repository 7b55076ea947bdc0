/*
 * A Label that takes its text colour from the shared UI colour set in both of its constructors.
 */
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
            TextColor = global::Styling.UiColors.Text;
        }
    }
}
