/*
 * Hosts a note editor's formatting toolbar and the bars stacked beneath it. On the first layout,
 * BuildWidgets builds six candidate layouts from the NoteActions item lists. Each layout is a list
 * of widgets with a measured total width, and widgets are shared between layouts by key. Size
 * changes pass through a debouncer to LayoutToolbar. That method picks the widest layout that
 * fits, wraps its widgets into HBox rows, and appends the find/replace, AI tools and generation
 * bars. Document, reset and selection events all end in RefreshButtonStates on the UI thread. It
 * reads the selection's styles into toggle states, color swatches, the paragraph-style control and
 * button sensitivity. Buttons are looked up by command name in _widgetsByCommand, so every button
 * property returns null until BuildWidgets has run.
 */
using System;
using System.Collections.Generic;
using Ixlerio.Model;
using Ixlerio.Views;
using SkiaSharp;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Desktop.Controls;
using WelreLio.Graphics;
using WelreLio.Plex;
using WelreLio.Plex.Nodes;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;

namespace WelreLio.Desktop
{
    /// <summary>
    /// A vertical box whose children are rebuilt on every effective layout. The formatting rows
    /// come first, then the hidden or shown auxiliary bars, then a one-pixel separator.
    /// </summary>
    public class NoteToolbar : VBox
    {
        private readonly NoteEditor _editor;
        /// <summary>
        /// Collapses bursts of layout requests into one call of LayoutOnUiThread, after the delay
        /// in _layoutDelayMs. The Boolean payload is the force flag passed to RequestLayout.
        /// </summary>
        private Debouncer<Boolean> _layoutDebouncer;
        /// <summary>
        /// Inverse of the constructor's readOnly argument. Almost every widget's Sensitive value is
        /// ANDed with it, so a read-only toolbar keeps its buttons visible but disabled.
        /// </summary>
        private readonly Boolean _editable;
        /// <summary>
        /// Kept separately from AiMenuButton because the setter can run before BuildWidgets creates
        /// the button. BuildWidgets applies this stored value when it places the button.
        /// </summary>
        private Boolean _aiMenuButtonVisible;
        private const Double DefaultSpacing = 0.0;
        private const Double ColorIconSize = 20;
        /// <summary>
        /// The single word or match count label. It is shared by every layout and placed at the end
        /// of the last row rather than in item order.
        /// </summary>
        private Label _countLabel;
        /// <summary>
        /// Set at the start of BuildWidgets, so the widgets and layout tables are built once per
        /// toolbar.
        /// </summary>
        private Boolean _widgetsBuilt;
        /// <summary>
        /// Last color drawn on the text color swatch. ShowColorPicker passes it as the picker's
        /// current mark.
        /// </summary>
        private NoteColor? _textColorMark;
        /// <summary>
        /// Last color drawn on the highlight swatch. It is used the same way as _textColorMark.
        /// </summary>
        private NoteColor? _highlightColorMark;
        private HBox _findBar;
        private SearchTextEntry _findEntry;
        private IconButton _findNextButton;
        private IconButton _findPreviousButton;
        private IconButton _closeFindButton;
        private HBox _replaceBar;
        private SearchTextEntry _replaceEntry;
        private Button _replaceButton;
        private Button _replaceAllButton;
        private VBox _findSeparator;
        private HBox _aiToolsBar;
        private IconButton _aiAskButton;
        private CommandButton _aiShortenButton;
        private CommandButton _aiRewriteButton;
        private CommandButton _aiExpandButton;
        private CommandButton _aiFixGrammarButton;
        private CommandButton _aiTranslateButton;
        private VBox _aiToolsSeparator;
        public HBox GenerationBar;
        private VBox _generationSeparator;
        private ToolbarButton _keepButton;
        private ToolbarButton _retryButton;
        private ToolbarButton _discardButton;
        /// <summary>
        /// Text the organizer's search was last started with. Find and Replace compare it with the
        /// entry to decide whether the search must be restarted before stepping. CloseFindBar
        /// resets it to null.
        /// </summary>
        private String _lastSearchText;
        /// <summary>
        /// Nearest HostWindow ancestor, found once by GetAvailableWidth and cached together with
        /// its SizeChanged subscription.
        /// </summary>
        private HostWindow _hostWindow;
        /// <summary>
        /// The ancestor that sits directly inside _hostWindow. Its bounds in the host give the
        /// width the toolbar can use.
        /// </summary>
        private Widget _hostChild;
        /// <summary>
        /// False until the first layout finishes. While false and the parent is unrealized, layouts
        /// are queued instead of run.
        /// </summary>
        private Boolean _laidOutOnce;
        /// <summary>
        /// Width used by the previous layout. An unforced layout at the same width returns early
        /// without rebuilding rows.
        /// </summary>
        private Double _lastLayoutWidth;
        private Boolean _paragraphStylesInitialized;
        /// <summary>
        /// Style name last passed to UpdateParagraphStyle. ShowParagraphStylePopup uses it to check
        /// the matching popup entry.
        /// </summary>
        private String _currentParagraphStyle;
        /// <summary>
        /// Only one color picker is open at a time. ShowColorPicker returns while this one is
        /// visible.
        /// </summary>
        private ColorPickerWindow _colorPicker;
        /// <summary>
        /// Only one link editor is open at a time, enforced the same way as the color picker.
        /// </summary>
        private LinkEditorWindow _linkEditor;
        private const Double FlashDuration = 250;
        private const Double DefaultGap = 10;
        private const Double DefaultButtonWidth = 25;
        /// <summary>
        /// Drives the generation bar flash. Its Elapsed events arrive off the UI thread and are
        /// marshalled in OnFlashTimerElapsed.
        /// </summary>
        private System.Timers.Timer _flashTimer;
        /// <summary>
        /// Tick index inside one flash pulse. It runs from 0 up to DefaultButtonWidth (25) and then
        /// wraps to 0.
        /// </summary>
        private Int32 _flashStep;
        /// <summary>
        /// Background color captured when the flash starts. Every tick blends from it, and
        /// StopFlash restores it.
        /// </summary>
        private Color _flashOriginalColor;
        private const Int32 FlashRepeatCount = 3;
        /// <summary>
        /// Pulses still to play. It is decremented each time _flashStep wraps.
        /// </summary>
        private Int32 _flashRemaining;

        /// <summary>
        /// Resolved through the editor on every access, so the organizer and document below always
        /// come from the editor's current wrapper view.
        /// </summary>
        private IIxlerioWrapperView WrapperView
        {
            get
            {
                return _editor.WrapperView;
            }
        }

        public IIxlerioOrganizer Organizer
        {
            get
            {
                return WrapperView.Organizer;
            }
        }

        public IxlerioDocument Document
        {
            get
            {
                return Organizer.Document;
            }
        }

        /// <summary>
        /// Debounce delay for layouts: 50 ms on Windows and 500 ms on other platforms.
        /// </summary>
        private readonly Int32 _layoutDelayMs = Platform.IsWindows ? 50 : 500;
        /// <summary>
        /// Maps a command name to the paragraph style name carried in its item's Value.
        /// UpdateParagraphStyle uses it to decide which style buttons are toggled and which command
        /// labels the style menu.
        /// </summary>
        private Dictionary<String, String> _paragraphStyleByCommand = new Dictionary<String, String>();
        /// <summary>
        /// Row boxes built by the latest layout. They are cleared and discarded at the start of
        /// each effective layout.
        /// </summary>
        private List<HBox> _rows = new List<HBox>();
        /// <summary>
        /// Sub-items of the AI menu item. BuildWidgets overwrites them for every layout containing
        /// that item, so the last such layout provides the final value.
        /// </summary>
        public List<ToolbarItem> AiMenuItems = new List<ToolbarItem>();
        public List<ToolbarItem> MoreMenuItems = new List<ToolbarItem>();
        /// <summary>
        /// One widget list per layout, in the order of the layouts array in BuildWidgets: index 0
        /// is the full layout and the last index is the compact one.
        /// </summary>
        private readonly List<List<Widget>> _layoutRows = new List<List<Widget>>();
        /// <summary>
        /// Estimated width of each layout, parallel to _layoutRows. It is the sum of per-item
        /// widths computed in BuildWidgets.
        /// </summary>
        private readonly List<Double> _layoutWidths = new List<Double>();
        /// <summary>
        /// First widget created for each command name. All the named button properties read from
        /// this dictionary.
        /// </summary>
        private readonly Dictionary<String, Widget> _widgetsByCommand = new Dictionary<String, Widget>();
        /// <summary>
        /// Replaced with the organizer theme's default text color on each RefreshButtonStates.
        /// Until then it is NoteColor.DefaultText.
        /// </summary>
        private NoteColor _defaultTextColor = NoteColor.DefaultText;
        private NoteColor _defaultHighlightColor = NoteColor.DefaultHighlight;
        /// <summary>
        /// Snapshot of the highlight-changes setting taken when the toolbar is created. The
        /// comparison view forces that setting on, so the generation handlers write this value back
        /// before switching views or leaving generation.
        /// </summary>
        public Boolean InitialHighlightChanges = AppSettings.Notes.HighlightGeneratedChanges;

        /// <summary>
        /// Only wires events and the debouncer. Widgets are built lazily on the first
        /// LayoutToolbar, which the BoundsChanged handler eventually triggers.
        /// </summary>
        public NoteToolbar(NoteEditor editor, Boolean readOnly)
        {
            _editor = editor;
            _editable = !readOnly;
            Spacing = 0.0;
            BoundsChanged += OnBoundsChanged;
            Organizer.SelectionChanged += OnSelectionChanged;
            Document.Changed += OnDocumentChanged;
            Document.Reset += OnDocumentReset;
            _layoutDebouncer = new Debouncer<Boolean>(_layoutDelayMs, LayoutOnUiThread, false);
            ButtonPressed += OnButtonPressed;
        }

        /// <summary>
        /// A double press (MultiplePress of 2) on the toolbar background toggles the maximized
        /// notes view, when there is an active view.
        /// </summary>
        private void OnButtonPressed(Object sender, ButtonEventArgs e)
        {
            if (e.MultiplePress == 2 && MainWindow.ActiveView != null)
            {
                MainWindow.ActiveView.ToggleNotesMaximized();
            }
        }

        /// <summary>
        /// Removes the three handlers attached to the organizer and document in the constructor.
        /// Otherwise those objects would keep calling into a disposed toolbar. The BoundsChanged
        /// and ButtonPressed handlers are on the toolbar itself and need no removal.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            Organizer.SelectionChanged -= OnSelectionChanged;
            Document.Changed -= OnDocumentChanged;
            Document.Reset -= OnDocumentReset;
            base.Dispose(disposing);
        }

        /// <summary>
        /// A reset is handled exactly like a change. OnDocumentChanged ignores both of its
        /// arguments, so passing nulls is enough.
        /// </summary>
        private void OnDocumentReset(Object sender, EventArgs e)
        {
            OnDocumentChanged(null, null);
        }

        /// <summary>
        /// Document events may arrive off the UI thread, so all widget work is queued with
        /// Application.Invoke. While a search is active the label shows the match count, with the
        /// word count as tooltip. Otherwise it shows the word count, with the character count as
        /// tooltip. Before BuildWidgets the label is null and only button states refresh.
        /// </summary>
        private void OnDocumentChanged(Object sender, DocumentChangedEventArgs e)
        {
            Xwt.Application.Invoke(new System.Action(() =>
            {
                UpdateButtonStates();
                if (_countLabel == null)
                {
                    return;
                }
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
        /// Any count other than exactly one takes the formatted branch, which passes the number as
        /// the text's argument. For example, 0 words and 12 words both take it, and only a count of
        /// 1 uses the fixed text. The word count is computed twice on that branch, once for the
        /// test and once for the text.
        /// </summary>
        private String GetWordCountText()
        {
            if (Document.GetWordCount(_editor.NoteContext) != 1)
            {
                return Localization.GetText(Decode("\u0003;/\u0007\u001A5\u0013\u0017ñãá´öÇÝÒê«¹¶ª", "=ÆÇ\u0081\u001Cd!Bð"), 1, new String[] { Document.GetWordCount(_editor.NoteContext).ToString(Decode("¼É", "\u009Ep,·èP¬¦\u008E\u008AR*¶")) });
            }
            return Localization.GetText(Decode("Kcg\u007FRmK_I+9|\u000E\u000F\u0015\n\"\u0013ñîâ", "¸XX\u009B¢Ý"), 0, false);
        }

        /// <summary>
        /// Same singular-versus-other choice as GetWordCountText, applied to the note's character
        /// count.
        /// </summary>
        private String GetCharacterCountText()
        {
            if (Document.GetCharacterCount(_editor.NoteContext) != 1)
            {
                return Localization.GetText(Decode("", ";O1~\r§"), 1, new String[] { Document.GetCharacterCount(_editor.NoteContext).ToString(Decode("²4", "\u0010-\nµT\u0092ú")) });
            }
            return Localization.GetText(Decode("$\u001E\u000C\u001AõÈðòÖÆÂ\u0099ý\u00AD\u00AD¡»\u0082\u009C\u008A\u0084¾mma{B\\JDN", ""), 0, false);
        }

        /// <summary>
        /// Same choice again, applied to the organizer's number of search matches.
        /// </summary>
        private String GetMatchCountText()
        {
            if (Organizer.SearchMatchCount != 1)
            {
                return Localization.GetText(Decode("Hb`~QlT^J*>}\u0008\u0004\u001B\u001A\u001A\tÖîáìÌÓÝ", ""), 1, new String[] { Organizer.SearchMatchCount.ToString(Decode("D!", "\u0096cë$gFH\u0017uÉ\u007Fôì")) });
            }
            return Localization.GetText(Decode("", "Xnr·ø\u009Cß\u0096×"), 0, false);
        }

        /// <summary>
        /// Buttons for commands absent from every layout come back null from their properties, so
        /// each toggle update goes through this guard.
        /// </summary>
        private void SetToggled(IconButton button, Boolean value)
        {
            if (button == null)
            {
                return;
            }
            button.IsToggled = value;
        }

        /// <summary>
        /// Returns false when the selection start is TextPosition.None. Otherwise it reads the
        /// selection's character format through the organizer's style reader. A TextStyle value not
        /// listed in the switch throws.
        /// </summary>
        internal bool IsStyleActive(TextStyle style)
        {
            if (Organizer.Selection.Start == TextPosition.None)
            {
                return false;
            }
            CharacterFormat character;
            ParagraphFormat paragraph;
            Organizer.StyleReader.GetStyles(Organizer.Selection, out paragraph, out character);
            switch (style)
            {
                case TextStyle.Bold:
                    return character.IsBold;
                case TextStyle.Italic:
                    return character.IsItalic;
                case TextStyle.Underline:
                    return character.IsUnderline;
                case TextStyle.Code:
                    return character.IsCode;
                case TextStyle.Strikethrough:
                    return character.IsStrikethrough;
                case TextStyle.Subscript:
                    return character.IsSubscript;
                case TextStyle.Superscript:
                    return character.IsSuperscript;
                default:
                    throw new Exception(String.Concat(Decode("ðÂÖÂ±\u00AD¬¢¸\u0080Ë\u0094\u0095`o[omA\u000B", "4iÇ@¡ª§90"), $"{style}"));
            }
        }

        /// <summary>
        /// Safe to call from any thread. The refresh is queued to the UI thread, so several calls
        /// in a row each queue one RefreshButtonStates.
        /// </summary>
        public void UpdateButtonStates()
        {
            Xwt.Application.Invoke(new System.Action(RefreshButtonStates), true);
        }

        /// <summary>
        /// The seed is the sum of the key's first four character codes. Each data character is
        /// XORed with (seed + 7·i) mod 255, because % binds tighter than ^. For example, a seed of
        /// 100 gives masks 100, 107, 114 and so on; index 23 gives 261 mod 255 = 6. Applying the
        /// same key twice returns the input, since XOR with a fixed mask is its own inverse.
        /// </summary>
        private static String Decode(String data, String key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new String(chars);
        }

        private void OnSelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            UpdateButtonStates();
        }

        /// <summary>
        /// Setting the value before BuildWidgets only stores it. Afterwards it also shows or hides
        /// the existing AI menu button.
        /// </summary>
        public Boolean AiMenuButtonVisible
        {
            get
            {
                return _aiMenuButtonVisible;
            }
            set
            {
                _aiMenuButtonVisible = value;
                if (AiMenuButton != null)
                {
                    AiMenuButton.Visible = _aiMenuButtonVisible;
                }
            }
        }

        /// <summary>
        /// Unforced, so a bounds change that leaves the available width the same ends at the width
        /// check in LayoutToolbar.
        /// </summary>
        private void OnBoundsChanged(Object sender, EventArgs e)
        {
            RequestLayout(false);
        }

        public MenuButton AiMenuButton
        {
            get;
            private set;
        }

        public MenuButton MoreMenuButton
        {
            get;
            private set;
        }

        /// <summary>
        /// Runs once, from the first LayoutToolbar. For each layout it resolves every item to a
        /// widget, reusing existing instances by key, and appends it to that layout's row list
        /// while adding up its estimated width. It then builds the find/replace, generation and AI
        /// tools bars, which are shared by every layout.
        /// </summary>
        private void BuildWidgets()
        {
            // Set before any widget is built, so LayoutToolbar never calls this method again.
            _widgetsBuilt = true;
            // macOS widgets get a 5-pixel top margin; other platforms use 0.
            Int32 itemMarginTop = Platform.IsMacOS ? 5 : 0;
            // The order is relied on by LayoutToolbar. Index 0 is used when the responsive toolbar
            // is off. The last index is used outside the full view mode. Responsive selection
            // scans from the first entry to the second-to-last.
            IReadOnlyCollection<ToolbarItem>[] layouts = new IReadOnlyCollection<ToolbarItem>[] { NoteActions.FullToolbarItems, NoteActions.LargeToolbarItems, NoteActions.MediumToolbarItems, NoteActions.SmallToolbarItems, NoteActions.TinyToolbarItems, NoteActions.CompactToolbarItems };
            // Key-to-widget cache shared across all six layouts. An item appearing in several
            // layouts becomes one widget, which LayoutToolbar detaches and repacks into whichever
            // layout is active.
            Dictionary<String, Widget> createdWidgets = new Dictionary<String, Widget>();
            for (Int32 layoutIndex = 0; layoutIndex < layouts.Length; layoutIndex++)
            {
                IReadOnlyCollection<ToolbarItem> layout = layouts[layoutIndex];
                _layoutRows.Add(new List<Widget>());
                Double layoutWidth = 0;
                foreach (ToolbarItem item in layout)
                {
                    // For kinds other than the two compared here, the key is extended with the
                    // command name, or with the item text when there is no command name. Distinct
                    // items of the same kind get distinct keys, while the same item in another
                    // layout gets the same key.
                    String key = item.Kind.ToString() ?? "";
                    if (key != Decode("", "¾\u0007\u0007ë_") && key != Decode("", ""))
                    {
                        if (item.Command != null && item.Command.Name != null)
                        {
                            key = key + Decode("\u0008", "") + item.Command.Name;
                        }
                        else if (item.Text != "")
                        {
                            key = key + Decode("«", "") + item.Text;
                        }
                    }
                    // Plain, toggle and color buttons go through ToolbarItemWidget. A cached
                    // instance keeps the margins it received when first created.
                    if (item.Kind == ToolbarItemKind.Button || item.Kind == ToolbarItemKind.ToggleButton || item.Kind == ToolbarItemKind.ColorButton)
                    {
                        Widget widget = null;
                        Double widgetWidth;
                        if (createdWidgets.ContainsKey(key))
                        {
                            widget = createdWidgets[key];
                        }
                        else
                        {
                            ToolbarItemWidget itemWidget = new ToolbarItemWidget(item);
                            widget = itemWidget.Widget;
                            createdWidgets[key] = widget;
                            if (item.Command != null && item.Command.Name != null)
                            {
                                // Only the first widget created for a command is registered,
                                // because later layouts hit the cache. A non-empty item Value also
                                // records that command's paragraph style name.
                                _widgetsByCommand[item.Command.Name] = widget;
                                String styleName = item.Value;
                                if (styleName != null && styleName != "")
                                {
                                    String commandName = item.Command.Name;
                                    _paragraphStyleByCommand[commandName] = styleName;
                                }
                            }
                            widget.Margin = new WidgetSpacing(1.0, 1.0, 1.0, 1.0);
                            widget.MarginTop = itemMarginTop;
                        }
                        // The one command tested here stays sensitive even in a read-only toolbar.
                        // Every other button follows _editable.
                        if (item.Command?.Name == Decode("7ïóëæ²óØØÖË", ""))
                        {
                            widget.Sensitive = true;
                        }
                        else
                        {
                            widget.Sensitive = _editable;
                        }
                        _layoutRows[layoutIndex].Add(widget);
                        // Estimated width is both margins plus WidthRequest. For example, a button
                        // with 1-pixel margins and a 25-pixel request counts as 27. A shared
                        // widget is counted again in every layout that contains it.
                        widgetWidth = widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                        layoutWidth += widgetWidth;
                    }
                    else if (item.Kind == ToolbarItemKind.Custom)
                    {
                        ToolbarItemWidget itemWidget = new ToolbarItemWidget(item);
                        Widget widget = itemWidget.Widget;
                        widget.Margin = new WidgetSpacing(1.0, 1.0, 1.0, 1.0);
                        widget.MarginTop = itemMarginTop;
                        _layoutRows[layoutIndex].Add(widget);
                        Double widgetWidth = widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                        layoutWidth += widgetWidth;
                    }
                    else if (item.Kind == ToolbarItemKind.Separator)
                    {
                        _layoutRows[layoutIndex].Add(new ToolbarSeparator() { MarginTop = Platform.IsMacOS ? 4 : 0, MarginBottom = 2 });
                        Double separatorWidth = 3;
                        layoutWidth += separatorWidth;
                    }
                    else if (item.Kind == ToolbarItemKind.ParagraphStyleMenu)
                    {
                        Double menuWidth;
                        MenuButton styleMenu;
                        if (createdWidgets.ContainsKey(key))
                        {
                            styleMenu = createdWidgets[key] as MenuButton;
                        }
                        else
                        {
                            String tooltip = String.Format(Decode("\u00036\0.\u0001\u001Bèæ¡Òø×ÀÆÖ°é\u0087¸½\u0084\u008F\u0082ÖNhzpo\rQ\u0001E\u00116#3", "]Ì\u008B¡L\u000B"), item.Text);
                            styleMenu = new MenuButton(Localization.GetText(Decode("", "") + item.Text, 0, false), tooltip, 24, true)
                            {
                                WidthRequest = 150.0,
                                MarginTop = Platform.IsMacOS ? 6 : 2,
                                MarginBottom = Platform.IsMacOS ? 2 : 4
                            };
                            createdWidgets[key] = styleMenu;
                            _widgetsByCommand[item.Command.Name] = styleMenu;
                            InitializeParagraphStyles(item.SubItems);
                            if (item.SubItems != null)
                            {
                                AttachParagraphStyleMenu(styleMenu, item.SubItems);
                            }
                        }
                        styleMenu.Sensitive = _editable;
                        _layoutRows[layoutIndex].Add(styleMenu);
                        menuWidth = 150.0;
                        layoutWidth += menuWidth;
                    }
                    else if (item.Kind == ToolbarItemKind.AiMenu)
                    {
                        if (createdWidgets.ContainsKey(key))
                        {
                            AiMenuButton = createdWidgets[key] as MenuButton;
                        }
                        else
                        {
                            String tooltip = String.Format(Decode("çÒ¤\u008A½·´\u008AÅ¶\u009Crc{ym\nb_X'\"={\u0012\u000C\u001E\u0014\u000BQÇéðÚÖÝÑÔÖ¨©½®Ï\u0098\u0081\u0091", "\u000FF3+\""), Array.Empty<object>());
                            AiMenuButton = new MenuButton(Localization.GetText(Decode("", "\u0082ªëÂ\u009A¡R") + item.Text, 0, false), tooltip, 24, true)
                            {
                                WidthRequest = 70.0,
                                MarginTop = Platform.IsMacOS ? 5 : 2,
                                MarginBottom = Platform.IsMacOS ? 1 : 4
                            };
                            createdWidgets[key] = AiMenuButton;
                            _widgetsByCommand[item.Command.Name] = AiMenuButton;
                            if (item.SubItems != null)
                            {
                                String itemTooltip = Localization.GetText(Decode("8íäýöðÁ\u0082òÎµ©¬¾°\u0081\u0085\u0086×@lkWiPJQQ-\" !", "V®æ\u008FC]"), 1, false);
                                AttachItemMenu(AiMenuButton, item.SubItems, itemTooltip);
                            }
                        }
                        AiMenuItems = item.SubItems;
                        AiMenuButton.Sensitive = _editable;
                        _layoutRows[layoutIndex].Add(AiMenuButton);
                        Double menuWidth = 70.0;
                        AiMenuButton.Visible = _aiMenuButtonVisible;
                        layoutWidth += menuWidth;
                    }
                    else if (item.Kind == ToolbarItemKind.MoreMenu)
                    {
                        if (createdWidgets.ContainsKey(key))
                        {
                            MoreMenuButton = createdWidgets[key] as MenuButton;
                        }
                        else
                        {
                            String tooltip = String.Format(Decode("", "\u0007×:\u0004âu¦e"), Array.Empty<object>());
                            MoreMenuButton = new MenuButton(Localization.GetText(Decode("·\u0094ngpv{\u0008", "") + item.Text, 0, false), tooltip, 24, true)
                            {
                                WidthRequest = 65.0,
                                MarginTop = Platform.IsMacOS ? 5 : 2,
                                MarginBottom = Platform.IsMacOS ? 1 : 4
                            };
                            createdWidgets[key] = MoreMenuButton;
                            _widgetsByCommand[item.Command.Name] = MoreMenuButton;
                            if (item.SubItems != null)
                            {
                                String itemTooltip = Localization.GetText(Decode("", ""), 1, false);
                                AttachItemMenu(MoreMenuButton, item.SubItems, itemTooltip);
                            }
                        }
                        MoreMenuItems = item.SubItems;
                        MoreMenuButton.Sensitive = _editable;
                        _layoutRows[layoutIndex].Add(MoreMenuButton);
                        Double menuWidth = 65.0;
                        layoutWidth += menuWidth;
                    }
                    else if (item.Kind == ToolbarItemKind.WordCount)
                    {
                        if (createdWidgets.ContainsKey(key))
                        {
                            _countLabel = createdWidgets[key] as Label;
                        }
                        else
                        {
                            _countLabel = new ToolbarLabel("");
                            _countLabel.MarginRight = 5.0;
                            _countLabel.TextAlignment = Alignment.End;
                            _countLabel.TextColor = Theme.SecondaryText;
                            createdWidgets[key] = _countLabel;
                        }
                        _layoutRows[layoutIndex].Add(_countLabel);
                        Double labelWidth = 55.0;
                        layoutWidth += labelWidth;
                    }
                }
                // Records the total for this layout, keeping _layoutWidths index-aligned with
                // _layoutRows.
                _layoutWidths.Add(layoutWidth);
            }

            // The find bar starts hidden. ShowFindBar reveals it together with the replace bar and
            // separator.
            _findBar = new HBox() { Spacing = 0, Visible = false };
            _findEntry = new SearchTextEntry(ViewMode.Inline, true, false, true)
            {
                MarginTop = Platform.IsMacOS ? 5 : 2,
                MarginBottom = Platform.IsMacOS ? 2 : 0,
                MarginLeft = 5,
                MarginRight = 2,
                PlaceholderText = Localization.GetText(Decode("F`bxWnVP4(<{\u001A\n\u0004\u0015", "òWPm[ó!&úý"), 0, false)
            };
            _findNextButton = new IconButton(Decode("vAUuL$%=t%\r\u001C\u001D\tëû¼ÐÍÆÉÐÏí\u0084¾¬º\u0095Ãº\u0094wob6QCU@\u00152'7", ""), Decode("", "`j\u009Eå3¼\u008AsÞs")) { MarginTop = Platform.IsMacOS ? 2 : 0 };
            _findPreviousButton = new IconButton(Decode("ReqYPHYY\u0010\u0001) 1\u0015\u0007\u001FX4éêõüÓ\u0089àÚÈ¦¹ÿ\u0096°\u0092\u0088\u0087ÕSxtn1VCS", ""), Decode("", "E\"{Øò")) { MarginTop = Platform.IsMacOS ? 2 : 0 };
            _closeFindButton = new IconButton(Decode("{^X\u0006930\u000EI*\u0010\u000Fèþþè±ïÀÕÜ§ºþ\u0099±\u0091\u0089\u0080ÔLfdrm\u000Bh\\T$f?8:", "D\u001B]r»I\u00ADC\u009Fä\u001A"), Decode("", "\u0088\u008CI(Í")) { MarginRight = 2, MarginTop = Platform.IsMacOS ? 2 : 0 };
            _findBar.PackStart(_findEntry, true);
            _findBar.PackStart(_findPreviousButton);
            _findBar.PackStart(_findNextButton);
            _findBar.PackStart(_closeFindButton);

            _replaceBar = new HBox() { Spacing = 0, Visible = false };
            _replaceEntry = new SearchTextEntry(ViewMode.Inline, true, false, true)
            {
                MarginTop = Platform.IsMacOS ? 5 : 2,
                MarginLeft = 5,
                MarginRight = 2
            };
            _replaceEntry.PlaceholderText = Localization.GetText(Decode("", ""), 0, false);
            _replaceButton = CreateButton(Localization.GetText(Decode("", "à\u0015À\u009B¯øP[Ð_Ö"), 0, false));
            _replaceAllButton = CreateButton(Localization.GetText(Decode("", "Úî\u0096\u0001P§l="), 0, false));
            _replaceBar.PackStart(_replaceEntry, true);
            _replaceBar.PackStart(_replaceButton);
            _replaceBar.PackStart(_replaceAllButton);
            _findSeparator = new VBox() { BackgroundColor = Theme.Separator, HeightRequest = 1, Visible = false };

            // Previous and next share Find and differ only in direction. The close button and
            // Escape both end the search through CloseFindBar.
            _closeFindButton.Activated += (sender, e) =>
            {
                CloseFindBar();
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
            // Replace All first starts or restarts the search when none is active or the entry
            // changed since the last search. The organizer then replaces every match with the
            // replacement text.
            _replaceAllButton.Clicked += (sender, e) =>
            {
                if (!Organizer.IsSearchActive || _lastSearchText != _findEntry.Text)
                {
                    Find(true);
                }
                Organizer.ReplaceAll(_replaceEntry.Text);
            };
            // Enter in the find entry steps forward and Escape closes the bar. Marking both
            // handled stops the entry from processing the key further.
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
                    CloseFindBar();
                    e.Handled = true;
                }
            };
            // In the replace entry, Enter replaces and steps forward through Replace(true). Escape
            // closes the bar as in the find entry.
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
                    CloseFindBar();
                    e.Handled = true;
                }
            };

            // Hidden until generated content is pending. Its height, 30 pixels on Windows and 45
            // elsewhere, is also what GenerationBarVisible shifts the wrapper view by.
            GenerationBar = new HBox() { BackgroundColor = Theme.HighlightBackground, HeightRequest = Platform.IsWindows ? 30 : 45, Visible = false };
            HBox leftSpacer = new HBox() { ExpandHorizontal = true };
            HBox rightSpacer = new HBox() { ExpandHorizontal = true };
            HBox generationContent = new HBox() { Spacing = DefaultGap, MarginTop = (Platform.IsWindows ? 0 : 2), VerticalPlacement = WidgetPlacement.Center, HorizontalPlacement = WidgetPlacement.Center, ExpandHorizontal = true };
            ToolbarLabel generationLabel = new ToolbarLabel(Localization.GetText(Decode("", "`B\nC=O"), 0, false) + Decode("\u0088", "¬eo1ëþùøI\u0010\u001A\u0015YËa#ñ"));
            generationLabel.MarginBottom = Platform.IsWindows ? 0 : 5;
            // Three views: index 0 shows the original text, 1 shows the generated text and is the
            // default, and 2 shows the comparison.
            ToolbarComboBox viewCombo = new ToolbarComboBox()
            {
                MarginTop = 5,
                MarginBottom = 5,
                MarginRight = 24,
                WidthRequest = 92,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            viewCombo.Items.Add(Localization.GetText(Decode("°iyqh\u000ChYcV*942\u0015/\n\u0018\u0018öêæðÏÉíÚÒ¥££µ\u009B\u008F\u008C\u0098\u0094d$^jvADZZ.", ""), 0, false));
            viewCombo.Items.Add(Localization.GetText(Decode("", "y«+\u0094Ó-R]"), 0, false));
            viewCombo.Items.Add(Localization.GetText(Decode("øÒ°®¡÷¡\u008Eº\u009D\u0093qlzmgB@PN\">871%\u0002\u001A\u001DëûýÓ÷ÄÀÜÝï\u0085ª¤º\u0081\u008F", "\u0014{È^è¥ÝÒ"), 0, false));
            viewCombo.SelectedIndex = 1;
            // Ignored while the bar is hidden. The keep, retry and discard handlers hide the bar
            // and then reset the index to 1, and this check stops that reset from reloading
            // generated content into the note.
            viewCombo.SelectionChanged += (sender, e) =>
            {
                if (!GenerationBarVisible)
                {
                    return;
                }
                // Every choice first re-enables all three buttons and restores the saved highlight
                // setting. Showing the original then disables Keep. Showing the comparison forces
                // highlighting on and turns on the organizer's comparison mode.
                _keepButton.Sensitive = true;
                _retryButton.Sensitive = true;
                _discardButton.Sensitive = true;
                AppSettings.Notes.HighlightGeneratedChanges = InitialHighlightChanges;
                switch (viewCombo.SelectedIndex)
                {
                    case 0:
                        Organizer.Document.SetContent(_editor.NoteContext, _editor.OriginalText);
                        _keepButton.Sensitive = false;
                        break;
                    case 1:
                    default:
                        Organizer.Document.SetContent(_editor.NoteContext, _editor.GeneratedText);
                        break;
                    case 2:
                        Organizer.Document.SetContent(_editor.NoteContext, _editor.ComparisonText);
                        AppSettings.Notes.HighlightGeneratedChanges = true;
                        Organizer.ShowComparison = true;
                        break;
                }
                UpdateShowChangesButton();
            };
            _keepButton = new ToolbarButton(Localization.GetText(Decode("i]Z.&7y\u001F\u000C8\u001B\u0015ôïçâÚÁÅ×Ë¡³§º²\u00A0\u0085\u009F\u009EiucQuBF^_\u0011\u0007.7>\u0012\u001D", ""), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = Platform.IsWindows ? 60 : 80,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Keep loads the generated text, commits it, leaves generation mode and clears every
            // pending-generation flag. The order matters: the bar is hidden before the combo index
            // is reset, so the combo handler returns early.
            _keepButton.Clicked += (sender, e) =>
            {
                AppSettings.Notes.HighlightGeneratedChanges = InitialHighlightChanges;
                UpdateShowChangesButton();
                Organizer.Document.SetContent(_editor.NoteContext, _editor.GeneratedText);
                Organizer.Document.CommitContent(_editor.NoteContext, true);
                _editor.SetGenerationMode(false);
                GenerationBarVisible = false;
                NoteActions.PendingGeneration = null;
                Organizer.IsGenerating = false;
                NoteActions.IsNoteGenerationPendingConfirmation = false;
                Organizer.HasGeneratedContent = false;
                viewCombo.SelectedIndex = 1;
            };
            _retryButton = new ToolbarButton(Localization.GetText(Decode("", ""), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = Platform.IsWindows ? 60 : 80,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Retry restores and commits the original text and unlocks the note. It clears the
            // generation state as Keep does, marks the retry in settings, and then dispatches a
            // new note generation command.
            _retryButton.Clicked += (sender, e) =>
            {
                AppSettings.Notes.HighlightGeneratedChanges = InitialHighlightChanges;
                UpdateShowChangesButton();
                Organizer.Document.SetContent(_editor.NoteContext, _editor.OriginalText);
                Organizer.Document.CommitContent(_editor.NoteContext, true);
                Organizer.SetLocked(_editor.CurrentNote, false);
                _editor.SetGenerationMode(false);
                GenerationBarVisible = false;
                NoteActions.PendingGeneration = null;
                Organizer.IsGenerating = false;
                NoteActions.IsNoteGenerationPendingConfirmation = false;
                Organizer.HasGeneratedContent = false;
                AppSettings.NoteGenerationRetried = true;
                NoteActions.Dispatcher.Execute(new CommandRequest(CommandId.GenerateNote));
                viewCombo.SelectedIndex = 1;
            };
            _discardButton = new ToolbarButton(Localization.GetText(Decode("", "«\u0092!Ã!"), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = Platform.IsWindows ? 60 : 80,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Discard commits the original text and clears the generation state. It differs from
            // Retry only in not unlocking the note and not starting a new generation.
            _discardButton.Clicked += (sender, e) =>
            {
                AppSettings.Notes.HighlightGeneratedChanges = InitialHighlightChanges;
                UpdateShowChangesButton();
                Organizer.Document.SetContent(_editor.NoteContext, _editor.OriginalText);
                Organizer.Document.CommitContent(_editor.NoteContext, true);
                _editor.SetGenerationMode(false);
                GenerationBarVisible = false;
                NoteActions.PendingGeneration = null;
                Organizer.IsGenerating = false;
                NoteActions.IsNoteGenerationPendingConfirmation = false;
                Organizer.HasGeneratedContent = false;
                viewCombo.SelectedIndex = 1;
            };
            // Expanding spacers on both sides keep the label, combo and buttons centered in the
            // bar.
            generationContent.PackStart(leftSpacer, true, true);
            generationContent.PackStart(generationLabel);
            generationContent.PackStart(viewCombo);
            generationContent.PackStart(_keepButton);
            generationContent.PackStart(_retryButton);
            generationContent.PackStart(_discardButton);
            generationContent.PackStart(rightSpacer, true, true);
            GenerationBar.PackStart(generationContent, true, true);
            _generationSeparator = new VBox() { BackgroundColor = Theme.Separator, HeightRequest = 1, Visible = false };

            // The AI tools bar is 30 pixels tall and hidden by default. RefreshButtonStates hides
            // it again whenever the selection spans more than one line.
            _aiToolsBar = new HBox() { Spacing = 1, HeightRequest = 30, Visible = false, MarginLeft = 5, MarginRight = 2 };
            ToolbarLabel aiLabel = new ToolbarLabel(Localization.GetText(Decode("", "ça\u000F]\u0080U2Åö"), 0, false) + Decode("N", "\u008A¦-\u0016óú¬ëÛ%"));
            _aiAskButton = new CommandButton(NoteActions.GetCommand<AiCommands.AskCommand>(), Decode("5\0\n4\u000Fåâü·äÂÝÞÈ¬ºÿ\u0091²\u0087\u008A\u0091\u0088-D~lzU\u0003zT6,#y\n\u0004\u000E\u001F\u001FÕàêûø\u008AÛÜÞ", ""), Decode("·\u0094ngpv{\u0008c[O':\u00046<\t\t].àêãóÉÌÎßÜ", "_\u0001²á?")) { MarginTop = 2, MarginLeft = 5, WidthRequest = DefaultButtonWidth };
            _aiToolsBar.PackStart(aiLabel);
            _aiToolsBar.PackStart(_aiAskButton);
            ToolbarSeparator firstAiSeparator = new ToolbarSeparator() { MarginTop = Platform.IsMacOS ? 4 : 2, MarginBottom = 2 };
            _aiToolsBar.PackStart(firstAiSeparator);
            _aiRewriteButton = new CommandButton(NoteActions.GetCommand<AiCommands.RewriteCommand>(), Decode("", "¾\u0093¬YÜF¥\u009Cã,æ®¢£"), Decode("Af}z\u007FKH\u001Dt.<*%\t\u0005\t\u001E\u001C®ÊáãùïÏ×Ì", "")) { MarginTop = 2, WidthRequest = DefaultButtonWidth };
            _aiShortenButton = new CommandButton(NoteActions.GetCommand<AiCommands.ShortenCommand>(), Decode("", "\r\u008A·x?\u0081\u0089ÀvëÒbo5\u000BP"), Decode("©\u009E\u0095mf`q2mEE]L\u0012,67\u0007G=\u0018\u0008àÞúýÉÜ", "")) { MarginTop = 2, WidthRequest = DefaultButtonWidth };
            _aiExpandButton = new CommandButton(NoteActions.GetCommand<AiCommands.ExpandCommand>(), Decode("", "m³«\u0008éÆªg$Îì\u00ADw>õ"), Decode("bGB[\\*/|\u0017\u000F\u0013\u000B\u0006(âèýý±ëÂÂÞ\u0097¹", " \u001E)¹r.\u0013.{mí½vTÑ>")) { MarginTop = 2, WidthRequest = DefaultButtonWidth };
            _aiFixGrammarButton = new CommandButton(NoteActions.GetCommand<AiCommands.FixGrammarCommand>(), Decode("z]Y\u00018011H)\u0011\u0008éýÿç°ìÁÒÝ¤»á\u0098²\u0090\u008E\u0081×Og{sn\nf]O%\u0004+90'\u0005\u0006\u0016Qöãó", "Z=MI\u009B¬"), Decode("", "")) { MarginTop = 2, WidthRequest = DefaultButtonWidth };
            _aiToolsBar.PackStart(_aiRewriteButton);
            _aiToolsBar.PackStart(_aiShortenButton);
            _aiToolsBar.PackStart(_aiExpandButton);
            _aiToolsBar.PackStart(_aiFixGrammarButton);
            ToolbarSeparator secondAiSeparator = new ToolbarSeparator() { MarginTop = Platform.IsMacOS ? 4 : 2, MarginBottom = 2 };
            _aiToolsBar.PackStart(secondAiSeparator);
            _aiTranslateButton = new CommandButton(NoteActions.GetCommand<AiCommands.TranslateCommand>(), Decode("¼\u0087\u0093¿wmzt\u000FlJEV0$\"w)\n\u000F\u0012\u0019ð¤ß÷ëÃÞ\u009Aõ\u00AD½µ¤ð¡\u0099\u0083\u0096kjqc{fC_O,&\0$\u000F\u000B\u001C\\\tîà", ""), Decode("", "É÷¬î")) { MarginTop = 2, WidthRequest = DefaultButtonWidth };
            _aiToolsBar.PackStart(_aiTranslateButton);
            _aiToolsSeparator = new VBox() { BackgroundColor = Theme.Separator, HeightRequest = 1, Visible = false };
        }

        /// <summary>
        /// Toolbar buttons get 2-pixel margins only on Windows and keep the widget default
        /// elsewhere.
        /// </summary>
        private Button CreateButton(String text)
        {
            Button button = new ToolbarButton(text);
            if (Platform.IsWindows)
            {
                button.Margin = new WidgetSpacing(2.0, 2.0, 2.0, 2.0);
            }
            return button;
        }

        /// <summary>
        /// Pops up the tag menu for the items. It opens below the button only when the button is
        /// realized, the toolbar is wider than 10 pixels, the active view has no active thought
        /// selected, and the brain view's current source is the thing the notes are showing. In
        /// every other case it opens on the canvas next to the source's node.
        /// </summary>
        public void ShowTagMenu(MenuButton button, List<ToolbarItem> items)
        {
            // A thought source counts as current when its id is the active thought and no
            // attachment is active. An attachment source counts as current when it is the active
            // attachment and that attachment has no job or a failed one. Any other source stays
            // current by default.
            Boolean isCurrentSource = true;
            IAttachmentSource source = MainWindow.BrainView.CurrentSource;
            if (MainWindow.BrainView.CurrentSource is ThoughtSource)
            {
                isCurrentSource = ((EntitySource)(source as ThoughtSource)).Id == MainWindow.BrainView.ActiveThoughtId && MainWindow.BrainView.ActiveAttachment == null;
            }
            else if (source is AttachmentSource)
            {
                isCurrentSource = MainWindow.BrainView.ActiveAttachment != null && ((EntitySource)(source as AttachmentSource)).Id == ((EntitySource)MainWindow.BrainView.ActiveAttachment).Id && (MainWindow.BrainView.ActiveAttachmentJob == null || MainWindow.BrainView.ActiveAttachmentJob.Status == JobStatus.Failed);
            }
            Boolean popupBelowButton = WidgetHelper.IsRealized(button) && base.Size.Width > DefaultGap && MainWindow.ActiveView.Selection.ActiveThought == null;
            if (popupBelowButton && isCurrentSource)
            {
                Menu buttonMenu = NoteActions.CreateMenu();
                NoteActions.FillTagMenu(null, buttonMenu, items, button.ParentWindow as MainWindow, true, true);
                WidgetHelper.PopupBelow(buttonMenu, button);
                return;
            }
            // The mouse position is only a starting value. For thought and attachment sources it
            // is replaced by the node's position, and a missing node cancels the menu.
            float x = (float)Xwt.Desktop.MouseLocation.X;
            float y = (float)Xwt.Desktop.MouseLocation.Y;
            if (source is ThoughtSource)
            {
                if (MainWindow.BrainView.ActiveThoughtNode == null)
                {
                    return;
                }
                // Node height is twice the distance from its top to its center, and the menu is
                // placed at the node's bottom-left. For example, a node at Y 100 with center Y 120
                // is 40 high, so the menu opens at Y 140.
                float nodeHeight = (MainWindow.BrainView.ActiveThoughtNode.Center.Y - MainWindow.BrainView.ActiveThoughtNode.Location.Y) * 2f;
                x = MainWindow.BrainView.ActiveThoughtNode.Location.X;
                y = MainWindow.BrainView.ActiveThoughtNode.Location.Y + nodeHeight;
            }
            else if (source is AttachmentSource)
            {
                AttachmentNode node;
                MainWindow.BrainView.TryGetAttachmentNode(((EntitySource)(source as AttachmentSource)).Id, out node);
                if (node == null)
                {
                    return;
                }
                x = node.Position.X;
                y = node.Position.Y;
            }
            Menu menu = NoteActions.CreateMenu();
            NoteActions.FillTagMenu(null, menu, items, MainWindow.Instance, true, true);
            menu.Popup(MainWindow.ActiveView.Canvas, (double)x, (double)y);
        }

        /// <summary>
        /// When the search is stale (inactive, or the entry changed), the first press only searches
        /// and selects a match. Later presses replace the current match, if there is one, and then
        /// move on in the given direction.
        /// </summary>
        public void Replace(Boolean forward)
        {
            if (!Organizer.IsSearchActive || _lastSearchText != _findEntry.Text)
            {
                Find(forward);
                return;
            }
            if (Organizer.HasCurrentMatch)
            {
                Organizer.ReplaceCurrent(_replaceEntry.Text);
            }
            Organizer.FindNext(forward ? SearchDirection.Forward : SearchDirection.Backward);
        }

        /// <summary>
        /// Ends the search and forgets its text, so the next Find starts a new search. It hides all
        /// three find widgets and returns focus to the editor. The final call switches the count
        /// label back from match count to word count.
        /// </summary>
        private void CloseFindBar()
        {
            Organizer.EndSearch();
            _lastSearchText = null;
            _findBar.Visible = false;
            _replaceBar.Visible = false;
            _findSeparator.Visible = false;
            WrapperView.Focus();
            OnDocumentChanged(null, null);
        }

        /// <summary>
        /// An empty entry does nothing. A search is started only when the text differs from the
        /// last one, so repeated presses step through the existing matches. The count label is then
        /// refreshed to show the match count.
        /// </summary>
        public void Find(Boolean forward)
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
            OnDocumentChanged(this, null);
        }

        /// <summary>
        /// Focus is set in a 10 ms timeout, after the newly shown entry has had a chance to appear.
        /// Existing entry text immediately restarts the search and is selected, so typing replaces
        /// it.
        /// </summary>
        public void ShowFindBar()
        {
            _findBar.Visible = true;
            _replaceBar.Visible = true;
            _findSeparator.Visible = true;
            UiUtil.AddTimeout(10, () =>
            {
                _findEntry.SetFocus();
                return false;
            });
            if (_findEntry.Text.Length > 0)
            {
                Organizer.StartSearch(_findEntry.Text, false, false, false);
                _lastSearchText = _findEntry.Text;
                OnDocumentChanged(this, null);
                _findEntry.SelectAll();
            }
        }

        /// <summary>
        /// Besides toggling the bar and its separator, the setter moves the wrapper view's bounds
        /// vertically by the bar height, plus the separator, plus 1. That is 30+1+1 = 32 pixels on
        /// Windows and 45+1+1 = 47 elsewhere, negative when hiding. Setting the current value, or
        /// any value before BuildWidgets, does nothing.
        /// </summary>
        public Boolean GenerationBarVisible
        {
            get
            {
                return GenerationBar != null && GenerationBar.Visible;
            }
            set
            {
                if (GenerationBar == null || value == GenerationBar.Visible)
                {
                    return;
                }
                GenerationBar.Visible = value;
                _generationSeparator.Visible = value;
                Int32 heightChange = (Int32)(GenerationBar.HeightRequest + _generationSeparator.HeightRequest) + 1;
                if (!GenerationBar.Visible)
                {
                    heightChange = -heightChange;
                }
                SKRect bounds = WrapperView.GetBounds();
                bounds.Offset(0f, (float)heightChange);
                WrapperView.SetBounds(bounds);
                if (value)
                {
                    UpdateButtonStates();
                }
            }
        }

        /// <summary>
        /// Works like GenerationBarVisible. The shift is 30+1+1 = 32 pixels for the AI tools bar
        /// and its separator.
        /// </summary>
        public Boolean AiToolsBarVisible
        {
            get
            {
                return _aiToolsBar != null && _aiToolsBar.Visible;
            }
            set
            {
                if (_aiToolsBar == null || value == _aiToolsBar.Visible)
                {
                    return;
                }
                _aiToolsBar.Visible = value;
                _aiToolsSeparator.Visible = value;
                Int32 heightChange = (Int32)(_aiToolsBar.HeightRequest + _aiToolsSeparator.HeightRequest) + 1;
                if (!_aiToolsBar.Visible)
                {
                    heightChange = -heightChange;
                }
                SKRect bounds = WrapperView.GetBounds();
                bounds.Offset(0f, (float)heightChange);
                WrapperView.SetBounds(bounds);
                if (value)
                {
                    UpdateButtonStates();
                }
            }
        }

        /// <summary>
        /// On the first call it walks up the parents to the nearest HostWindow. It caches that
        /// window and the ancestor just below it, and subscribes once to the window's size changes.
        /// Without a host window it falls back to the parent's screen width, or to 0 when there is
        /// no parent, and then searches again on the next call.
        /// </summary>
        private Double GetAvailableWidth()
        {
            if (_hostWindow == null)
            {
                Widget parent = base.Parent;
                Widget child = this;
                while (parent != null && !(parent is HostWindow))
                {
                    child = parent;
                    parent = parent.Parent;
                }
                if (parent == null)
                {
                    if (base.Parent == null)
                    {
                        return 0;
                    }
                    return base.Parent.ScreenBounds.Width;
                }
                _hostWindow = parent as HostWindow;
                _hostChild = child;
                _hostWindow.SizeChanged += (sender, e) =>
                {
                    RequestLayout(false);
                };
            }
            return _hostWindow.GetWidgetBounds(_hostChild).Width;
        }

        /// <summary>
        /// The static set de-duplicates toolbars, and a single 50 ms timeout serves all of them. At
        /// that point each toolbar still alive with a realized parent gets a forced layout. The
        /// others are dropped from the set until a later request queues them again.
        /// </summary>
        private static void QueueLayout(NoteToolbar toolbar)
        {
            _pendingLayouts.Add(toolbar);
            if (!_pendingLayoutScheduled)
            {
                _pendingLayoutScheduled = true;
                UiUtil.AddTimeout(50, () =>
                {
                    foreach (NoteToolbar pending in _pendingLayouts)
                    {
                        if (!pending.IsDisposed && WidgetHelper.IsRealized(pending.Parent))
                        {
                            pending.RequestLayout(true);
                        }
                    }
                    _pendingLayouts.Clear();
                    _pendingLayoutScheduled = false;
                    return false;
                });
            }
        }

        /// <summary>
        /// All requests share one debouncer key, so a burst collapses into one layout that carries
        /// the force flag of the call passed through.
        /// </summary>
        public void RequestLayout(Boolean force)
        {
            _layoutDebouncer.Trigger(Decode("R$5</\u0015", ""), force);
        }

        /// <summary>
        /// The debouncer callback can run off the UI thread, and LayoutToolbar throws there, so the
        /// work is always queued to the UI thread.
        /// </summary>
        private void LayoutOnUiThread(Boolean force)
        {
            Xwt.Application.Invoke(() =>
            {
                LayoutToolbar(force);
            }, true);
        }

        /// <summary>
        /// Must run on the UI thread. Until the first layout completes, an unrealized parent defers
        /// the work to QueueLayout. Widgets are built here on first use, and an unforced call at an
        /// unchanged width returns early.
        /// </summary>
        public void LayoutToolbar(Boolean force)
        {
            if (Xwt.Application.InvokeRequired)
            {
                throw new Exception(Decode("RDU\\O5\u000B 8)\u0001\u0005\u0006Yíòýá¼ÁÏ\u0091ÛÞª¡±¿Â\u008F\u0082\u0098\u0093&y|~\u0002LFRP1l'2\u0013\r\u000E\u0012", "Ií8®æ\t\u0089"));
            }
            if (!_laidOutOnce && !WidgetHelper.IsRealized(base.Parent))
            {
                QueueLayout(this);
                return;
            }
            if (!_widgetsBuilt)
            {
                BuildWidgets();
            }
            Double maxWidth = GetAvailableWidth();
            if (_lastLayoutWidth == maxWidth && !force)
            {
                return;
            }
            _lastLayoutWidth = maxWidth;
            // The toolbar's children and every old row are emptied first. This frees the shared
            // widgets to be repacked, and also empties the toolbar when the width is too small.
            base.Clear();
            foreach (HBox existingRow in _rows)
            {
                existingRow.Clear();
            }
            _rows.Clear();
            // At a width of 2 pixels or less the toolbar is left empty, without even the auxiliary
            // bars.
            if (maxWidth <= 2)
            {
                return;
            }
            List<Widget> items;
            if (Document.ViewMode == ViewMode.Full)
            {
                if (AppSettings.Notes.ResponsiveToolbar)
                {
                    // Takes the first of layouts 0 to Count−2 whose estimated width is strictly
                    // below the available width, and falls back to Count−2 when none fits. The
                    // compact last layout is reserved for the other view modes. For example, with
                    // widths 900, 700, 500, 350 and 250 and 600 pixels available, index 2 is
                    // chosen; with 200 available, index 4 is.
                    Int32 layoutIndex = -1;
                    Int32 lastCandidate = _layoutWidths.Count - 2;
                    for (Int32 candidate = 0; candidate <= lastCandidate; candidate++)
                    {
                        Double layoutWidth = _layoutWidths[candidate];
                        if (maxWidth > layoutWidth)
                        {
                            layoutIndex = candidate;
                            break;
                        }
                    }
                    if (layoutIndex < 0)
                    {
                        layoutIndex = lastCandidate;
                    }
                    items = _layoutRows[layoutIndex];
                }
                else
                {
                    items = _layoutRows[0];
                }
            }
            else
            {
                items = _layoutRows[_layoutRows.Count - 1];
            }
            // Greedy wrapping: the first widget opens a row. Each later widget joins the current
            // row if the row's preferred width plus its own fits within maxWidth, and otherwise
            // opens a new row. For example, a row at 280 pixels plus a 25-pixel button in 300
            // available starts a second row.
            Int32 rowIndex = 0;
            for (Int32 i = 0; i < items.Count; i++)
            {
                Widget widget = items[i];
                Detach(widget);
                if (i == 0)
                {
                    _rows.Add(new HBox() { Margin = new WidgetSpacing(0, 0, 0, 0), Spacing = 0 });
                    _rows[rowIndex].PackStart(widget);
                }
                else if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + widget.Surface.GetPreferredSize(true).Width + 0 <= maxWidth)
                {
                    _rows[rowIndex].PackStart(widget);
                }
                else
                {
                    rowIndex++;
                    _rows.Add(new HBox() { Margin = new WidgetSpacing(0, 0, 0, 0), Spacing = 0 });
                    _rows[rowIndex].PackStart(widget);
                }
            }
            // The count label is always detached. It is repacked only when word counts are
            // enabled, at the end of the last row if it fits and on a row of its own otherwise.
            if (_countLabel != null)
            {
                Detach(_countLabel);
                if (AppSettings.Notes.ShowWordCount)
                {
                    if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + _countLabel.Surface.GetPreferredSize(true).Width + 0 <= maxWidth)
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
            // Windows gets a 2-pixel spacer above the rows.
            if (Platform.IsWindows)
            {
                this.PackStart(new VBox() { HeightRequest = 2 });
            }
            for (Int32 i = 0; i < _rows.Count; i++)
            {
                this.PackStart(_rows[i]);
            }
            // The auxiliary bars are packed on every layout, even while hidden, so changing their
            // Visible flag shows them in this fixed order without another layout.
            base.PackStart(_findSeparator);
            base.PackStart(_findBar);
            base.PackStart(_replaceBar);
            base.PackStart(_aiToolsSeparator);
            base.PackStart(_aiToolsBar);
            base.PackStart(_generationSeparator);
            base.PackStart(GenerationBar);
            base.PackStart(new VBox() { HeightRequest = 1, BackgroundColor = Theme.Separator });
            // Reapplies the swatch images and the setting-driven toggles on the widgets just
            // placed.
            RefreshToggleStates();
            // A width below 50 pixels is logged, and a forced layout is scheduled 500 ms later. It
            // is forced so the unchanged-width check cannot skip it.
            if (maxWidth < 50)
            {
                _logger.Warn(LogText.Format(String.Concat(Decode("", ""), $"{maxWidth}", Decode("\"3HDYZSN0\"<>@\t\u000B\u0002\\ïëè÷êÒ\u008DÝÕâüàçþ\u0088\u009FÝ", "\u0011Z}#\rýØ\u0094x")), Array.Empty<object>()), 1146);
                UiUtil.AddTimeout(500, () =>
                {
                    RequestLayout(true);
                    return false;
                });
            }
            _laidOutOnce = true;
        }

        /// <summary>
        /// Forced because the available width does not change, yet the count label's placement
        /// depends on the flipped setting.
        /// </summary>
        internal void ToggleWordCount()
        {
            AppSettings.Notes.ShowWordCount = !AppSettings.Notes.ShowWordCount;
            if (_wordCountToggleButton != null)
            {
                _wordCountToggleButton.IsToggled = AppSettings.Notes.ShowWordCount;
            }
            RequestLayout(true);
        }

        public static AiServerDialog AiServerDialog
        {
            get;
            private set;
        }

        public static NoteGenerationDialog GenerationDialog
        {
            get;
            private set;
        }

        /// <summary>
        /// Runs the server dialog modally. Only the result compared here resets the AI client and
        /// saves the entered URL into the brain settings store. The static dialog reference is
        /// cleared on both paths, and the return value reports whether the URL was saved.
        /// </summary>
        internal static bool ConfigureAiServer()
        {
            AiServerDialog = new AiServerDialog(AiCommands.Context.Current.GetHost());
            if (AiServerDialog.Run(MainWindow.Instance) == Localization.GetText(Decode("}39 4\u000CG1\u0007\u000Eéõ", "TZç¨·¾£G"), 0, false))
            {
                BrainSettings settings = (BrainSettings)MainWindow.Instance.Brain.Settings;
                NoteEditor.ResetAiClient();
                String serverUrl = AiServerDialog.UrlEntry.GetText();
                settings.Set(BrainSettingKey.AiServerUrl, serverUrl);
                settings.Store.Save();
                AiServerDialog = null;
                return true;
            }
            AiServerDialog = null;
            return false;
        }

        /// <summary>
        /// Returns the dialog's options and sets canceled from WasCanceled when the dialog ends
        /// with the result compared here. Any other result returns null, with canceled left false.
        /// </summary>
        internal static GenerationOptions AskGenerationOptions(out Boolean canceled)
        {
            canceled = false;
            GenerationDialog = new NoteGenerationDialog(AiCommands.Context.Current.GetHost());
            if (GenerationDialog.Run(MainWindow.Instance) == Localization.GetText(Decode("", ""), 0, false))
            {
                if (GenerationDialog.WasCanceled)
                {
                    canceled = true;
                }
                return GenerationDialog.Options;
            }
            GenerationDialog = null;
            return null;
        }

        /// <summary>
        /// Within this class, toolbar widgets are only packed into row HBoxes, so the parent cast
        /// holds for them. A widget with no parent is left alone.
        /// </summary>
        private static void Detach(Widget widget)
        {
            if (widget.Parent != null)
            {
                ((HBox)widget.Parent).Remove(widget);
            }
        }

        /// <summary>
        /// Swatches are reset to the default colors here. The next RefreshButtonStates replaces
        /// them with the selection's colors.
        /// </summary>
        private void RefreshToggleStates()
        {
            if (_textColorButton != null)
            {
                SetColorButtonImage(_textColorButton, _defaultTextColor);
            }
            if (_highlightColorButton != null)
            {
                SetColorButtonImage(_highlightColorButton, _defaultHighlightColor);
            }
            if (_wordCountToggleButton != null)
            {
                _wordCountToggleButton.IsToggled = AppSettings.Notes.ShowWordCount;
            }
            if (SpellCheckButton != null)
            {
                SpellCheckButton.IsToggled = AppSettings.Notes.SpellCheck;
            }
            UpdateShowChangesButton();
        }

        /// <summary>
        /// The toggle is shown pressed when highlighting of generated changes is off, the inverse
        /// of the setting.
        /// </summary>
        internal void UpdateShowChangesButton()
        {
            if (ShowChangesButton != null)
            {
                ShowChangesButton.IsToggled = !AppSettings.Notes.HighlightGeneratedChanges;
            }
        }

        /// <summary>
        /// Only the text and highlight buttons are recognized. Each gets its own swatch image at 20
        /// pixels, and the color is remembered as that button's mark for the picker. Any other
        /// button is ignored.
        /// </summary>
        private void SetColorButtonImage(IconButton button, NoteColor color)
        {
            if (button == _textColorButton)
            {
                button.Image = new ColorSwatchImage(Decode("z]Y\u00018011H)\u0011\u0008éýÿç°ìÁÒÝ¤»á\u0098²\u0090\u008E\u0081×Og{sn\nh]U/5\u0008:.\u0006D\u0001\u0016\u0018", "×üâv#\u009Fº2¬è"), color).WithSize(ColorIconSize);
                _textColorMark = color;
                return;
            }
            if (button == _highlightColorButton)
            {
                button.Image = new ColorSwatchImage(Decode("vAUuL$%=t%\r\u001C\u001D\tëû¼ÐÍÆÉÐÏí\u0084¾¬º\u0095Ãº\u0094wob6\\IA[I\0(3<p\u0015\u0002\u0014", "\u00A0³}Py®\u0083?%\u0016e+"), color).WithSize(ColorIconSize);
                _highlightColorMark = color;
            }
        }

        /// <summary>
        /// Returns null when no layout contains the command, or when its widget is not an
        /// IconButton, such as a menu button.
        /// </summary>
        private IconButton GetIconButton(String commandName)
        {
            if (_widgetsByCommand.ContainsKey(commandName))
            {
                return _widgetsByCommand[commandName] as IconButton;
            }
            return null;
        }

        /// <summary>
        /// Each named button property repeats the dictionary lookup on every access. All of them
        /// are null before BuildWidgets and for commands that no layout contains.
        /// </summary>
        private IconButton _boldButton
        {
            get
            {
                return GetIconButton(Decode("", "À¦Ì¤"));
            }
        }

        private IconButton _strikethroughButton
        {
            get
            {
                return GetIconButton(Decode("³jxvi\u000Fk@RX", "JèûÎñ\u0091.ó\u00012Ùî«["));
            }
        }

        private IconButton _clearFormattingButton
        {
            get
            {
                return GetIconButton(Decode("\u008E¨º°¯Í¸\u0094\u0095oqk\\rOC_]", "ôï\u0002ÙL\u001FÐ"));
            }
        }

        private IconButton _insertLineButton
        {
            get
            {
                return GetIconButton(Decode("¿\u0097tb};UMNTVK", "=®ºK"));
            }
        }

        private IconButton _insertFileButton
        {
            get
            {
                return GetIconButton(Decode("", "Sj0²iÄ¢/®"));
            }
        }

        private IconButton _insertTableButton
        {
            get
            {
                return GetIconButton(Decode("u-=5$p-\u0003\u0001\u0013ûçáâüÈùÇÕ¥", "ûµ¨à¹Kv3»\u000E1"));
            }
        }

        private IconButton _insertImageButton
        {
            get
            {
                return GetIconButton(Decode("º\u0094wob6OGJQy0,1<", ""));
            }
        }

        private IconButton _indentButton
        {
            get
            {
                return GetIconButton(Decode("!\u0019\táø¼ÐÎÔËÇÈ\u008F£¿³", ""));
            }
        }

        private IconButton _outdentButton
        {
            get
            {
                return GetIconButton(Decode("\u008E¨º°¯Í£\u009F\u008BeuzA}AFT", ""));
            }
        }

        private IconButton _insertCodeButton
        {
            get
            {
                return GetIconButton(Decode("", "ðo\u00A0Ò\u00AD"));
            }
        }

        private IconButton _insertDateButton
        {
            get
            {
                return GetIconButton(Decode("\u00191\u0011\t\0TÈæüóïÐÿýú", "Ã^%\u0010ÆSß"));
            }
        }

        private IconButton _italicButton
        {
            get
            {
                return GetIconButton(Decode("TN\\JE\u0013\r?35\t\u0004", "·×¢çCæP"));
            }
        }

        private IconButton _underlineButton
        {
            get
            {
                return GetIconButton(Decode("", ",úÍ¤¢Ó\u000Eé¨"));
            }
        }

        private IconButton _codeButton
        {
            get
            {
                return GetIconButton(Decode("\u0089¡¡¹\u0090Ä¢\u008CrnephKX^MX.", "û\u001AÂî°\u009DüÇ"));
            }
        }

        private IconButton _subscriptButton
        {
            get
            {
                return GetIconButton(Decode("¸\u0092qi`4r]_SO7( 0\u0010\u0013", "±;Ô5_y¢¦"));
            }
        }

        private IconButton _superscriptButton
        {
            get
            {
                return GetIconButton(Decode("\u0006 \"8\u0017E!\u000CâôíçõÓÞ", ""));
            }
        }

        private IconButton _alignLeftButton
        {
            get
            {
                return GetIconButton(Decode("ûÓ·¯¢ö\u0093\u008F\u009E\u0080µvgs}mU", "ÀE·÷MÓ\u0086©}"));
            }
        }

        private IconButton _alignCenterButton
        {
            get
            {
                return GetIconButton(Decode(",\u0006\u0004\u0012\r«ÀúéÕêÚÚÑ¡¿¡", "\u0008-Í_ù\u0002"));
            }
        }

        private IconButton _alignRightButton
        {
            get
            {
                return GetIconButton(Decode("\r%%=,H!\u001D\u0008öÊøòýÎÎÜÂ", "öCà(ú\u0085@"));
            }
        }

        private IconButton _bulletsButton
        {
            get
            {
                return GetIconButton(Decode("w/3+&r)\u001F\u0002\u000C3ãëà", "\u000E.©S"));
            }
        }

        private IconButton _numbersButton
        {
            get
            {
                return GetIconButton(Decode("", "/\u0004$9cÔdÚ"));
            }
        }

        private IconButton _checkboxesButton
        {
            get
            {
                return GetIconButton(Decode("Mee}l\u0008gAH6\u001B906\u0011", ""));
            }
        }

        /// <summary>
        /// Kept in sync with the word count setting by ToggleWordCount and RefreshToggleStates.
        /// </summary>
        private IconButton _wordCountToggleButton
        {
            get
            {
                return GetIconButton(Decode("ZtVLC\u0019j*+46\u0004;\u0007\u0019\nÓäàýãÈÛÛÈ", "²x»-Ç×\u0015 ~"));
            }
        }

        /// <summary>
        /// Public so other code can reach the spell check toggle. RefreshToggleStates sets it from
        /// the spell check setting after each layout.
        /// </summary>
        public IconButton SpellCheckButton
        {
            get
            {
                return GetIconButton(Decode("", ""));
            }
        }

        /// <summary>
        /// Its toggle state is owned by UpdateShowChangesButton.
        /// </summary>
        public IconButton ShowChangesButton
        {
            get
            {
                return GetIconButton(Decode("\u000F7:<3\r\u0019_,\u0010áêøþñÁßÀó¤¾¸¾\u008E\u009F\u0081", "§ÀÅ\u0012Äç"));
            }
        }

        private IconButton _linkButton
        {
            get
            {
                return GetIconButton(Decode("", "|\u009C.\u0080K|µÙZ»;u"));
            }
        }

        private IconButton _textColorButton
        {
            get
            {
                return GetIconButton(Decode("\u0012\u000C\u001E\u0014\u000BQÅâøôÐïßÅÛ", "nãj\u009F1\u001B\u00ADø\"Ê(t®\nË"));
            }
        }

        private IconButton _highlightColorButton
        {
            get
            {
                return GetIconButton(Decode("Og{sn\nh]U/5\u000C4?\u0008", "§p\u000EÚ\u0094x"));
            }
        }

        /// <summary>
        /// The icon-button form of the paragraph style control. It is null when the command is
        /// registered but its widget is not an IconButton.
        /// </summary>
        private IconButton _paragraphStyleButton
        {
            get
            {
                if (_widgetsByCommand.ContainsKey(Decode("\u008F§»³®Ê¿\u009D\u0089mmysqw_KU%\u0003<:,\u0007\u0005\u0006\u00165óþàÙ×ÝÄØÐ", "x\u0097·ùõK")))
                {
                    return _widgetsByCommand[Decode("ß÷ëÃÞ\u009Aï\u00AD¹¼²¨\u0080\u0080\u00A0\u008E{euSlJ\\WU6&\u0005#.\u0010)\u0007\rôèà", "")] as IconButton;
                }
                return null;
            }
        }

        /// <summary>
        /// The menu-button form of the paragraph style control. It is returned only while the
        /// toolbar is editable, so a read-only toolbar's style menu is never relabelled or
        /// re-enabled by UpdateParagraphStyle.
        /// </summary>
        private MenuButton _paragraphStyleMenuButton
        {
            get
            {
                if (_widgetsByCommand.ContainsKey(Decode("", "")) && _editable)
                {
                    return _widgetsByCommand[Decode("!\u0019\táø¼ÍÏ×ÂÐÊ¦¦\u0082¬¦\u008A\u0088°\u0089lzuwhH", "\u0001&¦¡ïFV\u0001ïîØ")] as MenuButton;
                }
                return null;
            }
        }

        /// <summary>
        /// The popup entries live in a static list built only on the first call, so every toolbar
        /// shares the first caller's items. Both handlers open the popup on the toolbar that
        /// AiCommands.Context.Current reports as current, not necessarily the one owning this
        /// widget.
        /// </summary>
        public static void AttachParagraphStyleMenu(Widget widget, List<ToolbarItem> items)
        {
            widget.TooltipText = Localization.GetText(Decode("öÓ®§°¶»È£\u009B\u008Ffy?YoVAMh60<2", "wÔ¸°gæc"), 1, false);
            if (_paragraphStylePopupItems == null)
            {
                _paragraphStylePopupItems = new List<PopupMenuItem>();
                foreach (ToolbarItem item in items)
                {
                    PopupMenuItem popupItem = new PopupMenuItem(PopupItemKind.Text, PopupItemIcons.None, PopupItemFonts.Default, PopupItemFlags.None);
                    popupItem.Title = String.Format(Decode("£\u0096cOfzKG\u001Es[6''5\u0011F&\u001B\u001Cãîá·îÈÚÐÏí±á¥ñ\u0096\u0083\u0093", "DCæ\u0089ÇÆ"), item.Command.Name);
                    popupItem.IsCheckable = true;
                    popupItem.Icon = item.Icon;
                    popupItem.Value = item.Value;
                    popupItem.BackgroundColor = new Nullable<Color>(Theme.MenuBackground);
                    popupItem.TextColor = new Nullable<Color>(Theme.MenuForeground);
                    _paragraphStylePopupItems.Add(popupItem);
                }
            }
            if (widget is MenuButton)
            {
                (widget as MenuButton).MenuRequested += (sender, e) =>
                {
                    AiCommands.Context.Current.Toolbar.ShowParagraphStylePopup(widget, 0.0);
                };
                return;
            }
            if (widget is IconButton)
            {
                (widget as IconButton).Activated += (sender, e) =>
                {
                    AiCommands.Context.Current.Toolbar.ShowParagraphStylePopup(widget, 0.0);
                };
            }
        }

        /// <summary>
        /// Unlike the paragraph style popup, a new menu is filled from the items on every
        /// activation and shown below the widget.
        /// </summary>
        public static void AttachItemMenu(Widget widget, List<ToolbarItem> items, String tooltip)
        {
            widget.TooltipText = tooltip;
            if (widget is MenuButton)
            {
                (widget as MenuButton).MenuRequested += (sender, e) =>
                {
                    Menu menu = NoteActions.CreateMenu();
                    NoteActions.FillTagMenu(null, menu, items, widget.ParentWindow as MainWindow, true, true);
                    WidgetHelper.PopupBelow(menu, widget);
                };
                return;
            }
            if (widget is IconButton)
            {
                (widget as IconButton).Activated += (sender, e) =>
                {
                    Menu menu = NoteActions.CreateMenu();
                    NoteActions.FillTagMenu(null, menu, items, widget.ParentWindow as MainWindow, true, true);
                    WidgetHelper.PopupBelow(menu, widget);
                };
            }
        }

        /// <summary>
        /// The popup is anchored to the anchor's screen bounds, narrowed to 150 pixels and moved
        /// down by offsetY. It maps the chosen entry's search name to a ParagraphStyle, where any
        /// name not in the switch throws. It then applies the style, queues a refresh and disposes
        /// the popup. The entry matching the current style is checked before display.
        /// </summary>
        private void ShowParagraphStylePopup(Widget anchor, Double offsetY = 0.0)
        {
            if (_paragraphStylePopupItems == null)
            {
                return;
            }
            Rectangle bounds = ScreenUtil.GetScreenBounds(anchor);
            bounds.Width = 150;
            bounds.Top += offsetY;
            NoteToolbar.StylePopup popup = new NoteToolbar.StylePopup(this, bounds, MainWindow.Instance, false, null, true, false);
            popup.ItemSelected += (sender, e) =>
            {
                ParagraphStyle style = ParagraphStyle.Normal;
                switch (e.Item.Source.NameForSearch)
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
                        throw new Exception(Decode("ÎÌÌÈÇÛ¦¸¶¾Á\u009C\u0080\u0086Ýiie\u007FM\u0008\\BD(.r", "") + e.Item.Source.NameForSearch);
                }
                Organizer.SetParagraphStyle(style);
                UpdateButtonStates();
                if (popup != null)
                {
                    popup.Dispose();
                }
            };
            foreach (PopupMenuItem item in _paragraphStylePopupItems)
            {
                item.IsChecked = _currentParagraphStyle == item.Value;
            }
            popup.ShowItems(_paragraphStylePopupItems);
        }

        /// <summary>
        /// Runs once per toolbar, so the style item lists of later layouts are ignored. It
        /// overwrites any mapping BuildWidgets already recorded for the same command.
        /// </summary>
        public void InitializeParagraphStyles(List<ToolbarItem> items)
        {
            if (_paragraphStylesInitialized)
            {
                return;
            }
            _paragraphStylesInitialized = true;
            foreach (ToolbarItem item in items)
            {
                String commandName = item.Command.Name;
                String styleName = item.Value;
                _paragraphStyleByCommand[commandName] = styleName;
            }
        }

        /// <summary>
        /// Toggles every mapped icon button whose style equals styleName. When several commands map
        /// to the same style, the menu and icon use the last one in dictionary order. With no
        /// matching command, the menu falls back to one of two fixed choices based on styleName,
        /// and the second choice disables the menu.
        /// </summary>
        private void UpdateParagraphStyle(String styleName)
        {
            _currentParagraphStyle = styleName;
            foreach (String commandName in _paragraphStyleByCommand.Keys)
            {
                IconButton button = GetIconButton(commandName);
                if (button != null)
                {
                    String buttonStyle = _paragraphStyleByCommand[commandName];
                    button.IsToggled = buttonStyle == styleName;
                }
            }
            if (_paragraphStyleMenuButton != null)
            {
                MenuButton menuButton = _paragraphStyleMenuButton;
                String selected = null;
                foreach (String commandName in _paragraphStyleByCommand.Keys)
                {
                    if (_paragraphStyleByCommand[commandName] == styleName)
                    {
                        selected = commandName;
                    }
                }
                if (selected != null)
                {
                    Image image = UiUtil.LoadImage(String.Format(Decode("µ\u0080\u008A´\u008Fde}4eM\\]I+;|\u0010\r\u0006\t\u0010\u000F\u00ADÄþìúÕ\u0083Ï\u008B¿ç\u00A0¹¹", ""), selected), true);
                    menuButton.Sensitive = true;
                    menuButton.Image = image;
                    menuButton.Text = Localization.GetText(Decode("I~urGCP\u0015", "") + selected, 0, false);
                }
                else
                {
                    if (styleName == Decode("", ""))
                    {
                        selected = Decode("", "tg÷÷ëTT¨");
                        menuButton.Sensitive = true;
                    }
                    else
                    {
                        selected = Decode("çßÃÛ¶â\u009Dµ\u0093\u0085\u008E\u009A\u00ADd~r}SI_^", "ËEó¤çw\u0092¢Æ°1");
                        menuButton.Sensitive = false;
                    }
                    Image image = UiUtil.LoadImage(String.Format(Decode("%\u0010\u001AÄÿõòÌ\u0087ôÒÍ®¸¼ªÏ¡\u0082\u0097\u009A`\u007F=TN\\JE\u0013?{/w\u0010\t\t", ""), selected), true);
                    menuButton.Image = image;
                    menuButton.Text = Localization.GetText(Decode("WtODQYZk", "\u008BäÆÜ2Ç") + selected, 0, false);
                }
            }
            // The icon-button form chooses its image the same way as the menu, but stays sensitive
            // in both fallback cases.
            if (_paragraphStyleButton != null)
            {
                IconButton styleButton = _paragraphStyleButton;
                String iconName = null;
                Image image;
                foreach (String commandName in _paragraphStyleByCommand.Keys)
                {
                    if (_paragraphStyleByCommand[commandName] == styleName)
                    {
                        iconName = commandName;
                    }
                }
                if (iconName == null)
                {
                    if (styleName == Decode("", "gÎ|9ÝÞ\u008Bñ"))
                    {
                        iconName = Decode("]uUM\\\u0018p1'&0\u0010\u000B\u000B&\u0008úæôë", "YØG\u0099/ÔêñK");
                    }
                    else
                    {
                        iconName = Decode("º\u0094wob6QI_YZ.\u00191%?\u0002\u001E\u0012\né", "Òv&\u0085G");
                    }
                }
                image = UiUtil.LoadImage(String.Format(Decode("wBTzM'$:u&\u000C\u0003\u001C\nêü½ÓÌÉÈÓÎê\u0085½\u00AD\u0085\u0094À\u008EÌy%bwG", "ã\u0099ÝÇ§Í«!r"), iconName), true);
                styleButton.Sensitive = true;
                styleButton.Image = image;
            }
        }

        public void ChooseHighlightColor()
        {
            ShowColorPicker(_highlightColorButton);
        }

        public void ChooseTextColor()
        {
            ShowColorPicker(_textColorButton);
        }

        /// <summary>
        /// Returns while a picker is still visible. A mark equal to the default color is passed as
        /// null, so the picker shows no explicit choice. On selection the swatch is redrawn, and no
        /// selected color clears the text or highlight color instead of setting it. Windows hides
        /// the picker before disposing it.
        /// </summary>
        private void ShowColorPicker(IconButton button)
        {
            if (_colorPicker != null && _colorPicker.IsVisible)
            {
                return;
            }
            NoteColor? mark;
            NoteColor defaultColor;
            if (button == _textColorButton)
            {
                mark = _textColorMark;
                defaultColor = _defaultTextColor;
            }
            else if (button == _highlightColorButton)
            {
                mark = _highlightColorMark;
                defaultColor = _defaultHighlightColor;
            }
            else
            {
                throw new Exception(Decode("", "¹â\n¼µPÊ§\u0083¬Ú\u0005¡"));
            }
            if (mark == defaultColor)
            {
                mark = null;
            }
            _colorPicker = new ColorPickerWindow(button, mark, defaultColor, true, 0, 0);
            _colorPicker.ColorChosen += () =>
            {
                SetColorButtonImage(button, _colorPicker.DisplayColor);
                if (button == _textColorButton)
                {
                    if (!_colorPicker.SelectedColor.HasValue)
                    {
                        Organizer.ClearTextColor();
                    }
                    else
                    {
                        Organizer.SetTextColor(UiUtil.ToSKColor(_colorPicker.SelectedColor.Value));
                    }
                }
                else if (button == _highlightColorButton)
                {
                    if (!_colorPicker.SelectedColor.HasValue)
                    {
                        Organizer.ClearHighlightColor();
                    }
                    else
                    {
                        Organizer.SetHighlightColor(UiUtil.ToSKColor(_colorPicker.SelectedColor.Value));
                    }
                }
                else
                {
                    throw new Exception(Decode("MedxLNJ\u0015O,?#;:$\u0018\0\u000Fíç", ""));
                }
                if (Platform.IsWindows)
                {
                    _colorPicker.Hide();
                }
                _colorPicker.Dispose();
            };
            _colorPicker.Show();
        }

        /// <summary>
        /// With no handler given, an accepted link is inserted at the toolbar organizer's
        /// selection.
        /// </summary>
        public void EditLink(IIxlerioOrganizer organizer, EventHandler<LinkEditedEventArgs> linkAccepted)
        {
            if (linkAccepted == null)
            {
                linkAccepted = new EventHandler<LinkEditedEventArgs>(OnLinkAccepted);
            }
            EditLink(organizer, _linkButton, null, linkAccepted);
        }

        /// <summary>
        /// Opens one link editor at a time, prefilled from the selection. In a table it uses the
        /// cell text, cut to the selection by subtracting the cell's start offset: a cell at offset
        /// 10 with a selection of 12 to 15 gives Substring(2, 3). Outside a table a range gives its
        /// trimmed text, cut at the first separator character. With no range it gives the text of
        /// the whole block.
        /// </summary>
        private void EditLink(IIxlerioOrganizer organizer, Object sender, EventArgs e, EventHandler<LinkEditedEventArgs> linkAccepted)
        {
            if (_linkEditor != null && _linkEditor.IsVisible)
            {
                return;
            }
            TextPosition start = organizer.Selection.Start;
            String text;
            if (Document.IsInTable(organizer.Selection.Start, organizer.Selection.End))
            {
                int offset;
                String remainder;
                text = Document.GetCellText(organizer.Selection.Start, true, out offset, out remainder);
                if (Organizer.Selection.HasRange)
                {
                    int startIndex = Organizer.Selection.Start.Offset - offset;
                    int endIndex = Organizer.Selection.End.Offset - offset;
                    text = text.Substring(startIndex, endIndex - startIndex);
                }
            }
            else if (organizer.Selection.HasRange)
            {
                text = organizer.Document.GetText(organizer.Selection.Start, organizer.Selection.End, false).Trim();
                if (text.IndexOf(Decode("\u009E", "m²\u0083ð")) != -1)
                {
                    text = text.Substring(0, text.IndexOf(Decode("ò", "\u0016Ð+æÛ)\u000C"))).Trim();
                }
            }
            else
            {
                text = organizer.Document.GetBlockText(start.Block).Trim();
            }
            text = text.Trim();
            _linkEditor = new LinkEditorWindow(sender as Widget, organizer.GetLinkAt(start), text, Point.Zero);
            _linkEditor.LinkAccepted += linkAccepted;
            _linkEditor.Show();
        }

        private void OnLinkAccepted(Object sender, LinkEditedEventArgs e)
        {
            Organizer.InsertLink(e.Link);
        }

        /// <summary>
        /// Restarts any running flash. The timer ticks every 10 ms (the DefaultGap value) for three
        /// pulses, and the starting background color is remembered for blending and restoring.
        /// </summary>
        public void FlashGenerationBar()
        {
            if (_flashTimer != null)
            {
                StopFlash();
            }
            _flashTimer = new System.Timers.Timer();
            _flashTimer.Interval = DefaultGap;
            _flashTimer.Elapsed += OnFlashTimerElapsed;
            _flashRemaining = 3;
            _flashOriginalColor = GenerationBar.BackgroundColor;
            _flashTimer.Start();
        }

        /// <summary>
        /// Timer events arrive on a worker thread, so each tick is queued to the UI thread.
        /// Progress is step/25, and the blend rises and falls linearly. For example, step 5 gives
        /// progress 0.2 and ratio 0.4, step 12 gives 0.96, and step 20 gives 0.4 again. After 25
        /// steps a pulse ends, and after three pulses the flash stops.
        /// </summary>
        private void OnFlashTimerElapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {
            Xwt.Application.Invoke(new System.Action(() =>
            {
                Double progress = _flashStep / DefaultButtonWidth;
                Double blendRatio = progress <= 0.5 ? 2 * progress : 2 * (1 - progress);
                Color flashColor = GetFlashColor(_flashOriginalColor);
                GenerationBar.BackgroundColor = Blend(_flashOriginalColor, flashColor, blendRatio);
                _flashStep++;
                if (_flashStep >= DefaultButtonWidth)
                {
                    _flashStep = 0;
                    _flashRemaining--;
                    if (_flashRemaining <= 0)
                    {
                        StopFlash();
                    }
                }
            }), true);
        }

        /// <summary>
        /// Dark themes brighten each channel threefold and light themes darken it to 70%, with
        /// alpha unchanged. For example, a red of 0.2 becomes 0.6 on a dark theme, while 0.5 would
        /// become 1.5 and is clamped to 1.
        /// </summary>
        private Color GetFlashColor(Color color)
        {
            Double factor = AppSettings.IsDarkTheme ? 3.0 : 0.7;
            Double red = color.Red * factor;
            Double green = color.Green * factor;
            Double blue = color.Blue * factor;
            return new Color(Clamp(red), Clamp(green), Clamp(blue), color.Alpha);
        }

        private Double Clamp(Double value)
        {
            return System.Math.Max(0.0, System.Math.Min(1.0, value));
        }

        /// <summary>
        /// Linear interpolation per channel: a ratio of 0 gives from, a ratio of 1 gives to, and
        /// alpha always comes from from.
        /// </summary>
        private Color Blend(Color from, Color to, Double ratio)
        {
            Double red = (to.Red - from.Red) * ratio + from.Red;
            Double green = (to.Green - from.Green) * ratio + from.Green;
            Double blue = (to.Blue - from.Blue) * ratio + from.Blue;
            return new Color(red, green, blue, from.Alpha);
        }

        /// <summary>
        /// Stops and releases the timer, rewinds the pulse step and puts back the background color
        /// captured at the start.
        /// </summary>
        private void StopFlash()
        {
            if (_flashTimer != null)
            {
                _flashTimer.Stop();
                _flashTimer.Elapsed -= OnFlashTimerElapsed;
                _flashTimer.Dispose();
                _flashStep = 0;
                GenerationBar.BackgroundColor = _flashOriginalColor;
            }
        }

        private static readonly ILogger _logger = LogManager.GetLogger(Decode("¥\u0090eE|tuM\u0004u]L-9;+L\"\u0015\r\u001FÑãüöÃÉÝ", ""));
        /// <summary>
        /// Shared by every toolbar instance, together with the flag below, so one timeout serves
        /// all deferred layouts.
        /// </summary>
        private static HashSet<NoteToolbar> _pendingLayouts = new HashSet<NoteToolbar>();
        private static Boolean _pendingLayoutScheduled = false;
        /// <summary>
        /// Static and built by the first AttachParagraphStyleMenu call, so every toolbar shares the
        /// same entries.
        /// </summary>
        private static List<PopupMenuItem> _paragraphStylePopupItems = null;

        /// <summary>
        /// Reads the selection's paragraph and character formats once. From them it sets the
        /// character toggles, the swatches, alignment, list and paragraph style. It then derives
        /// button sensitivity from the editor state, and finally re-checks the AI tools bar. Colors
        /// left empty by the selection show the default swatch.
        /// </summary>
        private void RefreshButtonStates()
        {
            ParagraphFormat paragraph;
            CharacterFormat character;
            Organizer.StyleReader.GetStyles(Organizer.Selection, out paragraph, out character);
            SetToggled(_boldButton, character.IsBold);
            SetToggled(_italicButton, character.IsItalic);
            SetToggled(_underlineButton, character.IsUnderline);
            SetToggled(_strikethroughButton, character.IsStrikethrough);
            SetToggled(_codeButton, character.IsCode);
            SetToggled(_superscriptButton, character.IsSuperscript);
            SetToggled(_subscriptButton, character.IsSubscript);
            if (_textColorButton != null)
            {
                if (character.TextColor != SKColor.Empty)
                {
                    SetColorButtonImage(_textColorButton, UiUtil.ToNoteColor(WidgetHelper.ToColor(character.TextColor)));
                }
                else
                {
                    SetColorButtonImage(_textColorButton, _defaultTextColor);
                }
            }
            if (_highlightColorButton != null)
            {
                if (character.HighlightColor != SKColor.Empty)
                {
                    SetColorButtonImage(_highlightColorButton, UiUtil.ToNoteColor(WidgetHelper.ToColor(character.HighlightColor)));
                }
                else
                {
                    SetColorButtonImage(_highlightColorButton, _defaultHighlightColor);
                }
            }
            // The defaults are read from the theme after the swatches above were drawn, so a theme
            // change shows on the following refresh.
            _defaultTextColor = UiUtil.ToNoteColor(WidgetHelper.ToColor(Organizer.Theme.DefaultTextColor));
            _defaultHighlightColor = UiUtil.ToNoteColor(WidgetHelper.ToColor(Organizer.Theme.DefaultHighlightColor));
            SetToggled(_alignLeftButton, paragraph.IsLeftAligned);
            SetToggled(_alignCenterButton, paragraph.IsCentered);
            SetToggled(_alignRightButton, paragraph.IsRightAligned);
            ListType detectedListType = default;
            // A Bullets result is refined. Inside a table the organizer reports the list type at
            // the selection start; elsewhere it comes from the paragraph style through the list
            // styles. The bullets toggle then covers both bullet and dash lists.
            if (paragraph.ListType == ListType.Bullets)
            {
                if (Document.IsInTable(Organizer.Selection.Start, Organizer.Selection.End))
                {
                    paragraph.ListType = Organizer.GetListTypeAt(Organizer.Selection.Start);
                }
                else
                {
                    ParagraphStyle paragraphStyle = Document.GetParagraphStyle(Organizer.Selection.Start, Organizer.Selection.End, ref detectedListType, false);
                    paragraph.ListType = Organizer.ListStyles.GetListType(paragraphStyle);
                }
            }
            SetToggled(_bulletsButton, paragraph.ListType == ListType.Bullets || paragraph.ListType == ListType.Dashes);
            SetToggled(_numbersButton, paragraph.ListType == ListType.Numbers);
            SetToggled(_checkboxesButton, paragraph.ListType == ListType.Checkboxes);
            // Runs before the sensitivity checks below, which can still disable the paragraph
            // style controls it just enabled.
            String styleName = StyleNames.GetParagraphStyleName(paragraph);
            UpdateParagraphStyle(styleName);
            Boolean canInsert = false;
            Boolean canUseLists = false;
            Boolean canFormat = false;
            // Insert is the strictest condition and adds the table and focus checks. Lists only
            // need an editable note outside generation, lock and comparison. Formatting
            // additionally excludes plain text, markdown source and a focused title. If a lookup
            // throws ArgumentOutOfRangeException, all three flags stay false and the buttons are
            // disabled.
            try
            {
                canInsert = !_editor.IsReadOnly && !_editor.IsGenerating && !_editor.IsLocked && !_editor.IsShowingComparison && !_editor.IsPlainText && !_editor.TextView.IsInsideTable(_editor.TextView.Selection) && !_editor.IsInMarkdownSource && !_editor.IsTitleFocused;
                canUseLists = !_editor.IsReadOnly && !_editor.IsGenerating && !_editor.IsLocked && !_editor.IsShowingComparison;
                canFormat = !_editor.IsReadOnly && !_editor.IsGenerating && !_editor.IsLocked && !_editor.IsShowingComparison && !_editor.IsPlainText && !_editor.IsInMarkdownSource && !_editor.IsTitleFocused;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                _logger.Warn(LogText.Format(String.Concat(Decode("s&& $4\n\u000CR\u001CøäëåèÊÅß\u0098È®¤¸¾Â\u0088\u0084\u0083\u009Bk}`rLN\u0010CQe+6.A\u0001\u0001\u0010\u0012öæóíÉÈÀ\u0095Ú¬¸ñ«º\u0092\u0099\u009D\u0095d*ewpJOUIb+%#*\n\u0002S\täæüÿéÍÝÛÍ¹ýî", "\n=K§y×¼ýÛ"), $"{ex}"), Array.Empty<object>()), 200);
            }
            IconButton[] insertButtons = new IconButton[] { _insertTableButton, _insertImageButton, _insertFileButton, _insertLineButton, _indentButton, _outdentButton, _insertCodeButton, _insertDateButton };
            IconButton[] listButtons = new IconButton[] { _bulletsButton, _numbersButton, _checkboxesButton };
            IconButton[] formatButtons = new IconButton[] { _boldButton, _italicButton, _underlineButton, _codeButton, _subscriptButton, _superscriptButton, _textColorButton, _highlightColorButton, _linkButton, _alignLeftButton, _alignCenterButton, _alignRightButton, _strikethroughButton, _clearFormattingButton };
            foreach (IconButton button in insertButtons)
            {
                if (button != null)
                {
                    button.Sensitive = _editable ? canInsert : false;
                }
            }
            foreach (IconButton button in listButtons)
            {
                if (button != null)
                {
                    button.Sensitive = _editable ? canUseLists : false;
                }
            }
            foreach (IconButton button in formatButtons)
            {
                if (button != null)
                {
                    button.Sensitive = _editable ? canFormat : false;
                }
            }
            // These editor states disable both forms of the paragraph style control. This
            // overrides the Sensitive value that UpdateParagraphStyle set earlier in the same
            // refresh.
            if (_editor.IsShowingComparison || _editor.IsGenerating || _editor.IsLocked || _editor.IsPlainText)
            {
                if (_paragraphStyleMenuButton != null)
                {
                    _paragraphStyleMenuButton.Sensitive = false;
                }
                if (_paragraphStyleButton != null)
                {
                    _paragraphStyleButton.Sensitive = false;
                }
            }
            // The AI tools bar stays only for a selection inside text blocks that is collapsed or
            // starts and ends on the same line. Otherwise it is hidden through the setter, which
            // also shifts the wrapper view back up. Only a bar that stays visible refreshes its
            // command buttons.
            if (AiToolsBarVisible)
            {
                Boolean singleLine = false;
                if (Document.IsTextBlock(Organizer.Selection.Start.Block) && Document.IsTextBlock(Organizer.Selection.End.Block))
                {
                    if (!Organizer.Selection.HasRange)
                    {
                        singleLine = true;
                    }
                    else
                    {
                        int startLine = 0;
                        int endLine = 0;
                        int column = 0;
                        int lineOffset = 0;
                        TextLayoutHelper.GetLineInfo(Document, Organizer.Selection.Start.Block, ref startLine, ref column, ref lineOffset);
                        TextLayoutHelper.GetLineInfo(Document, Organizer.Selection.End.Block, ref endLine, ref lineOffset, ref column);
                        if (startLine == endLine)
                        {
                            singleLine = true;
                        }
                    }
                }
                if (!singleLine)
                {
                    AiToolsBarVisible = false;
                }
                if (AiToolsBarVisible)
                {
                    _aiRewriteButton.UpdateState();
                    _aiShortenButton.UpdateState();
                    _aiExpandButton.UpdateState();
                    _aiFixGrammarButton.UpdateState();
                    _aiTranslateButton.UpdateState();
                }
            }
        }

        /// <summary>
        /// Normal and selected entries use the same menu colors, so the chosen entry is told apart
        /// by its check mark rather than by a highlight.
        /// </summary>
        private class StylePopup : PopupMenuWindow
        {
            public StylePopup(Widget owner, Rectangle bounds, WindowFrame parentWindow, bool modal = false, string title = null, bool closeOnSelect = true, bool autoSize = true) : base(owner, bounds, parentWindow, null, null, modal, title, closeOnSelect, autoSize, false)
            {
                ItemBackgroundColor = Theme.MenuBackground;
                ItemTextColor = Theme.MenuForeground;
                SelectedItemBackgroundColor = Theme.MenuBackground;
                SelectedItemTextColor = Theme.MenuForeground;
            }
        }
    }
}
