/*
 * Draws one image centred in a canvas. Its size comes from the scale mode chosen at construction,
 * is then multiplied by ImageScale, and is faded by ImageOpacity. The image, scale and opacity
 * setters queue a redraw only when the value changes. A non-null image also sets the canvas size
 * request to the image's own size.
 */
using System;
using Xwt.Drawing;

namespace WelreLio.Widgets
{
	public class FramedImage : Xwt.Canvas
	{
		public enum ImageScaleMode
		{
			ScaleToFit,
			ScaleDownOnly,
			ScaleToFill,
			None,
			DefinedSize
		}

		private double imageScale = 1;
		public double ImageScale
		{
			get => imageScale;
			set
			{
				if (imageScale == value)
				{
					return;
				}
				imageScale = value;
				QueueDraw();
			}
		}

		private double imageOpacity = 1;
		public double ImageOpacity
		{
			get => imageOpacity;
			set
			{
				if (imageOpacity == value)
				{
					return;
				}
				imageOpacity = value;
				QueueDraw();
			}
		}

		private Image image;
		public Image CustomImage
		{
			get => image;
			set
			{
				if (image == value)
				{
					return;
				}
				image = value;

				// A null image keeps the previous size request, and Draw then paints nothing.
				if (image != null)
				{
					WidthRequest = image.Width;
					HeightRequest = image.Height;
				}

				QueueDraw();
			}
		}

		private ImageScaleMode scaleMode;
		public FramedImage(Image customImage, ImageScaleMode mode)
		{
			CustomImage = customImage;
			scaleMode = mode;
		}

		protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
		{
			Draw(ctx, Bounds);
		}

		protected void Draw(Xwt.Drawing.Context ctx, Xwt.Rectangle imageDestRect)
		{
			if (image == null)
			{
				return;
			}

			// Both ratios are width over height, so comparing them shows which side of the image
			// limits the fit.
			var imageRatio = image.Width / image.Height;
			var destRatio = imageDestRect.Width / imageDestRect.Height;
			double x, y;

			switch(scaleMode)
			{
				// Fits the limiting side exactly: a 200x100 image in a 100x100 rect has ratio 2 >
				// 1, so it is drawn at 100x50.
				case ImageScaleMode.ScaleToFit:
					if (imageRatio > destRatio)
					{
						x = imageDestRect.Width;
						y = image.Height * (imageDestRect.Width / image.Width);
					}
					else
					{
						y = imageDestRect.Height;
						x = image.Width * (imageDestRect.Height / image.Height);
					}
					break;
				case ImageScaleMode.ScaleDownOnly:
					// Like ScaleToFit, but the factor is capped at 1, so a 50x25 image in a
					// 100x100 rect stays 50x25.
					double scale;
					if (imageRatio > destRatio)
					{
						scale = Math.Min(1, imageDestRect.Width / image.Width);
					}
					else
					{
						scale = Math.Min(1, imageDestRect.Height / image.Height);
					}
					x = image.Width * scale;
					y = image.Height * scale;
					break;
				// Covers the rect, so the image may overflow: a 200x100 image in a 100x100 rect
				// matches the height and is drawn at 200x100.
				case ImageScaleMode.ScaleToFill:
					if (imageRatio < destRatio)
					{
						x = imageDestRect.Width;
						y = image.Height * (imageDestRect.Width / image.Width);
					}
					else
					{
						y = imageDestRect.Height;
						x = image.Width * (imageDestRect.Height / image.Height);
					}
					break;
				// Stretches to the rect, ignoring the aspect ratio.
				case ImageScaleMode.None:
					x = imageDestRect.Width;
					y = imageDestRect.Height;
					break;
				case ImageScaleMode.DefinedSize:
					x = image.Width;
					y = image.Height;
					break;
				default:
					throw new System.NotImplementedException();
			}

			x *= imageScale;
			y *= imageScale;

			// Centres the final size on the rect, so an oversized image overflows evenly on both
			// sides.
			var dest = new Xwt.Rectangle(imageDestRect.X + imageDestRect.Width / 2 - x / 2,	imageDestRect.Y + imageDestRect.Height / 2 - y / 2, x, y);
			ctx.DrawImage(image, dest, imageOpacity);
		}
	}
}
