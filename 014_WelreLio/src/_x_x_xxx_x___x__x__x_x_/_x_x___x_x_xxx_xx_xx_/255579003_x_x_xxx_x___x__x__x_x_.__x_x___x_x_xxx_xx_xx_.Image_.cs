/*
 * Draws a rectangular image with opacity and optional rotation. The setup call checks and stores
 * the placement, works out the bounds and captures two image handles and a third value from the
 * drawing context. The draw call then issues one draw call, or two when the flag is set, through
 * the context. Each constructed instance increments a shared static counter.
 */
using System;
using CoreFx.System.Drawing;

using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x_xx___x___xxx__xxx_;

namespace WelreLio._x_x_xxx_x___x__x__x_x_._x_x___x_x_xxx_xx_xx_
{
    public sealed class _x__x___x___x_x_x__x___ : __xxxx___x_x__x_x_x_xxx
    {
        public static int _xx_xxx_xxxx_x_x_x_xxx_;

        public _x__x___x___x_x_x__x___()
        {
            _xx_xxx_xxxx_x_x_x_xxx_++;
        }

        /// <summary>
        /// Passes this instance to a static member of another type.
        /// </summary>
        public override void __x_xxxxxxx____x_x___xxx()
        {
            _x__x_x_xx__x__x_x____x._xxx_xx__x_xxxxxx_x__x__.____xxxx_x_x_x_x_x_x_(this);
        }

        private RectangleF _bounds;
        private RectangleF _imageRect;
        private float _opacity;

        public override RectangleF ____x_xxxx___x___xx__xx_
        {
            get
            {
                return _bounds;
            }
        }

        /// <summary>
        /// Each numeric argument is passed to the inherited check, with a label, before any state
        /// changes. The rotation is stored in the inherited field that the draw call reads.
        /// </summary>
        public void _x______x___xxxx___xx_x(_x__xx__x__xx_x_x___xx_x context, RectangleF rect, float opacity, float rotation = 0)
        {
            ___xxxxx_xx_xx_xx___xx_x();

            __x______x_xx___x_xx_x_(Decode("", "m_\u000EïdG;Ôã27Ê%Ä´¦"), rect.X);
            __x______x_xx___x_xx_x_(Decode("ãýüÒÌÚÜ®¬þ\u008E", "\u0089×áNz/(V"), rect.Y);
            __x______x_xx___x_xx_x_(Decode("ìÀÏÇÛ¯¯£³ó³\u0082\u0096\u008Di", ""), rect.Width);
            __x______x_xx___x_xx_x_(Decode("ÜÐß·«¿¿³\u0083Ã¼\u009Ejmyl", "£sj-\u0088¦UcoD"), rect.Height);
            __x______x_xx___x_xx_x_(Decode("", ",\u0099\nÜoñ"), opacity);
            __x______x_xx___x_xx_x_(Decode("", "\u000B´ð:Ro \u0082À\u0089Ø"), rotation);

            _imageRect = rect;
            _opacity = opacity;
            _x_x_xxxx_xxx_xx____x = rotation;

            // With no rotation the bounds equal the image rectangle. Otherwise a helper derives
            // the bounds from the rectangle and the angle.
            if (_x_x_xxxx_xxx_xx____x == 0)
            {
                _bounds = rect;
            }
            else
            {
                _bounds = _xxx_x_x_x__x___x__xx__.__xxxx_x__xxxxxxxxx__(rect, _x_x_xxxx_xxx_xx____x);
            }

            ___xxxxx_xxx__x_x__xxxx = context;
            _____xx___xx_x_x__xx__ = context.___x_xxxx_xx_x_xxxx_xx_;
            __x___xxxx_xxxx_x___x_xx = context.___x_xx_xx___x_x_xx__xx_;
            _x_xxxx__x_xxxxxx_xx_x = context.______xx___x_x_x_____xx_;
        }

        public sealed override void __x_x_xxx___x___x____x_x()
        {
            // Nothing is drawn when the field checked here is zero on both captured handles, or
            // when the rectangle has no positive width and height.
            if (__x___xxxx_xxxx_x___x_xx._xx_xx_xx_xx_x_x_x_xx__ == 0 && _____xx___xx_x_x__xx__._xx_xx_xx_xx_x_x_x_xx__ == 0)
            {
                return;
            }

            if (_imageRect.Width <= 0f || _imageRect.Height <= 0f)
            {
                return;
            }

            // With the flag set, the image is drawn in two passes. The second pass uses mode 2
            // when the inherited value is zero and mode 1 otherwise, and its last argument is that
            // value's sign times a value from the context.
            if (_______xx___x__x____x__x)
            {
                ___xxxxx_xxx__x_x__xxxx.__xx_x____xx_x__x__xxxx.______xxxxx_xxxxxxxx_x_x(
                    _____xx___xx_x_x__xx__,
                    ___xx_x____x_x____xx___._xxx_x_xx_xx______xx_xxx,
                    _x_xxxx__x_xxxxxx_xx_x,
                    _imageRect,
                    _x_x_xxxx_xxx_xx____x,
                    _opacity,
                    ______x__xx____xx__x___.__x_xx_xx____x_xxx_xxx_x,
                    0f);

                ___xxxxx_xxx__x_x__xxxx.__xx_x____xx_x__x__xxxx.______xxxxx_xxxxxxxx_x_x(
                    ___xx_x____x_x____xx___._xxx___x__x_x____xxx__xx,
                    __x___xxxx_xxxx_x___x_xx,
                    _x_xxxx__x_xxxxxx_xx_x,
                    _imageRect,
                    _x_x_xxxx_xxx_xx____x,
                    _opacity,
                    (______x__xx____xx__x___)(____x_x_x__x___x_x___x == 0 ? 2 : 1),
                    Math.Sign(____x_x_x__x___x_x___x) * ___xxxxx_xxx__x_x__xxxx._x_x___x___xx____x___x_()
                );
            }
            else
            {
                ___xxxxx_xxx__x_x__xxxx.__xx_x____xx_x__x__xxxx.______xxxxx_xxxxxxxx_x_x(
                    _____xx___xx_x_x__xx__,
                    __x___xxxx_xxxx_x___x_xx,
                    _x_xxxx__x_xxxxxx_xx_x,
                    _imageRect,
                    _x_x_xxxx_xxx_xx____x,
                    _opacity,
                    ______x__xx____xx__x___.__x_xx_xx____x_xxx_xxx_x,
                    0f
                );
            }
        }

        /// <summary>
        /// The same XOR routine as in the image manager, which again needs a key of at least four
        /// characters.
        /// </summary>
        static string Decode(string encoded, string key)
        {
            char keySum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (keySum + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
