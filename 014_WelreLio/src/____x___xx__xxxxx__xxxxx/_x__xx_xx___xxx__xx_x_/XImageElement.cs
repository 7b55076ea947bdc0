/*
 * A sealed image element that stores an image rectangle, a scale factor and a rotation, takes its
 * bounds from them, and draws through the owner. Initialize must run first, because it sets the
 * owner and the three base members that the draw method reads. Drawing is skipped when two of
 * those members both report zero, or when either checked rectangle component is not positive. When
 * a base flag is set, the image is drawn twice: once with the base members, a fixed mode and a
 * zero offset, then with other members, a mode and an offset derived from a signed value.
 */
using System;
using CoreFx.System.Drawing;

namespace WelreLio.____x___xx__xxxxx__xxxxx._x__xx_xx___xxx__xx_x_
{
    public sealed class XImageElement : __xxxxxx___x__xxxx_x___
    {
        /// <summary>
        /// Static and shared by every instance; it is only incremented here and never decremented.
        /// </summary>
        public static int InstanceCount;

        private _xx___xxxxx__x________x_ _bounds;
        private _xx___xxxxx__x________x_ _imageRect;
        private float _imageFactor;

        public override void _xx_____x_x__xx__x_x__()
        {
            _x__x__x_x_x__x_xxx__._x_xxx___x_x__xxxxxx____.__x_xx__xx__xxxxx_xxx__(this);
        }

        public XImageElement()
        {
            InstanceCount++;
        }

        public override _xx___xxxxx__x________x_ _xx_xx__xx__xx___xx___x_
        {
            get { return _bounds; }
        }

        public void Initialize(____xxxx_x_x_______xxx owner, _xx___xxxxx__x________x_ imageRect, float imageFactor, float rotation = 0f)
        {
            _x__xx___xx__x____xx__x();

            // Passes the four rectangle components, the factor and the rotation to a base method,
            // each with a name from DecodeName, before anything is stored.
            __x_x__xx____x_xx___xxx(DecodeName("àüÃÓÏÛÛ¯¯ÿ\u0080", "Càõx\u009E\u0086'ýA"), imageRect.__x_____xx_xx______xxx_x);
            __x_x__xx____x_xx___xxx(DecodeName("ÝÓÞ°ª¼¾\u008C\u0082À¬", "³$æð´\u0081Í«\u009D{kÙ"), imageRect.___xx_x___x_____x____x_);
            __x_x__xx____x_xx___xxx(DecodeName("", "È\u0084\u0085»X0)"), imageRect.__x__xxx_____x_x_x);
            __x_x__xx____x_xx___xxx(DecodeName("\u0004\u0018çÿó÷ÇËË\u009Bô¦£¶°«", ""), imageRect.__xx___x__xxxxx_xx__x);
            __x_x__xx____x_xx___xxx(DecodeName("", ""), imageFactor);
            __x_x__xx____x_xx___xxx(DecodeName("çãó÷Ç", "sËQõ¬ö3(\u0095"), rotation);

            this._imageRect = imageRect;
            this._imageFactor = imageFactor;
            ___x_x_____xx__x_x__x_x_ = rotation;

            // With zero rotation the bounds are the image rectangle itself; otherwise the rotation
            // helper computes them from the rectangle and the angle.
            if (___x_x_____xx__x_x__x_x_ == 0f)
            {
                this._bounds = imageRect;
            }
            else
            {
                this._bounds = _x_x_xxx___x_____xx._xx______xxxx_x_x_x_xx__(imageRect, ___x_x_____xx__x_x__x_x_);
            }

            // Same owner wiring as the text element: the owner and three of its members become
            // base members used when drawing.
            __xxxxxxx_x_xxx______x = owner;
            _xx__xxx__x__x_xxx__x_x_ = owner._xxxxx_x___x__xxxxx____;
            __xxxx__x_xxxx___x___x = owner.___x_x_xxxxx_x___xxx__x;
            __xx__xx_x_xxxxx______x_ = owner._xxxx__x___xx_xxxx_xx_x;
        }

        public sealed override void _xxx_xx_x_xx__x___x_x___()
        {
            // Returns without drawing only when both base members report zero on this property.
            if (__xxxx__x_xxxx___x___x.__xx____x____x_x__x == 0
                && _xx__xxx__x__x_xxx__x_x_.__xx____x____x_x__x == 0)
            {
                return;
            }

            // Nothing is drawn if either of these rectangle components is zero or negative.
            if (this._imageRect.__x__xxx_____x_x_x <= 0f || this._imageRect.__xx___x__xxxxx_xx__x <= 0f)
            {
                return;
            }

            // With the flag set, the image is drawn twice and the method returns, so the single
            // draw at the end does not also run.
            if (_x_x__xx__xxx_xx_x___xx)
            {
                __xxxxxxx_x_xxx______x._x____xxxx__x__xxxx___xx._xx__xx_x___xx__xxx_xx(_xx__xxx__x__x_xxx__x_x_, __xxxx__x_xxxx___x___x, __xx__xx_x_xxxxx______x_, this._imageRect, ___x_x_____xx__x_x__x_x_, this._imageFactor, __x__xxx__xx_xx___xxx_xx.__x___x__x____xxx__x_x_, 0f);

                // The mode is 2 when __x__xx__xx__x_xxxx__x_x is zero and 1 otherwise. The offset
                // is that value's sign times the owner's result: -3 gives the negated result, and
                // 0 gives 0.
                __xxxxxxx_x_xxx______x._x____xxxx__x__xxxx___xx._xx__xx_x___xx__xxx_xx(___x_x__xx___x_xxxx_xx__._xxx___x__x_x_xxx__xxx__, _xxxx_x___xxx__x__xx____, __xx__xx_x_xxxxx______x_, this._imageRect, ___x_x_____xx__x_x__x_x_, this._imageFactor, (__x__xxx__xx_xx___xxx_xx)(__x__xx__xx__x_xxxx__x_x == 0 ? 2 : 1), Math.Sign(__x__xx__xx__x_xxxx__x_x) * __xxxxxxx_x_xxx______x._x__x_xx_x__xxxxxxxx_x__());

                return;
            }

            // Without the flag, the image is drawn once with the same arguments as the first of
            // the paired draws above.
            __xxxxxxx_x_xxx______x._x____xxxx__x__xxxx___xx._xx__xx_x___xx__xxx_xx(_xx__xxx__x__x_xxx__x_x_, __xxxx__x_xxxx___x___x, __xx__xx_x_xxxxx______x_, this._imageRect, ___x_x_____xx__x_x__x_x_, this._imageFactor, __x__xxx__xx_xx___xxx_xx.__x___x__x____xxx__x_x_, 0f);
        }

        private static string DecodeName(string value, string key)
        {
            // Builds the seed from the sum of the first four key characters, then XORs each
            // character with (seed + 7 × index) mod 255; for example, seed 100 at index 3 gives
            // mask 121.
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = value.ToCharArray();
            for (int t = 0; t < s.Length; t++)
                s[t] = (char)(s[t] ^ (e + t * 7) % 255);
            return new string(s);
        }
    }
}
