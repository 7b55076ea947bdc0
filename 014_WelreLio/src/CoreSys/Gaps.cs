// Gap: the names Geometry (WelreLio.CoreSys) calls and no file declares: the path it moves and draws lines along
// (WelreLio.CoreSys.Drawing.PathBuilder: MoveTo and LineTo, each giving the path back) and the smallest and largest of
// several values (WelreLio.Utils.MathUtils, handing on to WelreLio.Core.MathHelper, which the tutorial's hit areas call).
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
