// Gap: SizeMath zooms a size into bounds by a mode it names Fill or Fit, places it by a nine-way alignment of
// WelreLio.Data.Definitions, and takes the bounds' centre from GeometryHelper.GetCenter; none of these is declared
// anywhere. Members as SizeMath names them. Its twins (Core/Imaging/SizeHelper.cs, Graphics/Utilities/SizeHelper.cs,
// Graphics/Drawing/SizeHelper.cs, Graphics/Layout/SizeCalculator.cs and LayoutHelper.cs) name the same three otherwise and
// are pointed here by a using alias (and their alignment's full name).
namespace WelreLio.Core.Maths
{
    public enum ZoomMode
    {
        Fill,
        Fit,
    }

    public static class GeometryHelper
    {
        // The centre of a rectangle.
        public static CoreFx.System.Drawing.PointF GetCenter(CoreFx.System.Drawing.RectangleF rectangle) =>
            new CoreFx.System.Drawing.PointF(rectangle.X + rectangle.Width / 2f, rectangle.Y + rectangle.Height / 2f);
    }
}

namespace WelreLio.Data.Definitions
{
    public enum Alignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
    }
}
