/*
 * Holds shared static defaults for this partial class and two enums it declares. Two objects are
 * built from the number pairs (100, 100) and (32, 32), alongside two float constants and two
 * preset values of one type. A string is computed once by a helper call, and a preset object is
 * composed from the (32, 32) value.
 */
namespace WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_
{
    using System;
    using WelreLio;
    using WelreLio.___x_xxx_x__x_x_____xxx;
    using WelreLio.__xxxx__x___x___xx_xxxx;
    using WelreLio.__xxxxx___xx____x__xx__;
    using WelreLio._xx_x_xxx_xx_xx_xx__x__;
    using WelreLio._xx__xx_x_x__x_xxxxxx__;
    using CoreFx.System.Drawing;
    using Ixlerio;

    public partial class _x__x_xxx__x_x___x_x___
    {
        /// <summary>
        /// Starts as null, and nothing in this part assigns it.
        /// </summary>
        private static _x_xxxx__xx__xxxx_x__x_x ______x_x_xxx_x_____x = null;
        public static readonly __x__x_x_x_xxx_xxxxx_ _x_x_x___x_x___x____x_xx = new __x__x_x_x_xxx_xxxxx_(100, 100);
        public static readonly __x__x_x_x_xxx_xxxxx_ _x__xxx_____xx_____xxxx_ = new __x__x_x_x_xxx_xxxxx_(32, 32);
        public static readonly float _xx___xxx_xxxx_x_x_xx = 32;
        public static readonly _____xx_x_x__xx__xx_x __xx__x___x__x_x_x_____x = _____xx_x_x__xx__xx_x.__xx_xx__xxx___x_xxxxx__;
        public static readonly _____xx_x_x__xx__xx_x _____x__xx__xx___x_x_xx_ = _____xx_x_x__xx__xx_x._xx__xxxxxx__x____xx__x;
        public static readonly float __x___xxxxxxx_x_x__xxxx = 3;
        /// <summary>
        /// Computed once, during type initialization, from the two string arguments passed to this
        /// helper.
        /// </summary>
        private static readonly string ___x__xx_x_xx__x___x_ = _xxxx______x___xxxxx__x_("\u0083\u0096", "e\u001Dî>á\u0082Q¡Vi:¼");
        /// <summary>
        /// Static initializers run in textual order, so the (32, 32) field declared above is
        /// already assigned when read here; moving this field above it would break that.
        /// </summary>
        public static readonly _____xx____xx____x_x_xx.___xx_xxxxx__x_x__x_xxx_ _x_________xx_xxxx_ = new _____xx____xx____x_x_xx.___xx_xxxxx__x_x__x_xxx_()
        {
            _____x__x_x_____x_xx___x = _xxxx__x__xxx_xx_xx_x_x_.__xx_x____x_x_xxx__x__._x_x__xxxx__xx_x_xxxxx_,
            __xxx_xx__xx__xxx_xxx___ = _x__xxx_____xx_____xxxx_,
            _x__x_x__xx____x_x_____x = System.Guid.Empty,
            __xxx__xx_x___xx__xxxxx = _____xx____xx____x_x_xx.__xx_x__xx_x_x___x_x__xx._xxx_xx_xxxxxx_x_x__
        };

        /// <summary>
        /// Values are fixed explicitly at 0 to 2, so an unassigned field of this enum holds the 0
        /// member.
        /// </summary>
        public enum __xx_x__x_x_x______xxx_
        {
            _xxx__x_____x___xxx__x_ = 0,
            _xx__xx_xxxxxxxx___xx = 1,
            ____x____x_xxxxxxx___x_ = 2
        }

        /// <summary>
        /// As with the enum above, 0 is the default member whenever a value is never set.
        /// </summary>
        public enum _x_x___x__xx__x_x_xxx___
        {
            _x_xxx_x_x___xxxxx_xxxx_ = 0,
            __xx_xxxxxx_xxxxxx_xxxx_ = 1,
            _xxxx__x_x__xx__x_______ = 2
        }
    }
}
