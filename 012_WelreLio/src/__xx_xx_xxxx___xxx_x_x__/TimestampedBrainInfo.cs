/*
 * Pairs an OpenBrainInfo with a DateTime; the info starts null until assigned.
 */
using WelreLio.___xxxx____x___x___xx_x_;

namespace WelreLio.__xx_xx_xxxx___xxx_x_x__;
public class TimestampedBrainInfo
{
    public OpenBrainInfo _xx____xx__x__xxx_____x_ { get; set; } = null!;
    public DateTime _x__________x__xx_x_x__x { get; set; }
}
