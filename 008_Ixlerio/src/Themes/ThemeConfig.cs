/*
 * Holds one theme: six base colors, default font settings and per-TextStyle overrides kept in
 * dictionaries, and turns them into JSON, into a ThemeColors object and into a generated style
 * string. The SKColor fields are skipped by JSON, and the hex-string properties carry them through
 * Newtonsoft, so ToJson, FromJson, Clone and IsSameAs all pass colors through those properties.
 * Per-style getters fall back to defaults when a style has no entry. SetFontFamily and
 * SetFontWeight redirect the Normal style to the global defaults, and SetFontColor ignores it.
 * BuildCss reads all eight dictionaries and adds blocks for their entries after a long fixed
 * block, and it returns a font import string through its out parameter. The private DecodeString
 * turns the literal fragments used by BuildCss, ToRgbaString, EncodeBase64 and FontImportPrefix
 * into text at run time.
 */
using Ixlerio.Themes;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Text;

namespace Ixlerio.Themes
{
    /// <summary>
    /// Fields are public and mutable. The dictionary fields are readonly only as references, so
    /// their entries can be changed by any caller; Clone gives an independent copy built from the
    /// JSON form.
    /// </summary>
    public class ThemeConfig // 主题配置类
    {
        /// <summary>
        /// Name is kept out of the IsSameAs comparison by being swapped temporarily, but it is
        /// still written by ToJson and carried over by Clone.
        /// </summary>
        [JsonProperty("Name")]
        public string Name;  // 主题名称
        /// <summary>
        /// Group is serialized like Name, but nothing in this class reads it.
        /// </summary>
        [JsonProperty("Group")]
        public string Group;  // 主题分组
        /// <summary>
        /// The six SKColor fields are ignored by JSON. Each one is written and read through the
        /// matching string property further down, which uses the field's JSON name, such as
        /// TextColorHex for TextColor.
        /// </summary>
        [JsonIgnore]
        public SKColor TextColor;  // 文本颜色
        [JsonIgnore]
        public SKColor BackgroundColor; // 背景颜色
        [JsonIgnore]
        public SKColor LinkColor;   // 链接颜色
        [JsonIgnore]
        public SKColor CursorColor;  // 光标颜色
        [JsonIgnore]
        public SKColor DesktopColor; // 桌面颜色
        [JsonIgnore]
        public SKColor PaperEdgeColor; // 书页边缘颜色
        /// <summary>
        /// Only element zero is read here. GetPrimaryFontFamily returns it for styles without their
        /// own entry, and BuildCss treats an empty array or a null first element as a request for
        /// the bundled fallback family.
        /// </summary>
        [JsonPropertyAttribute(PropertyName = "DefaultFontFamilies")]
        public string[] DefaultFontFamilies;   // 默认字体族
        /// <summary>
        /// This weight applies to the Normal style and to every non-heading style that has no
        /// FontWeightDict entry; SetFontWeight with Normal writes here.
        /// </summary>
        [JsonPropertyAttribute(PropertyName = "DefaultFontWeight")]
        public int DefaultFontWeight;    // 默认字重
        /// <summary>
        /// Feeds the heading height multipliers in BuildCss. The constructor takes it from
        /// HeadingScaleFactors, and any other value assigned directly is used as given.
        /// </summary>
        [JsonPropertyAttribute(PropertyName = "HeadingScaleFactor")]
        public float HeadingScaleFactor;   // 标题缩放因子
        /// <summary>
        /// The getter formats the current SKColor through ColorHelper.ToHex and the setter parses
        /// through ColorHelper.FromHex, so deserializing a TextColor string updates the ignored
        /// TextColor field. BuildCss reads the first six characters of the returned text as red,
        /// green and blue hex pairs.
        /// </summary>
        [JsonPropertyAttribute(PropertyName = "TextColor")] // Hex颜色配置
        public string TextColorHex
        {
            get { return ColorHelper.ToHex(TextColor); }
            set { TextColor = ColorHelper.FromHex(value); }
        }
        [JsonPropertyAttribute(PropertyName = "BackgroundColor")]
        public string BackgroundColorHex
        {
            get { return ColorHelper.ToHex(BackgroundColor); }
            set { BackgroundColor = ColorHelper.FromHex(value); }
        }
        [JsonPropertyAttribute(PropertyName = "LinkColor")]
        public string LinkColorHex
        {
            get { return ColorHelper.ToHex(LinkColor); }
            set { LinkColor = ColorHelper.FromHex(value); }
        }
        [JsonPropertyAttribute(PropertyName = "CursorColor")]
        public string CursorColorHex
        {
            get { return ColorHelper.ToHex(CursorColor); }
            set { CursorColor = ColorHelper.FromHex(value); }
        }
        [JsonPropertyAttribute(PropertyName = "DesktopColor")]
        public string DesktopColorHex
        {
            get { return ColorHelper.ToHex(DesktopColor); }
            set { DesktopColor = ColorHelper.FromHex(value); }
        }
        [JsonPropertyAttribute(PropertyName = "PaperEdgeColor")]
        public string PaperEdgeColorHex
        {
            get { return ColorHelper.ToHex(PaperEdgeColor); }
            set { PaperEdgeColor = ColorHelper.FromHex(value); }
        }
        /// <summary>
        /// These are per-style overrides keyed by TextStyle. A missing key means the getter's
        /// default applies, so removing an entry restores the default. CopyColorsFrom and
        /// ResetToDefaultColors change FontColorDict in place rather than replacing it.
        /// </summary>
        [JsonPropertyAttribute(PropertyName = "HeadingLinesTypeDict")]
        public readonly Dictionary<TextStyle, HeadingLinesType> HeadingLinesTypeDict = new Dictionary<TextStyle, HeadingLinesType>();
        [JsonPropertyAttribute(PropertyName = "JustificationDict")]
        public readonly Dictionary<TextStyle, Justification> JustificationDict = new Dictionary<TextStyle, Justification>();
        [JsonPropertyAttribute(PropertyName = "FontFamiliesDict")]
        public readonly Dictionary<TextStyle, string[]> FontFamiliesDict = new Dictionary<TextStyle, string[]>();
        [JsonPropertyAttribute(PropertyName = "FontWeightDict")]
        public readonly Dictionary<TextStyle, int> FontWeightDict = new Dictionary<TextStyle, int>();
        [JsonPropertyAttribute(PropertyName = "FontLetterSpacingDict")]
        public readonly Dictionary<TextStyle, float> FontLetterSpacingDict = new Dictionary<TextStyle, float>();
        /// <summary>
        /// Colors are stored as SKColor.ToString text in the #AARRGGBB form. GetFontColor and
        /// BuildCss read the channels by position starting at index 3, so entries in any other
        /// layout would be misread.
        /// </summary>
        [JsonPropertyAttribute(PropertyName = "FontColorDict")]
        public readonly Dictionary<TextStyle, string> FontColorDict = new Dictionary<TextStyle, string>();
        [JsonPropertyAttribute(PropertyName = "FontItalicDict")]
        public readonly Dictionary<TextStyle, bool> FontItalicDict = new Dictionary<TextStyle, bool>();
        /// <summary>
        /// SetFontAllCaps stores only true and removes the key on false, so every entry added
        /// through that setter is true.
        /// </summary>
        [JsonPropertyAttribute(PropertyName = "FontIsAllCapsDict")]
        public readonly Dictionary<TextStyle, bool> FontIsAllCapsDict = new Dictionary<TextStyle, bool>();
        /// <summary>
        /// Json.NET calls this constructor before it fills properties, so every value missing from
        /// a JSON document keeps the default set here. Those defaults are a null name, colors from
        /// DefaultColors, a one-element font list holding null, Normal weight and the 0.5 factor
        /// from HeadingScaleFactors[2].
        /// </summary>
        public ThemeConfig()
        {
            Name = null;
            InitColors();
            DefaultFontFamilies = new string[1];
            DefaultFontFamilies[0] = null;
            DefaultFontWeight = FontWeights.Normal;
            HeadingScaleFactor = HeadingScaleFactors[2];
        }
        /// <summary>
        /// Sums the first four characters of key into a char seed, then XORs character i of text
        /// with (seed + 7i) % 255. The remainder binds tighter than the XOR, so only the mask is
        /// reduced. For example, with seed 300 the mask is 45 for i = 0 and 52 for i = 1. The
        /// result has the same length as text, and running it again with the same key returns the
        /// input.
        /// </summary>
        private static string DecodeString(string text, string key)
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
        /// Copies the six colors from the shared static DefaultColors. SKColor is a value type, so
        /// later edits to this config do not reach DefaultColors.
        /// </summary>
        private void InitColors() // 初始化颜色（使用默认值）
        {
            TextColor = DefaultColors.TextColor;
            BackgroundColor = DefaultColors.BackgroundColor;
            LinkColor = DefaultColors.LinkColor;
            CursorColor = DefaultColors.CursorColor;
            DesktopColor = DefaultColors.DesktopColor;
            PaperEdgeColor = DefaultColors.PaperEdgeColor;
        }
        /// <summary>
        /// Takes the six base colors and replaces the heading color overrides with those of other.
        /// Clearing first means a style that has a color here but not in other ends up with no
        /// override. Fonts, weights, justification and the other style settings are left unchanged.
        /// </summary>
        public void CopyColorsFrom(ThemeConfig other) // 复制配置方法
        {
            BackgroundColor = other.BackgroundColor;
            TextColor = other.TextColor;
            LinkColor = other.LinkColor;
            CursorColor = other.CursorColor;
            DesktopColor = other.DesktopColor;
            PaperEdgeColor = other.PaperEdgeColor;
            FontColorDict.Clear();
            foreach (TextStyle key in other.FontColorDict.Keys)
            {
                FontColorDict[key] = other.FontColorDict[key];
            }
        }
        // JSON序列化(不包括类对象，如SKColor)
        public string ToJson() => JsonConvert.SerializeObject(this); // 序列化为JSON字符串
        /// <summary>
        /// Parsing goes through the parameterless constructor, so properties absent from json keep
        /// the constructor defaults, and color properties go through the hex setters.
        /// </summary>
        public static ThemeConfig FromJson
            (string json) => JsonConvert.DeserializeObject<ThemeConfig>(json); // 从JSON字符串反序列化
        /// <summary>
        /// Makes a deep copy by round trip, so only what ToJson writes survives. The six SKColor
        /// values pass through ColorHelper.ToHex and FromHex and come back as that pair gives them.
        /// </summary>
        public ThemeConfig Clone() // 反序列化为配置对象
            => FromJson(ToJson());
        /// <summary>
        /// Copies other's Name onto this object for one ToJson call, compares the two JSON texts,
        /// then puts the original Name back, so names never decide the result. The check is
        /// textual, so every serialized member must match, including Group and each per-style
        /// dictionary.
        /// </summary>
        public bool IsSameAs(ThemeConfig other) // 比较配置是否相同(无视名称)
        {
            string savedName = Name;
            Name = other.Name;
            bool same = ToJson() == other.ToJson();
            Name = savedName;
            return same;
        }
        /// <summary>
        /// An empty array makes the [0] index throw. For a style with no entry and the constructor
        /// defaults, this returns null.
        /// </summary>
        public string GetPrimaryFontFamily(TextStyle style) => GetFontFamilies(style)[0]; // 获取字体族(主字体)
        /// <summary>
        /// A missing style reads as Left, which BuildCss turns into an empty declaration.
        /// </summary>
        public Justification GetJustification(TextStyle style) // 获取指定样式(H[123456]/P)对齐
        {
            if (!JustificationDict.ContainsKey(style)) return Justification.Left;
            return JustificationDict[style];
        }
        public bool IsFontItalic(TextStyle style) // 获取字体是否为斜体
        {
            if (!FontItalicDict.ContainsKey(style)) return false;
            return FontItalicDict[style];
        }
        /// <summary>
        /// Falls back in two tiers. A heading from H1 to H6 with no entry reads as Bold, and any
        /// other missing style reads as DefaultFontWeight. The range check relies on H1 to H6 being
        /// consecutive TextStyle values. Example: with DefaultFontWeight 300 and no entries, H2
        /// returns FontWeights.Bold and Normal returns 300.
        /// </summary>
        public int GetFontWeight(TextStyle style) // 获取字重
        {
            if (!FontWeightDict.ContainsKey(style))
            {
                if (style >= TextStyle.H1 && style <= TextStyle.H6)
                    return FontWeights.Bold;
                return DefaultFontWeight;
            }
            return FontWeightDict[style];
        }
        /// <summary>
        /// TryGetValue needs only one lookup. An absent style reads as None, which BuildCss skips.
        /// </summary>
        public HeadingLinesType GetHeadingLinesType // 获取划线类型
            (TextStyle style) => HeadingLinesTypeDict.TryGetValue(style, out var linesType) ? linesType : HeadingLinesType.None;
        /// <summary>
        /// Returns the stored array itself rather than a copy, so changing its elements changes
        /// this config.
        /// </summary>
        public string[] GetFontFamilies(TextStyle style) // 获取字体族
        {
            if (FontFamiliesDict.ContainsKey(style))
                return FontFamiliesDict[style];
            return DefaultFontFamilies;
        }
        /// <summary>
        /// Returns zero for a missing style, the same value BuildCss treats as nothing to write.
        /// </summary>
        public float GetLetterSpacing(TextStyle style) // 获取字母间距
        {
            if (FontLetterSpacingDict.ContainsKey(style))
                return FontLetterSpacingDict[style];
            return 0;
        }
        /// <summary>
        /// Parses a hex pair into a byte and returns 0 when parsing fails, so a malformed entry
        /// gives a zero channel instead of an exception. Example: "7F" gives 127 and "zz" gives 0.
        /// </summary>
        private static byte ParseHexByte(string hex)
        {
            uint result = 0;
            if (uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out result))
            {
                return (byte)result;
            }
            return 0;
        }
        /// <summary>
        /// Reads the stored #AARRGGBB text by position, where indexes 3, 5 and 7 start the red,
        /// green and blue pairs. The stored alpha is dropped and 255 is used. Example: "#80FF8000"
        /// gives (255, 128, 0, 255). A style with no entry yields null, which ApplyColorsTo
        /// replaces with a fallback.
        /// </summary>
        public SKColor? GetFontColor(TextStyle style) // 获取字体颜色
        {
            if (FontColorDict.ContainsKey(style))
            {
                string value = FontColorDict[style];
                string red = value.Substring(3, 2);
                string green = value.Substring(5, 2);
                string blue = value.Substring(7, 2);
                return new SKColor(ParseHexByte(red), ParseHexByte(green), ParseHexByte(blue), 255);
            }
            return default;
        }
        /// <summary>
        /// The order matters. The five base colors are written first, then UpdateDerivedColors
        /// runs, and only then is CursorColor set, so the theme's cursor value is the one left on
        /// colors. Heading colors come last. A heading without an override falls back to
        /// colors.TextColor as it stands after the update.
        /// </summary>
        public void ApplyColorsTo(ThemeColors colors) // 将颜色应用到颜色对象
        {
            colors.TextColor = TextColor;
            colors.BackgroundColor = BackgroundColor;
            colors.LinkColor = LinkColor;
            colors.DesktopColor = DesktopColor;
            colors.PaperEdgeColor = PaperEdgeColor;
            colors.UpdateDerivedColors();
            colors.CursorColor = CursorColor;
            colors.H1Color = GetFontColor(TextStyle.H1) ?? colors.TextColor;
            colors.H2Color = GetFontColor(TextStyle.H2) ?? colors.TextColor;
            colors.H3Color = GetFontColor(TextStyle.H3) ?? colors.TextColor;
            colors.H4Color = GetFontColor(TextStyle.H4) ?? colors.TextColor;
            colors.H5Color = GetFontColor(TextStyle.H5) ?? colors.TextColor;
            colors.H6Color = GetFontColor(TextStyle.H6) ?? colors.TextColor;
        }
        /// <summary>
        /// Normal replaces the default list, and other styles get their own entry. Either way only
        /// the single given family is kept, so any further families in the earlier list are
        /// dropped.
        /// </summary>
        public void SetFontFamily(TextStyle style, string fontFamily) // 设置字体族
        {
            if (style == TextStyle.Normal)
                DefaultFontFamilies = new[] { fontFamily };
            else FontFamiliesDict[style] = new[] { fontFamily };
        }
        public void SetJustification // 设置指定对齐
            (TextStyle style, Justification justification) => JustificationDict[style] = justification;
        public void SetFontItalic // 设置字体是否为斜体
            (TextStyle style, bool italic) => FontItalicDict[style] = italic;
        /// <summary>
        /// Normal never gets a dictionary entry through here, so GetFontWeight(Normal) reads
        /// DefaultFontWeight. The change also reaches non-heading styles that have no weight of
        /// their own.
        /// </summary>
        public void SetFontWeight(TextStyle style, int weight) // 设置字重
        { // 如果字体样式为常规，则改变全局默认字重
            if (style == TextStyle.Normal)
            {
                DefaultFontWeight = weight;
                return;
            }
            FontWeightDict[style] = weight;
        }
        public void SetLetterSpacing // 设置字母间距
            (TextStyle style, float spacing) => FontLetterSpacingDict[style] = spacing;
        /// <summary>
        /// A call for Normal changes nothing. A value is stored as SKColor.ToString text, so opaque
        /// red becomes "#FFFF0000". Null removes the override, so GetFontColor returns null for
        /// that style again.
        /// </summary>
        public void SetFontColor( // 设置字体颜色
            TextStyle style, SKColor? color)
        {
            if (style != TextStyle.Normal)
            {
                if (color.HasValue)
                {
                    FontColorDict[style] = color.Value.ToString();
                }
                else if (!color.HasValue && FontColorDict.ContainsKey(style))
                {
                    FontColorDict.Remove(style);
                }
            }
        }
        /// <summary>
        /// Passing false deletes the key instead of storing false, so BuildCss writes no block for
        /// that style.
        /// </summary>
        public void SetFontAllCaps(TextStyle style,
            bool allCaps) // 设置字体是否全大写
        {
            if (allCaps) FontIsAllCapsDict[style] = true;
            else if (FontIsAllCapsDict.ContainsKey(style)) FontIsAllCapsDict.Remove(style);
        }
        /// <summary>
        /// A missing key reads as false.
        /// </summary>
        public bool IsFontAllCaps(TextStyle style) // 获取字体是否全大写
            => FontIsAllCapsDict.TryGetValue(style, out var allCaps) && allCaps;
        /// <summary>
        /// Any value is stored, including None. A None entry stays in the dictionary, but BuildCss
        /// writes nothing for it.
        /// </summary>
        public void SetHeadingLinesType( // 设置字体划线类型
            TextStyle style, HeadingLinesType linesType) => HeadingLinesTypeDict[style] = linesType;
        /// <summary>
        /// Restores the six base colors from DefaultColors, then sets TextColor to opaque black and
        /// gives every existing heading override that same black, stored as "#FF000000". Styles
        /// without an override still have none. The keys are copied to a list first, so the loop
        /// writes entries while walking the copy and not the live key collection.
        /// </summary>
        internal void ResetToDefaultColors() // 恢复为默认颜色
        {
            InitColors();
            var listKey = new List<TextStyle>(FontColorDict.Keys);
            SKColor newColor = new SKColor(0, 0, 0, 255);
            TextColor = newColor;
            foreach (var key in listKey)
            {
                FontColorDict[key] = newColor.ToString();
            }
        }
        /// <summary>
        /// Parses each component with int.Parse as hex, which throws on non-hex text, unlike
        /// ParseHexByte. The decimal values and alpha are joined with decoded fragments. Alpha is
        /// formatted with the invariant culture, so its decimal point never becomes a comma.
        /// Example: "FF", "80", "00" and 0.4 put 255, 128 and 0 into the output.
        /// </summary>
        public static string ToRgbaString(string red, string green, string blue, double alpha)
        {
            int r = int.Parse(red, NumberStyles.HexNumber);
            int g = int.Parse(green, NumberStyles.HexNumber);
            int b = int.Parse(blue, NumberStyles.HexNumber);
            return DecodeString("¢°¼\u0084Ä", "A\u0099W\u009E") + r
                    + DecodeString("Y", "") + g
                    + DecodeString("e", "ßÞ\u0080\nôd\u0094") + b
                    + DecodeString("´", "")
                    + alpha.ToString(DecodeString("¥²\u0093", ""), CultureInfo.InvariantCulture)
                    + DecodeString("K", "Â\u0008ªì\u0098j¹òwD");
        }
        /// <summary>
        /// Replaces occurrences of one decoded fragment with another, then Base64-encodes the UTF-8
        /// bytes of the result. A null text throws at Replace.
        /// </summary>
        public static string EncodeBase64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text.Replace(DecodeString("¬", ""), DecodeString("%", "kôg=\u0019!$\u009E"))));
        /// <summary>
        /// Builds one string in three stages. First comes a fixed block of decoded fragments with
        /// selectorPrefix and theme values spliced in, then an optional override block, then blocks
        /// generated from each per-style dictionary. The out parameter receives FontImportPrefix
        /// followed by the deduplicated font pieces. selectorPrefix is inserted verbatim every time
        /// it appears.
        /// </summary>
        public string BuildCss(string selectorPrefix, out string fontImport,
            bool alternateStyle = false, string overrideValue = null)
        {
            // 定义十六进制颜色值
            string backgroundHex = DecodeString("È", "") + BackgroundColorHex.Substring(0, 6);
            // Both hex values keep only the first six characters of ToHex's output, taken as
            // RRGGBB, behind a one-character decoded prefix.
            string textHex = DecodeString("Â", "") + TextColorHex.Substring(0, 6);
            // 初始化字体片段哈希集
            HashSet<string> cssPieces = new HashSet<string>();
            string defaultFont = null;
            string bodyFont = Ixlerio.Assets.Fonts.FontResources.BodyFontFamily.Replace(DecodeString("¤", "\u00AD£ZØ\n"), DecodeString("I", "õÆ\u000C\u0099Óý[\u0089|ëU"));
            string fallbackFamily = DecodeString("äÿùñÖÜÒÙ¤", "\u0081¤\u007Fã");
            // The bundled body font goes in first, at FontWeights.Normal.
            cssPieces.Add(bodyFont + DecodeString("\u009D", "") + FontWeights.Normal.ToString());
            // The default font is the configured first default family when one is set, otherwise
            // the bundled fallback family after a decoded replacement. With the constructor
            // defaults, element zero is null, so the fallback is used.
            if (DefaultFontFamilies.Length != 0 && DefaultFontFamilies[0] != null)
            {
                defaultFont = DefaultFontFamilies[0];
            }
            else
            {
                defaultFont = Ixlerio.Assets.Fonts.FontResources.FallbackFontFamily.Replace(DecodeString("\u0095", ""), DecodeString("º", "»\u0003!±Ô?Ñ\u0090~"));
            }
            // This piece is added at Normal weight like the body font, so if it equals the body
            // font piece the set keeps only one.
            cssPieces.Add(defaultFont + DecodeString("\u0086", "") + FontWeights.Normal.ToString() + DecodeString("", ""));
            // 如果配置中包含字体族定义，添加对应的字体片段
            foreach (var key in FontFamiliesDict.Keys)
            {
                // Spaces become '+', so "Some Family" turns into "Some+Family" before the weight
                // and a decoded suffix are appended.
                string fontPiece = GetPrimaryFontFamily(key).Replace(' ', '+');
                fontPiece = fontPiece + DecodeString("Y", "OÄ^ð\u008D\u00ADxM") + FontWeights.Normal.ToString() + DecodeString("Ï\u0088Ý\u0091,eg", "");
                cssPieces.Add(fontPiece);
            }
            string linkHex = DecodeString("ð", "i~\náÌ5h\u0091\u0018") + LinkColorHex.Substring(0, 6);
            // Seven translucent variants of TextColor, at alphas from 0.4 down to 0.05, are each
            // built from the hex pairs of TextColorHex. The 0.2 variant is built twice, as
            // textRgba20 and textRgba20Alt, and both are used below.
            string textRgba40 = ToRgbaString(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.4);
            string textRgba30 = ToRgbaString(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.3);
            string textRgba20 = ToRgbaString(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.2);
            string textRgba10 = ToRgbaString(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.1);
            string textRgba05 = ToRgbaString(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.05);
            string textRgba15 = ToRgbaString(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.15);
            string textRgba20Alt = ToRgbaString(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.2);
            ToRgbaString(CursorColorHex.Substring(0, 2), CursorColorHex.Substring(2, 2), CursorColorHex.Substring(4, 2), 1);
            // 设置字体导入片段
            fontImport = FontImportPrefix + String.Join(DecodeString("n", "Þ\u0012n²ÕÕIý"), cssPieces);
            // Index 0 stays 0 and is never read. H1 to H3 follow (4 - i) * HeadingScaleFactor + 1,
            // and H4 to H6 stay 1. With the default 0.5 this gives H1 2.5, H2 2 and H3 1.5, and
            // with 0.2 about 1.6, 1.4 and 1.2. The product is computed in float and then widened
            // to double, so printed values can show float rounding digits.
            double[] heightArray = new double[7];
            for (int i = 1; i <= 6; i++) // H1~H6
            {
                heightArray[i] = 1;
                if (i < 4)
                {
                    heightArray[i] = (4 - i) * HeadingScaleFactor + 1f;
                }
            }
            // alternateStyle only chooses which of two decoded fragments is spliced into the fixed
            // block, where it appears twice.
            string styleSegment = alternateStyle ? DecodeString("í", "") : DecodeString("a%;\u0008", "ä\u00A0j`V¾");
            StringBuilder cssBuilder = new StringBuilder();
            // The chained appends alternate decoded fixed fragments with selectorPrefix and the
            // colors and heights computed above. The order of the calls is the order of the
            // output, so a new value has to go between the right fragments. Every fragment is
            // decoded again on each BuildCss call.
            cssBuilder.Append(DecodeString("ê", "~Ñ9W¬G\u0006\u000BÒ:¸Vk")).Append(selectorPrefix)
                .Append(DecodeString("", "¼¿¿\u007Fü\u008DÁ¢J\"¾")).Append(1.2.ToString(CultureInfo.InvariantCulture))
                .Append(DecodeString("\u00080<BE", "\u0086\u0003I`Ò¯")).Append(selectorPrefix)
                .Append(DecodeString("«¢²ÑÈÖÐ«½ý¤½\u0097\u0083\u009F\u0096`hb7e/\u000C\u0013M(,;>gDYC\tø¼\u0084è\u0096", "]öaÛµÆªf«jì\u008E[Eù")).Append(selectorPrefix)
                .Append(DecodeString("1(4WBL^U7g\";-\t\u0001\u0018\u0019ãû½ãìÄÏØ\u009AºÂïö¿\u008B\u0093ß\u008Aiikyj\u001E\u000B[W3\":ulCZQIMöõ´ª\u0090ÙÈ\u0097Ê·\u00AD½©\u0091\u0089\u009D\u0093\u0093q7\u0019:\u0001J@DY!9hy\u0013\u0008\u0002\u001C\u0018£¼áà¿ÒßÕÕ±¹±¥»\u008B\u0098Èð\u007F\u0003", "\u0001æaÁvoL\u0013ÞÒ©")).Append(selectorPrefix)
                .Append(DecodeString("", "nð_«\u007FJ\u0093y")).Append(textRgba05)
                .Append(DecodeString("", "ã\u0004\u00A04\u0003IMOîY")).Append(selectorPrefix)
                .Append(DecodeString("áØÄ\u0087\u0092\u009Cmd`6QJBXR).2(L\u001C\u0007\u0003\u0010æ±úöÖÂÜ\u0095ÇÉêñº°\u009EÀ\u0087\u0093bn~o%\u0006DZH'=pg~ULBHñð¯§¯ÔÓ\u0092", "")).Append(textRgba15)
                .Append(DecodeString(",\u0014X&", "\u000B\u0096ö~3]\u0093dé")).Append(selectorPrefix)
                .Append(DecodeString("", "22!Ñ·\u009C\u0003´")).Append(selectorPrefix)
                .Append(DecodeString("\u0007~f%<\u0002\u000C\u0007\u0001Qðéã÷óÊÏÕÉï½¢¶½\u008EÁ\u0083\u0093gjul\u0014\u0005\u000CWS28#7$^K\u001C\u0016îâµ\u009Fá©", "")).Append(selectorPrefix)
                .Append(DecodeString("\u0004\u007Fa$?\u0003\u0003\u0006\u0002P÷èàöÌËÌÔÎî©¾ª±\u0083\u009F\u008Fñ#*swmBHF\u0016.,6#dE]\u0003\u0002¡ûàúôÀ\u008B", "4?¾\u000C\u0087<")).Append(textRgba05)
                .Append(DecodeString("", "\u0017¤V³£´.\u0015V")).Append(textRgba05)
                .Append(DecodeString("]g\tq\u0088", "")).Append(selectorPrefix)
                .Append(DecodeString("\u0091ÑÒ¡í¯ÑÂÉ\u009D\u0096\u008Cadz6VF@\r\u001Eubao\u0013\r\u0002Mw¤«ÿøØ\u008AÙÜØ·¢ëøæÖÈÏñ~\0", "")).Append(selectorPrefix)
                .Append(DecodeString("ìº·\u0086³\u009C\u0084\u009E/14>VAKBUy~\"~=G\u0015\u007F\\£çðà²ÑÄÐÏªóð´¿\u0089\u008FÛÊ,9%='\u0015\t\u001A\u0001K5E", "<¿éæà$r\u0082\u0083¦lû×")).Append(selectorPrefix)
                .Append(DecodeString("U\u0015îíÊëíÅ\u0087\u0089\u009Cæ¾¹³ª\u008DÑÂÊr.M7e/\u000C\u0013W 0b!4\0\u001F\u001AC\u00A0äïùÿ\u008B\u009A\u009F\u0089\u008FìôäþËÒú\u008Aô", "\u00A04p0(ÙâÅïÝ")).Append(selectorPrefix)
                .Append(DecodeString("/\u007FpCpAK#msrx\u0014\u0003\u0015\u000C\u0017»¼¡ë\u0085ô\u0090Ì´åì¾»\u0099Å\u0098\u009F\u0099qd):BICU\u0015teclJ^^PU¸\u0080ì\u0092", "µÎ\u000B\u007F v")).Append(selectorPrefix)
                .Append(DecodeString("²ðÍÀõÆÎ\u00A0àìÿû\u0091\u0084\u0090\u008Fk7#(o\u0001p\u0014@Hip:?\u001DA\u0004\u0013åüç¬½ÇÊÞÚè÷àçìÉÓÁÝ)<\u0004h\u0016", "×¾\u0010ë-`Öò")).Append(selectorPrefix)
                .Append(DecodeString("÷·\u0088\u008B¨\u0089pj:*9\u0001[Z^5 rdh\u0014L/Yû\u008D®µñÂÒ\u009CÏÖ¢¹¼áÂ\u008A\u0091\u009B\u009D.=:)\u0017\u0003\t\u0007\u001BlwY'k", "")).Append(selectorPrefix)
                .Append(DecodeString("¼ÊÇÖãÌ´®þæÅÍ\u0087\u009E\u009Are)(\u0012Y\u0017j\u001E>Fsz\u000C\t\u0017[\níïæñ\u009A\u0087ÍÔÐ\u00A0âáöìÖÇÍË&#*\u0012b,", "Úd\u0089Ó'¡\u0091N")).Append(selectorPrefix)
                .Append(DecodeString("\u0005E^]\u001A;=5wYLV\u000Eéãúý¡\u0090\u009FÁ\u009Fâæ¶ÞûÂ\u0084\u0091\u008FÓqdpoJ\u0013\u0010T_)/{jO[Z\\D´®»¢ªÚ¤", "")).Append(selectorPrefix)
                .Append(DecodeString("", "h\u000EØ2¾`·\u0011Y")).Append(selectorPrefix)
                .Append(DecodeString("}\r\u0006\u0015\"óõí¿¡\u0084\u008EÆÑÛ²¥éï×\u0099×ªÞ}\u00074;OHH\u001AI,('2[H\u000C\u0017\u0011ç£¢·\u0094\u0092\u0084\u008C\u008CæãêÒ¢ì", "")).Append(selectorPrefix)
                .Append(DecodeString("w7\u0008\u000B(\tóë¥«º\u0080ÜÛÝ´¯óàì\u0093Í¬Ø{\r.5qBR\u001COV\"9<aB\n\u0011\u001B\u001D\u00AD¼½¯\u0091\u0082\u0096\u0086\u0098íðØ¤ê", "á\u0099#¸ü\u001B")).Append(selectorPrefix)
                .Append(DecodeString("\nXUX\u001D>&8HTWS\tìèçò\u009C\u009D\u009AÆ\u009A\u0099ë©ÓÀÇ\u0083\u0094\u0084)|{}TO\u0014\u0015_\"&2poHXAQ»¹µ¾¥¯Ñ¹", "[Ì\u0019è\u0002ñ'Ã")).Append(selectorPrefix)
                .Append(DecodeString("", "\u000EH²U\u00022¡U7")).Append(selectorPrefix)
                .Append(DecodeString("Ö\u0094hkHiSK\u0005\u000B\u001A`<;=\u0014\u000FSCIó\u00ADÌ¸ä¬\u008D\u0094Ö£±ý\u00A0·\u0081\u0098\u009BÀ\"jq{}\r\u001C\u001D\u000CtbvfxMPx\u0004\u008A", "")).Append(selectorPrefix)
                .Append(DecodeString("á¡¢±\u0086\u0097\u0099\u0091Ó</+at@_Z\u0004ww>r\u0001C\u0011{X_ëìì¶ÕÀÔÃÖÿì°»\u008D\u008BÇÆÓ2<9#\u0011\r\u0006\r79A", "üz\u001D-¡WÎ\u008A")).Append(selectorPrefix)
                .Append(DecodeString(")yzy~_AYkuhr*\r\u000F\u0006\u0011½°»å»þ\u008AÊ²\u009Fæ\u00A0µ£Ï\u009E\u0099\u0093\u008An74xCES\u001F\u000Ek{fpXXJ_F\u008Eö\u0098", "Rºâ\u0019!\u0018fÒ=Î\u00ADq")).Append(selectorPrefix)
                .Append(DecodeString("", "")).Append(selectorPrefix)
                .Append(DecodeString("\u0015U.-\n+-\u0005GI\\¦þùóêÍ\u0091\u008B\u008F±ï\u0092ö¦îËÒ\u0094`p\"at@_Z\u0003`$/9?KZ_@J¬´¤¾\u008B\u0092ºÊ´", "Ï\u0010C\u0012Û}N")).Append(selectorPrefix)
                .Append(DecodeString("+{tG|]G_iwv|(\u000F\t\0\u0013¿°\u00A0ç¹ø\u008CÈ°áè¢·¥É\u009C\u009B\u009Du`56~EGQ\u0011piwevZZTQD\u008Cð\u009E", "ØçÃ\u0086j\u009AØùf")).Append(selectorPrefix)
                .Append(DecodeString("U\u0015îíÊëíÅ\u0087\u0089\u009Cæ¾¹³ª\u008DÑÊÏr.M7e/\u000C\u0013W 0b!4\0\u001F\u001AC\u00A0äïùÿ\u008B\u009A\u009F\u0081\u008AìôäþËÒú\u008Aô", "")).Append(selectorPrefix)
                .Append(DecodeString("o?0\u00030\u0001\u000Bã\u00AD³²¸ÔÃÕÌ×ûüäë\u0092Î\u00AD×\u0085\u000C-4vCQ\u001D@W!8;`A\u000B\u000E\u001A\u001E¬º¼©\u008A\u009E\u009E\u0090\u0095øÀ¬Ò", "")).Append(selectorPrefix)
                .Append(DecodeString("æ¤¹¼¹\u009A\u0082\u0094Ô;*0oGQD\u001AV %42\u0015U^GMô¬Ï¹Û\u00AD\u008E\u0095Ô¦£¶°«ÜÍÅÕ2o|#\u0015\u0006\rYZ0.99s\u0007\u0003\u0007\u000Eîåµ¶°\u0094\u0085\u0080Ü\u00ADüÄ¨Ö", "$æ\u0094'DNW")).Append(selectorPrefix)
                .Append(DecodeString("\u000CZW&f\"7)\u000CK\ts\u00A0§êüïÓÆÐÁ\u0085æ¤º·\u008B\u0087\u0095Ú\u009Cjbwp\u0019#M=", "Ó\u0085aqvFw )o\u001E\u0099ê")).Append(selectorPrefix)
                .Append(DecodeString("", "")).Append(selectorPrefix)
                .Append(DecodeString("ó©\u0091\u0089\u0081Ø\u0089jh|:Z\"\u000F\u0016_%(9>\u0012\u0008\u001B\u001B\u0018®ãüùøÃ\u0097ÁÉ®áò³¿\u0091\u008DÉ\u0093ohwr1VZT\u00119%#m(\u0010\rJU¼ôøò¼ÔÃÕÌ×ûêåëÒÌ××\u0096cdssV\u0014\u0017\u0006\u000Euitz\u0017\u0001\n\u0001?ëó¯¾\u0090\u0087\u009E\u0095\u0088óêåèøÆ\u009B\u0091\u0089pc~v\"\u0001\u001C\u001A\nei(:2\u000B\u001FN]éüûæ§\u008B\u0084ÅÎ·é¹æò\u008C\u0098\u0096×27>%3P\\V\u001F\u001F> 85\u0011S\u0008\u001B\u0017ëç®½ÉÜÛÆ\u0087ëä¥®\u0097É\u0099ÆÒkyu6\u0011\u001E\u0017\u000C\u0013;&864AM\u000C\u0016î³ãçÿÆÉ\u008E\u009D±ºª¥¸\u0096\u009D\u0097Þ!pbzsW\u0011A\\2.(h{\u000B\u001E\u0005\u0008E©¢ãìÕ\u0087ÃÒÌ¬ªý¹\u008E\u0085ÀÑÝvxjvD\u0015\u0008PT('\u007F+\u0015\u000B\u000BO\u0019õïÿ÷ûÂ\u0096××«¹ý¥«\u0089\u0089É\u009Ftl~xzA\u0017@N3'$3p\u0008\u0002\u001C\u001Cãæþ¯îÌßßÜ\u0084µ¹¦´\u0089\u008CÝ\u009B\u0097hh~tKG\nEQ0\"7a\u0012\u001C\u001D\u0019\u0016á¦ÿðÔÂÜÙÕ®£¥âîÈØÏÜ=6v8kTLZH$&\":cB\u0001\u0012\u000Eóá÷¾\u00AD\u008A\u009C\u008B\u008BùþúùìÏÚÝÈ.07'%\u001A\u001E\u001D\r\u0011qtblZEDYH½½«\u00AD\u0088\u008F\u0091\u008AÍ¥¿ºù\u0084ÚÉ¸Ï5%+)\u0011\u000B\u0017\u001B\tq~\u0012knHTDJ®¾¾¥®\u0092\u008C\u0080\u008AïøýúèÊØÀÎ!:88*\u0014\u001F\u001E\u000Cnt|b\u0010[D@IGª¸º¨\u0090\u009Eó\u0082\u0090ýüâöÔÆÜÄÊ%?=#\u0013\u0019\u0003\u0001\u0013v{eySIWGM¯³¿\u00AD\u00AD\u0092á\u0087\u0095ûûáûìÜÂÂËA:>.,\u0014\0\0\u000Bo|}`}QEJI±«½¦²\u0090\u009A\u0086\u0098\u0087èüåãÎÚÃÙÍ6:X)\u0015\u0007\u0007\u0007\ni\u007F`tRXX5N´¥¢«\u008C\u0094\u009D\u009B\u008FóýñëîÈÔÄÊ/9 6+\u0014\u001B\u0014\u0008sgigoI^JT°¹Ã¥¬\u008A\u0092\u0082\u0088ìþààî×°ÖØsswyy\u001E\rWQS*w:4\u000C\u000CK\u0004\n÷ãøÿ\u009BÊÃ×Þ¯ð¡\u00AD\u0092\u0088\u0085\u0090ÑsbvmH\u001D\u001C\u001B\tq:)cxISHTå·¬¸íÓË\u008D\u0098èóÅöý\u0086\u008A\u0091\u0092fz`cs@\u0006@\\0\"/!fC\u0004\u001EU\rãýñúÖ\u0092\u0090½\u009Eå®²¹\u008A\u008F\u009D\u0099\u0088kh>jN[FBT+%hy\u000C\u0002\u0008\u0001\\÷åá£\u0095\u0086\u008DÄÚ¦\u00AD¹¹¹È\u0098\u009C\u008A8)!gf\u001E&\u0013\u001A1)+24\n\u000C_\u001Bïóúúñ\u0099\u008A\u0080ÈÇýÇôû\u0092\u0088\u0094\u0093\u0097hj9wGOD\r\u000Fky!?\u000CSeV]éêàþÉÉ\u0083ÙÙ¥¾ëõîÈØ\u0086\u009En1\u001B8?EXFH-;jw:\0\n\u0012\u000Fíü´\u009Cà®\u0085ÖØ²¬î", "I\u0089\u0088x\u001Aé_Ì++d;\r")).Append(selectorPrefix)
                .Append(DecodeString("\u0086ÞÄÚ¬ç´¸°\u0080Ì\u0088ð\")rv}NKAU4&+{4\t\n\u0015\u001Cºòüù´\u0081ÎÐÌÞü¤¹º\u0085\u008Cß\u0084\u0088a&lvN\u0012ECX}`o)\u0017\u000FO\u0001\u0014àÿú¤\u0087\u0096\u009E\u0085\u0099äê¹½¶\u0081\u0085\u0080Æ$;!(:\u0001\rBR'>\u00128&XKCZ±¨»¦½\u0090\u009B\u0095\u0099¶¢¼¦µ\u008C\u0084Ìß1)?2<[G]VL{j</\u0016\u0019JXQòûä´Ö\u009B\u0081ÙÏ£äàéÐ×Á\u0086\u008Ac,2aMK@F\u0006;&864[J\u001C\u000Föùª¸±ÒÛÄ\u0094¶ûá¹¯\u0083ÄÃÀ81 nqMEY\u001E`?#9f\u0010\u001A\u0010\u001B\u001A»ªäéÇÚÕÅÈ\u00A0ëó¢\u008C\u0084\u0081\u0085ÇviasG\u0015\u0008^I0;hvO\u0010\u0019\u0002Rðïãñù\u0088ÎÛÖíîð¤ª\u009C\u0080\u0096Ç%oy{r\u0008^FV$r* 8\n\u0004\u0016\u001D»äâüì\u008EØÄÔÚü¨¢¾\u008C\u0086\u0094\u0093ÅuyftIL\u001D[W+)0;\u0011R\u001D\u0019\u0008êï©êÔÕÁÞÙî¦¸¶º\u008C\u0082\u009D\u00959x~mqB\u0016GO0&;2s\u0008\u0005\u0007\u001FóäæûôÐ\u0091\u0083\u0097õüéëà\u0084Ê\u0085\u008Aai}ssQG\u000C\u001FR'9&2\u001AA@YI¼¾ª£\u0095\u0084\u009F\u009A\u008DèûüîÙÕ×ÌÈ(><.\u0019\u0011\u0019\r\u0010wdg`n^Z]\\¼µàöêÍ\u008C×\u0087æ\u0085üçóÝÛÃÕ8&:$)g\u0018\u0003\u0017yw\u007FykMXAO_µ½º«\u0090\u0085\u0085\u0099\u008D÷ûóèÖÆØÆÉ)9=)\u0013\u001Fc\u000E\u0013uzjuUI]GKÀ¿¿\u00A0¯\u0097\u0081\u0081\u0095ñûç÷íËÕÁË.>>%.\u0012\u000C\0\u0014xz~zdJ^@MÌ´\u00A0¬®\u0092\u0086\u0083\u0081\u0091÷ü\u0097èÌÐÂÆÒ5<:/\u0010\u001F\u0010\u0002\u0010}|bvR[AEM³«ª·\u0091\u0096\u0096\u0099\u008FðäâèèªßÃÕ4:%4,\u0015\u0003\u0007\u000Bu\ncgpU^_I²¦¼¦ª\u0084\u0098\u0083\u0097ù÷ÿùïÒÄÅÊ6'=$2\u001A\u001A\0\u0014\r\u007Fcej.ZAYGµ½¿£\u008F\u009D\u009D\u0082çãë¡\u00AD\u0099\u008B\u008BÈÛbb~u\u001AIA[Yx9%*0\r\u0008N\u000Cêàäò¥ÖØÁÕª\u00ADâ¡´\u0080\u009F\u009AÃ3&:$m\\\u0010\u0015\u0016~{a2b_\rQ\u000C\rçãçýÍÛÝ\u008A\u0099¨\u00AD§¨\u0088\u0090ÇÇÓ7?%.\u0017\u0004\u001F\u001A\rhz|kSQZCP®¸¿®ª\u0091\u0095\u0086\u0097ïýþâéÔÔÇÓ%7,p>LH\u000E\u001D\r)63/ULLEðæúý¼Ç\u0097\u0096õ\u008EôãâãÓÅÂÆÐ3:\"W\u0013\u001E\u001E\u0005\tp`aoO\\^A1¶¸¼\u00A0\u0096\u009F\u0082\u0084\u0088íùãàøÆ\u009E\u0080\u0082oo,?yOAX\u0001,&>2e\u0016\u0018\u0001\u0015êíµáõÍß×\u0082³³¼º·\u0086Ç\u0086\u0091dsf/.\r\u0013\u0005HG}j{e^F\u0017IBªë\u00AD¦\u008EÛÙÑ\u0083æâéÓÀÇ\u008C\u0094\u009Fol`vUIJ\u0018N&:49+\\M\u001A\u0014¯ûõçûÄØ\u0088\u009AËèï´¼\u0087\u0080\u0095\u008Bn}ar0TDAP4.!;fC\u0006\u0014\u001E\u000B¦ùûë\u0099£\u0090\u0097Î¤¨·³\u008F\u008FÂ\u0082\u0092u63+QP\u0014<\u001Dd;3=\u0004\u000E\0\u0012QáååìðË\u0097\u0094\u008A²±ëÝþÅ\u009C\u0092\u009Ef`~p3IIUN{yac/\u0001\u0006Is\u00A0§ãôîÄÃß\u0095Ó£«\u00A0áÏØÞÂ\u008Cc`/\u0011\u0002\tSBL6#!`A\u000C\n\u0010\u001Cñçæ¢ªÚ¤\u009BØ¢¸ºø", "")).Append(selectorPrefix)
                .Append(DecodeString("ªâèþÈ\u0083ÀÔ¦¦ð¬ÔÅÌ\u0091\u009BabweqPBW\u0017(%.18^\u001E\0\u0015¨¥êôèÂ\u0090ØÕÞ¡¨û¨\u0094\u008EÛ\u008F\u0093j6aoD\u0011\u001C\u000BM3+s-\u0008\u000C\u001B\u001E@£º¢©\u0085\u0080\u008EÝÙª\u00AD¹¬âÁÜÄË&-1nvCZvT:twg~ULGJ¡¼¿±½ÒÎÀÊ©¨\u00A0èûÒÄÀß \u007FcyrP\u0017\u0016PK2=ntM\u001E\u0007\0Pò¿½õÓÏ\u0080\u0084\u008Dôûýª\u0096\u0080ÉÕ\u0084ig|j\u001A_B\\R(wv0+\u0012\u001DNT\u00ADþçà°Ò\u009F\u009DÕ³¯àçäÝÒÝ\u0081maa}:\u0004S_Uz4>4?\u0006WV\u0008\rãþñéÔÌ\u0097\u0097Æ¨\u00A0½©Û\u009B\u008A\u0084\u0094c14rU\\_\u000C\u0012k<%.N\u0014\u000B\u0007\u0015å¤ò÷ò\u0089\u008A\u0094È¶°¼²ãÂ\u008A\u009A\u0096n$bbr@\u0016VL$& 29_\u0008\u001E\u0010ðªüàðÆ\u0090ÔÎÚ¨¢°¿Ù\u009A\u0084\u0085\u0091mh9wKGUT_5v!5\u0014\u0006\u000BM\u000EðùýòÅ\u008AÂÜÒ¦\u00A0¾±±Ü\u009F\u009B\u008Emn*kkTB_^o$9#;\u0017\0\u001A\u0017èüµ§³\u0091\u0090\u0095\u0087ü\u00A0î¡®\u0082\u0084\u0082\u009Eouc(;NKEJV>eduUPBNG±\u00A0£¶\u0091\u0084\u009F\u0098\u008AýùëàÔËÛÛË==%!\u000C\u0013\0\u0003\u0004rrfqxXQ\u0004\u001Aöá°ó£\u0082á\u0080\u008BïñÿçñÝÅÇË5K<'3\u001D\u001B\u0003\u0015wi|ekCYAVO´¡¡µ\u0091\u009B\u0087\u0097\u008CòâäêÕÄÚØÎ7;_\"\u000F\u0019\u001E\u000E\u0011qeakW$[[D³»½\u00AD±\u0095\u009F\u0083\u009BñçéåïÉÛÝÈ2>0$0\u001C\u001E\u0002\u0016xfzdi(X\\@²¶¢§¥\u008D\u009B\u0080û\u008CèôæêÎÚÁÙÊ4;4.\u000C\u0011\0\u0006\u0012v\u007F}iQ_ONSµºªµ\u0093\u0094\u0080\u0086\u008Cô\u0086ãïñÑÝÀ×09?+/\u0011n\u0007\u000Blyb{mVB@J¶¨¼§³\u009D\u009B\u0083\u0095óöàáîÕÊÂÉ.>>$0\u0011\u0013\u001F\t\u000E\n~eu[YA[G«¹¡®û\u008F\u008FÅÉ½§·äÇ\u0081\u0087\u0099\u0090>e}wE\u001C]AN,!4b(\u000E\u0004\0\u001E¹úäåñÎÉ\u009EÍ¨¬»¾çÖÅÇËqp412\u001A\u0017\u001D^~{a&*\u0004TSQD\u008C\u00AD´ùÃÊÛÐÌª¹½¾Ì\u009A\u008A\u0086\u0098dx):OG\u0002DX4.3-[GdU\\áëòóøÔÂÁÕ¦ä\u00A0¸\u00AD\u008C\u0098\u009A\u0095l30{{CX\u0013N.8t\\}D\u001B\u0013\u001Däîàò±×ÅÁ\u0082\u009F÷½¬àèÉÐ\u0087\u009Fbi}uE\u0004RXJ1#>`AY\u001F\u000EF\u008E«²éÁÃÊÜÒ¤ç½½¹\u0092×ÅÕ6xtu$,\r\u0014V#;7>0H\0\u0016\u001Cõ²¢§³\u0091Ù×ÔûÍîõ¿\u0096\u0098\u0082\u0097r=.qyEKDTK}G)Q", "")).Append(selectorPrefix)
                .Append(DecodeString("", "")).Append(selectorPrefix)
                .Append(DecodeString("¹Á\u0087Õ¿\u009Cã¾´\u00A0«Ë\u0089\u0091\u0098lxplvIC\u000E\u001B,&>2eoLS\u0019îäàä§\u0084", "ê],%")).Append(linkHex)
                .Append(DecodeString("\u0090¸ÄÊ", "")).Append(selectorPrefix)
                .Append(DecodeString("b9p,TEL\u001E\u001Bóïæø°ÆÇÝÚ«ê½¡½\u0091\u009EËØ", "(\u007F°éý")).Append(styleSegment)
                .Append(DecodeString("", "Pò²!£KY\u0015\u008Cê¦l")).Append(styleSegment)
                .Append(DecodeString("hP\u001Cb", "ÜSÅ]õRÉ1\u001Eg.")).Append(selectorPrefix)
                .Append(DecodeString("§þ¯úÊØÂÌ\u0092¥¥½·\u0086ÅÐ\u009FÏ<k}iQ]\u001DTV, 7vA\0]L\u001Bíùáí\u008DÄÆÜÐ§æñ°ìÜ\u008B\u009D\u0089p~<{wOAP\u0017b!dm8\u000C\u001E\0\u000E¬ëçÿñÀ\u0087\u0092Ñõý¨¼®\u0090\u009EÜ\u009Bhnbq0\u0003B\u0007\u0002Y/?'/O\n\u0018\u001E\u0012á¬è\u0090\u0081\u0088Â×Ï£¢¼ô\u0082\u008B\u0081\u0096\u0097)xfxRS\u0014\u0015\u000Cx@,R", "ó\u0080\u0094~ÔRTì6")).Append(selectorPrefix)
                .Append(DecodeString("", "TZÙ§\u000E\u0098è")).Append(selectorPrefix)
                .Append(DecodeString("", "$Á\u000BÕ)¼Ý_¬\u0012U\u0012Ê")).Append(textRgba20Alt)
                .Append(DecodeString("\u008C´åì±µ\u0093\u008C\u008A\u0084Ðiiun\u000C_FRI,qro\u0010\u001FU\u007F\\£úðüûÏÃÓ\u0081âùþäéÐ\u009E\u0096\u00979\u000307nDHWS//b:8\u0002\u001FHY±©¼\u00A0îÆÇ\u008A²\u009Fæº½¿\u0096\u0081Ê×Ç6(/\u0011_#", "")).Append(selectorPrefix)
                .Append(DecodeString("\0HB\u0015GIjq(>\u0002\t\u001D\u0015å¤üòøÑ\u0096\u0093\u0088³\u00AD¢í×ÄË\u009E\u0090r|\"ei]GW\u0003`#+65\u000E\u000B\u001DCuû\u0087", "")).Append(selectorPrefix)
                .Append(DecodeString("", "")).Append(selectorPrefix)
                .Append(DecodeString("", "")).Append(selectorPrefix)
                .Append(DecodeString("É«\u0083\u0087vh)<AAUTU'#+}<H\u0014|]¤éýëÄÂÜ\u0098Î¢®¸\u00AD¬ÜÍÄÕ1?c}r\u001D'\u0014\u001B5 4#6_LCT¹úêû¦®\u008B\u0092Ñ¥®©½¨ÙÊÁÖ8ukx')\n\u0011U^4*=5O\u000B\u001F\u0003\nêá©º\u0091\u0086\u009DÄØ©ðØ¤êí", "")).Append(selectorPrefix)
                .Append(DecodeString(">M\u001D\u0013AKho02\n\u001F_\néýë¯¼", "\u0016kØÃ\\\u0086µb")).Append(heightArray[1].ToString(CultureInfo.InvariantCulture))
                .Append(DecodeString("\u0094\u0088\u0099À\t*1u~TJ]Uo+<8=\u000EA\0\u000Eàúû¬½\u0095Ù×ÔûÍîõ±\u0082\u0098\u0096\u0091n*lys@A\u001C]Q\"wtj\u0010\u000C\u001DLt¥¬õõÏÜ\u0082ÁØ\u00AD¬º\u00ADÚÇÙÅÌ?\u000129FH@A\u00110>(4:\\M\u001A\u0014ðäñû¥¯Ñ¹", "")).Append(selectorPrefix)
                .Append(DecodeString("", "")).Append(heightArray[2].ToString(CultureInfo.InvariantCulture))
                .Append(DecodeString("", "A§}\u009E>\u0010h½Éµ\u0008ð\nÓï\u0018Zá\u000Cp")).Append(selectorPrefix)
                .Append(DecodeString(">M\u001F\u0013AKho02\n\u001F_\néýë¯¼", "Áq\u0096T6ç0\u0013<\u0092$AG")).Append(heightArray[3].ToString(CultureInfo.InvariantCulture))
                .Append(DecodeString("\u0016\u000E\u001FB\u008A§®øýÑÍØÖ\u0092¤¡»¸\u0089Ä\u0083\u0083\u009Fty.;\u0013[UZ\u0005Ols7\0\u001A\u0008\u001F\u0013©éþöÃÌ\u0083ÐÒ§ðñé\u00AD\u0083\u0080Ïñ#*wwqR\0C^+.8#dE[CJº\u0082¯¶ûËÅÆ\u0094³³·¹¹ÙÊ\u009F\u0097rjoy')W;", "CàÁ~j\u00139¸")).Append(selectorPrefix)
                .Append(DecodeString("", "Ã(ÂtÉ\u001F¥áëº")).Append(heightArray[4].ToString(CultureInfo.InvariantCulture))
                .Append(DecodeString("\u009F\u0091\u00968\018rG_SR,d2;1\u0006\u0007^\tõéýâ§\u0084\u009AÀÜ\u00ADüÄõü\u008E\u008B\u0083\u009Fii#wpLIZ\u0015Z()n{S\u001B\u0015\u001AE\u008F¬³üÎÆÛ\u009BÊ¡¢µ±\u0094ÝÎÂÌ40\u00189\0AA[Hn9%!3\u0003WT\u0015íûýöò\u009E¦Î°", "\u000FµÎZè")).Append(selectorPrefix)
                .Append(DecodeString("", "\u0018n\u000Cö{p`ç")).Append(heightArray[5].ToString(CultureInfo.InvariantCulture))
                .Append(DecodeString("\u001C\u0010\u0011¸\u0080±¸òÇßÓÒ¬ä²»±\u0086\u0087Þ\u0089vhbc$\u0005\u001DA_,sEv}\t\n\0\u001Eéé£÷ðÌÉÚ\u0095Ú¨©îûÓ\u009B\u0095\u009AÅ\u000C-4}MGD\u001AI %42\u0015ROAM´°\u0098¹\u0080ÁÁÛÈî¹¥¡³\u0083×Ô\u0095lx|ys\u001D'I1", "w\u0008,ÂRî]¦VÍK")).Append(selectorPrefix)
                .Append(DecodeString("", ")¢ÜÍô,ÉZÄ\u000C")).Append(heightArray[6].ToString(CultureInfo.InvariantCulture))
                .Append(DecodeString("ywt\u001B-\u000E\u0015Q\"8611K\u000F\u0018\u0014áâ½äêÄÞÇ\u0080áù½³°ßáÒÙli}qtJ\u0006PU/$%x9\r\u000EKXNôèù\u00A0¨\u0089\u0090ÑÑ«¸þ\u00AD\u0084\u0081\u0088\u009E\u0089?,$*\u0011\u0013%\u0016\u001D\"$<-M\u0014\u001A\u000C\u0010æ°±öðÔÀÕ×ùÃ\u00ADÝÔ", "maðKÓZ\u000B")).Append(selectorPrefix)
                .Append(DecodeString("\u001F.?t hIP\u001A\u001F÷ëúô\u008CÜÀÆ\u0087äûüì\u0092\u0082\u0083Îö$+\u007FxR@G[\u0011!%%,0\u000BWTK¬¼âòó\u009E¦Î°Ë", "")).Append(selectorPrefix)
                .Append(DecodeString("0cv\u0005W9\u001Aa+ :2\u0016QR", "")).Append(backgroundHex)
                .Append(DecodeString("¿\u0081²¹ÂÆÍÞÛ±¥¤¶»Ë\u008E\u009B\u0097lx+8", "")).Append(textRgba30)
                .Append(DecodeString("", "o\u009BLÌûv@ë\u007F")).Append(selectorPrefix)
                .Append(DecodeString("\u0005XW\u0016a", "")).Append(selectorPrefix)
                .Append(DecodeString("", "W\u000B³°")).Append(textRgba40)
                .Append(DecodeString("Cu¦\u00ADöôÐÍÕÅ\u0093¦£¿¶\u0080\u0098\u009C\u0093Ç%o|vMI_EX\u007FAry\r\u000E\0X\u000Bêîåð¥\u0086\u009FÆÞ¯òÚªÔ", "")).Append(selectorPrefix)
                .Append(DecodeString("^ñä¿º", "õÐòÄ\u009F\u009B")).Append(selectorPrefix)
                .Append(DecodeString("N\u0001\u0018¯ª", "6\u009F\u001B}ó\u008A FÈ\u008FÓO#P")).Append(selectorPrefix)
                .Append(DecodeString("", "»Ýh\\\u0001á")).Append(selectorPrefix)
                .Append(DecodeString("Ügdv|\0\\$\u0015\u001C!%#<:\u0014WTJòñ°äñÉÅ×\u009A", "")).Append(textRgba20)
                .Append(DecodeString("9\u000307|DOX]3':89I\u0008\u001D\u0015ïõ´µ", "[\u0088æ7¤û")).Append(textRgba10)
                .Append(DecodeString("eoLS\u001Cîæû»ûÅÆÛÕ¹ýî", "")).Append(bodyFont)
                .Append(DecodeString("giJQ\u001E\u0010èù¹èËÓÕ\u008D\u009Eõâë¨\u0084\u0085ÔüÝ%{{sUM\u0002EM%(7c@\u0017\u001C\u0010Qôøðè¤¬Ð¾±", "")).Append(selectorPrefix)
                .Append(DecodeString("û\u0086\u0080\u0086Ù\u009Diiq6@E_TUe7YzA\u000B\u001A\u0004\u000Eëù¨¹ÄÂÈÔÉ¯¾êÒÿÆ\u008B\u009B\u0095w'wyrOAM\u0001b", "")).Append(fallbackFamily)
                .Append(DecodeString("~Fsz\u000E\u001E\n\u0004\u001Bèäå£\u0080ÆÛÁÓøÀñø¯\u0087\u0089\u0090\u0092mm+81\u0011\u0018F^/rZw~\u0003\u0003\u001D\u000E¬ûæìø\u009E\u008B\u0082\u0097øµ«¸çéÊÑ\u008Fhnzp1PZP[Z|m$)\u0007Rz\nt", "{Ó\u0008íïY\t_\n\t\\\u008C")).Append(selectorPrefix)
                .Append(DecodeString("U\u0018êü¿ûðÂÈ\u0099Ù®¦³¼þ\u0095Ì\u0088ð\")sblVCA\0a<*.)_aRYäîýåðÂÓ\u008B\u0098Ö¨¡½µ\u0087Òú\u008Aô", "(¯0mÅ")).Append(selectorPrefix)
                .Append(DecodeString("°¹ýÊÈÖ\u0097£¤\u00A0µ¶ÞÑß\u008Edjd\u007Fi\tXQK/+\"7=\u0011J\nr_¦åñòÅÁÄ\u008D\u009Eôø£¢Úâ\u0092ü", "ù\u0019\u00A0Ü\u0084É")).Append(selectorPrefix)
                .Append(DecodeString("\u0088\u0081ÕÒ\u00A0®ÿ»\u008C\u0088\u008D\u009EÆ>&e|BLGA\u00110)#73\n\u000F\u0015\t¯ýâöýÎ\u008CÈ°áè\u00AD¹¥É\u0098\u009A\u0098egx,=MEA\\4g~ulC[E\u0008\u0007¦¼\u00A0ëÚ\u0089ÄÅß«¿£»\u0093\u008D\u0081\u0082Æ\u000F,3xNZKSO~k!6\u000C\u000E\nUHóò±ìíÇÃÇË£»µ¹ªÞæ\u008Eð", "=Ù\u0018y§")).Append(selectorPrefix)
                .Append(DecodeString("\u009Fè®»¿\u0087Ä\u0092\u009B\u0091ef.!\u000F^UUU,8~)\u0002\u001A\0\u001A\u0011æêà´ÔÏÛØÞã±Ûøÿ\u0084\u0082\u008CÖpbp|pQ\u0017\u0014R,:5#~ULCZ°¼ÿî½\u0095\u009FÂÁà", "")).Append(textRgba05)
                .Append(DecodeString("¶\u009E»\u0082ËßÅÚ\u00A0¾éú\u0092\u0087\u0083\u009F\u0099%8cb\u0001\\]WS7;3+\u0005\t\u001ANv£ªó÷íÂÈÆ\u0096°¨´¾«\u0096ÖÓË6yh,\u0014X&", "")).Append(selectorPrefix)
                .Append(DecodeString("¡¦ìùùÁ\u0086ÐÕ¯¤¥ïæÎ\u009D\u0094\u009Aknz8o@X^TS$,&v\u0016\u0001\u0005\u001A\u001C¿äüìÄÚ\u008FÍ·äë°¶\u0098Ê\u009D\u009D\u009D`de#\0N@FY7jaxoF\\@\u000Bú©¡£îÝ\u008C", "")).Append(textRgba15)
                .Append(DecodeString("ûÍ³ß", "")).Append(selectorPrefix)
                .Append(DecodeString("70FCW_l*#9>\u000FQHT÷âìþõ×\u0087ÂÛÍ©¡¸¹\u0083\u009BÝ\u0095\u008Bry{u\u0002R:>Z,?#6\0\u0011UV\u0013ëå÷¢ªÚ¤", "d0L6ô\u0005¾Ò]*")).Append(selectorPrefix)
                .Append(DecodeString("Å\u009C\u0081\u009F\"j\u007Fs{\u0005W9\u001Aa,&%-\u0008\n\u000BC\u00A0åâúÿÈ\u0091»ÅµÌ", "·\u001BÓ?\u0003\u0018ý^Ls")).Append(selectorPrefix)
                .Append(DecodeString("", "\u001BoJÖ0¢")).Append(backgroundHex)
                .Append(DecodeString("", "0>\u0010T\u0007{\t¤»")).Append(textHex)
                .Append(DecodeString("<\u0004h\u0016", ""));
            // When overrideValue is given, a further block holding it and the background color is
            // appended after the fixed block; null skips this block.
            if (overrideValue != null)
            {
                cssBuilder.Append(DecodeString("ª", "Ïu!:\u0095øjIÃó'¨^")).Append(overrideValue).Append(DecodeString("\u0018DLmt9\u0003\n\u001B\u0010\u000Cêùýþ\u008CËÀÚÒ¶ñò", "GÞì%ä¨\u0095]Ô\"àö"))
                    .Append(backgroundHex).Append(DecodeString("\u000B=C", "&¤\u009CÈ´\u009BÌ\r§ÛÍ@Y5"));
            }
            // Writes the chosen default family into a block of its own, using either the
            // configured default or the fallback picked above.
            if (defaultFont != null)
            {
                cssBuilder.Append(DecodeString("|", "ñµ ®LIIñ\u001F\u00A0¡")).Append(selectorPrefix).Append(DecodeString("L\u0008p¡¨éùóÐ\u0086ÔØ\u00AD®¢¬æÃÍ", "\u001CXZ\u009DS\u0083ñBÒ7/Á>"))
                    .Append(defaultFont).Append(DecodeString("ùÞæ\u008Eð", ""));
            }

            // 添加针对不同标题样式和选择器的CSS
            foreach (var key in FontFamiliesDict.Keys)
            {
                // Per-style family blocks use the primary family unchanged, spaces included,
                // unlike the '+' form used for fontImport. Styles whose selector comes back empty
                // are skipped.
                string fontFamiliesCSSName = GetPrimaryFontFamily(key);
                string selectorName = CssSelectorHelper.GetSelectorFromType(key);
                if (selectorName != "")
                    cssBuilder.Append(DecodeString("\u008B", "Þ6]\u000FIT·Uc1)\n®"))
                        .Append(selectorPrefix)
                        .Append(DecodeString("º", "¢ô<ÆzÜÈþ\u0001°("))
                        .Append(selectorName)
                        .Append(DecodeString("É\u008BýÞ&k{uV\u0004VVS, *`AO", "\u00AD\"©pA÷×¡*"))
                        .Append(fontFamiliesCSSName)
                        .Append(DecodeString("ÌÉó|\u0002", ""));
            }

            // Each italic entry writes one block. A false entry still writes a block, but with
            // empty declaration text, and unlike the family loop an empty selector is not skipped.
            foreach (var key in FontItalicDict.Keys)
            {
                string cssSelectorSelectorName = CssSelectorHelper.GetSelectorFromType(key);
                string italicCss = IsFontItalic(key) ? DecodeString("hzrW\u0007BLF*(n{\u000B\u001D\u0011\u001B\u0017æ·", "") : "";
                cssBuilder.Append(DecodeString("Ñ", ""))
                .Append(selectorPrefix)
                .Append(DecodeString("\u0082", ""))
                .Append(cssSelectorSelectorName)
                .Append(DecodeString("à¼Äõü", ""))
                .Append(italicCss)
                .Append(DecodeString("j\u001Ad", "G#w~Ý7<"));
            }

            // The weight comes from GetFontWeight, which returns the stored value for any key
            // present here, so the Bold fallback for headings never appears in these blocks.
            foreach (var key in FontWeightDict.Keys)
            {
                string fontFamiliesCSSName = CssSelectorHelper.GetSelectorFromType(key);

                int fontWeightCount = GetFontWeight(key);

                cssBuilder.Append(DecodeString("±", "¶þ\u009Bj¥)É\u0084¤"))
                .Append(selectorPrefix)
                .Append(DecodeString("1", "\u009BJhÂ<s\u0007q"))
                .Append(fontFamiliesCSSName)
                .Append(DecodeString("", "\u0093M¶\"k\u0004{»"))
                .Append(fontWeightCount)
                .Append(DecodeString("1\u001Be\u0015", ""));
            }

            foreach (var key in JustificationDict.Keys)
            {
                string cssSelector = CssSelectorHelper.GetSelectorFromType(key);
                // Left maps to an empty string, Right to one decoded fragment, and every other
                // value to another, so a Left entry writes a block with no declaration.
                var cssJustify = GetJustification(key) == Justification.Left ? "" : GetJustification(key) == Justification.Right ? DecodeString("¹±£\u0096Ä\u0091\u009B\u0097ac.;P@W_J~", "\u001AËur:\u0012") : DecodeString("", "z\u0018\u0019Z,I");
                cssBuilder.Append(DecodeString("\u0084", "Üª\u0096pñªÞ?"))
                .Append(selectorPrefix)
                .Append(DecodeString("\u0098", "½;åÙF\u00951"))
                .Append(cssSelector)
                .Append(DecodeString("z\u001AbOV", "v\u0090\u008FÃ³|Øß\u0006c\rf\u0007º9oê"))
                .Append(cssJustify)
                .Append(DecodeString("e\u000Bw", "þ«1\u0093å\u0086»¾ïî"));
            }

            foreach (var key in FontColorDict.Keys)
            {
                string cssSelector = CssSelectorHelper.GetSelectorFromType(key);
                // Substring(3, 6) cuts RRGGBB out of the stored #AARRGGBB text and drops alpha.
                // Example: "#80336699" yields "336699".
                string hexClr = FontColorDict[key].Substring(3, 6);
                cssBuilder.Append(DecodeString("E", " ÙØ|gµ"))
                .Append(selectorPrefix)
                .Append(DecodeString("´", "þ\u0014S.Ë¼ä\u001C"))
                .Append(cssSelector)
                .Append(DecodeString("¦ö\u009E»\u0082ÊßÛÑ·öóù", "¿¾[¬Â"))
                .Append(hexClr)
                .Append(DecodeString("k]#o", "x\\/L0Æ\u0086n\u0017"));
            }
            foreach (var key in FontLetterSpacingDict.Keys)
            {
                string cssSelector = CssSelectorHelper.GetSelectorFromType(key);
                float lspcValue = FontLetterSpacingDict[key];
                // Zero spacing is skipped, so an explicit 0 entry gives the same output as no
                // entry. Other values are printed with the invariant culture, so 0.5 appears as
                // "0.5".
                if (lspcValue != 0)
                {
                    cssBuilder.Append(DecodeString("¹", "")).Append(selectorPrefix).Append(DecodeString("\u0082", "")).Append(cssSelector).Append(DecodeString("î®ÖÃÊ\u009D\u009Dtskg1PZP[V(*n{", "1ZìVyÁÁn"))
                    .Append(lspcValue.ToString(CultureInfo.InvariantCulture)).Append(DecodeString("Ö×úÂ²Ü", "²qa.¡Là"));
                }
            }

            foreach (var key in FontIsAllCapsDict.Keys)
            {
                string cssSelector = CssSelectorHelper.GetSelectorFromType(key);
                // Only true entries write a block, which matches IsFontAllCaps.
                if (FontIsAllCapsDict[key])
                {
                    cssBuilder.Append(DecodeString("»", "¬ô|\u0093»;ñ£sº¾")).Append(selectorPrefix).Append(DecodeString("²", ">3\"þ§i\u0084Ç\u0092²²È\u0092vyÍ")).Append(cssSelector).Append(DecodeString("!s\u00056=PNJMm3<42\u0010\u000C\u001E\n\u0012¼\u00ADáëÒÌÂÔß¶©èÐ\u009Câ", ""));
                }
            }

            foreach (var key in HeadingLinesTypeDict.Keys)
            {
                string cssSelector = CssSelectorHelper.GetSelectorFromType(key);
                bool drawT = false;
                bool drawB = false;
                // The switch maps Top, Bottom and Both to border flags. None and any other value
                // set neither flag, so no block is written.
                switch (HeadingLinesTypeDict[key])
                {
                    case HeadingLinesType.Bottom: drawB = true; break;
                    case HeadingLinesType.Top: drawT = true; break;
                    case HeadingLinesType.Both: drawT = true; drawB = true; break;
                }
                // An empty selector also suppresses the block. With Both, one block holds both
                // border texts; with a single flag, the other text stays empty. Borders use
                // textHex, the base text color, not the heading's own color override.
                if (cssSelector != "" && (drawT || drawB))
                {
                    string borderTyleCssB = "";
                    string borderTyleCssT = "";
                    if (drawT)
                    {
                        borderTyleCssT = DecodeString("ùÍÛÔÒÌè¸¼ªÛÈÞ\u0086\u0085%\u007F|vHL\u000F", "´Ù\u001Cð_") + textHex + DecodeString("\u0011", "ï\u0011ÃeF>");
                    }
                    if (drawB)
                    {
                        borderTyleCssB = DecodeString("\u0011\u0015óìêä°ÆÄÆÍ¯ªôõí\u0093\u0092Ñ\u008Bokgq<", "¢±k³ÙêÆ\u0019O") + textHex + DecodeString("\u0002", "Sú`\u008AÛÏÍ");
                    }
                    cssBuilder.Append(DecodeString(")", "1Vø¢á?V\u008Cè\u001D"))
                    .Append(selectorPrefix)
                    .Append(DecodeString("g", "o_´Ã9KÖ{Ýzi"))
                    .Append(cssSelector)
                    .Append(DecodeString("à¼Äõü", ""))
                    .Append(borderTyleCssT)
                    .Append(DecodeString("Âïö", "~K\u008FoH«eÉ@\u0008Ië6"))
                    .Append(borderTyleCssB)
                    .Append(DecodeString("¿ÁÉ", "×ÆTÂ\u0085OÆð\u0005H"));
                }
            }

            return cssBuilder.ToString();
        }
        /// <summary>
        /// These are three preset heading scale factors, and the constructor picks the largest,
        /// 0.5.
        /// </summary>
        public static readonly float[] HeadingScaleFactors = { 0.2f, 0.35f, 0.5f };
        /// <summary>
        /// One shared instance supplies the defaults for every config through InitColors. Static
        /// initializers run before any instance constructor, so it exists when the first
        /// ThemeConfig is built.
        /// </summary>
        private static ThemeColors DefaultColors = new ThemeColors();
        /// <summary>
        /// Decoded once when the type is initialized. BuildCss places it in front of the joined
        /// font pieces in fontImport.
        /// </summary>
        public static string FontImportPrefix = DecodeString("§¢©\u0094\u0098ÈÖ.n`xiW\u0005UV/ \"0=\u0013\u0003\u0002V\u001Céà»øÑÚ\u008FÑß¨¥¿£Ü", "\u001DrçX");
    }
}
