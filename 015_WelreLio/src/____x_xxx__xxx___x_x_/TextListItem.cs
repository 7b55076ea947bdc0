/*
 * Draws one string as a list entry in the base font at 12 points, five units from the left and
 * centered vertically, and lets callers compare two entries by their text.
 */
using System.Runtime.CompilerServices;
using Xwt;
using Xwt.Drawing;
using WelreLio.____x_xxxxx______x___xx_;
using WelreLio._xx__xx___x___xx___x__x_;
using WelreLio.___xxx_x_x___x_x_____;
using WelreLio.__xxx___x_x_x______;
using WelreLio.__xxxx_x_x_____x___x_x_;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._x__x____xx_xxxxx__xx__x.__xxx_xx_x__x____x;
using WelreLio._xx_x__x__x_x__x_x_xx._x____x_xx_x_x_x____;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._x__x____xx_xxxxx__xx__x.____x_xx__x_;
using WelreLio.__x___x__xxxxx___x__x_.__xxxx___xxx_x;
using WelreLio;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class TextListItem : ListItemBase
    {
        private const double BaseFontSize = 11.0;

        private string _text;

        public TextListItem(string text)
            : base(____x_xxxxx______x___xx._x_xxx_x__x__x__x___x_xx, ___xxx_x_x___x_x_____.__xxxx_x_x_xx_xx_x_xx_x, null, null, null, null, false)
        {
            _text = text;
            __x_xxx_x___xx_x_xx__x_ = text;
            _xx___x_xx_x_x__xx_xxx = ____x_xxxxx______x___xx._xxxxxx__xx___xxx_xxx_;
        }

        /// <summary>
        /// The text is drawn between the `_x___xxxxx_xxxxxx` and `__xxxxxx_xxxxxx__xxx_x` calls, so
        /// it paints over whatever the first one draws. Example: an entry 20 high with text 14 high
        /// gets y = 10 − 7 = 3.
        /// </summary>
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            _x___xxxxx_xxxxxx(ctx);
            TextLayout layout = new TextLayout
            {
                Font = base.Font.WithSize(12.0),
                Text = _text
            };
            Size textSize = layout.GetSize();
            double x = 5.0;
            double y = base.Bounds.Height * 0.5 - textSize.Height * 0.5;
            ctx.SetColor(_x_xx_x___x_xxx__x_xx_x);
            ctx.DrawTextLayout(layout, x, y);
            layout.Dispose();
            __xxxxxx_xxxxxx__xxx_x(ctx);
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison of the stored text; other must not be null.
        /// </summary>
        public bool HasSameText(TextListItem other)
        {
            return _text == other._text;
        }
    }
}
