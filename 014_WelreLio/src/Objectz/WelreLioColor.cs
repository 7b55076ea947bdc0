/*
 * Packs an alpha, red, green and blue byte into one long and builds colors from component values,
 * a packed ARGB integer, hex text or RGB text matched by a regular expression. Each
 * component-based path funnels through the four-argument FromArgb, which range-checks every
 * component before packing. The byte properties and ToRgb/ToArgb unpack the same bits, and
 * equality and hashing compare only the packed value. All literal text comes from DecodeString at
 * run time. The nested converter stores the packed value in JSON as an object with a single
 * property.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Text.RegularExpressions;

namespace WelreLio.Objectz
{
    /// <summary>
    /// The attribute makes Newtonsoft.Json use the nested converter wherever this struct is
    /// serialized, without any registration in serializer settings.
    /// </summary>
    [JsonConverter(typeof(WelreLioColor.ColorJsonConverter))]
    public struct WelreLioColor
    {
        /// <summary>
        /// The alpha byte is shifted as an int, so for alpha 128 or more the packed value is
        /// negative and is sign-extended into this long. The narrowing casts in A and ToArgb still
        /// recover the intended 32 bits.
        /// </summary>
        private long ColorValue { get; set; }
        public static WelreLioColor ParseRgb(string text, WelreLioColor defaultColor)
        {
            // The pattern and the group names below are decoded on every call, and a new Regex is
            // built each time.
            var regex = new System.Text.RegularExpressions.Regex(DecodeString("¼²¾¿\u0099Î¤([}*4\u001C\u0016c\u0006dv`m\u0006\u0019X\\D\u0003¬Ðà¥\u008DôÜ\u0089\u0095û÷\u0095ç»×ÃÌ¡\u007F:>*]\u000ErF\u0003o\u0016\"gwYQ6EÙ¹½®ÃÞ\u009D\u009F\u0089¼á\u0093¥â¸Â", "\t.\u0080\u0017J/"));
            var match = regex.Match(text.Trim());
            if (!match.Success)
                return defaultColor;
            // int.Parse throws if a group's text is not a plain integer. Values outside 0 to 255
            // then fail the range check in FromArgb with an ArgumentException instead of returning
            // defaultColor.
            var red = int.Parse(match.Groups[DecodeString("s", "")].Value);
            var green = int.Parse(match.Groups[DecodeString("\u0097", "")].Value);
            var blue = int.Parse(match.Groups[DecodeString("ú", "Ýª«\u0084<")].Value);

            return FromArgb(red, green, blue);
        }

        public static WelreLioColor ParseHex(string hex, WelreLioColor defaultColor)
        {
            // Only text of the form "#" plus six characters is tried; anything else returns
            // defaultColor without parsing.
            if (hex.Length != 7 || hex[0] != '#')
                return defaultColor;
            long parsed = -1;
            // The decoded prefix and the six digits are parsed together as one hex number. Bits 24
            // to 31 of the result become alpha after the int cast in FromArgb(int).
            if (long.TryParse(DecodeString("{\u0002", "") + hex.Substring(1, hex.Length - 1), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out parsed))
                return FromArgb((int)parsed);
            return defaultColor;
        }
        public static WelreLioColor FromArgb(int red, int green, int blue)
        {
            return FromArgb(255, red, green, blue);
        }
        private static string DecodeString(string text, string key)
        {

            char[] chars;
            // Adds the codes of the first four key characters and casts the sum to char, which
            // wraps it at 65536. Each text character is then XORed with (numKey + 7i) % 255, so
            // applying the same key twice returns the original text.
            var numKey = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            
            chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((numKey + (i * 7)) % 255));
            return new string(chars);
        }
        public static WelreLioColor FromArgb(int alpha, int red, int green, int blue)
        {
            // Validation happens before packing, so an out-of-range component can never spill into
            // a neighbouring byte.
            CheckArgb(alpha, red, green, blue);
            return new WelreLioColor()
            {
                ColorValue = (alpha << 24) |
             (red << 16) |
             (green << 8) |
             blue
            };
        }

        public int ToRgb()
        {
            // The mask keeps the low 24 bits, so FromArgb(255, 0x87, 0xCE, 0xEB) gives 0x87CEEB,
            // which is 8900331.
            return (int)(ColorValue & 0x00FFFFFF);
        }
        public int ToArgb()
        {
            return (int)(ColorValue);
        }
        public static WelreLioColor FromArgb(int alpha, WelreLioColor baseColor)
        {
            return FromArgb(alpha, baseColor.R, baseColor.G, baseColor.B);
        }
        public static WelreLioColor FromArgb(int argb)
        {
            // Every masked byte is between 0 and 255, so the range check in the four-argument
            // overload passes for any input.
            return FromArgb((argb >> 24) & 0xFF,
                            (argb >> 16) & 0xFF,
                            (argb >> 8) & 0xFF,
                            (argb >> 0) & 0xFF);
        }
        /// <summary>
        /// The cast keeps all 32 bits in the default unchecked context, so 0xFF0000FF unpacks to
        /// opaque blue.
        /// </summary>
        public static WelreLioColor FromArgb(uint argb) =>
            FromArgb((int)argb);

        public static bool operator ==(WelreLioColor left, WelreLioColor right) => left.ColorValue == right.ColorValue;
        public static bool operator !=(WelreLioColor left, WelreLioColor right) => !(left == right);
        public byte A => (byte)(ColorValue >> 24);
        public byte R => (byte)(ColorValue >> 16);
        public byte G => (byte)(ColorValue >> 8);
        public byte B => (byte)ColorValue;
        public override bool Equals(object obj)
        {
            if (!(obj is WelreLioColor)) return false;
            var other = (WelreLioColor)obj;
            return this == other;
        }
        public override int GetHashCode() => ColorValue.GetHashCode();
        public override string ToString() => string.Format(DecodeString("", ""), A, R, G, B);
        public string ToHexString() => string.Concat(DecodeString("w", "ñib\u00963ma\u000C"), $"{R:X2}{G:X2}{B:X2}");
        /// <summary>
        /// The alpha written into the string is the caller's double, formatted with the current
        /// culture, not the stored A byte.
        /// </summary>
        public string ToRgbaString(double alpha) => string.Concat(DecodeString("\u0006\u001Càè¸", ""),
            $"{R}",
            DecodeString("q", ""),
            $"{G}",
            DecodeString("b", ""),
            $"{B}",
            DecodeString("w", ""),
            $"{alpha}",DecodeString("J", "")
            );
        private static void CheckRgb(int red, int green, int blue)
        {
            // Channels are checked in red, green, blue order, so only the first bad one is
            // reported.
            if (red > 255 || red < 0)
                throw CreateComponentException(red, DecodeString("ïÁÏ", "_b\u008AQAáÇ\u001E¢ü\n\u007FÊ"));
            if (green > 255 || green < 0)
                throw CreateComponentException(green, DecodeString("ª¦¾\u0087\u0087", "§\u008Dr&ùEÐ\u00915,~gêÁúò"));
            if (blue > 255 || blue < 0)
                throw CreateComponentException(blue, DecodeString("52\u0010\t", ""));
        }
        /// <summary>
        /// The message is built from three decoded fragments, with the rejected value and the
        /// component name passed as format arguments.
        /// </summary>
        private static System.ArgumentException CreateComponentException(int value, string componentName) => new System.ArgumentException(
            string.Format(DecodeString("~\u001BW\u0013R\\êù±öðÒ\u008DÕ\u009B´¨¼¾º", "ä\u0096÷å¦") +
            DecodeString("", "øoª$Nå<") +
            DecodeString("¹ÌÂÝÆ\u009C·¢°¶ÿ\u0089\u009FÔ\u009Er\u007Fpt?RB\u0014\tw|~", "v`·\u000B¼¸xâ"), value, componentName)
            );
        private static void CheckArgb(int alpha, int red, int green, int blue)
        {
            if (alpha > 255 || alpha < 0)
                throw CreateComponentException(alpha, DecodeString("¥§¢±\u0081", "ÆãSÆ\u0015ï(§µb*Z;"));
            CheckRgb(red, green, blue);
        }
        /// <summary>
        /// The three weights add up to 1.0, so the result runs from 0 to 255. White gives
        /// sqrt(65025 * 1.0) = 255, and black gives 0.
        /// </summary>
        public int Brightness => (int)Math.Sqrt(Math.Pow(R, 2) * 0.241 + Math.Pow(G, 2) * 0.691 + Math.Pow(B, 2) * 0.068);
        public static readonly WelreLioColor Transparent = FromArgb(0, 255, 255, 255);
        public static readonly WelreLioColor White = FromArgb(255, 255, 255, 255);
        public static readonly WelreLioColor Black = FromArgb(255, 0, 0, 0);
        public static readonly WelreLioColor LightGray = FromArgb(255, 211, 211, 211);
        /// <summary>
        /// Builds an opaque color from the three bytes and then copies its channels through the
        /// alpha-plus-base overload.
        /// </summary>
        public static readonly WelreLioColor SkyBlue = FromArgb(255, FromArgb(0x87, 0xCE, 0xEB));
        public static readonly WelreLioColor LimeGreen = FromArgb(255, FromArgb(0x32, 0xCD, 0x32));
        public static readonly WelreLioColor Yellow = FromArgb(255, 255, 255, 0);
        public static readonly WelreLioColor Blue = FromArgb(255, 0, 0, 255);
        public static readonly WelreLioColor Red = FromArgb(255, 255, 0, 0);
        public static readonly WelreLioColor Magenta = FromArgb(255, 255, 0, 255);

        public class ColorJsonConverter : JsonConverter
        {
            /// <summary>
            /// Because this is a struct, the check holds only for WelreLioColor itself.
            /// </summary>
            public override bool CanConvert(Type objectType)
            {
                return typeof(WelreLioColor).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // The property is read straight into the packed field without the range check used
                // by FromArgb.
                JObject jsonObject = JObject.Load(reader);
                return new WelreLioColor()
                {
                    ColorValue = jsonObject[DecodeString("ù×Ñ±®", "\u0088?7°0Î\t\u008B.E{")].Value<long>()
                };
            }

            private static string DecodeString(string text, string key)
            {
                char[] chars;
                var numKey = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);

                chars = text.ToCharArray();
                for (var i = 0; i < chars.Length; i++)
                    chars[i] = (char)(chars[i] ^ ((numKey + (i * 7)) % 255));
                return new string(chars);
            }

            /// <summary>
            /// Writes an object with one property holding the raw packed long, which ReadJson reads
            /// back.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var color = (WelreLioColor)value;
                writer.WriteStartObject();
                writer.WritePropertyName(DecodeString("\u001A26\u0014\r", "ÏiW»\u009AÉKá\u0085ÆFc\u001C±Á"));
                serializer.Serialize(writer, color.ColorValue);
                writer.WriteEndObject();
            }
        }
    }
}
