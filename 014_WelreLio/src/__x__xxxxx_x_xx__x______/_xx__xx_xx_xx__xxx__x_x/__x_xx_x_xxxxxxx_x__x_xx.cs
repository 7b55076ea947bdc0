/*
 * Defines three shapes on the __xxx_xxx_____x_xx_x_xx_ base: one built from a center and radius,
 * one from exactly four points, and one from a ___x__xxx_x__xx__x_xxx__ value and an area. Each
 * shape is filled by Set. Set records its inputs through _xx__xx_x__x__xxx______x, stores the
 * geometry and the context, copies three context members into base fields and fixes the rectangle
 * returned by _xx___x___x_x_xxx__. The override _x_x_x_xxxx_xx_x__xxx__ later hands the stored
 * values to members of that context, so Set must run first. Each class counts its constructions in
 * its own static InstanceCount.
 */
using System;
using CoreFx.System.Drawing;
using WelreLio;

namespace WelreLio.__x__xxxxx_x_xx__x______._xx__xx_xx_xx__xxx__x_x
{
    public sealed class CirclePrimitive : __xxx_xxx_____x_xx_x_xx_
    {
        static string Unscramble (string text, string key) { char seed = (char)(key [0] + key [1] + key [2] + key [3]); char [] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255); return new string(chars); }
        /// <summary>
        /// Every constructor call increments this and nothing here decrements it, so it counts
        /// constructions, not live instances.
        /// </summary>
        public static int InstanceCount = 0;
        private CoreFx.System.Drawing._x___x_xx_xx__x_xxx_xx_ center;
        private float radius;
        private CoreFx.System.Drawing._x_x_x____xx_xx__x___x_ bounds;
        /// <summary>
        /// Passes this instance to the same-named method on the __x__xxx_x_x_x_x___xx__ member; the
        /// other two classes use different members.
        /// </summary>
        public override void _xxx___xx_x___x___x____x() { _xxx_x_x_xx_x__xx____.__x__xxx_x_x_x_x___xx__._x__x___x_xxxxx_xx_x_x_x(this); }

        public CirclePrimitive() { InstanceCount++; }
        public override CoreFx.System.Drawing._x_x_x____xx_xx__x___x_ _xx___x___x_x_xxx__ { get { return bounds; } }

        public void Set(__xx__xx_x_____xxx__x_xx context, CoreFx.System.Drawing._x___x_xx_xx__x_xxx_xx_ centerPoint, float circleRadius)
        {
            // This base-class call runs before any new values are recorded or stored.
            __xx__xx_xx__xxxxx_xx__();

            // Each input component goes to _xx__xx_x__x__xxx______x with a literal label before
            // the fields change.
            _xx__xx_x__x__xxx______x(Unscramble ("~AEF\\2i\u0016", "ëH?©\u0016OB¯\u00024z"), centerPoint.__xx_x_xx_xx__x__xx__xx_);
            _xx__xx_x__x__xxx______x(Unscramble ("", "vUR4hd@¦"), centerPoint._xx_x_____x__x___xx_xx);
            _xx__xx_x__x__xxx______x(Unscramble ("", "¾è7óÖ"), circleRadius);

            center = centerPoint;
            radius = circleRadius;
            // Builds a square of side 2r whose first two components are the center shifted back by
            // r: center (50, 40) with radius 10 gives (40, 30, 20, 20).
            bounds = new CoreFx.System.Drawing._x_x_x____xx_xx__x___x_(centerPoint.__xx_x_xx_xx__x__xx__xx_ - circleRadius, centerPoint._xx_x_____x__x___xx_xx - circleRadius, circleRadius * 2f, circleRadius * 2f);
            // The context is kept so _x_x_x_xxxx_xx_x__xxx__ can reach its
            // ____xx_x____x__x_xxxx___ member later.
            _xxxx_x__xx_xx_____x_xxx = context;

            // These three values are read once here, so reassigning the context's members
            // afterwards leaves these fields unchanged until Set runs again.
            ___x_xxxxx___xxxx_x = context._xxxxx___xxx_x___xx_x___;
            ___x__x__x_x_x___x_x_x = context._xx_x__x____xxxxxxxxx;
            _xx_x____x___x____x___xx = context._x_xx_x__xx_________x_xx;
        }
        /// <summary>
        /// Depends on fields that only Set assigns, so calling it before Set dereferences a null
        /// context.
        /// </summary>
        public sealed override void _x_x_x_xxxx_xx_x__xxx__() { _xxxx_x__xx_xx_____x_xxx.____xx_x____x__x_xxxx___.___xx_xx_xxx_x_xxxxxxx_x(_xx_x____x___x____x___xx, ___x__x__x_x_x___x_x_x, ___x_xxxxx___xxxx_x, center, radius); }
    }

    public sealed class QuadPrimitive : __xxx_xxx_____x_xx_x_xx_
    {
        public static int InstanceCount = 0;
        private CoreFx.System.Drawing._x___x_xx_xx__x_xxx_xx_[] points;
        private CoreFx.System.Drawing._x_x_x____xx_xx__x___x_ bounds;
        public override void _xxx___xx_x___x___x____x() { _xxx_x_x_xx_x__xx____._xx_xxx_x_xxxx_x__x_x___._x__x___x_xxxxx_xx_x_x_x(this); }

        public QuadPrimitive() { InstanceCount++; }
        public sealed override CoreFx.System.Drawing._x_x_x____xx_xx__x___x_ _xx___x___x_x_xxx__ { get { return bounds; } }

        public void Set(__xx__xx_x_____xxx__x_xx context, CoreFx.System.Drawing._x___x_xx_xx__x_xxx_xx_[] corners)
        {
            __xx__xx_xx__xxxxx_xx__();

            points = corners;
            // Any length other than four throws ArgumentException before the bounds or the context
            // are updated.
            if (corners.Length != 4) throw new System.ArgumentException(Unscramble ("", "÷JC?ù\u008BM~y"));

            float left, top, right, bottom;
            // Records both components of every corner, eight calls in all.
            for (int i = 0; i < corners.Length; i++)
            {
                _xx__xx_x__x__xxx______x(Unscramble ("", "ùÄu´\u0086c/rÉS{[\u009F"), corners[i].__xx_x_xx_xx__x__xx__xx_);
                _xx__xx_x__x__xxx______x(Unscramble ("ìÌÃßÌ\u0091\u009F", ""), corners[i]._xx_x_____x__x___xx_xx);
            }

            // left and top apply one four-argument helper to the x and y components, and right and
            // bottom apply a second helper; the factory below builds the bounds from those four
            // edges.
            left = WelreLio._x_x_x_xx____xx__x_xx___._____x_________x__xxxx__.________xxxxx__xx_x__xx(corners[0].__xx_x_xx_xx__x__xx__xx_, corners[1].__xx_x_xx_xx__x__xx__xx_, corners[2].__xx_x_xx_xx__x__xx__xx_, corners[3].__xx_x_xx_xx__x__xx__xx_);
            top = WelreLio._x_x_x_xx____xx__x_xx___._____x_________x__xxxx__.________xxxxx__xx_x__xx(corners[0]._xx_x_____x__x___xx_xx, corners[1]._xx_x_____x__x___xx_xx, corners[2]._xx_x_____x__x___xx_xx, corners[3]._xx_x_____x__x___xx_xx);
            right = WelreLio._x_x_x_xx____xx__x_xx___._____x_________x__xxxx__.__xx_xx__x_x_xxx_xxxx_xx(corners[0].__xx_x_xx_xx__x__xx__xx_, corners[1].__xx_x_xx_xx__x__xx__xx_, corners[2].__xx_x_xx_xx__x__xx__xx_, corners[3].__xx_x_xx_xx__x__xx__xx_);
            bottom = WelreLio._x_x_x_xx____xx__x_xx___._____x_________x__xxxx__.__xx_xx__x_x_xxx_xxxx_xx(corners[0]._xx_x_____x__x___xx_xx, corners[1]._xx_x_____x__x___xx_xx, corners[2]._xx_x_____x__x___xx_xx, corners[3]._xx_x_____x__x___xx_xx);

            bounds = CoreFx.System.Drawing._x_x_x____xx_xx__x___x_.__x_xxx__x__xxx_x_x__x_x(left, top, right, bottom);
            _xxxx_x__xx_xx_____x_xxx = context;
            _xx_x____x___x____x___xx = context._x_xx_x__xx_________x_xx;
            ___x__x__x_x_x___x_x_x = context._xx_x__x____xxxxxxxxx;
            ___x_xxxxx___xxxx_x = context._xxxxx___xxx_x___xx_x___;
        }
        static string Unscramble (string text, string key) { char seed = (char)(key [0] + key [1] + key [2] + key [3]); char [] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255); return new string(chars); }

        /// <summary>
        /// The first call uses the stored values with false and 0f. When ___x_xxxx___xxxxxxx___x is
        /// set, a second call uses _____xxx__x_xxx_xx_x_xxx, true and the result of
        /// _x___x_x_x___xxxxx__xxxx(). It also scales ___x_xxxxx___xxxx_x by 1.3 with a floor of
        /// 1.25, so 0.5 gives 1.25 and 2 gives 2.6.
        /// </summary>
        public override void _x_x_x_xxxx_xx_x__xxx__() { _xxxx_x__xx_xx_____x_xxx.____xx_x____x__x_xxxx___._xx_x_xxx_x_xxx_x_x_xxx_(___x__x__x_x_x___x_x_x, ___x_xxxxx___xxxx_x, points, false, 0f); if (___x_xxxx___xxxxxxx___x) _xxxx_x__xx_xx_____x_xxx.____xx_x____x__x_xxxx___._xx_x_xxx_x_xxx_x_x_xxx_(_____xxx__x_xxx_xx_x_xxx, Math.Max(___x_xxxxx___xxxx_x * 1.3f, 1.25f), points, true, _x___x_x_x___xxxxx__xxxx()); }
    }

    public class IconPrimitive : __xxx_xxx_____x_xx_x_xx_
    {
        static string Unscramble (string text, string key) { char seed = (char)(key [0] + key [1] + key [2] + key [3]); char [] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255); return new string(chars); }
        private WelreLio.__x__xxxxx_x_xx__x______._x____x___xxx_x_x_.___x__xxx_x__xx__x_xxx__ icon;
        private bool flag;
        public static int InstanceCount = 0;
        /// <summary>
        /// The public setter lets callers move the area after Set, and the bounds override returns
        /// whatever the area holds.
        /// </summary>
        public CoreFx.System.Drawing._x_x_x____xx_xx__x___x_ Area { get; set; }
        public override CoreFx.System.Drawing._x_x_x____xx_xx__x___x_ _xx___x___x_x_xxx__ { get { return Area; } }

        public override void _xxx___xx_x___x___x____x() { _xxx_x_x_xx_x__xx____._xx_x_x__xx_x_x___x_xxx_._x__x___x_xxxxx_xx_x_x_x(this); }

        public IconPrimitive() { InstanceCount++; }
        /// <summary>
        /// option is stored as flag and passed unchanged to the final call.
        /// </summary>
        public void Set(__xx__xx_x_____xxx__x_xx context, WelreLio.__x__xxxxx_x_xx__x______._x____x___xxx_x_x_.___x__xxx_x__xx__x_xxx__ iconToDraw, CoreFx.System.Drawing._x_x_x____xx_xx__x___x_ area, bool option)
        {
            // One specific ___x__xxx_x__xx__x_xxx__ value is rejected with ArgumentException
            // before anything is recorded or stored.
            if (iconToDraw.Equals(WelreLio.__x__xxxxx_x_xx__x______._x____x___xxx_x_x_.___x__xxx_x__xx__x_xxx__._xxxxxxx_xxx_xxxxx_x_x__)) throw new System.ArgumentException(Unscramble ("\u000C!2=\u0004#\n\u000F]çêü÷ÏÓ\u008E×Ùã¯¼¨«\u009FÃ", ""));

            _xx__xx_x__x__xxx______x(Unscramble ("vnqmAIIYYm\u0012", "Lz\u0085·UY"), area.__xx_x_x_x___x________);
            _xx__xx_x__x__xxx______x(Unscramble ("nFIEYQ!!1u;", "\u001C\u0015~lca\u000B%8t\\Ï\u0003"), area.__x___xx____xx__x____x_x);
            _xx__xx_x__x__xxx______x(Unscramble ("", "ÀLwi°»Ê³ö|"), area._xx_x___x_____x____x__x);
            _xx__xx_x__x__xxx______x(Unscramble ("\u0006\u001EáýñùùÉÉ\u009Dò¤¡¨¾©", ""), area._xx_xx_xxxxxxx_x____x_xx);

            // Unlike the other two Set methods, this one does not call __xx__xx_xx__xxxxx_xx__()
            // first.
            _xxxx_x__xx_xx_____x_xxx = context;
            Area = area;
            ___x__x__x_x_x___x_x_x = context._xx_x__x____xxxxxxxxx;
            _xx_x____x___x____x___xx = context._x_xx_x__xx_________x_xx;
            ___x_xxxxx___xxxx_x = context._xxxxx___xxx_x___xx_x___;

            icon = iconToDraw;
            flag = option;
        }

        /// <summary>
        /// Divides the _xx_x____x___x____x___xx member by 255f, so 255 becomes 1 and 128 about
        /// 0.502. The icon, Area and flag from Set are passed through unchanged.
        /// </summary>
        public override void _x_x_x_xxxx_xx_x__xxx__() { _xxxx_x__xx_xx_____x_xxx.____xx_x____x__x_xxxx___.__x__xx__x_x_____xx_x_xx(icon, Area, _xx_x____x___x____x___xx._x_xx____xxxx___x_xx_x_ / 255f, flag); }
    }
}
