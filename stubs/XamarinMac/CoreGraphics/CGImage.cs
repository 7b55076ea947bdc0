// Stand-in for Xamarin.Mac's CoreGraphics image types (CGColor, CGImage, CGContext): values the code hands on; nothing is drawn.
using System;

namespace CoreGraphics
{
	public class CGColor : IDisposable
	{
		public CGColor (nfloat red, nfloat green, nfloat blue, nfloat alpha) { Components = new[] { red, green, blue, alpha }; }
		public nfloat[] Components { get; }
		public nfloat Alpha => Components [3];
		public void Dispose () { }
	}

	public class CGImage : IDisposable
	{
		public CGImage (nint width, nint height) { Width = width; Height = height; }
		public nint Width { get; }
		public nint Height { get; }
		public void Dispose () { }
	}

	public class CGContext : IDisposable
	{
		public void Dispose () { }
	}
}
