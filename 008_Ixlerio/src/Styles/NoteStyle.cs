/*
 * Holds one named note style (base colors, default and per-text-style font settings, justification
 * and heading lines), serializes it to JSON, pushes its colors into a ColorScheme, and renders it
 * as a CSS stylesheet plus a font query string. At runtime the colors live in SKColor fields, but
 * they pass through JSON only as hex strings via the paired properties, and ToJson, FromJson,
 * Clone and HasSameSettings all depend on that round trip. Per-style settings are sparse
 * dictionaries keyed by TextStyleType. The Get methods supply a fallback for a missing key, and
 * the Set methods decide what is stored or removed. BuildCss reads the same dictionaries and
 * appends one rule block per stored entry after a fixed base sheet.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Newtonsoft.Json;

namespace Ixlerio.Styles
{
    /// <summary>
    /// Mutable value holder with no locking. Callers that share one instance across threads must
    /// coordinate, because HasSameSettings writes Name while it runs.
    /// </summary>
    public class NoteStyle
    {
        /// <summary>
        /// HasSameSettings ignores this member when it compares two styles, because it swaps in the
        /// other style's name before comparing the JSON texts.
        /// </summary>
        [JsonProperty(PropertyName = "Name")]
        public string Name;

        [JsonProperty(PropertyName = "Group")]
        public string Group;

        /// <summary>
        /// These SKColor fields are kept out of JSON directly. Each one is written and read through
        /// the hex string property of the matching name below, so TextSkColor travels as TextColor,
        /// BackgroundSkColor as BackgroundColor, and so on.
        /// </summary>
        [JsonIgnore]
        public SKColor TextSkColor;
        [JsonIgnore]
        public SKColor BackgroundSkColor;
        [JsonIgnore]
        public SKColor LinkSkColor;
        [JsonIgnore]
        public SKColor CursorSkColor;
        [JsonIgnore]
        public SKColor DesktopSkColor;
        [JsonIgnore]
        public SKColor PaperEdgeSkColor;

        /// <summary>
        /// Only element 0 is ever read, by GetFontFamily and by BuildCss. The constructor seeds a
        /// single null entry, meaning no family chosen, and BuildCss then uses the catalog's text
        /// font in its place.
        /// </summary>
        [JsonProperty(PropertyName = "DefaultFontFamilies")]
        public string[] DefaultFontFamilies;

        /// <summary>
        /// Fallback weight for styles without a FontWeightDict entry, except the enum values 2
        /// through 7, which fall back to bold in GetFontWeight. SetFontWeight writes here when the
        /// style is TextStyleType.Normal.
        /// </summary>
        [JsonProperty(PropertyName = "DefaultFontWeight")]
        public int DefaultFontWeight;

        /// <summary>
        /// Per-level size step used by BuildCss. Levels 1 to 3 get (4 - level) * factor + 1 and
        /// levels 4 to 6 stay at 1.0, so a factor of 0.5 gives 2.5, 2.0 and 1.5.
        /// </summary>
        [JsonProperty(PropertyName = "HeadingScaleFactor")]
        public float HeadingScaleFactor;

        /// <summary>
        /// JSON face of TextSkColor. Serializing reads ColorUtil.ToHex, and deserializing writes
        /// through ColorUtil.FromHex, so this setter is how FromJson and Clone restore the field.
        /// BuildCss takes characters 0–5 of this string as the red, green and blue hex pairs for
        /// the text color and its translucent shades.
        /// </summary>
        [JsonProperty(PropertyName = "TextColor")]
        public string TextColor
        {
            get
            {
                return ColorUtil.ToHex(TextSkColor);
            }
            set
            {
                TextSkColor = ColorUtil.FromHex(value);
            }
        }

        /// <summary>
        /// Same hex round trip for BackgroundSkColor. BuildCss uses the first six characters of
        /// this string for the background color, including in the extraSelector rule.
        /// </summary>
        [JsonProperty(PropertyName = "BackgroundColor")]
        public string BackgroundColor
        {
            get
            {
                return ColorUtil.ToHex(BackgroundSkColor);
            }
            set
            {
                BackgroundSkColor = ColorUtil.FromHex(value);
            }
        }

        /// <summary>
        /// Same hex round trip for LinkSkColor. Its first six characters become linkHex in
        /// BuildCss.
        /// </summary>
        [JsonProperty(PropertyName = "LinkColor")]
        public string LinkColor
        {
            get
            {
                return ColorUtil.ToHex(LinkSkColor);
            }
            set
            {
                LinkSkColor = ColorUtil.FromHex(value);
            }
        }

        /// <summary>
        /// Same hex round trip for CursorSkColor. BuildCss does not read this color; only
        /// ApplyToColorScheme passes it on.
        /// </summary>
        [JsonProperty(PropertyName = "CursorColor")]
        public string CursorColor
        {
            get
            {
                return ColorUtil.ToHex(CursorSkColor);
            }
            set
            {
                CursorSkColor = ColorUtil.FromHex(value);
            }
        }

        /// <summary>
        /// Same hex round trip for DesktopSkColor. BuildCss does not read it; it reaches the UI
        /// only through ApplyToColorScheme.
        /// </summary>
        [JsonProperty(PropertyName = "DesktopColor")]
        public string DesktopColor
        {
            get
            {
                return ColorUtil.ToHex(DesktopSkColor);
            }
            set
            {
                DesktopSkColor = ColorUtil.FromHex(value);
            }
        }

        /// <summary>
        /// Same hex round trip for PaperEdgeSkColor. Like the desktop color, it is used only by
        /// ApplyToColorScheme.
        /// </summary>
        [JsonProperty(PropertyName = "PaperEdgeColor")]
        public string PaperEdgeColor
        {
            get
            {
                return ColorUtil.ToHex(PaperEdgeSkColor);
            }
            set
            {
                PaperEdgeSkColor = ColorUtil.FromHex(value);
            }
        }

        /// <summary>
        /// A missing key reads as HeadingLinesType.None. BuildCss emits border rules only for Top,
        /// Bottom and Both entries whose selector is not empty, so a stored None produces nothing.
        /// </summary>
        [JsonProperty(PropertyName = "HeadingLinesTypeDict")]
        public readonly Dictionary<TextStyleType, HeadingLinesType> HeadingLinesTypeDict = new();

        /// <summary>
        /// A missing key reads as Left. SetJustification stores Left as well, and BuildCss still
        /// emits a rule for such an entry, with an empty alignment value.
        /// </summary>
        [JsonProperty(PropertyName = "JustificationDict")]
        public readonly Dictionary<TextStyleType, Justification> JustificationDict = new();

        /// <summary>
        /// SetFontFamily only ever writes one-element arrays here and never stores
        /// TextStyleType.Normal, which it sends to DefaultFontFamilies instead. Every key also adds
        /// a font entry to BuildCss's font query.
        /// </summary>
        [JsonProperty(PropertyName = "FontFamiliesDict")]
        public readonly Dictionary<TextStyleType, string[]> FontFamiliesDict = new();

        /// <summary>
        /// Entries here override both DefaultFontWeight and the bold fallback for enum values 2
        /// through 7. SetFontWeight never stores Normal here.
        /// </summary>
        [JsonProperty(PropertyName = "FontWeightDict")]
        public readonly Dictionary<TextStyleType, int> FontWeightDict = new();

        /// <summary>
        /// A missing key reads as 0. BuildCss skips entries equal to zero, so storing 0 changes
        /// nothing in the CSS.
        /// </summary>
        [JsonProperty(PropertyName = "FontLetterSpacingDict")]
        public readonly Dictionary<TextStyleType, float> FontLetterSpacingDict = new();

        /// <summary>
        /// Values are SKColor.ToString text in the "#AARRGGBB" form. GetFontColor and BuildCss
        /// slice it at fixed offsets starting at index 3, which skips the '#' and the two alpha
        /// digits. SetFontColor never stores Normal and removes the key when it is given null.
        /// </summary>
        [JsonProperty(PropertyName = "FontColorDict")]
        public readonly Dictionary<TextStyleType, string> FontColorDict = new();

        /// <summary>
        /// SetItalic stores false as well as true. BuildCss emits a rule for every key, and a false
        /// entry gets an empty font style.
        /// </summary>
        [JsonProperty(PropertyName = "FontItalicDict")]
        public readonly Dictionary<TextStyleType, bool> FontItalicDict = new();

        /// <summary>
        /// SetAllCaps keeps only true entries and deletes the key for false. JSON input can still
        /// carry false values, which IsAllCaps and BuildCss both treat as off.
        /// </summary>
        [JsonProperty(PropertyName = "FontIsAllCapsDict")]
        public readonly Dictionary<TextStyleType, bool> FontIsAllCapsDict = new();


        /// <summary>
        /// Starts unnamed, with the shared default colors, one null default font family, normal
        /// weight and the largest heading factor. Every dictionary starts empty, so every Get
        /// method returns its fallback.
        /// </summary>
        public NoteStyle()
        {
            Name = null;

            ResetColors();
            DefaultFontFamilies = new string[1];
            DefaultFontFamilies[0] = null;
            DefaultFontWeight = FontWeights.Normal;
            // Index 2 of HeadingScaleFactors is 0.5. With it, BuildCss gives heading scales 2.5,
            // 2.0 and 1.5 for levels 1 to 3.
            HeadingScaleFactor = HeadingScaleFactors[2];
        }
        /// <summary>
        /// Copies the six base colors from the static DefaultColors scheme and leaves FontColorDict
        /// alone. MakeMonochrome relies on that and overwrites those entries itself afterwards.
        /// </summary>
        private void ResetColors()
        {
            TextSkColor = DefaultColors.TextColor;
            BackgroundSkColor = DefaultColors.BackgroundColor;
            LinkSkColor = DefaultColors.LinkColor;
            CursorSkColor = DefaultColors.CursorColor;
            DesktopSkColor = DefaultColors.DesktopColor;
            PaperEdgeSkColor = DefaultColors.PaperEdgeColor;
        }
        /// <summary>
        /// Copies the six base colors and replaces FontColorDict with the source's entries. Fonts,
        /// weights, justification and the other dictionaries stay as they were. A null source
        /// throws NullReferenceException on the first read.
        /// </summary>
        public void CopyColorsFrom(NoteStyle source)
        {
            BackgroundSkColor = source.BackgroundSkColor;
            TextSkColor = source.TextSkColor;
            LinkSkColor = source.LinkSkColor;
            CursorSkColor = source.CursorSkColor;
            DesktopSkColor = source.DesktopSkColor;
            PaperEdgeSkColor = source.PaperEdgeSkColor;
            // Clearing first makes the per-style colors match the source exactly. Without it,
            // entries the source lacks would survive from this style.
            FontColorDict.Clear();
            foreach (TextStyleType style in source.FontColorDict.Keys)
            {
                FontColorDict[style] = source.FontColorDict[style];
            }
        }
        /// <summary>
        /// Serializes the members marked with JsonProperty using Newtonsoft's default settings. The
        /// SKColor fields appear only through their hex string properties.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
        /// <summary>
        /// Newtonsoft runs the parameterless constructor first, so members missing from the JSON
        /// keep the constructor's defaults. For example, a text without "HeadingScaleFactor" yields
        /// 0.5 and the default colors.
        /// </summary>
        public static NoteStyle FromJson(string json)
        {
            return JsonConvert.DeserializeObject<NoteStyle>(json);
        }
        /// <summary>
        /// Deep copy by a JSON round trip. The clone gets newly deserialized dictionaries and
        /// arrays, and its colors are rebuilt from the hex strings through ColorUtil.FromHex.
        /// </summary>
        public NoteStyle Clone()
        {
            return FromJson(ToJson());
        }
        /// <summary>
        /// Compares every serialized setting except Name. It gives this instance the other style's
        /// name, serializes both styles, compares the texts and then puts the saved name back. Name
        /// is therefore changed on this object for the length of the call.
        /// </summary>
        public bool HasSameSettings(NoteStyle other)
        {
            string savedName = Name;
            Name = other.Name;
            // Plain string equality of the two JSON texts. Settings count as the same only when
            // they serialize to identical text, entry order in the dictionaries included.
            bool same = ToJson() == other.ToJson();

            Name = savedName;
            return same;
        }

        /// <summary>
        /// Returns element 0 of GetFontFamilies. For a style with no entry, this is the default
        /// family, which is null until a family is set for TextStyleType.Normal.
        /// </summary>
        public string GetFontFamily(TextStyleType style)
        {
            return GetFontFamilies(style)[0];
        }
        /// <summary>
        /// A style without an entry is left-justified.
        /// </summary>
        public Justification GetJustification(TextStyleType style)
        {
            if (!JustificationDict.ContainsKey(style))
            {
                return Justification.Left;
            }
            return JustificationDict[style];
        }
        /// <summary>
        /// A style without an entry is not italic.
        /// </summary>
        public bool IsItalic(TextStyleType style)
        {
            if (!FontItalicDict.ContainsKey(style))
            {
                return false;
            }
            return FontItalicDict[style];
        }
        /// <summary>
        /// A stored entry wins. Otherwise the enum values 2 through 7 default to FontWeights.Bold
        /// and every other style to DefaultFontWeight. So changing the Normal weight through
        /// SetFontWeight affects only styles outside 2 to 7 that have no entry of their own.
        /// </summary>
        public int GetFontWeight(TextStyleType style)
        {
            if (!FontWeightDict.ContainsKey(style))
            {
                // The test uses the enum's underlying integer values, so renumbering TextStyleType
                // would change which styles default to bold.
                if ((int)style >= 2 && (int)style <= 7)
                {
                    return FontWeights.Bold;
                }

                return DefaultFontWeight;
            }
            return FontWeightDict[style];
        }
        /// <summary>
        /// A style without an entry has no heading lines.
        /// </summary>
        public HeadingLinesType GetHeadingLinesType(TextStyleType style)
        {
            if (!HeadingLinesTypeDict.ContainsKey(style))
            {
                return HeadingLinesType.None;
            }
            return HeadingLinesTypeDict[style];
        }
        /// <summary>
        /// Returns the stored array itself rather than a copy, so writing into the result changes
        /// this style's settings directly.
        /// </summary>
        public string[] GetFontFamilies(TextStyleType style)
        {
            if (FontFamiliesDict.ContainsKey(style))
            {
                return FontFamiliesDict[style];
            }
            return DefaultFontFamilies;
        }
        /// <summary>
        /// A style without an entry has zero extra letter spacing.
        /// </summary>
        public float GetLetterSpacing(TextStyleType style)
        {
            if (FontLetterSpacingDict.ContainsKey(style))
            {
                return FontLetterSpacingDict[style];
            }
            return 0f;
        }
        /// <summary>
        /// Turns a two-character hex pair from GetFontColor into a byte. It returns 0 instead of
        /// throwing when the text is not valid hex, so a malformed color entry gives a zero
        /// channel. For example, "7f" gives 127 and "zz" gives 0.
        /// </summary>
        private static byte ParseHexByte(string hex)
        {
            uint value = 0u;
            if (uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out value))
            {
                return (byte)value;
            }
            return 0;
        }

        /// <summary>
        /// Reads a stored per-style color and skips the alpha digits. For example, "#ff336699"
        /// yields red "33", green "66" and blue "99", which gives SKColor(0x33, 0x66, 0x99, 255).
        /// </summary>
        public SKColor? GetFontColor(TextStyleType style)
        {
            if (FontColorDict.ContainsKey(style))
            {
                string colorText = FontColorDict[style];
                string red = colorText.Substring(3, 2);
                string green = colorText.Substring(5, 2);
                string blue = colorText.Substring(7, 2);
                // Alpha is always 255, whatever alpha digits the stored text contains.
                return new SKColor(ParseHexByte(red), ParseHexByte(green), ParseHexByte(blue), 255);
            }
            // Null tells callers such as ApplyToColorScheme to fall back to the text color.
            return null;
        }
        /// <summary>
        /// Copies the style's colors into an existing scheme, and assigns each of the six heading
        /// colors from its own FontColorDict entry or from the scheme's text color. The scheme is
        /// changed in place; nothing is returned.
        /// </summary>
        public void ApplyToColorScheme(ColorScheme colorScheme)
        {
            colorScheme.TextColor = TextSkColor;
            colorScheme.BackgroundColor = BackgroundSkColor;
            colorScheme.LinkColor = LinkSkColor;
            colorScheme.DesktopColor = DesktopSkColor;
            colorScheme.PaperEdgeColor = PaperEdgeSkColor;
            // The derived colors are recalculated after the five base colors are assigned, so they
            // see this style's values rather than the scheme's earlier ones.
            colorScheme.UpdateDerivedColors();
            // CursorColor is assigned after UpdateDerivedColors, so the style's cursor color is
            // what remains even if that call sets the cursor.
            colorScheme.CursorColor = CursorSkColor;
            // Headings without their own color take the scheme's TextColor, read back after the
            // derived-color update.
            SKColor? headingColor = GetFontColor(TextStyleType.H1);
            colorScheme.H1Color = (headingColor.HasValue ? headingColor.GetValueOrDefault() : colorScheme.TextColor);
            headingColor = GetFontColor(TextStyleType.H2);
            colorScheme.H2Color = (headingColor.HasValue ? headingColor.GetValueOrDefault() : colorScheme.TextColor);
            headingColor = GetFontColor(TextStyleType.H3);
            colorScheme.H3Color = (headingColor.HasValue ? headingColor.GetValueOrDefault() : colorScheme.TextColor);
            headingColor = GetFontColor(TextStyleType.H4);
            colorScheme.H4Color = (headingColor.HasValue ? headingColor.GetValueOrDefault() : colorScheme.TextColor);
            headingColor = GetFontColor(TextStyleType.H5);
            colorScheme.H5Color = (headingColor.HasValue ? headingColor.GetValueOrDefault() : colorScheme.TextColor);
            headingColor = GetFontColor(TextStyleType.H6);
            colorScheme.H6Color = (headingColor.HasValue ? headingColor.GetValueOrDefault() : colorScheme.TextColor);
        }
        /// <summary>
        /// For Normal, the whole default array is replaced by a one-element array; any other style
        /// gets its own one-element array. Passing null stores a null family, and for Normal that
        /// makes BuildCss use the catalog text font again.
        /// </summary>
        public void SetFontFamily(TextStyleType style, string fontFamily)
        {
            if (style == TextStyleType.Normal)
            {
                DefaultFontFamilies = new string[1]
                {
                    fontFamily
                };
            }
            else
            {
                FontFamiliesDict[style] = new string[1]
                {
                    fontFamily
                };
            }
        }
        /// <summary>
        /// Stores the value even when it is Left, which keeps the key and so keeps a rule for it in
        /// BuildCss.
        /// </summary>
        public void SetJustification(TextStyleType style, Justification justification)
        {
            JustificationDict[style] = justification;
        }
        /// <summary>
        /// Stores false as well as true, unlike SetAllCaps, so the key remains and BuildCss still
        /// emits a rule with an empty font style for it.
        /// </summary>
        public void SetItalic(TextStyleType style, bool italic)
        {
            FontItalicDict[style] = italic;
        }
        /// <summary>
        /// Normal goes to DefaultFontWeight, which changes the fallback for every style without an
        /// entry outside the bold range. Any other style gets its own entry.
        /// </summary>
        public void SetFontWeight(TextStyleType style, int weight)
        {
            if (style == TextStyleType.Normal)
            {
                DefaultFontWeight = weight;
            }
            else
            {
                FontWeightDict[style] = weight;
            }
        }
        /// <summary>
        /// Zero is stored too. BuildCss skips zero values, so storing 0 has the same CSS effect as
        /// having no entry.
        /// </summary>
        public void SetLetterSpacing(TextStyleType style, float spacing)
        {
            FontLetterSpacingDict[style] = spacing;
        }
        /// <summary>
        /// Requests for Normal are ignored, because the base text color comes from TextSkColor. A
        /// null color removes the style's entry, so the style falls back to the text color in
        /// ApplyToColorScheme.
        /// </summary>
        public void SetFontColor(TextStyleType style, SKColor? color)
        {
            if (style != TextStyleType.Normal)
            {
                if (color.HasValue)
                {
                    // SKColor.ToString gives the "#AARRGGBB" text that GetFontColor and BuildCss
                    // slice from index 3.
                    FontColorDict[style] = color.Value.ToString();
                }
                else if (!color.HasValue && FontColorDict.ContainsKey(style))
                {
                    FontColorDict.Remove(style);
                }
            }
        }
        /// <summary>
        /// True is stored; false deletes the key, so the dictionary only holds true entries when it
        /// is filled through this method.
        /// </summary>
        public void SetAllCaps(TextStyleType style, bool allCaps)
        {
            if (allCaps)
            {
                FontIsAllCapsDict[style] = true;
            }
            else if (FontIsAllCapsDict.ContainsKey(style))
            {
                FontIsAllCapsDict.Remove(style);
            }
        }
        /// <summary>
        /// Missing keys and stored false values both read as not all caps.
        /// </summary>
        public bool IsAllCaps(TextStyleType style)
        {
            if (FontIsAllCapsDict.ContainsKey(style))
            {
                return FontIsAllCapsDict[style];
            }
            return false;
        }
        /// <summary>
        /// Stores None too. BuildCss emits no border rule for None, so it acts like having no
        /// entry.
        /// </summary>
        public void SetHeadingLinesType(TextStyleType style, HeadingLinesType linesType)
        {
            HeadingLinesTypeDict[style] = linesType;
        }

        /// <summary>
        /// Resets the base colors to the defaults, makes the text black and turns every existing
        /// per-style color black. Styles without a color entry stay without one and therefore
        /// follow the black text color in ApplyToColorScheme.
        /// </summary>
        internal void MakeMonochrome()
        {
            ResetColors();
            SKColor black = new SKColor(0, 0, 0, byte.MaxValue);
            TextSkColor = black;
            // The keys are copied into a list first, so the loop does not enumerate the dictionary
            // it writes to.
            foreach (TextStyleType style in new List<TextStyleType>(FontColorDict.Keys))
            {
                FontColorDict[style] = black.ToString();
            }
        }

        /// <summary>
        /// Builds a color string from three hex channel texts and an alpha value. The channels are
        /// parsed to decimal integers, so "ff", "80", "00" become 255, 128 and 0. int.Parse throws
        /// FormatException on text that is not hex, unlike ParseHexByte. The alpha is formatted
        /// with the invariant culture, so its decimal separator does not depend on the machine's
        /// locale.
        /// </summary>
        public static string ToRgba(string redHex, string greenHex, string blueHex, double alpha)
        {
            int red = int.Parse(redHex, NumberStyles.HexNumber);
            int green = int.Parse(greenHex, NumberStyles.HexNumber);
            int blue = int.Parse(blueHex, NumberStyles.HexNumber);
            return DecodeText("ÐÎÒÖ\u0096", "bó1\u001B}ÊÂ?Æ¸O") + $"{red}" + DecodeText("¤", "èê1\u0083Y@ïäÄ") + $"{green}" + DecodeText("E", "*Ó\u009DÍ°W\u009C") + $"{blue}" + DecodeText("ú", "") + alpha.ToString(DecodeText(">;,", ""), CultureInfo.InvariantCulture) + DecodeText("\u0005", "\u0007hØã¸âz\u0083");
        }
        /// <summary>
        /// Replaces one fixed substring with another and then Base64-encodes the UTF-8 bytes of the
        /// result. A null text throws NullReferenceException at the Replace call.
        /// </summary>
        public static string ToBase64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text.Replace(DecodeText("\u009B", "?\u0014°\u008Dç\u000B¨_ zE"), DecodeText("\u0085", ""))));
        }
        /// <summary>
        /// Returns the stylesheet text. Through fontQuery it also returns FontQueryPrefix followed
        /// by the joined set of font entries. cssScope is concatenated into the base sheet and
        /// placed ahead of every per-style selector. useAlternateMode only chooses between two
        /// fixed values for modeValue. A non-null extraSelector adds one rule that gives that
        /// selector the background color.
        /// </summary>
        public string BuildCss(string cssScope, out string fontQuery, bool useAlternateMode = false, string extraSelector = null)
        {
            // The first six characters of the background hex string, behind a fixed prefix; reused
            // in the base sheet and in the extraSelector rule.
            string backgroundHex = DecodeText("Î", "7ð\u0008½") + BackgroundColor.Substring(0, 6);
            string textHex = DecodeText("\u009C", "") + TextColor.Substring(0, 6);
            // A set, so identical font entries appear once in fontQuery; for example, two styles
            // given the same family add only one entry.
            HashSet<string> fontFamilies = new HashSet<string>();
            string textFont = null;
            // The code font comes from the catalog defaults, with one character swapped
            // throughout. The same value is used in the query and later in the base sheet.
            string codeFont = Ixlerio.Fonts.FontCatalog.Defaults.CodeFontFamily.Replace(DecodeText("³", ""), DecodeText("\u008D", "oï)\u001EÁ»Ð"));
            string secondaryFont = DecodeText("\u009C\u0097nh}e}@O", "L©C¸Ù¬¤çû)°Ò)Ü");
            fontFamilies.Add(codeFont + DecodeText("N", "") + FontWeights.Normal);
            // Uses the chosen default family when one is set. The constructor's null entry, or an
            // empty array, sends it to the catalog's text font instead.
            if (DefaultFontFamilies.Length != 0 && DefaultFontFamilies[0] != null)
            {
                textFont = DefaultFontFamilies[0];
            }
            else
            {
                textFont = Ixlerio.Fonts.FontCatalog.Defaults.TextFontFamily.Replace(DecodeText("þ", ""), DecodeText("\u00A0", "qºpî.G"));
            }

            fontFamilies.Add(textFont + DecodeText("_", "\u0005·.z÷ÉV2s\u0012") + FontWeights.Normal + DecodeText("\u009Aßè¢þ»\u0089", "´)bvp°ö\u0093"));

            string linkHex, shade40, shade30, shade20, shade10, shade05, shade15, shade20Alt;

            double[] headingScales;

            string modeValue, css;

            // Each per-style family has its spaces replaced by '+' only for the query. The
            // per-style CSS rules further down use the family name unchanged.
            foreach (TextStyleType style in FontFamiliesDict.Keys)
            {
                var family = GetFontFamily(style).Replace(' ', '+');
                family += DecodeText("/", "ýVðÏ5º»zÙ\u0096") + FontWeights.Normal + DecodeText("1F\u0007[\u0015\".", "o÷\u0008\u00ADÁÂóÊÞ¨");
                fontFamilies.Add(family);
            }

            linkHex = DecodeText("È", "È¹îzÑr") + LinkColor.Substring(0, 6);
            // Seven translucent versions of the text color, at alpha 0.4, 0.3, 0.2, 0.1, 0.05,
            // 0.15 and again 0.2. Each is built by ToRgba from TextColor's three hex pairs.
            shade40 = ToRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.4);
            shade30 = ToRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.3);
            shade20 = ToRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.2);
            shade10 = ToRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.1);
            shade05 = ToRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.05);
            shade15 = ToRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.15);
            shade20Alt = ToRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.2);

            // Joined after all family entries are collected, so per-style families are included.
            // The order of the entries is the set's enumeration order.
            fontQuery = FontQueryPrefix + string.Join(DecodeText("J", "w¯MÁÕØþ\u008F/Ce"), fontFamilies);
            // Seven slots, so levels can index directly as 1 to 6. Slot 0 stays 0 and is never
            // read.
            headingScales = new double[7];

            // With the default factor of 0.5, the levels come out as 2.5, 2.0, 1.5, 1.0, 1.0 and
            // 1.0. A factor of 0.2 gives roughly 1.6, 1.4 and 1.2 for the first three, since the
            // sum is computed in float.
            for (int level = 1; level <= 6; level++)
            {
                headingScales[level] = 1.0;
                if (level < 4)
                {
                    headingScales[level] = (4 - level) * HeadingScaleFactor + 1f;
                }
            }

            // The flag only chooses which of two fixed strings is spliced into the base sheet at
            // its two modeValue positions.
            modeValue = useAlternateMode ? DecodeText("J", "") : DecodeText("c+\u0005\n", "/©¹¿è\u009B«QÇ8Ø\u008Aí");

            // Base sheet: fixed text interleaved with the scope and the computed values (shades,
            // link color, heading scales, background and text hex, code font and secondary font)
            // in a fixed order. All per-style rules are appended after it, so they come later in
            // the sheet than the base rules.
            css = DecodeText("þð", "")
                + cssScope
                + DecodeText("Å\u0097þð\")`vzAE]]{hzsfiaRYìîàð±ËÏØß×²÷ô", "F\u0001¢û\u001Dç_E2")
                + $"{1.2}"
                + DecodeText("", "(\u0018\\XàÀ\u0007")
                + cssScope
                + DecodeText("", "\u0098Ê\u001E3[õ")
                + cssScope
                + DecodeText("ÊÍÓqhvpK]\u001DD]7#?6\u0003\t\u001D[\töêñò\u0080Ü£¿\u009Cã¨¾\u00A0ò\u0095\u0085\u0095\u009Fl}+8vH^QObypg~T^\u0003\u0002¡¹½æå\u0084ßÀØ®´¾´®\u0086\u0084\u0085Ã\r\r.5~LXU]M|m'4\u000E\0\u0014WHõô³îÓÉÁÅÍ¥¹··\u0094Üãÿ\u0081\t\u0001", "Ó_Æö\u0099õ")
                + cssScope
                + DecodeText("d_A\u0004\u001Fããæâ°×ÈÀÖ¬«¬´®Î\u009E\u0099\u008Dme.n\u0011)\n\u0011ZP>`'3\u0003\r\u001F\0D¥åýéÄÜ\u008F\u0086\u009Dôëãë\u0090\u009FÎÄÎts2", "#FP¤/\u008FòA{\u000B")
                + shade05
                + DecodeText("ÜãÿÜ$i}kDB\\\u000F\u001C0%=1;F[\u0004\u0003¢ýâöðÖÜÒÈ¤¦»íÐîËÒ\u009Bnzkso\tYS])2=o|RX\u0001\0D\u008B\u0087é\u0096¨", "\u0017Þõû\u0010Ú=Ws§:«")
                + cssScope
                + DecodeText("", "")
                + shade15
                + DecodeText("'. L55", "  \u0004×\u000Bz")
                + cssScope
                + DecodeText("", "")
                + cssScope
                + DecodeText("`[E\u0018\u0013\u001Fïâæ´ÓÄÜÚÐ¯¨°ªò\u0092\u009F\u0095\u0098h'aqzEHO6Hip37\u0016\u001C\u001F\u001Bø²¯øòÊÎ\u0089´ÊºÃß", "")
                + cssScope
                + DecodeText("", "")
                + shade05
                + DecodeText("\u001F&8\u0019`%!'8\u0006\u0018\\\u000C\u0010ö·´ªÒÑ\u0090ÄÑ©¥·ú", "ü\u00ADR'\u0095,«6\u0002õ[")
                + shade05
                + DecodeText("%(&N7KEE", "0³nËâ")
                + cssScope
                + DecodeText("5uNM\u0011C2Lmt6\u0003\u001B\u0017\u001E\u0010¨øüê\u009B\u0088\u009F\u0098\u008Fñ¹·´ÛêäÕÜijj4WNJATyjhhz]`~\u0006\u008F\u0083", "C°¡\u007F\u0004I`")
                + cssScope
                + DecodeText("", "")
                + cssScope
                + DecodeText("«ûôÇüÝÇßé÷öü¨\u008F\u0089\u0080\u0093>;!h8{\rO6Hip:?\u001DA\u0004\u0013åüç¬½ÇÊÞÚè÷àäìÉÓÁÝ)<\u0003\u001Fa. ", "`®\u0087ô,õ6\u008F")
                + cssScope
                + DecodeText("", "E\u0083ÎÛ|ÊA")
                + cssScope
                + DecodeText("", "\u001DêÀ\u0019ébp")
                + cssScope
                + DecodeText("\r]V%\u0012#%=OQT^öáëâõ\u0099\u0099\u0087Éç\u009Aî®ÑéÊÑ\u0095a\u007F#buG^Y\u0002\u001F%,88JY^EK¯µ£¿\u0088\u0093¢¼ÀÉÁ", "¢£Ò\u0014D\u001D:")
                + cssScope
                + DecodeText("\0NCRg082rbAI\u0003\u0012æýøª\u00AD\u0095Ü\u0094çá³ÂÜýÄ\u0086\u0093\u0081,\u007FfriL\u0011\u0012Z!+-}lMYARF¶¨½\u00A0¯£Íº´", "")
                + cssScope
                + DecodeText("", "ó-ìÕÄ\u0005Ì")
                + cssScope
                + DecodeText("", "6Lü|Ú")
                + cssScope
                + DecodeText("l:7\u00063\u001C\u0004\u001E®¶µ½×ÎÊÁÔþþä¨ø»Í\u008Fö\t*1u~^\0CR&=8m~\u0006\r\u001F\u0019©¸¡¢¨\u008E\u0092\u0082\u009CéüÃß¡îà", "\u0012â\u0087ÏIñ")
                + cssScope
                + DecodeText("é¹º¹¾\u009F\u0081\u0099(473iLHGR|}\u007F&z9K\tt\u008A§®øýÛ\u0087ÆÑÛ²¥îû\u0081\u0088\u009C\u0094Ö6#!+\u0008\u0010\0\u0012\u0017~AY'lb", "")
                + cssScope
                + DecodeText("", "öâ\u001Cì6õ£^ª_")
                + cssScope
                + DecodeText("\u0003C\\_d5?7q_NT\0\u0017áøû§\u0097\u0098ß\u0091àä°ßÓÀÇ\u0083\u0094\u0084)|{}TO\u0014\u0015_\"&2poH[DQ»¹µ¾¥¨¦Î·Ë", "\u001C÷\u001BóÅ\u0002á")
                + cssScope
                + DecodeText("\u001E,!4\u0001\u0012\u001A\u000C\\@£¯åðÄÓÆ\u0088\u008Aöºö\u0085ÿ\u009DàþÛ#gp`2QDPO*sp4?\t\u000F[J¯¾º¼¤\u0094\u008E\u009B\u0082ÍÍ³ØÖ", "º>\u0007>#ë")
                + cssScope
                + DecodeText("ªøõøýÞÆØèô÷ó©\u008C\u0088\u0087\u0092?> g9x\u000CH7Kho;<\u001CF\u0005\u0010äóæ¯¼ÀËÝÛ\u0097öããëÈÐÀÒ×=\0\u001Ef/#", "&Úæ¢wy\u0001Ãqð4´Ç<")
                + cssScope
                + DecodeText("", "¢øálDî")
                + cssScope
                + DecodeText("", "Ï{¬u£p@eã\u001Cu\u00AD¶\u008B")
                + cssScope
                + DecodeText("", "MÖxZé¹ô")
                + cssScope
                + DecodeText("¬ú÷ÆóÜÄÞîöõý\u0097\u008E\u008A\u0081\u009492\"i\u0007z\u000EN1Ijq5>\u001E@\u0003\u0012æýø\u00AD¾ÆÍßÙéøáïíÎÒÂÜ(3\u0002\u001C`)!", "¿\u00AD{£Ú*\u0018>lZC")
                + cssScope
                + DecodeText("", "")
                + cssScope
                + DecodeText("", "")
                + cssScope
                + DecodeText("e%>=:\u001B\u001D\u0015W¹¬¶íÅßÚ\u0098Ô¦£¶°«ÛÜÅËs-L8d+'\u0014\u001B*,906\u0011VSK¯¹êû¦©¡\u0092\u0099\u00AD¦¼²µ\u008DÇ\u0093\u0097tsax&\u0003\u0007\u0001\u0016\r# oVh\u0014}}", "\u0007Á6F")
                + cssScope
                + DecodeText("", "E\u00ADÌ±~*jAá\u000B¶Â\u0091ª÷¨")
                + cssScope
                + DecodeText("[ñùñù°ÁÃÝßá³ÂÜýÄ\u0089\u0093\u009Ajo}yhJO\u001FP-&)0f\u0016\u0018\u001DP]âìàú\u0098ÀÝÖÙ\u00A0ã\u00A0¬\u0086Ã\u0097\u009B\u0091>yg|\u0019\u0004\u0013EK#k%0\u0004\u0013\u0006H[²º¡½¸\u0086ÅÑÒ¥¡¤êùÔÜÃß%)f~{Rn\\B|o\u007FvmD_BY´·©µêÆØÂÑÐ¨ðóêÌØ××\u0086kazh\u001F\u000EXCJ5v|u\u0016\u001F\u0018X\n·¥ýëÇ\u0088\u009C\u0085\u008Cóå¢®¸ÁÍ\u008C\u0096odb\"gJDZP\u007Fn8#*\u0015V\\Uöÿø¸ê\u0097\u0085ÝË§èÿìåÚÅ\u0089\u0094iie2<[G]\u0002L6,7>_N\0\u0005\u001BöéáìÄ\u008F\u008FÎÐ¨¥¡ã\u0093\u0082\u009C\u009C\u009A9,zmTW\u0014\u001A\u00134=&v,\u0003\u001F\u001D\u001D¬êÿú±\u0082\u008CÀÎ¸¤ªëú\u0082\u0082\u009E\u0095,zzzx\u001END\\.(*1g\0\u0006\u0018\u0008Rôøøþ\u0098ÌÆÒÐª¨·á\u0092\u009C\u009D\u0099\u0096`!\u007FsOMLWM~9=,\u000E\u0003U\u0006\u0008ñåúý²ÊÄÚÞ¨¦¹¹ä\u0097\u0083\u0086\u0094f2cclJGV\u0017,!;3/\u0008\u0002\u001F\u0010ô½¿»©\u0098\u008D\u008F\u0084Øæ¹¦º\u008C\u009A\u0096\u0098\u008Ck03vC]B^Fm|}mXZVOI¨»¾©\u008C\u0097\u0080\u0082\u0085ñóèìóÓÃÃÂ5=)4+\u0008\u001B\u000C\nz~yp`Y\u001C\u0012\u000Eé¨ë«ºé\u0098\u0083\u0097ù÷ÿùåÍßÃÌC4?;%\u0013\u001B\u001D\u000F\u0011t}c{QY^GL©¹½©\u0093\u009F\u008F\u0084\u008AêüâíÌÒÀÆÎ3G*7\u0011\u0016\u0016\u0019\tmyco\u001CSCLK³¥¥¹\u00AD\u0097\u009B\u0093\u0089ïñýçñÓÅÀÉ6(<8$\u0016\u001A\u001E\0nr|a\u0010PDHJNª¿\u00ADµ\u0093\u0098ó\u0084\u0090üþâöÒÙÁÂÏ3,&4\u0019\u0018\u001E\u001A\u000EweaiWGV[M²²½«¬\u0088\u009E\u0084\u008C\u008EûçùéÕØßÉ1'#')f\u001F\u0003\u0014qzcenJXBN\u00A0´¿»¥\u0093\u009B\u009D\u008B\u008EèùæíÂÚÁÙÇ6<8)\u001B\u0007\u0001\u0006rv}}cQYCOS±¹¦Ã\u0087\u0087ÝÁÅ¯¯ìÿ¬\u0092\u009F\u009B\u0090f0st~EF\u000FH6;?<;H\u001B\u001A\u001Eõàµ¤³\u0091\u0099ÂÁûàáëàÌ\u008DÏÄg'zg}MYWWM+ps6\u0003\u001D\u0002\u001E\u0006\u00AD½½¨\u0092\u009E\u009B\u0080\u0091ôçâõÑÉÜÆÊ0=>4\u0012\t\u0018\0\u000B{x}ukHXCJº½¹°\u00A0\u0099Ë\u0093Ó¥õè\u009A¼\u009D\u008E\u0080È&63f|PC\u0012]}`\u0003dnM\\IIS´¼º®\u0095\u009Fü\u0086\u0089ëþäïÍÚÚØÉ4;_(\u0012\u0006\u0016\0\u0005hzfwSUVR\\ðþèôú\u009B\u008AÒÒ®¥ê¹±\u008B\u0089È\u0089v{\u007F|{\u001F[[S5-t%)\u0016\u0004\u0019\u001C\u00ADðçñèË\u0090\u0083\u0096\u0086ò½¬àÅÆÎËÑa3(4E\u0017\u000C\u0018M3+mxHSb|]¤éóúËÀÜÚÉ\u00AD®üªº\u0096\u0088\u0095\u008F9*\u007Fw2THD^#=kwSoLS\u0018àëäñïËÞÜÝí·¡¦µ\u0097\u0083\u009E\u0096:'bpzW\nEWO}@^{B\u0019\u0011\u0013\u001Aìâô·ÕÇß\u008C\u009Dõ»ªâííÎÕ\u008CeovpN@\u0003WS7>>5eF\\\u0004\u0003¹\u0084\u009A·¾ÕÍ×Þ¨¦¨û±\u0081\u008D\u0086Ã0&:dxI\u0010?3`g#4.\u0004\u0003\u001FU\u0013ãëà¡\u008F\u0098\u009E\u0082Ì\u00A0¡è×ëÈÏ\u0095\u0088w\u007F|h\u001B\u0008KS[%>>-[jd\u0008q\u0089", "ÆJÈ¡")
                + cssScope
                + DecodeText("§ýåýÍ\u0084Å×Û©í¯ÖèÉÐ\u0095\u009FefsiM\\^S\u0013,!2=\u0004R\u001A\u0004\u0011¬©öøÔÆ\u0094ÜÑ¢\u00AD´÷¬\u0090\u008Aß\u0083nf*mk@\u0015\u0018\u00071?7w)\u000C\u0008\u0007\u0012¼¯¾¦\u00AD\u0081\u008C\u0092Ñ¥®©½¨ÞÍÀÈ0\")5jJOFzP>pskBYPCN¥¸£½\u0081ÞÊÄÎ\u00AD¤¼äÇÖÀÄÛ$s\u007FuNT\u0013\u0012T7>!bpI\u001A\u0003\u000C¬þ£¹ñ×Ë\u009C\u0088ñøÿù®\u0092\u008CÕÙyecxn\u001ES^P.,sr4\u0017\u001E\u0001BP©úãì\u008CÞ\u0083\u0099Ñ·«üëØÑÖÙ\u0085ie}q\u0006\u0008W[Q~8\"8\u0003\u0002SR\u000CñïâýíÐÈ\u0093\u009Bº¤¼¹\u00ADß\u009F\u0096\u0088ko-0vQXC\0ng8!*J\u0018\u0017\u000Béá\u00A0öóÎ\u0085\u0096\u0098Ì²´¸¾ßÎ\u0096\u009E\u0092j fnNL\nRH \"<>\u0005S\u000C\u001A\u0014ô¦àìÌÂ\u0094ÐÊ¦¤¾¼»Ý\u009E\u0080\u0089lat5sOCQX#9j%1\u0010\u0002\u0017AòüýùöÁ\u0086ÞÐ®¢¤ºµ\u008DÐ\u0083\u0097uij.oWX^SZk =/\u0007\u001B\u001C\u001E\u0013ìø©«\u008F\u009D\u0094\u0091\u0083ø¬ò\u00AD\u0092\u0086\u0080\u0086\u009Aky\u007F$\u0007JOAN*2yhqQTFB»½¼§²\u0095\u0080\u0083\u0094öñýïäÐÇÇ×619!%\u0008\u001F\u001C\u000FxvvbuDTM\u0008\u001Eòå´ÿ\u009F\u008Eý\u0084\u008FëõãëÍÑÁÃÏ1O +\u000F\u0011\u001F\u0007\u0011se`iWG]ER³¸½\u00AD±\u0095\u009F\u0083\u009BðþþàîÑÀÆÔ1;'[&\u000B\u001D\u0002\u0002m}aeoS(GW¸·¿¹©\u008D\u0099\u0083\u008F\u009FõãíéÓÅÇÙÌ6:4(\u000C\u0010\u0002\u0006\u0012|bfhU$\\XD¶º¾«\u0099\u0089\u009F\u0084ÿðäèêîÊÞÅÕ78'8*\u0008\u0015\u0004\nnzcymU[SB¯¹¾®±\u0097\u0098\u009C\u008Aðð\u0082çëÍÝÁÌ,4=;/\u0013\u001Dr\u000B\u000Fh}fwQZ^DN²¬\u00A0«\u008F\u0091\u009F\u0087\u0091÷úüíÒÑÎÆÍ*2\"(\u000C\u0015\u0017\u001B\rr\u0006biq_]EW»§¥¥ªÿ\u008B\u0093Éµ±£³àÃ\u008D\u009B\u0095m2aysA\u0010AM2(%0f\u0001\u0006\u0010\u001B\u0014½þàéÍÂÕ\u009AÉ¬¨§²ÛÚÁÃÏut(=\u000E\u0016\u0013\u0019Zzw}*\u0016\0PWU¸\u0087\u009B¸¿ÄÌ×Ð¥»¿¢°\u0081Á\u0081\u009Frlqc$\u0005B\\\u00173-?3<\u0010PRt\u008A§®÷ýÀÁÖÊÐ³£°ö\u0092\u0086\u0083\u009E\u008Aobz!\u0002EUQJe8<*ZeeV]ôêöýÉÉÉ\u0098È¬ºëøî\u0096\u0095Ïö\t*1h~BI]U%d28*\u0011\u0003\u001E@¡¹ÿî¦©¡\u0092\u0099°¦ª±µ\u008D\u008DÜ\u0094eaz/-\r\u001FC]R}@^{B\u0004\u0011\u0005\u0019ìâ¾öÄÎÛ\u008C\u0090õåç«\u0085\u008AÕøö$+qlRTAG\u0006c.4>>\u0013\u0001\0@\u008F\u0083í\u009A\u0094\u008BÈÒÈªè", "\u009A5ß×îÛÝØ´")
                + cssScope
                + DecodeText("\u009C°º°¶ñ\u0082\u0082\u009A\u009E#q\u001C\u0012?\u0006OUX).\"8+\u000B\u0008^\u0013ìéèó§ÑÙÞ\u0091â£¯¡½Ù\u0083\u009C\u0099gb!fjD\u0001IUS}8 =ZEL\u0004\u0008â¬äóÅÜÇ\u008B\u009AõûâüÇÇ\u0086\u0090\u0095ccf$\u0007\u0016\u001E\u0005\u0019dj'1:\u0011/\u001B\u0003¿®\u00A0·®\u0085\u0098\u0083\u009Aõøèö«\u0081\u0099\u0081\u0090nf21,\n\u001A\u0015\u00198*\";/^M\u0019\u000C\u000Bö·»´ÕÞÇ\u0099Éöâ¼¨\u0086ÇÝÆÍ5#`lF\u000F\u000FNP(%!c\u0018\u000B\u0007\u001B\u0017¾\u00ADùìëÖ\u0097\u009B\u0094µ¾§ù©ÖÂ\u009C\u0088e&!.'\u001C\u0003KV(&$q}\u001C\u0006\u001ECó÷ïöù\u009E\u008DÁÊÚµ¨¦\u00AD\u0087ÎÐ\u008F\u0093jcg!QLB^Xxk;.\u0015\u0018UYRóüå·ÓÂÜÜÚí©¾µðÁÍ\u0087\u008Fzft%8@DXWo;%;;_\t\u0005\u001Fïçëò¦ÇÇÛÉíµ»¹¹Ù\u008F\u0087\u009Dnhjq'P^CWT#`82\u000C\u000C\u0013\u0016\u000E¿þüïÏÌ\u0094ÅÉ¶¤¹¼Í\u008B\u0087\u009B\u0099nd{w\u001AUA@R'q\",-\t\u0006\u0011VïàäòìÉÅÞÓµòþøèßÌÌÅf({d|JXTV2*sr1\u0002\u001E\u0003\u0011\u0007®½º¬\u009B\u009B\u0089\u008E\u008AéüÿêÍØÁÁÄ75*.\r\u001D\u0001\u0001\u0004r|juTIXMM»½¸¿¡\u009AÝÕÏªé´êù¨ßÂÔ;9!;'\u000B\u0019\u0001\u000E\u0002{~xdTZ^N®µ¾¢¼\u0090\u009A\u009F\u0088\u008DêøúèÐÞÐÅÉ(:$/\u000E\u001C\u001E\u0004\u000Cr\0ktPYWZHª¸\u00A0®ã\u0092\u0080\u008D\u008CòæäöìÔÚÔÈ-3#)3\u0011\u0003\u0006\u000BuicygW]_C¯½½¢Ñ\u0097\u0085\u008B\u008BñëüìòÒÛ²Ë.><$0\u0010\u001B\u001F\u000C\rpmauZYA[M¶¢\u00A0ª\u0096\u0088\u0097\u0098\u008CõóþêÓÉÝÅËH9%7\u0017\u0017\u001A\u0019\u000Fpdbhh%^DU²»¼¤\u00AD\u008B\u009F\u0083\u008DáûþøäÔÚÞÊ0&;$+\u0004\u0018\u0003\u0017yw\u007FynZD@I3µ¼º¢\u0092\u0098\u009C\u008E\u0090ðþç\u0080ÆÈ\u009C\u0082\u0084ii.=GACZ\u0007*$<<[\u0014\u001A\u0007\u0013èï«ï÷ÏÙÑ\u0080±½¢¸µ\u0080Á\u0084\u0093f}x-,\u000B\u0019\u0001J9shycXD\u0015G¼à®áîÂÄÂÞÐ´\u00A0éü\u008F\u0088\u0084\u0085\u0097~%%5\u0010\u001A\u0006\u0003\u0008i|\u007FjMYADN²¿¤µ\u008D\u0095\u0080\u0083\u0089ôòãôòÒÃÁÌ22%18\u0018\u0011S\u001B+-mp\u0012\u0004\u0015\u0016\u0008°¯±ªíÅßÚ\u0099¤úé\u0098íÑÄÇÀ1+<$2\u0016\u001D\u0007t\u000EqcflWEBBP±½¤Ö\u0093\u009B\u0081\u008F\u008BüçãíÎÔÜÍÛ$xf`LB\u0013\u0012Z*&=b1\t\u0003\u0011@ñýâøõÀ\u0096ÄÒ¨¼ªí®\u0090\u0099\u009D\u0092d%x\u007FyPC\u0008\u000Bn~z%$XM^FC©êª§\u008DÎ\u008E\u008B\u0091¶º´äÃÁÔû÷%,q{BCHDR1%6t\u0012\u0002\u001E\u0010\u001D÷°±öð\u008BßÑË§¨¤ìþèæÓÚ`hs|yWCFT%e?9.\r\u001F\u001B\u0016î½®ùùÅÞ\u0091ÌÐ¶öÙÑÂÉ\u0080\u0096\u009Abdz|\u000F]_G\u0004e}#\"ZeeV]ôêöýÉÉÉ\u0098Þ¬¾¥·²ÜÍÅ\u008B{1\u001C\u0012?\u0006]U_& >0s\t\t\u0015\u000E»¹¡£ïÁÆ\u0089´Êçî¸½\u0091\u008D\u0098\u0096-kksh\u0019\u0007\0\u0016\n4(9`ocPW\u001DðþàõÓ\u0092\u008FÒØ¢ª§µ\u0094Üãÿ\u0081\t\u0001<}AUE\u0015", "úW°¹")
                + cssScope
                + DecodeText("é£§¿\u008BÂ\u0087\u0095ff0l\u0013/\u000C\u0013X +$1/\u000B\u001E\u001C\u001D\u00ADîãôûÆ\u0090ÄÊÓîï°º\u0096\u0088Ê\u009E\u0093gjq4Q_W\u001CF( h/\u0015\u000EWZA÷ýõ¹×ÎÊÁÔþíàèïÃÊÔ\u0093fcvpk\u001B\n\u0005\u000Brlww(\u000C\t\u00048îð²±\u00AD\u0084\u009B\u0092\u008DðçúåûÃ\u009C\u0094\u008Asna{!\u0004\u001B\u001F\t\u0018f597\u000C\u001AMP\u0016ñøã\u00A0\u008E\u0087ØÁÊê¼á÷\u008F\u0095\u0089ÚÎ4;\"6SQI\u0012\u001C;'=6,\\\u0015\u0018\u0012ìâ\u00AD°öÑØÃ\u0080îç¸¡ªÊ\u009CÁ×nzh9,\u001D\u0012\u000B\u00168+';7DJ\t\u0015\u0013¼þäúÁÌ\u008D\u0090Î·©\u00A0¿\u0093\u009E\u008AÑÝ}a\u007FtR\u0012\\SO--o~\u0008\u0013\u001A\u0005F¬¥æïè\u0088ÞÑÉ«¯þ´±\u0088ÃÔÚq}i{{\u0018\u000BUS-$b$(\u0008\u000EH\u001CöâàúøÇ\u0091ÒÔÖ¶à¦®\u008E\u008CÊ\u0092\u0088cc{\u007FF\u0012CCL*'6w\r\u0001\u0001\u0013\u001Eåû¨ëÏÒÀÑ\u0087°¾£·´\u0083À\u0098\u0092mo{wvH\u0017FT7'4l-\u0011\u001E\u001C\u0011ä¥âÿéÁÙÞÐ\u00AD®ºïíÍßÊß>;i5hQK_KY)?9fE\u0004\u0011\u0003\u000Cìô»ª\u008F\u009F\u0096\u0084\u0084ýÿþéÌ×ÂÅÒ32  \u0019\u0013\u0002\0\u0012tsgogJYZMº¸¨\u00A0·\u0082\u0092\u008FÊ\u00A0¼§ö¹ÙÌ¿Ê0&6&,\u0008\u0012\u001C\u000Crs\rfmMSAIS±£¦«\u0095\u0089\u0083\u0087\u0090õþÿïÏÛÝÁÝ7;=-\u0011\u001C\u0003\u0003\u0013wye\u0015XI_DD¯¿¿«\u00AD\u0091î\u0081\u0095úùáûëËßÁÍ\":>.,\u0014\0\u0004\u0014sxxvnJR@H¬¾\u00A0\u00A0®\u0097æ\u0082\u0096\u0086ôüøéÛÇÁÆ½5#-)\u0013\u0005\u0003\u0006\u0010q~ezTFWFL¨¸¡·\u0093\u0097\u0099\u0095\u0084íûààóÕÞÚÈ3=]*(\u0008\u001A\u0004\u000FnzcymU[0I±¦¿¤±\u0097\u0098\u009C\u008AððîæíÍÓÁÉ,4?;(\u0011\u001C\u0011\u000B\u000EhtdjN[IYO´À\u00A0«\u008F\u0091\u009F\u0087\u0091ýåçëÔ½ÉÕ\u008Fpr~|\u001D\0H\\P/p?71\u0003V\u0007\u000Fðæûò¤ÒÄÚÎ¤ó¼¢¯\u008B\u0080\u0097Ôvakbu\u001E\u0019\u001C\u000Cr76n{LTMW\u0018¸±»èÔÎ\u008E\u0095\u0097þÁÙúÁ\u008A\u008E\u0095\u0096b~|oOL\u0002DX4.3-ZG\0\u001AQñïáýþÒ\u0096\u0094¶Èéðµ¿\u0086\u0087\u0094\u0088m|~s3UC@S5! 8gD\u0007\u0017\u001Fô§úúì\u0098§»\u0098\u009F¶¬°¿\u008B\u0087\u0097Ú\u008Ai}.;\u0013YH\u000C3Ols*\0\u000C\u000B\u001F\u0013ã¦ðöÔÓÁØ\u0086ãû¡\u00A0äëçÔÛsku|vHJ\u0019W'/$moKY\u0001\u001Fì³\u0082\u009C½\u0084ÆÓË§®\u00A0ø°\u0086\u008C\u0085Â-6  nFG\n55fm7.\u0010\u001A\u001F\u0005D¥èöüÀÝÃÂ\u0086ÉÁ¯Ôê", "\u0014Ð\u000EÖ÷W\t-qD°")
                + cssScope
                + DecodeText("Õ\u008Ftj|7TFL\u0015GN@qx/\u0007\t\u0010\u0012ìî½ûûÃØ\u0089\u009Aóºª»æéá\u008Fô\u000B", "")
                + cssScope
                + DecodeText("", "")
                + linkHex
                + DecodeText("¢\u00AD\u00ADÓ¸¶", "")
                + cssScope
                + DecodeText("y\u0010G\u0015xv£ªüùíÁÄÚ\u0096\u00A0¥¿´µÈ\u009F\u0087\u009Bp}*7", ".DO\u0097ð")
                + modeValue
                + DecodeText("Õøö$+\u007FxR@G[\u0011!&>;4K\u0008\u001A\u001F¸©", "")
                + modeValue
                + DecodeText("\0OC-ZT", ")ßìEWq3Ö\u008CÄ")
                + cssScope
                + DecodeText("m$a\u0004\0\u0002\u0004\n¨ïûóÍÌ\u0083\u0096Õõñ´°\u0092\u0094\u009AØ\u009Flb~}\u000C\u0007F\u0007\u0006%##++K\u000E\u001C\u0012îí¼·ö\u0096\u0096ÕÓ³»»û¾\u008C\u0082\u009E\u009D-(g\"'BB@J4j-=5\u000F\u000E]X\u0017³·òòÐÚÄ\u009AÝ\u00AD¥¿¾ÍÈ\u0087ÀÇceaiU\u0005L^T(/r\"mmNU\u0011âøöññ\u008BÏØÔ¡¢ý¤ª\u0084\u009E\u0087À\"9+\u001A\u0014X!9", "")
                + cssScope
                + DecodeText("y\u0010]\u0002\u0014\u000F÷§òðöÊÉ\u0098\u009Bªøê»¿\u0096\u0098Þ\u0099j`|s2\u0005D\u0001\0-)<\"p\u0007\u0003\u001B\u0015ä«®ý¯\u0099ÆÐËËë®¼²\u008E\u008DÜ×\u009627xzQ]\u001DTV, 7vA\0ZL\u0011åøæ´ÃÏÇÙØïê¹îå\u008A\u008C\u0087\u008F.iyqsB\rO6Hip:?\u0017\u000B\u001A\u0014¬êãùþÏ\u0086××¤ýîåçîà\u008Cõ\n", "S±|×ú³\u001B<G")
                + cssScope
                + DecodeText("Ð\u0095\u0092in\u007FjWFDR\u001E>AYzA\u0005\u000E\u0004\u001Aíå¿õÅÁÚ\u008F\u009Cñ¸´µäëçÔÛaec|zT\0WT.&\"m~", "")
                + shade20Alt
                + DecodeText("#\u0012,\r\u0014Y-;42,H\0\u0016\u001Cõ¥øÿùÐÃ\u0088\u0099ö·¶îÑéÊÑ\u0088acj|rD\u0010\u0011\u0008\u0011uza)\u0007\u0004Kzt¥¬ãûÅÌÆØÚé§·¿\u0094ÝÎÄÒ6>`|M\u001C#?\u001Cc=8<+\u000EWTB²¬«\u009A\u0094Ø¡¹", "¶\u008DYz ")
                + cssScope
                + DecodeText("£åý¸ä«§\u0094\u009B²¨´³·\u008B\u008BÞ\u0096god->\u0017^VWzEEv}\u0008\u0002\u0001\r\u00ADôúìðÆ\u0090\u0091ÜÚ¥¤¹º\u008EÒýý\u0083\u000B\u0007", "vç^Æ\u0012\u001DÄ")
                + cssScope
                + DecodeText("", "")
                + cssScope
                + DecodeText("", "")
                + cssScope
                + DecodeText("l\u0008.\u0018\u0018\nKZçã÷úËÅÁÍ\u009B\u009EêªÕÕÆÍ\u0096\u0094qntj2TLPR7:jwnK^F\u0008äå´\u009B\u0097\u0084\u008BÅÐ¤³¦ïüÓÄÉ\u008Aej5\u0018\u0016\u0003\nY]V!% aBY^O\u000Càá¨\u0097«\u0088\u008FÛÜ¶¬»·Í\u0085\u0081\u0081\u0088kf(9\u0010\t\u001CGY.q\\R\"kgyq", "\u0002§u-\u0098-`")
                + cssScope
                + DecodeText("", "RñJ]NåÅ\u0011zª\u009B")
                + $"{headingScales[1]}"
                + DecodeText("^VWzEEv}\t\n\0\u001Eéé£÷ðÌÉÚ\u0095Ì²¬¦¯ØÉÁ\u0085\u009Bk6\u0019\u0011\u0002\t]VL\"%=w\u0003\u0004\0\u0015\u0016©îüý\u009A\u0087\u009FÇÙ®ñÜÒÿÆ\u008B\u009B\u0095w'f}vAE@\u0001b~`gehfSZççáâ°×ßËÕ¥ýî»³\u0091\u0087\u0090\u0094;\n\u0004h\u0011)", "")
                + cssScope
                + DecodeText("ú\u0089ÚÏ\u008Dð\u000F,3|NF[\u001BN-17c@", "z¨rE\u00AD\u001C\u001Bo6\u00818")
                + $"{headingScales[2]}"
                + DecodeText("l@A\u00087Kho;<\u0016\u000C\u001B\u0017\u00ADåâúÿÈ\u0087ÂÌÞ´¹îûÓ\u009B\u0095\u009AÅ\u000B\u00074;OHBPW+a16\u000E\u000B\u0004[\u0018êï¨¹\u0091ÕËØ\u0087ÎÀñø¹\u0089\u0083\u0080Ötox\u007FwR\u0017\u0014\u000CrykZTEL\u0015\u0015ïü¢åéÝÇ×\u0083à©¡§±\u0082\u0086Êõ\nz\u0003\u001F", "=ô@«÷ch\u0018ób1")
                + cssScope
                + DecodeText("", "-ä\u0003a7\n")
                + $"{headingScales[3]}"
                + DecodeText("\rãà¯\u0096¨\u0089\u0090Úß·«º´Ì\u008A\u0083\u0099\u009En!`n@Z[\u000C\u001Du974[jdU\\îëãÿöÈ\u0080Ö×\u00ADª»ú»\u008B\u0088ÉÚ3{uz%(&\u0013\u001A''!\"p\u0013\u000E\u001B\u001Eèó´µ«\u0093\u009A\u008Aµµæí²´\u008C\u009DÝ\u0084\u008A\u007Faq!\u0002G_ES$ hWk\u0015b|", "ÃÔË\u001BÓÆ\u0085×ôâ#¸J")
                + cssScope
                + DecodeText("", "T{u¹heñ")
                + $"{headingScales[4]}"
                + DecodeText("¯\u0081\u0086Éô\u000B(/{|VL[Wm%\":?\u0008G\u0002\u000C\u001Eôù®»\u0093ÛÕÚ\u0085ÈÆóú\u008C\u0089\u009D\u0091\u0094k!qvNKD\u001BX*/hyQ\u0015\u000B\u0018G\u008E\u0080±¸ùÉÃÀ\u0096µ¬¹°¶\u0091ÖÓÍ29+\u001A\u0014\u0005\u000CUU/<b%)\u001D\u0007\u0017C\u00A0éáçñÂÆ\u008Aµµ»ÀÞ", "¤æèiô°é\u0090Â=")
                + cssScope
                + DecodeText("ì»ïÁ\u0093âüÝ%j|tU\u0005\\_G!qr", "_\u00A0Æ\u0006p\u0005i¬U¡ªÚ\u001C")
                + $"{headingScales[5]}"
                + DecodeText("O!&iTjGN\u0018\u001Dñíøö²ÄÁÛØ©ä££¿\u0097\u0098ÉÚ3{uz%(&\u0013\u001A,)=14\nF\u0010\u0015ïäå¸ùÍÎ\u008B\u0098\u008E´¨¹àïãÐ×\u0098ic`6ULYPV1vsmQXT{w¤«ôöÎÓ\u0083ÆÈº¦´âÿ\u0088\u0082\u0086\u0096bf*\u0015\u0015[ >", "\u009A@[\u0007\u000C")
                + cssScope
                + DecodeText("", "")
                + $"{headingScales[6]}"
                + DecodeText("¹·´ÛêäÕÜij`~II\u0003WP,):u,\u0012\u000C\u0006\u000F¸©¡åûÈ\u0097¾°áè¢·¯\u0083\u0082\u009CÔcd`uv\tN\\]zg\u007F'9\u000EQ|r_¦ëûõÖ\u0084ÇÒ×¢¤§àÁßßÆÆ\u0008\u00063:GGAB\u00107?+5\u0005]N\u001B\u0013ñçðô¤«§É¶ÈÄÚ", "K\tg\u0010º\u009FòØ")
                + cssScope
                + DecodeText("", "")
                + cssScope
                + DecodeText("", "4Y\u0081\u0015íë")
                + backgroundHex
                + DecodeText("", "a~0wÐºø¼")
                + shade30
                + DecodeText("", "")
                + cssScope
                + DecodeText("\u009C·®ýø", "\u0096v´úÚ\u000ES\u001B`M")
                + cssScope
                + DecodeText("", "ta\u008DSßðs[\u00842$¢[åÇ\u0015")
                + shade40
                + DecodeText("ª\u0095\u0095\u0086\u008DÖÔ°\u00ADµ¥ó\u0086\u0083\u009F\u0096cycr$\u0005O\\V-)?%8_fxY\u00A0êçû±ÔÃÕÌ×üíæ©\u0087\u0084Ëúô{\0\u001E", "")
                + cssScope
                + DecodeText("l'2MH", "")
                + cssScope
                + DecodeText("Ûwn=8", "öãp°\u0011i`@\u0010¢º~ýXS")
                + cssScope
                + DecodeText("ºÕÚ\u008FÍ°Îëò©\u0081\u0083\u008A\u009C\u0092c&~|FS\u0014\u0015\u000Cm\u007F#=2]`~[¢ùñóúÌÂÔ\u0097³¡¨¾©ÞËÂ×4zj{&)!\u0012\u0019-. x+\n\u000E\u0005\u0010E¦¿æþÏ\u0092½½ÃÈÆÞÐ", "ñ´3À³\u0010ìÊË")
                + cssScope
                + DecodeText("q;0\u0002\u0008T\0\u008F\u0083°·üÊÞ×ß³òïç\u00AD\u009CË\u0081\u0096mak6", "»~BÔ¯")
                + shade20
                + DecodeText("", "\u0095þÚB1|·o\u009C")
                + shade10
                + DecodeText("iTjGN\u0013\u0013íþ¼þþËÄØÂøé", "¨ë0\u008DiÓ\u000C\u008APK")
                + codeFont
                + DecodeText("A\u008C\u0082¯¶ûËÅÆ\u0094³®´°æÃÚßÀrbc.\u0011)\n\u0011OW/91v\u0011\u0019\u0011\u0014\u001B¿¬ãèÄ\u0085ØÄÜ´ðßÓ\u009Dêäøö", "êí\u007F\"^±§")
                + cssScope
                + DecodeText("", "")
                + secondaryFont
                + DecodeText("D\u008B\u0087´»ÍßÕÅØ©£¤àÁ\u0089\u009A\u0082\u0092>\u0001\u0019:\u0001XNRY-%5c@IY@\u000Eæçª\u0095\u0095\u0086\u008DÒÔ¬½ý¤·\u009F\u0089ÉÚ2'(e{H\u0017>0ah8>4\u0010\u000E_\nðæíð¦\u0083ÚÃÝ\u0084ËÇ©Öè", "ÓèðÑ*\u008F¦:\u000EDòh6þ")
                + cssScope
                + DecodeText("", "¬\u000C\u008CËN\"\u009Fá")
                + cssScope
                + DecodeText("ÓÔaftr3G@\\Y*ru{*\u0001\t\u0019\u0010ôªýöîÌÆÝÚÞ´í¯ÖèÉÐ\u009F\u009Boj|o\u0018\t\u0001\u0003N=w^P\u001Cee", "4ð\u0017·k´")
                + cssScope
                + DecodeText("", "@ô£\u0082åXN±'§\u00188IôI\u000F")
                + cssScope
                + DecodeText("", "\u0091s`\u0096Å]n")
                + shade05
                + DecodeText("Sb|]¤éýëÄÂÜ\u008F\u009C°¥½±»ÆÙ\u0084\u0083#~cyqU]UI''$lSoLS\u0018îúëóï\u0089ÙÓÝ©²½ïüÒÞ\u0081\u0080;\n\u0004h\u0011)", ")p\u0004Ê±íßa\u009A¬î")
                + cssScope
                + DecodeText("", "\u000F\u001Eð\u00ADòñ¾·Ú~\"é\u009AH")
                + shade15
                + DecodeText("öÙÑ\u009Fäú", "\u008BÝxëZ×ânªjj\u0010")
                + cssScope
                + DecodeText("úÏ\u008B\u0080\u0092\u0098(n\u007FuBC\u0015\u000C\u00103.02\t\u0013C\u0006\u001FñåýôýÇß\u0099Ù·½¤¸°Å\u0097þð\u000BmydnIMJ\0a& 88_fx\u0004\u008D\u008D", "")
                + cssScope
                + DecodeText("\u00ADäéÇ\u0089ÓØÚ\u00A0ì¨×ëÈÏ\u0092\u0094v|\u007F{X\u0012\u000FTQ+(9bmm\u0013xv\u008E\u0080", "\u001CÍ&}")
                + cssScope
                + DecodeText("", "V}\u00915B~r\u00059r")
                + backgroundHex
                + DecodeText("p_S@G\r\u001A\u0010ìø«¸", "£FèxZDâ\u0090\u008B")
                + textHex
                + DecodeText("\u0082ÍÍ³ØÖ", "xÂO/EY\u0099ÎQ\u0091");

            // Optional extra rule that gives the caller's selector the style's background color.
            if (extraSelector != null)
            {
                css += DecodeText("\u001E\u0010", "$dªß,\u008F\u001Fja{A\u008E<¨")
                    + extraSelector
                    + DecodeText("í¯ÖèÉÐ\u0095\u009FefsiM\\^S\u0013&#?5\u0013RO", "¶mÞÊ>\u0095ó")
                    + backgroundHex
                    + DecodeText("ùÄÚª", "èunõÁÞè\\¡z\u000Ctu");
            }
            // Adds a rule applying the resolved text font under cssScope. textFont comes either
            // from the default family or from the catalog.
            if (textFont != null)
            {
                css += DecodeText("XV", "Ü¹\n´¸£X ")
                    + cssScope
                    + DecodeText("", "È\u0002\rÊôØx\u001B©")
                    + textFont
                    + DecodeText("ÎËúô{\0\u001E", "\u001E´®hÑrì");
            }

            // FONT FAMILIES

            foreach (TextStyleType style in FontFamiliesDict.Keys)
            {
                // One rule per stored family, using the unmodified family name. Styles whose
                // selector is empty are skipped.
                string family = GetFontFamily(style);
                string selector = StyleSelectors.GetCssSelector(style);
                if (selector != "")
                {
                    css += DecodeText("p\u008E", "\u0089\u0017cy$'#±")
                        + cssScope
                        + DecodeText("ë", "")
                        + selector
                        + DecodeText("B\u0012}}^¥êüôÕ\u0085É×Ð\u00AD§«ãÀÀ", "\u0007\u0005ýX$")
                        + family
                        + DecodeText("}Zee\u000Bp\u008E", "Ð2fð\u008FÄ");
                }
            }

            // FONT ITALIC

            foreach (TextStyleType style in FontItalicDict.Keys)
            {
                string selector = StyleSelectors.GetCssSelector(style);
                // A false entry still produces a rule, with an empty font style value.
                string fontStyle = IsItalic(style) ? DecodeText("", "\u00ADPÒ\u001A\\\u0017x,") : "";
                css += DecodeText("DZ", "õ\u0097<\u007Fm7")
                    + cssScope
                    + DecodeText("4", "(à£g\u0008³¯kÙ\u007F\n\u00A0")
                    + selector
                    + DecodeText("\u001B9DZw~", "")
                    + fontStyle
                    + DecodeText("", "");
            }

            // FONT WEIGHT

            foreach (TextStyleType style in FontWeightDict.Keys)
            {
                string selector = StyleSelectors.GetCssSelector(style);
                // Every key in this loop has an entry, so GetFontWeight returns the stored weight
                // and never the fallback.
                int weight = GetFontWeight(style);
                css += DecodeText("ÙÑ", "é!ëÝ`vVv\u0005ñZ\u001A")
                    + cssScope
                    + DecodeText("[", "")
                    + selector
                    + DecodeText("w%hfSZççáâ°ÓÎÛÞ¨³ôõ", "\u0017þDü*wPLX")
                    + $"{weight}"
                    + DecodeText("§®\u00A0Ìµµ", "B3Æ`\u0002éÉò(Áô");
            }

            // JUSTIFICATIONS

            foreach (TextStyleType style in JustificationDict.Keys)
            {
                string selector = StyleSelectors.GetCssSelector(style);
                // Left maps to an empty value, Right to one fixed text, and any other
                // justification to a second fixed text.
                string textAlign = GetJustification(style) == Justification.Left ? "" : GetJustification(style) == Justification.Right ? DecodeText("êÀÔÇ\u0097\u00A0¤¦±³ÞË\u0080\u0090f`{-", "Xdwj®¹+ø*") : DecodeText("ÛÓÅ°æ³µ\u0089\u0080\u0080ÏÜgn|mEU\u0015", "");
                css += DecodeText("\u0085\u0085", "¹'ÐÖÆýp\u009A\u009F")
                    + cssScope
                    + DecodeText("»", "\u008Eô]ºJäåÇ\u0095]")
                    + selector
                    + DecodeText("Úy\u0004\u001A7>", "%È·Ub\\~êÙ?¦1?")
                    + textAlign
                    + DecodeText("¶È´ÝÝ", "zlw]\tíÅõ");
            }

            // HEADING TEXT COLORS

            foreach (TextStyleType style in FontColorDict.Keys)
            {
                string selector = StyleSelectors.GetCssSelector(style);
                // Skips the '#' and alpha digits and keeps the six color digits, so "#ff336699"
                // becomes "336699".
                string colorHex = FontColorDict[style].Substring(3, 6);
                css += DecodeText("Óï", "\u0007²ÊZ\u008B")
                    + cssScope
                    + DecodeText("Ú", "e\u009AÊ0ÄSt,º\u0084")
                    + selector
                    + DecodeText("Þ}\0\u001E;\u0002J_[Q7vsy", "¾\u0081;\u0083Ð`³é")
                    + colorHex
                    + DecodeText("Ç\t\u0001o\u0014*", "£ò©¼y");
            }

            // FONT LETTER SPACING

            foreach (TextStyleType style in FontLetterSpacingDict.Keys)
            {
                string selector = StyleSelectors.GetCssSelector(style);
                float spacing = FontLetterSpacingDict[style];
                // Zero spacing adds no rule.
                if (spacing != 0f)
                {
                    css += DecodeText("ËÇ", "\u009F\u0001³rù")
                        + cssScope
                        + DecodeText("\u0011", "")
                        + selector
                        + DecodeText("", "{h:iÎ#rÊ'6")
                        + $"{spacing}"
                        + DecodeText("N_\u0002MM3XV", "");
                }
            }

            // FONT ALL CAPS

            foreach (TextStyleType style in FontIsAllCapsDict.Keys)
            {
                string selector = StyleSelectors.GetCssSelector(style);
                // Only true entries add the rule; a false entry loaded from JSON is ignored.
                if (FontIsAllCapsDict[style])
                {
                    css += DecodeText("\u0080\u009E", "PÁ~ü£ûWG¶^")
                        + cssScope
                        + DecodeText("p", "LGøÃ-\u009BNéû")
                        + selector
                        + DecodeText(" |\u0003\u001F<\u0003^T@Kk9&:\u000C\u001A\u0016\u0018\u000Cè¶³ïÑØÊÄÞ¥¸·âíí\u0093øö", "ñFõÑ");
                }
            }

            // HEADING LINES TYPE

            foreach (TextStyleType style in HeadingLinesTypeDict.Keys)
            {
                string selector = StyleSelectors.GetCssSelector(style);
                bool lineBelow = false;
                bool lineAbove = false;
                // None, or any value not listed, leaves both flags false, and no rule follows.
                switch (HeadingLinesTypeDict[style])
                {
                    case HeadingLinesType.Bottom:
                        lineBelow = true;
                        break;
                    case HeadingLinesType.Top:
                        lineAbove = true;
                        break;
                    case HeadingLinesType.Both:
                        lineAbove = true;
                        lineBelow = true;
                        break;
                }

                // A rule is written only when the style has a selector and at least one line is
                // wanted.
                if (selector != "" && (lineBelow || lineAbove))
                {
                    string topBorder = "";
                    string bottomBorder = "";
                    if (lineAbove)
                    {
                        // The line above uses the text color; the line below at 805 is built the
                        // same way.
                        topBorder = DecodeText("[/5*0.N\u001E\u001E\u0008E¦¼äã\u0082ÚßÛ×¡ì", "X&|>\nS") + textHex + DecodeText("·", "|Á¼\u0091\u00916«§Efé\u0093ò±");
                    }
                    if (lineBelow)
                    {
                        bottomBorder = DecodeText("[/5*0.N\u0008\u001E\u000C\u000Béà®»\u0093ÙÈ\u0097Íª\u00A0º¾Á", "oö\u0018ºÝÐ\u009F") + textHex + DecodeText("¢", "");
                    }

                    css += DecodeText("\u008D\u008D", "9\u008F\u001B\u009C\ný)Þ.Ð\u001BT¥")
                        + cssScope
                        + DecodeText("ã", "]X¼Q÷&$\u008BÞ\u008F$")
                        + selector
                        + DecodeText("", "½y\u000BG\r")
                        + topBorder
                        + DecodeText("¥¥\u0096\u009D", "ðWüc+\u0001[Ä{\t")
                        + bottomBorder
                        + DecodeText("0N6_S", "");
                }
            }
            // Returns the finished sheet; fontQuery was already assigned before the base sheet was
            // built.
            return css;
        }
        /// <summary>
        /// Reverses a simple XOR mask. The key is the sum of the first four seed characters, and
        /// character i is XORed with (key + 7 * i) % 255. For example, if those seed characters sum
        /// to 400, character 0 is XORed with 145 and character 1 with 152. Applying the same mask
        /// twice gives back the input, and an empty text returns an empty string.
        /// </summary>
        private static string DecodeText(string text, string seed)
        {
            var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            return new string(chars);
        }
        /// <summary>
        /// The available heading step sizes. The constructor picks index 2. Static initializers run
        /// in textual order, so this array exists before DefaultColors and FontQueryPrefix are set.
        /// </summary>
        public static readonly float[] HeadingScaleFactors = new float[3]
        {
            0.2f,
            0.35f,
            0.5f
        };
        /// <summary>
        /// One shared ColorScheme whose six base colors ResetColors copies into every new style. It
        /// is only read here, never passed to ApplyToColorScheme, so its values are whatever
        /// ColorScheme's constructor gives.
        /// </summary>
        private static ColorScheme DefaultColors = new ColorScheme();

        /// <summary>
        /// Computed once when the type is initialized. Because the field is public and not
        /// readonly, an assignment anywhere changes the prefix of every later fontQuery.
        /// </summary>
        public static string FontQueryPrefix = DecodeText("", "öß1ç5¥\t,ß\u00AD");
    }
}
