/*
 * Event data that carries the selected user, set once in the constructor and exposed read-only.
 */
using System;
using WelreLio.___xxxx____x___x___xx_x_.__x__x_xxxx_x___xxx_x_;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    public class UserSelectedEventArgs : EventArgs
    {
        public UserSelectedEventArgs(_x____xxx__xx_x_x____ user) : base()
        {
            User = user;
        }
        
        public _x____xxx__xx_x_x____ User { get; }
    }
}
