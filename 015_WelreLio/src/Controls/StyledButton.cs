/*
 * A button that, on macOS only, applies a backend style picked by whether the dark theme is on;
 * other platforms keep the default look. PerformClick raises Clicked from code.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Utils;


namespace WelreLio.Controls;

public class StyledButton : Button
{
	public StyledButton()
		: base()
	{
		ApplyStyle();
	}

	public StyledButton(String label)
		: base()
	{
		Label = label;

		ApplyStyle();
	}

	public StyledButton(Image image)
		: base()
	{
		Image = image;

		ApplyStyle();
	}

	private void ApplyStyle()
	{
		if (Platform.IsMac)
		{
			Ui.Backend.SetStyle
				(
					this,

					Ui.IsDarkTheme ?
						Unscramble("-\u0011\u0005\u0015Èã÷ÿãÝÛÂÒª", "ÞÎÂø\u0087I\u0095À>á")
						: Unscramble("¡\u009D\u009Ck~\\w{CoAO6&>", "ÂÔ¡æS\aæÃç#+ÎðÏëîÇ"),

					null
				);
		}
	}

	public void PerformClick()
	{
		// Raises Clicked through OnClicked without any mouse or keyboard input.
		OnClicked(EventArgs.Empty);
	}
        /// <summary>
        /// Same routine as in DateEntry: a seed from the first four key characters, XORed per
        /// position with (seed + 7i) % 255.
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
