/*
 * Holds a document theme: six base colors, default fonts, a heading scale factor, and
 * per-paragraph-style dictionaries for heading lines, justification, font families, weights,
 * letter spacing, colors, italics and all-caps. The colors live as SKColor fields, but JSON sees
 * them only as hex strings through paired properties, so a JSON round trip backs both Clone and
 * IsSameAs. Getters fall back to fixed defaults when a style has no entry. Font family and weight
 * setters route the Normal style to the default fields instead of the dictionaries. ApplyTo copies
 * the colors into a ColorScheme and fills heading colors from the per-style font colors.
 */
using System.Numerics;
using System.Collections.Generic;

using SkiaSharp;
using Newtonsoft.Json;


namespace Ixlerio.Theming
{
    public partial class DocumentTheme
    {
        /// <summary>
        /// Serialized with the rest of the theme, but IsSameAs swaps it out before comparing, so
        /// two themes that differ only by name count as the same.
        /// </summary>
        [JsonProperty("Name")]
        public string Name = null;

        [JsonProperty("Group")]
        public string Group;

        /// <summary>
        /// The six SKColor fields are skipped by JSON and travel through the matching Hex
        /// properties below instead. A color missing from the JSON therefore keeps whatever the
        /// constructor assigned from DefaultColors.
        /// </summary>
        [JsonIgnore]
        public SKColor TextColor;
        [JsonIgnore]
        public SKColor BackgroundColor;
        [JsonIgnore]
        public SKColor LinkColor;
        [JsonIgnore]
        public SKColor CursorColor;
        [JsonIgnore]
        public SKColor DesktopColor;
        [JsonIgnore]
        public SKColor PaperEdgeColor;

        /// <summary>
        /// Converts through ColorHex on every get and set. During deserialization the setter is
        /// what writes the underlying TextColor field; the other five Hex properties work the same
        /// way.
        /// </summary>
        [JsonProperty("TextColor")]
        public string TextColorHex
        {
            get => ColorHex.ToHex(TextColor);
            set => TextColor = ColorHex.FromHex(value);
        }

        [JsonProperty("BackgroundColor")]
        public string BackgroundColorHex
        {
            get => ColorHex.ToHex(BackgroundColor);
            set => BackgroundColor = ColorHex.FromHex(value);
        }

        [JsonProperty("LinkColor")]
        public string LinkColorHex
        {
            get => ColorHex.ToHex(LinkColor);
            set => LinkColor = ColorHex.FromHex(value);
        }

        [JsonProperty("CursorColor")]
        public string CursorColorHex
        {
            get => ColorHex.ToHex(CursorColor);
            set => CursorColor = ColorHex.FromHex(value);
        }

        [JsonProperty("DesktopColor")]
        public string DesktopColorHex
        {
            get => ColorHex.ToHex(DesktopColor);
            set => DesktopColor = ColorHex.FromHex(value);
        }

        [JsonProperty("PaperEdgeColor")]
        public string PaperEdgeColorHex
        {
            get => ColorHex.ToHex(PaperEdgeColor);
            set => PaperEdgeColor = ColorHex.FromHex(value);
        }

        /// <summary>
        /// Starts as a one-element array holding null, so GetFontFamily returns null for any style
        /// without its own entry. BuildCss treats a null first element as "use the application's
        /// default family".
        /// </summary>
        [JsonProperty("DefaultFontFamilies")]
        public string[] DefaultFontFamilies = {
            null
        };

        [JsonProperty("DefaultFontWeight")]
        public int DefaultFontWeight = FontWeights.Normal;

        /// <summary>
        /// Defaults to the largest preset, 0.5. BuildCss scales H1 to H3 as (4 - level) * factor +
        /// 1, so with 0.5 they come out 2.5, 2.0 and 1.5, while H4 to H6 stay at 1.0.
        /// </summary>
        [JsonProperty("HeadingScaleFactor")]
        public float HeadingScaleFactor = HeadingScaleFactors[2];

        /// <summary>
        /// These per-style dictionaries are readonly fields, so the dictionary objects themselves
        /// are never replaced. Setters add entries, and CopyColorsFrom and the remove paths change
        /// their contents.
        /// </summary>
        [JsonProperty("HeadingLinesTypeDict")]
        public readonly Dictionary<ParagraphStyle, HeadingLinesType>
        HeadingLinesTypes = new Dictionary<ParagraphStyle, HeadingLinesType>();

        [JsonProperty("JustificationDict")]
        public readonly Dictionary<ParagraphStyle, Justification>
        Justifications = new Dictionary<ParagraphStyle, Justification>();

        [JsonProperty("FontFamiliesDict")]
        public readonly Dictionary<ParagraphStyle, string[]>
        FontFamilies = new Dictionary<ParagraphStyle, string[]>();

        [JsonProperty("FontWeightDict")]
        public readonly Dictionary<ParagraphStyle, int>
        FontWeightsByStyle = new Dictionary<ParagraphStyle, int>();

        [JsonProperty("FontLetterSpacingDict")]
        public readonly Dictionary<ParagraphStyle, float>
        LetterSpacings = new Dictionary<ParagraphStyle, float>();

        /// <summary>
        /// Values are the SKColor.ToString form that SetFontColor stores. GetFontColor and BuildCss
        /// read it as '#' followed by alpha, red, green and blue pairs, skipping the first three
        /// characters.
        /// </summary>
        [JsonProperty("FontColorDict")]
        public readonly Dictionary<ParagraphStyle, string>
        FontColors = new Dictionary<ParagraphStyle, string>();

        [JsonProperty("FontItalicDict")]
        public readonly Dictionary<ParagraphStyle, bool>
        ItalicStyles = new Dictionary<ParagraphStyle, bool>();

        /// <summary>
        /// SetAllCaps stores only true and removes the entry for false, so entries made through it
        /// are always true.
        /// </summary>
        [JsonProperty("FontIsAllCapsDict")]
        public readonly Dictionary<ParagraphStyle, bool>
        AllCapsStyles = new Dictionary<ParagraphStyle, bool>();






        /// <summary>
        /// Newtonsoft calls this constructor before filling properties, so colors absent from the
        /// JSON keep the DefaultColors values.
        /// </summary>
        public DocumentTheme()
        {
            ResetColors();
        }

        private void ResetColors()
        {
            TextColor = DefaultColors.TextColor;
            BackgroundColor = DefaultColors.BackgroundColor;
            LinkColor = DefaultColors.LinkColor;
            CursorColor = DefaultColors.CursorColor;
            DesktopColor = DefaultColors.DesktopColor;
            PaperEdgeColor = DefaultColors.PaperEdgeColor;
        }

        /// <summary>
        /// Copies only color state: the six base colors and the per-style font colors. Name, fonts,
        /// weights and the other dictionaries are left as they were.
        /// </summary>
        public void CopyColorsFrom(DocumentTheme source)
        {
            BackgroundColor =
                source.BackgroundColor;
            TextColor =
                source.TextColor;
            LinkColor =
                source.LinkColor;
            CursorColor =
                source.CursorColor;
            DesktopColor =
                source.DesktopColor;
            PaperEdgeColor =
                source.PaperEdgeColor;

            // Clearing first makes the result match the source exactly, so a style that has a
            // color here but none in the source loses it.
            FontColors.Clear();
            foreach (var style in source.FontColors.Keys)
            {
                FontColors[style] = source.FontColors[style];
            }
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static DocumentTheme FromJson(string json)
        {
            return JsonConvert.DeserializeObject<DocumentTheme>(json);
        }


        /// <summary>
        /// Deep copy by round trip through JSON. Anything marked JsonIgnore comes back only through
        /// its Hex property or the constructor defaults.
        /// </summary>
        public DocumentTheme Clone()
        {
            return FromJson(ToJson());
        }


        /// <summary>
        /// Compares the serialized text, so every JSON-visible field counts, including the order in
        /// which dictionary entries are written.
        /// </summary>
        public bool IsSameAs(DocumentTheme other)
        {
            var saveName = Name;
            // Borrows the other theme's name for the duration of the comparison, and the original
            // is put back before returning.
            Name = other.Name; // because this doesn't matter
            var isSame =
                ToJson() == other.ToJson();

            Name = saveName;

            return isSame;
        }



        /// <summary>
        /// Returns the first element of the style's array or of the default array. With the initial
        /// default this is null; an empty array would throw.
        /// </summary>
        public string GetFontFamily(ParagraphStyle style)
        {
            return GetFontFamilies(style)[0];
        }

        public Justification GetJustification(ParagraphStyle style)
        {
            if (!Justifications.ContainsKey(style))
                return Justification.Left;
            return Justifications[style];
        }


        public bool IsItalic(ParagraphStyle style)
        {
            if (!ItalicStyles.ContainsKey(style))
                return false;

            return ItalicStyles[style];
        }


        /// <summary>
        /// Falls back in two tiers. An unset style inside the H1..H6 enum range gets Bold, and any
        /// other unset style gets DefaultFontWeight. The range test depends on H1 to H6 being
        /// consecutive enum values. Normal never reaches the dictionary through SetFontWeight, so
        /// it always resolves to DefaultFontWeight.
        /// </summary>
        public int GetFontWeight(ParagraphStyle style)
        {
            if (!FontWeightsByStyle.ContainsKey(style))
                if (style >= ParagraphStyle.H1
                && style <= ParagraphStyle.H6)
                    return FontWeights.Bold;
                else return DefaultFontWeight;
            return FontWeightsByStyle[style];
        }



        public HeadingLinesType GetHeadingLinesType(ParagraphStyle style)
        {
            if (!HeadingLinesTypes.ContainsKey(style))
                return HeadingLinesType.None;
            return HeadingLinesTypes[style];
        }


        public string[] GetFontFamilies(ParagraphStyle style)
        {
            if (FontFamilies.ContainsKey(style))
                return FontFamilies[style];
            else return DefaultFontFamilies;
        }


        public float GetLetterSpacing(ParagraphStyle style)
        {
            if (LetterSpacings.ContainsKey(style))
                return LetterSpacings[style];
            return 0.0f;
        }

        /// <summary>
        /// Parses the text as hex and keeps only the low byte: "66" gives 102, and "1ff" gives 511,
        /// which truncates to 255. Any text that fails to parse yields 0.
        /// </summary>
        static byte ParseHexByte(string hex)
        {
            uint val = 0;
            if (uint.TryParse(hex,
                    System.Globalization.NumberStyles.HexNumber,
                    System.Globalization.CultureInfo.CurrentCulture, out val))
                return (byte) val;
            else return 0;
        }

        /// <summary>
        /// Slices fixed positions from the stored string. For example, "#ff336699" gives red "33",
        /// green "66" and blue "99", so the color is (51, 102, 153). The stored alpha is dropped
        /// and the three-byte constructor is used. Returns null when the style has no entry.
        /// </summary>
        public SKColor? GetFontColor(ParagraphStyle style)
        {
            if (FontColors.ContainsKey(style))
            {
                string colorText = FontColors[style];
                string red = colorText.Substring(3, 2);
                string green = colorText.Substring(5, 2);
                string blue = colorText.Substring(7, 2);
                return new SKColor(ParseHexByte(red),
                                   ParseHexByte(green),
                                   ParseHexByte(blue));
            }
            else
                return null;
        }


        /// <summary>
        /// Copies the five base colors first and then runs the scheme's derived-color update. The
        /// cursor color is assigned only after that update, so whatever the update sets for the
        /// cursor is replaced by the theme's value.
        /// </summary>
        public void ApplyTo(
            ColorScheme scheme)
        {
            scheme.TextColor
                  = TextColor;
            scheme.BackgroundColor
                  = BackgroundColor;
            scheme.LinkColor
                  = LinkColor;
            scheme.DesktopColor
                  = DesktopColor;
            scheme.PaperEdgeColor
                  = PaperEdgeColor;

            scheme.UpdateDerivedColors();

            scheme.CursorColor
                  = CursorColor;

            // Each heading color falls back to the scheme's text color as it stands at this point,
            // so headings without a per-style color match body text.
            scheme.H1Color
                  = GetFontColor(ParagraphStyle.H1) ?? scheme.TextColor;
            scheme.H2Color
                  = GetFontColor(ParagraphStyle.H2) ?? scheme.TextColor;
            scheme.H3Color
                  = GetFontColor(ParagraphStyle.H3) ?? scheme.TextColor;
            scheme.H4Color
                  = GetFontColor(ParagraphStyle.H4) ?? scheme.TextColor;
            scheme.H5Color
                  = GetFontColor(ParagraphStyle.H5) ?? scheme.TextColor;
            scheme.H6Color
                  = GetFontColor(ParagraphStyle.H6) ?? scheme.TextColor;
        }



        /// <summary>
        /// Normal replaces the whole default array with a one-element array, which changes the
        /// fallback for every style that has no own entry. Other styles get their own one-element
        /// array.
        /// </summary>
        public void SetFontFamily(ParagraphStyle style,
            string fontFamily)
        {
            if (style == ParagraphStyle.Normal)
                DefaultFontFamilies = new string[] {
                    fontFamily
                };
            else
                FontFamilies[style] = new string[] {
                    fontFamily
                };
        }
        public void SetJustification(
            ParagraphStyle style,
            Justification justification)
        {
            Justifications[
                style
                ] =
                justification;
        }
        public void SetItalic(
            ParagraphStyle style,
            bool italic)
        {
            ItalicStyles[
                style
                ] =
                italic;
        }
        /// <summary>
        /// Same routing as SetFontFamily: Normal writes DefaultFontWeight, which also becomes the
        /// fallback for every non-heading style without an entry.
        /// </summary>
        public void SetFontWeight(
            ParagraphStyle style,
            int weight)
        {
            if (style == ParagraphStyle.Normal)
            {
                DefaultFontWeight = weight;
            }
            else
                FontWeightsByStyle[
                    style
                    ] =
                    weight;
        }
        public void SetLetterSpacing(
            ParagraphStyle style,
            float spacing)
        {
            LetterSpacings[
                style
                ] =
                spacing;
        }
        /// <summary>
        /// Ignores Normal entirely. A color is stored as its SKColor string, and null removes any
        /// existing entry so the style falls back to the text color in ApplyTo.
        /// </summary>
        public void SetFontColor(ParagraphStyle style, SKColor? color)
        {
            if (style != ParagraphStyle.Normal)
            {
                if (color.HasValue)
                {
                    FontColors[
                        style
                        ] = color.Value.ToString();
                }
                else
                {
                    if (!color.HasValue &&
                        FontColors.ContainsKey(style))
                        FontColors.Remove(style);
                }
            }
        }
        /// <summary>
        /// Stores only true values. False removes the key, so IsAllCaps and BuildCss treat a
        /// cleared style exactly like one that was never set.
        /// </summary>
        public void SetAllCaps(ParagraphStyle style,
            bool allCaps)
        {
            if (allCaps)
            {
                AllCapsStyles[
                    style
                    ] = true;
            }
            else
            {
                if (AllCapsStyles.ContainsKey(style))
                    AllCapsStyles.Remove(style);
            }
        }
        public bool IsAllCaps(ParagraphStyle style)
        {
            return AllCapsStyles.ContainsKey(style) &&
                   AllCapsStyles[style];
        }
        public void SetHeadingLinesType(ParagraphStyle style,
            HeadingLinesType linesType)
        {
            HeadingLinesTypes[style] = linesType;
        }





        /// <summary>
        /// Resets all six base colors to DefaultColors, then forces the text and every existing
        /// per-style font color to black. Styles without a color entry gain none.
        /// </summary>
        internal void SetBlackText()
        {
            ResetColors();
            var black = new SKColor(0, 0, 0);
            TextColor = black;
            // Iterates over a copied list of keys, so assigning values does not disturb
            // enumeration of the dictionary itself.
            foreach (var style in new List<ParagraphStyle>(FontColors.Keys))
                FontColors[style] = black.ToString();
        }
    }
}
