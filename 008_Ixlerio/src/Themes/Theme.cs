/*
 * Holds a table color theme as ten SKColor fields plus a name and group, and moves it to and from
 * JSON text. Each color reaches JSON only through a paired string property that converts with
 * ColorHelper, while the SKColor field itself is ignored by the serializer. Clone relies on that
 * pairing by serializing and deserializing the whole object, CopyColorsFrom copies only the
 * colors, and MatchesStyle compares all ten against a TableStyle. Static helpers build strings
 * from hex color channels and Base64-encode text, taking their literal pieces from a private XOR
 * routine.
 */
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Globalization;
using System.Text;
using Ixlerio.Tables;

namespace Ixlerio.Themes
{
    /// <summary>
    /// 主题文件，包括整体的外观配置和所有类型表格的字体和背景颜色
    /// </summary>
    public class Theme
    {
        /// <summary>
        /// Name and Group are public fields serialized under their own names; the constructor sets
        /// Name to null and Group keeps its default null.
        /// </summary>
        [JsonProperty(PropertyName = "Name")]
        public string Name;

        [JsonProperty(PropertyName = "Group")]
        public string Group;

        /// <summary>
        /// The getter formats the field below through ColorHelper.ToHex on every serialization, and
        /// the setter parses through ColorHelper.FromHex when JSON is read, so this hex text is the
        /// only form of the color in JSON; the same pattern repeats for all ten colors.
        /// </summary>
        [JsonProperty(PropertyName = "ForegroundColor")]
        public string ForegroundColorHex { get { return ColorHelper.ToHex(ForegroundColor); } set { ForegroundColor = ColorHelper.FromHex(value); } }

        /// <summary>
        /// Marked JsonIgnore so the raw struct is not written beside its hex form.
        /// </summary>
        [JsonIgnore]
        public SKColor ForegroundColor;

        [JsonProperty(PropertyName = "BackgroundColor")]
        public string BackgroundColorHex { get { return ColorHelper.ToHex(BackgroundColor); } set { BackgroundColor = ColorHelper.FromHex(value); } }

        [JsonIgnore]
        public SKColor BackgroundColor;

        [JsonProperty(PropertyName = "AltBackgroundColor")]
        public string AltBackgroundColorHex { get { return ColorHelper.ToHex(AltBackgroundColor); } set { AltBackgroundColor = ColorHelper.FromHex(value); } }

        [JsonIgnore]
        public SKColor AltBackgroundColor;

        [JsonProperty(PropertyName = "LineColor")]
        public string LineColorHex { get { return ColorHelper.ToHex(LineColor); } set { LineColor = ColorHelper.FromHex(value); } }

        [JsonIgnore]
        public SKColor LineColor;

        [JsonProperty(PropertyName = "FirstRowForegroundColor")]
        public string FirstRowForegroundColorHex { get { return ColorHelper.ToHex(FirstRowForegroundColor); } set { FirstRowForegroundColor = ColorHelper.FromHex(value); } }

        [JsonIgnore]
        public SKColor FirstRowForegroundColor;

        [JsonProperty(PropertyName = "FirstRowBackgroundColor")]
        public string FirstRowBackgroundColorHex { get { return ColorHelper.ToHex(FirstRowBackgroundColor); } set { FirstRowBackgroundColor = ColorHelper.FromHex(value); } }

        [JsonIgnore]
        public SKColor FirstRowBackgroundColor;

        [JsonProperty(PropertyName = "FirstRowLineColor")]
        public string FirstRowLineColorHex { get { return ColorHelper.ToHex(FirstRowLineColor); } set { FirstRowLineColor = ColorHelper.FromHex(value); } }

        [JsonIgnore]
        public SKColor FirstRowLineColor;

        [JsonProperty(PropertyName = "FirstColumnForegroundColor")]
        public string FirstColumnForegroundColorHex { get { return ColorHelper.ToHex(FirstColumnForegroundColor); } set { FirstColumnForegroundColor = ColorHelper.FromHex(value); } }

        [JsonIgnore]
        public SKColor FirstColumnForegroundColor;

        /// <summary>
        /// XORs each character with (seed + index * 7) % 255, where seed is the sum of the key's
        /// first four character codes; % binds tighter than ^, so the modulus is taken before the
        /// XOR. The key needs at least four characters. For seed 300 at index 2 the mask is (300 +
        /// 14) % 255 = 59. Running the routine twice with the same key gives back the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            int seed = key[0] + key[1] + key[2] + key[3];
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }

        [JsonProperty(PropertyName = "FirstColumnBackgroundColor")]
        public string FirstColumnBackgroundColorHex { get { return ColorHelper.ToHex(FirstColumnBackgroundColor); } set { FirstColumnBackgroundColor = ColorHelper.FromHex(value); } }

        [JsonIgnore]
        public SKColor FirstColumnBackgroundColor;

        [JsonProperty(PropertyName = "FirstColumnLineColor")]
        public string FirstColumnLineColorHex { get { return ColorHelper.ToHex(FirstColumnLineColor); } set { FirstColumnLineColor = ColorHelper.FromHex(value); } }

        [JsonIgnore]
        public SKColor FirstColumnLineColor;

        public Theme()
        {
            // ResetColors sets every color to SKColors.Empty, which is also what FromJson leaves
            // for any color the JSON omits, since Newtonsoft builds the object with this
            // constructor before filling properties.
            Name = null;
            ResetColors();
        }

        private void ResetColors()
        {
            ForegroundColor = SKColors.Empty;
            BackgroundColor = SKColors.Empty;
            AltBackgroundColor = SKColors.Empty;
            LineColor = SKColors.Empty;
            FirstRowForegroundColor = SKColors.Empty;
            FirstRowBackgroundColor = SKColors.Empty;
            FirstRowLineColor = SKColors.Empty;
            FirstColumnForegroundColor = SKColors.Empty;
            FirstColumnBackgroundColor = SKColors.Empty;
            FirstColumnLineColor = SKColors.Empty;
        }

        /// <summary>
        /// 实现深拷贝，初始化当前主题的所有颜色值从另一主题文件
        /// </summary>
        public void CopyColorsFrom(Theme source)
        {
            // SKColor is a struct, so each assignment copies the value and later changes to source
            // do not reach this theme; Name and Group are not copied, and a null source throws
            // NullReferenceException.
            ForegroundColor = source.ForegroundColor;
            BackgroundColor = source.BackgroundColor;
            AltBackgroundColor = source.AltBackgroundColor;
            LineColor = source.LineColor;
            FirstRowForegroundColor = source.FirstRowForegroundColor;
            FirstRowBackgroundColor = source.FirstRowBackgroundColor;
            FirstRowLineColor = source.FirstRowLineColor;
            FirstColumnForegroundColor = source.FirstColumnForegroundColor;
            FirstColumnBackgroundColor = source.FirstColumnBackgroundColor;
            FirstColumnLineColor = source.FirstColumnLineColor;
        }

        /// <summary>
        /// 导出为JSON字符串
        /// </summary>
        public string ToJson()
        {
            // Writes Name, Group and the ten hex properties; the SKColor fields are skipped
            // because of JsonIgnore.
            var json = JsonConvert.SerializeObject(this);
            return json;
        }

        public static Theme FromJson(string json)
        {
            // Returns null when the JSON text is the literal null.
            Theme theme = JsonConvert.DeserializeObject<Theme>(json);
            return theme;
        }

        public Theme Clone()
        {
            // Copies by a JSON round trip, so the copy gets Name, Group and each color as FromHex
            // rebuilds it from ToHex's text.
            string json = ToJson();
            Theme copy = FromJson(json);
            return copy;
        }

        public bool MatchesStyle(TableStyle style)
        {
            // True only when all ten colors equal the style's matching members; a single
            // difference, such as another LineColor, gives false. Name and Group play no part.
            var matches = false;
            if (ForegroundColor == style.ForegroundColor && BackgroundColor == style.BackgroundColor && AltBackgroundColor == style.AltBackgroundColor && LineColor == style.LineColor && FirstRowForegroundColor == style.FirstRowForegroundColor && FirstRowBackgroundColor == style.FirstRowBackgroundColor && FirstRowLineColor == style.FirstRowLineColor && FirstColumnForegroundColor == style.FirstColumnForegroundColor && FirstColumnBackgroundColor == style.FirstColumnBackgroundColor && FirstColumnLineColor == style.FirstColumnLineColor)
                matches = true;
            return matches;
        }

        /// <summary>
        /// Parses hex under the current culture; invalid text returns 0, and values above 255 keep
        /// only their low byte, so "1FF" (511) becomes 255.
        /// </summary>
        private static byte ParseHexByte(string hex)
        {
            uint value = 0;
            if (uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out value))
                return (byte)value;
            return 0;
        }

        public static string ToRgba(string red, string green, string blue, double alpha)
        {
            // Each channel is hex text, so "FF" gives 255; text that is not hex throws
            // FormatException, unlike ParseHexByte, which returns 0.
            int redValue = int.Parse(red, NumberStyles.HexNumber);
            int greenValue = int.Parse(green, NumberStyles.HexNumber);
            int blueValue = int.Parse(blue, NumberStyles.HexNumber);
            // Joins decoded literal fragments with the three channels written in decimal and alpha
            // formatted under the invariant culture, so the decimal separator does not follow the
            // machine's locale.
            string rgba = DecodeString("\u008Ecis1", ",¥ô6") + string.Format("{0}", redValue) + DecodeString("j", "ÉýW'×\u008E³f") + string.Format("{0}", greenValue) + DecodeString("\u0017", "2|ü\u008F\u0094á$") + string.Format("{0}", blueValue) + DecodeString("º", "kÄhýAò\u009A") + alpha.ToString(DecodeString("", "\u0096P\u009B£"), CultureInfo.InvariantCulture) + DecodeString("Z", "Áö\u00AD\rÉxqÇ$Ûû#<°O");
            return rgba;
        }

        public static string ToBase64(string text)
        {
            // Replaces one decoded fragment with another before taking the UTF-8 bytes, then
            // encodes those bytes as Base64.
            string encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(text.Replace(DecodeString("ü", "ÎYdj¨%ÑõO"), DecodeString("ý", ""))));
            return encoded;
        }
    }
}
