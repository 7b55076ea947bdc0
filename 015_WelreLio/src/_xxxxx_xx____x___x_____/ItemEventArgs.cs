/*
 * Event data that holds one attachment file, fixed at construction.
 */
using System;
using WelreLio._xxxxxx__x_xxxxx__xxx__;

namespace WelreLio._xxxxx_xx____x___x_____
{
	public class ItemEventArgs : EventArgs
	{
		public AttachmentFileInfo Item
		{
			get;
			private set;
		}

		public ItemEventArgs(
			AttachmentFileInfo item)
		{
			Item = item;
		}
	}
}
