/*
 * A list box that, only on Mac with the dark theme active, passes a native style as
 * SetWidgetStyle's third argument and leaves the second null.
 */
using WelreLio.Sys;
namespace WelreLio.Desktop
{
	public class ThemedListBox : Xwt.ListBox
	{
		public ThemedListBox ()
		{
			ApplyStyle();
		}

		void ApplyStyle()
		{
			if ( WelreLio.Sys.Platform.IsMac && DesktopPlatform.IsDarkTheme )
			{
				DesktopPlatform.Native.SetWidgetStyle( this, null, Decode("ÃîíÑÉÞ\u0094\u0096¡¡²²\u0093\u0098Üºnf{drHX\u001Cu)4:\u00173\u001B", "ýàAp\u000E2±ËÌRW") );
			}
		}

		/// <summary>
		/// Applies a per-character XOR using a seed from four key characters.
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
