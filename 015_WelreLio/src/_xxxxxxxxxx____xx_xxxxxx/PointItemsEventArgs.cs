/*
 * Carries a location, an item list and a flag to event handlers. Handled starts false and is a
 * public field that handlers may set. Items holds the caller's list reference.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public class PointItemsEventArgs : EventArgs
	{
		#region Fields

		public Point Location;
		public List<WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_> Items;
		public bool Handled;
		public bool Flag;
		#endregion

		#region Constructors

		public PointItemsEventArgs(Point location, List<WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_> items, bool flag)
		{
			Location = location;
			Items = items;
			Flag = flag;
			Handled = false;
		}

		#endregion
	}
}
