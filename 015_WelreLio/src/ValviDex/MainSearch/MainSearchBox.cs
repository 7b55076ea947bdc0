/*
 * Provides a search entry whose typed text searches the active brain and whose results appear in a
 * popup results window. After the base class hands the text to PreprocessSearchText, SearchAsync
 * either runs a command search on a worker thread or fixes the thought scope and calls
 * SearchBrainAsync. SearchBrainAsync makes up to two passes: the whole brain, then, in Full mode,
 * the thoughts linked to the current thought. Its callbacks build rows off the UI thread and queue
 * ShowResults or AddResults through InvokeAsync. The counters, id lists, name cache and window
 * field are shared by all these steps. Clicks in the window fill the Selected* members, and
 * ActivateSelection raises ItemActivated and then clears them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Events;
using WelreLio.Client;
using WelreLio.Client.References;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Drawing;
using WelreLio.Sys.Logging;
using WelreLio.Sys.Text;
using WelreLio.ValviDex.Search;
using Xwt;

namespace WelreLio.ValviDex.MainSearch
{
    /// <summary>
    /// Implements the SearchableEntryBase hooks PreprocessSearchText, SearchAsync, OnSearchReset
    /// and OnSearchCleared. It also uses base members such as EntryText, PendingActivation,
    /// SuppressTextChanged, RefreshSearch and InvokeAsync. With SourceThoughtId set, the entry
    /// holds several names separated by ';', and only the last segment is searched.
    /// </summary>
    public sealed class MainSearchBox : SearchableEntryBase
    {
        /// <summary>
        /// Passed as the result limit to both SearchAsync and SearchInThoughtsAsync, so each pass
        /// has its own limit.
        /// </summary>
        private const int MaxSearchResultCount = 1000;

        private readonly WelreLioApplication _applicationInstanceRef;
        /// <summary>
        /// Null whenever no popup exists. ShowResults creates it lazily, and
        /// OnResultsWindowDisposed sets it back to null.
        /// </summary>
        private MainSearchResultsWindow _mainSearchResultsWindow;
        /// <summary>
        /// Scope flags read when each search starts. Every caller of SetSearchScope in this class
        /// passes a combination where at most one flag is true.
        /// </summary>
        private bool _searchNearActiveThought;
        private bool _searchInSelection;
        /// <summary>
        /// Running total of result rows (headers excluded) across all batches and passes of the
        /// current search. UpdateSummary, SelectFirstResultIfNeeded and HasVisibleResults read it.
        /// </summary>
        private int _searchResultsCount;
        /// <summary>
        /// Set only by the command-search path, where it holds the count of action results. The
        /// next field holds the count of commands.
        /// </summary>
        private int _searchResultsCountThoughts;
        private int _searchResultsCountNotes;
        /// <summary>
        /// Thought ids a search is limited to, rebuilt by each non-command search. Null means no
        /// scope filter.
        /// </summary>
        private HashSet<Guid> _searchScopeThoughtIds;
        private HBox _headerBox;
        private MenuSourceButton _optionsMenuButton;
        private Label _resultsSummaryLabel;
        private CheckBox _searchNearActiveThoughtCheckBox;
        private CheckBox _searchInSelectionCheckBox;
        private SearchingIndicatorWindow _searchingIndicatorWindow;
        /// <summary>
        /// These configuration flags are fixed by the constructor and never changed afterwards.
        /// </summary>
        private bool _showItemDetails;
        private bool _selectFirstResult;
        private bool _showResultsSummary;
        private bool _showScopeOptions;
        private bool _showOptionsMenuButton;
        private bool _showSearchingItem;
        private bool _detectUrls;
        private bool _searchCommands;
        private bool _compactResults;
        /// <summary>
        /// Extra height added to the results window bounds. The setter also moves an open window by
        /// the change.
        /// </summary>
        private double _extraHeight;
        /// <summary>
        /// Selection state filled by OnResultsWindowItemSelected and emptied by ClearSelection.
        /// </summary>
        private QuickTarget _selectedTarget;
        private AppCommands.Command _selectedCommand;
        private ISearchableEntity _selectedEntity;

        /// <summary>
        /// Raised by ActivateSelection. Handlers run while the Selected* members still hold the
        /// chosen item, because they are cleared right after the invoke.
        /// </summary>
        public EventHandler ItemActivated;

        /// <summary>
        /// Depth passed to GetNearbyThoughtIds when searching near the active thought.
        /// </summary>
        private int _nearbyThoughtDepth = 3;
        /// <summary>
        /// Each SearchBrainAsync call registers its CancellationTokenSource here under a fresh
        /// Guid, and the same source is handed to both search passes.
        /// </summary>
        private readonly Dictionary<Guid, CancellationTokenSource> _previousSearchTasks = new Dictionary<Guid, CancellationTokenSource>();
        /// <summary>
        /// Lowest selection stage at which the first result has been auto-selected. int.MaxValue
        /// means not yet. SearchAsync resets it for every search, and the command path sets it to
        /// 0.
        /// </summary>
        private int _firstResultSelectedAtStage = int.MaxValue;
        private List<Guid> _searchResultThoughtIds = new List<Guid>();
        /// <summary>
        /// Maps thought ids to their search names for GetResultName. OnSearchReset does not clear
        /// it; only CloseResultsWindow does. Names of thoughts picked in an earlier search
        /// therefore stay resolvable while the window lives.
        /// </summary>
        private Dictionary<Guid, string> _searchResultIdsDict = new Dictionary<Guid, string>();
        private List<Guid> _searchResultLinkIds = new List<Guid>();
        private List<EntityRef> _selectedEntities = new List<EntityRef>();

        /// <summary>
        /// Shared by every instance. A window is added when ShowResults creates it and removed when
        /// it is disposed, so the last entry is the most recently opened window still alive.
        /// </summary>
        private static List<MainSearchResultsWindow> OpenResultsWindows = new List<MainSearchResultsWindow>();

        /// <summary>
        /// Only stores the options and wires handlers. No window or search is started here.
        /// </summary>
        public MainSearchBox(WelreLioApplication application, SearchMode mode, bool selectFirstResult, bool showItemDetails, bool showResultsSummary, bool showScopeOptions, bool showOptionsMenuButton, bool showSearchingItem, bool detectUrls, bool searchCommands, bool compactResults)
        {
            _applicationInstanceRef = application;
            Mode = mode;
            _selectFirstResult = selectFirstResult;
            _showItemDetails = showItemDetails;
            _showResultsSummary = showResultsSummary;
            _showScopeOptions = showScopeOptions;
            _showOptionsMenuButton = showOptionsMenuButton;
            _showSearchingItem = showSearchingItem;
            _detectUrls = detectUrls;
            _searchCommands = searchCommands;
            _compactResults = compactResults;

            // PageUp and PageDown are forwarded only while a results window exists. Return and
            // NumPadEnter always activate the current selection and are marked handled, even with
            // no window open.
            KeyPressed += (sender, keyEventInformation) =>
            {
                if (keyEventInformation.Key == Key.PageDown && _mainSearchResultsWindow != null)
                {
                    _mainSearchResultsWindow.PageDown();
                    keyEventInformation.Handled = true;
                    return;
                }
                if (keyEventInformation.Key == Key.PageUp && _mainSearchResultsWindow != null)
                {
                    _mainSearchResultsWindow.PageUp();
                    keyEventInformation.Handled = true;
                    return;
                }
                if (keyEventInformation.Key == Key.Return || keyEventInformation.Key == Key.NumPadEnter)
                {
                    ActivateSelection();
                    keyEventInformation.Handled = true;
                }
            };

            // Keeps the first row of the results window in step with the index status, but only
            // when that row is an ActionRow. The check uses the constructor argument
            // showSearchingItem captured by the lambda, which has the same value as the field.
            SearchIndex.StatusChanged += (sender, e) =>
            {
                if (showSearchingItem && _mainSearchResultsWindow != null && _mainSearchResultsWindow.GetItem(0) is ActionRow)
                {
                    ActionRow actionRow = _mainSearchResultsWindow.GetItem(0) as ActionRow;
                    IndexStatus status = SearchIndexState.GetStatus();
                    // Each known IndexStatus picks a localized caption. The Building caption
                    // differs between Mac and other platforms.
                    if (status == IndexStatus.Idle)
                    {
                        actionRow.Text = Localization.GetText(DecryptString("¾\u0091\u009AqiyJzUXXOl\n\"2?\u0011\t<\u0008ñàîø", "F\u00AD\u0080y¦"), 0, false);
                        return;
                    }
                    if (status == IndexStatus.Updating)
                    {
                        actionRow.Text = Localization.GetText(DecryptString("ÚõöìÆÄáß²½£¢ó§\u0099\u0097\u0098um_woAEF", "puÃß}(~èë\u000B"), 0, false);
                        return;
                    }
                    if (status == IndexStatus.Unavailable)
                    {
                        actionRow.Text = Localization.GetText(DecryptString("", "f»±#³\u0091|Ê®`\u00AD½(¢\u0011ú"), 0, false);
                        return;
                    }
                    if (status == IndexStatus.Building)
                    {
                        actionRow.Text = Localization.GetText(PlatformInfo.IsMac ? DecryptString("FyBXRPm#>!7\u0016G3\u0005\u001BäøöÙÉÁÃÒê\u00AD¥¶¶\u0097\u0094", "\u0095X¯wê\u001F¡") : DecryptString("", "D¬Y\u000FÛæ_"), 0, false);
                        return;
                    }
                    // Any status value not matched above throws from inside the event handler,
                    // with the status appended to the message.
                    throw new Exception(string.Concat(DecryptString("ñÅ×Á°¢\u00AD¡¹\u0087Ê\u009D\u0091nl\\ppB^XWQf", ""), $"{status}"));
                }
            };

            // Keeps an open results window aligned when the parent offset changes.
            ParentOffsetChanged += OnParentOffsetChanged;
        }

        /// <summary>
        /// Read anew on every access, so every search and conversion uses whichever brain the
        /// application holds at that moment.
        /// </summary>
        private IBrain ActiveBrain
        {
            get
            {
                return _applicationInstanceRef.Brain;
            }
        }

        /// <summary>
        /// Returns the most recently opened results window of any instance, or null when none is
        /// open.
        /// </summary>
        public static MainSearchResultsWindow LastResultsWindow
        {
            get
            {
                if (OpenResultsWindows.Count > 0)
                {
                    return OpenResultsWindows.Last();
                }

                return null;
            }
        }

        public bool SearchNearActiveThought
        {
            get
            {
                return _searchNearActiveThought;
            }
        }

        public SearchMode Mode
        {
            get;
            private set;
        }

        public SearchOrigin Origin
        {
            get;
            set;
        }

        public bool WideResultsWindow
        {
            get;
            set;
        }

        /// <summary>
        /// Moves an open window by the change, not the new value. For example, going from 10 to 25
        /// calls ShiftBy(15). A window created later picks up the full value through
        /// GetResultsWindowBounds.
        /// </summary>
        public double ExtraHeight
        {
            get
            {
                return _extraHeight;
            }
            set
            {
                double previous = _extraHeight;
                _extraHeight = value;
                if (_mainSearchResultsWindow != null)
                {
                    _mainSearchResultsWindow.ShiftBy(_extraHeight - previous);
                }
            }
        }

        public double ExtraWidth
        {
            get;
            set;
        }

        /// <summary>
        /// True when SourceThoughtId is set. This switches the box into multi-entry mode: the last
        /// segment after ';' is searched, the selection is kept instead of replaced, and chosen
        /// names are written into the text.
        /// </summary>
        private bool HasSourceThought
        {
            get
            {
                return SourceThoughtId.HasValue;
            }
        }

        public Guid? SourceThoughtId { get; set; }

        /// <summary>
        /// Without a source thought, returns only the selected entities whose ids appear in the
        /// current thought or link result lists, so picks from an earlier search drop out. With a
        /// source thought, the entities are recovered from the entry text instead.
        /// </summary>
        public List<EntityRef> SelectedEntities
        {
            get
            {
                if (!HasSourceThought)
                {
                    return _selectedEntities.Where(entityRef => _searchResultThoughtIds.Contains(entityRef.Id) || _searchResultLinkIds.Contains(entityRef.Id)).ToList();
                }

                string remainingText;
                return GetEntitiesInText(out remainingText);
            }
            // Stores the given list itself as the working list, so later AddSelectedEntity and
            // ClearSelection calls change the caller's list.
            set
            {
                _selectedEntities = value;
            }
        }

        /// <summary>
        /// For each selected thought with a known name, looks for one occurrence of that name
        /// bounded on both sides by ';' with only spaces between. A matched entity is added to the
        /// result, and that occurrence is cut from the text returned in remainingText. Selected
        /// links and names that are not found are skipped.
        /// </summary>
        public List<EntityRef> GetEntitiesInText(out string remainingText)
        {
            List<EntityRef> list = new List<EntityRef>();
            // The entry text is wrapped between two strings produced by DecryptString before
            // scanning, and remainingText keeps that wrapping.
            string searchText = DecryptString("¶", "\t\u0098?¬.)èëï\u0012") + EntryText + DecryptString("t", "â!øRgo\nX\u00083");

            foreach (EntityRef entityRef in _selectedEntities)
            {
                if (entityRef.Kind == EntityInfo.Kind.Thought)
                {
                    string name = GetResultName(entityRef.Id);
                    if (name != null)
                    {
                        int start = 0;
                        // Scans forward from start. For example, in ";Alpha; Beta;" with Beta
                        // selected, IndexOf finds index 8. Index 7 is a space and index 6 is ';',
                        // so it is bounded before. Index 12 is ';', so it is bounded after. The
                        // result ";Alpha; ;" is kept.
                        while (start < searchText.Length)
                        {
                            int indexOfMatchingName = searchText.IndexOf(name, start);
                            if (indexOfMatchingName == -1)
                            {
                                break;
                            }
                            int index;

                            bool separatorBefore = false;
                            for (index = indexOfMatchingName - 1; index >= 0; index--)
                            {
                                if (searchText[index] == ';')
                                {
                                    separatorBefore = true;
                                    break;
                                }

                                if (searchText[index] != ' ')
                                {
                                    break;
                                }
                            }

                            // A partial hit inside a longer name, such as "Al" inside ";Alpha;",
                            // fails a bound check. The scan then restarts one character later.
                            if (!separatorBefore)
                            {
                                start = indexOfMatchingName + 1;
                                continue;
                            }
                            bool separatorAfter = false;
                            for (index = indexOfMatchingName + name.Length; index < searchText.Length; index++)
                            {
                                if (searchText[index] == ';')
                                {
                                    separatorAfter = true;
                                    break;
                                }

                                if (searchText[index] != ' ')
                                {
                                    break;
                                }
                            }

                            if (!separatorAfter)
                            {
                                start = indexOfMatchingName + 1;
                                continue;
                            }

                            list.Add(entityRef);

                            // Only the first bounded occurrence is removed per entity (break).
                            // Entities are processed in list order, each on the text already
                            // shortened by earlier ones.
                            searchText = searchText.Substring(0, indexOfMatchingName) + searchText.Substring(indexOfMatchingName + name.Length);
                            break;
                        }
                    }
                }
            }

            remainingText = searchText;
            return list;
        }

        public QuickTarget SelectedTarget
        {
            get
            {
                return _selectedTarget;
            }
        }

        public AppCommands.Command SelectedCommand
        {
            get
            {
                return _selectedCommand;
            }
        }

        public ISearchableEntity SelectedEntity
        {
            get
            {
                return _selectedEntity;
            }
        }

        /// <summary>
        /// Looks in the name cache first. On a miss it reads the thought from the brain and returns
        /// its NameForSearch without adding it to the cache. It returns null when the thought does
        /// not exist.
        /// </summary>
        public string GetResultName(Guid id)
        {
            if (_searchResultIdsDict.ContainsKey(id))
            {
                return _searchResultIdsDict[id];
            }

            Log.Debug(LogMessage.Format(string.Concat(DecryptString("S}JFT\\\u001F2\"t=\u000B\u0007\u0014W", ""), $"{id}", DecryptString("", "")), Array.Empty<object>()), 219);

            // The thought entry is looked up twice, once for the existence check and once to read
            // the Thought.
            if (((Brain)ActiveBrain).GetThoughtEntry(id).Exists())
            {
                Thought thought = ((Brain)ActiveBrain).GetThoughtEntry(id).Thought;
                Log.Debug(LogMessage.Format(string.Concat(DecryptString("\u0014>,\0\u000F\u0007ZíçàýèÔ\u008BÔÖ²ç", "WÚ\u0083\u009A¡Z"), $"{id}", DecryptString("5nFYDTK#)t2\u000CI", "Jç\u008FSWOsq"), thought.NameForSearch), Array.Empty<object>()), 223);
                return thought.NameForSearch;
            }

            Log.Debug(LogMessage.Format(string.Concat(DecryptString("7\u0013óíìâ½ÈÄÝÒµ·î³³\u0091Ê", "6âR\u0008\u009AïV\u00AD»ç"), $"{id}", DecryptString("\u0004MSP,\"*{", "¼¤\u0001ÁZõÑ\u0093")), Array.Empty<object>()), 226);
            return null;
        }

        /// <summary>
        /// Empties the target, command, entity and the entity list. SelectedCalendarEvent and
        /// LastSelectedRow are left unchanged.
        /// </summary>
        public void ClearSelection()
        {
            _selectedTarget = null;
            _selectedCommand = null;
            _selectedEntity = null;
            _selectedEntities.Clear();
        }

        /// <summary>
        /// In single mode (no source thought), each new pick replaces the whole selection,
        /// including target, command and entity. In multi-entry mode entities accumulate. In both
        /// modes an entity whose Id is already present is not added twice.
        /// </summary>
        private void AddSelectedEntity(EntityRef entityRef)
        {
            if (!HasSourceThought)
            {
                ClearSelection();
            }
            if (!_selectedEntities.Any(selected => selected.Id == entityRef.Id))
            {
                _selectedEntities.Add(entityRef);
            }
        }

        public CalendarEvent SelectedCalendarEvent
        {
            get;
            set;
        }

        /// <summary>
        /// True only while a results window exists and is visible.
        /// </summary>
        public override bool IsPopupVisible
        {
            get
            {
                if (_mainSearchResultsWindow != null && _mainSearchResultsWindow.Visible)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Shifts the visible window by the offset minus the entry's own height. For example, an
        /// offset of 30 with a 24-pixel entry shifts it by 6.
        /// </summary>
        private void OnParentOffsetChanged(object sender, OffsetChangedEventArgs e)
        {
            if (_mainSearchResultsWindow != null && _mainSearchResultsWindow.Visible)
            {
                _mainSearchResultsWindow.ShiftBy(e.Offset - base.ScreenBounds.Height);
            }
        }

        /// <summary>
        /// ActivatedRow is set only when the last selected row is an ActionRow. In that case the
        /// selection is cleared before ItemActivated, so handlers see the action row and no entity.
        /// Otherwise handlers see the picked entity, and the selection is cleared only after they
        /// return.
        /// </summary>
        private void ActivateSelection()
        {
            if (LastSelectedRow is ActionRow)
            {
                ActivatedRow = LastSelectedRow;
            }
            else
            {
                ActivatedRow = null;
            }
            if (ActivatedRow != null)
            {
                ClearSelection();
            }
            ItemActivated?.Invoke(this, EventArgs.Empty);
            ClearSelection();
        }

        /// <summary>
        /// Returns the text to search, or null when no search should run for it. A text that parses
        /// as a Guid and names an existing thought or link jumps straight to it instead of
        /// searching.
        /// </summary>
        protected override string PreprocessSearchText(string text)
        {
            Guid id;
            if (HasSourceThought)
            {
                // In multi-entry mode only the segment after the last ';' is searched, with any
                // leading space kept. For example, "Alpha; Be" becomes " Be".
                int separatorIndex = text.LastIndexOf(';');
                if (separatorIndex != -1)
                {
                    text = text.Substring(separatorIndex + 1);
                }
            }
            // An empty segment runs no search. In single mode it also closes the window and
            // indicator. In multi-entry mode they stay open, so earlier picks remain visible.
            if (text == "")
            {
                if (!HasSourceThought)
                {
                    CloseResultsWindow();
                    CloseSearchingIndicator();
                }
                return null;
            }
            if (Guid.TryParse(text, out id))
            {
                EntityRef target = null;
                EntityRef thoughtRef = new EntityRef(id, EntityInfo.Kind.Thought, RefOrigin.Unknown);
                EntityRef linkRef = new EntityRef(id, EntityInfo.Kind.Link, RefOrigin.Unknown);
                // A thought is tried before a link with the same id.
                if (((Brain)_applicationInstanceRef.Brain).EntityExists(thoughtRef))
                {
                    target = thoughtRef;
                }
                else if (((Brain)_applicationInstanceRef.Brain).EntityExists(linkRef))
                {
                    target = linkRef;
                }
                if (target != null)
                {
                    // Activation can throw BrainException. A different notification is shown in
                    // that case, and the entry is cleared either way.
                    try
                    {
                        ((Brain)_applicationInstanceRef.Brain).Activate(target);
                        DesktopServices.Notifications.Show(Notification.Create(Localization.GetText(DecryptString("", ""), 0, false), ((Brain)_applicationInstanceRef.Brain).Name, Notification.Style.Toast, NotificationOptions.None));
                    }
                    catch (BrainException)
                    {
                        DesktopServices.Notifications.Show(Notification.Create(Localization.GetText(DecryptString("", ")J\u00905Û\u008C"), 0, false), ((Brain)_applicationInstanceRef.Brain).Name, Notification.Style.Toast, NotificationOptions.None));
                    }
                    ClearEntry();
                    return null;
                }
                // A Guid that names neither a thought nor a link shows a notification, then falls
                // through so the text is still searched as ordinary text.
                DesktopServices.Notifications.Show(Notification.Create(Localization.GetText(DecryptString("", "UÌ\u0013\u00AD.Þ\u000Fï÷e"), 0, false), ((Brain)_applicationInstanceRef.Brain).Name, Notification.Style.Toast, NotificationOptions.None));
            }
            return text;
        }

        protected override void OnSearchCleared()
        {
            CloseResultsWindow();
            CloseSearchingIndicator();
        }

        /// <summary>
        /// Resets counters and result id lists and disposes any window. The name cache and the
        /// stage marker are left for CloseResultsWindow and SearchAsync to handle. The window field
        /// itself is cleared in OnResultsWindowDisposed, not here.
        /// </summary>
        protected override void OnSearchReset()
        {
            _searchResultsCount = 0;
            _searchResultsCountThoughts = 0;
            _searchResultsCountNotes = 0;
            _searchResultThoughtIds.Clear();
            _searchResultLinkIds.Clear();
            _mainSearchResultsWindow?.Dispose();
        }

        /// <summary>
        /// Entry point for each search. Every exception that escapes either path is passed to
        /// DesktopUtils.ReportException rather than rethrown.
        /// </summary>
        protected override async Task SearchAsync(SearchRequest request)
        {
            try
            {
                _searchResultsCount = 0;
                _searchResultsCountThoughts = 0;
                _searchResultsCountNotes = 0;
                _searchResultThoughtIds.Clear();
                _searchResultLinkIds.Clear();
                _firstResultSelectedAtStage = int.MaxValue;
                // Started without awaiting. The indicator appears only if no results have arrived
                // about 250 ms later.
                _ = ShowSearchingIndicatorAsync(request);
                List<MainSearchResultItem> items = new List<MainSearchResultItem>();
                bool isUrl;
                bool resultsShown;
                // Command search: action results and commands are found and converted on a worker
                // thread. An exception there is logged, and whatever items were already collected
                // are still shown.
                if (_searchCommands && request.IsCommandSearch)
                {
                    List<MainSearchResultItem> resultItems = new List<MainSearchResultItem>();
                    List<MainSearchResultItem> commandItems = new List<MainSearchResultItem>();
                    await Task.Run(() =>
                    {
                        try
                        {
                            List<SearchResult> results = AppActions.SearchCommands(request.Text);
                            List<AppCommands.Command> commands = AppCommands.Search(request.Text);
                            try
                            {
                                List<MainSearchResultItem> convertedResults = ConvertSearchResults(results, true);
                                List<MainSearchResultItem> convertedCommands = ConvertCommands(commands, true);
                                resultItems.AddRange(convertedResults);
                                commandItems.AddRange(convertedCommands);
                            }
                            catch (Exception exception)
                            {
                                Log.Error(LogMessage.Format(DecryptString("çÑÓÒÎ±¥¼´Á\u009B\u008A\u0097\u008FfdztF\u0008LYP)*<=\u0013G\u000F\u001B\u0018£úãýùÃßÑÕ¡¬£íþÂ\u0097Ã\u0087%", "§ÉÖZ\u0086¶-"), new object[] { exception }), 432);
                            }
                        }
                        catch (Exception exception)
                        {
                            Log.Error(LogMessage.Format(DecryptString("±\u0083`oalvIC\u0014R,i'?7\t\tS\u001Eîááñ½ÇÄßÔ¡©ª¦ü\u0082\u0084\u0095ØpuksyQO_[Z5m'>\u0003\u001B\u0013\u001FD¥", "YËþÐ\u0092") + exception?.ToString(), Array.Empty<object>()), 435);
                        }
                    });
                    // The two lists are read only after the worker has finished. The thoughts and
                    // notes counters are reused here for the action and command counts.
                    _searchResultsCountThoughts = resultItems.Count;
                    _searchResultsCountNotes = commandItems.Count;
                    _searchResultsCount = _searchResultsCountThoughts + _searchResultsCountNotes;
                    MainSearchResultItem resultsHeader = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.Header, ResultIcon.SectionHeader, SearchResultKind.None);
                    MainSearchResultItem commandsHeader = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.Header, ResultIcon.SectionHeader, SearchResultKind.None);
                    // A count of exactly 1 uses a singular caption with no argument. Any other
                    // count, zero included, fills a formatted caption.
                    if (_searchResultsCountThoughts == 1)
                    {
                        resultsHeader.Caption = Localization.GetText(DecryptString("", "\u0014ðÑ\u000C{\u007Fl\u00A0"), 0, false);
                    }
                    else
                    {
                        resultsHeader.Caption = Localization.GetText(DecryptString("ÞñúÐÊØåÛ¶¹¿®Ï«\u0080\u009B\u0090dbwW@\\L^X7", "â\u000BVI ïPM¯·Ä"), new string[] { _searchResultsCountThoughts.ToString(DecryptString("\u0087À", "\u008AÎî¡^")) });
                    }
                    if (_searchResultsCountNotes == 1)
                    {
                        commandsHeader.Caption = Localization.GetText(DecryptString("ÜóüÖÈÚë¥´»¹¨Í¥\u009F\u009DPuksyQO_[Z\u000B, 8\n", "ËÒº6K´h"), 0, false);
                    }
                    else
                    {
                        commandsHeader.Caption = Localization.GetText(DecryptString("¥\u0098d~prsM\\CQ0e\u0002+\u0005\u0001\u000B\u0007\u0019íéôÕþÒÎÜÞ±", ""), new string[] { _searchResultsCountNotes.ToString(DecryptString("¾ç", "5þì¯\u0005Ló³qíÛ[¶\u00A0Ì")) });
                    }
                    // The final order is results header, action results, commands header,
                    // commands. Both headers are present even when their sections are empty.
                    items.Insert(0, resultsHeader);
                    items.AddRange(resultItems);
                    items.Add(commandsHeader);
                    items.AddRange(commandItems);
                    // hideHeader is true here, so a window first created by a command search gets
                    // no header box.
                    ShowResults(items, true);
                    UpdateSummary(SearchState.Completed);
                    // Stage 0 is the lowest stage, so no later SelectFirstResultIfNeeded call
                    // re-selects during this search.
                    if (_searchResultsCount > 0 && _selectFirstResult && _mainSearchResultsWindow != null && !_mainSearchResultsWindow.HasUserSelection)
                    {
                        _mainSearchResultsWindow.SelectFirst();
                        _firstResultSelectedAtStage = 0;
                    }
                    return;
                }
                // The scope is fixed once per search. Nearby thoughts take precedence over the
                // brain selection. Selected ids are copied into a new set so later selection
                // changes do not affect this search.
                if (_searchNearActiveThought)
                {
                    _searchScopeThoughtIds = ((Brain)ActiveBrain).GetNearbyThoughtIds(((Brain)ActiveBrain).ActiveThought.Id, true, false, false, false, true, true, true, _nearbyThoughtDepth);
                }
                else if (_searchInSelection)
                {
                    _searchScopeThoughtIds = new HashSet<Guid>();
                    _searchScopeThoughtIds.UnionWith(((Brain)ActiveBrain).SelectedThoughtIds);
                }
                else
                {
                    _searchScopeThoughtIds = null;
                }
                // When URL detection is on and the text is a URL, a message row is shown first.
                // resultsShown then stops the "searching" row from replacing it, and later name
                // matches are merged in through AddResults.
                isUrl = UrlDetector.IsUrl(request.Text, false);
                resultsShown = false;
                if (_detectUrls & isUrl)
                {
                    MainSearchResultItem urlItem = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.Message, ResultIcon.WebLink, SearchResultKind.None);
                    urlItem.Caption = Localization.GetText(DecryptString("òÍÎÄÞ¬\u0099·ª\u0095\u008B\u009AÛµjxwkTr\\Y", "Aéê\u008BÖ\u00AD\u0006"), new string[] { request.Text });
                    items.Insert(0, urlItem);
                    ShowResults(items, false);
                    resultsShown = true;
                }
                // Errors from the brain search are logged here with the request description. The
                // outer catch only sees failures outside SearchBrainAsync.
                try
                {
                    await SearchBrainAsync(request, resultsShown);
                    return;
                }
                catch (Exception exception)
                {
                    Log.Error(LogMessage.Format(DecryptString("", "¤·\u0015iú") + request.Description + DecryptString("óâÿ", "üÏ¤`z\u0005") + exception?.ToString(), Array.Empty<object>()), 494);
                    return;
                }
            }
            catch (Exception exception)
            {
                DesktopUtils.ReportException(DecryptString("î¡ª\u00A0º\u0088¥\u0081\u008DÒW\u007FskTtKTN \"", ""), exception, false);
            }
        }

        /// <summary>
        /// Keeps only items whose Id is in the scope set, so headers, links and events pass only if
        /// their Id happens to be there. For example, scope {A, B} with items [A, C] gives [A].
        /// With no scope, the same list instance is returned.
        /// </summary>
        private List<MainSearchResultItem> ApplyScopeFilter(List<MainSearchResultItem> items)
        {
            if (_searchScopeThoughtIds == null)
            {
                return items;
            }
            List<MainSearchResultItem> filtered = new List<MainSearchResultItem>();
            foreach (MainSearchResultItem item in items)
            {
                if (_searchScopeThoughtIds.Contains(item.Id))
                {
                    filtered.Add(item);
                }
            }
            return filtered;
        }

        /// <summary>
        /// Thought ids and link ids are appended without de-duplication, so a thought found in both
        /// passes is listed twice. Thought names are stored with the newest name winning. Other
        /// categories are ignored.
        /// </summary>
        private void RecordResults(List<MainSearchResultItem> items)
        {
            foreach (MainSearchResultItem item in items)
            {
                if (item.Category == ResultCategory.Thought)
                {
                    _searchResultThoughtIds.Add(item.Id);
                    if (!_searchResultIdsDict.ContainsKey(item.Id))
                    {
                        _searchResultIdsDict.Add(item.Id, item.Name);
                    }
                    else
                    {
                        _searchResultIdsDict[item.Id] = item.Name;
                    }
                }
                else if (item.Category == ResultCategory.Link)
                {
                    _searchResultLinkIds.Add(item.Id);
                }
            }
        }

        /// <summary>
        /// Sums the first four key characters into a char seed, with wraparound. Each text
        /// character is XORed with (seed + i*7) % 255 for its position i. For example, a seed of
        /// 100 gives a mask of 114 at position 2. Running the result through again with the same
        /// key restores the input, and empty text gives an empty string.
        /// </summary>
        private static string DecryptString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Concatenates the chosen groups in order without removing duplicates. For example,
        /// thought A plus link L between A and B, with all flags set, gives [A, L, A, B].
        /// </summary>
        public List<Guid> GetResultIds(bool includeThoughts, bool includeLinks, bool includeLinkedThoughts)
        {
            List<Guid> ids = new List<Guid>();
            if (includeThoughts)
            {
                ids.AddRange(_searchResultThoughtIds);
            }
            if (includeLinks)
            {
                ids.AddRange(_searchResultLinkIds);
            }
            if (includeLinkedThoughts)
            {
                // Both endpoints of every link result are added, including endpoints that are also
                // thought results.
                foreach (Link link in ((Brain)_applicationInstanceRef.Brain).GetLinkData(_searchResultLinkIds).Links)
                {
                    ids.Add(link.ThoughtIdA);
                    ids.Add(link.ThoughtIdB);
                }
            }
            return ids;
        }

        /// <summary>
        /// First pass: searches the whole brain. Second pass, in Full mode only: searches the
        /// thoughts linked to the current thought. Each batch callback runs off the UI thread,
        /// builds and filters rows, updates the counters, and queues the window update. The finally
        /// block settles the popup and summary once both passes end.
        /// </summary>
        private async Task SearchBrainAsync(SearchRequest request, bool resultsShown)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            string searchText = request.Text;
            // ThoughtsOnly limits the brain search to thoughts. Full searches everything.
            SearchScope scope = Mode == SearchMode.ThoughtsOnly ? SearchScope.Thoughts : SearchScope.All;
            Guid searchId = Guid.NewGuid();
            CancellationTokenSource cancellation = new CancellationTokenSource();
            _previousSearchTasks.TryAdd(searchId, cancellation);
            // A request cancelled before the try returns without reaching the finally, so the
            // summary and the empty-results handling are skipped.
            if (request.IsCancelled)
            {
                return;
            }
            try
            {
                // The placeholder "searching" row is shown only when nothing else has been shown
                // yet. It is replaced later by the first ShowResults that carries real rows.
                if (_showSearchingItem && !resultsShown)
                {
                    MainSearchResultItem searchingItem = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.Message, ResultIcon.Searching, SearchResultKind.None);
                    searchingItem.Caption = Localization.GetText(PlatformInfo.IsMac ? DecryptString("=\u0010\u001DñéùÊúÕØØÏì\u008A¢²¿\u0091\u0089°\u0092ket@wKH\\M2", "ôÐ\u0087!ú") : DecryptString("?\u0016\u001BóëçÄø×ÞÞÍî\u0084¼°½\u0097\u008F²\u0090ikjX}@eb", "\u0011#ÝZ,'"), 0, false);
                    ShowResults(new List<MainSearchResultItem> { searchingItem }, false);
                    resultsShown = true;
                }
                UpdateSummary(SearchState.Searching);
                try
                {
                    await Task.Run(async () =>
                    {
                        // Declared inside the Task.Run lambda, so they persist across all batch
                        // callbacks of this pass and each header is added at most once per pass.
                        bool thoughtsHeaderAdded = false;
                        bool notesHeaderAdded = false;
                        await ActiveBrain.SearchAsync(searchText, MaxSearchResultCount, scope, results =>
                        {
                            if (request.IsCancelled)
                            {
                                return;
                            }
                            // After the brain's filter, results are split into name matches and
                            // note or attachment matches. Results with any other MatchKind are
                            // dropped.
                            results = ((Brain)ActiveBrain).FilterSearchResults(results);
                            List<SearchResult> nameMatches = results.Where(result => result.MatchKind == SearchResultKind.Name).ToList();
                            List<SearchResult> contentMatches = results.Where(result => result.MatchKind == SearchResultKind.NoteText || result.MatchKind == SearchResultKind.AttachmentName || result.MatchKind == SearchResultKind.AttachmentText).ToList();
                            if (nameMatches.Count > 0)
                            {
                                List<MainSearchResultItem> created = CreateResultItems(request, nameMatches, stopwatch);
                                List<MainSearchResultItem> filtered = ApplyScopeFilter(created);
                                // Counted and recorded before the header is inserted, so header
                                // rows never add to _searchResultsCount or the id lists.
                                _searchResultsCount += filtered.Count;
                                RecordResults(filtered);
                                // In the first pass the thoughts header is added only in Full
                                // mode. ThoughtsOnly results appear without section headers.
                                if (Mode == SearchMode.Full && filtered.Count > 0 && !thoughtsHeaderAdded)
                                {
                                    MainSearchResultItem header = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.Header, ResultIcon.SectionHeader, SearchResultKind.None);
                                    header.Caption = Localization.GetText(DecryptString("öÉÒÈ¢\u00A0\u009D³®\u0091\u0087\u0086×U``czL_Ax.#\u0002<2\u0008\u0019", "uÕ\u0019A\u0090Ïîè"), 0, false);
                                    filtered.Insert(0, header);
                                    thoughtsHeaderAdded = true;
                                }
                                // Queued to the UI thread and not awaited, so the callback returns
                                // while the rows are still being added. resultsShown is shared
                                // with the finally block through the closure.
                                base.InvokeAsync(() =>
                                {
                                    if (!resultsShown)
                                    {
                                        ShowResults(filtered, false);
                                        resultsShown = true;
                                    }
                                    else
                                    {
                                        // Later name batches are inserted at the index of this
                                        // pass's thoughts header. When no window exists the index
                                        // is -1, and AddResults falls back to ShowResults.
                                        int index = _mainSearchResultsWindow?.IndexOfHeader(Localization.GetText(DecryptString("xWX2$&\u00079\u0010\u001F\u001D\u000CQÈâàþÑèÄÃß¦¤¾¿\u008F\u009C\u009C·\u0093aIe\u007FO\\\\", "°Ñ¢\u0006"), 0, false)) ?? -1;
                                        AddResults(filtered, index);
                                    }
                                    SelectFirstResultIfNeeded(1);
                                    UpdateSummary(SearchState.ThoughtsAdded);
                                });
                            }
                            // In ThoughtsOnly mode content matches are never shown. A cancelled
                            // request also stops before them.
                            if (request.IsCancelled || Mode != SearchMode.Full)
                            {
                                return;
                            }
                            if (contentMatches.Count > 0)
                            {
                                List<MainSearchResultItem> created = CreateResultItems(request, contentMatches, stopwatch);
                                List<MainSearchResultItem> filtered = ApplyScopeFilter(created);
                                _searchResultsCount += filtered.Count;
                                RecordResults(filtered);
                                if (filtered.Count > 0 && !notesHeaderAdded)
                                {
                                    MainSearchResultItem header = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.Header, ResultIcon.SectionHeader, SearchResultKind.None);
                                    header.Caption = Localization.GetText(DecryptString("", "óö\u0089\u0081e\nÚy.NX5ÕãA¦"), 0, false);
                                    filtered.Insert(0, header);
                                    notesHeaderAdded = true;
                                }
                                base.InvokeAsync(() =>
                                {
                                    // Content batches are passed with index -1. Each gets the
                                    // notes header once per pass.
                                    AddResults(filtered, -1);
                                    SelectFirstResultIfNeeded(2);
                                    UpdateSummary(SearchState.NotesAdded);
                                });
                            }
                        }, cancellation);
                        Log.Info(LogMessage.Format(string.Concat(DecryptString("üÐÈ¶¸¿±±\u0081Í\u0092\u0089lg1{jT_QU6i2%?\u000C\u0002S\täéýõõ\u0084ÂÜ\u0099", ""), $"{stopwatch.ElapsedMilliseconds}", DecryptString("þ\u0088\u009FÝ", "¢w\u00940ï\u0091×")), Array.Empty<object>()), 661);
                    });
                }
                catch (Exception exception)
                {
                    // A failure in the first pass is only logged, and the second pass still runs.
                    Log.Error(LogMessage.Format(string.Concat(DecryptString("(êîêéÅÄÚÐØã¯£ª°\u0094Í\u0083\u0093jft8oC_RT0$999E\u000F\u0006\u0008óíáâ½ÆÙÓÐ®ç½°½\u0091\u0089\u0099Øfh|5mVOCA\u001Fd", "Î½\u0012ÞÉ\u008D8I\u0007+°×qÍ"), searchText, DecryptString("JAV8üè÷éÔÎÁÛ\u0086ã", ""), $"{exception}"), Array.Empty<object>()), 666);
                }
                Log.Info(LogMessage.Format(string.Concat(new string[] { DecryptString("", "úþCÀ\u0089\u0084Ä"), searchText, DecryptString("\u009Bà®\u00A0õ", "ÚÓÃG\u0008Ðõ"), $"{stopwatch.ElapsedMilliseconds}", DecryptString("\u0092Ô³ç¹¼¨\u008BÊ", ""), $"{_searchResultsCount}", DecryptString("±êúÕØØÏ±ç", "i\u009B\u0012z4êïIµ") }), Array.Empty<object>()), 669);
                // ThoughtsOnly searches, and requests cancelled by now, end after the first pass.
                if (request.IsCancelled || Mode != SearchMode.Full)
                {
                    return;
                }
                // The second pass is limited to thoughts linked to the navigation's current
                // thought, excluding the active thought itself.
                List<LinkInfo> linkedThoughts = DesktopServices.LinkQueries.GetLinkedThoughts(((Brain)ActiveBrain).Navigation.CurrentThought, true, true, false);
                List<Guid> linkedThoughtIds = linkedThoughts.Select(linkInfo => linkInfo.ThoughtId).Where(thoughtId => thoughtId != ((Brain)ActiveBrain).ActiveThoughtId).ToList();
                linkedThoughtIds.Remove(((Brain)ActiveBrain).ActiveThoughtId);
                try
                {
                    await Task.Run(async () =>
                    {
                        bool thoughtsHeaderAdded = false;
                        bool notesHeaderAdded = false;
                        await ActiveBrain.SearchInThoughtsAsync(searchText, MaxSearchResultCount, linkedThoughtIds, scope, results =>
                        {
                            if (request.IsCancelled)
                            {
                                return;
                            }
                            results = ((Brain)ActiveBrain).FilterSearchResults(results);
                            List<SearchResult> nameMatches = results.Where(result => result.MatchKind == SearchResultKind.Name).ToList();
                            List<SearchResult> contentMatches = results.Where(result => result.MatchKind == SearchResultKind.NoteText || result.MatchKind == SearchResultKind.AttachmentName || result.MatchKind == SearchResultKind.AttachmentText).ToList();
                            if (nameMatches.Count > 0)
                            {
                                List<MainSearchResultItem> created = CreateResultItems(request, nameMatches, stopwatch);
                                List<MainSearchResultItem> filtered = ApplyScopeFilter(created);
                                _searchResultsCount += filtered.Count;
                                RecordResults(filtered);
                                // The Mode check is not repeated in the second pass, because only
                                // Full mode gets here.
                                if (filtered.Count > 0 && !thoughtsHeaderAdded)
                                {
                                    MainSearchResultItem header = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.Header, ResultIcon.SectionHeader, SearchResultKind.None);
                                    header.Caption = Localization.GetText(DecryptString("ï¦«£»·´\u0088\u0087\u008Eo~?]gRHFU#%\u0004?1\u0010\u000B\u001B\u000EòÉáòÑÍÅÙÊ", "Éï\u0097k:É"), 0, false);
                                    filtered.Insert(0, header);
                                    thoughtsHeaderAdded = true;
                                }
                                base.InvokeAsync(() =>
                                {
                                    if (!resultsShown)
                                    {
                                        ShowResults(filtered, false);
                                        resultsShown = true;
                                    }
                                    else
                                    {
                                        int index = _mainSearchResultsWindow?.IndexOfHeader(Localization.GetText(DecryptString("ñÌÑÅÝ\u00AD\u009E¶©\u0094\u0084\u009BØ¸}xvhOICxR0.!\u0018\u0014\u0013\u000F\u0016\u0014îïÿììçÃÐþ´¬¾£\u00AD", "rëzÉT)³Å0i"), 0, false)) ?? -1;
                                        AddResults(filtered, index);
                                    }
                                    // Stages 3 and 4 belong to the second pass. They can
                                    // auto-select only if no earlier stage already did.
                                    SelectFirstResultIfNeeded(3);
                                    UpdateSummary(SearchState.ThoughtsAdded);
                                });
                            }
                            if (request.IsCancelled)
                            {
                                return;
                            }
                            if (contentMatches.Count > 0)
                            {
                                List<MainSearchResultItem> created = CreateResultItems(request, contentMatches, stopwatch);
                                List<MainSearchResultItem> filtered = ApplyScopeFilter(created);
                                _searchResultsCount += filtered.Count;
                                RecordResults(filtered);
                                if (filtered.Count > 0 && !notesHeaderAdded)
                                {
                                    MainSearchResultItem header = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.Header, ResultIcon.SectionHeader, SearchResultKind.None);
                                    header.Caption = Localization.GetText(DecryptString("eX%9112\u0002\u001D\0\u0010÷¤ÔàëÃßÚÚ®\u0087¿£»\u0096\u00AD\u0087\u008Ecjxz{KX@{/,\n 8\n\u001F\u0001", "çÍÚ¥R×Ï}ì"), 0, false);
                                    filtered.Insert(0, header);
                                    notesHeaderAdded = true;
                                }
                                base.InvokeAsync(() =>
                                {
                                    AddResults(filtered, -1);
                                    SelectFirstResultIfNeeded(4);
                                    UpdateSummary(SearchState.NotesAdded);
                                });
                            }
                        }, cancellation);
                    });
                }
                catch (Exception exception)
                {
                    Log.Error(LogMessage.Format(string.Concat(DecryptString("@rFRA]\\2(0{\u0007\u001B\u0002\u0018\u000C¥ûûóÍÍ\u008FÆØ¶\u00AD½«\u008D\u008E\u0080\u0092Ük\u007Fz|R\u0007LG]*$\"x,\u0003\u000C\u0006\u0018ê©öøì\u0085ÝÆß³±ïô", ""), searchText, DecryptString("§¢³ßÙËÊÆÉ\u00AD¤¼ãÀ", "©\u008A.#Ð8U75"), $"{exception}"), Array.Empty<object>()), 758);
                }
                Log.Info(LogMessage.Format(string.Concat(new string[] { DecryptString("Tn`\u007FOUCPXc\u001949-\u0005\u0005T\u0012ì©ÿãöÀÞ\u0093Ø³©¦¸®Ä\u008D\u009D\u008B!*", "àëðFí@\u0001\u0018Eíú"), searchText, DecryptString("ir0\u000EG", "³ªH¤t¶ ¥*\u0012"), $"{stopwatch.ElapsedMilliseconds}", DecryptString("", ">\u0083YÅõke\u007Fc"), $"{_searchResultsCount}", DecryptString("\u0080ÕËÆÉ¯¾¢ö", "") }), Array.Empty<object>()), 761);
            }
            finally
            {
                if (!resultsShown)
                {
                    ShowResults(new List<MainSearchResultItem>(), false);
                }
                UpdateSummary(SearchState.Completed);
                PendingActivation = false;
            }
        }

        /// <summary>
        /// Selects the first row only if there are results, auto-select is on, a window exists, the
        /// user has not picked a row, and no lower stage has selected yet. For example, stage 1
        /// selects and records 1. A later stage-1 or stage-2 call finds 1 &gt; stage false and does
        /// nothing.
        /// </summary>
        private void SelectFirstResultIfNeeded(int stage)
        {
            if (_searchResultsCount > 0 && _selectFirstResult && _mainSearchResultsWindow != null && !_mainSearchResultsWindow.HasUserSelection && _firstResultSelectedAtStage > stage)
            {
                _mainSearchResultsWindow.SelectFirst();
                _mainSearchResultsWindow.ScrollToTop();
                _firstResultSelectedAtStage = stage;
            }
        }

        /// <summary>
        /// Runs on the search worker thread. It resolves the results, marks that results arrived,
        /// and loads the entities before converting them. It returns an empty list when the request
        /// was cancelled by then.
        /// </summary>
        private List<MainSearchResultItem> CreateResultItems(SearchRequest request, List<SearchResult> results, Stopwatch stopwatch)
        {
            List<MainSearchResultItem> items = new List<MainSearchResultItem>();
            List<SearchResult> resolved = ((Brain)ActiveBrain).ResolveSearchResults(results, false);
            Log.Info(LogMessage.Format(DecryptString("", "¯Ñ\u0005NÁ\u001F·"), new object[] { request.Description, stopwatch.ElapsedMilliseconds }), 789);
            // Set before the cancellation check, so even a cancelled batch stops the delayed
            // searching indicator from appearing.
            request.ResultsArrived = true;
            if (request.IsCancelled)
            {
                Log.Info(LogMessage.Format(DecryptString("", "\u001B 'c\\\u0002<O©é¹H"), new object[] { request.Description, stopwatch.ElapsedMilliseconds }), 792);
                return items;
            }
            ((Brain)ActiveBrain).LoadEntities(resolved);
            Log.Info(LogMessage.Format(DecryptString("ÝÏôËÔÎ\u00A0¢ñÿ¤Ö\u0090ÓÛgcbyrDDSN#=53~\u0004\u0018S\u0001°õ", "\u00A0C´\u0001ÃI\u009F;CD"), new object[] { request.Description, stopwatch.ElapsedMilliseconds }), 797);
            items.AddRange(ConvertSearchResults(resolved, false));
            Log.Info(LogMessage.Format(DecryptString("1\u0013ÐïðêüÎ\u008D\u0093Àò´÷÷½\u008A\u0082\u0085\u009Fp}us>DX\u0013Ap5o~;\r\u0005\u001B\nèâê¼", "$Íù\u0089[òêø\u0091"), new object[] { request.Description, stopwatch.ElapsedMilliseconds }), 800);
            return items;
        }

        /// <summary>
        /// Turns search results into rows. A result without an entity becomes an action row only
        /// for command searches, or an attachment row when IsAttachment is set. Every other
        /// entity-less result is skipped.
        /// </summary>
        public List<MainSearchResultItem> ConvertSearchResults(List<SearchResult> results, bool fromCommandSearch = false)
        {
            List<MainSearchResultItem> items = new List<MainSearchResultItem>();
            // Iterates a copy made by ToArray, so the loop is not affected if results is changed
            // during it.
            foreach (SearchResult result in results.ToArray())
            {
                MainSearchResultItem item;
                if (result.Entity == null)
                {
                    if (fromCommandSearch)
                    {
                        item = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.Action, ResultIcon.Default, result.MatchKind);
                        item.Data = result.Data;
                        // A subtitle, when present, is joined to the title with
                        // SearchResult.Separator.
                        item.Name = string.IsNullOrEmpty(result.Subtitle) ? result.Title : string.Concat(result.Title, SearchResult.Separator, result.Subtitle);
                        items.Add(item);
                    }
                    else if (result.IsAttachment)
                    {
                        // CalendarEvent maps to CalendarEvent, Link maps to Link, and every other
                        // entity type maps to Thought.
                        ResultCategory category = result.EntityType == SearchableEntityType.CalendarEvent ? ResultCategory.CalendarEvent : result.EntityType == SearchableEntityType.Link ? ResultCategory.Link : ResultCategory.Thought;
                        item = new MainSearchResultItem(ResultSource.MainSearch, category, ResultIcon.Default, result.MatchKind);
                        item.EntityId = result.EntityId;
                        item.Path = result.Path;
                        item.Name = result.Title;
                        item.Snippet = result.Snippet;
                        items.Add(item);
                    }
                }
                else
                {
                    if (result.Entity.SearchableEntityType == SearchableEntityType.Link)
                    {
                        item = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.Link, ResultIcon.Default, result.MatchKind);
                        item.Name = result.Title;
                        item.Id = result.Entity.Id;
                        // The cast relies on SearchableEntityType having been checked just above.
                        Link link = (Link)result.Entity;
                        if (link.Color.HasValue)
                        {
                            item.LinkColor = DesktopUtils.ToXwtColor(link.Color.Value);
                        }
                    }
                    else if (result.Entity.SearchableEntityType == SearchableEntityType.CalendarEvent)
                    {
                        CalendarEvent calendarEvent = (CalendarEvent)result.Entity;
                        item = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.CalendarEvent, ResultIcon.Default, result.MatchKind);
                        item.Name = result.Title;
                        if (calendarEvent.SourceId.HasValue)
                        {
                            // The name of the event's source entity is appended to the title. If
                            // the title is empty, the source name is used alone.
                            string sourceName = ((Brain)ActiveBrain).GetDisplayName(new EntityRef(calendarEvent.SourceId.Value, calendarEvent.SourceType, RefOrigin.Unknown)).Item;
                            if (item.Name.Length > 0)
                            {
                                item.Name = string.Concat(item.Name, SearchResult.Separator, sourceName);
                            }
                            else
                            {
                                item.Name = sourceName;
                            }
                        }
                        item.Id = result.Entity.Id;
                        // Events without their own color fall back to the theme's default event
                        // color.
                        item.EventColor = calendarEvent.Color.HasValue ? DesktopUtils.ToXwtColor(calendarEvent.Color.Value) : Theme.DefaultEventColor;
                    }
                    else
                    {
                        item = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.Thought, ResultIcon.Default, result.MatchKind);
                        item.Name = result.Title;
                        Thought thought = (Thought)result.Entity;
                        if (thought != null)
                        {
                            item.Id = thought.Id;
                            ((Brain)DesktopContext.CurrentBrain).Repositories.Thoughts.EnsureLoaded(thought);
                            if (thought.ForegroundColor.HasValue)
                            {
                                item.ForegroundColor = DesktopUtils.ToXwtColor(thought.ForegroundColor.Value);
                            }
                            if (thought.BackgroundColor.HasValue)
                            {
                                item.BackgroundColor = DesktopUtils.ToXwtColor(thought.BackgroundColor.Value);
                            }
                            item.TypeName = thought.TypeInfo.Name;
                            if (thought.ForgottenDateTime.HasValue)
                            {
                                item.IsForgotten = true;
                            }
                            item.ThoughtKind = thought.Kind;
                        }
                        else
                        {
                            item.Id = result.EntityId;
                        }
                    }
                    // When choosing thoughts for a source thought in ThoughtsOnly mode, the source
                    // thought is left out of its own results.
                    if (SourceThoughtId.HasValue && Mode == SearchMode.ThoughtsOnly)
                    {
                        if (item.Id == SourceThoughtId.Value)
                        {
                            continue;
                        }
                    }
                    item.Snippet = result.Snippet;
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// Each row's name is the localized group name, the localized command name and the
        /// localized shortcut, joined by strings produced by DecryptString. The command is attached
        /// to the row so a pick can set SelectedCommand.
        /// </summary>
        public List<MainSearchResultItem> ConvertCommands(List<AppCommands.Command> commands, bool fromCommandSearch = false)
        {
            List<MainSearchResultItem> items = new List<MainSearchResultItem>();
            foreach (AppCommands.Command command in commands.ToArray())
            {
                MainSearchResultItem item = new MainSearchResultItem(ResultSource.MainSearch, ResultCategory.Command, ResultIcon.Default, SearchResultKind.Command);
                string groupName;
                string groupKey = null;
                // Any group not listed here leaves groupKey null. Concatenating null gives just
                // the lookup prefix.
                switch (command.Group)
                {
                    case CommandGroup.File:
                        groupKey = DecryptString("º\u0092jgRtEnJSQ", "æ\u0014©RÀï");
                        break;
                    case CommandGroup.Edit:
                        groupKey = DecryptString("ÆîúøÖÎÁÇ", "x\u000C\ròuòÐ¡Þ£\u0003\u008F");
                        break;
                    case CommandGroup.View:
                        groupKey = DecryptString("C{oGZuSW1#!", "");
                        break;
                    case CommandGroup.Thought:
                        groupKey = DecryptString("øß¸ª\u00A0·¯\u0080", "");
                        break;
                    case CommandGroup.Navigation:
                        groupKey = DecryptString("ùÈËË£\u00A0", "~\u0091±è");
                        break;
                    case CommandGroup.Help:
                        groupKey = DecryptString("", "");
                        break;
                }
                groupName = Localization.GetText(DecryptString("¤\u008E\u008F\u0099\u0093c%BkEAKGY-)4+q", "") + groupKey, 0, false);
                item.Name = groupName + DecryptString("ùÞÇ", "Ãôí3pËâtð\u008A") + Localization.GetText(DecryptString("\u00160\u0001\u000B\u0001\u0012RÓøôþúÔÈÚØ§ºþ", "") + command.Name, 0, false) + DecryptString("ðéþ", "") + Localization.GetText(DecryptString("", "Á\t 0îá\u0088\u0095C") + command.Shortcut, 0, false);
                item.Command = command;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Replaces the rows in the popup and creates the popup on first use. The searching
        /// indicator is always closed first, and the popup is closed whenever PopupPolicy refuses
        /// it.
        /// </summary>
        private void ShowResults(List<MainSearchResultItem> items, bool hideHeader)
        {
            CloseSearchingIndicator();
            if (!PopupPolicy.CanShowPopup(this))
            {
                CloseResultsWindow();
                return;
            }
            if (_mainSearchResultsWindow == null)
            {
                Widget header = null;
                Rectangle bounds;
                // The header box is built only when the window is first created, when at least one
                // header option is on, and when hideHeader is false. An existing window keeps
                // whatever header it was created with.
                if (_showOptionsMenuButton || _showScopeOptions || _showResultsSummary)
                {
                    if (!hideHeader)
                    {
                        _headerBox = new HBox()
                        {
                            Spacing = 5d,
                            MinHeight = 24d,
                            BackgroundColor = PlatformInfo.IsDarkMode ? Theme.HeaderBackgroundDark : Theme.HeaderBackground
                        };

                        if (_showOptionsMenuButton)
                        {
                            _optionsMenuButton = new MenuSourceButton(DecryptString("", "»»}VF>Òò\u0092"), null)
                            {
                                MinWidth = 24d,
                                MinHeight = 24d,
                                Rounded = true
                            };

                            // The menu is rebuilt on each request. On Mac, reopening is suppressed
                            // until that menu reports it has closed.
                            _optionsMenuButton.MenuRequested += (sender, e) =>
                            {
                                Menu menu = AppActions.BuildSearchOptionsMenu(_optionsMenuButton);
                                if (PlatformInfo.IsMac)
                                {
                                    _optionsMenuButton.SuppressMenuReopen = true;
                                    menu.Closed += (closedSender, closedArgs) =>
                                    {
                                        _optionsMenuButton.SuppressMenuReopen = false;
                                    };
                                }
                            };
                            _headerBox.PackEnd(_optionsMenuButton);
                        }

                        if (_showResultsSummary)
                        {
                            _resultsSummaryLabel = new SmallLabel()
                            {
                                MarginLeft = 2d
                            };
                            _headerBox.PackStart(_resultsSummaryLabel);
                        }

                        if (_showScopeOptions)
                        {
                            _searchInSelectionCheckBox = new OptionCheckBox(Localization.GetText(DecryptString("ê¥¦¼¶´±\u008F\u0082\u008Dls FyOORLV)#\u001B5\u000E\u0010", "+41)"), 0, false))
                            {
                                TooltipText = Localization.GetText(DecryptString("eX%9112\u0002\u001D\0\u0010÷¤ÂýóÃÎÀÒ\u00AD§\u009F¹²\u009C", "Ëý\u0008dÁ\u0099gi4æ\r"), 1, false),
                                State = _searchInSelection ? CheckBoxState.On : CheckBoxState.Off,
                                CanGetFocus = false
                            };

                            // Turning "in selection" on turns "near active thought" off. Turning
                            // it off keeps the other flag. The handler for the second checkbox
                            // mirrors this, so both flags are never set together.
                            _searchInSelectionCheckBox.Toggled += (sender, e) =>
                            {
                                bool isOn = _searchInSelectionCheckBox.State == CheckBoxState.On;
                                SetSearchScope(_searchNearActiveThought && !isOn, isOn);
                            };

                            _searchNearActiveThoughtCheckBox = new OptionCheckBox(Localization.GetText(DecryptString("ÞñúÐÊØåÛ¶¹¿®Ï«\u0087\u009F\u0091a{rhEgAZD", "ÒWúhÐ"), 0, false))
                            {
                                TooltipText = Localization.GetText(DecryptString("©ghbtvwI@O-<a\u00155\r\u0007\u0016\u000EáõêÚòÏÓ", ""), 1, false),
                                State = _searchNearActiveThought ? CheckBoxState.On : CheckBoxState.Off,
                                CanGetFocus = false
                            };

                            _searchNearActiveThoughtCheckBox.Toggled += (sender, e) =>
                            {
                                bool isOn = _searchNearActiveThoughtCheckBox.State == CheckBoxState.On;
                                SetSearchScope(isOn, _searchInSelection && !isOn);
                            };

                            VBox box = new VBox()
                            {
                                ExpandVertical = false,
                                VerticalPlacement = WidgetPlacement.Center
                            };
                            box.PackStart(_searchNearActiveThoughtCheckBox);
                            _headerBox.PackEnd(box);

                            box = new VBox()
                            {
                                ExpandVertical = false,
                                VerticalPlacement = WidgetPlacement.Center
                            };
                            box.PackStart(_searchInSelectionCheckBox);
                            _headerBox.PackEnd(box);
                        }

                        header = _headerBox;
                    }
                }

                bounds = GetResultsWindowBounds();
                // Created with the computed bounds and optional header. The last argument tells
                // the window whether the search is in Full mode.
                _mainSearchResultsWindow = new MainSearchResultsWindow(this, _applicationInstanceRef.ApplicationWindow, _compactResults, bounds, ParentWindow, ActiveBrain, header, Mode == SearchMode.Full);
                _mainSearchResultsWindow.SearchBox = this;
                _mainSearchResultsWindow.ItemSelected += OnResultsWindowItemSelected;
                _mainSearchResultsWindow.Disposed += OnResultsWindowDisposed;
                _mainSearchResultsWindow.ShowItemDetails = _showItemDetails;
                // Registered in the shared list so LastResultsWindow can find it.
                // OnResultsWindowDisposed removes it again.
                OpenResultsWindows.Add(_mainSearchResultsWindow);
            }

            // _headerBox is never reset in this class. Once any header has been built, an empty
            // result list keeps the window open to show it.
            if (items.Count == 0 && _headerBox == null)
            {
                CloseResultsWindow();
                return;
            }

            UpdateSelectionCheckBox();
            // SetItems reports whether focus should return to the entry.
            bool takeFocus = _mainSearchResultsWindow.SetItems(items);
            // With auto-select on, the first row is selected on every ShowResults call. This is
            // separate from the stage rule in SelectFirstResultIfNeeded.
            if (_selectFirstResult)
            {
                _mainSearchResultsWindow.SelectFirst();
            }
            if (takeFocus)
            {
                SetFocus();
            }
        }

        /// <summary>
        /// The checkbox is shown only while the brain has selected thoughts. If it disappears while
        /// the selection scope is on, the scope drops back to the nearby flag alone and the search
        /// reruns.
        /// </summary>
        public void UpdateSelectionCheckBox()
        {
            if (_searchInSelectionCheckBox != null)
            {
                _searchInSelectionCheckBox.Visible = ((Brain)ActiveBrain).SelectedThoughtIds.Count > 0;
                if (!_searchInSelectionCheckBox.Visible && _searchInSelection)
                {
                    SetSearchScope(_searchNearActiveThought, false);
                }
            }
        }

        /// <summary>
        /// Does nothing when the flags are unchanged. Otherwise it updates both flags, syncs both
        /// checkboxes (which must already exist), and reruns the search. If setting State raises
        /// Toggled again, the equality check ends that re-entry.
        /// </summary>
        private void SetSearchScope(bool nearActiveThought, bool inSelection)
        {
            if (_searchNearActiveThought == nearActiveThought && _searchInSelection == inSelection)
            {
                return;
            }
            _searchNearActiveThought = nearActiveThought;
            _searchInSelection = inSelection;
            _searchNearActiveThoughtCheckBox.State = _searchNearActiveThought ? CheckBoxState.On : CheckBoxState.Off;
            _searchInSelectionCheckBox.State = _searchInSelection ? CheckBoxState.On : CheckBoxState.Off;
            RefreshSearch(null);
        }

        /// <summary>
        /// Only flips the checkbox. The flags change through its Toggled handler.
        /// </summary>
        public void ToggleSearchNearActiveThought()
        {
            _searchNearActiveThoughtCheckBox.State = _searchNearActiveThought ? CheckBoxState.Off : CheckBoxState.On;
        }

        /// <summary>
        /// Also completes a pending activation as soon as any result exists, which happens once
        /// because the flag is cleared first. The label shows a fixed text while searching and
        /// otherwise the count, with a suffix until the state is Completed.
        /// </summary>
        private void UpdateSummary(SearchState state)
        {
            if (_searchResultsCount > 0 && PendingActivation)
            {
                PendingActivation = false;
                ActivateSelection();
            }
            string suffix = state == SearchState.Completed ? "" : DecryptString("¢", ",\u001DÛ]\"") + Localization.GetText(DecryptString("", "ÒÃðOQPÇ\u001C\u0095"), 0, false) + DecryptString("×/&", "M~jÃÇ\n×,}'×)c");
            if (_resultsSummaryLabel != null)
            {
                if (state == SearchState.Searching)
                {
                    _resultsSummaryLabel.Text = Localization.GetText(DecryptString("\u0090¯°ª¼\u008E¿\u0091\u0088vfe6LCLFX* >0", "iFÍFH(Ï¤ó\u0010k¡\r"), 0, false);
                    return;
                }
                string summaryText;
                // Exactly one result uses a singular caption. Any other count, zero included, is
                // formatted into a plural caption.
                if (_searchResultsCount == 1)
                {
                    summaryText = Localization.GetText(DecryptString("", ""), 0, false) + suffix;
                }
                else
                {
                    summaryText = Localization.GetText(DecryptString("ÀÿÀÚÌÞï¡¸§µ\u0094É£\u0094\u0088gcwj", ""), new string[] { _searchResultsCount.ToString(DecryptString("\u00ADú", "\u0011C;4e6")) }) + suffix;
                }
                _resultsSummaryLabel.Text = summaryText;
            }
        }

        /// <summary>
        /// With no window yet, the rows are shown as a fresh list instead of being inserted.
        /// </summary>
        private void AddResults(List<MainSearchResultItem> items, int index)
        {
            if (_mainSearchResultsWindow == null)
            {
                ShowResults(items, false);
                return;
            }
            _mainSearchResultsWindow.InsertItems(items, index);
        }

        /// <summary>
        /// A wide window keeps its right edge aligned with the entry. For example, x 500 and width
        /// 200 become x 200 and width 500, so the right edge stays at 700. ExtraWidth and
        /// ExtraHeight are added afterwards.
        /// </summary>
        private Rectangle GetResultsWindowBounds()
        {
            Rectangle bounds = DesktopServices.WidgetGeometry.GetScreenBounds(this);
            if (WideResultsWindow)
            {
                bounds.X -= bounds.Width * 1.5;
                bounds.Width *= 2.5;
            }
            bounds.Width += ExtraWidth;
            bounds.Height += ExtraHeight;
            return bounds;
        }

        /// <summary>
        /// Hides and disposes only a window that is not already disposed. The field is nulled in
        /// both cases, so a later search builds a new indicator.
        /// </summary>
        private void CloseSearchingIndicator()
        {
            if (_searchingIndicatorWindow != null)
            {
                if (!_searchingIndicatorWindow.IsDisposed)
                {
                    _searchingIndicatorWindow.Hide();
                    _searchingIndicatorWindow.Dispose();
                }

                _searchingIndicatorWindow = null;
            }
        }

        /// <summary>
        /// Set for every pick, header rows included. ActivateSelection reads it to decide whether
        /// an action row was activated.
        /// </summary>
        public SearchResultRow LastSelectedRow
        {
            get;
            private set;
        }

        public SearchResultRow ActivatedRow
        {
            get;
            private set;
        }

        /// <summary>
        /// Handles each pick from the results window. It clears the previous pick, then fills the
        /// target, command and entity, or opens, multi-selects or activates, depending on the row
        /// type, click count, modifiers and mode. While note generation is busy, picks only bring
        /// its panel forward.
        /// </summary>
        private void OnResultsWindowItemSelected(object sender, ItemSelectedEventArgs e)
        {
            if (AppActions.IsNoteGenerationInProgress || AppActions.IsNoteGenerationPendingConfirmation)
            {
                DesktopContext.Application?.ApplicationWindow?.NoteGenerationPanel?.BringToFront();
                return;
            }
            SelectedCalendarEvent = null;
            _selectedTarget = null;
            _selectedCommand = null;
            _selectedEntity = null;
            LastSelectedRow = e.Item;
            if (e.Item is HeaderRow)
            {
                return;
            }
            if (e.Item is ActionRow)
            {
                if (e.ClickCount > 0)
                {
                    ActivateSelection();
                }
                return;
            }
            if (e.Item.Target != null)
            {
                _selectedTarget = e.Item.Target;
            }
            if (e.Item.Command != null)
            {
                _selectedCommand = e.Item.Command;
            }
            ISearchableEntity contextEntity = e.Item.ContextEntity;
            // Only a Thought, Link or CalendarEvent context entity becomes SelectedEntity.
            bool isSelectable = contextEntity is Thought || contextEntity is Link || contextEntity is CalendarEvent;
            if (isSelectable)
            {
                _selectedEntity = e.Item.ContextEntity;
            }
            // An open request opens a thought or link directly and skips selection and activation.
            if (e.Open)
            {
                if (e.Item.Entity is Thought)
                {
                    AppActions.OpenThought(e.Item.Entity.Id);
                    return;
                }
                if (e.Item.Entity is Link)
                {
                    AppActions.OpenLink(e.Item.Entity.Id);
                }
                return;
            }
            if (e.Item.Entity is Link || e.Item.Entity is Thought)
            {
                EntityRef entityRef = new EntityRef(e.Item.Entity.Id, e.Item.Entity.SearchableEntityType, RefOrigin.Search);
                AddSelectedEntity(entityRef);
                // A Control or Command click also adds the entity to the brain's selection and
                // stops there, without activation or text changes.
                if (e.ClickCount > 0 && (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)))
                {
                    ((Brain)ActiveBrain).AddToSelection(e.Item.Entity);
                    return;
                }
            }
            else if (e.Item.Entity is CalendarEvent)
            {
                // For an event, the source entity is what joins the selection, not the event
                // itself.
                SelectedCalendarEvent = ((Brain)ActiveBrain).GetCalendarEventEntry(e.Item.Entity.Id).CalendarEvent;
                if (SelectedCalendarEvent != null)
                {
                    if (SelectedCalendarEvent.SourceId.HasValue)
                    {
                        EntityRef sourceRef = new EntityRef(SelectedCalendarEvent.SourceId.Value, SelectedCalendarEvent.SourceType, RefOrigin.Unknown);
                        AddSelectedEntity(sourceRef);
                    }
                }
            }
            // Reads as ClickCount > 1 || (Full && ClickCount > 0). A double click always
            // activates, while a single click activates only in Full mode.
            if (e.ClickCount > 1 || Mode == SearchMode.Full && e.ClickCount > 0)
            {
                ActivateSelection();
                return;
            }
            // In multi-entry mode, a newly chosen entity replaces the segment after the last ';'
            // with its name. The text before the separator is kept, a joining string is inserted,
            // and a suffix is added on clicks. The caret is then moved to the end.
            if (HasSourceThought && !SelectedEntities.Any(entityRef => entityRef.Id == e.Item.Entity.Id))
            {
                string suffix = "";
                if (e.ClickCount > 0)
                {
                    suffix = DecryptString("\u00AD½", "\u0080ÈõW)");
                }
                SuppressTextChanged = true;
                int separatorIndex = EntryText.LastIndexOf(';');
                if (SourceThoughtId.HasValue && separatorIndex != -1)
                {
                    string prefix = EntryText.Substring(0, separatorIndex);
                    EntryText = string.Concat(prefix, DecryptString("\u0001a", ""), e.Item.Entity.NameForSearch, suffix);
                }
                else
                {
                    EntryText = string.Concat(e.Item.Entity.NameForSearch, suffix);
                }
                TextEntry.MoveCaret(CaretMovement.End, false, true);
                SuppressTextChanged = false;
            }
        }

        /// <summary>
        /// Removes the window held in the field, not the sender, from the shared list, then clears
        /// the field.
        /// </summary>
        private void OnResultsWindowDisposed(object sender, EventArgs e)
        {
            OpenResultsWindows.Remove(_mainSearchResultsWindow);
            _mainSearchResultsWindow = null;
        }

        /// <summary>
        /// Also empties the name cache. The window field is cleared by OnResultsWindowDisposed, not
        /// here.
        /// </summary>
        private void CloseResultsWindow()
        {
            if (_mainSearchResultsWindow != null)
            {
                _mainSearchResultsWindow.Dispose();
            }
            _searchResultIdsDict.Clear();
        }

        /// <summary>
        /// True only when a window exists, is visible and the current search has counted at least
        /// one result.
        /// </summary>
        public bool HasVisibleResults
        {
            get
            {
                return _mainSearchResultsWindow != null && _mainSearchResultsWindow.Visible && _searchResultsCount > 0;
            }
        }

        /// <summary>
        /// The indicator window is built once and placed just below the entry, as wide as the entry
        /// and 20 pixels tall.
        /// </summary>
        private async Task ShowSearchingIndicatorAsync(SearchRequest request)
        {
            if (_searchingIndicatorWindow == null)
            {
                _searchingIndicatorWindow = new SearchingIndicatorWindow(this);
                _searchingIndicatorWindow.Decorated = false;
                _searchingIndicatorWindow.Resizable = false;
                _searchingIndicatorWindow.Padding = 0d;
                _searchingIndicatorWindow.CanBecomeKey = false;
                _searchingIndicatorWindow.ShowInTaskbar = false;
                HBox box = new HBox();
                BusySpinner spinner = new BusySpinner();
                spinner.HeightRequest = 20d;
                spinner.WidthRequest = 20d;
                box.PackStart(spinner);
                box.PackStart(new SmallLabel(Localization.GetText(DecryptString("\\s|VHZk%4;9(M9\u0014\u0019\rååýõÅ", "G\u001Bð»mnâ¡rè\u009AÀX\u0098ôÄP"), 0, false)));
                _searchingIndicatorWindow.Content = box;
                Point location = DesktopServices.WidgetGeometry.GetScreenLocation(this);
                _searchingIndicatorWindow.ScreenBounds = new Rectangle(location.X, location.Y + ScreenBounds.Height, ScreenBounds.Width, 20d);
            }
            // An indicator that is already visible needs no new delay.
            if (_searchingIndicatorWindow.Visible)
            {
                return;
            }
            await Task.Delay(250);
            // After the delay the indicator is skipped if the request was cancelled, results have
            // arrived, or the indicator was closed meanwhile.
            if (request.IsCancelled || request.ResultsArrived || _searchingIndicatorWindow == null)
            {
                return;
            }
            // Any open results popup is closed so the indicator does not sit alongside stale
            // results.
            if (IsPopupVisible)
            {
                CloseResultsWindow();
            }
            _searchingIndicatorWindow.Show();
        }

        /// <summary>
        /// ThoughtsOnly searches thoughts only, runs just the first pass and adds no first-pass
        /// headers. Full searches everything, runs both passes with section headers, and activates
        /// on a single click.
        /// </summary>
        public enum SearchMode
        {
            ThoughtsOnly = 0,
            Full = 1,
        }

        /// <summary>
        /// UpdateSummary shows fixed text for Searching and drops the suffix for Completed. Every
        /// other state shows the count followed by the suffix.
        /// </summary>
        private enum SearchState
        {
            ThoughtsAdded = 0,
            NotesAdded = 1,
            Paused = 2,
            Cancelled = 3,
            Completed = 4,
            Searching = 5,
        }
    }
}
