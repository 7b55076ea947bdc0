// Stand-in for CSharpMath (LaTeX maths painting): the padding the painter keeps free around its box.
namespace CSharpMath.Structures
{
    public readonly struct Thickness
    {
        public float Left { get; }
        public float Top { get; }
        public float Right { get; }
        public float Bottom { get; }
    }
}
