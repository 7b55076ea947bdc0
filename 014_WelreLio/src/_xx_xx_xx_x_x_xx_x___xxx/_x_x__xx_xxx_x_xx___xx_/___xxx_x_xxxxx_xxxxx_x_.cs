/*
 * Defines two drawable elements that share one base type, a circle given by centre and radius and
 * a four-point shape. Each setup method first calls the inherited _xxx_xx____x___xx__x. It then
 * passes every coordinate with a decoded label to _xxxx__x__xxx_xx_x__x, derives and stores the
 * bounds, and copies three style values into inherited fields. Each draw override reads only those
 * stored fields, so setup must precede drawing. The constructors count instances in per-class
 * static fields.
 */
using System;
using WelreLio._xx_xx_xx_x_x_xx_x___xxx._xxxxxxxxx_x_x_xx_x_xx;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;

namespace WelreLio._xx_xx_xx_x_x_xx_x___xxx._x_x__xx_xxx_x_xx___xx_
{
    /// <summary>
    /// Circle element whose reported bounds are the square enclosing the stored centre and radius.
    /// </summary>
    public sealed class ___xxx_x_xxxxx_xxxxx_x_ : __x___xx__xx___x__x__x_
    {
        public override void _x__xxx__x_x_xxx_xx_xxxx() => _xx____x_xxx_x_x___xx_xx._x_____xxxx_x__xxx_._xx__xx_x_xx___xx__x_x_x(this);

        /// <summary>
        /// Counts constructed instances; nothing here decrements it.
        /// </summary>
        public ___xxx_x_xxxxx_xxxxx_x_() => __xx_x_x_xx_x__xxxx_xxx++;

        public override CoreFx.System.Drawing.RectangleF __xx___x_x_____xx_ => _bounds;

        public void __xxxx___xxx_x__x____x__(__x_xx__x_x____x_x_xxx_ style, CoreFx.System.Drawing.PointF center, float radius)
        {
            // Runs before the new values are checked or stored.
            _xxx_xx____x___xx__x();
            _xxxx__x__xxx_xx_x__x(Decode("\u0016\u0019íþôê±þ", ""), center.X);
            _xxxx__x__xxx_xx_x__x(Decode("", "¬\u0013å¥äÙ6\u008FM0ô"), center.Y);
            _xxxx__x__xxx_xx_x__x(Decode("]WY->!", "F\u001F\n¿Ì\u000E÷uzN"), radius);
            _center = center;
            _radius = radius;
            // The square spans two radii each way. Centre (10, 20) with radius 5 gives X 5, Y 15,
            // width 10 and height 10.
            _bounds = new CoreFx.System.Drawing.RectangleF(center.X - radius, center.Y - radius, radius * 2f, radius * 2f);
            ___x___x___xx_x_xxx__xx_ = style;
            __xxxxx__x___x__x____ = style._x_x__x___xx____x__x__x;
            _x_xxx__x__xxx___xx____ = style._xx___x__xx_x_xxx__xx_;
            _xx__xx_xxx_x_xx_xxxx = style._xxx_x_x__xxxxx_x__xxx__;
        }

        private CoreFx.System.Drawing.PointF _center;
        private float _radius;
        private CoreFx.System.Drawing.RectangleF _bounds;

        /// <summary>
        /// Draws from the style-derived fields plus the raw centre and radius, not from _bounds.
        /// </summary>
        public sealed override void _xxxxx___xxx_xx_xx_____() => ___x___x___xx_x_xxx__xx_._x_xxxx_xxx_x_xxx__x__x.__xx_x___xx____xxx_x____(_xx__xx_xxx_x_xx_xxxx, _x_xxx__x__xxx___xx____, __xxxxx__x___x__x____, _center, _radius);

        /// <summary>
        /// Uses the same XOR scheme as the other classes: seed from the key's first four
        /// characters, mask (seed + i * 7) % 255.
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

        public static int __xx_x_x_xx_x__xxxx_xxx;
    }
    /// <summary>
    /// Four-point shape whose bounds come from the extremes computed over its points' coordinates.
    /// </summary>
    public sealed class ___x__xx__x_x_____x_x___ : __x___xx__xx___x__x__x_
    {
        public override void _x__xxx__x_x_xxx_xx_xxxx() => _xx____x_xxx_x_x___xx_xx.__xxxx_x_x__x______xxx_x._xx__xx_x_xx___xx__x_x_x(this);

        public ___x__xx__x_x_____x_x___() => ___x__x_x__xx_x_____x__++;

        public sealed override CoreFx.System.Drawing.RectangleF __xx___x_x_____xx_ => _bounds;

        /// <summary>
        /// The array reference is kept as given, not copied, and is drawn from later.
        /// </summary>
        public void _xxx_x___xxxxx__x__xxx(__x_xx__x_x____x_x_xxx_ style, CoreFx.System.Drawing.PointF[] points)
        {
            _xxx_xx____x___xx__x();
            _points = points;

            // Exactly four points are required, because the bounds step below reads indices 0 to 3
            // directly.
            if (points.Length != 4)
            {
                throw new ArgumentException(Decode("G~ppCw\\\\Q*>8.:F\u0008\u000C\u000Bçêää¾ÀÔÒÙµ¤¶öéÄ\u009B\u009D\u0090o||", ""));
            }

            for (int i = 0; i < points.Length; i++)
            {
                _xxxx__x__xxx_xx_x__x(Decode("", "ü\\¸T\u0010\u0019ï½XúEV\"ù3"), points[i].X);
                _xxxx__x__xxx_xx_x__x(Decode("´¤»·\u0094É·", "«$\u0019Ûo]Ç\u001B\u001C\u0086,æ\u0099NWÒ÷"), points[i].Y);
            }

            // Left and top come from _xxx_xx_x_x__xxxx__xx_xx, and right and bottom from
            // _x_xx_x__x___xx_____xx__, each applied to the four X or Y values. FromLTRB then sets
            // width to right minus left.
            float left = _xxxx_xx__x____xxx_x__._xxx_xx_x_x__xxxx__xx_xx(points[0].X, points[1].X, points[2].X, points[3].X), top = _xxxx_xx__x____xxx_x__._xxx_xx_x_x__xxxx__xx_xx(points[0].Y, points[1].Y, points[2].Y, points[3].Y), right = _xxxx_xx__x____xxx_x__._x_xx_x__x___xx_____xx__(points[0].X, points[1].X, points[2].X, points[3].X), bottom = _xxxx_xx__x____xxx_x__._x_xx_x__x___xx_____xx__(points[0].Y, points[1].Y, points[2].Y, points[3].Y);
            _bounds = CoreFx.System.Drawing.RectangleF.FromLTRB(left, top, right, bottom);

            ___x___x___xx_x_xxx__xx_ = style;
            _xx__xx_xxx_x_xx_xxxx = style._xxx_x_x__xxxxx_x__xxx__;
            _x_xxx__x__xxx___xx____ = style._xx___x__xx_x_xxx__xx_;
            __xxxxx__x___x__x____ = style._x_x__x___xx____x__x__x;
        }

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

        public override void _xxxxx___xxx_xx_xx_____()
        {
            // The first pass always draws with false and 0f, using the stored style values.
            ___x___x___xx_x_xxx__xx_._x_xxxx_xxx_x_xxx__x__x.__xx_xxxxxx_x_xxx__x__xx(_x_xxx__x__xxx___xx____, __xxxxx__x___x__x____, _points, false, 0f);
            if (___xx_xxx_xx__xx_x_x_)
            {
                // The second pass runs only when the inherited flag is set. Its width is 1.3 times
                // the stored value, but never below 1.25: 0.5 gives 0.65 and so 1.25, while 2
                // gives 2.6.
                ___x___x___xx_x_xxx__xx_._x_xxxx_xxx_x_xxx__x__x.__xx_xxxxxx_x_xxx__x__xx(_x_x_xxx__x_xx__xxxx_x__, Math.Max(__xxxxx__x___x__x____ * 1.3f, 1.25f), _points, true, __x____xxxxx_xxxxxxx_xx());
            }
        }

        private CoreFx.System.Drawing.PointF[] _points;
        private CoreFx.System.Drawing.RectangleF _bounds;
        /// <summary>
        /// Counts constructed instances of this class.
        /// </summary>
        public static int ___x__x_x__xx_x_____x__;
    }
}
