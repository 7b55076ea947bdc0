/*
 * Models a circle given by a center and a radius. It exposes the circle's bounding square as its
 * area and draws through the context stored at build time. The build method first calls a base
 * method, then reports the center coordinates and radius to another base method. It then stores
 * the geometry and three values from the context, which the draw override passes along with the
 * center and radius. A static counter counts constructed instances.
 */
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using System;
using WelreLio._x__x__xxx__xxxx_____xxx;

namespace WelreLio._x__x__xxx__xxxx_____xxx._xx_x_xx_xxxx___x__x____
{
    /// <summary>
    /// RepeatCircle
    /// </summary>
    public sealed class RepeatCircle : _x__xx_x__xx__xxxxxx__xx
    {
        #region Static Type
        /// <summary>
        /// Incremented once per construction and shared by all instances; nothing here resets it.
        /// </summary>
        public static int _xx_xxxx_x__xx_xxx__xxxx;
        #endregion
        #region Param
        /// <summary>
        /// Circle Center
        /// </summary>
        private CoreFx.System.Drawing.PointF circleCenter;
        /// <summary>
        /// Circle Radius
        /// </summary>
        private float circleRadius;
        /// <summary>
        /// Circle Rectangle
        /// </summary>
        private CoreFx.System.Drawing.RectangleF circleBounds;
        #endregion
        public override void _xxx__x_x__xx_x__xxx__()
        {
            __x_________xxxx_xx___x_._xx________x_xx_xx_____.___x__xx__xx_xxx_x___xx_(this);
        }

        #region Constructor
        public RepeatCircle()
        {
            _xx_xxxx_x__xx_xxx__xxxx++;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Get The Circle
        /// </summary>
        public override CoreFx.System.Drawing.RectangleF _x_x_x_x_x__xx__x___x_x => circleBounds;
        #endregion
        /// <summary>
        /// Build Circle
        /// </summary>
        /// <param name="context"></param>
        /// <param name="center"></param>
        /// <param name="radius"></param>
        public void _xx_x_x__x_x_x___x__xx_(___xx__x__xx___x__x___ context, CoreFx.System.Drawing.PointF center, float radius)
        {
            // Runs before any argument is reported or stored, so it runs even if a later step
            // throws.
            ____xxxx_xxx_xxx_x_x____();

            _xx_x____xx_x_x_x__x_xx(Unscramble("éôöëÃß\u009Aã", "\u007FëHÖã{Êyö"), center.X);

            _xx_x____xx_x_x_x__x_xx(Unscramble("", "Ó. ÌðvÕ\tfa"), center.Y);

            _xx_x____xx_x_x_x__x_xx(Unscramble("èÀÌÆÃÎ", ""), radius);

            circleCenter = center;

            circleRadius = radius;

            // The square enclosing the circle: its top-left corner is the center minus the radius
            // on both axes, and each side is twice the radius. Center (10, 20) with radius 5 gives
            // a rectangle at (5, 15) sized 10 by 10.
            circleBounds = new CoreFx.System.Drawing.RectangleF(center.X - radius,
                                                 center.Y - radius,
                                                 radius * 2f,
                                                 radius * 2f);

            #region Info
            // The draw override reads these cached values, so building must come before drawing.
            _xx_x___x_____x_x__xxx_ = context;
            _____x___x___xx_xxxx___x = context._xx____xxxxx_____xxxx_xx;
            _xx_x___xxxxx_xxx_____xx = context.___xxxxx_x__xxxx_x_____;
            __x___x__xx_____x_x____x = context.__x_x__xx_x_x___x___xxxx;
            #endregion
        }
        /// <summary>
        /// Draw Circle
        /// </summary>
        public sealed override void _x___xx___xxx_xx__x____x()
        {
            // Draws only from the stored center, radius and the three cached context values. The
            // bounds rectangle is not passed and serves only the area property.
            _xx_x___x_____x_x__xxx_.____x_x_x_xx_x___x_xx_xx.
                    ___x_xxx___x_x_______x__(__x___x__xx_____x_x____x,
                                 _xx_x___xxxxx_xxx_____xx,
                                 _____x___x___xx_xxxx___x,
                                 circleCenter,
                                 circleRadius);
        }
        /// <summary>
        /// Same XOR helper as the other classes: the mask is derived from the key, steps by seven
        /// per position and is taken modulo 255.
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
