/*
 * Event data holding a point, the items passed in for it, an alternate flag and a Handled flag
 * that starts false for receivers to set.
 */
using System;
using System.Collections.Generic;
using Xwt;

using WelreLio._xxxx__x__xxx_xx_xx_x_x_;


namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	

	public class ItemsAtPointEventArgs : EventArgs
	{

		public Point Position;
		public List<_xxxxxx_xx_xxx_xx___x_xx> Items;

		public bool Handled;

        public bool IsAlternate;

        public ItemsAtPointEventArgs(Point position, List<_xxxxxx_xx_xxx_xx___x_xx> items,
                                        bool isAlternate)
		{
			Position = position;
			// Keeps the caller's list itself, not a copy.
			Items = items;
			IsAlternate = isAlternate;
			Handled = false;
		}
	}
}
