/*
 * Carries a drop's location, its dropped model items and a copy flag to event handlers, plus a
 * Handled flag they can set.
 */
using System.Collections.Generic;
using Xwt;

using WelreLio.Model;

namespace WelreLio.Views
{

	public class ItemsDropEventArgs : System.EventArgs
	{
		public Xwt.Point Location;
		public System.Collections.Generic.List<WelreLio.Model.ModelItem> Items;
		public bool Handled;
		public bool IsCopy;

		public ItemsDropEventArgs(Xwt.Point location, System.Collections.Generic.List<WelreLio.Model.ModelItem> items, bool isCopy)
		{
			Location = location;
			Items = items;
			IsCopy = isCopy;
			// Every new instance starts unhandled.
			Handled = false;
		}
	}
}
