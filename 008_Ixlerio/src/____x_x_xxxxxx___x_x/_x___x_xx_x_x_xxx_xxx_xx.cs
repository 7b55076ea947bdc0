/*
 * Event data holding a previous value, a current value and an integer amount; the private
 * constructor makes the two static factories the only way to build one.
 */
using System;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    public class _x___x_xx_x_x_xxx_xxx_xx : EventArgs
    {
        public readonly ___xx_____xxx___xxx ___xxxx____x_x_x___xxxx;
        public readonly int _xxx___x______xxxx_xx__x;
        public readonly ___xx_____xxx___xxx __xxx_x_________xxxx_;
        /// <summary>
        /// False for any instance from the first factory, since it stores one value as both old and
        /// new.
        /// </summary>
        public bool _xxxxx_xxx_x_x__x___xxx { get { return __xxx_x_________xxxx_ != ___xxxx____x_x_x___xxxx; } }
        private _x___x_xx_x_x_xxx_xxx_xx(___xx_____xxx___xxx oldValue, ___xx_____xxx___xxx newValue, int amount)
        {
            ___xxxx____x_x_x___xxxx = oldValue;
            __xxx_x_________xxxx_ = newValue;
            _xxx___x______xxxx_xx__x = amount;
        }
        public static _x___x_xx_x_x_xxx_xxx_xx _xxxx___x_xxxxxxx_xx(___xx_____xxx___xxx value, int amount)
        {
            return new _x___x_xx_x_x_xxx_xxx_xx(value, value, amount);
        }
        public static _x___x_xx_x_x_xxx_xxx_xx _xx_xx_x___xxx__x_xxx_x_(___xx_____xxx___xxx oldValue, ___xx_____xxx___xxx newValue)
        {
            // Amount is always 0 for this kind of event.
            return new _x___x_xx_x_x_xxx_xxx_xx(oldValue, newValue, 0);
        }
    }
}
