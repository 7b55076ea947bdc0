// Types that files of this part name in this namespace and no file declares under that name, each with
// only what its callers use; scrambled names as the callers write them.
using System;

namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
    // A text position (line, column) as the document engine's callers name it: the same value as this
    // folder's TextPosition (None, Shift, ordering by line then column), whose copy depends on the
    // document class that is not built.
    public class _xx___x_xx_x_x__xxxxxxx : IComparable, IEquatable<_xx___x_xx_x_x__xxxxxxx>
    {
        public readonly int __x_x_xxx_x_xxxxx__x_xx;
        public readonly int __x__x___xxx_x_____xxx_;

        public _xx___x_xx_x_x__xxxxxxx(int line, int column)
        {
            __x_x_xxx_x_xxxxx__x_xx = line;
            __x__x___xxx_x_____xxx_ = column;
        }

        // No position.
        public static readonly _xx___x_xx_x_x__xxxxxxx _x__x______xx___xxx__x_ = new _xx___x_xx_x_x__xxxxxxx(-1, 0);

        // The position offset columns further on the same line.
        public static _xx___x_xx_x_x__xxxxxxx _x__xx___x__x___x(_xx___x_xx_x_x__xxxxxxx position, int offset)
        {
            return new _xx___x_xx_x_x__xxxxxxx(position.__x_x_xxx_x_xxxxx__x_xx, position.__x__x___xxx_x_____xxx_ + offset);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as _xx___x_xx_x_x__xxxxxxx);
        }

        public bool Equals(_xx___x_xx_x_x__xxxxxxx other)
        {
            return !ReferenceEquals(other, null)
                && __x_x_xxx_x_xxxxx__x_xx == other.__x_x_xxx_x_xxxxx__x_xx
                && __x__x___xxx_x_____xxx_ == other.__x__x___xxx_x_____xxx_;
        }

        public override int GetHashCode()
        {
            return __x_x_xxx_x_xxxxx__x_xx * 65536 + __x__x___xxx_x_____xxx_;
        }

        public int CompareTo(object obj)
        {
            var other = (_xx___x_xx_x_x__xxxxxxx)obj;
            if (__x_x_xxx_x_xxxxx__x_xx != other.__x_x_xxx_x_xxxxx__x_xx)
            {
                return __x_x_xxx_x_xxxxx__x_xx - other.__x_x_xxx_x_xxxxx__x_xx;
            }

            return __x__x___xxx_x_____xxx_ - other.__x__x___xxx_x_____xxx_;
        }

        public static bool operator >(_xx___x_xx_x_x__xxxxxxx left, _xx___x_xx_x_x__xxxxxxx right) => left.CompareTo(right) > 0;

        public static bool operator <(_xx___x_xx_x_x__xxxxxxx left, _xx___x_xx_x_x__xxxxxxx right) => left.CompareTo(right) < 0;

        public static bool operator >=(_xx___x_xx_x_x__xxxxxxx left, _xx___x_xx_x_x__xxxxxxx right) => left.CompareTo(right) >= 0;

        public static bool operator <=(_xx___x_xx_x_x__xxxxxxx left, _xx___x_xx_x_x__xxxxxxx right) => left.CompareTo(right) <= 0;

        public static bool operator ==(_xx___x_xx_x_x__xxxxxxx left, _xx___x_xx_x_x__xxxxxxx right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(_xx___x_xx_x_x__xxxxxxx left, _xx___x_xx_x_x__xxxxxxx right) => !(left == right);
    }
}

namespace Ixlerio._x_x_xx__x__x_xxxxx___
{

    // A saved selection (start, end, select position and the reflow start / end) that TextSelection.Load
    // (SvgItem2.cs) puts back; the fields as the callers name them.
    public class __xxx_xxxxx_xxxx__xx_x_
    {
        public _xx___x_xx_x_x__xxxxxxx _xxx__x_xx__xx______x_x;
        public _xx___x_xx_x_x__xxxxxxx _x_x_x________xxxx_xx_x_;
        public _xx___x_xx_x_x__xxxxxxx _x__x___x_xx____xx___x_;
        public _xx___x_xx_x_x__xxxxxxx __xx_x___xx_x_xxxxxx___x;
        public _xx___x_xx_x_x__xxxxxxx _xx__xxx_xxxxx_____x__xx;
    }
}
