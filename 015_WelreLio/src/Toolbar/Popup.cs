/*
 * Widget that keeps a reference to a TabView and swaps its content only when the new widget
 * differs.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Toolbar
{
	public class Popup : Widget
	{
		TabView tab;
		public TabView Tab {
			get {
				return tab;
			}
		}

		public Popup (TabView tab)
		{
			this.tab = tab;
		}

		public void SetContent (Widget content)
		{
			// Reassigning the same widget is skipped, so its current parent stays unchanged.
			if (Content == content)
				return;
			Content = content;
		}
	}
}
