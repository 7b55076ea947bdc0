/*
 * A plain settings holder with five boolean flags, one string, an EntityQuery and a SyncJobType,
 * all public read-write auto-properties, with no logic, defaults or validation.
 */
using CalsaVia;
using Newtonsoft.Json;
using WelreLio.Client.__xxxx_____x_xx_xxx___;

namespace WelreLio.__xxx_x__xxx_x____x_x___;

public class ____x_x__x__xxx_x_xx__
{
    public bool _x_x_xxxx_x_xxx_x__x__x { get; set; }
    public string _xx_____x_xxxx______x { get; set; }
    public bool _xx__x_x__xxxx_xx_x__ { get; set; }
    public bool __x__x_xx__xxxx_xxx__x__ { get; set; }
    public bool __xx_xx_x____xxxx__xx_xx { get; set; }

    public WelreLio.Client.EntityQuery
        _x__xx_x______x_xxxxxx_
    { get; set; }

    public WelreLio.Client.SyncJobType
        _xxx_x_x__xx_x__x__x_xxx
    { get; set; }

    public bool _xx__x___xxx_x__xxx { get; set; }
}
