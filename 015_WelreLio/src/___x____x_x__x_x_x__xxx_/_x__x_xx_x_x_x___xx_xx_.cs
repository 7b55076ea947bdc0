/*
 * Event argument that carries one item, which is set by the constructor and can't be changed from
 * outside.
 */
using System;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class _x__x_xx_x_x_x___xx_xx_ : EventArgs
    {
        public _xxxxxx_xx_xxx_xx___x_xx Item { get; private set; }

        public _x__x_xx_x_x_x___xx_xx_(_xxxxxx_xx_xxx_xx___x_xx value)
        {
            Item = value;
        }
    }
}
