// Stand-in for Xamarin.Mac's CoreGraphics image types (CGImage, CGContext): values the code hands on; nothing is drawn.
using System;

namespace CoreGraphics
{
	// An image is a SkiaSharp bitmap; one from a native handle (a display capture) has no pixels here.
	public class CGImage : IDisposable
	{
		public CGImage (IntPtr handle) { }
		internal CGImage (SkiaSharp.SKBitmap bitmap) { Bitmap = bitmap; }
		internal SkiaSharp.SKBitmap Bitmap { get; }
		public void Dispose () { }
	}

	public class CGContext : IDisposable
	{
		public void Dispose () { }

		// No window server: the colours set are kept, the strokes and fills draw nothing.
		public (nfloat Red, nfloat Green, nfloat Blue, nfloat Alpha) StrokeColor { get; private set; }
		public (nfloat Red, nfloat Green, nfloat Blue, nfloat Alpha) FillColor { get; private set; }

		public void SetStrokeColor (nfloat red, nfloat green, nfloat blue, nfloat alpha) => StrokeColor = (red, green, blue, alpha);
		public void SetFillColor (nfloat red, nfloat green, nfloat blue, nfloat alpha) => FillColor = (red, green, blue, alpha);
		public void StrokeRectWithWidth (CGRect rect, nfloat width) { }
		public void FillRect (CGRect rect) { }
	}
}
