/*
 * A password entry that takes the theme's control background and foreground colors. On Mac with
 * the dark theme it also gets a native style through SetWidgetStyle's third argument.
 */
using WelreLio.Sys;
namespace WelreLio.Desktop
{
	public class ThemedPasswordEntry : Xwt.PasswordEntry
	{
		public ThemedPasswordEntry()
		{
			 BackgroundColor = ThemeColors.ControlBackground;
			 this.TextColor = ThemeColors.Foreground;

			if ( WelreLio.Sys.Platform.IsMac && DesktopPlatform.IsDarkTheme )
			{
				DesktopPlatform.Native.SetWidgetStyle( this, null, Decode("", "X$>Ò\u0013\u0010"));
			}
		}

		/// <summary>
		/// Applies a per-character XOR with a seed summed from the first four key characters.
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
