/*
 * A password entry that takes the theme background and text colors, plus a backend style on macOS
 * with the dark theme. All styling happens in the constructor.
 */
using Xwt;
using Xwt.Drawing;
using SkiaSharp;
using WelreLio.Utils;

namespace WelreLio.Controls;

public class StyledPasswordEntry : PasswordEntry
{
	public StyledPasswordEntry()
		: base()
	{
		BackgroundColor = Theme.ControlBackgroundColor;

		TextColor = Theme.TextColor;

		if (Platform.IsMac && Ui.IsDarkTheme)
		{
			Ui.Backend.SetStyle
				(
					this,
					null, 
					Unscramble("°­¤®", "j`¿ÊZÕT\u000CÆ")
				);
		}
	}
        /// <summary>
        /// Uses the first four key characters as the seed, then XORs each character i with (seed +
        /// 7i) % 255.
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
