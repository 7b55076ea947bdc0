/*
 * Read-only view over a set of span positions (start, end, inner start and end, anchor, range
 * bounds) plus validity and lock flags, all read from one private data object. Equality and
 * hashing use only the five positions Start, End, InnerStart, InnerEnd and Anchor, so the range
 * bounds and flags play no part in them. The two shift methods fill a fresh data object from this
 * snapshot, replace those five positions with shifted ones through the position type, and return
 * the result as a new snapshot.
 */
using System.Collections.Generic;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    public class SpanSnapshot
    {
        /// <summary>
        /// Every property reads through this object; being readonly, it is set only in the
        /// constructor.
        /// </summary>
        private readonly _xx_xx_xxxx__x_x__xxxx _data;

        public SpanSnapshot(_xx_xx_xxxx__x_x__xxxx data)
        {
            // The field gets a new data object built from the argument with a true flag, not the
            // caller's instance itself.
            _data = new _xx_xx_xxxx__x_x__xxxx(data, true);
        }


        public _xxx_xx__x__xx__xxxx Start => _data._x__x_____x_x_xx____xxx;

        public _xxx_xx__x__xx__xxxx End => _data._x__xxx___x__xx_x___xx_x;

        public _xxx_xx__x__xx__xxxx InnerStart => _data._____xxxx__xx_xx_x__x___;

        public _xxx_xx__x__xx__xxxx InnerEnd => _data.__x___xx___x_x_____xxx;

        public _xxx_xx__x__xx__xxxx Anchor => _data.__xxxx__x___x__xxxx___;

        public bool IsValid => _data._x__x_x_xxxxx______x__;

        public _xxx_xx__x__xx__xxxx RangeStart => _data._xxxx__xx____xx_x___xxx_;

        public _xxx_xx__x__xx__xxxx RangeEnd => _data.__x_x_x____xx_xxx_xxxxx;

        public bool IsLocked => _data._xxxx__xx__xxx___xx__x__;

        /// <summary>
        /// True only when RangeStart equals that static value of the position type, by that type's
        /// == operator.
        /// </summary>
        public bool HasDefaultRangeStart => _data._xxxx__xx____xx_x___xxx_ == _xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___;


        /// <summary>
        /// Any object that is not a SpanSnapshot, null included, gives false; otherwise the ==
        /// operator decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is SpanSnapshot))
            {
                return false;
            }

            return this == obj as SpanSnapshot;
        }


        /// <summary>
        /// Hashes the same five positions that == compares, so equal snapshots hash alike: the seed
        /// is computed unchecked, then each step multiplies the running value by -1521134295 and
        /// adds the next position's hash.
        /// </summary>
        public override int GetHashCode()
        {
            return
                ((((unchecked(1419504170 * -1521134295) + EqualityComparer<_xxx_xx__x__xx__xxxx>.Default.GetHashCode(Start)) *
                    -1521134295 + EqualityComparer<_xxx_xx__x__xx__xxxx>.Default.GetHashCode(End)) *
                 -1521134295 + EqualityComparer<_xxx_xx__x__xx__xxxx>.Default.GetHashCode(InnerStart)) * -1521134295 +
                EqualityComparer<_xxx_xx__x__xx__xxxx>.Default.GetHashCode(InnerEnd)) * -1521134295 +
                EqualityComparer<_xxx_xx__x__xx__xxxx>.Default.GetHashCode(Anchor);
        }

        /// <summary>
        /// The same reference, both null included, is equal; exactly one null is not; otherwise all
        /// five positions must match. RangeStart, RangeEnd, IsValid and IsLocked are not compared,
        /// so snapshots that differ only there are equal.
        /// </summary>
        public static bool operator ==(SpanSnapshot left, SpanSnapshot right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            if (left is null)
            {
                return false;
            }
            if (right is null)
            {
                return false;
            }
            return left.Start == right.Start && left.End == right.End && left.InnerStart == right.InnerStart && left.InnerEnd == right.InnerEnd && left.Anchor == right.Anchor;
        }

        public static bool operator !=(SpanSnapshot left, SpanSnapshot right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Returns a new snapshot in which each of the five compared positions has gone through the
        /// position type's length-based shift at the given position.
        /// </summary>
        internal SpanSnapshot ShiftByLength(_xxx_xx__x__xx__xxxx position,
            int length)
        {
            var data = new _xx_xx_xxxx__x_x__xxxx();
            // The fresh data object is filled from this snapshot first, so any value not
            // reassigned below keeps what that fill call sets.
            data.______x__x___xxxx__xxx_(this);
            data._x__x_____x_x_xx____xxx = data._x__x_____x_x_xx____xxx.__xx_xx__xxx___x____x_xx(position,
                length);
            data._x__xxx___x__xx_x___xx_x = data._x__xxx___x__xx_x___xx_x.__xx_xx__xxx___x____x_xx(position,
                length);
            data._____xxxx__xx_xx_x__x___ = data._____xxxx__xx_xx_x__x___.__xx_xx__xxx___x____x_xx(position,
                length);
            data.__x___xx___x_x_____xxx = data.__x___xx___x_x_____xxx.__xx_xx__xxx___x____x_xx(position,
                length);
            data.__xxxx__x___x__xxxx___ = data.__xxxx__x___x__xxxx___.__xx_xx__xxx___x____x_xx(position,
                length);
            return new SpanSnapshot(data);
        }

        /// <summary>
        /// Works like ShiftByLength but uses the position type's text-based shift; RangeStart and
        /// RangeEnd are not reassigned here either.
        /// </summary>
        internal SpanSnapshot ShiftByText(_xxx_xx__x__xx__xxxx position,
            string text)
        {
            var data = new _xx_xx_xxxx__x_x__xxxx();
            data.______x__x___xxxx__xxx_(this);
            data._x__x_____x_x_xx____xxx = data._x__x_____x_x_xx____xxx._x__x_x_xx__x_x__xxxxx_x(position,
                text);
            data._x__xxx___x__xx_x___xx_x = data._x__xxx___x__xx_x___xx_x._x__x_x_xx__x_x__xxxxx_x(position,
                text);
            data._____xxxx__xx_xx_x__x___ = data._____xxxx__xx_xx_x__x___._x__x_x_xx__x_x__xxxxx_x(position,
                text);
            data.__x___xx___x_x_____xxx = data.__x___xx___x_x_____xxx._x__x_x_xx__x_x__xxxxx_x(position,
                text);
            data.__xxxx__x___x__xxxx___ = data.__xxxx__x___x__xxxx___._x__x_x_xx__x_x__xxxxx_x(position,
                text);
            return new SpanSnapshot(data);
        }

        /// <summary>
        /// Half-open test against RangeStart and RangeEnd, not Start and End, so spans that only
        /// touch do not overlap: for a range from 5 to 10, a query from 10 to 12 is false because
        /// start &gt;= RangeEnd, while one from 9 to 12 is true.
        /// </summary>
        public bool Overlaps(_xxx_xx__x__xx__xxxx start, _xxx_xx__x__xx__xxxx end)
        {
            if (end <= RangeStart ||
                start >= RangeEnd)
            {
                return false;
            }

            return true;
        }

        public override string ToString()
        {
            return _data.ToString();
        }
    }
}
