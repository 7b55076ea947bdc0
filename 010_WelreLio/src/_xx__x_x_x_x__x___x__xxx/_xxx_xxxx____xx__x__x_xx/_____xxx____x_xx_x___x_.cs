/*
 * Holds a flat record of one job's settings so that it can act as a sync, data-exchange and
 * loggable job. Sixteen properties, all with private setters, are filled in one pass by the method
 * below from a single source object. Until that method runs, each property keeps its default
 * value, so callers should read them only after the copy.
 */
using System;
using System.Collections.Generic;
using ____x__xx__xx_xx__x__xx_ = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x______xx_xxxxxx_x_x_;
using __xx___x___xxx_x_x_xxxx = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x______xx_xxxxxx_x_x_;
using ____x__x__xxxxx_xx_x = WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__xx_xxx_x_____xxxxxxx__;
using _x___xx_xx__x_xx_xx____x = WelreLio._xxxxx_xx____x__xx_x_x_.__x____xx__xxx_x____xxxx;

namespace WelreLio._xx__x_x_x_x__x___x__xxx._xxx_xxxx____xx__x__x_xx;

public sealed class _____xxx____x_xx_x___x_ : _xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.ISyncJob, _xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.IDataExchangeJob, _xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.IDataExchangeLoggable
{
    /// <summary>
    /// Private setters mean these values change only when the copy method runs.
    /// </summary>
    public Guid ____x_x_x_xx_xxxx_x___ { get; private set; }
    public Guid __x___xx_x___x_x_x_x_ { get; private set; }
    public Guid _xx_x__x_x_xxx_x__xxxx_ { get; private set; }
    public Guid _xxx__xx_x_xx_x_x___x__ { get; private set; }
    public BackupItemKind _x__x_x_x_xx__xx_____x_ { get; private set; }
    public ____x__xx__xx_xx__x__xx_ ____x__xx__xx_xx__x__xx_ { get; private set; }
    public __xx___x___xxx_x_x_xxxx __xx___x___xxx_x_x_xxxx { get; private set; }
    public bool ___xxxxxxx____xx_x_x_xxx { get; private set; }
    public bool _x__xxxxx_xx_xxx__x_x_x_ { get; private set; }
    public ____x__x__xxxxx_xx_x ____x__x__xxxxx_xx_x { get; private set; }
    public long _xxx__xxxx_xx_xxx_x_xx_ { get; private set; }
    public long __xx__x__x__xxxx_x_x_ { get; private set; }
    public long _xxx__x__xx_xxx_xx__xxxx { get; private set; }
    public _x___xx_xx__x_xx_xx____x _x___xx_xx__x_xx_xx____x { get; private set; }
    public List<Guid> _xx__xx__x_x__xxxxx____x { get; private set; }
    public bool __x__xx_____xx__xxxxxx_x { get; private set; }

    /// <summary>
    /// Assigns each property from one member of the source, one line per property, with no checks
    /// or conversions. Calling it again overwrites all sixteen values with the new source's values.
    /// </summary>
    public void ___x__x_xxx__x_xx_x_xx__(___x_x_xx_x__xxx_xxxx_._xx__x_xxx_x_xxx_x_xxxxx source)
    {
        ____x_x_x_xx_xxxx_x___ = source.___xxxx___xxxx_xxx__x___;
        __x___xx_x___x_x_x_x_ = source._xx_xx___xxx__xx______;
        _xx_x__x_x_xxx_x__xxxx_ = source._xxx_xx__xxx__xx_______;
        _xxx__xx_x_xx_x_x___x__ = source._xxx___x_xxxx_x_x___x_x;
        _x__x_x_x_xx__xx_____x_ = source._x_x_x_xx____x__xxx_;
        ____x__xx__xx_xx__x__xx_ = source.______x__xxx__xxx___x__;
        __xx___x___xxx_x_x_xxxx = source.___xx_x____x__xx___x___;
        ___xxxxxxx____xx_x_x_xxx = source._xxx_x_xx__x_xx_xxx_xx;
        _x__xxxxx_xx_xxx__x_x_x_ = source._xx___x__xx__x_x_x_xxx;
        ____x__x__xxxxx_xx_x = source._x__x_xxx_xxxxxxxxx_x_;
        _xxx__xxxx_xx_xxx_x_xx_ = source._x___x_x_x_x__x____x_xxx;
        __xx__x__x__xxxx_x_x_ = source._x_xx______xxx____xx__x;
        _xxx__x__xx_xxx_xx__xxxx = source.___xx_x____x_xxxx__x__xx;
        _x___xx_xx__x_xx_xx____x = source._x_x___xx_xx___x_xx_xx;
        // The list is stored exactly as the source member returns it.
        _xx__xx__x_x__xxxxx____x = source.__x__xxx___x____xxxx_x_;
        __x__xx_____xx__xxxxxx_x = source._xx__xx__xx_x_x__x__x_xx;
    }
}
