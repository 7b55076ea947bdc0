// Gap: the names Geometry (WelreLio.CoreSys) calls and no file declares: the path it moves and draws lines along
// (WelreLio.CoreSys.Drawing.PathBuilder: MoveTo and LineTo, each giving the path back) and the smallest and largest of
// several values (WelreLio.Utils.MathUtils, handing on to WelreLio.Core.MathHelper, which the tutorial's hit areas call).
// The fuller PathBuilder (PathTriangle.cs in __xx_xxx_xx_xx_x__x__xx_, another namespace) cannot take its place: it is not built (its rectangle, point and path-command types stand nowhere).
using System.Collections.Generic;

namespace WelreLio.CoreSys.Drawing
{
    public class PathBuilder
    {
        private readonly List<(bool IsMove, float X, float Y)> _segments = new List<(bool IsMove, float X, float Y)>();

        public PathBuilder MoveTo(float x, float y)
        {
            _segments.Add((true, x, y));
            return this;
        }

        public PathBuilder LineTo(float x, float y)
        {
            _segments.Add((false, x, y));
            return this;
        }
    }
}

namespace WelreLio.Utils
{
    public static class MathUtils
    {
        public static float Min(params float[] values) => WelreLio.Core.MathHelper.Min(values);

        public static float Max(params float[] values) => WelreLio.Core.MathHelper.Max(values);
    }
}

// Gap: the tutorial's hit areas (Box, Poly) ask Geometry whether a point falls in a rounded rectangle and for the
// corners of a polygon in clockwise order; declared nowhere. With hollow set only the rim (within the corner radius of
// an edge) counts, as a hollow TriggerArea does.
namespace WelreLio.CoreSys
{
    public static partial class Geometry
    {
        public static bool RoundedRectangleContains(CoreFx.System.Drawing.Rectangle rect, System.Numerics.Vector2 point, float radius, bool hollow)
        {
            if (point.X < rect.Left || point.X > rect.Right || point.Y < rect.Top || point.Y > rect.Bottom)
                return false;
            // The nearest point of the rectangle shrunk by the radius: inside the rounded shape within radius of it.
            float cx = System.Math.Clamp(point.X, rect.Left + radius, System.Math.Max(rect.Left + radius, rect.Right - radius));
            float cy = System.Math.Clamp(point.Y, rect.Top + radius, System.Math.Max(rect.Top + radius, rect.Bottom - radius));
            float dx = point.X - cx, dy = point.Y - cy;
            if (dx * dx + dy * dy > radius * radius)
                return false;
            if (!hollow)
                return true;
            float edge = System.Math.Min(System.Math.Min(point.X - rect.Left, rect.Right - point.X), System.Math.Min(point.Y - rect.Top, rect.Bottom - point.Y));
            return edge <= radius;
        }

        public static IEnumerable<System.Numerics.Vector2> PoligonCw(System.Numerics.Vector2[] polygon)
        {
            // Shoelace sum: positive is clockwise on a screen whose y axis points down.
            double sum = 0;
            for (int i = 0; i < polygon.Length; i++)
            {
                System.Numerics.Vector2 a = polygon[i], b = polygon[(i + 1) % polygon.Length];
                sum += a.X * b.Y - b.X * a.Y;
            }
            return sum >= 0 ? polygon : System.Linq.Enumerable.Reverse(polygon);
        }
    }
}
