/*
 * Records a pair of points and a pair of times along with three arbitrary objects and two flags,
 * and derives figures from them. The difference property subtracts the first point from the
 * second, and the duration property gives the milliseconds between the two times. ToString joins
 * these values into one line and shows each object field only by its runtime type. Making a full
 * copy takes two steps: the copy constructor copies one subset of fields, and the static method
 * fills in the rest through an object initializer.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.__xxxxxx_x_xxxxx_x_xxx_x
{
    public class _____x__x_xxx_x___xxxxx_
    {

        public ___x_____xx___x_x__x__xx ___x___xxxx__xxxxxx_____;
        public ___x__x_xx_x_____x__x_x __xxxxxx_x_x____xxx_x;
        /// <summary>
        /// The first point is the base for the difference property, and the second point is the
        /// value the plain point property returns.
        /// </summary>
        public CoreFx.System.Drawing.___xxx____x____xxxxxxxx_ ___x____x__xx__x_x_x_x_, _xx_xxxxxx__xx__xxx_xx;
        /// <summary>
        /// The duration property subtracts the first time from the second.
        /// </summary>
        public DateTime ___x__x____xx_________x_, __x_______xx_xx__xx____x;
        public object ___xxxx_x_xxxxxxxxxxx, _xx_xx_x_x_xx_x_x_xxxx, _x_xx_xxxx__xxx_x__x_xxx;
        public bool _xx_xxxxx__x___x_____x__, ____x_xxx_x_x_x_x_x_x_xx;

        public _____x__x_xxx_x___xxxxx_()
        {
        }

        public override string ToString()
        {
            // Each separator comes from Decode. An object field that is null is replaced by a
            // decoded placeholder and is not dereferenced; otherwise only its runtime type is
            // printed, never its value.
            return
Decode("ùúùò\u0084å", "") + __xxxxxx_x_x____xxx_x + Decode("ò", "Ö\u000B³=ÌYìÍ\u0007g\u000E\u009FqÕ") + (___xxxx_x_xxxxxxxxxxx != null ? ___xxxx_x_xxxxxxxxxxx.GetType() + "" : Decode("acqH", "® /\u0011Ì:?S\u0083mP")) + Decode("Ý", "") + (_xx_xx_x_x_xx_x_x_xxxx != null ? _xx_xx_x_x_xx_x_x_xxxx.GetType() + "" : Decode("", "\u008FÐ\u0081~d")) + Decode("Ó×/)", "Ö\u000B²_;\u0090£/[") + _____x__x__x__xx_x__xx_x + Decode("\u0012\u000F", "¤pÑAº,h\"Aå") + _xx_xxxxx__x___x_____x__ + Decode("46\u000F\t", "ýüÞ:") + _xx_xxxxxx__xx__xxx_xx.__x__x__xx____xxx_x_xxxx + Decode("\u009A", "]Ô¯Ô9:5ÊÜíM\u0086\u0085$r") + _xx_xxxxxx__xx__xxx_xx._x_xx__x____xxx___ + Decode("", "üxÞK\u0013") + ___x____x__xx__x_x_x_x_.__x__x__xx____xxx_x_xxxx + Decode("\u000B", "9o+SÜ1M\u0099TÖ%¿\u0085j\u0004") + ___x____x__xx__x_x_x_x_._x_xx__x____xxx___ + Decode("õ", "");
        }
        public CoreFx.System.Drawing.___xxx____x____xxxxxxxx_ _x___x_x_xxx_____x_xx_x_
        {
            get { return _xx_xxxxxx__xx__xxx_xx; }
        }
        public CoreFx.System.Drawing.___xxx____x____xxxxxxxx_ __xxx__x____x_xxx__xx__x 
        {
            get 
            { 
                // The result is the second point minus the first, coordinate by coordinate: first
                // (3, 4) and second (10, 6) give (7, 2).
                return new CoreFx.System.Drawing.___xxx____x____xxxxxxxx_(_xx_xxxxxx__xx__xxx_xx.__x__x__xx____xxx_x_xxxx - ___x____x__xx__x_x_x_x_.__x__x__xx____xxx_x_xxxx, _xx_xxxxxx__xx__xxx_xx._x_xx__x____xxx___ - ___x____x__xx__x_x_x_x_._x_xx__x____xxx___);
            }
        }

        /// <summary>
        /// XORs each character of text with a mask built from key, so applying it twice with the
        /// same key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Only the first four characters of key count, and their sum wraps to 16 bits through
            // the char cast.
            char a = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c = text.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // The mask starts at a and rises by 7 for each index, taken modulo 255: with a =
                // 100, index 0 uses 100, index 1 uses 107, and index 30 uses (100 + 210) % 255 =
                // 55.
                c[i] = (char)(c[i] ^ ((a + i * 7) % 255));
            }
            return new String(c);
        }

        public double _____x__x__x__xx_x__xx_x
        {
            // The value is negative when the second time comes before the first, and two times
            // half a second apart give 500.
            get { return __x_______xx_xx__xx____x.Subtract(___x__x____xx_________x_).TotalMilliseconds; }
        }

        /// <summary>
        /// A null source leaves every field at its default. Otherwise this copies only the first
        /// point, the first object, the first time, the second flag and the two leading fields.
        /// </summary>
        public _____x__x_xxx_x___xxxxx_(_____x__x_xxx_x___xxxxx_ source)
        {
            if (source == null)
                return;

            ___x____x__xx__x_x_x_x_ = source.___x____x__xx__x_x_x_x_;
            ___xxxx_x_xxxxxxxxxxx = source.___xxxx_x_xxxxxxxxxxx;
            ___x__x____xx_________x_ = source.___x__x____xx_________x_;
            __xxxxxx_x_x____xxx_x = source.__xxxxxx_x_x____xxx_x;
            ____x_xxx_x_x_x_x_x_x_xx = source.____x_xxx_x_x_x_x_x_x_xx;
            ___x___xxxx__xxxxxx_____ = source.___x___xxxx__xxxxxx_____;
        }

        public static _____x__x_xxx_x___xxxxx_ ___x__xxxx__x___xx(_____x__x_xxx_x___xxxxx_ original)
        {
            // The initializer runs after the copy constructor and adds the second object, the
            // second time, the first flag, the second point and the third object. The two
            // auto-properties keep their defaults.
            return new _____x__x_xxx_x___xxxxx_(original)
            {
                _xx_xx_x_x_xx_x_x_xxxx = original._xx_xx_x_x_xx_x_x_xxxx,
                __x_______xx_xx__xx____x = original.__x_______xx_xx__xx____x,
                _xx_xxxxx__x___x_____x__ = original._xx_xxxxx__x___x_____x__,
                _xx_xxxxxx__xx__xxx_xx = original._xx_xxxxxx__xx__xxx_xx,
                _x_xx_xxxx__xxx_x__x_xxx = original._x_xx_xxxx__xxx_x__x_xxx,
            };
        }

        public bool _x_x____x_xx_____x___xx { get; set; }
        
        public Dictionary<string, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__x__x_x_x_x__x_xxx_> _____x_x__xx_____xx_x_x_ { get; set; }


    }



}
