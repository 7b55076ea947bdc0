/*
 * Carries state for one pass: three objects fixed at construction, a value derived from the first
 * of them, a record list and a string set that callers fill in, and a current item that is set
 * only for a while. The scoped method assigns that item and builds a companion object from it and
 * the stored dependencies. It then runs the caller's action while both are visible, and clears
 * them afterwards. Readers of the two temporary properties therefore see non-null values only
 * inside that action.
 */
using System;
using System.Collections.Generic;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;


namespace WelreLio._______x____xxxxx_x_xxxx._x_xx___x__x_xxxxx_xxxxx {
    internal sealed class _xxxxxxxxxx_x_x_xxxxx_x {
        private __x__xx____xx_xxxx__xx_x __xx_____x___xx_xx___xxx;
        private __xx__x__xxxxx_xx_xx_x__.__x__xx_xxxxx__xx___x __xxx_____x_x_xx_x__x_x;
        /// <summary>
        /// Always reads through to the current value on the first constructor argument rather than
        /// keeping a copy.
        /// </summary>
        public _xxx____xx_____xx___x_ _x_x__xxx_xx__xx_x___xx_ => ____xxxx__xxxxx_xx__x__.____xx__xxx_x_xx___x___;
        public _xx___x_xxx_x_x_x_x_xxx ____xxxx__xxxxx_xx__x__ { get; }
        public ________x_x_xx__x__xxxx.__x_xx_xx_xxxxxx__xx___? ______x___x___x_x__xxxx { get; private set; }
        public __x_xx_x__x_xx_x__x__xx_? ___x__x_x_xx_____x_x__xx { get; private set; }
        public __x_x_x_xx_x_xxxx___x_x __xxx__xxxx_xx___xx___x_ { get; }
        public List<_______x__xxxxxxx_xx____> __x__x_xxx__x__xx_x_x_xx { get; } = new();
        public HashSet<string> _xx__x_x_x___x_xxx_x { get; } = new();

        public _xxxxxxxxxx_x_x_xxxxx_x(_xx___x_xxx_x_x_x_x_xxx _xx_x___xx__x_xx__xx_x, __x__xx____xx_xxxx__xx_x _____x__xx___x_xxxx___x, __xx__x__xxxxx_xx_xx_x__.__x__xx_xxxxx__xx___x _x_x________xx__x__x__) {

            ____xxxx__xxxxx_xx__x__ = _xx_x___xx__x_xx__xx_x;
            __xx_____x___xx_xx___xxx = _____x__xx___x_xxxx___x;
            __xxx_____x_x_xx_x__x_x = _x_x________xx__x__x__;
            // Computed once here from a member of the first argument, so later changes to that
            // member are not reflected.
            __xxx__xxxx_xx___xx___x_ = __x_x_x_xx_x_xxxx___x_x.____x_x______x__x__x(_xx_x___xx__x_xx__xx_x._x_x_xx______xxxx_xxx_x);

        }

        private void _x___xxxxx_xxx_x__xxxxxx(________x_x_xx__x__xxxx.__x_xx_xx_xxxxxx__xx___? __xxxx__xx_____x_xx__xx_) {

            ______x___x___x_x__xxxx = __xxxx__xx_____x_xx__xx_;
            // The companion exists only for a non-null item, and its fourth argument is a default
            // value; clearing the item clears the companion as well.
            ___x__x_x_xx_____x_x__xx = __xxxx__xx_____x_xx__xx_ != null
                ? new __x_xx_x__x_xx_x__x__xx_(__xx_____x___xx_xx___xxx._x__xx__xx__xxx___xxxxxx, ____xxxx__xxxxx_xx__x__.____xx__xxx_x_xx___x___, __xxx_____x_x_xx_x__x_x, default(__x_xxxxx____xxxx_x_xx_._xx___x_x__xxxxx_xx_x_xx), __xxxx__xx_____x_xx__xx_)
                : null;

        }

        internal void _x_xx____x_x__xxx_x_x_(________x_x_xx__x__xxxx.__x_xx_xx_xxxxxx__xx___ _x_x_xxxx_xx_xx_x_____, Action __x_xx__x_x___x_xx_x_xxx) {

            _x___xxxxx_xxx_x__xxxxxx(_x_x_xxxx_xx_xx_x_____);
            __x_xx__x_x___x_xx_x_xxx.Invoke();
            // No try/finally surrounds the action, so if it throws, the item and the companion
            // stay assigned.
            _x___xxxxx_xxx_x__xxxxxx(null);

        }

    }

}
