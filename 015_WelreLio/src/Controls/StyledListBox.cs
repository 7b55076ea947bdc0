/*
 * A list box that is restyled only on macOS with the dark theme, through the backend's third style
 * argument; other cases keep the default look.
 */
using Xwt;
using WelreLio.Utils;

namespace WelreLio.Controls;

public class StyledListBox : ListBox
{
	public StyledListBox()
		: base()
	{
		ApplyStyle();
	}

	private void ApplyStyle()
	{
		if (Platform.IsMac && Ui.IsDarkTheme)
		{
			Ui.Backend.SetStyle
				(
					this,
					null, 
					Unscramble("£²«§¬\u00aaß¹âóÙÀÒÉ×Õ\u00adÆçÿäóÅÇÊÍÉÌÐ,µÔÏ¦·Ã¹¸âÉ¾×æÙáíÈÌ×ÏÖ´·Æ­·¥Ä¼¦.¯£Ç¹Â¸Âå·¶¡âÏéë", "+4Öva°\u0088§(|©\"\u009D")
				);
		}
	}
        /// <summary>
        /// Reversible: running the output again with the same key, whose first four characters form
        /// the seed, gives back the input.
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
