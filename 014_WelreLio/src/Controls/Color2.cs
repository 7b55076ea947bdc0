using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace WelreLio.Controls
{
    /// <summary>
    /// 表示颜色的值类型
    /// </summary>
    [JsonConverter(typeof(JsonCloneConverter))]
    public struct Color2
    {
        /// <summary>
        /// 获取颜色的值。
        /// </summary>
        private long Value { get; set; }

        /// <summary>
        /// 解析“#00A9DD”格式的颜色。<br/>
        /// 解析“Color(R:0,G:169,B:221)”格式的颜色。
        /// </summary>
        /// <param name="text">将要解析的字符串。</param>
        /// <param name="defaultColor">默认的颜色。</param>
        /// <returns>解析成功则为转换后的值，否则为 defaultValue。</returns>
        public static Color2 Parse(string text, Color2 defaultColor)
        {
            var regEx = new Regex(Decode("¯\u0083\u0089®\u008A>T'Jn\u001B\u0003\r\u0005\u0012y\u0015eqZ7\nISµð½ÇÑ\u0096\u009CëÍúäìæ¦Ö´ÆÐ<Qh+\r\u001BR\u001Fa7t~\u0005\u0013XFJ@Á´Ê¨²\u009FðÏ\u008Aîú\u00ADþ\u0082\u0096Ó¯Ó", ""));
            var regResult = regEx.Match(text.Trim());
            if (!regResult.Success)
                return defaultColor;
            int r = int.Parse(regResult.Groups[Decode("ä", "")].Value), g = int.Parse(regResult.Groups[Decode("÷", "")].Value), b = int.Parse(regResult.Groups[Decode("\u0081", "ÕÚ}\u0095]þ\u00928Ø")].Value);
            return FromRgb(r, g, b);
        }

        /// <summary>
        /// 解析“#00A9DD”格式的颜色。
        /// </summary>
        /// <param name="text">将要解析的字符串。</param>
        /// <param name="defaultColor">默认的颜色。</param>
        /// <returns>解析成功则为转换后的值，否则为 defaultValue。</returns>
        public static Color2 ParseFromHtml(string text, Color2 defaultColor)
        {
            if (text.Length != 7 || text[0] != '#')
                return defaultColor;

            if (long.TryParse(Decode("±¸", ",\u008CkÓò\u001AiÞ.µx")+text.Substring(1, text.Length - 1), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out var result))
            {
                return FromInt32((int)result);
            }

            return defaultColor;
        }

        /// <summary>
        /// 根据RGB返回Color对象。
        /// </summary>
        /// <param name="red">Red</param>
        /// <param name="green">Green</param>
        /// <param name="blue">Blue</param>
        /// <returns></returns>
        public static Color2 FromRgb(int red, int green, int blue)
        {
            return FromArgb(255, red, green, blue);
        }

        /// <summary>
        /// 根据RGBA返回Color对象。
        /// </summary>
        /// <param name="alpha">Alpha</param>
        /// <param name="red">Red</param>
        /// <param name="green">Green</param>
        /// <param name="blue">Blue</param>
        /// <returns></returns>
        public static Color2 FromArgb(int alpha, int red, int green, int blue)
        {
            CheckArgument(alpha, red, green, blue);
            return new Color2 { Value = (alpha << 24) + (red << 16) + (green << 8) + blue };
        }

        /// <summary>
        /// 将颜色转换为整数（Alpha、Red、Green、Blue）表示形式。
        /// </summary>
        /// <returns></returns>
        public int ToArgb()
        {
            return (int)Value;
        }

        /// <summary>
        /// 将Color对象转换为整数表示形式。
        /// </summary>
        /// <param name="argb">ARGB整数。</param>
        /// <returns>颜色值</returns>
        public static Color2 FromInt32(int argb)
        {
            return FromArgb(argb >> 24 & 0xFF, argb >> 16 & 0xFF, argb >> 8 & 0xFF, argb & 0xFF);
        }

        /// <summary>
        /// 将Color对象转换为整数表示形式。
        /// </summary>
        /// <param name="argb">ARGB整数。</param>
        /// <returns>颜色值</returns>
        public static Color2 FromInt32(uint argb)
        {
            return FromInt32((int)argb);
        }

        /// <summary>
        /// 根据透明度、基础颜色创建一个新的Color对象。
        /// </summary>
        /// <param name="alpha"></param>
        /// <param name="baseColor"></param>
        /// <returns></returns>
        public static Color2 FromArgb(int alpha, Color2 baseColor)
        {
            return FromArgb(alpha, baseColor.R, baseColor.G, baseColor.B);
        }

        /// <summary>
        /// 判断颜色是否相等。
        /// </summary>
        /// <param name="color">颜色1。</param>
        /// <param name="another">颜色2。</param>
        /// <returns></returns>
        public static bool operator ==(Color2 color, Color2 another)
        {
            return color.Value == another.Value;
        }

        /// <summary>
        /// 判断颜色是否不相等。
        /// </summary>
        /// <param name="color">颜色1。</param>
        /// <param name="another">颜色2。</param>
        /// <returns></returns>
        public static bool operator !=(Color2 color, Color2 another)
        {
            return !(color == another);
        }

        /// <summary>
        /// 获取颜色的 A (Alpha) 值。
        /// </summary>
        public byte A => (byte)((Value) >> 24);

        /// <summary>
        /// 获取颜色的 R (Red) 值。
        /// </summary>
        public byte R => (byte)((Value) >> 16);

        /// <summary>
        /// 获取颜色的 G (Green) 值。
        /// </summary>
        public byte G => (byte)((Value) >> 8);

        /// <summary>
        /// 获取颜色的 B (Blue) 值。
        /// </summary>
        public byte B => (byte)((Value));

        /// <summary>
        /// 指示此实例是否等于指定的对象。
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (!(obj is Color2))
                return false;
            Color2 color2 = (Color2)obj;
            return this == color2;
        }

        /// <summary>
        /// 返回此实例的哈希代码。
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// 将颜色转换为字符串形式。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format(Decode("", ""), A, R, G, B);
        }

        /// <summary>
        /// 将颜色转换为“#00A9DD”格式的字符串。
        /// </summary>
        /// <returns></returns>
        public string ToHtmlString()
        {
            return Decode("Ë", "â\u00027Ì\u0096¨ôà") + string.Format("{0:X2}{1:X2}{2:X2}", R, G, B);
        }

        /// <summary>
        /// 将颜色转换为“rgba(0, 169, 221, 1)”格式的字符串。
        /// </summary>
        /// <returns></returns>
        public string ToRgbaString(double alpha)
        {
            return Decode("SOMW\u0015", "") + string.Format("{0}", R) + Decode("/", " >ó°RI¬!\t>") + string.Format("{0}", G) + Decode("\u0093", "¦\u00ADtö") + string.Format("{0}", B) + Decode("\u001F", "") + string.Format("{0}", alpha) + Decode("g", "");
        }

        /// <summary>
        /// 检查 RGB 参数值是否合乎规范。
        /// </summary>
        /// <param name="red">Red</param>
        /// <param name="green">Green</param>
        /// <param name="blue">Blue</param>
        private static void CheckArgument(int red, int green, int blue)
        {
            if (red > 255 || red < 0)
                throw NewArgumentExceptionForRgb(red, Decode("ÝÓÙ", ""));
            if (green > 255 || green < 0)
                throw NewArgumentExceptionForRgb(green, Decode("pl@I]", "²_¼H1ô\u0019´è"));
            if (blue > 255 || blue < 0)
                throw NewArgumentExceptionForRgb(blue, Decode("\u0097\u0090qn", "ðâ¥|~µ"));
        }

        private static Exception NewArgumentExceptionForRgb(int value, string parameterName)
        {
            return new ArgumentException(string.Format(Decode("ª", "è»\u008C4ëBÂÛ") + Decode("y\u0016\u0006\u0002\0\u0019£ìþê¿\u0081Ö\u0085Æåçðð¥Ô\u0091ÔÚqa\u007FbrA\u000CQ_a/=3<\u0010\u000E\0Yïõ®ðíÖËÝ\u0098Ë©íäû\u0083\u0087\u0094", "ç\"uÙ\u0085\u0004Mq") + Decode("*}}lU\r@S#'p8,E\t\u0002\u000Fàä¯âò\u0084\u0099\u0087\u008Cî", ""), value, parameterName));
        }

        /// <summary>
        /// 检查 RGB 参数值是否合乎规范。
        /// </summary>
        /// <param name="alpha">Alpha</param>
        /// <param name="red">Red</param>
        /// <param name="green">Green</param>
        /// <param name="blue">Blue</param>
        private static void CheckArgument(int alpha, int red, int green, int blue)
        {
            if (alpha > 255 || alpha < 0)
                throw NewArgumentExceptionForRgb(alpha, Decode("1;.\r\r", "®&¯Ë\u001CyÓ\u0001$d#f1"));
            CheckArgument(red, green, blue);
        }

        private static string Decode(string encryptedText, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encryptedText.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// 计算黑白色灰度。
        /// </summary>
        /// <returns></returns>
        public int GreyScale
        {
            get { return (int)Math.Sqrt(Math.Pow(R, 2) * 0.241 + Math.Pow(G, 2) * 0.691 + Math.Pow(B, 2) * 0.068); }
        }

        /// <summary>
        /// 表示具有 RGBA 值 (0, 255, 255, 255) 的系统定义颜色。
        /// </summary>
        public static readonly Color2 Transparent = FromArgb(0, 255, 255, 255);

        /// <summary>
        /// 表示具有 RGBA 值 (255, 255, 255, 255) 的系统定义颜色。
        /// </summary>
        public static readonly Color2 White = FromArgb(255, 255, 255, 255);

        /// <summary>
        /// 表示具有 RGBA 值 (255, 0, 0, 0) 的系统定义颜色。
        /// </summary>
        public static readonly Color2 Black = FromArgb(255, 0, 0, 0);

        /// <summary>
        /// 表示具有 RGBA 值 (255, 211, 211, 211) 的系统定义颜色。
        /// </summary>
        public static readonly Color2 LightGray = FromArgb(255, 211, 211, 211);

        /// <summary>
        /// 表示具有 RGBA 值 (255, Light Sky Blue) 的系统定义颜色。
        /// </summary>
        public static readonly Color2 LightSkyBlue = FromArgb(255, FromInt32(0x87CEFA));

        /// <summary>
        /// 表示具有 RGBA 值 (255, Lime Green) 的系统定义颜色。
        /// </summary>
        public static readonly Color2 LimeGreen = FromArgb(255, FromInt32(0x32CD32));

        /// <summary>
        /// 表示具有 RGBA 值 (255, 255, 255, 0) 的系统定义颜色。
        /// </summary>
        public static readonly Color2 Yellow = FromArgb(255, 255, 255, 0);

        /// <summary>
        /// 表示具有 RGBA 值 (255, 0, 0, 255) 的系统定义颜色。
        /// </summary>
        public static readonly Color2 Blue = FromArgb(255, 0, 0, 255);

        /// <summary>
        /// 表示具有 RGBA 值 (255, 255, 0, 0) 的系统定义颜色。
        /// </summary>
        public static readonly Color2 Red = FromArgb(255, 255, 0, 0);

        /// <summary>
        /// 表示具有 RGBA 值 (255, 255, 0, 255) 的系统定义颜色。
        /// </summary>
        public static readonly Color2 Magenta = FromArgb(255, 255, 0, 255);

        /// <summary>
        /// JsonConverter。
        /// </summary>
        public class JsonCloneConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(Color2).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var obj = JObject.Load(reader);
                return new Color2 { Value = obj[Decode("qOYI&", "")].Value<long>() };
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var color = (Color2)value;
                writer.WriteStartObject();
                writer.WritePropertyName(Decode("wICCX", ""));
                serializer.Serialize(writer, color.Value);
                writer.WriteEndObject();
            }

            private static string Decode(string encryptedText, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = encryptedText.ToCharArray();
                for (int index = 0; index < chars.Length; index++)
                    chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
                return new string(chars);
            }
        }
    }
}
