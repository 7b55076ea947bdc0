/*
 * Computes sizes and placement rectangles for fitting content into a target area, and caps a
 * size's total area. ArrangeInRectangle first sizes the content through ScaleSize, then positions
 * it by the chosen ContentAlignment relative to the bounds edges and the point from
 * RectangleHelper.GetCenter. Unscramble only builds the message for an unsupported scale mode.
 */
using CoreFx.System.Drawing;
using System;
using WelreLio.Common.Enums;

namespace WelreLio.Graphics.Layout
{
	public static class SizeCalculator
	{
		public static SizeF ScaleSize(SizeF sourceSize, SizeF targetSize, ScaleMode scaleMode, bool force = false)
		{
			// Content already within the target in both dimensions keeps its own size unless force
			// is set, so 80x40 into 100x50 returns 80x40 untouched.
			if (sourceSize.Width <= targetSize.Width 
				&& sourceSize.Height <= targetSize.Height
				&& !force)
				return sourceSize;
			float width, height;
			switch (scaleMode)
			{
			case ScaleMode.Fill:
				if (sourceSize.Width / sourceSize.Height > targetSize.Width / targetSize.Height)
				{
					width = targetSize.Height;
					height = width * sourceSize.Width / sourceSize.Height;
				}
				else
				{
					height = targetSize.Width;
					width = height * sourceSize.Height / sourceSize.Width;
				}
				break;
			case ScaleMode.Fit:
				if (sourceSize.Width / sourceSize.Height < targetSize.Width / targetSize.Height)
				{
					width = targetSize.Height;
					height = width * sourceSize.Width / sourceSize.Height;
				}
				else
				{
					height = targetSize.Width;
					width = height * sourceSize.Height / sourceSize.Width;
				}
				break;
			default:
				// Any ScaleMode other than Fill and Fit ends here with an exception that includes
				// the mode's name.
				throw new Exception(Unscramble("ÙýÿÙØÊÕÉ¡¯ò\u0090\u008D\u0086\u0089\u0090¯gj~|sSWYYch", "FMTYBCH") + scaleMode.ToString() + Unscramble("o", "m¡iÔz¢¡\u007Fe>"));
			}
			// Both results are rounded to whole numbers with halves away from zero, so 12.5
			// becomes 13.
			return new SizeF((float)(int)Math.Round(height, MidpointRounding.AwayFromZero), (float)(int)Math.Round(width, MidpointRounding.AwayFromZero));
		}

		public static RectangleF ArrangeInRectangle(RectangleF bounds, SizeF contentSize, ScaleMode scaleMode, bool force, ContentAlignment alignment)
		{
			var size = ScaleSize(contentSize, bounds.Size, scaleMode, force);
			var box = RectangleHelper.GetCenter(bounds);
			// Left and top start at zero, so an alignment matched by neither switch puts the box
			// at the origin, not at the bounds' corner.
			float left = 0F;
			switch (alignment)
			{
			case ContentAlignment.TopLeft:
			case ContentAlignment.MiddleLeft:
			case ContentAlignment.BottomLeft:
				left = bounds.Left; break;
			case ContentAlignment.MiddleCenter:
			case ContentAlignment.TopCenter:
			case ContentAlignment.BottomCenter:
				left = box.X - size.Width / 2F; break;
			case ContentAlignment.TopRight:
			case ContentAlignment.MiddleRight:
			case ContentAlignment.BottomRight:
				// Right alignment puts the box's right edge on bounds.Right: with Right 100 and
				// width 40, left is 60.
				left = bounds.Right - size.Width; break;
			default: break;
			}
			float top = 0F;
			switch (alignment)
			{
			case ContentAlignment.TopLeft:
			case ContentAlignment.TopCenter:
			case ContentAlignment.TopRight:
				top = bounds.Top; break;
			case ContentAlignment.MiddleCenter:
			case ContentAlignment.MiddleLeft:
			case ContentAlignment.MiddleRight:
				top = box.Y - size.Height / 2F; break;
			case ContentAlignment.BottomLeft:
			case ContentAlignment.BottomCenter:
			case ContentAlignment.BottomRight:
				top = bounds.Bottom - size.Height; break;
			default: break;
			}
			return new RectangleF(left, top, size.Width, size.Height);
		}

		public static SizeF LimitArea(SizeF size, int maxArea)
		{
			// Only sizes whose area exceeds maxArea shrink; the width-to-height ratio is kept and
			// the height is the square root of maxArea divided by that ratio, so 200x100 with
			// maxArea 5000 gives ratio 2, height 50 and width 100. Rounding both sides can leave
			// the area slightly off maxArea.
			if (size.Width * size.Height > maxArea)
			{
				float whRatio = size.Width / size.Height;
				int h = (int)Math.Round(Math.Sqrt(maxArea / whRatio), 0, MidpointRounding.AwayFromZero);
				return new SizeF((float)(int)Math.Round(h * whRatio, 0, MidpointRounding.AwayFromZero), h);
			}
			else
				return size;
		}

		private static string Unscramble(string text, string key)
		{
			char salt = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int x = 0; x < chars.Length; x++)
				chars[x] = (char)(chars[x] ^ (salt + x * 7) % 255);
			return new string(chars);
		}
	}
}
