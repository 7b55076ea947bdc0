/*
 * Sets up a drawable element from a context, a kind value, a rectangle and a highlight flag, then
 * draws it by passing those stored values back to a member of the context. The rectangle also
 * serves as the reported bounds, and a static counter tallies every instance created.
 */
using System;
using CoreFx.System.Drawing;
namespace WelreLio._xxx__x__x_x_xxx.___xx___x_x_x_xxx__x_x;
public class ____xx_x__xx_x__xxxxxxx_ : __xx_xx_xx__xxxxx____xx
{
  private WelreLio._xxx__x__x_x_xxx.__xxx__xxxx______xx__xx_._xx__xxxx_xx_x__xx_xx__ symbol;
  private bool highlighted;
  /// <summary>
  /// Shared by all instances and raised once in each constructor, and nothing here lowers it.
  /// </summary>
  public static int _xxxxxxx____xxx__x_____x;
  public RectangleF _x____xx_xxx_x_xx__x__x_ { get; set; }
  public override RectangleF __x_x_xx__________x_
  {
    get
    {
      return _x____xx_xxx_x_xx__x__x_;
    }
  }

  public override void _x_______x___x_xxx___xx_()
  {
    _x_x_xxxxx_xx__xx_xxx__x.__xx__x__xxx___xx__x___.____xxx______xxxx_xx__xx(this);
  }

  public ____xx_x__xx_x__xxxxxxx_()
  {
    _xxxxxxx____xxx__x_____x++;
  }

  /// <summary>
  /// Must run before drawing, because the draw override reads the context, symbol, rectangle and
  /// context-derived values that only this method stores. The one rejected kind throws before any
  /// field changes, so earlier state survives.
  /// </summary>
  public void ____xx_x______x_xxxxx___(_x______x____x__xx context, WelreLio._xxx__x__x_x_xxx.__xxx__xxxx______xx__xx_._xx__xxxx_xx_x__xx_xx__ kind, RectangleF bounds, bool isHighlighted)
  {
    if (kind.Equals((object)WelreLio._xxx__x__x_x_xxx.__xxx__xxxx______xx__xx_._xx__xxxx_xx_x__xx_xx__._xxxx____xx___x____x__xx))
    {
      throw new ArgumentException(Decode("Ú÷ÀÏÊýØ½ë±¸\u008E\u0089\u0081\u0081Üfn2|MWZL\u0012", "¨N9c¥`ß"));
    }

    // Each rectangle component goes with a label to the inherited _xxx___xxx___x_xx__xxxx_ before
    // anything is stored.
    _xxx___xxx___x_xx__xxxx_(Decode("", ""), bounds.X);
    _xxx___xxx___x_xx__xxxx_(Decode("jzEYUU%%5y\u0007", "âûNêÝo\u0011¿p¬\u001D"), bounds.Y);
    _xxx___xxx___x_xx__xxxx_(Decode("", "j\u0012×·*Þ¾Í\n\u0084Ì~\u0086¾7)"), bounds.Width);
    _xxx___xxx___x_xx__xxxx_(Decode("3-,\"<\n\u000C\u001E\u001C®ÏëüûËÞ", ""), bounds.Height);
    _xxxx_______x____xxxxx_ = context;
    _x____xx_xxx_x_xx__x__x_ = bounds;
    _x_xx_xx_xxxxx_x__xx___ = context._________x_x_x__xxx__xxx;
    _xxxxx__xxx_x___x___ = context._____xxxx_xx_____x___x_x;
    _x_x__xxx_x_xx___x__x__ = context.___xx_xx__x__xxxxx__x__;
    symbol = kind;
    highlighted = isHighlighted;
  }

  /// <summary>
  /// Adds the first four key characters into seed, so the key needs at least four characters, and
  /// the char cast wraps the sum modulo 65536. Each character is XORed with (seed + i * 7) % 255.
  /// That value stays within 0–254, so only the low eight bits change. With seed 100, index 0 uses
  /// 100 and index 23 uses 261 % 255 = 6.
  /// </summary>
  private static string Decode(string text, string key)
  {
    char seed = (char) (key[0] + key[1] + key[2] + key[3]);
    char[] chars = text.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
    {
      chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
    }

    return new string(chars);
  }

  /// <summary>
  /// The context value is scaled by 1/255, so 255 becomes 1.0 and 51 becomes 0.2.
  /// </summary>
  public override void ____xxx___x_x____xxxx_x()
  {
    _xxxx_______x____xxxxx_.____x___xxx__xx_xxx__xx._x_____x____x_x__xxx____(symbol, _x____xx_xxx_x_xx__x__x_, _xxxxx__xxx_x___x___._xx_x_xxx_x_xx___x___x_x / 255f, highlighted);
  }
}
