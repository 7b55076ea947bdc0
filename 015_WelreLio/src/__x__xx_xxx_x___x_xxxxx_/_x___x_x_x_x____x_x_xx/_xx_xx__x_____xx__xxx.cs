using WelreLio._xx_xx_x___xxx_x_xx__.WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_;
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
	[____xx___xx_xx_xx_x_xxx_("Notes.InsertImage")]
	public class _xx_xx__x_____xx__xxx : __xxxx______xxx____xx__x
	{
        public override void __x_x______x_x_______xx( __xx__xx_xxx__xx__ _x__xxxxxxxxxx_x_xxx_ )
        {
			_x__xxxxxxxxxx_x_xxx_.____xx__xxx_x__x_____xx_();
        }
	}
}
