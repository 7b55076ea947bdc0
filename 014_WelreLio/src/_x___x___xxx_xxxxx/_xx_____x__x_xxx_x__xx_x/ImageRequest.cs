/*
 * Value describing one load: the image source, the target size and the zoom mode used for fitting,
 * and an Id echoed in ImageLoaded. Empty is the all-default value.
 */
namespace WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x
{
	using System;
	using _x_________xx___xxx__x = WelreLio.Core.Maths.ZoomMode;

	public struct ImageRequest
	{
		public static readonly ImageRequest Empty = new ImageRequest
		{

		};

		public bool IsValid { get { return Source.IsValid; } }

		public WelreLio._xxx_____xx_x_x_xx__x.ImageSourceInfo Source { get; set; }

		public CoreFx.System.Drawing.SizeF Size { get; set; }

		public Guid Id { get; set; }

		public _x_________xx___xxx__x SizeMode { get; set; }
	}
}
