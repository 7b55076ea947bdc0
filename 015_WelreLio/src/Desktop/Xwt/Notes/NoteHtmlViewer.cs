/*
 * Builds and lays out the formatting toolbar above a note editor, along with its find and replace
 * bars, a table action bar and a bar for accepting or rejecting AI-generated note content. Toolbar
 * widgets are created once, on the first layout, from six ToolbarCommands item lists ordered from
 * widest to narrowest. Each layout picks the list that fits the width the enclosing NotePane
 * reports and wraps it greedily into HBox rows. Layout requests from resizing, pane width changes
 * and settings toggles pass through a debouncer and run on the UI thread, and a static batch
 * retries viewers whose parent is not yet shown. Caret moves and document edits refresh toggle
 * states, enabled states, color swatches, the style drop-down and the word count label from the
 * organizer's current formatting.
 */
using Ixlerio;
using Ixlerio.Documents;
using Ixlerio.Editing;
using SkiaSharp;
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Desktop.XwtUi.Notes.Commands;
using WelreLio.Desktop.XwtUi.Notes.Controls;
using WelreLio.Drawing;
using WelreLio.Plex;
using WelreLio.Utils;
using WelreLio.Utils.Logging;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;

namespace WelreLio.Desktop.XwtUi.Notes
{
    public class NoteHtmlViewer : VBox
    {
        /// <summary>
        /// Shared by every viewer; the logger name comes from Unscramble, which runs once during
        /// static initialization.
        /// </summary>
        private static readonly ILogger _log = LogManager.GetLogger(Unscramble("\u007FZ\\\u00025/<2M.\u0014\u000B\u0014òâäµéÌÊÖêª£¿¸\u0080\u009A", "Qôuojþ\u008D^ Úµ\u000EÈ"));
        /// <summary>
        /// Holds viewers that asked for a layout before their parent was shown. QueueDeferredLayout
        /// adds to this set and one scheduled callback drains it for all instances at once, so a
        /// viewer queued twice is still laid out once.
        /// </summary>
        private static HashSet<NoteHtmlViewer> _toolbarsAwaitingLayout = new HashSet<NoteHtmlViewer>();
        /// <summary>
        /// True while a drain of _toolbarsAwaitingLayout is scheduled, so viewers queued meanwhile
        /// join that batch instead of scheduling another callback.
        /// </summary>
        private static bool _deferredLayoutScheduled = false;
        /// <summary>
        /// Built on the first AttachStyleMenu call and then reused by every viewer; later calls
        /// with different items do not rebuild it.
        /// </summary>
        private static List<StyleMenuEntry> _styleMenuEntries = null;

        #region Fields

        /// <summary>
        /// Supplies the editor view, the note id, the AI content variants and the caret-context
        /// flags that UpdateButtonStates combines into enabled states.
        /// </summary>
        private readonly NoteEditorHost _host;
        /// <summary>
        /// Collapses bursts of RequestLayout calls into calls to OnLayoutRequested after
        /// _layoutDelay milliseconds; the bool payload is the force flag.
        /// </summary>
        private Debouncer<bool> _layoutDebouncer;
        /// <summary>
        /// False for a read-only viewer. Buttons and drop-downs take this as their Sensitive value,
        /// so a read-only note shows a mostly disabled toolbar.
        /// </summary>
        private readonly bool _isEnabled;
        /// <summary>
        /// Backs ShowInsertDropDown and is kept separately because the property may be set before
        /// BuildToolbar creates the drop-down; BuildToolbar applies the stored value when it does.
        /// </summary>
        private bool _showInsertDropDown;
        private const double IconSize = 20;
        private Label _wordCountLabel;
        /// <summary>
        /// Set at the start of BuildToolbar so the widgets are created once per viewer; later
        /// layouts reuse them.
        /// </summary>
        private bool _isBuilt;
        /// <summary>
        /// The color each swatch currently shows. SetColorIcon records it and ShowColorPicker reads
        /// it to seed the picker. It stays null until the first SetColorIcon call for that button.
        /// </summary>
        private PaletteColor? _shownTextColor;
        private PaletteColor? _shownHighlightColor;
        /// <summary>
        /// The bars and their controls are created by BuildToolbar and stay null until the first
        /// layout; the visibility properties check for null before touching them.
        /// </summary>
        private HBox _findBar;
        private SearchTextEntry _findEntry;
        private ToolbarButton _findNextButton;
        private ToolbarButton _findPreviousButton;
        private ToolbarButton _closeFindButton;
        private HBox _replaceBar;
        private SearchTextEntry _replaceEntry;
        private Button _replaceButton;
        private Button _replaceAllButton;
        private VBox _findSeparator;
        private HBox _tableBar;
        private ToolbarButton _tableStyleButton;
        private TableActionButton _insertColumnButton;
        private TableActionButton _insertRowButton;
        private TableActionButton _deleteRowButton;
        private TableActionButton _deleteColumnButton;
        private TableActionButton _deleteTableButton;
        private VBox _tableSeparator;
        public HBox AiConfirmationBar;
        private VBox _aiSeparator;
        private ToolbarTextButton _acceptAiButton;
        private ToolbarTextButton _rejectAiButton;
        private ToolbarTextButton _keepOriginalButton;
        /// <summary>
        /// Text of the last search that was started or advanced. Find, Replace and the replace-all
        /// handler compare it with the entry to tell whether the organizer's search still matches
        /// what was typed. CloseFind resets it to null.
        /// </summary>
        private string _lastSearchText;
        /// <summary>
        /// Cached NotePane ancestor and the child of that pane which contains this viewer.
        /// GetAvailableWidth finds them once and then uses them to ask the pane for this column's
        /// width.
        /// </summary>
        private NotePane _pane;
        private Widget _paneChild;
        /// <summary>
        /// Set at the end of the first UpdateLayout that packs widgets. Until then, a layout
        /// request made while the parent is hidden goes into the static deferred batch.
        /// </summary>
        private bool _hasBeenLaidOut;
        /// <summary>
        /// Width used by the last layout; an unforced layout at the same width returns early. It
        /// starts at 0, and any width of 2 or less leaves the toolbar empty.
        /// </summary>
        private double _lastWidth;
        /// <summary>
        /// Guards RegisterStyleGroups so the style items are mapped to groups once per viewer.
        /// </summary>
        private bool _styleGroupsRegistered;
        /// <summary>
        /// Group of the paragraph at the caret, as last passed to UpdateStyleGroup; ShowStyleMenu
        /// marks the entry with this group as selected.
        /// </summary>
        private string _currentStyleGroup;
        private ColorPickerWindow _colorPicker;
        private LinkEditorWindow _linkEditor;
        /// <summary>
        /// DefaultSpacing also serves as the blink timer interval in milliseconds, and
        /// ToolButtonWidth as the number of ticks in one blink pulse.
        /// </summary>
        private const double DefaultSpacing = 10;
        private const double ToolButtonWidth = 25;
        /// <summary>
        /// Blink state for the AI bar. The timer ticks every 10 ms, _blinkTick counts ticks within
        /// one pulse, _blinkOriginalColor is the bar color restored at the end, and _blinksLeft
        /// counts down from BlinkCount pulses.
        /// </summary>
        private System.Timers.Timer _blinkTimer;
        private int _blinkTick;
        private Color _blinkOriginalColor;
        private const int BlinkCount = 3;
        private int _blinksLeft;

        /// <summary>
        /// Debounce delay in milliseconds for layout requests: 50 in tablet mode, 500 otherwise.
        /// </summary>
        private readonly int _layoutDelay = AppIds.IsTabletMode ? 50 : 500;
        /// <summary>
        /// Maps command names to their paragraph-style group. It is filled from toolbar buttons and
        /// style sub-items, and UpdateStyleGroup reads it to toggle the matching buttons and choose
        /// the style icons.
        /// </summary>
        private Dictionary<string, string> _styleGroupByCommand = new Dictionary<string, string>();
        /// <summary>
        /// HBox rows built by the last layout; each holds a greedy run of widgets that fits the
        /// width.
        /// </summary>
        private List<HBox> _rows = new List<HBox>();
        /// <summary>
        /// Sub-items of the insert and more drop-downs. BuildToolbar replaces them with the items
        /// from the last level that contains each drop-down.
        /// </summary>
        public List<ToolbarItem> InsertMenuItems = new List<ToolbarItem>();
        public List<ToolbarItem> MoreMenuItems = new List<ToolbarItem>();
        /// <summary>
        /// Parallel lists indexed by width level, from 0 (widest) to 5 (narrowest). One holds the
        /// widgets shown at that level, the other the estimated total width of those widgets, which
        /// UpdateLayout compares with the available width.
        /// </summary>
        private readonly List<List<Widget>> _widthLevels = new List<List<Widget>>();
        private readonly List<double> _levelWidths = new List<double>();
        /// <summary>
        /// Maps each command name to the widget created for it, across all levels. The button
        /// properties below look widgets up here through GetButton.
        /// </summary>
        private readonly Dictionary<string, Widget> _widgetsByCommand = new Dictionary<string, Widget>();
        /// <summary>
        /// Colors shown on the text and highlight swatches when the selection has no explicit
        /// color. UpdateButtonStates replaces them from the organizer theme on each call.
        /// </summary>
        private PaletteColor _defaultTextColor = PaletteColor.Black;
        private PaletteColor _defaultHighlightColor = PaletteColor.Yellow;
        /// <summary>
        /// Show-changes preference captured when the viewer is created. The AI bar handlers write
        /// it back to the settings because the comparison view forces ShowChanges on.
        /// </summary>
        public bool ShowChangesSetting = EditorState.Settings.ShowChanges;

        #endregion

        /// <summary>
        /// Resolved through _host on each access, so Organizer and Document follow the view the
        /// host currently holds.
        /// </summary>
        private IIxlerioWrapperView Viewer => _host.View;

        public IIxlerioOrganizer Organizer => Viewer.Organizer;

        public RichDocument Document => Organizer.Document;

        /// <summary>
        /// Wires resize, caret, text-change and reload events to layout and state refreshes. The
        /// toolbar widgets are not created here but on the first UpdateLayout. Organizer and
        /// Document are read here, so the host must already expose a view.
        /// </summary>
        public NoteHtmlViewer(NoteEditorHost host, bool readOnly)
        {
            _host = host;
            _isEnabled = !readOnly;
            Spacing = 0;
            BoundsChanged += NoteHtmlViewer_BoundsChanged;
            Organizer.CaretMoved += Organizer_CaretMoved;
            Document.TextChanged += UpdateWordCountLabel;
            Document.Reloaded += Document_Reloaded;
            _layoutDebouncer = new Debouncer<bool>(_layoutDelay, OnLayoutRequested, false);
            ButtonPressed += NoteHtmlViewer_ButtonPressed;
        }

        /// <summary>
        /// A double press on the toolbar toggles the maximized state of the active plex's notes
        /// area; with no active plex it does nothing.
        /// </summary>
        private void NoteHtmlViewer_ButtonPressed(object sender, ButtonEventArgs e)
        {
            if (e.MultiplePress == 2 && BrainWindow.ActivePlex != null)
            {
                BrainWindow.ActivePlex.ToggleNotesMaximized();
            }
        }

        /// <summary>
        /// Detaches the organizer and document handlers added in the constructor, so a disposed
        /// viewer no longer receives those events.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Organizer.CaretMoved -= Organizer_CaretMoved;
            Document.TextChanged -= UpdateWordCountLabel;
            Document.Reloaded -= Document_Reloaded;
            base.Dispose(disposing);
        }

        /// <summary>
        /// A reload replaces the content, so counts and toggle states are recomputed as if the text
        /// had changed.
        /// </summary>
        private void Document_Reloaded(object sender, EventArgs e)
        {
            UpdateWordCountLabel(null, null);
        }

        /// <summary>
        /// Runs on the UI thread. With a selection, the label shows the selected word count and the
        /// tooltip the total word count; without one, the label shows total words and the tooltip
        /// total characters. Until BuildToolbar runs the label is null, and only RefreshState
        /// happens.
        /// </summary>
        private void UpdateWordCountLabel(object sender, DocumentChangedEventArgs e)
        {
            Application.Invoke(() =>
            {
                RefreshState();
                if (_wordCountLabel == null) return;
                if (Organizer.HasSelection)
                {
                    _wordCountLabel.Text = GetSelectionCountText();
                    _wordCountLabel.TooltipText = GetWordCountText();
                    return;
                }
                _wordCountLabel.Text = GetWordCountText();
                _wordCountLabel.TooltipText = GetCharacterCountText();
            }, true);
        }

        /// <summary>
        /// Picks between two translated texts by count. Any count other than 1, zero included, uses
        /// the text formatted with the number; exactly 1 uses the fixed text. For example, 0 or 12
        /// words take the first branch and 1 word takes the second.
        /// </summary>
        private string GetWordCountText()
        {
            if (Document.GetWordCount(_host.NoteId) != 1)
            {
                return Strings.Translate(Unscramble("", ""), 1, new string[] { Document.GetWordCount(_host.NoteId).ToString(Unscramble("\u0088ý", "")) });
            }
            return Strings.Translate(Unscramble("c[O':\u001537\u0011\u0003\u0001TÖçýòÊËÙÖÊ", "¼Ö\u007F\u001AR/è"), 0, false);
        }

        /// <summary>
        /// Applies the same count rule as GetWordCountText to the note's character count.
        /// </summary>
        private string GetCharacterCountText()
        {
            if (Document.GetCharacterCount(_host.NoteId) != 1)
            {
                return Strings.Translate(Unscramble("\u00AD\u0085\u0085\u009DsBj|hLX\u001F{W'?58\u0016\u000C\u00024\u0016äþòùÕÍÝÅ", "ëej(K\u009B9\u0006´("), 1, new string[] { Document.GetCharacterCount(_host.NoteId).ToString(Unscramble("Ì¹", "")) });
            }
            return Strings.Translate(Unscramble("\u000B#'?\u0012-\u000B\u001F\tëù¼ÚÈÆÜÔß·¯£\u009B·\u0087\u009F\u0095\u0098wock", "=|R9\r_$-\u0082\u008Cq"), 0, false);
        }

        /// <summary>
        /// Applies the same count rule to the number of words in the current selection.
        /// </summary>
        private string GetSelectionCountText()
        {
            if (Organizer.SelectedWordCount != 1)
            {
                return Strings.Translate(Unscramble("oG[SN\u0001/;-\u000F\u0015@'\u0019ðÿýìÍÃÞÁ×¶º", "¤rºOÁõ4d{\u0018\u0017"), 1, new string[] { Organizer.SelectedWordCount.ToString(Unscramble("st", "")) });
            }
            return Strings.Translate(Unscramble("ÌæäòíàÈÚÎ®ºá\u0084¸\u0097\u009E\u009E\u008DSm|cqPX", ""), 0, false);
        }

        /// <summary>
        /// Buttons come from command lookups that return null when a command is not on the toolbar,
        /// so a null button is skipped.
        /// </summary>
        private void SetToggled(ToolbarButton button, bool value)
        {
            if (button == null) return;
            button.IsToggled = value;
        }

        /// <summary>
        /// Reversible character mask. The seed is the sum of key[0] through key[3]. Each character
        /// of text is XORed with (seed + i * 7) % 255, because % binds tighter than ^. For example,
        /// with a seed of 300 the third character (i = 2) is XORed with (300 + 14) % 255 = 59.
        /// Applying the same key again gives back the input.
        /// </summary>
        private static string Unscramble(string text, string key)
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
        /// Reports whether a character style is set on the current selection, using the organizer's
        /// combined format. An invalid selection start gives false; a kind with no matching
        /// CharacterFormat flag throws.
        /// </summary>
        internal bool IsStyleActive(FormatKind kind)
        {
            if (Organizer.Selection.Start == TextPosition.Invalid)
            {
                return false;
            }
            CharacterFormat characterFormat;
            ParagraphFormat paragraphFormat;
            Organizer.Formatting.GetFormat(Organizer.Selection, out paragraphFormat, out characterFormat);
            switch (kind)
            {
                case FormatKind.Bold:
                    return characterFormat.Bold;
                case FormatKind.Italic:
                    return characterFormat.Italic;
                case FormatKind.Underline:
                    return characterFormat.Underline;
                case FormatKind.Code:
                    return characterFormat.Code;
                case FormatKind.Strikethrough:
                    return characterFormat.Strikethrough;
                case FormatKind.Superscript:
                    return characterFormat.Superscript;
                case FormatKind.Subscript:
                    return characterFormat.Subscript;
                default:
                    throw new Exception(string.Concat(Unscramble("\u0013#1#\u0012\u000C\u0013\u0003\u001Bá¬õöÀÏûÏÍ¡ë", "\u0095~dÍ.*§H¼"), $"{kind}"));
            }
        }

        /// <summary>
        /// Queues UpdateButtonStates on the UI thread, so callers on any thread can request a
        /// refresh.
        /// </summary>
        public void RefreshState()
        {
            Application.Invoke(UpdateButtonStates, true);
        }

        private void Organizer_CaretMoved(object sender, CaretMovedEventArgs e)
        {
            RefreshState();
        }

        /// <summary>
        /// Setting this before the toolbar is built only stores the value; BuildToolbar applies it
        /// when it creates the drop-down.
        /// </summary>
        public bool ShowInsertDropDown
        {
            get
            {
                return _showInsertDropDown;
            }
            set
            {
                _showInsertDropDown = value;
                if (InsertDropDown != null)
                {
                    InsertDropDown.Visible = _showInsertDropDown;
                }
            }
        }

        /// <summary>
        /// Each bounds change requests an unforced layout. The debouncer and the width check in
        /// UpdateLayout skip the work when the width has not changed.
        /// </summary>
        private void NoteHtmlViewer_BoundsChanged(object sender, EventArgs e)
        {
            RequestLayout(false);
        }

        /// <summary>
        /// Set by BuildToolbar; it stays null before the first layout and when no level has an
        /// insert drop-down item.
        /// </summary>
        public ToolbarDropDownButton InsertDropDown { get; private set; }

        public ToolbarDropDownButton MoreDropDown { get; private set; }

        /// <summary>
        /// Creates all toolbar widgets once. Each item gets a key from its kind plus its command
        /// name or text, and widgetsByKey lets an item that appears on several width levels reuse
        /// one widget, so a widget may sit in several _widthLevels lists. Each level's estimated
        /// width is the sum of its item widths and goes into _levelWidths. The find, replace, table
        /// and AI bars are built afterwards; UpdateLayout packs them.
        /// </summary>
        private void BuildToolbar()
        {
            _isBuilt = true;
            // Top margin of 5 when extra padding is on, else 0; applied to buttons and custom
            // widgets.
            int topMargin = AppIds.UseExtraPadding ? 5 : 0;
            // The order matters: UpdateLayout treats index 0 as widest and reserves the last entry
            // for single-line documents.
            IReadOnlyCollection<ToolbarItem>[] levels = new IReadOnlyCollection<ToolbarItem>[] { ToolbarCommands.WidestItems, ToolbarCommands.WideItems, ToolbarCommands.MediumItems, ToolbarCommands.NarrowItems, ToolbarCommands.NarrowerItems, ToolbarCommands.NarrowestItems };
            Dictionary<string, Widget> widgetsByKey = new Dictionary<string, Widget>();
            for (int level = 0; level < levels.Length; level++)
            {
                IReadOnlyCollection<ToolbarItem> items = levels[level];
                _widthLevels.Add(new List<Widget>());
                double levelWidth = 0;
                foreach (ToolbarItem item in items)
                {
                    // Items of the two kinds tested below keep the bare kind name as their key.
                    // Every other item appends a separator character and its command name, or its
                    // non-empty text when it has no command name.
                    string key = item.Kind.ToString() ?? "";
                    if (key != Unscramble("ÏÆÚÐÊÞ²¢¦", "4\u0018´\u009B*-³£z") && key != Unscramble("NQI\u007F\\.2", ""))
                    {
                        if (item.Command != null && item.Command.Name != null)
                        {
                            key = key + Unscramble("\u0004", "") + item.Command.Name;
                        }
                        else if (item.Text != "")
                        {
                            key = key + Unscramble("±", "ôàe³H\u0019Û\u0089ì·") + item.Text;
                        }
                    }
                    // Plain, toggle and color buttons reuse the widget from an earlier level when
                    // the key was seen before. Otherwise the widget is created, registered under
                    // its command name, and has its style group recorded when the group is
                    // non-empty.
                    if (item.Kind == ToolbarItemKind.Button || item.Kind == ToolbarItemKind.ToggleButton || item.Kind == ToolbarItemKind.ColorButton)
                    {
                        Widget widget = null;
                        if (widgetsByKey.ContainsKey(key))
                        {
                            widget = widgetsByKey[key];
                        }
                        else
                        {
                            ToolbarItemWidget itemWidget = new ToolbarItemWidget(item);
                            widget = itemWidget.Widget;
                            widgetsByKey[key] = widget;
                            if (item.Command != null && item.Command.Name != null)
                            {
                                _widgetsByCommand[item.Command.Name] = widget;
                                string group = item.Group;
                                if (group != null && group != "")
                                {
                                    string commandName = item.Command.Name;
                                    _styleGroupByCommand[commandName] = group;
                                }
                            }
                            widget.Margin = 1;
                            widget.MarginTop = topMargin;
                        }
                        // One command, named by the Unscramble result, stays sensitive even in a
                        // read-only viewer; all other buttons follow _isEnabled.
                        if (item.Command?.Name == Unscramble("\t!!9\u0010D!\n\u0016èù", "¢pþ5\u009EéM"))
                        {
                            widget.Sensitive = true;
                        }
                        else
                        {
                            widget.Sensitive = _isEnabled;
                        }
                        _widthLevels[level].Add(widget);
                        // The estimated width is both margins plus WidthRequest; for example,
                        // margins of 1 and a request of 25 give 27.
                        double width = widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                        levelWidth += width;
                    }
                    else if (item.Kind == ToolbarItemKind.Custom)
                    {
                        ToolbarItemWidget itemWidget = new ToolbarItemWidget(item);
                        Widget widget = itemWidget.Widget;
                        widget.Margin = 1;
                        widget.MarginTop = topMargin;
                        _widthLevels[level].Add(widget);
                        double width = widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                        levelWidth += width;
                    }
                    else if (item.Kind == ToolbarItemKind.Separator)
                    {
                        // Separators are created anew for each level and counted as 3 wide.
                        _widthLevels[level].Add(new ToolbarSeparator() { MarginTop = AppIds.UseExtraPadding ? 4 : 0, MarginBottom = 2 });
                        levelWidth += 3;
                    }
                    else if (item.Kind == ToolbarItemKind.StyleDropDown)
                    {
                        // Created once at 150 wide and registered under its command name; its
                        // sub-items feed both the style group map and the shared style menu.
                        ToolbarDropDownButton styleDropDown;
                        if (widgetsByKey.ContainsKey(key))
                        {
                            styleDropDown = widgetsByKey[key] as ToolbarDropDownButton;
                        }
                        else
                        {
                            string tooltip = string.Format(Unscramble("", ""), item.Text);
                            styleDropDown = new ToolbarDropDownButton(Strings.Translate(Unscramble("", "") + item.Text, 0, false), tooltip, 24, true)
                            {
                                WidthRequest = 150,
                                MarginTop = AppIds.UseExtraPadding ? 6 : 2,
                                MarginBottom = AppIds.UseExtraPadding ? 2 : 4
                            };
                            widgetsByKey[key] = styleDropDown;
                            _widgetsByCommand[item.Command.Name] = styleDropDown;
                            RegisterStyleGroups(item.SubItems);
                            if (item.SubItems != null)
                            {
                                AttachStyleMenu(styleDropDown, item.SubItems);
                            }
                        }
                        styleDropDown.Sensitive = _isEnabled;
                        _widthLevels[level].Add(styleDropDown);
                        levelWidth += 150;
                    }
                    else if (item.Kind == ToolbarItemKind.InsertDropDown)
                    {
                        if (widgetsByKey.ContainsKey(key))
                        {
                            InsertDropDown = widgetsByKey[key] as ToolbarDropDownButton;
                        }
                        else
                        {
                            string tooltip = string.Format(Unscramble("", "/B`\rþZ"));
                            InsertDropDown = new ToolbarDropDownButton(Strings.Translate(Unscramble(";\u0010ëàõõÆ\u0087", "") + item.Text, 0, false), tooltip, 24, true)
                            {
                                WidthRequest = 70,
                                MarginTop = AppIds.UseExtraPadding ? 5 : 2,
                                MarginBottom = AppIds.UseExtraPadding ? 1 : 4
                            };
                            widgetsByKey[key] = InsertDropDown;
                            _widgetsByCommand[item.Command.Name] = InsertDropDown;
                            if (item.SubItems != null)
                            {
                                string menuTooltip = Strings.Translate(Unscramble("", "¸RÓÊz>H\u0018~Ê"), 1, false);
                                AttachDropDownMenu(InsertDropDown, item.SubItems, menuTooltip);
                            }
                        }
                        // Reassigned on each level that has this item, so the exposed list comes
                        // from the last such level.
                        InsertMenuItems = item.SubItems;
                        InsertDropDown.Sensitive = _isEnabled;
                        _widthLevels[level].Add(InsertDropDown);
                        InsertDropDown.Visible = _showInsertDropDown;
                        levelWidth += 70;
                    }
                    else if (item.Kind == ToolbarItemKind.MoreDropDown)
                    {
                        if (widgetsByKey.ContainsKey(key))
                        {
                            MoreDropDown = widgetsByKey[key] as ToolbarDropDownButton;
                        }
                        else
                        {
                            string tooltip = string.Format(Unscramble("÷ÂÔúÍ§¤ºõ¦\u008C\u0083\u009C\u008Ai}:ROHWRMk\u0002<.\u0004\u001BA?\u0013÷îàí\u008E×ÀÒ", "Ü\u00ADö\"\u00955¿\u000B\u0095"));
                            MoreDropDown = new ToolbarDropDownButton(Strings.Translate(Unscramble("MzqNK_\\\u0011", "q\u009E\u0090m«çju=[") + item.Text, 0, false), tooltip, 24, true)
                            {
                                WidthRequest = 65,
                                MarginTop = AppIds.UseExtraPadding ? 5 : 2,
                                MarginBottom = AppIds.UseExtraPadding ? 1 : 4
                            };
                            widgetsByKey[key] = MoreDropDown;
                            _widgetsByCommand[item.Command.Name] = MoreDropDown;
                            if (item.SubItems != null)
                            {
                                string menuTooltip = Strings.Translate(Unscramble("J\u007FzsDBW\u0014\u000F';3.J\"\u001C\nåõú", ""), 1, false);
                                AttachDropDownMenu(MoreDropDown, item.SubItems, menuTooltip);
                            }
                        }
                        MoreMenuItems = item.SubItems;
                        MoreDropDown.Sensitive = _isEnabled;
                        _widthLevels[level].Add(MoreDropDown);
                        levelWidth += 65;
                    }
                    else if (item.Kind == ToolbarItemKind.WordCount)
                    {
                        if (widgetsByKey.ContainsKey(key))
                        {
                            _wordCountLabel = widgetsByKey[key] as Label;
                        }
                        else
                        {
                            _wordCountLabel = new ToolbarLabel("");
                            _wordCountLabel.MarginRight = 5;
                            _wordCountLabel.TextAlignment = Alignment.End;
                            _wordCountLabel.TextColor = ThemeColors.SecondaryText;
                            widgetsByKey[key] = _wordCountLabel;
                        }
                        _widthLevels[level].Add(_wordCountLabel);
                        levelWidth += 55;
                    }
                }
                // Adds one total per level, so _levelWidths[i] stays paired with _widthLevels[i].
                _levelWidths.Add(levelWidth);
            }

            // Find bar with an entry and previous, next and close buttons, hidden until ShowFind.
            _findBar = new HBox() { Spacing = 0, Visible = false };
            _findEntry = new SearchTextEntry(EditorMode.SingleLine, true, false, true)
            {
                MarginTop = AppIds.UseExtraPadding ? 5 : 2,
                MarginBottom = AppIds.UseExtraPadding ? 2 : 0,
                MarginLeft = 5,
                MarginRight = 2,
                PlaceholderText = Strings.Translate(Unscramble("", "*Æ¬Ä\u0083ó¤çÏ"), 0, false)
            };
            _findNextButton = new ToolbarButton(Unscramble("\u00A0\u0093fHcyvH\u0003p^1\"$8.K%\u001E\u001Bæíü¸ÓËß×Êî\u0089¡¡¹\u0090Ä¿\u009Dxs erD", ""), Unscramble("\u00191\u0011\t\0?åáûùï\u008Aå×Á´", "")) { MarginTop = AppIds.UseExtraPadding ? 2 : 0 };
            _findPreviousButton = new ToolbarButton(Unscramble("", ""), Unscramble("", "5\u0082!W~/µ\u0010L")) { MarginTop = AppIds.UseExtraPadding ? 2 : 0 };
            _closeFindButton = new ToolbarButton(Unscramble("ÍÈÂìÇÝª¤ÿ\u009Cº\u0095\u0086\u0080\u0094s$Xu~AHG\u0015\u000C&$2-K\"\u001C\u000Eäû¡ÒòÊÎ\u009CÉ®\u00A0", "\u0089Öú>Îy"), Unscramble("", "Lä\u0007§\u008Béúñk\tý")) { MarginRight = 2, MarginTop = AppIds.UseExtraPadding ? 2 : 0 };
            _findBar.PackStart(_findEntry, true);
            _findBar.PackStart(_findPreviousButton);
            _findBar.PackStart(_findNextButton);
            _findBar.PackStart(_closeFindButton);

            // The replace bar shares visibility with the find bar: ShowFind shows both and
            // CloseFind hides both.
            _replaceBar = new HBox() { Spacing = 0, Visible = false };
            _replaceEntry = new SearchTextEntry(EditorMode.SingleLine, true, false, true)
            {
                MarginTop = AppIds.UseExtraPadding ? 5 : 2,
                MarginLeft = 5,
                MarginRight = 2
            };
            _replaceEntry.PlaceholderText = Strings.Translate(Unscramble("¤\u009E\u008CetKquWEC\u0016m#=8:\u0001\u000C", ""), 0, false);
            _replaceButton = CreateButton(Strings.Translate(Unscramble("]uUM\\sY-?=+N5\u000B\u0005\u0010âéô", "\\\u0019ÇÕ§S¼øq\u0004(U¼"), 0, false));
            _replaceAllButton = CreateButton(Strings.Translate(Unscramble("¶oskfYGCEWMh\u001F1+\u000E\u0008\u0013\u0012?éà", ""), 0, false));
            _replaceBar.PackStart(_replaceEntry, true);
            _replaceBar.PackStart(_replaceButton);
            _replaceBar.PackStart(_replaceAllButton);

            // The 1-pixel separator lines toggle together with the bar they sit above.
            _findSeparator = new VBox() { BackgroundColor = ThemeColors.ToolbarSeparator, HeightRequest = 1, Visible = false };

            _closeFindButton.Activated += (sender, e) =>
            {
                CloseFind();
            };
            _findNextButton.Activated += (sender, e) =>
            {
                Find(true);
            };
            _findPreviousButton.Activated += (sender, e) =>
            {
                Find(false);
            };
            _replaceButton.Clicked += (sender, e) =>
            {
                Replace(true);
            };
            // Makes sure the organizer has a current match for the typed text before replacing
            // all. A new search starts when nothing is selected or the entry text has changed.
            _replaceAllButton.Clicked += (sender, e) =>
            {
                if (!Organizer.HasSelection || _lastSearchText != _findEntry.Text)
                {
                    Find(true);
                }
                Organizer.ReplaceAll(_replaceEntry.Text);
            };
            // Enter searches forward and Escape closes the find and replace bars; setting Handled
            // stops the key from reaching the entry itself.
            _findEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    Find(true);
                    e.Handled = true;
                    return;
                }
                if (e.Key == Key.Escape)
                {
                    CloseFind();
                    e.Handled = true;
                }
            };
            // In the replace entry, Enter replaces the current match (or finds one first) and
            // Escape closes the bars.
            _replaceEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    Replace(true);
                    e.Handled = true;
                    return;
                }
                if (e.Key == Key.Escape)
                {
                    CloseFind();
                    e.Handled = true;
                }
            };

            // Shown while an AI result awaits a decision; 30 high in tablet mode and 45 otherwise.
            // The expanding spacers on both sides center the content.
            AiConfirmationBar = new HBox() { BackgroundColor = ThemeColors.AiConfirmationBackground, HeightRequest = AppIds.IsTabletMode ? 30 : 45, Visible = false };
            HBox leftSpacer = new HBox() { ExpandHorizontal = true };
            HBox rightSpacer = new HBox() { ExpandHorizontal = true };
            HBox aiContent = new HBox()
            {
                Spacing = DefaultSpacing,
                MarginTop = AppIds.IsTabletMode ? 0 : 2,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center,
                ExpandHorizontal = true
            };
            ToolbarLabel aiPromptLabel = new ToolbarLabel(Strings.Translate(Unscramble("p*86)O)\u0006\"\u0015ëþõñÔàËÛÙ±«¥±°\u0088®\u009B\u0095eccu[OLXT%g\u0006>;\u0012", "ô&ÈZ\u001CÖ"), 0, false) + Unscramble("«", "g´~ö¸4Òe&\u0014"));
            aiPromptLabel.MarginBottom = AppIds.IsTabletMode ? 0 : 5;
            // Chooses which version the editor loads: index 0 is the original, 1 the generated
            // content (the default), and 2 the comparison.
            ToolbarComboBox versionComboBox = new ToolbarComboBox()
            {
                MarginTop = 5,
                MarginBottom = 5,
                MarginRight = 24,
                WidthRequest = 92,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            versionComboBox.Items.Add(Strings.Translate(Unscramble("ÚôÖÌÃ\u0099ÿ¬\u0098»µ\u0094\u008F\u0087\u0082º`bvh@\\FYS\u0007$<?\t\u0015\u00031\u0015âæþÿ±éßÝÜ«§±»", ""), 0, false));
            versionComboBox.Items.Add(Strings.Translate(Unscramble("", ";K©z}Ì¶¤lÛ"), 0, false));
            versionComboBox.Items.Add(Strings.Translate(Unscramble("\u009A´\u0096\u008C\u0083Ù¿oY|tWNXCy \"6(\0\u001C\u0006\u0019\u0013ÇäüÿÉÕÃñÕ¢¦¾¿ñ«\u0088\u0086\u009Cfn", ""), 0, false));
            versionComboBox.SelectedIndex = 1;
            // Ignored while the bar is hidden, so the accept, reject and keep handlers can reset
            // SelectedIndex to 1 after hiding the bar without reloading content. Each change first
            // re-enables the three buttons and restores the user's show-changes setting. Index 0
            // disables accept; index 2 forces show changes on and marks the organizer as
            // comparing. Any other index loads the generated content.
            versionComboBox.SelectionChanged += (sender, e) =>
            {
                if (!IsAiConfirmationVisible)
                {
                    return;
                }
                _acceptAiButton.Sensitive = true;
                _rejectAiButton.Sensitive = true;
                _keepOriginalButton.Sensitive = true;
                EditorState.Settings.ShowChanges = ShowChangesSetting;
                switch (versionComboBox.SelectedIndex)
                {
                    case 0:
                        Organizer.Document.LoadContent(_host.NoteId, _host.OriginalContent);
                        _acceptAiButton.Sensitive = false;
                        break;
                    case 1:
                    default:
                        Organizer.Document.LoadContent(_host.NoteId, _host.GeneratedContent);
                        break;
                    case 2:
                        Organizer.Document.LoadContent(_host.NoteId, _host.ComparisonContent);
                        EditorState.Settings.ShowChanges = true;
                        Organizer.IsComparing = true;
                        break;
                }
                UpdateShowChangesButton();
            };
            _acceptAiButton = new ToolbarTextButton(Strings.Translate(Unscramble("\u001B\u000F\u000C\u0018\u0014å§ÑþÊÍÃÆÝ©¼\u0088³³\u0081\u0099\u0093\u008DhgaUrJM[K-\u0003'40\u000C\r_9\u001Cåèäï", "\u0018g\u0006ÙÍØ+¥ÙÈ"), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = AppIds.IsTabletMode ? 60 : 80,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Accepting saves the generated content and clears the pending-AI flags on the host,
            // the organizer and ToolbarCommands. The bar is hidden before SelectedIndex is reset,
            // so the change handler returns early.
            _acceptAiButton.Clicked += (sender, e) =>
            {
                EditorState.Settings.ShowChanges = ShowChangesSetting;
                UpdateShowChangesButton();
                Organizer.Document.LoadContent(_host.NoteId, _host.GeneratedContent);
                Organizer.Document.Save(_host.NoteId, true);
                _host.SetAiConfirmationPending(false);
                IsAiConfirmationVisible = false;
                ToolbarCommands.PendingAiRequest = null;
                Organizer.IsAiGenerating = false;
                ToolbarCommands.IsNoteGenerationPendingConfirmation = false;
                Organizer.IsAiResultPending = false;
                versionComboBox.SelectedIndex = 1;
            };
            _rejectAiButton = new ToolbarTextButton(Strings.Translate(Unscramble("\u007F+(<89K-\u001A.éçúñõÐì××¥µ¯¡µ\u008C\u0084²\u0097naggqgCPTP!c\u0006>\u0006\u0006", ""), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = AppIds.IsTabletMode ? 60 : 80,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Rejecting reloads and saves the original content, restores the selection the host
            // saved, marks feedback as sent and reports a rejection to the assistant.
            _rejectAiButton.Clicked += (sender, e) =>
            {
                EditorState.Settings.ShowChanges = ShowChangesSetting;
                UpdateShowChangesButton();
                Organizer.Document.LoadContent(_host.NoteId, _host.OriginalContent);
                Organizer.Document.Save(_host.NoteId, true);
                Organizer.RestoreSelection(_host.SavedSelection, false);
                _host.SetAiConfirmationPending(false);
                IsAiConfirmationVisible = false;
                ToolbarCommands.PendingAiRequest = null;
                Organizer.IsAiGenerating = false;
                ToolbarCommands.IsNoteGenerationPendingConfirmation = false;
                Organizer.IsAiResultPending = false;
                EditorState.AiFeedbackSent = true;
                ToolbarCommands.AiAssistant.Report(new AiFeedback(AiFeedbackKind.Rejected));
                versionComboBox.SelectedIndex = 1;
            };
            _keepOriginalButton = new ToolbarTextButton(Strings.Translate(Unscramble("\u0002$57\r\u000E^6\u0017ÑäüïÆÀÛñØª®\u00A0¸\u0094\u008E\u0081\u009B¿ketpRJj\\]/%6v\u001B\u000F\u001E\u0017\u001Aðí", "²À`r®\u001E¸\u0087Õ "), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = AppIds.IsTabletMode ? 60 : 80,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Keeps the original content as reject does, but neither restores the selection nor
            // sends feedback.
            _keepOriginalButton.Clicked += (sender, e) =>
            {
                EditorState.Settings.ShowChanges = ShowChangesSetting;
                UpdateShowChangesButton();
                Organizer.Document.LoadContent(_host.NoteId, _host.OriginalContent);
                Organizer.Document.Save(_host.NoteId, true);
                _host.SetAiConfirmationPending(false);
                IsAiConfirmationVisible = false;
                ToolbarCommands.PendingAiRequest = null;
                Organizer.IsAiGenerating = false;
                ToolbarCommands.IsNoteGenerationPendingConfirmation = false;
                Organizer.IsAiResultPending = false;
                versionComboBox.SelectedIndex = 1;
            };
            aiContent.PackStart(leftSpacer, true, true);
            aiContent.PackStart(aiPromptLabel);
            aiContent.PackStart(versionComboBox);
            aiContent.PackStart(_acceptAiButton);
            aiContent.PackStart(_rejectAiButton);
            aiContent.PackStart(_keepOriginalButton);
            aiContent.PackStart(rightSpacer, true, true);
            AiConfirmationBar.PackStart(aiContent, true, true);
            _aiSeparator = new VBox() { BackgroundColor = ThemeColors.ToolbarSeparator, HeightRequest = 1, Visible = false };

            // Table bar with the table style button, row and column insert and delete buttons, and
            // a delete-table button; 30 high and hidden until IsTableBarVisible is set.
            _tableBar = new HBox() { Spacing = 1, HeightRequest = 30, Visible = false, MarginLeft = 5, MarginRight = 2 };
            ToolbarLabel tableLabel = new ToolbarLabel(Strings.Translate(Unscramble("G\u007Fc{ViWS5'=x\t\u0005\t\u001E\u001C", "Z\\\u0006LIÒPÀÂ\u0016Î\u001B"), 0, false) + Unscramble("ª", "c§?Fp\u0014Ñ\u001Dm\u007Fìgîh"));
            _tableStyleButton = new TableActionButton(ToolbarCommands.Get<TableStyleCommand>(), Unscramble("-èâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¹\u009A\u009Fahg5lFDRMk\u0002<.\u0004\u001BA\"\u001Cæç÷ÍÈÂÃÐ\u0092³¤¶", "\nøÍ¨WV\u0017¢[Û"), Unscramble("\u0001&=:?\u000B\u0008]4îüêåÉÅÉÞÜî\u0093¯·°\u0086¾\u0099\u009Dmb", "\n,\u008F|lö?\u0092}=")) { MarginTop = 2, MarginLeft = 5, WidthRequest = ToolButtonWidth };
            _tableBar.PackStart(tableLabel);
            _tableBar.PackStart(_tableStyleButton);
            ToolbarSeparator firstTableSeparator = new ToolbarSeparator() { MarginTop = AppIds.UseExtraPadding ? 4 : 2, MarginBottom = 2 };
            _tableBar.PackStart(firstTableSeparator);
            _insertRowButton = new TableActionButton(ToolbarCommands.Get<InsertRowCommand>(), Unscramble("", "\u0090h\u0082çW¿%"), Unscramble("«\u0080\u009B\u0090dbw4oG[SN\u0010*05\u0005I#\u001A\næÆôþë", "")) { MarginTop = 2, WidthRequest = ToolButtonWidth };
            _insertColumnButton = new TableActionButton(ToolbarCommands.Get<InsertColumnCommand>(), Unscramble("MHBlG]*$\u007F\u001C:\u0015\u0006\0\u0014ò§ÙúÿÂÉÀ\u0094\u008F§»³®Ê¥\u009D\u008Dd{![rRNq\\,+\u001C<;\u000B\u001E_\u0008\u0011á", ""), Unscramble("\u00A0\u0085\u009C\u0095aij;RL^TKk'/8>L$\u001F\u0001\u001B×åôòÕ", "")) { MarginTop = 2, WidthRequest = ToolButtonWidth };
            _deleteRowButton = new TableActionButton(ToolbarCommands.Get<DeleteRowCommand>(), Unscramble("BuAi@X))`\u00119\u0010\u0001\u0005\u0017\u000F¨ÄùúÅÌÃ\u0099ðª¸¶©Ï¦\u0080\u0082\u0098v\"^uWMlSQ(\u001E\"w\u0010\t\t", ""), Unscramble("uR)&37\u0004I \u001A\u0008æùÅùýÊÈ\u009Aö\u00AD¿µ\u0082®", "\u00A0Õ6\u0089\u008FO\u0002l¸§®®Ö#")) { MarginTop = 2, WidthRequest = ToolButtonWidth };
            _deleteColumnButton = new TableActionButton(ToolbarCommands.Get<DeleteColumnCommand>(), Unscramble("", ""), Unscramble(">ëæÿøÎÃ\u0080ûÓ·¯¢\u008C¾\u0084\u0081\u0091ÕNeg}[IZZ", "")) { MarginTop = 2, WidthRequest = ToolButtonWidth };
            _tableBar.PackStart(_insertRowButton);
            _tableBar.PackStart(_insertColumnButton);
            _tableBar.PackStart(_deleteRowButton);
            _tableBar.PackStart(_deleteColumnButton);
            ToolbarSeparator secondTableSeparator = new ToolbarSeparator() { MarginTop = AppIds.UseExtraPadding ? 4 : 2, MarginBottom = 2 };
            _tableBar.PackStart(secondTableSeparator);
            _deleteTableButton = new TableActionButton(ToolbarCommands.Get<DeleteTableCommand>(), Unscramble("", ";ª\u0014M|r´\u008A"), Unscramble("\u001C\t\0\u0019\u001Aìí¾ÙñÑÉÀî\u00A0ª£³ó\u00A0\u009E\u0082\u0095hknbxgD^L-)\u0001'\u000E\u000C\u001D", "")) { MarginTop = 2, WidthRequest = ToolButtonWidth };
            _tableBar.PackStart(_deleteTableButton);
            _tableSeparator = new VBox() { BackgroundColor = ThemeColors.ToolbarSeparator, HeightRequest = 1, Visible = false };
        }

        void CreateButton_Unused() { }

        /// <summary>
        /// Creates a text button; in tablet mode all of its margins are set to 2.
        /// </summary>
        private Button CreateButton(string text)
        {
            Button button = new ToolbarTextButton(text);
            if (AppIds.IsTabletMode)
            {
                button.Margin = 2;
            }
            return button;
        }

        /// <summary>
        /// Opens the given items as a menu. It appears below the button when the button is shown,
        /// the viewer is wider than DefaultSpacing (10), no overlay popup is open and the
        /// attachment source matches the selection in the plex. Otherwise the menu pops up on the
        /// plex canvas near the source.
        /// </summary>
        public void ShowDropDownMenu(ToolbarDropDownButton button, List<ToolbarItem> items)
        {
            // A thought source matches when it is the active thought and no link is selected. A
            // link source matches when it is the selected link and its label is absent or hidden.
            // Any other source counts as matching.
            bool menuMatchesSelection = true;
            IAttachmentSource source = BrainWindow.AttachmentState.Source;
            if (BrainWindow.AttachmentState.Source is Thought)
            {
                menuMatchesSelection = ((BrainObject)(source as Thought)).Id == BrainWindow.AttachmentState.ActiveThoughtId && BrainWindow.AttachmentState.SelectedLink == null;
            }
            else if (source is Link)
            {
                menuMatchesSelection = BrainWindow.AttachmentState.SelectedLink != null
                    && ((BrainObject)(source as Link)).Id == ((BrainObject)BrainWindow.AttachmentState.SelectedLink).Id
                    && (BrainWindow.AttachmentState.LinkLabel == null || BrainWindow.AttachmentState.LinkLabel.Mode == LinkLabel.DisplayMode.Hidden);
            }

            bool canShowBelowButton = WidgetUtils.IsShown(button) && Size.Width > DefaultSpacing && BrainWindow.ActivePlex.Overlay.OpenPopup == null;
            if (canShowBelowButton & menuMatchesSelection)
            {
                Menu buttonMenu = ToolbarCommands.CreateMenu();
                ToolbarCommands.FillMenu(null, buttonMenu, items, button.ParentWindow as BrainWindow, true, true);
                WidgetUtils.PopupBelow(buttonMenu, button);
                return;
            }

            // The mouse position serves as the anchor when the source is neither a thought nor a
            // link.
            float x = (float)global::Xwt.Desktop.MouseLocation.X;
            float y = (float)global::Xwt.Desktop.MouseLocation.Y;
            if (source is Thought)
            {
                if (BrainWindow.AttachmentState.ActiveThoughtVisual == null)
                {
                    return;
                }
                // Twice the distance from top to center gives the visual's height, so y lands at
                // its bottom edge; for example, top 100 and center Y 130 give a height of 60 and y
                // = 160.
                float height = (BrainWindow.AttachmentState.ActiveThoughtVisual.Center.Y - BrainWindow.AttachmentState.ActiveThoughtVisual.Bounds.Top) * 2f;
                x = BrainWindow.AttachmentState.ActiveThoughtVisual.Bounds.Left;
                y = BrainWindow.AttachmentState.ActiveThoughtVisual.Bounds.Top + height;
            }
            else if (source is Link)
            {
                PlexLayout.LinkVisual linkVisual;
                BrainWindow.AttachmentState.TryGetLinkVisual(((BrainObject)(source as Link)).Id, out linkVisual);
                // Without a visual for the link there is nothing to anchor the menu to, so no menu
                // opens.
                if (linkVisual == null)
                {
                    return;
                }
                x = linkVisual.LabelPosition.X;
                y = linkVisual.LabelPosition.Y;
            }
            Menu menu = ToolbarCommands.CreateMenu();
            ToolbarCommands.FillMenu(null, menu, items, BrainWindow.Main, true, true);
            menu.Popup(BrainWindow.ActivePlex.Canvas, x, y);
        }

        /// <summary>
        /// A first press selects a match instead of replacing: with no selection, or when the entry
        /// text differs from the last search, it only runs Find. Otherwise it replaces the
        /// selection when the organizer allows it, then moves to the next match in the given
        /// direction.
        /// </summary>
        public void Replace(bool forward)
        {
            if (!Organizer.HasSelection || _lastSearchText != _findEntry.Text)
            {
                Find(forward);
                return;
            }
            if (Organizer.CanReplace)
            {
                Organizer.ReplaceSelection(_replaceEntry.Text);
            }
            Organizer.FindNext(forward ? SearchDirection.Forward : SearchDirection.Backward);
        }

        /// <summary>
        /// Clears the search highlight and forgets the last text, so the next Find starts a new
        /// search. It then hides both bars and returns focus to the editor.
        /// </summary>
        private void CloseFind()
        {
            Organizer.ClearSearch();
            _lastSearchText = null;
            _findBar.Visible = false;
            _replaceBar.Visible = false;
            _findSeparator.Visible = false;
            Viewer.FocusEditor();
            UpdateWordCountLabel(null, null);
        }

        /// <summary>
        /// An empty entry does nothing. A new search starts only when the text has changed, so
        /// repeated presses step through the matches. The word count label is refreshed afterwards
        /// and shows the selection count whenever the organizer has a selection.
        /// </summary>
        public void Find(bool forward)
        {
            if (_findEntry.Text.Length == 0)
            {
                return;
            }
            if (_lastSearchText != _findEntry.Text)
            {
                Organizer.StartSearch(_findEntry.Text, false, false, false);
            }
            Organizer.FindNext(forward ? SearchDirection.Forward : SearchDirection.Backward);
            _lastSearchText = _findEntry.Text;
            UpdateWordCountLabel(this, null);
        }

        /// <summary>
        /// Focus moves to the entry 10 ms later, after the bars are shown. If the entry already has
        /// text, the search restarts and the text is selected for overwriting.
        /// </summary>
        public void ShowFind()
        {
            _findBar.Visible = true;
            _replaceBar.Visible = true;
            _findSeparator.Visible = true;
            XwtHelper.Schedule(10, () =>
            {
                _findEntry.SetFocus();
                return false;
            });
            if (_findEntry.Text.Length > 0)
            {
                Organizer.StartSearch(_findEntry.Text, false, false, false);
                _lastSearchText = _findEntry.Text;
                UpdateWordCountLabel(this, null);
                _findEntry.SelectAll();
            }
        }

        /// <summary>
        /// Showing or hiding the bar shifts the editor's view rectangle by the bar height plus the
        /// separator height plus 1: 45 + 1 + 1 = 47 on desktop and 30 + 1 + 1 = 32 in tablet mode,
        /// negated when hiding. Setting the current value, or any value before the toolbar is
        /// built, does nothing.
        /// </summary>
        public bool IsAiConfirmationVisible
        {
            get
            {
                return AiConfirmationBar != null && AiConfirmationBar.Visible;
            }
            set
            {
                if (AiConfirmationBar == null || value == AiConfirmationBar.Visible)
                {
                    return;
                }
                AiConfirmationBar.Visible = value;
                _aiSeparator.Visible = value;
                int offset = (int)(AiConfirmationBar.HeightRequest + _aiSeparator.HeightRequest) + 1;
                if (!AiConfirmationBar.Visible)
                {
                    offset *= -1;
                }
                SKRect viewRect = Viewer.GetViewRect();
                viewRect.Offset(0f, offset);
                Viewer.SetViewRect(viewRect);
                if (value)
                {
                    RefreshState();
                }
            }
        }

        /// <summary>
        /// Uses the same view-rectangle shift as IsAiConfirmationVisible: 30 + 1 + 1 = 32 pixels,
        /// negative when hiding.
        /// </summary>
        public bool IsTableBarVisible
        {
            get
            {
                return _tableBar != null && _tableBar.Visible;
            }
            set
            {
                if (_tableBar == null || value == _tableBar.Visible)
                {
                    return;
                }
                _tableBar.Visible = value;
                _tableSeparator.Visible = value;
                int offset = (int)(_tableBar.HeightRequest + _tableSeparator.HeightRequest) + 1;
                if (!_tableBar.Visible)
                {
                    offset *= -1;
                }
                SKRect viewRect = Viewer.GetViewRect();
                viewRect.Offset(0f, offset);
                Viewer.SetViewRect(viewRect);
                if (value)
                {
                    RefreshState();
                }
            }
        }

        /// <summary>
        /// Finds the nearest NotePane ancestor once, caches it together with the pane's child that
        /// holds this viewer, and subscribes to the pane's width changes. Later calls ask the pane
        /// for that child's width. With no pane ancestor it returns the direct parent's screen
        /// width, or 0 with no parent, and searches again on the next call.
        /// </summary>
        private double GetAvailableWidth()
        {
            if (_pane == null)
            {
                Widget parent = Parent;
                Widget child = this;
                while (parent != null && !(parent is NotePane))
                {
                    child = parent;
                    parent = parent.Parent;
                }
                if (parent == null)
                {
                    if (Parent == null)
                    {
                        return 0;
                    }
                    return Parent.ScreenBounds.Width;
                }
                _pane = parent as NotePane;
                _paneChild = child;
                _pane.WidthChanged += (sender, e) =>
                {
                    RequestLayout(false);
                };
            }
            return _pane.GetChildSize(_paneChild).Width;
        }

        /// <summary>
        /// Adds the viewer to the static batch. The first call schedules one callback 50 ms later
        /// that forces a layout for each queued viewer that is not disposed and whose parent is
        /// shown, then empties the batch. Viewers whose parent is still hidden are dropped from the
        /// batch and wait for the next layout request.
        /// </summary>
        private static void QueueDeferredLayout(NoteHtmlViewer toolbar)
        {
            _toolbarsAwaitingLayout.Add(toolbar);
            if (!_deferredLayoutScheduled)
            {
                _deferredLayoutScheduled = true;
                XwtHelper.Schedule(50, () =>
                {
                    foreach (NoteHtmlViewer pending in _toolbarsAwaitingLayout)
                    {
                        if (!pending.IsDisposed && WidgetUtils.IsShown(pending.Parent))
                        {
                            pending.RequestLayout(true);
                        }
                    }
                    _toolbarsAwaitingLayout.Clear();
                    _deferredLayoutScheduled = false;
                    return false;
                });
            }
        }

        /// <summary>
        /// Goes through the debouncer, whose callback OnLayoutRequested moves the work onto the UI
        /// thread.
        /// </summary>
        public void RequestLayout(bool force)
        {
            _layoutDebouncer.Schedule(Unscramble("äîïòÑß", "í\u001BR-suÑíÄ"), force);
        }

        private void OnLayoutRequested(bool force)
        {
            Application.Invoke(() =>
            {
                UpdateLayout(force);
            }, true);
        }

        /// <summary>
        /// Must run on the UI thread and throws otherwise. The first layout is deferred while the
        /// parent is hidden, and it builds the widgets. A layout at an unchanged width is skipped
        /// unless forced. Otherwise the toolbar is emptied and rebuilt from the width level chosen
        /// for the current width.
        /// </summary>
        public void UpdateLayout(bool force)
        {
            if (Application.InvokeRequired)
            {
                throw new Exception(Unscramble("", ""));
            }
            if (!_hasBeenLaidOut && !WidgetUtils.IsShown(Parent))
            {
                QueueDeferredLayout(this);
                return;
            }
            if (!_isBuilt)
            {
                BuildToolbar();
            }
            double width = GetAvailableWidth();
            if (_lastWidth == width && !force)
            {
                return;
            }
            _lastWidth = width;
            // The rows are cleared as well as the viewer because the widgets are reused and each
            // can sit in only one row.
            Clear();
            foreach (HBox row in _rows)
            {
                row.Clear();
            }
            _rows.Clear();
            // A width of 2 or less leaves the toolbar empty, and _hasBeenLaidOut stays unset in
            // that case.
            if (width <= 2)
            {
                return;
            }

            List<Widget> widgets;
            // Multi-line documents use the width levels; single-line documents use the last,
            // narrowest list.
            if (Document.Mode == EditorMode.MultiLine)
            {
                if (EditorState.Settings.AdaptToWidth)
                {
                    // Takes the first level from 0 to Count - 2 whose estimated width is below the
                    // available width, and falls back to level Count - 2. With level widths 900,
                    // 700, 500, 400, 300 and 200 and 650 available, level 2 is chosen; with 250
                    // available none fits and level 4 is used.
                    int level = -1;
                    int lastLevel = _levelWidths.Count - 2;
                    for (int i = 0; i <= lastLevel; i++)
                    {
                        double levelWidth = _levelWidths[i];
                        if (width > levelWidth)
                        {
                            level = i;
                            break;
                        }
                    }
                    if (level < 0)
                    {
                        level = lastLevel;
                    }
                    widgets = _widthLevels[level];
                }
                else
                {
                    // With adapting switched off, the widest list is shown and wraps into more
                    // rows instead.
                    widgets = _widthLevels[0];
                }
            }
            else
            {
                widgets = _widthLevels[_widthLevels.Count - 1];
            }

            // Greedy wrapping: a widget joins the current row if the row's preferred width plus
            // its own fits the available width; otherwise it starts a new row. Each widget is
            // first removed from its previous row, because widgets are shared across levels and
            // layouts.
            int rowIndex = 0;
            for (int i = 0; i < widgets.Count; i++)
            {
                Widget widget = widgets[i];
                RemoveFromAnyParent(widget);
                if (i == 0)
                {
                    _rows.Add(new HBox() { Margin = 0, Spacing = 0 });
                    _rows[rowIndex].PackStart(widget);
                }
                else if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + widget.Surface.GetPreferredSize(true).Width <= width)
                {
                    _rows[rowIndex].PackStart(widget);
                }
                else
                {
                    rowIndex++;
                    _rows.Add(new HBox() { Margin = 0, Spacing = 0 });
                    _rows[rowIndex].PackStart(widget);
                }
            }

            // The label is detached on every layout. When ShowWordCount is on, it is packed at the
            // end of the last row, or in a row of its own when it does not fit there.
            if (_wordCountLabel != null)
            {
                RemoveFromAnyParent(_wordCountLabel);
                if (EditorState.Settings.ShowWordCount)
                {
                    if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + _wordCountLabel.Surface.GetPreferredSize(true).Width <= width)
                    {
                        _rows[rowIndex].PackEnd(_wordCountLabel);
                    }
                    else
                    {
                        rowIndex++;
                        _rows.Add(new HBox());
                        _rows[rowIndex].PackEnd(_wordCountLabel);
                    }
                }
            }

            // In tablet mode a 2-pixel spacer sits above the rows.
            if (AppIds.IsTabletMode)
            {
                PackStart(new VBox() { HeightRequest = 2 });
            }
            for (int i = 0; i < _rows.Count; i++)
            {
                PackStart(_rows[i]);
            }
            // The bars are packed after the toolbar rows in a fixed order, and their own Visible
            // flags decide whether they show. The last 1-pixel line separates the toolbar from the
            // editor.
            PackStart(_findSeparator);
            PackStart(_findBar);
            PackStart(_replaceBar);
            PackStart(_tableSeparator);
            PackStart(_tableBar);
            PackStart(_aiSeparator);
            PackStart(AiConfirmationBar);
            PackStart(new VBox() { HeightRequest = 1, BackgroundColor = ThemeColors.ToolbarSeparator });
            // This resets the color swatches to the defaults; the next UpdateButtonStates replaces
            // them with the selection's colors.
            RefreshToggleStates();
            // A width under 50 is logged, and a forced layout is retried 500 ms later, so the
            // toolbar is laid out again once the pane may have grown.
            if (width < 50)
            {
                _log.Write(LogText.Format(string.Concat(Unscramble("Ìæäòí\u0085ØÜÕ\u00ADª®¤ý\u0093\u0082\u0096\u008Di(fe=RN@@`)/'.\u000C\u001DKX", "\u009CHËÑ×@íi\u0095b"), $"{width}", Unscramble("", "äëq\u000B\u001A")), Array.Empty<object>()), 1146);
                XwtHelper.Schedule(500, () =>
                {
                    RequestLayout(true);
                    return false;
                });
            }
            _hasBeenLaidOut = true;
        }

        /// <summary>
        /// Flips the stored setting, updates the button and forces a layout, because the label's
        /// place in the rows depends on the setting.
        /// </summary>
        internal void ToggleWordCount()
        {
            EditorState.Settings.ShowWordCount = !EditorState.Settings.ShowWordCount;
            if (WordCountButton != null)
            {
                WordCountButton.IsToggled = EditorState.Settings.ShowWordCount;
            }
            RequestLayout(true);
        }

        /// <summary>
        /// Public and static while the dialog is open; EditNoteTemplate sets it before ShowModal
        /// and clears it after the dialog returns.
        /// </summary>
        public static NoteTemplateEditorDialog TemplateEditorDialog { get; private set; }

        public static NoteTemplatePickerDialog TemplatePickerDialog { get; private set; }

        /// <summary>
        /// Opens the template editor modally. When the dialog result equals the translated text it
        /// is compared with, the cached templates are reset and the editor text is stored and saved
        /// as the brain's note template. The static reference is cleared either way, and the return
        /// value says whether the template was saved.
        /// </summary>
        internal static bool EditNoteTemplate()
        {
            TemplateEditorDialog = new NoteTemplateEditorDialog(NoteEditorContext.Current.GetTemplateStore());
            if (TemplateEditorDialog.ShowModal(BrainWindow.Main) == Strings.Translate(Unscramble("ÓíëÒÂÚ\u0095\u0083¹\u00A0»§", "WÂ¡Õ½G%\u001E"), 0, false))
            {
                BrainSettings settings = (BrainSettings)BrainWindow.Main.Brain.Settings;
                NoteEditorHost.ResetTemplateCache();
                string template = TemplateEditorDialog.Editor.GetText();
                settings.SetValue(BrainSettingKey.NoteTemplate, template);
                settings.Store.Save();
                TemplateEditorDialog = null;
                return true;
            }
            TemplateEditorDialog = null;
            return false;
        }

        /// <summary>
        /// Opens the template picker modally. When the result matches the compared text, it returns
        /// the chosen template with applyToAll taken from the dialog; otherwise it returns null
        /// with applyToAll false.
        /// </summary>
        internal static NoteTemplate PickNoteTemplate(out bool applyToAll)
        {
            applyToAll = false;
            TemplatePickerDialog = new NoteTemplatePickerDialog(NoteEditorContext.Current.GetTemplateStore());
            if (TemplatePickerDialog.ShowModal(BrainWindow.Main) == Strings.Translate(Unscramble("", "Õ\u000B¦\u00ADcªµP;M"), 0, false))
            {
                if (TemplatePickerDialog.ApplyToAll)
                {
                    applyToAll = true;
                }
                return TemplatePickerDialog.SelectedTemplate;
            }
            TemplatePickerDialog = null;
            return null;
        }

        /// <summary>
        /// The parent is cast to HBox, which holds for widgets that UpdateLayout packed into its
        /// HBox rows.
        /// </summary>
        static void RemoveFromAnyParent(Widget label)
        {
            if (label.Parent != null)
            {
                ((HBox)label.Parent).Remove(label);
            }
        }

        /// <summary>
        /// Resets both swatches to the current defaults and syncs the word count, spell check and
        /// show-changes toggles with the settings.
        /// </summary>
        private void RefreshToggleStates()
        {
            if (TextColorButton != null)
            {
                SetColorIcon(TextColorButton, _defaultTextColor);
            }
            if (HighlightButton != null)
            {
                SetColorIcon(HighlightButton, _defaultHighlightColor);
            }
            if (WordCountButton != null)
            {
                WordCountButton.IsToggled = EditorState.Settings.ShowWordCount;
            }
            if (SpellCheckButton != null)
            {
                SpellCheckButton.IsToggled = EditorState.Settings.SpellCheck;
            }
            UpdateShowChangesButton();
        }

        /// <summary>
        /// The button shows the inverse of ShowChanges: it is toggled while changes are hidden.
        /// </summary>
        internal void UpdateShowChangesButton()
        {
            if (ShowChangesButton != null)
            {
                ShowChangesButton.IsToggled = !EditorState.Settings.ShowChanges;
            }
        }

        /// <summary>
        /// Draws the color swatch icon at IconSize (20) and records the shown color for that
        /// button; any button other than the text color and highlight buttons is left alone.
        /// </summary>
        private void SetColorIcon(ToolbarButton button, PaletteColor color)
        {
            if (button == TextColorButton)
            {
                button.Icon = new ColorSwatchImage(Unscramble("", ""), color).WithSize(IconSize);
                _shownTextColor = color;
                return;
            }
            if (button == HighlightButton)
            {
                button.Icon = new ColorSwatchImage(Unscramble("", "\u0095ª\u009BXwoà\u000Cq¼PÇ"), color).WithSize(IconSize);
                _shownHighlightColor = color;
            }
        }

        /// <summary>
        /// Returns null when the command name is unknown or its widget is not a ToolbarButton.
        /// </summary>
        private ToolbarButton GetButton(string commandName)
        {
            if (_widgetsByCommand.ContainsKey(commandName))
            {
                return _widgetsByCommand[commandName] as ToolbarButton;
            }
            return null;
        }

        /// <summary>
        /// Each property below looks up its widget by a command name from Unscramble on every
        /// access. Each is null until BuildToolbar runs, and stays null when its command is not on
        /// the toolbar.
        /// </summary>
        private ToolbarButton BoldButton => GetButton(Unscramble("»\u0093pna7bHBQ", "Wå\u0014¤ÛA]+¬ÌQ\u008E"));

        private ToolbarButton StrikethroughButton => GetButton(Unscramble("lFDRMk\u000F<>\u0004", "ÕÄ8O¦1\u00939"));

        private ToolbarButton ClearFormattingButton => GetButton(Unscramble("", "*xÚ\u0019="));

        private ToolbarButton InsertDateButton => GetButton(Unscramble("", "w\u0092hG·ßç4"));

        private ToolbarButton InsertHorizontalLineButton => GetButton(Unscramble("u-=5$p*\u0019\u0007\u001Eäæû", "&OüÈV"));

        private ToolbarButton InsertImageButton => GetButton(Unscramble("ÅýíÅÔ\u0080ýÓ±£«·±\u0092\u008C\u0098©vft", "¨7²ø\u009D\u0011¨Ì_êÞWp"));

        private ToolbarButton InsertTableButton => GetButton(Unscramble("", ""));

        private ToolbarButton IndentButton => GetButton(Unscramble("¿\u0097tb};UMYTJK\n$:0", "À\u0094y#Û!n¾\u0018Üîh\u008C"));

        private ToolbarButton OutdentButton => GetButton(Unscramble(";\u0013÷ïâ¶ÖÈÞÑÉ¶\u009D±µ²\u0080", "\u0083äþ\u000Ev"));

        private ToolbarButton InsertCodeBlockButton => GetButton(Unscramble("", "²G\u0082\u000B4ú¼ic\u008Bö)P"));

        private ToolbarButton InsertAttachmentButton => GetButton(Unscramble("7ïóëæ²êÄÂÝÍ²\u0099\u009B\u0098", "Þ\u0090¨aµÃ]"));

        private ToolbarButton ItalicButton => GetButton(Unscramble("=\u0015õíü¸ÔÐÊÞÐ£", "t»nÔËÕù\u008Eµ"));

        private ToolbarButton UnderlineButton => GetButton(Unscramble("Ìæäòí\u008BùÝÞ¤º£¿³\u0081", ""));

        private ToolbarButton CodeButton => GetButton(Unscramble("", ""));

        private ToolbarButton SuperscriptButton => GetButton(Unscramble("", "\u0017Yy>z¡&Ò"));

        private ToolbarButton SubscriptButton => GetButton(Unscramble("", ""));

        private ToolbarButton AlignLeftButton => GetButton(Unscramble("hB@^1g\u001C>-\u0011\"\u0006\u0017ãíýå", ""));

        private ToolbarButton AlignCenterButton => GetButton(Unscramble("", "\\zJºOYaÖw¹"));

        private ToolbarButton AlignRightButton => GetButton(Unscramble("vP2('u.\0\u0003\u0003=íéðñÃÇ×", ""));

        private ToolbarButton BulletListButton => GetButton(Unscramble(">\u0018\nàÿ½ÐÔÛÛúØ¢¿", "©[\u0019R\u0087î¦,"));

        private ToolbarButton NumberedListButton => GetButton(Unscramble("4îüêå³îÞÁÍ\u0083¢\u00A0¡¹\u0091", ""));

        private ToolbarButton CheckListButton => GetButton(Unscramble("", "üñ8k¿æéA£\u0091nG²\u00A0¹"));

        private ToolbarButton WordCountButton => GetButton(Unscramble("2ìþôë±òÂÓÜ®¬\u0083¿±\u0092»\u009C\u0088fJ\u007FbpQ", "ºÄÏ-Ï¤\u009E=\u0090"));

        public ToolbarButton SpellCheckButton => GetButton(Unscramble("0öùýôÌÚ\u009EãÑ¢«¿¿²\u0098\u008A\u009A\u0091fdvyJ", "IbA\u0092\u0091jgä"));

        public ToolbarButton ShowChangesButton => GetButton(Unscramble("", "B½!ÌLtn\u0092y½¸\u008A2\u0090"));

        private ToolbarButton LinkButton => GetButton(Unscramble("", ""));

        private ToolbarButton TextColorButton => GetButton(Unscramble("nHZPOm\t>40\u0014+\u001B\tç", "g_¾\u009A»2¨"));

        private ToolbarButton HighlightButton => GetButton(Unscramble("\u009F·«\u0083\u009EÚ¸lf~j]GN_", ""));

        private ToolbarButton StyleButton
        {
            get
            {
                if (_widgetsByCommand.ContainsKey(Unscramble("«\u0083\u0087\u009Fq'DxnIIE_-\u001B;/1\u0001/\0\u0016ðãáâòéßÂÌý³¹\u00A0´\u008C", "")))
                {
                    return _widgetsByCommand[Unscramble("ÚôÖÌÃ\u0099êª¼¿¿\u0097\u008D\u0083¥\u0089|`v^SG_RR3%\u0018,\u0013\u0013,\0\u0008÷åÿ", "")] as ToolbarButton;
                }
                return null;
            }
        }

        /// <summary>
        /// Null in a read-only viewer even when the drop-down exists, so UpdateStyleGroup and
        /// UpdateButtonStates leave it alone there.
        /// </summary>
        private ToolbarDropDownButton StyleDropDown
        {
            get
            {
                if (_widgetsByCommand.ContainsKey(Unscramble("ÃûïÇÚ\u009EãÑµ\u00A0¶¬\u0084\u0084¼\u0082\u0084iiWhNXKYJ*", "\u00ADy\u00A0Å?PÊq±Tú\u0003")) && _isEnabled)
                {
                    return _widgetsByCommand[Unscramble("ÒÌÞÔË\u0091\u0092¢¤·\u0087\u009F\u0095\u009B\u00ADrtx~f[_GZ*;=", "*¶ðÊ\u00ADR}¸")] as ToolbarDropDownButton;
                }
                return null;
            }
        }

        /// <summary>
        /// Static: the entries are built from the first items seen and shared by all viewers.
        /// Pressing the widget opens the style menu through NoteEditorContext.Current.Toolbar, the
        /// current context's toolbar, which need not be the viewer that owns the widget.
        /// </summary>
        public static void AttachStyleMenu(Widget widget, List<ToolbarItem> items)
        {
            widget.TooltipText = Strings.Translate(Unscramble("ÊÿúóÄÂ×\u0094\u008F§»³®Êª\u0082\u0089mq\\bdHN", ""), 1, false);
            if (_styleMenuEntries == null)
            {
                _styleMenuEntries = new List<StyleMenuEntry>();
                foreach (ToolbarItem item in items)
                {
                    StyleMenuEntry entry = new StyleMenuEntry(MenuEntryKinds.Style, MenuEntrySizes.Default, MenuEntryIcons.FromFile, MenuEntryFlags.None);
                    // Formats the icon path from the command name. Tag holds the style group so
                    // ShowStyleMenu can mark the current one.
                    entry.IconPath = string.Format(Unscramble("\u000E\t\r-\u0004\u001Cíå¼ÝÅÔÅÁÓ³ä\u0098µ¾\u0081\u0088\u0087ÕMee}l\u0008V\u0004Fl9>0", "Üb6äå å0üÝ\u001Fòâx"), item.Command.Name);
                    entry.ShowIcon = true;
                    entry.Label = item.Label;
                    entry.Tag = item.Group;
                    entry.Background = ThemeColors.BtnGrayBackground;
                    entry.SelectedBackground = ThemeColors.BtnMenuItemSelectedBackground;
                    _styleMenuEntries.Add(entry);
                }
            }
            if (widget is ToolbarDropDownButton)
            {
                (widget as ToolbarDropDownButton).DropDownRequested += (sender, e) =>
                {
                    NoteEditorContext.Current.Toolbar.ShowStyleMenu(widget, 0);
                };
                return;
            }
            if (widget is ToolbarButton)
            {
                (widget as ToolbarButton).Activated += (sender, e) =>
                {
                    NoteEditorContext.Current.Toolbar.ShowStyleMenu(widget, 0);
                };
            }
        }

        /// <summary>
        /// Builds the menu anew from items each time it opens and shows it below the widget.
        /// Drop-down buttons react to their drop-down request, plain buttons to activation.
        /// </summary>
        public static void AttachDropDownMenu(Widget widget, List<ToolbarItem> items, string tooltip)
        {
            widget.TooltipText = tooltip;
            if (widget is ToolbarDropDownButton)
            {
                (widget as ToolbarDropDownButton).DropDownRequested += (sender, e) =>
                {
                    Menu menu = ToolbarCommands.CreateMenu();
                    ToolbarCommands.FillMenu(null, menu, items, widget.ParentWindow as BrainWindow, true, true);
                    WidgetUtils.PopupBelow(menu, widget);
                };
                return;
            }
            if (widget is ToolbarButton)
            {
                (widget as ToolbarButton).Activated += (sender, e) =>
                {
                    Menu menu = ToolbarCommands.CreateMenu();
                    ToolbarCommands.FillMenu(null, menu, items, widget.ParentWindow as BrainWindow, true, true);
                    WidgetUtils.PopupBelow(menu, widget);
                };
            }
        }

        /// <summary>
        /// Opens a popup 150 wide, aligned with the widget's screen bounds and shifted down by
        /// topOffset. Choosing an entry maps the command's search name to a paragraph style,
        /// applies it, refreshes the toolbar and disposes the popup; an unknown name throws. Before
        /// any style menu has been attached it does nothing.
        /// </summary>
        private void ShowStyleMenu(Widget widget, double topOffset = 0)
        {
            if (_styleMenuEntries == null)
            {
                return;
            }
            Rectangle bounds = ScreenGeometry.GetScreenBounds(widget);
            bounds.Width = 150;
            bounds.Top += topOffset;
            StylePopup popup = new StylePopup(this, bounds, BrainWindow.Main, false, null, true, false);
            popup.EntrySelected += (sender, e) =>
            {
                ParagraphStyle style = ParagraphStyle.Normal;
                switch (e.Entry.Command.NameForSearch)
                {
                    case "h1":
                        style = ParagraphStyle.Heading1;
                        break;
                    case "h2":
                        style = ParagraphStyle.Heading2;
                        break;
                    case "h3":
                        style = ParagraphStyle.Heading3;
                        break;
                    case "h4":
                        style = ParagraphStyle.Heading4;
                        break;
                    case "h5":
                        style = ParagraphStyle.Heading5;
                        break;
                    case "h6":
                        style = ParagraphStyle.Heading6;
                        break;
                    case "p":
                        style = ParagraphStyle.Normal;
                        break;
                    case "bullets":
                        style = ParagraphStyle.Bullets;
                        break;
                    case "numbers":
                        style = ParagraphStyle.Numbers;
                        break;
                    case "checkboxes":
                        style = ParagraphStyle.Checkboxes;
                        break;
                    case "pre":
                        style = ParagraphStyle.Preformatted;
                        break;
                    default:
                        throw new Exception(Unscramble("mQ#5$>\u0001\u001D\u0015\u0013^ñããºÍÍÙÓÑä¸¦\u00A0\u008C\u0082Î", "ª¶¥16\u0098¾\u0099»íN¸Ý[") + e.Entry.Command.NameForSearch);
                }
                Organizer.ApplyParagraphStyle(style);
                RefreshState();
                if (popup != null)
                {
                    popup.Dispose();
                }
            };
            foreach (StyleMenuEntry entry in _styleMenuEntries)
            {
                // Selection is recomputed on each open because the shared entries also serve other
                // viewers with other current groups.
                entry.IsSelected = _currentStyleGroup == entry.Tag;
            }
            popup.SetEntries(_styleMenuEntries);
        }

        /// <summary>
        /// Maps each style item's command name to its group, once per viewer; later calls return at
        /// once. Groups are stored as given, including null or empty ones, whereas BuildToolbar
        /// skips empty groups for buttons.
        /// </summary>
        public void RegisterStyleGroups(List<ToolbarItem> items)
        {
            if (_styleGroupsRegistered)
            {
                return;
            }
            _styleGroupsRegistered = true;
            foreach (ToolbarItem item in items)
            {
                string commandName = item.Command.Name;
                string group = item.Group;
                _styleGroupByCommand[commandName] = group;
            }
        }

        /// <summary>
        /// Toggles each registered button whose group equals the given one, then updates the style
        /// drop-down and style button. The drop-down takes the icon and label of the last command
        /// name, in dictionary order, that has this group. With none, one group from Unscramble
        /// keeps the drop-down enabled with a fallback command, and any other group disables it.
        /// The style button gets its icon the same way but stays enabled.
        /// </summary>
        private void UpdateStyleGroup(string group)
        {
            _currentStyleGroup = group;
            foreach (string commandName in _styleGroupByCommand.Keys)
            {
                ToolbarButton button = GetButton(commandName);
                if (button != null)
                {
                    string buttonGroup = _styleGroupByCommand[commandName];
                    button.IsToggled = buttonGroup == group;
                }
            }
            if (StyleDropDown != null)
            {
                ToolbarDropDownButton dropDown = StyleDropDown;
                string commandName = null;
                foreach (string name in _styleGroupByCommand.Keys)
                {
                    if (_styleGroupByCommand[name] == group)
                    {
                        commandName = name;
                    }
                }
                if (commandName != null)
                {
                    Image image = XwtHelper.LoadImage(string.Format(Unscramble("JMIqH !!x\u0019\u0001\u0018\u0019\rï÷\u00A0ÜñÂÍÔË\u0091\u0088¢\u00A0¾\u0091Ç\u008BÇ\u0083(}z|", ""), commandName), true);
                    dropDown.Sensitive = true;
                    dropDown.Image = image;
                    dropDown.Label = Strings.Translate(Unscramble("", "Ô\u0015¥_G\"i<löU\u0085æ\u0094") + commandName, 0, false);
                }
                else
                {
                    if (group == Unscramble("êûùèÊÚÝÝÌ²´¸¾\u0091", "dhÐé{"))
                    {
                        commandName = Unscramble("", "\u0018^\u000FÝú");
                        dropDown.Sensitive = true;
                    }
                    else
                    {
                        commandName = Unscramble("g_C[6b\u001D5\u0013\u0005\u000E\u001A-åùóþÒÆÞÝ", "ä¸\u0096ôe\u0016");
                        dropDown.Sensitive = false;
                    }
                    Image image = XwtHelper.LoadImage(string.Format(Unscramble("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u0092\u008C\u009E\u0094\u008B.|>h2SDV", ""), commandName), true);
                    dropDown.Image = image;
                    dropDown.Label = Strings.Translate(Unscramble("", "íôU7\r\u0002") + commandName, 0, false);
                }
            }
            if (StyleButton != null)
            {
                ToolbarButton styleButton = StyleButton;
                string commandName = null;
                foreach (string name in _styleGroupByCommand.Keys)
                {
                    if (_styleGroupByCommand[name] == group)
                    {
                        commandName = name;
                    }
                }
                if (commandName == null)
                {
                    if (group == Unscramble("ujJY]K.,##'\t\t\0", "ñÙ[ðº(Ìl"))
                    {
                        commandName = Unscramble("\u009E¸ª\u0080\u009FÝ·wed~nII`N8$*%", "+Ð\u0084P`ãLý½Áô\u0010p");
                    }
                    else
                    {
                        commandName = Unscramble("\u008C¦¤²\u00ADË¢\u009C\u0088oh|G\u007FWMTH 8'", "\u001B§¤[|\u0092Ê?T\u0006Þ¥");
                    }
                }
                Image image = XwtHelper.LoadImage(string.Format(Unscramble("X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÊçðÿúÕ\u0083úÔ¶¬£ù¥Õ\u0091Ý\u008Aln", ""), commandName), true);
                styleButton.Sensitive = true;
                styleButton.Icon = image;
            }
        }

        /// <summary>
        /// Both entry points open the shared picker for their own button; ShowColorPicker decides
        /// which color to change by comparing the button.
        /// </summary>
        public void ShowHighlightPicker()
        {
            ShowColorPicker(HighlightButton);
        }

        public void ShowTextColorPicker()
        {
            ShowColorPicker(TextColorButton);
        }

        /// <summary>
        /// Opens one picker at a time. The current color is passed as null when it equals the
        /// default. Choosing a color updates the swatch with the picker's shown color, then sets
        /// the text or highlight color, or clears it when the picker returns no color. Any other
        /// button throws.
        /// </summary>
        private void ShowColorPicker(ToolbarButton button)
        {
            if (_colorPicker != null && _colorPicker.IsVisible)
            {
                return;
            }
            PaletteColor? currentColor;
            PaletteColor defaultColor;
            if (button == TextColorButton)
            {
                currentColor = _shownTextColor;
                defaultColor = _defaultTextColor;
            }
            else if (button == HighlightButton)
            {
                currentColor = _shownHighlightColor;
                defaultColor = _defaultHighlightColor;
            }
            else
            {
                throw new Exception(Unscramble("", ""));
            }
            if (currentColor.HasValue && currentColor.Value == defaultColor)
            {
                currentColor = null;
            }
            _colorPicker = new ColorPickerWindow(button, currentColor, defaultColor, true, 0, 0);
            // The picker is disposed after the color is applied, and the next ShowColorPicker
            // creates a new one.
            _colorPicker.ColorChosen += () =>
            {
                SetColorIcon(button, _colorPicker.ShownColor);
                if (button == TextColorButton)
                {
                    if (!_colorPicker.SelectedColor.HasValue)
                    {
                        Organizer.ClearTextColor();
                    }
                    else
                    {
                        Organizer.SetTextColor(XwtHelper.ToSKColor(_colorPicker.SelectedColor.Value));
                    }
                }
                else if (button == HighlightButton)
                {
                    if (!_colorPicker.SelectedColor.HasValue)
                    {
                        Organizer.ClearHighlight();
                    }
                    else
                    {
                        Organizer.SetHighlight(XwtHelper.ToSKColor(_colorPicker.SelectedColor.Value));
                    }
                }
                else
                {
                    throw new Exception(Unscramble("ÑñÐÌØÒ¦é£¸«\u0097\u008F\u0096¸w}dxp", ""));
                }
                if (AppIds.IsTabletMode)
                {
                    _colorPicker.Hide();
                }
                _colorPicker.Dispose();
            };
            _colorPicker.Show();
        }

        /// <summary>
        /// With no handler given, the edited link is applied to this viewer's organizer. The link
        /// button anchors the editor window.
        /// </summary>
        public void ShowLinkEditor(IIxlerioOrganizer organizer, EventHandler<LinkEditedEventArgs> linkEdited)
        {
            if (linkEdited == null)
            {
                linkEdited = OnLinkEdited;
            }
            ShowLinkEditor(organizer, LinkButton, null, linkEdited);
        }

        /// <summary>
        /// Prefills the link text. Within one paragraph it takes that paragraph's text, narrowed to
        /// the selection with paragraph-relative offsets: a paragraph offset of 100 with a
        /// selection from 104 to 110 gives Substring(4, 6). Across paragraphs it takes the trimmed
        /// range, cut before the first occurrence of a marker string. Otherwise it uses the caret
        /// paragraph's plain text. The link already at the selection start is passed to the editor.
        /// </summary>
        private void ShowLinkEditor(IIxlerioOrganizer organizer, object sender, EventArgs e, EventHandler<LinkEditedEventArgs> linkEdited)
        {
            // One link editor at a time; a request while it is visible is ignored.
            if (_linkEditor != null && _linkEditor.IsVisible)
            {
                return;
            }
            TextPosition start = organizer.Selection.Start;
            string text;
            if (Document.IsSameParagraph(organizer.Selection.Start, organizer.Selection.End))
            {
                int paragraphOffset;
                string paragraphId;
                text = Document.GetParagraphText(organizer.Selection.Start, true, out paragraphOffset, out paragraphId);
                if (Organizer.Selection.HasSelection)
                {
                    int from = Organizer.Selection.Start.Offset - paragraphOffset;
                    int to = Organizer.Selection.End.Offset - paragraphOffset;
                    text = text.Substring(from, to - from);
                }
            }
            else if (organizer.Selection.HasSelection)
            {
                text = organizer.Document.GetTextRange(organizer.Selection.Start, organizer.Selection.End, false).Trim();
                if (text.IndexOf(Unscramble("½", "")) != -1)
                {
                    text = text.Substring(0, text.IndexOf(Unscramble("l", "dÓéDo\n©3ÆD¤bô5\u0011m"))).Trim();
                }
            }
            else
            {
                text = organizer.Document.GetPlainText(start.Paragraph).Trim();
            }
            text = text.Trim();
            _linkEditor = new LinkEditorWindow(sender as Widget, organizer.GetLinkAt(start), text, Point.Zero);
            _linkEditor.LinkApplied += linkEdited;
            _linkEditor.Show();
        }

        private void OnLinkEdited(object sender, LinkEditedEventArgs e)
        {
            Organizer.ApplyLink(e.Link);
        }

        /// <summary>
        /// Starts a pulse of the AI bar's color, stopping a running one first. The timer ticks
        /// every DefaultSpacing (10) ms on a thread-pool thread, so its handler marshals to the UI
        /// thread.
        /// </summary>
        public void BlinkAiConfirmation()
        {
            if (_blinkTimer != null)
            {
                StopBlinking();
            }
            _blinkTimer = new System.Timers.Timer();
            _blinkTimer.Interval = DefaultSpacing;
            _blinkTimer.Elapsed += OnBlinkTimerElapsed;
            _blinksLeft = BlinkCount;
            _blinkOriginalColor = AiConfirmationBar.BackgroundColor;
            _blinkTimer.Start();
        }

        /// <summary>
        /// One pulse lasts ToolButtonWidth (25) ticks: amount rises linearly to 1 at mid-pulse and
        /// falls back toward 0. At tick 5, progress is 0.2 and amount 0.4; at tick 20, progress is
        /// 0.8 and amount 0.4. After BlinkCount (3) pulses, 75 ticks in all, StopBlinking restores
        /// the color.
        /// </summary>
        private void OnBlinkTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Application.Invoke(() =>
            {
                double progress = _blinkTick / ToolButtonWidth;
                double amount = progress <= 0.5 ? 2 * progress : 2 * (1 - progress);
                Color blinkColor = GetBlinkColor(_blinkOriginalColor);
                AiConfirmationBar.BackgroundColor = Interpolate(_blinkOriginalColor, blinkColor, amount);
                _blinkTick++;
                if (_blinkTick >= ToolButtonWidth)
                {
                    _blinkTick = 0;
                    _blinksLeft--;
                    if (_blinksLeft <= 0)
                    {
                        StopBlinking();
                    }
                }
            }, true);
        }

        /// <summary>
        /// Multiplies each channel by 3 on a dark theme and by 0.7 on a light one, clamping each to
        /// 0–1; for example, a red of 0.2 becomes 0.6 or 0.14. Alpha is kept.
        /// </summary>
        private Color GetBlinkColor(Color color)
        {
            double factor = EditorState.IsDarkTheme ? 3 : 0.7;
            double red = color.Red * factor;
            double green = color.Green * factor;
            double blue = color.Blue * factor;
            return new Color(Clamp01(red), Clamp01(green), Clamp01(blue), color.Alpha);
        }

        private double Clamp01(double value)
        {
            return Math.Max(0, Math.Min(1, value));
        }

        /// <summary>
        /// Linear blend per channel: amount 0 gives from and 1 gives to; a red from 0.2 to 0.6 at
        /// amount 0.4 gives 0.36. Alpha comes from the first color.
        /// </summary>
        private Color Interpolate(Color from, Color to, double amount)
        {
            double red = (to.Red - from.Red) * amount + from.Red;
            double green = (to.Green - from.Green) * amount + from.Green;
            double blue = (to.Blue - from.Blue) * amount + from.Blue;
            return new Color(red, green, blue, from.Alpha);
        }

        /// <summary>
        /// Stops and disposes the timer, resets the tick and restores the bar color saved when
        /// blinking began.
        /// </summary>
        private void StopBlinking()
        {
            if (_blinkTimer != null)
            {
                _blinkTimer.Stop();
                _blinkTimer.Elapsed -= OnBlinkTimerElapsed;
                _blinkTimer.Dispose();
                _blinkTick = 0;
                AiConfirmationBar.BackgroundColor = _blinkOriginalColor;
            }
        }

        /// <summary>
        /// Syncs the toggles, swatches, enabled states, style group and table bar with the format
        /// at the current selection; RefreshState runs it on the UI thread.
        /// </summary>
        private void UpdateButtonStates()
        {
            ParagraphFormat paragraphFormat;
            CharacterFormat characterFormat;
            Organizer.Formatting.GetFormat(Organizer.Selection, out paragraphFormat, out characterFormat);
            SetToggled(BoldButton, characterFormat.Bold);
            SetToggled(ItalicButton, characterFormat.Italic);
            SetToggled(UnderlineButton, characterFormat.Underline);
            SetToggled(StrikethroughButton, characterFormat.Strikethrough);
            SetToggled(CodeButton, characterFormat.Code);
            SetToggled(SubscriptButton, characterFormat.Subscript);
            SetToggled(SuperscriptButton, characterFormat.Superscript);
            if (TextColorButton != null)
            {
                // A color equal to SKColor.Empty is treated as no explicit color and shows the
                // default swatch.
                if (characterFormat.TextColor != SKColor.Empty)
                {
                    SetColorIcon(TextColorButton, XwtHelper.ToPaletteColor(WidgetUtils.ToXwtColor(characterFormat.TextColor)));
                }
                else
                {
                    SetColorIcon(TextColorButton, _defaultTextColor);
                }
            }
            if (HighlightButton != null)
            {
                if (characterFormat.HighlightColor != SKColor.Empty)
                {
                    SetColorIcon(HighlightButton, XwtHelper.ToPaletteColor(WidgetUtils.ToXwtColor(characterFormat.HighlightColor)));
                }
                else
                {
                    SetColorIcon(HighlightButton, _defaultHighlightColor);
                }
            }
            // The defaults are read from the theme after the swatches above are drawn. A swatch
            // without an explicit color therefore uses the defaults from the previous call, or
            // black and yellow on the first call.
            _defaultTextColor = XwtHelper.ToPaletteColor(WidgetUtils.ToXwtColor(Organizer.Theme.DefaultTextColor));
            _defaultHighlightColor = XwtHelper.ToPaletteColor(WidgetUtils.ToXwtColor(Organizer.Theme.DefaultHighlightColor));
            SetToggled(AlignLeftButton, paragraphFormat.AlignLeft);
            SetToggled(AlignCenterButton, paragraphFormat.AlignCenter);
            SetToggled(AlignRightButton, paragraphFormat.AlignRight);

            // A Default list type is resolved from the caret paragraph, or from the common style
            // when the selection spans several paragraphs. If it is still Default afterwards, the
            // bullet button shows as toggled.
            if (paragraphFormat.ListType == ListType.Default)
            {
                if (Document.IsSameParagraph(Organizer.Selection.Start, Organizer.Selection.End))
                {
                    paragraphFormat.ListType = Organizer.GetListType(Organizer.Selection.Start);
                }
                else
                {
                    ListType commonListType = default;
                    ParagraphStyle commonStyle = Document.GetCommonStyle(Organizer.Selection.Start, Organizer.Selection.End, ref commonListType, false);
                    paragraphFormat.ListType = Organizer.Styles.ToListType(commonStyle);
                }
            }
            SetToggled(BulletListButton, paragraphFormat.ListType == ListType.Default || paragraphFormat.ListType == ListType.Bullet);
            SetToggled(NumberedListButton, paragraphFormat.ListType == ListType.Numbered);
            SetToggled(CheckListButton, paragraphFormat.ListType == ListType.Checkbox);

            string styleGroup = StyleGroups.GetGroup(paragraphFormat);
            UpdateStyleGroup(styleGroup);

            // All three flags stay false if the host throws ArgumentOutOfRangeException while they
            // are read. That disables the matching buttons below until the next refresh.
            bool canInsert = false;
            bool canUseLists = false;
            bool canFormat = false;
            try
            {
                // Insert needs the most: not read-only, not showing history or an AI result, and
                // the caret not in the title, a code block, an attachment or a horizontal line,
                // with no image selected. Lists need only the first four conditions; formatting
                // drops the image check.
                canInsert = !_host.IsReadOnly && !_host.IsShowingHistory && !_host.IsShowingAiResult && !_host.IsCaretInTitle && !_host.IsCaretInCodeBlock && !_host.ActiveOrganizer.IsImageSelected(_host.ActiveOrganizer.Selection) && !_host.IsCaretInAttachment && !_host.IsCaretInHorizontalLine;
                canUseLists = !_host.IsReadOnly && !_host.IsShowingHistory && !_host.IsShowingAiResult && !_host.IsCaretInTitle;
                canFormat = !_host.IsReadOnly && !_host.IsShowingHistory && !_host.IsShowingAiResult && !_host.IsCaretInTitle && !_host.IsCaretInCodeBlock && !_host.IsCaretInAttachment && !_host.IsCaretInHorizontalLine;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                _log.Write(LogText.Format(string.Concat(Unscramble("ÜûÍÅÃÑÑ¡í±£\u0081\u008C\u0080\u0083\u0097ic4lJ@\\R\u001E$8'?\u000C\u0018\u001B\u001F\u0013ã«æö\u0080ÀËÁ\u009Cª¤··\u00AD\u008B\u008C\u0080\u0092ld1~pT\rG^6=999E\u0018\u001C\u0015íêîä½ÆÞÆÍ¯©î¦¹\u008D\u0099\u0098\u008Ciqgae\u0019\n", "_i\u0017µ\u009D!\\Ã"), $"{ex}"), Array.Empty<object>()), 210);
            }

            // Each group of buttons is enabled by its flag combined with _isEnabled; buttons that
            // are not on the toolbar are skipped.
            ToolbarButton[] insertButtons = new ToolbarButton[] { InsertImageButton, InsertTableButton, InsertHorizontalLineButton, InsertDateButton, IndentButton, OutdentButton, InsertCodeBlockButton, InsertAttachmentButton };
            ToolbarButton[] listButtons = new ToolbarButton[] { BulletListButton, NumberedListButton, CheckListButton };
            ToolbarButton[] formatButtons = new ToolbarButton[] { BoldButton, ItalicButton, UnderlineButton, CodeButton, SuperscriptButton, SubscriptButton, TextColorButton, HighlightButton, LinkButton, AlignCenterButton, AlignLeftButton, AlignRightButton, StrikethroughButton, ClearFormattingButton };
            foreach (ToolbarButton button in insertButtons)
            {
                if (button != null)
                {
                    button.Sensitive = _isEnabled && canInsert;
                }
            }
            foreach (ToolbarButton button in listButtons)
            {
                if (button != null)
                {
                    button.Sensitive = _isEnabled && canUseLists;
                }
            }
            foreach (ToolbarButton button in formatButtons)
            {
                if (button != null)
                {
                    button.Sensitive = _isEnabled && canFormat;
                }
            }
            // The style controls are disabled in the title, in history, in an AI result view or in
            // a code block; otherwise the state set by UpdateStyleGroup stands.
            if (_host.IsCaretInTitle || _host.IsShowingHistory || _host.IsShowingAiResult || _host.IsCaretInCodeBlock)
            {
                if (StyleDropDown != null)
                {
                    StyleDropDown.Sensitive = false;
                }
                if (StyleButton != null)
                {
                    StyleButton.Sensitive = false;
                }
            }

            // The table bar stays open while both ends of the selection are in a table and either
            // nothing is selected or both ends share the same table index. Otherwise it is hidden,
            // which shifts the view back.
            if (IsTableBarVisible)
            {
                bool stayInTable = false;
                if (Document.IsInTable(Organizer.Selection.Start.Paragraph) && Document.IsInTable(Organizer.Selection.End.Paragraph))
                {
                    if (!Organizer.Selection.HasSelection)
                    {
                        stayInTable = true;
                    }
                    else
                    {
                        int startTable = 0;
                        int endTable = 0;
                        int row = 0;
                        int column = 0;
                        TableNavigator.GetCellPosition(Document, Organizer.Selection.Start.Paragraph, ref startTable, ref row, ref column);
                        TableNavigator.GetCellPosition(Document, Organizer.Selection.End.Paragraph, ref endTable, ref column, ref row);
                        if (startTable == endTable)
                        {
                            stayInTable = true;
                        }
                    }
                }
                if (!stayInTable)
                {
                    IsTableBarVisible = false;
                }
                if (IsTableBarVisible)
                {
                    // The table action buttons refresh their own state only while the bar stays
                    // visible.
                    _insertRowButton.RefreshState();
                    _insertColumnButton.RefreshState();
                    _deleteRowButton.RefreshState();
                    _deleteColumnButton.RefreshState();
                    _deleteTableButton.RefreshState();
                }
            }
        }

        /// <summary>
        /// Popup for the paragraph style menu; its item, hover, border and selected colors come
        /// from the gray button theme colors.
        /// </summary>
        private class StylePopup : PopupMenuWindow
        {
            public StylePopup(Widget owner, Rectangle bounds, WindowFrame parentWindow, bool isModal = false, string title = null, bool closeOnSelection = true, bool showShadow = true) : base(owner, bounds, parentWindow, null, null, isModal, title, closeOnSelection, showShadow, false)
            {
                ItemBackground = ThemeColors.BtnGrayBackground;
                ItemHoverBackground = ThemeColors.BtnMenuItemSelectedBackground;
                BorderColor = ThemeColors.BtnGrayBackground;
                SelectedItemBackground = ThemeColors.BtnMenuItemSelectedBackground;
            }
        }
    }
}
