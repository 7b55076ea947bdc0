/*
 * Holds exactly four points and the bounding rectangle worked out from them, and draws them
 * through an owner object in one pass or two. The setup method must run before the bounds property
 * or the drawing method give meaningful results, because it is where the points, the rectangle and
 * the owner-derived members are set. A static counter records how many instances have been
 * constructed.
 */
using CoreFx.System.Drawing;
using System;
using System.Linq;

namespace WelreLio._x__x_xxxxx__xxx_xx._xxx___xx_x_xx__x_xx__
{
    public sealed class _x_x_x__x___x_xx_____xx : _xxxxxxx_x___x_xxxx_x_
    {

        public static int ______x__x_xxx_x_x__;

        /// <summary>
        /// Holds the caller's array itself, not a copy, so later changes the caller makes to its
        /// elements show up in the next draw.
        /// </summary>
        private PointF[] ___x_x_x___x____xx__xx__;
        /// <summary>
        /// Stays at an empty RectangleF until the setup method computes it.
        /// </summary>
        private RectangleF _x_xx____xx_xx_xx_x_x___;

        public override void ____xxx_x__x_x__________()
        {
            _x____x__x_xxxx_x.____xxx_x_xx_____x____x_.__x_x__xxx___x___xxx__xx(this);
        }

        public _x_x_x__x___x_xx_____xx()
        {
            _x_x_x__x___x_xx_____xx.______x__x_xxx_x_x__++;
        }

        public sealed override RectangleF ____x_x_xxx___x_xxx_x__x
        {
            get
            {
                return this._x_xx____xx_xx_xx_x_x___;
            }
        }

        /// <summary>
        /// Calls an inherited method first, then stores the point array, then checks that it has
        /// exactly four entries.
        /// </summary>
        public void __x_x_xx_x_x__x_x_x_xx_x(_xxxx__xxx_x____x__x__x        __x___x__xx_x_x_x_xxx_x,
                                    PointF[]      _xxxx__xxx_x_____xxx___x)
        {
            this.__x_xx______xxx_x_xxx_x_();
            this.___x_x_x___x____xx__xx__ = _xxxx__xxx_x_____xxx___x;
            if (_xxxx__xxx_x_____xxx___x.Length != 4)
            {
                // Any array length other than four throws, whether it is empty or longer.
                throw new System.ArgumentException(_xxx_x_xx_x__x__x_x___(nameof(_xxxx__xxx_x_____xxx___x), nameof(_xxxx__xxx_x_____xxx___x)));
            }
            for (int i = 0; i < _xxxx__xxx_x_____xxx___x.Length; i++)
            {

                // Each point's X and Y go through the inherited check method, one after the other.
                this.__x__xxx_x___xxx_xxx__x(nameof(_xxxx__xxx_x_____xxx___x), _xxxx__xxx_x_____xxx___x[i].X);
                this.__x__xxx_x___xxx_xxx__x(_xxx_x_xx_x__x__x_x___("µ£º´\u0095Æ¶", nameof(_xxxx__xxx_x_____xxx___x)), _xxxx__xxx_x_____xxx___x[i].Y);

            }
            // Feeds the four X values and the four Y values to the two static helpers. The first
            // helper's results become left and top, and the second helper's results become right
            // and bottom.
            var _x_xx__xxxx_____xxx_x = WelreLio._x_x_xxx__xx__x_xxx_x___._xxx__x____x_____xx_xxx_._xx_x_x__x_x_x___x__xx_x(_xxxx__xxx_x_____xxx___x[0].X, _xxxx__xxx_x_____xxx___x[1].X, _xxxx__xxx_x_____xxx___x[2].X, _xxxx__xxx_x_____xxx___x[3].X);
            var _____x__x___xx_x___xx = WelreLio._x_x_xxx__xx__x_xxx_x___._xxx__x____x_____xx_xxx_._xx_x_x__x_x_x___x__xx_x(_xxxx__xxx_x_____xxx___x[0].Y, _xxxx__xxx_x_____xxx___x[1].Y, _xxxx__xxx_x_____xxx___x[2].Y, _xxxx__xxx_x_____xxx___x[3].Y);
            var _x__xxx__x____xxxxxx_ = WelreLio._x_x_xxx__xx__x_xxx_x___._xxx__x____x_____xx_xxx_.__x_x___x__xxx____x_xxx_(_xxxx__xxx_x_____xxx___x[0].X, _xxxx__xxx_x_____xxx___x[1].X, _xxxx__xxx_x_____xxx___x[2].X, _xxxx__xxx_x_____xxx___x[3].X);
            var _x___x____xxx_xxx_xxx = WelreLio._x_x_xxx__xx__x_xxx_x___._xxx__x____x_____xx_xxx_.__x_x___x__xxx____x_xxx_(_xxxx__xxx_x_____xxx___x[0].Y, _xxxx__xxx_x_____xxx___x[1].Y, _xxxx__xxx_x_____xxx___x[2].Y, _xxxx__xxx_x_____xxx___x[3].Y);
            // For example, left 1, top 2, right 5 and bottom 7 give a rectangle with a width of 4
            // and a height of 5.
            this._x_xx____xx_xx_xx_x_x___ = RectangleF.FromLTRB(_x_xx__xxxx_____xxx_x, _____x__x___xx_x___xx, _x__xxx__x____xxxxxx_, _x___x____xxx_xxx_xxx);
            this._x_xxx_xx_____xxxx__xx_x = __x___x__xx_x_x_x_xxx_x;
            this._x___xxxx__xxx___x_x_xxx = __x___x__xx_x_x_x_xxx_x._xx_x___xx__xx_xxx__x_x;
            this._x_x_x__xxxx_x__x____x_x = __x___x__xx_x_x_x_xxx_x._x___x_x_x______x_______;
            this._x__xx_xxx_xx_x_____xx_ = __x___x__xx_x_x_x_xxx_x.__x__x_xx_x_xxxx___xx_xx;
        }
        /// <summary>
        /// Same key scheme as the other string helpers: the sum of the first four characters of the
        /// second argument, plus 7 per index, modulo 255, XORed into each character.
        /// </summary>
        private static string _xxx_x_xx_x__x__x_x___(string __x___x___xxx_x___x, string ____x_x_____xxxxx___xx)
        {
            var _x_x_xx_x__xx_x__x = (char)(____x_x_____xxxxx___xx[0] + ____x_x_____xxxxx___xx[1] + ____x_x_____xxxxx___xx[2] + ____x_x_____xxxxx___xx[3]);
            var _xx__x_xx_x___x = __x___x___xxx_x___x.ToCharArray();
            for (int i = 0; i < _xx__x_xx_x___x.Length; i++)
            {
                _xx__x_xx_x___x[i] = (char)(_xx__x_xx_x___x[i] ^ (_x_x_xx_x__xx_x__x + (i * 7)) % 255);
            }
            return new string(_xx__x_xx_x___x);
        }
        public override void _xxx____xx__xx_xxx__x__x()
        {
            // The first pass always draws the stored points with the stored members, passing false
            // and 0f as the last two arguments.
            this._x_xxx_xx_____xxxx__xx_x._xxxx_xx__x__xx___x__x_._xxxxx_x_x_xx__x________(this._x_x_x__xxxx_x__x____x_x, this._x__xx_xxx_xx_x_____xx_, this.___x_x_x___x____xx__xx__, false, 0f);
            // A second pass runs only when this inherited flag is set. It draws the same points
            // with a different member and passes true.
            if (this._x_x_x_x_xx___x__xxx_x_x)
            {
                // The second argument is the stored value scaled by 1.3, but never less than 1.25.
                // For example, 2 gives 2.6, while 0.5 gives 0.65 and is raised to 1.25.
                this._x_xxx_xx_____xxxx__xx_x._xxxx_xx__x__xx___x__x_._xxxxx_x_x_xx__x________(this._x_x_x_x__xx_xxx__xx____, System.Math.Max(this._x__xx_xxx_xx_x_____xx_ * 1.3f, 1.25f), this.___x_x_x___x____xx__xx__, true, this.___x____xxxxx_x__xxxxxx_());
            }
        }
    }
}
