/*
 * Holds a snapshot of one data exchange job that the sync orchestrator publishes: four Guid
 * identifiers, a set of options and flags, three counters and a list of Guid values. Every
 * property has a private setter, so outside code can change them only through the copy method,
 * which fills each property from a source object in one pass.
 */
using WelreLio.____xx_x_xxxxx_xxxxx___._x_x_xxxx___x__x_____x_x;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x;

namespace WelreLio.____xx_x_xxxxx_xxxxx___._x_xx_x_x_x_xx____xx___x;

/// <summary>
/// Data exchange job published through the sync orchestrator.
/// </summary>
public sealed class _____x_xxxxxx_x_xx :
    ISyncJob,
    IDataExchangeJob,
    IDataExchangeLoggable
{
    /// <summary>
    /// The first of four Guid identifiers, each read straight from the matching member of the
    /// source with no validation.
    /// </summary>
    public Guid ___xx_xx_x_xx__x__x_x__x { get; private set; }

    public Guid _xxx_x_x____xx__xx___x_ { get; private set; }

    public Guid __x_xxx_xxx_xxxxxx_xxx_ { get; private set; }

    public Guid __xx__xxxx_x__x__x__xx_ { get; private set; }

    public ___x__x_xxxxxxxx_x_x_xx ___xxxx___x_________xxx_ { get; private set; }

    /// <summary>
    /// These two values share one type but come from two separate source members, so their order
    /// matters when this copy is edited.
    /// </summary>
    public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx_xxx____xx_x_xxx____ _____xxx__xx____xxxx { get; private set; }
    public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx_xxx____xx_x_xxx____ _____xxxxxxx__xx_x { get; private set; }
    public bool _x_x_x_x__xxx_xx_xx_xxx_ { get; private set; }
    public bool _xxx___xx_xxx____xxxx_x_ { get; private set; }

    public WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.____xx____x_x___xxxx___x _x_xxxx__xx_x__x_x_x___x { get; private set; }

    /// <summary>
    /// Three 64-bit counters copied unchanged; nothing here checks their ranges or how they relate
    /// to each other.
    /// </summary>
    public long ______x__xx_____xx__ { get; private set; }
    public long _xx_x__xxx__xx__x__xxx { get; private set; }
    public long __x__x_xx_x_x_x_xxx__xxx { get; private set; }

    public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_xx__x__x_x_xxx_ _xxx_____xxxxx__xxx_x_ { get; private set; }

    public List<Guid> _x__x____x_xx___x__xxx_ { get; private set; }

    public bool __x__xx__x__x_xx_x__xx { get; private set; }

    /// <summary>
    /// Overwrites every property with the source's values, so calling it again replaces the whole
    /// snapshot rather than merging; a null source throws before any property is set.
    /// </summary>
    public void __xxx_xxxx_x___x_____x_x(
        _x__xx__x_xxxx_xxxxx_xxx._xxxxxx__xxxx__xxxx__x_ source)
    {
        ___xx_xx_x_xx__x__x_x__x = source._xxx__x_xxxxxxx_x__xx_x_;
        _xxx_x_x____xx__xx___x_ = source.__x_xx_xxx___x__x__x_;
        __x_xxx_xxx_xxxxxx_xxx_ = source._x_x__x__xxx_xx_x____xx_;
        __xx__xxxx_x__x__x__xx_ = source.___x_x___x_xx_x__xx_xxx;
        ___xxxx___x_________xxx_ = source._xxxx___x_______x__xxx_;
        _____xxx__xx____xxxx = source._xxxxx__xx__xx___xxx_x;
        _____xxxxxxx__xx_x = source._x_______x________x_____;
        _x_x_x_x__xxx_xx_xx_xxx_ = source.__x_____x___x_x_xxxx_xx;
        _xxx___xx_xxx____xxxx_x_ = source._x__x__x_xx_x_x__x_xx___;
        _x_xxxx__xx_x__x_x_x___x = source.__x_xxx___x___x__xx___;
        ______x__xx_____xx__ = source.____xx__x_x_x_x_x_x__x_x;
        _xx_x__xxx__xx__x__xxx = source._xx_xx_x__x__xxx_xxxx_x;
        __x__x_xx_x_x_x_xxx__xxx = source._x____xxx___xxxx_xx__xx_;
        _xxx_____xxxxx__xxx_x_ = source._x__xxx__x_xx__________x;
        _x__x____x_xx___x__xxx_ = source._xx___x_x___xxx_x_xxx__x;
        __x__xx__x__x_xx_x__xx = source.__x_____x_x_________x;
    }
}
