using WelreLio.__xx_xxxxx__x_____x__x_x.__xx____xx_xxxxxxx_xx__x;
using CoreFx.System.Drawing;
using WelreLio.____xx__x__x__x__x.__xxxxx___xxxxxx_x;
using WelreLio.__xx_xxxxx__x_____x__x_x.__xx_xx____x_x__x_x;
using WelreLio.__xx_xxxxx__x_____x__x_x.__x_x__x___x_x_x_xx_xxx_;
using System;
using WelreLio.____xx__x__x__x__x.__xxxxx___xxxxxx_x.__x_xxx_xx_x_x;
using WelreLio.__xx_xxxxx__x_____x__x_x.__x_xxx_x_;
using WelreLio.___x_xxxxxxx_xx____xx_x;

namespace WelreLio.__xx_xxxxx__x_____x__x_x.__xx____xx_xxxxxxx_xx__x;

/// <summary>
/// Represents a window in the BrainWindow application.
/// </summary>
public sealed class BWindow : __xxxx____xx_xx_x____x_x
{
  /// <summary>
  /// Represents the total number of windows created.
  /// </summary>
  public static int Count;
  private __x_x_x__xxxxxxxxx__xx__ _bounds;
  private __x_x_x__xxxxxxxxx__xx__ _rectangle;
  private float _size;

  /// <summary>
  /// Executes the logic of the window.
  /// </summary>
  public override void _xxx__x__x____xxx_x___x_()
  {
    _x__x__xxxxx_xxx__xx_x_._x__xxxx_xx__xxxxxx__x__.__xxxx_xx__x_xx_x__xx_x(this);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="BWindow"/> class.
  /// </summary>
  public BWindow() => ++Count;

  /// <summary>
  /// Gets the bounds of the window.
  /// </summary>
  public override __x_x_x__xxxxxxxxx__xx__ ___xxxxx___xx___xxxxx__x => _bounds;

  /// <summary>
  /// Initializes the window with the specified graphics object, rectangle, size and angle.
  /// </summary>
  /// <param name="graphics">The graphics object.</param>
  /// <param name="rectangle">The rectangle representing the position and size of the window.</param>
  /// <param name="size">The size used when drawing the window.</param>
  /// <param name="angle">The angle applied to the bounds. Default is 0.</param>
  public void Initialize(__x_x___x__x_xx_x_x_xxxx graphics, __x_x_x__xxxxxxxxx__xx__ rectangle, float size,
  float angle = 0.0f)
  {
    _xxxx__x___x_____x__x();
    ____xxx_xxx__x__xx__xxx(Decode("", 
      ""), rectangle._xx_xx_x__x__x_x____xx_x);
    ____xxx_xxx__x__xx__xxx(Decode("\n\u001AåùõõÅÅÕ\u0099ç", 
      "y&9\u009F\u0002taÇ"), rectangle.__x___xxxxx__x____x__xx);
    ____xxx_xxx__x__xx__xxx(Decode("", 
      "xy»¥\u0014ëä\u008D>3Â"), rectangle._x_x_x__x____x__x__xxxxx);
    ____xxx_xxx__x__xx__xxx(Decode("ÑÏÒÌÞ¨ª¸¾Ì¡\u0095\u009E\u0099ny", 
      ""), rectangle._xx__x_x_x___xx_x___x);
    ____xxx_xxx__x__xx__xxx(Decode("", 
      ""), size);
    ____xxx_xxx__x__xx__xxx(Decode("WS#'7", 
      "Ræ\u009E^»Úâ;å\u0091¯g\u0099¨"), angle);
    _rectangle = rectangle;
    _size = size;
    _x__xx_xx__x__x_xxx = angle;
    if(_x__xx_xx__x__x_xxx == 0.0f)
      _bounds = rectangle;
    else
      _bounds = _xxxx__x_x_________x__x.___x_xx__xxxx_xxx_x_(rectangle,
        _x__xx_xx__x__x_xxx);
    _xx_x___xx_xxx__xx_x___x = graphics;
    ____xxxx__xxxx___x_x__xx = graphics.__x_x___xxxx_x_xxxx_xxxx;
    __xxxxx______xx__xx = graphics.__xx__xx____x___xxxx_xx_;
    ___x___xxxx____x__xx_x_ = graphics.__x_xx_x_xx_xxx__x_x_;
  }

  /// <summary>
  /// Draws the inner content of the window.
  /// </summary>
  public sealed override void _x_x__xxx__x_x__x_x__xxx()
  {
    if(__xxxxx______xx__xx.__x_x___x__xx__x_____x_ != 0 || ____xxxx__xxxx___x_x__xx.__x_x___x__xx__x_____x_ != 0)
      if(_rectangle._x_x_x__x____x__x__xxxxx > 0f && _rectangle._xx__x_x_x___xx_x___x > 0f)
        if(_xxx____x_x_xx__x_x_xx__)
        {
          _xx_x___xx_xxx__xx_x___x.__x_x__xxx_x____x_x__x.__xx___x__xxx_x_x__x_(____xxxx__xxxx___x_x__xx,
            __xxxxx______xx__xx, ___x___xxxx____x__xx_x_, _rectangle, _x__xx_xx__x__x_xxx,
            _size, ____x___xxx_xxxx___x__x._x____xxxx_x_xxxx_x___x, 0.0f);
          _xx_x___xx_xxx__xx_x___x.__x_x__xxx_x____x_x__x.__xx___x__xxx_x_x__x_(__x__xxx_xx__________xx.__xxx__x_xx_xx__xx___xxx,
            _x_x_x_x_xx____xxxxx___x, ___x___xxxx____x__xx_x_, _rectangle, _x__xx_xx__x__x_xxx,
            _size,
            ___xx__x__x_x_xx_xx_xx_x == 0
              ? ____x___xxx_xxxx___x__x.Vertical
              : ____x___xxx_xxxx___x__x.Horizontal,
            global::System.Math.Sign(___xx__x__x_x_xx_xx_xx_x) *
            _xx_x___xx_xxx__xx_x___x.__xxx___xx___x_xxxxx_x());
        }
        else
          _xx_x___xx_xxx__xx_x___x.__x_x__xxx_x____x_x__x.__xx___x__xxx_x_x__x_(____xxxx__xxxx___x_x__xx,
            __xxxxx______xx__xx, ___x___xxxx____x__xx_x_, _rectangle, _x__xx_xx__x__x_xxx,
            _size,
            ____x___xxx_xxxx___x__x._x____xxxx_x_xxxx_x___x, 0.0f);
  }

  private static string Decode(string text, string key)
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
