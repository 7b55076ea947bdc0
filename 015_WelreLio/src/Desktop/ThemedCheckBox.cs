/*
 * A check box styled for the theme: it gets the foreground text color on every platform, the
 * control background on Windows, and on Mac a native style chosen by the dark-theme flag.
 */
using Xwt;
using WelreLio.Sys;

namespace WelreLio.Desktop
{
	public class ThemedCheckBox :  Xwt.CheckBox
	{
		public ThemedCheckBox()
		{
			ApplyStyle();
		}

		public ThemedCheckBox( string label )
		{
			this.Label = label;

			ApplyStyle();
		}
		
		void ApplyStyle()
		{
			if ( WelreLio.Sys.Platform.IsWindows )
			{
				BackgroundColor = ThemeColors.ControlBackground;
			}
			if ( WelreLio.Sys.Platform.IsMac )
			{
				DesktopPlatform.Native.SetWidgetStyle(this, DesktopPlatform.IsDarkTheme ? Decode("", "\u0090Û\"bkÖu") : Decode("", "Wc\u00A0\u0085ë"), null );
			}
			
			this.TextColor = ThemeColors.Foreground;
		}

		/// <summary>
		/// XORs each character with a seed from four key characters plus 7 per position, modulo
		/// 255.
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
