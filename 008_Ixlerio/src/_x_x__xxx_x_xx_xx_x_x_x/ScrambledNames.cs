// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.
// The position and selection are also named, unqualified, by Ixlerio.Editing.SelectionState.
global using _xxx_xx__x__xx__xxxx = Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx;
global using _xx_x_x___x____xxx_x_x_ = Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx_x_x___x____xxx_x_x_;
using System;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    // A text position (line, column) as this folder's callers name it: None, Shift, ordering by line then
    // column, as Ixlerio._x_x_xx__x__x_xxxxx___.TextPosition.
    public class _xxx_xx__x__xx__xxxx : IComparable, IEquatable<_xxx_xx__x__xx__xxxx>
    {
        public readonly int _xxxx__x___xxx_x__x___x_;
        public readonly int ___xx______xx__xx_xx_xx_;

        public _xxx_xx__x__xx__xxxx(int line, int column)
        {
            _xxxx__x___xxx_x__x___x_ = line;
            ___xx______xx__xx_xx_xx_ = column;
        }

        // No position.
        public static readonly _xxx_xx__x__xx__xxxx ___xx____x_x__xx_x__x___ = new _xxx_xx__x__xx__xxxx(-1, 0);

        // The position offset columns further on the same line.
        public static _xxx_xx__x__xx__xxxx __xxxx_xxxxxx____xxx_x_(_xxx_xx__x__xx__xxxx position, int offset)
        {
            return new _xxx_xx__x__xx__xxxx(position._xxxx__x___xxx_x__x___x_, position.___xx______xx__xx_xx_xx_ + offset);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as _xxx_xx__x__xx__xxxx);
        }

        public bool Equals(_xxx_xx__x__xx__xxxx other)
        {
            return !ReferenceEquals(other, null)
                && _xxxx__x___xxx_x__x___x_ == other._xxxx__x___xxx_x__x___x_
                && ___xx______xx__xx_xx_xx_ == other.___xx______xx__xx_xx_xx_;
        }

        public override int GetHashCode()
        {
            return _xxxx__x___xxx_x__x___x_ * 65536 + ___xx______xx__xx_xx_xx_;
        }

        public int CompareTo(object obj)
        {
            var other = (_xxx_xx__x__xx__xxxx)obj;
            if (_xxxx__x___xxx_x__x___x_ != other._xxxx__x___xxx_x__x___x_)
            {
                return _xxxx__x___xxx_x__x___x_ - other._xxxx__x___xxx_x__x___x_;
            }

            return ___xx______xx__xx_xx_xx_ - other.___xx______xx__xx_xx_xx_;
        }

        public static bool operator >(_xxx_xx__x__xx__xxxx left, _xxx_xx__x__xx__xxxx right) => left.CompareTo(right) > 0;

        public static bool operator <(_xxx_xx__x__xx__xxxx left, _xxx_xx__x__xx__xxxx right) => left.CompareTo(right) < 0;

        public static bool operator >=(_xxx_xx__x__xx__xxxx left, _xxx_xx__x__xx__xxxx right) => left.CompareTo(right) >= 0;

        public static bool operator <=(_xxx_xx__x__xx__xxxx left, _xxx_xx__x__xx__xxxx right) => left.CompareTo(right) <= 0;

        public static bool operator ==(_xxx_xx__x__xx__xxxx left, _xxx_xx__x__xx__xxxx right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(_xxx_xx__x__xx__xxxx left, _xxx_xx__x__xx__xxxx right) => !(left == right);
    }

    // A selection as SelectionState.CopyFrom reads it: start, end, select position and the highlighted range.
    public class _xx_x_x___x____xxx_x_x_
    {
        public _xxx_xx__x__xx__xxxx ____x_____xxx_xxx__x___x;
        public _xxx_xx__x__xx__xxxx ____x_x__x_xx__xxxx_x__x;
        public _xxx_xx__x__xx__xxxx _x____xx_xx_x_x_xxx___xx;
    }
}
