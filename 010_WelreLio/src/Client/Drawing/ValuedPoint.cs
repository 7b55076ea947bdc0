namespace WelreLio.Client.Drawing;

public class ValuedPoint
{
    /// <summary>
    /// Stays zero unless the three-argument constructor supplies it; being a public field, callers
    /// can overwrite it later.
    /// </summary>
    public double Value;
    public ValuedPoint(float x, float y)
    {
        Point = new(x, y);
    }

    public ValuedPoint(double x, double y)
    {
        // The coordinates are narrowed to float, so double precision is lost.
        Point = new((float)x, (float)y);
    }

    public ValuedPoint(double x, double y, double value)
    {
        Point = new((float)x, (float)y);
        Value = value;
    }
    public CoreFx.System.Drawing.PointF Point { get; private set; }
}
