/*
 * Represents a text style and converts it to and from a CSS declaration string. CreateDefault
 * supplies fallback values. Parse starts from those defaults and overrides only the properties it
 * recognizes, and ToCss renders the four values in a fixed format. Parse then compares its input
 * with the ToCss output of the result to flag whether the input differed from that canonical form.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx
{
    public class TextStyle
    {
        /// <summary>
        /// Used by CreateDefault, and therefore by Parse whenever the input has no font-size.
        /// </summary>
        public const int DefaultFontSize = 12;

        public static readonly WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x DefaultBackgroundColor =
            WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x._xx__xxxxxx__x____xx__x;

        public static readonly WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x DefaultForegroundColor =
            WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__xx_xx__xxx___x_xxxxx__;

        public static readonly string DefaultFontFamily = Decode("ºqcpt", ",åÇ\"_¼º");

        public static readonly string[] FontFamilies = new string[] { Decode(">\u0011\tëï", "^°\u0085Øvl`Ì\u0012ï"),
            Decode("", "²\u000E¦Püq"), Decode("ÉäüöÓ×ÏÖÙ", "\u0081íÞ6Ó\u001BV\u001F#øÞ")};

        public WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x BackgroundColor { get; private set; }
        public WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x ForegroundColor { get; private set; }
        /// <summary>
        /// Uses the same XOR scheme as HierarchyStore: each character is XORed with (seed + 7i) mod
        /// 255, with seed the sum of the key's first four characters.
        /// </summary>
        static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c = text.ToCharArray();
            for (int i = 0; i < c.Length; i++)
                c[i] = (char)(c[i] ^ ((seed + i * 7) % 255));
            return new string(c);
        }
        public string FontFamily { get; private set; }
        public int FontSize { get; private set; }

        /// <summary>
        /// Set only by Parse, when rendering the parsed style again does not reproduce the input
        /// string exactly.
        /// </summary>
        public bool IsModified { get; private set; }

        public static TextStyle CreateDefault()
        {
            // The property setters are private, so this initializer and Parse are the only places
            // that assign them.
            return new TextStyle
            {
                BackgroundColor = DefaultBackgroundColor,
                ForegroundColor = DefaultForegroundColor,
                FontFamily = DefaultFontFamily,
                FontSize = DefaultFontSize
            };
        }

        public static string ToCss(
        WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x backgroundColor,
        WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x foregroundColor,
        string fontFamily, int fontSize)
        {
            return string.Format(Decode("", "#¦È¸\u0091\u00072Ô¤ýµ") + Decode("", "") + Decode("", "0ü×ã#ª8M¤!Ñy") + Decode("v£ª±¸ùÉÃÀ\u0096¤¨½¾²\u009CÖÓØy;m5%", "") + Decode("lMT[¢ïÿùê\u0088ßÚÀ¤òï\u00ADî\u0099\u009B\u008AÂ", "»*\u001Fa") + Decode("3`:3", "¬¤B¥2"),
                backgroundColor._xx__x_xxx_xxx_xxxx__xxx() & 0x00ffffff, foregroundColor._xx__x_xxx_xxx_xxxx__xxx() & 0x00ffffff,
                fontFamily, fontSize);
        }

        public static WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.TextStyle Parse(string css)
        {
            TextStyle style = CreateDefault();
            // Group 1 holds the property name and group 2 its value. Names that match none of the
            // case labels below are ignored for the style, but they still make the final
            // comparison fail.
            foreach (Match m in Regex.Matches(css,
                Decode("mC\0\u001A>~s97J+\rØ§ºÆÒ\u0082\u0095êÎîã\u0089\u0087ÛºÅÜ\u00A0w!)", "y\\\u0008S\u00048¾_®"), RegexOptions.IgnoreCase))
            {
                string name = m.Groups[1].Value.Trim();
                string value = m.Groups[2].Value.Trim();

                switch (name)
                {
                    case "background-color":
                        // Drops the first character before hex parsing, so #336699 becomes 336699,
                        // which is 3368601. A value that is not valid hex makes int.Parse throw a
                        // FormatException out of Parse.
                        value = value.Substring(1);
                        style.BackgroundColor = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(int.Parse(value, System.Globalization.NumberStyles.HexNumber));
                        break;

                    case "color":
                        value = value.Substring(1);
                        style.ForegroundColor = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(int.Parse(value, System.Globalization.NumberStyles.HexNumber));
                        break;

                    case "font-family":
                        string fonts = value.Replace(Decode("g", ""), "");
                        style.FontFamily = fonts;
                        break;

                    case "font-size":
                        // Drops the last two characters as a unit suffix, so 14px becomes 14. A
                        // value shorter than two characters makes Remove throw, and a non-numeric
                        // remainder makes int.Parse throw.
                        string val = value.Remove(value.Length - 2);
                        style.FontSize = int.Parse(val);
                        break;
                }
            }
            // The comparison is an exact ordinal string match. Any formatting difference, a
            // different property order or an extra property therefore sets IsModified, even when
            // the parsed values equal the defaults.
            string s = ToCss(style.BackgroundColor, style.ForegroundColor, style.FontFamily, style.FontSize);
            if (css != s)
                style.IsModified = true;
            return style;
        }
    }
}
