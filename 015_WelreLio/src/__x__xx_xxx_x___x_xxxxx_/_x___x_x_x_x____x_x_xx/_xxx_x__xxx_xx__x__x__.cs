using WelreLio._xx_xx_x___xxx_x_xx__.WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_;
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
	[____xx___xx_xx_xx_x_xxx_("Notes.InsertMathematicalExpression")]
	public class _xxx_x__xxx_xx__x__x__ : __xxxx______xxx____xx__x
	{
        public override void __x_x______x_x_______xx( __xx__xx_xxx__xx__ _x__xxxxxxxxxx_x_xxx_ )
        {
			_x__xxxxxxxxxx_x_xxx_._xx_xxxx__xxxxx__x_x__x();
        }
	}
}
