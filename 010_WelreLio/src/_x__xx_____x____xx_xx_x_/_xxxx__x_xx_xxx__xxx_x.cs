/*
 * Plain data holder with no behaviour of its own: five boolean flags, an optional string, an
 * entity query and a sync job type, each with a public getter and setter.
 */
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio._x__xx_____x____xx_xx_x_;

public class _xxxx__x_xx_xxx__xxx_x
{
    public bool _x___x_x_x_x___x__x_x___ { get; set; }

    public string? __xxxx__xx_xx__x______x_ { get; set; }

    public bool ___x__xxx_xx_xxx_x_x__x { get; set; }

    public bool _xxxx_x__xxxxx__xxx__xxx { get; set; }

    public bool ___x__xxx__x_x_xxxx_xxx { get; set; }

    public WelreLio.Client.EntityQuery ____x___x_xxx__x_x_xxx_x { get; set; }

    public WelreLio.Client.SyncJobType _x________xxxxxx_xx__xxx { get; set; }

    public bool _x__xx__x_________xx_x { get; set; }
}
