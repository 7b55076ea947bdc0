/*
 * Provides a search box that queries the current brain session, and in all-brains mode the other
 * brains too, then streams the matches into a popup list. OnSearchAsync resets the counters and
 * starts a delayed progress window. It then either runs an assistant lookup on a background task,
 * or sets the nearby or selection filter and calls RunSearchAsync. RunSearchAsync passes callbacks
 * to Brain.SearchAsync and SearchOtherBrainsAsync. Each callback splits exact from partial
 * matches, builds items, filters them, records their ids and names, and marshals display through
 * InvokeAsync. Selections in the popup flow into OnPopupItemSelected, which updates the selected
 * entity, command and picked items, and ActivateHighlighted raises ItemActivated. Counters and
 * found-id lists are instance state updated inside those callbacks, while OpenPopups is static and
 * shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.UI;
using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Desktop.Ai;
using WelreLio.Engine;
using WelreLio.Engine.References;
using Xwt;

namespace WelreLio.Desktop.Controls
{
    public sealed class SearchEntry : SearchEntryBase
    {
        /// <summary>
        /// Result limit passed to both the current-brain and other-brain search calls.
        /// </summary>
        private const int MaxResults = 1000;

        private readonly BrainViewContext _context;

        private SearchResultsPopup _popup;

        /// <summary>
        /// Set only through SetLimits. When both limits are on, OnSearchAsync checks the nearby
        /// limit first, so it takes precedence.
        /// </summary>
        private bool _limitToNearby;

        private bool _limitToSelection;

        /// <summary>
        /// Sum of the thought and command counts in assistant mode. In normal mode it grows by the
        /// filtered item count of each callback batch, headers excluded. It is reset at the start
        /// of each search.
        /// </summary>
        private int _resultCount;

        private int _thoughtResultCount;

        private int _commandResultCount;

        /// <summary>
        /// Ids a result must belong to for ApplyFilter to keep it. Null means no filtering. It is
        /// rebuilt on each non-assistant search from the current limit flags.
        /// </summary>
        private HashSet<Guid> _allowedThoughtIds;

        private HBox _toolbar;

        private IconButton _menuButton;

        private Label _statusLabel;

        private CheckBox _nearbyCheckBox;

        private CheckBox _selectionCheckBox;

        /// <summary>
        /// Small borderless window with a spinner shown below the entry. It is created lazily and
        /// set back to null by HideProgressWindow.
        /// </summary>
        private SearchProgressWindow _progressWindow;

        /// <summary>
        /// The flags from here to _popupTopmost are fixed by the constructor and shape what
        /// ShowResults builds and how results are selected.
        /// </summary>
        private bool _keepPopupOpen;

        private bool _autoSelectFirst;

        private bool _showStatus;

        private bool _showFilterOptions;

        private bool _showMenuButton;

        private bool _showProgressItem;

        private bool _showCommandHint;

        private bool _assistantSearch;

        private bool _popupTopmost;

        /// <summary>
        /// Extra pixels added to the popup height by GetPopupBounds. The setter also resizes an
        /// open popup.
        /// </summary>
        private double _extraHeight;

        /// <summary>
        /// The three selections below are cleared on every popup selection and by ClearSelection,
        /// so they only describe the latest selected item.
        /// </summary>
        private AssistantItem _selectedAssistantItem;

        private AssistantCommands.Command _selectedCommand;

        private ISearchableEntity _selectedEntity;

        /// <summary>
        /// Public delegate field raised by ActivateHighlighted, after ActivatedItem has been set.
        /// </summary>
        public EventHandler ItemActivated;

        private BrainSession Brain
        {
            get
            {
                return _context.Brain;
            }
        }

        /// <summary>
        /// Returns the most recently opened popup of any SearchEntry instance, because OpenPopups
        /// is static, or null when none is open.
        /// </summary>
        public static SearchResultsPopup CurrentPopup
        {
            get
            {
                if (OpenPopups.Count > 0)
                {
                    return OpenPopups.Last();
                }

                return null;
            }
        }

        public bool LimitToNearby
        {
            get
            {
                return _limitToNearby;
            }
        }

        public SearchEntryMode Mode
        {
            get;

            private set;
        }

        public SearchOrigin Origin
        {
            get;
            set;
        }

        public bool WidePopup
        {
            get;
            set;
        }

        /// <summary>
        /// The setter passes only the change to an open popup. For example, going from 10 to 25
        /// calls AdjustHeight(15), and going back to 10 calls AdjustHeight(-15).
        /// </summary>
        public double ExtraHeight
        {
            get
            {
                return _extraHeight;
            }

            set
            {
                var previous = _extraHeight;
                _extraHeight = value;
                if (_popup != null)
                {
                    _popup.AdjustHeight(_extraHeight - previous);
                }
            }
        }

        public double ExtraWidth
        {
            get;
            set;
        }

        /// <summary>
        /// Multi-pick mode is on whenever SourceThoughtId has a value. Entries in the text are then
        /// separated by ';'.
        /// </summary>
        private bool IsMultiPick
        {
            get
            {
                return SourceThoughtId != null;
            }
        }

        public Guid? SourceThoughtId
        {
            get;
            set;
        }

        /// <summary>
        /// In single-pick mode, returns only the picked items whose id is among the thoughts or
        /// links found by the current search, so stale picks drop out. In multi-pick mode, it
        /// instead re-derives the picks from the names present in the entry text.
        /// </summary>
        public List<EntityRef> PickedItems
        {
            get
            {
                if (!IsMultiPick)
                {
                    return _pickedItems.Where(item => _foundThoughtIds.Contains(item.Id) || _foundLinkIds.Contains(item.Id)).ToList();
                }

                return GetItemsInText(out var _);
            }

            // Replaces the list reference itself, so later AddPickedItem and ClearSelection calls
            // act on the caller's list.
            set
            {
                _pickedItems = value;
            }
        }

        /// <summary>
        /// For each picked thought, looks for its search name in the entry text, wrapped first by
        /// two fixed strings. An occurrence counts only when a ';' sits on each side with nothing
        /// but spaces between. For example, in "a; Foo ;b" the name "Foo" at index 3 has a space
        /// then ';' before it and a space then ';' after it, so it is found and the text becomes
        /// "a;  ;b". Picked links and thoughts whose name cannot be resolved are skipped.
        /// remainingText receives the wrapped text with each matched name removed.
        /// </summary>
        public List<EntityRef> GetItemsInText(out string remainingText)
        {
            var found = new List<EntityRef>();
            var text = Unscramble("\u0011", "H\u0083ùd") + CurrentText + Unscramble("\u0008", "Mö©E²'K");
            foreach (var item in _pickedItems)
            {
                if (item.Kind == Entities.Kind.Thought)
                {
                    var name = GetThoughtName(item.Id);
                    if (name != null)
                    {
                        var position = 0;

                        while (position < text.Length)
                        {
                            // The search restarts after each rejected occurrence, so a name that
                            // also appears inside a longer entry can still match a later, properly
                            // separated occurrence.
                            var index = text.IndexOf(name, position);
                            if (index == -1)
                            {
                                break;
                            }

                            int i;
                            var precededBySeparator = false;
                            // Walks left over spaces only. Any other character, or reaching index
                            // -1 at the start of the string, means the occurrence is not preceded
                            // by a separator.
                            for (i = index - 1; i >= 0; i--)
                            {
                                if (text[i] == ';')
                                {
                                    precededBySeparator = true;
                                    break;
                                }

                                if (text[i] != ' ')
                                {
                                    break;
                                }
                            }

                            if (!precededBySeparator)
                            {
                                position = index + 1;
                            }
                            else
                            {
                                var followedBySeparator = false;
                                for (i = index + name.Length; i < text.Length; i++)
                                {
                                    if (text[i] == ';')
                                    {
                                        followedBySeparator = true;
                                        break;
                                    }

                                    if (text[i] != ' ')
                                    {
                                        break;
                                    }
                                }

                                if (!followedBySeparator)
                                {
                                    position = index + 1;
                                }
                                else
                                {
                                    found.Add(item);
                                    // Cutting the name out keeps a later picked item with the same
                                    // or an overlapping name from matching the same span. The
                                    // break stops after the first qualifying occurrence for this
                                    // item.
                                    text = text.Substring(0, index) + text.Substring(index + name.Length);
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

        public AssistantItem SelectedAssistantItem
        {
            get
            {
                return _selectedAssistantItem;
            }
        }

        public AssistantCommands.Command SelectedCommand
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
        /// Returns the name cached by RememberResults for the latest results. On a cache miss it
        /// looks the thought up in the brain and returns its NameForSearch without caching it. It
        /// returns null when the brain has no such thought. ClosePopup empties the cache, so
        /// lookups after closing go to the brain.
        /// </summary>
        public string GetThoughtName(Guid id)
        {
            if (_thoughtNames.ContainsKey(id))
            {
                return _thoughtNames[id];
            }

            Log.Debug(Logging.Text.Format(Unscramble("u[($*2}\u0010\u0004R\u001Fééêµ", "\u007F(_,") + $"{id}" + Unscramble("", "e\u0084Å\u008A!¬kþ"), Array.Empty<object>()), 216);
            if (Brain.FindThought(id).IsFound())
            {
                var thought = Brain.FindThought(id).Thought;
                Log.Debug(Logging.Text.Format(Unscramble("\\vTHWOb%?85\u0010\u001CS\u001Cîú¯", "") + $"{id}" + Unscramble("¶ïÁØÇÕ´¢ªõµ\u008DÊ", "\u0081ÍË{X>ª\u00ADE\u008CZ²\u0008û") + thought.NameForSearch, Array.Empty<object>()), 220);

                return thought.NameForSearch;
            }

            Log.Debug(Logging.Text.Format(Unscramble("ÅáýóþÐ\u008BÞÖ¯¬»¥ü\u0085\u0085\u0083Ø", "\u00133lÎ¹ñh¤\u0014") + $"{id}" + Unscramble("µúÂÃÝÝÛè", "ÍF\u0098è\u0010ùÁû$ñ"), Array.Empty<object>()), 223);

            return null;
        }

        /// <summary>
        /// Resets the assistant item, command and entity selections and empties the picked list.
        /// SelectedEvent is left as it is.
        /// </summary>
        public void ClearSelection()
        {
            _selectedAssistantItem = null;
            _selectedCommand = null;
            _selectedEntity = null;
            _pickedItems.Clear();
        }

        /// <summary>
        /// In single-pick mode, clears every selection first, so the list holds at most the newest
        /// reference. In both modes, a reference whose Id is already present is not added again.
        /// </summary>
        private void AddPickedItem(EntityRef reference)
        {
            if (!IsMultiPick)
            {
                ClearSelection();
            }

            if (!_pickedItems.Any(item => item.Id == reference.Id))
            {
                _pickedItems.Add(reference);
            }
        }

        public CalendarEvent SelectedEvent { get; set; }

        public override bool IsPopupVisible
        {
            get
            {
                if (_popup is not null && _popup.Visible)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Link distance from the active thought used when the nearby limit is on.
        /// </summary>
        private int _nearbyDepth = 3;
        /// <summary>
        /// Each RunSearchAsync run registers a fresh token source under a new Guid. The same source
        /// is handed to both brain search calls of that run.
        /// </summary>
        private readonly Dictionary<Guid, CancellationTokenSource> _searchCancellations = new Dictionary<Guid, CancellationTokenSource>();
        /// <summary>
        /// Ids appended by RememberResults. They can repeat when several callback batches return
        /// the same entity, and are cleared at the start of each search and on reset.
        /// </summary>
        private List<Guid> _foundThoughtIds = new List<Guid>();
        private Dictionary<Guid, string> _thoughtNames = new Dictionary<Guid, string>();
        private List<Guid> _foundLinkIds = new List<Guid>();
        private List<EntityRef> _pickedItems = new List<EntityRef>();
        /// <summary>
        /// Stores the display flags and wires three handlers: page keys scroll an open popup,
        /// Return or keypad Enter activates the highlighted item, and the application-wide
        /// assistant mode event retitles the first popup item.
        /// </summary>
        public SearchEntry(BrainViewContext context, SearchEntryMode mode, bool autoSelectFirst, bool keepPopupOpen, bool showStatus, bool showFilterOptions, bool showMenuButton, bool showProgressItem, bool showCommandHint, bool assistantSearch, bool popupTopmost)
        {
            _context = context;
            Mode = mode;
            _autoSelectFirst = autoSelectFirst;
            _keepPopupOpen = keepPopupOpen;
            _showStatus = showStatus;
            _showFilterOptions = showFilterOptions;
            _showMenuButton = showMenuButton;
            _showProgressItem = showProgressItem;
            _showCommandHint = showCommandHint;
            _assistantSearch = assistantSearch;
            _popupTopmost = popupTopmost;

            KeyPressed += (object sender, KeyEventArgs e) =>
            {
                // Page keys are only consumed while a popup exists. Otherwise they fall through to
                // the base text entry.
                if (e.Key == Key.PageDown && _popup != null)
                {
                    _popup.PageDown();
                    e.Handled = true;
                }
                else if (e.Key == Key.PageUp && _popup != null)
                {
                    _popup.PageUp();
                    e.Handled = true;
                }
                else if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    // Enter is always marked handled, even with no popup, so the entry never
                    // processes it itself.
                    ActivateHighlighted();
                    e.Handled = true;
                }
            };
            // AppEvents is static, so this lambda keeps the entry reachable for as long as the
            // subscription lasts. It only acts when the progress item option is on and the first
            // popup item is an ActionItem.
            AppEvents.AssistantModeChanged += (sender, e) =>
            {
                if (showProgressItem && _popup != null && _popup.GetItem(0) is ActionItem item)
                {
                    var assistantMode = AssistantSettings.GetMode();
                    if (assistantMode == AssistantMode.Off)
                    {
                        item.Text = Localization.GetText(Unscramble("UhuiAAbRM0 't\"\u001A\n\u0017\táÄàéÈÆÀ", ""), 0, false);
                    }
                    else if (assistantMode == AssistantMode.Search)
                    {
                        item.Text = Localization.GetText(Unscramble("÷ÎÓË£¯\u009C°¯\u0096\u0086\u0085ÖCukthFzPJZ(9", "³¹\u0080¶\u000BP"), 0, false);
                    }
                    else if (assistantMode == AssistantMode.Write)
                    {
                        item.Text = Localization.GetText(Unscramble("", ""), 0, false);
                    }
                    else if (assistantMode == AssistantMode.Chat)
                    {
                        item.Text = Localization.GetText(UiPlatform.IsMac ? Unscramble("§\u009EbxrpMC^AW6g\u0013%;\u0004\u0018\u00169éáãòÊÍÅÖÖ·´", "m\t¥ØÕ\u001C") : Unscramble("", "Á\u0094\u0006cØÙ&}¼&=U-"), 0, false);
                    }
                    else
                    {
                        // Any assistant mode other than the four handled ones raises an exception
                        // from inside the event handler.
                        throw new Exception(Unscramble("ÕéëíìÆÉÅÝÛæ¡½µ\u0089»\u0095\u009B\u009Frd{u\u0002", ")º£ø\u0095\u001Eh¼") + $"{assistantMode}");
                    }
                }
            };
            HeightChanged += OnHeightChanged;
        }

        /// <summary>
        /// XORs each character with (seed + 7 × index) mod 255. The seed is the sum of the first
        /// four key characters, wrapped to 16 bits by the char cast. Because XOR is its own
        /// inverse, applying the same key twice returns the input. The key characters after the
        /// fourth do not affect the result.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int x = 0; x < chars.Length; x++) chars[x] = (char) (chars[x] ^ ((seed + x * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Grows or shrinks the visible popup by the difference between the entry's new height and
        /// its current screen height.
        /// </summary>
        private void OnHeightChanged(object sender, HeightChangedEventArgs e)
        {
            if (_popup is not null && _popup.Visible)
            {
                _popup.AdjustHeight(e.NewHeight - ScreenBounds.Height);
            }
        }

        /// <summary>
        /// Only an ActionItem becomes ActivatedItem, and anything else leaves it null. For an
        /// action, the selection is cleared before ItemActivated is raised. For other items,
        /// handlers still see SelectedEntity and the picked items, and the selection is cleared
        /// only after the event.
        /// </summary>
        private void ActivateHighlighted()
        {
            if (HighlightedItem is ActionItem)
            {
                ActivatedItem = HighlightedItem;
            }
            else
            {
                ActivatedItem = null;
            }

            if (ActivatedItem is not null)
            {
                ClearSelection();
            }

            ItemActivated?.Invoke(this, EventArgs.Empty);
            ClearSelection();
        }

        /// <summary>
        /// Decides what the base class should search for. In multi-pick mode, only the fragment
        /// after the last ';' is searched, so "Alpha;Be" searches "Be". Empty text returns null,
        /// and outside multi-pick it also closes the popup and the progress window. A GUID that
        /// names an existing thought, checked first, or link is navigated to and returns null. A
        /// GUID that resolves to nothing shows a notice and is still returned as ordinary query
        /// text.
        /// </summary>
        protected override string ProcessEnteredText(string text)
        {
            if (IsMultiPick)
            {
                var separatorIndex = text.LastIndexOf(';');
                if (separatorIndex != -1)
                {
                    text = text.Substring(separatorIndex + 1);
                }
            }

            if (text == "")
            {
                if (!IsMultiPick)
                {
                    ClosePopup();
                    HideProgressWindow();
                }

                return null;
            }

            Guid id;
            if (Guid.TryParse(text, out id))
            {
                EntityRef target = null;
                var thoughtRef = new EntityRef(id, Entities.Kind.Thought, RefOrigin.Unspecified);
                var linkRef = new EntityRef(id, Entities.Kind.Link, RefOrigin.Unspecified);
                if (Brain.Exists(thoughtRef))
                {
                    target = thoughtRef;
                }
                else if (Brain.Exists(linkRef))
                {
                    target = linkRef;
                }

                if (target is not null)
                {
                    try
                    {
                        Brain.Navigate(target);
                        DesktopServices.Notifier.Show(BrainMessage.Compose(Localization.GetText(Unscramble("ê¥¦¼¶´±\u008F\u0082\u008Dls T\u007FWCGYK#)\u0016\"+\r", "°ÃúJ\r¾;ç"), 0, false), Brain.Name, BrainMessageStyle.WithBrainName, BrainMessagePriority.Information));
                    }
                    catch (NavigationException)
                    {
                        DesktopServices.Notifier.Show(BrainMessage.Compose(Localization.GetText(Unscramble("±\u008C\u0091\u0085\u009Dn_qhWED\u0019n7%%;\u0015\r;\u001E\u0012ñìúíÓïÇÑØ¦¤", "J¦E¬ëÇF*"), 0, false), Brain.Name, BrainMessageStyle.WithBrainName, BrainMessagePriority.Information));
                    }

                    // Runs whether navigation succeeded or threw NavigationException, since both
                    // paths have already shown their own notice.
                    ResetAfterNavigation();

                    return null;
                }

                DesktopServices.Notifier.Show(BrainMessage.Compose(Localization.GetText(Unscramble("\u0016)2(\u0002\0=\u0013\u000Eñçæ·éÃàÚÈ\u0085¥¤¶»", "l\u001AZdî\u009B_"), 0, false), Brain.Name, BrainMessageStyle.WithBrainName, BrainMessagePriority.Information));
            }

            return text;
        }

        /// <summary>
        /// Clearing the search removes both the popup and the pending progress window.
        /// </summary>
        protected override void OnSearchCleared()
        {
            ClosePopup();
            HideProgressWindow();
        }

        /// <summary>
        /// Disposing the popup does not set _popup to null here. That is done by OnPopupDisposed,
        /// subscribed to the popup's Disposed event, which also removes it from OpenPopups.
        /// </summary>
        protected override void OnSearchReset()
        {
            _resultCount = 0;
            _thoughtResultCount = 0;
            _commandResultCount = 0;
            _foundThoughtIds.Clear();
            _foundLinkIds.Clear();
            _popup?.Dispose();
        }

        /// <summary>
        /// Entry point for each query. Exceptions raised by the regular search are logged by the
        /// inner catch, and anything else escaping this method is reported through
        /// UiHelper.ReportError.
        /// </summary>
        protected override async Task OnSearchAsync(SearchRequest request)
        {
            try
            {
                _resultCount = 0;
                _thoughtResultCount = 0;
                _commandResultCount = 0;
                _foundThoughtIds.Clear();
                _foundLinkIds.Clear();
                // Not awaited. The progress window waits 250 ms on its own and stays hidden if
                // results arrive first.
                ShowProgressWindowAsync(request);
                var items = new List<ResultItem>();
                var entityItems = new List<ResultItem>();
                var commandItems = new List<ResultItem>();

                // Assistant path: entities and commands are found and converted on a background
                // task. If either step throws, the error is logged and the lists stay empty, so
                // the popup still shows both headers with zero counts. The method returns here
                // without running the regular search.
                if (_assistantSearch && request.UseAssistant)
                {
                    var assistantEntityItems = new List<ResultItem>();
                    var assistantCommandItems = new List<ResultItem>();
                    await Task.Run(() =>
                    {
                        try
                        {
                            var entities = AiAssistant.FindEntities(request.Query);
                            var commands = AssistantCommands.Find(request.Query);
                            try
                            {
                                var newEntityItems = CreateEntityItems(entities, true);
                                var newCommandItems = CreateCommandItems(commands, true);
                                assistantEntityItems.AddRange(newEntityItems);
                                assistantCommandItems.AddRange(newCommandItems);
                            }
                            catch (Exception ex)
                            {
                                Log.Error(Logging.Text.Format(Unscramble("»~nqkV@_Y\u001E6)2(\u0002\0\u0006\u0018\u001A¤èýôÍÆÀÑÏã«¿¼ÿ\u0096\u009F\u0091\u009Dfxtv|C^\u000E\u001Be2`*y", ""), new object[] { ex }), 438);
                            }
                        }
                        catch (Exception ex)
                        {
                            var message = Unscramble("ø¼¨·©\u0094\u008E\u0081\u009BÜme2nHNBP\u001C'%868F\u000E\u001B\u0016ïèþóí\u0085ÍÝÞá¸½³»\u0081\u0099\u0097\u0097bm|6nAJ@Z(}n", ">'¦±");
                            Log.Error(Logging.Text.Format(message + ex.ToString(), Array.Empty<object>()), 441);
                        }
                    });

                    // The counts feed the header captions and the auto-select check. With 3
                    // entities and 2 commands, _resultCount is 5.
                    entityItems = assistantEntityItems;
                    commandItems = assistantCommandItems;
                    _thoughtResultCount = entityItems.Count;
                    _commandResultCount = commandItems.Count;
                    _resultCount = _thoughtResultCount + _commandResultCount;
                    var thoughtHeader = new ResultItem(ResultSection.Search, ResultItemKind.Header, ResultItemStyle.Header, MatchType.None);
                    var commandHeader = new ResultItem(ResultSection.Search, ResultItemKind.Header, ResultItemStyle.Header, MatchType.None);
                    // A count of exactly 1 uses a separate singular caption. Every other count,
                    // including 0, is formatted into the plural caption.
                    if (_thoughtResultCount == 1)
                    {
                        thoughtHeader.Caption = Localization.GetText(Unscramble("", "]x¤î\\\u0081üûô"), 0, false);
                    }
                    else
                    {
                        thoughtHeader.Caption = Localization.GetText(Unscramble("©ghbtvwI@O-<a\u00152\t\u0006\u0013\u0017äÊïáÿËÏÂ", "í¯\u0097Åü~/í"), new[] { _thoughtResultCount.ToString(Unscramble("\u0082Ã", "\u001C>HJÄGñb>¤")) });
                    }

                    if (_commandResultCount == 1)
                    {
                        commandHeader.Caption = Localization.GetText(Unscramble("ÏÆËÃÛ×\u0094¨§®\u008E\u009DÞ¸\u0090c]f~DLBRP&)\u001E;\u0015\u000B\u0007", "oPfvqF\u0093~Ò"), 0, false);
                    }
                    else
                    {
                        commandHeader.Caption = Localization.GetText(Unscramble("ÇþÃÛÓßì\u00A0¿¦¶\u0095Æ¿\u0084\u0098cia\u007FOKJ{\\0(:<\u0013", ""), new[] { _commandResultCount.ToString(Unscramble("\u0010µ", "")) });
                    }

                    // Final order: entity header, entity items, command header, command items.
                    // ShowResults is asked to hide the toolbar for assistant results.
                    items.Insert(0, thoughtHeader);
                    items.AddRange(entityItems);
                    items.Add(commandHeader);
                    items.AddRange(commandItems);
                    ShowResults(items, true);
                    UpdateStatus(SearchStatus.Complete);
                    if (_resultCount > 0 && _autoSelectFirst && _popup is not null)
                    {
                        _popup.SelectFirst();
                    }

                    return;
                }

                // Nearby collects thought ids within _nearbyDepth of the active thought. Selection
                // copies the brain's currently selected ids into a new set, so later selection
                // changes do not alter this search's filter.
                if (_limitToNearby)
                {
                    _allowedThoughtIds = Brain.CollectNearbyThoughtIds(Brain.ActiveThought.Id, true, false, false, false, true, true, true, _nearbyDepth);
                }
                else if (_limitToSelection)
                {
                    _allowedThoughtIds = new HashSet<Guid>();
                    _allowedThoughtIds.UnionWith(Brain.SelectedThoughtIds);
                }
                else
                {
                    _allowedThoughtIds = null;
                }

                var isCommand = QueryParser.IsCommand(request.Query, false);
                var resultsShown = false;

                // The command hint is shown before the search starts. Marking resultsShown tells
                // RunSearchAsync to insert into the existing popup rather than replace its
                // contents.
                if (_showCommandHint && isCommand)
                {
                    var hint = new ResultItem(ResultSection.Search, ResultItemKind.Notice, ResultItemStyle.Notice, MatchType.None);
                    hint.Caption = Localization.GetText(Unscramble("", ""), new[] { request.Query });
                    items.Insert(0, hint);
                    ShowResults(items, false);
                    resultsShown = true;
                }

                try
                {
                    await RunSearchAsync(request, resultsShown);
                }
                catch (Exception ex)
                {
                    Log.Error(Logging.Text.Format(Unscramble("½xdkehJE_\u0018H.$8>B\r\u001F\u001E\u0010â¬àÿÀÚÌÞ\u009D¢¤\u00A0ùÂ", "zjEÎ¶*ÙÌ\\") + request.DisplayText + Unscramble("?\u001E\u000B", "±pI±«G\u0098ó\u0001") + ex.ToString(), Array.Empty<object>()), 499);
                }
            }
            catch (Exception ex)
            {
                UiHelper.ReportError(Unscramble("JEF\\VT\u0001%)v\u000C\u0012\u000C\u0006\u000FÑìñåýÍ", "çaÒü©7>\u0018ßXnþ"), ex, false);
            }
        }

        /// <summary>
        /// Keeps only items whose EntityId is in the allowed set and returns the input list
        /// untouched when no limit is active. It runs before headers are inserted, so headers are
        /// never filtered out. Results from other brains are filtered against the same id set.
        /// </summary>
        private List<ResultItem> ApplyFilter(List<ResultItem> items)
        {
            if (_allowedThoughtIds == null)
            {
                return items;
            }

            var filtered = new List<ResultItem>();
            foreach (var item in items)
            {
                if (_allowedThoughtIds.Contains(item.EntityId))
                {
                    filtered.Add(item);
                }
            }

            return filtered;
        }

        /// <summary>
        /// Records thought and link ids for PickedItems and GetFoundIds, and caches thought names
        /// for GetThoughtName. A repeated thought id overwrites the cached name with the latest
        /// one.
        /// </summary>
        private void RememberResults(List<ResultItem> items)
        {
            foreach (var item in items)
            {
                if (item.Kind == ResultItemKind.Thought)
                {
                    _foundThoughtIds.Add(item.EntityId);
                    if (!_thoughtNames.ContainsKey(item.EntityId))
                    {
                        _thoughtNames.Add(item.EntityId, item.Name);
                    }
                    else
                    {
                        _thoughtNames[item.EntityId] = item.Name;
                    }
                }
                else if (item.Kind == ResultItemKind.Link)
                {
                    _foundLinkIds.Add(item.EntityId);
                }
            }
        }

        /// <summary>
        /// Concatenates the requested id groups in order: thoughts, links, then both end thoughts
        /// of every found link. Ids are not de-duplicated, so a thought can appear several times.
        /// </summary>
        public List<Guid> GetFoundIds(bool includeThoughts, bool includeLinks, bool includeLinkEnds)
        {
            var ids = new List<Guid>();
            if (includeThoughts)
            {
                ids.AddRange(_foundThoughtIds);
            }

            if (includeLinks)
            {
                ids.AddRange(_foundLinkIds);
            }

            if (includeLinkEnds)
            {
                foreach (var x in Brain.GetLinks(_foundLinkIds).Links)
                {
                    ids.Add(x.ThoughtIdA);
                    ids.Add(x.ThoughtIdB);
                }
            }

            return ids;
        }

        /// <summary>
        /// Runs the regular search in two phases. First the current brain is searched. Then, only
        /// in all-brains mode, every other brain of the owner's account is searched. Each callback
        /// batch is split into exact matches and partial matches (prefix, word start or contains),
        /// built and filtered off the UI thread, then shown through InvokeAsync. In current-brain
        /// mode only exact matches are displayed, because the callback returns before the partial
        /// branch.
        /// </summary>
        private async Task RunSearchAsync(SearchRequest request, bool resultsShown)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            var query = request.Query;
            var scope = Mode == SearchEntryMode.CurrentBrain ? SearchScope.CurrentBrain : SearchScope.Everywhere;

            var searchId = Guid.NewGuid();
            var cancellation = new CancellationTokenSource();
            // The token source is registered and passed to both search calls before the
            // cancellation check. A request already cancelled at this point returns before the
            // try, so neither the finally block nor a status update runs.
            _searchCancellations.TryAdd(searchId, cancellation);

            if (request.IsCancelled)
            {
                return;
            }

            try
            {
                // The progress item is only added when nothing is on screen yet. It is replaced by
                // the first ShowResults call that carries real results.
                if (_showProgressItem && !resultsShown)
                {
                    var progressItem = new ResultItem(ResultSection.Search, ResultItemKind.Notice, ResultItemStyle.Progress, MatchType.None);
                    progressItem.Caption = Localization.GetText(UiPlatform.IsMac ? Unscramble("", "F¬ùÙ\u0004mk,") : Unscramble("ÔëôîÀÂãÝÌ³¡\u00A0õ¡\u009B\u0095\u0096\u008AcN|rNM}V]\n\u001F", "<ÛÑ\u009Dï\r0¦1\":ÓR"), 0, false);
                    ShowResults(new List<ResultItem> { progressItem }, false);
                    resultsShown = true;
                }

                UpdateStatus(SearchStatus.Searching);

                try
                {
                    await Task.Run(async () =>
                    {
                        // These flags are local to each phase, so every section header is inserted
                        // at most once per search even when results arrive in several batches.
                        var localHeaderAdded = false;
                        var moreHeaderAdded = false;
                        await Brain.SearchAsync(query, MaxResults, scope, results =>
                        {
                            if (request.IsCancelled)
                            {
                                return;
                            }

                            results = Brain.FilterResults(results);

                            var bestMatches = results.Where(result => result.Match == MatchType.Exact).ToList();
                            var otherMatches = results.Where(result => result.Match is MatchType.Prefix or MatchType.WordStart or MatchType.Contains).ToList();
                            if (bestMatches.Count > 0)
                            {
                                var built = BuildResultItems(request, bestMatches, stopwatch);
                                var items = ApplyFilter(built);
                                // The counter is updated inside the search callback, while the
                                // popup itself is only touched inside the InvokeAsync lambdas.
                                _resultCount += items.Count;
                                RememberResults(items);
                                // The current-brain header is only added in all-brains mode, where
                                // it separates local results from those of other brains.
                                if (Mode == SearchEntryMode.AllBrains && items.Count > 0 && !localHeaderAdded)
                                {
                                    var header = new ResultItem(ResultSection.Search, ResultItemKind.Header, ResultItemStyle.Header, MatchType.None);
                                    header.Caption = Localization.GetText(Unscramble("%\u0018åùññòÂÝÀÐ·ä\u0085°°\u0093\u008A\u009C\u008FpK\u007F|SOC_H", ""), 0, false);
                                    items.Insert(0, header);
                                    localHeaderAdded = true;
                                }

                                InvokeAsync(() =>
                                {
                                    // The first displayed batch replaces the popup contents. Later
                                    // exact batches are inserted at the index of another section
                                    // header, or at -1 when no popup exists or that header is
                                    // missing. -1 is the same index used for every partial batch.
                                    if (!resultsShown)
                                    {
                                        ShowResults(items, false);
                                        resultsShown = true;
                                    }
                                    else
                                    {
                                        var index = _popup?.IndexOfHeader(Localization.GetText(Unscramble("qLQE]-\u001E6)\u0014\u0004\u001BX3ëÿ÷êáÓÚÔß«§´¶«\u0095¬\u009A\u009FF|tvkU", ""), 0, false)) ?? -1;
                                        InsertResults(items, index);
                                    }

                                    // Auto-selection is skipped once the user has picked something
                                    // in the popup, so streaming batches never move a manual
                                    // selection.
                                    if (_resultCount > 0 && _autoSelectFirst && _popup != null && !_popup.HasUserSelection)
                                    {
                                        _popup.SelectFirst();
                                        _popup.ScrollToSelection();
                                    }

                                    UpdateStatus(SearchStatus.FirstResults);
                                });
                            }

                            // Stops after the exact matches in current-brain mode, and when the
                            // request was cancelled while the exact batch was being processed.
                            if (request.IsCancelled || Mode != SearchEntryMode.AllBrains)
                            {
                                return;
                            }

                            if (otherMatches.Count > 0)
                            {
                                var built = BuildResultItems(request, otherMatches, stopwatch);
                                var items = ApplyFilter(built);
                                _resultCount += items.Count;
                                RememberResults(items);
                                if (items.Count > 0 && !moreHeaderAdded)
                                {
                                    var header = new ResultItem(ResultSection.Search, ResultItemKind.Header, ResultItemStyle.Header, MatchType.None);
                                    header.Caption = Localization.GetText(Unscramble("", "\u00070ÙÔù²±"), 0, false);
                                    items.Insert(0, header);
                                    moreHeaderAdded = true;
                                }

                                InvokeAsync(() =>
                                {
                                    InsertResults(items, -1);
                                    if (_resultCount > 0 && _autoSelectFirst && _popup != null && !_popup.HasUserSelection)
                                    {
                                        _popup.SelectFirst();
                                        _popup.ScrollToSelection();
                                    }

                                    UpdateStatus(SearchStatus.MoreResults);
                                });
                            }
                        }, cancellation);
                        Log.Info(Logging.Text.Format(Unscramble("ÒâúàîÍÃßß\u009F\u00A0¿»¶Â\u008A\u0085\u0085\u008Ccc`;@[Q^Pe?6;\u0013\u000B\u0007V\u0014ê«", "t\u008Bô\u008BýæðN\u0003Tãk[") + $"{stopwatch.ElapsedMilliseconds}" + Unscramble("ç£¦ò", "fBiµIµ8hºÑ\u0008\u0081\u0082Þ"), Array.Empty<object>()), 671);
                    });
                }
                catch (Exception ex)
                {
                    Log.Error(Logging.Text.Format(Unscramble("òÀÐÄ³¯²¬º\u0082Í\u0091\u0089qec8hNDX^b95%8\n\u001E\u001E\u0013ïï¯õèÖÙ××´ç¬§½\u008A\u0084Ñ\u008Bef|vt\u0003L^J\u001F781)\u001BIR", "yî´\u008As{\u0098\r5ÙZ«p") + query + Unscramble("", "µle§bÌ-5d\u0088") + $"{ex}", Array.Empty<object>()), 676);
                }

                Log.Info(Logging.Text.Format(Unscramble("", "<\u0081V+r.ä") + query + Unscramble("", "v\u00AD;CÀ\u0080À-ï\u0095") + $"{stopwatch.ElapsedMilliseconds}" + Unscramble("\"dc7iLX[\u001A", "oøÀØ]®Ù") + $"{_resultCount}" + Unscramble("", "¤:é\u001DÓ¯^N\u0012®"), Array.Empty<object>()), 679);

                // The second phase runs only in all-brains mode and only if the request is still
                // live.
                if (request.IsCancelled || Mode != SearchEntryMode.AllBrains)
                {
                    return;
                }

                var brains = DesktopServices.BrainDirectory.GetBrains(Brain.Owner.AccountId, true, true, false);
                // The current brain is excluded so its results are not listed twice.
                var otherBrainIds = brains.Select(brain => brain.BrainId).Where(brainId => brainId != Brain.BrainId).ToList();
                otherBrainIds.Remove(Brain.BrainId);

                try
                {
                    await Task.Run(async () =>
                    {
                        var bestHeaderAdded = false;
                        var moreHeaderAdded = false;
                        await Brain.SearchOtherBrainsAsync(query, MaxResults, otherBrainIds, scope, results =>
                        {
                            if (request.IsCancelled)
                            {
                                return;
                            }

                            results = Brain.FilterResults(results);

                            var bestMatches = results.Where(result => result.Match == MatchType.Exact).ToList();
                            var otherMatches = results.Where(result => result.Match is MatchType.Prefix or MatchType.WordStart or MatchType.Contains).ToList();
                            if (bestMatches.Count > 0)
                            {
                                var built = BuildResultItems(request, bestMatches, stopwatch);
                                var items = ApplyFilter(built);
                                _resultCount += items.Count;
                                RememberResults(items);
                                // The other-brain phase has its own exact and partial headers,
                                // tracked by bestHeaderAdded and moreHeaderAdded.
                                if (items.Count > 0 && !bestHeaderAdded)
                                {
                                    var header = new ResultItem(ResultSection.Search, ResultItemKind.Header, ResultItemStyle.Header, MatchType.None);
                                    header.Caption = Localization.GetText(Unscramble("", "\u001FÃj\u001B"), 0, false);
                                    items.Insert(0, header);
                                    bestHeaderAdded = true;
                                }

                                InvokeAsync(() =>
                                {
                                    if (!resultsShown)
                                    {
                                        ShowResults(items, false);
                                        resultsShown = true;
                                    }
                                    else
                                    {
                                        var index = _popup?.IndexOfHeader(Localization.GetText(Unscramble("ÆùÂØÒÐí£¾¡·\u0096Çµ\u008F\u008Ac\u007FzzNg_C[6\r'.\0\u000B\u0007\u001B\u0018êÿáØÎÃëÃÙ\u00AD¾¢", ""), 0, false)) ?? -1;
                                        InsertResults(items, index);
                                    }

                                    if (_resultCount > 0 && _autoSelectFirst && _popup != null && !_popup.HasUserSelection)
                                    {
                                        _popup.SelectFirst();
                                        _popup.ScrollToSelection();
                                    }

                                    UpdateStatus(SearchStatus.FirstResults);
                                });
                            }

                            if (request.IsCancelled)
                            {
                                return;
                            }

                            if (otherMatches.Count > 0)
                            {
                                var built = BuildResultItems(request, otherMatches, stopwatch);
                                var items = ApplyFilter(built);
                                _resultCount += items.Count;
                                RememberResults(items);
                                if (items.Count > 0 && !moreHeaderAdded)
                                {
                                    var header = new ResultItem(ResultSection.Search, ResultItemKind.Header, ResultItemStyle.Header, MatchType.None);
                                    header.Caption = Localization.GetText(Unscramble("\t\u0004\t\u001D\u0015\u0015ÖîáìÌÓ\u0080ðÄ·¯£¶¾\u008A£\u009B\u008FfyPlkGN\\V''$$\u001F\u000B\u00086\u000Cäæûå", "ç\u0088õóA\rBê½"), 0, false);
                                    items.Insert(0, header);
                                    moreHeaderAdded = true;
                                }

                                InvokeAsync(() =>
                                {
                                    InsertResults(items, -1);
                                    if (_resultCount > 0 && _autoSelectFirst && _popup != null && !_popup.HasUserSelection)
                                    {
                                        _popup.SelectFirst();
                                        _popup.ScrollToSelection();
                                    }

                                    UpdateStatus(SearchStatus.MoreResults);
                                });
                            }
                        }, cancellation);
                    });
                }
                catch (Exception ex)
                {
                    Log.Error(Logging.Text.Format(Unscramble("AuGQ@R]1)7z\u0004\u001A\u001D\u0019\u000F¤üúðÌÂ\u008EÅÙ±¬¾ª²\u008F\u0083\u0093Ûl~y}m\u0006OFZ+'#w-\0\r\u0001\u0019é¨éùï\u0084ÚÇÜ²¾î÷", "©?ÓW") + query + Unscramble(")<9e_MPL7#>6eF", "\u0092\u007FK\u00AD¾¡") + $"{ex}", Array.Empty<object>()), 774);
                }

                Log.Info(Logging.Text.Format(Unscramble("", "!)N)Ö\u001Dº.\u009C") + query + Unscramble("5>LB\u0013", "^^<\u001E\u0007wÈ") + $"{stopwatch.ElapsedMilliseconds}" + Unscramble("", "") + $"{_resultCount}" + Unscramble("B\u001B\u0015\u0004\u000Béøà´", "Z\u009C65Åï¤²AÐ"), Array.Empty<object>()), 777);
            }
            finally
            {
                // Guarantees ShowResults runs once per search even with no matches. With an empty
                // list and no toolbar, that call closes the popup.
                if (!resultsShown)
                {
                    ShowResults(new List<ResultItem>(), false);
                }

                UpdateStatus(SearchStatus.Complete);
                // Clears a pending Enter press once the search is over. UpdateStatus has already
                // had its chance to activate a result before this point.
                PendingActivation = false;
            }
        }

        /// <summary>
        /// Loads the entities behind the results, then sets ResultsArrived, which keeps a
        /// still-waiting progress window from appearing. A cancelled request returns an empty list
        /// after loading. Otherwise the loaded results are sorted and converted by
        /// CreateEntityItems. The stopwatch only feeds the timing log lines.
        /// </summary>
        private List<ResultItem> BuildResultItems(SearchRequest request, List<SearchResult> results, Stopwatch stopwatch)
        {
            var items = new List<ResultItem>();
            var loaded = Brain.LoadEntities(results, false);
            Log.Info(Logging.Text.Format(Unscramble("±\u0093WnskCO\u000E\u0012Gs7vx8\t\u0019T\tçúåûêÖ\u008CÒÎá³þ«", "µ\u009D2pÕvÐñ¦"), new object[] { request.DisplayText, stopwatch.ElapsedMilliseconds }), 797);
            request.ResultsArrived = true;
            if (request.IsCancelled)
            {
                Log.Info(Logging.Text.Format(Unscramble("y+\u001878\u0012\u0004\u0006U[øºì¿¿ÅÌÚØ§¥¼²ºÅ\u008D\u0095\u008Eg{0l/X\u000CRNax", "óÎ\u0092ç`\u0019>Îñ"), new object[] { request.DisplayText, stopwatch.ElapsedMilliseconds }), 800);
                return items;
            }

            Brain.SortResults(loaded);
            Log.Info(Logging.Text.Format(Unscramble("", ""), new object[] { request.DisplayText, stopwatch.ElapsedMilliseconds }), 805);
            items.AddRange(CreateEntityItems(loaded, false));
            Log.Info(Logging.Text.Format(Unscramble("kYn!* :\u0008GI\u000ELþ\u00AD±ûðÈÛÑÉ¶¬´÷¿\u0091Ì\u0088Ë\u007F)8qwKE@R$,f", "Qóm|#l³Ýüâ¾"), new object[] { request.DisplayText, stopwatch.ElapsedMilliseconds }), 808);
            return items;
        }

        /// <summary>
        /// Converts search results into popup items, iterating over a copy of the list. A result
        /// without an entity becomes a text item when asTextItems is set, or a reference item when
        /// it is a reference, and is dropped otherwise. A result with an entity becomes a link,
        /// calendar event or thought item carrying its colors.
        /// </summary>
        public List<ResultItem> CreateEntityItems(List<SearchResult> results, bool asTextItems = false)
        {
            var items = new List<ResultItem>();
            foreach (var result in results.ToArray())
            {
                ResultItem item;
                if (result.Entity == null)
                {
                    if (asTextItems)
                    {
                        item = new ResultItem(ResultSection.Search, ResultItemKind.Text, ResultItemStyle.Normal, result.Match);
                        item.Detail = result.Detail;
                        item.Name = string.IsNullOrEmpty(result.Context) ? result.Text : result.Text + SearchResult.Separator + result.Context;
                        items.Add(item);
                    }
                    else if (result.IsReference)
                    {
                        // A reference to a calendar event or a link keeps that kind. Every other
                        // referenced type is shown as a thought.
                        var kind = result.ReferenceType == EntityType.CalendarEvent ? ResultItemKind.CalendarEvent : result.ReferenceType == EntityType.Link ? ResultItemKind.Link : ResultItemKind.Thought;
                        item = new ResultItem(ResultSection.Search, kind, ResultItemStyle.Normal, result.Match);
                        item.ReferencedId = result.ReferenceId;
                        item.Location = result.Location;
                        item.Name = result.Text;
                        item.Path = result.Path;
                        items.Add(item);
                    }
                }
                else
                {
                    if (result.Entity.SearchableEntityType == EntityType.Link)
                    {
                        item = new ResultItem(ResultSection.Search, ResultItemKind.Link, ResultItemStyle.Normal, result.Match);
                        item.Name = result.Text;
                        item.EntityId = result.Entity.Id;
                        var link = (Link) result.Entity;
                        if (link.Color.HasValue)
                        {
                            item.LinkColor = UiHelper.ToXwtColor(link.Color.Value);
                        }
                    }
                    else if (result.Entity.SearchableEntityType == EntityType.CalendarEvent)
                    {
                        var calendarEvent = (CalendarEvent) result.Entity;
                        item = new ResultItem(ResultSection.Search, ResultItemKind.CalendarEvent, ResultItemStyle.Normal, result.Match);
                        item.Name = result.Text;
                        if (calendarEvent.SourceId.HasValue)
                        {
                            var sourceName = Brain.GetName(new EntityRef(calendarEvent.SourceId.Value, calendarEvent.SourceType, RefOrigin.Unspecified)).Item;
                            // The source entity's name is appended after the separator, for
                            // example "Review" + Separator + source name. An event with an empty
                            // name shows only the source name.
                            if (item.Name.Length > 0)
                            {
                                item.Name = item.Name + SearchResult.Separator + sourceName;
                            }
                            else
                            {
                                item.Name = sourceName;
                            }
                        }

                        item.EntityId = result.Entity.Id;
                        item.EventColor = calendarEvent.Color.HasValue ? UiHelper.ToXwtColor(calendarEvent.Color.Value) : Palette.DefaultEventColor;
                    }
                    else
                    {
                        item = new ResultItem(ResultSection.Search, ResultItemKind.Thought, ResultItemStyle.Normal, result.Match);
                        item.Name = result.Text;
                        var thought = result.Entity as Thought;
                        if (thought != null)
                        {
                            item.EntityId = thought.Id;
                            // Makes sure the thought's data is loaded before its colors, type,
                            // forgotten state and kind are read.
                            DesktopApp.CurrentBrain.Data.Thoughts.EnsureLoaded(thought);
                            if (thought.ForegroundColor.HasValue)
                            {
                                item.TextColor = UiHelper.ToXwtColor(thought.ForegroundColor.Value);
                            }

                            if (thought.BackgroundColor.HasValue)
                            {
                                item.BackColor = UiHelper.ToXwtColor(thought.BackgroundColor.Value);
                            }

                            item.TypeName = thought.ThoughtType.Name;
                            if (thought.ForgottenDateTime.HasValue)
                            {
                                item.IsForgotten = true;
                            }

                            item.ThoughtKind = thought.Kind;
                        }
                        else
                        {
                            // An entity of another type that is not a Thought falls back to the
                            // result's ReferenceId for its id.
                            item.EntityId = result.ReferenceId;
                        }
                    }

                    // In current-brain mode, the thought being linked from is left out of its own
                    // pick list. This check only applies to results that carry an entity.
                    if (SourceThoughtId.HasValue && Mode == SearchEntryMode.CurrentBrain && item.EntityId == SourceThoughtId.Value)
                    {
                        continue;
                    }

                    item.Path = result.Path;
                    items.Add(item);
                }
            }

            return items;
        }

        /// <summary>
        /// Builds one command item per command. Its name is the localized category, the localized
        /// command name and the localized description, joined by fixed separators. Categories not
        /// listed in the switch leave category null, which concatenates as an empty string.
        /// </summary>
        public List<ResultItem> CreateCommandItems(List<AssistantCommands.Command> commands, bool asTextItems = false)
        {
            var items = new List<ResultItem>();
            foreach (var command in commands.ToArray())
            {
                var item = new ResultItem(ResultSection.Search, ResultItemKind.Command, ResultItemStyle.Normal, MatchType.Command);
                string category = null;
                switch (command.Category)
                {
                    case CommandCategory.General:
                        category = Unscramble("", "");
                        break;
                    case CommandCategory.Thoughts:
                        category = Unscramble("", "g2ßïüÑ\n6\u0012áþ3\u008A");
                        break;
                    case CommandCategory.Links:
                        category = Unscramble("", "T¸Hæ'x\u009Ed");
                        break;
                    case CommandCategory.Notes:
                        category = Unscramble("ÉìéõñÄÞ×", "8NÎ-Óº \u009FMG");
                        break;
                    case CommandCategory.Attachments:
                        category = Unscramble("þÍÈ¶¬½", "");
                        break;
                    case CommandCategory.Views:
                        category = Unscramble("", "\u001A:\u001F?");
                        break;
                }

                var categoryText = Localization.GetText(Unscramble("¥\u0081\u008E\u009A\u0092b\"ChDNJDX*(7*N", "¨¾ªÏBÍ\u0087¦xp") + category, 0, false);
                item.Name = categoryText
                            + Unscramble("ª¯¸", "`2E²A\u0017m:\u001A§")
                            + Localization.GetText(Unscramble("", "t5U¹Z¨\u001C\u00198|\n~´") + command.Name, 0, false)
                            + Unscramble("§°µ", "ðÎ\u001DªJÜï\u001A")
                            + Localization.GetText(Unscramble("", "q¼Ë ¬Lë«") + command.Description, 0, false);
                item.Command = command;
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Shows or refreshes the popup. The progress window is always hidden first, and the popup
        /// is closed when the entry is not on screen. The popup and its toolbar are created only
        /// once, on first use. If that first call passes hideToolbar, the popup never gets a
        /// toolbar. An empty list closes the popup only when no toolbar exists, so filter options
        /// stay reachable when a limit yields nothing.
        /// </summary>
        private void ShowResults(List<ResultItem> items, bool hideToolbar)
        {
            HideProgressWindow();
            if (!WidgetHelper.IsShownOnScreen(this))
            {
                ClosePopup();
                return;
            }

            if (_popup == null)
            {
                Widget toolbar = null;
                if (_showMenuButton || _showFilterOptions || _showStatus)
                {
                    if (!hideToolbar)
                    {
                        _toolbar = new HBox
                        {
                            Spacing = 5,
                            MinHeight = 24,
                            BackgroundColor = UiPlatform.IsDarkTheme ? Palette.ToolbarDark : Palette.ToolbarLight
                        };

                        if (_showMenuButton)
                        {
                            _menuButton = new IconButton(Unscramble("®jlRe\u007FLB\u001D~$;$\"2\u0014E;\u0014áàëæ²àÅÜÕÞ¨©\u0096®\u0096\u009D\u009F\u0099Ðgn`rMGC\u0019N++", "«~\"®v¸s&\u0008"), (string) null)
                            {
                                MinWidth = 24,
                                MinHeight = 24,
                                IsFlat = true
                            };
                            // On the Mac the button stays pressed until the assistant menu closes.
                            _menuButton.Clicked += (sender, e) =>
                            {
                                var menu = AiAssistant.CreateMenu(_menuButton);
                                if (UiPlatform.IsMac)
                                {
                                    _menuButton.IsPressed = true;
                                    menu.Closed += (menuSender, menuArgs) =>
                                    {
                                        _menuButton.IsPressed = false;
                                    };
                                }
                            };
                            _toolbar.PackEnd(_menuButton);
                        }

                        if (_showStatus)
                        {
                            _statusLabel = new ThemedLabel
                            {
                                MarginLeft = 2
                            };
                            _toolbar.PackStart(_statusLabel);
                        }

                        if (_showFilterOptions)
                        {
                            _selectionCheckBox = new ThemedCheckBox(Localization.GetText(Unscramble("j%&<641\u000F\u0002\r\u0013ò£ÇþÎÌÓÃ×ª¢\u009C´\u008D\u0091", "\u009AôºîWuñ\u00AD"), 0, false))
                            {
                                TooltipText = Localization.GetText(Unscramble("FyBXRPm#>!7\u0016G#\u0012\u0012àïçóÎÆàØÑ½", ""), 1, false),
                                State = _limitToSelection ? CheckBoxState.On : CheckBoxState.Off,
                                CanGetFocus = false
                            };
                            // Turning the selection limit on switches the nearby limit off, and
                            // turning it off leaves the nearby limit as it was.
                            _selectionCheckBox.Toggled += (sender, e) =>
                            {
                                var isOn = _selectionCheckBox.State == CheckBoxState.On;
                                SetLimits(_limitToNearby && !isOn, isOn);
                            };
                            _nearbyCheckBox = new ThemedCheckBox(Localization.GetText(Unscramble("sBOG_+\u00184+*\n\u0019Z8êàüóéÄÞ×õ¯¤¶", ""), 0, false))
                            {
                                TooltipText = Localization.GetText(Unscramble("¯aj`zHuKFI/>\u007F\u001B7\u000F\u0001\u0010\u000CãûôØðÉÕ", "@\t¡\u0012éÓ\u00029û^ì"), 1, false),
                                State = _limitToNearby ? CheckBoxState.On : CheckBoxState.Off,
                                CanGetFocus = false
                            };
                            // Turning the nearby limit on switches the selection limit off, so
                            // through these handlers at most one limit is active.
                            _nearbyCheckBox.Toggled += (sender, e) =>
                            {
                                var isOn = _nearbyCheckBox.State == CheckBoxState.On;
                                SetLimits(isOn, _limitToSelection && !isOn);
                            };

                            var checkBoxHolder = new VBox
                            {
                                ExpandVertical = false,
                                VerticalPlacement = WidgetPlacement.Center
                            };
                            checkBoxHolder.PackStart(_nearbyCheckBox);
                            _toolbar.PackEnd(checkBoxHolder);
                            checkBoxHolder = new VBox
                            {
                                ExpandVertical = false,
                                VerticalPlacement = WidgetPlacement.Center
                            };
                            checkBoxHolder.PackStart(_selectionCheckBox);
                            _toolbar.PackEnd(checkBoxHolder);
                        }

                        toolbar = _toolbar;
                    }
                }

                var bounds = GetPopupBounds();
                // The popup is told whether it lists results from several brains. Its Disposed
                // handler is what removes it from OpenPopups again.
                _popup = new SearchResultsPopup(this, _context.Workspace, _popupTopmost, bounds, ParentWindow, Brain, toolbar, Mode == SearchEntryMode.AllBrains);
                _popup.Owner = this;
                _popup.ItemSelected += OnPopupItemSelected;
                _popup.Disposed += OnPopupDisposed;
                _popup.KeepOpen = _keepPopupOpen;
                OpenPopups.Add(_popup);
            }

            if (items.Count == 0 && _toolbar == null)
            {
                ClosePopup();
                return;
            }

            UpdateSelectionOption();
            // SetItems reports whether keyboard focus must return to the entry. Focus is restored
            // after auto-selection.
            var needsFocus = _popup.SetItems(items);
            if (_autoSelectFirst)
            {
                _popup.SelectFirst();
            }

            if (needsFocus)
            {
                SetFocus();
            }
        }

        /// <summary>
        /// Hides the selection limit when no thoughts are selected. If that limit was active, it is
        /// switched off, which restarts the search through SetLimits.
        /// </summary>
        public void UpdateSelectionOption()
        {
            if (_selectionCheckBox != null)
            {
                _selectionCheckBox.Visible = Brain.SelectedThoughtIds.Count > 0;
                if (!_selectionCheckBox.Visible && _limitToSelection)
                {
                    SetLimits(_limitToNearby, false);
                }
            }
        }

        /// <summary>
        /// Does nothing when both limits are unchanged. Otherwise it stores them, syncs both
        /// checkboxes and restarts the search. The fields are set before the checkbox states, so if
        /// setting State raises Toggled, the re-entrant call hits the guard and returns. This
        /// requires the filter checkboxes to exist.
        /// </summary>
        private void SetLimits(bool limitToNearby, bool limitToSelection)
        {
            if (_limitToNearby == limitToNearby && _limitToSelection == limitToSelection)
            {
                return;
            }

            _limitToNearby = limitToNearby;
            _limitToSelection = limitToSelection;
            _nearbyCheckBox.State = _limitToNearby ? CheckBoxState.On : CheckBoxState.Off;
            _selectionCheckBox.State = _limitToSelection ? CheckBoxState.On : CheckBoxState.Off;
            RestartSearch(null);
        }

        /// <summary>
        /// Only flips the checkbox, leaving the limit change and search restart to its Toggled
        /// handler. The filter toolbar must already have been built.
        /// </summary>
        public void ToggleLimitToNearby()
        {
            _nearbyCheckBox.State = _limitToNearby ? CheckBoxState.Off : CheckBoxState.On;
        }

        /// <summary>
        /// Fires a pending activation as soon as any result exists, then refreshes the toolbar
        /// status text. Searching shows a fixed caption, 1 result uses a singular caption, and
        /// other counts are formatted. Every status except Complete appends a localized suffix.
        /// </summary>
        private void UpdateStatus(SearchStatus status)
        {
            if (_resultCount > 0 && PendingActivation)
            {
                PendingActivation = false;
                ActivateHighlighted();
            }

            var suffix = status == SearchStatus.Complete ? "" : Unscramble("N", "»õÅöûo©ÂÛ\u0001S") + Localization.GetText(Unscramble("", ""), 0, false) + Unscramble("~yp", "{\u00863\u001B\u0096)cÊ");
            if (_statusLabel != null)
            {
                if (status == SearchStatus.Searching)
                {
                    _statusLabel.Text = Localization.GetText(Unscramble("", "NéAìÎ0"), 0, false);
                    return;
                }

                string text;
                if (_resultCount == 1)
                {
                    text = Localization.GetText(Unscramble("", "LÍ)¤%\u0089^ZÕ"), 0, false) + suffix;
                }
                else
                {
                    text = Localization.GetText(Unscramble("", "`ª¯\u0097ÈÉ\u009BßÆ×÷"), new[] { _resultCount.ToString(Unscramble("\u00924", "")) }) + suffix;
                }

                _statusLabel.Text = text;
            }
        }

        /// <summary>
        /// Falls back to ShowResults when no popup exists yet, so the first batch of any phase can
        /// create it.
        /// </summary>
        private void InsertResults(List<ResultItem> items, int index)
        {
            if (_popup == null)
            {
                ShowResults(items, false);
                return;
            }

            _popup.InsertItems(items, index);
        }

        /// <summary>
        /// Starts from the entry's screen bounds. A wide popup is stretched leftward while keeping
        /// its right edge: X 100 and width 200 become X -200 and width 500, so the right edge stays
        /// at 300. The extra width and height are then added.
        /// </summary>
        private Rectangle GetPopupBounds()
        {
            var bounds = DesktopServices.Screen.GetScreenBounds(this);
            if (WidePopup)
            {
                bounds.X -= bounds.Width * 1.5;
                bounds.Width *= 2.5;
            }

            bounds.Width += ExtraWidth;
            bounds.Height += ExtraHeight;
            return bounds;
        }

        /// <summary>
        /// Disposes the window unless it was already disposed and drops the reference. A delayed
        /// ShowProgressWindowAsync then sees null and does not show it.
        /// </summary>
        private void HideProgressWindow()
        {
            if (_progressWindow != null)
            {
                if (!_progressWindow.IsDisposed)
                {
                    _progressWindow.Hide();
                    _progressWindow.Dispose();
                }

                _progressWindow = null;
            }
        }

        public PopupItem HighlightedItem
        {
            get;

            private set;
        }

        public PopupItem ActivatedItem
        {
            get;

            private set;
        }

        /// <summary>
        /// Handles highlight and click on a popup item. It is ignored while assistant note
        /// generation runs or awaits confirmation. Otherwise it records the highlighted item,
        /// activates action items on click, and records the assistant item, command and matched
        /// entity. It routes assistant requests, adds thoughts, links or an event's source to the
        /// picked items, and activates on a double click, or a single click in all-brains mode.
        /// </summary>
        private void OnPopupItemSelected(object sender, ItemSelectedEventArgs e)
        {
            if (AiAssistant.IsNoteGenerationInProgress || AiAssistant.IsNoteGenerationPendingConfirmation)
            {
                DesktopApp.MainWindow?.Workspace?.Editor?.ShowBusyNotice();
                return;
            }

            SelectedEvent = null;
            _selectedAssistantItem = null;
            _selectedCommand = null;
            _selectedEntity = null;
            HighlightedItem = e.Item;
            // Headers only update HighlightedItem, after all previous selections were cleared
            // above.
            if (e.Item is HeaderItem)
            {
                return;
            }

            if (e.Item is ActionItem)
            {
                if (e.ClickCount > 0)
                {
                    ActivateHighlighted();
                }

                return;
            }

            if (e.Item.AssistantItem != null)
            {
                _selectedAssistantItem = e.Item.AssistantItem;
            }

            if (e.Item.Command != null)
            {
                _selectedCommand = e.Item.Command;
            }

            var matched = e.Item.MatchedEntity;
            if (matched is Thought || matched is Link || matched is CalendarEvent)
            {
                _selectedEntity = matched;
            }

            if (e.IsAssistantRequest)
            {
                if (e.Item.Entity is Thought)
                {
                    AiAssistant.OpenForThought(e.Item.Entity.Id);
                    return;
                }

                if (e.Item.Entity is Link)
                {
                    AiAssistant.OpenForLink(e.Item.Entity.Id);
                }

                return;
            }

            if (e.Item.Entity is Link || e.Item.Entity is Thought)
            {
                var reference = new EntityRef(e.Item.Entity.Id, e.Item.Entity.SearchableEntityType, RefOrigin.SearchResult);
                AddPickedItem(reference);
                // A click with Command or Control held toggles the entity in the brain selection.
                // It returns before activation and before text completion.
                if (e.ClickCount > 0 && (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)))
                {
                    Brain.ToggleSelection(e.Item.Entity);
                    return;
                }
            }
            else if (e.Item.Entity is CalendarEvent)
            {
                SelectedEvent = Brain.GetCalendarEventRecord(e.Item.Entity.Id).CalendarEvent;
                if (SelectedEvent != null)
                {
                    if (SelectedEvent.SourceId.HasValue)
                    {
                        var source = new EntityRef(SelectedEvent.SourceId.Value, SelectedEvent.SourceType, RefOrigin.Unspecified);
                        AddPickedItem(source);
                    }
                }
            }

            if (e.ClickCount > 1 || Mode == SearchEntryMode.AllBrains && e.ClickCount > 0)
            {
                ActivateHighlighted();
                return;
            }

            // In multi-pick mode, PickedItems is derived from the entry text. So this completes
            // the text only when the entity's name is not yet present as a separated entry. The
            // fragment after the last ';' is replaced with the entity's name, followed by a fixed
            // suffix on a click, and SuppressSearch keeps that programmatic edit from starting a
            // new search.
            if (IsMultiPick && !PickedItems.Any(item => item.Id == e.Item.Entity.Id))
            {
                var suffix = "";
                if (e.ClickCount > 0)
                {
                    suffix = Unscramble("ë÷", "");
                }

                SuppressSearch = true;
                var separatorIndex = CurrentText.LastIndexOf(';');
                if (SourceThoughtId.HasValue && separatorIndex != -1)
                {
                    var head = CurrentText.Substring(0, separatorIndex);
                    CurrentText = head + Unscramble("¬¾", "\u0017<@\u0004Þ") + e.Item.Entity.NameForSearch + suffix;
                }
                else
                {
                    CurrentText = e.Item.Entity.NameForSearch + suffix;
                }

                InputController.NotifyTextChanged(TextChangeSource.Completion, false, true);
                SuppressSearch = false;
            }
        }

        /// <summary>
        /// Removes the popup from the shared list and forgets it, so the next ShowResults creates a
        /// fresh one.
        /// </summary>
        private void OnPopupDisposed(object sender, EventArgs e)
        {
            OpenPopups.Remove(_popup);
            _popup = null;
        }

        /// <summary>
        /// Disposal clears _popup through OnPopupDisposed. The thought name cache is emptied even
        /// when no popup exists.
        /// </summary>
        private void ClosePopup()
        {
            if (_popup != null)
            {
                _popup.Dispose();
            }

            _thoughtNames.Clear();
        }

        /// <summary>
        /// True only while a popup is visible and the last search counted at least one result.
        /// </summary>
        public bool HasVisibleResults
        {
            get
            {
                return _popup != null && _popup.Visible && _resultCount > 0;
            }
        }

        /// <summary>
        /// Creates the window once, placed just below the entry with the entry's width and a height
        /// of 20. It then waits 250 ms and shows the window only if the request was not cancelled,
        /// no results have arrived and the window was not hidden in the meantime. Any visible popup
        /// is closed first so the two do not overlap.
        /// </summary>
        private async Task ShowProgressWindowAsync(SearchRequest request)
        {
            if (_progressWindow == null)
            {
                _progressWindow = new SearchProgressWindow(this);
                _progressWindow.Decorated = false;
                _progressWindow.Resizable = false;
                _progressWindow.Padding = 0;
                _progressWindow.CanBecomeKey = false;
                _progressWindow.ShowInTaskbar = false;
                var content = new HBox();
                var spinner = new BusySpinner();
                spinner.HeightRequest = 20;
                spinner.WidthRequest = 20;
                content.PackStart(spinner);
                content.PackStart(new ThemedLabel(Localization.GetText(Unscramble("«ef|vtqOBMS2c\u0007>\u0003\u001B\u0013\u001F\u0017ëë", "ùdÄÕ\\\u000E1W\u001C"), 0, false)));
                _progressWindow.Content = content;
                var location = DesktopServices.Screen.GetScreenLocation(this);
                _progressWindow.ScreenBounds = new Rectangle(location.X, location.Y + ScreenBounds.Height, ScreenBounds.Width, 20);
            }

            if (_progressWindow.Visible)
            {
                return;
            }

            await Task.Delay(250);
            if (request.IsCancelled || request.ResultsArrived || _progressWindow == null)
            {
                return;
            }

            if (IsPopupVisible)
            {
                ClosePopup();
            }

            _progressWindow.Show();
        }

        /// <summary>
        /// Shared by every SearchEntry instance. Popups are added when created and removed in
        /// OnPopupDisposed, and CurrentPopup returns the last one.
        /// </summary>
        private static List<SearchResultsPopup> OpenPopups = new List<SearchResultsPopup>();

        /// <summary>
        /// CurrentBrain limits the scope to the current brain and shows exact matches only.
        /// AllBrains searches everywhere, adds section headers, includes partial matches and other
        /// brains, and activates on a single click.
        /// </summary>
        public enum SearchEntryMode
        {
            CurrentBrain = 0,
            AllBrains = 1,
        }

        /// <summary>
        /// Passed to UpdateStatus. Searching shows a fixed caption instead of a count, and Complete
        /// drops the suffix added to the count text.
        /// </summary>
        private enum SearchStatus
        {
            FirstResults = 0,
            MoreResults = 1,
            Waiting = 2,
            Cancelled = 3,
            Complete = 4,
            Searching = 5,
        }
    }
}
