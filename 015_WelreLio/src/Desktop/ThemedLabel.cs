/*
 * A label whose text color is set to the theme's foreground color by both constructors.
 */
using Xwt;

namespace WelreLio.Desktop
{
	public class ThemedLabel :   Xwt.Label
	{
		public ThemedLabel()
		{
			ApplyStyle();
		}

		public ThemedLabel( string text )
		{
			this.Text = text;

			ApplyStyle();
		}
		
		void ApplyStyle()
		{
			this.TextColor = ThemeColors.Foreground;
		}
	}
}
