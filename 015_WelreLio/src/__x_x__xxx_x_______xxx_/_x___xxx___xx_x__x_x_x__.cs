/*
 * Pairs one Xwt keyboard key with a set of modifier flags as an input binding; both stay publicly
 * settable after construction.
 */
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public class _x___xxx___xx_x__x_x_x__ : IInputBinding
	{
		public KeyboardKey __x__xx__x____xx_xx_x { get; set; }
		public KeyboardKeyModifiers _x_xx_xx_xxx__x_________ { get; set; }

		/// <summary>
		/// The parameters come modifiers first, then the key, which is the reverse of the property
		/// order.
		/// </summary>
		public _x___xxx___xx_x__x_x_x__(KeyboardKeyModifiers _x_x____xxxxx___xx_x_xx_, KeyboardKey _x_______x_x_xx_x_x_x_x)
		{
			this.__x__xx__x____xx_xx_x = _x_______x_x_xx_x_x_x_x;
			_x_xx_xx_xxx__x_________ = _x_x____xxxxx___xx_x_xx_;
		}

		public _x___xxx___xx_x__x_x_x__()
		{
		}
	}
}
