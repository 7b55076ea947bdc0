/*
 * Holds program-wide settings as public static fields: flags, counts, float factors, enum choices
 * and a SkiaSharp image encode format. A few string settings are built at type initialization by
 * passing literals through DecodeText. Static field initializers run in textual order before first
 * use of the class, and DecodeText is a static method, so it can be called from those
 * initializers. Every field except one float can be reassigned at run time, so any code that
 * changes one affects all later readers.
 */
using SkiaSharp;
using WelreLio.Sys;

namespace Ixlerio
{
    public static class _x_xxx__xx__xxx_xxx_xxx_
    {
		public static string ___x_x__x__xx__xx_xxxx_ = DecodeText("", "|n\u009Ca\u009B¡%");
		public static int __xxx___xx_xxx__xxx_x__x = 600;
		public static bool _xx___x_xx_xxx_x__xx_ = true;
		public static bool _xx__xx_xxx__x__xx____x_ = true;
		public static bool ___x_____x__xx____xx___ = true;
		public static bool _xx___xx__x__x_xx__xxx_x = false;
		public static bool _x___xx_x____xxxxxxx_ = true;
		public static bool __x_xx__xxx_x_x___x_xx_x = true;
		public static bool _x_xxxxxxx_x____x_x__x__ = false;
		public static bool ___x_x_xxxx_xx_xx_x_xxx = false;
		public static bool _x___x_x___x_xxx_x_x_x_ = true;
		public static bool _xxxx__x_xxxxxxxx___xxx = false;
		public static bool __xx_x_xx_x__x_xxxx__xx = false;
		public static
			bool ____xxx___xxx_xx__xxxx_x = false;
		public static bool ____x_xx____x___xxxxxxx = true;
		public static bool ___x_xxxxxx_x_xxx____x = true;
		public static bool ___xx_x________x_x_x__xx = false;
		public static bool _x_x__xxx_x_xx_x__x_xx_ = false;
		public static bool _xxxxxxxxxxxx_x_xx_x__x = true;
		public static bool _x_xxxx_x_xxxxxx______x = false;
		public static _xxxxxx__xx__x_x_x_xxx_ _xx__xxx______x_xxx_x_xx =
			_xxxxxx__xx__x_x_x_xxx_.Left;
		public static _xxxxxx__xx__x_x_x_xxx_ _x____x_xxx__x__x___x__x =
			_xxxxxx__xx__x_x_x_xxx_.Center;
		public static string _xxx_xx__xxx_____x_xx_xx = DecodeText("zW /*%", "BÂ|±\nÝï¹\u00860\u0083");
		public static string __xxx__x__xxxx__x__x__x = DecodeText("", "");
		public static string __xx________x___x_xx_xxx = DecodeText("qI^J", "ùÊ+5dÇ8");
		/// <summary>
		/// The encoded image format defaults to WebP and can be swapped for any other
		/// SKEncodedImageFormat member.
		/// </summary>
		public static SKEncodedImageFormat _x____xxx_xxxxx__xxx_x__ = SKEncodedImageFormat.Webp;
		public static string _xx__xx_x_x_x__xx__xxx__ = DecodeText("SNPI", "×K\u009Dcë÷qûÍ\u00107");
		public static int ____x_xx_____xx____xxx = 100;
		public static bool __x__xxxxxxxxxxxxx__x = false;
		public static string __x_x____xxxxxx_x__xxx__ = DecodeText("»w}\u007F:z@XVY5-+", "");
		public static _xx__xxx_xxx_xx_xxxx__x_ _xxx__x__x____x_xx_x____ = _xx__xxx_xxx_xx_xxxx__x_.____x_x_x_x__xx_xx_x_x;
		public static bool _xx_xxxxxx____xxx______x = false;
		public static bool __xxxxx__x_xxx_xx_xx__x = false;
		public static bool _xx__x___xxx_xx_xx_xx = true;
		public static bool __x__xx_xx___xxxxxxxx_x = false;
		public static bool ___x__xx__x__x__x__x_xx_ = false;
		public static
			_x_xx_xxx__x_xxx__xxxx _xx_xx_x_x_xxx___xxxxxxx =
				_x_xx_xxx__x_xxx__xxxx.__xx____xxx_xx_x__xxx_x;
		public static int _xxx___xxxxx_____xxxx__ = 300;
		public static bool _x__xxx__xxxx___x____xx =
			true;
		public static bool _x__x_x_x_x_x_x__x__xx__ = true;

		public static float __xxx_xx_x_xx___x_xx_xx =
			1.6f;
		/// <summary>
		/// This is the only readonly field here, so this value cannot be changed after type
		/// initialization.
		/// </summary>
		public static readonly float ___x___xxxxx___xx_xx_x_x = 1.2f;
		public static bool __x__x___xx_x_x____x____ = true;
		public static bool ______xxx_x_xx_xx_xx__xx = true;
		public static bool _x__x_xx__x_x___xx_xxxx_ = true;
		public static bool ______x____x_x_x_x______ = true;
		public static bool _xxx__xxxxxxx_xx__x___x = false;

		public static bool
			_xx__xx_x____xxx_xxx_xx_ =
				true;

		public static bool _x_x_______xxxxx__x_x = false;
		public static bool __xx_x__x______xxxx__x_x = false;
		public static bool _x__xxx_x__xxx__x___x_xx = true;
		public static bool _xxx_xxxxx__xx_xxx_xx__x = true;
		public static int ____xxx_x__xxxxxx___x_x_ = 4;
		public static int __x___x____x_x_xx__xxxx = 300;
		public static bool _x_xx_x__xxxxx___xxxx_x = true;
		public static bool _xx_x_xxx___x___x_x___xx = false;
		public static bool _xx____x____xxx_xxx___ = true;
		public static bool _x__x_xxxxxx_x__x_xx_xx_ = true;

		/// <summary>
		/// Reverses a per-character XOR mask. The result has the same length as text, and applying
		/// the same mask twice gives back the input.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			// Only the first four key characters are read, and key must have at least four. Their
			// int sum is truncated to char, so sums above 65535 wrap; for example, four characters
			// of 0x4000 sum to 0x10000, giving a seed of 0.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();

			for (int i = 0;
				i < chars.Length;
				i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

			return new string(chars);
		}
    }
}
