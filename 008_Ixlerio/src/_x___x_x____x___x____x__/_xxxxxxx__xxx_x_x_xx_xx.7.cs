/*
 * Finishes and tracks a pointer interaction on the sheet at a given point. The finishing method
 * checks a series of state flags in a fixed order, runs the first branch that applies and returns.
 * That branch either ends a captured-range drag, applies a column resize, selects or moves a row
 * or column, rewrites an element's text or acts on the element under the point. The movement
 * overloads either process a drag or, without a drag, pick an enum value for a helper and track
 * the position under the point. Both sides share fields: drag movement raises the largest drag
 * distance and sets flags that the finishing method consumes, clears and resets to zero.
 */
using System;
using SkiaSharp;

namespace Ixlerio._x___x_x____x___x____x__
{
	public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable
	{
		public void __xx_____xx_x__x__x____x(float x, float y)
		{
			// The largest drag distance is reset before the early return below, so the next
			// interaction starts from zero even when nothing is active.
			_xxx_x___xxxxx__xx_x_xxx = 0f;
			if (!_x_x_______x__x__x__xxx)
			{
				return;
			}
			// Clearing this reference ends the selection-extension branch of the drag path, which
			// runs only while it is non-null.
			_x_x_______x__x__x__xxx = false;
			__x_x_x___x_xxxx__xxxx = null;
			bool s;
			// This flag is set during a drag once endpoints have been copied from
			// ___xx_xxxxxxxxxx___xxxx, and it is consumed here.
			if (___x____x__xx_xx__x_x)
			{
				// Inside this branch the first operand is already true, so tg is simply the
				// negation of the second flag.
				bool tg = ___x____x__xx_xx__x_x && !_xxx_xx__x____xxxxxxxx__;
				// The flag is cleared before the calls below, so they already see the drag as
				// ended.
				___x____x__xx_xx__x_x = false;
				if (tg)
				{
					_xx_xx_x_xx_x__xx_x__x(x, y, 1, 0, false, false, false, false, out s);
				}
				else
				{
					____x___x__xxxx______x__();
				}
				_x_x__x_x___xxx___xxxx_x(null, null);
				return;
			}
			// This flag is OR-ed in by the drag path from the result of
			// _x__x_xxxx_xx___xx_x_xx(false, true), so it stays set until this branch clears it.
			if (__xx____x_____x_xxxx_x)
			{
				_xxx____xx_x_xx__xxxxx._______xx_x_x____xx__xx_();
				__xx____x_____x_xxxx_x = false;
				return;
			}
			if (_x___x_____x____x____x_.___xxx_xxx______x__x_xx)
			{
				// The same property is passed here before the text is rewritten.
				_xxxxxx_xxx_xxxx___x___x(_x___x_____x____x____x_.__x__x____xxxx__xxxx_xx);
				_xx_x_xx_x____xxx_xxxxxx element = _x___x_____x____x____x_.__x__xxx_xxx_x___xxxxx_._xxxx___x___x____xx_xxx_;
				string text = element.____xx_xxx_xx_x__x_xx_x_;
				// before and after are the text on each side of the first occurrence of the
				// element's substring, and that occurrence is replaced by the formatter's output.
				int index = text.IndexOf(element._xx__xx_xxx_x_x___x_xx_);
				string before = text.Substring(0, index);
				string after = text.Substring(index + element._xx__xx_xxx_x_x___x_xx_.Length);
				Ixlerio._x_x_xx__x__x_xxxxx___.__x__x__x_xxx_x__xx__x_x formatter = new Ixlerio._x_x_xx__x__x_xxxxx___.__x__x__x_xxx_x__xx__x_x(element._xx__xx_xxx_x_x___x_xx_);
				// The clamped product is scaled to 0..20, rounded by adding 0.5 before truncation,
				// and multiplied by 5. For example, a product of 0.43 gives 8.6 + 0.5 = 9.1, then
				// 9, then 45. Any product above 1 gives 100.
				int size = (int)(Math.Min(1f, element._x_x__x_x_xx__x___xxx__._____xx_xx_x__x_x__x_xx * _x___x_____x____x____x_._xx__xx_xx__xxx______x_x) * 20f + 0.5) * 5;
				formatter.__x_x__x_x__xxx__x_x___ = size;
				_xx_xx_x____x_x__x__xxxx(before + formatter.___x_xx____xxx__x_x_x + after, element._x___x_x_x__x_______, element.___xx_xx_x_xxx__x_xx__x, out s, false);
				_x___x_____x____x____x_._xxx_xx___xx_xx___x_x__x();
				return;
			}
			if (_____x___x__x_x__xxxx__x.__xxx__xxxx_x___x_x_x_x)
			{
				___________xxxxx_x_x_xxx table = _xxx___xx_xx_x_x_xxxxxxx.____xx__xxx_x__x__xxx(_____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x._xxx_xx_xx__xxxxxx__x__.__x_x_xxx_x_xxxxx__x_xx);
				Ixlerio._x_x_xx__x__x_xxxxx___._xxxxxx_x__x__________x_ columns = table._xxxxxx__xx__xxx__x_x();
				int columnIndex = _____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__xxxxxx_x___xx_xx_xxx_x.___x_xx__x__xxxxxxxx_x;
				// In this case every column is rewritten, without its padding on both sides. The
				// dragged column gains the offset and the next column loses it, so the total stays
				// the same. For example, widths 100 and 80 with padding 4 and offset 10 become 102
				// and 62, which still sum to 164.
				if (table.__x__xx_x_x____xxx_xx_x() > _x__x__x___x__x__x___xxx - table._______x____x_xxxx_xxx_)
				{
					for (int column = 0; column < table._______x____x_xxxx_xxx_; column++)
					{
						int width = table._x__x_xx_x_xx_x______xx(column) - ___xx_x_xxx_xx_____xx___ * 2;
						if (column == columnIndex)
						{
							width += (int)_____x___x__x_x__xxxx__x._xx____x_xx_x_xxxx_x_;
						}
						else if (column == columnIndex + 1)
						{
							width -= (int)_____x___x__x_x__xxxx__x._xx____x_xx_x_xxxx_x_;
						}
						columns._x_____xx_xx_xxxx_x___(column, width);
					}
				}
				else
				{
					// Otherwise only the dragged column is rewritten: its width minus twice the
					// padding, plus the offset.
					columns._x_____xx_xx_xxxx_x___(columnIndex, table._x__x_xx_x_xx_x______xx(columnIndex) - ___xx_x_xxx_xx_____xx___ * 2 + (int)_____x___x__x_x__xxxx__x._xx____x_xx_x_xxxx_x_);
				}
				_xxxx___x__x__xx_xx.___xx_x_x_x_x__xxxxxxx_(columns);
				_xxxxxx_xxx_xxxx___x___x(_____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__xxx_xxx___xx_x_xx__x);
				// This call on the same object also ends the move branch below, once per release.
				_____x___x__x_x__xxxx__x.__xx_xx_xxx_____x___xxxx();
				return;
			}
			if (_____x___x__x_x__xxxx__x._xx__xxx_____x____x__xx)
			{
				_xxxxxx_xxx_xxxx___x___x(_____x___x__x_x__xxxx__x._xx_x_x_x_x___xxx_x_xxx());
				if (_____x___x__x_x__xxxx__x.___x_x_x_x_x____x_x___x_)
				{
					___________xxxxx_x_x_xxx table = _xxx___xx_xx_x_x_xxxxxxx.____xx__xxx_x__x__xxx(_____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x._xxx_xx_xx__xxxxxx__x__.__x_x_xxx_x_xxxxx__x_xx);
					int startRow;
					int endRow;
					int startColumn;
					int endColumn;
					// With this flag set, one row is selected across columns 0 through
					// _xx__xx_x_x__xx_xxxx__x_ - 1. Otherwise, one column is selected over rows 1
					// through _______x____x_xxxx_xxx_ - 2.
					if (_____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__________xx___x________)
					{
						startColumn = 0;
						endColumn = table._xx__xx_x_x__xx_xxxx__x_ - 1;
						startRow = endRow = _____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__xxxxxx_x___xx_xx_xxx_x.___x_xx__x__xxxxxxxx_x;
					}
					else
					{
						startRow = 1;
						endRow = table._______x____x_xxxx_xxx_ - 2;
						startColumn = endColumn = _____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__xxxxxx_x___xx_xx_xxx_x._x____x_xx___xxx__xx_x_;
					}
					// start uses one position property of the first cell and end a different
					// property of the last cell.
					Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx start = table._x_x_x__xx_x____xx__x_x_(startRow, startColumn).__x_xxxx_xx_____x_x_xxxx;
					Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx end = table._x_x_x__xx_x____xx__x_x_(endRow, endColumn)._x_xxx______xxx___x___x_;
					_xxxx___x__x__xx_xx.__xxxx___xx_x_xx_xxxx_x_(start, end, true);
				}
				else if (_____x___x__x_x__xxxx__x.__xx_x____x___xxxxx())
				{
					if (_____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__________xx___x________)
					{
						// A target above the source index is reduced by one before the offset is
						// taken. For example, source 3 and target 6 become 5, and the call gets 2
						// and an offset of 2.
						int target = _____x___x__x_x__xxxx__x.__xxxxx__xxxx__x_xxxx___();
						if (target > _____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__xxxxxx_x___xx_xx_xxx_x.___x_xx__x__xxxxxxxx_x)
						{
							target--;
						}
						____xxxxxx_x_x__x_xx__(_____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x._xxx_xx_xx__xxxxxx__x__, _____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__xxxxxx_x___xx_xx_xxx_x.___x_xx__x__xxxxxxxx_x - 1, target - _____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__xxxxxx_x___xx_xx_xxx_x.___x_xx__x__xxxxxxxx_x);
					}
					else
					{
						// The same adjustment is made for the other index, except that here the
						// index itself is passed, not the index minus one.
						int target = _____x___x__x_x__xxxx__x.____x____xx_x___x_xx_xxx();
						if (target > _____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__xxxxxx_x___xx_xx_xxx_x._x____x_xx___xxx__xx_x_)
						{
							target--;
						}
						_____x__xxxxxxx_xxxx__xx(_____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x._xxx_xx_xx__xxxxxx__x__, _____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__xxxxxx_x___xx_xx_xxx_x._x____x_xx___xxx__xx_x_, target - _____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__xxxxxx_x___xx_xx_xxx_x._x____x_xx___xxx__xx_x_);
					}
				}
				_____x___x__x_x__xxxx__x.__xx_xx_xxx_____x___xxxx();
				return;
			}
			// This runs only when no drag became active. It hit-tests the release point to find an
			// element and a position.
			if (!__x_x__xx__xxx_x___x_x_ && _xx__xxxx_____xx__xx_xx_)
			{
				_xx_x_xx_x____xxx_xxxxxx element;
				bool inside;
				bool found;
				Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position = _x__x__xx_x_x_x_xxxx____.__x__xx_x_x___xx__xx__xx(x, y, false, out element, out inside, out found);
				if (element != null && found)
				{
					int selectionStart;
					int selectionEnd;
					// When all of these hold, the element supplies a start and end offset around
					// the position, and both ends are placed in the same position component.
					if (_x_x_____xx__xx_x____x_x._x_xx___xxx___x_x__xx_x_ && _xxx____xx_x_xx__xxxxx != null && !_xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_ && element.__x___x_xxxxxx_xxx__xx__(position.__x__x___xxx_x_____xxx_, out selectionStart, out selectionEnd))
					{
						Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx start = new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(position.__x_x_xxx_x_xxxxx__x_xx, selectionStart);
						Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx end = new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(position.__x_x_xxx_x_xxxxx__x_xx, selectionEnd);
						_xxxx___x__x__xx_xx.__xxxx___xx_x_xx_xxxx_x_(start, end, false);
						return;
					}
					if (element.___xx__x____xx____x___x_)
					{
						// The element's text is compared with two strings returned by the helper.
						if (element.____xx_xxx_xx_x__x_xx_x_ == _x_x_x__x_xx_x___xx_x_x_("n", "\u001EA\u0080c·ÑS!=s") || element.____xx_xxx_xx_x__x_xx_x_ == _x_x_x__x_xx_x___xx_x_x_("\u0081", ""))
						{
							// The text is rewritten only if the element matches the one stored in
							// _____x____xx_xx_xxxx_x. The one-unit range at the element's position
							// is removed first, and the replacement is then inserted at that same
							// position.
							if (_____x____xx_xx_xxxx_x == element._x___x_x_x__x_______)
							{
								string replacement = (element.____xx_xxx_xx_x__x_xx_x_ == _x_x_x__x_xx_x___xx_x_x_("\u0012", "ô\nõJ\u009F¾") ? _x_x_x__x_xx_x___xx_x_x_("¨", "\u0086å¦p,\u001E_") : _x_x_x__x_xx_x___xx_x_x_("\"", "å@ã\u0005\"ü"));
								_x__xx_x__xx__xxxxx_xx_(_x_x_x__x_xx_x___xx_x_x_("ZrsEXVK#?\u0001+", "R!£ýN:\u008A\u0001²Kd¤h\u0003"), false);
								____xxx_x___x____x_x__._xxx_xx___xxx_xx_xx_xxx(element._x___x_x_x__x_______, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(element._x___x_x_x__x_______, 1), _xxx_xxxx_xx__x_x__x_xx_, out s, false);
								bool changed;
								____xxx_x___x____x_x__._x__x___xxxx_x_x___xx_(element._x___x_x_x__x_______, replacement, _xxx_xxxx_xx__x_x__x_xx_, out s, out changed, false);
								_xxxxxx__x__x__x____xx_(_x_x_x__x_xx_x___xx_x_x_("ïÉþÚÕ\u00AD¾´ª\u008A\u0096", "döËy"));
							}
							return;
						}
					}
					else
					{
						// For these two element kinds, the action runs only when the helper
						// returns true for the two stored fields.
						if (element._x_xxx_x_x_xx__xx_x_xx_x || element.____x_xxx____xxx_xx_xx_)
						{
							if (_xxxx_xxxx_x_x__x___x_xx(_xx__xx___xxxx_x_xxx___x, __x______xxxxxx_x_x____x))
							{
								_xxxx___x__x__xx_xx.__x___xxxx______xx______(element.__x_x_x__x____x__xxxx___, x, y, position);
							}
						}
						else if (element._x__x_xx_xxx___xxx__xx_ || element._xx_xx___xxx__xx___xxx_x)
						{
							bool modified = _xxxx_xxxx_x_x__x___x_xx(_xx__xx___xxxx_x_xxx___x, __x______xxxxxx_x_x____x);
							// The first two clauses act exactly when modified differs from whether
							// the setting equals __x___xx_x_xxx________xx. For example, an
							// unmodified release with the setting equal to it acts, and so does a
							// modified release with any other setting.
							if (!modified && _x_x_____xx__xx_x____x_x._x__xx_xx___xxx_____x_xx == _____x_x____x_x__x_x__.__x___xx_x_xxx________xx || modified && _x_x_____xx__xx_x____x_x._x__xx_xx___xxx_____x_xx != _____x_x____x_x__x_x__.__x___xx_x_xxx________xx || element._x______x______xxx_x__xx || element._xx____xxx______x____x_ && _x_x_____xx__xx_x____x_x._xx___xxxxxxx_x__xxx_x_)
							{
								_xxxx___x__x__xx_xx.__x___xxxx______xx______(element.__x_x_x__x____x__xxxx___, x, y, position);
							}
						}
					}
				}
			}
		}

		public void _x__xx_x__xx_xxx_xx_xx_(float x, float y, bool option1, bool option2, bool option3, bool option4, bool skipHover)
		{
			SKPoint s = new SKPoint(x, y);
			// Forwards the stored drag flag, the keep-selection field and the select mode field,
			// so callers pass only coordinates and options.
			_x__xx_x__xx_xxx_xx_xx_(x, y, s, _x_x_______x__x__x__xxx, ____xx__xxxx__xxxxxx__x, _x__xx_x_xxxx_xxxxxxxx, option1, option2, option3, option4, skipHover);
		}

		public void __x_x_x__x_xx__xxxxx__x()
		{
			// Clears the flag that the hover path sets when it reports a line.
			___xxx_x_x__xx__xxx__xxx = false;
		}

		public void _x__xx_x__xx_xxx_xx_xx_(float x, float y, SKPoint point, bool isDragging, bool keepSelection, ___x___x___x___xx__x__ selectMode, bool option1, bool option2, bool option3, bool option4, bool skipHover)
		{
			// The latest coordinates are kept before any branch returns.
			____xx_x_xxxxxxxxx__xx_x = x;
			___x_xx_x_x__x___xx_xx = y;
			Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position = _x__x__xx_x_x_x_xxxx____.__x__xx_x_x___xx__xx__xx(x, y, isDragging);
			if (isDragging)
			{
				// The distance is measured from the stored press point, and only the largest value
				// is kept. For example, a press at (10,10) and a move to (13,14) give 5.
				SKPoint offset = new SKPoint(___xx_xx__x__xxx__x_x__x.X - x, ___xx_xx__x__xxx__x_x__x.Y - y);
				float distance = offset.Length;
				bool wasActive = __x_x__xx__xxx_x___x_x_;
				if (distance > _xxx_x___xxxxx__xx_x_xxx)
				{
					_xxx_x___xxxxx__xx_x_xxx = distance;
				}
				// Drag handling continues only while this flag is set.
				if (!__x_x__xx__xxx_x___x_x_)
				{
					return;
				}
				if (!wasActive && __x_x__xx__xxx_x___x_x_)
				{
					_xxxxxx_xxx_xxxx___x___x(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx, _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx);
					// If a stored range exists, its endpoints are copied into the object. The flag
					// that the finishing method consumes is then set.
					if (___xx_xxxxxxxxxx___xxxx != null)
					{
						__x_xxx_x_xx_xx____xx_x_();
						_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx = ___xx_xxxxxxxxxx___xxxx.__x_xxxx_xx_____x_x_xxxx;
						_xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x = ___xx_xxxxxxxxxx___xxxx._x_xxx______xxx___x___x_;
						_xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = ___xx_xxxxxxxxxx___xxxx._x_xxx______xxx___x___x_;
						_x__x_xxxx_xx___xx_x_xx(false, false);
						___x____x__xx_xx__x_x = true;
					}
					if (___x____x__xx_xx__x_x)
					{
						_xxxx___x__x__xx_xx.___x_x_x_x_x_xx____xxx__(new Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x(_xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_, _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____));
					}
				}
				// Once that flag is set, every later move goes to this call, and none of the
				// branches below run.
				if (___x____x__xx_xx__x_x)
				{
					__xx__x______xxxxx___x(x, y);
				}
				else if (_____x____xx_xx_xxxx_x == null)
				{
					// The same property is passed both before and after the move call.
					if (_x___x_____x____x____x_.___xxx_xxx______x__x_xx)
					{
						_xxxxxx_xxx_xxxx___x___x(_x___x_____x____x____x_.__x__x____xxxx__xxxx_xx);
						_x___x_____x____x____x_.___xxx_xx_xxx__xxxxx__(x, y);
						_xxxxxx_xxx_xxxx___x___x(_x___x_____x____x____x_.__x__x____xxxx__xxxx_xx);
					}
					else if (_____x___x__x_x__xxxx__x._x_xxx_xx___x_____xxxxxx)
					{
						_xxxxxx_xxx_xxxx___x___x(_____x___x__x_x__xxxx__x._xx_x_x_x_x___xxx_x_xxx());
						_____x___x__x_x__xxxx__x.__xxxxx_xxxx___x__xxx_xx(x, y);
						_xxxxxx_xxx_xxxx___x___x(_____x___x__x_x__xxxx__x._xx_x_x_x_x___xxx_x_xxx());
					}
					else if (__x_x_x___x_xxxx__xxxx != null)
					{
						__x_xxx_x_xx_xx____xx_x_();
						SKRect bounds = _x__x__xx_x_x_x_xxxx____._xx_x__xx___xx_x_xx__x_(position);
						// Example: with a factor of 1.2 and a height of 20, extraOffset is 6 and
						// halfHeight is 10. At y = 100, the hit-test then uses 116 or 84.
						float extraOffset = (_xxxx___x__x__xx_xx._xx_xxxxx____x_____x_xxx - 0.9f) * bounds.Height;
						float halfHeight = bounds.Height / 2f;
						// When the value is 0, the caret is limited by the position from moving
						// the anchor by -1 and may not pass above it, and the selection runs caret
						// to anchor. Otherwise the limit comes from moving the anchor by +1, the
						// caret may not fall below it, and the selection runs anchor to caret.
						// position is reassigned here, so the clamped-out hit is what gets stored
						// at the end.
						if ((int)__x_x_x___x_xxxx__xxxx.__x__xxx_x_x____xxxx_x_x == 0)
						{
							Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx anchor = _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____;
							Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx limit = ____xxx_x___x____x_x__._xx____x_x____x_xx_xxx_x(anchor, -1, true);
							float targetY = ((_x_x_____xx__xx_x____x_x.___xx_x________xx____x_ != __xxxx____x_____xx_xxxx.__x_x_x____xxxxx_x_x_) ? (y + halfHeight + extraOffset) : (y - halfHeight - extraOffset));
							Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx caret = position = _x__x__xx_x_x_x_xxxx____.__x__xx_x_x___xx__xx__xx(x, targetY, true);
							if (position > limit)
							{
								caret = limit;
							}
							_xxxx___x__x__xx_xx.__xxxx___xx_x_xx_xxxx_x_(caret, anchor, false);
						}
						else
						{
							Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx anchor = _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x;
							Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx limit = ____xxx_x___x____x_x__._xx____x_x____x_xx_xxx_x(anchor, 1, true);
							float targetY = y - halfHeight - extraOffset;
							Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx caret = position = _x__x__xx_x_x_x_xxxx____.__x__xx_x_x___xx__xx__xx(x, targetY, true);
							if (caret < limit)
							{
								caret = limit;
							}
							_xxxx___x__x__xx_xx.__xxxx___xx_x_xx_xxxx_x_(anchor, caret, false);
						}
						_x__x_xxxx_xx___xx_x_xx(true, true);
					}
					else
					{
						string text;
						// Only when this helper returns false does the drag select. keepSelection
						// collapses both ends to position instead of calling the selection helper
						// with selectMode.
						if (!____xxx_x___x____x_x__._xxxxxx_x__xx__x__xxxxxx(_xxx_xxxx_xx__x_x__x_xx_, out text))
						{
							__x_xxx_x_xx_xx____xx_x_();
							if (!keepSelection)
							{
								____x_x_x__x__xx______x_(x, y, selectMode);
							}
							else
							{
								_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx = (_xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x = position);
							}
							__xx____x_____x_xxxx_x |= _x__x_xxxx_xx___xx_x_xx(false, true);
						}
					}
				}
			}
			else
			{
				__x____xx__xxx_xx_xx___ hit = ___xx_xx_xx___xx____xx._x_x___x_x__xxxx_x__x_xx(x, y);
				// Hover values are chosen only while the point lies inside this rectangle. The two
				// rectangles take priority, then the element under the point.
				if (____x__x_x____x___xx_xx_._xx__x_x_x_x_x_xx__x__().Contains(point.X, point.Y))
				{
					if (!_xxxx___x__x__xx_xx._x_xx_x___xxx__xxx_x___)
					{
						if (___xx_x______xx_x_x.Contains(x, y))
						{
							____x__x_x____x___xx_xx_._xxx_x__x____xxx___xx__x(__xx_xx_xx_______xx___x._x_xx_x_x_x_x_x_x_x_x_x_);
						}
						else if (_x_xx_x___x__x_xx_xxx_xx.Contains(x, y))
						{
							____x__x_x____x___xx_xx_._xxx_x__x____xxx___xx__x(__xx_xx_xx_______xx___x._xx___xx_xxxx___xxxx_xxx);
						}
						else
						{
							_xx_x_xx_x____xxx_xxxxxx element;
							bool inside;
							bool found;
							_x__x__xx_x_x_x_xxxx____.__x__xx_x_x___xx__xx__xx(x, y, false, out element, out inside, out found);
							if (element != null && found)
							{
								bool modified = _xxxx_xxxx_x_x__x___x_xx(option2, option4);
								if (element._x_xxx_x_x_xx__xx_x_xx_x || element.____x_xxx____xxx_xx_xx_)
								{
									____x__x_x____x___xx_xx_._xxx_x__x____xxx___xx__x(__xx_xx_xx_______xx___x._xx___xx_xxxx___xxxx_xxx);
								}
								else if ((element._x__x_xx_xxx___xxx__xx_ || element._xx_xx___xxx__xx___xxx_x) && (!modified && _x_x_____xx__xx_x____x_x._x__xx_xx___xxx_____x_xx == _____x_x____x_x__x_x__.__x___xx_x_xxx________xx || modified && _x_x_____xx__xx_x____x_x._x__xx_xx___xxx_____x_xx != _____x_x____x_x__x_x__.__x___xx_x_xxx________xx || element._x______x______xxx_x__xx || element._xx____xxx______x____x_ && _x_x_____xx__xx_x____x_x._xx___xxxxxxx_x__xxx_x_))
								{
									____x__x_x____x___xx_xx_._xxx_x__x____xxx___xx__x(__xx_xx_xx_______xx___x._xx___xx_xxxx___xxxx_xxx);
								}
								else if (element.___xx__x____xx____x___x_ && (element.____xx_xxx_xx_x__x_xx_x_ == _x_x_x__x_xx_x___xx_x_x_("|", "") || element.____xx_xxx_xx_x__x_xx_x_ == _x_x_x__x_xx_x___xx_x_x_("p", "")))
								{
									____x__x_x____x___xx_xx_._xxx_x__x____xxx___xx__x(__xx_xx_xx_______xx___x._x_xx_x_x_x_x_x_x_x_x_x_);
								}
								else
								{
									____x__x_x____x___xx_xx_._xxx_x__x____xxx___xx__x(__xx_xx_xx_______xx___x._xxxxx_xxxx______x_x__x);
								}
							}
							else
							{
								____x__x_x____x___xx_xx_._xxx_x__x____xxx___xx__x(__xx_xx_xx_______xx___x._xxxxx_xxxx______x_x__x);
							}
							// A non-null hit overrides whatever value was chosen above.
							if (hit != null)
							{
								____x__x_x____x___xx_xx_._xxx_x__x____xxx___xx__x(__xx_xx_xx_______xx___x._x_xx_x_x_x_x_x_x_x_x_x_);
							}
						}
					}
					if (!____xxx_x___x____x_x__.__xxx_xx_xx_____x_____x && !skipHover)
					{
						// The helper is notified only when the position's line differs from the
						// previous call's, or when there was no previous position.
						if (___xxxx_xx____xxx_x___xx == null || ___xxxx_xx____xxx_x___xx.__x_x_xxx_x_xxxxx__x_xx != position.__x_x_xxx_x_xxxxx__x_xx)
						{
							____xx_xxx___xx__x_xx___ = position.__x_x_xxx_x_xxxxx__x_xx;
							if (!_xxxx___x__x__xx_xx.__xxxx_xxx_x__x____x_xx && _x_x_____xx__xx_x____x_x.___xxx_xx___xxx_____x_ && !____xxx_x___x____x_x__.___x_x__xxx_xx__x_xx____(____xx_xxx___xx__x_xx___, true))
							{
								___xxxx___x_xxxxxxx_xxx(____xx_xxx___xx__x_xx___);
							}
						}
					}
				}
				if (_x_x_____xx__xx_x____x_x.____xx_x_x__x____xx__xx || ____x__x_x____x___xx_xx_._xx__x_x_x_x_x_xx__x__().Contains(point.X, point.Y))
				{
					// A line is reported when the first flag is set, or when the second flag is
					// set and x, relative to the stored origin, is below the width threshold. The
					// line stays -1 unless the helper accepts the position's line.
					if (_x_x_____xx__xx_x____x_x.____xx_x_x__x____xx__xx || _x_x_____xx__xx_x____x_x._xx___xxx_x_xxx_x_xxxx_ && x - _x_____xxxxxxx_xx_x_x < _xx_____x_x__x_x_xxx___x.__xx__xxx__x_xx____xxxxx)
					{
						int line = -1;
						if (____xxx_x___x____x_x__._x__xxx_xx_xxxxx_xx__xxx(position.__x_x_xxx_x_xxxxx__x_xx))
						{
							line = position.__x_x_xxx_x_xxxxx__x_xx;
						}
						__x__x_xxx___x_xx___x_x(line);
						___xxx_x_x__xx__xxx__xxx = true;
					}
					else
					{
						___xxx_x_x__xx__xxx__xxx = false;
					}
				}
				// A hit of either type is passed to the matching overload, and anything else
				// clears it with null.
				if (hit != null && (object)hit is __x_xxx___x__xx____x_xx_)
				{
					_x_x__x__x_xxxx___x_xxxx((object)hit as __x_xxx___x__xx____x_xx_);
				}
				else if (hit != null && (object)hit is _x__xxx_x__xx____xxxxx)
				{
					_x_x__x__x_xxxx___x_xxxx((object)hit as _x__xxx_x__xx____xxxxx);
				}
				else
				{
					_x_x__x__x_xxxx___x_xxxx(null);
				}
			}
			// The position is stored for the next call's line comparison.
			___xxxx_xx____xxx_x___xx = position;
		}
	}
}
