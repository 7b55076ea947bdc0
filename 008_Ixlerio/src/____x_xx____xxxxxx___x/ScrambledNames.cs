// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.
using System;

namespace Ixlerio.____x_xx____xxxxxx___x
{
    public class _____xxxx___x____xxxxxx_
    {
    }
    // A text position (line, column) as this folder's callers name it: None, Shift, ordering by line then
    // column, as Ixlerio._x_x_xx__x__x_xxxxx___.TextPosition.
    public class ___x__x_xx__x_____x__x_ : IComparable, IEquatable<___x__x_xx__x_____x__x_>
    {
        public readonly int _____xxxx__x___x___x_xxx;
        public readonly int __x__xxxxx_xxxx_x__x_xx;

        public ___x__x_xx__x_____x__x_(int line, int column)
        {
            _____xxxx__x___x___x_xxx = line;
            __x__xxxxx_xxxx_x__x_xx = column;
        }

        // No position.
        public static readonly ___x__x_xx__x_____x__x_ ____x_xx__x___x_x__x_x = new ___x__x_xx__x_____x__x_(-1, 0);

        // The position offset columns further on the same line.
        public static ___x__x_xx__x_____x__x_ ____x___xxx__x__x__x__(___x__x_xx__x_____x__x_ position, int offset)
        {
            return new ___x__x_xx__x_____x__x_(position._____xxxx__x___x___x_xxx, position.__x__xxxxx_xxxx_x__x_xx + offset);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ___x__x_xx__x_____x__x_);
        }

        public bool Equals(___x__x_xx__x_____x__x_ other)
        {
            return !ReferenceEquals(other, null)
                && _____xxxx__x___x___x_xxx == other._____xxxx__x___x___x_xxx
                && __x__xxxxx_xxxx_x__x_xx == other.__x__xxxxx_xxxx_x__x_xx;
        }

        public override int GetHashCode()
        {
            return _____xxxx__x___x___x_xxx * 65536 + __x__xxxxx_xxxx_x__x_xx;
        }

        public int CompareTo(object obj)
        {
            var other = (___x__x_xx__x_____x__x_)obj;
            if (_____xxxx__x___x___x_xxx != other._____xxxx__x___x___x_xxx)
            {
                return _____xxxx__x___x___x_xxx - other._____xxxx__x___x___x_xxx;
            }

            return __x__xxxxx_xxxx_x__x_xx - other.__x__xxxxx_xxxx_x__x_xx;
        }

        public static bool operator >(___x__x_xx__x_____x__x_ left, ___x__x_xx__x_____x__x_ right) => left.CompareTo(right) > 0;

        public static bool operator <(___x__x_xx__x_____x__x_ left, ___x__x_xx__x_____x__x_ right) => left.CompareTo(right) < 0;

        public static bool operator >=(___x__x_xx__x_____x__x_ left, ___x__x_xx__x_____x__x_ right) => left.CompareTo(right) >= 0;

        public static bool operator <=(___x__x_xx__x_____x__x_ left, ___x__x_xx__x_____x__x_ right) => left.CompareTo(right) <= 0;

        public static bool operator ==(___x__x_xx__x_____x__x_ left, ___x__x_xx__x_____x__x_ right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(___x__x_xx__x_____x__x_ left, ___x__x_xx__x_____x__x_ right) => !(left == right);
    }

    // A selection as SelectionState.CopyFrom reads it: start, end, cursor and the highlighted range.
    public class __x____x_x__x__x_xxx_x__
    {
        public ___x__x_xx__x_____x__x_ __xxxx__xx____xxxxx_x___;
        public ___x__x_xx__x_____x__x_ __x_x_x__xx___xxx_x___x_;
        public ___x__x_xx__x_____x__x_ __x___x_x_x_x__x_xxxx_xx;
        public ___x__x_xx__x_____x__x_ _x_xxx__x_xx_x___xxx___;
        public ___x__x_xx__x_____x__x_ __x__x_x___x__x_xxx_;
    }
}
