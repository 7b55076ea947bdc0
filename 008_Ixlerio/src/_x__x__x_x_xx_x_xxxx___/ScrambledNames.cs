// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.
using System;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
    // A text position (line, column) as its callers name it: None, ordering by line then column, and the
    // shifts for a deletion and an insertion, as Ixlerio.TextModel.TextPosition.
    public class __x_xx_x_xx___x__x____xx : IComparable, IEquatable<__x_xx_x_xx___x__x____xx>
    {
        public readonly int ____xx_x_x_x_x__x_xxx___;
        public readonly int _xxxxx_x___x____x____xxx;

        public __x_xx_x_xx___x__x____xx(int line, int column)
        {
            ____xx_x_x_x_x__x_xxx___ = line;
            _xxxxx_x___x____x____xxx = column;
        }

        // No position.
        public static readonly __x_xx_x_xx___x__x____xx _x__xxx____x___x___xxx_x = new __x_xx_x_xx___x__x____xx(-1, 0);

        public override bool Equals(object obj) => Equals(obj as __x_xx_x_xx___x__x____xx);

        public bool Equals(__x_xx_x_xx___x__x____xx other)
        {
            return !ReferenceEquals(other, null) && ____xx_x_x_x_x__x_xxx___ == other.____xx_x_x_x_x__x_xxx___ && _xxxxx_x___x____x____xxx == other._xxxxx_x___x____x____xxx;
        }

        public override int GetHashCode() => ____xx_x_x_x_x__x_xxx___ * 65536 + _xxxxx_x___x____x____xxx;

        public int CompareTo(object obj)
        {
            var other = (__x_xx_x_xx___x__x____xx)obj;
            if (____xx_x_x_x_x__x_xxx___ != other.____xx_x_x_x_x__x_xxx___)
            {
                return ____xx_x_x_x_x__x_xxx___ - other.____xx_x_x_x_x__x_xxx___;
            }

            return _xxxxx_x___x____x____xxx - other._xxxxx_x___x____x____xxx;
        }

        public static bool operator >(__x_xx_x_xx___x__x____xx left, __x_xx_x_xx___x__x____xx right) => left.CompareTo(right) > 0;

        public static bool operator <(__x_xx_x_xx___x__x____xx left, __x_xx_x_xx___x__x____xx right) => left.CompareTo(right) < 0;

        public static bool operator >=(__x_xx_x_xx___x__x____xx left, __x_xx_x_xx___x__x____xx right) => left.CompareTo(right) >= 0;

        public static bool operator <=(__x_xx_x_xx___x__x____xx left, __x_xx_x_xx___x__x____xx right) => left.CompareTo(right) <= 0;

        public static bool operator ==(__x_xx_x_xx___x__x____xx left, __x_xx_x_xx___x__x____xx right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(__x_xx_x_xx___x__x____xx left, __x_xx_x_xx___x__x____xx right) => !(left == right);
    }
}

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
    // Base of MarkdownDynamicScripts: Ixlerio.TextModel.MatchReplacer under the names this folder's callers give it: its match,
    // its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class _x_x___xx_xx_x__xx__xxxx : Ixlerio.TextModel.MatchReplacer
    {
        public class _x_xxxx__xxx_xxxxxx__x_ : MatchGroup
        {
            public _x_xxxx__xxx_xxxxxx__x_(int index, string value) : base(index, value)
            {
            }
        }

        public class _xxxxxx__x_x____xxx_xx_x : MatchResult
        {
            public _xxxxxx__x_x____xxx_xx_x(_x_xxxx__xxx_xxxxxx__x_[] groups) : base(groups)
            {
            }
        }

        internal static string _x___x__xxx__xxxx_xxxxx(string text, System.Collections.Generic.List<_xxxxxx__x_x____xxx_xx_x> matches, System.Func<_xxxxxx__x_x____xxx_xx_x, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((_xxxxxx__x_x____xxx_xx_x)match), count, start);
        }
    }
}
