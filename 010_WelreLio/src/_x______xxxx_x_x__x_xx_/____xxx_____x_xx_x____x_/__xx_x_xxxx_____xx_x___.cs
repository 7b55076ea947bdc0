/*
 * Holds a snapshot of one sync job: four Guid ids, two values of one type, several flags and long
 * counters, a list of Guids and one more flag. All of its properties have private setters, and in
 * the code here they are set only by the one loader method, which copies every one of them from a
 * source object in a single pass. Until that method runs, the Guids are Guid.Empty, the longs are
 * 0, the bools are false and the references are null.
 */
using System;
using System.Collections.Generic;
using WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;

namespace WelreLio._x______xxxx_x_x__x_xx_.____xxx_____x_xx_x____x_
{
    /// <summary>
    /// 同步任务。
    /// </summary>
    public sealed class __xx_x_xxxx_____xx_x___ : ISyncJob, IDataExchangeJob, IDataExchangeLoggable
    {
        public Guid __x__xx___x___xxx_xxx__ { get; private set; }

        public Guid ___x_x_xx___x__xxxx_x_x { get; private set; }

        public Guid _x____x_________xxxxx___ { get; private set; }

        public Guid _xx___x_xxxx_x__x_xxxx_x { get; private set; }

        public _xx_xxxxx__x_x_____x__x _x_x_xxx__x_xx___xxx__x_ { get; private set; }

        public __xx_x___xx__xxx_x_xxxxx _xx_____xxx___xxxxx_xx__ { get; private set; }

        public __xx_x___xx__xxx_x_xxxxx _xx__xx_xxxx_xx_x_xxxx_ { get; private set; }

        public bool _xxx__xx___xxx____x_x___ { get; private set; }

        public bool _xx_xxxx_x_xxxxx__x__x__ { get; private set; }

        public ___xx_xxxxxx _x_x________xxxxxxx__xx { get; private set; }

        public long _xx_xx___x__xxx_x__x_xx { get; private set; }

        public long _x_xxx____xx____xx______ { get; private set; }

        public long _x_xx__xxxxxx_x_xxxx__ { get; private set; }

        public WelreLio.___xx_x_x_x_x__xx____x__._x___x__xxxx___xx__x___x _x_xx_x_x_x__xx_x_x_xxx { get; private set; }

        public List<Guid> ___x__x_xx_xxxx__xx_x_ { get; private set; }

        public bool _xxx_x_____xxxxxx___xxx_ { get; private set; }

        /// <summary>
        /// Copies all sixteen members of the argument onto the matching properties, with no checks
        /// or conversion. A null argument throws on the first read, before any property changes. A
        /// later call overwrites everything.
        /// </summary>
        public void __x__x_x_x___xx__xxx_xx(_xx_x_x___x__xxxxx_xxx._x___xxx_x_xxxxxx__x_xx_ _x_xx_x__xx_xxxx__x__xxx)
        {
            __x__xx___x___xxx_xxx__ = _x_xx_x__xx_xxxx__x__xxx._____xx__x_x__x__xxx_x;
            ___x_x_xx___x__xxxx_x_x = _x_xx_x__xx_xxxx__x__xxx._xx__xx_xx__xxxx__x_x___;
            _x____x_________xxxxx___ = _x_xx_x__xx_xxxx__x__xxx._x__xxx__xx__x____xxxx;
            _xx___x_xxxx_x__x_xxxx_x = _x_xx_x__xx_xxxx__x__xxx.__xx__x___xx_x_____xx_xx;
            _x_x_xxx__x_xx___xxx__x_ = _x_xx_x__xx_xxxx__x__xxx._x__x_xxx____xxx_____x__;
            _xx_____xxx___xxxxx_xx__ = _x_xx_x__xx_xxxx__x__xxx._x_x__xx_x__x_xxxxxxx__;
            _xx__xx_xxxx_xx_x_xxxx_ = _x_xx_x__xx_xxxx__x__xxx._x__x__x_xx_x_x__xxx_xxx;
            _xxx__xx___xxx____x_x___ = _x_xx_x__xx_xxxx__x__xxx._x__xx__xx___x____xx__;
            _xx_xxxx_x_xxxxx__x__x__ = _x_xx_x__xx_xxxx__x__xxx._x_x__xx_x___xx___xxx___;
            _x_x________xxxxxxx__xx = _x_xx_x__xx_xxxx__x__xxx.__xx__xx__xx__x_xxxxxxx;
            _xx_xx___x__xxx_x__x_xx = _x_xx_x__xx_xxxx__x__xxx.__x_x_x_______xxxx__xx;
            _x_xxx____xx____xx______ = _x_xx_x__xx_xxxx__x__xxx.__x_xxx_x_xxx_xx__x;
            _x_xx__xxxxxx_x_xxxx__ = _x_xx_x__xx_xxxx__x__xxx._xx_x____x__x__xxxx__x_;
            _x_xx_x_x_x__xx_x_x_xxx = _x_xx_x__xx_xxxx__x__xxx._x__xxxxxxx_xx_x__x__x;
            // The assignment keeps the list reference the source gives back and makes no new list.
            // Any later change made through that same list object shows up here.
            ___x__x_xx_xxxx__xx_x_ = _x_xx_x__xx_xxxx__x__xxx.__x__x_xxxx__x_xxxx_x_x;
            _xxx_x_____xxxxxx___xxx_ = _x_xx_x__xx_xxxx__x__xxx.__x_xx_x__x__xxx_x__x;
        }

    }
}
