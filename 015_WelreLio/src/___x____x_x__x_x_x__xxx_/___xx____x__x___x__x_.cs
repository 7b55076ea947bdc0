/*
 * Shows a list of rows in a rounded popup window placed against an anchor rectangle, with an
 * optional top widget and an optional header that is either a label or an editable text box. The
 * constructor builds the widget tree and registers the instance in a static list. The row-loading
 * method rebuilds one 22-pixel item per row, sizes and places the window, and shows it once.
 * Selection moves by keyboard through MoveSelection, which skips rows that cannot be selected,
 * scrolls with EnsureVisible and raises the item event. The static helpers send key movement to
 * whichever open instance has input focus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio._xx_xx_x__xx______x____x;
using System.Runtime.CompilerServices;

using System.Reflection;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;


using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;


using Newtonsoft.Json.Linq;




namespace WelreLio.___x____x_x__x_x_x__xxx_;






public class ___xx____x__x___x__x_ : RoundedPopupWindow
{
    /// <summary>
    /// The logger is created from a name produced by DecodeString at type initialisation.
    /// </summary>
    private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Log = _xx_x_x__xxx____x_x__.GetLogger(DecodeString("Sfp^QKXV\u0011\u0002('0\u0016\u0006\0Y2ìÿçÊÎØÀÀØ¶", "úØHêª^\u0086"));

    public const int __xxxxxxxxxxx_xx_x_xx_x = 16;



    /// <summary>
    /// When true, the height is capped by the screen's visible height rather than by the fixed
    /// limit, and the same value goes to the placement helper.
    /// </summary>
    protected bool _x_xxxx___x_xx___xxxx__x;
    private const int DefaultStep = 1;
    protected const float _xxxx_x___x__x______xxx_ = .5f;


    /// <summary>
    /// Anchor bounds from the constructor; they give the row width and are the reference rectangle
    /// for the window placement.
    /// </summary>
    protected Rectangle _____x_x_x_______xxx;
    WindowFrame
        ownerFrame;
    VBox mainBox;
    Canvas rootCanvas;
    protected bool shown;
    protected Canvas _x___xx__xx___x___x__x_x;
    protected ScrollView __x_x__x_x__x_xxxxx_xxx_;
    protected HBox __x___x____x__xx__x_____;
    protected Xwt.TextEntry ____xxx____x_x_x_x__;
    /// <summary>
    /// Height cap in pixels for the list area when the full-height flag is false; see the sizing
    /// method.
    /// </summary>
    protected int __xx_x_x_x___xxxx_x_x__x { get { return 300; } }
    /// <summary>
    /// Passed to the placement helper together with the anchor and the height.
    /// </summary>
    protected int __xxx___x_____xx__xxx__x { get { return 48; } }

    /// <summary>
    /// Seven colors, set either by ApplyTheme or by the palette defaults in the constructor, then
    /// copied into row items when rows are loaded.
    /// </summary>
    protected Color
        ___xxxx_x______xx_x__xxx,
        __xx_xx__x__xxx_x__xx__,
        __xxxxxx__x__x__x_xxxx,
        _x_x____xxxx_x_______x__,
        ____x_xxx_xx__x_xxxxxx__,
        __xx__x__xxxxx__xxx__x__,
        __xxxx_x__xx______x__x;

    string headerText;
    HBox headerBox;
    protected Widget _xxx__x__xx___x_x__xxx_x;
    readonly Widget ownerWidget;
    bool canCloseWindow;
    public Action _xx___xxxx__x___xxx_x_x;

    /// <summary>
    /// Text of the editable header. Reads return null when the header is not editable, and writes
    /// are ignored then. A write also calls EditBoxChanged directly, so subclasses react to text
    /// set in code.
    /// </summary>
    public string _xxxxx_xxxxx_x__xxx_xxx
    {
        get
        {
            if (____xxx____x_x_x_x__ == null) { return null; }
            return ____xxx____x_x_x_x__.Text;
        }
        set
        {
            if (____xxx____x_x_x_x__ != null)
            {
                ____xxx____x_x_x_x__.Text = value;
                EditBoxChanged();
            }
        }
    }


    /// <summary>
    /// Reverses the character scrambling on the literal strings. The seed is the sum of the first
    /// four key characters, and each character is XORed with (seed + 7·i) mod 255. For example, a
    /// seed of 100 XORs index 0 with 100 and index 1 with 107. The key needs at least four
    /// characters.
    /// </summary>
    static string DecodeString(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var buf = text.ToCharArray();
        for (var i = 0; i < buf.Length; ++i)
        {
            buf[i] = (char)(buf[i] ^ ((seed + (i * 7)) % 255));
        }
        return new string(buf);
    }


    /// <summary>
    /// Raised through the helper below for clicks, for Enter on the edit box and for keyboard
    /// moves, which pass a click count of 0.
    /// </summary>
    public event EventHandler<__xx_xxx_xx_xxx_x_xxxxx>
        __xx_xx__xx__x__xx_x____;

    /// <summary>
    /// Items keyed by their row index, from 0 up to the row count minus 1. MoveSelection and
    /// ListCount read this map, and it is cleared on every reload.
    /// </summary>
    protected readonly Dictionary<int, __x_x_xx__x_____xxxxx_x>
        ____x_x_x__xxxx___xx__ = new Dictionary<int, __x_x_xx__x_____xxxxx_x>();

    /// <summary>
    /// Every item that has been created is added here, and each item is given a reference to this
    /// same list.
    /// </summary>
    protected readonly List<__x_x_xx__x_____xxxxx_x>
        _x__xxx_xx___x__xx_xxx_x = new List<__x_x_xx__x_____xxxxx_x>();

    /// <summary>
    /// The current selection. The click delegate, MoveSelection and the method below that selects a
    /// given item set it, and a reload resets it to null.
    /// </summary>
    public __x_x_xx__x_____xxxxx_x __xx__x__xx__xxx___x_xxx
    {
        get;
        protected set;
    }

    /// <summary>
    /// Index of the selected item, or -1 when nothing is selected. The keyboard paging methods use
    /// the -1 case.
    /// </summary>
    public int ___x____x__xxx___xxx_x
    {
        get
        {
            try
            {
                return __xx__x__xx__xxx___x_xxx?._x_xxx_xx_x_x__xxx__x ?? -1;
            }
            catch (NullReferenceException)
            {
                return -1;
            }
        }
    }
    /// <summary>
    /// Number of rows that fit in the visible scroll area, less one. For example, a 300-pixel
    /// viewport gives floor(300/22) − 1 = 12, which is the page step for Page Up and Page Down.
    /// </summary>
    public int _x__xxx_____xx_x__x_xxx_ { get { return (int)(Math.Floor(__x_x__x_x__x_xxxxx_xxx_.VisibleRect.Height / 22.0) - 1); } }
    public override bool CanClose { get { return canCloseWindow; } }
    public virtual int ListCount { get { return ____x_x_x__xxxx___xx__.Count; } }
    public bool ___x__xx_xxxx__xxx_xxxxx { get { return ListCount > 0; } }

    /// <summary>
    /// Returns null for an index that has no item instead of throwing.
    /// </summary>
    public __x_x_xx__x_____xxxxx_x ____xxxx__x__x___xx_____(int index)
    {
        if (!____x_x_x__xxxx___xx__.ContainsKey(index))
        {
            return null;
        }
        return ____x_x_x__xxxx___xx__[index];
    }

    /// <summary>
    /// When set, MoveSelection also skips rows whose item flag is false.
    /// </summary>
    public bool __xxx__x_______xxx_xx_xx { get; set; }


    /// <summary>
    /// Clears the edit box and sets its placeholder. With flash, it fades the background from one
    /// palette color to another in 10 equal steps, one every 33 ms, which is about a third of a
    /// second. The per-channel step is computed once, and the timer stops after the tenth step
    /// because the callback returns false then.
    /// </summary>
    public void _xxxxx_____xx_xx___x__x_(string placeholder, bool flash)
    {
        ____xxx____x_x_x_x__.Text = "";
        ____xxx____x_x_x_x__.PlaceholderText = placeholder;
        if (flash)
        {
            var startColor = _x__xx__xx__xxxx_xx__x_.____xx__xx_xxxxx_xx_xx__;
            var endColor = _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_;

            var step = 0;
            var stepCount = 10;

            var redStep = (endColor.Red - startColor.Red) / stepCount;
            var greenStep = (endColor.Green - startColor.Green) / stepCount;
            var blueStep = (endColor.Blue - startColor.Blue) / stepCount;
            ____xxx____x_x_x_x__.BackgroundColor = startColor;

            _x_x_x__xxx__x___x_x_.TimeoutInvoke(33, delegate
                {
                    ++step;
                    ____xxx____x_x_x_x__.BackgroundColor = new Color(startColor.Red + (redStep * step), startColor.Green + (greenStep * step), startColor.Blue + (blueStep * step));
                    return step < stepCount;
                });

        }
    }

    /// <summary>
    /// Disabling the box also stops OnContentMadeVisible from giving it focus.
    /// </summary>
    public void _xx___x__xxxx___x_xxx__x()
    {
        ____xxx____x_x_x_x__.Sensitive = false;
    }

    /// <summary>
    /// Hook for subclasses. It is called on every edit-box change and when the text property is
    /// set.
    /// </summary>
    protected virtual void EditBoxChanged()
    {
    }


    /// <summary>
    /// True when the edit box has keyboard focus, or when the owner widget is of the checked type
    /// and its flag is set.
    /// </summary>
    bool HasInputFocus
    {
        get
        {
            if (____xxx____x_x_x_x__ != null && ____xxx____x_x_x_x__.HasKeyboardFocus)
            {
                return true;
            }
            if (ownerWidget is _xxxx_xx____x_xx__xx && (ownerWidget as _xxxx_xx____x_xx__xx)._xx_x_x___x_________x_x)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Reports whether any open instance currently holds input focus.
    /// </summary>
    public static bool __xx_x__x_x___x___x__x()
    {
        foreach (var view in openInstances)
        {
            if (view.HasInputFocus)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sends the movement to the first open instance with input focus and returns true. It returns
    /// false when no instance holds focus, so the caller can handle the key itself.
    /// </summary>
    public static bool _xx_xxxx_xxxxxxx_x_xx___(int delta)
    {
        foreach (var view in openInstances)
        {
            if (view.HasInputFocus)
            {
                view.MoveSelection(delta);
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Raises the item event only when there are subscribers.
    /// </summary>
    public void __x__xxx_xxxxx___xx_x_x_(__x_x_xx__x_____xxxxx_x item, int clickCount, bool flag)
    {
        if (__xx_xx__xx__x__xx_x____ != null)
        {
            __xx_xx__xx__x__xx_x____(this, new __xx_xxx_xx_xxx_x_xxxxx(item, clickCount, flag));
        }
    }



    /// <summary>
    /// Builds the layout: the optional top widget, then the header box, then an HBox that holds the
    /// scroll view over the row canvas. This stack sits inside a root canvas so that the sizing
    /// method can inset it by 5 pixels. The window can become key only when the header is editable.
    /// The instance is registered for the static focus helpers.
    /// </summary>
    public ___xx____x__x___x__x_(Widget owner, Rectangle anchorBounds, WindowFrame frame, __x_xx____x_xxx__xx_x_xx theme, Widget topWidget = null, bool editable = false, string header = null, bool canClose = true, bool verticalScroll = true, bool fullHeight = false)
        : base(owner)
    {
        ownerWidget = owner;
        _xxx__x__xx___x_x__xxx_x = topWidget;
        canCloseWindow = canClose;
        _____x_x_x_______xxx = anchorBounds;
        ownerFrame = frame;
        headerText = header;
        _x_xxxx___x_xx___xxxx__x = fullHeight;
        CanBecomeKey = editable;
        // Without a theme, all seven colors come from the fixed palette.
        if (theme != null)
        {
            ApplyTheme(theme);
        }
        else
        {


            ___xxxx_x______xx_x__xxx = _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x;
            __xx_xx__x__xxx_x__xx__ = _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_;
            __xxxxxx__x__x__x_xxxx = _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x;
            __xx__x__xxxxx__xxx__x__ = _x__xx__xx__xxxx_xx__x_._x__x_x_x_xxx___xx_x___;
            __xxxx_x__xx______x__x = _x__xx__xx__xxxx_xx__x_._x__x_x_x_xxx___xx_x___;
            _x_x____xxxx_x_______x__ = _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_;
            ____x_xxx_xx__x_xxxxxx__ = _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x;
        }
        _x___xx__xx___x___x__x_x = new Canvas { BackgroundColor = __xx_xx__x__xxx_x__xx__ };
        __x___x____x__xx__x_____ = new HBox { BackgroundColor = _x__xx__xx__xxxx_xx__x_.Separator };
        // The scroll view cannot take focus, and it always shows a vertical bar unless
        // verticalScroll is false. The width calculation takes that setting into account.
        __x_x__x_x__x_xxxxx_xxx_ = new _x_xx____xx_xx__xx_x_x__
        {
            BackgroundColor = __xx_xx__x__xxx_x__xx__,
            VerticalScrollPolicy = Xwt.ScrollPolicy.Always,
            HorizontalScrollPolicy = ScrollPolicy.Never,
            Content = _x___xx__xx___x___x__x_x,
            Margin = 1,
            CanGetFocus = false
        };
        if (!verticalScroll)
        {
            __x_x__x_x__x_xxxxx_xxx_.VerticalScrollPolicy = Xwt.ScrollPolicy.Never;
        }

        mainBox = new VBox();
        mainBox.Spacing = 0;


        if (topWidget != null)
        {
            mainBox.PackStart(topWidget, false);
        }
        // The header is built only when header text is given. The sizing method measures headerBox
        // whenever headerText is non-null.
        if (header != null)
        {
            headerBox = new HBox();
            headerBox.BackgroundColor = _x__xx__xx__xxxx_xx__x_._xxx_xxxx___xxx_x_xxxxx;
            headerBox.Margin = 1;
            headerBox.MarginBottom = 0;
            if (editable)
            {
                ____xxx____x_x_x_x__ = new _x_x_xxx_x_x_xx___x_x__();
                // Each text change sets the placeholder back to the header text, which undoes a
                // placeholder set by the flash method, and then calls the subclass hook.
                ____xxx____x_x_x_x__.Changed += (sender, e) =>
                {
                    ____xxx____x_x_x_x__.PlaceholderText = header;
                    EditBoxChanged();
                };
                ____xxx____x_x_x_x__.PlaceholderText = header;
                ____xxx____x_x_x_x__.BackgroundColor = _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_;
                headerBox.PackStart(____xxx____x_x_x_x__, true);
                mainBox.PackStart(headerBox, false);
                // Page Down and Page Up page through the list from inside the edit box. Enter runs
                // the selected item's click delegate after 100 ms with a click count of 1. When
                // nothing is selected, Enter runs the optional action instead.
                ____xxx____x_x_x_x__.KeyPressed += (sender, e) =>
                {
                    if (e.Key == Key.PageDown)
                    {
                        ___xx_xxx_xx_____x____();
                        return;
                    }
                    if (e.Key == Key.PageUp)
                    {
                        __xxx___xx_xxxx_xxx_x___();
                        return;
                    }
                    if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                    {
                        if (__xx__x__xx__xxx___x_xxx != null)
                        {
                            _x_x_x__xxx__x___x_x_.TimeoutInvoke(100, delegate { __xx__x__xx__xxx___x_xxx._xx_x_xxxx_x__x______xx_(__xx__x__xx__xxx___x_xxx, 1, false); return false; });
                            return;
                        }
                        _xx___xxxx__x___xxx_x_x?.Invoke();
                    }
                };
            }
            else
            {
                var headerLabel = new _x_x__xxxx_x_xx_xx_x____(header);
                headerBox.PackStart(headerLabel, true);
                mainBox.PackStart(headerBox, false);

            }
        }



        __x___x____x__xx__x_____.PackStart(__x_x__x_x__x_xxxxx_xxx_, true);
        mainBox.PackStart(__x___x____x__xx__x_____, true);

        rootCanvas = new Canvas();
        Content = rootCanvas;
        rootCanvas.AddChild(mainBox);

        // The instance stays in the static list until Dispose or the finalizer removes it.
        openInstances.Add(this);
    }
    /// <summary>
    /// Turns each theme value into a Color with the same helper. Several colors are read from the
    /// same nested theme groups.
    /// </summary>
    void ApplyTheme(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx theme)
    {
        ___xxxx_x______xx_x__xxx = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(theme.__xxxx__xx___xx__x__xx_x.__x_x_x_xxxx_____xxx____.___x____x_xxxxxx_x___);
        __xx_xx__x__xxx_x__xx__ = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(theme.__xxxx__xx___xx__x__xx_x.__x_x_x_xxxx_____xxx____._xx________x_x_x__x__x__);
        __xxxxxx__x__x__x_xxxx = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(theme.__xxxx__xx___xx__x__xx_x.__x_x_x_xxxx_____xxx____.__x___x_x_xxx___xxx___);
        __xx__x__xxxxx__xxx__x__ = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(theme._xx_x____xx__x__x___x___._xxxxxx_xxxxx_x_xxxxx_x.__x_x_x_xxxx_____xxx____.__x___x_xx___x__xxxx_x);
        __xxxx_x__xx______x__x = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(theme._xx_x____xx__x__x___x___._xxxxxx_xxxxx_x_xxxxx_x.__x_x_x_xxxx_____xxx____._xxxx_x__xxxx___xxx_____);
        _x_x____xxxx_x_______x__ = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(theme.__x_x__x_x_xxx_x_x_xx_x_._xxxx_x_xx_xx___xx_x_x);
        ____x_xxx_xx__x_xxxxxx__ = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(theme._xx_x____xx__x__x___x___._xxxxxx_xxxxx_x_xxxxx_x.__x_x_x_xxxx_____xxx____.__x___x_x_xxx___xxx___);
    }

    ~___xx____x__x___x__x_()
    {
        openInstances.Remove(this);
    }

    /// <summary>
    /// Removes the instance from the static list first, so the focus helpers stop routing keys to
    /// it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        openInstances.Remove(this);
        base.Dispose(disposing);
    }

    /// <summary>
    /// Gives focus to the edit box when the content appears, but only if it exists and is still
    /// enabled.
    /// </summary>
    protected override void OnContentMadeVisible()
    {
        if (____xxx____x_x_x_x__ != null && ____xxx____x_x_x_x__.Sensitive)
        {
            ____xxx____x_x_x_x__.SetFocus();
        }
    }

    /// <summary>
    /// Guards against showing the window twice. The row-loading method calls it after the first
    /// load only.
    /// </summary>
    protected void __x__x_x__xxx_x_____x_xx()
    {
        if (shown) { return; }
        base.Show();
        shown = true;
    }

    /// <summary>
    /// Sizes the window from its content. The height is the canvas height plus 2 plus the top
    /// widget's minimum height, less 2 when the list box is hidden, plus the header height and 1.
    /// For example, 5 rows with a 24-pixel header give 110 + 2 + 25 = 137, then min(137, 300) + 10
    /// = 147. Twenty rows give 440 + 2 + 25 = 467, which is capped to 310.
    /// </summary>
    protected void _x__x_xxx_xxxxx__x_____()
    {
        double
            height = _x___xx__xx___x___x__x_x.HeightRequest + 2
            +
            (_xxx__x__xx___x_x__xxx_x == null ? 0 : _xxx__x__xx___x_x__xxx_x.MinHeight);
        if (!__x___x____x__xx__x_____.Visible)
        {
            height -= 2;
        }
        if (headerText != null)
        {
            height += headerBox.Surface.GetPreferredSize(false).Height + 1;
        }
        if (!_x_xxxx___x_xx___xxxx__x)
        {
            height = System.Math.Min(height, __xx_x_x_x___xxxx_x_x__x) + 10;
        }
        else
        {
            // In full-height mode the 10-pixel margin is added before the cap, so the result never
            // exceeds the screen's visible height.
            height = System.Math.Min(height + 10, ownerFrame.Screen.VisibleBounds.Height);
        }

        ScreenBounds = __xx_x___xxxxxxxx_x_x_x.__x_xxxx__x_xxxx_xxxx_x(
            _____x_x_x_______xxx,
            height,
            __xxx___x_____xx__xxx__x,
            ownerFrame.Screen,
            _x_xxxx___x_xx___xxxx__x);



        // The inner stack is inset by 5 pixels on every side of the placed window.
        rootCanvas.SetChildBounds(mainBox, new Rectangle(5, 5, ScreenBounds.Width - 10, ScreenBounds.Height - 10));
    }

    /// <summary>
    /// Row width: anchor width − 10 − scroll-bar width − 2. The scroll bar counts as 0 on macOS or
    /// when vertical scrolling is off. For example, a 200-pixel anchor elsewhere gives 200 − 10 −
    /// 17 − 2 = 171.
    /// </summary>
    protected double ___x_xx_x__xxx_x__xx_x_x()
    {
        int scrollBarWidth = WelreLio.Common.ClientInfo.IsMacOS ? 0 : 17;
        return _____x_x_x_______xxx.Width - 10 - (__x_x__x_x__x_xxxxx_xxx_.VerticalScrollPolicy == Xwt.ScrollPolicy.Never ? 0 : scrollBarWidth) - 2;
    }

    /// <summary>
    /// Replaces all rows. It clears the canvas and the item map, drops the selection, builds one
    /// item per row by kind, stacks the items at 22-pixel intervals, then sizes the window and
    /// shows it if needed. An unknown row kind throws.
    /// </summary>
    public void __xxxx_x__xxxxx__xx__x__(List< _x_x_xx_x__xxx__xxx_x__ > rows)
    {
        _x_x_x_x_x_xxx_xx_____x._____x___x_xx_x__x_x__x_(_x___xx__xx___x___x__x_x);
        ____x_x_x__xxxx___xx__.Clear();
        __xx__x__xx__xxx___x_xxx = null;


        double w = ___x_xx_x__xxx_x__xx_x_x();

        int index = 0;
        foreach (_x_x_xx_x__xxx__xxx_x__ row in rows)
        {
            __x_x_xx__x_____xxxxx_x item = null;
            switch (row._x__x__x_xx__xxx__x__xx)
            {

                case __x_x____x_x___xx__xx_._x_xxx___xxxx___x_x__x_:
                    var entryEntity = new __xx_xxxxxxxxx_xxxx_xxxx { Name = row._xxxx_x_xx_x_xx__xxx__ };
                    ((__xxx__xx_xxxxxxxxx_____)entryEntity).Id = row._x_x_xxxx_xx_x_xx_x;
                    entryEntity.Kind = row._xx_x__xx_______x__x__x_;
                    // The second argument is true for the single-selection mode when the row's
                    // other field matches the checked value, and always true for the other mode
                    // checked here.
                    var entryItem = new _____xxxxxx_x_______x_
                        (row.__x_xxx___xx___xxx,
                         (row.__x_xxx___xx___xxx == __xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x && row._x__x_xxx___xx_x_x_x_xx == ___xx___xxxxxxxx_x_x_x.__xxxxxxxx_xx__xxxx__xx_) || row.__x_xxx___xx___xxx == __xx_xxx__x_xx__x__xxx.__xx_xxxx_x_____xx__xxx_,
                         row._x__x_xxx___xx_x_x_x_xx,
                         entryEntity,
                         __xxx__x_______xxx_xx_xx,
                         row.___xxxxx__xxx___x__xxx.HasValue ? row.___xxxxx__xxx___x__xxx.Value : 0,
                         null,
                         null)
                    {
                        _xx____x__x_x_x_xx_x_x__ = ___xxxx_x______xx_x__xxx,
                        BackgroundColor = _x_x____xxxx_x_______x__,
                        _xx_xxxxx__xxxxxxx__xxx = __xxxxxx__x__x__x_xxxx,
                        _xx__x_x_x__xxx_x_x__x__ = row.__x__xx_xxx_x_xx____xxx,
                        _x_x_______xxxxx__xxx_ = row.____xxxx_xx_x_x_xxx__x_
                    };
                    item = entryItem;
                    // Rows with this flag get the color at half alpha.
                    if (row.___xx_x_xx___xxx___x_x_)
                    {
                        Xwt.Drawing.Color dimmedColor = item._xx____x__x_x_x_xx_x_x__;
                        dimmedColor.Alpha = 0.5;
                        item._xx____x__x_x_x_xx_x_x__ = dimmedColor;
                    }
                    // The icon source is chosen in order: an explicit image path first, then the
                    // other field when the helper accepts it, then a non-empty value loaded by
                    // name. Load failures are logged with the row id, text and path, and the row
                    // is still added.
                    if (row._xxx_xx__xxxx______xx_x_ != null)
                    {
                        try
                        {
                            // A path with this prefix is loaded from the resources of the assembly
                            // that contains the entity type.
                            if (row._xxx_xx__xxxx______xx_x_.StartsWith(DecodeString("ÍÈÂìÇÝª¤ÿ\u009B°\u0094\u0088Ú", "")))
                            {
                                entryItem.__xxx_x_x_x_____xx_xxxx = _xxxxx_____x_xxxx___x.Images._xxx_xxx_xx_x_x_xxxx_xx(typeof(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx).Assembly, row._xxx_xx__xxxx______xx_x_).WithBoxSize(12);
                            }
                            else if (row._x__xx_xxx_xxx_xxx_xx)
                            {
                                entryItem.__xxx_x_x_x_____xx_xxxx = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(row._xxx_xx__xxxx______xx_x_, true).WithBoxSize(12);
                            }
                            else
                            {
                                entryItem.__xxx_x_x_x_____xx_xxxx = _xxxxx_____x_xxxx___x.Images._xxx_xxx_xx_x_x_xxxx_xx(row._xxx_xx__xxxx______xx_x_).WithBoxSize(12);
                            }
                        }
                        catch (Exception ex) { Log.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("sE'.\"-\t\u0008\0U\u000Bëãýý¿ÒßÍÒ¬®ð£±Å\u0080\u009C\u009Bf)brmJYAY$h&52\nER-èèûòô×\u008Aøü\u009Fûí¯ë\u009FÅÐ£\u0096ixssV\t~VS lnzC\u0013^\u000B_¨«ÛúÏÉ\u008EåÝ·¢ñåÿÄ\u0096Æ\u0086!0\u001Bc,[", "°çó©¸"), row._x_x_xxxx_xx_x_xx_x, row.__x__xx_xxx_x_xx____xxx, row._xxx_xx__xxxx______xx_x_, ex)); }
                    }
                    else if (_x_x_x__xxx__x___x_x_.____xx_xxx_x________x_x(row.___x_xx_xxxxx_xx__x_))
                    {
                        try
                        {
                            entryItem.__xxx_x_x_x_____xx_xxxx = _xxxxx_____x_xxxx___x.Images._x_xxxxx_x__xx__x_x___(row.___x_xx_xxxxx_xx__x_, 200000).WithBoxSize(12);
                        }
                        catch (Exception ex) { Log.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("WaCB^AU,$q/7\u000F\u0001\u0011[öûéþðÂ\u008CÇÕá¤\u00A0·¹Ä\u0098\u0097\u0098skg6oAXGU4g:=3\u0016\r\u0019\u000C_ïîûõ\u008C\u0089äßÑ°«»®Á¡«ÖÀ%w#g\r\u0008{^R1,:-@)\u000F\u0018\u0019£·±ºä\u0097Ð\u0096\u0097â\u0080³¸°Å¼\u0092\u008Ej)-7<^\u001EN\u0018{B4e ", ""), row._x_x_xxxx_xx_x_xx_x, row.__x__xx_xxx_x_xx____xxx, row.___x_xx_xxxxx_xx__x_, ex)); }
                    }
                    else if (!string.IsNullOrEmpty(row.___x_xx_xxxxx_xx__x_))
                    {
                        entryItem.__xxx_x_x_x_____xx_xxxx = _xxxxx_____x_xxxx___x.Images._xx_xx_xx___xxxxxx_xx(row.___x_xx_xxxxx_xx__x_, 12);
                    }
                    if (row.___xx_xxx__x__x_x__xxxx)
                    {
                        entryItem.Selected = true;
                    }
                    item.__x_xxx_x__x_x_xxxx__xxx = __xx_xx__x__xxx_x__xx__;
                    break;
                case __x_x____x_x___xx__xx_._x__xxxxx___xx___x___x:
                    var tagEntity = new __x_xxxx__x_xx_x_xx___x { Name = row._xxxx_x_xx_x_xx__xxx__ };
                    ((__xxx__xx_xxxxxxxxx_____)tagEntity).Id = row._x_x_xxxx_xx_x_xx_x;
                    var tagItem = new __x_xx___x____xx__xx_xxx
                        (row.__xxx_xxx__x__x_x___x__,
                            row._x__x_xxx___xx_x_x_x_xx,
                            __xx_xx__x__xxx_x__xx__,
                            tagEntity)
                    {
                        _xx__x_x_x__xxx_x_x__x__ = row.__x__xx_xxx_x_xx____xxx,
                        _xx____x__x_x_x_xx_x_x__ = ___xxxx_x______xx_x__xxx,
                        BackgroundColor = _x_x____xxxx_x_______x__
                    };
                    item = tagItem;
                    if (row.___xx_xxx__x__x_x__xxxx)
                    {
                        tagItem.Selected = true;
                    }
                    break;
                case __x_x____x_x___xx__xx_._xxxx_xxx_x_xx_____xx__x:
                    item = new ___x_xxx__x_xxxx_xxxxxxx
                        (row.__x__xx_xxx_x_xx____xxx,
                         row.__xxx_xxx__x__x_x___x__,
                         __xx_xx__x__xxx_x__xx__)
                    {
                        _xx____x__x_x_x_xx_x_x__ = ___xxxx_x______xx_x__xxx,
                        BackgroundColor = _x_x____xxxx_x_______x__
                    };
                    break;
                case __x_x____x_x___xx__xx_.___x___xxxx__x___xxxx_xx:
                    // This kind sets both state colors to its own background and is excluded from
                    // the per-item colors below. MoveSelection always skips it.
                    item = new ___x____xx_x_x_xxx___xxx(row._xxxx_x_xx_x_xx__xxx__);
                    item._x_xx__x_x__xxx_xxx_xxx = item._xxx_x_xxx_xx____x_xx = item.BackgroundColor;
                    break;
                case __x_x____x_x___xx__xx_.__xx____x_xx_xxx_xx_____:
                    item = new _x__xx___x_xx___x______(row._xxxx_x_xx_x_xx__xxx__, row._x__x_xxx___xx_x_x_x_xx);
                    break;
                case __x_x____x_x___xx__xx_._____xx__x__x___x_x__x_x:
                    item = new _xxxx_x_x__xx_____xx_x_x();
                    break;
                default:
                    throw new Exception(DecodeString("", "n%`×Ñ¥Ë\nÄ") + string.Format("{0}", row._x__x__x_xx__xxx__x__xx));
            }
            // Every item is 22 pixels high. EnsureVisible, the page-size property and the canvas
            // height all rely on this value.
            item.HeightRequest = 22;
            item._x_xxx_xx_x_x__xxx__x = index;
            if (row._x__x__x_xx__xxx__x__xx != __x_x____x_x___xx__xx_.___x___xxxx__x___xxxx_xx)
            {
                item._xxx_x_xxx_xx____x_xx = __xx__x__xxxxx__xxx__x__;
                item._x_xx__x_x__xxx_xxx_xxx = __xxxx_x__xx______x__x;
            }
            // Optional per-row colors override the defaults set above.
            if (row.__x_x____xx___x__xx_x.HasValue)
            {
                item._xx____x__x_x_x_xx_x_x__ = row.__x_x____xx___x__xx_x.Value;
            }
            if (row.___xxx__x__x__x_x_x____x.HasValue)
            {
                item.__x_xxx_x__x_x_xxxx__xxx = row.___xxx__x__x__x_x_x____x.Value;
            }
            if (row._xx_x_x____x_xx__x_xxxx.HasValue)
            {
                item._xx_xxxxx__xxxxxxx__xxx = row._xx_x_x____x_xx__x_xxxx.Value;
            }
            // On click, an item in the single mode becomes the only selected item and the stored
            // selection. An item in the toggle mode flips its own Selected. In every case the
            // event is raised with the given click count.
            item._xx_x_xxxx_x__x______xx_ = delegate (__x_x_xx__x_____xxxxx_x clickedItem, int clickCount, bool flag)
            {
                if (clickedItem._x_____xx_x_xxx___xx__x_ == __xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x)
                {
                    clickedItem.Selected = true;
                    if (__xx__x__xx__xxx___x_xxx != null) __xx__x__xx__xxx___x_xxx.Selected = false;
                    __xx__x__xx__xxx___x_xxx = clickedItem;
                }
                else if (clickedItem._x_____xx_x_xxx___xx__x_ == __xx_xxx__x_xx__x__xxx.___x_x_xx_xxxxx_xx_xxx_x)
                {
                    clickedItem.Selected = !clickedItem.Selected;
                }
                __x__xxx_xxxxx___xx_x_x_(clickedItem, clickCount, flag);
            };

            item._xx__x__xx_x_x_____x___();
            ____x_x_x__xxxx___xx__.Add(index,
                item);
            _x__xxx_xx___x__xx_xxx_x.Add(item);
            item.___x___xxx_x_x__x_xx = _x__xxx_xx___x__xx_xxx_x;

            // Items are placed by index, so item n covers y from 22n to 22n + 22.
            _x___xx__xx___x___x__x_x.AddChild(item, new Rectangle(0, index * 22, w, 22));

            index++;
            // For rows of this kind, loading stops once the index passes 200. When every row has
            // this kind, rows 0 to 200 are added, which is 201 items.
            if (row._xx_x__xx_______x__x__x_ == _xxx_xxxxxx_x__xx_x_x_x.___xx_xxx__x_x_x__)
            {
                if (index > 200)
                {
                    break;
                }
            }
        }
        // The canvas height follows the item count, and the sizing call reads it next.
        _x___xx__xx___x___x__x_x.MinHeight = _x___xx__xx___x___x__x_x.HeightRequest = index * 22;
        _x__x_xxx_xxxxx__x_____();
        if (!shown) __x__x_x__xxx_x_____x_xx();
    }




    /// <summary>
    /// Moves by minus the current index, which reaches index 0. With no selection the target is 1,
    /// which is then skipped backward, or clamped when there is only one row.
    /// </summary>
    public void _x_____x_x_xxx__x_xx()
    {
        MoveSelection(-___x____x__xxx___xxx_x);
    }



    public void _xx_xxxx_xx_xx_x___x_xxx()
    {
        MoveSelection(+1);
    }

    public void ___xxxxx_____x_x_x_xx__()
    {
        MoveSelection(-1);
    }

    /// <summary>
    /// With no selection the index is -1, so one more step is added and the selection lands on the
    /// page-size index. For example, 12 rows per page gives -1 + 13 = 12.
    /// </summary>
    public void ___xx_xxx_xx_____x____()
    {
        int delta = _x__xxx_____xx_x__x_xxx_;
        if (___x____x__xxx___xxx_x == -1)
        {
            delta++;
        }
        MoveSelection(delta);
    }

    public void __xxx___xx_xxxx_xxx_x___()
    {
        MoveSelection(_x__xxx_____xx_x__x_xxx_ * -1);
    }

    /// <summary>
    /// Sets the selection and raises the event with a click count of 0 without calling
    /// MoveSelection, so the view does not scroll.
    /// </summary>
    public void _x_xx__xx_xx_______x(__x_x_xx__x_____xxxxx_x item)
    {
        __xx__x__xx__xxx___x_xxx = item;
        item.__x___x_xx___xx_x_x_xxxx = true;
        __x__xxx_xxxxx___xx_x_x_(item, 0, false);
    }
    /// <summary>
    /// Works on a copy of the item map. The target is clamped to the range from 0 to ListCount − 1,
    /// and an empty list gives -1, which is logged and ignored. Rows that cannot be selected are
    /// skipped in the direction of travel, and the direction turns forward at index 0. Running past
    /// either end leaves the selection unchanged. Moving onto the item that is already selected
    /// raises nothing.
    /// </summary>
    void MoveSelection(int delta)
    {
        try
        {
            var items = new Dictionary<int, __x_x_xx__x_____xxxxx_x>(____x_x_x__xxxx___xx__);
            int target = ___x____x__xxx___xxx_x + delta;
            target = System.Math.Max(0, target);
            target = System.Math.Min(ListCount - 1, target);
            if (!items.ContainsKey(target) || items[target] == null)
            {

                Log._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("\u0080¢°¶¸\u0083«\u009B\u0098vy1qkC@G\u001B& 4w0\n\u0018S\u0019îæû÷ôÊ\u008BÙÜ¹ç", "Ö\u008417[z\u0086") + string.Format("{0}", target) + DecodeString("", "O²p+ýÊ\u007F\u0017")));




                return;
            }

            while ((__xxx__x_______xxx_xx_xx && !items[target].__xxxx_x__x___x_xx__xx__)
                ||
                (items[target] is ___x____xx_x_x_xxx___xxx))
            {
                if (target == 0)
                {
                    delta = 1;
                }
                if (delta > 0)
                {
                    target++;
                }
                else
                {
                    target--;
                }
                if (target < 0 || target >= ListCount) { return; }
            }

            if (target == ___x____x__xxx___xxx_x && (__xx__x__xx__xxx___x_xxx == items[target]))
            {
                return;
            }



            // The previous item loses both its flag and Selected, so only one item stays marked
            // after a keyboard move.
            if (__xx__x__xx__xxx___x_xxx != null)
            {
                __xx__x__xx__xxx___x_xxx.__x___x_xx___xx_x_x_xxxx = false;
                __xx__x__xx__xxx___x_xxx.Selected = false;
            }
            var newSelection = items[target];

            newSelection.__x___x_xx___xx_x_x_xxxx = true;
            __xx__x__xx__xxx___x_xxx = newSelection;

            EnsureVisible(newSelection);

            __x__xxx_xxxxx___xx_x_x_(newSelection, 0, false);
        }
        catch (Exception ex) { Log._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("ÁèøòÖÂÜÞà¢¶¶¹\u0093\u009E\u0098\u0097n'j`nJDV\u0018|.,:<\u0007/\u001F\u0014\u000Bö¶³", "") + string.Format("{0}", ex))); }
    }

    /// <summary>
    /// Scrolls only as far as needed. A row below the viewport is aligned to the bottom edge, and a
    /// row above it is aligned to the top edge. For example, with the view at 0 and 220 pixels
    /// high, index 10 (y = 220) scrolls to 220 + 22 − 220 = 22. A zero-height viewport has not been
    /// laid out yet, so nothing happens.
    /// </summary>
    void EnsureVisible(__x_x_xx__x_____xxxxx_x item)
    {
        double
            rowHeight = 22,
            y = rowHeight * item._x_xxx_xx_x_x__xxx__x;

        var visibleRect = __x_x__x_x__x_xxxxx_xxx_.VisibleRect;
        if (visibleRect.Height == 0)
        {
            return;
        }
        if (visibleRect.Y + visibleRect.Height < y + rowHeight)
        {
            __x_x__x_x__x_xxxxx_xxx_.ScrollToPoint(new Point(0, y + 22 - visibleRect.Height));
            return;
        }
        if (visibleRect.Y > y)
        {
            __x_x__x_x__x_xxxxx_xxx_.ScrollToPoint(new Point(0, y));
        }
    }

    /// <summary>
    /// Static registry of live instances shared by all windows. The constructor adds to it, Dispose
    /// and the finalizer remove from it, and the static focus helpers read it.
    /// </summary>
    static List<___xx____x__x___x__x_> openInstances = new List<___xx____x__x___x__x_>();
}
