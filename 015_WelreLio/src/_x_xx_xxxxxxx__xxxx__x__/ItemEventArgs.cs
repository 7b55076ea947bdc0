/*
 * An event payload that carries one item, set in the constructor and read-only afterwards.
 */
using System;
using WelreLio._xx__xx___xxxx_x___x____;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{

    public class ItemEventArgs : EventArgs
    {

        public _x___x_xxxxxxx__x_x____ Item { get; private set; }

        public ItemEventArgs(_x___x_xxxxxxx__x_x____ item)
        {
            Item = item;
        }
    }
}
