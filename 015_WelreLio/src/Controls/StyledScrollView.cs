/*
 * A scroll view that gets a backend style passed as the third argument, only on macOS with the
 * dark theme; otherwise it is left as built.
 */
using Xwt;
using Xwt.Drawing;
using SkiaSharp;
using WelreLio.Utils;

namespace WelreLio.Controls;

public class StyledScrollView : ScrollView
{
	public StyledScrollView()
		: base()
	{
		ApplyStyle();
	}

	private void ApplyStyle()
	{
		if(Platform.IsMac && Ui.IsDarkTheme)
		{
			Ui.Backend.SetStyle
				(
					this,
					null, 
					Unscramble("\u00165 .\u0004\u0005A!\u0014êïýîÓ\u0089íÚÒ·¸¾´¬È¾\u0097\u0089lf}NvCZQI", "o¨rº\n\u00865\u0086\u000B")
				);
		}
	}
        /// <summary>
        /// XORs each character i with (seed + 7i) % 255, where the seed is the sum of the key's
        /// first four characters.
        /// </summary>
        private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
