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
            return __xx__x_x__x_xxxxxx_xxxx.__x_x__xx__x__xx___x___(Color);
        }

        set
        {
            Color = __xx__x_x__x_xxxxxx_xxxx.__x_xxxxx_xxx___xxx_xx__(value);
        }
    }
    
    internal string Serialized => _x_xx_xxx_xxxxxxxxxxxx_._xxx__xxx_xx_x__xx_xx_xx + JsonConvert.SerializeObject(this);

    internal static FormulaData Parse(string text)
    {
        if(!text.StartsWith(_x_xx_xxx_xxxxxxxxxxxx_._xxx__xxx_xx_x__xx_xx_xx))
        {
            throw new Exception(Decode("°o~nzt@\u000B[T! +u=\u0007\u000E\u0003\u001D\u000Cõ\u00AD", "u\u0096\u0080m24") + text);    
        }

        return JsonConvert.DeserializeObject<FormulaData>(text.Substring(_x_xx_xxx_xxxxxxxxxxxx_._xxx__xxx_xx_x__xx_xx_xx.Length));
    }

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
