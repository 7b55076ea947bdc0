/*
 * Builds a toolbar widget from several button-data collections and refreshes it as an organizer
 * and its model change. On the first layout pass each collection becomes one candidate list of
 * widgets with an estimated total width. Widgets are shared by identifier between lists. Each
 * later pass picks one list for the available width and wraps its widgets into rows. Layout
 * requests go through a debouncer and then to the UI thread, and a first request is deferred while
 * the parent is not ready. Button checked and enabled states, colour icons and search status text
 * are recomputed on the UI thread whenever an organizer or model event arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx_xx_xx_x_x_xx_x___xxx;
using Ixlerio.Controls;
using Ixlerio._________xx__x_x_xx__xx;
using Xwt.Drawing;
using Ixlerio._x__x__x_x_xx_x_xxxx___;
using WelreLio.__x_xxxxx____xxxx_x_xx_;
using Color = Xwt.Drawing.Color;
// using Localizer = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using PlatformInfo = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x;
using AttachmentModel = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    /// <summary>
    /// Vertical box whose children are cleared and repacked on every layout pass: first the wrapped
    /// toolbar rows, then the fixed search, replace, style and advanced search bars in a set order.
    /// </summary>
    public class ____x____xxxx_xx___xx : Xwt.VBox
    {
        #region Private Variables

        /// <summary>
        /// The owning object. Its flags decide which button groups are enabled in UpdateButtons,
        /// and it supplies the arguments for the count and search calls. The wrapper view and
        /// organizer are also reached through it.
        /// </summary>
        private readonly _x____xxxxx__xxx____xxx _owner;
        /// <summary>
        /// Collapses bursts of layout requests. It is built in the constructor with _layoutDelay
        /// and OnLayoutDebounced, and each request passes a fixed key string and the force flag.
        /// </summary>
        private WelreLio.__xxx_xxxxx_xxxx__xxx_.__x__x__x_x_x__x___x<bool> _layoutDebouncer;
        /// <summary>
        /// The negation of the constructor's readOnly argument. It is ANDed into the Sensitive
        /// value of almost every toolbar button, so in read-only mode only one action id is left
        /// enabled.
        /// </summary>
        private readonly bool _editable;
        /// <summary>
        /// Backing value for the advanced search popup button's visibility. It can be set before
        /// the toolbars exist, and BuildToolbars applies it when that button is created.
        /// </summary>
        private bool _showAdvancedSearchButton;

        #endregion

        #region Constants

        /// <summary>
        /// Edge length passed to WithSize for the text and background colour icons in SetColorIcon.
        /// </summary>
        private const double IconSize = 20; // Size of the color icons.
        /// <summary>
        /// Used in three ways: as spacing in the advanced search row, as the minimum width in the
        /// popup menu placement check, and as the flash timer interval in milliseconds.
        /// </summary>
        private const double SmallSpacing = 10;
        /// <summary>
        /// Width request of the style bar buttons. It is also the number of timer ticks in one
        /// flash cycle, because OnFlashTimerElapsed divides _flashStep by it and wraps when the
        /// step reaches it.
        /// </summary>
        private const double ToolButtonWidth = 25;
        /// <summary>
        /// Number of full rise-and-fall cycles the flash animation runs before StopFlash restores
        /// the original colour.
        /// </summary>
        private const int FlashRepeatCount = 3; // Nb of times the animation runs.

        #endregion

        /// <summary>
        /// Debounce delay in milliseconds for layout requests: 50 when the platform flag is set,
        /// 500 otherwise.
        /// </summary>
        private readonly int _layoutDelay = PlatformInfo.______x__x_xx_x_x______ ? 50 : 500;

        /// <summary>
        /// Created, or taken from the recycled set, when a label row is met in BuildToolbars. It
        /// stays null when the button data has no label row, and OnModelChanged then skips the text
        /// update.
        /// </summary>
        private Xwt.Label _statusLabel;
        /// <summary>
        /// Set at the start of BuildToolbars so the toolbars are built exactly once, on the first
        /// layout pass that gets past the parent check.
        /// </summary>
        private bool _built;
        /// <summary>
        /// Ancestor of the found type, cached by GetAvailableWidth the first time one is found. Its
        /// layout event is then hooked once to request a layout.
        /// </summary>
        private __xxxx_x__xxxxxxx______x _container;
        /// <summary>
        /// Last colour drawn on the text colour icon. ShowColorPicker reads it as the picker's
        /// current colour. It is null until SetColorIcon first runs for that button.
        /// </summary>
        private __xxxx_xxxxxx_x__xxxxx? _textColor = null;
        /// <summary>
        /// Background counterpart of _textColor, written by SetColorIcon and read by
        /// ShowColorPicker.
        /// </summary>
        private __xxxx_xxxxxx_x__xxxxx? _backgroundColor = null;

        private Xwt.HBox _searchBar;
        private WelreLio.____xxxxx_x_xxx___x__x_._x__xxxx_xx__x_x_x_xx__._____x__x_xx__xxxxx_x___ _searchField;
        private _xx___x__xxx_______x__ _findNextButton;
        private _xx___x__xxx_______x__ _findPreviousButton;
        private _xx___x__xxx_______x__ _closeSearchButton;

        /// <summary>
        /// The direct child of _container on the path up from this widget. The container is asked
        /// for this child's size to get the available width.
        /// </summary>
        private Xwt.Widget _containerChild;

        private Xwt.HBox _replaceBar;
        private WelreLio.____xxxxx_x_xxx___x__x_._x__xxxx_xx__x_x_x_xx__._____x__x_xx__xxxxx_x___ _replaceField;
        private Xwt.Button _replaceButton, _replaceAllButton;

        /// <summary>
        /// One-pixel line shown and hidden together with the search and replace bars.
        /// </summary>
        private Xwt.VBox _searchSeparator;

        private Xwt.HBox _styleBar;
        private _xx___x__xxx_______x__ _styleBarFirstButton;
        /// <summary>
        /// Style bar buttons. UpdateButtons calls the same refresh method on all five while the
        /// style bar is visible.
        /// </summary>
        private _xxx_xxx__x__xx__xxxx_x _styleButton2, _styleButton1, _styleButton3, _styleButton4, _styleButton5;

        private Xwt.VBox _styleBarSeparator;


        /// <summary>
        /// Advanced search bar, built hidden. Its Visible value is what the advanced search
        /// property reads and toggles, and its background is what the flash animation changes.
        /// </summary>
        public Xwt.HBox _x__x_xx___xx_xxx___x__;
        private Xwt.VBox _advancedSearchSeparator;
        /// <summary>
        /// Set at the end of a successful layout pass. Until then a pass whose parent check fails
        /// is deferred through ScheduleLayout instead of running.
        /// </summary>
        private bool _laidOutOnce;
        /// <summary>
        /// Width used by the last layout pass. A non-forced pass with the same width returns early.
        /// It starts at 0.
        /// </summary>
        private double _lastWidth;
        /// <summary>
        /// Makes _x___x__x_x___xxxxxxx__x run once per instance, whatever button list it is given
        /// later.
        /// </summary>
        private bool _tooltipsLoaded;

        private ___xxx___x___xx__xxxxx__ _searchButton1, _searchButton2, _searchButton3;
        /// <summary>
        /// Search text last sent to the organizer. A different field text makes the next find or
        /// replace issue a new search. It is reset to null by CloseSearch.
        /// </summary>
        private string _lastSearchText;
        private ___xxxxxxx___xx_xx_____ _colorPicker;
        private _x___xxxx_x_x_x__xxx___ _folderSelector;

        /// <summary>
        /// Style string from the last UpdateStyleButtons call. ShowStylePopup uses it to mark the
        /// matching menu item.
        /// </summary>
        private string _currentStyle;

        /// <summary>
        /// Drives the flash animation. It is created fresh by each flash request and stopped and
        /// disposed by StopFlash.
        /// </summary>
        private System.Timers.Timer _flashTimer;
        /// <summary>
        /// Tick index inside the current flash cycle, from 0 up to ToolButtonWidth, then wrapped to
        /// 0.
        /// </summary>
        private int _flashStep = 0;
        /// <summary>
        /// Background colour captured when a flash starts. It is the base of the interpolation and
        /// is restored by StopFlash.
        /// </summary>
        private Color _flashOriginalColor;
        private int _flashRepeatsLeft;

        #region Init

        /// <summary>
        /// Wrapper view of the owner. The bar visibility setters read and offset its rectangle, and
        /// CloseSearch calls into it.
        /// </summary>
        Ixlerio.IIxlerioWrapperView WrapperView { get { return _owner._x_xx_x_x_xxx_xx_x___; } }
        /// <summary>
        /// Organizer reached through the wrapper view. Every search, replace, style and colour
        /// command goes to it, and it is also the source of the selection used for state.
        /// </summary>
        public Ixlerio.IIxlerioOrganizer __xx_____xxxxxxxx_x__x => WrapperView._x_x___xxx_xxxx_xxx_x_xx;

        public Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___ __xxxxx___xxx_x_xxxx____ => __xx_____xxxxxxxx_x__x.____xx___xx_x_xxx___xx__;

        /// <summary>
        /// Maps an action id to the string taken from that button's data. UpdateStyleButtons
        /// compares these strings with the current style to set checked states and to find a key
        /// for the popup icons.
        /// </summary>
        Dictionary<string, string> _actionStyles = new();
        /// <summary>
        /// HBoxes from the last layout pass, one per wrapped row. They are emptied and discarded at
        /// the start of each pass.
        /// </summary>
        List<Xwt.HBox> _rows = new();

        /// <summary>
        /// Button data of the search popup row, reassigned each time BuildToolbars meets such a
        /// row.
        /// </summary>
        public List<__xxx_x___xx___xxxxxxx__> __xx____________x_______ = new();

        /// <summary>
        /// Button data of the folder popup row, reassigned each time BuildToolbars meets such a
        /// row.
        /// </summary>
        public List<__xxx_x___xx___xxxxxxx__> _xx__xx_____x_xxx_x__xxx = new();

        /// <summary>
        /// One widget list per button-data collection, in the order of buttonsData in
        /// BuildToolbars. The layout picks a list by index.
        /// </summary>
        readonly List<List<Xwt.Widget>> _toolbarWidgets = new();
        /// <summary>
        /// Estimated total width of each list in _toolbarWidgets, at the same index. It is the sum
        /// of margins plus width requests, or fixed widths for popups, separators and the label.
        /// </summary>
        readonly List<double> _toolbarWidths = new();
        /// <summary>
        /// Widgets registered by action id on first creation. Every named button property looks its
        /// widget up here, and gets null when the action is absent.
        /// </summary>
        readonly Dictionary<string, Xwt.Widget> _widgetsByAction = new();
        /// <summary>
        /// Fallback colour for the text colour icon. UpdateButtons overwrites it from the organizer
        /// on every call.
        /// </summary>
        __xxxx_xxxxxx_x__xxxxx _defaultTextColor = __xxxx_xxxxxx_x__xxxxx.___xx_x_x_xxx_xxx__xxxx_;
        /// <summary>
        /// Fallback colour for the background colour icon. UpdateButtons overwrites it from the
        /// organizer on every call.
        /// </summary>
        __xxxx_xxxxxx_x__xxxxx _defaultBackgroundColor = __xxxx_xxxxxx_x__xxxxx.___x_x___xx___xxx_x___;
        /// <summary>
        /// Instance copy of a static setting. The search mode handler and the three search buttons
        /// write it back to that setting before they act.
        /// </summary>
        public bool __xxx_xx__xx_xx___x_xx = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_____x_xx_xxx___x___;


        /// <summary>
        /// Constructor.
        /// </summary>
        public ____x____xxxx_xx___xx(_x____xxxxx__xxx____xxx owner, bool readOnly)
        {
            // Stored first: the organizer and model properties used on the following lines are
            // reached through _owner.
            _owner = owner;
            _editable = !readOnly;

            // No spacing between the stacked rows and bars, so the fixed height deltas used by the
            // bar visibility setters add up.
            Spacing = 0;

            // Any size change requests a non-forced layout. The pass then does nothing unless the
            // available width changed.
            BoundsChanged += OnBoundsChanged;

            // These three subscriptions are removed in Dispose. Until then the organizer and model
            // hold references to this instance through the handlers.
            __xx_____xxxxxxxx_x__x._xx__x_x___xxxx____x_x_x += OnOrganizerChanged;
            __xxxxx___xxx_x_xxxx____._xxx_________x___x_x_x_ += OnModelChanged;
            __xxxxx___xxx_x_xxxx____._____x__xxxx__x_______ += OnCollectionChanged;

            // The last argument is passed to the debouncer's constructor, which is not shown here.
            _layoutDebouncer = new(_layoutDelay, OnLayoutDebounced, false);

            // Double-clicks on the toolbar background are handled in OnButtonPressed.
            ButtonPressed += OnButtonPressed;
        }

        /// <summary>
        /// Handles the mouse button pressed event.
        /// </summary>
        private void OnButtonPressed(object sender, Xwt.ButtonEventArgs args)
        {
            // Acts only on a double press, and only while the static member is non-null.
            if (args.MultiplePress == 2 && _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_ is not null)
            {
                _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_._xxxxx_x____xx__xxx_xx__();
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Undoes the constructor's subscriptions before the base disposal, so later model or
            // organizer events no longer reach a disposed widget.
            __xx_____xxxxxxxx_x__x._xx__x_x___xxxx____x_x_x -= OnOrganizerChanged;
            __xxxxx___xxx_x_xxxx____._xxx_________x___x_x_x_ -= OnModelChanged;
            __xxxxx___xxx_x_xxxx____._____x__xxxx__x_______ -= OnCollectionChanged;
            base.Dispose(disposing);
        }

        private void OnCollectionChanged(object sender, System.EventArgs e)
        {
            // Collection changes reuse the model change path. OnModelChanged does not read its
            // arguments, so passing nulls is acceptable.
            OnModelChanged(null, null);
        }

        /// <summary>
        /// Called by the toolbar model when there's new info.
        /// </summary>
        private void OnModelChanged(object sender, Ixlerio._x__x__x_x_xx_x_xxxx___.___x_x__x___x__xx__xx___ e)
        {
            // Model events may arrive off the UI thread, so the label and button work is posted to
            // it.
            Xwt.Application.Invoke(new System.Action(() =>
            {
                // Queues a button state refresh first, then updates the status label if one was
                // built.
                _xxxx_x__xx__x_xxxx__xx_();

                if (_statusLabel is null)
                {
                    return;
                }

                // While this organizer flag is set, the label shows the replace count and its
                // tooltip shows the match count. Otherwise it shows the match count with the
                // secondary count as tooltip.
                if (__xx_____xxxxxxxx_x__x._x__xxxx_x_xxx___xx_x___)
                {
                    _statusLabel.Text = GetReplaceCountText();
                    _statusLabel.TooltipText = GetCountText();
                }
                else
                {
                    _statusLabel.Text = GetCountText();
                    _statusLabel.TooltipText = GetSecondaryCountText();
                }
            }), true);
        }

        private string GetCountText()
        {
            // The plural form (index 1, count formatted as an argument) is used for any count
            // other than 1. For example, 0 or 7 take the plural branch, and only 1 takes the
            // singular text.
            if (__xxxxx___xxx_x_xxxx____._xxx__xxxx_xx___x__x_xx(_owner._xx_x_xxx_x_xx____x____) != 1)
            {
                return Localizer.GetText(Unscramble("ÇÿãûÖé×Óµ§½ø\u008A\u008B\u0099\u0096®nzke", "D\u0090\u00831b\u00A0#S#"), 1, new[] { __xxxxx___xxx_x_xxxx____._xxx__xxxx_xx___x__x_xx(_owner._xx_x_xxx_x_xx____x____).ToString(Unscramble("ý\u008A", "\u0006M8(\u0019àî")) });
            }
            else
            {
                return Localizer.GetText(Unscramble("Mee}lcI]O-;~\01\u0017\u0008$\u0015óìü", "Ê¢å¯/Pø"), 0, false);
            }
        }

        private string GetSecondaryCountText()
        {
            // Same singular/plural rule as GetCountText, applied to the model's secondary count.
            if (__xxxxx___xxx_x_xxxx____._x_x__x__xx_xx_xx___xx_x(_owner._xx_x_xxx_x_xx____x____) != 1)
            {
                return Localizer.GetText(Unscramble("", "\u001DÌíõ}"), 1, new[] { __xxxxx___xxx_x_xxxx____._x_x__x__xx_xx_xx___xx_x(_owner._xx_x_xxx_x_xx____x____).ToString(Unscramble("\u009Dê", "y\u0005±£òpÓß«")) });
            }
            else
            {
                return Localizer.GetText(Unscramble("", "\u0002\u00A0®Þè\u008A\tUñÌo2\u001D"), 0, false);
            }
        }

        #endregion

        private string GetReplaceCountText()
        {
            // Plural text for any replace count other than 1, singular text for exactly 1.
            if (__xx_____xxxxxxxx_x__x.____xx___x_xx____xx_x_xx != 1)
            {
                return Localizer.GetText(Unscramble("RL^TKz\"$ 4\u0010G\"\u0012\rðàçÈÄÛÚÚÉ·", "mÒõåÃ\u000Fê¥"), 1, new[] { __xx_____xxxxxxxx_x__x.____xx___x_xx____xx_x_xx.ToString(Unscramble("µ3", "\r;ô¾\u00A0\u009D")) });
            }
            else
            {
                return Localizer.GetText(Unscramble("ÐÊØÖÉ\u0084¬¦¢²\u0096Å\u00A0\u009Cr}cbOAXGU44", "¯®¶\u0089æí8\u00034"), 0, false);
            }
        }

        /// <summary>
        /// Changing the toolbar button checked state.
        /// </summary>
        private void SetButtonChecked(_xx___x__xxx_______x__ button, bool value)
        {
            // Buttons come from FindButton, which returns null when the action is not in the built
            // toolbars, so a missing button is silently skipped.
            if (button is null)
            {
                return;
            }
            button._x___xxx___x_x__xx__x_ = value;
        }

        /// <summary>
        /// Reports a title bar or search item's state from the organizer's presentable state. It
        /// returns false outright when the selection position equals that one enum value.
        /// </summary>
        internal bool _xx___xxxxxxx_x___x__xx(Ixlerio.____x__xxxx____xx___xx__ item)
        {
            if (__xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx == Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx._x__xxx____x___x___xxx_x)
            {
                return false;
            }

            // Fetches both state structs for the current selection. Only the presentable state is
            // read here.
            __xx_____xxxxxxxx_x__x.__xxx__xx__xx_xxx__x_xx.___x__xx_x_x_x_xxxxx_x_x(__xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_, out Ixlerio._x__x__x_x_xx_x_xxxx___._xx__x_x___x_x___x_____ toolbarModelState, out Ixlerio._x__x__x_x_xx_x_xxxx___.__xxxxxx___x____xx_x_ toolbarPresentableState);

            switch (item)
            {
                case Ixlerio.____x__xxxx____xx___xx__.kzMenuIconInTitleBar:
                    return toolbarPresentableState.__x_xxxx_xx_x_x__x_x__xx;

                case Ixlerio.____x__xxxx____xx___xx__.kzExpandButtonInTitleBar:
                    return toolbarPresentableState._xxx_x_x__xx_x___x__xx__;

                case Ixlerio.____x__xxxx____xx___xx__.kzPinOrUnpinButtonInTitleBar:
                    return toolbarPresentableState.__x_xxxxx__xx_____x_xx_;

                case Ixlerio.____x__xxxx____xx___xx__.kzAdvancedSearchButton:
                    return toolbarPresentableState.___xx__xx____xx_x_xx__xx;

                case Ixlerio.____x__xxxx____xx___xx__.kzSearchTextField:
                    return toolbarPresentableState._xxx___xx_x___x_x_x_x_;

                case Ixlerio.____x__xxxx____xx___xx__.kzSearchOptions:
                    return toolbarPresentableState.__x_xx_xxx___x_x___xxx_x;

                case Ixlerio.____x__xxxx____xx___xx__.kzActionsButton:
                    return toolbarPresentableState.___x_x___xxxx___x__x_xxx;

                default:
                    // Any item not listed above is an error, reported with the item appended to
                    // the message.
                    throw new Exception(Unscramble("\\~rfUIPN$,o01\u0005\u000C&\0ðâ®", "¬\u0006ôaáÊ\u0088v") + item);
            }
        }

        /// <summary>
        /// Organizer callback; the event carries no data.
        /// </summary>
        private void OnOrganizerChanged(object sender, Ixlerio._xxxx_x___xxx_x__x_xx_xx._x__x_xxxxxx_x_________ e)
        {
            // Organizer changes carry no data, so the handler just queues a full button refresh.
            _xxxx_x__xx__x_xxxx__xx_();
        }

        /// <summary>
        /// Updates the button states on the UI thread.
        /// </summary>
        public void _xxxx_x__xx__x_xxxx__xx_()
        {
            // Safe to call from any thread: UpdateButtons itself always runs on the UI thread.
            Xwt.Application.Invoke(new System.Action(UpdateButtons), true);
        }

        /// <summary>
        /// Shows or hides the advanced search popup button.
        /// </summary>
        public bool _xx__xx_xxx_xx_xx_x___xx
        {
            // Reads the stored flag, not the widget, so it is correct before the toolbars are
            // built.
            get => _showAdvancedSearchButton;
            set
            {
                _showAdvancedSearchButton = value;

                // The popup button exists only after BuildToolbars, which applies the stored flag
                // at creation.
                if (_____x_x_xxxxx__xxxx_x_x is not null)
                {
                    _____x_x_xxxxx__xxxx_x_x.Visible = _showAdvancedSearchButton;
                }
            }
        }

        private void OnBoundsChanged(object sender, System.EventArgs e)
        {
            // Non-forced, so a bounds change at the same width costs only the width lookup.
            __x_x_x____xx____x_x__x(false);
        }

        /// <summary>
        /// #1 toolbar
        /// </summary>
        public _xx__xx_x_x_xx___xxxx_xx _____x_x_xxxxx__xxxx_x_x { get; private set; }

        /// <summary>
        /// #2 toolbar
        /// </summary>
        public _xx__xx_x_x_xx___xxxx_xx ____x____x_x_xxxxxx_xx_x { get; private set; }

        /// <summary>
        /// Process the buttons and create the Xwt toolbars.
        /// </summary>
        private void BuildToolbars()
        {
            // Set first, so a later layout pass never rebuilds the widgets.
            _built = true;

            // Top margin of plain buttons: 5 when the platform flag is set, otherwise 0.
            int marginForTopIconsToExceedTheToolbarHeight = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 5 : 0;

            // Six collections, each becoming one candidate layout at the same index. The layout
            // pass picks among all but the last in responsive mode, and uses the last in the other
            // mode, so this order matters.
            IReadOnlyCollection<__xxx_x___xx___xxxxxxx__>[] buttonsData = new IReadOnlyCollection<__xxx_x___xx___xxxxxxx__>[] { __x_x____xx_x_x_____x._x____x_x__x_x_xxx_x_, __x_x____xx_x_x_____x.___x__x__xx__xx__xxx_x_, __x_x____xx_x_x_____x.___x_xxx_xx___x__x_x__, __x_x____xx_x_x_____x.__xxx_x__xxxxxx_____x___, __x_x____xx_x_x_____x._xxx__x_xxxx_x____x__xx, __x_x____xx_x_x_____x._x__x_x_xxxxxxxx_xxxx__ };

            // Widgets keyed by identifier across all six collections. A button appearing in
            // several collections becomes one widget shared by several candidate lists, and Detach
            // moves it between rows.
            Dictionary<string, Xwt.Widget> recycledControls = new();

            // One pass per collection. Each fills a new widget list and records its estimated
            // width.
            for (int i = 0; i < buttonsData.Length; i++)
            {
                var buttons = buttonsData[i];
                _toolbarWidgets.Add(new());

                // Running width estimate for this collection. Its final value goes into
                // _toolbarWidths.
                double totalLenth = 0;

                foreach (var row in buttons)
                {
                    // Starts from the row type's text. Two types keep it bare, so their rows share
                    // one widget across collections.
                    string identifier = row.___xx___x______x_x_x__x.ToString() ?? "";

                    // Other types get a suffix: the action id when present, otherwise the name
                    // field. This keeps two buttons of the same type from sharing a recycled
                    // widget.
                    if (identifier != Unscramble("", "{\u0088;w\u009C8¯4_") && identifier != Unscramble("", "\u0098\u0011ê<\u000C¾±"))
                    {
                        if (row.__xxxxx_x_xxxxxxxx_xx_ is not null && row.__xxxxx_x_xxxxxxxx_xx_.__xxx_xxx___xxxx_x_x__x is not null)
                        {
                            identifier += Unscramble("0", "~Û±c¥@\u0085?{\u009C¥\u000C") + row.__xxxxx_x_xxxxxxxx_xx_.__xxx_xxx___xxxx_x_x__x;
                        }
                        else if (row._xx_xxxx__x_xxxx_____xx_ != "")
                        {
                            identifier += Unscramble("u", "\u00819à\u008EoÉ7äu¤t") + row._xx_xxxx__x_xxxx_____xx_;
                        }
                    }

                    // Process actionable buttons.
                    if (row.___xx___x______x_x_x__x == _x_xx_x___x_x__xx____xxx.kzButton || row.___xx___x______x_x_x__x == _x_xx_x___x_x__xx____xxx.__xx_xx_______x______xxx || row.___xx___x______x_x_x__x == _x_xx_x___x_x__xx____xxx.____xx_xx_xx_x__xxx_x_x_)
                    {
                        // Plain, toggle and the third actionable type all build a tool button,
                        // reusing the shared widget when this identifier was built earlier.
                        Xwt.Widget buttonWidget = null;

                        if (recycledControls.ContainsKey(identifier))
                        {
                            buttonWidget = recycledControls[identifier];
                        }
                        else
                        {
                            ______xx__xx___x___x____ toolButton = new(row);
                            buttonWidget = toolButton._xxxx_____xxx____xx____;
                            recycledControls[identifier] = buttonWidget;

                            // Only the first creation registers the action id and its style
                            // string. Reused widgets keep the registration from that first time.
                            if (row.__xxxxx_x_xxxxxxxx_xx_ is not null && row.__xxxxx_x_xxxxxxxx_xx_.__xxx_xxx___xxxx_x_x__x is not null)
                            {
                                _widgetsByAction[row.__xxxxx_x_xxxxxxxx_xx_.__xxx_xxx___xxxx_x_x__x] = buttonWidget;

                                string tooltip = row._xx_x_____xxx_____xxx_;
                                if (tooltip is not null and not "")
                                {
                                    string actionId = row.__xxxxx_x_xxxxxxxx_xx_.__xxx_xxx___xxxx_x_x__x;
                                    _actionStyles[actionId] = tooltip;
                                }
                            }

                            // Margins are set only on creation, so a reused widget keeps them.
                            buttonWidget.Margin = 1;
                            buttonWidget.MarginTop = marginForTopIconsToExceedTheToolbarHeight;
                        }

                        // This one action id stays enabled even in read-only mode. Every other
                        // actionable button follows _editable.
                        if (row.__xxxxx_x_xxxxxxxx_xx_?.__xxx_xxx___xxxx_x_x__x == Unscramble("Ûó×ÏÂ\u0096ï´¤º¯", "B,ÌZë"))
                        {
                            buttonWidget.Sensitive = true;
                        }
                        else
                        {
                            buttonWidget.Sensitive = _editable;
                        }

                        _toolbarWidgets[i].Add(buttonWidget);

                        // Calculate button width and add to total.
                        var buttonWidth = buttonWidget.MarginLeft + buttonWidget.MarginRight + buttonWidget.WidthRequest;
                        totalLenth += buttonWidth;
                    }
                    else if (row.___xx___x______x_x_x__x == _x_xx_x___x_x__xx____xxx._xx_x__x_____x__x___)
                    {
                        // This type is never recycled or registered by action id: every collection
                        // gets its own new widget.
                        ______xx__xx___x___x____ toolButton = new(row);
                        Xwt.Widget buttonWidget = toolButton._xxxx_____xxx____xx____;
                        buttonWidget.Margin = 1;
                        buttonWidget.MarginTop = marginForTopIconsToExceedTheToolbarHeight;
                        _toolbarWidgets[i].Add(buttonWidget);
                        var buttonWidth = buttonWidget.MarginLeft + buttonWidget.MarginRight + buttonWidget.WidthRequest;
                        totalLenth += buttonWidth;
                    }
                    else if (row.___xx___x______x_x_x__x == _x_xx_x___x_x__xx____xxx._x__xx_xxx__xx____xxxx_)
                    {
                        // Separator.
                        _toolbarWidgets[i].Add(new __xx_xx_x_x_x_____xx___x()
                        {
                            MarginTop = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 4 : 0,
                            MarginBottom = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 2 : 2
                        });
                        var buttonWidth = 3;
                        totalLenth += buttonWidth;
                    }
                    else if (row.___xx___x______x_x_x__x == _x_xx_x___x_x__xx____xxx.___x_xxx__x__x__xx_xx_x_)
                    {
                        // Popup button. Recycle previously created button widget if present.
                        _xx__xx_x_x_xx___xxxx_xx buttonWidget;

                        if (recycledControls.ContainsKey(identifier))
                        {
                            buttonWidget = recycledControls[identifier] as _xx__xx_x_x_xx___xxxx_xx;
                        }
                        else
                        {
                            string iconName = string.Format(Unscramble("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u0092\u008C\u009E\u0094\u008B.|>h2SDV", ""), row._xx_xxxx__x_xxxx_____xx_);
                            buttonWidget = new _xx__xx_x_x_xx___xxxx_xx(Localizer.GetText(Unscramble("\u000C90\t\n\u001C\u001D®", ":<(°àjî") + row._xx_xxxx__x_xxxx_____xx_, 0, false), iconName, 24, true)
                            {
                                WidthRequest = 150,
                                MarginTop = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 6 : 2,
                                MarginBottom = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 2 : 4
                            };
                            recycledControls[identifier] = buttonWidget;
                            _widgetsByAction[row.__xxxxx_x_xxxxxxxx_xx_.__xxx_xxx___xxxx_x_x__x] = buttonWidget;

                            // Loads style strings from the popup's items. This happens once per
                            // instance, so later popups do not add entries.
                            _x___x__x_x___xxxxxxx__x(row._x_x__xx___xxx_x_x_x_x);
                            if (row._x_x__xx___xxx_x_x_x_x is not null)
                            {
                                // Attaches the shared style menu and its tooltip to the popup.
                                ___x_x_x_x___xxx____x_(buttonWidget, row._x_x__xx___xxx_x_x_x_x);
                            }
                        }

                        buttonWidget.Sensitive = _editable;
                        _toolbarWidgets[i].Add(buttonWidget);

                        var buttonWidth = 150;
                        totalLenth += buttonWidth;
                    }
                    else if (row.___xx___x______x_x_x__x == _x_xx_x___x_x__xx____xxx._x_xxx__x__x__x_x__xx_)
                    {
                        // Search popup button.
                        if (recycledControls.ContainsKey(identifier))
                        {
                            _____x_x_xxxxx__xxxx_x_x = recycledControls[identifier] as _xx__xx_x_x_xx___xxxx_xx;
                        }
                        else
                        {
                            string iconName = string.Format(Unscramble("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×HenqxW\u0005|V4\"={\u001D\u0007\u000E0\u000C\u000BçîüöÇÇÄ\u0099Î««", "ÛL5,ó"));
                            _____x_x_xxxxx__xxxx_x_x = new _xx__xx_x_x_xx___xxxx_xx(Localizer.GetText(Unscramble("lYP)*<=N", "kùÚîì\u0003Y4O\u000BIÈ\u0007") + row._xx_xxxx__x_xxxx_____xx_, 0, false), iconName, 24, true)
                            {
                                WidthRequest = 70,
                                MarginTop = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 5 : 2,
                                MarginBottom = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 1 : 4
                            };
                            recycledControls[identifier] = _____x_x_xxxxx__xxxx_x_x;
                            _widgetsByAction[row.__xxxxx_x_xxxxxxxx_xx_.__xxx_xxx___xxxx_x_x__x] = _____x_x_xxxxx__xxxx_x_x;

                            if (row._x_x__xx___xxx_x_x_x_x is not null)
                            {
                                // Tooltip and a fresh menu over the row's items are attached only
                                // when the widget is first created.
                                string tooltip = Localizer.GetText(Unscramble("?ìçüùñÂ\u0083õÏ¶¨³¿³\u0080\u0082\u0087ÔCmtVjQMPR,-!\"", "òaHß\"±Q\u0084\u009AÅ^\u0007,"), 1, false);
                                _x_xx____x___xxxx_x_xx__(_____x_x_xxxxx__xxxx_x_x, row._x_x__xx___xxx_x_x_x_x, tooltip);
                            }
                        }

                        // Runs for reused widgets too, so the public list ends up holding the
                        // items of the last collection that contains this row.
                        __xx____________x_______ = row._x_x__xx___xxx_x_x_x_x;
                        _____x_x_xxxxx__xxxx_x_x.Sensitive = _editable;
                        _toolbarWidgets[i].Add(_____x_x_xxxxx__xxxx_x_x);

                        var buttonWidth = 70;
                        // Visibility follows the stored flag, so setting the property before the
                        // build still takes effect.
                        _____x_x_xxxxx__xxxx_x_x.Visible = _showAdvancedSearchButton;
                        totalLenth += buttonWidth;
                    }
                    else if (row.___xx___x______x_x_x__x == _x_xx_x___x_x__xx____xxx._x_______x__x__x__x_)
                    {
                        // Folder button.
                        if (recycledControls.ContainsKey(identifier))
                        {
                            ____x____x_x_xxxxxx_xx_x = recycledControls[identifier] as _xx__xx_x_x_xx___xxxx_xx;
                        }
                        else
                        {
                            string iconName = string.Format(Unscramble("±\u0084\u0096¸phyy0aI@Q5'?x\u0014\t\n\u0015\u001Có©ÀúèÆÙ\u009FñÑµ¨¦¯Ì\u0099\u009E\u0090", "0Õ7¨<\u008CLzÉÍoIiÜ"));
                            ____x____x_x_xxxxxx_xx_x = new _xx__xx_x_x_xx___xxxx_xx(Localizer.GetText(Unscramble("", "\t\u0096`HÑö¦|\u009Cð") + row._xx_xxxx__x_xxxx_____xx_, 0, false), iconName, 24, true)
                            {
                                WidthRequest = 65,
                                MarginTop = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 5 : 2,
                                MarginBottom = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 1 : 4
                            };
                            recycledControls[identifier] = ____x____x_x_xxxxxx_xx_x;
                            _widgetsByAction[row.__xxxxx_x_xxxxxxxx_xx_.__xxx_xxx___xxxx_x_x__x] = ____x____x_x_xxxxxx_xx_x;

                            if (row._x_x__xx___xxx_x_x_x_x is not null)
                            {
                                string tooltip = Localizer.GetText(Unscramble("ù®¥¢·³\u0080Å¼\u0096um|8TJXWK4", "e× ]úPú\u0001"), 1, false);
                                _x_xx____x___xxxx_x_xx__(____x____x_x_xxxxxx_xx_x, row._x_x__xx___xxx_x_x_x_x, tooltip);
                            }
                        }

                        // Last collection with a folder row wins, as with the search list.
                        _xx__xx_____x_xxx_x__xxx = row._x_x__xx___xxx_x_x_x_x;
                        ____x____x_x_xxxxxx_xx_x.Sensitive = _editable;
                        _toolbarWidgets[i].Add(____x____x_x_xxxxxx_xx_x);

                        var buttonWidth = 65;
                        totalLenth += buttonWidth;
                    }
                    else if (row.___xx___x______x_x_x__x == _x_xx_x___x_x__xx____xxx._xx____x_xxxx___x)
                    {
                        // Label
                        if (recycledControls.ContainsKey(identifier))
                        {
                            _statusLabel = recycledControls[identifier] as Xwt.Label;
                        }
                        else
                        {
                            _statusLabel = new __xx____x_x_xxx____x_xxx("")
                            {
                                MarginRight = 5,
                                TextAlignment = Xwt.Alignment.End,
                                TextColor = ___xxxxxx____x_x__xx_xxx.__x___xxxx_xx_xxx_xx_x__
                            };

                            recycledControls[identifier] = _statusLabel;
                        }

                        _toolbarWidgets[i].Add(_statusLabel);

                        var buttonWidth = 55;
                        totalLenth += buttonWidth;
                    }
                }

                // Recorded in the same order as _toolbarWidgets, so indexes line up.
                _toolbarWidths.Add(totalLenth);
            }

            // Search bar.
            _searchBar = new Xwt.HBox() { Spacing = 0, Visible = false };

            // The search field has platform-dependent vertical margins and a localized
            // placeholder.
            _searchField = new((Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__).Compact, true, false, true)
            {
                MarginTop = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 5 : 2,
                MarginBottom = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 2 : 0,
                MarginLeft = 5,
                MarginRight = 2,
                __xxxxx___x_xx_xxx___xx_ = Localizer.GetText(Unscramble("^xj@_v^(< $s\"\u0002\u001C\u001D", "\u001Dþ\u0094_.Ày?-\u008F\u000CE\tÉk"), 0, false)
            };

            _findNextButton = new _xx___x__xxx_______x__(Unscramble("8\u001B\u001FÃúîÿó\u008Aï×Ê«³¡¥òª\u0087\u0090\u009Fet [sWOB\u0016q)91(L'\u0015\u000F\n«üýý", ""), Unscramble("", "n\u0089}kh\u000E<")) { MarginTop = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 2 : 0 };
            _findPreviousButton = new _xx___x__xxx_______x__(Unscramble("vAUuL$%=t%\r\u001C\u001D\tëû¼ÐÍÆÉÐÏí\u0084¾¬º\u0095Ãº\u0094wob6OTHB\u00152'7", "Zõçép('×¹\u009DQ"), Unscramble("", "")) { MarginTop = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 2 : 0 };
            _closeSearchButton = new _xx___x__xxx_______x__(Unscramble("", "c\u0002c\u008A7p"), Unscramble("Ûó×ÏÂýÛ¯¹»©Ì\u00AD\u009F\u0099\u009B", "")) { MarginRight = 2, MarginTop = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 2 : 0 };

            // Only the field expands. The previous, next and close buttons take their natural
            // width to its right.
            _searchBar.PackStart(_searchField, true);
            _searchBar.PackStart(_findPreviousButton);
            _searchBar.PackStart(_findNextButton);
            _searchBar.PackStart(_closeSearchButton);

            // Replace bar.
            _replaceBar = new Xwt.HBox() { Spacing = 0, Visible = false };

            // Replace field, built like the search field and placed in the replace bar.
            _replaceField = new((Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__).Compact, true, false, true)
            {
                MarginTop = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 5 : 2,
                MarginLeft = 5,
                MarginRight = 2
            };
            _replaceField.__xxxxx___x_xx_xxx___xx_ = Localizer.GetText(Unscramble("", "\u000CÕ>Á½9¨¬¡(\u001B"), 0, false);
            _replaceButton = CreateButton(Localizer.GetText(Unscramble("", "Ãò.\u0098\u0089©.Á6ºÐ"), 0, false));
            _replaceAllButton = CreateButton(Localizer.GetText(Unscramble("êÄÆÜ³\u0082ª¼¨\u008C\u0098ßªewbt\u007FFk]T", ""), 0, false));

            _replaceBar.PackStart(_replaceField, true);
            _replaceBar.PackStart(_replaceButton);
            _replaceBar.PackStart(_replaceAllButton);

            // One-pixel line shown and hidden with the search bars.
            _searchSeparator = new Xwt.VBox() { BackgroundColor = ___xxxxxx____x_x__xx_xxx.___xxxxx_x_x___xx_xxxx__, HeightRequest = 1, Visible = false };

            #region Event handlers

            // Each close path (this button and Escape in either field) goes through CloseSearch.
            _closeSearchButton.__________xx_____x_x__ += (sender, e) =>
            {
                CloseSearch();
            };

            _findNextButton.__________xx_____x_x__ += (sender, e) =>
            {
                _x_x_x__xx__xxxxx_xxx___(true);
            };

            _findPreviousButton.__________xx_____x_x__ += (sender, e) =>
            {
                _x_x_x__xx__xxxxx_xxx___(false);
            };

            _replaceButton.Clicked += (sender, e) =>
            {
                __xx____xx__x__x___xxx__(true);
            };

            _replaceAllButton.Clicked += (sender, e) =>
            {
                // Replace All first runs a forward search when no search is active or the field
                // text changed, so the replace works on matches for the current text.
                if (!__xx_____xxxxxxxx_x__x._x__xxxx_x_xxx___xx_x___ || _lastSearchText != _searchField.__xx__xx__x_x___xx_xxx_x)
                {
                    _x_x_x__xx__xxxxx_xxx___(true);
                }

                __xx_____xxxxxxxx_x__x.__x_xxxx_xx__x_x_xx_xx__(_replaceField.__xx__xx__x_x___xx_xxx_x);
            };

            // Return or keypad Enter searches forward and Escape closes. Marking the key handled
            // keeps it from further processing.
            _searchField.KeyPressed += (sender, e) =>
            {
                if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
                {
                    // Return pressed.
                    _x_x_x__xx__xxxxx_xxx___(true);
                    e.Handled = true;
                }
                else if (e.Key == Xwt.Key.Escape)
                {
                    // ESC pressed.
                    CloseSearch();
                    e.Handled = true;
                }
            };

            // Return in the replace field replaces once going forward. Escape closes search as in
            // the search field.
            _replaceField.KeyPressed += (sender, e) =>
            {
                if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
                {
                    // Return pressed.
                    __xx____xx__x__x___xxx__(true);
                    e.Handled = true;
                }
                else if (e.Key == Xwt.Key.Escape)
                {
                    // ESC pressed.
                    CloseSearch();
                    e.Handled = true;
                }
            };
            #endregion

            #region Advanced search bar

            // Hidden until the advanced search property shows it. Its height (30 or 45 by platform
            // flag) feeds that setter's offset.
            _x__x_xx___xx_xxx___x__ = new Xwt.HBox() { BackgroundColor = ___xxxxxx____x_x__xx_xxx._xxxxx_xx__x_xx__xx_x_x, HeightRequest = PlatformInfo.______x__x_xx_x_x______ ? 30 : 45, Visible = false };

            // Two expanding fillers on either side keep the search row centred.
            Xwt.HBox leftFiller = new() { ExpandHorizontal = true };
            Xwt.HBox rightFiller = new() { ExpandHorizontal = true };

            Xwt.HBox searchRow = new()
            {
                Spacing = SmallSpacing,
                MarginTop = PlatformInfo.______x__x_xx_x_x______ ? 0 : 2,
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                HorizontalPlacement = Xwt.WidgetPlacement.Center,
                ExpandHorizontal = true
            };

            __xx____x_x_xxx____x_xxx searchLabel = new(Localizer.GetText(Unscramble("&\0\u0002\u0018÷¥ÓðôÏÁÀÛ«¾\u0096½±\u0083\u009F\u0095\u008Fje\u007F[pHK]I/\r962\n\u000B],èíø", "§s\u0096¶"), 0, false) + Unscramble("ÿ", ".§µ:s¨¼C;")) { MarginBottom = PlatformInfo.______x__x_xx_x_x______ ? 0 : 5 };

            // Three modes with index 1 preselected. The selection is set before the handler is
            // attached, so building does not run the mode logic.
            _xx__x_x_xxxxx_xxx__ searchMode = new() { MarginTop = 5, MarginBottom = 5, MarginRight = 24, WidthRequest = 92, VerticalPlacement = Xwt.WidgetPlacement.Center, HorizontalPlacement = Xwt.WidgetPlacement.Center };
            searchMode.Items.Add(Localizer.GetText(Unscramble("", ""), 0, false));
            searchMode.Items.Add(Localizer.GetText(Unscramble("ÊäæüÓ\u0089ïÜè«¥¤¿·\u0092ª\u0091\u0095fxplvICwT,/9%3!\u0005\u0012\u0016îï¡ØøÓ", "\u0097¾\u008C¡Qµ"), 0, false));
            searchMode.Items.Add(Localizer.GetText(Unscramble("ÅýíÅÔ\u0080ôÕ\u0097¢¾\u00AD¸\u008E\u0099³\u009EmocykOBZx-'6>,\u0008(\u001A\u001Bíçè¸ÐÁÙÕÜ¤", "Þ+\tx\u008DJ\u0088¡s"), 0, false));
            searchMode.SelectedIndex = 1;
            searchMode.SelectionChanged += (sender, e) =>
            {
                // Mode changes while the bar is hidden are ignored. The search buttons hide the
                // bar before resetting the index to 1, so their reset does nothing else.
                if (!__xx_xxx_xxx__xx__xx__x)
                {
                    return;
                }
                // All three buttons are re-enabled, then mode 0 disables the first one.
                _searchButton1.Sensitive = true;
                _searchButton2.Sensitive = true;
                _searchButton3.Sensitive = true;
                // Pushes the instance flag into the static setting. Mode 2 then forces it to true
                // and sets an organizer flag.
                ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_____x_xx_xxx___x___ = __xxx_xx__xx_xx___x_xx;

                switch (searchMode.SelectedIndex)
                {
                    case 0:
                        __xx_____xxxxxxxx_x__x.____xx___xx_x_xxx___xx__.__xx__xx__x_xx_xx_x__x_(_owner._xx_x_xxx_x_xx____x____, _owner.__x__xxx_x_xx___xx_xx);
                        _searchButton1.Sensitive = false;
                        break;

                    case 1:
                    default:
                        __xx_____xxxxxxxx_x__x.____xx___xx_x_xxx___xx__.__xx__xx__x_xx_xx_x__x_(_owner._xx_x_xxx_x_xx____x____, _owner._x__x_x__x___xxxx_);
                        break;

                    case 2:
                        __xx_____xxxxxxxx_x__x.____xx___xx_x_xxx___xx__.__xx__xx__x_xx_xx_x__x_(_owner._xx_x_xxx_x_xx____x____, _owner._x_x____xxx____x____);
                        ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_____x_xx_xxx___x___ = true;
                        __xx_____xxxxxxxx_x__x.____xxx__xxx_xx__xxxx = true;
                        break;
                }

                // Refreshes the search toggle button from the setting just written.
                ___xxxxx_x__xx_xx__xx___();
            };


            _searchButton1 = new(Localizer.GetText(Unscramble("", ""), 0, false)) { MarginTop = 5, MarginBottom = 5, WidthRequest = PlatformInfo.______x__x_xx_x_x______ ? 60 : 80, VerticalPlacement = Xwt.WidgetPlacement.Center, HorizontalPlacement = Xwt.WidgetPlacement.Center };
            // Button 1 runs the search with the owner's first target, closes the owner's search
            // box, hides this bar and resets shared flags and the mode to 1.
            _searchButton1.Clicked += (sender, e) =>
            {
                // Prepare search.
                ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_____x_xx_xxx___x___ = __xxx_xx__xx_xx___x_xx;
                ___xxxxx_x__xx_xx__xx___();

                __xx_____xxxxxxxx_x__x.____xx___xx_x_xxx___xx__.__xx__xx__x_xx_xx_x__x_(_owner._xx_x_xxx_x_xx____x____, _owner._x__x_x__x___xxxx_);
                __xx_____xxxxxxxx_x__x.____xx___xx_x_xxx___xx__.__x__x_x__x_x_x___x___x(_owner._xx_x_xxx_x_xx____x____, true);

                // Close search box.
                _owner._xxxxxx___xxx_x__xxx_x_(false);

                // Goes through the property setter, which also hides the separator and shifts the
                // wrapper rectangle up.
                __xx_xxx_xxx__xx__xx__x = false;
                __x_x____xx_x_x_____x._x_x_x_xx__x___xx____ = null;
                __xx_____xxxxxxxx_x__x._x__x_x____x__xxx__x___x = false;
                __x_x____xx_x_x_____x.IsNoteGenerationPendingConfirmation = false;
                __xx_____xxxxxxxx_x__x._x_x__x_xxxx__xx_xx___x = false;
                searchMode.SelectedIndex = 1;
            };


            _searchButton2 = new(Localizer.GetText(Unscramble("\u000F;8\u000C\u0008\t[=êÞù÷êÁÅÀü§§µ¥¿\u0091\u0085\u009C\u0094Af~qwWAwS $ 1s6\u000E\u0016\u0016", ""), 0, false)) { MarginTop = 5, MarginBottom = 5, WidthRequest = PlatformInfo.______x__x_xx_x_x______ ? 60 : 80, VerticalPlacement = Xwt.WidgetPlacement.Center, HorizontalPlacement = Xwt.WidgetPlacement.Center };
            // Button 2 does the same as button 1 with a different target and two extra calls.
            _searchButton2.Clicked += (sender, e) =>
            {
                // Prepare search.
                ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_____x_xx_xxx___x___ = __xxx_xx__xx_xx___x_xx;
                ___xxxxx_x__xx_xx__xx___();

                __xx_____xxxxxxxx_x__x.____xx___xx_x_xxx___xx__.__xx__xx__x_xx_xx_x__x_(_owner._xx_x_xxx_x_xx____x____, _owner.__x__xxx_x_xx___xx_xx);
                __xx_____xxxxxxxx_x__x.____xx___xx_x_xxx___xx__.__x__x_x__x_x_x___x___x(_owner._xx_x_xxx_x_xx____x____, true);
                __xx_____xxxxxxxx_x__x.__xxx_x___x_xx_x_x_____x(_owner._______xx_xxxxxxx___, false);

                // Close search box.
                _owner._xxxxxx___xxx_x__xxx_x_(false);

                __xx_xxx_xxx__xx__xx__x = false;
                __x_x____xx_x_x_____x._x_x_x_xx__x___xx____ = null;
                __xx_____xxxxxxxx_x__x._x__x_x____x__xxx__x___x = false;
                __x_x____xx_x_x_____x.IsNoteGenerationPendingConfirmation = false;
                __xx_____xxxxxxxx_x__x._x_x__x_xxxx__xx_xx___x = false;

                ___x__x___xxx__xxxx_____.___xxx____x_xxxx_xx_xxx_ = true;
                // After the reset, a new item is passed to a method on the shared static member.
                __x_x____xx_x_x_____x._xxx__x____x____x_x_xxx.___x_x__x_____x__xxx__x_(new _xxxx_xx_xx_xx___x_x(_xx_x__x___x_x_______x_._xxxxx_xxxxx_x___xx_x));

                searchMode.SelectedIndex = 1;
            };


            _searchButton3 = new(Localizer.GetText(Unscramble("øª«½·¸È¬\u009D¯ked\u007FwRjQU';1#7\n\u00020\u0015ïîæäðàÂÓÕ¯\u00A0à\u0091µ\u0090\u0089\u0090\u008Ad", "%\u001C [IwI¼\u000E|"), 0, false)) { MarginTop = 5, MarginBottom = 5, WidthRequest = PlatformInfo.______x__x_xx_x_x______ ? 60 : 80, VerticalPlacement = Xwt.WidgetPlacement.Center, HorizontalPlacement = Xwt.WidgetPlacement.Center };
            // Button 3 repeats the button 2 sequence without the two extra calls.
            _searchButton3.Clicked += (sender, e) =>
            {
                // Prepare search.
                ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_____x_xx_xxx___x___ = __xxx_xx__xx_xx___x_xx;
                ___xxxxx_x__xx_xx__xx___();

                __xx_____xxxxxxxx_x__x.____xx___xx_x_xxx___xx__.__xx__xx__x_xx_xx_x__x_(_owner._xx_x_xxx_x_xx____x____, _owner.__x__xxx_x_xx___xx_xx);
                __xx_____xxxxxxxx_x__x.____xx___xx_x_xxx___xx__.__x__x_x__x_x_x___x___x(_owner._xx_x_xxx_x_xx____x____, true);

                // Close search box.
                _owner._xxxxxx___xxx_x__xxx_x_(false);

                __xx_xxx_xxx__xx__xx__x = false;
                __x_x____xx_x_x_____x._x_x_x_xx__x___xx____ = null;
                __xx_____xxxxxxxx_x__x._x__x_x____x__xxx__x___x = false;
                __x_x____xx_x_x_____x.IsNoteGenerationPendingConfirmation = false;
                __xx_____xxxxxxxx_x__x._x_x__x_xxxx__xx_xx___x = false;
                searchMode.SelectedIndex = 1;
            };

            // Add controls
            searchRow.PackStart(leftFiller, true, true);
            searchRow.PackStart(searchLabel);
            searchRow.PackStart(searchMode);
            searchRow.PackStart(_searchButton1);
            searchRow.PackStart(_searchButton2);
            searchRow.PackStart(_searchButton3);
            searchRow.PackStart(rightFiller, true, true);

            _x__x_xx___xx_xxx___x__.PackStart(searchRow, true, true);

            #endregion

            #region Style bar

            // Separator above the advanced search bar, hidden and shown with it.
            _advancedSearchSeparator = new Xwt.VBox() { BackgroundColor = ___xxxxxx____x_x__xx_xxx.___xxxxx_x_x___xx_xxxx__, HeightRequest = 1, Visible = false };
            // Built hidden with a height request of 30 that the style bar property uses for its
            // offset.
            _styleBar = new Xwt.HBox() { Spacing = 1, HeightRequest = 30, Visible = false, MarginLeft = 5, MarginRight = 2 };

            __xx____x_x_xxx____x_xxx styleLabel = new(Localizer.GetText(Unscramble("", ""), 0, false) + Unscramble("û", "NÜ0fÕ%Ê"));

            // Each style button is built from a static factory result plus two unscrambled
            // strings, with a fixed width of ToolButtonWidth.
            _styleBarFirstButton = new _xxx_xxx__x__xx__xxxx_x(__x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<____x__xxx__x_x__x__._x_xxx_xx_____xx_x_x___>(), Unscramble("\u0086±\u0085¥\u009C\u0094\u0095j%V|SLZZLm\u0003<98\u0003\u001EZ5íýõä°ëÃÇß²æ\u009B·¿\u0088\u008E¦\u0091dej8mJL", "p´EhÉT§;"), Unscramble("ßÌÇÜÙÑ¢ã\u009A´\u0096\u008C\u0083£\u009Fdaq5vHR[[\u0011$67\u0004", "")) { MarginTop = 2, MarginLeft = 5, WidthRequest = ToolButtonWidth };

            _styleBar.PackStart(styleLabel);
            _styleBar.PackStart(_styleBarFirstButton);

            __xx_xx_x_x_x_____xx___x firstSeparator = new() { MarginTop = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 4 : 2, MarginBottom = 2 };
            _styleBar.PackStart(firstSeparator);

            _styleButton1 = new _xxx_xxx__x__xx__xxxx_x(__x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<____x__xxx__x_x__x__._x_x_x___xx___x__x__xx_x>(), Unscramble("»\u009E\u0098G~rsO\u0006kSN/?=)N.\u0003\u0014\u001Bæù¿ÖðÒÈÇ\u0095\u008C¦¤²\u00ADË¡\u009C\u008CgJu{riIUNo8!1", ""), Unscramble("", "í\u009A\u0002-ô¬,³")) { MarginTop = 2, WidthRequest = ToolButtonWidth };
            _styleButton2 = new _xxx_xxx__x__xx__xxxx_x(__x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<____x__xxx__x_x__x__._xxx_xx____xxx__xxxxxx_>(), Unscramble("è«¯\u0093ª¾\u008F\u0083Ú¿fyzlpV\u0003}V#.5$p+\u0003\u0007\u001Fò¦ÁùéÁØ\u009Cô¯±«\u0096¹\u008F\u0086£\u0091goz;lMM", ""), Unscramble("", "")) { MarginTop = 2, WidthRequest = ToolButtonWidth };
            _styleButton3 = new _xxx_xxx__x__xx__xxxx_x(__x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<____x__xxx__x_x__x__._xxxxxx___xxxx_xx__x_x>(), Unscramble("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tgX]$/\"v\u0011\t\u0019\u0011\u0008¬ÇÿãûÖ\u0082þÕ·\u00AD\u008C³±\u0088¾\u0082×qfh", ""), Unscramble("XMD]VP!b\u001D5\u0015\r\u001C\"\u001Cæç÷·íÈØÐé³", "\u0012A\u0013´uÖ*¦Ø")) { MarginTop = 2, WidthRequest = ToolButtonWidth };
            _styleButton4 = new _xxx_xxx__x__xx__xxxx_x(__x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<____x__xxx__x_x__x__.___x_xxx____xxx_xx_x_xxx>(), Unscramble("", "Æ<4OùØ\u0006Ûg\u0081"), Unscramble("·\u0094ngpv{\u0008c[O':\u00046<\t\t]7îþêÒòÓÅ", "\u0008J=e}7·4q¯")) { MarginTop = 2, WidthRequest = ToolButtonWidth };

            _styleBar.PackStart(_styleButton1);
            _styleBar.PackStart(_styleButton2);
            _styleBar.PackStart(_styleButton3);
            _styleBar.PackStart(_styleButton4);

            __xx_xx_x_x_x_____xx___x secondSeparator = new() { MarginTop = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 4 : 2, MarginBottom = 2 };
            _styleBar.PackStart(secondSeparator);

            _styleButton5 = new _xxx_xxx__x__xx__xxxx_x(__x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<____x__xxx__x_x__x__.__xx__xx__xxx__xx__xxxxx>(), Unscramble("¦\u0091dJ}wtJ\u0005v\\3,::,M#\u001C\u0019\u0018ãþºÕÍÝÕÄ\u0090\u008B£§¿\u0092Æ«\u0083\u008Diep{UMlYQ1&<\u0016\u00125\u0001\u0002Róäö", "&nÆ\u0097\u001Cº`àçp"), Unscramble("¸lg|yqB\u0003zT6,#\u0003?\u0007\0\u0016TÅýÿúôÇÊÆÜ\u0083¨¢\u00A0±\u008D¥\u0083ªop", "")) { MarginTop = 2, WidthRequest = ToolButtonWidth };
            _styleBar.PackStart(_styleButton5);

            // Separator below the style bar, toggled by the style bar property.
            _styleBarSeparator = new Xwt.VBox() { BackgroundColor = ___xxxxxx____x_x__xx_xxx.___xxxxx_x_x___xx_xxxx__, HeightRequest = 1, Visible = false };

            #endregion
        }

        /// <summary>
        /// Reverses a character mask. The seed is the sum of the first four key characters cast to
        /// char, so the key must have at least four characters.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // `%` binds tighter than `^`, so each character is XORed with (seed + 7·i) mod
                // 255. For example, seed 100 at i = 2 gives 114. Applying the same key twice
                // returns the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Creates a button with the given label and gives it a margin of 2 only when the platform
        /// flag is set.
        /// </summary>
        private Xwt.Button CreateButton(string label)
        {
            Xwt.Button button = new ___xxx___x___xx__xxxxx__(label);
            if (PlatformInfo.______x__x_xx_x_x______)
            {
                button.Margin = 2;
            }
            return button;
        }

        /// <summary>
        /// Opens the button-list menu either under the popup button or at a point worked out from
        /// the current source. The menu goes under the button only when the source matches the
        /// state and the button can host it.
        /// </summary>
        public void _x___xxx__x__xx_x_x_x__(_xx__xx_x_x_xx___xxxx_xx popupButton, List<__xxx_x___xx___xxxxxxx__> buttons)
        {
            bool sourceMatches = true;
            var state = _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x;
            AttachmentModel.IAttachmentSource source = state._______xx__x_x_xxx_xx__;
            if (source is AttachmentModel._____xxxxx______xx_x___ brainSource)
            {
                // A source of the first kind matches when its id equals the state's id and the
                // state holds no node.
                sourceMatches = ((AttachmentModel.__xxxx___xxx_xx_xxx_xx__)brainSource).Id == state.________x________x___x_x && state.___x_x_xxxx___xx_x_xxx__ is null;
            }
            else if (source is AttachmentModel.__x_xx_xx__xx__x_x_xxx nodeSource)
            {
                // A node source matches when the state holds a node with the same id, and its
                // attachment is absent or in the Attached state.
                sourceMatches = state.___x_x_xxxx___xx_x_xxx__ is not null
                    && ((AttachmentModel.__xxxx___xxx_xx_xxx_xx__)nodeSource).Id == ((AttachmentModel.__xxxx___xxx_xx_xxx_xx__)state.___x_x_xxxx___xx_x_xxx__).Id
                    && (state._xxx_x_xx____x__x__x_ is null || state._xxx_x_xx____x__x__x_._xx_x____xx__xx_xxxx__x == AttachmentModel._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.Attached);
            }

            // Showing below the button also needs this widget to be wider than SmallSpacing (10)
            // and the window member to be null.
            bool showBelowButton = ____xx____xx_x__xx_xxx_x.____x_xx__xx_x_x_xx__x(popupButton)
                && Size.Width > SmallSpacing
                && _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_._xxx_____x_x_x_xx___x_.__xxx_x__x__x___x_x___ is null;

            if (showBelowButton && sourceMatches)
            {
                Xwt.Menu buttonMenu = __x_x____xx_x_x_____x._x__x_xx__xx_x_xxxxxx__();
                __x_x____xx_x_x_____x.__x_____xxxxx_____x_x_x(null, buttonMenu, buttons, popupButton.ParentWindow as _xx__x_xx_x_____x_x_xxx, true, true);
                ____xx____xx_x__xx_xxx_x._x__x_xxx_xx_xxxxx____xx(buttonMenu, popupButton);
                return;
            }

            // Defaults to the mouse position, then overrides it from the source.
            float x = (float)Xwt.Desktop.MouseLocation.X;
            float y = (float)Xwt.Desktop.MouseLocation.Y;
            if (source is AttachmentModel._____xxxxx______xx_x___)
            {
                if (state._x__x_x_xxx__x____xxx_x_ is null)
                {
                    return;
                }
                // y is placed below the reference point by twice the vertical gap. For example,
                // points at 110 and 100 give offset 20 and y = 120.
                float offset = (state._x__x_x_xxx__x____xxx_x_._____x_xxx_x___xxx__x.Y - state._x__x_x_xxx__x____xxx_x_._x___xxx_x__x_x_xxxx__x_.Y) * 2f;
                x = state._x__x_x_xxx__x____xxx_x_._x___xxx_x__x_x_xxxx__x_.X;
                y = state._x__x_x_xxx__x____xxx_x_._x___xxx_x__x_x_xxxx__x_.Y + offset;
            }
            else if (source is AttachmentModel.__x_xx_xx__xx__x_x_xxx nodeSource)
            {
                // A node source uses that node's position. If the node is not found, no menu is
                // shown.
                state._x_x__x___x_xx_xx_x____x(((AttachmentModel.__xxxx___xxx_xx_xxx_xx__)nodeSource).Id, out WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx.__x___x___xxxx______xxxx node);
                if (node is null)
                {
                    return;
                }
                x = node.___x_x____xxx_x___x__x_x.X;
                y = node.___x_x____xxx_x___x__x_x.Y;
            }

            Xwt.Menu menu = __x_x____xx_x_x_____x._x__x_xx__xx_x_xxxxxx__();
            __x_x____xx_x_x_____x.__x_____xxxxx_____x_x_x(null, menu, buttons, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__, true, true);
            menu.Popup(_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_.___x__xxx_____x____x___, x, y);
        }

        /// <summary>
        /// The first press only searches when there is no active search or the text changed. Later
        /// presses replace, if the organizer allows it, and then move to the next match in the
        /// given direction.
        /// </summary>
        public void __xx____xx__x__x___xxx__(bool forward)
        {
            if (!__xx_____xxxxxxxx_x__x._x__xxxx_x_xxx___xx_x___ || _lastSearchText != _searchField.__xx__xx__x_x___xx_xxx_x)
            {
                _x_x_x__xx__xxxxx_xxx___(forward);
                return;
            }

            if (__xx_____xxxxxxxx_x__x._xxx__xxxx_x___xx_x_xxx)
            {
                __xx_____xxxxxxxx_x__x._xxxxx____x____x_xxx__x(_replaceField.__xx__xx__x_x___xx_xxx_x);
            }

            __xx_____xxxxxxxx_x__x._x_xxx_______xx_____x_(forward ? Ixlerio._____x______xxxxx_x__x_.Forward : Ixlerio._____x______xxxxx_x__x_.Backward);
        }

        private void CloseSearch()
        {
            // Ends the organizer search and forgets the last text, so reopening issues a fresh
            // search.
            __xx_____xxxxxxxx_x__x.__xxx_x_xxx____xxx__xxxx();
            _lastSearchText = null;
            _searchBar.Visible = false;
            _replaceBar.Visible = false;
            _searchSeparator.Visible = false;
            WrapperView._____x_xx____x___x_xxx_();
            // Refreshes buttons and the status label now that the search is closed.
            OnModelChanged(null, null);
        }

        /// <summary>
        /// Does nothing with an empty field. A changed text starts a new organizer search before
        /// moving to the next match.
        /// </summary>
        public void _x_x_x__xx__xxxxx_xxx___(bool forward)
        {
            if (_searchField.__xx__xx__x_x___xx_xxx_x.Length == 0)
            {
                return;
            }

            if (_lastSearchText != _searchField.__xx__xx__x_x___xx_xxx_x)
            {
                __xx_____xxxxxxxx_x__x.____xxxxxxx_x__x___x_xx(_searchField.__xx__xx__x_x___xx_xxx_x, false, false, false);
            }

            __xx_____xxxxxxxx_x__x._x_xxx_______xx_____x_(forward ? Ixlerio._____x______xxxxx_x__x_.Forward : Ixlerio._____x______xxxxx_x__x_.Backward);
            // Recorded after moving, so replace and Replace All can tell whether the field still
            // matches the active search.
            _lastSearchText = _searchField.__xx__xx__x_x___xx_xxx_x;
            OnModelChanged(this, null);
        }

        /// <summary>
        /// Shows the search bars. Focus is moved after 10 ms, and text already in the field is
        /// searched again at once.
        /// </summary>
        public void _x_xx_xxxx___xxx__x_xxx_()
        {
            _searchBar.Visible = true;
            _replaceBar.Visible = true;
            _searchSeparator.Visible = true;

            _xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(10, () =>
            {
                _searchField.SetFocus();
                return false;
            });

            if (_searchField.__xx__xx__x_x___xx_xxx_x.Length > 0)
            {
                __xx_____xxxxxxxx_x__x.____xxxxxxx_x__x___x_xx(_searchField.__xx__xx__x_x___xx_xxx_x, false, false, false);
                _lastSearchText = _searchField.__xx__xx__x_x___xx_xxx_x;
                OnModelChanged(this, null);
                // Runs after the search so the label and buttons reflect the new results.
                _searchField.___x_xx___xxxxxx_x_x__xx();
            }
        }

        /// <summary>
        /// False while the bar is not built. The setter returns early then, or when nothing
        /// changes.
        /// </summary>
        public bool __xx_xxx_xxx__xx__xx__x
        {
            get => _x__x_xx___xx_xxx___x__ is not null && _x__x_xx___xx_xxx___x__.Visible;
            set
            {
                if (_x__x_xx___xx_xxx___x__ is null || value == _x__x_xx___xx_xxx___x__.Visible)
                {
                    return;
                }

                _x__x_xx___xx_xxx___x__.Visible = value;
                _advancedSearchSeparator.Visible = value;

                // Shift is bar height plus separator height plus 1. With a bar of 45 and a
                // separator of 1 the wrapper rectangle moves down 47 when shown and up 47 when
                // hidden.
                int delta = (int)(_x__x_xx___xx_xxx___x__.HeightRequest + _advancedSearchSeparator.HeightRequest) + 1;
                if (!_x__x_xx___xx_xxx___x__.Visible)
                {
                    delta *= -1;
                }

                SkiaSharp.SKRect rect = WrapperView.__xx___xx_xx__xxx_____x();
                rect.Offset(0f, delta);
                WrapperView._x__x_x__xx__xxxxx_x____(rect);

                if (value)
                {
                    // Showing the bar queues a button refresh.
                    _xxxx_x__xx__x_xxxx__xx_();
                }
            }
        }

        /// <summary>
        /// Same pattern for the style bar: the shift is 30 + 1 + 1 = 32.
        /// </summary>
        public bool ____xx____xx_xxxxxxx____
        {
            get => _styleBar is not null && _styleBar.Visible;
            set
            {
                if (_styleBar is null || value == _styleBar.Visible)
                {
                    return;
                }

                _styleBar.Visible = value;
                _styleBarSeparator.Visible = value;

                int delta = (int)(_styleBar.HeightRequest + _styleBarSeparator.HeightRequest) + 1;
                if (!_styleBar.Visible)
                {
                    delta *= -1;
                }

                SkiaSharp.SKRect rect = WrapperView.__xx___xx_xx__xxx_____x();
                rect.Offset(0f, delta);
                WrapperView._x__x_x__xx__xxxxx_x____(rect);

                if (value)
                {
                    _xxxx_x__xx__x_xxxx__xx_();
                }
            }
        }

        /// <summary>
        /// Walks up the parents to the first ancestor of the container type. When one is found it
        /// is cached with the child just below it, and its layout event is hooked once.
        /// </summary>
        private double GetAvailableWidth()
        {
            if (_container is null)
            {
                Xwt.Widget parent = Parent;
                Xwt.Widget child = this;
                for (; parent is not null && parent is not __xxxx_x__xxxxxxx______x; parent = parent.Parent)
                {
                    child = parent;
                }

                // No such ancestor: the parent's screen width is used, or 0 with no parent.
                // Nothing is cached, so the walk repeats on the next call.
                if (parent is null)
                {
                    if (Parent is null)
                    {
                        return 0;
                    }
                    return Parent.ScreenBounds.Width;
                }

                _container = parent as __xxxx_x__xxxxxxx______x;
                _containerChild = child;
                _container.___x_x__xx___xxxx_x_x___ += (sender, e) =>
                {
                    __x_x_x____xx____x_x__x(false);
                };
            }

            // Width the container gives to the cached child, not this widget's own width.
            return _container._xx_____xx_xxxxx_x_xx_xx(_containerChild).Width;
        }

        /// <summary>
        /// Static and shared by all instances. The HashSet removes duplicate views, and a single 50
        /// ms timeout serves every view queued before it fires.
        /// </summary>
        private static void ScheduleLayout(____x____xxxx_xx___xx view)
        {
            PendingLayouts.Add(view);
            if (!_layoutScheduled)
            {
                _layoutScheduled = true;
                _xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(50, () =>
                {
                    foreach (____x____xxxx_xx___xx pending in PendingLayouts)
                    {
                        // Skips views that were disposed or whose parent still fails the check.
                        // Those are dropped from the set along with the rest.
                        if (!pending.IsDisposed && ____xx____xx_x__xx_xxx_x.____x_xx__xx_x_x_xx__x(pending.Parent))
                        {
                            // Forced, so the pending view lays out even when its width equals
                            // _lastWidth.
                            pending.__x_x_x____xx____x_x__x(true);
                        }
                    }
                    PendingLayouts.Clear();
                    _layoutScheduled = false;
                    return false;
                });
            }
        }

        public void __x_x_x____xx____x_x__x(bool force)
        {
            // Every request uses the same fixed key, so rapid requests collapse into one debounced
            // call.
            _layoutDebouncer.____x_xxxxxx__xx__xxx(Unscramble("~xYH[A", "\u000ECïÐy=&{\u001Dpw"), force);
        }

        private void OnLayoutDebounced(bool force)
        {
            // The debounced callback may run off the UI thread, and the layout method throws
            // there, so it is posted to the UI thread.
            Xwt.Application.Invoke(new System.Action(() =>
            {
                _xxx_x_x__xxx___xx___x__(force);
            }), true);
        }

        /// <summary>
        /// Lays out the toolbar rows for the available width.
        /// </summary>
        public void _xxx_x_x__xxx___xx___x__(bool force)
        {
            // Must run on the UI thread, because it removes and packs widgets.
            if (Xwt.Application.InvokeRequired)
            {
                throw new Exception(Unscramble("", "Î\u0083æ \u0094\u0095:\n®Óãìîué"));
            }

            // Before the first successful pass, a parent that fails the check sends the request
            // through ScheduleLayout instead.
            if (!_laidOutOnce && !____xx____xx_x__xx_xxx_x.____x_xx__xx_x_x_xx__x(Parent))
            {
                ScheduleLayout(this);
                return;
            }

            if (!_built)
            {
                BuildToolbars();
            }

            double width = GetAvailableWidth();
            // An unchanged width skips the work unless forced.
            if (_lastWidth == width && !force)
            {
                return;
            }

            _lastWidth = width;
            // Removes every child, including the fixed bars, which are packed again below.
            Clear();

            // Emptying the old rows frees their widgets to be packed into new ones.
            foreach (Xwt.HBox row in _rows)
            {
                row.Clear();
            }
            _rows.Clear();

            // At a width of 2 or less the toolbar stays empty. A first pass that stops here leaves
            // _laidOutOnce false.
            if (width <= 2)
            {
                return;
            }

            List<Xwt.Widget> widgets;
            // In responsive mode with the setting on, the first list among all but the last whose
            // estimated width is under the available width is used. For example, with widths 900,
            // 600, 400, 300, 200 and an available width of 650, index 1 is chosen.
            if (__xxxxx___xxx_x_xxxx____._x_x___xx____xxxxx_xx__ == Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.Responsive)
            {
                if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.____x__x____xx__x__xxx)
                {
                    int index = -1;
                    int last = _toolbarWidths.Count - 2;
                    for (int i = 0; i <= last; i++)
                    {
                        if (width > _toolbarWidths[i])
                        {
                            index = i;
                            break;
                        }
                    }
                    // When none fits, the last list considered (Count − 2) is used.
                    if (index < 0)
                    {
                        index = last;
                    }
                    widgets = _toolbarWidgets[index];
                }
                else
                {
                    // Responsive mode with the setting off always uses the first list. The other
                    // mode always uses the last list.
                    widgets = _toolbarWidgets[0];
                }
            }
            else
            {
                widgets = _toolbarWidgets[_toolbarWidgets.Count - 1];
            }

            // Greedy wrapping: a widget joins the current row if the row's preferred width plus
            // its own fits, otherwise it starts a new row. A row at 250 with a 60-wide widget in
            // 300 of space wraps, since 310 > 300.
            int rowIndex = 0;
            for (int i = 0; i < widgets.Count; i++)
            {
                Xwt.Widget widget = widgets[i];
                // Shared widgets may still sit in another row, so each one is detached before
                // packing.
                Detach(widget);

                if (i == 0)
                {
                    _rows.Add(new Xwt.HBox() { Margin = 0, Spacing = 0 });
                    _rows[rowIndex].PackStart(widget);
                }
                else if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + widget.Surface.GetPreferredSize(true).Width <= width)
                {
                    _rows[rowIndex].PackStart(widget);
                }
                else
                {
                    rowIndex++;
                    _rows.Add(new Xwt.HBox() { Margin = 0, Spacing = 0 });
                    _rows[rowIndex].PackStart(widget);
                }
            }

            // The label is always detached. It is repacked only when the setting is on: at the end
            // of the last row if it fits, otherwise in a new row.
            if (_statusLabel is not null)
            {
                Detach(_statusLabel);
                if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_x_____x_xxx_x_xx_____)
                {
                    if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + _statusLabel.Surface.GetPreferredSize(true).Width <= width)
                    {
                        _rows[rowIndex].PackEnd(_statusLabel);
                    }
                    else
                    {
                        rowIndex++;
                        _rows.Add(new Xwt.HBox());
                        _rows[rowIndex].PackEnd(_statusLabel);
                    }
                }
            }

            // A 2-unit spacer above the rows when the platform flag is set.
            if (PlatformInfo.______x__x_xx_x_x______)
            {
                PackStart(new Xwt.VBox() { HeightRequest = 2 });
            }

            for (int i = 0; i < _rows.Count; i++)
            {
                PackStart(_rows[i]);
            }

            // The fixed bars are packed after the rows in this order each pass. Their own Visible
            // values decide what shows.
            PackStart(_searchSeparator);
            PackStart(_searchBar);
            PackStart(_replaceBar);
            PackStart(_styleBarSeparator);
            PackStart(_styleBar);
            PackStart(_advancedSearchSeparator);
            PackStart(_x__x_xx___xx_xxx___x__);
            PackStart(new Xwt.VBox() { HeightRequest = 1, BackgroundColor = ___xxxxxx____x_x__xx_xxx.___xxxxx_x_x___xx_xxxx__ });

            // Reapplies colour icons and toggles, which the relayout does not preserve on its own.
            RefreshButtonStates();

            // For widths under 50 the pass logs the width and asks for a forced relayout after 500
            // ms.
            if (width < 50)
            {
                Log._xxx_xx_x_xx_xxx_xxxx_x_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Unscramble("àÚÈ¦¹ñ¬°\u0089\u0081\u0096\u009Aq*fq{RE\u0014R1i&2,\u001CL\u001D\u001Bóúàá§\u0084", "Ø\u000C\u009D,Þ0Gi") + width + Unscramble("\u0007\u0010e[496)\u0015\u0001\u0001\u0011]êîå¹ÌÆ×ÚÉ·ê¸¶ÿÓÝÄÛny?", ""), Array.Empty<object>()), 1146);
                _xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(500, () =>
                {
                    __x_x_x____xx____x_x__x(true);
                    return false;
                });
            }

            _laidOutOnce = true;
        }

        /// <summary>
        /// Flips the label setting and its toggle button, then forces a relayout because the
        /// label's placement depends on that setting.
        /// </summary>
        internal void _xx_x_____x_xx_xxxx_x__x()
        {
            ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_x_____x_xxx_x_xx_____ = !___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_x_____x_xxx_x_xx_____;
            if (LabelToggleButton is not null)
            {
                LabelToggleButton._x___xxx___x_x__xx__x_ = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_x_____x_xxx_x_xx_____;
            }
            __x_x_x____xx____x_x__x(true);
        }

        #region Static

        /// <summary>
        /// Logger shared by all instances, used for the narrow-width message and for state errors
        /// in UpdateButtons.
        /// </summary>
        static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger Log = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(Unscramble("&\u0011åÅüôõÍ\u0084õÝÌ\u00AD¹»«Ì¢\u0095\u008D\u009FRb{w@HB", "Â¾¯A#«n"));

        /// <summary>
        /// Views waiting for the shared deferred layout. It is cleared each time the timeout fires.
        /// </summary>
        static HashSet<____x____xxxx_xx___xx> PendingLayouts = new HashSet<____x____xxxx_xx___xx>();
        /// <summary>
        /// Makes sure only one deferred timeout is pending at a time.
        /// </summary>
        static bool _layoutScheduled = false;

        /// <summary>
        /// Style menu items shared by all instances. They are built once, from the button list of
        /// the first call to ___x_x_x_x___xxx____x_.
        /// </summary>
        static List<_x__x__xx_xx_x__xxxx_x_x> _styleMenuItems = null;

        public static ____xx_xx_xx_xx_xx__xx __xxx_____xxx_xx_______x { get; private set; }

        public static _xxx_xx_xxxx__xx_xxxxx__ _x___xx__x_x_xx_______ { get; private set; }

        /// <summary>
        /// Creates a dialog object and compares the result of a call on it with a localized text.
        /// On a match it stores a value as a brain setting and returns true. The static property is
        /// null again on both paths.
        /// </summary>
        internal static bool _xx__xxx_x_xx__xxxxx_xx_()
        {
            __xxx_____xxx_xx_______x = new ____xx_xx_xx_xx_xx__xx(____x__xxx__x_x__x__._xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x._xxxxx_x_____x__x__());
            if (__xxx_____xxx_xx_______x.___xx_x_x__x_x__xxxx___x(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__) == Localizer.GetText(Unscramble("", ""), 0, false))
            {
                WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x brain = (WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.____xxx__xx____xx__xx._xxxxx_xxx_xx__xx__x_x_;
                _x____xxxxx__xxx____xxx._x__x__x_x___x_xxxxxx_xx();
                string value = __xxx_____xxx_xx_______x._x_xx_____x_xx_x__x_xxx.__x_x__x__xxxxxx______x_();
                brain._x_x_x____x____x_x___xxx(AttachmentModel.BrainSettingKey.ExternalBrainName, value);
                brain.__xx_xxxx__xxxxxxxx___.____xxx_xxx_x____xx__x();
                __xxx_____xxx_xx_______x = null;
                return true;
            }

            __xxx_____xxx_xx_______x = null;
            return false;
        }

        /// <summary>
        /// Creates the object and compares its result with a localized text. On a match the object
        /// is kept and its value returned, with flag copied from one of its properties. Otherwise
        /// it is cleared and null returned.
        /// </summary>
        internal static Ixlerio._x__x__x_x_xx_x_xxxx___.__xx___xx_x_xxx_xx______ __xx_xxxx__x_xxx_xxxxx_x(out bool flag)
        {
            flag = false;

            _x___xx__x_x_xx_______ = new _xxx_xx_xxxx__xx_xxxxx__(____x__xxx__x_x__x__._xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x._xxxxx_x_____x__x__());
            if (_x___xx__x_x_xx_______.___xx_x_x__x_x__xxxx___x(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__) == Localizer.GetText(Unscramble("ÕëÑØÜÔï\u0089¿¦±\u009D", "0:\u0010\u001D?]"), 0, false))
            {
                if (_x___xx__x_x_xx_______._xx_xx__xx__x_x__x_xx_x_)
                {
                    flag = true;
                }

                return _x___xx__x_x_xx_______.__xxx_x__xx__x_x_x_xxxxx;
            }

            _x___xx__x_x_xx_______ = null;
            return null;
        }

        #endregion

        /// <summary>
        /// Assumes the parent is an HBox, which holds for the toolbar rows and bars. A widget
        /// without a parent is left alone.
        /// </summary>
        private static void Detach(Xwt.Widget widget)
        {
            if (widget.Parent is not null)
            {
                ((Xwt.HBox)widget.Parent).Remove(widget);
            }
        }

        /// <summary>
        /// Puts the default colours on the colour icons and syncs the toggle buttons with their
        /// settings, then the search toggle.
        /// </summary>
        private void RefreshButtonStates()
        {
            if (TextColorButton is not null)
            {
                SetColorIcon(TextColorButton, _defaultTextColor);
            }
            if (BackgroundColorButton is not null)
            {
                SetColorIcon(BackgroundColorButton, _defaultBackgroundColor);
            }
            if (LabelToggleButton is not null)
            {
                LabelToggleButton._x___xxx___x_x__xx__x_ = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_x_____x_xxx_x_xx_____;
            }
            if (_x___x_xxx_xxx__xxxxxxxx is not null)
            {
                _x___x_xxx_xxx__xxxxxxxx._x___xxx___x_x__xx__x_ = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx__x___x_x__x_xxxxx_xx;
            }
            ___xxxxx_x__xx_xx__xx___();
        }

        /// <summary>
        /// The search toggle is checked exactly when the static setting is off.
        /// </summary>
        internal void ___xxxxx_x__xx_xx__xx___()
        {
            if (__xx__xx_xx______xxxx__x is not null)
            {
                __xx__xx_xx______xxxx__x._x___xxx___x_x__xx__x_ = !___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_____x_xx_xxx___x___;
            }
        }

        /// <summary>
        /// Buttons are matched by reference against the looked-up colour buttons. The colour is
        /// remembered for the picker, and any other button is ignored.
        /// </summary>
        private void SetColorIcon(_xx___x__xxx_______x__ button, __xxxx_xxxxxx_x__xxxxx color)
        {
            if (button == TextColorButton)
            {
                button.__x__x_x___xx___xx__xx_x = new ___x_xx_xxxx____xx_x__xx(Unscramble("U`jToEB\\\u0017\u0004\"=>(\u000C\u001A_1\u0012çêñè\u008CçßÃÛ¶â\u009Dµ\u0095\u008D\u009CØ¾j`|hgG]S\u00134%5", "_?ª·\u0089n¡¨=Y"), color).WithSize(IconSize);
                _textColor = color;
                return;
            }

            if (button == BackgroundColorButton)
            {
                button.__x__x_x___xx___xx__xx_x = new ___x_xx_xxxx____xx_x__xx(Unscramble(")ìîÐëÁÎÀ\u009Bø¦¹º¬°\u0096Ã½\u0096bmtk1hB@^1g\u001E8*\0\u001F]9îäàäßÅÈÙ\u0097°©©", "Õ ºÌW*0õ"), color).WithSize(IconSize);
                _backgroundColor = color;
            }
        }

        /// <summary>
        /// Null when the action id was never registered, or when its widget is not a tool button (a
        /// popup button, for example).
        /// </summary>
        private _xx___x__xxx_______x__ FindButton(string actionId)
        {
            if (_widgetsByAction.ContainsKey(actionId))
            {
                return _widgetsByAction[actionId] as _xx___x__xxx_______x__;
            }
            return null;
        }

        /// <summary>
        /// Each property below looks its button up on every access, so it follows the built
        /// toolbars and is null for actions they lack.
        /// </summary>
        private _xx___x__xxx_______x__ MenuIconButton => FindButton(Unscramble("", "\u001AuDúMá5\u009EëdB¸"));
        private _xx___x__xxx_______x__ SearchFieldButton => FindButton(Unscramble("", "\u0097=ò\u0007Â\"rN{s¬_"));
        private _xx___x__xxx_______x__ ExtraEditButton => FindButton(Unscramble("\u0012\u000C\u001E\u0014\u000BQÔèùôÔÌùÙÒ¬¢¶", ""));
        private _xx___x__xxx_______x__ TextStyleButton4 => FindButton(Unscramble("", ";u|\u0090ì%µ\u0007"));
        private _xx___x__xxx_______x__ TextStyleButton3 => FindButton(Unscramble("", ")mªÚ"));
        private _xx___x__xxx_______x__ TextStyleButton1 => FindButton(Unscramble("", ""));
        private _xx___x__xxx_______x__ TextStyleButton2 => FindButton(Unscramble(")\u0001\u0001\u0019ð¤ÁùøÃïÆÞ£¢", "À\u0002ÖÍ"));
        private _xx___x__xxx_______x__ TextStyleButton5 => FindButton(Unscramble("", "ÕD´Õr"));
        private _xx___x__xxx_______x__ TextStyleButton6 => FindButton(Unscramble("", "A\u0096n\u0093W4@Qk/w"));
        private _xx___x__xxx_______x__ TextStyleButton7 => FindButton(Unscramble("", ",\u000C\u001EY³"));
        private _xx___x__xxx_______x__ TextStyleButton8 => FindButton(Unscramble("»\u0093pna7iI]PN7\u001E\u001E\u001B", ""));
        private _xx___x__xxx_______x__ ExpandButton => FindButton(Unscramble("", ""));
        private _xx___x__xxx_______x__ PinButton => FindButton(Unscramble("{S7/\"v\n\u0008\t\u0011\tîàþò", "ys\u0081Æ`e§"));
        private _xx___x__xxx_______x__ AdvancedSearchButton => FindButton(Unscramble("\u0087¿£»\u0096Â\u00A0\u008Ep`{rjM^\\O& ", "vÚ\u0014dO\u0003{"));
        private _xx___x__xxx_______x__ SearchOptionsButton => FindButton(Unscramble("8\u0012ðîá·óÒÞÐÎ°©£±¯\u0092", ""));
        private _xx___x__xxx_______x__ ActionsButton => FindButton(Unscramble("\u0012\u000C\u001E\u0014\u000BQÕøöèÁÛÙÇÊ", ""));
        private _xx___x__xxx_______x__ ModelStateButton1 => FindButton(Unscramble("", ""));
        private _xx___x__xxx_______x__ ModelStateButton2 => FindButton(Unscramble("<\u0016ôâý»ÐÊÙÅúÊª¡±¯\u0091", ""));
        private _xx___x__xxx_______x__ ModelStateButton3 => FindButton(Unscramble("²k\u007Fwj\u000EkGFH\0\"4;4\u0004\u0002\u000C", "\u0011[ä«YµÒ7,é"));
        private _xx___x__xxx_______x__ AlignLeftButton => FindButton(Unscramble("º\u0094wob6US^@w'/$", "<§\u0012þVc%J¦\u0010Ñ®\u0085¨"));
        private _xx___x__xxx_______x__ AlignCenterButton => FindButton(Unscramble("", ""));
        private _xx___x__xxx_______x__ AlignRightButton => FindButton(Unscramble("ÊäæüÓ\u0089äÀÏ·\u0098¸¿·\u0092", "9«ñ\u00AD\u0081\u000E"));
        private _xx___x__xxx_______x__ LabelToggleButton => FindButton(Unscramble("", "+£\u0084\u008E5(ï"));
        public _xx___x__xxx_______x__ _x___x_xxx_xxx__xxxxxxxx => FindButton(Unscramble("", "QN6¦ÅæÉ`\u0019ÊK"));
        public _xx___x__xxx_______x__ __xx__xx_xx______xxxx__x => FindButton(Unscramble("", "ÅYñ4}\u0084¶\u0094ïZ"));
        private _xx___x__xxx_______x__ FolderSelectorButton => FindButton(Unscramble("", ""));
        private _xx___x__xxx_______x__ TextColorButton => FindButton(Unscramble("", "ØÕ!ÝÓùÚ@"));
        private _xx___x__xxx_______x__ BackgroundColorButton => FindButton(Unscramble("", "ÍÁ2É\u0082\u0098°â*ð"));

        /// <summary>
        /// Folder button, looked up in _widgetsByAction by its action key on each access.
        /// </summary>
        private _xx___x__xxx_______x__ FolderButton
        {
            get
            {
                if (_widgetsByAction.ContainsKey(Unscramble("¹\u0091rhg5vF@[[3)?\t\u0015\u0011\u0003\u00139öäâýÏÐÀÿÉ°¾\u0093\u00AD«\u0092\u0082\u009A", "Õtð¼Á5*")))
                {
                    return _widgetsByAction[Unscramble("#\u001B\u000Fçú¾ÃñÕÀÖÌ¤¤\u009C¢¤\u0088\u008E¶\u008BnxkyjJaGJ4\u0005;!(\u000C\u0004", "")] as _xx___x__xxx_______x__;
                }
                return null;
            }
        }

        private _xx__xx_x_x_xx___xxxx_xx StylePopupButton
        {
            get
            {
                // Also null when the toolbar is not editable, so style updates and disabling skip
                // it in read-only mode.
                if (_widgetsByAction.ContainsKey(Unscramble("\u0089¡¡¹\u0090Ä¥\u0097pkkcyOyEAS#\t&4\u0012\r\u001F\0\u0010", "¤D\u000FÏ|\u0015")) && _editable)
                {
                    return _widgetsByAction[Unscramble("E}mET\0aS3&4.:\n>\0\u0002îìÔåñÕÈÜÍ¯", "Þ\u001DS»\u000ERü?vU4kýkú")] as _xx__xx_x_x_xx___xxxx_xx;
                }
                return null;
            }
        }

        /// <summary>
        /// Static: sets the tooltip and, on first use only, builds the shared menu items from this
        /// button list. Later calls reuse those items even when their list differs.
        /// </summary>
        public static void ___x_x_x_x___xxx____x_(Xwt.Widget widget, List<__xxx_x___xx___xxxxxxx__> buttons)
        {
            widget.TooltipText = Localizer.GetText(Unscramble("ôÑ¨¡²´\u0085Æ¡\u0099\u0089`\u007F=[QXCOn02><", "¥¯E\u001D×!\u008D+×Â\u000CrNO"), 1, false);

            if (_styleMenuItems == null)
            {
                _styleMenuItems = new List<_x__x__xx_xx_x__xxxx_x_x>();
                foreach (__xxx_x___xx___xxxxxxx__ info in buttons)
                {
                    _x__x__xx_xx_x__xxxx_x_x item = new _x__x__xx_xx_x__xxxx_x_x(___x_x___xxxx_x_xxxxxx__.__xx_x_xxxx__xxx_x_xx_, _x_x__x__xxxxx_xx_x_x_x.__xx____xxxxx__x_xx_x_x, _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_, default(AttachmentModel.___xx___xxxxx__xx_xx_xx));
                    // Each item gets an id formatted from the action id, and the button's icon and
                    // style string, with theme colours.
                    item._x_x___xx__x___xxx_____x = string.Format(Unscramble("µ\u0080\u008A´\u008Fde}4eM\\]I+;|\u0010\r\u0006\t\u0010\u000F\u00ADÄþìúÕ\u0083Ï\u008B¿ç\u00A0¹¹", "\u000COZ,\u009F\u0011"), info.__xxxxx_x_xxxxxxxx_xx_.__xxx_xxx___xxxx_x_x__x);
                    item._xxx___xxx___x_x______xx = true;
                    item.__x_xx_x_xxx___x_xxx__x_ = info._xx_xxxx_xxx__x__x__x_;
                    item._xxxx___x__xx_xx___x__x_ = info._xx_x_____xxx_____xxx_;
                    item._xx_xx__xx__xxxxx___x = ___xxxxxx____x_x__xx_xxx.___xx____x_xxx____xx_xx;
                    item.___xx__x_x_x_x___x___x_x = ___xxxxxx____x_x__xx_xxx.__x_x__xx__xx_x_x__x_x;
                    _styleMenuItems.Add(item);
                }
            }

            // Popup buttons and tool buttons both open the style popup through a chain of static
            // members, placed at the widget with no offset.
            if (widget is _xx__xx_x_x_xx___xxxx_xx popupButton)
            {
                popupButton._xxxxxxxxx_xxx____x_xx_ += (sender, e) =>
                {
                    ____x__xxx__x_x__x__._xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x.___x__x___x_x_xx___xxxx.ShowStylePopup(widget, 0);
                };
                return;
            }

            if (widget is _xx___x__xxx_______x__ toolButton)
            {
                toolButton.__________xx_____x_x__ += (sender, e) =>
                {
                    ____x__xxx__x_x__x__._xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x.___x__x___x_x_xx___xxxx.ShowStylePopup(widget, 0);
                };
            }
        }

        /// <summary>
        /// Unlike the style menu, a new menu is built from the captured list on every click and
        /// shown at the widget.
        /// </summary>
        public static void _x_xx____x___xxxx_x_xx__(Xwt.Widget widget, List<__xxx_x___xx___xxxxxxx__> buttons, string tooltip)
        {
            widget.TooltipText = tooltip;

            if (widget is _xx__xx_x_x_xx___xxxx_xx popupButton)
            {
                popupButton._xxxxxxxxx_xxx____x_xx_ += (sender, e) =>
                {
                    Xwt.Menu menu = __x_x____xx_x_x_____x._x__x_xx__xx_x_xxxxxx__();
                    __x_x____xx_x_x_____x.__x_____xxxxx_____x_x_x(null, menu, buttons, widget.ParentWindow as _xx__x_xx_x_____x_x_xxx, true, true);
                    ____xx____xx_x__xx_xxx_x._x__x_xxx_xx_xxxxx____xx(menu, widget);
                };
                return;
            }

            if (widget is _xx___x__xxx_______x__ toolButton)
            {
                toolButton.__________xx_____x_x__ += (sender, e) =>
                {
                    Xwt.Menu menu = __x_x____xx_x_x_____x._x__x_xx__xx_x_xxxxxx__();
                    __x_x____xx_x_x_____x.__x_____xxxxx_____x_x_x(null, menu, buttons, widget.ParentWindow as _xx__x_xx_x_____x_x_xxx, true, true);
                    ____xx____xx_x__xx_xxx_x._x__x_xxx_xx_xxxxx____xx(menu, widget);
                };
            }
        }

        /// <summary>
        /// Nothing happens before the shared items exist. The anchor bounds are widened to 150 and
        /// moved down by offsetY.
        /// </summary>
        private void ShowStylePopup(Xwt.Widget anchor, double offsetY = 0)
        {
            if (_styleMenuItems == null)
            {
                return;
            }

            Xwt.Rectangle bounds = _xxx___x_x____x___xxx_._xxxxxxx____x_xx_xx___x(anchor);
            bounds.Width = 150;
            bounds.Top += offsetY;

            StylePopup popup = new StylePopup(this, bounds, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__, false, null, true, false);
            popup._x_xx__xxxxx_xx___x__xx += (sender, e) =>
            {
                // Maps the chosen item's search name to a paragraph style. An unknown name throws.
                Ixlerio.____xx_x_xxxx_x_xxx__x_ style = Ixlerio.____xx_x_xxxx_x_xxx__x_.Paragraph;
                switch (e._x___x______xxxxx_xx____._x__x_____xx___x__x____x.NameForSearch)
                {
                    case "h1":
                        style = Ixlerio.____xx_x_xxxx_x_xxx__x_.Heading1;
                        break;
                    case "h2":
                        style = Ixlerio.____xx_x_xxxx_x_xxx__x_.Heading2;
                        break;
                    case "h3":
                        style = Ixlerio.____xx_x_xxxx_x_xxx__x_.Heading3;
                        break;
                    case "h4":
                        style = Ixlerio.____xx_x_xxxx_x_xxx__x_.Heading4;
                        break;
                    case "h5":
                        style = Ixlerio.____xx_x_xxxx_x_xxx__x_.Heading5;
                        break;
                    case "h6":
                        style = Ixlerio.____xx_x_xxxx_x_xxx__x_.Heading6;
                        break;
                    case "p":
                        style = Ixlerio.____xx_x_xxxx_x_xxx__x_.Paragraph;
                        break;
                    case "bullets":
                        style = Ixlerio.____xx_x_xxxx_x_xxx__x_.Bullets;
                        break;
                    case "numbers":
                        style = Ixlerio.____xx_x_xxxx_x_xxx__x_.Numbers;
                        break;
                    case "checkboxes":
                        style = Ixlerio.____xx_x_xxxx_x_xxx__x_.Checkboxes;
                        break;
                    case "pre":
                        style = Ixlerio.____xx_x_xxxx_x_xxx__x_.Preformatted;
                        break;
                    default:
                        throw new Exception(Unscramble("+ëéëêÄËÛÓÙä¿½©À\u008B\u008B\u0083\u0099h+amYKK\u0015", "ù¸âè\u0005£\u001A7") + e._x___x______xxxxx_xx____._x__x_____xx___x__x____x.NameForSearch);
                }

                // Applies the style, queues a button refresh and disposes the popup.
                __xx_____xxxxxxxx_x__x.__xxxxxx___x_xx__x_x(style);
                _xxxx_x__xx__x_xxxx__xx_();
                if (popup is not null)
                {
                    popup.Dispose();
                }
            };

            // Marks the item whose style string equals the current style.
            foreach (_x__x__xx_xx_x__xxxx_x_x item in _styleMenuItems)
            {
                item.__x_xxxx___x__x____x__xx = _currentStyle == item._xxxx___x__xx_xx___x__x_;
            }

            popup._x_x___x_x_x___xxx__xx__(_styleMenuItems);
        }

        /// <summary>
        /// Runs once per instance. Entries overwrite the style strings BuildToolbars stored under
        /// the same action ids.
        /// </summary>
        public void _x___x__x_x___xxxxxxx__x(List<__xxx_x___xx___xxxxxxx__> buttons)
        {
            if (_tooltipsLoaded)
            {
                return;
            }

            _tooltipsLoaded = true;
            foreach (__xxx_x___xx___xxxxxxx__ info in buttons)
            {
                string actionId = info.__xxxxx_x_xxxxxxxx_xx_.__xxx_xxx___xxxx_x_x__x;
                string style = info._xx_x_____xxx_____xxx_;
                _actionStyles[actionId] = style;
            }
        }

        private void UpdateStyleButtons(string style)
        {
            _currentStyle = style;

            // Every registered action's button is checked exactly when its stored string equals
            // the new style.
            foreach (var key in _actionStyles.Keys)
            {
                _xx___x__xxx_______x__ button = FindButton(key);

                if (button is not null)
                {
                    var buttonStyle = _actionStyles[key];
                    button._x___xxx___x_x__xx__x_ = buttonStyle == style;
                }
            }

            if (StylePopupButton is not null)
            {
                _xx__xx_x_x_xx___xxxx_xx cb = StylePopupButton;
                string key = null;
                // Reverse lookup: the key of the last matching entry in enumeration order wins.
                foreach (var k in _actionStyles.Keys)
                {
                    if (_actionStyles[k] == style) key = k;
                }
                // A match gives the popup that key's icon and label and enables it.
                if (key is not null)
                {
                    var image = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(string.Format(Unscramble("úÝÙ\u0081¸°±±È©\u0091\u0088h~~h1o@U\\':~\u00191\u0011\t\0Tú¸ò¸íÊÌ", "yî®\u0097B\n`\u0018"), key), true);
                    cb.Sensitive = true;
                    cb._____xx_x_xxxx___x_x_x_ = image;
                    cb.___xx_x_xxx_xxx__xxxx_x_ = Localizer.GetText(Unscramble("", "") + key, 0, false);
                }
                else
                {
                    // With no match, one specific style string picks one key and keeps the button
                    // enabled. Any other style picks a different key and disables it.
                    if (style == Unscramble("\u0081\u0086\u0096v``{{VXJV$;", "¡v\u0089KÖÏ")) { key = Unscramble("", "\u0001\u001DZí°"); cb.Sensitive = true; } else { key = Unscramble("\u007FWK#>z\u0015\r\u001B\u001D\u0016\u0012ÕíáûÆÚÎÆÕ", "ñçS\u0004Í¬\"\u0082"); cb.Sensitive = false; }

                    var image = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(string.Format(Unscramble("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u009C±\u0082\u008D\u0094\u008B.IaayP\u0004J\u0008Bh=:<", ""), key), true);
                    cb._____xx_x_xxxx___x_x_x_ = image;
                    cb.___xx_x_xxx_xxx__xxxx_x_ = Localizer.GetText(Unscramble("", "va±G\u0090gî") + key, 0, false);
                }
            }

            // Folders control
            if (FolderButton is not null)
            {
                _xx___x__xxx_______x__ folderButton = FolderButton;
                string key = null;
                // The folder button takes a key from the same reverse lookup, or one of two
                // fallback keys when nothing matches. It is always enabled here.
                foreach (var k in _actionStyles.Keys)
                {
                    if (_actionStyles[k] == style) key = k;
                }
                if (key is null)
                {
                    if (style == Unscramble("ãàð×ÃÁÔÚµ¹\u00AD·\u0087\u009A", "")) key = Unscramble("\u009B³\u0097\u008F\u0082ÖMrbauSFTkK?!1(", "å¢\u009B±Z\u008D"); else key = Unscramble("\u009E¸ª\u0080\u009FÝ´m{}vruMA[&:.&5", "Î\\G^fá");
                }

                var image = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(string.Format(Unscramble("aT&\u0008#96\u0008C0\u001Eñâäøî\u008BåÞÛ¦\u00AD¼ø\u0093\u008B\u009F\u0097\u008A/s?k3TEU", "|ºA¼"), key), true);
                folderButton.Sensitive = true;
                folderButton.__x__x_x___xx___xx__xx_x = image;
            }
        }

        /// <summary>
        /// Opens the colour picker for the background colour button.
        /// </summary>
        public void _x___xx__x__xx_x_x_x_x__() { ShowColorPicker(BackgroundColorButton); }

        /// <summary>
        /// Opens the colour picker for the text colour button.
        /// </summary>
        public void _xxx_xx_x_x_x__x_xxx___x() { ShowColorPicker(TextColorButton); }

        private void ShowColorPicker(_xx___x__xxx_______x__ button)
        {
            // Only one picker at a time. A picker that is still open blocks a new one.
            if (_colorPicker != null && _colorPicker._x_x____x__xxx_x___x__) return;

            __xxxx_xxxxxx_x__xxxxx? currentColor;
            __xxxx_xxxxxx_x__xxxxx defaultColor;
            if (button == TextColorButton) { currentColor = _textColor; defaultColor = _defaultTextColor; }
            else if (button == BackgroundColorButton) { currentColor = _backgroundColor; defaultColor = _defaultBackgroundColor; }
            else throw new Exception(Unscramble("\0>!?\t\u0005\u0017ZòçúäþÁéÇÍ´¨\u00A0", "©X.\u0019\u0007"));

            // A current colour equal to the default is passed as null, so the picker shows no
            // explicit choice.
            if (currentColor == defaultColor) currentColor = null;

            _colorPicker = new ___xxxxxxx___xx_xx_____(button, currentColor, defaultColor, true, 0, 0);
            // When the picker reports a result, the icon is updated and the colour is applied or
            // cleared. The picker is hidden when the platform flag is set, then disposed.
            _colorPicker.___xxxxxxxxxx__x____xx_ += () =>
            {
                SetColorIcon(button, _colorPicker._xx__x___xxx__x_x__xx_);

                if (button == TextColorButton)
                {
                    // No value clears the text colour. Otherwise the converted colour is applied.
                    if (!_colorPicker._x__x___x__xx_x__x_xxx.HasValue) __xx_____xxxxxxxx_x__x._x_________xxx_xxxx_x_x_(); else __xx_____xxxxxxxx_x__x.__xx__xx___xxxxx__xxxx_(_xxx_xx____xx_xxx_xxxx_._x___x__xxx_x__xx__xxx(_colorPicker._x__x___x__xx_x__x_xxx.Value));
                }
                else if (button == BackgroundColorButton)
                {
                    if (!_colorPicker._x__x___x__xx_x__x_xxx.HasValue) __xx_____xxxxxxxx_x__x._x____xx__xx_xxxxx_xxxx(); else __xx_____xxxxxxxx_x__x._xxx___x__xxx__xxx___x__(_xxx_xx____xx_xxx_xxxx_._x___x__xxx_x__xx__xxx(_colorPicker._x__x___x__xx_x__x_xxx.Value));
                }
                else throw new Exception(Unscramble("\u00111\u0010\u000C\u0018\u0012æ©ãøë×ÏÖø´¼»¹³", "i<\u008D%çpæ\u0018"));

                if (PlatformInfo.______x__x_xx_x_x______)
                    _colorPicker.Hide();

                _colorPicker.Dispose();
            };
            _colorPicker.Show();
        }

        /// <summary>
        /// This creates a folder selector window.
        /// </summary>
        public void ____xxxx_xxx_x_xxx___(Ixlerio.IIxlerioOrganizer organizer, EventHandler<__xx__x_xxx_x_xx_xxx> folderSelected)
        {
            // Without a handler, the selected folder is passed to the organizer.
            folderSelected ??= OnFolderSelected;
            OpenFolderSelector(organizer, FolderSelectorButton, null, folderSelected);
        }

        /// <summary>
        /// This creates a folder selector window.
        /// </summary>
        private void OpenFolderSelector(Ixlerio.IIxlerioOrganizer organizer, object sender, System.EventArgs e, EventHandler<__xx__x_xxx_x_xx_xxx> folderSelected)
        {
            // Only one folder selector at a time.
            if (_folderSelector is not null && _folderSelector._x_x____x__xxx_x___x__)
            {
                return;
            }

            var start = organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx;
            string searchText;
            if (__xxxxx___xxx_x_xxxx____._x_xx_xxx_____xx__xxx___(organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, organizer._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__))
            {
                searchText = __xxxxx___xxx_x_xxxx____.______________xx_xx__x(organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, true, out int offset, out _);
                if (__xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
                {
                    // Converts selection ends into offsets within the text. For example, ends 15
                    // and 22 with offset 10 take Substring(5, 7).
                    int from = __xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx._xxxxx_x___x____x____xxx - offset;
                    int to = __xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__._xxxxx_x___x____x____xxx - offset;
                    searchText = searchText.Substring(from, to - from);
                }
            }
            else if (organizer._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
            {
                searchText = organizer.____xx___xx_x_xxx___xx__.__x_xx_xxxx_x_xxxxx_____(organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, organizer._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__, false).Trim();
                // Cuts the selected text at the first occurrence of the unscrambled
                // single-character string.
                if (searchText.IndexOf(Unscramble(".", "._Ûº\u0012[Ï[")) != -1)
                {
                    searchText = searchText.Substring(0, searchText.IndexOf(Unscramble("Y", "Å©\u007Fd¡\u0019"))).Trim();
                }
            }
            else
            {
                // Without a selection, the text comes from the start position's container.
                searchText = organizer.____xx___xx_x_xxx___xx__._xx_xxx__x_xx_x_x___x_(start.____xx_x_x_x_x__x_xxx___).Trim();
            }
            searchText = searchText.Trim();

            // The selector is anchored to the sender widget and seeded with the cleaned search
            // text.
            _folderSelector = new _x___xxxx_x_x_x__xxx___(sender as Xwt.Widget, organizer._x_x_xxxxx_xx_xxx___x(start), searchText, Xwt.Point.Zero);
            _folderSelector._x_xx___xxx__xx______x += folderSelected;

            _folderSelector.Show();
        }

        private void OnFolderSelected(object sender, __xx__x_xxx_x_xx_xxx e)
        {
            __xx_____xxxxxxxx_x__x._x_xx_xx_xx_x__xxxx(e._x__xxxxx_xx__x_xx_xxxx_);
        }

        /// <summary>
        /// Flashes the background of the advanced search bar.
        /// </summary>
        public void ____xx__xx_xx_xxx____x_()
        {
            // A running flash is stopped before a new one starts.
            if (_flashTimer is not null)
            {
                StopFlash();
            }

            _flashTimer = new System.Timers.Timer();
            // Ticks every 10 ms. Elapsed fires on a pool thread, so each tick posts its work to
            // the UI thread.
            _flashTimer.Interval = SmallSpacing;
            _flashTimer.Elapsed += OnFlashTimerElapsed;
            _flashRepeatsLeft = FlashRepeatCount;
            _flashOriginalColor = _x__x_xx___xx_xxx___x__.BackgroundColor;
            _flashTimer.Start();
        }

        private void OnFlashTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Xwt.Application.Invoke(new System.Action(() =>
            {
                // Progress 0 to 0.96 over 25 ticks. The amount rises and then falls: step 0 gives
                // 0, step 12 gives 0.96, step 24 gives 0.08.
                double progress = _flashStep / ToolButtonWidth;
                double rampDown = progress <= 0.5 ? 2 * progress : 2 * (1 - progress);

                // Calculate interpolated color.
                Color highlightColor = GetHighlightColor(_flashOriginalColor);
                _x__x_xx___xx_xxx___x__.BackgroundColor = Interpolate(_flashOriginalColor, highlightColor, rampDown);

                _flashStep++;
                // After 25 ticks the cycle restarts. After three cycles the flash stops.
                if (_flashStep >= ToolButtonWidth)
                {
                    _flashStep = 0;

                    _flashRepeatsLeft--;
                    if (_flashRepeatsLeft <= 0)
                    {
                        StopFlash();
                    }
                }
            }), true);
        }

        private Color GetHighlightColor(Color color)
        {
            // Scales each channel by 3 or 0.7 depending on the setting, clamped to [0, 1]. For
            // example, red 0.4 becomes 1.0 or 0.28.
            double factor = ___x__x___xxx__xxxx_____.____xxxxx_____x_xxxx_ ? 3 : 0.7;
            double red = color.Red * factor;
            double green = color.Green * factor;
            double blue = color.Blue * factor;
            var transitionToColor = new Color(Clamp(red), Clamp(green), Clamp(blue), color.Alpha);
            return transitionToColor;
        }

        private double Clamp(double value)
        {
            // Limits a channel value to the range 0 to 1.
            return Math.Max(0, Math.Min(1, value));
        }

        private Color Interpolate(Color from, Color to, double amount)
        {
            // Calculate the interpolated color for the respective channels.
            var interpolatedRed = (to.Red - from.Red) * amount + from.Red;
            // Amount 0 gives the source colour and 1 gives the target. The alpha is always the
            // source's.
            var interpolatedGreen = (to.Green - from.Green) * amount + from.Green;
            var interpolatedBlue = (to.Blue - from.Blue) * amount + from.Blue;

            return new Color(interpolatedRed, interpolatedGreen, interpolatedBlue, from.Alpha);
        }

        /// <summary>
        /// Stops and disposes the timer, resets the step and restores the captured background
        /// colour.
        /// </summary>
        private void StopFlash()
        {
            if (_flashTimer is not null)
            {
                _flashTimer.Stop();
                _flashTimer.Elapsed -= OnFlashTimerElapsed;
                _flashTimer.Dispose();
                _flashStep = 0;
                _x__x_xx___xx_xxx___x__.BackgroundColor = _flashOriginalColor;
            }
        }

        /// <summary>
        /// Rebuilds every button state from the organizer's current state. It runs on the UI thread
        /// through _xxxx_x__xx__x_xxxx__xx_.
        /// </summary>
        private void UpdateButtons()
        {
            __xx_____xxxxxxxx_x__x.__xxx__xx__xx_xxx__x_xx.___x__xx_x_x_x_xxxxx_x_x(__xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_, out Ixlerio._x__x__x_x_xx_x_xxxx___._xx__x_x___x_x___x_____ modelState, out Ixlerio._x__x__x_x_xx_x_xxxx___.__xxxxxx___x____xx_x_ presentableState);

            SetButtonChecked(MenuIconButton, presentableState.__x_xxxx_xx_x_x__x_x__xx);
            SetButtonChecked(ExpandButton, presentableState._xxx_x_x__xx_x___x__xx__);
            SetButtonChecked(PinButton, presentableState.__x_xxxxx__xx_____x_xx_);
            SetButtonChecked(SearchFieldButton, presentableState._xxx___xx_x___x_x_x_x_);
            SetButtonChecked(AdvancedSearchButton, presentableState.___xx__xx____xx_x_xx__xx);
            SetButtonChecked(ActionsButton, presentableState.___x_x___xxxx___x__x_xxx);
            SetButtonChecked(SearchOptionsButton, presentableState.__x_xx_xxx___x_x___xxx_x);

            if (TextColorButton is not null)
            {
                // An empty colour means the selection has none, so the icon shows the default
                // colour.
                if (presentableState._xx_xxx___xx_xx_xx_____ != SkiaSharp.SKColor.Empty)
                {
                    SetColorIcon(TextColorButton, _xxx_xx____xx_xxx_xxxx_._xxxxx__x_x_x_xxx__xx_x_(____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(presentableState._xx_xxx___xx_xx_xx_____)));
                }
                else
                {
                    SetColorIcon(TextColorButton, _defaultTextColor);
                }
            }

            if (BackgroundColorButton is not null)
            {
                if (presentableState._xxx_x_x_x_x_xx_xx___xx_ != SkiaSharp.SKColor.Empty)
                {
                    SetColorIcon(BackgroundColorButton, _xxx_xx____xx_xxx_xxxx_._xxxxx__x_x_x_xxx__xx_x_(____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(presentableState._xxx_x_x_x_x_xx_xx___xx_)));
                }
                else
                {
                    SetColorIcon(BackgroundColorButton, _defaultBackgroundColor);
                }
            }

            // Defaults are refreshed after the icons, so RefreshButtonStates and later calls use
            // these values.
            _defaultTextColor = _xxx_xx____xx_xxx_xxxx_._xxxxx__x_x_x_xxx__xx_x_(____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(__xx_____xxxxxxxx_x__x.__xxxxx_x___xx_xxxx_____.___x____x__x___x_x_x));
            _defaultBackgroundColor = _xxx_xx____xx_xxx_xxxx_._xxxxx__x_x_x_xxx__xx_x_(____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(__xx_____xxxxxxxx_x__x.__xxxxx_x___xx_xxxx_____._x_xx_x___x__x___xxx_x__));

            SetButtonChecked(ModelStateButton1, modelState._x___x___x_____xx___xx__);
            SetButtonChecked(ModelStateButton2, modelState._x____x_x__x_xxx_x__xxx);
            SetButtonChecked(ModelStateButton3, modelState.____x__xxxxxxxx______x);

            // A Natural alignment is resolved into a concrete value from the selection or its
            // paragraph style before the align buttons are set.
            if (modelState.__xx_____xxx_xxxx_x_xx__ == Ixlerio._x____xx__x__xx_xxx_xxx.Natural)
            {
                if (__xxxxx___xxx_x_xxxx____._x_xx_xxx_____xx__xxx___(__xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, __xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__))
                {
                    modelState.__xx_____xxx_xxxx_x_xx__ = __xx_____xxxxxxxx_x__x.__xx_x______x_xxxxxxxxx_(__xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx);
                }
                else
                {
                    Ixlerio._x____xx__x__xx_xxx_xxx alignment = default;
                    Ixlerio.____xx_x_xxxx_x_xxx__x_ paragraphStyle = __xxxxx___xxx_x_xxxx____.__xxxx_x_xx___x_x_x_x_x_(__xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, __xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__, ref alignment, false);
                    modelState.__xx_____xxx_xxxx_x_xx__ = __xx_____xxxxxxxx_x__x._x__xxxx___xxx_x_x__x_._x__x_x___x_x_xx__x(paragraphStyle);
                }
            }

            // The left button is checked for both Natural and Left.
            SetButtonChecked(AlignLeftButton, modelState.__xx_____xxx_xxxx_x_xx__ == Ixlerio._x____xx__x__xx_xxx_xxx.Natural || modelState.__xx_____xxx_xxxx_x_xx__ == Ixlerio._x____xx__x__xx_xxx_xxx.Left);
            SetButtonChecked(AlignCenterButton, modelState.__xx_____xxx_xxxx_x_xx__ == Ixlerio._x____xx__x__xx_xxx_xxx.Center);
            SetButtonChecked(AlignRightButton, modelState.__xx_____xxx_xxxx_x_xx__ == Ixlerio._x____xx__x__xx_xxx_xxx.Right);

            string style = Ixlerio.__x_x___xx__x_x_x__x___._x_xxxxxx_x__x_x__(modelState);
            UpdateStyleButtons(style);

            bool canFormat = false;
            bool canAlign = false;
            bool canEdit = false;
            // An ArgumentOutOfRangeException from the owner's checks is logged, and all three
            // flags stay false, which disables the three button groups.
            try
            {
                canFormat = !_owner._x_x_x_x_xx_xxxxx__xxx && !_owner.__x_x_x_x_xxxxxx__x_ && !_owner._xxxx___x_________x_xx_ && !_owner.__x_x_x_x_x_x__xx____xx_ && !_owner._xx_xxxx___xxx_xx__x && !_owner.__xx__xxxxx_x__xx___xxx_._xxxxxxx___xx_x____xxxx(_owner.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_) && !_owner._x_x___xxx___xxxx____x_x && !_owner._xx_xx_xxx_xxx___x_x___x;
                canAlign = !_owner._x_x_x_x_xx_xxxxx__xxx && !_owner.__x_x_x_x_xxxxxx__x_ && !_owner._xxxx___x_________x_xx_ && !_owner.__x_x_x_x_x_x__xx____xx_;
                canEdit = !_owner._x_x_x_x_xx_xxxxx__xxx && !_owner.__x_x_x_x_xxxxxx__x_ && !_owner._xxxx___x_________x_xx_ && !_owner.__x_x_x_x_x_x__xx____xx_ && !_owner._xx_xxxx___xxx_xx__x && !_owner._x_x___xxx___xxxx____x_x && !_owner._xx_xx_xxx_xxx___x_x___x;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Log._xxx_xx_x_xx_xxx_xxxx_x_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Unscramble("", "¼òT\u000E\u0084") + ex, Array.Empty<object>()), 200);
            }

            // Format buttons follow canFormat, align buttons canAlign and the remaining buttons
            // canEdit, each ANDed with _editable.
            _xx___x__xxx_______x__[] formatButtons = { TextStyleButton1, TextStyleButton2, TextStyleButton3, TextStyleButton4, TextStyleButton5, TextStyleButton6, TextStyleButton7, TextStyleButton8 };
            _xx___x__xxx_______x__[] alignButtons = { AlignLeftButton, AlignCenterButton, AlignRightButton };
            _xx___x__xxx_______x__[] editButtons = { MenuIconButton, ExpandButton, PinButton, AdvancedSearchButton, SearchOptionsButton, ActionsButton, TextColorButton, BackgroundColorButton, FolderSelectorButton, ModelStateButton2, ModelStateButton1, ModelStateButton3, SearchFieldButton, ExtraEditButton };

            foreach (var button in formatButtons)
            {
                if (button is not null)
                {
                    button.Sensitive = _editable && canFormat;
                }
            }

            foreach (var button in alignButtons)
            {
                if (button is not null)
                {
                    button.Sensitive = _editable && canAlign;
                }
            }

            foreach (var button in editButtons)
            {
                if (button is not null)
                {
                    button.Sensitive = _editable && canEdit;
                }
            }

            // Any of these owner flags also disables the style popup and folder buttons.
            if (_owner.__x_x_x_x_x_x__xx____xx_ || _owner.__x_x_x_x_xxxxxx__x_ || _owner._xxxx___x_________x_xx_ || _owner._xx_xxxx___xxx_xx__x)
            {
                if (StylePopupButton is not null)
                {
                    StylePopupButton.Sensitive = false;
                }
                if (FolderButton is not null)
                {
                    FolderButton.Sensitive = false;
                }
            }

            // An open style bar stays only when both selection ends pass the check and the
            // selection is empty or within one paragraph. Otherwise it is hidden through the
            // property, which shifts the wrapper rectangle.
            if (____xx____xx_xxxxxxx____)
            {
                bool keepStyleBar = false;
                int startParagraph = 0, endParagraph = 0, scratchA = 0, scratchB = 0;
                if (__xxxxx___xxx_x_xxxx____._x_____xxx_xx__x__x__xx(__xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___) && __xxxxx___xxx_x_xxxx____._x_____xxx_xx__x__x__xx(__xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___))
                {
                    if (!__xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
                    {
                        keepStyleBar = true;
                    }
                    else
                    {
                        Ixlerio._xxxx_x___xxx_x__x_xx_xx.__x_x_x_xxxxx_x__x_____._x_x___xxxxxxx_x___x____(__xxxxx___xxx_x_xxxx____, __xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___, ref startParagraph, ref scratchA, ref scratchB);
                        Ixlerio._xxxx_x___xxx_x__x_xx_xx.__x_x_x_xxxxx_x__x_____._x_x___xxxxxxx_x___x____(__xxxxx___xxx_x_xxxx____, __xx_____xxxxxxxx_x__x._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___, ref endParagraph, ref scratchB, ref scratchA);
                        if (startParagraph == endParagraph)
                        {
                            keepStyleBar = true;
                        }
                    }
                }

                if (!keepStyleBar)
                {
                    ____xx____xx_xxxxxxx____ = false;
                }

                if (____xx____xx_xxxxxxx____)
                {
                    _styleButton1._xxxxx_x_x__x_x___xxx_x();
                    _styleButton2._xxxxx_x_x__x_x___xxx_x();
                    _styleButton3._xxxxx_x_x__x_x___xxx_x();
                    _styleButton4._xxxxx_x_x__x_x___xxx_x();
                    _styleButton5._xxxxx_x_x__x_x___xxx_x();
                }
            }
        }

        /// <summary>
        /// Popup used for the style menu. Its constructor passes fixed base arguments and applies
        /// theme colours.
        /// </summary>
        private class StylePopup : _x___xxxxx__x_xxx_xxx_x
        {
            public StylePopup(Xwt.Widget owner, Xwt.Rectangle bounds, Xwt.WindowFrame parentWindow, bool modal = false, string title = null, bool closeOnFocusLoss = true, bool showShadow = true)
                : base(owner, bounds, parentWindow, null, null, modal, title, closeOnFocusLoss, showShadow, false)
            {
                _xxx__xxxxxx____x_x_____ = ___xxxxxx____x_x__xx_xxx.___xx____x_xxx____xx_xx;
                _xx_xxxxx___x_xxxxxxxxxx = ___xxxxxx____x_x__xx_xxx.__x_x__xx__xx_x_x__x_x;
                _xx___x_x_xx___xx__xxxxx = ___xxxxxx____x_x__xx_xxx.___xx____x_xxx____xx_xx;
                _____x_x_xx__xxx__xx = ___xxxxxx____x_x__xx_xxx.__x_x__xx__xx_x_x__x_x;
            }
        }
    }
}
