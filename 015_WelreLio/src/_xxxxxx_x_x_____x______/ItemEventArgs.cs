/*
 * Event arguments that carry a single item, which is set once in the constructor.
 */
using System;
using WelreLio._x__xx_xxx___x_xxxxx__xx;

namespace WelreLio._xxxxxx_x_x_____x______
{
	public class ItemEventArgs : EventArgs
	{
		public _xx_x__xxx_xx_xx_xxx__ Item {get; private set;}

		public ItemEventArgs(_xx_x__xxx_xx_xx_xxx__ item)
		{
			this.Item = item;
		}

	}
}
