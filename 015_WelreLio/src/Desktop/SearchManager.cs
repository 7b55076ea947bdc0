/*
 * Drives a search box whose query runs through a staged search and fills a floating results
 * window. Typed text first passes ProcessQuery, which trims multi-entry input, clears the list on
 * empty input and opens an existing thought or link when the text is a GUID. StartSearch then
 * searches other brains and preferences for a global request, or else runs a local search and, in
 * full-text mode, note and attachment searches. Each stage filters its entries, adds them to the
 * shown list and records the ids and names it used. Activating an item in the list records the
 * selection, and AcceptSelection raises ResultsListClosed so the owner can read it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Events;
using WelreLio.Core;
using WelreLio.Core.Search;
using WelreLio.Desktop.Actions;
using WelreLio.Model;
using WelreLio.Model.Entities;
using WelreLio.Utils;
using Xwt;

namespace WelreLio.Desktop
{
    public sealed class SearchManager : SearchBoxBase
    {
        /// <summary>
        /// Shared by every instance. ShowResultsList adds each window it creates and
        /// ResultsList_DeletedEvent removes it, so the last element is the most recently created
        /// window that is still alive.
        /// </summary>
        static List<ResultsListWindow> _resultsListWindows = new List<ResultsListWindow>();

        private readonly SearchContext _context;
        /// <summary>
        /// The single results window of this instance. It is null until ShowResultsList creates it
        /// and again after its Disposed event runs ResultsList_DeletedEvent.
        /// </summary>
        private ResultsListWindow _searchResultsListWindow;
        /// <summary>
        /// The two include flags act as alternatives. SetResultsListIncludes and the toolbar
        /// toggles never leave both set after a toggle, and StartSearch checks the thoughts flag
        /// first.
        /// </summary>
        private bool _resultsListIncludeOtherThoughts;
        private bool _resultsListIncludeOtherContent;
        /// <summary>
        /// Running total of real entries for the current search, without headers and messages. It
        /// drives the status text, first-result selection, pending accept and HasVisibleResults.
        /// </summary>
        private int _searchResultsListTotalUserAuthorizedCount;
        private int _searchResultsListThoughtsCacheCount;
        private int _searchResultListOtherCacheCount;
        /// <summary>
        /// Ids an entry must have to pass FilterResults. It is null when no include option is
        /// active, which means no filtering.
        /// </summary>
        private HashSet<Guid> _allowedThoughtIds;
        private HBox _toolbar;
        private MenuIconButton _optionsButton;
        private Label _statusLabel;
        private CheckBox _resultsListShowOtherThoughtsButton;
        private CheckBox _resultsListShowOtherContentButton;
        /// <summary>
        /// Small "searching" window shown under the box while a search takes longer than 250 ms.
        /// CloseInternalOnlyUIState disposes it and sets this field back to null.
        /// </summary>
        private SearchingStatusWindow _resultListLocationRefreshed;
        private bool _keepResultsListOpen;
        private bool _selectFirstResult;
        private bool _showResultCount;
        private bool _showIncludeToggles;
        private bool _showOptionsButton;
        private bool _showSearchScopeHint;
        private bool _offerToOpenUrls;
        private bool _searchOtherSources;
        private bool _compactResultsList;
        private double _resultsListExtraHeight;
        private SearchAction _selectedAction;
        private PreferenceSearch.PreferenceEntry _selectedPreference;
        public EventHandler ResultsListClosed;

        /// <summary>
        /// Depth passed to GetNeighborhoodIds when results are limited to the active thought's
        /// neighborhood.
        /// </summary>
        private int _neighborhoodDepth = 3;
        /// <summary>
        /// Thought ids from the current search, appended by RememberResults without removing
        /// duplicates. ClearResults and StartSearch empty it.
        /// </summary>
        private List<Guid> _resultThoughtIds = new List<Guid>();
        /// <summary>
        /// Display names by thought id, used by GetThoughtName to match names in multi-entry text.
        /// It outlives a single search and is emptied only by CloseCurrentResultsList.
        /// </summary>
        private Dictionary<Guid, string> _resultThoughtNames = new Dictionary<Guid, string>();
        private List<Guid> _resultLinkIds = new List<Guid>();
        /// <summary>
        /// Results the user has picked. AddSelectedResult fills it, the SelectedResults setter
        /// replaces it and ClearInternalResultsListData empties it.
        /// </summary>
        private List<SearchResult> _resultsListAdditionalResultsList = new List<SearchResult>();

        private BrainData Data
        {
            get
            {
                return _context.Data;
            }
        }

        public static ResultsListWindow LastActiveResultsListWindow
        {
            get
            {
                // The newest window still registered, or null when no SearchManager currently has
                // a window.
                if (_resultsListWindows.Count > 0)
                {
                    return _resultsListWindows.Last();
                }

                return null;
            }
        }

        public bool ResultsListIncludesOtherThoughts
        {
            get
            {
                return _resultsListIncludeOtherThoughts;
            }
        }

        public SearchResultsListViewMode ResultsListViewMode { get; private set; }
        public SearchOptions SearchOptions { get; set; }
        public bool ResultsListWide { get; set; }

        public double ResultsListExtraHeight
        {
            get
            {
                return _resultsListExtraHeight;
            }
            set
            {
                // Only the change is passed to an open window, so its height tracks the new extra
                // height. For example, going from 10 to 30 calls AdjustHeight(20). The value is
                // also added in GetResultsListFrame when the next window is created.
                double previousHeight = _resultsListExtraHeight;
                _resultsListExtraHeight = value;
                if (_searchResultsListWindow != null)
                {
                    _searchResultsListWindow.AdjustHeight(_resultsListExtraHeight - previousHeight);
                }
            }
        }

        public double ResultsListExtraWidth { get; set; }

        private bool IsMultiEntry
        {
            get
            {
                // Multi-entry mode is on whenever a source thought is set. In this mode several
                // names can be typed, separated by ';', and selections are read back from the
                // text.
                return SourceThoughtId.HasValue;
            }
        }

        public Guid? SourceThoughtId { get; set; }

        public List<SearchResult> SelectedResults
        {
            get
            {
                // In single-entry mode the picked results are kept only if their id is among the
                // thoughts or links of the current search. A pick from an earlier search whose ids
                // have since been cleared is dropped.
                if (!IsMultiEntry)
                {
                    return _resultsListAdditionalResultsList.Where(r => _resultThoughtIds.Contains(r.Id) || _resultLinkIds.Contains(r.Id)).ToList();
                }

                // In multi-entry mode the selection is whatever thought names can still be found,
                // ';'-separated, in the query text.
                string remainingText;
                return GetSelectedResults(out remainingText);
            }
            set
            {
                _resultsListAdditionalResultsList = value;
            }
        }

        /// <summary>
        /// For each picked thought result, in order, this looks for its name in the query text. The
        /// name counts only when a ';' is reached on both sides with nothing but spaces in between.
        /// A match at the very start or end of the text is therefore not separated. The first valid
        /// match is removed from the text and the result is selected. A result whose name is
        /// unknown or has no valid match is skipped. remainingText is the text after all removals.
        /// </summary>
        public List<SearchResult> GetSelectedResults(out string remainingText)
        {
            List<SearchResult> selectedResults = new List<SearchResult>();
            // The query is wrapped in fixed strings made by DecodeString before searching. Matches
            // and the returned remainingText both work on this wrapped text.
            string text = DecodeString("¿", "") + QueryText + DecodeString("ä", "\u009F×ñvåD");

            foreach (SearchResult result in _resultsListAdditionalResultsList)
            {
                if (result.EntityType != EntityInfo.EntityType.Thought)
                {
                    continue;
                }

                // The name comes from the cache filled by RememberResults, or from Data when it is
                // not cached. A null name means the thought cannot be found, and the result is not
                // selected.
                string name = GetThoughtName(result.Id);
                if (name == null)
                {
                    continue;
                }

                int searchFrom = 0;
                // Example: text "A; Bob ;C" with name "Bob". The match is at index 3. Walking left
                // passes a space and reaches ';', and walking right passes a space and reaches
                // ';'. The result is selected and the text becomes "A;  ;C".
                while (searchFrom < text.Length)
                {
                    int found = text.IndexOf(name, searchFrom);
                    if (found == -1)
                    {
                        break;
                    }

                    // Walks left from the match over spaces only. The first non-space character
                    // decides: ';' means separated, anything else means not.
                    bool separatedBefore = false;
                    for (int i = found - 1; i >= 0; i--)
                    {
                        if (text[i] == ';')
                        {
                            separatedBefore = true;
                            break;
                        }
                        if (text[i] != ' ')
                        {
                            break;
                        }
                    }

                    if (!separatedBefore)
                    {
                        // A match inside a longer entry, such as "Bob" in "Bobby", is skipped. The
                        // search resumes one character later so that a later, properly separated
                        // occurrence can still be found.
                        searchFrom = found + 1;
                        continue;
                    }

                    bool separatedAfter = false;
                    for (int i = found + name.Length; i < text.Length; i++)
                    {
                        if (text[i] == ';')
                        {
                            separatedAfter = true;
                            break;
                        }
                        if (text[i] != ' ')
                        {
                            break;
                        }
                    }

                    if (!separatedAfter)
                    {
                        searchFrom = found + 1;
                        continue;
                    }

                    selectedResults.Add(result);
                    // Only this one occurrence is cut out, so a second result with the same name
                    // must find its own separated occurrence.
                    text = text.Substring(0, found) + text.Substring(found + name.Length);
                    // Each result selects at most once.
                    break;
                }
            }

            remainingText = text;
            return selectedResults;
        }

        public SearchAction SelectedAction
        {
            get
            {
                return _selectedAction;
            }
        }

        public PreferenceSearch.PreferenceEntry SelectedPreference
        {
            get
            {
                return _selectedPreference;
            }
        }

        public string GetThoughtName(Guid thoughtId)
        {
            // Names recorded from the current results take priority over the stored thought. This
            // keeps matching consistent with the names shown in the list.
            if (_resultThoughtNames.ContainsKey(thoughtId))
            {
                return _resultThoughtNames[thoughtId];
            }

            Logger.Debug(Log.LogMessage.Create(DecodeString("Q\u007FL@V^a< v;\r\u0005\u0016Y", "´\u0081ýâþÓ>E\u0008Àü¤") + thoughtId + DecodeString("", "Pß\raNìÏy;eY%")));
            // GetThought is called twice, once to test success and once to read the thought. A
            // failed lookup falls through to the null return.
            if (Data.GetThought(thoughtId).IsSuccess())
            {
                Thought thought = Data.GetThought(thoughtId).Thought;
                Logger.Debug(Log.LogMessage.Create(DecodeString("Ea}s~P\u000B^V/,;%|\u0005\u0005\u0003X", "âãUäå¶\u0081|Úb") + thoughtId + DecodeString("Í\u0086\u009Ep\u007F}lzB\r]Ub", "³ãïfW_Ù\u00AD-\u0090l\u0095") + thought.NameForSearch));
                return thought.NameForSearch;
            }

            Logger.Debug(Log.LogMessage.Create(DecodeString("ÍùåûÆØ\u0093Ö®§¤£\u00ADÄ\u008D\u009D\u008B!", "Ü\u007FVÖJ~É~\u0098`\u0081¯_wí") + thoughtId + DecodeString("°ñÿÌÀÖÞï", "¹ãÇ+*\u00A0\u0084\u007F-")));
            return null;
        }

        public void ClearInternalResultsListData()
        {
            // Resets every kind of pick: the action, the preference and the accumulated search
            // results.
            _selectedAction = null;
            _selectedPreference = null;
            _resultsListAdditionalResultsList.Clear();
        }

        private void AddSelectedResult(SearchResult result)
        {
            // Single-entry mode keeps one pick, so an earlier pick is replaced. Multi-entry mode
            // accumulates picks.
            if (!IsMultiEntry)
            {
                ClearInternalResultsListData();
            }

            // Picks are unique by id, so selecting the same item again does not add a duplicate.
            if (!_resultsListAdditionalResultsList.Any(r => r.Id == result.Id))
            {
                _resultsListAdditionalResultsList.Add(result);
            }
        }

        public CalendarEvent SelectedCalendarEvent { get; set; }

        public override bool ResultsListIsVisible
        {
            get
            {
                // True only when a window exists and is currently visible.
                if (_searchResultsListWindow != null && _searchResultsListWindow.Visible)
                {
                    return true;
                }

                return false;
            }
        }

        public SearchManager(SearchContext context, SearchResultsListViewMode viewMode, bool selectFirstResult, bool keepResultsListOpen, bool showResultCount, bool showIncludeToggles, bool showOptionsButton, bool showSearchScopeHint, bool offerToOpenUrls, bool searchOtherSources, bool compactResultsList)
        {
            _context = context;
            ResultsListViewMode = viewMode;
            _selectFirstResult = selectFirstResult;
            _keepResultsListOpen = keepResultsListOpen;
            _showResultCount = showResultCount;
            _showIncludeToggles = showIncludeToggles;
            _showOptionsButton = showOptionsButton;
            _showSearchScopeHint = showSearchScopeHint;
            _offerToOpenUrls = offerToOpenUrls;
            _searchOtherSources = searchOtherSources;
            _compactResultsList = compactResultsList;

            // PageUp and PageDown are forwarded to the list only while a window exists. Otherwise
            // they are left unhandled for the text box. Return and keypad Enter always accept the
            // current selection, even with no list open.
            KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.PageDown && _searchResultsListWindow != null)
                {
                    _searchResultsListWindow.PageDown();
                    e.Handled = true;
                    return;
                }

                if (e.Key == Key.PageUp && _searchResultsListWindow != null)
                {
                    _searchResultsListWindow.PageUp();
                    e.Handled = true;
                    return;
                }

                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    AcceptSelection();
                    e.Handled = true;
                }
            };

            // When the global search scope changes, the hint message is rewritten in place. This
            // happens only when scope hints are enabled and the list's first item is a message
            // item, which is where StartSearch inserts the hint. A scope value outside the four
            // handled here throws.
            SearchScopeSettings.ScopeChanged += (sender, e) =>
            {
                if (_showSearchScopeHint && _searchResultsListWindow != null && _searchResultsListWindow.GetItem(0) is ResultsListMessageItem)
                {
                    var hintItem = _searchResultsListWindow.GetItem(0) as ResultsListMessageItem;
                    SearchScope scope = SearchScopeSettings.GetCurrentScope();

                    if (scope == SearchScope.CurrentBrain)
                    {
                        hintItem.Text = Localization.GetText(DecodeString("", "KNÂîGj"), 0, false);
                        return;
                    }

                    if (scope == SearchScope.SharedBrains)
                    {
                        hintItem.Text = Localization.GetText(DecodeString("}P]1)9\n:\u0015\u0018\u0018\u000F¬ÊâòÿÑÉãÛ³\u00AD¡¢", "Á\u009FA\u008BÆu0¨b\u009AþÍÃÞ"), 0, false);
                        return;
                    }

                    if (scope == SearchScope.Everything)
                    {
                        hintItem.Text = Localization.GetText(DecodeString("¿\u0096\u009BpjxE{VY_No\u000B=3<\u0010\u000E8\u000Cí÷", "Ù\u00AD\\\t\u0006|c"), 0, false);
                        return;
                    }

                    if (scope == SearchScope.AllBrains)
                    {
                        hintItem.Text = Localization.GetText(AppEnvironment.IsMac ? DecodeString("", "") : DecodeString("", "äñQ/7\u009BGø@"), 0, false);
                        return;
                    }

                    throw new Exception(DecodeString("", "öpf\u0082¿SKu") + scope);
                }
            };

            // Keeps the open list's height in step with the parent's height.
            ParentHeightChanged += OnParentHeightChanged;
        }

        private void OnParentHeightChanged(object sender, HeightChangedEventArgs e)
        {
            if (_searchResultsListWindow != null && _searchResultsListWindow.Visible)
            {
                // The adjustment is the gap between the parent's new height and this widget's
                // current height. For example, a new height of 120 against a current height of 100
                // adds 20.
                _searchResultsListWindow.AdjustHeight(e.NewHeight - ScreenBounds.Height);
            }
        }

        private void AcceptSelection()
        {
            // Accepting a message item, such as the open-URL or scope hint, is reported through
            // AcceptedMessageItem instead of through result selection.
            if (LastActivatedItem is ResultsListMessageItem)
            {
                AcceptedMessageItem = LastActivatedItem;
            }
            else
            {
                AcceptedMessageItem = null;
            }

            if (AcceptedMessageItem != null)
            {
                // The picks are cleared before the event when a message item is accepted.
                // ResultsListClosed handlers then see an empty selection and act on
                // AcceptedMessageItem.
                ClearInternalResultsListData();
            }

            // For any other item the picks are still present while handlers run. They are cleared
            // only after the event, so handlers must read SelectedResults, SelectedAction or
            // SelectedPreference during the call.
            ResultsListClosed?.Invoke(this, EventArgs.Empty);
            ClearInternalResultsListData();
        }

        protected override string ProcessQuery(string currentRequest)
        {
            // Only the segment after the last ';' is searched. For example, "Alpha; Beta;Ga"
            // searches "Ga", and a trailing ';' leaves an empty query.
            if (IsMultiEntry)
            {
                // if the SearchBox contains a ; then only keep what's after it
                int lastOrAllSemiColon = currentRequest.LastIndexOf(';');
                if (lastOrAllSemiColon != -1)
                {
                    currentRequest = currentRequest.Substring(lastOrAllSemiColon + 1);
                }
            }

            if (currentRequest == "")
            {
                // An empty segment in multi-entry mode returns null but keeps the list and its
                // state. In single-entry mode emptying the box closes the list and the status
                // window.
                if (!IsMultiEntry)
                {
                    CloseCurrentResultsList();
                    CloseInternalOnlyUIState();
                }

                return null;
            }

            // Text that parses as a GUID is treated as an entity id. It is looked up first as a
            // thought and then as a link, so a thought with that id wins.
            if (Guid.TryParse(currentRequest, out Guid guid))
            {
                SearchResult matchingSearchResult = null;

                var guidAsThoughtSr = new SearchResult(guid, EntityInfo.EntityType.Thought, SearchResultOrigin.Unknown); // it might be a thought we're looking for
                var guidAsLinkSr = new SearchResult(guid, EntityInfo.EntityType.Link, SearchResultOrigin.Unknown);   // it might be a link we're looking for

                if (Data.Exists(guidAsThoughtSr))
                {
                    matchingSearchResult = guidAsThoughtSr;
                }
                else if (Data.Exists(guidAsLinkSr))
                {
                    matchingSearchResult = guidAsLinkSr;
                }

                if (matchingSearchResult != null)
                {
                    // Activating can fail with DbMemoryDataNotFoundException. Either way a
                    // notification is shown, the query is cleared and null is returned, so no text
                    // search runs.
                    try
                    {
                        Data.Activate(matchingSearchResult);
                        DesktopApp.Notifications.Show(Notification.Create(Localization.GetText(DecodeString("çÞ£»³¿\u008C\u0080\u009F\u0086\u0096v'QtjLZRN$,\r/\u0014\0", ""), 0, false), Data.CurrentBrain, Notification.Level.Information, NotificationOptions.None));
                    }
                    catch (DbMemoryDataNotFoundException)
                    {
                        DesktopApp.Notifications.Show(Notification.Create(Localization.GetText(DecodeString("%\u0018åùññòÂÝÀÐ·ä\u0081ª¶\u0090\u008C\u0080\u009EWb~mxNYGs+-420", ""), 0, false), Data.CurrentBrain, Notification.Level.Information, NotificationOptions.None));
                    }

                    ClearQuery();
                    return null;
                }

                // No thought or link has this id. After the notification the GUID text still goes
                // on as an ordinary query.
                DesktopApp.Notifications.Show(Notification.Create(Localization.GetText(DecodeString("", "X\u008FÒ\u0010|Yya"), 0, false), Data.CurrentBrain, Notification.Level.Information, NotificationOptions.None));
            }

            return currentRequest;
        }

        protected override void OnDismiss()
        {
            // Dismissing closes both the results list and the searching status window.
            CloseCurrentResultsList();
            CloseInternalOnlyUIState();
        }

        protected override void ClearResults()
        {
            // Resets the counters and id lists that RememberResults and StartSearch build up. The
            // name cache is not cleared here.
            _searchResultsListTotalUserAuthorizedCount = 0;
            _searchResultsListThoughtsCacheCount = 0;
            _searchResultListOtherCacheCount = 0;

            _resultThoughtIds.Clear();
            _resultLinkIds.Clear();

            // Disposing the window does not null the field here. ResultsList_DeletedEvent,
            // subscribed to the window's Disposed event in ShowResultsList, removes it from the
            // shared list and clears the field.
            _searchResultsListWindow?.Dispose();
        }

        /// <summary>
        /// Results arrive in stages. In the global branch, other brains and preferences are
        /// searched together and shown at once. In the local branch, thoughts are shown first, and
        /// full-text mode then adds notes and then attachments. Between stages the request's
        /// cancellation flag is checked so a superseded request stops updating the list. Any
        /// exception from the whole sequence is reported rather than thrown to the caller.
        /// </summary>
        protected override async Task StartSearch(SearchRequest request)
        {
            try
            {
                _searchResultsListTotalUserAuthorizedCount = 0;
                _searchResultsListThoughtsCacheCount = 0;
                _searchResultListOtherCacheCount = 0;
                _resultThoughtIds.Clear();
                _resultLinkIds.Clear();

                // Started without awaiting. It shows the status window only if this search is
                // still running after 250 ms.
                _ = ShowSearchingStatusAsync(request);

                List<ResultsListEntry> entries = new List<ResultsListEntry>();

                // Other sources are searched only for a global request and only when the
                // constructor enabled it. This branch always returns and never runs the local
                // search.
                if (_searchOtherSources && request.IsGlobal)
                {
                    List<ResultsListEntry> otherThoughtEntries = new List<ResultsListEntry>();
                    List<ResultsListEntry> preferenceEntries = new List<ResultsListEntry>();

                    // The searches run on a worker thread. Failures in searching or in building
                    // entries are logged, and the lists are simply left empty or partial.
                    await Task.Run(() =>
                    {
                        try
                        {
                            List<SearchHit> hits = SearchActions.SearchOtherBrains(request.Query);
                            List<PreferenceSearch.PreferenceEntry> preferences = PreferenceSearch.Search(request.Query);
                            try
                            {
                                List<ResultsListEntry> thoughtResults = CreateEntries(hits, true);
                                List<ResultsListEntry> preferenceResults = CreatePreferenceEntries(preferences, true);
                                otherThoughtEntries.AddRange(thoughtResults);
                                preferenceEntries.AddRange(preferenceResults);
                            }
                            catch (Exception e)
                            {
                                Logger.Error(Log.LogMessage.Create(DecodeString("", "£p\u000B¡¬RÀgÂc\u0093"), e));
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Error(Log.LogMessage.Create(DecodeString("", "ü[I\u0019\u00ADÈ\\t\u0012:¤") + e));
                        }
                    });

                    _searchResultsListThoughtsCacheCount = otherThoughtEntries.Count;
                    _searchResultListOtherCacheCount = preferenceEntries.Count;
                    // Both counts come from entries built above. For example, 3 thought entries
                    // and 2 preference entries give a total of 5.
                    _searchResultsListTotalUserAuthorizedCount = _searchResultsListThoughtsCacheCount + _searchResultListOtherCacheCount;

                    var thoughtsHeader = new ResultsListEntry(ResultsListEntryStyle.Default, ResultsListEntryKind.Header, ResultsListEntryAction.None, EntryIcon.None);
                    var preferencesHeader = new ResultsListEntry(ResultsListEntryStyle.Default, ResultsListEntryKind.Header, ResultsListEntryAction.None, EntryIcon.None);

                    // The header text uses a singular form for exactly one hit. Any other count,
                    // including zero, uses the plural form with the number filled in.
                    if (_searchResultsListThoughtsCacheCount == 1)
                    {
                        thoughtsHeader.HeaderText = Localization.GetText(DecodeString("sBOG_+\u00184+*\n\u0019Z4ììÓøóÈÍÝÞ\u008C©»µµ", ""), 0, false);
                    }
                    else
                    {
                        thoughtsHeader.HeaderText = Localization.GetText(DecodeString("b]^4.<\t\u0007\u001A\u0005\u001B\n«Ïü÷ÌÉÁÒð¥¿±±\u0085\u0094", "]Ñx\u0089"), new string[] { _searchResultsListThoughtsCacheCount.ToString(DecodeString("Ë\u009C", "")) });
                    }

                    if (_searchResultListOtherCacheCount == 1)
                    {
                        preferencesHeader.HeaderText = Localization.GetText(DecodeString(")äéýõõöÎÁÌ¬³à\u009A²\u0086º\u0083\u009Dfb|pr@O|YK%%", ""), 0, false);
                    }
                    else
                    {
                        preferencesHeader.HeaderText = Localization.GetText(DecodeString("", "®\u0087²zàe"), new string[] { _searchResultListOtherCacheCount.ToString(DecodeString("\u0089Þ", "")) });
                    }

                    // Layout is thoughts header, thought entries, preferences header, preference
                    // entries. Both headers are added even when their section is empty.
                    entries.Insert(0, thoughtsHeader);
                    entries.AddRange(otherThoughtEntries);
                    entries.Add(preferencesHeader);
                    entries.AddRange(preferenceEntries);

                    // Shown without a toolbar when this call creates the window. An existing
                    // window keeps whatever toolbar it has.
                    ShowResultsList(entries, true);
                    UpdateStatus(SearchStage.Done);

                    if (_searchResultsListTotalUserAuthorizedCount > 0 && _selectFirstResult)
                    {
                        _searchResultsListWindow?.SelectFirstEntry();
                    }

                    return;
                }

                if (_resultsListIncludeOtherThoughts)
                {
                    // Results are limited to thoughts in the active thought's neighborhood, up to
                    // _neighborhoodDepth steps away. The boolean arguments select which relations
                    // GetNeighborhoodIds follows.
                    _allowedThoughtIds = Data.GetNeighborhoodIds(Data.ActiveThought.Id, true, false, false, false, true, true, true, _neighborhoodDepth);
                }
                else if (_resultsListIncludeOtherContent)
                {
                    // Results are limited to the thoughts currently selected in the brain. A copy
                    // is taken so later selection changes do not affect this search.
                    _allowedThoughtIds = new HashSet<Guid>();
                    _allowedThoughtIds.UnionWith(Data.SelectedThoughtIds);
                }
                else
                {
                    _allowedThoughtIds = null;
                }

                bool queryIsUrl = UrlHelper.IsUrl(request.Query, false);
                bool resultsListShown = false;

                // When the query looks like a URL, an open-URL message entry is shown right away,
                // before the local search finishes.
                if (_offerToOpenUrls && queryIsUrl)
                {
                    var openUrlEntry = new ResultsListEntry(ResultsListEntryStyle.Default, ResultsListEntryKind.Message, ResultsListEntryAction.OpenUrl, EntryIcon.None);
                    openUrlEntry.HeaderText = Localization.GetText(DecodeString("", ""), new string[] { request.Query });
                    entries.Insert(0, openUrlEntry);
                    ShowResultsList(entries, false);
                    resultsListShown = true;
                }

                bool firstResultSelected = false;

                List<ResultsListEntry> localEntries = new List<ResultsListEntry>();
                // The local thought search runs on a worker thread. A failure is logged and leaves
                // localEntries empty, so the search continues with no thought results.
                await Task.Run(() =>
                {
                    try
                    {
                        SearchLocal(request, localEntries);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(Log.LogMessage.Create(DecodeString("^ZJUGJ,#=z\u0008\u0006O\u0001\u0015íç÷¹ÄÈÇÛÛã®°¬¾\u0084\u008C\u0087\u009E#ytymEE\u000E\u001B", "") + e));
                    }
                });

                // A newer request has replaced this one, so nothing more is shown for it.
                if (request.IsCancelled)
                {
                    return;
                }

                // The scope hint is shown only when no URL entry was shown. Because it sits at
                // index 0, the ScopeChanged handler can find and rewrite it.
                if (_showSearchScopeHint && !resultsListShown)
                {
                    var scopeHintEntry = new ResultsListEntry(ResultsListEntryStyle.Default, ResultsListEntryKind.Message, ResultsListEntryAction.ChangeSearchScope, EntryIcon.None);
                    scopeHintEntry.HeaderText = Localization.GetText(AppEnvironment.IsMac ? DecodeString("", "_.ìÒ¢´\u0097Ç¬\n") : DecodeString("¡\u009C`zl~OAXGU4i\r'9\u0002\u001E\u0014;\u0017ïáðÖÃÊÿä", "4\u000EÕÚþ\u0001¬2«"), 0, false);
                    entries.Insert(0, scopeHintEntry);
                    ShowResultsList(entries, false);
                    resultsListShown = true;
                }

                // entries is replaced by the filtered local results, so any message entry inserted
                // above is not sent again. It is already in the window, and UpdateResultsList adds
                // to it.
                entries = FilterResults(localEntries);
                // The count restarts from the filtered thought results. The later stages add to
                // it.
                _searchResultsListTotalUserAuthorizedCount = entries.Count;
                RememberResults(entries);

                // Full-text mode labels the thought section because note and attachment sections
                // follow.
                if (ResultsListViewMode == SearchResultsListViewMode.FullText && entries.Count > 0)
                {
                    var thoughtsHeader = new ResultsListEntry(ResultsListEntryStyle.Default, ResultsListEntryKind.Header, ResultsListEntryAction.None, EntryIcon.None);
                    thoughtsHeader.HeaderText = Localization.GetText(DecodeString("eX%9112\u0002\u001D\0\u0010÷¤ÅððÓÊÜÏ±\u0085¹¹µ\u0096\u00AD\u009D\u009EG\u007FuyjV", "\u000ELßû\u0004d"), 0, false);
                    entries.Insert(0, thoughtsHeader);
                }

                // The list is created here if nothing has been shown yet. Otherwise these entries
                // are added to the list that already shows the URL entry or scope hint.
                if (!resultsListShown)
                {
                    ShowResultsList(entries, false);
                }
                else
                {
                    UpdateResultsList(entries, -1);
                }

                // firstResultSelected is local to this call, so at most one first-result selection
                // happens per search, at the first stage that produces results.
                if (_searchResultsListTotalUserAuthorizedCount > 0 && _selectFirstResult && !firstResultSelected)
                {
                    firstResultSelected = true;
                    _searchResultsListWindow?.SelectFirstResult();
                }

                // Standard mode stops after thoughts. Only full-text mode goes on to notes and
                // attachments.
                if (request.IsCancelled || ResultsListViewMode != SearchResultsListViewMode.FullText)
                {
                    return;
                }

                UpdateStatus(SearchStage.SearchingNotes);

                List<ResultsListEntry> noteEntries = new List<ResultsListEntry>();
                await Task.Run(() =>
                {
                    try
                    {
                        // Searches only note content in this stage. The flags passed are
                        // searchNotes true and searchAttachments false.
                        SearchContent(request, noteEntries, true, false);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(Log.LogMessage.Create(DecodeString("", "çÑ\u0015|\u0013") + e));
                    }
                });

                if (request.IsCancelled)
                {
                    return;
                }

                entries = FilterResults(noteEntries);
                // Note results add to the running total, so the status label counts thoughts and
                // notes together.
                _searchResultsListTotalUserAuthorizedCount = _searchResultsListTotalUserAuthorizedCount + entries.Count;
                RememberResults(entries);

                if (entries.Count > 0)
                {
                    var notesHeader = new ResultsListEntry(ResultsListEntryStyle.Default, ResultsListEntryKind.Header, ResultsListEntryAction.None, EntryIcon.None);
                    notesHeader.HeaderText = Localization.GetText(DecodeString("ÖéòèÂÀýÓÎ±§¦÷®\u0088\u009A\u0090\u008FEevXTSOVT./?,,", "\u0019J{¦\u009F"), 0, false);
                    entries.Insert(0, notesHeader);
                }

                UpdateResultsList(entries, -1);

                if (_searchResultsListTotalUserAuthorizedCount > 0 && _selectFirstResult && !firstResultSelected)
                {
                    firstResultSelected = true;
                    _searchResultsListWindow?.SelectFirstResult();
                }

                UpdateStatus(SearchStage.SearchingAttachments);

                List<ResultsListEntry> attachmentEntries = new List<ResultsListEntry>();
                await Task.Run(() =>
                {
                    try
                    {
                        // Searches only attachments in this stage.
                        SearchContent(request, attachmentEntries, false, true);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(Log.LogMessage.Create(DecodeString("îÊÚ¥·º¼³\u008DÊ\u0098\u0096 pf|pF\nUWV(*t>\u001A\u001D\u0015\u0005\u0010äà³ûÕÜÎÕÕ©®¼\u00ADÀ\u0094\u008B\u0094\u008Egc(9", "") + e));
                    }
                });

                if (request.IsCancelled)
                {
                    return;
                }

                entries = FilterResults(attachmentEntries);
                _searchResultsListTotalUserAuthorizedCount = _searchResultsListTotalUserAuthorizedCount + entries.Count;
                RememberResults(entries);

                if (entries.Count > 0)
                {
                    var attachmentsHeader = new ResultsListEntry(ResultsListEntryStyle.Default, ResultsListEntryKind.Header, ResultsListEntryAction.None, EntryIcon.None);
                    attachmentsHeader.HeaderText = Localization.GetText(DecodeString("", "5?&À¢k0"), 0, false);
                    entries.Insert(0, attachmentsHeader);
                }

                UpdateResultsList(entries, -1);

                if (_searchResultsListTotalUserAuthorizedCount > 0 && _selectFirstResult && !firstResultSelected)
                {
                    firstResultSelected = true;
                    _searchResultsListWindow?.SelectFirstResult();
                }

                UpdateStatus(SearchStage.Done);
                // Cleared only when the full-text sequence completes. Earlier returns leave
                // PendingAccept as it was.
                PendingAccept = false;
            }
            catch (Exception ex)
            {
                DesktopUtils.ReportException(DecodeString("þÑÚ°ª¸\u0095±\u009DÂ\u00A0\u008Ec{dD{D^PR", ""), ex, false);
            }
        }

        private List<ResultsListEntry> FilterResults(List<ResultsListEntry> entries)
        {
            // With no include option active, the same list instance is returned unfiltered.
            if (_allowedThoughtIds == null)
            {
                return entries;
            }

            List<ResultsListEntry> filteredEntries = new List<ResultsListEntry>();
            foreach (ResultsListEntry entry in entries)
            {
                // An entry passes only if its Id is in the allowed set. Any entry whose Id is not
                // in the set is dropped, whatever kind it is.
                if (_allowedThoughtIds.Contains(entry.Id))
                {
                    filteredEntries.Add(entry);
                }
            }

            return filteredEntries;
        }

        /// <summary>
        /// Rebuilds a string from encrypted using a key taken from param. The key is the sum of
        /// param's first four characters, truncated to a char, so param needs at least four
        /// characters. Each character is XORed with (key + i*7) % 255; % binds tighter than ^. For
        /// example, a key of 300 gives a mask of 45 at i = 0 and 52 at i = 1. The mask stays in 0
        /// to 254, so only the low byte of each character changes.
        /// </summary>
        static string DecodeString(string encrypted, string param)
        {
            char key = (char)(param[0] + param[1] + param[2] + param[3]);
            char[] toReturn = encrypted.ToCharArray();

            for (int i = 0; i < toReturn.Length; i++)
            {
                toReturn[i] = (char)(toReturn[i] ^ (key + i * 7) % 255);
            }

            return new string(toReturn);
        }

        private void RememberResults(List<ResultsListEntry> entries)
        {
            // Only thought and link entries are recorded. Headers, messages, calendar events,
            // preferences and external entries are ignored.
            foreach (ResultsListEntry entry in entries)
            {
                if (entry.Kind == ResultsListEntryKind.Thought)
                {
                    _resultThoughtIds.Add(entry.Id);
                    // A repeated thought keeps its latest name, while its id may be appended again
                    // to _resultThoughtIds.
                    if (!_resultThoughtNames.ContainsKey(entry.Id))
                    {
                        _resultThoughtNames.Add(entry.Id, entry.Name);
                    }
                    else
                    {
                        _resultThoughtNames[entry.Id] = entry.Name;
                    }
                }
                else if (entry.Kind == ResultsListEntryKind.Link)
                {
                    _resultLinkIds.Add(entry.Id);
                }
            }
        }

        /// <summary>
        /// Collects ids from the current results. The linked-thought option adds both endpoints of
        /// every result link. Nothing is removed as a duplicate, so a thought that is both a result
        /// and a link endpoint can appear more than once.
        /// </summary>
        public List<Guid> GetResultIds(bool includeThoughts, bool includeLinks, bool includeLinkedThoughts)
        {
            List<Guid> ids = new List<Guid>();

            if (includeThoughts)
            {
                ids.AddRange(_resultThoughtIds);
            }

            if (includeLinks)
            {
                ids.AddRange(_resultLinkIds);
            }

            if (includeLinkedThoughts)
            {
                foreach (Link link in Data.GetLinks(_resultLinkIds).Links)
                {
                    ids.Add(link.ThoughtIdA);
                    ids.Add(link.ThoughtIdB);
                }
            }

            return ids;
        }

        private void SearchLocal(SearchRequest request, List<ResultsListEntry> entries)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            List<SearchHit> hits = Data.Search(request.Query, SearchOptions);
            Logger.Info(Log.LogMessage.Create(DecodeString("N~\\~RLVZ1,\u00032?\u0017\u000F\u001BZ¦ó¿ëº\u0084ÌÝÍàµ«¦©\u008F\u009E\u0082Øii.n-^", "iß``x*\u0016\u00A0\u008B¡ü4KYi¸ÃÕ\u0007"), request.Number, stopwatch.ElapsedMilliseconds));
            // The request is marked finished before the cancellation check.
            // ShowSearchingStatusAsync reads this flag after its 250 ms delay, so a fast local
            // search never shows the status window.
            request.IsFinished = true;

            if (request.IsCancelled)
            {
                Logger.Info(Log.LogMessage.Create(DecodeString("tXz$828\0\u001B\n%\u0018åùññ\u0080\u0080Õ\u0085Áäê²¹±\u0085\u0088\u0098\u0097fn1yyRHF\u001B9x-w?\u0011LC", "o\u009B±sõd"), request.Number, stopwatch.ElapsedMilliseconds));
                return;
            }

            Logger.Info(Log.LogMessage.Create(DecodeString("3\u0011ÁíçûÃÉÜÓî¡ª\u00A0º\u0088ÇÉ\u008EÌy,2}ITOX^*-$9+\u0003\tT\u0012ì©ë¦ã", ""), request.Number, stopwatch.ElapsedMilliseconds));
            // Hits from the own brain are turned into entries without external hits.
            entries.AddRange(CreateEntries(hits, false));
            Logger.Info(Log.LogMessage.Create(DecodeString("\u008Aº\u0098\u0082\u009E\u0090\u009AatkFyBXRP\u001Fa6d&EI\u0013\u0018\u0010óéáîÄÌ\u008FßÓä°ã¤ÀÊÎ³\u0095jbaqEC", "bV«j"), request.Number, stopwatch.ElapsedMilliseconds));
        }

        private void SearchContent(SearchRequest request, List<ResultsListEntry> entries, bool searchNotes, bool searchAttachments)
        {
            // Note and attachment search needs the network. When offline it returns with entries
            // unchanged, and the stage adds nothing.
            if (!DesktopApp.Network.IsOnline)
            {
                Logger.Info(Log.LogMessage.Create(DecodeString("\u0094¨\u0097\u008B\u0092\u0090mb`a<POPJ\\.m=(B\r\u0019\u0004\u001Fçàöþ\u0081ÁÁ\u0096î¡¿¦°\u008E\u0080\u009DÛÜM\u007F2qAW^PR&.q::\u0005\u000C\u0001\u0008ç©ùù÷ÑÅÒÖá»ª·¯\u0087\u0083Ò\u009F`acsy\u0004OGK)))u/\u0017\u000B\u0003\u000C\nö£", "bû\u0005r\n\u001Eé")));
                return;
            }

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            string query = request.Query;
            // Before the content search the query is adjusted. A fixed two-character ending and
            // beginning are removed when present, and one fixed three-character sequence is
            // replaced by a single character.
            if (query.EndsWith(DecodeString("tv", "\u00068è-å)s")))
            {
                query = query.Substring(0, query.Length - 2);
            }

            if (query.StartsWith(DecodeString("OI", "\u000F3TËa\u0080")))
            {
                query = query.Substring(2);
            }

            query = query.Replace(DecodeString("ª¼¸", ""), DecodeString("\u008B", "XU°M\u0006òû\u0085"));

            List<SearchHit> hits = Data.SearchContent(query, searchNotes, searchAttachments);
            Logger.Info(Log.LogMessage.Create(DecodeString("l@wI0*11\r\u0002\0\u0001/æëãû÷\u0086\u008AÏ\u008B¿îð°±\u0091Ì\u0092\u008Evhs\u007Fs@BGIa!!v&U\u0016", "\u0001²»¸\u0010\u000C"), request.Number, stopwatch.ElapsedMilliseconds));

            if (request.IsCancelled)
            {
                Logger.Info(Log.LogMessage.Create(DecodeString("ÛÉìÀÏ£ª¸º»\u008B\u0098\u00A0\u009Fc{s\u007F>\u0002W\u0003Gfh,73\u0007\u000E\u001E\u0015åã®ôú×ÏÃ\u0098Ä÷°ôº\u0096ÉÂ", ""), request.Number, stopwatch.ElapsedMilliseconds));
                return;
            }

            // Entries are added only if building them all succeeds. On failure the error is logged
            // and nothing from this stage is added.
            try
            {
                List<ResultsListEntry> contentEntries = CreateEntries(hits, false);
                entries.AddRange(contentEntries);
            }
            catch (Exception e)
            {
                Logger.Error(Log.LogMessage.Create(DecodeString("", ""), e));
            }

            Logger.Info(Log.LogMessage.Create(DecodeString("", "ìÖ©s`4"), request.Number, stopwatch.ElapsedMilliseconds));
        }

        public List<ResultsListEntry> CreateEntries(List<SearchHit> hits, bool includeExternalHits = false)
        {
            List<ResultsListEntry> entries = new List<ResultsListEntry>();

            // Iterates over a copy of hits, so the caller's list can change during the loop
            // without breaking it.
            foreach (SearchHit hit in hits.ToArray())
            {
                ResultsListEntry entry;

                // A hit without an entity comes from outside the brain. It becomes an external
                // entry that opens its Url only when includeExternalHits is set, and is dropped
                // otherwise. Its name is "name, separator, location" when a location exists.
                // External entries skip the source-thought check and get no Matches.
                if (hit.Entity == null)
                {
                    if (includeExternalHits)
                    {
                        entry = new ResultsListEntry(ResultsListEntryStyle.Default, ResultsListEntryKind.External, ResultsListEntryAction.Open, hit.Icon);
                        entry.Url = hit.Url;
                        entry.Name = string.IsNullOrEmpty(hit.Location) ? hit.Name : string.Concat(hit.Name, SearchHit.Separator, hit.Location);
                        entries.Add(entry);
                    }

                    continue;
                }

                if (hit.Entity.SearchableEntityType == SearchableEntityType.Link)
                {
                    entry = new ResultsListEntry(ResultsListEntryStyle.Default, ResultsListEntryKind.Link, ResultsListEntryAction.Open, hit.Icon);
                    entry.Name = hit.Name;
                    entry.Id = hit.Entity.Id;

                    Link link = (Link)hit.Entity;
                    if (link.Color.HasValue)
                    {
                        entry.LinkColor = DesktopUtils.ToXwtColor(link.Color.Value);
                    }
                }
                else if (hit.Entity.SearchableEntityType == SearchableEntityType.CalendarEvent)
                {
                    CalendarEvent calendarEvent = (CalendarEvent)hit.Entity;
                    entry = new ResultsListEntry(ResultsListEntryStyle.Default, ResultsListEntryKind.CalendarEvent, ResultsListEntryAction.Open, hit.Icon);
                    entry.Name = hit.Name;

                    if (calendarEvent.SourceId.HasValue)
                    {
                        // A calendar event tied to a source entity shows that entity's display
                        // name after its own name. If the event has no name, the source name is
                        // used alone.
                        string sourceName = Data.GetDisplayName(new SearchResult(calendarEvent.SourceId.Value, calendarEvent.SourceType, SearchResultOrigin.Unknown)).Item;
                        if (entry.Name.Length > 0)
                        {
                            entry.Name = string.Concat(entry.Name, SearchHit.Separator, sourceName);
                        }
                        else
                        {
                            entry.Name = sourceName;
                        }
                    }

                    entry.Id = hit.Entity.Id;
                    // Events without their own color get the theme's default event color.
                    entry.EventColor = calendarEvent.Color.HasValue ? DesktopUtils.ToXwtColor(calendarEvent.Color.Value) : ThemeColors.DefaultEventColor;
                }
                else
                {
                    entry = new ResultsListEntry(ResultsListEntryStyle.Default, ResultsListEntryKind.Thought, ResultsListEntryAction.Open, hit.Icon);
                    entry.Name = hit.Name;

                    // Every other entity type becomes a thought entry. When the entity is a
                    // Thought object it supplies colors, privacy, forgotten state and kind.
                    // Otherwise only the id from the hit is used.
                    Thought thought = hit.Entity as Thought;
                    if (thought != null)
                    {
                        entry.Id = thought.Id;
                        // Marks the thought as used in the shared thought cache each time it
                        // appears in results.
                        EntityRegistry.Current.Caches.Thoughts.MarkUsed(thought);

                        if (thought.ForegroundColor.HasValue)
                        {
                            entry.ForegroundColor = DesktopUtils.ToXwtColor(thought.ForegroundColor.Value);
                        }

                        if (thought.BackgroundColor.HasValue)
                        {
                            entry.BackgroundColor = DesktopUtils.ToXwtColor(thought.BackgroundColor.Value);
                        }

                        entry.IsPrivate = thought.AccessControl.IsPrivate;

                        if (thought.ForgottenDateTime.HasValue)
                        {
                            entry.IsForgotten = true;
                        }

                        entry.ThoughtKind = thought.Kind;
                    }
                    else
                    {
                        entry.Id = hit.EntityId;
                    }
                }

                // In standard multi-entry use the source thought is left out, so it cannot be
                // picked as a target of itself. Full-text mode keeps it.
                if (SourceThoughtId.HasValue && ResultsListViewMode == SearchResultsListViewMode.Standard)
                {
                    if (entry.Id == SourceThoughtId)
                    {
                        continue;
                    }
                }

                // The match data from the hit is copied to every entry that reaches this point.
                entry.Matches = hit.Matches;
                entries.Add(entry);
            }

            return entries;
        }

        /// <summary>
        /// Each preference becomes an entry named "category, separator, section, separator, name".
        /// Each part is localized from a fixed key prefix plus the preference's own value.
        /// </summary>
        public List<ResultsListEntry> CreatePreferenceEntries(List<PreferenceSearch.PreferenceEntry> preferences, bool fromGlobalSearch = false)
        {
            List<ResultsListEntry> entries = new List<ResultsListEntry>();

            foreach (PreferenceSearch.PreferenceEntry preference in preferences.ToArray())
            {
                ResultsListEntry entry = new ResultsListEntry(ResultsListEntryStyle.Default, ResultsListEntryKind.Preference, ResultsListEntryAction.Open, EntryIcon.Preferences);
                string categoryName;
                string categoryKey = null;

                // Each listed category maps to a fixed key suffix. Any other category leaves the
                // key null, and string concatenation then uses the prefix alone.
                switch (preference.Category)
                {
                    case PreferenceCategory.General:
                        categoryKey = DecodeString("", "ã\"têHýÌÑ#\u0007\u0007\u0088¾~øv\"N");
                        break;
                    case PreferenceCategory.Appearance:
                        categoryKey = DecodeString("Çéûû×ÁÀÄ", "");
                        break;
                    case PreferenceCategory.Editing:
                        categoryKey = DecodeString("B|nD[jRT0$ ", "");
                        break;
                    case PreferenceCategory.Search:
                        categoryKey = DecodeString("DsdFDSK$", "zê>k|¬<í\u0008");
                        break;
                    case PreferenceCategory.Sync:
                        categoryKey = DecodeString("ùÈËË£\u00A0", " $\u0019M");
                        break;
                    case PreferenceCategory.Advanced:
                        categoryKey = DecodeString("", "q¬ä¤\u0091Ãîñ");
                        break;
                }

                categoryName = Localization.GetText(DecodeString("\u00173\0\u0004\0\u0011SÔù÷ÿÅÕËÛß¦¹ÿ", "") + categoryKey, 0, false);
                entry.Name = categoryName + DecodeString("TE¢", "") + Localization.GetText(DecodeString("·\u0093ce\u007Fp0u^V\\$:*8>\u0001\u0018\\", "5\u007FfØìQ×") + preference.Section, 0, false) + DecodeString("ÃÔÑ", "yÃK[Ü·ê\u0099") + Localization.GetText(DecodeString("", "«\t\u001FÞ{Ë?\u0010ò") + preference.Name, 0, false);
                entry.Preference = preference;
                entries.Add(entry);
            }

            return entries;
        }

        /// <summary>
        /// Shows entries, creating the window and toolbar on first use. The searching status window
        /// is always closed first. When the box is not on screen, any list is closed and nothing is
        /// shown. An empty entry list closes the list unless a toolbar has been built. Otherwise
        /// the entries replace the window's contents, the first entry is selected when configured,
        /// and focus returns to the box if the window reports it is shown.
        /// </summary>
        private void ShowResultsList(List<ResultsListEntry> entries, bool withoutToolbar)
        {
            CloseInternalOnlyUIState();

            if (!WidgetUtils.IsShownOnScreen(this))
            {
                CloseCurrentResultsList();
                return;
            }

            if (_searchResultsListWindow == null)
            {
                Widget resultsListToolbar = null;
                Rectangle frame;

                // A toolbar is built only when one of its three parts is enabled and the caller
                // did not ask for a list without one. withoutToolbar matters only here, when the
                // window is created.
                if (_showOptionsButton || _showIncludeToggles || _showResultCount)
                {
                    if (!withoutToolbar)
                    {
                        _toolbar = new HBox()
                        {
                            Spacing = 5,
                            MinHeight = 24,
                            BackgroundColor = AppEnvironment.IsDarkTheme ? ThemeColors.DarkToolbarBackground : ThemeColors.LightToolbarBackground
                        };

                        // PackEnd places items from the right edge. Reading left to right, the
                        // order is status label, other-content toggle, other-thoughts toggle,
                        // options button.
                        if (_showOptionsButton)
                        {
                            _optionsButton = new MenuIconButton(DecodeString("9\u001C\u001EÀûñþð\u008BèÖÉª¼\u00A0¦ó\u00AD\u0086\u0093\u009Ed{!UrIFSW$\u0005;!(\u000C\u0004_\u0019\u001CòäûõÑ\u0087ÀÙÙ", "#\u0097ðÁõC\u0085.E-Ó¥"), null)
                            {
                                MinWidth = 24,
                                MinHeight = 24,
                                IsFlat = true
                            };

                            _optionsButton.ButtonClicked += (sender, e) =>
                            {
                                Menu menu = SearchActions.ShowOptionsMenu(_optionsButton);
                                // On Mac the button is highlighted while its menu is open and
                                // reset when the menu closes.
                                if (AppEnvironment.IsMac)
                                {
                                    _optionsButton.IsHighlighted = true;
                                    menu.Closed += (menuSender, menuArgs) =>
                                    {
                                        _optionsButton.IsHighlighted = false;
                                    };
                                }
                            };

                            _toolbar.PackEnd(_optionsButton);
                        }

                        if (_showResultCount)
                        {
                            _statusLabel = new ThemedLabel()
                            {
                                MarginLeft = 2
                            };
                            _toolbar.PackStart(_statusLabel);
                        }

                        if (_showIncludeToggles)
                        {
                            _resultsListShowOtherContentButton = new ThemedCheckBox(Localization.GetText(DecodeString("ôËÔÎ\u00A0¢\u0083½¬\u0093\u0081\u0080ÕPo}}|RD[U\r'<.", "¶\u008367\u0012<5(Ý"), 0, false))
                            {
                                TooltipText = Localization.GetText(DecodeString("ëÚ§¿·³°\u008C\u0083\u0082\u0092r#G~NLSCW*\"\u001C4\r\u0011", "òÍm\u008Aùsráh?w<4"), 1, false),
                                State = _resultsListIncludeOtherContent ? CheckBoxState.On : CheckBoxState.Off,
                                CanGetFocus = false
                            };

                            // Turning on other content turns other thoughts off. Turning it off
                            // leaves the thoughts flag as it was. For example, both flags go from
                            // thoughts on and content off to thoughts off and content on.
                            _resultsListShowOtherContentButton.Toggled += (sender, e) =>
                            {
                                var state = _resultsListShowOtherContentButton.State == CheckBoxState.On;

                                SetResultsListIncludes(_resultsListIncludeOtherThoughts && !state, state);
                            };

                            _resultsListShowOtherThoughtsButton = new ThemedCheckBox(Localization.GetText(DecodeString("", "OL\u00AD\u0001x=íâ\u007FfÅ{\u0015"), 0, false))
                            {
                                TooltipText = Localization.GetText(DecodeString("d[$>023\r\u001C\u0003\u0011ð¥ÑñÉËÊÂÝ±®\u009E¶³\u009F", ""), 1, false),
                                State = _resultsListIncludeOtherThoughts ? CheckBoxState.On : CheckBoxState.Off,
                                CanGetFocus = false
                            };

                            // Turning on other thoughts turns other content off, so the two
                            // include modes exclude each other.
                            _resultsListShowOtherThoughtsButton.Toggled += (sender, e) =>
                            {
                                var state = _resultsListShowOtherThoughtsButton.State == CheckBoxState.On;

                                SetResultsListIncludes(state, _resultsListIncludeOtherContent && !state);
                            };

                            VBox ssa = new VBox()
                            {
                                ExpandVertical = false,
                                VerticalPlacement = WidgetPlacement.Center
                            };
                            ssa.PackStart(_resultsListShowOtherThoughtsButton);
                            _toolbar.PackEnd(ssa);

                            ssa = new VBox()
                            {
                                ExpandVertical = false,
                                VerticalPlacement = WidgetPlacement.Center
                            };
                            ssa.PackStart(_resultsListShowOtherContentButton);
                            _toolbar.PackEnd(ssa);
                        }

                        resultsListToolbar = _toolbar;
                    }
                }

                frame = GetResultsListFrame();
                // The window is created once per instance and reused until disposed. Later calls
                // only change its entries. The last argument tells it whether full-text mode is
                // active.
                _searchResultsListWindow = new ResultsListWindow(this, _context.MainWindow, _compactResultsList, frame, ParentWindow, Data, resultsListToolbar, ResultsListViewMode == SearchResultsListViewMode.FullText);
                _searchResultsListWindow.Owner = this;
                _searchResultsListWindow.ItemActivated += ResultsList_ItemActivated;
                _searchResultsListWindow.Disposed += ResultsList_DeletedEvent;
                _searchResultsListWindow.KeepOpen = _keepResultsListOpen;

                // Registered so LastActiveResultsListWindow can find it. ResultsList_DeletedEvent
                // removes it again.
                _resultsListWindows.Add(_searchResultsListWindow);
            }

            // _toolbar is never reset, so once any toolbar has been built, an empty result list
            // stays open instead of being closed.
            if (entries.Count == 0 && _toolbar == null)
            {
                CloseCurrentResultsList();
                return;
            }

            UpdateOtherContentButtonVisibility();

            // SetEntries reports whether the window is shown. Focus goes back to the search box
            // only in that case.
            bool shown = _searchResultsListWindow.SetEntries(entries);
            if (_selectFirstResult)
            {
                _searchResultsListWindow.SelectFirstEntry();
            }

            if (shown)
            {
                SetFocus();
            }
        }

        public void UpdateOtherContentButtonVisibility()
        {
            // The other-content toggle is shown only while thoughts are selected. If it becomes
            // hidden while on, the option is turned off, which also restarts the search.
            if (_resultsListShowOtherContentButton != null)
            {
                _resultsListShowOtherContentButton.Visible = Data.SelectedThoughtIds.Count > 0;

                if (!_resultsListShowOtherContentButton.Visible && _resultsListIncludeOtherContent)
                {
                    SetResultsListIncludes(_resultsListIncludeOtherThoughts, false);
                }
            }
        }

        /// <summary>
        /// Stores both include flags, syncs the two toggles and restarts the search, which rebuilds
        /// _allowedThoughtIds in StartSearch. When nothing changes it returns early and does not
        /// restart the search. It relies on both toggles existing, and they are always created
        /// together.
        /// </summary>
        private void SetResultsListIncludes(bool includeOtherThoughts, bool includeOtherContent)
        {
            if (_resultsListIncludeOtherThoughts == includeOtherThoughts && _resultsListIncludeOtherContent == includeOtherContent)
            {
                return;
            }

            _resultsListIncludeOtherThoughts = includeOtherThoughts;
            _resultsListIncludeOtherContent = includeOtherContent;

            _resultsListShowOtherThoughtsButton.State = _resultsListIncludeOtherThoughts ? CheckBoxState.On : CheckBoxState.Off;
            _resultsListShowOtherContentButton.State = _resultsListIncludeOtherContent ? CheckBoxState.On : CheckBoxState.Off;
            RestartSearch(null);
        }

        /// <summary>
        /// Only the other-thoughts checkbox is flipped here. It needs the toolbar toggles to exist,
        /// and the include flag is updated through that checkbox's Toggled handler.
        /// </summary>
        public void ToggleIncludeOtherThoughts()
        {
            _resultsListShowOtherThoughtsButton.State = _resultsListIncludeOtherThoughts ? CheckBoxState.Off : CheckBoxState.On;
        }

        private void UpdateStatus(SearchStage stage)
        {
            // An accept requested before results arrived runs as soon as any stage reports a
            // non-zero total.
            if (_searchResultsListTotalUserAuthorizedCount > 0 && PendingAccept)
            {
                PendingAccept = false;
                AcceptSelection();
            }

            // Every stage except Done adds a searching suffix to the status text.
            string searchingSuffix = stage == SearchStage.Done ? "" : DecodeString("\u001D", "s\u009CDè¯¤ú") + Localization.GetText(DecodeString("JEF\\VT\u0011/\"-3\u0012C2\u0014÷çôÄñãÍÁ", ""), 0, false) + DecodeString("90\u000B", "y6\u0091ÕÚSë");

            if (_statusLabel != null)
            {
                string statusText;
                // The label uses a singular form for exactly one result. Zero or more than one
                // uses the counted form.
                if (_searchResultsListTotalUserAuthorizedCount == 1)
                {
                    statusText = Localization.GetText(DecodeString("", "\u008D\u0086ø`"), 0, false) + searchingSuffix;
                }
                else
                {
                    statusText = Localization.GetText(DecodeString("\u0011,1%=\r>\u0016\tôäû¸ÐÅßÑÑ¥´", "RÂp¼\u0012÷ªÇ««"), new string[] { _searchResultsListTotalUserAuthorizedCount.ToString(DecodeString("ýª", "ó7è\u007FÒ¹/®ç")) }) + searchingSuffix;
                }

                _statusLabel.Text = statusText;
            }
        }

        private void UpdateResultsList(List<ResultsListEntry> entries, int insertIndex)
        {
            // With no window yet, for example after it was closed between stages, updating falls
            // back to showing the entries in a new window.
            if (_searchResultsListWindow == null)
            {
                ShowResultsList(entries, false);
                return;
            }

            _searchResultsListWindow.UpdateEntries(entries, insertIndex);
        }

        Rectangle GetResultsListFrame()
        {
            // The frame starts from the search box's own screen bounds, so the list opens over the
            // box before the size changes below.
            Rectangle frame = DesktopApp.Screens.GetScreenBounds(this);

            if (ResultsListWide)
            {
                // The wide layout grows leftward and keeps the right edge. For example, X 100 and
                // width 200 become X -200 and width 500, and the right edge stays at 300.
                frame.X -= frame.Width * 1.5;
                frame.Width *= 2.5;
            }

            frame.Width += ResultsListExtraWidth;
            frame.Height += ResultsListExtraHeight;

            return frame;
        }

        void CloseInternalOnlyUIState()
        {
            if (_resultListLocationRefreshed != null)
            {
                // The status window may already be disposed elsewhere. The field is cleared either
                // way, which also stops a pending ShowSearchingStatusAsync from showing it.
                if (!_resultListLocationRefreshed.IsDisposed)
                {
                    _resultListLocationRefreshed.Hide();
                    _resultListLocationRefreshed.Dispose();
                }
                _resultListLocationRefreshed = null;
            }
        }

        /// <summary>
        /// The item most recently activated in the list by click or keyboard. AcceptSelection uses
        /// it to decide whether a message item was accepted.
        /// </summary>
        public ResultsListItem LastActivatedItem { get; private set; }
        public ResultsListItem AcceptedMessageItem { get; private set; }

        private void ResultsList_ItemActivated(object sender, ResultsListItemEventArgs e)
        {
            // Every activation starts from a clean selection of event, action and preference, so
            // earlier activations do not carry over.
            SelectedCalendarEvent = null;
            _selectedAction = null;
            _selectedPreference = null;
            LastActivatedItem = e.Item;

            // Headers cannot be selected or accepted.
            if (e.Item is ResultsListHeaderItem)
            {
                return;
            }

            if (e.Item is ResultsListMessageItem)
            {
                // A message item is accepted only by a click, not by selecting it with the
                // keyboard.
                if (e.ClickCount > 0)
                {
                    AcceptSelection();
                }
                return;
            }

            if (e.Item.Action != null)
            {
                _selectedAction = e.Item.Action;
            }

            if (e.Item.Preference != null)
            {
                _selectedPreference = e.Item.Preference;
            }

            // Opening in a new window bypasses selection and acceptance entirely. Only thoughts
            // and links are opened.
            if (e.OpenInNewWindow)
            {
                if (e.Item.Entity is Thought)
                {
                    SearchActions.OpenThoughtInNewWindow(e.Item.Entity.Id);
                    return;
                }

                if (e.Item.Entity is Link)
                {
                    SearchActions.OpenLinkInNewWindow(e.Item.Entity.Id);
                }
                return;
            }

            if (e.Item.Entity is Link || e.Item.Entity is Thought)
            {
                SearchResult result = new SearchResult(e.Item.Entity.Id, e.Item.Entity.SearchableEntityType, SearchResultOrigin.ResultsList);
                // The activated thought or link becomes a pick, replacing the previous one in
                // single-entry mode.
                AddSelectedResult(result);

                // Ctrl or Command with a click opens the entity in a new tab and stops, without
                // accepting or changing the query text.
                if (e.ClickCount > 0 && (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)))
                {
                    Data.OpenInNewTab(e.Item.Entity);
                    return;
                }
            }
            else if (e.Item.Entity is CalendarEvent)
            {
                // A calendar event is exposed through SelectedCalendarEvent. Its source entity, if
                // any, is picked as a result.
                SelectedCalendarEvent = Data.GetCalendarEvent(e.Item.Entity.Id).CalendarEvent;
                if (SelectedCalendarEvent != null)
                {
                    if (SelectedCalendarEvent.SourceId.HasValue)
                    {
                        SearchResult sourceResult = new SearchResult(SelectedCalendarEvent.SourceId.Value, SelectedCalendarEvent.SourceType, SearchResultOrigin.Unknown);
                        AddSelectedResult(sourceResult);
                    }
                }
            }

            // A double click accepts in any mode. Full-text mode also accepts on a single click.
            // Keyboard activation, with a click count of 0, only selects.
            if (e.ClickCount > 1 || ResultsListViewMode == SearchResultsListViewMode.FullText && e.ClickCount > 0)
            {
                AcceptSelection();
                return;
            }

            // SelectedResults in multi-entry mode reads the query text, so this asks whether the
            // name is already typed as a separated entry. If not, the segment after the last ';'
            // is replaced with the entity's name, plus a fixed suffix when activated by a click.
            if (IsMultiEntry && !SelectedResults.Any(r => r.Id == e.Item.Entity.Id))
            {
                string suffix = "";
                if (e.ClickCount > 0)
                {
                    suffix = DecodeString("\\N", "ã2èh\u0086{q±Í");
                }

                // SuppressSearch is set while the text is rewritten and cleared right after,
                // around the QueryText change.
                SuppressSearch = true;
                int lastSemiColon = QueryText.LastIndexOf(';');
                if (SourceThoughtId.HasValue && lastSemiColon != -1)
                {
                    string previousEntries = QueryText.Substring(0, lastSemiColon);
                    // Earlier entries keep their text. A fixed separator string is placed between
                    // them and the new name.
                    QueryText = string.Concat(previousEntries, DecodeString("?+", "7V.H(NÚ<\u008AûÆB"), e.Item.Entity.NameForSearch, suffix);
                }
                else
                {
                    QueryText = string.Concat(e.Item.Entity.NameForSearch, suffix);
                }

                // Moves the caret to the end of the text so typing continues after the inserted
                // name.
                TextEditor.MoveCaret(CaretMove.DocumentEnd, false, true);
                SuppressSearch = false;
            }
        }

        private void ResultsList_DeletedEvent(object sender, EventArgs e)
        {
            // Runs when the window is disposed. This is the only place the field and the shared
            // registry entry are cleared.
            _resultsListWindows.Remove(_searchResultsListWindow);
            _searchResultsListWindow = null;
        }

        void CloseCurrentResultsList()
        {
            if (_searchResultsListWindow != null)
            {
                _searchResultsListWindow.Dispose();
            }

            // Clearing the name cache makes GetThoughtName fall back to stored thought names until
            // the next results are recorded.
            _resultThoughtNames.Clear();
        }

        public bool HasVisibleResults
        {
            get
            {
                // True only for a visible window with at least one real result, not just headers
                // or messages.
                if (_searchResultsListWindow != null && _searchResultsListWindow.Visible && _searchResultsListTotalUserAuthorizedCount > 0)
                {
                    return true;
                }

                return false;
            }
        }

        async Task ShowSearchingStatusAsync(SearchRequest request)
        {
            // The status window is built once and placed directly under the search box, matching
            // its width, 20 pixels tall. Later calls reuse it until CloseInternalOnlyUIState
            // discards it.
            if (_resultListLocationRefreshed == null)
            {
                _resultListLocationRefreshed = new SearchingStatusWindow(this);
                _resultListLocationRefreshed.Decorated = false;
                _resultListLocationRefreshed.Resizable = false;
                _resultListLocationRefreshed.Padding = 0;
                _resultListLocationRefreshed.CanBecomeKey = false;
                _resultListLocationRefreshed.ShowInTaskbar = false;

                HBox titleBox = new HBox();

                var imageView = new SpinnerView();
                imageView.HeightRequest = 20;
                imageView.WidthRequest = 20;
                titleBox.PackStart(imageView);
                titleBox.PackStart(new ThemedLabel(Localization.GetText(DecodeString("áÜ¡µ\u00AD½\u008E\u0086\u0099\u0084\u0094t)]p}QIYQQ!", ""), 0, false)));
                _resultListLocationRefreshed.Content = titleBox;
                Point loc = DesktopApp.Screens.GetScreenLocation(this);
                _resultListLocationRefreshed.ScreenBounds = new Rectangle(loc.X, loc.Y + ScreenBounds.Height, ScreenBounds.Width, 20);
            }

            if (_resultListLocationRefreshed.Visible)
            {
                return;
            }

            // The delay keeps the status window from flashing for fast searches. It is shown only
            // if the request is neither cancelled nor finished after 250 ms and the window has not
            // been discarded meanwhile.
            await Task.Delay(250);

            if (request.IsCancelled || request.IsFinished || _resultListLocationRefreshed == null)
            {
                return;
            }

            // A visible list from the previous query is closed so the status window is not shown
            // over stale results.
            if (ResultsListIsVisible)
            {
                CloseCurrentResultsList();
            }

            _resultListLocationRefreshed.Show();
        }

        /// <summary>
        /// Stages passed to UpdateStatus. Only Done drops the searching suffix from the status
        /// text.
        /// </summary>
        private enum SearchStage
        {
            Idle,
            SearchingNotes,
            SearchingAttachments,
            SearchingOther,
            Done,
        }

        /// <summary>
        /// Standard shows thought results only. FullText adds section headers and note and
        /// attachment stages, accepts on a single click and does not hide the source thought.
        /// </summary>
        public enum SearchResultsListViewMode
        {
            Standard,
            FullText,
        }
    }
}
