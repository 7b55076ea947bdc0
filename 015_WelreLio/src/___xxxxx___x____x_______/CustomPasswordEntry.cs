/*
 * A password entry that sets shared background and text colours on construction and, when two
 * flags both hold, passes itself, null and a transformed string to a helper.
 */
using System;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public class CustomPasswordEntry : PasswordEntry
	{
		public CustomPasswordEntry()
		{
			BackgroundColor = __xx___xx__xx_xxxxx_x_._x__x__x_xxxx_x_x_x_xx_;
			TextColor = __xx___xx__xx_xxxxx_x_._x_x__x__x_x_x_xxxxx_x__;

			if (_x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_._xx_x_x__xxxx___xxx__x && _xx__xx__x_x_xxx_xx_x_x_.
				_x_xxxxxx____x_x__xx)
			{
				_xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.
					________x__xxx_____x_x_x(this, null, DecodeString("Ýìï×ÏÜ\u0096è¯£°´\u0095\u009AÞ´\u0091hyftNZ\u001Eg_6?$5\u0013\u000C-\u0019\u0005", "ê|ö0ë¹í©= "));
			}
		}

		static String DecodeString(String text, String key)
		{
			// Sums the key's first four characters into the seed, then XORs position i with (seed
			// + 7·i) mod 255.
			Char seed = (Char)(key[0] + key[1]
			+ key[2] + key[3]);

			Char[] chars = text.ToCharArray();

			for (Int32 i = 0; i < chars.Length; i++)
			{
				chars[i] = (Char)(chars[i]^((seed + i * 7) % 255));
			}

			return new String(chars);
		}
	}
}
