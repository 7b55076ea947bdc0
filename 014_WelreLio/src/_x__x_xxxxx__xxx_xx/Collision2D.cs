/*
 * Extension helpers for 2D geometry on PointF and RectangleF: distances, corners and edges,
 * normalizing, intersecting and blending rectangles, rotating points about a rectangle's Location,
 * and evaluating and flattening cubic Bezier curves. Rotation runs through most of it: RotatePoint
 * turns a point about rect.Location, the corner and Edges overloads that take an angle build on
 * it, and RotatedBounds, IntersectsRotated and the ApplyRotatedOffset pair build on those.
 * IntersectsRotated combines corner containment, the private segment test and ContainsRotated,
 * which reverses the RotatePoint turn. The class keeps no state apart from the Epsilon constant.
 */
namespace WelreLio._x__x_xxxxx__xxx_xx;

using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using System.Linq;
using WelreLio._x__x_xxxxx__xxx_xx._xxx___xx_x_xx__x_xx__;

public static class Collision2D
{
    /// <summary>
    /// Fixed tolerance that SegmentsIntersect uses to decide the parallel and collinear cases. It
    /// is not scaled to coordinate size, so very short and very long segments are judged against
    /// the same 0.001.
    /// </summary>
    private const double Epsilon = 0.001;
    /// <summary>
    /// Euclidean distance, computed in double and narrowed to float only at the end.
    /// </summary>
    static public float DistanceTo(this PointF point, PointF other)
    {
        double dx = point.X - other.X;
        double dy = point.Y - other.Y;
        return (float)Math.Sqrt(dx * dx + dy * dy);
    }
    /// <summary>
    /// Checks only the vertical range, inclusive at both ends, and ignores X.
    /// </summary>
    static public bool ContainsY(this RectangleF rect, PointF point)
    {
        return (rect.Top <= point.Y && point.Y <= rect.Bottom);
    }
    /// <summary>
    /// Turns the point origin + (offsetX, offsetY) about origin by -angle and passes the result to
    /// the target's own method. The 1x1 rectangle only supplies origin as the pivot, because
    /// RotatePoint reads Location and ignores size.
    /// </summary>
    static public _x_x_xx_xxxx_xxx______x ApplyRotatedOffset(this _x_x_xx_xxxx_xxx______x target, float angle, PointF origin, float offsetX, float offsetY)
    {
        var rotated = RotatePoint(new RectangleF(origin.X, origin.Y, 1, 1), -angle, new PointF(origin.X + offsetX, origin.Y + offsetY));
        return (target.__x____x_xxxx_x_____x_x(rotated.X, rotated.Y));
    }
    /// <summary>
    /// Does the same rotation as ApplyRotatedOffset; only the method called on target differs.
    /// </summary>
    static public _x_x_xx_xxxx_xxx______x ApplyRotatedOffsetAlt(this _x_x_xx_xxxx_xxx______x target, float angle, PointF origin, float offsetX, float offsetY)
    {
        var rotated = RotatePoint(new RectangleF(origin.X, origin.Y, 1, 1), -angle, new PointF(origin.X + offsetX, origin.Y + offsetY));
        return (target.__xx_x_______x_____x_xx(rotated.X, rotated.Y));
    }
    /// <summary>
    /// True when both the top and bottom of rect fall inside other's vertical range, inclusive.
    /// Horizontal position is not checked.
    /// </summary>
    static public bool IsVerticallyWithin(this RectangleF rect, RectangleF other)
    {
        return ContainsY(other, TopLeft(rect)) && ContainsY(other, BottomRight(rect));
    }
    /// <summary>
    /// Inclusive full containment: the X span is compared directly and the Y span goes through
    /// ContainsY.
    /// </summary>
    static public bool IsInside(this RectangleF rect, RectangleF other)
    {
        return other.Left <= rect.Left && rect.Right <= other.Right && ContainsY(other, TopLeft(rect)) && ContainsY(other, BottomRight(rect));
    }
    /// <summary>
    /// Orders the edges so width and height are never negative. Example: Left 10 with Width -4 has
    /// Right 6, so the result is Left 6, Width 4.
    /// </summary>
    static public RectangleF Normalize(this RectangleF rect)
    {
        float left = Math.Min(rect.Left, rect.Right);
        float right = Math.Max(rect.Left, rect.Right);
        float top = Math.Min(rect.Top, rect.Bottom);
        float bottom = Math.Max(rect.Top, rect.Bottom);
        return new RectangleF(left, top, right - left, bottom - top);
    }
    /// <summary>
    /// Both inputs are normalized first so the max and min picks work on ordered edges. When the
    /// rectangles do not overlap, the width or height comes out negative and is returned as is, not
    /// as an empty rectangle. For example, spans 0..5 and 8..10 give left 8, right 5 and width -3.
    /// </summary>
    static public RectangleF IntersectWith(this RectangleF rect, RectangleF other)
    {
        rect = Normalize(rect);
        other = Normalize(other);
        float left = Math.Max(rect.Left, other.Left);
        float right = Math.Min(rect.Right, other.Right);
        float top = Math.Max(rect.Top, other.Top);
        float bottom = Math.Min(rect.Bottom, other.Bottom);
        return new RectangleF(left, top, right - left, bottom - top);
    }
    static public PointF Center(this RectangleF rect)
    {
        return new PointF((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
    }
    static public RectangleF Translated(this RectangleF rect, PointF offset)
    {
        return new RectangleF(rect.Left + offset.X, rect.Top + offset.Y, rect.Width, rect.Height);
    }
    static public PointF Translated(this PointF point, float offsetX, float offsetY)
    {
        return new PointF(point.X + offsetX, point.Y + offsetY);
    }
    /// <summary>
    /// Blends each edge linearly: amount 0 gives rect, 1 gives target. Example: Left 0 and 10 at
    /// amount 0.25 gives 2.5. Amount is not clamped, so values outside 0..1 extrapolate.
    /// </summary>
    static public RectangleF Lerp(this RectangleF rect, float amount, RectangleF target)
    {
        float inverse = 1 - amount;
        float left = inverse * rect.Left + amount * target.Left;
        float top;
        float right = inverse * rect.Right + amount * target.Right;
        top = inverse * rect.Top + amount * target.Top;
        float bottom = inverse * rect.Bottom + amount * target.Bottom;
        return new RectangleF(left, top, right - left, bottom - top);
    }
    /// <summary>
    /// Tests whether point lies in rect after rect is turned by angle about its Location. The point
    /// is turned the opposite way (direction plus angle, the inverse of RotatePoint) and then
    /// checked against the unrotated rect with Contains. The reserved flag is never read.
    /// </summary>
    static public bool ContainsRotated(this RectangleF rect, PointF point, double angle, bool reserved = false)
    {
        PointF origin = rect.Location;
        float dx = point.X - origin.X;
        float dy = point.Y - origin.Y;
        double distance = Math.Sqrt(dx * dx + dy * dy);
        double direction = Math.Atan2(dy, dx) - -angle;
        var rotated = new PointF((float)(origin.X + distance * Math.Cos(direction)), (float)(origin.Y + distance * Math.Sin(direction)));
        return rect.Contains(rotated);
    }
    static public PointF TopLeft(this RectangleF rect)
    {
        return new PointF(rect.Left, rect.Top);
    }
    static public PointF TopRight(this RectangleF rect)
    {
        return new PointF(rect.Right, rect.Top);
    }
    static public PointF BottomLeft(this RectangleF rect)
    {
        return new PointF(rect.Left, rect.Bottom);
    }
    static public PointF BottomRight(this RectangleF rect)
    {
        return new PointF(rect.Right, rect.Bottom);
    }
    /// <summary>
    /// Turns point about rect.Location by converting it to polar form and subtracting angle, in
    /// radians, from its direction. The size of rect plays no part. Example: Location (0,0), point
    /// (1,0) and angle π/2 give direction -π/2, so the result is (0,-1) up to float rounding.
    /// </summary>
    static public PointF RotatePoint(this RectangleF rect, double angle, PointF point)
    {
        PointF origin = rect.Location;
        float dx = point.X - origin.X;
        float dy = point.Y - origin.Y;
        double distance = Math.Sqrt(dx * dx + dy * dy);
        double direction = Math.Atan2(dy, dx) - angle;
        return new PointF((float)(origin.X + distance * Math.Cos(direction)), (float)(origin.Y + distance * Math.Sin(direction)));
    }
    static public PointF TopLeft(this RectangleF rect, double angle)
    {
        return RotatePoint(rect, angle, new PointF(rect.Left, rect.Top));
    }
    static public PointF TopRight(this RectangleF rect, double angle)
    {
        return RotatePoint(rect, angle, new PointF(rect.Right, rect.Top));
    }
    static public PointF BottomLeft(this RectangleF rect, double angle)
    {
        return RotatePoint(rect, angle, new PointF(rect.Left, rect.Bottom));
    }
    static public PointF BottomRight(this RectangleF rect, double angle)
    {
        return RotatePoint(rect, angle, new PointF(rect.Right, rect.Bottom));
    }
    /// <summary>
    /// Rotates all four corners about Location and passes their X and Y values to the two helper
    /// calls. Their results become the left, top, right and bottom of the returned rectangle.
    /// </summary>
    static public RectangleF RotatedBounds(this RectangleF rect, double angle)
    {
        PointF topLeft = TopLeft(rect, angle);
        PointF topRight = TopRight(rect, angle);
        PointF bottomRight = BottomRight(rect, angle);
        PointF bottomLeft = BottomLeft(rect, angle);
        float left = WelreLio._x_x_xxx__xx__x_xxx_x___._xxx__x____x_____xx_xxx_._xx_x_x__x_x_x___x__xx_x(topLeft.X, topRight.X, bottomRight.X, bottomLeft.X);
        float top = WelreLio._x_x_xxx__xx__x_xxx_x___._xxx__x____x_____xx_xxx_._xx_x_x__x_x_x___x__xx_x(topLeft.Y, topRight.Y, bottomRight.Y, bottomLeft.Y);
        float right = WelreLio._x_x_xxx__xx__x_xxx_x___._xxx__x____x_____xx_xxx_.__x_x___x__xxx____x_xxx_(topLeft.X, topRight.X, bottomRight.X, bottomLeft.X);
        float bottom = WelreLio._x_x_xxx__xx__x_xxx_x___._xxx__x____x_____xx_xxx_.__x_x___x__xxx____x_xxx_(topLeft.Y, topRight.Y, bottomRight.Y, bottomLeft.Y);
        return RectangleF.FromLTRB(left, top, right, bottom);
    }
    /// <summary>
    /// Returns four two-point segments in the order top, right, bottom, left. The bottom and left
    /// segments start at the left corners, so the list does not walk the outline in one direction.
    /// IntersectsRotated only tests the segments in pairs, which does not depend on direction.
    /// </summary>
    static public List<PointF[]> Edges(this RectangleF rect)
    {
        var edges = new List<PointF[]>();
        edges.Add(new PointF[] { TopLeft(rect), TopRight(rect) });
        edges.Add(new PointF[] { TopRight(rect), BottomRight(rect) });
        edges.Add(new PointF[] { BottomLeft(rect), BottomRight(rect) });
        edges.Add(new PointF[] { TopLeft(rect), BottomLeft(rect) });
        return edges;
    }
    /// <summary>
    /// Same four segments, with every corner rotated about rect.Location by angle.
    /// </summary>
    static public List<PointF[]> Edges(this RectangleF rect, double angle)
    {
        var edges = new List<PointF[]>();
        edges.Add(new PointF[] { TopLeft(rect, angle), TopRight(rect, angle) });
        edges.Add(new PointF[] { TopRight(rect, angle), BottomRight(rect, angle) });
        edges.Add(new PointF[] { BottomLeft(rect, angle), BottomRight(rect, angle) });
        edges.Add(new PointF[] { TopLeft(rect, angle), BottomLeft(rect, angle) });
        return edges;
    }
    /// <summary>
    /// Unlike IntersectWith, this works on the rectangles as given, so rect is assumed normalized.
    /// Other is turned about its own Location, not its center, and rect stays axis-aligned. With a
    /// nonzero angle, a hit needs a rotated corner of other inside rect, two edges crossing, or
    /// rect lying inside other.
    /// </summary>
    static public bool IntersectsRotated(this RectangleF rect, RectangleF other, double angle)
    {
        // With no rotation, RectangleF.Intersect is used, and a result with either a nonzero width
        // or a nonzero height counts as a hit.
        if (angle == 0)
        {
            var overlap = rect;
            overlap.Intersect(other);
            if (overlap.Width != 0 || overlap.Height != 0)
            {
                return true;
            }
            return false;
        }
        if (rect.Contains(TopLeft(other, angle)) || rect.Contains(TopRight(other, angle)) || rect.Contains(BottomLeft(other, angle)) || rect.Contains(BottomRight(other, angle)))
        {
            return true;
        }
        // No corner of other lies inside rect, so each of other's 4 rotated edges is tested
        // against each of rect's 4 edges, 16 pairs in all.
        var otherEdges = Edges(other, angle);
        var edges = Edges(rect);
        foreach (var otherEdge in otherEdges)
        {
            foreach (var edge in edges)
            {
                if (SegmentsIntersect(otherEdge[0], otherEdge[1], edge[0], edge[1]))
                {
                    return true;
                }
            }
        }
        // With no corner inside and no edges crossing, the only overlap left is rect lying wholly
        // inside rotated other, so testing one corner of rect is enough.
        if (ContainsRotated(other, TopLeft(rect), angle))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// First derivative of the cubic Bezier given by the first four points. It weights the three
    /// control-polygon differences by 3(1-t)², 6(1-t)t and 3t², so at t=0 it equals 3·(P1−P0).
    /// </summary>
    static public PointF BezierDerivative(PointF[] points, double t)
    {
        double inverse = 1 - t;
        double first = 3 * inverse * inverse;
        double second = 6 * inverse * t;
        double third = 3 * t * t;
        return new PointF((float)(first * (points[1].X - points[0].X) + second * (points[2].X - points[1].X) + third * (points[3].X - points[2].X)), (float)(first * (points[1].Y - points[0].Y) + second * (points[2].Y - points[1].Y) + third * (points[3].Y - points[2].Y)));
    }
    /// <summary>
    /// Cubic Bezier position from the Bernstein weights, which sum to 1. At t=0.5 the weights are
    /// 0.125, 0.375, 0.375 and 0.125. Only the first four points are read, and four are needed.
    /// </summary>
    static public PointF BezierPoint(PointF[] points, double t)
    {
        double inverse = 1 - t;
        double weight0 = inverse * inverse * inverse;
        double weight1 = 3 * inverse * inverse * t;
        double weight2 = 3 * inverse * t * t;
        double weight3 = t * t * t;
        return new PointF((float)(weight0 * points[0].X + weight1 * points[1].X + weight2 * points[2].X + weight3 * points[3].X), (float)(weight0 * points[0].Y + weight1 * points[1].Y + weight2 * points[2].Y + weight3 * points[3].Y));
    }
    /// <summary>
    /// Treats both segments as parametric lines. The denominator is the cross product of the two
    /// directions. When it is not near zero, ratioA and ratioB are the crossing's parameters along
    /// segment 1 and segment 2, and both must lie within 0..1 inclusive.
    /// </summary>
    static private bool SegmentsIntersect(PointF start1, PointF end1, PointF start2, PointF end2)
    {
        float numeratorA = (end2.X - start2.X) * (start1.Y - start2.Y) - (end2.Y - start2.Y) * (start1.X - start2.X);
        float numeratorB = (end1.X - start1.X) * (start1.Y - start2.Y) - (end1.Y - start1.Y) * (start1.X - start2.X);
        float denominator = (end2.Y - start2.Y) * (end1.X - start1.X) - (end2.X - start2.X) * (end1.Y - start1.Y);
        if (!(-Epsilon < denominator && denominator < Epsilon))
        {
            float ratioA = numeratorA / denominator;
            float ratioB = numeratorB / denominator;
            if (0 <= ratioA && ratioA <= 1 && 0 <= ratioB && ratioB <= 1)
            {
                return true;
            }
            return false;
        }
        // A near-zero denominator means the lines are parallel; a near-zero numerator as well
        // means they are the same line, so overlap is decided by projection. If segment 1 is a
        // single point it has no direction to project onto, so segment 2 becomes the base.
        if (-Epsilon < numeratorA && numeratorA < Epsilon || -Epsilon < numeratorB && numeratorB < Epsilon)
        {
            if (start1.Equals(end1))
            {
                return CollinearSegmentsOverlap(start2, end2, start1, end1);
            }
            return CollinearSegmentsOverlap(start1, end1, start2, end2);
        }
        return false;
    }
    /// <summary>
    /// True when the interval between the two values, taken in either order, shares at least one
    /// point with 0..1. Example: 0.5 and 2 clip to 0.5..1, while 1.2 and 3 give start 1.2 &gt; end
    /// 1, so the result is false.
    /// </summary>
    static private bool RangeOverlapsUnit(float first, float second)
    {
        float low = Math.Min(first, second), high = Math.Max(first, second), start = Math.Max(0, low), end = Math.Min(1, high);
        if (start > end)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Expresses otherStart and otherEnd as parameters along start→end, dividing by the axis with
    /// the larger extent so that a vertical or horizontal segment never divides by its zero extent.
    /// Example: start (0,0), end (10,0) and others at x 5 and 20 give 0.5 and 2, which overlap
    /// 0..1.
    /// </summary>
    static private bool CollinearSegmentsOverlap(PointF start, PointF end, PointF otherStart, PointF otherEnd)
    {
        float first, second, dx = end.X - start.X, dy = end.Y - start.Y;
        if (Math.Abs(dx) > Math.Abs(dy))
        {
            first = (otherStart.X - start.X) / dx;
            second = (otherEnd.X - start.X) / dx;
        }
        else
        {
            first = (otherStart.Y - start.Y) / dy;
            second = (otherEnd.Y - start.Y) / dy;
        }
        return RangeOverlapsUnit(first, second);
    }
    /// <summary>
    /// Lazily yields a polyline that approximates the cubic Bezier. The step count is the
    /// control-polygon length times 0.035, with a minimum of 4, and steps + 1 points are produced.
    /// Example: length 200 gives 7 steps and 8 points; length 100 gives 3, which is raised to 4, so
    /// 5 points.
    /// </summary>
    static public IEnumerable<PointF> FlattenBezier(PointF[] points)
    {
        double dx1 = points[1].X - points[0].X;
        double dy1 = points[1].Y - points[0].Y;
        double dx2 = points[2].X - points[1].X;
        double dy2 = points[2].Y - points[1].Y;
        double dx3 = points[3].X - points[2].X;
        double dy3 = points[3].Y - points[2].Y;
        double length = Math.Sqrt(dx1 * dx1 + dy1 * dy1) + Math.Sqrt(dx2 * dx2 + dy2 * dy2) + Math.Sqrt(dx3 * dx3 + dy3 * dy3);
        int steps = (int)(length * 0.035);
        if (steps < 4)
        {
            steps = 4;
        }
        double step = 1d / steps;
        // The ends are taken straight from the input, so the polyline starts and ends exactly on
        // the control endpoints without rounding from BezierPoint.
        yield return points[0];
        for (int i = 1; i <= steps - 1; i++)
        {
            yield return BezierPoint(points, step * i);
        }
        yield return points[3];
    }
}
