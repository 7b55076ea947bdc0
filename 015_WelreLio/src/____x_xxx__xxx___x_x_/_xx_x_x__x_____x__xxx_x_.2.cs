/*
 * Runs a search on a background thread and shows its results as a virtualised list inside this
 * box. StartSearch waits until the number of rows that fit on screen is known. It then picks one
 * of several query calls by the current search kind, passing the same date range, options and a
 * page size of visible rows plus a margin. Results come back to the UI thread through
 * Xwt.Application.Invoke, where ShowResults keeps the first page and the total count, and ShowFrom
 * packs only a slice of loaded items between two spacers sized for the rows left out.
 * RefreshVisibleItems fetches further pages as the scroll index moves, and a shared cancel flag,
 * set by the Cancel button or by a newer search, stops stale results from being shown.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using WelreLio.Engine;
using WelreLio.Services;
using WelreLio.Services.Clean;
using WelreLio.Utils;
using WelreLio.ViewData;
using WelreLio.Workers.JobQueue;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public partial class _xx_x_x__x_____x__xxx_x_ : Xwt.VBox
    {
        /// <summary>
        /// Has the shape of an event handler so it can be wired to a UI event; it also calls itself
        /// with null arguments once the row count has been computed. Returns at once if the static
        /// flag is false or the instance guard field is true.
        /// </summary>
        public void StartSearch(object sender, System.EventArgs e)
        {
            if (!__x____xx__xxxx_x__xxx_x._xxx___xxx__x__x_xx_____ || _x_xx_xxx__xx_x_xx_x)
            {
                return;
            }

            // The two converted values are computed once per instance; the bool set below guards
            // this.
            if (!_xx__xx_x_x__xxx___x____)
            {
                _xxxx_xxx___x_xxxxxx__xx = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__)._x_x____xxxx__xx__xxx_x.__x__xxxx_x_____xx__.__x_xxxx___xx__xxxxx____.__x__xxxx___xx___xxx__x_);
                _________xxxx_x__xxxx___ = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__)._x_x____xxxx__xx__xxx_x.__x__xxxx_x_____xx__.__x_xxxx___xx__xxxxx____.__x__xxx_x_x_x_x_xx_x_);
                _xx__xx_x_x__xxx___x____ = true;
            }
            // A row count of zero means the layout has not been measured yet, so a delegate is
            // scheduled to retry rather than querying with a page size made of the margin alone.
            if (_xxxx__xx_x_x__xx__x____ == 0)
            {
                _xx__x_x__xx_x_____x_x_._x__x___x_xxx___x_xxx___(100, delegate
                {
                    // Any exception in here is swallowed, so that attempt simply does not start a
                    // search.
                    try
                    {
                        // Rows that fit on screen, e.g. a screen height of 1080 and a per-row
                        // height of 30 give 36.
                        _xxxx__xx_x_x__xx__x____ = (int)(___xxxxxx__xx_x___xxx_xx.ScreenBounds.Height / (double)_x_x__x___x_x__x_x_xxx__);

                        // Re-entry goes through every check again; if the division rounded down to
                        // 0 (screen shorter than one row), another retry is scheduled.
                        StartSearch(null, null);
                    }
                    catch (Exception)
                    {
                    }
                    return false;
                });
                return;
            }
            // Clears the cancel flag before the worker starts, so a flag left by an earlier cancel
            // does not drop this search's results.
            _x_x_xxxxxxxx_xx___x__xx = false;
            // These values are fetched anew on each search; the first becomes the searching
            // label's TextColor and the third the background of both boxes.
            ____x_xx_xxxxxxxxxx___x_ = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__)._x_x_x_____xx_xxxx_xxxxx.__x_xxxx___xx__xxxxx____.__xx_x__x__xxx_xx_x__xx);
            _xx__x_xxxx__x_______ = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__)._x_x_x_____xx_xxxx_xxxxx.__x_xxxx___xx__xxxxx____.__xxx_xx_x__xx_xxxxxx_);
            __xxxxx_xx__x_x_x___xx = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__).___x__x_x__x_x_x_x__x_.___x__x___xxx_xxx_x_x_x_);
            _x__xx_xxxx___x_x_x_x_ = new System.Threading.Thread(() =>
            {
                // Stays null if the query throws after cancellation; that path returns before the
                // value is used.
                WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx_________xx_xxxx___ results = null;
                // Each run appends a fresh id to the shared list; at the end, a run whose id is no
                // longer the last one knows a newer run started after it.
                System.Guid searchId = System.Guid.NewGuid();
                _x_xx_xxx_x____x_xxxx___.Add(searchId);
                try
                {
                    // DateTime.MinValue means no bound and is passed through unchanged; other
                    // values are converted from local time to UTC.
                    System.DateTime fromDate = __xxx_xxx__xx_x_x_x__ == System.DateTime.MinValue ? System.DateTime.MinValue : __xxx_xxx__xx_x_x_x__.ToUniversalTime();
                    // The end bound gets one extra day so that items later on that day fall inside
                    // the range, e.g. an end picked at midnight admits items up to the next
                    // midnight.
                    System.DateTime toDate = _x_x_xxx__xx___x_xx_____ == System.DateTime.MinValue ? System.DateTime.MinValue : _x_x_xxx__xx___x_xx_____.ToUniversalTime() + System.TimeSpan.FromDays(1d);
                    // Every branch requests visible rows plus the margin, so the first page can
                    // fill the screen and the scroll buffer; the Pinned branch takes no date
                    // range.
                    switch (___x____xx_xxx_xx_x__xx)
                    {
                        case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x_xxx_xx_x_x_x_x_x.Tagged:
                            results = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__)._x__xxxx_____x_____xx_xx(___xx_x__x___xx__x__x_xx, fromDate, toDate, ____x____xxxx_xxxx_x_xx, _xxxx__xx_x_x__xx__x____ + ___xx_x_x____xxxxx_xxxxx, ___xxxx_xxxxx_x__x_xx___, ____xx__x_xx___x_xxx_xx_, _xxxx___x__x________x__);
                            break;
                        case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x_xxx_xx_x_x_x_x_x.Typed:
                            results = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__)._x_xxxx_x_xx_x___x___xx(___xx_x__x___xx__x__x_xx, fromDate, toDate, ____x____xxxx_xxxx_x_xx, _xxxx__xx_x_x__xx__x____ + ___xx_x_x____xxxxx_xxxxx, ___xxxx_xxxxx_x__x_xx___, ____xx__x_xx___x_xxx_xx_, _xxxx___x__x________x__);
                            break;
                        case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x_xxx_xx_x_x_x_x_x.Linked:
                            results = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__)._x___xxxx_xxxx__x______x(___xx_x__x___xx__x__x_xx, fromDate, toDate, ____x____xxxx_xxxx_x_xx, _xxxx__xx_x_x__xx__x____ + ___xx_x_x____xxxxx_xxxxx, ___xxxx_xxxxx_x__x_xx___, ____xx__x_xx___x_xxx_xx_, _xxxx___x__x________x__);
                            break;
                        case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x_xxx_xx_x_x_x_x_x.Pinned:
                            results = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__)._____x_x__xx_xxxxxx_x___(___xx_x__x___xx__x__x_xx, _xxxx__xx_x_x__xx__x____ + ___xx_x_x____xxxxx_xxxxx, ___xxxx_xxxxx_x__x_xx___, ____xx__x_xx___x_xxx_xx_, _xxxx___x__x________x__);
                            break;
                        case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x_xxx_xx_x_x_x_x_x.Recent:
                            // The setting is read as seconds and converted to milliseconds, e.g.
                            // "30" becomes 30000.
                            int interval = -1;
                            if (int.TryParse(____________xxxxxx_xx__, out interval))
                            {
                                interval *= 1000;
                            }
                            results = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__)._xx_xxxx_xx_x_x_x_xx_x(___xx_x__x___xx__x__x_xx, _xx______xx__x_x_xx___xx, _xxx___xx_x_x_x_xxxxx__, interval, fromDate, toDate, ____x____xxxx_xxxx_x_xx, _xxxx__xx_x_x__xx__x____ + ___xx_x_x____xxxxx_xxxxx, ___xxxx_xxxxx_x__x_xx___, ____xx__x_xx___x_xxx_xx_, _xxxx___x__x________x__);
                            break;
                        case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x_xxx_xx_x_x_x_x_x.Events:
                            results = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__)._xx__x____x_xxxxx__x_xx_(___xx_x__x___xx__x__x_xx, fromDate, toDate, ____x____xxxx_xxxx_x_xx, _xxxx__xx_x_x__xx__x____ + ___xx_x_x____xxxxx_xxxxx, ___xxxx_xxxxx_x__x_xx___, ____xx__x_xx___x_xxx_xx_, _xxxx___x__x________x__);
                            break;
                        case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x_xxx_xx_x_x_x_x_x.Attachments:
                            results = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__).__x__xxx__x__xx__x_x__xx(___xx_x__x___xx__x__x_xx, fromDate, toDate, ____x____xxxx_xxxx_x_xx, _xxxx__xx_x_x__xx__x____ + ___xx_x_x____xxxxx_xxxxx, ___xxxx_xxxxx_x__x_xx___, ____xx__x_xx___x_xxx_xx_, _xxxx___x__x________x__);
                            break;
                        default:
                            // The three id collections are copied into new lists, so the query on
                            // this thread works on snapshots rather than on the fields themselves.
                            System.Collections.Generic.List<System.Guid> primaryIds = new System.Collections.Generic.List<System.Guid>(___xx_xx_____x_x);
                            System.Collections.Generic.List<System.Guid> secondaryIds = new System.Collections.Generic.List<System.Guid>(_x_x_xxx_xxx_x__x_x__x);
                            System.Collections.Generic.List<System.Guid> baseIds = new System.Collections.Generic.List<System.Guid>(__x___xxxx__x__x___xx);
                            results = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__).____xx__xx__xx__xx___xx_(___xx_x__x___xx__x__x_xx, baseIds, primaryIds, secondaryIds, fromDate, toDate, ____x____xxxx_xxxx_x_xx, _xxxx__xx_x_x__xx__x____ + ___xx_x_x____xxxxx_xxxxx, ___xxxx_xxxxx_x__x_xx___, ____xx__x_xx___x_xxx_xx_, _xxxx___x__x________x__);
                            break;
                    }
                }
                catch (System.Exception)
                {
                    // A failure is rethrown on the worker thread unless the search was already
                    // cancelled, in which case it is dropped quietly.
                    if (!_x_x_xxxxxxxx_xx___x__xx)
                    {
                        throw;
                    }
                }
                finally
                {
                    // Runs whether or not the query threw; a newer run's id at the end of the list
                    // marks this run as superseded by setting the shared flag.
                    if (_x_xx_xxx_x____x_xxxx___.Last() != searchId)
                    {
                        _x_x_xxxxxxxx_xx___x__xx = true;
                    }
                }
                // Nothing is posted once the search is cancelled or superseded.
                if (_x_x_xxxxxxxx_xx___x__xx)
                {
                    return;
                }
                // Widgets are touched only on the UI thread; the flag and disposal are checked
                // again there because either can change between posting and running.
                Xwt.Application.Invoke(delegate
                {
                    if (IsDisposed || _x_x_xxxxxxxx_xx___x__xx)
                    {
                        return;
                    }
                    ___xxxxxx__xx_x___xxx_xx.BackgroundColor = __xxxxx_xx__x_x_x___xx;
                    _xx__xx__xxxxx_xx_xx_x.BackgroundColor = __xxxxx_xx__x_x_x___xx;
                    ShowResults(results);
                }, true);
            });
            _x__xx_xxxx___x_x_x_x_.IsBackground = true;
            _x__xx_xxxx___x_x_x_x_.Start();
            ShowSearching();
        }
        /// <summary>
        /// Replaces the loaded list with the first page of the new results, resets the scroll
        /// start, stores the total count used later for paging and spacers, updates the count label
        /// and shows from the top.
        /// </summary>
        private void ShowResults(WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx_________xx_xxxx___ results)
        {
            _x_x_x_x_xx_____xxxxx_x.Clear();
            _x_x_xxxx___xx_xxxxx___x = 0;
            _xxx_xxx_____xxx__x__x_ = results._xxx_xx__xx_x_xxx_x__xxx;
            // The first page is converted with a true argument and only its Thoughts are kept;
            // RefreshVisibleItems appends later pages to this list.
            _x_x_x_x_xx_____xxxxx_x = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__).__x____x__x___x___xx___(results._x__x___xx_x_x_x____xx, true).Thoughts;
            // The label joins the formatted total count with localized text.
            _xxxxx__x__xxxx_xx__xxx_.Text = _xxx_xxx_____xxx__x__x_.ToString(_xxx____x_____x_x____x("ü\u0089", "ð^à\u0082Öã\u001E")) + _xxx____x_____x_x____x("Û", "") + WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("¾\u0096\u008Am{d9L@\\\\H5", "²é;\u0015[Ü\u0081"), 0, false);
            ___xxxxxx__xx_x___xxx_xx.Content = _xx__xx__xxxxx_xx_xx_x;
            ShowFrom(0);
        }
        /// <summary>
        /// Swaps the results box content for a progress message and a Cancel button while the
        /// worker runs.
        /// </summary>
        private void ShowSearching()
        {
            ___xxxxxx__xx_x___xxx_xx.BackgroundColor = __xxxxx_xx__x_x_x___xx;
            _xx__xx__xxxxx_xx_xx_x.BackgroundColor = __xxxxx_xx__x_x_x___xx;
            // The same call ShowFrom and the Cancel handler make on the results box before it is
            // repacked.
            __x_x_x_xx__xxx___xx_x.__x____xxxxxxx__xxx__x_x(_xx__xx__xxxxx_xx_xx_x);
            string text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("\u0091¯¡·\u00AD\u0092Ã½\u0095Sx~\u007FmC^G", ""), 0, false);
            // In Extended mode more localized text is appended to the message.
            if (_xx____x_x__xxx_x__xx_ == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____xxx_x__x_x_x_______.Extended)
            {
                text = text + _xxx____x_____x_x____x("\u0089", "¢ën\u0086\u0094j¯·\r") + _xxx____x_____x_x____x("ô", "\u009Cx#Æ\r\tg»\u001A") + WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("\u001E6*\u000E\u001A\u001BX.ëùæðÎÀìÌý·¾°»·\u008B\u0088\u009A\u008FpYxbzeLZy'\u001A<8)", "²¶V\u008Cý¥:4ùê"), 0, false);
            }
            Xwt.Label message = new _x____xxx__x_x__x__x_xx(text)
            {
                TextColor = ____x_xx_xxxxxxxxxx___x_,
                Margin = 10d
            };
            _xx__xx__xxxxx_xx_xx_x.PackStart(message);
            Xwt.Button cancelButton = new _x____x__x_x__xxx____x_(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("´\u0088qx|t\u000FkNX^!'", "x4C\u0007h]'»v@®Á"), 0, false));
            cancelButton.Margin = 10d;
            Xwt.HBox buttonRow = new Xwt.HBox();
            buttonRow.PackStart(cancelButton);
            _xx__xx__xxxxx_xx_xx_x.PackStart(buttonRow);
            // Cancelling sets the shared flag first, so even if the thread keeps running, its
            // finally block and the UI-thread check drop its results.
            cancelButton.Clicked += delegate (object clickSender, System.EventArgs clickArgs)
            {
                _x_x_xxxxxxxx_xx___x__xx = true;
                if (_x__xx_xxxx___x_x_x_x_ != null && _x__xx_xxxx___x_x_x_x_.IsAlive)
                {
                    try
                    {
                        // Thread.Abort throws PlatformNotSupportedException on .NET Core and
                        // later; the empty catch keeps the handler going, and the field is cleared
                        // either way.
                        _x__xx_xxxx___x_x_x_x_.Abort();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        _x__xx_xxxx___x_x_x_x_ = null;
                    }
                }

                __x_x_x_xx__xxx___xx_x.__x____xxxxxxx__xxx__x_x(_xx__xx__xxxxx_xx_xx_x);
            };
        }

        /// <summary>
        /// Called as the scroll index changes; loads more pages on demand and redraws only when the
        /// view has moved far enough.
        /// </summary>
        private void RefreshVisibleItems()
        {
            int start = Math.Max(_x_x_xxxx___xx_xxxxx___x, 0);
            // Skips redrawing while the new start lies strictly within one margin of the displayed
            // first row and the row count is unchanged, e.g. with first 100 and margin 50 any
            // start from 51 to 149 is skipped.
            if (start > _xxxxx_xxxx_xxx___x__x_ - ___xx_x_x____xxxxx_xxxxx && start < _xxxxx_xxxx_xxx___x__x_ + ___xx_x_x____xxxxx_xxxxx && _x_x___xxx_x_xxxxxx__xx == _xxxx__xx_x_x__xx__x____)
            {
                return;
            }
            _x_x___xxx_x_xxxxxx__xx = _xxxx__xx_x_x__xx__x____;
            // Everything from start through one margin past the visible rows is already loaded.
            if (start + _xxxx__xx_x_x__xx__x____ + ___xx_x_x____xxxxx_xxxxx <= _x_x_x_x_xx_____xxxxx_x.Count)
            {
                ShowFrom(start);
                return;
            }
            // Fetches at least visible rows plus margin, beginning at the loaded count, e.g.
            // loaded 80, start 60, visible 36, margin 50: 146 needed, 66 missing, so 86 are
            // fetched.
            if (start + _xxxx__xx_x_x__xx__x____ + ___xx_x_x____xxxxx_xxxxx <= _xxx_xxx_____xxx__x__x_)
            {
                int count = Math.Max(start + _xxxx__xx_x_x__xx__x____ + ___xx_x_x____xxxxx_xxxxx - _x_x_x_x_xx_____xxxxx_x.Count, _xxxx__xx_x_x__xx__x____ + ___xx_x_x____xxxxx_xxxxx);
                WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x__xx__x________xx__x page = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__).__xxx__x___xxxx__x(___xx_x__x___xx__x__x_xx, _x_x_x_x_xx_____xxxxx_x.Count, count);
                _x_x_x_x_xx_____xxxxx_x.AddRange(page.Thoughts);
                ShowFrom(start);
                return;
            }
            // Near the end of the results all remaining items are loaded and the last screenful is
            // shown; with fewer items than visible rows the first row is negative and ShowFrom
            // clamps the slice start to 0.
            if (_x_x_x_x_xx_____xxxxx_x.Count < _xxx_xxx_____xxx__x__x_)
            {
                WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x__xx__x________xx__x rest = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)__xx__xxx______x___x_x__).__xxx__x___xxxx__x(___xx_x__x___xx__x__x_xx, _x_x_x_x_xx_____xxxxx_x.Count, _xxx_xxx_____xxx__x__x_ - _x_x_x_x_xx_____xxxxx_x.Count);
                _x_x_x_x_xx_____xxxxx_x.AddRange(rest.Thoughts);
            }
            ShowFrom(_xxx_xxx_____xxx__x__x_ - _xxxx__xx_x_x__xx__x____);
        }
        /// <summary>
        /// Rebuilds the results box with at most visible rows plus 400 loaded items, starting one
        /// margin before first, with spacers standing in for the rows above and below.
        /// </summary>
        private void ShowFrom(int first)
        {
            _xxxxx_xxxx_xxx___x__x_ = first;
            int start = Math.Max(first - ___xx_x_x____xxxxx_xxxxx, 0);
            // The count is capped by the loaded items; callers must keep start within the loaded
            // list, since a start past its end gives a negative count and GetRange throws.
            int num = Math.Min(_xxxx__xx_x_x__xx__x____ + 400, _x_x_x_x_xx_____xxxxx_x.Count - start);
            List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx> visibleThoughts = _x_x_x_x_xx_____xxxxx_x.GetRange(start, num);
            __x_x_x_xx__xxx___xx_x.__x____xxxxxxx__xxx__x_x(_xx__xx__xxxxx_xx_xx_x);
            // Checked after that call and before anything is packed, so a cancelled search adds no
            // spacers or rows.
            if (_x_x_xxxxxxxx_xx___x__xx)
            {
                return;
            }
            if (start > 0)
            {
                Xwt.HBox topSpacer = new Xwt.HBox();
                // Rows above the slice keep their full height, e.g. 50 skipped rows of height 30
                // give 1500, so scroll positions stay in step with row indexes.
                topSpacer.HeightRequest = (double)(_x_x__x___x_x__x_x_xxx__ * start);
                _xx__xx__xxxxx_xx_xx_x.PackStart(topSpacer);
            }
            // The slice is handed to the rendering call that packs its rows.
            _x__xx_x_x__x_x___x____(visibleThoughts);
            if (start + num < _xxx_xxx_____xxx__x__x_)
            {
                Xwt.HBox bottomSpacer = new Xwt.HBox();
                // The bottom spacer covers every row up to the total count, including rows not
                // loaded yet.
                bottomSpacer.HeightRequest = (double)(_x_x__x___x_x__x_x_xxx__ * (_xxx_xxx_____xxx__x__x_ - (start + num)));
                _xx__xx__xxxxx_xx_xx_x.PackStart(bottomSpacer);
            }
        }
        /// <summary>
        /// Readable from outside; only this class can set it.
        /// </summary>
        public _x____xxx_____xxx_xxxx Owner { get; private set; }
    }
}
