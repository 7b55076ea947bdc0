/*
 * Event data that carries one action object, given to the constructor and read-only to handlers.
 */
using System;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public class ________x__x_xxxx_xx__xx : EventArgs
	{
		public _x_xx_x_xx____xxx_x_x_x _x_xxx___xxx_x_x____x { get; private set; }
		public ________x__x_xxxx_xx__xx(_x_xx_x_xx____xxx_x_x_x action) => _x_xxx___xxx_x_x____x = action;
	}
}
