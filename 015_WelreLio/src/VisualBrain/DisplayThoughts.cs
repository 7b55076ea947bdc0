/*
 * Shows a paged, scrollable list of the thoughts found by a search around one thought.
 * OnAddedToContainer first waits until the scroll area has a measurable height, then runs the
 * search on a background thread chosen by ActionType and hands the result to DisplayResult on the
 * UI thread. RedisplaySearchPanel shows a waiting label and a back button while the search runs.
 * DisplayThoughtInfos draws only a window of the loaded thoughts between two spacer boxes, and
 * Next loads more results through GetNextElements when that window moves past the loaded list. The
 * shared flag _wasDisposed stops stale or cancelled searches from drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio.Core;
using WelreLio.Data;
using WelreLio.Data.Sqlite;
using WelreLio.Data.Temporal;
using Xwt;

namespace WelreLio.VisualBrain
{
    /// <summary>
    /// Widget that displays the thoughts associated with a knowledge point
    /// </summary>
    public partial class DisplayThoughts : VBox
    {
        public VisualBrainView View
        {
            get;
            private set;
        }

        #region Events handling

        /// <summary>
        /// Event handler for when the class is added to its container
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnAddedToContainer(object sender, EventArgs e)
        {
            // Nothing happens until the options are loaded, and nothing happens after the widget
            // is stopped.
            if (!_options.IsLoaded || _isStopped) return;
            // The widget and border colours are read from the options only on the first call that
            // gets this far.
            if (!_optionsApplied)
            {
                _colorForWidgets = ((LocalBrain)_brain).Options.Display.Colors.COLOR_FOR_WIDGETS.ToXwtColor();
                _colorForBorder = ((LocalBrain)_brain).Options.Display.Colors.COLOR_FOR_BORDER.ToXwtColor();
                _optionsApplied = true;
            }
            // The page size is unknown until the widget has a screen size. So the method schedules
            // itself again after 100 ms and returns, and it keeps doing this while the computed
            // height is still 0.
            if (_heightToFit == 0)
            {
                XwtUtils.TimeoutInvoke(100, new Func<bool>(() =>
                {
                    try
                    {
                        // Gives the number of whole thought rows that fit. For example, a
                        // 600-pixel-high area with 30-pixel rows gives 20. Any exception while
                        // measuring is ignored, and the callback returns false so the timeout does
                        // not repeat by itself.
                        _heightToFit = (int)(_scrollArea.ScreenBounds.Height / THOUGHT_HEIGHT);
                        OnAddedToContainer(null, null);
                    }
                    catch(Exception)
                    {
                    }
                    return false;
                }));
                return;
            }
            // The flag is cleared so that this new search can draw its result.
            _wasDisposed = false;
            _colorHyperlink = ((LocalBrain)_brain).Style.Colors.COLOR_FOR_THOUGHTS.ToXwtColor();
            _colorButton = ((LocalBrain)_brain).Style.Colors.COLOR_FOR_BUTTONS.ToXwtColor();
            _colorForHome = ((LocalBrain)_brain).HomeStyle.COLOR_FOR_HOME.ToXwtColor();
            _milliSecondEvent = new Thread(new ThreadStart(() =>
            {
                ResultOfSearch resultOfSearch = null;
                // Each search thread records its own id. The finally block uses this to tell
                // whether a newer search has started since.
                var exportRun = Guid.NewGuid();
                _threadsRun.Add(exportRun);
                try
                {
                    // DateTime.MinValue means no bound and is passed through unchanged. A real
                    // bound is converted to UTC.
                    var start = _minDate == DateTime.MinValue ? DateTime.MinValue : _minDate.ToUniversalTime();
                    // One day is added to the upper bound so that thoughts from the whole of the
                    // last selected day are included.
                    var end = _maxDate == DateTime.MinValue ? DateTime.MinValue : _maxDate.ToUniversalTime()
                        + TimeSpan.FromDays(1);
                    switch (ActionType)
                    {
                        case SearchType.AllAssociatedKnowledgePoints:
                            // Every query asks for one visible page plus MAX_BATCH_SIZE extra
                            // items. Next fetches the rest later through GetNextElements.
                            resultOfSearch = ((LocalBrain)_brain).GetAllAssociatedKnowledgePoints(_thoughtId,
                                start, end, _timeScope,
                                _heightToFit + MAX_BATCH_SIZE,
                                Search, Order, _filter);
                            break;
                        case SearchType.DirectlyAssociatedKnowledgePoints:
                            resultOfSearch = ((LocalBrain)_brain).GetDirectlyAssociatedKnowledgePoints(
                                _thoughtId, start, end, _timeScope, _heightToFit + MAX_BATCH_SIZE,
                                Search, Order, _filter);
                            break;
                        case SearchType.ParentsKnowledgePoints:
                            resultOfSearch = ((LocalBrain)_brain).GetParentsKnowledgePoints(
                                _thoughtId, start, end, _timeScope, _heightToFit + MAX_BATCH_SIZE,
                                Search, Order, _filter);
                            break;
                        case SearchType.QuestionsTitledLike:
                            resultOfSearch = ((LocalBrain)_brain).GetQuestionsTitledLike(
                                _thoughtId, _heightToFit + MAX_BATCH_SIZE,
                                Search, Order, _filter);
                            break;
                        case SearchType.ThoughtsForTags:
                            // If _distance is not an integer, -1 is passed. Otherwise the parsed
                            // value is multiplied by 1000, so "3" becomes 3000.
                            if (!int.TryParse(_distance, out int maxDeepness))
                            {
                                maxDeepness = -1;
                            }
                            else
                            {
                                maxDeepness *= 1000;
                            }
                            resultOfSearch = ((LocalBrain)_brain).GetKnowledgePointsForTags(
                                _thoughtId, _tagSelection, _typeOfThought, maxDeepness, start, end,
                                _timeScope, _heightToFit + MAX_BATCH_SIZE,
                                Search, Order, _filter);
                            break;
                        case SearchType.QuestionsAbout:
                            resultOfSearch = ((LocalBrain)_brain).GetQuestionsAbout(
                                _thoughtId, start, end, _timeScope, _heightToFit + MAX_BATCH_SIZE,
                                Search, Order, _filter);
                            break;
                        case SearchType.OngoingThoughts:
                            resultOfSearch = ((LocalBrain)_brain).GetOngoingThoughts(
                                _thoughtId, start, end, _timeScope, _heightToFit + MAX_BATCH_SIZE,
                                Search, Order, _filter);
                            break;
                        default:
                            // The filter lists are copied, so the query works on a snapshot that
                            // later changes to the fields do not affect.
                            var tags = new List<Guid>(this._infosFilterFrom);
                            var thoughtsFilterFrom = new List<Guid>(this._thoughtsFilterFrom);
                            var thoughtsFilterTo = new List<Guid>(this._thoughtsFilterTo);
                            resultOfSearch = ((LocalBrain)_brain).GetAllAssociatedKnowledgePointsByTags(
                                _thoughtId, thoughtsFilterTo, tags, thoughtsFilterFrom,
                                start, end, _timeScope, _heightToFit + MAX_BATCH_SIZE,
                                Search, Order, _filter);
                            break;
                    }
                }
                catch (Exception)
                {
                    // An exception is passed on only while the search is still wanted. After
                    // cancellation it is swallowed and resultOfSearch stays null.
                    if (!_wasDisposed)
                    {
                        throw;
                    }
                }
                finally
                {
                    // If another search registered after this one, this result is out of date.
                    // Setting the flag makes this thread return without drawing.
                    if (_threadsRun.Last() != exportRun)
                    {
                        // we didn't spawn the last
                        _wasDisposed = true;
                    }
                }
                if (_wasDisposed) return;
                Application.Invoke(new Action(() =>
                {
                    // The flag is checked again on the UI thread, because the widget may have been
                    // disposed or the search cancelled while the call was queued.
                    if (this.IsDisposed || _wasDisposed)
                    {
                        return;
                    }
                    _scrollArea.BackgroundColor = _colorForHome;
                    _thoughtsPanel.BackgroundColor = _colorForHome;
                    DisplayResult(resultOfSearch);
                }), true);
            }));
            // As a background thread, a search still running does not keep the process alive.
            _milliSecondEvent.IsBackground = true;
            _milliSecondEvent.Start();
            // The waiting panel is built at once on the calling thread, while the search thread is
            // still running.
            RedisplaySearchPanel();
        }

        #endregion

        /// <summary>
        /// Move to the next page
        /// </summary>
        private void Next()
        {
            // Skips the redraw when the requested position is within MAX_BATCH_SIZE of the window
            // already drawn and the page height has not changed.
            int position = Math.Max(_position, 0);
            if (position > _startIndex - MAX_BATCH_SIZE && position < _startIndex + MAX_BATCH_SIZE
                && _positionEnd == _heightToFit)
            {
                return;
            }
            _positionEnd = _heightToFit;
            // If the loaded list already covers the position plus a page and a batch, the window
            // is simply redrawn there.
            if (position + _heightToFit + MAX_BATCH_SIZE <= _thoughtsInSearch.Count)
            {
                DisplayThoughtInfos(position);
                return;
            }
            else if (position + _heightToFit + MAX_BATCH_SIZE <= _nbThoughtsTotal)
            {
                // Fetches at least a page plus a batch. For example, with a page of 20, a batch of
                // 100, 150 loaded and a position of 100, the missing count is 70, so 120 items are
                // fetched starting at index 150.
                var lengthToRetrieve = Math.Max(
                    position + _heightToFit + MAX_BATCH_SIZE - _thoughtsInSearch.Count,
                    _heightToFit + MAX_BATCH_SIZE);
                var resultOfSearch = ((LocalBrain)_brain).GetNextElements(_thoughtId,
                    _thoughtsInSearch.Count, lengthToRetrieve);
                this._thoughtsInSearch.AddRange(resultOfSearch.Thoughts);
                DisplayThoughtInfos(position);
                return;
            }
            else if (_thoughtsInSearch.Count < _nbThoughtsTotal)
            {
                // Near the end of the results, everything still unloaded is fetched and the last
                // page is shown.
                var resultOfSearch = ((LocalBrain)_brain).GetNextElements(_thoughtId,
                    _thoughtsInSearch.Count, _nbThoughtsTotal - _thoughtsInSearch.Count);
                this._thoughtsInSearch.AddRange(resultOfSearch.Thoughts);
            }
            DisplayThoughtInfos(_nbThoughtsTotal - _heightToFit);
        }

        /// <summary>
        /// Replaces all loaded thoughts with the new search result. It resets the position to the
        /// top, updates the count label and draws from index 0.
        /// </summary>
        private void DisplayResult(ResultOfSearch resultOfSearch)
        {
            this._thoughtsInSearch.Clear();
            _position = 0;
            _nbThoughtsTotal = resultOfSearch.TotalNumber;
            this._labelForThoughtCount.Text = _nbThoughtsTotal.ToString() + " " + Strings.Translation(0x8FE1);
            // The search result carries only ids, so they are turned into thought objects here.
            // This list becomes the cache that Next extends.
            this._thoughtsInSearch = ((LocalBrain)_brain).ConvertSearchResultIntoOpenedThoughts(resultOfSearch.ThoughtIds, true).Thoughts;
            _scrollArea.Content = _thoughtsPanel;
            this.DisplayThoughtInfos(0);
        }

        private void RedisplaySearchPanel()
        { 
            _scrollArea.BackgroundColor = _colorForHome;
            _thoughtsPanel.BackgroundColor = _colorForHome;

            VisualBrain.ResetWidget(_thoughtsPanel);

            var labelToDisplay = Strings.Translation(0x9191);
            // The Preambule research type appends extra text to the waiting label.
            if (_researchType == ResearchType.Preambule)
            {
                labelToDisplay += Strings.Translation(0x5A0B) + Strings.Translation(0xB778) +
                    Strings.Translation("9474B09801684F358451A49D5E61DEB3");
            }
            var label = new HtmlLabel(labelToDisplay)
            {
                TextColor = _colorHyperlink,
                Margin = 10
            };
            _thoughtsPanel.PackStart(label);
         
            var backButton = new FlatButton(Strings.Translation(0x841A))
            {
                Margin = 10
            };
            var cell = new HBox();
            cell.PackStart(backButton);
            _thoughtsPanel.PackStart(cell);

            backButton.Clicked += (s, e) =>
            {
                // Setting the flag first makes a running search drop its result and swallow any
                // exception, even if aborting the thread fails.
                this._wasDisposed = true;
                if (_milliSecondEvent != null && _milliSecondEvent.IsAlive)
                {
                    try
                    {
                        // Any exception from the abort is ignored, and the field is cleared in
                        // every case, so the next check sees no thread.
                        this._milliSecondEvent.Abort();
                    } catch(Exception)
                    {
                    }
                    finally
                    {
                        this._milliSecondEvent = null;
                    }
                }
                VisualBrain.ResetWidget(_thoughtsPanel);
            };
        }

        /// <summary>
        /// Draws only part of the loaded list, starting MAX_BATCH_SIZE before the requested index.
        /// Spacer boxes stand in for every row above and below it, so the scroll bar still matches
        /// the total count.
        /// </summary>
        private void DisplayThoughtInfos(int thoughtsToSkip)
        {
            _startIndex = thoughtsToSkip;
            // For example, skipping 250 with a batch of 100 starts the window at 150. Skipping 40
            // would clamp it to 0.
            int firstIndex = Math.Max(thoughtsToSkip - MAX_BATCH_SIZE, 0);
            // Continuing the example with a page of 20 and 300 loaded thoughts: at most 420 rows
            // are allowed, but only 150 remain from index 150, so 150 are drawn.
            int count = Math.Min(_heightToFit + 400, this._thoughtsInSearch.Count - firstIndex);

            List<KnowledgePoint> thoughtsToDisplay = this._thoughtsInSearch.GetRange(firstIndex, count);

            VisualBrain.ResetWidget(_thoughtsPanel);
            // After a cancellation, the panel is left empty.
            if (_wasDisposed)
            {
                return;
            }

            if (firstIndex > 0)
            {
                var emptyLabelFirst = new HBox();
                // The top spacer takes up the height of the rows that are not drawn, so the drawn
                // rows sit at their true scroll position.
                emptyLabelFirst.HeightRequest = THOUGHT_HEIGHT * firstIndex;
                _thoughtsPanel.PackStart(emptyLabelFirst);
            }

            this.DisplayThoughtsFromKnowledgePoints(
                thoughtsToDisplay);

            // The bottom spacer covers every row up to the total count, including rows not loaded
            // yet.
            if (firstIndex + count < _nbThoughtsTotal)
            {
                var emptyLabel = new HBox();
                emptyLabel.HeightRequest = THOUGHT_HEIGHT * (_nbThoughtsTotal 
                    - (firstIndex + count));
                _thoughtsPanel.PackStart(emptyLabel);
            }
        }
    }
}
