/*
 * Data carriers for image analysis. A generic captured result holds its content, a screen
 * rectangle, a pixel rectangle and a byte size derived from bit depth. A struct offers a static
 * default instance, an EventArgs subclass carries a Guid, and a generic holder keeps a value with
 * a flag, a rectangle and an integer.
 */
using System;

namespace WelreLio.__xx____x____xxxx_____xx._xxxx_x__x__x__x_x__xx
{
    /// <summary>
    /// All members are set only by the constructor, except the nullable timestamp, which alone has
    /// a public setter.
    /// </summary>
    public class _xxxxxxx_xx___x__x_____<T>
    {

        public T _x_____xx_x_xx____x_xx { get; private set; }

        public CoreFx.System.Drawing._xxx______xx__x_xxx__xx _x___xx____x___xx_xx_xx { get; private set; }

        public CoreFx.System.Drawing._xxx______xx__x_xxx__xx _xx__x____xxxx_xxxx__x { get; private set; }

        public int __x_x_xxx__x__xxx__x_x__ { get; private set; }

        public int ___x_x___xx__xx_xxxxxxxx { get; private set; }

        public System.Nullable<System.DateTime> __x_xx_x_xxx_x__xx____x { get; set; }


        public _xxxxxxx_xx___x__x_____(T content, CoreFx.System.Drawing._xxx______xx__x_xxx__xx
            screenRect,
            CoreFx.System.Drawing._xxx______xx__x_xxx__xx pixelRect, int bitDepth)
        {

            _x_____xx_x_xx____x_xx = content;

            _x___xx____x___xx_xx_xx = screenRect;

            _xx__x____xxxx_xxxx__x = pixelRect;

            __x_x_xxx__x__xxx__x_x__ = bitDepth;

            // Integer division happens before the multiplication, so depth 32 over dimensions 100
            // and 50 gives 4*100*50 = 20000. Depth 12 truncates to 1 byte per pixel, and depths
            // below 8 give 0. The screen rectangle, not the pixel one, supplies both dimensions.
            ___x_x___xx__xx_xxxxxxxx = (System.Int32)
                (

                bitDepth /

                8 *

                screenRect._xx_xx_xx_xxxxxx_x__x__x *

                screenRect._x___x_xx_x_xx____x__xx_);

        }
    }



    public struct _______x_xx_x_x__xxxx
    {

        /// <summary>
        /// Never assigned, so it holds the struct's default value for every property.
        /// </summary>
        public static readonly _______x_xx_x_x__xxxx ____x__xx_xxx__x_xx_____;

        /// <summary>
        /// Has no storage of its own; it forwards a flag read from the property below on each
        /// access.
        /// </summary>
        public bool __valleren__x_xx_x
        {
            get { return _xxxx__xxx_x_xxxx_x__xx_.__xx__x____x___x_x__x; }
        }


        public WelreLio._xx__xx__x_x_x___x__xxx_._xxx___________x_x_x__ _xxxx__xxx_x_xxxx_x__xx_
        { get; set; }


        public CoreFx.System.Drawing._xxx______xx__x_xxx__xx _____xx_xxx___x___xxxx__
        { get; set; }


        public System.Guid _x_x__x____xx_xxxxx__xx_ { get; set; }


        public _xx__x_xx__x_x__x_____x_ ____xxxxx___xxxx___xx_x { get; set; }

        static _______x_xx_x_x__xxxx()
        {
        }
    }


    public class __x___x___xx_xxx___xx_xx : EventArgs
    {
        public System.Guid __x_xx___x_x_______x_ { get; set; }
    }


    public class __xxxx_x_x_x_xx__<T>
    {


        public T _______xx__x______xxxxx_ { get; set; }

        public bool __xxx_xxxxx_xxx_xxx___xx { get; set; }

        public CoreFx.System.Drawing._xxx______xx__x_xxx__xx
            _x__x__x_x_x_xxxx_xx_xx_ { get; set; }

        public int _x_xxx_xxxxxxx__x_xx__ { get; set; }
    }
}
