using Xwt.Drawing;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx {
	public partial class TitleBarSeparator : Widget {
		public TitleBarSeparator() {
			WidthRequest = 1;
			BackgroundColor = _x_x_____x____xx___xx_._____x___x__x_xx__x;
			TextColor = _x_x_____x____xx___xx_._____x___x__x_xx__x;
			MarginLeft = MarginRight = 1;
		}
	}
}
