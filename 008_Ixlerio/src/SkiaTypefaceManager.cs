/*
 * Resolves SkiaSharp typefaces for FpFont requests and caches the results. The public GetTypeface
 * turns a font into a TypefaceCacheKey, then the private overload looks that key up under a lock
 * or builds a typeface by family name, by Fonts.MatchFamily, or by per-character matching. Each
 * cached result keeps three flags that compare the typeface it got with the one it asked for.
 * Results from per-character matching are returned without being cached. A shared Instance
 * supplies the fallback face names that key building uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using Ixlerio.Text.Fonts;
using SkiaSharp;
using WelreLio;
using WelreLio.Sys;
using WelreLio.Utils.Diag;
using WelreLio.UI;

namespace Ixlerio
{
	public class SkiaTypefaceManager : ISkiaTypefaceManager
	{
		const int DefaultWeight = 400;

		/// <summary>
		/// Field initializers run before this body, so both face arrays are already filled when
		/// their first entries are read here.
		/// </summary>
		public SkiaTypefaceManager()
		{
			NormalFace = familyNames[0];
			SpecialFace = DefaultSansSerefFamilyNames[0];
			installedFamilyNames = SKFontManager.Default.GetFontFamilies();
		}

		public string NormalFace
		{
			get;
			private set;
		}

		public string SpecialFace
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns the first entry that Fonts reports as available. Only the first entry is passed
		/// to NeedFace before the scan. A null array gives null.
		/// </summary>
		public string GetFirstAvailableFontFamilyName(string[] families, bool insertDefaultSansSerif)
		{
			if (families == null)
			{
				return null;
			}
			Fonts.NeedFace(families[0]);
			string name = null;
			foreach (string name2 in families)
			{
				if (Fonts.IsFontFamilyAvailable(name2))
				{
					name = name2;
					break;
				}
			}
			if (name == null && insertDefaultSansSerif)
			{
				// The recursive call passes false, so the fallback list is tried only once and
				// cannot recurse again.
				name = GetFirstAvailableFontFamilyName(DefaultSansSerefFamilyNames, false);
			}
			return name;
		}

		public void ClearCache()
		{
			lock (lck)
			{
				typefaceCache.Clear();
			}
		}

		/// <summary>
		/// Builds the cache key for a font. For an Alternative font, every field except
		/// onlyDefaultSans keeps its default.
		/// </summary>
		TypefaceCacheKey GetTypefaceCacheKey(FpFont idoc, bool fakeBold)
		{
			TypefaceCacheKey result = default(TypefaceCacheKey);
			result.onlyDefaultSans = idoc.Alternative;
			if (result.onlyDefaultSans)
			{
				return result;
			}
			if (idoc.Family != null)
			{
				result.family = idoc.Family;
				result.symbol = idoc.IsSpecial;
			}
			else
			{
				// If the font has no family, the shared instance's SpecialFace is used, and symbol
				// stays false.
				result.family = Instance.SpecialFace;
			}
			if (idoc.RequireMatch)
			{
				result.requireMatch = idoc.RequireMatch;
				if (SkiaFonts.FontManager.IsEmoji(TextElements.GetCodepoints(idoc.Font)))
				{
					// An emoji request is moved to the default typeface, but requireMatch stays
					// set in the key.
					result.onlyDefaultSans = true;
				}
			}
			else if (idoc.Italic || fakeBold)
			{
				// For italic or fake-bold text that does not need a character match, the given
				// family is replaced with NormalFace.
				result.family = Instance.NormalFace;
			}
			result.fontWeight = idoc.fontWeight;
			result.fontWidth = SKFontStyleWidth.Normal;
			result.fontSlant = ((idoc.Slant == FpFont.FontSlant.Italic) ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright);
			return result;
		}

		public SKTypeface GetTypeface(FpFont idoc, bool fakeBold, out bool foundFamily, out bool foundWeight, out bool foundSlant)
		{
			TypefaceCacheKey typefaceCacheKey = GetTypefaceCacheKey(idoc, fakeBold);
			return GetTypeface(typefaceCacheKey, idoc.Font, idoc.FontSize, out foundFamily, out foundWeight, out foundSlant);
		}

		SKTypeface GetTypeface(TypefaceCacheKey key, string requested, int normalWeight, out bool foundFamily, out bool foundWeight, out bool foundSlant)
		{
			SKTypeface result;
			lock (lck)
			{
				TypefaceCacheKeyValue typefaceCacheKeyValue;
				// A hit returns the stored typeface and flags without touching Skia again.
				if (typefaceCache.TryGetValue(key, out typefaceCacheKeyValue))
				{
					foundFamily = typefaceCacheKeyValue.foundFamily;
					foundWeight = typefaceCacheKeyValue.foundWeight;
					foundSlant = typefaceCacheKeyValue.foundSlant;
					result = typefaceCacheKeyValue.Typeface;
					return result;
				}
				SKTypeface sKTypeface;
				if (key.onlyDefaultSans)
				{
					sKTypeface = SkiaFonts.FontManager.GetDefaultTypeface();
				}
				else
				{
					int num = key.fontWeight;
					// A weight of 0 means unset. Only the lookup uses 400; the key keeps 0.
					if (num == 0)
					{
						num = DefaultWeight;
					}
					// Installed families are loaded directly. Any other family goes through
					// Fonts.MatchFamily, which also receives the symbol flag.
					if (installedFamilyNames.Contains(key.family))
					{
						sKTypeface = SKTypeface.FromFamilyName(key.family, num, (int)key.fontWidth, key.fontSlant);
					}
					else
					{
						sKTypeface = Fonts.MatchFamily(key.family, num, (int)key.fontWidth, key.fontSlant, key.symbol);
					}
					if (key.requireMatch)
					{
						char c = requested[0];
						// A lone surrogate cannot be matched as one char, so EmptyTypeface is
						// returned with all flags false.
						if (char.IsSurrogate(c))
						{
							foundFamily = false;
							foundWeight = false;
							foundSlant = false;
							result = SkiaFonts.EmptyTypeface;
							return result;
						}
						sKTypeface = SkiaFonts.FontManager.MatchCharacter(sKTypeface, key.family, key.fontWeight, SKFontStyleWidth.Normal, key.fontSlant, null, requested, 0);
						if (sKTypeface == null)
						{
							Log.ErrorWriteLine(LogFormat.Format(Decrypt("\u008A±¯¶\u0090\u0080\u0092\u0098gnq]M[cCL,\"4z\u0013\r\u001B\u0003\u000Fêîö¹ÎÒÂÙ\u009C¥¥£ø\u0099\u00A0×", "À®2,\u0012Yï\u0005£!") + key.family + Decrypt("\u009F\u0091÷", "\u0004C$TE÷E") + string.Format("{0}", key.fontWeight) + Decrypt("p\u0011\r6V", "") + string.Format("{0}", key.fontSlant) + Decrypt("", "¯êg\\ä\u0088¦¶") + requested + Decrypt("%jzhR\\l^\\6q", "\u0008r\u009Eë") + string.Format("{0}", (int)c) + Decrypt("µðÆÄ\u008B", "íú7un&»H\u009BñNDa") + string.Format("{0}", requested.Length) + Decrypt("%!3oRAAQ\u001D .48\u0015\u000B\u001A!\u0005óï÷ùüÃ\u008D\u0099\u009B°¬±³§Å", "â`¶\u000BÒ¸[Ü-1I\u0008¦") + string.Format("{0}", SkiaFonts.EmptyTypeface != null)), 176);
							// Without this, the IsBold and IsItalic reads below would run on a
							// null typeface.
							sKTypeface = SkiaFonts.EmptyTypeface;
						}
						foundFamily = false;
						// In this path the flags mean the weight needed synthetic bold (requested
						// weight above 450 on a non-bold face) or synthetic slant. This result is
						// not cached.
						foundWeight = !sKTypeface.IsBold && key.fontWeight > 450;
						foundSlant = !sKTypeface.IsItalic && key.fontSlant != SKFontStyleSlant.Upright;
						result = sKTypeface;
						return result;
					}
				}
				// foundFamily is true when the resolved family differs from the requested one.
				// Such a family is then passed to NeedFace unless it is a symbol font or null.
				foundFamily = (sKTypeface.FamilyName != key.family);
				// normalWeight is the caller's value. The public overload passes the font's
				// FontSize here.
				foundWeight = (key.fontWeight != normalWeight && key.fontWeight - sKTypeface.FontWeight > FontWeights.BoldWeightDiff);
				foundSlant = (sKTypeface.FontSlant == SKFontStyleSlant.Upright && key.fontSlant != SKFontStyleSlant.Upright);
				if (foundFamily && !key.symbol && key.family != null)
				{
					Fonts.NeedFace(key.family);
				}
				TypefaceCacheKeyValue value = new TypefaceCacheKeyValue
				{
					foundFamily = foundFamily,
					foundWeight = foundWeight,
					foundSlant = foundSlant,
					Typeface = sKTypeface
				};
				typefaceCache.Add(key, value);
				result = sKTypeface;
			}
			return result;
		}

		public SKTypeface FindTypeface(string family)
		{
			TypefaceCacheKey key = default(TypefaceCacheKey);
			key.family = family;
			bool flag;
			bool flag2;
			bool foundSlant;
			return GetTypeface(key, null, DefaultWeight, out flag, out flag2, out foundSlant);
		}

		public SKTypeface FindTypeface(string family, bool isSpecial, char character)
		{
			TypefaceCacheKey key = default(TypefaceCacheKey);
			key.family = family;
			if (isSpecial)
			{
				key.onlyDefaultSans = true;
			}
			else
			{
				key.requireMatch = true;
			}
			bool flag;
			bool flag2;
			bool foundSlant;
			return GetTypeface(key, character.ToString(), DefaultWeight, out flag, out flag2, out foundSlant);
		}

		/// <summary>
		/// XORs each char with (c + i*7) % 255, where c is the sum of the key's first four chars.
		/// </summary>
		static string Decrypt(string t, string ___)
		{
			char c = (char)(___[0] + ___[1] + ___[2] + ___[3]);
			char[] array = t.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		static readonly ILogger Log = LogManager.GetTypeLogger(Decrypt("$\u0013\u0007å¥ÆàÐÂ\u0080áÅ³¯·¹¼\u0083\u00A0\u0095\u0095bmtj", "jòT½\u0006\u009E\u001BvÎ&"));

		public static readonly SkiaTypefaceManager Instance = new SkiaTypefaceManager();

		string[] installedFamilyNames;

		string[] familyNames = new string[]
		{
			Decrypt("", "I/¡¢¡¥")
		};

		string[] DefaultSansSerefFamilyNames = new string[]
		{
			Decrypt("¨mk\u007Fcq", "")
		};

		object lck = new object();

		/// <summary>
		/// All reads and writes are guarded by lck. ClearCache empties it.
		/// </summary>
		Dictionary<TypefaceCacheKey, TypefaceCacheKeyValue> typefaceCache = new Dictionary<TypefaceCacheKey, TypefaceCacheKeyValue>();

		private struct TypefaceCacheKey
		{
			public bool onlyDefaultSans;

			public bool requireMatch;

			public bool symbol;

			public string family;

			public int fontWeight;

			public SKFontStyleWidth fontWidth;

			public SKFontStyleSlant fontSlant;

			public override bool Equals(object obj)
			{
				SkiaTypefaceManager.TypefaceCacheKey typefaceCacheKey = (SkiaTypefaceManager.TypefaceCacheKey)obj;
				// Keys are equal when the families match and Sum agrees. Sum packs the flags,
				// width, slant and weight into one int.
				return this.family == typefaceCacheKey.family && this.Sum() == typefaceCacheKey.Sum();
			}

			private int Sum()
			{
				// Example: requireMatch only, Normal width (5), Italic slant (1), weight 700 gives
				// 2 + 50 + 100 + 700000 = 700152.
				return (this.onlyDefaultSans ? 1 : 0) + (this.requireMatch ? 2 : 0) + (this.symbol ? 4 : 0) + (int)this.fontWidth * 10 + (int)this.fontSlant * 100 + this.fontWeight * 1000;
			}

			public override int GetHashCode()
			{
				return this.Sum() ^ ((this.family == null) ? 0 : this.family.GetHashCode());
			}
		}

		/// <summary>
		/// A class rather than a struct, so a cache hit reads a shared instance.
		/// </summary>
		private class TypefaceCacheKeyValue
		{
			public SKTypeface Typeface;

			public bool foundFamily;

			public bool foundWeight;

			public bool foundSlant;
		}

	}
}
