/*
 * Gathers shared static defaults: two sizes built from number pairs, a float dimension, two
 * styles, a spacing value, a decoded text value and a default options object that reuses IconSize,
 * plus two enums.
 */
using WelreLio;
using CoreFx.System.Drawing;
using WelreLio._xx__xx___xxxx_x___x____;
using System;
using WelreLio.__x__xxxxx_x_xx__x______;
using WelreLio.__x__xxxxx_x_xx__x______._x____x___xxx_x_x_;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__
{
    public partial class _x_xxxx______xxxxx_x_xxx
    {
        /// <summary>
        /// Passes text and key straight to EncodedStringTable.Decode; the initializer of
        /// EncodedText calls it during type initialization.
        /// </summary>
        private static string _x_xx_x_xxx_x_____x__xx_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Starts null, and nothing in this part assigns it.
        /// </summary>
        private static WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x_xx_x_x_x_x__xxxx current = null;
        public static readonly _x__x__xxxxxx______x__x_ DefaultSize = new _x__x__xxxxxx______x__x_(100, 100);
        public static readonly _x__x__xxxxxx______x__x_ IconSize = new _x__x__xxxxxx______x__x_(32, 32);
        public static readonly float IconDimension = 32;
        public static readonly ___x_xx__x__xxx_xxx_x__x DefaultStyle = ___x_xx__x__xxx_xxx_x__x._xx___xxx____x_xxxx_xx_;
        public static readonly ___x_xx__x__xxx_xxx_x__x AlternateStyle = ___x_xx__x__xxx_xxx_x__x._x_xx_______x__x_xx___xx;
        public static readonly float Spacing = (float)3;
        /// <summary>
        /// Runs once as static fields initialize; an exception from Decode would surface as a
        /// TypeInitializationException.
        /// </summary>
        private static readonly string EncodedText = _x_xx_x_xxx_x_____x__xx_("do", "$gëÐ\u0093ü");

        /// <summary>
        /// Static initializers run in declaration order, so IconSize is already built here; placing
        /// this field above IconSize would copy its default value instead.
        /// </summary>
        public static readonly ___x__xxx_x__xx__x_xxx__ DefaultOptions = new ___x__xxx_x__xx__x_xxx__()
        {
            __xx_xxxx__x__xxxx_xxxxx = _x___xx_xxx____xx_xx_x_x.__xx___x____xx__xxx__,
            __x__x_x_x_xxx_x____x___ = IconSize,
            __x__x_x_xx_xx___xx__xx_ = Guid.Empty,
            _____xx___x_xx_____xx_x = _xxx____xx_x_xx_xxx____x._x___x____x_xxx_xx__
        };
        
        /// <summary>
        /// Members take implicit values: Default is 0, Alternate is 1, Extended is 2.
        /// </summary>
        public enum Mode
        {
            Default,
            Alternate,
            Extended,
        }
        
        /// <summary>
        /// Members take implicit values: Start is 0, Middle is 1, End is 2.
        /// </summary>
        public enum Placement
        {
            Start,
            Middle,
            End,
        }

    }
}
