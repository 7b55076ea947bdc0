/*
 * Declares two nested delegate types on the abstract partial tab class, for callbacks that receive
 * a new name string or an updated object of the brain type.
 */
using System.Collections.Concurrent;
using WelreLio._x_______xxx_xxx__x_x_;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.____x_x___xx_xx_x__x_xxx;
using WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx;
using WelreLio.Client._x__xx_x_x____xxxxx_x;

namespace WelreLio.___x___________xx_x_xx
{
    public abstract partial class _x____x_xx_____xx_xx_x_
    {
        /// <summary>
        /// Callback signature taking only the name string; returns nothing.
        /// </summary>
        public delegate void UpdateTabNameHandler(string name);
        public delegate void UpdateTabBrainStatusHandler(_xxxx_x__xxx__xxx____xx_ brain);
    }
}
