/*
 * One-pixel-wide widget in the border colour, with a one-pixel margin on each side.
 */
using Xwt.Drawing;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx {
	public partial class TitleBarSeparator : Widget {
		public TitleBarSeparator() {
			WidthRequest = 1;
			BackgroundColor = _x_x_____x____xx___xx_.Border;
			TextColor = _x_x_____x____xx___xx_.Border;
			MarginLeft = MarginRight = 1;
		}
	}
}
