/*
 * Holds one keyboard combination as two settable properties, an Xwt key and its modifier flags.
 * The two-argument constructor takes the modifiers first and the key second.
 */
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class KeyboardInputBinding : IInputBinding
    {
        public KeyboardInputBinding(Xwt.KeyboardKeyModifiers __xxx_x_x_xxx_xx__x_xx__, Xwt.KeyboardKey ____x__xxx__xx_xxxx__xxx)
        {
            __x___x______xx_x______ = ____x__xxx__xx_xxxx__xxx;
            __xx_x___x_xx___xx_x_xx_ = __xxx_x_x_xxx_xx__x_xx__;
        }

        public KeyboardInputBinding()
        {
        }

        public Xwt.KeyboardKey __x___x______xx_x______ { get; set; }
        public Xwt.KeyboardKeyModifiers __xx_x___x_xx___xx_x_xx_ { get; set; }
    }
}
