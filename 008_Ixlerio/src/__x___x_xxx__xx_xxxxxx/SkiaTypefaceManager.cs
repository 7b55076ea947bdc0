/*
 * Picks SkiaSharp typefaces for text styles and caches them by a key built from family name,
 * weight, width, slant and three flags. The public lookups each build a TypefaceKey and pass it to
 * the private GetTypeface. That method works under cacheLock: it returns a stored entry, or it
 * loads a typeface, works out whether the family was swapped and whether bold or italic must be
 * faked, and stores the result. Character-matching lookups return before the store step, so they
 * are resolved again on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using WelreLio._____x___xxxx_xxx_xx_xx;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;

namespace Ixlerio.__x___x_xxx__xx_xxxxxx;
public class SkiaTypefaceManager : ISkiaTypefaceManager
{
    /// <summary>
    /// Snapshot of SKFontManager.Default families taken in the constructor; GetTypeface uses it to
    /// choose between SkiaSharp's own family lookup and the fallback helper.
    /// </summary>
    private string[] installedFamilies;
    /// <summary>
    /// Substituted for a key weight of 0 during lookup, and passed as the normal weight by the
    /// string-based overloads.
    /// </summary>
    private const int DefaultWeight = 400;
    public string AlternateFamilyName { get; private set; }
    public string DefaultFamilyName { get; private set; }
    private string[] alternateFamilies = new string[1]
    {
        Decode("IMK_CQe\u0001<4\u000E", "ÏÍ\u0095ç")
    };
    private string[] defaultFamilies = new string[1] { Decode("", "") };
    private object cacheLock = new object();
    private Dictionary<TypefaceKey, CacheEntry> cache = new Dictionary<TypefaceKey, CacheEntry>();
    private static readonly ILogger Log = _xx___x_xx__x___x_x_x_x.GetLogger(Decode("µcwu5vP@R\u0010\u00115#?\u0007\t\u000C\u00130ååóþÅÕ", "S¹á\u0010\n¬\u0082!"));
    /// <summary>
    /// CreateKey takes the default and alternate family names from this shared instance, not from
    /// the object it runs on.
    /// </summary>
    public static readonly SkiaTypefaceManager Instance = new SkiaTypefaceManager();
    public SkiaTypefaceManager()
    {
        AlternateFamilyName = alternateFamilies[0];
        DefaultFamilyName = defaultFamilies[0];
        installedFamilies = SKFontManager.Default.GetFontFamilies();
    }
    /// <summary>
    /// Returns the first entry, in array order, that the helper check accepts. If none passes and
    /// useDefault is set, it tries defaultFamilies once, with useDefault false so the recursion
    /// ends there. A non-null array must hold at least one entry, because families[0] is read
    /// before the loop.
    /// </summary>
    public string FindAvailableFamily(string[] families, bool useDefault)
    {
        if (families == null)
            return null;
        _x_x___x_x_xx_xx__xx___._xx_xxxx__x_xxx__x____x_(families[0]);
        string text = null;
        string[] array = families;
        foreach (string text2 in array)
        {
            if (_x_x___x_x_xx_xx__xx___.__xxxx__x__x_xxx_x_xx___(text2))
            {
                text = text2;
                break;
            }
        }
        if (text == null && useDefault)
            text = FindAvailableFamily(defaultFamilies, false);
        return text;
    }
    public void ClearCache()
    {
        lock (cacheLock)
            cache.Clear();
    }
    /// <summary>
    /// A default style yields a key with only IsDefault set. Otherwise the family comes from the
    /// style, or from Instance.DefaultFamilyName when the style has none, and IgnoreMissing is
    /// copied only along with a style family.
    /// </summary>
    private TypefaceKey CreateKey(Ixlerio.__x_x__x__x_____xx_____._____xxx_____xxxx___x___ style, bool useAlternate)
    {
        TypefaceKey result = default(TypefaceKey);
        result.IsDefault = style._x_xxx__xx_x___xx_xx_xx;
        if (result.IsDefault)
            return result;
        if (style._xxxx_x__xxxxxx_xx___xx != null)
        {
            result.FamilyName = style._xxxx_x__xxxxxx_xx___xx;
            result.IgnoreMissing = style.____x_xx___xxxxxxxx_x_;
        }
        else
        {
            result.FamilyName = Instance.DefaultFamilyName;
        }
        // Character matching takes precedence, so the alternate family is then never applied. If
        // the helper check on the style's text passes, IsDefault is set while the remaining fields
        // are still filled in below.
        if (style.__xx__x____xxx__xx____)
        {
            result.MatchCharacter = style.__xx__x____xxx__xx____;
            if (_xxxx_x_x___xx_xxx_x_x_x._xx_x_x_xxxxxxx_x__xxxx_.___x__x__xxx__xxxxx___xx(_x_xx__xxx_x__xxx___x__x._xxxx__xxx_x__xx___xxx(style.___xx_xx_x_x_x___x____)))
            {
                result.IsDefault = true;
            }
        }
        else if (style.__xx_x_xxx__xxxx_x_x__x | useAlternate)
        {
            result.FamilyName = Instance.AlternateFamilyName;
        }
        result.Weight = style.__xxx_x_xx_x_x_xxxxx_xxx;
        // Width is always Normal here, and only one slant value of the style maps to Italic; every
        // other value gives Upright.
        result.Width = SKFontStyleWidth.Normal;
        result.Slant = style._x______x__xxx_x_xx_xxx_ == Ixlerio.__x_x__x__x_____xx_____._____xxx_____xxxx___x___.______xx_xx____x_xx_xx.__xxx__xx_x__xx__x_x____ ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright;
        return result;
    }
    public SKTypeface GetTypeface(Ixlerio.__x_x__x__x_____xx_____._____xxx_____xxxx___x___ style, bool useAlternate, out bool familySubstituted, out bool fakeBold, out bool fakeItalic)
    {
        TypefaceKey key = CreateKey(style, useAlternate);
        return GetTypeface(key, style.___xx_xx_x_x_x___x____, style._x_xx___x__x__xx__xx__xx, out familySubstituted, out fakeBold, out fakeItalic);
    }
    /// <summary>
    /// Callers pass text only for character matching; that branch reads text[0], so text must be
    /// non-empty there.
    /// </summary>
    private SKTypeface GetTypeface(TypefaceKey key, string text, int normalWeight, out bool familySubstituted, out bool fakeBold, out bool fakeItalic)
    {
        lock (cacheLock)
        {
            // A hit returns the stored flags with the typeface, so the substitution helper at the
            // end runs only on the first miss for a key.
            if (cache.TryGetValue(key, out var value))
            {
                familySubstituted = value.FamilySubstituted;
                fakeBold = value.FakeBold;
                fakeItalic = value.FakeItalic;
                return value.Typeface;
            }
            SKTypeface sKTypeface;
            if (key.IsDefault)
            {
                sKTypeface = _xxxx_x_x___xx_xxx_x_x_x._xx_x_x_xxxxxxx_x__xxxx_.__x_xxx__x____x___xxx();
            }
            else
            {
                // Only the lookup uses 400; key.Weight stays 0, and that 0 is what the fake-bold
                // tests below compare.
                int num = key.Weight;
                if (num == 0)
                    num = DefaultWeight;
                if (installedFamilies.Contains(key.FamilyName))
                {
                    sKTypeface = SKTypeface.FromFamilyName(key.FamilyName, num, (int)key.Width, key.Slant);
                }
                else
                {
                    sKTypeface = _x_x___x_x_xx_xx__xx___._xxx_x_x_x__x__xx_x__xx_(key.FamilyName, num, (int)key.Width, key.Slant, key.IgnoreMissing);
                }
                if (key.MatchCharacter)
                {
                    char c = text[0];
                    // A surrogate char is not passed to the matching helper. Instead the static
                    // fallback typeface is returned with all three flags false, and nothing is
                    // cached.
                    if (char.IsSurrogate(c))
                    {
                        familySubstituted = false;
                        fakeBold = false;
                        fakeItalic = false;
                        return _xxxx_x_x___xx_xxx_x_x_x._xx__xxx__xxx__x_xxx___x;
                    }
                    sKTypeface = _xxxx_x_x___xx_xxx_x_x_x._xx_x_x_xxxxxxx_x__xxxx_.__xxxxx_xx___xxxx__x_xx(sKTypeface, key.FamilyName, key.Weight, SKFontStyleWidth.Normal, key.Slant, null, text, 0);
                    if (sKTypeface == null)
                    {
                        Log.___x_____xx_x__x____xx__(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("oJBi=;7?\u0001\u0004\u000B3\u0013ñÙåêöÈÊ\u0094É§½¥¥°\u0080\u0088Ó\u0094we|7xJ^\u0013|\u0007r", "3\u000Bª?!H4\u0099\u0003\u0085£K@") + key.FamilyName + Decode("â\u009Eê", "") + key.Weight + Decode("û¤º£Í", "") + key.Slant + Decode("", "¶\u0085\u000C¤xd²a6") + text + Decode("T\u001DëûããÝÍÍÁ\u0080", "") + (int)c + Decode("6qAE\u0008", "<\u0003\u0016À$") + text.Length + Decode("UQ£ÿâññÁ\u008DÐÞ¤¨¥»ª±\u0095\u0083\u009Fdhsr>\u0008\u000CA_ ,6v", "") + (_xxxx_x_x___xx_xxx_x_x_x._xx__xxx__xxx__x_xxx___x != null), Array.Empty<object>()), 176);
                        sKTypeface = _xxxx_x_x___xx_xxx_x_x_x._xx__xxx__xxx__x_xxx___x;
                    }
                    familySubstituted = false;
                    // Uses a fixed threshold: weight 700 on a face that isn't bold gives true,
                    // while weight 400 gives false. Italic is faked whenever a non-upright slant
                    // meets a non-italic face.
                    fakeBold = !sKTypeface.IsBold && key.Weight > 450;
                    fakeItalic = !sKTypeface.IsItalic && key.Slant != SKFontStyleSlant.Upright;
                    return sKTypeface;
                }
            }
            // Any face family name that differs from the key's counts as substituted, including
            // when the key has no family name.
            familySubstituted = sKTypeface.FamilyName != key.FamilyName;
            // Bold is faked only when the requested weight differs from the caller's normal weight
            // and exceeds the face's actual weight by more than the shared threshold constant.
            fakeBold = key.Weight != normalWeight && key.Weight - sKTypeface.FontWeight > Ixlerio.__x_x__x__x_____xx_____.__xxxx___xx_xx___x___xx._______x_xxxx_x_x_____x;
            fakeItalic = sKTypeface.FontSlant == SKFontStyleSlant.Upright && key.Slant != SKFontStyleSlant.Upright;
            // Reached once per key, since later requests are served from the cache; null family
            // names and IgnoreMissing keys skip the call.
            if (familySubstituted && !key.IgnoreMissing && key.FamilyName != null)
            {
                _x_x___x_x_xx_xx__xx___._xx_xxxx__x_xxx__x____x_(key.FamilyName);
            }
            CacheEntry entry = new CacheEntry();
            entry.FamilySubstituted = familySubstituted;
            entry.FakeBold = fakeBold;
            entry.FakeItalic = fakeItalic;
            entry.Typeface = sKTypeface;
            // Add cannot meet a duplicate, because the key missed the lookup under the same lock
            // that is still held.
            cache.Add(key, entry);
            return sKTypeface;
        }
    }
    public SKTypeface GetTypeface(string familyName)
    {
        // Width stays at its zero default rather than Normal, so this key differs from any
        // non-default key that CreateKey builds for the same family.
        TypefaceKey key = default(TypefaceKey);
        key.FamilyName = familyName;
        return GetTypeface(key, null, DefaultWeight, out var _, out var _, out var _);
    }
    public SKTypeface GetTypefaceForCharacter(string familyName, bool useDefault, char character)
    {
        TypefaceKey key = default(TypefaceKey);
        key.FamilyName = familyName;
        // With useDefault the character is ignored, since the default branch never reads text.
        // Otherwise the key takes the matching path, whose result is not cached.
        if (useDefault)
        {
            key.IsDefault = true;
        }
        else
        {
            key.MatchCharacter = true;
        }
        return GetTypeface(key, character.ToString(), DefaultWeight, out var _, out var _, out var _);
    }
    /// <summary>
    /// Sums the first four key characters into a seed, then XORs the character at index i with
    /// (seed + 7·i) mod 255. Running it again with the same key restores the input.
    /// </summary>
    private static string Decode(string value, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        return new string(array);
    }
    private struct TypefaceKey
    {
        public bool IsDefault;
        public bool MatchCharacter;
        public bool IgnoreMissing;
        public string FamilyName;
        public int Weight;
        public SKFontStyleWidth Width;
        public SKFontStyleSlant Slant;
        public override bool Equals(object obj)
        {
            TypefaceKey other = (TypefaceKey)obj;
            return FamilyName == other.FamilyName && GetStyleCode() == other.GetStyleCode();
        }
        private int GetStyleCode()
        {
            // Packs flags and style into one int. For example, MatchCharacter with Normal width
            // (5), Italic slant (1) and weight 700 gives 2 + 50 + 100 + 700000 = 700152.
            return (IsDefault ? 1 : 0) + (MatchCharacter ? 2 : 0) + (IgnoreMissing ? 4 : 0) + (int)Width * 10 + (int)Slant * 100 + Weight * 1000;
        }
        public override int GetHashCode()
        {
            return GetStyleCode() ^ (FamilyName == null ? 0 : FamilyName.GetHashCode());
        }
    }
    /// <summary>
    /// Keeps the three flags with the typeface, so cache hits return exactly what the first lookup
    /// computed.
    /// </summary>
    private class CacheEntry
    {
        public SKTypeface Typeface;
        public bool FamilySubstituted;
        public bool FakeBold;
        public bool FakeItalic;
    }
}
