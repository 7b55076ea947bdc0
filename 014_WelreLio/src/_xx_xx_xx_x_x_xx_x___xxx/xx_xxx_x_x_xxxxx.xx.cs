/*
 * Keeps six shared instances of one generic type, each closed over a different type argument,
 * created by static initializers and reachable from anywhere through the class name.
 */
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio._xx_xx_xx_x_x_xx_x___xxx._x_x__xx_xxx_x_xx___xx_;

namespace WelreLio._xx_xx_xx_x_x_xx_x___xxx {
    public static class _xx____x_xxx_x_x___xx_xx {
        /// <summary>
        /// Field is public and not readonly, so any code can swap the instance; code that stored
        /// the old reference keeps using that object.
        /// </summary>
        public static _xx___xx__xxxx__xx____x<___xxx_x_xxxxx_xxxxx_x_> _x_____xxxx_x__xxx_ = new _xx___xx__xxxx__xx____x<___xxx_x_xxxxx_xxxxx_x_>();

        public static _xx___xx__xxxx__xx____x<___xxxxx_xxx_xx_______x> _xx__xx_xxx_xxx_x___xxx = new _xx___xx__xxxx__xx____x<___xxxxx_xxx_xx_______x>();

        public static _xx___xx__xxxx__xx____x<_x____xxx___xxx___xxx_> ____xx_x__x_____x___x_x = new _xx___xx__xxxx__xx____x<_x____xxx___xxx___xxx_>();

        public static _xx___xx__xxxx__xx____x<___x__xx__x_x_____x_x___> __xxxx_x_x__x______xxx_x = new _xx___xx__xxxx__xx____x<___x__xx__x_x_____x_x___>();

        public static _xx___xx__xxxx__xx____x<_x___x_x______x__x_xx> __xx__xx_x_x_____xxxxxx_ = new _xx___xx__xxxx__xx____x<_x___x_x______x__x_xx>();

        /// <summary>
        /// Like the fields above, initialized in textual order, no later than first access to a
        /// static field of this class.
        /// </summary>
        public static _xx___xx__xxxx__xx____x<___x______x_xx_xx_x__x_> ___x_x______x_x__xxxxxx_ = new _xx___xx__xxxx__xx____x<___x______x_xx_xx_x__x_>();
    }
}
