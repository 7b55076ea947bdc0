/*
 * Holds sixteen values copied from a job object of type ___xx_____x___xx_xx___x_ and exposes them
 * through properties for the ISyncJob, IDataExchangeJob and IDataExchangeLoggable interfaces.
 * Every property has a private setter and is written only by __x_x_x_xx____xx____xx_x, so until
 * that method runs each one keeps its type's default (Guid.Empty for the Guid properties, false
 * for the bools, zero for the longs). Calling it again with another job overwrites all sixteen
 * properties at once.
 */
using CalsaVia._x_x_xx___xx_x_x__x_x_;
using CalsaVia.___xxx_x_x_x___________;
using WelreLio.___xx__xxx____xx_xxx___._x_______x__xxxx__x_.__x___xx__xx_____xxxx;
using WelreLio.___xx__xxx____xx_xxx___._x_______x__xxxx__x_._x_x_xxxx_x_xx__xx___;
using WelreLio.___xx__xxx____xx_xxx___._x_______x__xxxx__x_.__xx____x___xxxx___x__;
using WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx;

namespace WelreLio.___xx__xxx____xx_xxx___.___xx_xx_xxxx___x_xx_;

public sealed class _xx__xxxx_x_x_x_x_x_x__ : ISyncJob, IDataExchangeJob, IDataExchangeLoggable
{
    public Guid ____x_xx_xx_xx__x_x_x__x { get; private set; }

    public Guid _x____x_xx__xxxx___x___ { get; private set; }

    public Guid __x__x_xx___x_____xxx_xx { get; private set; }

    public Guid __xxxx___xxx_xxx_x_x_xx { get; private set; }

    public _x_____xxxxx___x__xx_xx ______x__xxx_xxx_x___xx { get; private set; }

    public WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__ ____xxx_x_xxx______x_x__ { get; private set; }

    public WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__ __xxx___x____x___x_xx_x_ { get; private set; }

    public bool _xx_xxx_x_xxxx_x__x_xxx_ { get; private set; }

    public bool _x______xxx__x_x___xxx_ { get; private set; }

    public _xxxxxx_x_______x__xxx_ __xx_xxxxxx_x______x__ { get; private set; }

    public long _x_xxx_x_x_x__xx_______ { get; private set; }

    public long _xx_xxxx___x_xxxxx__x { get; private set; }

    public long ____x_xxx_xx_xxx___xxx__ { get; private set; }

    public WelreLio.garvabex.__xx_xx___xx__x_xxx____x __xx______xxxx_x_____x_x { get; private set; }

    public List<Guid> _____xxxxxx_____xx_x____ { get; private set; }

    public bool _x_x_xxx__xx___x__xx__x_ { get; private set; }

    /// <summary>
    /// Copies the job's values one to one, with no checks or conversion, so whatever the job holds,
    /// including null references, is stored as it is.
    /// </summary>
    public void __x_x_x_xx____xx____xx_x(__xx_xxxx_xxxx________x_.___xx_____x___xx_xx___x_ job)
    {
        ____x_xx_xx_xx__x_x_x__x = job.__x___x_____xxxxxx___xx_;
        _x____x_xx__xxxx___x___ = job._xx__xxxx__x____xxxx___;
        __x__x_xx___x_____xxx_xx = job._xxx___xx_xxx_x_xx__x;
        __xxxx___xxx_xxx_x_x_xx = job.__xxx__xxx___x__x___x_xx;
        ______x__xxx_xxx_x___xx = job.___xx_x____x_xxxx____xxx;
        ____xxx_x_xxx______x_x__ = job._xxxx_x_xx__xx_x__xxx__x;
        __xxx___x____x___x_xx_x_ = job._xx___xx_x_x__xx__x___x;
        _xx_xxx_x_xxxx_x__x_xxx_ = job._xx___xx_xxxxxxxx_x____;
        _x______xxx__x_x___xxx_ = job._xx_x_____x_xx_____xx_;
        __xx_xxxxxx_x______x__ = job._xx__x__xx__xxx_xx___x_x;
        _x_xxx_x_x_x__xx_______ = job.__xx__x_xxxxx_xxx_xx_xxx;
        _xx_xxxx___x_xxxxx__x = job._x__xxxxx_xxx___xx___x__;
        ____x_xxx_xx_xxx___xxx__ = job.__xxxx_xxx__x___xx_____x;
        __xx______xxxx_x_____x_x = job._xxx_xxx_xxxxx_xx__xxx__;
        // The list reference returned by the job is stored here without being copied, so later
        // changes to that list show through this property.
        _____xxxxxx_____xx_x____ = job.__xxxx_xx_xxx_x__x_xx_x;
        _x_x_xxx__xx___x__xx__x_ = job._x___xx____xxx_xxxx___;
    }
}
