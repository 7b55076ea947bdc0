/*
 * Loads a report on a background thread and shows its rows in a panel that builds widgets only for
 * a window of rows around the current position. The public handler checks readiness, measures how
 * many rows fit on screen, shows a loading view with a cancel button, and starts a worker that
 * picks a query by report type. The worker hands its result to the UI thread, which caches the
 * first page, sets the total count and renders from row 0. Later calls fetch more rows into the
 * cache as needed and re-render a window padded with spacer boxes. The shared cancel flag and
 * request-id list decide when a result is dropped.
 */
using System.Transactions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.______xx_xx_____xx__xx_x___x_;
using WelreLio_Desktop;
using CalsaVia;
using System.Threading;
using WelreLio.___x____x____xx__xxx_____;
using WelreLio.___xx_x_x_x_x__xx____x__;
using static WelreLio.___xx_x_x_x_x__xx____x__._x__x_xxx_x_xxx_xx_x__;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public partial class _x__x_x____x_x__x___xx__ : VBox
	{
		public _x___x_x_xxxx_xxxx____x_ _x_xxx_xx__x_xx_xxx__ { get; private set; }
		public void ____x_x_xx____xx_____x_ (object sender, EventArgs e)
		{
			// Nothing happens unless the static readiness flag is set and the other guard field is
			// false.
			if (!_xx__x_____x___xx_____.__x______xxxxx_____xx__x ||
			    __xxx____x__x__x__x_xxxx) {
				return;
			}

			// These two values are looked up once per instance, and the flag keeps later calls
			// from repeating the lookup.
			if (!_x___xx_______xx_xxxxxx_) {
				__xx__xx__x_xxxxx_x_x_xx = ____x___x_xx___xxx_xx_xx
					.__xx_x_xx_x_xx_x_xx_x__(_x__x_xx_x__xx__xx____.___x_x_x_x__xxxxx_xx___x
					                         .__xxxxx_xx___xxxx_x__xxx.____x_xxxx_x_____x_x_x
					                         ._xx_x_xxxxx_x_x_x_xxx_x_);
				_x_xxx_xxx__xx_x__xxxx_x = ____x___x_xx___xxx_xx_xx
					.__xx_x_xx_x_xx_x_xx_x__(_x__x_xx_x__xx__xx____.___x_x_x_x__xxxxx_xx___x
					                         .__xxxxx_xx___xxxx_x__xxx.____x_xxxx_x_____x_x_x
					                         ._x_xxx_____xxxx__x___x__);
				_x___xx_______xx_xxxxxx_ = true;
			}

			// A row count of 0 means visible rows have not been measured yet. After 100 ms the
			// count becomes screen height divided by row height, for example 1080 / 24 = 45, and
			// the handler calls itself again with null arguments. If the measurement throws, the
			// exception is dropped and no further retry is scheduled from here.
			if (__xx_xx___xxx_x_xxxx__xx == 0) {
				____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(100, () =>
				{
					try {
						__xx_xx___xxx_x_xxxx__xx =
							(int) (_xx___xx___x____xx__xxx.ScreenBounds.Height / (double) _x___x_x_x__xxx____xx__);
						____x_x_xx____xx_____x_(null, null);
					} catch (Exception) {
					}
					
					return false;
				});
				return;
			}

			// The cancel flag is cleared before the new worker starts, because the worker and its
			// UI callback both stop early when it is set.
			_x___xx_xxxxxxxxx_xx_ = false;

			_____xx__x____x_xx___x_ = ____x___x_xx___xxx_xx_xx
				.__xx_x_xx_x_xx_x_xx_x__(_x__x_xx_x__xx__xx____._x___x_x__x____xx_x__xxx
				                         .____x_xxxx_x_____x_x_x._x_x_xxxxx__x__xxxxxx_x_);
			__x__x_____xx_xx_xx__xxx = ____x___x_xx___xxx_xx_xx
				.__xx_x_xx_x_xx_x_xx_x__(_x__x_xx_x__xx__xx____._x___x_x__x____xx_x__xxx
				                         .____x_xxxx_x_____x_x_x.____xxxx_xx__xxx_______);
			____xx__xxx_x_xxxx__ = ____x___x_xx___xxx_xx_xx
				.__xx_x_xx_x_xx_x_xx_x__(_x__x_xx_x__xx__xx____.__x__x_x__x_xxxxx_x__x
				                         .__x_xx__xxxxx___x_xxx);

			// The worker runs the query off the UI thread so the loading view stays responsive.
			__xxxxx_xxx_x_x_x_____x = new System.Threading.Thread(() =>
			{
				___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.______x__xxx_x__xxxxxxx result = null;
				var requestId = Guid.NewGuid();
				// Each run appends its id to the shared list, so the last entry always belongs to
				// the newest request.
				_xxxx____xx_x___x_____xx.Add(requestId);
				try {
					// DateTime.MinValue marks an open bound and is passed through unchanged. Any
					// other value is converted to UTC.
					var fromDate = __x_xx_x__xx_x_x__x_x_ == DateTime.MinValue
						      ? DateTime.MinValue
						      : __x_xx_x__xx_x_x__x_x_.ToUniversalTime();
					// The upper bound moves one day later, so an end date at midnight becomes the
					// following midnight and that whole day falls inside the range.
					var toDate = ___xx___xx___xxx__xxxx_x == DateTime.MinValue
						   ? DateTime.MinValue
						   : ___xx___xx___xxx__xxxx_x.ToUniversalTime() + TimeSpan.FromDays(1);
					switch (__x_x________x_xx___xx_x) {
					case ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.ReportType.__xx_xx_xxx__xx_x_______:
						// Each query is asked for visible rows plus the overscan margin, the size
						// of the first page the display needs.
						result = _x__x_xx_x__xx__xx____._xxxx_x____xx_xx_xx_xx_x(__xxxx__xx__xxx_xx_x__x,
							fromDate, toDate,
						    _xxx_xx_xxx___xx__x__, 
						    __xx_xx___xxx_x_xxxx__xx + ____xx____x_xxxx___x_xx_, 
							_xxx_xxxxx_____x__x__, ____xxx_xxxx_xxx_xxx_x_,
						    __x_xxxx__x___x__x____xx);
						break;
					case ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.ReportType.__x_xx_x_x__xx_xx_xx_x__xx:
						result = _x__x_xx_x__xx__xx____._xxxx_x___x_____xx__x_x(__xxxx__xx__xxx_xx_x__x, fromDate, toDate,
						    _xxx_xx_xxx___xx__x__, __xx_xx___xxx_x_xxxx__xx + ____xx____x_xxxx___x_xx_, _xxx_xxxxx_____x__x__,
						    ____xxx_xxxx_xxx_xxx_x_, __x_xxxx__x___x__x____xx);
						break;
					case ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.ReportType.__x__xx_____x____x_xx_:
						result = _x__x_xx_x__xx__xx____._xx_xx_x__x__xxx_(__xxxx__xx__xxx_xx_x__x, fromDate, toDate,
						                                                         _xxx_xx_xxx___xx__x__,
						                                                         __xx_xx___xxx_x_xxxx__xx + ____xx____x_xxxx___x_xx_,
						                                                         _xxx_xxxxx_____x__x__,
						                                                         ____xxx_xxxx_xxx_xxx_x_,
						                                                         __x_xxxx__x___x__x____xx);
						break;

					case ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.ReportType.___x_x________x_x_x_x_x:
						// This report type is queried without the date range.
						result = _x__x_xx_x__xx__xx____.__xxxx___xxxx_x_x_xx_x__(__xxxx__xx__xxx_xx_x__x,
						                                                                __xx_xx___xxx_x_xxxx__xx + ____xx____x_xxxx___x_xx_,
						                                                                _xxx_xxxxx_____x__x__,
						                                                                ____xxx_xxxx_xxx_xxx_x_,
						                                                                __x_xxxx__x___x__x____xx);
						break;
					case ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.ReportType.__xx_x__x__xx_xxx:
						int interval = -1;
						// When the text parses, for example "5", the interval becomes 5000.
						// Otherwise TryParse leaves it at 0, and that value is passed on.
						if (int.TryParse(___x_x_xx_x_x__xx_xxxxxx, out interval)) {
							interval *= 1000;
						}
						result = _x__x_xx_x__xx__xx____._____x_x_x__x_x_xx_x____(__xxxx__xx__xxx_xx_x__x,
						                                                      _x__x________x__xxxx___, _xx_xx_x_x_x__xx_x_xxxx, interval,
						                                                      fromDate, toDate,
						                                                      _xxx_xx_xxx___xx__x__,
						                                                      __xx_xx___xxx_x_xxxx__xx + ____xx____x_xxxx___x_xx_,
						                                                      _xxx_xxxxx_____x__x__,
						                                                      ____xxx_xxxx_xxx_xxx_x_,
						                                                      __x_xxxx__x___x__x____xx);
						break;
					case ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.ReportType.__x_xx_x_x_x__xx_x_xxxx:
						result = _x__x_xx_x__xx__xx____.___x_x____xx___xx_x(__xxxx__xx__xxx_xx_x__x,
							fromDate, toDate,
						    _xxx_xx_xxx___xx__x__,
						    __xx_xx___xxx_x_xxxx__xx + ____xx____x_xxxx___x_xx_, _xxx_xxxxx_____x__x__,
						    ____xxx_xxxx_xxx_xxx_x_, __x_xxxx__x___x__x____xx);
						break;
					case ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.ReportType.__x___x_xxxx_xxx_x____xx:
						result = _x__x_xx_x__xx__xx____._x_xx___xx_x__xxxx__x_x(__xxxx__xx__xxx_xx_x__x, fromDate, toDate,
						                                                               _xxx_xx_xxx___xx__x__,
						                                                               __xx_xx___xxx_x_xxxx__xx + ____xx____x_xxxx___x_xx_,
						                                                               _xxx_xxxxx_____x__x__,
						                                                               ____xxx_xxxx_xxx_xxx_x_,
						                                                               __x_xxxx__x___x__x____xx);
						break;
					default:
						// The three id lists are copied into new lists, so the query works on its
						// own lists rather than the fields.
						var secondIds = new List<Guid>(__xxx_xxx_____xx____x__x);
						var thirdIds = new List<Guid>(_x_______x_x__xxx___x);
						var firstIds = new List<Guid>(___x____x___xx_x_x___xxx);

						result = _x__x_xx_x__xx__xx____._x__xx_x__x__xxx_x___x_x(__xxxx__xx__xxx_xx_x__x, firstIds,
						                                                                secondIds, thirdIds,
						                                                                fromDate, toDate, _xxx_xx_xxx___xx__x__,
						                                                                __xx_xx___xxx_x_xxxx__xx + ____xx____x_xxxx___x_xx_,
						                                                                _xxx_xxxxx_____x__x__, ____xxx_xxxx_xxx_xxx_x_,
						                                                                __x_xxxx__x___x__x____xx);
						break;
					}
				} catch (Exception) {
					// A failure after cancellation ends the worker quietly. Any other exception is
					// rethrown.
					if (_x___xx_xxxxxxxxx_xx_) {
						return;
					}
					throw;
				} finally {
					// If another id was appended after this one, a newer request is running, so
					// this run marks itself canceled and its result is never shown.
					if (_xxxx____xx_x___x_____xx.Last() != requestId) {
						_x___xx_xxxxxxxxx_xx_ = true;
					}
				}

				if (_x___xx_xxxxxxxxx_xx_) {
					return;
				}

				// Widgets are changed only through Xwt.Application.Invoke, which runs the callback
				// on the UI thread.
				Xwt.Application.Invoke(() =>
				{
					_xx___xx___x____xx__xxx.BackgroundColor = ____xx__xxx_x_xxxx__;
					_____x_x__x_x_x___xxxx.BackgroundColor = ____xx__xxx_x_xxxx__;

					// The flag is checked again here because the user can cancel between the
					// worker finishing and this callback running.
					if (_x___xx_xxxxxxxxx_xx_) {
						return;
					}

					___x_xxxxx_xxx__xxxx___(result);
				});
			});

			// As a background thread, the worker does not keep the process alive when the
			// application exits.
			__xxxxx_xxx_x_x_x_____x.IsBackground = true;
			__xxxxx_xxx_x_x_x_____x.Start();
			// The loading view is built right after the worker starts, and the result callback
			// later replaces it.
			_x__xx_x___xxxx_xxx_xxxx();
		}

		/// <summary>
		/// Resets the cache and the offset to 0, stores the total count, and fills the cache from
		/// the first page of the result. It then shows the count in the label, puts the panel back
		/// as content and renders from row 0.
		/// </summary>
		void ___x_xxxxx_xxx__xxxx___(___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.______x__xxx_x__xxxxxxx result)
		{
			_x___x_x_x_x_x____x_xxxx.Clear();
			__x__xx____x_x___xxxxxx = 0;
			____x___x____x___x____x_ = result._x__x____xx_xxx_xx_xx_x;
			_x___x_x_x_x_x____x_xxxx = _x__x_xx_x__xx__xx____._xx____x_x_x___x_x__x_(result._x__x__x_x___x__x, true)
				.Thoughts;
			_x___xxx_xxxx__x____xxxx.Text = ____x___x____x___x____x_.ToString(____[0]) + ____[1] +
			                              global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(____[9], 0);
			_xx___xx___x____xx__xxx.Content = _____x_x__x_x_x___xxxx;
			__xxx_x_x_x__x_xxxxxx__x(0);
		}

		/// <summary>
		/// Builds the loading view: a localized message, with extra text appended in Cloud mode,
		/// and a cancel button in its own row.
		/// </summary>
		void _x__xx_x___xxxx_xxx_xxxx()
		{
			_xx___xx___x____xx__xxx.BackgroundColor = ____xx__xxx_x_xxxx__;
			_____x_x__x_x_x___xxxx.BackgroundColor = ____xx__xxx_x_xxxx__;
			__x___xxxx__x_xxx_x__xxx._x_xx__xxxxxxx_xx_xxxx(_____x_x__x_x_x___xxxx);

			var message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(____[2], 0);
			if (______x__xx__x__x__x___ == ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xxx_xxxx______x_xxx.Cloud) {
				message = message + ____[4] + ____[5] + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(____[10], 0);
			}

			var messageLabel = new _xxxx_x___xx_xxxxx___xxx(message)
			{
				TextColor = _____xx__x____x_xx___x_,
				Margin = 10
			};
			_____x_x__x_x_x___xxxx.PackStart(messageLabel);

			var cancelButton = new ______x_xx____x__x__xx_(_x__x_xxx_x_xxx_xx_x__.
			                                 _xxx____x_x_x_xxxx__(____[6], 0)) {Margin = 10};
			var buttonRow = new HBox();
			buttonRow.PackStart(cancelButton);
			_____x_x__x_x_x___xxxx.PackStart(buttonRow);

			cancelButton.Clicked += (sender, args) =>
			{
				// Setting the flag first makes both the worker's catch block and its UI callback
				// discard any late result.
				_x___xx_xxxxxxxxx_xx_ = true;
				if (__xxxxx_xxx_x_x_x_____x != null && __xxxxx_xxx_x_x_x_____x.IsAlive) {
					try {
						// Any exception from Abort is ignored, and the field is cleared either
						// way.
						__xxxxx_xxx_x_x_x_____x.Abort();
					} catch (Exception) {
					} finally {
						__xxxxx_xxx_x_x_x_____x = null;
					}
				}
				__x___xxxx__x_xxx_x__xxx._x_xx__xxxxxxx_xx_xxxx(_____x_x__x_x_x___xxxx);
			};
		}

		/// <summary>
		/// Keeps the cache large enough for the current offset and re-renders only when the offset
		/// moves far enough.
		/// </summary>
		void ___xxx_xx_x_x____xxxxx__()
		{
			var start = Math.Max(__x__xx____x_x___xxxxxx, 0);
			// The redraw is skipped while the offset is strictly within the overscan margin of the
			// last rendered position and the row count is unchanged. For example, with position
			// 100 and overscan 20, offsets 81 to 119 are skipped.
			if (start > ______x_x______xx_x_x___ - ____xx____x_xxxx___x_xx_ &&
			    start < ______x_x______xx_x_x___ + ____xx____x_xxxx___x_xx_ &&
			    __x__x__xx__xxx__x______ == __xx_xx___xxx_x_xxxx__xx) {
				return;
			}
			__x__x__xx__xxx__x______ = __xx_xx___xxx_x_xxxx__xx;

			// When the cache already holds every row the window needs, the window is rendered
			// without a query.
			if (start + __xx_xx___xxx_x_xxxx__xx + ____xx____x_xxxx___x_xx_ <= _x___x_x_x_x_x____x_xxxx.Count) {
				__xxx_x_x_x__x_xxxxxx__x(start);
				return;
			}

			if (start + __xx_xx___xxx_x_xxxx__xx + ____xx____x_xxxx___x_xx_ <= ____x___x____x___x____x_) {
				// The fetch reads at least one full page. For example, with 50 cached rows, start
				// 40, 20 visible rows and overscan 10, the window needs 70 rows, so 20 are missing
				// and the page size of 30 is fetched from index 50.
				var count =
					Math.Max(start + __xx_xx___xxx_x_xxxx__xx + ____xx____x_xxxx___x_xx_ - _x___x_x_x_x_x____x_xxxx.Count,
					         __xx_xx___xxx_x_xxxx__xx + ____xx____x_xxxx___x_xx_);
				var page = _x__x_xx_x__xx__xx____._xxxx_x_xxx____x_____xx_(__xxxx__xx__xxx_xx_x__x, _x___x_x_x_x_x____x_xxxx.Count,
				                                                              count);
				_x___x_x_x_x_x____x_xxxx.AddRange(page.Thoughts);
				__xxx_x_x_x__x_xxxxxx__x(start);
				return;
			}

			// Near the end, whatever rows remain up to the total are fetched, and the window is
			// pinned so the last rows fill the view.
			if (_x___x_x_x_x_x____x_xxxx.Count < ____x___x____x___x____x_) {
				var rest = _x__x_xx_x__xx__xx____._xxxx_x_xxx____x_____xx_(__xxxx__xx__xxx_xx_x__x, _x___x_x_x_x_x____x_xxxx.Count,
				                                                                  ____x___x____x___x____x_ -
				                                                                  _x___x_x_x_x_x____x_xxxx.Count);
				_x___x_x_x_x_x____x_xxxx.AddRange(rest.Thoughts);
			}
			__xxx_x_x_x__x_xxxxxx__x(____x___x____x___x____x_ - __xx_xx___xxx_x_xxxx__xx);
		}

		/// <summary>
		/// Renders the cached rows from the overscan margin above the position. Spacer boxes stand
		/// in for the rows above and below, so the scrollable height always matches the total
		/// count.
		/// </summary>
		void __xxx_x_x_x__x_xxxxxx__x (int position)
		{
			______x_x______xx_x_x___ = position;
			// The start is clamped at 0, and the length is capped by the cache size, so GetRange
			// never reads past the end.
			var first = Math.Max(position - ____xx____x_xxxx___x_xx_, 0);
			var length = Math.Min(__xx_xx___xxx_x_xxxx__xx + _x___xxxxxx_xx______x, _x___x_x_x_x_x____x_xxxx.Count - first);
			var visible = _x___x_x_x_x_x____x_xxxx.GetRange(first, length);

			__x___xxxx__x_xxx_x__xxx._x_xx__xxxxxxx_xx_xxxx(_____x_x__x_x_x___xxxx);
			// Once canceled, only the helper call on the panel above is made and no rows are
			// packed.
			if (_x___xx_xxxxxxxxx_xx_) {
				return;
			}

			if (first > 0) {
				var topSpacer = new HBox();
				// The spacer takes the height of the skipped rows. For example, with first = 90
				// and a row height of 24, it is 2160 tall.
				topSpacer.HeightRequest = _x___x_x_x__xxx____xx__*first;
				_____x_x__x_x_x___xxxx.PackStart(topSpacer);
			}
			___x_xx__x___xx__x_(visible);
			if (first + length < ____x___x____x___x____x_) {
				var bottomSpacer = new HBox();
				// Rows after the window up to the total get the same treatment. For example, with
				// 1000 rows in total and the window ending at row 150, the spacer is 850 rows
				// tall.
				bottomSpacer.HeightRequest = _x___x_x_x__xxx____xx__*(____x___x____x___x____x_ - (first + length));
				_____x_x__x_x_x___xxxx.PackStart(bottomSpacer);
			}
		}
	}
}
