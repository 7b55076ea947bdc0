/*
 * Shares font typefaces among callers and holds the per-tag font settings that shape them. GetFont
 * builds a string key from family, size, color, italic and all-caps flags plus a JSON
 * serialization of a FontConfigData. It creates the FontTypeface the first time that key is asked
 * for and registers the caller on it. ReleaseFont rebuilds the same key from the typeface's own
 * properties, unregisters the caller, and disposes and drops the entry once nobody holds it.
 * FontConfigData answers per-tag queries from stored overrides or computed defaults, and
 * SyncMetrics loads those overrides from a FontConfigMetrics.
 */
using System;
using SkiaSharp;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.Concurrent;
using WelreLio.DX.Lib;
using Ixlerio.Converters;
using NLog;

namespace Ixlerio.Fonts {
    public class FontManager {
        private static FontManager __instance;

        /// <summary>
        /// Created on first access and reused by every later access.
        /// </summary>
        public static FontManager Instance {
            get {
                if(__instance == null) {
                    __instance = new FontManager();
                }
                return __instance;
            }
        }

        /// <summary>
        /// Holds one typeface per distinct key, alive from its first GetFont until ReleaseFont
        /// finds no remaining holder.
        /// </summary>
        private ConcurrentDictionary<string, FontTypeface> __metricsDict = new ConcurrentDictionary<string, FontTypeface>();

        /// <summary>
        /// Makes the check-then-create and decrement-then-remove sequences a single step, which
        /// per-call dictionary operations alone would not give.
        /// </summary>
        private object _lockObj = new object();

        private FontManager() {}

        /// <summary>
        /// A null font is ignored. The key comes from the typeface's current properties, so they
        /// must still match the values used in GetFont, or the lookup throws.
        /// </summary>
        public void ReleaseFont(IFont caller, FontTypeface font) {
            if(font == null) { return; }
            lock(_lockObj) {
                var key = buildKey(font);
                if(!__metricsDict.ContainsKey(key)) {
                    throw new Exception("Font is not managed by FontManager.");
                }
                __metricsDict[key].DecreaseRefCount(caller);
                // Disposing and removing the entry here means a later GetFont with the same
                // settings builds a new typeface instead of returning a disposed one.
                if(!__metricsDict[key].IsHoldByCaller) {
                    __metricsDict[key].Dispose();
                    __metricsDict.TryRemove(key, out _);
                }
            }
        }

        /// <summary>
        /// Identical settings return the same instance. Each call registers the caller, so the
        /// typeface outlives other callers' releases until this caller releases it too.
        /// </summary>
        public FontTypeface GetFont(IFont caller, FontManifest fm, int size, int colorCode, bool isItalic, bool isAllCaps, FontConfigData fcd) {
            lock(_lockObj) {
                var key = buildKey(fm, size, colorCode, isItalic, isAllCaps, fcd);
                if(!__metricsDict.ContainsKey(key)) {
                    __metricsDict[key] = new FontTypeface(fm, size, colorCode, isItalic, isAllCaps, fcd);
                }
                __metricsDict[key].IncreaseRefCount(caller);
                return __metricsDict[key];
            }
        }

        /// <summary>
        /// Example: family "Arial", size 12, color 0, neither italic nor all caps gives
        /// "Arial_12_0_False_False_" followed by fcd's JSON. Separate FontConfigData objects with
        /// equal serialized content therefore share one typeface.
        /// </summary>
        private string buildKey(FontManifest fm, int sze, int colorCode, bool isItalic, bool isAllCaps, FontConfigData fcd) {
            return fm.FontFamily + "_" +
                sze.ToString() + "_" +
                colorCode.ToString() + "_" +
                isItalic.ToString() + "_" +
                isAllCaps.ToString() + "_" +
                JsonConvert.SerializeObject(fcd);
        }

        private string buildKey(FontTypeface f) {
            return buildKey(f.FontManifest, f.Size, f.ColorCode, f.IsItalic, f.IsAllCaps, f.FontConfig);
        }
    }

    public class FontConfigData {
        [JsonProperty("DefaultFontFamily")]
        public string DefaultFontFamily;

        [JsonProperty("DefaultFontWeight")]
        public int DefaultFontWeight = FontConfigDataExt.DEFAULT_FONT_WEIGHT;
        public readonly int DefaultEditorFontWeight;
        /// <summary>
        /// Scales the size boost that GetSizeDict gives to h1–h3; SyncMetrics replaces it.
        /// </summary>
        private float _lineSpaceFactor = FontConfigMetrics.DEFAULT_LINE_SPACE[2];

        [JsonProperty("FontFamilyDict")]
        private Dictionary<FontTag, string> _fontFamilyDict = new Dictionary<FontTag, string>();

        [JsonProperty("FontWeightDict")]
        private Dictionary<FontTag, int> _fontWeightDict = new Dictionary<FontTag, int>();

        [JsonProperty("FontItalicDict")]
        private Dictionary<FontTag, bool> _fontItalicDict = new Dictionary<FontTag, bool>();

        [JsonProperty("FontIsAllCapsDict")]
        private Dictionary<FontTag, bool> _fontIsAllCapsDict = new Dictionary<FontTag, bool>();

        [JsonProperty("FontLetterSpacingDict")]
        private Dictionary<FontTag, float> _fontLetterSpacingDict = new Dictionary<FontTag, float>();

        [JsonProperty("SizeDict")]
        private Dictionary<FontTag, float> _sizeDict = new Dictionary<FontTag, float>();

        public FontConfigData(string defaultFontFamily, int editorFontWeight) {
            DefaultFontFamily = defaultFontFamily;
            DefaultEditorFontWeight = editorFontWeight;
        }

        /// <summary>
        /// New dictionaries are built, so later Set calls on the copy leave the source unchanged.
        /// </summary>
        public FontConfigData(FontConfigData fc) {
            DefaultFontFamily = fc.DefaultFontFamily;
            DefaultEditorFontWeight = fc.DefaultEditorFontWeight;
            _fontFamilyDict = new Dictionary<FontTag, string>(fc._fontFamilyDict);
            _fontWeightDict = new Dictionary<FontTag, int>(fc._fontWeightDict);
            _fontItalicDict = new Dictionary<FontTag, bool>(fc._fontItalicDict);
            _fontIsAllCapsDict = new Dictionary<FontTag, bool>(fc._fontIsAllCapsDict);
            _fontLetterSpacingDict = new Dictionary<FontTag, float>(fc._fontLetterSpacingDict);
            _sizeDict = new Dictionary<FontTag, float>(fc._sizeDict);
        }

        internal void SetFontFamilyDict(FontTag tag, string val) {
            _fontFamilyDict[tag] = val;
        } 

        internal void SetFontWeightDict(FontTag tag, int val) {
            _fontWeightDict[tag] = val;
        }

        internal void SetItalicDict(FontTag tag, bool val) {
            _fontItalicDict[tag] = val;
        }

        /// <summary>
        /// A false value removes the entry rather than storing false. A cleared tag then reads the
        /// same as a never-set one in GetIsAllCapsDict and serializes identically in the typeface
        /// key.
        /// </summary>
        internal void SetIsAllCapDict(FontTag tag, bool val) {
            if(val) {
                _fontIsAllCapsDict[tag] = true;
            } else {
                if(_fontIsAllCapsDict.ContainsKey(tag)) {
                    _fontIsAllCapsDict.Remove(tag);
                }
            }
        }

        internal void SetLetterSpacingDict(FontTag tag, float val) {
            _fontLetterSpacingDict[tag] = val;
        }

        internal string GetFontFamilyDict(FontTag fontTag) {
            if(_fontFamilyDict.ContainsKey(fontTag)) {
                return _fontFamilyDict[fontTag];
            }
            return DefaultFontFamily;
        }

        internal int GetDefaultFontWeight(FontTag fontTag) {
            // Depends on h1 through h6 being declared in order in FontTag, since this is a range
            // test.
            if(fontTag >= FontTag.h1 && fontTag <= FontTag.h6) {
                return FontConfigDataExt.DEFAULT_BOLD_FONT_WEIGHT;
            }
            return DefaultFontWeight;
        }

        internal bool GetIsAllCapsDict(FontTag fontTag) {
            return _fontIsAllCapsDict.ContainsKey(fontTag) && _fontIsAllCapsDict[fontTag];
        }

        internal int GetFontWeightDict(FontTag fontTag) {
            if(_fontWeightDict.ContainsKey(fontTag)) {
                return _fontWeightDict[fontTag];
            }
            return GetDefaultFontWeight(fontTag);
        }

        internal bool GetItalicDict(FontTag fontTag) {
            return _fontItalicDict.ContainsKey(fontTag) && _fontItalicDict[fontTag];
        }

        internal float GetLetterSpacingDict(FontTag fontTag) {
            if(_fontLetterSpacingDict.ContainsKey(fontTag)) {
                return _fontLetterSpacingDict[fontTag];
            }
            return 0;
        }

        /// <summary>
        /// size acts as a percentage. A stored size of 20 with size 150 yields 20 * 150 / 100 = 30.
        /// </summary>
        internal float GetSizeDict(FontTag fontTag, int size) {
            if(_sizeDict.ContainsKey(fontTag)) {
                return _sizeDict[fontTag] * size/100;
            } else {
                float sze = FontConfigDataExt.DEFAULT_FONT_SIZE * size/100;
                switch(fontTag) {
                    case FontTag.h1: case FontTag.h2: case FontTag.h3:
                    case FontTag.h4: case FontTag.h5: case FontTag.h6:
                        // Maps h1 to 1 and h3 to 3. If the factor were 0.2, h1 would be scaled by
                        // 1.6, h2 by 1.4 and h3 by 1.2. h4–h6 keep the base size.
                        var fontNum = (int)fontTag - (int)FontTag.h1 + 1;
                        if(fontNum < 4) {
                            sze *= (4 - fontNum) * _lineSpaceFactor + 1;
                        }
                        break;
                    // Code text is scaled by a fixed factor instead of following heading rules.
                    case FontTag.Code:
                        sze *= FontConfigDataExt.CODE_FONT_SIZE_FACTOR;
                        break;
                }
                return sze;
            }
        }

        /// <summary>
        /// Overwrites the default family and weight and sets each tag found in the metrics. Tags
        /// missing from the metrics keep their current overrides, and size overrides are left
        /// untouched. Families go through NormalizeFontFamily so stored names match how keys and
        /// lookups expect them.
        /// </summary>
        internal void SyncMetrics(FontConfigMetrics metrics) {
            DefaultFontFamily = Ixlerio.Utils.Fonts.FontFamilyHelper.NormalizeFontFamily(metrics.DefaultFontFamily, true);
            DefaultFontWeight = metrics.DefaultFontWeight;

            foreach(FontTag ft in metrics.FontFamilyDict.Keys) {
                SetFontFamilyDict(ft, Ixlerio.Utils.Fonts.FontFamilyHelper.NormalizeFontFamily(metrics.FontFamilyDict[ft], true));
            }

            foreach(FontTag ft in metrics.FontWeightDict.Keys) {
                SetFontWeightDict(ft, metrics.FontWeightDict[ft]);
            }

            foreach(FontTag ft in metrics.FontItalicDict.Keys) {
                SetItalicDict(ft, metrics.FontItalicDict[ft]);
            }

            foreach(FontTag ft in metrics.FontIsAllCapsDict.Keys) {
                // Reads the value through GetIsAllCaps rather than straight from the dictionary,
                // and false removes the tag through SetIsAllCapDict.
                SetIsAllCapDict(ft, metrics.GetIsAllCaps(ft));
            }

            foreach(FontTag ft in metrics.FontLetterSpacingDict.Keys) {
                SetLetterSpacingDict(ft, metrics.FontLetterSpacingDict[ft]);
            }

            // Heading sizes computed after this call use the new factor.
            _lineSpaceFactor = metrics.LineSpaceFactor;
        }
    }
}
