/*
 * Event arguments carrying a single boolean, fixed when the instance is constructed.
 */
using System;

namespace Ixlerio._____xx_xxxx_x__xx_x_xx_
{
	public class _x_xxxxx_x_x__x_x__xxxx : EventArgs
	{
		public readonly bool ___x_xx____xx_xxxx_x____;
		public _x_xxxxx_x_x__x_x__xxxx(bool value)
		{
			___x_xx____xx_xxxx_x____ = value;
		}

	}
}
