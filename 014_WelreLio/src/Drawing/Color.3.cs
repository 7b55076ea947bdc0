/*
 * A value type for colors packed as ARGB into one long, built through FromArgb overloads, from hex
 * or regex-matched text, and read back as bytes, text, a brightness estimate or JSON. Every
 * factory except the JSON reader ends in FromArgb(alpha, red, green, blue), which validates each
 * component through CheckArgbValues before packing. Component getters shift the stored value and
 * truncate to a byte. Most string constants (regex pattern, group names, format strings, messages,
 * JSON property name) are produced at run time by Unscramble.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio.Drawing
{
    [JsonConverter(typeof(ColorJsonConverter))]
    public struct Color
    {
        /// <summary>
        /// Packed with int arithmetic and then widened, so any alpha of 128 or more makes this
        /// negative: alpha 255 gives 255 &lt;&lt; 24 = -16777216.
        /// </summary>
        private long Value { get; set; }

        /// <summary>
        /// Text must be non-null because it is trimmed before matching; a failed match returns
        /// defaultColor, while a matched component above 255 throws ArgumentException through
        /// CheckRgbValues.
        /// </summary>
        public static Color FromRgbString(string text, Color defaultColor)
        {
            Regex rgb = new Regex(Unscramble("È¦ª\u0093¥â¸Ã®\u008A> 0*O\u001Ap\u0002\u0014y\u001A5dpP\u0017X$\u000C¹¡Èè\u009D\u0081\u008F\u008Bùû\u0097ã÷Øµ\u0094ÇÑ6q:FR\u0017\u0003jN{cme\"Y5EQº×ê©³\u0095Ð\u009Dç±ö\u008Cþ", "¢ñÜIÕ3\u009EeÔ"));
            Match result1 = rgb.Match(text.Trim());

            if (!result1.Success)
            {
                return defaultColor;
            }

            int r = int.Parse(result1.Groups[Unscramble("x", "")].Value);
            int g = int.Parse(result1.Groups[Unscramble("\u009A", "ççR»A-")].Value);
            int b = int.Parse(result1.Groups[Unscramble("Ó", "!hi\u009EÑ")].Value);

            return FromArgb(r, g, b);
        }

        public static Color FromHexString(string hex, Color defaultColor)
        {
            // Only '#' followed by exactly six characters is accepted; a non-hex digit makes
            // TryParse fail and also yields defaultColor.
            if (hex.Length != 7 || hex[0] != '#')
            {
                return defaultColor;
            }

            long temp = -1;
            // The unscrambled prefix is joined to the six digits before parsing, and the result is
            // split into bytes by FromArgb(int).
            if (long.TryParse(Unscramble("3:", "") + hex.Substring(1, hex.Length - 1), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out temp))
            {
                return FromArgb((int)temp);
            }

            return defaultColor;
        }

        public static Color FromArgb(int red, int green, int blue)
        {
            return FromArgb(255, red, green, blue);
        }

        /// <summary>
        /// Each char is XORed with ((sum of the key's first four chars, wrapped to a char) + 7 * i)
        /// % 255, so only four key chars matter. Applying it twice with the same key restores the
        /// input.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            char dp = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] p = text.ToCharArray();
            for (int i = 0; i < p.Length; i++)
            {
                p[i] = (char)(p[i] ^ (dp + i * 7) % 255);
            }
            return new string(p);
        }

        public static Color FromArgb(int alpha, int red, int green, int blue)
        {
            // Validation comes first, so out-of-range input throws before any bits are shifted
            // into neighbouring components.
            CheckArgbValues(alpha, red, green, blue);
            return new Color()
            {
                Value = ((alpha << 24) + (red << 16) + (green << 8) + blue)
            };
        }

        /// <summary>
        /// Keeps the low 32 bits, which round-trips the packed value: opaque white gives -1.
        /// </summary>
        public int ToArgb()
        {
            return (int)this.Value;
        }

        /// <summary>
        /// Replaces only alpha and keeps baseColor's red, green and blue.
        /// </summary>
        public static Color FromArgb(int alpha, Color baseColor)
        {
            return FromArgb(alpha, (int)baseColor.R, (int)baseColor.G, (int)baseColor.B);
        }

        public static Color FromArgb(int argb)
        {
            // The & 255 after each arithmetic shift keeps negative input in range: -1 unpacks to
            // 255, 255, 255, 255.
            return FromArgb((argb >> 24) & 255, (argb >> 16) & 255, (argb >> 8) & 255, argb & 255);
        }

        public static Color FromArgb(uint argb)
        {
            // The uint bits are reinterpreted as an int, so 0xFF00FF00 gives opaque green.
            return FromArgb((int)argb);
        }

        public static bool operator ==(Color left, Color right)
        {
            // Equality compares only the stored long, so equal components mean equal colors.
            if (left.Value != right.Value)
            {
                return false;
            }
            return true;
        }

        public static bool operator !=(Color left, Color right)
        {
            return !(left == right);
        }

        public byte A
        {
            get
            {
                // Casting to byte drops the sign-extended high bits, so a negative Value still
                // yields alpha 255.
                return (byte)(Value >> 24);
            }
        }

        public byte R
        {
            get
            {
                return (byte)(Value >> 16);
            }
        }

        public byte G
        {
            get
            {
                return (byte)(Value >> 8);
            }
        }

        public byte B
        {
            get
            {
                return (byte)Value;
            }
        }

        public override bool Equals(object obj)
        {
            // A null or boxed non-Color argument returns false.
            if (!(obj is Color))
            {
                return false;
            }
            Color other = (Color)obj;
            return this == other;
        }

        public override int GetHashCode()
        {
            // Hashes the same long that == compares, keeping hashes consistent with equality.
            return this.Value.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(Unscramble("|)!;)B21J\u0005µñ¿ºó\u0095Ô\u0087Àèë\u0095ä\u009BÕ\u0093ÙÜF6i*]z", "Ëýyûòª\u0094è|ï"), this.A, this.R, this.G, this.B);
        }

        public string ToHexString()
        {
            // Two uppercase hex digits per channel with alpha omitted: R 255, G 128, B 0 gives
            // FF8000 after the prefix.
            return Unscramble("ß", "´Me\u0095\u0014\u000CK½gVù") + string.Format("{0:X2}{1:X2}{2:X2}", this.R, this.G, this.B);
        }

        public string ToRgbaString(double alpha)
        {
            // The alpha argument, not this color's A, is written as the last component, formatted
            // by string.Format under the current culture.
            return Unscramble("µ©·½Ë", "Xñ;Bx¿\u0003¤Ý") + string.Format("{0}", this.R) + Unscramble("D", "ªÐY\u0093\u0085Ëçº") + string.Format("{0}", this.G) + Unscramble("\u009B", "#zYÀ+MêÝî³T") + string.Format("{0}", this.B) + Unscramble("2", "Æ%\u0017\u001B\u0005\u000E²Þw\u000Cåi÷") + string.Format("{0}", alpha) + Unscramble("_", "");
        }

        static void CheckRgbValues(int red, int green, int blue)
        {
            // Components are checked in order red, green, blue, and the first one outside 0 to 255
            // throws.
            if (red > 255 || red < 0)
            {
                throw CreateColorArgumentException(red, Unscramble("kEC", "I·\u00A0wb¾\u0084$\u0090ç0"));
            }

            if (green > 255 || green < 0)
            {
                throw CreateColorArgumentException(green, Unscramble("\u001F\rãèú", "}\u0003©N/"));
            }

            if (blue > 255 || blue < 0)
            {
                throw CreateColorArgumentException(blue, Unscramble("Û¬²«", "ß+O_I"));
            }
        }

        static ArgumentException CreateColorArgumentException(int value, string component)
        {
            // The offending value and the component name are the format arguments of the joined
            // message pieces.
            return new ArgumentException(string.Format(Unscramble("", "o$ B,Ã\u0006S\u0017¿") + Unscramble("}\u0012\n\u001E\u000Cå§èúî\u0083\u008DÊ\u0089Âáãôü\u0099Ø\u008DÐÞue{nNM\u0010U[e+!?\0\u001C\n\u0004]ëù²üÑÒÏÙ\u009C·¥ñèÿ\u0087\u0083\u0090", "\u000F,â?À\u0019") + Unscramble("\u0006AQH1i$??\u000BL\u001C\u0008¡íþãüÈ\u008BÆÖàõûàò", ""), value, component));
        }

        static void CheckArgbValues(int alpha, int red, int green, int blue)
        {
            // Alpha is checked before the RGB components, so a bad alpha is reported first.
            if (alpha > 255 || alpha < 0)
            {
                throw CreateColorArgumentException(alpha, Unscramble("" , "W½:¡\u0087\u0081òìê"));
            }
            CheckRgbValues(red, green, blue);
        }

        /// <summary>
        /// Transparent is white with alpha 0.
        /// </summary>
        public static readonly Color Transparent = FromArgb(0, 255, 255, 255);
        public static readonly Color White = FromArgb(255, 255, 255, 255);
        public static readonly Color Black = FromArgb(255, 0, 0, 0);
        public static readonly Color LightGray = FromArgb(255, 211, 211, 211);
        /// <summary>
        /// 8900346 is 0x87CEFA, unpacked by FromArgb(int) with alpha 0 into R 135, G 206, B 250,
        /// which the outer call then makes opaque.
        /// </summary>
        public static readonly Color LightSkyBlue = FromArgb(255, FromArgb(8900346));
        public static readonly Color LimeGreen = FromArgb(255, FromArgb(3329330));
        public static readonly Color Yellow = FromArgb(255, 255, 255, 0);
        public static readonly Color Blue = FromArgb(255, 0, 0, 255);
        public static readonly Color Red = FromArgb(255, 255, 0, 0);
        public static readonly Color Magenta = FromArgb(255, 255, 0, 255);

        public int Brightness
        {
            get
            {
                // The weights sum to 1, so the result spans 0 to 255. Pure red gives sqrt(65025 *
                // 0.241), about 125.2, truncated to 125.
                return (int)Math.Sqrt(Math.Pow(R, 2) * 0.241 + Math.Pow(G, 2) * 0.691 + Math.Pow(B, 2) * 0.068);
            }
        }

        public class ColorJsonConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                // IsAssignableFrom on a struct matches the Color type itself.
                return typeof(Color).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JObject item = JObject.Load(reader);
                // The stored long is set directly, without the component checks FromArgb applies.
                return new Color()
                {
                    Value = item[Unscramble("ýÓÕµ¢", "")].Value<long>(),
                };
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                Color co = (Color)value;

                writer.WriteStartObject();

                writer.WritePropertyName(Unscramble("", ""));
                // Writes the raw long as the object's only property, so ReadJson restores Value
                // exactly, including negative values.
                serializer.Serialize(writer, co.Value);

                writer.WriteEndObject();
            }

            /// <summary>
            /// Performs the same transform as Color.Unscramble.
            /// </summary>
            static string Unscramble(string text, string key)
            {
                char dp = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] p = text.ToCharArray();
                for (int i = 0; i < p.Length; i++)
                {
                    p[i] = (char)(p[i] ^ (dp + i * 7) % 255);
                }
                return new string(p);
            }
        }
    }
}
