using System;
// using WelreLio.UI; (no file of the project declares this namespace; nothing here uses it)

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
