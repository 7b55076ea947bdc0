/*
 * Holds shared static settings for one partial class: fixed sizes, float constants, two enum
 * selections, a decoded string, a prebuilt object and two int-backed enums. Static initializers
 * run in declaration order, so later fields can reuse earlier ones.
 */
namespace WelreLio._x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_ 
{
    public partial class ____xx___x_xx___xxxx___
    {
        /// <summary>
        /// Forwards to EncodedStringTable.Decode; here it is called only once, during static
        /// initialization.
        /// </summary>
        private static string _x__x________xxx_xx_xxxx(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Not readonly and starts null, so it stays null until other code assigns it, and all
        /// users share that one value.
        /// </summary>
        static WelreLio._xxx_x_x_xxx__xxxx__x_xx.__xx_xx_xx__x_____xxxx ______xx_x_xx__x_______x = null;
        public static readonly CoreFx.System.Drawing.__xx_xx__xxxxxxxxx_____x _xx_x_x___x___xx__xx_xx = new CoreFx.System.Drawing.__xx_xx__xxxxxxxxx_____x(100, 100);
        public static readonly CoreFx.System.Drawing.__xx_xx__xxxxxxxxx_____x _____xx__x_x_x_x_x_xxx = new CoreFx.System.Drawing.__xx_xx__xxxxxxxxx_____x(32, 32);
        public static readonly float _xx_x_xx_x_x__xx_xx_xx_ = 32;
        public static readonly WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx _x_x__x_xxx_x___xx_xxxxx = WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx._x___xxxxxx____xxx__xx;
        public static readonly WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx __x_xx_x_xxxx__xx___x_xx = WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx._x_x__x_____x_xxx_x_xxx;
        public static readonly float _x__x_x_x_xxxx____x__xx_ = 3;
        static readonly string _xx____xx_xxx____xx_xxxx = _x__x________xxx_xx_xxxx("oj", "f\u0086¢³-\u00128Yk");
        /// <summary>
        /// Reuses the 32 by 32 size declared above, which is already set because static fields
        /// initialize in textual order.
        /// </summary>
        public static readonly WelreLio.__xx_xxxxx__x_____x__x_x.__x_x__x___x_x_x_xx_xxx_.__xx__xx_xxxxx___x_xxxx_ _xx_xx__xx_xxxx_xx_xx_x = new WelreLio.__xx_xxxxx__x_____x__x_x.__x_x__x___x_x_x_xx_xxx_.__xx__xx_xxxxx___x_xxxx_
        {
            __x_x_xxxx_x_x____xx__ = WelreLio.____xx__x__x__x__x.___xxxxxxxx_x_x_xx__x_xx._xxxx__xxx__x__xxx_x__xx,
            ___xx__xx__xx_x__x____ = _____xx__x_x_x_x_x_xxx,
            _xx_x__x_x_xxxx_xxxxxxxx = System.Guid.Empty,
            _x_x_x_____xx____xx_x__x = WelreLio.__xx_xxxxx__x_____x__x_x.__x_x__x___x_x_x_xx_xxx_.__xxxx__x_x_x__xxxx__xx.__xx__xx_xxxxx
        };

        /// <summary>
        /// Explicit values 0 to 2 keep casts from stored ints stable.
        /// </summary>
        public enum __xx_xx_x__x___x___x_xx_ : int
        {
            _xx_xx__x_xxx____xx_x__ = 0,
            __xxx__x____xx_x_xxxxxxx = 1,
            _xx_x__x_x_xx_xx__x_x__ = 2,
        }

        /// <summary>
        /// Same explicit 0 to 2 numbering.
        /// </summary>
        public enum _xx__x_x__x__x_x_x_xx__x : int
        {
            ___xx_xxxxxx_____xxx_x_x = 0,
            _xxxxxxx_x_x___x____x___ = 1,
            _x____xx___xxx__x_xx__ = 2,
        }
    }
}
