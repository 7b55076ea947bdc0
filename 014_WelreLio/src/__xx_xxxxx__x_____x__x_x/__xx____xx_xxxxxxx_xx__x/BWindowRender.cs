using WelreLio.__xx_xxxxx__x_____x__x_x.__xx____xx_xxxxxxx_xx__x;
using CoreFx.System.Drawing;
using WelreLio.____xx__x__x__x__x.__xxxxx___xxxxxx_x;
using WelreLio.__xx_xxxxx__x_____x__x_x.__xx_xx____x_x__x_x;
using WelreLio.__xx_xxxxx__x_____x__x_x.__x_x__x___x_x_x_xx_xxx_;
using WelreLio.____xx__x__x__x__x.__xxxxx___xxxxxx_x.__x_xxx_xx_x_x;
using WelreLio.__xx_xxxxx__x_____x__x_x.__x_xxx_x_;
using WelreLio.___x_xxxxxxx_xx____xx_x;

namespace WelreLio.__xx_xxxxx__x_____x__x_x.__xx____xx_xxxxxxx_xx__x;

/// <summary>
/// Represents a window that can be rendered with text.
/// </summary>
public sealed class BWindowRender : __xxxx____xx_xx_x____x_x
{
  /// <summary>
  /// Represents the total number of render windows created.
  /// </summary>
  public static int Count;
  private __x_x_x__xxxxxxxxx__xx__ _bounds;
  private __xx_x_x___x__xx__xx_xx _area;
  private string _text;
  private float _fontSize;
  private string _fontName;

  /// <summary>
  /// Executes the logic of the render window.
  /// </summary>
  public override void _xxx__x__x____xxx_x___x_()
  {
    _x__x__xxxxx_xxx__xx_x_.__xxxxx_x_xx_x_xxx_xx_x_.__xxxx_xx__x_xx_x__xx_x(this);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="BWindowRender"/> class.
  /// </summary>
  public BWindowRender() => ++Count;

  /// <summary>
  /// Gets the position and size of the render window.
  /// </summary>
  public sealed override __x_x_x__xxxxxxxxx__xx__ ___xxxxx___xx___xxxxx__x => _bounds;

  /// <summary>
  /// Initializes the render window with the specified parameters.
  /// </summary>
  /// <param name="graphics">The graphics context.</param>
  /// <param name="area">The position and size of the window.</param>
  /// <param name="text">The text to be rendered.</param>
  /// <param name="fontSize">The font size of the text.</param>
  /// <param name="fontName">The font of the text.</param>
  /// <param name="angle">The angle applied to the bounds.</param>
  public void Initialize(__x_x___x__x_xx_x_x_xxxx graphics,
    __xx_x_x___x__xx__xx_xx area, string text, float fontSize,
    string fontName, float angle)
  {
    _xxxx__x___x_____x__x();
    ____xxx_xxx__x__xx__xxx(Decode("", 
      ""), area._xxx__x_x_xxxx__xx__xxx);
    ____xxx_xxx__x__xx__xxx(Decode("", 
      "@qSc\u0005\u0006B"), area.__xxxxx_x___xx_x_x___x_x);
    ____xxx_xxx__x__xx__xxx(Decode("}MGDdW?)", 
      "¨<\u0083².ç\u0087Þ"), fontSize);
    ____xxx_xxx__x__xx__xxx(Decode("qyyII", 
      "Á=t\u009C_ËD"), angle);
    _area = area;
    _text = text;
    _fontSize = fontSize;
    _fontName = fontName;
    __xx_xx__xxxxxxxxx_____x rect = graphics.__x_x__xxx_x____x_x__x._x____xxxxx_xx____x_____(fontName,
      text, fontSize);
    _bounds = new __x_x_x__xxxxxxxxx__xx__(area, rect);
    if(angle != 0.0f)
      _bounds =
        _xxxx__x_x_________x__x.___x_xx__xxxx_xxx_x_(_bounds,
          angle);
    _x__xx_xx__x__x_xxx = angle;
    _xx_x___xx_xxx__xx_x___x = graphics;
    ____xxxx__xxxx___x_x__xx = graphics.__x_x___xxxx_x_xxxx_xxxx;
    __xxxxx______xx__xx = graphics.__xx__xx____x___xxxx_xx_;
    ___x___xxxx____x__xx_x_ = graphics.__x_xx_x_xx_xxx__x_x_;
  }

  /// <inheritdoc/>
  public override void _x_x__xxx__x_x__x_x__xxx()
  {
    if(_fontSize <= 0.0f)
      return;
    if(_fontName == null)
      return;
    if(_fontName == "")
      return;
    _xx_x___xx_xxx__xx_x___x.__x_x__xxx_x____x_x__x.__x_____x__x_____x_xx_x_(____xxxx__xxxx___x_x__xx,
      _fontName, _text, _fontSize, _area,
      _x__xx_xx__x__x_xxx);
  }

  private static string Decode(string text, 
    string key)
  {
    char xor = (char)(
      key[0] +
      key[1] +
      key[2] +
      key[3]);
    char[] chars = text.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
    {
      chars[i] = (char)(chars[i] ^ (xor + i * 7) % 255);
    }
    return new string(chars);
  }
}
