/*
 * Base pointer event arguments that hold a position, a button number, and a flag that starts as
 * false.
 */
using System;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class _xxx__x____xxxx_x______x : EventArgs	{
		public bool _x____xx_x_x_xxx__x____x;
		public double _xx_x__x__xxx_x_xx_x__xx;
		public double _valleren__x_xxx_x;
		public int ___x__x___x_xxxx__x_xxx;

		public _xxx__x____xxxx_x______x (double x, double y, int button)
		{
			_xx_x__x__xxx_x_xx_x__xx = x;
			_valleren__x_xxx_x = y;
			___x__x___x_xxxx__x_xxx = button;
			_x____xx_x_x_xxx__x____x = false;
		}
	}
}
