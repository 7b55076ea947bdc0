/*
 * Draws one item for a single animation frame. The progress argument runs from 0 to 1 and sets the
 * item's line width, rectangle, scale and transparency; the derived values then go to a chain of
 * drawing helpers on the same instance, each at its own layer number. A static helper object is
 * created on the first call and reused, and several instance fields are written along the way: the
 * draw mode, the final snapped rectangle, the opacity, a completion flag and, once progress
 * reaches 1, the starting line width for the next animation. The colors come from the entity
 * argument, and its nullable overrides take precedence over the defaults.
 */
using CoreFx.System.Drawing;
using System;
using BrainColor = WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___;

namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____
{
	public partial class _x_x___x__xxxx____xxxx
	{
		/// <summary>
		/// Null until the first draw call creates it, then shared by every instance of the class.
		/// </summary>
		private static WelreLio._x_x_xxx__xx__x_xxx_x___._xx_xxxx_x__xx_xx___x___ __xxx_xxx___xxxxx__x_xx_ = null;

		public static readonly SizeF _xxx_x___x___xxx_xxx_xx = new SizeF(100f, 100f);
		public static readonly SizeF _xxxx_x_xx__x__xx_xxx_x = new SizeF(32f, 32f);
		public static readonly float __xxxxxx_xx_x___x__x_xxx = 32f;

		public static readonly BrainColor __xx_x___xx_xx___xxx_ = BrainColor.__xxxxxx_x__x_x__xx__x_x;

		public static readonly BrainColor _x___xxxx_x___x___xxxxx = BrainColor._x__xx_xxxxxxxx_____xx_;

		public static readonly float ___x_____x_x_______x_x = 3f;

		/// <summary>
		/// Computed once, when the type initializes, by a helper that takes two string arguments.
		/// </summary>
		private static readonly string ____xxx__x_xxx_____x__x = ____x__x__x_x____x__x_x_("\"5", "«¾MV*OV\u0006õ");

		public static readonly WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x _x_x____x__xx_____xxx_x_ = new WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x
		{
			__x___x_xxxxx_x__x___x = WelreLio._x_xxx__xx_xxx___._x__xx____x_xx___x__x___.__x_x___xxxx____x___xxx_,
			___x_x_xx_xxx_xx____x___ = _xxxx_x_xx__x__xx_xxx_x,
			_xx__x__x_xxxxxxxx___xxx = Guid.Empty,
			___x___x__xxxxxx__x__ = WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__x___x__xxxxx__xxx_x._x___x_xxx_
		};

		public virtual void ___x___x__x__xxxxxxxx(WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx _x_xxx__x_x_x___x_x__x, _xxx_xx_x__xxxx_xxx_xx __xxx_xxxxx__x_x_x_xx_, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ _____x____xxxxxx_x_x__x_, WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x __x_x_x_x__x__x_xxx_x_, float _xx__xx___x__xxx_x_xx_, PointF _xx_x___x_xxxxxx_xx__xx_, int _x__xx_xx___x_xx__xxxxx = 4, int __xx_____xxxx___xx__xxxx = 0)
		{
			// Ring and label colors start from the same source value, and only the ring color can
			// be overridden below.
			BrainColor ringColor = _xx___x__x_x____xx_x_xxx.__xx__xx___xx__xxx_xx_x_;
			BrainColor labelColor = _xx___x__x_x____xx_x_xxx.__xx__xx___xx__xxx_xx_x_;
			BrainColor fillColor = _xx___x__x_x____xx_x_xxx._xxxxxxxx_____x__xxxx_x;
			BrainColor highlightColor = _xx___x__x_x____xx_x_xxx.___x_xxx_x_xx_______x_;
			BrainColor accentColor = _xx___x__x_x____xx_x_xxx.__xx_____xxx_x_x_x_xx__x;
			BrainColor baseColor = BrainColor.__xxxxxx_x__x_x__xx__x_x;
			BrainColor lineColor = BrainColor._xx_x_x___xxxx__x__x_xx_;
			BrainColor shadowColor = BrainColor.__x_xx_______x____x_;
			BrainColor translucentColor = BrainColor._x_xx__xx__x_xxxx_x_(140, _xx___x__x_x____xx_x_xxx.___xxxx____x_x____x___xx);
			// The second argument decides the draw mode for this instance, and that mode later
			// chooses the blend setting and which helpers run.
			_x_x___x__xxxx____xxxx._xxx____xx_xx________xx_ drawMode = __xxx_xxxxx__x_x_x_xx_._x___x_x__xxxx_xxxxx_xx._x___x_xx_xxxxxx______(this);
			if (___xxx_xx_x_x_xxx_xxxxxx._xx__xxx_x_x_____xx_____.HasValue)
			{
				fillColor = ___xxx_xx_x_x_xxx_xxxxxx._xx__xxx_x_x_____xx_____.Value;
			}
			if (___xxx_xx_x_x_xxx_xxxxxx._xxxxxx_x___x_xx___xxxx.HasValue)
			{
				ringColor = ___xxx_xx_x_x_xxx_xxxxxx._xxxxxx_x___x_xx___xxxx.Value;
			}
			// Created only once and then kept in the static field for later calls.
			if (__xxx_xxx___xxxxx__x_xx_ is null)
			{
				__xxx_xxx___xxxxx__x_xx_ = new WelreLio._x_x_xxx__xx__x_xxx_x___._xx_xxxx_x__xx_xx___x___();
			}
			// Both strings are replaced with empty strings, so later code never reads null from
			// them.
			if (_xx___x_x_xx_x__x_xx__ == null)
			{
				_xx___x_x_xx_x__x_xx__ = "";
			}
			if (_xxx_x__xxx__x_______ == null)
			{
				_xxx_x__xxx__x_______ = "";
			}
			_x_xxxxxxx_x_xx______xx_(__x_x_x_x__x__x_xxx_x_);
			// Clamps progress into 0..1. For example, 1.3 becomes 1 and -0.2 becomes 0. Every
			// interpolation and alpha value below depends on this range.
			if (_xx__xx___x__xxx_x_xx_ < 0f)
			{
				_xx__xx___x__xxx_x_xx_ = 0f;
			}
			if (_xx__xx___x__xxx_x_xx_ > 1f)
			{
				_xx__xx___x__xxx_x_xx_ = 1f;
			}
			float inverseProgress = 1f - _xx__xx___x__xxx_x_xx_;
			// Linear blend from the start width to the end width. With a start of 2, an end of 6
			// and progress 0.25, the result is 0.25*6 + 0.75*2 = 3.
			float lineWidth = _xx__xx___x__xxx_x_xx_ * __x__xx_xxx_xxxxx_x_xx_x + inverseProgress * ___x_xx__xxx_xxx_x____xx;
			float centerX = (__xx_x__xx_xx_xx___x___x.Left + __xx_x__xx_xx_xx___x___x.Right) / 2f;
			float centerY = (__xx_x__xx_xx_xx___x___x.Top + __xx_x__xx_xx_xx___x___x.Bottom) / 2f;
			float opacity = _xx__xx___x__xxx_x_xx_;
			// Alpha grows with progress. With a maximum of 255 and progress 0.5, the cast gives
			// 127.
			int alpha = (int)(___x_x_xx__xxx_xx__xx_ * _xx__xx___x__xxx_x_xx_);
			// When the item animates from a previous rectangle wider than 1 pixel, it stays fully
			// opaque instead of fading in.
			if (!__x___x_xx__xx__x__xx_x && ___xx_xxx__x_x__xxx_x_xx.HasValue && ___xx_xxx__x_x__xxx_x_xx.Value.Width > 1f)
			{
				opacity = 1f;
			}
			// The flag runs the fade in reverse. With progress 0.25 and a maximum of 255, opacity
			// is 0.75 and alpha is 255 - 63 = 192.
			if (__x___x_xx__xx__x__xx_x)
			{
				opacity = 1f - _xx__xx___x__xxx_x_xx_;
				alpha = 255 - (int)(___x_x_xx__xxx_xx__xx_ * _xx__xx___x__xxx_x_xx_);
			}
			// Full alpha is forced only when both the previous and the current rectangle are wider
			// than 1 pixel.
			if (!__x___x_xx__xx__x__xx_x && ___xx_xxx__x_x__xxx_x_xx.HasValue && ___xx_xxx__x_x__xxx_x_xx.Value.Width > 1f && __xx_x__xx_xx_xx___x___x.Width > 1f)
			{
				alpha = 255;
			}
			// Fraction of the maximum alpha that is in effect, used below to scale the alpha of
			// the two ring colors.
			float alphaFraction = alpha / ___x_x_xx__xxx_xx__xx_;
			// Both ring colors keep the ring's color channels and differ only in alpha, which is
			// scaled from two different maximum fields.
			BrainColor ringFillColor = BrainColor._x_xx__xx__x_xxxx_x_((int)(___x_x_xx__xxx_xx__xx_ * alphaFraction), (int)ringColor.__xx____xx_______xx_xx_x, (int)ringColor._xx_x_xx_x_xx___xxxxx___, (int)ringColor._xxx_xx_x__xx__xxx__x_xx);
			BrainColor ringEdgeColor = BrainColor._x_xx__xx__x_xxxx_x_((int)(_xxxxx_xxx_x_x_xxx__xxx_ * alphaFraction), (int)ringColor.__xx____xx_______xx_xx_x, (int)ringColor._xx_x_xx_x_xx___xxxxx___, (int)ringColor._xxx_xx_x__xx__xxx__x_xx);
			// Written to the drawing context, so the value stays in effect for the helpers called
			// after it.
			__x_x_x_x__x__x_xxx_x_.__x__x_xx_x_xxxx___xx_xx = 1.2f * opacity;
			BrainColor focusColor = _xx___x__x_x____xx_x_xxx._x____x______x__xxxx__xx;
			float extraWidth = 0f;
			// The extra width equals the line width when either condition holds. It later widens
			// the label padding and is passed to the text helper.
			if (___xxx_xx_x_x_xxx_xxxxxx.__x_x_____x____x_x__x_xx() || _xx_x_x__xxx_xxx___xx_x_)
			{
				extraWidth = lineWidth;
			}
			RectangleF bounds;
			// Centers and sizes are interpolated separately, so the rectangle resizes around a
			// center that moves. Example: a previous rectangle of 0,0,10,10 and a current one of
			// 20,0,30,10 at progress 0.5 give a 20 by 10 rectangle centered at (20,5), which is
			// 10,0,20,10.
			if (___xx_xxx__x_x__xxx_x_xx.HasValue)
			{
				RectangleF previous = ___xx_xxx__x_x__xxx_x_xx.Value;
				float previousCenterX = (previous.Left + previous.Right) / 2f;
				float previousCenterY = (previous.Top + previous.Bottom) / 2f;
				float width = previous.Width * inverseProgress + __xx_x__xx_xx_xx___x___x.Width * _xx__xx___x__xxx_x_xx_;
				float height = previous.Height * inverseProgress + __xx_x__xx_xx_xx___x___x.Height * _xx__xx___x__xxx_x_xx_;
				bounds = new RectangleF(previousCenterX * inverseProgress + centerX * _xx__xx___x__xxx_x_xx_ - width / 2f, previousCenterY * inverseProgress + centerY * _xx__xx___x__xxx_x_xx_ - height / 2f, width, height);
			}
			else
			{
				// Without a previous rectangle the item grows from zero size around its own
				// center. A 40 by 20 target at progress 0.5 is 20 by 10.
				float width2 = __xx_x__xx_xx_xx___x___x.Width * _xx__xx___x__xxx_x_xx_;
				float height2 = __xx_x__xx_xx_xx___x___x.Height * _xx__xx___x__xxx_x_xx_;
				bounds = new RectangleF(centerX - width2 / 2f, centerY - height2 / 2f, width2, height2);
			}
			// The center is taken again from the interpolated rectangle, so everything after this
			// point uses the animated center rather than the target's center.
			centerX = (bounds.Left + bounds.Right) / 2f;
			centerY = (bounds.Top + bounds.Bottom) / 2f;
			float scale = 1f;
			if ((!_x_x___xx_xx____x_x || _xx_x___xxx_x_xxxx____xx.__x___x_x_x_x_xx_x__xx) && _xx_xxxx_xxxxx__x_)
			{
				// A parabolic pulse. At progress 0 and 1 the term is 0.5 - 2*0.25 = 0, giving
				// scale 1. At progress 0.5 it is 1 + 2.4*0.5 = 2.2. The rectangle is scaled about
				// its center.
				scale = 1f + 2.4f * (0.5f - 2f * (_xx__xx___x__xxx_x_xx_ - 0.5f) * (_xx__xx___x__xxx_x_xx_ - 0.5f));
				float width3 = bounds.Width * scale;
				float height3 = bounds.Height * scale;
				bounds = new RectangleF(centerX - width3 / 2f, centerY - height3 / 2f, width3, height3);
			}
			// The offset is relative to the default base layer of 4. The same flag that enables
			// the pulse pins it to 4, which moves the ring, text and label to layers 8, 10 and 11.
			int layerOffset = _x__xx_xx___x_xx__xxxxx - 4;
			if (_xx_xxxx_xxxxx__x_)
			{
				layerOffset = 4;
			}
			// Scales the color's first component by the item's alpha fraction. A value of 200 with
			// alpha 127 out of 255 gives about 99.6.
			float backgroundAlpha = _xxx_xx_xx____x_x_x__x_.____x__x_x___x__x______ * alpha / ___x_x_xx__xxx_xx__xx_;
			float sizeValue = __x___x__x___xx__xx_x_xx;
			bool isDimmed = __xxx_xxxxx__x_x_x_xx_._x___x_x__xxxx_xxxxx_xx.__x___xxxxx_xx__x_xxx__(this);
			// True only when the context's id matches the entity's Id and the context is neither
			// of the two excluded types. Only then does the extra helper draw before the main one.
			bool isOwnedByUser = _x_xxx__x_x_x___x_x__x.____x_x_xx_xx_x == ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)___xxx_xx_x_x_xxx_xxxxxx).Id && !(_x_xxx__x_x_x___x_x__x is _____x__xx__x_xxxx_xxx__._x_xx_x_xxxx_xxxx______) && !(_x_xxx__x_x_x___x_x__x is _____x__xx__x_xxxx_xxx__.__xx_x_x_x_x_xxxx__x_xx_);
			if (isOwnedByUser)
			{
				___xx_xxxxx_xx_xx_xxx_(__x_x_x_x__x__x_xxx_x_, isDimmed, centerX, centerY, bounds, alphaFraction, ringColor, _xx_x___x_xxxxxx_xx__xx_, 4 + layerOffset);
			}
			_xxx__x__x_x_xxx____x__(__x_x_x_x__x__x_xxx_x_, centerX, centerY, bounds, _xx_x___x_xxxxxx_xx__xx_, 4 + layerOffset);
			// The helper's result replaces the color's first component only when it differs from
			// the current value.
			int priority = __x__xx__x__xx_xx_____(__x_x_x_x__x__x_xxx_x_._xx_x___xx__xx_xxx__x_x.____x__x_x___x__x______, false, __x_x____xx_x__x___xx__x(_____x____xxxxxx_x_x__x_));
			if (priority != __x_x_x_x__x__x_xxx_x_._xx_x___xx__xx_xxx__x_x.____x__x_x___x__x______)
			{
				__x_x_x_x__x__x_xxx_x_._xx_x___xx__xx_xxx__x_x = BrainColor._x_xx__xx__x_xxxx_x_(priority, __x_x_x_x__x__x_xxx_x_._xx_x___xx__xx_xxx__x_x);
			}
			// The background is drawn only when that component is above 1.
			if (_xxx_xx_xx____x_x_x__x_.____x__x_x___x__x______ > 1)
			{
				__xxxxxxx_xxxx_x_x_x____(__x_x_x_x__x__x_xxx_x_, _xx_x___x_xxxxxx_xx__xx_, BrainColor._x_xx__xx__x_xxxx_x_((int)backgroundAlpha, _xxx_xx_xx____x_x_x__x_));
			}
			// All items except the titled type shift their rectangle by the offset. The titled
			// type instead halves the offset further down.
			if (!(this is _____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx))
			{
				bounds = new RectangleF(bounds.Left + _xx_x___x_xxxxxx_xx__xx_.X, bounds.Top + _xx_x___x_xxxxxx_xx__xx_.Y, bounds.Width, bounds.Height);
			}
			float borderWidth = opacity * lineWidth * scale;
			// Snaps the rectangle to whole pixels and puts the left and top edges on half-pixel
			// coordinates. For example, X = 10.4 becomes 9.5 and a width of 20.6 becomes 21.
			bounds.X = (float)Math.Round(bounds.X) - 0.5f;
			bounds.Y = (float)Math.Round(bounds.Y) - 0.5f;
			bounds.Width = (float)Math.Round(bounds.Width);
			bounds.Height = (float)Math.Round(bounds.Height);
			if (_x_x_x____xxx_xx__xx_ != drawMode)
			{
				_x_x_x____xxx_xx__xx_ = drawMode;
			}
			BrainColor innerColor = _xx_xxxx_xxxxx__x_ ? focusColor : ringFillColor;
			// Each draw mode adjusts the shared blend object in its own way, and any other mode
			// leaves it unchanged. Only the third branch sets the value directly, to 0.5.
			if (drawMode == _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_.___x_x_x_x___xx__xx_)
			{
				______x_x_x___x__x__xxxx._xxx____x_x__xx___x_xx_(0.5f);
			}
			else if (drawMode == default(_x_x___x__xxxx____xxxx._xxx____xx_xx________xx_))
			{
				______x_x_x___x__x__xxxx._x_xx___x__xxx_x___x____(1f);
			}
			else if (drawMode == _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_.__x_x_xxxxxx____xxx)
			{
				______x_x_x___x__x__xxxx.__x_x______xxx_x__xx_x = 0.5f;
			}
			float blend = ______x_x_x___x__x__xxxx.__x_x______xxx_x__xx_x;
			float inverseBlend = 1f - blend;
			// Outer alpha blends between 242.25 (95% of 255) and the field, using the blend value.
			// At a blend of 0.5 it is their average.
			float outerAlpha = 242.25f * blend + _xxxxx_xxx_x_x_xxx__xxx_ * inverseBlend;
			// Entities that have a forgotten time are drawn at 30% of that alpha.
			if (___xxx_xx_x_x_xxx_xxxxxx.ForgottenDateTime.HasValue)
			{
				outerAlpha *= 0.3f;
			}
			float innerAlpha = ___x_x_xx__xxx_xx__xx_;
			// Dimmed items, and flagged items for which the helper check fails, get half their
			// outer and inner alpha.
			if ((__x__x_xx_x_xxxx_xx___ && !__x_x____xx_x__x___xx__x(_____x____xxxxxx_x_x__x_)) || isDimmed)
			{
				outerAlpha *= 0.5f;
				innerAlpha *= 0.5f;
			}
			// When this check passes, the outer alpha is set back to 242.25, which overrides the
			// forgotten and dimmed reductions above.
			if (__xxx_xxxxx__x_x_x_xx_._x_xxxxx__xx__xxx_x__xx(this))
			{
				outerAlpha = 242.25f;
			}
			BrainColor outerColor = BrainColor._x_xx__xx__x_xxxx_x_((int)(byte)outerAlpha, ringColor);
			// Each inner channel blends from the current inner color toward the highlight color by
			// the same blend value as the outer alpha.
			innerColor = BrainColor._x_xx__xx__x_xxxx_x_((int)(byte)innerAlpha, (int)(byte)(highlightColor.__xx____xx_______xx_xx_x * blend + innerColor.__xx____xx_______xx_xx_x * inverseBlend), (int)(byte)(highlightColor._xx_x_xx_x_xx___xxxxx___ * blend + innerColor._xx_x_xx_x_xx___xxxxx___ * inverseBlend), (int)(byte)(highlightColor._xxx_xx_x__xx__xxx__x_xx * blend + innerColor._xxx_xx_x__xx__xxx__x_xx * inverseBlend));
			// The ring is drawn at layer 4 plus the offset. The second-to-last argument is true
			// only when the target rectangle is wider than 1 pixel.
			_x_xx__xxxx__x_x__x_x(__x_x_x_x__x__x_xxx_x_, drawMode, 4 + layerOffset, bounds, sizeValue, borderWidth, outerColor, innerColor, fillColor, isOwnedByUser, isDimmed, __xx_x__xx_xx_xx___x___x.Width > 1f, ___xxx_xx_x_x_xxx_xxxxxx.Kind);
			// The titled type halves the offset before the icon and text helpers use it. Other
			// items move the center by the full offset instead.
			if (this is _____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx)
			{
				_xx_x___x_xxxxxx_xx__xx_ = new PointF(0.5f * _xx_x___x_xxxxxx_xx__xx_.X, 0.5f * _xx_x___x_xxxxxx_xx__xx_.Y);
			}
			else
			{
				centerX += _xx_x___x_xxxxxx_xx__xx_.X;
				centerY += _xx_x___x_xxxxxx_xx__xx_.Y;
			}
			// The final snapped rectangle and the opacity are kept on the instance after this
			// call.
			__xx__xxxxx____xx_xxx__ = bounds;
			____xxx__x_xx___x__xx_ = opacity;
			// Set once progress reaches the threshold, or the background component is at least 1,
			// and only while the target is at most 1 pixel wide. This method never clears it.
			if ((_xx__xx___x__xxx_x_xx_ >= __x___xxxx_x___xxx_xx__ || _xxx_xx_xx____x_x_x__x_.____x__x_x___x__x______ >= 1) && __xx_x__xx_xx_xx___x___x.Width <= 1f)
			{
				_xx__x____xxx_xxx_x_xx_ = true;
			}
			PointF iconPosition = new PointF(0f, 0f);
			PointF labelPosition = new PointF(0f, 0f);
			PointF textPosition = new PointF(0f, 0f);
			// For the titled type, outside pulse mode, the icon, text and label positions all come
			// from the same method, called with different sizes. A returned position is shifted by
			// the offset only when both of its coordinates are non-zero.
			if (this is _____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx && !_xx_xxxx_xxxxx__x_)
			{
				_____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx titledItem = this as _____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx;
				SizeF iconSize = new SizeF(__x___xx_xxxxx__xx__xx, _x__x___x__xx_x____x__x);
				// The measured size is computed only when its width or height is still zero, and
				// is reused after that.
				if (__xxxxx___xx____xx___.Width == 0f || __xxxxx___xx____xx___.Height == 0f)
				{
					__xxxxx___xx____xx___ = __x_x_x_x__x__x_xxx_x_._xxxx_xx__x__xx___x__x_.___x_xxxx__x___x__xx_x_(_x_x__x__xxx_x______xx_x, _xx_xxxxxx_x_xxx_xx___, lineWidth);
				}
				iconPosition = titledItem._xx__xxx_xxx___xxxxxx_x(iconSize, __x_x_x_x__x__x_xxx_x_, BrainColor._x_xx__xx__x_xxxx_x_(alpha, fillColor), _x__xx_xx___x_xx__xxxxx, _xx_x___x_xxxxxx_xx__xx_, null);
				if (iconPosition.X != 0f && iconPosition.Y != 0f)
				{
					iconPosition = new PointF(iconPosition.X + _xx_x___x_xxxxxx_xx__xx_.X, iconPosition.Y + _xx_x___x_xxxxxx_xx__xx_.Y);
				}
				textPosition = titledItem._xx__xxx_xxx___xxxxxx_x(__xxxxx___xx____xx___, __x_x_x_x__x__x_xxx_x_, BrainColor._x_xx__xx__x_xxxx_x_(alpha, fillColor), _x__xx_xx___x_xx__xxxxx, _xx_x___x_xxxxxx_xx__xx_, null);
				if (textPosition.X != 0f && textPosition.Y != 0f)
				{
					textPosition = new PointF(textPosition.X + _xx_x___x_xxxxxx_xx__xx_.X, textPosition.Y + _xx_x___x_xxxxxx_xx__xx_.Y);
				}
				// With an extra width of 3 and a width field of 10, the extra padding is 3 +
				// 10*0.2 = 5. With no extra width it is 0.
				float extraPadding = (extraWidth > 0f) ? (extraWidth + __x__xx_xxx_xxxxx_x_xx_x * 0.2f) : 0f;
				float padding = __x_x_x_x__x__x_xxx_x_._xxxxxxx_x__x__xx_xx_xx + extraPadding;
				SizeF labelSize = new SizeF((__xxxxx___xx____xx___.Width + padding) * 1f, titledItem.__x_xx_x__xx__xx_x__xx__ * 1.3f);
				labelPosition = titledItem._xx__xxx_xxx___xxxxxx_x(__xxxxx___xx____xx___, __x_x_x_x__x__x_xxx_x_, BrainColor._x_xx__xx__x_xxxx_x_(alpha, fillColor), _x__xx_xx___x_xx__xxxxx, _xx_x___x_xxxxxx_xx__xx_, labelSize);
			}
			if (_xxxxxxx__xxx_xx_xxxx_x != 0f && !(this is _____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx))
			{
				centerX -= __xx_x__xx_xx_xx___x___x.Height;
				centerY += __xx_x__xx_xx_xx___x___x.Height;
			}
			// Computed before the opacity check because the badge and icon helpers further down
			// also use it.
			int textAlpha = __x__xx__x__xx_xx_____(alpha, isDimmed, __x_x____xx_x__x___xx__x(_____x____xxxxxx_x_x__x_));
			// Text is skipped at zero opacity, for example at the end of a reverse run.
			if (opacity > 0f)
			{
				BrainColor textColor = BrainColor._x_xx__xx__x_xxxx_x_(textAlpha, (int)fillColor.__xx____xx_______xx_xx_x, (int)fillColor._xx_x_xx_x_xx___xxxxx___, (int)fillColor._xxx_xx_x__xx__xxx__x_xx);
				// Draws the text at layer 6 plus the offset and returns its size, which the
				// helpers after it depend on.
				SizeF textSize = _x__xxx__x_x___x__x_xx(__x_x_x_x__x__x_xxx_x_, drawMode, out _, _xx__xx___x__xxx_x_xx_, _xx_x___x_xxxxxx_xx__xx_, lineWidth, sizeValue, iconPosition, centerX, centerY, opacity, scale, extraWidth, 6 + layerOffset, textColor, translucentColor, false);
				BrainColor edgeColor = BrainColor._x_xx__xx__x_xxxx_x_((int)(byte)(_x_x___x_xxx_x_x_x__x___ * (isDimmed ? 0.5f : 1f) * ___x_x_xx__xxx_xx__xx_), ringEdgeColor);
				if (drawMode == _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_.___x_x_x_x___xx__xx_)
				{
					_xxxxxx_xxx_x__xx_x____(__x_x_x_x__x__x_xxx_x_, _____x____xxxxxx_x_x__x_, isDimmed, drawMode, lineWidth, _xx__xx___x__xxx_x_xx_, opacity, textColor, translucentColor, labelColor, ringColor, edgeColor, highlightColor, textSize, _xx_x___x_xxxxxx_xx__xx_, bounds, sizeValue, borderWidth, labelPosition, textPosition, centerX, centerY, scale, extraWidth, 13, __xx_x__xx_xx_xx___x___x.Width > 1f, ___xxx_xx_x_x_xxx_xxxxxx.Kind);
				}
				// Goes to layer 16 in the first draw mode or when the check passes, and to layer
				// 12 otherwise.
				_xxx__x__x_____x_xx_xx(__x_x_x_x__x__x_xxx_x_, textSize, alpha, centerX, centerY, scale, opacity, lineWidth, (drawMode != _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_.___x_x_x_x___xx__xx_ && !__xxx_xxxxx__x_x_x_xx_._x_xxxxx__xx__xxx_x__xx(this)) ? 12 : 16, isDimmed, __x_x____xx_x__x___xx__x(_____x____xxxxxx_x_x__x_), true);
			}
			// In the first draw mode the label goes to fixed layer 16. Otherwise it follows the
			// base layer.
			int labelLayer = (drawMode == _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_.___x_x_x_x___xx__xx_) ? 16 : (7 + layerOffset);
			__x_x_xx__x__x_x____xxx(drawMode, isDimmed, __xxx_xxxxx__x_x_x_xx_, __x_x_x_x__x__x_xxx_x_, _xx__xx___x__xxx_x_xx_, opacity, lineWidth, accentColor, lineColor, shadowColor, baseColor, labelLayer);
			// Runs only when the field is set and the first draw mode is not active, at fixed
			// layer 20.
			if (_x__x_xxx______xxx_x_x__ != null && drawMode != _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_.___x_x_x_x___xx__xx_)
			{
				_x_xx_x_xxxx___x_xx___(__x_x_x_x__x__x_xxx_x_, isDimmed, drawMode, bounds, _____x____xxxxxx_x_x__x_, labelColor, bounds.Size, sizeValue, extraWidth, 20);
			}
			// The decorations in this block are skipped when the flag is set or when the context
			// is the excluded type. The counter is reset before the helper's result is stored.
			if (!__x__x_xx_x_xxxx_xx___ && !(_x_xxx__x_x_x___x_x__x is _____x__xx__x_xxxx_xxx__.__xx_x_x_x_x_xxxx__x_xx_))
			{
				_x_x_xx_x_xx__x__x____ = 0;
				___x___x__x_x___xxxx_xx_ = _x_xxxx__x____xxx___x(__x_x_x_x__x__x_xxx_x_, drawMode, bounds, lineWidth * opacity, __x_x____xx_x__x___xx__x(_____x____xxxxxx_x_x__x_));
				// Each of the three badge calls is gated by its own condition and uses the text
				// alpha and the snapped rectangle.
				if (___xxx_xx_x_x_xxx_xxxxxx.ACType == 1)
				{
					____xx_x__x_x_x_x__x_(_x__x_x______x_x_xx_x.___x_x___x___x_x_xxx_x, __x_x_x_x__x__x_xxx_x_, bounds, textAlpha, drawMode);
				}
				if (___x_xxxx_x__x___xx__x__.__xxx_x___x_x______ && ___xxx_xx_x_x_xxx_xxxxxx._x_xxx_xxxx___xxx_xxx_xx.___x_x_xxx____xx_x__xx)
				{
					____xx_x__x_x_x_x__x_(_x__x_x______x_x_xx_x._xxx_xx_x_xxxx__x_xx____, __x_x_x_x__x__x_xxx_x_, bounds, textAlpha, drawMode);
				}
				if (___x_xxxx_x__x___xx__x__._xx_____xxxxxxxx_x___xx_ && ___xxx_xx_x_x_xxx_xxxxxx._x_xxx_xxxx___xxx_xxx_xx.__x___x_xx_x__x_xx__x_xx > 0)
				{
					____xx_x__x_x_x_x__x_(_x__x_x______x_x_xx_x._xxxxxxx_x_x_____xxx, __x_x_x_x__x__x_xxx_x_, bounds, textAlpha, drawMode);
				}
				// Entities of the Tag kind skip this helper.
				if (___xxx_xx_x_x_xxx_xxxxxx.Kind != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Tag)
				{
					_xx___x___xx_x_____x_x(__x_x_x_x__x__x_xxx_x_, drawMode, bounds, sizeValue, lineWidth * opacity, textAlpha, __x_x____xx_x__x___xx__x(_____x____xxxxxx_x_x__x_), isDimmed, false);
				}
				if (!__xxx_xxxxx__x_x_x_xx_._x___x_x__xxxx_xxxxx_xx.__xxx_____x_x__xxx_x__)
				{
					_xx___________xx___x_xx_(__x_x_x_x__x__x_xxx_x_, _xx__xx___x__xxx_x_xx_, opacity, lineWidth, highlightColor, lineColor, shadowColor, baseColor, 17);
				}
			}
			if (_xx__xx___x__xxx_x_xx_ >= 1f)
			{
				___x_xx__xxx_xxx_x____xx = __x__xx_xxx_xxxxx_x_xx_x;
			}
		}
	}
}
