/*
 * Holds a default font family and weight plus per-TextProp overrides for family, weight, italic,
 * all-caps, letter spacing and size, with getters that fall back to defaults when no override is
 * stored. Font sizes are scaled by the page's base lines per page, and when no size override
 * exists, headings one to three are enlarged by the title size rate and code text by a fixed
 * ratio. DeserializeAfterSwitch copies defaults and overrides from a BasePageSettings, resolving
 * font names through FontRegistry. The JsonProperty fields also matter to the engine pool, which
 * compares settings by their JSON form.
 */
using Ixlerio.Fonts;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ixlerio.TextHandling
{
    public class TextHandlingSettings
    {
        [JsonProperty("DefaultFontFamily")]
        public string DefaultFontFamily;
        /// <summary>
        /// Set only by the constructors; it carries no JsonProperty attribute, unlike the
        /// surrounding fields.
        /// </summary>
        public readonly int BasePageWidth;
        [JsonProperty("DefaultFontWeight")]
        public int DefaultFontWeight = TextSecularSize.DefaultFontWeight;
        /// <summary>
        /// Starts at the third entry of BasePageSettings.TitleSizeIncreaseRates and feeds the
        /// heading multiplier in GetFontSize.
        /// </summary>
        [JsonProperty("TitleSizeIncreaseRate")]
        private float _titleSizeIncreaseRate = BasePageSettings.TitleSizeIncreaseRates[2];
        [JsonProperty("FontFamilyDict")]
        private readonly Dictionary<TextProp, string> FontFamilyDict = new Dictionary<TextProp, string>();
        [JsonProperty("FontWeightDict")]
        private readonly Dictionary<TextProp, int> FontWeightDict = new Dictionary<TextProp, int>();
        [JsonProperty("FontItalicDict")]
        private readonly Dictionary<TextProp, bool> FontItalicDict = new Dictionary<TextProp, bool>();
        [JsonProperty("FontIsAllCapsDict")]
        private readonly Dictionary<TextProp, bool> FontIsAllCapsDict = new Dictionary<TextProp, bool>();
        [JsonProperty("FontLetterSpacingDict")]
        private readonly Dictionary<TextProp, float> FontLetterSpacingDict = new Dictionary<TextProp, float>();
        [JsonProperty("SizeDict")]
        private readonly Dictionary<TextProp, float> SizeDict = new Dictionary<TextProp, float>();

        public TextHandlingSettings(string defaultFontFamily, int basePageWidth)
        {
            DefaultFontFamily = defaultFontFamily;
            BasePageWidth = basePageWidth;
        }

        /// <summary>
        /// Copies each dictionary into a new instance, so overrides set on the copy do not change
        /// the original.
        /// </summary>
        public TextHandlingSettings(TextHandlingSettings other)
        {
            DefaultFontFamily = other.DefaultFontFamily;
            BasePageWidth = other.BasePageWidth;
            DefaultFontWeight = other.DefaultFontWeight;
            _titleSizeIncreaseRate = other._titleSizeIncreaseRate;
            FontFamilyDict = new Dictionary<TextProp, string>(other.FontFamilyDict);
            FontWeightDict = new Dictionary<TextProp, int>(other.FontWeightDict);
            FontItalicDict = new Dictionary<TextProp, bool>(other.FontItalicDict);
            FontIsAllCapsDict = new Dictionary<TextProp, bool>(other.FontIsAllCapsDict);
            FontLetterSpacingDict = new Dictionary<TextProp, float>(other.FontLetterSpacingDict);
            SizeDict = new Dictionary<TextProp, float>(other.SizeDict);
        }

        internal void SetFontFamily(TextProp textProp, string fontFamily)
        {
            FontFamilyDict[textProp] = fontFamily;
        }

        internal void SetFontWeight(TextProp textProp, int weight)
        {
            FontWeightDict[textProp] = weight;
        }

        internal void SetItalic(TextProp textProp, bool italic)
        {
            FontItalicDict[textProp] = italic;
        }

        /// <summary>
        /// Only true is stored; false removes the entry, so "not all caps" and "never set" leave
        /// the dictionary, and its JSON, identical.
        /// </summary>
        internal void SetIsAllCaps(TextProp textProp, bool isAllCaps)
        {
            if (isAllCaps)
            {
                FontIsAllCapsDict[textProp] = true;
            }
            else if (FontIsAllCapsDict.ContainsKey(textProp))
            {
                FontIsAllCapsDict.Remove(textProp);
            }
        }

        internal void SetLetterSpacing(TextProp textProp, float letterSpacing)
        {
            FontLetterSpacingDict[textProp] = letterSpacing;
        }

        internal string GetFontFamily(TextProp textProp)
        {
            if (FontFamilyDict.ContainsKey(textProp))
            {
                return FontFamilyDict[textProp];
            }
            return DefaultFontFamily;
        }

        /// <summary>
        /// Relies on Heading1 through Heading6 being contiguous in TextProp; headings default to
        /// bold, everything else to DefaultFontWeight.
        /// </summary>
        internal int GetBaseOrFixedWeight(TextProp textProp)
        {
            if (textProp >= TextProp.Heading1 && textProp <= TextProp.Heading6)
            {
                return TextSecularSize.BoldFontWeight;
            }
            return DefaultFontWeight;
        }

        internal bool GetIsAllCaps(TextProp textProp)
        {
            return FontIsAllCapsDict.ContainsKey(textProp) && FontIsAllCapsDict[textProp];
        }

        /// <summary>
        /// An explicit weight override wins even for headings, which otherwise come out bold.
        /// </summary>
        internal int GetFontWeight(TextProp textProp)
        {
            if (FontWeightDict.ContainsKey(textProp))
            {
                return FontWeightDict[textProp];
            }
            return GetBaseOrFixedWeight(textProp);
        }

        internal bool GetFontItalic(TextProp textProp)
        {
            return FontItalicDict.ContainsKey(textProp) && FontItalicDict[textProp];
        }

        internal float GetLetterSpacing(TextProp textProp)
        {
            if (FontLetterSpacingDict.ContainsKey(textProp))
            {
                return FontLetterSpacingDict[textProp];
            }
            return 0f;
        }

        /// <summary>
        /// A stored size is per 100 lines, e.g. 20 with baseLinesPerPage 50 gives 10; such an
        /// override skips the heading and code scaling below.
        /// </summary>
        internal float GetFontSize(TextProp textProp, int baseLinesPerPage)
        {
            if (SizeDict.ContainsKey(textProp))
            {
                return SizeDict[textProp] * baseLinesPerPage / 100f;
            }
            float fontSize = TextSecularSize.Base * baseLinesPerPage / 100;
            if (textProp >= TextProp.Heading1 && textProp <= TextProp.Heading6)
            {
                // Maps Heading1 to 1 through Heading6 to 6; only indexes 1 to 3 grow, e.g. with a
                // rate of 0.1 Heading1 is ×1.3, Heading2 ×1.2, Heading3 ×1.1, Heading4 to Heading6
                // unchanged.
                int index = textProp - TextProp.Heading1 + 1;
                if (index < 4)
                {
                    fontSize *= (4 - index) * _titleSizeIncreaseRate + 1f;
                }
            }
            else if(textProp == TextProp.Code)
            {
                fontSize *= TextSecularSize.CodeVsNormalSizeRate;
            }
            return fontSize;
        }

        /// <summary>
        /// Only sets entries for keys present in basePageSettings; overrides already held for other
        /// props, and all of SizeDict, are left as they are.
        /// </summary>
        internal void DeserializeAfterSwitch(BasePageSettings basePageSettings)
        {
            DefaultFontFamily = FontRegistry.Instance.GetFontFamilyName(basePageSettings.FontFamilyName, true);
            DefaultFontWeight = basePageSettings.DefaultFontWeight;
            foreach (TextProp textProp in basePageSettings.FontFamilyDict.Keys)
            {
                SetFontFamily(textProp, FontRegistry.Instance.GetFontFamilyName(basePageSettings.FontFamilyDict[textProp], true));
            }
            foreach (TextProp textProp in basePageSettings.FontWeightDict.Keys)
            {
                SetFontWeight(textProp, basePageSettings.FontWeightDict[textProp]);
            }
            foreach (TextProp textProp in basePageSettings.FontItalicDict.Keys)
            {
                SetItalic(textProp, basePageSettings.FontItalicDict[textProp]);
            }
            foreach (TextProp textProp in basePageSettings.FontIsAllCapsDict.Keys)
            {
                // Goes through GetIsAllCaps so a false value removes the entry instead of storing
                // it.
                SetIsAllCaps(textProp, basePageSettings.GetIsAllCaps(textProp));
            }
            foreach (TextProp textProp in basePageSettings.FontLetterSpacingDict.Keys)
            {
                SetLetterSpacing(textProp, basePageSettings.FontLetterSpacingDict[textProp]);
            }
            _titleSizeIncreaseRate = basePageSettings.TitleSizeIncreaseRate;
        }
    }
}
