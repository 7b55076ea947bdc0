/*
 * On each execution, creates a new instance of one type and calls a method on it, passing the
 * Current value of another shared type.
 */
using WelreLio._____x_x__xx__x___x__xx_x__x._x__x_x____x_xx_x_x_____;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.ManageEndpoints")]
    public class ManageEndpointsCommand : _x__xx__x__xx_x_x____x_
    {
        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
          => new _xx_xx___x__x___xx_x_x().___xx_x_xxx_xx_x___x_xxx(__x_xx__xxxx_x___xxxx__.Current);
    }
}
