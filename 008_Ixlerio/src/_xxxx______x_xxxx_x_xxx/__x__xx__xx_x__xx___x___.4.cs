/*
 * A partial class that implements IIxlerioSheet and IDisposable holds static shared state: a
 * logger, four fixed arrays of values from one type, and four strings, all built once when the
 * type is first used. Each string comes from a call to _xx____xxxxxx__x___xx with two string
 * arguments. A private nested class pairs an item with a boolean flag.
 */
using System;
using __xxxxxx_x_x___x_xx___x.__xx_xxx____x_x_x_xx.xx_xx_x__xx___x_______.xxx_xx__x__x_xx__xx.x_xx_xxx_xx_x__x_____;
using _x____x___xx__x__x__x_.xx_x__xxx___x___xx_x__x__.x_xx_x__xxxxx_x_x_x;
using __xxxxxx_x_x___x_xx___x.___x____xx_xxx______x_x_.x__xxx_x_xxxx______;
using SkiaSharp;

namespace Ixlerio._xxxx______x_xxxx_x_xxx;

public partial class __x__xx__xx_x__xx___x___ : IIxlerioSheet, IDisposable
{
    /// <summary>
    /// Created once per type rather than per instance, so every instance shares one logger; its
    /// name is computed by _xx____xxxxxx__x___xx during type initialization.
    /// </summary>
    private static readonly WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger ___xx_x__xxx_x_xx___x___ =
        WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_
            .GetLogger(
                _xx____xxxxxx__x___xx("ñ¤²®ø\u008B\u008D\u008E\u0085×JmuwNLNWM", ""));

    /// <summary>
    /// Six values fixed at type initialization; readonly stops the field from being reassigned, but
    /// the array's elements can still be written by code in this class.
    /// </summary>
    private static readonly ___x_xxxx____xxx_xxx__x[] _x___xxx_xxxx_xx_xx___xx = new ___x_xxxx____xxx_xxx__x[]
    {
        ___x_xxxx____xxx_xxx__x.__x_xxxx_____xx_xx____x, ___x_xxxx____xxx_xxx__x._xx__x____x__x_x__xxx_x,
        ___x_xxxx____xxx_xxx__x._x___x____x_xx_x_x_xx, ___x_xxxx____xxx_xxx__x.___xxxx______xx___x_xxxx,
        ___x_xxxx____xxx_xxx__x._xx___x____xx__x__x__x_, ___x_xxxx____xxx_xxx__x._x_xx_x__xx_x_x__x_x_x_
    };
    /// <summary>
    /// Another six-element array of the same type, built the same way as the one above.
    /// </summary>
    private static readonly ___x_xxxx____xxx_xxx__x[] __x_x___xx_xxx___x_x_x__ = new ___x_xxxx____xxx_xxx__x[]
    {
        ___x_xxxx____xxx_xxx__x._xxxx_xx____xx____x_x_x_, ___x_xxxx____xxx_xxx__x._xx_x_xx_xxxxxxxxxx_xxx,
        ___x_xxxx____xxx_xxx__x._x_xx_xxxx_x___xxxxx__xx, ___x_xxxx____xxx_xxx__x.___xxx__x____x___x_x__,
        ___x_xxxx____xxx_xxx__x._x__xxxxx_x_x__xxx_x_x_, ___x_xxxx____xxx_xxx__x.___x_xx___x_x__x__x___x_
    };
    /// <summary>
    /// Three values; the next array also holds three.
    /// </summary>
    private static readonly ___x_xxxx____xxx_xxx__x[] __x____xxxxxx___xx_____ = new ___x_xxxx____xxx_xxx__x[]
    {
        ___x_xxxx____xxx_xxx__x.___xxxxx___xxxxx, ___x_xxxx____xxx_xxx__x.__xx_xxx_xx__x__xx__xx_x,
        ___x_xxxx____xxx_xxx__x._x_xx____xxxxx_x_xx_x__x
    };
    private static readonly ___x_xxxx____xxx_xxx__x[] _xxx_xx__xx_xxxxxx___xx = new ___x_xxxx____xxx_xxx__x[]
    {
        ___x_xxxx____xxx_xxx__x.____xx_x__x_x__x_xx__x_, ___x_xxxx____xxx_xxx__x._x_xxx_xx_x_xx_x_____xxx,
        ___x_xxxx____xxx_xxx__x._x_xx_x_xxxxxxxx_____x
    };
    /// <summary>
    /// The four strings are initialized in the order they appear, each by a separate call to
    /// _xx____xxxxxx__x___xx.
    /// </summary>
    private static readonly string _xx_xx_x_xxxxx_xx_xx__xx = _xx____xxxxxx__x___xx("", "");
    private static readonly string _x____x___xxx__xx___x___ = _xx____xxxxxx__x___xx("@44* Ø£Î¶ÒÂÀÑÙ±ç¼¹«\u008E±ÛÓXTM1B\u000C\u0004h\u0012", "Ðxõ\"üº\u0002û]º");
    private static readonly string _x__x_____x_xxxx_xx__x_ = _xx____xxxxxx__x___xx("Ox\u007FF\u0003\u001Eg,axh`KF/\u0014¨¢°¿ýÄË\u0096", "");
    private static readonly string __x__x_xxx__xx____x____x = _xx____xxxxxx__x___xx("©ß+,,RrjDFk%7\"4?\u0006>\u0019\u0011\u000CÂâáùÎÌþÒÉ©¥½¿¡ËÁ×\u00A0", "4hÑ\u0084\u000F\t¤*qf)*)'");

    /// <summary>
    /// Wraps an item together with a mutable flag.
    /// </summary>
    private class _xxx_x_x____x___x
    {
        /// <summary>
        /// The constructor is the only place the item is set.
        /// </summary>
        internal _xxx_x_x____x___x(Ixlerio._xx_xxxxxxxx__xxxx___xx.__x__x_xxxx____xxx____ item)
        {
            __x_xx__x_____x_x_x_x_x_ = item;
        }

        /// <summary>
        /// The private setter means the item cannot be replaced from outside the nested class after
        /// construction.
        /// </summary>
        internal Ixlerio._xx_xxxxxxxx__xxxx___xx.__x__x_xxxx____xxx____ __x_xx__x_____x_x_x_x_x_ { get; private set; }
        /// <summary>
        /// Starts false on every new wrapper; the internal setter lets any code in the assembly
        /// change it.
        /// </summary>
        internal bool ____x_x_____x_x___xx_xx_ { get; set; } = false;
    }
}
