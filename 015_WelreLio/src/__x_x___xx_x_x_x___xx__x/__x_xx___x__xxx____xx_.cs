/*
 * Holds the static state of a partial class implementing IAllowProProvider. This covers a logger,
 * a platform-dependent limit, a version, date markers, a four-value enum and Xwt transfer types.
 * Some strings are built once at type load by a helper taking two string arguments, so their text
 * isn't visible here.
 */
using System;
using System.Collections.Concurrent;
using Xwt;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._xxxxxxxx_x__xxx_x__xx_x_;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._x_x_x_x___xxx__x;
using WelreLio._xxxxx_xxxx__x_xx____x._xxxxx_____x___xxxxxx_;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_x__x_xxx__x_x____;
using WelreLio._xxxxx_xxxx__x_xx____x.__x_x_____xx___x_xxx___;
using WelreLio._x_x__x_xx_____x___x_.___x_____x_xxx____xx___x;
using WelreLio._x_x__x_xx_____x___x_._xxx_x_xx_x____xxx_x;
using WelreLio._x_x_xxx__x____x_xx_xx.___xxx_x_xxxx_xx___x;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xxx_x_xx_xxx_xx____xx__.__x______x_x__x_x__x;
using WelreLio._xxx_x_xx_xxx_xx____xx__.___xx__x_x__xxxxx__;
namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public partial class __x_xx___x__xxx____xx_ : IAllowProProvider
    {
        private static readonly ILogger __x_x___xxx__x_xxx___ = _xxxx__x____x____xxx_x_.GetLogger(__x__x_x__x_xx_xx("]xr\\WMZTo\u000C*%6\u0010\u0004\u0002WÂõïüòçÏÂÓË©½", "ìIýÔ\u001A¤1\u0096"));
        /// <summary>
        /// Evaluated once at type load: 50 when the platform check reports Windows, otherwise 100.
        /// </summary>
        private static readonly int _xxxx_x_xxxx_xx_x_x_x_x = ____xx__xxxx_xx__x____xx.IsWindows ? 50 : 100;
        /// <summary>
        /// Not readonly, so this version can be reassigned at run time.
        /// </summary>
        private static Version __xxxxx__x_xx__xxx__xx__ = new Version(10, 0, 56, 0);
        /// <summary>
        /// DateTime.MaxValue, so no real time compares later than it.
        /// </summary>
        private static readonly DateTime _____xx___xx___xx__x_x_x = DateTime.MaxValue;
        public enum _x_x___xxxx__xxxx_xx__
        {
            __x_____xx____x__xxx_x_ = 0,
            _xxx__x____x____xx__x__x = 1,
            _____xx_x__xx__xxxxxx__x = 2,
            _xxxxxxxx_x_xx__xx__ = 3
        }
        /// <summary>
        /// Xwt transfer types built from two classes, suitable for clipboard or drag data. The
        /// assembly-qualified name below gives the second class as text.
        /// </summary>
        public static readonly TransferDataType _xx____x____x_xxxxx_xx_ = TransferDataType.FromType(typeof(___x__x_______x___xx____));
        public static readonly TransferDataType ___x_x_x_xxx___xx__xxxx_ = TransferDataType.FromType(typeof(_x__x__xxxx_x___xxx_xxx));
        public static readonly string _x_____xxxxxxxxxx__x_xx = typeof(_x__x__xxxx_x___xxx_xxx).AssemblyQualifiedName;
        private static readonly string ___xx__xxx___x__x__x_x = __x__x_x__x_xx_xx("", "=ý/ì@");
        /// <summary>
        /// Starts at DateTime.MinValue and is writable, so every real time compares later until it
        /// is assigned.
        /// </summary>
        private static DateTime __xx_x_x_xx_xx__x_x_x_ = DateTime.MinValue;
        private static readonly string _____xxxx_xx__x___xxx_x_ = __x__x_x__x_xx_xx("?}gR@_", "CÀBÊ\u000C\u0089¥");
        private static bool _x__x__xxx__xxxx_x_ = false;
    }
}
