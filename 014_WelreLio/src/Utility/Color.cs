/*
 * A color value packs four 0–255 channels (alpha, red, green, blue) into one number, high byte
 * first. Every FromArgb overload ends in the four-channel version, which range-checks each channel
 * and builds the packed value. Parsing, formatting, equality, hashing and the JSON converter all
 * read or write only that packed value. Regex patterns, group names, format strings and JSON
 * property names are rebuilt at run time by a character transform rather than kept as literals.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Text.RegularExpressions;

namespace WelreLio.Utility
{
    /// <summary>
    /// Newtonsoft.Json uses the nested converter for every Color, so serialized colors carry the
    /// packed number rather than the channel properties.
    /// </summary>
    [JsonConverter(typeof(Color.ColorJsonConverter))]
    public struct Color
    {
        public static readonly Color Transparent = FromArgb(0, 255, 255, 255);

        public static readonly Color White = FromArgb(255, 255, 255, 255);

        public static readonly Color Black = FromArgb(255, 0, 0, 0);

        public static readonly Color LightGray = FromArgb(255, 211, 211, 211);

        /// <summary>
        /// 8900346 is 0x87CEFA, which splits into A=0, R=135, G=206, B=250; the outer call then
        /// replaces alpha with 255.
        /// </summary>
        public static readonly Color LightSkyBlue = FromArgb(255, FromArgb(8900346));

        /// <summary>
        /// 3329330 is 0x32CD32, giving R=50, G=205, B=50 with alpha forced to 255.
        /// </summary>
        public static readonly Color LimeGreen = FromArgb(255, FromArgb(3329330));

        public static readonly Color Yellow = FromArgb(255, 255, 255, 0);

        public static readonly Color Blue = FromArgb(255, 0, 0, 255);

        public static readonly Color Red = FromArgb(255, 255, 0, 0);

        public static readonly Color Magenta = FromArgb(255, 255, 0, 255);

        /// <summary>
        /// The value is built from an int shift expression, so any alpha of 128 or more makes the
        /// int negative, and it is sign-extended into the long; white is stored as -1. The channel
        /// getters still work because they shift and mask.
        /// </summary>
        private long Value { get; set; }

        public static Color ParseRgb(string text, Color fallback)
        {
            Regex x = new Regex(Decode("\ráïÈè\u009Dõ\u0098ëÍúäìæ³Ö´ÆÐ<Qh+\r\u001BR\u001Fa7t~\u0005\u0013XFJ@Ä´Ê¨²\u009FðÏ\u008Aîú\u00ADþ\u0082\u0096Óß¦q68(\"g\u0012h\nlq\u0012-lHX\u000FPÜô±Éµ", ""));
            // Only text the pattern rejects yields the fallback; a matched group that int.Parse
            // rejects, or a channel above 255, throws instead.
            Match w = x.Match(text.Trim());

            if (!w.Success)
                return fallback;

            int red = int.Parse(w.Groups[Decode("$", "")].Value);
            int green = int.Parse(w.Groups[Decode("J", "öÎþHr\u0085¬CÁ\u0010%«")].Value);
            int blue = int.Parse(w.Groups[Decode("\u0001", "(làÍ!æà\u0086ô;")].Value);
            return FromArgb(red, green, blue);
        }

        /// <summary>
        /// The input must be exactly '#' plus six characters. A fixed prefix is placed before the
        /// six digits, and the parsed number is cast to int and split into bytes, so the prefix
        /// supplies the top (alpha) byte. Any non-hex character makes TryParse fail and returns the
        /// fallback.
        /// </summary>
        public static Color ParseHex(string hex, Color fallback) =>
            hex.Length != 7 || hex[0] != '#' ? fallback :
            !long.TryParse(Decode("ju", "Ð\u0080ñèZ|Ýè\u001BÃä")
                + hex.Substring(1, hex.Length - 1),
                System.Globalization.NumberStyles.HexNumber,
                System.Globalization.CultureInfo.CurrentCulture,
                out long parsed) ? fallback :
            FromArgb((int)parsed);

        public static Color FromArgb(int red, int green, int blue) =>
            FromArgb(255, red, green, blue);

        public static Color FromArgb(int alpha, int red, int green, int blue)
        {
            CheckArgb(alpha, red, green, blue);
            // This is the only place a range-checked value is built. For example, alpha 255, red
            // 0, green 0, blue 255 packs to 0xFF0000FF.
            return new Color
            {
                Value = (alpha << 24) |
                    (red << 16) |
                    (green << 8) |
                    blue
            };
        }

        public int ToRgb()
        {
            // The mask drops alpha; Black gives 0 and White gives 0xFFFFFF.
            return ((int)Value) & 0xffffff;
        }

        public int ToArgb()
        {
            return (int)Value;
        }

        public static Color FromArgb(int alpha, Color baseColor) =>
            FromArgb(alpha, baseColor.R, baseColor.G, baseColor.B);

        /// <summary>
        /// Masking each byte keeps every channel within 0–255, so this overload never throws.
        /// </summary>
        public static Color FromArgb(int value) =>
            FromArgb((value >> 24) & 0xff, (value >> 16) & 0xff, (value >> 8) & 0xff, value & 0xff);

        /// <summary>
        /// The unchecked cast keeps the bits, so 0xFF0000FF still gives A=255, R=0, G=0, B=255.
        /// </summary>
        public static Color FromArgb(uint argb) => FromArgb((int)argb);

        public static bool operator ==(Color e1, Color e2)
        {
            return e1.Value == e2.Value;
        }

        public static bool operator !=(Color e1, Color e2)
        {
            return !(e1 == e2);
        }

        private static string Decode(string text, string key)
        {
            // Only the first four key characters count. Each output character is the input XOR
            // ((seed + 7i) % 255), a mask from 0 to 254. Applying the transform twice with the
            // same key restores the text. Example: a seed of 100 gives a mask of 114 at i = 2.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        public byte A { get { return (byte)((Value >> 24) & 0xff); } }
        public byte R { get { return (byte)((Value >> 16) & 0xff); } }
        public byte G { get { return (byte)((Value >> 8) & 0xff); } }
        public byte B { get { return (byte)(Value & 0xff); } }

        public override bool Equals(object obj)
        {
            if (!(obj is Color))
                return false;

            Color e2 = (Color)obj;

            return this == e2;
        }

        /// <summary>
        /// The hash comes from the same packed value that == compares, so equal colors hash alike.
        /// </summary>
        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString()
            => String.Format(Decode("óØÒª¾ó\u0081\u00A0Õ\u0094Æ\u0080),A'Z\u0019R\u001A\u001D\u0003v)k\u001DKN7Aø¹ìÅ",
            "ªp«éÇ·!æk"), A, R, G, B);
        /// <summary>
        /// Alpha is left out; only R, G and B appear, as two uppercase hex digits each.
        /// </summary>
        public string ToHexString() =>
            Decode("\u0085", "fÃÑªac\u0086×òýõ\u000B\u0096w") +
            $"{R:X2}{G:X2}{B:X2}";
        /// <summary>
        /// The alpha written is the argument, not the stored A channel.
        /// </summary>
        public string ToRgbaString(double alpha) =>
            Decode("õé÷ý\u008B", "§á\u008BrZ\u0011") +
            $"{R}" +
            Decode("á", "ïý^\u0081å") +
            $"{G}" +
            Decode("Å", "<2¨Ò\u0004eqêI!}i\u009A") +
            $"{B}" +
            Decode("M", "") +
            $"{alpha}" +
            Decode("²", "Ã|Ñ\u0089ÉßVï\u0082öÊiµ\u0088");

        /// <summary>
        /// The weights add up to 1.0, so the result stays between 0 and 255; White gives
        /// sqrt(65025) = 255 and Black gives 0, truncated to int.
        /// </summary>
        public int Brightness => (int)Math.Sqrt(
                (Math.Pow(R, 2) * 0.241) +
                (Math.Pow(G, 2) * 0.691) +
                (Math.Pow(B, 2) * 0.068));

        private static void CheckRgb(int red, int green, int blue)
        {
            if (red > 255 || red < 0)
                throw CreateColorArgumentException(red, Decode("òâê", "$â\u0017b\u0090\n"));

            if (green > 255 || green < 0)
                throw CreateColorArgumentException(green, Decode("", "|í¥Qè"));

            if (blue > 255 || blue < 0)
                throw CreateColorArgumentException(blue, Decode("¥¢\u00A0¹", ""));
        }

        private static ArgumentException CreateColorArgumentException(int value, string component)
            => new ArgumentException(String.Format(
                Decode("", "©zsT[ado\u000F")
                + Decode("7hD@F_a. $}C\u0010C\u0004§©®²ç\u0092×\u0096\u0098Ì®¢¡·\u0086É\u0092\u0092Þa\u007FqzVLB\u0017Q7l6+\u0014\t\u0003V\të«¢¹ÁÉÊ", "£Ê\u0080(s1+*")
                + Decode("\u008DØÞ±ºð£¶\u0084\u0082Ó\u0095p)ufkD@\u0013N.h}chJ", "c\"\u001F\t\u0016%m~´"),
                value, component));

        private static void CheckArgb(int alpha, int red, int green, int blue)
        {
            // Alpha is checked before the other channels, so only the first out-of-range channel
            // is reported.
            if (alpha > 255 || alpha < 0)
                throw CreateColorArgumentException(alpha, Decode("NZM,*", "\u000BdÞà\u0091^.\u0098"));
            CheckRgb(red, green, blue);
        }

        public class ColorJsonConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(Color).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JObject jObject = JObject.Load(reader);
                // The number is stored in Value unchanged, without FromArgb's range checks.
                return new Color
                {
                    Value = jObject[DecodeName("\u0015+=-:", "\u0014")].Value<long>()
                };
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                Color color = (Color)value;
                writer.WriteStartObject();
                writer.WritePropertyName(DecodeName("qOYI&", "O\\S(\u0014}"));
                // The long packed value is written, which may be negative for opaque colors.
                serializer.Serialize(writer, color.Value);
                writer.WriteEndObject();
            }

            private static string DecodeName(string text, string key)
            {
                // This is the same transform as Color.Decode.
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
                }
                return new string(chars);
            }
        }
    }
}
