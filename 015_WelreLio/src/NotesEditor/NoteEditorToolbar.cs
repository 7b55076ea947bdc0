/*
 * Builds and runs the formatting toolbar above a note editor. On the first layout pass it creates
 * the widgets for six predefined toolbar layouts. On each later width change it picks one layout
 * and wraps its widgets into as many rows as fit, followed by hidden find, replace and table-tool
 * rows. Selection, document-change and reset events feed RefreshState and the count label; both
 * are posted to the UI thread and copy the selection's character and paragraph formats into button
 * states and sensitivity. Layout requests pass through a debouncer, and a static queue before the
 * toolbar is first shown; Relayout itself must run on the UI thread.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using Xwt;
using Xwt.Drawing;
using Ixlerio;
using Ixlerio.Documents;
using Ixlerio.Views;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Graphics;
using WelreLio.Plex;
using WelreLio.NotesEditor.Controls;
using WelreLio.NotesEditor.Parts;

namespace WelreLio.NotesEditor
{
    public class NoteEditorToolbar : VBox
    {
        /// <summary>
        /// Supplies the wrapper view, the document root and the editing-context flags (code, title,
        /// caption, header, table, quote, footnote) that decide which button groups are enabled.
        /// </summary>
        private readonly NoteEditorHost _host;
        /// <summary>
        /// Created in the constructor with _layoutDelay and OnLayoutDue as its callback;
        /// ScheduleLayout triggers it, and the bool it carries is the force flag handed on to
        /// Relayout.
        /// </summary>
        private Debouncer<bool> _layoutDebouncer;
        /// <summary>
        /// The inverse of the constructor's readOnly flag. Editing widgets have their Sensitive
        /// value ANDed with it, and ParagraphStyleDropDown returns null when it is false.
        /// </summary>
        private readonly bool _editable;
        /// <summary>
        /// Backing value for ShowInsertDropDown. BuildToolbar applies it to the insert drop-down
        /// each time it places it, so a value set before the first layout still takes effect.
        /// </summary>
        private bool _showInsertDropDown;
        private const double RowSpacing = 0d;
        private const double IconSize = 20d;
        /// <summary>
        /// Shared by every layout that contains a word-count item. It is null until BuildToolbar
        /// runs, which is why OnDocumentChanged and Relayout check it.
        /// </summary>
        private Label _countLabel;
        /// <summary>
        /// Set at the start of BuildToolbar so the widgets are created only once; Relayout calls
        /// BuildToolbar only while this is false.
        /// </summary>
        private bool _built;
        /// <summary>
        /// The last colors drawn on the two swatch buttons by SetColorButtonImage. PickColor opens
        /// the picker with them as the current choice.
        /// </summary>
        private BrainColor? _lastTextColor;
        private BrainColor? _lastHighlightColor;

        //---- find row
        private HBox _searchRow;
        private SearchTextEntry _searchEntry;
        private ToolbarButton _findNextButton;
        private ToolbarButton _findPreviousButton;
        private ToolbarButton _closeSearchButton;

        //---- replace row
        private HBox _replaceRow;
        private SearchTextEntry _replaceEntry;
        private Button _replaceButton;
        private Button _replaceAllButton;
        private VBox _searchSeparator;

        //---- table tools row
        private HBox _tableRow;
        private ToolbarButton _tableSpacerButton;
        private TableToolButton _tableSettingsButton;
        private TableToolButton _addRowButton;
        private TableToolButton _addColumnButton;
        private TableToolButton _deleteRowButton;
        private TableToolButton _deleteColumnButton;
        private TableToolButton _deleteTableButton;
        private VBox _tableSeparator;

        /// <summary>
        /// Text of the last search that was actually run. Search, Replace and replace-all compare
        /// it with the entry to decide whether a new search must start first. CloseSearch sets it
        /// back to null.
        /// </summary>
        private string _lastSearch;
        /// <summary>
        /// Cached by GetAvailableWidth the first time a ToolbarHost ancestor is found. Its
        /// LayoutChanged event is hooked only at that moment, so each toolbar adds one handler.
        /// </summary>
        private ToolbarHost _layoutHost;
        /// <summary>
        /// The ancestor that is the host's direct child (possibly this toolbar itself); the host
        /// reports its bounds as the available width.
        /// </summary>
        private Widget _layoutHostChild;
        /// <summary>
        /// False until one Relayout has finished. While it is false, a layout requested when the
        /// parent is not on screen is queued instead of run.
        /// </summary>
        private bool _laidOutOnce;
        /// <summary>
        /// Width used by the last layout pass. An unforced Relayout at the same width returns
        /// early; because it starts at 0, an unforced pass at width 0 also does nothing.
        /// </summary>
        private double _lastWidth;
        /// <summary>
        /// Makes RegisterStyleItems fill _styleByButton from the style menu only once per toolbar,
        /// although the style menu item appears in several layouts.
        /// </summary>
        private bool _styleItemsRegistered;
        /// <summary>
        /// Style key of the current selection, as last passed to UpdateStyleIndicators.
        /// ShowStylePopup uses it to mark the selected popup entry.
        /// </summary>
        private string _currentStyleKey;
        /// <summary>
        /// Only one picker and one link editor exist at a time: PickColor and ShowLinkEditor return
        /// early while the previous window reports IsOpen.
        /// </summary>
        private ColorPickerWindow _colorPicker;
        private LinkEditorWindow _linkEditor;

        private IIxlerioWrapperView WrapperView
        {
            get { return _host.WrapperView; }
        }

        public IIxlerioOrganizer Organizer
        {
            get { return WrapperView.Organizer; }
        }

        public NoteDocument Document
        {
            get { return Organizer.Document; }
        }

        /// <summary>
        /// Debounce delay in milliseconds handed to the debouncer: 50 on macOS, 500 elsewhere.
        /// </summary>
        private readonly int _layoutDelay = Platform.IsMac ? 50 : 500;
        /// <summary>
        /// Maps a button's command key to the style key it represents. BuildToolbar fills it for
        /// items with a StyleKey and RegisterStyleItems adds the style menu; UpdateStyleIndicators
        /// reads it to decide which buttons look active.
        /// </summary>
        private Dictionary<string, string> _styleByButton = new Dictionary<string, string>();
        /// <summary>
        /// Rows of the current layout. Every Relayout that gets past the width check empties and
        /// rebuilds them.
        /// </summary>
        private List<HBox> _rows = new List<HBox>();
        /// <summary>
        /// Replaced by the InsertMenu item's MenuItems each time BuildToolbar reaches one. After
        /// building, it holds the items from the last layout that has an insert menu.
        /// </summary>
        public List<ToolbarItem> InsertMenuItems = new List<ToolbarItem>();
        public List<ToolbarItem> MoreMenuItems = new List<ToolbarItem>();
        /// <summary>
        /// One widget list per predefined layout, in the order Wide, Large, Medium, Small, Narrow,
        /// Minimal; index i matches index i in _layoutWidths. Buttons and drop-downs are shared
        /// between lists, so one widget object can appear in several.
        /// </summary>
        private readonly List<List<Widget>> _layouts = new List<List<Widget>>();
        /// <summary>
        /// Estimated width each layout needs. BuildToolbar sums it from margins and requested
        /// widths, plus fixed amounts for separators, drop-downs and the count label; Relayout
        /// compares the available width with these values.
        /// </summary>
        private readonly List<double> _layoutWidths = new List<double>();
        /// <summary>
        /// Command key to widget for every created button and drop-down. The named button
        /// properties look up here, so they return null for commands absent from all layouts, or
        /// before the toolbar is built.
        /// </summary>
        private readonly Dictionary<string, Widget> _buttons = new Dictionary<string, Widget>();
        /// <summary>
        /// Swatch colors shown when the selection has no explicit color. UpdateButtonStates
        /// replaces both from the organizer's theme on every run.
        /// </summary>
        private BrainColor _defaultTextColor = BrainColor.DefaultText;
        private BrainColor _defaultHighlightColor = BrainColor.DefaultHighlight;

        /// <summary>
        /// No widgets are created here: they are built on the first Relayout, which the
        /// BoundsChanged handler schedules. Dispose removes the organizer and document
        /// subscriptions made here.
        /// </summary>
        public NoteEditorToolbar(NoteEditorHost host, bool readOnly)
        {
            _host = host;
            _editable = !readOnly;
            Spacing = 0d;
            BoundsChanged += OnBoundsChanged;
            Organizer.SelectionChanged += OnSelectionChanged;
            Document.Changed += OnDocumentChanged;
            Document.Reset += OnDocumentReset;
            // The debouncer starts with force set to false.
            _layoutDebouncer = new Debouncer<bool>(_layoutDelay, new Action<bool>(OnLayoutDue), false);
            ButtonPressed += OnButtonPressed;
        }

        /// <summary>
        /// A double press on the toolbar is handed to the primary main window, if there is one.
        /// </summary>
        private void OnButtonPressed(object sender, ButtonEventArgs e)
        {
            if (e.MultiplePress == 2 && MainWindow.Primary != null)
            {
                MainWindow.Primary.HandleToolbarDoubleClick();
            }
        }

        /// <summary>
        /// Detaches from organizer and document events so they no longer call into a disposed
        /// toolbar. BoundsChanged and ButtonPressed belong to this widget itself and are left
        /// alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Organizer.SelectionChanged -= OnSelectionChanged;
            Document.Changed -= OnDocumentChanged;
            Document.Reset -= OnDocumentReset;
            base.Dispose(disposing);
        }

        /// <summary>
        /// A reset is handled like a change: button states and the count label are refreshed.
        /// </summary>
        private void OnDocumentReset(object sender, EventArgs e)
        {
            OnDocumentChanged(null, null);
        }

        /// <summary>
        /// Posts the work to the UI thread. While a search is active, the label shows the match
        /// count with the word count as its tooltip; otherwise it shows the word count with the
        /// character count as tooltip. Before BuildToolbar has run there is no label, and only the
        /// button states are refreshed.
        /// </summary>
        private void OnDocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            Application.Invoke(new Action(() =>
            {
                RefreshState();
                if (_countLabel == null)
                    return;
                if (Organizer.IsSearchActive)
                {
                    _countLabel.Text = GetMatchCountText();
                    _countLabel.TooltipText = GetWordCountText();
                    return;
                }
                _countLabel.Text = GetWordCountText();
                _countLabel.TooltipText = GetCharacterCountText();
            }), true);
        }

        /// <summary>
        /// Rebuilds text by XOR-ing each character with (seed + 7·i) modulo 255, where seed is the
        /// sum of the first four key characters. Since % binds tighter than ^, a key summing to 400
        /// gives masks 145 at position 0 and 152 at position 1. Applying it twice with the same key
        /// returns the input.
        /// </summary>
        private static string Unscramble(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Picks one of two localized texts. Any count other than 1, including 0, gives the plural
        /// text formatted with the count; exactly 1 gives the singular text.
        /// </summary>
        private string GetWordCountText()
        {
            if (Document.CountWords(_host.DocumentRoot) != 1)
            {
                return Localization.GetText(Unscramble("ÈâàþÑìÔÞÊª¾ý\u008D\u008E\u009A\u008B¡\u0092wh`", ""), 1, new string[] { Document.CountWords(_host.DocumentRoot).ToString(Unscramble("C$", "")) });
            }
            return Localization.GetText(Unscramble("\u0007?#;\u0016)\u0017\u0013õçý¸ÊËÙÖî¯µª¦", "ïì]\u000F\rtÎ]\u001C"), 0, false);
        }

        /// <summary>
        /// Same singular/plural choice as GetWordCountText, applied to the character count of the
        /// document root.
        /// </summary>
        private string GetCharacterCountText()
        {
            if (Document.CountCharacters(_host.DocumentRoot) != 1)
            {
                return Localization.GetText(Unscramble("", "ÆBÒïsõ\u0005"), 1, new string[] { Document.CountCharacters(_host.DocumentRoot).ToString(Unscramble("\u0081æ", "929+Nf³8jüÜO<\u001D¿í")) });
            }
            return Localization.GetText(Unscramble("\u0081¹©\u0081\u0098·\u009Dh|`d3gCSK!$:0. \u0002\u0010\n\u001EåùñéÑ", "³\u000C\u0095z<l9Jà\u0097Ç{"), 0, false);
        }

        /// <summary>
        /// Same singular/plural choice, applied to the organizer's current match count.
        /// </summary>
        private string GetMatchCountText()
        {
            if (Organizer.MatchCount != 1)
            {
                return Localization.GetText(Unscramble("", "*FW\u0094uçÕ@"), 1, new string[] { Organizer.MatchCount.ToString(Unscramble("\u00ADÚ", "")) });
            }
            return Localization.GetText(Unscramble("", "mwou\u0010N\u0008µ7åU"), 0, false);
        }

        /// <summary>
        /// Buttons missing from every layout come back null from their lookup properties, so null
        /// is ignored here.
        /// </summary>
        private void SetButtonActive(ToolbarButton button, bool value)
        {
            if (button == null)
                return;
            button.IsActive = value;
        }

        /// <summary>
        /// Reports whether a character style is set for the current selection, as read through the
        /// format inspector. It returns false when there is no selection, and styles outside the
        /// seven handled cases throw.
        /// </summary>
        internal bool IsFormatActive(TextStyle style)
        {
            if (Organizer.Selection.Start == TextPosition.None)
                return false;
            CharacterFormat characterFormat;
            ParagraphFormat paragraphFormat;
            Organizer.FormatInspector.GetFormats(Organizer.Selection, out paragraphFormat, out characterFormat);
            switch (style)
            {
                case TextStyle.Italic:
                    return characterFormat.IsItalic;
                case TextStyle.Bold:
                    return characterFormat.IsBold;
                case TextStyle.Underline:
                    return characterFormat.IsUnderline;
                case TextStyle.Code:
                    return characterFormat.IsCode;
                case TextStyle.Strikethrough:
                    return characterFormat.IsStrikethrough;
                case TextStyle.Subscript:
                    return characterFormat.IsSubscript;
                case TextStyle.Superscript:
                    return characterFormat.IsSuperscript;
                default:
                    throw new Exception(Unscramble("", "") + string.Format("{0}", style));
            }
        }

        /// <summary>
        /// Can be called from event handlers on any thread: the button update is posted through
        /// Application.Invoke.
        /// </summary>
        public void RefreshState()
        {
            Application.Invoke(new Action(UpdateButtonStates), true);
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshState();
        }

        /// <summary>
        /// Setting this before BuildToolbar only stores the value; BuildToolbar applies it to the
        /// drop-down later.
        /// </summary>
        public bool ShowInsertDropDown
        {
            get { return _showInsertDropDown; }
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
        /// Every size change requests an unforced layout; Relayout then skips the rebuild when the
        /// available width has not changed.
        /// </summary>
        private void OnBoundsChanged(object sender, EventArgs e)
        {
            ScheduleLayout(false);
        }

        public ToolbarDropDown InsertDropDown { get; private set; }

        public ToolbarDropDown MoreDropDown { get; private set; }

        /// <summary>
        /// Runs once. For each of the six layouts it walks the item definitions. When a composite
        /// key was already seen in an earlier layout it reuses that widget; otherwise it creates
        /// one, then records the layout's estimated width. Afterwards it builds the hidden find,
        /// replace and table rows and wires up their events.
        /// </summary>
        private void BuildToolbar()
        {
            _built = true;
            // Extra top margin on Windows only, applied to buttons and labels.
            int topMargin = Platform.IsWindows ? 5 : 0;
            IReadOnlyCollection<ToolbarItem>[] layouts = new IReadOnlyCollection<ToolbarItem>[]
            {
                ToolbarDefinitions.WideLayout,
                ToolbarDefinitions.LargeLayout,
                ToolbarDefinitions.MediumLayout,
                ToolbarDefinitions.SmallLayout,
                ToolbarDefinitions.NarrowLayout,
                ToolbarDefinitions.MinimalLayout
            };
            // Composite key to widget across all layouts. A command that appears in several
            // layouts therefore gets one widget, moved between rows, not copies.
            Dictionary<string, Widget> created = new Dictionary<string, Widget>();

            for (int layoutIndex = 0; layoutIndex < layouts.Length; layoutIndex++)
            {
                IReadOnlyCollection<ToolbarItem> items = layouts[layoutIndex];
                _layouts.Add(new List<Widget>());
                double layoutWidth = 0d;
                foreach (ToolbarItem item in items)
                {
                    // The key starts with the item kind's name. For all but two kinds compared
                    // here, a separator plus the command key is appended, or the item name when it
                    // is nonempty. Two Button items with different commands therefore get
                    // different keys.
                    string key = item.Kind.ToString() ?? "";
                    if (key != Unscramble("wNBX2&::.", "÷E«;úÎ~") && key != Unscramble("¯qi_|NR", "\u0099ù\u0001h"))
                    {
                        if (item.Command != null && item.Command.Key != null)
                            key = key + Unscramble("ñ", "¢ñ\u009Fz}#mp") + item.Command.Key;
                        else if (item.Name != "")
                            key = key + Unscramble("0", "\u009E¸¬kpC8¿Zä") + item.Name;
                    }

                    // Plain, toggle and color buttons share one path. Command keys and style keys
                    // are recorded only when the widget is first created.
                    if (item.Kind == ToolbarItemKind.Button || item.Kind == ToolbarItemKind.ToggleButton || item.Kind == ToolbarItemKind.ColorButton)
                    {
                        Widget widget = null;
                        if (created.ContainsKey(key))
                        {
                            widget = created[key];
                        }
                        else
                        {
                            ToolbarButtonFactory factory = new ToolbarButtonFactory(item);
                            widget = factory.Widget;
                            created[key] = widget;
                            if (item.Command != null && item.Command.Key != null)
                            {
                                _buttons[item.Command.Key] = widget;
                                string styleKey = item.StyleKey;
                                if (styleKey != null && styleKey != "")
                                {
                                    string buttonKey = item.Command.Key;
                                    _styleByButton[buttonKey] = styleKey;
                                }
                            }
                            widget.Margin = 1d;
                            widget.MarginTop = topMargin;
                        }
                        // One command key, compared here, stays clickable in a read-only toolbar;
                        // every other button follows _editable. This runs in every layout, even
                        // for a reused widget.
                        if (item.Command?.Key == Unscramble("", "÷ª¶ße3)gê"))
                            widget.Sensitive = true;
                        else
                            widget.Sensitive = _editable;
                        _layouts[layoutIndex].Add(widget);
                        // A button adds its horizontal margins plus its requested width: margin 1
                        // on each side with width 28 adds 30.
                        layoutWidth += widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                    }
                    else if (item.Kind == ToolbarItemKind.Label)
                    {
                        ToolbarButtonFactory factory = new ToolbarButtonFactory(item);
                        Widget widget = factory.Widget;
                        widget.Margin = 1d;
                        widget.MarginTop = topMargin;
                        _layouts[layoutIndex].Add(widget);
                        layoutWidth += widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                    }
                    else if (item.Kind == ToolbarItemKind.Separator)
                    {
                        // Separators are never shared: each layout gets its own instance, counted
                        // as 3 units wide.
                        _layouts[layoutIndex].Add(new ToolbarSeparator
                        {
                            MarginTop = Platform.IsWindows ? 4 : 0,
                            MarginBottom = 2
                        });
                        layoutWidth += 3d;
                    }
                    else if (item.Kind == ToolbarItemKind.StyleMenu)
                    {
                        // The paragraph-style drop-down is 150 wide, with tooltip and caption
                        // built from the item name. Its style items are registered and its popup
                        // attached only when it is first created.
                        ToolbarDropDown styleDropDown;
                        if (created.ContainsKey(key))
                        {
                            styleDropDown = created[key] as ToolbarDropDown;
                        }
                        else
                        {
                            string tooltip = string.Format(Unscramble("¾\u0099\u009DBuo|r\rnTKT2\"$u+\u0004\u0011\u0010\u001Bö¢ÝõÕÍÜ\u0098Æô¶ü©\u008E\u0080", "\u001B\u0018\u00807lw\u00A0"), item.Name);
                            styleDropDown = new ToolbarDropDown(Localization.GetText(Unscramble("ºnebws@\u0005", "`\u000F\u00ADÜö\u008B9Ä{Ç") + item.Name, 0, false), tooltip, 24, true)
                            {
                                WidthRequest = 150d,
                                MarginTop = Platform.IsWindows ? 6 : 2,
                                MarginBottom = Platform.IsWindows ? 2 : 4
                            };
                            created[key] = styleDropDown;
                            // Stored under its command key, so FindButton's cast yields null for
                            // it; ParagraphStyleDropDown reads it from _buttons directly.
                            _buttons[item.Command.Key] = styleDropDown;
                            RegisterStyleItems(item.MenuItems);
                            if (item.MenuItems != null)
                            {
                                AttachStylePopup(styleDropDown, item.MenuItems);
                            }
                        }
                        // Reapplied in every layout, so even a shared drop-down follows _editable.
                        styleDropDown.Sensitive = _editable;
                        _layouts[layoutIndex].Add(styleDropDown);
                        layoutWidth += 150d;
                    }
                    else if (item.Kind == ToolbarItemKind.InsertMenu)
                    {
                        // Same pattern as the style menu, with a 70-wide drop-down whose click
                        // opens a plain item menu.
                        if (created.ContainsKey(key))
                        {
                            InsertDropDown = created[key] as ToolbarDropDown;
                        }
                        else
                        {
                            string tooltip = string.Format(Unscramble("k.(\u0016)\u0003\0\u001EY:àÿøîÎØ\u0081ÿÐ¥¬·ªÎ©\u0081\u0081\u0099w%S}DfZA] \"<=1\u0012C\u0004\u0015å", ""));
                            InsertDropDown = new ToolbarDropDown(Localization.GetText(Unscramble("", "\u0089\u000B\r-ÕnK") + item.Name, 0, false), tooltip, 24, true)
                            {
                                WidthRequest = 70d,
                                MarginTop = Platform.IsWindows ? 5 : 2,
                                MarginBottom = Platform.IsWindows ? 1 : 4
                            };
                            created[key] = InsertDropDown;
                            _buttons[item.Command.Key] = InsertDropDown;
                            if (item.MenuItems != null)
                            {
                                string menuTooltip = Localization.GetText(Unscramble("8íäýöðÁ\u0082òÎµ©¬¾°\u0081\u0085\u0086×@lkWiPJQQ-\" !", "\\¸ª»Ö\u001C"), 1, false);
                                AttachItemMenu(InsertDropDown, item.MenuItems, menuTooltip);
                            }
                        }
                        // Overwritten for each layout that contains the insert menu.
                        InsertMenuItems = item.MenuItems;
                        InsertDropDown.Sensitive = _editable;
                        _layouts[layoutIndex].Add(InsertDropDown);
                        // Each placement reapplies ShowInsertDropDown, so the drop-down can be
                        // hidden while still counted in the layout width.
                        InsertDropDown.Visible = _showInsertDropDown;
                        layoutWidth += 70d;
                    }
                    else if (item.Kind == ToolbarItemKind.MoreMenu)
                    {
                        // The overflow drop-down is 65 wide and also opens a plain item menu.
                        if (created.ContainsKey(key))
                        {
                            MoreDropDown = created[key] as ToolbarDropDown;
                        }
                        else
                        {
                            string tooltip = string.Format(Unscramble("õÀÊôÏ¥¢¼÷¤\u0082\u009D\u009E\u0088k{<PMFIPOm\u0004>,:\u0015C=\u0015ñìâã°ÕÂÔ", "Â\u0003;\u00A0TÏh\u0012"));
                            MoreDropDown = new ToolbarDropDown(Localization.GetText(Unscramble("lYP)*<=N", "2Aû¿\u0001ÐÔQU$8\u0015") + item.Name, 0, false), tooltip, 24, true)
                            {
                                WidthRequest = 65d,
                                MarginTop = Platform.IsWindows ? 5 : 2,
                                MarginBottom = Platform.IsWindows ? 1 : 4
                            };
                            created[key] = MoreDropDown;
                            _buttons[item.Command.Key] = MoreDropDown;
                            if (item.MenuItems != null)
                            {
                                string menuTooltip = Localization.GetText(Unscramble("", "¯~ý0îÜ²"), 1, false);
                                AttachItemMenu(MoreDropDown, item.MenuItems, menuTooltip);
                            }
                        }
                        MoreMenuItems = item.MenuItems;
                        MoreDropDown.Sensitive = _editable;
                        _layouts[layoutIndex].Add(MoreDropDown);
                        layoutWidth += 65d;
                    }
                    else if (item.Kind == ToolbarItemKind.WordCount)
                    {
                        // A single count label is shared across layouts and counted as 55 wide.
                        // Relayout later takes it out of the widget flow and places it separately
                        // at the end.
                        if (created.ContainsKey(key))
                        {
                            _countLabel = created[key] as Label;
                        }
                        else
                        {
                            _countLabel = new ToolbarLabel("");
                            _countLabel.MarginRight = 5d;
                            _countLabel.TextAlignment = Alignment.End;
                            _countLabel.TextColor = ToolbarColors.SecondaryText;
                            created[key] = _countLabel;
                        }
                        _layouts[layoutIndex].Add(_countLabel);
                        layoutWidth += 55d;
                    }
                }
                // Widths are appended in layout order, which keeps _layoutWidths aligned with
                // _layouts.
                _layoutWidths.Add(layoutWidth);
            }

            //---- find row
            _searchRow = new HBox { Spacing = 0d, Visible = false };
            // Hidden until ShowSearch. The entry expands to fill its row while the three buttons
            // keep their size.
            _searchEntry = new SearchTextEntry(EditorMode.Plain, true, false, true)
            {
                MarginTop = Platform.IsWindows ? 5 : 2,
                MarginBottom = Platform.IsWindows ? 2 : 0,
                MarginLeft = 5d,
                MarginRight = 2d,
                PlaceholderText = Localization.GetText(Unscramble("", "{8SHÛÞî´\u0001\u009D3"), 0, false)
            };
            _findNextButton = new ToolbarButton(Unscramble("", ""), Unscramble("C{oGZuSW1#!t/\r\u0017\u0002", ""))
            {
                MarginTop = Platform.IsWindows ? 2 : 0
            };
            _findPreviousButton = new ToolbarButton(Unscramble("", "f\u000C¬,1¨\u0094"), Unscramble("îÈÚÐÏ\u0086®¸¬°\u0094Ã¤\u0089f|", ""))
            {
                MarginTop = Platform.IsWindows ? 2 : 0
            };
            _closeSearchButton = new ToolbarButton(Unscramble("k.(\u0016)\u0003\0\u001EY:àÿøîÎØ\u0081ÿÐ¥¬·ªÎ©\u0081\u0081\u0099w%\\vTB]\u001Bx,$4v/\u0008\n", "o\u0096×aÙEaÀÖù\n"), Unscramble("4îüêåØÀÂÆÖ²é\u008Aº²\u0086", ""))
            {
                MarginRight = 2d,
                MarginTop = Platform.IsWindows ? 2 : 0
            };
            _searchRow.PackStart(_searchEntry, true);
            _searchRow.PackStart(_findPreviousButton);
            _searchRow.PackStart(_findNextButton);
            _searchRow.PackStart(_closeSearchButton);

            //---- replace row
            _replaceRow = new HBox { Spacing = 0d, Visible = false };
            // The replace row is hidden until ShowSearch and hidden again by CloseSearch.
            _replaceEntry = new SearchTextEntry(EditorMode.Plain, true, false, true)
            {
                MarginTop = Platform.IsWindows ? 5 : 2,
                MarginLeft = 5d,
                MarginRight = 2d
            };
            _replaceEntry.PlaceholderText = Localization.GetText(Unscramble("ÝõÕÍÜóÙ\u00AD¿½«Îµ\u008B\u0085\u0090ehw", "\nvÜ6?"), 0, false);
            _replaceButton = CreateButton(Localization.GetText(Unscramble("", "e2mhd¿\u0003U"), 0, false));
            _replaceAllButton = CreateButton(Localization.GetText(Unscramble("ÚôÖÌÃòÚ¬¸¼¨Ïº\u008A\u0086\u0091dov[MD", "è7\u007Fô¡0é»"), 0, false));
            _replaceRow.PackStart(_replaceEntry, true);
            _replaceRow.PackStart(_replaceButton);
            _replaceRow.PackStart(_replaceAllButton);

            // One-unit line above the search rows, shown and hidden together with them.
            _searchSeparator = new VBox { BackgroundColor = ToolbarColors.Separator, HeightRequest = 1d, Visible = false };

            // The next and previous buttons call Search with their direction; the replace button
            // calls Replace forward.
            _closeSearchButton.Activated += (sender, e) =>
            {
                CloseSearch();
            };
            _findNextButton.Activated += (sender, e) =>
            {
                Search(true);
            };
            _findPreviousButton.Activated += (sender, e) =>
            {
                Search(false);
            };
            _replaceButton.Clicked += (sender, e) =>
            {
                Replace(true);
            };
            // When no search is running, or the entry changed since the last search, the search is
            // run first so ReplaceAll works on the current text.
            _replaceAllButton.Clicked += (sender, e) =>
            {
                if (!Organizer.IsSearchActive || _lastSearch != _searchEntry.Text)
                {
                    Search(true);
                }
                Organizer.ReplaceAll(_replaceEntry.Text);
            };
            // Enter searches forward and Escape closes the search. Both mark the key as handled so
            // the entry does not process it further.
            _searchEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    Search(true);
                    e.Handled = true;
                    return;
                }
                if (e.Key == Key.Escape)
                {
                    CloseSearch();
                    e.Handled = true;
                }
            };
            // In the replace entry, Enter performs one replace and Escape closes both rows.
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
                    CloseSearch();
                    e.Handled = true;
                }
            };

            //---- table tools row
            _tableRow = new HBox { Spacing = 1d, HeightRequest = 30d, Visible = false, MarginLeft = 5d, MarginRight = 2d };
            // The table row holds a label, the settings button, a separator, row and column
            // add/delete buttons, another separator and delete-table. It is 30 high and hidden
            // until ShowTableTools is set.
            ToolbarLabel tableLabel = new ToolbarLabel(Localization.GetText(Unscramble("", "3Úp^\r\u00963"), 0, false) + Unscramble("¼", ""));
            _tableSettingsButton = new TableToolButton(ToolbarDefinitions.GetIcon<TableSettingsIcon>(), Unscramble("þÙÝý´¬½µÌ\u00AD\u0095\u0084\u0095rbd5kDQP[6b\u001D5\u0015\r\u001CX3ëÿ÷ê\u008EóÏ×Ð¦\u009E¹½²\u0083Ã\u0084\u0095d", ""), Unscramble("5\u0012éæó÷Ä\u0089àÚÈ¦¹\u0085¹½\u008A\u0088Ú¯bh}}KNHY^", "Ç\u0080\u000E Røp¶g\nié\u0098~"))
            {
                MarginTop = 2d,
                MarginLeft = 5d,
                WidthRequest = 25d
            };
            _tableRow.PackStart(tableLabel);
            _tableRow.PackStart(_tableSettingsButton);
            ToolbarSeparator firstSeparator = new ToolbarSeparator
            {
                MarginTop = Platform.IsWindows ? 4 : 2,
                MarginBottom = 2d
            };
            _tableRow.PackStart(firstSeparator);
            _addRowButton = new TableToolButton(ToolbarDefinitions.GetIcon<AddRowIcon>(), Unscramble("óÆÐþ±«¸¶ñ¢\u0088\u0087\u0090wea6VKLS^1g\u001E8*\0\u001F]4îüêå³éÄÄÜ\u0083¢¢¹\u0090\u0086\u008C\u0085Öpii", "Üca\u0006Ý³"), Unscramble("7\u0014ïäñùú\u008BâÜÎ¤»\u009B·¿\u0088\u008EÜ´n~jZxB_", "\u0098(ðÂªÊëÔªA\u0091ô;"))
            {
                MarginTop = 2d,
                WidthRequest = 25d
            };
            _addColumnButton = new TableToolButton(ToolbarDefinitions.GetIcon<AddColumnIcon>(), Unscramble("!\u0014æÈãùöÈ\u0083ðÞ±¢¤¸®Ë¥\u009E\u009Belc9PJXVIo\u0006 \"8\u0017E?\u0016öâÍððÏøØß×²ã¤µ\u0085", "\u009Bß6Ãòv"), Unscramble("\u00AD\u009A\u0091ij|}\u000EiAAY0\u001E0:3\u0003C9\u0014ôìÂþùÍØ", ""))
            {
                MarginTop = 2d,
                WidthRequest = 25d
            };
            _deleteRowButton = new TableToolButton(ToolbarDefinitions.GetIcon<DeleteRowIcon>(), Unscramble("$\u001F\u001BÇþòóÏ\u0086ëÓÎ¯¿½©Î®\u0083\u0094\u009Bax<WOSKF\u0012\r%%=,H \u001B\rçÊõûòðÜ\u009DÊ¯¯", ""), Unscramble("", ":\u0012ÄË=W G"))
            {
                MarginTop = 2d,
                WidthRequest = 25d
            };
            _deleteColumnButton = new TableToolButton(ToolbarDefinitions.GetIcon<DeleteColumnIcon>(), Unscramble("", "\u0006ëPÉ¶¶¢+>(Yu»P\u0088"), Unscramble("ýª¡¾»\u008F\u008CÁ¸\u0092qi`N@JCS\u0013\t$$<$\u0008\u0019\u001B", "®ø*ì®\u0082`8£\u001B$Èð\u001E\u009C"))
            {
                MarginTop = 2d,
                WidthRequest = 25d
            };
            _tableRow.PackStart(_addRowButton);
            _tableRow.PackStart(_addColumnButton);
            _tableRow.PackStart(_deleteRowButton);
            _tableRow.PackStart(_deleteColumnButton);
            ToolbarSeparator secondSeparator = new ToolbarSeparator
            {
                MarginTop = Platform.IsWindows ? 4 : 2,
                MarginBottom = 2d
            };
            _tableRow.PackStart(secondSeparator);
            _deleteTableButton = new TableToolButton(ToolbarDefinitions.GetIcon<DeleteTableIcon>(), Unscramble("X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÊçðÿúÕ\u0083úÔ¶¬£ù\u0090\u008A\u0098\u0096\u0089,MegrLORN$\u000B :(\t\u0005=\u000BÒèù»ìÍÍ", ""), Unscramble("Gd\u007FtAIJ\u001Br,>4+\u000B\u0007\u000F\u0018\u001E¬ÍåçòÌÏÒÎ¤\u008B\u00A0º¨\u0089\u0085½\u008BSgx", ""))
            {
                MarginTop = 2d,
                WidthRequest = 25d
            };
            _tableRow.PackStart(_deleteTableButton);
            // One-unit line shown with the table row; ShowTableTools counts its height in the
            // scroll offset.
            _tableSeparator = new VBox { BackgroundColor = ToolbarColors.Separator, HeightRequest = 1d, Visible = false };
        }

        /// <summary>
        /// On macOS the text buttons get a 2-unit margin on every side.
        /// </summary>
        private Button CreateButton(string text)
        {
            Button button = new ToolbarTextButton(text);
            if (Platform.IsMac)
            {
                button.Margin = 2d;
            }
            return button;
        }

        /// <summary>
        /// Shows an item menu for a drop-down. It drops below the drop-down when the drop-down is
        /// on screen, the toolbar is wider than 10, no overlay popup is open and the attachment
        /// source is the active thought or link. Otherwise it pops up in the plex view near the
        /// source.
        /// </summary>
        public void ShowItemMenu(ToolbarDropDown owner, List<ToolbarItem> items)
        {
            // Sources that are neither a thought nor a link count as anchored.
            bool anchoredToSource = true;
            IAttachmentSource source = MainWindow.State.AttachmentSource;
            if (source is Thought)
            {
                // A thought is anchored only when it is the active thought and no link is active.
                anchoredToSource = (source as Thought).Id == MainWindow.State.ActiveThoughtId && MainWindow.State.ActiveLink == null;
            }
            else if (source is Link)
            {
                // A link is anchored when it is the active link and its target is absent or a
                // thought.
                anchoredToSource = MainWindow.State.ActiveLink != null
                    && (source as Link).Id == MainWindow.State.ActiveLink.Id
                    && (MainWindow.State.LinkTarget == null || MainWindow.State.LinkTarget.Kind == LinkTarget.TargetKind.Thought);
            }

            bool canDropDown = WidgetUtil.IsShownOnScreen(owner) && Size.Width > 10d && MainWindow.Primary.Overlays.OpenPopup == null;
            if (canDropDown && anchoredToSource)
            {
                Menu dropDownMenu = ToolbarDefinitions.CreateMenu();
                ToolbarDefinitions.PopulateMenu(null, dropDownMenu, items, owner.ParentWindow as MainWindow, true, true);
                WidgetUtil.PopupBelow(dropDownMenu, owner);
                return;
            }

            // The fallback position is the mouse location, used unchanged when the source is
            // neither a thought nor a link.
            float x = (float)Desktop.MouseLocation.X;
            float y = (float)Desktop.MouseLocation.Y;
            if (source is Thought)
            {
                if (MainWindow.State.ThoughtNode == null)
                    return;
                // Puts the menu two node-heights below the node's top edge: for a node from y 100
                // to 120 the offset is 40, so the menu opens at y 140.
                float offset = (MainWindow.State.ThoughtNode.BottomLeft.Y - MainWindow.State.ThoughtNode.TopLeft.Y) * 2f;
                x = MainWindow.State.ThoughtNode.TopLeft.X;
                y = MainWindow.State.ThoughtNode.TopLeft.Y + offset;
            }
            else if (source is Link)
            {
                LinkGeometry geometry;
                MainWindow.State.TryGetLinkGeometry((source as Link).Id, out geometry);
                // With no geometry recorded for the link, no menu is shown.
                if (geometry == null)
                    return;
                x = geometry.Center.X;
                y = geometry.Center.Y;
            }
            Menu menu = ToolbarDefinitions.CreateMenu();
            ToolbarDefinitions.PopulateMenu(null, menu, items, MainWindow.Current, true, true);
            menu.Popup(MainWindow.Primary.PlexView, x, y);
        }

        /// <summary>
        /// When no search runs, or the entry changed since the last one, the first press only
        /// searches, so the match is shown before anything is replaced. Later presses replace the
        /// current match, if there is one, and then move to the next match in the given direction.
        /// </summary>
        public void Replace(bool forward)
        {
            if (!Organizer.IsSearchActive || _lastSearch != _searchEntry.Text)
            {
                Search(forward);
                return;
            }
            if (Organizer.HasCurrentMatch)
            {
                Organizer.ReplaceCurrent(_replaceEntry.Text);
            }
            Organizer.FindNext(forward ? SearchDirection.Forward : SearchDirection.Backward);
        }

        /// <summary>
        /// Also resets _lastSearch so the next Search starts over, returns focus to the editor, and
        /// switches the count label back to the word count.
        /// </summary>
        private void CloseSearch()
        {
            Organizer.ClearSearch();
            _lastSearch = null;
            _searchRow.Visible = false;
            _replaceRow.Visible = false;
            _searchSeparator.Visible = false;
            WrapperView.RestoreFocus();
            OnDocumentChanged(null, null);
        }

        /// <summary>
        /// An empty entry does nothing. A new search starts only when the text differs from the
        /// last one; otherwise the call just moves to the next or previous match. The count label
        /// then shows the match count.
        /// </summary>
        public void Search(bool forward)
        {
            if (_searchEntry.Text.Length == 0)
                return;
            if (_lastSearch != _searchEntry.Text)
            {
                Organizer.StartSearch(_searchEntry.Text, false, false, false);
            }
            Organizer.FindNext(forward ? SearchDirection.Forward : SearchDirection.Backward);
            _lastSearch = _searchEntry.Text;
            OnDocumentChanged(this, null);
        }

        /// <summary>
        /// Focus is given to the entry after a 10 ms timeout, not at once. If the entry still holds
        /// earlier text, that search is restarted and the text is selected so typing replaces it.
        /// </summary>
        public void ShowSearch()
        {
            _searchRow.Visible = true;
            _replaceRow.Visible = true;
            _searchSeparator.Visible = true;
            UiUtil.AddTimeout(10, new Func<bool>(() =>
            {
                _searchEntry.SetFocus();
                return false;
            }));
            if (_searchEntry.Text.Length > 0)
            {
                Organizer.StartSearch(_searchEntry.Text, false, false, false);
                _lastSearch = _searchEntry.Text;
                OnDocumentChanged(this, null);
                _searchEntry.SelectAll();
            }
        }

        /// <summary>
        /// Reads false before BuildToolbar has created the row.
        /// </summary>
        public bool ShowTableTools
        {
            get { return _tableRow != null && _tableRow.Visible; }
            set
            {
                // Nothing happens while unbuilt or when the value is unchanged, so the scroll
                // shift below is applied once per real change.
                if (_tableRow == null || value == _tableRow.Visible)
                    return;
                _tableRow.Visible = value;
                _tableSeparator.Visible = value;
                // Row height 30, plus separator 1, plus 1 gives 32: the editor's scroll bounds
                // move down 32 when the row appears and up 32 when it disappears.
                int delta = (int)(_tableRow.HeightRequest + _tableSeparator.HeightRequest) + 1;
                if (!_tableRow.Visible)
                    delta *= -1;
                SKRect bounds = WrapperView.GetScrollBounds();
                bounds.Offset(0f, delta);
                WrapperView.SetScrollBounds(bounds);
                if (value)
                {
                    RefreshState();
                }
            }
        }

        /// <summary>
        /// Walks up from this toolbar to the nearest ToolbarHost ancestor, noting the ancestor just
        /// below it, and asks the host for that child's width. Without a host it falls back to the
        /// parent's screen width, or 0 when there is no parent. The host search repeats on each
        /// call until a host is found.
        /// </summary>
        private double GetAvailableWidth()
        {
            if (_layoutHost == null)
            {
                Widget parent = Parent;
                Widget child = this;
                for (; parent != null && !(parent is ToolbarHost); parent = parent.Parent)
                {
                    child = parent;
                }
                if (parent == null)
                {
                    if (Parent == null)
                        return 0d;
                    return Parent.ScreenBounds.Width;
                }
                _layoutHost = parent as ToolbarHost;
                _layoutHostChild = child;
                // Each host layout change requests an unforced layout.
                _layoutHost.LayoutChanged += (sender, e) =>
                {
                    ScheduleLayout(false);
                };
            }
            return _layoutHost.GetChildBounds(_layoutHostChild).Width;
        }

        /// <summary>
        /// Collects toolbars whose parent was not yet on screen and schedules one shared 50 ms
        /// timeout; the flag blocks extra timeouts and the set prevents duplicates. When it fires,
        /// each toolbar that is not disposed and now shown gets a forced layout; the rest are
        /// dropped, the set is cleared and the flag reset.
        /// </summary>
        private static void QueuePendingLayout(NoteEditorToolbar toolbar)
        {
            _pendingToolbars.Add(toolbar);
            if (!_pendingLayoutScheduled)
            {
                _pendingLayoutScheduled = true;
                UiUtil.AddTimeout(50, new Func<bool>(() =>
                {
                    foreach (NoteEditorToolbar pending in _pendingToolbars)
                    {
                        if (!pending.IsDisposed && WidgetUtil.IsShownOnScreen(pending.Parent))
                        {
                            pending.ScheduleLayout(true);
                        }
                    }
                    _pendingToolbars.Clear();
                    _pendingLayoutScheduled = false;
                    return false;
                }));
            }
        }

        /// <summary>
        /// Passes the force flag to the debouncer under one fixed key; the layout itself happens
        /// later in OnLayoutDue.
        /// </summary>
        public void ScheduleLayout(bool force)
        {
            _layoutDebouncer.Trigger(Unscramble(")-*5\u0014\u001C", "w§î7\u009B\u001B*\u0081"), force);
        }

        /// <summary>
        /// Posts the layout to the UI thread, because Relayout throws when called from any other
        /// thread.
        /// </summary>
        private void OnLayoutDue(bool force)
        {
            Application.Invoke(new Action(() =>
            {
                Relayout(force);
            }), true);
        }

        /// <summary>
        /// Rebuilds the toolbar's rows for the available width. Until the first layout it waits for
        /// the parent to be on screen. It builds the widgets on first use, and an unforced call at
        /// an unchanged width does nothing.
        /// </summary>
        public void Relayout(bool force)
        {
            if (Application.InvokeRequired)
            {
                throw new Exception(Unscramble("ýÙÆ©¸\u00A0\u0098\u008D\u0087\u0084\u0092\u0090r-ynQ]\u0010U[e/26\r\r\u000BV\u001Böäÿ¹ÔÏË\u0095Ùµ¯¿¬ÿ\u0092\u0085\u0086\u009Ebn", "\u009DUÆ÷wáw+\u0015("));
            }
            if (!_laidOutOnce && !WidgetUtil.IsShownOnScreen(Parent))
            {
                QueuePendingLayout(this);
                return;
            }
            if (!_built)
            {
                BuildToolbar();
            }
            double width = GetAvailableWidth();
            if (_lastWidth == width && !force)
                return;
            _lastWidth = width;
            // Everything is removed first, both the toolbar's children and each old row's
            // children, so shared widgets can be packed into new rows.
            Clear();
            foreach (HBox row in _rows)
            {
                row.Clear();
            }
            _rows.Clear();
            // At 2 units or less nothing is packed and the toolbar stays empty. Because _lastWidth
            // is already updated, a later unforced call at that same width keeps it empty.
            if (width <= 2d)
                return;

            List<Widget> widgets;
            if (Document.Mode == EditorMode.Rich)
            {
                // Picks the first layout, widest first, whose estimate is below the available
                // width, trying all but the last (Minimal) layout. With estimates 900, 700, 500,
                // 350, 250 and 600 available, index 2 is chosen. With 200 available none fits, and
                // the Narrow layout at index 4 is used.
                if (EditorSettings.Toolbar.AdaptiveLayout)
                {
                    int chosen = -1;
                    int lastCandidate = _layoutWidths.Count - 2;
                    for (int i = 0; i <= lastCandidate; i++)
                    {
                        double needed = _layoutWidths[i];
                        if (width > needed)
                        {
                            chosen = i;
                            break;
                        }
                    }
                    if (chosen < 0)
                        chosen = lastCandidate;
                    widgets = _layouts[chosen];
                }
                else
                {
                    widgets = _layouts[0];
                }
            }
            else
            {
                // Editors not in rich mode always get the last, minimal layout.
                widgets = _layouts[_layouts.Count - 1];
            }

            // Greedy wrapping: the first widget opens a row. Each later widget joins the current
            // row if the row's preferred width plus its own fits; otherwise it opens a new row.
            // With 600 available and a row already 560 wide, a 50-wide widget starts a new row.
            int rowIndex = 0;
            for (int i = 0; i < widgets.Count; i++)
            {
                Widget widget = widgets[i];
                // A shared widget may still sit in a row from the previous pass, so it is removed
                // from any parent first.
                DetachFromParent(widget);
                if (i == 0)
                {
                    _rows.Add(new HBox { Margin = 0d, Spacing = 0d });
                    _rows[rowIndex].PackStart(widget);
                }
                else if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + widget.Surface.GetPreferredSize(true).Width + RowSpacing <= width)
                {
                    _rows[rowIndex].PackStart(widget);
                }
                else
                {
                    rowIndex++;
                    _rows.Add(new HBox { Margin = 0d, Spacing = 0d });
                    _rows[rowIndex].PackStart(widget);
                }
            }

            // The count label always leaves its old row. It is added back only when the setting is
            // on: at the end of the last row if it fits, otherwise in a new row of its own.
            if (_countLabel != null)
            {
                DetachFromParent(_countLabel);
                if (EditorSettings.Toolbar.ShowWordCount)
                {
                    if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + _countLabel.Surface.GetPreferredSize(true).Width + RowSpacing <= width)
                    {
                        _rows[rowIndex].PackEnd(_countLabel);
                    }
                    else
                    {
                        rowIndex++;
                        _rows.Add(new HBox());
                        _rows[rowIndex].PackEnd(_countLabel);
                    }
                }
            }

            // Vertical order: an extra 2-unit gap on macOS, the button rows, the search separator,
            // the find and replace rows, the table separator and table row, a small gap, then a
            // 1-unit separator line.
            if (Platform.IsMac)
            {
                PackStart(new VBox { HeightRequest = 2d });
            }
            for (int i = 0; i < _rows.Count; i++)
            {
                PackStart(_rows[i]);
            }
            PackStart(_searchSeparator);
            PackStart(_searchRow);
            PackStart(_replaceRow);
            PackStart(_tableSeparator);
            PackStart(_tableRow);
            PackStart(new VBox { HeightRequest = Platform.IsMac ? 1 : 2 });
            PackStart(new VBox { HeightRequest = 1d, BackgroundColor = ToolbarColors.Separator });
            // Widgets may have been rebuilt or moved, so swatches and toggle states are reapplied
            // from the defaults and settings.
            UpdateToggleButtons();
            // A width below 50 is logged, and another forced layout is requested 500 ms later.
            if (width < 50d)
            {
                _log.Warning(LogText.Format(string.Concat(Unscramble("", ""), string.Format("{0}", width), Unscramble("", "\u00AD°ñçÄsNè\u0082ä"))), 959);
                UiUtil.AddTimeout(500, new Func<bool>(() =>
                {
                    ScheduleLayout(true);
                    return false;
                }));
            }
            _laidOutOnce = true;
        }

        /// <summary>
        /// Flips the stored setting, mirrors it on the button, and forces a layout so the label is
        /// added or removed.
        /// </summary>
        internal void ToggleWordCount()
        {
            EditorSettings.Toolbar.ShowWordCount = !EditorSettings.Toolbar.ShowWordCount;
            if (WordCountButton != null)
            {
                WordCountButton.IsActive = EditorSettings.Toolbar.ShowWordCount;
            }
            ScheduleLayout(true);
        }

        public static StyleSheetDialog StyleSheetEditor { get; private set; }

        public static InsertTableDialog TableDialog { get; private set; }

        /// <summary>
        /// Shows the style sheet dialog on the current main window. If it returns the localized
        /// text compared here, style sheets are reloaded and the dialog's text is saved as the
        /// brain's editor style sheet setting. The static reference is cleared either way.
        /// </summary>
        internal static bool EditStyleSheet()
        {
            StyleSheetEditor = new StyleSheetDialog(EditorContext.Current.CreateDialogOptions());
            if (StyleSheetEditor.Run(MainWindow.Current) == Localization.GetText(Unscramble("\u000B%#*\n\u0002];ñøãï", "4IJ\u0081¡\u0098(m"), 0, false))
            {
                Brain brain = MainWindow.Current.BrainView.Brain;
                NoteEditorHost.ReloadStyleSheets();
                List<SettingEntry> entries = brain.GetSettings().Entries;
                string styleSheet = StyleSheetEditor.Editor.GetText();
                brain.SetSetting(entries, BrainSettingKey.EditorStyleSheet, styleSheet);
                brain.Store.Save();
                StyleSheetEditor = null;
                return true;
            }
            StyleSheetEditor = null;
            return false;
        }

        /// <summary>
        /// Runs the insert-table dialog. On the matching localized result it returns the chosen
        /// layout and sets withHeaderRow from the dialog; otherwise it returns null and
        /// withHeaderRow stays false.
        /// </summary>
        internal static TableLayout ShowInsertTableDialog(out bool withHeaderRow)
        {
            withHeaderRow = false;
            TableDialog = new InsertTableDialog(EditorContext.Current.CreateDialogOptions());
            if (TableDialog.Run(MainWindow.Current) == Localization.GetText(Unscramble("", ""), 0, false))
            {
                if (TableDialog.HasHeaderRow)
                {
                    withHeaderRow = true;
                }
                return TableDialog.Result;
            }
            TableDialog = null;
            return null;
        }

        /// <summary>
        /// The cast depends on every parent being an HBox, which holds because Relayout packs
        /// toolbar widgets only into HBox rows.
        /// </summary>
        private static void DetachFromParent(Widget widget)
        {
            if (widget.Parent != null)
            {
                ((HBox)widget.Parent).Remove(widget);
            }
        }

        /// <summary>
        /// Swatches go back to the default colors. The word count, formatting marks and spell check
        /// toggles are set from the toolbar settings.
        /// </summary>
        private void UpdateToggleButtons()
        {
            if (TextColorButton != null)
            {
                SetColorButtonImage(TextColorButton, _defaultTextColor);
            }
            if (HighlightButton != null)
            {
                SetColorButtonImage(HighlightButton, _defaultHighlightColor);
            }
            if (WordCountButton != null)
            {
                WordCountButton.IsActive = EditorSettings.Toolbar.ShowWordCount;
            }
            if (FormattingMarksButton != null)
            {
                FormattingMarksButton.IsActive = EditorSettings.Toolbar.ShowFormattingMarks;
            }
            UpdateSpellCheckButton();
        }

        internal void UpdateSpellCheckButton()
        {
            if (SpellCheckButton != null)
            {
                // The button shows as active when spell checking is not disabled.
                SpellCheckButton.IsActive = !EditorSettings.Toolbar.SpellCheckDisabled;
            }
        }

        /// <summary>
        /// Draws a swatch icon of IconSize (20) in the given color and records that color as the
        /// button's last color, which PickColor later offers as current. Buttons other than the two
        /// color buttons are ignored.
        /// </summary>
        private void SetColorButtonImage(ToolbarButton button, BrainColor color)
        {
            if (button == TextColorButton)
            {
                button.Icon = new ColorSwatchImage(Unscramble(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¢\u009F\u0098fm|8SK_WJn\t!!9\u0010D2\u0017\u0013éÿÒôÐÌ\u009EÇÐ¢", "Å_öXÏû"), color).WithSize(IconSize);
                _lastTextColor = color;
                return;
            }
            if (button == HighlightButton)
            {
                button.Icon = new ColorSwatchImage(Unscramble("", "=\u0019 `\u0010æ"), color).WithSize(IconSize);
                _lastHighlightColor = color;
            }
        }

        /// <summary>
        /// Returns null when the key is unknown or the stored widget is not a ToolbarButton, such
        /// as a drop-down stored under a command key.
        /// </summary>
        private ToolbarButton FindButton(string key)
        {
            if (_buttons.ContainsKey(key))
            {
                return _buttons[key] as ToolbarButton;
            }
            return null;
        }

        /// <summary>
        /// Each property from here on looks up one button by a fixed command key. Each returns null
        /// when that command is in no layout or the toolbar is not built yet.
        /// </summary>
        private ToolbarButton ItalicButton
        {
            get { return FindButton(Unscramble("", "ÞýÐ%¾CÉ\u0019g\u008Eå")); }
        }

        private ToolbarButton StrikethroughButton
        {
            get { return FindButton(Unscramble(":\u0014öìã¹ÝÊÈÖ", "ÀÆØ\u0014\u0088ÐBT=")); }
        }

        private ToolbarButton ClearFormattingButton
        {
            get { return FindButton(Unscramble("\u008E¨º°¯Í¸\u0094\u0095oqk\\rOC_]", "")); }
        }

        private ToolbarButton InsertRuleButton
        {
            get { return FindButton(Unscramble("", "u@Ñ¬z¼¬¢\u000C\u000C<È@")); }
        }

        private ToolbarButton InsertFileButton
        {
            get { return FindButton(Unscramble("\t!!9\u0010D>\r\u000Bâèúï", "^Tm's\u0096+$0")); }
        }

        private ToolbarButton InsertTableButton
        {
            get { return FindButton(Unscramble("", "")); }
        }

        private ToolbarButton InsertImageButton
        {
            get { return FindButton(Unscramble("Hb`~Q\u0007`VY \u000E!?\0\u0003", "")); }
        }

        private ToolbarButton InsertDateButton
        {
            get { return FindButton(Unscramble("u-=5$p,\u0002\0\u001FóüÃÿóÏ", "B\",ª\u009Bo")); }
        }

        private ToolbarButton InsertCodeBlockButton
        {
            get { return FindButton(Unscramble("¦\u0080\u0082\u0098v\"ZtRM]Bi%)><", "¿ã\u008Fµ")); }
        }

        private ToolbarButton InsertQuoteButton
        {
            get { return FindButton(Unscramble("vP2('u+\u0007\u0003\u0012\u000CñÅþûÆÍ", "")); }
        }

        private ToolbarButton InsertMathButton
        {
            get { return FindButton(Unscramble("", "c\u009B\u0007Y·Ä^k»á")); }
        }

        private ToolbarButton BoldButton
        {
            get { return FindButton(Unscramble("Îèúðï\u008DãÅÙÓ¯®", "ú\"\u0012Q")); }
        }

        private ToolbarButton UnderlineButton
        {
            get { return FindButton(Unscramble("", "/ÅZ\u000Cd@=ð")); }
        }

        private ToolbarButton CodeButton
        {
            get { return FindButton(Unscramble("", "{þïH\u0005¹é\u0094")); }
        }

        private ToolbarButton SubscriptButton
        {
            get { return FindButton(Unscramble("", "é<ú\u008Bory%Ñ")); }
        }

        private ToolbarButton SuperscriptButton
        {
            get { return FindButton(Unscramble("", "\u0096µ#>{")); }
        }

        private ToolbarButton AlignLeftButton
        {
            get { return FindButton(Unscramble("xR0.!w,\u000E\u001D\u00012öçóýíÕ", "£vZÁÒòy")); }
        }

        private ToolbarButton AlignCenterButton
        {
            get { return FindButton(Unscramble("\u009F·«\u0083\u009EÚ·jyeZjJAQO1", "eÛe+Õ\u0014")); }
        }

        private ToolbarButton AlignRightButton
        {
            get { return FindButton(Unscramble("\r%%=,H!\u001D\u0008öÊøòýÎÎÜÂ", "")); }
        }

        private ToolbarButton BulletsButton
        {
            get { return FindButton(Unscramble("", "")); }
        }

        private ToolbarButton NumbersButton
        {
            get { return FindButton(Unscramble("ñ©¹±¨Ì£\u0085\u0084\u008AEhzoG[", "4\u0097Ç,ÐÆkõ\u0098a")); }
        }

        private ToolbarButton CheckboxesButton
        {
            get { return FindButton(Unscramble("", "ªåå-\u00ADu")); }
        }

        private ToolbarButton WordCountButton
        {
            get { return FindButton(Unscramble("", "ëF\u00ADéIÍó±")); }
        }

        public ToolbarButton FormattingMarksButton
        {
            get { return FindButton(Unscramble("", "WDùÁ\n\u0018")); }
        }

        public ToolbarButton SpellCheckButton
        {
            get { return FindButton(Unscramble("ùÍ°¢½·\u0093Éº\u009A\u009BcgwJHHYx]1!57(\u0008", "")); }
        }

        private ToolbarButton LinkButton
        {
            get { return FindButton(Unscramble("¼\u0096um|8[KEF", "")); }
        }

        private ToolbarButton TextColorButton
        {
            get { return FindButton(Unscramble("zT6,#y\u001D\n\0\u001C\u0008Ççýó", "")); }
        }

        private ToolbarButton HighlightButton
        {
            get { return FindButton(Unscramble("8\u0012ðîá·ãÈÂÚÎ\u0081«²³", "ÜîDf¹¹Ò")); }
        }

        /// <summary>
        /// Read directly from _buttons; null when the key checked first is absent.
        /// </summary>
        private ToolbarButton StyleButton
        {
            get
            {
                if (_buttons.ContainsKey(Unscramble("§\u009F\u0083\u009Bu#@tREUA[)\u001F'#\r\r+\u0004\u0012ôïýîÎíÛÆÈ\u0081¿¥¬°\u0088", "·û\u0019\u001DQªFH¶F")))
                {
                    return _buttons[Unscramble("/\u0007\u001B\u0013\u000EªßýéÌÂØÐÐ\u0090¾¨´º¢\u009F\u009B\u008BgefvUS^@y7=$80", "\u0082§èN\nCFÚ!Í")] as ToolbarButton;
                }
                return null;
            }
        }

        /// <summary>
        /// Null in a read-only toolbar, so callers that change the drop-down's sensitivity, icon or
        /// caption skip it there.
        /// </summary>
        private ToolbarDropDown ParagraphStyleDropDown
        {
            get
            {
                if (_buttons.ContainsKey(Unscramble("|V4\"={\u0008\u000C\u001A\u001D\u001D\tãáÇïÛÅÕóÌª¼·µ\u0096\u0086", "")) && _editable)
                {
                    return _buttons[Unscramble("vP2('u6\u0006\0\u001B\u001BóéÿÉÕÑÃÓù¶¤¢½\u008F\u0090\u0080", "ëÂS6Dqõï%")] as ToolbarDropDown;
                }
                return null;
            }
        }

        /// <summary>
        /// Sets the localized tooltip and builds the static style menu items once, from the first
        /// item list passed in; later calls reuse them. A click opens the style popup of the
        /// toolbar in EditorContext.Current, which need not be the toolbar that owns this widget.
        /// </summary>
        public static void AttachStylePopup(Widget widget, List<ToolbarItem> items)
        {
            widget.TooltipText = Localization.GetText(Unscramble("", "c\u0086M;L\u0093±Á¦"), 1, false);
            if (_styleMenuItems == null)
            {
                _styleMenuItems = new List<ToolbarMenuItem>();
                foreach (ToolbarItem item in items)
                {
                    ToolbarMenuItem menuItem = new ToolbarMenuItem(MenuItemKind.Style, MenuIcon.FromResource, MenuGroup.Formatting, ItemFlags.None);
                    // The icon path is a format string filled in with the item's command key.
                    menuItem.IconPath = string.Format(Unscramble("ÀóÇëÂÖ×«â\u0097¿\u0092\u0083\u009B\u0099\u008D+E~{FM\\\u0018s+?7*N\u001C^\u0008Róäö", " \u000C\u0002f\u0006KÕ"), item.Command.Key);
                    menuItem.ShowIcon = true;
                    menuItem.Label = item.Label;
                    menuItem.StyleKey = item.StyleKey;
                    menuItem.BackgroundColor = ToolbarColors.PopupBackground;
                    menuItem.TextColor = ToolbarColors.PopupText;
                    _styleMenuItems.Add(menuItem);
                }
            }
            if (widget is ToolbarDropDown)
            {
                (widget as ToolbarDropDown).Clicked += (sender, e) =>
                {
                    EditorContext.Current.Toolbar.ShowStylePopup(widget, 0d);
                };
                return;
            }
            if (widget is ToolbarButton)
            {
                (widget as ToolbarButton).Activated += (sender, e) =>
                {
                    EditorContext.Current.Toolbar.ShowStylePopup(widget, 0d);
                };
            }
        }

        /// <summary>
        /// Each click builds a fresh menu from the items and pops it up below the widget. Only
        /// drop-downs and toolbar buttons get the handler.
        /// </summary>
        public static void AttachItemMenu(Widget widget, List<ToolbarItem> items, string tooltip)
        {
            widget.TooltipText = tooltip;
            if (widget is ToolbarDropDown)
            {
                (widget as ToolbarDropDown).Clicked += (sender, e) =>
                {
                    Menu menu = ToolbarDefinitions.CreateMenu();
                    ToolbarDefinitions.PopulateMenu(null, menu, items, widget.ParentWindow as MainWindow, true, true);
                    WidgetUtil.PopupBelow(menu, widget);
                };
                return;
            }
            if (widget is ToolbarButton)
            {
                (widget as ToolbarButton).Activated += (sender, e) =>
                {
                    Menu menu = ToolbarDefinitions.CreateMenu();
                    ToolbarDefinitions.PopulateMenu(null, menu, items, widget.ParentWindow as MainWindow, true, true);
                    WidgetUtil.PopupBelow(menu, widget);
                };
            }
        }

        /// <summary>
        /// Opens a popup list 150 wide at the anchor's screen position. It marks the entry whose
        /// style key equals _currentStyleKey and applies the chosen paragraph style. Before
        /// AttachStylePopup has built the static items, nothing happens.
        /// </summary>
        private void ShowStylePopup(Widget anchor, double verticalOffset = 0d)
        {
            if (_styleMenuItems == null)
                return;
            Rectangle bounds = WidgetGeometry.GetScreenBounds(anchor);
            bounds.Width = 150d;
            bounds.Top += verticalOffset;
            StylePopup popup = new StylePopup(this, bounds, MainWindow.Current, false, null, true, false);
            popup.ItemChosen += (sender, e) =>
            {
                ParagraphStyle style = ParagraphStyle.Paragraph;
                // Maps the chosen item's search name to a paragraph style, e.g. "h2" to Heading2
                // and "pre" to Preformatted; any other name throws.
                switch (e.Item.Command.NameForSearch)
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
                        style = ParagraphStyle.Paragraph;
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
                        throw new Exception(Unscramble("", "}\u007F`\u008AÂ¨") + e.Item.Command.NameForSearch);
                }
                // After the style is applied, button states are refreshed and the popup is
                // disposed.
                Organizer.ApplyParagraphStyle(style);
                RefreshState();
                if (popup != null)
                {
                    popup.Dispose();
                }
            };
            foreach (ToolbarMenuItem menuItem in _styleMenuItems)
            {
                menuItem.IsSelected = _currentStyleKey == menuItem.StyleKey;
            }
            popup.SetItems(_styleMenuItems);
        }

        /// <summary>
        /// Only the first call per toolbar registers anything; later calls return at once. Each
        /// item's command key is mapped to its style key, replacing any earlier entry for that key.
        /// </summary>
        public void RegisterStyleItems(List<ToolbarItem> items)
        {
            if (_styleItemsRegistered)
                return;
            _styleItemsRegistered = true;
            foreach (ToolbarItem item in items)
            {
                string buttonKey = item.Command.Key;
                string styleKey = item.StyleKey;
                _styleByButton[buttonKey] = styleKey;
            }
        }

        /// <summary>
        /// Marks as active each button whose registered style equals the selection's style key. It
        /// then updates the style drop-down's icon, caption and sensitivity, and the style button's
        /// icon.
        /// </summary>
        private void UpdateStyleIndicators(string styleKey)
        {
            _currentStyleKey = styleKey;
            foreach (string buttonKey in _styleByButton.Keys)
            {
                ToolbarButton button = FindButton(buttonKey);
                if (button != null)
                {
                    string buttonStyle = _styleByButton[buttonKey];
                    button.IsActive = buttonStyle == styleKey;
                }
            }

            if (ParagraphStyleDropDown != null)
            {
                ToolbarDropDown dropDown = ParagraphStyleDropDown;
                string matchingKey = null;
                // The loop has no break, so when several buttons share a style, the last match in
                // dictionary order wins.
                foreach (string buttonKey in _styleByButton.Keys)
                {
                    if (_styleByButton[buttonKey] == styleKey)
                    {
                        matchingKey = buttonKey;
                    }
                }
                // A matching key gives the drop-down that button's icon and localized caption and
                // enables it.
                if (matchingKey != null)
                {
                    Image image = UiUtil.LoadImage(string.Format(Unscramble("o*,\u0012%?\u000C\u0002]>äûäâòÔ\u0085ûÔ¡\u00A0«¦ò\u00AD\u0085\u0085\u009Ds)u%a\rZ__", ""), matchingKey), true);
                    dropDown.Sensitive = true;
                    dropDown.Icon = image;
                    dropDown.Caption = Localization.GetText(Unscramble("", "vX\u0015~`!é") + matchingKey, 0, false);
                }
                else
                {
                    // With no match, one particular style key keeps the drop-down enabled with one
                    // fallback icon and caption. Any other unmatched key shows a second fallback
                    // and disables it.
                    if (styleKey == Unscramble("", "Fá;{\u0099Ô\u00A0º4û"))
                    {
                        matchingKey = Unscramble("B|nD[\u0001{H(?;)\u000C\u0002=\u0001\u0005ïïâ", "H)a9ß\u0087#¼G\u00064¼\u0013¦");
                        dropDown.Sensitive = true;
                    }
                    else
                    {
                        matchingKey = Unscramble("ÂüîÄÛ\u0081øÒ¶¦³µ°\u0086\u009C\u0094\u009Bvjbq", "NÉÔ\u009F>L");
                        dropDown.Sensitive = false;
                    }
                    Image image = UiUtil.LoadImage(string.Format(Unscramble(">\u0019\u001D=ôìýõ\u008CíÕÄÕ±££ô¨\u0085\u008E\u0091\u0098v\"]uUM\\\u0018Ft6|)\u000E\0", ""), matchingKey), true);
                    dropDown.Icon = image;
                    dropDown.Caption = Localization.GetText(Unscramble("ÅâùöÃÇÔ\u0099", "") + matchingKey, 0, false);
                }
            }

            if (StyleButton != null)
            {
                ToolbarButton button = StyleButton;
                string matchingKey = null;
                foreach (string buttonKey in _styleByButton.Keys)
                {
                    if (_styleByButton[buttonKey] == styleKey)
                    {
                        matchingKey = buttonKey;
                    }
                }
                // The style button falls back the same way, but it is always left enabled.
                if (matchingKey == null)
                {
                    if (styleKey == Unscramble("", "}Áß¼]¢Ä"))
                        matchingKey = Unscramble("", "À±´U²+b\u0008åZ«Ò\u0096Æ<");
                    else
                        matchingKey = Unscramble("ùÑ±©\u00A0ô¯\u0087\u009D\u009B\u009Ci\\rh@O]WM,", "");
                }
                Image image = UiUtil.LoadImage(string.Format(Unscramble("3\u0006\u0010>ñëøö±âÈÇÐ¶¦\u00A0ù\u0097\u0088\u008D\u0094\u009Fq'^xj@_\u001DAq5a&3\u0003", "ðL9ð\u0084/^u"), matchingKey), true);
                button.Sensitive = true;
                button.Icon = image;
            }
        }

        public void PickHighlightColor()
        {
            PickColor(HighlightButton);
        }

        public void PickTextColor()
        {
            PickColor(TextColorButton);
        }

        /// <summary>
        /// Opens a color picker for the text or highlight button; any other button throws. A
        /// current color equal to the default is passed as null, and while a picker is open,
        /// further calls return at once.
        /// </summary>
        private void PickColor(ToolbarButton button)
        {
            if (_colorPicker != null && _colorPicker.IsOpen)
                return;
            BrainColor? current;
            BrainColor defaultColor;
            if (button == TextColorButton)
            {
                current = _lastTextColor;
                defaultColor = _defaultTextColor;
            }
            else if (button == HighlightButton)
            {
                current = _lastHighlightColor;
                defaultColor = _defaultHighlightColor;
            }
            else
            {
                throw new Exception(Unscramble("", "]Ý\u0011]\u001D¾½"));
            }
            if (current.HasValue && current.Value == defaultColor)
            {
                current = null;
            }
            _colorPicker = new ColorPickerWindow(button, current, defaultColor, true, 0, 0);
            // On a choice the swatch is redrawn with the picker's display color. A chosen color is
            // applied to the selection; no color (null) resets it instead. On macOS the picker is
            // hidden first, then disposed.
            _colorPicker.ColorChosen += () =>
            {
                SetColorButtonImage(button, _colorPicker.DisplayColor);
                if (button == TextColorButton)
                {
                    if (!_colorPicker.SelectedColor.HasValue)
                        Organizer.ResetTextColor();
                    else
                        Organizer.SetTextColor(UiUtil.ToSKColor(_colorPicker.SelectedColor.Value));
                }
                else if (button == HighlightButton)
                {
                    if (!_colorPicker.SelectedColor.HasValue)
                        Organizer.ResetHighlightColor();
                    else
                        Organizer.SetHighlightColor(UiUtil.ToSKColor(_colorPicker.SelectedColor.Value));
                }
                else
                {
                    throw new Exception(Unscramble("", ""));
                }
                if (Platform.IsMac)
                {
                    _colorPicker.Hide();
                }
                _colorPicker.Dispose();
            };
            _colorPicker.Show();
        }

        /// <summary>
        /// When no handler is given it uses OnLinkEdited, which applies the URL to the selection.
        /// The editor is anchored at the link button.
        /// </summary>
        public void ShowLinkEditor(IIxlerioOrganizer organizer, EventHandler<LinkEditedEventArgs> onEdited)
        {
            if (onEdited == null)
            {
                onEdited = new EventHandler<LinkEditedEventArgs>(OnLinkEdited);
            }
            ShowLinkEditor(organizer, LinkButton, null, onEdited);
        }

        /// <summary>
        /// Prefills the editor with text from the selection, plus the link at its start. A
        /// selection inside one paragraph gives its selected part, or the whole paragraph if
        /// nothing is selected. A range across paragraphs gives its text up to the first occurrence
        /// of the searched separator. Otherwise it uses the start paragraph's plain text.
        /// </summary>
        private void ShowLinkEditor(IIxlerioOrganizer organizer, object sender, EventArgs e, EventHandler<LinkEditedEventArgs> onEdited)
        {
            if (_linkEditor != null && _linkEditor.IsOpen)
                return;
            TextPosition start = organizer.Selection.Start;
            string text;
            if (Document.IsSameParagraph(organizer.Selection.Start, organizer.Selection.End))
            {
                int paragraphOffset;
                string unused;
                text = Document.GetParagraphText(organizer.Selection.Start, true, out paragraphOffset, out unused);
                if (Organizer.Selection.HasRange)
                {
                    // Document offsets become paragraph-relative: with the paragraph at offset 10
                    // and a selection from 14 to 19, the substring starts at 4 and is 5 characters
                    // long.
                    int from = Organizer.Selection.Start.Offset - paragraphOffset;
                    int to = Organizer.Selection.End.Offset - paragraphOffset;
                    text = text.Substring(from, to - from);
                }
            }
            else if (organizer.Selection.HasRange)
            {
                text = organizer.Document.GetText(organizer.Selection.Start, organizer.Selection.End, false).Trim();
                if (text.IndexOf(Unscramble("8", "±Ý½äØé\u000E}9á")) != -1)
                {
                    text = text.Substring(0, text.IndexOf(Unscramble(")", "ék|Q"))).Trim();
                }
            }
            else
            {
                text = organizer.Document.GetParagraphPlainText(start.Paragraph).Trim();
            }
            text = text.Trim();
            _linkEditor = new LinkEditorWindow(sender as Widget, organizer.GetLinkAt(start), text, Point.Zero);
            _linkEditor.LinkEdited += onEdited;
            _linkEditor.Show();
        }

        private void OnLinkEdited(object sender, LinkEditedEventArgs e)
        {
            Organizer.ApplyLink(e.Url);
        }

        private static readonly ILogger _log = LogManager.GetLogger(Unscramble("ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085ÒOnhxtHAY^\"8", "^úÚX½Vò/£W¸Ó"));
        /// <summary>
        /// Static state shared by all toolbars for QueuePendingLayout.
        /// </summary>
        private static HashSet<NoteEditorToolbar> _pendingToolbars = new HashSet<NoteEditorToolbar>();
        private static bool _pendingLayoutScheduled = false;
        /// <summary>
        /// Built once by AttachStylePopup and shared by every toolbar's style popup.
        /// </summary>
        private static List<ToolbarMenuItem> _styleMenuItems = null;

        /// <summary>
        /// Posted to the UI thread by RefreshState. It reads the selection's formats, sets toggles
        /// and swatches, resolves the list kind, updates the style indicators and enables button
        /// groups by editing context. It also keeps the table tools visible only while the
        /// selection lies in one table.
        /// </summary>
        private void UpdateButtonStates()
        {
            ParagraphFormat paragraphFormat;
            CharacterFormat characterFormat;
            Organizer.FormatInspector.GetFormats(Organizer.Selection, out paragraphFormat, out characterFormat);
            SetButtonActive(ItalicButton, characterFormat.IsItalic);
            SetButtonActive(BoldButton, characterFormat.IsBold);
            SetButtonActive(UnderlineButton, characterFormat.IsUnderline);
            SetButtonActive(StrikethroughButton, characterFormat.IsStrikethrough);
            SetButtonActive(CodeButton, characterFormat.IsCode);
            SetButtonActive(SuperscriptButton, characterFormat.IsSuperscript);
            SetButtonActive(SubscriptButton, characterFormat.IsSubscript);

            if (TextColorButton != null)
            {
                // SKColor.Empty means no explicit color, in which case the default swatch is
                // shown.
                if (characterFormat.TextColor != SKColor.Empty)
                    SetColorButtonImage(TextColorButton, UiUtil.ToBrainColor(WidgetUtil.ToXwtColor(characterFormat.TextColor)));
                else
                    SetColorButtonImage(TextColorButton, _defaultTextColor);
            }
            if (HighlightButton != null)
            {
                if (characterFormat.HighlightColor != SKColor.Empty)
                    SetColorButtonImage(HighlightButton, UiUtil.ToBrainColor(WidgetUtil.ToXwtColor(characterFormat.HighlightColor)));
                else
                    SetColorButtonImage(HighlightButton, _defaultHighlightColor);
            }
            // The defaults are refreshed from the theme only after the swatches above are drawn,
            // so a default swatch in this pass uses the previous pass's values.
            _defaultTextColor = UiUtil.ToBrainColor(WidgetUtil.ToXwtColor(Organizer.Theme.DefaultTextColor));
            _defaultHighlightColor = UiUtil.ToBrainColor(WidgetUtil.ToXwtColor(Organizer.Theme.DefaultHighlightColor));

            SetButtonActive(AlignLeftButton, paragraphFormat.IsAlignedLeft);
            SetButtonActive(AlignCenterButton, paragraphFormat.IsCentered);
            SetButtonActive(AlignRightButton, paragraphFormat.IsAlignedRight);

            ListKind listKind = default(ListKind);
            // A mixed list kind is resolved: within one paragraph from the list kind at its start,
            // across paragraphs from the style of the whole range. If it stays mixed, the bullets
            // button shows as active.
            if (paragraphFormat.ListKind == ListKind.Mixed)
            {
                if (Document.IsSameParagraph(Organizer.Selection.Start, Organizer.Selection.End))
                {
                    paragraphFormat.ListKind = Organizer.GetListKind(Organizer.Selection.Start);
                }
                else
                {
                    ParagraphStyle style = Document.GetStyle(Organizer.Selection.Start, Organizer.Selection.End, ref listKind, false);
                    paragraphFormat.ListKind = Organizer.StyleMap.ToListKind(style);
                }
            }
            SetButtonActive(BulletsButton, paragraphFormat.ListKind == ListKind.Mixed || paragraphFormat.ListKind == ListKind.Bullets);
            SetButtonActive(NumbersButton, paragraphFormat.ListKind == ListKind.Numbers);
            SetButtonActive(CheckboxesButton, paragraphFormat.ListKind == ListKind.Checkboxes);

            // The paragraph format is turned into a style key that drives the style buttons and
            // drop-down.
            string styleKey = StyleKeys.FromParagraphFormat(paragraphFormat);
            UpdateStyleIndicators(styleKey);

            bool canInsert = false;
            bool canUseLists = false;
            bool canFormat = false;
            // Inserting needs the caret outside code, title, caption, header, table, embedded
            // block, quote and footnote. Lists exclude only the first four; formatting excludes
            // those plus table, quote and footnote. If reading the host throws
            // ArgumentOutOfRangeException, a warning is logged and all three stay false.
            try
            {
                canInsert = !_host.IsEditingCode && !_host.IsEditingTitle && !_host.IsEditingCaption && !_host.IsEditingHeader && !_host.IsInTable && !_host.ActiveBlock.IsEmbedded && !_host.IsInQuote && !_host.IsInFootnote;
                canUseLists = !_host.IsEditingCode && !_host.IsEditingTitle && !_host.IsEditingCaption && !_host.IsEditingHeader;
                canFormat = !_host.IsEditingCode && !_host.IsEditingTitle && !_host.IsEditingCaption && !_host.IsEditingHeader && !_host.IsInTable && !_host.IsInQuote && !_host.IsInFootnote;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                _log.Warning(LogText.Format(string.Concat(Unscramble("ð§©¡§µ\u008D\u008DÑ\u009DxdkehJE_\u0018H.$8>B\u0008\u0004\u0003\u001BèüçóÏÏ\u008FÂÒä¬·\u00ADÀ\u008E\u0080\u0093\u0093vfsmIH@\u0015Z,8q+:\u0012\u0019\u001D\u0015å©äøñÉÎÒÈáªº¢©\u008B\u0085Ò\u008Adf|\u007FiM][M9}n", "§&$Ç¾ÖWÏÆ\nà\u0091\u0011!\u009C"), string.Format("{0}", ex))), 209);
            }

            ToolbarButton[] insertButtons = new ToolbarButton[] { InsertTableButton, InsertImageButton, InsertFileButton, InsertRuleButton, InsertDateButton, InsertCodeBlockButton, InsertQuoteButton, InsertMathButton };
            ToolbarButton[] listButtons = new ToolbarButton[] { BulletsButton, NumbersButton, CheckboxesButton };
            ToolbarButton[] formatButtons = new ToolbarButton[] { ItalicButton, BoldButton, UnderlineButton, CodeButton, SubscriptButton, SuperscriptButton, TextColorButton, HighlightButton, LinkButton, AlignCenterButton, AlignLeftButton, AlignRightButton, StrikethroughButton, ClearFormattingButton };

            // Null entries are skipped, since buttons absent from every layout are null.
            foreach (ToolbarButton button in insertButtons)
            {
                if (button != null)
                    button.Sensitive = _editable && canInsert;
            }
            foreach (ToolbarButton button in listButtons)
            {
                if (button != null)
                    button.Sensitive = _editable && canUseLists;
            }
            foreach (ToolbarButton button in formatButtons)
            {
                if (button != null)
                    button.Sensitive = _editable && canFormat;
            }

            // In a header, title, caption or table the style drop-down is turned off, overriding
            // what UpdateStyleIndicators set just before.
            if (ParagraphStyleDropDown != null)
            {
                if (_host.IsEditingHeader || _host.IsEditingTitle || _host.IsEditingCaption || _host.IsInTable)
                {
                    ParagraphStyleDropDown.Sensitive = false;
                }
            }

            // Without a range, the tools stay while both ends are table paragraphs; with a range,
            // both ends must resolve to the same table index. Otherwise the row is hidden, which
            // also shifts the scroll bounds back.
            if (ShowTableTools)
            {
                bool sameTable = false;
                int startTable = 0, endTable = 0, row = 0, column = 0;
                if (Document.IsTableParagraph(Organizer.Selection.Start.Paragraph) && Document.IsTableParagraph(Organizer.Selection.End.Paragraph))
                {
                    if (!Organizer.Selection.HasRange)
                    {
                        sameTable = true;
                    }
                    else
                    {
                        TableNavigator.Locate(Document, Organizer.Selection.Start.Paragraph, ref startTable, ref row, ref column);
                        TableNavigator.Locate(Document, Organizer.Selection.End.Paragraph, ref endTable, ref column, ref row);
                        if (startTable == endTable)
                        {
                            sameTable = true;
                        }
                    }
                }
                if (!sameTable)
                {
                    ShowTableTools = false;
                }
                if (ShowTableTools)
                {
                    // Each table tool refreshes its own enabled state.
                    _addRowButton.UpdateState();
                    _addColumnButton.UpdateState();
                    _deleteRowButton.UpdateState();
                    _deleteColumnButton.UpdateState();
                    _deleteTableButton.UpdateState();
                }
            }
        }

        /// <summary>
        /// Popup list used for the style menu. Its hover colors equal its normal colors, so
        /// hovering does not change how an entry looks.
        /// </summary>
        private class StylePopup : PopupListWindow
        {
            public StylePopup(Widget anchor, Rectangle bounds, WindowFrame owner, bool modal = false, string title = null, bool closeOnSelect = true, bool takeFocus = true)
                : base(anchor, bounds, owner, null, null, modal, title, closeOnSelect, takeFocus, false)
            {
                BackgroundColor = ToolbarColors.PopupBackground;
                TextColor = ToolbarColors.PopupText;
                HoverBackgroundColor = ToolbarColors.PopupBackground;
                HoverTextColor = ToolbarColors.PopupText;
            }
        }
    }
}
