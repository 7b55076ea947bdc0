/*
 * Draws one item: a shape sized to fit its measured text, then an optional text label placed near
 * it. The first method caches a text size, builds the shape rectangle from the bounds and the
 * measured size, draws the shape at the given z-index, and then calls the label method. The label
 * method sets a fade value, derives colours and label geometry, and uses the placement helper to
 * keep the label on the canvas and off the shape. The integer helper halves an alpha once for each
 * condition that holds.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using WelreLio._x__x_xxxxx__xxx_xx;
using static WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____
{
	public partial class _x_x___x__xxxx____xxxx
	{
		private void _xxxxxx_xxx_x__xx_x____(
			_xxxx__xxx_x____x__x__x graphics,
			___xxxxx_x_xx___xx__xx_ image,
			bool dimmed,
			_xxx____xx_xx________xx_ mode,
			float fontSize,
			float zoom,
			float strokeScale,
			_xx__xxx__x___xx_xx___ textColor,
			_xx__xxx__x___xx_xx___ textBackColor,
			_xx__xxx__x___xx_xx___ labelColor,
			_xx__xxx__x___xx_xx___ highlightColor,
			_xx__xxx__x___xx_xx___ fillColor,
			_xx__xxx__x___xx_xx___ strokeColor,
			SizeF contentSize,
			PointF offset,
			RectangleF bounds,
			float rotation,
			float cornerRadius,
			PointF anchor,
			PointF textOffset,
			float marginX,
			float marginY,
			float spacing,
			float labelSpacing,
			int zIndex,
			bool hasImage,
			__x_xx_____x___xx_x____x shapeStyle)
		{
			// The cached size is measured once and reused. It is measured again only while its
			// width or height is zero.
			if (__xxxxx___xx____xx___.Width == 0f || __xxxxx___xx____xx___.Height == 0f)
			{
				__xxxxx___xx____xx___ = graphics._xxxx_xx__x__xx___x__x_.___x_xxxx__x___x__xx_x_(_x_x__x__xxx_x______xx_x, _xx_xxxxxx_x_xxx_xx___, fontSize);
			}
			graphics.__x__x_xx_x_xxxx___xx_xx = 2.2f * strokeScale;
			graphics._x___x_x_x______x_______ = _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(255, strokeColor);
			// The shape grows by the gap between the cached text width and the content width. For
			// example, a cached width of 120 and a content width of 100 make an 80-wide bounds 100
			// wide.
			float widthDelta = (__xxxxx___xx____xx___.Width - contentSize.Width);
			_xxx_xxx_x_xx_____xxxxx_ = new RectangleF(bounds.Left, bounds.Top, bounds.Width + widthDelta, bounds.Height);
			// Only this subtype moves to anchor plus offset, and it keeps its size. An anchor with
			// either coordinate at zero leaves the rectangle at the bounds.
			if (this is _____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx && anchor.X != 0f && anchor.Y != 0f)
			{
				_xxx_xxx_x_xx_____xxxxx_ = new RectangleF(anchor.X + offset.X, anchor.Y + offset.Y, _xxx_xxx_x_xx_____xxxxx_.Width, _xxx_xxx_x_xx_____xxxxx_.Height);
			}
			PointF textShift;
			SizeF measuredSize = _x__xxx__x_x___x__x_xx(graphics, mode, out textShift, zoom, offset, fontSize, rotation, textOffset, marginX, marginY, strokeScale, spacing, labelSpacing, 15, textColor, textBackColor, true);
			graphics._xx_x___xx__xx_xxx__x_x = fillColor;
			// The stroke colour is set again after the measuring call, which was given the same
			// graphics object.
			graphics._x___x_x_x______x_______ = _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(255, strokeColor);
			// The rectangle is moved by the shift from the measuring call and sized by the
			// measured size minus the content size. With bounds 80 wide, measured 110 and content
			// 100, the width becomes 90.
			_xxx_xxx_x_xx_____xxxxx_ = new RectangleF(_xxx_xxx_x_xx_____xxxxx_.Left + textShift.X, _xxx_xxx_x_xx_____xxxxx_.Top + textShift.Y, bounds.Width + measuredSize.Width - contentSize.Width, _xxx_xxx_x_xx_____xxxxx_.Height + measuredSize.Height - contentSize.Height);
			_xxxx__xxx_x____x__x__x._xxxxxxx__x_x__xx____x_x shape = ____xx__x_x_x_xx___x_x_x(graphics, _xxx_xxx_x_xx_____xxxxx_, rotation, cornerRadius, shapeStyle);
			if (___xx_x_xxxxxx_xx_xxx___)
			{
				shape._xx_x_____x_x_x__x_x__x(1, _xx__xxx__x___xx_xx___.__xxxxxx_x__x_x__xx__x_x, _xx__xxx__x___xx_xx___._x__xx_xxxxxxxx_____xx_);
			}
			// With an image, a field is refreshed and passed into the shape call chain. Without
			// one, the shape is submitted directly at the z-index.
			if (hasImage)
			{
				_xx_x_x_____x_x__x__xx_x = _xx_x_x__x_xxx__xxxx();
				shape.____x__xx___xx__x___xxx(bounds, rotation, InteractionKind.center).__x_xxxx_xxxxxxxx__xx(_xx_x_x_____x_x__x__xx_x)._xx_x_xxx__x_x__x__x_x_(zIndex);
			}
			else
			{
				shape.__xx_x____x__xxxxxx__xx(zIndex);
			}
			// The label uses the computed shape rectangle, not the raw bounds. It also gets
			// labelColor as its fill, the bounds size as its container and z-index 20.
			_x_xx_x_xxxx___x_xx___(graphics, dimmed, mode, _xxx_xxx_x_xx_____xxxxx_, image, labelColor, bounds.Size, rotation, labelSpacing, 20);
		}
		/// <summary>
		/// Returns the first of three candidates (preferred, below, above) that passes the canvas
		/// check and does not intersect the avoided rectangle. If none does, it returns the
		/// preferred one. The canvas is the graphics area widened by 2 on every side. With a height
		/// of 20 and an avoided rectangle spanning 100 to 150, "below" starts at 157 and "above"
		/// starts at 73, ending at 93.
		/// </summary>
		private RectangleF ___xx___x_xx_x____xxxxx_(_xxxx__xxx_x____x__x__x graphics, RectangleF preferred, RectangleF avoid)
		{
			RectangleF canvas = new RectangleF(-2f, -2f, (graphics._x___xxxxxx_xxx_xx__x_xx) + 4f, (graphics._xxxx_x__xx___x_x__x_xx_) + 4f);
			RectangleF below = new RectangleF(new PointF(preferred.X, avoid.Bottom + (preferred.Height * 0.35f)), preferred.Size);
			RectangleF above = new RectangleF(new PointF(preferred.X, avoid.Top - (preferred.Height * 1.35f)), preferred.Size);
			RectangleF[] candidates = new RectangleF[3] { preferred, below, above };
			foreach (RectangleF candidate in candidates)
			{
				if (__x_____x_x_xx_xx__x__xx.__xx__xx__x__x___xx_x_(candidate, canvas) && !avoid.IntersectsWith(candidate))
				{
					return candidate;
				}
			}
			return preferred;
		}
		private void _x_xx_x_xxxx___x_xx___(
			_xxxx__xxx_x____x__x__x graphics,
			bool dimmed,
			_xxx____xx_xx________xx_ mode,
			RectangleF bounds,
			___xxxxx_x_xx___xx__xx_ image,
			_xx__xxx__x___xx_xx___ fillColor,
			SizeF containerSize,
			float rotation,
			float spacing,
			int zIndex)
		{
			// The full mode needs all four conditions at once.
			bool showFull = ___x_xxxx_x__x___xx__x__.___x_xxx__xxxx____x_x_x && _xx_x___xxx_x_xxxx____xx is _____x__xx__x_xxxx_xxx__._x_xxx_xxxxx____x___xxx && _xx_xxxx_xxxxx__x_ && _xx_x___xxx_x_xxxx____xx._xx__xx_xxx_xxx___x__.__xxxx____xx_x_xxxxxxx__ == null;
			if (showFull)
			{
				if (image != null && ((EntityBase)image).Id != ((EntityBase)___xxx_xx_x_x_xxx_xxxxxx).Id)
				{
					_xxx_x__xxxx_x_x__x_____._x_xx___x__xxx_x___x____(4f);
				}
				else if ((int)_xxx_x__xxxx_x_x__x_____.___xx___xx_xxx_xx_x___xx == 0)
				{
					_xxx_x__xxxx_x_x__x_____.__x_x__xxx_x__xxx__x_xx();
				}
				else
				{
					_xxx_x__xxxx_x_x__x_____._xxx____x_x__xx___x_xx_(4f);
				}
			}
			else if (mode == _xxx____xx_xx________xx_.___x_x_x_x___xx__xx_)
			{
				_xxx_x__xxxx_x_x__x_____._xxx____x_x__xx___x_xx_(0.5f);
			}
			else
			{
				_xxx_x__xxxx_x_x__x_____._x_xx___x__xxx_x___x____(1f);
			}
			// Nothing is drawn when the fade value is zero or below or the label text is null.
			if (_xxx_x__xxxx_x_x__x_____.__x_x______xxx_x__xx_x <= 0f || _x__x_xxx______xxx_x_x__ == null)
			{
				return;
			}
			_xx__xxx__x___xx_xx___ textColor = _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_((int)((byte)(_xxx_x__xxxx_x_x__x_____.__x_x______xxx_x__xx_x * ___x_x_xx__xxx_xx__xx_)), _xx___x__x_x____xx_x_xxx._xxxxxxxx_____x__xxxx_x);
			// 229.5 is 90% of 255, so the background stays slightly translucent even at full fade.
			float backgroundAlpha = 229.5f * _xxx_x__xxxx_x_x__x_____.__x_x______xxx_x__xx_x;
			float labelFontSize = __x__xx_xxx_xxxxx_x_xx_x * _x___x_xxx___xxxxx_xx___;
			float verticalOffset = __x__xx_xxx_xxxxx_x_xx_x * ((this is _____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx) ? 2.2f : 1.9f);
			// These defaults scale the text inset at the final draw call. The rotated branch
			// replaces them.
			float cosOffset = 1f;
			float sinOffset = 0.5f;
			float labelWidth = _xx_xxx______xx__xxx__.Width + labelFontSize * 0.5f;
			float labelHeight = _xx_xxx______xx__xxx__.Height + labelFontSize * _____x__x______x___x___;
			// A label is drawn only when the cached text size exceeds 1 in both dimensions.
			if (_xx_xxx______xx__xxx__.Width > 1f && _xx_xxx______xx__xxx__.Height > 1f)
			{
				PointF shift = new PointF(0f, 0f);
				if (!(this is _____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx) || _xx_xxxx_xxxxx__x_)
				{
					// Centres the label horizontally over the container. A container 100 wide and
					// a label 60 wide give a shift of 20.
					shift = new PointF((containerSize.Width - labelWidth) / 2f, 0f);
				}
				else if (this is _____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx)
				{
					// The label is pushed 2.5 font sizes along the rotation, and the vertical
					// offset is dropped. The inset angle is the rotation reversed plus π/8 (22.5
					// degrees).
					shift = new PointF((float)(Math.Sin(rotation) * 2.5 * (double)labelFontSize), (float)(Math.Cos(rotation) * 2.5 * (double)labelFontSize));
					verticalOffset = 0f;
					cosOffset = (float)Math.Cos(0f - rotation + 0.39269908169872414);
					sinOffset = (float)Math.Sin(0f - rotation + 0.39269908169872414);
				}
				RectangleF labelRect = new RectangleF(bounds.Left + shift.X, shift.Y + bounds.Top + verticalOffset, labelWidth, labelHeight);
				labelRect = ___xx___x_xx_x____xxxxx_(graphics, labelRect, bounds);
				string text = _x__x_xxx______xxx_x_x__;
				float textAlpha;
				if (showFull && mode != _xxx____xx_xx________xx_.___x_x_x_x___xx__xx_)
				{
					float maxWidth = graphics._x___xxxxxx_xxx_xx__x_xx * ((_____x__xx__x_xxxx_xxx__._x_xxx_xxxxx____x___xxx)_xx_x___xxx_x_xxxx____xx).__xxxx____xxxxxx_x__x_x_ * ___x_xx__xx__xxx_x___x_x;
					// A label wider than the allowed fraction of the graphics width gets fitted
					// text. Its rectangle width is then rebuilt from the fitted size, and its X is
					// set half of maxWidth left of the point taken from the bounds.
					if (labelRect.Width > maxWidth)
					{
						KeyValuePair<SizeF, string> fitted = _____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx.__xx__xxx___x_x____x____(graphics, maxWidth, _x__x_xxx______xxx_x_x__, _xx_xxxxxx_x_xxx_xx___, labelFontSize);
						text = fitted.Value;
						labelRect.Width = fitted.Key.Width + labelFontSize * 0.5f;
						labelRect.X = __x_____x_x_xx_xx__x__xx.___x_xxx____xx__xx__xxx(bounds).X - maxWidth / 2f;
					}
				}
				if (___xxx_xx_x_x_xxx_xxxxxx.ForgottenDateTime.HasValue)
				{
					// The background is halved when ForgottenDateTime is set. The text below is
					// halved for that and again when dimmed, so it can fall to a quarter.
					backgroundAlpha /= 2f;
				}
				graphics._xx_x___xx__xx_xxx__x_x = _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_((int)((byte)backgroundAlpha), fillColor);
				graphics._x___x_x_x______x_______ = textColor;
				graphics.__x__x_xx_x_xxxx___xx_xx = 1f;
				graphics._x__xx_x_x__xx_x_xx_____(labelRect, 0f, rotation).__xx_x____x__xxxxxx__xx(zIndex);
				textAlpha = ___x_x_xx__xxx_xx__xx_ * _xxx_x__xxxx_x_x__x_____.__x_x______xxx_x__xx_x;
				if (___xxx_xx_x_x_xxx_xxxxxx.ForgottenDateTime.HasValue)
				{
					textAlpha /= 2f;
				}
				if (dimmed)
				{
					textAlpha /= 2f;
				}
				graphics._xx_x___xx__xx_xxx__x_x = _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_((int)((byte)textAlpha), textColor);
				graphics._x_x____xxx__x_x__x_xx_x(new PointF(labelRect.Location.X + cosOffset * labelFontSize * _____x__x______x___x___, labelRect.Location.Y + sinOffset * labelFontSize * _____x__x______x___x___), _xx_xxxxxx_x_xxx_xx___, labelFontSize, text, rotation).__xx_x____x__xxxxxx__xx(zIndex);
			}
		}
		/// <summary>
		/// Forwards to the shared routine with a fixed offset of 0, a zero integer argument and
		/// fixed flags.
		/// </summary>
		private float _xxx_x____x__xx_x_xxx__x(_xxxx__xxx_x____x__x__x graphics, bool dimmed, _xxx____xx_xx________xx_ mode, RectangleF bounds, float scale)
		{
			return _xx___x___xx_x_____x_x(graphics, mode, bounds, 0f, scale, 0, dimmed, false, true);
		}
		/// <summary>
		/// Halves the alpha for the faded flag unless ignoreFaded is true, then for dimmed, then
		/// for ForgottenDateTime. For 255 with all three, the steps are 127, 63 and 31, because
		/// each step truncates.
		/// </summary>
		private int __x__xx__x__xx_xx_____(int alpha, bool dimmed, bool ignoreFaded)
		{
			int result = ((__x__x_xx_x_xxxx_xx___ && !ignoreFaded) ? ((int)((float)alpha * 0.5f)) : alpha);
			if (dimmed)
			{
				result /= 2;
			}
			if (___xxx_xx_x_x_xxx_xxxxxx.ForgottenDateTime.HasValue)
			{
				result /= 2;
			}
			return result;
		}
	}
}
