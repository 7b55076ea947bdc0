/*
 * Event data holding a location, a list of items and a secondary flag, plus a public Handled flag
 * that starts false.
 */
using System;
using WelreLio._xx__x_x__xx_x___x_xx_;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public class ItemsContextEventArgs : EventArgs
	{
		public Point Location;
		public System.Collections.Generic.List<____x____x_xxxxxxxxx_xx> Items = null;
		public bool Handled = false;
		public bool IsSecondary = false;

        public ItemsContextEventArgs(Point location, System.Collections.Generic.List<____x____x_xxxxxxxxx_xx> items, bool isSecondary)
        {
            Location = location;
            // The list is stored as passed, with no copy or null check.
            Items = items;
            IsSecondary = isSecondary;
            Handled = false;
        }
	}
}
