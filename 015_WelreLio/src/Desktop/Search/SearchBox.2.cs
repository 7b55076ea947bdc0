/*
 * Runs a staged search from a text box and shows the hits in a popup ResultsList that it creates
 * on demand and rebuilds as each stage finishes. When quick commands are on, StartSearch lists
 * command and content matches in one pass. Otherwise it runs a thought quick search, followed in
 * Global mode by a note search and an attachment search. Each stage runs on a worker task, is
 * dropped if the request was cancelled, is filtered by the nearby or selection limit and then
 * merged into the list. Result ids and names gathered along the way feed selection tracking. The
 * selection is a single item, or in multi-select mode (ContextThoughtId set) the names written
 * between ';' separators in the query text. A progress window appears only when the quick stage
 * takes longer than 250 ms, and a static list records every open ResultsList across all boxes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Controls;
using WelreLio.Client;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Desktop.Editing;
using Xwt;

namespace WelreLio.Desktop.Search {
    /// <summary>
    /// Owns at most one ResultsList at a time in resultsList, and keeps the per-search counters and
    /// id lists that StartSearch resets and fills stage by stage.
    /// </summary>
    public sealed class SearchBox : SearchBoxShared {
        /// <summary>
        /// Source of the Brain used for every lookup, activation and search in this class.
        /// </summary>
        private readonly SearchHost host;
        /// <summary>
        /// Null until ShowResults first needs a popup; it is set back to null only by
        /// OnResultsListDisposed, so code that disposes it must not null it itself.
        /// </summary>
        private ResultsList resultsList;
        /// <summary>
        /// limitToNearby and limitToSelection are kept mutually exclusive by the toggle handlers,
        /// which turn the other limit off when one is switched on.
        /// </summary>
        private bool limitToNearby;
        private bool limitToSelection;
        /// <summary>
        /// Number of real result rows shown so far in the current search, excluding headers and
        /// action rows; UpdateCountLabel displays it.
        /// </summary>
        private int resultCount;
        private int commandCount;
        private int contentCount;
        /// <summary>
        /// Ids a result must have to pass ApplyFilter; null means no filtering. It is recomputed at
        /// the start of every non-command search.
        /// </summary>
        private HashSet<Guid> filterIds;
        private HBox filterBar;
        private SearchFilterLabel filterLabel;
        private Label countLabel;
        private CheckBox nearbyToggle;
        private CheckBox selectionToggle;
        private SearchProgressWindow progressWindow;
        /// <summary>
        /// The boolean options below are fixed by the constructor and decide which rows, bars and
        /// behaviours the box offers.
        /// </summary>
        private bool allowActions;
        private bool autoSelectFirst;
        private bool showCount;
        private bool showToggles;
        private bool showFilterMenu;
        private bool showCreate;
        private bool showOpenUrl;
        private bool showQuickCommands;
        private bool compactResults;
        /// <summary>
        /// Extra height added to the popup bounds; see the ExtraHeight setter for how changes reach
        /// an open list.
        /// </summary>
        private double extraHeight;
        private AttachmentReference selectedAttachment;
        private ContentSearch.ContentMatch selectedContentMatch;
        /// <summary>
        /// Raised by SelectActiveResult; handlers must read SelectedItems, SelectedAttachment and
        /// SelectedContentMatch during the call, because the selection is cleared right after it
        /// returns.
        /// </summary>
        public EventHandler ResultSelected;

        private Brain Brain {
            get {
                return host.Brain;
            }
        }

        /// <summary>
        /// The most recently opened ResultsList of any SearchBox that has not yet been disposed, or
        /// null when none is open.
        /// </summary>
        public static ResultsList CurrentResultsList {
            get {
                if (openResultsLists.Count > 0) {
                    return openResultsLists.Last();
                }
                return null;
            }
        }

        public bool IsLimitedToNearby {
            get {
                return limitToNearby;
            }
        }

        public SearchBoxMode Mode {
            get;
            private set;
        }

        public SearchFilter Filter {
            get;
            set;
        }

        public bool WideResults {
            get;
            set;
        }

        /// <summary>
        /// Setting this moves an open list by the change rather than the new value. For example,
        /// going from 10 to 30 passes 20 to UpdateWindowPosition; lists created later pick up the
        /// full value through GetResultsBounds.
        /// </summary>
        public double ExtraHeight {
            get {
                return extraHeight;
            }
            set {
                double previous = extraHeight;
                extraHeight = value;
                if (resultsList != null) {
                    resultsList.UpdateWindowPosition(extraHeight - previous);
                }
            }
        }

        public double ExtraWidth {
            get;
            set;
        }

        /// <summary>
        /// Multi-select mode is switched on only by assigning ContextThoughtId; clearing it returns
        /// the box to single selection.
        /// </summary>
        private bool IsMultiSelect {
            get {
                return ContextThoughtId.HasValue;
            }
        }

        public Guid? ContextThoughtId {
            get;
            set;
        }

        /// <summary>
        /// In single-select mode, only stored items whose Id is among the current search's thought
        /// or link results are returned, so picks from an earlier query drop out. In multi-select
        /// mode the selection is instead rebuilt from the names present in the query text.
        /// </summary>
        public List<SearchResult.SearchInfo> SelectedItems {
            get {
                if (!IsMultiSelect) {
                    return selectedItems.Where(item => {
                        return resultThoughtIds.Contains(item.Id) || resultLinkIds.Contains(item.Id);
                    }).ToList();
                }
                string remainingText;
                return GetSelectedItemsInText(out remainingText);
            }
            set {
                selectedItems = value;
            }
        }

        /// <summary>
        /// Finds which selected thoughts are still named in the query text. A name counts only
        /// when, skipping spaces, a ';' comes right before it and right after it. On a match the
        /// item is added and that occurrence is removed from the text, so two items with the same
        /// name each consume a separate occurrence. Non-thought items and thoughts whose name
        /// cannot be found are skipped, and remainingText returns the wrapped text after all
        /// removals.
        /// </summary>
        public List<SearchResult.SearchInfo> GetSelectedItemsInText(out string remainingText) {
            List<SearchResult.SearchInfo> found = new List<SearchResult.SearchInfo>();
            // The query is wrapped with a fixed prefix and suffix before scanning, so
            // remainingText includes them.
            string text = Decode("/", "K\u009CâIø") + QueryText + Decode("a", "c¶2\u000ES#z2]£5È)Ó\u0094\u0018(");
            foreach (SearchResult.SearchInfo item in selectedItems) {
                if (item.Type == EntityReference.EntityKind.Thought) {
                    string name = GetThoughtName(item.Id);
                    if (name != null) {
                        int start = 0;
                        // Tries each occurrence in turn. In a text such as "x;Alpha; Beta;", the
                        // name "Alpha" is found at 2 with ';' at 1 and ';' at 7, so it matches and
                        // the text becomes "x;; Beta;". An occurrence without a separator on both
                        // sides moves the search start one character on and keeps looking.
                        while (start < text.Length) {
                            int position = text.IndexOf(name, start);
                            if (position == -1) {
                                break;
                            }
                            int index;
                            bool separatorBefore = false;
                            index = position - 1;
                            // Walks left over spaces; any other character ends the walk without a
                            // separator, so "xAlpha;" does not match.
                            for (; index >= 0; index--) {
                                if (text[index] == ';') {
                                    separatorBefore = true;
                                    break;
                                }
                                if (text[index] != ' ') {
                                    break;
                                }
                            }
                            if (!separatorBefore) {
                                start = position + 1;
                            } else {
                                bool separatorAfter = false;
                                index = position + name.Length;
                                for (; index < text.Length; index++) {
                                    if (text[index] == ';') {
                                        separatorAfter = true;
                                        break;
                                    }
                                    if (text[index] != ' ') {
                                        break;
                                    }
                                }
                                if (!separatorAfter) {
                                    start = position + 1;
                                } else {
                                    found.Add(item);
                                    // Cutting the matched name out keeps a later item with the
                                    // same name from matching this occurrence again.
                                    text = text.Substring(0, position) + text.Substring(position + name.Length);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            remainingText = text;
            return found;
        }

        public AttachmentReference SelectedAttachment {
            get {
                return selectedAttachment;
            }
        }

        public ContentSearch.ContentMatch SelectedContentMatch {
            get {
                return selectedContentMatch;
            }
        }

        /// <summary>
        /// Returns the name cached by RecordResultIds for thoughts seen in this search. Otherwise
        /// it asks the Brain and returns the thought's NameForSearch, or null when the lookup
        /// fails. The fallback result is not added to the cache, so repeated calls query the Brain
        /// each time.
        /// </summary>
        public string GetThoughtName(Guid thoughtId) {
            if (thoughtNames.ContainsKey(thoughtId)) {
                return thoughtNames[thoughtId];
            }
            Log.Debug(LogMessage.Format(Decode("", "") + string.Format("{0}", thoughtId) + Decode("ù\u0089\u0089Î\u0081\u0094pLgpDsAfY\"820\r\u0003\u001E\u0001\u0017öÝõïê\u0089\u008CßÕ®£¦¸ºÄ\u009E\u0082Ùea}s~PGK\u0017ni", "Ü\u0010Î\u001E§Ë¯h"), Array.Empty<object>()), 207);
            if (Brain.GetThought(thoughtId).IsSuccess()) {
                Thought thought = Brain.GetThought(thoughtId).Thought;
                Log.Debug(LogMessage.Format(Decode("", "Îù\u0001ü;]ß\u0098ü") + string.Format("{0}", thoughtId) + Decode("", "¯ ¨¹¿ÖdªÒô/\r") + thought.NameForSearch, Array.Empty<object>()), 211);
                return thought.NameForSearch;
            }
            Log.Debug(LogMessage.Format(Decode("\u0014>,\0\u000F\u0007ZíçàýèÔ\u008BÔÖ²ç", "") + string.Format("{0}", thoughtId) + Decode("á®®¿±\u0081\u008FÜ", "88ùW\u008A1g_"), Array.Empty<object>()), 214);
            return null;
        }

        /// <summary>
        /// Leaves SelectedCalendarEvent and SelectedResult untouched; only the item list,
        /// attachment and content match are reset.
        /// </summary>
        public void ClearSelection() {
            selectedAttachment = null;
            selectedContentMatch = null;
            selectedItems.Clear();
        }

        /// <summary>
        /// In single-select mode any previous selection, including the attachment and content
        /// match, is cleared first. Items are de-duplicated by Id, so adding the same entity twice
        /// keeps one entry.
        /// </summary>
        private void AddSelectedItem(SearchResult.SearchInfo item) {
            if (!IsMultiSelect) {
                ClearSelection();
            }
            if (!selectedItems.Any(existing => {
                return existing.Id == item.Id;
            })) {
                selectedItems.Add(item);
            }
        }

        public CalendarEvent SelectedCalendarEvent {
            get;
            set;
        }

        public override bool ResultsListIsVisible {
            get {
                if (resultsList != null && resultsList.Visible) {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Depth passed to GetNeighborhoodIds when the nearby limit is on.
        /// </summary>
        private int neighborhoodDepth = 3;
        /// <summary>
        /// Ids of thought and link rows in the current search; SelectedItems and GetResultIds read
        /// them, and they may hold duplicates when stages return the same entity.
        /// </summary>
        private List<Guid> resultThoughtIds = new List<Guid>();
        /// <summary>
        /// Name cache used by GetThoughtName; it survives between searches and is emptied only by
        /// CloseResultsList.
        /// </summary>
        private Dictionary<Guid, string> thoughtNames = new Dictionary<Guid, string>();
        private List<Guid> resultLinkIds = new List<Guid>();
        private List<SearchResult.SearchInfo> selectedItems = new List<SearchResult.SearchInfo>();

        /// <summary>
        /// Stores the options and wires three handlers. Page keys are forwarded to an open list,
        /// and Return or keypad Enter commits the active result even when no list is open. A
        /// modifier change relabels the first row for the current create mode. Height changes move
        /// an open list.
        /// </summary>
        public SearchBox(SearchHost searchHost, SearchBoxMode mode, bool autoSelectFirst, bool allowActions, bool showCount, bool showToggles, bool showFilterMenu, bool showCreate, bool showOpenUrl, bool showQuickCommands, bool compactResults) {
            this.host = searchHost;
            this.Mode = mode;
            this.autoSelectFirst = autoSelectFirst;
            this.allowActions = allowActions;
            this.showCount = showCount;
            this.showToggles = showToggles;
            this.showFilterMenu = showFilterMenu;
            this.showCreate = showCreate;
            this.showOpenUrl = showOpenUrl;
            this.showQuickCommands = showQuickCommands;
            this.compactResults = compactResults;
            KeyPressed += (sender, e) => {
                if (e.Key == Key.PageDown && resultsList != null) {
                    resultsList.PageDown();
                    e.Handled = true;
                    return;
                }
                if (e.Key == Key.PageUp && resultsList != null) {
                    resultsList.PageUp();
                    e.Handled = true;
                    return;
                }
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    SelectActiveResult();
                    e.Handled = true;
                }
            };
            KeyboardState.ModifiersChanged += (sender, e) => {
                // Only acts when the first row is an ActionResult, which is the row StartSearch
                // inserts at index 0.
                if (this.showCreate && resultsList != null && resultsList.GetItem(0) is ActionResult) {
                    ActionResult action = resultsList.GetItem(0) as ActionResult;
                    CreateMode createMode = ThoughtCreation.GetCreateMode();
                    if (createMode == CreateMode.Child) {
                        action.Text = Localizer.GetText(Decode("\u009Bª·¯\u0087\u0083\u00A0\u009Cr}cb3gYWX4\"\u0001',\u000B\u000B\u001F", ""), 0, false);
                        return;
                    }
                    if (createMode == CreateMode.Parent) {
                        action.Text = Localizer.GetText(Decode("®`mayIzJEH(?|\u001A\u0012\u0002\u000F\u0001\u0019ÓëãýñÒ", ""), 0, false);
                        return;
                    }
                    if (createMode == CreateMode.Sibling) {
                        action.Text = Localizer.GetText(Decode("", "[<\\z\u0011_\u00021V3·-"), 0, false);
                        return;
                    }
                    if (createMode == CreateMode.Jump) {
                        action.Text = Localizer.GetText(Platform.IsMac ? Decode("ÄûÄÞÐÒ\u0093\u00AD¼£±\u0090Å±\u008Bdi{s^LB^]\u0017. 13\u0014\u0019", "") : Decode("\u0013\"/'?\u000B8\u0014\u000B\nêùºØÐÌÑÃÛ\u0086¤º¶\u0085¥\u008E\u0095²V", "3Ð\u0092©^¸¦Äèî¨s"), 0, false);
                        return;
                    }
                    // A create mode outside the four handled values throws, naming the mode in the
                    // message.
                    throw new Exception(Decode("vDT@O#. >\u0006I\u001C\u001E\u0010îÞööÀÜÆÙÓä", "\u0018]ü°5ô|\u0085Êw'") + string.Format("{0}", createMode));
                }
            };
            HeightChanged += OnHeightChanged;
        }

        /// <summary>
        /// Moves the list by the difference between the new height and the current height; for
        /// example, growing from 30 to 40 passes 10.
        /// </summary>
        private void OnHeightChanged(object sender, HeightChangedEventArgs e) {
            if (resultsList != null && resultsList.Visible) {
                resultsList.UpdateWindowPosition(e.NewHeight - ScreenBounds.Height);
            }
        }

        /// <summary>
        /// Sums the first four characters of key into one value. Each character of text is XORed
        /// with that value plus seven times its index, reduced modulo 255, so the output has the
        /// same length as text.
        /// </summary>
        private static string Decode(string text, string key) {
            char xorKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] work = text.ToCharArray();
            for (int index = 0; index < work.Length; index++) {
                work[index] = (char)(work[index] ^ ((xorKey + index * 7) % 255));
            }
            return new string(work);
        }

        /// <summary>
        /// SelectedResult is set only when the active row is an ActionResult; in that case the item
        /// selection is cleared so handlers see the action alone. The selection is cleared again
        /// after ResultSelected, so it does not carry over to the next commit.
        /// </summary>
        private void SelectActiveResult() {
            if (ActiveResult is ActionResult) {
                SelectedResult = ActiveResult;
            } else {
                SelectedResult = null;
            }
            if (SelectedResult != null) {
                ClearSelection();
            }
            ResultSelected?.Invoke(this, EventArgs.Empty);
            ClearSelection();
        }

        /// <summary>
        /// Returns the text the base class should search, or null to skip searching.
        /// </summary>
        protected override string ProcessQuery(string query) {
            Guid id;
            if (IsMultiSelect) {
                // In multi-select mode only the part after the last ';' is searched. For example,
                // "Alpha; Be" searches " Be", keeping its leading space.
                int separatorIndex = query.LastIndexOf(';');
                if (separatorIndex != -1) {
                    query = query.Substring(separatorIndex + 1);
                }
            }
            // An empty query closes the list and progress window only in single-select mode; in
            // multi-select mode the list stays so further names can be picked.
            if (query == "") {
                if (!IsMultiSelect) {
                    CloseResultsList();
                    CloseProgressWindow();
                }
                return null;
            }
            // Text that parses as a Guid is treated as a direct jump. The id is tried as a thought
            // first and then as a link, and a hit is activated and ends the search. A Guid that
            // matches neither posts a notice but still falls through to a normal text search.
            if (Guid.TryParse(query, out id)) {
                SearchResult.SearchInfo found = null;
                SearchResult.SearchInfo asThought = new SearchResult.SearchInfo(id, EntityReference.EntityKind.Thought, SearchResult.Source.Unspecified);
                SearchResult.SearchInfo asLink = new SearchResult.SearchInfo(id, EntityReference.EntityKind.Link, SearchResult.Source.Unspecified);
                if (host.Brain.Contains(asThought)) {
                    found = asThought;
                } else if (host.Brain.Contains(asLink)) {
                    found = asLink;
                }
                if (found != null) {
                    try {
                        host.Brain.Activate(found);
                        DesktopApp.Notifications.Post(Notification.Create(Localizer.GetText(Decode("ÅøÅÙÑÑ\u0092¢½\u00A0°\u0097Ä°\u009BtnxthFNsAv\"", "§\u0087Q\u0016?ÇIT"), 0, false), host.Brain.Name, Notification.Kind.Info, NotificationIcon.None));
                    } catch (EntityNotFoundException) {
                        DesktopApp.Notifications.Post(Notification.Create(Localizer.GetText(Decode("", "¤^lä«{"), 0, false), host.Brain.Name, Notification.Kind.Info, NotificationIcon.None));
                    }
                    EndSearch();
                    return null;
                }
                DesktopApp.Notifications.Post(Notification.Create(Localizer.GetText(Decode("\u0016)2(\u0002\0=\u0013\u000Eñçæ·éÃàÚÈ\u0085¥¤¶»", ""), 0, false), host.Brain.Name, Notification.Kind.Info, NotificationIcon.None));
            }
            return query;
        }

        protected override void OnDismiss() {
            CloseResultsList();
            CloseProgressWindow();
        }

        /// <summary>
        /// Resets the per-search state and disposes the list. resultsList is cleared by
        /// OnResultsListDisposed through the Disposed subscription, not here.
        /// </summary>
        protected override void ClearResults() {
            resultCount = 0;
            commandCount = 0;
            contentCount = 0;
            resultThoughtIds.Clear();
            resultLinkIds.Clear();
            resultsList?.Dispose();
        }

        /// <summary>
        /// Each stage awaits a worker task and then updates the UI. A cancellation check after
        /// every await drops stale results once a newer request has started. Any exception that
        /// escapes a stage is reported through UiHelpers.ReportError instead of propagating.
        /// </summary>
        protected override async Task StartSearch(SearchRequest request) {
            try {
                resultCount = 0;
                commandCount = 0;
                contentCount = 0;
                resultThoughtIds.Clear();
                resultLinkIds.Clear();
                // Not awaited; the progress window decides on its own, after a delay, whether it
                // still needs to appear.
                _ = ShowProgressWindowAsync(request);
                List<SearchResultItem> items = new List<SearchResultItem>();
                // Command mode lists command matches and content matches under two headers and
                // returns without the nearby or selection filter, without recording result ids and
                // without a filter bar.
                if (showQuickCommands && request.UseQuickSearch) {
                    List<SearchResultItem> commands = new List<SearchResultItem>();
                    List<SearchResultItem> contents = new List<SearchResultItem>();
                    // Both lists are filled inside the worker; if either search or conversion
                    // throws, the error is logged and the lists keep whatever was added, possibly
                    // nothing.
                    await Task.Run(() => {
                        try {
                            List<SearchMatch> commandMatches = SearchActions.FindCommands(request.Query);
                            List<ContentSearch.ContentMatch> contentMatches = ContentSearch.FindMatches(request.Query);
                            try {
                                List<SearchResultItem> commandItems = ToResultItems(commandMatches, true);
                                List<SearchResultItem> contentItems = ToContentResultItems(contentMatches, true);
                                commands.AddRange(commandItems);
                                contents.AddRange(contentItems);
                            } catch (Exception innerException) {
                                Log.Error(LogMessage.Format(Decode("", "\u007F»T<¢Xo:ô\\)·_"), new object[]{innerException}), 428);
                            }
                        } catch (Exception ex) {
                            string message = Decode("\u0018\u001C\u0008\u0017\tôîáû¼ÊÄ\u0091Ï×¯¡±û\u0086\u0086\u0099\u0099\u0099&n{vOH^SMe-=>A\u0018\u001D\u0013\u001Báù÷÷ÃÂÝ\u0095Ï¦«£»·ÜÍ", "\u0012ñóeØÂ»N\u0086");
                            Log.Error(LogMessage.Format(message + (ex != null ? ex.ToString() : null), Array.Empty<object>()), 431);
                        }
                    });
                    commandCount = commands.Count;
                    contentCount = contents.Count;
                    resultCount = commandCount + contentCount;
                    SearchResultItem commandsHeader = new SearchResultItem(ItemKeys.Empty, ItemKind.Header, ItemGroup.Header, MatchKind.None);
                    SearchResultItem contentsHeader = new SearchResultItem(ItemKeys.Empty, ItemKind.Header, ItemGroup.Header, MatchKind.None);
                    // A count of exactly 1 uses fixed singular text; any other count, including 0,
                    // is formatted into the plural text. Both headers are added even when their
                    // section is empty.
                    if (commandCount == 1) {
                        commandsHeader.HeaderText = Localizer.GetText(Decode("", "§îdIÒ"), 0, false);
                    } else {
                        commandsHeader.HeaderText = Localizer.GetText(Decode("", "(:®'~\r@"), new string[]{commandCount.ToString(Decode("þ§", "\u0085«zäE\u009D8XÛe¡É"))});
                    }
                    if (contentCount == 1) {
                        contentsHeader.HeaderText = Localizer.GetText(Decode("é¤©½µµ¶\u008E\u0081\u008Cm|!YsA{@\\&\"<02\0\u000F<\u0019\u000Båå", "'TëSu\u00A0¤"), 0, false);
                    } else {
                        contentsHeader.HeaderText = Localizer.GetText(Decode(">\u0011\u001AðêøÅûÖÙßÎï\u0098½³»\u0081\u0099\u0097\u0097bmBwiGCWJ", ""), new string[]{contentCount.ToString(Decode("\u008BÜ", "[\u001CU\u0019(§ûhð"))});
                    }
                    items.Insert(0, commandsHeader);
                    items.AddRange(commands);
                    items.Add(contentsHeader);
                    items.AddRange(contents);
                    ShowResults(items, true);
                    UpdateCountLabel(SearchStage.Done);
                    if (resultCount > 0 && autoSelectFirst) {
                        resultsList?.SelectFirstItem();
                    }
                    return;
                }
                // The filter set is computed on the calling thread before the worker runs. Nearby
                // takes the neighbourhood of the active thought to neighborhoodDepth, and
                // selection copies the current selected ids into a new set so later selection
                // changes do not alter this search.
                if (limitToNearby) {
                    filterIds = Brain.GetNeighborhoodIds(Brain.ActiveThought.Id, true, false, false, false, true, true, true, neighborhoodDepth);
                } else if (limitToSelection) {
                    filterIds = new HashSet<Guid>();
                    filterIds.UnionWith(Brain.SelectedThoughtIds);
                } else {
                    filterIds = null;
                }
                bool isUrl = TextUtilities.IsUrl(request.Query, false);
                bool listShown = false;
                // The single '&' evaluates both operands, which gives the same result here as
                // '&&'. The open-URL row is shown at once, before the thought search finishes.
                if (showOpenUrl & isUrl) {
                    SearchResultItem openUrlItem = new SearchResultItem(ItemKeys.Empty, ItemKind.Action, ItemGroup.OpenUrl, MatchKind.None);
                    openUrlItem.HeaderText = Localizer.GetText(Decode("ùÔÙÍ¥¥\u0086¾\u0091\u009C\u009C\u0083ÐOcg~P]eER", ""), new string[]{request.Query});
                    items.Insert(0, openUrlItem);
                    ShowResults(items, false);
                    listShown = true;
                }
                // Shared across the three stages so auto-selection of the first result happens at
                // most once per search.
                bool firstSelected = false;
                List<SearchResultItem> thoughtResults = new List<SearchResultItem>();
                await Task.Run(() => {
                    try {
                        RunQuickSearch(request, thoughtResults);
                    } catch (Exception ex) {
                        string message = Decode("ÓåÇÎÂÍ©¨\u00A0õµ\u008DÊ\u0086\u0090ikk5xLC__\u001F\", :\0\u0008\u0003\u0012^öéòèÂÀ\u0095\u0096", "\u0091ÍCó'");
                        Log.Error(LogMessage.Format(message + (ex != null ? ex.ToString() : null), Array.Empty<object>()), 493);
                    }
                });
                if (request.IsCancelled) {
                    return;
                }
                // The create row is offered only when no open-URL row took the first slot, and it
                // is shown before any thought results arrive.
                if (showCreate && !listShown) {
                    SearchResultItem createItem = new SearchResultItem(ItemKeys.Empty, ItemKind.Action, ItemGroup.Create, MatchKind.None);
                    createItem.HeaderText = Localizer.GetText(Platform.IsMac ? Decode("", "\u0099³Ö\u0005@ú") : Decode("[jwoGC`\\32\"!r \u0018\u0014\u0019\u000BãÎüòÎÍýÖÝ\u008A\u009F", "¾õ\u000EEégÏ#¢m\u00ADÅ "), 0, false);
                    items.Insert(0, createItem);
                    ShowResults(items, false);
                    listShown = true;
                }
                // items now holds only the filtered thought rows; resultCount is their count, so
                // headers and action rows are never counted.
                items = ApplyFilter(thoughtResults);
                resultCount = items.Count;
                RecordResultIds(items);
                // In Picker mode the thought rows appear without a header.
                if (Mode == SearchBoxMode.Global && items.Count > 0) {
                    SearchResultItem thoughtsHeader = new SearchResultItem(ItemKeys.Empty, ItemKind.Header, ItemGroup.Header, MatchKind.None);
                    thoughtsHeader.HeaderText = Localizer.GetText(Decode("", "xëxqYDÈvY.\u001F\u0093"), 0, false);
                    items.Insert(0, thoughtsHeader);
                }
                // If neither action row showed the list yet, this creates it; otherwise the rows
                // are passed to the existing list through UpdateResults.
                if (!listShown) {
                    ShowResults(items, false);
                } else {
                    UpdateResults(items, -1);
                }
                if (resultCount > 0 && autoSelectFirst && !firstSelected) {
                    firstSelected = true;
                    resultsList?.SelectFirstResult();
                }
                // Picker mode stops after the thought stage, and so does a request cancelled while
                // the rows were being shown.
                if (request.IsCancelled || Mode != SearchBoxMode.Global) {
                    return;
                }
                // The non-Done stage makes the count label carry an in-progress suffix while notes
                // are searched.
                UpdateCountLabel(SearchStage.Notes);
                List<SearchResultItem> noteResults = new List<SearchResultItem>();
                await Task.Run(() => {
                    try {
                        RunSearch(request, noteResults, true, false);
                    } catch (Exception ex) {
                        string message = Decode("", "");
                        Log.Error(LogMessage.Format(message + (ex != null ? ex.ToString() : null), Array.Empty<object>()), 540);
                    }
                });
                if (request.IsCancelled) {
                    return;
                }
                items = ApplyFilter(noteResults);
                // Counts accumulate across stages, so the label shows the running total of
                // thoughts, notes and attachments.
                resultCount = resultCount + items.Count;
                RecordResultIds(items);
                if (items.Count > 0) {
                    SearchResultItem notesHeader = new SearchResultItem(ItemKeys.Empty, ItemKind.Header, ItemGroup.Header, MatchKind.None);
                    notesHeader.HeaderText = Localizer.GetText(Decode("qLQE]-\u001E6)\u0014\u0004\u001BX3ëÿ÷êáÉÊôÈ·«²°²\u0083\u0083\u0080\u0088", "ð;=¸oÓåO"), 0, false);
                    items.Insert(0, notesHeader);
                }
                UpdateResults(items, -1);
                if (resultCount > 0 && autoSelectFirst && !firstSelected) {
                    firstSelected = true;
                    resultsList?.SelectFirstResult();
                }
                // The attachment stage repeats the note stage with the other RunSearch flag set.
                UpdateCountLabel(SearchStage.Attachments);
                List<SearchResultItem> attachmentResults = new List<SearchResultItem>();
                await Task.Run(() => {
                    try {
                        RunSearch(request, attachmentResults, false, true);
                    } catch (Exception ex) {
                        string message = Decode("ÑãÁÌÀÃ×ª¢ó³\u008FÈ\u0098\u009E\u0094ii3~NAAQ\u001D!3&<\u0012\t\u000F\u0019\\âþåùüÎÀÑÕ¶é£²¿\u0097\u008F\u009BÀ\"", "\"$Ì\u0081¢\u0080");
                        Log.Error(LogMessage.Format(message + (ex != null ? ex.ToString() : null), Array.Empty<object>()), 569);
                    }
                });
                if (request.IsCancelled) {
                    return;
                }
                items = ApplyFilter(attachmentResults);
                resultCount = resultCount + items.Count;
                RecordResultIds(items);
                if (items.Count > 0) {
                    SearchResultItem attachmentsHeader = new SearchResultItem(ItemKeys.Empty, ItemKind.Header, ItemGroup.Header, MatchKind.None);
                    attachmentsHeader.HeaderText = Localizer.GetText(Decode("", "áä\u0012ê-È"), 0, false);
                    items.Insert(0, attachmentsHeader);
                }
                UpdateResults(items, -1);
                if (resultCount > 0 && autoSelectFirst && !firstSelected) {
                    firstSelected = true;
                    resultsList?.SelectFirstResult();
                }
                UpdateCountLabel(SearchStage.Done);
                // Clears a pending select request after the final stage so it cannot fire on a
                // later, unrelated update.
                SelectWhenReady = false;
            } catch (Exception ex) {
                UiHelpers.ReportError(Decode("", ""), ex, false);
            }
        }

        /// <summary>
        /// Returns the input list itself when no filter is active; otherwise it returns a new list
        /// of rows whose Id is in filterIds, in their original order.
        /// </summary>
        private List<SearchResultItem> ApplyFilter(List<SearchResultItem> items) {
            if (filterIds == null) {
                return items;
            }
            List<SearchResultItem> filtered = new List<SearchResultItem>();
            foreach (SearchResultItem item in items) {
                if (filterIds.Contains(item.Id)) {
                    filtered.Add(item);
                }
            }
            return filtered;
        }

        /// <summary>
        /// Thought rows add their Id and overwrite any cached name; link rows add only their Id.
        /// Other row kinds are ignored, so calendar events and commands never count as selectable
        /// results.
        /// </summary>
        private void RecordResultIds(List<SearchResultItem> items) {
            foreach (SearchResultItem item in items) {
                if (item.ItemKind == ItemKind.Thought) {
                    resultThoughtIds.Add(item.Id);
                    if (!thoughtNames.ContainsKey(item.Id)) {
                        thoughtNames.Add(item.Id, item.Name);
                    } else {
                        thoughtNames[item.Id] = item.Name;
                    }
                } else if (item.ItemKind == ItemKind.Link) {
                    resultLinkIds.Add(item.Id);
                }
            }
        }

        /// <summary>
        /// Combines the requested id groups in order: thoughts, then links, then both endpoints of
        /// each result link. An endpoint that is also a result thought appears twice.
        /// </summary>
        public List<Guid> GetResultIds(bool includeThoughts, bool includeLinks, bool includeLinkEnds) {
            List<Guid> ids = new List<Guid>();
            if (includeThoughts) {
                ids.AddRange(resultThoughtIds);
            }
            if (includeLinks) {
                ids.AddRange(resultLinkIds);
            }
            if (includeLinkEnds) {
                foreach (Link link in host.Brain.GetLinks(resultLinkIds).Links) {
                    ids.Add(link.ThoughtIdA);
                    ids.Add(link.ThoughtIdB);
                }
            }
            return ids;
        }

        /// <summary>
        /// Runs on a worker task. QuickSearchDone is set as soon as the Brain returns, which stops
        /// the delayed progress window from appearing. Each log entry records the elapsed time
        /// since the stopwatch started, and a cancelled request adds nothing to results.
        /// </summary>
        private void RunQuickSearch(SearchRequest request, List<SearchResultItem> results) {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            List<SearchMatch> matches = Brain.QuickSearch(request.Query, Filter);
            Log.Info(LogMessage.Format(Decode("\u0005'\u000B7)\u0005\t\u0013\nåÔëôîÀÂ\u0091\u009FÄö°óû\u0085\u0086\u0084×\u008Cc~awVZ\u0010^Pe7b'", "\u001E\t8á´?/"), new object[]{request.SearchNumber, stopwatch.ElapsedMilliseconds}), 655);
            request.QuickSearchDone = true;
            if (request.IsCancelled) {
                Log.Info(LogMessage.Format(Decode("ÎþÜþÒÌÖÚ±¬\u0083²¿\u0097\u008F\u009BÚ%r j9\u0005ORT\"-#:8\0K\u0013\u001Fôâüµç\u0092×\u0091ÙËæý", "Õ\rg@ËS¢µok&Æ"), new object[]{request.SearchNumber, stopwatch.ElapsedMilliseconds}), 658);
                return;
            }
            Log.Info(LogMessage.Format(Decode("]OcOA]!+\"=\u000C\u0003\u000C\u0006\u0018ê©·ì®Ø\u008B\u0093Þ¨»®»¿\u008D\u008C\u0087\u0098umk6tJ\u000BI\u0008=", ""), new object[]{request.SearchNumber, stopwatch.ElapsedMilliseconds}), 662);
            results.AddRange(ToResultItems(matches, false));
            Log.Info(LogMessage.Format(Decode("", "ùN^ð\u0083Z"), new object[]{request.SearchNumber, stopwatch.ElapsedMilliseconds}), 664);
        }

        /// <summary>
        /// Produces nothing when the index is not ready, so that stage adds no rows. Before
        /// searching, the query loses a two-character marker at its end and another at its start
        /// when present.
        /// </summary>
        private void RunSearch(SearchRequest request, List<SearchResultItem> results, bool includeNotes, bool includeAttachments) {
            if (!DesktopApp.Index.IsReady) {
                Log.Info(LogMessage.Format(Decode("", ""), Array.Empty<object>()), 669);
                return;
            }
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            string query = request.Query;
            if (query.EndsWith(Decode(")=", "(w\u009AÎ\u000BéØã\u0097"))) {
                query = query.Substring(0, query.Length - 2);
            }
            if (query.StartsWith(Decode("?9", "l\u0005^Bc\u0081"))) {
                query = query.Substring(2);
            }
            query = query.Replace(Decode("", "\u009Aê®ì\u00ADf\u001D"), Decode("Z", "Â±v\u008Fl\u0096Ð"));
            List<SearchMatch> matches = Brain.Search(query, includeNotes, includeAttachments);
            // As in RunQuickSearch, results are discarded when the request was cancelled while the
            // Brain searched.
            Log.Info(LogMessage.Format(Decode("èÜûµ¼®µµ\u0089\u008E\u009C\u008DRmnd~L\u000B\u0015Bp:iu;\u000C\u001EQ\u0019\u000Bòì÷óÏÌÞÃÍå¥½ú\u009AÙ\u0092", "ãN-M|\u0097bzZ"), new object[]{request.SearchNumber, stopwatch.ElapsedMilliseconds}), 685);
            if (request.IsCancelled) {
                Log.Info(LogMessage.Format(Decode("/\u001D8ôóïöôÎÏßÌì£¬¦¸\u008AÉ×\u008CÎ{*4xCGSRR))7z\0\u000E\u001B\u0013\u000F¤ð£ä\u0080ÆÚ\u0095\u008E", ""), new object[]{request.SearchNumber, stopwatch.ElapsedMilliseconds}), 687);
                return;
            }
            // A conversion failure is logged and leaves results empty for this stage, so the later
            // stages still run.
            try {
                List<SearchResultItem> items = ToResultItems(matches, false);
                results.AddRange(items);
            } catch (Exception ex) {
                Log.Error(LogMessage.Format(Decode("", "Ò¦ÕòÞl\u0080\u0090fB"), new object[]{ex}), 694);
            }
            Log.Info(LogMessage.Format(Decode("äÀÞÞÍ\u00AD©·ú¥\u0087®\u0082\u0089do{wDF[eX%911@@\u0015E\u0001¤ªøö¿Ý\u009CÉ", "p\u0081áÎC·"), new object[]{request.SearchNumber, stopwatch.ElapsedMilliseconds}), 696);
        }

        /// <summary>
        /// Converts matches in order from a copy of the list. Matches with no entity become command
        /// rows only when includeUnbound is set, with the detail appended after a separator if
        /// there is one. Entities become link, calendar-event or thought rows; a non-thought entity
        /// that is none of these keeps only match.EntityId. In Picker mode with a context thought,
        /// the row for that thought is dropped.
        /// </summary>
        public List<SearchResultItem> ToResultItems(List<SearchMatch> matches, bool includeUnbound = false) {
            List<SearchResultItem> items = new List<SearchResultItem>();
            foreach (SearchMatch match in matches.ToArray()) {
                SearchResultItem item;
                if (match.Entity == null) {
                    if (includeUnbound) {
                        item = new SearchResultItem(ItemKeys.Empty, ItemKind.Command, ItemGroup.Results, match.MatchKind);
                        item.Icon = match.Icon;
                        // For example, a match named N with detail D is shown as N followed by
                        // SearchMatch.NameSeparator and D; with no detail, only N.
                        item.Name = string.IsNullOrEmpty(match.Detail) ? match.Name : string.Concat(match.Name, SearchMatch.NameSeparator, match.Detail);
                        items.Add(item);
                    }
                } else {
                    if (match.Entity.SearchableEntityType == SearchableEntityType.Link) {
                        item = new SearchResultItem(ItemKeys.Empty, ItemKind.Link, ItemGroup.Results, match.MatchKind);
                        item.Name = match.Name;
                        item.Id = match.Entity.Id;
                        Link link = (Link)match.Entity;
                        if (link.Color.HasValue) {
                            item.LinkColor = UiHelpers.ToXwtColor(link.Color.Value);
                        }
                    } else if (match.Entity.SearchableEntityType == SearchableEntityType.CalendarEvent) {
                        CalendarEvent calendarEvent = (CalendarEvent)match.Entity;
                        item = new SearchResultItem(ItemKeys.Empty, ItemKind.CalendarEvent, ItemGroup.Results, match.MatchKind);
                        item.Name = match.Name;
                        // The event's source entity name is appended after a separator, or used
                        // alone when the match has an empty name.
                        if (calendarEvent.SourceId.HasValue) {
                            string sourceName = Brain.GetDisplayName(new SearchResult.SearchInfo(calendarEvent.SourceId.Value, calendarEvent.SourceType, SearchResult.Source.Unspecified)).Item;
                            if (item.Name.Length > 0) {
                                item.Name = string.Concat(item.Name, SearchMatch.NameSeparator, sourceName);
                            } else {
                                item.Name = sourceName;
                            }
                        }
                        item.Id = match.Entity.Id;
                        item.EventColor = calendarEvent.Color.HasValue ? UiHelpers.ToXwtColor(calendarEvent.Color.Value) : Theme.DefaultEventColor;
                    } else {
                        item = new SearchResultItem(ItemKeys.Empty, ItemKind.Thought, ItemGroup.Results, match.MatchKind);
                        item.Name = match.Name;
                        Thought thought = match.Entity as Thought;
                        if (thought != null) {
                            item.Id = thought.Id;
                            // The thought is loaded before its colours, type, forgotten flag and
                            // kind are read for the row.
                            AppServices.Current.Store.Thoughts.EnsureLoaded(thought);
                            if (thought.ForegroundColor.HasValue) {
                                item.ForegroundColor = UiHelpers.ToXwtColor(thought.ForegroundColor.Value);
                            }
                            if (thought.BackgroundColor.HasValue) {
                                item.BackgroundColor = UiHelpers.ToXwtColor(thought.BackgroundColor.Value);
                            }
                            item.TypeName = thought.TypeInfo.Name;
                            if (thought.ForgottenDateTime.HasValue) {
                                item.IsForgotten = true;
                            }
                            item.Kind = thought.Kind;
                        } else {
                            item.Id = match.EntityId;
                        }
                    }
                    if (ContextThoughtId.HasValue && Mode == SearchBoxMode.Picker) {
                        if (item.Id == ContextThoughtId.Value) {
                            continue;
                        }
                    }
                    item.MatchedKeys = match.MatchedKeys;
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// Builds one content row per match in input order. The row name joins a localized kind
        /// label, the excerpt and the location with fixed separators, and the match is kept on the
        /// row for SelectedContentMatch. A kind outside the switch leaves kindName null, so the
        /// label is looked up from the prefix alone.
        /// </summary>
        public List<SearchResultItem> ToContentResultItems(List<ContentSearch.ContentMatch> matches, bool includeUnbound = false) {
            List<SearchResultItem> items = new List<SearchResultItem>();
            foreach (ContentSearch.ContentMatch match in matches.ToArray()) {
                SearchResultItem item = new SearchResultItem(ItemKeys.Empty, ItemKind.ContentMatch, ItemGroup.Results, MatchKind.Content);
                string kindLabel;
                string kindName = null;
                switch (match.Kind) {
                case ContentMatchKind.Note:
                    kindName = Decode("", "");
                    break;
                case ContentMatchKind.Attachment:
                    kindName = Decode("Ek}}UC^J", "\u009A÷Â±bËóð°");
                    break;
                case ContentMatchKind.AttachmentName:
                    kindName = Decode("8\u0012ðîáÜÄÎÚÚÎ", "¡,USó\u000BSØo®");
                    break;
                case ContentMatchKind.Url:
                    kindName = Decode("aTA]),&?", "");
                    break;
                case ContentMatchKind.Label:
                    kindName = Decode("&\u0005ðþôõ", "");
                    break;
                case ContentMatchKind.Other:
                    kindName = Decode("", "÷P\u0088\r\u0019Y×");
                    break;
                }
                kindLabel = Localizer.GetText(Decode("-\u0019\u0016\u0012êë½ÊÓÍÉÓÏ¡¥±¼\u0093É", "kv\n}è\u0093") + kindName, 0, false);
                item.Name = kindLabel + Decode("éî÷", "") + Localizer.GetText(Decode("bDUW-.~\u0007,\0\n\u0016\u0008äæìóî\u008A", "") + match.Excerpt, 0, false) + Decode("", "h\r\n£a°\u0085|ÁÃ") + Localizer.GetText(Decode("", "") + match.Location, 0, false);
                item.ContentMatch = match;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Closes the progress window first, and closes the list instead when the box itself is no
        /// longer shown. The list is created lazily with the current bounds, and a filter bar is
        /// built only on creation, when at least one bar option is on and withoutFilterBar is
        /// false.
        /// </summary>
        private void ShowResults(List<SearchResultItem> items, bool withoutFilterBar) {
            CloseProgressWindow();
            if (!SearchBoxVisibility.IsShown(this)) {
                CloseResultsList();
                return;
            }
            if (resultsList == null) {
                Widget filterBarWidget = null;
                Rectangle bounds;
                if (showFilterMenu || showToggles || showCount) {
                    if (!withoutFilterBar) {
                        filterBar = new HBox
                        {
                            Spacing = 5d,
                            MinHeight = 24d,
                            BackgroundColor = Platform.IsDarkMode ? Theme.FilterBarBackgroundDark : Theme.FilterBarBackgroundLight
                        };
                        if (showFilterMenu) {
                            filterLabel = new SearchFilterLabel(Decode("áÔ¦\u0088£¹¶\u0088Ã°\u009Epaewo\u0008dYZ%,#y\u001D\n\u0001\u001E\u001BïìÍãéÐÄÜ\u0097¡¤º¼³\u008D\u0099ß\u0088n`", "¸Ó\"\u0007v"), null)
                            {
                                MinWidth = 24d,
                                MinHeight = 24d,
                                IsButton = true
                            };
                            // On macOS the label stays drawn as pressed until the menu it opened
                            // is closed.
                            filterLabel.Clicked += (sender, e) => {
                                Menu menu = SearchActions.ShowFilterMenu(filterLabel);
                                if (Platform.IsMac) {
                                    filterLabel.IsPressed = true;
                                    menu.Closed += (menuSender, menuArgs) => {
                                        filterLabel.IsPressed = false;
                                    };
                                }
                            };
                            filterBar.PackEnd(filterLabel);
                        }
                        if (showCount) {
                            countLabel = new TextLabel
                            {
                                MarginLeft = 2d
                            };
                            filterBar.PackStart(countLabel);
                        }
                        if (showToggles) {
                            // Turning the selection limit on switches the nearby limit off through
                            // SetLimits, and the nearby toggle does the reverse, so at most one
                            // limit is active.
                            selectionToggle = new OnOffToggle(Localizer.GetText(Decode("", "Y¤2¹4À²÷\"s\u0095"), 0, false))
                            {
                                TooltipText = Localizer.GetText(Decode("ßöûÓËÇäØ·¾¾\u00ADÎ´\u008B\u0099\u0099g\u007F{vNh@YE", ""), 1, false),
                                State = limitToSelection ? CheckBoxState.On : CheckBoxState.Off,
                                CanGetFocus = false
                            };
                            selectionToggle.Toggled += (sender, e) => {
                                bool on = selectionToggle.State == CheckBoxState.On;
                                SetLimits(limitToNearby && !on, on);
                            };
                            nearbyToggle = new OnOffToggle(Localizer.GetText(Decode("", ""), 0, false))
                            {
                                TooltipText = Localizer.GetText(Decode("/æëãû÷ôÈÇÎ®½þ\u0094¶\u008C\u0080\u0097\u008Dc{tXpIU", "B~Äö0.NÓQÚúý70\u008F"), 1, false),
                                State = limitToNearby ? CheckBoxState.On : CheckBoxState.Off,
                                CanGetFocus = false
                            };
                            nearbyToggle.Toggled += (sender, e) => {
                                bool on = nearbyToggle.State == CheckBoxState.On;
                                SetLimits(on, limitToSelection && !on);
                            };
                            VBox toggleBox = new VBox
                            {
                                ExpandVertical = false,
                                VerticalPlacement = WidgetPlacement.Center
                            };
                            toggleBox.PackStart(nearbyToggle);
                            filterBar.PackEnd(toggleBox);
                            toggleBox = new VBox
                            {
                                ExpandVertical = false,
                                VerticalPlacement = WidgetPlacement.Center
                            };
                            toggleBox.PackStart(selectionToggle);
                            filterBar.PackEnd(toggleBox);
                        }
                        filterBarWidget = filterBar;
                    }
                }
                bounds = GetResultsBounds();
                resultsList = new ResultsList(this, host.ShowDetails, compactResults, bounds, ParentWindow, Brain, filterBarWidget, Mode == SearchBoxMode.Global);
                resultsList.Owner = this;
                resultsList.ActiveItemChanged += OnActiveItemChanged;
                resultsList.Disposed += OnResultsListDisposed;
                resultsList.AllowActions = allowActions;
                // Registered globally so CurrentResultsList can find it; OnResultsListDisposed
                // removes it again.
                openResultsLists.Add(resultsList);
            }
            // An empty result set closes the list unless a filter bar exists, so the toggles stay
            // reachable when a limit filters everything out.
            if (items.Count == 0 && filterBar == null) {
                CloseResultsList();
                return;
            }
            UpdateFilterCount();
            bool shown = resultsList.ShowItems(items);
            // Focus returns to the box only when ShowItems reports the list as shown, so typing
            // continues in the entry.
            if (autoSelectFirst) {
                resultsList.SelectFirstItem();
            }
            if (shown) {
                SetFocus();
            }
        }

        /// <summary>
        /// Hides the selection toggle while nothing is selected in the Brain, and drops an active
        /// selection limit in that case, which restarts the search.
        /// </summary>
        public void UpdateFilterCount() {
            if (selectionToggle != null) {
                selectionToggle.Visible = Brain.SelectedThoughtIds.Count > 0;
                if (!selectionToggle.Visible && limitToSelection) {
                    SetLimits(limitToNearby, false);
                }
            }
        }

        /// <summary>
        /// Returns early when nothing changes, so repeated calls with the same values are harmless.
        /// Otherwise it syncs both toggles and restarts the search. It dereferences both toggles,
        /// which exist only when the filter bar was built with toggles.
        /// </summary>
        private void SetLimits(bool nearby, bool selection) {
            if (limitToNearby == nearby && limitToSelection == selection) {
                return;
            }
            limitToNearby = nearby;
            limitToSelection = selection;
            nearbyToggle.State = limitToNearby ? CheckBoxState.On : CheckBoxState.Off;
            selectionToggle.State = limitToSelection ? CheckBoxState.On : CheckBoxState.Off;
            RestartSearch(null);
        }

        /// <summary>
        /// Only flips the toggle; the limit itself changes through the toggle's Toggled handler and
        /// SetLimits. It needs the toggles to exist.
        /// </summary>
        public void InvertNearbyToggle() {
            nearbyToggle.State = limitToNearby ? CheckBoxState.Off : CheckBoxState.On;
        }

        /// <summary>
        /// First honours a pending select request once any results exist, committing the active
        /// row. It then writes the count, with a fixed singular text for 1 and a formatted text
        /// otherwise. Every stage except Done adds an in-progress suffix.
        /// </summary>
        private void UpdateCountLabel(SearchStage stage) {
            if (resultCount > 0 && SelectWhenReady) {
                SelectWhenReady = false;
                SelectActiveResult();
            }
            string suffix = stage == SearchStage.Done ? "" : Decode("\u008D", "\u0085(Õ*y\\ï\u000E_") + Localizer.GetText(Decode("§\u009EbxrpMC^AW6g\u00168+\u000B\u0008 \u0015Çéý", "&Ö:½\u009Cc"), 0, false) + Decode("\u0098\u0093ê", "");
            if (countLabel != null) {
                string text;
                if (resultCount == 1) {
                    text = Localizer.GetText(Decode("", "ÞNÏiÅD\u0018\u0094iíß\u0086øc°\""), 0, false) + suffix;
                } else {
                    text = Localizer.GetText(Decode("^qzPJXe[69?.O%\u000E\u0002\u001Eìîá", "pQðZ+µ\u0098"), new string[]{resultCount.ToString(Decode("Þ\u0087", "X%Æl#\u009F;"))}) + suffix;
                }
                countLabel.Text = text;
            }
        }

        /// <summary>
        /// Falls back to ShowResults when the list has been closed or never created, for example if
        /// it was disposed between stages.
        /// </summary>
        private void UpdateResults(List<SearchResultItem> items, int selectedIndex) {
            if (resultsList == null) {
                ShowResults(items, false);
                return;
            }
            resultsList.UpdateItems(items, selectedIndex);
        }

        /// <summary>
        /// Starts from the box's screen rectangle. Wide mode shifts it left by 1.5 widths and
        /// widens it 2.5 times, so the right edges still line up; for X 500 and width 200 it
        /// becomes X 200, width 500, right edge 700. ExtraWidth and ExtraHeight are added last.
        /// </summary>
        private Rectangle GetResultsBounds() {
            Rectangle bounds = DesktopApp.Geometry.GetScreenBounds(this);
            if (WideResults) {
                bounds.X -= bounds.Width * 1.5;
                bounds.Width *= 2.5;
            }
            bounds.Width += ExtraWidth;
            bounds.Height += ExtraHeight;
            return bounds;
        }

        /// <summary>
        /// Setting the field to null also cancels a pending delayed show, because
        /// ShowProgressWindowAsync checks the field after its delay.
        /// </summary>
        private void CloseProgressWindow() {
            if (progressWindow != null) {
                if (!progressWindow.IsDisposed) {
                    progressWindow.Hide();
                    progressWindow.Dispose();
                }
                progressWindow = null;
            }
        }

        /// <summary>
        /// Tracks the row last reported by the list, headers included; SelectActiveResult reads it.
        /// </summary>
        public ResultsListItem ActiveResult {
            get;
            private set;
        }

        public ResultsListItem SelectedResult {
            get;
            private set;
        }

        /// <summary>
        /// Clears the per-row state, then acts by row type. Headers only become active; action rows
        /// commit when clicked. A secondary action selects the thought or link in the Brain without
        /// touching this box's selection. Thoughts and links join the selection, and a calendar
        /// event adds its source entity. A double click, or a single click in Global mode, commits;
        /// otherwise multi-select mode writes the row's name into the query.
        /// </summary>
        private void OnActiveItemChanged(object sender, ActiveItemChangedEventArgs e) {
            SelectedCalendarEvent = null;
            selectedAttachment = null;
            selectedContentMatch = null;
            ActiveResult = e.Item;
            if (e.Item is SectionHeaderItem) {
                return;
            }
            if (e.Item is ActionResult) {
                if (e.ClickCount > 0) {
                    SelectActiveResult();
                }
                return;
            }
            if (e.Item.Attachment != null) {
                selectedAttachment = e.Item.Attachment;
            }
            if (e.Item.ContentMatch != null) {
                selectedContentMatch = e.Item.ContentMatch;
            }
            if (e.IsSecondaryAction) {
                if (e.Item.Entity is Thought) {
                    SearchActions.SelectThought(e.Item.Entity.Id);
                    return;
                }
                if (e.Item.Entity is Link) {
                    SearchActions.SelectLink(e.Item.Entity.Id);
                }
                return;
            }
            if (e.Item.Entity is Link || e.Item.Entity is Thought) {
                SearchResult.SearchInfo info = new SearchResult.SearchInfo(e.Item.Entity.Id, e.Item.Entity.SearchableEntityType, SearchResult.Source.Selection);
                AddSelectedItem(info);
                // With Command or Control held, a click toggles the entity in the Brain's
                // selection and returns before any commit or text completion.
                if (e.ClickCount > 0 && (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))) {
                    Brain.ToggleSelection(e.Item.Entity);
                    return;
                }
            } else if (e.Item.Entity is CalendarEvent) {
                SelectedCalendarEvent = Brain.GetCalendarEvent(e.Item.Entity.Id).CalendarEvent;
                if (SelectedCalendarEvent != null) {
                    if (SelectedCalendarEvent.SourceId.HasValue) {
                        SearchResult.SearchInfo source = new SearchResult.SearchInfo(SelectedCalendarEvent.SourceId.Value, SelectedCalendarEvent.SourceType, SearchResult.Source.Unspecified);
                        AddSelectedItem(source);
                    }
                }
            }
            if (e.ClickCount > 1 || Mode == SearchBoxMode.Global && e.ClickCount > 0) {
                SelectActiveResult();
                return;
            }
            // Only names not already found in the query text are written; the text after the last
            // ';' is replaced by the entity name, and a click adds a fixed ending.
            if (IsMultiSelect && !SelectedItems.Any(item => {
                return item.Id == e.Item.Entity.Id;
            })) {
                string ending = "";
                if (e.ClickCount > 0) {
                    ending = Decode("ÞÌ", "");
                }
                // IsUpdatingText brackets the programmatic text change and the completion notice,
                // and is reset afterwards.
                IsUpdatingText = true;
                int separatorIndex = QueryText.LastIndexOf(';');
                if (ContextThoughtId.HasValue && separatorIndex != -1) {
                    string prefix = QueryText.Substring(0, separatorIndex);
                    QueryText = string.Concat(prefix, Decode("¸ª", ""), e.Item.Entity.NameForSearch, ending);
                } else {
                    QueryText = string.Concat(e.Item.Entity.NameForSearch, ending);
                }
                TextEntry.NotifyTextChanged(TextChangeSource.Completion, false, true);
                IsUpdatingText = false;
            }
        }

        /// <summary>
        /// Removes the current resultsList field, not the sender, from the global list, and then
        /// clears the field so the next ShowResults builds a new list.
        /// </summary>
        private void OnResultsListDisposed(object sender, EventArgs e) {
            openResultsLists.Remove(resultsList);
            resultsList = null;
        }

        /// <summary>
        /// Also empties the name cache, so GetThoughtName falls back to the Brain until the next
        /// search records names again.
        /// </summary>
        private void CloseResultsList() {
            if (resultsList != null) {
                resultsList.Dispose();
            }
            thoughtNames.Clear();
        }

        /// <summary>
        /// False while a search has produced no real rows, even if the list shows headers, an
        /// action row or an empty filter bar.
        /// </summary>
        public bool HasVisibleResults {
            get {
                return resultsList != null && resultsList.Visible && resultCount > 0;
            }
        }

        /// <summary>
        /// Builds the spinner window once, placed just below the box at its width and 20 high, and
        /// reuses it until CloseProgressWindow disposes it. After a 250 ms delay it shows only if
        /// the request is still live, the quick stage has not finished and the window was not
        /// closed meanwhile. Any visible results list is closed first so it is not shown at the
        /// same time as the spinner.
        /// </summary>
        private async Task ShowProgressWindowAsync(SearchRequest request) {
            if (progressWindow == null) {
                progressWindow = new SearchProgressWindow(this);
                progressWindow.Decorated = false;
                progressWindow.Resizable = false;
                progressWindow.Padding = 0d;
                progressWindow.CanBecomeKey = false;
                progressWindow.ShowInTaskbar = false;
                HBox box = new HBox();
                ProgressSpinner spinner = new ProgressSpinner();
                spinner.HeightRequest = 20d;
                spinner.WidthRequest = 20d;
                box.PackStart(spinner);
                box.PackStart(new TextLabel(Localizer.GetText(Decode("®`mayIzJEH(?|\n\u0005\u0006\u001C\u0016\u0014êäö", "S3B5ep°"), 0, false)));
                progressWindow.Content = box;
                Point location = DesktopApp.Geometry.GetScreenPosition(this);
                progressWindow.ScreenBounds = new Rectangle(location.X, location.Y + ScreenBounds.Height, ScreenBounds.Width, 20d);
            }
            if (progressWindow.Visible) {
                return;
            }
            await Task.Delay(250);
            if (request.IsCancelled || request.QuickSearchDone || progressWindow == null) {
                return;
            }
            if (ResultsListIsVisible) {
                CloseResultsList();
            }
            progressWindow.Show();
        }

        /// <summary>
        /// Shared by every SearchBox, in opening order; the last entry is what CurrentResultsList
        /// returns.
        /// </summary>
        private static List<ResultsList> openResultsLists = new List<ResultsList>();

        public enum SearchBoxMode {
            Picker = 0,
            Global = 1,
        }

        /// <summary>
        /// UpdateCountLabel treats Done as finished and every other stage as still in progress.
        /// </summary>
        private enum SearchStage {
            Starting = 0,
            Notes = 1,
            Attachments = 2,
            Contents = 3,
            Done = 4,
        }
    }
}
