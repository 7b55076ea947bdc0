/*
 * Turns colour text into an opaque Color and returns the caller's default when the text has the
 * wrong shape; the range checks come from FromArgb.
 */
using System.Text.RegularExpressions;
using System.Globalization;
using System;

namespace WelreLio.Graphics
{
    public partial struct Color {

        public static Color FromHtml(string rgb, Color def) {
            var re = new Regex(Decode("À¤´Û¸é\u00adã²Ô\u009fÓð¦Øð\u1bdfêìÒµÎôé·íãì¨òóÉ½Â",""));
            var m = re.Match(rgb.Trim());
            if (!m.Success)
                return def;

            // Decode supplies the group names, and a channel outside 0–255 makes FromArgb throw
            // instead of returning the default.
            var r = int.Parse(m.Groups[Decode("á", "\u008A\u00ADºÀ\u0018ëü½Ä")].Value);
            var g = int.Parse(m.Groups[Decode("K", "")].Value);
            var b = int.Parse(m.Groups[Decode("\u0098", "¬r\u0015¦4:")].Value);
            return FromArgb(r, g, b);
        }

        public static Color FromHex(string hex, Color defaultColor) {
            if (hex.Length != 7 || hex[0] != '#') return defaultColor;
            long r = -1;
            // The decoded prefix goes in front before hex parsing, and FromArgb(int) then takes
            // alpha from bits 24–31 of the result.
            if (long.TryParse(Decode("\u0012\u001D", "lîd\u0094\"ö") + hex.Substring(1, hex.Length - 1), NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out r))
                return FromArgb((int)r);
            return defaultColor;
        }
    }
}
