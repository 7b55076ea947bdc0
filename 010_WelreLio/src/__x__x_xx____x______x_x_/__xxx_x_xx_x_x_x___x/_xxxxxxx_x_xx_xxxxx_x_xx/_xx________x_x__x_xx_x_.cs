/*
 * Lays out and draws the interactive parts of a panel that holds up to six list slots (indices 0
 * to 5): selectable areas that carry integer states, plus scrollbars built as pairs of track and
 * thumb buttons. Per-slot column and row counts drive the item counts and maximum scroll offsets,
 * which the two scrollbar builders turn into thumb geometry. The point-to-offset method converts a
 * pointer position back into an offset using the same maximum. The scrollbar builders only append
 * to the shared button list, so the list must be emptied with the reset method before each
 * rebuild. The draw method then paints the areas first and every button afterwards, in insertion
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.__xx____x____xxxx_____xx;
using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxx__x_xx_xx__x_____x;

namespace WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx
{
	/// <summary>
	/// Subclasses fill the area and state lists and the per-slot counts, and they decide when the
	/// reset, scrollbar and draw methods are called.
	/// </summary>
	public abstract class _xx________x_x__x_xx_x_ : __x_x_x_xx__x____x_xx_x_
	{
		/// <summary>
		/// Column count for each list slot, indexed by slot number (0 to 5). Lists 2, 4 and 5 use
		/// it as the number of visible entries.
		/// </summary>
		public int[] ____x__xx_x__x__x__x__x;

		/// <summary>
		/// Row count for each list slot, indexed the same way as the column counts.
		/// </summary>
		public int[] ____xx__xxxxx__x___x____;

		/// <summary>
		/// Areas kept parallel to the state list: entry i here belongs to state i there, so both
		/// lists must grow and shrink together.
		/// </summary>
		protected List<_xx__xxx__xx_xx____xx> _xx__xx_x__xxx_x_______x;

		/// <summary>
		/// State for each area. A value of -1 means the area is drawn plain and is not tied to the
		/// lookup object; any other value is what the hit test returns.
		/// </summary>
		protected List<int> _x___x__xxxx_xxxx_x___x;

		// Buttons
		protected List<_______x__xxx_x_xxxxx_x> __x_x___xxx__x_x_x___x;

		// const
		public const float _x____xx___x__xxxx__x__x = 3.5f;

		/// <summary>
		/// Serves as the stroke width for areas, the inset between the track and the thumb, and the
		/// amount the thumb's secondary area grows on every side.
		/// </summary>
		public const float _x_x_x__x____x___xx_x___ = 1.5f;

		public const float _x_xxxxx__x_______x___xx = 7f;

		/// <summary>
		/// Paints every area with its state and then every button. The buttons come last so that
		/// scrollbars sit on top of the areas.
		/// </summary>
		public void _xxxx_xx_xxxxxx_xxx___x()
		{
			for (int i = 0; i < _x___x__xxxx_xxxx_x___x.Count; i++)
			{
				// Reading by index assumes the area list is at least as long as the state list; a
				// shorter area list throws here.
				int state = _x___x__xxxx_xxxx_x___x[i];
				_xx__xxx__xx_xx____xx area = _xx__xx_x__xxx_x_______x[i];

				___xxx___x_x_x__x____x__._x_x_xx____x__x__xx____x = __x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;

				___xxx___x_x_x__x____x__._____x__xx_xx__xxx = __x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
				if (state == 1)
					___xxx___x_x_x__x____x__._____x__xx_xx__xxx = __x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;

				___xxx___x_x_x__x____x__._xx_xxx_x__x_xxxxx__x_ = _x_x_x__x____x___xx_x___;

				// Areas with a real state get a corner radius of 5, while areas with state -1 get
				// a radius of 2.
				__xxx_xxx_xxx__xx___xxxx._____xx____x__x_xxxx_xx_ style = ___xxx___x_x_x__x____x__.__x__x___x_x_xxx_xx_xx(
														area,
														state > -1 ? 5f : 2f,
														0f);
				// Only areas with a state get the object that the generic lookup returns for that
				// state, centred on the area.
				if (state > -1)
				{
					style.___xxxx_xx____xx__xx_xx(
												area,
												0f,
												_x_xxx_x_____x___xx_x__.Center)._xx__xxx____x__x__xxxx_(
												(object)this.___xxx_______x_x__xxx___<__xx___xxx_x_x_x___xxxx_>().__x___x____x__x__x_(state, this))._xxx_xxx___xx_xxx_xx__(18);
				}
				else
				{
					style._xxx__xx_xxxxxxx_xxx__(18);
				}
			}

			// Buttons draw with the panel's hover state, so a button whose id is hovered switches
			// to the scheme's highlight stroke.
			foreach (_______x__xxx_x_xxxxx_x button in __x_x___xxx__x_x_x___x)
			{
				button._xxxx_x_x_x__xxxx_xxxx_x(___xxx___x_x_x__x____x__, _xxxx_xx_x___x_xxxx__x_, _xx__x_x_xxxxx__x_x____);
			}
		}

		// class constructor
		public _xx________x_x__x_xx_x_()
		{
			// Six slots per array, one for each list index that the switch statements handle (0 to
			// 5).
			____xx__xxxxx__x___x____ = new int[6];
			____x__xx_x__x__x__x__x = new int[6];
			_xx__xx_x__xxx_x_______x = new List<_xx__xxx__xx_xx____xx>();
			_x___x__xxxx_xxxx_x___x = new List<int>();
			__x_x___xxx__x_x_x___x = new List<_______x__xxx_x_xxxxx_x>();
		}

		/// <summary>
		/// Gives the largest zero-based index along the scrolled direction. For lists 1 and 3 this
		/// is rows - 1, and for the others it is columns - 1. Math.Max keeps the result at 0 or
		/// more even when a count is 0. For example, 4 columns on list 2 gives 3.
		/// </summary>
		public int __xxxxx____xxxx_xx___x_(_xx__xxx__xx_xx____xx bounds, _xx__xxx__xx_xx____xx trackBounds, int listIndex)
		{
			int rows = Math.Max(1, ____xx__xxxxx__x___x____[listIndex]);
			int columns = Math.Max(1, ____x__xx_x__x__x__x__x[listIndex]);

			if (listIndex == 1 || listIndex == 3)
				return rows - 1;

			return columns - 1;
		}

		/// <summary>
		/// Returns the state of the first area, in list order, that contains the point. If no area
		/// contains it, the result is -1, the same value used for areas without a state.
		/// Overlapping areas resolve to the earliest one.
		/// </summary>
		public int _x___x_xx__x_xxxxx_x____(_xxxx____x_xxx___xx_xxxx point)
		{
			for (int i = 0; i < _x___x__xxxx_xxxx_x___x.Count; i++)
			{
				int state = _x___x__xxxx_xxxx_x___x[i];

				if (_xx__xx_x__xxx_x_______x[i].__xx__x__x__x_x_x__(point))
					return state;
			}
			return -1;
		}

		/// <summary>
		/// Turns a pointer position on a track into a scroll offset. A 5-unit margin plus half the
		/// thumb is taken off each end, so the thumb centre maps to 0 at one end and to the maximum
		/// at the other. Example: track starting at 100 with extent 200 and a thumb 20 long gives a
		/// margin of 15, so a point at 115 gives 0 and a point at 285 gives (285-100-15)/170 = 1.
		/// The result is not clamped, so points outside the margins give values below 0 or above
		/// the maximum.
		/// </summary>
		public int __xxxx__x_x_x_x_x___x_x_(_xx__xxx__xx_xx____xx trackBounds, _xx__xxx__xx_xx____xx thumbBounds, int listIndex, _xxxx____x_xxx___xx_xxxx point)
		{
			float margin = 5;
			float halfThumb = thumbBounds._x___xx__xxx__xx_x_____ / 2;

			// Lists 1 and 3 measure along the track's left edge and width, which matches the
			// horizontal builder's special cases. All other lists measure along the top edge and
			// height.
			if (listIndex == 1 || listIndex == 3)
				halfThumb = thumbBounds._x_xxx_____x__x_xxx___x_ / 2;

			margin += halfThumb;

			float ratio = (point._xxx_xxxx___x_xx_xxx__x_ - trackBounds.___xx__xxxx______xxx____ - margin) / (trackBounds._x___xx__xxx__xx_x_____ - 2 * margin);

			if (listIndex == 1 || listIndex == 3)
				ratio = (point._x_xxxxx__xx__x_xx__xx_ - trackBounds._x__x_______xx__x_xxx___ - margin) / (trackBounds._x_xxx_____x__x_xxx___x_ - 2 * margin);

			return (int)Math.Round(___xx_x_x___x__xxxxxx_xx(listIndex) * ratio);
		}

		/// <summary>
		/// Maximum scroll offset per slot; slot 0 and unknown slots never scroll. Lists 1 and 3
		/// scroll by whole rows. For example, 23 items in 4 columns with 3 visible rows gives
		/// ceil((23-12)/4) = ceil(2.75) = 3. Lists 2, 4 and 5 scroll by single entries: count minus
		/// visible, floored at 0. Lists 2 and 5 read the same collection.
		/// </summary>
		public virtual int ___xx_x_x___x__xxxxxx_xx(int listIndex)
		{
			int columns = ____x__xx_x__x__x__x__x[listIndex];
			int rows = ____xx__xxxxx__x___x____[listIndex];

			int maxScroll = 0;

			switch (listIndex)
			{
				case 0:
					maxScroll = 0;
					break;
				case 1:
					maxScroll = (int)Math.Ceiling((__x___x__xx___x___xx____.__xx_x_xxx_x___x__x____.Count - columns * rows) / (float)columns);
					if (maxScroll < 0)
						maxScroll = 0;
					break;
				case 4:
					maxScroll = Math.Max(0, (__x___x__xx___x___xx____.__xxxx___xx__x_x_xxxxx__.Count - columns));
					if (maxScroll < 0)
						maxScroll = 0;
					break;
				case 3:
					maxScroll = (int)Math.Ceiling((__x___x__xx___x___xx____.____x__x_xxxx_x__x___xx_.Count - columns * rows) / (float)columns);
					if (maxScroll < 0)
						maxScroll = 0;
					break;
				case 2:
				case 5:
					maxScroll = Math.Max(0, (__x___x__xx___x___xx____.____x____x_xxx_x_xx_xx__.Count - columns));
					if (maxScroll < 0)
						maxScroll = 0;
					break;
			}

			return maxScroll;
		}

		/// <summary>
		/// Total number of scroll units per slot, in the same units as the maximum offset. Lists 1
		/// and 3 count rows, so 23 items in 4 columns gives ceil(5.75) = 6. With the maximum of 3,
		/// that leaves 3 visible rows, which is exactly the share the thumb covers.
		/// </summary>
		public virtual int _x___x_xxxx__xxx_xx____x(int listIndex)
		{
			switch (listIndex)
			{
				case 0: return 0;
				case 1: return (int)Math.Ceiling(__x___x__xx___x___xx____.__xx_x_xxx_x___x__x____.Count * 1f / ____x__xx_x__x__x__x__x[1]);
				case 4: return __x___x__xx___x___xx____.__xxxx___xx__x_x_xxxxx__.Count;
				case 3: return (int)Math.Ceiling(__x___x__xx___x___xx____.____x__x_xxxx_x__x___xx_.Count * 1f / ____x__xx_x__x__x__x__x[3]);
				case 2:
				case 5: return __x___x__xx___x___xx____.____x____x_xxx_x_xx_xx__.Count;
				default: return 0;
			}
		}

		/// <summary>
		/// Builds a vertical scrollbar as two buttons: a translucent track, then a more opaque
		/// thumb. By default the bar sits inside the right edge of bounds, and with opposite set it
		/// sits inside the left edge. Nothing is added when there is nothing to scroll, so callers
		/// can invoke it for every list.
		/// </summary>
		protected void _x_x_x_xxxxx___xx_x_x_x(_xx__xxx__xx_xx____xx bounds
												, int listIndex
												, int scrollPosition
												, int maxScroll
												, bool opposite = false)
		{
			if (maxScroll <= 0)
				return;

			// Clamping keeps the thumb inside the track if the stored position is larger than the
			// current maximum, for example after the list shrinks.
			scrollPosition = Math.Min(scrollPosition, maxScroll);

			int itemCount = _x___x_xxxx__xxx_xx____x(listIndex);

			// The bar spans from 12.5 to 3.5 units in from the edge, a width of 9, and is inset 7
			// units from the top and bottom.
			float left = bounds._xx_xx_xxx_xxxxx_x__x_xx - 10.5f - 2;
			float right = bounds._xx_xx_xxx_xxxxx_x__x_xx - _x____xx___x__xxxx__x__x;
			if (opposite)
			{
				left = bounds._x__x_______xx__x_xxx___ + _x____xx___x__xxxx__x__x;
				right = bounds._x__x_______xx__x_xxx___ + 10.5f + 2;
			}

			float top = bounds.___xx__xxxx______xxx____ + 7;
			float bottom = bounds._xx_xxx____x_x___x_xxxx_ - 7;

			___xxx___x_x_x__x____x__._xx_xxx_x__x_xxxxx__x_ = 1f;
			___xxxx_xxx_xxxx____x__._xxx_xxxxx_x_x__x_xx___ scheme = _xxxx_xx_x___x_xxxx__x_._x__x___xxxx____x_xxxx__().____x_x___x__xx_xxx_;
			__x_x__x_x_xx__xx_xxx_x_ trackColor = scheme.____xxx_xxxx__x_x______,
				thumbColor = scheme.__xx_x__x__xxx__xxxxxx_;

			___xxx___x_x_x__x____x__._____x__xx_xx__xxx = __x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;

			// The track reuses the scheme's track colour with alpha 60. The thumb later uses alpha
			// 140, so it reads stronger than the track.
			___xxx___x_x_x__x____x__._x_x_xx____x__x__xx____x = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(60, (int)trackColor.___xxx__xx_xx___x___xxx, (int)trackColor.___xx_xx_______x_____xxx, (int)trackColor._xxxxx_x_x_x_____x_x___);

			_xx__xxx__xx_xx____xx trackRect = new _xx__xxx__xx_xx____xx(left, top, right - left, bottom - top);

			_______x__xxx_x_xxxxx_x trackButton = new _______x__xxx_x_xxxxx_x(listIndex,
																		trackRect,
																		5f,
																		___xxx___x_x_x__x____x__._x_x_xx____x__x__xx____x,
																		___xxx___x_x_x__x____x__._____x__xx_xx__xxx,
																		___xxx___x_x_x__x____x__._xx_xxx_x__x_xxxxx__x_,
																		0f,
																		null);

			// The track is added before the thumb, so the draw loop paints the thumb over it.
			__x_x___xxx__x_x_x___x.Add(trackButton);

			___xxx___x_x_x__x____x__._x_x_xx____x__x__xx____x = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(140, (int)thumbColor.___xxx__xx_xx___x___xxx, (int)thumbColor.___xx_xx_______x_____xxx, (int)thumbColor._xxxxx_x_x_x_____x_x___);

			float innerLeft = left + _x_x_x__x____x___xx_x___;
			float innerRight = right - _x_x_x__x____x___xx_x___;
			float innerTop = top + _x_x_x__x____x___xx_x___;
			float innerBottom = bottom - _x_x_x__x____x___xx_x___;

			float innerHeight = innerBottom - innerTop;

			// The thumb covers the visible share of the content. For example, 6 rows, a maximum of
			// 3 and position 1 give ratios 1/6 and 4/6; with an inner height of 120, the thumb
			// runs from 20 to 80 below the inner top.
			float startRatio = 1f * scrollPosition / itemCount;
			float endRatio = 1f * (itemCount - maxScroll + scrollPosition) / itemCount;

			float thumbTop = innerTop + innerHeight * startRatio;
			float thumbBottom = innerTop + innerHeight * endRatio;

			bool enlarged = false;

			// A thumb shorter than 14 units is grown evenly about its centre to 14. For example, 8
			// units long grows by 3 at each end.
			if (thumbBottom - thumbTop < 14f)
			{
				enlarged = true;
				float missing = 14f - (thumbBottom - thumbTop);
				thumbTop -= missing / 2;
				thumbBottom += missing / 2;
			}

			// After growing, the thumb is pushed back inside the inner range at whichever end it
			// crossed, keeping its length of 14.
			if (thumbTop < innerTop && enlarged)
			{
				thumbTop = innerTop;
				thumbBottom = innerTop + 14f;
			}

			if (thumbBottom > innerBottom && enlarged)
			{
				thumbTop = innerBottom - 14f;
				thumbBottom = innerBottom;
			}

			_xx__xxx__xx_xx____xx thumbRect = new _xx__xxx__xx_xx____xx(innerLeft, thumbTop, innerRight - innerLeft, thumbBottom - thumbTop);
			_______x__xxx_x_xxxxx_x thumbButton = new _______x__xxx_x_xxxxx_x(listIndex,
																		thumbRect,
																		_x____xx___x__xxxx__x__x,
																		___xxx___x_x_x__x____x__._x_x_xx____x__x__xx____x,
																		___xxx___x_x_x__x____x__._____x__xx_xx__xxx,
																		___xxx___x_x_x__x____x__._xx_xxx_x__x_xxxxx__x_,
																		0f,
																		null);

			__x_x___xxx__x_x_x___x.Add(thumbButton);

			// When this flag is off, both buttons get lookup objects and secondary areas without
			// any extension. The thumb's secondary area is 1.5 units larger on every side than its
			// drawn rectangle. The early return skips the per-list widening below.
			if (!_xxxx_xx_x___x_xxxx__x_._x__xxx_xx_x___x__xxxx_._x_xx____xxxx__x_x____)
			{
				trackButton.___x___x_x_xx__x___x_x = this.___xxx_______x_x__xxx___<_xxx_x___xxxx____xxxx_>().__x_x_xxx_xxxx_xx_xxxx_(this, listIndex, thumbRect, trackRect, false);
				trackButton._x_xx__xx_x__xxx_x_xxxxx = trackRect;

				thumbButton.___x___x_x_xx__x___x_x = this.___xxx_______x_x__xxx___<_xxx_x___xxxx____xxxx_>().__x_x_xxx_xxxx_xx_xxxx_(this, listIndex, thumbRect, trackRect, true);
				thumbButton._x_xx__xx_x__xxx_x_xxxxx = _xx__xxx__xx_xx____xx.___x_x___x_xx_____x_x_(thumbRect._x__x_______xx__x_xxx___ - _x_x_x__x____x___xx_x___,
																				thumbRect.___xx__xxxx______xxx____ - _x_x_x__x____x___xx_x___,
																				thumbRect._xx_xx_xxx_xxxxx_x__x_xx + _x_x_x__x____x___xx_x___,
																				thumbRect._xx_xxx____x_x___x_xxxx_ + _x_x_x__x____x___xx_x___);

				return;
			}

			// With the flag on, list 2's rectangles widen 7 units to the left and reach the right
			// edge of bounds. List 4's rectangles reach from the left edge of bounds to 7 units
			// past their right edge. Only the secondary areas and lookup objects change; the drawn
			// rectangles set at construction stay as they were.
			if (listIndex == 2)
			{
				trackRect = _xx__xxx__xx_xx____xx.___x_x___x_xx_____x_x_(trackRect._x__x_______xx__x_xxx___ - 7f, trackRect.___xx__xxxx______xxx____, bounds._xx_xx_xxx_xxxxx_x__x_xx, trackRect._xx_xxx____x_x___x_xxxx_);
				thumbRect = _xx__xxx__xx_xx____xx.___x_x___x_xx_____x_x_(thumbRect._x__x_______xx__x_xxx___ - 7f, thumbRect.___xx__xxxx______xxx____, bounds._xx_xx_xxx_xxxxx_x__x_xx, thumbRect._xx_xxx____x_x___x_xxxx_);
			}
			else if (listIndex == 4)
			{
				trackRect = _xx__xxx__xx_xx____xx.___x_x___x_xx_____x_x_(bounds._x__x_______xx__x_xxx___, trackRect.___xx__xxxx______xxx____, trackRect._xx_xx_xxx_xxxxx_x__x_xx + 7f, trackRect._xx_xxx____x_x___x_xxxx_);
				thumbRect = _xx__xxx__xx_xx____xx.___x_x___x_xx_____x_x_(bounds._x__x_______xx__x_xxx___, thumbRect.___xx__xxxx______xxx____, thumbRect._xx_xx_xxx_xxxxx_x__x_xx + 7f, thumbRect._xx_xxx____x_x___x_xxxx_);
			}

			trackButton.___x___x_x_xx__x___x_x = this.___xxx_______x_x__xxx___<_xxx_x___xxxx____xxxx_>().__x_x_xxx_xxxx_xx_xxxx_(this, listIndex, thumbRect, trackRect, false);
			trackButton._x_xx__xx_x__xxx_x_xxxxx = trackRect;

			thumbButton.___x___x_x_xx__x___x_x = this.___xxx_______x_x__xxx___<_xxx_x___xxxx____xxxx_>().__x_x_xxx_xxxx_xx_xxxx_(this, listIndex, thumbRect, trackRect, true);
			thumbButton._x_xx__xx_x__xxx_x_xxxxx = thumbRect;
		}

		/// <summary>
		/// Horizontal counterpart of the vertical builder. The bar spans from 12.5 to 3.5 units
		/// above the bottom of bounds, or below the top when opposite is set, and is inset 7 units
		/// from the left and right sides. The thumb is sized along the inner width with the same
		/// 14-unit minimum and clamping.
		/// </summary>
		protected void __xxxx_x_xx_____xxxx(_xx__xxx__xx_xx____xx bounds, int listIndex, int scrollPosition, int maxScroll, bool opposite = false)
		{
			if (maxScroll <= 0)
				return;

			scrollPosition = Math.Min(scrollPosition, maxScroll);

			int itemCount = _x___x_xxxx__xxx_xx____x(listIndex);

			float top = bounds._xx_xxx____x_x___x_xxxx_ - 10.5f - 2;
			float bottom = bounds._xx_xxx____x_x___x_xxxx_ - _x____xx___x__xxxx__x__x;
			if (opposite)
			{
				top = bounds.___xx__xxxx______xxx____ + _x____xx___x__xxxx__x__x;
				bottom = bounds.___xx__xxxx______xxx____ + 10.5f + 2;
			}

			float left = bounds._x__x_______xx__x_xxx___ + 7;
			float right = bounds._xx_xx_xxx_xxxxx_x__x_xx - 7;

			___xxx___x_x_x__x____x__._xx_xxx_x__x_xxxxx__x_ = 1f;
			___xxxx_xxx_xxxx____x__._xxx_xxxxx_x_x__x_xx___ scheme = _xxxx_xx_x___x_xxxx__x_._x__x___xxxx____x_xxxx__().____x_x___x__xx_xxx_;
			__x_x__x_x_xx__xx_xxx_x_ trackColor = scheme.____xxx_xxxx__x_x______,
				thumbColor = scheme.__xx_x__x__xxx__xxxxxx_;

			___xxx___x_x_x__x____x__._x_x_xx____x__x__xx____x = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(60, (int)trackColor.___xxx__xx_xx___x___xxx, (int)trackColor.___xx_xx_______x_____xxx, (int)trackColor._xxxxx_x_x_x_____x_x___);
			___xxx___x_x_x__x____x__._____x__xx_xx__xxx = __x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
			_xx__xxx__xx_xx____xx trackRect = new _xx__xxx__xx_xx____xx(left, top, right - left, bottom - top);

			_______x__xxx_x_xxxxx_x trackButton = new _______x__xxx_x_xxxxx_x(listIndex,
																		trackRect,
																		5f,
																		___xxx___x_x_x__x____x__._x_x_xx____x__x__xx____x,
																		___xxx___x_x_x__x____x__._____x__xx_xx__xxx,
																		___xxx___x_x_x__x____x__._xx_xxx_x__x_xxxxx__x_,
																		0f,
																		null);

			__x_x___xxx__x_x_x___x.Add(trackButton);

			___xxx___x_x_x__x____x__._x_x_xx____x__x__xx____x = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(140, (int)thumbColor.___xxx__xx_xx___x___xxx, (int)thumbColor.___xx_xx_______x_____xxx, (int)thumbColor._xxxxx_x_x_x_____x_x___);

			float innerLeft = left + _x_x_x__x____x___xx_x___;
			float innerRight = right - _x_x_x__x____x___xx_x___;
			float innerTop = top + _x_x_x__x____x___xx_x___;
			float innerBottom = bottom - _x_x_x__x____x___xx_x___;

			float innerWidth = innerRight - innerLeft;

			// Same ratios as the vertical builder. For example, 10 entries with a maximum of 4 at
			// position 2 give 0.2 to 0.8 of the inner width.
			float startRatio = 1f * scrollPosition / itemCount;
			float endRatio = 1f * (itemCount - maxScroll + scrollPosition) / itemCount;

			float thumbLeft = innerLeft + innerWidth * startRatio;
			float thumbRight = innerLeft + innerWidth * endRatio;

			bool enlarged = false;
			if (thumbRight - thumbLeft < 14f)
			{
				enlarged = true;
				float missing = 14f - (thumbRight - thumbLeft);
				thumbLeft -= missing / 2;
				thumbRight += missing / 2;
			}

			if (thumbLeft < innerLeft && enlarged)
			{
				thumbLeft = innerLeft;
				thumbRight = innerLeft + 14f;
			}

			if (thumbRight > innerRight && enlarged)
			{
				thumbLeft = innerRight - 14f;
				thumbRight = innerRight;
			}

			___xxx___x_x_x__x____x__._____x__xx_xx__xxx = __x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
			_xx__xxx__xx_xx____xx thumbRect = new _xx__xxx__xx_xx____xx(thumbLeft, innerTop, thumbRight - thumbLeft, innerBottom - innerTop);

			_______x__xxx_x_xxxxx_x thumbButton = new _______x__xxx_x_xxxxx_x(listIndex,
																		thumbRect,
																		_x____xx___x__xxxx__x__x,
																		___xxx___x_x_x__x____x__._x_x_xx____x__x__xx____x,
																		___xxx___x_x_x__x____x__._____x__xx_xx__xxx,
																		___xxx___x_x_x__x____x__._xx_xxx_x__x_xxxxx__x_,
																		0f,
																		null);

			__x_x___xxx__x_x_x___x.Add(thumbButton);

			if (!_xxxx_xx_x___x_xxxx__x_._x__xxx_xx_x___x__xxxx_._x_xx____xxxx__x_x____)
			{
				trackButton.___x___x_x_xx__x___x_x = this.___xxx_______x_x__xxx___<_xxx_x___xxxx____xxxx_>().__x_x_xxx_xxxx_xx_xxxx_(this, listIndex, thumbRect, trackRect, false);
				trackButton._x_xx__xx_x__xxx_x_xxxxx = trackRect;

				thumbButton.___x___x_x_xx__x___x_x = this.___xxx_______x_x__xxx___<_xxx_x___xxxx____xxxx_>().__x_x_xxx_xxxx_xx_xxxx_(this, listIndex, thumbRect, trackRect, true);
				thumbButton._x_xx__xx_x__xxx_x_xxxxx = _xx__xxx__xx_xx____xx.___x_x___x_xx_____x_x_(thumbRect._x__x_______xx__x_xxx___ - _x_x_x__x____x___xx_x___,
																				thumbRect.___xx__xxxx______xxx____ - _x_x_x__x____x___xx_x___,
																				thumbRect._xx_xx_xxx_xxxxx_x__x_xx + _x_x_x__x____x___xx_x___,
																				thumbRect._xx_xxx____x_x___x_xxxx_ + _x_x_x__x____x___xx_x___);

				return;
			}

			// With the flag on, list 1's rectangles rise 7 units and extend down to the bottom of
			// bounds. List 3's rectangles start at the top of bounds and extend 7 units lower.
			if (listIndex == 1)
			{
				trackRect = _xx__xxx__xx_xx____xx.___x_x___x_xx_____x_x_(trackRect._x__x_______xx__x_xxx___, trackRect.___xx__xxxx______xxx____ - 7f, trackRect._xx_xx_xxx_xxxxx_x__x_xx, bounds._xx_xxx____x_x___x_xxxx_);
				thumbRect = _xx__xxx__xx_xx____xx.___x_x___x_xx_____x_x_(thumbRect._x__x_______xx__x_xxx___, thumbRect.___xx__xxxx______xxx____ - 7f, thumbRect._xx_xx_xxx_xxxxx_x__x_xx, bounds._xx_xxx____x_x___x_xxxx_);
			}
			else if (listIndex == 3)
			{
				trackRect = _xx__xxx__xx_xx____xx.___x_x___x_xx_____x_x_(trackRect._x__x_______xx__x_xxx___, bounds.___xx__xxxx______xxx____, trackRect._xx_xx_xxx_xxxxx_x__x_xx, trackRect._xx_xxx____x_x___x_xxxx_ + 7f);
				thumbRect = _xx__xxx__xx_xx____xx.___x_x___x_xx_____x_x_(thumbRect._x__x_______xx__x_xxx___, bounds.___xx__xxxx______xxx____, thumbRect._xx_xx_xxx_xxxxx_x__x_xx, thumbRect._xx_xxx____x_x___x_xxxx_ + 7f);
			}

			trackButton.___x___x_x_xx__x___x_x = this.___xxx_______x_x__xxx___<_xxx_x___xxxx____xxxx_>().__x_x_xxx_xxxx_xx_xxxx_(this, listIndex, thumbRect, trackRect, false);
			trackButton._x_xx__xx_x__xxx_x_xxxxx = trackRect;

			thumbButton.___x___x_x_xx__x___x_x = this.___xxx_______x_x__xxx___<_xxx_x___xxxx____xxxx_>().__x_x_xxx_xxxx_xx_xxxx_(this, listIndex, thumbRect, trackRect, true);
			thumbButton._x_xx__xx_x__xxx_x_xxxxx = thumbRect;
		}

		/// <summary>
		/// The scrollbar builders only append, so this must run before each rebuild, or old tracks
		/// and thumbs pile up and get drawn again. A null list is recreated rather than treated as
		/// an error.
		/// </summary>
		protected void __xxx_x____x___x____x_()
		{
			if (__x_x___xxx__x_x_x___x == null)
				__x_x___xxx__x_x_x___x = new List<_xx________x_x__x_xx_x_._______x__xxx_x_xxxxx_x>();

			__x_x___xxx__x_x_x___x.Clear();
		}

		/// <summary>
		/// Rounded-rectangle button drawn with its own fill and stroke. It can carry an attached
		/// object that is applied over a secondary area distinct from the drawn bounds.
		/// </summary>
		public class _______x__xxx_x_xxxxx_x
		{
			private static readonly bool showDebugAreas;

			public _xx__xxx__xx_xx____xx __x_____x_xxxx__x_x__xx_
			{
				get;
				private set;
			}
			
			public _xx__xxx__xx_xx____xx _x_xx__xx_x__xxx_x_xxxxx
			{
				get;
				set;
			}

			public float _xxx___xx_x_x_____x_x___
			{
				get;
				private set;
			}
			
			public __x_x__x_x_xx__xx_xxx_x_ _x___xxx_xxxx__x____x
			{
				get;
				private set;
			}
			
			public __x_x__x_x_xx__xx_xxx_x_ __x_x___x__xx_xxxxx__xx
			{
				get;
				private set;
			}
			
			public float __x_xx_x___x_xx_x_x__xx
			{
				get;
				private set;
			}

			/// <summary>
			/// Starts as the constructor's icon argument. The scrollbar builders then replace it
			/// with a lookup object, and drawing uses it together with the secondary area.
			/// </summary>
			public object ___x___x_x_xx__x___x_x
			{
				get;
				set;
			}

			/// <summary>
			/// Id matched against the hover state. The scrollbar builders pass the list index, so a
			/// list's track and thumb share an id and highlight together.
			/// </summary>
			public int _x___xxx___xxxxx__xx_x_x
			{
				get;
				private set;
			}

			public float _x_xx__xx___x_____x_xxx_
			{
				get;
				private set;
			}

			public _______x__xxx_x_xxxxx_x(int id, _xx__xxx__xx_xx____xx bounds, float cornerRadius, __x_x__x_x_xx__xx_xxx_x_ fillColor, __x_x__x_x_xx__xx_xxx_x_ strokeColor, float strokeWidth, float extra, object icon)
			{
				_x___xxx___xxxxx__xx_x_x = id;
				__x_____x_xxxx__x_x__xx_ = bounds;
				_xxx___xx_x_x_____x_x___ = cornerRadius;
				_x___xxx_xxxx__x____x = fillColor;
				__x_x___x__xx_xxxxx__xx = strokeColor;
				__x_xx_x___x_xx_x_x__xx = strokeWidth;
				___x___x_x_xx__x___x_x = icon;
				_x_xx__xx___x_____x_xxx_ = extra;
			}

			/// <summary>
			/// Uses the stored stroke unless the hover state reports this id, in which case it uses
			/// the scheme's highlight colour. It then draws the rounded rectangle and, when an
			/// attached object exists, applies it over the secondary area before finishing with 12.
			/// </summary>
			public void _xxxx_x_x_x__xxxx_xxxx_x(__xxx_xxx_xxx__xx___xxxx context, ______xxxxx_x____xx_xx hoverState, ___xxxx_xxx_xxxx____x__._xxx_xxxxx_x_x__x_xx___ scheme)
			{
				// When debug areas are enabled, the secondary area is outlined with a 2-unit
				// stroke so that its extent can be checked against the drawn shape.
				if (showDebugAreas && ___x___x_x_xx__x___x_x != null)
				{
					context._____x__xx_xx__xxx = __x_x__x_x_xx__xx_xxx_x_._xxxx_x__x_x_xx__x_xx_xx;
					context._x_x_xx____x__x__xx____x = __x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
					context._xx_xxx_x__x_xxxxx__x_ = 2f;
					context.__x__x___x_x_xxx_xx_xx(_x_xx__xx_x__xxx_x_xxxxx, 0f, 0f)._xxx__xx_xxxxxxx_xxx__(12);
				}
				
				context._____x__xx_xx__xxx = __x_x___x__xx_xxxxx__xx;
				if (hoverState.__x__xx__x_____xxx___(_x___xxx___xxxxx__xx_x_x))
				{
					context._____x__xx_xx__xxx = scheme.___x_xx_x__xx_x_xxx_xxx;
				}

				context._xx_xxx_x__x_xxxxx__x_ = __x_xx_x___x_xx_x_x__xx;
				context._x_x_xx____x__x__xx____x = _x___xxx_xxxx__x____x;

				__xxx_xxx_xxx__xx___xxxx._____xx____x__x_xxxx_xx_ style = context.__x__x___x_x_xxx_xx_xx(__x_____x_xxxx__x_x__xx_, _xxx___xx_x_x_____x_x___, 0f);
				
				if (___x___x_x_xx__x___x_x != null)
				{
					style.___xxxx_xx____xx__xx_xx(_x_xx__xx_x__xxx_x_xxxxx, 0f, _x_xxx_x_____x___xx_x__.None)._xx__xxx____x__x__xxxx_(___x___x_x_xx__x___x_x)._xxx_xxx___xx_xxx_xx__(12);
					
					// The early return makes the finishing call with 12 happen exactly once on
					// each path.
					return;
				}

				style._xxx__xx_xxxxxxx_xxx__(12);
			}
		}
	}
}
