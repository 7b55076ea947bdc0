// join: the colour of its twins (the scrambled image managers and drawing commands name it here), WelreLio.Drawing.ArgbColor
using Color = WelreLio.Drawing.ArgbColor;

namespace WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_
{
    /// <summary>
    /// Only Parse and CreateDefault change these style settings, because every property setter is
    /// private.
    /// </summary>
    public class TextStyle
    {
        #region Methods



        /// <summary>
        /// Fills a decoded format string with the two colours as RGB integers, the font family and
        /// the size. Parse calls it again to tell whether a style matches what this method would
        /// produce.
        /// </summary>
        public static string BuildStyle(Color backgroundColor, Color textColor, string fontFamily, int fontSize)
        {
            // Masking with 0xFFFFFF drops the alpha byte, so an ARGB value of 0xFF336699 is passed
            // as 0x336699.
            var result = System.String.Format(DecodeString("", "") + DecodeString("", "dË\u009BGj\u0086\u0017æÕT*æ¾Õ") + DecodeString("\u008B¨¯¶½ÇÄÞÖ²ýîö§ÒÐ©Î}<", "¤M»Ó\u001Ea$é¢Ä\u0088\u009Cï¢") + DecodeString("ÌíôûÂ\u008F\u009F\u0099\u008A+kuvKEI\r\u001Eg7a'CS", "") + DecodeString("", "ËÌ;cvÈ\u008C\u0093") + DecodeString("hI\r\n", "S_ÓÛ+w"),
                backgroundColor.ToArgb() & 0xFFFFFF, textColor.ToArgb() & 0xFFFFFF, fontFamily, fontSize);

            return result;
        }

        /// <summary>
        /// Sums the first four characters of key into a base. It then XORs each character of value
        /// with (base + 7 × index) modulo 255; % binds tighter than ^, so the modulo applies first.
        /// With a base of 100, the character at index 2 is XORed with 114.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            var vc = (char)(key[0] + key[1] + key[2] + key[3]);
            var c = value.ToCharArray();
            for (var i = 0; i < c.Length; i++)
                c[i] = (char)(c[i] ^ (vc + (i * 7)) % 255);

            return new string(c);
        }

        /// <summary>
        /// Starts from the defaults and overwrites only the settings the regex finds. Setting names
        /// the switch doesn't list are ignored.
        /// </summary>
        public static TextStyle Parse(string style)
        {
            var result = CreateDefault();

            var matches = System.Text.RegularExpressions.Regex.Matches(style, DecodeString("\u0093\u00ADâ¸\u0098ØÑZV5Jny\0\u001Be3mt\t/IB*&DÛ¦½ÇÑ\u0083\u008B", ""), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            foreach (System.Text.RegularExpressions.Match m in matches)
            {
                // Group 1 is taken as the setting name and group 2 as its value, both trimmed. The
                // switch compares names exactly, so only these lowercase spellings are handled.
                var styleName = m.Groups[1].Value.Trim();
                var styleValue = m.Groups[2].Value.Trim();

                switch (styleName)
                {
                    case "background-color":
                        // The first character is dropped and the rest is read as hexadecimal, so a
                        // seven-character value ending in 336699 gives 0x336699. Non-hex text
                        // makes int.Parse throw.
                        styleValue = styleValue.Substring(1);
                        result.BackgroundColor = Color.FromArgb(int.Parse(styleValue, System.Globalization.NumberStyles.HexNumber));
                        break;
                    case "color":
                        styleValue = styleValue.Substring(1);
                        result.TextColor = Color.FromArgb(int.Parse(styleValue, System.Globalization.NumberStyles.HexNumber));
                        break;
                    case "font-family":
                        // Removes every occurrence of a decoded substring from the family name.
                        var ff = styleValue.Replace(DecodeString("f", "öiE\u009EÑÏMKç\u00ADß>%\u001A"), "");
                        result.FontFamily = ff;
                        break;
                    case "font-size":
                        // The last two characters are cut off, so 14 followed by a two-letter unit
                        // gives 14. A value shorter than two characters makes Remove throw.
                        string size = styleValue.Remove(styleValue.Length - 2);
                        result.FontSize = int.Parse(size);
                        break;
                }
            }

            // Check if we load defaults
            var defaultStyle = BuildStyle(result.BackgroundColor, result.TextColor, result.FontFamily, result.FontSize);

            // The input is compared with the string BuildStyle makes from the parsed values. Any
            // difference, including spacing or the order of settings, marks the style as custom.
            if (style != defaultStyle)
                    result.HasCustomStyle = true;

            return result;
        }

        /// <summary>
        /// Returns a new instance on each call, so changing one style never alters the shared
        /// defaults.
        /// </summary>
        public static TextStyle CreateDefault()
        {
            var style = new TextStyle();
            style.BackgroundColor = DefaultBackgroundColor;
            style.TextColor = DefaultTextColor;
            style.FontFamily = DefaultFontFamily;
            style.FontSize = DefaultFontSize;
            return style;
        }
        #endregion Methods
        #region Static Fields\Properties
        /// <summary>
        /// These static readonly values are set once, before the class is first used; the font
        /// names among them come from DecodeString at that point.
        /// </summary>
        public static readonly Color DefaultBackgroundColor = Color.White;
        public static readonly Color DefaultTextColor = Color.Empty;
        public static readonly string DefaultFontFamily = DecodeString("", "Øv\u0010oäÊ");
        /// <summary>
        /// Holds three decoded font names.
        /// </summary>
        public static readonly string[] StandardFonts = {DecodeString("{JDT\"", ""),
        DecodeString("ÅüÊØ\u009FÊ¥µ§³", "÷+:9j3\u000FØÕø\u0001"),
        DecodeString("éÄÜÖ³·¯¶¹", "")};
        #endregion Util Functions
        #region Instance Fields
        public Color BackgroundColor { get; private set; }
        public Color TextColor { get; private set; }
        public string FontFamily { get; private set; }
        public int FontSize { get; private set; }
        /// <summary>
        /// As a const, this value is compiled into calling code, unlike the static readonly
        /// defaults above.
        /// </summary>
        public const int DefaultFontSize = 12;

        /// <summary>
        /// A flag to determine whether any custom styles have been set
        /// </summary>
        public bool HasCustomStyle{ get; private set; }
        #endregion Instance Fields
    }
}
