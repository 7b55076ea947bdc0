/*
 * Event data that carries one item, set in the constructor and changeable only inside this class.
 */
using System;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x;

public class ItemEventArgs : EventArgs
{
    public _x_x_xxx__x_xxx__x_xx__ Item { get; private set; }
    public ItemEventArgs(_x_x_xxx__x_xxx__x_xx__ item)
    {
        Item = item;
    }
}
