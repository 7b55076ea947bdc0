/*
 * Implements a button that draws an optional icon and then a line of 13-point text, both centered
 * vertically. Setting Text stores the value and queues a redraw. The constructor assigns an icon
 * only for two of the kinds; for all other kinds, OnDraw draws the text alone, starting 2 pixels
 * from the left edge.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class IconTextButton : __x_x_xx__x_____xxxxx_x
    {
        private const double FontSize = 13;

        string text;
        public string Text 
        { 
            get { return text; } 
            set
            {
                text = value;
                QueueDraw();
            }
        }

        public IconTextButton(
            string labelText,
            __xx_x___x__x__x_xx_x kind) : 
            base(__xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x, kind, null, null, null, false)
        {          

            Text = labelText;
            // The icon stays null for every other kind, so those buttons draw text only.
            if (kind == __xx_x___x__x__x_xx_x.___xx_x__x_______xxx____ || kind == __xx_x___x__x__x_xx_x._xx_x__x__x______x__x_)
                icon = __x_x_xx__x_____xxxxx_x.__xx_xx_x_xx___x__x__x_x;
        }

        Image icon;

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            _x_x__xx_____xxx_x___x(ctx);

            var textLayout = new TextLayout();
            textLayout.Font = textLayout.Font.WithSize(FontSize);
            textLayout.Text = Text;

            var sizeText = textLayout.GetSize();

            // With a 16-pixel icon, the icon is drawn at x=2 and the text starts at 2+16+2=20.
            double x = 2;
            if (icon != null)
            {
                x += icon.Width + 2;
                ctx.DrawImage(icon, 2,
                    (Bounds.Height - icon.Height) / 2, 1);
            }

            // Example: with a 24-pixel bounds height and 16-pixel text, the text is drawn at y=4.
            double y = Bounds.Height * 0.5 - sizeText.Height * 0.5;

            ctx.SetColor(_xx____x__x_x_x_xx_x_x__);
            ctx.DrawTextLayout(textLayout, x, y);

            // A new layout is created on each draw and disposed here once its text has been drawn.
            textLayout.Dispose();

            __x__xxxxx_xxxx__xxxx_x_(ctx);
        }
    }
}
