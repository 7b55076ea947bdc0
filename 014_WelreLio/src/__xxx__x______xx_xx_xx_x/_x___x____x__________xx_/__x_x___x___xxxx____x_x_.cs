/*
 * Defines a four-corner shape whose bounding rectangle is derived from its corners. The setup
 * method runs a base step, stores the corner array, requires exactly four points, and logs each X
 * and Y through a base method under fixed labels. It then builds the bounds from two helper
 * results and copies the context plus three of its values into inherited fields. Drawing uses
 * those fields: one pass always runs, and a second, marked pass runs only when an inherited flag
 * is set.
 */
using Newtonsoft.Json;
using CoreFx.System.Drawing;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using WelreLio;

namespace WelreLio.__xxx__x______xx_xx_xx_x._x___x____x__________xx_
{
  public sealed class __x_x___x___xxxx____x_x_ : _xxx_______x_x_x_
  {
    /// <summary>
    /// Static counter raised by every constructor call, so it counts instances made across the
    /// whole process.
    /// </summary>
    public static int ___x____xx_xx__x___x_xx;
    private PointF[] _corners;
    private RectangleF _bounds;

    public override void ___xx_x____xxxxx_xx_x_() => _xx_x_x_____x___x_xx___x.__xxx_xxxxxx__x____xxx_._xx__xxxx_x_xx__x__x_xx(this);

    public __x_x___x___xxxx____x_x_() => ++___x____xx_xx__x___x_xx;

    public sealed override RectangleF _x_x__xxx__x___xx__x__ => this._bounds;

    public void __x_x__x_xxx_x__x_xx_x_x(
      __________x___xx___xxxxx context,
      PointF[] points)
    {
      // The corners are stored before the length check, so a rejected array still replaces the
      // previous corners; a null array throws NullReferenceException at the Length test.
      this._x__x_x_x__x__xx___x_xxx();
      this._corners = points;
      if (points.Length != 4)
        throw new ArgumentException(Unscramble("¥\u0098\u0096\u0092`ZcqrOY]M'i5/.\0\u000F\u0007\t¡í÷÷þÐÇË\u0099ôç¾ºµ\u008D\u009E\u0082", "N¯Ý\u000B\"\u0080¯\u008F"));
      for (int index = 0; index < points.Length; ++index)
      {
        this._x____xxx__xxx_x_x_x___(Unscramble("gqLBG\u0014\u0019", "ÚÔnø\u0098K\n¦"), points[index].X);
        this._x____xxx__xxx_x_x_x___(Unscramble("\u0082\u0096hf{8D", "¸\u001B}¡T\u0092õðÙ '"), points[index].Y);
      }
      // The first helper's results become the left and top edges and the second helper's the right
      // and bottom, matching the argument order of RectangleF.FromLTRB.
      float x1 = WelreLio._xxx______xxxxx_xx__xxx_._xxxx____xx_xx__xx___x_._x_x_xx_xx_x_x_xxx___(
        points[0].X,
        points[1].X,
        points[2].X,
        points[3].X);
      float y1 = WelreLio._xxx______xxxxx_xx__xxx_._xxxx____xx_xx__xx___x_._x_x_xx_xx_x_x_xxx___(
        points[0].Y,
        points[1].Y,
        points[2].Y,
        points[3].Y);
      float x2 = WelreLio._xxx______xxxxx_xx__xxx_._xxxx____xx_xx__xx___x_.___xx_xxxx__xx__x_xx(
        points[0].X,
        points[1].X,
        points[2].X,
        points[3].X);
      float y2 = WelreLio._xxx______xxxxx_xx__xxx_._xxxx____xx_xx__xx___x_.___xx_xxxx__xx__x_xx(
        points[0].Y,
        points[1].Y,
        points[2].Y,
        points[3].Y);
      this._bounds = RectangleF.FromLTRB(x1, y1, x2, y2);
      this._xxx_xx_xxxxxxxxxxx_xx = context;
      this.___xx_xxx_x__xx_____xxxx = context._____x__xx__xx__x__xxx;
      this.__xx_xx_xxx____x__xx_x = context.__xxxxx_x_xx_x__x___xx__;
      this.___x_x_xxxx___xxx__ = context._x___xxxxxx__x___xxx__xx;
    }

    /// <summary>
    /// Each character is XORed with (seed + i * 7) % 255, a mask from 0 to 254 that changes by
    /// position; seed is the sum of the key's first four characters wrapped to 16 bits, so the key
    /// needs at least four characters.
    /// </summary>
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

    public override void ____x_xx__xxxx___x_xx___()
    {
      this._xxx_xx_xxxxxxxxxxx_xx._x_xxx_x__x__xx_xxx__xx_._xx____xx_x_xxx_x_xxx_(this.__xx_xx_xxx____x__xx_x, this.___x_x_xxxx___xxx__, this._corners, false, 0.0f);
        if (!this.___xx__xx_xx_xx_xx__x_)
            return;
        // The second pass's width is at least 1.25: a stored width of 2 gives 2.6, while 0.5 gives
        // 0.65 and is raised to 1.25.
        this._xxx_xx_xxxxxxxxxxx_xx._x_xxx_x__x__xx_xxx__xx_._xx____xx_x_xxx_x_xxx_(this.__xxxx___x_x_x_xxxx_xx_x, Math.Max(this.___x_x_xxxx___xxx__ * 1.3f, 1.25f), this._corners, true, this._xxxx_x_x_xx_xx_xx_xxx_x());
    }
  }
}
