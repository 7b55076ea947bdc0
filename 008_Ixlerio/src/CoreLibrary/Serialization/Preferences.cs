/*
 * Holds one set of display preferences and turns it into JSON and into a style sheet. The state is
 * six base colors, a default font family list, weight and heading scale, and eight dictionaries
 * keyed by BoldMode for per-mode styling. The SKColor fields are skipped by Newtonsoft.Json and
 * saved through hex string properties that convert with ColorFormat. Getter methods fall back to
 * fixed defaults when a mode has no entry, and setter methods fill the dictionaries. Clone and
 * IsEquivalentTo both work on ToJson output, ApplyTo copies colors into a ColorScheme, and
 * BuildStyleSheet renders the same state into style text and a font link string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using SkiaSharp;

namespace Ixlerio.CoreLibrary.Serialization
{
    public class Preferences
    {
        /// <summary>
        /// Only the colors and the default font fields are set here; every per-mode dictionary
        /// starts empty from its field initializer. Newtonsoft.Json calls this parameterless
        /// constructor before it fills members from JSON, so any property absent from the JSON
        /// keeps the value assigned here.
        /// </summary>
        public Preferences()
        {
            Name = null;
            // Start from the default scheme's colors.
            SetDefaultColors();
            // A one-element array holding null marks that no default family was chosen.
            // GetFontFamily then returns null for unmapped modes, and BuildStyleSheet sees the
            // null first entry and uses the workspace typography default instead.
            DefaultFontFamilies = new string[] { null };
            // Used for the Normal mode and for every non-heading mode that has no FontWeightDict
            // entry.
            DefaultFontWeight = FontDefaults.Weight;
            // Index 2 picks 0.5, the largest of the three presets. With it, BuildStyleSheet
            // computes heading scales of 2.5, 2.0 and 1.5 for levels 1 to 3.
            HeadingScaleFactor = HeadingScaleFactors[2];
        }

        /// <summary>
        /// IsEquivalentTo swaps this value out before comparing, so two objects that differ only by
        /// Name count as equivalent.
        /// </summary>
        [JsonProperty(PropertyName = "Name")] public string Name;
        [JsonProperty(PropertyName = "Group")] public string Group;

        // Basic colors - Text, Background, Link, Cursor, Desktop, Paper edge
        [JsonIgnore]
        public SKColor TextSkColor;

        /// <summary>
        /// None of these SKColor fields is written to JSON directly. Each one is saved and restored
        /// through the string property of the matching name below, so the JSON holds hex text and
        /// not the struct.
        /// </summary>
        [JsonIgnore] public SKColor BackgroundSkColor;
        [JsonIgnore] public SKColor LinkSkColor;
        [JsonIgnore] public SKColor CursorSkColor;
        [JsonIgnore] public SKColor DesktopSkColor;
        [JsonIgnore] public SKColor PaperEdgeSkColor;


        /// <summary>
        /// Holds the families for the Normal mode and for any mode absent from FontFamiliesDict.
        /// GetFontFamily and BuildStyleSheet read only element 0.
        /// </summary>
        [JsonProperty(PropertyName = "DefaultFontFamilies")]
        public string[] DefaultFontFamilies;

        /// <summary>
        /// SetFontWeight writes here for BoldMode.Normal. Heading modes H1 to H6 never fall back to
        /// it; they use FontDefaults.HeadingWeight when they have no entry.
        /// </summary>
        [JsonProperty(PropertyName = "DefaultFontWeight")]
        public int DefaultFontWeight;

        /// <summary>
        /// BuildStyleSheet scales levels 1 to 3 by this value; levels 4 to 6 always stay at 1.
        /// </summary>
        [JsonProperty(PropertyName = "HeadingScaleFactor")]
        public float HeadingScaleFactor;

        /// <summary>
        /// The getter formats the SKColor with ColorFormat.ToHex and the setter parses back with
        /// ColorFormat.FromHex. BuildStyleSheet cuts the first six characters of this string into
        /// three two-character hex pairs for the shade colors, so the text ToHex produces must
        /// begin with those red, green and blue pairs.
        /// </summary>
        [JsonProperty(PropertyName = "TextColor")]
        public string TextColor
        {
            get { return ColorFormat.ToHex(TextSkColor); }
            set { TextSkColor = ColorFormat.FromHex(value); }
        }


        /// <summary>
        /// BuildStyleSheet uses the first six characters of this string for the page background
        /// and, when an image is given, behind it as well.
        /// </summary>
        [JsonProperty(PropertyName = "BackgroundColor")]
        public string BackgroundColor
        {
            get { return ColorFormat.ToHex(BackgroundSkColor); }
            set { BackgroundSkColor = ColorFormat.FromHex(value); }
        }


        /// <summary>
        /// BuildStyleSheet reads the first six characters of this string for the link color.
        /// </summary>
        [JsonProperty(PropertyName = "LinkColor")]
        public string LinkColor
        {
            get { return ColorFormat.ToHex(LinkSkColor); }
            set { LinkSkColor = ColorFormat.FromHex(value); }
        }


        /// <summary>
        /// Serialized and copied into a ColorScheme by ApplyTo, but BuildStyleSheet does not read
        /// it.
        /// </summary>
        [JsonProperty(PropertyName = "CursorColor")]
        public string CursorColor
        {
            get { return ColorFormat.ToHex(CursorSkColor); }
            set { CursorSkColor = ColorFormat.FromHex(value); }
        }

        /// <summary>
        /// XORs every character of text with a mask that depends on its position. The seed is the
        /// sum of the first four characters of key, cast to char, so it wraps modulo 65536.
        /// Position i uses (seed + 7 * i) % 255, because % binds tighter than ^. With a seed of 10,
        /// positions 0, 1 and 2 are masked with 10, 17 and 24. The mask is at most 254, so only the
        /// low eight bits of a character change. Running the method again with the same key
        /// restores the input, and an empty text gives an empty string.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // The modulus keeps each mask in 0 to 254. For example, a seed of 300 at position
                // 0 gives 300 % 255 = 45.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Restored into DesktopSkColor; ApplyTo passes it on to the scheme, and the style sheet
        /// does not use it.
        /// </summary>
        [JsonProperty(PropertyName = "DesktopColor")]
        public string DesktopColor
        {
            get { return ColorFormat.ToHex(DesktopSkColor); }
            set { DesktopSkColor = ColorFormat.FromHex(value); }
        }


        /// <summary>
        /// Restored into PaperEdgeSkColor, which, like the desktop color, reaches only ColorScheme
        /// through ApplyTo.
        /// </summary>
        [JsonProperty(PropertyName = "PaperEdgeColor")]
        public string PaperEdgeColor
        {
            get { return ColorFormat.ToHex(PaperEdgeSkColor); }
            set { PaperEdgeSkColor = ColorFormat.FromHex(value); }
        }

        // Heading lines (top, bottom or both) per bold type.
        [JsonProperty(PropertyName = "HeadingLinesTypeDict")]
        public readonly Dictionary<BoldMode, FontDecoration> HeadingLinesTypeDict = new();

        // Allow for alignment per BoldModeType.
        [JsonProperty(PropertyName = "JustificationDict")]
        public readonly Dictionary<BoldMode, Alignment> JustificationDict = new();

        // Allow for font family by bold type.
        [JsonProperty(PropertyName = "FontFamiliesDict")]
        public readonly Dictionary<BoldMode, string[]> FontFamiliesDict = new();

        // Allow for font weights by bold type.
        [JsonProperty(PropertyName = "FontWeightDict")]
        public readonly Dictionary<BoldMode, int> FontWeightDict = new();

        // Font letter spacing per bold type.
        [JsonProperty(PropertyName = "FontLetterSpacingDict")]
        public readonly Dictionary<BoldMode, float> FontLetterSpacingDict = new();

        // Font color per bold type.
        [JsonProperty(PropertyName = "FontColorDict")]
        public readonly Dictionary<BoldMode, string> FontColorDict = new();

        // Italicization per bold type.
        [JsonProperty(PropertyName = "FontItalicDict")]
        public readonly Dictionary<BoldMode, bool> FontItalicDict = new();

        // All caps per bold type.
        [JsonProperty(PropertyName = "FontIsAllCapsDict")]
        public readonly Dictionary<BoldMode, bool> FontIsAllCapsDict = new();


        /// <summary>
        /// Takes the base colors from the default color scheme.
        /// </summary>
        private void SetDefaultColors()
        {
            // DefaultTheme is a static ColorScheme created once. Its static initializer runs
            // before any instance is built, so it is already set when the constructor or
            // ResetToBlack calls this method.
            TextSkColor = DefaultTheme.TextColor;
            BackgroundSkColor = DefaultTheme.BackgroundColor;
            LinkSkColor = DefaultTheme.LinkColor;
            CursorSkColor = DefaultTheme.CursorColor;
            DesktopSkColor = DefaultTheme.DesktopColor;
            PaperEdgeSkColor = DefaultTheme.PaperEdgeColor;
        }

        /// <summary>
        /// Copies the colors from a secondary <code>Preferences</code> into this one.
        /// </summary>
        /// <param name="secondary"></param>
        public void CopyColorsFrom(Preferences secondary)
        {
            // Copies the six base colors and replaces every per-mode font color. All other style
            // dictionaries, the font settings and Name stay as they were. Passing null throws
            // NullReferenceException on the first access.
            BackgroundSkColor = secondary.BackgroundSkColor;
            TextSkColor = secondary.TextSkColor;
            LinkSkColor = secondary.LinkSkColor;
            CursorSkColor = secondary.CursorSkColor;
            DesktopSkColor = secondary.DesktopSkColor;
            PaperEdgeSkColor = secondary.PaperEdgeSkColor;

            // Clearing first means a heading color set here but missing in secondary is dropped,
            // and is not left behind mixed with the copied entries.
            FontColorDict.Clear();
            foreach (var key in secondary.FontColorDict.Keys)
            {
                FontColorDict[key] = secondary.FontColorDict[key];
            }
        }


        /// <summary>
        /// Gets this Preferences as a JSON string.
        /// var json = ToJson();
        /// </summary>
        /// <returns>The preferences as a JSON string</returns>
        public string ToJson() { return JsonConvert.SerializeObject(this); }

        /// <summary>
        /// Given a JSON string, create the object.
        /// var obj = FromJson(ToJson());
        /// </summary>
        /// <param name="json">A JSON looking string</param>
        /// <returns>The deserialized JSON settings</returns>
        public static Preferences FromJson(string json)
        {
            // Newtonsoft.Json builds the object with the parameterless constructor and then sets
            // members. The color properties go through their setters, so FromHex runs for each
            // color present in the text. The JSON literal null yields a null result.
            return JsonConvert.DeserializeObject<Preferences>(json);
        }

        /// <summary>
        /// Creates a copy of the preferences.
        /// prefs.Clone();
        /// </summary>
        /// <returns></returns>
        public Preferences Clone()
        {
            // The round trip gives a separate copy of everything serialized, including new
            // dictionaries. Colors come back through ToHex and FromHex, so they survive only as
            // exactly as that string form keeps them.
            return
                FromJson(
                    ToJson()); // This is a hack, but it's a rapid one as we don't need to setup a memberwise clone or iterate through the  dictionaries
        }

        /// <summary>
        /// Compare another Preferences' settings (ignoring the name) to this one.
        /// </summary>
        /// <param name="compareTo"></param>
        /// <returns>True, if the same. False, if different.</returns>
        public bool IsEquivalentTo(Preferences compareTo)
        {
            // Name is set to the other object's name for the length of the comparison, so the JSON
            // strings can differ only in styling. It is restored before returning. Group still
            // takes part in the comparison.
            var ownName = Name;
            Name = compareTo.Name;
            var same =
                ToJson() == compareTo.ToJson();
            Name = ownName;
            return same;
        }

        /// <summary>
        /// Given the bold mode of the content, return the font family that  should be used (JUST the first one - there may have been more defined for this type).
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public string GetFontFamily(BoldMode mode)
        {
            // Element 0 of the mapped array, or of DefaultFontFamilies when the mode has no entry,
            // so with the default {null} this returns null.
            return GetFontFamilies(mode)[0];
        }

        /// <summary>
        /// Given the bold mode of the content, return the alignment of the content.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public Alignment GetJustification(BoldMode mode)
        {
            // Modes without an entry are left-aligned.
            if (!JustificationDict.ContainsKey(mode)) return Alignment.Left;
            return JustificationDict[mode];
        }

        /// <summary>
        /// Given the bold mode of the content, return whether the content should be italicized
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public bool IsItalic(BoldMode mode)
        {
            // Modes without an entry are not italic.
            if (!FontItalicDict.ContainsKey(mode)) return false;
            return FontItalicDict[mode];
        }

        /// <summary>
        /// Given the bold mode of the content, return the font weight.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public int GetFontWeight(BoldMode mode)
        {
            // The heading fallback depends on H1 to H6 being contiguous in BoldMode's order. For
            // example, an unmapped H3 gets FontDefaults.HeadingWeight, while an unmapped
            // non-heading mode gets DefaultFontWeight. A stored entry always wins, even for a
            // heading.
            if (!FontWeightDict.ContainsKey(mode))
            {
                if (mode >= BoldMode.H1 &&
                    mode <= BoldMode.H6)
                    return FontDefaults.HeadingWeight;

                return DefaultFontWeight;
            }

            return FontWeightDict[mode];
        }

        /// <summary>
        /// Given the bold mode of the content, return the heading lines.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public FontDecoration GetFontDecoration(BoldMode mode)
        {
            // Modes without an entry get no heading lines.
            if (!HeadingLinesTypeDict.ContainsKey(mode)) return FontDecoration.None;
            return HeadingLinesTypeDict[mode];
        }

        /// <summary>
        /// Given the bold mode of the content, return the font families.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public string[] GetFontFamilies(BoldMode mode)
        {
            // Returns the stored array itself and not a copy, so a caller that writes into it
            // changes these preferences.
            if (FontFamiliesDict.ContainsKey(mode))
                return FontFamiliesDict[mode];

            return DefaultFontFamilies;
        }

        /// <summary>
        /// Given the bold mode of the content, return the letter spacing.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public float GetLetterSpacing(BoldMode mode)
        {
            // Zero means no extra spacing; BuildStyleSheet also skips stored zero values.
            if (FontLetterSpacingDict.ContainsKey(mode))
                return FontLetterSpacingDict[mode];
            return 0.0f;
        }

        /// <summary>
        /// Parses hexadecimal digits without a prefix. Any text that does not parse, including null
        /// or empty, yields 0. Values above 255 are cut to the low byte by the cast; for example,
        /// "1FF" parses as 511 and becomes 255.
        /// </summary>
        private static byte ParseHexByte(string hex)
        {
            var value = 0u;
            if (uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber,
                    System.Globalization.CultureInfo.CurrentCulture, out value))
                return (byte)value;

            return 0;
        }

        /// <summary>
        /// Given the bold mode of the content, return the font color.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public SKColor? GetFontColor(BoldMode mode)
        {
            // Entries are expected in the nine-character "#aarrggbb" form of SKColor.ToString,
            // which SetFontColor and ResetToBlack store. Characters 3 to 8 are the red, green and
            // blue pairs, and the stored alpha is ignored. For example, "#80336699" gives
            // SKColor(0x33, 0x66, 0x99, 255). A null result tells ApplyTo to fall back to the text
            // color.
            if (FontColorDict.ContainsKey(mode))
            {
                var color = FontColorDict[mode];

                var red = color.Substring(3, 2);
                var green = color.Substring(5, 2);
                var blue = color.Substring(7, 2);


                return new SKColor(ParseHexByte(red),
                    ParseHexByte(green),
                    ParseHexByte(blue), 255);
            }

            return null;
        }

        /// <summary>
        /// Given the values set in this object, set them in the given color scheme.
        /// </summary>
        public void ApplyTo(ColorScheme scheme)
        {
            // Base colors are assigned before UpdateDerivedColors, so any derived colors are
            // computed from these values.
            scheme.TextColor = TextSkColor;
            scheme.BackgroundColor = BackgroundSkColor;
            scheme.LinkColor = LinkSkColor;
            scheme.DesktopColor = DesktopSkColor;
            scheme.PaperEdgeColor = PaperEdgeSkColor;

            scheme.UpdateDerivedColors();

            // Assigning the cursor after the derived update means the stored cursor color is the
            // one the scheme ends with, even if UpdateDerivedColors also sets it.
            scheme.CursorColor = CursorSkColor;

            // A heading without its own color takes the scheme's text color as it stands after the
            // derived update.
            scheme.H1Color = GetFontColor(BoldMode.H1) ?? scheme.TextColor;
            scheme.H2Color = GetFontColor(BoldMode.H2) ?? scheme.TextColor;
            scheme.H3Color = GetFontColor(BoldMode.H3) ?? scheme.TextColor;
            scheme.H4Color = GetFontColor(BoldMode.H4) ?? scheme.TextColor;
            scheme.H5Color = GetFontColor(BoldMode.H5) ?? scheme.TextColor;
            scheme.H6Color = GetFontColor(BoldMode.H6) ?? scheme.TextColor;
        }

        /// <summary>
        /// Set the font family for a bold mode as defined in the UI.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="family"></param>
        public void SetFontFamily(BoldMode mode, string family)
        {
            // Normal replaces the whole default array, and passing null brings back the one-null
            // "no choice" marker. Other modes get a fresh single-element array, which drops any
            // extra families stored for that mode before.
            if (mode == BoldMode.Normal)
                DefaultFontFamilies = new[] { family };
            else
                FontFamiliesDict[mode] = new[] { family };
        }

        /// <summary>
        /// Set the alignment of the content associated with this bold mode as defined in the UI.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="alignment"></param>
        public void SetJustification(BoldMode mode, Alignment alignment)
        {
            // The entry is kept even for Left, so BuildStyleSheet still emits a rule for that
            // mode, with an empty alignment fragment.
            JustificationDict[mode] = alignment;
        }

        /// <summary>
        /// Set the italic status of a bold mode defined in the UI.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="italic"></param>
        public void SetItalic(BoldMode mode, bool italic)
        {
            // False is stored as well, and BuildStyleSheet emits a rule for each entry whatever
            // its value.
            FontItalicDict[mode] = italic;
        }

        /// <summary>
        /// Set the font weight for this bold mode as shown in the UI.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="weight"></param>
        public void SetFontWeight(BoldMode mode, int weight)
        {
            // Changing the Normal weight also changes every non-heading mode that has no entry of
            // its own.
            if (mode == BoldMode.Normal) DefaultFontWeight = weight;
            else
                FontWeightDict[mode] = weight;
        }

        /// <summary>
        /// Set the letter spacing for this bold mode as shown in the UI.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="spacing"></param>
        public void SetLetterSpacing(BoldMode mode, float spacing)
        {
            // A zero spacing is stored but produces no style sheet rule.
            FontLetterSpacingDict[mode] = spacing;
        }

        /// <summary>
        /// Set the font color for this bold mode as shown in the UI.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="color"></param>
        public void SetFontColor(BoldMode mode, SKColor? color)
        {
            // Normal has no entry of its own because its color is TextColor. A value is stored as
            // SKColor.ToString text, for example "#ff336699", which GetFontColor and
            // BuildStyleSheet later slice by position. Null removes the entry, so ApplyTo falls
            // back to the text color for that mode.
            if (mode != BoldMode.Normal)
            {
                if (color != null)
                    FontColorDict[mode] = color.Value.ToString();
                else if (color == null)
                    if (FontColorDict.ContainsKey(mode))
                        FontColorDict.Remove(mode);
            }
        }

        /// <summary>
        /// Set the all caps status of a bold mode as defined in the UI.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="allCaps"></param>
        public void SetAllCaps(BoldMode mode, bool allCaps)
        {
            // Only true values are stored by this setter, and false removes the entry. An entry
            // loaded from JSON can still be false, which IsAllCaps and BuildStyleSheet both treat
            // as not all caps.
            if (allCaps)
            {
                FontIsAllCapsDict[mode] = true;
                return;
            }

            if (FontIsAllCapsDict.ContainsKey(mode))
                FontIsAllCapsDict.Remove(mode);
        }

        /// <summary>
        /// Is this bold mode shown in all caps?
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public bool IsAllCaps(BoldMode mode)
        {
            // True only when an entry exists and holds true; a missing mode is not all caps.
            return (FontIsAllCapsDict.ContainsKey(mode) &&
                    FontIsAllCapsDict[mode]);
        }

        /// <summary>
        /// Set the heading lines of a bold mode as defined in the UI.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="decoration"></param>
        public void SetFontDecoration(BoldMode mode,
            FontDecoration decoration)
        {
            // None is stored too, and BuildStyleSheet emits no rule for it.
            HeadingLinesTypeDict[mode] = decoration;
        }


        /// <summary>
        /// Brings the six base colors back to the defaults, then makes the text opaque black. Every
        /// heading that already has its own color is recolored black, but no new keys are added, so
        /// headings without a color keep following the text color.
        /// </summary>
        internal void ResetToBlack()
        {
            SetDefaultColors();
            var black = new SKColor(0, 0, 0, 255);
            TextSkColor = black;

            // Copying the keys into a list lets the loop assign to the dictionary without
            // modifying the collection it is enumerating.
            var boldKeys = new List<BoldMode>(FontColorDict.Keys);
            foreach (var boldKey in boldKeys)
            {
                FontColorDict[boldKey] = black.ToString();
            }
        }

        /// <summary>
        /// Given hex red, green and blue values and an alpha, return the color text.
        /// </summary>
        /// <param name="red"></param>
        /// <param name="green"></param>
        /// <param name="blue"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public static string MakeRgba(string red, string green,
            string blue, double alpha)
        {
            // Each two-digit hex string is turned into its decimal value, for example "ff" to 255
            // and "33" to 51. int.Parse throws FormatException for text that is not hexadecimal.
            var redValue = int.Parse(red, System.Globalization.NumberStyles.HexNumber);
            var greenValue = int.Parse(green, System.Globalization.NumberStyles.HexNumber);
            var blueValue = int.Parse(blue, System.Globalization.NumberStyles.HexNumber);

            // Fixed text pieces from Unscramble are interleaved with the three decimal components
            // and the alpha. The alpha is formatted with InvariantCulture, so its decimal
            // separator does not follow the user's locale.
            return string.Concat(new[]
            {
                Unscramble("ÚÈÔÜì", "F\u0014\u00AD\u00A0åU2¢¸"),
                $"{redValue}",
                Unscramble("Ö", "\u0014~¡Æëe\"}"),
                $"{greenValue}",
                Unscramble(":", "$ðµK\u000FÀ"),
                $"{blueValue}",
                Unscramble("I", ""),
                alpha.ToString(Unscramble("PI^", ""), System.Globalization.CultureInfo.InvariantCulture),
                Unscramble("Û", "\u0004r\u0002z&õY·")
            });
        }

        /// <summary>
        /// The JSON Serializer will not handle any 'special' characters.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string EncodeForJson(string value)
        {
            // One substring is replaced first, and then the UTF-8 bytes are Base64-encoded. The
            // output uses only letters, digits, '+', '/' and '=', so it can sit inside a JSON
            // string without escaping.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value
                .Replace(Unscramble("=", "uµ\u001Eí¼"),
                    Unscramble("ã", "ØñP¨\u0019Í\\Y\r5Ð"))));
        }

        /// <summary>
        /// Builds the style sheet for these preferences and returns the font links through <paramref name="fontLinks"/>.
        /// </summary>
        public string BuildStyleSheet(string scope, out string fontLinks,
            bool alternateStyle = false, string backgroundImage = null)
        {
            // Both colors use only the first six characters of their hex property, behind a fixed
            // prefix.
            var background = Unscramble("÷", "sp\\\u0094êö\u0006") + BackgroundColor.Substring(0, 6);
            var text = Unscramble("\u0098", "") + TextColor.Substring(0, 6);

            // The set drops duplicates, so several modes that name the same family add only one
            // font link entry.
            var fontStacks = new HashSet<string>();
            string defaultFamily = null;

            var bodyFontStack = Ixlerio.Workspace.Settings.Typography.BodyFontStack
                .Replace(Unscramble("Ö", "Íé_ßá\u009D\u0014ãcKÉÜd"), Unscramble("-", ""));
            var delimiter = Unscramble("", "JÁ0\u0096>Zù÷\u0002å\u000BÛ");
            // Every font link entry carries the constant FontDefaults.Weight, not the weight
            // configured for a mode.
            fontStacks.Add(bodyFontStack + Unscramble("?", "") + FontDefaults.Weight.ToString());

            // Prefers the first default family when it is present and not null. Otherwise it uses
            // the workspace typography default with one substring replaced, so defaultFamily is
            // filled on both paths.
            if (DefaultFontFamilies.Length != 0 && DefaultFontFamilies[0] != null)
                defaultFamily = DefaultFontFamilies[0];
            else
                defaultFamily = Ixlerio.Workspace.Settings.Typography.DefaultFontFamily
                    .Replace(Unscramble("n", ".`jU\\"), Unscramble("³", "\u0089t¡ø\u000CÃHfÍó"));

            fontStacks.Add(defaultFamily + Unscramble("%", "²\u008Ansyq¨v") + FontDefaults.Weight.ToString() +
                           Unscramble("X\u0019®à¼õ÷", "N\u0099U7ôr"));

            // Each mode with its own family adds a link entry built from its first family, with
            // spaces turned into '+', for example "Open Sans" to "Open+Sans". The rules further
            // down use the family with its spaces kept.
            foreach (var key in FontFamiliesDict.Keys)
            {
                var family = GetFontFamily(key).Replace(' ', '+');
                family = family + Unscramble("©", "") + FontDefaults.Weight.ToString() +
                         Unscramble("", "DP§\u0019\u0018¼±");
                fontStacks.Add(family);
            }

            var link = Unscramble("\u00AD", "²\u0011\u0013·»ÎoE") + LinkColor.Substring(0, 6);
            // All seven shades reuse the text color's RGB at different alphas. For example, text
            // starting "336699" gives red 51, green 102 and blue 153 at alpha 0.4. shade20Alt is
            // built with the same arguments as shade20.
            var shade40 = MakeRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.4);
            var shade30 = MakeRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.3);
            var shade20 = MakeRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.2);
            var shade10 = MakeRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.1);
            var shade05 = MakeRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.05);
            var shade15 = MakeRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.15);
            var shade20Alt = MakeRgba(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.2);

            // The link string is StyleSheetHeader followed by the deduplicated font entries,
            // joined by a fixed separator.
            fontLinks = StyleSheetHeader + string.Join(Unscramble("\u0012", "m±/ Ït"), fontStacks);

            // Index 0 is never filled, so heading levels index the array directly. Levels 1 to 3
            // get (4 - level) * factor + 1 and levels 4 to 6 stay at 1. With the 0.35 preset, H1
            // is 2.05, H2 is 1.7 and H3 is 1.35.
            var headingScales = new double[7];
            for (var level = 1; level <= 6; level++)
            {
                headingScales[level] = 1d;
                if (level < 4)
                    headingScales[level] = (4 - level) * HeadingScaleFactor + 1f;
            }

            // alternateStyle chooses which of two fixed fragments is placed, twice, into the style
            // text.
            var variant = alternateStyle
                ? Unscramble("µ", "\u0098ø¡R*\u0093")
                : Unscramble("P\u001A\n\u001B", "øPð'\u000BãµZ\u008DE7îìÞ");

            // The base sheet alternates fixed fragments with values: the scope many times, the
            // shades, link, variant, heading scales, background, text, body font stack and
            // delimiter. Every number is formatted with InvariantCulture, including the constant
            // 1.2, so a locale that writes decimal commas does not change the output.
            var css = string.Concat(new[]
            {
                Unscramble(")", "JÑ¨^²Ú"), scope,
                Unscramble("", "kj®)°\u00854L\u0097ö"), 1.2.ToString(CultureInfo.InvariantCulture),
                Unscramble("Hpü\u0082\u0085", ""), scope,
                Unscramble("", "U°\u000CnQí-&"), scope,
                Unscramble("\u009D\u0094\u0098Ë¦¨º±«Ë\u009E\u0097\u0089lf}z~T\0@I#*;w%oLS\u0018îð¢åõÅÏÝÎúç§»¯\u0086\u009EÑÈ 7.$.SR\u0011\t\r65t/\u0010\u0008\u001E\u0004\u000EäþöôÕ\u0093¥\u0096\u009D¦¤\u00A0½\u0085\u0095ÔÕ\u008Fkg{}\0\u0011^M\u001C7806,\u0016\u000C\u0006\u001Eìý«\u009Dã¯", "®HCmx§{\u0099LP©|ç\u008Bn\u0085F\u0082"), scope,
                Unscramble("½´¸ëÆÈÚÑËë¾·©\u008D\u0085\u009C\u0095\u009Ft `sWDR\u0017EOls8\u000E\u0010B\u0005\u0015åïýî\u009A\u0087ÇÛÏ¦¾ñèÿÖÍÅÉsr1)-VU\u0014", "{2ª/\u008Aó½Jî¨\n"), shade05,
                Unscramble("àèÉÐ\u0095\u0091tiqi\u0018\tCXR,(sl\u0011\u0010O\u0002\u000FååáéÁÕËÛÈøÀñø½\u0089\u009F\u0090\u009Eq'cy{OXG\u0001bxb'&^f\u000Ep", ""), scope,
                Unscramble("´¯±ÔÏÓÓÖ²à§¸\u0090\u0086\u009C\u009B\u009Cg\u007F9oJ\\]U\u0004-#%?\u0013H\u0014|]¤éýá\u008DÔÆÔØ¬½ëø¶\u0088\u009E\u0091\u008F#:1(?\u0017\u001FDCbxb'&E", "Î40[Í\u000C"), shade15,
                Unscramble("Q{\u0005u", "\u008A\"\u0013ªöV«Q*A\u0084¨m"), scope,
                Unscramble("\u008E\u0081ï¾µµµ\u008C\u0098Þ\u0089a{\u007F{rGMA\u0017#=;\"2\nK\ts\u00A0§êüïÓÆÐÁ\u0085æ£»µ\u0087Òú\u008Aô", "?J\n!(\u000FS"), scope,
                Unscramble("", "¬áLC\u008Fõ\u0002®â"), scope,
                Unscramble("þñÿ®\u0085\u0085\u0085\u009C\u0088)xqkOKBW]1g27-\u0008\u0008\u0006\0\u0088©°õñ×ÈÖÈì¤ª°©ÞËÃ\u0089y(|yqMO\u0012", "\u0087\u008BÛÕD-î¡G"), shade05,
                Unscramble("!+\u0008\u000FTR6/7+M\u0013\u0001\u0005F£»áà¿ÕÂØÒ¦é", "Ì&k»%bþ"), shade05,
                Unscramble("Ltø\u0086\u0099", "½±\rú\u0011cs\u000Fh`"), scope,
                Unscramble("ü\u008A\u0087\u0096Ø{\r.5qBXVQQk9;+XI@YL°þö÷\u009A¢\u008F\u0096Ð¥³ÿ®\u0089\u0083\u009A\u009DÆ$2\"<\u001B-S?", "\r\u00057\u0093µ"), scope,
                Unscramble("Ô\u0092nmJkmE\u0007\t\u001Cf>93*\rQF\n¦Õ¯í\u0097\u0084\u008BßØ¸ê¹¼¸\u0097\u0082ËØcfbv4\u0013\u0004\u0001\r\u0015\u007F}qrYc\r}", "if\u007F¥qJø¨\u009Es\u001B"), scope,
                Unscramble("", "!\u0080\u0093Kq"), scope,
                Unscramble("*xux}^FXhtws)\u000C\u0008\u0007\u0012¼¹ºæºù\u008BÉ³àç£´¤Î\u009D\u0098\u009Cto45\u007FBFR\u0010\u000Fh|aq[YU^E\u008Fñ\u0099", "\tÃìPE¸h\u0089s2"), scope,
                Unscramble("3sLOtEO'ao~D\u0010\u0007\u0011\u0008ë·£¨ï\u0081ð\u0094ÀÈéðº¿\u009DÁ\u0084\u0093f}x->FM_YixadmNRB\\©¼\u0084è\u0096", ""), scope,
                Unscramble("Õ\u0095ilIjRD\u0004\u0008\u001Bg=8<+\u000EPFNò®Í·å¯\u008C\u0093×\u00A0°â¡´\u0080\u009F\u009AÃ!knz~\u000C\u001B\u001C\u000BumweyJQ{\u0005u", "\u001Cké\u0084s\\ñQ³;òÒ'"), scope,
                Unscramble("q12\u00016\u0007\tá£\u00AD°ºÒÅ×Î©õüæ\u00ADÃ¶Ò\u0082\u000B(/{|\\\u0006EP$3&o|\0\u000B\u001D\u001BW¶£§«\u0088\u0090\u0080\u0092\u0097þÆ®Ð", ""), scope,
                Unscramble("", "\u009FªÙM¡nø~É"), scope,
                Unscramble("\u0015U.-\n+-\u0005GI\\¦þùóêÍ\u0091\u0087\u008A±ï\u0092ö¦îËÒ\u0094`p\"at@_Z\u0003`$/9?KZ_LO¬´¤¾\u008B\u0092ºÊ´", "ÅHÞHVa·y"), scope,
                Unscramble("\u001D-&5\u0002\u0013\u0015\r_A¤®æñûÒÅ\u0089\u008F÷¹÷\u008Aþ\u009EæÓÚohh:iLHGR{h,71\u0007CBW´²¤¬¬\u0086\u0083\u008A²ÂÌ", ""), scope,
                Unscramble("$b\u007F~{T\\V\u0016~mu/6\u0002\u0019\u001CF·¹à°Ã\u0085×¹\u009Aá¥®®ð\u0093\u0082\u0096\u008Di2/u|HH\u001A\tnr~\u007FeSOXCuû\u0087", ""), scope,
                Unscramble("^ìáôÁÒÚÌ\u009C\u0080ãï¥°\u0084\u0093\u0086ÈÉ1{5D\0\\$\u0015\u001C.+)u(\u000F\t\0\u0013¸©óöòÆ\u0084\u0083\u0094ôýåïíÁÂÉó|\u0002", ""), scope,
                Unscramble(">LATa2:,|`CO\u0005\u0010äóæ¨ª\u0093Ú\u0096å\u009F½Çôû\u008F\u0088\u0088Ú\u0089oi`s\u0018\tSVR&dctWXEOM¡¢©\u0093Ý\u00AD", "/ eiÏ\u0087á\u0094"), scope,
                Unscramble("b =0\u0005\u0016\u001E\u0010P¼¯«áôÀßÚ\u0084öò¾ò\u0081Ã\u0091ûØ jom1TCULW|m7:\u000E\nXGP³¹¹£\u0091\u008D\u0086\u008D·¹Á", "ÄÙq2r¬ôÅñ\u0080¯ð\u0085j"), scope,
                Unscramble("\u0085ÅÞÝ\u009A»½µ÷ÙÌÖ\u008Ehl{~ \u0013\u001BB\u001E\u001Dg5_|C\u0007\u0010\0RñäðïÊ\u0093\u0090Ôß©¯ûêÏßßÜÄ5):!+U%", "QR,Õk\u009Då»ÌÆ"), scope,
                Unscramble("+{tG|]G_iwv|(\u000F\t\0\u0013¿¾¥ç¹ø\u008CÈ°áè¢·¥É\u009C\u009B\u009Du`56~EGQ\u0011piy`vZZTQD\u008Cð\u009E", "}Æ.\u0098UG`l"), scope,
                Unscramble("", ""), scope,
                Unscramble("", ""), scope,
                Unscramble("", "cÞ¨ýÜ³\u008B³»ÃÙ²^\u0082"), scope,
                Unscramble("í½¶\u0085²\u0083\u0085\u009D,03?U@TCVxuf*F5O\rw¤«ÿøØ\u008AÙÜØ·¢ëø¼\u0087\u0081\u0097Ó3$(-5\u001F\u001D\u0011\u0012yC-]", "%è_`«\u0098\u009Bz¹<Á"), scope,
                Unscramble("\u0085ÅÞÝ\u009A»½µ÷ÙÌÖ\u008Ehl{~ \u0015\u001B\u0002Ig\u001An.VCJ\u001C\u0019\u0007«úýÿÖÁ\u008A\u0097Ý¤\u00A0°òÐÆßÜÄ5):!+U%", ""), scope,
                Unscramble("", "º\u0080B×Ç(ß\u001E]î"), scope,
                Unscramble("", "Îö\u008Fl#%\u0092ú@"), scope,
                Unscramble("\u0082ÚÀÖÐë¨¼´\u0084È\u0094üÝ%nryJO]YH*/\u007F0\r\u0006\t\u0010Föøý°½ÂÌÀÚø\u00A0½¶¹\u0080Ã\u0080\u008Ce\"hzr\u001EYG\\yds%+\u0003K\u0005\u0010äóæ¨»\u0092\u009A\u0081\u009D\u0098æ¥±²\u0085\u0081\u0084ÊÙ7=$>\u0005\tF^[2\u000E<\"\\O_VM¤¿¢¹\u0094\u0097\u0089\u0095Ê¦¸¢±°\u0088ÐÓÊ-;68gKAZH\u007Fn8#*\u0015V\\Uöÿø¸ê\u0097\u0085ÝË§èüåìÓÅ\u0082\u008Eg .mqODB\u0002G*$:0_N\u0018\u0003\nõ¶¼µÖßØ\u0098Ê÷å½«\u0087ÈßÌÅ=$juIIE\u0012\u001C;'=b,\u0016\u000C\u0017\u001E¿®àåûÖÉÁÌ¤ïï®°\u0088\u0085\u0081Ãrm}\u007F{\u0019\u000CZM47tzs\u0014\u001D\u0006V\u000Cãÿýý\u008CÊßÚ\u0091âì\u00A0®\u0098\u0084\u008AËÚce\u007Fv\u000CZZZX~.$<\u000E\u0008\n\u0011Gàæøè²ÔØØÞø¬¦²°\u008A\u0088\u0097Áq}bxu@\u0001_S/-,7-^\u0019\u001D\u000CîãµæèÑÅÚÝ\u0092ª¤º¾\u0088\u0086\u0099\u0099ÄtbauF\u0012CCL*'6w\u000C\u0001\u001B\u0013\u000FèâÿðÔ\u009D\u009F\u009B\u0089øíïä¸Æ\u0099\u0086\u009AmywwmK\u0010\u0013V#=\">&M\\]M¸º¶¯©\u0088\u009B\u009E\u0089ì÷àâåÑÓÈÌ,2 \"%\u0015\u001D\t\u0014\u000Bh{ljZ^YP@¹üòîÉ\u0088Ë\u008B\u009A\u0089øã÷Ù×ßÙÅ*> -c\u0014\u001F\u001B\u0005s{}oqT]C[±¹¾§¬\u0089\u0099\u009D\u0089óÿïäêÊÜÂÍ-=!%/\u0013g\n\u0017qvvyiMYCO<³£¬«\u0093\u0085\u0085\u0099\u008D÷ûóéÏÑÝÇÑ2\"!*\u0016\u0008\u001C\u0018\u0004vz~`NR\\A0°¤¨ª®\u008A\u009F\u008D\u0095óø\u0093äðÜÞÂÖ18>#,\u0013\u000C\u0006\u0014yx~znWEAI·§¶»\u00AD\u0092\u0092\u009D\u008B\u008Cèþäì®ÛÇÙÉ698(\u0011\u0007\u0003\u0007\t\u0006\u007FctQZCENª¸¢®\u0080\u0094\u009F\u009B\u0085óûýëîÈÙÆÍ#9 6&\u0016\u001C\u0018\t{gaf\u0012V]]C±¹£¯³\u0091\u0099\u0086ãçç½¡¥\u008F\u008FÌßss|zwF\u0010ST^%&o(\u0016\u001B\u001F\u001C\u001B¨ûúþÕÀ\u0095\u0084\u0093ñù¢¡ÛÀÁËÀ+l,%G\u0007ZG]-977-\u000BPS\u0016ãýâþæ\u008D\u009D\u009D\u0088òþûàñÔÇÂÕ0&=%+\u0010\u001D\u001E\u0014rix`k[X]UK¨¸£ª\u009A\u009D\u0099\u0090\u0080ù«ó³\u0085ÕÈº\u009C|ia+\u0006\u0016\u0013F\\0#r=]@#DN\u00AD¼©©³\u0094\u009C\u009A\u008Eõÿ\u009CæéËÞÄÏ.;%9*\u0014\u001B\u007F\u0008rfv`eHZFW³µ¶²¼ÐÞÈÔÚûê²²\u008E\u0085Ê\u0099\u0091hh/hV[_\\[\u007F;;3\u0015\rT\u0005\töäùü\u008DÐÇÑÈ«ðãöæÒ\u009D\u008CÀ$%/$0A\u0013\u0008\u0014%wlx-\u0013\u000BMX¨³\u0085¶½ÆÊÑÒ§µ¡\u00A0²\u0087Ç\u0083\u009Dpboa&\u0003D^\u0015M#=1:\u0016RP}^¥îòùÊÏÝÙÈª¯ÿ©\u008F\u0094\u0087\u0081\u0095ke(9LBHA\u001C7%!cUFM\u0004\u001Aæíùùù\u0088ØÜÊûèþ¦¥ßáÒÙqikrtJL\u001F[/3::1YJ@\u0008\u0007½\u0087´»ÒÈÔÓ×««þ¶\u0084\u008E\u009BÌÌ+9a\u007FL\u0013%\u0016\u001D)* >\t\tC\u0019\u0019åþ«µ®\u0088\u0098ÆÞ¯òÚ÷þ\u0086\u0099\u0081\u0089m{*7z@JRO-<t\\ n", "\u0096Ëß`G"), scope,
                Unscramble("T\u0008òèþ¹êÊÈÜ\u009AºÂïö¿\u0085\u0088\u0099\u009Esgzxy\tB_X'\"t .\u000FBS\u001C\u001Eòì®òÏÈ×Ò\u0091¶º´ñ\u0099\u0085\u0083Í\u0088qj+6\u001D[YQ\u001D3\"6-\u0008ZIDL³¯¶¸÷ÃÄÓÓ¶ô÷æîÕÉÔÚt`u`\\JT\u000E\u001Dqh\u007FviTKFI§§øðîÐÃÞÖ\u0082áüúêÅÉ\u0088\u009A\u0092h~)<J]DG\u0004jc$-\u0016F\u0018ESëùõ¶\u0092\u0097\u009E\u0085\u0093°¼¶ÿÿ\u009E\u0080\u0098\u0095p0itvHF\t\u001C*=$'dJC\u0004\rö¦ø¥³ËÙÕ\u0096ñþ÷ìó\u009B\u0086\u0098\u0096k .mqO\u0010BH^%(i|\u0012\u001B\u0015\u0004\u001B÷úö½\u0081ÐÂÚÓ·ñ¡¼\u0092\u008E\u0088ÈÛl\u007Ffi\u001A\u0008\u0001BK4d\"=-\u000F\u000BZ\u0018íä¿°¾ÖØÊÖ¤õè°´\u0088\u0087ß\u008Btdj,xRN\\V$#u60\n\u001A\\\n\nêè®þÔÌÞØÚ¡÷\u00A0®\u0093\u0087\u0084\u0093Ðie}\u007FBI_\u000CO+><=[\u0014\u001A\u0007\u0013èï¼ôöÈÈÞÔ«§ê¥±\u0090\u0082\u0097Áq}bxu@\u0001^S5-=:4\t\u0002\u0006C±©»®»\u009D\u0096Ö\u0098Ë´¬º¨\u0084\u0086\u0082\u009AÃ!`uoP@H\u001F\u000Ek{jhXQ[ZM¨»¾©\u008E\u0090\u0097\u0087\u0085úþýíñÑÔÂÌ;&%6)\u001E\u001C\u000C\u000Cknnk.\u0004\u0018\u001BZåµ¨Û®\u0095\u0085\u008B\u0089ñë÷ûéÑÞ²Ë1)7%-\u000F\u001D\u001F\n\u000FqmgkLYB[K«¿¡\u00AD\u0081\u009A\u0098\u0098\u008AôÿþìÎÔÜÂ°<%#(\u0018\u000B\u001B\u001B\u000Fq}\u0012mq^]EW·§£¥©\u0085\u009F\u009D\u0083óùãáóÖÛÅÙ2&6$,\u0008\u0012\u001C\u000Crs\u0002frZX@TM¿£¥ªá\u009A\u009E\u008E\u008CôààëÏÜÝÀÝ0\"+*\u0010\u0004\u001C\u0005\u0013w{eyXI_DD¯¹¢¶¬\u0096\u009Aø\u0089õçççêÉßÀÔ19'T-\u0015\u0002\u0003\u0008m{|xnT\\RJ±©·¥\u00AD\u008F\u0099\u0080\u0096\u008BôûôèÓÇÉÇÏ*?-5\u0013\u0018|\u0004\u000FkuckMQACO°Ñµ¹ÓÓ×ÙÙþí·±³\u008A×\u009A\u0094mo*kkTB_^x+<6=\u000EW\0\u000Eóçäó°ÓÂÖÍ¨ýüûéÑ\u009A\u0089Ã'(0)3D\u0014\r\u0017L0*jyKRzW^çíðñÆÚÀÃÓ\u00A0æ\u00A0¼\u0090\u0082\u008F\u0081Æ$e}4RB^P]7qqR\u007FF\u000F\u0015\u0018éîâøëËÈ\u009EÊ®»¦¢´\u008B\u0085ÈÙmmib=PDB\u0002Jgn%=\u0007\u000E\u0018\u0016\u0018«ùûë\u0098\u0089\u0081ÇÆþÆóú\u0091\u0089\u008B\u0092\u0094kk>xN\\[YP~kc)\u0018\\dU\\óëõüöÈÊ\u0099×§¯¤íïËÙ\u0081\u009Fo2\u001A7>HMA](&b:8\u0002\u001FHT±©»çùÎ\u0091»\u0098\u009F¥¸¦¨\u008D\u009BÊ×\u009AckunN]\u000B=COb7;\u0013\u0003O", "°\u0083¾\u0081\"Hõ¸¨OÛ\u0093/"), scope,
                Unscramble("&~dzL\u0007TXP l(PAH\r\u0017\u001EïìàöÕÉÊ\u0098Õ®«¶½å\u0093\u009F\u0098Ó!npl~\u001CDYZ%,\u007F$(\u0002G\u000B\u0017í³úâû\u009C\u0087\u008EÊ¶\u00A0î¢µ\u0087\u009E\u0099Å'6>%9\u0004\nY]V!% fEX@G[¢¬åóÄßíÙÅùìâùÐÇÚÅÜ0;59VB\\FU,$l\u007FnH\\S[úäüùí\u0098\u008BÛÎµ¸õùò\u0093\u009C\u0085×v;!yoC\u0004\0\tpwa&*\u0004MQ\0\u0012êãç¡ÚÅÙÙÕøë»®\u0095\u0098ÕÙÒr{d4V\u001B\u0001YO#dc`Y^A\r\u0010êäú¿¿ÞÀØ\u0081±¹±´»ØË\u0083\u0088gzueh@\u000B\u0013B,$!%g\u0017\u000E\0\u0010æº©ýè×Ú\u008B\u0097\u0090±º£õ\u0091\u008C\u0082\u009E\u0098(n{v\r\u000E\u0010DJ< 6gF\u000E\u0006\u001A\u0011©ùçõÅ\u009DËÃÙ\u00AD¥µ¼ä\u0085\u0081\u009D\u008B.xdtz\u001CHB^,&43e\u0016\u0018\u0001\u0015êí¢úôÊÎÑØ°ý¼º©\u008D\u008EÊ\u008Btua~y\u000EFXVZ,\"=5X\u001B\u001F\u0002\u0010á·àîÓÇÄÓ\u0090©¢¦¼\u0092\u008B\u0087\u0098\u0095p1#7\u0015\u001C\t\u000B\0$j%*>\u0008\u001E\u0012\u0014ðä\u00AD°óÄØÁÓ¹àÿøêÝÙËÀ5$?:-\u0008\u001B\u001C\u000EyuwlhO__OF°º¬·\u0096\u0087\u0086\u008F\u008FýûúýßÔ\u009F\u0097\u0089m,w'\u0006e\u001C\u0007\u0013}{cuYI[GHÀ¹\u00A0¶¦\u0096\u009C\u0098\u008CìûààþÖÜÝÊ0%%9-\u0017\u001B\u0013\u0008vfxfiH^\\J²°Â\u00AD²\u0092\u009B\u0089\u0094\u008Aèþæì¡ÜÞÏÎ7!!5\u0011\u001B\u0007\u0017\rkuakM_ADM³«¡·\u0099\u0095\u009F\u0099\u0085íÿãì\u0093ÕÃÍÉ2&#!1\u0017\u001Cw\u0008lpbfrV]]N³¾¯£³\u009C\u009B\u0083\u0095óôàæìÔÊÉÖ1669/\u0010\u0004\u0002\u0008\u0008\n\u007FcuUYD[M¶¢\u00A0ª\u0096ë\u009C\u0086\u0093ôùþêÓÉÝÅË$8#7\u0019\u0017\u001F\u0019\u000FrdejiF^EU»¹¡»¬\u009C\u0082\u0082\u008B\u008DûþøäÔÚÞÀ/==\"G\u0003\u000BAM9++h{\u0005\u0003\u001D\u0014Eèâúþ\u0099ÚÄÅÑ®©é\u00AD\u0089\u0081\u009B\u0093ÆvxauJM\u0002AT ?:cRI[G\u000Cû±¶·¡\u009A\u0082Ó\u0085þ®ð£¬\u0084\u0082\u0080\u009Cm{}*9HMGH(0ggsVXDM¶«¾¹¬\u008F\u009B\u009F\u008A\u008Cðùâ÷ÏÛÞÁË15&7\u000F\u001D\u001E\u0002\tttgsFVS\u0011]íï¯¾ìÆ×ÐÎòíïä¯\u0087\u0099\u009CÛg76U.\u0014\u0003\u0002\u0003sebfpP[E6°¿¡¤ª\u0091\u0087\u0080\u008Cîóÿâ\u0090ÑÙßÁ6?\"$(\r\u0019\u0003\0\u0018f> \"\u000E\u000CMP\u0018ìàÿ\u00A0ÏÇÁÓ\u0086·¿\u00A0¶\u008B\u0082Ô\u0082\u0094m\u007Fw\"SS\\ZW&g&1;\u0012\u0005NI¬°¤çæ\u009E\u008B\u009C\u0084ýç¨èáË\u008CÌÅ.{yq#\u0006\u0002\t3`g,4?\u0008\r\u0003\u0017\nèé¹éÇÙÕÖÊÿì½µÌ\u009A\u008A\u0086\u0098dx(:+\u0008\u000FT\\' 5+\u000F\u0012\0\u0011QóåâñëÏÂÚ\u0081â¥µ±ªÅ\u0098\u009C\u008A9\u000307nDHWS//b\"2\u0014QRHðÿµ\u009F¼\u0083ÚÐÜÛ¯£³ö\u0080\u0086\u0084\u0083\u0091k74*RQ\u000B=\u001Ee<2>\u0005\u0001\u0001\u0011Pèîôí\u009A\u0096\u0080\u0080Î¦§êÒÿÆ\u0080\u0095\u0089dc\u007F5sCK@\u0001ox~b,\0\u0001Hp¡¨ìãï×ÄÀ\u0083à£«³½\u0096\u0086\u0085Ã\nz\u0004;xBXZ\u0018", "¾s/¤\u0096q\u0004_\u0001,32_Ö#"), scope,
                Unscramble("\u0085ßÃÛ¯æ»¹¹\u008BË\u0089ó!(mw~OL@V5)*x5\u000E\u000B\u0016\u001DEóÿø³\u0080ÍÑÃßÿ¥¾»\u0086\u008DÀ\u0085\u008Bb'kwM\u0013ZB[|gn*\u0016\0N\u0002\u0015çþù¥¸\u0097\u009D\u0084\u009Eåé¸²·\u0082\u0084\u0087Ç%8 ';\u0002\u000CES$?\r9%YLBY°§º¥¼\u0097\u009A\u0096\u0098É£¿§²\u008D\u0087ÍÐÏ(<3;ZD\\YMxk;.\u0015\u0018UYRóüå·×\u0094\u0080ÚÎ¤åãèïÖÂ\u0087\u008Dd-1`rJCG\u0001:%995XK\u001B\u000Eõøµ¹²ÓÜÅ\u0097·ôàº®\u0084ÅÀÁ9>!mpJDZ\u001F\u001F> 8a\u0011\u0019\u0011\u0014\u001B¸«ãèÄÛÊÄË¡ìò¡\u008D\u008B\u0080\u0086Æwn`pF\u001A\t]H7:kwp\u0011\u001A\u0003Uñìâþø\u008BÏÜ×îïï¥©\u009D\u0087\u0097Ä&nfzq\tYGU%}+#9\r\u0005\u0015\u001CDåáýë\u008FÛÅÛÛÿ©¥¿\u008F\u0087\u008B\u0092ÆvxauJM\u0002ZT*.18\u0010]\u001C\u001A\tíîªëëÔÂßÞï¥¹¹»\u008F\u0083\u009A\u00948{\u007FbpA\u0017@N3'$3p\t\u0002\u0006\u001Còëçøõ×\u0090\u0080\u0096\u008Aýêêç\u0085É\u0084\u0085\u009Fh~rtPD\r\u0010S$8!3\u0019@_XJ½¹«\u00A0\u0094\u008B\u009E\u0099\u008CïúÿïæÔÔÍÏ/??/&\u0010\u001A\u000C\u0017vgfoo][Z]¿´ÿ÷éÌ\u008BÖ\u0084ç\u008AýäòÚÚÀÔ9);'(`\u0019\0\u0016\u0006v|xlL[@@^¶¼½ª\u0093\u0084\u009A\u0098\u008Eöüòë×ÉÙÅÈ(><*\u0012\u0010b\r\u0012r{itjH^FLÁ¼¾¯®\u0094\u0080\u0086\u0094òúøöîÊÒÀÈ-?!$-\u0013\u000B\u0001\u0017yu\u007FyeM_CL3µ£\u00AD©\u0093\u0085\u0082\u008E\u0090ôý\u0090éÏÑÝÇÑ6==.\u0013\u001E\u000F\u0003\u0013|{cuST@FL´ª©¶®\u0097\u0095\u0098\u0088ñçãçé©ÞÄÔ59$;-\u0016\u0002\0\nv\u000B|fsTY^J³©½¥«\u0083\u0099\u0080\u0096\u0086öüøèÓÇÄÅÈ&>%5\u001B\u0019\u0001\u001B\u000C|bbk-[^XD´º¾\u00A0\u008E\u0092\u009C\u0081æäê¢¬¦\u008A\u0088ÉÜec}t%HBZ^y:$%1\u000E\tI\réáûó¦×ßÀÖ«¢ã¢µ\u0087\u009E\u0099Â2);'l[\u0011\u0016\u0017\u0001zb3e^F\u0003\u0001\u0019»®º¡«\u0088\u008FÔÜ§\u00A0µ«\u008F\u0092\u0080\u0091Ñvnb|AS\u0014\u0015R,g#=/\u0003\u000C\0@¢\u0083°·üÄÏØÝ³§º¸¹É\u009B\u009D\u008Ah|fys\u001E\u000B^\\&3n!3\u0013Q{X_öìðÿËÇ×\u009AÊª¼éúÐ\u0098\u0097Í÷%,c{ELFXZi)=-\u0014\u0008\u0003O\\²úé£\u0095\u0086\u008DÄÚ¦\u00AD¹¹¹È\u0080\u0096\u009Cv3!9+WI^\u0001Kho;<\u0016\u000C\u001B\u0017\u00ADëëóè\u0099\u0087\u0080\u0096\u008A´¨¹àèÉÐ\u0094\u008Bt~{i\u0018\tTRX$9?.Zb\u0012|", "Y«±îmLû\u0093Â¶"), scope,
                Unscramble("\u0006^DZ,g$6<E\u0017yZ¡øîòùÍÅÕ\u0094¬¢¨¡æÃØ\u0083\u009Dm<\u0004h\u0016", "Ãâ\u0013l1\u0002"), scope,
                Unscramble("ê°ø¤ìÍÔ\u008Ffre5{CN[I#=980_L\u001D\u0015ïí´\u009C½\u0084ÈÝÕ¯µôõ", ""), link,
                Unscramble("|D(V", "1ë_ÊÈ¦QÙ\u008F"), scope,
                Unscramble("ªá¸ä¬\u008D\u0094Ö£»·¾°È\u008E\u009F\u0095ab=djD^G\0a", "r\u0095Ü¥"), variant,
                Unscramble("ìÔÅÌ\u009E\u009Bpnyy3G@\\Y*e*89^K", "\u0002¹·deß\u00879"), variant,
                Unscramble("\u000B=CO", "yU\u0095Ë\u009B¬Dé"), scope,
                Unscramble("J\u0001B\u0019ïÿçï\u008FÊØÞÒ¡àó²ÐÒ\u0089\u009F\u008Fvx>yIACR\u0011d#`c\u0006\u000E\u001C\u0006\u0008®éùñóÂ\u0081\u0094Óñó¶¾¬\u0096\u0098Þ\u0099j`|s2\u0005D\u0007\0'!=%)I\u0008\u001A\u0010ìã¢µô\u0096\u0090×ÑÍµ¹ù¸\u008A\u0080\u009C\u0093Ò&e\"!D@BDJh/;3\r\u000CO\rw¤«ÿøÒÀÇÛ\u0091¡¦¾»´Ë\u009E\u0080\u009Aq~+8/\u001D'I1", "¾¡o\u009A@¾êj"), scope,
                Unscramble("", "^³\u0011 Ü,\u001CÛ"), scope,
                Unscramble("<AF^[T78;/\u0007I\u000B}^¥áòèÆÁÁ\u009BÑ¡\u00AD¦ãÀÕ\u009C\u0090\u0091?\u000129BH\\QY1g273\t\u001FN[", "Ø¹\u001Fj&\u009BU^#"), shade20Alt,
                Unscramble("D\u008C\u00AD´ùÍÛÔÒÌè\u00A0¶¼\u0095Å\u0098\u009F\u0099qd):\u0017XW\r7dk\"8\u0004\u0003\u0007\u001B\u001B¹ª¡¶¬\u0091\u0098ÆÞ¯òÚ÷þ\u0095\u008D\u0097\u009Ekgw:r@JG\0ayadh\u0016\u000E\u001FB\u008A§®âõÇÞÙ\u0082\u009Fÿýñàè\u0094ú", "îÊïÕªÜ_\u0094e¨"), scope,
                Unscramble("7qI\u000CH0ah?79\0\u0002\u001C\u001E\u00ADëëóè\u0099\u008A\u0083ÊÚ«öÞûÂ\u0085\u0099\u0084\u008A+~`bNL\n\u0017Z /:7\0\u0004T|\0\u008E", "»×`#ESÚ8\u0099\u008E´"), scope,
                Unscramble("", ""), scope,
                Unscramble("\rAWl*82=\u000E\0\u001A\tõ¨ô\u009C½\u0084ÇÛÊ´ê½¡¥\u008F\u008FËØnh`p')W;", ";uºÁ"), scope,
                Unscramble("p\u000C*\u001C\u001C\u0016G¦ëçóþÏÉÝÁç\u009Aî®ÖÃÊ\u0093\u0097rckg1QKUQJ5wtkL[E\u0005\u001Bè·\u0099º\u0081ßÆÒÉ¬ñòéÎß\u009C\u0090\u0091?\u000129HBGRT7pqhq^\u001F\u0011\u0016¹\u0083°·óÄÞÔÓ¯å\u00AD¹©\u0090\u0084\u009FÃ!8!$oAF\t3=MD", "fu^\u0016È¬=ç"), scope,
                Unscramble("Ým=3a+\u0008\u000FPR*?\u007F*\t\u001D\u000BO\\", ""), headingScales[1].ToString(CultureInfo.InvariantCulture),
                Unscramble("THY\0Hip:?\u0017\u000B\u001A\u0014¬êãùþÏ\u0086ÁÍ¡µºïüÒ\u0098\u0094\u0095;\r.5qBXVQQk/84\u0001\u0002]\u0012\u0010á¶³«ÓÍÂ\u008D·äë´¶\u008E\u0093Ã\u0082\u0099mlzm\u001A\u0007\u0019\u0005\u000Cx@qx9\t\u0003\0Vñýéûû\u009F\u008CÝÕ³¥®ºæî\u0096ø", "Î°\u0086 ]"), scope,
                Unscramble("ã¢ãø¤ìÍÔ\u009Dlde5lOWQ\u0001b", "}>¾I\u0008S"), headingScales[2].ToString(CultureInfo.InvariantCulture),
                Unscramble("\u009D\u0093\u0090>\u00063:LI]QT*f05\u000F\u0004\u0005X\u000F÷ëãì¥\u0086\u009CÆÞ¯òÚ÷þ\u0088\u008D\u0081\u009Dkg=urJOX\u0017$&+l}U\u0019\u0017\u0014»\u008D®µúÌÄÅ\u0095È£¤³³\u0096ÓÐÀÎ66\u001E;\u0002O_YJh?'#\r\rUV\u0013ëùÿøÌ\u009C¤È¶", ")Þa\u0086\u0081â§i8"), scope,
                Unscramble("", "¹°UÀ¼\u0097¦·"), headingScales[3].ToString(CultureInfo.InvariantCulture),
                Unscramble("", "\u0092«\u00963øíÇÜÏ\r"), scope,
                Unscramble("", "A\u0002»+ízvø"), headingScales[4].ToString(CultureInfo.InvariantCulture),
                Unscramble("¨\u0084\u0085ÔüÝ%arhFAA\u001B_($12M\u0014\u001A\u0014\u000E÷°±©íÃÀ\u008F±âé½¶¬\u0082\u0085\u009D×`e\u007Ftu\u0008I]^{h~$8\tPxY\u00A0ááûè\u008EÝÔÑØ®¹îûÕÙÀÌô&-rtL]\u001DDJ< 6`A\u0006\0\u0004\u0010åç©\u0093Ý\u00AD", "\u0095fêócQþMÌëU\u0010"), scope,
                Unscramble("", "äëáÖÂ18slñ\u008F\u000B\u0095\u008DË"), headingScales[5].ToString(CultureInfo.InvariantCulture),
                Unscramble("", "¤1\u0006·Í[9\u0011%#L"), scope,
                Unscramble("?N\u001B\u0014@Hip11\u000B\u0018^\tèòê¬½", ""), headingScales[6].ToString(CultureInfo.InvariantCulture),
                Unscramble("*:\u000BV~[¢äñåùÌÂ\u009EØ\u00AD§¬½ð\u0097\u009F\u0093\u008Bu2/'oAF\t3`g#4.\u0004\u0003\u001FU\u001Dêâ÷ð\u008FÌÞÓ\u0084åý¡¿\u008CÓåÖÝcc}n\u000C_J_Z,?hyWW^Nv£ª÷÷ñÒ\u0080ÇÏ»¥µíþ\u008B\u0083\u0081\u0097ce+\u001Dc/&", ""), scope,
                Unscramble("á\u00A0½ö¦îËÒ\u0094`zh\u007Fs\t_]Izg~{i\u0011\u000F\u001CCu¦\u00ADùúÐÎÙÙ\u0093§£§®\u008E\u0085ÕÖÍ+9a\u007FL\u0013%K7N", "Ë®½\u0089\u0008þ¿b"), scope,
                Unscramble("Úva0l\u0014\u0005\u000CPU-'=l}", "\u00164ëÄVû\u0087w"), background,
                Unscramble("YcPW\u001CäïøýÓÇÚØÙé¨½µ\u008F\u0095ÔÕ", ""), shade30,
                Unscramble("¯\u0091\u0082\u0089ÝÞÐè»º¾\u0095\u0080ÕÖÏwi~!+U%", ""), scope,
                Unscramble("\u0004_V\u0015`", "¹±jN}QÆãð5"), scope,
                Unscramble("Î\u0081\u008E$p\u00189\0EAGX&8kxn\u0016\u0015T\u0008íåùó¾", "êÚñ7Ô\u001D¾\u001EÃ¶9Á\u008E"), shade40,
                Unscramble("Å\u000C-4yM[TRLh/<6\r\t\u001F\u0005\u0018¾«ñöÌËÏÅÏ¦ñÛøÿ\u008B\u0084\u009AÖtculw\u001C\r\u0006I'$k]#o", "\u0096È.q1\u008BA¯û"), scope,
                Unscramble("Î\u0081\u0094(+", " ÝÂ.?î+ó"), scope,
                Unscramble("d?6u@", ""), scope,
                Unscramble("", "W:/¾Ú§"), scope,
                Unscramble("", "Ü]ø\u008C3=ü\u008E»É"), shade20,
                Unscramble("", ""), shade10,
                Unscramble("", "{ewäûB\u0099"), bodyFontStack,
                Unscramble("*\u0012?\u0006K[U6d#>$\0VSJ¯°ýóð\u009F¡\u0092\u0099·¯§¡¹Î\u0099\u0081\u0099cb45lQO\u001COM'=oQ\u001Fcz", "ÏBÉ5á9\u007F"), scope,
                Unscramble("Ùeay8~KOW\u0014\"+!67C\u0011{X_åøæèÍÛ\u008A\u0097Ú\u00A0ª²¯\u008D\u009CÔüÝ%j|tU\u0005IWP-'+c@", ""), delimiter,
                Unscramble("«\u009D¾\u0085ÃÅß³®£¹ªÞË\u0093\u008Cug4\u001C=\u0004[S]$. 2fCDFM\rãà¯\u0091\u0082\u0089ÖØÐ±á\u00A0³\u009B\u008DÕÖÍ+4a\u007FL\u0013%\u0016\u001D3#;-\u0005J\u001D\u0005\u001Dàï«¸ïÔÈ\u008F±¿Ã", "IS\\\u0097\u001D>aw}ü"), scope,
                Unscramble("\u008FÒÔ²å±¶\u0084\u0082Ã\u0097\u0090khy9P\u0007U?\u001Cc)$*,\t\u001FN[öìèã¥¯\u008C\u0093Þ¨»¿º¼\u009DÑÒ\u0090odfxx\u001F!O3", ""), scope,
                Unscramble("", "ËÜv¶2\"mYµÝ\u00AD"), scope,
                Unscramble("", ""), scope,
                Unscramble("N[\u001FìîôµýÊÂ×Ðøóý\u00A0»\u0087\u0087\u009A\u008E/zseqI@Q[3e;>(\t\tR\u0002\u008A§®÷óÛ\u0087ÂÐÞ¢¢£áÂ\u0080\u009E\u0084\u009Br-$;\u0012\t\u0001\u0003N=lbn\u0011\u0010O", ""), shade05,
                Unscramble("", "\u0096ÝÒñdûÔ\u0099"), scope,
                Unscramble("\u008D\u009AØ\u00AD\u00ADµú¼\u0089\u0083\u0090\u009183=`{GGZNl;,$2\u0008\u0007\u0010\u0018òªúýéÎÈ\u008BÐÐ°¨¦û\u0099ãÐ×\u009Ciu9hJHTXI\u007Fl:4\u0012\r\u001BVM¤»²¨\u0094×Ö\u0095\u008D÷º©ø", ""), shade15,
                Unscramble("k]#o", "Ãµ\rÉ5\u0012Ç\u0096"), scope,
                Unscramble("", "ÓßÈ0#\u0013W"), scope,
                Unscramble("À\u0097\u009C\u0090Ügdv|\0\\$\u0015\u001C'#\"(3\u0007\u0014N[àåÿôõ\u009E¦Î°Ë", "å>.\u008E!h"), scope,
                Unscramble("", "¦ÝV3\u0094ô\u001Bð"), background,
                Unscramble("Éó!(lyqKY\u0008\u0019", ""), text,
                Unscramble("¶\u009Eæ¨", "S%¡s\u001B<Ân")
            });

            // With an image, a rule holding the image text and the background color is appended.
            // Without one, nothing is added.
            if (backgroundImage != null)
            {
                css = css + Unscramble("#", "|Ò£6\u0082nÈ(\u0014¢\u0002gÎ") + backgroundImage +
                      Unscramble("Ü\u007F\u000129BFM^[1%$6;K\u000E\u001B\u0017íûª·", "cÀ.ªÁ!¹VF") + background +
                      Unscramble("\u0093¥Ë", "Úð)³\u0096¸sE°ß");
            }

            // Appends a rule for the default family chosen above.
            if (defaultFamily != null)
            {
                css = css + Unscramble("\u008D", "Y¦/X~\u00029Ô+\u0007>s\u000Bõ ") + scope +
                      Unscramble("Ø{\r.5zLDE\u0015Y' =7\u001BSPP", "ÛæSâÅÉØñ") + defaultFamily +
                      Unscramble("FSe\u000Bw", "\u001BÑ`\u0014\n*\u0003x®");
            }

            // Modes whose ToCssClass result is empty are skipped, so only modes with a class name
            // get a family rule.
            foreach (var key in FontFamiliesDict.Keys)
            {
                var family = GetFontFamily(key);
                var className = BoldModeNames.ToCssClass(key);

                if (className != "")
                    css = css + Unscramble("\u009A", "\u0093[Àà\u000B§+Ã¿\u008A") + scope +
                          Unscramble("à", "+SDý³") + className + Unscramble("", "") + family +
                          Unscramble("KHpü\u0082", "7r²\u0010DS\u0082fp");
            }

            // A rule is emitted for every italic entry; a false entry gets an empty italic
            // fragment.
            foreach (var key in FontItalicDict.Keys)
            {
                var className = BoldModeNames.ToCssClass(key);
                var italic = IsItalic(key) ? Unscramble("O_YJh?'#\r\rUV\u0014ðêþðÃ\u009C", "\u0011ïì;ºÛÚL") : "";
                css = css + Unscramble("\u000B", "\u0091ÊÃàxø>è¼\u0087") + scope +
                      Unscramble("\u0011", "]\u001EËé\u0096") + className + Unscramble("Å\u0097ùÚ\"", "") + italic +
                      Unscramble("tø\u0086", " ½PPÛ ©\u0016Vûp");
            }

            // The key is known to exist here, so GetFontWeight returns the stored weight and the
            // heading fallback never applies.
            foreach (var key in FontWeightDict.Keys)
            {
                var className = BoldModeNames.ToCssClass(key);
                var weight = GetFontWeight(key);

                css = string.Concat(new[]
                {
                    css, Unscramble("â", "Wzr¤\u0004[\tI"), scope, Unscramble("í", "Å\u000B\u001Bá:e©\u0082C"), className,
                    Unscramble("Ø{\r.5zLDE\u0015H#$33\u0016SP", ""), $"{weight}", Unscramble("\n2BL", "|p0\u0014z¹J")
                });
            }

            // Left maps to an empty fragment, Right to its own fragment, and every other alignment
            // to a third one.
            foreach (var key in JustificationDict.Keys)
            {
                var className = BoldModeNames.ToCssClass(key);
                var alignment = GetJustification(key) == Alignment.Left
                    ? ""
                    : GetJustification(key) == Alignment.Right
                        ? Unscramble("ëÃÕÀ\u0096£¥¹°°ßÌ\u0081\u0093ead,", "k-AÅîò")
                        : Unscramble("", "fh Qê©4ò¯\rÄ+\u0097Bt");
                css = css + Unscramble("\u001A", "") + scope + Unscramble("ô", "") + className +
                      Unscramble("M\u000Fq¢©", "\u001DÂi$J\u0015") + alignment +
                      Unscramble("#M=", "èÔÞ\u008C\u0004s\u0084¿õY·ÆM");
            }

            foreach (var key in FontColorDict.Keys)
            {
                var className = BoldModeNames.ToCssClass(key);
                // Characters 3 to 8 of the "#aarrggbb" text are the RGB digits without alpha, for
                // example "#ff336699" gives "336699".
                var color = FontColorDict[key].Substring(3, 6);
                css = css + Unscramble("\u0096", "eÕ\u0080à,4") + scope + Unscramble("w", "|ä+Ê\u0017@\u008C") +
                      className + Unscramble("\rO1bi382\n\u001EIZ¢", "") + color + Unscramble("þÆ®Ð", "");
            }

            // Zero spacings are skipped, so only modes with real spacing get a rule.
            foreach (var key in FontLetterSpacingDict.Keys)
            {
                var className = BoldModeNames.ToCssClass(key);
                var spacing = FontLetterSpacingDict[key];
                if (spacing == 0) continue;
                css = string.Concat(new[]
                {
                    css, Unscramble("\u0016", "ñ\u0007°r\u0087½b"), scope,
                    Unscramble("\u00A0", "jCÙø\u000E\u0093y}Ô9û\u009BÒ"), className,
                    Unscramble("÷¥ïÌÓ\u0096g}drl\u0008_C[\"!!1gD", "NÝHc(k"),
                    spacing.ToString(CultureInfo.InvariantCulture), Unscramble("", "")
                });
            }

            // Only entries holding true produce a rule.
            foreach (var key in FontIsAllCapsDict.Keys)
            {
                var className = BoldModeNames.ToCssClass(key);
                if (FontIsAllCapsDict[key])
                    css = css + Unscramble("\u0084", "") + scope + Unscramble(">", "ëþ\u008F£\nî?«w") + className +
                          Unscramble("", "è,nOr\u0094w");
            }

            foreach (var key in HeadingLinesTypeDict.Keys)
            {
                var className = BoldModeNames.ToCssClass(key);

                var bottom = false;
                var top = false;

                // Bottom, Top and Both set the flags; None and any other value leave both false,
                // so no rule is written for that mode.
                switch (HeadingLinesTypeDict[key])
                {
                    case FontDecoration.Bottom: bottom = true; break;
                    case FontDecoration.Top: top = true; break;
                    case FontDecoration.Both:
                        top = true;
                        bottom = true;
                        break;
                }

                // Lines are drawn only for modes that have a class name and at least one line, and
                // each line uses the text color.
                if (className != "")
                {
                    if (bottom || top)
                    {
                        var topLine = "";
                        var bottomLine = "";
                        if (top)
                            topLine = Unscramble("ûÏÕÊÐÎî¾¾¨åÆÜ\u0084\u0083#y~tvB\r", "") + text +
                                      Unscramble("$", "\u0087º\u0094H<)å½óÜñ");
                        if (bottom)
                            bottomLine = Unscramble("", "*ô^`g©\u0005\u0095-ø\t´çJ") + text +
                                         Unscramble("º", "¥m/?#]¹·Ä¸R");

                        css = css + Unscramble("å", "") + scope +
                              Unscramble("\u0089", "f;/Ø6\u0001þh!Ë9ÕswB\u0010z") + className +
                              Unscramble("è´ÜýÄ", "Âê\u009F{y\u0002c") + topLine +
                              Unscramble("\u009B¸¿", "´\u0018 ¤Ð\u001E") + bottomLine + Unscramble("¨Ôº", "");
                    }
                }
            }

            // The returned text covers the base sheet plus the per-mode rules; the font links come
            // back separately through fontLinks.
            return css;
        }

        /// <summary>
        /// The three heading scale presets; the constructor chooses the last one.
        /// </summary>
        public static readonly float[] HeadingScaleFactors = new float[] { 0.2f, 0.35f, 0.5f };

        /// <summary>
        /// The color scheme the default colors are taken from.
        /// </summary>
        private static ColorScheme DefaultTheme = new ColorScheme();

        /// <summary>
        /// Put at the front of the font link string that BuildStyleSheet returns.
        /// </summary>
        public static
            string
            StyleSheetHeader = Unscramble("Ó¶½\u00A0¤äÊÃ\u0095\u0095l}c9yJCTV$)??.J\u0008\u001D\u0014¯äýæ£ÅËÜÑÓ¿ð",
                "ù8Í»\u000BøÕÙó");
    }
}
