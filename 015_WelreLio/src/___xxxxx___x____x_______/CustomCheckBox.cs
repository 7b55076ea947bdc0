/*
 * A check box whose shared Initialize sets its background under one flag, accessible text under
 * another, and its text colour in every case.
 */
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public class CustomCheckBox : CheckBox
	{
		public CustomCheckBox()
		{
			Initialize();
		}

		public CustomCheckBox(string label)
		{
			Label = label;

			Initialize();
		}

		private void Initialize()
		{
			if (_x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___)
			{
				BackgroundColor = __xx___xx__xx_xxxxx_x_._x__x__x_xxxx_x_x_x_xx_;
			}

			if (_x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_._xx_x_x__xxxx___xxx__x)
			{
				// The first accessible-text argument is one of two strings picked by a further
				// flag; the second is null.
				_xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.________x__xxx_____x_x_x(this,
					_xx__xx__x_x_xxx_xx_x_x_._x_xxxxxx____x_x__xx ?
						DecodeString("", "yô¬·\u001D4&\u001CA") :
						DecodeString("\u0082¼»\u008B\u009E¼\u0097dbM}y@AsWG", "YËñ·\u000B2ÆÛ³vB\u0017"), null);
			}

			TextColor = __xx___xx__xx_xxxxx_x_._x_x__x__x_x_x_xxxxx_x__;
		}

		static string DecodeString(string text, string key)
		{
			// Keys need four or more characters; the XOR mask for position i is (seed + 7·i) mod
			// 255.
			char seed = (char)(key[0] + key[1]
			+ key[2] + key[3]);

			char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i]^((seed + i * 7) % 255));
			}

			return new string(chars);
		}
	}
}
