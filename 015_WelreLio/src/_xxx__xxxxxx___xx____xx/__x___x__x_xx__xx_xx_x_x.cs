/*
 * Draws a one-line label widget: text at a fixed 13-point size, vertically centred, with an icon
 * on its left for two of the styles. The constructor picks the style and optional icon, and the
 * property setter stores the text and requests a repaint. OnDraw lays the text out fresh on every
 * paint.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio;

using static WelreLio._x_xxx__xx_xxx___.___x___xx_xx___x______x;
using static WelreLio._x_x__xx___xx_xx__xxx_._xxxxx_xxxxx_x_x_xxxxx.___x__xx__xxx_x____x_xx_;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using static WelreLio._xxxx__xxx_x___x__xx_xx.__x__xxxxxxx_x_x_;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class __x___x__x_xx__xx_xx_x_x : __xx__xxxxxx_x_xx_xxx_x
    {
        private string text;
        private const double FontSize = 13;
        private Image icon;

        public string _xxxx_x_______xxx__x____
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                // OnDraw reads the text on each paint, so queuing a redraw is what makes a new
                // value show.
                base.QueueDraw();
            }
        }

        public __x___x__x_xx__xx_xx_x_x(string label, __x_xxx__xxxxx_x_x_x__x style): base(_xxx____x_x__xxx__x__xx_.__x_xxx_xx___xx_xxx_x__x, style)
        {
            _xxxx_x_______xxx__x____ = label;

            // Other styles leave icon null, so the text starts at x = 2.
            if (style == __x_xxx__xxxxx_x_x_x__x._x_xxxxx__x_____x_xx__x_ || style == __x_xxx__xxxxx_x_x_x__x._xxxx___xx__x___x_xx_x_x)
            {
                icon = ___x__xxx_xx__x___x_x;
            }
        }

        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            _____xxx_xx_xxxx_xx_x_(context);

            var layout = new TextLayout();

            layout.Font = layout.Font.WithSize(FontSize);
            layout.Text = _xxxx_x_______xxx__x____;

            var size = layout.GetSize();

            var x = 2d;
            if (icon != null )
            {
                // With a 16-pixel-wide icon the text starts at 2 + 16 + 2 = 20.
                x += icon.Width + 2;
                context.DrawImage(icon, 2, (Bounds.Height - icon.Height) / 2, 1);
            }
            // For a height of 30 and a text height of 16, y = 15 − 8 = 7.
            var y = Bounds.Height * 0.5 - size.Height * 0.5;

            context.SetColor(__xxx___x_xxx_xxxx_xxxx);
            context.DrawTextLayout(layout, x, y);

            // A new layout is built on every paint, so each one is released here.
            layout.Dispose();

            ____x_x_xxx_____x_x_xxx_(context);
        }
    }
}
