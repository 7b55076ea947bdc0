/*
 * Draws a colour swatch followed by a text label as an Xwt drawing image. The constructor measures
 * the text to fix the default size. OnDraw paints a 20-wide outlined rounded square in the given
 * colour and then the text in the foreground theme colour. UI testing shifts the content right by
 * 30 and draws a shared, lazily loaded check image for checked entries.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class SwatchLabelImage : DrawingImage
    {
        private static readonly _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger log = _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Unscramble("", "\u0012\u0088S\u00ADKm¥"));
        private int leftOffset;
        private Size size;
        private const int SwatchSpace = 25;
        private const int SwatchMargin = 5;
        private const int TextPadding = 3;
        private bool isChecked;
        private string text;
        private Color color;
        protected static Image checkImage;

        public SwatchLabelImage(string text, Color color, bool isChecked, int leftOffset, int height)
        {
            this.text = text;
            this.color = color;
            this.isChecked = isChecked;
            if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
            {
                // The offset is increased before it is stored, so both the size and the drawing
                // position include the extra 30.
                leftOffset += 30;
                if (object.
ReferenceEquals(
checkImage,
null
))
                {
                    checkImage = _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(Unscramble("", "\u008DÎQ¸\u000FSãÈGàô"), true);
                }
            }
            this.leftOffset = leftOffset;
            size.Height = (double)height;
            using (TextLayout layout = new TextLayout())
            {
                layout.Text = text;
                layout.Font = layout.Font.WithSize(size.Height * 0.8);
                Size textSize = layout.GetSize();
                // Example: text width 40 and leftOffset 0 give width 71, made of 25 for the swatch
                // area, the text and 6 padding; the font is 80% of the height.
                size.Width = 25d + textSize.Width + 6d + (double)leftOffset;
            }
        }

        protected override void OnDraw(Context ctx, Rectangle bounds)
        {
            Rectangle rect = bounds;
            // Outside UI testing, the swatch is inset by one unit at the top, as in the chip
            // image.
            rect.Y += !global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? 1 : 0;
            rect.Height -= !global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? 1 : 0;
            rect.X += (double)leftOffset;
            // The swatch is always 20 wide and keeps the full bounds height, leaving 5 before the
            // text area that starts at 25.
            rect.Width = 20d;
            ctx.SetColor(color);
            ctx.RoundRectangle(rect, 2d);
            // FillPreserve keeps the rounded path, so the thin 0.5 outline strokes exactly the
            // filled shape.
            ctx.FillPreserve();
            ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_._____xx____xx__xx_x_xxxx);
            ctx.SetLineWidth(0.5);
            ctx.Stroke();
            using (TextLayout layout = new TextLayout())
            {
                layout.Text = text;
                layout.Font = layout.Font.WithSize(size.Height * 0.8);
                ctx.SetColor(global::WelreLio.ThemeColors.Foreground);
                // The text starts 3 plus 25 from the swatch's left edge and is lifted by 5% of the
                // height, matching the chip's vertical text placement.
                ctx.DrawTextLayout(layout, rect.X + 3d + 25d, rect.Y - size.Height * 0.05);
                if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled && isChecked)
                {
                    // This is drawn at the image origin, inside the 30-wide area freed by the
                    // constructor's offset.
                    ctx.DrawImage(checkImage, 0d, 0d, 1d);
                }
            }
        }

        protected override Size GetDefaultSize()
        {
            return size;
        }

        /// <summary>
        /// The same XOR routine as in the chip image: it sums the first four key characters into a
        /// char and XORs each character with (key + 7i) mod 255.
        /// </summary>
        private static string Unscramble(string value, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = value.
ToCharArray
();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
