// Gap: the error report of this copy (__x__xx_xx___x__x__x__x/__xx__x__x___xx_x___x_x.cs) records the client's version from
// the client info it is made with, as the built ErrorReport does from the platform info's application version; the
// client info (its static platform flags stand in 015 RootGaps.cs) holds no such member anywhere. Set by whoever makes it.
namespace WelreLio._xx__xx__x_x_x___x__xxx_
{
    public sealed partial class _x_x___x_x_xx_xx_x_xx__x
    {
        public System.Version _x____x_xxxx_xxx_xxx_xx_ { get; set; }
    }
}
