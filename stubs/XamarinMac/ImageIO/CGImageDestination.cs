// Stand-in for Xamarin.Mac's ImageIO.CGImageDestination and MobileCoreServices.UTType: images added to a destination are
// written to its file on Close, as PNG, through the served SkiaSharp.
using System;
using System.Collections.Generic;
using System.IO;
using CoreGraphics;
using Foundation;
using SkiaSharp;

namespace ImageIO
{
	public class CGImageDestinationOptions
	{
	}

	public class CGImageDestination : IDisposable
	{
		readonly string path;
		readonly List<CGImage> images = new List<CGImage> ();

		CGImageDestination (string path) { this.path = path; }

		public static CGImageDestination Create (NSUrl url, string typeIdentifier, int imageCount) => url?.Path == null ? null : new CGImageDestination (url.Path);

		public void AddImage (CGImage image, CGImageDestinationOptions options = null) => images.Add (image);

		public bool Close ()
		{
			var bitmap = images.Count > 0 ? images [0].Bitmap : null;
			if (bitmap == null)
				return false;
			using (var image = SKImage.FromBitmap (bitmap))
			using (var data = image.Encode (SKEncodedImageFormat.Png, 100))
				File.WriteAllBytes (path, data.ToArray ());
			return true;
		}

		public void Dispose () { }
	}
}

namespace MobileCoreServices
{
	public static class UTType
	{
		public static readonly Foundation.NSString PNG = new Foundation.NSString ("public.png");
	}
}
