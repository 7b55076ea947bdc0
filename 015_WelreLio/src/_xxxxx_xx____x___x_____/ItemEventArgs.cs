using System;
using WelreLio._xxxxxx__x_xxxxx__xxx__;

namespace WelreLio._xxxxx_xx____x___x_____
{
	public class ItemEventArgs : EventArgs
	{
		public _xx_x__x__xx_xxxx_x_ Item
		{
			get;
			private set;
		}

		public ItemEventArgs(
			_xx_x__x__xx_xxxx_x_ item)
		{
			Item = item;
		}
	}
}
