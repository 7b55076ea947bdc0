/*
 * Event arguments that carry one __xx_x___x_x__xx__x__ value, set at construction and read-only
 * afterwards.
 */
using System;
using WelreLio.Core;
using Xwt;

namespace WelreLio.ValviDex.Keyboard
{
	public class _x_xx_xxx____x_x___xx_xx : EventArgs
	{
		public __xx_x___x_x__xx__x__ _x___x_xx__x__x__xxxxxx { get; private set; }

		public _x_xx_xxx____x_x___xx_xx(__xx_x___x_x__xx__x__ value)
		{
			this._x___x_xx__x__x__xxxxxx = value;
		}
	}
}
