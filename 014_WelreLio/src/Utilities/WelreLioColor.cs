using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelreLio.Utilities
{
    /// <summary>
    /// Represents a RGBA color structure.
    /// </summary>
    [JsonConverter(typeof(WelreLioColor.ColorJsonConverter))]
    public struct WelreLioColor
    {
        private long PackedValue { get; set; }

        #region Constructors
        public static WelreLioColor ParseRgb(string text,
            WelreLioColor fallback)
        {
            var by = new Regex(Unscramble("95;<\u0014Q)Tßù®°\u00A0\u009Aÿ\u008Aàòäé\u008A¥ÔÀÀ\u0087+Uc(2y_\u000C\u0012~t\u0008h\u0006TFK$û¶¢¦á\u008AöÂ\u0087\u0093\u009A¾ëóÝÕ²É¥6 -FY\u0018\u001C\u0004Cl\u0010 e=A", "àxè\t\u0093+\\\u001A"));
            var match =
                by.Match(text.Trim());
            if (!match.Success)
            {
                return fallback;
            }

            var r = int.Parse(match.Groups[Unscramble("x", "9àËDÙ\u008CÌÈ")].Value);
            var g = int.Parse(match.Groups[Unscramble("è", "Ä'¹\n\u0006mßë")].Value);
            var b = int.Parse(match.Groups[Unscramble("f", "¾6Hæ\u0084¸é\u0085Òàµ8Ý:")].Value);

            return
                FromArgb(r, g, b);
        }

        public static WelreLioColor FromHex(string hex,
            WelreLioColor fallback)
        {
            if (hex.Length != 7 || hex[0] != '#')
            {
                return fallback;
            }

            long value = -1;
            if (long.TryParse(Unscramble("éð", "¸M\u001F\u008AÉAø8@=Ê") + hex.Substring(1,
                    hex.Length - 1), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out value))
            {
                return FromArgb((int)value);
            }
            else
            {
                return fallback;
            }
        }

        /// <summary>
        /// Creates a RGBA color based on the specified values.
        /// </summary>
        /// <param name="red">The red component value.</param>
        /// <param name="green">The green component value.</param>
        /// <param name="blue">The blue component value.</param>
        /// <returns>The new <see cref="WelreLioColor"/> created from the specified values.</returns>
        /// <exception cref="System.ArgumentException">Thrown when <paramref name="red"/> is not integer between 0 and 255</exception>
        /// <exception cref="System.ArgumentException">Thrown when <paramref name="green"/> is not integer between 0 and 255</exception>
        /// <exception cref="System.ArgumentException">Thrown when <paramref name="blue"/> is not integer between 0 and 255</exception>
        public static WelreLioColor FromArgb(int red,
            int green, int blue)
        {
            return
                FromArgb(255, red, green, blue);
        }

        /// <summary>
        /// Creates a RGBA color based on the specified values.
        /// </summary>
        /// <param name="alpha">The alpha component value.</param>
        /// <param name="red">The red component value.</param>
        /// <param name="green">The green component value.</param>
        /// <param name="blue">The blue component value.</param>
        /// <returns>The new <see cref="WelreLioColor"/> created from the specified values.</returns>
        /// <exception cref="System.ArgumentException">Thrown when <paramref name="alpha"/> is not integer between 0 and 255</exception>
        /// <exception cref="System.ArgumentException">Thrown when <paramref name="red"/> is not integer between 0 and 255</exception>
        /// <exception cref="System.ArgumentException">Thrown when <paramref name="green"/> is not integer between 0 and 255</exception>
        /// <exception cref="System.ArgumentException">Thrown when <paramref name="blue"/> is not integer between 0 and 255</exception>
        public static WelreLioColor FromArgb(int alpha,
            int red,
            int green, int blue)
        {
            ValidateArgb(alpha, red, green, blue);
            return new WelreLioColor
            {
                PackedValue =
                    (alpha << 24) +
                    (red << 16) +
                    (green << 8) +
                    blue
            };
        }

        /// <summary>
        /// Transparent white color.
        /// </summary>
        public static readonly WelreLioColor TransparentWhite =
            FromArgb(0, 255, 255, 255);

        /// <summary>
        /// White color.
        /// </summary>
        public static readonly WelreLioColor White =
            FromArgb(255, 255, 255, 255);

        /// <summary>
        /// Black color.
        /// </summary>
        public static readonly WelreLioColor Black =
            FromArgb(255, 0, 0, 0);

        /// <summary>
        /// The default light gray color.
        /// </summary>
        public static readonly WelreLioColor LightGray =
            FromArgb(255, 211, 211, 211);

        /// <summary>
        /// The default soft blue color.
        /// </summary>
        public static readonly WelreLioColor LightSkyBlue =
            FromArgb(255, FromArgb(8900346));

        public static readonly WelreLioColor LimeGreen =
            FromArgb(255, FromArgb(3329330));

        public static readonly WelreLioColor Yellow =
            FromArgb(255, 255, 255, 0);

        public static readonly WelreLioColor Blue =
            FromArgb(255, 0, 0, 255);
        public static readonly WelreLioColor Red =
            FromArgb(255, 255, 0, 0);
        public static readonly WelreLioColor Magenta =
            FromArgb(255, 255, 0, 255);
        #endregion
        public class ColorJsonConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(WelreLioColor).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType,
                object existingValue, JsonSerializer serializer)
            {
                var jobject = Newtonsoft.Json.Linq.JObject.Load(reader);

                var result = new WelreLioColor
                {
                    PackedValue = jobject[Unscramble("\u009F±»«\u0080", "ÄÅÝa\r")].Value<long>()
                };

                return result;
            }

            public override void WriteJson(JsonWriter writer,
                object value, JsonSerializer serializer)
            {
                var v = (WelreLioColor)value;
                writer.WriteStartObject();
                writer.WritePropertyName(Unscramble("Ôèüâû", "æ\u0096Ç="));
                serializer.Serialize(writer, v.PackedValue);
                writer.WriteEndObject();
            }

            private static string Unscramble(string text, string key)
            {
                char c = (char)(key[0]
                    + key[1]
                    + key[2]
                    + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ ((c + i * 7) % 255));
                }
                return new string(chars);
            }
        }

        #region Properties

        /// <summary>
        /// Gets the RGB value of this color without its alpha component.
        /// </summary>
        public int GetRgb()
        {
            return (int)PackedValue & 0x00ffffff;
        }

        /// <summary>
        /// Gets the packed value of this instance.
        /// </summary>
        public int GetPackedValue()
        {
            return (int)PackedValue;
        }
        #endregion


        #region Internal Structure

        #region Methods

        /// <summary>
        /// Creates a color from the specified alpha value and the RGB values of another color.
        /// </summary>
        /// <returns>The new <see cref="WelreLioColor"/> with the specified alpha value.</returns>
        public static WelreLioColor FromArgb(
            int alpha,
            WelreLioColor color)
        {
            return
                FromArgb(alpha,
                    (int)color.R,
                    (int)color.G,
                    (int)color.B);
        }

        /// <summary>
        /// Creates a RGBA color based on the specified a packed hexadecimal value.
        /// </summary>
        /// <param name="value">The packed color value from which to create this instance.</param>
        /// <returns>The new <see cref="WelreLioColor"/> created from the specified packed value.</returns>
        public static WelreLioColor FromArgb(int value)
        {
            return
                FromArgb((value >> 24) & 0xFF,
                    (value >> 16) & 0xFF,
                    (value >> 8) & 0xFF, value & 0xFF);
        }

        /// <summary>
        /// Creates a RGBA color based on the specified a packed hexadecimal value.
        /// </summary>
        /// <param name="value">The packed color value from which to create this instance.</param>
        /// <returns>The new <see cref="WelreLioColor"/> created from the specified packed value.</returns>
        public static WelreLioColor FromArgb(uint value)
        {
            return FromArgb((int)value);
        }


        /// <summary>
        /// Determines whether the specified object is an equal color.
        /// </summary>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (!(obj is WelreLioColor))
            {
                return false;
            }
            var other = (WelreLioColor)obj;
            return this == other;
        }

        /// <summary>
        /// Gets the hash code for this color.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return PackedValue.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="WelreLioColor"/>.
        /// </summary>
        public override string ToString()
        {
            return string.Format(Unscramble("Áæüøì\u0085÷ò\u0087ºø²úý¶Ö\u0089È|$/Q _\u0019O\u0015`\u0005s.o\u001E7", ""),
                A, R, G, B);
        }

        /// <summary>
        /// Returns the Hexadecimal representation of a color.
        /// </summary>
        /// <returns>Formats the byte values in hexidecimal.</returns>
        public string ToHexString()
        {
            return Unscramble("È", "\u001D(°õ\u0006Ä-") +
                   $"{R:X2}{G:X2}{B:X2}";
        }

        /// <summary>
        /// Returns the RGB color description of a color.
        /// </summary>
        /// <returns>Formats the byte values in RGB.</returns>
        public string ToRgbaString(double alpha)
        {
            return
                Unscramble("\u000Câîò²", "Î`bì\u0018|l'D\u0003q\u0095©<") + $"{R}" +
                        Unscramble("\u000F", "Ùâa\u0005t\u0082") +
                        $"{G}" + Unscramble("/", "sû|\u0017") +
                        $"{B}" + Unscramble("5", "") +
                        $"{alpha}" +
                        Unscramble("ã", "\r\u000FDjÌEè|");
        }
        #endregion


        private static void ValidateRgb(int red, int green,
            int blue)
        {
            if (red > 255 || red < 0)
            {
                throw CreateArgumentException(red, Unscramble("I'-", "Õ_\u0097nXÅdF®fÇ"));
            }
            else if (green > 255 || green < 0)
            {
                throw CreateArgumentException(green, Unscramble("", "çlñ!\u001BÔ³ç\u0010ñ\u0090"));
            }
            else if (blue > 255 || blue < 0)
            {
                throw CreateArgumentException(blue, Unscramble("05\u0015\u0002", ""));
            }
        }



        private static ArgumentException CreateArgumentException(int value,
            string componentName)
        {
            return
                new ArgumentException(
                    string.Format(Unscramble("9^\u001CN\u001Da!<v3\u000B\u001FR\u0018\u00A0ñïùõÇ", "*d4[\u0001")
                        + Unscramble("", "") + Unscramble("", "ñyHÅ?"), value, componentName));
        }

        /// <summary>
        /// Validates that each component is in [0..255].
        /// </summary>
        /// <exception cref="System.ArgumentException">Thrown when a component is out of range.</exception>
        private static void ValidateArgb(int alpha, int red, int green, int blue)
        {
            if (alpha > 255 || alpha < 0)
            {
                throw CreateArgumentException(alpha, Unscramble("\\(;:8", ""));
            }
            ValidateRgb(red, green, blue);
        }
        public int Brightness
        {
            get
            {
                return
                    (int)System.Math.Sqrt((System.Math.Pow(R, 2) * 0.241 +
                                   System.Math.Pow(G, 2) * 0.691 +
                                   System.Math.Pow(B, 2) * 0.068));
            }
        }

        public byte A => (byte)(PackedValue >> 24);
        private static string Unscramble(string text, string key)
        {
            char c = (char)(key[0]
                + key[1]
                + key[2]
                + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((c + i * 7) % 255));
            }
            return new string(chars);
        }
        public byte R => (byte)(PackedValue >> 16);
        public byte G => (byte)((PackedValue & 0xffff) >> 8);
        public byte B => (byte)(PackedValue & ((1 << 8) - 1));

        /// <summary>
        /// Determines whether two colors are equal.
        /// </summary>
        /// <returns></returns>
        public static bool operator ==(WelreLioColor left,
            WelreLioColor right)
        {
            if (left.PackedValue != right.PackedValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determines whether two colors are different.
        /// </summary>
        /// <returns></returns>
        public static bool operator !=(WelreLioColor left,
            WelreLioColor right)
        {
            return !(left == right);
        }
        #endregion
    }
}
