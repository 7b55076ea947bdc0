/*
 * Event arguments that carry a single string, stored in a readonly field set only by the
 * constructor.
 */
using System;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _x_x___xxx__xx_xx_xx____ : EventArgs
    {
        public readonly string _xxx_xx__x_x__x____xx___;


        public _x_x___xxx__xx_xx_xx____(string value)
        {
            _xxx_xx__x_x__x____xx___ = value;
        }
    }
}
