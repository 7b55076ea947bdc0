/*
 * Shows a borderless button whose whole look comes from a RoundedTextButtonImage. That image reads
 * FillColor, BorderColor and TextColor at draw time. The border colour is the fill blended halfway
 * toward the text colour.
 */
using Xwt;
using WelreLio._x__x_xxxxx__xxx_xx;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class RoundedTextButton : _x_x___x__xx___xx___x__x
    {
        private RoundedTextButtonImage buttonImage;

        public RoundedTextButton(
            string text,
            Xwt.Drawing.Color textColor,
            Xwt.Drawing.Color fillColor)
        {
            Style = Xwt.ButtonStyle.AlwaysBorderless;
            // The image keeps a reference to this button so it can read the colours and the
            // button's size when drawing.
            buttonImage = new (text, this);
            Image = buttonImage;
            TextColor = textColor;
            FillColor = fillColor;
            BorderColor = fillColor.BlendWith(textColor, 0.5);
        }

        public Color FillColor { get; private set; }
        public Color BorderColor { get; private set; }
    }
}
