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
    }
}
