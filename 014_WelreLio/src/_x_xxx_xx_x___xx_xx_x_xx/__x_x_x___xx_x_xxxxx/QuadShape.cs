/*
 * A four-point shape keeps its point array, builds a bounding rectangle from the point
 * coordinates, and draws the points through the context captured in Set. Set must run before
 * drawing, because the drawing override reads the points and the three context values that Set
 * stores. Drawing makes one pass with the stored values. When _x_xx_xxx_xxx____xxx_ is true, it
 * makes a second pass with a wider line.
 */
using CoreFx.System.Drawing;
using System;
using WelreLio;
using WelreLio._x_xxx_xx_x___xx_xx_x_xx.__x_x_x___xx_x_xxxxx;

namespace WelreLio._x_xxx_xx_x___xx_xx_x_xx.__x_x_x___xx_x_xxxxx;

public sealed class QuadShape : _____x____x__x_x_xxxx__x
{
    private PointF[] _points;

    public static int InstanceCount;

    private RectangleF _bounds;

    public override void _____xx___xx__x__x_x____() {
        __x__xxx___xx_xx__x_xx_.__xxx____xxxxxxxx_x___x_.___xx_xx_x_______x___x__(this);
    }


    public QuadShape()
    {
        InstanceCount++;
    }

    public sealed override RectangleF ___x_x_x_x_x_xxxx_xx__xx => _bounds;

    public void Set(_x_x_xxx_____x__x____xxx context, PointF[] points)
    {
        _x__x_____x_xx_xxxxxxx_x();
        // The array is stored before the length check, so a call with the wrong count has already
        // replaced _points when it throws. The array is kept by reference, so later edits to the
        // caller's array change what is drawn but not _bounds.
        _points = points;

        if (points.Length != 4)
        {
            throw new ArgumentException(Decode("\\SO]X\u0012;9:7\u0011\u0005\u0005\u001F¡í÷æøÇßÁ\u0099¥¿¯¶¨\u008F\u0093ÑÌ wa|rWY", "Q|Î\u0082üó0"));
        }

        for (int g = 0; g < points.Length; g++)
        {
            _____xx____xx_x_x_xxxxx_(Decode("ES*$%v\u0007", ":Ñ\u0001(çox\u0019"), points[g].X);
            _____xx____xx_x_x_xxxxx_(Decode("\u008Ckb|m\u000E~", "Â\u009Aø¦©ò>È\u0014"), points[g].Y);
        }

        float left;
            float top;
        float right;
        float bottom;

        // Each helper gets the four X values or the four Y values, and its result becomes the
        // left, top, right or bottom of the rectangle, which is why exactly four points are
        // needed.
        left = WelreLio.___x_xx_x___xx__x__x._xxx_x_xx_x_xx__xx__x___._x__x____xx__xxxx__xx__x(points[0].X, points[1].X, points[2].X, points[3].X);
        top = WelreLio.___x_xx_x___xx__x__x._xxx_x_xx_x_xx__xx__x___._x__x____xx__xxxx__xx__x(points[0].Y, points[1].Y, points[2].Y, points[3].Y);
        right = WelreLio.___x_xx_x___xx__x__x._xxx_x_xx_x_xx__xx__x___._______________xxx_xx___(points[0].X, points[1].X, points[2].X, points[3].X);
        bottom = WelreLio.___x_xx_x___xx__x__x._xxx_x_xx_x_xx__xx__x___._______________xxx_xx___(points[0].Y, points[1].Y, points[2].Y, points[3].Y);

        _bounds = RectangleF.FromLTRB(left, top, right, bottom);

        this.__xxxx_xx_xx___x____x___ = context;
        _x__xxxx__xxx__x_x_x__ = context._x__x__x_x_x__xxxxx_x___;
        _xx____xxx____xx__x_x_x = context.__xxxx__x__xxx__x_xxx__x;
        __xx_x__x_x____x_xx__x_x = context._x_xxxxxxx_x_x_xxx_x_xx_;
    }

    public override void _x______x__xxx_x____x___() {
        __xxxx_xx_xx___x____x___.__xxx__xx____x_x_xx__xx_._xxxx__x__x_xxx_xxxxx_xx(_xx____xxx____xx__x_x_x, __xx_x__x_x____x_xx__x_x, _points, false, 0);
        // The second pass uses 1.3 times the stored width, but never less than 1.25: a width of 2
        // gives 2.6, while 0.5 gives 0.65 and is raised to 1.25.
        if (_x_xx_xxx_xxx____xxx_)
            __xxxx_xx_xx___x____x___.__xxx__xx____x_x_xx__xx_._xxxx__x__x_xxx_xxxxx_xx(_x_xx________x_x_xx__x__, Math.Max(__xx_x__x_x____x_xx__x_x * 1.3f, 1.25f), _points, true, __x_xxxxxx_____xx_xx__x_());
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
