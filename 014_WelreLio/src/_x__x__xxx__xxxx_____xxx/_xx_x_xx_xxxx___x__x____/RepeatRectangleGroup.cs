/*
 * Models a four-point shape whose area is the axis-aligned rectangle derived from the points. The
 * build method calls a base method, stores and checks the points, and reports every coordinate to
 * another base method. It then computes the bounds with two four-value helpers and caches the
 * context and three values from it. The draw override uses that cache, so build must come first.
 * It always makes one drawing call and makes a second when a base flag is set.
 */
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using System;
using System.Linq;
using WelreLio._x__x__xxx__xxxx_____xxx;


namespace WelreLio._x__x__xxx__xxxx_____xxx._xx_x_xx_xxxx___x__x____
{
    /// <summary>
    /// RepeatRectangleGroup
    /// </summary>
    public sealed class RepeatRectangleGroup : _x__xx_x__xx__xxxxxx__xx
    {
        #region Static Type
        /// <summary>
        /// Incremented in each constructor call and shared across all instances.
        /// </summary>
        public static int ____x_x___xxx___xxx___;
        #endregion
        #region Param
        /// <summary>
        /// Holds the caller's array reference, so later writes to that same array are seen by the
        /// draw override.
        /// </summary>
        private CoreFx.System.Drawing.PointF[] rectanglePoints;
        private CoreFx.System.Drawing.RectangleF rectangleBounds;
        #endregion
        public override void _xxx__x_x__xx_x__xxx__()
        {
            __x_________xxxx_xx___x_._xxx____x_xxxxx__xx_____.___x__xx__xx_xxx_x___xx_(this);
        }

        #region Constructor
        public RepeatRectangleGroup()
        {
            ____x_x___xxx___xxx___++;
        }
        #endregion
        /// <summary>
        /// Get The Rectangle
        /// </summary>
        public sealed override CoreFx.System.Drawing.RectangleF _x_x_x_x_x__xx__x___x_x => rectangleBounds;


        #region Methods
        /// <summary>
        /// Build Rectangle
        /// </summary>
        /// <param name="context"></param>
        /// <param name="points"></param>
        public void _x_x___xxx__x_x_xxx__xx(___xx__x__xx___x__x___ context, CoreFx.System.Drawing.PointF[] points)
        {
            ____xxxx_xxx_xxx_x_x____();
            // The points are stored before the length check, so an array without exactly four
            // points still replaces them while the bounds keep their old value. A null array
            // throws NullReferenceException when Length is read.
            rectanglePoints = points;
            if (points.Length != 4) {
                throw new System.ArgumentException(Unscramble("WA\\R7d\t", "Ä²á\u0081®ë¿l"));
            }
            float left, top, right, bottom;

            // Reports each point's X and then Y to the base method, in array order.
            for (int i = 0; i < points.Length; i++) {
                _xx_x____xx_x_x_x__x_xx(Unscramble("WA\\R7d\t", "èÀÌÆÃÎ"), points[i].X);
                _xx_x____xx_x_x_x__x_xx(Unscramble("äôËÇÄ\u0099ç", "äôËÇÄ\u0099ç"), points[i].Y);
            }
            #region Min and Max
            // Each helper takes all four X or all four Y values. The first helper gives the left
            // and top edges, and the second gives the right and bottom edges.
            left = WelreLio._x__x____xx___x__x_xx_x_._____xx_x____x_x___x_xx_.____xx_x__xx___x_xx_xx__(points[0].X,
                                            points[1].X,
                                            points[2].X,
                                            points[3].X);
            top = WelreLio._x__x____xx___x__x_xx_x_._____xx_x____x_x___x_xx_.____xx_x__xx___x_xx_xx__(points[0].Y,
                                            points[1].Y,
                                            points[2].Y,
                                            points[3].Y);

            right = WelreLio._x__x____xx___x__x_xx_x_._____xx_x____x_x___x_xx_.__x_____x_x__xxxxx_x__xx(points[0].X,
                                            points[1].X,
                                            points[2].X,
                                            points[3].X);
            bottom = WelreLio._x__x____xx___x__x_xx_x_._____xx_x____x_x___x_xx_.__x_____x_x__xxxxx_x__xx(points[0].Y,
                                            points[1].Y,
                                            points[2].Y,
                                            points[3].Y);
            #endregion
            // FromLTRB sets the width to right minus left and the height to bottom minus top. Left
            // 0, top 0, right 5, bottom 6 gives a rectangle at (0, 0) sized 5 by 6.
            rectangleBounds = CoreFx.System.Drawing.RectangleF.FromLTRB(left, top, right, bottom);

            #region Info
            _xx_x___x_____x_x__xxx_ = context;
            __x___x__xx_____x_x____x = context.__x_x__xx_x_x___x___xxxx;
            _xx_x___xxxxx_xxx_____xx = context.___xxxxx_x__xxxx_x_____;
            _____x___x___xx_xxxx___x = context._xx____xxxxx_____xxxx_xx;
            #endregion
        }
        /// <summary>
        /// Draw Rectangle
        /// </summary>
        public override void _x___xx___xxx_xx__x____x()
        {
            // The first call always runs, with two cached context values, the stored points, false
            // and 0f.
            _xx_x___x_____x_x__xxx_.____x_x_x_xx_x___x_xx_xx.
                    ___x_x__xxxx_xxxx_x__x_x(_xx_x___xxxxx_xxx_____xx,
                                 _____x___x___xx_xxxx___x,
                                 rectanglePoints,
                                 false,
                                 0f);
            // When the base flag is set, a second call follows with another base field, the cached
            // value scaled by 1.3 but never below 1.25, true, and a base method's result. A cached
            // 0.5 gives 1.25; a cached 2 gives 2.6.
            if (_x_xx__x__x_x_xx_xxx_xx_)
            {
                _xx_x___x_____x_x__xxx_.____x_x_x_xx_x___x_xx_xx.
                    ___x_x__xxxx_xxxx_x__x_x(_________x_x___x___x,
                                 System.Math.Max(_____x___x___xx_xxxx___x * 1.3f,1.25f),
                                 rectanglePoints,
                                 true,
                                 __xxx__xxx__x_xx_xxx___());
            }
        }
        #endregion

        /// <summary>
        /// Same XOR helper as the other classes, with a mask derived from the key that steps by
        /// seven per position, modulo 255.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            var s = text.ToCharArray();
            for (int t = 0; t < s.Length; t++)
            {
                s[t] = (char)(s[t] ^ (e + t * 7) % 255);
            }
            return new string(s);
        }
    }
}
