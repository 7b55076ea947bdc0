/*
 * Holds a named style: six base colors, plus per-StyleKind overrides for font family, weight,
 * italic, all caps, letter spacing, color, justification and heading lines. It turns these into
 * JSON, into ThemeColors and into generated style text. The colors live in SKColor fields that
 * Json.NET skips, and they are serialized through paired hex string properties, so every JSON
 * round trip (Clone, ContentEquals) passes through ColorHex. Each per-kind getter returns a fixed
 * default when its dictionary has no entry, and the setters send StyleKind.Normal to the Default*
 * members. BuildCss reads all of this and joins fragments returned by Unscramble with the scope,
 * colors and computed numbers; it also returns a font URL that starts with FontsUrlPrefix.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Ixlerio.Styles
{
    /// <summary>
    /// A new instance starts with the colors of the shared DefaultColors, a font list holding one
    /// null entry, normal weight, the 0.5 heading factor and empty override dictionaries.
    /// </summary>
    public class StyleSettings
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Name")] public string Name = null;
        [Newtonsoft.Json.JsonProperty(PropertyName = "Group")] public string Group;
        /// <summary>
        /// The six SKColor fields are the working values; JSON never sees them directly, only
        /// through the string properties below.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public SKColor TextColorValue;
        [Newtonsoft.Json.JsonIgnore] public SKColor BackgroundColorValue;
        [Newtonsoft.Json.JsonIgnore] public SKColor LinkColorValue;
        [Newtonsoft.Json.JsonIgnore] public SKColor CursorColorValue;
        [Newtonsoft.Json.JsonIgnore] public SKColor DesktopColorValue;
        [Newtonsoft.Json.JsonIgnore] public SKColor PaperEdgeColorValue;
        /// <summary>
        /// Each hex property converts on every access, so deserializing "TextColor" sets
        /// TextColorValue through ColorHex.FromHex. BuildCss takes Substring(0, 6) and the pairs at
        /// 0, 2 and 4 of this text as red, green and blue, so it relies on the hex form starting
        /// with six digits in that order.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "TextColor")] public string TextColor { get => ColorHex.ToHex(TextColorValue); set => TextColorValue = ColorHex.FromHex(value); }
        [Newtonsoft.Json.JsonProperty(PropertyName = "BackgroundColor")] public string BackgroundColor { get => ColorHex.ToHex(BackgroundColorValue); set => BackgroundColorValue = ColorHex.FromHex(value); }
        [Newtonsoft.Json.JsonProperty(PropertyName = "LinkColor")] public string LinkColor { get => ColorHex.ToHex(LinkColorValue); set => LinkColorValue = ColorHex.FromHex(value); }
        [Newtonsoft.Json.JsonProperty(PropertyName = "CursorColor")] public string CursorColor { get => ColorHex.ToHex(CursorColorValue); set => CursorColorValue = ColorHex.FromHex(value); }
        [Newtonsoft.Json.JsonProperty(PropertyName = "DesktopColor")] public string DesktopColor { get => ColorHex.ToHex(DesktopColorValue); set => DesktopColorValue = ColorHex.FromHex(value); }
        [Newtonsoft.Json.JsonProperty(PropertyName = "PaperEdgeColor")] public string PaperEdgeColor { get => ColorHex.ToHex(PaperEdgeColorValue); set => PaperEdgeColorValue = ColorHex.FromHex(value); }
        /// <summary>
        /// Each char is XORed with a mask that depends only on the key and the position, so
        /// applying it twice with the same key gives back the input. The seed is the sum of the
        /// first four key chars, truncated to a char. The mask at index i is (seed + 7i) % 255,
        /// because % binds tighter than ^. Example: key "ABCD" gives seed 65+66+67+68 = 266, mask
        /// 266 % 255 = 11 at index 0 and 273 % 255 = 18 at index 1.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// The default list holds a single null, so GetFontFamily returns null for any kind without
        /// its own entry until SetFontFamily(Normal, ...) replaces the list; BuildCss checks for
        /// that null before using the first entry.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "DefaultFontFamilies")] public string[] DefaultFontFamilies = {
      null
        };
        /// <summary>
        /// In all the per-kind dictionaries, a missing key means "use the getter's default", not an
        /// error.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "HeadingLinesTypeDict")] public readonly Dictionary<StyleKind, HeadingLines> HeadingLinesTypeDict = new Dictionary<StyleKind, HeadingLines>();
        [Newtonsoft.Json.JsonProperty(PropertyName = "JustificationDict")] public readonly Dictionary<StyleKind, Justification> JustificationDict = new Dictionary<StyleKind, Justification>();
        [Newtonsoft.Json.JsonProperty(PropertyName = "FontFamiliesDict")] public readonly Dictionary<StyleKind, string[]> FontFamiliesDict = new Dictionary<StyleKind, string[]>();
        /// <summary>
        /// SetFontWeight(Normal, ...) changes this value; GetFontWeight uses it for kinds that have
        /// no entry and are not H1 to H6.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "DefaultFontWeight")] public int DefaultFontWeight = FontWeights.Normal;
        [Newtonsoft.Json.JsonProperty(PropertyName = "FontWeightDict")] public readonly Dictionary<StyleKind, int> FontWeightDict = new Dictionary<StyleKind, int>();
        /// <summary>
        /// Defaults to HeadingScaleFactors[2], which is 0.5. BuildCss multiplies it into the H1 to
        /// H3 scales.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "HeadingScaleFactor")] public float HeadingScaleFactor = HeadingScaleFactors[2];
        [Newtonsoft.Json.JsonProperty(PropertyName = "FontLetterSpacingDict")] public readonly Dictionary<StyleKind, float> FontLetterSpacingDict = new Dictionary<StyleKind, float>();
        /// <summary>
        /// Values are SKColor.ToString() text, "#AARRGGBB". GetFontColor and BuildCss read fixed
        /// offsets from it, so entries written by any other route must keep that layout.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "FontColorDict")] public readonly Dictionary<StyleKind, string> FontColorDict = new Dictionary<StyleKind, string>();
        [Newtonsoft.Json.JsonProperty(PropertyName = "FontItalicDict")] public readonly Dictionary<StyleKind, bool> FontItalicDict = new Dictionary<StyleKind, bool>();
        /// <summary>
        /// SetFontIsAllCaps stores only true values and removes the key for false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "FontIsAllCapsDict")] public readonly Dictionary<StyleKind, bool> FontIsAllCapsDict = new Dictionary<StyleKind, bool>();

        /// <summary>
        /// Json.NET also runs this constructor when deserializing, so any color missing from the
        /// JSON keeps its DefaultColors value.
        /// </summary>
        public StyleSettings()
        {
            ResetColors();
        }

        /// <summary>
        /// Reads the shared static DefaultColors, so each instance starts from the same six values.
        /// </summary>
        private void ResetColors()
        {
            TextColorValue = DefaultColors.Text;
            BackgroundColorValue = DefaultColors.Background;
            LinkColorValue = DefaultColors.Link;
            CursorColorValue = DefaultColors.Cursor;
            DesktopColorValue = DefaultColors.Desktop;
            PaperEdgeColorValue = DefaultColors.PaperEdge;
        }

        /// <summary>
        /// Copies only the colors and the per-kind font colors; fonts, weights and the other
        /// overrides stay as they are. FontColorDict is cleared and then filled from a snapshot of
        /// the other object's keys, so afterwards it holds exactly the other object's entries.
        /// </summary>
        public void CopyColorsFrom(StyleSettings other)
        {
            BackgroundColorValue = other.BackgroundColorValue;
            TextColorValue = other.TextColorValue;
            LinkColorValue = other.LinkColorValue;
            CursorColorValue = other.CursorColorValue;
            DesktopColorValue = other.DesktopColorValue;
            PaperEdgeColorValue = other.PaperEdgeColorValue;
            FontColorDict.Clear();

            var kinds = new List<StyleKind> (other.FontColorDict.Keys);

            foreach (var kind in kinds)
            {
                FontColorDict[kind] = other.FontColorDict[kind];
            }
        }

        /// <summary>
        /// Serializes the JsonProperty members: the name, the group, the six hex color strings, the
        /// font lists, the default weight, the heading factor and all the dictionaries.
        /// </summary>
        public string ToJson() => JsonConvert.SerializeObject(this);
        public static StyleSettings FromJson(string json) => JsonConvert.DeserializeObject<StyleSettings>(json);
        /// <summary>
        /// The copy is deep for everything that is serialized. Colors come back through the hex
        /// setters, so the copy holds whatever ColorHex.FromHex(ToHex(value)) gives.
        /// </summary>
        public StyleSettings Clone() => FromJson(ToJson());

        /// <summary>
        /// Borrows the other object's name for the comparison, so two styles that differ only in
        /// Name compare equal. The comparison is a plain string compare of the two JSON texts. Name
        /// is restored afterwards, leaving this object as it was.
        /// </summary>
        public bool ContentEquals(StyleSettings other)
        {
            var savedName = Name;
            Name = other.Name;
            var equal = (ToJson() == other.ToJson());
            Name = savedName;
            return equal;
        }

        /// <summary>
        /// Takes the first entry of GetFontFamilies, which with the default list is null.
        /// </summary>
        public string GetFontFamily(StyleKind kind) => GetFontFamilies(kind)[0];

        public Justification GetJustification(StyleKind kind) => !JustificationDict.ContainsKey(kind) ? Justification.Left : JustificationDict[kind];
        public bool GetFontItalic(StyleKind kind) => !FontItalicDict.ContainsKey(kind) ? false : FontItalicDict[kind];
        /// <summary>
        /// Without an entry, H1 to H6 fall back to bold and every other kind to DefaultFontWeight.
        /// The range test assumes H1 to H6 are contiguous in the StyleKind enum.
        /// </summary>
        public int GetFontWeight(StyleKind kind) => !FontWeightDict.ContainsKey(kind) ? (kind >= StyleKind.H1 && kind <= StyleKind.H6 ? FontWeights.Bold : DefaultFontWeight) : FontWeightDict[kind];
        public HeadingLines GetHeadingLinesType(StyleKind kind) => !HeadingLinesTypeDict.ContainsKey(kind) ? HeadingLines.None : HeadingLinesTypeDict[kind];
        /// <summary>
        /// Returns the shared array instance, not a copy.
        /// </summary>
        public string[] GetFontFamilies(StyleKind kind) => !FontFamiliesDict.ContainsKey(kind) ? DefaultFontFamilies : FontFamiliesDict[kind];
        public float GetLetterSpacing(StyleKind kind) => !FontLetterSpacingDict.ContainsKey(kind) ? 0f : FontLetterSpacingDict[kind];
        /// <summary>
        /// Returns 0 when the text is not hex. Larger values keep only their low byte. Example:
        /// "ff" gives 255, "zz" gives 0, "1ff" (511) gives 255.
        /// </summary>
        private static byte ParseHexByte(string hex) {
            uint value = 0U;
            return !uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out value) ? (byte)0 : (byte)value;
        }

        /// <summary>
        /// Returns null when the kind has no entry, and ApplyTo treats null as "use the text
        /// color". The offsets skip the '#' and the two alpha digits of "#AARRGGBB", so alpha is
        /// dropped and the result is opaque. Example: "#ff336699" gives red "33", green "66", blue
        /// "99", which is SKColor(0x33, 0x66, 0x99).
        /// </summary>
        public SKColor? GetFontColor(StyleKind kind) {
            if (!FontColorDict.ContainsKey(kind))
                return null;

            var text = FontColorDict[kind];

            var red = text.Substring(3, 2);
            var green = text.Substring(5, 2);
            var blue = text.Substring(7, 2);

            return new SKColor(ParseHexByte(red), ParseHexByte(green), ParseHexByte(blue));
        }

        /// <summary>
        /// The five base colors go in first, then RecalculateColors runs. Cursor and the heading
        /// colors are assigned after it, so the values set here are the ones left in place. Each
        /// heading without its own font color takes colors.Text as it stands after the
        /// recalculation.
        /// </summary>
        public void ApplyTo(ThemeColors colors) {
            colors.Text = TextColorValue;
            colors.Background = BackgroundColorValue;
            colors.Link = LinkColorValue;
            colors.Desktop = DesktopColorValue;
            colors.PaperEdge = PaperEdgeColorValue;
            colors.RecalculateColors();
            colors.Cursor = CursorColorValue;
            colors.Heading1 = GetFontColor(StyleKind.H1) ?? colors.Text;
            colors.Heading2 = GetFontColor(StyleKind.H2) ?? colors.Text;
            colors.Heading3 = GetFontColor(StyleKind.H3) ?? colors.Text;
            colors.Heading4 = GetFontColor(StyleKind.H4) ?? colors.Text;
            colors.Heading5 = GetFontColor(StyleKind.H5) ?? colors.Text;
            colors.Heading6 = GetFontColor(StyleKind.H6) ?? colors.Text;
        }

        /// <summary>
        /// Normal replaces the whole default list with a one-entry array. Other kinds get a
        /// one-entry array in FontFamiliesDict. Any earlier list for that kind is discarded either
        /// way.
        /// </summary>
        public void SetFontFamily(StyleKind kind, string family) {
            if (kind == StyleKind.Normal)
                DefaultFontFamilies = new string[] { family };
            else
                FontFamiliesDict[kind] = new string[] { family };
        }

        public void SetJustification(StyleKind kind, Justification justification) => JustificationDict[kind] = justification;
        public void SetFontItalic(StyleKind kind, bool italic) => FontItalicDict[kind] = italic;
        /// <summary>
        /// Normal goes to DefaultFontWeight rather than the dictionary. This also changes the
        /// fallback for every non-heading kind without its own entry.
        /// </summary>
        public void SetFontWeight(StyleKind kind, int weight)
        {
            if (kind == StyleKind.Normal)
                DefaultFontWeight = weight;
            else
                FontWeightDict[kind] = weight;
        }

        public void SetLetterSpacing(StyleKind kind, float spacing) => FontLetterSpacingDict[kind] = spacing;
        /// <summary>
        /// Normal is ignored because the body text color is TextColorValue. A null color removes
        /// the entry, so GetFontColor returns null again and ApplyTo falls back to the text color.
        /// Any other color is stored in the "#AARRGGBB" form that the readers expect.
        /// </summary>
        public void SetFontColor(StyleKind kind, SKColor? color)
        {
            if (kind == StyleKind.Normal)
                return;

            if (color == null)
            {
                if (FontColorDict.ContainsKey(kind))
                    FontColorDict.Remove(kind);
            }
            else
            {
                FontColorDict[kind] = ((SKColor)color).ToString();
            }
        }

        /// <summary>
        /// Removing the key for false, rather than storing false, keeps only real overrides in the
        /// dictionary and in the JSON.
        /// </summary>
        public void SetFontIsAllCaps(StyleKind kind, bool allCaps)
        {
            if (allCaps)
                FontIsAllCapsDict[kind] = true;
            else
            if (FontIsAllCapsDict.ContainsKey(kind))
                FontIsAllCapsDict.Remove(kind);
        }

        public bool GetFontIsAllCaps(StyleKind kind) => FontIsAllCapsDict.ContainsKey(kind) && FontIsAllCapsDict[kind];
        public void SetHeadingLinesType(StyleKind kind, HeadingLines lines) => HeadingLinesTypeDict[kind] = lines;

        /// <summary>
        /// Starts from the default colors and then replaces only the text color with opaque black.
        /// Every kind that already has a font color is set to black ("#ff000000"), and no new kinds
        /// are added. The loop walks a snapshot of the keys, so it assigns entries without
        /// enumerating the dictionary it changes.
        /// </summary>
        internal void ResetColorsToBlack()
        {
            ResetColors();
            var text = new SKColor(0, 0, 0);

            TextColorValue = text;
            foreach (var item in new List<StyleKind> (FontColorDict.Keys)) {
                FontColorDict[item] = text.ToString();
            }
        }

        /// <summary>
        /// Each component is parsed as hex with int.Parse, which throws on text that is not hex.
        /// Example: "33", "66", "99" become 51, 102, 153. The alpha is formatted with the invariant
        /// culture, so its decimal separator does not depend on the user's locale.
        /// </summary>
        public static string ToRgba(string red, string green, string blue, double alpha)
        {
            int r = int.Parse(red, System.Globalization.NumberStyles.HexNumber);
            int g = int.Parse(green, System.Globalization.NumberStyles.HexNumber);
            int b = int.Parse(blue, System.Globalization.NumberStyles.HexNumber);

            return Unscramble("²\u00A0¬´ô", "\u0098Jñëú,") + $"{r}" +
                   Unscramble("\u001C", "`\tÃ\u0003Ë\u0003¦") + $"{g}" +
                   Unscramble("¯", "©\u0096B\u0001º1Ëç") + $"{b}" +
                   Unscramble("å", "í\u00A0Ú`¦") +
                   alpha.ToString(Unscramble("", "þK¢¾'·4ìaï"), System.Globalization.CultureInfo.InvariantCulture) +
                   Unscramble("ç", "\u0019'í\u00A0U(÷Ïo®\u0095ÅO±");
        }

        /// <summary>
        /// Replaces one fragment with another, then Base64-encodes the UTF-8 bytes of the result.
        /// </summary>
        public static string ToBase64(string text)
        {
            var cleaned = text.Replace(Unscramble("Z", "©Ý°\u0018;lÚ"), Unscramble("Ã", ""));
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cleaned));
        }

        /// <summary>
        /// The base colors take the first six hex digits of their string properties, each with a
        /// fragment in front. fontsUrl is always assigned, before any of the text is built.
        /// alternate only chooses the variant fragment. extraSelector, when given, adds one more
        /// block that uses the background color.
        /// </summary>
        public string BuildCss(string scope, out string fontsUrl, bool alternate = false, string extraSelector = null)
        {
            string background = Unscramble("Õ", "") + BackgroundColor.Substring(0, 6);
            string textColor = Unscramble("£", "\u0004eÀVìA\u008AO£&") + TextColor.Substring(0, 6);
            // A HashSet, so a family/weight entry shared by several kinds appears in fontsUrl only
            // once.
            var fontFamilies = new HashSet<string>();
            string defaultFamily = null;
            string monospaceFamily = Ixlerio.Common.Fonts.Defaults.MonospaceFamily.Replace(Unscramble("ª", "Ya±\u001Eî]Ñ&í"), Unscramble("!", ""));
            string literal = Unscramble("ÀÛÕ\u00ADº\u00A0¶½\u0080", "|jea*Eþ");
            fontFamilies.Add(monospaceFamily + Unscramble("A", "") + FontWeights.Normal.ToString());
            // Uses the first default family unless the list is empty or its first entry is null
            // (the state of a new instance), and then falls back to Defaults.BodyFamily.
            if (DefaultFontFamilies.Length != 0 && DefaultFontFamilies[0] != null)
                defaultFamily = DefaultFontFamilies[0];
            else
                defaultFamily = Ixlerio.Common.Fonts.Defaults.BodyFamily.Replace(Unscramble("V", ""), Unscramble("\u0096", ""));
            fontFamilies.Add(defaultFamily + Unscramble(".", "Àg\u0091Z") + FontWeights.Normal.ToString() + Unscramble("5B\u000BG\u0019^*", ""));

            // Entries built from the dictionary have their spaces turned into '+'.
            foreach (var kind in FontFamiliesDict.Keys)
            {
                string family = GetFontFamily(kind).Replace(' ', '+');
                family = family + Unscramble("J", "l\re\u0091.,") + FontWeights.Normal.ToString() + Unscramble("´ý\u008AÄ\u0098Ù«", "\tC\u0085Æ");
                fontFamilies.Add(family);
            }

            string linkColor = Unscramble("\\", "JhÙòÚ_") + LinkColor.Substring(0, 6);
            // Splits the six-digit text color into its pairs. Each pair is fed to ToRgba with an
            // alpha from 0.05 to 0.4, giving translucent versions of the text color.
            string red = TextColor.Substring(0, 2);
            string green = TextColor.Substring(2, 2);
            string blue = TextColor.Substring(4, 2);
            string text40 = ToRgba(red, green, blue, 0.4);
            string text30 = ToRgba(red, green, blue, 0.3);
            string text20 = ToRgba(red, green, blue, 0.2);
            string text10 = ToRgba(red, green, blue, 0.1);
            string text05 = ToRgba(red, green, blue, 0.05);
            string text15 = ToRgba(red, green, blue, 0.15);
            string text20Second = ToRgba(red, green, blue, 0.2);

            // Entries are joined in the HashSet's enumeration order behind FontsUrlPrefix.
            fontsUrl = FontsUrlPrefix + string.Join(Unscramble("\u0087", "ÀÁ$Uã®/»¥\u0090\u0002\u0007d>"), fontFamilies);

            // Index 0 is never set or read; levels 1 to 6 are filled.
            double[] headingScales = new double[7];
            // Levels 1 to 3 get (4 - level) * HeadingScaleFactor + 1, and levels 4 to 6 stay at 1.
            // With the default factor 0.5: H1 2.5, H2 2.0, H3 1.5, H4 to H6 1.
            for (int level = 1; level <= 6; level++)
            {
                headingScales[level] = 1d;
                if (level < 4)
                    headingScales[level] = (4 - level) * HeadingScaleFactor + 1f;
            }

            string variant = alternate ? Unscramble("h", "") : Unscramble("\u008E´¨¹", "");

            // The array alternates a fragment with a value: mostly scope, plus the colors, line
            // height, variant, heading scales, monospace family and literal. Concat joins them in
            // array order, so moving a value means moving its fragment with it.
            var parts = new string[]
            {
                Unscramble("®", ""), scope,
                Unscramble("È\u0094üÝ%|r~EAAQ\u0007d~wbjGN\u0019\u0015íï¼ðúÏÊÜÏøé", ""), $"{1.2}",
                Unscramble("=\u0007i\u0011(", ""), scope,
                Unscramble("", "«\u0095öi\u008ADªÀ"), scope,
                Unscramble("", "w(ÑV\u001D\u0017È¿äLPúÁ\u0092"), scope,
                Unscramble("ØÓÝ\u0080\u009Bdf}o\u000FZSEQ) 1;\u0013E\u001B\u001E\u0008éé²âª\u0087\u008E×Ó»ç¢°¾\u0082\u0082\u0083Á#c\u007FkzR\r\u0004\u001Briae.\u001DLBHñð¯", ""), text05,
                Unscramble("", "SW!Ö\n\u008B\u0013"), scope,
                Unscramble("", "o\u0004e>"), text15,
                Unscramble("\u001D'I1", "¿>\u001C\u000CjR.[¾ýÀm×b"), scope,
                Unscramble("", "0f\u0012&\u009BeM\tÛ½"), scope,
                Unscramble("\u00AD¤\u0088ÛÖØª¡»û®\u0087\u0099\u009D\u0095mjnd0PYSZ+j><9\0\u000F\nr_¦éýèÒÅÑÎ\u0084å¢¼´\u0084Óå\u008B÷", "i9\u0010ä.Ê?`\u0005h"), scope,
                Unscramble("\u0097\u008E\u0096µ¬²¼·\u0091Á\u0080\u0099pf|{|D^\u001EY.:!3/\u001FaRYâèüñùÑ\u0087ÝÝÙ²÷ôê\u0092\u0091Ð\u0084\u0091jdp;", "ÖÚ.Í½"), text05,
                Unscramble("", "\u0088\"G6\u0013«ØaK3mÓF"), text05,
                Unscramble("?\u0001o\u0013*", ""), scope,
                Unscramble("", "§3\u0006¨ñE\u00A0"), scope,
                Unscramble("", "k $A{,ÛÉ"), scope,
                Unscramble("9IJInO1){exB\u001A\u001D\u001Föá\u00AD¦®Õ\u008Bî\u009AºÂïö°\u0085\u0093ß\u008Ehl{~'\u0004HSU#o~{mS@HHZ¯¶\u009Eæ¨", ""), scope,
                Unscramble("ç§¸»¸\u0099\u0083\u009B*:)1kJNEP\u0002wx$|?I\u000B}^¥áòâ\u008CßÆÒÉ¬ñòº\u0081\u008B\u008DÝÌ*:'3\u0019\u0017\u000B\u001C\u0007I7[", "G)Ó\u0083÷²w\u001Dm"), scope,
                Unscramble("ú\u0088\u0085\u0088\u00AD\u008Ewo9'\u0006\u000CX_Y0#okP\u0017I(\\ø\u0080±¸òÇÕ\u0099Ì«\u00AD¤¿äÅ\u008F\u0092\u0096a! 9,\u0015\u0006\n\ndat\\ n", "ìõà\u0017ü«<en4Qs"), scope,
                Unscramble("\u0088ÆÛÚ\u009F¸\u00A0ºÊÚÉÑ\u008Bmofq\u001D\u0015\u001BE\u001B\u001Ej*R\u007FF\0\u0015\u0003¯þùóêÍ\u0096\u0093Ù\u00A0¤¬þíÊÙÇÓ88*?&.V8", "\u0096MlX:\u00A0í\u001B"), scope,
                Unscramble("Æ\u0084\u0099\u009CXyc{5\u001B\n\u0010L+-$?cV\\\u0003]Ü¨ô\u009C½\u0084ÆÓÁí°§±¨\u008BÐÑ\u009Bakm=,\r\u0019\u0001\u0012\u0006vh}`h\u0014z", "i#\u008BÎ"), scope,
                Unscramble("á¡¢±\u0086\u0097\u0099\u0091Ó</+at@_Z\u0004sr>r\u0001C\u0011{X_ëìì¶ÕÀÔÃÖÿì°»\u008D\u008BÇÆÓ699#\u0011\r\u0006\r79A", "\u0087Ho\u0082"), scope,
                Unscramble("", ""), scope,
                Unscramble("v4\t\u000C)\nòä¤¨»\u0087ÝØÜË®ðàî\u0092Î\u00AD×\u0085\u000C-4vCQ\u001D@W!8;`A\u000B\u000E\u001A\u001E¬»¼\u00AD\u0095\u008D\u0097\u0085\u0099êñÛ¥Õ", "e\u0080¥Ê"), scope,
                Unscramble("¼ÊÇÖãÌ´®þæÅÍ\u0087\u009E\u009Are).\u0012Y\u0017j\u001E>Fsz\u000C\t\u0017[\níïæñ\u009A\u0087ÍÔÐ\u00A0âáöêÖÇÍË&#*\u0012b,", "$RWÎD\u001C"), scope,
                Unscramble("s3\u000C\u000F4\u0005\u000Fç¡¯¾\u0084ÐÇÑÈ«÷äí¯Á°Ô\u0080\t*1u~^\0CR&=8m~\u0006\r\u001F\u0019©¸¡£¨\u008E\u0092\u0082\u009CéüÄ¨Ö", "æ§¯\u00154½¡éx"), scope,
                Unscramble("d\"?>;\u0014\u001C\u0016V¾\u00ADµïöÂÙÜ\u0086ôù\u00A0ð\u0083Å\u0097ùÚ\"dqo3REWN)ro5<\u0008\u0008ZI®±¾¿¥\u0093\u008F\u0098\u0083µ»Ç", ""), scope,
                Unscramble("\\êçöÃìÔÎ\u009E\u0086åí§¾º\u0091\u0084ÎÌ7y7J>^&\u0013\u001A,)7{*\r\u000F\u0006\u0011º§íôðÀ\u0082\u0081\u0096\u0089óçíëÇÀËý\u0083\u000C", ""), scope,
                Unscramble("", "W\u001FðòÓ"), scope,
                Unscramble("ìº·\u0086³\u009C\u0084\u009E/14>VAKBUy|g)G:N\u000Ev£ªüùç\u008BÚÝß¶¡ê÷½\u0084\u0080\u0090Ò2''\"4\u001C\u001C\u0016\u0013zB2\\", ""), scope,
                Unscramble("¤âÿþûÔÜÖ\u0096þíõ¯¶\u0082\u0099\u009CÆ;:a?B\u0006V>\u001Bb$1/s\u0012\u0005\u0017\u000Eé²¯õüÈÈ\u009A\u0089îÿþÿåÓÏØÃ\nz\u0004", "\u0018¥£#Üâ"), scope,
                Unscramble("5uNMjKM%gi|F\u001E\u0019\u0013\ní±«¯Ñ\u008Fò\u0096ÆÎëò´\u0081\u009FÃ\u0082\u0095`\u007Fz#\0DOY_kz\u007F`jLTD^«²\u009Aê\u0094", "j¶\u001DÖpL\u00952üC,º\u0090"), scope,
                Unscramble("í½¶\u0085²\u0083\u0085\u009D,03?U@TCVxuc*F5O\rw¤«ÿøØ\u008AÙÜØ·¢ëø¼\u0087\u0081\u0097Ó3$((5\u001F\u001D\u0011\u0012yC-]", "\u008Ek¦-Õ¯"), scope,
                Unscramble("\u009Cª§¶\u0083¬\u0094\u008EÞÆ$.fq{RE\t\u0002w9w\n~\u001EfSZìé÷»êÍÏÆÑúç\u00AD´°\u0080ÂÁÖ92$,,\u0006\u0003\n2BL", ""), scope,
                Unscramble("$b\u007F~{T\\V\u0016~mu/6\u0002\u0019\u001CF³¹\u00A0ç¹ø\u008CÈ°áè¢·¥É\u009C\u009B\u009Du`56~EGQ\u0011qi~\u007FeSOXCuû\u0087", "ÁDA¼È"), scope,
                Unscramble("¬ú÷ÆóÜÄÞîöõý\u0094\u0082\u0096\u0081Ñln{~HS\u0013\u0004\rs:v\u0005\u007F\u001DgT[êìùðöÑ\u0096\u0093\u008Bïùª»æîËÒ\u0094`zh\u007Fs\tI]M4(#o|NZ_J\u001Aë¶\u009Eæ¨", "\u0018þî\u0086\u00AD"), scope,
                Unscramble("Õ\u0095il<tASF\u0015GIjq<6\u0015\u001D\u0018\u001Aû³°þðÉÅÝßìª£¹¾\u008FÐø\u0084\u000B", "{òé\u009D\u000C\u009E"), scope,
                Unscramble("\u0003YAYQh);5\u0007I\u000B}^¥îòùÊÏÝÙÈª¯ÿ°\u008D\u0086\u0089\u0090Æqy~1\u0002COA]y#<98\u0003B\u0007\rå¢èúò\u009EÙÇÜùäó¥«\u0083Ë\u0085\u0090e|g+:\u0015\u001B\u0002\u001Cgg&05\u0004\u0002\u0005EX·½¤¾\u0085\u0089ÆÞÛ²\u008E¼¢ÜÏßÖÍ%8#:\u0015\u0018\u0008\u0016K!9!0\u000F\tSRM\u00AD»¶¸çËÁÚÈÿî¸£ª\u0095ÖÜÕu~g9i\u0016\u0002\\H&g}fmTD\u0001\u000Fç\u00A0®íñÏÄÂ\u0082Çª¤º°ßÎ\u0098\u0083\u008Av7;4U^G\u0019Ivb<(\u0006G^OD½¤êõÉÉÅ\u0092\u009C»§½â¬\u0096\u008C\u0097\u009E>-ajzUHFM'np/3\t\u0002\0@òíýÿû\u0099\u008CÚÍ´·ôúó\u0094\u009D\u0086Ösb||z\rI^U\u0010am'/\u001B\u0005\u0015JYãåÿö\u008CÚÚÚØþ®¤¼\u008E\u0088\u008A\u0091Çgg{i\rU[YYy/'=1\t\t\u0010@ñýâøõÀ\u0081ßÓ¯\u00AD¬·\u00ADÞ\u0099\u009D\u008Col4eiVDY\\m+';9\t\u0005\u0018\u0016EôâáõÆ\u0092ÃÃÌª§¶÷\u008C\u0081\u009B\u0093\u008Fie~sU\u0012\u001E\u0018\u0008\u007Flle\u0007G\u001A\u0007\u001Díù÷÷íË\u0090\u0093Ö£½¢¾¦ÍÜÝÍ;;).*\t\u001C\u001F\nmxaadVRKM¬²\u00A0¢¥\u0095\u009D\u0089\u0094\u008BèûìêÚÞÙÐÀ:}uoJ\tT\n\u0019\u0008\u007FbtXX^ZDª¾\u00A0\u00ADã\u0094\u009F\u009B\u0085óûýïñÔÝÃÛ0:?(-\n\u0018\u001A\u0008p~peiK[CN\u00AD½¡¥¯\u0093ç\u008A\u0097ñööùéÍÙÃÏC2 -,\u0012\u0006\u0004\u0016\u000CtzthLPBFR²¢¡ª\u0096\u0088\u009C\u0098\u0084öúþàÎÒÜÁ°7%++\u0011\u000B\u001C\u000C\u0012r{\u0012kq__EW±¸¾£¬\u0093\u008C\u0086\u0094ùøþúî×ÅÁÉ6(78,\u0015\u0013\u001E\nsi}ek/XFVH¶¹¸¨\u0091\u0087\u0083\u0087\u0089\u0086ÿãôÑÚÃÅÎ+?#-\u0001\u001B\u001E\u0018\u0004tz~jQIZGJ£¹\u00A0¶¦\u0096\u009C\u0098\u0089ûçáæ\u0092ÖÝÝÃ28<.0\u0010\u001E\u0007`fh<\"$\u0008\u000EO^óóüú÷Æ\u0090ÓÔÞ¥¦ï¨\u0096\u009B\u009F\u009C\u009B+z}\u007FVA\n\u0005\u0010p~#\"ZO@HA«ì¬¥Ç\u0087ÚÇÝ\u00AD¹··\u00AD\u008BÐÓ\u0096b~cqg\u000E\u001C\u001A\tq\u007FdarU@CV°¦½¥«\u0090\u009D\u009E\u0094òéøàëÛØÝÕ4);\"-\u001B\u001E\u0018\u001F\u0001z*t2\u0006TW;\u001Füéá«\u0086\u0096\u0093ÆÜ°£ò½ÝÀ£ÄÎ*=*(\u000C\u0015\u001F\u001B\tt|\u001DihH_CN®»¥¹ª\u0094\u009Bÿ\u0088òæöàåÈÚÆ×2:71=W_KU%zi35\u000F\u0006K\u0016\u0010èè¯èÖÛßÜÛÿ»»³\u0095\u008DÔ\u0085\u0089wcx\u007F\u000C_FRI,q`wYS\u001E\rG¤¥¯¤°Á\u0093\u0088\u0094¥÷ìø\u00AD\u0093\u008BÍØ+2\u001A7>GMPQ&: #3\0F\0\u001Cðâïá¦\u0083ÄÞ\u0095Í£½±º\u0096ÒÐýÞ&ouxINBXK+(~*\u000E\u001B\u0006\u0002\u0014ëå¨¹ÌÂÈÁ\u009C·¥¡ãÕÆÍ\u0084\u009Agnxvx\u000BY[Kxia'&^fSZñéëòôÊÌ\u009FÛ¯³ºº±ÙÊÀ\u0088x<\u00045<SKU\\V(*y7\u0007\u000F\u0004MO«¹áÿÌ\u0093¥\u0096\u009D©ª\u00A0¾\u0089\u0089Ã\u0099\u0099b\u007F(4\u0011\t\u001BGY.q[x\u007F\u0005\u0018\u0006\u0008íûª·úÀÊÒÏ\u00AD¼ôÜ\u00A0î", ""), scope,
                Unscramble("Zòøîø³ÐÄÖÖà¼Äõü\u0081\u008B\u0092\u0093gua`rG\u0007XU^!(n.\u0010\u0005XU\u001Aäøò\u00A0ÈÅÎÑØë¸¤¾Ë\u009F\u0083\u0099Çq\u007Ft!\u000C\u001B]C[c=8<+\u000EPSJ²¹µ°¾ÍÉÚÝ©¼òñìÔÛ×Þ!~fsjfDJ\u0004gwne|WZQLO¡\u00ADâþÐÚÙØÐøëâôÐÏÏ\u008E\u0090ib`'\u0006@[BM~d}.\u0017\u0010@\u0002O\u00ADåãÿ°\u0094\u009D\u0084\u008Bíº¦°ùÅ\u0094\u009E\u0096lz*orLBX\u0007f ;\"-^D]\u000E÷ð\u00A0â¯\u008DÅÃß\u0090÷ôíâÍ\u0091\u009C\u009E\u0090m*4cOE\nDN$/6gF\u0018\u001D\u0013\u000Eáùäü\u0087\u0087ÖØÐ\u00AD¹ë«º\u0094\u0084\u0092Æ$belo\u001C\u0002\u001BL5>~$;\u0017\u0005\u0015Tâçâ¹º\u0084ØÆÀ¬¢óòº\u008A\u0086\u009DÕrrbp&F\\TVP\")o8\u000E\0\0Z\u000Cðàö\u00A0ÄÞÊØÒ\u00A0¯éª\u0094\u0095\u0081\u009E\u0099)g{wEDOE\u00061%$6;]\u001E\0\tíâõºòÌÂÖÐ®¡¡ì¯\u008B\u009E\u009C\u009D:{{drON\u001FT)3+'0\n\u0007\u0018\u000CE·£¡\u00A0\u0085\u0097\u008CÐ\u009E±¾²´\u0092\u008E\u0080\u0084\u00908+~{UZFN\u0015tee`R^WAP³¦¡´¯\u0088\u009A\u008D\u0089ûðäûëËÛÊÌ51<#0\u0013\u0014\u0002\u0002vahha\u0014\n\u0006\u0011\u00A0ã³²Ñ\u0090\u009B\u009F\u0081\u008F÷áíõ×ÛÄ´Í7#-+\u0013\u0005\u0007\u0019\u000Cu{siQF_DQ±¥¡«\u0097\u0087\u009C\u0082\u0092ôúåôêÈÞÆÌO2?).\u001E\u0001\u0001\u0015q{g\u0014kKTCK\u00AD½¡¥¯\u0093\u008B\u0081\u0097ùõÿùëÍØÁÏ 4 ,.\u0012\u0006\u0008\u0016\nty\u0018hLPBFR·µ½«\u0090ë\u009C\u0098\u0084öúþêÑÉÚÇÊ$><!\u0010\u0016\u0002\u0006\u000Fmyao\u007F^CEJº¥£¤°\u0096\u009C\u0084öóÿááíÐÇÁÊ/;?!^\u0017\u001B\u001C\trk}frPZFXL·£\u00AD«\u0093\u0085\u0083\u0086\u0090ñþåúÒÙÁÏÍ4 !#\u000F\u0019\u001Ez\u000EuekiQKW[I±¾Ë¿¿ÕÙÍ×§ô÷±·\u0089\u0080É\u0094mgu,mQ^\\Q$r-:<\u0007\0I\nôõáþù\u008EÝØÜË®÷æõ×Û\u0080\u008FÅ!\"*'\rN\u000E\u000B\u00116:4dCAT|]¤éóúËÀÜÚÉ\u00AD®üªº\u0096\u0088\u0095\u008F9*\u007Fw2THD^#=kwTEL\u0011\u001BâãèäòÑÅÖ\u0094°¨½¼¨\u008A\u0085\u009FÂ kksh\u0003^^H\u0004Lmt+\u0003\r\u0014\u001E\u0010â¡çõÑ\u0092\u008F\u0087Í¼ðØùÀ\u0097\u008F\u0091\u0098meu4BHZAS.pqi/\u001EV~[¢ùñóúÌÂÔ\u0097\u00AD\u00AD©¢çÕÅÇ\u008Bde4\u001C=\u0004FSK'. x0\u0006\u000C\u0005BR·£¡éÇÄ\u008B½\u009Eå¯¦¨\u0092\u0087\u009DÌÝaiu{TD[\r79A|=\u0001\u0015\u0005U", "\u009BD1i^"), scope,
                Unscramble("è¼¦¼\u008AÅ\u0096\u0096om/m\u0017\u0004\u000BPX#,)'3\u0016\u0004\u0015U\u0016ëìóþ\u0098ÜÂÛ\u0096ç¨²®\u0080Ò\u0086\u009B\u009Cbi<iWO\u0004NP(p'-\u0006_BI\u000Fõí±ïöÂÙÜ\u0086åøàçûÂÌ\u009B\u009Fknxc#\u0002\u001D\u0003\ndoo 4\u0001\u001C0\u0016øº©¥¼\u0093\u008A\u0085\u0088\u009Fòýóû\u0094\u008C\u0082\u0084\u0097ic)<\u0013\u0007\u0001\u0010\u001E=!?4\u0012UH\u001E\tðû¨¶\u008FÐÙÂ\u0092´ùÿ·\u00AD\u0081ÂÆË3:>kiA\n\u0014C/%>$d\u001D\0\u001A\u0014êµ¨þéÐÛ\u0088\u0096ï°¹¢ò\u0094Ùß\u0097r`!$%\u001A\u0013\u001E@S/#?|B\u0011\u001D\u001BDöüòùÄ\u0095\u0088ÆÏ¡¸·«\u0096\u0082ÉÕ\u0084ig|j\u001ATKGU%wv0+\u0012\u001DNT\u00ADþçà°ÖÉÁÓ§æ¬¹°ËÌÒ\u008Auqcs \u0003M[U,j< 0\u0006P\u0014\u000E\u001Aèâðÿ\u0099ÊÜÞÎè¾¦¶\u0084Ò\u008A\u0080\u0098kcw~\u001A[[DR/.\u007F5\t\t\u000B\u0016\u001Dó°ã÷êÈÉ\u008FÈ¶»¿¼»È\u0080\u009A\u0094gc\u007F~p\u001F^\\O/,t%)\u0016\u0004\u0019\u001C\u00ADêçáùÑÆØÕÖ²÷åõ×Ò×ÉÂa-`iCGCQQ7!n}\u000C\t\u001B\u0004\u0014ü£¢·\u0097\u009E\u009C\u008C\u0085÷æáôïÊÝÚÌ:8(!+\n\u0018\u001A\u000C{\u007FgorQBEB°°¸¿º\u009A\u0097ÂØ´¯î±áÄ§ÂÉ.>>$0\u001A\u0004\u0004\n\u000B\u0005~eu[YA[I«¾£\u00AD\u0081\u009B\u009F\u0098\u008Döçç÷ÓÕÙÕÎ3%%)\u0014\u000B\u001B\u001B\u000Fq}\u001D`qW\\LW·§£¥©æ\u0099\u009D\u0082ñùããó×ÙÅÙ2&6$,\u0008\u001C\u001C\u000BppnfrZX@TF¨¸¦¯î\u009A\u009E\u008E\u008CôàáãÏÙÞµÎ+5!+\r\u001B\u001E\u0018\tv}rlN_^DP°¹¿«¯\u0091\u008D\u008C\u0095óøèûíÖÂÀÊ5E\" 0\u0012\u001C\u0007\u0016r{aemS(AI®·¼¹¯\u0090\u0084\u0082\u0088\u0088æþåõÛÙÁÛÍ7# )\u0014\t\u0003\u0006\u0010||bvSQAGLÈ¸£·\u0099\u0097\u009F\u0099\u0085íÿãì\u0085ÁÍ\u0087\u008Fzft%8@DXWx'?9;^\u001F\u0007\u0008îãê¬êÌÂÆÜû´º§³\u0088\u008FÜ\u008Ficz}&\u0011\u0004\u0004\nO>vst\\U_\u0010@¹ë³îÓÉÁÅÛ«¹¿äÇ\u008A\u008F\u0081\u008Ems:(\u000E\u0015\u001D\u0003\u0008ufatoJ\\ZI±¿¤¡²\u0088\u009E\u009D\u008Côÿ÷äñÉßÜÌ697\"4\u0003\u0015\u000E^`.*h{/\u000B\u0008\u001D\r·ªª§ÒÈÄß\u009E¡ñô\u0097ÐÚÁÀÅ4 !+\u000F\u001D\u0018\0qu||kWRBGI\u00AD¾\u00A0¯Ó\u0094\u009E\u009A\u0082ôñüæêËßÁÂ%)ccgII\u000E\u001D'!#:g\n\u0004\u001C\u001C»ôúçóÈÏ\u008BÏ×¯¹±à\u0091\u009D\u0082\u0098\u0095c crF]X\r\u000Ckug*\u0019SHYC¸¤õ§\u009C\u0088É\u008B\u0080ì¹§¿áÄÄÏñ#*sy|MJFT7'4z,\0\u001C\u0016\u001Bõ²¯øò\u0089Ù×É¥¦ºîüéÊÑ\u009AadernL__\\\u00126\"'2\u0016\0\u001F\u0019D¥àöüÕ\u0088ÛÙÍÿÁòù\u0090\u0086\u008A\u0091\u0095jl?mOW\u0014\u0015\r32jR\u007FF\u001D\u0015\u001Fæàþð³ÇÃÇÎ®¥õöì\u0094\u0093Éó!(\u007Fwy@B\\^m++3(Y[_M\rãà¯\u0091\u0082\u0089ÝÖÌ¢¥½÷\u008D\u008D\u0089\u0082Ç(==/SMB\r7dk1,\u0012\u0014\u0001\u0007F£îôþþÓÁÀ\u0080È´Úùº\u0084\u009E\u0098Ú", "\u0015·µF\"3y\u0089½ª"), scope,
                Unscramble("$xbxN\tZZX,j*R\u007FF\u000F\u0015\u0018éîâøëËÈ\u009EÓ¬©¨³ç\u0091\u0099\u009EÑ#lnb|\u001EB_X'\"a&*\u0004A\t\u0015\u0013½øàý\u009A\u0085\u008CÄÈ¢ì¤³\u0085\u009C\u0087ËÚ4<#?\u0006\u0008GST##&dGV^EY¤ªçñúÑïÛÃÿîà÷îÅØÃÚ6977h@^@S.&rqlJZUYøêâûï\u009E\u008DÙÌË¶÷ûô\u0095\u009E\u0087Ù\u00895#{iE\u0006\u0002\u0007\u000Euc ,\u0006OO\u000E\u0010èåá£ØËÇÛ×þí¹¬«\u0096×ÛÔt}f6h\u0015\u0003[I%fang\\C\u000B\u0016èæä±½ÜÆÞ\u0083³·¯¶¹ÞÍ\u0081\u008AetkgjF\r\u0011@R*#'a\u0011\u000C\u0002\u001E\u0018¸«ûîÕØ\u0095\u0099\u0092³¼¥÷\u0093\u0082\u009C\u009C\u009A*h}t\u000F\0\u000EFH:&4ex\0\u0004\u0018\u0017¯ûåûû\u009FÉÅß¯§«²æ\u0087\u0087\u009B\u0089,zzzx\u001END\\.(*1g\u0010\u001E\u0003\u0017\u0014ã\u00A0øòÌÌÓÖÎÿ¾¼¯\u008F\u008CÔ\u0085\u0089wcx\u007F\u000CDFXX.$;7Z\u0015\u0001\0\u0012ç±âìíÉÆÑ\u0096¯\u00A0¤²¬\u0089\u0085\u009E\u0093v3!9+\u001E\u000B\r\u0006&h;$<\n\u0018\u0014\u0016òê³²ñÂÞÃÑÇîýúìÛÛÉÎÊ*=8+\u000E\u0019\u001E\0\u0007wujnM]AAD²¼ªµ\u0094\u0089\u0098\u008D\u008DûýøÿáÚ\u009D\u0095\u008Fk*u%8k\u001E\u0005\u0015{ya{gKYANÂ»¾¸¤\u0094\u009A\u009E\u008EîõþâüÐÚßÈ2+;;/\u0011\u001D\u0011\n\u0008hzdoN\\^DL²À«´\u0090\u0099\u0097\u009A\u0088êøàî£ÒÀÍÌ5''7\u0013\u0015\u0019\u0015\u000FmscisQCFKµ©£¹§\u0097\u009D\u009F\u0083ïýýâ\u0091×ÅËË0$=/3\u0015\u001Aq\nn~|dpP[_LM°\u00AD¡µ\u009A\u0099\u0081\u009B\u008DöâàêÖÈ×ØÌ44?)\u0012\u0006\u001C\u0006\n\u0008yewWWZYO°¤¢¨¨å\u009E\u0084\u0095òûüäíËßÃÍ\":!9'\u0015\u001D\u001F\tpf{dkDXCW¹·¿¹®\u009A\u0084\u0080\u0089óõüúâÒØÜÎÐ3? A\u0005\tCCG))n}\u0007\u0001\u0003\u001AGêäüü\u009BÔÚÇÓ¨¯ë¯·\u008F\u0099\u0091Àp~cwtC\0CR&=8mlKYA\nù³¨¹£\u0098\u0084Õ\u0087üè½£»ÝÈØÃ\n'.w}@AVJP3#0v\u0010\u000C\0\u0012\u001Fñ¶³ôÎ\u0085ÝÓÍ¡ª¦âÀíÎÕ\u009Eehy~RH[[Xn:>+6\u0012\u0004\u001B\u0015¸©üòøÑ\u008CÇÕ±óÅöý\u0094\u008A\u0096\u009Dhfh;iK[\u0008\u0019q76nVCJ\u0001\u0019\u001Bâäúü\u008FËßÃÊª¡éúÐ\u0098\u0097Í÷%,c{ELFXZi'7?\u0014]_[Iñïü£\u0095\u0086\u008DÙÚ°®¹¹ó\u0089\u0089\u0095\u008E8$!9+WI^\u0001Kho5(\u0016\u0018\u001D\u000Bº§êðúÂßÝÌ\u0084Ì°Þ", ""), scope,
                Unscramble("\u001C0:06q\u0012\u000C\u0016[ù\u0083°·îÄÈ×Ó¯¯âº¸\u0082\u009FÈÙ3zj{&.V8", ""), scope,
                Unscramble("ÿ\u0087Í\u008Fñ#*e}gR\0P^!&\"6*\u000C\u0003\u001D@¡æàøø\u009F¡\u0092\u0099£¨¢º®ÙÊ", "ß3!«'èÍ"), linkColor,
                Unscramble(",\u0014X&", "åE\u0081jäi)\u0016j"), scope,
                Unscramble("ç¾õ§éÊÑ\u0095aui|r\u000EH]W\\-`'/\u0003\u001B\u0004M^", ""), variant,
                Unscramble("¼\u0084µ¼ÎËÃßÖ¨à¶·\u008D\u008A\u009BÚ\u009Bhi.;", "\u009C\u000B¥:|1p\u0084¼"), variant,
                Unscramble("\u0011;E5", "ââþe\u0098£\u009Cþ:O\r½Í"), scope,
                Unscramble("", "E>h\u0080§¿Í)"), scope,
                Unscramble("", "\u001EÞìD¸*$\u0094g"), scope,
                Unscramble("", ""), text20Second,
                Unscramble("", "æ;\u000FD)¬Çïjë\u0016gÄ"), scope,
                Unscramble("Î\u009A\u0090$p\u00189\0WOQX*$6u3\u0003\u000B\0A¢»âòó\u009E¦\u0093\u009A\u00AD¡¼¢ð\u0097\u009F\u008B\u0095d2/rxGB_X,|D(V", ""), scope,
                Unscramble("u)\u000FJ\nr_¦áýèÖ\u0084ÃÃÇ©©éú\u0085\u0081\u009C\u0095Æ\u000F,3j@LK_S#f><\u0006\u0013TUNñïü£\u0095Û§", ""), scope,
                Unscramble("", ""), scope,
                Unscramble("V&ðòâü\u009D\u0080ÍÝÙ\u00A0¡³·§Á°Ô\u0080\t*1zpTIQIo;137\u0010\u001FIZ±¦½£ïÁÆ\u0089³àç¹¼¸\u0097\u0082ËØ0)6gyN\u0011;\u0018\u001F.(=<\n\u001DJWN«´áÿÌ\u0093¥\u0096\u009D©ª\u00A0¾\u0089\u0089Ã\u0097\u0093p\u007F}t\u001A\u0007\u001E\u001B\u000E1/<cU\u001Bg~", "°&p/\u0098³ù"), scope,
                Unscramble("", "\u0012Û\u009C\u00A0!}îþs"), $"{headingScales[1]}",
                Unscramble("", ""), scope,
                Unscramble("", "\u009Dá-~L_\u0016"), $"{headingScales[2]}",
                Unscramble("", "0»nÎÇ]"), scope,
                Unscramble("", "»ºSØGü®$M"), $"{headingScales[3]}",
                Unscramble("\u0083\u009Dm<\u00045<NKC_V(`67\r\n\u001BZ\rñíáî\u009B\u0088\u009EÄØ©ðØùÀ\u008A\u008F\u0087\u009Bme?{LHM^\u0011&$5b\u007FW\u001F\u0011\u0016¹\u0083°·øÊÂÇ\u0097¶\u00AD¦±µ\u0090ÑÒÎ184\u001C=\u0004M]W4j=!%\u000F\u000FKX\u0011éÿùúÎ\u0092ºÊ´", "V\u0003ÖÁÜÈ¤\u008C02<\u001B²"), scope,
                Unscramble("Î\u009DÈ$p\u00189\0AA[Hn98\":\\M", ""), $"{headingScales[4]}",
                Unscramble("Í£\u00A0ïÑÂÉ\u009D\u0096\u008Cadz6@E_TUh?';\u0013\u001CUVLöîÿ¢ª\u0087\u008EØÝ±\u00AD¸¶ò\u0084\u0081\u009B\u0098h'tv{\u001C\r\u0005I'$k]~E\n\u001C\u0014õ¥øóôÃÃÆ\u0083àðþåçéÊÑ\u009Eoiz8oWS]]\u0005f#;)\u000F\u0008\u001CLtø\u0086", "©ñaÂ\u009DÎQ¸\u008B£"), scope,
                Unscramble("R\u0011µ§õ\u009F¼\u0083ÌÞÖËë¾½¡\u0087ÓÐ", "Xá¶\u0081ëY"), $"{headingScales[5]}",
                Unscramble("", "=\u008A¢\u0018±A1B"), scope,
                Unscramble("î½êÃ\u0091ûØ aa{h\u000EYXBZ|m", "\u0003\\\u007Fïµ"), $"{headingScales[6]}",
                Unscramble("üðñ\u0098\u00A0\u0091\u0098Ò§¿³²\u008CÄ\u0092\u009B\u0091ef9hVHBC\u0004e}!?\u000CSeV]éêàþÉÉ\u0083×Ð¬©ºõº\u0088\u0089ÎÛ2xtu$,\r\u0014]-'$z)\0\u0005\u0014\u0012õ²¯¡\u00AD\u0094\u0090¸\u0099à¡¡»¨Î\u0099\u0085\u0081lb45rLX\\YS}G)Qh", ""), scope,
                Unscramble("ô³\u0090É\u008BýÞ&`uiE@^\u001AJ*<izQFZ\u0004\u0018é°\u0098¹\u0080ÊÏÇÛª¤üº°\u0092\u0099\u009B\u00969*!6*THY\0H4Z]", "ÞHý¯,"), scope,
                Unscramble("ô¯\u008AÉ\u008BýÞ&n{wM[\n\u0017", "\u0013\u00A0~¢þ"), background,
                Unscramble("nVCJ\u0013\u0019\u001Cíêæô×ÇÔ\u009AÝª\u00A0¼¨ÛÈ", "r1ÖÚ¦]Qø\u0098$Tj"), text30,
                Unscramble("³\u0085¶½ÉÂÜ\u0094·®ª¡´ÙÊÃ\u008Aej5\u001Fa)", ""), scope,
                Unscramble("Á\u009C\u008BÚÝ", ""), scope,
                Unscramble("«æë\u0080Ü¤\u0095\u009C¡¥£¼º\u0094×ÔÊsr1kpJDP\u001B", "\u0008ä\r\u0091J"), text40,
                Unscramble("®\u0096\u0083\u008AÓ×Í¢¨¦ö\u0081\u0086\u009C\u009B\u009Fv~q!\u0002J_[R$< ?ZbOV\u0010íå¿îÉÃÚÝ\u0086ãø£½²Ýç\u0089ñ", ""), scope,
                Unscramble("¥øû¶\u0081", "ã\nÎÈOR}ï"), scope,
                Unscramble("ò\u00AD\u0084ËÎ", "fUGÏ\u009E/"), scope,
                Unscramble("\u009C·¸ñ£ÕÆÍ\u0084\u009Agnxvx\u000BAQ]6spgpP\u001E\u0016\u0017º\u0082¯¶íÅÏÖÐ®\u00A0ã§µ\u0084\u0082\u0085Â 7  nFG\n2\u001Ff =5O\u001E\u0019\u0013\ní¶³¨ÓÍÂ\u008D·¹ÁØ", "\u0017\u0081é:2ø²ú«{"), scope,
                Unscramble("", ""), text20,
                Unscramble("\u0082Êçî·½\u0080\u0081\u0096\u008Aor`q1@E]WM|m", "Â£&-\u009A¿ÊÁ"), text10,
                Unscramble("Æ\u000F,3|NF[\u001B[%&;5\u0019]N", "\u009Eu?ªp\u0013Nªï=±ãby"), monospaceFamily,
                Unscramble("#\u0015\u0006\rRT,=}$7\u001F\tIZ±¦·äøÉ\u0090¸\u0099à°¦¼¨\u0086Ç\u0082\u0088adk/<SXT\u0015H4,$`h\u0014z}", "é\u0090(u`©¤D\u00A0x¥±"), scope,
                Unscramble(".quU\u0004RW[#`67\r\n\u001BW\u0005\u008F¬³ùÔÚÜÙÏþë¶¼\u0086\u0086\u009B\u0099\u0088?\u000129FH@A\u0011%+<13\u001FWT", "êéy¿'W«²{Ô\u0002Á"), literal,
                Unscramble("", "*ÜÏ~\u0003§"), scope,
                Unscramble("\u009D\u00A0¢¤÷\u0083\u0088\u008A\u0090Ñfg}zK\u0007^\u0015GIjq;*\u0014\u001E\u001B\t¸©äòæÑ\u0097¹\u009Aá¬¦¥\u00AD\u0088\u008A\u008BÃ!aaztJN\t3=M", "xfëòc\u0084\u009DÔ©\u0087Ø¯\u001B÷"), scope,
                Unscramble("ÑÖchjp1AF^[T|wy,\u0007\u000B\u001B\u001E\n¨ÿðèÎÄÃÔÜ¶ë©ÓÀÇ\u0086\u0090\u0095ccf#\0\u0016\u001AEDx@,R", "#L'[g«\u000Bú\u001Eo~ª\u008D\"0"), scope,
                Unscramble("", ""), scope,
                Unscramble("?\u0008N[_'d2;1\u0006\u0007I@¬ÿêôöÍß\u009FÊ£µ¡¹°\u0081\u008B\u0083Õto{x~\u0003Q;\u0018\u001F$\",v\u0011\u0001\u0011\u0013\u0011ò¶³óÏÛÊÂ\u009DôëâùÑÓ\u009E\u008DÜ5?ba\0", ""), text05,
                Unscramble("", "tíZhÂ*\u00918Õ2Ñ\u008B"), scope,
                Unscramble("\u0097\u0090¦£·¿Ì\u008A\u0083\u0099\u009En6)7VMM]T0f!:\u0012\u0008\u0002\u0019\u001Eâø¼ì÷ÓÀÖ\u0081ª¦¦²¬Å\u0097ùÚ\"k\u007Fo3VDR^.?uv4\n\u0018\u0017\r\u00A0·®¥¼\u0092\u009EÁÀ\u009F÷ù¤£Â", ""), text15,
                Unscramble("_a\u000Fs", "MRB\u0082\u001DÞ\u000C@"), scope,
                Unscramble("", "ÎcÀ\u0087h\u000B]«ý\u0006¼Ø"), scope,
                Unscramble(">U^V\u001A\"'+3}\u001FaRYäîýåðÂÓ\u008B\u0098Ýª¢·°Ùã\u008Dýô", "5\\û\u0090ë\u0015ü(UN~ø(@"), scope,
                Unscramble("a3Ev}\u0006\n\u0011\u0012çõáàòÇ\u0087Ò×Ó©¿îû", "öv\u001B¸h1\u0015"), background,
                Unscramble("", ""), textColor,
                Unscramble("3\u0005k\u0017", "")
            };
            string css = string.Concat(parts);

            // The extra block comes after the main parts and before all the per-kind rules.
            if (extraSelector != null)
                css = css + Unscramble("R", "Î1M\u000BÃ\u0001") + extraSelector + Unscramble("Ã\u0091ûØ eovwDX^MQ\"`74\u000E\u0006\u0002M^", "\u001ACå\u00A0\u0019õj9¡½") + background + Unscramble("\0H4", "");

            // Adds the default family rule for the whole scope before the per-kind font rules.
            if (defaultFamily != null)
                css = css + Unscramble("*", "¿`¤[l\u008B²ï") + scope + Unscramble("Yû\u008D®µúÌÄÅ\u0095Ù§\u00A0½·\u009BÓÐÐ", "") + defaultFamily + Unscramble("cpX$j", "\u0094]\u000FCVbÉ");

            // Kinds with an empty selector get no font rule. This loop uses the family with its
            // spaces intact, unlike the URL entries.
            foreach (var kind in FontFamiliesDict.Keys)
            {
                string family = GetFontFamily(kind);
                string selector = StyleSelectors.GetSelector(kind);
                if (selector != "")
                    css = css + Unscramble("Ç", "tî\u0019Q") + scope + Unscramble("å", "\u0006+ÎÅq") + selector + Unscramble("Ñ\u0083\n'.ssM^\u001C^^+$8\"XIW", "") + family + Unscramble("ÿäì\u0090þ", "Çwv#Ý\u00A09\u000EX3Ø\u0013");
            }

            // A kind stored as false still gets a rule, with an empty value.
            foreach (var kind in FontItalicDict.Keys)
            {
                string selector = StyleSelectors.GetSelector(kind);
                string style = GetFontItalic(kind) ? Unscramble("n`xi\tXF@,\"tu5\u0017\u000B\u001D\u0011\u001C½", "$ÇÃX]j\r¦C") : "";
                css = css + Unscramble("\u008A", "¢ë÷ù÷h8") + scope + Unscramble("_", "") + selector + Unscramble("²âª\u0087\u008E", "»ÃºX©|¯t") + style + Unscramble("\u0094Ø¦", "");
            }

            // Writes the stored weight for each kind present. Kinds without an entry get no rule,
            // even though GetFontWeight gives headings bold.
            foreach (var kind in FontWeightDict.Keys)
            {
                string selector = StyleSelectors.GetSelector(kind);
                int weight = GetFontWeight(kind);
                css = css + Unscramble("µ", "Å\u008A¨Æ\u00A0)Å\u001E") + scope + Unscramble("\u008D", "") + selector + Unscramble("¢ò\u009A·¾ÃÃÝÎì¿ª¿º\u008C\u009FÈÙ", "\u0096Má¼¡\u009E") + $"{weight}" + Unscramble("\u0097¹ÇË", "");
            }

            // Left maps to an empty value, Right to one fragment, and any other Justification to a
            // second fragment.
            foreach (var kind in JustificationDict.Keys)
            {
                string selector = StyleSelectors.GetSelector(kind);
                string align = GetJustification(kind) == Justification.Left ? "" : GetJustification(kind) == Justification.Right ? Unscramble("}uoj\u0008M_S&&uv/\r\u000C\u001A\r»", "ÔKus") : Unscramble("", "\u0097l¤>-§\u00AD");
                css = css + Unscramble("M", "") + scope + Unscramble("7", "") + selector + Unscramble("Å\u0097ùÚ\"", "\u000CéV\u0099µt1d¦") + align + Unscramble("¸ÄÊ", "ð(Z?É´wS£2sV\u000B");
            }

            // Substring(3, 6) drops the '#' and the alpha from "#AARRGGBB", leaving RRGGBB.
            // Example: "#ff336699" gives "336699".
            foreach (var kind in FontColorDict.Keys)
            {
                string selector = StyleSelectors.GetSelector(kind);
                string color = FontColorDict[kind].Substring(3, 6);
                css = css + Unscramble("F", "ð8\u0004\u001FÔí") + scope + Unscramble("\t", "i¢ÐL\u0013q\t$v8\u0082\u0013ãö") + selector + Unscramble("\u008BÉ³àç\u00ADº°\u008C\u0098ËØ#", "ùÌ\u0085_x1Æ") + color + Unscramble("&.V8", "\u009A¥\u0096FGÞ¶O¨¨¡¾");
            }

            // A stored spacing of exactly 0 writes nothing, the same as no entry.
            foreach (var kind in FontLetterSpacingDict.Keys)
            {
                string selector = StyleSelectors.GetSelector(kind);
                float spacing = FontLetterSpacingDict[kind];
                if (spacing != 0f)
                    css = css + Unscramble("à", "ùõ\u0016äY") + scope + Unscramble("ù", "2p§\u008Fô½\u0018M") + selector + Unscramble("B\u0012zW^ééçîÄÚ\u0082ÅÍ¥¨»·\u0087ÝÎ", "") + $"{spacing}" + Unscramble("01X`\u000Cr", "\u000BZ¶9L\u0090<«÷Ó\r\u008B");
            }

            // Only true values produce a rule; a false value read from JSON is skipped.
            foreach (var kind in FontIsAllCapsDict.Keys)
            {
                string selector = StyleSelectors.GetSelector(kind);
                if (FontIsAllCapsDict[kind])
                    css = css + Unscramble("þ", "") + scope + Unscramble("k", "") + selector + Unscramble("$p\u00189\0SKMHn>#91\u0015\u000B\u001B\tï³°âîÕÉÁÙ\u00A0»ªí×\u0099á", "4z®¦\u0093");
            }

            // None, or any value not listed, leaves both flags false, so no rule is written.
            foreach (var kind in HeadingLinesTypeDict.Keys)
            {
                string selector = StyleSelectors.GetSelector(kind);
                bool bottom = false;
                bool top = false;
                switch (HeadingLinesTypeDict[kind])
                {
                    case HeadingLines.Bottom:
                        bottom = true;
                        break;
                    case HeadingLines.Top:
                        top = true;
                        break;
                    case HeadingLines.Both:
                        top = true;
                        bottom = true;
                        break;
                }
                // Needs both a selector and at least one border. The border fragments use the base
                // text color, not the heading's own font color.
                if (selector != "" && (bottom || top))
                {
                    string topBorder = "";
                    string bottomBorder = "";
                    if (top)
                        topBorder = Unscramble("Û¯µª°®Î\u009E\u009E\u0088:'?ed\u0003Y^TV\"m", "IíY)") + textColor + Unscramble("Á", "ZR;\u0013A");
                    if (bottom)
                        bottomBorder = Unscramble("£§½²¸\u0096Æ\u0090\u0096u|`{'\u0004\u001ABA`4!95\u0007J", "") + textColor + Unscramble("¢", "ü²ß\nú\u0084.¦É¼ *");
                    css = css + Unscramble("/", "FtÅ¤,åXÜ\u0087") + scope + Unscramble("Ó", "&M»Ä\u0015È") + selector + Unscramble("", "_ÆrõÈ") + topBorder + Unscramble("êÇÎ", "ì\u001Aml_¡ñþ8¨Ã\u008A") + bottomBorder + Unscramble("J:D", "Ûá\u009EãõÐ+¸å");
                }
            }

            return css;
        }

        /// <summary>
        /// Preset heading factors. The field initializer picks index 2, and BuildCss multiplies the
        /// chosen factor into the H1 to H3 scales.
        /// </summary>
        public static readonly float[] HeadingScaleFactors = {
            0.2f,
            0.35f,
            0.5f
        };

        /// <summary>
        /// One ThemeColors shared by all instances and read by ResetColors. Changing it changes the
        /// colors of instances created or reset later.
        /// </summary>
        private static ThemeColors DefaultColors = new ThemeColors();
        /// <summary>
        /// Computed once when the type is initialized. It is public and not readonly, so a new
        /// value assigned at run time applies to every later BuildCss call.
        /// </summary>
        public static string FontsUrlPrefix = Unscramble("beloU\u0017\u001B\u0014$&>#-K\u000B\u001C\u0015æäê÷íÍØ\u009CÚ¯ªá¶¯\u0090Õ\u0097\u0099mnbl!", "\u0094¸Plç\u0082FÀ¿");
    }
}
