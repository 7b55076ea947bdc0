/*
 * Loads images into WPF ImageSource objects for ImageManagerBase through three routes: a caller's
 * stream, a file path, and a GDI bitmap converted on the application dispatcher thread. Each route
 * builds an ImageData that is filled in and marked IsLoaded only when a bitmap was obtained.
 * Decoded frames from the stream and file routes pass through ApplyOrientation, which rotates them
 * by the metadata orientation value. Resize, ApplyBackground and GetAverageColor all draw into a
 * DrawingVisual, render it into a frozen 96 DPI RenderTargetBitmap and work from that copy.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WelreLio.Common.Diagnostics;
using WelreLio.Rendering;
using WelreLio.Rendering.Images;
using CoreFx.System.Drawing;

namespace WelreLio.Imaging
{
	internal class BitmapImageLoader : ImageManagerBase<ImageSource>
	{
		/// <summary>
		/// The logger name is built by Decode when the type initializes.
		/// </summary>
		private static readonly ILogger Logger = LogManager.GetLogger(Decode("\\gs_VJ[Wn\u0010';8\u000C\u001D\u0002V>öýºßÐÈÇÞÐ¢â\u0084³\u008F\u008C\u0080\u0081\u008ELar}DeNX\\#. ", ""));

		protected override ImageData<ImageSource> LoadFromStream(Stream stream)
		{
			// No exception is caught here, so a stream that cannot be decoded fails the call,
			// unlike LoadFromFile.
			var bitmapImage = DecodeBitmap(stream);
			var result = new ImageData<ImageSource>();
			if (bitmapImage != null)
			{
				result.Source = bitmapImage;
				result.IsLoaded = true;
				// Size is in pixels, not device-independent units.
				result.Size = new SizeF(bitmapImage.PixelWidth, bitmapImage.PixelHeight);
				result.BitsPerPixel = bitmapImage.Format.BitsPerPixel;
			}
			return result;
		}

		static string Decode(string value, string key)
		{
			// The seed is the sum of the first four key characters, truncated to a char.
			char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Each character is XORed with (seed + 7i) mod 255, so running Decode again with
				// the same key restores the input. For example, seed 400 at i = 2 gives (400 + 14)
				// % 255 = 159.
				chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new String(chars);
		}

		protected override ImageData<ImageSource> LoadFromFile(string path)
		{
			BitmapSource bitmapImage = null;
			ImageData<ImageSource> result = new ImageData<ImageSource>();
			try
			{
				BitmapSource source = null;
				// OnLoad makes the decoder read all pixels before the stream is disposed, so the
				// frame stays usable after the block. IgnoreImageCache forces a fresh read from
				// disk.
				using (var stream = File.OpenRead(path))
				{
					var decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.IgnoreImageCache, BitmapCacheOption.OnLoad);
					source = ApplyOrientation(decoder.Frames[0]);
				}

				bitmapImage = source;
				// Freezing makes the bitmap immutable, so other threads can use it.
				bitmapImage.Freeze();
			}
			catch (NotSupportedException)
			{
				// Only this exception and the two after it are handled. Each one logs the path and
				// leaves the result unloaded, and any other exception reaches the caller.
				Logger.Log(MessageFormatter.Format(Decode("\u0080º¨°\u009F\u0081\u0088ouzpxfRR]O2$;5B\n\u0011\u0002\u0019íø³îÓÑÆØÚä¿½ù\u008C\u0088\u008F\u0091ÜFbftAWgX]$/q\u0003$V\u0010)", ""), new object[] { path }), 46);
				bitmapImage = null;
			}
			catch (FileNotFoundException)
			{
				Logger.Log(MessageFormatter.Format(Decode("\u00A0\u0084\u0098\u009EMee^pSCP~:*5'*\u000C\u0003\u001DZâéúñõÐ\u008BÆË¹®\u00A0²ü\u0097\u0085Ñ\u0094ofj5^J^\\YO\u000F 5<\u0007I+\u000CNøÑ", "n\u0092Ù\u000CÀ\u00A0ë÷pi"), new object[] { path }), 49);
				bitmapImage = null;
			}
			catch (DirectoryNotFoundException)
			{
				Logger.Log(MessageFormatter.Format(Decode("vP2\"-!3\u0011\u0013?\u0017\u000BÀâáõÆìÈÔÛµ¸ºµ\u008FÈ\u008C\u0097\u0088bdg:UZV_S#k&6@\u000B\u0001\u0014\u0018£ÈøìòÇÝýÖ£®µ÷\u0085\u009EÜ\u008E§", "|ûÎê\u000C3\u0017ÐîÖu("), new object[] { path }), 52);
				bitmapImage = null;
			}
			if (bitmapImage != null)
			{
				result.Source = bitmapImage;
				result.IsLoaded = true;
				result.Size = new SizeF(bitmapImage.PixelWidth, bitmapImage.PixelHeight);
				result.BitsPerPixel = bitmapImage.Format.BitsPerPixel;
			}

			return result;
		}

		BitmapSource ApplyOrientation(BitmapSource source)
		{

			// Stays null when there is no metadata or when the query result is not a ushort.
			ushort? orientation = null;

			if (source.Metadata != null)
			{
				source.Metadata.Freeze();
				orientation = (source.Metadata.Clone() as BitmapMetadata).GetQuery(Decode("", "ú\\ ò")) as ushort?;
			}

			// A missing value or the value 1 returns the source untouched.
			if (orientation != null && orientation != 1)
			{
				//Handled conversion image rotation by exif.orientation
				int angle = 0;
				// Any value other than 3, 6 or 8 leaves angle at 0, so a TransformedBitmap with no
				// rotation is still created. For example, 6 becomes a 90 degree rotation.
				switch (orientation)
				{
					case 3: //normal rotation by 180 degree
						angle = 180;
						break;
					case 6: //rotate 90 degree
						angle = 90;
						break;
					case 8: //rotate 270 degree
						angle = 270;
						break;
				}
				// For 90 and 270 degrees the result swaps width and height, so the callers'
				// PixelWidth and PixelHeight match the rotated image.
				source = new TransformedBitmap(source, new RotateTransform(angle));
			}
			return source;
		}

		protected override ImageData<ImageSource> LoadWithGdi(string path)
		{
			ImageSource imageSource = null;

			Logger.Log(MessageFormatter.Format(Decode("þÖ¡£§»»Ã¨\u0098\u008Cmf~\\qBMT\u0018d=})\u0006", "ò*£ñU¬s§*"), new object[] { path }), 102);

			ImageData<ImageSource> imageSource2 = null;

			// Invoke blocks until the lambda finishes, so imageSource2 is set before the return,
			// and exceptions from loading or converting pass through to the caller.
			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				int size = 0;
				using (var bitmap = BitmapLoader.Load(path))
				{
					// The pixel depth is read before the bitmap is disposed at the end of the
					// using block.
					size = System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat);

					imageSource = BitmapConverter.ToImageSource(
						bitmap
						);
				}
				imageSource2 = new ImageData<ImageSource>();
				if (imageSource!=null)
				{
					imageSource2.Source = imageSource;
					imageSource2.IsLoaded = true;
					// Unlike the other routes, Size here uses Width and Height in
					// device-independent units, which equal pixels only at 96 DPI.
					imageSource2.Size = new SizeF(
						(float)imageSource.Width,
						(float)imageSource.Height
					);
					imageSource2.BitsPerPixel = size;
				}
			}));

			return imageSource2;
		}

		private BitmapSource DecodeBitmap(Stream stream)
		{
			// The stream is not disposed here, so the caller keeps ownership of it.
			BitmapDecoder decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
			return ApplyOrientation(decoder.Frames[0]);
		}

		/// <summary>
		/// Stretches the image into the target rectangle without keeping its aspect ratio.
		/// Fractional sizes are truncated, so a width of 99.7 gives 99 pixels.
		/// </summary>
		protected override ImageSource Resize(ImageSource image, SizeF size)
		{
			var drawingVisual = new DrawingVisual();
			Rect rect = new Rect(0, 0, size.Width, size.Height);
			using (var drawingContext = drawingVisual.RenderOpen())
			{
				drawingContext.DrawImage(image, rect);
			}

			var resizedImage = new RenderTargetBitmap(
				(int)size.Width, (int)size.Height, // Choose your own resolution
				96, 96, // Let's stick to the default 96 DPI
				PixelFormats.Default
				);
			resizedImage.Render(drawingVisual);
			resizedImage.Freeze();
			return resizedImage;
		}

		protected override ImageSource ApplyBackground(ImageSource image, StageColor background)
		{
			var drawingVisual = new DrawingVisual();
			using (var drawingContext = drawingVisual.RenderOpen())
			{
				Rect rect = new Rect(0, 0, (int)image.Width, (int)image.Height);
				var brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(background.A, background.R, background.G, background.B));
				// The background is drawn first and the image over it, so transparent areas take
				// the background color.
				drawingContext.DrawRectangle(brush, null, rect);
				drawingContext.DrawImage(image, rect);
			}

			var result = new RenderTargetBitmap(
				(int)image.Width, (int)image.Height,
				96, 96,
				PixelFormats.Default
				);
			result.Render(drawingVisual);
			result.Freeze();
			return result;
		}

		public override StageColor GetAverageColor(ImageKey key)
		{
			return GetAverageColor(base.GetImageSource(key));
		}

		/// <summary>
		/// Shrinks the image to 10 by 10 pixels and returns the alpha-weighted mean of their
		/// colors. A null image returns StageColor.Empty.
		/// </summary>
		public override StageColor GetAverageColor(ImageSource image)
		{
			if (image == null)
				return StageColor.Empty;

			int width = 10;
			int height = 10;
			var drawingVisual = new DrawingVisual();
			using (var drawingContext = drawingVisual.RenderOpen())
			{
				Rect rect = new Rect(0, 0, width, height);
				drawingContext.DrawImage(image, rect);
			}
			var sample = new RenderTargetBitmap(
				width, height,
				96, 96,
				PixelFormats.Pbgra32
				);
			sample.Render(drawingVisual);
			sample.Freeze();

			long red = 0;
			long green = 0;
			long blue = 0;
			long alpha = 0;

			int pixelCount = width * height;
			var pixels = new byte[pixelCount * 4];
			// The stride is 40 bytes per row, and Pbgra32 stores each pixel as blue, green, red,
			// alpha.
			sample.CopyPixels(pixels, width * 4, 0);

			for (int i = 0; i < pixelCount; i++)
			{
				int a = pixels[i * 4 + 3];
				// Weighting by alpha means transparent pixels add nothing. For example, red 200 at
				// alpha 255 plus any pixel at alpha 0 averages to 200.
				red += pixels[i * 4 + 2] * a;
				green += pixels[i * 4 + 1] * a;
				blue += pixels[i * 4] * a;
				alpha += a;
			}

			// Returns Empty when every sampled pixel is fully transparent, which also avoids
			// dividing by zero.
			if (alpha == 0)
				return StageColor.Empty;

			return StageColor.FromRgb((int)(red / alpha), (int)(green / alpha), (int)(blue / alpha));
		}
	}
}
