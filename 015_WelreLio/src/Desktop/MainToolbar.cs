/*
 * Builds and maintains the editor toolbar as a vertical box: wrapped rows of buttons come first,
 * then the find/replace, table and generation-confirmation panels. The first refresh creates every
 * widget once from six item layouts and records the width each layout requests. Later refreshes
 * pick the layout that fits the available width and pack its widgets into as many rows as needed.
 * Refresh requests come through a debouncer from size or host-layout changes and must run on the
 * UI thread. Organizer format, selection and content events lead to ApplyButtonStates, which reads
 * the format at the selection and sets toggles, sensitivity, colour swatches and the current
 * style.
 */
using System;
using System.Collections.Generic;
using Ixlerio;
using Ixlerio.Editing;
using Ixlerio.Views;
using SkiaSharp;
using WelreLio.Client;
using WelreLio.Client.Graph;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Desktop.Controls;
using WelreLio.Palette;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Children are rebuilt on every refresh in a fixed order: an optional two-pixel spacer on
    /// Windows, the button rows, the find separator and panels, the table separator and panel, the
    /// confirmation separator and panel, and a one-pixel bottom line. The panels are created once
    /// and only have their Visible flag toggled.
    /// </summary>
    public class MainToolbar : VBox
    {
        /// <summary>
        /// Supplies the editor view, the organizer, the current thought and the read-only, locked,
        /// previewing and generating flags that ApplyButtonStates uses to decide button
        /// sensitivity.
        /// </summary>
        private readonly NotesPane _notesPane;
        /// <summary>
        /// Collapses bursts of refresh requests; its callback is RefreshOnUiThread and the bool it
        /// carries is the force flag.
        /// </summary>
        private Debouncer<bool> _refreshDebouncer;
        /// <summary>
        /// Fixed at construction; when false, nearly every widget stays insensitive whatever the
        /// selection allows.
        /// </summary>
        private readonly bool _isEditable;
        private bool _isMoreButtonVisible;
        private const double ShowWordSPacing = 0;
        private const double DefaultWordSpacing = 20;
        private Label _wordCounterLabel;
        /// <summary>
        /// Set as the first step of CreateWidgets so the widgets are built at most once, on the
        /// first refresh that gets past the realization check.
        /// </summary>
        private bool _widgetsCreated;
        /// <summary>
        /// Last colour drawn on the text swatch. ShowColorPicker compares it with the default to
        /// decide whether the picker opens with a selection.
        /// </summary>
        private PaletteColor? _selectedTextColor;
        /// <summary>
        /// Last colour drawn on the highlight swatch, used the same way as the text colour when the
        /// highlight picker opens.
        /// </summary>
        private PaletteColor? _selectedHighlightColor;
        private HBox _findPanel;
        private SearchEntry _findEntry;
        private ToolbarButton _findNextButton;
        private ToolbarButton _findPreviousButton;
        private ToolbarButton _closeFindButton;
        private HBox _replacePanel;
        private SearchEntry _replaceEntry;
        private Button _replaceButton;
        private Button _replaceAllButton;
        private VBox _findSeparator;
        private HBox _tablePanel;
        private ToolbarButton _tableToolButton;
        private ToolbarIconButton _insertColumnButton;
        private ToolbarIconButton _insertRowButton;
        private ToolbarIconButton _deleteRowButton;
        private ToolbarIconButton _deleteColumnButton;
        private ToolbarIconButton _deleteTableButton;
        private VBox _tableSeparator;
        public HBox ConfirmationPanel;
        private VBox _confirmationSeparator;
        private ToolbarTextButton _acceptButton;
        private ToolbarTextButton _rejectButton;
        private ToolbarTextButton _cancelButton;
        /// <summary>
        /// Text of the last search sent to the organizer. Find and Replace compare it with the
        /// entry to decide whether a new search is needed, and CloseFindPanel resets it to null so
        /// the next Find searches again.
        /// </summary>
        private string _lastSearchedText;
        /// <summary>
        /// Cached ancestor host found by GetAvailableWidth. Once it is set, the parent walk and the
        /// LayoutChanged subscription do not happen again.
        /// </summary>
        private ToolbarHost _host;
        /// <summary>
        /// The direct child of the host on the path up from this toolbar; its allocation is the
        /// width the rows may use.
        /// </summary>
        private Widget _hostChild;
        /// <summary>
        /// Stays false until the first full refresh finishes. Until then, a refresh with an
        /// unrealized parent is deferred through QueueRefresh.
        /// </summary>
        private bool _hasBeenLaidOut;
        /// <summary>
        /// Width used by the last layout pass; an unforced refresh at the same width returns early.
        /// </summary>
        private double _lastWidth;
        /// <summary>
        /// Makes RegisterStyles run only once, even though several layouts can contain a style
        /// drop-down.
        /// </summary>
        private bool _stylesRegistered;
        /// <summary>
        /// Style name of the paragraph at the selection, set by ApplyCurrentStyle and used to check
        /// the matching entry in the style menu.
        /// </summary>
        private string _currentStyleName;
        /// <summary>
        /// Only one picker at a time: ShowColorPicker returns while this one is open.
        /// </summary>
        private ColorPickerWindow _colorPicker;
        /// <summary>
        /// Only one link window at a time, guarded the same way as the colour picker.
        /// </summary>
        private LinkWindow _linkWindow;
        private const double FlashDurationMs = 250;
        private const double MinimalDistanceBetweenPanelButtonsToAvoid = 10;
        private const double IconButtonWidth = 25;
        /// <summary>
        /// Timer that drives the confirmation-panel flash. It is created per flash and released by
        /// StopFlash.
        /// </summary>
        private System.Timers.Timer _flashTimer;
        /// <summary>
        /// Tick index inside one pulse, from 0 up to IconButtonWidth (25); reset to 0 after each
        /// pulse and on stop.
        /// </summary>
        private int _flashStep;
        /// <summary>
        /// Panel background captured when a flash starts. Each tick blends from it and StopFlash
        /// restores it.
        /// </summary>
        private Color _flashOriginalColor;
        private const int FlashRepeatCount = 3;
        /// <summary>
        /// Pulses still to play, starting at FlashRepeatCount (3); the flash stops when this
        /// reaches zero.
        /// </summary>
        private int _flashRemaining;

        /// <summary>
        /// Every organizer access goes through the notes pane's view, so these properties need the
        /// pane's view to exist when they are read.
        /// </summary>
        private IIxlerioWrapperView IxlerioView => _notesPane.IxlerioView;

        public IIxlerioOrganizer Organizer => IxlerioView.Organizer;

        public OrganizerWrapper OrganizerWrapper => Organizer.OrganizerWrapper;

        /// <summary>
        /// Debounce delay in milliseconds: 50 on Windows and 500 on other platforms.
        /// </summary>
        private readonly int _refreshDelay = Platform.IsWindows ? 50 : 500;

        /// <summary>
        /// Command name to paragraph style name. Filled from item StyleName values and from
        /// RegisterStyles, and read by ApplyCurrentStyle to mark the active style button.
        /// </summary>
        private Dictionary<string, string> _commandStyles = new Dictionary<string, string>();
        /// <summary>
        /// The HBox rows built by the last refresh; they are cleared and rebuilt on every layout
        /// pass.
        /// </summary>
        private List<HBox> _rowsPanel = new List<HBox>();
        /// <summary>
        /// Sub-items of the last MoreDropDown item met in CreateWidgets, exposed for callers that
        /// build the same menu elsewhere.
        /// </summary>
        public List<ToolbarItem> MoreMenuItems = new List<ToolbarItem>();
        public List<ToolbarItem> InsertMenuItems = new List<ToolbarItem>();
        /// <summary>
        /// One widget list per layout, in the order of the layouts array. The last list is the
        /// alternate layout that RefreshTabPanel uses outside rich-text mode.
        /// </summary>
        private readonly List<List<Widget>> _rowsPossibleWidgets = new List<List<Widget>>();
        /// <summary>
        /// Parallel to _rowsPossibleWidgets: the estimated width each layout requests when it is
        /// laid out on a single row.
        /// </summary>
        private readonly List<double> _totalWidgetWidthForRows = new List<double>();
        /// <summary>
        /// Command name to widget, the lookup behind FindButton and the named button properties. A
        /// later item with the same command name replaces the earlier entry.
        /// </summary>
        private readonly Dictionary<string, Widget> _mapTagNameWidgets = new Dictionary<string, Widget>();
        /// <summary>
        /// Fallback swatch colours until ApplyButtonStates replaces them with the organizer theme's
        /// text and highlight colours.
        /// </summary>
        private PaletteColor _defaultTextColor = PaletteColor.Black;
        private PaletteColor _defaultHighlightColor = PaletteColor.Yellow;
        /// <summary>
        /// Snapshot of the global generation-pending flag taken at construction. The confirmation
        /// handlers restore the flag from it before applying their own change.
        /// </summary>
        public bool GenerationPendingBackup = AppState.Toolbar.IsGenerationPending;

        /// <summary>
        /// Widgets are not created here. They are built lazily on the first refresh, which happens
        /// after BoundsChanged fires through the debouncer.
        /// </summary>
        public MainToolbar(NotesPane notesPane, bool isReadOnly)
        {
            _notesPane = notesPane;
            _isEditable = !isReadOnly;
            Spacing = 0;
            BoundsChanged += OnBoundsChanged;
            // These three organizer subscriptions are the ones Dispose removes; the toolbar's own
            // BoundsChanged and ButtonPressed handlers are left attached.
            Organizer.FormatChanged += OnFormatChanged;
            OrganizerWrapper.SelectionChanged += OnSelectionChanged;
            OrganizerWrapper.ContentChanged += OnContentChanged;
            // The debouncer is created after the event hookups, but a bounds change can only reach
            // RequestRefresh once this constructor has returned.
            _refreshDebouncer = new Debouncer<bool>(_refreshDelay, RefreshOnUiThread, false);
            ButtonPressed += OnButtonPressed;
        }

        /// <summary>
        /// A double press on the toolbar background maximizes or restores the active main window,
        /// as a title bar does; nothing happens when no main window is active.
        /// </summary>
        private void OnButtonPressed(object sender, ButtonEventArgs e)
        {
            if (e.MultiplePress == 2 && MainWindow.Active != null)
            {
                MainWindow.Active.ToggleMaximized();
            }
        }

        /// <summary>
        /// Detaches from the organizer and its wrapper so they no longer hold this toolbar and keep
        /// calling it after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Organizer.FormatChanged -= OnFormatChanged;
            OrganizerWrapper.SelectionChanged -= OnSelectionChanged;
            OrganizerWrapper.ContentChanged -= OnContentChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// A content change refreshes the same state as a selection change: button states and the
        /// word and character counts.
        /// </summary>
        private void OnContentChanged(object sender, EventArgs e)
        {
            OnSelectionChanged(null, null);
        }

        /// <summary>
        /// Reverses a per-character XOR: each character is XORed with (s + 7·i) mod 255, where s is
        /// the sum of the first four key characters and i is the character index. The mask depends
        /// only on the key and the position, so applying it twice with the same key gives back the
        /// input.
        /// </summary>
        private static string Decode(string cipherText, string key)
        {
            // The four key characters are added as integers and the sum is cast to char, so it
            // wraps modulo 65536 before it is used as the base offset.
            var offset = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = cipherText.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                // Each index adds 7 to the mask before the modulo. For s = 300 and i = 2, the mask
                // is (300 + 14) mod 255 = 59.
                chars[i] = (char)(chars[i] ^ ((offset + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Marshals to the UI thread because organizer events may arrive on other threads, then
        /// refreshes button states and the counter label.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Application.Invoke(() =>
            {
                UpdateButtonStates();
                // The label exists only after CreateWidgets has met a Counter item, so selection
                // events that arrive before the first layout only update the buttons.
                if (_wordCounterLabel == null)
                {
                    return;
                }

                // With a selection, the label shows the selected word count and the tooltip shows
                // the note's total words. Without one, the label shows the total words and the
                // tooltip shows the character count.
                if (Organizer.HasSelection)
                {
                    _wordCounterLabel.Text = GetSelectedWordCountText();
                    _wordCounterLabel.TooltipText = GetWordCountText();
                    return;
                }

                _wordCounterLabel.Text = GetWordCountText();
                _wordCounterLabel.TooltipText = GetCharacterCountText();
            }, true);
        }

        /// <summary>
        /// Counts are read from the wrapper for the pane's current thought.
        /// </summary>
        private string GetWordCountText()
        {
            // Any count other than exactly one, including zero, goes to the branch that passes 1
            // and the count formatted as a string; a count of one passes 0 and no value.
            if (OrganizerWrapper.GetWordCount(_notesPane.CurrentThought) != 1)
            {
                return Localizer.GetText(Decode("", "¢ë¼\u0088û"), 1, new[] { OrganizerWrapper.GetWordCount(_notesPane.CurrentThought).ToString(Decode("f\u001F", "Ð\u009F`WÂmrøfõ&ç")) });
            }
            return Localizer.GetText(Decode("ÜöÔÂÝðØª¾¾ªñ±\u0082\u0086\u009FTec|l", "\u0088eYK¤¢¡"), 0, false);
        }

        /// <summary>
        /// Same branching as the word count, applied to the character count of the current thought.
        /// </summary>
        private string GetCharacterCountText()
        {
            if (OrganizerWrapper.GetCharacterCount(_notesPane.CurrentThought) != 1)
            {
                return Localizer.GetText(Decode("´m}ud[AEGU3f\u000C><\u0016\n\u0011\råõÍýýÑËÒÌÚ´¾", "ê(É\u001E°'aë"), 1, new[] { OrganizerWrapper.GetCharacterCount(_notesPane.CurrentThought).ToString(Decode("n\u0017", "")) });
            }
            return Localizer.GetText(Decode("", "\u008F°IÈ@K8³"), 0, false);
        }

        /// <summary>
        /// Same branching again, using the organizer's count of selected words.
        /// </summary>
        private string GetSelectedWordCountText()
        {
            if (Organizer.SelectedWordCount != 1)
            {
                return Localizer.GetText(Decode("", "»°±±]L\u0095¬"), 1, new[] { Organizer.SelectedWordCount.ToString(Decode("X-", "µ2QÜÒ\u0099ùb9")) });
            }
            return Localizer.GetText(Decode("", "Ì%ÖüSê4\u007F"), 0, false);
        }

        /// <summary>
        /// Null-tolerant setter, because any named button may be absent from the layouts in use.
        /// </summary>
        private void SetActive(ToolbarButton button, bool value)
        {
            if (button == null)
            {
                return;
            }
            button.IsActive = value;
        }

        /// <summary>
        /// Reports whether one character attribute is set at the selection. An invalid selection
        /// start gives false before the format inspector is asked.
        /// </summary>
        internal bool IsFormatActive(FormatAttribute attribute)
        {
            if (Organizer.Selection.Start == TextPosition.Invalid)
            {
                return false;
            }

            Organizer.FormatInspector.GetFormat(Organizer.Selection, out ParagraphFormat paragraphFormat, out CharacterFormat characterFormat);

            switch (attribute)
            {
                case FormatAttribute.Bold:
                    return characterFormat.IsBold;
                case FormatAttribute.Italic:
                    return characterFormat.IsItalic;
                case FormatAttribute.Underline:
                    return characterFormat.IsUnderline;
                case FormatAttribute.Code:
                    return characterFormat.IsCode;
                case FormatAttribute.Strikethrough:
                    return characterFormat.IsStrikethrough;
                case FormatAttribute.Subscript:
                    return characterFormat.IsSubscript;
                case FormatAttribute.Superscript:
                    return characterFormat.IsSuperscript;
                // Attributes outside the seven handled ones throw, so adding a FormatAttribute
                // value needs a case here.
                default:
                    throw new Exception(string.Concat(Decode("[{y[ZT[K#)t=\u000E\u0008\u0017#\u0007õé³", "4o$FP`:"), $"{attribute}"));
            }
        }

        /// <summary>
        /// Posts ApplyButtonStates to the UI thread, so this can be called from any thread.
        /// </summary>
        public void UpdateButtonStates()
        {
            Application.Invoke(ApplyButtonStates, true);
        }

        private void OnFormatChanged(object sender, FormatChangedEventArgs e)
        {
            UpdateButtonStates();
        }

        /// <summary>
        /// Shows or hides the More drop-down.
        /// </summary>
        public bool IsMoreButtonVisible
        {
            get => _isMoreButtonVisible;
            set
            {
                // The value is stored even when the button does not exist yet; CreateWidgets
                // applies it when the More button is built.
                _isMoreButtonVisible = value;
                if (MoreButton != null)
                {
                    MoreButton.Visible = _isMoreButtonVisible;
                }
            }
        }

        /// <summary>
        /// Every size change requests an unforced refresh; it lays out again only when the
        /// available width actually differs from _lastWidth.
        /// </summary>
        private void OnBoundsChanged(object sender, EventArgs e)
        {
            RequestRefresh(false);
        }

        /// <summary>
        /// Assigned in CreateWidgets from the MoreDropDown item. With several such items, the one
        /// met last is kept.
        /// </summary>
        public ToolbarDropDownButton MoreButton { get; private set; }

        public ToolbarDropDownButton InsertButton { get; private set; }

        /// <summary>
        /// Walks the six layouts in order. For each item it reuses or creates a widget, adds it to
        /// that layout's list and adds its estimated width to the layout's total. It then builds
        /// the find, replace, confirmation and table panels and hooks up their handlers. Widgets
        /// with the same key are shared between layouts, so one widget can sit in several lists.
        /// That is why RefreshTabPanel detaches each widget before packing it.
        /// </summary>
        private void CreateWidgets()
        {
            _widgetsCreated = true;
            // On macOS buttons get a 5-pixel top margin; elsewhere they get none.
            var topMargin = Platform.IsMacOS ? 5 : 0;
            // The index order matters: RefreshTabPanel treats lower indexes as wider layouts to
            // try first, and the last entry as the alternate layout for non-rich-text editing.
            var layouts = new IReadOnlyCollection<ToolbarItem>[]
            {
                ToolbarLayouts.Layout1, ToolbarLayouts.Layout2, ToolbarLayouts.Layout3,
                ToolbarLayouts.Layout4, ToolbarLayouts.Layout5, ToolbarLayouts.AlternateLayout
            };
            var createdWidgets = new Dictionary<string, Widget>();

            for (var rowIndex = 0; rowIndex < layouts.Length; rowIndex++)
            {
                var items = layouts[rowIndex];
                // Adds one list per layout, so _rowsPossibleWidgets[rowIndex] always lines up with
                // the layout being read.
                _rowsPossibleWidgets.Add(new List<Widget>());

                // width requested by the widgets of this row
                var rowWidth = 0d;

                foreach (var item in items)
                {
                    // The key starts as the item kind's name. For kinds other than the two
                    // excluded by the comparison, the command name, or failing that a non-empty
                    // parameter, is appended with a separator, so two buttons of the same kind get
                    // different keys.
                    var key = item.Kind.ToString() ?? "";
                    if (key != Decode("", "") && key != Decode("ùÄÚò££¡", "rºl\u0011D\u001B3\u0004èd;%f"))
                    {
                        if (item.Command != null && item.Command.Name != null)
                        {
                            key = key + Decode("²", "}\u009FáîKV#") + item.Command.Name;
                        }
                        else if (item.Parameter != "")
                        {
                            key = key + Decode("Å", "aD\nê\u009F,²Ç") + item.Parameter;
                        }
                    }

                    // Button, Toggle and Command items share one path and one cache entry per key.
                    if (item.Kind == ToolbarItemKind.Button || item.Kind == ToolbarItemKind.Toggle || item.Kind == ToolbarItemKind.Command)
                    {
                        Widget widget = null;
                        // A key met in an earlier layout returns the widget already built, so its
                        // margins and mappings are not set up again.
                        if (createdWidgets.ContainsKey(key))
                        {
                            widget = createdWidgets[key];
                        }
                        else
                        {
                            var wrapper = new TabButtonWrapper(item);
                            widget = wrapper.Widget;
                            createdWidgets[key] = widget;
                            if (item.Command != null && item.Command.Name != null)
                            {
                                // Only new command widgets are mapped by command name, and only
                                // those with a non-empty StyleName register a paragraph style.
                                _mapTagNameWidgets[item.Command.Name] = widget;
                                var styleName = item.StyleName;
                                if (styleName != null && styleName != "")
                                {
                                    var commandName = item.Command.Name;
                                    _commandStyles[commandName] = styleName;
                                }
                            }
                            widget.Margin = 1;
                            widget.MarginTop = topMargin;
                        }

                        // The command whose name comes from this Decode call stays sensitive even
                        // in a read-only toolbar; every other command follows _isEditable.
                        if (item.Command?.Name == Decode("", "Ï\u0092x\rþ\r¤Õ2ÜÙ"))
                        {
                            widget.Sensitive = true;
                        }
                        else
                        {
                            widget.Sensitive = _isEditable;
                        }

                        // The estimate uses WidthRequest plus the side margins. A widget without
                        // an explicit width request adds little, so a layout's total can be
                        // smaller than its real width.
                        _rowsPossibleWidgets[rowIndex].Add(widget);
                        var widgetWidth = widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                        rowWidth += widgetWidth;
                    }
                    else if (item.Kind == ToolbarItemKind.Symbol)
                    {
                        // Symbol items are not cached: each occurrence gets its own wrapper and
                        // widget.
                        var wrapper = new TabButtonWrapper(item);
                        var widget = wrapper.Widget;
                        widget.Margin = 1;
                        widget.MarginTop = topMargin;
                        _rowsPossibleWidgets[rowIndex].Add(widget);
                        var widgetWidth = widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                        rowWidth += widgetWidth;
                    }
                    else if (item.Kind == ToolbarItemKind.Separator)
                    {
                        // Separators are new for each occurrence and count as 3 pixels in the
                        // layout total.
                        _rowsPossibleWidgets[rowIndex].Add(new ToolbarSeparator
                        {
                            MarginTop = Platform.IsMacOS ? 4 : 0,
                            MarginBottom = 2
                        });
                        // A fixed estimate; the separator's real preferred width is measured only
                        // when rows are packed.
                        var separatorWidth = 3d;
                        rowWidth += separatorWidth;
                    }
                    else if (item.Kind == ToolbarItemKind.StyleDropDown)
                    {
                        // The style drop-down is 150 pixels wide. Its label and tooltip come from
                        // localized text built with the item's parameter.
                        ToolbarDropDownButton styleDropDown;
                        if (createdWidgets.ContainsKey(key))
                        {
                            styleDropDown = createdWidgets[key] as ToolbarDropDownButton;
                        }
                        else
                        {
                            var tooltip = string.Format(Decode("¬hbLg}JD\u001F|Z5& 4\u0012G9\u001A\u001Fâéà´ïÇÛÓÎê°â¤Î\u0097\u0080\u0092", "Ä\u009AÉÏ\u00101"), item.Parameter);
                            styleDropDown = new ToolbarDropDownButton(Localizer.GetText(Decode("Chcx}MN\u001F", "ð?òÜ?") + item.Parameter, 0, false), tooltip, 24, true)
                            {
                                WidthRequest = 150,
                                MarginTop = Platform.IsMacOS ? 6 : 2,
                                MarginBottom = Platform.IsMacOS ? 2 : 4
                            };
                            createdWidgets[key] = styleDropDown;
                            // Maps the drop-down under its command name so the StyleDropDown
                            // property can find it, registers the style sub-items once, and
                            // attaches the shared style menu.
                            _mapTagNameWidgets[item.Command.Name] = styleDropDown;
                            RegisterStyles(item.SubItems);
                            if (item.SubItems != null)
                            {
                                AttachStyleMenu(styleDropDown, item.SubItems);
                            }
                        }

                        styleDropDown.Sensitive = _isEditable;
                        _rowsPossibleWidgets[rowIndex].Add(styleDropDown);
                        var explicitWidth = 150d;
                        rowWidth += explicitWidth;
                    }
                    else if (item.Kind == ToolbarItemKind.MoreDropDown)
                    {
                        // Whether it is reused or new, the More button records its sub-items and
                        // editability on every occurrence, and its width counts as 70.
                        if (createdWidgets.ContainsKey(key))
                        {
                            MoreButton = createdWidgets[key] as ToolbarDropDownButton;
                        }
                        else
                        {
                            var tooltip = string.Format(Decode("", "ü\u000C\"\u00ADð"));
                            MoreButton = new ToolbarDropDownButton(Localizer.GetText(Decode("ËàûðÅÅÖ\u0097", "®5ÐÓcc\u0090£çd") + item.Parameter, 0, false), tooltip, 24, true)
                            {
                                WidthRequest = 70,
                                MarginTop = Platform.IsMacOS ? 5 : 2,
                                MarginBottom = Platform.IsMacOS ? 1 : 4
                            };
                            createdWidgets[key] = MoreButton;
                            _mapTagNameWidgets[item.Command.Name] = MoreButton;
                            if (item.SubItems != null)
                            {
                                var menuTooltip = Localizer.GetText(Decode("", ""), 1, false);
                                AttachItemsMenu(MoreButton, item.SubItems, menuTooltip);
                            }
                        }

                        MoreMenuItems = item.SubItems;
                        MoreButton.Sensitive = _isEditable;
                        _rowsPossibleWidgets[rowIndex].Add(MoreButton);
                        var explicitWidth = 70d;
                        // Applies the visibility stored through IsMoreButtonVisible, which may
                        // have been set before this widget existed.
                        MoreButton.Visible = _isMoreButtonVisible;
                        rowWidth += explicitWidth;
                    }
                    else if (item.Kind == ToolbarItemKind.InsertDropDown)
                    {
                        // Built the same way as the More button, 65 pixels wide; InsertMenuItems
                        // is taken from each occurrence's sub-items.
                        if (createdWidgets.ContainsKey(key))
                        {
                            InsertButton = createdWidgets[key] as ToolbarDropDownButton;
                        }
                        else
                        {
                            var tooltip = string.Format(Decode("", ""));
                            InsertButton = new ToolbarDropDownButton(Localizer.GetText(Decode("ü©\u00A0¹º\u008C\u008DÞ", "©ÆjäBt\u008B") + item.Parameter, 0, false), tooltip, 24, true)
                            {
                                WidthRequest = 65,
                                MarginTop = Platform.IsMacOS ? 5 : 2,
                                MarginBottom = Platform.IsMacOS ? 1 : 4
                            };
                            createdWidgets[key] = InsertButton;
                            _mapTagNameWidgets[item.Command.Name] = InsertButton;
                            if (item.SubItems != null)
                            {
                                var menuTooltip = Localizer.GetText(Decode("", "\"×ü\u0081w"), 1, false);
                                AttachItemsMenu(InsertButton, item.SubItems, menuTooltip);
                            }
                        }

                        InsertMenuItems = item.SubItems;
                        InsertButton.Sensitive = _isEditable;
                        _rowsPossibleWidgets[rowIndex].Add(InsertButton);
                        var explicitWidth = 65d;
                        rowWidth += explicitWidth;
                    }
                    else if (item.Kind == ToolbarItemKind.Counter)
                    {
                        // Only one counter label exists in practice: a reused key returns the
                        // cached one. It is right-aligned with a 5-pixel right margin and counts
                        // as 55 in the layout total.
                        if (createdWidgets.ContainsKey(key))
                        {
                            _wordCounterLabel = createdWidgets[key] as Label;
                        }
                        else
                        {
                            _wordCounterLabel = new ToolbarLabel("");
                            _wordCounterLabel.MarginRight = 5;
                            _wordCounterLabel.TextAlignment = Alignment.End;
                            _wordCounterLabel.TextColor = BrainColors.DarkTextColor;
                            createdWidgets[key] = _wordCounterLabel;
                        }

                        _rowsPossibleWidgets[rowIndex].Add(_wordCounterLabel);
                        var counterWidth = 55d;
                        rowWidth += counterWidth;
                    }
                }

                // Stores the total for this layout at the same index as its widget list.
                _totalWidgetWidthForRows.Add(rowWidth);
            }

            // Find panel
            _findPanel = new HBox { Spacing = 0, Visible = false };
            // The find panel has an expanding search entry, then previous, next and close buttons,
            // packed in that order and hidden until ShowFindPanel.
            _findEntry = new SearchEntry(EditorMode.PlainText, true, false, true)
            {
                MarginTop = Platform.IsMacOS ? 5 : 2,
                MarginBottom = Platform.IsMacOS ? 2 : 0,
                MarginLeft = 5,
                MarginRight = 2,
                PlaceholderText = Localizer.GetText(Decode("ÞøêÀßöÞ¨¼\u00A0¤ó¢\u0082\u009C\u009D", "ë\u0081ä>ÌÐD`»Û7ä¡:s"), 0, false)
            };
            _findNextButton = new ToolbarButton(Decode("ùÜÞ\u0080»±¾°Ë¨\u0096\u0089i}\u007Fg0lAR]$;a\u00182\u0010\u000E\u0001WÎèúðï\u008DäÔÀËè½º¼", "´ª\u0011=\u0081ÓS"), Decode("e]M%4\u000B15\u0017\u0005\u0003V1ãõà", "ü\u0089k9B¢"))
            {
                MarginTop = Platform.IsMacOS ? 2 : 0
            };
            _findPreviousButton = new ToolbarButton(Decode("", ""), Decode("", "I./\u0088åRVXäÒ\u0019"))
            {
                MarginTop = Platform.IsMacOS ? 2 : 0
            };
            _closeFindButton = new ToolbarButton(Decode("\u00ADimMd|ME\u001C}%4%!3\u0013D8\u0015\u001EáèçµìÆÄÒÍë\u0082¼®\u0084\u009BÁ²\u0092ki=jOO", ""), Decode("6\u0010òèçÞÆÀÄØÌë\u0088¼´\u0084", "ß«\u0006æÓ©ùß¹,C\u0006YÌ"))
            {
                MarginRight = 2,
                MarginTop = Platform.IsMacOS ? 2 : 0
            };
            // Only the entry expands, so the buttons keep their natural width at the right end.
            _findPanel.PackStart(_findEntry, true);
            _findPanel.PackStart(_findPreviousButton);
            _findPanel.PackStart(_findNextButton);
            _findPanel.PackStart(_closeFindButton);

            // Replace panel
            _replacePanel = new HBox { Spacing = 0, Visible = false };
            _replaceEntry = new SearchEntry(EditorMode.PlainText, true, false, true)
            {
                MarginTop = Platform.IsMacOS ? 5 : 2,
                MarginLeft = 5,
                MarginRight = 2
            };
            _replaceEntry.PlaceholderText = Localizer.GetText(Decode("ÀúèÆÙôÜÖ²¢¦õ°\u008C\u0080\u009B\u009Feh", "T±~\nXÑ¡\u00A0È¤É"), 0, false);
            _replaceButton = CreateTextButton(Localizer.GetText(Decode("aYI!8\u0017=\t\u0013\u0001\u0007RÑïáôþÅÈ", "ÙxL\u0090Ú\u0016Qvê"), 0, false));
            _replaceAllButton = CreateTextButton(Localizer.GetText(Decode("", "½ÀË\u0093¤\u009C°>ïð"), 0, false));
            _replacePanel.PackStart(_replaceEntry, true);
            _replacePanel.PackStart(_replaceButton);
            _replacePanel.PackStart(_replaceAllButton);

            // A one-pixel line above the find panel; it is shown and hidden together with the find
            // and replace panels.
            _findSeparator = new VBox { BackgroundColor = BrainColors.SeparationLineColor, HeightRequest = 1, Visible = false };

            // Next and previous both go through Find with a direction; close resets the search and
            // returns focus to the editor.
            _closeFindButton.Pressed += (sender, e) =>
            {
                CloseFindPanel();
            };
            _findNextButton.Pressed += (sender, e) =>
            {
                Find(true);
            };
            _findPreviousButton.Pressed += (sender, e) =>
            {
                Find(false);
            };
            _replaceButton.Clicked += (sender, e) =>
            {
                Replace(true);
            };
            _replaceAllButton.Clicked += (sender, e) =>
            {
                // Replace All first makes sure the organizer has a current search for the entry
                // text: it runs Find when nothing is selected or the text has changed since the
                // last search. It then replaces every match with the replace entry's text.
                if (!Organizer.HasSelection || _lastSearchedText != _findEntry.Text)
                {
                    Find(true);
                }
                Organizer.ReplaceAll(_replaceEntry.Text);
            };

            // Enter or keypad Enter moves to the next match and Escape closes the panel; both mark
            // the key as handled so the entry does not process it too.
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
                    CloseFindPanel();
                    e.Handled = true;
                }
            };

            // In the replace entry, Enter runs a forward Replace and Escape closes both panels.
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
                    CloseFindPanel();
                    e.Handled = true;
                }
            };

            // Confirmation panel
            ConfirmationPanel = new HBox
            {
                BackgroundColor = BrainColors.SystemButtonsPanelColor,
                HeightRequest = Platform.IsWindows ? 30 : 45,
                Visible = false
            };

            // The two expanding spacers on either side keep the confirmation content centred in
            // the panel.
            var leftSpacer = new HBox { ExpandHorizontal = true };
            var rightSpacer = new HBox { ExpandHorizontal = true };

            // MinimalDistanceBetweenPanelButtonsToAvoid (10) serves here as the gap between the
            // label, the combo box and the three buttons.
            var confirmationContent = new HBox
            {
                Spacing = MinimalDistanceBetweenPanelButtonsToAvoid,
                MarginTop = Platform.IsWindows ? 0 : 2,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center,
                ExpandHorizontal = true
            };
            // Localized prompt with a suffix from Decode appended; on non-Windows platforms it is
            // lifted by a 5-pixel bottom margin.
            var confirmationLabel = new ToolbarLabel(Localizer.GetText(Decode("\u000B#'?\u0012F.\u001F)ìäçþÈÓéÐÒ¦¸°¬¶\u0089\u0083·\u0094mlxjrbDUW-.~\u00017\0\u001B", "íÖ\u0098ç¥K¾\u0017Ü"), 0, false) + Decode("H", ""));
            confirmationLabel.MarginBottom = Platform.IsWindows ? 0 : 5;
            var versionComboBox = new ToolbarComboBox
            {
                MarginTop = 5,
                MarginBottom = 5,
                MarginRight = 24,
                WidthRequest = 92,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };

            // The three entries select the content version to show: index 0 shows the original
            // content, 1 the generated content, and 2 a comparison.
            versionComboBox.Items.Add(Localizer.GetText(Decode("!\u0019\táø¼ØÉóÆÚÉ¤¢¥\u009Fº\u0088\u0088\u0086\u009Awc~v\\ICRR0$\u0014>?\t\u0003\u0014TÎúæñôÊÊÞ", ""), 0, false));
            versionComboBox.Items.Add(Localizer.GetText(Decode("ÞøêÀß\u009Dû¨\u009C§¹¨\u0083\u0083\u0086¾dfjd|PB]W\u0003( 35\u0011\u00075\u0011\u001EêâóµìÌÇ", ""), 0, false));
            versionComboBox.Items.Add(Localizer.GetText(Decode("", ""), 0, false));
            // The generated version is selected by default. The three buttons set the combo back
            // to this index after each choice.
            versionComboBox.SelectedIndex = 1;

            // Switches the editor between the original, generated and compared content while the
            // confirmation panel is showing.
            versionComboBox.SelectionChanged += (sender, e) =>
            {
                // The buttons set the index back to 1 after hiding the panel, so this guard stops
                // that change from loading the generated content again.
                if (!IsConfirmationPanelVisible)
                {
                    return;
                }

                _acceptButton.Sensitive = true;
                _rejectButton.Sensitive = true;
                _cancelButton.Sensitive = true;
                // Resets the global pending flag from the backup before each choice, so a flag set
                // by the comparison view does not carry over to another choice.
                AppState.Toolbar.IsGenerationPending = GenerationPendingBackup;

                switch (versionComboBox.SelectedIndex)
                {
                    // Accepting is disabled while the original is shown; any other index enables
                    // it again, because all three buttons are first made sensitive above.
                    case 0:
                        OrganizerWrapper.ShowContentVersion(_notesPane.CurrentThought, _notesPane.OriginalContent);
                        _acceptButton.Sensitive = false;
                        break;
                    case 1:
                    default:
                        OrganizerWrapper.ShowContentVersion(_notesPane.CurrentThought, _notesPane.GeneratedContent);
                        break;
                    // The comparison view marks generation as pending and switches the organizer
                    // into comparing mode.
                    case 2:
                        OrganizerWrapper.ShowContentVersion(_notesPane.CurrentThought, _notesPane.ComparedContent);
                        AppState.Toolbar.IsGenerationPending = true;
                        Organizer.IsComparing = true;
                        break;
                }

                // Syncs the generation toggle with the pending flag just changed; the toggle is
                // active when nothing is pending.
                UpdateGenerationButton();
            };

            _acceptButton = new ToolbarTextButton(Localizer.GetText(Decode("", "\u0018®§ºûC¤j"), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = Platform.IsWindows ? 60 : 80,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Accept restores the pending flag, shows the generated content and finishes
            // generation for the current thought. It then hides the panel and clears the pending
            // and running generation state.
            _acceptButton.Clicked += (sender, e) =>
            {
                AppState.Toolbar.IsGenerationPending = GenerationPendingBackup;
                UpdateGenerationButton();
                OrganizerWrapper.ShowContentVersion(_notesPane.CurrentThought, _notesPane.GeneratedContent);
                OrganizerWrapper.FinishGeneration(_notesPane.CurrentThought, true);
                _notesPane.SetGenerating(false);
                IsConfirmationPanelVisible = false;
                ToolbarLayouts.PendingGeneration = null;
                Organizer.IsGenerationPending = false;
                ToolbarLayouts.IsNoteGenerationPendingConfirmation = false;
                Organizer.IsGenerationRunning = false;
                // Setting the index back to 1 runs after the panel is hidden, so the
                // SelectionChanged handler returns early.
                versionComboBox.SelectedIndex = 1;
            };

            _rejectButton = new ToolbarTextButton(Localizer.GetText(Decode("", "0Ø;N\u0085dþ\u009D=TÊé"), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = Platform.IsWindows ? 60 : 80,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Reject goes back to the original content and also removes the generated version from
            // the organizer.
            _rejectButton.Clicked += (sender, e) =>
            {
                AppState.Toolbar.IsGenerationPending = GenerationPendingBackup;
                UpdateGenerationButton();
                OrganizerWrapper.ShowContentVersion(_notesPane.CurrentThought, _notesPane.OriginalContent);
                OrganizerWrapper.FinishGeneration(_notesPane.CurrentThought, true);
                Organizer.RemoveVersion(_notesPane.GeneratedVersionId, false);
                _notesPane.SetGenerating(false);
                IsConfirmationPanelVisible = false;
                ToolbarLayouts.PendingGeneration = null;
                Organizer.IsGenerationPending = false;
                ToolbarLayouts.IsNoteGenerationPendingConfirmation = false;
                Organizer.IsGenerationRunning = false;
                AppState.NeedsRefresh = true;
                // Raises the global refresh flag and queues a note reload so the note is loaded
                // again after its generated version has been removed.
                ToolbarLayouts.CommandQueue.Enqueue(new ToolbarCommand(ToolbarCommandKind.ReloadNote));
                versionComboBox.SelectedIndex = 1;
            };

            _cancelButton = new ToolbarTextButton(Localizer.GetText(Decode("", "æ.§×g\t\u009F"), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = Platform.IsWindows ? 60 : 80,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Cancel shows the original content and finishes generation like Reject, but keeps the
            // generated version and does not queue a reload.
            _cancelButton.Clicked += (sender, e) =>
            {
                AppState.Toolbar.IsGenerationPending = GenerationPendingBackup;
                UpdateGenerationButton();
                OrganizerWrapper.ShowContentVersion(_notesPane.CurrentThought, _notesPane.OriginalContent);
                OrganizerWrapper.FinishGeneration(_notesPane.CurrentThought, true);
                _notesPane.SetGenerating(false);
                IsConfirmationPanelVisible = false;
                ToolbarLayouts.PendingGeneration = null;
                Organizer.IsGenerationPending = false;
                ToolbarLayouts.IsNoteGenerationPendingConfirmation = false;
                Organizer.IsGenerationRunning = false;
                versionComboBox.SelectedIndex = 1;
            };

            // The content row holds the spacer, label, version combo, the accept, reject and
            // cancel buttons, and the closing spacer, in that order.
            confirmationContent.PackStart(leftSpacer, true, true);
            confirmationContent.PackStart(confirmationLabel);
            confirmationContent.PackStart(versionComboBox);
            confirmationContent.PackStart(_acceptButton);
            confirmationContent.PackStart(_rejectButton);
            confirmationContent.PackStart(_cancelButton);
            confirmationContent.PackStart(rightSpacer, true, true);

            // The content box fills and expands in the panel, so its centring placement applies to
            // the whole width.
            ConfirmationPanel.PackStart(confirmationContent, true, true);

            // One pixel high; IsConfirmationPanelVisible adds this height to the editor view
            // shift.
            _confirmationSeparator = new VBox { BackgroundColor = BrainColors.SeparationLineColor, HeightRequest = 1, Visible = false };

            // Table panel
            _tablePanel = new HBox { Spacing = 1, HeightRequest = 30, Visible = false, MarginLeft = 5, MarginRight = 2 };
            // The table panel shows a label, a table tool button, a separator, the row and column
            // insert and delete buttons, another separator and the delete-table button, all 25
            // pixels wide.
            var tableLabel = new ToolbarLabel(Localizer.GetText(Decode("VpRHG~& $8,K8\u0012\u0018íí", ""), 0, false) + Decode("\u0086", "¾àTÈdË?+6"));
            _tableToolButton = new ToolbarIconButton(ToolbarLayouts.GetIcon<DesktopUi.TableIcon>(), Decode("|GS\u007F6*;7N#\u000B\u0006\u0017÷åá¶ÖËÌÓÞ±ç\u009E¸ª\u0080\u009FÝ´m}ud0qMQV$\u001C'30\u0001E\u0002\u0017ç", "»oÒ*Ð/3Rï"), Decode("", ""))
            {
                MarginTop = 2,
                MarginLeft = 5,
                WidthRequest = IconButtonWidth
            };
            _tablePanel.PackStart(tableLabel);
            _tablePanel.PackStart(_tableToolButton);
            // The table separators get a 4-pixel top margin on macOS and 2 pixels elsewhere,
            // unlike the row separators, which get none outside macOS.
            var firstTableSeparator = new ToolbarSeparator { MarginTop = Platform.IsMacOS ? 4 : 2, MarginBottom = 2 };
            _tablePanel.PackStart(firstTableSeparator);
            _insertRowButton = new ToolbarIconButton(ToolbarLayouts.GetIcon<DesktopUi.InsertRowIcon>(), Decode("", "\u0019©6\u008F"), Decode("\u0001&=:?\u000B\u0008]4îüêåÉÅÉÞÜî\u008A¡£¹¯\u008F\u0097\u008C", ""))
            {
                MarginTop = 2,
                WidthRequest = IconButtonWidth
            };
            _insertColumnButton = new ToolbarIconButton(ToolbarLayouts.GetIcon<DesktopUi.InsertColumnIcon>(), Decode("", "¦VÔÉÃ\u0082ë\u0002\\"), Decode("DaxqBDU\u0016q)91(6\u0008\u0012\u001B\u001B«ÁüìÄúÆÑÕ°", ""))
            {
                MarginTop = 2,
                WidthRequest = IconButtonWidth
            };
            _deleteRowButton = new ToolbarIconButton(ToolbarLayouts.GetIcon<DesktopUi.DeleteRowIcon>(), Decode("", "\u0016éMõçxé"), Decode("", "\u000BÊç\u0015"))
            {
                MarginTop = 2,
                WidthRequest = IconButtonWidth
            };
            _deleteColumnButton = new ToolbarIconButton(ToolbarLayouts.GetIcon<DesktopUi.DeleteColumnIcon>(), Decode("", "©\u001F¤]yT\u0088&y:"), Decode("", "\u000B4Þ°\u00A09"))
            {
                MarginTop = 2,
                WidthRequest = IconButtonWidth
            };
            _tablePanel.PackStart(_insertRowButton);
            _tablePanel.PackStart(_insertColumnButton);
            _tablePanel.PackStart(_deleteRowButton);
            _tablePanel.PackStart(_deleteColumnButton);
            var secondTableSeparator = new ToolbarSeparator { MarginTop = Platform.IsMacOS ? 4 : 2, MarginBottom = 2 };
            _tablePanel.PackStart(secondTableSeparator);
            _deleteTableButton = new ToolbarIconButton(ToolbarLayouts.GetIcon<DesktopUi.DeleteTableIcon>(), Decode("j-)\u0011(\0\u0001\u0001X9áøùíÏ×\u0080üÑ¢\u00AD´«ñ¨\u0082\u0080\u009Ep$_wkC^\u001A\u007F79<>=\u0004\u0018\u00169îäúûóëÙàÖ·é¾»»", ""), Decode("I~urGCP\u0015\u000C&$2-1\r\u0011\u0016ä¦ËãíÈÂÑØ´¢\u008Dº°\u0096\u0087\u009F·rUab", "æ\u0082þ¡#é\u00AD2wj"))
            {
                MarginTop = 2,
                WidthRequest = IconButtonWidth
            };
            _tablePanel.PackStart(_deleteTableButton);

            // One pixel, matching the height IsTablePanelVisible adds when it shifts the editor
            // view.
            _tableSeparator = new VBox { BackgroundColor = BrainColors.SeparationLineColor, HeightRequest = 1, Visible = false };
        }

        /// <summary>
        /// Wraps the text button creation so that Windows gets a 2-pixel margin on all sides and
        /// other platforms keep the default.
        /// </summary>
        private Button CreateTextButton(string text)
        {
            Button result = new ToolbarTextButton(text);
            if (Platform.IsWindows)
            {
                result.Margin = 2;
            }

            return result;
        }

        /// <summary>
        /// Shows a menu of items either below the button or near the graph element that owns the
        /// current attachment source.
        /// </summary>
        public void ShowItemsMenu(ToolbarDropDownButton button, List<ToolbarItem> items)
        {
            // The source counts as current when it is the active thought with no link selected, or
            // the selected link when there is no link info or its kind is Jump. Any other source
            // type keeps the default of true.
            var isCurrentSource = true;
            var source = MainWindow.Brain.AttachmentSource;
            if (MainWindow.Brain.AttachmentSource is ThoughtSource)
            {
                isCurrentSource = (source as ThoughtSource).Id == MainWindow.Brain.ActiveThoughtId && MainWindow.Brain.SelectedLink == null;
            }
            else if (source is LinkSource)
            {
                isCurrentSource = MainWindow.Brain.SelectedLink != null
                                  && (source as LinkSource).Id == MainWindow.Brain.SelectedLink.Id
                                  && (MainWindow.Brain.SelectedLinkInfo == null || MainWindow.Brain.SelectedLinkInfo.Kind == LinkKind.Jump);
            }

            // Anchoring below the button needs the button to be realized, the toolbar to be wider
            // than 10 pixels, and no drag in progress.
            var showBelowButton = WidgetHelper.IsRealized(button)
                                  && Size.Width > MinimalDistanceBetweenPanelButtonsToAvoid
                                  && MainWindow.Active.DragState.DraggedItem == null;

            // Both conditions must hold; otherwise the menu is placed at the mouse, the thought
            // view or the link midpoint.
            if (showBelowButton && isCurrentSource)
            {
                var menu = ToolbarLayouts.CreateMenu();
                ToolbarLayouts.FillMenu(null, menu, items, button.ParentWindow as MainWindow, true, true);
                WidgetHelper.PopupBelow(menu, button);
                return;
            }

            // The mouse position is the fallback, used unchanged when the source is neither a
            // thought nor a link.
            var x = (float)Xwt.Desktop.MouseLocation.X;
            var y = (float)Xwt.Desktop.MouseLocation.Y;
            if (source is ThoughtSource)
            {
                if (MainWindow.Brain.ActiveThoughtView == null)
                {
                    return;
                }
                // Twice the distance from the top to the centre is the view height when the centre
                // is the midpoint, so the menu opens at the bottom-left corner. For example, Top
                // 100 and Center.Y 120 give an offset of 40 and y = 140.
                var offset = (MainWindow.Brain.ActiveThoughtView.Center.Y - MainWindow.Brain.ActiveThoughtView.Bounds.Top) * 2f;
                x = MainWindow.Brain.ActiveThoughtView.Bounds.Left;
                y = MainWindow.Brain.ActiveThoughtView.Bounds.Top + offset;
            }
            else if (source is LinkSource)
            {
                // A link that has no view on the canvas gives no menu at all.
                MainWindow.Brain.TryGetLinkView((source as LinkSource).Id, out LinkView linkView);
                if (linkView == null)
                {
                    return;
                }
                x = linkView.Midpoint.X;
                y = linkView.Midpoint.Y;
            }

            // The fallback popup goes on the active window's canvas and is filled with
            // MainWindow.Instance as the owner window.
            var popupMenu = ToolbarLayouts.CreateMenu();
            ToolbarLayouts.FillMenu(null, popupMenu, items, MainWindow.Instance, true, true);
            popupMenu.Popup(MainWindow.Active.Canvas, x, y);
        }

        /// <summary>
        /// The first press selects a match and the next press replaces it. If nothing is selected,
        /// or the entry has changed since the last search, it only finds. Otherwise it replaces the
        /// selection when the organizer allows it and moves on to the next match in the given
        /// direction.
        /// </summary>
        public void Replace(bool forward)
        {
            if (!Organizer.HasSelection || _lastSearchedText != _findEntry.Text)
            {
                Find(forward);
                return;
            }
            // When the organizer cannot replace, the match is skipped and the search still moves
            // on.
            if (Organizer.CanReplace)
            {
                Organizer.ReplaceSelection(_replaceEntry.Text);
            }
            Organizer.FindNext(forward ? SearchDirection.Forward : SearchDirection.Backward);
        }

        /// <summary>
        /// Closes the find and replace panels and their separator, clears organizer search state
        /// and gives focus back to the editor.
        /// </summary>
        private void CloseFindPanel()
        {
            Organizer.ClearSearch();
            // Forgetting the last text makes the next Find start a new search even if the entry
            // text is unchanged.
            _lastSearchedText = null;
            _findPanel.Visible = false;
            _replacePanel.Visible = false;
            _findSeparator.Visible = false;
            IxlerioView.FocusEditor();
            // Refreshes the counter and button states now that the search selection has gone.
            OnSelectionChanged(null, null);
        }

        /// <summary>
        /// An empty entry does nothing. A changed entry starts a new organizer search with the
        /// three options off. Then it steps to the next or previous match and records the searched
        /// text.
        /// </summary>
        public void Find(bool forward)
        {
            if (_findEntry.Text.Length == 0)
            {
                return;
            }
            // Searching again only on change keeps repeated presses stepping through the existing
            // matches instead of restarting.
            if (_lastSearchedText != _findEntry.Text)
            {
                Organizer.Search(_findEntry.Text, false, false, false);
            }
            Organizer.FindNext(forward ? SearchDirection.Forward : SearchDirection.Backward);
            _lastSearchedText = _findEntry.Text;
            // Updates the counter label, which now reflects the selected match.
            OnSelectionChanged(this, null);
        }

        /// <summary>
        /// Shows both panels and the separator, then focuses the entry after a 10-ms timeout; the
        /// lambda returns false so the timeout fires once.
        /// </summary>
        public void ShowFindPanel()
        {
            _findPanel.Visible = true;
            _replacePanel.Visible = true;
            _findSeparator.Visible = true;
            UiHelper.TimeoutInvoke(10, () =>
            {
                _findEntry.SetFocus();
                return false;
            });
            // Existing entry text is searched again right away and selected, so typing replaces
            // it.
            if (_findEntry.Text.Length > 0)
            {
                Organizer.Search(_findEntry.Text, false, false, false);
                _lastSearchedText = _findEntry.Text;
                OnSelectionChanged(this, null);
                _findEntry.SelectAll();
            }
        }

        /// <summary>
        /// Shows or hides the confirmation panel and moves the editor's view rectangle by the
        /// panel's height.
        /// </summary>
        public bool IsConfirmationPanelVisible
        {
            get => ConfirmationPanel != null && ConfirmationPanel.Visible;
            set
            {
                // Acts only when the visibility actually changes, so the view offset is never
                // applied twice in the same direction.
                if (ConfirmationPanel == null || value == ConfirmationPanel.Visible)
                {
                    return;
                }
                ConfirmationPanel.Visible = value;
                _confirmationSeparator.Visible = value;
                // Shift = panel height + separator height + 1, e.g. 30 + 1 + 1 = 32 on Windows and
                // 45 + 1 + 1 = 47 elsewhere. It is negated when the panel is being hidden.
                var heightChange = (int)(ConfirmationPanel.HeightRequest + _confirmationSeparator.HeightRequest) + 1;
                if (!ConfirmationPanel.Visible)
                {
                    heightChange *= -1;
                }
                var viewRect = IxlerioView.GetViewRect();
                viewRect.Offset(0f, heightChange);
                IxlerioView.SetViewRect(viewRect);
                // Opening the panel refreshes button states, which now reflect the generating
                // state.
                if (value)
                {
                    UpdateButtonStates();
                }
            }
        }

        /// <summary>
        /// Works like IsConfirmationPanelVisible. ApplyButtonStates also sets it to false once the
        /// selection leaves a single table.
        /// </summary>
        public bool IsTablePanelVisible
        {
            get => _tablePanel != null && _tablePanel.Visible;
            set
            {
                if (_tablePanel == null || value == _tablePanel.Visible)
                {
                    return;
                }
                _tablePanel.Visible = value;
                _tableSeparator.Visible = value;
                // Shift = 30 + 1 + 1 = 32 pixels, negated when the panel is hidden.
                var heightChange = (int)(_tablePanel.HeightRequest + _tableSeparator.HeightRequest) + 1;
                if (!_tablePanel.Visible)
                {
                    heightChange *= -1;
                }
                var viewRect = IxlerioView.GetViewRect();
                viewRect.Offset(0f, heightChange);
                IxlerioView.SetViewRect(viewRect);
                if (value)
                {
                    UpdateButtonStates();
                }
            }
        }

        /// <summary>
        /// Returns the width the rows may use: the host's allocation for the branch that contains
        /// this toolbar, or the parent's screen width when no host is found.
        /// </summary>
        private double GetAvailableWidth()
        {
            if (_host == null)
            {
                var parent = Parent;
                Widget child = this;
                // Walks up until a ToolbarHost is found, remembering the last widget below it,
                // which is the host's direct child on this branch.
                for (; parent != null && !(parent is ToolbarHost); parent = parent.Parent)
                {
                    child = parent;
                }
                // Without a host nothing is cached, so later calls search again, for example after
                // the toolbar has been moved into a host. With no parent at all the width is 0,
                // which RefreshTabPanel treats as too narrow to lay out.
                if (parent == null)
                {
                    if (Parent == null)
                    {
                        return 0;
                    }
                    return Parent.ScreenBounds.Width;
                }
                // Once cached, the host is never looked up again, even if the toolbar is
                // reparented.
                _host = parent as ToolbarHost;
                _hostChild = child;
                // Host layout changes request an unforced refresh; this subscription is made once,
                // together with the caching.
                _host.LayoutChanged += (sender, e) =>
                {
                    RequestRefresh(false);
                };
            }
            return _host.GetAllocation(_hostChild).Width;
        }

        /// <summary>
        /// Adds the toolbar to the shared pending set and arms one 50-ms timer for all toolbars
        /// waiting to be laid out. When it fires, each toolbar that is not disposed and whose
        /// parent is now realized gets a forced refresh. Then the set is cleared and the timer can
        /// be armed again.
        /// </summary>
        private static void QueueRefresh(MainToolbar toolbar)
        {
            PendingRefreshes.Add(toolbar);
            // The flag keeps one timer for the whole batch, and the set ignores duplicate adds
            // from the same toolbar.
            if (!_isRefreshQueued)
            {
                _isRefreshQueued = true;
                UiHelper.TimeoutInvoke(50, () =>
                {
                    foreach (var pending in PendingRefreshes)
                    {
                        // A toolbar whose parent is still unrealized is dropped from the set here.
                        // It is refreshed again only when a later request reaches RefreshTabPanel
                        // and is queued once more.
                        if (!pending.IsDisposed && WidgetHelper.IsRealized(pending.Parent))
                        {
                            pending.RequestRefresh(true);
                        }
                    }
                    PendingRefreshes.Clear();
                    _isRefreshQueued = false;
                    return false;
                });
            }
        }

        /// <summary>
        /// All refresh requests pass through the debouncer, which calls RefreshOnUiThread with the
        /// force flag.
        /// </summary>
        public void RequestRefresh(bool force)
        {
            _refreshDebouncer.Trigger(Decode("(*+6\u0015\u0013", ""), force);
        }

        /// <summary>
        /// Posts the refresh to the UI thread, which RefreshTabPanel requires.
        /// </summary>
        private void RefreshOnUiThread(bool force)
        {
            Application.Invoke(() =>
            {
                RefreshTabPanel(force);
            }, true);
        }

        /// <summary>
        /// Lays out the rows for the current width. It creates widgets on first use, picks a
        /// layout, wraps its widgets into rows, places the word counter, repacks every child in
        /// fixed order and updates toggle states. A forced call lays out again even when the width
        /// has not changed.
        /// </summary>
        public void RefreshTabPanel(bool force)
        {
            // Throws when called off the UI thread, because it rebuilds the widget tree.
            if (Application.InvokeRequired)
            {
                throw new Exception(Decode("\u001D9&\t\u0018\08íçäòðÑ\u008CÞÏ²¼ï´¸Ä\u0088\u0093\u0095mmk6{VD_\u00194/+u9\u0015\u000F\u001F\u000C_òåæþÃÍ", "T1Ìþ"));
            }
            // Before the first full layout, an unrealized parent cannot report sizes, so the
            // refresh is deferred through the shared queue.
            if (!_hasBeenLaidOut && !WidgetHelper.IsRealized(Parent))
            {
                QueueRefresh(this);
                return;
            }
            // Widget creation is lazy, so the layouts are read when the first real layout happens,
            // not at construction.
            if (!_widgetsCreated)
            {
                CreateWidgets();
            }

            var availableWidth = GetAvailableWidth();
            // Widget state changes such as the word counter or text mode need force = true,
            // because equal widths return here.
            if (_lastWidth == availableWidth && !force)
            {
                return;
            }

            _lastWidth = availableWidth;
            // Removes every child of the toolbar and every row, so the shared widgets are free to
            // be packed into new rows.
            Clear();

            foreach (var row in _rowsPanel)
            {
                row.Clear();
            }
            _rowsPanel.Clear();

            // At 2 pixels or less the toolbar stays empty. _hasBeenLaidOut is not set on this
            // path, so an early refresh like this still counts as not laid out.
            if (availableWidth <= 2)
            {
                return;
            }

            List<Widget> rowWidgets;
            // Rich-text mode chooses among the first five layouts; any other mode always uses the
            // alternate layout at the last index.
            if (OrganizerWrapper.Mode == EditorMode.RichText)
            {
                // Picks the first layout whose estimated total is strictly below the available
                // width. For example, with totals 900, 700, 500, 400 and 300 and a width of 600,
                // index 2 is chosen. When none fits, the last candidate, index 4, is used.
                if (AppState.Toolbar.AdaptiveLayout)
                {
                    // first layout narrower than the available width; the last one is not a candidate
                    var fittingIndex = -1;
                    // Count − 2 leaves the alternate layout out of the search.
                    var lastCandidate = _totalWidgetWidthForRows.Count - 2;
                    for (var index = 0; index <= lastCandidate; index++)
                    {
                        var layoutWidth = _totalWidgetWidthForRows[index];
                        if (availableWidth > layoutWidth)
                        {
                            fittingIndex = index;
                            break;
                        }
                    }
                    // Falling back to the narrowest candidate means some layout is always chosen;
                    // the row wrapping below then handles any overflow.
                    if (fittingIndex < 0)
                    {
                        fittingIndex = lastCandidate;
                    }
                    rowWidgets = _rowsPossibleWidgets[fittingIndex];
                }
                else
                {
                    // Without adaptive layout, the first and widest layout is always used and only
                    // the row wrapping adapts to the width.
                    rowWidgets = _rowsPossibleWidgets[0];
                }
            }
            else
            {
                rowWidgets = _rowsPossibleWidgets[_rowsPossibleWidgets.Count - 1];
            }

            var rowIndex = 0;
            // Greedy wrapping: the first widget opens a row, and each later widget joins the
            // current row if the row's preferred width plus its own fits within the available
            // width; otherwise it opens a new row. For example, at width 300 a row of 280 with a
            // 30-pixel widget starts a second row.
            for (var i = 0; i < rowWidgets.Count; i++)
            {
                var widget = rowWidgets[i];
                // Shared widgets may still sit in a row from an earlier pass or another layout,
                // and a widget cannot be packed into two parents.
                DetachFromParent(widget);
                if (i == 0)
                {
                    _rowsPanel.Add(new HBox { Margin = 0, Spacing = 0 });
                    _rowsPanel[rowIndex].PackStart(widget);
                }
                else if (_rowsPanel[rowIndex].Surface.GetPreferredSize(true).Width + widget.Surface.GetPreferredSize(true).Width + 0 <= availableWidth)
                {
                    _rowsPanel[rowIndex].PackStart(widget);
                }
                else
                {
                    rowIndex++;
                    _rowsPanel.Add(new HBox { Margin = 0, Spacing = 0 });
                    _rowsPanel[rowIndex].PackStart(widget);
                }
            }

            // The counter is always detached from its row first, so hiding the word count removes
            // it even if it was packed before.
            if (_wordCounterLabel != null)
            {
                DetachFromParent(_wordCounterLabel);
                if (AppState.Toolbar.ShowWordCount)
                {
                    // The counter goes at the end of the last row if it fits, otherwise on a new
                    // row of its own; both cases use PackEnd so it sits at the right edge.
                    if (_rowsPanel[rowIndex].Surface.GetPreferredSize(true).Width + _wordCounterLabel.Surface.GetPreferredSize(true).Width + 0 <= availableWidth)
                    {
                        _rowsPanel[rowIndex].PackEnd(_wordCounterLabel);
                    }
                    else
                    {
                        rowIndex++;
                        _rowsPanel.Add(new HBox());
                        _rowsPanel[rowIndex].PackEnd(_wordCounterLabel);
                    }
                }
            }

            // On Windows the toolbar starts with a 2-pixel gap above the first row.
            if (Platform.IsWindows)
            {
                PackStart(new VBox { HeightRequest = 2 });
            }

            for (var i = 0; i < _rowsPanel.Count; i++)
            {
                PackStart(_rowsPanel[i]);
            }

            // The hidden panels are packed on every pass so that toggling their Visible flag alone
            // shows them without another layout.
            PackStart(_findSeparator);
            PackStart(_findPanel);
            PackStart(_replacePanel);
            PackStart(_tableSeparator);
            PackStart(_tablePanel);
            PackStart(_confirmationSeparator);
            PackStart(ConfirmationPanel);
            // A fresh one-pixel line closes the toolbar on each pass; the old one was dropped when
            // the children were cleared.
            PackStart(new VBox { HeightRequest = 1, BackgroundColor = BrainColors.SeparationLineColor });
            // Swatches, word count, invisibles and generation toggles are set again after
            // repacking from their stored states.
            UpdateToggleStates();

            // Widths under 50 are logged and retried with a forced refresh after 500 ms, since
            // such a width is usually taken before the host has finished its own layout.
            if (availableWidth < 50)
            {
                Logger.Write(LogMessage.Format(string.Concat(Decode("D~lzU\r@T-%26,E\u001B\u001A\u001Eõà¯ÿî\u0084Ý×Ë¹ç\u00A0´®\u0091\u0085\u0086Â ", "{ªª9ì0Ð=\\q\u0005¥"), $"{availableWidth}", Decode("", "îGRRË²ó£Q")), Array.Empty<object>()), 1137);
                UiHelper.TimeoutInvoke(500, () =>
                {
                    RequestRefresh(true);
                    return false;
                });
            }
            // Set only at the end of a full pass. From then on, refreshes no longer wait for the
            // parent to be realized.
            _hasBeenLaidOut = true;
        }

        /// <summary>
        /// Flips the global word-count setting, mirrors it on the toggle and forces a layout so the
        /// counter label is added or removed.
        /// </summary>
        internal void ToggleWordCount()
        {
            AppState.Toolbar.ShowWordCount = !AppState.Toolbar.ShowWordCount;
            if (WordCountButton != null)
            {
                WordCountButton.IsActive = AppState.Toolbar.ShowWordCount;
            }
            RequestRefresh(true);
        }

        public static SettingTextDialog ActiveTextDialog { get; private set; }

        public static InsertChoiceDialog ActiveChoiceDialog { get; private set; }

        /// <summary>
        /// Runs the default-note-text dialog. On confirmation it closes all notes panes, stores the
        /// edited text as a setting and saves the settings.
        /// </summary>
        internal static bool EditSettingText()
        {
            ActiveTextDialog = new SettingTextDialog(DesktopUi.App.Current.GetDialogParent());
            // ActiveTextDialog stays visible to other code while the dialog is running. The result
            // is compared with a localized button label, so only that label saves.
            if (ActiveTextDialog.Run(MainWindow.Instance) == Localizer.GetText(Decode("", "jR\u0010pLýµ-ûø\u0088C\u0089"), 0, false))
            {
                var client = (BrainClient)MainWindow.Instance.Session.Client;
                // All notes panes are closed before the new default text is stored.
                NotesPane.CloseAll();
                var text = ActiveTextDialog.Editor.GetText();
                client.SetSetting(BrainSettingKey.DefaultNoteText, text);
                client.Settings.Save();
                // Cleared on both paths, so the property is null whenever no text dialog is
                // running.
                ActiveTextDialog = null;
                return true;
            }

            ActiveTextDialog = null;
            return false;
        }

        /// <summary>
        /// Asks how to insert. On confirmation it returns the selected option and sets remember
        /// from the dialog's checkbox; otherwise it returns null with remember left false.
        /// </summary>
        internal static InsertOption AskInsertOption(out bool remember)
        {
            remember = false;
            ActiveChoiceDialog = new InsertChoiceDialog(DesktopUi.App.Current.GetDialogParent());
            if (ActiveChoiceDialog.Run(MainWindow.Instance) == Localizer.GetText(Decode("?ñÿæöÎ\u0089ïÅÌ¯³", "ÊïRpÖ"), 0, false))
            {
                if (ActiveChoiceDialog.RememberChoice)
                {
                    remember = true;
                }
                // On this path ActiveChoiceDialog keeps its reference after the dialog has
                // returned.
                return ActiveChoiceDialog.SelectedOption;
            }
            ActiveChoiceDialog = null;
            return null;
        }

        /// <summary>
        /// Removes a widget from its current row before it is packed again. It assumes the parent
        /// is an HBox, which holds for the rows built by RefreshTabPanel; any other parent type
        /// would make the cast throw.
        /// </summary>
        private static void DetachFromParent(Widget widget)
        {
            if (widget.Parent != null)
            {
                ((HBox)widget.Parent).Remove(widget);
            }
        }

        /// <summary>
        /// Draws the default colours on the swatches and resyncs the word-count, invisibles and
        /// generation toggles with the global toolbar state.
        /// </summary>
        private void UpdateToggleStates()
        {
            if (TextColorButton != null)
            {
                SetColorButtonIcon(TextColorButton, _defaultTextColor);
            }
            if (HighlightColorButton != null)
            {
                SetColorButtonIcon(HighlightColorButton, _defaultHighlightColor);
            }
            if (WordCountButton != null)
            {
                WordCountButton.IsActive = AppState.Toolbar.ShowWordCount;
            }
            if (InvisiblesButton != null)
            {
                InvisiblesButton.IsActive = AppState.Toolbar.ShowInvisibles;
            }
            UpdateGenerationButton();
        }

        /// <summary>
        /// The generation toggle is active when nothing is pending and inactive while a generation
        /// waits for confirmation.
        /// </summary>
        internal void UpdateGenerationButton()
        {
            if (GenerationButton != null)
            {
                GenerationButton.IsActive = !AppState.Toolbar.IsGenerationPending;
            }
        }

        /// <summary>
        /// Draws a colour swatch on the text or highlight button and records the colour for the
        /// next picker. Any other button is ignored.
        /// </summary>
        private void SetColorButtonIcon(ToolbarButton button, PaletteColor color)
        {
            if (button == TextColorButton)
            {
                // DefaultWordSpacing (20) is used as the swatch size in pixels.
                button.Icon = new ColorSwatchImage(Decode("ÑäöØÓÉÆØ\u0093\u0080®¡²\u0094\u0088\u009EÛµiju|S\t`ZH&9\u007F\u00160\u0012\u0008\u0007UÁæüøìãÃÁßï¸¡±", "»¡k¼l\u0019¦Ã"), color).WithSize(DefaultWordSpacing);
                _selectedTextColor = color;
                return;
            }
            if (button == HighlightColorButton)
            {
                button.Icon = new ColorSwatchImage(Decode(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¢\u009F\u0098fm|8SK_WJn\t!!9\u0010D2\u0017\u0013éÿÖúÁÂ\u009EÇÐ¢", "Ï\u009CV±Ä"), color).WithSize(DefaultWordSpacing);
                _selectedHighlightColor = color;
            }
        }

        /// <summary>
        /// Returns the widget registered for a command name as a ToolbarButton. It returns null
        /// when the name is unknown or when the widget is not a ToolbarButton.
        /// </summary>
        private ToolbarButton FindButton(string commandName)
        {
            if (_mapTagNameWidgets.ContainsKey(commandName))
            {
                return _mapTagNameWidgets[commandName] as ToolbarButton;
            }
            return null;
        }

        /// <summary>
        /// Each named button is looked up by a command name from Decode on every access, so it is
        /// null until CreateWidgets has registered that command.
        /// </summary>
        private ToolbarButton BoldButton => FindButton(Decode("×ÏÓËÆ\u0092\u0081¥½¼", "$\u0004Ç©Í³\u0010æñ|\u00A0"));

        private ToolbarButton StrikethroughButton => FindButton(Decode("", "Þ\u000B\u0019ÓÄ"));

        private ToolbarButton ClearFormattingButton => FindButton(Decode("éÁÁÙ°ä\u0083½²\u0089\u009B\u0091²mfxvz", " o\u0096\u0081ÞÇAãcF*ÏÛ"));

        private ToolbarButton EditButton4 => FindButton(Decode("", "ùa\u0002M098oMO)"));

        private ToolbarButton EditButton3 => FindButton(Decode("/\u0007\u001B\u0013\u000EªÄçíÄÂÀÁ", "[ûÞ+©O\u008Fº\u0095\u008EuBv"));

        private ToolbarButton EditButton1 => FindButton(Decode("", ""));

        private ToolbarButton EditButton2 => FindButton(Decode("", "®~E \u009Dw\u00A0\u0006"));

        private ToolbarButton EditButton5 => FindButton(Decode("", ""));

        private ToolbarButton EditButton6 => FindButton(Decode("*\u0004\u0006\u001Có©ÇûïÆØÅìÞ¤¡±", ""));

        private ToolbarButton EditButton7 => FindButton(Decode("", ""));

        private ToolbarButton EditButton8 => FindButton(Decode("", "â'\u009D\u001D/u"));

        private ToolbarButton ItalicButton => FindButton(Decode("", ""));

        private ToolbarButton UnderlineButton => FindButton(Decode("1éùñè\u008CüÞÓÛ·\u00A0º´\u0084", ""));

        private ToolbarButton CodeButton => FindButton(Decode("\u008A¤¦¼\u0093É½\u0081\u008Em`wmHUA@[+", ",Ö%\u009CRn\u009Cyû¾Ú"));

        private ToolbarButton SubscriptButton => FindButton(Decode("vP2('u1\u001C\0\u0012\u000CöïáóÑÜ", "\u0018Ðcë~sà¹NF`\u008B"));

        private ToolbarButton SuperscriptButton => FindButton(Decode("", "&ýVekBÆîwx"));

        private ToolbarButton BulletListButton => FindButton(Decode("\u000B#'?\u0012F#\u001F\u000EðÅçôÂÂÜÆ", "cÑô\u001Bîë\\¢½"));

        private ToolbarButton NumberedListButton => FindButton(Decode("b\\N$;a\u001A4\u0017\u001F0\u000Cìëëáï", "®\u0091Æ%\rJæ"));

        private ToolbarButton ChecklistButton => FindButton(Decode("p*86)O$\u0006\u0005\tÇã÷úËÅÁÍ", "Úmy|Ý"));

        private ToolbarButton AlignLeftButton => FindButton(Decode("·n|je3n^AM\u000C\"(!", "\u0008Ç~«/\u000B©\u008D"));

        private ToolbarButton AlignCenterButton => FindButton(Decode("", ""));

        private ToolbarButton AlignRightButton => FindButton(Decode("", "¨µ\u000Cp³r\u0081Òw"));

        private ToolbarButton WordCountButton => FindButton(Decode("ÅýíÅÔ\u0080áÓ¤\u00AD½½\u008C\u008E\u0082\u0083¬lxu[pSC@", ""));

        public ToolbarButton InvisiblesButton => FindButton(Decode("wO2$;5\u0011G$\u0018\u0019âàöÉÑÍÃÚÞ¬®±²", "½F0\u0004¿¥\u009A"));

        public ToolbarButton GenerationButton => FindButton(Decode("6ðóçúòÐ\u0084å×Ø¡¡±\u0088\u008A\u0086\u0087º\u009FtfptUG", "Ïw¼u\u0013\u0017"));

        private ToolbarButton LinkButton => FindButton(Decode("iAAY0d\u001771\u0012", "òÇ¿¬\r"));

        private ToolbarButton TextColorButton => FindButton(Decode("2ìþôë±åÂØÔ°\u008F¿¥»", "¦\u0092Fü"));

        private ToolbarButton HighlightColorButton => FindButton(Decode(";\u0013÷ïâ¶ÜÉÁÛÉ\u0080¨³¼", ""));

        /// <summary>
        /// Checks that the key exists before reading it. The key used for the read comes from a
        /// separate Decode call.
        /// </summary>
        private ToolbarButton StyleIconButton
        {
            get
            {
                if (_mapTagNameWidgets.ContainsKey(Decode("\u0090\u008A\u0098\u0096\u0089,]\u007Fgr@ZVV\u0012<6:8 \u0019\u001D\täèùûÖÖÙÅúÊ²¹»µ", "à\u0010µ8\u0089*ôæý7")))
                {
                    return _mapTagNameWidgets[Decode("\u0090\u008A\u0098\u0096\u0089,]\u007Fgr@ZVV\u0012<6:8 \u0019\u001D\täèùûÖÖÙÅúÊ²¹»µ", "")] as ToolbarButton;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns null in a read-only toolbar even when the drop-down exists, so style updates and
        /// disabling skip it there.
        /// </summary>
        private ToolbarDropDownButton StyleDropDown
        {
            get
            {
                if (_mapTagNameWidgets.ContainsKey(Decode("c[O':~\u00031\u0015\0\u0016\u000CääÜâäÈÎöË¯·ªº«\u008D", "'½'!Ã\u009AE")) && _isEditable)
                {
                    return _mapTagNameWidgets[Decode("", "}×(C\u0015ì0bc")] as ToolbarDropDownButton;
                }
                return null;
            }
        }

        /// <summary>
        /// Static so that any button can open the style menu. The click handlers reach the live
        /// toolbar through the application's current MainToolbar rather than the instance that
        /// built the menu.
        /// </summary>
        public static void AttachStyleMenu(Widget widget, List<ToolbarItem> items)
        {
            widget.TooltipText = Localizer.GetText(Decode("¤\u0081\u0098\u0091eev7nHZPOm\u000B!(3\u001F>\0\u0002îì", "UlÃb©\u000Bößü"), 1, false);
            // The entries are built once from the first item list passed in and shared by every
            // later call and every toolbar instance. Each entry keeps the item's style name as its
            // Value for the checkmark match.
            if (_styleMenuEntries == null)
            {
                _styleMenuEntries = new List<MenuEntry>();
                foreach (var item in items)
                {
                    var entry = new MenuEntry(MenuEntryKind.Item, MenuIcon.None, MenuShortcut.None, MenuEntryFlags.None);
                    entry.Markup = string.Format(Decode("ßúüâÕÏÜÒí\u008E´«´\u0092\u0082\u0084ÕJgp\u007FzU\u0003zT6,#y%U\u0011]\nïï", "Àñ\u0099?\u009F3Â"), item.Command.Name);
                    entry.UseMarkup = true;
                    entry.Text = item.Caption;
                    entry.Value = item.StyleName;
                    entry.BackgroundColor = BrainColors.MenuBackgroundColor;
                    entry.TextColor = BrainColors.MenuTextColor;
                    _styleMenuEntries.Add(entry);
                }
            }

            // Drop-downs open the menu from their drop-down part; plain buttons open it on press.
            // Any other widget only gets the tooltip.
            if (widget is ToolbarDropDownButton dropDown)
            {
                dropDown.DropDownClicked += (sender, e) =>
                {
                    DesktopUi.App.Current.MainToolbar.ShowStyleMenu(widget, 0);
                };
                return;
            }

            if (widget is ToolbarButton button)
            {
                button.Pressed += (sender, e) =>
                {
                    DesktopUi.App.Current.MainToolbar.ShowStyleMenu(widget, 0);
                };
            }
        }

        /// <summary>
        /// Unlike the style menu, this menu is built and filled again on each click, so changes to
        /// the items list show up the next time it opens.
        /// </summary>
        public static void AttachItemsMenu(Widget widget, List<ToolbarItem> items, string tooltip)
        {
            widget.TooltipText = tooltip;
            if (widget is ToolbarDropDownButton dropDown)
            {
                dropDown.DropDownClicked += (sender, e) =>
                {
                    var menu = ToolbarLayouts.CreateMenu();
                    ToolbarLayouts.FillMenu(null, menu, items, widget.ParentWindow as MainWindow, true, true);
                    WidgetHelper.PopupBelow(menu, widget);
                };
                return;
            }

            if (widget is ToolbarButton button)
            {
                button.Pressed += (sender, e) =>
                {
                    var menu = ToolbarLayouts.CreateMenu();
                    ToolbarLayouts.FillMenu(null, menu, items, widget.ParentWindow as MainWindow, true, true);
                    WidgetHelper.PopupBelow(menu, widget);
                };
            }
        }

        /// <summary>
        /// Shows the style popup under the anchor and applies the chosen paragraph style. It does
        /// nothing until AttachStyleMenu has built the shared entries.
        /// </summary>
        private void ShowStyleMenu(Widget anchor, double verticalOffset = 0)
        {
            if (_styleMenuEntries == null)
            {
                return;
            }

            // The popup takes the anchor's screen bounds with the width fixed at 150 and the top
            // moved down by verticalOffset.
            var bounds = ScreenHelper.GetScreenBounds(anchor);
            bounds.Width = 150;
            bounds.Top += verticalOffset;
            var popup = new StylePopup(this, bounds, MainWindow.Instance, false, null, true, false);
            // Maps the chosen item's search name to a paragraph style: h1 to h6, p, bullets,
            // numbers, checkboxes and pre. It then applies the style and refreshes the buttons.
            popup.ItemSelected += (sender, e) =>
            {
                var style = ParagraphStyle.Paragraph;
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
                    // A name outside the mapped list throws, so new style entries need a case
                    // here.
                    default:
                        throw new Exception(Decode("", "") + e.Item.Source.NameForSearch);
                }

                Organizer.SetParagraphStyle(style);
                UpdateButtonStates();
                // The popup is disposed after the style has been applied and the button states
                // refreshed.
                if (popup != null)
                {
                    popup.Dispose();
                }
            };

            // Marks only entries whose style value equals the current style name; with no current
            // style, no entry is checked unless an entry's value is null.
            foreach (var entry in _styleMenuEntries)
            {
                entry.IsChecked = _currentStyleName == entry.Value;
            }
            popup.ShowItems(_styleMenuEntries);
        }

        /// <summary>
        /// The first call wins: later calls return at once even if they pass different items. Each
        /// entry overwrites any style already stored for its command.
        /// </summary>
        public void RegisterStyles(List<ToolbarItem> items)
        {
            if (_stylesRegistered)
            {
                return;
            }
            _stylesRegistered = true;
            foreach (var item in items)
            {
                var commandName = item.Command.Name;
                var styleName = item.StyleName;
                _commandStyles[commandName] = styleName;
            }
        }

        /// <summary>
        /// Stores the style name and marks every style button whose registered style equals it. It
        /// then sets the icon, label and sensitivity of the style drop-down and the style icon
        /// button from the command mapped to that style.
        /// </summary>
        private void ApplyCurrentStyle(string styleName)
        {
            _currentStyleName = styleName;
            // Each button whose style matches is set active and every other one inactive, so at
            // most the matching buttons stay lit.
            foreach (var commandName in _commandStyles.Keys)
            {
                var button = FindButton(commandName);
                if (button != null)
                {
                    var buttonStyle = _commandStyles[commandName];
                    button.IsActive = buttonStyle == styleName;
                }
            }

            // The property is read twice; it returns null in read-only toolbars, so this block
            // runs only when editable.
            if (StyleDropDown != null)
            {
                var dropDown = StyleDropDown;
                string styleCommand = null;
                // Without a break, the last command in key order mapped to the style wins when
                // several share it.
                foreach (var commandName in _commandStyles.Keys)
                {
                    if (_commandStyles[commandName] == styleName)
                    {
                        styleCommand = commandName;
                    }
                }

                // A matched command supplies the icon path through a format string and the
                // localized label; the drop-down is enabled.
                if (styleCommand != null)
                {
                    var icon = UiHelper.LoadImage(string.Format(Decode("", "\u0011Í2=ê"), styleCommand), true);
                    dropDown.Sensitive = true;
                    dropDown.Icon = icon;
                    dropDown.Label = Localizer.GetText(Decode("ÕòÉÆÓ×¤é", "Tu\nÂ\u001D'åPú\u001D\u009F¼¨V") + styleCommand, 0, false);
                }
                else
                {
                    // An unmatched style enables the drop-down only for the one name tested here
                    // and disables it for every other unmatched style.
                    if (styleName == Decode("", "¬nª\u0007h¿»Ø4^\u009E\u0091G)"))
                    {
                        styleCommand = Decode("", "W²È¨º\u0080¨¿");
                        dropDown.Sensitive = true;
                    }
                    else
                    {
                        styleCommand = Decode("", "");
                        dropDown.Sensitive = false;
                    }
                    var icon = UiHelper.LoadImage(string.Format(Decode("", ""), styleCommand), true);
                    dropDown.Icon = icon;
                    dropDown.Label = Localizer.GetText(Decode("", "ÔÇZè¥ÄÄüU®õ»\n") + styleCommand, 0, false);
                }
            }

            // The style icon button follows the same lookup, but with no match it falls back to
            // one of two commands chosen by comparing the style name, and it always ends up
            // sensitive.
            if (StyleIconButton != null)
            {
                var styleButton = StyleIconButton;
                string styleCommand = null;
                foreach (var commandName in _commandStyles.Keys)
                {
                    if (_commandStyles[commandName] == styleName)
                    {
                        styleCommand = commandName;
                    }
                }
                if (styleCommand == null)
                {
                    if (styleName == Decode("ýâòÑÅÃÖ¤»»¯±\u0081\u0098", "û\u001BT%\u0090«>m"))
                    {
                        styleCommand = Decode("\u0086\u00A0¢¸\u0097Å¿\u008Cm|ffqAxF@,\"=", "×{ð\u0084ø\u0087ø¤");
                    }
                    else
                    {
                        styleCommand = Decode("Hb`~Q\u0007~XL(-?\n\0\u001A\u000E\u0011\u000Fåûú", "Ô\u0096ç²p\u001B\u0082ßµ9ýÐ");
                    }
                }

                var icon = UiHelper.LoadImage(string.Format(Decode("öÁÕõÌ¤¥½ô¥\u008D\u009C\u009D\u0089j|=SLIHSNj\u0005=-\u0005\u0014@\u000ELþ¤áöø", ""), styleCommand), true);
                styleButton.Sensitive = true;
                styleButton.Icon = icon;
            }
        }

        /// <summary>
        /// Both public entry points share ShowColorPicker, which tells them apart by comparing the
        /// button with the named properties.
        /// </summary>
        public void ShowHighlightColorPicker()
        {
            ShowColorPicker(HighlightColorButton);
        }

        public void ShowTextColorPicker()
        {
            ShowColorPicker(TextColorButton);
        }

        /// <summary>
        /// Opens the colour picker anchored at the button. On close it updates the swatch and
        /// either clears or sets the text or highlight colour of the selection.
        /// </summary>
        private void ShowColorPicker(ToolbarButton button)
        {
            // A second request while a picker is open is ignored, so only one picker exists at a
            // time.
            if (_colorPicker != null && _colorPicker.IsOpen)
            {
                return;
            }

            PaletteColor? selectedColor;
            PaletteColor defaultColor;
            if (button == TextColorButton)
            {
                selectedColor = _selectedTextColor;
                defaultColor = _defaultTextColor;
            }
            else if (button == HighlightColorButton)
            {
                selectedColor = _selectedHighlightColor;
                defaultColor = _defaultHighlightColor;
            }
            else
            {
                // Any button other than the two colour buttons throws before a picker is created.
                throw new Exception(Decode("", "ÂÍ\u00A0J\u0004=¿g¥"));
            }

            // When the swatch shows the theme default, the picker opens with no selection rather
            // than with the default marked.
            if (selectedColor == defaultColor)
            {
                selectedColor = null;
            }

            _colorPicker = new ColorPickerWindow(button, selectedColor, defaultColor, true, 0, 0);
            // The close handler uses the captured button to choose between the text and the
            // highlight operations.
            _colorPicker.Closed += () =>
            {
                // The swatch shows ChosenColor, while the organizer is changed according to
                // SelectedColor. No selected value clears the colour instead of setting it.
                SetColorButtonIcon(button, _colorPicker.ChosenColor);
                if (button == TextColorButton)
                {
                    if (!_colorPicker.SelectedColor.HasValue)
                    {
                        Organizer.ClearTextColor();
                    }
                    else
                    {
                        Organizer.SetTextColor(UiHelper.ToSKColor(_colorPicker.SelectedColor.Value));
                    }
                }
                else if (button == HighlightColorButton)
                {
                    if (!_colorPicker.SelectedColor.HasValue)
                    {
                        Organizer.ClearHighlightColor();
                    }
                    else
                    {
                        Organizer.SetHighlightColor(UiHelper.ToSKColor(_colorPicker.SelectedColor.Value));
                    }
                }
                else
                {
                    throw new Exception(Decode("", ""));
                }

                // On Windows the picker is hidden before it is disposed; on other platforms it is
                // disposed directly.
                if (Platform.IsWindows)
                {
                    _colorPicker.Hide();
                }
                _colorPicker.Dispose();
            };
            _colorPicker.Show();
        }

        /// <summary>
        /// Without a handler, confirming the link window inserts the URL at the selection through
        /// OnLinkConfirmed.
        /// </summary>
        public void ShowLinkWindow(IIxlerioOrganizer organizer, EventHandler<LinkEventArgs> onConfirmed)
        {
            if (onConfirmed == null)
            {
                onConfirmed = OnLinkConfirmed;
            }
            ShowLinkWindow(organizer, LinkButton, null, onConfirmed);
        }

        /// <summary>
        /// Opens the link window with the link at the selection start and some default text. Within
        /// one paragraph the text is the selected part, or the whole paragraph when nothing is
        /// selected. Across paragraphs it is the trimmed selected text cut at a marker. With no
        /// range it is the paragraph text.
        /// </summary>
        private void ShowLinkWindow(IIxlerioOrganizer organizer, object anchor, EventArgs e, EventHandler<LinkEventArgs> onConfirmed)
        {
            // Only one link window may be open; repeated requests while it is open are ignored.
            if (_linkWindow != null && _linkWindow.IsOpen)
            {
                return;
            }

            var start = organizer.Selection.Start;
            string text;
            if (OrganizerWrapper.IsSingleParagraph(organizer.Selection.Start, organizer.Selection.End))
            {
                text = OrganizerWrapper.GetParagraphTextAt(organizer.Selection.Start, true, out int paragraphOffset, out string paragraphInfo);
                if (Organizer.Selection.HasRange)
                {
                    // Selection offsets are absolute, so the paragraph offset is subtracted first.
                    // For example, a paragraph at 100 with a selection from 105 to 112 gives
                    // Substring(5, 7).
                    var from = Organizer.Selection.Start.Offset - paragraphOffset;
                    var to = Organizer.Selection.End.Offset - paragraphOffset;
                    text = text.Substring(from, to - from);
                }
            }
            else if (organizer.Selection.HasRange)
            {
                // For a multi-paragraph selection the text is trimmed, then truncated at the first
                // index of a string from Decode.
                text = organizer.OrganizerWrapper.GetText(organizer.Selection.Start, organizer.Selection.End, false).Trim();
                if (text.IndexOf(Decode("a", "")) != -1)
                {
                    text = text.Substring(0, text.IndexOf(Decode("d", "¶\u0007jF\u00850"))).Trim();
                }
            }
            else
            {
                text = organizer.OrganizerWrapper.GetParagraphText(start.Paragraph).Trim();
            }

            text = text.Trim();
            // The window is anchored at the given widget, which is null when the anchor is not a
            // widget. It is pre-filled with any existing link at the selection start.
            _linkWindow = new LinkWindow(anchor as Widget, organizer.GetLinkAt(start), text, Point.Zero);
            _linkWindow.Confirmed += onConfirmed;
            _linkWindow.Show();
        }

        /// <summary>
        /// The default confirm action inserts the URL from the window into the organizer at the
        /// current selection.
        /// </summary>
        private void OnLinkConfirmed(object sender, LinkEventArgs e)
        {
            Organizer.InsertLink(e.Url);
        }

        /// <summary>
        /// Pulses the confirmation panel's background three times. A flash already running is
        /// stopped first, so the background is back to its original colour before that colour is
        /// captured again.
        /// </summary>
        public void FlashConfirmationPanel()
        {
            if (_flashTimer != null)
            {
                StopFlash();
            }
            // The interval is MinimalDistanceBetweenPanelButtonsToAvoid, 10 ms. With 25 ticks per
            // pulse and 3 pulses, the flash lasts about 750 ms.
            _flashTimer = new System.Timers.Timer();
            _flashTimer.Interval = MinimalDistanceBetweenPanelButtonsToAvoid;
            _flashTimer.Elapsed += OnFlashTimerElapsed;
            _flashRemaining = FlashRepeatCount;
            _flashOriginalColor = ConfirmationPanel.BackgroundColor;
            _flashTimer.Start();
        }

        /// <summary>
        /// The timer fires on a pool thread, so each tick marshals to the UI thread before changing
        /// the panel colour.
        /// </summary>
        private void OnFlashTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Application.Invoke(() =>
            {
                // IconButtonWidth (25) is used here as the number of ticks in one pulse, so
                // progress runs from 0 to 0.96.
                var progress = _flashStep / IconButtonWidth;
                // A triangle wave: the blend amount rises to 1 at mid-pulse and falls back. Tick 5
                // gives progress 0.2 and amount 0.4; tick 20 gives progress 0.8 and amount 0.4
                // again.
                var amount = progress <= 0.5 ? 2 * progress : 2 * (1 - progress);
                var flashColor = GetFlashColor(_flashOriginalColor);
                ConfirmationPanel.BackgroundColor = Blend(_flashOriginalColor, flashColor, amount);
                _flashStep++;
                // After 25 ticks one pulse is done. The step counter wraps and the remaining count
                // drops; reaching zero stops and restores the panel.
                if (_flashStep >= IconButtonWidth)
                {
                    _flashStep = 0;
                    _flashRemaining--;
                    if (_flashRemaining <= 0)
                    {
                        StopFlash();
                    }
                }
            }, true);
        }

        /// <summary>
        /// Scales each channel by 3 in the dark theme, to brighten, or by 0.7 otherwise, to darken,
        /// clamped to the 0–1 range. For example, a channel of 0.4 becomes 1.0 in dark and 0.28 in
        /// light. Alpha is kept.
        /// </summary>
        private Color GetFlashColor(Color color)
        {
            // With a factor of 3, channels above about 0.33 all clamp to full intensity.
            var factor = AppState.IsDarkTheme ? 3 : 0.7;
            var red = color.Red * factor;
            var green = color.Green * factor;
            var blue = color.Blue * factor;
            return new Color(Clamp(red), Clamp(green), Clamp(blue), color.Alpha);
        }

        /// <summary>
        /// Keeps a colour channel within 0 to 1; values below are raised to 0 and above are cut to
        /// 1.
        /// </summary>
        private double Clamp(double value)
        {
            return Math.Max(0, Math.Min(1, value));
        }

        /// <summary>
        /// Linear interpolation per channel: amount 0 gives the from colour and 1 gives the to
        /// colour. For example, red 0.2 to 0.8 at 0.5 gives 0.5. Alpha is taken from the from
        /// colour.
        /// </summary>
        private Color Blend(Color from, Color to, double amount)
        {
            var red = (to.Red - from.Red) * amount + from.Red;
            var green = (to.Green - from.Green) * amount + from.Green;
            var blue = (to.Blue - from.Blue) * amount + from.Blue;
            return new Color(red, green, blue, from.Alpha);
        }

        /// <summary>
        /// Stops and releases the timer, resets the step and restores the background. The
        /// _flashTimer field still points to the disposed timer afterwards.
        /// </summary>
        private void StopFlash()
        {
            if (_flashTimer != null)
            {
                _flashTimer.Stop();
                _flashTimer.Elapsed -= OnFlashTimerElapsed;
                _flashTimer.Dispose();
                _flashStep = 0;
                ConfirmationPanel.BackgroundColor = _flashOriginalColor;
            }
        }

        /// <summary>
        /// These statics are shared by every toolbar instance: the logger, the pending-refresh
        /// batch and its flag, and the style menu entries built by AttachStyleMenu.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("", "\u0088e®="));
        private static HashSet<MainToolbar> PendingRefreshes = new HashSet<MainToolbar>();
        private static bool _isRefreshQueued = false;
        private static List<MenuEntry> _styleMenuEntries = null;

        /// <summary>
        /// Reads the paragraph and character format at the selection and mirrors it on the toggles,
        /// colour swatches, alignment and style. It then sets sensitivity for the edit, alignment
        /// and format groups and hides the table panel when the selection leaves a single table.
        /// </summary>
        private void ApplyButtonStates()
        {
            // One format query feeds all the toggles below.
            Organizer.FormatInspector.GetFormat(Organizer.Selection, out ParagraphFormat paragraphFormat, out CharacterFormat characterFormat);
            SetActive(BoldButton, characterFormat.IsBold);
            SetActive(ItalicButton, characterFormat.IsItalic);
            SetActive(UnderlineButton, characterFormat.IsUnderline);
            SetActive(StrikethroughButton, characterFormat.IsStrikethrough);
            SetActive(CodeButton, characterFormat.IsCode);
            SetActive(SuperscriptButton, characterFormat.IsSuperscript);
            SetActive(SubscriptButton, characterFormat.IsSubscript);

            if (TextColorButton != null)
            {
                // An empty colour means no explicit colour at the selection, so the swatch shows
                // the current default.
                if (characterFormat.TextColor != SKColor.Empty)
                {
                    SetColorButtonIcon(TextColorButton, UiHelper.ToPaletteColor(WidgetHelper.ToXwtColor(characterFormat.TextColor)));
                }
                else
                {
                    SetColorButtonIcon(TextColorButton, _defaultTextColor);
                }
            }
            if (HighlightColorButton != null)
            {
                if (characterFormat.HighlightColor != SKColor.Empty)
                {
                    SetColorButtonIcon(HighlightColorButton, UiHelper.ToPaletteColor(WidgetHelper.ToXwtColor(characterFormat.HighlightColor)));
                }
                else
                {
                    SetColorButtonIcon(HighlightColorButton, _defaultHighlightColor);
                }
            }

            // The defaults are refreshed from the theme after the swatches are drawn, so a theme
            // change reaches a default swatch on the next call.
            _defaultTextColor = UiHelper.ToPaletteColor(WidgetHelper.ToXwtColor(Organizer.Theme.TextColor));
            _defaultHighlightColor = UiHelper.ToPaletteColor(WidgetHelper.ToXwtColor(Organizer.Theme.HighlightColor));

            SetActive(BulletListButton, paragraphFormat.IsBulleted);
            SetActive(NumberedListButton, paragraphFormat.IsNumbered);
            SetActive(ChecklistButton, paragraphFormat.IsChecklist);

            // Passed by reference to the common-style query when the selection spans paragraphs.
            var alignmentHint = default(ParagraphAlignment);
            // An unknown alignment is worked out again: from the single paragraph at the start, or
            // from the style shared by all selected paragraphs.
            if (paragraphFormat.Alignment == ParagraphAlignment.Unknown)
            {
                if (OrganizerWrapper.IsSingleParagraph(Organizer.Selection.Start, Organizer.Selection.End))
                {
                    paragraphFormat.Alignment = Organizer.GetAlignment(Organizer.Selection.Start);
                }
                else
                {
                    var commonStyle = OrganizerWrapper.GetCommonParagraphStyle(Organizer.Selection.Start, Organizer.Selection.End, ref alignmentHint, false);
                    paragraphFormat.Alignment = Organizer.StyleMap.GetAlignment(commonStyle);
                }
            }

            // Left stays lit when the alignment is still unknown after the second lookup.
            SetActive(AlignLeftButton, paragraphFormat.Alignment == ParagraphAlignment.Unknown || paragraphFormat.Alignment == ParagraphAlignment.Left);
            SetActive(AlignCenterButton, paragraphFormat.Alignment == ParagraphAlignment.Center);
            SetActive(AlignRightButton, paragraphFormat.Alignment == ParagraphAlignment.Right);

            // Derives the style name from the paragraph format and hands it to ApplyCurrentStyle
            // for the style buttons and the drop-down.
            var styleName = StyleNames.Of(paragraphFormat);
            ApplyCurrentStyle(styleName);

            // The three permission flags start false, so a failure while computing them leaves all
            // three groups disabled.
            var canEdit = false;
            var canAlign = false;
            var canFormat = false;
            // Editing also needs the selection to be outside tables. Alignment ignores code
            // blocks, search and title. Formatting ignores tables but not code blocks, search or
            // title.
            try
            {
                canEdit = !_notesPane.IsReadOnly && !_notesPane.IsLocked && !_notesPane.IsPreviewing && !_notesPane.IsGenerating
                          && !_notesPane.IsInCodeBlock && !_notesPane.Editor.IsInTable(_notesPane.Editor.Selection)
                          && !_notesPane.IsSearching && !_notesPane.IsInTitle;
                canAlign = !_notesPane.IsReadOnly && !_notesPane.IsLocked && !_notesPane.IsPreviewing && !_notesPane.IsGenerating;
                canFormat = !_notesPane.IsReadOnly && !_notesPane.IsLocked && !_notesPane.IsPreviewing && !_notesPane.IsGenerating
                            && !_notesPane.IsInCodeBlock && !_notesPane.IsSearching && !_notesPane.IsInTitle;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // An ArgumentOutOfRangeException from the pane or the table check is logged, and
                // the flags already computed keep their values.
                Logger.Write(LogMessage.Format(string.Concat(Decode("z]/'=?3\u0003K\u0017\u0001ãâþáõÌÄ\u0091Ï×¯¡±û\u0083\u009D\u0084\u0092\u0093vy}uE\tDX\u001E\")'z\u0008\u0006\t\u0019\u000FéêæðÏÉ\u008EÓÓ±ê¢½«\u0092\u0084\u009A\u009C#~~wsDLF\u001B <$#1\u000BL\0\u001FïûæâôÒÂÆÀúç", "\u0091XvÒZd\u00AD\n\u0014å"), $"{ex}"), Array.Empty<object>()), 201);
            }

            // The arrays may hold nulls for buttons not present in any layout; the loops below
            // skip them.
            var editButtons = new[] { EditButton1, EditButton2, EditButton3, EditButton4, EditButton5, EditButton6, EditButton7, EditButton8 };
            var alignmentButtons = new[] { AlignLeftButton, AlignCenterButton, AlignRightButton };
            var formatButtons = new[]
            {
                BoldButton, ItalicButton, UnderlineButton, CodeButton, SubscriptButton, SuperscriptButton, TextColorButton,
                HighlightColorButton, LinkButton, NumberedListButton, BulletListButton, ChecklistButton, StrikethroughButton,
                ClearFormattingButton
            };

            // Each group is sensitive only when the toolbar is editable and its permission flag is
            // set.
            foreach (var button in editButtons)
            {
                if (button != null)
                {
                    button.Sensitive = _isEditable && canEdit;
                }
            }
            foreach (var button in alignmentButtons)
            {
                if (button != null)
                {
                    button.Sensitive = _isEditable && canAlign;
                }
            }
            foreach (var button in formatButtons)
            {
                if (button != null)
                {
                    button.Sensitive = _isEditable && canFormat;
                }
            }

            // The style controls are disabled separately while generating, locked, previewing or
            // in a code block; otherwise they keep the sensitivity set by ApplyCurrentStyle.
            if (_notesPane.IsGenerating || _notesPane.IsLocked || _notesPane.IsPreviewing || _notesPane.IsInCodeBlock)
            {
                if (StyleDropDown != null)
                {
                    StyleDropDown.Sensitive = false;
                }
                if (StyleIconButton != null)
                {
                    StyleIconButton.Sensitive = false;
                }
            }

            // A visible table panel stays open when the selection is a caret inside a table, or a
            // range whose two ends resolve to the same table index.
            if (IsTablePanelVisible)
            {
                var keepTablePanel = false;
                // Both ends must be inside a table before the cell lookup runs.
                if (OrganizerWrapper.IsInTable(Organizer.Selection.Start.Paragraph) && OrganizerWrapper.IsInTable(Organizer.Selection.End.Paragraph))
                {
                    if (!Organizer.Selection.HasRange)
                    {
                        keepTablePanel = true;
                    }
                    else
                    {
                        int startTable = 0, endTable = 0, row = 0, column = 0;
                        TableHelper.FindCell(OrganizerWrapper, Organizer.Selection.Start.Paragraph, ref startTable, ref row, ref column);
                        TableHelper.FindCell(OrganizerWrapper, Organizer.Selection.End.Paragraph, ref endTable, ref column, ref row);
                        if (startTable == endTable)
                        {
                            keepTablePanel = true;
                        }
                    }
                }

                // Hiding the panel goes through the property, which also moves the editor view
                // back up.
                if (!keepTablePanel)
                {
                    IsTablePanelVisible = false;
                }

                // The table action buttons are updated only while the panel is still visible after
                // that check.
                if (IsTablePanelVisible)
                {
                    _insertRowButton.UpdateState();
                    _insertColumnButton.UpdateState();
                    _deleteRowButton.UpdateState();
                    _deleteColumnButton.UpdateState();
                    _deleteTableButton.UpdateState();
                }
            }
        }

        /// <summary>
        /// Menu popup used for the style list, with menu colours applied to both the normal and the
        /// selected item states.
        /// </summary>
        private class StylePopup : PopupMenuWindow
        {
            public StylePopup(Widget anchor, Rectangle bounds, WindowFrame parent, bool modal = false, string title = null, bool closeOnSelect = true, bool takeFocus = true)
                : base(anchor, bounds, parent, null, null, modal, title, closeOnSelect, takeFocus, false)
            {
                // Normal and selected items use the same colours, so the hovered row looks like
                // every other row.
                ItemBackgroundColor = BrainColors.MenuBackgroundColor;
                ItemTextColor = BrainColors.MenuTextColor;
                SelectedItemBackgroundColor = BrainColors.MenuBackgroundColor;
                SelectedItemTextColor = BrainColors.MenuTextColor;
            }
        }
    }
}
