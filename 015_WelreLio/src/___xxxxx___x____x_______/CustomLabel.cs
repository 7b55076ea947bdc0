/*
 * A label whose constructors, with or without text, both apply the same shared text colour.
 */
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public class CustomLabel : Label
	{
		public CustomLabel()
		{
			Initialize();
		}

		public CustomLabel(string text)
		{
			Text = text;

			Initialize();
		}

		private void Initialize()
		{
			TextColor = __xx___xx__xx_xxxxx_x_._x_x__x__x_x_x_xxxxx_x__;
		}
	}
}
