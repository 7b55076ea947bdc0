/*
 * Holds one document theme: six page and editor colors, default font settings, and per-style
 * dictionaries for font family, weight, letter spacing, color, italics, all-caps, justification
 * and heading rules. The color fields are skipped by Json.NET and travel as hex-string properties
 * instead, so ToJson and FromJson round-trip the whole theme; Clone and IsSameAs are built on that
 * round trip. Getters fall back to a default whenever a style has no entry, and setters write the
 * dictionaries, with the Normal style stored in the default fields for family and weight.
 * ApplyToPalette copies the colors into an editor palette, and BuildCss turns the same state into
 * a stylesheet string plus a font link.
 */
namespace Ixlerio._x_xx___x_xxx_x_x___xxx_ {
    using System.Collections.Generic;
    using System.Text;
    using SkiaSharp;
    using WelreLio;
    using System.Text.RegularExpressions;
    using Ixlerio._xxxxx__xxx_x__x_x____;
    using Ixlerio._xxxxx__xxx_x__x_x____._xxxxx__x_x________x_x_.__xxx_x____________x_xxx_;
    using Newtonsoft.Json;
    using Ixlerio._xxxxx__xxx_x__x_x____._xxxxx__xxx_x__x_xx_x__.__xxxx_x_x_xx_xx_x_xxx_;
    using System.Globalization;
    using _x_xxxxxx_x___x_x____x_xx;
    using _x_xxxxxx_x___x_x____x_xx._xxxx_xx_x___x_xx_x_x_x.__x___xx_xx_x_x_xxx_x_;
    using Ixlerio._xxxxx__xxx_x__x_x____.__xxxxx__x_xxx____xxxx_;

    /// <summary>
    /// Every per-style dictionary is keyed by the same style enum. A missing key always means "use
    /// the default" in the matching getter, so removing an entry and never setting it behave the
    /// same.
    /// </summary>
    public class DocumentTheme {

        [JsonProperty(PropertyName = nameof(Name))]
        public string Name;


        [JsonProperty(PropertyName = nameof(Group))]
        public string Group;

        /// <summary>
        /// SkiaSharp colors are not written to JSON directly; each one is saved and loaded through
        /// the matching string property below, which uses the same JSON name as this field.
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
        /// The getter turns the color into text through the shared helper, and the setter parses
        /// that text back, so JSON loading assigns TextColor here. BuildCss slices the first six
        /// characters of this string into two-character red, green and blue parts and parses them
        /// as hex, so the helper's output must begin with six hex digits.
        /// </summary>
        [JsonProperty(PropertyName = "TextColor")]
        public string TextColorHex {
            get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(TextColor);
            set => TextColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
        }
        /// <summary>
        /// Same round trip as TextColorHex; BuildCss also reads the first six characters of this
        /// text as the page background.
        /// </summary>
        [JsonProperty(PropertyName = "BackgroundColor")]
        public string BackgroundColorHex {
            get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(BackgroundColor);
            set => BackgroundColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
        }
        /// <summary>
        /// Same round trip as TextColorHex; BuildCss uses the first six characters as the link
        /// color.
        /// </summary>
        [JsonProperty(PropertyName = "LinkColor")]
        public string LinkColorHex {
            get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(LinkColor);
            set => LinkColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
        }
        /// <summary>
        /// Same round trip as TextColorHex; BuildCss splits this text into three hex pairs to build
        /// the cursor-based overlay value.
        /// </summary>
        [JsonProperty(PropertyName = "CursorColor")]
        public string CursorColorHex {
            get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(CursorColor);
            set => CursorColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
        }
        /// <summary>
        /// Same round trip as TextColorHex, for the desktop color that ApplyToPalette passes on.
        /// </summary>
        [JsonProperty(PropertyName = "DesktopColor")]
        public string DesktopColorHex {
            get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(DesktopColor);
            set => DesktopColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
        }
        /// <summary>
        /// Same round trip as TextColorHex, for the paper edge color that ApplyToPalette passes on.
        /// </summary>
        [JsonProperty(PropertyName = "PaperEdgeColor")]
        public string PaperEdgeColorHex {
            get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(PaperEdgeColor);
            set => PaperEdgeColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
        }


        /// <summary>
        /// Fallback family list for every style without its own entry. Only element 0 is ever read
        /// as a single family, and the constructor starts it as a one-element array holding null,
        /// meaning no family was chosen; BuildCss then uses a built-in family.
        /// </summary>
        [JsonProperty(PropertyName = nameof(DefaultFontFamilies))]
        public string[] DefaultFontFamilies;

        /// <summary>
        /// XORs each character with ((seed + i * 7) % 255), where seed is the sum of the key's
        /// first four characters truncated to a char; % binds tighter than ^, so the modulus
        /// applies before the XOR. Example: a seed of 400 gives masks 145, 152, 159 for i = 0, 1,
        /// 2. Because XOR undoes itself, running the result through again with the same key gives
        /// back the input.
        /// </summary>
        private static string DecodeString(string text, string key) { 
char seed = (char) (key[0] + key[1] + key[2] + key[3]);
char[] chars = text.ToCharArray();
for (int i = 0; i < chars.Length; i++)
{
chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
}
return new string(chars);
}

        /// <summary>
        /// Weight used by non-heading styles that have no FontWeightDict entry; SetFontWeight for
        /// Normal writes here instead of the dictionary.
        /// </summary>
        [JsonProperty(PropertyName = nameof(DefaultFontWeight))]
        public int DefaultFontWeight;


        /// <summary>
        /// Multiplier that BuildCss spreads over the first three heading levels; the constructor
        /// sets it from HeadingScaleFactors.
        /// </summary>
        [JsonProperty(PropertyName = nameof(HeadingScaleFactor))]
        public float HeadingScaleFactor;

        /// <summary>
        /// Heading rule type per style; styles absent here read as None and produce no rule in
        /// BuildCss.
        /// </summary>
        [JsonProperty(PropertyName = nameof(HeadingLinesTypeDict))]
        public readonly Dictionary<__xxx__x___x_x_x_xxxxx_, _xx_x___x_x______x__xxx_> HeadingLinesTypeDict = new Dictionary<__xxx__x___x_x_x_xxxxx_, _xx_x___x_x______x__xxx_>();


        /// <summary>
        /// Justification per style; absent styles read as Left, and Left entries add an empty
        /// alignment declaration to the CSS.
        /// </summary>
        [JsonProperty(PropertyName = nameof(JustificationDict))]
        public readonly Dictionary<__xxx__x___x_x_x_xxxxx_, _xxx___x_xxxx_xxxxx_> JustificationDict = new Dictionary<__xxx__x___x_x_x_xxxxx_, _xxx___x_xxxx_xxxxx_>();


        /// <summary>
        /// Per-style family lists. SetFontFamily always stores a one-element array, and BuildCss
        /// reads element 0 of each entry for both the font link and the style rules, so a null
        /// family here makes BuildCss throw. Weight entries in FontWeightDict below override the
        /// heading and default weights that GetFontWeight would otherwise return.
        /// </summary>
        [JsonProperty(PropertyName = nameof(FontFamiliesDict))]
        public readonly Dictionary<__xxx__x___x_x_x_xxxxx_, string[]> FontFamiliesDict = new Dictionary<__xxx__x___x_x_x_xxxxx_, string[]>();
        // FONT WEIGHT

        [JsonProperty(PropertyName = nameof(FontWeightDict))]
        public readonly Dictionary<__xxx__x___x_x_x_xxxxx_, int> FontWeightDict = new Dictionary<__xxx__x___x_x_x_xxxxx_, int>();




        /// <summary>
        /// Letter spacing per style; absent styles read as 0, and BuildCss skips entries equal to
        /// 0.
        /// </summary>
        [JsonProperty(PropertyName = nameof(FontLetterSpacingDict))]
        public readonly Dictionary<__xxx__x___x_x_x_xxxxx_, float> FontLetterSpacingDict = new Dictionary<__xxx__x___x_x_x_xxxxx_, float>();




        // FONT COLOR / STYLE
        [JsonProperty(PropertyName = nameof(FontColorDict))]
        public readonly Dictionary<__xxx__x___x_x_x_xxxxx_, string> FontColorDict = new Dictionary<__xxx__x___x_x_x_xxxxx_, string>();

        /// <summary>
        /// Italic flag per style; explicit false entries still produce a rule with an empty
        /// declaration in BuildCss. FontColorDict above holds color text from SKColor.ToString,
        /// which has the form #AARRGGBB; readers skip the '#' and the alpha pair by starting at
        /// index 3.
        /// </summary>
        [JsonProperty(PropertyName = nameof(FontItalicDict))]
        public readonly Dictionary<__xxx__x___x_x_x_xxxxx_, bool> FontItalicDict = new Dictionary<__xxx__x___x_x_x_xxxxx_, bool>();

        /// <summary>
        /// All-caps flag per style; SetAllCaps only ever stores true, but entries loaded from JSON
        /// may be false, so readers still check the value.
        /// </summary>
        [JsonProperty(PropertyName = nameof(FontIsAllCapsDict))]
        public readonly Dictionary<__xxx__x___x_x_x_xxxxx_, bool> FontIsAllCapsDict = new Dictionary<__xxx__x___x_x_x_xxxxx_, bool>();

        /// <summary>
        /// Json.NET calls this parameterless constructor before it fills in properties, so any
        /// value missing from the JSON keeps the default set here. HeadingScaleFactors[2] is 0.5,
        /// which BuildCss turns into 2.5, 2.0 and 1.5 for the first three heading levels.
        /// </summary>
        public DocumentTheme() {
            Name = null;
            ResetColors();
            DefaultFontFamilies = new string[] { null };
            DefaultFontWeight = SheetMetrics.__xx_x_x__x_xx_x_xxxxx_x;
            HeadingScaleFactor = HeadingScaleFactors[2];
        }

        /// <summary>
        /// Copies the six colors from a shared, freshly built EditorPalette. SKColor is a struct,
        /// so later changes to this theme never touch that palette.
        /// </summary>
        private void ResetColors() {
            TextColor = DefaultPalette._x__xxxxxxxx___xx____x;
            BackgroundColor = DefaultPalette._xxxx___xxx___x_x__xxx_;
            LinkColor = DefaultPalette.____x_xxxx___xxxxxx__xx_;
            CursorColor = DefaultPalette.__x__xx_xxx_xx__x_xx___;
            DesktopColor = DefaultPalette._xxxxx_x__xx_xxx_x_x;
            PaperEdgeColor = DefaultPalette.___x______x_xxx_x_x_x_x_;
        }


        /// <summary>
        /// Changes colors only; fonts, weights, spacing and other settings stay as they are.
        /// FontColorDict is cleared before copying so a style colored here but not in other ends up
        /// with no color, matching the source exactly.
        /// </summary>
        public void CopyColorsFrom(DocumentTheme other) {
            // Copy one into this

            BackgroundColor = other.BackgroundColor;
            TextColor = other.TextColor;
            LinkColor = other.LinkColor;
            CursorColor = other.CursorColor;
            DesktopColor = other.DesktopColor;
            PaperEdgeColor = other.PaperEdgeColor;

            FontColorDict.Clear();
            foreach (var style in other.FontColorDict.Keys) {
                FontColorDict[style] = other.FontColorDict[style];
            }
        }
        /// <summary>
        /// Writes the public fields and the hex color properties; the JsonIgnore color fields and
        /// static members are left out.
        /// </summary>
        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }
        /// <summary>
        /// Returns whatever Json.NET produces from the text; the constructor defaults fill in any
        /// property the JSON omits.
        /// </summary>
        public static DocumentTheme FromJson(string json) {
            return JsonConvert.DeserializeObject<DocumentTheme>(json);
        }
        /// <summary>
        /// Deep copy by serializing and reading back, so the clone gets its own dictionaries and
        /// arrays. Every call pays for a full JSON round trip.
        /// </summary>
        public DocumentTheme Clone() {
            return FromJson(ToJson());
        }

        /// <summary>
        /// Compares everything except Name: it puts other's name into this theme for the moment,
        /// compares the two JSON texts and then restores its own name. Because the test is textual,
        /// the dictionaries must also list their entries in the same order for two themes to match.
        /// </summary>
        public bool IsSameAs(DocumentTheme other) {
            var ownName = Name;
            Name = other.Name;    // don't antomically save this.

            var isSame = ToJson() == other.ToJson();
            Name = ownName;
            return isSame;
        }


        /// <summary>
        /// Returns the first family of the style's list, which is null for a style without its own
        /// entry while the default list is still the constructor's { null }.
        /// </summary>
        public string GetFontFamily(__xxx__x___x_x_x_xxxxx_ style) {
            return GetFontFamilies(style)[0];
        }

        /// <summary>
        /// Left is the answer for any style without an explicit entry.
        /// </summary>
        public _xxx___x_xxxx_xxxxx_ GetJustification(__xxx__x___x_x_x_xxxxx_ style) {
            if (!JustificationDict.ContainsKey(style)) {
                return _xxx___x_xxxx_xxxxx_.Left;
            }
            return JustificationDict[style];
        }

    /// <summary>
    /// False for styles with no entry, so only explicit true entries make a style italic.
    /// </summary>
    public bool IsItalic(__xxx__x___x_x_x_xxxxx_ style) {
    if (!FontItalicDict.ContainsKey(style)) {
    return false;
    }
    return FontItalicDict[style];
    }

    /// <summary>
    /// An explicit entry always wins. Otherwise any style in the H1 to H6 range gets the shared
    /// heading weight from SheetMetrics, and every other style gets DefaultFontWeight. The range
    /// check compares enum values, so it depends on H1 through H6 being declared in consecutive
    /// order.
    /// </summary>
    public int GetFontWeight(__xxx__x___x_x_x_xxxxx_ style)
    {
    if (!FontWeightDict.ContainsKey(style)) { 
        if (style >= __xxx__x___x_x_x_xxxxx_.H1 && style <= __xxx__x___x_x_x_xxxxx_.H6) {
            return SheetMetrics._xx_xxxx_x__x_xxxxxx_x;
        } else { 
            return DefaultFontWeight;
        }
    }


    return FontWeightDict[style];
    }



    /// <summary>
    /// None when no entry exists, which BuildCss treats as no top or bottom rule.
    /// </summary>
    public _xx_x___x_x______x__xxx_ GetHeadingLinesType(__xxx__x___x_x_x_xxxxx_ style)
    {
    if (!HeadingLinesTypeDict.ContainsKey(style)) return _xx_x___x_x______x__xxx_.None;

    return HeadingLinesTypeDict[style];
    }

        /// <summary>
        /// Returns the stored array itself rather than a copy, so a caller that writes into it
        /// changes this theme.
        /// </summary>
        public string[] GetFontFamilies(__xxx__x___x_x_x_xxxxx_ style) {
            if (FontFamiliesDict.ContainsKey(style)) {
                return FontFamiliesDict[style];
            } else {
                return DefaultFontFamilies;
            }
        }

        /// <summary>
        /// 0 means no extra spacing and matches how BuildCss skips zero entries.
        /// </summary>
        public float GetLetterSpacing(__xxx__x___x_x_x_xxxxx_ style) {
            if (FontLetterSpacingDict.ContainsKey(style)) {
                return FontLetterSpacingDict[style];
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Hex text that fails to parse yields 0 instead of throwing. The cast keeps only the low
        /// byte, so "1FF" would give 0xFF; the two-character slices passed in here never exceed FF.
        /// </summary>
        private static byte ParseHexByte(string hex) {
            uint value = 0;
            var parsed = uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, CultureInfo.CurrentCulture, out value);
            if (parsed) {
                return (byte)value;
            }
            return 0;
        }



        /// <summary>
        /// Returns null when the style has no color so callers can fall back to the text color. The
        /// stored text is read as #AARRGGBB: indexes 3, 5 and 7 are red, green and blue, and the
        /// stored alpha is dropped in favor of 255. Example: "#80ff0000" gives (255, 0, 0, 255).
        /// Text shorter than nine characters makes Substring throw.
        /// </summary>
        public SKColor? GetFontColor(__xxx__x___x_x_x_xxxxx_ style) {
            if (FontColorDict.ContainsKey(style)) {
                var colorText = FontColorDict[style];
                var red = colorText.Substring(3, 2);
                var green = colorText.Substring(5, 2);
                var blue = colorText.Substring(7, 2);
                return new SKColor(ParseHexByte(red), ParseHexByte(green), ParseHexByte(blue), 255);
            }
            return null;
        }

        /// <summary>
        /// Pushes this theme's colors into an existing palette. The palette method runs after the
        /// first five assignments and before the cursor assignment, so moving it changes which new
        /// values are in place when it runs.
        /// </summary>
        public void ApplyToPalette(EditorPalette palette) {
            palette._x__xxxxxxxx___xx____x = TextColor;
            palette._xxxx___xxx___x_x__xxx_ = BackgroundColor;
            palette.____x_xxxx___xxxxxx__xx_ = LinkColor;
            palette._xxxxx_x__xx_xxx_x_x = DesktopColor;
            palette.___x______x_xxx_x_x_x_x_ = PaperEdgeColor;
            palette.__xx__x___x_xx__xxxx_x__();
            palette.__x__xx_xxx_xx__x_xx___ = CursorColor;

                // Each heading level takes its own font color when one is set, and otherwise the
                // palette text color, which was already set to TextColor above. The is-pattern
                // unwraps the nullable result and fails for null.
                palette.____x_x_xx_x____x__x_xxx = (GetFontColor(__xxx__x___x_x_x_xxxxx_.H1) is SKColor h1Color) ? h1Color : palette._x__xxxxxxxx___xx____x;
            palette.________xxxx__x_xxx____ = (GetFontColor(__xxx__x___x_x_x_xxxxx_.H2) is SKColor h2Color) ? h2Color : palette._x__xxxxxxxx___xx____x;
            palette._x_x__x_xxxx____x____xx_ = (GetFontColor(__xxx__x___x_x_x_xxxxx_.H3) is SKColor h3Color) ? h3Color : palette._x__xxxxxxxx___xx____x;
            palette._x__xx_x_x______x___x_x_ = (GetFontColor(__xxx__x___x_x_x_xxxxx_.H4) is SKColor h4Color) ? h4Color : palette._x__xxxxxxxx___xx____x;
            palette.__x_xxx___xx_x_xxxxx__x_ = (GetFontColor(__xxx__x___x_x_x_xxxxx_.H5) is SKColor h5Color) ? h5Color : palette._x__xxxxxxxx___xx____x;
            palette.___x_xxx_x__xxxx___ = (GetFontColor(__xxx__x___x_x_x_xxxxx_.H6) is SKColor h6Color) ? h6Color : palette._x__xxxxxxxx___xx____x;
        }



        /// <summary>
        /// Normal changes the default list that every style without its own entry falls back to;
        /// any other style gets its own entry. Both cases store a single-element array, replacing
        /// any longer list that was there.
        /// </summary>
        public void SetFontFamily(__xxx__x___x_x_x_xxxxx_ style, string fontFamily) {
            if (style == __xxx__x___x_x_x_xxxxx_.Normal) {
                DefaultFontFamilies = new string[] { fontFamily };
            }
            else {
                FontFamiliesDict[style] = new string[] { fontFamily };
            }
        }

    /// <summary>
    /// Overwrites or adds the entry; there is no way to remove it here, so setting Left is how to
    /// return to the default.
    /// </summary>
    public void SetJustification(__xxx__x___x_x_x_xxxxx_ style, _xxx___x_xxxx_xxxxx_ justification) {
    JustificationDict[style] = justification;
    }

    /// <summary>
    /// Stores false as well, and BuildCss then emits a rule with an empty declaration for that
    /// style.
    /// </summary>
    public void SetItalic(__xxx__x___x_x_x_xxxxx_ style, bool italic)
    {
    FontItalicDict[style] = italic;
    }

    /// <summary>
    /// Normal writes DefaultFontWeight, which also covers every non-heading style without its own
    /// entry; any other style, headings included, gets an explicit dictionary entry that overrides
    /// the fallbacks in GetFontWeight.
    /// </summary>
    public void SetFontWeight(__xxx__x___x_x_x_xxxxx_ style, int weight)
    {
    if (style == __xxx__x___x_x_x_xxxxx_.Normal)
    {
    DefaultFontWeight = weight;
    }
    else
    {
    FontWeightDict[style] = weight;
    }
    }

    public void SetLetterSpacing(__xxx__x___x_x_x_xxxxx_ style, float spacing) { 
    FontLetterSpacingDict[style] = spacing;
    }

    /// <summary>
    /// Normal is ignored altogether, since its color is TextColor. For other styles a color is
    /// stored as its SKColor.ToString text (#AARRGGBB, which GetFontColor and BuildCss slice from
    /// index 3), and null removes the entry so GetFontColor returns null again.
    /// </summary>
    public void SetFontColor(__xxx__x___x_x_x_xxxxx_ style, SKColor? color)
    {
    if (style != __xxx__x___x_x_x_xxxxx_.Normal)
    {
    if (color != null)
    {
    FontColorDict[style] = color.ToString();
    return;
    }
    if ((color == null) && FontColorDict.ContainsKey(style))
    {
    FontColorDict.Remove(style);
    }
    }
    }

    /// <summary>
    /// True adds an entry and false removes it instead of storing false, so after this call the
    /// dictionary holds only true values for that style.
    /// </summary>
    public void SetAllCaps(__xxx__x___x_x_x_xxxxx_ style, bool allCaps)
    {
    if (allCaps)
    {
    FontIsAllCapsDict[style] = true;
    return;
    }
    if (FontIsAllCapsDict.ContainsKey(style))
    {
    FontIsAllCapsDict.Remove(style);
    }
    }

    /// <summary>
    /// Needs both an entry and a true value, since JSON can load false entries.
    /// </summary>
    public bool IsAllCaps(__xxx__x___x_x_x_xxxxx_ style)
    {
    return FontIsAllCapsDict.ContainsKey(style) && FontIsAllCapsDict[style];
    }

    public void SetHeadingLinesType(__xxx__x___x_x_x_xxxxx_ style, _xx_x___x_x______x__xxx_ linesType)
    {
    HeadingLinesTypeDict[style] = linesType;
    }

    /// <summary>
    /// Puts every page color back to the palette defaults and then makes text black. Styles that
    /// already have a font color are repainted black; styles without one get no new entry and keep
    /// following the text color. The keys are copied into a list first so the dictionary is not
    /// written while its own key collection is being enumerated.
    /// </summary>
    internal void UseBlackText() {
            ResetColors();
            var black = new SKColor(0, 0, 0, 255);
            TextColor = black;
            foreach (var style in new List<__xxx__x___x_x_x_xxxxx_>(FontColorDict.Keys)) {
                FontColorDict[style] = black.ToString();
            }
        }

    /// <summary>
    /// Each channel is parsed as hex with int.Parse, which throws on invalid text; for example
    /// "33", "66", "99" become 51, 102, 153. The alpha is formatted with the invariant culture, so
    /// its decimal separator does not follow the user's locale. The numbers are joined with decoded
    /// fragments into one string.
    /// </summary>
    public static string ToRgba(string redHex, string greenHex, string blueHex, double alpha)
    {
    var red = int.Parse(redHex, System.Globalization.NumberStyles.HexNumber);
    var green = int.Parse(greenHex, System.Globalization.NumberStyles.HexNumber);
    var blue = int.Parse(blueHex, System.Globalization.NumberStyles.HexNumber);
    return $"{DecodeString("UIW]k", "")}{red}{DecodeString("æ", "")}{green}{DecodeString("-", "")}{blue}{DecodeString("{", "")}{alpha.ToString(DecodeString("\u0086\u0093ô", ""), CultureInfo.InvariantCulture)}{DecodeString("\u0088", "")}";
    }



    /// <summary>
    /// Replaces one decoded fragment with another, encodes the result as UTF-8 and returns Base64
    /// text of those bytes.
    /// </summary>
    public static string ToBase64(string text)
    {
    byte[] bytes = Encoding.UTF8.GetBytes(text.Replace(DecodeString("[", ""), DecodeString("l", "\u0011v\u009F%õ")));
    return System.Convert.ToBase64String(bytes);
    }


    /// <summary>
    /// Builds one stylesheet string scoped by selectorPrefix, which is spliced in before every
    /// rule, and returns through fontLink the prefix plus every font entry collected along the way.
    /// Fixed rules come first, then the optional custom base style, then the text family rule, then
    /// one pass per style dictionary. alternateOverlay chooses between two overlay values, and
    /// customBaseStyle adds an extra rule only when it is not null.
    /// </summary>
    public string BuildCss(string selectorPrefix, out string fontLink, bool alternateOverlay = false, string customBaseStyle = null)
    {
    // Both values take just the first six characters of the hex text, so any trailing characters,
    // such as an alpha pair, are left out of the CSS.
    var backgroundCss = (DecodeString("X", "") + BackgroundColorHex.Substring(0, 6));
    var textColorCss = (DecodeString("\u001A", "ò\u008BpJL¾Jñ{^") + TextColorHex.Substring(0, 6));
    // A set, so a font entry used by several styles or equal to the UI or text entry appears only
    // once in the joined link.
    HashSet<string> fontFamilies = new HashSet<string>();
    string textFontFamily = null;
    // The UI family comes from a shared constant with one decoded fragment replaced by another,
    // and it is used both in the font link and in the fixed rules further down.
    string uiFontFamily = Ixlerio._xxxxx__xxx_x__x_x____.__xxxxx__x_xxx____xxxx_.___xxx____x_x__xxxx_x_x.__________xx_x__x_x___xx.Replace(DecodeString("ç", "¶¿géõ"), DecodeString("\u0018", "i½\\¯Oýulô"));
    string uiFontStyle = DecodeString("", "\u0086V\u0006åûþów");

    // Each font entry is a family name followed by a decoded separator and the shared SheetMetrics
    // weight.
    fontFamilies.Add(uiFontFamily + DecodeString("â", "]Lþ0t2ÏKU") + SheetMetrics.__xx_x_x__x_xx_x_xxxxx_x.ToString());

    // Uses the theme's default family when one was chosen; the constructor's { null } falls
    // through to a built-in family taken from a shared constant with a decoded replacement.
    if (DefaultFontFamilies.Length > 0 && DefaultFontFamilies[0] != null) {
        textFontFamily = DefaultFontFamilies[0];
    } else {
        textFontFamily = Ixlerio._xxxxx__xxx_x__x_x____.__xxxxx__x_xxx____xxxx_.___xxx____x_x__xxxx_x_x._____x_x_xx__x_x___x_x_.Replace(
        DecodeString("¬", "©S<Sç\u0018°(sÖ.z"),
        DecodeString("®", "`©6E0´oâªj»"));
    }

    // The text family entry adds one more decoded suffix after the weight, so it differs from the
    // UI entry even when the names match.
    fontFamilies.Add(textFontFamily + DecodeString("Á", "\u0010ûÎ!ñö1ùé") + SheetMetrics.__xx_x_x__x_xx_x_xxxxx_x.ToString() +
        DecodeString("Ê\u008FØ\u0092/hx", "\u0006bg\u0017W#³SÏU^°e\u0004In"));

    // Every style with its own family adds a link entry with spaces turned into '+'. This calls
    // GetFontFamily, so a null element 0 in an entry throws here.
    foreach (var style in FontFamiliesDict.Keys)
    {
        var family = GetFontFamily(style).Replace(' ', '+');
        family += DecodeString("Ó", "î}\u008Fíç±ß\u0012þ") + SheetMetrics.__xx_x_x__x_xx_x_xxxxx_x.ToString() + DecodeString("e2{7I\u000E\u001A", "øºËÉ");
            fontFamilies.Add(family);
    }

    // Link color from the first six hex characters of LinkColorHex behind a decoded prefix.
    var linkColorCss = DecodeString("ú", "^áp)F\u0080\u0013x") + LinkColorHex.Substring(0, 6);
    // The shades are the text color as rgba strings at fixed alphas; red, green and blue are the
    // three two-character slices of TextColorHex. shade20 and shade20Alt carry the same value and
    // feed different rules.
    var shade40 = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.4);
        var shade30 = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.3);
        var shade20 = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.2);
        var shade10 = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.1);
        var shade05 = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.05);
        var shade15 = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.15);
        var shade20Alt = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.2);
        // The same conversion applied to the cursor color at full alpha.
        var overlayColor = ToRgba(CursorColorHex.Substring(0, 2), CursorColorHex.Substring(2, 2), CursorColorHex.Substring(4, 2), 1);

    // Joins the collected entries with a decoded separator behind the public FontLinkPrefix. The
    // order of entries follows the set's enumeration.
    fontLink = FontLinkPrefix + string.Join(DecodeString("\u009D", "\u0082ù\u0006_÷éT>£X\u001B×^dÄ"), fontFamilies);

            // Index 0 is never written, so it stays 0.0 and only slots 1 to 6 are used. Levels 1
            // to 3 get (4 - i) * HeadingScaleFactor + 1 and levels 4 to 6 get 1.0; with the
            // default 0.5 that is 2.5, 2.0, 1.5, 1.0, 1.0, 1.0, and with 0.2 it is 1.6, 1.4, 1.2,
            // 1.0, 1.0, 1.0.
            double[] opacityValues = new double[7];
            for (int i = 1; i <= 6; i++)
            {
                opacityValues[i] = 1.0;
                if (i < 4)
                {
                    opacityValues[i] = ((4 - i) * HeadingScaleFactor) + 1;
                }
            }
            // The flag chooses between two decoded values, and the one chosen is inserted twice in
            // the link rules below.
            string standardOverlayColor = alternateOverlay ? DecodeString("¢", "LB÷\u000C\u0005^á¯¸|") : DecodeString("¬ÖÎß", "x&$Ú\u0019Ýèl");

            // The fixed part of the stylesheet: decoded fragments interleaved with selectorPrefix
            // and the computed values above. Interpolated numbers such as {1.2} and the
            // opacityValues entries are formatted with the current culture. The fragments are
            // paired with the values that follow them, so adding or moving a value means keeping
            // it between the right fragments.
            var theCSS = DecodeString("1", "º\u0001%Z*\u001Aö2Õ") +
                selectorPrefix +
                DecodeString("", "Ò¨\u008FÐ¤{\u0097") +
                $"{1.2}" +
                DecodeString("*\u0012b,'", "K\u0084<\u0005I") +
                selectorPrefix +
                DecodeString("", "\u0015N\u0001È,O®h(ö0") +
                selectorPrefix +
                DecodeString("xs} ;\u0007\u0007\u001A\u000E¬ûìäòÈÇÐØ²êº§½\u0080\u0081Ñ\u0083\n'.ws[\u0007BP^\"\"#aB\0\u001E\u0004\u001Bñ¬£º\u0091\u0088\u009E\u0084Í¼ëãë\u0090\u009FÎ\u0081\u008EeeaiAUK[Hx@qx=\t\u001F\u0010\u001Eð³°äñÉÅ×\u009A÷¸·ö©\u0096\u008A\u009C\u008Aqi}ssP\u00108DJ", "Âúa#A£\u009C\ní\u008D±") +
                selectorPrefix +
                DecodeString("", "\u0014%\u00A0\u0085Êï,\u0017ø;\"bî") +
                shade05 +
                DecodeString("_aRYâèüñùÑ\u0090\u0091ËÐª¤°ûÔ\u0099\u0088×\u008AtlzhRHBRP1wYzA\n\0\u0004\u0019áù¿ëÁÃÇÀÏùêàê¯\u009EÖþ\u0086\t", "P\u0014ç\u0018\u0012¿8 ÑT¡qh") +
                selectorPrefix +
                DecodeString("Â:*yp~HCE\u0015L%?;7\u000E\u000B\u0011\u0005Sñäæ÷Ã\u0092ÇÙË¡¹ò¢êÇÎ\u0097\u0093|&aqACAB\u0006c#?+:\u0012MD[²©¡¥îÝ\u008C\u0082\u0088±°ï", "-lQ\u000E\u0005\"é") +
                shade15 +
                DecodeString("\u001E&N0", "è@ê\u0011±özõp\u001F\t") +
                selectorPrefix +
                DecodeString("ÙÐÜ\u008Feee|h\u000EYRJP*!6:\u0010D\u0012\u0002\nñãýºÚ¢\u008F\u0096Ù\u00AD¸¢µ\u0081\u009EÔÕ\u0092kew\"*Z$", "?Ç4¨ù¥\u001Eµ") +
                selectorPrefix +
                DecodeString("hcM\u0010\u000B\u0017\u0017êþ¼ëüÔÂØ×\u00A0¨¢úª\u0097\u008D\u0090\u0091/yyr}@W9\u001Aa,&%-\u0008\n\u000BC\u00A0éáûù\u0098\u00A0Ì²", ";Ö\u0016*1Þz") +
                selectorPrefix +
                DecodeString("ÚÝÃ\u0082\u0099f`{m\rTMGS/&39-K\u000E\u001B\tììâì\u0094\u0085\u008CÑÕ³¬ª¤ð\u0088\u008E\u0094\u008D;(>fe\u0004X]U)#n", "Ír±îÂ\u0081\r") +
                shade05 +
                DecodeString("\u001C$\u0015\u001C!%#<:\u0014@\0\u0014ò³°¦îÝ\u008CÀÕ\u00AD¡«ö", "\u001CAæânÇT\u0092\u000C") +
                shade05 +
                DecodeString("\0H4Z]", "") +
                selectorPrefix +
                DecodeString("â\u00A0½°þ\u009EæÓÚohbpwK\u0001GU1rofsV^\0\u001Cí¼\u0084µ¼ÎËÉ\u0095È¯©\u00A0³ØÉÉÇÛ=\u0007i\u0011", "\u009Fj\u0098 ÜÓ(") +
                selectorPrefix +
                DecodeString("", "") +
                selectorPrefix +
                DecodeString("e%>=:\u001B\u001D\u0015W¹¬¶îÉÃÚÝ\u0081òú¡ÿ\u0082Æ\u0096þÛ#gp`2QDPO*sp4?\t\u000F[J¯¹¿¼¤\u0094\u008E\u009B\u0082ÊºÄ", "|ñ«+çSv\u0084Sç") +
                selectorPrefix +
                DecodeString("&dy|yZBT\u0014xkw-\u0008\u000C\u001B\u001E@µ¾â¾ý\u0087Õ¿\u009Cã§°\u00A0ò\u0091\u0084\u0090\u008Fk01{~JN\u001C\u000Blxe}gUIZA\u008Bõ\u0085", "æò\u0091\u009AÓ\\b`") +
                selectorPrefix +
                DecodeString("\0NCRg082rbAI\u0003\u0012æýøª¬\u0095Ü\u0094çá³Åöý\u0089\u008A\u008AÔvakbu\u001E\u000BQX,$ferQZ[AO£¤¯\u0091ß£", "¢;fÛ\u0092b\u0004|nM") +
                selectorPrefix +
                DecodeString("\u0083ÃÜßäµ¿·ñßÎÔ\u0080\u0097by|&\u0010\u001C@\u0010ce7YzA\u0005\u000E\u000EPóâöíÈ\u009D\u008EÖÝ¯©ùèñÔØÞÂ3/8#\u0015['", "s¶(QV\r®\u007FÞ¥") +
                selectorPrefix +
                DecodeString("\u0082ÀÝÐå¶¾°ðÜÏË\u0081\u0094ax{'\u0012\u0018_\u0011`d0Xy@\n\u000F\rQôãõì÷\u009C\u008D×Ú®ªøçðÖÜÙÃ2,9,\u0014X&", "\u001A5N\u0005ïêä3éo4") +
                selectorPrefix +
                DecodeString("-}vErCE]oqt~\u0016\u0001\u000B\u0002\u0015¹¸§é\u0087ú\u008EÎ¶ãê¼¹§Ë\u009A\u009D\u009Fwb+8|GAW\u0013rgcbt\\\\VSº\u0082ò\u009C", "FÉÇ5\n>]¯") +
                selectorPrefix +
                DecodeString("", "Q\u009Eh{\u0001") +
                selectorPrefix +
                DecodeString("\u0095Õ®\u00AD\u008A«\u00AD\u0085ÇÉÜ'}x|kN\u0010\0\u000E2n\rw%oLS\u0017àð¢áôÀßÚ\u0083à¤¯¹¿ËÚßÌ5-7%9\n\u0011;E5", "?\u0099E\u0097ä§") +
                selectorPrefix +
                DecodeString("ü\u008A\u0087\u0096£sum?!\u0004\u000EFQ[2%inR\u0019W*^þ\u0086³ºÌÉ×\u009BÊ\u00AD¯¦±ÚÇ\u008D\u0094\u0090g#\"7\u0015\u0017\u0004\u000C\u000CfcjR\"l", "0þ\u0003ªÄ×¤È") +
                selectorPrefix +
                DecodeString("Î\u009C\u0091cPakC\r\u0013\u0012\u00184#5,7[XA\u000B¥Ô°ì\u0094\u0085\u008CÞÛ¹å¸¿¹\u0090\u0083ÈÙbicu5\u0014\u0005\u0007\u000Cj~~puX`\u000Cr", ")Á\u0088{Õ\u0083") +
                selectorPrefix +
                DecodeString("}\r\u0006\u0015\"óõí¿¡\u0084\u008EÆÑÛ²¥éíÒ\u0099×ªÞ}\u00074;OHH\u001AI,('2[H\u000C\u0017\u0011ç£¢·\u0096\u0097\u0084\u008C\u008CæãêÒ¢ì", "") +
                selectorPrefix +
                DecodeString("\u0004B_^\u001B4<6v^MU\u000F\u0016âùü¦\u0094\u009CÀ\u0090ãå·ÙúÁ\u0085\u008E\u008EÐrewnI\u0012\u000FU\\((ziNQ[_E³¯¸£\u0095Û§", "ùçJ÷ês\u009C") +
                selectorPrefix +
                DecodeString("î¼±\u0084±\u0082\u008Ac-328TCULW{zd+E4P\u000Ct¥¬þûÙ\u0085ØßÙ°£èù\u0083\u0086\u0082\u0096Ô4%%)\n\u001E\u001E\u0010\u0015x@,R", "") +
                selectorPrefix +
                DecodeString("Î\u009C\u0091cPakC\r\u0013\u0012\u00184#5,7[ZA\u000B¥Ô°ì\u0094\u0085\u008CÞÛ¹å¸¿¹\u0090\u0083ÈÙbicu5\u0014\u0005\u0005\u000Cj~~puX`\u000Cr", "2ß5§\u0092") +
                selectorPrefix +
                DecodeString("", "\u0095^ï\u0002") +
                selectorPrefix +
                DecodeString("\r]V%\u0012#%=OQT^öáëâõ\u0099\u0093\u0087Éç\u009Aî®ÖÃÊ\u009C\u0099x*y|xWB\u000B\u0018\\'!7sRGHBT¼¼¶³\u009A¢Ò¼", "") +
                selectorPrefix +
                DecodeString("\tYZY\u001E?!9KUHR\níïæñ\u009D\u009E\u009EÅ\u009B\u009EêªÒÿÆ\u0080\u0095\u0083.}x|kN\u0017\u0014X#%3\u007FnKUCP¸¸ª¿¦®Ö¸", "ÒYá\u001B\u0093\u0089©?") +
                selectorPrefix +
                DecodeString("n<1\u00041\u0002\n\u001C¬°³¿ÕÀÔÃÖøõæªÆµÏ\u008D÷%,~{Y\u0005X_Y0#hy\u0003\u0006\u0002\u0016T³¤¨\u00ADµ\u009F\u009D\u0091\u0092ùÃ\u00ADÝ", "") +
                selectorPrefix +
                DecodeString("", "Í\u009BY5Û¶-\u0007") +
                selectorPrefix +
                DecodeString("2pM@uFN `l\u007F{\u0012\u0008\u000C\u000F¯áõþùÍØ\u008E\u008Bðø¿ñ\u0080Ä\u0090øÙ!`j\u007FzL_\u0008\u0019qi\u007F01X`QX\u0012çÿóòÌ\u0084ÒØÊ±£¾àÁÅßØÏ`a(\u0010\\\"", "\u001B\nzrÉ\u009B") +
                selectorPrefix +
                DecodeString("\u009Cª§¶ö²\u0087\u0099\u009CÛx\018{O^DW#0jw7\u000B\0\u001A\u0014ä¥íúòÇÀ\u0089³½Í", "") +
                selectorPrefix +
                DecodeString("Æ\u009E\u0084\u009Am$uwqC\rO1bi26=\u000E\u000B\u0001\u0015ôæë»ôÉÊÕÜú²¼¹ôÁ\u008E\u0090\u008Ca=gx}DO\u001EKI!f,6\u000ER\u0005\u0003\u0018½\u00A0¯é×Ï\u008FÁÔ\u00A0¿ºäÇÖÞÅÙ#+z|I@FA\u0001d{ahzAM\u0002\u0012çþÒøæ\u0098\u008B\u0083\u009AñèûæýÐÛÕÙwm}etKE\u000F\u001Eqi\u007Fr|\u001B\u0007\u001D\u0016\u000C»ªüïÖÙ\u008A\u0098\u0091²»¤ô\u0096ÛÁ\u0099\u008Fb#!*\u0011\u0018\0EK#lr!\r\u000B\0\u0006Fûæøöô\u009B\u008AÜÏ¶¹êøñ\u0092\u009B\u0084Ôu:>xlB\u0003\u0002\u0003xq`.1\r\u0005\u0019^\u00A0ÿãù¦ÐÚÐÛÚûê¤©\u0087\u009A\u0095\u0085\u0088c*4cOE^D\u00046)!3\u0007UH\u001E\tðû¨¶\u008FÐÙÂ\u0092°¯£±¹È\u008E\u009B\u0096,-1kk_AQ\u0006e/9;2H\u001E\u0006\u0016ä²êàøÊÄÖÝû¤¢¼¬Î\u0098\u0084\u0094e=kcyMEU\\\u000459&4\t\u000C]\u001B\u0017ëéðûÑ\u0092ÝÙÈª¯éª\u0094\u0095\u0081\u009E\u0099)g{wEMA\\Ry8>-1\u0002V\u0007\u000Fðæûò³ÈÅÇß³¤¦»´\u0090ÑÃ×43((!C\u000BFK!)=33\u0011\u0007L_\u0012çùæòÚ\u0081\u0080\u0099\u0089üþêãÕÄßÚÍ)<=-\u0018\u001A\u0016\u000F\th~|nYQYMP·¤§\u00A0®\u009E\u009A\u009D\u009Cüõ\u00A0¶ª\u008DÌ\u0097Ç%D#&0\u001C\u001C\u0002\u0016xfzdi'XCW¹·¿¹«\u008D\u0098\u0081\u008F\u009FõýúëÐÅÅÙÍ4:4)\u0015\u0007\u0007\u0007\niy}iS_#NSµºªµ\u0095\u0089\u009D\u0087\u008B\u0080ÿÿàï×ÁÁÕ08&8,\u0008\u0014\u0006\nn~~enRL@T¸º¾º¤\u008A\u009E\u0080\u008D\u008CôàìîÒÆÃÁ.6?V/\r\u0013\u0003\t\u0013u|zoP_PBP½¼¢¶\u0092\u009B\u0081\u0085\u008Dóëê÷ÑÖÖÙÏ7%!)\u0017k\u001C\u0002\u0012tzetlUCGKµÊ£§°\u0095\u009E\u009F\u0089òæüæêÄØÃ×88>:.\u0015\u0005\u0006\u000Bvg}drZZ@TM¿£¥ªî\u009A\u0081\u0099\u0087õýÿãÏÝÝÂ§\",`nXDJ\u000B\u001A7? 6\u000B\u0002T\u0017\u0010âéú£ìÒßÛÐ§ä§¾º\u0091\u0084ÉÈ,<\"gf\u001E\u000B\u001C\u0004}g(ha\u0003K\u0006\u000BáéýóóÑÇ\u008C\u009FÒ§¹¦²\u009AÁÁÙÌ5; -\u000E\u0019\u001C\u0007\u0012tbaiW\\YZP¶¥¤¬\u0097\u009F\u009C\u0099\u0091÷ääïîÞÙÝÜ=6v8vB\u0010\u0013w#05%oBRO\nàüç¶ù\u0099\u008Cÿ\u0088òéøííÏØÀÖ508Y-\u0014\u0004\u0003\u000F\nj\u007FauVXG;L¶¢ª¬\u0099\u0084\u009E\u0082\u0093÷ùêþÀ\u0094\u009A\u008C\u0090a65\u007FIKB\u000FR,$4c,\u0012\u001F\u001B\u0010ç³çÿ÷ÑÉ\u0088Éµº\u00A0½¸É\u009C\u009B\u009Du`5$3\u001D\u001FBA{`ak`L\rODPá³¨´Ñß×\u0089\u009Cì÷ÙúÁ\u008A\u008E\u0095\u0096b~|oOL\u0002DX4.3-ZG\0\u001AQñïáýþÒ\u0096\u0094±âé²¶½\u008E\u008B\u0081\u0095wgt:nJ_ZN('!l}\u0008\u000E\u0014\r\u00A0óáå§©\u008A\u0091ÈÞ¢©½µ\u0085Ä\u0084\u0098\u008E<-%kZ\u0012:\u0017\u001E5-7>\u0008\u0006\u0008[\u001FëÿæöÍ\u009D\u008E\u0084Ì»ñÛøÿ\u0096\u008C\u0090\u009Fjdv5sCK@\u0001sge%;\u0008WyZ¡åîäúÍÅ\u009FÕ¥¡ºïñÒÄÄ\u008Aej5\u001F<\u0003IDJL)?n{\u0006\u000C\u0016\u0016\u000Béø¨\u0090Ü¢", "n\u0012îwûöZ") +
                selectorPrefix +
                DecodeString("\u0003YAYQh9;?\rI\u000B}^¥îòùÊÏÝÙÈª¯ÿ°\u008D\u0086\u0089\u0090Æqy~1\u0002COA]y#<98\u0003B\u0007\rå¢èúò\u009EÙÇÜùäó¥«\u0083Ë\u0085\u0090e|g+:\u0015\u001B\u0002\u001Cgg&05\u0004\u0002\u0005EX·½¤¾\u0085\u0089ÆÞÛ²\u008E¼¢ÜÏßÖÍ%8#:\u0015\u0018\u0008\u0016K!9!0\u000F\tSRM\u00AD»¶¸çËÁÚÈÿî¸£ª\u0095ÖÜÕu~g9i\u0016\u0002\\H&g}fmTD\u0001\u000Fç\u00A0®íñÏÄÂ\u0082Çª¤º°ßÎ\u0098\u0083\u008Av7;4U^G\u0019Ivb<(\u0006G^OD½¤êõÉÉÅ\u0092\u009C»§½â¬\u0096\u008C\u0097\u009E>-ajzUHFM'np/3\t\u0002\0@òíýÿû\u0099\u008CÚÍ´·ôúó\u0094\u009D\u0086Ösb||z\rI^U\u0010am'/\u001B\u0005\u0015JYãåÿö\u008CÚÚÚØþ®¤¼\u008E\u0088\u008A\u0091Çgg{i\rU[YYy/'=1\t\t\u0010@ñýâøõÀ\u0081ßÓ¯\u00AD¬·\u00ADÞ\u0099\u009D\u008Col4eiVDY\\m+';9\t\u0005\u0018\u0016EôâáõÆ\u0092ÃÃÌª§¶÷\u008C\u0081\u009B\u0093\u008Fie~sU\u0012\u001E\u0018\u0008\u007Flle\u0007G\u001A\u0007\u001Díù÷÷íË\u0090\u0093Ö£½¢¾¦ÍÜÝÍ;;).*\t\u001C\u001F\nmxaadVRKM¬²\u00A0¢¥\u0095\u009D\u0089\u0094\u008BèûìêÚÞÙÐÀ:}uoJ\tT\n\u0019\u0008\u007FbtXX^ZDª¾\u00A0\u00ADã\u0094\u009F\u009B\u0085óûýïñÔÝÃÛ0:?(-\n\u0018\u001A\u0008p~peiK[CN\u00AD½¡¥¯\u0093ç\u008A\u0097ñööùéÍÙÃÏC2 -,\u0012\u0006\u0004\u0016\u000CtzthLPBFR²¢¡ª\u0096\u0088\u009C\u0098\u0084öúþàÎÒÜÁ°7%++\u0011\u000B\u001C\u000C\u0012r{\u0012kq__EW±¸¾£¬\u0093\u008C\u0086\u0094ùøþúî×ÅÁÉ6(78,\u0015\u0013\u001E\nsi}ek/XFVH¶¹¸¨\u0091\u0087\u0083\u0087\u0089\u0086ÿãôÑÚÃÅÎ+?#-\u0001\u001B\u001E\u0018\u0004tz~jQIZGJ£¹\u00A0¶¦\u0096\u009C\u0098\u0089ûçáæ\u0092ÖÝÝÃ28<.0\u0010\u001E\u0007`fh<\"$\u0008\u000EO^æîâù¦ÍÅßÝ\u0084µ¹¦´\u0089\u008CÊ\u0095\u0092gn\u007F Q]BXU a$3\u0005\u001C\u0007LOª¾\u00A0éØ\u009C\u0089\u009A\u0082ÿå¶æãÉ\u009E\u0082\u009C=(8#\u0015\u0006\rVZ!\"7%1\u0010\u0002\u0017WóíÿóüÐ\u0091\u0092×¯ê¼°¬\u0086\u008B\u0085Ã \r.5~BIZ_M)8:?O\u0019\u001F\u0004\u0017ñåüô\u009B\u0088ÃÓÛ°ë¦¶\u0090ÜäÕÜtjv}III\u0018H,:kxn\u0016\u0015Oq¢©àöúÁÅÝÝìª\u00A0¢©\u008B\u0086ÈÙ0xw-\u0017\u0004\u000BBX$#';;N\u0006\u0014\u001E\u000B¼¼º®ÐÌÝ\u008C´åì¾»\u0093\u008F\u0086\u0098Ðiiun\u001B\u0005\u001E\u0018\u00086.?bjGN\u0016\tñùþê¥\u0086ÉÑÝ£¼¼£åï\u0091ùÔfhb|>", "L\u009FEñ¬þ") +
                selectorPrefix +
                DecodeString("\u009D·»³·Î\u0083\u0081\u009B\u0099$p\u00189\0EOVW$8>-1\u0002@\u001D\u0016ãîõ\u00ADë×À\u009B\u0098¥©»·ç\u008D\u0086\u0093\u009Ed'|`z\u000FS_U{2:3dOV\u0002\u000E\u0018¦úýÿÖÁ\u008D\u0090\u008FõüöýÁ\u0080\u008A\u009F\u009Amx.=\u0010\u0018\u001F\u0013\u001Ad=;<\u0017%\u0001\rA¤º±¨¿\u0092\u009D\u0094\u008Fòîð¡»\u0097\u009F\u009A\u0095l47&0\u0014\u000B\u0013B,$!%`C\u0003\u0006\rð½¡ºëÔÝ\u009FÏ\u008Cè¢¦¼ÍÛÀÇÎ)~b|\u0005\tHZR+?i\"\r\u0001\u0001\u001D@£ãæíÐ\u009D\u0081\u009AË´½ÿ¯ìÈ\u0082\u0086\u009C,;(!&\tUXR,\"ww&\u0008\0I\tñéìó\u00A0\u0083ÛÀÜ³¢¼£¹ÄÊ\u0089\u0095li}/oFXX^\u0002a% /\u0012S_X\tòû½éÄÚÆÐ\u0093§¤¿öÇÇ\u009D\u0081\u0085hn/>FNBY\u00111?==e\u0003\u001B\u0011\u0015ííô¬ýÉÅÃ\u0097³½£³ç\u0081\u009D\u0097\u0097nlk-nPY]R%j\"<2\u0006\t\u0010\u0008EôâáõÆ\u0092ÃÃÌª§¶÷\u008D\u0081\u0081\u0093\u0097je} SGZXY\u007F8&+\u000F\u000C\u000BX\u0011êþôêóÏÀÝÏøøþâåÂÒÏ\u009D\"}bvpVJ\\H,uh;<\u0010\u0019\u001B\u0001¨·\u00A0¢¥\u0091\u0093\u0088\u008C\u0093öáä÷ÒÇÇÎÌ?4 7\u0017\u0007\u0007\u000E\u0008rt\u007FnO^WGE³¢µ§\u009C×ÏÁÔã®ìÿ\u0092ÕÜÚÂ3;=!1\u0013\u001F\0xqx~nnT@DT³¸¸¶®\u0094\u0085\u0082\u008BìòàæîÔÊÃÏ.0>!0\u0016\u0004\u0002\n\u0008\nuzjSQ\\BP¶¾¤Ù\u0094\u0086\u0097\u0086\u008CèþüêÒÐÎÆÒ=9#5\u0017\t\u001C\u0005\u000Bcy\u007FamWAMU·»¤Û\u00AD\u008B\u0095\u0081\u008BíúöøìÕ¨Á×8:>:.\u0015\u0005\u0006\u000Bvg{{dS[]KL¨¾¤¬\u0082\u0091\u009E\u0086\u008FýààéÏÛßÁ±7;=-\u0011\u001C\u0003\u0005\u000Ejxbn#T^[L±¦¢«±\u0095\u009D\u0083\u009BñøþîîÔÀÀË,=\"!>\u0016\u001D\u001D\u0003qycddJZC5³¶\u00A0¬¬\u0092\u0086\u0088\u0096\u008Aôù\u008EüÂ\u009A\u0084\u008E\u0092c03}KE\\\rP*\"6a\u0012\u001C\u001D\u0019\u0016á±åñÉÓË\u008EÏ·¸¾³ºË\u009A\u009D\u009Fwb+*1\u0013\u001FDCyn\u007FibJ\u000BMFæ¨ûäüÊØÔÖ²ªóò±\u0082\u009E\u0083\u0091x/?;.\u0010\u001C\u0005\u000E\u0013vadwSGBDH±º¿·\u0093\u0086\u0099\u0083\u008AüùþôÔÉÛÂÍ<?;>\u001E\u001BI\u0015U'wv\u0014>\u001F\u0008\u0006J¥·¬çÿÑÄ\u0093Þüï\u0082çïÊÝÊÈ-:>8(\u0013\u001D~\u0008wi|biOXDVK·ºØ©\u0091\u0087\u0089\u0081\u0086éýçôÒÚ×ÑÝvxjvD\u0015\u0008PT('h7\u000F\t\u000BN\u000F÷øþóú\u009CÚÜÒ¶¬ë¤ª\u0097\u0083\u0098\u009F/~ysjM\u0016\u0001\u0014x|?.fCDLE¯à°©³Ä\u0094\u008D\u0097Ì°ªêùËÒú×ÞdlwpE[_BP!a!?\u0011\r\u000E\u0002G¤åý´ÒÂÞÐÝ·ññÒÿÆ\u008F\u0095\u0098hmcwjHI\u0019K-:9#7\n\u0002IZííéâ½ÐÄÂ\u0082Êçî¥½\u0087\u008E\u0098\u0096g*zzl\u0019\n\0HG}Gt{\u0012\u0008\u0014\u0013\u0017ëë¾øÎÜÛÙÐþëã©\u0098ÜäÕÜtjv}III\u0018P&,%bnHX\u0006\u001Eï²\u009A·¾ÈÍÁÝ¨¦âº¸\u0082\u009FÈÔ0&:dxI\u00108\u0019`$;'/\u000C\u0018KX\u001BãëõîÎÝ\u008B½ÃÏâ·»\u0093\u0083Ï", "2¼×öE\u0002\u0002") +
                selectorPrefix +
                DecodeString("L\0\nàæ¡âòÀÄ\u0092ÂÊçî·½\u0080\u0081\u0096\u008Aor`q1JGP_Z|8&7JK\u0014\u0016\nä¶ú÷ÀÏÊ\u0099Î²¬ù¡\u008D\u008BÕ\u0080\u0088b3>%SQI\u0015K*.%0bA\\DK§®°ÿûÌËÛÎüïþæíÁÌÒ\u008FhmxTr\\\u0016\u0015\t`wnalC^A__ðèæèËÆÞ\u008A\u0099ôââýÁ\u0090\u0082\u009A\u0093v14rU\\_\u000C\u0012k<%.N\u0010][\u0013ñí¾ª¯\u0096\u009D\u009BÈ´®÷÷¦\u0088\u0080\u009D\u00898q|~pN\u0011\u0014R5<?lrK\u001C\u0005\u000E®ð½»óÑÍ\u009E\u0089\u0086ÿôû£\u008E\u0080\u009E\u009CÙ&uyw\u0018Z@V] qt*\u0013\r\u001C\u0013\u000Fòîµ¹ØÊÂÛÏù¹´ª¶\u0080ÐÓ\u0093w~a\"0\tZCLl:5%7\u0003B\u0010\u0015ì§¨¶îÐÒÞÜýà¨¼°\u008FÇ\u0083\u008Dlb4pjFD^\\[}.82\u0012D\u0002\u0002\u0012à¶öìÄÆÀÒÙÿ¸¦«\u008F\u008C\u008BØ\u0090mewzAW\u0014GS6$5c,\u0012\u001F\u001B\u0010ç¤üþðÀÆÜÓ¯ò½¹¨\u008A\u008FÉ\u008Auz`}x\tF[M%5\"<1\n\u001EKIQ³¶³¥\u009EÎ\u0090ÃÌ¤¢\u00A0¼\u008E\u009A\u0082ËÚhmghHP\u0007\u0006\u0013sr``YSBEP³¦¡¶¨\u009F\u009F\u008D\u0082öååùéÜÚÄÂ.=>!&\u0014\u0014\u0004\u0013fvs&<\u0010\u0003R\u001D½\u00A0Ã¦\u00AD\u008D\u0093\u0081\u0089\u0093ÿãáéÖªÃÆÐ?=%7\u0015\u0007\u0002\u0007\te\u007FctQZCCS·¹¥¹\u0092\u0090\u0080\u0082\u008C÷æäöìÔÚ¸Ã-;  3\u0013\u0003\u0007\tu\neyfU]_O¯»½¡½\u0097\u0085\u008B\u008BñëùûîÓÝÑË.><$0\u001A\u0004\u0004\n\u000B\n~zbPX\\EG«½¢Ù\u0092\u0086\u0096\u0084\u008Cèøã÷ÔÕØÕÉ*3\"(\u000C\u0014\u001D\u001B\u000Fs}q`qW\\LW±º¾¤®\u0092à\u0081\u008Dïÿÿâñ×ØÜÊ1?L%-\n\u001B\0\u0015st`flTJBIQ¿½¥·\u0091\u0098\u009E\u0083\u008CóìàëÏÑßÇÑ75=+\u0010d\u001C\u0007\u0013}{cuYI[GHÙ\u00AD±ëëßÁÑ\u0086å¯¹»²ß\u0082\u009C\u0094g2cclJGV\06 &\"8_\u0018\u0006\u000Bïìë¸ëÊÎÅÐ\u0085ôãáé\u0092\u0091ËÐÑ81;|\u001C\u0015\u001FDH\"rqsZbOV\u001FåèùþÒÈÛÛØî¸´¨º\u0087\u0099ÎÛme<jzVHUOyiZw~\u0007\r\u0010\u0011æúàãóÀ\u0086ÂÖ³®º¼³\u008DÐÑ\u0094eaz5hLZ\n2\u001Ff=5?\u0006\0\u001E\u0010Sñãã\u00A0\u0081\u0099ßÎ\u0086Îëò©\u0081\u0083\u008A\u009C\u0092c&pvTSAX\u0006c{! dlMT\u000BãíôþðÂ\u0081ßß§¼õçóÑ\u0099\u0097\u0094:\u0002/6pEYUP.j\"0:\u0017P\\IQ³ÿñö\u0099£\u0090\u0097Ý°¾\u00A0µ\u0093ÒÏ\u0092\u0098cmfvU\u0013%K7", "J÷ZÏ\u0087\r") +
                selectorPrefix +
                DecodeString("\u000EFL\"$\u007F,>\u0004M\u000Fq¢©àöúÁÅÝÝì¤ª°©ÞËÀ\u008Bde4\u001C`.", "5Ã4\u0001ýî\u0085") +
                selectorPrefix +
                DecodeString("=E\u000BI3`g:0$\u0017G\u0015\u001D\u001CéÿõïËÆÞ\u008D\u009E«£½¿ÚâÏÖ\u009Ej`|h\u001B\u0008", "\u0082Dø]ðÑ®êêô") +
                linkColorCss +
                DecodeString("\u000C48F", "") +
                selectorPrefix +
                DecodeString("ç¾õ§éÊÑ\u0095aui|r\u000EH]W\\-`'/\u0003\u001B\u0004M^", "\r\u008FÜNÂ!´è{\u0083új-(;") +
                standardOverlayColor +
                DecodeString("", "") +
                standardOverlayColor +
                DecodeString("[m\u0013\u007F", "B±~í\u0093ýÛ(") +
                selectorPrefix +
                DecodeString("\\ó°÷ñíÕÙ\u0099Øª\u00A0¼³òÅ\u0084ÂÀd`bdj\u0008O[S-,cv5VQ\u0014\u0010òôú¸ÿËÃÝÜ\u0093æ¥çá\u0084\u0080\u0082\u0084\u008A+n|rNM\u001C\u0017Vqv53\u0013\u001B\u001B[\u001Eìâþý\u008C\u0087Æ\u0080\u0086¥££««Ë\u008E\u009C\u0092on=8w\u0010\u0017RR0:$z=\r\u0005\u001F\u001E¡ó\u0085¶½ÉÊÀÞ©©ã·°\u008C\u0089\u009AÕssogh\u0019\n\u0001\u00035;G", "ìÃÛïM*ÃÅ;") +
                selectorPrefix +
                DecodeString("", "") +
                selectorPrefix +
                DecodeString("ØbkavwR_^LZf6^{B\u0004\u0011\u0005\u0019ìâ¾öÄÎÛ\u008C\u009Dö¹·´ÛíÎÕ\u009Ekyv|R\nMZP,8kx", "\\i´~BxK") +
                shade20Alt +
                DecodeString("\u0088°áè\u00AD¹¯\u0080\u008E\u0080Ômmib0SBVM(}nc,\u001BQ{X_öìðÿËÇ×\u008D\u009EõâàíÔ\u009A\u008A\u009BÆ\u000F,3j@LK_S#f><\u0006\u0013TUM\u00AD¸¤êúË\u0096¾\u009Bâ¾¹³ª\u008DÖÓÃ2,+\u001Dc/", "g[\u008Cdú|Ï") +
                selectorPrefix +
                DecodeString("z\u000E\u0004O\rw¤«âøÄÃÇÛÛî¦´¾«ÜÍÆ\u0089fg*\u0012?\u0006A]H6d##'\t\tIZåíìÿðÅÇ\u0089³½Í", "R|¿Ëð]pá±") +
                selectorPrefix +
                DecodeString("Ûvf1c\u0015\u0006\rXR1=}$*\u001C\0\u0016@¡ìæåþ\u009F¡\u0092\u0099°¦ª±µ\u008D\u008DÜ\u0094eaz/<\u0011XTU\u0004L0^", "") +
                selectorPrefix +
                DecodeString("\u0080ÒÂ\u009Bß«¯²³³\u008F\u009E\u0080Ûx\018sO^@\u00161=);;_L\u001D\u0015ïí´\u009Cà®", "C¬\u0092\u001E") +
                selectorPrefix +
                DecodeString("ÿ½\u0099\u008D\u008Bf76{wCN_Y-1w\n~\u001EfSZãçýòøÖ\u0086ÀØ¤®»¦æÃÚßÊ5ukx')\n\u0011OV\"9<aBY^O\u000Càá¨\u0090\u0081\u0088ÇÓÔ££¦ãÀ×ÀÍ\u008Eaf)\u0013\0\u0007CTN$#?u=\t\u0019\0\u0014ï³°§°\u0097ÞÖ×úÂ²Ü×", "") +
                selectorPrefix +
                DecodeString("÷¶ÔÌ\u0088ð\")vxpQ\u0001@S;-uv", "\u001Bb&4ó\u009FöÇ-½") +
                $"{opacityValues[1]}" +
                DecodeString("", "àO¼3ê") +
                selectorPrefix +
                DecodeString("", "W³õ\u0092\u0008/ðø") +
                $"{opacityValues[2]}" +
                DecodeString("\u0081\u009Fo2\u001A7>HMA](&b41\u000B\u0008\u0019Tóóïçè\u0099\u008A\u0080ÊÚ«öÞûÂ\u0084\u0091\u0085\u0099oc9yNFS\\\u0013 \"7`AY\u001D\u0013\u0010¿\u0081²¹ÆÈÀÁ\u0091´¯¸¿·\u0092×ÔÌ3:*\u0012?\u0006K[U6d##'\t\tIZïçýûüÈ\u0090¸ÄÊ", "*oP\nðèî=¢") +
                selectorPrefix +
                DecodeString("D\u0003AYû\u008D®µúÌÄÅ\u0095Ì¯·±áÂ", "³Ñ!½ç") +
                $"{opacityValues[3]}" +
                DecodeString("\u0092\u0082\u0083Îö$+\u007FxR@G[\u0011!&>;4K\u001E\0\u001Aðýª·¯×ÉÞ\u0081Ëèï»¼\u0096\u008C\u009B\u0097,jcy~O\u0006WW$}nd.\u0006\u0007Jr_¦ëûõÖ\u0084ÇÒ×¢¤§àÁßßÆÆ\u000F,3|NF[\u001BN02><ZG\0\u001A\u000Eîëý£\u0095Û§", "V\u009EK\u00A0¦ë\u0089^û\u001B") +
                selectorPrefix +
                DecodeString("", "") +
                $"{opacityValues[4]}" +
                DecodeString("õëø§©\u008A\u0091ÕÞ´ª½µÏ\u008B\u009C\u0098\u009Dm goC[D\r\u001Et>67ZbOV\u0010åùõðÎ\u008AÌÙÓ\u00A0¡ü½±\u0082×ÔÊqo|#\u0015\u0006\rRT,=} ;\u000C\u000B\u001B\u000E»¨¸¦\u00AD\u009F¡\u0092\u0099¦¨\u00A0¡ñ\u0090\u009E\u0088\u0094e=.{sQGPT\u0004L0^", "\t\u001AqòÂõ") +
                selectorPrefix +
                DecodeString("", "") +
                $"{opacityValues[5]}" +
                DecodeString("óíâ\u00AD\u0097\u0084\u008BßØ²\u00A0§»ñ\u0081\u0086\u009E\u009Bk*}a}Q^\u000B\u0018\u000E4(9`hIP\u001A\u001F÷ëúô\u008CÊÃÙÞ¯æ··\u0084ÝÎÄ\u008Eaf)\u0013\0\u0007HZR7g&=6\u0001\u0005\0A¢¾\u00A0§¥¯\u008C\u0093Ü®¦»û®\u0090\u0092\u009E\u009C;(ayoIJ^\u0002J:D", "") +
                selectorPrefix +
                DecodeString("g&c|\u0018`QX\u0019éãà¶ÑÀÊÒ\u0084å", "") +
                $"{opacityValues[6]}" +
                DecodeString("2\"#nVCJ\u001C\u0019\ráäú¶ÀÅßÔÕè¿§»\u0093\u009CÕÖÌwi~!+\u0008\u000F[\\6,;7M\u0005\u0002\u001A\u001Fè§ôöû\u009C\u008D\u0085É§¤ëÝþÅ\u008A\u009C\u0094v$grwBDG\0a\u007F\u007FffnKR\u001Fïéú¸ï×ÓÝÝ\u0085æ£»©\u008F\u0088\u009CÌô{\u0007\u001E", "Ä\"}Û\u0095\u0012\u001B") +
                selectorPrefix +
                DecodeString("", "#Ê)î\rT\t\u00A0\\") +
                selectorPrefix +
                DecodeString("ô¯\u008AÉ\u008BýÞ&n{wM[\n\u0017", "IGGü¥Ôó") +
                backgroundCss +
                DecodeString("U\u007F\\£èðûôÁßÛÎ¬\u00ADý´±\u0089\u0083\u0081À\"", "åte®×") +
                shade30 +
                DecodeString("ÞæÓÚo`~:iLHGR{h}$8\tPx\u0004\u008A", "èEAv\u0002§") +
                selectorPrefix +
                DecodeString("r-\u0004KN", "") +
                selectorPrefix +
                DecodeString("", "¦\u0006%\u0097ô") +
                shade40 +
                DecodeString("", "çÇ±'\u008F\u001Eéf") +
                selectorPrefix +
                DecodeString("@\u0013\u0006Y\\", "×ûÊÁ!¹>À\u0019:ñm") +
                selectorPrefix +
                DecodeString("°ãú\u0089\u008C", "Í³{\u0093\u00907î\n") +
                selectorPrefix +
                DecodeString("\u000FBOd0Xy@\u0017\u000F\u0011\u0018êäöµóÃËÀ\u0081âùþâ¬\u0080\u0081Èð\")`vzAE]]l:&15\u0010QRI®²üðñ\u0098\u00A0\u0091\u0098Ò¯£ù¬\u008B\u008D\u0084\u009FÄ&?f~O\u0012:J4O", "\u0018°Å\u00A0íeÇ\u0013î\u00ADÞ") +
                selectorPrefix +
                DecodeString("", "") +
                shade20 +
                DecodeString("}Gt{\0\u0008\u0013\u001C\u0019÷ãæôÅ\u0085ÌÙÑ«¹èù", "\u0091Q\u0081áe") +
                shade10 +
                DecodeString("", "") +
                uiFontFamily +
                DecodeString("Á\u0008)0qqKX\u001EI(2*l}TEJ\u000Båêµ\u009F¼\u0083ÝÙÑË£à§«\u0083\u008A\u0095ÍÞv\u007Fq6U[QG\u0005O1YP", "þ\u009821çë") +
                selectorPrefix +
                DecodeString("Ä\u008F\u009B\u008F/k`rx\tI^V#,n.VCJ\u0012\r\rõâæ¡\u0082ÍÕÑß°\u00A0§áëÈÏ\u0090\u0092kx>|@EFZD~k", ">\u007FSÓv\t\u0004\u0015ÊAøó}õf") +
                uiFontStyle +
                DecodeString("¿\u0081²¹ÏÑËÇÚ¯¥¦âÿ\u0087\u0098\u0080\u00948\018oGIPR,.jwpRY\u0001\u001Fì³\u0085¶½ÂÄÜÍí´§¯¹ÙÊÁÖ8ukx')\n\u0011OW/91v\u0011\u0019\u0011\u0014\u001B¿¬ãèÄ\u0093¥Ë·", "Ä92T&Ú") +
                selectorPrefix +
                DecodeString("Ð\u0093\u0097p#wtFL\u001DUR*/8z\u0011H\u0014|]¤èçëÓÈÜ\u008F\u009C·¯©¬äìÍÔ\u009Fjyat~_\u0017\u0014R,%99;^f\u000Ep", "Ê\u0005ç9®¬°\u0005tp") +
                selectorPrefix +
                DecodeString("", "pG\u001Dô\u0003\\Ý") +
                selectorPrefix +
                DecodeString("¶³ÇÄÖÜí¥¢º¿\u0088ÐËÕwbl~uW\u0007B[M)!89\u0003\u001B]\u0003\u000CäïøºÚ¢\u008F\u0096ß«³ÿª\u0088\u0086\u008A\u009A\u008B>+{wSBZ\u0015\u000Cczqik\u0016\u0015TJ¶ùè·ê×ÍÝÉ±©½³³\u0090ÐøÙ!j`dyAY\u0008\u00193(\"<8C^\u0001\0_òÿõõÑÙÑÅÛ«¸èÐ\u009Câ", "") +
                selectorPrefix +
                DecodeString("àé\u00ADº¸\u0086Ç\u0093\u0094ode/&\u000E]TZT/9y(\u0001\u001B\u001F\u001B\u0012çíá·ÕÀÚÛßä°ØùÀ\u0085\u0081\u008DÑwcs}OP\u0014\u0015U-94,\u007FVMD[³½àï¾\u0094\u0098ÃÂá", "\u008B8X¤nOò\u0090±µ") +
                shade05 +
                DecodeString("", "") +
                selectorPrefix +
                DecodeString("¦£÷ôÆÌ\u009DÕÒª¯¸àÛÅ\u0098\u0093\u009Fneg7RK]YQ()3+M\u0013\u0006\0\u0011á°ù÷éÃß\u0094ÀÈéðµ±\u009DÁ\u0080\u0092cm\u007F`$\u0005E]I$<of}TKCMðÿ®¤¨ÓÒ\u0091", ",È\u0014}n\u008BE\\\u001BÞ") +
                shade15 +
                DecodeString("x@,R", "a¾5íË1¯") +
                selectorPrefix +
                DecodeString("\u0081\u0086ÌÙÙ¡æ°µ\u008F\u0084\u0085ÏÆ)|w{KNZ\u0018O 8>43\u0004\u000C\u0006VàüäãñË\u008CÈ°È¬¦¥\u00AD\u0088\u008A\u008BÃ!f`xx\u001F!O3", "") +
                selectorPrefix +
                DecodeString("z\u0011\u001A\nV\u001Eëï÷¹Û\u00AD\u008E\u0095Øª¹¡´¾\u009F×Ô\u0099oers$,P>1", "") +
                selectorPrefix +
                DecodeString("", "#\u00151\u0008Mz") +
                backgroundCss +
                DecodeString("Lt¥¬ðõÍÇÝ\u008C\u009D", "Å\u001DBRVÃòê") +
                textColorCss +
                DecodeString("Zb\u0012|", "A½ök§Åj©\u0018\u009E\u0089A½");

            // A custom base style, when given, becomes one extra rule that also repeats the
            // background color.
            if (customBaseStyle != null) {
                theCSS += DecodeString("µ", "@à\u0080\u001E+pÑ¤Ï\u0010óa`") +
                customBaseStyle +
                          DecodeString("", "È$çÖ\u000Cì-á\u007F\u0007o") +
                 backgroundCss +  DecodeString("¸\u0080ì", "");
            }
            // Adds the rule that applies the resolved text family under selectorPrefix;
            // textFontFamily was set by either branch above.
            if (textFontFamily != null) { 
theCSS += DecodeString("\u001E", "ô\u00900^/ôçÏýá°ï\u00A0½") +
    selectorPrefix +
           DecodeString("", "\"n\u0082øóÎ\u009EñË") +
        textFontFamily +
        DecodeString("PE\u008Fñ\u0099",
    "RÌ}Úu×ãï¥\"\u009E");
}
            
    // One family rule per style with its own family. The style-to-selector mapping returns an
    // empty string for styles that have no selector, and those are skipped. Unlike the font link,
    // the family name here keeps its spaces.
    foreach (var style in FontFamiliesDict.Keys) {
        var family = GetFontFamily(style);
        var selector = __x_x_xxxxx___xx__x_x__x.___xx_____xxx_______x___(style);
        if (selector != "") {
            theCSS += DecodeString("ï", "ÏJêàüd[vy'") +
                selectorPrefix +
            DecodeString("£", "") + selector + DecodeString("£ñ\u009B¸¿ÀÂÚÏï¯±º·\u0089\u0095ÉÚ%", "\u0080~:J\t¡\u0096º") +
            family + DecodeString("°¥¯Ñ¹", "qidX\u0087\u00994");
        }
    }


            // One rule per italic entry; a false entry still writes a rule but with an empty
            // declaration, which leaves the style's inherited slant alone.
            foreach (var style in FontItalicDict.Keys) {
                var selector = __x_x_xxxxx___xx__x_x__x.___xx_____xxx_______x___(style);
                var unerlinedThis = "";

                if (IsItalic(style)) {
                    unerlinedThis = DecodeString("¥¥¿¬ò\u0095\u0099\u008D\u0097f01qkGA]Xy", "õþZtÑ~8}F&h");
                }

            theCSS += DecodeString("\u009E", "«f~\u0004k«") +
             selectorPrefix +
                DecodeString("¤", "¬ÏW°\u009Eñ\u0003=<9") + selector +
            DecodeString("ù\u009BíÎÕ", "\u0011\u00A0MÚ\u0002°") +
            unerlinedThis +
                    DecodeString("\nz\u0004", "");
            }
    



            // One weight rule per explicit entry. GetFontWeight returns the dictionary value here
            // because the key exists, so the heading and default fallbacks never apply in this
            // loop.
            foreach (var style in FontWeightDict.Keys)
            {
                var selector = __x_x_xxxxx___xx__x_x__x.___xx_____xxx_______x___(style);
                var weight = GetFontWeight(style);
                theCSS += DecodeString("ã", "ïaõ¢£4Ð\r\tix") +
    selectorPrefix +
        DecodeString("Ø", "\u0018\u008FsÝ¹") +
            selector +
            DecodeString("O\rw¤«ôöÎÓ\u0083ÂÙª\u00AD¹¬åÆ", "") + $"{weight}" +
              DecodeString("(\u0010\\\"", ".øY\u0092¦\u0014FÀ\u000C");
            }


            // Left adds an empty declaration, Right adds one decoded alignment, and any other
            // justification value takes the third decoded alignment.
            foreach (var style in JustificationDict.Keys) {
                var selector = __x_x_xxxxx___xx__x_x__x.___xx_____xxx_______x___(style);
                var justification = GetJustification(style);
                var alignCss = 
                     justification == _xxx___x_xxxx_xxxxx_.Left ? "" : justification == _xxx___x_xxxx_xxxxx_.Right ? DecodeString("\u0007\u001Fùü¢÷ñÍÌÜ\u0083àµ§²´\u0097Ñ", "") : DecodeString("", "èWN\\¦'\u0084"); 
                theCSS += DecodeString("A", "") +
      selectorPrefix +
            DecodeString("y", "ïÛ^/\u0019Î\u0005Û*") + selector +
            DecodeString("\u001A:Bov", "") + alignCss +
            DecodeString("ø\u0084\u000B", "");
            }











            // Characters 3 to 8 of the stored #AARRGGBB text are the six RGB digits without alpha;
            // for "#ff336699" the rule gets "336699".
            foreach (var style in FontColorDict.Keys) {
                var selector = __x_x_xxxxx___xx__x_x__x.___xx_____xxx_______x___(style);
                var thisString = FontColorDict[style].Substring(3, 6);
                theCSS += DecodeString(";", "·õ;H:¼\u0096s+f:") +
                 selectorPrefix +
                DecodeString("ê", "\u0084²ÄÎ½3") +  selector +
                DecodeString("¬è\u0090\u0081\u0088ÌÙÑ«¹èùÃ", "") + thisString +
                DecodeString("E\u008Fñ\u0099", ""); 
            }






            // Zero spacing writes no rule, matching the 0 default of GetLetterSpacing. The float
            // is formatted with the current culture through interpolation.
            foreach (var style in FontLetterSpacingDict.Keys) {
                var selector = __x_x_xxxxx___xx__x_x__x.___xx_____xxx_______x___(style);
                var sd = FontLetterSpacingDict[style];
                if (sd != 0) {
                    theCSS +=
                DecodeString("£", "\u009Ef(|o4") +
     selectorPrefix + DecodeString("\u0005", "\u009E=Ùo¬ê\u0097NË9çu`ßA") +
              selector +
                  DecodeString( "Ð\u008Cô&-x~V]UE\u00136<29\u0008\u0006\u0008L]", "¿BÊ$\u008A") +
                  $"{sd}" +
                DecodeString("l},\u0014X&", "ºî>!\u00077²E");
                }
    }
            // Only entries whose value is true add an uppercase rule; false entries loaded from
            // JSON write nothing.
            foreach (var style in FontIsAllCapsDict.Keys) {
                var selector = __x_x_xxxxx___xx__x_x__x.___xx_____xxx_______x___(style);
                if (FontIsAllCapsDict[style]) {
                    theCSS += DecodeString("a", "\u0088\u0011÷Ù") +
                      selectorPrefix +
                     DecodeString("\"", "\u00AD\u0092Õën¤&Yº¹L") +
                     selector +
                     DecodeString("ï\u00AD×ÄË\u0086\u009Cy|\"boEEA_/5#o|\u0016\u001A\u0001\u001D\råìçþ\u0099£Í½", "\u0081\u000C^ãx¼\u0011");
                }
        }



            // Turns the stored rule type into two flags: Bottom sets one, Top the other, Both sets
            // both, and None or any other value leaves both false so no rule is written.
            foreach (var style in HeadingLinesTypeDict.Keys)
            {
                var selector = __x_x_xxxxx___xx__x_x__x.___xx_____xxx_______x___(style);
                bool hasBottomLine = false;
                bool hasTopLine = false;
                switch (HeadingLinesTypeDict[style])
                {
                    case _xx_x___x_x______x__xxx_.Bottom:
                        hasBottomLine = true;
                        break;
                    case _xx_x___x_x______x__xxx_.Top:
                        hasTopLine = true;
                        break;
                    case _xx_x___x_x______x__xxx_.Both:
                        hasTopLine = true;
                        hasBottomLine = true;
                        break;
                }
                // Styles with no selector, or with neither flag set, add nothing.
                if (selector != "") {
                    if (hasTopLine || hasBottomLine)
                    {
                        string barcss = "";
                        string baroutcss = "";
                        if (hasTopLine)
                        {
                            // Both the top and the bottom rule are drawn in the text color,
                            // reusing textColorCss.
                            barcss = DecodeString("@FBS[7a'5\u0011ROG\rü«áöÌÎÊ\u0095", "") + textColorCss + DecodeString("6", "\u0083\tÛ¤");
                        }
                        if (hasBottomLine)
                        {
                            baroutcss = DecodeString("\u0019íûôòì\u0088ÎÜÎµ§¢ìýÕ\u009B\u008AÙrgc\u007Fy\u0004", ":\u0014\r {ãÎa\u0017Ä") + textColorCss + DecodeString("+", "\u0085\u0004±Ô#nÅ}K");
                        }
                        // One rule holds whichever of the top and bottom parts are present; an
                        // absent part contributes an empty string between the fixed fragments.
                        theCSS +=
                    DecodeString("9", "º|9ÂÙç") +
         selectorPrefix + DecodeString("\\", "osí««ttnÛ.Õ×") + selector +
             DecodeString("ªê\u0092¿\u0086", "") + barcss +
         DecodeString("Èéð", "") + baroutcss +
DecodeString("c\r}", "¨Zç~Ôµx/\u0018É\u0087y\u007FSÖn");
                    }
                }
            }
            // The CSS grows by plain string concatenation, so each rule added above creates a new
            // copy of the whole text.
            return theCSS;
        }

        /// <summary>
        /// The three scale choices for headings; the constructor picks index 2 (0.5), and BuildCss
        /// multiplies the chosen factor into the first three heading levels.
        /// </summary>
        public static readonly float[] HeadingScaleFactors = new float[] {
        0.2f,
        0.35f,
        0.5f
        };
        /// <summary>
        /// One shared palette built with its own defaults and used only as the source of
        /// ResetColors values. Static fields are set up before the first instance is built, so the
        /// constructor can read it.
        /// </summary>
        private static EditorPalette DefaultPalette = new EditorPalette();
        /// <summary>
        /// Public and writable, so a change here affects the font link from every later BuildCss
        /// call.
        /// </summary>
        public static string FontLinkPrefix = DecodeString("BELO5w{t\u0004\u0006\u001E\u0003\r«ëüõÆÄÊ×Í\u00AD¸üº\u008F\u008AÁ\u0096\u008Fw4txMNBL\u0001", "Àf\u0004þr|\u0019¡");
    }

}
