/*
 * Builds a wrapping formatting toolbar for a note editor and keeps its buttons in step with the
 * editor's selection. On the first layout pass CreateWidgets turns six item collections into six
 * widget lists with estimated widths, and list entries whose keys match share one widget. Every
 * later pass picks one list by editing mode and available width, packs it greedily into HBox rows
 * and appends the find, replace, table and generation bars. Selection, count and model events only
 * queue UI-thread work that runs RefreshFormatState and rewrites the counter label, and every
 * relayout request goes through a throttle or a static queue for toolbars whose parent is not
 * ready. Button lookups read buttonsByKey, so they return null until CreateWidgets has run.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using __x_xxx__x_x_x__x_x_x__x = global::WelreLio.Data.IxlerioDefinitions._____x_xxxx__x_xx__xx_x_;
using System.Runtime.InteropServices;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using WelreLio.Data;
using WelreLio.Services;
using WelreLio.Data.ExceptionManagement;
using Ixlerio._xx__xxxx_xxxxx_xxx_____;
using WelreLio;
using WelreLio.____x_xxx__xxx___x_x_;
using _________x__xx_________x_ = global::WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger;
using _x_xx_xx__x_xx_x___x_x_ = global::WelreLio.UI._x_xx_xx__x_xx_x___x_x_;
using ___x__xxx_x__xxx__x_xxx = global::WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._xx___xxx_x_x_xxx_xx;
using _x____xxx__x_x__x__x_xx = global::WelreLio.UI._x_xxx_x___x___xx_xxx__x_.___x_x___x___xx__x__x____;
using _x____x__x_x__xxx____x_ = global::WelreLio.UI._x_xxx_x___x___xx_xxx__x_._x____x__x_x__xxx____x_;
using __x_x___xx_xxxx__xx_x_ = global::WelreLio.____x_xxx__xxx___x_x_.__x_x___xx_xxxx__xx_x_;
using LocalizedTexts = global::WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x;
using HostPlatform = global::WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo;
using BrainEntities = global::WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
namespace WelreLio.____x_xxx__xxx___x_x_
{   
    /// <summary>
    /// Formatting toolbar of the note editor: block and inline styles, colors, links,
    /// find and replace, table tools and the note generation bar.
    /// </summary>
    public class _xxxx__x__x_x_xxxx_x_x__ :
        Xwt.VBox
    {
        /// <summary>
        /// First constructor argument of relayoutThrottle: 50 when the HostPlatform flag is set,
        /// 500 otherwise. It is read only in the constructor.
        /// </summary>
        readonly private int refreshDelay = HostPlatform._xx___xx_xx_x__x__xxx__x ? 50 : 500;

        /// <summary>
        /// The editor handed to the constructor. WrapperView, the count texts, the sensitivity
        /// rules in RefreshFormatState and the generation-bar handlers all read through it.
        /// </summary>
        private readonly _______x__xx_x_xx______x editor;
        /// <summary>
        /// Every relayout request goes through this throttle with a fixed key and the force flag.
        /// Its callback is RelayoutOnUiThread.
        /// </summary>
        private global::WelreLio._xx_x__x__x_x__x_x_xx._x__xxxx__x__x__x___xxxx<bool> relayoutThrottle;
        /// <summary>
        /// Inverse of the constructor's readOnly flag. Each sensitivity assignment below selects on
        /// it, so a read-only toolbar keeps its buttons disabled; the one exception is a single
        /// button key in CreateWidgets.
        /// </summary>
        private readonly bool editable;

        /// <summary>
        /// Not cached: each access reads the editor's current wrapper view.
        /// </summary>
        Ixlerio.IIxlerioWrapperView WrapperView
            { get { return editor._______x_x_xx_x_xx___xx; } }
        /// <summary>
        /// Each access goes through WrapperView, so it follows whatever view the editor holds at
        /// that moment.
        /// </summary>
        public Ixlerio.IIxlerioOrganizer __xxxxx______xx__x_xx
            { get { return WrapperView.__xxxxxx__x_xx_x_x___x_; } }
        /// <summary>
        /// Menu button created for one item kind in CreateWidgets; it stays null until then. Its
        /// visibility follows imageButtonVisible.
        /// </summary>
        public _x_xx_xx__x_xx_x___x_x_ _x_xx_xxxx_xx____x_xx { get; private set; }
        /// <summary>
        /// Menu button created for another item kind in CreateWidgets; it stays null until the
        /// first layout pass.
        /// </summary>
        public _x_xx_xx__x_xx_x___x_x_ _____xxx_x_x__x_____x { get; private set; }
        /// <summary>
        /// Object reached through the organizer. The constructor subscribes to its count and
        /// ModelReset events, and Dispose removes those handlers again.
        /// </summary>
        public Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx ___x__x____xx___x_xx___
            { get { return __xxxxx______xx__x_xx._x__x_x____xxxx__x_xxxxx; } }



        /// <summary>
        /// Maps a button key to its style group. CreateWidgets and __x_x_x__xx_x_xx____x__x fill
        /// it, and UpdateBlockStyle marks a button as checked when its group equals the current
        /// block style. A repeated key overwrites the earlier group.
        /// </summary>
        private Dictionary<string, string> styleGroupByKey = new
            System.Collections.Generic.Dictionary<string, string>();


        /// <summary>
        /// Rows built by the last layout pass. Each pass clears them and rebuilds them from
        /// scratch.
        /// </summary>
        readonly List<Xwt.HBox> rows = new List<Xwt.HBox>();


        /// <summary>
        /// Items of the last item of one kind seen by CreateWidgets. Each later item of that kind
        /// replaces the list.
        /// </summary>
        public List<__x_xxx__x_x_x__x_x_x__x> __xx_xxx_xxxx_xx_x_xxxx = new global::System.Collections.Generic.List<__x_xxx__x_x_x__x_x_x__x>();
        /// <summary>
        /// Same for the second menu kind: the last matching item in CreateWidgets wins.
        /// </summary>
        public List<__x_xxx__x_x_x__x_x_x__x> _______x_____x_xx_xx_xx =
             new global::System.Collections.Generic.List<__x_xxx__x_x_x__x_x_x__x>();
        /// <summary>
        /// One widget list per item collection, in the order of the layouts array in CreateWidgets.
        /// Index i here matches index i in layoutWidths, and the layout pass picks one list by
        /// index.
        /// </summary>
        private readonly System.Collections.Generic.List<System.Collections.Generic.List<Xwt.Widget>> layoutWidgets = new System.Collections.Generic.List<System.Collections.Generic.List<Xwt.Widget>>();
        /// <summary>
        /// Ancho calculado
        /// </summary>
        private readonly System.Collections.Generic.List<double> layoutWidths = new System.Collections.Generic.List<double>();
        /// <summary>
        /// Key-to-widget map behind FindButton and the many button properties. A key repeated by
        /// another item overwrites the earlier widget.
        /// </summary>
        readonly Dictionary<string, Xwt.Widget> buttonsByKey = new global::System.Collections.Generic.Dictionary<string, Xwt.Widget>();


        /// <summary>
        /// Fallback text color for the icon. RefreshFormatState overwrites it with the organizer's
        /// current color after it has drawn the icons.
        /// </summary>
        WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__ textColor =
            WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__._xx______________xxxxx_x;


        /// <summary>
        /// Fallback highlight color, maintained the same way as textColor.
        /// </summary>
        WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__ highlightColor =
        WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__._xxxx_x_xx__xxx_xx_xx_x_;

        /// <summary>
        /// Starts from a static setting. The generation-bar handlers copy this field back into that
        /// setting before acting.
        /// </summary>
        public bool __x___xx__x__x__xxx_xx = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx_xxxxx_x___x_x_xx_x_;

        /// <summary>
        /// Stored even before the menu button exists; CreateWidgets applies it when the button is
        /// created.
        /// </summary>
        private bool imageButtonVisible;
        /// <summary>
        /// Zero extra space between widgets in the row-fit sums, so rows are filled by preferred
        /// widths alone.
        /// </summary>
        private const double NoSpacing = 0d;
        private const double ColorIconSize = 20d;
        /// <summary>
        /// Stays null until CreateWidgets meets the counter kind. Until then OnCountsChanged
        /// refreshes buttons but writes no text.
        /// </summary>
        private Xwt.Label counterLabel;
        /// <summary>
        /// Set at the very start of CreateWidgets, so the widgets are built only once.
        /// </summary>
        private bool widgetsCreated;
        /// <summary>
        /// Last color drawn on the text-color icon. ShowColorDialog passes it on only when it
        /// differs from the current color.
        /// </summary>
        private WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__? shownTextColor;
        private WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__? shownHighlightColor;
        /// <summary>
        /// Find, replace and separator widgets start hidden. _xxx_x_x_xxxxxx_xx___xx_ shows them
        /// and CloseFind hides them.
        /// </summary>
        private Xwt.HBox findBox;
        private ___xxx_x___xx__x__x__x__._xxx_xxxxx_xx____x_x__xx findEntry;
        private _xxxxxx_x___xx_x___x_xx_ findNextButton;
        private _xxxxxx_x___xx_x___x_xx_ findPreviousButton;
        private _xxxxxx_x___xx_x___x_xx_ findCloseButton;
        private Xwt.HBox replaceBox;
        private ___xxx_x___xx__x__x__x__._xxx_xxxxx_xx____x_x__xx replaceEntry;
        private Xwt.Button replaceButton;
        private Xwt.Button replaceAllButton;
        private Xwt.VBox findSeparator;
        /// <summary>
        /// Hidden at creation. Its HeightRequest of 30 feeds the bounds offset in
        /// _xxx_x__x_x__x____x___xx.
        /// </summary>
        private Xwt.HBox tableBar;
        private _xxxxxx_x___xx_x___x_xx_ tableOptionsButton;
        private ____xxx__xxxxx_xx_xx____ tableButton2;
        private ____xxx__xxxxx_xx_xx____ tableButton1;
        private ____xxx__xxxxx_xx_xx____ tableButton3;
        private ____xxx__xxxxx_xx_xx____ tableButton4;
        private ____xxx__xxxxx_xx_xx____ tableButton5;
        private Xwt.VBox tableBarSeparator;
        /// <summary>
        /// Generation bar. Its null check in _x_xxxx___x______x_x__ covers the time before
        /// CreateWidgets runs.
        /// </summary>
        public Xwt.HBox ___xx________xxx___xxx_;
        private Xwt.VBox generationBarSeparator;
        private _x____x__x_x__xxx____x_ generationButton1;
        private _x____x__x_x__xxx____x_ generationButton2;
        private _x____x__x_x__xxx____x_ generationButton3;
        /// <summary>
        /// Text of the last search started. When the entry text differs, next, replace and
        /// replace-all start a new search first.
        /// </summary>
        private string lastSearchText;
        /// <summary>
        /// Cached by the first successful GetAvailableWidth call together with widthChild, the
        /// widget directly inside that container.
        /// </summary>
        private __x_x___xx_xxxx__xx_x_ widthContainer;
        private Xwt.Widget widthChild;
        /// <summary>
        /// False until the first full layout. Until then a layout request is deferred whenever the
        /// parent check fails.
        /// </summary>
        private bool hasBeenLaidOut;
        /// <summary>
        /// Width used by the last layout. An unforced request with the same width does nothing.
        /// </summary>
        private double lastLayoutWidth;
        /// <summary>
        /// Guard that lets style groups load from the first item list only.
        /// </summary>
        private bool styleGroupsLoaded;
        /// <summary>
        /// Style set by UpdateBlockStyle. ShowBlockFormatPopup compares it with each entry's group
        /// to mark the selected one.
        /// </summary>
        private string currentBlockStyle;
        /// <summary>
        /// Kept so that a second request while the dialog reports its open flag returns without
        /// opening another one.
        /// </summary>
        private __xxx____x____xxxx______ colorDialog;
        /// <summary>
        /// Same single-instance rule as colorDialog, applied to the link dialog.
        /// </summary>
        private _x_xx__xx__x_xx__xxxxxxx linkDialog;
        private const double LargeSize = 250d;
        /// <summary>
        /// Used as the generation bar's spacing, as the minimum toolbar width for anchoring menus
        /// at a button, and as the blink timer interval.
        /// </summary>
        private const double SmallGap = 10d;
        /// <summary>
        /// Used as the width of the table buttons and also as the number of blink steps in one
        /// blink cycle.
        /// </summary>
        private const double SmallSize = 25d;


        /// <summary>
        /// Builds the toolbar for the given editor.
        /// </summary>
        /// <param name="editor">Editor the toolbar works on.</param>
        /// <param name="readOnly">
        /// True if the buttons must stay disabled because the note can't be edited here.
        /// </param>
        public _xxxx__x__x_x_xxxx_x_x__(_______x__xx_x_xx______x editor, bool readOnly)
        {

            // The editor must be set before the subscriptions below, because __xxxxx______xx__x_xx
            // and ___x__x____xx___x_xx___ are both reached through it.
            this.editor = editor;
            editable = !readOnly;

            base.Spacing = 0;

            base.BoundsChanged += OnBoundsChanged;
            // Dispose removes these three handlers. They only queue UI-thread refreshes, so they
            // may be raised on any thread.
            __xxxxx______xx__x_xx._xx_x_____x___xxxx___ += OnSelectionChanged;
            ___x__x____xx___x_xx___._____xx_xx__x___xx___x_ += OnCountsChanged;
            ___x__x____xx___x_xx___.ModelReset += OnModelChanged;

            // The throttle is built last, after the handlers that can request a relayout are in
            // place.
            relayoutThrottle = new global::WelreLio._xx_x__x__x_x__x_x_xx._x__xxxx__x__x__x___xxxx<bool>(refreshDelay,
                RelayoutOnUiThread, false);

            // Double-clicking the toolbar's own background is forwarded to a static object.
            base.ButtonPressed += OnButtonPressed;
        }

        private void OnButtonPressed(object sender, Xwt.ButtonEventArgs e)
        {
            // Only an exact double press acts, and only while the static object is non-null;
            // single and triple presses are ignored.
            if (e.MultiplePress == 2 && ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__ != null)
            {
                ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__._x_x__xxxxx___xxx_xxx___();
            }
        }


        /// <summary>
        /// The handlers are removed before the base disposal, so later organizer or model events no
        /// longer call into this toolbar.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            __xxxxx______xx__x_xx._xx_x_____x___xxxx___ -= OnSelectionChanged;
            ___x__x____xx___x_xx___._____xx_xx__x___xx___x_ -= OnCountsChanged;
            ___x__x____xx___x_xx___.ModelReset -= OnModelChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Restores a scrambled literal.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters, cast back to char so it
            // wraps at 16 bits. Any characters after the fourth are ignored.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var bytes = text.ToCharArray();
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each character is XORed with (seed + 7i) mod 255, so the mask moves through 0 to
                // 254. For example, seed 300 at i = 1 gives 307 mod 255 = 52, and 'A' (65) becomes
                // 65 ^ 52 = 117. XOR undoes itself, so the same call turns 117 back into 65.
                bytes[i] = (char)(bytes[i] ^ ((seed + i * 7) % 255));
            }
            return new string(bytes);
        }
        /// <summary>
        /// Reuses the count handler, which ignores its arguments.
        /// </summary>
        private void OnModelChanged(object sender, EventArgs e)
        {
            OnCountsChanged(null, null);
        }
        /// <summary>
        /// Runs on the UI thread. It refreshes the button states first and then the counter text.
        /// With a selection, the label shows the selection count and its tooltip the first count;
        /// without one, the label shows the first count and the tooltip the second.
        /// </summary>
        private void OnCountsChanged(object sender, Ixlerio._x__xx__xx__x_x___xx_x_x.TextRangeChangeEventArgs e)
        {
            Xwt.Application.Invoke(() =>
            {
                // The button refresh comes before the null check, so it still runs before
                // CreateWidgets has made the label.
                _x_x__x__xxx____x__x__x_();
                if (counterLabel == null)
                {
                    return;
                }
                if (__xxxxx______xx__x_xx._xx___x___x_x_____x__xx_)
                {
                    counterLabel.Text = GetSelectionCountText();
                    counterLabel.TooltipText = GetCountText();
                }
                else
                {
                    counterLabel.Text = GetCountText();
                    counterLabel.TooltipText = GetSecondCountText();
                }
            }, true);
        }


        /// <summary>
        /// Picks text form 1 with the formatted count as argument for any count other than exactly
        /// 1, zero included. A count of 1 uses form 0 with no argument.
        /// </summary>
        private string GetCountText()
        {
            if (___x__x____xx___x_xx___.__x_x__x___xxx_xx____x_x(editor.__xx_x____xx_x_x_xx__xxx) != 1)
                return LocalizedTexts.GetText(
                    Unscramble("g_C[6\t73\u0015\u0007\u001DX*ëùöÎÏÕÊÆ", ""),
                    1,
                    new string[] { ___x__x____xx___x_xx___.__x_x__x___xxx_xx____x_x(editor.__xx_x____xx_x_x_xx__xxx).ToString(Unscramble("Ë¼", "2íØ\u008C\u0088xhæ7")) });
            else
                return LocalizedTexts.GetText(
                    Unscramble("ÌæäòíàÈÚÎ®ºá\u0081²\u0096\u008F¥\u0096sl|", "Û?sóq¼"), 0, false);
        }

        /// <summary>
        /// Same singular/plural choice as GetCountText, made on the second count.
        /// </summary>
        private string GetSecondCountText()
        {
            if (___x__x____xx___x_xx___.____x_x_x__x___xx_xx_x_x(editor.__xx_x____xx_x_x_xx__xxx) != 1)
                return LocalizedTexts.GetText(
                    Unscramble("#\u001B\u000FçúÕó÷ÑÃÁ\u0094\u0082\u00A0®¤¼\u0087\u009F\u0097\u008BB`nd|G_WK3", ""),
                    1,
                    new string[] { ___x__x____xx___x_xx___.____x_x_x__x___xx_xx_x_x(editor.__xx_x____xx_x_x_xx__xxx).ToString(Unscramble("+\\", "\u0004£ïÍæ")) });
            else
                return LocalizedTexts.GetText(
                    Unscramble("\u000B#'?\u0012-\u000B\u001F\tëù¼ÚÈÆÜÔß·¯£\u009B·\u0087\u009F\u0095\u0098wock", "Å\u001Dnó+I¹à"), 0, false);
        }


        /// <summary>
        /// Same singular/plural choice, made on the organizer's selection count.
        /// </summary>
        private string GetSelectionCountText()
        {
            if (__xxxxx______xx__x_xx.__xxxxxxx_x_xxx__x_x__ != 1)
                return LocalizedTexts.GetText(
                    Unscramble("", "Û/\u0085A"),
                    1,
                    new string[] { __xxxxx______xx__x_xx.__xxxxxxx_x_xxx__x_x__.ToString(Unscramble("\u001Ci", "")) });
            else
                return LocalizedTexts.GetText(
                    Unscramble("\u000C&$2- \u0008\u001A\u000Eîú¡Äø×ÞÞÍ\u0092¢½\u00A0°\u0097\u0099", ""), 0, false);
        }

        /// <summary>
        /// Null-tolerant, because a button whose key is absent from the item sets, or not created
        /// yet, comes back from FindButton as null.
        /// </summary>
        private void SetChecked(
            _xxxxxx_x___xx_x___x_xx_                button,
            bool                                    value)
        {
            if (button == null)
                return;
            button.__xx___x_x____x__xxxx___ = value;
        }

        /// <summary>
        /// True if the block at the selection has the given format.
        /// </summary>
        /// <param name="textFormat"></param>
        /// <returns></returns>
        internal bool _xxxx_xx__x____xx_x__xxx(Ixlerio.MarkupType textFormat)
        {
            // When the selection start holds the None value, the method returns false without
            // querying the format state.
            if (__xxxxx______xx__x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx ==
                Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____.None)
                return false;

            Ixlerio._x__xx__xx__x_x___xx_x_x.___xx____xx_xxxxx__x_x_x H1;
            Ixlerio._x__xx__xx__x_x___xx_x_x.__xxxxxx__xxx_x_x_x___ p;
            // Fills both out values for the current selection. The switch then reads one flag from
            // the second value for each supported format.
            __xxxxx______xx__x_xx._x_xxx_xx__xxx_xx___xx._x_x_x__xxx_xx_xx____xx(
                __xxxxx______xx__x_xx.____x_x______xxx____x_xx, out p, out H1);


            switch (textFormat)
            {
                case Ixlerio.MarkupType.H1: return H1._xx_xx__x_xxx_x__x___;
                case Ixlerio.MarkupType.H2: return H1.__xx__x_x_x__xx_x_x__x;
                case Ixlerio.MarkupType.H3: return H1._x_x__x_xx_xxx_xx_xxxxx_;

                case Ixlerio.MarkupType.Code: return H1.__xxx_x__xxx__x_xx__;

                case Ixlerio.MarkupType.p: return H1._xxxx__x__x__x_x__xxx_;

                case Ixlerio.MarkupType.bullets: return H1._____x__xxxx____x__x_x;
                case Ixlerio.MarkupType.numbers: return H1.__xx_x_xxx__xx_xxxx_x___;
                default:
                    // Any MarkupType not listed above throws instead of returning false.
                    throw new Exception("Unknow format." + textFormat);
            }
        }

        /// <summary>
        /// Refreshes the state of the buttons on the UI thread.
        /// </summary>
        public void _x_x__x__xxx____x__x__x_()
        {
            // Queues RefreshFormatState on the UI thread, so any thread may call it. Every call
            // queues one more run.
            Xwt.Application.Invoke(RefreshFormatState, true);
        }

        private void OnSelectionChanged(object sender, Ixlerio._xx__xxxx_xxxxx_xxx_____.__x___x_xx__x__xxx_xxxx_ e)
        {
            // Every selection change triggers a full button refresh.
            _x_x__x__xxx____x__x__x_();
        }


        /// <summary>
        /// Class-wide logger, used by the narrow-width warning in the layout pass and by the
        /// failure branch in RefreshFormatState.
        /// </summary>
        static readonly global::WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger
            Log = global::WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(Unscramble("", ""));
    

        public bool __xx_xx_xx__xx_x_x___x__
        {
            get => imageButtonVisible;
            // The setter updates a menu button that already exists; before creation the value
            // waits for CreateWidgets.
            set {
                imageButtonVisible = value;
                if (_x_xx_xxxx_xx____x_xx != null)
                    _x_xx_xxxx_xx____x_xx.Visible = imageButtonVisible;
            }
        }


        /// <summary>
        /// Re-flows the buttons when the size changes.
        /// </summary>
        private void OnBoundsChanged(object sender, EventArgs e)
        {
            // Unforced, so a bounds change that leaves the available width the same does no layout
            // work.
            _x_x_xx_x__xx__x_xx_(false);
        }


        private void CreateWidgets()
        {
            widgetsCreated = true;
            // Top margin of toolbar items: 5 when this HostPlatform flag is set, 0 otherwise. It
            // is applied only to newly created widgets.
            int itemTopMargin = HostPlatform._x___x__x_x___xx__x_x___ ? 5 : 0;
            IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x>[] layouts = new IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x>[]
            {
                ___x_x__x_x_xxxx___x_xx_._x_x_xx__xx_xx_x__xxxxx_,
                ___x_x__x_x_xxxx___x_xx_._xx___xxx_x_x_xxx_xx,
                ___x_x__x_x_xxxx___x_xx_._xx_x_xx__x_______x_x_x,
                ___x_x__x_x_xxxx___x_xx_._xx__xxxxxxxx_xx___x__x,
                ___x_x__x_x_xxxx___x_xx_.__x_xx_x__x___xxx_xxxxx,
                ___x_x__x_x_xxxx___x_xx_.___xxxx_x__x__xxx_x_
            };
            // Widgets created during this call, keyed by item key. An item whose key was already
            // seen reuses the same widget in another layout list, so one widget instance can sit
            // in several lists.
            Dictionary<string, Xwt.Widget> created = new Dictionary<string, Xwt.Widget>();

            for (int layout = 0; layout < layouts.Length; layout++)
            {
                // The list is added before its items are processed, so layoutWidgets[layout]
                // always exists, even for an empty collection.
                layoutWidgets.Add(new List<Xwt.Widget>());
                double layoutWidth = 0;
                foreach (__x_xxx__x_x_x__x_x_x__x item in layouts[layout])
                {
                    string key = item.___x_x___x_xx_x_x__x__x_.ToString() ?? "";
                    // Items of all but two kinds get a suffix: the button key when present,
                    // otherwise the item text when it is non-empty. Items of the two excluded
                    // kinds keep the bare kind name, so each of those kinds shares one widget
                    // across all layouts.
                    if (key != Unscramble("ø×É¡µ¯¡³\u0091", "\u001DvHÏ&í±Ìd") && key != Unscramble("", "¡\u0084ãÓ\u0084¡à,ÐÂØ"))
                    {
                        if (item._xx__xxx_xx_xx__x___x__x != null && item._xx__xxx_xx_xx__x___x__x._x__xxx___x_xx__xx_xx_x_ != null)
                            key = key + Unscramble(":", "") + item._xx__xxx_xx_xx__x___x__x._x__xxx___x_xx__xx_xx_x_;
                        else if (item._xxx_xxxxxxx_x_x____x__x != "")
                            key = key + Unscramble("k", "") + item._xxx_xxxxxxx_x_x____x__x;
                    }

                    // These three kinds share one creation path and one cache entry per key.
                    if (item.___x_x___x_xx_x_x__x__x_ == __xxx_xxx_x_x__xxxxx_x_x.Button
                        || item.___x_x___x_xx_x_x__x__x_ == __xxx_xxx_x_x__xxxxx_x_x._x__x_xxxx__x___x___xxx
                        || item.___x_x___x_xx_x_x__x__x_ == __xxx_xxx_x_x__xxxxx_x_x._x_x_xx_xxxx_x___xx____)
                    {
                        Xwt.Widget widget;
                        if (created.ContainsKey(key))
                        {
                            widget = created[key];
                        }
                        else
                        {
                            // Only items with a button key are registered in buttonsByKey, and
                            // only those with a non-empty style group get an entry in
                            // styleGroupByKey.
                            widget = new _x__xx__xx_____x_x__x(item)._xxxxxxx_xx____xxx_;
                            created[key] = widget;
                            if (item._xx__xxx_xx_xx__x___x__x != null && item._xx__xxx_xx_xx__x___x__x._x__xxx___x_xx__xx_xx_x_ != null)
                            {
                                buttonsByKey[item._xx__xxx_xx_xx__x___x__x._x__xxx___x_xx__xx_xx_x_] = widget;
                                string styleGroup = item.____x_______xxx_____x_x;
                                if (styleGroup != null && styleGroup != "")
                                {
                                    string buttonKey = item._xx__xxx_xx_xx__x___x__x._x__xxx___x_xx__xx_xx_x_;
                                    styleGroupByKey[buttonKey] = styleGroup;
                                }
                            }
                            // Margins are set only on creation, so a reused widget keeps the
                            // margins it was given first.
                            widget.Margin = 1;
                            widget.MarginTop = itemTopMargin;
                        }
                        // A single button key stays sensitive on a read-only toolbar; all other
                        // widgets of these kinds follow editable. This is reapplied on reuse too.
                        if (item._xx__xxx_xx_xx__x___x__x?._x__xxx___x_xx__xx_xx_x_ == Unscramble("", "úËîùöî\u0097y"))
                            widget.Sensitive = true;
                        else
                            widget.Sensitive = editable;
                        layoutWidgets[layout].Add(widget);
                        // The estimate adds margins to WidthRequest. Row wrapping later uses the
                        // real preferred widths, so this sum only serves the choice between
                        // layouts.
                        layoutWidth += widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                    }
                    else if (item.___x_x___x_xx_x_x__x__x_ == __xxx_xxx_x_x__xxxxx_x_x.___xx__xx_xx_xxxxx_xx)
                    {
                        // This kind is never cached, so each occurrence gets its own widget.
                        Xwt.Widget widget = new _x__xx__xx_____x_x__x(item)._xxxxxxx_xx____xxx_;
                        widget.Margin = 1;
                        widget.MarginTop = itemTopMargin;
                        layoutWidgets[layout].Add(widget);
                        layoutWidth += widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                    }
                    else if (item.___x_x___x_xx_x_x__x__x_ == __xxx_xxx_x_x__xxxxx_x_x._xxxxx__x___x__x___xxxxx)
                    {
                        // Separators are created anew each time and count as a fixed 3 in the
                        // width estimate.
                        layoutWidgets[layout].Add(new _xxx__x_xxx_xx___x___xx_()
                        {
                            MarginTop = HostPlatform._x___x__x_x___xx__x_x___ ? 4 : 0,
                            MarginBottom = 2
                        });
                        layoutWidth += 3;
                    }
                    else if (item.___x_x___x_xx_x_x__x__x_ == __xxx_xxx_x_x__xxxxx_x_x._x_x_x_____xxx__x_xx)
                    {
                        _x_xx_xx__x_xx_x___x_x_ menuButton;
                        if (created.ContainsKey(key))
                        {
                            menuButton = created[key] as _x_xx_xx__x_xx_x___x_x_;
                        }
                        else
                        {
                            // On first creation the menu button gets a fixed width of 150. Its
                            // items feed the one-time style-group load and, when present, the
                            // block-format popup wiring.
                            string iconPath = string.Format(Unscramble("¸\u009B\u009F@{q~p\u000BhVI*< &s-\u0006\u0013\u001Eåô\u00A0Ûó×ÏÂ\u0096Äö°ú«\u008C\u008E", "Rg\n)~¼ÖÛ"), item._xxx_xxxxxxx_x_x____x__x);
                            menuButton = new _x_xx_xx__x_xx_x___x_x_(LocalizedTexts.GetText(Unscramble("ÂçâûüÊÏ\u009C", "") + item._xxx_xxxxxxx_x_x____x__x, 0, false), iconPath, 24, true)
                            {
                                WidthRequest = 150,
                                MarginTop = HostPlatform._x___x__x_x___xx__x_x___ ? 6 : 2,
                                MarginBottom = HostPlatform._x___x__x_x___xx__x_x___ ? 2 : 4
                            };
                            created[key] = menuButton;
                            buttonsByKey[item._xx__xxx_xx_xx__x___x__x._x__xxx___x_xx__xx_xx_x_] = menuButton;
                            __x_x_x__xx_x_xx____x__x(item.__x___x_____xx_x_xxx__xx);
                            if (item.__x___x_____xx_x_xxx__xx != null)
                                _x_x_xxxx_x_xxx_x_x___x_(menuButton, item.__x___x_____xx_x_xxx__xx);
                        }
                        // Sensitivity is set on every occurrence, reused or new, and the fixed
                        // width 150 is what gets added to the estimate.
                        menuButton.Sensitive = editable;
                        layoutWidgets[layout].Add(menuButton);
                        layoutWidth += 150;
                    }
                    else if (item.___x_x___x_xx_x_x__x__x_ == __xxx_xxx_x_x__xxxxx_x_x._xxxx_____xx___xxx___xx)
                    {
                        if (created.ContainsKey(key))
                        {
                            // Assigns the public menu property, either from the cache or from a
                            // new button 70 wide. A menu built from its items opens on activation.
                            _x_xx_xxxx_xx____x_xx = created[key] as _x_xx_xx__x_xx_x___x_x_;
                        }
                        else
                        {
                            string iconPath = string.Format(Unscramble("h+/\u0013*>\u000F\u0003Z?çúûãñÕ\u0082ú×\u00A0¯ª¥óª\u0084\u0086\u009Cr&Nrye_FX#/#02\u0017D\u0001\u0016\u0018", ""), Array.Empty<object>());
                            _x_xx_xxxx_xx____x_xx = new _x_xx_xx__x_xx_x___x_x_(LocalizedTexts.GetText(Unscramble("", "\t³u\u001C|<ø") + item._xxx_xxxxxxx_x_x____x__x, 0, false), iconPath, 24, true)
                            {
                                WidthRequest = 70,
                                MarginTop = HostPlatform._x___x__x_x___xx__x_x___ ? 5 : 2,
                                MarginBottom = HostPlatform._x___x__x_x___xx__x_x___ ? 1 : 4
                            };
                            created[key] = _x_xx_xxxx_xx____x_xx;
                            buttonsByKey[item._xx__xxx_xx_xx__x___x__x._x__xxx___x_xx__xx_xx_x_] = _x_xx_xxxx_xx____x_xx;
                            if (item.__x___x_____xx_x_xxx__xx != null)
                            {
                                string tooltip = LocalizedTexts.GetText(Unscramble("", "Åc·5\u00A0\u0004x_\u0018ô\u0095Pv"), 1, false);
                                ___x__xxx_x__xxx__x_xxx(_x_xx_xxxx_xx____x_xx, item.__x___x_____xx_x_xxx__xx, tooltip);
                            }
                        }
                        // Reassigned at every occurrence, so the list comes from the last item of
                        // this kind.
                        __xx_xxx_xxxx_xx_x_xxxx = item.__x___x_____xx_x_xxx__xx;
                        _x_xx_xxxx_xx____x_xx.Sensitive = editable;
                        layoutWidgets[layout].Add(_x_xx_xxxx_xx____x_xx);
                        // Visibility follows imageButtonVisible here as well as in the property
                        // setter.
                        _x_xx_xxxx_xx____x_xx.Visible = imageButtonVisible;
                        layoutWidth += 70;
                    }
                    else if (item.___x_x___x_xx_x_x__x__x_ == __xxx_xxx_x_x__xxxxx_x_x._x_x_x_x_xx_xx___xxx___x)
                    {
                        if (created.ContainsKey(key))
                        {
                            // Same pattern for the other menu property, 65 wide. Its item list
                            // again comes from the last occurrence.
                            _____xxx_x_x__x_____x = created[key] as _x_xx_xx__x_xx_x___x_x_;
                        }
                        else
                        {
                            string iconPath = string.Format(Unscramble("\u009Fº¼¢\u0095\u008F\u009C\u0092*OwjKSAE\u0012\n'0?:\u0015C:\u0014öìã¹×ËßÖÈµæ¿¸º", "?rø!¿Ø\u000E=-º"), Array.Empty<object>());
                            _____xxx_x_x__x_____x = new _x_xx_xx__x_xx_x___x_x_(LocalizedTexts.GetText(Unscramble("", "½×Á\u0096") + item._xxx_xxxxxxx_x_x____x__x, 0, false), iconPath, 24, true)
                            {
                                WidthRequest = 65,
                                MarginTop = HostPlatform._x___x__x_x___xx__x_x___ ? 5 : 2,
                                MarginBottom = HostPlatform._x___x__x_x___xx__x_x___ ? 1 : 4
                            };
                            created[key] = _____xxx_x_x__x_____x;
                            buttonsByKey[item._xx__xxx_xx_xx__x___x__x._x__xxx___x_xx__xx_xx_x_] = _____xxx_x_x__x_____x;
                            if (item.__x___x_____xx_x_xxx__xx != null)
                            {
                                string tooltip = LocalizedTexts.GetText(Unscramble("", "à[.\u001BD1n"), 1, false);
                                ___x__xxx_x__xxx__x_xxx(_____xxx_x_x__x_____x, item.__x___x_____xx_x_xxx__xx, tooltip);
                            }
                        }
                        _______x_____x_xx_xx_xx = item.__x___x_____xx_x_xxx__xx;
                        _____xxx_x_x__x_____x.Sensitive = editable;
                        layoutWidgets[layout].Add(_____xxx_x_x__x_____x);
                        layoutWidth += 65;
                    }
                    else if (item.___x_x___x_xx_x_x__x__x_ == __xxx_xxx_x_x__xxxxx_x_x.___xx_x___x_xx__x_xxx_x)
                    {
                        if (created.ContainsKey(key))
                        {
                            // The counter label is created once, right-aligned with a margin of 5,
                            // and counts as 55 in the width estimate.
                            counterLabel = created[key] as Xwt.Label;
                        }
                        else
                        {
                            counterLabel = new _x____xxx__x_x__x__x_xx("");
                            counterLabel.MarginRight = 5;
                            counterLabel.TextAlignment = Xwt.Alignment.End;
                            ((Xwt.Widget)counterLabel).TextColor = ___xx_xx_____x_x__x_x.__x__x___xxxx__x_xx__;
                            created[key] = counterLabel;
                        }
                        layoutWidgets[layout].Add(counterLabel);
                        layoutWidth += 55;
                    }
                }
                // Stored at the same index as the widget list, so the layout pass can compare the
                // two.
                layoutWidths.Add(layoutWidth);
            }

            // Find
            findBox = new Xwt.HBox() { Spacing = 0, Visible = false };
            // Plain-text entry for the search term. It expands to fill findBox, ahead of the
            // previous, next and close buttons.
            findEntry = new ___xxx_x___xx__x__x__x__._xxx_xxxxx_xx____x_x__xx(Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.PlainText, true, false, true)
            {
                MarginTop = HostPlatform._x___x__x_x___xx__x_x___ ? 5 : 2,
                MarginBottom = HostPlatform._x___x__x_x___xx__x_x___ ? 2 : 0,
                MarginLeft = 5,
                MarginRight = 2,
                _xxx_xx_xxx___x_x___x_x = LocalizedTexts.GetText(Unscramble("ëÃÇß²\u008D«¿©\u008B\u0099Ü¿hfk", "¼èß ;¨ú\\\u00971"), 0, false)
            };
            findNextButton = new _xxxxxx_x___xx_x___x_xx_(Unscramble("", "\u000BüÙò1\n\u0093\n"), Unscramble("", "\u008A\u001F!Ö"))
            {
                MarginTop = HostPlatform._x___x__x_x___xx__x_x___ ? 2 : 0
            };
            findPreviousButton = new _xxxxxx_x___xx_x___x_xx_(Unscramble("", "À\\#\u0084oÕo_d"), Unscramble("", "D\u0088¥K]Õ\\'&Ô\u0094"))
            {
                MarginTop = HostPlatform._x___x__x_x___xx__x_x___ ? 2 : 0
            };
            findCloseButton = new _xxxxxx_x___xx_x___x_xx_(Unscramble("", ""), Unscramble("ÖðÒÈÇþ¦\u00A0¤¸¬Ë¨\u009C\u0094g", ""))
            {
                MarginRight = 2,
                MarginTop = HostPlatform._x___x__x_x___xx__x_x___ ? 2 : 0
            };
            findBox.PackStart(findEntry, true);
            findBox.PackStart(findPreviousButton);
            findBox.PackStart(findNextButton);
            findBox.PackStart(findCloseButton);

            // Replace
            replaceBox = new Xwt.HBox() { Spacing = 0, Visible = false };
            replaceEntry = new ___xxx_x___xx__x__x__x__._xxx_xxxxx_xx____x_x__xx(Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.PlainText, true, false, true)
            {
                MarginTop = HostPlatform._x___x__x_x___xx__x_x___ ? 5 : 2,
                MarginLeft = 5,
                MarginRight = 2
            };
            replaceEntry._xxx_xx_xxx___x_x___x_x = LocalizedTexts.GetText(Unscramble("", ""), 0, false);
            replaceButton = CreateButton(LocalizedTexts.GetText(Unscramble("", "5¡kô\u00A0<5"), 0, false));
            replaceAllButton = CreateButton(LocalizedTexts.GetText(Unscramble("ÔÎÜÊÅø\u00A0¢¦¶\u0092É¼\u0090\u008Chjq|aKB", "Y´\u0006\u0086M¢´®¾"), 0, false));
            replaceBox.PackStart(replaceEntry, true);
            replaceBox.PackStart(replaceButton);
            replaceBox.PackStart(replaceAllButton);
            findSeparator = new Xwt.VBox() { BackgroundColor = ___xx_xx_____x_x__x_x.___xxxx_x__x_____x_xx_, HeightRequest = 1, Visible = false };

            // Previous searches backward and next searches forward; both go through
            // __x_xxxxxxx___x__x_x_xx_.
            findCloseButton._xx__x_xx__xx___xx_x___x += (sender, e) => CloseFind();
            findNextButton._xx__x_xx__xx___xx_x___x += (sender, e) => __x_xxxxxxx___x__x_x_xx_(true);
            findPreviousButton._xx__x_xx__xx___xx_x___x += (sender, e) => __x_xxxxxxx___x__x_x_xx_(false);
            // A single replace moves forward after replacing.
            replaceButton.Clicked += (sender, e) => _____xxx_x_xxxx_xxxx_xx_(true);
            replaceAllButton.Clicked += (sender, e) =>
            {
                // Replace-all first runs a forward search when nothing is matched or the entry
                // changed since the last search, so the organizer holds the current term before
                // replacing every match with the replacement text.
                if (!__xxxxx______xx__x_xx._xx___x___x_x_____x__xx_ || lastSearchText != findEntry._xxxx_xx__xx_xx______xxx)
                {
                    __x_xxxxxxx___x__x_x_xx_(true);
                }
                __xxxxx______xx__x_xx._xx_xxx__xxxxxxx_______(replaceEntry._xxxx_xx__xx_xx______xxx);
            };
            findEntry.KeyPressed += (sender, e) =>
            {
                // Enter in the find entry searches forward and Escape closes the find bars.
                // Setting Handled keeps the key from reaching other handlers.
                if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
                {
                    __x_xxxxxxx___x__x_x_xx_(true);
                    e.Handled = true;
                    return;
                }
                if (e.Key == Xwt.Key.Escape)
                {
                    CloseFind();
                    e.Handled = true;
                }
            };
            replaceEntry.KeyPressed += (sender, e) =>
            {
                // Enter in the replace entry replaces and moves forward; Escape closes as in the
                // find entry.
                if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
                {
                    _____xxx_x_xxxx_xxxx_xx_(true);
                    e.Handled = true;
                    return;
                }
                if (e.Key == Xwt.Key.Escape)
                {
                    CloseFind();
                    e.Handled = true;
                }
            };

            // Note generation
            ___xx________xxx___xxx_ = new Xwt.HBox()
            {
                BackgroundColor = ___xx_xx_____x_x__x_x._xxxx_x_xxx_x____x____x,
                HeightRequest = HostPlatform._xx___xx_xx_x__x__xxx__x ? 30 : 45,
                Visible = false
            };
            // Two expanding fillers on either side keep the generation content centred in the bar.
            Xwt.HBox leftFiller = new Xwt.HBox() { ExpandHorizontal = true };
            Xwt.HBox rightFiller = new Xwt.HBox() { ExpandHorizontal = true };
            Xwt.HBox generationContent = new Xwt.HBox()
            {
                Spacing = SmallGap,
                MarginTop = HostPlatform._xx___xx_xx_x__x__xxx__x ? 0 : 2,
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                HorizontalPlacement = Xwt.WidgetPlacement.Center,
                ExpandHorizontal = true
            };
            _x____xxx__x_x__x__x_xx generationLabel = new _x____xxx__x_x__x__x_xx(LocalizedTexts.GetText(Unscramble("¶oskf2bCePP3*</%\u000C\u001E\u0012\u000CäøúõÏëÀØÛ\u00AD¹¿\u009D\u0089\u0086\u0082\u009A\u009B*]{|W", "Ò\u0015;ÕvêoÈ¿\u008A¯"), 0, false) + Unscramble("Æ", ""));
            generationLabel.MarginBottom = HostPlatform._xx___xx_xx_x__x__xxx__x ? 0 : 5;
            // The combo lists three modes. Index 1 is selected before the handler is attached, so
            // the initial selection runs no handler.
            ______xxxxxxx__xxxxxx_ modeCombo = new ______xxxxxxx__xxxxxx_()
            {
                MarginTop = 5,
                MarginBottom = 5,
                MarginRight = 24,
                WidthRequest = 92,
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                HorizontalPlacement = Xwt.WidgetPlacement.Center
            };
            modeCombo.Items.Add(LocalizedTexts.GetText(Unscramble("-\u0005\u0005\u001D\u000C¨ÌýÏÊÆÅÐÖ±\u008B¶´\u0084\u009A\u008E\u0082\u0094jbPuONFDP\0\"35\u000F\0@:\u000EêíøöþÊ", "\u0094Y0E\u0017"), 0, false));
            modeCombo.Items.Add(LocalizedTexts.GetText(Unscramble("", "\tËSn\u0007\u00822¾MîB3B\u0087N"), 0, false));
            modeCombo.Items.Add(LocalizedTexts.GetText(Unscramble("E}mET\0tU\u0017\">-8\u000E\u00193\u001EììâöêÌÃÝù®¦©¿¯\u0089¯\u009B\u0098mgh8PAYU\\$", "ÎÅM){j"), 0, false));
            modeCombo.SelectedIndex = 1;
            modeCombo.SelectionChanged += (sender, e) =>
            {
                // Changes made while the bar is hidden are ignored. The button handlers hide the
                // bar before resetting the combo to 1, so that reset does not re-run this handler.
                if (!_x_xxxx___x______x_x__)
                {
                    return;
                }
                // All three buttons are re-enabled first; then each mode sets its own state. Mode
                // 0 disables button 1, mode 2 forces the static setting and an organizer flag to
                // true, and any other index takes the mode 1 path.
                generationButton1.Sensitive = true;
                generationButton2.Sensitive = true;
                generationButton3.Sensitive = true;
                ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx_xxxxx_x___x_x_xx_x_ = __x___xx__x__x__xxx_xx;
                switch (modeCombo.SelectedIndex)
                {
                    case 0:
                        __xxxxx______xx__x_xx._x__x_x____xxxx__x_xxxxx.__xx_x__x_xxx_x___x__xxx(editor.__xx_x____xx_x_x_xx__xxx, editor.__xx_xxx_x__x_xx____x_x);
                        generationButton1.Sensitive = false;
                        break;
                    case 1:
                    default:
                        __xxxxx______xx__x_xx._x__x_x____xxxx__x_xxxxx.__xx_x__x_xxx_x___x__xxx(editor.__xx_x____xx_x_x_xx__xxx, editor.__xx_xxx_____x_xx_x__x_x);
                        break;
                    case 2:
                        __xxxxx______xx__x_xx._x__x_x____xxxx__x_xxxxx.__xx_x__x_xxx_x___x__xxx(editor.__xx_x____xx_x_x_xx__xxx, editor.____xxx_x_xx____x_____x);
                        ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx_xxxxx_x___x_x_xx_x_ = true;
                        __xxxxx______xx__x_xx.__xx_____xxxx_x_xxx___x_ = true;
                        break;
                }
                // Afterwards the toggle button is re-synced with the static setting, which mode 2
                // may just have changed.
                _x_xxx_xxxx___xxx_();
            };

            generationButton1 = new _x____x__x_x__xxx____x_(LocalizedTexts.GetText(Unscramble("", "_qO7Tn"), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = HostPlatform._xx___xx_xx_x__x__xxx__x ? 60 : 80,
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                HorizontalPlacement = Xwt.WidgetPlacement.Center
            };
            generationButton1.Clicked += (sender, e) =>
            {
                // The static setting is restored from the field first. The organizer then gets the
                // same editor value used by mode 1, and the block is marked changed.
                ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx_xxxxx_x___x_x_xx_x_ = __x___xx__x__x__xxx_xx;
                _x_xxx_xxxx___xxx_();
                __xxxxx______xx__x_xx._x__x_x____xxxx__x_xxxxx.__xx_x__x_xxx_x___x__xxx(editor.__xx_x____xx_x_x_xx__xxx, editor.__xx_xxx_____x_xx_x__x_x);
                __xxxxx______xx__x_xx._x__x_x____xxxx__x_xxxxx.SetBlockChanged(editor.__xx_x____xx_x_x_xx__xxx, true);
                editor._xx__x_xxx_x______x_x__(false);
                // Hiding the bar runs the visibility setter, which shifts the wrapper view's
                // bounds back up by the bar's height.
                _x_xxxx___x______x_x__ = false;
                ___x_x__x_x_xxxx___x_xx_._x_x___xxx_xxx_____xxxx = null;
                __xxxxx______xx__x_xx._x___xxx__x_xxx___x____x = false;
                ___x_x__x_x_xxxx___x_xx_.IsNoteGenerationPendingConfirmation = false;
                __xxxxx______xx__x_xx._____xxxx__x_____xx_____ = false;
                // Resetting the combo happens after the bar is hidden, so the combo handler
                // returns at once.
                modeCombo.SelectedIndex = 1;
            };
            generationButton2 = new _x____x__x_x__xxx____x_(LocalizedTexts.GetText(Unscramble("", ";mÔj\u0097é"), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = HostPlatform._xx___xx_xx_x__x__xxx__x ? 60 : 80,
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                HorizontalPlacement = Xwt.WidgetPlacement.Center
            };
            generationButton2.Clicked += (sender, e) =>
            {
                // Same sequence as button 1 but with the editor value of mode 0. It also makes one
                // more organizer call, sets another static flag and sends a message through a
                // static member.
                ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx_xxxxx_x___x_x_xx_x_ = __x___xx__x__x__xxx_xx;
                _x_xxx_xxxx___xxx_();
                __xxxxx______xx__x_xx._x__x_x____xxxx__x_xxxxx.__xx_x__x_xxx_x___x__xxx(editor.__xx_x____xx_x_x_xx__xxx, editor.__xx_xxx_x__x_xx____x_x);
                __xxxxx______xx__x_xx._x__x_x____xxxx__x_xxxxx.SetBlockChanged(editor.__xx_x____xx_x_x_xx__xxx, true);
                __xxxxx______xx__x_xx._xx_x_xxxx__x___x_x__x(editor._x_x___x_____x__xxxxx__, false);
                editor._xx__x_xxx_x______x_x__(false);
                _x_xxxx___x______x_x__ = false;
                ___x_x__x_x_xxxx___x_xx_._x_x___xxx_xxx_____xxxx = null;
                __xxxxx______xx__x_xx._x___xxx__x_xxx___x____x = false;
                ___x_x__x_x_xxxx___x_xx_.IsNoteGenerationPendingConfirmation = false;
                __xxxxx______xx__x_xx._____xxxx__x_____xx_____ = false;
                ___xx__x_x__x_______x.___x_x___x_xxx___xx____x = true;
                ___x_x__x_x_xxxx___x_xx_.__x_______x_xx__x_______._x_xx_x_xxx__xxx__xxxx_x(new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx));
                modeCombo.SelectedIndex = 1;
            };
            generationButton3 = new _x____x__x_x__xxx____x_(LocalizedTexts.GetText(Unscramble("9íêþöÇ\u0089ïÜè«¥¤¿·\u0092ª\u0091\u0095fxplvICwT,/9%3!\u0005\u0012\u0016îï¡Òô×ÈÓË¤", "½cÙ\u0082{jULw"), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = HostPlatform._xx___xx_xx_x__x__xxx__x ? 60 : 80,
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                HorizontalPlacement = Xwt.WidgetPlacement.Center
            };
            generationButton3.Clicked += (sender, e) =>
            {
                // Same as button 2 without the extra organizer call, the static flag and the
                // message.
                ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx_xxxxx_x___x_x_xx_x_ = __x___xx__x__x__xxx_xx;
                _x_xxx_xxxx___xxx_();
                __xxxxx______xx__x_xx._x__x_x____xxxx__x_xxxxx.__xx_x__x_xxx_x___x__xxx(editor.__xx_x____xx_x_x_xx__xxx, editor.__xx_xxx_x__x_xx____x_x);
                __xxxxx______xx__x_xx._x__x_x____xxxx__x_xxxxx.SetBlockChanged(editor.__xx_x____xx_x_x_xx__xxx, true);
                editor._xx__x_xxx_x______x_x__(false);
                _x_xxxx___x______x_x__ = false;
                ___x_x__x_x_xxxx___x_xx_._x_x___xxx_xxx_____xxxx = null;
                __xxxxx______xx__x_xx._x___xxx__x_xxx___x____x = false;
                ___x_x__x_x_xxxx___x_xx_.IsNoteGenerationPendingConfirmation = false;
                __xxxxx______xx__x_xx._____xxxx__x_____xx_____ = false;
                modeCombo.SelectedIndex = 1;
            };
            // Packing order: filler, label, combo, three buttons, filler.
            generationContent.PackStart(leftFiller, true, true);
            generationContent.PackStart(generationLabel);
            generationContent.PackStart(modeCombo);
            generationContent.PackStart(generationButton1);
            generationContent.PackStart(generationButton2);
            generationContent.PackStart(generationButton3);
            generationContent.PackStart(rightFiller, true, true);
            ___xx________xxx___xxx_.PackStart(generationContent, true, true);
            // One-pixel separator that is shown and hidden together with the generation bar.
            generationBarSeparator = new Xwt.VBox() { BackgroundColor = ___xx_xx_____x_x__x_x.___xxxx_x__x_____x_xx_, HeightRequest = 1, Visible = false };

            // Table
            tableBar = new Xwt.HBox() { Spacing = 1, HeightRequest = 30, Visible = false, MarginLeft = 5, MarginRight = 2 };
            _x____xxx__x_x__x__x_xx tableLabel = new _x____xxx__x_x__x__x_xx(LocalizedTexts.GetText(Unscramble("7ïóëæÙÇÃÅ×Íè\u0099µ¹\u008E\u008C", ""), 0, false) + Unscramble("-", "¸Ë*hº\u0007V"));
            // Options button, followed by a separator, four table buttons, a second separator and
            // a fifth button, in the packing order below.
            tableOptionsButton = new ____xxx__xxxxx_xx_xx____(___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx__xxxxxxx______x>(), Unscramble("", ""), Unscramble("ëÀÛÐ¥¥¶÷®\u0088\u009A\u0090\u008FPjpuE\tzT^//\u00050:\u000B\u0008", ""))
            {
                MarginTop = 2,
                MarginLeft = 5,
                WidthRequest = SmallSize
            };
            tableBar.PackStart(tableLabel);
            tableBar.PackStart(tableOptionsButton);
            _xxx__x_xxx_xx___x___xx_ firstSeparator = new _xxx__x_xxx_xx___x___xx_()
            {
                MarginTop = HostPlatform._x___x__x_x___xx__x_x___ ? 4 : 2,
                MarginBottom = 2
            };
            tableBar.PackStart(firstSeparator);
            tableButton1 = new ____xxx__xxxxx_xx_xx____(___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x__x__x_x__x_>(), Unscramble("Sfp^QKXV\u0011\u0002('0\u0016\u0006\0Y7èíôÿÒ\u0086áÙÉ¡¸ü\u0097\u008F\u0093\u008B\u0086ÒIdd|cBBYp&,%v/\u0008\n", ""), Unscramble("I~urGCP\u0015\u000C&$2-1\r\u0011\u0016ä¦ÂùëÁç×ß´", "çû0õìÄ[tÛ"))
            {
                MarginTop = 2,
                WidthRequest = SmallSize
            };
            tableButton2 = new ____xxx__xxxxx_xx_xx____(___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.___x_x__x___x___x____xx>(), Unscramble("8\u001B\u001FÃúîÿó\u008Aï×Ê«³¡¥òª\u0087\u0090\u009Fet [sWOB\u0016q)91(L$\u001F\u0001\u001BÆéÿöóÁÈÞÉê»¼¾", ""), Unscramble("", ""))
            {
                MarginTop = 2,
                WidthRequest = SmallSize
            };
            tableButton3 = new ____xxx__xxxxx_xx_xx____(___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__xx_x_x_x_x_x__x_xxxx_x>(), Unscramble("3\u0006\u0010>ñëøö±âÈÇÐ¶¦\u00A0ù\u0097\u0088\u008D\u0094\u009Fq'^xj@_\u001Dt.<*%s)\u0004\u0004\u001CÃââùÉÓ\u0084ÁÖØ", "ÉK\u00AD¤ªÖ\u0096"), Unscramble("\t>52\u0007\u0003\u0010UÌæäòíñÍÑÖ¤æ\u0082¹«\u0081¾\u0082", ""))
            {
                MarginTop = 2,
                WidthRequest = SmallSize
            };
            tableButton4 = new ____xxx__xxxxx_xx_xx____(___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_x__x__xx__xxxxx>(), Unscramble("þÙÝý´¬½µÌ\u00AD\u0095\u0084\u0095rbd5kDQP[6b\u001D5\u0015\r\u001CX3ëÿ÷ê\u008EêÁÃÙ\u0080¯½´\u009B\u0089\u009A\u009AÕsdv", ""), Unscramble("", "n\nÙú8\u001Dgä\"F\u0086ü"))
            {
                MarginTop = 2,
                WidthRequest = SmallSize
            };
            // The four buttons are packed in numeric order, whatever order they were created in.
            tableBar.PackStart(tableButton1);
            tableBar.PackStart(tableButton2);
            tableBar.PackStart(tableButton3);
            tableBar.PackStart(tableButton4);
            _xxx__x_xxx_xx___x___xx_ secondSeparator = new _xxx__x_xxx_xx___x___xx_()
            {
                MarginTop = HostPlatform._x___x__x_x___xx__x_x___ ? 4 : 2,
                MarginBottom = 2
            };
            tableBar.PackStart(secondSeparator);
            tableButton5 = new ____xxx__xxxxx_xx_xx____(___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x_x_xxxxx_x____xxx_x_x>(), Unscramble("§\u0092gKbvwK\u0002w_2#;9-J\"\u001F\u0018çâý»ÒÌÞÔË\u0091\u0088¢\u00A0¾\u0091Ç´\u0082\u008EjdwzVLsXR0!=\u0015\u0013:\0\u0001Sôåõ", "\u008FzìüþÖ\u000C×"), Unscramble("", ""))
            {
                MarginTop = 2,
                WidthRequest = SmallSize
            };
            tableBar.PackStart(tableButton5);
            // One-pixel separator that follows the table bar's visibility.
            tableBarSeparator = new Xwt.VBox() { BackgroundColor = ___xx_xx_____x_x__x_x.___xxxx_x__x_____x_xx_, HeightRequest = 1, Visible = false };
        }

        private Xwt.Button CreateButton(string label)
        {
            // The margin of 2 is applied only when this HostPlatform flag is set; otherwise the
            // button keeps its default margins.
            Xwt.Button button = new _x____x__x_x__xxx____x_(label);
            if (HostPlatform._xx___xx_xx_x__x__xxx__x)
            {
                button.Margin = 2;
            }
            return button;
        }

        public void _x_xx_xx__x_xxx__x_x___x(_x_xx_xx__x_xx_x___x_x_ button, List<__x_xxx__x_x_x__x_x_x__x> items)
        {
            // Stays true for any attachment source that is neither of the two types checked below.
            // For the first type, the ids must match and a related member must be null. For the
            // second, that member must be non-null with the same id, and a state must be null or
            // Normal.
            bool matchesSelection = true;
            BrainEntities.IAttachmentSource source = ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xx_x___xx_xx_xx____x_;
            if (source is BrainEntities._xxxx_____xx____xxx)
            {
                matchesSelection = ((BrainEntities._xx___x_xxx_______x_x__)source).Id == ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_.__xxx_xx__x__xxxxxx_xxxx
                    && ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_.___x_xx___xx__x_xx____x == null;
            }
            else if (source is BrainEntities.___xx_xxxx_xxxx___x_)
            {
                matchesSelection = ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_.___x_xx___xx__x_xx____x != null
                    && ((BrainEntities._xx___x_xxx_______x_x__)source).Id == ((BrainEntities._xx___x_xxx_______x_x__)___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_.___x_xx___xx__x_xx____x).Id
                    && (___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xx___xxx__x_x_x_x_x_xxx == null
                        || ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xx___xxx__x_x_x_x_x_xxx.__xx__xxxxx_xxxx_x______ == BrainEntities.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Normal);
            }

            bool showAtButton;
            // The menu is anchored at the button only if the button passes the helper check, the
            // toolbar is wider than SmallGap (10) and a static property is null.
            if (__x_x_x_xx__xxx___xx_x._xxxx_____x_xx_xx_x_xx(button) && base.Size.Width > SmallGap)
                showAtButton = ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__._x_x__x_xxxx__x__xx_.__x____xx_x___x__x_xxxx == null;
            else
                showAtButton = false;

            // Both operands are already computed bools, so & gives the same result as && here.
            if (showAtButton & matchesSelection)
            {
                Xwt.Menu menu = ___x_x__x_x_xxxx___x_xx_._x_xxxxxxx_xx_xxx___x__();
                ___x_x__x_x_xxxx___x_xx_._x________x_xx_x_xxx___(null, menu, items, button.ParentWindow as ___xx____xxxxxx_xx_x__x, true, true);
                __x_x_x_xx__xxx___xx_x._____x_xxx___x__x_____x(menu, button);
                return;
            }

            // Otherwise the menu opens at the mouse position. The two known source types override
            // that position, and they return without a menu when the shape they need is missing.
            float x = (float)Xwt.Desktop.MouseLocation.X;
            float y = (float)Xwt.Desktop.MouseLocation.Y;
            if (source is BrainEntities._xxxx_____xx____xxx)
            {
                if (___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xx____xxxx__xx__x_x__xx == null)
                {
                    return;
                }
                // The offset is twice the vertical distance between the two points. For example, Y
                // values of 40 and 30 give (40 - 30) * 2 = 20, so the menu opens at y = 30 + 20 =
                // 50.
                float offset = (___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xx____xxxx__xx__x_x__xx.____xx_x_xxxxx____x___x.Y - ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xx____xxxx__xx__x_x__xx.__xxx_____xx___x___xxxxx.Y) * 2f;
                x = ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xx____xxxx__xx__x_x__xx.__xxx_____xx___x___xxxxx.X;
                y = ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xx____xxxx__xx__x_x__xx.__xxx_____xx___x___xxxxx.Y + offset;
            }
            else if (source is BrainEntities.___xx_xxxx_xxxx___x_)
            {
                WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.____xxx____xxxx_x___x_x linkShape;
                // The shape is looked up by the source id, and its point gives the menu position.
                ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_.___xx__xx___xx__x_x__x(((BrainEntities._xx___x_xxx_______x_x__)source).Id, out linkShape);
                if (linkShape == null)
                {
                    return;
                }
                x = linkShape.__xxxxx_xxx_x___x_x__xxx.X;
                y = linkShape.__xxxxx_xxx_x___x_x__xxx.Y;
            }
            Xwt.Menu popup = ___x_x__x_x_xxxx___x_xx_._x_xxxxxxx_xx_xxx___x__();
            // Built like the anchored menu, but opened at x, y relative to a window frame.
            ___x_x__x_x_xxxx___x_xx_._x________x_xx_x_xxx___(null, popup, items, ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_, true, true);
            popup.Popup(___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__._____xx_x_x__xxxx__xx___, x, y);
        }

        public void _____xxx_x_xxxx_xxxx_xx_(bool forward)
        {
            // When nothing is matched, or the term changed since the last search, this only
            // searches and returns. So the first press finds a match and the second replaces it.
            if (!__xxxxx______xx__x_xx._xx___x___x_x_____x__xx_ || lastSearchText != findEntry._xxxx_xx__xx_xx______xxx)
            {
                __x_xxxxxxx___x__x_x_xx_(forward);
                return;
            }
            // The replacement happens only when the organizer flag is set. The step to the next
            // match runs either way.
            if (__xxxxx______xx__x_xx.____xxx__xx_xx_____xxxxx)
            {
                __xxxxx______xx__x_xx.__xxx_xxx_____xx__xx_xxx(replaceEntry._xxxx_xx__xx_xx______xxx);
            }
            __xxxxx______xx__x_xx._x_xxx_x_xxxx_xxx__x__(forward ? Ixlerio._x__x__x_x_xxxxxx___xx__.Forward : Ixlerio._x__x__x_x_xxxxxx___xx__.Backward);
        }

        private void CloseFind()
        {
            // Clears the organizer's search state and forgets lastSearchText, so the next open
            // runs a fresh search. The counter text is then refreshed.
            __xxxxx______xx__x_xx.______x__x_____xx_x_x_x();
            lastSearchText = null;
            findBox.Visible = false;
            replaceBox.Visible = false;
            findSeparator.Visible = false;
            WrapperView._x_xxxxx_x_xxx__xx__x_();
            OnCountsChanged(null, null);
        }

        public void __x_xxxxxxx___x__x_x_xx_(bool forward)
        {
            // An empty term does nothing, and nothing is recorded.
            if (findEntry._xxxx_xx__xx_xx______xxx.Length == 0)
            {
                return;
            }
            // A changed term starts a new search with three false flags. The step in the chosen
            // direction runs for both new and repeated terms.
            if (lastSearchText != findEntry._xxxx_xx__xx_xx______xxx)
            {
                __xxxxx______xx__x_xx._________x_xx_xxx_x__(findEntry._xxxx_xx__xx_xx______xxx, false, false, false);
            }
            __xxxxx______xx__x_xx._x_xxx_x_xxxx_xxx__x__(forward ? Ixlerio._x__x__x_x_xxxxxx___xx__.Forward : Ixlerio._x__x__x_x_xxxxxx___xx__.Backward);
            // Recorded after stepping, so the replace methods see this search as current.
            lastSearchText = findEntry._xxxx_xx__xx_xx______xxx;
            OnCountsChanged(this, null);
        }

        public void _xxx_x_x_xxxxxx_xx___xx_()
        {
            findBox.Visible = true;
            replaceBox.Visible = true;
            findSeparator.Visible = true;
            // Focus is set from a delayed callback rather than at once.
            _xx__x_x__xx_x_____x_x_._x__x___x_xxx___x_xxx___(10, () =>
            {
                findEntry.SetFocus();
                return false;
            });
            // When the entry already holds text, the search is started again without stepping, and
            // the counter is refreshed.
            if (findEntry._xxxx_xx__xx_xx______xxx.Length > 0)
            {
                __xxxxx______xx__x_xx._________x_xx_xxx_x__(findEntry._xxxx_xx__xx_xx______xxx, false, false, false);
                lastSearchText = findEntry._xxxx_xx__xx_xx______xxx;
                OnCountsChanged(this, null);
                findEntry._x___xx____x_____x__x_xx();
            }
        }

        public bool _x_xxxx___x______x_x__
        {
            get
            {
                // False until CreateWidgets has built the bar.
                return ___xx________xxx___xxx_ != null && ___xx________xxx___xxx_.Visible;
            }
            set
            {
                // Does nothing before the bar exists or when the value is unchanged, so the bounds
                // are never shifted twice.
                if (___xx________xxx___xxx_ == null || value == ___xx________xxx___xxx_.Visible)
                {
                    return;
                }
                ___xx________xxx___xxx_.Visible = value;
                generationBarSeparator.Visible = value;
                // The shift is bar height + separator height + 1: 45 + 1 + 1 = 47 when the
                // HostPlatform flag is clear, 30 + 1 + 1 = 32 when it is set. It is negated when
                // hiding, so the view moves back up by the same amount.
                int offset = (int)(___xx________xxx___xxx_.HeightRequest + generationBarSeparator.HeightRequest) + 1;
                if (!___xx________xxx___xxx_.Visible)
                {
                    offset *= -1;
                }
                SkiaSharp.SKRect bounds = WrapperView._x__xx_xxxx___xx__x_xxxx();
                bounds.Offset(0f, offset);
                WrapperView._x__x__x_x__x_____x_x__x(bounds);
                // Showing the bar triggers a button refresh. Hiding it does not.
                if (value)
                {
                    _x_x__x__xxx____x__x__x_();
                }
            }
        }

        public bool _xxx_x__x_x__x____x___xx
        {
            get
            {
                return tableBar != null && tableBar.Visible;
            }
            set
            {
                // Same guard as the generation bar: nothing happens before creation or when the
                // value is unchanged.
                if (tableBar == null || value == tableBar.Visible)
                {
                    return;
                }
                tableBar.Visible = value;
                tableBarSeparator.Visible = value;
                // The table bar shifts the view by 30 + 1 + 1 = 32 and undoes that shift when it
                // is hidden.
                int offset = (int)(tableBar.HeightRequest + tableBarSeparator.HeightRequest) + 1;
                if (!tableBar.Visible)
                {
                    offset *= -1;
                }
                SkiaSharp.SKRect bounds = WrapperView._x__xx_xxxx___xx__x_xxxx();
                bounds.Offset(0f, offset);
                WrapperView._x__x__x_x__x_____x_x__x(bounds);
                if (value)
                {
                    _x_x__x__xxx____x__x__x_();
                }
            }
        }

        private double GetAvailableWidth()
        {
            // The container search runs until a container is found. A failed search is not cached,
            // so the next call tries again.
            if (widthContainer == null)
            {
                Xwt.Widget parent = base.Parent;
                Xwt.Widget child = this;
                // Walks up the parents to the first container of that type. child ends as the
                // widget directly inside it.
                for (; parent != null && !(parent is __x_x___xx_xxxx__xx_x_); parent = parent.Parent)
                {
                    child = parent;
                }
                // Without such a container the width is the parent's screen width, or 0 when there
                // is no parent.
                if (parent == null)
                {
                    if (base.Parent == null)
                    {
                        return 0;
                    }
                    return base.Parent.ScreenBounds.Width;
                }
                widthContainer = parent as __x_x___xx_xxxx__xx_x_;
                widthChild = child;
                // Subscribed only once, because the container is cached after this point. Each
                // event from the container requests an unforced relayout.
                widthContainer.____xxx__x_x_x_xx_xx___x += (sender, e) => _x_x_xx_x__xx__x_xx_(false);
            }
            return widthContainer._x_xxxx_x_xx___x_x_xxx(widthChild).Width;
        }

        private static void QueueDeferredLayout(_xxxx__x__x_x_xxxx_x_x__ toolbar)
        {
            // A HashSet, so a toolbar queued several times is laid out once per batch.
            pendingLayouts.Add(toolbar);
            // Only the first request of a batch starts the timer; later requests just join the set
            // until it fires after 50.
            if (!layoutScheduled)
            {
                layoutScheduled = true;
                _xx__x_x__xx_x_____x_x_._x__x___x_xxx___x_xxx___(50, () =>
                {
                    foreach (_xxxx__x__x_x_xxxx_x_x__ pending in pendingLayouts)
                    {
                        // Disposed toolbars and toolbars whose parent still fails the check are
                        // dropped from this batch. They return only through a new request.
                        if (!pending.IsDisposed && __x_x_x_xx__xxx___xx_x._xxxx_____x_xx_xx_x_xx(pending.Parent))
                        {
                            pending._x_x_xx_x__xx__x_xx_(true);
                        }
                    }
                    // The set is cleared and the flag reset together, so the next request starts a
                    // new batch.
                    pendingLayouts.Clear();
                    layoutScheduled = false;
                    return false;
                });
            }
        }

        public void _x_x_xx_x__xx__x_xx_(bool force)
        {
            // Every request uses the same key, so the throttle merges bursts of layout requests
            // into fewer passes.
            relayoutThrottle.____x_x______x_x___x_x_(Unscramble("", "_3\u0007QMÏ"), force);
        }

        private void RelayoutOnUiThread(bool force)
        {
            // ___x____xx_x______xx_x_x throws off the UI thread, so the throttle callback hands it
            // to the UI thread.
            Xwt.Application.Invoke(() =>
            {
                ___x____xx_x______xx_x_x(force);
            }, true);
        }

        public void ___x____xx_x______xx_x_x(bool force)
        {
            if (Xwt.Application.InvokeRequired)
            {
                // Refuses to run off the UI thread.
                throw new Exception(Unscramble("\u0008*+6\u0015\u0013-\u001A\u0012÷ïÿì¿ËØÇÏâ«µ÷½\u0084\u0080\u009F\u009Ff)veqH\u000CGR$h* 8\n\u001FR\rèõëôø", ""));
            }
            // This deferral applies only before the first layout. Afterwards the pass runs even if
            // the parent check would fail.
            if (!hasBeenLaidOut && !__x_x_x_xx__xxx___xx_x._xxxx_____x_xx_xx_x_xx(base.Parent))
            {
                QueueDeferredLayout(this);
                return;
            }
            if (!widgetsCreated)
            {
                // Widgets are built lazily on the first pass that gets this far.
                CreateWidgets();
            }
            double width = GetAvailableWidth();
            if (lastLayoutWidth == width && !force)
            {
                return;
            }
            // The width is recorded before the small-width check. A width of 2 or less therefore
            // leaves the toolbar empty until the width changes or a forced pass runs.
            lastLayoutWidth = width;
            // The toolbar and every old row are emptied first, because the same widget instances
            // are packed again below.
            base.Clear();
            foreach (Xwt.HBox row in rows)
            {
                row.Clear();
            }
            rows.Clear();
            if (width <= 2)
            {
                return;
            }

            List<Xwt.Widget> widgets;
            // In Markdown mode with the static flag set, the first layout whose estimate is below
            // the available width is chosen, searching all but the last. For example, estimates
            // [900, 700, 500, 400, 300, 200] with width 650 pick index 2; with width 150 none
            // fits, so index 4 is used. Markdown without the flag uses layout 0, and any other
            // mode uses the last layout.
            if (___x__x____xx___x_xx___.Mode == Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.Markdown)
            {
                if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.____x___x__x_xx_x_x___x)
                {
                    int chosen = -1;
                    int last = layoutWidths.Count - 2;
                    for (int i = 0; i <= last; i++)
                    {
                        if (width > layoutWidths[i])
                        {
                            chosen = i;
                            break;
                        }
                    }
                    if (chosen < 0)
                    {
                        chosen = last;
                    }
                    widgets = layoutWidgets[chosen];
                }
                else
                {
                    widgets = layoutWidgets[0];
                }
            }
            else
            {
                widgets = layoutWidgets[layoutWidgets.Count - 1];
            }

            int rowIndex = 0;
            // Greedy wrapping. The first widget opens a row, and each later one joins the current
            // row while the row's preferred width plus its own fits. For example, at width 300 a
            // row of 250 and a widget of 60 give 310, so a new row starts. A widget wider than the
            // toolbar still gets a row of its own.
            for (int i = 0; i < widgets.Count; i++)
            {
                Xwt.Widget widget = widgets[i];
                // Removes the widget from any HBox still holding it before packing it again.
                DetachFromParent(widget);
                if (i == 0)
                {
                    rows.Add(new Xwt.HBox() { Margin = 0, Spacing = 0 });
                    rows[rowIndex].PackStart(widget);
                }
                else if (rows[rowIndex].Surface.GetPreferredSize(true).Width + widget.Surface.GetPreferredSize(true).Width + NoSpacing <= width)
                {
                    rows[rowIndex].PackStart(widget);
                }
                else
                {
                    rowIndex++;
                    rows.Add(new Xwt.HBox() { Margin = 0, Spacing = 0 });
                    rows[rowIndex].PackStart(widget);
                }
            }
            if (counterLabel != null)
            {
                // The label is always detached. It is packed again only when the static counter
                // flag is set: at the end of the last row if it fits, otherwise in a new row.
                DetachFromParent(counterLabel);
                if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x___x____x___x_x__xx_x)
                {
                    if (rows[rowIndex].Surface.GetPreferredSize(true).Width + counterLabel.Surface.GetPreferredSize(true).Width + NoSpacing <= width)
                    {
                        rows[rowIndex].PackEnd(counterLabel);
                    }
                    else
                    {
                        rowIndex++;
                        rows.Add(new Xwt.HBox());
                        rows[rowIndex].PackEnd(counterLabel);
                    }
                }
            }
            if (HostPlatform._xx___xx_xx_x__x__xxx__x)
            {
                base.PackStart(new Xwt.VBox() { HeightRequest = 2 });
            }
            // Button rows come first, then the find separator and bars, the table separator and
            // bar, the generation separator and bar, and finally a one-pixel bottom line.
            for (int i = 0; i < rows.Count; i++)
            {
                base.PackStart(rows[i]);
            }
            base.PackStart(findSeparator);
            base.PackStart(findBox);
            base.PackStart(replaceBox);
            base.PackStart(tableBarSeparator);
            base.PackStart(tableBar);
            base.PackStart(generationBarSeparator);
            base.PackStart(___xx________xxx___xxx_);
            base.PackStart(new Xwt.VBox() { HeightRequest = 1, BackgroundColor = ___xx_xx_____x_x__x_x.___xxxx_x__x_____x_xx_ });
            // States are refreshed after packing, so newly packed widgets show the current
            // selection's format.
            RefreshButtonStates();
            // Below 50, a warning is logged and another forced relayout is scheduled after 500.
            // This repeats as long as the width stays under 50.
            if (width < 50)
            {
                Log.____xxxxx___xx__xx_x__x_(
                    WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                        Unscramble("", "") + $"{width}" + Unscramble("\u0097à\u0095«¤©\u0086\u0099\u0085\u0091n`.{yT\n]YF)8 {\u000B\u0007PBNµ¬þé\u008F", ""),
                        Array.Empty<object>()),
                    1137);
                _xx__x_x__xx_x_____x_x_._x__x___x_xxx___x_xxx___(500, () =>
                {
                    _x_x_xx_x__xx__x_xx_(true);
                    return false;
                });
            }
            // Set only at the end of a full pass. The early returns above leave it unchanged.
            hasBeenLaidOut = true;
        }

        internal void _xxx___x_xxx_x___x_x_xx_()
        {
            // Flips the static counter flag and keeps the toggle button checked to match. The
            // relayout is forced because the counter decides whether a row gets the label.
            ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x___x____x___x_x__xx_x = !___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x___x____x___x_x__xx_x;
            if (CounterToggleButton != null)
            {
                CounterToggleButton.__xx___x_x____x__xxxx___ = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x___x____x___x_x__xx_x;
            }
            _x_x_xx_x__xx__x_xx_(true);
        }

        /// <summary>
        /// Holds the dialog only while __x_x_x_x_x_xxx___xx_xx_ runs. The property is cleared again
        /// on both paths.
        /// </summary>
        public static __xxx_xxx__xxxxx_xxx_x _x__x_x_x____xx_xx____x_ { get; private set; }
        /// <summary>
        /// Set by _x_x_x_x____x_____x_____ and cleared there only when the dialog result does not
        /// match.
        /// </summary>
        public static __xxx_x_x___x_______xxx _xx__x____xxxx_x___x__ { get; private set; }

        internal static bool __x_x_x_x_x_xxx___xx_xx_()
        {
            _x__x_x_x____xx_xx____x_ = new __xxx_xxx__xxxxx_xxx_x(WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___._xxx_xxx__x___x________x._x__x______x_xx__xx_xxxx());
            // A result equal to the localized text counts as confirmation. The dialog's value is
            // then stored under BrainSettingKey.AiApiKey, a method is called on a member of the
            // brain object, and true is returned.
            if (_x__x_x_x____xx_xx____x_._xx_xxxxxxx_x__xxxxx__(___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_) == LocalizedTexts.GetText(Unscramble("", "¿pÆÁj\u0008\u0094"), 0, false))
            {
                WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ brain = (WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x.__x_x_xx__xx____x_xx_xxx;
                _______x__xx_x_xx______x.__x_xx_x_x___x__xx_xxxx();
                string value = _x__x_x_x____xx_xx____x_._x_____x__x_x_x_xxx__x_._xx__xx____x______xxxxx();
                brain.__xx_x_x_x____xx__x__x_(BrainEntities.BrainSettingKey.AiApiKey, value);
                brain._x_x____xxxx__xx__xxx_x._____x_xx__x_xxxx___xxx_();
                _x__x_x_x____xx_xx____x_ = null;
                return true;
            }
            // Any other result returns false and stores nothing.
            _x__x_x_x____xx_xx____x_ = null;
            return false;
        }

        internal static Ixlerio._x__xx__xx__x_x___xx_x_x.__x___x__xx_x__x__x__x_x _x_x_x_x____x_____x_____(out bool remember)
        {
            // remember starts false and becomes true only on the matching path when the dialog's
            // flag is set.
            remember = false;
            _xx__x____xxxx_x___x__ = new __xxx_x_x___x_______xxx(WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___._xxx_xxx__x___x________x._x__x______x_xx__xx_xxxx());
            if (_xx__x____xxxx_x___x__._xx_xxxxxxx_x__xxxxx__(___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_) == LocalizedTexts.GetText(Unscramble("", ""), 0, false))
            {
                if (_xx__x____xxxx_x___x__.__x__x_x___xxxxxx______x)
                {
                    remember = true;
                }
                // On a match the dialog's value is returned and the static property keeps the
                // dialog; any other result clears it and returns null.
                return _xx__x____xxxx_x___x__._x_x____x_x__x_xx_x__x_;
            }
            _xx__x____xxxx_x___x__ = null;
            return null;
        }

        private static void DetachFromParent(Xwt.Widget widget)
        {
            // The parent must be an Xwt.HBox; any other parent type makes the cast throw.
            if (widget.Parent != null)
            {
                ((Xwt.HBox)widget.Parent).Remove(widget);
            }
        }

        private void RefreshButtonStates()
        {
            // Redraws both color icons from the stored colors, then syncs two toggle buttons with
            // their static flags and the mode toggle.
            if (TextColorButton != null)
            {
                SetColorIcon(TextColorButton, textColor);
            }
            if (HighlightColorButton != null)
            {
                SetColorIcon(HighlightColorButton, highlightColor);
            }
            if (CounterToggleButton != null)
            {
                CounterToggleButton.__xx___x_x____x__xxxx___ = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x___x____x___x_x__xx_x;
            }
            if (_____x_xxxx__x__x_x_xx != null)
            {
                _____x_xxxx__x__x_x_xx.__xx___x_x____x__xxxx___ = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.____xxx_x__xxxx_x___;
            }
            _x_xxx_xxxx___xxx_();
        }

        internal void _x_xxx_xxxx___xxx_()
        {
            if (_xx_______xxxx__xxx_xx != null)
            {
                // The button's checked state is the negation of the static setting.
                _xx_______xxxx__xxx_xx.__xx___x_x____x__xxxx___ = !___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx_xxxxx_x___x_x_xx_x_;
            }
        }

        private void SetColorIcon(_xxxxxx_x___xx_x___x_xx_ button, WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__ color)
        {
            // Only the text-color and highlight buttons get a colored icon of ColorIconSize. The
            // color drawn is remembered per button, and any other button is ignored.
            if (button == TextColorButton)
            {
                button._x____xx_xxx_x__xxx_x_xx = new ___xx__x_x_xxxx__x_x_(Unscramble("", "H\u0085·WKî\u001A\u00A0¢;"), color).WithSize(ColorIconSize);
                shownTextColor = color;
                return;
            }
            if (button == HighlightColorButton)
            {
                button._x____xx_xxx_x__xxx_x_xx = new ___xx__x_x_xxxx__x_x_(Unscramble("/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å»\u0094`oje3jDF\\3i\0:(\u0006\u0019_;\u0010êâæÙÃÊÛ\u0099Î««", "Þ8X\u000C\u0012z\u008E"), color).WithSize(ColorIconSize);
                shownHighlightColor = color;
            }
        }

        private _xxxxxx_x___xx_x___x_xx_ FindButton(string key)
        {
            // Returns null for a missing key, and also when the stored widget is not of the button
            // type, since as yields null.
            if (buttonsByKey.ContainsKey(key))
            {
                return buttonsByKey[key] as _xxxxxx_x___xx_x___x_xx_;
            }
            return null;
        }

        /// <summary>
        /// Each of these properties does a dictionary lookup on every access. All of them are null
        /// until CreateWidgets has run or when no item carries their key.
        /// </summary>
        private _xxxxxx_x___xx_x___x_xx_ Heading1Button { get { return FindButton(Unscramble("ÔÎÜÊÅ\u0093\u0086¤¾½", "")); } }
        private _xxxxxx_x___xx_x___x_xx_ ParagraphButton { get { return FindButton(Unscramble("", "Ì\u008C©Ä\u0097bY")); } }
        private _xxxxxx_x___xx_x___x_xx_ ExtraStyleButton { get { return FindButton(Unscramble("", "Ô\u0006Í÷XõT")); } }
        private _xxxxxx_x___xx_x___x_xx_ LineButton4 { get { return FindButton(Unscramble("AyiAX\u001Cp.#+;(", "=xñgKn")); } }
        private _xxxxxx_x___xx_x___x_xx_ LineButton3 { get { return FindButton(Unscramble("", "°5Ü\u001C")); } }
        private _xxxxxx_x___xx_x___x_xx_ LineButton1 { get { return FindButton(Unscramble("{S7/\"v\u0017\t\u001F\u001D\u0001íçäöò÷Ùßß", "uD9Bc'¾")); } }
        private _xxxxxx_x___xx_x___x_xx_ LineButton2 { get { return FindButton(Unscramble("", "")); } }
        private _xxxxxx_x___xx_x___x_xx_ LineButton5 { get { return FindButton(Unscramble("¦\u0080\u0082\u0098v\"ZtRM]Bq-%9", "^ýi#mÍ`Ô\u0087")); } }
        private _xxxxxx_x___xx_x___x_xx_ LineButton6 { get { return FindButton(Unscramble("", "")); } }
        private _xxxxxx_x___xx_x___x_xx_ LineButton7 { get { return FindButton(Unscramble("|V4\"={\u0015\r\u0019\u0014\n\u000BÏàõüÇ", "ï²¸Ö\u001C")); } }
        private _xxxxxx_x___xx_x___x_xx_ LineButton8 { get { return FindButton(Unscramble("ÉááùÐ\u0084øÖÌ£¿\u00A0\u008F\u00ADª", "\u0088p\u008Fþ@")); } }
        private _xxxxxx_x___xx_x___x_xx_ Heading2Button { get { return FindButton(Unscramble("", "ñ#\u009Eê.(:â\u008BÚL\u009Cuì\"")); } }
        private _xxxxxx_x___xx_x___x_xx_ Heading3Button { get { return FindButton(Unscramble("", "h\u0091\u0082®Æ¦èZ")); } }
        private _xxxxxx_x___xx_x___x_xx_ CodeButton { get { return FindButton(Unscramble("\u0089¡¡¹\u0090Ä¢\u008CrnephKX^MX.", "")); } }
        private _xxxxxx_x___xx_x___x_xx_ BulletsButton { get { return FindButton(Unscramble(":\u0014öìã¹ÍÐÜÖÈ²«½¿\u00AD\u0090", "")); } }
        private _xxxxxx_x___xx_x___x_xx_ NumbersButton { get { return FindButton(Unscramble("", "¬(kXl¢\u009B")); } }
        private _xxxxxx_x___xx_x___x_xx_ InlineButton1 { get { return FindButton(Unscramble("", "")); } }
        private _xxxxxx_x___xx_x___x_xx_ InlineButton2 { get { return FindButton(Unscramble("", "&Ï\u009Cv[\u0010¬°r3¶µ\u0087")); } }
        private _xxxxxx_x___xx_x___x_xx_ InlineButton3 { get { return FindButton(Unscramble("\u0086\u00A0¢¸\u0097Å¾\u0090r|L~xG@PV8", "¿\u0095U\u001Eäp<Î")); } }
        private _xxxxxx_x___xx_x___x_xx_ AlignLeftButton { get { return FindButton(Unscramble("", "")); } }
        private _xxxxxx_x___xx_x___x_xx_ AlignCenterButton { get { return FindButton(Unscramble("¿\u0097tb};VVYE{Z(91)", "\u0015XN6¯fS\u0008¶:")); } }
        private _xxxxxx_x___xx_x___x_xx_ AlignRightButton { get { return FindButton(Unscramble("", "¹\"\u0080w\u00936}")); } }
        private _xxxxxx_x___xx_x___x_xx_ CounterToggleButton { get { return FindButton(Unscramble("ÖðÒÈÇ\u0095\u0096¦·°²\u0080¿\u009B\u0095u^\u007FezfCFT5", "Î«°müR!±\u001Aè")); } }
        public _xxxxxx_x___xx_x___x_xx_ _____x_xxxx__x__x_x_xx { get { return FindButton(Unscramble("", "")); } }
        public _xxxxxx_x___xx_x___x_xx_ _xx_______xxxx__xxx_xx { get { return FindButton(Unscramble("j\\GS.&<x\t\u000B\u000C\u0015\u0015åÔæúëîËÃÓÛ©ºº", "n\u0016ÝÂ[Sh")); } }
        private _xxxxxx_x___xx_x___x_xx_ LinkButton { get { return FindButton(Unscramble("ÖðÒÈÇ\u0095\u0084¦¾£", "\u0088vf3öL\u0004")); } }
        private _xxxxxx_x___xx_x___x_xx_ TextColorButton { get { return FindButton(Unscramble("\0:(\u0006\u0019_;\u0010êâæÝÍÛÕ", "")); } }
        private _xxxxxx_x___xx_x___x_xx_ HighlightColorButton { get { return FindButton(Unscramble("", "¢ç\u0098\u0008Ãª")); } }

        private _xxxxxx_x___xx_x___x_xx_ BlockStyleButton
        {
            get
            {
                // Returns null when the looked-up key is not registered.
                if (buttonsByKey.ContainsKey(Unscramble("", "\u008C]v½¼\u0096 \rô¦")))
                {
                    return buttonsByKey[Unscramble("§\u009F\u0083\u009Bu#@tREUA[)\u001F'#\r\r+\u0004\u0012ôïýîÎíÛÆÈ\u0081¿¥¬°\u0088", "H\u0088w¡02=¤\u0004")] as _xxxxxx_x___xx_x___x_xx_;
                }
                return null;
            }
        }

        private _x_xx_xx__x_xx_x___x_x_ BlockStyleMenuButton
        {
            get
            {
                // Also null on a read-only toolbar. UpdateBlockStyle and RefreshFormatState then
                // leave the menu button untouched.
                if (buttonsByKey.ContainsKey(Unscramble("&\0\u0002\u0018÷¥ÆöÐËËÃÙ¯\u0099¥¡³\u0083©\u0086\u0094sn~oq", "WYDs¾0\u009A")) && editable)
                {
                    return buttonsByKey[Unscramble("", "-ÅRs/")] as _x_xx_xx__x_xx_x___x_x_;
                }
                return null;
            }
        }

        public static void _x_x_xxxx_x_xxx_x_x___x_(Xwt.Widget widget, List<__x_xxx__x_x_x__x_x_x__x> items)
        {
            widget.TooltipText = LocalizedTexts.GetText(Unscramble(".\u001B\u0016ïèþó°ëÃÇß²æ\u008E¦\u00AD\u0088\u0092¡\u008Dxdj", ""), 1, false);
            // The static entry list is built from the first items passed in. Later calls with
            // other items reuse it, so it is shared by every toolbar.
            if (blockFormatItems == null)
            {
                blockFormatItems = new List<__xx__x__x_x____xxxxxx_>();
                foreach (__x_xxx__x_x_x__x_x_x__x item in items)
                {
                    __xx__x__x_x____xxxxxx_ entry = new __xx__x__x_x____xxxxxx_(____x_xxxxx______x___xx._xx_x_x__x_x__x___xxx__x, ___xxx_x_x_x_xxx_x_x__xx._xxxx_xxxxx_xxxxxx___x_x, ___xxx_x_x___x_x_____.__xxxx_x_x_xx_xx_x_xx_x, BrainEntities.__xxx___x__xx__xxx___x.None);
                    // Each entry gets a display string made from its item's button key, plus the
                    // item's search text and style group; entries are marked by comparing that
                    // group with currentBlockStyle.
                    entry.___xx__xxxxx_x_______x__ = string.Format(Unscramble("ÂõÁéÀØ©©à\u0091¹\u0090\u0081\u0085\u0097p)Gx}DOB\u0016q)91(L\u0012@\nPõâô", ""), item._xx__xxx_xx_xx__x___x__x._x__xxx___x_xx__xx_xx_x_);
                    entry.___xx_x___x_x_x_x_xxx__ = true;
                    entry.____xxx_x_x_x_xx___x__x = item._xxxxx_x__x____xxxxxx;
                    entry._x_xx__x___x_xxx_xxxxx__ = item.____x_______xxx_____x_x;
                    // Both entry colors come from the shared palette, matching the colors
                    // FormatPopup sets.
                    entry._x_x___x__xxx__xxxx___x = ___xx_xx_____x_x__x_x.________xx_xxxxxxx_x_xx;
                    entry._xxxx_x__x____xx_xx___xx = ___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_;
                    blockFormatItems.Add(entry);
                }
            }
            // A menu-type widget opens the popup from its menu event, and a button opens it from
            // its click event. Either way the call goes through a static member path with offset
            // 0.
            if (widget is _x_xx_xx__x_xx_x___x_x_)
            {
                (widget as _x_xx_xx__x_xx_x___x_x_)._xx_xx__xxx__xx__xxx_xx_ += (sender, e) =>
                {
                    WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___._xxx_xxx__x___x________x.___x_x_____xx____x__xx_.ShowBlockFormatPopup(widget, 0);
                };
                return;
            }
            if (widget is _xxxxxx_x___xx_x___x_xx_)
            {
                (widget as _xxxxxx_x___xx_x___x_xx_)._xx__x_xx__xx___xx_x___x += (sender, e) =>
                {
                    WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___._xxx_xxx__x___x________x.___x_x_____xx____x__xx_.ShowBlockFormatPopup(widget, 0);
                };
            }
        }

        public static void ___x__xxx_x__xxx__x_xxx(Xwt.Widget widget, List<__x_xxx__x_x_x__x_x_x__x> items, string tooltip)
        {
            // Unlike the block-format helper, each activation builds a fresh menu from the given
            // items and anchors it at the widget.
            widget.TooltipText = tooltip;
            if (widget is _x_xx_xx__x_xx_x___x_x_)
            {
                (widget as _x_xx_xx__x_xx_x___x_x_)._xx_xx__xxx__xx__xxx_xx_ += (sender, e) =>
                {
                    Xwt.Menu menu = ___x_x__x_x_xxxx___x_xx_._x_xxxxxxx_xx_xxx___x__();
                    ___x_x__x_x_xxxx___x_xx_._x________x_xx_x_xxx___(null, menu, items, widget.ParentWindow as ___xx____xxxxxx_xx_x__x, true, true);
                    __x_x_x_xx__xxx___xx_x._____x_xxx___x__x_____x(menu, widget);
                };
                return;
            }
            if (widget is _xxxxxx_x___xx_x___x_xx_)
            {
                (widget as _xxxxxx_x___xx_x___x_xx_)._xx__x_xx__xx___xx_x___x += (sender, e) =>
                {
                    Xwt.Menu menu = ___x_x__x_x_xxxx___x_xx_._x_xxxxxxx_xx_xxx___x__();
                    ___x_x__x_x_xxxx___x_xx_._x________x_xx_x_xxx___(null, menu, items, widget.ParentWindow as ___xx____xxxxxx_xx_x__x, true, true);
                    __x_x_x_xx__xxx___xx_x._____x_xxx___x__x_____x(menu, widget);
                };
            }
        }

        private void ShowBlockFormatPopup(Xwt.Widget anchor, double verticalOffset = 0)
        {
            // Does nothing until blockFormatItems exists, that is, until a block-format menu has
            // been wired.
            if (blockFormatItems == null)
            {
                return;
            }
            // The popup uses the anchor's bounds, widened to 150 and moved down by verticalOffset.
            Xwt.Rectangle bounds = __xx__x___xxxx__xxx_x_xx._xx_x______xx_xxxx_x_x_(anchor);
            bounds.Width = 150;
            bounds.Top += verticalOffset;
            FormatPopup popup = new FormatPopup(this, bounds, ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_, false, null, true, false);
            popup.__x_xxx__x_xx__x_xx_x_xx += (sender, e) =>
            {
                // Paragraph is the starting value, and the switch overwrites it for every accepted
                // name.
                Ixlerio.LineType format = Ixlerio.LineType.Paragraph;
                switch (e.___x___xxx_x____x_x_x_.___x_xxx_x_x_x__x_x__x_x.NameForSearch)
                {
                    case "h1":
                        format = Ixlerio.LineType.H1;
                        break;
                    case "h2":
                        format = Ixlerio.LineType.H2;
                        break;
                    case "h3":
                        format = Ixlerio.LineType.H3;
                        break;
                    case "h4":
                        format = Ixlerio.LineType.H4;
                        break;
                    case "h5":
                        format = Ixlerio.LineType.H5;
                        break;
                    case "h6":
                        format = Ixlerio.LineType.H6;
                        break;
                    case "p":
                        format = Ixlerio.LineType.Paragraph;
                        break;
                    case "bullets":
                        format = Ixlerio.LineType.Bullets;
                        break;
                    case "numbers":
                        format = Ixlerio.LineType.Numbers;
                        break;
                    case "checkboxes":
                        format = Ixlerio.LineType.Checkboxes;
                        break;
                    case "pre":
                        format = Ixlerio.LineType.Pre;
                        break;
                    default:
                        // A name outside the listed set throws rather than falling back to a
                        // paragraph.
                        throw new Exception(Unscramble("\\~rfUIPN$,o\"2\u0014K\u001E\u001Cöââµï×ÓÝÝ\u009F", "") + e.___x___xxx_x____x_x_x_.___x_xxx_x_x_x__x_x__x_x.NameForSearch);
                }
                // Applies the chosen line type, queues a button refresh and disposes the popup.
                __xxxxx______xx__x_xx.___xx_x_xxx___x_____(format);
                _x_x__x__xxx____x__x__x_();
                if (popup != null)
                {
                    popup.Dispose();
                }
            };
            foreach (__xx__x__x_x____xxxxxx_ entry in blockFormatItems)
            {
                // Marks the entry whose style group equals the current style. This runs before the
                // entries are handed to the popup.
                entry._xx__xx__x_____x_x_xx_x_ = currentBlockStyle == entry._x_xx__x___x_xxx_xxxxx__;
            }
            popup._xx__x___x_x__x___x_xxx(blockFormatItems);
        }

        public void __x_x_x__xx_x_xx____x__x(List<__x_xxx__x_x_x__x_x_x__x> items)
        {
            // Loads only once. Later calls return even if they bring different items, and a
            // repeated key overwrites the earlier group.
            if (styleGroupsLoaded)
            {
                return;
            }
            styleGroupsLoaded = true;
            foreach (__x_xxx__x_x_x__x_x_x__x item in items)
            {
                string key = item._xx__xxx_xx_xx__x___x__x._x__xxx___x_xx__xx_xx_x_;
                string styleGroup = item.____x_______xxx_____x_x;
                // Every item must carry a button key. A null key would throw when used as the
                // dictionary key.
                styleGroupByKey[key] = styleGroup;
            }
        }

        private void UpdateBlockStyle(string style)
        {
            // Records the style for the popup, then checks each found button whose group equals it
            // and unchecks the others.
            currentBlockStyle = style;
            foreach (string key in styleGroupByKey.Keys)
            {
                _xxxxxx_x___xx_x___x_xx_ button = FindButton(key);
                if (button != null)
                {
                    string styleGroup = styleGroupByKey[key];
                    button.__xx___x_x____x__xxxx___ = styleGroup == style;
                }
            }
            if (BlockStyleMenuButton != null)
            {
                _x_xx_xx__x_xx_x___x_x_ menuButton = BlockStyleMenuButton;
                string selectedKey = null;
                // The foreach keeps overwriting, so when two keys share the style's group, the key
                // enumerated last sets the icon and label.
                foreach (string key in styleGroupByKey.Keys)
                {
                    if (styleGroupByKey[key] == style)
                    {
                        selectedKey = key;
                    }
                }
                if (selectedKey != null)
                {
                    Xwt.Drawing.Image icon = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(string.Format(Unscramble("_z|bUO\\Rm\u000E4+4\u0012\u0002\u0004UËäñðûÖ\u0082ýÕµ\u00AD¼ø¦Ô\u0096Ü\u0089oo", "jØ,\u009B'ø }Xus\u008DB"), selectedKey), true);
                    menuButton.Sensitive = true;
                    menuButton.__x_x__xxxx________xx__x = icon;
                    menuButton._xx____xxx_xx__x_xxx___ = LocalizedTexts.GetText(Unscramble("n[V/(>3p", "Z\nnZ»;}¤Ó") + selectedKey, 0, false);
                }
                else
                {
                    // Without a matching key, one particular style keeps the menu button enabled
                    // with its own key. Any other style disables it and shows a fallback key.
                    if (style == Unscramble("j{yhJZ]]L248>\u0011", "¼\u001B\u0006)LM\u0002"))
                    {
                        selectedKey = Unscramble("", "\u0007Ôþ¥Ã¸\"E0\u0087");
                        menuButton.Sensitive = true;
                    }
                    else
                    {
                        selectedKey = Unscramble("", "");
                        menuButton.Sensitive = false;
                    }
                    Xwt.Drawing.Image icon = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(string.Format(Unscramble("çÒ¤\u008A½·´\u008AÅ¶\u009Crc{ym\nb_X'\"={\u0012\u000C\u001E\u0014\u000BQý½éµÒÇ×", ""), selectedKey), true);
                    menuButton.__x_x__xxxx________xx__x = icon;
                    menuButton._xx____xxx_xx__x_xxx___ = LocalizedTexts.GetText(Unscramble("ÁæýúÿËÈ\u009D", "b\u0095¯ÚÎ)=\u0016Bè") + selectedKey, 0, false);
                }
            }
            if (BlockStyleButton != null)
            {
                _xxxxxx_x___xx_x___x_xx_ styleButton = BlockStyleButton;
                string selectedKey = null;
                foreach (string key in styleGroupByKey.Keys)
                {
                    if (styleGroupByKey[key] == style)
                    {
                        selectedKey = key;
                    }
                }
                // The style button falls back to one of two keys in the same way, but it always
                // stays sensitive.
                if (selectedKey == null)
                {
                    if (style == Unscramble("ezziM[^\\33799\u0010", "YÉ\u0092Rù\n\u007FÈ"))
                    {
                        selectedKey = Unscramble("", "QJ»HÎ\u009704³ÑÍW\u0016a");
                    }
                    else
                    {
                        selectedKey = Unscramble("\u000F';3.J%\u001D\u000BíæâÅýÑËÖÊÞ¶¥", "");
                    }
                }
                Xwt.Drawing.Image icon = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(string.Format(Unscramble("ÃöÀîÁÛ¨¦á\u0092¸\u0097\u0080\u0086\u0096q&F{|CNA\u0017\u000E(:0/M\u0011A\u0005Qöãó", "ï{1úXÐ°É\u008B·\u0018X1G"), selectedKey), true);
                styleButton.Sensitive = true;
                styleButton._x____xx_xxx_x__xxx_x_xx = icon;
            }
        }

        public void __x_x__x___x_xx_x__x__()
        {
            ShowColorDialog(HighlightColorButton);
        }

        public void _x__xxxxx__x_x__x_xx_x_x()
        {
            ShowColorDialog(TextColorButton);
        }

        private void ShowColorDialog(_xxxxxx_x___xx_x___x_xx_ button)
        {
            // A dialog whose open flag is set blocks a second one.
            if (colorDialog != null && colorDialog._xx___xxx_____x_xxx_xx_)
            {
                return;
            }
            WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__? shown;
            WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__ current;
            if (button == TextColorButton)
            {
                shown = shownTextColor;
                current = textColor;
            }
            else if (button == HighlightColorButton)
            {
                shown = shownHighlightColor;
                current = highlightColor;
            }
            else
            {
                // Only the text-color and highlight buttons are accepted; any other button throws.
                throw new Exception(Unscramble("", ""));
            }
            // When the icon already shows the current color, the dialog gets null as the shown
            // color. For example, shown red and current red pass null, while shown red and current
            // blue pass red.
            if (shown.HasValue && shown.Value == current)
            {
                shown = null;
            }
            colorDialog = new __xxx____x____xxxx______(button, shown, current, true, 0, 0);
            colorDialog._xxx_x_xxxx__xxx____x__ += () =>
            {
                // On completion the icon takes the dialog's color. A dialog without a value clears
                // the organizer's color, and one with a value applies it.
                SetColorIcon(button, colorDialog.__x___x__xxxxx__xxx_x_xx);
                if (button == TextColorButton)
                {
                    if (!colorDialog.__x_x_x_xxx_x_xxx.HasValue)
                        __xxxxx______xx__x_xx._x______xx_xxx______xxxx();
                    else
                        __xxxxx______xx__x_xx.__x__x_x___xxx_x_xx_(_xx__x_x__xx_x_____x_x_.__x_xxxx_xxxxxx__x_xxx(colorDialog.__x_x_x_xxx_x_xxx.Value));
                }
                else if (button == HighlightColorButton)
                {
                    if (!colorDialog.__x_x_x_xxx_x_xxx.HasValue)
                        __xxxxx______xx__x_xx._xxx___xxxx__x_xxxx_x___();
                    else
                        __xxxxx______xx__x_xx.____x_xx__xxxx_x_x__x__x(_xx__x_x__xx_x_____x_x_.__x_xxxx_xxxxxx__x_xxx(colorDialog.__x_x_x_xxx_x_xxx.Value));
                }
                else
                {
                    throw new Exception(Unscramble("", "â33\u00AD½\u0004\rB2±\u008BsE"));
                }
                if (HostPlatform._xx___xx_xx_x__x__xxx__x)
                {
                    // Hide is called before Dispose only when this HostPlatform flag is set.
                    colorDialog.Hide();
                }
                colorDialog.Dispose();
            };
            colorDialog.Show();
        }

        public void _____xxx_xxx__x_xx__xx_(Ixlerio.IIxlerioOrganizer organizer, EventHandler<_x______x______x__> onDone)
        {
            if (onDone == null)
            {
                // Without a handler, the chosen link is applied to the toolbar's organizer.
                onDone = OnLinkDialogDone;
            }
            ShowLinkDialog(organizer, LinkButton, null, onDone);
        }

        private void ShowLinkDialog(Ixlerio.IIxlerioOrganizer organizer, object anchor, EventArgs args, EventHandler<_x______x______x__> onDone)
        {
            if (linkDialog != null && linkDialog._xx___xxx_____x_xxx_xx_)
            {
                return;
            }
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ start = organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx;
            string text;
            // When the model's check passes for the selection start and end, the text comes from
            // the model's line lookup. If there is a selection, it is cut to the selected columns
            // relative to the line start. For example, line start 10 with columns 14 and 20 gives
            // Substring(4, 6).
            if (___x__x____xx___x_xx___.__x_x_____x______x_x_x_(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, organizer.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_))
            {
                int lineStart;
                string lineText;
                text = ___x__x____xx___x_xx___.__xx__x_xx_xxx___xxx____(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, true, out lineStart, out lineText);
                if (__xxxxx______xx__x_xx.____x_x______xxx____x_xx.HasSelection)
                {
                    int from = __xxxxx______xx__x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Column - lineStart;
                    int to = __xxxxx______xx__x_xx.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_.Column - lineStart;
                    text = text.Substring(from, to - from);
                }
            }
            else if (organizer.____x_x______xxx____x_xx.HasSelection)
            {
                // Otherwise a selection gives its trimmed text, which may be shortened at a marker
                // found in it.
                text = organizer._x__x_x____xxxx__x_xxxxx.GetText(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, organizer.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_, false).Trim();
                if (text.IndexOf(Unscramble("0", "ålV\u0091©f")) != -1)
                {
                    text = text.Substring(0, text.IndexOf(Unscramble("\u0097", "ñF\u0007^V"))).Trim();
                }
            }
            else
            {
                // Without a selection the start line's trimmed text is used.
                text = organizer._x__x_x____xxxx__x_xxxxx.GetLineText(start.Line).Trim();
            }
            text = text.Trim();
            // The anchor is used only if it is a widget, because as yields null otherwise. The
            // dialog also gets the organizer's value for the selection start.
            linkDialog = new _x_xx__xx__x_xx__xxxxxxx(anchor as Xwt.Widget, organizer._____xx_x____xxx__x_xx(start), text, Xwt.Point.Zero);
            linkDialog._xx__x_xx___x__xx__xx += onDone;
            linkDialog.Show();
        }

        private void OnLinkDialogDone(object sender, _x______x______x__ e)
        {
            __xxxxx______xx__x_xx._xx___x_x_xx_xx__xx_x(e._xx_xxxx__xxx____xxxxx_x);
        }

        public void _xx__x_xxxx__xx_xx_x_()
        {
            // A running blink is stopped first, so only one timer ever drives the bar.
            if (blinkTimer != null)
            {
                StopBlink();
            }
            blinkTimer = new System.Timers.Timer();
            // System.Timers.Timer measures Interval in milliseconds, so ticks come every 10 ms.
            // Three cycles of 25 steps take about 75 ticks.
            blinkTimer.Interval = SmallGap;
            blinkTimer.Elapsed += OnBlinkTick;
            blinksLeft = BlinkCount;
            // The bar's color at the start is saved so StopBlink can restore it exactly.
            blinkBaseColor = ___xx________xxx___xxx_.BackgroundColor;
            blinkTimer.Start();
        }

        private void OnBlinkTick(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed fires on a timer thread, so the color change is handed to the UI thread.
            Xwt.Application.Invoke(() =>
            {
                double progress = blinkStep / SmallSize;
                // Triangle wave over the 25 steps of a cycle. Step 5 gives progress 0.2 and amount
                // 0.4; step 20 gives progress 0.8 and also amount 0.4. The peak of 1 would fall at
                // step 12.5.
                double amount = progress <= 0.5 ? 2 * progress : 2 * (1 - progress);
                Xwt.Drawing.Color target = ShiftBrightness(blinkBaseColor);
                ___xx________xxx___xxx_.BackgroundColor = Blend(blinkBaseColor, target, amount);
                blinkStep++;
                // After 25 steps the cycle restarts, and after BlinkCount (3) cycles the blink
                // stops.
                if (blinkStep >= SmallSize)
                {
                    blinkStep = 0;
                    blinksLeft--;
                    if (blinksLeft <= 0)
                    {
                        StopBlink();
                    }
                }
            }, true);
        }

        private Xwt.Drawing.Color ShiftBrightness(Xwt.Drawing.Color color)
        {
            // With the static flag set, channels are tripled and clamped, so 0.4 becomes 1.
            // Otherwise they are scaled by 0.7, so 0.4 becomes 0.28. Alpha is kept.
            double factor = ___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____ ? 3 : 0.7;
            double red = color.Red * factor;
            double green = color.Green * factor;
            double blue = color.Blue * factor;
            return new Xwt.Drawing.Color(Clamp01(red), Clamp01(green), Clamp01(blue), color.Alpha);
        }

        private double Clamp01(double value)
        {
            return Math.Max(0, Math.Min(1, value));
        }

        private Xwt.Drawing.Color Blend(Xwt.Drawing.Color from, Xwt.Drawing.Color to, double amount)
        {
            // Linear mix per channel: amount 0 gives from and amount 1 gives to. For example, 0.2
            // to 0.8 at amount 0.5 gives 0.5. Alpha stays from's.
            double red = (to.Red - from.Red) * amount + from.Red;
            double green = (to.Green - from.Green) * amount + from.Green;
            double blue = (to.Blue - from.Blue) * amount + from.Blue;
            return new Xwt.Drawing.Color(red, green, blue, from.Alpha);
        }

        private void StopBlink()
        {
            if (blinkTimer != null)
            {
                // Stops the timer, detaches its handler, resets the step and restores the saved
                // color.
                blinkTimer.Stop();
                blinkTimer.Elapsed -= OnBlinkTick;
                blinkTimer.Dispose();
                blinkStep = 0;
                ___xx________xxx___xxx_.BackgroundColor = blinkBaseColor;
            }
        }


        private System.Timers.Timer blinkTimer;
        private int blinkStep;
        private Xwt.Drawing.Color blinkBaseColor;
        private const int BlinkCount = 3;
        private int blinksLeft;
    


        /// <summary>
        /// Shared by every toolbar instance, so one timer serves all deferred layouts.
        /// </summary>
        private static HashSet<_xxxx__x__x_x_xxxx_x_x__> pendingLayouts = new HashSet<_xxxx__x__x_x_xxxx_x_x__>();
        private static bool layoutScheduled = false;


        /// <summary>
        /// Shared by every toolbar; it is built once by the first block-format wiring.
        /// </summary>
        private static System.Collections.Generic.List<__xx__x__x_x____xxxxxx_> blockFormatItems = null;


        private void RefreshFormatState()
        {

            Ixlerio._x__xx__xx__x_x___xx_x_x.__xxxxxx__xxx_x_x_x___ p;
            Ixlerio._x__xx__xx__x_x___xx_x_x.___xx____xx_xxxxx__x_x_x H1;

            // Queries the format state of the current selection once, and the whole refresh reads
            // from the two values it fills.
            __xxxxx______xx__x_xx._x_xxx_xx__xxx_xx___xx._x_x_x__xxx_xx_xx____xx(
                __xxxxx______xx__x_xx.____x_x______xxx____x_xx, out p, out H1);

            SetChecked(Heading1Button, H1._xx_xx__x_xxx_x__x___);
            SetChecked(Heading2Button, H1.__xx__x_x_x__xx_x_x__x);
            SetChecked(Heading3Button, H1._x_x__x_xx_xxx_xx_xxxxx_);
            SetChecked(ParagraphButton, H1._xxxx__x__x__x_x__xxx_);

            SetChecked(CodeButton, H1.__xxx_x__xxx__x_xx__);

            SetChecked(NumbersButton, H1.__xx_x_xxx__xx_xxxx_x___);

            SetChecked(BulletsButton, H1._____x__xxxx____x__x_x);

            if (TextColorButton != null)
            {
                // A state color other than Empty is converted and drawn. Otherwise the stored
                // color is drawn, and it is refreshed only after this point.
                if (H1._xx____xx__xx_xx__x_x__x != SkiaSharp.SKColor.Empty)
                    SetColorIcon(TextColorButton, _xx__x_x__xx_x_____x_x_._x_____xxxx____x_x_x_x_x(__x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(H1._xx____xx__xx_xx__x_x__x)));
                else
                    SetColorIcon(TextColorButton, textColor);
            }
            if (HighlightColorButton != null)
            {
                if (H1._x_____xxx_x_xx_xxx__xx != SkiaSharp.SKColor.Empty)
                    SetColorIcon(HighlightColorButton, _xx__x_x__xx_x_____x_x_._x_____xxxx____x_x_x_x_x(__x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(H1._x_____xxx_x_xx_xxx__xx)));
                else
                    SetColorIcon(HighlightColorButton, highlightColor);
            }
            // Stored after the icons, so the next refresh without a state color shows the
            // organizer's colors read here.
            textColor = _xx__x_x__xx_x_____x_x_._x_____xxxx____x_x_x_x_x(__x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(__xxxxx______xx__x_xx._x_x_xx____xx_xxx_x_xx__._xx__xxx__xx_xx_xx____x));
            highlightColor = _xx__x_x__xx_x_____x_x_._x_____xxxx____x_x_x_x_x(__x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(__xxxxx______xx__x_xx._x_x_xx____xx_xxx_x_xx__._x_xxxxxxxx_x___x__x_x_x));

            SetChecked(InlineButton1, p._x_x___xx____xx____x_x);
            SetChecked(InlineButton2, p.___xx_xx__x_x_xxx_xxx_xx);
            SetChecked(InlineButton3, p.___x______x___xxx_____x);

            // A Default alignment is resolved from the organizer for the start position when the
            // model's check passes, and otherwise from the block's line type.
            if (p.__x_xx__x__xxx_xx_xxxx__ == Ixlerio._xx_xxxx__x___x_xx_x_x_x.Default)
            {
                if (___x__x____xx___x_xx___.__x_x_____x______x_x_x_(__xxxxx______xx__x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, __xxxxx______xx__x_xx.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_))
                {
                    p.__x_xx__x__xxx_xx_xxxx__ = __xxxxx______xx__x_xx.__xxx__x______x____xx___(__xxxxx______xx__x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx);
                }
                else
                {
                    Ixlerio._xx_xxxx__x___x_xx_x_x_x lineAlignment = default;
                    Ixlerio.LineType blockFormat = ___x__x____xx___x_xx___._x___xx__x__x_xx__xxxx_(__xxxxx______xx__x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, __xxxxx______xx__x_xx.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_, ref lineAlignment, false);
                    p.__x_xx__x__xxx_xx_xxxx__ = __xxxxx______xx__x_xx._xx__xxxx_xxxxxxx_xxxxxx.___x_xxx_x___xx___x_xxx(blockFormat);
                }
            }
            // Left counts as checked for Default as well as Left, so some alignment button always
            // shows checked.
            SetChecked(AlignLeftButton, p.__x_xx__x__xxx_xx_xxxx__ == Ixlerio._xx_xxxx__x___x_xx_x_x_x.Default || p.__x_xx__x__xxx_xx_xxxx__ == Ixlerio._xx_xxxx__x___x_xx_x_x_x.Left);
            SetChecked(AlignCenterButton, p.__x_xx__x__xxx_xx_xxxx__ == Ixlerio._xx_xxxx__x___x_xx_x_x_x.Center);
            SetChecked(AlignRightButton, p.__x_xx__x__xxx_xx_xxxx__ == Ixlerio._xx_xxxx__x___x_xx_x_x_x.Right);
            UpdateBlockStyle(Ixlerio.MarkdownRegexHelper.__xx_____xx__x___x___x_(p));

            bool linesAllowed = false;
            bool symbolsAllowed = false;
            bool labelsAllowed = false;


            // If reading the editor flags throws ArgumentOutOfRangeException, the failure is
            // logged and all three groups stay false, which disables them.
            try
            {
                linesAllowed = !editor.__x____xxxxxx__x__x_xx_ &&
                        !editor.__x__xxx_xx_xx_xxxx_x_ &&
                        !editor._x_x_x_xx_x_____x____xxx &&
                        !editor._x___x_x_x____x___xx_x__ &&
                        !editor.__x_x_xx___xxxxxxxx_x_xx &&
                        !editor._x___x____xxx__x_x__x._xx__x_xx__xxxxxx_x___(editor._x___x____xxx__x_x__x.____x_x______xxx____x_xx) &&
                        !editor.____xx_xxx__xxx &&
                        !editor._xx_x_x__xx_xxx_x_x_x__;

                symbolsAllowed = !editor.__x____xxxxxx__x__x_xx_ && !editor.__x__xxx_xx_xx_xxxx_x_ && !editor._x_x_x_xx_x_____x____xxx && !editor._x___x_x_x____x___xx_x__;

                labelsAllowed = !editor.__x____xxxxxx__x__x_xx_ && !editor.__x__xxx_xx_xx_xxxx_x_ && !editor._x_x_x_xx_x_____x____xxx && !editor._x___x_x_x____x___xx_x__ && !editor.__x_x_xx___xxxxxxxx_x_xx && !editor.____xx_xxx__xxx && !editor._xx_x_x__xx_xxx_x_x_x__;
            }
            catch (ArgumentOutOfRangeException e)
            {
                Log.____xxxxx___xx__xx_x__x_(
                    WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                        Unscramble("\u009Fº\u008A\u0084\u0080\u0090oo/seGNBM)( u+\u000B\u0003\u001D\u001D_çùàþÏÙÄÞÐ¢ì§µÁ\u008F\u008A\u0082ÝlbuuSENBT+%r?\u000F\u0015N\u0006\u0019÷þøöø\u0086ÙÛÔ®«±¥þ\u0087\u0099\u0087\u008Emg0d{K_ZN(>&\"$^K", "ßDüµ./dÔÐ")
                            + $"{e}",
                        Array.Empty<object>()),
                    201);
            }

            _xxxxxx_x___xx_x___x_xx_[]
                lines = new _xxxxxx_x___xx_x___x_xx_[] { LineButton1, LineButton2, LineButton3, LineButton4, LineButton5, LineButton6, LineButton7, LineButton8 };
            _xxxxxx_x___xx_x___x_xx_[]
                symbols = new _xxxxxx_x___xx_x___x_xx_[] { AlignLeftButton, AlignCenterButton, AlignRightButton };
            _xxxxxx_x___xx_x___x_xx_[]
                labels = new _xxxxxx_x___xx_x___x_xx_[] { Heading1Button, Heading2Button, Heading3Button, CodeButton, BulletsButton, NumbersButton, TextColorButton, HighlightColorButton, LinkButton, InlineButton2, InlineButton1, InlineButton3, ParagraphButton, ExtraStyleButton };

            // Each group's sensitivity is false on a read-only toolbar, whatever the editor flags
            // say.
            foreach (_xxxxxx_x___xx_x___x_xx_ ctrl in lines)
                if (ctrl != null)
                    ctrl.Sensitive = editable ? linesAllowed : false;

            foreach (_xxxxxx_x___xx_x___x_xx_ ctrl in symbols)
                if (ctrl != null)
                    ctrl.Sensitive = editable ? symbolsAllowed : false;

            foreach (_xxxxxx_x___xx_x___x_xx_ ctrl in labels)
                if (ctrl != null)
                    ctrl.Sensitive = editable ? labelsAllowed : false;

            // Any of these four editor flags also disables both block-style controls, after the
            // groups above have been set.
            if (editor._x___x_x_x____x___xx_x__ ||
                editor.__x__xxx_xx_xx_xxxx_x_ ||
                editor._x_x_x_xx_x_____x____xxx ||
                editor.__x_x_xx___xxxxxxxx_x_xx)
            {
                if (BlockStyleMenuButton != null)
                    BlockStyleMenuButton.Sensitive = false;
                if (BlockStyleButton != null)
                    BlockStyleButton.Sensitive = false;
            }

            if (_xxx_x__x_x__x____x___xx)
            {
                bool keepTableBar = false;
                // The table bar stays only when both selection ends are on table lines and either
                // nothing is selected or both ends report the same table index; otherwise it is
                // hidden.
                if (___x__x____xx___x_xx___.IsTableLine(__xxxxx______xx__x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line) &&
                    ___x__x____xx___x_xx___.IsTableLine(__xxxxx______xx__x_xx.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_.Line))
                {
                    if (!__xxxxx______xx__x_xx.____x_x______xxx____x_xx.HasSelection)
                        keepTableBar = true;
                    else
                    {
                        int startTable = 0, startRow = 0, startColumn = 0;
                        int endTable = 0, endRow = 0, endColumn = 0;
                        Ixlerio._xx__xxxx_xxxxx_xxx_____._____x__x__xx_xx_x_xx__.__x_xx_x__x____x__x__(
                            ___x__x____xx___x_xx___,
                            __xxxxx______xx__x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line,
                            ref startTable, ref startRow, ref startColumn);
                        Ixlerio._xx__xxxx_xxxxx_xxx_____._____x__x__xx_xx_x_xx__.__x_xx_x__x____x__x__(
                            ___x__x____xx___x_xx___,
                            __xxxxx______xx__x_xx.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_.Line,
                            ref endTable, ref endRow, ref endColumn);
                        if (startTable == endTable)
                            keepTableBar = true;
                    }
                }
                if (!keepTableBar)
                    _xxx_x__x_x__x____x___xx = false;

                // While the bar stays visible, each of its five buttons is refreshed.
                if (_xxx_x__x_x__x____x___xx)
                {
                    tableButton1._x_x_______x_xxx_xxx____();
                    tableButton2._x_x_______x_xxx_xxx____();
                    tableButton3._x_x_______x_xxx_xxx____();
                    tableButton4._x_x_______x_xxx_xxx____();
                    tableButton5._x_x_______x_xxx_xxx____();

                }
            }
        }

        private bool ForceRelayout()
        {
            // Forces a relayout and returns false, the shape of the delayed callbacks used
            // elsewhere in this class.
            _x_x_xx_x__xx__x_xx_(true);

            return false;
        }

        private class FormatPopup : ____x_xx_x_x_x_____xxxx
        {
            public FormatPopup(Xwt.Widget owner, Xwt.Rectangle bounds, Xwt.WindowFrame parentWindow, bool isModal = false, string caption = null, bool hideOnLostFocus = true, bool showBorder = true)
                : base(owner, bounds, parentWindow, null, null, isModal, caption, hideOnLostFocus, showBorder, false)
            {
                // Applies the palette colors that ShowBlockFormatPopup's entries also use, so the
                // popup matches its items.
                _x________xx_xxx__x_xxxx = ___xx_xx_____x_x__x_x.________xx_xxxxxxx_x_xx;
                _xxxxxxx__xx______xx_xxx = ___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_;
                __x_x__x__xxx_xx_xxxxx__ = ___xx_xx_____x_x__x_x.________xx_xxxxxxx_x_xx;
                __xxxxxxx_xxx_____xx____ = ___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_;
            }
        }
    }
}
