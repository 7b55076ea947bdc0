// Stand-in for Xamarin.Mac's CoreGraphics geometry (CGPoint, CGSize, CGRect): values that compute for real. nfloat is
// System.Runtime.InteropServices.NFloat, as the .NET macOS SDK names it (a global using alias in the projects).
using System;

namespace CoreGraphics
{
	public struct CGPoint : IEquatable<CGPoint>
	{
		public nfloat X { get; set; }
		public nfloat Y { get; set; }

		public CGPoint (nfloat x, nfloat y) { X = x; Y = y; }

		public static readonly CGPoint Empty = default;

		public static bool operator == (CGPoint a, CGPoint b) => a.X == b.X && a.Y == b.Y;
		public static bool operator != (CGPoint a, CGPoint b) => !(a == b);
		public bool Equals (CGPoint other) => this == other;
		public override bool Equals (object obj) => obj is CGPoint p && this == p;
		public override int GetHashCode () => HashCode.Combine (X, Y);
		public override string ToString () => "{" + X + ", " + Y + "}";
	}

	public struct CGSize : IEquatable<CGSize>
	{
		public nfloat Width { get; set; }
		public nfloat Height { get; set; }

		public CGSize (nfloat width, nfloat height) { Width = width; Height = height; }
		public CGSize (double width, double height) : this ((nfloat)width, (nfloat)height) { }

		public static bool operator == (CGSize a, CGSize b) => a.Width == b.Width && a.Height == b.Height;
		public static bool operator != (CGSize a, CGSize b) => !(a == b);
		public bool Equals (CGSize other) => this == other;
		public override bool Equals (object obj) => obj is CGSize s && this == s;
		public override int GetHashCode () => HashCode.Combine (Width, Height);
		public override string ToString () => "{" + Width + ", " + Height + "}";
	}

	public struct CGRect : IEquatable<CGRect>
	{
		public CGPoint Location { get; set; }
		public CGSize Size { get; set; }

		public CGRect (nfloat x, nfloat y, nfloat width, nfloat height) { Location = new CGPoint (x, y); Size = new CGSize (width, height); }
		public CGRect (double x, double y, double width, double height) : this ((nfloat)x, (nfloat)y, (nfloat)width, (nfloat)height) { }
		public CGRect (CGPoint location, CGSize size) { Location = location; Size = size; }

		public nfloat X { get => Location.X; set => Location = new CGPoint (value, Y); }
		public nfloat Y { get => Location.Y; set => Location = new CGPoint (X, value); }
		public nfloat Width { get => Size.Width; set => Size = new CGSize (value, Height); }
		public nfloat Height { get => Size.Height; set => Size = new CGSize (Width, value); }
		public nfloat Left => X;
		public nfloat Top => Y;
		public nfloat Right => X + Width;
		public nfloat Bottom => Y + Height;

		public bool Contains (CGPoint point) => point.X >= X && point.X < Right && point.Y >= Y && point.Y < Bottom;

		public void Inflate (nfloat x, nfloat y)
		{
			Location = new CGPoint (X - x, Y - y);
			Size = new CGSize (Width + 2 * x, Height + 2 * y);
		}

		public static bool operator == (CGRect a, CGRect b) => a.Location == b.Location && a.Size == b.Size;
		public static bool operator != (CGRect a, CGRect b) => !(a == b);
		public bool Equals (CGRect other) => this == other;
		public override bool Equals (object obj) => obj is CGRect r && this == r;
		public override int GetHashCode () => HashCode.Combine (Location, Size);
		public override string ToString () => "{" + Location + ", " + Size + "}";
	}
}
