/*
 * Holds six process-wide instances of one generic type, each with a different type argument and
 * each created by a static field initializer before the class is first used. The fields are public
 * and not readonly, so any code can read or replace them.
 */
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio._x___x___xxx_xxxxx._x__xx___xx_xx__xxxx__x;

namespace WelreLio._x___x___xxx_xxxxx
{
    /// <summary>
    /// Shared static instances used across the program.
    /// </summary>
    public static class SharedRegistries
    {
        /// <summary>
        /// Each field starts non-null, and replacing one changes what every later reader sees.
        /// </summary>
        public static __x_x_x_x____x_x__xx__x<_x_x_xxxxxxxx__x__x__> FirstRegistry = new __x_x_x_x____x_x__xx__x<_x_x_xxxxxxxx__x__x__>();

        public static __x_x_x_x____x_x__xx__x<_x_x__xx__x__xxx_xx___xx> SecondRegistry = new __x_x_x_x____x_x__xx__x<_x_x__xx__x__xxx_xx___xx>();

        public static __x_x_x_x____x_x__xx__x<__xx___x______xxxx_xxxx_> ThirdRegistry = new __x_x_x_x____x_x__xx__x<__xx___x______xxxx_xxxx_>();

        public static __x_x_x_x____x_x__xx__x<_xx__xxx_xx___x__x_x_x_x> FourthRegistry = new __x_x_x_x____x_x__xx__x<_xx__xxx_xx___x__x_x_x_x>();

        public static __x_x_x_x____x_x__xx__x<____x__x________xx_x__x_> FifthRegistry = new __x_x_x_x____x_x__xx__x<____x__x________xx_x__x_>();

        /// <summary>
        /// The sixth instance follows the same pattern as the first five.
        /// </summary>
        public static __x_x_x_x____x_x__xx__x<__x_x_xxxx_x_xx_xx__> SixthRegistry = new __x_x_x_x____x_x__xx__x<__x_x_xxxx_x_xx_xx__>();
    }
}
