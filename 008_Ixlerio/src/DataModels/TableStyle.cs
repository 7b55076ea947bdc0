/*
 * Holds a named, grouped table color scheme of ten SKColor values for the table body, the first
 * row and the first column, and converts it to and from JSON. The serializer skips the SKColor
 * fields and instead reads and writes a paired string property for each one, converting through
 * ColorHelper hex text, so Serialize, Deserialize and Clone all pass colors through that text
 * form. MatchesColors compares the scheme with a TableColorInfo value. The static helpers build
 * strings from hex channel text and Base64 identifiers, and they get their literal text pieces
 * from DecodeString.
 */
using System;
using System.Text;
using SkiaSharp;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Globalization;
using Ixlerio.FileFormats;

using TableColorInfo = Ixlerio.___xxx________xx_xxx___._xxx__xxx_x____xx__xx__x;
namespace Ixlerio.DataModels
{
    public class TableStyle
    {
        [JsonProperty(PropertyName = "Name")]
        public string Name;
        [JsonProperty(PropertyName = "Group")]
        public string Group;
        /// <summary>
        /// Each SKColor field below is left out of JSON; the matching ...String property carries
        /// its value under the field's own name, so adding a color means adding both a field and a
        /// property.
        /// </summary>
        [JsonIgnore]
        public SKColor ForegroundColor;
        [JsonIgnore]
        public SKColor BackgroundColor;
        [JsonIgnore]
        public SKColor AltBackgroundColor;
        [JsonIgnore]
        public SKColor LineColor;
        [JsonIgnore]
        public SKColor FirstRowForegroundColor;
        [JsonIgnore]
        public SKColor FirstRowBackgroundColor;
        [JsonIgnore]
        public SKColor FirstRowLineColor;
        [JsonIgnore]
        public SKColor FirstColumnForegroundColor;
        [JsonIgnore]
        public SKColor FirstColumnBackgroundColor;
        [JsonIgnore]
        public SKColor FirstColumnLineColor;
        /// <summary>
        /// On serialization the getter turns the field into ColorHelper hex text, and on
        /// deserialization the setter writes ColorHelper.FromHex of the JSON text straight into the
        /// field; the other nine string properties follow the same pattern.
        /// </summary>
        [JsonProperty(PropertyName = "ForegroundColor")]
        public string ForegroundColorString
        {
            get
            {
                return ColorHelper.ToHex(ForegroundColor);
            }
            set
            {
                ForegroundColor = ColorHelper.FromHex(value);
            }
        }
        [JsonProperty(PropertyName = "BackgroundColor")]
        public string BackgroundColorString
        {
            get
            {
                return ColorHelper.ToHex(BackgroundColor);
            }
            set
            {
                BackgroundColor = ColorHelper.FromHex(value);
            }
        }
        [JsonProperty(PropertyName = "AltBackgroundColor")]
        public string AltBackgroundColorString
        {
            get
            {
                return ColorHelper.ToHex(AltBackgroundColor);
            }
            set
            {
                AltBackgroundColor = ColorHelper.FromHex(value);
            }
        }
        [JsonProperty(PropertyName = "LineColor")]
        public string LineColorString
        {
            get
            {
                return ColorHelper.ToHex(LineColor);
            }
            set
            {
                LineColor = ColorHelper.FromHex(value);
            }
        }
        [JsonProperty(PropertyName = "FirstRowForegroundColor")]
        public string FirstRowForegroundColorString
        {
            get
            {
                return ColorHelper.ToHex(FirstRowForegroundColor);
            }
            set
            {
                FirstRowForegroundColor = ColorHelper.FromHex(value);
            }
        }
        [JsonProperty(PropertyName = "FirstRowBackgroundColor")]
        public string FirstRowBackgroundColorString
        {
            get
            {
                return ColorHelper.ToHex(FirstRowBackgroundColor);
            }
            set
            {
                FirstRowBackgroundColor = ColorHelper.FromHex(value);
            }
        }
        /// <summary>
        /// Reverses itself: running the output through again with the same key gives back the
        /// input, because each character is XORed with a mask that depends only on the key and the
        /// position. The key must have at least four characters, since the first four are read.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The sum of the four key characters is cast to char, so it wraps modulo 65536; for
            // the key "abcd" the seed is 97+98+99+100 = 394.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for(int index = 0; index < chars.Length; index++)
            {
                // The modulo binds tighter than the XOR, so the mask is (seed + index*7) % 255 and
                // stays in 0..254; with seed 394 the masks for positions 0, 1 and 2 are 139, 146
                // and 153.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
        [JsonProperty(PropertyName = "FirstRowLineColor")]
        public string FirstRowLineColorString
        {
            get
            {
                return ColorHelper.ToHex(FirstRowLineColor);
            }
            set
            {
                FirstRowLineColor = ColorHelper.FromHex(value);
            }
        }
        [JsonProperty(PropertyName = "FirstColumnForegroundColor")]
        public string FirstColumnForegroundColorString
        {
            get
            {
                return ColorHelper.ToHex(FirstColumnForegroundColor);
            }
            set
            {
                FirstColumnForegroundColor = ColorHelper.FromHex(value);
            }
        }
        [JsonProperty(PropertyName = "FirstColumnBackgroundColor")]
        public string FirstColumnBackgroundColorString
        {
            get
            {
                return ColorHelper.ToHex(FirstColumnBackgroundColor);
            }
            set
            {
                FirstColumnBackgroundColor = ColorHelper.FromHex(value);
            }
        }
        [JsonProperty(PropertyName = "FirstColumnLineColor")]
        public string FirstColumnLineColorString
        {
            get
            {
                return ColorHelper.ToHex(FirstColumnLineColor);
            }
            set
            {
                FirstColumnLineColor = ColorHelper.FromHex(value);
            }
        }
        /// <summary>
        /// Group is not assigned here, so it keeps its default of null, as Name does.
        /// </summary>
        public TableStyle()
        {
            Name = null;
            // Deserialization runs this constructor before the JSON setters, so any color key
            // missing from the JSON stays SKColor.Empty.
            ResetColors();
        }
        private void ResetColors()
        {
            ForegroundColor = SKColor.Empty;
            BackgroundColor = SKColor.Empty;
            AltBackgroundColor = SKColor.Empty;
            LineColor = SKColor.Empty;
            FirstRowForegroundColor = SKColor.Empty;
            FirstRowBackgroundColor = SKColor.Empty;
            FirstRowLineColor = SKColor.Empty;
            FirstColumnForegroundColor = SKColor.Empty;
            FirstColumnBackgroundColor = SKColor.Empty;
            FirstColumnLineColor = SKColor.Empty;
        }
        /// <summary>
        /// Copies only the ten colors, not Name or Group; a null source throws on the first read.
        /// </summary>
        public void CopyColorsFrom(TableStyle source)
        {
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
        public string Serialize()
        {
            // The output holds Name, Group and the ten hex string properties, not the raw SKColor
            // fields.
            return JsonConvert.SerializeObject(this);
        }
        public static TableStyle Deserialize(string json)
        {
            return JsonConvert.DeserializeObject<TableStyle>(json);
        }
        public TableStyle Clone()
        {
            // Makes a deep copy by round-tripping through JSON, so the copy's colors are what
            // ColorHelper gives back from its own hex output, and Name and Group are carried over
            // too.
            return Deserialize(Serialize());
        }
        /// <summary>
        /// Each of the ten color fields is compared in turn with one member of colors, and the
        /// nested ifs stop at the first mismatch; the result is true only when all ten are equal.
        /// </summary>
        public bool MatchesColors(TableColorInfo colors)
        {
            bool result = false;
            if(ForegroundColor == colors.___xxx___x____xxx___xxx_)
            {
                if(BackgroundColor == colors._xx_x_x_xxx_________x_xx)
                {
                    if(AltBackgroundColor == colors.__________x_xxx___x_)
                    {
                        if(LineColor == colors.__x_____x_x_x_x_xxx_x__)
                        {
                            if(FirstRowForegroundColor == colors.__xxxxxx__x__x__xxx__x_)
                            {
                                if(FirstRowBackgroundColor == colors.__x___xx_x__xx__x_x_xx_x)
                                {
                                    if(FirstRowLineColor == colors.__xx__xx___x___xx_xxx___)
                                    {
                                        if(FirstColumnForegroundColor == colors.__xx_x___x_xxxxx_xx__x__)
                                        {
                                            if(FirstColumnBackgroundColor == colors._x_x_x__xx___xx_xx_xxx_)
                                            {
                                                if(FirstColumnLineColor == colors._x_xxx_xx__xxxxxxx__)
                                                {
                                                    result = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        private static byte ParseHexByte(string text)
        {
            UInt32 result = 0;
            // Parses with the current culture. Values above 255 keep only their low byte, so "1FF"
            // (511) becomes 255.
            if(UInt32.TryParse(text, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out result))
                return (byte)result;

            // Text that is empty, null or not hex gives 0 instead of an exception.
            return 0;
        }
        /// <summary>
        /// Unlike ParseHexByte, this throws FormatException when any channel text is not hex. The
        /// parsed channels are written back out in decimal.
        /// </summary>
        public static string ToRgbaString(string redHex, string greenHex, string blueHex, double alpha)
        {
            int red = int.Parse(redHex, NumberStyles.HexNumber);
            int green = int.Parse(greenHex, NumberStyles.HexNumber);
            int blue = int.Parse(blueHex, NumberStyles.HexNumber);
            // The three decimal channel values and the alpha are joined in the order red, green,
            // blue, alpha, with DecodeString pieces between them. Alpha is formatted with the
            // invariant culture, so its decimal separator does not change with the machine locale.
            return DecodeString("", "z\u0003ß\u0087îZ") + 
                string.Format("{0}", red) + DecodeString("\u0080", "±\u001BóëÃÐÚ<ñO\u000B") + 
                string.Format("{0}", green) + DecodeString("\u00A0", "D\u009Eì¼ýæ") + 
                string.Format("{0}", blue) + DecodeString("´", "lÀ¦Äóp¿") + 
                alpha.ToString(DecodeString("åòÓ", ""), CultureInfo.InvariantCulture) + DecodeString("\u000F", "©µ\u00942Hí\u00AD\u0006g");
        }
        public static string ToBase64Id(string text)
        {
            // Replaces every occurrence of one decoded substring with another, then Base64-encodes
            // the UTF-8 bytes of the result; a null text throws.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text.Replace(DecodeString("\u0015", "þ\u009F4L\u008C"), DecodeString("@", "ªÄvzÈ\u0010R.9"))));
        }
    }
}
