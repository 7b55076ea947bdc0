/*
 * Builds and manages a notes editor toolbar as a vertical box. It holds wrapped rows of formatting
 * widgets, search and replace rows, an optional format row and a confirmation bar for pending
 * generated content. The widgets are built lazily on the first relayout, as six candidate layouts
 * whose approximate widths are summed. Each relayout then picks one layout for the available width
 * and document kind, and packs it greedily into rows. Editor and document events flow through
 * RefreshState into ApplyEditorState on the UI thread, which syncs toggle states, colours, style
 * icons and sensitivity. The static members batch early relayouts, share the style menu items and
 * hold the settings and options dialogs.
 */
using Ixlerio;
using SkiaSharp;

using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__;
using WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio.Core.DataExchange.Converters;

using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____ {
/// <summary>
/// Toolbar widget owned by the object passed to the constructor, through which it reaches the
/// wrapper view, the editor and the document. Every widget lookup after construction depends on
/// BuildWidgets having run, which Relayout triggers on first use. Until then, the button properties
/// return null and the state methods skip them.
/// </summary>
public class NotesToolbar : Xwt.VBox {
    /// <summary>
    /// Added between widths in the row fitting tests; at 0 a row is filled right up to the
    /// available width.
    /// </summary>
    private const double RowSpacing = 0d;
    private const double ColorIconSize = 20d;
    /// <summary>
    /// Serves three roles: spacing inside the confirmation content, the 10 ms flash timer interval,
    /// and the minimum toolbar width before a menu is anchored to its dropdown.
    /// </summary>
    private const double BaseSpacing = 10d;
    /// <summary>
    /// Besides the width of the format selectors, this is also the number of flash timer ticks in
    /// one flash cycle (25), since OnFlashTimerElapsed divides and compares against it.
    /// </summary>
    private const double PickerWidth = 25d;
    /// <summary>
    /// Number of rise-and-fall colour pulses StartFlash runs on the confirmation bar before
    /// stopping.
    /// </summary>
    private const int FlashCycles = 3;

    /// <summary>
    /// Owner supplied at construction; every Editor, Document and WrapperView access goes through
    /// it, so it must stay valid for the toolbar's lifetime.
    /// </summary>
    private readonly ____xx__xx_____x_x___xxx _owner;
    /// <summary>
    /// Created in the constructor with _relayoutDelay and RelayoutOnUiThread; RequestRelayout
    /// passes every relayout request through it.
    /// </summary>
    private WelreLio._x_xxxx___xx_xx_xx_x_._____xxxx___x___xx_xx_<bool> _relayoutDebouncer;
    /// <summary>
    /// False for read-only toolbars; ApplyEditorState and BuildWidgets use it to force most widgets
    /// insensitive, whatever the editor state.
    /// </summary>
    private readonly bool _isEditable;
    /// <summary>
    /// Desired visibility of the toggleable dropdown, kept separately so it can be set before
    /// BuildWidgets creates the widget and applied once it exists.
    /// </summary>
    private bool _toggleableDropDownVisible;
    private Xwt.Label _statusLabel;
    /// <summary>
    /// Set at the start of BuildWidgets so the build runs only once per toolbar.
    /// </summary>
    private bool _widgetsBuilt;
    /// <summary>
    /// Last colours drawn on the text colour and highlight buttons, recorded by SetColorButtonColor
    /// and read by ShowColorPicker as the picker's current colour.
    /// </summary>
    private WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__? _lastTextColor;
    private WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__? _lastHighlightColor;
    private Xwt.HBox _searchRow;
    private WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x.SearchTextEntry _searchEntry;
    private ____x__x_xxxx____xx_xx__ _findNextButton;
    private ____x__x_xxxx____xx_xx__ _findPreviousButton;
    private ____x__x_xxxx____xx_xx__ _closeSearchButton;
    private Xwt.HBox _replaceRow;
    private WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x.SearchTextEntry _replaceEntry;
    private Xwt.Button _replaceButton;
    private Xwt.Button _replaceAllButton;
    private Xwt.VBox _searchSeparator;
    private Xwt.HBox _formatRow;
    private ____x_xx_x___xx__x_x_x_ _formatSelector1;
    private ____x_xx_x___xx__x_x_x_ _formatSelector3;
    private ____x_xx_x___xx__x_x_x_ _formatSelector2;
    private ____x_xx_x___xx__x_x_x_ _formatSelector4;
    private ____x_xx_x___xx__x_x_x_ _formatSelector5;
    private ____x_xx_x___xx__x_x_x_ _formatSelector6;
    private Xwt.VBox _formatSeparator;
    public Xwt.HBox ConfirmationBar;
    private Xwt.VBox _confirmationSeparator;
    private ___x___xx_xxx_xx_x__x__x _acceptButton;
    private ___x___xx_xxx_xx_x__x__x _rejectButton;
    private ___x___xx_xxx_xx_x__x__x _discardButton;
    /// <summary>
    /// Search text that the editor's current search was started with; FindNext, ReplaceCurrent and
    /// replace-all compare it with the entry to tell whether a new search is needed. CloseSearch
    /// clears it to null.
    /// </summary>
    private string _lastSearchText;
    /// <summary>
    /// Nearest ancestor of the width provider type, found and cached by GetAvailableWidth together
    /// with the direct child under it.
    /// </summary>
    private _x__x__xx_xxx_x_xx__x_xx _widthProvider;
    private Xwt.Widget _widthProviderChild;
    /// <summary>
    /// Becomes true at the end of the first Relayout that gets past the parent check; until then an
    /// unready parent defers layout through QueueRelayout.
    /// </summary>
    private bool _laidOutOnce;
    /// <summary>
    /// Width used by the last completed relayout; an unforced relayout at the same width is
    /// skipped.
    /// </summary>
    private double _lastLayoutWidth;
    /// <summary>
    /// Guards RegisterStyleNames so only the first item list given to this toolbar is registered.
    /// </summary>
    private bool _styleKeysRegistered;
    private string _currentStyleName;
    private _x___x_x_x_xx__x_x_x____ _colorPickerWindow;
    private __xx__x____xxx_x___xxx__ _generationDialog;
    /// <summary>
    /// Flash animation state: the timer, the current step inside a 25-step cycle, the bar colour to
    /// return to and the cycles still to run.
    /// </summary>
    private System.Timers.Timer _flashTimer;
    private int _flashStep;
    private Xwt.Drawing.Color _flashBaseColor;
    private int _flashCyclesLeft;

    /// <summary>
    /// Convenience chain through the owner; each access re-reads the owner's current values rather
    /// than caching them.
    /// </summary>
    private Ixlerio.IIxlerioWrapperView WrapperView => _owner._x___x__xx__x_______x_x_;
    public Ixlerio.IIxlerioOrganizer Editor => WrapperView._x_xxx_x_x__xxx_xx_xxx_;
    public Ixlerio._x_x__xxx_x_xx_xx_x_x_x._x_____xx_x__x_x__x_ Document => Editor._xx_xx_x_x___xx__x_;

    /// <summary>
    /// Delay handed to the relayout object built in the constructor: 50 ms on Windows, 500 ms
    /// elsewhere.
    /// </summary>
    private readonly int _relayoutDelay = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows
        ? 50
        : 500;

    /// <summary>
    /// Command key to style name, filled by BuildWidgets and RegisterStyleNames. UpdateCurrentStyle
    /// uses it to toggle style buttons and to find the key whose icon represents the current style.
    /// </summary>
    private Dictionary<string, string> _styleNamesByKey = new Dictionary<string, string>();
    /// <summary>
    /// Row boxes built by the latest Relayout; they are emptied and discarded at the start of the
    /// next one so their widgets can be repacked.
    /// </summary>
    private List<Xwt.HBox> _rows = new List<Xwt.HBox>();
    /// <summary>
    /// Sub-items of the toggleable and secondary dropdowns, replaced by BuildWidgets with the
    /// entries of the last matching item it meets.
    /// </summary>
    public List<MenuEntry> ToggleableDropDownItems = new List<MenuEntry>();
    public List<MenuEntry> SecondaryDropDownItems = new List<MenuEntry>();
    /// <summary>
    /// One widget list per item set, in build order, with the summed width of each at the same
    /// index in _layoutWidths. The same widget instance can appear in several lists.
    /// </summary>
    private readonly List<List<Xwt.Widget>> _layouts = new List<List<Xwt.Widget>>();
    private readonly List<double> _layoutWidths = new List<double>();
    /// <summary>
    /// Command key to widget; GetButton and the many button properties below look widgets up here,
    /// so a key missing from every item set yields null.
    /// </summary>
    private readonly Dictionary<string, Xwt.Widget> _widgetsByKey = new Dictionary<string, Xwt.Widget>();
    /// <summary>
    /// Colours drawn on the colour buttons when the selection has no explicit colour;
    /// ApplyEditorState overwrites them from the editor on every refresh.
    /// </summary>
    private WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ _defaultTextColor = WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._x_____xxxxx____x_;
    private WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ _defaultHighlightColor = WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__.___x_x_x__x__xx_____x_;
    /// <summary>
    /// Captured from the shared setting when the toolbar is created. The confirmation bar handlers
    /// write it back to restore the setting after a preview changes it.
    /// </summary>
    public bool InitialCompareSetting = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx___xxx_x______x_xx__x;

    /// <summary>
    /// Subscribes to bounds, editor and document events immediately, but builds no child widgets;
    /// those come with the first Relayout.
    /// </summary>
    public NotesToolbar(
        ____xx__xx_____x_x___xxx owner,
        bool readOnly) {
        this._owner = owner;
        this._isEditable = !readOnly;
        this.Spacing = 0;

        // Any size change asks for an unforced relayout, which the width comparison in Relayout
        // turns into a no-op when the usable width is unchanged.
        this.BoundsChanged += OnBoundsChanged;

        // Editor state changes and document or search changes all end in RefreshState; Dispose
        // removes these two document handlers and the editor handler.
        this.Editor.____xx__xx__x____x_x__x += OnEditorStateChanged;

        this.Document._xx___x_xxxx_xx_x_x_xx__ += OnSearchResultsChanged;
        this.Document.___xx_xx___x__xx_x__xx__ += OnDocumentChanged;

        this._relayoutDebouncer =
            new WelreLio._x_xxxx___xx_xx_xx_x_._____xxxx___x___xx_xx_<bool>(
                _relayoutDelay,
                RelayoutOnUiThread,
                false);
        // A double press anywhere on the toolbar calls a method on a static instance when that
        // instance exists; single and triple presses are ignored.
        this.ButtonPressed +=
            (sender, e) => {
                if (e.MultiplePress != 2) {
                    return;
                }
                if (_xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__ != null) {
                    _xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__.__xxx___xxx___x______x();
                }
            };
    }

    /// <summary>
    /// Detaches from the editor and document before base disposal so their events cannot reach a
    /// disposed toolbar. The BoundsChanged handler is left attached to this widget itself.
    /// </summary>
    protected override void Dispose(bool disposing) {
        this.Editor.____xx__xx__x____x_x__x -= OnEditorStateChanged;

        this.Document._xx___x_xxxx_xx_x_x_xx__ -= OnSearchResultsChanged;
        this.Document.___xx_xx___x__xx_x__xx__ -= OnDocumentChanged;

        base.Dispose(disposing);
    }

    /// <summary>
    /// Any document change is treated as a search result change so the status label's counts stay
    /// current.
    /// </summary>
    private void OnDocumentChanged(
        object sender,
        EventArgs e) {
        OnSearchResultsChanged(null, null);
    }

    /// <summary>
    /// Called from document events, possibly off the UI thread, and directly with null arguments;
    /// neither argument is read. All work is marshalled to the UI thread.
    /// </summary>
    private void OnSearchResultsChanged(
        object sender,
        Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__x___x_____xxxxxxxxx___ e) {
        Xwt.Application.Invoke(
            () => {
                RefreshState();
                if (_statusLabel == null) {
                    return;
                }
                // Under the editor flag tested here, which ReplaceCurrent and replace-all also
                // check, the label shows the match count with the word count as tooltip. Otherwise
                // it shows the word count with the character count as tooltip.
                if (Editor.____xxx_x_xx___x__x____x) {
                    this._statusLabel.Text = MatchCountText();

                    this._statusLabel.TooltipText = WordCountText();
                } else {
                    this._statusLabel.Text = WordCountText();

                    this._statusLabel.TooltipText = CharacterCountText();
                }
            },
            true);

        return;
    }

    /// <summary>
    /// Reverses a position-dependent XOR applied to string literals; applying it twice with the
    /// same key gives back the input. Only the first four key characters matter, so the key needs
    /// at least four.
    /// </summary>
    private static string Unscramble(
        string text,
        string key)
    {
        // The four key character codes are summed into one seed; the cast to char keeps the sum
        // within 16 bits.
        char value = (char)(
            key[0] +
            key[1] +
            key[2] +
            key[3]);

        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; ++i)
        {
            // The % applies before the ^, so each character is XORed with (seed + 7 * index) mod
            // 255. With a seed of 300, index 0 uses mask 45 and index 1 uses mask 52 (307 mod
            // 255).
            chars[i] = (char)(chars[i] ^ ((int)value + i * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// Chooses a localized text form by count. Any count other than one (zero included) passes form
    /// 1 with the formatted count; exactly one passes form 0 with no arguments. CharacterCountText
    /// and MatchCountText follow the same pattern.
    /// </summary>
    private string WordCountText() {
        // The count is computed twice, once for the test and once for formatting, using the same
        // owner value.
        if (Document.__x_xxxxx__xxxxxx__x__x_(_owner.____xx_x_x__xxx____xx) != 1) {
            return WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                Unscramble("\u0081¹©\u0081\u0098·\u009Dh|`d3sD@]\u0017(<1/", "Éwªã"),
                1,
                new string[] { Document.__x_xxxxx__xxxxxx__x__x_(_owner.____xx_x_x__xxx____xx).ToString(Unscramble("tq", "üÓ\u0010Y})¢g")) });
        }
        return WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
            Unscramble("]uUM\\sY-?=+N0\u0001\u0007\u0018Ôåãüì", "\u001B7¤\u001Cù\u0083²IO"),
            0,
            false);
    }

    private string CharacterCountText() {
        if (Document.________x_x__x___x_xx___(_owner.____xx_x_x__xxx____xx) != 1) {
            return WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                Unscramble("", "à+STR"),
                1,
                new string[] { Document.________x_x__x___x_xx___(_owner.____xx_x_x__xxx____xx).ToString(Unscramble("L9", "e¯b\u008AN|R`")) });
        }
        return WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
            Unscramble("\u00191\u0011\t\0?åáûùï\u008AèÚØ²¦\u00AD¡¹\u0091©\u0099\u0099rfmayQY", "å)|Ë"),
            0,
            false);
    }

    /// <summary>
    /// Match count comes from the editor rather than the document, so it reflects the editor's
    /// active search.
    /// </summary>
    private string MatchCountText() {
        if (Editor._xx__x__________xx__x_ != 1) {
            return WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                Unscramble("éÁÁÙ°\u008Fµ±«\u0089\u009FÚ©fydtktHGN.=#", "ÕÇ±Xå"),
                1,
                new string[] { Editor._xx__x__________xx__x_.ToString(Unscramble("I>", "·MS®\u009Då¥g«")) });
        }
        return WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
            Unscramble("", ""),
            0,
            false);
    }

    /// <summary>
    /// Null-tolerant setter, because any button property returns null when its command key was
    /// absent from every item set.
    /// </summary>
    private void SetToggled(____x__x_xxxx____xx_xx__ button, bool value) {
        if (button == null) {
            return;
        }
        button.__x__x__x___x_xx_x_xx_x = value;
    }

    /// <summary>
    /// Reports whether the given character style is set at the selection start. Only the seven
    /// character styles below are handled, and any other kind throws.
    /// </summary>
    internal bool IsStyleActive(Ixlerio._x__x_xxxx__x___x_x_xx_ styleKind) {
        // When the selection start equals the special position value compared here, no style is
        // reported as active, and no state is read.
        if (Editor._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_ == Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___) {
            return false;
        }

        Ixlerio._x_x__xxx_x_xx_xx_x_x_x.___x__x_x_xx_x__xx___x__ characterState;
        Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_x____xx_xx_x_x___x paragraphState;

        // Fills paragraph and character state for the current selection; only the character state
        // is used in this method.
        Editor._xx___xx_xxxxxx_x__xx__._xxxxxxx_xx__xx__xx_____(
            Editor._xxx_____x___xxxx_xxx,
            out paragraphState,
            out characterState);

        switch (styleKind) {
            case Ixlerio._x__x_xxxx__x___x_x_xx_.Bold:
                return characterState._xxx_xxxxx_x_x_x_x_x__;
            case Ixlerio._x__x_xxxx__x___x_x_xx_.Italic:
                return characterState._xx_xxx_____xxxx_xxx_xxx;
            case Ixlerio._x__x_xxxx__x___x_x_xx_.Underline:
                return characterState.__xxx_xx_x_xx__xxxxxxxx;
            case Ixlerio._x__x_xxxx__x___x_x_xx_.Code:
                return characterState._xx_x_x_xxx____xxx_x_xxx;
            case Ixlerio._x__x_xxxx__x___x_x_xx_.Strikethrough:
                return characterState.__x_x_xx_x__x_xxx__xxx__;
            case Ixlerio._x__x_xxxx__x___x_x_xx_.Subscript:
                return characterState._xxxx___x__xx__x__xx____;
            case Ixlerio._x__x_xxxx__x___x_x_xx_.Superscript:
                return characterState._x__xxx_xx___x__xx_xxx_x;
            default:
                throw new Exception(Unscramble("\u001B;9\u001B\u001A\u0014\u001B\u000Bãé´ýÎÈ×ãÇµ©ó", "") + $"{styleKind}");
        }
    }

    /// <summary>
    /// Schedules ApplyEditorState on the UI thread, so it can be called from any thread.
    /// </summary>
    public void RefreshState() {
        Xwt.Application.Invoke(ApplyEditorState, true);
    }

    private void OnEditorStateChanged(object sender, Ixlerio.____xxxxxx__x___x__x___._xx____xx_xxx_x_xxx__ e) {
        RefreshState();
    }

    /// <summary>
    /// Setting this before BuildWidgets has run only stores the value; BuildWidgets applies it when
    /// the dropdown is created.
    /// </summary>
    public bool ToggleableDropDownVisible {
        get {
            return _toggleableDropDownVisible;
        }
        set {
            _toggleableDropDownVisible = value;
            if (ToggleableDropDown != null) {
                ToggleableDropDown.Visible = _toggleableDropDownVisible;
            }
        }
    }

    /// <summary>
    /// Size changes never force a relayout; only a real change in available width triggers a
    /// repack.
    /// </summary>
    private void OnBoundsChanged(object sender, EventArgs e) {
        RequestRelayout(false);
    }

    public ____x__x__x_xx_xxx_xxx_ ToggleableDropDown { get; private set; }

    public ____x__x__x_xx_xxx_xxx_ SecondaryDropDown { get; private set; }

    /// <summary>
    /// Builds every widget once, grouped into six layouts, one per item set from AppController.
    /// Widgets with the same name key are shared between layouts, so each layout sums only its own
    /// approximate width. It also creates the search, replace, confirmation and format rows, which
    /// Relayout packs beneath the chosen layout.
    /// </summary>
    private void BuildWidgets() {
        _widgetsBuilt = true;
        // Extra top margin of 5 for toolbar widgets when the AppDescription flag tested here is
        // set, 0 otherwise.
        int topMargin = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 5 : 0;
        // Order matters: Relayout treats index 0 as the fallback for rich text with wrapping,
        // indices 0 to 4 as width-based candidates, and the last entry as the layout for
        // non-rich-text documents.
        IReadOnlyCollection<MenuEntry>[] itemSets = new IReadOnlyCollection<MenuEntry>[] {
            AppController.__x___x_xx____x__xxx___,
            AppController._xxx____xx_xx_x___xx__,
            AppController.__xx_xx_x___xxx_____xxxx,
            AppController.___xxxx_x_xx_____xxx_,
            AppController._x__xx_x_x_xx__xx__xx__x,
            AppController.__x_x_x_x__x_xxx_____x_
        };
        // Name key to widget within this build; a later layout that names the same entry reuses
        // the existing widget instead of creating a second one.
        Dictionary<string, Xwt.Widget> widgetsByName = new Dictionary<string, Xwt.Widget>();

        for (int layoutIndex = 0; layoutIndex < itemSets.Length; layoutIndex++) {
            IReadOnlyCollection<MenuEntry> items = itemSets[layoutIndex];
            _layouts.Add(new List<Xwt.Widget>());
            double totalWidth = 0d;
            foreach (MenuEntry item in items) {
                // The name key is the entry kind, extended with the command key or, without a
                // command key, the entry name. The two kind names tested on the next line keep the
                // bare kind as their key.
                string name = item.Kind.ToString() ?? "";
                if (name != Unscramble("", "á\u0088J!?U") && name != Unscramble("", "")) {
                    if (item.Command != null && item.Command.__xx_x_x___x____xxx__x != null) {
                        name = name + Unscramble("Z", "") + item.Command.__xx_x_x___x____xxx__x;
                    } else if (item.Name != "") {
                        name = name + Unscramble("\u009A", "<ÕZYS!ö\u008A") + item.Name;
                    }
                }
                // Three kinds of entry are built by the same factory and shared by name. Only
                // these widgets, and the dropdowns below, register in _widgetsByKey for later
                // lookup.
                if (item.Kind == MenuEntryKind.Button || item.Kind == MenuEntryKind.____x__x___x__xxx__xxx_ || item.Kind == MenuEntryKind._xx__xx_xx__x_x_x_xxx_xx) {
                    Xwt.Widget widget = null;
                    // A reused widget keeps the margins set when it was first created; only its
                    // sensitivity is reassigned below.
                    if (widgetsByName.ContainsKey(name)) {
                        widget = widgetsByName[name];
                    } else {
                        _____x_x___xxx__x__xxxx_ factory = new _____x_x___xxx__x__xxxx_(item);
                        widget = factory.__x_x_x___xx__xx_xx_xxx_;
                        widgetsByName[name] = widget;
                        // Only entries with a command key can later be found by GetButton, and
                        // only those with a non-empty style name take part in style toggling.
                        if (item.Command != null && item.Command.__xx_x_x___x____xxx__x != null) {
                            _widgetsByKey[item.Command.__xx_x_x___x____xxx__x] = widget;
                            string styleName = item.__xxx___x_x_x__x__x____;
                            if (styleName != null && styleName != "") {
                                string commandName = item.Command.__xx_x_x___x____xxx__x;
                                _styleNamesByKey[commandName] = styleName;
                            }
                        }
                        widget.Margin = 1;
                        widget.MarginTop = topMargin;
                    }
                    // The command key matched here stays usable even in a read-only toolbar; every
                    // other shared widget follows _isEditable.
                    if (item.Command?.__xx_x_x___x____xxx__x == Unscramble("&\0\u0002\u0018÷¥ÂëÉÉÚ", "")) {
                        widget.Sensitive = true;
                    } else {
                        widget.Sensitive = _isEditable;
                    }
                    _layouts[layoutIndex].Add(widget);
                    // Width estimate from requested width plus horizontal margins. A widget with
                    // no WidthRequest counts as only its margins, so real rows may run wider than
                    // this sum.
                    double width = widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                    totalWidth += width;
                } else if (item.Kind == MenuEntryKind._x_xxx____x_____xx__x) {
                    _____x_x___xxx__x__xxxx_ factory = new _____x_x___xxx__x__xxxx_(item);
                    Xwt.Widget widget = factory.__x_x_x___xx__xx_xx_xxx_;
                    widget.Margin = 1;
                    widget.MarginTop = topMargin;
                    _layouts[layoutIndex].Add(widget);
                    double width = widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                    totalWidth += width;
                } else if (item.Kind == MenuEntryKind.____xx_x_xx_x__x_x_x) {
                    _layouts[layoutIndex].Add(new _____x_x_x_x_x_xx__xx___ {
                        MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 4 : 0,
                        MarginBottom = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 2 : 2
                    });
                    // Fixed estimate for a separator, independent of its real size.
                    double width = 3d;
                    totalWidth += width;
                } else if (item.Kind == MenuEntryKind.____x__x__xx_xx___x___x_) {
                    ____x__x__x_xx_xxx_xxx_ dropDown;
                    if (widgetsByName.ContainsKey(name)) {
                        dropDown = widgetsByName[name] as ____x__x__x_xx_xxx_xxx_;
                    } else {
                        string iconName = string.Format(Unscramble("(ëïÓêþÏÃ\u009Aÿ§º»£±\u0095Âº\u0097cnud0kCG_2f4f J\u001B\u001C\u001E", ""), item.Name);
                        dropDown = new ____x__x__x_xx_xxx_xxx_(
                            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("rWR+,:?L", "") + item.Name, 0, false),
                            iconName,
                            24,
                            true) {
                            WidthRequest = 150,
                            MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 6 : 2,
                            MarginBottom = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 2 : 4
                        };
                        widgetsByName[name] = dropDown;
                        // This branch reads the command key without a null check, so style
                        // dropdown entries are expected to carry a command.
                        _widgetsByKey[item.Command.__xx_x_x___x____xxx__x] = dropDown;
                        // Runs once per toolbar because of _styleKeysRegistered; a null sub-item
                        // list is ignored there.
                        RegisterStyleNames(item.__xxxxxxxxx___x__xxxx__);
                        if (item.__xxxxxxxxx___x__xxxx__ != null) {
                            AttachStyleMenu(dropDown, item.__xxxxxxxxx___x__xxxx__);
                        }
                    }
                    dropDown.Sensitive = _isEditable;
                    _layouts[layoutIndex].Add(dropDown);
                    double width = 150d;
                    totalWidth += width;
                } else if (item.Kind == MenuEntryKind._________xxx___xx_xxx_xx) {
                    if (widgetsByName.ContainsKey(name)) {
                        ToggleableDropDown = widgetsByName[name] as ____x__x__x_xx_xxx_xxx_;
                    } else {
                        string iconName = string.Format(Unscramble("", "U~Ï=òì"));
                        ToggleableDropDown = new ____x__x__x_xx_xxx_xxx_(
                            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("ÓøóÈÍÝÞï", "Æ\u0010IpO@") + item.Name, 0, false),
                            iconName,
                            24,
                            true) {
                            WidthRequest = 70,
                            MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 5 : 2,
                            MarginBottom = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 1 : 4
                        };
                        widgetsByName[name] = ToggleableDropDown;
                        _widgetsByKey[item.Command.__xx_x_x___x____xxx__x] = ToggleableDropDown;
                        if (item.__xxxxxxxxx___x__xxxx__ != null) {
                            string tooltip = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "Új*²\u009F¼é@S\u000F·zj"), 1, false);
                            AttachMenu(ToggleableDropDown, item.__xxxxxxxxx___x__xxxx__, tooltip);
                        }
                    }
                    // Assigned on every matching entry, so the last layout containing this kind
                    // decides the stored item list.
                    ToggleableDropDownItems = item.__xxxxxxxxx___x__xxxx__;
                    ToggleableDropDown.Sensitive = _isEditable;
                    _layouts[layoutIndex].Add(ToggleableDropDown);
                    double width = 70d;
                    // Applies visibility stored by the ToggleableDropDownVisible setter, which may
                    // have been set before the widget existed.
                    ToggleableDropDown.Visible = _toggleableDropDownVisible;
                    totalWidth += width;
                } else if (item.Kind == MenuEntryKind.__xxxxxxx_xx_x_____x_xx_) {
                    if (widgetsByName.ContainsKey(name)) {
                        SecondaryDropDown = widgetsByName[name] as ____x__x__x_xx_xxx_xxx_;
                    } else {
                        string iconName = string.Format(Unscramble("ÛþøæÙÓÐ®é\u008A°¯\u0088\u009E\u009E\u0088.Nct{FY\u001FvP2('u+\u0007\u0003\u0012\u000Cñ¢ãôÆ", "Ä%ÚÊä¥"));
                        SecondaryDropDown = new ____x__x__x_xx_xxx_xxx_(
                            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("{P+ 55\u0006G", "¡%]\u0014;fÄ") + item.Name, 0, false),
                            iconName,
                            24,
                            true) {
                            WidthRequest = 65,
                            MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 5 : 2,
                            MarginBottom = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 1 : 4
                        };
                        widgetsByName[name] = SecondaryDropDown;
                        _widgetsByKey[item.Command.__xx_x_x___x____xxx__x] = SecondaryDropDown;
                        if (item.__xxxxxxxxx___x__xxxx__ != null) {
                            string tooltip = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("ÀåüõþÈÉ\u009Aõ\u00AD½µ¤ð¬\u0082\u0080\u009Fp}", "ê¾axB\t¤e\u0098\u0096"), 1, false);
                            AttachMenu(SecondaryDropDown, item.__xxxxxxxxx___x__xxxx__, tooltip);
                        }
                    }
                    SecondaryDropDownItems = item.__xxxxxxxxx___x__xxxx__;
                    SecondaryDropDown.Sensitive = _isEditable;
                    _layouts[layoutIndex].Add(SecondaryDropDown);
                    double width = 65d;
                    totalWidth += width;
                } else if (item.Kind == MenuEntryKind._x____x_x__x__xx__x____x) {
                    if (widgetsByName.ContainsKey(name)) {
                        _statusLabel = widgetsByName[name] as Xwt.Label;
                    } else {
                        _statusLabel = new _xxxx__xxx_xx_____xxx_("");
                        _statusLabel.MarginRight = 5;
                        _statusLabel.TextAlignment = Xwt.Alignment.End;
                        _statusLabel.TextColor = ___xxx__x___x___x_xx_.___x_x_x_x_____x_xx___x;
                        widgetsByName[name] = _statusLabel;
                    }
                    _layouts[layoutIndex].Add(_statusLabel);
                    double width = 55d;
                    totalWidth += width;
                }
            }
            // Records the summed width for this layout at the same index as _layouts, which is
            // what the width selection in Relayout relies on.
            _layoutWidths.Add(totalWidth);
        }

        // The search and replace rows start hidden; ShowSearch reveals them and CloseSearch hides
        // them, while Relayout always packs them.
        _searchRow = new Xwt.HBox { Spacing = 0, Visible = false };
        _searchEntry = new WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x.SearchTextEntry(Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__xxxx__xxx__xx_xx_xxx.PlainText, true, false, true) {
            MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 5 : 2,
            MarginBottom = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 2 : 0,
            MarginLeft = 5,
            MarginRight = 2,
            _xx____x___xx_xxxxx_x_xx = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", ""), 0, false)
        };
        // Previous and next buttons drive FindNext with direction false and true; the close button
        // calls CloseSearch.
        _findNextButton = new ____x__x_xxxx____xx_xx__(
            Unscramble("²\u0085\u0091¹qkxv1bHGP6& y\u0017\u0008\r\u0014\u001Fò¦ÁùéÁØ\u009C÷¯³«¦ò\u00AD\u008F\u0089\u008C.w`r", "\u009Aüº\u009469°TFf"),
            Unscramble("", "")) {
            MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 2 : 0
        };
        _findPreviousButton = new ____x__x_xxxx____xx_xx__(
            Unscramble("úÝÙ\u0081¸°±±È©\u0091\u0088h~~h1o@U\\':~\u00191\u0011\t\0TÏçûóî\u008AûÀÜ¶é¾»»", "\u000C\u001FÙ©XÀ²"),
            Unscramble("ÞøêÀßöÞ¨¼\u00A0¤ó´\u0099\u0097\u008F", "¬Y|\u000EÎ\u0002·ÊþN")) {
            MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 2 : 0
        };
        _closeSearchButton = new ____x__x_xxxx____xx_xx__(
            Unscramble("üÇÓÿ¶ª»·Î£\u008B\u0086\u0097pdb7iJORY0d\u001F7+\u0003\u001EZ5íýõä°áÃÝßï¸¡±", "zï\u008A³\u0007ÉÈ"),
            Unscramble("!\u0019\táø×ýÉÓÁÇ\u0092\u0087¥¿½", "Âb\u009C\u00AD¥¤W¨8")) {
            MarginRight = 2,
            MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 2 : 0
        };
        // The entry expands to take the remaining width; the three buttons keep their natural
        // size.
        _searchRow.PackStart(_searchEntry, true);
        _searchRow.PackStart(_findPreviousButton);
        _searchRow.PackStart(_findNextButton);
        _searchRow.PackStart(_closeSearchButton);

        _replaceRow = new Xwt.HBox { Spacing = 0, Visible = false };
        _replaceEntry = new WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x.SearchTextEntry(Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__xxxx__xxx__xx_xx_xxx.PlainText, true, false, true) {
            MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 5 : 2,
            MarginLeft = 5,
            MarginRight = 2
        };
        _replaceEntry._xx____x___xx_xxxxx_x_xx = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("\u008E¨º°¯¦\u008E\u0098\u008Cou GySFP[Z", "·>K\u007FTÀ\u008FG\ró"), 0, false);
        _replaceButton = CreateButton(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "ÑXñ8V©]ç\u0007"), 0, false));
        _replaceAllButton = CreateButton(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("üÖ´¢½\u0090¸\u008A\u009E\u009E\u008A.UkepBITyS*", "§ûh¦åP·ä\u0097×"), 0, false));
        _replaceRow.PackStart(_replaceEntry, true);
        _replaceRow.PackStart(_replaceButton);
        _replaceRow.PackStart(_replaceAllButton);

        // One-pixel line shown and hidden together with the search rows.
        _searchSeparator = new Xwt.VBox { BackgroundColor = ___xxx__x___x___x_xx_._x_xx_x___xx_x____xxx_x, HeightRequest = 1, Visible = false };

        _closeSearchButton.____xx______xxxx_xx_ += (sender, e) => {
            CloseSearch();
        };
        _findNextButton.____xx______xxxx_xx_ += (sender, e) => {
            FindNext(true);
        };
        _findPreviousButton.____xx______xxxx_xx_ += (sender, e) => {
            FindNext(false);
        };
        // Replace moves forward after replacing; replace-all first refreshes a stale search so it
        // acts on the text now in the entry.
        _replaceButton.Clicked += (sender, e) => {
            ReplaceCurrent(true);
        };
        _replaceAllButton.Clicked += (sender, e) => {
            // Same staleness test as ReplaceCurrent: either the editor flag is clear or the entry
            // changed since the last search.
            if (!Editor.____xxx_x_xx___x__x____x || _lastSearchText != _searchEntry._x_____xxx__xxx_x__xxx__) {
                FindNext(true);
            }
            Editor._x_x__x_xxx_xx_x____x_xx(_replaceEntry._x_____xxx__xxx_x__xxx__);
        };
        // Enter and keypad Enter search forward, Escape closes the search; both are marked handled
        // so the entry does not process them further.
        _searchEntry.KeyPressed += (sender, e) => {
            if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter) {
                FindNext(true);
                e.Handled = true;
                return;
            }
            if (e.Key == Xwt.Key.Escape) {
                CloseSearch();
                e.Handled = true;
            }
        };
        // In the replace entry Enter replaces the current match and moves on, and Escape also
        // closes the whole search.
        _replaceEntry.KeyPressed += (sender, e) => {
            if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter) {
                ReplaceCurrent(true);
                e.Handled = true;
                return;
            }
            if (e.Key == Xwt.Key.Escape) {
                CloseSearch();
                e.Handled = true;
            }
        };

        // Hidden bar for confirming pending content, 30 high on Windows and 45 elsewhere; its
        // height feeds the frame shift in ConfirmationBarVisible.
        ConfirmationBar = new Xwt.HBox {
            BackgroundColor = ___xxx__x___x___x_xx_._x__xx__x__xx__x_xx___xx,
            HeightRequest = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows ? 30 : 45,
            Visible = false
        };
        // Expanding spacers on both sides keep the label, combo and buttons centred in the bar.
        Xwt.HBox leftSpacer = new Xwt.HBox { ExpandHorizontal = true };
        Xwt.HBox rightSpacer = new Xwt.HBox { ExpandHorizontal = true };
        Xwt.HBox confirmationContent = new Xwt.HBox {
            Spacing = BaseSpacing,
            MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows ? 0 : 2,
            VerticalPlacement = Xwt.WidgetPlacement.Center,
            HorizontalPlacement = Xwt.WidgetPlacement.Center,
            ExpandHorizontal = true
        };
        _xxxx__xxx_xx_____xxx_ confirmationLabel = new _xxxx__xxx_xx_____xxx_(
            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("·n|je3eBfQ/2)=($\u000F\u001F\u001D\rçùýôÌêßÙØ¬¾¾\u009E\u0088\u0089\u0083\u0099\u009A+Zz\u007FV", "\u0081pj\u009D"), 0, false)
            + Unscramble("·", ""));
        confirmationLabel.MarginBottom = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows ? 0 : 5;
        // Three preview choices; index 1 is the default, and every accept, reject or discard
        // handler resets to it.
        _xx_____xx___x_x_xxxxx_x previewCombo = new _xx_____xx___x_x_xxxxx_x {
            MarginTop = 5,
            MarginBottom = 5,
            MarginRight = 24,
            WidthRequest = 92,
            VerticalPlacement = Xwt.WidgetPlacement.Center,
            HorizontalPlacement = Xwt.WidgetPlacement.Center
        };
        previewCombo.Items.Add(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("q)91(L(\u0019#\u0016êùôòÕïÊØØ¶ª¦°\u008F\u0089\u00AD\u009A\u0092bb`tdNOYS$d\u001E*6\u0001\u0004\u001A\u001Aî", "\u008AÜ\u0010ÇY\nt"), 0, false));
        previewCombo.Items.Add(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("\u009E¸ª\u0080\u009FÝ»k]xxkBDG}$&*$<\u0010\u0002\u001D\u0017ÃèàóõÑÇõÑÞª¢³õ¬\u008C\u0087", "\u000BÏA´.\u0092Â\u0084¦"), 0, false));
        previewCombo.Items.Add(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", ""), 0, false));
        previewCombo.SelectedIndex = 1;
        // Changing the preview shows one of three owner values in the document and updates the
        // compare setting and compare button.
        previewCombo.SelectionChanged += (sender, e) => {
            // Ignored while the bar is hidden, so the buttons' final SelectedIndex = 1 reset after
            // hiding changes nothing in the document.
            if (!ConfirmationBarVisible) {
                return;
            }
            // All three buttons are re-enabled first, and only choice 0 then disables accept.
            _acceptButton.Sensitive = true;
            _rejectButton.Sensitive = true;
            _discardButton.Sensitive = true;
            // The shared compare setting is restored before each choice; only choice 2 overrides
            // it, setting it to true along with an editor flag.
            _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx___xxx_x______x_xx__x = InitialCompareSetting;
            switch (previewCombo.SelectedIndex) {
                // Choice 0 uses the same owner value that reject and discard restore, and accept
                // is disabled while it is shown.
                case 0:
                    Document._x_x___x__x__xxxx_____x_(_owner.____xx_x_x__xxx____xx, _owner._xxxxx__x__xx_x___x_xx_x);
                    _acceptButton.Sensitive = false;
                    break;
                // Choice 1, and any unexpected index, use the owner value that accept commits.
                case 1:
                default:
                    Document._x_x___x__x__xxxx_____x_(_owner.____xx_x_x__xxx____xx, _owner._x_x_____x__x__xxxxxxx__);
                    break;
                case 2:
                    Document._x_x___x__x__xxxx_____x_(_owner.____xx_x_x__xxx____xx, _owner.__xx___xxxxx__x_xxxxxx_x);
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx___xxx_x______x_xx__x = true;
                    Editor.__x_xxxxxxxx___xx_x_xxxx = true;
                    break;
            }
            // Keeps the compare button's toggle in step with the setting just written, as its
            // inverse.
            UpdateCompareButton();
        };
        _acceptButton = new ___x___xx_xxx_xx_x__x__x(
            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("õÑÞª¢³õ£\u0080¤\u009F\u0091sj|oeL^RL$8:5\u000F+\0\u0018\u001BíùÿÝÉÆÂÚÛí\u008B²»º\u0096\u0099", ""), 0, false)) {
            MarginTop = 5,
            MarginBottom = 5,
            WidthRequest = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows ? 60 : 80,
            VerticalPlacement = Xwt.WidgetPlacement.Center,
            HorizontalPlacement = Xwt.WidgetPlacement.Center
        };
        // Accept, reject and discard share one sequence: restore the compare setting, set the
        // document to an owner value, call the document method with true, tell the owner false,
        // hide the bar and clear the pending-state flags. Accept commits the value previewed by
        // choice 1.
        _acceptButton.Clicked += (sender, e) => {
            _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx___xxx_x______x_xx__x = InitialCompareSetting;
            UpdateCompareButton();
            // The value set here is the one previewed by combo choice 1, so accepting keeps the
            // document as it is by default.
            Document._x_x___x__x__xxxx_____x_(_owner.____xx_x_x__xxx____xx, _owner._x_x_____x__x__xxxxxxx__);
            Document.____xxxxxx_xx_xx_xxx__x_(_owner.____xx_x_x__xxx____xx, true);
            _owner._x___xxxxxx_x___xxxxx(false);
            // The bar is hidden before the combo reset at the end, so the selection handler's
            // visibility guard makes that reset silent.
            ConfirmationBarVisible = false;
            AppController._xxx_xxxx_xxx__xx__x___ = null;
            Editor._x___x_xx_x_x_x_x__xxxx = false;
            AppController.IsNoteGenerationPendingConfirmation = false;
            Editor.____________xxx_xx_xx___ = false;
            // Leaves the combo on the default choice for the next time the bar appears.
            previewCombo.SelectedIndex = 1;
        };
        _rejectButton = new ___x___xx_xxx_xx_x__x__x(
            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "³~v°·\u0015ÔI×°Èi\u0003\"x"), 0, false)) {
            MarginTop = 5,
            MarginBottom = 5,
            WidthRequest = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows ? 60 : 80,
            VerticalPlacement = Xwt.WidgetPlacement.Center,
            HorizontalPlacement = Xwt.WidgetPlacement.Center
        };
        // Reject goes back to the value previewed by choice 0. Beyond the shared steps, it calls
        // an editor method with another owner value, sets a static flag and posts a new object
        // through AppController.
        _rejectButton.Clicked += (sender, e) => {
            _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx___xxx_x______x_xx__x = InitialCompareSetting;
            UpdateCompareButton();
            Document._x_x___x__x__xxxx_____x_(_owner.____xx_x_x__xxx____xx, _owner._xxxxx__x__xx_x___x_xx_x);
            Document.____xxxxxx_xx_xx_xxx__x_(_owner.____xx_x_x__xxx____xx, true);
            // Runs after the document has been set back to the choice 0 value and before the owner
            // is told false, matching the shared order.
            Editor._x___x____x_x__x____x__x(_owner._xx_xx_x_xxxxxxxx_x_xx_x, false);
            _owner._x___xxxxxx_x___xxxxx(false);
            ConfirmationBarVisible = false;
            AppController._xxx_xxxx_xxx__xx__x___ = null;
            Editor._x___x_xx_x_x_x_x__xxxx = false;
            AppController.IsNoteGenerationPendingConfirmation = false;
            Editor.____________xxx_xx_xx___ = false;
            _x_xxx____x___x__x_____x.__x___x_x______xxxx_x__x = true;
            AppController._xx__x_x_xx__xx_xx_x_xx.__xx___x__x_x____x_xx_x_(new _xx_xx___x_xxxxx_xx__x__(__x_x__x_xxxxx__x__xx_._x____xx_x_x____x_xxxx__));
            previewCombo.SelectedIndex = 1;
        };
        _discardButton = new ___x___xx_xxx_xx_x__x__x(
            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("GcptpA\u0003uR\u0016!?\"9\r\u00184\u001Fïíý÷éÍÄÜú¯©¨¼®\u008E®\u0098\u0099lhi;XJYRYM\"", "AU©Â¡âÞ"), 0, false)) {
            MarginTop = 5,
            MarginBottom = 5,
            WidthRequest = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows ? 60 : 80,
            VerticalPlacement = Xwt.WidgetPlacement.Center,
            HorizontalPlacement = Xwt.WidgetPlacement.Center
        };
        // Discard repeats reject's document and state reset without the extra editor call, static
        // flag or posted object.
        _discardButton.Clicked += (sender, e) => {
            _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx___xxx_x______x_xx__x = InitialCompareSetting;
            UpdateCompareButton();
            Document._x_x___x__x__xxxx_____x_(_owner.____xx_x_x__xxx____xx, _owner._xxxxx__x__xx_x___x_xx_x);
            Document.____xxxxxx_xx_xx_xxx__x_(_owner.____xx_x_x__xxx____xx, true);
            _owner._x___xxxxxx_x___xxxxx(false);
            ConfirmationBarVisible = false;
            AppController._xxx_xxxx_xxx__xx__x___ = null;
            Editor._x___x_xx_x_x_x_x__xxxx = false;
            AppController.IsNoteGenerationPendingConfirmation = false;
            Editor.____________xxx_xx_xx___ = false;
            previewCombo.SelectedIndex = 1;
        };
        // Only the spacers expand, so the content sits centred in the bar whatever its width.
        confirmationContent.PackStart(leftSpacer, true, true);
        confirmationContent.PackStart(confirmationLabel);
        confirmationContent.PackStart(previewCombo);
        confirmationContent.PackStart(_acceptButton);
        confirmationContent.PackStart(_rejectButton);
        confirmationContent.PackStart(_discardButton);
        confirmationContent.PackStart(rightSpacer, true, true);
        ConfirmationBar.PackStart(confirmationContent, true, true);
        // One-pixel line shown and hidden with the confirmation bar; its height is part of the
        // frame shift.
        _confirmationSeparator = new Xwt.VBox { BackgroundColor = ___xxx__x___x___x_xx_._x_xx_x___xx_x____xxx_x, HeightRequest = 1, Visible = false };

        // Format row of six selectors split by two separators; it starts hidden and is shown
        // through FormatRowVisible, with a fixed height of 30 used in the frame shift.
        _formatRow = new Xwt.HBox { Spacing = 1, HeightRequest = 30, Visible = false, MarginLeft = 5, MarginRight = 2 };
        _xxxx__xxx_xx_____xxx_ formatLabel = new _xxxx__xxx_xx_____xxx_(
            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("\0:(\u0006\u00194\u001C\u0016òâæµöÈÒÛÛ", "?ú\u000B\tBç"), 0, false)
            + Unscramble("¼", "\u0015ç ih¿dj"));
        // Each selector gets an object from AppController of a specific type, then two string
        // arguments. Only the first selector also gets a left margin, placing it after the label.
        _formatSelector1 = new ____x_xx_x___xx__x_x_x_(
            AppController.__xx_x__xx__xxxx_xx_xxx_<WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__._x_xxxx_xx__xxx_______x>(),
            Unscramble("", "=lÞB¸q"),
            Unscramble("cHCX]-.\u007F\u00160\u0012\u0008\u0007/ãëüò°ñÍÑÖ¤\u009C§³°\u0081", "5áÁG\u0011q")) {
            MarginTop = 2,
            MarginLeft = 5,
            WidthRequest = PickerWidth
        };
        _formatRow.PackStart(formatLabel);
        _formatRow.PackStart(_formatSelector1);
        _____x_x_x_x_x_xx__xx___ firstSeparator = new _____x_x_x_x_x_xx__xx___ {
            MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 4 : 2,
            MarginBottom = 2
        };
        _formatRow.PackStart(firstSeparator);
        _formatSelector2 = new ____x_xx_x___xx__x_x_x_(
            AppController.__xx_x__xx__xxxx_xx_xxx_<WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.___xxx__x__x_xx___x_x__x>(),
            Unscramble("", "¹7\u0081g\u0095Ø>"),
            Unscramble("", "h¼æBÖî")) {
            MarginTop = 2,
            WidthRequest = PickerWidth
        };
        _formatSelector3 = new ____x_xx_x___xx__x_x_x_(
            AppController.__xx_x__xx__xxxx_xx_xxx_<WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__x_x_x__x__x_xxx_x_xxx_>(),
            Unscramble("·\u0082\u0094ºrfg{2gOBSK)=z\u0012\u000F\u0008\u0017\u0012\r«ÂüîÄÛ\u0081øÒ°®¡÷\u00AD\u0088\u0098\u0090¿ag~KI@FA\u00123$6", "epÂK«\u0081\u001D"),
            Unscramble("", "jt\u0006óóø¤L®étYM")) {
            MarginTop = 2,
            WidthRequest = PickerWidth
        };
        _formatSelector4 = new ____x_xx_x___xx__x_x_x_(
            AppController.__xx_x__xx__xxxx_xx_xxx_<WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__._xxx_xxx_xxxx_x_xx_x_x_>(),
            Unscramble("ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085ÒMfs~ET\0{S7/\"v\u0011\t\u0019\u0011\u0008¬ÄÿáûæÉßÖ\u0094¸á¦³\u0083", "p\u008E2[Åà\u009B7×¾\u00ADTX`@\u009F"),
            Unscramble("", "")) {
            MarginTop = 2,
            WidthRequest = PickerWidth
        };
        _formatSelector5 = new ____x_xx_x___xx__x_x_x_(
            AppController.__xx_x__xx__xxxx_xx_xxx_<WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.___xx__x_x___xx_xxxx_x_>(),
            Unscramble("", "G]\u000FcÖ³²\u0005ñ¾+\u000C"),
            Unscramble("", "Ãõ\u009CL\u0089EöÊ")) {
            MarginTop = 2,
            WidthRequest = PickerWidth
        };
        _formatRow.PackStart(_formatSelector2);
        _formatRow.PackStart(_formatSelector3);
        _formatRow.PackStart(_formatSelector4);
        _formatRow.PackStart(_formatSelector5);
        _____x_x_x_x_x_xx__xx___ secondSeparator = new _____x_x_x_x_x_xx__xx___ {
            MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 4 : 2,
            MarginBottom = 2
        };
        _formatRow.PackStart(secondSeparator);
        _formatSelector6 = new ____x_xx_x___xx__x_x_x_(
            AppController.__xx_x__xx__xxxx_xx_xxx_<WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__._xxxxxxxxxx_x_x_x__x>(),
            Unscramble("", "?\u0091$ç"),
            Unscramble("3\u0018\u0013èíýþ\u008FæÀÂØ·\u009F³»\u008C\u0082À±\u0089tg{zASKvS/?<6\u0010\u0014?\u001B\u000C", "®7\u0011yE¦\u008F«R\r")) {
            MarginTop = 2,
            WidthRequest = PickerWidth
        };
        _formatRow.PackStart(_formatSelector6);
        _formatSeparator = new Xwt.VBox { BackgroundColor = ___xxx__x___x___x_xx_._x_xx_x___xx_x____xxx_x, HeightRequest = 1, Visible = false };
    }

    /// <summary>
    /// Plain text buttons for the replace row, with a margin of 2 on Windows only.
    /// </summary>
    private Xwt.Button CreateButton(string label) {
        Xwt.Button button = new ___x___xx_xxx_xx_x__x__x(label);
        if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows) {
            button.Margin = 2;
        }
        return button;
    }

    /// <summary>
    /// Pops up a dropdown's menu. When the dropdown can anchor it and the current attachment source
    /// matches the current selection, the menu appears at the dropdown. Otherwise it appears near
    /// the source's position or the mouse.
    /// </summary>
    public void ShowDropDownMenu(____x__x__x_xx_xxx_xxx_ dropDown, List<MenuEntry> items) {
        // Stays true for a source of any other type, so only the two source types tested below can
        // fail the match.
        bool matchesSelection = true;
        WelreLio.Core.Model.IAttachmentSource source = _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_._xxxx_____x___xx__x__xx;
        // For the first source type, a match needs the source id to equal the stored id and the
        // link-like field to be null.
        if (source is WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thoughtSource) {
            matchesSelection = ((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)thoughtSource).Id == _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_.___x__xxxx__xxxx___xxxx
                && _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_.____xxx_x__xx_xx_xxxxx == null;
        } else if (source is WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink linkSource) {
            matchesSelection = _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_.____xxx_x__xx_xx_xxxxx != null
                && ((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)linkSource).Id == ((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)_xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_.____xxx_x__xx_xx_xxxxx).Id
                && (_xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_._x_xxxxx_xxxxxxxx_x____x == null
                    || _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_._x_xxxxx_xxxxxxxx_x____x._x__xxx_____x___xx_xx___ == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Note);
        }
        // Anchoring also needs the toolbar to be wider than BaseSpacing (10) and the static field
        // tested last to be null.
        bool anchorToDropDown = __xxxx__xx____x_x_x____x._x__xx____xxxx_x_xx_x_(dropDown)
            && this.Size.Width > BaseSpacing
            && _xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__.__xx_x___xx_x_xxxxxxx_x_.___xxxx___x_xxxx_xxxx__ == null;
        // Anchored path: the menu is built with the dropdown's window and shown at the dropdown,
        // skipping the position logic below.
        if (anchorToDropDown && matchesSelection) {
            Xwt.Menu menu = AppController._xx__x____x_xxx__xxxx___();
            AppController._x______x_xx_xx____x_xx(null, menu, items, dropDown.ParentWindow as _xx_x___xxx__x_x_x_xx_x_, true, true);
            __xxxx__xx____x_x_x____x._x____x__x__x_xx_xxxxx__(menu, dropDown);
            return;
        }
        // Mouse position is the fallback; the source-specific branches replace it, or return
        // without a menu when their position data is missing.
        float x = (float)Xwt.Desktop.MouseLocation.X;
        float y = (float)Xwt.Desktop.MouseLocation.Y;
        if (source is WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x) {
            if (_xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_.___x_xx_xxxxxx___x_xxx_ == null) {
                return;
            }
            // Twice the vertical gap between the two values is added to the second, so y becomes
            // 2a - b. With a = 120 and b = 100, the offset is 40 and the menu opens at y = 140.
            float offset = (_xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_.___x_xx_xxxxxx___x_xxx_._xxxx____x__x_xx_x_xx_.___x_x_xx___xx__x_xxx_ - _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_.___x_xx_xxxxxx___x_xxx_.___x_x___xxxxxx_x_xxxx_._xx_xx_xx__xx_x___xx__x) * 2f;
            x = _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_.___x_xx_xxxxxx___x_xxx_.___x_x___xxxxxx_x_xxxx_._xx___x_xxx_xx_x__x_x_x_;
            y = _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_.___x_xx_xxxxxx___x_xxx_.___x_x___xxxxxx_x_xxxx_._xx_xx_xx__xx_x___xx__x + offset;
        } else if (source is WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink linkAnchor) {
            WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_._xx____x_x____xxx linkInfo;
            _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_.__xxx__xx_xxx_xx_x_x__x(((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)linkAnchor).Id, out linkInfo);
            if (linkInfo == null) {
                return;
            }
            x = linkInfo.__x_x__x___xxx__xxxxxxxx._x_x_xxxxx_____x_xxxx___;
            y = linkInfo.__x_x__x___xxx__xxxxxxxx.___x_x_xx___xx__x_xxx_;
        }
        // Unanchored path: the menu is built with the current window and popped up at the computed
        // coordinates.
        Xwt.Menu popupMenu = AppController._xx__x____x_xxx__xxxx___();
        AppController._x______x_xx_xx____x_xx(null, popupMenu, items, _xx_x___xxx__x_x_x_xx_x_.Current, true, true);
        popupMenu.Popup(_xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__.__x____x_x__xxxxxxxx_xx_, x, y);
    }

    /// <summary>
    /// Replaces the current match and moves to the next one in the given direction. If the search
    /// is stale, it only searches, so the first press selects a match and a later press replaces
    /// it.
    /// </summary>
    public void ReplaceCurrent(bool forward) {
        if (!Editor.____xxx_x_xx___x__x____x || _lastSearchText != _searchEntry._x_____xxx__xxx_x__xxx__) {
            FindNext(forward);
            return;
        }
        // The replacement happens only when the editor reports the condition tested here;
        // otherwise the call only moves to the next match.
        if (Editor._x___x__xx___x__xx__x_) {
            Editor._x_____x___xx___x__x___x(_replaceEntry._x_____xxx__xxx_x__xxx__);
        }
        Editor._xx_x__xx____xxx_x(forward ? Ixlerio._x__x_x___xx____xxxxxx_x.Forward : Ixlerio._x__x_x___xx____xxxxxx_x.Backward);
    }

    /// <summary>
    /// Ends the search in the editor and hides the search UI. Clearing _lastSearchText makes the
    /// next FindNext start a new search even for the same text.
    /// </summary>
    private void CloseSearch() {
        Editor.__x__x_____xx__xx____xx();
        _lastSearchText = null;
        _searchRow.Visible = false;
        _replaceRow.Visible = false;
        _searchSeparator.Visible = false;
        WrapperView._x_xxxxx_x_x_____x_____();
        // Refreshes the status label, which falls back to word and character counts.
        OnSearchResultsChanged(null, null);
    }

    /// <summary>
    /// Searches the entry text in the given direction. Empty text does nothing, unchanged text
    /// reuses the editor's current search, and changed text starts a new search first.
    /// </summary>
    public void FindNext(bool forward) {
        if (_searchEntry._x_____xxx__xxx_x__xxx__.Length == 0) {
            return;
        }
        if (_lastSearchText != _searchEntry._x_____xxx__xxx_x__xxx__) {
            // The three false arguments are passed unchanged on each new search, so FindNext
            // always starts a search with the same settings.
            Editor._xxxx_xx_xx_x__x_xx__(_searchEntry._x_____xxx__xxx_x__xxx__, false, false, false);
        }
        Editor._xx_x__xx____xxx_x(forward ? Ixlerio._x__x_x___xx____xxxxxx_x.Forward : Ixlerio._x__x_x___xx____xxxxxx_x.Backward);
        // Recorded after moving, so a repeated press with the same text steps through matches
        // instead of restarting the search.
        _lastSearchText = _searchEntry._x_____xxx__xxx_x__xxx__;
        OnSearchResultsChanged(this, null);
    }

    /// <summary>
    /// Reveals the search and replace rows. Focus moves to the entry through a 10 ms callback that
    /// returns false, rather than immediately.
    /// </summary>
    public void ShowSearch() {
        _searchRow.Visible = true;
        _replaceRow.Visible = true;
        _searchSeparator.Visible = true;
        _x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(10, () => {
            _searchEntry.SetFocus();
            return false;
        });
        // Leftover text from an earlier search is searched again at once, so counts and highlights
        // come back with the rows.
        if (_searchEntry._x_____xxx__xxx_x__xxx__.Length > 0) {
            Editor._xxxx_xx_xx_x__x_xx__(_searchEntry._x_____xxx__xxx_x__xxx__, false, false, false);
            _lastSearchText = _searchEntry._x_____xxx__xxx_x__xxx__;
            OnSearchResultsChanged(this, null);
            _searchEntry._________xxx___x_____xx();
        }
    }

    /// <summary>
    /// Showing or hiding the bar also moves the wrapper view's frame vertically by the bar height,
    /// so the content below keeps its position.
    /// </summary>
    public bool ConfirmationBarVisible {
        get {
            return ConfirmationBar != null && ConfirmationBar.Visible;
        }
        set {
            // Returns early when the bar is not built or already in the requested state, so the
            // frame is never shifted twice.
            if (ConfirmationBar == null || value == ConfirmationBar.Visible) {
                return;
            }
            ConfirmationBar.Visible = value;
            _confirmationSeparator.Visible = value;
            // Bar height plus separator height plus one: 30 + 1 + 1 = 32 on Windows and 45 + 1 + 1
            // = 47 elsewhere, made negative when hiding.
            int heightChange = (int)(ConfirmationBar.HeightRequest + _confirmationSeparator.HeightRequest) + 1;
            if (!ConfirmationBar.Visible) {
                heightChange *= -1;
            }
            // Reads the frame, offsets only its vertical position and writes it back.
            SKRect frame = WrapperView._xxx_x____xxx_xxx_x_x_x_();
            frame.Offset(0f, heightChange);
            WrapperView.____xx_x_x________xxx__x(frame);
            // Showing triggers a refresh so button sensitivity reflects the bar's state; hiding
            // does not.
            if (value) {
                RefreshState();
            }
        }
    }

    /// <summary>
    /// Same frame shift as ConfirmationBarVisible, with 30 + 1 + 1 = 32 for the format row and its
    /// separator. ApplyEditorState may set it false again when the selection spans paragraphs.
    /// </summary>
    public bool FormatRowVisible {
        get {
            return _formatRow != null && _formatRow.Visible;
        }
        set {
            if (_formatRow == null || value == _formatRow.Visible) {
                return;
            }
            _formatRow.Visible = value;
            _formatSeparator.Visible = value;
            int heightChange = (int)(_formatRow.HeightRequest + _formatSeparator.HeightRequest) + 1;
            if (!_formatRow.Visible) {
                heightChange *= -1;
            }
            SKRect frame = WrapperView._xxx_x____xxx_xxx_x_x_x_();
            frame.Offset(0f, heightChange);
            WrapperView.____xx_x_x________xxx__x(frame);
            if (value) {
                RefreshState();
            }
        }
    }

    /// <summary>
    /// Returns the width the toolbar may use. It finds the nearest ancestor of the width provider
    /// type, caches that ancestor and the child under it, and asks it for the child's width.
    /// Without such an ancestor, it returns the parent's screen width, or 0 when there is no
    /// parent.
    /// </summary>
    private double GetAvailableWidth() {
        // Caching happens only when the ancestor is found, so without one the parent chain is
        // walked again on every call.
        if (_widthProvider == null) {
            Xwt.Widget parent = this.Parent;
            Xwt.Widget child = this;
            // Climbs the parents, keeping child one level below the current parent, so child ends
            // up as the direct descendant of the provider.
            for (; parent != null && !(parent is _x__x__xx_xxx_x_xx__x_xx); parent = parent.Parent) {
                child = parent;
            }
            if (parent == null) {
                if (this.Parent == null) {
                    return 0d;
                }
                return this.Parent.ScreenBounds.Width;
            }
            // Subscribes once: later events from the provider request an unforced relayout.
            _widthProvider = parent as _x__x__xx_xxx_x_xx__x_xx;
            _widthProviderChild = child;
            _widthProvider._x__x__x_x_xx____x_xxx__ += (sender, e) => {
                RequestRelayout(false);
            };
        }
        // Width is measured for the cached child, not the toolbar itself, so it reflects the slot
        // the provider gives that subtree.
        return _widthProvider._xx_x_x_xxx_x_xxx_x_x___(_widthProviderChild).Width;
    }

    /// <summary>
    /// Collects toolbars whose first relayout arrived before their parent was ready. A single 50 ms
    /// callback retries them all with a forced relayout.
    /// </summary>
    private static void QueueRelayout(NotesToolbar toolbar) {
        // A HashSet, so a toolbar queued several times before the callback is retried once.
        PendingRelayouts.Add(toolbar);
        // Only the first queued toolbar starts the callback; later ones join the pending set.
        if (!_relayoutQueued) {
            _relayoutQueued = true;
            _x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(50, () => {
                foreach (NotesToolbar pending in PendingRelayouts) {
                    // Disposed toolbars, and those whose parent still fails the check, are
                    // skipped. The set is cleared anyway, so they wait for another request.
                    if (!pending.IsDisposed && __xxxx__xx____x_x_x____x._x__xx____xxxx_x_xx_x_(pending.Parent)) {
                        pending.RequestRelayout(true);
                    }
                }
                // Clearing then resetting the flag lets the next early relayout start a fresh
                // callback; returning false ends this one.
                PendingRelayouts.Clear();
                _relayoutQueued = false;
                return false;
            });
        }
    }

    /// <summary>
    /// Every request goes through the relayout object with the same key string; force is passed
    /// through to Relayout.
    /// </summary>
    public void RequestRelayout(bool force) {
        _relayoutDebouncer.___xx_xxxx___xxxx__x___(Unscramble("$./2\u0011\u001F", "Ìæu\u001F~\u00AD¤ñ"), force);
    }

    /// <summary>
    /// Callback from the relayout object, which may run off the UI thread; it marshals to the UI
    /// thread because Relayout throws otherwise.
    /// </summary>
    private void RelayoutOnUiThread(bool force) {
        Xwt.Application.Invoke(() => {
            Relayout(force);
        }, true);
    }

    /// <summary>
    /// Rebuilds the toolbar for the current width. It chooses one of the prepared layouts, packs
    /// its widgets greedily into rows, places the status label, then stacks the rows and the fixed
    /// bars.
    /// </summary>
    public void Relayout(bool force) {
        // Must run on the UI thread, so any caller off that thread should use RequestRelayout or
        // RelayoutOnUiThread.
        if (Xwt.Application.InvokeRequired) {
            throw new Exception(Unscramble("", ""));
        }
        // The first layout waits for a parent that passes the check, through the shared queue.
        // After one success this test is skipped, even if the parent changes later.
        if (!_laidOutOnce && !__xxxx__xx____x_x_x____x._x__xx____xxxx_x_xx_x_(this.Parent)) {
            QueueRelayout(this);
            return;
        }
        // Widgets are built lazily here, so the button properties return null before the first
        // relayout.
        if (!_widgetsBuilt) {
            BuildWidgets();
        }
        double availableWidth = GetAvailableWidth();
        // Unforced requests at the last width do nothing. Forced ones, such as ToggleCountVisible
        // and the queued retry, always repack.
        if (_lastLayoutWidth == availableWidth && !force) {
            return;
        }
        _lastLayoutWidth = availableWidth;
        // Everything is removed first, including row contents, so each widget is free to be packed
        // again into a new row.
        base.Clear();
        foreach (Xwt.HBox row in _rows) {
            row.Clear();
        }
        _rows.Clear();
        // A width of 2 or less leaves the toolbar empty, but the new width is already recorded, so
        // an unforced request at the same width stays empty.
        if (availableWidth <= 2d) {
            return;
        }
        List<Xwt.Widget> layout;
        // Rich text documents choose from layouts 0 to 4. Any other document kind always uses the
        // last layout.
        if (Document._xxxxxxx__x__x_x_____xx == Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__xxxx__xxx__xx_xx_xxx.RichText) {
            // With the shared setting tested here enabled, the layout is picked by width; with it
            // disabled, layout 0 is always used and its rows wrap.
            if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_x_x____xxx___x___x_) {
                int chosenLayout = -1;
                // The last layout is excluded as a width candidate because it is reserved for
                // non-rich-text documents.
                int lastCandidate = _layoutWidths.Count - 2;
                // Takes the first candidate strictly narrower than the available width. With
                // widths 820, 640, 480, 330 and 210, a width of 500 gives layout 2 and a width of
                // 480 gives layout 3.
                for (int i = 0; i <= lastCandidate; i++) {
                    double layoutWidth = _layoutWidths[i];
                    if (availableWidth > layoutWidth) {
                        chosenLayout = i;
                        break;
                    }
                }
                // When nothing fits, the narrowest candidate is used and its widgets wrap onto
                // more rows.
                if (chosenLayout < 0) {
                    chosenLayout = lastCandidate;
                }
                layout = _layouts[chosenLayout];
            } else {
                layout = _layouts[0];
            }
        } else {
            layout = _layouts[_layouts.Count - 1];
        }
        // Greedy row filling: each widget joins the current row if the row's preferred width plus
        // the widget's fits, otherwise it starts a new row.
        int rowIndex = 0;
        for (int i = 0; i < layout.Count; i++) {
            Xwt.Widget widget = layout[i];
            // Shared widgets may still sit in a row from a previous layout; they must be detached
            // before packing into the new rows.
            DetachFromParent(widget);
            // The first widget always opens row 0, whatever its width, so a single very wide
            // widget still gets a row.
            if (i == 0) {
                _rows.Add(new Xwt.HBox { Margin = 0, Spacing = 0 });
                _rows[rowIndex].PackStart(widget);
            } else if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + widget.Surface.GetPreferredSize(true).Width + RowSpacing <= availableWidth) {
                _rows[rowIndex].PackStart(widget);
            } else {
                rowIndex++;
                _rows.Add(new Xwt.HBox { Margin = 0, Spacing = 0 });
                _rows[rowIndex].PackStart(widget);
            }
        }
        // The status label is always taken out of its layout row, then put back at the end of the
        // last row only while the shared count setting is on.
        if (_statusLabel != null) {
            DetachFromParent(_statusLabel);
            if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xx____xx_xxx___xx) {
                // Same fit test as the widgets; when the label does not fit, it gets a row of its
                // own, still packed at the end.
                if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + _statusLabel.Surface.GetPreferredSize(true).Width + RowSpacing <= availableWidth) {
                    _rows[rowIndex].PackEnd(_statusLabel);
                } else {
                    rowIndex++;
                    _rows.Add(new Xwt.HBox());
                    _rows[rowIndex].PackEnd(_statusLabel);
                }
            }
        }
        // A 2-pixel spacer above the rows, on Windows only.
        if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows) {
            base.PackStart(new Xwt.VBox { HeightRequest = 2 });
        }
        // Stacking order is fixed: widget rows, then the search, format and confirmation areas,
        // each below its separator, then a 1-pixel bottom line.
        for (int i = 0; i < _rows.Count; i++) {
            base.PackStart(_rows[i]);
        }
        base.PackStart(_searchSeparator);
        base.PackStart(_searchRow);
        base.PackStart(_replaceRow);
        base.PackStart(_formatSeparator);
        base.PackStart(_formatRow);
        base.PackStart(_confirmationSeparator);
        base.PackStart(ConfirmationBar);
        base.PackStart(new Xwt.VBox { HeightRequest = 1, BackgroundColor = ___xxx__x___x___x_xx_._x_xx_x___xx_x____xxx_x });
        // Repaints colour icons and toggle states after packing, since the widgets may have been
        // recreated in new rows.
        InitializeButtonStates();
        // A width under 50 is logged and retried as a forced relayout 500 ms later, because early
        // measurements can be too small to be real.
        if (availableWidth < 50d) {
            Log._xx_x_xx____xxxxxx_x_xx_(
                WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                    Unscramble("\u001A4\u0016\u000C\u0003W\nêãÿøÀÚ\u008FÁÔ\u00A0¿ºù\u0089\u0094Î\u0083\u0099vr2wAU\\ZKyj", "¨/\u0008t²¬'¢ó\u0084¶")
                    + $"{availableWidth}"
                    + Unscramble("\u0012c\u00184)*\u0003\u001E\0\u0012ìî°ùûÒ\u008CßÛ¸§º¢ý\u008D\u0085ÒÌ18/{n\n", "Ó©\u001F\u009FTÜB²")),
                1137);
            _x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(500, () => {
                RequestRelayout(true);
                return false;
            });
        }
        // Set only here, so a relayout that returned early for width 2 or less leaves the
        // first-layout queueing still active.
        _laidOutOnce = true;
    }

    /// <summary>
    /// Flips the shared count visibility setting, mirrors it on the count toggle button and forces
    /// a relayout to add or drop the status label.
    /// </summary>
    internal void ToggleCountVisible() {
        _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xx____xx_xxx___xx = !_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xx____xx_xxx___xx;
        if (CountToggleButton != null) {
            CountToggleButton.__x__x__x___x_xx_x_xx_x = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xx____xx_xxx___xx;
        }
        RequestRelayout(true);
    }

    public static ___xx_x_xx__xx__xx_x__x_ SettingsDialog { get; private set; }

    public static __x_xxxxxx_xxxxx_x__x OptionsDialog { get; private set; }

    /// <summary>
    /// Shows a modal settings dialog held in SettingsDialog while it is open. The result is
    /// compared with a localized string; on a match, the dialog's serialized value is saved as the
    /// NotesEditorSettings brain setting and the session method is called.
    /// </summary>
    internal static bool ShowSettingsDialog() {
        SettingsDialog = new ___xx_x_xx__xx__xx_x__x_(WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x._xx_x__x__xxx_x_xx__xx_x._x_xxxxx_x__xx___xxxx__());
        // The dialog's return value is compared with a localized string, so confirmation is
        // detected by text, not by a result code.
        if (SettingsDialog._x_xxxxxxx__xxx__x_xx_(_xx_x___xxx__x_x_x_xx_x_.Current) == WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "1I\u001F6\u009F"), 0, false)) {
            WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx brain = (WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx)_xx_x___xxx__x_x_x_xx_x_.Current.ActivePanel._x_xx__x__x___xxxx_x___x;
            ____xx__xx_____x_x___xxx.___x__x_xxxx_xxx__xxx___();
            string value = SettingsDialog._x___x__x_x_xxxx__xx_x__._x__x__xx___x_____x_x__x();
            brain.SetBrainSetting(WelreLio.Core.Model.BrainSettingKey.NotesEditorSettings, value);
            brain.Session._xx_xx__x_x_x_xxx____xx();
            // Cleared on both paths, so SettingsDialog is non-null only while the dialog is open.
            SettingsDialog = null;
            return true;
        }
        SettingsDialog = null;
        return false;
    }

    /// <summary>
    /// On confirmation it reports the dialog's checkbox through optionChecked and returns the
    /// dialog's value. Otherwise optionChecked stays false and it returns null.
    /// </summary>
    internal static Ixlerio._x_x__xxx_x_xx_xx_x_x_x._x___xxx_xxx__xxxxx__xx_ ShowOptionsDialog(out bool optionChecked) {
        optionChecked = false;
        OptionsDialog = new __x_xxxxxx_xxxxx_x__x(WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x._xx_x__x__xxx_x_xx__xx_x._x_xxxxx_x__xx___xxxx__());
        if (OptionsDialog._x_xxxxxxx__xxx__x_xx_(_xx_x___xxx__x_x_x_xx_x_.Current) == WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", ""), 0, false)) {
            if (OptionsDialog._xxxx__xxx_xx__xxxx__x__) {
                optionChecked = true;
            }
            // On this path OptionsDialog is left set, unlike the cancel path below.
            return OptionsDialog.__x_x___xxx_xxxxxx__x__x;
        }
        OptionsDialog = null;
        return null;
    }

    /// <summary>
    /// The cast relies on the widget's current parent being a row box, as Relayout packs layout
    /// widgets and the status label into HBox rows.
    /// </summary>
    private static void DetachFromParent(Xwt.Widget widget) {
        if (widget.Parent != null) {
            ((Xwt.HBox)widget.Parent).Remove(widget);
        }
    }

    /// <summary>
    /// Resets the colour buttons to the default colours and the toggle buttons to the shared
    /// settings. Relayout calls it after every repack; ApplyEditorState later replaces the colours
    /// with those of the selection.
    /// </summary>
    private void InitializeButtonStates() {
        if (TextColorButton != null) {
            SetColorButtonColor(TextColorButton, _defaultTextColor);
        }
        if (HighlightButton != null) {
            SetColorButtonColor(HighlightButton, _defaultHighlightColor);
        }
        if (CountToggleButton != null) {
            CountToggleButton.__x__x__x___x_xx_x_xx_x = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xx____xx_xxx___xx;
        }
        if (OptionToggleButton != null) {
            OptionToggleButton.__x__x__x___x_xx_x_xx_x = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_x__xx____x__xxx_x;
        }
        UpdateCompareButton();
    }

    /// <summary>
    /// The compare button shows the inverse of the shared compare setting: toggled while the
    /// setting is false.
    /// </summary>
    internal void UpdateCompareButton() {
        if (CompareToggleButton != null) {
            CompareToggleButton.__x__x__x___x_xx_x_xx_x = !_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx___xxx_x______x_xx__x;
        }
    }

    /// <summary>
    /// Draws a colour swatch icon of ColorIconSize on the text colour or highlight button and
    /// records the colour. Any other button is ignored.
    /// </summary>
    private void SetColorButtonColor(____x__x_xxxx____xx_xx__ button, WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ color) {
        if (button == TextColorButton) {
            button._x__x_xxxxx_xx_x_xx_x = new _____x_x_xx_x__x__x_x_(Unscramble("JMIqH !!x\u0019\u0001\u0018\u0019\rï÷\u00A0ÜñÂÍÔË\u0091\u0088¢\u00A0¾\u0091Ç¾\u0098\u008Ac~:XME_Ex*>6t\u0011\u0006\u0008", ""), color).WithSize(ColorIconSize);
            _lastTextColor = color;
            return;
        }
        if (button == HighlightButton) {
            button._x__x_xxxxx_xx_x_xx_x = new _____x_x_xx_x__x__x_x_(Unscramble("Y|~`[Q^Pk\u00086)\n\u001C\0\u0006SÍæóþÅÔ\u0080ûÓ·¯¢ö\u0091\u0089\u0099\u0091\u0088-I~tpToUX)g 99", "£s¤QÁ"), color).WithSize(ColorIconSize);
            _lastHighlightColor = color;
        }
    }

    /// <summary>
    /// Returns null for a missing key and for a widget that is not of the button type, such as a
    /// dropdown stored under the key.
    /// </summary>
    private ____x__x_xxxx____xx_xx__ GetButton(string key) {
        if (_widgetsByKey.ContainsKey(key)) {
            return _widgetsByKey[key] as ____x__x_xxxx____xx_xx__;
        }
        return null;
    }

    /// <summary>
    /// Each of these properties is a fresh dictionary lookup on every access, so each returns null
    /// until BuildWidgets has registered the key.
    /// </summary>
    private ____x__x_xxxx____xx_xx__ BoldButton => GetButton(Unscramble("Ûó×ÏÂ\u0096ý©¡°", "³Õö\u0015O\u001A{DÅ"));

    private ____x__x_xxxx____xx_xx__ StrikethroughButton => GetButton(Unscramble("", "÷ÉZ\u0012"));

    private ____x__x_xxxx____xx_xx__ ExtraFormatButton => GetButton(Unscramble("öÐ²¨§õ°\u008C\u009D\u0098\u0088cDzwKGU", "ÎèÌ4"));

    private ____x__x_xxxx____xx_xx__ InsertButton4 => GetButton(Unscramble("", ""));

    private ____x__x_xxxx____xx_xx__ InsertButton3 => GetButton(Unscramble("_wkC^\u001At7=420\u0011", ""));

    private ____x__x_xxxx____xx_xx__ InsertButton1 => GetButton(Unscramble("Hb`~Q\u0007xXL,6<4\u0015\t\u0003$\u0008èî", "\u00A0Ü4TëÄäÎÈßø"));

    private ____x__x_xxxx____xx_xx__ InsertButton2 => GetButton(Unscramble("", "\u001FNÑèJ^u"));

    private ____x__x_xxxx____xx_xx__ InsertButton5 => GetButton(Unscramble("ª\u0084\u0086\u009Cr&FxnAYFu))%", ""));

    private ____x__x_xxxx____xx_xx__ InsertButton6 => GetButton(Unscramble("\u008C¦¤²\u00ADË¥\u009D\u0089g{dC\u007FG@V", ""));

    private ____x__x_xxxx____xx_xx__ InsertButton7 => GetButton(Unscramble("nHZPOm\u0003?+:\u0014\u0019=\u0016ãîõ", "ØKw\u0084¸hiù"));

    private ____x__x_xxxx____xx_xx__ InsertButton8 => GetButton(Unscramble("", "=CäJ©¿¶*"));

    private ____x__x_xxxx____xx_xx__ ItalicButton => GetButton(Unscramble("ZtVLC\u0019w1-?3\u0002", ""));

    private ____x__x_xxxx____xx_xx__ UnderlineButton => GetButton(Unscramble("°iyqh\u000C|^S[7 :4\u0004", "nÁßîu"));

    private ____x__x_xxxx____xx_xx__ CodeButton => GetButton(Unscramble("", ""));

    private ____x__x_xxxx____xx_xx__ SubscriptButton => GetButton(Unscramble("", "½¤\u0090;\u0008qZAÜ\u001Aâ¨\r"));

    private ____x__x_xxxx____xx_xx__ SuperscriptButton => GetButton(Unscramble("", "8&ªPn\u0016\u000F"));

    private ____x__x_xxxx____xx_xx__ BulletListButton => GetButton(Unscramble("<\u0016ôâý»ÐÊÙÅöÊ«¯±©\u0091", "\u0007Ï\u001E}ê¦M«êü"));

    private ____x__x_xxxx____xx_xx__ NumberedListButton => GetButton(Unscramble("¤\u009E\u008Cet YuP^sMS*( (", "é¾¾\u0083oü$ìe"));

    private ____x__x_xxxx____xx_xx__ CheckListButton => GetButton(Unscramble("\u00191\u0011\t\0TÍáüâÞÌÎÑÒ¢¨¶", "w££\u0098¤\u009Ec"));

    private ____x__x_xxxx____xx_xx__ AlignLeftButton => GetButton(Unscramble("QIYQHl\u0003%$*)\t\u0015\u000E", ""));

    private ____x__x_xxxx____xx_xx__ AlignCenterButton => GetButton(Unscramble("", "L±!½¥ª£N\\\nB\u0094\u009A"));

    private ____x__x_xxxx____xx_xx__ AlignRightButton => GetButton(Unscramble("½\u0095vlc9TP_Gh(/'\"", "Å^mb\u0080Ü\u008AãÈ"));

    private ____x__x_xxxx____xx_xx__ CountToggleButton => GetButton(Unscramble("9\u0011ñéà´õÇÈÑÑ¡\u0098º¶\u0097°\u0081\u0087\u0098GdgwT", ""));

    public ____x__x_xxxx____xx_xx__ OptionToggleButton => GetButton(Unscramble("\u008F·º¼³\u008D\u0099ß¬o`iyypZTTS%%18\t", "\r\u001B\u0080\u0018XrÒR\u000C÷"));

    public ____x__x_xxxx____xx_xx__ CompareToggleButton => GetButton(Unscramble("", ""));

    private ____x__x_xxxx____xx_xx__ GenerateButton => GetButton(Unscramble("", "X¹qQî¹t\u0082Î\u000B"));

    private ____x__x_xxxx____xx_xx__ TextColorButton => GetButton(Unscramble("\u008D¥¥½¬È®\u009B\u0097lxWwmC", ""));

    private ____x__x_xxxx____xx_xx__ HighlightButton => GetButton(Unscramble(";\u0013÷ïâ¶ÜÉÁÛÉ\u0080¨³¼", "£µö%\u000F\u0004/ÛI\u000B\u0016ÆO"));

    /// <summary>
    /// Looks up the style icon button by key, returning null when the key is absent.
    /// </summary>
    private ____x__x_xxxx____xx_xx__ StyleIconButton {
        get {
            if (_widgetsByKey.ContainsKey(Unscramble("\u0005=-\u0005\u0014@!\u0013óæôîúÊþÀÂ®¬\u0094¥±\u0095\u0088\u009C\u008DlCedjgYGN.&", "nò\u008A_¹>n"))) {
                return _widgetsByKey[Unscramble("\u0081¹©\u0081\u0098Ü\u00ADnxcskAGaM9++\u0011.\u000C\u001A\u0015\u0017\u0008èÇáèÖëÅÃÊª¢", "a1\u0018%\u0089!znki%1")] as ____x__x_xxxx____xx_xx__;
            }
            return null;
        }
    }

    /// <summary>
    /// Returns null in a read-only toolbar, so style updates leave the dropdown alone there.
    /// </summary>
    private ____x__x__x_xx_xxx_xxx_ ParagraphStyleDropDown {
        get {
            if (_widgetsByKey.ContainsKey(Unscramble("¹\u0091rhg5vF@[[3)?\t\u0015\u0011\u0003\u00139öäâýÏÐÀ", "")) && _isEditable) {
                return _widgetsByKey[Unscramble("TN\\JE\u0013\u0010$\"5\u0005\u0011\u000B\u0019/÷óýýÛÔÂÄß\u00AD¾¾", "")] as ____x__x__x_xx_xxx_xxx_;
            }
            return null;
        }
    }

    /// <summary>
    /// Static: builds the shared style menu items from the first item list it receives, then wires
    /// the dropdown or button to open the paragraph style popup.
    /// </summary>
    public static void AttachStyleMenu(Xwt.Widget dropDown, List<MenuEntry> items) {
        dropDown.TooltipText = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", ""), 1, false);
        // The shared list is built only once for all toolbars, so later item lists are not used
        // for the menu items.
        if (_styleMenuItems == null) {
            _styleMenuItems = new List<__x____xxx__x__x_x_x_>();
            foreach (MenuEntry item in items) {
                __x____xxx__x__x_x_x_ menuItem = new __x____xxx__x__x_x_x_(
                    ___xx__x___xxxxxxxxxx__x._x__x__x__x_x_xxxx___x__,
                    _xxx_xx___xx___xxxx_xx.__xxxxxxx____xx_xxxx_,
                    ___x_x_xx___x_xx___._xxx__xxx_x___xx___x__x,
                    WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.SearchMatchField.Normal);
                // Each menu item's text is formatted from its command key, and it copies two
                // values from the entry, including the style name that ShowParagraphStylePopup
                // compares with the current style.
                menuItem._x_x___x___x__xxx_____x_ = string.Format(Unscramble("\u0090£·\u009B\u0092\u0086\u0087\u009BÒ@narTH^\u001Bu.+6=,H#\u001B\u000Fçú¾ì®Ø\u0082ÃÔ¦", "\u001BÜ\u0008Ä'\u008Bú×!t"), item.Command.__xx_x_x___x____xxx__x);
                menuItem._xxx_x____x_xxx_xxx_____ = true;
                menuItem._x_xx_xx_xxx___xxxxxxx_x = item._x_xxxxx_x__x_xxxxxx__x_;
                menuItem.__x_x_xxx_xxxxx__x____ = item.__xxx___x_x_x__x__x____;
                menuItem.____xxx_xx__x__x_x_xx = ___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_;
                menuItem._xx__xxx___xx_x__xx__x_x = ___xxx__x___x___x_xx_._x_____x_x_x__xxxx__;
                _styleMenuItems.Add(menuItem);
            }
        }
        // A dropdown and a button are wired through different events; a widget of any other type
        // gets only the tooltip.
        if (dropDown is ____x__x__x_xx_xxx_xxx_ styleDropDown) {
            styleDropDown._x_xx__xxxxx___xx_xx_xx_ += (sender, e) => {
                WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x._xx_x__x__xxx_x_xx__xx_x._x____xx_x_xx_x____x__xx.ShowParagraphStylePopup(dropDown, 0d);
            };
            return;
        }
        if (dropDown is ____x__x_xxxx____xx_xx__ styleButton) {
            styleButton.____xx______xxxx_xx_ += (sender, e) => {
                WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x._xx_x__x__xxx_x_xx__xx_x._x____xx_x_xx_x____x__xx.ShowParagraphStylePopup(dropDown, 0d);
            };
        }
    }

    /// <summary>
    /// Shows the given items as a menu anchored at the widget when clicked; the items list is
    /// captured, so later changes to it show up on the next click.
    /// </summary>
    public static void AttachMenu(Xwt.Widget dropDown, List<MenuEntry> items, string tooltip) {
        dropDown.TooltipText = tooltip;
        if (dropDown is ____x__x__x_xx_xxx_xxx_ menuDropDown) {
            menuDropDown._x_xx__xxxxx___xx_xx_xx_ += (sender, e) => {
                Xwt.Menu menu = AppController._xx__x____x_xxx__xxxx___();
                AppController._x______x_xx_xx____x_xx(null, menu, items, dropDown.ParentWindow as _xx_x___xxx__x_x_x_xx_x_, true, true);
                __xxxx__xx____x_x_x____x._x____x__x__x_xx_xxxxx__(menu, dropDown);
            };
            return;
        }
        if (dropDown is ____x__x_xxxx____xx_xx__ menuButton) {
            menuButton.____xx______xxxx_xx_ += (sender, e) => {
                Xwt.Menu menu = AppController._xx__x____x_xxx__xxxx___();
                AppController._x______x_xx_xx____x_xx(null, menu, items, dropDown.ParentWindow as _xx_x___xxx__x_x_x_xx_x_, true, true);
                __xxxx__xx____x_x_x____x._x____x__x__x_xx_xxxxx__(menu, dropDown);
            };
        }
    }

    /// <summary>
    /// Opens the paragraph style popup at the anchor, 150 wide and shifted down by verticalOffset.
    /// Does nothing before AttachStyleMenu has built the shared items.
    /// </summary>
    private void ShowParagraphStylePopup(Xwt.Widget anchor, double verticalOffset = 0d) {
        if (_styleMenuItems == null) {
            return;
        }
        Xwt.Rectangle bounds = __x_x___xx_xxx_xxx_xx___.__x_xx_x____x__x(anchor);
        bounds.Width = 150;
        bounds.Top += verticalOffset;
        ParagraphStylePopup popup = new ParagraphStylePopup(this, bounds, _xx_x___xxx__x_x_x_xx_x_.Current, false, null, true, false);
        // A chosen item's tag maps to a paragraph style; the style is applied, the state refreshed
        // and the popup disposed.
        popup.__x_xx_x___xx___x__x_xx += (sender, e) => {
            Ixlerio._xxx_x__xxx_____x_xx__ style = Ixlerio._xxx_x__xxx_____x_xx__.Paragraph;
            switch (e.__xxxxxx_xx_x__xx_x____.__x_x_xxxxx___x_xx__x__x.NameForSearch) {
                case "h1":
                    style = Ixlerio._xxx_x__xxx_____x_xx__.Heading1;
                    break;
                case "h2":
                    style = Ixlerio._xxx_x__xxx_____x_xx__.Heading2;
                    break;
                case "h3":
                    style = Ixlerio._xxx_x__xxx_____x_xx__.Heading3;
                    break;
                case "h4":
                    style = Ixlerio._xxx_x__xxx_____x_xx__.Heading4;
                    break;
                case "h5":
                    style = Ixlerio._xxx_x__xxx_____x_xx__.Heading5;
                    break;
                case "h6":
                    style = Ixlerio._xxx_x__xxx_____x_xx__.Heading6;
                    break;
                case "p":
                    style = Ixlerio._xxx_x__xxx_____x_xx__.Paragraph;
                    break;
                case "bullets":
                    style = Ixlerio._xxx_x__xxx_____x_xx__.BulletList;
                    break;
                case "numbers":
                    style = Ixlerio._xxx_x__xxx_____x_xx__.NumberedList;
                    break;
                case "checkboxes":
                    style = Ixlerio._xxx_x__xxx_____x_xx__.CheckList;
                    break;
                case "pre":
                    style = Ixlerio._xxx_x__xxx_____x_xx__.Preformatted;
                    break;
                // Any tag outside the eleven listed throws inside the handler, and neither the
                // style change nor the disposal happens.
                default:
                    throw new Exception(Unscramble("", "µ\u009A<Íût\u0092<") + e.__xxxxxx_xx_x__xx_x____.__x_x_xxxxx___x_xx__x__x.NameForSearch);
            }
            Editor._x__x__xxxxx_x__xx___x__(style);
            RefreshState();
            if (popup != null) {
                popup.Dispose();
            }
        };
        // Marks as checked each item whose style name equals the current style, so at most the
        // matching names are checked; with no current style set, none match.
        foreach (__x____xxx__x__x_x_x_ menuItem in _styleMenuItems) {
            menuItem._x_xxx___xx_x_xxxxxxxxxx = _currentStyleName == menuItem.__x_x_xxx_xxxxx__x____;
        }
        popup.___x______xx_xxxxxx(_styleMenuItems);
    }

    /// <summary>
    /// Registers the command key to style name for each item, once per toolbar; a null list does
    /// not use up the one call.
    /// </summary>
    public void RegisterStyleNames(List<MenuEntry> items) {
        if (_styleKeysRegistered || items == null) {
            return;
        }
        _styleKeysRegistered = true;
        foreach (MenuEntry item in items) {
            string key = item.Command.__xx_x_x___x____xxx__x;
            string styleName = item.__xxx___x_x_x__x__x____;
            // Later items with the same command key overwrite earlier ones.
            _styleNamesByKey[key] = styleName;
        }
    }

    /// <summary>
    /// Records the current paragraph style, toggles every registered style button whose style
    /// matches, and updates the style dropdown and style icon button to that style's icon.
    /// </summary>
    private void UpdateCurrentStyle(string styleName) {
        _currentStyleName = styleName;
        // Buttons for every registered key are toggled, so at most the ones sharing the current
        // style name end up on.
        foreach (string key in _styleNamesByKey.Keys) {
            ____x__x_xxxx____xx_xx__ button = GetButton(key);
            if (button != null) {
                string buttonStyle = _styleNamesByKey[key];
                button.__x__x__x___x_xx_x_xx_x = buttonStyle == styleName;
            }
        }
        if (ParagraphStyleDropDown != null) {
            ____x__x__x_xx_xxx_xxx_ dropDown = ParagraphStyleDropDown;
            string matchingKey = null;
            // The loop does not stop at the first match, so when several keys share the style name
            // the last one enumerated decides the icon.
            foreach (string candidate in _styleNamesByKey.Keys) {
                if (_styleNamesByKey[candidate] == styleName) {
                    matchingKey = candidate;
                }
            }
            // A matching key sets the dropdown's icon and label from that key and enables it.
            if (matchingKey != null) {
                Xwt.Drawing.Image icon = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(string.Format(Unscramble("", ")\u009F\u0090}ARIv´®É"), matchingKey), true);
                dropDown.Sensitive = true;
                dropDown._x_xx_x_xxxxx_x__x____x_ = icon;
                dropDown._x__x_x_x___xx_x____x_x_ = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("j_ZS$\"7t", "ÜÓ»¼÷\u0019|") + matchingKey, 0, false);
            } else {
                // Without a match, one special style name gets its own fallback key and keeps the
                // dropdown enabled; any other unmatched style gets a generic key and disables it.
                if (styleName == Unscramble("\u001D\u0002\u0012ñåãöÄÛÛÏÑ¡¸", "Ø/\\\u000C;h-Uh°Ù3û")) {
                    matchingKey = Unscramble("", "m\u0095¯ôpr{m¡");
                    dropDown.Sensitive = true;
                } else {
                    matchingKey = Unscramble("\u0082¼®\u0084\u009BÁ¸\u0092warvqI]WZ6*\"1", "");
                    dropDown.Sensitive = false;
                }
                Xwt.Drawing.Image icon = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(string.Format(Unscramble("ÿÚÜ\u0082µ¯¼²Í®\u0094\u008Bksae2jGP_Z5c\u001A4\u0016\u000C\u0003Y\u0005µñ½êÏÏ", "E¡Øë\u0092ßÈ\u008Eq¶"), matchingKey), true);
                dropDown._x_xx_x_xxxxx_x__x____x_ = icon;
                dropDown._x__x_x_x___xx_x____x_x_ = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("ÉþõòÇÃÐ\u0095", "\\\u0018d±Ô¡dÜ\u0011»J}") + matchingKey, 0, false);
            }
        }
        if (StyleIconButton != null) {
            ____x__x_xxxx____xx_xx__ iconButton = StyleIconButton;
            string iconKey = null;
            // Same last-match search as for the dropdown, with its own fallbacks; the icon button
            // is always re-enabled here.
            foreach (string candidate in _styleNamesByKey.Keys) {
                if (_styleNamesByKey[candidate] == styleName) {
                    iconKey = candidate;
                }
            }
            if (iconKey == null) {
                if (styleName == Unscramble("\u0010ñçæðÐËËÆÈº¦´«", "#ûpíß³")) {
                    iconKey = Unscramble("\u0081¹©\u0081\u0098Ü´td{\u007FmHNaM9++&", "");
                } else {
                    iconKey = Unscramble("", ">l\u00A0\u0093\u00A0\tËÅ\u0007È)á_X^â");
                }
            }
            Xwt.Drawing.Image styleIcon = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(string.Format(Unscramble(")ìîÐëÁÎÀ\u009Bø¦¹º¬°\u0096Ã½\u0096bmtk1hB@^1g+g#K\u001C\u001D\u001D", ""), iconKey), true);
            iconButton.Sensitive = true;
            iconButton._x__x_xxxxx_xx_x_xx_x = styleIcon;
        }
    }

    /// <summary>
    /// Both pickers share one window field, so only one colour picker can be open at a time.
    /// </summary>
    public void ShowHighlightPicker() {
        ShowColorPicker(HighlightButton);
    }

    public void ShowTextColorPicker() {
        ShowColorPicker(TextColorButton);
    }

    /// <summary>
    /// Opens the colour picker for the text colour or highlight button, starting from the last
    /// colour drawn on it. On the picker's event, the button is repainted and the colour applied
    /// to, or cleared from, the selection.
    /// </summary>
    private void ShowColorPicker(____x__x_xxxx____xx_xx__ colorButton) {
        // A picker whose flag is still set blocks a new one, even if it was opened for the other
        // button.
        if (_colorPickerWindow != null && _colorPickerWindow.__x___x_x_x__xxxx_x_xxx) {
            return;
        }
        WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__? currentColor;
        WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ defaultColor;
        if (colorButton == TextColorButton) {
            currentColor = _lastTextColor;
            defaultColor = _defaultTextColor;
        } else if (colorButton == HighlightButton) {
            currentColor = _lastHighlightColor;
            defaultColor = _defaultHighlightColor;
        } else {
            throw new Exception(Unscramble("", "QsrUû\u007F.ßál"));
        }
        // A current colour equal to the default is passed as null, so the picker starts with no
        // explicit colour chosen.
        if (currentColor.HasValue && currentColor.Value == defaultColor) {
            currentColor = null;
        }
        _colorPickerWindow = new _x___x_x_x_xx__x_x_x____(colorButton, currentColor, defaultColor, true, 0, 0);
        // The handler reads the picker through the field, which at that moment still refers to
        // this picker because a second one cannot open while it is shown.
        _colorPickerWindow._xx_x_____x___xxx_x____x += () => {
            SetColorButtonColor(colorButton, _colorPickerWindow.__x___xx__x_xx__xx_x__x);
            if (colorButton == TextColorButton) {
                // A picker value without a colour removes the explicit colour from the selection
                // instead of applying one.
                if (!_colorPickerWindow._xx_x__xxx_x_xx___x_xxxx.HasValue) {
                    Editor.____x__xxx_x_x__xxxxxx__();
                } else {
                    Editor._xxx_xx__xx___x__xx____(_x_xx_xx__x__x_x_xx____.____xxx_x__x_x_x___xxxx(_colorPickerWindow._xx_x__xxx_x_xx___x_xxxx.Value));
                }
            } else if (colorButton == HighlightButton) {
                if (!_colorPickerWindow._xx_x__xxx_x_xx___x_xxxx.HasValue) {
                    Editor.___x__x_xxxxx___xxxx_x();
                } else {
                    Editor._x______xx__xxxxx___x(_x_xx_xx__x__x_x_xx____.____xxx_x__x_x_x___xxxx(_colorPickerWindow._xx_x__xxx_x_xx___x_xxxx.Value));
                }
            } else {
                throw new Exception(Unscramble("ÝõÔÈÜÞÚå¿¼¯\u0093\u008B\u008A´\u0088qx|t", "Ò\u0089ïHªë,\u0091Û"));
            }
            // On Windows the picker is hidden before being disposed.
            if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows) {
                _colorPickerWindow.Hide();
            }
            _colorPickerWindow.Dispose();
        };
        _colorPickerWindow.Show();
    }

    /// <summary>
    /// Public entry point: a null handler falls back to OnGenerationConfirmed, and GenerateButton
    /// is passed as the dialog's anchor widget.
    /// </summary>
    public void ShowGenerationDialog(Ixlerio.IIxlerioOrganizer editor, EventHandler<___x_xxx__x___x_xx_xxx_x> onConfirmed) {
        if (onConfirmed == null) {
            onConfirmed = OnGenerationConfirmed;
        }
        ShowGenerationDialog(editor, GenerateButton, null, onConfirmed);
    }

    /// <summary>
    /// Opens the generation dialog with text taken from the selection, unless one is already open.
    /// The sender becomes the anchor widget, and e is not used.
    /// </summary>
    private void ShowGenerationDialog(Ixlerio.IIxlerioOrganizer editor, object sender, EventArgs e, EventHandler<___x_xxx__x___x_xx_xxx_x> onConfirmed) {
        if (_generationDialog != null && _generationDialog.__x___x_x_x__xxxx_x_xxx) {
            return;
        }
        Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx start = editor._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_;
        string text;
        // When the document check on the selection ends succeeds, the whole paragraph text is
        // fetched along with its start offset.
        if (Document._____x_xxx___x_x_x__x_x(editor._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, editor._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_)) {
            int paragraphOffset;
            string paragraphInfo;
            text = Document._x_xxxxx_x___xxx___(editor._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, true, out paragraphOffset, out paragraphInfo);
            if (Editor._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_) {
                // Selection offsets are made relative to the paragraph: with the paragraph at 100
                // and a selection from 105 to 112, the substring starts at 5 with length 7.
                int from = Editor._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_ - paragraphOffset;
                int to = Editor._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_.___xx______xx__xx_xx_xx_ - paragraphOffset;
                text = text.Substring(from, to - from);
            }
        } else if (editor._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_) {
            text = editor._xx_xx_x_x___xx__x_._xxx__x___xxx__xx_x_x_(editor._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, editor._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_, false).Trim();
            // When the string tested here occurs, the text is cut where the string on the next
            // line first occurs, then trimmed again.
            if (text.IndexOf(Unscramble("\u0015", "\u00920÷dë\u0080")) != -1) {
                text = text.Substring(0, text.IndexOf(Unscramble("\u009F", "\u0091\u000B£UÔY<¡È"))).Trim();
            }
        } else {
            // With no selection, the text comes from the line or paragraph index of the selection
            // start.
            text = editor._xx_xx_x_x___xx__x_.__xxxxx_x_xx___xxx_x__x(start._xxxx__x___xxx_x__x___x_).Trim();
        }
        text = text.Trim();
        // The dialog receives the anchor, a value derived from the selection start, the trimmed
        // text and a zero offset. The handler is attached before Show, so confirmation reaches it.
        _generationDialog = new __xx__x____xxx_x___xxx__(sender as Xwt.Widget, editor.___x_xx___xx__xxx_xx___x(start), text, Xwt.Point.Zero);
        _generationDialog._x_x__x_x_x____xxx_xx_ += onConfirmed;
        _generationDialog.Show();
    }

    /// <summary>
    /// Default confirmation handler: passes the event's value straight to the editor.
    /// </summary>
    private void OnGenerationConfirmed(object sender, ___x_xxx__x___x_xx_xxx_x e) {
        Editor._x____x__xxxxxxxx_x__xxx(e._x____x_x__x__xx__xxx_x);
    }

    /// <summary>
    /// Starts the confirmation bar flash: a 10 ms timer, FlashCycles cycles of 25 ticks each, about
    /// 750 ms in all, starting from the bar's current colour.
    /// </summary>
    public void StartFlash() {
        // A running flash is stopped first, which also puts back the base colour before it is
        // captured again.
        if (_flashTimer != null) {
            StopFlash();
        }
        _flashTimer = new System.Timers.Timer();
        _flashTimer.Interval = BaseSpacing;
        _flashTimer.Elapsed += OnFlashTimerElapsed;
        // The cycle counter is reset here, while the step counter relies on StopFlash having reset
        // it to 0.
        _flashCyclesLeft = FlashCycles;
        _flashBaseColor = ConfirmationBar.BackgroundColor;
        _flashTimer.Start();
    }

    /// <summary>
    /// Elapsed fires on a timer thread, so each tick updates the bar on the UI thread.
    /// </summary>
    private void OnFlashTimerElapsed(object sender, System.Timers.ElapsedEventArgs e) {
        Xwt.Application.Invoke(() => {
            // Step over 25 gives the position in the cycle; the amount rises linearly and falls
            // back. Steps 5 and 20 both give 0.4, and steps 12 and 13 give the peak of 0.96.
            double progress = _flashStep / PickerWidth;
            double amount = progress <= 0.5 ? 2d * progress : 2d * (1d - progress);
            Xwt.Drawing.Color flashColor = GetFlashColor(_flashBaseColor);
            ConfirmationBar.BackgroundColor = Blend(_flashBaseColor, flashColor, amount);
            _flashStep++;
            // After 25 steps the cycle restarts at 0; after the last cycle StopFlash restores the
            // base colour.
            if (_flashStep >= PickerWidth) {
                _flashStep = 0;
                _flashCyclesLeft--;
                if (_flashCyclesLeft <= 0) {
                    StopFlash();
                }
            }
        }, true);
    }

    /// <summary>
    /// Flash colour scales each RGB channel of the base by 3 in dark mode (0.2 becomes 0.6, 0.5
    /// clamps to 1) and by 0.7 otherwise (0.8 becomes 0.56), keeping the alpha.
    /// </summary>
    private Xwt.Drawing.Color GetFlashColor(Xwt.Drawing.Color baseColor) {
        double factor = _x_xxx____x___x__x_____x.IsDarkMode ? 3d : 0.7;
        double red = baseColor.Red * factor;
        double green = baseColor.Green * factor;
        double blue = baseColor.Blue * factor;
        return new Xwt.Drawing.Color(Clamp01(red), Clamp01(green), Clamp01(blue), baseColor.Alpha);
    }

    /// <summary>
    /// Keeps a colour channel within 0 to 1.
    /// </summary>
    private double Clamp01(double value) {
        return Math.Max(0d, Math.Min(1d, value));
    }

    /// <summary>
    /// Linear blend per channel: an amount of 0 gives from, 1 gives to, and 0.4 moves 40 percent of
    /// the way; the alpha always comes from from.
    /// </summary>
    private Xwt.Drawing.Color Blend(Xwt.Drawing.Color from, Xwt.Drawing.Color to, double amount) {
        double red = (to.Red - from.Red) * amount + from.Red;
        double green = (to.Green - from.Green) * amount + from.Green;
        double blue = (to.Blue - from.Blue) * amount + from.Blue;
        return new Xwt.Drawing.Color(red, green, blue, from.Alpha);
    }

    /// <summary>
    /// Stops and releases the timer, resets the step and restores the bar to its colour from before
    /// the flash.
    /// </summary>
    private void StopFlash() {
        if (_flashTimer != null) {
            _flashTimer.Stop();

            _flashTimer.Elapsed -= OnFlashTimerElapsed;

            _flashTimer.Dispose();

            _flashStep = 0;

            this.ConfirmationBar.BackgroundColor = _flashBaseColor;
        }
    }

    /// <summary>
    /// Shared logger for all toolbars, used by the narrow-width warning in Relayout and the error
    /// path in ApplyEditorState.
    /// </summary>
    private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(
        Unscramble("§\u0092gKbvwK\u0002w_2#;9-J \u0017\u0003áÓáúðÁËÃ", "ÓaÖçÜ\u0012"));
    /// <summary>
    /// Toolbars waiting for the batched first relayout, shared by all instances.
    /// </summary>
    private static HashSet<NotesToolbar> PendingRelayouts = new HashSet<NotesToolbar>();
    /// <summary>
    /// True while a batched relayout callback is scheduled, so only one runs at a time.
    /// </summary>
    private static bool _relayoutQueued = false;
    /// <summary>
    /// Style menu items built once by AttachStyleMenu and shared by every toolbar's style popup.
    /// </summary>
    private static List<__x____xxx__x__x_x_x_> _styleMenuItems = null;

    /// <summary>
    /// Syncs the toolbar with the editor's selection: toggles, colour swatches, alignment, the
    /// current style, button sensitivity and the format row's visibility. Runs on the UI thread
    /// through RefreshState.
    /// </summary>
    private void ApplyEditorState() {
        Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_x____xx_xx_x_x___x paragraphState;
        Ixlerio._x_x__xxx_x_xx_xx_x_x_x.___x__x_x_xx_x__xx___x__ characterState;
        // Both states are read once for the whole selection and used throughout the method.
        Editor._xx___xx_xxxxxx_x__xx__._xxxxxxx_xx__xx__xx_____(Editor._xxx_____x___xxxx_xxx, out paragraphState, out characterState);
        SetToggled(BoldButton, characterState._xxx_xxxxx_x_x_x_x_x__);
        SetToggled(ItalicButton, characterState._xx_xxx_____xxxx_xxx_xxx);
        SetToggled(UnderlineButton, characterState.__xxx_xx_x_xx__xxxxxxxx);
        SetToggled(StrikethroughButton, characterState.__x_x_xx_x__x_xxx__xxx__);
        SetToggled(CodeButton, characterState._xx_x_x_xxx____xxx_x_xxx);
        SetToggled(SuperscriptButton, characterState._x__xxx_xx___x__xx_xxx_x);
        SetToggled(SubscriptButton, characterState._xxxx___x__xx__x__xx____);
        if (TextColorButton != null) {
            // An empty colour means the selection has no explicit colour, so the swatch shows the
            // default instead.
            if (characterState.__xx__x_xx___xxxxx != SKColor.Empty) {
                SetColorButtonColor(TextColorButton, _x_xx_xx__x__x_x_xx____.____xxx_x_xx__x______x(__xxxx__xx____x_x_x____x._x__x___xxx_xxxx_x__xx(characterState.__xx__x_xx___xxxxx)));
            } else {
                SetColorButtonColor(TextColorButton, _defaultTextColor);
            }
        }
        if (HighlightButton != null) {
            if (characterState._x_xxxx__xx_x___xxxx_x_ != SKColor.Empty) {
                SetColorButtonColor(HighlightButton, _x_xx_xx__x__x_x_xx____.____xxx_x_xx__x______x(__xxxx__xx____x_x_x____x._x__x___xxx_xxxx_x__xx(characterState._x_xxxx__xx_x___xxxx_x_)));
            } else {
                SetColorButtonColor(HighlightButton, _defaultHighlightColor);
            }
        }
        // The defaults are refreshed after the swatches above have used them, so a changed editor
        // default appears on the next refresh.
        _defaultTextColor = _x_xx_xx__x__x_x_xx____.____xxx_x_xx__x______x(__xxxx__xx____x_x_x____x._x__x___xxx_xxxx_x__xx(Editor.__xx_x_x_x__x_x___xx_x._xx___xx_xx_x_x_xx__x_x));
        _defaultHighlightColor = _x_xx_xx__x__x_x_xx____.____xxx_x_xx__x______x(__xxxx__xx____x_x_x____x._x__x___xxx_xxxx_x__xx(Editor.__xx_x_x_x__x_x___xx_x._x___x_xxx____x_xx_x_));
        SetToggled(BulletListButton, paragraphState.__xx__xx__x_xx_x_x__x__x);
        SetToggled(NumberedListButton, paragraphState.__x_x_xx____x__x_xxx_x);
        SetToggled(CheckListButton, paragraphState._x_xx_x__x__x_x_xx____);
        // When the paragraph alignment is unspecified, it is derived: from the editor at the
        // selection start when the document check passes, otherwise from the paragraph style of
        // the selected range.
        if (paragraphState._xx__x_xx__xx____x_x_ == Ixlerio.__x__x__xxxxxx_xx___xxxx.Unspecified) {
            if (Document._____x_xxx___x_x_x__x_x(Editor._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, Editor._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_)) {
                paragraphState._xx__x_xx__xx____x_x_ = Editor._x_x____x_xx_x__xx__xx_x(Editor._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_);
            } else {
                Ixlerio.__x__x__xxxxxx_xx___xxxx alignmentHint = default;
                Ixlerio._xxx_x__xxx_____x_xx__ paragraphStyle = Document.__xxx_x__xx__xx_____x_x_(Editor._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, Editor._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_, ref alignmentHint, false);
                paragraphState._xx__x_xx__xx____x_x_ = Editor._x_x____xx__x__x_xxxx_x_._x___x__xx___x_x__xxxx_(paragraphStyle);
            }
        }
        // Left is shown as toggled for an alignment that is still unspecified after the fallback,
        // as well as for Left itself.
        SetToggled(AlignLeftButton, paragraphState._xx__x_xx__xx____x_x_ == Ixlerio.__x__x__xxxxxx_xx___xxxx.Unspecified || paragraphState._xx__x_xx__xx____x_x_ == Ixlerio.__x__x__xxxxxx_xx___xxxx.Left);
        SetToggled(AlignCenterButton, paragraphState._xx__x_xx__xx____x_x_ == Ixlerio.__x__x__xxxxxx_xx___xxxx.Center);
        SetToggled(AlignRightButton, paragraphState._xx__x_xx__xx____x_x_ == Ixlerio.__x__x__xxxxxx_xx___xxxx.Right);
        // The style name derived from the paragraph state drives the style buttons, the dropdown
        // icon and the popup's checked item.
        string styleName = Ixlerio.IxlerioUtils._xx___x____x_x_xxx__xx_(paragraphState);
        UpdateCurrentStyle(styleName);

        // All three start false, so if the owner checks throw, the insert, align and format
        // buttons end up disabled.
        bool canInsert = false;
        bool canAlign = false;
        bool canFormat = false;
        // Formatting needs all the owner flags that alignment needs plus three more; inserting
        // needs the formatting flags plus one extra owner check on the selection.
        try {
            canInsert = !_owner._xx_x_x__xxxx__x___x_xxx && !_owner.__xx_x__x__x_xx__x_x___x && !_owner._______x_xxxx_xx_xx____ && !_owner._xx_xxx_x_x_x_x_x___xx_x && !_owner.__x_xxx__x_x__xxxxxx__x_ && !_owner.___xxxxx_xxxxx_xxxx_xxx_._xxxx_xx________xx__x(_owner.___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx) && !_owner.__xxxx_xx_x_x___xx__xx && !_owner._____x_xxx____xx_xxx_;
            canAlign = !_owner._xx_x_x__xxxx__x___x_xxx && !_owner.__xx_x__x__x_xx__x_x___x && !_owner._______x_xxxx_xx_xx____ && !_owner._xx_xxx_x_x_x_x_x___xx_x;
            canFormat = !_owner._xx_x_x__xxxx__x___x_xxx && !_owner.__xx_x__x__x_xx__x_x___x && !_owner._______x_xxxx_xx_xx____ && !_owner._xx_xxx_x_x_x_x_x___xx_x && !_owner.__x_xxx__x_x__xxxxxx__x_ && !_owner.__xxxx_xx_x_x___xx__xx && !_owner._____x_xxx____xx_xxx_;
        } catch (ArgumentOutOfRangeException ex) {
            Log._xx_x_xx____xxxxxx_x_xx_(
                WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                    Unscramble("¥\u0094\u0094m{yyy\u0005IKY$8;?2\nK\u0005\u0011éëëµý×ÞÔÕÏ²¤º¼Â\u009D\u009F×\u0099cy4rLO_ES$8:5\u000FH\t\u0019\u000F¤ø÷íÔÎÀÒ\u009C·¥¾´½\u0087\u009FÔ\u0099v~ewq\u0006^QU1 $>(\u000C\u0018\n@¡", "")
                    + $"{ex}"),
                201);
        }

        // Null entries, for buttons whose keys were not built, are skipped in the loops below.
        ____x__x_xxxx____xx_xx__[] insertButtons = new ____x__x_xxxx____xx_xx__[] {
            InsertButton1,
            InsertButton2,
            InsertButton3,
            InsertButton4,
            InsertButton5,
            InsertButton6,
            InsertButton7,
            InsertButton8
        };
        ____x__x_xxxx____xx_xx__[] alignButtons = new ____x__x_xxxx____xx_xx__[] {
            AlignLeftButton,
            AlignCenterButton,
            AlignRightButton
        };
        ____x__x_xxxx____xx_xx__[] formatButtons = new ____x__x_xxxx____xx_xx__[] {
            BoldButton,
            ItalicButton,
            UnderlineButton,
            CodeButton,
            SubscriptButton,
            SuperscriptButton,
            TextColorButton,
            HighlightButton,
            GenerateButton,
            NumberedListButton,
            BulletListButton,
            CheckListButton,
            StrikethroughButton,
            ExtraFormatButton
        };

        // A read-only toolbar disables every button in these groups regardless of editor state.
        foreach (____x__x_xxxx____xx_xx__ button in insertButtons) {
            if (button != null) {
                button.Sensitive = _isEditable ? canInsert : false;
            }
        }

        foreach (____x__x_xxxx____xx_xx__ button in alignButtons) {
            if (button != null) {
                button.Sensitive = _isEditable ? canAlign : false;
            }
        }

        foreach (____x__x_xxxx____xx_xx__ button in formatButtons) {
            if (button != null) {
                button.Sensitive = _isEditable ? canFormat : false;
            }
        }

        // Under any of these four owner states, the paragraph style widgets are disabled even
        // after UpdateCurrentStyle enabled them.
        if (_owner._xx_xxx_x_x_x_x_x___xx_x || _owner.__xx_x__x__x_xx__x_x___x || _owner._______x_xxxx_xx_xx____ || _owner.__x_xxx__x_x__xxxxxx__x_) {
            if (ParagraphStyleDropDown != null) {
                ParagraphStyleDropDown.Sensitive = false;
            }
            if (StyleIconButton != null) {
                StyleIconButton.Sensitive = false;
            }
        }

        // An open format row stays open only while the selection is valid and lies within one
        // paragraph.
        if (FormatRowVisible) {
            bool withinOneParagraph = false;
            // Both selection ends must pass the document check; otherwise the row closes.
            if (Document._x_xxx_x__xxx_x_xxx__xx(Editor._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_) && Document._x_xxx_x__xxx_x_xxx__xx(Editor._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_)) {
                if (!Editor._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_) {
                    withinOneParagraph = true;
                } else {
                    // The paragraph index of each end is computed. The two scratch values are
                    // output only and are swapped between the calls because neither is read.
                    int startParagraph = 0;
                    int endParagraph = 0;
                    int scratchA = 0;
                    int scratchB = 0;
                    Ixlerio.____xxxxxx__x___x__x___._x___x_____x__xxxxxx_xx_._xx_x_x___x___x_x__xxxxx(Document, Editor._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_, ref startParagraph, ref scratchA, ref scratchB);
                    Ixlerio.____xxxxxx__x___x__x___._x___x_____x__xxxxxx_xx_._xx_x_x___x___x_x__xxxxx(Document, Editor._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_, ref endParagraph, ref scratchB, ref scratchA);
                    if (startParagraph == endParagraph) {
                        withinOneParagraph = true;
                    }
                }
            }

            // Hiding goes through FormatRowVisible, so the frame shifts back by 32.
            if (!withinOneParagraph) {
                FormatRowVisible = false;
            }

            // Only selectors 2 to 6 are refreshed; the first selector is not updated here.
            if (FormatRowVisible) {
                _formatSelector2._x_xxxx___xxxx__x_x_xx__();
                _formatSelector3._x_xxxx___xxxx__x_x_xx__();
                _formatSelector4._x_xxxx___xxxx__x_x_xx__();
                _formatSelector5._x_xxxx___xxxx__x_x_xx__();
                _formatSelector6._x_xxxx___xxxx__x_x_xx__();
            }
        }
    }

    /// <summary>
    /// Popup used for paragraph styles: passes its arguments to the base with fixed nulls and a
    /// trailing false, then sets four inherited properties.
    /// </summary>
    private class ParagraphStylePopup : _x_x_x_x_xx_xxxxxx_____x {
        public ParagraphStylePopup(
            Xwt.Widget anchor,
            Xwt.Rectangle bounds,
            Xwt.WindowFrame ownerWindow,
            bool focusable = false,
            string title = null,
            bool closeOnDeactivate = true,
            bool closeOnSelect = true)
            : base(anchor, bounds, ownerWindow, null, null, focusable, title, closeOnDeactivate, closeOnSelect, false) {
            // The four properties alternate between two shared static values, the same pair
            // AttachStyleMenu gives each style menu item.
            ____x_xx_xx___xx___x_ = ___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_;
            __xxx_______xx_x___x_x_ = ___xxx__x___x___x_xx_._x_____x_x_x__xxxx__;
            __x__x_xx_x__xx_xxxx____ = ___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_;
            __x_xxxxxx_x_______x_xxx = ___xxx__x___x___x_xx_._x_____x_x_x__xxxx__;
        }
    }
}
}
