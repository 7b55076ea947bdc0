/*
 * Release event arguments that add the press start coordinates to the base position and button.
 */
using WelreLio._xxx__xx_x_xx__xx___x_x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class _x_____x__xxxxxx__xx_x_x : _xxx__x____xxxx_x______x {
		/// <summary>
		/// Start x and y, which are -1 when a release comes without a recorded press.
		/// </summary>
		public double __x__x__xx__x_x__xxxx__;
		public double _xxxx__xxxx__xx____x_xx;

		public _x_____x__xxxxxx__xx_x_x (double x, double y, double startX, double startY, int button) : base (x, y, button)
		{
			_xx_x__x__xxx_x_xx_x__xx = x;
			_valleren__x_xxx_x = y;
			__x__x__xx__x_x__xxxx__ = startX;
			_xxxx__xxxx__xx____x_xx = startY;
		}
	}
}
