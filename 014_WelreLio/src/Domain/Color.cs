/*
 * Holds a color as four 8-bit channels packed into one long, and builds, parses, formats and
 * converts it to and from JSON. Every public factory ends in FromArgb(alpha, red, green, blue),
 * which range-checks the channels and packs them, while the A, R, G and B properties unpack them
 * by shifting and truncating to a byte. Equality and hashing both use only the packed value. JSON
 * property names, the parse pattern, format templates and error text are built at run time by a
 * private DecodeString helper, which appears once in the struct and once in the nested converter.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace WelreLio.Domain
{
    /// <summary>
    /// Routes Json.NET serialization of every Color through the nested converter instead of
    /// reflecting over members, so the private Argb property can still be read and written.
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(Color.ColorConverter))]
    public struct Color
    {
        /// <summary>
        /// Packed channels with alpha in bits 24 to 31. The value is computed in int arithmetic, so
        /// for alpha of 128 or more it is stored as a negative long; the byte casts in the channel
        /// getters and ToArgb still recover the right bits.
        /// </summary>
        private long Argb { get; set; }
        public class ColorConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(Color).IsAssignableFrom(objectType);
            }
            /// <summary>
            /// Loads the whole token as a JObject and reads a single property as a long directly
            /// into Argb, with no range check or use of FromArgb.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                Newtonsoft.Json.Linq.JObject jsonObject = Newtonsoft.Json.Linq.JObject.Load(reader);
                return new Color
                {
                    Argb = jsonObject[DecodeString("^nzhA",
                    "Ð7÷\u0008\u008A")].Value<long>()
                };
            }
            /// <summary>
            /// Writes an object with exactly one property holding the packed value, serialized
            /// through the supplied serializer.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                Color color = (Color)value;
                writer.WriteStartObject(); // open {
                writer.WritePropertyName(DecodeString("ñÏÙÉ¦", "eÞgû:\u0007&\u001ECÐb"));
                serializer.Serialize(writer, color.Argb);
                writer.WriteEndObject(); // close }
            }

            /// <summary>
            /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first
            /// four key characters truncated to a char. Only those four key characters affect the
            /// result.
            /// </summary>
            private static string DecodeString(string encoded, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = encoded.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
                }
                return new string(chars);
            }
        }
        /// <summary>
        /// Trims the input, matches it against the decoded pattern and parses three named groups as
        /// the red, green and blue channels, with alpha fixed at 255. If there is no match, the
        /// caller's default is returned. Matched values outside 0 to 255 still throw through the
        /// range check.
        /// </summary>
        public static Color ParseRgb(string text, Color defaultColor)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(DecodeString("I%+\u000C$a9D/\t¾\u00A0°ªÏ\u009Að\u0082\u0094ù\u009AµäðÐ\u0097Ø¤s8\"Io\u001C\u0002\u000E\u0004xx\u0016dv[4\u000BFR¶ñºÆÒ\u0097\u0083êÎûãíå¢ÙµÅÑ=Vi(\u000C\u0014S\u001C`0u\rq", "4]£\u0006Yàdß\u008C"));
            System.Text.RegularExpressions.Match match = regex.Match(text.Trim());
            if (!match.Success)
            {
                return defaultColor;
            }
            int red = int.Parse(match.Groups[DecodeString("x", "¥\u0093*ÆsnÍð")].Value);
            int green = int.Parse(match.Groups[DecodeString("1", "ú·Éùå³ÇË")].Value);
            int blue = int.Parse(match.Groups[DecodeString("\u0097", "©®")].Value);
            return FromArgb(red, green, blue);
        }

        public static Color ParseHex(string hex, Color defaultColor)
        {
            // Anything other than a '#' followed by six characters returns the default unparsed.
            if (hex.Length != 7 ||
                hex[0] != '#')
            {
                return defaultColor;
            }
            long parsed = -1;
            // A decoded prefix is joined to the six hex digits before parsing as a long. The
            // result is then cast to int and split into four bytes by FromArgb(int).
            if (long.TryParse(DecodeString("Y`", "\"çKÉv\u001C0Ë¾©*\u0093Y") +
                    hex.Substring(1, hex.Length - 1),
                    System.Globalization.NumberStyles.HexNumber,
                    System.Globalization.CultureInfo.CurrentCulture,
                    out parsed))
            {
                return FromArgb((int)parsed);
            }
            return defaultColor;
        }

        public static Color FromArgb(int red, int green, int blue)
        {
            return FromArgb(255, red, green, blue);
        }

        public static Color FromArgb(int alpha, int red, int green, int blue)
        {
            CheckArgbValues(alpha, red, green, blue);
            // Example: (255, 0x87, 0xCE, 0xFA) packs to the int 0xFF87CEFA, which is negative.
            // ToRgb then masks it to 0x87CEFA, which is 8900346.
            return new Color { Argb = (alpha << 24) + (red << 16) + (green << 8) + blue };
        }
        public int ToRgb()
        {
            // Keeps only the low 24 bits, dropping alpha, so the result is never negative.
            return (int)(Argb & 0xffffff);
        }

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        public int ToArgb()
        {
            return (int)Argb;
        }

        /// <summary>
        /// Copies the base color's RGB channels and replaces only its alpha.
        /// </summary>
        public static Color FromArgb(int alpha, Color baseColor)
        {
            return FromArgb(alpha, baseColor.R, baseColor.G, baseColor.B);
        }

        public static Color FromArgb(int argb)
        {
            // Each channel is masked to 0 to 255, so the range check inside can never throw here.
            return FromArgb((argb >> 24) & 0xFF, (argb >> 16) & 0xFF, (argb >> 8) & 0xFF, argb & 0xFF);
        }

        public static Color FromArgb(uint argb)
        {
            // The unchecked cast keeps the bit pattern, so 0xFF000000u yields opaque black.
            return FromArgb((int)argb);
        }

        public static bool operator ==(Color left, Color right)
        {
            if (left.Argb != right.Argb)
                return false;
            return true;
        }

        public static bool operator !=(Color left, Color right)
        {
            return !(left == right);
        }

        public byte A { get { return (byte)(Argb >> 24); } }
        public byte R { get { return (byte)(Argb >> 16); } }
        public byte G { get { return (byte)(Argb >> 8); } }
        public byte B { get { return (byte)(Argb); } }
        public override bool Equals(object obj)
        {
            if (!(obj is Color))
                return false;
            Color other = (Color)obj;
            return this == other;
        }
        public override int GetHashCode()
        {
            return Argb.GetHashCode();
        }

        public override string ToString()
        {
            // Formats the channels as arguments 0 to 3 in A, R, G, B order into a decoded
            // template.
            return string.Format(DecodeString("tQ)#!z:)R\rMù§²Ë\u009DÜ\u009FÈ\u0090ã\u008Dì£í\u009BÁÔ¹>q\"eB", "=YSM"), A, R, G, B);
        }
        public string ToHexString()
        {
            // Emits the RGB channels as two uppercase hex digits each after a decoded prefix.
            // Alpha is omitted.
            return DecodeString("ª", "Ë|") + string.Format("{0:X2}{1:X2}{2:X2}", R, G, B);
        }
        /// <summary>
        /// Uses the alpha argument, not the stored A channel. The double is formatted with the
        /// current culture.
        /// </summary>
        public string ToRgbaString(double alpha)
        {
            return DecodeString("\\R^\"b", "æ·") +
                string.Format("{0}", R) + DecodeString("0", "\u0015¼î[tý") +
                string.Format("{0}", G) + DecodeString("J", "Õ;\u008BÉ»\u009BI\u0018übÓ=z½") +
                string.Format("{0}", B) + DecodeString("\u0099", "4ë}\u0018¤Íò¶,¬r") +
                string.Format("{0}", alpha) + DecodeString("<", "åîæ¢");
        }
        /// <summary>
        /// Each channel must be 0 to 255 inclusive. The first failing channel, checked in red,
        /// green, blue order, throws with its value and a decoded component name.
        /// </summary>
        private static void CheckRgbValues(int red, int green, int blue)
        {
            if (red > 255 || red < 0)
                throw CreateColorArgumentException(red, DecodeString("\u000Eæî", "\x03\x10"));
            if (green > 255 || green < 0)
                throw CreateColorArgumentException(green, DecodeString("\u0011\u000Fáîü", "yyö"));
            if (blue > 255 || blue < 0)
                throw CreateColorArgumentException(blue, DecodeString("ö÷×Ì", "·5ßÇ\u008D{¤\u0003Ú"));
        }

        private static ArgumentException CreateColorArgumentException(int value, string component)
        {
            // Builds the message by concatenating three decoded pieces and passing the value and
            // component as format arguments 0 and 1.
            return new ArgumentException(string.Format(DecodeString("\x01¿§¾ª±¤³«¯±·¡ª", "ÁË") + DecodeString("ê§¹³\u0093\u0088Ô\u009Dlx1?d\u0017P\u0013\u0015bn+f#BL\0\u0012îýãò½ÆÎ\u0092Þ²¢¯¡¹\u0091Ê\u009E\u008A b\u007F`}O\nEW\u001Fvm55\u0006", "±ùêíø|º^:\x1CTK\x1BVä½åÏé©Ïë¤Â¦¡¦Ê¦¦Ã´´Ãghü\x1Cøöèö×íòýÉ¯\x03´ÏúÛÞ") + DecodeString("", "ÿ\x14Ûô"), value, component));
        }

        private static void CheckArgbValues(int alpha, int red, int green, int blue)
        {
            if (alpha > 255 || alpha < 0)
                throw CreateColorArgumentException(alpha, DecodeString("ñûîÍÍ", "£"));
            CheckRgbValues(red, green, blue);
        }
        public int Brightness
        {
            get
            {
                // Weighted root-mean-square of the channels. White gives sqrt(65025 × 1.0) = 255,
                // and black gives 0.
                return (int)(Math.Sqrt(Math.Pow(R, 2) * .241 + Math.Pow(G, 2) * .691 + Math.Pow(B, 2) * .068));
            }
        }

        /// <summary>
        /// Fully transparent, with all three color channels at 255.
        /// </summary>
        public static readonly Color Transparent = FromArgb(0, 255, 255, 255);
        public static readonly Color White = FromArgb(255, 255, 255, 255);
        public static readonly Color Black = FromArgb(255, 0, 0, 0);
        public static readonly Color LightGray = FromArgb(255, 211, 211, 211);

        /// <summary>
        /// FromArgb(0x87CEFA) alone would have alpha 0, so the outer call forces the color opaque.
        /// </summary>
        public static readonly Color LightSkyBlue = FromArgb(255, FromArgb(0x87CEFA));
        public static readonly Color LimeGreen = FromArgb(255, FromArgb(0x32CD32));
        public static readonly Color Yellow = FromArgb(255, 255, 255, 0);
        public static readonly Color Blue = FromArgb(255, 0, 0, 255);
        public static readonly Color Red = FromArgb(255, 255, 0, 0);
        public static readonly Color Magenta = FromArgb(255, 255, 0, 255);
    }
}
