/*
 * Runs search queries for a window's brain and shows the hits in a popup SearchResultsFrame. In
 * local search mode the query goes to local thought documents and local files instead.
 * RunSearchAsync resets the per-search counters. It then either fills the frame in one pass (local
 * mode) or calls SearchBrainAsync. SearchBrainAsync streams name matches and content matches from
 * a full brain search, and for the Global kind a second search over recently visited thoughts,
 * through CreateResultItems, ConvertDocuments, FilterByAllowedThoughts and RegisterResults, then
 * posts them to the UI thread. When ParentThoughtId is set, the text holds ';'-separated names:
 * only the last segment is searched and activated results are written back into the text. Frames
 * are kept in a static list shared by every instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Threading;
using Xwt;
using Ixlerio;
using Ixlerio.Events;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Client;
using WelreLio.Client.Entities;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Desktop.Integrations;

namespace WelreLio.Desktop.Search
{   
    /// <summary>
    /// Search box whose behaviour is fixed at construction by its kind and option flags; it
    /// overrides the input, search and disposal hooks of SearchBoxBase and owns at most one results
    /// frame and one hint popup at a time.
    /// </summary>
    public sealed class ThoughtSearchBox : SearchBoxBase
    {
        /// <summary>
        /// Upper limit on documents, passed to both SearchAsync and SearchRecentAsync in
        /// SearchBrainAsync.
        /// </summary>
        const int MaxResults = 1000;
        /// <summary>
        /// Window whose Brain is searched, opened and checked; set once in the constructor and read
        /// through CurrentBrain.
        /// </summary>
        private readonly BrainWindow _brainWindow;
        
        /// <summary>
        /// Created lazily by ShowResults and added to _openFrames; only OnFrameDisposed sets it
        /// back to null, so code that disposes the frame relies on that handler to clear the field.
        /// </summary>
        private SearchResultsFrame _resultsFrame;
        private bool _showArchived;  // if true, include archived thoughts
        private bool _showLocal;  // if true, include local thoughts
        /// <summary>
        /// Incremented from the search callbacks by the number of items kept after filtering,
        /// before any notice header is inserted, so notices are never counted; reset at the start
        /// of each search and by DisposeVolatileObjects.
        /// </summary>
        private int _resultCount;  // number of results
        /// <summary>
        /// Set only by the local search branch of RunSearchAsync, where it chooses between the
        /// singular and counted header texts.
        /// </summary>
        private int _thoughtCount;    // number of thoughts
        private int _fileCount;    // number of local files
        /// <summary>
        /// Rebuilt from the source toggles at the start of every non-local search; a null value
        /// makes FilterByAllowedThoughts return its input unchanged.
        /// </summary>
        private HashSet<Guid> _allowedThoughtIds;    // if not null, ids of non archived or local thoughts linked to the current thought
        /// <summary>
        /// Built only for non-local searches when at least one of the store button, status label or
        /// source toggles is enabled; while it exists, ShowResults keeps even an empty frame open
        /// so the toggles stay reachable.
        /// </summary>
        private HBox _optionsBar;    // toggle buttons for including archived thoughts and local thoughts
        private ImageButton _localStoreButton;
        private Label _statusLabel;        // description
        private CheckBox _archivedCheckBox;    // archived thoughts
        private CheckBox _localCheckBox;    // local thoughts
        /// <summary>
        /// Popup with a spinner shown below the box after a short delay while a search runs; see
        /// ShowLocalStoreHintAsync.
        /// </summary>
        private PopupWindow _localStoreHint;
        /// <summary>
        /// Option flags copied from the constructor arguments; nothing in this class changes them
        /// afterwards.
        /// </summary>
        private bool _showResultDetails;
        private bool _autoShowResults;
        private bool _showStatusLabel;
        private bool _showSourceToggles;
        private bool _showLocalStoreButton;
        private bool _showSearchingPlaceholder;
        private bool _offerCreateThought;
        private bool _localSearchMode;
        private bool _compactLayout;
        private double _extraFrameHeight;
        
        /// <summary>
        /// Single-item selections filled by OnResultActivated from the activated result and cleared
        /// by ClearSelection and at the start of each activation.
        /// </summary>
        private IntegrationItem _selectedIntegrationItem;
        private LocalFileSearch.Result _selectedLocalFile;
        private ISearchableEntity _selectedEntity;
        
        // raised when the selected item is opened
        public EventHandler ItemOpened;
        
        // brain of the window
        private BrainSession CurrentBrain { get => _brainWindow.Brain; }
        /// <summary>
        /// Last frame added to the static _openFrames list, shared by every search box; null once
        /// all frames have been disposed.
        /// </summary>
        public static SearchResultsFrame LatestResultsFrame { get => (_openFrames.Count > 0) ? _openFrames.Last () : null; }
        
        /// <summary>
        /// Read-only view of the archived flag, which changes only through SetSourceOptions.
        /// </summary>
        public bool ShowArchivedThoughts { get => _showArchived; } // if true, include archived thoughts
        /// <summary>
        /// Global adds notice headers, content matches and the recent-thoughts pass, and opens a
        /// result on a single click; Selection searches with SearchScope.Everything and hides the
        /// parent thought from results.
        /// </summary>
        public ThoughtSearchBox.SearchKind Kind { get; private set; }
        public SearchOrigin Origin { get; set; }
        // if true, the results frame is widened
        public bool UseWideFrame { get; set; }
        // additional height of the frame in pixels
        public double ExtraFrameHeight { 
            get => _extraFrameHeight;
            // Grows an open frame by the difference between new and old values: changing 20 to 50
            // grows it by 30, and setting 20 again grows it by -30; with no frame only the value
            // is stored and used by GetFrameBounds.
            set { double previousHeight = _extraFrameHeight; _extraFrameHeight = value; if (_resultsFrame != null) _resultsFrame.GrowHeight (_extraFrameHeight - previousHeight); } 
        }
        // additional width of the frame in pixels
        public double ExtraFrameWidth
        { get; set; }
        
        private bool HasParentThought { get => ParentThoughtId.HasValue; }
        /// <summary>
        /// When set, the box works in multi-select mode: the text holds several ';'-separated
        /// names, selections accumulate instead of replacing each other, and SelectedEntities is
        /// read back from the text.
        /// </summary>
        public Guid? ParentThoughtId { get; set; }
        
        /// <summary>
        /// Without a parent thought, returns the selected entities whose ids are among the current
        /// search's thought or link result ids, so selections left over from an earlier search drop
        /// out; with a parent thought, returns the thoughts whose names are still present in the
        /// search text.
        /// </summary>
        public List<EntityRef> SelectedEntities
        { get => 
            (!HasParentThought) ? 
                _selectedEntities.Where(selectedEntity => 
                    _thoughtResultIds.Contains(selectedEntity.EntityId) ||
                    _linkResultIds.Contains(selectedEntity.EntityId)).ToList()
                    :
                    GetEntitiesInSearchText(out _); 
            // Replaces the list reference itself; AddSelectedEntity and ClearSelection then mutate
            // the assigned list.
            set => _selectedEntities = value; 
        }

        /// <summary>
        /// Checks each selected thought's name against the search text and keeps the thought only
        /// when one occurrence of the name is bounded on both sides by ';', ignoring spaces. Each
        /// accepted name is cut out of the working text, and that text is returned as
        /// remainingText.
        /// </summary>
        public List<EntityRef> GetEntitiesInSearchText(out string remainingText)
        {
            List<EntityRef> foundEntities = new List<EntityRef>();
            // The text is wrapped in two decoded fragments before scanning, so the returned
            // remainingText contains them as well.
            string text = DecodeString("Ê", "\u0011µhÂ4") + SearchText + DecodeString("o", "\u008D\u0003ÅýQ®lbòÀ");
            foreach (var entity in _selectedEntities)
            {
                // Links and calendar-event sources in the selection are never matched here and so
                // never appear in the result.
                if (entity.EntityType != SearchableEntityType.Thought) { continue; }
                string name = GetThoughtName(entity.EntityId);
                // Thoughts whose name is neither cached nor resolvable are skipped.
                if (name == null) { continue; }
                int start = 0;
                while (start < text.Length)
                {
                    // String.IndexOf with a string argument uses a culture-sensitive comparison
                    // under the current culture.
                    int found = text.IndexOf(name, start);
                    if (found == -1) { break; }
                    int index;
                    bool separatorBefore = false;
                    // Walks left over spaces from the character before the match; the first other
                    // character must be ';'. Reaching the start of the text without one leaves
                    // separatorBefore false.
                    for (index = found - 1; index >= 0; index--)
                    {
                        if (text[index] == ';') { separatorBefore = true; break; }
                        if (text[index] != ' ') { break; }
                    }
                    // A rejected occurrence resumes the search one character past its start, so
                    // overlapping and later occurrences are still tried.
                    if (!separatorBefore) { start = found + 1; continue; }
                    bool separatorAfter = false;
                    // Same check to the right, starting just after the name.
                    for (index = found + name.Length; index < text.Length; index++)
                    {
                        if (text[index] == ';') { separatorAfter = true; break; }
                        if (text[index] != ' ') { break; }
                    }
                    if (!separatorAfter) { start = found + 1; continue; }
                    foundEntities.Add(entity);
                    // Removes only the name and keeps the surrounding separators: with name "Foo",
                    // "a; Foo ;b" becomes "a;  ;b", so later names are still bounded correctly.
                    text = text.Substring(0, found) + text.Substring(found + name.Length);
                    // Each entity is added at most once, for its first bounded occurrence.
                    break;
                }
            }
            remainingText = text;
            return foundEntities;
        }
        
        // shortcuts
        public IntegrationItem SelectedIntegrationItem { get => _selectedIntegrationItem; }
        public LocalFileSearch.Result SelectedLocalFile { get => _selectedLocalFile; }
        public ISearchableEntity SelectedEntity { get => _selectedEntity; }
                
        #region change thought
        //  get the current thought name
        public string GetThoughtName(Guid thoughtId)
        {
            // Cache filled by RegisterResults from result titles and cleared by RemoveResults, so
            // lookups go to the brain again after the results are removed.
            if (_thoughtNames.ContainsKey(thoughtId))
            {
                return _thoughtNames[thoughtId];
            }

            SearchBoxBase.Log.Debug(LogMessage.Format(DecodeString("ÃíúöÄÌ\u008FÂÒä\u00AD»·\u0084Ç", "") + $"{thoughtId}" + DecodeString("\u0092Ð®çº½¨¤\u009F\u0098\u009CTh]p}QIYjZ588/6\u000C\u0008\u0003R¥àüõÊÁÁÑ\u009D±»ò½\u0089\u0095\u008B\u0096\u0088hr<7\u000E", "ðÁ$ÛF\u0013"), new object[] { }), 219);
            // The brain lookup is made twice, once to test success and once to read the thought,
            // and the name found this way is not added to the cache.
            if (CurrentBrain.LookupThought(thoughtId).Succeeded())
            {
                Thought thought = CurrentBrain.LookupThought(thoughtId).Thought;
                SearchBoxBase.Log.Debug(LogMessage.Format(DecodeString("", "t¡¼\u0081ÙU\\\u0005") + $"{thoughtId}" + DecodeString("", "") + thought.NameForSearch, new object[] { }), 223);
                return thought.NameForSearch;
            }
            SearchBoxBase.Log.Debug(LogMessage.Format(DecodeString("F`br}Q\u000C_U.#:&}\u0002\u0004\0Y", "çpn;Iø©é¨\u000B") + $"{thoughtId}" + DecodeString("ZçéæúøÀ\u0085", "\u000BU\u000E\u000C\u0019"), new object[] { }), 226);
            // Null signals an unknown thought; GetEntitiesInSearchText skips such entries.
            return null;
        }
        
        #endregion
        
        /// <summary>
        /// SelectedCalendarEvent, SelectedItem and OpenedItem are left as they are.
        /// </summary>
        public void ClearSelection()
        {
            _selectedIntegrationItem = null;
            _selectedLocalFile = null;
            _selectedEntity = null;
            _selectedEntities.Clear();
        }
        
        private void AddSelectedEntity(EntityRef entityRef)
        {
            // Without a parent thought, selection holds one entity: each addition first clears
            // everything else.
            if (!HasParentThought) { ClearSelection(); }
            // Duplicates are detected by EntityId alone, so the same id with a different entity
            // type is not added twice.
            if (!_selectedEntities.Any(selectedEntity => (selectedEntity.EntityId == entityRef.EntityId)))
            {
                _selectedEntities.Add(entityRef);
            }
        }
        
        /// <summary>
        /// Set by OnResultActivated for calendar-event results and reset to null at the start of
        /// every activation.
        /// </summary>
        public CalendarEvent SelectedCalendarEvent { get; set; }

        // returns true if the frame is visible
        public override bool IsResultsVisible
        {
            get
            {
                // False both when no frame exists and when it exists but is hidden.
                if (_resultsFrame != null && _resultsFrame.Visible) { return true; }
                return false;
            }
        }

        /// <summary>
        /// Neighbourhood depth passed to GetLinkedThoughtIds when archived thoughts are included.
        /// </summary>
        private int _neighborhoodDepth = 3;
        /// <summary>
        /// One cancellation source per SearchBrainAsync call, stored under a fresh Guid and handed
        /// to both brain search calls of that call.
        /// </summary>
        private readonly Dictionary<Guid, CancellationTokenSource> _searchCancellations = new Dictionary<Guid, CancellationTokenSource>();
        /// <summary>
        /// Lowest batch number that has auto-shown the frame in the current search; int.MaxValue
        /// means none yet, and ShowBatch only acts for a lower number.
        /// </summary>
        private int _shownBatch = int.MaxValue;
        /// <summary>
        /// Ids of thought results registered in the current search; duplicates are possible when a
        /// thought arrives in more than one batch.
        /// </summary>
        private List<Guid> _thoughtResultIds = new List<Guid>();
        /// <summary>
        /// Thought id to result title, kept across searches until RemoveResults clears it.
        /// </summary>
        private Dictionary<Guid, string> _thoughtNames = new Dictionary<Guid, string>();
        /// <summary>
        /// Ids of link results registered in the current search; GetResultIds also uses them to
        /// collect link endpoints.
        /// </summary>
        private List<Guid> _linkResultIds = new List<Guid>();
        /// <summary>
        /// Working selection used by SelectedEntities and GetEntitiesInSearchText.
        /// </summary>
        private List<EntityRef> _selectedEntities = new List<EntityRef>();

        /// <summary>
        /// Stores the option flags and hooks three handlers: keyboard navigation of the frame,
        /// placeholder captions that follow the semantic index state, and frame resizing when the
        /// box height changes.
        /// </summary>
        public ThoughtSearchBox(BrainWindow brainWindow, ThoughtSearchBox.SearchKind kind, bool autoShowResults, bool showResultDetails, bool showStatusLabel, bool showSourceToggles, bool showLocalStoreButton, bool showSearchingPlaceholder, bool offerCreateThought, bool localSearchMode, bool compactLayout)
        {
            _brainWindow = brainWindow;
            Kind = kind;
            
            _autoShowResults = autoShowResults;
            _showResultDetails = showResultDetails;
            _showStatusLabel = showStatusLabel;

            _showSourceToggles = showSourceToggles;
            _showLocalStoreButton = showLocalStoreButton;
            _showSearchingPlaceholder = showSearchingPlaceholder;
            _offerCreateThought = offerCreateThought;
            _localSearchMode = localSearchMode;
            _compactLayout = compactLayout;
            
            // PageDown and PageUp move the frame selection only when a frame exists; otherwise the
            // key is left unhandled.
            KeyPressed += (sender, e) => 
            {
                if (e.Key == Key.PageDown && _resultsFrame != null)
                {
                    _resultsFrame.SelectNextItem();
                    e.Handled = true;
                }
                else if (e.Key == Key.PageUp && _resultsFrame != null)
                {
                    _resultsFrame.SelectPreviousItem();
                    e.Handled = true;
                }
                else if ((e.Key == Key.Return || e.Key == Key.NumPadEnter))
                {
                    // Return and keypad Enter always open the selection and mark the key handled,
                    // even without a frame.
                    OpenSelectedItem();
                    e.Handled = true;
                }
            };

            // Reacts to semantic index state changes by rewriting the caption of the searching
            // placeholder.
            SemanticIndexEvents.StateChanged += (sender, e) => 
            {
                // Acts only when the placeholder option was given and the frame's first item is an
                // action item, which is where SearchBrainAsync puts the placeholder.
                if (showSearchingPlaceholder && _resultsFrame != null && _resultsFrame.GetItem(0) is ActionResultItem placeholder)
                {
                    IndexState state = SemanticIndex.GetState();
                    if (state == IndexState.Ready)
                    {
                        placeholder.Caption = Strings.Localize(DecodeString("", "äC^AT~9¼\u0093@°\u008B"), 0, false);
                        return;
                    }
                    if (state == IndexState.Disabled)
                    {
                        placeholder.Caption = Strings.Localize(DecodeString("ÚõöìÆÄáß²½£¢ó§\u0099\u0097\u0098um_woAEF", "J\u0087Kln4 È\u0012÷Ó"), 0, false);
                        return;
                    }
                    if (state == IndexState.Unavailable)
                    {
                        placeholder.Caption = Strings.Localize(DecodeString("", "ïÇ\u0005\u00971Õ "), 0, false);
                        return;
                    }
                    if (state == IndexState.Indexing)
                    {
                        placeholder.Caption = Strings.Localize(Platform.IsMac ? DecodeString("§\u009EbxrpMC^AW6g\u0013%;\u0004\u0018\u00169éáãòÊÍÅÖÖ·´", "ø_\u0091\u000BÁ^j\u0092¹>Áë") : DecodeString("VirhB@}SN1'&w#\u0015\u000B\u0014\u0008æÉùñóÂàÕØ\u008D\u009A", "á\u0002m³í\u001AØÃàUË"), 0, false);
                        return;
                    }
                    // Index states other than the four above throw here, from inside the event
                    // handler.
                    throw new Exception(DecodeString("R`pdSORLZ\"m82\u000C\u0002\"\u0012\u0012äøúõÏ\u0088", "+tÅ¡¼´î") + $"{state}");
                }
            };
			
			// Keeps an open frame's height in step with the box height; see OnHeightChanged.
			HeightChanged += OnHeightChanged;
        }
        
        private void OnHeightChanged(object sender, HeightChangedEventArgs e)
        {
            // Grows the visible frame by the difference between the new height and the box's
            // current screen height: from 30 to 42 grows it by 12. A hidden frame is left alone.
            if (_resultsFrame != null && _resultsFrame.Visible) { _resultsFrame.GrowHeight(e.NewHeight - base.ScreenBounds.Height); }
        }

        // handler to open selected item
        private void OpenSelectedItem()
        {
            // Only action results, such as the create or placeholder items, become OpenedItem; for
            // any other selection, listeners see OpenedItem as null.
            if (SelectedItem is ActionResultItem) { OpenedItem = SelectedItem; }
            else { OpenedItem = null; }
            
            // For action items the selection is cleared before ItemOpened fires, so listeners see
            // no entity selection; for other items listeners can still read SelectedEntities and
            // the other selections, which are cleared right after the event.
            if (OpenedItem != null) { ClearSelection(); }
            
            // broadcast
            ItemOpened?.Invoke(this, System.EventArgs.Empty);
            ClearSelection();
        }

        /// <summary>
        /// Turns raw input into the query to search. Null is returned when no search should run:
        /// for empty input, and for a Guid that names a thought or link, which is opened directly.
        /// </summary>
        protected override string ProcessInput(string input)
        {
            if (HasParentThought) 
            {
                // In multi-select mode only the text after the last ';' is searched: "Alpha; Be"
                // yields " Be", leading space included.
                int separatorIndex = input.LastIndexOf(';');
                if (separatorIndex != -1) { input = input.Substring(separatorIndex + 1); }
            }
            // Empty input removes the frame and hint only in single-select mode; with a parent
            // thought the existing results stay open.
            if (input == "") 
            {
                if (!HasParentThought) 
                {
                    RemoveResults();
                    RemoveLocalStoreHint();
                }
                return null;
            }
            // Guid.TryParse accepts several formats, for example with or without braces and
            // hyphens.
            if (Guid.TryParse(input, out Guid entityId))
            {
                EntityRef target = null;
                EntityRef thoughtRef = new EntityRef(entityId, SearchableEntityType.Thought, EntityRefSource.Unknown);
                EntityRef linkRef = new EntityRef(entityId, SearchableEntityType.Link, EntityRefSource.Unknown);
                // A thought with that id wins over a link with the same id.
                if (_brainWindow.Brain.Contains(thoughtRef)) { target = thoughtRef; }
                else if (_brainWindow.Brain.Contains(linkRef)) { target = linkRef; }
                if (target != null)
                {
                    try
                    {
                        _brainWindow.Brain.Open(target);
                        DesktopServices.Notifications.Show(Notification.Create(Strings.Localize(DecodeString("ï¦«£»·´\u0088\u0087\u008Eo~?Y|RDBZ6,4\u0015',\u0008", "\u0097Õó[ì&¿é\u0015"), 0, false), _brainWindow.Brain.Name, NotificationLevel.Warning, NotificationDuration.Short));
                    }
                    catch (NavigationException)
                    {
                        // A NavigationException from Open is turned into a warning notification
                        // instead of propagating.
                        DesktopServices.Notifications.Show(Notification.Create(Strings.Localize(DecodeString("", "ä\u008FÂ\u0012Ô/"), 0, false), _brainWindow.Brain.Name, NotificationLevel.Warning, NotificationDuration.Short));
                    }
                    // Clears the text and returns null, so the Guid itself is never searched.
                    ResetText();
                    return null;
                }
                // A Guid matching neither a thought nor a link only produces a notification and is
                // then searched as ordinary text.
                DesktopServices.Notifications.Show(Notification.Create(Strings.Localize(DecodeString("ExEYQQ\u0012\"= 0\u0017D8\u001C1éùÒô×ÇÔ", ""), 0, false), _brainWindow.Brain.Name, NotificationLevel.Warning, NotificationDuration.Short));
            }
            return input;
        }
        
        // decodes an embedded string
        private static string DecodeString(string encoded, string key)
        {
            // Reverses a character XOR. The seed is the sum of the first four key characters,
            // truncated to 16 bits, and the character at position i is XORed with (seed + 7i)
            // modulo 255. For a seed of 100, positions 0, 1 and 2 use masks 100, 107 and 114, and
            // position 23 wraps to (100 + 161) % 255 = 6. Because XOR is its own inverse, the same
            // key turns a string back the other way.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = encoded.ToCharArray();
            
            for (int index = 0; index < characters.Length; index++)
            {
                // The mask never exceeds 254, so only the low byte of each character can change.
                characters[index] = (char)(characters[index] ^ ((seed + (index * 7)) % 255));
            }
            
            return new string(characters);
        }

        // manage private object dispose
        protected override void DisposeOwnedObjects() { RemoveResults(); RemoveLocalStoreHint(); }

        // manage volatile object dispose
        protected override void DisposeVolatileObjects()
        {
            // Resets the per-search counters and id lists but not _thoughtNames or the selections;
            // the frame is disposed, and nulling _resultsFrame is left to OnFrameDisposed.
            _resultCount = 0;
            _thoughtCount = 0;
            _fileCount = 0;
            _thoughtResultIds.Clear();
            _linkResultIds.Clear();
            
            _resultsFrame?.Dispose();
        }

        // real search
        protected override async Task RunSearchAsync(SearchBoxBase.SearchRequest request)
        {  
            // Any exception escaping the search, including from the local branch, is reported
            // through DesktopHelper.ReportException rather than thrown to the caller.
            try
            {
                // Reset before anything else, because the callbacks of the new search only add to
                // these values; int.MaxValue lets the first non-empty batch auto-show the frame.
                _resultCount = 0; _thoughtCount = 0; _fileCount = 0; _thoughtResultIds.Clear(); _linkResultIds.Clear(); _shownBatch = int.MaxValue;

                // Started without await, so the hint's delay runs alongside the search and checks
                // request.IsProcessing when it wakes.
                ShowLocalStoreHintAsync(request);

                List<SearchResultItem> allItems = new List<SearchResultItem>();
                List<SearchResultItem> thoughtItems = new List<SearchResultItem>();
                List<SearchResultItem> fileItems = new List<SearchResultItem>();

                // local search
                if (_localSearchMode && request.IsLocal)
                {
                    // Local mode searches local thought documents and local files together and
                    // shows everything in one pass, with no batching or filtering by the source
                    // toggles.
                    List<SearchResultItem> localThoughtItems = new List<SearchResultItem>();
                    List<SearchResultItem> localFileItems = new List<SearchResultItem>();

                    // Both searches and the conversion run on a worker thread; a failure in the
                    // search leaves both lists empty, while a conversion failure is logged
                    // separately.
                    await Task.Run(() =>
                    {
                        try
                        {
                            List<SearchDocument> documents = AppCommands.SearchLocalThoughts(request.Query);
                            List<LocalFileSearch.Result> files = LocalFileSearch.Search(request.Query);
                            try
                            {
                                List<SearchResultItem> thoughtResults = ConvertDocuments(documents, true);
                                List<SearchResultItem> fileResults = ConvertLocalFiles(files, true);
                                localThoughtItems.AddRange(thoughtResults);
                                localFileItems.AddRange(fileResults);
                            }
                            catch (Exception ex) { SearchBoxBase.Log.Error(LogMessage.Format(DecodeString("", ""), new object[] { ex }), 433); }
                        }
                        catch (Exception ex) { SearchBoxBase.Log.Error(LogMessage.Format(DecodeString("Uo}@\\GS.&o?3D\u001C\u001A\u0010ìâ®ñóÊÄÖ\u0098Ü©\u00A0¹º\u008C\u008D\u0083×\u009Fhi4kPLVRL \"0?\u0012H\u001C\u0013\u001Cöèú£\u0080", "") + ex, new object[] { }), 436); }
                    });

                    // Replaces the lists declared above with the filled local ones.
                    thoughtItems = localThoughtItems;
                    fileItems = localFileItems;

                    // counting how many results exist in total
                    _thoughtCount = thoughtItems.Count;
                    _fileCount = fileItems.Count;
                    _resultCount = _thoughtCount + _fileCount;

                    // adding a header before each group of results
                    var thoughtsHeader = new SearchResultItem(ResultOrigin.Search, ResultKind.Notice, ResultStyle.Notice, SearchSourceKind.None);
                    var filesHeader = new SearchResultItem(ResultOrigin.Search, ResultKind.Notice, ResultStyle.Notice, SearchSourceKind.None);
                    // Exactly one result uses a fixed text; zero or several use a text that takes
                    // the formatted count.
                    if (_thoughtCount == 1)
                    {
                        thoughtsHeader.Text = Strings.Localize(DecodeString("\u0012-.$>\u000C9\u0017\nõëú»ÓÍÏò×Ò«¬º¿¯\u0088\u0084\u0094\u0096", ""), 0, false);
                    }
                    else
                    {
                        thoughtsHeader.Text = Strings.Localize(DecodeString("~QZ0*8\u0005;\u0016\u0019\u001F\u000E¯ËàûðÅÅÖô¡³\u00AD½¹\u0090", ""), new string[] { _thoughtCount.ToString(DecodeString("i>", "HÑ\u000Báå¸v¿")) });
                    }
                    if (_fileCount == 1)
                    {
                        filesHeader.Text = Strings.Localize(DecodeString("", ""), 0, false);
                    }
                    else
                    {
                        filesHeader.Text = Strings.Localize(DecodeString("", ""), new string[] { _fileCount.ToString(DecodeString(";l", "")) });
                    }
                    // Order is thoughts header, thoughts, files header, files; both headers are
                    // added even when their group is empty.
                    allItems.Insert(0, thoughtsHeader); allItems.AddRange(thoughtItems); allItems.Add(filesHeader); allItems.AddRange(fileItems);

                    // Passing true skips building the options bar, so toggles and status label
                    // never appear for local results.
                    ShowResults(allItems, true);
                    UpdateStatus(SearchState.Completed);

                    // there are results and the search window is visible, activate it
                    if (_resultCount > 0 && _autoShowResults && _resultsFrame != null && !_resultsFrame.HasUserSelection)
                    {
                        _resultsFrame.ShowResults();
                        // Setting 0 stops any later ShowBatch call from re-showing or
                        // re-selecting, since no batch number is lower.
                        _shownBatch = 0;
                    }
                    return;
                }

                // usual search
                if (_showArchived)
                {
                    // With archived thoughts included, results are restricted to thoughts linked
                    // to the active thought within _neighborhoodDepth steps.
                    _allowedThoughtIds = CurrentBrain.GetLinkedThoughtIds(CurrentBrain.ActiveThought.Id, true, false, false, false, true, true, true, _neighborhoodDepth);
                }
                else if (_showLocal)
                {
                    // With local thoughts included, results are restricted to the brain's local
                    // thought ids; the set is a copy, so later changes to LocalThoughtIds do not
                    // affect this search.
                    _allowedThoughtIds = new HashSet<Guid>();
                    _allowedThoughtIds.UnionWith(CurrentBrain.LocalThoughtIds);
                }
                else
                {
                    // With neither toggle on, no restriction is applied.
                    _allowedThoughtIds = null;
                }
                bool isValidName = StringUtil.IsValidThoughtName(request.Query, false);
                bool resultsShown = false;
                // The non-short-circuit & evaluates both operands, which here are already-computed
                // booleans. When both are true, a create action is shown first and marked as
                // shown, so SearchBrainAsync skips its placeholder and later batches are added
                // below it.
                if (_offerCreateThought & isValidName)
                {
                    // add a fake thought at the beginning
                    var createItem = new SearchResultItem(ResultOrigin.Search, ResultKind.Action, ResultStyle.Create, SearchSourceKind.None);
                    createItem.Text = Strings.Localize(DecodeString("qLQE]-\u001E6)\u0014\u0004\u001BX4êø÷ëÔòÜÙ", "\u001Fr#mðÞ(£\u0016"), new string[] { request.Query });
                    allItems.Insert(0, createItem);
                    ShowResults(allItems, false);
                    resultsShown = true;
                }

                // Errors from the brain search are logged with the request description and do not
                // reach the outer catch.
                try { await SearchBrainAsync(request, resultsShown); return; }
                catch (Exception ex) { SearchBoxBase.Log.Error(LogMessage.Format(DecodeString(">úêõçêÌÃÝ\u009A¶\u00A0¦º¸Ä\u008F\u009D\u0090oo/exEYQQ`!!'|A" , "") + request.Description + DecodeString("\u007F^K", "") + ex, new object[] { }), 495); return; }
            }
            catch (Exception ex) { DesktopHelper.ReportException(DecodeString("\u0013\"/'?\u000B(\u001E\0QÕùõéÖúÕÖÌ¦¤" , "û\u001BOÙ¤¹2"), ex, false); }
        }
        
        // filters the search results to exclude thoughts that aren't directly or indirectly linked to the parent (_allowedThoughtIds)
        private List<SearchResultItem> FilterByAllowedThoughts(List<SearchResultItem> items)
        {
            // Returns the same list instance when no restriction is active.
            if (_allowedThoughtIds == null) { return items; }
            List<SearchResultItem> filteredItems = new List<SearchResultItem>();
            foreach (SearchResultItem item in items)
            {
                // Matches on item.Id for every kind, so while a restriction is active, links and
                // calendar events are kept only if their id is in the set.
                if (_allowedThoughtIds.Contains(item.Id)) { filteredItems.Add(item); }
            }
            return filteredItems;
        }
        
        // save the valid search result in a fast access dictionnary, then in a list of search result ids
        private void RegisterResults(List<SearchResultItem> items)
        {
            // Only thought and link items are recorded; notices and other kinds are skipped.
            foreach(SearchResultItem item in items)
            {
                if (item.Kind == ResultKind.Thought)
                {
                    // List.Add does not check for duplicates, so a thought matched by both name
                    // and content is listed twice.
                    _thoughtResultIds.Add(item.Id);
                    if (!_thoughtNames.ContainsKey(item.Id))
                    {
                        // New titles are added and existing ones overwritten, so the cache holds
                        // the latest title seen for each thought.
                        _thoughtNames.Add(item.Id, item.Title);
                    }
                    else
                    {
                        _thoughtNames[item.Id] = item.Title;
                    }
                }
                else if (item.Kind == ResultKind.Link)
                {
                    _linkResultIds.Add(item.Id);
                }
            }
        }
        
        // create a list of search result ids from the different search sources
        public List<Guid> GetResultIds(bool includeThoughts, bool includeLinks, bool includeLinkedThoughts)
        {
            // Concatenates thoughts, then links, then link endpoints, without removing duplicates.
            List<Guid> resultIds = new List<Guid>();
            if (includeThoughts) { resultIds.AddRange(_thoughtResultIds); }
            if (includeLinks) { resultIds.AddRange(_linkResultIds); }
            // Each link contributes both endpoints, ThoughtIdA then ThoughtIdB, so a thought
            // linked by two result links appears twice.
            if (includeLinkedThoughts) { foreach( var link in _brainWindow.Brain.GetLinks(_linkResultIds).Links ) { resultIds.Add(link.ThoughtIdA); resultIds.Add(link.ThoughtIdB); } }
            return resultIds;
        }
        
        // calling the search service in a separate thread
        private async Task SearchBrainAsync(SearchBoxBase.SearchRequest request, bool resultsShown)
        {
            // Runs up to two streamed brain searches: the full search, then, for the Global kind
            // only, a search over recently visited thoughts. Each search hands batches of
            // documents to a callback that converts, filters and counts them, then posts UI
            // updates. The finally block always closes the search state, except when the request
            // was cancelled before the try.
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            string query = request.Query;
            // Selection-kind boxes search everything; Global boxes use the default scope.
            SearchScope scope = (Kind == ThoughtSearchBox.SearchKind.Selection) ? SearchScope.Everything : SearchScope.Default;
            Guid searchId = System.Guid.NewGuid (); CancellationTokenSource cancellation = new CancellationTokenSource (); _searchCancellations.TryAdd (searchId, cancellation);

            // A request cancelled at this point returns before the try, so neither the
            // empty-result display nor the Completed status update in finally runs.
            if (request.IsCancelled) return;

            try
            {
                // The placeholder is shown only when nothing is visible yet, which is the case
                // when no create item was added by RunSearchAsync.
                if (_showSearchingPlaceholder && !resultsShown)
                {
                    var searchingItem = new SearchResultItem(ResultOrigin.Search, ResultKind.Action, ResultStyle.Progress, SearchSourceKind.None);
                    searchingItem.Text = Strings.Localize(Platform.IsMac
                        ? DecodeString("", "-\u001F\u00ADcÑ³") : DecodeString("ôËÔÎ\u00A0¢\u0083½¬\u0093\u0081\u0080Õ@xtykCn\\R.-\u001D6=*?", ""), 0, false);

                    List<SearchResultItem> searchingItems = new List<SearchResultItem>() { searchingItem };
                    ShowResults(searchingItems, false);
                    resultsShown = true;
                }

                UpdateStatus(SearchState.Started);

                try
                {
                    // The search is awaited on a worker thread; the callback therefore runs off
                    // the UI thread and marshals every frame change through InvokeAsync, because
                    // ShowResults discards the frame when called off the main thread.
                    await Task.Run(async () =>
                    {
                        // Notice flags are local to each pass, so each pass inserts at most one
                        // header of each kind, in front of its first non-empty batch.
                        bool firstNoticeAdded = false; bool moreNoticeAdded = false;

                        await CurrentBrain.SearchAsync (query, MaxResults, scope, delegate (List<SearchDocument> documents) 
                        {
                            // Checked at the start of every callback so batches arriving after
                            // cancellation are ignored.
                            if (request.IsCancelled) { return; }

                            // After visibility filtering, documents are split by source: names in
                            // one group, notes, attachments and semantic hits in the other.
                            // Documents from any other source are dropped.
                            documents = CurrentBrain.FilterVisible(documents);
                            var nameMatches = documents.Where(document => document.Source == SearchSourceKind.Name).ToList ();
                            var contentMatches = documents.Where (document => document.Source is SearchSourceKind.Note or SearchSourceKind.Attachment or SearchSourceKind.Semantic).ToList ();
                            
                            if (nameMatches.Count > 0)
                            {
                                List<SearchResultItem> createdItems = CreateResultItems(request, nameMatches, stopwatch);
                                List<SearchResultItem> newItems = FilterByAllowedThoughts(createdItems);
                                // Counted before the notice is inserted, so _resultCount reflects
                                // real results only.
                                _resultCount += newItems.Count;
                                RegisterResults(newItems);
                                
                                // Only Global boxes get a header above the first name batch;
                                // Selection boxes show name matches without one.
                                if (Kind == ThoughtSearchBox.SearchKind.Global && newItems.Count > 0 && !firstNoticeAdded)
                                {
                                    var notice = new SearchResultItem(ResultOrigin.Search, ResultKind.Notice, ResultStyle.Notice, SearchSourceKind.None);
                                    notice.Text = Strings.Localize(DecodeString("ÇþÃÛÓßì\u00A0¿¦¶\u0095Æ»\u009E\u0092pk{nRiARq-%9*" , ""), 0, false);
                                    newItems.Insert(0, notice);
                                    firstNoticeAdded = true;
                                }

                                InvokeAsync(() =>
                                {
                                    // resultsShown is captured by the closure, so the first batch
                                    // to arrive replaces the placeholder through ShowResults, and
                                    // later ones are inserted through AddResults. The finally
                                    // block sees the same variable.
                                    if (!resultsShown)
                                    {
                                        ShowResults(newItems, false);
                                        resultsShown = true;
                                    }
                                    else 
                                    {
                                        // Later name batches are inserted at the position of a
                                        // localized marker text in the frame; without a frame the
                                        // index is -1 and AddResults builds a new frame instead.
                                        int insertIndex = _resultsFrame?.IndexOfText(Strings.Localize(DecodeString("", ""), 0, false)) ?? -1;
                                        AddResults(newItems, insertIndex);
                                    }

                                    // Batch 1 is the lowest number, so the first name batch of the
                                    // full search takes priority for auto-showing and selecting.
                                    ShowBatch(1);
                                    UpdateStatus(SearchState.Received);
                                });
                            }

                            // Selection boxes stop after name matches; content matches are only
                            // used by Global boxes.
                            if (request.IsCancelled || Kind != ThoughtSearchBox.SearchKind.Global) { return; }

                            if (contentMatches.Count > 0)
                            {
                                List<SearchResultItem> createdItems = CreateResultItems(request, contentMatches, stopwatch);
                                List<SearchResultItem> newItems = FilterByAllowedThoughts(createdItems);
                                _resultCount += newItems.Count;
                                RegisterResults(newItems);

                                if (newItems.Count > 0 && !moreNoticeAdded)
                                {
                                    var notice = new SearchResultItem(ResultOrigin.Search, ResultKind.Notice, ResultStyle.Notice, SearchSourceKind.None);
                                    notice.Text = Strings.Localize(DecodeString("\u009C³¼\u0096\u0088\u009A«d{zzi\ne]M%4\u000F!(\u0002\t\u0019\u0015\u001AèùçÚÌÍõÁÛ«¸\u00A0", "ÁcËÞ×"), 0, false);
                                    newItems.Insert(0, notice);
                                    moreNoticeAdded = true;
                                }

                                InvokeAsync(() =>
                                {
                                    // Content batches are passed -1 as insert index rather than a
                                    // marker position.
                                    AddResults(newItems, -1);
                                    // Batch 2 only auto-shows the frame when no name batch has
                                    // done so yet.
                                    ShowBatch(2);
                                    UpdateStatus(SearchState.ReceivedMore);
                                });
                            }
                        }, cancellation);

                        // Logs the elapsed time after the first pass finishes, still on the worker
                        // thread.
                        SearchBoxBase.Log.Info(LogMessage.Format(DecodeString("ë¥³»§²\u008A\u0084\u0096Øfuax<@_CJZ(9t9\u0010\u0008\u0019\u0019^öéòèÂÀ\u008FßÓä", "Î8<vgücÕî\u0015AµÈ}") + $"{stopwatch.ElapsedMilliseconds}" + DecodeString("Þk~:", "`È*«\u009E¸ÀâFE"), new object[] { }), 661);
                    });
                }
                catch (Exception ex) { SearchBoxBase.Log.Error(LogMessage.Format(DecodeString("\u008E\u008C\u008C\u0088\u0087\u009Beyq\u007F\u0002LBEQ7l$2\u0008\u0004\nV\ráùôöÒÊÇÛÛã©¤ª\u00AD\u0083\u0083\u0080Ûaxpqq\u0006^QZ0*8w8\n\u001ES\u000Bôíýï½\u0086", "\u001ChÙ}zÔ") + query + DecodeString("Þ*+WaCB^AU,$kx", "à\u0013W±\u009Dö\u001B¶Ñ7\u0084+E") + $"{ex}", new object[] { }), 666); }

                SearchBoxBase.Log.Info(LogMessage.Format(DecodeString("\u0087»\u0097\u008A\u009C\u0088olt7M@MAY)h&8}\u0007\u001E\0\u000BåéúµþÑËØÖ\u009F\u00A0¢¦ûÀ", "\u0092»´ÔÉÌå,n\u000B") + query + DecodeString("/4rL\t", "") + $"{stopwatch.ElapsedMilliseconds}" + DecodeString("", "\u001C-\u000ExF") + $"{_resultCount}" + DecodeString("", ""), new object[] { }), 669);

                // The recent-thoughts pass runs only for Global boxes and only if the request is
                // still live.
                if (request.IsCancelled || Kind != ThoughtSearchBox.SearchKind.Global) { return; }

                // Recently visited thoughts from the desktop history, excluding the active
                // thought, form the id list for the second pass.
                List<HistoryEntry> history = DesktopServices.History.GetRecentEntries(CurrentBrain.History.Thoughts, true, true, false);
                List<Guid> recentThoughtIds = history.Select(entry => entry.ThoughtId).Where(thoughtId => thoughtId != CurrentBrain.ActiveThoughtId).ToList();
                recentThoughtIds.Remove(CurrentBrain.ActiveThoughtId);

                try
                {
                    // Same batch handling as the first pass, but against the recent thoughts and
                    // with batch numbers 3 and 4. Its results are added to the same counters and
                    // lists.
                    await Task.Run(async () =>
                    {
                        bool firstNoticeAdded = false; bool moreNoticeAdded = false;

                        await CurrentBrain.SearchRecentAsync (query, MaxResults, recentThoughtIds, scope, delegate (List<SearchDocument> documents) 
                        {
                            if (request.IsCancelled) { return; }

                            documents = CurrentBrain.FilterVisible(documents);
                            var nameMatches = documents.Where(document => document.Source == SearchSourceKind.Name).ToList ();
                            var contentMatches = documents.Where (document => document.Source is SearchSourceKind.Note or SearchSourceKind.Attachment or SearchSourceKind.Semantic).ToList ();

                            if (nameMatches.Count > 0)
                            {
                                List<SearchResultItem> createdItems = CreateResultItems(request, nameMatches, stopwatch);
                                List<SearchResultItem> newItems = FilterByAllowedThoughts(createdItems);
                                _resultCount += newItems.Count;
                                RegisterResults(newItems);

                                if (newItems.Count > 0 && !firstNoticeAdded)
                                {
                                    var notice = new SearchResultItem(ResultOrigin.Search, ResultKind.Notice, ResultStyle.Notice, SearchSourceKind.None);
                                    notice.Text = Strings.Localize(DecodeString("", ""), 0, false);
                                    newItems.Insert(0, notice);
                                    firstNoticeAdded = true;
                                }

                                InvokeAsync(() =>
                                {
                                    if (!resultsShown)
                                    {
                                        ShowResults(newItems, false);
                                        resultsShown = true;
                                    }
                                    else
                                    {
                                        // Inserted at the position of a different localized marker
                                        // than the one in the first pass.
                                        int insertIndex = _resultsFrame?.IndexOfText(Strings.Localize(DecodeString("\u00A0\u009Fc{s\u007FL@_FV5f\n.)\u0001\u0019\u001C\u0018ìÉááùÐëÅÌÞ¥¥¹¾\u008C\u009D\u0083¶\u0090bHb~L]C", ""), 0, false)) ?? -1;
                                        AddResults(newItems, insertIndex);
                                    }
                                    // Batch 3 can only win when neither batch 1 nor batch 2 showed
                                    // the frame.
                                    ShowBatch(3);
                                    UpdateStatus(SearchState.Received);
                                });
                            }

                            if (request.IsCancelled) { return; }

                            if (contentMatches.Count > 0)
                            {
                                List<SearchResultItem> createdItems = CreateResultItems(request, contentMatches, stopwatch);
                                List<SearchResultItem> newItems = FilterByAllowedThoughts(createdItems);
                                _resultCount += newItems.Count;
                                RegisterResults(newItems);

                                if (newItems.Count > 0 && !moreNoticeAdded)
                                {
                                    var notice = new SearchResultItem(ResultOrigin.Search, ResultKind.Notice, ResultStyle.Notice, SearchSourceKind.None);
                                    notice.Text = Strings.Localize(DecodeString("", ""), 0, false);
                                    newItems.Insert(0, notice);
                                    moreNoticeAdded = true;
                                }

                                InvokeAsync(() =>
                                {
                                    AddResults(newItems, -1);
                                    ShowBatch(4);
                                    UpdateStatus(SearchState.ReceivedMore);
                                });
                            }
                        }, cancellation);
                    });
                }
                catch (Exception ex) { SearchBoxBase.Log.Error(LogMessage.Format(DecodeString("\u00A0\u0092asb|CSKQ\u001C&8#7-F\u001A\u001C\u0012îì°çû×ÊÜÈ¬¡¡±ý\u008B\u009F\u009A\u009Cs(md|MEA\u00193\"/'?\u000BJ\u0017\u0017\r¦üáþÐÐ\u0090\u0095", "æ\u0001ç&I\u008Dü") + query + DecodeString("", "f\u0094âõ\u0086<iã") + $"{ex}", new object[] { }), 758); }

                SearchBoxBase.Log.Info(LogMessage.Format(DecodeString("", "Îä\u0094q") + query + DecodeString("^£ãÿ¸", "õþAF\u0006M\u0085«0F") + $"{stopwatch.ElapsedMilliseconds}" + DecodeString("", "²S\u008F#b\u008A") + $"{_resultCount}" + DecodeString("½ÖÎÁÌ¬³½û", ""), new object[] { }), 761);
            }
            finally
            {
                // If no batch reached the screen, an empty list is shown; ShowResults then removes
                // the frame unless an options bar keeps it open.
                if (!resultsShown)
                {
                    ShowResults(new List<SearchResultItem>(), false);
                }
                UpdateStatus(SearchState.Completed);
                // A request to open a result once it is ready does not carry over to the next
                // search.
                OpenWhenReady = false;
            }
        }

        /// shows the results frame once a new batch of results has arrived
        private void ShowBatch(int batch)
        {
            // Shows the frame and selects its first item only when there are results, auto-show is
            // on, the user has not picked an item, and the batch number is lower than any shown
            // before. With batch 1 shown, a later batch 2 leaves the selection alone; if batch 2
            // arrives first, a later batch 1 selects again.
            if (_resultCount > 0 && _autoShowResults && _resultsFrame != null && !_resultsFrame.HasUserSelection && _shownBatch > batch)
            {
                _resultsFrame.ShowResults();
                _resultsFrame.SelectFirstItem();
                _shownBatch = batch;
            }
        }

        // transform search documents to searchable items
        private List<SearchResultItem> CreateResultItems(SearchBoxBase.SearchRequest request, List<SearchDocument> documents, Stopwatch stopwatch)
        {
            // Resolves, preloads and converts one batch of brain documents, logging the elapsed
            // time at each step.
            var items = new List<SearchResultItem>();
            var resolvedDocuments = CurrentBrain.ResolveDocuments(documents, false);
            SearchBoxBase.Log.Info(LogMessage.Format(DecodeString("", "Ã-üímÛ\u0019èKr\u0006~"), new object[] { request.Description, stopwatch.ElapsedMilliseconds }), 789);

            // Marks the request as processing before the cancel check; ShowLocalStoreHintAsync
            // reads this flag to skip showing the hint once results have started arriving.
            request.IsProcessing = true;

            // A cancelled request yields an empty list, which the callers then count as zero
            // results.
            if (request.IsCancelled) 
            {
                SearchBoxBase.Log.Info(LogMessage.Format(DecodeString("", ":@ Ëw\t\u0090\u0087"), new object[] { request.Description, stopwatch.ElapsedMilliseconds }), 792);
                return items;
            }

            // Preloading runs before conversion so that ConvertDocuments reads loaded entities.
            CurrentBrain.Preload(resolvedDocuments);
            SearchBoxBase.Log.Info(LogMessage.Format(DecodeString("¿lYtymEE\u0014\u001C9y-p~\u0001\u0005\0\u001BìêæñèÅß×Ýà¦ºõ§Ò\u0097", "W®_\u0096HA"), new object[] { request.Description, stopwatch.ElapsedMilliseconds }), 797);

            items.AddRange(ConvertDocuments(resolvedDocuments, false));
            SearchBoxBase.Log.Info(LogMessage.Format(DecodeString("", "ú²|I"), new object[] { request.Description, stopwatch.ElapsedMilliseconds }), 800);

            return items;
        }

        public List<SearchResultItem> ConvertDocuments(List<SearchDocument> documents, bool isLocal = false)
        {
            List<SearchResultItem> items = new List<SearchResultItem>();
            // Iterates over a copy of the list.
            foreach (var document in documents.ToArray())
            {
                SearchResultItem item;
                // Documents without a loaded entity are converted only when local, or when they
                // still carry an entity reference; any other such document is dropped. These items
                // set EntityId rather than Id and bypass the parent-thought exclusion below.
                if( document.Entity == null )
                {
                    if( isLocal )
                    {
                        item = new SearchResultItem (ResultOrigin.Search, ResultKind.Document, ResultStyle.Normal, document.Source);
                        item.IconKey = document.IconKey;
                        // Title and subtitle are joined with SearchDocument.TitleSeparator; a null
                        // or empty subtitle leaves the title alone.
                        item.Title = string.IsNullOrEmpty(document.Subtitle) ? document.Title : document.Title + SearchDocument.TitleSeparator + document.Subtitle;
                        items.Add(item);
                    }
                    else if( document.HasEntityReference )
                    {
                        // Entity types other than calendar event and link are mapped to a thought
                        // result.
                        ResultKind kind = document.EntityType == SearchableEntityType.CalendarEvent
                            ? ResultKind.CalendarEvent
                            : document.EntityType == SearchableEntityType.Link ? ResultKind.Link : ResultKind.Thought;
                        
                        item = new SearchResultItem(ResultOrigin.Search, kind, ResultStyle.Normal, document.Source);
                        item.EntityId = document.EntityId;
                        item.SecondaryId = document.SecondaryId;
                        item.Title = document.Title;
                        item.MatchInfo = document.MatchInfo;
                        items.Add(item);
                    }
                }
                else
                {
                    // Link results take the link's id and, when one is set, its colour.
                    if( document.Entity.SearchableEntityType == SearchableEntityType.Link )
                    {
                        item = new SearchResultItem (ResultOrigin.Search, ResultKind.Link, ResultStyle.Normal, document.Source);
                        item.Title = document.Title;
                        item.Id = document.Entity.Id;
                        Link link = (Link)document.Entity;
                        if( link.Color.HasValue )
                        {
                            item.LinkColor = DesktopHelper.ToXwtColor(link.Color.Value);
                        }
                    }
                    else if( document.Entity.SearchableEntityType == SearchableEntityType.CalendarEvent )
                    {
                        // Calendar events append their source's display name to the title, or use
                        // it alone when the title is empty; events without a colour get
                        // Palette.DefaultEventColor.
                        CalendarEvent calendarEvent = (CalendarEvent)document.Entity;
                        item = new SearchResultItem (ResultOrigin.Search, ResultKind.CalendarEvent, ResultStyle.Normal, document.Source);
                        item.Title = document.Title;
                        if( calendarEvent.SourceId.HasValue )
                        {
                            string sourceName = CurrentBrain.GetDisplayName(new EntityRef(calendarEvent.SourceId.Value, calendarEvent.SourceType, EntityRefSource.Unknown)).Item;
                            if( item.Title.Length > 0 )
                            {
                                item.Title = item.Title + SearchDocument.TitleSeparator + sourceName;
                            }
                            else
                            {
                                item.Title = sourceName;
                            }
                        }
                        item.Id = document.Entity.Id;
                        item.EventColor = calendarEvent.Color.HasValue ? DesktopHelper.ToXwtColor(calendarEvent.Color.Value) : Palette.DefaultEventColor;
                    }
                    else
                    {
                        // Every other entity type is treated as a thought.
                        item = new SearchResultItem (ResultOrigin.Search, ResultKind.Thought, ResultStyle.Normal, document.Source);
                        item.Title = document.Title;
                        Thought thought = (Thought)document.Entity;
                        if( thought != null )
                        {
                            item.Id = thought.Id;
                            // Ensures the thought is loaded in AppState.CurrentBrain's store
                            // before its colours, access and kind are read.
                            AppState.CurrentBrain.Store.Thoughts.EnsureLoaded(thought);
                            if( thought.ForegroundColor.HasValue )
                            {
                                item.ForegroundColor = DesktopHelper.ToXwtColor(thought.ForegroundColor.Value);
                            }
                            if( thought.BackgroundColor.HasValue )
                            {
                                item.BackgroundColor = DesktopHelper.ToXwtColor(thought.BackgroundColor.Value);
                            }
                            item.IsPrivate = thought.Access.IsPrivate;
                            // Any forgotten date marks the item as forgotten.
                            if( thought.ForgottenDateTime.HasValue )
                            {
                                item.IsForgotten = true;
                            }
                            item.ThoughtKind = thought.Kind;
                        }
                        else
                        {
                            item.Id = document.EntityId;
                        }
                    }
                    
                    // the parent thought is not offered as a result
                    if (ParentThoughtId.HasValue && Kind == ThoughtSearchBox.SearchKind.Selection)
                    {
                        // In a Selection box with a parent thought, the parent itself is left out
                        // so it cannot be picked as its own target.
                        if (item.Id == ParentThoughtId)
                        {
                            continue;
                        }
                    }
                    // Items built from loaded entities get their match info here, after the parent
                    // check.
                    item.MatchInfo = document.MatchInfo;
                    items.Add(item);
                }
            }

            return items;
        }
                
        /// <summary>
        /// Turns local file results into items. Each title combines the localized file-kind name,
        /// location and modification time, and the file result is attached for later opening.
        /// </summary>
        public List<SearchResultItem> ConvertLocalFiles(List<LocalFileSearch.Result> files, bool isLocal = false)
        {
            List<SearchResultItem> items = new List<SearchResultItem>();
            foreach (var file in files.ToArray())
            {
                SearchResultItem item = new SearchResultItem(ResultOrigin.Search, ResultKind.LocalFile, ResultStyle.Normal, SearchSourceKind.LocalFile);
                string title;
                string kindName = null;
                // File kinds without a case leave kindName null, which concatenation treats as
                // empty, so only the prefix is localized.
                switch (file.Kind) {
                    case LocalFileKind.Document:
                        kindName = DecodeString("F~wtgCP}',<", ""); 
                        break;
                    case LocalFileKind.Image:
                        kindName = DecodeString("gI[[7! $", "¹\u000Fîmî.6¸\u008Ao\u000Bu"); 
                        break;
                    case LocalFileKind.Audio:
                        kindName = DecodeString("", ""); 
                        break;
                    case LocalFileKind.Video:
                        kindName = DecodeString("", ""); 
                        break;
                    case LocalFileKind.Folder:
                        kindName = DecodeString("«ytzpq", ""); 
                        break;
                    case LocalFileKind.Archive:
                        kindName = DecodeString("", "\u0005Í@/ÙÔ\u0097Ó]"); 
                        break;
                }
                title = Strings.Localize(DecodeString("", "") + kindName, 0, false);
                item.Title = title + DecodeString("UB£", "îÞ\u00A0\u0007¤\u001Eò") + Strings.Localize(DecodeString("", ".\u0081\u000BÍË´®\u0096") + file.Location, 0, false) + DecodeString("åòó", "Ì-©\"Á^") + Strings.Localize(DecodeString("", "âìßÇü¾ÜZ!z\u009C>Ãì©1") + file.Modified, 0, false);
                item.LocalFileResult = file;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Fills the frame with items, creating it and its optional options bar first if needed.
        /// Outside the main thread it only removes the existing frame, and with no items and no
        /// options bar it removes the frame instead of showing it empty.
        /// </summary>
        private void ShowResults(List<SearchResultItem> items, bool isLocalSearch)
        {
            // Any pending hint is removed first, so the hint never overlaps a frame.
            RemoveLocalStoreHint();

            if (!UiThread.IsMainThread (this))
            {
                RemoveResults();

                return;
            }

            // The frame and options bar are built only once per frame; later calls only replace
            // the items.
            if (_resultsFrame == null) {
                Widget header = null;
                
                if( _showLocalStoreButton || _showSourceToggles || _showStatusLabel )
                {
                    // Local searches never get an options bar, even when options are enabled.
                    if( isLocalSearch == false )
                    {
                        _optionsBar = new HBox () {
                            Spacing = 5,
                            MinHeight = 24,
                            BackgroundColor = Platform.IsDarkMode
                                ? Palette.DarkToolbar 
                                : Palette.LightToolbar }
                            ;
                        
                        if( _showLocalStoreButton == true )
                        {
                            _localStoreButton = new ImageButton(DecodeString("ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8TIJU\\3i\r:1\u000E\u000B\u001F\u001C=óùàôÌ\u0087ÑÔÊ¬£½©Ï\u0098\u0081\u0091", "ñ¿1Âúù\"M\u0006\u00819s"), (string)null) { MinWidth = 24, MinHeight = 24, IsFlat = true };
                            // On macOS the button stays pressed until the menu it opens is closed.
                            _localStoreButton.Clicked += (sender, e) => {
                                Menu menu = AppCommands.ShowLocalStoreMenu(_localStoreButton);
                                
                                if (Platform.IsMac)
                                { 
                                    _localStoreButton.IsPressed = true;
                                    menu.Closed += (menuSender, menuArgs) => { _localStoreButton.IsPressed = false; };
                                }
                            };
                            _optionsBar.PackEnd (_localStoreButton);
                        }
                        
                        if( _showStatusLabel == true )
                        {
                            _statusLabel = new TextLabel() { MarginLeft = 2 };
                            _optionsBar.PackStart(_statusLabel);
                        }
                        
                        if( _showSourceToggles == true )
                        {                        
                            _localCheckBox = new ToggleCheckBox(Strings.Localize(DecodeString("¦\u0099eyqqrB]@P7d\u0002=3\u0003\u000E\0\u0012íçßùòÜ", "s\u0098\u00AD<½÷ë"), 0, false)) { TooltipText = Strings.Localize(DecodeString("ÑìñåýÍþÖÉ´¤»ø\u008E\u0081\u0087\u0097\u009Aua`xRJGK", "ÎÎ[\u0089\u008B"), 1, false), State = (_showLocal)
                                ? CheckBoxState.On : CheckBoxState.Off, CanGetFocus = false }; 
                            // Turning local on forces archived off, for example archived on plus
                            // local clicked gives (false, true); turning local off keeps archived
                            // as it was. Both paths go through SetSourceOptions, which restarts
                            // the search.
                            _localCheckBox.Toggled += (sender, e) => { var isLocalOn = (_localCheckBox.State == CheckBoxState.On); SetSourceOptions(_showArchived && !isLocalOn, isLocalOn); };
                            
                            _archivedCheckBox = new ToggleCheckBox(Strings.Localize(DecodeString("é¤©½µµ¶\u008E\u0081\u008Cm|!UuMGVN!5*\u001A2\u000F\u0013", "´//§ðxQ\u009F="), 0, false)) { TooltipText = Strings.Localize(DecodeString("ÒíîäþÌù×Êµ«ºû\u009F\u008B\u0083\u009D\u009Cwf|qSMFH", "\rÛÓÄg\u009D¸VÕÐô"), 1, false), State = (_showArchived)
                                ? CheckBoxState.On : CheckBoxState.Off, CanGetFocus = false }; 
                            // Turning archived on forces local off; turning it off keeps local as
                            // it was, so the two toggles are never both on through the UI.
                            _archivedCheckBox.Toggled += (sender, e) => { var isArchivedOn = (_archivedCheckBox.State == CheckBoxState.On); SetSourceOptions(isArchivedOn, _showLocal && !isArchivedOn); };

                            VBox checkBoxBox = new VBox () { ExpandVertical = false, VerticalPlacement = WidgetPlacement.Center };
                            checkBoxBox.PackStart(_archivedCheckBox);
                            _optionsBar.PackEnd(checkBoxBox); 

                            checkBoxBox = new VBox () { ExpandVertical = false, VerticalPlacement = WidgetPlacement.Center };
                            checkBoxBox.PackStart(_localCheckBox);
                            _optionsBar.PackEnd(checkBoxBox);
                        }
                        
                        header = _optionsBar;
                    }
                }

                // Bounds come from the window layout service, adjusted by GetFrameBounds for wide
                // mode and the extra size properties.
                Rectangle frameBounds = GetFrameBounds();
                _resultsFrame = new SearchResultsFrame(this, _brainWindow.Renderer, _compactLayout, frameBounds, ParentWindow, CurrentBrain, header, Kind == ThoughtSearchBox.SearchKind.Global);
                    
                _resultsFrame.Owner = this;
                // Clicks and selections in the frame arrive in OnResultActivated.
                _resultsFrame.ItemActivated += OnResultActivated;
                // Frame disposal, from any path, clears _resultsFrame and unregisters it from
                // _openFrames.
                _resultsFrame.Disposed += OnFrameDisposed;
                _resultsFrame.ShowDetails = _showResultDetails;
                
                // Registered in the static list so LatestResultsFrame can reach it from any search
                // box.
                _openFrames.Add(_resultsFrame);
            }
            
            // Without an options bar an empty result list removes the frame, including one just
            // created above.
            if (items.Count == 0 && _optionsBar == null)
            {
                RemoveResults();
                return;
            }

            // Checked on every display so the local toggle follows the current local thoughts.
            UpdateLocalCheckBoxVisibility();

            // SetItems reports whether the box must take focus back after the items change.
            bool needsFocus = _resultsFrame.SetItems(items);

            // Without auto-show the items are set but the frame is not shown here.
            if (_autoShowResults)
            {
                _resultsFrame.ShowResults();
            }
            
            if (needsFocus)
            {
                this.SetFocus();
            }
        }
        
        // shows/hide the local thoughts toggle depending on the existence of local thoughts
        public void UpdateLocalCheckBoxVisibility()
        { 
            // Hides the local toggle when the brain has no local thoughts. If local was on at that
            // moment, it is turned off, which restarts the search.
            if( _localCheckBox != null )
            {
                _localCheckBox.Visible = CurrentBrain.LocalThoughtIds.Count > 0;
                if( !_localCheckBox.Visible && _showLocal )
                {
                    SetSourceOptions(_showArchived, false);
                }
            }
        }

        // broadcast new options
        private void SetSourceOptions(bool showArchived, bool showLocal)
        {
            // Unchanged options return early, so repeated calls with the same values do not
            // restart the search.
            if( _showArchived == showArchived && _showLocal == showLocal ) { return; }
        
            _showArchived = showArchived;
            _showLocal = showLocal;

            // Both checkboxes are dereferenced, so this must only run after ShowResults has built
            // the source toggles; they are always created together.
            _archivedCheckBox.State = (_showArchived) ? CheckBoxState.On : CheckBoxState.Off;
            _localCheckBox.State = (_showLocal) ? CheckBoxState.On : CheckBoxState.Off;

            // Reruns the current query with the new filter, which RunSearchAsync turns into
            // _allowedThoughtIds.
            RestartSearch (null);
        }
        
        // toggles the authorization to show archived thoughts
        public void ToggleArchived()
        {
            // Only flips the checkbox state and requires the source toggles to exist.
            _archivedCheckBox.State = (_showArchived) ? CheckBoxState.Off : CheckBoxState.On;
        }

        /// <summary>
        /// Handles a pending open request and then refreshes the status label. The label shows a
        /// fixed text while the search starts, and otherwise the result count, with an in-progress
        /// suffix on every state except Completed.
        /// </summary>
        private void UpdateStatus(ThoughtSearchBox.SearchState state)
        {
            // open the result requested while the search was running
            if( _resultCount > 0 && OpenWhenReady )
            {
                // The flag is cleared before OpenSelectedItem so the pending open happens at most
                // once.
                OpenWhenReady = false;
                OpenSelectedItem();
            }

            // update the label accordingly
            string suffix = state == ThoughtSearchBox.SearchState.Completed ? "" : DecodeString("7", "") + Strings.Localize(DecodeString("ÈÇÈÂÔÖ\u0097©\u00A0¯\u008D\u009CÁ°\u0092pbwINnND", "»\u001B9\u008BZ\u009E\u001B×"), 0, false) + DecodeString("VQ¨", "îâ\u0097\u000FùÉ¥");

            if( _statusLabel != null )
            {
                // Started shows a fixed text and skips the count.
                if( state == ThoughtSearchBox.SearchState.Started )
                {
                    _statusLabel.Text = Strings.Localize(DecodeString("Ãòÿ×ÏÛè¤»ºº©Ê¸\u0097\u0098skg\u007FsC", ""), 0, false);
                    return;
                }
                string statusText = "";
                // One result uses a fixed text; zero or several use a text that takes the
                // formatted count.
                if( _resultCount == 1 ) { statusText = Strings.Localize(DecodeString("ôËÔÎ\u00A0¢\u0083½¬\u0093\u0081\u0080ÕLdtU~RN\\", "\u009Bñ\u00A0y\u0019"), 0, false) + suffix; }
                else { statusText = Strings.Localize(DecodeString("n!* :\u00085\u000B\u0006\tïþ¿ÕþÒÎÜÞ±", ""), new string[]{ _resultCount.ToString(DecodeString("k<", "¥~\u0097IËª¼¥¯p\u0085")) }) + suffix; }
                
                _statusLabel.Text = statusText;
            }
        }
        
        /// <summary>
        /// Without a frame, the batch becomes the frame's full content and insertIndex is ignored.
        /// </summary>
        private void AddResults(List<SearchResultItem> items, int insertIndex)
        {
            if ( _resultsFrame == null )
            {
                ShowResults(items, false);
                
                return;
            }
            
            _resultsFrame.InsertItems(items, insertIndex);
        }

        // returns the frames coordinates of the window
        private Rectangle GetFrameBounds()
        {
            // In wide mode the frame grows to 2.5 times its width while keeping its right edge: X
            // 500 and width 200 become X 200 and width 500, both ending at 700. The extra width
            // and height are added after that.
            Rectangle bounds = DesktopServices.WindowLayout.GetSearchFrameBounds(this);
            if( UseWideFrame ) { bounds.X -= bounds.Width * 1.5; bounds.Width *= 2.5; }
            bounds.Width += ExtraFrameWidth;
            bounds.Height += ExtraFrameHeight;
            return bounds;
        }
        
        // remove the local store options window
        private void RemoveLocalStoreHint()
        {
            // A hint that is already disposed is not hidden again, but the field is nulled in
            // every case.
            if ( _localStoreHint != null ) { if(!_localStoreHint.IsDisposed) { _localStoreHint.Hide(); _localStoreHint.Dispose(); } _localStoreHint = null; }
        }

        // structure of a thought or of the windows for displaying the result
        public SearchResultItemBase SelectedItem { get; private set; }
        /// <summary>
        /// Set by OpenSelectedItem: the selected action result, or null when anything else was
        /// opened.
        /// </summary>
        public SearchResultItemBase OpenedItem { get; private set; }

        // handler called when a result is selected or clicked
        private void OnResultActivated(object sender, ResultActivatedEventArgs e)
        {
            // While note generation is running or waiting for confirmation, activations are
            // ignored and the note generator is flashed instead.
            if ( AppCommands.IsNoteGenerationInProgress || AppCommands.IsNoteGenerationPendingConfirmation ) { AppState.MainWindow?.Editor?.NoteGenerator?.Flash (); return; }

            // Every activation starts from a clean single selection; the accumulated
            // _selectedEntities list is not touched here.
            SelectedCalendarEvent = null;
            _selectedIntegrationItem = null;
            _selectedLocalFile = null;
            _selectedEntity = null;
            SelectedItem = e.Item;

            // Headers are never selectable targets. Action items are recorded as SelectedItem and
            // opened only when actually clicked, not when reached by keyboard.
            if( e.Item is HeaderResultItem ) { return; }
            else if( e.Item is ActionResultItem ) { if( e.ClickCount > 0 ) OpenSelectedItem(); return; }
            if( e.Item.IntegrationItem != null ) _selectedIntegrationItem = e.Item.IntegrationItem;
            if( e.Item.LocalFile != null ) _selectedLocalFile = e.Item.LocalFile;

            ISearchableEntity searchableEntity = e.Item.SearchableEntity;
            // Only thoughts, links and calendar events become SelectedEntity.
            if ((searchableEntity is Thought) || (searchableEntity is Link) || (searchableEntity is CalendarEvent))
            {
                _selectedEntity = e.Item.SearchableEntity;
            }

            // Immediate opens bypass selection and text updates: thoughts and links are opened
            // through AppCommands, and other entities just return.
            if( e.OpenImmediately )
            {
                if( e.Item.Entity is Thought )
                {
                    AppCommands.OpenThought( e.Item.Entity.Id );
                    return;
                }
                if( e.Item.Entity is Link )
                {
                    AppCommands.OpenLink( e.Item.Entity.Id );
                }
                return;
            }
            if( e.Item.Entity is Link || e.Item.Entity is Thought )
            {
                EntityRef entityRef = new EntityRef(e.Item.Entity.Id, e.Item.Entity.SearchableEntityType, EntityRefSource.Search);
                AddSelectedEntity(entityRef);
                // A click with Command or Control held adds the entity to the brain's selection
                // and stops there.
                if (e.ClickCount > 0 && (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)))
                {
                    CurrentBrain.AddToSelection(e.Item.Entity);
                    return;
                }
            }
            else if( e.Item.Entity is CalendarEvent )
            {
                // For calendar events, the event's source entity, not the event itself, joins the
                // selection.
                SelectedCalendarEvent = CurrentBrain.GetCalendarEvent(e.Item.Entity.Id).CalendarEvent;
                if (SelectedCalendarEvent != null && SelectedCalendarEvent.SourceId.HasValue)
                {
                    EntityRef sourceRef = new EntityRef(SelectedCalendarEvent.SourceId.Value, SelectedCalendarEvent.SourceType, EntityRefSource.Unknown);
                    AddSelectedEntity(sourceRef);
                }
            }

            // && binds tighter than ||, so this reads "double click, or a single click in a Global
            // box".
            if (e.ClickCount > 1 || Kind == ThoughtSearchBox.SearchKind.Global && e.ClickCount > 0)
            {
                OpenSelectedItem();
                return;
            }

            // add the selected thought to the search text
            if (HasParentThought && !SelectedEntities.Any(selectedEntity => selectedEntity.EntityId == e.Item.Entity.Id))
            {
                // Reached in multi-select mode only when the activated entity's name is not
                // already bounded by separators in the text.
                string suffix = "";
                // The suffix is added only for clicks; keyboard selection inserts the name alone.
                if (e.ClickCount > 0)
                {
                    suffix = DecodeString("}m", "-`×àà4\u009D\n\u0005\\Ý");
                }
                // Text change handling is suppressed while the text is rewritten, and the change
                // is then announced once through the SearchTextChanged app event.
                SuppressTextChanged = true;
                // Everything after the last ';' is the part being typed and is replaced by the
                // entity's name.
                int separatorIndex = SearchText.LastIndexOf(';');
                if (ParentThoughtId.HasValue && separatorIndex != -1)
                {
                    string prefix = SearchText.Substring(0, separatorIndex);
                    // Keeps the earlier names and replaces the typed segment with a decoded
                    // connector followed by the entity's name.
                    SearchText = prefix + DecodeString("ÙÉ", "Ý\u0087ý\u007F2uGU") + e.Item.Entity.NameForSearch + suffix;
                }
                else
                {
                    // With no separator yet, the whole text becomes the entity's name.
                    SearchText = e.Item.Entity.NameForSearch + suffix;
                }
                AppEvents.Raise(AppEventKind.SearchTextChanged, false, true);
                SuppressTextChanged = false;
            }
        }

        // handler to stop listening to database updates
        private void OnFrameDisposed(object sender, System.EventArgs e)
        {
            // The entry is removed from the static list before the field is cleared, so the list
            // never keeps a disposed frame.
            _openFrames.Remove(_resultsFrame);
            _resultsFrame = null;
        }

        // remove the search results
        private void RemoveResults()
        {
            // Disposing triggers OnFrameDisposed, which clears the field; the name cache is
            // cleared as well, so GetThoughtName falls back to brain lookups afterwards.
            if ( _resultsFrame != null ) _resultsFrame.Dispose ();
            _thoughtNames.Clear ();
        }

        // returns true if the search results are opened
        public bool AreResultsShown { get => _resultsFrame != null && _resultsFrame.Visible && _resultCount > 0; }
        
        #region local search store options

        // hint window shown while searching thoughts in local sources
        private async Task ShowLocalStoreHintAsync(SearchBoxBase.SearchRequest request)
        {
            // Builds the hint popup once, positioned directly below the box at the same width and
            // 20 pixels high.
            if ( _localStoreHint == null )
            {
                _localStoreHint = new PopupWindow(this);
                _localStoreHint.Decorated = false;
                _localStoreHint.Resizable = false;
                _localStoreHint.Padding = 0;
                _localStoreHint.CanBecomeKey = false;
                _localStoreHint.ShowInTaskbar = false;
                HBox hbox = new HBox ();
                
                Spinner spinner = new Spinner (); spinner.HeightRequest = 20; spinner.WidthRequest = 20;
                
                hbox.PackStart (spinner);

                hbox.PackStart (new TextLabel(Strings.Localize(DecodeString("ÞñúÐÊØåÛ¶¹¿®Ï»\u008A\u0097\u008FfdztF", ""), 0, false)));
                
                _localStoreHint.Content = hbox;
                var point = DesktopServices.WindowLayout.GetScreenLocation(this);
                _localStoreHint.ScreenBounds = new Rectangle (point.X, point.Y + ScreenBounds.Height, ScreenBounds.Width, 20);
            }
            
            // A hint already on screen is left as is.
            if( _localStoreHint.Visible == true ) { return; }
            
            // Waits 250 ms and shows nothing if, by then, the request was cancelled, results have
            // started processing, or the hint was removed.
            await Task.Delay (250); if( request.IsCancelled || request.IsProcessing || _localStoreHint == null ) { return; }
            
            // A visible frame is removed before the hint is shown so the two do not overlap.
            if( IsResultsVisible ) { RemoveResults (); }

            _localStoreHint.Show ();
        }

        #endregion

        /// <summary>
        /// Shared by all search boxes; frames are added in ShowResults and removed in
        /// OnFrameDisposed.
        /// </summary>
        private static List<SearchResultsFrame> _openFrames = new List<SearchResultsFrame>();

        /// <summary>
        /// Chooses between a narrow search that picks targets and a global search with notices,
        /// content matches and recent thoughts.
        /// </summary>
        public enum SearchKind : int
        {
            Selection = 0,
            Global = 1,
        }

        /// <summary>
        /// UpdateStatus treats Started and Completed specially; any other state gets the counted
        /// status text with the in-progress suffix.
        /// </summary>
        private enum SearchState : int
        {
            Received = 0,
            ReceivedMore = 1,
            Waiting = 2,
            Cancelled = 3,
            Completed = 4,
            Started = 5,
        }
    }
}
