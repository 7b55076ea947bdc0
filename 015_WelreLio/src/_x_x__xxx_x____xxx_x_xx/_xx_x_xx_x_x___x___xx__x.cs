/*
 * Event arguments that carry one value, set once in the constructor and read-only to handlers
 * afterwards.
 */
using System;
using WelreLio.___xx_xxx_________xx_x__;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public class _xx_x_xx_x_x___x___xx__x : EventArgs
	{
		public _xx_x___xx____x_x_x_x ___xxx_x_x_x_xx_xxx___x
		{
			get;
			private set;
		}

		public _xx_x_xx_x_x___x___xx__x(_xx_x___xx____x_x_x_x value)
		{
			___xxx_x_x_x_xx_xxx___x = value;
		}
	}
}
