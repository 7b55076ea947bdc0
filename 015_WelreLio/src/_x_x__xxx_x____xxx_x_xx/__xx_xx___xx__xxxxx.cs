/*
 * Abstract condition type: subclasses supply a flag and a yes/no test on one object.
 */
namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public abstract class __xx_xx___xx__xxxxx
    {
        public abstract bool __xxx_xx__xx___x___x_x__ { get; }
        public abstract bool ___x_x___x_xxxx_x_x_x_x_(__x___x_x__xxxx_xx_x___x _x___x__xx_xx__xx__x__xx);
    }
}
