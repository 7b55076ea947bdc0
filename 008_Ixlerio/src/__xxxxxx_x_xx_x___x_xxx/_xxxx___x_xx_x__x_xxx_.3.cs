/*
 * Handles pointer presses, clicks and releases for this sheet, and commits a pending drop of
 * selected text. The press handler checks a clickable rectangle first. It then hit-tests the
 * point, resets per-press fields and branches on the button: button 1 covers links, range hits and
 * hints, while other buttons dispatch on the element type under the pointer or fall through to
 * click placement by click count. The press sets a shared flag and takes a snapshot of the range
 * object, and the release method consumes both to finish trackers and hand the snapshot back. The
 * last method moves the range's text to a stored target position when it is triggered.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using WelreLio.Sys;
using WelreLio.Sys.Puzzler;
using _xxx__xxxx_x_x___xxx____ = WelreLio.Sys.MyConsole;
using _x_xxxxx_x_xxxxx_x_xxx_ = WelreLio.Sys.__x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using _xx_x_xx_x__xx__xx_x____ = WelreLio.Sys.SysStuff;
using SkiaSharp;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using _x_xxx_xxxxxxxx_x_xx_x = CalsaVia._xx__x_x_xx_x_xxx_x_.__x_xx___x___xxx_xx_x_;
using _xx_xx_x_x_x_xxxx_xx_x_ = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using static CalsaVia._xx__x_x_xx_x_xxx_x_.__x_xx___x___xxx_xx_x_;
using static Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_;
using _x__xx_xx__x_x__xx_x___ = Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx;
using _x____x_x_x_xxx_xxx_xx_ = Ixlerio.__xxxxx_x_x_xxxxxx_xx___._x__xx_x__x_xx_x_xx___xx;
using static Ixlerio.__xxxxx_x_x_xxxxxx_xx___._xxx__xx___x__xxxxxx_x_;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;
using System.Linq.Expressions;	
using System.Collections.Concurrent;	
using CSharpMath.Rendering;	
using System.Web;	
using CSharpMath.SkiaSharp;	
				

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx
{
	public partial class _xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, IDisposable
	{
		/// <summary>
		/// Returns true unless force matches the state comparison (force with the state equal to
		/// the constant, or no force with it different) and the hit lacks its first flag and lacks
		/// its second flag or the setting is off; only in that case does it return the shared
		/// static value.
		/// </summary>
		bool _xxxxx__x__xxx__xxx_xxx_(bool force, __xx_xxxxxx__x_________x hit)
		{
			if (force || _xx_x_xxx__xxx_xx__x_x_._xxxx______x__x_x_xx_xx != _x_xx___x_xxx___xx__xxxx.___xxxx__xxxxxx__x_xxx__)
			{
				if (!force || _xx_x_xxx__xxx_xx__x_x_._xxxx______x__x_x_xx_xx == _x_xx___x_xxx___xx__xxxx.___xxxx__xxxxxx__x_xxx__)
				{
					if (!hit.__x___x_xx__x___x__x__x_)
					{
						if (!hit._x___xx_x_x__x_xx____xx || !_xx_x_xxx__xxx_xx__x_x_.__xx__xxx_____x__x__xxx)
							return _xx_xx_x_x_x_xxxx_xx_x_._xx_x__x_xxxx_x_xx_x_x_;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// A previous image is disposed only when it is a different instance, so passing the image
		/// already held keeps it alive. The window runs from now to now plus seconds: seconds = 2
		/// puts the end two seconds after the start.
		/// </summary>
		public void __x__x__xx___x___xxx_x_(SKImage image, SKRect sourceRect, SKRect destinationRect, float seconds)
		{
			if (_xx_xx__xxxx______xx___x != null && _xx_xx__xxxx______xx___x != image)
				_xx_xx__xxxx______xx___x.Dispose();
			_xx_xx__xxxx______xx___x = image;			// Src Map
			____xx_x__x_x_xx___xxx__ = DateTime.UtcNow;					// Src Map
			_xx_________x_x____ = DateTime.UtcNow + TimeSpan.FromSeconds(seconds);	// Src Map
			__xx_xx_x_x_____x___xxx_ = sourceRect;			// Ptr
			_xxx_xxx_xx_xxxx__x_x_x_ = sourceRect;			// Ptr
			__x_x_x_xx__xxx____xx__ = destinationRect;			// Dst Map
		}
		public void __xxxx__x_xxx_x___xxx_x(float x, float y, int clickCount, int button, bool shift, bool control, bool alt, bool command, bool isTouch, SKPoint screenPoint, out bool handled)
		{
			// A non-touch press inside this rectangle is resolved before any hit test; only a
			// non-null target consumes the press, otherwise the normal path continues.
			if (!isTouch && ____xxxx_xxx__x_____x___.Contains(x, y))
			{
				_x_xxxxx__x_x__xxx_xxxx_(_____x_____xxxxxxx_x_x, out string text, out string target, out var start, out var end, out bool flag);
				if (target != null)
				{
					var openMode = _____x___x_x_xxx_x_xxxx_(control, command);
					_x_____xx_xxx___x_xxx_xx.___x_x____xx__xxx_x___x_(target, x, y, _____x_____xxxxxxx_x_x, openMode);
					handled = true;
					return;
				}
			}
			// Hit-tests the point into a text position, the hit object and whether that hit is
			// valid, all used by the branches below.
			var position = _x_x___x__x__x_x_x__xxx._xx__x__x_x_x_xxx____(x, y, false, out __xx_xxxxxx__x_________x hit, out bool inText, out bool valid);
			// Resets the per-press state; the flag below is set only for a plain non-touch press.
			__xx__x_x___xx__xxx_xxx_ = new SKPoint(x, y);
			_xxxxxx__xxxx___xx_x__ = 0;
			_xx_x_xx_xx______xxx_xx_ = !shift && !isTouch;
			_x__xx_xxx_x_xx_x______x = control;
			_xx___x_x___xxx__xxx_x__ = null;
			___xxxxx_x__x_________x = command;
			handled = false;
			_xx_x__xxxxxxx_xxxx__x = null;
			// The snapshot taken here is handed back by the release method after it finishes its
			// trackers.
			_x_xxxx__xx_____x_xx__x_ = new _x__xx_xx__x_x__xx_x___(__xxx__xxxxxx_xx__xxxx_);
			var element = _xx__xxx____xx___xxx__.__xx_xxxx___xxxxx_x_(x, y);
			if (button == 1)
			{
				bool selectionHandled = false;
				// True when the range flag is off or the position lies outside the range's lower
				// and upper bounds, so a press inside an active range skips link and range
				// handling.
				if (!__xxx__xxxxxx_xx__xxxx_._______x____xx___x_xxx_ || !(__xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x <= position) || !(__xxx__xxxxxx_xx__xxxx_._x____x__x__x_x_xx_____ >= position))
				{
					if (element is __x_xx_xx_x_x__x_xxx_x link)
					{
						_x_xxx_xxxxxxxx_x_xx_x.__x_____xx_xx_xxxxx_xx__?.Invoke(screenPoint.X, screenPoint.Y, link);
						handled = true;
						return;
					}
					if (_xx_x_xxx__xxx_xx__x_x_.___x_x_xx___xx_xxx_xx__)
					{
						_x___x___xxxx_x_xx_x____();
						// When a range exists at the position, the first field takes one of its
						// members and the other two take its other member.
						if (_xx_xx_x_x_x_xxxx_xx_x_._xxx_x_xx__x__xxx__x_x_(position, out var range, out _, SnapMode.______x_x__x___x_xxx, false))
						{
							__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ = range._x__x_x_xxxx_x_xxx_xxxx;
							__xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = range._xxxx_x_xxx____xx__x_xx_;
							__xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____ = range._xxxx_x_xxx____xx__x_xx_;
							selectionHandled = __xxxxx__x_xxx____x___x(false, false);
						}
						else if (!_xx_xx_x_x_x_xxxx_xx_x_._xxx_x_x___xx_____xxx_x(position.__xx__xxx___x__x_x_____, true))
						{
							// The chained assignment puts all three fields at the same snapped
							// position, collapsing the range to a point.
							__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ = __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____
								= __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = _x_xxx_xxxxxxxx_x_xx_x.___xx_x__xxxx__xxxx____(position, SnapMode.______x_x__x___x_xxx, _xxx_xx__x_xx_x_xx_xx_, false, false, false);
							selectionHandled = __xxxxx__x_xxx____x___x(false, true);
						}
					}
				}
				var linkTarget = _xxxx___xx_xxxx__xxx_x_x(position);
				// An unhandled selection reports immediately, while a handled one is deferred
				// through the stored due time and values below.
				if (!selectionHandled)
				{
					string hint = null;
					if (hit != null && valid)
					{
						if (hit._x___x___xxx__x__xxx__xx || hit._x_____x_______x____x__x)
							hint = hit.___xxxxx_x_x_xx__x_____;
					}
					// If none of these hold, control reaches the return below with handled still
					// false.
					if (!_xx_x_xxx__xxx_xx__x_x_._x____xx_x_xxxx_x__x____ || hint != null || linkTarget != null || __xxx__xxxxxx_xx__xxxx_._______x____xx___x_xxx_)
					{
						_x_____xx_xxx___x_xxx_xx.__x_x_xx_xx____xxxx_x__x(screenPoint.X, screenPoint.Y, position, linkTarget, hint);
						handled = true;
						return;
					}
				}
				else
				{
					// The due time is 20 ms from now, or 20 plus the extra amount when the setting
					// is on; the hint repeats the rule used for the immediate report.
					int delay = 20;
					if (_xx_x_xxx__xxx_xx__x_x_._xxxxx___xx_x_x__x__x___)
						delay += _xx_x__x___x_xx_xx_xx.____x_xxxx_x_x____xx_x_;
					______xxxxxx_x_xxxxx__x_ = DateTime.UtcNow + TimeSpan.FromMilliseconds(delay);
					______x___xxx_xx__x____x = screenPoint;
					_x_x__xxxx__xx_xxx_x_x__ = position;
					_x__x____x_x____x__xx__x = linkTarget;
					_x_xxxx_xx_x___xxxx_x_ = null;
					if (hit != null && valid)
					{
						if (hit._x___x___xxx__x__xxx__xx || hit._x_____x_______x____x__x)
							_x_xxxx_xx_x___xxxx_x_ = hit.___xxxxx_x_x_xx__x_____;
					}
				}
				// Button 1 always ends here; the code below runs only for other buttons.
				return;
			}

			// Element types are tested in order and the first match consumes the press.
			if (!shift && element != null)
			{
				// A touch on an element without this flag is left unhandled and nothing else runs.
				if (isTouch && !element._x_x___xxxx______xx_xx_)
				{
					handled = false;
					return;
				}
				if (element is ___x__xx__x____xx_xxxx frame)
				{
					// If the tracker is already active, its current value is passed on before the
					// new frame replaces its target.
					if (_xx___xxx____xx___xxx__x.__xx___xxx___xxxx__x__x_)
					{
						_xx_xxx_x_xxx_xxxxxxxx_(_xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_);
					}
					_xx___xxx____xx___xxx__x.___xx_xx_x_xx_xx_x______ = frame;
					_xx___xxx____xx___xxx__x.___xx_x_xx_____xx_xx_xx_(x, y);
					_xx_xxx_x_xxx_xxxxxxxx_(_xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_);
					___xxxx_x_x_xx_x_xxxx__x = true;
					handled = true;
					return;
				}
				if (element is _x__xx___xx___xx_xx_ anchor)
				{
					_x___x_x_x_______x__x__ = anchor;
					___xxxx_x_x_xx_x_xxxx__x = true;
					handled = true;
					return;
				}
				if (element is ___x_x_xx___xxxxxx__xx_ action)
				{
					_x_xxx_xxxxxxxx_x_xx_x._x_____x__xx_xx__xxxx(action.__x_x_x__xx_x__xxx_xxxx, true);
					handled = true;
					return;
				}
				if (element is _____x_x__x_xx____xx___ || element is _xxx_xxxx_x__xxx_xxxxx)
				{
					// Both element types are passed as their common base type, and the tracker's
					// result is passed on at once.
					_______x_xx_xxxx__x___x_._x__x_______x__x_xxxxxx(element as __x_xx_xx_x_x__x_xxx_x, x, y);
					_xx_xxx_x_xxx_xxxxxxxx_(_______x_xx_xxxx__x___x_._x_xx___x________x_xxxxx());
					___xxxx_x_x_xx_x_xxxx__x = true;
					handled = true;
					return;
				}
				if (element is _x_x____xx_xxxx_x_x_xx__ checkbox)
				{
					var checkboxPosition = checkbox.__xxx__x____x____xxxx__;
					// The value written at the checkbox's own position depends on its flag, so
					// each press flips between the two values.
					if (checkbox.__x_xx____xx__xx____x__)
						__x__xxxx_x____x_x_x__x_(checkboxPosition, _x_xx_xxx_xxx________xx._x_xx___xx_x_x__xxxx_, null);
					else
						__x__xxxx_x____x_x_x__x_(checkboxPosition, _x_xx_xxx_xxx________xx.__x___xx_x_xxxxxx___xxxx, null);
					handled = true;
					return;
				}
				if (element is _x_x_____xx_____x______)
				{
					_x_xxx_xxxxxxxx_x_xx_x._x____xx_xxxx_xxx_xxxxx_?.Invoke(x, y, element as __x_xx_xx_x_x__x_xxx_x);
					handled = true;
					return;
				} 
			} 
			// Touch presses not taken by an element stop here with handled false.
			if (isTouch)
				return;
			
			// A plain single press inside the active range only sets two flags; the release method
			// sees the second and passes the range bounds.
			if (!shift && clickCount == 1 && __xxx__xxxxxx_xx__xxxx_._______x____xx___x_xxx_ && __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x <= position && __xxx__xxxxxx_xx__xxxx_._x____x__x__x_x_xx_____ >= position)
			{
				___xxxx_x_x_xx_x_xxxx__x = true;// Hide Selection
				____xx_x__xx_xxxxx___x_ = true;
				return;
			}

			// Any active tracker is finished before a new click is placed.
			if (_xx___xxx____xx___xxx__x.__xx___xxx___xxxx__x__x_)
			{
				_xx_xxx_x_xxx_xxxxxxxx_(_xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_);
				_xx___xxx____xx___xxx__x._xxx__x_x____xxxx_xx_();
			}

			___xxxx_x_x_xx_x_xxxx__x = true;// Hide Selection
			_x____xx_xxx__xxxxxx_xx_ = shift;
			_xx_xx_x_x_x_xxxx_xx_x_._xxx___xx__xx_x_xxxxxx_(position, out _xx_x__xxxxxxx_xxxx__x);
			__x_xxx_x_xxx__x__x_xx = y;
			// A valid hit whose text equals one of two fixed strings records the hit position and
			// ends the press without placing a selection.
			if (hit != null && valid && hit.__xxxxxx_x_____xx___xx__)
			{
				if (hit._______x____x__xx_x__x__ == _xxx__x___x__xxx____x___("0", "K÷\u0083V\u000C:") || hit._______x____x__xx_x__x__ == _xxx__x___x__xxx____x___("F", "ÑK¸\u0097b\u0097°\u0013aLÂPS"))
				{
					_xx___x_x___xxx__xxx_x__ = hit.__xx_x__x__xxx__xx_xx_x_;
					handled = true;
					return;
				}
			}
			// Click placement runs only when the check on the position's component fails.
			if (!_xx_xx_x_x_x_xxxx_xx_x_._xxx_x_x___xx_____xxx_x(position.__xx__xxx___x__x_x_____, true))
			{
				_x_x__x___x_xxx_xx___x(x, y, clickCount, button, shift, control, alt, command, out handled);
			}
		}
		void _x_x__x___x_xxx_xx___x(float x, float y, int clickCount, int button, bool shift, bool control, bool alt, bool command, out bool handled)
		{
			handled = false;
			var position = _x_x___x__x__x_x_x__xxx._xx__x__x_x_x_xxx____(x, y, false, out __xx_xxxxxx__x_________x hit, out bool inText, out bool valid);
			// The message joins fixed fragments with the position and two values derived from it,
			// and it is logged with code 3149.
			string message = _xxx__x___x__xxx____x___("hP/# >\u0010-\u001F\0\u0010¥íçº", "") + $"{position}"
				+ _xxx__x___x__xxx____x___("", "B¤\u0002d\u0093!;Ø") + $"{_xx_xx_x_x_x_xxxx_xx_x_._xxx_____xxxx_xxx____x_(position.__xx__xxx___x__x_x_____)}"
				+ _xxx__x___x__xxx____x___("\u0098ü£¡¸û", "") + $"{_x_x___x__x__x_x_x__xxx.___x_x________xx_xxx__(position)}";
			_x____x_x_x_xxx_xxx_xx_.__xxx___x_x_x_xxxxx__xxx(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(message, Array.Empty<object>()), 3149);
			_x___x___xxxx_x_xx_x____();
			// For a valid flagged hit, the range covers the hit's text, from its position forward
			// by the text length; shift leaves the third field untouched.
			if (hit != null && hit.__x___x_xx__x___x__x__x_ && valid)
			{
				__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ = hit.__xx_x__x__xxx__xx_xx_x_;
				__xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____ = __xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(hit.__xx_x__x__xxx__xx_xx_x_, hit._______x____x__xx_x__x__.Length);
				if (!shift)
					__xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____;
				if (_x_xxx_xxxxxxxx_x_xx_x._x_xx_xx_xxxx___x__xxxxx(hit._xxx__xx_______xx___xxx, x, y, position, clickCount))
					___xxxx_x_x_xx_x_xxxx__x = false;
				handled = true;
			}
			else
			{
				// The click count picks the mode: 2 and 3 each have their own, and any other
				// count, including 1 and 4, uses the default.
				switch (clickCount)
				{
					case 2:
						_x_x_____xxxx_xx_xx_x_ = ___x_x_xx_x__x_x_______x._x________xxx_x__xx_____;
						break;
					case 3:
						_x_x_____xxxx_xx_xx_x_ = ___x_x_xx_x__x_x_______x._______xx_xxx____x_x_;
						break;
					default:
						_x_x_____xxxx_xx_xx_x_ = ___x_x_xx_x__x_x_______x.____xxxxx___x___x_xxx_x;
						break;
				}
				if (clickCount > 1 && !shift)
				{
					if (clickCount == 2)
					{
						__xxx_x_xxx__xx_xx__xxx_(true, true);
					}
					else
					{
						// Three or more clicks expand one step each way and snap each end with its
						// own mode. For example, four clicks also land here while keeping the
						// default mode from the switch.
						var start = _x_x__x_x_xx__xx____xx(position, -1);
						var end = _x_x__x_x_xx__xx____xx(position, 1);
						start = _x_xxx_xxxxxxxx_x_xx_x.___xx_x__xxxx__xxxx____(start, SnapMode.__x____x____xx__x__x_x__, _xxx_xx__x_xx_x_xx_xx_, false, false, false);
						end = _x_xxx_xxxxxxxx_x_xx_x.___xx_x__xxxx__xxxx____(end, SnapMode.__x___xxxx_x_xxxxxxxx_, _xxx_xx__x_xx_x_xx_xx_, false, false, false);
						__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ = start;
						__xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____ = end;
						__xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = start;
					}
				}
				else
				{
					// A single click, or any click with shift, snaps both fields to one position,
					// and without shift the third field follows.
					__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ = __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____ = _x_xxx_xxxxxxxx_x_xx_x.___xx_x__xxxx__xxxx____(position, SnapMode.______x_x__x___x_xxx, _xxx_xx__x_xx_x_xx_xx_, false, false, true);
					if (!shift)
						__xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____;
				}
			}
			// Runs after every branch, then sets the static flag.
			__xxxxx__x_xxx____x___x(false, true);
			__x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
		}
		public void _x_x___xx_xxx_x___x_xxx_()
		{
			_x____x__x___xxx__xx_x_(null, null); // Paint Prep
			// Nothing further happens on release unless the press set the flag, which is cleared
			// here so a second release does nothing.
			if (!___xxxx_x_x_xx_x_xxxx__x)
				return;
			___xxxx_x_x_xx_x_xxxx__x = false;
			_x___x_x_x_______x__x__ = null;
			// Handles the plain press inside an active range that was recorded earlier.
			if (____xx_x__xx_xxxxx___x_)
			{
				_xx_xxx_x_xxx_xxxxxxxx_(__x__xxxxx_xxxxxx_xxx___._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____, __x__xxxxx_xxxxxx_xxx___._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____);
				____xx_x__xx_xxxxx___x_ = false;
			}
			if (_xx___xxx____xx___xxx__x.__xx___xxx___xxxx__x__x_)
			{
				_xx_xxx_x_xxx_xxxxxxxx_(_xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_);
				_xx___xxx____xx___xxx__x._xxx__x_x____xxxx_xx_();
			}
			// A second tracker is finished the same way, with its own value passed before it is
			// reset.
			if (_______x_xx_xxxx__x___x_.______xxx__xxxxxx__x_x_x)
			{
				_xx_xxx_x_xxx_xxxxxxxx_(_______x_xx_xxxx__x___x_.___xxxx_xx_xx_xx_x__x_x_._xx__xxxxxx_x_xx_x_xxx__);
				_______x_xx_xxxx__x___x_.______x__xxxx___x_xxxx_();
			}
			// Hands back the snapshot taken when the press started.
			__x__x_x____xxxxx__xxx_x(_x_xxxx__xx_____x_xx__x_, true);
		}
		public bool _____xxx_x_x___xxx______()
		{
			// Without the flag, only the paint call runs and the method returns false.
			if (__x___x_xxx__xxx_xxx)
			{
				if (_x_____xxxxx_xx_xxx____x != null)
				{
					___xxxx_x_x_xx_x_xxxx__x = false;
					____xx_x__xx_xxxxx___x_ = false;
					// A target inside the range's own bounds moves nothing, and the range's
					// components are passed as they are.
					if (_x__x__x_xxx__x_x___xx >= __x__xxxxx_xxxxxx_xxx___._xx_x_x_xx_xx_x___xx_ && _x__x__x_xxx__x_x___xx <= __x__xxxxx_xxxxxx_xxx___._x_xxx__xx___xxxx__x__x)
					{
						_xx_xxx_x_xxx_xxxxxxxx_(__x__xxxxx_xxxxxx_xxx___._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____, __x__xxxxx_xxxxxx_xxx___._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____);
					}
					else if (_xx_xx_x_x_x_xxxx_xx_x_._xxx_x_x___xx_____xxx_x(__x__xxxxx_xxxxxx_xxx___._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____, true))
					{
						// If the check on the range start passes, the target and a new pair built
						// from the range are handed to the static call.
						_x_xxx_xxxxxxxx_x_xx_x.______xxxx____x_xxxx_xxx(_x_____xxxxx_xx_xxx____x,
							new _xx_____xxxx_xx__x_x__(__x__xxxxx_xxxxxx_xxx___._xx_x_x_xx_xx_x___xx_, __x__xxxxx_xxxxxx_xxx___._x_xxx__xx___xxxx__x__x));
					}
					else
					{
						// This call and the one at the end bracket the move, each with the range
						// and a fixed string.
						_xx_xx_x_x_x_xxxx_xx_x_._xxx_x_xxx___xx___xxxx(__x__xxxxx_xxxxxx_xxx___, _xxx__x___x__xxx____x___("¿kfbuESK|R7/#6>\n)\u0006\u001AåÆàòìÄØÚÕ¯", ""), false);
						string text = _xx_xx_x_x_x_xxxx_xx_x_.__xxxx_xxx___x____xx_x(__x__xxxxx_xxxxxx_xxx___._xx_x_x_xx_xx_x___xx_, __x__xxxxx_xxxxxx_xxx___._x_xxx__xx___xxxx__x__x, false);
						_xx_xx_x_x_x_xxxx_xx_x_._______xx__x___x___xx_x_(_x_____xxxxx_xx_xxx____x, text, __x__xxxxx_xxxxxx_xxx___, out bool moved, out bool changed, false);
						// The old bounds are saved before the selection is moved to the target.
						var oldStart = __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x;
						var oldEnd = __xxx__xxxxxx_xx__xxxx_._x____x__x__x_x_xx_____;
						_x___x___xxxx_x_xx_x____();
						__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ = _x_____xxxxx_xx_xxx____x;
						__xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____ = _x_____xxxxx_xx_xxx____x;
						// The third field ends the text's length past the target: with 5
						// characters it is placed 5 further on.
						__xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = _xx_xx_x_x_x_xxxx_xx_x_.___xxxxxx_xxx____xxx_x_x(_x_____xxxxx_xx_xxx____x, text.Length, true);
						__xxxxx__x_xxx____x___x(false, true);
						// The old range is handled afterwards only when the setting is on or the
						// target and the old start give the same value from this function.
						if (_xx_x_xxx__xxx_xx__x_x_._x_x_xx____xx_x_x_x___xx || _xx_xx_x_x_x_xxxx_xx_x_._x__xx_x__x_xx_x_xx___xx(_x_____xxxxx_xx_xxx____x) == _xx_xx_x_x_x_xxxx_xx_x_._x__xx_x__x_xx_x_xx___xx(oldStart))
						{
							_xx_xx_x_x_x_xxxx_xx_x_._xx__xxx__xx_xx_xxx__x_x(oldStart, oldEnd, __x__xxxxx_xxxxxx_xxx___, out changed, false);
						}
						_xx_xx_x_x_x_xxxx_xx_x_._x_xxxxx_xxxx___x_____x_(__x__xxxxx_xxxxxx_xxx___, _xxx__x___x__xxx____x___("Fc~jMM[St*?7+\u000E\u0006\u00021\u000EâíÞèúÔÌÀÒ\u00AD§", ""));
					}
				}
				_x____x__x___xxx__xx_x_(null,null); // Paint 
				return true;
			}
			_x____x__x___xxx__xx_x_(null,null); // Paint
			return false;
		}
	}
}
