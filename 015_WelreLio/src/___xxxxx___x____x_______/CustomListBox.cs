/*
 * A list box that, when both flags hold, passes itself with a null first value and a transformed
 * second string to the same helper the combo box uses.
 */
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public class CustomListBox : ListBox
	{
		public CustomListBox()
		{
			Initialize();
		}

		private void Initialize()
		{
			if (_x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_._xx_x_x__xxxx___xxx__x && _xx__xx__x_x_xxx_xx_x_x_._x_xxxxxx____x_x__xx)
			{
				_xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.________x__xxx_____x_x_x(this, null, DecodeString("", "\u00900ñý¹Ì \u001Cú"));
			}
		}

		static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1]
			+ key[2] + key[3]);

			char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				// XOR with (seed + 7·i) mod 255 is its own inverse.
				chars[i] = (char)(chars[i]^((seed + i * 7) % 255));
			}

			return new string(chars);
		}
	}

}
