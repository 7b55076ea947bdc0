/*
 * Lays out and draws parts of a visual element on a graphics object: a row of per-item icons and
 * text labels, a pill badge and circle with an optional inner mark for one node subtype, a lazy
 * pass that measures and caches text sizes, and an outlined shape whose colors follow mode,
 * highlight and fade flags. Each draw call returns a builder that assigns a layer and, in some
 * cases, a hit area bound to a handler object fetched from _xx_x___xxx_x_xxxx____xx. The methods
 * share state through the color and line-width properties on graphics, so each property must be
 * set before the draw call that reads it.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using _xxxx_x_x_x_xx_xxxxxx_x___x;
using _x_xxxx_x__xxx___xx_;
using WelreLio._x__x_xxxxx__xxx_xx;
using WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____;
using WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__;
using WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx;

namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____;

public partial class _x_x___x__xxxx____xxxx
{
	/// <summary>
	/// Walks _______x__x___x__xx__xx_ left to right, drawing an icon and/or label per item, and
	/// returns the total width used. With measureOnly set, no drawing happens but x advances by the
	/// same amounts, so the returned width matches a real draw.
	/// </summary>
	private float _xx___x___xx_x_____x_x(WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics, _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_ mode, RectangleF bounds, float textLimit, float fontSize, int opacity, bool isDimmed, bool isFaded, bool measureOnly = false)
	{
		// For these owner types, for this node subtype, or for an empty list, only the
		// ___x_x_x_x___xx__xx_ mode goes on; every other mode reports zero width.
		if (_xx_x___xxx_x_xxxx____xx is _____x__xx__x_xxxx_xxx__._x_xx_x_xxxx_xxxx______ || _xx_x___xxx_x_xxxx____xx is _____x__xx__x_xxxx_xxx__.__xx_x_x_x_x_xxxx__x_xx_ || this is _____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx || _______x__x___x__xx__xx_.Count <= 0)
		{
			if (mode != _xxx____xx_xx________xx_.___x_x_x_x___xx__xx_)
			{
				return 0f;
			}
		}
		// Text height is 70% of the font size; with fontSize 20 it is 14, and the baseline sits
		// 2.8 above the bottom edge.
		float textHeight = fontSize * 0.7f;
		float iconSize = bounds.Height * _x__xx_xx__x__xx__;
		float startX = _x_x_xxx____xx_x____x__x(bounds) + _x_x_xx_x_xx__x__x____ * iconSize;
		float x = startX;
		float textY = bounds.Bottom - textHeight * 0.2f;
		float iconY = bounds.Bottom - iconSize * _____x__x______x___x___;
		// One alpha derived from opacity and the faded and dimmed flags is shared by every color
		// built below.
		int alpha = __x__xx__x__xx_xx_____(opacity, isFaded, isDimmed);
		// The separator is measured even when measureOnly is set, because its width feeds the
		// returned total.
		SizeF separatorSize = graphics._xxxx_xx__x__xx___x__x_.___x_xxxx__x___x__xx_x_(____xxx__x_xxx_____x__x, _xx_xxxxxx_x_xxx_xx___, textHeight);
		_xx__xxx__x___xx_xx___ textColor = _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, _xx___x__x_x____xx_x_xxx._xxxxxxxx_____x__xxxx_x);
		_xx__xxx__x___xx_xx___ backgroundColor = _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, _xx___x__x_x____xx_x_xxx.__xx__xx___xx__xxx_xx_x_);
		// Icons appear when the setting is _x_x__x____x_xx_x__x__, or when it is
		// ___x____x_xx____x_xx_xxx and the mode is ___x_x_x_x___xx__xx_; labels follow the same
		// rule.
		bool showIcons = ___x_xxxx_x__x___xx__x__.___xx___x_xxxxx_xxxx__ == _xxx__x___xxx_x_x__x__xx._x_x__x____x_xx_x__x__ || (___x_xxxx_x__x___xx__x__.___xx___x_xxxxx_xxxx__ == _xxx__x___xxx_x_x__x__xx.___x____x_xx____x_xx_xxx && mode == _xxx____xx_xx________xx_.___x_x_x_x___xx__xx_);
		bool showAllLabels = ___x_xxxx_x__x___xx__x__._xx_x_x_xx_xxx__xx_x__xx == _xxx__x___xxx_x_x__x__xx._x_x__x____x_xx_x__x__;
		bool showLabels = showAllLabels || (___x_xxxx_x__x___xx__x__._xx_x_x_xx_xxx__xx_x__xx == _xxx__x___xxx_x_x__x__xx.___x____x_xx____x_xx_xxx && mode == _xxx____xx_xx________xx_.___x_x_x_x___xx__xx_);
		// Base layer is 16 in ___x_x_x_x___xx__xx_ mode, otherwise 11 or 7 depending on
		// _xx_xxxx_xxxxx__x_; the current item draws one layer higher and its outline one above
		// that.
		int layer = ((mode == _xxx____xx_xx________xx_.___x_x_x_x___xx__xx_) ? 16 : (_xx_xxxx_xxxxx__x_ ? 11 : 7));
		int index = 0;
		bool previousHadText = false;
		foreach (___xxxxx_x_xx___xx__xx_ item in _______x__x___x__xx__xx_)
		{
			// An item is current when the comparer on ___x_xxxx_x__x___xx__x__ matches the owner's
			// Id with the item's Id.
			bool isCurrent = ___x_xxxx_x__x___xx__x__._x___x_x__xxxx_xxxxx_xx._x____xxx_xxxx___x__xx_(((EntityBase)___xxx_xx_x_x_xxx_xxxxxx).Id, ((EntityBase)item).Id);
			int itemLayer = isCurrent ? layer + 1 : layer;
			if (showIcons)
			{
				__xxx_x_x_x_x_x_xxxx_x icon = default(__xxx_x_x_x_x_x_xxxx_x);
				// Items whose kind is 1 or 8 keep the default icon, which then goes through the
				// replacement check below.
				if (item._x_xxx_xxxx___xxx_xxx_xx.__xxx___xxxxxxxxx___xxx_ != (____xxx_xxxx____x_xx_xx)1 && item._x_xxx_xxxx___xxx_xxx_xx.__xxx___xxxxxxxxx___xxx_ != (____xxx_xxxx____x_xx_xx)8)
				{
					icon = item.____xx_x_xx_x_x__x_xxx_x;
				}
				// When this flag on the icon is set, a replacement icon is built from the owner's
				// BrainId.
				if (icon._xxx_xx_xxxxx_x_xx__x__x)
				{
					icon = new __xxx_x_x_x_x_x_xxxx_x
					{
						__x___x_xxxxx_x__x___x = _x__xx____x_xx___x__x___._x__xxxxxx_xxx__xxxxx__,
						___x_x_xx_xxx_xx____x___ = ___xxxxx_x_xx___xx__xx_._x__x_x_x_xxxxx_xx_xx___,
						_xx__x__x_xxxxxxxx___xxx = ((__xxx_xx________xx_x__xx)___xxx_xx_x_x_xxx_xxxxxx).BrainId,
						___x___x__xxxxxx__x__ = (__x___x__xxxxx__xxx_x)1
					};
				}
				// Puts a gap between the previous item's text and this icon.
				if (previousHadText)
				{
					x += iconSize * _____x__x______x___x___;
				}
				if (!measureOnly)
				{
					// If the first check on the icon fails, the second call receives it and no
					// image is drawn this pass; x still advances by iconSize, so the layout stays
					// the same.
					if (!graphics._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x.__xx__x_x_x_xxxxxx_x__x_(icon))
					{
						graphics._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x._____xxxx_xxxxxxx_xx_xx(icon);
					}
					else
					{
						graphics._xx_x___xx__xx_xxx__x_x = _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, _xx__xxx__x___xx_xx___._x__xx_xxxxxxxx_____xx_);
						SizeF imageSize = graphics._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x._x____x_xx__x__x__xxx_x(icon);
						// Scales by the longer side to fit the square. A 64×32 image with iconSize
						// 16 gives scale 0.25, a 16×8 rectangle, offset 4 vertically to center it.
						float scale;
						if (imageSize.Width > imageSize.Height)
						{
							scale = iconSize / imageSize.Width;
						}
						else
						{
							scale = iconSize / imageSize.Height;
						}
						RectangleF iconRect = new RectangleF(x + (iconSize - imageSize.Width * scale) / 2f, iconY + (iconSize - imageSize.Height * scale) / 2f, imageSize.Width * scale, imageSize.Height * scale);
						// The icon's rectangle becomes a hit area tied to the handler for this
						// owner and item.
						graphics.__xxxxx__x__x_xx___xxxx(icon, iconRect, false).____x__xx___xx__x___xxx(iconRect, 0f, (InteractionKind)0).__x_xxxx_xxxxxxxx__xx((object)_xx_x___xxx_x_xxxx____xx.______xx_xxx_xx__xx__x<_x__xx_xx_xx___xxx_xxx__>().__x__x__x_x___x___x_x_x(this, item))._xx_x_xxx__x_x__x__x_x_(itemLayer);
						if (isCurrent)
						{
							// The current item gets an extra outline drawn one layer above its
							// icon.
							graphics.__x__x_xx_x_xxxx___xx_xx = 1f;
							graphics._x___x_x_x______x_______ = _xx___x__x_x____xx_x_xxx.___x_xxx_x_xx_______x_;
							graphics._xx_x___xx__xx_xxx__x_x = _xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
							graphics._x__xx_x_x__xx_x_xx_____(iconRect, 1f, 0f).__xx_x____x__xxxxxx__xx(itemLayer + 1);
						}
					}
				}
				x += iconSize;
			}
			if (showLabels || isCurrent)
			{
				// Separators sit only between labels when icons are hidden, since icons already
				// space the items.
				if (!showIcons && index > 0)
				{
					if (!measureOnly)
					{
						graphics._xx_x___xx__xx_xxx__x_x = textColor;
						graphics._x_x____xxx__x_x__x_xx_x(new PointF(x, textY), _xx_xxxxxx_x_xxx_xx___, textHeight, ____xxx__x_xxx_____x__x, textLimit).__xx_x____x__xxxxxx__xx(itemLayer);
					}
					x += separatorSize.Width;
					index++;
				}
				// In modes other than ___x_x_x_x___xx__xx_, a non-blank Label replaces the default
				// text.
				string text = item._xxx___x_x___x__x_xxxx_x;
				if (mode != _xxx____xx_xx________xx_.___x_x_x_x___xx__xx_ && !string.IsNullOrWhiteSpace(item.Label))
				{
					text = item.Label;
				}
				// Empty text draws nothing and clears previousHadText, so the next icon gets no
				// gap.
				if (!string.IsNullOrEmpty(text))
				{
					SizeF textSize = graphics._xxxx_xx__x__xx___x__x_.___x_xxxx__x___x__xx_x_(text, _xx_xxxxxx_x_xxx_xx___, textHeight);
					if (!measureOnly)
					{
						graphics._x___x_x_x______x_______ = _xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
						// The label background uses half the alpha, taking the item's own color
						// when set and the shared background otherwise.
						graphics._xx_x___xx__xx_xxx__x_x = _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha / 2, item._xxxxxx_x___x_xx___xxxx ?? backgroundColor);
						// The background box extends one unit left and above the text and is two
						// units wider than the text.
						RectangleF rectangleF = new RectangleF(x - 1f, textY - 1f, textSize.Width + 2f, textSize.Height - 1f);
						// The label background is clickable only when all labels are shown.
						if (showAllLabels)
						{
							graphics._x__xx_x_x__xx_x_xx_____(rectangleF, 2f, 0f).____x__xx___xx__x___xxx(rectangleF, 0f, (InteractionKind)0).__x_xxxx_xxxxxxxx__xx((object)_xx_x___xxx_x_xxxx____xx.______xx_xxx_xx__xx__x<_x__xx_xx_xx___xxx_xxx__>().__x__x__x_x___x___x_x_x(this, item))._xx_x_xxx__x_x__x__x_x_(itemLayer);
						}
						else
						{
							graphics._x__xx_x_x__xx_x_xx_____(rectangleF, 2f, 0f).__xx_x____x__xxxxxx__xx(itemLayer);
						}
						// The item's text color override, when present, gets the shared alpha.
						graphics._xx_x___xx__xx_xxx__x_x = (item._xx__xxx_x_x_____xx_____.HasValue ? _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, item._xx__xxx_x_x_____xx_____.Value) : textColor);
						graphics._x_x____xxx__x_x__x_xx_x(new PointF(x, textY - 1f), _xx_xxxxxx_x_xxx_xx___, textHeight, text, textLimit).__xx_x____x__xxxxxx__xx(itemLayer);
					}
					x += textSize.Width;
					previousHadText = true;
				}
				else
				{
					previousHadText = false;
				}
				index++;
			}
		}
		// Width consumed from startX, excluding the initial offset.
		return x - startX;
	}

	/// <summary>
	/// Draws for this node subtype only; other instances return at once.
	/// </summary>
	private void __xxxxxxx_xxxx_x_x_x____(WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics, PointF position, _xx__xxx__x___xx_xx___ color)
	{
		float radius = graphics._xxxxxxx_x__x__xx_xx_xx;
		_____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx node = this as _____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx;
		if (node == null)
		{
			return;
		}
		float markSize = graphics._xxxxxxx_x__x__xx_xx_xx * 1.2f;
		// The radius read from graphics is replaced by the node's own radius before any geometry
		// is computed.
		radius = node.__x___x__x_x_x__x_x__xx;
		PointF center = node.________xx__x__x__xx_x_(position);
		float padding = radius * 1.2f;
		// The pill extends left of the circle. With radius 5, padding is 6, the rectangle starts
		// at center.X − 17, is 23 wide (right edge center.X + 6) and 12 tall.
		RectangleF pillRect = new RectangleF(center.X - radius - padding * 2f, center.Y - padding, radius + padding * 3f, padding * 2f);
		if (node.___x__________x_x___x__)
		{
			graphics._xx_x___xx__xx_xxx__x_x = color;
			graphics._x___x_x_x______x_______ = color;
			// The pill is a hit area whose handler is created with true, and the circle's handler
			// with false.
			graphics._x__xx_x_x__xx_x_xx_____(pillRect, padding, 0f).____x__xx___xx__x___xxx(pillRect, 0f, (InteractionKind)0).__x_xxxx_xxxxxxxx__xx((object)_xx_x___xxx_x_xxxx____xx.______xx_xxx_xx__xx__x<_xx_xxxx__xxxx____x_____>()._x________x_x_xxxx_x____(node, _xx_x___xxx_x_xxxx____xx as _____x__xx__x_xxxx_xxx__._x__xx___x__xxxx___x__xx, true))._xx_x_xxx__x_x__x__x_x_(4);
			graphics._xx_x___xx__xx_xxx__x_x = _xx__xxx__x___xx_xx___._x__xx_xxxxxxxx_____xx_;
			graphics._x___x_x_x______x_______ = _xx__xxx__x___xx_xx___._x__xx_xxxxxxxx_____xx_;
			WelreLio._x__x_xxxxx__xxx_xx._xxx___xx_x_xx__x_xx__._x_x_xx_xxxx_xxx______x.__xxx__x_xx_x_x_xx_____(center.X - padding - radius, center.Y, markSize, graphics).__xx_x____x__xxxxxx__xx(4);
		}
		// A nonzero value on the node asks for an inner mark, but the _xx_xxxx_xxxxx__x_ flag
		// suppresses it.
		bool hasMark = node.__xx_xx_x__x_x____x___xx != 0;
		graphics.__x__x_xx_x_xxxx___xx_xx = 1.5f;
		graphics._xx_x___xx__xx_xxx__x_x = color;
		graphics._x___x_x_x______x_______ = color;
		if (_xx_xxxx_xxxxx__x_)
		{
			hasMark = false;
		}
		graphics._xxxx_x__x_x_x____x_x_x(center, radius)._xx_x_x__xx_x_x_x___xx_x(center, radius, (InteractionKind)0, (___xxx_x__xx_x_xx__x__?)null).__x_xxxx_xxxxxxxx__xx((object)_xx_x___xxx_x_xxxx____xx.______xx_xxx_xx__xx__x<_xx_xxxx__xxxx____x_____>()._x________x_x_xxxx_x____(node, _xx_x___xxx_x_xxxx____xx as _____x__xx__x_xxxx_xxx__._x__xx___x__xxxx___x__xx, false))._xx_x_xxx__x_x__x__x_x_(4);
		if (hasMark)
		{
			graphics._x___x_x_x______x_______ = color;
			graphics._xx_x___xx__xx_xxx__x_x = _xx__xxx__x___xx_xx___._x__xx_xxxxxxxx_____xx_;
			// Inner disc radius is 0.9 of the graphics value; the glyph drawn inside it depends on
			// which of two enum values the node holds, and other nonzero values leave only the
			// disc.
			graphics._xxxx_x__x_x_x____x_x_x(center, graphics._xxxxxxx_x__x__xx_xx_xx * 0.9f).__xx_x____x__xxxxxx__xx(4);
			if (node.__xx_xx_x__x_x____x___xx == _x__xxx_x_x_xx_xx_x_xxxx._x__x___x___x_xx_xx___x)
			{
				graphics._xx_x___xx__xx_xxx__x_x = color;
				WelreLio._x__x_xxxxx__xxx_xx._xxx___xx_x_xx__x_xx__._x_x_xx_xxxx_xxx______x._x___x___x_xxxx__x_(center.X, center.Y, markSize * 0.9f, graphics).__xx_x____x__xxxxxx__xx(4);
			}
			if (node.__xx_xx_x__x_x____x___xx == _x__xxx_x_x_xx_xx_x_xxxx._xx___xxx_x_xx_xx_x_)
			{
				graphics._xx_x___xx__xx_xxx__x_x = color;
				WelreLio._x__x_xxxxx__xxx_xx._xxx___xx_x_xx__x_xx__._x_x_xx_xxxx_xxx______x.___x___x_xxx_xxx__xx__x(center.X, center.Y, markSize * 0.9f, graphics).__xx_x____x__xxxxxx__xx(4);
			}
		}
	}

	/// <summary>
	/// Fills cached text sizes lazily: each measurement runs only while its cached size is zero, so
	/// later calls reuse the stored values.
	/// </summary>
	public void _x_xxxxxxx_x_xx______xx_(WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics)
	{
		if (__xxxxx___xx____xx___.Width == 0f || __xxxxx___xx____xx___.Height == 0f)
		{
			__xxxxx___xx____xx___ = graphics._xxxx_xx__x__xx___x__x_.___x_xxxx__x___x__xx_x_(_x_x__x__xxx_x______xx_x, _xx_xxxxxx_x_xxx_xx___, __x__xx_xxx_xxxxx_x_xx_x);
		}
		if (__x___xx_xxxxx__xx__xx <= 0f || _x__x___x__xx_x____x__x <= 0f)
		{
			SizeF sizeF = graphics._xxxx_xx__x__xx___x__x_.___x_xxxx__x___x__xx_x_(_xxxxxx_xxxx_x_x___x__, _xx_xxxxxx_x_xxx_xx___, __x__xx_xxx_xxxxx_x_xx_x);
			__x___xx_xxxxx__xx__xx = sizeF.Width;
			_x__x___x__xx_x____x__x = sizeF.Height;
		}
		// For this node subtype, text wider than eight units of the graphics scale is passed to a
		// helper that returns a replacement string with its size, and both are cached.
		if (this is _____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx && __x___xx_xxxxx__xx__xx > 8f * graphics._xxxxxxx_x__x__xx_xx_xx)
		{
			KeyValuePair<SizeF, string> keyValuePair = _____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx.__xx__xxx___x_x____x____(graphics, 8f * graphics._xxxxxxx_x__x__xx_xx_xx, _x_xx______xx_x_xx__x_x, graphics.__x__xxxx_xx__x_xx__xxxx, graphics._xxxxxxx_x__x__xx_xx_xx);
			_xx___x_x_xx_x__x_xx__ = keyValuePair.Value;
			__x___xx_xxxxx__xx__xx = keyValuePair.Key.Width;
			_x__x___x__xx_x____x__x = keyValuePair.Key.Height;
		}
		string text = _x__x_xxx______xxx_x_x__;
		// With no text for the third size, the method stops and leaves that cache untouched.
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		if (_xx_xxx______xx__xxx__.Width <= 0f || _xx_xxx______xx__xxx__.Height <= 0f)
		{
			// This text is measured at 80% of the base font size.
			_xx_xxx______xx__xxx__ = graphics._xxxx_xx__x__xx___x__x_.___x_xxxx__x___x__xx_x_(text, _xx_xxxxxx_x_xxx_xx___, __x__xx_xxx_xxxxx_x_xx_x * 0.8f);
		}
	}

	/// <summary>
	/// Draws the element's outline shape on the given layer; ___x_x_x_x___xx__xx_ mode draws
	/// nothing.
	/// </summary>
	private void _x_xx__xxxx__x_x__x_x(WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics, _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_ mode, int layer, RectangleF bounds, float cornerRadius, float inset, _xx__xxx__x___xx_xx___ strokeColor, _xx__xxx__x___xx_xx___ selectedFillColor, _xx__xxx__x___xx_xx___ fillColor, bool isHighlighted, bool isFaded, bool registerHitArea, __x_xx_____x___xx_x____x shapeKind)
	{
		if (mode == _xxx____xx_xx________xx_.___x_x_x_x___xx__xx_)
		{
			return;
		}
		// In modes other than __x_x_xxxxxx____xxx, highlight wins; otherwise, for shape kinds
		// other than 1, the line width drops to 0.75 and fillColor is used at alpha 192. Kind 1
		// keeps the color set just before.
		if (mode != _xxx____xx_xx________xx_.__x_x_xxxxxx____xxx)
		{
			graphics._x___x_x_x______x_______ = _xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
			if (isHighlighted)
			{
				graphics._x___x_x_x______x_______ = _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(255, _xx___x__x_x____xx_x_xxx._x____x______x__xxxx__xx);
			}
			else if (shapeKind != (__x_xx_____x___xx_x____x)1)
			{
				graphics.__x__x_xx_x_xxxx___xx_xx = 0.75f;
				graphics._x___x_x_x______x_______ = _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(192, fillColor);
			}
		}
		else
		{
			graphics._x___x_x_x______x_______ = selectedFillColor;
		}
		// Fading halves whatever alpha the chosen color already has, e.g. 192 becomes 96.
		if (isFaded)
		{
			graphics._x___x_x_x______x_______ = _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(graphics._x___x_x_x______x_______.____x__x_x___x__x______ / 2, graphics._x___x_x_x______x_______);
		}
		graphics._xx_x___xx__xx_xxx__x_x = strokeColor;
		WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x._xxxxxxx__x_x__xx____x_x shape = ____xx__x_x_x_xx___x_x_x(graphics, bounds, cornerRadius, inset, shapeKind);
		// The flag takes precedence; the set membership test on the owner's Id applies only when
		// the flag is off.
		if (___xx_x_xxxxxx_xx_xxx___)
		{
			shape._xx_x_____x_x_x__x_x__x(1, _xx__xxx__x___xx_xx___.__xxxxxx_x__x_x__xx__x_x, _xx__xxx__x___xx_xx___._x__xx_xxxxxxxx_____xx_);
		}
		else if (___x_xxxx_x__x___xx__x__._x___xx__x__x_x_xx_xx_.__xxx__xxx_x___xxxx_xx_(((EntityBase)___xxx_xx_x_x_xxx_xxxxxx).Id))
		{
			shape._xx_x_____x_x_x__x_x__x(1, _xx___x__x_x____xx_x_xxx.___x_xxx_x_xx_______x_, _xx___x__x_x____xx_x_xxx.__xx__xx___xx__xxx_xx_x_);
		}
		// With registerHitArea, the shape's bounds become a hit area for the handler object;
		// otherwise it is only assigned its layer.
		if (registerHitArea)
		{
			shape.____x__xx___xx__x___xxx(bounds, cornerRadius, (InteractionKind)0).__x_xxxx_xxxxxxxx__xx((object)_xx_x_x__x_xxx__xxxx())._xx_x_xxx__x_x__x__x_x_(layer);
		}
		else
		{
			shape.__xx_x____x__xxxxxx__xx(layer);
		}
	}
}
