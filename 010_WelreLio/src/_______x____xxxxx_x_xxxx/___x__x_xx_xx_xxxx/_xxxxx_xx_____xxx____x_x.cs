/*
 * Holds shared static defaults for this partial class: two fixed sizes, two single-precision
 * numbers, two preset values of another type, a decoded string and a preconfigured default object.
 * Static readonly fields initialize in declaration order, so the default object can read the 32 by
 * 32 size declared before it.
 */
namespace WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx {
    using System;
    using CoreFx.System.Drawing;
    using WelreLio._xx_xx_xx_x_x_xx_x___xxx;
    using WelreLio._xx_xx_xx_x_x_xx_x___xxx._xxxx___x____xx_xx_xx___;
    using WelreLio._xx_xx_xx_x_x_xx_x___xxx._xxxxxxxxx_x_x_xx_x_xx;
    using WelreLio.__xx__x__x_x__xxxxxx_x_x;
    using WelreLio.__xxx_xxxxx_xxxx__xxx_;

    public partial class _xxxxx_xx_____xxx____x_x {
        /// <summary>
        /// Forwards the text and key to EncodedStringTable.Decode and returns its result.
        /// </summary>
        private static string __x_xx__xx___xxx__x_x_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Its members take the implicit underlying values 0, 1 and 2 in declaration order.
        /// </summary>
        public enum ___x_x__x_x_____xxxxxxx {
            _x__x_xxxxx_xx_x_xxx_x__,
            ___x_xxxxxxx___x__x__x_,
            ___x_x___x_xx_xxxxx__x,
        }

        public enum __xx_x__xxxxxx__xx_____ {
            _xx_x__x__xx___x__x_xxxx,
            _x_xxx_x__x_xxxxxxxxx__,
            _x__x__xxxx_x______x_x,
        }

        /// <summary>
        /// No initializer here, so it holds its type's default until assigned.
        /// </summary>
        static __x__xxxx____x_x____xxx __xxx_xxxxxx_xxxxx__x;
        public static readonly SizeF __xxx_x__xx_xxx_xxxx_ = new (100, 100);
        public static readonly SizeF __xxxx_xxxxxxxx___xxx__ = new (32, 32);
        public static readonly Single __x_x_x__x_xx_xx__xx__x_ = 32;
        public static readonly __xxxx_xxxxxx_x__xxxxx _x___x__x____xx__xxx____ = __xxxx_xxxxxx_x__xxxxx.___xx_x_x_xxx_xxx__xxxx_;
        public static readonly __xxxx_xxxxxx_x__xxxxx ____x_x_x_xxxx_x_xx_x__ = __xxxx_xxxxxx_x__xxxxx.___x_x___xx___xxx_x___;
        public static readonly Single ____xxx_x_x___x__xxxx_xx = 3;
        /// <summary>
        /// Decoded once, during static initialization of the class.
        /// </summary>
        static readonly String __x_x_x___x__xxxx = __x_xx__xx___xxx__x_x_("ØÛ", "\u0095\u00A0\u00895E-Ì¿¬Û");
        /// <summary>
        /// Built once and shared by every user, with its size taken from the 32 by 32 field and an
        /// empty Guid.
        /// </summary>
        public static readonly _xxxxxxxxx_x_x_xx_x_xx._xx__x_x_xx__x_xx_x__xx ___x_x_x_x_xxxxx__xxx_ = new _xxxxxxxxx_x_x_xx_x_xx._xx__x_x_xx__x_xx_x__xx {
            __xxx_x__xx_x_x_x__x_x_x = __xx__x__x_x__xxxxxx_x_x._xxx_x__xxx_______x_xx_x._xx_____xxxx_xx____x_x_,
            _xxxx_x____x_xx_xxxxxx__ = __xxxx_xxxxxxxx___xxx__,
            _x__xx_xx__x_x___x_x_x_ = Guid.Empty,
            _x_x______x____xxx____x_ = _xxxx___x____xx_xx_xx___.___x___xxx____xx__x_x,
        };
    }
}
