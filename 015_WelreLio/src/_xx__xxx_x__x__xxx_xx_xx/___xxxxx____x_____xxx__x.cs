/*
 * Holds one ___xx_xxxxxx_xx_xxx_x value, set by the constructor and readable or replaceable
 * through a public property.
 */
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public class ___xxxxx____x_____xxx__x 
	{
		public ___xx_xxxxxx_xx_xxx_x _xxxxx___x___x_x_x_xxx__ { get; set; }

		public ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x __xx___xxx___xxxx__x_x)
		{
			_xxxxx___x___x_x_x_xxx__ = __xx___xxx___xxxx__x_x;
		}
	}
}
