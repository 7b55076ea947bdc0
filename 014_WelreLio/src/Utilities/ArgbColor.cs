/*
 * Stores a color as alpha, red, green and blue bytes packed into one long. The FromArgb overloads
 * build every color, checking each channel against 0–255 before packing. The parsers return the
 * caller's fallback when the text has the wrong shape. The formatters, the channel accessors and
 * equality all read the packed value. A nested Json.NET converter writes a color as an object with
 * one numeric property and reads it back the same way.
 */
namespace WelreLio.Utilities
{
    using System;
    using System.Text.RegularExpressions;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    [JsonConverterAttribute(typeof(ArgbColorJsonConverter))]
    public struct ArgbColor
    {
        /// <summary>
        /// Layout is alpha in bits 24–31, then red, green and blue down to bits 0–7; the A, R, G
        /// and B getters each shift and truncate to one byte.
        /// </summary>
        private long Argb { get; set; }

        public class ArgbColorJsonConverter: JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(ArgbColor).IsAssignableFrom(objectType);
            }

            /// <summary>
            /// The color comes from one property read as a long, so the other properties of the
            /// JSON object are ignored.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JObject jObject = JObject.Load(reader);

                return new ArgbColor()
                {
                    Argb = jObject[Decode("]suUB", "æ4{t\u0086ØÓÂ")].Value<long>()
                };
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                ArgbColor color = (ArgbColor)value;

                writer.WriteStartObject();

                writer.WritePropertyName(Decode("2\n\u001E\u000Cå", "\nT{\u008AV;«ÛãLÒ`\u00A0"));
                serializer.Serialize(writer, color.Argb);

                writer.WriteEndObject();
            }

            /// <summary>
            /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's
            /// first four characters; only those four key characters affect the result.
            /// </summary>
            private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
        }

        /// <summary>
        /// Trims the text and matches it against a pattern with three named groups, which become
        /// red, green and blue. A mismatch returns the fallback, but matched values outside 0–255
        /// still throw from FromArgb.
        /// </summary>
        public static ArgbColor ParseRgb(string text, ArgbColor fallback)
        {
            Regex      regex     = new Regex(DecodeString("}q\u007FxX\reh\u001B=jt\\V#F$¶\u00A0\u00ADÆÙ\u0098\u009C\u0084Ãì\u0090\u00A0åÍ´\u009CÉÕ:0T$z\u0018\u0002\u000F`?z~j\u001DN2\u0006C¯Öâ§·\u0099\u0091ö\u0085\u0099ùýî\u0083\u009EÝßÉ\u007F Ld!y\u0005", ""));
            System.Text.RegularExpressions.Match match=  regex.Match(text.Trim());
            if (!match.Success)
                return fallback;

            int red = int.Parse(match.Groups[DecodeString(",", "¯6ESÓÓ&çSzmñ,êº×")].Value);
            int green  = int.Parse(match.Groups[DecodeString("\t", "½q\u009F\u007FaÜ")].Value);
            int blue    = int.Parse(match.Groups[DecodeString("%", "")].Value);

            return FromArgb(red, green, blue);
        }

        public static ArgbColor ParseHex(string text, ArgbColor fallback)
        {
            // Accepts only '#' followed by exactly six characters; anything else returns the
            // fallback.
            if (text.Length != 7 || text[0] != '#')
                return fallback;

            long value = -1;

            // The six characters after '#' are parsed as hex with a fixed prefix in front, and
            // then split into channels by FromArgb(int).
            if (long.TryParse(DecodeString("ëò", "8GêC\u0015duÙ!¹s") + text.Substring(1, text.Length - 1), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out value))
                return FromArgb((int)value);

            return fallback;
        }

        public static ArgbColor FromArgb(int red, int green, int blue)
        {
            return FromArgb(255, red, green, blue);
        }

        public static ArgbColor FromArgb(int alpha, int red, int green, int blue)
        {
            CheckArgb(alpha, red, green, blue);

            return new ArgbColor()
            {
                Argb = (alpha << 24) + (red << 16) + (green << 8) + blue
            };
        }

        public int ToRgb()
        {
            // Drops the alpha byte, so 0xFF87CEFA gives 0x87CEFA.
            return ((int)Argb) & 0xffffff;
        }

        public int ToArgb()
        {
            return ((int)Argb);
        }

        public static ArgbColor FromArgb(int alpha, ArgbColor baseColor)
        {
            return FromArgb(alpha, baseColor.R, baseColor.G, baseColor.B);
        }

        /// <summary>
        /// Each byte is masked before validation, so no channel can fail CheckArgb. For example,
        /// 0x87CEFA gives alpha 0, red 135, green 206 and blue 250.
        /// </summary>
        public static ArgbColor FromArgb(int argb)
        {
            return FromArgb((argb >> 24) & 0xff, (argb >> 16) & 0xff, (argb >> 8) & 0xff, argb & 0xff);
        }

        public static ArgbColor FromArgb(uint argb)
        {
            return FromArgb((int)argb);
        }

        private static string DecodeString(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }

        /// <summary>
        /// Two colors are equal exactly when their packed values match, so colors that differ only
        /// in alpha are unequal.
        /// </summary>
        public static bool operator ==(ArgbColor left, ArgbColor right)
        {
            if (left.Argb != right.Argb)
                return false;

            return true;
        }

        public static bool operator !=(ArgbColor left, ArgbColor right)
        {
            return !(left == right);
        }

        public byte A
        {
            get { return (byte)(Argb >> 24); }
        }

        public byte R
        {
            get { return (byte)(Argb >> 16); }
        }

        public byte G
        {
            get { return (byte)(Argb >> 8); }
        }

        public byte B
        {
            get { return (byte)Argb; }
        }

        public override bool Equals(object obj)
        {
            // Any other type, including null, compares unequal.
            if (!(obj is ArgbColor))
                return false;

            ArgbColor other = (ArgbColor)obj;

            return (this == other);
        }

        public override int GetHashCode()
        {
            return Argb.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(DecodeString("", "}wÌ*²Éïß"), A, R, G, B);
        }

        public string ToHexString()
        {
            // Writes red, green and blue as two uppercase hex digits each and leaves out alpha.
            return DecodeString("\u0098", "½MÚÕ*H")+$"{R:X2}{G:X2}{B:X2}";
        }

        public string ToRgbaString(double alpha)
        {
            // Uses the caller's alpha in place of A, formatted with the current culture.
            return DecodeString("", "")+ $"{R}" + DecodeString("ø", "")+$"{G}" + DecodeString("\u0093", "")+$"{B}" + DecodeString("á", "")+$"{alpha}" + DecodeString("ÿ", "");
        }

        /// <summary>
        /// Checks red, then green, then blue, and throws for the first channel outside 0–255.
        /// </summary>
        private static void CheckRgb(int red, int green, int blue)
        {
            if (red > 255 || red < 0)
                throw CreateColorArgumentException(red, DecodeString("!?\u0005", "Þç>NTÍóá"));

            if (green > 255 || green < 0)
                throw CreateColorArgumentException(green, DecodeString("HDX!%", "ð@Ù$¬»\u0013E-"));

            if (blue > 255 || blue < 0)
                throw CreateColorArgumentException(blue, DecodeString("{LRK", ""));
        }

        private static ArgumentException CreateColorArgumentException(int value, string name)
        {
            return new ArgumentException(string.Format(DecodeString("", "f\"ß\u008E\u0002") + DecodeString("", "·«î\u008B®;\u009Be¡Tà") + DecodeString("\u008Cßß²»ï¢µ\u0085\u0085Ò\u0096s(jghEG\u0012M/g|`iM", "\u0080#·Q\u0017Ï"), value, name));
        }

        private static void CheckArgb(int alpha, int red, int green, int blue)
        {
            // Alpha is checked before the RGB channels, so a bad alpha is reported even when the
            // other channels are also bad.
            if (alpha > 255 || alpha < 0)
                throw CreateColorArgumentException(alpha, DecodeString("", "®ÇP\"T¾o\u001D÷3\u00183Q2"));

            CheckRgb(red, green, blue);
        }

        public int Brightness
        {
            get
            {
                // Takes a weighted root of the squared channels. The weights add up to 1, so white
                // gives 255, black gives 0, and pure red gives sqrt(65025 × 0.241) ≈ 125.
                return (int)Math.Sqrt(Math.Pow(R, 2) * .241 + Math.Pow(G, 2) * .691 + Math.Pow(B, 2) * .068);
            }
        }

        public static readonly ArgbColor Transparent    = FromArgb(0, 255, 255, 255);
        public static readonly ArgbColor White      = FromArgb(255, 255, 255, 255);
        public static readonly ArgbColor Black   = FromArgb(255, 0, 0, 0);
        public static readonly ArgbColor LightGray  = FromArgb(255, 211, 211, 211);
        /// <summary>
        /// The hex literal alone would give alpha 0, so it is passed through FromArgb(alpha,
        /// baseColor) to make it opaque.
        /// </summary>
        public static readonly ArgbColor LightSkyBlue  = FromArgb(255, FromArgb(0x87CEFA));
        public static readonly ArgbColor LimeGreen    = FromArgb(255, FromArgb(0x32CD32));
        public static readonly ArgbColor Yellow      = FromArgb(255, 255, 255, 0);
        public static readonly ArgbColor Blue = FromArgb(255, 0, 0, 255);
        public static readonly ArgbColor Red = FromArgb(255, 255, 0, 0);
        public static readonly ArgbColor Magenta = FromArgb(255, 255, 0, 255);
    }
}
