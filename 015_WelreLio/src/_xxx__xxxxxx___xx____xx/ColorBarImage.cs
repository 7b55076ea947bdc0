/*
 * Draws an icon centred in the given bounds, with a filled colour bar over the lower quarter. The
 * constructor looks up the icon, the bar colour and an optional contrasting border colour once,
 * and every OnDraw reuses them. The border is stroked only when a contrasting colour was returned.
 */
using Xwt;
using WelreLio._x__x_xxxxx__xxx_xx;
using Xwt.Drawing;
using WelreLio._x__xx__xxxx_xx_xx_xx_;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    internal class ColorBarImage : Xwt.Drawing.DrawingImage
    {
        private Image icon;

        private Xwt.Drawing.Color barColor;
        private Xwt.Drawing.Color? barBorderColor;

        public ColorBarImage(string iconName, WelreLio.Graphics.ArgbColor color)
        {
            icon = WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetImage(iconName, true);
            barColor = WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.AsColor(color);
            barBorderColor = WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetContrastingColor(barColor);
        }

        protected override void OnDraw(Context ctx, Rectangle bounds)
        {
            base.OnDraw(ctx, bounds);

            var width = icon.Width;
            var height = icon.Height;

            // Centres the icon, and the int casts truncate the offsets: with bounds X=0, Width=40
            // and an icon 16 wide, x = 0 + 20 - 8 = 12.
            ctx.DrawImage(icon, (int)(bounds.X + bounds.Width / 2 - width / 2), (int)(bounds.Y + bounds.Height / 2 - height / 2), width, height, ctx.GlobalAlpha);

            ctx.SetColor(barColor);

            // The bar starts 10% in from the left, is 80% wide and covers the bottom 25%: bounds
            // (0,0,100,40) give a bar at x=10, y=30, 80 by 10.
            var bar = new Rectangle((int)(bounds.X + bounds.Width * 0.1), (int)(bounds.Y + bounds.Height * 0.75), (int)(bounds.Width * 0.8), (int)(bounds.Height * 0.25));
            ctx.Rectangle(bar);
            ctx.Fill();

            if (barBorderColor.HasValue)
            {

                // The fill consumed the path, so the rectangle is added again before stroking the
                // outline.
                ctx.Rectangle(bar);
                ctx.SetColor(barBorderColor.Value);
                ctx.SetLineWidth(1);
                ctx.Stroke();
            }
        }
    }
}
