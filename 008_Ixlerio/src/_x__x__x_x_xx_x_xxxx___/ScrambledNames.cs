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

        // The position delta columns further on the same line.
        public static __x_xx_x_xx___x__x____xx ___xx_x_xx__xx___x__x_x_(__x_xx_x_xx___x__x____xx position, int delta)
        {
            return new __x_xx_x_xx___x__x____xx(position.____xx_x_x_x_x__x_xxx___, position._xxxxx_x___x____x____xxx + delta);
        }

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

        // The position after length characters were deleted at start.
        internal __x_xx_x_xx___x__x____xx _x_x_x_x_x_xx__xxxx__x_x(__x_xx_x_xx___x__x____xx start, int length)
        {
            if (start.____xx_x_x_x_x__x_xxx___ != ____xx_x_x_x_x__x_xxx___ || start._xxxxx_x___x____x____xxx >= _xxxxx_x___x____x____xxx)
            {
                return this;
            }

            if (start._xxxxx_x___x____x____xxx + length >= _xxxxx_x___x____x____xxx)
            {
                return new __x_xx_x_xx___x__x____xx(____xx_x_x_x_x__x_xxx___, start._xxxxx_x___x____x____xxx);
            }

            return new __x_xx_x_xx___x__x____xx(____xx_x_x_x_x__x_xxx___, _xxxxx_x___x____x____xxx - length);
        }

        // The position after text was inserted at start.
        internal __x_xx_x_xx___x__x____xx ___x_xxx_xxx_x___xx_x_x_(__x_xx_x_xx___x__x____xx start, string text)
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

            if (start.____xx_x_x_x_x__x_xxx___ != ____xx_x_x_x_x__x_xxx___)
            {
                return lineCount == 0 ? this : new __x_xx_x_xx___x__x____xx(____xx_x_x_x_x__x_xxx___ + lineCount, _xxxxx_x___x____x____xxx);
            }

            if (lineCount == 0)
            {
                return new __x_xx_x_xx___x__x____xx(____xx_x_x_x_x__x_xxx___, _xxxxx_x___x____x____xxx + text.Length);
            }

            return new __x_xx_x_xx___x__x____xx(____xx_x_x_x_x__x_xxx___ + lineCount, text.Length - lastNewline - 1 + _xxxxx_x___x____x____xxx - start._xxxxx_x___x____x____xxx);
        }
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
