/*
 * Holds process-wide settings as public static fields: flags, integer and float values, two
 * alignment values, an SkiaSharp encoded-image format and several strings. Each string is produced
 * when the class is first touched by passing two literals through DecodeString, which XORs the
 * first literal with a key derived from the second. Every field except one is writable, so any
 * code can change a setting at runtime and every later reader sees the new value.
 */
using SkiaSharp;

namespace Ixlerio
{
	public static class __xxx_xx_x_xxx_x_x_x_xx
	{
		/// <summary>
		/// Like the other string fields, this value is computed once, during type initialization,
		/// before any member of the class can be read.
		/// </summary>
		public static string _xx____x_x_x_x__xxxx__x = DecodeString("ÉÜÛÆ\u0087ëä´¶\u008E\u0093\u009DÛ\u0088lnpkAN@\u001B_,'~\u001F0\t\n\u0018\u001EÄæþãÄÌÜÀ\u0095", "");

		public static int __xxxxx___xx_x_xxx_x____ = 600;

		public static bool ___xxx__x_xxx____x__xx__ = true;

		public static bool __x______x____xx_xxxx_x_ = true;

		public static bool __x___xx_x__x___xx_xxx__ = true;

		public static bool __x_xx_x_xxx_xx_x_xx___ = false;

		public static bool _xx_x_x_______xx_xxxx_x_ = true;

		public static bool __x_x___xxxx_______xxxx_ = true;

		public static bool _xx_xxx_x___x_x_xxx_x__x = false;

		public static bool ___xx__x_xx_x__xxx__x__x = false;

		public static bool __xx__xxxx_xxxx__x_x_ = true;

		public static bool _xx_xx__x__xx__x_xxxxxx_ = false;

		public static bool ____xx__xx___xx__x__x__ = false;

		public static bool _x__xxx_xx____x_xx__xx__ = false;

		public static bool ____x_x____x______xx_x_ = true;

		public static bool __xx__xx_x____xx___x = true;

		public static bool __x_xxx_x_x_xx_xx__x_ = false;

		public static bool _xx_x___________x___xxx_ = false;

		public static bool _x__x_x__x_xxxx_x__x_xxx = true;

		public static bool _xxx_xx__xx__xxxxx_xx = false;

		public static _xxx_____x_xxxxx___xxx_x _xx_xxxx_x__xxx___xxxx_ = _xxx_____x_xxxxx___xxx_x.Left;

		public static _xxx_____x_xxxxx___xxx_x _xxx__xxxxxx___x___x__x = _xxx_____x_xxxxx___xxx_x.Center;

		public static string ___x_xxx_x__xxx__x___xx_ = DecodeString("", "\u00986e$:ò8ð\u0011ú°öáÜ");

		public static string ___x_xxx_xxx_xx_xxxxxx_x = DecodeString("ìÞÖËµ", "");

		public static string _xx_xx__xxxxx__x_______x = DecodeString("\u0084²³\u0095", "\u001Cc\u0011@bM%bÝìÃÆ");

		/// <summary>
		/// SkiaSharp's encoded-image format defaults to WebP here, and callers may reassign it.
		/// </summary>
		public static SKEncodedImageFormat __x_xxx_xx_xx_x_x_x_xxx_ = SKEncodedImageFormat.Webp;

		public static string __x_x__xx__x__xx___x_x_x = DecodeString("\u000Eååþ", "ád\u0012!n£¹¾Ë §ð");


		public static int _xxxx_xxx_x_x__________ = 100;

		public static bool ______x__x_x_x___x____x = false;

		public static string _xxxx__xxxxx_xxx__xx_x = DecodeString(".\u0003\të¦öüÔÂÍÁÙ§", "Ä#c$êDjxs");

		public static _________xxx__x__xx_x_ __x_x__xx____xx___xx_xx = _________xxx__x__xx_x_.__xx_xxx_xxx___x__xxxxxx;


		public static bool ____x______x___xx_x = false;

		public static bool ____xxx__xxxx_xxxx_xxx__ = false;

		public static bool _x_xx_x_x_x_x_xxx_x_x = true;

		public static bool _x_x____xx_xx__x__xx_xx_ = false;

		public static bool __x_xxx___xx_x__xx___xx = false;

		public static __xx__xx____x__xxxxx_x__ ____xxxxx_x____xxxxx_x = __xx__xx____x__xxxxx_x__._xx_x_xxx__xx__x_xx_xx;

		public static int _x_x_xx_xx_____x_x_x__x = 300;

		public static int _x_x__xx_x_x_xx____xxxx = 612;

		public static int __x____x_x____x__x_____x = 792;

		public static bool _x_x__xxx_xxx_xx_xxx_xx = true;

		public static bool __________xxxxxxxx_x___x = true;

		public static int _x_____x__x_x_xx_x_x__x = 60;

		public static int _x__x_xx___xx___x_xxxxx_ = 60;

		public static int ___xx_x_x_x_xxxxx_x_x = 60;

		public static int _xxx_x__xxx_x__xx___x_x = 60;

		public static float _xxx_x_xxx_____x_xxx__ = 1.6f;

		/// <summary>
		/// Unlike the other fields, this one is readonly, so its 1.2 value is fixed once the type
		/// initializer has run.
		/// </summary>
		public static readonly float __xxx__xx___x_x__xxx_x_x = 1.2f;

		public static bool __xx__xxx_xxxxxx_xxxxx_ = true;

		public static bool __xxxx__xx____xx___x_x_ = true;

		public static bool ___xx_x__x__xxxx_x_x_xxx = true;

		public static bool _____xxx_x__x__xxx___xx_ = true;

		public static bool _xxx__x_xxx___x_xx_xxx = false;

		public static bool __x_xx_xxx_xx____x______ = true;

		public static bool ___x__x___x_x___x____xx = false;

		public static bool ___x_xxx__xx_xxx = false;

		public static bool __xxxxxx___x_x__xx_xx_ = true;

		public static bool ___x_x_xxxx_x_x_x____xx_ = true;

		public static int _x______xx_xx_xxx__xxx_ = 4;

		public static int _xxx__xx__xx____x__xxx = 300;

		public static bool __xxx______x___x_x_xx = true;

		public static bool __xx____xxx__xxxx__x_xx_ = false;

		public static bool _xx___x_xx_x____x__xxx__ = true;

		public static bool __xxx_xx____x_x__x___ = true;

		/// <summary>
		/// Reverses a per-character XOR. The first four characters of keySource form a seed, and
		/// each character of data is XORed with a mask that steps by 7 per position, so running the
		/// same routine twice gives back the input. keySource needs at least four characters,
		/// because indexing throws otherwise.
		/// </summary>
		private static string DecodeString(string data, string keySource)
		{
			// キーを生成
			var keyGen = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);

			// 複合化処理
			char[] ret = data.ToCharArray();

			// The output is always the same length as the input; only the character values change.
			for (int i = 0; i < ret.Length; i++)
			{
				// The mask is (seed + 7i) mod 255, so it lies between 0 and 254 and the XOR
				// changes only the low byte of each code unit. With a seed of 400, position 0 uses
				// 145 and position 1 uses 152.
				ret[i] = (char)(ret[i] ^ (char)((keyGen + (i * 7)) % 0xff));
			}

			// 復号化したデータを String に変換 (文字コードは UTF-16)
			return new string(ret);
		}
	}
}
