// Stand-in for Xamarin.Mac's CoreImage (CIImage, CIFilter, CIColorInvert), done on the served SkiaSharp: an image is a
// bitmap decoded from its data; the colour inversion inverts its pixels for real.
using System;
using CoreGraphics;
using Foundation;
using SkiaSharp;

namespace CoreImage
{
	public class CIImage : NSObject
	{
		internal CIImage (SKBitmap bitmap) { Bitmap = bitmap; }

		internal SKBitmap Bitmap { get; }

		public static CIImage FromData (NSData data) => data == null ? null : SKBitmap.Decode (data.ToArray ()) is SKBitmap b ? new CIImage (b) : null;

		internal CGImage ToCGImage () => new CGImage (Bitmap);
	}

	public class CIFilter : NSObject
	{
		public CIImage InputImage { get; set; }
		public virtual CIImage OutputImage => InputImage;
	}

	public class CIColorInvert : CIFilter
	{
		public override CIImage OutputImage {
			get {
				if (InputImage?.Bitmap == null)
					return null;
				var source = InputImage.Bitmap;
				var result = new SKBitmap (source.Width, source.Height, source.ColorType, source.AlphaType);
				for (int y = 0; y < source.Height; y++)
					for (int x = 0; x < source.Width; x++) {
						var c = source.GetPixel (x, y);
						result.SetPixel (x, y, new SKColor ((byte)(255 - c.Red), (byte)(255 - c.Green), (byte)(255 - c.Blue), c.Alpha));
					}
				return new CIImage (result);
			}
		}
	}
}
