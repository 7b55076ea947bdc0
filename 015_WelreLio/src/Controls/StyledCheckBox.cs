/*
 * A checkbox that on Windows takes the theme's control background, on macOS gets a dark- or
 * light-theme backend style, and on every platform uses the theme text color. Both constructors
 * end in ApplyStyle, so a label is set before styling.
 */
using Xwt;
using Xwt.Drawing;
using System;
using SkiaSharp;
using WelreLio.Utils;

namespace WelreLio.Controls;

public class StyledCheckBox : CheckBox
{
	public StyledCheckBox()
		: base()
	{
		ApplyStyle();
	}

	public StyledCheckBox(String label)
		: base()
	{
		Label = label;

		ApplyStyle();
	}

	private void ApplyStyle()
	{
		if (Platform.IsWindows)
		{
			BackgroundColor =
				Theme.
					ControlBackgroundColor;
		}

		if (Platform.IsMac)
		{
			Ui.Backend.SetStyle
				(
					this,

					Ui.IsDarkTheme ?
						Unscramble("*\u0014\u000EèÇþüúåÅÑØ©\u008B¿¯", "\u0089^d\"Ç\u0016")
						: Unscramble("¡\u009D\u009Ck~\\w{Cn\\^!\"\u00128&", "Ïã¼}\u0096×"),

					null
				);
		}

		TextColor = Theme.TextColor;
	}
        /// <summary>
        /// Needs a key of at least four characters; each character i is XORed with (sum of those
        /// four + 7i) % 255.
        /// </summary>
        static string Unscramble(string text, string key)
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
