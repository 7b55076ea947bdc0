/*
 * Parses an inline CSS style string into background color, text color, font family and font size,
 * starting from defaults, and can render those four values back into a style string. FromStyles
 * re-renders what it parsed and compares the result with the input to set Changed, so the flag
 * means the input differs from the form Stylize produces.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Html
{
    public class HtmlStyle
    {
        public WelreLio.Graphics.ArgbColor BackgroundColor { get; private set; }
        public WelreLio.Graphics.ArgbColor TextColor { get; private set; }
        public string FontFamily { get; private set; }
        public int FontSize { get; private set; }
        /// <summary>
        /// The key is the sum of the first four seed characters, and each character is XORed with
        /// (key + 7 × its index) modulo 255. For example, index 0 uses key % 255 and index 2 uses
        /// (key + 14) % 255, so applying it twice with the same seed restores the input.
        /// </summary>
        private static string Dstg(string eubaioxssv, string cccg)
        {
            char key = (char)(cccg[0] + cccg[1] + cccg[2] + cccg[3]);
            char[] chars = eubaioxssv.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + (i * 7)) % 255);
            }

            return new string(chars);
        }

        public bool Changed { get; private set; }
        public static readonly WelreLio.Graphics.ArgbColor DefaultBackgroundColor = WelreLio.Graphics.ArgbColor.White;
        public static readonly WelreLio.Graphics.ArgbColor DefaultTextColor = WelreLio.Graphics.ArgbColor.Black;
        public static readonly string DefaultFontFamily = Dstg("±\u0085\u0097ga", "ÿò");
        public const int DefaultFontSize = 12;

        public static readonly string[] SupportedFontFamilies = new[] {
            Dstg("Ú­çæ¸¿±±Í", "\u007F|9©\\"),
            Dstg("Òéáå°×ÎÀÐ¦", "©¢§"),
            Dstg("îÅß×Ì¶¬·¾", "o\u0099d6$¤õ\u0013Í¿8")
        };

        /// <summary>
        /// Each color is masked with &amp; 0xFFFFFF to drop the alpha byte before it is placed into
        /// the format template built from the pieces; for example, an ARGB value of 0xFF336699
        /// becomes 0x336699.
        /// </summary>
        public static string Stylize(WelreLio.Graphics.ArgbColor backgroundColor, WelreLio.Graphics.ArgbColor defaultTextColor, string fontFamily, int fontSize)
        {
            return string.Format(Dstg("FDV@`<5", "'?\u007F>÷~") + Dstg("}^¥¬³øÀËÄÑÏ«¾¼½Í\u0084\u0081\u0099\u0093v12:[\u0017\u0014m\n>q", "")
                + Dstg("\u00045<\u0003\nRWS)?n{A\u0012AM&³ñ¨", "\u007FÔÇñq;\u000CâÎT\u007FÕáz") + Dstg("\u008B¨¯¶½ÂÄÜÍí¡¯¸µ\u008F\u0093ËØ\"|<h>\u0018", "\u0006U\u001C\nY")
                + Dstg("", "m¨'êð\u008B\u000BÑP") + Dstg("·ä¶¯", "\u0085Â\u001BZ\u001D³5-<¦îÁ\u0092A")
                , new object[] { backgroundColor.ToArgb() & 0xFFFFFF, defaultTextColor.ToArgb() & 0xFFFFFF, fontFamily, fontSize }
                );
        }

        public static HtmlStyle FromStyles(string style)
        {
            HtmlStyle result = Default();

            // Group 1 of each match is a property name and group 2 is its value; names not listed
            // below are ignored, and a property repeated in the input keeps its last value.
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(style, Dstg("", "¨C{¦$q"), System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                string name = m.Groups[1].Value.Trim();
                string value = m.Groups[2].Value.Trim();

                switch (name)
                {
                    case "background-color":
                        // Substring(1) drops the first character, the leading '#', before hex
                        // parsing; a value that is not hex makes int.Parse throw.
                        value = value.Substring(1);
                        result.BackgroundColor = WelreLio.Graphics.ArgbColor.FromArgb(int.Parse(value, System.Globalization.NumberStyles.HexNumber));
                        break;
                    case "color":
                        value = value.Substring(1);
                        result.TextColor = WelreLio.Graphics.ArgbColor.FromArgb(int.Parse(value, System.Globalization.NumberStyles.HexNumber));
                        break;
                    case "font-family":
                        string fontFamily = value.Replace(Dstg("i", "\u0001=µWm«\u008B²å¢ý{"), "");
                        result.FontFamily = fontFamily;
                        break;
                    case "font-size":
                        // The last two characters, a unit such as "px", are cut off before
                        // parsing; for example, "14px" becomes 14.
                        value = value.Remove(value.Length - 2);
                        result.FontSize = int.Parse(value);
                        break;
                }
            }

            string ss = Stylize(result.BackgroundColor, result.TextColor, result.FontFamily, result.FontSize);
            if (!String.Equals(style, ss))
            {
                result.Changed = true;
            }

            return result;
        }

        public static HtmlStyle Default()
        {
            return new HtmlStyle
            {
                BackgroundColor = DefaultBackgroundColor,
                TextColor = DefaultTextColor,
                FontFamily = DefaultFontFamily,
                FontSize = DefaultFontSize
            };
        }
    }
}
