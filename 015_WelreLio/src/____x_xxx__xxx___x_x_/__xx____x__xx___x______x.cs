/*
 * Holds one value of the named type, given at construction and replaceable afterwards through the
 * public setter.
 */
namespace WelreLio.____x_xxx__xxx___x_x_
{
	public class __xx____x__xx___x______x
	{
		public __xxx_xxxx_x__xx_xx_xx_ _x___x_____xx__x____x_x { get; set; }

		public __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_ value)
		{
			_x___x_____xx__x____x_x = value;
		}
	}
}
