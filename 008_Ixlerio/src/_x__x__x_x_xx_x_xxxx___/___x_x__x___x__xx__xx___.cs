/*
 * Event data for a value at an index that holds an old and a new value and reports whether they
 * differ. The private constructor forces creation through two factories: one for an unchanged
 * value at a given index, and one for an old-to-new change whose index is always zero.
 */
using System;
namespace Ixlerio._x__x__x_x_xx_x_xxxx___ {
    public class ___x_x__x___x__xx__xx___ : EventArgs {
        public readonly __x_xx_x_xx___x__x____xx ____xxx_x__xx__xx___x_xx;
        public readonly int ___xxxxx_x_xxxxx_xxx___;
        public readonly __x_xx_x_xx___x__x____xx __xxxx_xxx_xx_xx_____x__;
        public bool _xx__xxxxx___x_x_x_x_x__ {
            get { return __xxxx_xxx_xx_xx_____x__ != ____xxx_x__xx__xx___x_xx; }
        }
        private ___x_x__x___x__xx__xx___(__x_xx_x_xx___x__x____xx oldValue, __x_xx_x_xx___x__x____xx newValue, int index) {
            ____xxx_x__xx__xx___x_xx = oldValue;
            __xxxx_xxx_xx_xx_____x__ = newValue;
            ___xxxxx_x_xxxxx_xxx___ = index;
        }
        public static ___x_x__x___x__xx__xx___ _x___xx___x_xx__xxxx__x_(__x_xx_x_xx___x__x____xx value, int index) {
            // Old and new are the same value, so the difference flag reads false.
            return new ___x_x__x___x__xx__xx___(value, value, index);
        }
        public static ___x_x__x___x__xx__xx___ __xx__xx__xxxxx__xxxx_(__x_xx_x_xx___x__x____xx oldValue, __x_xx_x_xx___x__x____xx newValue) {
            return new ___x_x__x___x__xx__xx___(oldValue, newValue, 0);
        }
    }
}
