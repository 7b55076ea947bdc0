/*
 * Holds two points, two timestamps, three untyped objects, flags and a dictionary. It derives the
 * offset between the two points and the elapsed milliseconds between the timestamps. ToString
 * joins labelled values, using each object's runtime type name or a fixed text when the object is
 * null. Copying is split in two: the copy constructor takes six fields, and the static clone
 * method adds five more through an object initializer.
 */
using Newtonsoft.Json;
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using WelreLio;

namespace WelreLio.__xxx__x______xx_xx_xx_x
{
  public class _x__x_xxx_x_x___xxx__xxx
  {
    public PointF _x____xx_x_x______x_x__x;
    public bool _xx__x_xxxxx___xxxxxx;
    public bool ___xx___x_xxxxx__x__xx__;
    public Dictionary<string, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_> _x_x_xx____x__x__xxx_xxx { get; set; }
    public PointF __xxxx_x_xxx___x_x_x_x__;
    public DateTime _xx__xxx_x_xx___xxxxx__;
    public DateTime _xx_x_x____xxx_xx_xxx___;
    public object __xxx__xxxx__x__x__x__xx;
    public object __xx__x__x___xx___xx___;
    public object _x__xx__x__xx_x_xx_x_x__;
    public _xx_x_x_xxx____x__xx _xx_xx___xxx____xx_xx__;
    public ___x_x_xxxxxx___xxx____ __x_xxx_x___x_x_x__x_x_x;
    public bool ______x__x__x__xxx_xx { get; set; }

    public _x__x_xxx_x_x___xxx__xxx()
    {
    }

    /// <summary>
    /// For the two object fields, only their runtime type names appear; neither object's own
    /// ToString is called.
    /// </summary>
    public override string ToString()
    {
        return Unscramble("{tgp\u0006c", "S\u008DÇw?êi") + __x_xxx_x___x_x_x__x_x_x.ToString() + Unscramble("Î", "³M-ÀÃ²æl;\u001A") + (__xxx__xxxx__x__x__x__xx != null ? __xxx__xxxx__x__x__x__xx.GetType().ToString() : Unscramble("\u00D6e111v\u00CE", "Î8®\u00ADMº\u0093ÎþV¥xhî")) + Unscramble("£", "\u0097Á1\u0002îý¯H¼_\"") + (__xx__x__x___xx___xx___ != null ? __xx__x__x___xx___xx___.GetType().ToString() : Unscramble("9\n9V[?<t<R?\u00FCJ\n?\u1B4B\uF881\u1DEC<T<t<a>?\u1BD4\uF55C\0>\u0B52Jf\0f\0z\u0006w\0p/p31<y;<2\uB493N@N\uF0A118`|`\uB250\0~", "t1æV\u000B#õàü\u008CÎ")) + Unscramble("\u00A0ª£µ", "\u0097Uc0;Cñ^") + _xxx__xxxxx_x__x__x__xx.ToString() + Unscramble("UV", "\u0012ð\nbc«\u0099¨") + _xx__x_xxxxx___xxxxxx.ToString() + Unscramble("ûÏÄÐ", "úB¼áQ\t\u009586m") + _x____xx_x_x______x_x__x.X.ToString() + Unscramble("\u001B", "tF\u0004x\u0087x$U¹ ¼Þ\u007F") + _x____xx_x_x______x_x__x.Y.ToString() + Unscramble("H@Y]", "hWZ^H:4;??=j??Q") + __xxxx_x_xxx___x_x_x_x__.X.ToString() + Unscramble("V", "SST4cpzkhX=26;:969\0d") + __xxxx_x_xxx___x_x_x_x__.Y.ToString() + Unscramble("Ã", "HÄ$m\u0093NÑ¥");
    }
    public PointF __xx_xx__x_xx_xx_____x => _x____xx_x_x______x_x__x;
    /// <summary>
    /// First point minus second point on each axis: (10, 5) and (3, 2) give (7, 3).
    /// </summary>
    public PointF __x____x______x_x_____xx => new PointF(this._x____xx_x_x______x_x__x.X - this.__xxxx_x_xxx___x_x_x_x__.X, this._x____xx_x_x______x_x__x.Y - this.__xxxx_x_xxx___x_x_x_x__.Y);
    /// <summary>
    /// Second timestamp minus first, in milliseconds: 1.5 seconds later gives 1500, and the result
    /// is negative if the second is earlier.
    /// </summary>
    public double _xxx__xxxxx_x__x__x__xx => this._xx_x_x____xxx_xx_xxx___.Subtract(this._xx__xxx_x_xx___xxxxx__).TotalMilliseconds;

    /// <summary>
    /// Decodes by XORing each character with (seed + i * 7) % 255, seed being the sum of the key's
    /// first four characters.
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

    /// <summary>
    /// A null source leaves every member at its default; object and reference members are copied as
    /// references, so both instances share those objects.
    /// </summary>
    public _x__x_xxx_x_x___xxx__xxx(_x__x_xxx_x_x___xxx__xxx source)
    {
        if (source == null)
          return;
        __xxxx_x_xxx___x_x_x_x__ = source.__xxxx_x_xxx___x_x_x_x__;
        __xxx__xxxx__x__x__x__xx = source.__xxx__xxxx__x__x__x__xx;
        _xx__xxx_x_xx___xxxxx__ = source._xx__xxx_x_xx___xxxxx__;
        __x_xxx_x___x_x_x__x_x_x = source.__x_xxx_x___x_x_x__x_x_x;
        ___xx___x_xxxxx__x__xx__ = source.___xx___x_xxxxx__x__xx__;
        _xx_xx___xxx____xx_xx__ = source._xx_xx___xxx____xx_xx__;
    }

    /// <summary>
    /// After the copy constructor and this initializer, neither the dictionary property nor the
    /// boolean property is copied, so both keep their defaults; a null argument throws
    /// NullReferenceException when the initializer reads it.
    /// </summary>
    public static _x__x_xxx_x_x___xxx__xxx _x_x__x____xx__xxx_xx___(_x__x_xxx_x_x___xxx__xxx other)
    {
        return new _x__x_xxx_x_x___xxx__xxx(other)
        {
          __xx__x__x___xx___xx___ = other.__xx__x__x___xx___xx___,
          _xx_x_x____xxx_xx_xxx___ = other._xx_x_x____xxx_xx_xxx___,
          _xx__x_xxxxx___xxxxxx = other._xx__x_xxxxx___xxxxxx,
          _x____xx_x_x______x_x__x = other._x____xx_x_x______x_x__x,
          _x__xx__x__xx_x_xx_x_x__ = other._x__xx__x__xx_x_xx_x_x__
        };
    }
  }
}
