using System.Collections.Generic;

namespace CalsaVia
{
    public class ContainerBox
    {
        private readonly ContainerBoxState _box;

        public ContainerBox(ContainerBoxState box)
        {
            _box = new ContainerBoxState(box, true);
        }

        #region Public Properties

        public __xxx_x___x__xxx__x_x_xx OuterStart
        {
            get { return _box._____x___x__xxx_xxxx_x; }
        }

        public __xxx_x___x__xxx__x_x_xx InnerStart
        {
            get { return _box._xx___x_xx___x___x__x__x; }
        }
        
        public __xxx_x___x__xxx__x_x_xx InnerEnd
        {
            get { return _box.__xxxxx_xx_xx_x__x__x_xx; }
        }

        public __xxx_x___x__xxx__x_x_xx OuterEnd
        {
            get { return _box.__xx___xxx__xx__xx__xxx_; }
        }

        public __xxx_x___x__xxx__x_x_xx Anchor
        {
            get { return _box._x_x_x____x___xx___xx__; }
        }

        public bool IsClosed
        {
            get { return _box._xx_xxx_x_xx_xx_xxx_x_xx; }
        }

        public __xxx_x___x__xxx__x_x_xx RangeStart
        {
            get { return _box._x__x__x_xxx_____x_x_xx; }
        }

        public __xxx_x___x__xxx__x_x_xx RangeEnd
        {
            get { return _box._xxx___x__x_x_xxxx__xxx_; }
        }

        public bool IsValid
        {
            get { return _box._xx_xx__x___x_xx___xxxx; }
        }

        public bool IsRangeStartUnset 
        {
            get { return _box._x__x__x_xxx_____x_x_xx == __xxx_x___x__xxx__x_x_xx.None; }
        } 

        #endregion


        public override bool Equals(object obj)
        {
            if (!(obj is ContainerBox)) return false;
            return this == (obj as ContainerBox);
        }

        public override int GetHashCode()
        {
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

        internal ContainerBox ShiftedBy(__xxx_x___x__xxx__x_x_xx position, int count)
        {
            var copy = new ContainerBoxState(); 
            copy._x_xxxxx__xxxxx_x_x___(this);
            copy._____x___x__xxx_xxxx_x = copy._____x___x__xxx_xxxx_x.AdjustForDelete(position, count);
            copy._xx___x_xx___x___x__x__x = copy._xx___x_xx___x___x__x__x.AdjustForDelete(position, count);
            copy.__xxxxx_xx_xx_x__x__x_xx = copy.__xxxxx_xx_xx_x__x__x_xx.AdjustForDelete(position, count);
            copy.__xx___xxx__xx__xx__xxx_ = copy.__xx___xxx__xx__xx__xxx_.AdjustForDelete(position, count);
            copy._x_x_x____x___xx___xx__ = copy._x_x_x____x___xx___xx__.AdjustForDelete(position, count);
            return new ContainerBox(copy);
        }

        internal ContainerBox ShiftedBy(__xxx_x___x__xxx__x_x_xx position, string text)
        {
            var copy = new ContainerBoxState();
            copy._x_xxxxx__xxxxx_x_x___(this);
            copy._____x___x__xxx_xxxx_x = copy._____x___x__xxx_xxxx_x.AdjustForInsert(position, text);
            copy._xx___x_xx___x___x__x__x = copy._xx___x_xx___x___x__x__x.AdjustForInsert(position, text);
            copy.__xxxxx_xx_xx_x__x__x_xx = copy.__xxxxx_xx_xx_x__x__x_xx.AdjustForInsert(position, text);
            copy.__xx___xxx__xx__xx__xxx_ = copy.__xx___xxx__xx__xx__xxx_.AdjustForInsert(position, text);
            copy._x_x_x____x___xx___xx__ = copy._x_x_x____x___xx___xx__.AdjustForInsert(position, text);
            return new ContainerBox(copy);
        }

        
        public bool Intersects(__xxx_x___x__xxx__x_x_xx start, __xxx_x___x__xxx__x_x_xx end)
        {
            if (end <= RangeStart || start >= RangeEnd) return false;      
            return true;
        }

        public override string ToString()
        {
            return _box.ToString();
        }
    }
}
