/*
 * Renders a tag as a drawn label: a shape chosen by the tag's Kind, an optional icon and the tag
 * text, with colours from the theme unless the tag supplies its own. The constructor loads the
 * icon, picks colours and measures the text to fix the size. OnDraw measures the text again to
 * size and fill the shape. On Windows an extra 30-unit left offset and a shared indicator image
 * are added. GetDefaultSize reports the measured size, or a fixed width when a platform flag is
 * set.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    using System;
    using Xwt;
    using Xwt.Drawing;

    public class TagLabelImage : DrawingImage
    {
        /// <summary>
        /// GetDefaultSize uses this width in place of the measured one when the platform flag is
        /// set.
        /// </summary>
        private const int FixedWidth = 300;
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger
                                Log = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("\u000B\u000E\u00086\tãàþ¹ÚÀßØÎ®¸á\u009B¸\u008A\u009E¦\u0091n}h~imFS^%", "¾ÚÃ\u0002è\u0092å"));
        private WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ tag;
        private int leftOffset;
        private Size size;
        private const int Padding = 3;
        private const double Spacing = 3;
        private int iconSize;
        private int textOffset;
        private bool showIndicator;
        private double iconTop;
        protected Color textColor;
        protected Color backgroundColor;
        protected Color underlayColor;
        protected Image icon;
        /// <summary>
        /// The indicator is static, loaded once on the first construction on Windows and shared by
        /// every instance.
        /// </summary>
        protected static Image indicatorImage;

        public TagLabelImage(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ labelTag, bool indicator, int offset, int height, WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx theme)
        {
#pragma warning disable S4487 // Unread "private" fields should be removed
            tag = labelTag;
            showIndicator = indicator;
            if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
            {
                // The extra 30 is added before the offset is stored, so both leftOffset and the
                // measured width include it.
                offset += 30;

                if (indicatorImage == null)
                    indicatorImage = _xx_x_x______x____xx__.LoadImage(DecodeString("ÂõÁéÀØ©©à\u0091¹\u0090\u0081\u0085\u0097p)Gx}DOB\u0016h/#04\u0015\u001A=\u0012\u0010ðÏûÿÂÃÍÙÅê»¼¾", "8¥ï\n£g+8è"), true);
            }
            leftOffset = offset;
            size.Height = height;
            ApplyTheme(theme);
#pragma warning restore S4487 // Unread "private" fields should be removed
            // Icon sizes apply only when the tag has an icon path. With a height of 20, iconSize
            // is 17, textOffset is 20 and iconTop is 1.5. Without a path these stay 0, so the text
            // starts at the padding.
            if (!string.IsNullOrEmpty(labelTag.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_))
            {
#pragma warning disable S4487 // Unread "private" fields should be removed
                iconSize = (int)(size.Height * 0.85);
                textOffset = iconSize + Padding;
                iconTop = (size.Height - iconSize) / 2;

                if (labelTag.__x_xxx_xx_x__x___xx_x_._x_____xxx__xx_xxx___xx_ == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxxxx_x___xxxxx____xxx.Icon)
                {
                    // Loading by name is wrapped in a try. On failure icon stays null, and OnDraw
                    // skips a null icon.
                    try
                    {
                        icon = _x_xx__xx__x_xxx___x_xx_.Images._xxxx_xxx__xxx_xx__x__x_(labelTag.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_, -1, -1);
                    }
                    catch (Exception)
                    {
                        Log.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "") + labelTag.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_));
                    }
                }
                else if (labelTag.__x_xxx_xx_x__x___xx_x_._x_____xxx__xx_xxx___xx_ == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxxxx_x___xxxxx____xxx.Core)
                {
                    // A path with the fixed prefix is read from the assembly that defines the tag
                    // type. Any other path goes through the same loader as the indicator image.
                    if (labelTag.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_.StartsWith(DecodeString("Z}yaXPQQh\u000E;)\u0007G", ""), StringComparison.InvariantCulture))
                        icon = _x_xx__xx__x_xxx___x_xx_.Images._xx__xxx___x______x_xxxx(typeof(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__).Assembly, labelTag.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_);
                    else
                        icon = _xx_x_x______x____xx__.LoadImage(labelTag.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_, true);
                }
            }
            using (var layout = new TextLayout())
            {
                layout.Text = labelTag._xx__xxxxxx__x______xx;
                layout.Font = layout.Font.WithSize(size.Height * 0.8);
                var textSize = layout.GetSize();
                // Measured width = text width + 6 + textOffset + offset. For example, 50 + 6 + 20
                // + 30 = 106. The font is 80% of the height.
                size.Width = textSize.Width + 6 + textOffset + offset;
#pragma warning restore S4487 // Unread "private" fields should be removed
            }
        }

        private void ApplyTheme(WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx theme)
        {
#pragma warning disable S4487 // Unread "private" fields should be removed
            textColor = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(theme._xx___x____xxx_xxx__x._x___x_x_xx___x_x___x.__xx_xx_x__x_xxxx_x__x_x);
            backgroundColor = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(theme._xx___x____xxx_xxx__x._x___x_x_xx___x_x___x._x___x_x_xx__xx__xx_);
            // The underlay uses the theme's selection colour at half opacity. Text and background
            // use the theme's label colours.
            underlayColor = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(theme.Selection._____xxxxxx__x___xx_x__).WithAlpha(50 / 100d);
#pragma warning restore S4487 // Unread "private" fields should be removed
        }

        /// <summary>
        /// This works the same as in CalendarCanvas: the sum of the first four key characters plus
        /// 7·i, modulo 255, is XORed into each character.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char withKey = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (withKey + i * 7) % 255);
            return new string(chars);
        }

        protected override void OnDraw(Context ctx,
                                       Rectangle bounds)
        {
            var rect = bounds;
#pragma warning disable S4487 // Unread "private" fields should be removed
            // Outside Windows the shape is moved down 1 unit and made 1 shorter. Then leftOffset
            // is skipped on the left.
            rect.Y += !WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows ? 1 : 0;
            rect.Height -= !WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows ? 1 : 0;
            rect.X += leftOffset;
            rect.Width -= leftOffset;

            using (var layout = new TextLayout())
            {
                layout.Text = tag._xx__xxxxxx__x______xx;
                layout.Font = layout.Font.WithSize(size.Height * 0.8);
                var textSize = layout.GetSize();
                // The width is worked out again without the offset and shrunk to it only when it
                // fits. Otherwise the shape fills what is left of the bounds.
                var width = textSize.Width + 6 + textOffset;
#pragma warning restore S4487 // Unread "private" fields should be removed
                if (width < rect.Width)
                    rect.Width = width;

#pragma warning disable S4487 // Unread "private" fields should be removed
                if (tag.Kind == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Bubble)
#pragma warning restore S4487 // Unread "private" fields should be removed
                    ctx.RoundRectangle(rect, rect.Height * 0.6);
#pragma warning disable S4487 // Unread "private" fields should be removed
                else if (tag.Kind == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.View)
#pragma warning restore S4487 // Unread "private" fields should be removed
                {
                    // The cut is 30% of the height (6 when the height is 20). It bevels the
                    // top-left and bottom-right corners and leaves the other two square.
                    var cut = rect.Height * 0.3;
                    ctx.MoveTo(rect.Left, rect.Top + cut);
                    ctx.LineTo(rect.Left + cut, rect.Top);
                    ctx.LineTo(rect.Right, rect.Top);
                    ctx.LineTo(rect.Right, rect.Bottom - cut);
                    ctx.LineTo(rect.Right - cut, rect.Bottom);
                    ctx.LineTo(rect.Left, rect.Bottom);
                    ctx.LineTo(rect.Left, rect.Top + cut);
                    ctx.ClosePath();
                }
                else
                    ctx.RoundRectangle(rect, Padding);

#pragma warning disable S4487 // Unread "private" fields should be removed
                // FillPreserve keeps the path, so the half-opacity underlay and the half-opacity
                // background, either the tag's own or the theme's, are layered on the same shape.
                ctx.SetColor(underlayColor);
#pragma warning restore S4487 // Unread "private" fields should be removed
                ctx.FillPreserve();
#pragma warning disable S4487 // Unread "private" fields should be removed
                var background = (tag.__xxxxxx_xx__x___xx_x__.HasValue ? _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(tag.__xxxxxx_xx__x___xx_x__.Value) : backgroundColor).WithAlpha(50 / 100d);
                ctx.SetColor(background);
                ctx.FillPreserve();

                var foreground = (tag._________xxx_x____x_x_.HasValue ? _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(tag._________xxx_x____x_x_.Value) : textColor);
                ctx.SetColor(foreground);

                // The text starts after the padding and any icon space, and is lifted by 5% of the
                // height.
                ctx.DrawTextLayout(layout,
                                   rect.X + Padding + textOffset,
                                   rect.Y - size.Height * 0.05);

                if (icon != null)
                    ctx.DrawImage(icon, rect.X + 3, rect.Y + iconTop, iconSize, iconSize, 1);

                // The indicator is drawn at the context origin, not moved by leftOffset. It is
                // drawn only on Windows, where it is loaded.
                if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows && showIndicator)
                    ctx.DrawImage(indicatorImage, 0, 0, 1);
#pragma warning restore S4487 // Unread "private" fields should be removed
            }
        }

        protected override Size GetDefaultSize()
        {
#pragma warning disable S4487 // Unread "private" fields should be removed
            // When this platform flag is set, the width is fixed at FixedWidth and only the height
            // comes from the measured size.
            if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_._xx_x____xx_xx_xx_x__xx)
                return new Size(FixedWidth, size.Height);

            return size;
#pragma warning restore S4487 // Unread "private" fields should be removed
        }
    }
}
