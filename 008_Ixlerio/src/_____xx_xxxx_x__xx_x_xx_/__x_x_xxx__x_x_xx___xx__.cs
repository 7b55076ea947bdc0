/*
 * Resolves SkiaSharp typefaces for text styles and caches the results in a per-instance
 * dictionary. The style overload turns a style into a TypefaceKey through CreateKey and passes it
 * to ResolveTypeface; the name-only and per-character overloads build their keys directly.
 * ResolveTypeface works under cacheLock and returns a cached entry when the key matches. Otherwise
 * it loads the typeface, works out the substitution and synthetic bold and italic flags, and
 * stores them. Character-fallback lookups return before the store step, so they are recomputed on
 * every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio;
using WelreLio._____;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio.____x_x_xxx___x_x__xx___;

using Ixlerio._x______xx__xxxxxxx_xxx;

using SkiaSharp;

namespace Ixlerio._____xx_xxxx_x__xx_x_xx_
{
	public class __x_x_xxx__x_x_xx___xx__ : ISkiaTypefaceManager
	{

		#region static

		static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger logger =
			WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(
				DecodeString("±gsq9J\\\\V\u0014\u00151?3;\u0005\u0008\u00174áéïòùÑ", "4çòëE3"));

		#endregion

		#region public static properties

		/// <summary>
		/// Shared instance: CreateKey reads its family properties, not those of the instance doing
		/// the lookup.
		/// </summary>
		public static readonly __x_x_xxx__x_x_xx___xx__ ___x_x_x_x__xxxxx______x = new __x_x_xxx__x_x_xx___xx__();

		#endregion

		#region private properties

		/// <summary>
		/// Taken once in the constructor, so fonts installed later are not seen, and clearing the
		/// cache does not refresh this list.
		/// </summary>
		string[] installedFamilies = null;

		#endregion

		#region public properties

		public string _x_x__xxxx_xx_xxxx_x__x { get; private set; }
		public string _____x_x_xxxxxxx__x_x__x { get; private set; }

		#endregion

		const int DefaultWeight = 400;

		readonly string[] defaultFamilies = new[] { "" };

		readonly string[] fallbackFamilies = new[] { DecodeString("l*.<.\u000E", "5J³\u000B\u0091Ð") };

		readonly object cacheLock = new object();

		readonly Dictionary<TypefaceKey, TypefaceCacheEntry> cache = new Dictionary<TypefaceKey, TypefaceCacheEntry>();

		public __x_x_xxx__x_x_xx___xx__()
		{
			_x_x__xxxx_xx_xxxx_x__x = defaultFamilies[0];
			_____x_x_xxxxxxx__x_x__x = fallbackFamilies[0];
			installedFamilies = SKFontManager.Default.GetFontFamilies();
		}

		#region public functions

		/// <summary>
		/// Returns the first name that passes the check; a null array gives null.
		/// </summary>
		public string _x__x__x_xxx_x__xx____xx(
			string[] familyNames, bool useFallback)
		{
			if (familyNames == null)
				return null;

			// Indexes element 0 before the loop, so an empty array throws here rather than
			// returning null.
			______x_xxxxx__xxx_x____.___xxxx____xx_x_xxxx_x__(familyNames[0]);

			string found = null;

			foreach (string familyName in familyNames)
			{
				if (______x_xxxxx__xxx_x____._x_xx_xxxxxx__xxxx_xxx_(familyName))
				{
					found = familyName;
					break;
				}
			}

			if (found == null && useFallback)
			{
				// The recursive call passes false, so it stops after a single pass over
				// fallbackFamilies.
				found = _x__x__x_xxx_x__xx____xx(fallbackFamilies, false);
			}

			return found;
		}

		#endregion

		/// <summary>
		/// Drops every cached entry under the same lock that lookups use; later requests reload and
		/// cache again.
		/// </summary>
		public void _xxxx_xx_xx___xx_xx_x_x_()
		{
			lock (cacheLock)
			{
				cache.Clear();
			}
		}

		#region private functions

		/// <summary>
		/// Builds the cache key, so every style field that can change the resolved typeface has to
		/// end up in a field that Equals compares.
		/// </summary>
		TypefaceKey CreateKey(
			___xxx____x____xx___x__ style,
			bool forceDefaultFamily)
		{
			TypefaceKey key;

			key = new TypefaceKey();

			key.Emoji = style._x___xxx____xx________x_;

			if (key.Emoji != false)
			{
				// Emoji keys keep a null family, zero weight and default width and slant, so all
				// emoji styles share one cache entry.
				return key;
			}

			string familyName = style._x_xx_xxx_xxxx___xx_x_x;

			if (familyName != null)
			{
				key.FamilyName = familyName;
				key.Silent = style.___xx___xxxxx_xx_xxx____;
			}
			else
			{
				// A style without a family uses the shared instance's fallback family.
				key.FamilyName = ___x_x_x_x__xxxxx______x._____x_x_xxxxxxx__x_x__x;
			}

			if (style.__xx____x__x__xxx_xxx_xx != false)
			{
				key.CharacterFallback = style.__xx____x__x__xxx_xxx_xx;

				if (_xxxx__x__xx__xxxx_x____.___xxxx_xx___xx_x_x___x._xxxx__xx_xxx__xxx__x__(_xxxx_xx__x____xx____xx_._xx___xx_x__x__xxx___x__(
					style._x_xxx___xx__xx__x_x_x)))
				{
					key.Emoji = true;
				}
			}
			else if (style.__xx_xxx__xxx_xx__xxxx != false ||
					forceDefaultFamily != false)
			{
				// The default family replaces the style's family only when character fallback is
				// off.
				key.FamilyName = ___x_x_x_x__xxxxx______x._x_x__xxxx_xx_xxxx_x__x;
			}

			key.Weight = style._____x_x_xxx__x___xx___x;
			key.Width = SKFontStyleWidth.Normal;
			// Only that one style value maps to Italic; every other value yields Upright.
			key.Slant = (style.__xx_xxxxx_x______xxx_ ==
					___xxx____x____xx___x__.__xx__x_x___x___xxxxxxx_.__xx_xxxxx____x_xxxx_x) ?
					SKFontStyleSlant.Italic : SKFontStyleSlant.Upright;

			return key;
		}

		public SKTypeface __x____x__xxxx_xx_x_xx_(
			___xxx____x____xx___x__ style, bool forceDefaultFamily,
			out bool substituted,
			out bool fakeBold,
			out bool fakeItalic)
		{
			TypefaceKey key = CreateKey(style, forceDefaultFamily);

			return ResolveTypeface(key,
				style._x_xxx___xx__xx__x_x_x, style._xx___x___xx_xxx__x___xx,
				out substituted, out fakeBold, out fakeItalic);
		}

		SKTypeface ResolveTypeface(TypefaceKey key,
			string text, int regularWeight,
			out bool substituted,
			out bool fakeBold,
			out bool fakeItalic)
		{
			// The lookup, the load and the Add all run inside one lock, so two threads cannot both
			// miss and then both add the same key.
			lock (cacheLock)
			{
				TypefaceCacheEntry entry;

				if (cache.TryGetValue(key,
						out entry))
				{
					substituted = entry.Substituted;
					fakeBold = entry.FakeBold;
					fakeItalic = entry.FakeItalic;
					return entry.Typeface;

				}

				SKTypeface typeface;

				if (key.Emoji != false)
				{
					typeface =
						_xxxx__x__xx__xxxx_x____.___xxxx_xx___xx_x_x___x._xxx_xxx___x___xx_x_____();

				}
				else
				{
					int weight = key.Weight;
					// A weight of 0 is loaded as 400, but the key keeps 0, and the fake-bold
					// checks below compare against that stored value.
					if (weight == 0)
						weight = DefaultWeight;

					// Installed families load through SkiaSharp by name; any other name goes to
					// the custom resolver, which also receives the Silent flag.
					if (installedFamilies.Contains(key.FamilyName))
					{
						typeface =
							SKTypeface.FromFamilyName(key.FamilyName,
							weight,
							(int)key.Width,
							key.Slant);
					}
					else
					{
						typeface =
							______x_xxxxx__xxx_x____._xx_xxx_x__x___xx____xx_(
							key.FamilyName,
							weight,
							(int)key.Width,
							key.Slant,
							key.Silent
							);
					}

					if (key.CharacterFallback != false)
					{
						char character;

						// Only the first character drives the match, so text must be non-null and
						// non-empty here.
						character = text[0];

						// A surrogate half cannot be matched alone, so this returns the shared
						// typeface with all flags false and nothing cached.
						if (char.IsSurrogate(character))
						{
							substituted = false;
							fakeBold = false;
							fakeItalic = false;

							return _xxxx__x__xx__xxxx_x____.___x_valleren___x_;
						}

						typeface = _xxxx__x__xx__xxxx_x____.___xxxx_xx___xx_x_x___x._x_____x_xxxx_x_x_x_x_x(
							typeface,
							key.FamilyName,
							key.Weight,
							SKFontStyleWidth.Normal,
							key.Slant,
							null,
							text,
							0);

						// When the matcher finds nothing, a log entry is written and the shared
						// typeface is used instead, so the IsBold read below has a typeface to
						// work on.
						if (typeface == null)
						{
							logger.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
								DecodeString("¡\u0088\u0080¯zzt~~EHrT0\u001A$%7\u000B\u000BS\u0008äüúäóÁÏ\u0092×µ«¢õº\u008C\u0098Ñ¾F=", "ïüµDpb¿\u0015\u009C") +
								key.FamilyName +
								DecodeString("Y×½", "»Æ\u008Fgü\\ç\u009D") +
								$"{key.Weight}" +
								" of size " +
								$"{key.Slant}" +
								DecodeString("`& 1|\u0017\u000F\t\u000CE", "@µF\u0004!Åe") +
								text +
								DecodeString("´ýËÛÃÃý\u00AD\u00AD¡à", "çn\u000E0ùº¿") +
								$"{(int)character}" +
								"\" length is " +
								$"{text.Length}" +
								DecodeString("AEO\u0003\u000Eíåõ¹ÄÂÈÔÉ¯¾\u0085¡¯\u0083\u008B\u0095\u0098f*<8mCLPBb", "[&V\u0089Ûs\u00909ü") +
								$"{_xxxx__x__xx__xxxx_x____.___x_valleren___x_ != null}")
							);

							typeface = _xxxx__x__xx__xxxx_x____.___x_valleren___x_;
						}

						substituted = false;
						// For example, weight 700 on a non-bold face gives fake bold, while weight
						// 400 does not, because 400 is not above 450.
						fakeBold = !typeface.IsBold && key.Weight > 450;
						fakeItalic = !typeface.IsItalic && key.Slant != SKFontStyleSlant.Upright;

						return typeface;
					}
				}

				// Compares against the requested family name, so an emoji key, which has a null
				// name, counts as substituted whenever the loaded face has a name.
				substituted = typeface.FamilyName != key.FamilyName;

				// Fake bold requires both a weight that differs from the regular weight and a gap
				// above the threshold; for example, 700 requested on a 400 face gives a gap of
				// 300.
				fakeBold = key.Weight != regularWeight &&
					key.Weight - typeface.FontWeight > _xx___x_xx__x_xxxx_x____.__x__xxx_xx__xxx__x_x__;

				fakeItalic = typeface.FontSlant == SKFontStyleSlant.Upright &&
					key.Slant != SKFontStyleSlant.Upright;

				if (substituted != false &&
					key.Silent == false &&
					key.FamilyName != null)
				{
					______x_xxxxx__xxx_x____.___xxxx____xx_x_xxxx_x__(key.FamilyName);
				}

				entry = new TypefaceCacheEntry();

				entry.Substituted = substituted;
				entry.FakeBold = fakeBold;
				entry.FakeItalic = fakeItalic;
				entry.Typeface = typeface;

				// Add cannot hit a duplicate, because TryGetValue missed under the same lock.
				cache.Add(key, entry);

				return typeface;
			}

		}




		public SKTypeface __x____x__xxxx_xx_x_xx_(string familyName)
		{
			TypefaceKey key;

			key = new TypefaceKey();

			key.FamilyName = familyName;

			// Weight stays 0 in the key and is loaded as 400; the text is null, which is harmless
			// because character fallback is off.
			return ResolveTypeface(key, null, DefaultWeight,
				out bool __unused__1,
				out bool __unused__2,
				out bool __unused__3);
		}

		public SKTypeface __xx_xxxx___x__xx_xxxxx_(string familyName,
			bool emoji, char character)
		{
			TypefaceKey key;

			key = new TypefaceKey();

			key.FamilyName = familyName;

			if (emoji)
				key.Emoji = true;
			else
				key.CharacterFallback = true;

			// Emoji keys are cached per family name, whereas character-fallback keys skip the
			// cache and are resolved again on each call.
			return ResolveTypeface(key, new string(character, 1), DefaultWeight,
				out bool __unused__1,
				out bool __unused__2,
				out bool __unused__3);
		}

		#endregion

		/// <summary>
		/// The seed is the sum of the key's first four chars, so the key needs at least four. Char
		/// i is XORed with (seed + 7i) % 255; for example, a seed of 300 gives masks 45 and 52 for
		/// the first two chars.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char seed =
				(char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (((seed + i * 7) % 255)));
			}
			return new string(chars);
		}

		#region embedded classes

		struct TypefaceKey
		{
			public bool Emoji;

			public bool CharacterFallback;

			public bool Silent;

			public string FamilyName;

			public int Weight;

			public SKFontStyleWidth Width;

			public SKFontStyleSlant Slant;

			public override bool Equals(object obj)
			{
				TypefaceKey other;

				other = (TypefaceKey)obj;

				// Equality uses the family name plus one packed integer; Equals casts obj
				// directly, so it only works with TypefaceKey arguments.
				return FamilyName == other.FamilyName &&
					GetStyleCode() == other.GetStyleCode();
			}


			int GetStyleCode()
			{
				// Packs the fields into decimal slots. For example, weight 700, Italic (1), Normal
				// width (5) and character fallback give 2 + 50 + 100 + 700000 = 700152.
				return (Emoji ? 1 : 0) +
					(CharacterFallback ? 2 : 0) +
					(Silent ? 4 : 0) +
					(int)Width * 10 +
					(int)Slant * 100 +
					Weight * 1000;
			}


			public override int GetHashCode()
			{
				// The hash combines the same two parts that Equals compares, so equal keys always
				// hash alike.
				return GetStyleCode() ^
					(FamilyName == null ? 0 : FamilyName.GetHashCode());
			}

		}


		class TypefaceCacheEntry
		{
			public SKTypeface Typeface;

			public bool Substituted;

			public bool FakeBold;

			public bool FakeItalic;

		}

		#endregion
	}
}
