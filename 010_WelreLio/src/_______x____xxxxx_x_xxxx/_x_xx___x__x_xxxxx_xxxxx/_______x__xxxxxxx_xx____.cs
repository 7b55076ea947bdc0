/*
 * Holds one record that callers fill in: two strings, the entity it concerns, and two optional
 * references to run-once notification handlers.
 */
using WelreLio.__xx__x__x_x__xxxxxx_x_x;

namespace WelreLio._______x____xxxxx_x_xxxx._x_xx___x__x_xxxxx_xxxxx;

public sealed class _______x__xxxxxxx_xx____
{
    /// <summary>
    /// The null! initializers only silence nullable warnings; nothing here checks that callers
    /// assign these three properties.
    /// </summary>
    public string __xx____xxx__x___x__xxxx { get; set; } = null!;
    public string _x_x__x__x_xx___xxx_x { get; set; } = null!;
    public WelreLio.Core.Model.SyncEntityBase _xxx_xxx___xx_xxx_x__xxx { get; set; } = null!;
    public __xxxx_x__xx_xxx_xx_x___? ______x_xxx_xx___x_x_x__ { get; set; }
    public __xxxx_x__xx_xxx_xx_x___? _x_______xxxxxxxx__xx { get; set; }
};
