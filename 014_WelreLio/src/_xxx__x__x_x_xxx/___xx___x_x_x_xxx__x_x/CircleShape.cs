using CoreFx.System.Drawing;
namespace WelreLio._xxx__x__x_x_xxx.___xx___x_x_x_xxx__x_x;
public sealed class CircleShape : __xx_xx_xx__xxxxx____xx
{
  public static int ___x_xx__x__x__x_x__xx;
  private PointF center;
  private float radius;
  private RectangleF bounds;

  public override void _x_______x___x_xxx___xx_()
  {
    _x_x_xxxxx_xx__xx_xxx__x._xx___x_x_x_xxxxx_xx__x.____xxx______xxxx_xx__xx(this);
  }

  public CircleShape()
  {
    CircleShape.___x_xx__x__x__x_x__xx++;
  }

  public override RectangleF __x_x_xx__________x_
  {
    get
    {
      return this.bounds;
    }
  }

  public void _xx_x____xxxx__xx__x__x(
    _x______x____x__xx context,
    PointF circleCenter,
    float circleRadius)
  {
    this.___x_x___xx_xxxxxxxx__x_();
    this._xxx___xxx___x_xx__xxxx_(CircleShape.Decode("Ý\u00A0¢§¿\u0093Æ·", "ËA\u0002¯"), circleCenter.X);
    this._xxx___xxx___x_xx__xxxx_(CircleShape.Decode("dk{hFX\u001Fa", "Nå¼\u0016f°$'\r"), circleCenter.Y);
    this._xxx___xxx___x_xx__xxxx_(CircleShape.Decode("CY[/8'", "ÀðX'/\u000E"), circleRadius);
    this.center = circleCenter;
    this.radius = circleRadius;
    this.bounds = new RectangleF(circleCenter.X - circleRadius, circleCenter.Y - circleRadius, circleRadius * 2f, circleRadius * 2f);
    this._xxxx_______x____xxxxx_ = context;
    this._x_x__xxx_x_xx___x__x__ = context.___xx_xx__x__xxxxx__x__;
    this._x_xx_xx_xxxxx_x__xx___ = context._________x_x_x__xxx__xxx;
    this._xxxxx__xxx_x___x___ = context._____xxxx_xx_____x___x_x;
  }

  private static string Decode(string text, string key)
  {
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = text.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
    {
      chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
    }
    return new string(chars);
  }

  public sealed override void ____xxx___x_x____xxxx_x()
  {
    this._xxxx_______x____xxxxx_.____x___xxx__xx_xxx__xx._xxxx_x_x__x_x_xx__x_xx(this._xxxxx__xxx_x___x___, this._x_xx_xx_xxxxx_x__xx___, this._x_x__xxx_x_xx___x__x__, this.center, this.radius);
  }
}
