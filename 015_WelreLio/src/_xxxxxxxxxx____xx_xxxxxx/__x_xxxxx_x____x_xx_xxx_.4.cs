/*
 * Runs a search for thoughts on a background thread and shows the results in a scrolling list that
 * builds only the rows near the scroll position. Refresh resolves colors and waits until the
 * visible row count is known. It then starts a thread that picks a server query by the current
 * list filter, while ShowProgress fills the list box with a message and a cancel button. When the
 * query ends, the results go to the UI thread, where ShowResults loads the thoughts and DrawRows
 * lays out spacers around the drawn rows. LoadVisibleRows fetches more batches as the scroll
 * position passes what is loaded, and a shared cancel flag plus a list of run ids let cancelled or
 * superseded runs drop their results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xwt;
using BrainServer = WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx;
using ThoughtItem = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__;
using ListFilter = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x___x_x__x____x_x_x_x;
using ListSource = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_x_x_xx_x____x___xx_x;
using SearchResults = WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x__x_x__xx_xxx_xxxx__;
using ThoughtBatch = WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._xxxxx____x_x__xxxxx_x_x;
// using Localizer = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class __x_xxxxx_x____x_xx_xxx_ : VBox
    {
        #region Properties

        /// <summary>
        /// Starts as null and can only be assigned from inside this class.
        /// </summary>
        public _____x__xx_x__x_____xxx_ EachRunSearchData { get; private set; } = null;

        #endregion

        // Runs the search in the background and shows the thoughts that were found.
        public void Refresh(object sender, EventArgs e)
        {
            // Leaves early when either guard fails, so no thread is started and the current
            // contents stay as they are.
            if (!_x__xxx_x_xxx______xxxxx._____xx__x__xxxx_x__x_x || __x_xxx_xxxx_x__xxxx_xx_)
                return;

            BrainServer server = (BrainServer)___x_x__x_x________x;

            // These two values are resolved from the server settings only on the first Refresh;
            // the flag set below stops later calls from resolving them again.
            if (!__x_x_____xx_x_xx__x__)
            {
                _xxx_x_x_x_x___x_x_x__x = _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(server.__x___xxx_xx_x_xx_x____x.____xx_x_xx___x_x_x___.__xxx__xx__xx__x___x_x._xx_xx_xx__x_x_____xxxx_);
                _xxx_xx_xx___xxxxxxx_xxx = _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(server.__x___xxx_xx_x_xx_x____x.____xx_x_xx___x_x_x___.__xxx__xx__xx__x___x_x._x____x_x____xxx___xxxx);
                __x_x_____xx_x_xx__x__ = true;
            }

            // The number of visible rows is not known yet, so measure it once the view has its size.
            if (___x_x_xxx__xxx_xxxx_x_ == 0)
            {
                // The callback sets the visible row count to the scroll view's screen height
                // divided by the row height, e.g. 600 / 30 gives 20, and then calls Refresh, which
                // now gets past this check. A failure inside is swallowed and leaves the count at
                // 0. The callback returns false.
                _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(100, () =>
                {
                    try
                    {
                        ___x_x_xxx__xxx_xxxx_x_ = (int)(____x____xxx_xxxx__xx_.ScreenBounds.Height / ___x___xx__x_x_x__xxxxx_);
                        Refresh(null, null);
                    }
                    catch (Exception)
                    {
                    }
                    return false;
                });
                // No search runs until the scheduled callback calls Refresh again.
                return;
            }

            // The cancel flag is cleared before the new thread starts, so a cancel from an earlier
            // run does not stop this one.
            __x_xx_xxx__xxxx_xx_x_xx = false;
            _xx_xxxx_x__xx_xx____x = _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(server._xxxxx___xx____x__x_x_xx.__xxx__xx__xx__x___x_x._x________x__xx______xx);
            ___xx_xx__x_x_____x_x__ = _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(server._xxxxx___xx____x__x_x_xx.__xxx__xx__xx__x___x_x._____x__xx_x_x___xx__);
            // The last of these three is the background color used both while the progress message
            // shows and when results arrive.
            ____xx__x_x_xx_x_xx_x = _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(server._____xxx__xxx____xx_x_x.__x_xx___xx_x__x_x__xx_);

            ___x_x_xx___x_xxx_x__x__ = new Thread(() =>
            {
                SearchResults results = null;
                // Each run registers a fresh id; the finally block compares it with the last id
                // added to tell whether a newer run has started since.
                Guid runId = Guid.NewGuid();
                _x__xxxxx___x_xxx_x_x_.Add(runId);

                try
                {
                    BrainServer brain = (BrainServer)___x_x__x_x________x;
                    // MinValue means no bound and is passed unchanged; any other date is converted
                    // to UTC.
                    DateTime fromDate = ___xxx__xx_x__xx__xx_xx == DateTime.MinValue ? DateTime.MinValue : ___xxx__xx_x__xx__xx_xx.ToUniversalTime();
                    // Adding one day moves the end bound past the chosen day, so items from that
                    // day fall inside the range.
                    DateTime toDate = ___x_xxx__x____x_xx_x_xx == DateTime.MinValue ? DateTime.MinValue : ___x_xxx__x____x_xx_x_xx.ToUniversalTime() + TimeSpan.FromDays(1);
                    // Asks for the visible rows plus the margin rows, e.g. 20 + 50 = 70, so the
                    // first draw has rows beyond the screen.
                    int count = ___x_x_xxx__xxx_xxxx_x_ + _xxxx__xx_x_x_x_xxx____;

                    // Each filter maps to its own server query. Every case except Pinned passes
                    // the date range, and the default case searches by three id lists.
                    switch (___x_x_x_x_xxxx___x__)
                    {
                        case ListFilter.RecentlyAdded:
                            results = brain._x_xxx_x_xxx__x_x___xxx(_xx___x_x__x_x_x__x, fromDate, toDate, _x__xx_x__xx_x_xxx______, count, __xxxxxxxxxx_x_xxx_x__, _x__x_x__xxx_____xx__x__, _xxx_x_______xx__xxxx_xx);
                            break;
                        case ListFilter.RecentlyUpdated:
                            results = brain._xxx_xxxx__xx___x_x____x(_xx___x_x__x_x_x__x, fromDate, toDate, _x__xx_x__xx_x_xxx______, count, __xxxxxxxxxx_x_xxx_x__, _x__x_x__xxx_____xx__x__, _xxx_x_______xx__xxxx_xx);
                            break;
                        case ListFilter.RecentlyAccessed:
                            results = brain.___x____xx___xxx__x__x_(_xx___x_x__x_x_x__x, fromDate, toDate, _x__xx_x__xx_x_xxx______, count, __xxxxxxxxxx_x_xxx_x__, _x__x_x__xxx_____xx__x__, _xxx_x_______xx__xxxx_xx);
                            break;
                        case ListFilter.Pinned:
                            results = brain.___xx_xx__xxx__xxx__x_(_xx___x_x__x_x_x__x, count, __xxxxxxxxxx_x_xxx_x__, _x__x_x__xxx_____xx__x__, _xxx_x_______xx__xxxx_xx);
                            break;
                        case ListFilter.QueryEntered:
                            {
                                int timeLimit = -1;
                                // When the text parses as an integer, it is multiplied by 1000
                                // before being passed as the time limit.
                                if (int.TryParse(_xx_xx____x_xx__x_xx___, out timeLimit))
                                    timeLimit *= 1000;

                                results = brain.__x_____xxxx____x_xxxx_(_xx___x_x__x_x_x__x, _x_x_x_______xx_____x_, _xx_xx_x___xxx__x__, timeLimit, fromDate, toDate, _x__xx_x__xx_x_xxx______, count, __xxxxxxxxxx_x_xxx_x__, _x__x_x__xxx_____xx__x__, _xxx_x_______xx__xxxx_xx);
                                break;
                            }
                        case ListFilter.RecentlySelected:
                            results = brain.________xx_x_xx____x__x_(_xx___x_x__x_x_x__x, fromDate, toDate, _x__xx_x__xx_x_xxx______, count, __xxxxxxxxxx_x_xxx_x__, _x__x_x__xxx_____xx__x__, _xxx_x_______xx__xxxx_xx);
                            break;
                        case ListFilter.Forgotten:
                            results = brain._x_x__xx_____x___xxx_xxx(_xx___x_x__x_x_x__x, fromDate, toDate, _x__xx_x__xx_x_xxx______, count, __xxxxxxxxxx_x_xxx_x__, _x__x_x__xxx_____xx__x__, _xxx_x_______xx__xxxx_xx);
                            break;
                        default:
                            {
                                // The three id collections are copied into new lists, so the query
                                // gets its own lists rather than the fields themselves.
                                List<Guid> secondIds = new List<Guid>(___x_x_x_xxx__xxxx_xx_);
                                List<Guid> thirdIds = new List<Guid>(_x_xxx_xx__xx__xx_x_x___);
                                List<Guid> firstIds = new List<Guid>(_x__xx______xx____xx_xx);
                                results = brain.__x___x_x_x__x__xx__x__x(_xx___x_x__x_x_x__x, firstIds, secondIds, thirdIds, fromDate, toDate, _x__xx_x__xx_x_xxx______, count, __xxxxxxxxxx_x_xxx_x__, _x__x_x__xxx_____xx__x__, _xxx_x_______xx__xxxx_xx);
                                break;
                            }
                    }
                }
                catch (Exception)
                {
                    // Errors are rethrown only if the run was not cancelled; after a cancel they
                    // are dropped and results stays null.
                    if (!__x_xx_xxx__xxxx_xx_x_xx)
                        throw;
                }
                finally
                {
                    // A newer search has started, so this one is no longer wanted.
                    if (_x__xxxxx___x_xxx_x_x_.Last() != runId)
                        __x_xx_xxx__xxxx_xx_x_xx = true;
                }

                // A cancelled or superseded run stops here without touching the UI.
                if (__x_xx_xxx__xxxx_xx_x_xx)
                    return;

                // The UI work runs on the UI thread. Both flags are checked again there because
                // the control may have been disposed, or the search cancelled, while the call was
                // queued.
                Application.Invoke(() =>
                {
                    if (IsDisposed || __x_xx_xxx__xxxx_xx_x_xx)
                        return;

                    ____x____xxx_xxxx__xx_.BackgroundColor = ____xx__x_x_xx_x_xx_x;
                    __xxx_x_x_xx_xxxxxx_.BackgroundColor = ____xx__x_x_xx_x_xx_x;
                    ShowResults(results);
                }, true);
            });

            // As a background thread it does not keep the process alive if the application exits
            // during a search.
            ___x_x_xx___x_xxx_x__x__.IsBackground = true;
            ___x_x_xx___x_xxx_x__x__.Start();

            // The progress view is built right after the thread starts; the results replace it
            // later because DrawRows clears the box first.
            ShowProgress();
        }

        /// <summary>
        /// Replaces the loaded thoughts with those for the result ids, resets the scroll row to 0,
        /// takes the total from the results and writes it into the count label, then draws from row
        /// 0.
        /// </summary>
        private void ShowResults(SearchResults results)
        {
            __x_xxx__x_xx_x_x_xxxxx_.Clear();

            __x__xxxxxx_____x__xx = 0;
            // The total can be larger than the number of loaded thoughts; it sizes the bottom
            // spacer and caps later fetches.
            __xxx__xx____x_x_x_x = results._xx_x_x_xx_____x__x_x__x;

            // Show the results for all the thoughts.
            __x_xxx__x_xx_x_x_xxxxx_ = ((BrainServer)___x_x__x_x________x)._____x_xxxx______xx___x_(results._xxx_x_xx__x_xx_x_xxxxx_, true).Thoughts;
            _x_x_x_x__x_xx_xx_x_x_.Text = __xxx__xx____x_x_x_x.ToString(_x__xxx_xx_x__x_xxx_x___("!F", "\u001Eñ\u0008WòÇ!gÚ")) + _x__xxx_xx_x__x_xxx_x___("\u0096", "") + Localizer.GetText(_x__xxx_xx_x__x_xxx_x___("¤\u0098ucan\u000FzJFR6?", "8\u0010@nöÙ\u0096"), 0, false);

            // The list box goes back into the scroll view, replacing whatever content it held,
            // before the rows are drawn.
            ____x____xxx_xxxx__xx_.Content = __xxx_x_x_xx_xxxxxx_;

            DrawRows(0);
        }

        // Shows a message while the search runs, with a button to cancel it.
        private void ShowProgress()
        {
            ____x____xxx_xxxx__xx_.BackgroundColor = ____xx__x_x_xx_x_xx_x;
            __xxx_x_x_xx_xxxxxx_.BackgroundColor = ____xx__x_x_xx_x_xx_x;

            // This is the same helper DrawRows uses to clear the box, so earlier rows go before
            // the message is added.
            _x__x_x______xx__xxx__x.____xx_xxx__x___xx(__xxx_x_x_xx_xxxxxx_);

            string message = Localizer.GetText(_x__xxx_xx_x__x_xxx_x___("\u009Bµ§±\u0097\u0098Ý³lYbxyWI@I", "ý¤\t\u001EÑQþ\u008FÁêR"), 0, false);

            // When the list comes from a query, a second localized line is appended to the
            // message.
            if (_xxx_x_xxxxx__x_______ == ListSource.Query)
                message = message + _x__xxx_xx_x__x_xxx_x___("\u007F", "éhr°ÍØFÞuL\nvù2YÍ") + _x__xxx_xx_x__x_xxx_x___("Û", "[a#ñU³") + Localizer.GetText(_x__xxx_xx_x__x_xxx_x___("UkesQ^\u001FkP49=5\u0005+\t6\nñíðòÌÍÁÂÎ\u0097¢¨¼£\u0086\u0080·\u0099Wg}n", ""), 0, false);

            Label messageLabel = new ____x_x_xx_x_x_xxx__x__x(message)
            {
                TextColor = _xx_xxxx_x__xx_xx____x,
                Margin = 10
            };
            __xxx_x_x_xx_xxxxxx_.PackStart(messageLabel);

            Button cancelButton = new _x_x_xx__x_xxxx_x__xxxxx(Localizer.GetText(_x__xxx_xx_x__x_xxx_x___("'\u0019\u0007\u000Eîæ¡ÕüÊÈ×Õ", "+hãí"), 0, false));
            cancelButton.Margin = 10;
            HBox buttonRow = new HBox();
            buttonRow.PackStart(cancelButton);
            __xxx_x_x_xx_xxxxxx_.PackStart(buttonRow);

            // Sets the shared flag so the thread's result is discarded, tries to abort the thread
            // while swallowing any error, drops the thread reference and clears the box.
            cancelButton.Clicked += delegate
            {
                __x_xx_xxx__xxxx_xx_x_xx = true;

                if (___x_x_xx___x_xxx_x__x__ != null && ___x_x_xx___x_xxx_x__x__.IsAlive)
                {
                    try
                    {
                        ___x_x_xx___x_xxx_x__x__.Abort();
                    }
                    catch (Exception)
                    { }
                    finally
                    {
                        ___x_x_xx___x_xxx_x__x__ = null;
                    }
                }

                _x__x_x______xx__xxx__x.____xx_xxx__x___xx(__xxx_x_x_xx_xxxxxx_);
            };
        }

        // Loads more thoughts when needed and redraws the rows around the scroll position.
        private void LoadVisibleRows()
        {
            // A negative scroll row is treated as 0.
            int firstRow = Math.Max(__x__xxxxxx_____x__xx, 0);

            // The rows already drawn still cover the visible area.
            if (firstRow > __xxx___x___xxx_____x___ - _xxxx__xx_x_x_x_xxx____ && firstRow < __xxx___x___xxx_____x___ + _xxxx__xx_x_x_x_xxx____ && _xxxxx_x__x_x_x_x_xxx_x == ___x_x_xxx__xxx_xxxx_x_)
                return;

            // The row count is recorded so that a change in it forces a redraw even inside the
            // margin. For example, with a drawn start of 100 and a margin of 50, rows 51 to 149
            // skip redrawing while the count stays the same.
            _xxxxx_x__x_x_x_x_xxx_x = ___x_x_xxx__xxx_xxxx_x_;

            // Enough thoughts are already loaded to cover the visible rows plus the margin, so
            // only a redraw is needed.
            if (firstRow + ___x_x_xxx__xxx_xxxx_x_ + _xxxx__xx_x_x_x_xxx____ <= __x_xxx__x_xx_x_x_xxxxx_.Count)
            {
                DrawRows(firstRow);
                return;
            }

            // The next batch starts at the loaded count and holds at least the visible rows plus
            // the margin. For example, with 20 visible, a margin of 50, 200 loaded and a first row
            // of 160, 230 are needed, so max(30, 70) = 70 thoughts are fetched.
            if (firstRow + ___x_x_xxx__xxx_xxxx_x_ + _xxxx__xx_x_x_x_xxx____ <= __xxx__xx____x_x_x_x)
            {
                int count = Math.Max(firstRow + ___x_x_xxx__xxx_xxxx_x_ + _xxxx__xx_x_x_x_xxx____ - __x_xxx__x_xx_x_x_xxxxx_.Count, ___x_x_xxx__xxx_xxxx_x_ + _xxxx__xx_x_x_x_xxx____);
                ThoughtBatch batch = ((BrainServer)___x_x__x_x________x).__xxxxxx__x__x____x_xxxx(_xx___x_x__x_x_x__x, __x_xxx__x_xx_x_x_xxxxx_.Count, count);
                __x_xxx__x_xx_x_x_xxxxx_.AddRange(batch.Thoughts);
                DrawRows(firstRow);
                return;
            }

            // Near the end, whatever remains up to the total is fetched, and the last screenful is
            // drawn starting at the total minus the visible rows.
            if (__x_xxx__x_xx_x_x_xxxxx_.Count < __xxx__xx____x_x_x_x)
            {
                ThoughtBatch rest = ((BrainServer)___x_x__x_x________x).__xxxxxx__x__x____x_xxxx(_xx___x_x__x_x_x__x, __x_xxx__x_xx_x_x_xxxxx_.Count, __xxx__xx____x_x_x_x - __x_xxx__x_xx_x_x_xxxxx_.Count);
                __x_xxx__x_xx_x_x_xxxxx_.AddRange(rest.Thoughts);
            }

            DrawRows(__xxx__xx____x_x_x_x - ___x_x_xxx__xxx_xxxx_x_);
        }

        /// <summary>
        /// Rebuilds the list box for one window of rows: it starts at startRow minus the margin and
        /// holds at most the visible rows plus 400. Empty boxes above and below, sized by the row
        /// height, make the scroll range match the full total.
        /// </summary>
        private void DrawRows(int startRow)
        {
            // Stores the start so LoadVisibleRows can tell whether the next scroll position is
            // still covered.
            __xxx___x___xxx_____x___ = startRow;

            // Get the data.
            int firstRow = Math.Max(startRow - _xxxx__xx_x_x_x_xxx____, 0);
            // The window is also limited by how many loaded thoughts follow firstRow.
            int rowCount = Math.Min(___x_x_xxx__xxx_xxxx_x_ + 400, __x_xxx__x_xx_x_x_xxxxx_.Count - firstRow);  // Thats more than the size of a screen, so it should be good.
            List<ThoughtItem> rows = __x_xxx__x_xx_x_x_xxxxx_.GetRange(firstRow, rowCount);

            // Clear what's already shown.
            _x__x_x______xx__xxx__x.____xx_xxx__x___xx(__xxx_x_x_xx_xxxxxx_);

            // When cancelled, the box is left empty after clearing.
            if (__x_xx_xxx__xxxx_xx_x_xx)
                return;

            // Draw an empty canvas to give the 
            // illusion of having loaded all the rows.
            if (firstRow > 0)
            {
                HBox topSpacer = new HBox();
                // E.g. a row height of 30 and a firstRow of 50 give a spacer 1500 high, standing
                // in for the rows above.
                topSpacer.HeightRequest = ___x___xx__x_x_x__xxxxx_ * firstRow;

                __xxx_x_x_xx_xxxxxx_.PackStart(topSpacer);
            }

            // Draw visible rows.
            _x_x_xxxxx___xxxxx__xxxx(rows);

            // Draw a second empty canvas to give the 
            // illusion all the rows have loaded.
            if (firstRow + rowCount < __xxx__xx____x_x_x_x)
            {
                HBox bottomSpacer = new HBox();
                // Stands in for the rows between the drawn window and the total, e.g. a total of
                // 1000, firstRow 50, 420 rows drawn and a height of 30 give 30 * 530 = 15900.
                bottomSpacer.HeightRequest = ___x___xx__x_x_x__xxxxx_ * (__xxx__xx____x_x_x_x - (firstRow + rowCount));

                __xxx_x_x_xx_xxxxxx_.PackStart(bottomSpacer);
            }
        }
    }
}
