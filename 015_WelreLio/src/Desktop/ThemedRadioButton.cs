/*
 * A radio button with the theme's foreground text color. Only the labelled constructor also
 * applies a native style on Mac with the dark theme, and it does so after the color is set.
 */
using Xwt;
using WelreLio.Sys;

namespace WelreLio.Desktop
{
	public class ThemedRadioButton : Xwt.RadioButton
	{
		public ThemedRadioButton()
		{
			ApplyStyle();
		}

		public ThemedRadioButton( string label )
		{
			this.Label = label;

			ApplyStyle();

			if ( WelreLio.Sys.Platform.IsMac && DesktopPlatform.IsDarkTheme )
			{
				DesktopPlatform.Native.SetWidgetStyle(this, null, Decode(".ýøæüÍ\u0089ùÜÒ§¥¦«ñ¥\u0082\u009A\u008Fqe}k1tLPR-\u000B%#*\n\u0002", ":¡+vpý\u000CºK¸\u0087"));
			}
		}
		
		void ApplyStyle()
		{
			this.TextColor = ThemeColors.Foreground;
		}

		/// <summary>
		/// Applies a per-character XOR using a seed from the first four key characters.
		/// </summary>
		static string Decode(string data, string key)
		{
			char seed = ( char )( key[0] + key[1] + key[2] + key[3] );
			char[] chars = data.ToCharArray();
			for ( int i = 0; i < chars.Length; i++ )
				chars[i] = ( char )( chars[i] ^ ( seed + i * 7 ) % 255 );
			return new string( chars );
		}
	}
}
