/*
 * Carries a single readonly flag, Hide, as event data.
 */
using System;
using WelreLio.UI;

namespace Ixlerio
{
	public class MenuSetEventArgs : EventArgs
	{
		public readonly bool Hide;

		public MenuSetEventArgs(bool hide)
		{
			this.Hide = hide;
		}
	}

}
