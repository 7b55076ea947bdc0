/*
 * A radio button that takes the theme text color. Only the labeled constructor also applies a
 * macOS dark-theme backend style, so the parameterless one never gets it.
 */
using Xwt;
using Xwt.Drawing;
using System;
using SkiaSharp;
using WelreLio.Utils;

namespace WelreLio.Controls;

public class StyledRadioButton : RadioButton
{
	public StyledRadioButton()
		: base()
	{
		ApplyTextColor();
	}

	public StyledRadioButton(String label)
		: base()
	{
		Label = label;

		ApplyTextColor();

		if (Platform.IsMac && Ui.IsDarkTheme)
		{
			Ui.Backend.SetStyle
				(
					this,
					null, 
					Unscramble("uTGO'$~\07\u000B\u0008\u001C\rò¦ÌùóÐÙÝÕ³é\u009C´¸\u008A\u0085³\u008Dtsa{", " ¨`#bpïA¢%¡N\u001f")
				);
		}
	}

	private void ApplyTextColor()
	{
		TextColor = Theme.TextColor;
	}
        /// <summary>
        /// Seeded by the sum of the first four key characters; each character i is XORed with (seed
        /// + 7i) % 255.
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
