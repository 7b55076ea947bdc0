/*
 * Pairs a 2D position, kept as single-precision coordinates, with a double value that stays zero
 * unless the three-argument constructor sets it.
 */
namespace WelreLio.Drawing.Geometry;

public class ValuedPoint
{
    public ValuedPoint(float x, float y)
    {
        Point =
            new CoreFx.System.Drawing.PointF(x, y);
    }

    public ValuedPoint(double x, double y)
    {
        // Double coordinates are cast to float, so extra precision is lost.
        Point =
            new CoreFx.System.Drawing.PointF((float)x,
                (float)y);
    }

    public ValuedPoint(double x, double y,
        double value)
    {
        Point =
            new CoreFx.System.Drawing.PointF((float)x,
                (float)y);
        Value = value;
    }

    public CoreFx.System.Drawing.PointF Point { get; private set; }
    public double Value;
}
