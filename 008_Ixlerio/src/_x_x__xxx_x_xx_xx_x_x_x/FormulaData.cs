/*
 * Stores a formula's expression and text colour, and converts it to and from a string made of a
 * fixed marker prefix followed by JSON. The colour is written to JSON as hex under the name
 * TextColor through ColorText, and the SKColor property itself is left out. Parse expects text in
 * the form that Serialized produces.
 */
using WelreLio._x_xxxx___xx_xx_xx_x_;
using Ixlerio.____xxxxxx__x___x__x___;
using Newtonsoft.Json;
using SkiaSharp;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x;

public class FormulaData
{  
    [UmbraPreserve]
    public string Expression { get; set; }

    [JsonIgnore]
    public SKColor Color { get; set; }

    [JsonProperty(PropertyName = "TextColor")]
    public string ColorText
    {
        get
        {
            return Ixlerio.ColorHelper.ToHex(Color);
        }

        set
        {
            Color = Ixlerio.ColorHelper.FromHex(value);
        }
    }
    
    /// <summary>
    /// Parse removes exactly this prefix length before it deserializes the rest.
    /// </summary>
    internal string Serialized => Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage._xxxxx_xx__xx_____x_xx_ + JsonConvert.SerializeObject(this);

    internal static FormulaData Parse(string text)
    {
        // Text without the prefix raises a plain Exception, and the message ends with the rejected
        // text.
        if(!text.StartsWith(Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage._xxxxx_xx__xx_____x_xx_))
        {
            throw new Exception(Decode("°o~nzt@\u000B[T! +u=\u0007\u000E\u0003\u001D\u000Cõ\u00AD", "u\u0096\u0080m24") + text);    
        }

        return JsonConvert.DeserializeObject<FormulaData>(text.Substring(Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage._xxxxx_xx__xx_____x_xx_.Length));
    }

    /// <summary>
    /// XORs each char with (seed + 7 × index) mod 255, where seed is the sum of the first four key
    /// chars cut to a char. With seed 100, the char at index 2 is XORed with 114.
    /// </summary>
    private static string Decode(string data, string key)
    {
        char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
        char[] chars = data.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed) + i*7)%255);
        }

        return new string(chars);
    }
}
