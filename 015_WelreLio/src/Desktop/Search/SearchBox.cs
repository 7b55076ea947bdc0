/*
 * A search text box that runs a query in stages and shows the hits in a popup results window.
 * RunSearchAsync either runs a combined thought-and-command search, or runs a local search
 * followed in Full mode by server and archive searches. Each stage runs on a worker thread, is
 * filtered by an optional scope set, is recorded in found-id lists and a name cache, and is
 * appended under a header. Clicks in the results window record the picked type, command, event or
 * entity. When an owner is set, picks are also written into the text as semicolon-separated names,
 * which ParseSelectedEntities reads back later. Enter, or a qualifying click, calls Commit, which
 * raises Committed and clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio.Events;
using WelreLio.Brains;
using WelreLio.Core;
using WelreLio.Core.Logging;
using WelreLio.Desktop.Types;
using WelreLio.Model;
using WelreLio.Model.Entities;
using EntityRef = WelreLio.Brains.Selection.EntityRef;
using SelectionOrigin = WelreLio.Brains.Selection.Origin;
using EntityType = WelreLio.Model.Entities.EntityInfo.EntityType;

namespace WelreLio.Desktop.Search {
    /// <summary>
    /// Holds one results window at a time in _resultsWindow; the window is created lazily by
    /// ShowResults and set back to null by its Disposed handler.
    /// </summary>
    public sealed class SearchBox : SearchBoxBase {
        private readonly SearchHost _host;
        private SearchResultsWindow _resultsWindow;
        private bool _limitToActive;
        private bool _limitToSelection;
        private int _resultCount;
        private int _thoughtMatchCount;
        private int _commandMatchCount;
        /// <summary>
        /// Ids that results must match to be shown; null means no scope filter. RunSearchAsync
        /// rebuilds it on each non-grouped run from _limitToActive and _limitToSelection.
        /// </summary>
        private HashSet<Guid> _scopeIds;
        private Xwt.HBox _toolbar;
        private IconButton _optionsButton;
        private Xwt.Label _statusLabel;
        private Xwt.CheckBox _activeOnlyCheckBox;
        private Xwt.CheckBox _selectionOnlyCheckBox;
        private SearchProgressWindow _busyWindow;
        private bool _showDetails;
        private bool _autoSelectFirst;
        private bool _showStatus;
        private bool _showScopeOptions;
        private bool _showOptionsButton;
        private bool _offerCreateItem;
        private bool _offerQueryItem;
        private bool _groupedSearch;
        private bool _compactPopup;
        private double _extraHeight;
        /// <summary>
        /// _pickedType and _pickedCommand are reset at the start of every item click and refilled
        /// from the clicked item.
        /// </summary>
        private TypeEntry _pickedType;
        private CommandCatalog.Entry _pickedCommand;

        /// <summary>
        /// Raised by Commit after CommittedItem has been set; handlers read CommittedItem,
        /// SelectedEntities, PickedType, PickedCommand or PickedEvent.
        /// </summary>
        public EventHandler Committed;

        private Brain Brain {
            get {
                return _host.Brain;
            }
        }

        /// <summary>
        /// Shared by all instances: returns the most recently opened results window still in the
        /// static list, or null when none is open.
        /// </summary>
        public static SearchResultsWindow LastResultsWindow {
            get {
                if (_openWindows.Count > 0) {
                    return _openWindows.Last();
                }
                return null;
            }
        }

        public bool LimitToActive {
            get {
                return _limitToActive;
            }
        }

        public SearchMode Mode { get; private set; }

        public SearchOptions Options { get; set; }

        public bool WidePopup { get; set; }

        /// <summary>
        /// The setter passes only the change to an open window. Going from 10 to 30 grows the
        /// window by 20; with no window open, the new value is used by GetPopupBounds when the next
        /// window is created.
        /// </summary>
        public double ExtraHeight {
            get {
                return _extraHeight;
            }
            set {
                double previous = _extraHeight;
                _extraHeight = value;
                if (_resultsWindow != null) {
                    _resultsWindow.AdjustHeight(_extraHeight - previous);
                }
            }
        }

        public double ExtraWidth { get; set; }

        private bool HasOwner {
            get {
                return OwnerId.HasValue;
            }
        }

        /// <summary>
        /// Setting an owner switches the box into multi-pick mode, where the text holds several
        /// semicolon-separated names and only the segment after the last ';' is searched.
        /// </summary>
        public Guid? OwnerId { get; set; }

        /// <summary>
        /// Without an owner, the getter keeps only selected entities whose ids were found in the
        /// current results. With an owner, the list is rebuilt by parsing the text, so a name the
        /// user deleted from the text drops out of the selection.
        /// </summary>
        public List<EntityRef> SelectedEntities {
            get {
                if (!HasOwner) {
                    return _selectedEntities.Where(entityRef => _foundThoughtIds.Contains(entityRef.Id) || _foundLinkIds.Contains(entityRef.Id)).ToList();
                }
                return ParseSelectedEntities(out _);
            }
            // The setter stores the given list itself, so later ClearSelection and
            // AddSelectedEntity calls change the caller's list.
            set {
                _selectedEntities = value;
            }
        }

        /// <summary>
        /// For each selected thought, finds its name in the working text where a ';' comes
        /// somewhere before and after it with only spaces in between; the text start and end do not
        /// count as delimiters. A matched name is cut from the working text so it can't be matched
        /// again, and remainingText returns what is left. Only the first delimited occurrence per
        /// entity is used, and non-thought entities are skipped.
        /// </summary>
        public List<EntityRef> ParseSelectedEntities(out string remainingText) {
            var found = new List<EntityRef>();
            string text = Decode("+", "") + SearchText + Decode("\u0097", "S*DêÔo¶6Ë\u009B-");
            foreach (EntityRef entityRef in _selectedEntities) {
                if (entityRef.Type != EntityType.Thought) {
                    continue;
                }
                string name = GetName(entityRef.Id);
                if (name == null) {
                    continue;
                }
                int start = 0;
                // Example: in ";Alpha; Beta;" with Beta selected, the match at index 8 has a space
                // then ';' before it and ';' after it, so it is accepted and the text becomes
                // ";Alpha; ;".
                while (start < text.Length) {
                    int index = text.IndexOf(name, start);
                    if (index == -1) {
                        break;
                    }
                    bool delimitedBefore = false;
                    for (int i = index - 1; i >= 0; i--) {
                        if (text[i] == ';') {
                            delimitedBefore = true;
                            break;
                        }
                        if (text[i] != ' ') {
                            break;
                        }
                    }
                    // An undelimited hit, such as a name found inside a longer word, resumes the
                    // search one character later so a later delimited copy can still be found.
                    if (!delimitedBefore) {
                        start = index + 1;
                        continue;
                    }
                    bool delimitedAfter = false;
                    for (int i = index + name.Length; i < text.Length; i++) {
                        if (text[i] == ';') {
                            delimitedAfter = true;
                            break;
                        }
                        if (text[i] != ' ') {
                            break;
                        }
                    }
                    if (!delimitedAfter) {
                        start = index + 1;
                        continue;
                    }
                    found.Add(entityRef);
                    // Removing the name changes the text that later entities are searched in, so
                    // the order of _selectedEntities can matter when one name contains another.
                    text = text.Substring(0, index) + text.Substring(index + name.Length);
                    break;
                }
            }
            remainingText = text;
            return found;
        }

        /// <summary>
        /// Sums the first four characters of key into a seed, then XORs each character with (seed +
        /// i * 7) % 255. The % binds tighter than ^, so a seed of 100 gives mask 114 at index 2.
        /// Applying the same key twice returns the input.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public TypeEntry PickedType {
            get {
                return _pickedType;
            }
        }

        public CommandCatalog.Entry PickedCommand {
            get {
                return _pickedCommand;
            }
        }

        /// <summary>
        /// Names come first from _names, which RememberResults fills from result items. Otherwise
        /// the brain is asked and the thought's NameForSearch is returned without being cached.
        /// Returns null when the id isn't a known thought, and ParseSelectedEntities then skips
        /// that entity.
        /// </summary>
        public string GetName(Guid id) {
            if (_names.ContainsKey(id)) {
                return _names[id];
            }
            Log.Debug(LogMessage.Format(Decode("", "") + string.Format("{0}", id) + Decode("ã£¿ø«\u008E\u0099³\u008EjnEwLCLFX*\u001B5$+\t\u0018'\u001Fùü£¶ñËÄÙÐ®\u00A0î\u00A0¬Ã\u008E\u0098\u008Aedzye\r\u0004\u001F", "sAg§QJØ"), Array.Empty<object>()), 217);
            if (Brain.LookupThought(id).IsFound()) {
                Thought thought = Brain.LookupThought(id).Thought;
                Log.Debug(LogMessage.Format(Decode("", "\u009Dò±gQ\u00929-") + string.Format("{0}", id) + Decode("", "\u0001Æ\u009A~") + thought.NameForSearch, Array.Empty<object>()), 221);
                return thought.NameForSearch;
            }
            Log.Debug(LogMessage.Format(Decode("§\u0083\u0083\u009Dcs.ysLADH\u001F \"&{", "*¶¥]å1R\u0089\u000C\"ª®ë-") + string.Format("{0}", id) + Decode("", "¯°M3ÞJf¢H÷Ü\nÜ\""), Array.Empty<object>()), 224);
            return null;
        }

        /// <summary>
        /// PickedEvent is not reset here; only OnItemClicked clears it.
        /// </summary>
        public void ClearSelection() {
            _pickedType = null;
            _pickedCommand = null;
            _selectedEntities.Clear();
        }

        /// <summary>
        /// Without an owner, selection is single: the previous pick is cleared first. An entity
        /// whose Id is already present is not added twice.
        /// </summary>
        private void AddSelectedEntity(EntityRef entityRef) {
            if (!HasOwner) {
                ClearSelection();
            }
            if (!_selectedEntities.Any(existing => existing.Id == entityRef.Id)) {
                _selectedEntities.Add(entityRef);
            }
        }

        public CalendarEvent PickedEvent { get; set; }

        public override bool IsDropDownOpen {
            get {
                return _resultsWindow != null && _resultsWindow.Visible;
            }
        }

        /// <summary>
        /// Passed as the depth to GetNearbyThoughtIds when the search is limited to the active
        /// thought's neighbourhood.
        /// </summary>
        private int _relatedDepth = 3;
        private List<Guid> _foundThoughtIds = new List<Guid>();
        private Dictionary<Guid, string> _names = new Dictionary<Guid, string>();
        private List<Guid> _foundLinkIds = new List<Guid>();
        private List<EntityRef> _selectedEntities = new List<EntityRef>();

        /// <summary>
        /// Every flag is fixed for the life of the box; the constructor only stores them and wires
        /// the key, creation-mode and height handlers.
        /// </summary>
        public SearchBox(SearchHost host, SearchMode mode, bool autoSelectFirst, bool showDetails, bool showStatus, bool showScopeOptions, bool showOptionsButton, bool offerCreateItem, bool offerQueryItem, bool groupedSearch, bool compactPopup) {
            _host = host;
            Mode = mode;
            _autoSelectFirst = autoSelectFirst;
            _showDetails = showDetails;
            _showStatus = showStatus;
            _showScopeOptions = showScopeOptions;
            _showOptionsButton = showOptionsButton;
            _offerCreateItem = offerCreateItem;
            _offerQueryItem = offerQueryItem;
            _groupedSearch = groupedSearch;
            _compactPopup = compactPopup;
            // PageUp and PageDown are taken only while a results window exists; Return and
            // NumPadEnter always commit, even with no window open.
            KeyPressed += (sender, e) => {
                if (e.Key == Xwt.Key.PageDown && _resultsWindow != null) {
                    _resultsWindow.PageDown();
                    e.Handled = true;
                    return;
                }
                if (e.Key == Xwt.Key.PageUp && _resultsWindow != null) {
                    _resultsWindow.PageUp();
                    e.Handled = true;
                    return;
                }
                if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter) {
                    Commit();
                    e.Handled = true;
                }
            };
            // Keeps the create item's prompt in step with the current creation mode, but only when
            // the first row of the open window is an InputItem. A mode outside the four handled
            // ones throws.
            EditorEvents.CreationModeChanged += (sender, e) => {
                if (offerCreateItem && _resultsWindow != null && _resultsWindow.GetItem(0) is InputItem inputItem) {
                    CreationMode creationMode = CreationModeSettings.Current();
                    switch (creationMode) {
                        case CreationMode.Child:
                            inputItem.Prompt = Localizer.GetText(Decode("m -!9\t:\n\u0005\u0008èÿ¼ÚÒÂÏÁÙ\u008C¸¡°¾\u0088", ":ÄÏo{cÒÐ}½©ÖæwyÉ"), 0, false);
                            break;
                        case CreationMode.Jump:
                            inputItem.Prompt = Localizer.GetText(Decode("", "'C|é\u0003sS\u0096"), 0, false);
                            break;
                        case CreationMode.Sibling:
                            inputItem.Prompt = Localizer.GetText(Decode("¤\u009Bg\u007FwspLCBR1b\u0010(\u0004\t\u001B\u00137ñæâ", "ñí\u0095\u0082}"), 0, false);
                            break;
                        case CreationMode.Parent:
                            inputItem.Prompt = Localizer.GetText(Platform.IsMac ? Decode("", "") : Decode("\u0011,1%=\r>\u0016\tôäû¸ÞÖÎÓÍ¥\u0084¦¼°\u0087§\u0090\u009BOT", "¡\u0010Ô»\u008F7øsNF"), 0, false);
                            break;
                        default:
                            throw new Exception(Decode("¯llhg{FXV^a$&866\u000E\u001E\u0018ôîáû¼", "³Wæ\tË\u0082·\u0087") + string.Format("{0}", creationMode));
                    }
                }
            };
            HeightChanged += OnHeightChanged;
        }

        /// <summary>
        /// Grows or shrinks the open window by the difference between the new height and the box's
        /// current on-screen height.
        /// </summary>
        private void OnHeightChanged(object sender, HeightChangedEventArgs e) {
            if (_resultsWindow != null && _resultsWindow.Visible) {
                _resultsWindow.AdjustHeight(e.NewHeight - ScreenBounds.Height);
            }
        }

        /// <summary>
        /// CommittedItem is the last clicked item only when that item is an InputItem. In that case
        /// the selection is cleared before Committed fires, so handlers see an empty selection;
        /// otherwise handlers see the selection, and it is cleared afterwards.
        /// </summary>
        private void Commit() {
            if (LastClickedItem is InputItem) {
                CommittedItem = LastClickedItem;
            }
            else {
                CommittedItem = null;
            }
            if (CommittedItem != null) {
                ClearSelection();
            }
            Committed?.Invoke(this, EventArgs.Empty);
            ClearSelection();
        }

        /// <summary>
        /// Returns the text to search for, or null to skip searching.
        /// </summary>
        protected override string ProcessText(string text) {
            if (HasOwner) {
                // With an owner, only the segment after the last ';' is the live query; earlier
                // segments are names that have already been picked.
                int index = text.LastIndexOf(';');
                if (index != -1) {
                    text = text.Substring(index + 1);
                }
            }
            // Empty text closes the popup and busy window only without an owner, so a multi-pick
            // box keeps its list open after a trailing ';'.
            if (text == "") {
                if (!HasOwner) {
                    CloseResults();
                    HideBusyWindow();
                }
                return null;
            }
            // A pasted Guid is tried as a thought first, then as a link. If either exists it is
            // activated, the text is cleared and no search runs; NotPermittedException shows a
            // different notice instead of failing.
            if (Guid.TryParse(text, out Guid id)) {
                EntityRef target = null;
                var thoughtRef = new EntityRef(id, EntityType.Thought, SelectionOrigin.Unknown);
                var linkRef = new EntityRef(id, EntityType.Link, SelectionOrigin.Unknown);
                if (_host.Brain.Contains(thoughtRef)) {
                    target = thoughtRef;
                }
                else if (_host.Brain.Contains(linkRef)) {
                    target = linkRef;
                }
                if (target != null) {
                    try {
                        _host.Brain.Activate(target);
                        AppServices.Notifier.Show(Notification.Create(Localizer.GetText(Decode("", "æ\u009FópQQE½&À´"), 0, false), _host.Brain.Title, Notification.Level.Info, NotificationFlags.None));
                    }
                    catch (NotPermittedException) {
                        AppServices.Notifier.Show(Notification.Create(Localizer.GetText(Decode("", "6¯\u0001pb´Ó¯:"), 0, false), _host.Brain.Title, Notification.Level.Info, NotificationFlags.None));
                    }
                    ClearText();
                    return null;
                }
                // An unknown Guid shows a notice but still falls through, so the Guid text is
                // searched as ordinary text.
                AppServices.Notifier.Show(Notification.Create(Localizer.GetText(Decode("", "Éì\u0092\u0082YJ\u001B"), 0, false), _host.Brain.Title, Notification.Level.Info, NotificationFlags.None));
            }
            return text;
        }

        protected override void OnClosePopup() {
            CloseResults();
            HideBusyWindow();
        }

        /// <summary>
        /// Disposing the window triggers OnResultsWindowDisposed, which clears _resultsWindow and
        /// removes it from the static list. The name cache is kept until CloseResults.
        /// </summary>
        protected override void OnReset() {
            _resultCount = 0;
            _thoughtMatchCount = 0;
            _commandMatchCount = 0;
            _foundThoughtIds.Clear();
            _foundLinkIds.Clear();
            _resultsWindow?.Dispose();
        }

        /// <summary>
        /// All counters and found-id lists are reset at the start, so they describe only the
        /// current run. Every stage checks request.IsCancelled after its worker finishes and drops
        /// its results if a newer request has replaced this one.
        /// </summary>
        protected override async Task RunSearchAsync(SearchRequest request) {
            try {
                _resultCount = 0;
                _thoughtMatchCount = 0;
                _commandMatchCount = 0;
                _foundThoughtIds.Clear();
                _foundLinkIds.Clear();
                // Started without awaiting. The busy window appears only if the local search is
                // still running after its delay.
                _ = ShowBusyWindowAsync(request);
                var items = new List<ResultItem>();

                // The grouped path searches thoughts and commands together, always shows both
                // headers even with zero matches, and returns early. Scope, server and archive
                // searches don't apply to it.
                if (_groupedSearch && request.IncludeCommands) {
                    var thoughtItems = new List<ResultItem>();
                    var commandItems = new List<ResultItem>();
                    // Both lookups run in one worker. A failure is logged and leaves the lists
                    // empty or partly filled rather than ending the search.
                    await Task.Run(() => {
                        try {
                            List<SearchHit> hits = UiActions.FindThoughts(request.Text);
                            List<CommandCatalog.Entry> commands = CommandCatalog.Find(request.Text);
                            try {
                                List<ResultItem> foundThoughts = ToResultItems(hits, true);
                                List<ResultItem> foundCommands = ToCommandItems(commands, true);
                                thoughtItems.AddRange(foundThoughts);
                                commandItems.AddRange(foundCommands);
                            }
                            catch (Exception ex) {
                                Log.Error(LogMessage.Format(Decode("", ""), new object[] { ex }), 428);
                            }
                        }
                        catch (Exception ex) {
                            Log.Error(LogMessage.Format(string.Concat(Decode("×áÃÂÞÁÕ¬¤ñ±±Æ\u009A\u009C\u0092oo1|pOCS\u001B!&=:?\u000B\u0008\0Zàæë¶íÖÎÔÜ²¢\u00A0¶¹\u0090Ê\u0082\u009Daum}&\u0003", "a`«%ìSÏ"), ex.ToString()), Array.Empty<object>()), 431);
                        }
                    });
                    _thoughtMatchCount = thoughtItems.Count;
                    _commandMatchCount = commandItems.Count;
                    // A grouped result count covers thoughts and commands but never the two header
                    // rows.
                    _resultCount = _thoughtMatchCount + _commandMatchCount;
                    var thoughtHeader = new ResultItem(ItemStyle.Default, ResultCategory.Header, ItemRole.Header, EntityIcon.None);
                    var commandHeader = new ResultItem(ItemStyle.Default, ResultCategory.Header, ItemRole.Header, EntityIcon.None);
                    // A count of exactly 1 uses a singular caption; any other count, including 0,
                    // uses the caption with the number filled in.
                    if (_thoughtMatchCount == 1) {
                        thoughtHeader.Caption = Localizer.GetText(Decode("Cr\u007FWO[h$;::)J$\u001C\u001CÃèãøýÍÎüÙË¥¥", "Íc{c?×\u00A0"), 0, false);
                    }
                    else {
                        thoughtHeader.Caption = Localizer.GetText(Decode("", "\u009B(*íx{Åºå×ý\u009D"), new string[] { _thoughtMatchCount.ToString(Decode("§à", "©ø&\u0001¨Æ\u0014¾\u009F²âÊD")) });
                    }
                    if (_commandMatchCount == 1) {
                        commandHeader.Caption = Localizer.GetText(Decode("+\u001Açÿ÷óðÌÃÂÒ±â\u009C´\u0084¸\u009D\u0093\u009B`~vtBMbWI'#", ""), 0, false);
                    }
                    else {
                        commandHeader.Caption = Localizer.GetText(Decode("", "`MR«\u0093\u0004"), new string[] { _commandMatchCount.ToString(Decode("\u00971", "")) });
                    }
                    items.Insert(0, thoughtHeader);
                    items.AddRange(thoughtItems);
                    items.Add(commandHeader);
                    items.AddRange(commandItems);
                    // Grouped results are shown without the toolbar, which matters only if this
                    // call creates the window.
                    ShowResults(items, true);
                    UpdateStatus(SearchPhase.Done);
                    if (_resultCount > 0 && _autoSelectFirst) {
                        _resultsWindow?.SelectFirst();
                    }
                    return;
                }

                // Limiting to the active thought takes precedence when both flags are set. The
                // selection limit copies the ids, so later selection changes don't alter this
                // run's scope.
                if (_limitToActive) {
                    _scopeIds = Brain.GetNearbyThoughtIds(Brain.ActiveThought.Id, true, false, false, false, true, true, true, _relatedDepth);
                }
                else if (_limitToSelection) {
                    _scopeIds = new HashSet<Guid>();
                    _scopeIds.UnionWith(Brain.SelectedThoughtIds);
                }
                else {
                    _scopeIds = null;
                }

                bool isSpecialQuery = QueryParser.IsSpecial(request.Text, false);
                bool leadItemShown = false;
                // The query action row is shown before the local search starts, so it appears at
                // once, and it takes the lead position that the create row would otherwise use.
                if (_offerQueryItem & isSpecialQuery) {
                    var queryItem = new ResultItem(ItemStyle.Default, ResultCategory.Action, ItemRole.Action, EntityIcon.None);
                    queryItem.Caption = Localizer.GetText(Decode("", ""), new string[] { request.Text });
                    items.Insert(0, queryItem);
                    ShowResults(items, false);
                    leadItemShown = true;
                }

                // Ensures HighlightFirst runs at most once per run, on the first stage that brings
                // results.
                bool firstHighlighted = false;
                var localResults = new List<ResultItem>();
                await Task.Run(() => {
                    try {
                        SearchLocal(request, localResults);
                    }
                    catch (Exception ex) {
                        Log.Error(LogMessage.Format(string.Concat(Decode("ÝçÅÈÄÏ«¦¾÷·\u008BÌ\u0084\u0092keu7zJE]]a,.\"<\u0006\n\u0001\u001C\u00A0ôëôîÀÂ\u008B\u0098", "D\u0015ûC\u0090\t"), ex.ToString()), Array.Empty<object>()), 493);
                    }
                });
                if (request.IsCancelled) {
                    return;
                }
                // The create row is offered only when no query row has taken the top spot, and it
                // is shown before the local results arrive.
                if (_offerCreateItem && !leadItemShown) {
                    var createItem = new ResultItem(ItemStyle.Default, ResultCategory.Action, ItemRole.Input, EntityIcon.None);
                    createItem.Caption = Localizer.GetText(Platform.IsMac ? Decode("^qzPJXe[69?.O+\u001D\u0013\u001CðîÑñÉËÊâÕ\u00AD®¾¯¬", "µÞk\rµ¼\n9[u\u0013«yq\u00AD") : Decode("", "5E\u001F»º\u0096K³§¢"), 0, false);
                    items.Insert(0, createItem);
                    ShowResults(items, false);
                    leadItemShown = true;
                }
                // items is replaced here, so any lead row already shown is not shown again; the
                // local results are appended after it.
                items = ApplyScope(localResults);
                // _resultCount counts only scoped result rows and never headers or lead rows.
                // Later stages add to it.
                _resultCount = items.Count;
                RememberResults(items);
                if (Mode == SearchMode.Full && items.Count > 0) {
                    var localHeader = new ResultItem(ItemStyle.Default, ResultCategory.Header, ItemRole.Header, EntityIcon.None);
                    localHeader.Caption = Localizer.GetText(Decode("\u0016)2(\u0002\0=\u0013\u000Eñçæ·ôÏÁÀÛ«¾¢\u0094¶\u0088\u0086\u0087ºmnTnzHYG", "ÒT<áS§Î\\¦éH"), 0, false);
                    items.Insert(0, localHeader);
                }
                if (!leadItemShown) {
                    ShowResults(items, false);
                }
                else {
                    AppendResults(items, -1);
                }
                if (_resultCount > 0 && _autoSelectFirst && !firstHighlighted) {
                    firstHighlighted = true;
                    _resultsWindow?.HighlightFirst();
                }
                // Normal mode stops after the local stage; only Full mode goes on to the server
                // and archive stages.
                if (request.IsCancelled || Mode != SearchMode.Full) {
                    return;
                }

                // UpdateStatus runs before the server stage so the status shows it is still
                // searching, and so that a pending commit fires once local results exist.
                UpdateStatus(SearchPhase.Server);
                var serverResults = new List<ResultItem>();
                await Task.Run(() => {
                    try {
                        // includeCurrent true and includeArchived false: this stage asks the
                        // server for current items only, and the archive stage after it asks the
                        // reverse.
                        SearchServer(request, serverResults, true, false);
                    }
                    catch (Exception ex) {
                        Log.Error(LogMessage.Format(string.Concat(Decode("ôÀÜ£½\u00A0²\u008D\u0087Ð\u009E\u0090&z|rNL\u0010SQ,\"4z\0\u001C\u001B\u0017\u001Eìæ÷÷Ô\u0087ÝÐÝ±©¹âÿ", "#?^ð\u0099æP"), ex.ToString()), Array.Empty<object>()), 540);
                    }
                });
                if (request.IsCancelled) {
                    return;
                }
                // Server hits get the same scope filter as local ones, and they are appended below
                // the local block under their own header.
                items = ApplyScope(serverResults);
                _resultCount = _resultCount + items.Count;
                RememberResults(items);
                if (items.Count > 0) {
                    var serverHeader = new ResultItem(ItemStyle.Default, ResultCategory.Header, ItemRole.Header, EntityIcon.None);
                    serverHeader.Caption = Localizer.GetText(Decode("", "\u0098\u0088RÒUÌ"), 0, false);
                    items.Insert(0, serverHeader);
                }
                AppendResults(items, -1);
                if (_resultCount > 0 && _autoSelectFirst && !firstHighlighted) {
                    firstHighlighted = true;
                    _resultsWindow?.HighlightFirst();
                }

                UpdateStatus(SearchPhase.Archive);
                var archiveResults = new List<ResultItem>();
                await Task.Run(() => {
                    try {
                        SearchServer(request, archiveResults, false, true);
                    }
                    catch (Exception ex) {
                        Log.Error(LogMessage.Format(string.Concat(Decode("\u00A0\u0094\u0090\u009Fr}yxp\u0005E]\u001A6 &:8D\u000F\u001D\u0010îà®ðä×ÏÃÖÞªíµ¯\u0096\u0088\u0093\u009F\u0093cc`;QLQE]-vs", "\nVt\u0011>Ì;²è"), ex.ToString()), Array.Empty<object>()), 569);
                    }
                });
                if (request.IsCancelled) {
                    return;
                }
                // Archive hits get the same scope filter and are appended last, under their own
                // header only when any remain.
                items = ApplyScope(archiveResults);
                _resultCount = _resultCount + items.Count;
                RememberResults(items);
                if (items.Count > 0) {
                    var archiveHeader = new ResultItem(ItemStyle.Default, ResultCategory.Header, ItemRole.Header, EntityIcon.None);
                    archiveHeader.Caption = Localizer.GetText(Decode("", "ÝQ%pÏ[\u001B"), 0, false);
                    items.Insert(0, archiveHeader);
                }
                AppendResults(items, -1);
                if (_resultCount > 0 && _autoSelectFirst && !firstHighlighted) {
                    firstHighlighted = true;
                    _resultsWindow?.HighlightFirst();
                }
                // Drops the Searching suffix. A commit requested while no results had arrived is
                // discarded once all stages finish.
                UpdateStatus(SearchPhase.Done);
                _commitPending = false;
            }
            catch (Exception ex) {
                UiUtil.ReportError(Decode("ÚõöìÆÄñÕ¹æ\u009C¢¼\u0096\u009F¡\u009C`zl~", "'\u0086Ù\u0002q¿"), ex, false);
            }
        }

        /// <summary>
        /// With no scope the same list instance is returned. Otherwise a new list keeps only items
        /// whose Id is in _scopeIds, so items without a matching id are dropped.
        /// </summary>
        private List<ResultItem> ApplyScope(List<ResultItem> items) {
            if (_scopeIds == null) {
                return items;
            }
            var scoped = new List<ResultItem>();
            foreach (ResultItem item in items) {
                if (_scopeIds.Contains(item.Id)) {
                    scoped.Add(item);
                }
            }
            return scoped;
        }

        /// <summary>
        /// Thought rows add their id and name to the lists used by SelectedEntities and GetName;
        /// link rows add only their id; other categories are ignored. The lists aren't
        /// deduplicated, so an id found by two stages appears twice.
        /// </summary>
        private void RememberResults(List<ResultItem> items) {
            foreach (ResultItem item in items) {
                if (item.Category == ResultCategory.Thought) {
                    _foundThoughtIds.Add(item.Id);
                    _names[item.Id] = item.Text;
                }
                else if (item.Category == ResultCategory.Link) {
                    _foundLinkIds.Add(item.Id);
                }
            }
        }

        /// <summary>
        /// Concatenates the chosen id groups in order without removing duplicates. For link ends,
        /// both end thought ids of every found link are added.
        /// </summary>
        public List<Guid> GetFoundIds(bool includeThoughts, bool includeLinks, bool includeLinkEnds) {
            var ids = new List<Guid>();
            if (includeThoughts) {
                ids.AddRange(_foundThoughtIds);
            }
            if (includeLinks) {
                ids.AddRange(_foundLinkIds);
            }
            if (includeLinkEnds) {
                foreach (Link link in _host.Brain.GetLinks(_foundLinkIds).Links) {
                    ids.Add(link.ThoughtIdA);
                    ids.Add(link.ThoughtIdB);
                }
            }
            return ids;
        }

        /// <summary>
        /// Fills the caller's list on a worker thread; RunSearchAsync reads it only after the await
        /// completes.
        /// </summary>
        private void SearchLocal(SearchRequest request, List<ResultItem> results) {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            List<SearchHit> hits = Brain.Search(request.Text, Options);
            Log.Info(LogMessage.Format(Decode("", ""), new object[] { request.Id, stopwatch.ElapsedMilliseconds }), 655);
            // Set before the cancellation check, so the delayed busy window stays hidden even when
            // this request was cancelled.
            request.LocalSearchDone = true;
            if (request.IsCancelled) {
                Log.Info(LogMessage.Format(Decode("", "¼\u0098\u001BHp\u009Dv×2\u0016h ,6"), new object[] { request.Id, stopwatch.ElapsedMilliseconds }), 658);
                return;
            }
            Log.Info(LogMessage.Format(Decode("", "Òt\u0095çBú"), new object[] { request.Id, stopwatch.ElapsedMilliseconds }), 662);
            results.AddRange(ToResultItems(hits, false));
            Log.Info(LogMessage.Format(Decode("", ""), new object[] { request.Id, stopwatch.ElapsedMilliseconds }), 664);
        }

        /// <summary>
        /// Offline, this returns at once and leaves results empty, so the stage adds no header and
        /// no rows.
        /// </summary>
        private void SearchServer(SearchRequest request, List<ResultItem> results, bool includeCurrent, bool includeArchived) {
            if (!AppServices.Network.IsOnline) {
                Log.Info(LogMessage.Format(Decode("±\u0083\u008Agn|vGGD\u0017M -!9\tH\u0006\u0005]àâáøÂËËÑ\u009Cª¤ñ\u008Bº\u0092\u0099\u009D\u0095dy?8VR\r\\Z2959;\u0001L\u0011\u001Fâéúåø\u0084ÂÜÐ´®¯¹ü\u0090\u008F\u0090\u008Aco.s}JFT\\\u001F\"8&2\u000C\u000EP\u0004\näþçïÑ\u0086", ""), Array.Empty<object>()), 669);
                return;
            }
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            string text = request.Text;
            // The query is reshaped before it is sent: a fixed two-character ending and beginning
            // are stripped when present, and one fixed sequence is replaced.
            if (text.EndsWith(Decode("\u0007\u0003", "\u00A0W÷70ÀLë°Î"))) {
                text = text.Substring(0, text.Length - 2);
            }
            if (text.StartsWith(Decode("Y[", "sF¤\u0016'ª\u009B"))) {
                text = text.Substring(2);
            }
            text = text.Replace(Decode("tvB", "²\u0013²Ûs:\u0019"), Decode("$", "T\u0080\\Ò\""));
            List<SearchHit> hits = Brain.SearchServer(text, includeCurrent, includeArchived);
            Log.Info(LogMessage.Format(Decode("z*\r'.\0\u000B\u0007\u001B\u0018êÿÁüÁÕÍÝ\u009Cä±á¥øÆ\u008A\u009B\u008F#kel~EEY^,=#w7\u000BL\u0008Kü", "Y4\u0004¬X\u0082Ïýý?÷ÖÚmøQ"), new object[] { request.Id, stopwatch.ElapsedMilliseconds }), 685);
            if (request.IsCancelled) {
                Log.Info(LogMessage.Format(Decode("ÄèÏáèÂÉÙÕÚ¨¹\u0087¾\u0083\u009B\u0093\u009FÞ!v$f\u0005\tSVP&)?6\u0004\u000CO\u0017\u001Bðîà¹Û\u0096Ó\u0095Ý·êã", ""), new object[] { request.Id, stopwatch.ElapsedMilliseconds }), 687);
                return;
            }
            // A failure while converting hits is logged and leaves results empty for this stage
            // instead of ending the whole search.
            try {
                List<ResultItem> found = ToResultItems(hits, false);
                results.AddRange(found);
            }
            catch (Exception ex) {
                Log.Error(LogMessage.Format(Decode("", "Èó9Ü\u0019!"), new object[] { ex }), 694);
            }
            Log.Info(LogMessage.Format(Decode("\u0004 >>-\r\t\u0017ZÅçÎâéÅÈÚÔ¥©º\u0086¹\u0082\u0098\u0092\u0090  u%a\u0004\nXV\u001F=|)", ""), new object[] { request.Id, stopwatch.ElapsedMilliseconds }), 696);
        }

        /// <summary>
        /// Converts hits into rows by entity kind. A hit with no entity becomes a text row only
        /// when includeTextHits is true, and is dropped otherwise. The hits are iterated over an
        /// array copy, so the loop is not affected if the source list changes.
        /// </summary>
        public List<ResultItem> ToResultItems(List<SearchHit> hits, bool includeTextHits = false) {
            var items = new List<ResultItem>();
            foreach (SearchHit hit in hits.ToArray()) {
                ResultItem item;
                if (hit.Entity == null) {
                    if (includeTextHits) {
                        item = new ResultItem(ItemStyle.Default, ResultCategory.Text, ItemRole.Result, hit.Icon);
                        item.Location = hit.Location;
                        // Text rows show the name alone, or the name, the separator and the detail
                        // when a detail exists.
                        item.Text = string.IsNullOrEmpty(hit.Detail) ? hit.Name : string.Concat(hit.Name, SearchHit.Separator, hit.Detail);
                        items.Add(item);
                    }
                    continue;
                }
                if (hit.Entity.SearchableEntityType == SearchableEntityType.Link) {
                    item = new ResultItem(ItemStyle.Default, ResultCategory.Link, ItemRole.Result, hit.Icon);
                    item.Text = hit.Name;
                    item.Id = hit.Entity.Id;
                    var link = (Link)hit.Entity;
                    if (link.Color.HasValue) {
                        item.LinkColor = UiUtil.ToXwtColor(link.Color.Value);
                    }
                }
                else if (hit.Entity.SearchableEntityType == SearchableEntityType.CalendarEvent) {
                    var calendarEvent = (CalendarEvent)hit.Entity;
                    item = new ResultItem(ItemStyle.Default, ResultCategory.Event, ItemRole.Result, hit.Icon);
                    item.Text = hit.Name;
                    // An event row gets its source entity's description appended after the
                    // separator; when the event's own name is empty, the description replaces it.
                    if (calendarEvent.SourceId.HasValue) {
                        string sourceName = Brain.Describe(new EntityRef(calendarEvent.SourceId.Value, calendarEvent.SourceType, SelectionOrigin.Unknown)).Item;
                        if (item.Text.Length > 0) {
                            item.Text = string.Concat(item.Text, SearchHit.Separator, sourceName);
                        }
                        else {
                            item.Text = sourceName;
                        }
                    }
                    item.Id = hit.Entity.Id;
                    item.EventColor = calendarEvent.Color.HasValue ? UiUtil.ToXwtColor(calendarEvent.Color.Value) : ThemeColors.DefaultEventColor;
                }
                else {
                    item = new ResultItem(ItemStyle.Default, ResultCategory.Thought, ItemRole.Result, hit.Icon);
                    item.Text = hit.Name;
                    var thought = (Thought)hit.Entity;
                    if (thought != null) {
                        item.Id = thought.Id;
                        // Each thought hit is stored in the shared thought cache so later lookups
                        // can find it without searching again.
                        AppState.Current.Caches.Thoughts.Remember(thought);
                        if (thought.ForegroundColor.HasValue) {
                            item.ForegroundColor = UiUtil.ToXwtColor(thought.ForegroundColor.Value);
                        }
                        if (thought.BackgroundColor.HasValue) {
                            item.BackgroundColor = UiUtil.ToXwtColor(thought.BackgroundColor.Value);
                        }
                        item.IsPrivate = thought.Access.IsPrivate;
                        if (thought.ForgottenDateTime.HasValue) {
                            item.IsForgotten = true;
                        }
                        item.Kind = thought.Kind;
                    }
                    else {
                        item.Id = hit.EntityId;
                    }
                }
                // In Normal mode with an owner, the owner itself is left out so it can't be picked
                // as its own related entity.
                if (OwnerId.HasValue && Mode == SearchMode.Normal && item.Id == OwnerId) {
                    continue;
                }
                item.Score = hit.Score;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Builds one command row per entry. Its text is the localized group name, then the
        /// localized command name, then the localized hint, joined by fixed separators. A group not
        /// listed leaves groupKey null, and concatenating null adds nothing to the lookup key.
        /// </summary>
        public List<ResultItem> ToCommandItems(List<CommandCatalog.Entry> entries, bool includeAll = false) {
            var items = new List<ResultItem>();
            foreach (CommandCatalog.Entry entry in entries.ToArray()) {
                var item = new ResultItem(ItemStyle.Default, ResultCategory.Command, ItemRole.Result, EntityIcon.Command);
                string groupKey = null;
                switch (entry.Group) {
                    case CommandGroup.File:
                        groupKey = Decode("", "\\²\u0014F\u008DyÑ");
                        break;
                    case CommandGroup.Edit:
                        groupKey = Decode("-\u0013\u0015åýûöÒ", ";\u0011GÛ\u008BÒµ");
                        break;
                    case CommandGroup.View:
                        groupKey = Decode("", "|®\u0090\u0018}îªCpb");
                        break;
                    case CommandGroup.Insert:
                        groupKey = Decode("z]F$\"5)\u0006", "");
                        break;
                    case CommandGroup.Tools:
                        groupKey = Decode("Rq|bxI", "YÆ\t×®r\u0005ð");
                        break;
                    case CommandGroup.Help:
                        groupKey = Decode("", "ù`\u000Bf¥}");
                        break;
                }
                string groupName = Localizer.GetText(Decode("\u0019\r\n\u001E\u0016ç©ÞçùÅÏÃÝÑ¥¨§õ", "ÑÞ,\u0080\u0099") + groupKey, 0, false);
                item.Text = groupName + Decode("³¤\u0081", "") + Localizer.GetText(Decode("\n<=\u000F\u0005\u0016V/ôèòþÐÌÞÔÛ¶â", "") + entry.Name, 0, false) + Decode("", "µ\u0002\u009DÐáàÄ?IÆ") + Localizer.GetText(Decode("", "Þ\u0005÷âáÖ\u001Aå") + entry.Hint, 0, false);
                item.Command = entry;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Hides the busy window first, so results always replace the progress indicator. If the
        /// box itself isn't shown, any popup is closed instead.
        /// </summary>
        private void ShowResults(List<ResultItem> items, bool withoutToolbar) {
            HideBusyWindow();
            if (!WidgetUtil.IsShown(this)) {
                CloseResults();
                return;
            }
            // The toolbar is decided only when the window is created. Later calls reuse the window
            // as it is, whatever withoutToolbar says.
            if (_resultsWindow == null) {
                Xwt.Widget toolbar = null;
                if (_showOptionsButton || _showScopeOptions || _showStatus) {
                    if (!withoutToolbar) {
                        _toolbar = new Xwt.HBox { Spacing = 5, MinHeight = 24, BackgroundColor = Platform.IsDarkTheme ? ThemeColors.DarkToolbarBackground : ThemeColors.LightToolbarBackground };
                        if (_showOptionsButton) {
                            _optionsButton = new IconButton(Decode("¤\u009F\u009BD\u007FurL\u0007tRM.8<*O!\u0002\u0017\u001Aáø¼ÚÏÊÃÔÒ§\u0088¤¬«\u0089\u0083Ú\u009A`~xwqU\u0003DU%", ""), null) { MinWidth = 24, MinHeight = 24, Flat = true };
                            _optionsButton.Clicked += (sender, e) => {
                                Xwt.Menu menu = UiActions.ShowSearchOptionsMenu(_optionsButton);
                                if (Platform.IsMac) {
                                    _optionsButton.Pressed = true;
                                    menu.Closed += (menuSender, menuArgs) => {
                                        _optionsButton.Pressed = false;
                                    };
                                }
                            };
                            _toolbar.PackEnd(_optionsButton);
                        }
                        if (_showStatus) {
                            _statusLabel = new SmallLabel { MarginLeft = 2 };
                            _toolbar.PackStart(_statusLabel);
                        }
                        if (_showScopeOptions) {
                            _selectionOnlyCheckBox = new CompactCheckBox(Localizer.GetText(Decode("m -!9\t:\n\u0005\u0008èÿ¼ÊÅËËÖÈª¥¿\u0097±\u008A\u0094", ""), 0, false)) {
                                TooltipText = Localizer.GetText(Decode("qLQE]-\u001E6)\u0014\u0004\u001BX.áç÷úÔÎÁÛó\u00AD¦¨", ""), 1, false),
                                State = _limitToSelection ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off,
                                CanGetFocus = false
                            };
                            // The two scope boxes exclude each other: turning selection-only on
                            // clears active-only, and the reverse. Each toggle goes through
                            // SetScope, which restarts the search.
                            _selectionOnlyCheckBox.Toggled += (sender, e) => {
                                bool selectionOnly = _selectionOnlyCheckBox.State == Xwt.CheckBoxState.On;
                                SetScope(_limitToActive && !selectionOnly, selectionOnly);
                            };
                            _activeOnlyCheckBox = new CompactCheckBox(Localizer.GetText(Decode("", ""), 0, false)) {
                                TooltipText = Localizer.GetText(Decode("", "Æ±\u009AN|\u0086`ä8"), 1, false),
                                State = _limitToActive ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off,
                                CanGetFocus = false
                            };
                            _activeOnlyCheckBox.Toggled += (sender, e) => {
                                bool activeOnly = _activeOnlyCheckBox.State == Xwt.CheckBoxState.On;
                                SetScope(activeOnly, _limitToSelection && !activeOnly);
                            };
                            var checkBoxHolder = new Xwt.VBox { ExpandVertical = false, VerticalPlacement = Xwt.WidgetPlacement.Center };
                            checkBoxHolder.PackStart(_activeOnlyCheckBox);
                            _toolbar.PackEnd(checkBoxHolder);
                            checkBoxHolder = new Xwt.VBox { ExpandVertical = false, VerticalPlacement = Xwt.WidgetPlacement.Center };
                            checkBoxHolder.PackStart(_selectionOnlyCheckBox);
                            _toolbar.PackEnd(checkBoxHolder);
                        }
                        toolbar = _toolbar;
                    }
                }
                Xwt.Rectangle bounds = GetPopupBounds();
                _resultsWindow = new SearchResultsWindow(this, _host.Owner, _compactPopup, bounds, ParentWindow, Brain, toolbar, Mode == SearchMode.Full);
                _resultsWindow.SearchBox = this;
                _resultsWindow.ItemClicked += OnItemClicked;
                _resultsWindow.Disposed += OnResultsWindowDisposed;
                _resultsWindow.ShowDetails = _showDetails;
                _openWindows.Add(_resultsWindow);
            }
            // An empty result set closes the popup only when there is no toolbar. With a toolbar,
            // the window stays open so the scope options can still be changed.
            if (items.Count == 0 && _toolbar == null) {
                CloseResults();
                return;
            }
            UpdateSelectionCheckBox();
            // SetItems reports whether keyboard focus should return to the text box; after
            // SelectFirst, the box takes focus back so typing can continue.
            bool wantsFocus = _resultsWindow.SetItems(items);
            if (_autoSelectFirst) {
                _resultsWindow.SelectFirst();
            }
            if (wantsFocus) {
                SetFocus();
            }
        }

        /// <summary>
        /// The selection-only option is shown only while the brain has selected thoughts. If it
        /// disappears while active, the scope drops to active-only or none, which restarts the
        /// search.
        /// </summary>
        public void UpdateSelectionCheckBox() {
            if (_selectionOnlyCheckBox != null) {
                _selectionOnlyCheckBox.Visible = Brain.SelectedThoughtIds.Count > 0;
                if (!_selectionOnlyCheckBox.Visible && _limitToSelection) {
                    SetScope(_limitToActive, false);
                }
            }
        }

        /// <summary>
        /// The equality guard stops recursion: setting a check box's State below fires its Toggled
        /// handler, which calls back here with the same values and returns. Both check boxes must
        /// exist before this is called.
        /// </summary>
        private void SetScope(bool limitToActive, bool limitToSelection) {
            if (_limitToActive == limitToActive && _limitToSelection == limitToSelection) {
                return;
            }
            _limitToActive = limitToActive;
            _limitToSelection = limitToSelection;
            _activeOnlyCheckBox.State = _limitToActive ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            _selectionOnlyCheckBox.State = _limitToSelection ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            // Reruns the search with the new scope.
            Restart(null);
        }

        /// <summary>
        /// Only flips the check box; its Toggled handler then calls SetScope, which updates the
        /// flag and restarts the search. The check box has to exist.
        /// </summary>
        public void ToggleLimitToActive() {
            _activeOnlyCheckBox.State = _limitToActive ? Xwt.CheckBoxState.Off : Xwt.CheckBoxState.On;
        }

        /// <summary>
        /// Runs a pending commit as soon as a stage ends with at least one result. Only the Done
        /// phase drops the in-progress suffix; every other phase appends it.
        /// </summary>
        private void UpdateStatus(SearchPhase phase) {
            if (_resultCount > 0 && _commitPending) {
                _commitPending = false;
                Commit();
            }
            string suffix = phase == SearchPhase.Done ? "" : Decode("Ù", "¨\u008F£\u001E") + Localizer.GetText(Decode("ÂýþÔÎÜé§º¥»ªËª\u009C\u008FlmCxXD^", "\u008F0£.Á\u0088"), 0, false) + Decode("éàû", "ÉT|-=qµç\u009E");
            if (_statusLabel != null) {
                string status;
                // Exactly one result uses the singular text; 0 or more than 1 uses the text with
                // the count filled in.
                if (_resultCount == 1) {
                    status = Localizer.GetText(Decode("@\u007F@ZL^o!8'5\u0014I!\u001B\u0019Îëåû÷", "Î\u009AÍÛ"), 0, false) + suffix;
                }
                else {
                    status = Localizer.GetText(Decode("ßöûÓËÇäØ·¾¾\u00ADÎª\u008F\u0081\u009Flna", "\u009FÊ(ùUa\u009D'0ñ"), new string[] { _resultCount.ToString(Decode("\u0012³", "æ£Ï\"\u0017\u0005h)ó9D*")) }) + suffix;
                }
                _statusLabel.Text = status;
            }
        }

        /// <summary>
        /// If the window was closed or never created, the items are shown as a fresh list (with the
        /// toolbar allowed) instead of being inserted.
        /// </summary>
        private void AppendResults(List<ResultItem> items, int index) {
            if (_resultsWindow == null) {
                ShowResults(items, false);
                return;
            }
            _resultsWindow.InsertItems(items, index);
        }

        /// <summary>
        /// Starts from the box's screen bounds. A wide popup moves left by 1.5 widths and becomes
        /// 2.5 widths wide, so its right edge lines up with the box: X 400 and width 200 become X
        /// 100 and width 500, and both end at 600.
        /// </summary>
        private Xwt.Rectangle GetPopupBounds() {
            Xwt.Rectangle bounds = AppServices.Screen.GetScreenBounds(this);
            if (WidePopup) {
                bounds.X -= bounds.Width * 1.5;
                bounds.Width *= 2.5;
            }
            bounds.Width += ExtraWidth;
            bounds.Height += ExtraHeight;
            return bounds;
        }

        /// <summary>
        /// Does nothing when there is no busy window. The field is cleared even if the window was
        /// already disposed, so ShowBusyWindowAsync builds a new one next time.
        /// </summary>
        private void HideBusyWindow() {
            if (_busyWindow != null) {
                if (!_busyWindow.IsDisposed) {
                    _busyWindow.Hide();
                    _busyWindow.Dispose();
                }
                _busyWindow = null;
            }
        }

        public ListItem LastClickedItem { get; private set; }

        public ListItem CommittedItem { get; private set; }

        /// <summary>
        /// The picked type, command and event are reset on every click so they always describe the
        /// latest item. A header row does nothing beyond updating LastClickedItem.
        /// </summary>
        private void OnItemClicked(object sender, ItemClickedEventArgs e) {
            PickedEvent = null;
            _pickedType = null;
            _pickedCommand = null;
            LastClickedItem = e.Item;
            if (e.Item is HeaderItem) {
                return;
            }
            // An input row commits only on an actual click; a zero click count leaves it
            // uncommitted.
            if (e.Item is InputItem) {
                if (e.ClickCount > 0) {
                    Commit();
                }
                return;
            }
            if (e.Item.TypeEntry != null) {
                _pickedType = e.Item.TypeEntry;
            }
            if (e.Item.CommandEntry != null) {
                _pickedCommand = e.Item.CommandEntry;
            }
            // Opening directly bypasses selection and commit: a thought or link is opened and the
            // handler returns.
            if (e.OpenDirectly) {
                if (e.Item.Entity is Thought) {
                    UiActions.OpenThought(e.Item.Entity.Id);
                    return;
                }
                if (e.Item.Entity is Link) {
                    UiActions.OpenLink(e.Item.Entity.Id);
                }
                return;
            }
            if (e.Item.Entity is Link || e.Item.Entity is Thought) {
                var entityRef = new EntityRef(e.Item.Entity.Id, e.Item.Entity.SearchableEntityType, SelectionOrigin.Search);
                AddSelectedEntity(entityRef);
                // A Command or Control click also selects the entity in the brain and returns
                // without committing or changing the text.
                if (e.ClickCount > 0 && (Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Command) || Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Control))) {
                    Brain.Select(e.Item.Entity);
                    return;
                }
            }
            else if (e.Item.Entity is CalendarEvent) {
                // Picking an event selects the entity it came from, when it has a source.
                PickedEvent = Brain.GetEvent(e.Item.Entity.Id).CalendarEvent;
                if (PickedEvent != null) {
                    if (PickedEvent.SourceId.HasValue) {
                        var sourceRef = new EntityRef(PickedEvent.SourceId.Value, PickedEvent.SourceType, SelectionOrigin.Unknown);
                        AddSelectedEntity(sourceRef);
                    }
                }
            }
            // A double click commits in any mode; in Full mode a single click is enough.
            if (e.ClickCount > 1 || Mode == SearchMode.Full && e.ClickCount > 0) {
                Commit();
                return;
            }
            // In owner mode, a newly picked entity replaces the segment being typed after the last
            // ';' with its name. A suffix is added only for real clicks.
            if (HasOwner && !SelectedEntities.Any(entityRef => entityRef.Id == e.Item.Entity.Id)) {
                string suffix = "";
                if (e.ClickCount > 0) {
                    suffix = Decode("{g", "");
                }
                // _suppressSearch is set around the programmatic text change so that change
                // doesn't start a new search.
                _suppressSearch = true;
                int index = SearchText.LastIndexOf(';');
                if (OwnerId.HasValue && index != -1) {
                    string head = SearchText.Substring(0, index);
                    SearchText = string.Concat(head, Decode("\u009B\u0087", "¹\u00036\u00ADØ5½á±"), e.Item.Entity.NameForSearch, suffix);
                }
                else {
                    SearchText = string.Concat(e.Item.Entity.NameForSearch, suffix);
                }
                Editor.MoveCaret(Ixlerio.CaretMove.DocumentEnd, false, true);
                _suppressSearch = false;
            }
        }

        /// <summary>
        /// Setting the field to null lets ShowResults build a new window next time, and removing it
        /// keeps LastResultsWindow from returning a disposed window.
        /// </summary>
        private void OnResultsWindowDisposed(object sender, EventArgs e) {
            _openWindows.Remove(_resultsWindow);
            _resultsWindow = null;
        }

        /// <summary>
        /// The name cache is cleared along with the window, so GetName falls back to brain lookups
        /// until new results arrive.
        /// </summary>
        private void CloseResults() {
            if (_resultsWindow != null) {
                _resultsWindow.Dispose();
            }
            _names.Clear();
        }

        public bool HasVisibleResults {
            get {
                return _resultsWindow != null && _resultsWindow.Visible && _resultCount > 0;
            }
        }

        /// <summary>
        /// The busy window is built once, directly under the box, at the box's width and 20 pixels
        /// high.
        /// </summary>
        private async Task ShowBusyWindowAsync(SearchRequest request) {
            if (_busyWindow == null) {
                _busyWindow = new SearchProgressWindow(this);
                _busyWindow.Decorated = false;
                _busyWindow.Resizable = false;
                _busyWindow.Padding = 0;
                _busyWindow.CanBecomeKey = false;
                _busyWindow.ShowInTaskbar = false;
                var content = new Xwt.HBox();
                var spinner = new BusySpinner();
                spinner.HeightRequest = 20;
                spinner.WidthRequest = 20;
                content.PackStart(spinner);
                content.PackStart(new SmallLabel(Localizer.GetText(Decode("", "\u008Aã\u001BLÍ\u0019 Å\u000Bµóö"), 0, false)));
                _busyWindow.Content = content;
                Xwt.Point location = AppServices.Screen.GetScreenLocation(this);
                _busyWindow.ScreenBounds = new Xwt.Rectangle(location.X, location.Y + ScreenBounds.Height, ScreenBounds.Width, 20);
            }
            if (_busyWindow.Visible) {
                return;
            }
            // The delay keeps fast searches from flashing the indicator. After it, nothing is
            // shown if the request was cancelled, the local search has finished, or HideBusyWindow
            // cleared the field meanwhile.
            await Task.Delay(250);
            if (request.IsCancelled || request.LocalSearchDone || _busyWindow == null) {
                return;
            }
            // An open dropdown is closed so the indicator replaces stale results instead of
            // sitting next to them.
            if (IsDropDownOpen) {
                CloseResults();
            }
            _busyWindow.Show();
        }

        /// <summary>
        /// Static, so it is shared by every SearchBox. Windows are added when created and removed
        /// when disposed.
        /// </summary>
        private static List<SearchResultsWindow> _openWindows = new List<SearchResultsWindow>();

        /// <summary>
        /// Phases passed to UpdateStatus; only Done removes the in-progress suffix from the status
        /// text.
        /// </summary>
        private enum SearchPhase {
            Local = 0,
            Server = 1,
            Archive = 2,
            Other = 3,
            Done = 4,
        }

        /// <summary>
        /// Full mode adds section headers, the server and archive stages, and commit on a single
        /// click. In Normal mode, an owner is left out of its own results.
        /// </summary>
        public enum SearchMode {
            Normal = 0,
            Full = 1,
        }
    }
}
