/*
 * Defines three drawable shapes on a shared base: one from a center and radius, one from exactly
 * four control points, and one from a rectangle and a kind value. Each constructor bumps a public
 * static counter for its type. Each shape has a hand-off override that passes the instance to a
 * member of a static type. The setup method records its inputs, stores geometry and bounds, and
 * copies three values from the context into base fields. The render override reads those fields,
 * so setup must run before render or before the bounds are read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using WelreLio._xxxx_x___x____x_x___xxxx_;
using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x.__x__x__xx_____x_;
using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x.__x___x_xxx_____;
using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x.__xx___x_x___x__xx;
using WelreLio.___x__xxxxxx____________.___x_____x__x___xx;
using WelreLio.___x__xxxxxx____________.___xx___xx_________x;
using WelreLio.___x__xxxxxx____________.___xxxxx_x_________;
using WelreLio.___x__xxxxxx____________.___x_xxxx_xxx___x__;
using WelreLio.___x__xxxxxx____________.___xx___x_x_x_____x;
using WelreLio.___xx_xxx_________xx_x__._______x_x_xx____x_;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._xxxx___xxx___xx__xxx_;
using WelreLio.___xx_xxx_________xx_x__._x__x__x__x___xxxx__x_;
using WelreLio.___xxx__xxxx__x___xxx_xx.__x____x_xxx___xxxx_x;
using WelreLio.___xxx__xxxx__x___xxx_xx._xx__x____x____xxxxx_xx;
using WelreLio.___xxx__xxxx__x___xxx_xx.________x__x_xxxx_x__x;
using WelreLio._xxx_xxx_xxx_xx_xxxxxx_x_x;
using WelreLio._xxx_xxx_xxx_xx_xxxxxx_x_x.___x____xx_x_xxx_______;
using WelreLio.___x___xxx___x_________xx;
using WelreLio.___x___xxx___x_________xx.__x__x_xxxxxx__xx_x____;
using WelreLio.___x___xxx___x_________xx._x_xx_xxx___xxxx_x_xxx_;
using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x;
using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x.______x__xx_x___x____;
using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._x_x__xxxx_xxxx__;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xx_x_____xxxx_x;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__x____xxx__x__xx__x_xxx;

namespace WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._x_x__xxxx_xxxx__
{
    public sealed class _x__x_x_xx_____x__x_xx_ : ___xx__xxx__x_x_________
    {
        #region Static

        /// <summary>
        /// Incremented once per construction of this shape.
        /// </summary>
        public static int __xxx___xxx___xx__xxxx_;

        #endregion

        #region Members

        private CoreFx.System.Drawing.___xxx____x____xxxxxxxx_ center; private float radius; private CoreFx.System.Drawing.__xxxx__xxx____x_xx_xx__ bounds;

        #endregion

        /// <summary>
        /// Passes this instance to a method on a member of a static type; the other shapes use
        /// different members of that type.
        /// </summary>
        public override void ______xxxx__x____xx_x_x()
        {
            _xxxxxx__xx___x_x_x___.___x_xx_xx_____xx__xxxx_.__x_x_x__xxxxx__x__xxxxx(this);
        }

        public _x__x_x_xx_____x__x_xx_()
        {
            __xxx___xxx___xx__xxxx_++;
        }

        public override CoreFx.System.Drawing.__xxxx__xxx____x_xx_xx__ ____x__xxxxxxx__xxx__x_x
        {
            get
            {
                return bounds;
            }
        }

        /// <summary>
        /// The base method runs first, and the center coordinates and radius are recorded next.
        /// Only then are the geometry, the bounds and the three values from the context stored.
        /// </summary>
        public void __x_x__x__x__xx_xxxxx__x(_x_x_x___x_x_x_x_xx_x__x context, CoreFx.System.Drawing.___xxx____x____xxxxxxxx_ centerPoint,  float radiusValue)
        {

            _x_xx_xxx___xx__xx___x();
            _x_x_x_xx_xxx_xx_____xx(Decode("_xxx___xxx___xx__xxxx_", ""), centerPoint.__x__x__xx____xxx_x_xxxx);
            _x_x_x_xx_xxx_xx_____xx(Decode("__x_____x__x_x___x____x", ""), centerPoint._x_xx__x____xxx___);
            _x_x_x_xx_xxx_xx_____xx(Decode("\u000Báãçàï", ""), radiusValue);
            center = centerPoint;
            radius = radiusValue;
            
            // The first two arguments are the center minus the radius, and the last two are twice
            // the radius: center (10, 20) with radius 5 gives (5, 15, 10, 10).
            bounds = new CoreFx.System.Drawing.__xxxx__xxx____x_xx_xx__(centerPoint.__x__x__xx____xxx_x_xxxx - radiusValue, centerPoint._x_xx__x____xxx___ - radiusValue, radiusValue * 2, radiusValue * 2);
            _x____xxxxx_x__x_x__xx = context;
            _x__xxxxxxx_____x_xxxx = context._xx__x____x____xxxxx_xx;
            _x_x_x___xx_x_________xx = context._xx___xx_xx_____xxx__x_;
            ______x_x__x_xx__xx_ = context.__x__x__x__x___xxxx__x_;
            
        }

        public override sealed void ___xxxx_xxxxxxxxx__x_()
        {
            // Draws through a member of the stored context, using the center and radius saved by
            // setup.
            _x____xxxxx_x__x_x__xx._x_xx_x_xx__x__x_x_xx_x_._xx_xxxx_xxxxxxxx_x___x_(______x_x__x_xx__xx_, _x_x_x___xx_x_________xx, _x__xxxxxxx_____x_xxxx, center, radius);
        }

        private static string Decode(string text, string key)
        {
            // XORs each character with (sum of key's first four characters + 7 × index) % 255, so
            // the same key reverses it.
            char a = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c = text.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = (char)(c[i] ^ ((a + i * 7) % 255));
            }
            return new String(c);
        }
    }

    public sealed class __x__x_______x___xx___ : ___xx__xxx__x_x_________
    {
        #region Static

        /// <summary>
        /// Incremented once per construction of this shape.
        /// </summary>
        public static int ___xxx____xxxx_____x__xx;

        #endregion

        #region Members

        private CoreFx.System.Drawing.___xxx____x____xxxxxxxx_[] points; private CoreFx.System.Drawing.__xxxx__xxx____x_xx_xx__ bounds;

        #endregion

        public override void ______xxxx__x____xx_x_x()
        {
            _xxxxxx__xx___x_x_x___._x___x_xx_x__xx_xxx__x.__x_x_x__xxxxx__x__xxxxx(this);
        }

        public __x__x_______x___xx___()
        {
            ___xxx____xxxx_____x__xx++;
        }

        public sealed override CoreFx.System.Drawing.__xxxx__xxx____x_xx_xx__ ____x__xxxxxxx__xxx__x_x
        {
            get
            {
                return bounds;
            }
        }

        /// <summary>
        /// Besides storing the shape's data, this computes the bounds from all four points and
        /// takes the same three values from the context as the other shapes.
        /// </summary>
        public void _xxx_xx_x__x_x_xxx___x(_x_x_x___x_x_x_x_xx_x__x context, CoreFx.System.Drawing.___xxx____x____xxxxxxxx_[] controlPoints)
        {
            _x_xx_xxx___xx__xx___x();
            points = controlPoints;
            // Any count other than four throws ArgumentException, so three or five points are both
            // rejected.
            if(controlPoints.Length != 4)
            {
                throw new ArgumentException(Decode("_____xxxx_x_x_x__x__xxxx_x___x__x", "Arc must contain 4 points."));
            }

            float x1, y1, x2, y2;
            // Both coordinates of each control point are recorded, eight values in all.
            for (int x = 0; x < controlPoints.Length; x++)
            {
                _x_x_x_xx_xxx_xx_____xx(Decode("_xx_x_____xx_x_____xx.X", "«\u001Bç$í\u0080\u008Da"), controlPoints[x].__x__x__xx____xxx_x_xxxx);
                _x_x_x_xx_xxx_xx_____xx(Decode("__xxx_x_x_x_xx_xx.Y", "¨÷«\u008F{"), controlPoints[x]._x_xx__x____xxx___);
            }

            // Each corner value comes from a helper given the four X coordinates or the four Y
            // coordinates. The first helper supplies x1 and y1, and the second supplies x2 and y2.
            x1 = WelreLio._xxx__xxx__xx__x__x_xxxx.__x____xxx__x__xx__x_xxx.__xxx_x__xxx__x__xx_x_xx(controlPoints[0].__x__x__xx____xxx_x_xxxx, controlPoints[1].__x__x__xx____xxx_x_xxxx, controlPoints[2].__x__x__xx____xxx_x_xxxx, controlPoints[3].__x__x__xx____xxx_x_xxxx);
            y1 = WelreLio._xxx__xxx__xx__x__x_xxxx.__x____xxx__x__xx__x_xxx.__xxx_x__xxx__x__xx_x_xx(controlPoints[0]._x_xx__x____xxx___, controlPoints[1]._x_xx__x____xxx___, controlPoints[2]._x_xx__x____xxx___, controlPoints[3]._x_xx__x____xxx___);
            x2 = WelreLio._xxx__xxx__xx__x__x_xxxx.__x____xxx__x__xx__x_xxx._x_xx__xxx___xx_xxx_xxx_(controlPoints[0].__x__x__xx____xxx_x_xxxx, controlPoints[1].__x__x__xx____xxx_x_xxxx, controlPoints[2].__x__x__xx____xxx_x_xxxx, controlPoints[3].__x__x__xx____xxx_x_xxxx);
            y2 = WelreLio._xxx__xxx__xx__x__x_xxxx.__x____xxx__x__xx__x_xxx._x_xx__xxx___xx_xxx_xxx_(controlPoints[0]._x_xx__x____xxx___, controlPoints[1]._x_xx__x____xxx___, controlPoints[2]._x_xx__x____xxx___, controlPoints[3]._x_xx__x____xxx___);

            // The rectangle comes from the two corner values and not from a size, unlike the
            // circle's bounds.
            bounds = CoreFx.System.Drawing.__xxxx__xxx____x_xx_xx__._xxx_xx_xxxxxxx__xxxx_x_(x1, y1, x2, y2); // set bounds
            _x____xxxxx_x__x_x__xx = context;
            ______x_x__x_xx__xx_ = context.__x__x__x__x___xxxx__x_;
            _x_x_x___xx_x_________xx = context._xx___xx_xx_____xxx__x_;
            _x__xxxxxxx_____x_xxxx = context._xx__x____x____xxxxx_xx;

        }

        public override void ___xxxx_xxxxxxxxx__x_()
        {
            // The first pass always runs, with the two stored base values, the points, false and
            // 0.
            _x____xxxxx_x__x_x__xx._x_xx_x_xx__x__x_x_xx_x_._xx__xxxxxx__xx___x(_x_x_x___xx_x_________xx, _x__xxxxxxx_____x_xxxx, points, false, 0);
            // When the base flag is set, a second pass runs with another base field, true and a
            // value from a base method. Its size argument is the stored context value scaled by
            // 1.3, with 1.25 as the floor: 2 becomes 2.6, and 0.5 gives 0.65, which is raised to
            // 1.25.
            if (___xx_x_x__x__xxxx___x)
                _x____xxxxx_x__x_x__xx._x_xx_x_xx__x__x_x_xx_x_._xx__xxxxxx__xx___x(__xxxxx__xxxxx_x__x__xxx, Math.Max(_x__xxxxxxx_____x_xxxx * 1.3F, 1.25F), points, true, _xx_xxxx_x__xxx_x_xx_xx_());
        }

        private static string Decode(string text, string key)
        {
            char a = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c = text.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = (char)(c[i] ^ ((a + i * 7) % 255));
            }
            return new String(c);
        }
    }


    public class __xx___x____x_x_xx_x_xx : ___xx__xxx__x_x_________
    {
        /// <summary>
        /// Set only by the setup method and passed straight to the renderer.
        /// </summary>
        private WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._x_x__x__xxx___xxxxx_x_x.__xx_x__x__xx_xx__x__ kind;

        #region Public members
        public CoreFx.System.Drawing.__xxxx__xxx____x_xx_xx__ ______xxxx__xx_xxxx___xx { get; set; }
        #endregion

        #region Private members

        /// <summary>
        /// Passed through unchanged as the final render argument.
        /// </summary>
        private bool flag;
        #endregion
        #region Static

        /// <summary>
        /// Incremented once per construction of this shape.
        /// </summary>
        public static int _x__x_x_xxxxxxxx____xx_x;
        #endregion

        public override CoreFx.System.Drawing.__xxxx__xxx____x_xx_xx__ ____x__xxxxxxx__xxx__x_x
        {
            get
            {
                // Bounds are exactly the rectangle passed to setup, with nothing derived from it.
                return ______xxxx__xx_xxxx___xx;
            }
        }

        public override void ______xxxx__x____xx_x_x()
        {
            _xxxxxx__xx___x_x_x___.__xx_xxxx__x__xxxx__x_.__x_x_x__xxxxx__x__xxxxx(this);
        }

        public __xx___x____x_x_xx_x_xx()
        {
            _x__x_x_xxxxxxxx____xx_x++;
        }

        /// <summary>
        /// Validates the kind, records four members of the area, and then stores the context, the
        /// area, the three context values, the kind and the flag.
        /// </summary>
        public void _x_x_____x___xx______xx(_x_x_x___x_x_x_x_xx_x__x context, WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._x_x__x__xxx___xxxxx_x_x.__xx_x__x__xx_xx__x__ newKind, CoreFx.System.Drawing.__xxxx__xxx____x_xx_xx__ area, bool newFlag)
        {
            // One specific value of the kind type throws ArgumentException before anything is
            // stored, so a rejected call leaves the previous state intact.
            if (newKind.Equals(WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._x_x__x__xxx___xxxxx_x_x.__xx_x__x__xx_xx__x__.___x___xxxxxxx_xx_____x_))
            {
                throw new ArgumentException(Decode("_xx_x_____xx_x_____xx.X", "U¬53§ù"));
            }
            _x_x_x_xx_xxx_xx_____xx(Decode("ÇÙ\u00A0¾°¶¸\u008A\u0088Ú£", "I&\u00115="), area._x__x___xxx_xxx___x_____);
            _x_x_x_xx_xxx_xx_____xx(Decode("\u000BåäúôòÄÆÔ\u0096æ", "n\u0080:PÅ\u000B¢¸¯Yý"), area._x_xxxx_x_xxx__xx_x___x);
            _x_x_x_xx_xxx_xx_____xx(Decode("\u008Ccn`zLN\\R\u0010\u0012%7.\t", "ÒçJùSÒ$@\u0083_¬\u0013"), area.____xxxx_x_x_x_x__xx_x_);
            _x_x_x_xx_xxx_xx_____xx(Decode("\u008Ccn`zLN\\R\u0010\r):=\t\u001C", ""), area._x_x_x__xxx_x_xxxxx_xxxx);

            _x____xxxxx_x__x_x__xx = context;
            ______xxxx__xx_xxxx___xx = area;
            _x_x_x___xx_x_________xx = context._xx___xx_xx_____xxx__x_;
            ______x_x__x_xx__xx_ = context.__x__x__x__x___xxxx__x_;
            _x__xxxxxxx_____x_xxxx = context._xx__x____x____xxxxx_xx;
            kind = newKind;
            flag = newFlag;
        }

        public override void ___xxxx_xxxxxxxxx__x_()
        {
            // The context member is divided by 255F, so 255 becomes 1.0 and 51 becomes 0.2.
            _x____xxxxx_x__x_x__xx._x_xx_x_xx__x__x_x_xx_x_.__xx_x_xxxxxx____x_xxx(kind, ______xxxx__xx_xxxx___xx, ______x_x__x_xx__xx_.___xx_xx__xxx___x__x_x / 255F, flag);
        }

        private static string Decode(string text, string key)
        {
            // Same XOR transform as in the other shapes: the mask is the sum of key's first four
            // characters plus 7 × index, modulo 255.
            char a = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c = text.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = (char)(c[i] ^ ((a + i * 7) % 255));
            }
            return new String(c);
        }
    }
}
