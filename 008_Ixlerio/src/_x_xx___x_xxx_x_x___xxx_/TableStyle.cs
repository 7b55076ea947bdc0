/*
 * Holds a named table color scheme of ten SkiaSharp colors, covering the body, the first row and
 * the first column, and moves it to and from JSON. The serializer skips each color field and
 * writes a paired string property instead, which converts through a helper class on get and set.
 * So the JSON holds only those strings plus Name and Group. Clone goes through that JSON,
 * CopyColorsFrom copies the colors directly, and ColorsMatch compares all ten against another
 * object's nullable colors. Two static helpers build text from hex parts and encode text as
 * Base64, using string pieces that Unscramble restores at run time.
 */
using SkiaSharp;
using Newtonsoft.Json;
using System.Globalization;
using System.Text;
using Ixlerio.___xxx________xx_xxx___;

#nullable disable
#pragma warning disable 1591

namespace Ixlerio._x_xx___x_xxx_x_x___xxx_{
public class TableStyle
{
    [JsonProperty(PropertyName = "Name")]
    public string Name;
    [JsonProperty(PropertyName = "Group")]
    public string Group;
    /// <summary>
    /// The ten SKColor fields are not serialized. Each is written and read through its matching
    /// *Text property below, so a new color field needs its own text property, or it will not
    /// survive ToJson, FromJson or Clone.
    /// </summary>
    [JsonIgnore]
    public SKColor ForeColor;
    [JsonIgnore]
    public SKColor BackColor;
    [JsonIgnore]
    public SKColor AltBackColor;
    [JsonIgnore]
    public SKColor LineColor;
    [JsonIgnore]
    public SKColor FirstRowForeColor;
    [JsonIgnore]
    public SKColor FirstRowBackColor;
    [JsonIgnore]
    public SKColor FirstRowLineColor;
    [JsonIgnore]
    public SKColor FirstColumnForeColor;
    [JsonIgnore]
    public SKColor FirstColumnBackColor;
    [JsonIgnore]
    public SKColor FirstColumnLineColor;
    [JsonProperty(PropertyName = "ForegroundColor")]
    public string ForegroundColorText
    {
        // The getter turns the color into text with one helper, and the setter turns text back
        // into the color with the other. Every *Text property below follows this pattern for its
        // own field.
        get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(ForeColor);
        set => ForeColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
    }

    [JsonProperty(PropertyName = "BackgroundColor")]
    public string BackgroundColorText
    {
        get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(BackColor);
        set => BackColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
    }

    [JsonProperty(PropertyName = "AltBackgroundColor")]
    public string AltBackgroundColorText
    {
        get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(AltBackColor);
        set => AltBackColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
    }

    [JsonProperty(PropertyName = "LineColor")]
    public string LineColorText
    {
        get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(LineColor);
        set => LineColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
    }

    /// <summary>
    /// Adds the first four key characters into a char seed, then XORs each text character with
    /// (seed + i * 7) % 255, because % binds tighter than ^. For example, a key "ABCD" gives
    /// 65+66+67+68 = 266, so character 0 is XORed with 11 and character 1 with 18. Applying the
    /// same key twice returns the input.
    /// </summary>
    static string Unscramble(string text, string key){char seed = (char)(key[0] + key[1] + key[2] + key[3]);char[] chars = text.ToCharArray();for (int i = 0; i < chars.Length; i++)chars[i] = (char)(chars[i] ^ (seed + i * 7)%255);return new string(chars);}

    [JsonProperty(PropertyName = "FirstRowForegroundColor")]
    public string FirstRowForegroundColorText
    {
        get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(FirstRowForeColor);
        set => FirstRowForeColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
    }

    [JsonProperty(PropertyName = "FirstRowBackgroundColor")]
    public string FirstRowBackgroundColorText
    {
        get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(FirstRowBackColor);
        set => FirstRowBackColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
    }

    [JsonProperty(PropertyName = "FirstRowLineColor")]
    public string FirstRowLineColorText
    {
        get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(FirstRowLineColor);
        set => FirstRowLineColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
    }

    [JsonProperty(PropertyName = "FirstColumnForegroundColor")]
    public string FirstColumnForegroundColorText
    {
        get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(FirstColumnForeColor);
        set => FirstColumnForeColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
    }

    [JsonProperty(PropertyName = "FirstColumnBackgroundColor")]
    public string FirstColumnBackgroundColorText
    {
        get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(FirstColumnBackColor);
        set => FirstColumnBackColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
    }

    [JsonProperty(PropertyName = "FirstColumnLineColor")]
    public string FirstColumnLineColorText
    {
        get => _x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(FirstColumnLineColor);
        set => FirstColumnLineColor = _x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
    }

    /// <summary>
    /// Name starts null and every color starts Empty. Group is left at its default of null.
    /// </summary>
    public TableStyle()
    {
        Name = null;
        ResetColors();
    }

    /// <summary>
    /// SKColor.Empty is the all-zero color, so a fresh style has no visible colors until they are
    /// set or read from JSON.
    /// </summary>
    private void ResetColors()
    {
        ForeColor = SKColor.Empty;
        BackColor = SKColor.Empty;
        AltBackColor = SKColor.Empty;
        LineColor = SKColor.Empty;
        FirstRowForeColor = SKColor.Empty;
        FirstRowBackColor = SKColor.Empty;
        FirstRowLineColor = SKColor.Empty;
        FirstColumnForeColor = SKColor.Empty;
        FirstColumnBackColor = SKColor.Empty;
        FirstColumnLineColor = SKColor.Empty;
    }

    /// <summary>
    /// Copies only the ten colors, not Name or Group. A null source throws at the first access.
    /// </summary>
    public void CopyColorsFrom(TableStyle source)
    {
        ForeColor = source.ForeColor;
        BackColor = source.BackColor;
        AltBackColor = source.AltBackColor;
        LineColor = source.LineColor;
        FirstRowForeColor = source.FirstRowForeColor;
        FirstRowBackColor = source.FirstRowBackColor;
        FirstRowLineColor = source.FirstRowLineColor;
        FirstColumnForeColor = source.FirstColumnForeColor;
        FirstColumnBackColor = source.FirstColumnBackColor;
        FirstColumnLineColor = source.FirstColumnLineColor;
    }

    public string ToJson() { return JsonConvert.SerializeObject(this); }
    public static TableStyle FromJson(string json) { return JsonConvert.DeserializeObject<TableStyle>(json); }
    /// <summary>
    /// Deep copies the style by writing and reading JSON, so the copy has only what Name, Group and
    /// the *Text properties carry, and it goes through both helper conversions.
    /// </summary>
    public TableStyle Clone() { return FromJson(ToJson()); }

    /// <summary>
    /// Compares the ten colors in a fixed order: body fore, back, alternate back and line colors,
    /// then the first row, then the first column. It stops at the first mismatch and returns true
    /// only if all ten are equal.
    /// </summary>
    public bool ColorsMatch(_xxx__xxx_x____xx__xx__x other)
    {
        bool result = false;
        SKColor color = ForeColor;
        // When a value on other is null, the check is false. An unset color there never matches,
        // not even an Empty color here.
        SKColor? otherColor = other.___xxx___x____xxx___xxx_;
        if (otherColor.HasValue ? color == otherColor.GetValueOrDefault() : false)
        {
            color = BackColor;
            otherColor = other._xx_x_x_xxx_________x_xx;
            if (otherColor.HasValue ? color == otherColor.GetValueOrDefault() : false)
            {
                color = AltBackColor;
                otherColor = other.__________x_xxx___x_;
                if (otherColor.HasValue ? color == otherColor.GetValueOrDefault() : false)
                {
                    color = LineColor;
                    otherColor = other.__x_____x_x_x_x_xxx_x__;
                    if (otherColor.HasValue ? color == otherColor.GetValueOrDefault() : false)
                    {
                        color = FirstRowForeColor;
                        otherColor = other.__xxxxxx__x__x__xxx__x_;
                        if (otherColor.HasValue ? color == otherColor.GetValueOrDefault() : false)
                        {
                            color = FirstRowBackColor;
                            otherColor = other.__x___xx_x__xx__x_x_xx_x;
                            if (otherColor.HasValue ? color == otherColor.GetValueOrDefault() : false)
                            {
                                color = FirstRowLineColor;
                                otherColor = other.__xx__xx___x___xx_xxx___;
                                if (otherColor.HasValue ? color == otherColor.GetValueOrDefault() : false)
                                {
                                    color = FirstColumnForeColor;
                                    otherColor = other.__xx_x___x_xxxxx_xx__x__;
                                    if (otherColor.HasValue ? color == otherColor.GetValueOrDefault() : false)
                                    {
                                        color = FirstColumnBackColor;
                                        otherColor = other._x_x_x__xx___xx_xx_xxx_;
                                        if (otherColor.HasValue ? color == otherColor.GetValueOrDefault() : false)
                                        {
                                            color = FirstColumnLineColor;
                                            otherColor = other._x_xxx_xx__xxxxxxx__;
                                            if (otherColor.HasValue ? color == otherColor.GetValueOrDefault() : false)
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

    /// <summary>
    /// Parses each component as bare hex digits, so "FF" gives 255 and "80" gives 128. A prefix
    /// such as "0x", or any non-hex character, makes int.Parse throw FormatException.
    /// </summary>
    public static string BuildColorString(string redHex, string greenHex, string blueHex, double opacity)
    {
        int red = int.Parse(redHex, NumberStyles.HexNumber);
        int green = int.Parse(greenHex, NumberStyles.HexNumber);
        int blue = int.Parse(blueHex, NumberStyles.HexNumber);
        // The pieces are joined in a fixed order: a restored piece, red, a piece, green, a piece,
        // blue, a piece, the opacity, then a closing piece. Opacity is formatted with a restored
        // format string and the invariant culture, so the decimal separator does not depend on the
        // machine's locale.
        return (Unscramble("çûÁË\u0099", "`ôÝbü\u0087") + $"{red}" + Unscramble("õ", "") + $"{green}" + Unscramble("æ", "d\u007F0¶aÛ") + $"{blue}") + Unscramble("õ", "") + opacity.ToString(Unscramble("?8-", "Deå\u007F¾Î\u009EQ¿â\u0084»½"), CultureInfo.InvariantCulture) + Unscramble("3", "F\u008B\u001625p");
    }

    /// <summary>
    /// Replaces each occurrence of one restored piece with another, encodes the result as UTF-8 and
    /// returns it as Base64. A null text throws at the Replace call.
    /// </summary>
    public static string ToBase64(string text) { return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(text.Replace(Unscramble("\u0018", "ñty2&\u001E"), Unscramble("\u0014", "ß9 ú¨Ôà\u001E7?-´;0T")))); }
}
}
