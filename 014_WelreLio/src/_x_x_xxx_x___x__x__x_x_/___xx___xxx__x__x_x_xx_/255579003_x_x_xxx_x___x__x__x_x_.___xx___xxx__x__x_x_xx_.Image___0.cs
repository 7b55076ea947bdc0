/*
 * Event data carrying the id of a request that the image manager has just finished processing.
 */
using System;

using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using CoreFx.System.Drawing;
using WelreLio._x__x_xx___x___xxx__xxx_;

namespace WelreLio._x_x_xxx_x___x__x__x_x_.___xx___xxx__x__x_x_xx_
{
    public class ____xxx_xx___x_x___x_x : System.EventArgs
    {
        public Guid ___xxxx_x__x____x____xxx { get; set; }
    }
}
