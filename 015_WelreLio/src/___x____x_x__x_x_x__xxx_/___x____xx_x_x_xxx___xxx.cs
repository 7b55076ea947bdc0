/*
 * Draws one line of text, left-aligned with 5 units of padding and vertically centred, between two
 * inherited drawing calls that wrap it. Instances compare equal by their text alone.
 */
using Xwt.Drawing;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class ___x____xx_x_x_xxx___xxx : __x_x_xx__x_____xxxxx_x
    {
        private const double DefaultTextSize = 11d;

        private string _text;

        public ___x____xx_x_x_xxx___xxx(string text)
            : base(__xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x, __xx_x___x__x__x_xx_x._____xxxxx__xxxxxx_xxx_, null, null, null, false)
        {
            _text = text;
            _xx__x_x_x__xxx_x_x__x__ = text;
            _x_____xx_x_xxx___xx__x_ = __xx_xxx__x_xx__x__xxx._x______x_x_xx__xxx_xx_;
        }

        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            _x_x__xx_____xxx_x___x(context);
            // The text is laid out at size 12, derived from the inherited font.
            TextLayout layout = new TextLayout
            {
                Font = base.Font.WithSize(12d),
                Text = _text
            };
            Size size = layout.GetSize();
            double x = 5.0;
            // Vertical centring, e.g. bounds 30 high and text 14 high give y = 15 - 7 = 8.
            double y = base.Bounds.Height * 0.5 - size.Height * 0.5;
            context.SetColor(_xx____x__x_x_x_xx_x_x__);
            context.DrawTextLayout(layout, x, y);
            // The layout is disposed before the closing inherited call runs.
            layout.Dispose();
            __x__xxxxx_xxxx__xxxx_x_(context);
        }

        /// <summary>
        /// Equality uses the text only, and other must not be null.
        /// </summary>
        public bool __x__xxx__xx_x___x___x_(___x____xx_x_x_xxx___xxx other)
        {
            return _text == other._text;
        }
    }
}
