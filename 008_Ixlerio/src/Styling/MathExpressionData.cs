using Ixlerio;

namespace Ixlerio.Styling {
  public class MathExpressionData {
    [WelreLio.___x_xx_x___xx__x__x.UmbraPreserveAttribute]
    public string Expression {
      get; set;
    }

    [Newtonsoft.Json.JsonIgnore]
    public SkiaSharp.SKColor Color {
      get; set;
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "TextColor")]
    public string TextColor {
      get => Ixlerio.ColorHelper.ToHex(Color);
      set => Color = Ixlerio.ColorHelper.FromHex(value);
    }

    internal string SerializedText { get => Ixlerio._xx_xxx__x_x____x__xx_xx._xx___x__xxxxxxx_xx._xxxxx_xx__xx_____x_xx_ + Newtonsoft.Json.JsonConvert.SerializeObject(this); }

    internal static MathExpressionData Parse(string text) {
      if (!text.StartsWith(Ixlerio._xx_xxx__x_x____x__xx_xx._xx___x__xxxxxxx_xx._xxxxx_xx__xx_____x_xx_)) {
        throw new System.Exception(Decode("ð®±¯¹µ\u0087Ê\u0098\u0095a`k5}GNC]L5m", "d`\u008Aj<,º«\r3\u007F") + text);
      }
      return Newtonsoft.Json.JsonConvert.DeserializeObject<MathExpressionData>(text.Substring(Ixlerio._xx_xxx__x_x____x__xx_xx._xx___x__xxxxxxx_xx._xxxxx_xx__xx_____x_xx_.Length));
    }

    private static string Decode(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

  }
}
