/*
 * Draws a fixed-size square image that shows a text string, such as the initials from
 * GetInitialsAvatar, in white on a gray rounded shape.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    internal class InitialsImage : DrawingImage
    {
        private string _text;
        private Size _size;

        public InitialsImage(string text, int size)
        {
            _text = text;
            _size = new Size(size, size);
        }

        protected override void OnDraw(Context ctx, Rectangle bounds)
        {
            base.OnDraw(ctx, bounds);
            ctx.SetColor(Colors.Gray);
            Rectangle rect = new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height);
            // The bounds are truncated to whole numbers, and the corner radius equals the full
            // height.
            ctx.RoundRectangle(rect, rect.Height);
            ctx.Fill();
            ctx.SetColor(Colors.White);
            // Passes the text together with half the rectangle height, e.g. 20 for a 40-unit
            // bound.
            _xxxxxxxxxxx_xx_x___xx_x.__xxx_xxx__xxx__x__xxxx(ctx, null, rect, _text, rect.Height * 0.5);
        }

        protected override Size GetDefaultSize()
        {
            // Reports the square size given to the constructor.
            return _size;
        }
    }
}
