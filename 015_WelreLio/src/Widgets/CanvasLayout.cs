// Gap: the canvases place their children through CanvasLayout under several verbs (set bounds, fit,
// fill, place); each one puts the child at the given rectangle of its canvas.
using Xwt;

namespace WelreLio
{
    public static class CanvasLayout
    {
        public static void SetChildBounds(Canvas canvas, Widget child, Rectangle bounds) => canvas.SetChildBounds(child, bounds);
        public static void SetBounds(Canvas canvas, Widget child, Rectangle bounds) => SetChildBounds(canvas, child, bounds);
        public static void FitChild(Canvas canvas, Widget child, Rectangle bounds) => SetChildBounds(canvas, child, bounds);
        public static void FillChild(Canvas canvas, Widget child, Rectangle bounds) => SetChildBounds(canvas, child, bounds);
        public static void Fill(Canvas canvas, Widget child, Rectangle bounds) => SetChildBounds(canvas, child, bounds);
        public static void Place(Canvas canvas, Widget child, Rectangle bounds) => SetChildBounds(canvas, child, bounds);
        public static void PlaceChild(this Canvas canvas, Widget child, Rectangle bounds) => SetChildBounds(canvas, child, bounds);
        public static void Layout(Canvas canvas, Widget child, Rectangle bounds) => SetChildBounds(canvas, child, bounds);
        public static void AddChild(Canvas canvas, Widget child) => canvas.AddChild(child);

        public static void Clear(Widget container)
        {
            if (container is Canvas canvas)
                canvas.Clear();
            else if (container is Box box)
                box.Clear();
        }
    }
}
