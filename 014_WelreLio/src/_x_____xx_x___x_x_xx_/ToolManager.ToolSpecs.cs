/*
 * Declares six static fields on ToolSpecs, each holding a new instance of one generic type with a
 * different type argument, so every part of the program reads the same instance.
 */
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._x_____xx_x___x_x_xx_;
using static WelreLio._x_____xx_x___x_x_xx_._____x__xxxx___xxx_xxx_;

namespace WelreLio._x_____xx_x___x_x_xx_
{
    public static class ToolSpecs
    {
        /// <summary>
        /// These initializers run before the class is first used; the fields are not readonly, so
        /// any code can replace them.
        /// </summary>
        public static _xxx_x__x_x__x__x___xx<CircleShape> ToolSet1 = new();
        public static _xxx_x__x_x__x__x___xx<___x_xx___xxx_xxxxx__x> ToolSet2 = new();
        public static _xxx_x__x_x__x__x___xx<____x_____xx__x__xxxx_x_> ToolSet3 = new();
        public static _xxx_x__x_x__x__x___xx<_xxx_xx___xxxxx_x___xx> ToolSet4 = new();
        public static _xxx_x__x_x__x__x___xx<___xx__xx__xx__x___x____> ToolSet5 = new();
        public static _xxx_x__x_x__x__x___xx<____x_x_xxxxx_xx__xx__x_> ToolSet6 = new();
    }
}
