/*
 * Keeps a process-wide cache of sprite fonts and holds the per-element-type font settings used to
 * build them. SpriteFontCache makes one shared entry for each distinct combination of font, size,
 * weight, italic, all-caps and CustomFonts contents, and hands that entry to every user that asks
 * for the same combination. The key is a string built from those values plus the JSON form of the
 * CustomFonts object, so two objects with equal serialized settings share entries. Release
 * rebuilds the same key from the entry's own properties, and disposes and removes the entry once
 * its flag reports false. CustomFonts resolves each setting by looking up the element type and
 * falling back to defaults.
 */
using HtmlAgilityPack;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static Ixlerio._xx__xx___x___xx__x_xx_x.__xx____xx_x__x______x_;
using static Ixlerio._xx__xx___x___xx__x_xx_x.CustomFonts;

namespace Ixlerio._xx__xx___x___xx__x_xx_x
{
    public class SpriteFontCache
    {

        // The instance of the single class of this class (singleton class)
        private static SpriteFontCache instance;

        // This method let us retrieve the instance of this class
        public static SpriteFontCache Instance
        {
            get
            {
                // The single instance is created on the first read of Instance and reused for
                // every later read.
                if (instance == null) { instance = new SpriteFontCache(); }
                return instance;
            }
        }

        /// <summary>
        /// Maps the string from BuildKey to the shared sprite font built for that combination.
        /// </summary>
        private ConcurrentDictionary<string, __xx____xx_x__x______x_> spriteFonts = new ConcurrentDictionary<string, __xx____xx_x__x______x_>();

        // Secure the dictionary (get and remove actions vs add action)
        private object dictionaryLock = new object();

        // We lock this class constructor, only one variable can be built (Singleton design pattern)
        private SpriteFontCache() { }

        /// <summary>
        /// Passes the user to the entry, then disposes and drops the entry when
        /// __x_xxx_xxxx_x____xx_x is false, so a later GetSpriteFont with the same settings builds
        /// a new one. A null sprite font is ignored, and one whose key is not cached throws.
        /// </summary>
        public void ReleaseSpriteFont(______x_x_____x__x__xx_x user, __xx____xx_x__x______x_ spriteFont)
        {
            if (spriteFont == null) { return; }
            // The key is rebuilt from the sprite font's stored properties, so they must give the
            // same string as the values first passed to GetSpriteFont, or the lookup misses and
            // throws.
            string key = BuildKey(spriteFont);
            if (!spriteFonts.ContainsKey(key)) { throw new Exception(DecodeString("", "3G|R\u00A0²Êi\u000C\u000F")); }
            spriteFonts[key]._x__xx_______xx__x_x_xxx(user);
            if (!spriteFonts[key].__x_xxx_xxxx_x____xx_x)
            {
                spriteFonts[key].Dispose();
                __xx____xx_x__x______x_ removed;
                spriteFonts.TryRemove(key, out removed);
            }
        }

        public __xx____xx_x__x______x_ GetSpriteFont
        (______x_x_____x__x__xx_x user, _x_xx__xxxx_x__x__x___.____xx___xx_xx__xxxx_x__ font, int size, int weight, bool italic, bool allCaps, CustomFonts customFonts)
        {
            // Building the key, checking it and creating the entry all happen under one lock, so
            // two callers asking for the same combination at once end up with a single shared
            // entry.
            lock (dictionaryLock)
            {
                string key = BuildKey(font, size, weight, italic, allCaps, customFonts);

                // If this spriteFont does not exist, create it
                if (!spriteFonts.ContainsKey(key))
                {
                    spriteFonts[key] = new __xx____xx_x__x______x_
                    (font, size, weight, italic, allCaps, customFonts);
                }

                // Each fetch passes the caller to the entry before returning it, so every
                // GetSpriteFont call should be matched by a ReleaseSpriteFont with the same user.
                spriteFonts[key]._x_x_xxx_x_x__xx_xx_____(user);
                return spriteFonts[key];
            }
        }

        private string BuildKey(_x_xx__xxxx_x__x__x___.____xx___xx_xx__xxxx_x__ font, int size, int weight, bool italic, bool allCaps, CustomFonts customFonts)
        {
            // Newtonsoft writes public fields and members marked JsonProperty, so the key reflects
            // the default family and weight, Identifier and all six per-type dictionaries; the
            // private headingScale field has no attribute and does not change the key.
            return font.___xx_xxx____x_x_xxxxx_x + DecodeString("\u008B", "q\u0003Ý_$") + size.ToString() + DecodeString("\u008B", "Ûùàú½j") + weight.ToString() + DecodeString("5", "\u0082y:Ø|».4") + italic.ToString() + DecodeString("X", "") + allCaps.ToString() + DecodeString("¾", "{á£\u0083{6 M¿\u0013") + JsonConvert.SerializeObject(customFonts);
        }

        private string BuildKey(__xx____xx_x__x______x_ spriteFont)
        {
            return BuildKey(spriteFont._xxxx_x___xxx_x_x_x, spriteFont.__xxxxx_xxxxx_______x___, spriteFont.__x_xxxx_x__x__xx_xx__xx, spriteFont.__xxx_xx__x_xxxx__xx__xx, spriteFont.____x__xx___x___xx_x___, spriteFont._xxxx_x_xxx_x_x_xx_xxxx_);
        }

        private static string DecodeString(string text, string key)
        {
            // The seed is the sum of the first four key characters, so the key needs at least four
            // characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            // The modulo binds tighter than the XOR, so each character is XORed with (seed + index
            // * 7) % 255; with seed 100, index 2 uses 114.
            for (int index = 0; index < chars.Length; index++) { chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255); }
            return new string(chars);
        }
    }

    public class CustomFonts
    {
        // Properties
        [JsonProperty("DefaultFontFamily")] public string DefaultFontFamily;
        /// <summary>
        /// Has no JsonProperty attribute, but as a public field it is still serialized and so still
        /// takes part in the sprite font cache key.
        /// </summary>
        public readonly int Identifier;

        [JsonProperty("DefaultFontWeight")] public int DefaultFontWeight = __x___xx___x_xxx_xxxxx.__xx_x___x_xx_x_____x_x_;
        private float headingScale = __xxx____x___xxxx_xxx___._x_x___xx_x______xxx__x_[2];

        [JsonProperty("FontFamilyDict")] private Dictionary<__xx_____x____xx_x_x_xxx, string> fontFamilyDict = new Dictionary<__xx_____x____xx_x_x_xxx, string>();
        [JsonProperty("FontWeightDict")] private Dictionary<__xx_____x____xx_x_x_xxx, int> fontWeightDict = new Dictionary<__xx_____x____xx_x_x_xxx, int>();
        [JsonProperty("FontItalicDict")] private Dictionary<__xx_____x____xx_x_x_xxx, bool> fontItalicDict = new Dictionary<__xx_____x____xx_x_x_xxx, bool>();
        [JsonProperty("FontIsAllCapsDict")] private Dictionary<__xx_____x____xx_x_x_xxx, bool> fontIsAllCapsDict = new Dictionary<__xx_____x____xx_x_x_xxx, bool>();
        [JsonProperty("FontLetterSpacingDict")] private Dictionary<__xx_____x____xx_x_x_xxx, float> fontLetterSpacingDict = new Dictionary<__xx_____x____xx_x_x_xxx, float>();
        [JsonProperty("SizeDict")] private Dictionary<__xx_____x____xx_x_x_xxx, float> sizeDict = new Dictionary<__xx_____x____xx_x_x_xxx, float>();

        // Constructors
        public CustomFonts(string defaultFontFamily, int identifier) { DefaultFontFamily = defaultFontFamily; Identifier = identifier; }
        /// <summary>
        /// The dictionaries are copied into new instances, so changing the copy leaves the source
        /// unchanged; DefaultFontWeight and headingScale are not copied and keep their field
        /// initial values.
        /// </summary>
        public CustomFonts(CustomFonts other)
        {
            DefaultFontFamily = other.DefaultFontFamily;
            Identifier = other.Identifier;
            fontFamilyDict = new Dictionary<__xx_____x____xx_x_x_xxx, string>(other.fontFamilyDict);
            fontWeightDict = new Dictionary<__xx_____x____xx_x_x_xxx, int>(other.fontWeightDict);
            fontItalicDict = new Dictionary<__xx_____x____xx_x_x_xxx, bool>(other.fontItalicDict);
            fontIsAllCapsDict = new Dictionary<__xx_____x____xx_x_x_xxx, bool>(other.fontIsAllCapsDict);
            fontLetterSpacingDict = new Dictionary<__xx_____x____xx_x_x_xxx, float>(other.fontLetterSpacingDict);
            sizeDict = new Dictionary<__xx_____x____xx_x_x_xxx, float>(other.sizeDict);
        }

        // Methods
        internal void SetFontFamily(__xx_____x____xx_x_x_xxx fontType, string fontFamily)
        { fontFamilyDict[fontType] = fontFamily; }

        internal void SetFontWeight(__xx_____x____xx_x_x_xxx fontType, int fontWeight)
        { fontWeightDict[fontType] = fontWeight; }

        internal void SetItalic(__xx_____x____xx_x_x_xxx fontType, bool isItalic)
        { fontItalicDict[fontType] = isItalic; }

        internal void SetAllCaps(__xx_____x____xx_x_x_xxx fontType, bool isAllCaps)
        {
            // Only true is stored, and false removes the entry, so the dictionary and its JSON
            // hold only the types set to all caps; "unset" and "false" give the same key.
            if (isAllCaps) { fontIsAllCapsDict[fontType] = true; return; }
            if (fontIsAllCapsDict.ContainsKey(fontType)) { fontIsAllCapsDict.Remove(fontType); }
        }

        internal void SetLetterSpacing(__xx_____x____xx_x_x_xxx fontType, float letterSpacing)
        { fontLetterSpacingDict[fontType] = letterSpacing; }


        // Return the font family of a Font
        internal string GetFontFamily(__xx_____x____xx_x_x_xxx fontType) { return fontFamilyDict.ContainsKey(fontType) ? fontFamilyDict[fontType] : DefaultFontFamily; }

        // Return the default font weight
        internal int GetDefaultFontWeight(__xx_____x____xx_x_x_xxx fontType)
        { return fontType is >= __xx_____x____xx_x_x_xxx.H1 and <= __xx_____x____xx_x_x_xxx.H6 ? __x___xx___x_xxx_xxxxx._x_x___xxx_xx_____x_xx__ : DefaultFontWeight; }

        // Return the specific weight chosen or the default one
        internal int GetFontWeight(__xx_____x____xx_x_x_xxx fontType) { return fontWeightDict.ContainsKey(fontType) ? fontWeightDict[fontType] : GetDefaultFontWeight(fontType); }

        // Tell whether it is in all caps or not
        internal bool IsAllCaps(__xx_____x____xx_x_x_xxx fontType)
        { return fontIsAllCapsDict.ContainsKey(fontType) && fontIsAllCapsDict[fontType]; }

        // Return the font italic state
        internal bool IsItalic(__xx_____x____xx_x_x_xxx fontType) { return fontItalicDict.ContainsKey(fontType) && fontItalicDict[fontType]; }

        // Return the space between two characters
        internal float GetLetterSpacing(__xx_____x____xx_x_x_xxx fontType)
        { return fontLetterSpacingDict.ContainsKey(fontType) ? fontLetterSpacingDict[fontType] : 0f; }

        // Return the size of a Font
        internal float GetSize(__xx_____x____xx_x_x_xxx fontType, int percentage)
        {
            float size;
            if (sizeDict.ContainsKey(fontType))
            {
                // An explicit size is scaled only by the percentage, with no heading or Code
                // multiplier applied.
                size = sizeDict[fontType] * percentage / 100;
            }
            else
            {
                size = __x___xx___x_xxx_xxxxx._xx__x_xx_xx___x___x_xx_ * percentage / 100;
                if (fontType is >= __xx_____x____xx_x_x_xxx.H1 and <= __xx_____x____xx_x_x_xxx.H6)
                {
                    int level = fontType - __xx_____x____xx_x_x_xxx.H1 + 1;
                    // Only H1 to H3 grow: with headingScale 0.5, H1 gives 3 * 0.5 + 1 = 2.5 times
                    // the base, H2 gives 2, H3 gives 1.5, and H4 to H6 keep the base size.
                    if (level < 4) { size *= (4 - level) * headingScale + 1; }
                }
                else if (fontType == __xx_____x____xx_x_x_xxx.Code) { size *= __x___xx___x_xxx_xxxxx._x_x_____x____x_x_x_xxx; }
            }
            return size;
        }


        // Update the properties from the given settings
        internal void UpdateFromSettings(__xxx____x___xxxx_xxx___ settings)
        {
            // Defaults are overwritten, but per-type entries are only set for types present in the
            // settings; entries for other types stay as they were.
            DefaultFontFamily = Ixlerio.__x_x_____xxxx_x_xxx____.___x_____x_xxxx_x__x_.__x__xx_xx__xx_x_xx____._xx__xx_xx_xx_x_xx__x(settings._x____x_xxxxx__x____x_x_, true);
            DefaultFontWeight = settings._x__xx__xx_x_xxx_x_x_x;
            foreach (__xx_____x____xx_x_x_xxx familyType in settings.__x_x_xxx______xxxx__x__.Keys) { SetFontFamily(familyType, Ixlerio.__x_x_____xxxx_x_xxx____.___x_____x_xxxx_x__x_.__x__xx_xx__xx_x_xx____._xx__xx_xx_xx_x_xx__x(settings.__x_x_xxx______xxxx__x__[familyType], true)); }
            foreach (__xx_____x____xx_x_x_xxx weightType in settings._xxx_xxx___xxx_xx__x___.Keys) { SetFontWeight(weightType, settings._xxx_xxx___xxx_xx__x___[weightType]); }
            foreach (__xx_____x____xx_x_x_xxx italicType in settings.__xx_xx____xxx_______x_.Keys) { SetItalic(italicType, settings.__xx_xx____xxx_______x_[italicType]); }
            // The all-caps value comes from a settings method rather than the dictionary, and a
            // false result removes any earlier entry through SetAllCaps.
            foreach (__xx_____x____xx_x_x_xxx allCapsType in settings._xxxx_xxx_x___x_x_x____.Keys) { SetAllCaps(allCapsType, settings._x_x___xxxx__x__x__x__x_(allCapsType)); }
            foreach (__xx_____x____xx_x_x_xxx spacingType in settings._x___xxxx_x_x_xxx__x_x__.Keys) { SetLetterSpacing(spacingType, settings._x___xxxx_x_x_xxx__x_x__[spacingType]); }
            // headingScale is not serialized, so changing it here does not change keys of fonts
            // already cached.
            headingScale = settings.__xxxxx________xx_x_xx;
        }
    }
}
