/*
 * Holds shared static defaults for this partial class: two pairs of equal values, two floats, two
 * members of one enum type, two three-member enums and a settings object built during type
 * initialization. Static field initializers in one file run in textual order, so the settings
 * object can read the 32-by-32 pair declared above it. One string field is decoded from a literal
 * while the type initializes.
 */
using System;
using CoreFx.System.Drawing;
using CalsaVia;
using WelreLio._x_______xxx_xxx__x_x_;
using WelreLio._____xxxx_xxx_x___x_;
using WelreLio._xx__xx__xxxx_xxxxx_xxx_;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.___x_x__x__x_x___xxx_xx_xx_xx;

namespace WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_
{
    public partial class ___xx_xx_x__x_x_x_x_xx_
    {
        /// <summary>
        /// Passes the encoded text and key to the shared string table's Decode and returns its
        /// result.
        /// </summary>
        private static string ___x___x_xx_x__xxx_x___(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Not readonly and without an initializer, so it holds its type's default value until
        /// something assigns it.
        /// </summary>
        static _x_______xxx_xxx__x_x_.__x_x__xx_x_xxxx_xxxxx _xx__xxx______x_x__x_;


        public static readonly __x__xx___xx_xx________x _____xxx_x__x_x_x___ = new(100, 100);
        /// <summary>
        /// The settings object below reads this value, so this line must stay above it.
        /// </summary>
        public static readonly __x__xx___xx_xx________x __x_x_xx__x____xxx__x__x = new(32, 32);
        public static readonly float __xxx_x_xxx__x_ = 32;
        public static readonly _x_x_xxxxx___x_xx_xx____ __x_xxxx_x__x_x___xxxx = _x_x_xxxxx___x_xx_xx____._x_xxxx__xxxx_x__x__x_;
        public static readonly _x_x_xxxxx___x_xx_xx____ _____xx__xx_x_____ = _x_x_xxxxx___x_xx_xx____._x_______xx_xxx_xxx_x;
        public static readonly float _x__x_____xx_x_xx_x_xx_ = 3;

        public enum ___xxx_xxx_x_x__xx__xx
        {
            __x_xx____xxxxxxx_xx___, __x____x_x_x___xxx___xxx, _xxx_xxx_x_xx___x_x__x__
        }
        public enum _xx__x______x_xxxxx_x_
        {
            _____x____xx_x__xx_x_x__, _xxxxx_xxxx__x______x_, _______x____x_x_xx_x_xx_
        }

        /// <summary>
        /// Decoded once, during type initialization, through the helper above.
        /// </summary>
        static readonly string ___x______xxxxx_xxx___x_ = ___x___x_xx_x__xxx_x___("\x05\x10", "");

        /// <summary>
        /// Built once from an enum member, the 32-by-32 pair, an empty Guid and a nested enum
        /// member; readonly fixes only the reference, not the object's properties.
        /// </summary>
        public static readonly __xx___x___xxxxx_x__x__.__xx_x____x_x__x__x_xxx_ __x____x__x_x__x_x___x_x = new __xx___x___xxxxx_x__x__.__xx_x____x_x__x__x_xxx_()
        {
            ___x_xxxxxxxx__x___x___x = __xx_x_x_x__x__xx___._x_xx_xxx_xx__xx_____x,
            ___xx_xxxx______x_xx___ = __x_x_xx__x____xxx__x__x,
            _xxx_x____x_xxxx__xx___x = Guid.Empty,
            _x__xx_xxxxxxxx__x___x = __xx___x___xxxxx_x__x__.____xxxxxxx__xx___x_x_xx.__x____x_x___xxx___xxx
        };
    }

}
