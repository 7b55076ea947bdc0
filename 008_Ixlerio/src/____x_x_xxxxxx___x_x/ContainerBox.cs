using System.Collections.Generic;
using Ixlerio.____x_x_xxxxxx___x_x;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    public class ContainerBox
    {
        private readonly ___x_xx__x_____x_xxxxx_ _data;
        public ContainerBox(___x_xx__x_____x_xxxxx_ source)
        {
            _data = new ___x_xx__x_____x_xxxxx_(source, true);
        }

        public ___xx_____xxx___xxx __xxxx__x____xx_xx_x_xx_ { get { return _data._xxxx_xx_____x____xxx_x; } }
        public ___xx_____xxx___xxx _xxxx_x____x__xx__xxx_x_ { get { return _data._xx_xxxxxx__x_x_xx_xx_x_; } }
        public ___xx_____xxx___xxx _xx_x_xxxxxxxxxxx__xx__x { get { return _data.__x_xx_x__x__xx_x_xx__x; } }
        public ___xx_____xxx___xxx __x_xx_xxx_xx______x_x { get { return _data.____xx_xx___xxx__x____x_; } }
        public ___xx_____xxx___xxx _______x___xxxxxx_xx____ { get { return _data.___xx_xxx___x__xx__xx__; } }

        public bool ___xx__x_x____x_xxx__x_x { get { return _data.___xxxxx_x__x_x_xx___xx; } }
        public ___xx_____xxx___xxx __xxx_x_xxxxx_x__x___xx_ { get { return _data._x_xx__xxxx__xx_x_xx_x__; } }
        public ___xx_____xxx___xxx ___x____x_xx__xxx__xx__ { get { return _data._x_x_x_xx_xx___x__xx_x_; } }
        public bool ____x_xx__x___x_xx__x { get { return _data._____xxx_x_x_xxx_x__x__x; } }
        public bool __xxx_xx_x_xxx__xx_xx { get { return _data._x_xx__xxxx__xx_x_xx_x__ == ___xx_____xxx___xxx.____x_xx___x__xx_x___x; } }
        public override bool Equals(object obj)
        {
            if (!(obj is ContainerBox)) { return false; }
            return this == (obj as ContainerBox);
        }
        public override int GetHashCode() { return (((((unchecked(1419504170 * -1521134295) + EqualityComparer<___xx_____xxx___xxx>.Default.GetHashCode(__xxxx__x____xx_xx_x_xx_)) * -1521134295 + EqualityComparer<___xx_____xxx___xxx>.Default.GetHashCode(_xxxx_x____x__xx__xxx_x_)) * -1521134295 + EqualityComparer<___xx_____xxx___xxx>.Default.GetHashCode(_xx_x_xxxxxxxxxxx__xx__x)) * -1521134295 + EqualityComparer<___xx_____xxx___xxx>.Default.GetHashCode(__x_xx_xxx_xx______x_x)) * -1521134295 + EqualityComparer<___xx_____xxx___xxx>.Default.GetHashCode(_______x___xxxxxx_xx____)); }
        public static bool operator ==(ContainerBox left, ContainerBox right) { if ((object)left == (object)right) { return true; }; if ((object)left == null) { return false; }; if ((object)right == null) { return false; }; return left.__xxxx__x____xx_xx_x_xx_ == right.__xxxx__x____xx_xx_x_xx_ && left._xxxx_x____x__xx__xxx_x_ == right._xxxx_x____x__xx__xxx_x_ && left._xx_x_xxxxxxxxxxx__xx__x == right._xx_x_xxxxxxxxxxx__xx__x && left.__x_xx_xxx_xx______x_x == right.__x_xx_xxx_xx______x_x && left._______x___xxxxxx_xx____ == right._______x___xxxxxx_xx____; }
        public static bool operator !=(ContainerBox left, ContainerBox right)
        {
            return !(left == right);
        }
        internal ContainerBox ___x___xxx_xxxx____xx_x_(___xx_____xxx___xxx position, int delta)
        {
            var builder = new ___x_xx__x_____x_xxxxx_();
            builder._x_xxx_xx_x__x_xx_xxxxxx(this);
            builder._xxxx_xx_____x____xxx_x = builder._xxxx_xx_____x____xxx_x._____xxxxx_x__xx___x(position, delta);
            builder._xx_xxxxxx__x_x_xx_xx_x_ = builder._xx_xxxxxx__x_x_xx_xx_x_._____xxxxx_x__xx___x(position, delta);
            builder.__x_xx_x__x__xx_x_xx__x = builder.__x_xx_x__x__xx_x_xx__x._____xxxxx_x__xx___x(position, delta);
            builder.____xx_xx___xxx__x____x_ = builder.____xx_xx___xxx__x____x_._____xxxxx_x__xx___x(position, delta);
            builder.___xx_xxx___x__xx__xx__ = builder.___xx_xxx___x__xx__xx__._____xxxxx_x__xx___x(position, delta);
            return new ContainerBox(builder);
        }
        internal ContainerBox _x__xxxxxx____xx_xx__xx(___xx_____xxx___xxx position, string text)
        {
            var builder = new ___x_xx__x_____x_xxxxx_();
            builder._x_xxx_xx_x__x_xx_xxxxxx(this);
            builder._xxxx_xx_____x____xxx_x = builder._xxxx_xx_____x____xxx_x.____xx_xxx___x_xxxx__xxx(position, text);
            builder._xx_xxxxxx__x_x_xx_xx_x_ = builder._xx_xxxxxx__x_x_xx_xx_x_.____xx_xxx___x_xxxx__xxx(position, text);
            builder.__x_xx_x__x__xx_x_xx__x = builder.__x_xx_x__x__xx_x_xx__x.____xx_xxx___x_xxxx__xxx(position, text);
            builder.____xx_xx___xxx__x____x_ = builder.____xx_xx___xxx__x____x_.____xx_xxx___x_xxxx__xxx(position, text);
            builder.___xx_xxx___x__xx__xx__ = builder.___xx_xxx___x__xx__xx__.____xx_xxx___x_xxxx__xxx(position, text);
            return new ContainerBox(builder);
        }
        public bool ___xx__x___xx_xx_x___xx_(___xx_____xxx___xxx start, ___xx_____xxx___xxx end)
        {
            if (end <= __xxx_x_xxxxx_x__x___xx_ || start >= ___x____x_xx__xxx__xx__) { return false; }
            return true;
        }
        public override string ToString()
        {
            return _data.ToString();
        }
    }
}
