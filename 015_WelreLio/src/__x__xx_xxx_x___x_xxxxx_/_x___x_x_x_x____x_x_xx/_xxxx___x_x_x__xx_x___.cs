using WelreLio._xx_xx_x___xxx_x_xx__.WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_;
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
	[____xx___xx_xx_xx_x_xxx_("Notes.ReplaceNext")]
	public class _xxxx___x_x_x__xx_x___ : _x__x__x__x_x_x_xx_xx_xx
	{
        public override void __x_x______x_x_______xx( __xx__xx_xxx__xx__ _x__xxxxxxxxxx_x_xxx_ )
        {
			_x__xxxxxxxxxx_x_xxx_._xxxx__x___xx_x_x___.__x_xxx_x_x_xx__x__xx_x_(true);
        }
	}
}
