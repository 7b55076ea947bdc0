/*
 * Shows a virtualized list of thoughts matching the panel's current filter, loading them page by
 * page as the user scrolls. RefreshResults measures how many rows fit, then runs the chosen query
 * on a background thread and shows a loading view with a cancel button. The worker posts its
 * result back to the UI thread, where ShowResults resets paging and draws the first page.
 * UpdateVisibleRange fetches further pages on demand, and ShowThoughtsFrom rebuilds the box with
 * spacers standing in for rows outside the window. A shared cancel flag and a list of request ids,
 * compared against the latest entry, keep stale or cancelled results from being shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xwt;

namespace WelreLio.Interface.Thoughts
{
    public partial class RelatedThoughtsPanel : VBox
    {
        /// <summary>
        /// Has an event-handler signature so it can be wired to change events, and is also
        /// re-entered with null arguments from the measuring timeout below.
        /// </summary>
        public void RefreshResults(object sender, EventArgs e)
        {
            // Nothing is refreshed while the static condition is false or the instance flag is
            // set.
            if (!____x_____x_x_x_xxxxxxxx.__xxx_xx__x_xxxx_xx || _xxxxxxx_xx_x_x_xx__x)
            {
                return;
            }
            // One-time setup: the flag makes later calls skip these two lookups.
            if (!_x_x_xx___x_xxxxx_xxx__x)
            {
                _x__xxxx_____xxx__xx___ = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(___x_xx_xx__x___xx_.__x____x__xxx__xx_x__x_.____x__x___x_x_xxx_x__xx._x___x_x_xx___x_x___x.___xxxx__x____x_xx______);
                _x_xx__xx__xx_x__xx___ = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(___x_xx_xx__x___xx_.__x____x__xxx__xx_x__x_.____x__x___x_x_xxx_x__xx._x___x_x_xx___x_x___x._xxx_____x_x_x_xx__x);
                _x_x_xx___x_xxxxx_xxx__x = true;
            }
            // A row count of zero means it has not been measured yet, so the query is deferred
            // rather than asking for zero rows.
            if (__x_x___xx_x__x___x____x == 0)
            {
                // The visible row count is only known once the scroll view has been laid out.
                _xx_x_x______x____xx__.TimeoutInvoke(100, new Func<bool>(() =>
                {
                    try
                    {
                        // Each row is taken as 20 pixels, so a view 400 pixels high gives 20 rows.
                        // Returning false below makes the timeout fire only once, and any failure
                        // is swallowed.
                        __x_x___xx_x__x___x____x = (int)(__xx______x__x__xx__x__x.ScreenBounds.Height / 20d);
                        RefreshResults(null, null);
                    }
                    catch (Exception)
                    {
                    }
                    return false;
                }));
                return;
            }
            // The cancel flag is cleared before the worker starts, so a new request is not treated
            // as cancelled from the outset.
            __x_x__x__xx_xxx__xx__x = false;
            // These values are read on the calling thread before the worker exists. ShowLoading
            // uses the first as the message colour, and both ShowLoading and the worker's UI
            // callback use the third as background.
            ___xxxx__xx_x_xxx_xx__ = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(___x_xx_xx__x___xx_._xx___x____xxx_xxx__x._x___x_x_xx___x_x___x.__xx_xx_x__x_xxxx_x__x_x);
            __xxxx_xxxx_x__x__xxxx_ = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(___x_xx_xx__x___xx_._xx___x____xxx_xxx__x._x___x_x_xx___x_x___x._x___x_x_xx__xx__xx_);
            _xxxxxx_xx__x__xx_x_x_x_ = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(___x_xx_xx__x___xx_.Selection._____xxxxxx__x___xx_x__);
            ____x__x_x____xxx_____x = new Thread(() =>
            {
                // Each run appends a fresh id to the shared list; the finally block compares it
                // with the list's last entry to detect that a newer run has begun.
                WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx result = null;
                Guid requestId = Guid.NewGuid();
                __________x__xxxxxx_____.Add(requestId);
                try
                {
                    // DateTime.MinValue means no bound and is passed through unchanged. The upper
                    // date gets one extra day, so a bound of the 5th covers everything up to the
                    // start of the 6th, making the end date inclusive.
                    DateTime from = ____x_xxxx__x_xx__x__x_x == DateTime.MinValue ? DateTime.MinValue : ____x_xxxx__x_xx__x__x_x.ToUniversalTime();
                    DateTime to = __x__x_xx_xxxx_xxx___xxx == DateTime.MinValue ? DateTime.MinValue : __x__x_xx_xxxx_xxx___xxx.ToUniversalTime() + TimeSpan.FromDays(1d);
                    // Each query asks for the visible row count plus the buffer count, so rows
                    // just off-screen are already loaded.
                    switch (_xxxx_x____x___xxx_xx_)
                    {
                        case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xx_xx_x_x_x__xx_xxx_.Created:
                            result = ___x_xx_xx__x___xx_.__xx__x__xxx_x_xx__xxxxx(_x__x_xx___x__xx_xx, from, to, _____x_x_x__x_xx__xxxx, __x_x___xx_x__x___x____x + _x___xx__x____xxxxx___x, _xxxxxx_____x__x_xx_xxxx, _xxx__xxxx____x______xxx, _xxx___x_x__x_x_____xx_);
                            break;
                        case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xx_xx_x_x_x__xx_xxx_.Modified:
                            result = ___x_xx_xx__x___xx_._x_x_xxx__x_xxxx_x_x_x__(_x__x_xx___x__xx_xx, from, to, _____x_x_x__x_xx__xxxx, __x_x___xx_x__x___x____x + _x___xx__x____xxxxx___x, _xxxxxx_____x__x_xx_xxxx, _xxx__xxxx____x______xxx, _xxx___x_x__x_x_____xx_);
                            break;
                        case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xx_xx_x_x_x__xx_xxx_.Accessed:
                            result = ___x_xx_xx__x___xx_._x_x_x__xx_x_x__x_____(_x__x_xx___x__xx_xx, from, to, _____x_x_x__x_xx__xxxx, __x_x___xx_x__x___x____x + _x___xx__x____xxxxx___x, _xxxxxx_____x__x_xx_xxxx, _xxx__xxxx____x______xxx, _xxx___x_x__x_x_____xx_);
                            break;
                        case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xx_xx_x_x_x__xx_xxx_.Unlinked:
                            // This mode takes no date range.
                            result = ___x_xx_xx__x___xx_.___x_xx_x_________x___xx(_x__x_xx___x__xx_xx, __x_x___xx_x__x___x____x + _x___xx__x____xxxxx___x, _xxxxxx_____x__x_xx_xxxx, _xxx__xxxx____x______xxx, _xxx___x_x__x_x_____xx_);
                            break;
                        case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xx_xx_x_x_x__xx_xxx_.Nearby:
                            // The text is a whole number that becomes the distance after
                            // multiplying by 1000, so 5 becomes 5000. When parsing fails,
                            // int.TryParse sets distance to 0.
                            int distance = -1;
                            if (int.TryParse(__x_x_x__xx_xx_x__x__xx_, out distance))
                            {
                                distance *= 1000;
                            }
                            result = ___x_xx_xx__x___xx_._x___xxx__xx_____xx___(_x__x_xx___x__xx_xx, ______xxxx___xx_x_x_x___, __x_x____xx_xx__x_xx_, distance, from, to, _____x_x_x__x_xx__xxxx, __x_x___xx_x__x___x____x + _x___xx__x____xxxxx___x, _xxxxxx_____x__x_xx_xxxx, _xxx__xxxx____x______xxx, _xxx___x_x__x_x_____xx_);
                            break;
                        case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xx_xx_x_x_x__xx_xxx_.Scheduled:
                            result = ___x_xx_xx__x___xx_._x__xxx________xx___x(_x__x_xx___x__xx_xx, from, to, _____x_x_x__x_xx__xxxx, __x_x___xx_x__x___x____x + _x___xx__x____xxxxx___x, _xxxxxx_____x__x_xx_xxxx, _xxx__xxxx____x______xxx, _xxx___x_x__x_x_____xx_);
                            break;
                        case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xx_xx_x_x_x__xx_xxx_.WithAttachments:
                            result = ___x_xx_xx__x___xx_._xxxx_xx_xxxx_x_x_xxxx_x(_x__x_xx___x__xx_xx, from, to, _____x_x_x__x_xx__xxxx, __x_x___xx_x__x___x____x + _x___xx__x____xxxxx___x, _xxxxxx_____x__x_xx_xxxx, _xxx__xxxx____x______xxx, _xxx___x_x__x_x_____xx_);
                            break;
                        default:
                            // The three id collections are copied into new lists, so the query
                            // works on snapshots taken on the worker thread.
                            List<Guid> included = new List<Guid>(_x___x_x_x_x__x__x__xx_x);
                            List<Guid> excluded = new List<Guid>(_xx__x____xxx__x_x___x__);
                            List<Guid> selected = new List<Guid>(__x_x_____xxxxx_____xxx);
                            result = ___x_xx_xx__x___xx_._xxx_x_xxxx__x_xxxxxx_xx(_x__x_xx___x__xx_xx, selected, included, excluded, from, to, _____x_x_x__x_xx__xxxx, __x_x___xx_x__x___x____x + _x___xx__x____xxxxx___x, _xxxxxx_____x__x_xx_xxxx, _xxx__xxxx____x______xxx, _xxx___x_x__x_x_____xx_);
                            break;
                    }
                }
                catch (Exception)
                {
                    // After cancellation, errors from the query are swallowed and result stays
                    // null. Otherwise the exception is rethrown on the worker thread.
                    if (!__x_x__x__xx_xxx__xx__x)
                    {
                        throw;
                    }
                }
                finally
                {
                    // A newer request has started, so this result is stale.
                    if (__________x__xxxxxx_____.Last() != requestId)
                    {
                        __x_x__x__xx_xxx__xx__x = true;
                    }
                }
                // A cancelled or stale run posts nothing to the UI.
                if (__x_x__x__xx_xxx__xx__x)
                {
                    return;
                }
                // Results are shown on the UI thread. The flag is checked again inside because the
                // cancel button can set it after this callback is queued but before it runs.
                Application.Invoke(() =>
                {
                    __xx______x__x__xx__x__x.BackgroundColor = _xxxxxx_xx__x__xx_x_x_x_;
                    ___xx__x__xx__xxxxxxx__.BackgroundColor = _xxxxxx_xx__x__xx_x_x_x_;
                    if (__x_x__x__xx_xxx__xx__x)
                    {
                        return;
                    }
                    ShowResults(result);
                }, true);
            });
            // A background thread does not keep the process alive if the application exits during
            // a query.
            ____x__x_x____xxx_____x.IsBackground = true;
            ____x__x_x____xxx_____x.Start();
            // The loading view is built right after the worker starts. ShowResults later replaces
            // it, or the cancel handler removes it.
            ShowLoading();
        }

        /// <summary>
        /// Resets paging to the top of a new result: clears the loaded rows, stores the total match
        /// count and loads the first batch of thoughts from the result.
        /// </summary>
        private void ShowResults(WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx result)
        {
            _x_xxxx__xxx_xxxxxxx__x.Clear();
            ___xx_xxx_xx__x___xx__x_ = 0;
            _xxxxxx_x_______x_x_xx_ = result.__xxxx___xxx____x_xxx___;
            _x_xxxx__xxx_xxxxxxx__x = ___x_xx_xx__x___xx_._xxxxx__xxx_xx_xx__xx_xx(result.______xx__xx_xx_x___x_x_, true).Thoughts;
            // The summary label combines the formatted total count with a localized suffix.
            ___xx___xxxxx__x__xx_x_x.Text = _xxxxxx_x_______x_x_xx_.ToString(__x____x_xxx___x__xxx__("Ü©", "")) + __x____x_xxx___x__xxx__("\u0015", "\u008DâTpÛ\"X\u0080") + WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__x____x_xxx___x__xxx__("~VJ.:;x\u000F\u0001\u001B\u001D\u000Bô", "æUJ¥I´\u000Eb-"), 0, false);
            // Puts the row box back as the scroll view's content before the first window is drawn.
            __xx______x__x__xx__x__x.Content = ___xx__x__xx__xxxxxxx__;
            ShowThoughtsFrom(0);
        }

        /// <summary>
        /// Replaces the row box's contents with a localized progress message and a cancel button.
        /// </summary>
        private void ShowLoading()
        {
            __xx______x__x__xx__x__x.BackgroundColor = _xxxxxx_xx__x__xx_x_x_x_;
            ___xx__x__xx__xxxxxxx__.BackgroundColor = _xxxxxx_xx__x__xx_x_x_x_;
            TitleBarLayoutHelper._x_xxxx_xx_x___xx_____x(___xx__x__xx__xxxxxxx__);
            string message = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__x____x_xxx___x__xxx__("«dx`di\nb\\i2()'9\u0010\u0019", "N\u00A0ò\u0018IhÐoþ"), 0, false);
            // Searches over the EntireBrain scope get an extra localized note appended to the
            // message.
            if (_xxx___xxxxxxx______x_xx == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____.EntireBrain)
            {
                message = message + __x____x_xxx___x__xxx__("\u0018", "CL$^§") + __x____x_xxx___x__xxx__("¯", "\u0086^Fz´") + WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__x____x_xxx___x__xxx__("ÅûÕÃÁÎï\u009B\u00A0¤©\u008D\u0085\u0095»xI{b|GC_\\.3=\u00065\u0019\u000F2\u0019\u0011ÄèÇ÷ÍÞ", ""), 0, false);
            }
            Label messageLabel = new ______x_x_xxx______x__x(message) { TextColor = ___xxxx__xx_x_xxx_xx__, Margin = 10d };
            ___xx__x__xx__xxxxxxx__.PackStart(messageLabel);
            Button cancelButton = new _xxx___x__xx_xx_xxxxx_xx(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__x____x_xxx___x__xxx__("", "\u0008X\u0018(¥¦;¦-\u00A0@õ»"), 0, false));
            cancelButton.Margin = 10d;
            HBox buttonRow = new HBox();
            buttonRow.PackStart(cancelButton);
            ___xx__x__xx__xxxxxxx__.PackStart(buttonRow);
            // Cancelling sets the shared flag, which stops the worker's result from being shown.
            // If the worker is still running it is also aborted, with any exception ignored, and
            // the reference is dropped.
            cancelButton.Clicked += (object clickSender, EventArgs clickArgs) =>
            {
                __x_x__x__xx_xxx__xx__x = true;
                if (____x__x_x____xxx_____x != null && ____x__x_x____xxx_____x.IsAlive)
                {
                    try
                    {
                        ____x__x_x____xxx_____x.Abort();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        ____x__x_x____xxx_____x = null;
                    }
                }
                TitleBarLayoutHelper._x_xxxx_xx_x___xx_____x(___xx__x__xx__xxxxxxx__);
            };
        }

        /// <summary>
        /// Decides which rows to show for the current first visible index, loading more when
        /// needed. For example, with 20 visible rows, a buffer of 10, 40 loaded, 100 in total and a
        /// first index of 15, it needs 45 rows and loads max(5, 30) = 30 more from offset 40.
        /// </summary>
        private void UpdateVisibleRange()
        {
            int first = Math.Max(___xx_xxx_xx__x___xx__x_, 0);
            // Small scrolls within the buffer of the window already drawn, with an unchanged row
            // count, need no rebuild.
            if (first > __xx_____x_x__x_xxx___x - _x___xx__x____xxxxx___x && first < __xx_____x_x__x_xxx___x + _x___xx__x____xxxxx___x && _x____x_x___x_x_xxx_x_xx == __x_x___xx_x__x___x____x)
            {
                return;
            }
            _x____x_x___x_x_xxx_x_xx = __x_x___xx_x__x___x____x;
            // All needed rows are already loaded.
            if (first + __x_x___xx_x__x___x____x + _x___xx__x____xxxxx___x <= _x_xxxx__xxx_xxxxxxx__x.Count)
            {
                ShowThoughtsFrom(first);
                return;
            }
            // The needed rows exist, so at least a full window plus buffer is fetched per request,
            // which avoids a round trip for every small scroll step.
            if (first + __x_x___xx_x__x___x____x + _x___xx__x____xxxxx___x <= _xxxxxx_x_______x_x_xx_)
            {
                int toLoad = Math.Max(first + __x_x___xx_x__x___x____x + _x___xx__x____xxxxx___x - _x_xxxx__xxx_xxxxxxx__x.Count, __x_x___xx_x__x___x____x + _x___xx__x____xxxxx___x);
                WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____ more = ___x_xx_xx__x___xx_._x_x___xxxxxx____xxxxxx_(_x__x_xx___x__xx_xx, _x_xxxx__xxx_xxxxxxx__x.Count, toLoad);
                _x_xxxx__xxx_xxxxxxx__x.AddRange(more.Thoughts);
                ShowThoughtsFrom(first);
                return;
            }
            // Near the end, all remaining rows are fetched, and the window is aligned so its last
            // visible row is the final match.
            if (_x_xxxx__xxx_xxxxxxx__x.Count < _xxxxxx_x_______x_x_xx_)
            {
                WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____ rest = ___x_xx_xx__x___xx_._x_x___xxxxxx____xxxxxx_(_x__x_xx___x__xx_xx, _x_xxxx__xxx_xxxxxxx__x.Count, _xxxxxx_x_______x_x_xx_ - _x_xxxx__xxx_xxxxxxx__x.Count);
                _x_xxxx__xxx_xxxxxxx__x.AddRange(rest.Thoughts);
            }
            ShowThoughtsFrom(_xxxxxx_x_______x_x_xx_ - __x_x___xx_x__x___x____x);
        }

        /// <summary>
        /// Stores the window start, then repacks the box with the rows from the buffer above it
        /// through the end of the window.
        /// </summary>
        private void ShowThoughtsFrom(int firstIndex)
        {
            __xx_____x_x__x_xxx___x = firstIndex;
            int start = Math.Max(firstIndex - _x___xx__x____xxxxx___x, 0);
            // The count is capped by the rows actually loaded, so GetRange never reads past the
            // loaded list.
            int count = Math.Min(__x_x___xx_x__x___x____x + ____x_____x_x_x__x__xxxx, _x_xxxx__xxx_xxxxxxx__x.Count - start);
            List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> visible = _x_xxxx__xxx_xxxxxxx__x.GetRange(start, count);
            TitleBarLayoutHelper._x_xxxx_xx_x___xx_____x(___xx__x__xx__xxxxxxx__);
            // After cancellation the box is left without rows.
            if (__x_x__x__xx_xxx__xx__x)
            {
                return;
            }
            if (start > 0)
            {
                // Placeholder for the rows above the visible range.
                HBox topSpacer = new HBox();
                // The spacer reserves the height of the skipped rows, so the scrollbar matches the
                // full list. With a start of 5, it is five rows tall.
                topSpacer.HeightRequest = __x___x_x_x__x___x___x_ * start;
                ___xx__x__xx__xxxxxxx__.PackStart(topSpacer);
            }
            __x__x_x_xxx__x__xx(visible);
            if (start + count < _xxxxxx_x_______x_x_xx_)
            {
                // Placeholder for the rows below the visible range.
                HBox bottomSpacer = new HBox();
                // With a total of 100, a start of 5 and a count of 40, this spacer stands in for
                // the remaining 55 rows.
                bottomSpacer.HeightRequest = __x___x_x_x__x___x___x_ * (_xxxxxx_x_______x_x_xx_ - (start + count));
                ___xx__x__xx__xxxxxxx__.PackStart(bottomSpacer);
            }
        }

        /// <summary>
        /// Only code inside this class can assign it.
        /// </summary>
        public _xxx__xx_xx_x__xxxxxx_ Context { get; private set; }
    }
}
