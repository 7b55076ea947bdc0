/*
 * Draws a horizontal line through the vertical middle of its bounds, a text label at x = 21 on a
 * half-transparent rounded background, and an icon at the left edge. The icon is drawn only when
 * the state matches one value or the item is selected. Which icon to use is picked once in the
 * constructor from the same state comparison.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_ {

	public class __x_xx___x____xx__xx_xxx : __x_x_xx__x_____xxxxx_x {

		private double lineWidth;
		private Xwt.Drawing.Image icon;
		private Xwt.Drawing.Color labelBackground;

		public __x_xx___x____xx__xx_xxx(int thickness, __xx_x___x__x__x_xx_x state, Xwt.Drawing.Color color, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.ISearchableEntity entity): base(__xx_xxx__x_xx__x__xxx.__xx_xxxx_x_____xx__xxx_, state, entity, null, null, false) {
			// The base constructor has already run, so this reads the inherited state field as
			// that constructor left it. One icon is used for the matching state and the other for
			// any other state.
			if (___xxxxx_xx_xxx_x_xxxx__ == __xx_x___x__x__x_xx_x.___xx_x__x_______xxx____) {
				icon = __x_x_xx__x_____xxxxx_x.__xx_xx_x_xx___x__x__x_x;
			} else {
				icon = __x_x_xx__x_____xxxxx_x._x_xxxxxx_xx__xxxx__xx_x;
			}

			lineWidth = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xxx___xxx___x_x_xx_x_.___x__x_x__xxx_x_xx__x_(thickness);
			color.Alpha = 0.5;
			labelBackground = color;
		}

		protected override void OnDraw(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect) {
			_x_x__xx_____xxx_x___x(context);

			// The call order sets the layering: the label is drawn over the line, and the icon
			// over both.
			DrawLine(context);
			DrawLabel(context);
			DrawIcon(context);

			__x__xxxxx_xxxx__xxxx_x_(context);
		}

		private void DrawIcon(Xwt.Drawing.Context context) {
			if (___xxxxx_xx_xxx_x_xxxx__ == __xx_x___x__x__x_xx_x.___xx_x__x_______xxx____ || Selected) {
				// Centers the icon vertically: bounds 24 high and an icon 16 high give y = 4.
				context.DrawImage(icon, 0, (base.Bounds.Height - icon.Height) / 2d, 1);
			}
		}

		private void DrawLine(Xwt.Drawing.Context context) {
			((Xwt.Drawing.DrawingPath) context).MoveTo(base.Bounds.Left, base.Bounds.Top + base.Bounds.Height / 2d);
			((Xwt.Drawing.DrawingPath) context).LineTo(base.Bounds.Right, base.Bounds.Top + base.Bounds.Height / 2d);

			context.SetLineWidth(lineWidth);
			context.SetColor(_xx_xxxxx__xxxxxxx__xxx);
			context.Stroke();
		}

		private void DrawLabel(Xwt.Drawing.Context context) {
			Xwt.Drawing.TextLayout layout = new Xwt.Drawing.TextLayout {
				Font = base.Font.WithSize(13d),
				Text = _xx__x_x_x__xxx_x_x__x__
			};
			Xwt.Size size = layout.GetSize();

			// Starting at x = 21 leaves room for the icon drawn at x = 0.
			double x = 21d;
			double y = base.Bounds.Height * 0.5 - size.Height * 0.5;

			context.SetColor(labelBackground);
			((Xwt.Drawing.DrawingPath) context).RoundRectangle(x - 2d, y - 1d, size.Width + 4d, size.Height + 2d, 4d);
			context.Fill();

			context.SetColor(_xx____x__x_x_x_xx_x_x__);
			context.DrawTextLayout(layout, x, y);
			layout.Dispose();
		}
	}
}
