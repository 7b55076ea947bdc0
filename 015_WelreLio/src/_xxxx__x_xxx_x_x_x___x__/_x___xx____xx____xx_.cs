using System;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _x___xx____xx____xx_ : EventArgs
    {
        public TabItem _______x_x_x__x_x_xx_x_ { get; private set; }

        public _x___xx____xx____xx_(TabItem tab)
        {
            _______x_x_x__x_x_xx_x_ = tab;
        }
    }
}
