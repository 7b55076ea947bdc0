/*
 * Declares a four-member enum nested in the partial class __x____x__x_xx_xxxx_xxx, with default
 * values zero through three.
 */
using WelreLio._xx__xxx_x__x__xxx_xx_xx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public partial class __x____x__x_xx_xxxx_xxx 
	{
		public enum _x_x___x___xxxx__xxxx_
		{
			__x_xxx__xx___x_xxx_x_x_,
			___xxx_x__x_____x_x_xx_,
			__x____x__xxx_x_x_xxx_,
			_x_x_xx_x__xx_xxx_xx_x__
		}
	}
}
