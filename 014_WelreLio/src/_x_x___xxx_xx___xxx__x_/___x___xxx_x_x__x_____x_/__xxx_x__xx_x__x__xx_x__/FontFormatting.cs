using System;
using System.Text.RegularExpressions;
using System.Globalization;
using WelreLio._x_xxx_xx_x___xx_xx_x_xx;
// join: the colour its twin TextStyle (____x___xxxxx_x_xx_xxxx) and the scrambled image managers use, WelreLio.Graphics.ArgbColor
using _xx_x_x__x_x__x__xxx___ = WelreLio.Graphics.ArgbColor;

namespace WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__
{

    /// <summary>
    /// Provides access to text annotation formatting options.
    /// </summary>
    public class FontFormatting
    {

        public const int DefaultFontSize = 12;

        /// <summary>
        /// Gets the background color.
        /// </summary>
        public _xx_x_x__x_x__x__xxx___ BackgroundColor { get; private set; }

        /// <summary>
        /// Gets the text color.
        /// </summary>
        public _xx_x_x__x_x__x__xxx___ ForegroundColor { get; private set; }

        /// <summary>
        /// Gets the font family.
        /// </summary>
        /// <value>The font family.</value>
        public string FontFamily { get; private set; }

        /// <summary>
        /// Gets the font size.
        /// </summary>
        /// <value>The font size.</value>
        public int FontSize { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the parsed string differs from the string built from these properties.
        /// </summary>
        /// <value><c>true</c> if the strings differ; otherwise, <c>false</c>.</value>
        public bool IsModified { get; private set; }
        public static string ToStyleString(_xx_x_x__x_x__x__xxx___ background, _xx_x_x__x_x__x__xxx___ foreground, string fontFamily, int fontSize)
        {
            return String.Format(Decode("êàòä\u0084ÐÉ", "") + Decode("", "") + Decode("\u000307>\u0005O\\V.:uv~\u001FZH!¶úµ", "") + Decode("", ";\u0082\u00ADË´§") + Decode("{X_¦\u00ADòôÌÝ\u009DÄ×¿©éú\u009AÛ\u0092\u0086\u0085>", "") + Decode("\u000C-if", "RÑ5¬îÄ\u0016sÃÞ]ð"), (background.ToArgb() & 0xffffff), (foreground.ToArgb() & 0xffffff), fontFamily, fontSize);
        }
        static string Decode(string text, string key)
        {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = text.ToCharArray();
            for (int t = 0; t < s.Length; t++)
            {
                s[t] = (char)(s[t] ^ (e + t * 7) % 255);
            }
            return new string(s);
        }

        /// <summary>
        /// Initializes this instance from an existing property string.
        /// </summary>
        /// <param name="value">The string.</param>
        /// <returns>A FontFormatting instance.</returns>
        public static FontFormatting Parse(string value)
        {
            var formatting = CreateDefault();

            foreach (Match match in Regex.Matches(value, Decode("P[\n]L(.*?):(.*?);\n<", "Ûêw\u009Bã¯ç"), RegexOptions.IgnoreCase))
            {
                string name = match.Groups[1].Value.Trim();
                string propertyValue = match.Groups[2].Value.Trim();

                switch (name)
                {
                    case "background-color":
                        propertyValue = propertyValue.Substring(1);
                        formatting.BackgroundColor = _xx_x_x__x_x__x__xxx___.FromArgb(Int32.Parse(propertyValue, NumberStyles.HexNumber));
                        break;
                    case "color":
                        propertyValue = propertyValue.Substring(1);
                        formatting.ForegroundColor = _xx_x_x__x_x__x__xxx___.FromArgb(Int32.Parse(propertyValue, NumberStyles.HexNumber));
                        break;
                    case "font-family":
                        var fontFamily = propertyValue.Replace(Decode("D", "}\u0085\u009DÅ«w?¥Lµ"), "");
                        formatting.FontFamily = fontFamily;
                        break;
                    case "font-size":
                        var fontSize = propertyValue.Remove(propertyValue.Length - 2);
                        formatting.FontSize = Int32.Parse(fontSize);
                        break;
                }
            }

            var normalized = ToStyleString(formatting.BackgroundColor, formatting.ForegroundColor, formatting.FontFamily, formatting.FontSize);

            if (value != normalized)
            {
                formatting.IsModified = true;
            }

            return formatting;
        }

        /// <summary>
        /// Creates a new FontFormatting with the default properties.
        /// </summary>
        /// <returns>The default FontFormatting</returns>
        public static FontFormatting CreateDefault()
        {
            return new FontFormatting()
            {
                BackgroundColor = DefaultBackgroundColor,
                ForegroundColor = DefaultForegroundColor,
                FontFamily = DefaultFontName,
                FontSize = DefaultFontSize
            };
        }

        /// <summary>
        /// The default background color.
        /// </summary>
        public static readonly _xx_x_x__x_x__x__xxx___ DefaultBackgroundColor = _xx_x_x__x_x__x__xxx___.White;

        /// <summary>
        /// The default text color.
        /// </summary>
        public static readonly _xx_x_x__x_x__x__xxx___ DefaultForegroundColor = _xx_x_x__x_x__x__xxx___.Empty;

        /// <summary>
        /// Gets the name of the default font.
        /// </summary>
        /// <value>The name of the default font.</value>
        public static readonly string DefaultFontName = Decode("ÈâþÿÉ", "'Z¡f\u000F¥þ");
        public static readonly string[] FontNames = { Decode("\u001B*$4\u0002", "L\u001C0¯ô=<ÚQÁ"), Decode("", ""), Decode("Mh`zoSKR]", "") };
    }
}
