// The project's own small geometry and colour types (namespace CoreFx.System.Drawing), written
// from their callers: floats for the F types and Rectangle, ints for Size and Point.
namespace CoreFx.System.Drawing
{
    public struct PointF
    {
        public PointF(float x, float y) { X = x; Y = y; }

        public float X { get; set; }
        public float Y { get; set; }

        public static PointF operator +(PointF p, SizeF s) => new PointF(p.X + s.Width, p.Y + s.Height);
        public static PointF operator -(PointF p, SizeF s) => new PointF(p.X - s.Width, p.Y - s.Height);
        public static bool operator ==(PointF a, PointF b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(PointF a, PointF b) => !(a == b);
        public override bool Equals(object obj) => obj is PointF p && p == this;
        public override int GetHashCode() => global::System.HashCode.Combine(X, Y);
        public override string ToString() => "{X=" + X + ",Y=" + Y + "}";
    }

    public struct SizeF
    {
        public static readonly SizeF Empty = new SizeF();

        public SizeF(float width, float height) { Width = width; Height = height; }

        public float Width { get; set; }
        public float Height { get; set; }

        public static bool operator ==(SizeF a, SizeF b) => a.Width == b.Width && a.Height == b.Height;
        public static bool operator !=(SizeF a, SizeF b) => !(a == b);
        public override bool Equals(object obj) => obj is SizeF s && s == this;
        public override int GetHashCode() => global::System.HashCode.Combine(Width, Height);
        public override string ToString() => "{Width=" + Width + ", Height=" + Height + "}";
    }

    public struct RectangleF
    {
        public static readonly RectangleF Empty = new RectangleF();

        public RectangleF(float x, float y, float width, float height) { X = x; Y = y; Width = width; Height = height; }
        public RectangleF(PointF location, SizeF size) : this(location.X, location.Y, size.Width, size.Height) { }

        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        /// <summary>Setting Left or Top moves the rectangle; setting Right or Bottom resizes it.</summary>
        public float Left { get => X; set => X = value; }
        public float Top { get => Y; set => Y = value; }
        public float Right { get => X + Width; set => Width = value - X; }
        public float Bottom { get => Y + Height; set => Height = value - Y; }

        public PointF Location { get => new PointF(X, Y); set { X = value.X; Y = value.Y; } }
        public SizeF Size { get => new SizeF(Width, Height); set { Width = value.Width; Height = value.Height; } }

        public static RectangleF FromLTRB(float left, float top, float right, float bottom) =>
            new RectangleF(left, top, right - left, bottom - top);

        public bool Contains(float x, float y) => X <= x && x < X + Width && Y <= y && y < Y + Height;
        public bool Contains(PointF point) => Contains(point.X, point.Y);
        public bool Contains(RectangleF rect) =>
            X <= rect.X && rect.X + rect.Width <= X + Width && Y <= rect.Y && rect.Y + rect.Height <= Y + Height;

        public bool IntersectsWith(RectangleF rect) =>
            rect.X < X + Width && X < rect.X + rect.Width && rect.Y < Y + Height && Y < rect.Y + rect.Height;

        /// <summary>The overlap of a and b; Empty when they do not overlap.</summary>
        public static RectangleF Intersect(RectangleF a, RectangleF b)
        {
            float left = global::System.Math.Max(a.X, b.X);
            float right = global::System.Math.Min(a.X + a.Width, b.X + b.Width);
            float top = global::System.Math.Max(a.Y, b.Y);
            float bottom = global::System.Math.Min(a.Y + a.Height, b.Y + b.Height);
            if (right >= left && bottom >= top)
                return new RectangleF(left, top, right - left, bottom - top);
            return Empty;
        }

        public void Intersect(RectangleF rect) => this = Intersect(rect, this);

        public static bool operator ==(RectangleF a, RectangleF b) =>
            a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;
        public static bool operator !=(RectangleF a, RectangleF b) => !(a == b);
        public override bool Equals(object obj) => obj is RectangleF r && r == this;
        public override int GetHashCode() => global::System.HashCode.Combine(X, Y, Width, Height);
        public override string ToString() => "{X=" + X + ",Y=" + Y + ",Width=" + Width + ",Height=" + Height + "}";
    }

    /// <summary>A rectangle whose Top and Left move it and whose Right and Bottom resize it.</summary>
    public struct Rectangle
    {
        public Rectangle(float x, float y, float width, float height) { X = x; Y = y; Width = width; Height = height; }

        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public float Left { get => X; set => X = value; }
        public float Top { get => Y; set => Y = value; }
        public float Right { get => X + Width; set => Width = value - X; }
        public float Bottom { get => Y + Height; set => Height = value - Y; }

        public override string ToString() => "{X=" + X + ",Y=" + Y + ",Width=" + Width + ",Height=" + Height + "}";
    }

    public struct Size
    {
        public Size(int width, int height) { Width = width; Height = height; }

        public int Width { get; set; }
        public int Height { get; set; }

        public static bool operator ==(Size a, Size b) => a.Width == b.Width && a.Height == b.Height;
        public static bool operator !=(Size a, Size b) => !(a == b);
        public override bool Equals(object obj) => obj is Size s && s == this;
        public override int GetHashCode() => global::System.HashCode.Combine(Width, Height);
        public override string ToString() => "{Width=" + Width + ", Height=" + Height + "}";
    }

    public struct Point
    {
        public Point(int x, int y) { X = x; Y = y; }

        public int X { get; set; }
        public int Y { get; set; }

        public static bool operator ==(Point a, Point b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(Point a, Point b) => !(a == b);
        public override bool Equals(object obj) => obj is Point p && p == this;
        public override int GetHashCode() => global::System.HashCode.Combine(X, Y);
        public override string ToString() => "{X=" + X + ",Y=" + Y + "}";
    }

    /// <summary>An ARGB colour; Empty is the unset colour (all zero).</summary>
    public struct Color
    {
        private readonly uint _argb;

        private Color(uint argb) { _argb = argb; }

        public byte A => (byte)(_argb >> 24);
        public byte R => (byte)(_argb >> 16);
        public byte G => (byte)(_argb >> 8);
        public byte B => (byte)_argb;

        public static bool operator ==(Color a, Color b) => a._argb == b._argb;
        public static bool operator !=(Color a, Color b) => !(a == b);
        public override bool Equals(object obj) => obj is Color c && c == this;
        public override int GetHashCode() => (int)_argb;
    }
}
