/*
 * Event arguments that carry one read-only value of the nested type, which is set once in the
 * constructor.
 */
using System;

namespace WelreLio._x______xxxx_x_x__x_xx_
{
    public class _xx_x__xxxx_xx_xxx : EventArgs
    {
        public ____xxx_____x_xx_x____x_.__xx_x_xxxx_____xx_x___ _xxxxxxx_xxxxx_______x_x { get; }

        public _xx_x__xxxx_xx_xxx(____xxx_____x_xx_x____x_.__xx_x_xxxx_____xx_x___ value)
        {
            _xxxxxxx_xxxxx_______x_x = value;
        }
    }
}
