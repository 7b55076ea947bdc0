/*
 * Sets up a four-cornered drawable element from a context and an array of points, and derives its
 * bounds from those points. Drawing traces the corners once and, when an inherited flag is set,
 * traces them a second time with a wider line. A static counter records each construction. The
 * same private Decode routine appears in the other two classes.
 */
using System;
using CoreFx.System.Drawing;
namespace WelreLio._xxx__x__x_x_xxx.___xx___x_x_x_xxx__x_x;
public sealed class ____xxx__x_x__x_x : __xx_xx_xx__xxxxx____xx
{
  /// <summary>
  /// Raised once per constructor and shared by every instance.
  /// </summary>
  public static int _xxxx_xxxx__x_xx____x___;
  private PointF[] corners;
  private RectangleF bounds;

  public override void _x_______x___x_xxx___xx_()
  {
    _x_x_xxxxx_xx__xx_xxx__x._x__x_xx__xx_xx_xx_____x.____xxx______xxxx_xx__xx(this);
  }

  public ____xxx__x_x__x_x()
  {
    ____xxx__x_x__x_x._xxxx_xxxx__x_xx____x___++;
  }

  /// <summary>
  /// Empty until the setup method runs, because only that method assigns bounds.
  /// </summary>
  public sealed override RectangleF __x_x_xx__________x_
  {
    get
    {
      return this.bounds;
    }
  }

  /// <summary>
  /// Corners are stored before the length check, so an array that is not four points long still
  /// replaces the previous corners before the exception is thrown. A null array throws when its
  /// Length is read. Both X and Y of every point go to the inherited _xxx___xxx___x_xx__xxxx_.
  /// </summary>
  public void _x_xx__x__x____xx_xx__xx(
    _x______x____x__xx context,
    PointF[] points)
  {
    this.___x_x___xx_xxxxxxxx__x_();
    this.corners = points;
    if (points.Length != 4)
      throw new ArgumentException(____xxx__x_x__x_x.Decode("+\u001A\u0014\u0014çÛàðÍÎÚÜÊ¦ê´\u00A0¯\u0083\u008E\u0080\u0088#oiy|RAM\u001Bvi 87\u000B\u0018\0", "v\u0018\u00A09ß`\u008DA¾"));
    for (int index = 0; index < points.Length; index++)
    {
      this._xxx___xxx___x_xx__xxxx_(____xxx__x_x__x_x.Decode("\u0089naab3|", "Ó\u000E§p}}£ëüP"), points[index].X);
      this._xxx___xxx___x_xx__xxxx_(____xxx__x_x__x_x.Decode("ÞÚÕ\u00AD¾ÿ\u0081", "5¡'°\u008A\\\u0082"), points[index].Y);
    }
    float left = WelreLio._xx_x__x__x_x__x_x_xx._x____xxxxxx_xxx_xxx___x._x_xx__x___xxxxx_x_x_(points[0].X, points[1].X, points[2].X, points[3].X);
    float top = WelreLio._xx_x__x__x_x__x_x_xx._x____xxxxxx_xxx_xxx___x._x_xx__x___xxxxx_x_x_(points[0].Y, points[1].Y, points[2].Y, points[3].Y);
    float right = WelreLio._xx_x__x__x_x__x_x_xx._x____xxxxxx_xxx_xxx___x.___xx_x____x_xxx_xxx__(points[0].X, points[1].X, points[2].X, points[3].X);
    float bottom = WelreLio._xx_x__x__x_x__x_x_xx._x____xxxxxx_xxx_xxx___x.___xx_x____x_xxx_xxx__(points[0].Y, points[1].Y, points[2].Y, points[3].Y);
    // FromLTRB turns the four edges into a rectangle. For example, edges 1, 2, 5, 7 give a width
    // of 4 and a height of 5.
    this.bounds = RectangleF.FromLTRB(left, top, right, bottom);
    this._xxxx_______x____xxxxx_ = context;
    this._xxxxx__xxx_x___x___ = context._____xxxx_xx_____x___x_x;
    this._x_xx_xx_xxxxx_x__xx___ = context._________x_x_x__xxx__xxx;
    this._x_x__xxx_x_xx___x__x__ = context.___xx_xx__x__xxxxx__x__;
  }

  public override void ____xxx___x_x____xxxx_x()
  {
    this._xxxx_______x____xxxxx_.____x___xxx__xx_xxx__xx._x__xxx__x___x_xx___x__x(this._x_xx_xx_xxxxx_x__xx___, this._x_x__xxx_x_xx___x__x__, this.corners, false, 0f);
    // The second trace is skipped unless _xx_xxxx___xx_xxxx___x__ is true.
    if (!this._xx_xxxx___xx_xxxx___x__)
      return;
    // The width is 1.3 times the first width, but never below 1.25. A width of 0.5 yields 1.25,
    // and a width of 2 yields 2.6.
    this._xxxx_______x____xxxxx_.____x___xxx__xx_xxx__xx._x__xxx__x___x_xx___x__x(this._x____x_x_x__x__x____, Math.Max(this._x_x__xxx_x_xx___x__x__ * 1.3f, 1.25f), this.corners, true, this._x___x__x___x_x_xx___());
  }

  private static string Decode(
    string text,
    string key)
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
