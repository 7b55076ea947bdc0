/*
 * Runs a query for a list of thoughts on a background thread and shows the result as a virtualized
 * list: only a window of rows is built, and spacer boxes stand in for the rows above and below it.
 * The handler picks a query by mode and tags each run with a fresh id. A newer run or the cancel
 * button sets a shared flag that makes an older run drop its result, and a live result is handed
 * to the UI thread. ShowThoughts stores the first page and the total count, UpdateVisibleRange
 * loads further pages as the top index moves, and LayoutFrom rebuilds the rows around a top index.
 * The number of rows that fit on screen must be known before any query runs, so the handler defers
 * itself until that number can be measured.
 */
using System;
using System.Linq;
using Xwt;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio.____xxxxx_x_x__x_x___;

namespace WelreLio._xxxxxx_x_x_____x______ {
    public partial class __xxxx___x_xxx___xx_____ : Xwt.VBox {

        public _______x_xx_xx_x___xxx_x _xx_x_xxxx__xx_xx_xxxx_x { get; private set; }

        /// <summary>
        /// Starts or restarts a query. It needs the on-screen row count first, then runs the query
        /// on a worker thread and shows the loading view while it waits.
        /// </summary>
        public void __x___x_x___xxx_xxxx__xx(object sender, System.EventArgs args) {
            if (!________x__x_xxxx_x_xx__._x__xx__xx_x___x___x_x || _x__x__x__xx__xxxxx__xx_) {
                return;
            }
            var brain = (_x_x_x__xx_xxxx_xx__x_xx)__x__xxx_x_x___x___x_xx_;
            // The two colours are read once per instance; the flag keeps later runs from reading
            // them again.
            if (!_xxxxx_____xxx__x_x_x) {
                _xxxxxx__x_xxx____x_xxx = DistribHelpers._xxx_xxxx__xxxx__x_x_x_(brain._x_x_xx_xx_x__x_____x_x_.____x__xx___x_xxxxx_xx_x._x_x_x__x__x_xx_x__x__x._xxx____xxxx_xxx_xx__);
                _x___xx_xx___x_xx_x_xx = DistribHelpers._xxx_xxxx__xxxx__x_x_x_(brain._x_x_xx_xx_x__x_____x_x_.____x__xx___x_xxxxx_xx_x._x_x_x__x__x_xx_x__x__x.__xx__xx__xx___xxxxxx_);
                _xxxxx_____xxx__x_x_x = true;
            }

            // A row count of zero means the view hasn't been measured yet. The callback derives
            // the count as screen height divided by row height, e.g. 600 / 20 gives 30 rows, then
            // reruns this handler with null arguments. If that throws, the exception is swallowed
            // and the count stays at zero. This run returns without querying.
            if (___x_x_xx__xxx_x___xxxx_ == 0) {
                DistribHelpers._x_x____x__xxx_xx_x_x__x(100, delegate {
                    try {
                        ___x_x_xx__xxx_x___xxxx_ = (int)(((Widget)__xx___x_x_xx__x___xxxx_).ScreenBounds.Height / _x_xxx_xxxx_x_______xxxx);
                        __x___x_x___xxx_xxxx__xx(null, null);
                    } catch {

                    }
                    return false;
                });
                return;
            }

            // Clears the flag a previous cancel or superseded run may have left set, so that this
            // run's result can be shown.
            _____x__x___xx_____x___x = false;
            _x_xxxx_____xx___x___xx = DistribHelpers._xxx_xxxx__xxxx__x_x_x_(brain.__xx_x___x__xxxxxxx__._x_x_x__x__x_xx_x__x__x.__x__xx__xx_x_____x__x__);
            __xx__xx__xxx_xxxxxxxx_ = DistribHelpers._xxx_xxxx__xxxx__x_x_x_(brain.__xx_x___x__xxxxxxx__._x_x_x__x__x_xx_x__x__x.___x_xxx___xxx__xx_x__x);
            ________x_x_____xx_xxx = DistribHelpers._xxx_xxxx__xxxx__x_x_x_(brain.___xx_x_xx____xxxx__x__x.__xx_xxx_x_x__xx_x_x);
            // The whole query runs off the UI thread, and the result only returns to the widgets
            // through Application.Invoke below.
            _x_____xxx__xxxxxx__xxx_ = new System.Threading.Thread(() => {
                ___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__ result = null;
                // Each run appends its own id. In the finally block, a run whose id is no longer
                // last in the list counts as superseded.
                System.Guid requestId = Guid.NewGuid();
                _x__x__x__xxx_x_xxx___xx.Add(requestId);
                try {
                    // MinValue passes through unchanged as the no-bound value, and other dates are
                    // turned to UTC. The end gets one extra day so the chosen end day is included
                    // in full, e.g. midnight at the start of a day becomes midnight at the start
                    // of the next.
                    DateTime from = __xx____xxx____xxxxxxxx == DateTime.MinValue ? DateTime.MinValue : __xx____xxx____xxxxxxxx.ToUniversalTime();
                    DateTime to = _xxx__x_xxxx_x__x_x__xx == DateTime.MinValue ? DateTime.MinValue : _xxx__x_xxxx_x__x_x__xx.ToUniversalTime() + TimeSpan.FromDays(1);

                    // Every query asks for the row count plus the buffer, so the first page covers
                    // the rows LayoutFrom can show below the top. Favorites takes no date range,
                    // and Chat adds two more fields and a timeout.
                    switch (_x__xxx_x___xxxxx___x__x) {
                        case _xx__x___x__xxx_xx_xxx_._xxx__x_xx__xxxxx_x_xx.Descendants:
                            result = brain._x__x_xxx_x_x___x_x__(
                                                                       __xx_xx_xx_x_x__x_x_x_xx,
                                                                       from,
                                                                       to,
                                                                       __xxxxxx_x_xx_xxxxx____x,
                                                                       ___x_x_xx__xxx_x___xxxx_ + __x_xxx_____xxx___x_x_xx,
                                                                       __x_x___x_xxxxxxx_xx_x_x,
                                                                       __xx___xx_x_xxxxx_x_xx,
                                                                       _xxx_xx_xx_x__xx_x____xx);
                            break;
                        case _xx__x___x__xxx_xx_xxx_._xxx__x_xx__xxxxx_x_xx.Ancestors:
                            result = brain._x_x_xx_xxxx__xxxx__xx_(
                                                                       __xx_xx_xx_x_x__x_x_x_xx,
                                                                       from,
                                                                       to,
                                                                       __xxxxxx_x_xx_xxxxx____x,
                                                                       ___x_x_xx__xxx_x___xxxx_ + __x_xxx_____xxx___x_x_xx,
                                                                       __x_x___x_xxxxxxx_xx_x_x,
                                                                       __xx___xx_x_xxxxx_x_xx,
                                                                       _xxx_xx_xx_x__xx_x____xx);
                            break;
                        case _xx__x___x__xxx_xx_xxx_._xxx__x_xx__xxxxx_x_xx.AncestorsOneLevel:
                            result = brain._xxx_x_xxx_xx____xxxxxx_(
                                                                       __xx_xx_xx_x_x__x_x_x_xx,
                                                                       from,
                                                                       to,
                                                                       __xxxxxx_x_xx_xxxxx____x,
                                                                       ___x_x_xx__xxx_x___xxxx_ + __x_xxx_____xxx___x_x_xx,
                                                                       __x_x___x_xxxxxxx_xx_x_x,
                                                                       __xx___xx_x_xxxxx_x_xx,
                                                                       _xxx_xx_xx_x__xx_x____xx);
                            break;
                        case _xx__x___x__xxx_xx_xxx_._xxx__x_xx__xxxxx_x_xx.Favorites:
                            result = brain._xxxxx_xx_x__x__x_x__xx_(
                                                                       __xx_xx_xx_x_x__x_x_x_xx,
                                                                       ___x_x_xx__xxx_x___xxxx_ + __x_xxx_____xxx___x_x_xx,
                                                                       __x_x___x_xxxxxxx_xx_x_x,
                                                                       __xx___xx_x_xxxxx_x_xx,
                                                                       _xxx_xx_xx_x__xx_x____xx);
                            break;
                        case _xx__x___x__xxx_xx_xxx_._xxx__x_xx__xxxxx_x_xx.Chat:
                            // The text is read as seconds, e.g. a parsed 5 is passed on as 5000
                            // milliseconds.
                            int timeout = -1;
                            if (int.TryParse(_x_x_xxx___xxx_xx__xx_x_, out timeout)) {
                                timeout = timeout * 1000;
                            }
                            result = brain._x_xx_xx_xxxxx_xx___xx__(
                                                                       __xx_xx_xx_x_x__x_x_x_xx,
                                                                       ___x_xxxx_xx_xx_x__x_x_x,
                                                                       __xx_x_x_xx____x_xxxx_,
                                                                       timeout,
                                                                       from,
                                                                       to,
                                                                       __xxxxxx_x_xx_xxxxx____x,
                                                                       ___x_x_xx__xxx_x___xxxx_ + __x_xxx_____xxx___x_x_xx,
                                                                       __x_x___x_xxxxxxx_xx_x_x,
                                                                       __xx___xx_x_xxxxx_x_xx,
                                                                       _xxx_xx_xx_x__xx_x____xx);

                            break;
                        case _xx__x___x__xxx_xx_xxx_._xxx__x_xx__xxxxx_x_xx.DescendantsOutOfFolder:
                            result = brain._____xx___x___xxx_xxx_xx(
                                                                       __xx_xx_xx_x_x__x_x_x_xx,
                                                                       from,
                                                                       to,
                                                                       __xxxxxx_x_xx_xxxxx____x,
                                                                       ___x_x_xx__xxx_x___xxxx_ + __x_xxx_____xxx___x_x_xx,
                                                                       __x_x___x_xxxxxxx_xx_x_x,
                                                                       __xx___xx_x_xxxxx_x_xx,
                                                                       _xxx_xx_xx_x__xx_x____xx);
                            break;
                        case _xx__x___x__xxx_xx_xxx_._xxx__x_xx__xxxxx_x_xx.AncestorsOutOfFolder:
                            result = brain.___xxxxxxx_x_xx__xx__xxx(
                                                                       __xx_xx_xx_x_x__x_x_x_xx,
                                                                       from,
                                                                       to,
                                                                       __xxxxxx_x_xx_xxxxx____x,
                                                                       ___x_x_xx__xxx_x___xxxx_ + __x_xxx_____xxx___x_x_xx,
                                                                       __x_x___x_xxxxxxx_xx_x_x,
                                                                       __xx___xx_x_xxxxx_x_xx,
                                                                       _xxx_xx_xx_x__xx_x____xx);
                            break;
                        default:
                            // new List copies each id collection, so the query gets its own lists
                            // rather than the fields themselves.
                            var secondIds = new System.Collections.Generic.List<Guid>(___xxx__xxxxxxxx_xx_xx_x);
                            var thirdIds = new System.Collections.Generic.List<Guid>(_x_x_xxxx__xx_____x_);
                            var firstIds = new System.Collections.Generic.List<Guid>(___x_x_xx___x__xx____xx);
                            result = brain._xx_x_xxxx_xx_x__x__xx_x(
                                                                       __xx_xx_xx_x_x__x_x_x_xx,
                                                                       firstIds,
                                                                       secondIds,
                                                                       thirdIds,
                                                                       from,
                                                                       to,
                                                                       __xxxxxx_x_xx_xxxxx____x,
                                                                       ___x_x_xx__xxx_x___xxxx_ + __x_xxx_____xxx___x_x_xx,
                                                                       __x_x___x_xxxxxxx_xx_x_x,
                                                                       __xx___xx_x_xxxxx_x_xx,
                                                                       _xxx_xx_xx_x__xx_x____xx);
                            break;
                    }
                } catch {
                    // A failure is rethrown only while the run is still live; once the run has
                    // been cancelled or superseded, the error ends the thread quietly.
                    if (!_____x__x___xx_____x___x) {
                        throw;
                    }
                } finally {
                    // Runs even after an exception, so an older run marks itself stale whatever
                    // way it ended.
                    if (_x__x__x__xxx_x_xxx___xx.Last() != requestId)
                        _____x__x___xx_____x___x = true;
                }

                // A cancelled or superseded run never touches the UI.
                if (_____x__x___xx_____x___x) {
                    return;
                }

                Xwt.Application.Invoke(
                    delegate {
                        // The flag and disposal are checked again on the UI thread, because a
                        // cancel or disposal may happen while the call is queued.
                        if (this.IsDisposed || _____x__x___xx_____x___x) {
                            return;
                        }
                        __xx___x_x_xx__x___xxxx_.BackgroundColor = ________x_x_____xx_xxx;
                        _x____x_____x__x__x.BackgroundColor = ________x_x_____xx_xxx;

                        ShowThoughts(result);
                    }, true);
            });
            // As a background thread, the worker does not keep the process alive after the app
            // closes.
            _x_____xxx__xxxxxx__xxx_.IsBackground = true;
            _x_____xxx__xxxxxx__xxx_.Start();

            // The loading view replaces the container's rows right after the worker starts.
            // ShowThoughts later swaps it for the result.
            ShowLoadingIndicator();
        }

        /// <summary>
        /// Replaces the loaded rows with the result's first page and total count, and resets the
        /// top index to 0. It then writes the count into the summary label, puts the row container
        /// back as the scroll content and lays out from row 0.
        /// </summary>
        private void ShowThoughts(___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__ result) {
            var brain = (_x_x_x__xx_xxxx_xx__x_xx)__x__xxx_x_x___x___x_xx_;
            _x_x___x_x_x_x_x___x____.Clear();
            __x_xxxxx_______xx_xx_x_ = 0;
            __x_x_x_x__xxx___xx_xxx_ = result.___xxx_xx_xx_xx_x___x___;
            // The loaded list now holds only the first page; UpdateVisibleRange appends later
            // pages to it by offset.
            _x_x___x_x_x_x_x___x____ = brain.__xx_x_xx__xx_____xx(result.___xxxx_x_x_xxxx__x__x__, true).Thoughts;

            _x_____xxxxx_x_x_x_xx_x_.Text = __x_x_x_x__xxx___xx_xxx_.ToString(__xxxx_x_x__x_______x___("j\u001B", "")) + __xxxx_x_x__x_______x___("O", "") + _xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("\u001E6*\u000E\u001A\u001BX/áûýëÔ", "äïÛ\u009B"), 0, false);
            __xx___x_x_xx__x___xxxx_.Content = (Widget)_x____x_____x__x__x;
            LayoutFrom(0);
        }

        /// <summary>
        /// Empties the row container and fills it with a loading label and a cancel button in a row
        /// of their own.
        /// </summary>
        private void ShowLoadingIndicator() {
            __xx___x_x_xx__x___xxxx_.BackgroundColor = ________x_x_____xx_xxx;
            _x____x_____x__x__x.BackgroundColor = ________x_x_____xx_xxx;

            ____xx___x_x__xxxxx_xx__.___xxxxxxxxx__x___x_x_x(_x____x_____x__x__x);

            var labelText = _xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("ôÈÄÔ°½þ\u009E°µ\u009E\u009C\u009Dplcd", "\u000B\u0018ï\u0093_\\82ù²Qw"), 0, false);
            // Chat runs get extra text appended to the loading label.
            if (_xx_x____xxxxxx_________ == _xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__.Chat)
                labelText = labelText + __xxxx_x_x__x_______x___("ß", "M;:\u0013") + __xxxx_x_x__x_______x___("'", "") + _xxxx_x_x__xx_x___x____.GetText("xwt_thoughtview_window.loading", 0, false);

            var loadingLabel = new __x_xx_x_x__xxxxxxxx___x(labelText);
            loadingLabel.TextColor = _x_xxxx_____xx___x___xx;
            loadingLabel.Margin = 10;
            _x____x_____x__x__x.PackStart(loadingLabel);

            var cancelButton = new ___x__xxxx_x_x___xxx_xx_(_xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("ÿ±¿¦¶\u008EÉ\u00AD\u0094\u0092gn~", ""), 0, false));
            cancelButton.Margin = 10;
            var buttonRow = new HBox();
            buttonRow.PackStart(cancelButton);
            _x____x_____x__x__x.PackStart(buttonRow);
            // Cancel sets the flag first, so the worker drops its result even if Abort doesn't
            // stop it. It then aborts a live thread, ignoring any error from Abort, drops the
            // reference and empties the container.
            cancelButton.Clicked += delegate(object sender, System.EventArgs args) {
                _____x__x___xx_____x___x = true;
                if (_x_____xxx__xxxxxx__xxx_ != null && _x_____xxx__xxxxxx__xxx_.IsAlive) {
                    try {
                        _x_____xxx__xxxxxx__xxx_.Abort();
                    } catch { } finally {
                        _x_____xxx__xxxxxx__xxx_ = null;
                    }
                }
                ____xx___x_x__xxxxx_xx__.___xxxxxxxxx__x___x_x_x(_x____x_____x__x__x);
            };
        }

        /// <summary>
        /// Moves the row window to the current top index, loading more rows from the brain only
        /// when the window runs past the loaded ones.
        /// </summary>
        private void UpdateVisibleRange() {
            var brain = (_x_x_x__xx_xxxx_xx__x_xx)__x__xxx_x_x___x___x_xx_;
            // A negative top index is treated as 0.
            int top = Math.Max(__x_xxxxx_______xx_xx_x_, 0);
            // Skips work while the top stays strictly within one buffer of the last laid-out top
            // and the row count is unchanged, e.g. with a buffer of 10 and a last top of 40, tops
            // 31 to 49 do nothing.
            if (top > _xxx____x__xx________xx - __x_xxx_____xxx___x_x_xx && top < _xxx____x__xx________xx + __x_xxx_____xxx___x_x_xx && _x_x___xx___x_x_xxxxxx_x == ___x_x_xx__xxx_x___xxxx_) {
                return;
            }
            // Records the row count so the next call can tell whether it changed.
            _x_x___xx___x_x_xxxxxx_x = ___x_x_xx__xxx_x___xxxx_;
            // If the loaded rows already cover the window plus the buffer, the rows are only
            // relaid out.
            if (top + ___x_x_xx__xxx_x___xxxx_ + __x_xxx_____xxx___x_x_xx <= _x_x___x_x_x_x_x___x____.Count) {
                LayoutFrom(top); /* Just slide */
            } else if (top + ___x_x_xx__xxx_x___xxxx_ + __x_xxx_____xxx___x_x_xx <= __x_x_x_x__xxx___xx_xxx_) {
                /* Get more in the direction we are sliding */
                int count = Math.Max(top + ___x_x_xx__xxx_x___xxxx_ + __x_xxx_____xxx___x_x_xx - _x_x___x_x_x_x_x___x____.Count, ___x_x_xx__xxx_x___xxxx_ + __x_xxx_____xxx___x_x_xx);
                // Loads at least one window plus buffer from the end of the loaded rows. For
                // example, with 20 visible rows, a buffer of 10, 30 loaded rows and a top of 15,
                // 45 rows are needed, so count is max(15, 30) = 30 and rows 30 to 59 are added.
                var page = brain.___x_x_xx__x_xx_x_xxx__(__xx_xx_xx_x_x__x_x_x_xx, _x_x___x_x_x_x_x___x____.Count, count);
                _x_x___x_x_x_x_x___x____.AddRange(page.Thoughts);
                LayoutFrom(top);
            } else {
                // The window would pass the end of the list, so every remaining row is loaded, up
                // to the total count.
                if (_x_x___x_x_x_x_x___x____.Count < __x_x_x_x__xxx___xx_xxx_) {
                    var rest = brain.___x_x_xx__x_xx_x_xxx__(__xx_xx_xx_x_x__x_x_x_xx, _x_x___x_x_x_x_x___x____.Count, __x_x_x_x__xxx___xx_xxx_ - _x_x___x_x_x_x_x___x____.Count);
                    _x_x___x_x_x_x_x___x____.AddRange(rest.Thoughts);
                }
                // The top is pinned so the last rows fill the view, e.g. 100 total rows and 30
                // visible give a top of 70.
                LayoutFrom((__x_x_x_x__xxx___xx_xxx_ - ___x_x_xx__xxx_x___xxxx_));
            }
        }

        private void LayoutFrom(int topIndex) {
            // Stored as the reference top for UpdateVisibleRange's skip check.
            _xxx____x__xx________xx = topIndex;
            // Rows start one buffer above the top, clamped at 0, and the count is capped by the
            // rows actually loaded. For example, a top of 40 with a buffer of 10 gives first = 30.
            int first = Math.Max(topIndex - __x_xxx_____xxx___x_x_xx, 0);
            int count = Math.Min(___x_x_xx__xxx_x___xxxx_ + ___xx_xxxx__x_xx___x, _x_x___x_x_x_x_x___x____.Count - first);
            var shown = _x_x___x_x_x_x_x___x____.GetRange(first, count);
            // The container is emptied before repacking, so no rows from the old window stay in
            // it.
            ____xx___x_x__xxxxx_xx__.___xxxxxxxxx__x___x_x_x(_x____x_____x__x__x);
            // Once cancelled, the container stays empty.
            if (_____x__x___xx_____x___x) {
                return;
            }
            // The top spacer takes the height of the rows skipped above, e.g. 30 rows of 20 gives
            // 600. This keeps the scroll position in line with row indexes.
            if (first > 0) {
                var topSpacer = new HBox();
                topSpacer.HeightRequest = _x_xxx_xxxx_x_______xxxx * first;
                _x____x_____x__x__x.PackStart(topSpacer);
            }
            // Only the rows in the window are built as widgets.
            ____x____xx_xx_xx__x_xx_(shown);

            // The bottom spacer covers the rows after the window out of the total, loaded or not.
            // For example, 100 total rows with first 30 and count 40 leaves 30 rows of space, so
            // the scroll range always matches the full total.
            if (first + count < __x_x_x_x__xxx___xx_xxx_) {
                var bottomSpacer = new HBox();
                bottomSpacer.HeightRequest = _x_xxx_xxxx_x_______xxxx * (__x_x_x_x__xxx___xx_xxx_ - (first + count));
                _x____x_____x__x__x.PackStart(bottomSpacer);
            }
        }
    }
}
