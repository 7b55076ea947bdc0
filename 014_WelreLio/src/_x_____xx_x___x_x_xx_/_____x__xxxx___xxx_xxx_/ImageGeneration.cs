/*
 * Two drawable item types follow one pattern. A setup method records its arguments through
 * _x_x__x_x______x___, stores the geometry and sets _bounds. The bounds are rotated through
 * _x__x_xx_x___xxxx_xxxx_x only when the rotation is non-zero. Setup then copies three members of
 * the context. The render override later reads those fields and draws through the context's
 * ______xxx__xxx_xx___x_. The first type draws a rectangle with a radius, once or twice depending
 * on _xxx_x__x___xx__x_xx_; the second draws text whose bounds come from measuring it first. Setup
 * must run before render, because render reads only fields that setup assigns.
 */
using CoreFx.System.Drawing;

using System;

using WelreLio._x_____xx_x___x_x_xx_;
using WelreLio._x_____xx_x___x_x_xx_._____x__xxxx___xxx_xxx_;

namespace WelreLio._x_____xx_x___x_x_xx_._____x__xxxx___xxx_xxx_
{
    public sealed class ___x_xx___xxx_xxxxx__x : ___x__xxx__x_x_xxx___
    {
        /// <summary>
        /// Counts constructed instances: the constructor adds one and nothing shown ever subtracts.
        /// </summary>
        public static int _x__xx_x_xx_xx_x_____xx_;

        /// <summary>
        /// Passes this instance to _xxx__xxxxxx_x____x_x___ on
        /// ______xx__x____x_xxxx_x_._x__x___x____xxxxx_xxxxx; the text type passes itself to the
        /// same-named member of a different static object.
        /// </summary>
        public override void __x_x_xxxxxxx_xxx__xx_x_() => ______xx__x____x_xxxx_x_

            ._x__x___x____xxxxx_xxxxx._xxx__xxxxxx_x____x_x___(this);

        public ___x_xx___xxx_xxxxx__x() => _x__xx_x_xx_xx_x_____xx_++;

        private RectangleF _bounds;

        public override RectangleF _x__xx_xxx__x____xx__x => _bounds;

        private RectangleF _rect;

        private float _radius;

        public void __x_x_xxx_xxx_x__x___x(____xx__x___x___xxxxxxxx context,

            RectangleF rect, float radius, float rotation = 0f)
        {
            _x__x_xx___xxxxxxx___xx();
            _x_x__x_x______x___(Decode("f~A]QYY))}\u0002", "ìo¬\u000B\u0092X"), rect.X);
            _x_x__x_x______x___(Decode("\u0075\u0000\u0039\u004Bq", "u§WÜbó\u001F®¨\u0086\u0094¥\u00A0{7å"), rect.Y);
            _x_x__x_x______x___(Decode("õëöèÂÄÖÔÚè\u009A½¿\u0096\u0081", "\u0085o3_\u008B8s"), rect.Width);
            _x_x__x_x______x___(Decode("E[&824\u0006\u0004\nX5áâõñÔ", "Ó\u0092ùÖ"), rect.Height);
            _x_x__x_x______x___(Decode("\u0002\u0008\u0002\u000F\u000Bu", "\u0007t\u0090Ùc"), radius);
            _x_x__x_x______x___(Decode("Qh}~\\\u0005=%u", "¾ ¾M(Î°P\u0084"), rotation);

            _rect = rect;
            _radius = radius;
            _xx_xxxxx_xxxxxx_xx__xx = rotation;

            // Only an exact 0f rotation keeps _bounds equal to rect; any other value, however
            // small, takes the rotation helper's result for rect.
            if (_xx_xxxxx_xxxxxx_xx__xx == 0f)
            {
                _bounds = rect;
            }
            else
            {
                _bounds = _x__x_xx_x___xxxx_xxxx_x.__xx_____xx______x_xxx(rect, _xx_xxxxx_xxxxxx_xx__xx);
            }

            _xxxx_xxxx__x___x_____x_ = context;
            _x_____x_xxxxxxxx__x_x_x = context._xx____xx_xxxxx____x_x__;
            __xxx_x_x_x_x_____xx_x_x = context.___x___xxx__x_x__xx_xx_;
            _______xx_xx_x_x_xx_x = context._x___xx____xx_xx_x___xx;
        }

        public sealed override void _xx_xx__xxx_xx_xxxxxx__x()
        {
            // Nothing is drawn when both copied context objects report 0 for
            // __x___xx__xxxx______xx_x, or when the stored rectangle has zero or negative width or
            // height.
            if (__xxx_x_x_x_x_____xx_x_x.__x___xx__xxxx______xx_x == 0 &&
                _x_____x_xxxxxxxx__x_x_x.__x___xx__xxxx______xx_x == 0)
            {
                return;
            }

            if (_rect.Width <= 0 || _rect.Height <= 0)
            {
                return;
            }

            if (_xxx_x__x___xx__x_xx_)
            {
                _xxxx_xxxx__x___x_____x_.______xxx__xxx_xx___x_._x_x_xxxxx__x_xxx__xx___(

                    _x_____x_xxxxxxxx__x_x_x, __xxx_x_x_x_x_____xx_x_x, _______xx_xx_x_x_xx_x, _rect,
                    _xx_xxxxx_xxxxxx_xx__xx, _radius,
                    __x__x_xx_xxxxx_x__xxx_._xxxx__x_xxx_x_xxx_x____, 0f);

                // The second pass uses a fixed color member and __x__xx_xx_____xx___x_x in place
                // of the first two copied objects. Its mode is 2 when _xx_x__x___x___x_x_x_x__ is
                // 0 and 1 otherwise, and its last argument is that field's sign times the
                // context's value: a field of -3 gives -1 times the value, and a field of 0 gives
                // 0.
                _xxxx_xxxx__x___x_____x_.______xxx__xxx_xx___x_._x_x_xxxxx__x_xxx__xx___(
                    _____x____xx_xxxxxxxxx_._x_xxx_____xxxxx__xx, __x__xx_xx_____xx___x_x, _______xx_xx_x_x_xx_x,
                    _rect, _xx_xxxxx_xxxxxx_xx__xx, _radius,
                    (__x__x_xx_xxxxx_x__xxx_) (_xx_x__x___x___x_x_x_x__ == 0
                        ? 2
                        : 1), Math.Sign(_xx_x__x___x___x_x_x_x__) *
                                    _xxxx_xxxx__x___x_____x_._xxx__xx___x_x__x__xx___());
            }
            else
            {
                _xxxx_xxxx__x___x_____x_.______xxx__xxx_xx___x_._x_x_xxxxx__x_xxx__xx___(
                    _x_____x_xxxxxxxx__x_x_x, __xxx_x_x_x_x_____xx_x_x, _______xx_xx_x_x_xx_x,
                    _rect, _xx_xxxxx_xxxxxx_xx__xx, _radius,
                    __x__x_xx_xxxxx_x__xxx_._xxxx__x_xxx_x_xxx_x____, 0f);
            }
        }

        /// <summary>
        /// Sums the first four chars of key into seed, wrapping at 16 bits, then XORs char i with
        /// (seed + 7*i) % 255, a value from 0 to 254; for a seed of 300, char 2 is XORed with 314 %
        /// 255 = 59. The key needs at least four chars or indexing throws, and running it twice
        /// with the same key gives back the input.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }

    public sealed class ____x_____xx__x__xxxx_x_ : ___x__xxx__x_x_xxx___
    {
        public static int _x__x__x__xxxxxxx_x__;

        public override void __x_x_xxxxxxx_xxx__xx_x_() => ______xx__x____x_xxxx_x_

            ._x_x__x_xxx_x_xxx_x____._xxx__xxxxxx_x____x_x___(this);

        public ____x_____xx__x__xxxx_x_() => _x__x__x__xxxxxxx_x__++;

        private RectangleF _bounds;

        public override RectangleF _x__xx_xxx__x____xx__x => _bounds;

        private PointF _location;
        private string _fontName;
        private float _fontSize;
        private string _text;

        public void __xx____x___xx_xxxx____(____xx__x___x___xxxxxxxx context,
            PointF location, string fontName, float fontSize,
            string text, float rotation)
        {
            _x__x_xx___xxxxxxx___xx();
            // Records location X and Y, font size and rotation; the font name and text are stored
            // but not recorded.
            _x_x__x_x______x___(Decode("ÛÑ¦\u00AD§³\u008E\u0086Á®", "\u000FÔ¢1)ñ\u008C28"),
                location.X);
            _x_x__x_x______x___(Decode("\u0042\u0010", ""), location.Y);
            _x_x__x_x______x___(Decode("öøðÑÿÚÀ¤", ""), fontSize);
            _x_x__x_x______x___(Decode("TR$&4", "S\u0001M\u0093\"á{üºå"), rotation);

            _location = location;
            _fontName = fontName;
            _fontSize = fontSize;
            _text = text;

            // Bounds start at location with the measured size of the text in the given font, so
            // setup calls into the context before any drawing; a non-zero rotation replaces them
            // with the helper's rotated result.
            SizeF size = context.______xxx__xxx_xx___x_
                ._x_x__x_x_x_xxx_xxxxxx__(text, fontName, fontSize);
            _bounds = new RectangleF(location, size);
            if (rotation != 0.0f)
            {
                _bounds =
                    _x__x_xx_x___xxxx_xxxx_x.__xx_____xx______x_xxx(_bounds, rotation);
            }

            _xx_xxxxx_xxxxxx_xx__xx = rotation;
            _xxxx_xxxx__x___x_____x_ = context;
            _x_____x_xxxxxxxx__x_x_x = context._xx____xx_xxxxx____x_x__;
            __xxx_x_x_x_x_____xx_x_x = context.___x___xxx__x_x__xx_xx_;
            _______xx_xx_x_x_xx_x = context._x___xx____xx_xx_x___xx;
        }

        public override void _xx_xx__xxx_xx_xxxxxx__x()
        {
            // Null or empty text and a non-positive font size are not checked in setup, so they
            // are caught only here, where they draw nothing.
            if (_fontSize <= 0 || _text == null || _text == "")
            {
                return;
            }

            _xxxx_xxxx__x___x_____x_.______xxx__xxx_xx___x_._____x_xx_____xx_xxxxx__
                (_x_____x_xxxxxxxx__x_x_x, _text, _fontName, _fontSize,
                    _location, _xx_xxxxx_xxxxxx_xx__xx);
        }

        /// <summary>
        /// Same XOR transform as the first type's Decode, with the same four-char key requirement.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
