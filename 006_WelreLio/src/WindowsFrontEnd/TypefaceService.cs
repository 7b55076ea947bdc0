/*
 * Resolves a font request to the directory that holds its file, and serves as the ITypefaceLocator
 * implementation. A font found on disk yields its parent directory. An embedded font is first
 * copied out of the assembly's manifest resources into a per-family directory, and that directory
 * is returned.
 */
using System;
using System.IO;
using System.Reflection;
using Ixlerio;
using SkiaSharp;
using WelreLio._xxxx__x_xxx_x_x_x___x__;

namespace WelreLio.WindowsFrontEnd;
internal sealed class TypefaceService : WelreLio._____x__x__x_xx___x_x_.ITypefaceLocator
{
	public string _xxx_x_x__x_x_x___xx_x_x(string familyName, int weight, int width, bool italic, bool exactMatch)
	{
		string text = Ixlerio.__x__xx_x_x__x_x___xxxx_.__xx___xxx_x_x___xx_xx_._x_x_xx__xxx_____xx_x(familyName, weight, width, italic ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright, exactMatch, out var isEmbedded);
		// When isEmbedded is true, text is a manifest resource name and also the file name written
		// inside the family directory. FileMode.Create overwrites any earlier copy, and
		// CreateDirectory does nothing if the directory already exists.
		if (isEmbedded)
		{
			Assembly assembly = Ixlerio.__x__xx_x_x__x_x___xxxx_.__xx___xxx_x_x___xx_xx_.___x_xx_____xxxx__xxxx_();
			text.Substring(text.LastIndexOf(Decode("f", "«¸:©¥")));
			string text2 = WelreLio._xxxx__x_xxx_x_x_x___x__._x_xx__xx__x_xxx___x_xx_._x____xxx_x__xxxxxx___.___x_x___x_x________x_x(familyName);
			Directory.CreateDirectory(text2);
			string text3 = Path.Combine(text2, text);
			using Stream stream = assembly.GetManifestResourceStream(text);
			using FileStream destination = new FileStream(text3, FileMode.Create);
			stream.CopyTo(destination);
			return text2;
		}
		return Directory.GetParent(text).FullName;
	}

	public bool ____x__x_x_xxxx__x_x__x(string fileName)
	{
		return Ixlerio.__x__xx_x_x__x_x___xxxx_.__xx___xxx_x_x___xx_xx_._x_xxxxxxxxx__x__x__xx_(fileName);
	}

	internal void Register()
	{
		WelreLio.WindowsFrontEnd.FrontEndPlatform._x__x_x__x_x___x__x_x._xxxxxxx__xx_xx__xx___x.____x_xx______xx_xxxxx_(this);
	}

	private static string Decode(string text, string key)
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
