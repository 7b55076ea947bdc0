/*
 * Event payload that carries one result item and a Handled flag that subscribers can set.
 */
using System;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public class ResultEventArgs : EventArgs
    {
        public _xx_xx____xx___x_x__x.___x_xxxx___x______xx__x Item;
        public bool Handled;
    }
}
