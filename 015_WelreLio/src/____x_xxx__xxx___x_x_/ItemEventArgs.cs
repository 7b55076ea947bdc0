/*
 * Carries an item, its index and a new-item flag to event handlers. Only Index can be changed
 * after construction.
 */
using System;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public class ItemEventArgs : EventArgs
	{
		public ListItemBase Item
		{
			get;
			private set;
		}

		public int Index
		{
			get;
			set;
		}

		public bool IsNew
		{
			get;
			private set;
		}

		public ItemEventArgs(ListItemBase item, int index, bool isNew)
		{
			this.Item = item;
			this.Index = index;
			this.IsNew = isNew;
		}
	}
}
