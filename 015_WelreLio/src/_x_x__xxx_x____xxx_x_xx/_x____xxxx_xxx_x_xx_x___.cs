/*
 * Key binding that pairs one keyboard key with a set of modifier keys, both held as plain settable
 * properties.
 */
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class _x____xxxx_xxx_x_xx_x___ : IInputBinding
    {
        public KeyboardKey _x__xx_____xx_x_x_____ { get; set; }
        public KeyboardKeyModifiers __xx_x__x_____xxxx__x_x { get; set; }

        /// <summary>
        /// Takes the modifiers first and the key second, the reverse of the property order.
        /// </summary>
        public _x____xxxx_xxx_x_xx_x___(KeyboardKeyModifiers _x__xx_x___xx_x_x__xxx__, KeyboardKey _x____xxxx___xxx___x___)
        {
            _x__xx_____xx_x_x_____ = _x____xxxx___xxx___x___;
            __xx_x__x_____xxxx__x_x = _x__xx_x___xx_x_x__xxx__;
        }

        public _x____xxxx_xxx_x_xx_x___()
        {
        }
    }
}
