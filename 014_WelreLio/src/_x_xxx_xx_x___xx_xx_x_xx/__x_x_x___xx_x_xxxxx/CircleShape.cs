/*
 * A circle shape keeps a center and a radius, works out a square bounding rectangle from them, and
 * draws through the context captured in Set. Set must run before the drawing override, because
 * that override reads the center, the radius and three values that Set copies from the context.
 * Each construction raises a static counter.
 */
using CoreFx.System.Drawing;
using WelreLio;
using WelreLio._x_xxx_xx_x___xx_xx_x_xx.__x_x_x___xx_x_xxxxx;

namespace WelreLio._x_xxx_xx_x___xx_xx_x_xx.__x_x_x___xx_x_xxxxx;

public sealed class CircleShape : _____x____x__x_x_xxxx__x
{
    /// <summary>
    /// Every constructor call raises it and nothing here lowers it, so it counts the instances
    /// created, not the instances still alive.
    /// </summary>
    public static int InstanceCount;

    private PointF _center;

    private float _radius;

    private RectangleF _bounds;

    public override void _____xx___xx__x__x_x____() {
        __x__xxx___xx_xx__x_xx_._x_xxx_xxx__x__x_.___xx_xx_x_______x___x__(this);
    }


    public CircleShape()
    {
        InstanceCount++;
    }

        public override RectangleF ___x_x_x_x_x_xxxx_xx__xx => _bounds;

        public void Set(_x_x_xxx_____x__x____xxx context, PointF center, float radius)
        {
            _x__x_____x_xx_xxxxxxx_x();
            _____xx____xx_x_x_xxxxx_(Decode(@"EdW\g\t\""\", "Q|Î\u0082ü󝶗wr"), center.X);
            _____xx____xx_x_x_xxxxx_(Decode(")46+\u0003\u001FZ\"", "󰈂󛸊ﺳ෪ໟ싹﯒"), center.Y);
            _____xx____xx_x_x_xxxxx_(Decode("wvumxp{p", "io5^2\u001D,Ò"), radius);
            _center = center;
            _radius = radius;
            // This is the square of side 2 × radius around the center: center (10, 5) with radius
            // 3 gives x 7, y 2, width 6, height 6.
            _bounds = new RectangleF(center.X - radius, center.Y - radius, radius * 2, radius * 2);

            this.__xxxx_xx_xx___x____x___ = context;
        _x__xxxx__xxx__x_x_x__ = context._x__x__x_x_x__xxxxx_x___;
        _xx____xxx____xx__x_x_x = context.__xxxx__x__xxx__x_xxx__x;
        __xx_x__x_x____x_xx__x_x = context._x_xxxxxxx_x_x_xxx_x_xx_;
        }

        public sealed override void _x______x__xxx_x____x___() {
            // The three values and the geometry passed here are the ones stored by the last Set
            // call, so drawing before any Set passes default values.
            __xxxx_xx_xx___x____x___.__xxx__xx____x_x_xx__xx_._xxx__x_x_x___xxx_xxx_x_(_x__xxxx__xxx__x_x_x__, _xx____xxx____xx__x_x_x, __xx_x__x_x____x_xx__x_x, _center, _radius);
        }

    private static string Decode(string value, string keyText)
    {
        char key =
            (char)
            (keyText[0]
            + keyText[1]
            + keyText[2]
            + keyText[3]);

        char[] chars = value.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
        }

        return new string(chars);
    }
}
