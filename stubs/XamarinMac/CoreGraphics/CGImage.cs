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
		public nint Width => Bitmap?.Width ?? 0;
		public nint Height => Bitmap?.Height ?? 0;
		public void Dispose () { }
	}

	public class CGContext : IDisposable
	{
		public void Dispose () { }
	}
}
