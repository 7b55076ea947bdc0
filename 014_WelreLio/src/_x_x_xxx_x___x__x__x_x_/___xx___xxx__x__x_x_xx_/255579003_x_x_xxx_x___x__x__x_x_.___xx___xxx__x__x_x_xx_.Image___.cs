/*
 * Describes one image request: a nested source object, the wanted size, an id that is echoed in
 * the completion event, and a mode passed to size fitting. Because it is a struct, equal requests
 * are matched field by field in the pending list.
 */
using System;

using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using WelreLio._x__x_xx___x___xxx__xxx_;

using CoreFx.System.Drawing;

namespace WelreLio._x_x_xxx_x___x__x__x_x_.___xx___xxx__x__x_x_xx_
{
    public struct __x__xx_x_xx_x__xxxxxx_
    {
        public static readonly __x__xx_x_xx_x__xxxxxx_ _x_x_xxxxxxx__xxxxxxx_xx;

        public bool _xx_____xx_xx_x_x__x_x_x
        {
            get
            {
                return _xxxxxxx__x_x_xxx_x._x___xxxx_x______x__xx__;
            }
        }

        /// <summary>
        /// The loader reads the source string and the source kind from this object, and it is used
        /// as the cache key when storing.
        /// </summary>
        public __x_xxxx__xxxxxxxxxx_xxx _xxxxxxx__x_x_xxx_x { get; set; }
        /// <summary>
        /// This is the target size passed to the fitting helper, together with the original size
        /// and the mode below.
        /// </summary>
        public SizeF ___xxxx__x___x__xx__xx_x { get; set; }
        public Guid __xxxx__x__x__xxx_x_xx_x { get; set; }
        public _x_xx__xxxx_x____xxx ___________x_x_xx_____xx { get; set; }
    }
}
