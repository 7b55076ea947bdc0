/*
 * Sets up and draws an element whose bounds are a rectangle and whose content comes from a source
 * value. The setup method rejects one particular source value, then passes each bounds component
 * to _xxxx__x__xxx_xx_x__x. After that it copies the style, the bounds and three style-derived
 * values into inherited fields, and keeps the source and flag. The draw override later hands those
 * stored values to a member of the style, so setup must run before drawing.
 */
using System;
using WelreLio._xx_xx_xx_x_x_xx_x___xxx._xxxxxxxxx_x_x_xx_x_xx;

namespace WelreLio._xx_xx_xx_x_x_xx_x___xxx._x_x__xx_xxx_x_xx___xx_
{
    public class ___x______x_xx_xx_x__x_ : __x___xx__xx___x__x__x_
    {
        /// <summary>
        /// Set by the setup method and returned unchanged as the overridden __xx___x_x_____xx_, so
        /// both report the same rectangle.
        /// </summary>
        public CoreFx.System.Drawing.RectangleF _x___x_xx_x_xx__xx_x_xx { get; set; }

        public override CoreFx.System.Drawing.RectangleF __xx___x_x_____xx_ => _x___x_xx_x_xx__xx_x_xx;

        public override void _x__xxx__x_x_xxx_xx_xxxx() => _xx____x_xxx_x_x___xx_xx.___x_x______x_x__xxxxxx_._xx__xx_x_xx___xx__x_x_x(this);

        /// <summary>
        /// Each construction adds one to the shared static counter; nothing here decrements it.
        /// </summary>
        public ___x______x_xx_xx_x__x_() => ___x_xxxx________x__x_x++;

        private WelreLio._xx_xx_xx_x_x_xx_x___xxx._xxxxxxxxx_x_x_xx_x_xx._xx__x_x_xx__x_xx_x__xx _source;
        private bool _option;

        public void _xx__x__x_xxxxxxxx_x_x(__x_xx__x_x____x_x_xxx_ style, WelreLio._xx_xx_xx_x_x_xx_x___xxx._xxxxxxxxx_x_x_xx_x_xx._xx__x_x_xx__x_xx_x__xx source, CoreFx.System.Drawing.RectangleF bounds, bool option)
        {
            // The check happens before any field is assigned, so a rejected call leaves the
            // object's earlier state untouched.
            if (source.Equals(WelreLio._xx_xx_xx_x_x_xx_x___xxx._xxxxxxxxx_x_x_xx_x_xx._xx__x_x_xx__x_xx_x__xx.____x_x_xxx_xxx____xx_))
            {
                throw new ArgumentException(Decode("DyzEL{RGe/24\u000F\u0007\u001BV\u001Fá«÷ôÐÓ×\u009B", ""));
            }

            // Each of the four bounds components goes to _xxxx__x__xxx_xx_x__x with its own
            // decoded label before the bounds are stored.
            _xxxx__x__xxx_xx_x__x(Decode("ÓÍÌÂÜª¬¾¼Î¿", ""), bounds.X);
            _xxxx__x__xxx_xx_x__x(Decode("", "þ²)ßöX¥ÍöRW"), bounds.Y);
            _xxxx__x__xxx_xx_x__x(Decode("F^!=199\t\t]-èìûþ", "\u0089Å±3z"), bounds.Width);
            _xxxx__x__xxx_xx_x__x(Decode("N&)%91\u0001\u0001\u0011UÊìùðöÑ", "Ü]&Û¨\"U"), bounds.Height);

            ___x___x___xx_x_xxx__xx_ = style;
            _x___x_xx_x_xx__xx_x_xx = bounds;
            _x_xxx__x__xxx___xx____ = style._xx___x__xx_x_xxx__xx_;
            _xx__xx_xxx_x_xx_xxxx = style._xxx_x_x__xxxxx_x__xxx__;

            __xxxxx__x___x__x____ = style._x_x__x___xx____x__x__x;

            _source = source;
            _option = option;
        }

        /// <summary>
        /// Builds a seed from the sum of the key's first four characters and XORs each text
        /// character with (seed + index * 7) % 255. For example, a seed of 100 gives mask 114 at
        /// index 2.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The colour member of _xx__xx_xxx_x_xx_xxxx is divided by 255f, so 255 becomes 1.0 and 51
        /// becomes 0.2, before being passed with the stored source, bounds and flag.
        /// </summary>
        public override void _xxxxx___xxx_xx_xx_____() => ___x___x___xx_x_xxx__xx_._x_xxxx_xxx_x_xxx__x__x._x____xx_x____x_xxx_x(_source, _x___x_xx_x_xx__xx_x_xx, _xx__xx_xxx_x_xx_xxxx.__xxx___x_xx___xx__xx___ / 255f, _option);

        public static int ___x_xxxx________x__x_x;
    }
}
