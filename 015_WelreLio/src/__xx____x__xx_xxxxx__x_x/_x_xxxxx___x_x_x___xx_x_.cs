/*
 * Lists the thoughts that match the current filter mode inside a scrollable box, querying them on
 * a background thread and rendering only a window of rows around the scroll position. The public
 * handler loads colors, works out how many rows fit on screen, shows a loading label with a cancel
 * button, and starts the query; the result is handed back to the UI thread for the first render.
 * Scrolling then reuses or extends the list of loaded thoughts and redraws the window, with spacer
 * boxes standing in for the rows that are not drawn. A shared cancel flag and a list of request
 * ids let a newer or cancelled query discard an older result.
 */
namespace WelreLio.__xx____x__xx_xxxxx__x_x;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SkiaSharp;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;
using WelreLio._xxxxx_xx____x__xx_x_x_.__x_x_xx__xx_xx______xx;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xxx__xxx____x_x__xx__xx.___xx_xx__x_xx__x_x___xx;
using WelreLio._xxx__xxx____x_x__xx__xx;
using Xwt;
using Xwt.Drawing;

/// <summary>
/// VBox that lists thoughts for sub-pages / filter inputs winthin note editor.
/// </summary>
public partial class _x_xxxxx___x_x_x___xx_x_ : VBox {
	/// <summary>Call before using to apply correct colors (based on light/dark theme setting).</summary>
	public void _x____x_xx_xx___xxx__xx_(object sender, EventArgs e) {
		// Does nothing unless the static flag is set, and also stops when the other field is true.
		if (!____xxxxx__x_xx_x_x__x__.___x_xx_xxxx_xxx__x || _x___xxx_x______xx__x___)
			return;
		// These two colors are read only once; the flag stops later calls from reading them again.
		if (!_xxx_x_x_____x__xx__xxxx) {
			__xx_xxxx_xx__xxxxx_xx = _xxx__xxxxxxx_x_______x_.___x_xx_xxxxxxx__x_x__(((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____)._______xx__x__xx_x_x_x_x._xx_xx__xxx__x____x____.__x__xx_______xxxxx_._xx_x__xxxxxxxxxx__xx_x_);
			_x__x_x___xx__x_xxx___xx = _xxx__xxxxxxx_x_______x_.___x_xx_xxxxxxx__x_x__(((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____)._______xx__x__xx_x_x_x_x._xx_xx__xxx__x____x____.__x__xx_______xxxxx_.___x__xxx___xxxx____x_x_);
			_xxx_x_x_____x__xx__xxxx = true;
		}

		// At this point, the window was probably not sized. Wait a little and update the size.
		if (_x_____x_x____xxx_xxx___ == 0) {
			_xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(100, () => {
				try { _x_____x_x____xxx_xxx___ = (int)(__x__xxxxxxx_x____x_x__x.ScreenBounds.Height / (double)_x_xx____x_xxx_______xx);
					_x____x_xx_xx___xxx__xx_(null, null); } catch (Exception) {}
				return false; });
			return;
		}

		// Clears any cancel left over from an earlier query so that this one can deliver its
		// result.
		__x_x_x_x___x_x__xx___ = false;
		_x_xxxxxxx__xx___xxx_xx_ = _xxx__xxxxxxx_x_______x_.___x_xx_xxxxxxx__x_x__(((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____)._xxxx_xx__xxx_xxx__xx___.__x__xx_______xxxxx_._x_xx_xx_xxx__x____x_xxx);
		___x_xx_xxx_xxx_xx_x__x_ = _xxx__xxxxxxx_x_______x_.___x_xx_xxxxxxx__x_x__(((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____)._xxxx_xx__xxx_xxx__xx___.__x__xx_______xxxxx_._____x_x__x__x______x);
		_x_x__x_x_x_xx___x_____ = _xxx__xxxxxxx_x_______x_.___x_xx_xxxxxxx__x_x__(((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____)._xx__x_xx__x_xx_xxx__xxx._xxxx_x__xxxx_xx_x_xxx__);


		____xxxx_x__x_x_x___x_x_ = new Thread(() => {
			_xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._xxxxxxxx___x_x_xx__x__x result = null;

			// Each run adds its own id. Only the run whose id is last in the list may show its
			// result.
			Guid requestId = Guid.NewGuid();
			_xxxxxxxxxx___xx__x_x_.Add(requestId);

			try {
				// DateTime.MinValue means no bound and is passed through unchanged. The end bound
				// is moved one day forward so that results from the whole end day are included.
				var fromUtc = ___x____xx_xx_xxx______ == DateTime.MinValue ? DateTime.MinValue : ___x____xx_xx_xxx______.ToUniversalTime();
				var toUtc = _x_xxx_xx_x_xxx_xxx == DateTime.MinValue ? DateTime.MinValue : _x_xxx_xx_x_xxx_xxx.ToUniversalTime() + TimeSpan.FromDays(1);
				// The filter mode picks the query. Every branch asks for the visible row count
				// plus the buffer, so the first render can fill the screen and the margin below
				// it.
				switch (_xx______xxx_x_xx____xx) {
				case ___xxxxx______x__x__xxx_.____x_xx_x_xx_x___x:
					result = ((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____)._xxx__xxxx_xxxx_xx_x_x(_xx__x___x_x___xx_x_xx_, fromUtc, toUtc, ____xxx__xx____xxx_x_, _x_____x_x____xxx_xxx___ + _xxxxxx___xxx_xx_xx_x_xx, _xx__x_x_x_x______x, __x_xxx____xxxxxxxxxx___, _xxxxxx__xxxxx_xx_x__x__);
					break;
				case ___xxxxx______x__x__xxx_.______xx_x_x_xx_x______xx:
					result = ((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____)._x_xxxxx__xxxxx_xxxx___x(_xx__x___x_x___xx_x_xx_, fromUtc, toUtc, ____xxx__xx____xxx_x_, _x_____x_x____xxx_xxx___ + _xxxxxx___xxx_xx_xx_x_xx, _xx__x_x_x_x______x, __x_xxx____xxxxxxxxxx___, _xxxxxx__xxxxx_xx_x__x__);
					break;
				case ___xxxxx______x__x__xxx_.______xx_____xxx_x________x:
					result = ((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____)._xxxxx_x_x__xxx_x_x_xx_x(_xx__x___x_x___xx_x_xx_, fromUtc, toUtc, ____xxx__xx____xxx_x_, _x_____x_x____xxx_xxx___ + _xxxxxx___xxx_xx_xx_x_xx, _xx__x_x_x_x______x, __x_xxx____xxxxxxxxxx___, _xxxxxx__xxxxx_xx_x__x__);
					break;
				case ___xxxxx______x__x__xxx_._____xx_____xxxx_xx_xx_:
					result = ((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____)._xxxx__xxx_xx_xxxxxx__x(_xx__x___x_x___xx_x_xx_, _x_____x_x____xxx_xxx___ + _xxxxxx___xxx_xx_xx_x_xx, _xx__x_x_x_x______x, __x_xxx____xxxxxxxxxx___, _xxxxxx__xxxxx_xx_x__x__);
					break;
				case ___xxxxx______x__x__xxx_.____x__x_x_x_xxxxxxx_x_xx:
					var milliseconds = -1;
					// The text is read as whole seconds, so "5" becomes 5000 ms. If parsing fails,
					// TryParse sets the value to 0, so 0 is passed rather than -1.
					if (Int32.TryParse(____xx_xxx_x___x__xx___x, out milliseconds))
						milliseconds *= 1000;
					result = ((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____)._x__x_xx__xx_xx__x_xx__x(_xx__x___x_x___xx_x_xx_, _____xx_xxx_x_xx___x__x, __x__x___x_xxx_xx______, milliseconds, fromUtc, toUtc, ____xxx__xx____xxx_x_, _x_____x_x____xxx_xxx___ + _xxxxxx___xxx_xx_xx_x_xx, _xx__x_x_x_x______x, __x_xxx____xxxxxxxxxx___, _xxxxxx__xxxxx_xx_x__x__);
					break;
				case ___xxxxx______x__x__xxx_.____x___xx_xx________x:
					result = ((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____).___x__xxxxxxxx_xxxx__xxx(_xx__x___x_x___xx_x_xx_, fromUtc, toUtc, ____xxx__xx____xxx_x_, _x_____x_x____xxx_xxx___ + _xxxxxx___xxx_xx_xx_x_xx, _xx__x_x_x_x______x, __x_xxx____xxxxxxxxxx___, _xxxxxx__xxxxx_xx_x__x__);
					break;
				case ___xxxxx______x__x__xxx_.______xx_x_xx_x_xxx_xx_xx:
					result = ((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____).____x_____x__x___x__x(_xx__x___x_x___xx_x_xx_, fromUtc, toUtc, ____xxx__xx____xxx_x_, _x_____x_x____xxx_xxx___ + _xxxxxx___xxx_xx_xx_x_xx, _xx__x_x_x_x______x, __x_xxx____xxxxxxxxxx___, _xxxxxx__xxxxx_xx_x__x__);
					break;
				default:
					// The three id collections are copied before the query runs on this thread.
					// Note that the query receives them in the order third, first, second.
					var firstIds = new List<Guid>(_x_xx_xx_x__x__);
					var secondIds = new List<Guid>(___xx__x_x_xx___xx_xxxx);
					var thirdIds = new List<Guid>(__x_xxxx____xx_xxxx___x);
					result = ((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____).__xxxxx_x__x_x_xxxxx_x__(_xx__x___x_x___xx_x_xx_, thirdIds, firstIds, secondIds, fromUtc, toUtc, ____xxx__xx____xxx_x_, _x_____x_x____xxx_xxx___ + _xxxxxx___xxx_xx_xx_x_xx, _xx__x_x_x_x______x, __x_xxx____xxxxxxxxxx___, _xxxxxx__xxxxx_xx_x__x__);
					break;
				}
			} catch (Exception) { if (!__x_x_x_x___x_x__xx___) throw; } finally {
				// If a newer request has started since this one, this run marks itself cancelled
				// so that its stale result is dropped.
				if (_xxxxxxxxxx___xx__x_x_.Last() != requestId)
					__x_x_x_x___x_x__xx___ = true;
			}

			if (__x_x_x_x___x_x__xx___) return;

			// Runs on the UI thread. The widget may have been disposed, or the query cancelled,
			// after the worker finished, so both are checked again.
			Application.Invoke(() => { if (IsDisposed || __x_x_x_x___x_x__xx___) return;
				__x__xxxxxxx_x____x_x__x.BackgroundColor = _x_x__x_x_x_xx___x_____;
				__xxx_xx_xxx_x_xxxx_x_.BackgroundColor = _x_x__x_x_x_xx___x_____;
				__x_x__x___x___xx_______(result); }
			, true);
		});
		// As a background thread, the query does not keep the process alive on exit.
		____xxxx_x__x_x_x___x_x_.IsBackground = true;
		____xxxx_x__x_x_x___x_x_.Start();

		// Puts the loading label and cancel button in place while the worker runs.
		__xxxxx__x__x_x__x___();
	}

	/// <summary>
	/// Starts a new result from scratch. The loaded thoughts and the scroll position are reset, the
	/// total count is stored, and thoughts for the result's id set are loaded before anything is
	/// drawn.
	/// </summary>
	private void __x_x__x___x___xx_______(_xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._xxxxxxxx___x_x_xx__x__x result) {
		__xxx_xx_x___x___x_xxxxx.Clear();
		______xx_xx___x_xxx_xxx = 0;
		_xx_x_xx__x_xxx_xx___ = result.__x_x__xx___x___x_;
		__xxx_xx_x___x___x_xxxxx = ((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____).__x__x_xxxxxxxx____x____(result._xxxxxxxx__x___xx_xxxx, true).Thoughts;

		// The header shows the formatted total count followed by a localized text.
		____x___xx__x__x__x_xxx.Text = _xx_x_xx__x_xxx_xx___.ToString(_xxx_x__x_xx_xx__x_xx_x_("*[", "e÷\u0092t(Å®\u000C¬\rg±\u0097o")) + _xxx_x__x_xx_xx__x_xx_x_("Ê", "Á\r;à\u0002}ßèFû|\u0004") + ___xxx_x_xxxx_x____x___x.GetText(_xxx_x__x_xx_xx__x_xx_x_("/áûýëÔ\u0089üÐÌ¬¸¥", "Ã\u001C£ù>Åþê.ßu"), (0), false);

		// Puts the thoughts box back into the scroll view, since the loading view may have
		// replaced it, and draws from row 0.
		__x__xxxxxxx_x____x_x__x.Content = __xxx_xx_xxx_x_xxxx_x_;

		_xx__x_x_x____x_xxxx_x_(0);
	}

	private void __xxxxx__x__x_x__x___() {
		__x__xxxxxxx_x____x_x__x.BackgroundColor = _x_x__x_x_x_xx___x_____;
		__xxx_xx_xxx_x_xxxx_x_.BackgroundColor = _x_x__x_x_x_xx___x_____;
		_x__xxx_xx____xx__x__x._xxx____xx_x___x_______x(__xxx_xx_xxx_x_xxxx_x_);

		var message = ___xxx_x_xxxx_x____x___x.GetText(_xxx_x__x_xx_xx__x_xx_x_("", "³\u00ADg\u008Eü"), (0), false);
		// The extra localized text is added only for this one mode value.
		if (______xxxxx_x_x___xx___ == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xx_x__x__x__xxxx__xx__._x_xxxxx__xxxxx_xxxx___x)
			message += _xxx_x__x_xx_xx__x_xx_x_("O", "Ýô&Lê\u008A³c\tæ") + _xxx_x__x_xx_xx__x_xx_x_("\u0003", "") + ___xxx_x_xxxx_x____x___x.GetText(_xxx_x__x_xx_xx__x_xx_x_("", "*\u009DWÅÐ5/²õ"), (0), false);
		var label = new __xx____x__x_x_xx___x_(message) { TextColor = _x_xxxxxxx__xx___xxx_xx_, Margin = 10 };
		__xxx_xx_xxx_x_xxxx_x_.PackStart(label);

		var cancelButton = new ___xx__x_xxx_xx_x_x_xx_x(___xxx_x_xxxx_x____x___x.GetText(_xxx_x__x_xx_xx__x_xx_x_("\u000B%#*\n\u0002]9àæìóñ", "P¿[Ý-Z\t\\(y\u009AÙ"), (0), false)) { Margin = 10 };
		var buttonRow = new HBox();
		buttonRow.PackStart(cancelButton);
		__xxx_xx_xxx_x_xxxx_x_.PackStart(buttonRow);

		// Cancelling sets the shared flag first. That flag stops both the worker's result and any
		// UI-thread render from going ahead. Any error from aborting the thread is ignored, and
		// the thread reference is cleared in every case.
		cancelButton.Clicked += delegate {
			__x_x_x_x___x_x__xx___ = true;
			if (____xxxx_x__x_x_x___x_x_ != null && ____xxxx_x__x_x_x___x_x_.IsAlive)
				try { ____xxxx_x__x_x_x___x_x_.Abort();
				} catch (Exception) {} finally { ____xxxx_x__x_x_x___x_x_ = null; }
			_x__xxx_xx____xx__x__x._xxx____xx_x___x_______x(__xxx_xx_xxx_x_xxxx_x_);
		};
	}

	/// <summary>
	/// Runs when the view scrolls. A negative scroll position is treated as 0.
	/// </summary>
	private void _x__x_xxx__xxxxxx_xxxxx() {
		var position = Math.Max(______xx_xx___x_xxx_xxx, 0);
		// Skips the redraw while the position stays within the buffer distance of the last drawn
		// position and the row count is unchanged. With the last draw at 100 and a buffer of 50,
		// any position from 51 to 149 is skipped.
		if (position > _xxx__x_xxxx_x_x_xx_xx_ - _xxxxxx___xxx_xx_xx_x_xx && position < _xxx__x_xxxx_x_x_xx_xx_ + _xxxxxx___xxx_xx_xx_x_xx && _xx__xx__xxxx__x_x___x__ == _x_____x_x____xxx_xxx___) // consider whether we need to reset buffer
			return;
		_xx__xx__xxxx__x_x___x__ = _x_____x_x____xxx_xxx___;

		// if we already preloaded this part, show buffer immediately and return
		if (position + _x_____x_x____xxx_xxx___ + _xxxxxx___xxx_xx_xx_x_xx <= __xxx_xx_x___x___x_xxxxx.Count) {
			_xx__x_x_x____x_xxxx_x_(position);
			return; }

		if (position + _x_____x_x____xxx_xxx___ + _xxxxxx___xxx_xx_xx_x_xx <= _xx_x_xx__x_xxx_xx___) {
			// Fill buffer from local (preloaded) data
			var count = Math.Max(position + _x_____x_x____xxx_xxx___ + _xxxxxx___xxx_xx_xx_x_xx - __xxx_xx_x___x___x_xxxxx.Count, _x_____x_x____xxx_xxx___ + _xxxxxx___xxx_xx_xx_x_xx);
			var page = ((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____)._xxxx_____x_x_x__xxx_x_x(_xx__x___x_x___xx_x_xx_, __xxx_xx_x___x___x_xxxxx.Count, count);
			__xxx_xx_x___x___x_xxxxx.AddRange(page.Thoughts);
			_xx__x_x_x____x_xxxx_x_(position);
			return; }
		// Near the end of the list, every remaining thought up to the total count is loaded. The
		// view then jumps to the last full screen, at total minus rows, which is clamped later if
		// it is negative.
		if (__xxx_xx_x___x___x_xxxxx.Count < _xx_x_xx__x_xxx_xx___) { // Fill the rest
			var rest = ((_xxxx__xx_xx___x__x_xxx)__xx_____x___xx____x____)._xxxx_____x_x_x__xxx_x_x(_xx__x___x_x___xx_x_xx_, __xxx_xx_x___x___x_xxxxx.Count, _xx_x_xx__x_xxx_xx___ - __xxx_xx_x___x___x_xxxxx.Count);
			__xxx_xx_x___x___x_xxxxx.AddRange(rest.Thoughts);
		}
		_xx__x_x_x____x_xxxx_x_(_xx_x_xx__x_xxx_xx___ - _x_____x_x____xxx_xxx___);
	}

	/// <summary>
	/// Records the drawn position, which the scroll handler uses for its skip check.
	/// </summary>
	private void _xx__x_x_x____x_xxxx_x_(int position) {
		_xxx__x_xxxx_x_x_xx_xx_ = position;

		// Draws from one buffer above the position, but no earlier than row 0. It draws at most
		// rows + 400 items and never more than are loaded.
		var start = Math.Max(position - _xxxxxx___xxx_xx_xx_x_xx, 0);
		var count = Math.Min(_x_____x_x____xxx_xxx___ + 400, __xxx_xx_x___x___x_xxxxx.Count - start);
		var visible = __xxx_xx_x___x___x_xxxxx.GetRange(start, count);
		_x__xxx_xx____xx__x__x._xxx____xx_x___x_______x(__xxx_xx_xxx_x_xxxx_x_);
		// A cancel during rebuilding leaves the box as it is after the helper call.
		if (__x_x_x_x___x_x__xx___) return;

		if (start > 0) { // if we are not showing from the start
			var topSpacer = new HBox();
			// The spacer takes the place of the rows that are not drawn, so the scroll height
			// stays correct. With a row height of 24 and a start of 30, the spacer is 720 px tall.
			topSpacer.HeightRequest = _x_xx____x_xxx_______xx * start;
			__xxx_xx_xxx_x_xxxx_x_.PackStart(topSpacer);
		}

		_x_x_x_xxx______x_xxx(visible);

		if (start + count < _xx_x_xx__x_xxx_xx___) { // if we weren't at the end of the list
			var bottomSpacer = new HBox();
			// Reserves space for the rows from the end of the window up to the total count,
			// including rows not yet loaded.
			bottomSpacer.HeightRequest = _x_xx____x_xxx_______xx * (_xx_x_xx__x_xxx_xx___ - (start + count));
			__xxx_xx_xxx_x_xxxx_x_.PackStart(bottomSpacer);
		}
	}

	public _x_x_x_x_xxx_x_x__xx_x_x _xx_x_____x_x___x_xx_ { get; private set; }
}
