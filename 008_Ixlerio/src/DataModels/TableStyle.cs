using System;
using System.Text;
using SkiaSharp;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Globalization;
using Ixlerio.FileFormats;

namespace Ixlerio.DataModels
{
    public class TableStyle
    {
        [JsonProperty(PropertyName = "Name")]
        public string Name;
        [JsonProperty(PropertyName = "Group")]
        public string Group;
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
        [JsonProperty(PropertyName = "ForegroundColor")]
        public string ForegroundColorString
        {
            get
            {
                return ColorHelper.ColorToString(ForegroundColor);
            }
            set
            {
                ForegroundColor = ColorHelper.StringToColor(value);
            }
        }
        [JsonProperty(PropertyName = "BackgroundColor")]
        public string BackgroundColorString
        {
            get
            {
                return ColorHelper.ColorToString(BackgroundColor);
            }
            set
            {
                BackgroundColor = ColorHelper.StringToColor(value);
            }
        }
        [JsonProperty(PropertyName = "AltBackgroundColor")]
        public string AltBackgroundColorString
        {
            get
            {
                return ColorHelper.ColorToString(AltBackgroundColor);
            }
            set
            {
                AltBackgroundColor = ColorHelper.StringToColor(value);
            }
        }
        [JsonProperty(PropertyName = "LineColor")]
        public string LineColorString
        {
            get
            {
                return ColorHelper.ColorToString(LineColor);
            }
            set
            {
                LineColor = ColorHelper.StringToColor(value);
            }
        }
        [JsonProperty(PropertyName = "FirstRowForegroundColor")]
        public string FirstRowForegroundColorString
        {
            get
            {
                return ColorHelper.ColorToString(FirstRowForegroundColor);
            }
            set
            {
                FirstRowForegroundColor = ColorHelper.StringToColor(value);
            }
        }
        [JsonProperty(PropertyName = "FirstRowBackgroundColor")]
        public string FirstRowBackgroundColorString
        {
            get
            {
                return ColorHelper.ColorToString(FirstRowBackgroundColor);
            }
            set
            {
                FirstRowBackgroundColor = ColorHelper.StringToColor(value);
            }
        }
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for(int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
        [JsonProperty(PropertyName = "FirstRowLineColor")]
        public string FirstRowLineColorString
        {
            get
            {
                return ColorHelper.ColorToString(FirstRowLineColor);
            }
            set
            {
                FirstRowLineColor = ColorHelper.StringToColor(value);
            }
        }
        [JsonProperty(PropertyName = "FirstColumnForegroundColor")]
        public string FirstColumnForegroundColorString
        {
            get
            {
                return ColorHelper.ColorToString(FirstColumnForegroundColor);
            }
            set
            {
                FirstColumnForegroundColor = ColorHelper.StringToColor(value);
            }
        }
        [JsonProperty(PropertyName = "FirstColumnBackgroundColor")]
        public string FirstColumnBackgroundColorString
        {
            get
            {
                return ColorHelper.ColorToString(FirstColumnBackgroundColor);
            }
            set
            {
                FirstColumnBackgroundColor = ColorHelper.StringToColor(value);
            }
        }
        [JsonProperty(PropertyName = "FirstColumnLineColor")]
        public string FirstColumnLineColorString
        {
            get
            {
                return ColorHelper.ColorToString(FirstColumnLineColor);
            }
            set
            {
                FirstColumnLineColor = ColorHelper.StringToColor(value);
            }
        }
        public TableStyle()
        {
            Name = null;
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
            return JsonConvert.SerializeObject(this);
        }
        public static TableStyle Deserialize(string json)
        {
            return JsonConvert.DeserializeObject<TableStyle>(json);
        }
        public TableStyle Clone()
        {
            return Deserialize(Serialize());
        }
        public bool MatchesColors(TableColorInfo colors)
        {
            bool result = false;
            if(ForegroundColor == colors.ForegroundColor)
            {
                if(BackgroundColor == colors.BackgroundColor)
                {
                    if(AltBackgroundColor == colors.AltBackgroundColor)
                    {
                        if(LineColor == colors.LineColor)
                        {
                            if(FirstRowForegroundColor == colors.FirstRowForegroundColor)
                            {
                                if(FirstRowBackgroundColor == colors.FirstRowBackgroundColor)
                                {
                                    if(FirstRowLineColor == colors.FirstRowLineColor)
                                    {
                                        if(FirstColumnForegroundColor == colors.FirstColumnForegroundColor)
                                        {
                                            if(FirstColumnBackgroundColor == colors.FirstColumnBackgroundColor)
                                            {
                                                if(FirstColumnLineColor == colors.FirstColumnLineColor)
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
            if(UInt32.TryParse(text, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out result))
                return (byte)result;

            return 0;
        }
        public static string ToRgbaString(string redHex, string greenHex, string blueHex, double alpha)
        {
            int red = int.Parse(redHex, NumberStyles.HexNumber);
            int green = int.Parse(greenHex, NumberStyles.HexNumber);
            int blue = int.Parse(blueHex, NumberStyles.HexNumber);
            return DecodeString("", "z\u0003ß\u0087îZ") + 
                string.Format("{0}", red) + DecodeString("\u0080", "±\u001BóëÃÐÚ<ñO\u000B") + 
                string.Format("{0}", green) + DecodeString("\u00A0", "D\u009Eì¼ýæ") + 
                string.Format("{0}", blue) + DecodeString("´", "lÀ¦Äóp¿") + 
                alpha.ToString(DecodeString("åòÓ", ""), CultureInfo.InvariantCulture) + DecodeString("\u000F", "©µ\u00942Hí\u00AD\u0006g");
        }
        public static string ToBase64Id(string text)
        {
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(text.Replace(DecodeString("\u0015", "þ\u009F4L\u008C"), DecodeString("@", "ªÄvzÈ\u0010R.9"))));
        }
    }
}
