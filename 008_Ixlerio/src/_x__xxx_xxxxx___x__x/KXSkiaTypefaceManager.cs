/*
 * Resolves SkiaSharp typefaces from text-style options and caches each result under a key built
 * from the requested family and style. BuildQuery turns a caller's options into a TypefaceQuery.
 * ResolveTypeface then checks a lock-guarded dictionary, and on a miss picks a typeface from the
 * installed families, another resolver, or a per-character lookup, and works out whether the
 * family was substituted and whether bold or italic must be synthesized. Two lighter overloads
 * build queries directly for a bare family or a single character. A shared static instance
 * supplies the default families that BuildQuery reads, and flushing the cache forces fresh
 * resolution.
 */
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace Ixlerio._x__xxx_xxxxx___x__x
{
    /// <summary>
    /// Defines how fonts are loaded and aliased for the renderers.
    /// </summary>
    public class _xxx_x_x____x_x___x_xx : WelreLio.SkiaCommon.ISkiaTypefaceManager
    {
        /// <summary>
        /// Default family to use when not specified as system default font.
        /// </summary>
        public string __x_x__x_xx__x___xx_xxx_ { get; private set; }

        /// <summary>
        /// Default family to use when not specified as monospace font.
        /// </summary>
        public string __x__x__xxx___xxxx_xx_x_ { get; private set; }

        /// <summary>
        /// Filled once in the constructor from the default Skia font manager, so families installed
        /// later are not listed. A family missing from this list goes to the other resolver instead
        /// of SKTypeface.FromFamilyName.
        /// </summary>
        private string[] installedFamilies;

        private string[] primaryFamilyAliases = new[] { Unscramble("", "\u0001MÔË\u0087²;á\u0085{Òð\u001BÕ") };
        private string[] fallbackFamilyAliases = new[] { Unscramble("MIO[O-", "") };

        /// <summary>
        /// Used in place of a query weight of 0, which means the weight was never set; 400 is the
        /// normal weight on the usual 100–900 scale.
        /// </summary>
        private const int DefaultWeight = 400;

        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Log =
            WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(Unscramble("iLJV\u0010\u00115#?O<\u0016\u0006\u0018âêñüíÆÀÔÛ¦¸", "þêý:õB\u001E×Èt×Ö8"));

        /// <summary>
        /// Font query structure; a logical grouping which can be cached.
        /// </summary>
        private struct TypefaceQuery
        {
            public bool UseDefault;
            public bool MatchCharacter;
            public bool ForceFamily;
            public string Family;
            public int Weight;
            public SKFontStyleWidth Width;
            public SKFontStyleSlant Slant;


            /// <summary>
            /// Equality compares Family plus the packed StyleCode rather than each field, so the
            /// cache key is only as distinct as StyleCode's packing.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = (TypefaceQuery)obj;
                return Family == other.Family && StyleCode() == other.StyleCode();
            }

            private int StyleCode()
            {
                // Packs the flags into 1, 2 and 4, width into tens, slant into hundreds and weight
                // into thousands. For example, ForceFamily with Normal width (5), Italic slant (1)
                // and weight 700 gives 4 + 50 + 100 + 700000 = 700154.
                return (UseDefault ? 1 : 0) +
                       (MatchCharacter ? 2 : 0) +
                       (ForceFamily ? 4 : 0) +
                       ((int)Width) * 10 +
                       ((int)Slant) * 100 +
                       Weight * 1000;
            }

            public override int GetHashCode()
            {
                // A null family contributes 0, so family-less queries hash by style alone.
                return StyleCode() ^ (Family == null ? 0 : Family.GetHashCode());
            }
        }

        /// <summary>
        /// Keeps the out flags next to the typeface, so a cache hit reports the same substitution
        /// and fake-style results as the first resolution.
        /// </summary>
        private class CacheEntry
        {
            public SKTypeface Typeface;
            public bool SubstitutedFamily;
            public bool FakeBold;
            public bool FakeItalic;
        }

        /// <summary>
        /// Every read and write of cache, including Clear, happens while holding this lock.
        /// </summary>
        private object cacheLock = new object();
        private Dictionary<TypefaceQuery, CacheEntry> cache = new Dictionary<TypefaceQuery, CacheEntry>();

        public _xxx_x_x____x_x___x_xx()
        {
            __x_x__x_xx__x___xx_xxx_ = primaryFamilyAliases[0];
            __x__x__xxx___xxxx_xx_x_ = fallbackFamilyAliases[0];

            installedFamilies = SKFontManager.Default.GetFontFamilies();
        }

        /// <summary>
        /// Resolves multiple aliases about a font, to it's real family. Optionally, including a 'fallback' failover behaviour if none are found, by using <see cref="fallbackFamilyAliases"/>.
        /// </summary>
        public string _____xx_x_xx_xx__x____x(string[] aliases, bool useFallback)
        {
            // A non-null array must have at least one element, because aliases[0] is read before
            // the loop.
            if (aliases == null)
                return null;

            ___xxx_x_x__x_x_x__xxx_x._xx_x_x__x__xxx__xx_xxx_(aliases[0]);
            string resolved = null;
            // Array order is priority order: the first alias the other resolver accepts wins.
            foreach (string alias in aliases)
            {
                if (___xxx_x_x__x_x_x__xxx_x._xx_x_xx_x___xxx___x_x(alias))
                {
                    resolved = alias;
                    break;
                }
            }

            // Recurses once with the fallback aliases and useFallback false, so recursion stops
            // after one level and the result can still be null.
            if (resolved == null && useFallback)
                resolved = _____xx_x_xx_xx__x____x(fallbackFamilyAliases, false);

            return resolved;
        }

        /// <summary>
        /// Flushes the cached typeface data.
        /// </summary>
        public void _xxxxxxxx_xx__x_x____x_()
        {
            // After clearing, every later request resolves again and refills the cache.
            lock (cacheLock) { cache.Clear(); }
        }

        /// <summary>
        /// When the options' first flag is set, the query returns early with only UseDefault set.
        /// Family, weight and slant then keep their defaults, so all such requests share one cache
        /// entry.
        /// </summary>
        private TypefaceQuery BuildQuery(Ixlerio._xx__xxxx_xxxxx_xxx_____._x__x_x_____xxxx_xx_x_x_ options, bool preferDefaultFamily)
        {
            TypefaceQuery workingKey = new TypefaceQuery();
            workingKey.UseDefault = options._xx_xxxx_x_xx_x_xx_xxx__;

            if (workingKey.UseDefault)
                return workingKey;

            // With no explicit family, the second default family is read from the shared static
            // instance rather than from this instance.
            if (options.__x_x__xx___xxx__x__x__ != null)
            {
                workingKey.Family = options.__x_x__xx___xxx__x__x__;
                workingKey.ForceFamily = options._xxx_x_x_x_xx__x_x___xxx;
            }
            else
                workingKey.Family = ___x_xx_x__x_xx__x__x_x_.__x__x__xxx___xxxx_xx_x_;

            // Character matching also sets UseDefault when the character-class check on the
            // options' text passes. Family and style are still filled in, so these queries get
            // separate cache keys.
            if (options._x__x____x__xx_x__xxxx_)
            {
                workingKey.MatchCharacter = options._x__x____x__xx_x__xxxx_;
                if (WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx._xx_xxx___xx_x_x__x_____.____xxxx_x_x_x__x___xxxx(WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.__xxx__xxxxx__xxx_xx_x_x(options._xxx_xx_xxxx_x__x_x_xx)))
                    workingKey.UseDefault = true;
            }
            else if (options.__x__x_xx_xxxx_x_xx__xxx || preferDefaultFamily)
            {
                // This overrides even an explicit family taken from the options.
                workingKey.Family = ___x_xx_x__x_xx__x__x_x_.__x_x__x_xx__x___xx_xxx_;
            }

            // The weight is copied unchanged, so an unset weight stays 0 in the key and is only
            // replaced by DefaultWeight at lookup time.
            workingKey.Weight = options._xx_______x_xx__xx__xxx;
            workingKey.Width = SKFontStyleWidth.Normal;
            // Only the one matching style value becomes Italic; every other value becomes Upright.
            // Width is always Normal.
            workingKey.Slant = options._x__x__x_xxxx__xx_xx__xx == Ixlerio._xx__xxxx_xxxxx_xxx_____._x__x_x_____xxxx_xx_x_x_.____xx____x_____xx_xxx.__x____x_x____xxx__xx___ ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright;

            return workingKey;
        }

        public SKTypeface _x_xx_xx_xxx_xxx_x_x_xx_(Ixlerio._xx__xxxx_xxxxx_xxx_____._x__x_x_____xxxx_xx_x_x_ options, bool preferDefaultFamily, out bool substitutedFamily, out bool fakeBold, out bool fakeItalic)
        {
            TypefaceQuery workingKey = BuildQuery(options, preferDefaultFamily);

            return ResolveTypeface(workingKey, options._xxx_xx_xxxx_x__x_x_xx, options._xxxx_x_xx___xx______x_x, out substitutedFamily, out fakeBold, out fakeItalic);
        }

        /// <summary>
        /// The whole resolution runs under the lock, so concurrent callers take turns and a cached
        /// query is not resolved twice.
        /// </summary>
        private SKTypeface ResolveTypeface(TypefaceQuery query, string text, int regularWeight, out bool substitutedFamily, out bool fakeBold, out bool fakeItalic)
        {
            lock (cacheLock)
            {
                CacheEntry entry;
                if (cache.TryGetValue(query, out entry))
                {
                    substitutedFamily = entry.SubstitutedFamily;
                    fakeBold = entry.FakeBold;
                    fakeItalic = entry.FakeItalic;
                    return entry.Typeface;
                }

                SKTypeface typeface;
                // The default branch ignores family, weight and slant entirely.
                if (query.UseDefault)
                    typeface = WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx._xx_xxx___xx_x_x__x_____._x_________x__xxx__xx__x();
                else
                {
                    int wantWeight = query.Weight;
                    if (wantWeight == 0)
                        wantWeight = DefaultWeight;

                    // Contains is an exact, case-sensitive linear search. A null family is never
                    // found, so it goes to the other resolver.
                    if (installedFamilies.Contains(query.Family))
                        typeface = SKTypeface.FromFamilyName(query.Family, wantWeight, (int)query.Width, query.Slant);
                    else
                        typeface = ___xxx_x_x__x_x_x__xxx_x._xxx_xx___xx_x___xx__xxx(query.Family, wantWeight, (int)query.Width, query.Slant, query.ForceFamily);

                    // This path reads text[0], so it needs non-empty text. It also returns before
                    // the cache insert, so character-matched results are resolved again on every
                    // call.
                    if (query.MatchCharacter)
                    {
                        char firstChar = text[0];
                        // A surrogate first character skips matching and returns the shared
                        // default typeface with all flags false.
                        if (char.IsSurrogate(firstChar))
                        {
                            substitutedFamily = false;
                            fakeBold = false;
                            fakeItalic = false;
                            return WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx._xx_xx____xxxx_xx_x__x_;
                        }
                        // Passes query.Weight rather than wantWeight, so an unset weight reaches
                        // the matcher as 0.
                        typeface = WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx._xx_xxx___xx_x_x__x_____._xxxxxxxx_x__x_xxx_xxxx_(typeface, query.Family, query.Weight, SKFontStyleWidth.Normal, query.Slant, null, text, 0);
                        if (typeface == null)
                        {
                            // The log line records the family, weight, slant, text, first
                            // character code, text length and whether the default typeface exists.
                            Log.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Unscramble("ßúÒùÍË§¯±´»£\u0083\u0081©v{yyy\u0005^VN4:!39D\u0005\u0007\u0015ì§èúî\u0083ì÷\u0082", " \u00A0gpÄK¥ç\u0086\u0010") + query.Family + Unscramble("5K\u0019", "åõÓeâ\u0011uÏ%¹") + $"{query.Weight}" + Unscramble("ô\u009D±ºÊ", "") + $"{query.Slant}" + Unscramble("Ð\u0096\u0090b-`~Z]\n", "ïãq«+}¬;ú\u0001") + text + Unscramble("¯ðôÖØÆú¨¦¼ï", "mª\u0099Ý¥åô \u001E") + $"{(int)firstChar}" + Unscramble("\u000B^\\.}", "B>K_\u00A0{w\u0087\u001E²ñ") + $"{text.Length}" + Unscramble("", "") + $"{WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx._xx_xx____xxxx_xx_x__x_ != null}", System.Array.Empty<object>()), 176);
                            typeface = WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx._xx_xx____xxxx_xx_x__x_;
                        }
                        substitutedFamily = false;
                        // Uses a fixed 450 threshold. For example, weight 700 on a non-bold face
                        // gives true, while weight 0 gives false.
                        fakeBold = !typeface.IsBold && query.Weight > 450;
                        fakeItalic = !typeface.IsItalic && query.Slant != SKFontStyleSlant.Upright;
                        return typeface;
                    }
                }

                substitutedFamily = typeface.FamilyName != query.Family;
                // For example, with regularWeight 400, query weight 700 and typeface weight 400,
                // the difference of 300 must exceed the layout constant. An unset weight of 0
                // gives a negative difference, so it never fakes bold.
                fakeBold = query.Weight != regularWeight && query.Weight - typeface.FontWeight > Ixlerio._xx__xxxx_xxxxx_xxx_____.MarkdownLayoutMetrics.__xxxx______x_xxxx_xx;
                fakeItalic = typeface.FontSlant == SKFontStyleSlant.Upright && query.Slant != SKFontStyleSlant.Upright;

                // Only named, non-forced families that were substituted are reported back to the
                // other resolver.
                if (substitutedFamily && !query.ForceFamily && query.Family != null)
                    ___xxx_x_x__x_x_x__xxx_x._xx_x_x__x__xxx__xx_xxx_(query.Family);

                var ci = new CacheEntry();
                ci.SubstitutedFamily = substitutedFamily;
                ci.FakeBold = fakeBold;
                ci.FakeItalic = fakeItalic;
                ci.Typeface = typeface;

                // No duplicate key can reach Add here, because the miss check and the insert
                // happen within the same lock hold.
                cache.Add(query, ci);

                return typeface;
            }
        }

        /// <summary>
        /// Queries only by family, with weight 0 and Upright slant. The computed flags are
        /// discarded.
        /// </summary>
        public SKTypeface _x_xx_xx_xxx_xxx_x_x_xx_(string family)
        {
            bool boldFake, italicFake, substitutedFamily;
            TypefaceQuery qkey = new TypefaceQuery() { Family = family };
            return ResolveTypeface(qkey, null, DefaultWeight, out substitutedFamily, out boldFake, out italicFake);
        }

        /// <summary>
        /// useDefault picks the default branch; otherwise the single character is matched, and that
        /// result bypasses the cache.
        /// </summary>
        public SKTypeface _xxx_______x_xxxx_x___(string family, bool useDefault, char character)
        {
            TypefaceQuery qkey = new TypefaceQuery()
            {
                Family = family
            };

            if (useDefault)
                qkey.UseDefault = true;
            else
                qkey.MatchCharacter = true;
            bool boldFake, italicFake, substitutedFamily;
            return ResolveTypeface(qkey, character.ToString(), DefaultWeight, out substitutedFamily, out boldFake, out italicFake);
        }

        /// <summary>
        /// Created during static initialization, which queries the font manager once. BuildQuery
        /// reads its default families.
        /// </summary>
        public static readonly _xxx_x_x____x_x___x_xx ___x_xx_x__x_xx__x__x_x_ = new _xxx_x_x____x_x___x_xx();

        private static string Unscramble(string data, string key)
        {
            // The seed is the sum of the key's first four characters, wrapped to a char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    /// <summary>
    /// Passed whenever the default typefaces at WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx._xx_xxx___xx_x_x__x_____ and WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx._x_________x__xxx__xx__x have changed.
    /// </summary>
    public class ____xxx___xxx_xxxx__x_x_ : System.EventArgs
    {
        /// <summary>
        /// Holds the boolean passed to the constructor and cannot change afterwards.
        /// </summary>
        public readonly bool _xx_xx_x___xxxxxxxxxxx__;

        public ____xxx___xxx_xxxx__x_x_(bool value)
        {
            _xx_xx_x___xxxxxxxxxxx__ = value;
        }
    }
}
