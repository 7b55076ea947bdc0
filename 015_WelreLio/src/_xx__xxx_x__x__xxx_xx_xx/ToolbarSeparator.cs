/*
 * A spacer widget one pixel wide, filled with the separator colour, with one pixel of margin on
 * each side.
 */
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class ToolbarSeparator : Widget {
		public ToolbarSeparator(){
			WidthRequest = 1;
			base.BackgroundColor = _x__x_xx__xxx_x_xx___.Separator;
            TextColor = _x__x_xx__xxx_x_xx___.Separator;
			MarginLeft = MarginRight = 1;
		}
    }
}
