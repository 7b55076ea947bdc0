// Gap: the tutorial's hit areas (TriggerArea and its subclasses) take the mouse position as a Vector2 (the BCL's
// System.Numerics.Vector2: X, Y, new Vector2(x, y)), the pressed button as MouseButtons and the modifiers as Keys,
// from namespaces CoreFx.System.ComponentModel and CoreFx.System.Windows.Forms that no file declares; Poly takes the
// bounds of its corners with WelreLio.Core.MathHelper.Min/Max.
global using Vector2 = System.Numerics.Vector2;

namespace CoreFx.System.ComponentModel
{
}

namespace CoreFx.System.Windows.Forms
{
    public enum MouseButtons
    {
        None,
    }

    public enum Keys
    {
    }
}

namespace WelreLio.Core
{
    public static class MathHelper
    {
        public static float Min(params float[] values) => global::System.Linq.Enumerable.Min(values);

        public static float Max(params float[] values) => global::System.Linq.Enumerable.Max(values);
    }
}

// Gap: Box and Poly test the mouse position against their bounds with Rectangle.Contains(Vector2), which the
// CoreFx Rectangle does not hold: edges included.
namespace WelreLio.UI.Tutorial
{
    internal static class RectangleContains
    {
        public static bool Contains(this CoreFx.System.Drawing.Rectangle rect, Vector2 point) =>
            point.X >= rect.Left && point.X <= rect.Right && point.Y >= rect.Top && point.Y <= rect.Bottom;
    }
}
