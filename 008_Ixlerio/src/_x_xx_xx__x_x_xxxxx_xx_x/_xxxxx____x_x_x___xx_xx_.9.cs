/*
 * Declares private nested types of the partial class _xxxxx____x_x_x___xx_xx_: a constructor for
 * the nested partial class __x_xxxxxxxx_____xxx_xx, a small data class and four enums. The
 * constructor stores a __xx____xx___x___x_____ kind and two ints, and starts a fourth field at the
 * first member of _x___xxx_x_xxxx__xx__x__. The data class holds a _x__xx_____xx_____xxx__x kind
 * and two ints. No enum member has an explicit value, so each enum numbers from zero in
 * declaration order.
 */
using System.Collections.Concurrent;
namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public partial class _xxxxx____x_x_x___xx_xx_
    {
        private partial class __x_xxxxxxxx_____xxx_xx
        {
            public __x_xxxxxxxx_____xxx_xx(__xx____xx___x___x_____ kind, int first, int second)
            {
                _xx___x_xxx__xxxx_x__x__ = kind;
                _x_x_x___x_xxxx__xxxxxxx = first;
                _x_x_xx_x_____x___x_x___ = second;
                // The first member has value 0, which is also the default an unassigned enum field
                // would hold.
                __xx_x_x_x_x___x____x___ = _x___xxx_x_xxxx__xx__x__.____x__x__x__xx_xxxxx__x;
            }
        }
        /// <summary>
        /// A plain holder with public fields; its constructor only copies its three arguments.
        /// </summary>
        private class _x__xx__xx__xx_xx___xx
        {
            public _x__xx_____xx_____xxx__x _xxx_x__xxxxxxx_xxxxx_x_;
            public int _xxx_xxxxx____xx__x_xxx_;
            public int __x_____xxxxxxxxx_x;
            public _x__xx__xx__xx_xx___xx(_x__xx_____xx_____xxx__x kind, int value, int first)
            {
                _xxx_x__xxxxxxx_xxxxx_x_ = kind;
                _xxx_xxxxx____xx__x_xxx_ = value;
                __x_____xxxxxxxxx_x = first;
            }
        }
        private enum ___xx_x___xx__xxx__x_x_
        {
            _xx_xxx___xxxxxx_xx__x__,
            __xxx____x____x_x____x,
            __x__xxxx_xxx_xxx_xxxxx_,
            __xxx_xxxxx___xxxxxxx__
        }
        /// <summary>
        /// Five members, numbered 0 through 4; the constructor above takes one of them as its kind.
        /// </summary>
        private enum __xx____xx___x___x_____
        {
            _xx_x_x_xx__xx_xxxx_x__,
            _x_x__xx_____x_xxx_xx,
            _xxxxx_xx_x_xxx_xx_xx_,
            __xxxx_xxx_x_x_x_xxxx_x_,
            ___x_xxx__xxx__x_____x__
        }
        private enum _x___xxx_x_xxxx__xx__x__
        {
            ____x__x__x__xx_xxxxx__x,
            _xxx__x_xx_x__xx_x__x__,
            __x_x_x____xxxx_x_x_x___,
            ___xxx___xxx_xxxx_xxx_x,
            ___x_xxx__x__xxxx_xxxxxx,
        }
        private enum _x__xx_____xx_____xxx__x
        {
            __x___xxx___xxx_xxxx_xx_,
            _x_xx_______x_xx_xxxxx_,
            __x_xxxxx_xx_xx___xxxxxx,
            _xx__x___xxxx__x_x_x_x_x,
            _xx__xxx_xxx_____xx_xx,
            _x_x__x___xxxx__x_x_x_xx,
        }
    }
}
