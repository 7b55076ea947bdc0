/*
 * Result of a subclass load: the image, a success flag, its size and its bit depth.
 */
namespace WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x
{
	using global::CoreFx.System.Drawing;

	public class LoadedImage<T>
	{
		public T Image { get; set; }

		public bool Success { get; set; }

		public SizeF Size { get; set; }

		public int BitsPerPixel { get; set; }
	}
}
