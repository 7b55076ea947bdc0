/*
 * A horizontal slider that receives a native style only on Mac with the dark theme, passed as
 * SetWidgetStyle's third argument.
 */
using WelreLio.Sys;
namespace WelreLio.Desktop
{
	public class ThemedSlider : Xwt.HSlider
	{
		public ThemedSlider()
		{
			ApplyStyle();
		}

		void ApplyStyle()
		{
			if ( WelreLio.Sys.Platform.IsMac && DesktopPlatform.IsDarkTheme )
			{
				DesktopPlatform.Native.SetWidgetStyle( this, null, Decode( "\u001B6%)\u0001\u0006\\.ééêúëÐ\u0084ò×Ñ²¿»·\u0091Ç£\u009B\u0097bhf", "ç\u001Aeà+"));
			}
		}

		/// <summary>
		/// Applies a per-character XOR using a seed summed from four key characters.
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
