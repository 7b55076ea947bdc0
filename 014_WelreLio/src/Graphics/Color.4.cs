/*
 * Packs ARGB colours into _v and reads them back: the FromArgb overloads check that each channel
 * is in 0–255 and shift it into place, while the accessors and formatters pull channels back out.
 * Equality and hashing use only _v.
 */
using System;

namespace WelreLio.Graphics
{
    public partial struct Color {

        /// <summary>
        /// Any object that is not a Color, null included, compares unequal.
        /// </summary>
        public override bool Equals(object o) => o is Color b ? (this == b) : false;

		public override int GetHashCode() => _v.GetHashCode();


        public override string ToString() => string.Format(Decode("ò×Ó©¿ô\u0080£Ô\u008BÇ\u0083*-F&Y\u0018M\u001B\u001E\u0002q(h\u001CDO4@ÿ¸ïÄ", ""), A, R, G, B);

		/// <summary>
		/// Each channel becomes two uppercase hex digits after the decoded prefix, so R 255, G 0, B
		/// 128 gives FF0080.
		/// </summary>
		public string ToHexString() => Decode("B", "\u009E@ÀÁ¨õìõr\u0084îq3ò") + $"{R:X2}{G:X2}{B:X2}";



		/// <summary>
		/// Alpha is formatted with the current culture, so its decimal separator can change from
		/// one culture to another.
		/// </summary>
		public string ToRgbaString(double alpha) =>
			Decode("µ©·½Ë", "G\u0001\u001Ccd\tõ") + $"{R}"
			+ Decode("\\", "\u001CÄ\u001BtÞ:y\u001C{n¿q¼") + $"{G}"
			+ Decode("g", "\u0083|=\u000E\rs\u001BsO,k¨") + $"{B}"
			+ Decode("\u009E", "è\u001EFe") + $"{alpha}"
			+ Decode("ê", "");


		static void ValidateRgb(int red, int green, int blue) {
			if (red > 255 || red < 0)
				throw CreateArgumentException(red, Decode("ØÔÜ", "\u0015XíO+p\n\u001Ey"));

			if (green > 255 || green < 0)
				throw CreateArgumentException(green, Decode("ÁßÑÞ¬", ""));

			if (blue > 255 || blue < 0)
				throw CreateArgumentException(blue, Decode("", "íKVXÌ"));
		}

		static ArgumentException CreateArgumentException(int value, string paramName) => new ArgumentException(
			string.Format(
				Decode("", "\u000BX\u0002\u0086")
				+ Decode("F\u001B\u0015\u0017÷ì°ññ×\u008C\u0094ÁðµèøýÃ\u0090Ã\u0084&(|~rQGV\u0019\"\"n2.\u0006\u000B\u0005\u001D\r¦âæ»ÇØÅÖÒå¸¼úÑÈ\u008E\u0098\u0099", "º`ßk=È\u0005àô")
				+ Decode("", "92\u0093z¸Ñ6\u009C"),
				value, paramName)
			);

		static void ValidateArgb(int alpha, int red, int green, int blue) {
			if (alpha > 255 || alpha < 0)
				throw CreateArgumentException(alpha, Decode("icfuE", "N2\u0099í³ N"));

			ValidateRgb(red, green, blue);
		}

		public static Color FromArgb(int red, int green, int blue) => FromArgb(255, red, green, blue);

		/// <summary>
		/// For example, (255, 1, 2, 3) packs to the int 0xFF010203. When alpha is 128 or more, that
		/// int is negative and is sign-extended into the long _v, but the byte getters and ToArgb
		/// still read only the low 32 bits.
		/// </summary>
		public static Color FromArgb(int alpha, int red, int green, int blue) {
			ValidateArgb(alpha, red, green, blue);

			return new Color
			{
				_v = (alpha << 24) | (red << 16) | (green << 8) | blue
			};
		}

		public static Color FromArgb(int alpha, Color baseColor) => FromArgb(alpha, baseColor.R, baseColor.G, baseColor.B);

		public int ToRgb() => (int)_v & 0xffffff;
		public int ToArgb() => (int)_v;


		static string Decode(string text, string key) {
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; ++i)
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			return new string(chars);
		}


		/// <summary>
		/// Splits the int into its four bytes, so 8900346 (0x87CEFA) gives alpha 0, R 135, G 206, B
		/// 250, which is why LightSkyBlue is wrapped in FromArgb(255, …).
		/// </summary>
		public static Color FromArgb(int argb) => FromArgb(argb >> 24 & 255, argb >> 16 & 255, argb >> 8 & 255, argb & 255);
		/// <summary>
		/// The cast keeps the uint's bit pattern, so 0xFF000000 comes out as alpha 255.
		/// </summary>
		public static Color FromArgb(uint argb) => FromArgb((int)argb);
	}
}
