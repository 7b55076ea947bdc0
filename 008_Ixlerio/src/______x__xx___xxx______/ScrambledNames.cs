// Types that files of this part name and no file declares (under any name: no twin found), each with
// only what its callers use; scrambled names as the callers write them.
using System;

namespace Ixlerio.______x__xx___xxx______
{
    // A text position (line, column) as its callers name it: None, ordering by line then column and the
    // position some columns further, as Ixlerio.TextModel.TextPosition.
    public class _xxx_________x_x____xxx_ : IComparable, IEquatable<_xxx_________x_x____xxx_>
    {
        public readonly int __xxx_x_xxx_xxx_x_____xx;
        public readonly int __xx____x___x___x_xx_xx;

        public _xxx_________x_x____xxx_(int line, int column)
        {
            __xxx_x_xxx_xxx_x_____xx = line;
            __xx____x___x___x_xx_xx = column;
        }

        // No position.
        public static readonly _xxx_________x_x____xxx_ _xx____xx_xxxxxxxxx_xx_ = new _xxx_________x_x____xxx_(-1, 0);

        // The position delta columns further on the same line.
        public static _xxx_________x_x____xxx_ _x__x_xxx__xx_xxxxx(_xxx_________x_x____xxx_ position, int delta)
        {
            return new _xxx_________x_x____xxx_(position.__xxx_x_xxx_xxx_x_____xx, position.__xx____x___x___x_xx_xx + delta);
        }

        public override bool Equals(object obj) => Equals(obj as _xxx_________x_x____xxx_);

        public bool Equals(_xxx_________x_x____xxx_ other)
        {
            return !ReferenceEquals(other, null) && __xxx_x_xxx_xxx_x_____xx == other.__xxx_x_xxx_xxx_x_____xx && __xx____x___x___x_xx_xx == other.__xx____x___x___x_xx_xx;
        }

        public override int GetHashCode() => __xxx_x_xxx_xxx_x_____xx * 65536 + __xx____x___x___x_xx_xx;

        public int CompareTo(object obj)
        {
            var other = (_xxx_________x_x____xxx_)obj;
            if (__xxx_x_xxx_xxx_x_____xx != other.__xxx_x_xxx_xxx_x_____xx)
            {
                return __xxx_x_xxx_xxx_x_____xx - other.__xxx_x_xxx_xxx_x_____xx;
            }

            return __xx____x___x___x_xx_xx - other.__xx____x___x___x_xx_xx;
        }

        public static bool operator >(_xxx_________x_x____xxx_ left, _xxx_________x_x____xxx_ right) => left.CompareTo(right) > 0;

        public static bool operator <(_xxx_________x_x____xxx_ left, _xxx_________x_x____xxx_ right) => left.CompareTo(right) < 0;

        public static bool operator >=(_xxx_________x_x____xxx_ left, _xxx_________x_x____xxx_ right) => left.CompareTo(right) >= 0;

        public static bool operator <=(_xxx_________x_x____xxx_ left, _xxx_________x_x____xxx_ right) => left.CompareTo(right) <= 0;

        public static bool operator ==(_xxx_________x_x____xxx_ left, _xxx_________x_x____xxx_ right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(_xxx_________x_x____xxx_ left, _xxx_________x_x____xxx_ right) => !(left == right);
    }
}

namespace Ixlerio.______x__xx___xxx______
{
    // Base of the parser of this folder that names it: Ixlerio.TextModel.MatchReplacer under the names its callers
    // give it: its match, its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class __xxxx_x__x_xxxxxx__xxx : Ixlerio.TextModel.MatchReplacer
    {
        public class ___xxx__xxxx_x___x_xx_ : MatchGroup
        {
            public ___xxx__xxxx_x___x_xx_(int index, string value) : base(index, value)
            {
            }
        }

        public class _xx___x_____xxx____xxxx_ : MatchResult
        {
            public _xx___x_____xxx____xxxx_(params ___xxx__xxxx_x___x_xx_[] groups) : base(groups)
            {
            }
        }

        internal static string _xxxxxxxxxx_x__xxx_x____(string text, System.Collections.Generic.List<_xx___x_____xxx____xxxx_> matches, System.Func<_xx___x_____xxx____xxxx_, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((_xx___x_____xxx____xxxx_)match), count, start);
        }
    }
}
