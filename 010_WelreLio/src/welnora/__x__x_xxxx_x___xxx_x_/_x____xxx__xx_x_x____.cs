/*
 * Holds one job's settings as properties that outside code can read but not set, and fills them
 * all in one step from a single argument object. Through its interfaces the class acts as a sync
 * job, a data-exchange job and a loggable exchange. Until the filling method runs, every property
 * keeps its default value: empty Guids, false, zero or null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__;
namespace WelreLio.welnora.__x__x_xxxx_x___xxx_x_
{
    /// <summary>
    /// Private setters mean only code inside this class can change these properties, and the
    /// filling method below is the only code here that does.
    /// </summary>
    public sealed class _x____xxx__xx_x_x____ : ISyncJob, IDataExchangeJob, IDataExchangeLoggable
    {
        public Guid _x_xx___x___xxx______xx_ { get; private set; }
        public Guid __x_xxx__x_x__x_x_ { get; private set; }
        public Guid _xx___xx_x_xx__x__xx_xxx { get; private set; }
        public Guid ____x___x___xxxx_xxxx__x { get; private set; }
        public _x__xxxxxx___x__x__x_x__ ____xxxxxx__xx__x____ { get; private set; }
        public ____xx_xxxxx__x__xx_._xxxx_x_xxxx____xxxxx_x _x__x_x_xx_xx_xxxxxx__x { get; private set; }
        public ____xx_xxxxx__x__xx_._xxxx_x_xxxx____xxxxx_x _xxxxxx___xxxxx____xxxx_ { get; private set; }
        public bool _xxxx____x_xx_____x_x_x_ { get; private set; }
        public bool __xx_xxxx__x_x_xx_x_x_ { get; private set; }
        public ___x_xxxx___x_x_xx_xx_x_ _x___x__xxx_____xxx_xxxx { get; private set; }
        public long _x____x_x_x___xxxx_x_x__ { get; private set; }
        public long _xxxx_______x__x_xxx_x { get; private set; }
        public long _xxx__xxx__x_x__x__xxx__ { get; private set; }
        public _x_xxx_xxx_x_xx__xx____ _xx__x_x________xx____x { get; private set; }
        /// <summary>
        /// This list stays null until the filling method assigns it.
        /// </summary>
        public List<Guid> ___x__x__x_x________x_x_ { get; private set; }
        public bool _x_xxxxx_xxxx__xxx_____ { get; private set; }
        /// <summary>
        /// Copies each of the argument's members straight into the matching property, with no
        /// checks or conversions. Calling it again overwrites every property, so a second call
        /// replaces the whole job's settings rather than merging with the first.
        /// </summary>
        public void __xxxxx__xx__xx_x___xx_x(_x_xxxx_x__x__x_xxxx.__xxx__xx_xxx__xxx_x___ ___xxxx_x__x_xx___xxx_xx)
        {
            _x_xx___x___xxx______xx_ = ___xxxx_x__x_xx___xxx_xx.__xx_xxxx_______x_x___x_;
            __x_xxx__x_x__x_x_ = ___xxxx_x__x_xx___xxx_xx.__x_x___x_______x___xxxx;
            _xx___xx_x_xx__x__xx_xxx = ___xxxx_x__x_xx___xxx_xx.__x____xxx_xx___xx____;
            ____x___x___xxxx_xxxx__x = ___xxxx_x__x_xx___xxx_xx.__xx___x__xxx__x__x___x;
            ____xxxxxx__xx__x____ = ___xxxx_x__x_xx___xxx_xx._xxx_x__xxxx__xx_xxxx_x_;
            _x__x_x_xx_xx_xxxxxx__x = ___xxxx_x__x_xx___xxx_xx.__x_xx_xx_x___xxx_xxxx;
            _xxxxxx___xxxxx____xxxx_ = ___xxxx_x__x_xx___xxx_xx.___xx_x_x__x_x_x_xx_xx_x;
            _xxxx____x_xx_____x_x_x_ = ___xxxx_x__x_xx___xxx_xx._______x_xx__x_xx_______;
            __xx_xxxx__x_x_xx_x_x_ = ___xxxx_x__x_xx___xxx_xx._x___xx_xxxx__x_xx_x___;
            _x___x__xxx_____xxx_xxxx = ___xxxx_x__x_xx___xxx_xx._xx_x__________xxx__x_;
            _x____x_x_x___xxxx_x_x__ = ___xxxx_x__x_xx___xxx_xx._xx__x___x__x_xxx_x_x__;
            _xxxx_______x__x_xxx_x = ___xxxx_x__x_xx___xxx_xx._x_xxxxxxx__xx_xx_x_____;
            _xxx__xxx__x_x__x__xxx__ = ___xxxx_x__x_xx___xxx_xx.___x_x_x___xxx___xxx_;
            _xx__x_x________xx____x = ___xxxx_x__x_xx___xxx_xx._x_xx_xxx__x__x____xxx;
            ___x__x__x_x________x_x_ = ___xxxx_x__x_xx___xxx_xx._x__xx__xxx__x____xx__xx;
            // This is the last assignment, so once the method returns, all sixteen properties
            // reflect the same argument.
            _x_xxxxx_xxxx__xxx_____ = ___xxxx_x__x_xx___xxx_xx._x_xx_xxxxx__xxxx_xx_x__;
        }
    }
}
