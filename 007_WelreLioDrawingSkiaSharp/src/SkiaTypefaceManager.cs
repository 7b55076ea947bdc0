/*
 * Resolves Skia typefaces by family name, by character or from an embedded font, caching
 * whole-family lookups. The constructor picks the first of eight preferred families that the
 * default font manager reports as installed, throwing if none is, and that family's typeface
 * becomes the fallback for high surrogates. Lookups without a character go through a concurrent
 * cache keyed on family, embedded flag and a fixed normal style.
 */
using WelreLio;
using WelreLio.SkiaCommon;
using System;
using System.Collections.Concurrent;
using System.Linq;
using SkiaSharp;

namespace WelreLio.Drawing.SkiaSharp;

public sealed class SkiaTypefaceManager : ISkiaTypefaceManager
{
	private SKTypeface defaultTypeface;

	private string defaultFamilyName;

	private ConcurrentDictionary<TypefaceKey, SKTypeface> typefaceCache = new ConcurrentDictionary<TypefaceKey, SKTypeface>();

	private string[] preferredFamilies = new string[8]
	{
		DecodeString("=\u000E\u000Cìí÷ºñÚÀ", "ÞWáXnÇè"),
		DecodeString("vN5 6z2,O1\u0012ðãûú\u0080éËÚ", "\u0011ä\u009E¢èëÊv "),
		DecodeString("", "\u0007^\u008A«\u001BZêR¾\"ØÍÂ£"),
		DecodeString("TFFG]K/.5{,\u000C\u0005\u0012", "¾äi\u000F\u001FõÀÇ"),
		DecodeString("TjEDPZb\u000E\"60\u0001\t", "Ué\u0006Ò1\u0019D²½Ìü«¶ý"),
		DecodeString("eQW4,$>=\u0004", "ª\u008B{{\u0080\u008EÁdýo4:Ù²\u008A¦÷"),
		DecodeString("Rl|tOH", "\u0082mÖ?ð¯ÂLF~j"),
		DecodeString("j% !0|6#", "XIÅÑl>,\u009A\u0012")
	};

	public SkiaTypefaceManager()
	{
		string[] fontFamilies = SKFontManager.Default.GetFontFamilies();
		defaultFamilyName = null;
		string[] candidates = preferredFamilies;
		foreach (string fontName in candidates)
		{
			if (fontFamilies.Any((string family) => family == fontName))
			{
				defaultFamilyName = fontName;
				break;
			}
		}
		if (defaultFamilyName == null)
		{
			throw new Exception(DecodeString("\u0008\"t(\u0017\0\u0004\u0016\u001Céé³þÄÎÎÃÑ°ë´¶\u008E\u0093Î\u009C\u008F$jdxIKOWP&d", "KS\u009A\r«A\u001AkÁG["));
		}
		defaultTypeface = SKTypeface.FromFamilyName(defaultFamilyName);
	}

	private static string DecodeString(string encoded, string key)
	{
		// Each character is XORed with the sum of the key's first four characters plus seven times
		// its index, taken modulo 255.
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = encoded.ToCharArray();
		for (int num = 0; num < array.Length; num++)
		{
			array[num] = (char)(array[num] ^ (c + num * 7) % 255);
		}
		return new string(array);
	}

	public SKTypeface GetTypeface(string familyName)
	{
		return GetTypeface(familyName, useEmbeddedFont: false, '\0');
	}

	public SKTypeface GetTypefaceForCharacter(string familyName, bool useEmbeddedFont, char character)
	{
		return GetTypeface(familyName, useEmbeddedFont, character);
	}

	private SKTypeface GetTypeface(string familyName, bool useEmbeddedFont, char character)
	{
		TypefaceKey key = new TypefaceKey
		{
			UseEmbeddedFont = useEmbeddedFont,
			FamilyName = familyName,
			Weight = SKFontStyleWeight.Normal,
			Width = SKFontStyleWidth.Normal,
			Slant = SKFontStyleSlant.Upright
		};
		// The cache is read only when character is '\0'; non-embedded character matches return
		// early and are never stored, so they reach the font manager on every call.
		if (character == '\0' && typefaceCache.ContainsKey(key))
		{
			return typefaceCache[key];
		}
		SKTypeface val2;
		if (key.UseEmbeddedFont)
		{
			val2 = SkiaFontProvider.Fonts.CreateEmbeddedTypeface();
		}
		else if (character != 0)
		{
			// 0xD800 to 0xDBFF is the high-surrogate range; a lone half of a pair cannot be
			// matched by itself, so the default typeface is returned.
			if (character >= 55296 && character <= 56319)
			{
				return defaultTypeface;
			}
			val2 = SkiaFontProvider.Fonts.FontManager.MatchCharacter(key.FamilyName, key.Weight, key.Width, key.Slant, null, character);
			return val2;
		}
		else
		{
			val2 = SKTypeface.FromFamilyName(key.FamilyName, (int)key.Weight, (int)key.Width, key.Slant);
		}
		typefaceCache[key] = val2;
		return typefaceCache[key];
	}

	/// <summary>
	/// Default struct equality compares all five fields, so embedded and system lookups for the
	/// same family get separate cache entries.
	/// </summary>
	private struct TypefaceKey
	{
		public bool UseEmbeddedFont;

		public string FamilyName;

		public SKFontStyleWeight Weight;

		public SKFontStyleWidth Width;

		public SKFontStyleSlant Slant;
	}
}
