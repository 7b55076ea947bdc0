/*
 * Handles pointer input on a text sheet: it records a timed overlay image, reacts to presses,
 * turns them into selections or element actions, and handles release and a deferred drop of a
 * dragged range. A press first tests a menu area, then hit-tests the point into a document
 * position and a run, and finally either acts on an element under the point or extends the
 * selection by click count. Press and release share state, chiefly a capture flag, a pending flag,
 * the active slider and an object built from the selection on each press. Release needs the press
 * to have run first, because it clears and uses that state.
 */
using System;
using System.Linq;

using WelreLio;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using SkiaSharp;

using Ixlerio;
using Ixlerio._xx_xxxxxxxx__xxxx___xx;

namespace Ixlerio
{
	namespace _xxxx______x_xxxx_x_xxx
	{
		public partial class __x__xx__xx_x__xx___x___ : IIxlerioSheet, IDisposable
		{
			/// <summary>
			/// Replaces the overlay image and stores its display rectangle, source rectangle and
			/// expiry time.
			/// </summary>
			public void _____xx_x_____xx_x_x_x__(SKImage image, SKRect rect, SKRect sourceRect, float fLifeTime)
			{
				// The old image is disposed only when a different one replaces it, so passing the
				// same image again keeps it usable.
				if (_x___x_xxx_x___x____x != null && _x___x_xxx_x___x____x != image)
				{
					_x___x_xxx_x___x____x.Dispose();
				}

				_x___x_xxx_x___x____x = image;

				// The start time and the deadline come from two separate reads of UtcNow. With
				// fLifeTime 2.5, the deadline falls 2.5 seconds after the second read.
				____xxx_xxx__xx__xxxxx = DateTime.UtcNow;
				// 这里加上<fLifeTime>最后的截止时间。
				_xx_x__xx__xx__xxxx_x_xx = DateTime.UtcNow + TimeSpan.FromSeconds(fLifeTime);

				// SKRect is a value type, so both fields get their own copy and either can change
				// without touching the other.
				__xx______xx__x__x_x__x = rect;

				// 先复制一份儿
				_xxx___xx_______x_xx_x__ = rect;
				_xxxxx_x_____x_x_x___x = sourceRect;
			}

			/// <summary>
			/// Dispatches a pointer press, and sets handled only on paths that consumed the event.
			/// </summary>
			public void _xxxxxx_xxxxxx_xx_x_x__(float x, float y, int clickCount, int button, bool extendSelection, bool suppressCellTap, bool isAlternate, bool disableGesture, bool isPassive, SKPoint screenPoint, out bool handled)
			{
				// The menu area is tested before any hit-testing, and passive presses skip it.
				// When no command is found here, processing falls through to the normal press
				// path.
				if (!isPassive && _x_x_xx__xx_______xx_.Contains(x, y))
				{
					___x_x_xxxx__x_xx______x(___x_xx__x_x_xx_xx_xxxxx, out var menuTitle, out var menuCommand, out var menuStart, out var menuEnd, out var menuFlag);
					if (menuCommand != null)
					{
						var keepSelection = _x_x_x__xx___xxxx_xx__x_(suppressCellTap, disableGesture);
						_xx____x___xx_x__x_x__x.__xx_x___x__xxxx___x___(menuCommand, x, y, ___x_xx__x_x_xx_xx_xxxxx, keepSelection);
						handled = true;
						return;
					}
				}

				// The point becomes a document position, plus the run under it and whether that
				// hit is valid. Later branches rely on the run and the valid flag.
				var position = ____xx____x__x____xxx___.__xx_x_xx___xx_xx___x_xx(x, y, false, out var hitRun, out var hitBefore, out var hitValid);
				_xx_x___xxxxx__x_xx__ = new SKPoint(x, y);
				__x__xx__xxx___xxxxxx___ = 0.0f;
				// The pressed flag is true only for a plain press that neither extends the
				// selection nor is passive.
				_xxx_x_xx_xx__x_ = !extendSelection && !isPassive;	//手指按下
				_x_____xxxx__x_xx__x_xxx = suppressCellTap;

				_x__x____xxx___x____xxx = null;
				_x_x__x__x_x___x_xxxxx = disableGesture;
				handled = false;

				__x___x___x_x_____x_x_x_ = null;
				// A fresh object is built from the selection on every press, and the release
				// method passes it on as its last step.
				____xx___x_x_xxx__x_ = new __x__x_xxxx____xxx____(_x__x____x__x__xxx_x___);

				var element = _xx_x_xxxxx_x__xx_x___x._xx_x_x_xx__x_xx_____(x, y);
				// This branch always returns. Handled becomes true only when a link callback or
				// the callback below is invoked. The deferred path leaves it false.
				if (button == 1)
				{
					var started = false;
					_x____xxx____xx__xx_x__ cellInfo;

					// This work is skipped when the selection flag is set and the position lies
					// between the two selection bounds, so a press inside the current selection
					// keeps it.
					if (!(_x__x____x__x__xxx_x___.___xxx__x_xxx_xxxxxx && _x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x <= position && _x__x____x__x__xxx_x___._x__xx____x___x___xxx_xx >= position))
					{
						if (element is __x_xx_x_____xxx___xxx_x link)
						{
							_xx__x______xxxxxxxx__._xx___xxx_xxxxx__x__x_x_?.Invoke(screenPoint.X, screenPoint.Y, link);
							handled = true;
							return;
						}
						if (___xx_____xxx_x______x.___xxxxx__x_xxxxxx_xxx_)
						{
							_x_x__x_x___x___xx___xx();
							// If the position maps to a cell range, the first field takes the
							// range's first value, and the second and third fields take its second
							// value.
							if (__x_xx____xxx_xx__xx___x._x__x_x__x__x__xxx_x_xxx(position, out var cellRange, out var cellText, __x_xxx___xx_xxx______x_.____xxxx_______xxx_xxxx_, false))
							{
								_x__x____x__x__xxx_x___.___xxxx____xx___x_xx__ = cellRange._xx______xx_xxx_xx___x__;
								_x__x____x__x__xxx_x___._xx__x___xxxx_xxxx__xx = _x__x____x__x__xxx_x___.__x______xx_xx_x___xxxx = cellRange._xxx_x___x_x__xx_xxx__xx;
								started = __x__xxx_xx___xxx_xxx___(false, false);
							}
							else if (!__x_xx____xxx_xx__xx___x._x_x_x_xx__xxxxx__x___x_(position.___x__x_x_xx____x_x_x_x_, true))
							{
								// The chained assignment sets all three selection fields to the
								// same adjusted position.
								_x__x____x__x__xxx_x___.___xxxx____xx___x_xx__ = _x__x____x__x__xxx_x___._xx__x___xxxx_xxxx__xx = _x__x____x__x__xxx_x___.__x______xx_xx_x___xxxx = _xx__x______xxxxxxxx__._x_xxx__xxx_x_x___x_x__x(position, __x_xxx___xx_xxx______x_.____xxxx_______xxx_xxxx_, ___x__x_xxxxxx_x_x__xx_x, false, false, false);
								started = __x__xxx_xx___xxx_xxx___(false, true);
							}
						}
					}

					// The cell information is computed whether or not a selection was started.
					// Both paths below use it.
					cellInfo = _xxxxx_xx__x_x__________(position);
					if (!started)
					{
						string linkText = null;
						if (hitRun != null && hitValid)
						{
							if (hitRun._x___x__xx_____xx_x___x_ || hitRun.__xx__x___xxx__x_xx___x)
							{
								linkText = hitRun.___xx_xxx_xx_xx_xx_xx_x_;
							}
						}
						// The callback fires whenever the setting is off, or there is link text,
						// cell information or a flagged selection. Otherwise the method returns
						// with handled still false.
						if (!___xx_____xxx_x______x.____xxx_xx___xx_____ || linkText != null || cellInfo != null || _x__x____x__x__xxx_x___.___xxx__x_xxx_xxxxxx)
						{
							_xx____x___xx_x__x_x__x.____xxx__xx_x___xx_____(screenPoint.X, screenPoint.Y, position, cellInfo, linkText);
							handled = true;
							return;
						}
					}
					else
					{
						// The action is deferred. The deadline is 20 ms from now, plus the extra
						// amount when the setting is on; an extra of 300 gives 320 ms. The point,
						// position, cell information and link text are stored for later use.
						int delay = 20;
						if (___xx_____xxx_x______x.__xxx_x__x__x__xxx_x_xx_)
						{
							delay += _xxxx_x__x_x___xx__x___._xx___x_x___xx_____x_;
						}
						_xxxxxxxxx__xx___xxxxxx_ = DateTime.UtcNow + TimeSpan.FromMilliseconds(delay);
						___x__xx__xxxxxxxxx_xx__ = screenPoint;
						_xxxxx__xxx_x__xxx_x_x = position;
						_xx_xx__x___x_x_xxxx__xx = cellInfo;
						__x_xxxxxx_x_x__x___xxxx = null;
						if (hitRun != null && hitValid)
						{
							if (hitRun._x___x__xx_____xx_x___x_ || hitRun.__xx__x___xxx__x_xx___x)
							{
								__x_xxxxxx_x_x__x___xxxx = hitRun.___xx_xxx_xx_xx_xx_xx_x_;
							}
						}
					}
					return;
				}

				// Elements are tried in order and the first matching type wins. Each match
				// consumes the event and returns.
				if (!extendSelection && element != null)
				{
					// A passive press on an element without this flag is left unhandled.
					if (isPassive && !element._x___x_xxx_x_xx___x)
					{
						handled = false;
						return;
					}
					if (element is _______xxxxxxxx_x_xxx textBox)
					{
						// When editing is already active, the old area is invalidated before the
						// text box is switched, then the new area after it.
						if (_xx___x_xx____xx_xxxx__.__x__xxxxx_xx____x__x___)
						{
							_x_x_x_xxxxx_x__x_____x(_xx___x_xx____xx_xxxx__.____xxxxxxx_xx__x_xx__xx);
						}
						_xx___x_xx____xx_xxxx__._xx_x_x___xx__xx___xxx_x = textBox;
						_xx___x_xx____xx_xxxx__._x__x_x_xxxxxx_xxx_x_xx(x, y);
						_x_x_x_xxxxx_x__x_____x(_xx___x_xx____xx_xxxx__.____xxxxxxx_xx__x_xx__xx);
						___xx_x__x_x___xx___xx = true;
						handled = true;
						return;
					}
					if (element is ______x_x_x__x_____xx__x slider)
					{
						__xx_x_xxx__x__xxx_x___ = slider;
						___xx_x__x_x___xx___xx = true;
						handled = true;
						return;
					}
					if (element is _xxx_x_xx____xx_xxx_x_ anchor)
					{
						_xx__x______xxxxxxxx__.__x__x___xx_______xxx___(anchor._xxxxxxxx______xxxxxx__, true);
						handled = true;
						return;
					}
					if (element is _xxxx_____x_xx_x_xx__xx || element is __xx_x_xxx___xxx_x_x_xx_)
					{
						// The element is passed through an as-cast to the link type.
						_xxxx_x______xx_xxx_x__.___x_x__xxxx__x____x___x(element as __x_xx_x_____xxx___xxx_x, x, y);
						_x_x_x_xxxxx_x__x_____x(_xxxx_x______xx_xxx_x__._xxxxx__x___x___x__x___x());
						___xx_x__x_x___xx___xx = true;
						handled = true;
						return;
					}
					if (element is __x_____x_x_x_x_xxx_xx__ checkBox)
					{
						// The checkbox state decides which of the two values is applied to its
						// target.
						var target = checkBox.___x_____x__xxx_xxxx_x_x;
						if (checkBox.__x__xxxxx_xxxx_xx___xxx)
						{
							_x__x_x________x_____x(target, _xx_x___xx_x____x______x._xxxxxx_x__xx____x_xxx_, null);
						}
						else
						{
							_x__x_x________x_____x(target, _xx_x___xx_x____x______x._xxx_____xxx_____xxx___x, null);
						}
						handled = true;
						return;
					}
					if (element is _x_x_xx___xx_x_xxx_xx__ picture)
					{
						_xx__x______xxxxxxxx__._____xxx_x_x____xx__x__?.Invoke(x, y, picture);
						handled = true;
						return;
					}
				}

				// Passive presses that reach this point return with handled false and change no
				// selection.
				if (isPassive)
				{
					return;
				}

				// A single plain click inside the flagged selection only sets the capture and
				// pending flags. The release method sees the pending flag and repaints the
				// selection instead of collapsing it here.
				if (!extendSelection && clickCount == 1 && _x__x____x__x__xxx_x___.___xxx__x_xxx_xxxxxx && _x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x <= position && _x__x____x__x__xxx_x___._x__xx____x___x___xxx_xx >= position)
				{
					___xx_x__x_x___xx___xx = true;
					____x__x______xx_xx__x = true;
					return;
				}

				// An active edit is invalidated and ended before a new selection gesture begins.
				if (_xx___x_xx____xx_xxxx__.__x__xxxxx_xx____x__x___)
				{
					_x_x_x_xxxxx_x__x_____x(_xx___x_xx____xx_xxxx__.____xxxxxxx_xx__x_xx__xx);
					_xx___x_xx____xx_xxxx__._xxxx________x_xxxxx__x_();
				}

				// The capture flag marks that release must run its cleanup. The y coordinate and
				// the extend flag are kept for later moves.
				___xx_x__x_x___xx___xx = true;
				_x_x__x_xxx_x_x__ = extendSelection;
				__x_xx____xxx_xx__xx___x.__x_xx____xx_x__x____xx_(position, out __x___x___x_x_____x_x_x_);
				_x__x_xxxx___x__x_x_xx_x = y;

				// A valid flagged run whose text equals one of the two strings stores the run's
				// start and ends the press as handled, without changing the selection.
				if (hitRun != null && hitValid && hitRun._xxxx_____x__xx_xx___xxx)
				{
					if (hitRun.__xxxx___x_x___xx_xxx_ == _xx____xxxxxx__x___xx("\u0095", "") || hitRun.__xxxx___x_x___xx_xxx_ == _xx____xxxxxx__x___xx("ë", "0rì1Øê!,"))
					{
						_x__x____xxx___x____xxx = hitRun._x____x_xxxx_____x_x_x_;
						handled = true;
						return;
					}
				}

				// Selection by click count runs only when the check on the position's field fails.
				if (!__x_xx____xxx_xx__xx___x._x_x_x_xx__xxxxx__x___x_(position.___x__x_x_xx____x_x_x_x_, true))
				{
					____x__xxx_xx____x_x__(x, y, clickCount, button, extendSelection, suppressCellTap, isAlternate, disableGesture, out handled);
				}
			}

			/// <summary>
			/// Sets the selection from a press, using the run under the point or the click count.
			/// </summary>
			private void ____x__xxx_xx____x_x__(float x, float y, int clickCount, int button, bool extendSelection, bool suppressCellTap, bool isAlternate, bool disableGesture, out bool handled)
			{
				handled = false;

				var position = ____xx____x__x____xxx___.__xx_x_xx___xx_xx___x_xx(x, y, false, out var hitRun, out var hitBefore, out var hitValid);

				// Logs the position and two values derived from it.
				___xx_x__xxx_x_xx___x___.____xx___x_x__xxxx__xx_x(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xx____xxxxxx__x___xx("¦\u0092lbg\u007FSl@ASd*&y", "¸©«è8?ë+5b<") + position + _xx____xxxxxx__x___xx("", ")åØøýXãe,0²V\u0089") + __x_xx____xxx_xx__xx___x._xx_xxxxx_x__x_____x_xx_(position.___x__x_x_xx____x_x_x_x_) + _xx____xxxxxx__x___xx("\u0012z%+\"u", "") + ____xx____x__x____xxx___.___xxx__x__x___xxx_xxxxx(position), Array.Empty<object>()), 3149);

				_x_x__x_x___x___xx___xx();

				// A valid run with this flag selects the whole run. The second field is the run's
				// start advanced by the run's text length.
				if (hitRun != null && hitRun.__x_x_x_____xx___x_x___ && hitValid)
				{
					_x__x____x__x__xxx_x___.___xxxx____xx___x_xx__ = hitRun._x____x_xxxx_____x_x_x_;
					_x__x____x__x__xxx_x___._xx__x___xxxx_xxxx__xx = __x_____xx____x_x____x_._x___xxx____x__xxx_x____(hitRun._x____x_xxxx_____x_x_x_, hitRun.__xxxx___x_x___xx_xxx_.Length);
					if (!extendSelection)
					{
						_x__x____x__x__xxx_x___.__x______xx_xx_x___xxxx = _x__x____x__x__xxx_x___.___xxxx____xx___x_xx__;
					}
					// When the callback accepts the click, the capture flag is cleared, so release
					// skips its cleanup.
					if (_xx__x______xxxxxxxx__.__xxxxxxxx____xxxxxx__(hitRun._xxxx_x_x____x_xxxxxxxx_, x, y, position, clickCount))
					{
						___xx_x__x_x___xx___xx = false;
					}
					handled = true;
				}
				else
				{
					// The click count picks the selection mode: 2 and 3 get their own modes, and
					// any other count gets the default.
					switch (clickCount)
					{
						case 2: __x_xxxx_xx_xxx__xxxxx = ______x___x_x___xx_xxx__._xxx_x_____x_xxxxx__x___; break;
						case 3: __x_xxxx_xx_xxx__xxxxx = ______x___x_x___xx_xxx__._x_x_______xx_xx___xx_x; break;
						default: __x_xxxx_xx_xxx__xxxxx = ______x___x_x___xx_xxx__.__x____x____x_xx_x_xxxx_; break;
					}

					if (clickCount > 1 && !extendSelection)
					{
						if (clickCount == 2)
						{
							// A double click takes this call with both arguments true.
							_x_xxxx_xx_x___x___(true, true);
						}
						else
						{
							// Three or more clicks search from the position in both directions (-1
							// and 1). Each end is then adjusted with its own mode before the three
							// fields are set.
							var start = ____xxx_x__xx_xx____xx_x(position, -1);
							var end = ____xxx_x__xx_xx____xx_x(position, 1);
							start = _xx__x______xxxxxxxx__._x_xxx__xxx_x_x___x_x__x(start, __x_xxx___xx_xxx______x_.__xxxxxx__xxxx__xx__xx_, ___x__x_xxxxxx_x_x__xx_x, false, false, false);
							end = _xx__x______xxxxxxxx__._x_xxx__xxx_x_x___x_x__x(end, __x_xxx___xx_xxx______x_._xx___xxx___xxxxxxx_xxx, ___x__x_xxxxxx_x_x__xx_x, false, false, false);
							_x__x____x__x__xxx_x___.___xxxx____xx___x_xx__ = start;
							_x__x____x__x__xxx_x___._xx__x___xxxx_xxxx__xx = end;
							_x__x____x__x__xxx_x___.__x______xx_xx_x___xxxx = start;
						}
					}
					else
					{
						// A single or extending click places the first two fields at the adjusted
						// position. The third field moves only when the selection is not extended,
						// so extending keeps it fixed.
						_x__x____x__x__xxx_x___.___xxxx____xx___x_xx__ = _x__x____x__x__xxx_x___._xx__x___xxxx_xxxx__xx = _xx__x______xxxxxxxx__._x_xxx__xxx_x_x___x_x__x(position, __x_xxx___xx_xxx______x_.____xxxx_______xxx_xxxx_, ___x__x_xxxxxx_x_x__xx_x, false, false, true);
						if (!extendSelection)
						{
							_x__x____x__x__xxx_x___.__x______xx_xx_x___xxxx = _x__x____x__x__xxx_x___.___xxxx____xx___x_xx__;
						}
					}
				}

				// This runs after every branch above, and then the flag on the other object is
				// set.
				__x__xxx_xx___xxx_xxx___(false, true);
				__xxxx_xxxxx_xxxxxxxx_._x_xx__x_xxxx_x_xxx_xxx = true;
			}

			/// <summary>
			/// Ends a press. The first call runs even when nothing was captured. The rest runs only
			/// when the press set the capture flag.
			/// </summary>
			public void __x__x_x_x_____xxxx_x_()
			{
				_____xxxxxxxxx_x__xxxxx(null, null);

				if (!___xx_x__x_x___xx___xx)
				{
					return;
				}

				___xx_x__x_x___xx___xx = false;
				__xx_x_xxx__x__xxx_x___ = null;

				// The pending flag from a click inside the selection leads to a repaint of the
				// selection range here.
				if (____x__x______xx_xx__x)
				{
					_x_x_x_xxxxx_x__x_____x(_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_, _xxxxxxxxx__xx_x__xx__x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_);
					____x__x______xx_xx__x = false;
				}
				if (_xx___x_xx____xx_xxxx__.__x__xxxxx_xx____x__x___)
				{
					_x_x_x_xxxxx_x__x_____x(_xx___x_xx____xx_xxxx__.____xxxxxxx_xx__x_xx__xx);
					_xx___x_xx____xx_xxxx__._xxxx________x_xxxxx__x_();
				}

				if (_xxxx_x______xx_xxx_x__._x_x_x__x__xx__x__xx_x_x)
				{
					_x_x_x_xxxxx_x__x_____x(_xxxx_x______xx_xxx_x__.__xxx_xxxx_xxxxxx_xx_xx_._x_xxxx_xx_xxxxx_x___xx_);
					_xxxx_x______xx_xxx_x__.__xxx_x__xx_x____x_x_x_();
				}

				// Hands over the object built at press time.
				__x_______x__xx_x_x_xx_x(____xx___x_x_xxx__x_, true);
			}

			/// <summary>
			/// 自定义滚动到的行列——<Goto>
			/// </summary>
			public bool ___xxx_x___x____xx__x___()
			{
				// Without this flag, only the cleanup call runs and the method returns false.
				if (____x_xxx__xx____xxx__)
				{
					if (__xxx_x_x__xx___x__x_x_ != null)
					{
						___xx_x__x_x___xx___xx = false;
						____x__x______xx_xx__x = false;
						// A target inside the range being moved only repaints the range. No text
						// changes.
						if (_x_x_xxx_x_x_xxxx_xxxx >= _xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx && _x_x_xxx_x_x_xxxx_xxxx <= _xxxxxxxxx__xx_x__xx__x._x_x_x______xx____xxxx__)
						{
							_x_x_x_xxxxx_x__x_____x(_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_, _xxxxxxxxx__xx_x__xx__x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_);
						}
						else if (__x_xx____xxx_xx__xx___x._x_x_x_xx__xxxxx__x___x_(_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_, true))
						{
							// When the check on the range start succeeds, the target and a new
							// range built from the stored bounds go to the callback instead of the
							// text being moved here.
							_xx__x______xxxxxxxx__.__xx__x___xxxxx_x__x__x_(__xxx_x_x__xx___x__x_x_, new _xx_xx_x_xx_______x___xx(_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx, _xxxxxxxxx__xx_x__xx__x._x_x_x______xx____xxxx__));
						}
						else
						{
							// The range's text is read and applied at the target position.
							__x_xx____xxx_xx__xx___x.__x____xxxx_xxx_x_x_xx(_xxxxxxxxx__xx_x__xx__x, _xx____xxxxxx__x___xx("êßÚÎ©©§¿¨\u0086\u009B\u0093\u008Fkm\u007F^SIHyM!93-\t\u0008\0", ""), false);
							var text = __x_xx____xxx_xx__xx___x.___xxx_x_x_x___x_xxxx___(_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx, _xxxxxxxxx__xx_x__xx__x._x_x_x______xx____xxxx__, false);
							__x_xx____xxx_xx__xx___x._xx_x__x_xxx_xxx_x_xxx(__xxx_x_x__xx___x__x_x_, text, _xxxxxxxxx__xx_x__xx__x, out bool wasReplaced, out bool wasMoved, false);

							// The old bounds are saved before the selection is cleared, because
							// the step below may use them.
							var selectionStart = _x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x;
							var selectionEnd = _x__x____x__x__xxx_x___._x__xx____x___x___xxx_xx;

							_x_x__x_x___x___xx___xx();
							_x__x____x__x__xxx_x___.___xxxx____xx___x_xx__ = __xxx_x_x__xx___x__x_x_;
							_x__x____x__x__xxx_x___._xx__x___xxxx_xxxx__xx = __xxx_x_x__xx___x__x_x_;
							// The third field is the target advanced by the inserted text's
							// length, so the selection covers the inserted text.
							_x__x____x__x__xxx_x___.__x______xx_xx_x___xxxx = __x_xx____xxx_xx__xx___x._x____xxxx__xx_xx_xx_x_x(__xxx_x_x__xx___x__x_x_, text.Length, true);
							__x__xxx_xx___xxx_xxx___(false, true);

							// The saved bounds are passed on when the setting is on, or when the
							// target and the old start give the same value.
							if (___xx_____xxx_x______x.____xx__x_x___x_x_xx_x_ || __x_xx____xxx_xx__xx___x._xx_x__xx_____x_x_x_____(__xxx_x_x__xx___x__x_x_) == __x_xx____xxx_xx__xx___x._xx_x__xx_____x_x_x_____(selectionStart))
							{
								__x_xx____xxx_xx__xx___x.__x__x_xx_x_xx_x__xxxx_x(selectionStart, selectionEnd, _xxxxxxxxx__xx_x__xx__x, out wasMoved, false);
							}
							__x_xx____xxx_xx__xx___x.___xx___x___xxx_xx____x_(_xxxxxxxxx__xx_x__xx__x, _xx____xxxxxx__x___xx("", "úÀo7Nß\u0085oB"));
						}
					}
					// Both return paths make the same cleanup call with null arguments.
					_____xxxxxxxxx_x__xxxxx(null, null);
					return true;
				}
				_____xxxxxxxxx_x__xxxxx(null, null);
				return false;
			}
		}
	}
}
