/*
 * Provides extension helpers for PointF and RectangleF: distance, vertical-range and containment
 * tests, normalizing, intersecting, blending and moving rectangles, and cubic Bézier evaluation
 * and flattening. Rotation always pivots on a rectangle's Location and uses radians. RotatePoint
 * and the angle overloads of the corner helpers turn points about that corner, and Edges and
 * RotatedBounds are built from those turned corners. ContainsRotated applies the opposite turn so
 * that a point can be tested against the unrotated rectangle. IntersectsRotated combines corner
 * containment, the private segment test and ContainsRotated, and the two PathBuilder helpers feed
 * rotated offsets into a path's MoveTo and LineTo.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.Utils;

namespace WelreLio.CoreSys {
    public static partial class Geometry {

        /// <summary>
        /// Absolute tolerance used only by SegmentsIntersect to treat a cross product as zero. It
        /// is not scaled by segment length, so two segments of length 0.01 give a denominator of at
        /// most 0.0001 and are handled as parallel.
        /// </summary>
        const double Epsilon = 0.001;

        public static float DistanceTo(this PointF point,
            PointF other) {
            // Differences are taken in double and only the final root is narrowed to float; (0,0)
            // to (3,4) gives 5.
            double dx = point.X - other.X;
            double dy = point.Y - other.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public static bool IsInVerticalRange(this RectangleF rect,
            PointF point) {
            // Both bounds are inclusive and X is ignored, so a point on the top or bottom edge at
            // any horizontal position counts.
            return rect.Top <= point.Y &&
                   point.Y <= rect.Bottom;
        }

        public static WelreLio.CoreSys.Drawing.PathBuilder
            MoveToRotated(
                this WelreLio.CoreSys.Drawing.PathBuilder
                    path,
                float angle,
                PointF origin,
                float offsetX,
                float offsetY) {
            // RotatePoint reads only the Location of this 1x1 rectangle, so origin is the pivot.
            // Passing -angle makes the offset's polar angle grow by angle, which is the opposite
            // turn from the corner helpers. For example, origin (0,0), offset (1,0) and angle π/2
            // give about (0,1).
            var rotated = RotatePoint(
                new RectangleF(origin.X,
                    origin.Y, 1f, 1f),
                -angle,
                new PointF(
                    origin.X + offsetX,
                    origin.Y + offsetY));
            return path.MoveTo(rotated.X,
                rotated.Y);
        }

        public static WelreLio.CoreSys.Drawing.PathBuilder
            LineToRotated(
                this WelreLio.CoreSys.Drawing.PathBuilder
                    path,
                float angle,
                PointF origin,
                float offsetX,
                float offsetY) {
            // Uses the same pivot and turn as MoveToRotated; only the path call differs.
            var rotated = RotatePoint(
                new RectangleF(origin.X,
                    origin.Y, 1f, 1f),
                -angle,
                new PointF(
                    origin.X + offsetX,
                    origin.Y + offsetY));
            return path.LineTo(rotated.X,
                rotated.Y);
        }

        public static bool SpansVertically(this RectangleF rect,
            RectangleF other) {
            // True when the top and bottom of rect both fall within other's vertical range,
            // inclusive; horizontal positions play no part.
            return IsInVerticalRange(other, TopLeft(rect)) &&
                   IsInVerticalRange(other,
                       BottomRight(rect));
        }

        /// <summary>
        /// Only the two opposite corners are tested. The edges of container count as inside.
        /// </summary>
        public static bool IsInside(this RectangleF rect,
            RectangleF container) {
            // Horizontal bounds are compared directly, and vertical ones go through
            // IsInVerticalRange on two corners, so both axes use the same inclusive test.
            return container.Left <= rect.Left && rect.Right <= container.Right &&
                   IsInVerticalRange(container, TopLeft(rect)) &&
                   IsInVerticalRange(container, BottomRight(rect));
        }

        public static RectangleF Normalize(this RectangleF rect) {
            // Swaps edges so that width and height come out non-negative. X 10 with Width -4 has
            // Right 6, and the result has Left 6 and Width 4.
            var left = Math.Min(rect.Left,
                rect.Right);
            var right = Math.Max(rect.Left,
                rect.Right);
            var top = Math.Min(rect.Top,
                rect.Bottom);
            var bottom = Math.Max(rect.Top,
                rect.Bottom);
            return new RectangleF(left, top, right - left,
                bottom - top);
        }

        public static RectangleF Intersection(this RectangleF rect,
            RectangleF other) {
            // Normalizing first lets inputs with negative size be combined. When the rectangles do
            // not overlap, the result is not clamped: horizontal spans 0..5 and 8..10 give Left 8
            // and Width -3.
            rect = Normalize(rect);
            other = Normalize(other);
            var left = Math.Max(rect.Left,
                other.Left);
            var right = Math.Min(rect.Right,
                other.Right);
            var top = Math.Max(rect.Top,
                other.Top);
            var bottom = Math.Min(rect.Bottom,
                other.Bottom);

            return new RectangleF(left, top, right - left,
                bottom - top);
        }

        public static PointF Center(this RectangleF rect) {
            // Averages opposite edges, so a rectangle with negative size still yields its
            // geometric center.
            return new PointF((rect.Left +
                                rect.Right) / 2f,
                (rect.Top + rect.Bottom) / 2f);
        }

        public static RectangleF Translate(this RectangleF rect,
            PointF offset) {
            // Moves Location by offset and keeps the size unchanged.
            return new RectangleF(
                rect.Left + offset.X,
                rect.Top + offset.Y,
                rect.Width, rect.Height);
        }

        public static PointF Translate(this PointF point,
            float offsetX, float offsetY) {
            return new PointF(
                point.X + offsetX,
                point.Y + offsetY);
        }

        public static RectangleF Lerp(this RectangleF from,
            float amount, RectangleF to) {
            // Blends each edge rather than location and size. Amount is not clamped: 0 gives from,
            // 1 gives to, and other values extrapolate. Left 0..Right 10 blended halfway to Left
            // 20..Right 40 gives Left 10 and Width 15.
            float inverse = 1f - amount;
            float left = inverse * from.Left +
                                  amount * to.Left;
            float top;
            float right = inverse * from.Right +
                             amount * to.Right;
            top = inverse * from.Top +
                            amount *
                            to.Top;
            float bottom = inverse * from.Bottom +
                               amount * to.Bottom;
            return new RectangleF(left, top, right - left,
                bottom - top);
        }

        public static bool ContainsRotated(this RectangleF rect, PointF point,
            double angle, bool unused = false) {
            // Turns the point about rect.Location by adding angle, which is the inverse of
            // RotatePoint. This maps the point into the frame of the unrotated rect, so the test
            // matches the rectangle that the angle-taking corner helpers describe.
            var origin = rect.Location;
            float dx = point.X - origin.X;
            float dy = point.Y - origin.Y;
            double distance = Math.Sqrt(dx * dx + dy * dy);
            double rotatedAngle = Math.Atan2(dy, dx) + angle;
            var rotated = new PointF((float)(origin.X + distance * Math.Cos(rotatedAngle)),
                (float)(origin.Y + distance * Math.Sin(rotatedAngle)));
            return rect.Contains(rotated);
        }

        public static PointF TopLeft(this RectangleF rect) {
            return new PointF(rect.Left,
                rect.Top);
        }

        public static PointF TopRight(this RectangleF rect) {
            return new PointF(rect.Right,
                rect.Top);
        }

        public static PointF BottomLeft(this RectangleF rect) {
            return new PointF(rect.Left,
                rect.Bottom);
        }

        public static PointF BottomRight(this RectangleF rect) {
            return new PointF(rect.Right,
                rect.Bottom);
        }

        public static PointF RotatePoint(this RectangleF rect,
            double angle, PointF point) {
            // The pivot is rect.Location, and width and height are never read. The point is
            // converted to polar form about the pivot and angle is subtracted: pivot (0,0), point
            // (1,0) and angle π/2 give about (0,-1). A point equal to the pivot has distance 0 and
            // maps to itself.
            var origin = rect.Location;
            float dy = point.Y -
                       origin.Y;
            float dx = point.X -
                       origin.X;
            double distance = Math.Sqrt(dx * dx + dy * dy);
            double rotatedAngle = Math.Atan2(dy, dx) - angle;
            double x = distance * Math.Cos(rotatedAngle) +
                                        origin.X;
            double y = distance * Math.Sin(rotatedAngle) +
                                              origin.Y;
            return new PointF((float)x, (float)y);
        }

        public static PointF TopLeft(this RectangleF rect
            , double angle) {
            // The top-left corner is the pivot itself, so this result equals rect.Location for any
            // angle.
            return RotatePoint(rect, angle,
                new PointF(rect.Left,
                    rect.Top));
        }

        public static PointF TopRight(this RectangleF rect,
            double angle) {
            return RotatePoint(rect, angle,
                new PointF(rect.Right,
                    rect.Top));
        }

        public static PointF BottomLeft(this RectangleF rect,
            double angle) {
            return RotatePoint(rect, angle,
                new PointF(rect.Left,
                    rect.Bottom));
        }

        public static PointF BottomRight(this RectangleF rect,
            double angle) {
            return RotatePoint(rect, angle,
                new PointF(rect.Right,
                    rect.Bottom));
        }

        public static RectangleF RotatedBounds(this RectangleF rect,
            double angle) {
            // Returns the axis-aligned box around the four corners turned about Location. At angle
            // 0 it equals rect for non-negative sizes.
            PointF e = TopLeft(rect, angle);
            PointF s = TopRight(rect, angle);
            PointF bottomRight = BottomRight(rect, angle);
            PointF bottomLeft = BottomLeft(rect, angle);
            float left = MathUtils.Min(e.X,
                s.X, bottomRight.X,
                bottomLeft.X);
            float top = MathUtils.Min(e.Y,
                s.Y, bottomRight.Y,
                bottomLeft.Y);
            float right = MathUtils.Max(e.X,
                s.X, bottomRight.X,
                bottomLeft.X);
            float bottom = MathUtils.Max(e.Y,
                s.Y, bottomRight.Y,
                bottomLeft.Y);
            return RectangleF.FromLTRB(left, top, right, bottom);
        }

        public static System.Collections.Generic.List<PointF[]> Edges(
            this RectangleF rect) {
            // Edges come in the order top, right, bottom, left, each as a two-point array. The
            // bottom and left edges start at their left or top end, so consecutive arrays do not
            // walk the outline in one direction.
            var edges = new System.Collections.Generic.List<PointF[]>();
            edges.Add(new PointF[] { TopLeft(rect)
                , TopRight(rect) });
            edges.Add(new PointF[] { TopRight(rect),
                BottomRight(rect) });
            edges.Add(new PointF[] { BottomLeft(rect),
                BottomRight(rect) });
            edges.Add(new PointF[] { TopLeft(rect),
                BottomLeft(rect) });
            return edges;
        }

        public static System.Collections.Generic.List<PointF[]> Edges(
            this RectangleF rect, double angle) {
            // Uses the same order and endpoint layout as the unrotated overload, with each corner
            // turned about rect.Location.
            var edges = new System.Collections.Generic.List<PointF[]>();
            edges.Add(new PointF[] {
                TopLeft(rect, angle),
                TopRight(rect, angle)
            });
            edges.Add(new PointF[] {
                TopRight(rect, angle),
                BottomRight(rect, angle)
            });
            edges.Add(new PointF[] {
                BottomLeft(rect, angle),
                BottomRight(rect, angle)
            });
            edges.Add(new PointF[] {
                TopLeft(rect, angle),
                BottomLeft(rect, angle)
            });
            return edges;
        }

        /// <summary>
        /// Checks whether other, rotated by angle about its own Location, touches the axis-aligned
        /// rect. It first looks for a rotated corner inside rect, then for crossing edges, then for
        /// rect lying inside other.
        /// </summary>
        public static bool IntersectsRotated(this RectangleF rect,
            RectangleF other, double angle) {
            // An angle of exactly zero uses the axis-aligned intersection. Any result with a
            // nonzero width or height counts, so rectangles that share an edge can still report
            // true.
            if (angle == 0) {
                var intersection = rect;
                intersection.Intersect(other);
                if (intersection.Width != 0 ||
                    intersection.Height != 0) {
                    return true;
                }

                return false;
            }

            // First case: a corner of the rotated other lies inside rect.
            if (rect.Contains(TopLeft(
                    other, angle)) ||
                rect.Contains(TopRight(
                    other, angle)) ||
                rect.Contains(BottomLeft(
                    other, angle)) ||
                rect.Contains(BottomRight(
                    other, angle)))
                return true;
            // Second case: one of the rotated edges of other crosses one of the edges of rect,
            // giving 16 pairs in all.
            var otherEdges = Edges(other,
                angle);
            var rectEdges = Edges(rect);
            foreach (var otherEdge in otherEdges)
            foreach (var rectEdge in rectEdges)
                if (SegmentsIntersect(otherEdge[0], otherEdge[1],
                        rectEdge[0], rectEdge[1]))
                    return true;

            // Last case: rect lies wholly inside the rotated other, so no corner or edge test
            // fired. In that case any corner of rect is inside, so only the top-left one is mapped
            // through the inverse rotation and tested.
            if (ContainsRotated(other, TopLeft(rect), angle))
                return true;

            return false;
        }

        public static PointF BezierDerivative(PointF[] points,
            double t) {
            // Derivative of the cubic Bézier in Bernstein form. At t=0 it equals 3(P1 - P0), and
            // at t=1 it equals 3(P3 - P2). The array must hold at least four points.
            double inverse = 1 - t;
            float x = (float)(3 * inverse * inverse *
                (points[1].X -
                 points[0].X) + 6 * inverse *
                t *
                (points[2].X -
                 points[1].X) + 3 * t *
                t *
                (points[3].X -
                 points[2].X));
            float y = (float)(3 * inverse * inverse *
                (points[1].Y -
                 points[0].Y) + 6 * inverse *
                t *
                (points[2].Y -
                 points[1].Y) + 3 * t *
                t *
                (points[3].Y -
                 points[2].Y));
            return new PointF(x, y);
        }

        public static PointF BezierPoint(PointF[] points,
            double t) {
            // The cubic Bernstein weights (1-t)^3, 3(1-t)^2 t, 3(1-t)t^2 and t^3 sum to 1. At
            // t=0.5 they are 1/8, 3/8, 3/8 and 1/8, and t=0 or t=1 return P0 or P3.
            double inverse = 1 - t;
            float x =
                (float)(inverse * inverse * inverse *
                points[0].X + 3 * inverse *
                inverse * t *
                points[1].X + 3 * inverse *
                t * t *
                points[2].X + t * t *
                t * points[3].X);
            float y = (float)(inverse * inverse * inverse *
                points[0].Y + 3 * inverse *
                inverse * t *
                points[1].Y + 3 * inverse *
                t * t *
                points[2].Y + t * t *
                t * points[3].Y);
            return new PointF(x, y);
        }

        static bool SegmentsIntersect(PointF a1,
            PointF a2, PointF b1,
            PointF b2) {
            // numeratorA is the cross product of b's direction with a1 - b1 and is zero when a1
            // lies on b's line. numeratorB is zero when b1 lies on a's line.
            float numeratorA = (b2.X -
                            b1.X) *
                (a1.Y -
                 b1.Y) -
                (b2.Y -
                 b1.Y) *
                (a1.X -
                 b1.X);
            float numeratorB = (a2.X -
                                    a1.X) *
                (a1.Y -
                 b1.Y) -
                (a2.Y - a1.Y) *
                (a1.X -
                 b1.X);
            // Cross product of the two directions, which is zero for parallel segments.
            float denominator = (b2.Y -
                                    b1.Y) *
                (a2.X - a1.X) -
                (b2.X -
                 b1.X) *
                (a2.Y - a1.Y);
            //segments are not parallel
            if (!(-Epsilon < denominator && denominator < Epsilon)) {
                // ua is the fraction along a and ub the fraction along b where the lines cross.
                // Both must lie in 0..1 inclusive, so touching at an endpoint counts. For a
                // (0,0)-(2,2) and b (0,2)-(2,0), both equal -4/-8 = 0.5.
                float ua = numeratorA / denominator;
                float ub = numeratorB / denominator;

                if (0 <= ua && ua <= 1 && 0 <= ub && ub <= 1)
                    return true;
                return false;
            }

            // The segments are parallel, and a numerator near zero puts them on the same line, so
            // overlap is decided by projecting one segment onto the other. If a is a single point,
            // b becomes the reference so that the projection does not divide by a's zero length.
            if ((-Epsilon < numeratorA && numeratorA < Epsilon) || (-Epsilon < numeratorB && numeratorB < Epsilon)) {
                if (a1.Equals(a2))
                    return CollinearSegmentsOverlap(b1, b2, a1, a2);
                else
                    return CollinearSegmentsOverlap(a1, a2, b1, b2);
            }

            //no collision
            return false;
        }

        static bool UnitRangeOverlaps(float start, float end)
        {
            // Tests whether the interval between start and end, in either order, meets 0..1
            // inclusive. 1.2 and 0.5 clamp to 0.5..1 and overlap, while 1.2 and 3 clamp to 1.2..1
            // and do not.
            float low = Math.Min(start, end);
            float high = Math.Max(start, end);

            float clampedLow = Math.Max(0, low);
            float clampedHigh = Math.Min(1, high);

            if (clampedLow > clampedHigh) return false;

            return true;
        }

        static bool CollinearSegmentsOverlap(PointF a1, PointF a2, PointF b1, PointF b2)
        {
            float dx = a2.X - a1.X;
            float dy = a2.Y - a1.Y;

            float startDx = b1.X - a1.X;
            float startDy = b1.Y - a1.Y;


            float endDx = b2.X - a1.X;
            float endDy = b2.Y - a1.Y;

            // Expresses b's endpoints as fractions along a, dividing by whichever of a's
            // components is larger in magnitude to keep the divisor away from zero. With a
            // (0,0)-(10,0) and b (5,0)-(15,0), the fractions are 0.5 and 1.5, which overlap.
            float start = 0, end = 0;
            if (Math.Abs(dx) > Math.Abs(dy))
            {
                start = startDx / dx;
                end = endDx / dx;
            }
            else
            {
                start = startDy / dy;
                end = endDy / dy;
            }

            return UnitRangeOverlaps(start, end);
        }

        public static IEnumerable<PointF> FlattenBezier(PointF[] points)
        {
            // As an iterator, this method runs nothing until enumeration starts, so the points
            // array is read then rather than at the call.
            var dx1 = points[1].X - points[0].X;
            var dy1 = points[1].Y - points[0].Y;
            var dx2 = points[2].X - points[1].X;
            var dy2 = points[2].Y - points[1].Y;
            var dx3 = points[3].X - points[2].X;
            var dy3 = points[3].Y - points[2].Y;
            // The step count comes from the control polygon's length, which bounds the curve
            // length from above. It gives about one segment per 28.6 units with a floor of 4:
            // length 200 gives 7 segments, and length 50 gives 4.
            var length = Math.Sqrt(dx1 * dx1 + dy1 * dy1) + Math.Sqrt(dx2 * dx2 + dy2 * dy2) +
                                Math.Sqrt(dx3 * dx3 + dy3 * dy3);
            int segments = (int)(length * 0.035);
            if (segments < 4)
                segments = 4;
            double step = 1.0 / segments;
            // Endpoints are yielded straight from the array, so the output has segments + 1 points
            // and starts and ends exactly on P0 and P3.
            yield return points[0];
            for (int i = 1; i <= segments - 1; ++i)
                yield return BezierPoint(points, step * i);
            yield return points[3];
        }

    }
}
