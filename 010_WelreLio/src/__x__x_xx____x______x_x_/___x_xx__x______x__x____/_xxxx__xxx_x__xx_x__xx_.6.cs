/*
 * Lays out and draws a tooltip-style box beside an anchor: it measures the text to get a width,
 * counts the lines to get a height, clamps the box vertically and offsets it sideways from the
 * anchor. When the flag `___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x` is set, the box becomes
 * a slanted parallelogram and every position is adjusted to match that slant. The outline is drawn
 * twice with different settings. Then up to three text lines are stacked inside it, in the order
 * secondary, description and main.
 */
using System;
using WelreLio.__xx____x____xxxx_____xx;

namespace WelreLio.__x__x_xx____x______x_x_.___x_xx__x______x__x____;

public partial class _xxxx__xxx_x__xx_x__xx_ : IStageController
{
	/// <summary>
	/// Its values fall in two ranges, 0 to 15 and 1000 to 1008.
	/// </summary>
	private enum _x__x___xx_x_xx___xxxxxx
	{

		_xx__x__x_xx_x__x___x__x = 0,

		_xxxxxxxx____xxxxxx___x_ = 1,

		__xx_xxxxx_xx___x_x_x_x_ = 2,

		_xxx__xxx__x_xx_xxxx_x_x = 3,

		_x_x__xxxx_x_______xx_x = 4,

		____xx_xxxx_x_xxx_xx_x = 5,

		_xx_xxx__x_xxxx_xx_x_ = 6,

		_xx_____x____xx___xxxxx_ = 7,

		_xx__x__xx__xxx__xxxx__ = 8,

		___xxx____xxx_x__xxx_xx = 9,

		__xx_xxxx__xxx_x__x_x = 10,

		_x__xxx____xxx___x_xxx__ = 11,

		__x_____x______xxx_x_x_x = 12,

		_x____xxx_____xxx_xxxx_ = 13,

		____xxxxxxx_xx__x_x__x__ = 14,

		_x_xx_____xx_xx_xx__x_x = 15,

		____x____x_xx_x__xxxxx_ = 1000,

		_xxx_x____x_____xxx____x = 1001,

		_xx_x_xxx___x___xxxxxxx_ = 1002,

		__xx__xxx__xxxxxxx_xxxx_ = 1003,

		_xxx__x__x___x___x____ = 1004,

		___x__x_xx___xxxxx_xxxx = 1005,

		_x__xxx_xx__xxx__xxxxx__ = 1006,

		__x__xxxx_x__xx_x__x__x = 1007,

		__xx_x____xx_xx___xx__x_ = 1008
	}

	private enum _xx_xxx_xx__x_x__xx_x__x
	{

		_x_x_x___x_xxx_x_xx_xx__,

		_xx_xx__x_xxx___xx__x_xx,

		______xxxxx__x___xx_xxxx
	}

	private partial class _______xxxxxx__x_xx__
	{
		/// <summary>
		/// Square root of two, used to scale distances in slanted mode.
		/// </summary>
		private static readonly float ___xxx__x___xxx_x_xxx___ = (float)Math.Sqrt(2.0);

		/// <summary>
		/// In slanted mode the text size of 10.8 is multiplied by the square root of two, which
		/// gives about 15.27.
		/// </summary>
		private static readonly float ___x_xx_x_x____x__xx_x_x = _xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x ? 10.799999f * ___xxx__x___xxx_x_xxx___ : 10.799999f;

		private static readonly float _xx__xxx__x___x_x_xx__xx = ___x_xx_x_x____x__xx_x_x + 2f;

		private void _x______x__x___xx___x__x(_xxxx__xxx_x__xx_x__xx_.__x_xx_xx_x_x__xx_xxx__ anchor, float minTop)
		{
			// The width is the wider of the two measured texts, plus 4 of padding, plus 10.8 more
			// in slanted mode. For measured widths of 120 and 150 this gives 154, or 164.8 when
			// slanted.
			float width = Math.Max(__x_xx______xx__x_x_x___(_xxxx_x_____x_xxxx____xx._xxxxx____________x_x), __x_xx______xx__x_x_x___(_xxxx_x_____x_xxxx____xx.__x___xxx____xx_xxxx___x)) + 4f + (_xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x ? 10.799999f : 0f);
			// The width is capped at 400, so long text has to wrap inside the box.
			width = Math.Min(width, 400f);
			string secondaryText = null;
			bool hasSecondary = _xxxx_x_____x_xxxx____xx.___x_x_xx___xxx_xxx_xxx_ != null;
			if (hasSecondary)
			{
				secondaryText = __xxxx___xx_______xx_x_x._xx__x_x_x_x_xx_x_____xx._xx______x___xx___x__x_(_xxxx_x_____x_xxxx____xx.___x_x_xx___xxx_xxx_xxx_).Item;
			}
			bool hasDescription = _xxxx_x_____x_xxxx____xx._xxxxx____________x_x.Length > 0;
			// The main line is always counted, and the description and secondary lines are added
			// only when present. With all three, the height is 12.8 × 3 + 2 = 40.4.
			int lineCount = 1 + (hasDescription ? 1 : 0) + (hasSecondary ? 1 : 0);
			float height = 12.799999f * lineCount + 2f;
			float preferredTop = anchor.__x_xxxx_xx__xxxxxxx__x.___xx__xxxx______xxx____;
			if (_xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x)
			{
				// In slanted mode only the anchor size divided by the square root of two is
				// subtracted from the preferred top.
				preferredTop -= anchor._xxxxxxxx__xxxxxxx__x__x._xx_xx_xx_xxxxxx_x__x__x / ___xxx__x___xxx_x_xxx___;
			}
			else
			{
				preferredTop -= anchor._xxxxxxxx__xxxxxxx__x__x._xx_xx_xx_xxxxxx_x__x__x;
			}
			// Math.Min is applied last, so the bottom bound wins if it conflicts with minTop. For
			// example, with minTop 100, a preferred top of 90, a bound of 600 and a height of
			// 40.4, this gives min(max(105, 90), 554.6) = 105.
			float top = Math.Min(Math.Max(minTop + 5f, preferredTop), __xx___xxx_xx___x__x_x.___xx__xxxx______xxx____ - height - 5f);
			float left = anchor.__x_xxxx_xx__xxxxxxx__x._x_x__x__x___x___x_xx + 5f;
			if (_xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x)
			{
				// In slanted mode the left edge moves right by the anchor value minus the box's
				// bottom (top + height), which makes room for the slant.
				left += anchor.__x_xxxx_xx__xxxxxxx__x._x__xx_xxxxx_xx___x_x__x - top - height;
				left += 17.819998f;
			}
			else
			{
				left += 10.799999f;
			}
			// The shape is drawn twice, first with setting 6 and then with setting 5, so the
			// second drawing lies on top of the first.
			__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._x_x_xx____x__x__xx____x = __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
			__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._____x__xx_xx__xxx = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__._xx_xx__x__xx__x_xxx___;
			__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._xx_xxx_x__x_xxxxx__x_ = 6f;
			__x__x___x___x_xxxx_(left, top, width, height, 5f);
			__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._x_x_xx____x__x__xx____x = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__._x__x_xxx_____xx_x______;
			__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._____x__xx_xx__xxx = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__._x__x_xxx_____xx_x______;
			__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._xx_xxx_x__x_xxxxx__x_ = 5f;
			__x__x___x___x_xxxx_(left, top, width, height, 5f);
			// The index only grows for lines that are drawn, so a missing line leaves no gap.
			int lineIndex = 0;
			__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._x_x_xx____x__x__xx____x = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__._xx_x_x_xxxx_x__xx_x___x;
			if (hasSecondary)
			{
				__xx_xx_xxx__xxxxx__x_xx(left, top, width, height, lineIndex++, secondaryText);
			}
			__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._x_x_xx____x__x__xx____x = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__._x_____x_xxxxx__x_xx_x__;
			if (hasDescription)
			{
				__xx_xx_xxx__xxxxx__x_xx(left, top, width, height, lineIndex++, _xxxx_x_____x_xxxx____xx._xxxxx____________x_x);
			}
			__xx_xx_xxx__xxxxx__x_xx(left, top, width, height, lineIndex++, _xxxx_x_____x_xxxx____xx.__x___xxx____xx_xxxx___x);
		}

		private float __x_xx______xx__x_x_x___(string text)
		{
			return __xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_.______xxxxx__xxxxxx_xxx_.___x___xxx__xx_xxxxx__xx(text, __xxxx___xx_______xx_x_x.___x_x_x______x__x_xx_x_, 10.799999f)._xx_xx_xx_xxxxxx_x__x__x;
		}

		private void __xx_xx_xxx__xxxxx__x_xx(float left, float top, float width, float height, int lineIndex, string text)
		{
			float shiftX = _xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x ? height : 0f;
			float lineHeight = 12.799999f;
			shiftX -= _xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x ? lineIndex * lineHeight : 0f;
			float shiftY = lineIndex * lineHeight;
			float x = left + shiftX + 2f - (_xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x ? 5.3999996f : 0f);
			float y = top + shiftY + 2f;
			// The text wraps at the box width minus 4.
			__xxxx___xx_______xx_x_x._xx___x_xxx_x__xxx_xx__x(text, x, y, -1, -1, 10.799999f, _xxxx__xxx_x__xx_x__xx_._x__x___xx_x_xx___xxxxxx._xxx__x__x___x___x____, (double)(width - 4f), false, true, 0f, null);
		}

		/// <summary>
		/// Half the inset comes off each side. For example, left 10 with an inset of 5 becomes
		/// 12.5, and a width of 154 becomes 149.
		/// </summary>
		private void __x__x___x___x_xxxx_(float left, float top, float width, float height, float inset)
		{
			left += inset / 2f;
			top += inset / 2f;
			width -= inset;
			height -= inset;
			// In slanted mode the top edge shifts right by the full height, which turns the
			// rectangle into a parallelogram.
			float slant = _xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x ? height : 0f;
			float right = left + width;
			float bottom = top + height;
			// The path starts at the middle of the bottom edge, runs around the four corners and
			// closes at the same point.
			__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._____x_x_xx_xx__xx__x_x_(__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_.__x_x_x_xx_x_x_xxxx_____.___xxx___x__x_x_x_xxx__().____x_xx_x_x__x____x_xx_(left + width / 2f, bottom)._x_x_x_x_xxx_xx__x_xxxx_(left, bottom)._x_x_x_x_xxx_xx__x_xxxx_(left + slant, top)._x_x_x_x_xxx_xx__x_xxxx_(right + slant, top)._x_x_x_x_xxx_xx__x_xxxx_(right, bottom)._x_x_x_x_xxx_xx__x_xxxx_(left + width / 2f, bottom).__xx_xx__xx_x_x_x_x__x_())._xxx__xx_xxxxxxx_xxx__(1003);
		}

		private static string _xxxx_xxxxx_xx_x_x_x(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
