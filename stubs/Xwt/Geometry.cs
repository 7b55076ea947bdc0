// Stand-in for the Xwt UI toolkit (headless): points, sizes, rectangles and spacings that compute for real.
using System;
using System.Globalization;

namespace Xwt
{
	public struct Point : IEquatable<Point>
	{
		public static readonly Point Zero = new Point ();

		public double X { get; set; }
		public double Y { get; set; }

		public Point (double x, double y) : this ()
		{
			X = x;
			Y = y;
		}

		public static bool operator == (Point a, Point b) => a.X == b.X && a.Y == b.Y;
		public static bool operator != (Point a, Point b) => !(a == b);

		public bool Equals (Point other) => this == other;
		public override bool Equals (object o) => o is Point p && this == p;
		public override int GetHashCode () => HashCode.Combine (X, Y);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "{{X={0} Y={1}}}", X, Y);
	}

	public struct Size : IEquatable<Size>
	{
		public static readonly Size Zero = new Size ();

		public double Width { get; set; }
		public double Height { get; set; }

		public Size (double width, double height) : this ()
		{
			Width = width;
			Height = height;
		}

		public static Size operator * (Size s, double f) => new Size (s.Width * f, s.Height * f);
		public static bool operator == (Size a, Size b) => a.Width == b.Width && a.Height == b.Height;
		public static bool operator != (Size a, Size b) => !(a == b);

		public bool Equals (Size other) => this == other;
		public override bool Equals (object o) => o is Size s && this == s;
		public override int GetHashCode () => HashCode.Combine (Width, Height);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "{{Width={0} Height={1}}}", Width, Height);
	}

	public struct Rectangle : IEquatable<Rectangle>
	{
		public static readonly Rectangle Zero = new Rectangle ();

		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }

		public Rectangle (double x, double y, double width, double height) : this ()
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public Rectangle (Point loc, Size sz) : this (loc.X, loc.Y, sz.Width, sz.Height)
		{
		}

		public static Rectangle FromLTRB (double left, double top, double right, double bottom)
			=> new Rectangle (left, top, right - left, bottom - top);

		public double Left { get => X; set { Width += X - value; X = value; } }
		public double Top { get => Y; set { Height += Y - value; Y = value; } }
		public double Right { get => X + Width; set => Width = value - X; }
		public double Bottom { get => Y + Height; set => Height = value - Y; }

		public Point Location { get => new Point (X, Y); set { X = value.X; Y = value.Y; } }
		public Size Size { get => new Size (Width, Height); set { Width = value.Width; Height = value.Height; } }
		public Point Center => new Point (X + Width / 2, Y + Height / 2);
		public bool IsEmpty => Width <= 0 || Height <= 0;

		public bool Contains (double x, double y) => x >= Left && x < Right && y >= Top && y < Bottom;
		public bool Contains (Point p) => Contains (p.X, p.Y);
		public bool Contains (Rectangle r) => r.Left >= Left && r.Right <= Right && r.Top >= Top && r.Bottom <= Bottom;

		public Rectangle Intersect (Rectangle r) => Intersect (this, r);
		public static Rectangle Intersect (Rectangle a, Rectangle b)
		{
			double l = Math.Max (a.Left, b.Left), t = Math.Max (a.Top, b.Top);
			double r = Math.Min (a.Right, b.Right), bt = Math.Min (a.Bottom, b.Bottom);
			return r < l || bt < t ? Zero : FromLTRB (l, t, r, bt);
		}

		public Rectangle Union (Rectangle r) => Union (this, r);
		public static Rectangle Union (Rectangle a, Rectangle b)
			=> FromLTRB (Math.Min (a.Left, b.Left), Math.Min (a.Top, b.Top), Math.Max (a.Right, b.Right), Math.Max (a.Bottom, b.Bottom));

		public Rectangle Inflate (double width, double height) => new Rectangle (X - width, Y - height, Width + width * 2, Height + height * 2);
		public Rectangle Inflate (Size s) => Inflate (s.Width, s.Height);
		public Rectangle Round () => FromLTRB (Math.Round (Left), Math.Round (Top), Math.Round (Right), Math.Round (Bottom));

		public static bool operator == (Rectangle a, Rectangle b) => a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;
		public static bool operator != (Rectangle a, Rectangle b) => !(a == b);

		public bool Equals (Rectangle other) => this == other;
		public override bool Equals (object o) => o is Rectangle r && this == r;
		public override int GetHashCode () => HashCode.Combine (X, Y, Width, Height);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "{{X={0} Y={1} Width={2} Height={3}}}", X, Y, Width, Height);
	}

	/// <summary>Space around a widget (margin, padding).</summary>
	public struct WidgetSpacing : IEquatable<WidgetSpacing>
	{
		public double Left { get; set; }
		public double Top { get; set; }
		public double Right { get; set; }
		public double Bottom { get; set; }

		public WidgetSpacing (double left = 0, double top = 0, double right = 0, double bottom = 0) : this ()
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public double HorizontalSpacing => Left + Right;
		public double VerticalSpacing => Top + Bottom;

		public static implicit operator WidgetSpacing (double value) => new WidgetSpacing (value, value, value, value);

		public static bool operator == (WidgetSpacing a, WidgetSpacing b) => a.Left == b.Left && a.Top == b.Top && a.Right == b.Right && a.Bottom == b.Bottom;
		public static bool operator != (WidgetSpacing a, WidgetSpacing b) => !(a == b);
		public bool Equals (WidgetSpacing other) => this == other;
		public override bool Equals (object o) => o is WidgetSpacing w && this == w;
		public override int GetHashCode () => HashCode.Combine (Left, Top, Right, Bottom);
	}
}
