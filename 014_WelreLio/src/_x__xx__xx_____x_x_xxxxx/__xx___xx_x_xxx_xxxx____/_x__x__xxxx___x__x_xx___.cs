/*
 * Holds a four-point outline and its bounding rectangle, both filled by the setup method and drawn
 * through the owner's drawing member. Setup calls an inherited method, stores the points, requires
 * exactly four of them and passes each X and Y to an inherited method. It then derives the bounds
 * from the four coordinates and copies three values from the owner into inherited fields. Drawing
 * makes one pass over the corners and, when an inherited flag is set, a second pass with different
 * arguments. A static counter records how many instances have been constructed.
 */
using CoreFx.System.Drawing;
using System;

namespace WelreLio._x__xx__xx_____x_x_xxxxx.__xx___xx_x_xxx_xxxx____
{
    public sealed class _x__x__xxxx___x__x_xx___ : _x___x_xx_xxxxxx_xxxxxxx
    {
        public static int ___x_xx_x__x___xx___xxx_;
        private PointF[] corners;
        private RectangleF bounds;

        public override void _xx_x______xx__x___x_x__()
        {
            _xxx__xxx_xx_x_xxxx___x_._xxx____x___xx__x__xxxx.__x____x___x_____xxxx_xx(this);
        }

        public _x__x__xxxx___x__x_xx___() : base()
        {
            ___x_xx_x__x___xx___xxx_ += 1;
        }

        public sealed override RectangleF __x__x_________xxxxx_x_x
        {
            get
            {
                return bounds;
            }
        }

        public void _x_x_xxxx_____x____xxx_(____xx_x_xxxx____xxxxx_x owner, PointF[] points)
        {
            ____x__xxxxxx_____xx_();
            // Only the array reference is stored, so later changes to the caller's array reach
            // drawing, while the bounds are computed just once here.
            corners = points;
            // Exactly four points are required because the bounds code below indexes points 0
            // through 3 directly.
            if (points.Length != 4)
            {
                throw new ArgumentException(Decode("\u008A¥µ·\u0086¼\u0081\u0093o`d~h@\u000CVB1-,\".D\u000E\n\u0018ãóâì¼\u0097\u008AÁ×Ö¨¹§", "Û\u000C)¸IJ"));
            }

            float left;
            float top;
            float right;
            float bottom;
            for (int index = 0; index < points.Length; index++)
            {
                ____x_xxxxx_xxx_x_xxx__(Decode("", "\u0015ëîtRî"), points[index].X);
                ____x_xxxxx_xxx_x_xxx__(Decode("esJDE\u0016f", "É@¹QµkVZW\u0093\u0001"), points[index].Y);
            }

            left = WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_x____xxxxx_x_x_.___xx_x_x____xx__x_x_x_(points[0].X, points[1].X, points[2].X, points[3].X);
            top = WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_x____xxxxx_x_x_.___xx_x_x____xx__x_x_x_(points[0].Y, points[1].Y, points[2].Y, points[3].Y);
            right = WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_x____xxxxx_x_x_.___xx__xxx_xx_x__xxx_x_x(points[0].X, points[1].X, points[2].X, points[3].X);
            bottom = WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_x____xxxxx_x_x_.___xx__xxx_xx_x__xxx_x_x(points[0].Y, points[1].Y, points[2].Y, points[3].Y);
            // FromLTRB sets Width to right minus left and Height to bottom minus top, so a left of
            // 2 and a right of 10 give a width of 8.
            bounds = RectangleF.FromLTRB(left, top, right, bottom);
            _x_xxxxx__xx_x__xxx_x__ = owner;
            __x_xx__xxxx____xxxxx_xx = owner.___x__x_x____x_xx___x__;
            _x_xx_xx_x_xx___xx__x__x = owner._x_xx__xxxx_xx_xx_____;
            __xxxxxx_xxx______x_x_x_ = owner.__x_xxx_x_xxxxx_x____;
        }

        public override void __x_x__x_xxx_x___xxx__xx()
        {
            _x_xxxxx__xx_x__xxx_x__._xx____x_xxxx____x___.___xxx___x___xxxx_x__xx_(_x_xx_xx_x_xx___xx__x__x, __xxxxxx_xxx______x_x_x_, corners, false, default);
            if (_x__x_xx___x_____)
            {
                // The second argument is 1.3 times the stored value but never below 1.25, so 0.5
                // gives 1.25 and 2 gives 2.6.
                _x_xxxxx__xx_x__xxx_x__._xx____x_xxxx____x___.___xxx___x___xxxx_x__xx_(_x___x____x__xxxx_xxx_, Math.Max(__xxxxxx_xxx______x_x_x_ * 1.3f, 1.25f), corners, true, __x___xxx____xx__x_xxx());
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
