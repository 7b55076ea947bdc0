/*
 * Holds a math expression and its color, and converts both to and from a text form made of a fixed
 * prefix followed by JSON. Color is skipped by JSON and travels instead as the TextColor string
 * through a pair of conversion helpers, so SerializedText followed by Parse brings back both
 * fields. Parse throws when the prefix is absent.
 */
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
      get => Ixlerio._x____x_x_xx_xxxx__xxxx._xxxxx_____xx_xxx_x_xxxx._x_x_xx__xx______x___x_x(Color);
      set => Color = Ixlerio._x____x_x_xx_xxxx__xxxx._xxxxx_____xx_xxx_x_xxxx._x_xx_xx__x__x___xxxx(value);
    }

    internal string SerializedText { get => _x_x_x_xxx_xx_x_x__x._x___x_xxxxx__x_x__x__ + Newtonsoft.Json.JsonConvert.SerializeObject(this); }

    internal static MathExpressionData Parse(string text) {
      if (!text.StartsWith(_x_x_x_xxx_xx_x_x__x._x___x_xxxxx__x_x__x__)) {
        throw new System.Exception(Decode("ð®±¯¹µ\u0087Ê\u0098\u0095a`k5}GNC]L5m", "d`\u008Aj<,º«\r3\u007F") + text);
      }
      return Newtonsoft.Json.JsonConvert.DeserializeObject<MathExpressionData>(text.Substring(_x_x_x_xxx_xx_x_x__x._x___x_xxxxx__x_x__x__.Length));
    }

    /// <summary>
    /// XORs each char with (seed + i * 7) % 255, where seed is the sum of the key's first four
    /// chars, so the key needs at least four chars.
    /// </summary>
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
