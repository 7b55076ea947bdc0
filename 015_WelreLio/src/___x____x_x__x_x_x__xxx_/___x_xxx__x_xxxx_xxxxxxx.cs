/*
 * Draws a horizontal line through the vertical middle of its bounds, plus a text label that ends
 * just left of x = 35. The label sits on a half-transparent rounded background in the passed
 * color.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_ {

	public class ___x_xxx__x_xxxx_xxxxxxx : __x_x_xx__x_____xxxxx_x {

		private const double LabelFontSize = 11d;
		private const int LabelOffset = 35;

		private double lineWidth;
		private string label;
		private Xwt.Drawing.Color labelBackground;

		public ___x_xxx__x_xxxx_xxxxxxx(string text, int thickness, Xwt.Drawing.Color color): base(__xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x, __xx_x___x__x__x_xx_x._____xxxxx__xxxxxx_xxx_, null, null, null, false) {
			lineWidth = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xxx___xxx___x_x_xx_x_.___x__x_x__xxx_x_xx__x_(thickness);
			label = text;
			// The label background is the given color with its alpha forced to 0.5, whatever alpha
			// it had before.
			color.Alpha = 0.5;
			labelBackground = color;
		}

		protected override void OnDraw(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect) {
			_x_x__xx_____xxx_x___x(context);

			((Xwt.Drawing.DrawingPath) context).MoveTo(base.Bounds.Left, base.Bounds.Top + base.Bounds.Height / 2d);
			((Xwt.Drawing.DrawingPath) context).LineTo(base.Bounds.Right, base.Bounds.Top + base.Bounds.Height / 2d);

			context.SetLineWidth(lineWidth);
			context.SetColor(_xx_xxxxx__xxxxxxx__xxx);
			context.Stroke();

			Xwt.Drawing.TextLayout layout= new Xwt.Drawing.TextLayout();
			layout.Font = layout.Font.WithSize(LabelFontSize);
			layout.Text = label;
			Xwt.Size size = layout.GetSize();

			// Right-aligns the label 5 units before x = 35. A label 20 wide starts at 10 and ends
			// at 30.
			double x = 35d - (size.Width + 5d);
			double y = base.Bounds.Height * 0.5 - size.Height * 0.5;

			// The background is filled before the text, so the text sits on top of it. It extends
			// 2 units past each side and 1 unit above and below.
			context.SetColor(labelBackground);
			((Xwt.Drawing.DrawingPath) context).RoundRectangle(x - 2d, y - 1d, size.Width + 4d, size.Height + 2d, 4d);
			context.Fill();
				
			context.SetColor(_xx____x__x_x_x_xx_x_x__);
			context.DrawTextLayout(layout, x, y);

			// A new layout is created on each draw and disposed here.
			layout.Dispose();

			__x__xxxxx_xxxx__xxxx_x_(context);
		}
	}
}
