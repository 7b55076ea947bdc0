/*
 * Part of a stage controller whose nested helper measures text, places text lines and outlines
 * boxes. Both the text and the boxes are tilted when a class-level flag is set. The numeric enum
 * supplies the int values passed to the drawing calls.
 */
using System;

namespace WelreLio._xx_xx_x__xx______x____x._x__x_xxx__xx_xx_x_xx_x
{
	public partial class _xxx__x______x_x____ : WelreLio.__xxxxx___xx____x__xx__.IStageController
	{
		private enum _x__x_x_____x___x___x
		{
			_xxx_x_x_x___xxxxxxxx_xx,
			_x_xxxx_xx__x__x__x_,
			_xxxx_x__xx_x_xxx__xxxx
		}

		private partial class _x__xx__x_x_x_xxx_xxxxx_
		{
			private static readonly float _x___xxxxxx_x____x__x_x_ = (float)Math.Sqrt(2.0);

			/// <summary>
			/// Computed once when the type is initialised, so a later change to the flag does not
			/// alter it. The value is 10.799999 × √2, about 15.27, when the flag is set, and
			/// 10.799999 otherwise.
			/// </summary>
			private static readonly float _xxx___x__xxx_x__x_x_x = _xxx__x______x_x____.__x__xxx____xx__x_x_x_x._xx_x_________xxx_x___x ? (10.799999f * _x___xxxxxx_x____x__x_x_) : 10.799999f;

			private static readonly float ____xx__x_xx_xxxxx__x_x_ = _xxx___x__xxx_x__x_x_x + 2f;

			/// <summary>
			/// Returns only the width member of a measurement taken at the fixed size 10.799999,
			/// not at the scaled size above.
			/// </summary>
			private float ____xxxxx_____x__x______(string text)
			{
				return _x_xxx__xxx___x___x____x.___x_______xx__x_x_xx_xx.____xx___xx_x____xxx__x.__xx___xxx________x_xx_(text, _x_xxx__xxx___x___x____x._x_xx_xx___x_xxxx__xx_, 10.799999f)._x__x__x_xx____x_xx_xxxx;
			}

			/// <summary>
			/// Same transform as Unscramble in the polling class: each character is XORed with
			/// (seed + i*7) % 255, with the seed taken from the first four key characters.
			/// </summary>
			private static string ____xxx_x___xxx_xxxxxxxx(string value, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = value.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
				}
				return new string(chars);
			}

			private void _x_x_x____x_x_xxx_x_x(float left, float top, float maxWidth, float slant, int line, string text)
			{
				float shift = (_xxx__x______x_x____.__x__xxx____xx__x_x_x_x._xx_x_________xxx_x___x ? slant : 0f) - ((_xxx__x______x_x____.__x__xxx____xx__x_x_x_x._xx_x_________xxx_x___x ? (line * 12.799999f) : 0f));
				float lineOffset = (float)line * 12.799999f;
				float textX = left + shift + 2f - ((_xxx__x______x_x____.__x__xxx____xx__x_x_x_x._xx_x_________xxx_x___x ? 5.3999996f : 0f));
				float textY = top + lineOffset + 2f;
				// The available width is maxWidth minus 4, matching the 2-unit padding added to
				// the position. The enum value passed here is 1004.
				_x_xxx__xxx___x___x____x._xxxxx_x_____x___x__x(text, textX, textY, -1, -1, 10.799999f, _xxx__x______x_x____._____x_xx_x_x__xxxxxx__.__xxxx_x_x___x_x_x____x, (double)(maxWidth - 4f), false, true, 0f, null);
			}

			/// <summary>
			/// Half of inset comes off each side. For example, left 0, top 0, width 100, height 20
			/// and inset 4 become left 2, top 2, right 98 and bottom 18. With the flag set, the top
			/// corners move right by the height to (18,2) and (114,2), which slants the box at 45
			/// degrees.
			/// </summary>
			private void _xx_xxx_xx_______x_x_(float left, float top, float width, float height, float inset)
			{
				left += (inset / 2f);
				top += (inset / 2f);
				width -= inset;
				height -= inset;
				float skew = _xxx__x______x_x____.__x__xxx____xx__x_x_x_x._xx_x_________xxx_x___x ? height : 0f;
				float right = left + width;
				float bottom = top + height;
				// The closed path starts and ends at the bottom midpoint and is drawn with enum
				// value 1003.
				_x_xxx__xxx___x___x____x.___x_______xx__x_x_xx_xx.__xx_xx_x__xx_xxx__x___(WelreLio.__xxxxx___xx____x__xx__._____xx_x_x_x____x___xx._x__x__xxxxxxxx_x_x_____.__x__x_xx___x_x_x_____xx().__x_x_x__x______xxxxxx_(left + width / 2f, bottom)._x_x______x____xxxxxxx(left, bottom)._x_x______x____xxxxxxx(left + skew, top)._x_x______x____xxxxxxx(right + skew, top)._x_x______x____xxxxxxx(right, bottom)._x_x______x____xxxxxxx(left + width / 2f, bottom).__xxx__x___x_xxxx_x())._xxx_xxxxxxx_x__x_xxx((int)_____x_xx_x_x__xxxxxx__.__xx_x_x_x_xxx_______x__);
			}
		}

		/// <summary>
		/// The members count up from 0 to 15 and then restart at 1000, so the last eight are 1001
		/// to 1008.
		/// </summary>
		private enum _____x_xx_x_x__xxxxxx__
		{
			_x__xxx__x__xxx__xx_,
			_x_x_x_xx__x__x_xx_x__,
			_x__x_xx______x__xxxxxx_,
			__xx___xx__x_x_______x,
			_xx__xx___________xx_xx_,
			_x_xxxx_xx_xxxxxx__x_xx_,
			___xxx_x_x___x_xx___xxx,
			___xx_____x_xxx_xx_xx_xx,
			___xx___xx_x__xx__x____,
			_xx_xx__xxx_x____xxx_xx_,
			_x____x_xx__x_x__xx_xxx_,
			_x__x_x__x_xx_xxx__xx_,
			_x__xx__xxxxxx_x_xxx__xx,
			_x__xxx_xx_x__xxxx_xxxx_,
			_xxxxxxxx__x_xx__x_____x,
			_xx__x_xx__xxxxx__x____x,
			___xx___xxxxx__xx_x___x = 1000,
			_x__x____xxxxx_x___x_x_x,
			__x_xx_xxx__xx_x__x_xxx,
			__xx_x_x_x_xxx_______x__,
			__xxxx_x_x___x_x_x____x,
			_x_x_xx_x___xxx___xxx__,
			_xxx_xxx__xxxxxx________,
			_xxxxxx_xxxxx_x_x_x__xx_,
			__xxxx_xx_x__xxxxxxxx_x_
		}
	}
}
