/*
 * Represents a colour as one packed ARGB number and converts it to and from text, integers and
 * JSON. All public factories funnel into FromArgb(alpha, red, green, blue), which checks each
 * component through CheckArgb and CheckRgb before packing them into Value. The A, R, G and B
 * properties then shift the bytes back out. ParseRgb and ParseHex hand back the caller's fallback
 * when the text does not match. String literals are rebuilt by Unscramble at run time, and the
 * nested converter stores Value as a single JSON property.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace WelreLio.Drawing
{
    [JsonConverter(typeof(Color.ColorJsonConverter))]
    public struct Color
    {
        /// <summary>
        /// Packed ARGB with alpha in bits 24–31. Values from FromArgb are the int result widened to
        /// long, so opaque colours are negative here. JSON reading stores whatever long it finds.
        /// </summary>
        private long Value { get; set; }

        public static Color ParseRgb(string text, Color fallback)
        {
            // A new Regex is built from the unscrambled pattern on every call; Trim on a null text
            // throws before any matching.
            var regex = new System.Text.RegularExpressions.Regex(Unscramble("y(+5,+", "1{5A0x"));
            var match = regex.Match(text.Trim());
            if (!match.Success)
            {
                return fallback;
            }

            // Each named group is read with int.Parse. A component outside 0–255 makes FromArgb
            // throw instead of returning fallback.
            int red = int.Parse(match.Groups[Unscramble("¡", "\u008Btúø¡aàQx\u0099Àõ8K\u001D\u00077")].Value);

            int green = int.Parse(match.Groups[Unscramble("(", "\u001FB_®\u001BÅ°")].Value);

            int blue = int.Parse(match.Groups[Unscramble("Q", "\u001EQ¨ú\u009A* ")].Value);

            return FromArgb(red, green, blue);
        }

        public static Color ParseHex(string hex,
            Color fallback)
        {
            // Only a '#' followed by exactly six characters gets past this check; anything else,
            // including three-digit forms, yields fallback.
            if (hex.Length != 7 || hex[0] != '#')
            {
                return fallback;
            }

            long parsed = -1;

            // The six digits land in the low 24 bits of the parsed number, so "#FF8000" gives R
            // 255, G 128 and B 0. Alpha comes from bits 24–31, and the cast to int keeps only the
            // low 32 bits.
            if (long.TryParse(Unscramble("\u008D\u0094", "º\u0011\u0019æ)") + hex.Substring(1, hex.Length - 1), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out parsed))
            {
                return FromArgb((int)parsed);
            }

            return fallback;
        }

        public static Color FromArgb(int red, int green, int blue) =>
            FromArgb(255, red, green, blue);

        public static Color FromArgb(
            int alpha, 
            int red,
            int green, 
            int blue)
        {
            CheckArgb(
                alpha, red, green, blue);

            // The shifts are done in int, so alpha 255 reaches the sign bit. For example, (255,
            // 255, 0, 0) packs to -65536, and R still reads (byte)(-65536 >> 16) = 255.
            return new Color
            {
                Value =
                    (alpha << 24) + (red << 16) + (green << 8) +
                    blue,
            };
        }

        public int ToArgb() => (int)Value;

        public static Color FromArgb(int alpha,
            Color baseColor) =>
            FromArgb(alpha,
                baseColor.R,
                baseColor.G,
                baseColor.B);

        /// <summary>
        /// The masks strip sign extension from &gt;&gt;. For example, 8900346 splits into alpha 0,
        /// R 135, G 206 and B 250.
        /// </summary>
        public static Color FromArgb(int argb) =>
            FromArgb(argb >> 24 & 255, argb >> 16 & 255,
                argb >> 8 & 255, (argb & 255));

        /// <summary>
        /// The bits are reinterpreted as int, so a high byte of 0xFF becomes alpha 255.
        /// </summary>
        public static Color FromArgb(uint argb) =>
            FromArgb((int)argb);

        public static bool operator ==(Color left,
            Color right)
        {
            // Equality is a raw comparison of Value, which is the same value GetHashCode uses.
            if (left.Value != right.Value)
            {
                return false;
            }

            return true;
        }

        public static bool operator !=(Color left,
            Color right) =>
            !(left == right);

        /// <summary>
        /// The byte casts keep only the low eight bits of each shift, so a negative Value still
        /// yields correct components.
        /// </summary>
        public byte A => (byte)(Value >> 24);

        public byte R => (byte)(Value >> 16);

        public byte G => (byte)(Value >> 8);

        public byte B => (byte)Value;

        public override bool Equals(object obj) =>
            obj is Color && this == (Color)obj;

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => string.Format(Unscramble("ñÖ¬¨¼õ\u0087¢×\u008AÈ}+.G!X\u001BL\u0014\u001F\u0001p/i\u001FEP5Cþ¿îÇ", "Æï´Gëô¡ë|Ôü"), A, R, G, B);

        public string ToHex() => Unscramble("@", "!") + string.Format("{0:X2}{1:X2}{2:X2}", R, G, B);

        public string ToRgba(double alpha) => Unscramble("95;\u0001O", "bS<P") + string.Format("{0}", R) + Unscramble("\u00A0", "4C") + string.Format("{0}", G) + Unscramble("\"", "(L") + string.Format("{0}", B) + Unscramble("°", "³ôS\u00A0:\u0093û\u008D\u00A0") + string.Format("{0}", alpha) + Unscramble("ö", "+s\u0018)³\u00AD$ì");

        private static void CheckRgb(int red, int green, int blue)
        {
            // Bounds are inclusive, and components are checked in red, green, blue order, so only
            // the first bad one is reported.
            if (red > 255 || red < 0)
            {
                throw CreateComponentException(red, Unscramble("îÆÎ", "\u001B3Uø\u0012C"));
            }

            if (green > 255 || green < 0)
            {
                throw CreateComponentException(green, Unscramble("`dgre", " \u00ADØ´ÃD\u0087ÓBò"));
            }

            if (blue > 255 || blue < 0)
            {
                throw CreateComponentException(blue, Unscramble("8\r\u001D\n", "l5%Bxy\u0012\u0012"));
            }
        }

        private static ArgumentException CreateComponentException(int value, string componentName) =>
            new ArgumentException(
                string.Format(
                    Unscramble("5", "ÀÉ\u008B_O6÷×|\nR\"\u008E")
                    + Unscramble("\u008DÂÚ®¼µ÷¸\u008A\u009EÓÝy8m00\u0005\u000BH\u000B<oo%5\u000B\u001E\u001E\u001D\u00A0åëµûÑÏÐÌÚ´í»©Â\u008C\u0081\u0082\u009Fj-`t\u0002\u0019\u0010VP!", "]|k\u001d_hhjX2m<CC023ko-=-0*.m!3`b<zfbhZp\u007fk\u000b\u000e\n\u000fG|\u000bLo{l0;Ij\u001b,v{nyh6PJ<I]a{&~x\u0011a\aoAk!\u0018 \u000e\u0011K.\u00169(?;\r(*=;L./\u0006w- \"(%%\u0017,;M?BNx%4-.\u001f>DzR_lu\u000f\u0002&\u0001\u0019,\u0017\u000b.")
                    + Unscramble("", ""),
                    value,
                    componentName));

        private static void CheckArgb(int alpha, int red, int green, int blue)
        {
            // Alpha is checked before the colour channels.
            if (alpha > 255 || alpha < 0)
            {
                throw CreateComponentException(alpha, Unscramble("®º\u00AD\u008C\u008A", "lljf"));
            }

            CheckRgb(red, green, blue);
        }
        
        /// <summary>
        /// The weights sum to 1.0, so white gives sqrt(255²) = 255 and black gives 0.
        /// </summary>
        public int Brightness => (int)Math.Sqrt((Math.Pow(R, 2) * 0.241) + (Math.Pow(G, 2) * 0.691) + (Math.Pow(B, 2) * 0.068));

        private static string Unscramble(string text, string
            key)
        {
            // The seed is the sum of the first four key characters. Each text character is then
            // XORed with (seed + 7·i) % 255, so the same call reverses itself.
            char seed = (char)(key[0] + key[1] +
                                             key[2] + key[3]);
            char[] str_ = text.ToCharArray();
            for (int i = 0; i < str_.Length; i++)
                str_[i] = (char)(str_[i] ^ ((seed + (i * 7)) % 255));
            return new string(str_);
        }
        
        /// <summary>
        /// Transparent keeps white channels with alpha 0, so it differs from White only in A.
        /// </summary>
        public static readonly Color Transparent = FromArgb(0, 255, 255, 255);

        public static readonly Color White = FromArgb(255, 255, 255, 255);

        public static readonly Color Black = FromArgb(255, 0, 0, 0);

        public static readonly Color LightGray = FromArgb(255, 211, 211, 211);

        /// <summary>
        /// The inner FromArgb leaves alpha at 0 for a number below 2^24, so the outer call
        /// reapplies 255 and keeps R, G and B.
        /// </summary>
        public static readonly Color LightSkyBlue =
            FromArgb(255, FromArgb(8900346));

        public static readonly Color LimeGreen = FromArgb(255,
            FromArgb(3329330));

        public static readonly Color Yellow = FromArgb(255, 255, 255, 0);

        public static readonly Color Blue =
            FromArgb(255, 0, 0, 255);

        public static readonly Color Red =
            FromArgb(255, 255, 0, 0);

        public static readonly Color Magenta =
            FromArgb(255, 255, 0, 255);

        public class ColorJsonConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Color).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var jsonObject = JObject.Load(reader);
                // The value is assigned directly without CheckArgb, so any stored long is
                // accepted.
                return new Color { Value= jsonObject[Unscramble("þÎÚÈ¡", "¦Þé9'£2°\u0001¶")].Value<long>() };
            }

            /// <summary>
            /// Same algorithm as Color.Unscramble.
            /// </summary>
            private static string Unscramble(string text, string key)
            {
                char seed =
                (char)(key[0] + key[1] + key[2] +
                        key[3]);
                    char[] str_ = text.ToCharArray();
                for (int i = 0; i < str_.Length; i++)
                    str_[i] = (char)(str_[i] ^ ((seed + (i * 7)) % 255));
                return new string(str_);
            }

            public override void WriteJson(JsonWriter writer, object value,
                JsonSerializer serializer)
            {
                var color = (Color)value;
                writer.WriteStartObject();
                writer.WritePropertyName(Unscramble("IW~WT", "æ÷ë\u008C½\u008A2b"));
                // Writes the raw long, including its sign, so ReadJson restores an identical Value
                // and equality holds after a round trip.
                serializer.Serialize(writer, color.Value);
                writer.WriteEndObject();
            }
        }
    }
}
