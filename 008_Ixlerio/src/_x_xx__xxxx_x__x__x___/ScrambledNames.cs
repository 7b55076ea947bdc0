// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.
using System;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    // A text position (line, column) as this folder's callers name it: None, Shift, ordering by line then
    // column, as Ixlerio._x_x_xx__x__x_xxxxx___.TextPosition.
    public class _x______x_xx____x_x_x_xx : IComparable, IEquatable<_x______x_xx____x_x_x_xx>
    {
        public readonly int __x_xxx__x____xxx_x_xxx;
        public readonly int _x__x__xxx__x__xx__xx_x_;

        public _x______x_xx____x_x_x_xx(int line, int column)
        {
            __x_xxx__x____xxx_x_xxx = line;
            _x__x__xxx__x__xx__xx_x_ = column;
        }

        // No position.
        public static readonly _x______x_xx____x_x_x_xx _xx__x_xx___x_xx_xxx_x_x = new _x______x_xx____x_x_x_xx(-1, 0);

        // The position offset columns further on the same line.
        public static _x______x_xx____x_x_x_xx _x__x_x__x__x_x___xxxxxx(_x______x_xx____x_x_x_xx position, int offset)
        {
            return new _x______x_xx____x_x_x_xx(position.__x_xxx__x____xxx_x_xxx, position._x__x__xxx__x__xx__xx_x_ + offset);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as _x______x_xx____x_x_x_xx);
        }

        public bool Equals(_x______x_xx____x_x_x_xx other)
        {
            return !ReferenceEquals(other, null)
                && __x_xxx__x____xxx_x_xxx == other.__x_xxx__x____xxx_x_xxx
                && _x__x__xxx__x__xx__xx_x_ == other._x__x__xxx__x__xx__xx_x_;
        }

        public override int GetHashCode()
        {
            return __x_xxx__x____xxx_x_xxx * 65536 + _x__x__xxx__x__xx__xx_x_;
        }

        public int CompareTo(object obj)
        {
            var other = (_x______x_xx____x_x_x_xx)obj;
            if (__x_xxx__x____xxx_x_xxx != other.__x_xxx__x____xxx_x_xxx)
            {
                return __x_xxx__x____xxx_x_xxx - other.__x_xxx__x____xxx_x_xxx;
            }

            return _x__x__xxx__x__xx__xx_x_ - other._x__x__xxx__x__xx__xx_x_;
        }

        public static bool operator >(_x______x_xx____x_x_x_xx left, _x______x_xx____x_x_x_xx right) => left.CompareTo(right) > 0;

        public static bool operator <(_x______x_xx____x_x_x_xx left, _x______x_xx____x_x_x_xx right) => left.CompareTo(right) < 0;

        public static bool operator >=(_x______x_xx____x_x_x_xx left, _x______x_xx____x_x_x_xx right) => left.CompareTo(right) >= 0;

        public static bool operator <=(_x______x_xx____x_x_x_xx left, _x______x_xx____x_x_x_xx right) => left.CompareTo(right) <= 0;

        public static bool operator ==(_x______x_xx____x_x_x_xx left, _x______x_xx____x_x_x_xx right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(_x______x_xx____x_x_x_xx left, _x______x_xx____x_x_x_xx right) => !(left == right);
    }

    // A selection as SelectionState.CopyFrom reads it: start, end, select position and the marked range.
    public class _xx__xxx_xx_x___xx_xxx__
    {
        public _x______x_xx____x_x_x_xx _xx_xx__xxxxxxxxx_x_x__;
    }
}

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    // Base of the parser of this folder that names it: Ixlerio.TextModel.MatchReplacer under the names its callers
    // give it: its match, its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class _x_xxx___xxxxxxxx_xxxx_ : Ixlerio.TextModel.MatchReplacer
    {
        public class ____x__x_x_x_x__xx_xxx : MatchGroup
        {
            public ____x__x_x_x_x__xx_xxx(int index, string value) : base(index, value)
            {
            }
        }

        public class _x_xxxx_xxxx__xxx_xx__ : MatchResult
        {
            public _x_xxxx_xxxx__xxx_xx__(params ____x__x_x_x_x__xx_xxx[] groups) : base(groups)
            {
            }
        }

        internal static string ___xxx_x___x_x___x_xxx_x(string text, System.Collections.Generic.List<_x_xxxx_xxxx__xxx_xx__> matches, System.Func<_x_xxxx_xxxx__xxx_xx__, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((_x_xxxx_xxxx__xxx_xx__)match), count, start);
        }
    }
}
