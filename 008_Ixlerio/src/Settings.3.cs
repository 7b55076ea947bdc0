namespace Ixlerio
{
	public static class Settings
	{
		public static string Text1 = Decode("Q43>osL\u000C\u001E\u0016\u000Bõ£àóÇËÂÖ×«â°µ\u008CÇ¨\u0099\u0092b`v\\NF[lT48}", "");

		public static int Number1 = 600;

		public static bool Flag1 = true;

		public static bool Flag2 = true;

		public static bool Flag3 = true;

		public static bool Flag4 = false;

		public static bool Flag5 = true;

		public static bool Flag6 = true;

		public static bool Flag7 = false;

		public static bool Flag8 = false;

		public static bool Flag9 = true;

		public static bool Flag10 = false;

		public static bool Flag11 = false;

		public static bool Flag12 = false;

		public static bool Flag13 = true;

		public static bool Flag14 = true;

		public static bool Flag15 = false;

		public static bool Flag16 = false;

		public static bool Flag17 = true;

		public static bool Flag18 = false;

		public static __x___x__x__x_____xx_xx_ Alignment1 = __x___x__x__x_____xx_xx_.Left;

		public static __x___x__x__x_____xx_xx_ Alignment2 = __x___x__x__x_____xx_xx_.Center;

		public static string Text2 = Decode("3ìéèóî", "íl¬sñ");

		public static string Text3 = Decode("ÂäüíÓ", ":u.¦\u0001\u0004·@åÊÔ");

		public static string Text4 = Decode("aY.:", "\u0012vN^¯ã#n-W¢");

		public static SkiaSharp.SKEncodedImageFormat ImageFormat = SkiaSharp.SKEncodedImageFormat.Webp;

		public static string Text5 = Decode("E\\\"7", "x`]û (á£*");

		public static int Number2 = 100;

		public static bool Flag19 = false;

		public static string Text6 = Decode("", "\u0083-È]Ú");

		public static __xx_x___x____xx_____x_ Mode1 = __xx_x___x____xx_____x_.__xx__xxx_x_xxxxxxxxx_xx;

		public static bool Flag20 = false;

		public static bool Flag21 = false;

		public static bool Flag22 = true;

		public static bool Flag23 = false;

		public static bool Flag24 = false;

		public static ________x__x__xx_x__x___ Mode2 = ________x__x__xx_x__x___.__x_xxx_x_x_x__xxxx_xxx;

		public static int Number3 = 300;

		public static bool Flag25 = true;

		public static bool Flag26 = true;

		public static float Factor1 = 1.6f;

		public static readonly float Factor2 = 1.2f;

		public static bool Flag27 = true;

		public static bool Flag28 = true;

		public static bool Flag29 = true;

		public static bool Flag30 = true;

		public static bool Flag31 = false;

		public static bool Flag32 = true;

		public static bool Flag33 = false;

		public static bool Flag34 = false;

		public static bool Flag35 = true;

		public static bool Flag36 = true;

		public static int Number4 = 4;

		public static int Number5 = 300;

		public static bool Flag37 = true;

		public static bool Flag38 = false;

		public static bool Flag39 = true;

		public static bool Flag40 = true;

		private static string Decode(string text, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
