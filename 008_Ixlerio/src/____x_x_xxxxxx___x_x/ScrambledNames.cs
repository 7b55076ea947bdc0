// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.
using System;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    // A text position (line, column) as its callers name it: None, ordering by line then column, and the
    // shifts for a deletion and an insertion, as Ixlerio.TextModel.TextPosition.
    public class ___xx_____xxx___xxx : IComparable, IEquatable<___xx_____xxx___xxx>
    {
        public readonly int __xxx__xxxx_xx_xxxxx_x;
        public readonly int __xx___xxxxxx___xx__xxx;

        public ___xx_____xxx___xxx(int line, int column)
        {
            __xxx__xxxx_xx_xxxxx_x = line;
            __xx___xxxxxx___xx__xxx = column;
        }

        // No position.
        public static readonly ___xx_____xxx___xxx ____x_xx___x__xx_x___x = new ___xx_____xxx___xxx(-1, 0);

        // The position delta columns further on the same line.
        public static ___xx_____xxx___xxx _xx___x_xx_xx__xxx__x__x(___xx_____xxx___xxx position, int delta)
        {
            return new ___xx_____xxx___xxx(position.__xxx__xxxx_xx_xxxxx_x, position.__xx___xxxxxx___xx__xxx + delta);
        }

        public override bool Equals(object obj) => Equals(obj as ___xx_____xxx___xxx);

        public bool Equals(___xx_____xxx___xxx other)
        {
            return !ReferenceEquals(other, null) && __xxx__xxxx_xx_xxxxx_x == other.__xxx__xxxx_xx_xxxxx_x && __xx___xxxxxx___xx__xxx == other.__xx___xxxxxx___xx__xxx;
        }

        public override int GetHashCode() => __xxx__xxxx_xx_xxxxx_x * 65536 + __xx___xxxxxx___xx__xxx;

        public int CompareTo(object obj)
        {
            var other = (___xx_____xxx___xxx)obj;
            if (__xxx__xxxx_xx_xxxxx_x != other.__xxx__xxxx_xx_xxxxx_x)
            {
                return __xxx__xxxx_xx_xxxxx_x - other.__xxx__xxxx_xx_xxxxx_x;
            }

            return __xx___xxxxxx___xx__xxx - other.__xx___xxxxxx___xx__xxx;
        }

        public static bool operator >(___xx_____xxx___xxx left, ___xx_____xxx___xxx right) => left.CompareTo(right) > 0;

        public static bool operator <(___xx_____xxx___xxx left, ___xx_____xxx___xxx right) => left.CompareTo(right) < 0;

        public static bool operator >=(___xx_____xxx___xxx left, ___xx_____xxx___xxx right) => left.CompareTo(right) >= 0;

        public static bool operator <=(___xx_____xxx___xxx left, ___xx_____xxx___xxx right) => left.CompareTo(right) <= 0;

        public static bool operator ==(___xx_____xxx___xxx left, ___xx_____xxx___xxx right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(___xx_____xxx___xxx left, ___xx_____xxx___xxx right) => !(left == right);

        // The position after length characters were deleted at start.
        internal ___xx_____xxx___xxx _____xxxxx_x__xx___x(___xx_____xxx___xxx start, int length)
        {
            if (start.__xxx__xxxx_xx_xxxxx_x != __xxx__xxxx_xx_xxxxx_x || start.__xx___xxxxxx___xx__xxx >= __xx___xxxxxx___xx__xxx)
            {
                return this;
            }

            if (start.__xx___xxxxxx___xx__xxx + length >= __xx___xxxxxx___xx__xxx)
            {
                return new ___xx_____xxx___xxx(__xxx__xxxx_xx_xxxxx_x, start.__xx___xxxxxx___xx__xxx);
            }

            return new ___xx_____xxx___xxx(__xxx__xxxx_xx_xxxxx_x, __xx___xxxxxx___xx__xxx - length);
        }

        // The position after text was inserted at start.
        internal ___xx_____xxx___xxx ____xx_xxx___x_xxxx__xxx(___xx_____xxx___xxx start, string text)
        {
            if (start > this)
            {
                return this;
            }

            int lineCount = 0, lastNewline = -1;
            for (int index = text.IndexOf('\n'); index != -1; index = text.IndexOf('\n', index + 1))
            {
                lineCount++;
                lastNewline = index;
            }

            if (start.__xxx__xxxx_xx_xxxxx_x != __xxx__xxxx_xx_xxxxx_x)
            {
                return lineCount == 0 ? this : new ___xx_____xxx___xxx(__xxx__xxxx_xx_xxxxx_x + lineCount, __xx___xxxxxx___xx__xxx);
            }

            if (lineCount == 0)
            {
                return new ___xx_____xxx___xxx(__xxx__xxxx_xx_xxxxx_x, __xx___xxxxxx___xx__xxx + text.Length);
            }

            return new ___xx_____xxx___xxx(__xxx__xxxx_xx_xxxxx_x + lineCount, text.Length - lastNewline - 1 + __xx___xxxxxx___xx__xxx - start.__xx___xxxxxx___xx__xxx);
        }
    }

    // The state a ___xxxxxx_x__xxx_xxx__ holds (copied, and locked when the bool is true): five positions, the range
    // and two flags, under the names its callers use.
    public class ___x_xx__x_____x_xxxxx_
    {
        public ___xx_____xxx___xxx _xxxx_xx_____x____xxx_x = new ___xx_____xxx___xxx(0, 0);
        public ___xx_____xxx___xxx _xx_xxxxxx__x_x_xx_xx_x_ = new ___xx_____xxx___xxx(0, 0);
        public ___xx_____xxx___xxx __x_xx_x__x__xx_x_xx__x = new ___xx_____xxx___xxx(0, 0);
        public ___xx_____xxx___xxx ____xx_xx___xxx__x____x_ = new ___xx_____xxx___xxx(0, 0);
        public ___xx_____xxx___xxx ___xx_xxx___x__xx__xx__ = new ___xx_____xxx___xxx(0, 0);
        public bool ___xxxxx_x__x_x_xx___xx;
        public ___xx_____xxx___xxx _x_xx__xxxx__xx_x_xx_x__ = ___xx_____xxx___xxx.____x_xx___x__xx_x___x;
        public ___xx_____xxx___xxx _x_x_x_xx_xx___x__xx_x_ = ___xx_____xxx___xxx.____x_xx___x__xx_x___x;
        public bool _____xxx_x_x_xxx_x__x__x;
        public readonly bool IsLocked;

        public ___x_xx__x_____x_xxxxx_()
        {
        }

        public ___x_xx__x_____x_xxxxx_(___x_xx__x_____x_xxxxx_ source, bool locked)
        {
            _xxxx_xx_____x____xxx_x = source._xxxx_xx_____x____xxx_x;
            _xx_xxxxxx__x_x_xx_xx_x_ = source._xx_xxxxxx__x_x_xx_xx_x_;
            __x_xx_x__x__xx_x_xx__x = source.__x_xx_x__x__xx_x_xx__x;
            ____xx_xx___xxx__x____x_ = source.____xx_xx___xxx__x____x_;
            ___xx_xxx___x__xx__xx__ = source.___xx_xxx___x__xx__xx__;
            ___xxxxx_x__x_x_xx___xx = source.___xxxxx_x__x_x_xx___xx;
            _x_xx__xxxx__xx_x_xx_x__ = source._x_xx__xxxx__xx_x_xx_x__;
            _x_x_x_xx_xx___x__xx_x_ = source._x_x_x_xx_xx___x__xx_x_;
            _____xxx_x_x_xxx_x__x__x = source._____xxx_x_x_xxx_x__x__x;
            IsLocked = locked;
        }

        // Takes the positions and flags of a snapshot.
        public void _x_xxx_xx_x__x_xx_xxxxxx(___xxxxxx_x__xxx_xxx__ snapshot)
        {
            _xxxx_xx_____x____xxx_x = snapshot.__xxxx__x____xx_xx_x_xx_;
            _xx_xxxxxx__x_x_xx_xx_x_ = snapshot._xxxx_x____x__xx__xxx_x_;
            __x_xx_x__x__xx_x_xx__x = snapshot._xx_x_xxxxxxxxxxx__xx__x;
            ____xx_xx___xxx__x____x_ = snapshot.__x_xx_xxx_xx______x_x;
            ___xx_xxx___x__xx__xx__ = snapshot._______x___xxxxxx_xx____;
            ___xxxxx_x__x_x_xx___xx = snapshot.___xx__x_x____x_xxx__x_x;
            _x_xx__xxxx__xx_x_xx_x__ = snapshot.__xxx_x_xxxxx_x__x___xx_;
            _x_x_x_xx_xx___x__xx_x_ = snapshot.___x____x_xx__xxx__xx__;
            _____xxx_x_x_xxx_x__x__x = snapshot.____x_xx__x___x_xx__x;
        }
    }

    // What changed in a document change (first argument of _xxxxxx_xx_x______x____x); the members callers name.
    public enum _xxxx__x__xxx__xxxxx__x
    {
        ___xx_x_xxx__x_____x_x_x,
        __x_____xx___xxx__x__xx_,
        _x___x__x_x_x_x_________
    }

    // Where a document change comes from (carried by _xxxxxx_xx_x______x____x); the members callers name.
    public enum ___x_xxx_____x_x__xxx_x_
    {
        _____x____xxxx_x__x_x_,
        ___xxx_xx___x____xxx_x_,
        _x_x___xxx_xxx__xx__xxx_,
        _x_x__x_x_xx_____xxxx___
    }
}
