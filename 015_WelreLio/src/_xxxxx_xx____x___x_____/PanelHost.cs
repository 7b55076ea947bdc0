/*
 * Holds a hosted panel, exposed read-only through Panel, and shows one content widget; SetContent
 * reassigns Content only when the widget actually changes.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxx_xx____x___x_____
{
	public class PanelHost : Widget
	{
		private _xxx__xx_x____xxx___x___ panel;

		public _xxx__xx_x____xxx___x___ Panel
		{
			get
			{
				return panel;
			}
		}

		public PanelHost(_xxx__xx_x____xxx___x___ hostedPanel)
		{
			panel = hostedPanel;
		}

		public void SetContent(Widget content)
		{
			if (base.Content != content)
			{
				base.Content = content;
			}
		}
	}
}
