/*
 * A Button that, on Windows, passes one of two style values chosen by a shared flag to a native
 * helper in every constructor. It also offers PerformClick to raise Clicked from code.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x
{
	public class StyledButton : Button
	{
		public StyledButton()
		{
			ApplyStyle();
		}

		public StyledButton(string label)
		{
			base.Label = label;
			ApplyStyle();
		}

		public StyledButton(Image image)
		{
			base.Image = image;
			ApplyStyle();
		}

		private void ApplyStyle()
		{
			if (_x_x___x_x_xx_xx_x_xx__x.IsWindows)
			{
				__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.____x_xx_xxx_xx_xxx___(this, (!__x_xxx_xx_x_xxxxxxxx_.__x_x__x__xxxx_xx_____xx) ? "$\u000FÒâ²_" : "", null);
			}
		}

		public void PerformClick()
		{
			OnClicked(EventArgs.Empty);
		}
	}
}
