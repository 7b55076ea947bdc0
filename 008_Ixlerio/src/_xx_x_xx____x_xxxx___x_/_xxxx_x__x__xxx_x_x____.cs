/*
 * Maps text-style requests to SkiaSharp typefaces and keeps each result. BuildKey folds a style
 * into a TypefaceKey, taking the default and alternate family names from the shared static
 * instance. ResolveTypeface looks that key up in a dictionary guarded by _cacheLock. On a miss it
 * creates the typeface and works out whether the family was substituted and whether bold or italic
 * must be synthesized. Installed family names are read once in the constructor, and
 * character-fallback results are returned without being stored, while all other results stay
 * cached until __x__x___x____xx_x_x__xx clears the dictionary.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlerio._xx_x_xx____x_xxxx___x_
{
    public class _xxxx_x__x__xxx_x_x____ : WelreLio.SkiaCommon.ISkiaTypefaceManager
    {
        /// <summary>
        /// Weight used for creation when a key carries weight 0, as the name-only lookup's key
        /// does.
        /// </summary>
        private const int DefaultWeight = 400;
        public string ____x_x________x_xx_xx_x { get; private set; }
        public string __x_xx___x_x__x_x___xx_ { get; private set; }
        private string[] _alternateFamilies = new[] { Decryptor("Ã÷ýÉÙÛ\u009B\u008F¦¾¸", "") };
        private string[] _defaultFamilies = new[] { Decryptor("åÑ§£§µ", "îú\u009D0G¶ý¹8\nä}") };
        /// <summary>
        /// Snapshot of SKFontManager.Default family names taken in the constructor; fonts installed
        /// later are not seen by ResolveTypeface.
        /// </summary>
        private string[] _installedFamilies;
        public _xxxx_x__x__xxx_x_x____()
        {
            // The first entry of each list becomes the alternate and default family name that
            // BuildKey reads through the static instance.
            ____x_x________x_xx_xx_x = _alternateFamilies[0];
            __x_xx___x_x__x_x___xx_ = _defaultFamilies[0];
            _installedFamilies = SKFontManager.Default.GetFontFamilies();
        }
        /// <summary>
        /// Returns the first family in the array that passes the _xxxx__xx__xx__xx_xxx_ check, or
        /// null when none does and no fallback is asked for; a null array yields null.
        /// </summary>
        public string _x_x_x_x_x__x_x___x__xx(string[] families,
          bool useDefaultFallback)
        {
            if (families == null)
            {
                return null;
            }
            _xxxx__xx__xx__xx_xxx_.__x_xx__xxx___x_x_xxx_x(families[0]);
            string found = (string)null;
            string[] candidates = families;
            for (int i = 0; i < candidates.Length; i++)
            {
                string family = candidates[i];
                if (_xxxx__xx__xx__xx_xxx_._xxxxxx_x__xx____xx_xx_(family))
                {
                    found = family;
                    break;
                }
            }
            // Retries once with the default list; passing false stops the recursion after that
            // second pass, so an unmatched default list also gives null.
            if (found == null && useDefaultFallback)
            {
                found = _x_x_x_x_x__x_x___x__xx(_defaultFamilies, false);
            }
            return found;
        }
        public void __x__x___x____xx_x_x__xx()
        {
            // Takes the same lock as ResolveTypeface so the cache is never cleared in the middle
            // of a lookup-and-add.
            lock (_cacheLock)
            {
                _typefaceCache.Clear();
            }
        }
        /// <summary>
        /// Each character i is XORed with (seed + 7·i) % 255, where the seed is the sum of the
        /// key's first four characters and % binds tighter than ^; with seed 100, index 2 uses (100
        /// + 14) % 255 = 114.
        /// </summary>
        private static string Decryptor(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Resolves a style's typeface: BuildKey makes the cache key, then ResolveTypeface gets the
        /// style's _xxx__xx_x______x_x_x_ as text and _xx_xxxxx_x_xxxx__x_xxx as requested weight,
        /// and its three flags go straight back to the caller.
        /// </summary>
        public SKTypeface _xx_xxxxxx_x__xx___x___(Ixlerio.______xxxx_xx__xx_x____.___xx__x__x_x_xxx_xxxx__ style,
          bool forceAlternate, out bool familySubstituted, out bool needsFakeBold,
          out bool needsFakeItalic)
        {
            TypefaceKey key = BuildKey(style,
              forceAlternate);
            return ResolveTypeface(key, style._xxx__xx_x______x_x_x_,
              style._xx_xxxxx_x_xxxx__x_xxx, out familySubstituted, out needsFakeBold,
              out needsFakeItalic);
        }
        private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Logger =
          WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(
          Decryptor("", "XDÒm\u0082\r>Î"));
        /// <summary>
        /// Shared instance whose family names BuildKey uses for every style, whichever instance
        /// builds the key.
        /// </summary>
        public static readonly _xxxx_x__x__xxx_x_x____ _____x__x____xx_xxxxx___ = new _xxxx_x__x__xxx_x_x____();
        private object _cacheLock = new object();
        /// <summary>
        /// Read and written only under _cacheLock.
        /// </summary>
        private Dictionary<TypefaceKey, CacheEntry> _typefaceCache = new Dictionary<TypefaceKey, CacheEntry>
          ();
        /// <summary>
        /// Cache key; default(TypefaceKey) means no flags, null family, weight 0, width 0 and
        /// upright slant.
        /// </summary>
        private struct TypefaceKey
        {
            public override bool Equals(object other)
            {
                TypefaceKey key = (TypefaceKey)other;
                return FamilyName == key.FamilyName && GetStyleCode() ==
                  key.GetStyleCode();
            }
            public override int GetHashCode()
            {
                return GetStyleCode() ^
                  (FamilyName != null ? FamilyName.GetHashCode() : 0);
            }
            /// <summary>
            /// Packs the flags as 1, 2 and 4, width in tens, slant in hundreds and weight in
            /// thousands; fallback on, Normal width (5), Italic (1) and weight 700 give 2 + 50 +
            /// 100 + 700000 = 700152.
            /// </summary>
            private int GetStyleCode()
            {
                return (UseBuiltIn ? 1 : 0) + (UseCharacterFallback ? 2 : 0) + (IsCustomFamily ? 4 : 0) + (int)Width * 10 +
                  (int)Slant * 100 + Weight * 1000;
            }
            public bool UseBuiltIn;
            public bool UseCharacterFallback;
            public bool IsCustomFamily;
            public string FamilyName;
            public int Weight;
            public SKFontStyleWidth Width;
            public SKFontStyleSlant Slant;
        }
        private class CacheEntry
        {
            public CacheEntry()
            {
            }
            public SKTypeface Typeface;
            public bool FamilySubstituted;
            public bool NeedsFakeBold;
            public bool NeedsFakeItalic;
        }
        /// <summary>
        /// Built-in styles return at once with only UseBuiltIn set, so they all share one key;
        /// otherwise the family is the style's own name or the shared default name.
        /// </summary>
        private TypefaceKey BuildKey(Ixlerio.______xxxx_xx__xx_x____.___xx__x__x_x_xxx_xxxx__ style,
          bool forceAlternate)
        {
            TypefaceKey key = default(TypefaceKey);
            key.UseBuiltIn = style.__x___x_______xx_______;
            if (key.UseBuiltIn)
            {
                return key;
            }
            if (style.__x___x_x_xx_x_x___xx___ != null)
            {
                key.FamilyName = style.__x___x_x_xx_x_x___xx___;
                key.IsCustomFamily = style.____x_xx_xx__x__xx___xx;
            }
            else
            {
                key.FamilyName = _____x__x____xx_xxxxx___.__x_xx___x_x__x_x___xx_;
            }
            // With character fallback on, the alternate family is never chosen, and the key turns
            // built-in when the helper check on the style's text succeeds, keeping family and
            // weight in the key.
            if (style.__xxx_x_x_x______x____x)
            {
                key.UseCharacterFallback = style.__xxx_x_x_x______x____x;
                if (WelreLio._xx_xx__xxxx_x____xx_xx._x__xxxx_x_xx__xx_xxx_x._x_xx____xxx__x___xx__x.___x_x___xxx__x__xxx(
                  WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___._x___xx_x____xxx_x____x(style._xxx__xx_x______x_x_x_)))
                {
                    key.UseBuiltIn = true;
                }
            }
            else if (style.__xxx_xx__x_____x__xxx | forceAlternate)
            {
                key.FamilyName = _____x__x____xx_xxxxx___.____x_x________x_xx_xx_x;
            }
            key.Weight = style._xx_xxx_xxxxx____xxxx_x;
            // Width is always Normal; slant is Italic only for that one style value and Upright
            // for every other.
            key.Width = SKFontStyleWidth.Normal;
            key.Slant = style.____xx_xx__x_xxxx____x__ ==
              Ixlerio.______xxxx_xx__xx_x____.___xx__x__x_x_xxx_xxxx__._xx_x__x_xxx_x_x_xx_x_x_.__xxxx____x_x_xxx___xxx_ ?
              SKFontStyleSlant.Italic : SKFontStyleSlant.Upright;
            return key;
        }
        private SKTypeface ResolveTypeface(TypefaceKey key,
          string text, int requestedWeight,
          out bool familySubstituted, out bool needsFakeBold, out bool needsFakeItalic)
        {
            // Lookup, creation and Add all run under the lock, so two threads missing on the same
            // key cannot both reach Add, which throws on a duplicate key.
            lock (_cacheLock)
            {
                CacheEntry entry;
                if (_typefaceCache.TryGetValue(key, out entry))
                {
                    familySubstituted = entry.FamilySubstituted;
                    needsFakeBold = entry.NeedsFakeBold;
                    needsFakeItalic = entry.NeedsFakeItalic;
                    return entry.Typeface;
                }
                SKTypeface typeface;
                if (key.UseBuiltIn)
                {
                    typeface = WelreLio._xx_xx__xxxx_x____xx_xx._x__xxxx_x_xx__xx_xxx_x._x_xx____xxx__x___xx__x._xxx__x_x__x__x__x___x_x();
                }
                else
                {
                    int weight = key.Weight;
                    // Weight 0 becomes 400 for creation only; key.Weight stays 0 and is what the
                    // flag checks below compare.
                    if (weight == 0)
                    {
                        weight = DefaultWeight;
                    }
                    // Installed families are created directly by SkiaSharp; any other name, custom
                    // families included, goes through _xxxx__xx__xx__xx_xxx_ with the
                    // IsCustomFamily flag.
                    if (_installedFamilies.Contains(key.FamilyName))
                    {
                        typeface = SKTypeface.FromFamilyName(key.FamilyName, weight,
                          (int)key.Width, key.Slant);
                    }
                    else
                    {
                        typeface = _xxxx__xx__xx__xx_xxx_._xx_x__xx_xxx_xxxxxxxxx_(key.FamilyName,
                          weight, (int)key.Width, key.Slant,
                          key.IsCustomFamily);
                    }
                    if (key.UseCharacterFallback)
                    {
                        // This path reads text[0], so callers that set UseCharacterFallback must
                        // pass non-empty text; the name-only overload passes null but never sets
                        // the flag.
                        char ch = text[0];
                        if (Char.IsSurrogate(ch))
                        {
                            familySubstituted = false;
                            needsFakeBold = false;
                            needsFakeItalic = false;
                            return WelreLio._xx_xx__xxxx_x____xx_xx._x__xxxx_x_xx__xx_xxx_x.__xxxx_____x_xxx_xxxxxxx;
                        }
                        // Searches for a face covering the text, starting from the one just
                        // created; it is given key.Weight, not the defaulted weight.
                        typeface = WelreLio._xx_xx__xxxx_x____xx_xx._x__xxxx_x_xx__xx_xxx_x._x_xx____xxx__x___xx__x._x_x_x__x_x_xxxxxx_x_xxx(
                          typeface, key.FamilyName, key.Weight,
                          SKFontStyleWidth.Normal, key.Slant, null, text, 0);
                        if (typeface == null)
                        {
                            // Logs the family, weight, slant, text, first character code, text
                            // length and whether the static member is set, then falls back to that
                            // member.
                            Logger.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x
                              .____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(new string[]
                              {
                                  Decryptor("", "\u0011¼o;\n\u0097än¢Z"), key.FamilyName,
                                  Decryptor("\u008Fá\u0087", ""), $"{key.Weight}",
                                  Decryptor("¡ÎÜÅ§", "'îÔ\u00960ªf²Ù¥"), $"{key.Slant}",
                                  Decryptor("!iar=PNJMz", "tz4Ý\u0014£n"), text,
                                  Decryptor("", "MCæÏ\u000B\u0093¸B#®lx-¥"), $"{(int)ch}",
                                  Decryptor("*}}q\u001C", "(\u0004mp|\u0097B"), $"{text.Length}",
                                  Decryptor("\u0006\0\u0014N1 >0~\u0001\t\u0015\u001BôäûÂäÔÎÔØ£¢îøü\u0091\u008F\u0090\u009Cy'", ""),
                                  $"{(object)WelreLio._xx_xx__xxxx_x____xx_xx._x__xxxx_x_xx__xx_xxx_x.__xxxx_____x_xxx_xxxxxxx != null}"
                              }), Array.Empty<object>()), 177);
                            typeface = WelreLio._xx_xx__xxxx_x____xx_xx._x__xxxx_x_xx__xx_xxx_x.__xxxx_____x_xxx_xxxxxxx;
                        }
                        // These results return before the cache is touched, so they are resolved
                        // again on every call; fake bold applies when the key weight exceeds 450
                        // and the face is not bold, e.g. 700 against a regular face.
                        familySubstituted = false;
                        needsFakeBold = (! typeface.IsBold && key.Weight >
                          450);
                        needsFakeItalic = (! typeface.IsItalic && key.Slant !=
                          SKFontStyleSlant.Upright);
                        return typeface;
                    }
                }
                // Any difference between the requested name and the face's own family name counts
                // as a substitution.
                familySubstituted = typeface.FamilyName != key.FamilyName;
                // Fake bold needs a key weight different from the requested weight and a gap
                // between the key weight and the face's weight above the shared threshold.
                needsFakeBold = (key.Weight !=
                  requestedWeight && key.Weight - typeface.FontWeight >
                  Ixlerio.______xxxx_xx__xx_x____.__x____xx_x__xx_x_xx_xx_._x_x_xx_xxx_____xx_xx_x);
                // Fake italic is set only when an italic or oblique key received an upright face.
                needsFakeItalic = (typeface.FontSlant == SKFontStyleSlant.Upright &&
                  key.Slant != SKFontStyleSlant.Upright);
                // Substituted, non-custom, named families go to __x_xx__xxx___x_x_xxx_x, the same
                // call that receives the first family in _x_x_x_x_x__x_x___x__xx.
                if (familySubstituted && ! key.IsCustomFamily &&
                  key.FamilyName != null)
                {
                    _xxxx__xx__xx__xx_xxx_.__x_xx__xxx___x_x_xxx_x(key.FamilyName);
                }
                CacheEntry newEntry = new CacheEntry();
                newEntry.FamilySubstituted = familySubstituted;
                newEntry.NeedsFakeBold = needsFakeBold;
                newEntry.NeedsFakeItalic = needsFakeItalic;
                newEntry.Typeface = typeface;
                _typefaceCache.Add(key, newEntry);
                return typeface;
            }
        }
        /// <summary>
        /// Looks up a family by name alone: no flags, key weight 0 (created at 400), upright,
        /// requested weight 400; the three flags are discarded.
        /// </summary>
        public SKTypeface _xx_xxxxxx_x__xx___x___(string familyName)
        {
            TypefaceKey key = default(TypefaceKey);
            key.FamilyName = familyName;
            bool familySubstituted, needsFakeBold, needsFakeItalic;
            return ResolveTypeface(key, (string)null, DefaultWeight, out familySubstituted, out needsFakeBold, out needsFakeItalic);
        }
        /// <summary>
        /// Looks up a face for one character: useBuiltIn takes the built-in path, otherwise
        /// character fallback runs on the character as one-character text and its result is not
        /// cached.
        /// </summary>
        public SKTypeface ___xxxx_x____x___xx_x_xx(string familyName,
          bool useBuiltIn, char character)
        {
            TypefaceKey key = default(TypefaceKey);
            key.FamilyName = familyName;
            if (useBuiltIn)
            {
                key.UseBuiltIn = true;
            }
            else
            {
                key.UseCharacterFallback = true;
            }
            bool familySubstituted, needsFakeBold, needsFakeItalic;
            return ResolveTypeface(key, character.ToString(), DefaultWeight,
              out familySubstituted, out needsFakeBold, out needsFakeItalic);
        }
    }
}
