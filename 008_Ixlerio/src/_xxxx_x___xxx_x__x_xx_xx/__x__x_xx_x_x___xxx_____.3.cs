/*
 * Declares static and nested members for a partial sheet class that implements IIxlerioSheet and
 * IDisposable: one logger, four fixed groups of enum values, four strings and a small private
 * wrapper type. All static fields here are set once, in textual order, when the type is first
 * used, and every instance shares them.
 */
using System.Runtime.Versioning;
using Ixlerio;
using Ixlerio._x__x__x_x_xx_x_xxxx___;
using Ixlerio._xxxx_xx__xxx___x____x__________;
using Ixlerio._xxxx_xx__x_xx__x____;
using WelreLio.______x__xxx_x__x__xx_x;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace Ixlerio._xxxx_x___xxx_x__x_xx_xx;

public partial class __x__x_xx_x_x___xxx_____ : IIxlerioSheet, System.IDisposable
{
    /// <summary>
    /// One logger shared by all instances. Its name comes from the same helper that produces the
    /// string fields below.
    /// </summary>
    private static readonly ILogger ___xxxxx_______xxx_____ = _xx_x_xxxxxxxx__x__x.GetLogger(_xxx_xx_xx__x_x__xxxxx__("", "E#\u0014\rÂâé\u0083N"));
    /// <summary>
    /// First of four fixed groups, two with six entries and two with three. static readonly only
    /// fixes the array references, so code inside the class can still overwrite individual
    /// elements.
    /// </summary>
    private static readonly ____x_xx_x_x_xxx__xx_xx_[] _xx___x__x_xx___x_x__x__ = { ____x_xx_x_x_xxx__xx_xx_.__x_____x_x_x__x_xxxxxxx, ____x_xx_x_x_xxx__xx_xx_._xx__xx____x___xxx_xx__, ____x_xx_x_x_xxx__xx_xx_.__x_xxxx_x__x____, ____x_xx_x_x_xxx__xx_xx_.___x_x___x_xxx___xx___, ____x_xx_x_x_xxx__xx_xx_.___xxx_xx____xx___x__xx, ____x_xx_x_x_xxx__xx_xx_.__x_x_x_x_x_xx__xx_xxxx };
    private static readonly ____x_xx_x_x_xxx__xx_xx_[] __x________x_xx_x_xx_xxx = { ____x_xx_x_x_xxx__xx_xx_.___x__x_x_x__xx__x_xx__x, ____x_xx_x_x_xxx__xx_xx_._xx_x_x__x___x_xx_x____x, ____x_xx_x_x_xxx__xx_xx_._x___x__x_x_x____xx_x_x_, ____x_xx_x_x_xxx__xx_xx_.__x__xx____x___x_x______, ____x_xx_x_x_xxx__xx_xx_._xxx_xx_xxxxxx_x____x__, ____x_xx_x_x_xxx__xx_xx_.__x_xx_x____x____xxxxx_ };
    private static readonly ____x_xx_x_x_xxx__xx_xx_[] ___xx__x__xx_xxxx___xx_ = { ____x_xx_x_x_xxx__xx_xx_.______x___x__x_x_x__, ____x_xx_x_x_xxx__xx_xx_._x______x___x__xx_x_xxxx, ____x_xx_x_x_xxx__xx_xx_._x__x______xxx____xxxxxx };
    private static readonly ____x_xx_x_x_xxx__xx_xx_[] __________xx_x___xx_ = { ____x_xx_x_x_xxx__xx_xx_.__x__x____x_xx__x_x__x_, ____x_xx_x_x_xxx__xx_xx_._xx_xx__x__x___xxx_xxxx, ____x_xx_x_x_xxx__xx_xx_._x_x_xxxxxxxxxx_xxx_x_x };
    /// <summary>
    /// Built once at type initialization by passing an empty first argument and a key to the
    /// helper, the same way as the logger name.
    /// </summary>
    private static readonly string _xx_xx_xx__xx______x__x = _xxx_xx_xx__x_x__xxxxx__("", "\u008A:;\u0082¥Ì\u008Ao]cðsÌ");
    private static readonly string _x__xxxxx_xx_xx__xxx___ = _xxx_xx_xx__x_x__xxxxx__("", "ó¿È\n");
    private static readonly string ________xxxxxx___x_x__xx = _xxx_xx_xx__x_x__xxxxx__("", "Kl½çÛM^\u0091f\rö\u0004");
    private static readonly string _x_xx____xx_xxxx__xxxx_ = _xxx_xx_xx__x_x__xxxxx__("", "Ö\u0085\u0095ÏÓ§îð");

    /// <summary>
    /// Private wrapper that pairs a value with a flag the enclosing class can set.
    /// </summary>
    private class __x_x____________x_x_xx
    {
        /// <summary>
        /// Because the setter is private, only this nested type can replace the value, and it does
        /// so only in its constructor.
        /// </summary>
        internal _xxx___xxxx__xx_xx_____ ____xx___x_x_x___x_xx_x_ { get; private set; }
        /// <summary>
        /// Starts false in the constructor. The internal setter lets the enclosing class change it
        /// later.
        /// </summary>
        internal bool _x_x_xxx_xxx___x { get; set; }

        internal __x_x____________x_x_xx(_xxx___xxxx__xx_xx_____ ____xx__xxxx___x___x__x_)
        {
            ____xx___x_x_x___x_xx_x_ = ____xx__xxxx___x___x__x_;
            _x_x_xxx_xxx___x = false;
        }
    }
}
