/*
 * Represents a color as one packed number: alpha in bits 24-31, red in 16-23, green in 8-15 and
 * blue in 0-7. The FromArgb overloads check each component and pack it, and the A, R, G and B
 * getters shift and truncate it back out. The parsers return the caller's default when the text
 * does not fit. The nested converter stores the packed number as a single JSON property. Literal
 * strings for patterns, group names, prefixes and messages are produced at run time by Unscramble.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;

namespace WelreLio.Core {
    [JsonConverter(typeof(Color.ColorJsonConverter))]
    public struct Color {

        /// <summary>
        /// Only ever holds int-range values. When alpha is 128 or more the int is negative and
        /// stays negative here, and the byte casts in the getters still read the right bits.
        /// </summary>
        private long Value { get; set; }

        /// <summary>
        /// Parses a color from its red, green and blue components, each a number in the range [0-255].
        /// </summary>
        public static Color ParseRgb(string text, Color defaultValue) {
            Regex regex = new Regex(Color.Unscramble("º¨´\u0081\u0097Ô®Ñ]{0>\"\u0018y\u000Cbpjw\u0008'RFB\u0005VÚþ«·þÚ\u008F\u009F\u0081ù\u008Bí\u0081ÑÅÖ«\u00864  g\u0008t\\\t\u0011\u00188mq_[,K'³§¨Åä\u0097\u0081\u0087Æë\u0095£è\u0082Ì", ""));
            // Surrounding whitespace is dropped before matching. A failed match returns
            // defaultValue.
            Match match = regex.Match(text.Trim());
            if (!match.Success) return defaultValue;
            int red = int.Parse(match.Groups[Color.Unscramble(";", "v\u008C42$Í\u0008 ")].Value);
            int green = int.Parse(match.Groups[Color.Unscramble("\u009A", "Ä\u008D\u00A0êD")].Value);
            int blue = int.Parse(match.Groups[Color.Unscramble("7", "/3Ù9bM\u009A\u008Bx¸C")].Value);
            // A captured number outside 0-255 makes CheckRgb throw ArgumentException instead of
            // returning defaultValue. The result's alpha is always 255.
            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Hexadecimal color code in the format #rrggbb
        /// </summary>
        public static Color ParseHex(string hex, Color defaultValue) {
            if (hex.Length != 7 || hex[0] != '#') {
                return defaultValue;
            }
            long parsed = -1;
            // Only the six digits after '#' are parsed, behind a prefix added at run time. Any
            // bits above the low 24 become alpha through FromArgb(int). Text that is not hex makes
            // TryParse fail, which leads to defaultValue.
            if (long.TryParse(Color.Unscramble("@K", "Nþ\u0003µ®\u0092Z") + hex.Substring(1, hex.Length - 1), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out parsed)) {
                return Color.FromArgb((int) parsed);
            }
            return defaultValue;
        }

        public static Color FromArgb(int red, int green, int blue) {
            return Color.FromArgb(255, red, green, blue);
        }

        public static Color FromArgb(int alpha, int red, int green, int blue) {
            Color.CheckArgb(alpha, red, green, blue);
            // Components are already known to be 0-255, so each lands in its own byte. For
            // example, 255, 0x87, 0xCE, 0xFA gives 0xFF87CEFA, stored as the negative int
            // -7876870.
            int argb = (alpha << 24) + (red << 16) + (green << 8) + blue;
            return new Color() { Value = argb };
        }

        public int ToRgb() {
            // Masks away alpha, so opaque and transparent versions of a color give the same value.
            return (int) Value & 0xFFFFFF;
        }

        public int ToArgb() {
            return (int) Value;
        }

        /// <summary>
        /// Reverses itself: applying it twice with the same key returns the input. The key needs at
        /// least four chars.
        /// </summary>
        private static string Unscramble(string text, string key) {
            // The sum of the first four key chars, wrapped to 16 bits by the char cast.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c = text.ToCharArray();
            for (int i = 0; i < c.Length; i++)
                c[i] = (char)((int)c[i] ^ (seed + i * 7) % 255);
            return new string(c);
        }

        /// <summary>
        /// Keeps the base color's red, green and blue and replaces only its alpha.
        /// </summary>
        public static Color FromArgb(int alpha, Color baseColor) {
            return Color.FromArgb(alpha, (int) baseColor.R, (int) baseColor.G, (int) baseColor.B);
        }
        public static Color FromArgb(int argb) {
            // The & 255 on each byte undoes the sign extension that >> causes for negative input.
            return Color.FromArgb(argb >> 24 & 255, argb >> 16 & 255, argb >> 8 & 255, argb & 255);
        }
        public static Color FromArgb(uint argb) {
            // The cast keeps the bits, so 0xFF000000u becomes -16777216 and gives alpha 255.
            return Color.FromArgb((int) argb);
        }

        public static readonly Color Transparent = Color.FromArgb(0, 255, 255, 255);
        public static readonly Color White = Color.FromArgb(255, 255, 255, 255);
        public static readonly Color Black = Color.FromArgb(255, 0, 0, 0);
        public static readonly Color LightGray = Color.FromArgb(255, 211, 211, 211);
        /// <summary>
        /// FromArgb(0x87CEFA) has a zero top byte and so zero alpha. Wrapping it with 255 makes the
        /// color opaque.
        /// </summary>
        public static readonly Color LightSkyBlue = Color.FromArgb(255, Color.FromArgb(0x87CEFA));
        public static readonly Color LimeGreen = Color.FromArgb(255, Color.FromArgb(0x32CD32));
        public static readonly Color Yellow = Color.FromArgb(255, 255, 255, 0);
        public static readonly Color Blue = Color.FromArgb(255, 0, 0, 255);
        public static readonly Color Red = Color.FromArgb(255, 255, 0, 0);
        public static readonly Color Magenta = Color.FromArgb(255, 255, 0, 255);

        public static bool operator == (Color left, Color right) {
            // Compares the whole packed value, so alpha counts. GetHashCode hashes the same value,
            // which keeps the two consistent.
            if (left.Value != right.Value) return false;
            return true;
        }

        public static bool operator != (Color left, Color right) {
            return !(left == right);
        }

        public byte A {
            get { return (byte) (Value >> 24); }
        }

        public byte R {
            get { return (byte) (Value >> 16); }
        }

        public byte G {
            get { return (byte) (Value >> 8); }
        }

        public byte B {
            get { return (byte) (Value >> 0); }
        }

        public override bool Equals(object obj) {
            if (obj is not Color) {
                return false;
            }

            Color other = (Color) obj;
            return this == other;
        }

        public override int GetHashCode() {
            return Value.GetHashCode();
        }

        public override string ToString() {
            return string.Format(Color.Unscramble("", ""), A, R, G, B);
        }

        public string ToHexString() {
            // Uppercase two-digit hex per channel without alpha; red 135, green 206, blue 250
            // yields 87CEFA after the prefix.
            return Color.Unscramble(".", "§æJ4ÐÓµ>©") + $"{R:X2}{G:X2}{B:X2}";
        }

        public string ToRgbaString(double opacity) {
            // Opacity comes from the argument, not from A. It is formatted with the current
            // culture, as the channel values are.
            return Color.Unscramble("\u0004\u001Aæêº", "E$4ØßìBk\u009A\u008A") + $"{R}" + Color.Unscramble("b", "\u0016ë¤§)¥rüØ\u0003\u009Fmr") + $"{G}" + Color.Unscramble("x", "\u0013«ã±pª") + $"{B}" + Color.Unscramble("ª", "¯·à>\u0094\u001FÙÏèP") + $"{opacity}" + Color.Unscramble("(", ",SÈ¸");
        }

        private static void CheckRgb(int red, int green, int blue) {
            // Each bound is inclusive. Red, then green, then blue are checked, so only the first
            // bad component is reported.
            if (red > 255 || red < 0)
                throw Color.CreateOutOfRangeException(red, Color.Unscramble("ÇÙ§", ""));

            if (green > 255 || green < 0)
                throw Color.CreateOutOfRangeException(green, Color.Unscramble("ÓÉ§¬¾", "gÍÞ\u00A0\u000EoMu\u0080¨á"));

            if (blue > 255 || blue < 0)
                throw Color.CreateOutOfRangeException(blue, Color.Unscramble("ª££¸", ""));
        }

        private static ArgumentException CreateOutOfRangeException(int value, string componentName) {
            return new ArgumentException(string.Format(Color.Unscramble("", "") + Color.Unscramble("", "") + Color.Unscramble("\u0089ÜÒÍ¶ì§²\u0080\u0086Ï\u0099\u008F%ibo@D\u000FBRdyglN", "|ª`\"@Xa\u0097\u009BÊ"), value, componentName));
        }

        private static void CheckArgb(int alpha, int red, int green, int blue) {
            // Alpha is checked before the RGB components.
            if (alpha > 255 || alpha < 0)
                throw Color.CreateOutOfRangeException(alpha, Color.Unscramble("òöÑÀÎ", ""));

            Color.CheckRgb(red, green, blue);
        }

        public int Brightness {
            get {
                var value = 
                    Math.Pow(R, 2) * 0.241 +
                    Math.Pow(G, 2) * 0.691 +
                    Math.Pow(B, 2) * 0.068;
                // The weights sum to 1, so the result runs from 0 to about 255, truncated. Pure
                // red gives sqrt(65025 × 0.241) ≈ 125.18, which becomes 125.
                return (int) Math.Sqrt(value);
            }
        }

        public class ColorJsonConverter : JsonConverter {
            public override bool CanConvert(Type objectType) {
                // Color is a struct, so only Color itself passes this test.
                return typeof(Color).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
                var jObject = JObject.Load(reader);
                return new Color() {
                    Value = jObject["xx_x_"].Value<long>()
                };
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
                Color color = (Color) value;
                writer.WriteStartObject();
                writer.WritePropertyName("xx_x_");
                // Writes the raw packed number, not the separate components.
                serializer.Serialize(writer, color.Value);
                writer.WriteEndObject();
            }
        }
    }
}
