/*
 * Holds a table colour theme: ten SKColor values for the body, the first row and the first column,
 * plus a name and a group. The colours are kept in JsonIgnore fields and reach JSON only through
 * string properties whose accessors route through ___x__xxxx__x_xxx_xxxx. ToJson and FromJson
 * build on Newtonsoft.Json, and Clone is simply a round trip through both. ColorsEqual checks the
 * theme against a _______xx_xxxx_xxxxx___x object. Static helpers build colour text from hex
 * components, Base64-encode theme code and transform literal text with DecodeText.
 */
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Globalization;
using System.Text;

namespace Ixlerio.belretec
{
    public class TableTheme
    {
        // 主题名称
        [JsonProperty(PropertyName = "Name")]
        public string Name;
        // 主题分组
        [JsonProperty(PropertyName = "Group")]
        public string Group;
        /// <summary>
        /// The ten SKColor fields are the working colours and are skipped by the serializer. Each
        /// is saved and loaded only through its matching ...Text property below, so a new colour
        /// needs both a field and such a property.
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

        // 前景色
        [JsonProperty(PropertyName = "ForegroundColor")]
        public string ForegroundColorText
        {
            // The getter passes the field to _x__x___x_xx__x____x____ and the setter stores the
            // result of _x__xxx___xx__xxx____x_. Because of this pair, deserializing a JSON key
            // fills the field, and every property below follows the same pattern.
            get { return ___x__xxxx__x_xxx_xxxx._x__x___x_xx__x____x____(ForegroundColor); }
            set { ForegroundColor = ___x__xxxx__x_xxx_xxxx._x__xxx___xx__xxx____x_(value); }
        }
        // 背景色
        [JsonProperty(PropertyName = "BackgroundColor")]
        public string BackgroundColorText
        {
            get { return ___x__xxxx__x_xxx_xxxx._x__x___x_xx__x____x____(BackgroundColor); }
            set { BackgroundColor = ___x__xxxx__x_xxx_xxxx._x__xxx___xx__xxx____x_(value); }
        }
        // 交替行背景色
        [JsonProperty(PropertyName = "AltBackgroundColor")]
        public string AltBackgroundColorText
        {
            get { return ___x__xxxx__x_xxx_xxxx._x__x___x_xx__x____x____(AltBackgroundColor); }
            set { AltBackgroundColor = ___x__xxxx__x_xxx_xxxx._x__xxx___xx__xxx____x_(value); }
        }
        // 边线颜色
        [JsonProperty(PropertyName = "LineColor")]
        public string LineColorText
        {
            get { return ___x__xxxx__x_xxx_xxxx._x__x___x_xx__x____x____(LineColor); }
            set { LineColor = ___x__xxxx__x_xxx_xxxx._x__xxx___xx__xxx____x_(value); }
        }

        // 第一行前景色
        [JsonProperty(PropertyName = "FirstRowForegroundColor")]
        public string FirstRowForegroundColorText
        {
            get { return ___x__xxxx__x_xxx_xxxx._x__x___x_xx__x____x____(FirstRowForegroundColor); }
            set { FirstRowForegroundColor = ___x__xxxx__x_xxx_xxxx._x__xxx___xx__xxx____x_(value); }
        }
        // 第一行背景色
        [JsonProperty(PropertyName = "FirstRowBackgroundColor")]
        public string FirstRowBackgroundColorText
        {
            get { return ___x__xxxx__x_xxx_xxxx._x__x___x_xx__x____x____(FirstRowBackgroundColor); }
            set { FirstRowBackgroundColor = ___x__xxxx__x_xxx_xxxx._x__xxx___xx__xxx____x_(value); }
        }
        // 第一行边线颜色
        [JsonProperty(PropertyName = "FirstRowLineColor")]
        public string FirstRowLineColorText
        {
            get { return ___x__xxxx__x_xxx_xxxx._x__x___x_xx__x____x____(FirstRowLineColor); }
            set { FirstRowLineColor = ___x__xxxx__x_xxx_xxxx._x__xxx___xx__xxx____x_(value); }
        }

        // 第一列前景色
        [JsonProperty(PropertyName = "FirstColumnForegroundColor")]
        public string FirstColumnForegroundColorText
        {
            get { return ___x__xxxx__x_xxx_xxxx._x__x___x_xx__x____x____(FirstColumnForegroundColor); }
            set { FirstColumnForegroundColor = ___x__xxxx__x_xxx_xxxx._x__xxx___xx__xxx____x_(value); }
        }
        // 第一列背景色
        [JsonProperty(PropertyName = "FirstColumnBackgroundColor")]
        public string FirstColumnBackgroundColorText
        {
            get { return ___x__xxxx__x_xxx_xxxx._x__x___x_xx__x____x____(FirstColumnBackgroundColor); }
            set { FirstColumnBackgroundColor = ___x__xxxx__x_xxx_xxxx._x__xxx___xx__xxx____x_(value); }
        }
        // 第一列边线颜色
        [JsonProperty(PropertyName = "FirstColumnLineColor")]
        public string FirstColumnLineColorText
        {
            get { return ___x__xxxx__x_xxx_xxxx._x__x___x_xx__x____x____(FirstColumnLineColor); }
            set { FirstColumnLineColor = ___x__xxxx__x_xxx_xxxx._x__xxx___xx__xxx____x_(value); }
        }

        /// <summary>
        /// Newtonsoft calls this constructor before applying JSON values, so any colour key missing
        /// from the JSON stays SKColor.Empty after FromJson.
        /// </summary>
        public TableTheme()
        {
            Name = null;
            ResetColors();
        }

        private void ResetColors()
        {
            // Sets all ten colours to SKColor.Empty and leaves Name and Group untouched.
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

        // 复制主题颜色
        public void CopyColorsFrom(TableTheme source)
        {
            // Only the ten colours are copied; Name and Group keep their own values. A null source
            // throws NullReferenceException on this first read.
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

        // 导出为JSON文本
        public string ToJson()
        {
            // The output holds Name, Group and the ten ...Text properties, while the raw SKColor
            // fields are left out because of JsonIgnore.
            return JsonConvert.SerializeObject(this);
        }

        private static string DecodeText(string text, string key)
        {
            // Only the first four characters of key feed the seed, and their sum is cut to a char.
            // For example, four characters summing to 400 give a seed of 400.
            char seed = (char)(key[0] + (char)key[1] + (char)key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each char is XORed with (seed + i*7) % 255. With
                // seed 400 at i = 2 the mask is 414 % 255 = 159. The mask stays within 0..254, so
                // only the low byte changes, and applying the same key twice restores the text.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        // 通过文本导入主题
        public static TableTheme FromJson(string json)
        {
            // The JSON has to use the property names declared above. Colours pass through the
            // ...Text setters, so their parsing follows the ___x__xxxx__x_xxx_xxxx helper.
            return JsonConvert.DeserializeObject<TableTheme>(json);
        }

        // 复制当前主题到新对象
        public TableTheme Clone()
        {
            // The copy is independent but holds only what survives ToJson and FromJson: Name,
            // Group and the colours as their text forms yield them back.
            return FromJson(ToJson());
        }

        // 检测颜色是否一致，相同返回true, 否则返回false。
        public bool ColorsEqual(_______xx_xxxx_xxxxx___x colors)
        {
            // Returns true only when all ten colours match their counterparts in colors, and the
            // first mismatch skips the remaining checks. A null colors throws at the first
            // comparison.
            bool equal = false;

            if (ForegroundColor == colors.___x_xx_xx__x_xx__x____)
            {
                if (BackgroundColor == colors._xxx__xx_x____xxxxx___)
                {
                    if (AltBackgroundColor == colors.__x_xxxxx___xxx_x___xx__)
                    {
                        if (LineColor == colors._xx__xxx____xxx_xx__x__x)
                        {
                            if (FirstRowForegroundColor == colors._x_xx_x____x_x__x_x___xx)
                            {
                                if (FirstRowBackgroundColor == colors.___x__xx_xx_x__xxx___xx_)
                                {
                                    if (FirstRowLineColor == colors.___x__xx_x_xxxxxxxx__x__)
                                    {
                                        if (FirstColumnForegroundColor == colors.__x___xx_x___x_x___x__x)
                                        {
                                            if (FirstColumnBackgroundColor == colors.___xxxxxxx_x_xx__xx_xx_x)
                                            {
                                                if (FirstColumnLineColor == colors.__xxxxx_x_xx_x_xxxx_x_x)
                                                {
                                                    equal = true;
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

            return equal;
        }

        private static byte ParseHexByte(string hex)
        {
            uint value;
            // The hex text is parsed with CurrentCulture, and the cast to byte keeps only the low
            // 8 bits, so "1FF" (511) becomes 255. Text that cannot be parsed, including an empty
            // string, returns 0.
            if (uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out value))
            {
                return (byte)value;
            }
            return 0;
        }

        // 将十六进制RGB分量与透明度组合为颜色文本
        public static string ToColorText(string red, string green, string blue, double alpha)
        {
            // Unlike ParseHexByte, int.Parse throws FormatException on text that is not hex. For
            // example, "FF" becomes 255.
            int r = int.Parse(red, NumberStyles.HexNumber);
            int g = int.Parse(green, NumberStyles.HexNumber);
            int b = int.Parse(blue, NumberStyles.HexNumber);
            // The red, green and blue values are written in decimal, in that order, between
            // fragments produced by DecodeText. Alpha is formatted with InvariantCulture, so its
            // decimal separator does not depend on the current culture.
            return DecodeText("Í¡¯µó", "") + string.Format("{0}", r) + DecodeText("X", "") + string.Format("{0}", g) + DecodeText("~", "òW¤c®\u0003K") + string.Format("{0}", b) + DecodeText("¶", "ù\u001F\u0015l¡j") + alpha.ToString(DecodeText("»¼©", "¾%¾èª<su"), CultureInfo.InvariantCulture) + DecodeText("\u0001", "");
        }

        // 将主题代码进行混淆
        public static string Obfuscate(string code)
        {
            // One character, produced by DecodeText, is replaced with another before the text is
            // turned into UTF-8 bytes and Base64 encoded. Decoding the Base64 therefore gives back
            // the replaced text, not the original code.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(code.Replace(DecodeText("Ç", "µÞ}»5ÔM*QúØMQm"), DecodeText("Ì", "ÝDj`ºì"))));
        }
    }
}
