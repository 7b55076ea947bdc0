using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class ToolbarSeparator : Widget {
		public ToolbarSeparator(){
			WidthRequest = 1;
			base.BackgroundColor = _x__x_xx__xxx_x_xx___.___xx_x_xx_x___xxxx_xx;
            TextColor = _x__x_xx__xxx_x_xx___.___xx_x_xx_x___xxxx_xx;
			MarginLeft = MarginRight = 1;
		}
    }
}
