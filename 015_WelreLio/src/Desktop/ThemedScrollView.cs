/*
 * A scroll view that receives a native style only on Mac with the dark theme, passed as
 * SetWidgetStyle's third argument with the second left null.
 */
using WelreLio.Sys;
using Xwt;
namespace WelreLio.Desktop
{
	public class ThemedScrollView : Xwt.ScrollView
	{
		public ThemedScrollView()
		{
			ApplyStyle();
		}

		void ApplyStyle()
		{
			if ( WelreLio.Sys.Platform.IsMac && DesktopPlatform.IsDarkTheme )
			{
				DesktopPlatform.Native.SetWidgetStyle( this, null, Decode("\u0002!,\u0012\u0008\u0019UÕàþóñÒß\u009Dù®¦»¤²\u0088\u0098Üªbz`zqrBWN%5", "\u001A\u001D¶cML") );
			}
		}

		/// <summary>
		/// Applies a per-character XOR with a seed from four key characters.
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
