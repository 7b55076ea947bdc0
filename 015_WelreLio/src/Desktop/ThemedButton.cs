/*
 * A button that applies a native widget style on Mac only, choosing between two styles by the
 * dark-theme flag. PerformClick raises the click through OnClicked without user input.
 */
using System;
using Xwt;
using WelreLio.Sys;

namespace WelreLio.Desktop
{
	public class ThemedButton : Xwt.Button
	{
		public ThemedButton ()
		{
			ApplyStyle();
		}

		public ThemedButton ( string label )
		{
			this.Label = label;
			ApplyStyle();
		}

		public ThemedButton ( Xwt.Drawing.Image image )
		{
			this.Image = image;
			ApplyStyle();
		}

		void ApplyStyle()
		{
			if ( WelreLio.Sys.Platform.IsMac )
			{
				DesktopPlatform.Native.SetWidgetStyle( this, DesktopPlatform.IsDarkTheme ? Decode("", "Þ\u001A«ûe\u0008)@\u0091¯ïÌÚ") : Decode("@z}I\\bYY!\t'-\u0014\u0008\0", "\u0091Zí23¾w\u000C§"), null );
			}
		}

		public void PerformClick()
		{
			OnClicked( EventArgs.Empty );
		}

		/// <summary>
		/// Builds a seed from the sum of the first four key characters, then XORs each data
		/// character with (seed + 7 * i) % 255. The key needs at least four characters.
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
