/*
 * Sets the scroll view to the smaller of the list's preferred height and MaxListHeight, so 800
 * gives 520 and 300 gives 300, keeping the old value if the result is negative; the window height
 * then follows mainBox.
 */
using System;
using System.Linq;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public partial class _xx_xxx__xxx_xx_x_x_xx__
	{
		private double PreferredListHeight => Math.Min(listTable.Surface.GetPreferredSize().Height, MaxListHeight);

		private void UpdateHeight()
		{
			scrollView.HeightRequest = PreferredListHeight >= 0 ? PreferredListHeight : scrollView.HeightRequest;
			Height = mainBox.HeightRequest;
		}
	}
}
