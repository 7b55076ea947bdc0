/*
 * Holds a record of two points, two timestamps, three object slots and two flags, all in public
 * fields. It offers derived readings: the gap between the two points and the time in milliseconds
 * between the two timestamps. Two copy paths exist. The constructor copies six fields, and the
 * static method adds the other five on top of it. ToString joins labels made by Decode with the
 * field values.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
namespace WelreLio._xxx__x__x_x_xxx;
public class _xxxx_x___xxxx_x_xx_x__x
{
  public ___x_xxxxxxx__x__x__xxxx __xxxxxx___x_x_x_xx___x_;
  public __x__x____x_xx___ _x_xx__xxxx__xx_x__x____;
  public PointF ___x___xxxxxx_x_____xx_;
  public PointF ___xx__xxxx__x__xx_xxx;
  public DateTime _xx________xxxx_x;
  public DateTime __x___xxxxxxx__x__xx____;
  public object _x__x_____x____x_x__xx_;
  public object __x_x_xxx_xxxxx_xx___;
  public object ____xxxxxx_xxxxxx__xx__x;
  public bool _x___xxxxx_xxxxx__x_xxxx;
  public bool __xx_xx__xx_x_xxx__x_;

  public _xxxx_x___xxxx_x_xx_x__x()
  {
  }

  public override string ToString()
  {
    // Null object slots print a label instead of a type name. The text includes the
    // elapsed-milliseconds property, not the raw timestamps.
    return Decode("]^]^\u0018\t", "") + this._x_xx__xxxx__xx_x__x____.ToString() + Decode("|", "Í\u0091ã\u0019nÞ\u0004l¹²Aï\u000Bç") + (this._x__x_____x____x_x__xx_ != null ? this._x__x_____x____x_x__xx_.GetType().ToString() : Decode("", "")) + Decode("Ç", "±ßû[à") + (this.__x_x_xxx_xxxxx_xx___ != null ? this.__x_x_xxx_xxxxx_xx___.GetType().ToString() : Decode("Q3!8", "dyvê×\u0084môì#<\u0090F")) + Decode("þÈÁÓ", "e\"wß\u0085") + this.____xxx_x_xx__x____x_xxx.ToString() + Decode("ïü", "") + this._x___xxxxx_xxxxx__x_xxxx.ToString() + Decode("\u009Eèáó", "Òî\u000Eî\u00AD}\u008D") + this.___xx__xxxx__x__xx_xxx.X.ToString() + Decode("ò", "ÌPGz") + this.___xx__xxxx__x__xx_xxx.Y.ToString() + Decode("bf\u007Fw", "") + this.___x___xxxxxx_x_____xx_.X.ToString() + Decode("a", "") + this.___x___xxxxxx_x_____xx_.Y.ToString() + Decode("Ç", "");
  }

  public PointF __x_x_xx_x_xxxx_xx_xxx_
  {
    get
    {
      return this.___xx__xxxx__x__xx_xxx;
    }
  }

  /// <summary>
  /// Subtracts ___x___xxxxxx_x_____xx_ from ___xx__xxxx__x__xx_xxx, so (10, 4) minus (3, 1) gives
  /// (7, 3).
  /// </summary>
  public PointF _x_x___xxx_x__x_xxxxx_
  {
    get
    {
      return new PointF(this.___xx__xxxx__x__xx_xxx.X - this.___x___xxxxxx_x_____xx_.X, this.___xx__xxxx__x__xx_xxx.Y - this.___x___xxxxxx_x_____xx_.Y);
    }
  }

  /// <summary>
  /// Measures from _xx________xxxx_x to __x___xxxxxxx__x__xx____, so a later timestamp 1.5 s ahead
  /// gives 1500. An earlier one gives a negative value.
  /// </summary>
  public double ____xxx_x_xx__x____x_xxx
  {
    get
    {
      return this.__x___xxxxxxx__x__xx____.Subtract(this._xx________xxxx_x).TotalMilliseconds;
    }
  }

  /// <summary>
  /// A null source leaves every field at its default. Only six fields are copied here.
  /// </summary>
  public _xxxx_x___xxxx_x_xx_x__x(_xxxx_x___xxxx_x_xx_x__x source)
  {
    if (source == null)
      return;
    this.___x___xxxxxx_x_____xx_ = source.___x___xxxxxx_x_____xx_;
    this._x__x_____x____x_x__xx_ = source._x__x_____x____x_x__xx_;
    this._xx________xxxx_x = source._xx________xxxx_x;
    this._x_xx__xxxx__xx_x__x____ = source._x_xx__xxxx__xx_x__x____;
    this.__xx_xx__xx_x_xxx__x_ = source.__xx_xx__xx_x_xxx__x_;
    this.__xxxxxx___x_x_x_xx___x_ = source.__xxxxxx___x_x_x_xx___x_;
  }

  /// <summary>
  /// Combined with the constructor, this copies all eleven fields, but not the two auto-properties.
  /// A null source passes the constructor but throws a NullReferenceException in the initializer.
  /// </summary>
  public static _xxxx_x___xxxx_x_xx_x__x _xx______x__xxx____xx__(
    _xxxx_x___xxxx_x_xx_x__x source)
  {
    return new _xxxx_x___xxxx_x_xx_x__x(source)
    {
      __x_x_xxx_xxxxx_xx___ = source.__x_x_xxx_xxxxx_xx___,
      __x___xxxxxxx__x__xx____ = source.__x___xxxxxxx__x__xx____,
      _x___xxxxx_xxxxx__x_xxxx = source._x___xxxxx_xxxxx__x_xxxx,
      ___xx__xxxx__x__xx_xxx = source.___xx__xxxx__x__xx_xxx,
      ____xxxxxx_xxxxxx__xx__x = source.____xxxxxx_xxxxxx__xx__x
    };
  }

  /// <summary>
  /// Works the same as the Decode routines in the other two classes. The key needs at least four
  /// characters.
  /// </summary>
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

  public bool _xxxxxx_xx_xxx_xxx_xxxx_ { get; set; }

  /// <summary>
  /// Neither copy path sets this dictionary, so copies leave it null.
  /// </summary>
  public Dictionary<string, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_>
    __xx_xx_xx_xx___x__xx_xx { get; set; }
}
