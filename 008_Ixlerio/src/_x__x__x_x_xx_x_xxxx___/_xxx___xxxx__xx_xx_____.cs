/*
 * Wraps a ___xx_____x_xxx____x____ and exposes its values and flags through read-only properties.
 * Equality, hashing and the == and != operators use only five of those values, so instances that
 * differ only in other values or flags still compare equal. The two internal methods build a new
 * instance with those five values each passed through the same call, with a mark plus an offset or
 * a text. __x__x_xx___xxxxx__xx__x checks a span against two other exposed values.
 */
using System.Collections.Generic;
using System.Runtime.Versioning;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___ {
    public class _xxx___xxxx__xx_xx_____
    {
        private readonly ___xx_____x_xxx____x____ _info;
        public _xxx___xxxx__xx_xx_____(___xx_____x_xxx____x____ info)
        {
            // The argument is not stored directly; the instance keeps a new object constructed
            // from it with a true flag.
            _info = new ___xx_____x_xxx____x____(info, true);
        }
        public __x_xx_x_xx___x__x____xx ____xx_xx_x___xxx_xx__x { get { return _info._______x_xxxxx___x_x__; } }
        public __x_xx_x_xx___x__x____xx _x___x____________xx { get { return _info._____xxx__x____x__x__xx_; } }
        public __x_xx_x_xx___x__x____xx _x_xx_x__x___x___xx___x_ { get { return _info.__xxxx_x_x__________xx_x; } }
        public __x_xx_x_xx___x__x____xx _x__x____x_x_x___x__x_xx { get { return _info.__xx__x_xx__x_xxx_____x; } }
        public __x_xx_x_xx___x__x____xx __x_xx___xxx_xx__xxx_xxx { get { return _info._x_xxx_x_x___xx_xxx_x___; } }
        public bool _x__x__xx____xx_xxx_xx_x { get { return _info._x_x__xxx_x_x_x_xxxx_; } }
        public __x_xx_x_xx___x__x____xx _____xx_xxxxx__x_xxx { get { return _info._xxx_x___xx_x_x__xx__x_x; } }
        public __x_xx_x_xx___x__x____xx _xxx_x______x_x__x_x__ { get { return _info._x_xx_xxxx_x_x_x_x__xxxx; } }
        public bool _x___xx__x__x_xx____xxx_ { get { return _info._x_x____x__x_____x____; } }
        /// <summary>
        /// True when the field behind _____xx_xxxxx__x_xxx equals the constant
        /// _x__xxx____x___x___xxx_x.
        /// </summary>
        public bool _x__xx_xx_xx_x_x_x____x_ { get { return _info._xxx_x___xx_x_x__xx__x_x == __x_xx_x_xx___x__x____xx._x__xxx____x___x___xxx_x; } }
        public override bool Equals(object obj)
        {
            // Any other type, including null, is unequal; otherwise the custom == operator below
            // decides.
            if (!(obj is _xxx___xxxx__xx_xx_____)) return false;
            return this == obj as _xxx___xxxx__xx_xx_____;
        }

        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hash = 1419504170;
                // Hashes exactly the five values compared by ==, so equal instances give equal
                // hashes.
                hash = hash * -1521134295 + EqualityComparer<__x_xx_x_xx___x__x____xx>.Default.GetHashCode(____xx_xx_x___xxx_xx__x);
                hash = hash * -1521134295 + EqualityComparer<__x_xx_x_xx___x__x____xx>.Default.GetHashCode(_x___x____________xx);
                hash = hash * -1521134295 + EqualityComparer<__x_xx_x_xx___x__x____xx>.Default.GetHashCode(_x_xx_x__x___x___xx___x_);
                hash = hash * -1521134295 + EqualityComparer<__x_xx_x_xx___x__x____xx>.Default.GetHashCode(_x__x____x_x_x___x__x_xx);
                hash = hash * -1521134295 + EqualityComparer<__x_xx_x_xx___x__x____xx>.Default.GetHashCode(__x_xx___xxx_xx__xxx_xxx);
                return hash;
            }
        }

        public static bool operator ==(_xxx___xxxx__xx_xx_____ left, _xxx___xxxx__xx_xx_____ right)
        {
            // The casts to object force a reference comparison and avoid a recursive call into
            // this operator; the same reference or two nulls return true here.
            if ((object)left == (object)right)
                return true;
            if ((object)left == null)
                return false;
            if ((object)right == null)
                return false;
            // The flags and the two values used by the range check are not compared.
            return left.____xx_xx_x___xxx_xx__x == right.____xx_xx_x___xxx_xx__x
                && left._x___x____________xx == right._x___x____________xx 
                && left._x_xx_x__x___x___xx___x_ == right._x_xx_x__x___x___xx___x_ 
                && left._x__x____x_x_x___x__x_xx == right._x__x____x_x_x___x__x_xx 
                && left.__x_xx___xxx_xx__xxx_xxx == right.__x_xx___xxx_xx__xxx_xxx;
        }
        public static bool operator !=(_xxx___xxxx__xx_xx_____ left, _xxx___xxxx__xx_xx_____ right)
        {
            return !(left == right);
        }

        internal _xxx___xxxx__xx_xx_____ __x_xxxxx__xxx__xxx___x(__x_xx_x_xx___x__x____xx mark, int offset)
        {
            // A fresh info is filled from this instance and then edited, so this instance's own
            // _info is never reassigned.
            ___xx_____x_xxx____x____ info = new ___xx_____x_xxx____x____();
            info._xxxxxxx_xx_xxxxx_xx__xx(this);
            // Each of the five compared values is replaced by the result of the same call with
            // mark and offset; the other values keep what the fill step set.
            info._______x_xxxxx___x_x__ = info._______x_xxxxx___x_x__._x_x_x_x_x_xx__xxxx__x_x(mark, offset);
            info._____xxx__x____x__x__xx_ = info._____xxx__x____x__x__xx_._x_x_x_x_x_xx__xxxx__x_x(mark, offset);
            info.__xxxx_x_x__________xx_x = info.__xxxx_x_x__________xx_x._x_x_x_x_x_xx__xxxx__x_x(mark, offset);
            info.__xx__x_xx__x_xxx_____x = info.__xx__x_xx__x_xxx_____x._x_x_x_x_x_xx__xxxx__x_x(mark, offset);
            info._x_xxx_x_x___xx_xxx_x___ = info._x_xxx_x_x___xx_xxx_x___._x_x_x_x_x_xx__xxxx__x_x(mark, offset);
            return new _xxx___xxxx__xx_xx_____(info);
        }

        internal _xxx___xxxx__xx_xx_____ __xx___xxxxx_xx___xxxxxx(__x_xx_x_xx___x__x____xx mark, string text)
        {
            ___xx_____x_xxx____x____ info = new ___xx_____x_xxx____x____();
            info._xxxxxxx_xx_xxxxx_xx__xx(this);
            // Same pattern as __x_xxxxx__xxx__xxx___x, but each compared value is adjusted with
            // mark and text instead of an offset.
            info._______x_xxxxx___x_x__ = info._______x_xxxxx___x_x__.___x_xxx_xxx_x___xx_x_x_(mark, text);
            info._____xxx__x____x__x__xx_ = info._____xxx__x____x__x__xx_.___x_xxx_xxx_x___xx_x_x_(mark, text);
            info.__xxxx_x_x__________xx_x = info.__xxxx_x_x__________xx_x.___x_xxx_xxx_x___xx_x_x_(mark, text);
            info.__xx__x_xx__x_xxx_____x = info.__xx__x_xx__x_xxx_____x.___x_xxx_xxx_x___xx_x_x_(mark, text);
            info._x_xxx_x_x___xx_xxx_x___ = info._x_xxx_x_x___xx_xxx_x___.___x_xxx_xxx_x___xx_x_x_(mark, text);
            return new _xxx___xxxx__xx_xx_____(info);
        }

        public bool __x__x_xx___xxxxx__xx__x(__x_xx_x_xx___x__x____xx start, __x_xx_x_xx___x__x____xx end)
        {
            //条件1： end > _____xx_xxxxx__x_xxx(KIsBoot) -> 避免进入进入原词条，从而重复自我
            //条件2： start < _xxx_x______x_x__x_x__(KIsYak) -> 避免进入属性词条，因为属性词条还没有创建属性
            if (end <= _____xx_xxxxx__x_xxx || start >= _xxx_x______x_x__x_x__) return false;
            return true;
        }

        public override string ToString()
        {
            // The text comes entirely from the wrapped info object.
            return _info.ToString();
        }
    }
}
