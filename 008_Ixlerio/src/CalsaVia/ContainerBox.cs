/*
 * Holds a set of text positions for a container, each read through its own property, plus open,
 * valid and range flags. The box is a wrapped ContainerBoxState that is never reassigned. Equality
 * and hashing use only OuterStart, InnerStart, InnerEnd, OuterEnd and Anchor. Edits are applied by
 * the ShiftedBy overloads, which return a new box with all five positions moved. Intersects tests
 * a span against RangeStart and RangeEnd.
 */
using System.Collections.Generic;

namespace CalsaVia
{
    public class ContainerBox
    {
        /// <summary>
        /// Every property reads from this state, and the field is readonly, so a box's positions
        /// change only by creating a new box through ShiftedBy.
        /// </summary>
        private readonly ContainerBoxState _box;

        public ContainerBox(ContainerBoxState box)
        {
            // The box keeps a ContainerBoxState built from the argument rather than the argument
            // itself.
            _box = new ContainerBoxState(box, true);
        }

        #region Public Properties

        public __xxx_x___x__xxx__x_x_xx OuterStart
        {
            get { return _box.OuterStart; }
        }

        public __xxx_x___x__xxx__x_x_xx InnerStart
        {
            get { return _box.InnerStart; }
        }
        
        public __xxx_x___x__xxx__x_x_xx InnerEnd
        {
            get { return _box.InnerEnd; }
        }

        public __xxx_x___x__xxx__x_x_xx OuterEnd
        {
            get { return _box.OuterEnd; }
        }

        public __xxx_x___x__xxx__x_x_xx Anchor
        {
            get { return _box.Anchor; }
        }

        public bool IsClosed
        {
            get { return _box.IsClosed; }
        }

        public __xxx_x___x__xxx__x_x_xx RangeStart
        {
            get { return _box.RangeStart; }
        }

        public __xxx_x___x__xxx__x_x_xx RangeEnd
        {
            get { return _box.RangeEnd; }
        }

        public bool IsValid
        {
            get { return _box.IsValid; }
        }

        public bool IsRangeStartUnset 
        {
            // The None position is the marker for a range start that has not been set.
            get { return _box.RangeStart == __xxx_x___x__xxx__x_x_xx.None; }
        } 

        #endregion


        public override bool Equals(object obj)
        {
            // A null or any other type gives false; otherwise the == operator decides.
            if (!(obj is ContainerBox)) return false;
            return this == (obj as ContainerBox);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add wrap on overflow instead of throwing. The same
            // five positions as == are combined, so equal boxes hash alike.
            unchecked
            {
                int hashCode = 1419504170;
                hashCode = hashCode * -1521134295 + EqualityComparer<__xxx_x___x__xxx__x_x_xx>.Default.GetHashCode(OuterStart);
                hashCode = hashCode * -1521134295 + EqualityComparer<__xxx_x___x__xxx__x_x_xx>.Default.GetHashCode(InnerStart);
                hashCode = hashCode * -1521134295 + EqualityComparer<__xxx_x___x__xxx__x_x_xx>.Default.GetHashCode(InnerEnd);
                hashCode = hashCode * -1521134295 + EqualityComparer<__xxx_x___x__xxx__x_x_xx>.Default.GetHashCode(OuterEnd);
                hashCode = hashCode * -1521134295 + EqualityComparer<__xxx_x___x__xxx__x_x_xx>.Default.GetHashCode(Anchor);
                return hashCode;
            }
        }

        public static bool operator == (ContainerBox left, ContainerBox right)
        {
            // ReferenceEquals is used because == on ContainerBox would call this operator again.
            // Two nulls are equal, and one null against a box is not.
            if (ReferenceEquals(left, right)) return true;
            if (ReferenceEquals(left, null)) return false;
            if (ReferenceEquals(right, null)) return false;

            return left.OuterStart == right.OuterStart &&
                   left.InnerStart == right.InnerStart &&
                   left.InnerEnd == right.InnerEnd &&
                   left.OuterEnd == right.OuterEnd &&
                   left.Anchor == right.Anchor;
        }

        public static bool operator != (ContainerBox left, ContainerBox right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Builds a copy of the current state and moves each of the five positions past a deletion
        /// of count characters at position. The result is a new box; this one is not edited in
        /// place.
        /// </summary>
        internal ContainerBox ShiftedBy(__xxx_x___x__xxx__x_x_xx position, int count)
        {
            var copy = new ContainerBoxState(); 
            copy.CopyFrom(this);
            copy.OuterStart = copy.OuterStart.AdjustForDelete(position, count);
            copy.InnerStart = copy.InnerStart.AdjustForDelete(position, count);
            copy.InnerEnd = copy.InnerEnd.AdjustForDelete(position, count);
            copy.OuterEnd = copy.OuterEnd.AdjustForDelete(position, count);
            copy.Anchor = copy.Anchor.AdjustForDelete(position, count);
            return new ContainerBox(copy);
        }

        /// <summary>
        /// Does the same as the deletion overload, but moves the positions for text inserted at
        /// position.
        /// </summary>
        internal ContainerBox ShiftedBy(__xxx_x___x__xxx__x_x_xx position, string text)
        {
            var copy = new ContainerBoxState();
            copy.CopyFrom(this);
            copy.OuterStart = copy.OuterStart.AdjustForInsert(position, text);
            copy.InnerStart = copy.InnerStart.AdjustForInsert(position, text);
            copy.InnerEnd = copy.InnerEnd.AdjustForInsert(position, text);
            copy.OuterEnd = copy.OuterEnd.AdjustForInsert(position, text);
            copy.Anchor = copy.Anchor.AdjustForInsert(position, text);
            return new ContainerBox(copy);
        }

        
        public bool Intersects(__xxx_x___x__xxx__x_x_xx start, __xxx_x___x__xxx__x_x_xx end)
        {
            // The test is half-open, so a span that only touches the range does not count. For a
            // range from 10 to 20, the span 5..10 gives false, 19..25 gives true and 20..30 gives
            // false.
            if (end <= RangeStart || start >= RangeEnd) return false;      
            return true;
        }

        public override string ToString()
        {
            return _box.ToString();
        }
    }
}
