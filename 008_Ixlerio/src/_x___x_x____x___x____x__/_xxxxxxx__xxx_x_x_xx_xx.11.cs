/*
 * Handles a recurring event that moves several rectangles toward their targets and toggles a
 * blinking state, and provides row geometry, a text replacement over a range, a Left/Center/Right
 * cycle and an event that shifts stored positions. For each animated rectangle that differs from
 * its target, the handler interpolates between a stored start rectangle and the target by the
 * share of time elapsed between a stored start and end time. Each old and new rectangle is passed
 * to _xxxxxx_xxx_xxxx___x___x. The cycle and the direct apply method share one path that writes a
 * value over the current range.
 */
using System;
using System.Collections.Generic;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using SkiaSharp;

namespace Ixlerio._x___x_x____x___x____x__ {
    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable {

		/// <summary>
		/// Nothing runs while _x__x_xxx_x_x____x___xx_ is false. The steps are ordered so that the
		/// rectangles stored on the previous call, including the ghost trail, are passed to
		/// _xxxxxx_xxx_xxxx___x___x before new ones replace them. The pending call at the end fires
		/// on the first run after its time has passed.
		/// </summary>
		void _xxx__x_x__xxxxxxx_x_x_(object sender, EventArgs e) {
			if(!_x__x_xxx_x_x____x___xx_)
				return;
			if(_x____xx__xx_xx_xx__xx_)
				_xxxxxx_xxx_xxxx___x___x(__xxx_xx__x_x__xx_xxx_x_(_xxx_xxxx_xx__x_x__x_xx_));
			if(_xx____x_x__x_x____x__ && __x__x_xxxxx_____xx_x__)
				_xxxxxx_xxx_xxxx___x___x(__xxxx____x_x___xx__xx_x(_x_x__xx_____________xxx));
			// The blink clock normally counts from ______xx__xxxx_x_xxx___, but while the main
			// rectangle is still moving it counts from that animation's end time, so the blink
			// delay only begins once the movement is due to finish.
			var blinkStart = ______xx__xxxx_x_xxx___;
			// The rectangle and trail from the previous run are passed once more, so their old
			// areas are covered after they move or disappear. The flag is then cleared until
			// another moving run sets it.
			if(____xx_x_x_x_xx_xxx_xx) {
				_xxxxxx_xxx_xxxx___x___x(_xx__xx_x________xxxxx_);
				foreach(var trailRect in _x_x_x_xxx__x_______xx)
					_xxxxxx_xxx_xxxx___x___x(trailRect);
				____xx_x_x_x_xx_xxx_xx = false;
			}
			var trailRects = new List<SKRect>();
			if(_xx__xx_x________xxxxx_ != _xxxx_xx_x___x_x__xx_xx){
				// Forcing the visibility flag to false during movement means the first blink check
				// after the movement sees a change whenever the caret should show.
				__x_x_x__x__xxxxxxx_x_ = false;
				// The fraction elapsed / duration is the animation progress. For example, a
				// start-to-end span of 200 ms with 50 ms elapsed interpolates a quarter of the way
				// under the chosen easing.
				float duration = (float)(_xxxxx__xx_xx___x_x_x_x_ - _xx_xx__xx__xxx_xxxxx_x).TotalMilliseconds;
				float elapsed = (float)(DateTime.UtcNow - _xx_xx__xx__xxx_xxxxx_x).TotalMilliseconds;
				_xx__xx_x________xxxxx_ = RectOperations.Interpolate(__x_xx_x_x______x___x___, _xxxx_xx_x___x_x__xx_xx, elapsed / duration, RectOperations.RectAnimationEasing._x_x_x________x_xxx);
				_xxxxxx_xxx_xxxx___x___x(_xx__xx_x________xxxxx_);
				// Each ghost steps 1.5 ms earlier while elapsed is above 2. Starting at 5 ms gives
				// ghosts at 3.5 and 2.0, and the loop stops because 2.0 is not above 2. Each ghost
				// is inflated by the two fields. The break after the count passes 30 limits one
				// run to 31 ghosts.
				if(_xxx____xx_x_x___xx___x)
					while ((elapsed > 2f))
					{
						elapsed -= 1.5f;
						var ghostRect = RectOperations.Interpolate(__x_xx_x_x______x___x___, _xxxx_xx_x___x_x__xx_xx, elapsed / duration, RectOperations.RectAnimationEasing._x_x_x________x_xxx);
						ghostRect.Inflate(____xx_____xxx_xx_x_xx_x, ___x__xxx___x__xxxx__);
						trailRects.Add(ghostRect);
						_xxxxxx_xxx_xxxx___x___x(ghostRect);
						if (trailRects.Count > 30)
							break;
					}
				if(_x_x___x_xx__xx_x__x_xx_){
					// The extra rectangle covers the horizontal strip from the current rectangle's
					// right edge to the target's right edge, at the target's height.
					var gapRect = _x__x__xx__xx_x_x_x__x_(_xx__xx_x________xxxxx_, _xxxx_xx_x___x_x__xx_xx);
					_xxxxxx_xxx_xxxx___x___x(gapRect);
				}
				blinkStart = _xxxxx__xx_xx___x_x_x_x_;
				____xx_x_x_x_xx_xxx_xx = true;
			}
			// The trail kept for the next run is replaced every time, so it is empty after any run
			// that does not move the main rectangle.
			_x_x_x_xxx__x_______xx = trailRects;
			var sinceBlinkStart = DateTime.UtcNow - blinkStart;
			var blinkPhase = sinceBlinkStart.TotalMilliseconds;
			// Blinking starts only after the initial delay and only when both flags are set. The
			// phase is then reduced modulo the period, and the caret is visible in the first part
			// of each cycle. For example, with a delay of 500, a period of 1000 and an on time of
			// 600, a phase of 1700 becomes 1200, then 200, which is visible.
			if (blinkPhase > _xx_____x_x__x_x_xxx___x._xx__x___xxxx__xx__x__ && _x_x_____xx__xx_x____x_x._xxx_x_xx_xxxx_x___xx_x_ && ____x__x_x____x___xx_xx_._xxxx__x__x_x__x__xx_) {
				var caretVisible = false;
				blinkPhase -= _xx_____x_x__x_x_xxx___x._xx__x___xxxx__xx__x__;
				blinkPhase %= _xx_____x_x__x_x_xxx___x._x____xx_x___xx_____x__;
				if(blinkPhase < _xx_____x_x__x_x_xxx___x._xxx__x_xxxx__x_x_x_x___)
					caretVisible = true;
				// Rectangles are passed only when the visibility actually flips. Depending on
				// __xx____x_____x_xxxx_x, this is one position's rectangle or the rectangles of
				// two other positions.
				if(caretVisible != __x_x_x__x__xxxxxxx_x_){
					__x_x_x__x__xxxxxxx_x_ = caretVisible;
					if(__xx____x_____x_xxxx_x)
						_xxxxxx_xxx_xxxx___x___x(_x___xxxx__x__xx_xxx___(_xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__));
					else {
						_xxxxxx_xxx_xxxx___x___x(_x___xxxx__x__xx_xxx___(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx));
						_xxxxxx_xxx_xxxx___x___x(_x___xxxx__x__xx_xxx___(_xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x));
					}
				}
			}
			// Progress is linear here. The rectangle from before the change and the one recomputed
			// afterwards are both passed, so an area that shrinks or grows is covered on both
			// sides.
			if(___x_x_x__xx__x_x__xxxx_ != _xxx_x_x__xxx____xx_x_) {
				float fadeDuration = (float)(__x_xxxx___x__xxxx____ - __x__xxxx_xx_x_xx_x__).TotalMilliseconds;
				float fadeElapsed = (float)(DateTime.UtcNow - __x__xxxx_xx_x_xx_x__).TotalMilliseconds;
				___x_x_x__xx__x_x__xxxx_ = RectOperations.Linear(_x___x_x_xx______x____, _xxx_x_x__xxx____xx_x_, fadeElapsed/fadeDuration);
				_xxxxxx_xxx_xxxx___x___x(__xxx___xx_x_xxx_xx__x_);
				__xxx___xx_x_xxx_xx__x_ = __x__xxxxxx__x_x_x__x();
				_xxxxxx_xxx_xxxx___x___x(__xxx___xx_x_xxx_xx__x_);
			}
			if(_x__x_x_______xx_xx__x_ != __x_xx_xx___xx_xxxx_x_x_) {
				var moveDuration = (float)(__x__x_xxx_xxxx_x_xxxx_ - ___x____xx_x___x_x___x__).TotalMilliseconds;
				var moveElapsed = (float)(DateTime.UtcNow - ___x____xx_x___x_x___x__).TotalMilliseconds;
				// An empty rectangle is skipped, so a movement that starts from nothing passes
				// only its interpolated rectangle.
				if(!_x__x_x_______xx_xx__x_.IsEmpty)
					_xxxxxx_xxx_xxxx___x___x(_x__x_x_______xx_xx__x_);
				_x__x_x_______xx_xx__x_ = RectOperations.Interpolate(_x__xxx____x__x___xx___, __x_xx_xx___xx_xxxx_x_x_, moveElapsed/moveDuration, RectOperations.RectAnimationEasing._x_x_x________x_xxx);
				_xxxxxx_xxx_xxxx___x___x(_x__x_x_______xx_xx__x_);
			}
			if(___xxxxx_xx__xxxxxx___xx != null)
				if(___xxxxx_xx__xxxxxx___xx.Value < DateTime.UtcNow) {
					// The field is cleared before the call, so the scheduled action cannot repeat
					// on later runs even if the call schedules nothing new.
					___xxxxx_xx__xxxxxx___xx = null;
					____x__x_x____x___xx_xx_ ._xx__x_x_x_x_____xx_xxx_(__xxxxx_x_x__x____x_xxx_.X, __xxxxx_x_x__x____x_xxx_.Y, _x___xx__xxx_xx___xxxxx, _x____x____x_xxx_xx_xx_x, _xx__xx__x__x_xx__x_xxxx);
				}
		}
		/// <summary>
		/// Left comes from current and the right, top and bottom from target.
		/// </summary>
		SKRect _x__x__xx__xx_x_x_x__x_(SKRect current, SKRect target) {
			return new SKRect(current.Right, target.Top, target.Right, target.Bottom);
		}

		/// <summary>
		/// The selection's rectangle is collapsed to its centre point and then inflated. Because
		/// Inflate grows each side, the result is 2*(first sum) wide and 2*___x_x_xx_x____xxx_xxx +
		/// __xx__xx_x_x___xxxx____ tall.
		/// </summary>
		SKRect __xxx_xx__x_x__xx_xxx_x_(Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ selection) {
			var rect = _x___xxxx__x__xx_xxx___(selection._xxx__x_xx__xx______x_x);
			rect.Left = rect.Right = rect.MidX;
			rect.Top = rect.Bottom = rect.MidY;
			rect.Inflate(_xx_____x_x__x_x_xxx___x._x_xxxx_x_x_x_x__xxx_xx_ + _xx_____x_x__x_x_xxx___x.__x__x_x__x_x__xxx_xx_xx, (float)(_xx_____x_x__x_x_xxx___x.___x_x_xx_x____xxx_xxx + _xx_____x_x__x_x_xxx___x.__xx__xx_x_x___xxxx____ / 2));
			return rect;
		}
		/// <summary>
		/// An index at or past the count returns SKRect.Empty. Otherwise the vertical span is the
		/// row's top plus its height, shifted by _xx_x___x_xx__xx_x_xxx__. Horizontally the row is
		/// inset on both sides unless ____xx_xxxx_xx_xxxxxxx is set.
		/// </summary>
		public SKRect __xxxx____x_x___xx__xx_x(int index) {
			if(index >= ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x)
				return SKRect.Empty;
			var top = _xxx___xx_xx_x_x_xxxxxxx.____xxxx_x_xxxxxx_x_x_x_(index);
			var bottom = top + _xxx___xx_xx_x_x_xxxxxxx.__x_x_x_xx_xx____xx___x(index);
			var inset = ____xx_xxxx_xx_xxxxxxx ? 0 : _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____;
			return new SKRect(_x_____xxxxxxx_xx_x_x + inset, top + _xx_x___x_xx__xx_x_xxx__, _xxx______x_xxxx___xx_x + _x_____xxxxxxx_xx_x_x - inset, bottom + _xx_x___x_xx__xx_x_xxx__);
		}
		/// <summary>
		/// When the check on the selection start's line passes, the work goes to
		/// _xxxx_x__xx_x_x__xxx_xx with value 18 or 17 depending on alternate. Otherwise the
		/// current selection is copied into a new range and replaced as text.
		/// </summary>
		public void _x__x__x_x_xx_xxxx__x__x(bool alternate) {
			if (____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(_xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_.__x_x_xxx_x_xxxxx__x_xx))
				_xxxx_x__xx_x_x__xxx_xx((_x_xxx___x___x_x_x_xx_x_)(alternate ? 18 : 17), false, true);
			else _x_x__x__x____x_xx_x_xx_(new Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_(_xxx____xx_x_xx__xxxxx), alternate);
		}
		/// <summary>
		/// Returns without any change when the flag is set. The content and the range it applies to
		/// both come from one call, so the range that is written may differ from the range passed
		/// in. The calls at the start and end surround this replacement.
		/// </summary>
		void _x_x__x__x____x_xx_x_xx_(Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ range, bool alternate) {
			if(____xxx_x___x____x_x__.__xxx_xx_xx_____x_____x)
				return;
			_x__xx_x__xx__xxxxx_xx_(_x_x_x__x_xx_x___xx_x_x_("1\u0011áééðÈÂÈðÌì²¬¦¯\u00AD\u008F¼\u009E\u0090c_qkNHS^P\"\u00186\"\u0015$\u0006\u0018\u0018÷", "\u000C\u0091\u00AD'±äÝÔI?\u0083\u0089yqqs¦«"), false);
			string content;
			Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ contentRange;
			content = _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x._xx__x_xxxx_xx_x_xxx_(range, out contentRange, alternate);
			_xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.__x__xxx____x__xx_xx__x_(_xxxx___x__x__xx_xx, content, contentRange);
			_xxxxxx__x__x__x____xx_(_x_x_x__x_xx_x___xx_x_x_("", ""));
		}
		public __xxxx____x_xxx____x _x_____xx__x_____x__x_x_(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position) {
			// A position whose line fails the check throws, with the position's text in the
			// message.
			if (!____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(position.__x_x_xxx_x_xxxxx__x_xx))
				throw new Exception($"{position}"+_x_x_x__x_xx_x___xx_x_x_("", ""));
			var paragraph = _xxx___xx_xx_x_x_xxxxxxx.____xx__xxx_x__x__xxx(position.__x_x_xxx_x_xxxxx__x_xx);
			// A position equal to the paragraph's ___x___xxx__x___x_xxxx member yields Default
			// without any column lookup.
			if (position.__x_x_xxx_x_xxxxx__x_xx == paragraph.___x___xxx__x___x_xxxx) return __xxxx____x_xxx____x.Default;
			int[] offsets = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___x_xxxxxx__x_x_xxx__(____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(position.__x_x_xxx_x_xxxxx__x_xx), false);
			int column = _xx___x____xx__x___x___x(offsets, position.__x__x___xxx_x_____xxx_);
			return paragraph._xxxxxxxxxxx_xxxx_x___(column);
		}
		public void _x__xx__xx_xxxxxx__xxxx() {
			if(!____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x)
				return;
			// Lines from the selection start through the end are scanned, and only lines failing
			// the check are read. A Default parse result is replaced by the fallback value
			// _x_x_____xx__xx_x____x_x.____x_x__xxx_xxxx_x__xxx.
			var first = _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_.__x_x_xxx_x_xxxxx__x_xx;
			var last = _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____.__x_x_xxx_x_xxxxx__x_xx;
			var current = __xxxx____x_xxx____x.Default;
			for(var line = first;line <= last;line++)
				if(!____xxx_x___x____x_x__.__xx_x__x___x_x___xx_x(line)){
					string markup, cleaned, extra, rest;
					____xxx_x___x____x_x__._x___x_x_x_x_x___x__(first, out markup, out extra, out rest);
					if(!string.IsNullOrEmpty(markup)){
						Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x__x_xxxx____x___x_x___(markup, out cleaned);
						markup = cleaned;
						current = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x_xxx__xxx__xxxx_x_(markup, out rest);
						if(current == __xxxx____x_xxx____x.Default)
							current = _x_x_____xx__xx_x____x_x.____x_x__xxx_xxxx_x__xxx;
					}
				}
			// If no markup was found, current stays Default and nothing is applied.
			if(current == __xxxx____x_xxx____x.Default)
				return;
			// The value cycles Left, then Center, then Right, then back to Left. Any other value
			// leaves next as Default. Landing on the fallback also gives Default. For example,
			// with a fallback of Right, a current value of Center gives Default.
			var next = __xxxx____x_xxx____x.Default;
			switch (current)
			{
				case __xxxx____x_xxx____x.Left:
					next = __xxxx____x_xxx____x.Center;
					break;
				case __xxxx____x_xxx____x.Center:
					next = __xxxx____x_xxx____x.Right;
					break;
				case __xxxx____x_xxx____x.Right:
					next = __xxxx____x_xxx____x.Left;
					break;
			}
			if(next == _x_x_____xx__xx_x____x_x.____x_x__xxx_xxxx_x__xxx)
				next = __xxxx____x_xxx____x.Default;
			_x_x_x_xx___xxxx_xxxx_x_(next);
		}

		public void _x_x_x_xx___xxxx_xxxx_x_(__xxxx____x_xxx____x alignment) {
			if(!____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x)
				return;
			// The final else belongs to the outer if, because the inner if, else-if and else
			// already form a complete chain. Only one branch writes a single position instead of a
			// range, and it is used when the two positions fail _xx__xx___x__xxx_x___x__.
			if(____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx))
				if(_xxxxx___x_xx__x_xxx__x)
					__x___xxx__x_xx_x__x_x_(null, (organizer, state)=>organizer.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(organizer.__x__xx_xx_xx________xx, null, null, alignment));
				else if(!____xxx_x___x____x_x__._xx__xx___x__xxx_x___x__(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x, _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____))
					_xxxx___x__x__xx_xx._xx_x_x__x_xxxxx___xx___(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x, alignment);
				else _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(_xxx_xxxx_xx__x_x__x_xx_, null, null, alignment);
			else _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(_xxx_xxxx_xx__x_x__x_xx_, null, null, alignment);
		}
		void ____x_xx_xx_xxx___xx_xx(object sender, Ixlerio._x_x_xx__x__x_xxxxx___._xx_xxxxxx_xxxxxxx_x__x_ args) {
			// All five stored values are shifted by the same arguments, so they stay consistent
			// with one another. Which of the two adjusting methods is used depends on
			// _xxx_xx__x_xx_xxx_xx_xxx. The second method also receives ____xxx_x___x____x_x__ and
			// __xx_xxx_________x_x__.
			if(args._xxx_xx__x_xx_xxx_xx_xxx){
				_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx = _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx.__x____xxxx__xx_x_xxx(args.__x_xxx__xx__x__xx___, args.__x_____xxx__x_xxxx_xx__);
				_xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x = _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x.__x____xxxx__xx_x_xxx(args.__x_xxx__xx__x__xx___, args.__x_____xxx__x_xxxx_xx__);
				_xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__.__x____xxxx__xx_x_xxx(args.__x_xxx__xx__x__xx___, args.__x_____xxx__x_xxxx_xx__);
				__x_xx_x_x_xx_x_xx___xxx = __x_xx_x_x_xx_x_xx___xxx.__x____xxxx__xx_x_xxx(args.__x_xxx__xx__x__xx___, args.__x_____xxx__x_xxxx_xx__);
				___xxxx_x__xxxxx____x_x = ___xxxx_x__xxxxx____x_x.__x____xxxx__xx_x_xxx(args.__x_xxx__xx__x__xx___, args.__x_____xxx__x_xxxx_xx__);
			} else {
				_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx = _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx._xxxxxxx_xxx__xx___x(args.__x_xxx__xx__x__xx___, args.__xx_xxx_________x_x__, ____xxx_x___x____x_x__);
				_xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x = _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x._xxxxxxx_xxx__xx___x(args.__x_xxx__xx__x__xx___, args.__xx_xxx_________x_x__, ____xxx_x___x____x_x__);
				_xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__._xxxxxxx_xxx__xx___x(args.__x_xxx__xx__x__xx___, args.__xx_xxx_________x_x__, ____xxx_x___x____x_x__);
				__x_xx_x_x_xx_x_xx___xxx = __x_xx_x_x_xx_x_xx___xxx._xxxxxxx_xxx__xx___x(args.__x_xxx__xx__x__xx___, args.__xx_xxx_________x_x__, ____xxx_x___x____x_x__);
				___xxxx_x__xxxxx____x_x = ___xxxx_x__xxxxx____x_x._xxxxxxx_xxx__xx___x(args.__x_xxx__xx__x__xx___, args.__xx_xxx_________x_x__, ____xxx_x___x____x_x__);
			}
		}
    }
}
