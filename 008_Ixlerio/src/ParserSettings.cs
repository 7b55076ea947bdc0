using SkiaSharp;

namespace Ixlerio;

public static class ParserSettings
{
	public static string
	Text1 = Decode("j}dg$\n\u0003UU/<<x)\u000C\u000E\u0010\u000Báîà»ÿÌÇ\u009EÿÐ©ª¸¾¤\u0086\u009E\u0083¤o}g4", "GìÄ\t\u000E@£");

	public static int
	Number1 = 600;

	public static bool
	Flag01 = true,
	Flag02 = true,
	Flag03 = true,
	Flag04 = false,
	Flag05 = true,
	Flag06 = true,
	Flag07 = false,
	Flag08 = false,
	Flag09 = true,
	Flag10 = false,
	Flag11 = false,
	Flag12 = false,
	Flag13 = true,
	Flag14 = true,
	Flag15 = false,
	Flag16 = false,
	Flag17 = true,
	Flag18 = false;

	public static _xxx___x_xxxx_xxxxx_
	Alignment1 = _xxx___x_xxxx_xxxxx_.Left,
	Alignment2 = _xxx___x_xxxx_xxxxx_.Center;

	public static string
	Text2 = Decode(".\u0003\u0014\u001Bæù", "\u00123â?i'ó\u0015Öþ\nÅÏ");

	public static string
	Text3 = Decode("", "\u0085mI&zaöh\u001Aç\u0091§n£");

	public static string
	Text4 = Decode("üÊÛÍ", "!1}Ø");

	public static SKEncodedImageFormat
	ImageFormat = SKEncodedImageFormat.Webp;

	public static string
	Text5 = Decode("\räêÿ", "");

	public static int
	Number2 = 100;

	public static bool
	Flag19 = false;

	public static string
	Text6 = Decode("", "");

	public static _x___xx__xxxx__xxxxxxxx
	Mode1 = _x___xx__xxxx__xxxxxxxx._xxx____xx__xxxx__x_xxx_;

	public static bool
	Flag20 = false,
	Flag21 = false,
	Flag22 = true,
	Flag23 = false,
	Flag24 = false;

	public static _xxxx__x_xxxx___xx___xxx
	Mode2 = _xxxx__x_xxxx___xx___xxx.__xx___x____xxxx__xxxx__;

	public static int
	Number3 = 300;

	public static bool
	Flag25 = true,
	Flag26 = true;

	public static float
	Factor1 = 1.6f;

	public static readonly float
	Factor2 = 1.2f;

	public static bool
	Flag27 = true,
	Flag28 = true,
	Flag29 = true,
	Flag30 = true,
	Flag31 = false,
	Flag32 = true,
	Flag33 = false,
	Flag34 = false,
	Flag35 = true,
	Flag36 = true;

	public static int
	Number4 = 4,
	Number5 = 300;

	public static bool
	Flag37 = true,
	Flag38 = false,
	Flag39 = true,
	Flag40 = true;

private static string Decode(string text, string key)
{
    char seed = (char)(key[00] + key[01] + key[02] + key[03]);
	char[] chars = text.ToCharArray();
	for (int i = 00; i < chars.Length; i++)
	{
        chars[i] = (char)(chars[i] ^ ((seed + (i * 07)) % 255));
    }

    return new string(chars);
}
}
