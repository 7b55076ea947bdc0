// Stand-in for SkiaSharp.Views.Mac (SKCanvasView, SKGLView and the Apple conversions), which no registry serves for this
// platform. A view's DrawRect paints for real: it makes a raster SKSurface of the view's size and raises PaintSurface on it;
// with no OpenGL here, SKGLView paints the same way.
using System;
using AppKit;
using CoreGraphics;
using Foundation;

namespace SkiaSharp.Views.Mac
{
	public class SKPaintSurfaceEventArgs : EventArgs
	{
		public SKPaintSurfaceEventArgs (SKSurface surface, SKImageInfo info) { Surface = surface; Info = info; }
		public SKSurface Surface { get; }
		public SKImageInfo Info { get; }
	}

	public class SKPaintGLSurfaceEventArgs : EventArgs
	{
		public SKPaintGLSurfaceEventArgs (SKSurface surface, SKImageInfo info) { Surface = surface; Info = info; }
		public SKSurface Surface { get; }
		public SKImageInfo Info { get; }
	}

	public class SKCanvasView : NSView
	{
		public SKCanvasView () { }

		public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

		public override void DrawRect (CGRect dirtyRect) => SKViewPainter.Paint (this, (surface, info) => PaintSurface?.Invoke (this, new SKPaintSurfaceEventArgs (surface, info)));
	}

	public class SKGLView : NSView
	{
		public SKGLView () { }
		public SKGLView (CGRect frame) : base (frame) { }

		public event EventHandler<SKPaintGLSurfaceEventArgs> PaintSurface;

		// The GL backing is fitted to the view's size here; with no OpenGL each frame's surface is made at the view's size.
		public virtual void Reshape () { }

		public override void DrawRect (CGRect dirtyRect) => SKViewPainter.Paint (this, (surface, info) => PaintSurface?.Invoke (this, new SKPaintGLSurfaceEventArgs (surface, info)));
	}

	static class SKViewPainter
	{
		public static void Paint (NSView view, Action<SKSurface, SKImageInfo> paint)
		{
			var scale = (float)(view.Window?.BackingScaleFactor ?? 1);
			var info = new SKImageInfo (Math.Max (1, (int)(view.Bounds.Width * scale)), Math.Max (1, (int)(view.Bounds.Height * scale)));
			using (var surface = SKSurface.Create (info))
				paint (surface, info);
		}
	}

	public static class AppleExtensions
	{
		// Images travel as their encoded data (PNG) between NSImage and SkiaSharp.
		public static SKBitmap ToSKBitmap (this NSImage image)
		{
			var data = image?.AsTiff ();
			return data == null ? null : SKBitmap.Decode (data.ToArray ());
		}

		public static NSImage ToNSImage (this SKBitmap bitmap)
		{
			using (var image = SKImage.FromBitmap (bitmap))
			using (var png = image.Encode (SKEncodedImageFormat.Png, 100))
				return new NSImage (NSData.FromArray (png.ToArray ())) { Size = new CGSize (bitmap.Width, bitmap.Height) };
		}
	}
}
