/*
 * Draws one line of text at 12 points, 5 units from the left and centred vertically, between two
 * inherited drawing calls that run before and after it. Instances are compared by their text
 * alone.
 */
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class __xxxxx_x_x_xxxx__x__x__: __xx__xxxxxx_x_xx_xxx_x
	{
		private const double LabelInset = 11;
		string text;
        public __xxxxx_x_x_xxxx__x__x__(string text)
            : base(_xxx____x_x__xxx__x__xx_.__x_xxx_xx___xx_xxx_x__x, __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx, null, null, null, null, false)
        {
            this.text = text;

            __x_x_x_x____x______x = text;
            _xxx_x_xxx_x_xxxxx_xxx_x = _xxx____x_x__xxx__x__xx_.___x___xx_x___xx_xx_x_xx;
        }

        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            _____xxx_xx_xxxx_xx_x_(context);
			TextLayout layout = new TextLayout() {
				Font = Font.WithSize(12),
				Text = text,
			};
			Size size = layout.GetSize();

			double x = 5;
			// Centres the text vertically: with bounds 40 high and text 14 high, y = 20 - 7 = 13.
			double y = Bounds.Height * 0.5 - size.Height * 0.5;
			context.SetColor(__xxx___x_xxx_xxxx_xxxx);
			context.DrawTextLayout(layout, x, y);
			// The layout is created and disposed on every draw, so none is kept between frames.
			layout.Dispose();

            ____x_x_xxx_____x_x_xxx_(context);
        }

        public bool __xxxxx__xx_xxxx_xx_x_x_(__xxxxx_x_x_xxxx__x__x__ other)
        {
            // Matches when both strings are equal; a null other throws here.
            return text == other.text;
        } 
    }
}
