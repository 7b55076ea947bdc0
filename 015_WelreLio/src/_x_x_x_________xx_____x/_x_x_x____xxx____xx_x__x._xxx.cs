/*
 * Runs a background search, shows a placeholder with a refresh button while it runs, then displays
 * the result as a virtualized list in a scroll view. The event handler starts a worker thread that
 * picks a query by the current mode and passes its result to the UI thread, which stores the total
 * count and the first page. Scrolling code loads more pages on demand. It rebuilds only a window
 * of rows around the visible position and pads the rest with fixed-height spacers. A shared cancel
 * flag and a list of request ids let a newer search or the refresh button discard results that
 * arrive late.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio.__x__x_xx____x______x_x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx___xx__x_x_xxx___x._x_xx___x_____________x__x;
using WelreLio._xx___xx__x_x_xxx___x._x_xx___x_____________x__x._xx____xx___x_xx_xx_xxxxx;
using Xwt;
using Application = Xwt.Application;

namespace WelreLio._x_x_x_________xx_____x
{
	public partial class ___x_x____x_x__xxx__xx_x : VBox
	{
        /// <summary>
        /// Starts a new search. It can run twice for one event, because it reschedules itself while
        /// the visible row count is still unknown.
        /// </summary>
        public void _xx______x_xx___xxx__x_x(object sender, EventArgs e)
		{
			if (!_xx_xxx_xx__xx___x_____._xx____x__x____x_xxx__x_ || _x_x____xx_xxx_x_____xx)
			{
				return;
			}


			// These two values are fetched once per instance; the flag stops later searches from
			// repeating the lookups.
			if (!_x__xxx___xx_xxxxx_x_x_)
			{
                ___xx_x_x_____xx_x_xxx_ = ___x_xx___xxxxxxx__x_x_.__xx_x______x_xxx_xxxx__(_x_xxx__xxx_xxxxx_xxxxx_._xxx_xxx_____x___xxxx_._x_x_x_____xxx____x_xx__.____x_x___x__xx_xxx_._xxxx_xx_x_xx_x____x_xx_);
                ____x__x__x__x_xxxxx_x_x = ___x_xx___xxxxxxx__x_x_.__xx_x______x_xxx_xxxx__(_x_xxx__xxx_xxxxx_xxxxx_._xxx_xxx_____x___xxxx_._x_x_x_____xxx____x_xx__.____x_x___x__xx_xxx_._x__xx_xx__x__x__xxx_);
                _x__xxx___xx_xxxxx_x_x_ = true;
			}

			// A row count of zero means the screen height has not yet been turned into rows, so
			// the search is deferred rather than run with a page size of only the buffer.
			if (__x_xx_____x___xx_xx_xxx == 0)
			{
				___x_xx___xxxxxxx__x_x_._______xx_x_xx__xxxx_x_x(100, () =>
				{
					try
					{
						// Rows that fit on screen are the screen height divided by the row height,
						// truncated; a height of 1000 with rows of 25 gives 40. If an exception is
						// swallowed here, the handler is not called again and the count stays
						// zero.
						__x_xx_____x___xx_xx_xxx = (int)(__x__xx_xxxxxxx____x_xxx.ScreenBounds.Height / _xx__xxxxx_x__x___x___x_);
						_xx______x_xx___xxx__x_x(null, null);
					}
					catch (Exception)
					{
					}

					return false;
				});
				return;
            }

            // Clears the cancel flag so this search's result can be shown; the refresh button and
            // stale requests set it again.
            _xx_xx_xxx___x___x_x__ = false;

            // Used as the placeholder label's text color.
            __x__xxx_xx_x___xx__x_xx = ___x_xx___xxxxxxx__x_x_.__xx_x______x_xxx_xxxx__(_x_xxx__xxx_xxxxx_xxxxx_._xx__xxx_x___xx__xxx_x_.____x_x___x__xx_xxx_._xx____x__xx_x_xxx__x_x_);
            _xx___x_xx_x__x_x__xx = ___x_xx___xxxxxxx__x_x_.__xx_x______x_xxx_xxxx__(_x_xxx__xxx_xxxxx_xxxxx_._xx__xxx_x___xx__xxx_x_.____x_x___x__xx_xxx_._xxx_xxxxxxxxxx____x_x_x);
            // Background color applied to the scroll view and the panel, both for the placeholder
            // and when results arrive.
            __xx_xx_xx____x__xxx_ = ___x_xx___xxxxxxx__x_x_.__xx_x______x_xxx_xxxx__(_x_xxx__xxx_xxxxx_xxxxx_._xx_xx__xx___xxxxxx_xx_x._x_____xxxxxxxxx__xx___x);
            _xx________xx_x____xxxx_ = new Thread(() =>
			{
				WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_x_xxx_xx___xx_____x_ result = null;
                // Each run registers its own id, and only the run whose id is last in the shared
                // list may publish its result.
                Guid requestId = Guid.NewGuid();
                _x____xx___x_x_x___xx_x.Add(requestId);

				try
				{
                    // DateTime.MinValue marks an open bound and is kept as it is; any other value
                    // is converted to UTC.
                    var fromDate = _xxx____xx___xxx_xx_x_ == DateTime.MinValue ? DateTime.MinValue : _xxx____xx___xxx_xx_x_.ToUniversalTime();
                    // The end bound gains one day, so the whole chosen end day falls inside the
                    // range.
                    var toDate = _x__xx_xxxx___xx_xx__x == DateTime.MinValue ? DateTime.MinValue : _x__xx_xxxx___xx_xx__x.ToUniversalTime() + TimeSpan.FromDays(1);

					// Every query gets the same page size, the visible rows plus the buffer, so
					// the first page already covers the scroll margin: 40 visible rows and a
					// buffer of 10 ask for 50.
					switch (_xx__x__xx_x_xx_x_x_xx_)
					{
						case WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_x_xx_xx__x__x__x____.___x_xx__xx_x_xxx__x____x___:
							result = _x_xxx__xxx_xxxxx_xxxxx_._xxxxx__x__x__x____x_x__(
								_x___xx_xx_____x___x_xxx,
								fromDate,
								toDate,
								___xxx_xx__x__xx_xxx__x_,
								__x_xx_____x___xx_xx_xxx + ____xxx__x_x_x_x_x___xxx,
								__xx____xxxx_x__xx__x_,
								_xxx___x___xx_xxxx__x__x,
								_____xxxxxxxxxxxx_xx_x_x);
							break;

						case WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_x_xx_xx__x__x__x____.________xx__x_xx__x_xx_x_x_:
							result = _x_xxx__xxx_xxxxx_xxxxx_._x_xx______xxx__xx_____(
								_x___xx_xx_____x___x_xxx,
								fromDate,
								toDate,
								___xxx_xx__x__xx_xxx__x_,
								__x_xx_____x___xx_xx_xxx + ____xxx__x_x_x_x_x___xxx,
								__xx____xxxx_x__xx__x_,
								_xxx___x___xx_xxxx__x__x,
								_____xxxxxxxxxxxx_xx_x_x);
							break;

						case WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_x_xx_xx__x__x__x____.___xx_xx__x_xx__x_x______:
							result = _x_xxx__xxx_xxxxx_xxxxx_._xx__x_xxxx________x(
								_x___xx_xx_____x___x_xxx,
								fromDate,
								toDate,
								___xxx_xx__x__xx_xxx__x_,
								__x_xx_____x___xx_xx_xxx + ____xxx__x_x_x_x_x___xxx,
								__xx____xxxx_x__xx__x_,
								_xxx___x___xx_xxxx__x__x,
								_____xxxxxxxxxxxx_xx_x_x);
							break;

						// This mode's query takes no date range.
						case WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_x_xx_xx__x__x__x____.__xxxxxxx__x_xx_x_xx__x_:
							result = _x_xxx__xxx_xxxxx_xxxxx_.__x_x_____x_xx__x_xx__x_(
								_x___xx_xx_____x___x_xxx,
								__x_xx_____x___xx_xx_xxx + ____xxx__x_x_x_x_x___xxx,
								__xx____xxxx_x__xx__x_,
								_xxx___x___xx_xxxx__x__x,
								_____xxxxxxxxxxxx_xx_x_x);
							break;

						case WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_x_xx_xx__x__x__x____.________xx_x__xx__x_x__xxx_x_:
							// The text is read as seconds and passed on in milliseconds, so "5"
							// becomes 5000. When parsing fails, TryParse sets the variable to 0,
							// so the initial -1 never reaches the query.
							var onSearchChange = -1;
							if (int.TryParse(__x_xxxxx__xxxx___x___xx, out onSearchChange))
							{
								onSearchChange *= 1000;
							}
							result = _x_xxx__xxx_xxxxx_xxxxx_._xx_x_x_xx_xxxx_x_xx__(
								_x___xx_xx_____x___x_xxx,
								_xxxx___xx___x_xxx__x__x,
								_xxxxxxx__x__x_x_x_xxxxx,
								onSearchChange,
								fromDate,
								toDate,
								___xxx_xx__x__xx_xxx__x_,
								__x_xx_____x___xx_xx_xxx + ____xxx__x_x_x_x_x___xxx,
								__xx____xxxx_x__xx__x_,
								_xxx___x___xx_xxxx__x__x,
								_____xxxxxxxxxxxx_xx_x_x);
							break;

						case WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_x_xx_xx__x__x__x____.___xx__x_xxx_x__x_x___x__:
							result = _x_xxx__xxx_xxxxx_xxxxx_._x_x___xxx_x__x_x___x__(
								_x___xx_xx_____x___x_xxx,
								fromDate,
								toDate,
								___xxx_xx__x__xx_xxx__x_,
								__x_xx_____x___xx_xx_xxx + ____xxx__x_x_x_x_x___xxx,
								__xx____xxxx_x__xx__x_,
								_xxx___x___xx_xxxx__x__x,
								_____xxxxxxxxxxxx_xx_x_x);
							break;

						case WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_x_xx_xx__x__x__x____.__xxxxx_xxx_xxxxxxxx_:
							result = _x_xxx__xxx_xxxxx_xxxxx_.___xx_xx_xxx__xxxxxxxx_(
								_x___xx_xx_____x___x_xxx,
								fromDate,
								toDate,
								___xxx_xx__x__xx_xxx__x_,
								__x_xx_____x___xx_xx_xxx + ____xxx__x_x_x_x_x___xxx,
								__xx____xxxx_x__xx__x_,
								_xxx___x___xx_xxxx__x__x,
								_____xxxxxxxxxxxx_xx_x_x);
							break;

						default:
							// The three id collections are copied into new lists, so the query
							// receives its own lists rather than the fields' collections.
							var firstIds = new List<Guid>(_x__xxxx_x__xxx_x_x__xxx);
							var secondIds = new List<Guid>(____xxxx_xxxxx__xxx_x__x);
							var thirdIds = new List<Guid>(___x__xxx_x__xxx__xx_xx_);
							result = _x_xxx__xxx_xxxxx_xxxxx_.____x______x_x_xxxx_____(
								_x___xx_xx_____x___x_xxx,
								thirdIds,
								firstIds,
								secondIds,
								fromDate,
								toDate,
								___xxx_xx__x__xx_xxx__x_,
								__x_xx_____x___xx_xx_xxx + ____xxx__x_x_x_x_x___xxx,
								__xx____xxxx_x__xx__x_,
								_xxx___x___xx_xxxx__x__x,
								_____xxxxxxxxxxxx_xx_x_x);
							break;
					}
				}
				catch (Exception)
				{
					// A failure is ignored only when the search has already been cancelled;
					// otherwise the exception leaves the worker thread.
					if (!_xx_xx_xxx___x___x_x__)
					{
						throw;
					}
				}
				finally
				{
					// Runs after both success and failure. If a later search has added its id
					// since then, the shared cancel flag is set and this result is dropped.
					if (_x____xx___x_x_x___xx_x.Last() != requestId)
					{
						_xx_xx_xxx___x___x_x__ = true;
					}
				}

				if (_xx_xx_xxx___x___x_x__)
				{
					return;
				}


				// The flag is checked again on the UI thread, because the control may be disposed
				// or the search cancelled while the call waits in the queue.
				Application.Invoke(() =>
				{
					if (IsDisposed || _xx_xx_xxx___x___x_x__)
					{
						return;
					}
					__x__xx_xxxxxxx____x_xxx.BackgroundColor = __xx_xx_xx____x__xxx_;
					_x_______xx_x_xxxxxx_.BackgroundColor = __xx_xx_xx____x__xxx_;
					_xxx____x_x_xxx____x__x_(result);
				}, true);
			});

			// A background thread does not keep the process alive when the application exits.
			_xx________xx_x____xxxx_.IsBackground = true;
			_xx________xx_x____xxxx_.Start();
			// The placeholder is shown right after the thread starts and stays while the query
			// runs.
			__x_xx___x_x_xx___x_xxx_();
		}

		/// <summary>
		/// Resets the loaded rows and scroll position, stores the total, fetches the first page for
		/// the result's data, writes the count label, and renders from row 0.
		/// </summary>
		private void _xxx____x_x_xxx____x__x_(WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_x_xxx_xx___xx_____x_ searchResult)
		{
			_xx__xxxxxx__xxxxx___x__.Clear();
			_xx_x_xxx_xxx_x_x_xxxxx = 0;
			_x_xx__x_xx_x__x_xx___xx = searchResult._xx__x__x___xxxxx__xxx__;
			_xx__xxxxxx__xxxxx___x__ = _x_xxx__xxx_xxxxx_xxxxx_._xx_xxx_x__x____xx_x(searchResult.__x_x_x__x_xxx_xx_x, true).Thoughts;
			// The label shows the total, formatted with a format string from the string helper,
			// followed by two more helper-produced pieces.
			_x__xx___xx____x_xxxx__.Text = _x_xx__x_xx_x__x_xx___xx.ToString(_xx__xxx_xx______x___x_x("ªÛ", "¬ÕqðÙ\u008AD Â\u0093")) + _xx__xxx_xx______x___x_x("\u001A", "") + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xxx_xx______x___x_x("", "\u009BÂu\u000C["), 0, false);

			// Puts the panel into the scroll view as its content before rows are packed into it.
			__x__xx_xxxxxxx____x_xxx.Content = _x_______xx_x_xxxxxx_;
			_xxx_x_xxx_xx_x_x_xxxx_(0);
		}

		/// <summary>
		/// Builds the placeholder in the row panel: a message that gets extra text in one mode, and
		/// a button that cancels the running search.
		/// </summary>
		private void __x_xx___x_x_xx___x_xxx_()
		{
			__x__xx_xxxxxxx____x_xxx.BackgroundColor = __xx_xx_xx____x__xxx_;
			_x_______xx_x_xxxxxx_.BackgroundColor = __xx_xx_xx____x__xxx_;

			// This helper is applied to the panel before new children are packed, as it also is in
			// the button handler and before each row rebuild.
			_xx_x_xxx___xx____xx._x__xx_xxx_xx_x_xxx__x_x(_x_______xx_x_xxxxxx_);

			var hello = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xxx_xx______x___x_x("", ",\u0082\u0007)Ä¿¦\u009E»\t%Ì°a\u000B3"), 0, false);

            if (_x_x_x_xx_xx__xxxxxx_x__ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_x_x____xxx____xx_x__x.__x_xx_xx__xxxxxx_x__)
            {
                hello += _xx__xxx_xx______x___x_x("\u0018", "3\u0088²£â:5Õ%§ýô\u0091)") + _xx__xxx_xx______x___x_x("F", "~KX*®°z") + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xxx_xx______x___x_x("\u0096®¢¶\u0092\u0093À¦\u0093v\u007F{wGeWtH7+202\u0003\u0003\0\u0008ÑàêòÝÄÂñß\u0092¤\u00A0¡", "\u0018¶T¡ÝF"), 0, false);
            }

			var textLabel = new __xx_xx___xx_xx__xx___(hello)
			{
				TextColor = __x__xxx_xx_x___xx__x_xx,
				Margin = 10,
			};
			_x_______xx_x_xxxxxx_.PackStart(textLabel);

			var refreshButton = new _xxxx__xx_xx_x__x_x____x(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xxx_xx______x___x_x("", "\rÐ\u0015ZzPxOH\u0016àß£ê=>©ö<ù"), 0, false));
			refreshButton.Margin = 10;
			var refreshButtonBox = new HBox();
			refreshButtonBox.PackStart(refreshButton);
			_x_______xx_x_xxxxxx_.PackStart(refreshButtonBox);

			// Clicking cancels rather than restarts: it sets the cancel flag, stops a live worker
			// and applies the panel helper again.
			refreshButton.Clicked += (sender, args) =>
			{
				// The flag is set first, so a result that still arrives is discarded by the checks
				// in the worker and on the UI thread even if aborting fails.
				_xx_xx_xxx___x___x_x__ = true;
				if (_xx________xx_x____xxxx_ != null && _xx________xx_x____xxxx_.IsAlive)
				{
					try
					{
						_xx________xx_x____xxxx_.Abort();
					}
					catch (Exception)
					{
					}
					finally
					{
						_xx________xx_x____xxxx_ = null;
					}
				}

				_xx_x_xxx___xx____xx._x__xx_xxx_xx_x_xxx__x_x(_x_______xx_x_xxxxxx_);
			};
		}

		/// <summary>
		/// XORs each character of value with a mask derived from key. The key must hold at least
		/// four characters, or the indexing throws.
		/// </summary>
		private static string _xx__xxx_xx______x___x_x(string value, string key)
		{
			// The seed is the sum of the first four key characters, wrapped into the char range by
			// the cast.
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = value.ToCharArray();
			for (var n = 0; n < chars.Length; n++)
			{
				// Because % binds tighter than ^, each character is XORed with (seed + 7n) mod
				// 255; a seed of 300 gives masks 45, 52 and 59 for positions 0, 1 and 2.
				chars[n] = (char)(chars[n] ^ (seed + n * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Handles a scroll position. It does nothing while the view stays near the last rendered
		/// window. Otherwise it renders from rows already loaded, loads one more page, or loads
		/// everything left and shows the end of the list.
		/// </summary>
		private void _xxx_xx___xx__x_x_x___x()
		{
			var firstVisible = Math.Max(_xx_x_xxx_xxx_x_x_xxxxx, 0);
			// Rendering is skipped while the first visible row stays strictly within one buffer of
			// the last render start and the visible count is unchanged; with a buffer of 10 and a
			// start of 50, rows 41 to 59 cause no work.
			if (firstVisible > _x_x__xxxx_x______xxxxx_ - ____xxx__x_x_x_x_x___xxx && firstVisible < _x_x__xxxx_x______xxxxx_ + ____xxx__x_x_x_x_x___xxx && _xxx_x_x_xxx_x___x_xxx_x == __x_xx_____x___xx_xx_xxx)
			{
				return;
			}

			_xxx_x_x_xxx_x___x_xxx_x = __x_xx_____x___xx_xx_xxx;
			if (firstVisible + __x_xx_____x___xx_xx_xxx + ____xxx__x_x_x_x_x___xxx <= _xx__xxxxxx__xxxxx___x__.Count)
			{
				_xxx_x_xxx_xx_x_x_xxxx_(firstVisible);
				return;
			}

			if (firstVisible + __x_xx_____x___xx_xx_xxx + ____xxx__x_x_x_x_x___xxx <= _x_xx__x_xx_x__x_xx___xx)
			{
				// At least one full page of visible rows plus buffer is fetched, starting after
				// the loaded rows: with 20 visible, a buffer of 10, first visible row 100 and 110
				// rows loaded, 20 rows are needed but 30 are fetched.
				var countToLoad = Math.Max(firstVisible + __x_xx_____x___xx_xx_xxx + ____xxx__x_x_x_x_x___xxx - _xx__xxxxxx__xxxxx___x__.Count, __x_xx_____x___xx_xx_xxx + ____xxx__x_x_x_x_x___xxx);
				var page = _x_xxx__xxx_xxxxx_xxxxx_.__x_____x___x___xxx_x_xx(_x___xx_xx_____x___x_xxx, _xx__xxxxxx__xxxxx___x__.Count, countToLoad);

				_xx__xxxxxx__xxxxx___x__.AddRange(page.Thoughts);
				_xxx_x_xxx_xx_x_x_xxxx_(firstVisible);
				return;
			}

			// Near the end, where a full window would pass the total, every remaining row is
			// fetched at once.
			if (this._xx__xxxxxx__xxxxx___x__.Count < this._x_xx__x_xx_x__x_xx___xx)
			{
				WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.____xx_x__xx___xx_xxxxx rest = _x_xxx__xxx_xxxxx_xxxxx_.__x_____x___x___xxx_x_xx
					(this._x___xx_xx_____x___x_xxx, this._xx__xxxxxx__xxxxx___x__.Count, this._x_xx__x_xx_x__x_xx___xx - this._xx__xxxxxx__xxxxx___x__.Count);
				_xx__xxxxxx__xxxxx___x__.AddRange(rest.Thoughts);
			}

			// Shows the last screenful. When the total is smaller than the visible count, the
			// start is negative and rendering clamps it to 0.
			_xxx_x_xxx_xx_x_x_xxxx_(_x_xx__x_xx_x__x_xx___xx - __x_xx_____x___xx_xx_xxx);
		}

		/// <summary>
		/// Rebuilds the panel for a window of rows around firstIndex and records firstIndex as the
		/// last render start used by the scroll check.
		/// </summary>
		private void _xxx_x_xxx_xx_x_x_xxxx_(int firstIndex)
		{
			_x_x__xxxx_x______xxxxx_ = firstIndex;

			// The window starts one buffer above the first visible row and spans the visible rows
			// plus a buffer on each side, cut to what is loaded: first index 50, a buffer of 10
			// and 20 visible rows give rows 40 to 79. onStart must not exceed the loaded count, or
			// GetRange throws on the negative count.
			int onStart = Math.Max(firstIndex - ____xxx__x_x_x_x_x___xxx, 0);
			int count = Math.Min(__x_xx_____x___xx_xx_xxx + 2 * ____xxx__x_x_x_x_x___xxx, (_xx__xxxxxx__xxxxx___x__.Count - onStart));
			List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> thoughtsToAdd = _xx__xxxxxx__xxxxx___x__.GetRange(onStart, count);

            _xx_x_xxx___xx____xx._x__xx_xxx_xx_x_xxx__x_x(_x_______xx_x_xxxxxx_);
			// A cancelled search leaves the panel empty after the helper call instead of showing
			// rows.
			if (_xx_xx_xxx___x___x_x__)
			{
				return;
			}

			if (onStart > 0)
			{
				HBox topSpacer = new HBox();
				// The top spacer stands in for the rows above the window at the fixed row height,
				// so the scroll range and position stay as if every row were present.
				topSpacer.HeightRequest = _xx__xxxxx_x__x___x___x_ * onStart;

                _x_______xx_x_xxxxxx_.PackStart(topSpacer);
			}

			__x_x___x_x_xxxx_x__x___(thoughtsToAdd);

			if (onStart + count < _x_xx__x_xx_x__x_xx___xx)
			{
				HBox bottomSpacer = new HBox();
				// The bottom spacer does the same for the rows after the window: with 500 rows in
				// total and a window of 40 starting at 40, it covers 420 rows.
				bottomSpacer.HeightRequest = _xx__xxxxx_x__x___x___x_ * (_x_xx__x_xx_x__x_xx___xx - (onStart + count));

                _x_______xx_x_xxxxxx_.PackStart(bottomSpacer);
			}
		}

		public _____xx_xx__x_xx_x____ ___xx_x___xxxx_xx_xxx_x_ { get; private set; }
	}
}
