/*
 * Event data holding the single id chosen in the popup; the popup passes it to listeners when a
 * result is activated.
 */
using System;
using WelreLio._x_x__xxx_x____xxx_x_xx;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class _x_x______xx_xxx_x___x_x : System.EventArgs
    {
        public readonly string _x__x___xxxx_x_xxxx_____;
        public _x_x______xx_xxx_x___x_x(string selectedId)
        {
            _x__x___xxxx_x_xxxx_____ = selectedId;
        }
    }
}
