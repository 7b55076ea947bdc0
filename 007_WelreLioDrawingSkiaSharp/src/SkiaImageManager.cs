/*
 * Implements the Skia side of the image manager base: loading bitmaps from files, streams or the
 * injected native loader, resizing, drawing a rounded colored background behind an image and
 * computing an alpha-weighted average color. Load results carry the bitmap with a display size and
 * bits per pixel, and native loads cap only that reported size at 64 pixels.
 */
using System.IO;
using WelreLio.Sys.Logging;
using SkiaSharp;
using CoreFx.System.Drawing;
using WelreLio;
using WelreLio.Graphics;
using WelreLio.Graphics.Images;
using WelreLio.SkiaCommon;
using System;

namespace WelreLio.Drawing.SkiaSharp;

public sealed class SkiaImageManager : ImageManagerBase<SKBitmap>
{
	private ISkiaNativeImageLoader nativeImageLoader;

	public const int MaxIconSize = 64;

	private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("", ""));

	private SKPaint backgroundPaint = new SKPaint
	{
		IsAntialias = true
	};

	private static readonly SKColor TransparentColor = new SKColor(0, 0, 0, 0);

	public SkiaImageManager(ISkiaNativeImageLoader nativeImageLoader)
	{
		this.nativeImageLoader = nativeImageLoader;
	}

	public override ArgbColor GetAverageColor(SKBitmap bitmap)
	{
		if (bitmap == null)
		{
			return ArgbColor.Empty;
		}
		// The source is scaled into a 10x10 scratch bitmap, so averaging costs 100 pixel reads at
		// any image size.
		int num = 10;
		int num2 = 10;
		using (SKBitmap sKBitmap = new SKBitmap(num, num2))
		{
			using (SKCanvas sKCanvas = new SKCanvas(sKBitmap))
			{
				sKCanvas.DrawColor(TransparentColor, SKBlendMode.Src);
				sKCanvas.DrawBitmap(bitmap, new SKRect(0f, 0f, bitmap.Width, bitmap.Height), new SKRect(0f, 0f, num, num2));
				long r = 0L;
				long b = 0L;
				long g = 0L;
				long a = 0L;
				for (int i = 0; i < num; i++)
				{
					for (int j = 0; j < num2; j++)
					{
						SKColor pixel = sKBitmap.GetPixel(i, j);
						// Each channel is weighted by alpha: a red pixel at alpha 255 and a blue
						// one at alpha 85 give r=65025, b=21675, a=340, so the result is (191, 0,
						// 63).
						int alpha = pixel.Alpha;
						r += pixel.Red * alpha;
						g += pixel.Green * alpha;
						b += pixel.Blue * alpha;
						a += alpha;
					}
				}
				// A fully transparent image leaves a at 0; clamping it to 1 avoids division by
				// zero and yields black.
				if (a < 1L)
				{
					a = 1L;
				}
				return ArgbColor.FromRgb((int)(r / a), (int)(g / a), (int)(b / a));
			}
		}
	}

	private static string DecodeString(string encoded, string key)
	{
		if (key.Length < 4) return encoded;
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = encoded.ToCharArray();
		for (int num = 0; num < array.Length; num++)
		{
			array[num] = (char)(array[num] ^ (c + num * 7) % 255);
		}
		return new string(array);
	}

	public override ArgbColor GetAverageColor(ImageReference image)
	{
		return GetAverageColor(base.GetNativeImage(image));
	}

	protected override SKBitmap AddBackground(SKBitmap bitmap, ArgbColor color)
	{
		SKBitmap sKBitmap = new SKBitmap(bitmap.Width, bitmap.Height);
		using (SKCanvas sKCanvas = new SKCanvas(sKBitmap))
		{
			sKCanvas.DrawColor(TransparentColor, SKBlendMode.Src);
			backgroundPaint.Color = SkiaConversionExtensions.ToSKColor(color);
			// Corner radii are a fifth of each side with integer division, so a 64x64 bitmap gets
			// radius 12; the bitmap is then drawn unscaled at the origin over the rounded fill.
			sKCanvas.DrawRoundRect(new SKRect(0f, 0f, bitmap.Width, bitmap.Height), new SKSize(bitmap.Width / 5, bitmap.Height / 5), backgroundPaint);
			sKCanvas.DrawBitmap(bitmap, 0f, 0f);
		}
		return sKBitmap;
	}

	protected override ImageLoadResult<SKBitmap> LoadNativeImage(string name)
	{
		SKBitmap val = nativeImageLoader.LoadImage(name);
		if (val != null)
		{
			// Only the reported Size is scaled so the longer side is at most 64; the bitmap itself
			// stays at full size. A 128x64 image gives factor 0.5 and Size 64x32.
			float num = Math.Max(val.Width, val.Height);
			float num2 = 1f;
			if (num > 64f)
			{
				num2 = 64f / num;
			}
			return new ImageLoadResult<SKBitmap>
			{
				Success = true,
				Image = val,
				Size = new SizeF(val.Width * num2, val.Height * num2),
				BitsPerPixel = (int)(val.BytesPerPixel * 8L)
			};
		}
		return new ImageLoadResult<SKBitmap>
		{
			Success = false
		};
	}

	protected override ImageLoadResult<SKBitmap> LoadFromFile(string path)
	{
		// A path that is not an existing file is handed to the native loader as an image name.
		if (!File.Exists(path))
		{
			return LoadNativeImage(path);
		}
		using Stream input = new FileStream(path, FileMode.Open, FileAccess.Read);
		return LoadFromStream(input);
	}

	protected override ImageLoadResult<SKBitmap> LoadFromStream(Stream stream)
	{
		SKBitmap val = SkiaBitmapDecoder.Decode(stream);
		ImageLoadResult<SKBitmap> result = new ImageLoadResult<SKBitmap>();
		if (val == null)
		{
			result.Success = false;
		}
		else
		{
			result.Success = true;
			result.Image = val;
			result.Size = new SizeF(val.Width, val.Height);
			result.BitsPerPixel = (int)(val.BytesPerPixel * 8L);
		}
		return result;
	}

	protected override SKBitmap Resize(SKBitmap bitmap, SizeF size)
	{
		SKBitmap sKBitmap = new SKBitmap((int)size.Width, (int)size.Height);
		bitmap.ScalePixels(sKBitmap, SKFilterQuality.Medium);
		return sKBitmap;
	}
}
