/*
 * Runs a search on a background thread and shows its results as a virtualised list of rows inside
 * a scrolling container. StartQuery first makes sure it knows how many rows fit on screen, then
 * picks a query call by type and tags each run with a fresh Guid. A run that finds a newer Guid
 * after its own sets the stop flag instead of publishing. Results go back to the UI thread, where
 * ShowResult caches the first rows and ShowRows packs them between spacer boxes, while
 * UpdateVisibleRows pulls further pages into the cache as the first visible row moves. A shared
 * stop flag, set by the button ShowSearching builds or by a superseded run, makes the worker, its
 * UI callback and ShowRows skip their output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

using System.Threading;
using _x_________xxx___xx_xxx_ = WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using QUERY_TYPE = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xxx____xxx_xxx_xxxxxxx;
using VIEW_TYPE = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public partial class QueryBar : VBox
    {
        public _xxxx_xx_x___xx__xxxx_xx Host { get; private set;}

        /// <summary>
        /// Both arguments are ignored, and the deferred callback below calls it with null, null. It
        /// does nothing while the static condition is false or while the field checked beside it is
        /// true.
        /// </summary>
        public void StartQuery(object sender, EventArgs e)
        {
            if ( !_xxxxx_x____x____x__x._x_x_x__xx___x__xx_x__x_ || _xx_x_xxx_xx__x___x_xxx_)
                return;

            // The two settings are looked up once per instance, and the flag stops later calls
            // from reading them again.
            if (!_x_xx__x___xxx__x_x_____)
            {
                _xx_x_x__x____x_x_x_x__x = ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(_x_x_xxx_x___x__xx_x__x._x____x_xx____xx_____x.__x__x_x_x_xxx_xxx___xxx._x_x__xx___xxxxx_xx__.__x_xx_____x___xx_xxxx_x);
                _xxx_xx____xx___xxxxx_x = ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(_x_x_xxx_x___x__xx_x__x._x____x_xx____xx_____x.__x__x_x_x_xxx_xxx___xxx._x_x__xx___xxxxx_xx__._____x_xxx_____xxxx_x_xx);
                _x_xx__x___xxx__x_x_____ = true;
            }

            #region Count
            // A query cannot be sized until the number of rows that fit is known, so the
            // calculation is deferred with a delay of 100 and this call returns. The callback then
            // re-enters StartQuery with the count set. For example, a screen height of 900 and a
            // row height of 30 give 30 rows. If the division still yields 0 because the screen is
            // shorter than one row, the re-entered call defers again.
            if(_______xxxxx_xx_xxx_x_x_ == 0){
                ____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(100, () =>
                    {
                        // Any exception from the calculation or from the re-entered call is
                        // swallowed here, so a failure ends this attempt silently.
                        try{
                            _______xxxxx_xx_xxx_x_x_ = (int) (_x___xx_xx_____xx__x_xxx.ScreenBounds.Height / ___xx__xx_xx___x______xx);
                            StartQuery(null, null);
                        }catch (Exception){}

                      return false;
                    });
                return;
            }
            #endregion Count

            // The stop flag is cleared for the new run before its worker exists, so a stop or
            // supersession from an earlier run does not suppress this one.
            __xx_x___x____x__x_x__xx = false;
            __x_x_xxx_x_xxx___xx_x_ = ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(_x_x_xxx_x___x__xx_x__x._xxxxx__xxx______xx____x._x_x__xx___xxxxx_xx__.______x__x_x_x_xxx_);
            _xx_xxx_xxx____xx__xx___ = ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(_x_x_xxx_x___x__xx_x__x._xxxxx__xxx______xx____x._x_x__xx___xxxxx_xx__._xxxxx_x____x_x___x_____);
            // The third value is the background colour applied to both panes in ShowSearching and
            // again when results arrive.
            __xx__xxx__x_xxxxx__xx = ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(_x_x_xxx_x___x__xx_x__x._xx_x_x_x_x__x_xxx___x__._xx_xx___xx__xxxx__xxxxx);

            _xx_xxx__xxxx_x_x__xxx__ = new Thread(() =>
            {
                _x_________xxx___xx_xxx_._xxxx_xxxxx_x_xx_xxx_xx_ queryResult = null;
                // The fresh Guid is appended to the shared list, and the finally block compares it
                // with the list's last entry to learn whether a newer run has started since.
                var tragetId  = Guid.NewGuid();

                _xxx____xxx_x___xx_xxx__.Add(tragetId);
                try
                {
                    // DateTime.MinValue means no bound and is passed through unconverted, while
                    // other dates are converted to UTC. The end is pushed forward one day, so an
                    // end date holding midnight covers that whole day.
                    DateTime fromD = _xx__x_x___x_x_____xx_x_ == DateTime.MinValue? DateTime.MinValue : _xx__x_x___x_x_____xx_x_.ToUniversalTime();
                    DateTime toD = _x_x__xxx_x__x_x_xx_ == DateTime.MinValue ? DateTime.MinValue : _x_x__xxx_x__x_x_xx_.ToUniversalTime().Add(TimeSpan.FromDays(1));

                    // Every branch asks for the visible row count plus the buffer amount, so the
                    // first page already covers scrolling a little past the screen. For example,
                    // 20 visible rows and a buffer of 5 request 25 rows. RECENCY is the only
                    // branch that passes no date range.
                    switch (___x___xxx_x__x_xx____x_)
                    {
                        case QUERY_TYPE.TAG:
                            {
                                queryResult = _x_x_xxx_x___x__xx_x__x._x____xxx__x_xxxx___(___x_x__xxx____x_x_xx_xx, fromD, toD, _xxx__x_xx_x_xxx_x_xx_x, _______xxxxx_xx_xxx_x_x_ + _x__xxx_x__xxx___x_xxxx, ____x_______xxxx_xx_x_, _x_xxx_x___xxxxx___xx___, _xxxxx_x_x__x___xx___xx_);
                            }
                            break;
                        case QUERY_TYPE.DATE:
                            {
                                queryResult = _x_x_xxx_x___x__xx_x__x.__xx_xx_x_____x____xxx_(___x_x__xxx____x_x_xx_xx, fromD, toD, _xxx__x_xx_x_xxx_x_xx_x, _______xxxxx_xx_xxx_x_x_ + _x__xxx_x__xxx___x_xxxx, ____x_______xxxx_xx_x_, _x_xxx_x___xxxxx___xx___, _xxxxx_x_x__x___xx___xx_);
                            }
                            break;
                        case QUERY_TYPE.RELEVANCE:
                            {
                                queryResult = _x_x_xxx_x___x__xx_x__x._xx_x_x_x__xxxx_xxxx_x_(___x_x__xxx____x_x_xx_xx, fromD, toD, _xxx__x_xx_x_xxx_x_xx_x, _______xxxxx_xx_xxx_x_x_ + _x__xxx_x__xxx___x_xxxx, ____x_______xxxx_xx_x_, _x_xxx_x___xxxxx___xx___, _xxxxx_x_x__x___xx___xx_);
                            }
                            break;
                        case QUERY_TYPE.RECENCY:
                            {
                                queryResult = _x_x_xxx_x___x__xx_x__x.__xx___xxx_xx_xxx__xx_x(___x_x__xxx____x_x_xx_xx, _______xxxxx_xx_xxx_x_x_ + _x__xxx_x__xxx___x_xxxx, ____x_______xxxx_xx_x_, _x_xxx_x___xxxxx___xx___, _xxxxx_x_x__x___xx___xx_);
                            }
                            break;
                        case QUERY_TYPE.DELAYED:
                            {
                                Int32 delay =  -1;

                                // The text is multiplied by 1000 when it parses, so "3" becomes
                                // 3000. If it does not parse, TryParse sets delay to 0,
                                // overwriting the -1.
                                if (Int32.TryParse(_x___xxxx_xx_x___x_xx, out delay))
                                {
                                    delay = delay * 1000;
                                }
                                queryResult = _x_x_xxx_x___x__xx_x__x._x___xxx__xxx__________x(___x_x__xxx____x_x_xx_xx, _xx_x_x____xx_x______x_, _xx__xx_xxx__x__xx____xx, delay, fromD, toD, _xxx__x_xx_x_xxx_x_xx_x, _______xxxxx_xx_xxx_x_x_ + _x__xxx_x__xxx___x_xxxx, ____x_______xxxx_xx_x_, _x_xxx_x___xxxxx___xx___, _xxxxx_x_x__x___xx___xx_);
                            }
                            break;
                        case QUERY_TYPE.PENDING_OPERATION:
                            {
                                queryResult = _x_x_xxx_x___x__xx_x__x._x___xxxxxxx__xx_xxxxxx(___x_x__xxx____x_x_xx_xx, fromD, toD, _xxx__x_xx_x_xxx_x_xx_x, _______xxxxx_xx_xxx_x_x_ + _x__xxx_x__xxx___x_xxxx, ____x_______xxxx_xx_x_, _x_xxx_x___xxxxx___xx___, _xxxxx_x_x__x___xx___xx_);
                            }
                            break;
                        case QUERY_TYPE.PENDING_OPERATION_ERROR:
                            {
                                queryResult = _x_x_xxx_x___x__xx_x__x._xx_________xx_xxx__x_xx(___x_x__xxx____x_x_xx_xx, fromD, toD, _xxx__x_xx_x_xxx_x_xx_x, _______xxxxx_xx_xxx_x_x_ + _x__xxx_x__xxx___x_xxxx, ____x_______xxxx_xx_x_, _x_xxx_x___xxxxx___xx___, _xxxxx_x_x__x___xx___xx_);
                            }
                            break;
                        default:
                            {
                                // The three Guid collections are copied, so the call receives
                                // lists taken at this moment rather than the live fields
                                // themselves.
                                List<Guid> ttId = new List<Guid>(this._x_xxx__x__x_x_x_x_x___x);
                                List<Guid> oFT = new List<Guid>(__xx_xx_xxx__xx_____xx);
                                List<Guid> cFT = new List<Guid>(_xx_x__x__x_xx__x_xx___x);
                                queryResult = _x_x_xxx_x___x__xx_x__x.__xxxx_x_xxx_x__xxxxxxx_(___x_x__xxx____x_x_xx_xx, ttId, cFT, oFT, fromD, toD, _xxx__x_xx_x_xxx_x_xx_x, _______xxxxx_xx_xxx_x_x_ + _x__xxx_x__xxx___x_xxxx, ____x_______xxxx_xx_x_, _x_xxx_x___xxxxx___xx___, _xxxxx_x_x__x___xx___xx_);
                            }
                            break;
                    }
                }
                catch (Exception )
                {
                    // Exceptions are ignored only when the stop flag is set, and any other
                    // exception is rethrown out of the worker thread.
                    if (__xx_x___x____x__x_x__xx)
                    {
                        // this was because we stoped a running thread on purpose
                    }
                    else 
                    {
                        throw;
                    }
                }
                finally{
                    // A run whose Guid is no longer last has been superseded, so it sets the
                    // shared stop flag and its result is dropped below. Doing this in finally
                    // means it also happens after an exception.
                    if (_xxx____xxx_x___xx_xxx__.Last() != tragetId)
                        __xx_x___x____x__x_x__xx = true;
                }

                if (__xx_x___x____x__x_x__xx)
                    return;

                // Results are applied on the UI thread. The flag is tested again inside because
                // the More button handler can set it after the worker's own check.
                Application.Invoke(
                new Action(() =>
                    {
                        _x___xx_xx_____xx__x_xxx.BackgroundColor = __xx__xxx__x_xxxxx__xx;
                        __xxx_xxxxxxxx______xx.BackgroundColor = __xx__xxx__x_xxxxx__xx;

                        if (__xx_x___x____x__x_x__xx){
                            // this was because we stoped a running thread on purpose     
                        }else{
                            ShowResult(queryResult);
                        }
                    })
                , true);
            });

            // As a background thread it does not keep the process alive when the application
            // exits.
            _xx_xxx__xxxx_x_x__xxx__.IsBackground= true;
            _xx_xxx__xxxx_x_x__xxx__.Start();
            // The searching pane is shown straight after the worker starts and stays until the UI
            // callback replaces it with results.
            ShowSearching();
        }

        /// <summary>
        /// Resets the row cache and the scroll position to the start of the new result and records
        /// its total row count. It then converts the returned data into the cached row list,
        /// passing true as the second argument.
        /// </summary>
        private void ShowResult(_x_________xxx___xx_xxx_._xxxx_xxxxx_x_xx_xxx_xx_ result)
        {
            this.__xx__xxx_xx__xxx_xx_x__.Clear();
            this.__xxx___xxx___xx___x_x_x = 0;
            this.__x_xx_x_x_x_x_____x_x = result._xx__xxxxxxxxxx_xxx_x_;
            this.__xx__xxx_xx__xxx_xx_x__ = _x_x_xxx_x___x__xx_x__x._xxxxx_x__x_x___(result.___xxx__x_x___xxx_x__, true).Thoughts;

            // The label shows the total count followed by localized text.
            ___xx__x_x_xx__x_x___xx_.Text = __x_xx_x_x_x_x_____x_x.ToString(_xxx_x_x__x_x__x__x____("Ç\u00A0", ""))
                + _xxx_x_x__x_x__x__x____("Â", "\u0089Ó°Ô\u007F·E")
                + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("ë¥·¡§¨Í¸\u0094\u0088ouz", "\u000EØ\u0097;BÑoèÕ?"), 0, false);

            // The scroll view's content is set back to the row container before rows are packed
            // from index 0.
            _x___xx_xx_____xx__x_xxx.Content = __xxx_xxxxxxxx______xx;
            this.ShowRows(0);
        }

        /// <summary>
        /// Colours both panes and fills the row container with a caption and a button that stops
        /// the running query.
        /// </summary>
        private void ShowSearching()
        {
            this._x___xx_xx_____xx__x_xxx.BackgroundColor = __xx__xxx__x_xxxxx__xx;
            this.__xxx_xxxxxxxx______xx.BackgroundColor = __xx__xxx__x_xxxxx__xx;
            // This is the same helper that ShowRows calls on the container before packing rows.
            _xx_xxx__x___x_x_____x.__xx_x_x____x_xx_x_x__(this.__xxx_xxxxxxxx______xx);

            var caption = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("¢\u0092\u008Ei\u007F`5kG`EQ\">6)\u0012", "qÏÓÛ[ûm\u0086"), 0, false);
            // Only the RECENCY view gets the extra fixed and localized text appended to its
            // caption.
            if (this._xx_x_____xxx__xxxx_x_x_ == VIEW_TYPE.RECENCY)
            {
                caption = caption + _xxx_x_x__x_x__x__x____("¥", "þæÞêò/Æô\u0093æ2\u0082Û¢F\u0089²") + _xxx_x_x__x_x__x__x____("ð", "F¯é\u001B~") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("zJFR6?|\n\u000F\u0015\u001A\u001C\u0012äÈèÙëÒÌ×Ó¯¬¾£\u00AD¶\u0085\u0089\u009FAh~U{v@\\M", ""), 0, false);
            }

            Label l1 = new _x_xx__xx_x__xxx_xx_x_x( caption) { TextColor = __x_x_xxx_x_xxx___xx_x_ , Margin=10};
            __xxx_xxxxxxxx______xx.PackStart(l1);

            Button MoreButton = new __x_xx___xx_x___x__x_xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____(";õóúúò\u008DéÐÖÜ£¡", ""),0,false)){ Margin=10};
            HBox l1box = new HBox();
            l1box.PackStart(MoreButton);
            __xxx_xxxxxxxx______xx.PackStart(l1box);

            // The stop flag is set before the abort, so the worker's catch and the later checks
            // treat the interruption as intended. Exceptions from Abort are ignored, and the field
            // is cleared whenever the thread was alive.
            MoreButton.Clicked += (sender, e) =>
            {
                __xx_x___x____x__x_x__xx = true;
                if (this._xx_xxx__xxxx_x_x__xxx__ != null && this._xx_xxx__xxxx_x_x__xxx__.IsAlive)
                {
                    try
                    {
                        this._xx_xxx__xxxx_x_x__xxx__.Abort();
                    }
                    catch (Exception )
                    {
                    }
                    finally
                    {
                        this._xx_xxx__xxxx_x_x__xxx__ = null;
                    }
                }
                _xx_xxx__x___x_x_____x.__xx_x_x____x_xx_x_x__(__xxx_xxxxxxxx______xx);
            };
        }

        /// <summary>
        /// Keeps the cache large enough for the current scroll position, fetching pages on demand,
        /// and re-renders only when the position or the visible count has moved enough.
        /// </summary>
        private void UpdateVisibleRows()
        {
            Int32 firstRow = Math.Max(this.__xxx___xxx___xx___x_x_x, 0);
            // No redraw is needed while the new first row stays strictly within the buffer of the
            // one last shown and the visible row count has not changed since the last pass.
            if (firstRow > this.___xxxxxx___xx_xx_xxx_xx - _x__xxx_x__xxx___x_xxxx && firstRow < this.___xxxxxx___xx_xx_xxx_xx + _x__xxx_x__xxx___x_xxxx
                && this._xx__x_x__xxxx_xxxx_x_x == this._______xxxxx_xx_xxx_x_x_)
                return;

            this._xx__x_x__xxxx_xxxx_x_x = this._______xxxxx_xx_xxx_x_x_;

            // The cache already holds every row needed past firstRow, so only rendering is
            // required.
            if (firstRow + this._______xxxxx_xx_xxx_x_x_ + _x__xxx_x__xxx___x_xxxx <= this.__xx__xxx_xx__xxx_xx_x__.Count)
            {
                this.ShowRows(firstRow);
                return;
            }

            // The cache is short but the total has enough rows, so at least the visible count plus
            // the buffer is fetched from the cache's end. For example, with 20 visible, a buffer
            // of 5, 30 cached, 100 total and firstRow 10, 35 rows are needed. It fetches max(5,
            // 25) = 25 rows from index 30, leaving 55 cached.
            if (firstRow + this._______xxxxx_xx_xxx_x_x_ + _x__xxx_x__xxx___x_xxxx <= this.__x_xx_x_x_x_x_____x_x)
            {
                Int32 r = Math.Max(firstRow + this._______xxxxx_xx_xxx_x_x_ + _x__xxx_x__xxx___x_xxxx - this.__xx__xxx_xx__xxx_xx_x__.Count, _______xxxxx_xx_xxx_x_x_ + _x__xxx_x__xxx___x_xxxx);
                _x_________xxx___xx_xxx_._xxx_x____x_________xx_ page = 
                    _x_x_xxx_x___x__xx_x__x.__x___x_x_x_x___x__x__x_(___x_x__xxx____x_x_xx_xx, this.__xx__xxx_xx__xxx_xx_x__.Count, r);
                this.__xx__xxx_xx__xxx_xx_x__.AddRange(page.Thoughts);
                this.ShowRows(firstRow);
                return;
            }

            // Near the end, the remainder is fetched and the last screenful is shown from the
            // total minus the visible count. A negative start is clamped to 0 by ShowRows.
            if (this.__xx__xxx_xx__xxx_xx_x__.Count < this.__x_xx_x_x_x_x_____x_x)
            {
                _x_________xxx___xx_xxx_._xxx_x____x_________xx_ rest = 
                    _x_x_xxx_x___x__xx_x__x.__x___x_x_x_x___x__x__x_(___x_x__xxx____x_x_xx_xx, this.__xx__xxx_xx__xxx_xx_x__.Count, this.__x_xx_x_x_x_x_____x_x - this.__xx__xxx_xx__xxx_xx_x__.Count);
                this.__xx__xxx_xx__xxx_xx_x__.AddRange(rest.Thoughts);
            }
            this.ShowRows(this.__x_xx_x_x_x_x_____x_x - this._______xxxxx_xx_xxx_x_x_);
        }

        private void ShowRows( Int32 firstRow)
        {
            ___xxxxxx___xx_xx_xxx_xx = firstRow;

            // Rendering starts up to the buffer before firstRow and takes the visible count plus a
            // second extra amount, cut to what the cache holds past start.
            Int32 start = Math.Max(firstRow - _x__xxx_x__xxx___x_xxxx, 0);
            Int32 count = Math.Min(_______xxxxx_xx_xxx_x_x_ + _x___x_x_xxx_xx______xxx, this.__xx__xxx_xx__xxx_xx_x__.Count - start);
            List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> thts = this.__xx__xxx_xx__xxx_xx_x__.GetRange(start, count);

            _xx_xxx__x___x_x_____x.__xx_x_x____x_xx_x_x__(this.__xxx_xxxxxxxx______xx);

            // When stopped, the container is left as the helper leaves it and nothing is packed.
            if (__xx_x___x____x__x_x__xx)
            {
                // this was because we stoped a running thread on purpose     
                return;
            }

            if (start > 0)
            {
                HBox mB = new HBox();
                // The top spacer stands in for the skipped rows at one row height each, so the
                // scroll extent stays as if they were present. For example, start 35 with a row
                // height of 30 gives 1050.
                mB.HeightRequest = start * ___xx__xx_xx___x______xx;
                this.__xxx_xxxxxxxx______xx.PackStart(mB);
            }

            this.__xx_xxxxx_xxxx_xx_xx( thts);
            if (start + count < __x_xx_x_x_x_x_____x_x)
            {
                HBox mE = new HBox();
                // The bottom spacer covers every row of the total that is not rendered, including
                // rows not yet fetched into the cache.
                mE.HeightRequest = ___xx__xx_xx___x______xx * (this.__x_xx_x_x_x_x_____x_x - (start + count));
                this.__xxx_xxxxxxxx______xx.PackStart(mE);
            }
        }
    }
}
