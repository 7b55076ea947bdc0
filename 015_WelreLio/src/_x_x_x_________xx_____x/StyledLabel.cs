/*
 * A Label given a shared text colour by both constructors, after any text is set.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x
{
	public class StyledLabel : Label
	{
		public StyledLabel()
		{
			ApplyStyle();
		}

		public StyledLabel(string text)
		{
			base.Text = text;
			ApplyStyle();
		}

		private void ApplyStyle()
		{
			base.TextColor = _xxx__xx__x_xxxxxxxx_x__._xx___x__x_xx_x_x__xxx__;
		}
	}
}
