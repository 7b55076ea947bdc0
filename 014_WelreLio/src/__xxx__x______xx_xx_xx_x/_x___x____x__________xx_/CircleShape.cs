using Newtonsoft.Json;
using CoreFx.System.Drawing;
using System.ComponentModel.DataAnnotations;
using WelreLio;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio.__xxx__x______xx_xx_xx_x._x___x____x__________xx_
{
  public sealed class CircleShape : _xxx_______x_x_x_
  {
    public static int ______xx____xxx_xxx;
    private PointF _center;
    private float _radius;
    private RectangleF _bounds;

    public override void ___xx_x____xxxxx_xx_x_() => _xx_x_x_____x___x_xx___x.__x_x____x_x_x_xx_xx_xx_._xx__xxxx_x_xx__x__x_xx(this);

    public CircleShape() => ++______xx____xxx_xxx;

    public override RectangleF _x_x__xxx__x___xx__x__ => this._bounds;

    public void __x____xxxxx__xxxxxx_xx(
      __________x___xx___xxxxx context,
      PointF center,
      float radius)
    {
      this._x__x_x_x__x__xx___x_xxx();
      this._x____xxx__xxx_x_x_x___(Unscramble("£¢\u00A0¡¹\u0091Ä©", "Y\u0088\u00A0>~ä"), center.X);
      this._x____xxx__xxx_x_x_x___(Unscramble("£¢\u00A0¡¹\u0091Ä¨", "ú¡ßDm`±þ{¾\u001B@"), center.Y);
      this._x____xxx__xxx_x_x_x___(Unscramble("j~BDAH", "¥\u0086\u00A3=~"), radius);
      this._center = center;
      this._radius = radius;
      this._bounds = new RectangleF(
        _center.X - this._radius,
        _center.Y - this._radius,
        this._radius * 2f,
        this._radius * 2f);
      this._xxx_xx_xxxxxxxxxxx_xx = context;
      this.___x_x_xxxx___xxx__ = context._x___xxxxxx__x___xxx__xx;
      this.__xx_xx_xxx____x__xx_x = context.__xxxxx_x_xx_x__x___xx__;
      this.___xx_xxx_x__xx_____xxxx = context._____x__xx__xx__x__xxx;
    }

    public sealed override void ____x_xx__xxxx___x_xx___() => this._xxx_xx_xxxxxxxxxxx_xx._x_xxx_x__x__xx_xxx__xx_._xx_xx_x__x__x_xx_xxxxxx(
                                this.___xx_xxx_x__xx_____xxxx,
                                this.__xx_xx_xxx____x__xx_x,
                                this.___x_x_xxxx___xxx__,
                                this._center,
                                this._radius);

    private static string Unscramble(string text, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
      {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }
  }
}
