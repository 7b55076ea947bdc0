/*
 * Shown by LoginAsync while a sign-in runs: a 260 by 170 view, the same size as the login form,
 * holding one 30 by 30 widget placed at the end.
 */
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public class LoginProgressPanel : VBox
	{
		public LoginProgressPanel(_xx_xxx__x_xxx_x_x_xxx window)
		{
			base.HeightRequest = 170.0;
			base.WidthRequest = 260.0;
			base.PackStart(new __xxx_x_xxx___x_xxxxxx__
			{
				HorizontalPlacement = WidgetPlacement.End,
				WidthRequest = 30.0,
				HeightRequest = 30.0,
				MarginTop = 20.0
			});
		}
	}
}
