/*
 * A colour value that packs alpha, red, green and blue into one number, with factories that
 * range-check each channel before packing and byte accessors that shift the channels back out.
 * Text parsers turn RGB strings and seven-character hex strings into colours, and return the
 * caller's fallback when the text does not match. The nested JSON converter writes and reads the
 * packed number as one object property, so equality, hashing and serialization all rest on that
 * single field.
 */
using System;
using Newtonsoft.Json.Linq;

namespace WelreLio.Drawing {
    [Newtonsoft.Json.JsonConverterAttribute(typeof(Color.ColorJsonConverter))]
    public struct Color {
        /// <summary>
        /// Holds the four channels as (alpha &lt;&lt; 24) + (red &lt;&lt; 16) + (green &lt;&lt; 8)
        /// + blue; only the FromArgb factories and ReadJson assign it.
        /// </summary>
        private long ArgbValue { get; set; }
        public static Color ParseRgb(string text, Color fallback)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(Decode("ÕÉ×à°õ\u008Dð\u0083\u0095ÒÜÄ?X/C/\u000B\u0014i@sec*w9\u001FLVÝû°¾¢\u0098ì\u008Câðê÷\u0088§ÒÆÂ\u0085)[}*0\u007FY\u000E\u0010\0z\u000Fj\0RDI*\u0005´\u00A0\u00A0ç\u0088ôÜ\u0089áí", "ó\u000C\u0019\u008EÙ"));
            // Surrounding whitespace is removed before matching, so padded input parses the same
            // as unpadded input.
            System.Text.RegularExpressions.Match match = regex.Match(text.Trim());
            if (!match.Success)
            {
                return fallback;
            }
            int red = int.Parse(match.Groups[Decode("Æ", "ß¯\u000Fõß©")].Value);
            int green = int.Parse(match.Groups[Decode("\\", "v\u00891é\u0082Hm9")].Value);
            int blue = int.Parse(match.Groups[Decode("Æ", "")].Value);
            // Alpha becomes 255 here, and a captured channel outside 0 to 255 throws
            // ArgumentException from CheckRgb rather than returning the fallback.
            return FromArgb(red, green, blue);
        }
        public static Color ParseHex(string hex, Color fallback)
        {
            // Only a '#' followed by exactly six characters gets past this check; anything else
            // returns the fallback without trying to parse.
            if (hex.Length != 7 || hex[0] != '#')
            {
                return fallback;
            }
            long parsed = -1L;
            if (long.TryParse(Decode("%,", "ð_ì&\u009Ek") + hex.Substring(1, hex.Length - 1), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out parsed))
            {
                // FromArgb(int) splits the parsed number into four bytes, taking the top byte as
                // alpha.
                return FromArgb((int)parsed);
            }
            return fallback;
        }
        public static Color FromArgb(int red, int green, int blue)
        {
            return FromArgb(255, red, green, blue);
        }
        public static Color FromArgb(int alpha, int red, int green, int blue)
        {
            CheckArgb(alpha, red, green, blue);
            // The sum is computed as an int, so when alpha is 128 or more the stored long is
            // negative; for example, opaque black becomes -16777216. The byte casts in A, R, G and
            // B still recover each channel.
            return new Color{ ArgbValue = (alpha << 24) + (red << 16) + (green << 8) + blue };
        }
        public int ToRgb()
        {
            // Masks off the alpha byte; for 0xFF87CEFA the result is 0x87CEFA.
            return (int)ArgbValue & 0xFFFFFF;
        }
        public int ToArgb()
        {
            return (int)ArgbValue;
        }
        public static Color FromArgb(int alpha, Color baseColor)
        {
            // Keeps the base colour's RGB but replaces its alpha, and CheckArgb still validates
            // the new alpha.
            return FromArgb(alpha, (int)baseColor.R, (int)baseColor.G, (int)baseColor.B);
        }
        private static string Decode(string text, string key)
        {
            // Sums the first four key characters into a seed. Each text character is then XORed
            // with (seed + 7 * index) % 255, so applying the same key again restores the input.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        public static Color FromArgb(int argb)
        {
            // For 0x87CEFA this gives alpha 0, red 135, green 206 and blue 250.
            return FromArgb((argb >> 24) & 0xFF, (argb >> 16) & 0xFF, (argb >> 8) & 0xFF, argb & 0xFF);
        }
        public static Color FromArgb(uint argb)
        {
            // In the default unchecked context the cast keeps the bit pattern, so the top byte
            // still becomes alpha.
            return FromArgb((int)argb);
        }
        public static bool operator ==(Color left, Color right)
        {
            // Equality compares only the packed value, and GetHashCode hashes that same value, so
            // the two stay consistent.
            if (left.ArgbValue != right.ArgbValue)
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
                return (byte)(ArgbValue >> 24);
            }
        }
        public byte R
        {
            get
            {
                return (byte)((ArgbValue >> 16));
            }
        }
        public byte G
        {
            get
            {
                return (byte)((ArgbValue >> 8));
            }
        }
        public byte B
        {
            get
            {
                return (byte)ArgbValue;
            }
        }
        public override bool Equals(object obj)
        {
            if (!(obj is Color))
            {
                return false;
            }
            Color other = (Color)obj;
            return this == other;
        }
        public override int GetHashCode()
        {
            return ArgbValue.GetHashCode();
        }
        public override string ToString()
        {
            // The format string is built by Decode and receives A, R, G and B as arguments 0 to 3.
            return string.Format(Decode("", "¯k!8ÏaÀ\u0019\u00A0"), A, R, G, B);
        }
        public string ToHex()
        {
            // Writes two uppercase hex digits per channel and leaves out alpha; for example, red
            // 255, green 0, blue 128 gives FF0080 after the prefix.
            return Decode("a", "") + $"{R:X2}{G:X2}{B:X2}";
        }
        public string ToRgba(double alpha)
        {
            // Uses the alpha argument instead of A and formats it with the current culture through
            // interpolation.
            return Decode("¢°¼\u0084Ä", "") + $"{R}" + Decode("µ", "") + $"{G}" + Decode("O", "ë¸iUÉ\u001F&") + $"{B}" + Decode("~", "") + $"{alpha}" + Decode("?", "S \u000C\u0096iÑ");
        }
        private static void CheckRgb(int red, int green, int blue)
        {
            if (red > 255 || red < 0)
            {
                throw CreateRangeException(red, Decode(".\u0006\u000E", "¿\u009BH¸½H(Mþ"));
            }
            if (green > 255 || green < 0)
            {
                throw CreateRangeException(green, Decode("\u000C\0\u001Cåé", ""));
            }
            if (blue > 255 || blue < 0)
            {
                throw CreateRangeException(blue, Decode("ÿÈÞ×", ""));
            }
        }
        private static ArgumentException CreateRangeException(int value, string name)
        {
            // Three decoded pieces are joined into one format string that receives the rejected
            // value and the channel name.
            return new ArgumentException(string.Format(Decode("ñ¦Ô\u0096ÕÙh{/xrP\u000BS\u00196&\"<8", "") + Decode("²ïÁËÛÐ\u009C¥¥£øø\u009DÜ\u0089Ü-*6c.[\n\u0014H*&%;:E\u000E\u0016Zæúê÷éÁÙ\u0092Ö²ç«¤©\u0082\u0086Ñ\u008Co'>5}MN", "") + Decode("ø³\u0083\u009E\u0087Ûwbpv?I_\u0014^3<1;~\u0011\u0003SH´½¡", "ók\u008BímÝ"), value, name));
        }
        private static void CheckArgb(int alpha, int red, int green, int blue)
        {
            if (alpha > 255 || alpha < 0)
            {
                throw CreateRangeException(alpha, Decode("", "µÕÏ\u0006ºRA\u009BºGh[M"));
            }
            CheckRgb(red, green, blue);
        }
        public int Brightness
        {
            get
            {
                // Each channel is squared and weighted before the square root. White gives 255,
                // black gives 0, and pure red gives sqrt(65025 × 0.241), which is about 125.
                return (int)(Math.Sqrt(Math.Pow(R, 2) * 0.241 +
                    Math.Pow(G, 2) * 0.691 +
                    Math.Pow(B, 2) * 0.068));
            }
        }
        public static readonly Color Transparent = FromArgb(0, 255, 255, 255);
        public static readonly Color White = FromArgb(255, 255, 255, 255);
        public static readonly Color Black = FromArgb(255, 0, 0, 0);
        public static readonly Color LightGray = FromArgb(255, 211, 211, 211);
        /// <summary>
        /// FromArgb(0x87CEFA) yields alpha 0, so the outer call replaces it with 255.
        /// </summary>
        public static readonly Color LightSkyBlue = FromArgb(255, FromArgb(0x87CEFA));
        public static readonly Color LimeGreen = FromArgb(255, FromArgb(0x32cd32));
        public static readonly Color Yellow = FromArgb(255, 255, 255, 0);
        public static readonly Color Blue = FromArgb(255, 0, 0, 255);
        public static readonly Color Red = FromArgb(255, 255, 0, 0);
        public static readonly Color Magenta = FromArgb(255, 255, 0, 255);

        public class ColorJsonConverter : Newtonsoft.Json.JsonConverter
        {
            public override bool CanConvert(System.Type objectType)
            {
                return typeof(Color).IsAssignableFrom(objectType);
            }
            public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
            {
                Newtonsoft.Json.Linq.JObject json = Newtonsoft.Json.Linq.JObject.Load(reader);
                // Assigns the stored number directly without CheckArgb, so any long in the JSON
                // becomes the packed value.
                return new Color
                {
                    ArgbValue = json[Decode(",àäúó", "7\u001C«{\u0098¸z®±%")].Value<long>()
                };
            }
            public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
            {
                Color color = (Color)value;
                writer.WriteStartObject();
                // The property name written here must equal the name ReadJson looks up, or a
                // written colour cannot be read back.
                writer.WritePropertyName(Decode("c]/?4", "X2äÅÃ\u0096\u0084"));
                serializer.Serialize(writer, color.ArgbValue);
                writer.WriteEndObject();
            }
            private static string Decode(string text, string key)
            {
                // This is the same XOR transform as the outer Decode, seeded from the first four
                // key characters.
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }
    }
}
