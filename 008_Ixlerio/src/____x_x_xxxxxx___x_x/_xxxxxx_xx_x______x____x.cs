/*
 * Immutable event data: the constructor stores a source object, two integers, two flags, a details
 * object and a ContainerBox in readonly fields that cannot be reassigned afterwards.
 */
using System;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    public class _xxxxxx_xx_x______x____x : EventArgs
    {
        public readonly int __xxxx_x_xxx__x___xxx_x_;
        public readonly int _____x____xx__xx_xx____x;
        public readonly bool _x_______xxx_____x;
        public readonly bool __xxx__x________xxxxx__x;
        public readonly ContainerBox __xxxx_x_x_xx_x_x___x_;
        public readonly ___x_xxx_____x_x__xxx_x_ _x___x________xx__xx_;
        public readonly _xxxx__x__xxx__xxxxx__x _x___x__xxx_x_______x_xx;
        /// <summary>
        /// Each argument goes to one field with no checks, so null references and any integer
        /// values pass through unchanged.
        /// </summary>
        public _xxxxxx_xx_x______x____x(_xxxx__x__xxx__xxxxx__x source, int firstIndex, int secondIndex, bool firstFlag, bool secondFlag, ___x_xxx_____x_x__xxx_x_ details, ContainerBox range)
        {
            _x___x__xxx_x_______x_xx = source;
            __xxxx_x_xxx__x___xxx_x_ = firstIndex;
            _____x____xx__xx_xx____x = secondIndex;
            _x_______xxx_____x = firstFlag;
            __xxx__x________xxxxx__x = secondFlag;
            _x___x________xx__xx_ = details;
            __xxxx_x_x_xx_x_x___x_ = range;
        }
    }
}
