// Gap: the text-drawing helper InitialsImage.cs calls (its twin _x_x_x_________xx_____x/InitialsImage.cs calls one
// standing nowhere either); declared nowhere, written from that caller with only the member it calls.
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    internal static class _xxxxxxxxxxx_xx_x___xx_x
    {
        /// <summary>Draws the text centred in the rectangle, in the font given (the layout's default font when null) at the size given.</summary>
        public static void __xxx_xxx__xxx__x__xxxx(Context ctx, global::Xwt.Drawing.Font font, Rectangle rect, string text, double fontSize)
        {
            using var layout = new TextLayout { Text = text };
            layout.Font = (font ?? layout.Font).WithSize(fontSize);
            Size size = layout.GetSize();
            ctx.DrawTextLayout(layout, rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2);
        }
    }
}
