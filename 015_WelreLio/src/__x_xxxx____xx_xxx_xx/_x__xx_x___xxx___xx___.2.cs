/*
 * Runs a report query for a panel on a background thread and shows the results as a virtualized
 * list. The handler first works out how many rows fit on the screen. It then starts a worker
 * thread that picks a client query by report kind, while the panel shows a loading message with a
 * cancel button. A shared cancel flag and a shared list of request ids let a cancel, or a newer
 * request, drop a result before it reaches the UI thread. Results go into a growing cache that is
 * paged in from the client on scroll, and only a window of rows is rendered, between spacers sized
 * to the rows left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xwt;
using BrainClient = WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_;
using Reports = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using Results = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
// using Localization = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx; (joined: the global alias Localization names the built class WelreLio.___xx_xxx_________xx_x__.Localization)

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public partial class _x__xx_x___xxx___xx___ : VBox
    {
        public void __xx_xxxxx____xx_xxx_xx_(object sender, EventArgs e) {
            if (!___x_x___x__xx_xxxxx.__xxx__xxx______xxx_x__ || __xxxxx_x_xx_xxxxx___x_x) return;
            // The two colors are derived from client settings only on the first call; the flag
            // keeps later calls from deriving them again.
            if (!_xxx_xx__xx___xx__x_x__) {
                __________x_____xxx_xxxx = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(((BrainClient)_x_x__xxx___xxxx___xxxx)._x_x_xxx__xx__xx__x_xxx_._x__x_____xx_xx__xxxxx.____xxxxx_xxx_x_____x_x_.____x___x_xx_x_xx___x_xx);
                __x___x_xxxx__x_xx__xx_ = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(((BrainClient)_x_x__xxx___xxxx___xxxx)._x_x_xxx__xx__xx__x_xxx_._x__x_____xx_xx__xxxxx.____xxxxx_xxx_x_____x_x_._x_______x____x_xxxx__x);
                _xxx_xx__xx___xx__x_x__ = true;
            }
            // A row count of zero means the fitting count is not known yet. The work is deferred
            // by 100 ms, the count is set to screen height divided by row height, and the handler
            // calls itself again with null arguments. For example, a height of 1080 with 24-pixel
            // rows gives 45. Exceptions in the deferred step are swallowed, and a height below one
            // row leaves the count at 0, so the recall defers again.
            if (_x_xxxxxx__x_x_xxx_xxxx_ == 0) {
                ______x__x_xxx_x____x_.__x_x__x_x_x_x__xxxx__x_(100, () =>
                {
                    try
                    {
                        _x_xxxxxx__x_x_xxx_xxxx_ = (int)(__xx__x___x__xx_xxxxxx__.ScreenBounds.Height / (double)_x_xx__x_x__xx_______xx_);
                        __xx_xxxxx____xx_xxx_xx_(null, null);
                    }
                    catch (Exception) { }
                    return false;
                });
                return;
            }
            // Clearing the flag re-arms it for this run; the cancel button, a superseded request,
            // the worker and ShowRange all read it.
            _x_xx_xxxxx_x__xxx__x___ = false;
            _xxx_x__x__x_xx_xx_xxx_x = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(((BrainClient)_x_x__xxx___xxxx___xxxx)._xx_______xxx_xxxx___x.____xxxxx_xxx_x_____x_x_._x_x_x___xx_x__x_x_x__x);
            _x_x_x_x___x____x___xxx_ = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(((BrainClient)_x_x__xxx___xxxx___xxxx)._xx_______xxx_xxxx___x.____xxxxx_xxx_x_____x_x_.______xxx___x_x_x__xx_x);
            __x_____x__xxx__xx___ = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(((BrainClient)_x_x__xxx___xxxx___xxxx)._xx_x_x___x_xxxx__xxx__._____xx_xx_x_x___xx__xxx);
            __xx_xx_xx_x_x____x___xx = new Thread(() =>
            {
                Results._x_____x____xxx__x____x_ result = null;
                // Each run adds its own id to the shared list. In finally, a run whose id is no
                // longer last has been overtaken by a later call, so it sets the cancel flag and
                // its result is dropped.
                var requestId = Guid.NewGuid();
                ____xxx_x______x_x__xx__.Add(requestId);
                try
                {
                    // MinValue means no bound and is passed unchanged. Other bounds are converted
                    // to UTC, and the end gets one day added so the whole end date is included.
                    var from = __x__xx__xx_xx____x___x == DateTime.MinValue ? DateTime.MinValue : __x__xx__xx_xx____x___x.ToUniversalTime();
                    var to = _x_x__x_x_x__________xx == DateTime.MinValue ? DateTime.MinValue : _x_x__x_x_x__________xx.ToUniversalTime() + TimeSpan.FromDays(1);
                    var brain = (BrainClient)_x_x__xxx___xxxx___xxxx;
                    switch (___x____xx_xxxxx__x_____)
                    {
                        case Reports._xxxx_xx_x_x_x_x___x__x_.Created:
                            // The page size asked for is the visible row count plus the extra-row
                            // margin. The last three arguments are the same in every case.
                            result = brain._xx_x________xx___x___xx(__xx_x_xx_x_____xxxx__x_, from, to, _xx__xx__xx____x__xx_, _x_xxxxxx__x_x_xxx_xxxx_ + _xxx______xxxx__xx_xx___, ____xxxxx_xx__xx__xxx_x, __xx_____xx___x_x_xx_x__, _x_x___x_xx_xx__xxxxxxxx); break;
                        case Reports._xxxx_xx_x_x_x_x___x__x_.Modified:
                            result = brain.__x___x__x__xxxx_xxxx_(__xx_x_xx_x_____xxxx__x_, from, to, _xx__xx__xx____x__xx_, _x_xxxxxx__x_x_xxx_xxxx_ + _xxx______xxxx__xx_xx___, ____xxxxx_xx__xx__xxx_x, __xx_____xx___x_x_xx_x__, _x_x___x_xx_xx__xxxxxxxx); break;
                        case Reports._xxxx_xx_x_x_x_x___x__x_.Visited:
                            result = brain.__x___xxxxxx____x_xxxxxx(__xx_x_xx_x_____xxxx__x_, from, to, _xx__xx__xx____x__xx_, _x_xxxxxx__x_x_xxx_xxxx_ + _xxx______xxxx__xx_xx___, ____xxxxx_xx__xx__xxx_x, __xx_____xx___x_x_xx_x__, _x_x___x_xx_xx__xxxxxxxx); break;
                        case Reports._xxxx_xx_x_x_x_x___x__x_.Orphaned:
                            // This kind takes no date range.
                            result = brain._x___xx___xxx__x_xx___xx(__xx_x_xx_x_____xxxx__x_, _x_xxxxxx__x_x_xxx_xxxx_ + _xxx______xxxx__xx_xx___, ____xxxxx_xx__xx__xxx_x, __xx_____xx___x_x_xx_x__, _x_x___x_xx_xx__xxxxxxxx); break;
                        case Reports._xxxx_xx_x_x_x_x___x__x_.Search:
                            // The timeout text is read as whole seconds and scaled to
                            // milliseconds.
                            int timeout = -1;
                            if (int.TryParse(_xx_x___xx_x__x_xx_xx_x, out timeout))
                                timeout *= 1000;
                            result = brain._xxxxx_x__x_x_xx_x__x__(__xx_x_xx_x_____xxxx__x_, _x___xxxx_x__xx__xx_x_, ___x___x_xxxxxxx_x____, timeout, from, to, _xx__xx__xx____x__xx_, _x_xxxxxx__x_x_xxx_xxxx_ + _xxx______xxxx__xx_xx___, ____xxxxx_xx__xx__xxx_x, __xx_____xx___x_x_xx_x__, _x_x___x_xx_xx__xxxxxxxx); break;
                        case Reports._xxxx_xx_x_x_x_x___x__x_.Forgotten:
                            result = brain.__x___xx___x_xxx_xx_xx(__xx_x_xx_x_____xxxx__x_, from, to, _xx__xx__xx____x__xx_, _x_xxxxxx__x_x_xxx_xxxx_ + _xxx______xxxx__xx_xx___, ____xxxxx_xx__xx__xxx_x, __xx_____xx___x_x_xx_x__, _x_x___x_xx_xx__xxxxxxxx); break;
                        case Reports._xxxx_xx_x_x_x_x___x__x_.Archived:
                            result = brain._x_xx____xx_xx_______x_(__xx_x_xx_x_____xxxx__x_, from, to, _xx__xx__xx____x__xx_, _x_xxxxxx__x_x_xxx_xxxx_ + _xxx______xxxx__xx_xx___, ____xxxxx_xx__xx__xxx_x, __xx_____xx___x_x_xx_x__, _x_x___x_xx_xx__xxxxxxxx); break;
                        default:
                            // The three id collections are copied into new lists before they are
                            // passed to the client.
                            var typeIds = new List<Guid>(__xxx____xxxx_x_x___xx);
                            var tagIds = new List<Guid>(___x____xxx_x_x___x_x_x);
                            var includedIds = new List<Guid>(_xxxx_xxx___x__x_____);
                            result = brain.____x__xxx____x______xx(__xx_x_xx_x_____xxxx__x_, includedIds, typeIds, tagIds, from, to, _xx__xx__xx____x__xx_, _x_xxxxxx__x_x_xxx_xxxx_ + _xxx______xxxx__xx_xx___, ____xxxxx_xx__xx__xxx_x, __xx_____xx___x_x_xx_x__, _x_x___x_xx_xx__xxxxxxxx); break;
                    }
                }
                catch (Exception) { if (!_x_xx_xxxxx_x__xxx__x___) throw; }
                finally { if (____xxx_x______x_x__xx__.Last() != requestId) _x_xx_xxxxx_x__xxx__x___ = true; }
                // An exception is rethrown on the worker thread unless the run was cancelled. A
                // cancelled or superseded run returns here without touching the UI.
                if (_x_xx_xxxxx_x__xxx__x___) return;
                Application.Invoke(() =>
                {
                    // Checked again on the UI thread, because a cancel or disposal can happen
                    // between posting this callback and running it.
                    if (IsDisposed || _x_xx_xxxxx_x__xxx__x___) return;
                    __xx__x___x__xx_xxxxxx__.BackgroundColor = __x_____x__xxx__xx___;
                    ___xxx_x__xx____x_xxxx_x.BackgroundColor = __x_____x__xxx__xx___;
                    ShowResult(result);
                }, true);
            });
            __xx_xx_xx_x_x____x___xx.IsBackground = true;
            __xx_xx_xx_x_x____x___xx.Start();
            // The loading view is built right after the thread starts; ShowResult later replaces
            // it with the rows.
            ShowLoading();
        }

        /// <summary>
        /// Resets the cache and scroll index, then takes the total from the result and converts its
        /// first page into the cache. It writes the count label, puts the list box back as scroll
        /// content, and renders from row 0.
        /// </summary>
        private void ShowResult(Results._x_____x____xxx__x____x_ result) {
            _xxx___x_xx_xxx__x_xx.Clear();
            _x_x_xxxxxx_xxxx_x__xx = 0;
            __xx__x_x_x_x_xxx_xxx__x = result._x_____xx_x_x______x_xx;
            _xxx___x_xx_xxx__x_xx = ((BrainClient)_x_x__xxx___xxxx___xxxx)._x____xxxxx___xxxxxxx__x(result.__xxx_x__x____x_xx_____, true).Thoughts;
            __x_xxxx__x_xxxx__xxx.Text = __xx__x_x_x_x_xxx_xxx__x.ToString(_xx__x___x_xx_xxx__xx_("°6", "")) + _xx__x___x_xx_xxx__xx_("\u0091", "~\u0095\u000F\u008Ea®ä*\u000BQ¤Í»") + Localization.GetText(_xx__x___x_xx_xxx__xx_("UkesQ^\u001FjZ6\"&/", "q1\u0010T$Mv«CÄÐ"), 0, false);
            __xx__x___x__xx_xxxxxx__.Content = ___xxx_x__xx____x_xxxx_x;
            ShowRange(0);
        }

        private void ShowLoading()
        {
            __xx__x___x__xx_xxxxxx__.BackgroundColor = __x_____x__xxx__xx___;
            ___xxx_x__xx____x_xxxx_x.BackgroundColor = __x_____x__xxx__xx___;

            // The box is cleared before the message and button are packed, so an earlier view does
            // not stay above them.
            _x__x_x_xx__xxxxxx_xxx_.___x_______x___xxx____x_(___xxx_x__xx____x_xxxx_x);

            var message = Localization.GetText(_xx__x___x_xx_xxx__xx_("çÙ³¥£¬ñ¯\u0083¤\u0089lmc}lU", "Ø+Ù×êjAîm<"), 0, false);
            // Search reports get an extra localized note appended to the message.
            if (_x__x__x____x______x__ == Reports._x__x_xxxx_____xxxxx_x_x.Search) message +=
                _xx__x___x_xx_xxx__xx_("\u000C", "") + _xx__x___x_xx_xxx__xx_("ä", "ítY3dì") + Localization.GetText(_xx__x___x_xx_xxx__xx_("", "5ÍVì~µaò»2#ª\u0015"), 0, false);
            Label messageLabel = new _x___xx__x_xx_____(message) { TextColor = _xxx_x__x__x_xx_xx_xxx_x, Margin = 10 };
            ___xxx_x__xx____x_xxxx_x.PackStart(messageLabel);

            // cancel button
            Button cancelButton = new _x_xx__xxxxxx_x_x_x_xx_x(Localization.GetText(_xx__x___x_xx_xxx__xx_("®\u0086\u008Evf~9]DBP_-", ""), 0, false)) { Margin = 10 };
            var buttonBox = new HBox();
            buttonBox.PackStart(cancelButton);
            ___xxx_x__xx____x_xxxx_x.PackStart(buttonBox);
            // Cancel sets the flag before aborting, so the worker's catch does not rethrow and its
            // UI callback returns early. The thread reference is cleared in finally whether Abort
            // succeeds or throws.
            cancelButton.Clicked += (sender, args) =>
            {
                _x_xx_xxxxx_x__xxx__x___ = true;
                if (__xx_xx_xx_x_x____x___xx != null && __xx_xx_xx_x_x____x___xx.IsAlive)
                    try
                    {
                        __xx_xx_xx_x_x____x___xx.Abort();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        __xx_xx_xx_x_x____x___xx = null;
                    }
                _x__x_x_xx__xxxxxx_xxx_.___x_______x___xxx____x_(___xxx_x__xx____x_xxxx_x);
            };
        }

        /// <summary>
        /// Maps the scroll index to a rendered window, fetching more rows from the client when the
        /// cache does not reach far enough.
        /// </summary>
        private void UpdateVisibleRange() {
            var start = Math.Max(_x_x_xxxxxx_xxxx_x__xx, 0);
            // No re-render while start stays strictly within one extra-row margin of the last
            // shown index and the row count is unchanged; small scrolls reuse the current window.
            if (start > _____xx_x_x______xxx_ - _xxx______xxxx__xx_xx___ && start < _____xx_x_x______xxx_ + _xxx______xxxx__xx_xx___ && __xx________xxx___x_x_ == _x_xxxxxx__x_x_xxx_xxxx_) return;
            __xx________xxx___x_x_ = _x_xxxxxx__x_x_xxx_xxxx_;
            if (start + _x_xxxxxx__x_x_xxx_xxxx_ + _xxx______xxxx__xx_xx___ <= _xxx___x_xx_xxx__x_xx.Count) {
                ShowRange(start);
                return;
            }
            // Take 20 rows, a margin of 5, 50 cached rows, 200 in total and a start of 40. The
            // window needs 65 rows, which is at most 200, so count = max(65 - 50, 25) = 25 and
            // rows 50 to 74 are fetched and appended.
            if (start + _x_xxxxxx__x_x_xxx_xxxx_ + _xxx______xxxx__xx_xx___ <= __xx__x_x_x_x_xxx_xxx__x) {
                var count = Math.Max(start + _x_xxxxxx__x_x_xxx_xxxx_ + _xxx______xxxx__xx_xx___ - _xxx___x_xx_xxx__x_xx.Count, _x_xxxxxx__x_x_xxx_xxxx_ + _xxx______xxxx__xx_xx___);
                var page = ((BrainClient)_x_x__xxx___xxxx___xxxx).____x__x_x__xx_x_x_xxx_x(__xx_x_xx_x_____xxxx__x_, _xxx___x_xx_xxx__x_xx.Count, count);
                _xxx___x_xx_xxx__x_xx.AddRange(page.Thoughts);
                ShowRange(start);
                return;
            }
            // Near the end, every remaining row is loaded and the last screenful is shown.
            if (_xxx___x_xx_xxx__x_xx.Count < __xx__x_x_x_x_xxx_xxx__x) {
                var rest = ((BrainClient)_x_x__xxx___xxxx___xxxx).____x__x_x__xx_x_x_xxx_x(__xx_x_xx_x_____xxxx__x_, _xxx___x_xx_xxx__x_xx.Count, __xx__x_x_x_x_xxx_xxx__x - _xxx___x_xx_xxx__x_xx.Count);
                _xxx___x_xx_xxx__x_xx.AddRange(rest.Thoughts);
            }
            ShowRange(__xx__x_x_x_x_xxx_xxx__x - _x_xxxxxx__x_x_xxx_xxxx_);
        }

        /// <summary>
        /// Renders cached rows from one margin above the index. With index 30, margin 5, 20 rows, a
        /// second buffer of 10, 100 cached rows, 200 in total and 24-pixel rows, first = 25 and
        /// count = 30. The top spacer is 600 pixels and the bottom spacer is 24 × 145 = 3480
        /// pixels.
        /// </summary>
        private void ShowRange(int index) {
            _____xx_x_x______xxx_ = index;
            var first = Math.Max(index - _xxx______xxxx__xx_xx___, 0);
            var count = Math.Min(_x_xxxxxx__x_x_xxx_xxxx_ + _xx_x______xx_x__x_x__x_, _xxx___x_xx_xxx__x_xx.Count - first);
            var visible = _xxx___x_xx_xxx__x_xx.GetRange(first, count);
            _x__x_x_xx__xxxxxx_xxx_.___x_______x___xxx____x_(___xxx_x__xx____x_xxxx_x);
            // A cancelled run stops after the clear, which leaves the box empty.
            if (_x_xx_xxxxx_x__xxx__x___) return;
            if (first > 0) {
                var topSpacer = new HBox();
                // The spacers stand in for rows that are not rendered, so the scroll height and
                // position match the full result list.
                topSpacer.HeightRequest = _x_xx__x_x__xx_______xx_ * first;
                ___xxx_x__xx____x_xxxx_x.PackStart(topSpacer);
            }
            _xx_xx_xxxxxxx___xx_x(visible);
            if (first + count < __xx__x_x_x_x_xxx_xxx__x) {
                var bottomSpacer = new HBox();
                bottomSpacer.HeightRequest = _x_xx__x_x__xx_______xx_ * (__xx__x_x_x_x_xxx_xxx__x - (first + count));
                ___xxx_x__xx____x_xxxx_x.PackStart(bottomSpacer);
            }
        }

        public ___xx___xx__xx_xx__x__x __xxx_____xxx_x_____x___ { get; private set; }
    }
}
