/*
 * A menu that, after each popup, applies a backend menu style chosen by the dark theme. When
 * placed at an explicit point, it is shown 4 units lower on Windows. Styling happens after the
 * base popup call in both overloads.
 */
using Xwt;
using System;
using WelreLio.Utils;

namespace WelreLio.Controls;

internal class StyledMenu : Menu
{
	public override void Popup(Widget parent)
	{
		base.Popup(parent);

		Ui.Backend.SetMenuStyle
			(
				this,
				Ui.IsDarkTheme ?
					Unscramble("»Þ¼½ãÄ®^Ä§Ãë‘ïýÑúúàÊèÌ6ìõã24î2÷®%½­$+ø ǽÚ", "çÏ|kxÀ\u0016þ\u0090]") : 
					Unscramble("\b*B³Ï®ÉÏ¼Ä¾×Û\u0085\u0087¥£\u008f§¦©\u009d\u0085¡¨\u0005\u001c\u000f\u001f\u0014º» È´¿¿", "×ÃÚ®Ñ¿\u0084Ö\u008f"));
	}

	public override void Popup(Widget parent, Double x, Double y)
	{
		base.Popup(parent, x,
			y + 
				(Platform.IsWindows ? 4 : 0));

		Ui.Backend.SetMenuStyle
			(
				this,
				Ui.IsDarkTheme ?
					Unscramble("0nÎù(XÇÌï˜¹bß=\u0005a×§ó", "&(Bc\t\u0006") : 
					Unscramble("\u0016ÑÅ·\u00adÛÕ×àé(Ø», jáÁÔ\u001dÙéÛØý\u0087\u008dë\u0007Ô÷²#°", "¤½ð¹Ó¢\u0091Ê£É"));
	}
        /// <summary>
        /// Each character i is XORed with (seed + 7i) % 255, where the seed sums the first four key
        /// characters.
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
