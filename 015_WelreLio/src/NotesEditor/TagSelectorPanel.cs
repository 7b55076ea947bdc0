/*
 * Runs a thought query on a background thread and shows its hits as a virtual list, where only a
 * window of rows is built and empty boxes above and below stand in for the rest. Reload picks the
 * query by the current QueryKind and starts the thread. A per-query Guid and a shared abort flag
 * stop stale or cancelled results from being shown. ShowResult fills the row buffer, and
 * UpdateVisibleRows then pages more hits in from the service as the window moves. ShowRowsFrom
 * rebuilds the packed rows for a given start index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xwt;
using Xwt.Drawing;
using WelreLio.BrainHost;
using WelreLio.NodeModel;
using WelreLio.NodeModel.Attachments;
using WelreLio.NodeModel._x_x_xxxx___x__xxxx__xx;

namespace WelreLio.NotesEditor
{
	public partial class TagSelectorPanel : VBox
	{
	/// <summary>
	/// Starts a new query unless the first flag is false or the second is true, then shows the
	/// searching view while the thread runs.
	/// </summary>
	public void Reload(object sender, EventArgs e) {
		if (!__xxxxx_xxx_x__xx____x__.__xxxx_x_xxx__xx_x_x || __x__xx_____x_xxxx___x_) return;
		if (!_x__x___xxx_xxx___xx___) {
			____x_x_xxx____xx__x_x_ = navigator._x_____xxx_____xx_x_____ (((BrainService)__________x_____x_xxx_xx).Session.ClientState.__xx_x_xx_x__x__x__x_x__.___x_x_xxxx_x___xxxxx_x);
			_xx_xx__x____xxx__xxx = navigator._x_____xxx_____xx_x_____ (((BrainService)__________x_____x_xxx_xx).Session.ClientState.__xx_x_xx_x__x__x__x_x__._x__x_x___x____x____xx__);
			_x__x___xxx_xxx___xx___ = true; // init colors only once per instance
		}
		// A visible row count of zero means it has not been measured yet, so this schedules a
		// retry instead of querying.
		if (___x_xxx_____x_x_____x_x == 0) {
			navigator._x__xxx___xxxx_xx__xxx_(100, () => {
				try {
					// The row count is the scroll view's screen height divided by the per-row
					// height that ShowRowsFrom also uses for its spacers. Any exception here is
					// swallowed, so that Reload does not run.
					___x_xxx_____x_x_____x_x = (int)(_x_xxxxx_x____x___xx____.ScreenBounds.Height / __xx_xxx_x___xx__x_x_xx_);
					Reload(null, null);
				}
				catch {
				}
				return false;
			});
			return;
		}
		// Clears the abort flag before the new thread starts, because every later step checks it.
		___x___xxxxx____xxx_x = false;
		__x___xx__x_x____xxxx__x = navigator._x_____xxx_____xx_x_____ (((BrainService)__________x_____x_xxx_xx).________xxx_xx__x_xxx_xx.__xx_x_xx_x__x__x__x_x__.___x_x_xx_x__xxx_xx_x_);
		_xxxx_xxxx_x_xx__xxx____ = navigator._x_____xxx_____xx_x_____ (((BrainService)__________x_____x_xxx_xx).________xxx_xx__x_xxx_xx.__xx_x_xx_x__x__x__x_x__.____x___xxx__x_x_x_x_x_x);
		___x_xx_x_x___x_xx___x_ = navigator._x_____xxx_____xx_x_____ (((BrainService)__________x_____x_xxx_xx).View.____xxx_x_x_x___xxx_x__);
		__xx_xx________x_x_x__ = new Thread(() => {
			ThoughtQueryResult result = null;
			// Each run adds its own id to the list, and the finally block compares the list's last
			// entry with it to tell whether a newer Reload has started since.
			var newid = Guid.NewGuid();
			_xxx__x_xx_x_xxxxx__xx_x.Add (newid);
			try {
				// DateTime.MinValue means no bound and is passed on unchanged. For the upper
				// bound, one day is added after converting to UTC, so a chosen end date of the 5th
				// covers hits up to the start of the 6th.
				DateTime from = ____xx_____xxxxx_xx_x___ == DateTime.MinValue ? DateTime.MinValue : ____xx_____xxxxx_xx_x___.ToUniversalTime();
				DateTime to = ___xx_xx_x__xx___x__xx__ == DateTime.MinValue ? DateTime.MinValue : ___xx_xx_x__xx___x__xx__.ToUniversalTime() + TimeSpan.FromDays(1);
				List<Guid> includedIds,
					excludedIds,
					typeIds;
				switch (_x________xx__x_x_x___xx) {
				case QueryKind.Created:
					// The limit asked for is the visible rows plus the readahead padding, so the
					// first window can be shown without another fetch.
					result = ((BrainService)__________x_____x_xxx_xx)._x_____x__xxx__xxx_x_x_(__xx_xx____xxxx__x_x_x_, from, to, ___x_xxxx_x__x__x___xx__, ___x_xxx_____x_x_____x_x + _____x____x__xxx_____, _xxx_xxx______xxx__x_x_x, __x__x_xxx____xxxxxxx__, _x__x__x__xx__xx_xxx_xxx);
					break;
				case QueryKind.Modified:
					result = ((BrainService)__________x_____x_xxx_xx)._xxxx______x__xx_______(__xx_xx____xxxx__x_x_x_, from, to, ___x_xxxx_x__x__x___xx__, ___x_xxx_____x_x_____x_x + _____x____x__xxx_____, _xxx_xxx______xxx__x_x_x, __x__x_xxx____xxxxxxx__, _x__x__x__xx__xx_xxx_xxx);
					break;
				case QueryKind.Visited:
					result = ((BrainService)__________x_____x_xxx_xx).___x_xxx_x_x__xx___xxxx_(__xx_xx____xxxx__x_x_x_, from, to, ___x_xxxx_x__x__x___xx__, ___x_xxx_____x_x_____x_x + _____x____x__xxx_____, _xxx_xxx______xxx__x_x_x, __x__x_xxx____xxxxxxx__, _x__x__x__xx__xx_xxx_xxx);
					break;
				case QueryKind.Pinned:
					result = ((BrainService)__________x_____x_xxx_xx).____x_x___x__xx_____x_x_(__xx_xx____xxxx__x_x_x_, ___x_xxx_____x_x_____x_x + _____x____x__xxx_____, _xxx_xxx______xxx__x_x_x, __x__x_xxx____xxxxxxx__, _x__x__x__xx__xx_xxx_xxx);
					break;
				case QueryKind.WithAttachments:
					// int.TryParse sets amount to 0 when parsing fails, so the -1 never reaches
					// the call. Text "5" becomes 5000.
					int amount = -1;
					if (int.TryParse (____x_x_x__xx_x__x__x_x_, out amount))
						amount *= 1000;
					result = ((BrainService)__________x_____x_xxx_xx).__x_xxx_x____xxxx__x__xx(__xx_xx____xxxx__x_x_x_, __x_x__xxxxx_x__x_xxx__, _xx_xx_x___xx_x_xxxx_x_, amount, from, to, ___x_xxxx_x__x__x___xx__, ___x_xxx_____x_x_____x_x + _____x____x__xxx_____, _xxx_xxx______xxx__x_x_x, __x__x_xxx____xxxxxxx__, _x__x__x__xx__xx_xxx_xxx);
					break;
				case QueryKind.Forgotten:
					result = ((BrainService)__________x_____x_xxx_xx).__xx_x_xx____xxxxx_x(__xx_xx____xxxx__x_x_x_, from, to, ___x_xxxx_x__x__x___xx__, ___x_xxx_____x_x_____x_x + _____x____x__xxx_____, _xxx_xxx______xxx__x_x_x, __x__x_xxx____xxxxxxx__, _x__x__x__xx__xx_xxx_xxx);
					break;
				case QueryKind.Archived:
					result = ((BrainService)__________x_____x_xxx_xx)._________x____xx__xxx__x(__xx_xx____xxxx__x_x_x_, from, to, ___x_xxxx_x__x__x___xx__, ___x_xxx_____x_x_____x_x + _____x____x__xxx_____, _xxx_xxx______xxx__x_x_x, __x__x_xxx____xxxxxxx__, _x__x__x__xx__xx_xxx_xxx);
					break;
				default:
					// Copies the three id collections into new lists, so the background query
					// works on lists of its own.
					includedIds = new List<Guid> (__xxx_____xx_xxxx_x_xx_x);
					excludedIds = new List<Guid> (_xxx_x_x_x_xx__xxxxx__x_);
					typeIds = new List<Guid> (_xx_x_x___x_xxx_xx__x__x);
					result = ((BrainService)__________x_____x_xxx_xx)._x__x_x_x___x_____xx__x(__xx_xx____xxxx__x_x_x_, typeIds, includedIds, excludedIds, from, to, ___x_xxxx_x__x__x___xx__, ___x_xxx_____x_x_____x_x + _____x____x__xxx_____, _xxx_xxx______xxx__x_x_x, __x__x_xxx____xxxxxxx__, _x__x__x__xx__xx_xxx_xxx);
					break;
				}
			} catch {
				// Errors are rethrown only when the query was not aborted, so errors from a
				// cancelled run are dropped.
				if (! ___x___xxxxx____xxx_x)
					throw;
			} finally {
				if (_xxx__x_xx_x_xxxxx__xx_x.Last() != newid)
					___x___xxxxx____xxx_x = true;
			}
			if (___x___xxxxx____xxx_x)
				return;
			// Widgets are touched only through Application.Invoke. The flag and IsDisposed are
			// checked again there because either may change before the callback runs.
			Application.Invoke(() => {
				if (IsDisposed || ___x___xxxxx____xxx_x)
					return;
				_x_xxxxx_x____x___xx____.BackgroundColor = ___x_xx_x_x___x_xx___x_;
				____x_____x_x_xx__xx_x.BackgroundColor = ___x_xx_x_x___x_xx___x_;
				ShowResult (result);
			}, true);
		});
		__xx_xx________x_x_x__.IsBackground = true;
		__xx_xx________x_x_x__.Start();
		ShowSearching();
	}

	/// <summary>
	/// Resets the buffer and scroll position, stores the total hit count, loads the first batch of
	/// thoughts, and sets the summary label before showing rows from index 0.
	/// </summary>
	void ShowResult(ThoughtQueryResult result) {
		_xxx_x____x______x_xxxxx.Clear();
		___x_xx_____x_xx_x__xx__ = 0;
		__x_xx_xx___xxxxx__x_ = result._x_xx__x_x____x_x__x___x;
		_xxx_x____x______x_xxxxx = ((BrainService)__________x_____x_xxx_xx).SelectThoughts (result._x_xxx_xx_____x_x___xx_, true).Thoughts;
		_x_xxxx_x_xxx___x__.Text = __x_xx_xx___xxxxx__x_.ToString (__xxxxx_xx_x__x_xxx__xx(
			"¤Á",
			"Ý=\u0004Ëý\u0006è"
		)) + __xxxxx_xx_x__x_xxx__xx(
			"\u001A",
			"P\u001CF\u0087ñ("
		) + DateFormatter.TextStyle(
			__xxxxx_xx_x__x_xxx__xx(
			"8\u0014\u0008\u0010ôùºÉÇÙßÅÊ",
			" \u0094\u000Bª´º"), 0, false);
		_x_xxxxx_x____x___xx____.Content = ____x_____x_x_xx__xx_x;
		ShowRowsFrom( 0);
	}

	/// <summary>
	/// Shows a status label and a cancel button in the list container while the query thread runs.
	/// </summary>
	void ShowSearching() {
		_x_xxxxx_x____x___xx____.BackgroundColor = ___x_xx_x_x___x_xx___x_;
		____x_____x_x_xx__xx_x.BackgroundColor = ___x_xx_x_x___x_xx___x_;
		WidgetLayout.__x__xx_x_x_xxx_xxxxxx__ (____x_____x_x_xx__xx_x);
		string text = DateFormatter.TextStyle (__xxxxx_xx_x__x_xxx__xx(
			"",
			"R\u0088\tò#ð4\u0005w"
		), 0, false);
		// Remote listing gets extra text appended to the status label.
		if (____xxxx_x_x_xxxxxx_xxxx == ListingMode.Remote) {
			text += __xxxxx_xx_x__x_xxx__xx(
				"R",
				"÷ù×\u008E\u0098cþp%\t\u0081J/") + __xxxxx_xx_x__x_xxx__xx(
				"\u0011",
				"êÂnþÄþÛ\u0098H") + DateFormatter.TextStyle(
				__xxxxx_xx_x__x_xxx__xx(
				"IGY_EJk\u001F<(\u0015\u0001\u0001\u0011?ýÊæíÁÄÆØÙ\u00AD¾¢\u008B¶\u009C\u0088·\u009AmHtKsIZ",
				"Ó´ò\u009F)éÊ;§"), 0, false);
		}
		var label = new FixedLabel(text) {
			TextColor = __x___xx__x_x____xxxx__x,
			Margin = 10
		};
		____x_____x_x_xx__xx_x.PackStart(label);
		var button = new ThemedButton(DateFormatter.TextStyle(__xxxxx_xx_x__x_xxx__xx(
			"5\u000Bñøüô\u008FëÎØÞ¡§",
			""), 0, false));
		button.Margin = 10;
		var box = new HBox();
		box.PackStart(button);
		____x_____x_x_xx__xx_x.PackStart(box);
		// react
		button.Clicked += (sender, e) => {
			// Setting the flag first makes the thread skip showing its result even if Abort fails.
			// The reference is cleared in every case.
			___x___xxxxx____xxx_x = true;
			if (__xx_xx________x_x_x__ != null && __xx_xx________x_x_x__.IsAlive) {
				try {
					__xx_xx________x_x_x__.Abort();
				}
				catch {
				}
				finally {
					__xx_xx________x_x_x__ = null;
				}
			}
			WidgetLayout.__x__xx_x_x_xxx_xxxxxx__ (____x_____x_x_xx__xx_x);
		};
	}

	/// <summary>
	/// Called with the current scroll position to decide whether the shown window still covers it,
	/// and to fetch more thoughts when the buffer is short.
	/// </summary>
	void UpdateVisibleRows() {
		int begin = Math.Max(___x_xx_____x_xx_x__xx__, 0);
		// The window is kept when begin lies strictly within the readahead padding of the shown
		// start and the row count has not changed. With start 100 and padding 50, any begin from
		// 51 to 149 returns here.
		if (begin > _____xxx_xxxx___xx_xx - _____x____x__xxx_____ &&
			begin < _____xxx_xxxx___xx_xx + _____x____x__xxx_____ &&
			__xxx____x_xx__xx_ == ___x_xxx_____x_x_____x_x) {
			// current list is good enough for readahead
			return;
		}
		__xxx____x_xx__xx_ = ___x_xxx_____x_x_____x_x;
		if (begin + ___x_xxx_____x_x_____x_x + _____x____x__xxx_____ <= _xxx_x____x______x_xxxxx.Count) {
			ShowRowsFrom(begin);
		} else if (begin + ___x_xxx_____x_x_____x_x + _____x____x__xxx_____ <= __x_xx_xx___xxxxx__x_) {
			////// buffer underflow -> get more
			var count = Math.Max(begin + ___x_xxx_____x_x_____x_x + _____x____x__xxx_____ - _xxx_x____x______x_xxxxx.Count, ___x_xxx_____x_x_____x_x + _____x____x__xxx_____);
			var offset = ((BrainService)__________x_____x_xxx_xx)._x_xx_____x_xxxxx_x_xxx (__xx_xx____xxxx__x_x_x_, _xxx_x____x______x_xxxxx.Count, count);
			_xxx_x____x______x_xxxxx.AddRange (offset.Thoughts);
			ShowRowsFrom(begin);
		} else {
			////// "end of buffer" (last page) -> get all of remaining
			if (_xxx_x____x______x_xxxxx.Count < __x_xx_xx___xxxxx__x_) {
				var offset = ((BrainService)__________x_____x_xxx_xx)._x_xx_____x_xxxxx_x_xxx (__xx_xx____xxxx__x_x_x_, _xxx_x____x______x_xxxxx.Count, __x_xx_xx___xxxxx__x_ - _xxx_x____x______x_xxxxx.Count);
				_xxx_x____x______x_xxxxx.AddRange (offset.Thoughts);
			}
			ShowRowsFrom( __x_xx_xx___xxxxx__x_ - ___x_xxx_____x_x_____x_x);
		}
	}

	/// <summary>
	/// Builds rows from padding before start up to 400 beyond the visible count. With start 100,
	/// padding 50 and 20 rows, offset is 50 and count is at most 420.
	/// </summary>
	void ShowRowsFrom(int start) {
		_____xxx_xxxx___xx_xx = start;
		// The clamp to 0 also covers a negative start, which happens on the last page when there
		// are fewer hits than visible rows.
		int offset = Math.Max(start - _____x____x__xxx_____, 0);
		int count = Math.Min(___x_xxx_____x_x_____x_x + 400, _xxx_x____x______x_xxxxx.Count - offset);
		List<Thought> thoughts = _xxx_x____x______x_xxxxx.GetRange (offset, count);
		WidgetLayout.__x__xx_x_x_xxx_xxxxxx__ (____x_____x_x_xx__xx_x);
		// Rows are not rebuilt after a cancel, which leaves the container as the layout call above
		// left it.
		if (___x___xxxxx____xxx_x/*aborted*/)
			return;
		if (offset > 0) {
			var top_off = new HBox ();
			// The spacer heights are the per-row height times the rows skipped, so the scroll
			// range matches the full hit count even though only a window of rows is built.
			top_off.HeightRequest = __xx_xxx_x___xx__x_x_xx_ * offset;
			____x_____x_x_xx__xx_x.PackStart (top_off);
		}
		______x_x_xx__x__xxx__x (thoughts);
		if (offset + count < __x_xx_xx___xxxxx__x_) {
			var bottom_off = new HBox ();
			bottom_off.HeightRequest = __xx_xxx_x___xx__x_x_xx_ * (__x_xx_xx___xxxxx__x_ - (offset + count));
			____x_____x_x_xx__xx_x.PackStart (bottom_off);
		}
	}

	#region Properties

	public ViewContext Context
	{
		get;
		private set;
	}

	#endregion
}
}
