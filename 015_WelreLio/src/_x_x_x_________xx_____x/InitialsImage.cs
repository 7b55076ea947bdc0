/*
 * Draws a square image whose size comes from the constructor. The drawing is a gray rounded
 * rectangle over the drawing bounds, with a corner radius equal to its height. It then hands the
 * context, those bounds, the stored text and half the bounds' height to
 * _xx_x_xxx___xx____xx.__x__x__xxx___xx_x___, with white as the current color.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x_x_________xx_____x
{
    internal class InitialsImage : DrawingImage
    {
        private Size size;
        string text;

        public InitialsImage(string initials,
            int imageSize)
        {
            text = initials;
            size =
                new Size(imageSize, imageSize);
        }

        protected override void OnDraw(Context context, Rectangle bounds)
        {
            base.OnDraw(context, bounds);

            context.SetColor(Colors.Gray);
            // The bounds are truncated to whole units before drawing, so a width of 10.7 becomes
            // 10.
            int x = (int)bounds.X;
            int y = (int)bounds.Y;
            int width = (int)bounds.Width;
            int height = (int)bounds.Height;
            Rectangle rectangle =
                new Rectangle(x, y, width,
                    height); // = x, y, width, height
            context.RoundRectangle(
                rectangle, rectangle.Height);
            context.Fill();
            // White is set after Fill, so it applies only to the text drawing call that follows.
            context.SetColor(Colors.White);

            //font
            _xx_x_xxx___xx____xx.__x__x__xxx___xx_x___(
                context, null, 
                rectangle,
                text,
                rectangle.Height * 0.5);
        }

        /// <summary>
        /// The default size is the square Size built in the constructor, so width and height always
        /// match.
        /// </summary>
        protected override Size GetDefaultSize()
        {
            return size;
        }
    }
}
