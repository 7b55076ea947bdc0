using System;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class TabItemEventArgs : EventArgs
    {
        public TabItem _______x_x_x__x_x_xx_x_ { get; private set; }

        public TabItemEventArgs(TabItem tab)
        {
            _______x_x_x__x_x_xx_x_ = tab;
        }
    }
}
