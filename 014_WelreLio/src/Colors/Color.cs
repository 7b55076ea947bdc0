/*
 * Represents a 32-bit ARGB colour packed into one long and converts it to and from text and JSON.
 * Every FromArgb overload ends in the four-component overload, which checks each component against
 * 0–255 before packing them. ParseRgb and ParseHtml build colours from text and return the
 * caller's fallback when the text does not fit their pattern. The A, R, G and B properties,
 * equality and hashing all work from the packed value. A nested converter stores that value as the
 * single property of a JSON object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelreLio.ColorValues
{
    [JsonConverter(typeof(ColorJsonConverter))]
    public struct Color
    {
        /// <summary>
        /// Holds the int sum built in FromArgb, sign-extended, so any alpha of 128 or more gives a
        /// negative value; Black's 255 &lt;&lt; 24 is -16777216.
        /// </summary>
        long Argb { get; set; }

        /// <summary>
        /// Trims the text, matches it and parses three named groups, then takes alpha 255 through
        /// FromArgb(r, g, b); a matched number above 255 throws from CheckRgb instead of yielding
        /// the fallback.
        /// </summary>
        public static Color ParseRgb(string text, Color fallback)
        {
            Regex rx = new Regex(Unscramble("¿³¹¾\u009AÏ«ÖZ~+3\u001D\u0015b\teuaj\u0007\u001AYCE\0\u00AD×á¦\u008CûÝ\u008A\u0094üö\u0096æ\u0084ÖÀÍ¦x;=+b\u000FqG\u0004n\u0015#hvZP1DÚ¸¢¯Àß\u009A\u009E\u008A½î\u0092¦ã¿Ã", "E¼+\u00A0\u000E"));
            Match m = rx.Match(text.Trim());
            if (!m.Success)
            {
                return fallback;
            }
            int r = int.Parse(m.Groups[Unscramble("w", "Ê}Ñ\u000Bjq")].Value);
            int g = int.Parse(m.Groups[Unscramble("«", "e=\u001E,lò")].Value);
            int b = int.Parse(m.Groups[Unscramble("t", "\u008Dfå\\a")].Value);
            return FromArgb(r, g, b);
        }

        public static Color ParseHtml(string html, Color fallback)
        {
            // Accepts only '#' plus exactly six characters; any other length returns the fallback.
            if (html.Length != 7 || html[0] != '#')
            {
                return fallback;
            }

            long n = -1L;
            // HexNumber allows no sign or "0x", so a non-hex digit makes TryParse fail and returns
            // the fallback.
            if (long.TryParse(Unscramble("\u008B\u0092", "RÍy4P\n") + html.Substring(1, html.Length - 1), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out n))
            {
                // The cast keeps the low 32 bits, and FromArgb(int) reads alpha from bits 24–31 of
                // the parsed number.
                return FromArgb((int)n);
            }

            return fallback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Color"/> struct from the specified individual color values.
        /// </summary>
        /// <param name="r">Red value of color.</param>
        /// <param name="g">Green value of color.</param>
        /// <param name="b">Blue value of color.</param>
        /// <returns>Created <see cref="Color"/></returns>
        public static Color FromArgb(int r, int g, int b)
        {
            return FromArgb(255, r, g, b);
        }

        public static Color FromArgb(int a, int r, int g, int b)
        {
            // Validation must come first, because a component such as r = 256 would shift into the
            // alpha byte.
            CheckArgb(a, r, g, b);

            // Each part is 0–255, so + acts like bitwise OR here; the arithmetic is int and may
            // wrap to a negative value.
            return new Color
            {
                Argb = (a << 24) + (r << 16) + (g << 8) + b
            };
        }

        public int ToArgb()
        {
            // Casting back to int recovers exactly the bits that FromArgb packed.
            return (int)Argb;
        }

        public static Color FromArgb(int a, Color c)
        {
            // Replaces only the alpha and keeps the red, green and blue channels of c.
            return FromArgb(a, c.R, c.G, c.B);
        }

        public static Color FromArgb(int value)
        {
            // The mask after >> 24 removes sign extension, so 0x80FF0000 gives a = 128, r = 255.
            return FromArgb((value >> 24) & 0xFF, (value >> 16) & 0xFF, (value >> 8) & 0xFF, value & 0xFF);
        }

        public static Color FromArgb(uint value)
        {
            // The unchecked cast reinterprets the bits, so 0xFF000000u becomes -16777216 and alpha
            // 255.
            return FromArgb((int)value);
        }

        public static bool operator==(Color left, Color right)
        {
            // Compares all four channels, so Transparent and White differ only in alpha and are
            // unequal.
            return left.Argb == right.Argb;
        }

        public static bool operator!=(Color left, Color right)
        {
            return !(left == right);
        }

        public static readonly Color LightGray = FromArgb(255, 211, 211, 211);

        public static readonly Color Transparent = FromArgb(0, 255, 255, 255);

        public static readonly Color White = FromArgb(255, 255, 255, 255);

        public static readonly Color Black = FromArgb(255, 0, 0, 0);

        /// <summary>
        /// The inner int has a zero top byte, which gives alpha 0; the outer call then sets alpha
        /// 255.
        /// </summary>
        public static readonly Color LightSkyBlue = FromArgb(255, FromArgb(8900346));

        public static readonly Color LimeGreen = FromArgb(255, FromArgb(3329330));

        public static readonly Color Yellow = FromArgb(255, 255, 255, 0);

        public static readonly Color Blue = FromArgb(255, 0, 0, 255);

        public static readonly Color Red = FromArgb(255, 255, 0, 0);

        public static readonly Color Magenta = FromArgb(255, 255, 0, 255);

        /// <summary>
        /// ReadJson assigns Argb directly, so values read from JSON skip CheckArgb.
        /// </summary>
        public class ColorJsonConverter : JsonConverter
        {
            /// <summary>Determines whether this instance can convert the specified object type.</summary>
            /// <returns>true if this instance can convert the specified object type; otherwise, false.</returns>
            /// <param name="objectType">Type of the object.</param>
            public override bool CanConvert(Type objectType)
            {
                return typeof(Color).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // JObject.Load needs the current token to be an object.
                var val = JObject.Load(reader);

                return new Color
                {
                    Argb = val[Unscramble("Ûõ÷×Ì", "Ta'°¸+vð\u0012")].Value<long>()
                };
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var color = (Color)value;
                writer.WriteStartObject();
                writer.WritePropertyName(Unscramble(" \u001Cèþ÷", ""));
                serializer.Serialize(writer, color.Argb);
                writer.WriteEndObject();
            }

            static string Unscramble(string text, string key)
            {
                // Adds the first four key characters as ints and wraps the sum to 16 bits; the key
                // needs at least four characters.
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = text.ToCharArray();
                for (var i = 0; i < chars.Length; i++)
                {
                    // % binds tighter than ^, so each character is XORed with (seed + 7i) % 255,
                    // and applying the same key twice restores the text.
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }

                return new string(chars);
            }
        }

        /// <summary>
        /// The byte cast keeps the low 8 bits after an arithmetic shift, so a negative Argb still
        /// gives the right alpha.
        /// </summary>
        public byte A => (byte)(Argb >> 24);
        
        /// <summary>
        /// Uses the same algorithm as the converter's Unscramble.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public byte R => (byte)(Argb >> 16);
        public byte G => (byte)(Argb >> 8);
        public byte B => (byte)Argb;

        public override bool Equals(object obj)
        {
            // A null or any non-Color object returns false.
            if (!(obj is Color))
            {
                return false;
            }

            Color c = (Color)obj;

            return this == c;
        }

        public override int GetHashCode()
        {
            // Hashes the same packed value that == compares, which keeps equal colours hashing
            // alike.
            return Argb.GetHashCode();
        }

        public override string ToString()
        {
            // Passes the arguments in A, R, G, B order.
            return string.Format(Unscramble("N{wM[\u0010l\u007Fx7c'MH=K\u0006µö¾¹ç\u009AÕ\u0087Áïê\u0093å¤Õ\u0090©", ""), A, R, G, B);
        }

        public string ToHtml() // Converts to uppercase HTML Hex
        {
            // Omits alpha; R = 255, G = 0, B = 128 gives "FF0080" after the prefix.
            return Unscramble("\n", "") + string.Format("{0:X2}{1:X2}{2:X2}", R, G, B);
        }

        public string ToRgba(double alpha) // Formats to rgba
        {
            // Uses the alpha argument, not the stored A, and formats it with the current culture,
            // so 0.5 may print with a comma.
            return Unscramble("';\u0001\u000BY", "") + string.Format("{0}", R) + Unscramble("³", "") + string.Format("{0}", G) + Unscramble("@", "ºifá}aÒí\u0086") + string.Format("{0}", B) + Unscramble("\u0093", "he\u000CåÄ¨Ã*") + string.Format("{0}", alpha) + Unscramble("\u008E", ")l\u000B\u0007ÕýCsõDZ");
        }

        static void CheckRgb(int red, int green, int blue)
        {
            // Ranges are inclusive; checks run in red, green, blue order, and only the first
            // failing channel is reported.
            if (red > 255 || red < 0)
            {
                throw CreateColorArgumentException(red, Unscramble("\u0088gm", "¹3\u009Cqlh\u001B4"));
            }

            if (green > 255 || green < 0)
            {
                throw CreateColorArgumentException(green, Unscramble("ÈÄØ¡¥", ""));
            }

            if (blue > 255 || blue < 0)
            {
                throw CreateColorArgumentException(blue, Unscramble("¥¢\u00A0¹", "O<þ=L6"));
            }
        }

        static ArgumentException CreateColorArgumentException(int value, string component)
        {
            // Returns the exception without throwing it, so the callers throw it; the value and
            // component name fill the message's placeholders.
            return new ArgumentException(string.Format(Unscramble("p%U\u0011TZèû¯øòÐ\u008BÓ\u0099¶¦¢¼¸", "H\u0086u\u0013V¦¬") + Unscramble("\u0003\\PTJ#m24\u0010IW\u000COø«½º\u0086Ó\u009EË\u009Aä¸º¶\u0095\u008B\u008AÕ\u009Ea+ukEFZPNc%#x:\u0017\u0018\u0015\u0017¢ýÿ·®\u0085ÍÝÞ", "") + Unscramble("o:8\u0017\u0018R\rèæàµóÑ\u008AÔÉÊ§¡ô¯\u008DÉÂÂË(", ""), value, component));
        }

        static void CheckArgb(int alpha, int red, int green, int blue)
        {
            if (alpha > 255 || alpha < 0)
            {
                // Alpha is checked before the RGB channels.
                throw CreateColorArgumentException(alpha, Unscramble("\u0096\u008A", ""));
            }
            CheckRgb(red, green, blue);
        }

        /// <summary>
        /// Weights the squared channels with weights that sum to 1.0, so results run from 0 to 255
        /// and are truncated; pure red gives sqrt(65025 × .241) ≈ 125.
        /// </summary>
        public int Brightness => (int)System.Math.Sqrt(System.Math.Pow(R, 2) * .241 + System.Math.Pow(G, 2) * .691 + System.Math.Pow(B, 2) * .068);
    }
}
