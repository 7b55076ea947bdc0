/*
 * Draws a labelled chip as an Xwt drawing image. The constructor loads an optional icon, resolves
 * the theme colours and measures the text to fix a default size. OnDraw measures the text again
 * and, inside the given bounds, draws a Kind-dependent outline, two translucent fills, the text
 * and the icon. When UI testing is enabled, every instance moves its content right by 30, and the
 * shared static check image is loaded once and drawn at the origin for checked chips.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class ChipLabelImage : DrawingImage
    {
        private static readonly _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger log = _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Unscramble("/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å¿\u009Co}[~rQLZM\t*/29", ""));
        private _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ item;
        private int leftOffset;
        private Size size;
        protected Image icon;
        private const int IconSpacing = 3;
        private const double CornerRadius = 3d;
        private int iconSize;
        private int iconSpace;
        private bool isChecked;
        private double iconTop;
        protected Color textColor;
        protected Color fillColor;
        protected Color backgroundColor;
        protected static Image checkImage;

        /// <summary>
        /// The height is fixed by the caller; the width is derived here from the text, the icon
        /// space and leftOffset, so GetDefaultSize can return it unchanged.
        /// </summary>
        public ChipLabelImage(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ item, bool isChecked, int leftOffset, int height, _xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx theme)
        {
            this.item = item;
            this.isChecked = isChecked;
            if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
            {
                // The parameter is bumped before being stored, so both the measured width and the
                // drawing offset include the extra 30.
                leftOffset += 30;
                // checkImage is static, so only the first instance constructed with testing
                // enabled performs the load.
                if (object.
ReferenceEquals(
checkImage,
null
))
                {
                    checkImage = _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(Unscramble("", "q«¶ñý\u0002ð<Ò"), true);
                }
            }
            this.leftOffset = leftOffset;
            size.Height = (double)height;
            ApplyTheme(theme);
            // An empty or null icon string leaves iconSize, iconSpace and iconTop at zero, so the
            // text starts 3 from the chip's left edge.
            if (!
string.
IsNullOrEmpty(item.___x__x__x__xxxx_xxx__x_._x__x_xx__x_x_xx_x__xx_))
            {
                // Example with height 20: iconSize = (int)17.0 = 17, iconSpace = 20 and iconTop =
                // 1.5, so the icon is vertically centred.
                iconSize = (int)(size.Height * 0.85);
                iconSpace = iconSize + 3;
                iconTop = (size.Height - iconSize) / 2d;
                if (item.___x__x__x__xxxx_xxx__x_._x___xx______xxx__xx_ == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x__xx_xxxx_x___x__x__x.Url)
                {
                    try
                    {
                        icon = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xxx_xxxxxxxx_____xx_xx_(item.___x__x__x__xxxx_xxx__x_._x__x_xx__x_x_xx_x__xx_, -1, -1);
                    }
                    catch (Exception)
                    {
                        // A failed load is logged with the offending value and leaves icon null,
                        // so OnDraw simply skips the icon instead of the constructor throwing.
                        log.__xxx__xxxxxxx_x___x____(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Unscramble("\u0015;\u0008\u0004\n\u0012]ðä²õÏÆÊ\u0095Õ®«¶½åÆ", "¨ºÄ+Í\u001DI") + item.___x__x__x__xxxx_xxx__x_._x__x_xx__x_x_xx_x__xx_, Array.Empty<object>()), 55);
                    }
                }
                else if (item.___x__x__x__xxxx_xxx__x_._x___xx______xxx__xx_ == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x__xx_xxxx_x___x__x__x.Resource)
                {
                    // The prefix test is ordinal-like invariant culture; only matching values are
                    // resolved against the assembly that defines the item's type.
                    if (item.___x__x__x__xxxx_xxx__x_._x__x_xx__x_x_xx_x__xx_.
StartsWith(Unscramble("8\u001B\u001FÃúîÿó\u008AèÝË¥é", "Ï¤\u009FXå\u000C"), 
StringComparison.
InvariantCulture))
                {
                    icon = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(typeof(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_).Assembly, item.___x__x__x__xxxx_xxx__x_._x__x_xx__x_x_xx_x__xx_);
                }
                else
                {
                    icon = _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(item.___x__x__x__xxxx_xxx__x_._x__x_xx__x_x_xx_x__xx_, true);
                }
                }
            }
            using (TextLayout layout = new TextLayout())
            {
                layout.Text = item._xxx___x_x___x__x_xxxx_x;
// The font size is 80% of the chip height, for example 16 for height 20, and OnDraw must use the
// same factor so both measurements agree.
layout.Font = layout.
Font
.WithSize(size.Height * 0.8);
                Size textSize =
layout.GetSize();
                // Example: text width 50, iconSpace 20 and leftOffset 0 give width 76, which is 3
                // padding on each side plus the icon and the text.
                size.Width = textSize.Width + 6d + (double)iconSpace + leftOffset;
            }
        }

        private void ApplyTheme(_xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx theme)
        {
            textColor = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(theme.__x___x_x_x_x____x__xxxx._x_x_xxx_x_xx_x_xxxxx_x_._xxxxxxxx_____x__xxxx_x);
            fillColor = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(theme.__x___x_x_x_x____x__xxxx._x_x_xxx_x_xx_x_xxxxx_x_.__xx__xx___xx__xxx_xx_x_);
            // The background colour is made half transparent so that the fill drawn over it blends
            // with it.
            backgroundColor = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(theme._x_x__xxxx___x_____xxx_x._____xxxx_x_____________).WithAlpha(0.5);
        }

        protected override void OnDraw(Context ctx, Rectangle bounds)
        {
            Rectangle rect = bounds;
            // Outside UI testing, the chip is inset by one unit at the top.
            rect.Y += !global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? 1 : 0;
            rect.Height -= !global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? 1 : 0;
            rect.X += leftOffset;
            rect.Width -= leftOffset;
            using (TextLayout layout = new TextLayout())
            {
                layout.Text = item._xxx___x_x___x__x_xxxx_x;
layout.Font = layout.
Font
.WithSize(size.Height * 0.8);
                Size textSize =
layout.GetSize();
                // This is the natural chip width without leftOffset; it is used only when it is
                // narrower than the space left in the bounds, so the chip never draws past the
                // right edge.
                double width = textSize.Width + 6d + (double)iconSpace;
                if (width < rect.Width)
                {
                    rect.Width = width;
                }
                Color fill;
                Color textFill;
                if (item.Kind == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Message)
                {
                    // Message chips get a pill shape because the radius is 60% of the height,
                    // which is more than half of it.
                    ctx.RoundRectangle(rect, rect.Height * 0.6);
                }
                else if (item.Kind == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Error)
                {
                    // Error chips cut the top-left and bottom-right corners diagonally by 30% of
                    // the height and keep the other two corners square.
                    double corner = rect.Height * 0.3;
                    ctx.MoveTo(rect.Left, rect.Top + corner);
                    ctx.LineTo(rect.Left + corner, rect.Top);
                    ctx.LineTo(rect.Right, rect.Top);
                    ctx.LineTo(rect.Right, rect.Bottom - corner);
                    ctx.LineTo(rect.Right - corner, rect.Bottom);
                    ctx.LineTo(rect.Left, rect.Bottom);
                    ctx.LineTo(rect.Left, rect.Top + corner);
                    ctx.ClosePath();
                }
                else
                {
                    ctx.RoundRectangle(rect, 3d);
                }
                // FillPreserve keeps the path after filling, so the same outline is filled twice:
                // first with the background, then with the item's own fill colour when it has one
                // or the theme fill otherwise, both at alpha 0.5.
                ctx.SetColor(backgroundColor);
                ctx.FillPreserve();
                fill = (item._xxxxxx_x___x_xx___xxxx.HasValue ? _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(item._xxxxxx_x___x_xx___xxxx.Value) : fillColor).WithAlpha(0.5);
                ctx.SetColor(fill);
                ctx.FillPreserve();
                textFill = (item._xx__xxx_x_x_____xx_____.HasValue ? _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(item._xx__xxx_x_x_____xx_____.Value) : textColor);
                ctx.SetColor(textFill);
                // The text is lifted by 5% of the height to compensate for the layout's own top
                // spacing, and it starts after the 3 padding plus the icon space.
                ctx.DrawTextLayout(layout, rect.X + 3d + (double)iconSpace, rect.Y - size.Height * 0.05);
                if (icon != null)
                {
                    ctx.DrawImage(icon, rect.X + 3d, rect.Y + iconTop, (double)iconSize, (double)iconSize, 1d);
                }
                if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled && isChecked)
                {
                    // This draws at the image's origin rather than at rect, so it lands in the
                    // 30-wide area freed by the constructor's offset.
                    ctx.DrawImage(checkImage, 0d, 0d, 1d);
                }
            }
        }

        protected override Size GetDefaultSize()
        {
            return size;
        }

        /// <summary>
        /// XOR with the same per-position key is its own inverse, so the same routine both
        /// scrambles and restores a string.
        /// </summary>
        private static string Unscramble(string value, string keyText)
        {
            // The key is the sum of the first four characters of keyText, truncated to a char.
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each char is XORed with (key + 7i) mod 255; for
                // example, key 400 gives 145 at i = 0 and 152 at i = 1.
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
