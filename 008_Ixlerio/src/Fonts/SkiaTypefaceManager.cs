/*
 * Resolves SkiaSharp typefaces for text styles and caches each result with its family-substitution
 * and fake bold and italic flags. The public GetTypeface overloads build a FontKey, either through
 * CreateKey from a TextStyle or directly from a family name or character, and pass it to the
 * private GetTypeface. Under a single lock, that method checks the cache and then picks one of
 * three sources: the emoji typeface, an installed family, or a FontRegistry match. When the key
 * asks for it, a per-character match follows. ClearCache empties the dictionary so later lookups
 * resolve again, and the shared Default instance supplies the fallback family names that CreateKey
 * uses.
 */
using Ixlerio.Styling;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using WelreLio.SkiaCommon;
using WelreLio.Sys.Logging;

namespace Ixlerio.Fonts
{
    public class SkiaTypefaceManager : ISkiaTypefaceManager
    {
        public string MonospaceFontFamilyName { get; private set; }
        public string ProportionalFontFamilyName { get; private set; }
        /// <summary>
        /// This is a snapshot taken at construction, so families installed later are not in it and
        /// go through FontRegistry.MatchTypeface.
        /// </summary>
        readonly string[] installedFontFamilies;
        /// <summary>
        /// This weight is substituted only at lookup time when a key carries weight 0; the key
        /// itself keeps 0.
        /// </summary>
        const int DefaultFontWeight = 400; // 400 is default
        /// <summary>
        /// Element 0 becomes MonospaceFontFamilyName.
        /// </summary>
        string[] monospaceFontFamilies = { DecodeString( "+ïåááó\x83çÞÖÐ", "" ) };
        /// <summary>
        /// Element 0 becomes ProportionalFontFamilyName, and the whole list is the fallback search
        /// in FindAvailableFontFamily.
        /// </summary>
        string[] proportionalFontFamilies = { DecodeString( "öÄÐÖ´¨", "¯]\x1C{ØÎú\x91" ) };
        readonly object syncRoot = new object();
        /// <summary>
        /// Read and written only inside lock(syncRoot).
        /// </summary>
        readonly Dictionary<FontKey, CachedTypeface> typefaceCache = new Dictionary<FontKey, CachedTypeface>();

        public SkiaTypefaceManager()
        {
            MonospaceFontFamilyName = monospaceFontFamilies[0];
            ProportionalFontFamilyName = proportionalFontFamilies[0];
            installedFontFamilies = SKFontManager.Default.GetFontFamilies();
        }

        /*
        * This supplied string array can be a priority order list of fonts and or a fallback default.
        */
        public string FindAvailableFontFamily( string[] fontFamilies, bool useDefault )
        {
            if( fontFamilies == null )
                return null;
            // Only the first, highest-priority family is asked to load before the availability
            // scan.
            FontRegistry.EnsureFontLoaded( fontFamilies[0] );
            string foundFamily = null;
            // Array order is priority order: the first family the registry reports as available
            // wins.
            foreach( string family in fontFamilies )
            {
                if( FontRegistry.IsFontAvailable( family ) )
                {
                    foundFamily = family;
                    break;
                }
            }
            if( foundFamily == null && useDefault )
                foundFamily = FindAvailableFontFamily( proportionalFontFamilies, false );
            return foundFamily;
        }

        /// <summary>
        /// Clear the cache of resolved typefaces.
        /// 
        /// HOW TO USE: 
        /// Call this function after a font is added to the OS,
        /// so that we use the font as soon as user has a text box or other use for text.
        /// </summary>
        public void ClearCache()
        {
            lock( syncRoot )
                typefaceCache.Clear();
        }

        FontKey CreateKey( TextStyle style, bool forceMonospace )
        {
            FontKey key = new FontKey();
            key.IsEmoji = style.IsEmoji;
            // Emoji keys return early with weight 0 and default slant and width, so every emoji
            // style shares one cache entry.
            if( key.IsEmoji )
                return key;
            if( style.FontFamily != null )
            {
                key.FontFamily = style.FontFamily;
                key.IsGenericFamily = style.IsGenericFamily;
            }
            else
                key.FontFamily = Default.ProportionalFontFamilyName;
            // A per-character match takes precedence over monospace, so the style's family is kept
            // even when forceMonospace is set.
            if( style.HasSpecialCharacters )
            {
                key.MatchCharacter =
                    style.HasSpecialCharacters;
                // Only the first code point of the text is tested; if it is an emoji, the key is
                // marked emoji while MatchCharacter stays set.
                if( SkiaFonts.Instance.IsEmoji( TextUtil.ToCodepoint( style.Text ) ) )
                    key.IsEmoji = true;
            }
            else if( style.IsMonospace || forceMonospace )
                key.FontFamily = Default.MonospaceFontFamilyName;
            key.FontWeight = style.FontWeight;
            key.FontWidth = SKFontStyleWidth.Normal;
            // Only Italic maps to SKFontStyleSlant.Italic; every other slant value requests
            // Upright.
            key.FontSlant = style.Slant == TextStyle.SlantKind.Italic ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright;
            return key;
        }

        /// <summary>
        /// Gets a <see cref="SKTypeface"/> matching the supplied style as close as possible.
        /// </summary>
        /// <param name="style"></param>
        /// <param name="forceMonospace">
        /// If true forces use of the monospace font unless the style needs a per-character match.
        /// </param>
        /// <param name="isSubstituteFamily">true if the typeface found is not of the requested font family</param>
        /// <param name="simulateBold">if the typeface found is not bold, but the style wants bold, then this will be true</param>
        /// <param name="simulateItalic">if the typeface found is not italic, but the style wants italic, then this will be true</param>
        public SKTypeface GetTypeface(
            TextStyle style, bool forceMonospace,
            out bool isSubstituteFamily, out bool simulateBold, out bool simulateItalic )
        {
            FontKey key =
                CreateKey( style, forceMonospace );
            return GetTypeface( key, style.Text,
                style.BaseFontWeight,
                out isSubstituteFamily, out simulateBold, out simulateItalic );
        }

        SKTypeface GetTypeface( FontKey key, string text, int baseFontWeight,
            out bool isSubstituteFamily, out bool simulateBold, out bool simulateItalic )
        {
            CachedTypeface cached;
            // The whole resolution runs under the lock, so concurrent callers are serialized and a
            // cached key is computed once.
            lock( syncRoot )
            {
                if( typefaceCache.TryGetValue( key, out cached ) )
                {
                    isSubstituteFamily = cached.IsSubstituteFamily;
                    simulateBold = cached.SimulateBold;
                    simulateItalic = cached.SimulateItalic;
                    return cached.Typeface;
                }
                SKTypeface typeface;
                if( key.IsEmoji )
                    typeface = SkiaFonts.Instance.GetEmojiTypeface();
                else
                {
                    int weight = key.FontWeight;
                    if( weight == 0 )
                        weight = DefaultFontWeight;
                    // Contains here is the LINQ linear scan over the installed-family array.
                    if( installedFontFamilies.Contains( key.FontFamily ) )
                        typeface = SKTypeface.FromFamilyName( key.FontFamily, weight,
                            (int)key.FontWidth, key.FontSlant );
                    else
                        typeface = FontRegistry.MatchTypeface( key.FontFamily, weight,
                            (int)key.FontWidth, key.FontSlant, key.IsGenericFamily );
                    if( key.MatchCharacter )
                    {
                        // This requires non-empty text; GetTypeface(string) passes null text but
                        // never sets MatchCharacter.
                        char character = text[0];
                        // A lone surrogate half cannot be matched as a character, so the fallback
                        // typeface is returned with no simulation flags.
                        if( char.IsSurrogate( character ))
                        {
                            isSubstituteFamily = false;
                            simulateBold = false;
                            simulateItalic = false;
                            return SkiaFonts.FallbackTypeface;
                        }

                        // The weight passed here is the raw key weight, which can be 0, not the
                        // normalized one.
                        typeface = SkiaFonts.Instance.MatchCharacter( typeface,
                            key.FontFamily,
                            key.FontWeight, 
                            SKFontStyleWidth.Normal, key.FontSlant, (string[])null, text, 0 );
                        // When no typeface covers the character, the failure is logged and the
                        // fallback typeface is used.
                        if( typeface == null )
                        {
                            Log.Write( StringFormatter.Format( string.Concat( new string[] {
                                DecodeString( "7\u0012\nÑõãÿÇÉÌÓû«¹\u0081\u00AD\u0092\u008E\u0080\u0092ÜvnflRIKQ\u001C-?=4\u007F\0\u0002\u0006[ÄÏª", "ûp\u0019êul°g\\¨G" ),
                                key.FontFamily,
                                DecodeString( "\u0097éÿ", "E&áj5T®,\u000F" ), $"{key.FontWeight}",
                                DecodeString( "¼åùâ\u0082", "" ), $"{key.FontSlant}",
                                DecodeString( "¤êüý\u0080ÓËÍÈù", "ËÄî\u0005\u00ADINÚq\u000E" ), text,
                                DecodeString( "", "'uî\u001D" ), $"{(int)character}",
                                DecodeString( "¬ÿÿÏ\u0092", "è(õ\u00855×" ), $"{text.Length}",
                                DecodeString( "¤¦²ìÓÎÀÒ\u009C§¯·¹ª\u008A\u0099\u00A0\u0082sowy|C\r\u0019\u001B0,13'E", "J1l\u009C\u000F/`zî" ),
                                $"{SkiaFonts.FallbackTypeface != null}" } ), Array.Empty<object>() ), 176 );
                            typeface = SkiaFonts.FallbackTypeface;
                        }
                        // This branch returns before the cache insert, so per-character results
                        // are matched anew on every call.
                        isSubstituteFamily = false;
                        // For example, weight 700 on a non-bold typeface gives true, while weight
                        // 400 never does.
                        simulateBold = !typeface.IsBold && key.FontWeight > 450;
                        simulateItalic = !typeface.IsItalic && key.FontSlant != SKFontStyleSlant.Upright;
                        return typeface;
                    }
                }

                // This is true whenever the resolved family name differs, for instance when a
                // generic or missing family is mapped to another font.
                isSubstituteFamily = typeface.FamilyName != key.FontFamily;
                // A weight equal to the base weight is never faked. For example, with key weight
                // 700, base 400 and a typeface of weight 400, the gap of 300 fakes bold only if it
                // exceeds FakeBoldWeightDelta.
                simulateBold = key.FontWeight != baseFontWeight && key.FontWeight - typeface.FontWeight > TextStyleConstants.FakeBoldWeightDelta;
                simulateItalic = typeface.FontSlant == SKFontStyleSlant.Upright && key.FontSlant != SKFontStyleSlant.Upright;
                // The registry is asked to load a named missing family, but this substituted
                // result stays cached until ClearCache is called.
                if( isSubstituteFamily && !key.IsGenericFamily && key.FontFamily != null ) // font name predictable
                    FontRegistry.EnsureFontLoaded( key.FontFamily );
                cached = new CachedTypeface();
                cached.IsSubstituteFamily = isSubstituteFamily;
                cached.SimulateBold = simulateBold;
                cached.SimulateItalic = simulateItalic;
                cached.Typeface = typeface;
                // Add cannot hit a duplicate because the TryGetValue miss and this insert happen
                // inside the same lock.
                typefaceCache.Add( key, cached );
                return typeface;
            }
        }

        /// <summary>
        /// The key has weight 0 and upright slant, so it resolves as weight 400 upright.
        /// </summary>
        public SKTypeface GetTypeface( string fontFamily )
        {
            FontKey key = new FontKey();
            key.FontFamily = fontFamily;
            return GetTypeface( key, null, DefaultFontWeight,
                out bool _, out bool _, out bool _ );
        }

        /// <summary>
        /// Emoji requests use the emoji typeface; other characters go through the per-character
        /// match, and surrogate halves yield the fallback typeface.
        /// </summary>
        public SKTypeface GetTypefaceForCharacter( string fontFamily, bool isEmoji, char character )
        {
            FontKey key = new FontKey();
            key.FontFamily = fontFamily;
            if( isEmoji )
                key.IsEmoji = true;
            else
                key.MatchCharacter = true;
            return GetTypeface( key, character.ToString(), DefaultFontWeight, out bool _, out bool _, out bool _ );
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters. Each character is XORed with
        /// (seed + 7*i) modulo 255, because % binds tighter than ^.
        /// </summary>
        static string DecodeString( string encoded, string key )
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for( int i = 0; i < chars.Length; i++ )
                chars[i] = (char)((chars[i] ^ (seed + (i * 7)) % 255));
            return new string( chars );
        }

        static readonly ILogger Log =
            LogManager.GetLogger(
                DecodeString(
                    "Iljv0qUC_o\u001C6&8\u0002\n\u0011\u001CÍæàôûÆØ",
                    "7fït°" ) );

        /// <summary>
        /// CreateKey reads its default family names from this shared instance.
        /// </summary>
        public static readonly SkiaTypefaceManager Default = new SkiaTypefaceManager();

        /// <summary>
        /// Stores the computed flags beside the typeface so cache hits return the same out values
        /// as the first resolution.
        /// </summary>
        class CachedTypeface
        {
            public SKTypeface Typeface;
            public bool IsSubstituteFamily;
            public bool SimulateBold;
            public bool SimulateItalic;
        }

        /// <summary>
        /// Two keys are equal when their family strings match and their packed flag codes match.
        /// </summary>
        struct FontKey
        {
            public bool IsEmoji;
            public bool MatchCharacter;
            public bool IsGenericFamily;
            public string FontFamily;
            public int FontWeight;
            public SKFontStyleWidth FontWidth;
            public SKFontStyleSlant FontSlant;

            public override bool Equals( object obj )
            {
                var other = (FontKey)obj;
                return FontFamily == other.FontFamily && GetFlagsCode() == other.GetFlagsCode();
            }

            /// <summary>
            /// The fields are packed into decimal positions. For example, MatchCharacter with width
            /// Normal (5), slant Upright (0) and weight 700 gives 2 + 50 + 0 + 700000 = 700052.
            /// </summary>
            int GetFlagsCode()
            {
                return (IsEmoji ? 1 : 0)
                    + (MatchCharacter ? 2 : 0)
                    + (IsGenericFamily ? 4 : 0)
                    + ((int)FontWidth) * 10
                    + ((int)FontSlant) * 100
                    + FontWeight * 1000;
            }

            /// <summary>
            /// The hash combines the packed flags with the family hash, treating a null family as
            /// 0, and so stays consistent with Equals.
            /// </summary>
            public override int GetHashCode()
            {
                return (GetFlagsCode() ^ (FontFamily == null ? 0 : FontFamily.GetHashCode()));
            }
        }
    }
}
