/*
 * A combo box that gets a backend style, passed as the third argument, only on macOS under the
 * dark theme; elsewhere it keeps the default look.
 */
using Xwt;
using WelreLio.Utils;

namespace WelreLio.Controls;

public class StyledComboBox : ComboBox
{
	public StyledComboBox()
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
					Unscramble("YhkkC@\u001Al+'48)\u0016B0\u0015ïüýùñ×\u0085ñÖ\u00AD¥¡\u0097³\u009B",  "¹á,B")
				);
		}
	}
        /// <summary>
        /// XORs character i with (seed + 7i) % 255, where the seed is the sum of the first four key
        /// characters.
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
