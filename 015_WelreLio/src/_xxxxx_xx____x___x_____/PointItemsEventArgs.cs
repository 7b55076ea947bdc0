using System;
using System.Collections.Generic;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class PointItemsEventArgs : EventArgs
    {
        public Point Location;
        public List<_xx_x__x__xx_xxxx_x_ > Items;
        public bool Flag;
        public bool Handled;
        public PointItemsEventArgs(Point location, List<_xx_x__x__xx_xxxx_x_> items, bool flag)
        {
            Location = location;
            Items = items;
            Flag = flag;
            Handled = false;
        }
    }
}
