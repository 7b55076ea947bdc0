/*
 * Cache entry pairing an image with the size it is held at, its source size, its bit depth and a
 * settable last-access time. ByteCount does bitsPerPixel / 8 as integer division first, so 32 bpp
 * at 100 by 50 gives 20000, while 4 bpp gives 0.
 */
namespace WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x
{
	using global::CoreFx.System.Drawing;
	using System;

	public class CachedImage<T>
	{
		public T Image { get; private set; }

		public SizeF Size { get; private set; }

		public SizeF OriginalSize { get; private set; }

		public int BitsPerPixel { get; private set; }

		public int ByteCount { get; private set; }

		public DateTime? LastAccess { get; set; }

		public CachedImage(T image, SizeF size, SizeF originalSize, int bitsPerPixel)
		{
			Image = image;

			Size = size;
			OriginalSize = originalSize;

			BitsPerPixel = bitsPerPixel;

			// CALCULATE TOTAL SIZE
			ByteCount = (int)(bitsPerPixel / 8 * size.Width * size.Height);
		}
	}
}
