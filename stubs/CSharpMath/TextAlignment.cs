// Stand-in for CSharpMath (LaTeX maths painting): where the painter places its box on the canvas.
namespace CSharpMath.Rendering.FrontEnd
{
    /// <summary>
    /// Placement of the painted box inside the canvas; flags combine (Bottom | Right == BottomRight == 10).
    /// </summary>
    [System.Flags]
    public enum TextAlignment
    {
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        TopLeft = Top | Left,
        BottomRight = Bottom | Right,
    }
}
