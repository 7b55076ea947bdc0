/*
 * Event data that hands handlers a point, a list of items and an alternate flag.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.___xx_x_x_x_x__xx____x__;


namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	public class ItemsAtPointEventArgs : EventArgs
	{
		public Point Location;
		public List<___xxxxxxxxxxx_xxxxx> Items;
		public bool Handled;
		public bool Alternate;
		

		public ItemsAtPointEventArgs(Point location, List<___xxxxxxxxxxx_xxxxx> items, bool alternate)
		{
			Location = location;
			Items = items;
			Alternate = alternate;
			// Starts cleared; since it is a public field, any handler can set it.
			Handled = false;
		}
	}
}
