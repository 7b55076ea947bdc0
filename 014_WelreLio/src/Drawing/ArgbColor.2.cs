/*
 * Represents a colour as one packed 32-bit ARGB number, with factories, channel accessors, text
 * formats and a JSON converter. Each factory ends in FromArgb(alpha, red, green, blue), which
 * range-checks the four channels and packs them into the private Value. The A, R, G and B
 * properties, equality, hashing and all output formats read back from that single number. Literal
 * strings used as names, patterns and templates are produced at run time by Unscramble rather than
 * written directly.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio.Drawing
{
    [JsonConverter(typeof(ArgbColorConverter))]
    public struct ArgbColor
    {
        /// <summary>
        /// Lets Json.NET read and write the colour as an object with one property holding the
        /// packed number.
        /// </summary>
        public class ArgbColorConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(ArgbColor).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // The whole object is loaded first, so any extra properties in it are ignored.
                JObject jo = JObject.Load(reader);
                // The stored long is copied into Value without a range check.
                return new ArgbColor
                {
                    Value = jo[Unscramble("\u0090¬¸®\u0087", "à£á`ô*|»\u008Ai³\u009B\u0003´[62¦ã")].Value<long>()
                };
            }

            /// <summary>
            /// Same routine as the struct's own Unscramble, kept inside the converter.
            /// </summary>
            private static string Unscramble(string data, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] cipher = data.ToCharArray();
                for (int i = 0; i < cipher.Length; i++)
                {
                    cipher[i] = (char)(cipher[i] ^ (int)((seed + (i * 7)) % 255));
                }
                return new string(cipher);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // The value is written as an object with one property, the counterpart of
                // ReadJson.
                ArgbColor color = (ArgbColor)value;
                writer.WriteStartObject();
                writer.WritePropertyName(Unscramble("", "üv\u0083â¹ \u0080L¾"));
                serializer.Serialize(writer, color.Value);
                writer.WriteEndObject();
            }
        }

        /// <summary>
        /// Holds the int built by FromArgb, sign-extended to long, so an opaque colour is stored as
        /// a negative number.
        /// </summary>
        private long Value { get; set; }

        /// <summary>
        /// Returns defaultColor when the trimmed text does not match the pattern. Otherwise it
        /// reads three named groups and builds an opaque colour, which throws ArgumentException
        /// when a number is above 255.
        /// </summary>
        public static ArgbColor FromRgbString(string text, ArgbColor defaultColor)
        {
            Regex regex = new Regex(Unscramble("|r~\u007FY\u000Ed\u0017\u001A>ks]U\"I%µ¡ªÇÚ\u0099\u0083\u0085Àí\u0097¡æÌ»\u009DÊÔ;7U'{\u0017\u0003\u000Ca8{}k\"O1\u0007D®Õã¨¶\u009A\u0090ñ\u0084\u009Aøâï\u0080\u009FÚÞÊ|!Se\"x\u0002", "{Ü\u009F\u0016]b"));
            Match match = regex.Match(text.Trim());
            if (!match.Success)
                return defaultColor;
            int r = int.Parse(match.Groups[Unscramble("ð", "1ß¥ë¹\u008FÛ\u0007È\u0095·¼cz\u00AD")].Value);
            int gr = int.Parse(match.Groups[Unscramble("¥", "")].Value);
            int b = int.Parse(match.Groups[Unscramble("\u00A0", "v\u0099\u001E´")].Value);
            return FromArgb(r, gr, b);
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) % 255, where seed is the sum of the key's first
        /// four characters, so the result is as long as data.
        /// </summary>
        private static string Unscramble(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] cipher = data.ToCharArray();
            for (int i = 0; i < cipher.Length; i++)
            {
                cipher[i] = (char)(cipher[i] ^ (int)((seed + (i * 7)) % 255));
            }
            return new string(cipher);
        }

        public static ArgbColor FromHex(string hex, ArgbColor defaultColor)
        {
            // Only a '#' followed by six characters gets past this check.
            if (hex.Length != 7 || hex[0] != '#')
                return defaultColor;
            Int64 parsed = -1;
            // The parsed number goes through FromArgb(int), so its top byte becomes the alpha and
            // the remaining bytes become R, G and B.
            if (Int64.TryParse(Unscramble("âí", "ç¦«¯Þ¹¼Ù±Ì") + hex.Substring(1, hex.Length - 1), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out parsed))
                return FromArgb((int)parsed);
            return defaultColor;
        }

        /// <summary>
        /// Alpha is fixed at 255, so the result is opaque.
        /// </summary>
        public static ArgbColor FromArgb(int red, int green, int blue)
        {
            return FromArgb(255, red, green, blue);
        }

        // Gap: SkiaImageManager (007) asks for an opaque colour under this name.
        public static ArgbColor FromRgb(int red, int green, int blue) => FromArgb(red, green, blue);

        /// <summary>
        /// Packs the channels by shifting. For (255, 255, 0, 0), 255&lt;&lt;24 wraps to -16777216,
        /// and adding 16711680 gives -65536 (0xFFFF0000).
        /// </summary>
        public static ArgbColor FromArgb(int alpha, int red, int green, int blue)
        {
            CheckArgb(alpha, red, green, blue);
            return new ArgbColor
            {
                Value = (alpha << 24) + (red << 16) + (green << 8) + blue
            };
        }

        /// <summary>
        /// Truncates Value back to the packed 32-bit form. For -65536 the result is 0xFFFF0000.
        /// </summary>
        public int ToArgb()
        {
            return (int)Value;
        }


        /// <summary>
        /// Keeps the base colour's R, G and B and replaces only its alpha.
        /// </summary>
        public static ArgbColor FromArgb(int alpha, ArgbColor baseColor)
        {
            return FromArgb(
                alpha,
                baseColor.R,
                baseColor.G,
                baseColor.B
                );
        }

        /// <summary>
        /// Masking each shifted byte to 0..255 means CheckArgb can never throw on this path.
        /// </summary>
        public static ArgbColor FromArgb(int argb)
        {
            return FromArgb(
                ((argb >> 24) & 0xFF),
                ((argb >> 16) & 0xFF),
                ((argb >> 8) & 0xFF),
                ((argb) & 0xFF));
        }

        /// <summary>
        /// Reinterprets the bits, so 0xFF000000u keeps alpha 255.
        /// </summary>
        public static ArgbColor FromArgb(uint argb)
        {
            return FromArgb((int)argb);
        }

        /// <summary>
        /// Two colours are equal exactly when their packed numbers are equal. Equals and
        /// GetHashCode rely on this same rule.
        /// </summary>
        public static bool operator ==(ArgbColor left, ArgbColor right)
        {
            if (left.Value != right.Value)
            {
                return false;
            }
            return true;
        }

        public static bool operator !=(ArgbColor left, ArgbColor right)
        {
            return !(left == right);
        }

        public byte A
        {
            // The arithmetic shift of a negative Value still leaves the alpha in the low byte. For
            // -65536 the cast gives 255.
            get { return (byte)(Value >> 24); }
        }

        public byte R
        {
            get { return (byte)(Value >> 16); }
        }

        public byte G
        {
            get { return (byte)(Value >> 8); }
        }

        public byte B
        {
            get { return (byte)(Value); }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ArgbColor))
            {
                return false;
            }
            ArgbColor other = (ArgbColor)obj;
            return (this == other);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            // Formats the channels in A, R, G, B order into a template from Unscramble.
            return (string.Format(Unscramble("\\IA[Ib\u0012\u0011j%U\u0011_ZÓµô§à\u0088\u008Bõ\u0084»õ³ùü¡×\u008AË}Z", "\u0080¶\"ÅÍõNÑ\u001C"), A, R, G, B));
        }

        /// <summary>
        /// Writes R, G and B as two uppercase hex digits each, so alpha is lost. LimeGreen gives
        /// 32CD32 after the prefix.
        /// </summary>
        public string ToHexString()
        {
            return Unscramble("Á", "<ôZW\n\u0093ÖI·Ö\"") + string.Format("{0:X2}{1:X2}{2:X2}",
                R, G, B);
        }

        /// <summary>
        /// The caller's alpha is written instead of A. The values pass through string.Format, so
        /// the current culture decides the decimal separator.
        /// </summary>
        public string ToRgbaString(double alpha)
        {
            return Unscramble("\"0<\u0004D", "2$#ÖxA\u001E\u0093\u00ADaÃã") + string.Format("{0}", R) +
                   Unscramble("|", "í\u009DrR\r\u009A:") + string.Format("{0}", G) +
                   Unscramble("\u008F", "") + string.Format("{0}", B) +
                   Unscramble("¨", "G\u00188ìO\u0097ýle") + string.Format("{0}", alpha) + Unscramble("\u001C", ":ßÇSF´¬\u00A0¿");
        }

        /// <summary>
        /// Checks red, then green, then blue, and throws for the first channel outside 0..255.
        /// </summary>
        private static void CheckRgb(int red, int green, int blue)
        {
            if (red > 255 || red < 0)
                throw CreateColorArgumentException(red, Unscramble("Ær²¾¹\u00A0\u0016iO¿\"b", "\u0088R»½÷¹Í\u00881Ð|"));
            if (green > 255 || green < 0)
                throw CreateColorArgumentException(green, Unscramble("áÿñþÌ", "äÙÐÃÝûòÌè¼"));
            if (blue > 255 || blue < 0)
                throw CreateColorArgumentException(blue, Unscramble("ÕÒ°©", "Àeá¯¸"));
        }

        private static ArgumentException CreateColorArgumentException(int value, string component)
        {
            // The message template is three unscrambled pieces, and the offending value and the
            // channel name are its format arguments.
            return new ArgumentException(string.Format(
                    Unscramble("\u009Cép\u008A¢Ñç»¨¤Ãí", ";Gî+\u0089¯Z\u0080vÙ\u0089\u009Ci!à\u00A0U") +
                    Unscramble("&{uwWL\u0010QQ7lt!P\u0015HX]£ð£ä\u0087\u0087ÝÝÓ¶¦µø½\u0083Í\u0093\u0089fke}m\u0006BF\u001B'8%62E\u0018\u001CZ±¨îøù", "%\u001A1\u0095ÛøtºÎV¾sÇ") +
                    Unscramble("Ó\u0096gzc7jMM]\u001A.:o3,\u0011\n\u001EYôè®§©\u0096\u0084", ""),
                value, component));
        }

        /// <summary>
        /// Alpha is checked before the other channels, so it is reported first when several are out
        /// of range.
        /// </summary>
        private static void CheckArgb(int alpha, int red, int green, int blue)
        {
            if (alpha > 255 || alpha < 0)
                throw CreateColorArgumentException(alpha, Unscramble("\u0012\u0016ñàî", "e\t\u0016îÄØ:u\u0082õ{"));
            CheckRgb(red, green, blue);
        }

        public int Brightness
        {
            get
            {
                // Weights the squared channels by 0.241, 0.691 and 0.068, which sum to 1. White
                // gives sqrt(65025) = 255, and pure red gives sqrt(15671), about 125.
                return (int)(int)(Math.Sqrt(Math.Pow(R, 2.0) * .241 + Math.Pow(G, 2.0) * .691 + Math.Pow(B, 2.0) * .068));
            }
        }

        /// <summary>
        /// Fully transparent, but R, G and B are 255, so it is not equal to Empty.
        /// </summary>
        public static readonly ArgbColor Transparent = FromArgb(0, 255, 255, 255);
        public static readonly ArgbColor White = FromArgb(255, 255, 255, 255);
        public static readonly ArgbColor Black = FromArgb(255, 0, 0, 0);
        public static readonly ArgbColor LightGray = FromArgb(255, 211, 211, 211);
        /// <summary>
        /// 0x87cefa unpacks with alpha 0, and the outer call raises it to 255, keeping R 0x87, G
        /// 0xCE and B 0xFA.
        /// </summary>
        public static readonly ArgbColor SkyBlue = FromArgb(255, FromArgb(0x87cefa));
        public static readonly ArgbColor LimeGreen = FromArgb(255, FromArgb(0x32cd32));
        public static readonly ArgbColor Yellow = FromArgb(255, 255, 255, 0);
        public static readonly ArgbColor Blue = FromArgb(255, 0, 0, 255);
        public static readonly ArgbColor Red = FromArgb(255, 255, 0, 0);
        public static readonly ArgbColor Magenta = FromArgb(255, 255, 0, 255);
        // Gap: SkiaImageManager (007) answers this for a missing bitmap: no colour (all channels 0).
        public static readonly ArgbColor Empty;
    }
}
