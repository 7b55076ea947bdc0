/*
 * A combo box that, only on Mac with the dark theme active, passes a native style as
 * SetWidgetStyle's third argument and leaves the second one null.
 */
using WelreLio.Sys;
namespace WelreLio.Desktop
{
	public class ThemedComboBox : Xwt.ComboBox
	{
		public ThemedComboBox ()
		{
			ApplyStyle();
		}

		void ApplyStyle()
		{
			if ( WelreLio.Sys.Platform.IsMac && DesktopPlatform.IsDarkTheme )
			{
				DesktopPlatform.Native.SetWidgetStyle( this, null, Decode( "&\u0005ðþôõ±ñÄÚß\u00AD¾£ù\u009D\u008A\u0082\u0087\u0088mec9]JAQU\u0003'7", "" ) );
			}
		}

		/// <summary>
		/// Applies a per-character XOR with a seed summed from the first four key characters.
		/// </summary>
		static string Decode(string data, string  key)
		{
			char seed = ( char )( key[0] + key[1] + key[2] + key[3] );
			char[] chars = data.ToCharArray();
			for ( int i = 0; i < chars.Length; i++ )
				chars[i] = ( char )( chars[i] ^ ( seed + i * 7 ) % 255 );
			return new string( chars );
		}
	}
}
