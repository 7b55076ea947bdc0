using CoreFx.System.Drawing;

namespace WelreLio._x__xx__xx_____x_x_xxxxx.__xx___xx_x_xxx_xxxx____
{
    public sealed class CircleShape : _x___x_xx_xxxxxx_xxxxxxx
    {
        public static int _xxx________xxxxxxxxx_xx;
        private PointF center;
        private float radius;
        private RectangleF bounds;

        public override void _xx_x______xx__x___x_x__()
        {
            _xxx__xxx_xx_x_xxxx___x_.__xx____xxxx__x_x_xxxx_.__x____x___x_____xxxx_xx(this);
        }

        public CircleShape() : base()
        {
            _xxx________xxxxxxxxx_xx += 1;
        }

        public override RectangleF __x__x_________xxxxx_x_x
        {
            get
            {
                return bounds;
            }
        }

        public void _xxxx____x__x___x__x__xx(____xx_x_xxxx____xxxxx_x owner, PointF centerPoint, float circleRadius)
        {
            ____x__xxxxxx_____xx_();
            ____x_xxxxx_xxx_x_xxx__(Decode("", ""), centerPoint.X);
            ____x_xxxxx_xxx_x_xxx__(Decode("ÏÖÔµ\u00AD½ø\u0084", "e\núB, \u0097ã"), centerPoint.Y);
            ____x_xxxxx_xxx_x_xxx__(Decode("h@LFCN", "*8¤\u0013\u008F·A"), circleRadius);
            center = centerPoint;
            radius = circleRadius;
            bounds = new RectangleF(centerPoint.X - circleRadius, centerPoint.Y - circleRadius, circleRadius * 2, circleRadius * 2);
            _x_xxxxx__xx_x__xxx_x__ = owner;
            __xxxxxx_xxx______x_x_x_ = owner.__x_xxx_x_xxxxx_x____;
            _x_xx_xx_x_xx___xx__x__x = owner._x_xx__xxxx_xx_xx_____;
            __x_xx__xxxx____xxxxx_xx = owner.___x__x_x____x_xx___x__;
        }

        public sealed override void __x_x__x_xxx_x___xxx__xx()
        {
            _x_xxxxx__xx_x__xxx_x__._xx____x_xxxx____x___.___xxxxxxx__x_____xx__x(__x_xx__xxxx____xxxxx_xx, _x_xx_xx_x_xx___xx__x__x, __xxxxxx_xxx______x_x_x_, center, radius);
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
