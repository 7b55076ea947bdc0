/*
 * Sits between a host view and a text engine: it forwards many calls to the engine, and itself
 * handles folding, moving the caret off hidden lines, post-processing of grouped edits, tracking
 * of the highlighted block, and a cache of canvas tiles. The engine is created on the first call
 * to _____xx___x_xxxxx___x. Before that call, any member that uses the engine without a null check
 * throws NullReferenceException. Redraw is driven by view callbacks. A change stamp and two
 * timestamps decide when _x_x_xxxxxx_x_x___xx__xx sends a new content height to the view. Tile
 * positions are worked out again from the visible rectangle on each repaint. A settings rebuild
 * replaces the state, the style and the per-block-type maps. A static event starts either a plain
 * engine refresh or that full rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using SkiaSharp;

namespace Ixlerio._x___x_x____x___x____x__;

/// <summary>
/// Subclasses change behavior through the protected virtual hooks, several of which are empty here.
/// They can also override __xx_xxxx_x_xxx_x_x_x_x_ so that a different engine object receives the
/// forwarded calls.
/// </summary>
public class __x_xx_xxxxxxxx_xxxxxxx : IIxlerioOrganizer
{
    /// <summary>
    /// Shared by all instances. Only _____xxxxx_xx_x__x_x_ uses it, to log inputs it cannot
    /// resolve.
    /// </summary>
    private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger _logger =
        WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(
            Unscramble("¼\u009B|l:MKLG\u0019m,!#6\u0004#\n\u000C\u001CËùõøÎÎÔÐÎ", ""));

    /// <summary>
    /// Stays null until ____x_x__x_x___xx_x_____ runs. Most code reaches the engine through the
    /// virtual __xx_xxxx_x_xxx_x_x_x_x_ instead. The exception is _xxx___x___xxxx__xxx__x_, which
    /// reads this field directly.
    /// </summary>
    private _xxxxxxx__xxx_x_x_xx_xx _engine;

    /// <summary>
    /// Kept here as well as on the engine. A handler assigned before the engine exists is then
    /// copied into it when the engine is created.
    /// </summary>
    private __xx_____xx__xx_xx__xx_ _engineHandler;

    /// <summary>
    /// Built in the constructor over the document and the view. It keeps the fold state of each
    /// line, and this class both queries it and asks it to fold or unfold lines.
    /// </summary>
    private Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_x_x___xxx_x___x_ _foldingManager;

    /// <summary>
    /// Set once in the constructor. View-thread dispatch, tile creation and placement, scrolling
    /// and height updates all go through it.
    /// </summary>
    protected IIxlerioWrapperView _xxxx_x_xx_xx_xxx_x___x_;

    /// <summary>
    /// Width from the last size call. It is multiplied by the view scale to get the content width,
    /// and it is also the width of every tile rectangle.
    /// </summary>
    protected int ___xxxx_x_xx_x_xxxxxxx;

    /// <summary>
    /// Height from the last size call.
    /// </summary>
    protected int _xx___xxxx_x__xx_x_x____;

    /// <summary>
    /// Content height recorded at the last refresh. The view-event handler compares the engine's
    /// current height with it to decide whether to reset the refresh timestamp.
    /// </summary>
    private float _lastContentHeight;

    private bool _optionFlag;

    private bool _viewModeFlag;

    /// <summary>
    /// The constructor creates this document and passes the same instance to the folding manager.
    /// The setter is protected, so a subclass can replace it, but the folding manager keeps the
    /// instance it was given.
    /// </summary>
    public Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_ __x___garvabex_x
    {
        get;
        protected set;
    }

    /// <summary>
    /// Last stamp passed to _x_x_x_xxxx_x_x_x_xx_xx. A different stamp marks the content as changed
    /// until the next refresh reads and clears that flag.
    /// </summary>
    private int _lastChangeStamp;

    public ___x___xxx_____x__x_____ _xx____x_x____x___x_xxxx => __x__x_____xx_xxx__x____;

    /// <summary>
    /// Virtual, so a subclass can send every engine call elsewhere. _xx_xxx_xxx_x____xxx_xx_ below
    /// defaults to this same value, which gives two override points for the same object.
    /// </summary>
    protected virtual _xxxxxxx__xxx_x_x_xx_xx __xx_xxxx_x_xxx_x_x_x_x_ => _engine;

    protected virtual _xxxxxxx__xxx_x_x_xx_xx _xx_xxx_xxx_x____xxx_xx_ => __xx_xxxx_x_xxx_x_x_x_x_;

    /// <summary>
    /// One-shot flag. When it is true, the next _xx____xxx__x__x__x__ call clears it and does
    /// nothing else, so one change-driven engine update and repaint is skipped.
    /// </summary>
    public bool __x_x__x_xx_xx_x_ { get; set; }

    public __xx_____xx__xx_xx__xx_ _x__xx__x__xxxx_xx_xxx_
    {
        get { return _engineHandler; }
        set
        {
            // The check is by reference, so assigning the same handler again does not touch the
            // engine.
            if (value != _engineHandler)
            {
                _engineHandler = value;
                // With no engine yet, the handler is only stored here; ____x_x__x_x___xx_x_____
                // copies it into the engine when it is created.
                if (__xx_xxxx_x_xxx_x_x_x_x_ != null)
                {
                    __xx_xxxx_x_xxx_x_x_x_x_.___x___xx_xx____x_x_x = _engineHandler;
                }
            }
        }
    }

    /// <summary>
    /// Asks the view for the checker on every read instead of caching it.
    /// </summary>
    public PlatformSpellChecker _xxxx__xx_x__xxx_xxx__x => _xxxx_x_xx_xx_xxx_x___x_._xxxxx___xxx_xxx_x_x_xxx();

    public event EventHandler<_xxx__xxx_x__xxxxx___xx> __x__x_x__xx__xxxxx_x_x_;

    public event EventHandler _x_xx__xx__x___x_xx__;

    public event EventHandler _x_xx_xx_____x___xxxx___;

    public event EventHandler<_xx_x_xxxxx____x_xx_x> _____x_x_xx_x_x_xx_x_x_;

    public event EventHandler<_x______x__x_xx_x___xx_x> _xxx__xxxxxxxx__xxxxx_;

    public event EventHandler<_x_xxxx_______x___x_xxx> _xx_xxxx_xx__x_xx_xxx__;

    public Ixlerio._x_x_xx__x__x_xxxxx___._x__x___x____x_____x_xxx __xx_xxx__xx___xx_xx_x { get; set; }

    protected bool _xx_xxx__x_x__x___x_xxx_ { get; set; }

    /// <summary>
    /// -1 means no block is highlighted. SetHighlightedIndex and ClearHighlightedIndex repaint only
    /// when this value actually changes.
    /// </summary>
    private int _highlightedIndex = -1;

    /// <summary>
    /// Replaced with a new object on every settings rebuild, so anyone holding the old instance
    /// keeps reading the old values.
    /// </summary>
    protected ___x___xxx_____x__x_____ __x__x_____xx_xxx__x____ = new ___x___xxx_____x__x_____();

    /// <summary>
    /// Tile cache keyed by each tile's top edge in view units. Keys are multiples of the tile
    /// height computed in _x_x__xx__xx__xx_______.
    /// </summary>
    private Dictionary<int, IIxlerioCanvasView> _canvasTiles = new Dictionary<int, IIxlerioCanvasView>();

    private float _spacing = _x_x_____xx__xx_x____x_x._x_x____xx_xxxx_x_xx_xxx;

    /// <summary>
    /// DateTime.MinValue means no refresh has happened yet. That lets the first change refresh at
    /// once, without the 100 ms wait in the view-event handler.
    /// </summary>
    private DateTime _lastRefreshTime = DateTime.MinValue;

    /// <summary>
    /// Both maps are replaced by the settings' own dictionaries on each rebuild. Lookups for
    /// missing block types fall back to None and Default.
    /// </summary>
    private Dictionary<ParagraphBlockType, _xx____xx_x_x__xxxx____> _blockStyles =
        new Dictionary<ParagraphBlockType, _xx____xx_x_x__xxxx____>();

    private Dictionary<ParagraphBlockType, __xxxx____x_xxx____x> _blockColors =
        new Dictionary<ParagraphBlockType, __xxxx____x_xxx____x>();

    public _x__xx_x__xxxx_x__xxx___ ___x__x______x__xx__x_x_ { get; private set; } = new _x__xx_x__xxxx_x__xxx___();

    public string ___x_x_xx__xx__x_____xxx { get; set; } = _x_x_____xx__xx_x____x_x._xx_xxx__xx_x_x__x_xx_x_;

    public bool __x___xxx___x________xx_ { get; set; } = true;

    /// <summary>
    /// __x_xx_x_x_xx__xxx___x inserts these four texts. It may overwrite all four with other texts,
    /// and that change stays for the rest of this instance's life.
    /// </summary>
    private string _firstOpenText = Unscramble("\u2073", " õø\\\u0095°H5¨ç½");

    private string _secondOpenText = Unscramble("ₖ", ";1JÓf\u0084\u0081n");

    private string _firstCloseText = Unscramble("‖", "\u0087\u0011j\u000CH\"µ");

    private string _secondCloseText = Unscramble("⁛", "2\u00101Òpóù\u008FÍgÆº");

    /// <summary>
    /// The order of steps matters. The document must exist before the folding manager that wraps
    /// it. The style setter runs while the engine is still null, so it only stores the default
    /// style and calls the style hook.
    /// </summary>
    public __x_xx_xxxxxxxx_xxxxxxx(IIxlerioWrapperView ____xxxx__xxx_x__xx_x__)
    {
        __x___garvabex_x = new Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_(
            Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___._x__x_x____xx__x_x___x_x, false);
        _foldingManager = new Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_x_x___xxx_x___x_(__x___garvabex_x, ____xxxx__xxx_x__xx_x__);
        _xxxx_x_xx_xx_xxx_x___x_ = ____xxxx__xxx_x__xx_x__;
        // Same default as the null branch of the style setter.
        ___x___xxxxx____xx_x_xx_ = new ___x___xx____xxx_x__xx_x(
            Ixlerio.__x_x_____x__xx__x__x_xx._xx___x_____xx___xx__xx._xxx__x_xxx___x_xx____x_.______xxxx_xx___xx_x__xx,
            _xx_____x_x__x_x_xxx___x._x_x_x___x_xx_xx__x_x__);
        __xx_xxx__xx___xx_xx_x = new Ixlerio._x_x_xx__x__x_xxxxx___._x__x___x____x_____x_xxx(this);
        // Adds two view handlers; the finalizer removes the same two.
        SubscribeViewEvents();
        // Static event. When the flag in its arguments is set, only the engine refresh runs;
        // otherwise the full settings rebuild runs. The lambda captures this instance.
        Ixlerio.__x_x_____x__xx__x__x_xx._x_x_xx__xxx__x___x_.__x__x_x____x_xxxxx__._____xx____xxxxx_xxxxx__ +=
            (sender, args) =>
            {
                if (args._x__xx_____xxx__xxx_x_x_)
                {
                    _x___x__xx____xx_xx___x_();
                    return;
                }

                _x__x__xx__xx_xx_xxx_x_();
            };
    }

    private void SubscribeViewEvents()
    {
        _xxxx_x_xx_xx_xxx_x___x_._xx_xx_x_xxxx__x__xx__(___x_xxxx__xx_x_xx____x);
        _xxxx_x_xx_xx_xxx_x___x_._xx_xx_x_xxxx__x__xx__(___xxxxx_xx_xx__xx____);
    }

    /// <summary>
    /// Runs when the object is collected and detaches the two handlers that SubscribeViewEvents
    /// added to the view.
    /// </summary>
    ~__x_xx_xxxxxxxx_xxxxxxx()
    {
        _xxxx_x_xx_xx_xxx_x___x_._xx_xx__x___x___xxx_x___(___x_xxxx__xx_x_xx____x);
        _xxxx_x_xx_xx_xxx_x___x_._xx_xx__x___x___xxx_x___(___xxxxx_xx_xx__xx____);
    }

    /// <summary>
    /// XORs each character with a mask built from the key. Because XOR undoes itself, running the
    /// routine twice with the same key gives back the input, and the output has the same length as
    /// the text.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        // Only the first four key characters count. Their sum is cast to char, so it wraps modulo
        // 65536.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // The mask for position i is (seed + 7i) mod 255, so it lies between 0 and 254. For
            // example, a seed of 300 gives masks 45, 52 and 59 for positions 0, 1 and 2. The mask
            // has at most eight bits, so it only changes the low byte of each character.
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }

        return new string(chars);
    }

    /// <summary>
    /// The value lives on the engine, so reading it before the engine exists throws.
    /// </summary>
    public int _x_xxx__xx__xxxx____x_x
    {
        get
        {
            return __xx_xxxx_x_xxx_x_x_x_x_.__x_xxx_x___xx___x__xx_;
        }
        set
        {
            // The value is clamped between the min and max constants before the comparison, so a
            // value above the maximum is stored as the maximum. If the clamped value equals the
            // current one, neither the engine write nor the hook runs.
            value = Math.Max(_xx_____x_x__x_x_xxx___x._____xxxxxxx_x_xxxxxx__x,
                Math.Min(value, _xx_____x_x__x_x_xxx___x._xx___xxxxx__x_xxxxx__));
            if (_x_xxx__xx__xxxx____x_x != value)
            {
                __xx_xxxx_x_xxx_x_x_x_x_.__x_xxx_x___xx___x__xx_ = value;
                _x_xx_xxx___x_xx_xx__(value);
            }
        }
    }

    public float _xx_xxxxx____x_____x_xxx
    {
        get
        {
            return _spacing;
        }
        set
        {
            if (_spacing != value)
            {
                _spacing = value;
                // Null-conditional: before the engine exists the new spacing is only stored.
                __xx_xxxx_x_xxx_x_x_x_x_?.__xxx_xx_x_x_xx_x_x___x_();
            }
        }
    }

    /// <summary>
    /// Forwards the four ints to the engine, then repaints the tiles through
    /// _x______xxx___xxxxxxx___.
    /// </summary>
    public virtual void __x__x_xx_xxxxxxx______x(int _x__xxxx__xx__xx__xx__x_, int _x_xxxx_x_x____x___x_xx,
        int _x_x___xx_xxx_xxxxx__x, int _________xx_x_x_xxxx__xx)
    {
        __xx_xxxx_x_xxx_x_x_x_x_._____xxxxx_x__xxxxxxx(_x__xxxx__xx__xx__xx__x_, _x_xxxx_x_x____x___x_xx, _x_x___xx_xxx_xxxxx__x,
            _________xx_x_x_xxxx__xx);
        _x______xxx___xxxxxxx___();
    }

    /// <summary>
    /// Derived from the clamped int property as value × 14.5 / 100. For example, 200 reads back as
    /// 29.0. Writing 30 stores round(30 × 100 / 14.5) = round(206.9) = 207, which then goes through
    /// the int setter's clamp. So reading back may not return exactly what was written. Math.Round
    /// rounds halves to the even neighbor.
    /// </summary>
    public float _xx_x____xx___xxx___xx__
    {
        get { return _x_xxx__xx__xxxx____x_x * 14.5f / 100f; }
        set { _x_xxx__xx__xxxx____x_x = (int)Math.Round((double)(value * 100f / 14.5f)); }
    }

    protected virtual void _x_xx_xxx___x_xx_xx__(int value)
    {
    }

    /// <summary>
    /// The active flag and a pending marker. The setter below sets the marker when it has to defer
    /// ApplyActiveState.
    /// </summary>
    private bool _isActive;

    private bool _activationPending;

    public bool _xxxxx____xx_xx_xxxx__x_
    {
        get { return _isActive; }
        set
        {
            if (_isActive != value)
            {
                _isActive = value;
                // Only activation is deferred, and only while the view flag is true.
                // ______x_x_xx______x_xx_x_ applies it after its next engine call. Deactivation,
                // or activation while the flag is false, is applied right away.
                if (_xxxx_x_xx_xx_xxx_x___x_.__x___xx___x_x_xxx___ && _isActive)
                {
                    _activationPending = true;
                }
                else
                {
                    ApplyActiveState();
                }

                // Runs on every change, deferred or not.
                __xx_xxxx_x_xxx_x_x_x_x_._x_x__x_x___xx___xx_x();
            }
        }
    }

    /// <summary>
    /// Carries out an active-state change: it updates the mode flag when the global option asks for
    /// it, updates the highlight, raises one of two events, and repaints.
    /// </summary>
    private void ApplyActiveState()
    {
        // With the global option on, becoming active turns the mode property off and becoming
        // inactive turns it on. That setter also moves the caret off hidden lines and may call the
        // document.
        if (_x_x_____xx__xx_x____x_x._x__xxx____xxxxx__xx___x)
        {
            _xxx___x_xxxx_x__x__x_x_ = !_isActive;
        }

        // Active: recompute the highlight, then raise the first event. Inactive: clear the
        // highlight, then raise the second event. Both branches end with a tile repaint.
        if (_isActive)
        {
            UpdateHighlightedBlock();
            this._x_xx__xx__x___x_xx__?.Invoke(this, EventArgs.Empty);
        }
        else
        {
            ClearHighlightedIndex();
            this._x_xx_xx_____x___xxxx___?.Invoke(this, EventArgs.Empty);
        }

        _x______xxx___xxxxxxx___();
    }

    private bool _decorationsEnabled;

    /// <summary>
    /// No change check here, so every write reaches the engine and the hook, even when the value is
    /// the same.
    /// </summary>
    public bool _x__xx_xxx_x___xx_xxxx_
    {
        get { return __xx_xxxx_x_xxx_x_x_x_x_.__xxxxx_xx_xxxxx____x_x; }
        set
        {
            __xx_xxxx_x_xxx_x_x_x_x_.__xxxxx_xx_xxxxx____x_x = value;
            ___x___x__x__x___x_____(value);
        }
    }

    private ___x___xx____xxx_x__xx_x _style;

    public ___x___xx____xxx_x__xx_x ___x___xxxxx____xx_x_xx_
    {
        get { return _style; }
        set
        {
            // A null value resets to a newly built default instead of storing null. The
            // constructor runs this setter, so the getter never returns null.
            if (value == null)
            {
                _style = new ___x___xx____xxx_x__xx_x(
                    Ixlerio.__x_x_____x__xx__x__x_xx._xx___x_____xx___xx__xx._xxx__x_xxx___x_xx____x_.______xxxx_xx___xx_x__xx,
                    _xx_____x_x__x_x_xxx___x._x_x_x___x_xx_xx__x_x__);
            }
            else
            {
                _style = value;
            }

            if (__xx_xxxx_x_xxx_x_x_x_x_ != null)
            {
                __xx_xxxx_x_xxx_x_x_x_x_._x__x__xxxx_xxxxx_xxx_xx = _style;
            }

            // Subclass hook; it is called even when the engine does not exist yet.
            ___xxx____x__xx_x_x____x(_style);
        }
    }

    protected virtual void ___x___x__x__x___x_____(bool value)
    {
    }

    protected virtual void ___xxx____x__xx_x_x____x(___x___xx____xxx_x__xx_x value)
    {
    }

    protected virtual void ____x_xxxxx_x_xx__xx__x_(bool value)
    {
    }

    /// <summary>
    /// This setter uses the engine without a null check, so changing the value before the engine
    /// exists throws.
    /// </summary>
    public virtual bool _____xxxxx_x__xx_xxxxxx
    {
        get { return _decorationsEnabled; }
        set
        {
            if (_decorationsEnabled != value)
            {
                _decorationsEnabled = value;
                __xx_xxxx_x_xxx_x_x_x_x_.__xxx_xx_x_x_xx_x_x___x_();
            }
        }
    }

    public bool __xx_x______xx__xx__xxx
    {
        get { return __xx_xxxx_x_xxx_x_x_x_x_.__x_____xxx_x__xxx_x_xx_; }
        set { __xx_xxxx_x_xxx_x_x_x_x_.__x_____xxx_x__xxx_x_xx_ = value; }
    }

    private bool _liveUpdateEnabled = true;

    /// <summary>
    /// Turning this off forces an immediate engine refresh; turning it on does nothing else.
    /// ____x_x__x___xxxx_xx_ also uses this flag to gate its misspelling test.
    /// </summary>
    public bool _xxx____x_xxxx__x_xxx_xx
    {
        get { return _liveUpdateEnabled; }
        set
        {
            if (value != _liveUpdateEnabled)
            {
                _liveUpdateEnabled = value;
                if (!_liveUpdateEnabled)
                {
                    _x___x__xx____xx_xx___x_();
                }
            }
        }
    }

    public virtual void _x___x__xx____xx_xx___x_()
    {
        __xx_xxxx_x_xxx_x_x_x_x_?.___x__xxx__xxx___xxx_();
    }

    private bool _patternCheckEnabled = true;

    /// <summary>
    /// Reacts only to a real change in the flag.
    /// </summary>
    public bool _x_x___x_xx_xxx___xx__x_
    {
        get { return _patternCheckEnabled; }
        set
        {
            if (value != _patternCheckEnabled)
            {
                _patternCheckEnabled = value;
                // Works on the line of the selection's _xxx__x_xx__xx______x_x position. If that
                // line's text matches the static pattern, the engine is asked to handle that line.
                // The text is asserted non-null with the ! operator.
                int length = __x__xx_xx_xx________xx._xxx__x_xx__xx______x_x.__x_x_xxx_x_xxxxx__x_xx;
                string? text = __x___garvabex_x.__x__x_____x_x_xx___xxx(length);
                if (Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_xx_xx__x__x_x____x_x.IsMatch(text!))
                {
                    _xx_xxx_xxx_x____xxx_xx_._xxx___xx_xx_x_x_xxxxxxx.__x___x___xx__xxx__xx(length);
                }
            }
        }
    }

    public bool _xxx___x_xxxx_x__x__x_x_
    {
        get { return __xx_xxxx_x_xxx_x_x_x_x_._xx__xx_x_x__xx_x____; }
        set
        {
            // An early return keeps a write of the same value from reaching the document or moving
            // the selection.
            if (__xx_xxxx_x_xxx_x_x_x_x_._xx__xx_x_x__xx_x____ == value)
            {
                return;
            }

            __xx_xxxx_x_xxx_x_x_x_x_._xx__xx_x_x__xx_x____ = value;
            // Only a change to off calls this document method, and it runs before the selection is
            // moved below.
            if (!value)
            {
                __x___garvabex_x._____x_xxx_x_xx___x__x_x();
            }

            // This flag is part of the test in ___x__xxxx__xxxxx__xx_, so it changes which lines
            // count as hidden. Caret and anchor are therefore moved again in the default
            // direction.
            _____xx____x_x___x__xxx_(_____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____);
            ____x_xxxxx_x_xx__xx__x_(value);
        }
    }

    private float _zoom = 1f;

    public float _xxxxxx____xx_x_xxxx_x__
    {
        get { return _zoom; }
        protected set
        {
            // Rounded to the nearest 0.02: for example, 1.234 × 50 = 61.7, which rounds to 62,
            // giving 1.24. The comparison uses the rounded value, so writes that round to the
            // current zoom are ignored.
            float num = (float)Math.Round((double)(value * 50f)) / 50f;
            if (_zoom != num)
            {
                _zoom = num;
                // With no engine, only _zoom changes; ____x_x__x_x___xx_x_____ copies it into the
                // engine later.
                if (__xx_xxxx_x_xxx_x_x_x_x_ != null)
                {
                    // The view gets the content height times the new zoom before the engine sees
                    // the zoom.
                    _xxxx_x_xx_xx_xxx_x___x_.__xxxx___xxxx_xx__xxxx(_x______xx_xxxx__xxxxxxx);
                    __xx_xxxx_x_xxx_x_x_x_x_._x__x___x__x_x___x_xxx__ = _zoom;
                    // The hook receives the argument as given, not the rounded _zoom.
                    _xxx_xxxxxx____xxxx__x_x(value);
                }
            }
        }
    }

    protected virtual void _xxx_xxxxxx____xxxx__x_x(float value)
    {
        UpdateContentWidth();
    }

    public int _x_xxx__x_xx__xx_____xx => __xx_xxxx_x_xxx_x_x_x_x_._x___x__xxx___x_xxx_x__x;

    public Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ __x__xx_xx_xx________xx =>
        __xx_xxxx_x_xxx_x_x_x_x_._xxx_xxxx_xx__x_x__x_xx_;

    /// <summary>
    /// Line index of the engine position at x = 0 and at the y value the view reports.
    /// </summary>
    public int ___x_xx__x__xxx__x___xx_ => __xx_xxxx_x_xxx_x_x_x_x_
        .__xxxxxxxx_x__xxxx_x__x_(0f, _xxxx_x_xx_xx_xxx_x___x_._x_x_xxxx__xxxxxx_x_xx_, true).__x_x_xxx_x_xxxxx__x_xx;

    /// <summary>
    /// Content height scaled by zoom; this is the height pushed to the view on refresh and on zoom
    /// change.
    /// </summary>
    protected float _x______xx_xxxx__xxxxxxx =>
        __xx_xxxx_x_xxx_x_x_x_x_.____x___xxx___xx_x____x * _xxxxxx____xx_x_xxxx_x__;

    /// <summary>
    /// This method and the short ones after it, down to ____x__x__x___xx__x_xx_, each forward one
    /// call to the engine. __xxx_x__xxx___x_xx__ also passes the current selection.
    /// </summary>
    public void _____xxxx_x_x_xx_x__xx_x(_xx_xxxxx_x__xxx_xxxxxx __xx_x___x__xx__x_xx)
    {
        _xx_xxx_xxx_x____xxx_xx_._xx_x_x___xx_x_x____xx_x(__xx_x___x__xx__x_xx);
    }

    public void _xx_xxxx_x_x__x__x__(SKColor _xx__xx_x_x__x_xx___x_x_)
    {
        _xx_xxx_xxx_x____xxx_xx_.___xxx____xxxxxxx______(_xx__xx_x_x__x_xx___x_x_);
    }

    public void ____xx___x__x___xxx___xx(string __x______x_xx__xx__x__x_)
    {
        _xx_xxx_xxx_x____xxx_xx_._xx__xxx_x_x__xxx_xx__x(__x______x_xx__xx__x__x_);
    }

    public void _xxxx_x_xx_x____xx_x_x_(string _xx_xx_x_xxx__x_xxx_x_x_)
    {
        _xx_xxx_xxx_x____xxx_xx_._xxxxxx_x____xxxxxx_xx(_xx_xx_x_xxx__x_xxx_x_x_);
    }

    public void __xxxx_x__xx_xxx_xxx_(SKColor _xx_x_xxx____xxxxx_x__x_)
    {
        _xx_xxx_xxx_x____xxx_xx_._xxx__x_xxxx__x_xxxx___x(_xx_x_xxx____xxxxx_x__x_);
    }

    public void ___x_xxx_x__xx_x____x_x()
    {
        _xx_xxx_xxx_x____xxx_xx_._x__xxx_x_x_x__xxxx_x__x();
    }

    public void _xx_xx__x__x___x__x__xx()
    {
        _xx_xxx_xxx_x____xxx_xx_.__xx_xxx__xx__x_xxx_xx();
    }

    public void _x__x__xxx_x_x__xx_xx()
    {
        _xx_xxx_xxx_x____xxx_xx_.__xxx_xx_xxxx__xx_xx__x_();
    }

    public void _x___xxxxx_x___x___x_xxx()
    {
        _xx_xxx_xxx_x____xxx_xx_._xxxx___xx__x__x___x_x_();
    }

    public void ___xx_x_x_x_x__xxxxxxx_(
        Ixlerio._x_x_xx__x__x_xxxxx___._xxxxxx_x__x__________x_ _x_x___xxxxx_xx____xxx_x)
    {
        _xx_xxx_xxx_x____xxx_xx_.__xxx_x______xx_x_____(_x_x___xxxxx_xx____xxx_x);
    }

    public void __xxx_x__xxx___x_xx__(ParagraphBlockType _x_x___x_x__xxxx__xxx)
    {
        _xx_xxx_xxx_x____xxx_xx_._x____xx_x_xxx_xx_x_____(_x_x___x_x__xxxx__xxx, __x__xx_xx_xx________xx);
    }

    public void ____x__x__x___xx__x_xx_()
    {
        _xx_xxx_xxx_x____xxx_xx_._x______x_xxx___x_x_x_x();
    }

    /// <summary>
    /// Signature of the action that RunEditAction runs. An action that sets handled to true makes
    /// RunEditAction close its group straight away and skip the block-type checks.
    /// </summary>
    private delegate void PerformActionDelegate(out bool handled);

    /// <summary>
    /// Does nothing when the line of the selection's _xxx__x_xx__xx______x_x position is hidden.
    /// The wrapped engine call always reports handled = false, so when the mode flag is on,
    /// RunEditAction's post-processing runs after it.
    /// </summary>
    public void ___x__x__x__x___x_xx(bool _xx_____x_xxx_x_xx___xxx, bool _xx_xxx___xx_x__x_xx__x_,
        bool ____x_x_x_x____x_x__xxx_ = false)
    {
        if (IsCurrentLineHidden)
        {
            return;
        }

        RunEditAction(Perform);
        void Perform(out bool handled)
        {
            _xx_xxx_xxx_x____xxx_xx_._xxx_x__xx_x__x_xx_x__x(_xx_____x_xxx_x_xx___xxx, _xx_xxx___xx_x__x_xx__x_,
                ____x_x_x_x____x_x__xxx_);
            handled = false;
        }
    }

    /// <summary>
    /// Filters typed text before insertion. In most cases it returns the text unchanged. With the
    /// mode flag on it returns a static transform of the text. In one case it inserts text and
    /// changes the selection itself, sets the out flag and returns null.
    /// </summary>
    public string? __xx__x_x_x_x_xxx_x_x(string _xxx_xx__x__x_xx_xx__x, out bool _xxxxxxxxx_xx___xxx_xx_)
    {
        _xxxxxxxxx_xx___xxx_xx_ = false;
        // Returns the input as is when the document check on the caret fails or the second
        // document lookup succeeds.
        if (!__x___garvabex_x._xxx__________xxxx_(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x) ||
            __x___garvabex_x.__xx_xxxx_x___x__x_xxx(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x,
                out Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x _))
        {
            return _xxx_xx__x__x_xx_xx__x;
        }

        // Only s is used from this call. Either of its two flags, like the special-line tests,
        // also sends the input back unchanged.
        __xx_xxx__xx___xx_xx_x._x_x__xxxx_xxxxx_x______(__x__xx_xx_xx________xx,
            out Ixlerio._x_x_xx__x__x_xxxxx___._xx__x__x__xxx__x__x____ _,
            out Ixlerio._x_x_xx__x__x_xxxxx___.___xx__xx___x_xx___x____ s);
        string? text = __x___garvabex_x.__x__x_____x_x_xx___xxx(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x
            .__x_x_xxx_x_xxxxx__x_xx);
        if (__x___garvabex_x.__xx_x__x___x_x___xx_x(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx)
            || Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_xx_xxxxx_x__xxxxxxx(text!) ||
            s.__xx_xxx_xx_xx_x____xxxx || s.__xx_xxxx_x__xx____xxxx_)
        {
            return _xxx_xx__x__x_xx_xx__x;
        }

        if (_xxx___x_xxxx_x__x__x_x_)
        {
            return Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x___xx_____xxx_x(_xxx_xx__x__x_xx_xx__x, false);
        }

        // One fixed input always passes through unchanged. A second fixed input can lead to the
        // special case below, when the document check on the anchor line holds.
        if (_xxx_xx__x__x_xx_xx__x == Unscramble("\u001F", "ïi¹P9kRª"))
        {
            return _xxx_xx__x__x_xx_xx__x;
        }

        if (_xxx_xx__x__x_xx_xx__x == Unscramble("\u009B", "") &&
            __x___garvabex_x._x__xxx___x___xx____x_x_(
                __x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx))
        {
            string text2 = __x___garvabex_x.__x__x_____x_x_xx___xxx(
                __x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx);
            // Continues only if the collection returned for the anchor line's text contains the
            // anchor column + 1.
            if (Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___x_xxxxxx__x_x_xxx__(text2, false).Contains(
                    __x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x__x___xxx_x_____xxx_ + 1))
            {
                // Cuts the anchor line's text at the caret's column and counts the backslashes at
                // the end of what remains. The loop stops at index 2, so the first two characters
                // are never counted.
                string s2 = text2.Remove(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x__x___xxx_x_____xxx_);
                int num = 0;
                for (int num2 = s2.Length - 1; num2 > 1; num2--)
                {
                    if (s2[num2] != '\\')
                    {
                        break;
                    }

                    num++;
                }

                // The count must be even. Text ending in two backslashes gives 2 and continues;
                // one backslash gives 1 and the input is returned unchanged. A fixed text is
                // inserted through the normal insert path. The selection then runs from the
                // position the static helper gives for the caret and -1 to the caret.
                if (num % 2 == 0)
                {
                    ____xx_xx___xxx_x__xx_xx(Unscramble("¡Y", ""), out var _);
                    Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx s3 =
                        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, -1);
                    Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx caret =
                        __x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x;
                    __xxxx___xx_x_xx_xxxx_x_(s3, caret, false);
                    _xxxxxxxxx_xx___xxx_xx_ = true;
                    return null;
                }
            }
        }

        return _xxx_xx__x__x_xx_xx__x;
    }

    /// <summary>
    /// With the mode flag off, the action just runs. Otherwise the method records the caret line,
    /// its text and the anchor line's text, their block types, and the next line's type if there is
    /// one. It then runs the action between an opening and a closing document call. If the action
    /// is not handled, it checks whether the caret line's block type changed.
    /// </summary>
    private void RunEditAction(PerformActionDelegate action)
    {
        if (!_xxx___x_xxxx_x__x__x_x_)
        {
            action(out bool _);
            return;
        }

        int lineBefore = __x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx;
        string textBefore = __x___garvabex_x.__x__x_____x_x_xx___xxx(lineBefore);
        string anchorText = __x___garvabex_x.__x__x_____x_x_xx___xxx(
            __x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx);
        ParagraphBlockType typeBefore = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._xxx__x_x__x__xxxx__x__(
            textBefore, false, out _, out _, out _, out _, null);
        ParagraphBlockType anchorType = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._xxx__x_x__x__xxxx__x__(
            anchorText, false, out _, out _, out _, out _, null);
        ParagraphBlockType? nextType = null;
        // nextType stays null on the last line. Null never equals typeAfter, so mergedIntoNext is
        // false there.
        if (__x___garvabex_x._xxx__x_x__xxx__x_xx_x > lineBefore + 1)
        {
            nextType = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._xxx__x_x__x__xxxx__x__(
                __x___garvabex_x.__x__x_____x_x_xx___xxx(lineBefore + 1), false, out _, out _, out _, out _, null);
        }

        // Opening call. Each return below makes a closing call on the same selection, with a label
        // that depends on the exit path.
        __x___garvabex_x.__x_xxx_xxxxxxxx_x____xx(__x__xx_xx_xx________xx,
            Unscramble("\u00A0\u0092\u008C`bfvcJD^Q+\r=>1\u001A\n\0\u0018êÿÛ÷ÁÃØÐÎ·¯¿¬\u008F\u0087\u009F\u0095\u009CqkapK_]Qx*(>0;",
                "\u009A\u0005tÜA/òÝû\u001B"), false);
        action(out bool handled);
        // A handled action skips all the block-type checks.
        if (handled)
        {
            __x___garvabex_x.____x_____xxxx__x__xx_x_(__x__xx_xx_xx________xx,
                Unscramble("m!946\u0012\n/\u0016\u0008êåÿÙñÂýÆÞ´¬¾£\u0097\u008B\u008D\u0097\u008Cg{drpQ|RH /=7-\u000C?\u000B\tåÄæôòÄÏ",
                    "Ö±ÙÚ/Ô3"));
            return;
        }

        int lineAfter = __x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx;
        string textAfter = __x___garvabex_x.__x__x_____x_x_xx___xxx(lineAfter);
        ParagraphBlockType typeAfter = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._xxx__x_x__x__xxxx__x__(
            textAfter, false, out _, out _, out _, out _, null);
        // Special lines and code blocks are left as the action produced them.
        bool isSpecialLine = __x___garvabex_x.__xx_x__x___x_x___xx_x(lineAfter) ||
                             Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_xx_xxxxx_x__xxxxxxx(textAfter);
        bool isCode = typeAfter == ParagraphBlockType.Code;
        if (isSpecialLine | isCode)
        {
            __x___garvabex_x.____x_____xxxx__x__xx_x_(__x__xx_xx_xx________xx,
                Unscramble("c_3. $0%\u0008\u0006\u0010ïéÏûøóØÔÎÚ¨¹\u009Dµ\u0083\u008D\u0086\u0092\u008CrhzorHBVY7-#25\u0011\u001F\u0013>ìêüþÅ",
                    "LÑð$ÑA\u0014Xg3¾"));
            return;
        }

        // The block type changed. Compare the prefix lengths the static helper reports for the
        // text after and the text before.
        if (typeBefore != typeAfter)
        {
            int prefixAfter = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.____x___x___xxx_xx__xx(textAfter, out string _);
            int prefixBefore = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.____x___x___xxx_xx__xx(textBefore, out string _);
            int caretLine = __x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx;
            // lineChanged means the caret moved to another line. mergedIntoNext means the caret
            // stayed on its line, took the next line's type, and the text before had nothing after
            // its prefix.
            bool lineChanged = lineBefore != caretLine;
            bool mergedIntoNext = lineBefore == caretLine && typeAfter == nextType &&
                                  string.IsNullOrEmpty(textBefore.Substring(prefixBefore));
            // The adjustment needs all of these: the caret neither changed line nor merged; it is
            // off the anchor's line or its type differs from the anchor's; this is not an HR line
            // turning Normal; the static test is false for textBefore or true for textAfter; and
            // the prefix did not get shorter.
            if (!(lineChanged | mergedIntoNext) &&
                (caretLine != __x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx || typeAfter != anchorType) &&
                (typeBefore != ParagraphBlockType.HR || typeAfter != ParagraphBlockType.Normal) &&
                (!Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_____xxxx___xxx_xxxxxx(textBefore) ||
                 Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_____xxxx___xxx_xxxxxx(textAfter)) &&
                prefixAfter >= prefixBefore)
            {
                // When the prefix grew and its last character is a space, the document call
                // applies a fixed text at column prefixAfter − 1. For example, prefixBefore 2 and
                // prefixAfter 4 with a space at index 3 targets column 3. Otherwise, including
                // when the prefix lengths are equal, the method throws with both line texts in the
                // message.
                if (prefixAfter > prefixBefore && textAfter[prefixAfter - 1] == ' ')
                {
                    __x___garvabex_x._x__x___xxxx_x_x___xx_(
                        new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(caretLine, prefixAfter - 1),
                        Unscramble("p", "^5NJÏ<Â"), __x__xx_xx_xx________xx, out bool _, out bool _, false);
                }
                else
                {
                    throw new Exception(Unscramble("", "\u0087;&ý\u0083ÑóÅ") + textBefore +
                                        Unscramble("©äÔÏ\u009F²¨¬¯Øã", "") + textAfter +
                                        Unscramble(")", "ä~5\u008A\u0005:¤Q=\u000B³ã§"));
                }
            }
        }

        // Closing call for the normal path.
        __x___garvabex_x.____x_____xxxx__x__xx_x_(__x__xx_xx_xx________xx,
            Unscramble("\u0001=-\0\u0002\u0006\u0016ÃêäþñËíÝÞ\u0091ºª\u00A0¸\u008A\u009F»\u0097`lysoPN\\M\u0010&<4;\u0011\u000B\u0001\u0010+ÿýñØÊÈÞÐÛ",
                "X¶Ít\u00068Ç\u00AD-uòu*Ùµ"));
    }

    /// <summary>
    /// Reports false and does nothing when the line is hidden. The local function writes the
    /// engine's result into the captured local, which is copied to the out parameter after
    /// RunEditAction returns. The engine's handled value decides whether RunEditAction
    /// post-processes the edit.
    /// </summary>
    public void ____xx_xx___xxx_x__xx_xx(string _xx_x___x__xx_x_x_x_x___, out bool _x_______xx______xx_x_x_)
    {
        if (IsCurrentLineHidden)
        {
            _x_______xx______xx_x_x_ = false;
            return;
        }

        bool result = false;
        RunEditAction(Perform);
        _x_______xx______xx_x_x_ = result;
        void Perform(out bool handled)
        {
            _xx_xxx_xxx_x____xxx_xx_.____x_x_xxx_____xx(_xx_x___x__xx_x_x_x_x___, out result, out handled);
        }
    }

    public string? _x_x___xx_xx____xx___(string _x_x__xxxxx___xxxx___x_,
        Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ _xxx__xx___xxxx_xxxxxx_x,
        out bool __xxx_______xx__x_x___, out bool __xx__x_xxxx_x_x__x_xxx)
    {
        return _xx_xxx_xxx_x____xxx_xx_.__x__x__xxxx_x___x_x(_x_x__xxxxx___xxxx___x_, _xxx__xx___xxxx_xxxxxx_x,
            out __xxx_______xx__x_x___, out __xx__x_xxxx_x_x__x_xxx);
    }

    public void ___x_xxx_xxxxxxxx__xxxx_()
    {
        _xx_xxx_xxx_x____xxx_xx_._xxx__xx_xx_x__xxxxxxx__();
    }

    public void ___x___x__x_____xx_xx__x()
    {
        _xx_xxx_xxx_x____xxx_xx_._x__xx__xx_xxxxxx__xxxx();
    }

    public void _xxxxxxxx__xx_x__x____xx(__xxxx____x_xxx____x _x_xx__xxx_xxx____xxx___)
    {
        _xx_xxx_xxx_x____xxx_xx_._x_x_x_xx___xxxx_xxxx_x_(_x_xx__xxx_xxx____xxx___);
    }

    /// <summary>
    /// This method and the four insert variants after it do nothing on a hidden line; otherwise
    /// they forward to the engine.
    /// </summary>
    public void _xx______x__xxxx__xxxxx(string ____x_xx_x_x_xx_x______, bool _x_xxx_x__xxx__xx___x_x)
    {
        if (IsCurrentLineHidden)
        {
            return;
        }

        _xx_xxx_xxx_x____xxx_xx_._x___x___x_x__xxx_xx_x__(____x_xx_x_x_xx_x______, _x_xxx_x__xxx__xx___x_x);
    }

    public void _xx______x__xxxx__xxxxx(SKBitmap _xxx__x___xx_x___xxxxx)
    {
        if (IsCurrentLineHidden)
        {
            return;
        }

        _xx_xxx_xxx_x____xxx_xx_._x___x___x_x__xxx_xx_x__(_xxx__x___xx_x___xxxxx);
    }

    public void __xxx_x____xxx__x_xxxxx_(string _x______x___xxxx_xx__x_, bool __x__xx__xxx__xxx___x__x)
    {
        if (IsCurrentLineHidden)
        {
            return;
        }

        _xx_xxx_xxx_x____xxx_xx_.__x____x__xx_xx__xxxxx(_x______x___xxxx_xx__x_, __x__xx__xxx__xxx___x__x);
    }

    public void _x__xxx___xx_xxxxxxxxxx(string __xx_xx_x__xx_x__x_x, bool _xxx_xxx______xx_xxxxx__)
    {
        if (IsCurrentLineHidden)
        {
            return;
        }

        _xx_xxx_xxx_x____xxx_xx_._xxx__x_xx____xx_x_x_xx_(__xx_xx_x__xx_x__x_x, _xxx_xxx______xx_xxxxx__);
    }

    public void _x__xx__x__x_x_x___x__x_(List<Ixlerio._x_x_xx__x__x_xxxxx___.EditorClipboardItem> _xx_x_x___xxx_x____xx_x_)
    {
        if (IsCurrentLineHidden)
        {
            return;
        }

        _xx_xxx_xxx_x____xxx_xx_._xxxxxxx_xx_xx(_xx_x_x___xxx_x____xx_x_);
    }

    /// <summary>
    /// Normalizes the text with a static helper and passes it through the optional callback. It
    /// then keeps rewriting pattern matches until none is left.
    /// </summary>
    public string? _____x__xxx__x_x__xxx__x(string? ____xx_x_x_xxxxx_xx_x)
    {
        ____xx_x_x_xxxxx_xx_x = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._xx__xxxxx_xxxx___x___x_(____xx_x_x_xxxxx_xx_x);
        if (__x_x______________x_xx_ != null)
        {
            ____xx_x_x_xxxxx_xx_x = __x_x______________x_xx_(____xx_x_x_xxxxx_xx_x);
        }

        // After each replacement the match search runs again, and the loop stops when it finds
        // nothing. Each pass builds its replacement from the first match only, but string.Replace
        // replaces every occurrence of that match's text.
        for (List<Ixlerio._x_x_xx__x__x_xxxxx___._xxx___xx___x__x___x___x._xxx___xxx___x__x_xx___> list = Ixlerio._x_x_xx__x__x_xxxxx___._xx_xx_x_x_x_xx__xxx__._x_x___xxx__x__xx_x__xxx(____xx_x_x_xxxxx_xx_x);
            list.Count > 0;
            list = Ixlerio._x_x_xx__x__x_xxxxx___._xx_xx_x_x_x_xx__xxx__._x_x___xxx__x__xx_x__xxx(____xx_x_x_xxxxx_xx_x))
        {
            Ixlerio._x_x_xx__x__x_xxxxx___._xxx___xx___x__x___x___x._xxx___xxx___x__x_xx___ match = list[0];
            // Group 1 loses any leading and trailing '[' and ']' characters, group 2 is used as
            // is, and two fixed texts are joined around them.
            string replacement = match.__xx___x_xxx__x___x_x__x[1]._____xx_x___xxx__x_xxx__.Trim('[', ']') +
                                 Unscramble("\u0007\u0006", "2\u0091\u0083ßb¯") +
                                 match.__xx___x_xxx__x___x_x__x[2]._____xx_x___xxx__x_xxx__ +
                                 Unscramble("<", "ùí\u001B\u0012É¯a\u009F\u001B");
            ____xx_x_x_xxxxx_xx_x =
                ____xx_x_x_xxxxx_xx_x.Replace(match._xxxxx_xx__x______xx___, replacement);
        }

        return ____xx_x_x_xxxxx_xx_x;
    }

    public void _xx__xxxx___xx_xxx_x_x(string __x__x__xxx__x_x___xxxx_,
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ____x___xx__xx_xx_x_x__x,
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ___x__xx__xxx___x___,
        out bool _xxx_xx______xx_xx_xx_x_, bool _xx_x__x___xx______x___ = false)
    {
        _xx_xxx_xxx_x____xxx_xx_._xx_xx_x____x_x__x__xxxx(__x__x__xxx__x_x___xxxx_, ____x___xx__xx_xx_x_x__x,
            ___x__xx__xxx___x___, out _xxx_xx______xx_xx_xx_x_, _xx_x__x___xx______x___);
    }

    /// <summary>
    /// The two overloads take either a direction or a target position, and both reach the same
    /// engine method.
    /// </summary>
    public virtual void _xx_x_xxx_x_x_xxxx__x___(_x_xxx___x___x_x_x_xx_x_ _x_x_x___x_x_xx__xxx___x, bool __x_xx_xxxx_x____x_xx_, bool _xx_x__x__xxx_xxxxx_xx_)
    {
        _xx_xxx_xxx_x____xxx_xx_._xxxx_x__xx_x_x__xxx_xx(_x_x_x___x_x_xx__xxx___x, __x_xx_xxxx_x____x_xx_, _xx_x__x__xxx_xxxxx_xx_);
    }

    public void _xx_x_xxx_x_x_xxxx__x___(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __x_x____x_xx_xx_xxxxx_, bool __x_xx_xxxx_x____x_xx_,
        bool _xx_x__x__xxx_xxxxx_xx_)
    {
        _xx_xxx_xxx_x____xxx_xx_._xxxx_x__xx_x_x__xxx_xx(__x_x____x_xx_xx_xxxxx_, __x_xx_xxxx_x____x_xx_, _xx_x__x__xxx_xxxxx_xx_);
    }

    /// <summary>
    /// Returns the position the engine finds from a start position in a direction;
    /// _____x_x_x___xxxxx_xx___ uses it to find the end of a line.
    /// </summary>
    public Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _____xxxx_x_xx__xxxx_x_(_x_xxx___x___x_x_x_xx_x_ _x_____xx_x_x__x__xxx_x,
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xx_x_x__x_x___x____x_xx)
    {
        return _xx_xxx_xxx_x____xxx_xx_._x__xxx______x_x__xxx_xx(_x_____xx_x_x__x__xxx_x, _xx_x_x__x_x___x____x_xx);
    }

    public bool _x_xx__x_xxx_x_xx__x_xx_(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xxx_x_xxx_xx_xx_x___xx_,
        _x_xxx___x___x_x_x_xx_x_ __xx_x__x__x_____x___xxx)
    {
        return _xx_xxx_xxx_x____xxx_xx_.__xxxx__xx__x__xx_x(_xxx_x_xxx_xx_xx_x___xx_, __xx_x__x__x_____x___xxx);
    }

    public bool __xxxx__xx_x______x___xx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __xxx__xxxxxx_x_xxxx_x,
        _x_xxx___x___x_x_x_xx_x_ _x__xx__xx___xxxxx_x_xxx)
    {
        return _xx_xxx_xxx_x____xxx_xx_.__xxxxx______xxxx_x____(__xxx__xxxxxx_x_xxxx_x, _x__xx__xx___xxxxx_x_xxx);
    }

    public void _xx__x_____x_xxxxx__(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ____xxx_xx_xx____xx__x_x, _x_xxx___x___x_x_x_xx_x_ ___________xx_xxx___x__x,
        out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xx__xx_x_xx_x__xxxxxxx,
        out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x__x_xxx_xx__xxxxx)
    {
        _xx_xxx_xxx_x____xxx_xx_._xx_x__xx___x_xxx______x(____xxx_xx_xx____xx__x_x, ___________xx_xxx___x__x,
            out _xx__xx_x_xx_x__xxxxxxx, out _x__x_xxx_xx__xxxxx);
    }

    /// <summary>
    /// Reads _engine directly, not through the virtual property. It throws if the engine has not
    /// been created, even when a subclass supplies another engine.
    /// </summary>
    public void _xxx___x___xxxx__xxx__x_()
    {
        _engine._xx___xx_x_x___xxx___x__();
    }

    /// <summary>
    /// True when the line of the selection's _xxx__x_xx__xx______x_x position is folded or hidden.
    /// </summary>
    private bool IsCurrentLineHidden => ___x__xxxx__xxxxx__xx_(__x__xx_xx_xx________xx._xxx__x_xx__xx______x_x.__x_x_xxx_x_xxxxx__x_xx, false);

    /// <summary>
    /// Does nothing on a hidden line, or when the document counts fewer than two for the block that
    /// contains start.
    /// </summary>
    public void _____x_x_x___xxxxx_xx___()
    {
        if (IsCurrentLineHidden)
        {
            return;
        }

        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx start =
            __x__xx_xx_xx________xx._xxx__x_xx__xx______x_x;
        if (__x___garvabex_x.___x_xxx__xxxx_x__x___xx(
                __x___garvabex_x.__xxx__xxxxx_x__x_xxxxx(start)) < 2)
        {
            return;
        }

        // Collapses the selection to start before any movement.
        Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_ selection =
            new Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_();
        selection._xxxx_x_x_x__xx_____xx = start;
        selection.__xx_____xx_x_xxx_xxx__x = start;
        selection._xxxxx_xxx__xx_x__x__ = start;
        _xx_xxx_xxx_x____xxx_xx_.__x_xxxxxxxxxxxx__x_x_x_(
            new Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_(selection), false);
        Guid guid = __x___garvabex_x.__xxx__xxxxx_x__x_xxxxx(start);
        // At the block's first position the engine moves one way; at its last position it moves
        // the other way. Either move reloads start from the new selection.
        if (start == __x___garvabex_x.___x__x_____xxx__x_xx__x(guid))
        {
            _xx_xxx_xxx_x____xxx_xx_._xxxx_x__xx_x_x__xxx_xx(_x_xxx___x___x_x_x_xx_x_._xxx_x_x__x_x___xxx___x, false, true);
            start = __x__xx_xx_xx________xx._xxx__x_xx__xx______x_x;
        }
        else if (start == __x___garvabex_x._____xx_x__xxx____x_x__(guid))
        {
            _xx_xxx_xxx_x____xxx_xx_._xxxx_x__xx_x_x__xxx_xx(_x_xxx___x___x_x_x_xx_x_._xx_xxxx_x_xxx____x_x___, false, true);
            start = __x__xx_xx_xx________xx._xxx__x_xx__xx______x_x;
        }

        // Takes the engine's text between the found end and start, runs the same engine edit as
        // ___x__x__x__x___x_xx with (true, false, false), moves again, and inserts that text
        // through the engine's insert call.
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx end = _____xxxx_x_xx__xxxx_x_(_x_xxx___x___x_x_x_xx_x_._xx_xxxx_x_xxx____x_x___, start);
        string newLine = _xx_xxx_xxx_x____xxx_xx_.____xxx_x___x____x_x__._____xx_xxxx_x_x__xx__xx(end, start, false);
        _xx_xxx_xxx_x____xxx_xx_._xxx_x__xx_x__x_xx_x__x(true, false, false);
        _xx_xxx_xxx_x____xxx_xx_._xxxx_x__xx_x_x__xxx_xx(_x_xxx___x___x_x_x_xx_x_._xxx_x_x__x_x___xxx___x, false, true);
        _xx_xxx_xxx_x____xxx_xx_.____x_x_xxx_____xx(newLine, out bool _, out bool _);
    }

    public void _x_xxx______x_x___xx____(float _x__x___xx_xx_xx__x__xx)
    {
        _xx_xxx_xxx_x____xxx_xx_.__x__xx_x___x_xx___x_(_x__x___xx_xx_xx__x__xx);
    }

    public void __x_x___x_xxx_xxx___x__x(bool ____xx____x__xxx_xx__x_x, bool _x__xx_xxxx____x_x___)
    {
        _xx_xxx_xxx_x____xxx_xx_._xxx__xxx_x_x___x_x__(____xx____x__xxx_xx__x_x, _x__xx_xxxx____x_x___);
    }

    public void _x__x__x__x___xxxxx__xxx()
    {
        _xx_xxx_xxx_x____xxx_xx_.___x_xx_xx__xx___xx____x();
    }

    public void __x__x_xxxx__xxxx__xxxx_()
    {
        _xx_xxx_xxx_x____xxx_xx_._x__x_x_x_xxxx_xxx__x_x_();
    }

    public List<SKRect> __xxx___xxxxxx__x___xx_(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xxxxxxx_x_____xxxx_x_xx,
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xx__x____xxx_x____x__x)
    {
        return _xx_xxx_xxx_x____xxx_xx_.___xxxxx_x__x_x_xx_xxxxx(_xxxxxxx_x_____xxxx_x_xx, _xx__x____xxx_x____x__x);
    }

    public virtual SKRect _x_xxxx_x__x_xx_x_xx_xxx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x_xxxxx__x_x_x_x____x)
    {
        return _xx_xxx_xxx_x____xxx_xx_._x___xxxx__x__xx_xxx___(_x_xxxxx__x_x_x_x____x);
    }

    /// <summary>
    /// Splits the point into X and Y for the engine.
    /// </summary>
    public virtual Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xxxxx_x_x_x_x_x___x_(SKPoint __xxx_xxx___xxxxx_____x,
        bool _xxxxx_x_x___xxxxxxx__x_)
    {
        return _xx_xxx_xxx_x____xxx_xx_.__xxxxxxxx_x__xxxx_x__x_(__xxx_xxx___xxxxx_____x.X, __xxx_xxx___xxxxx_____x.Y,
            _xxxxx_x_x___xxxxxxx__x_);
    }

    public virtual void _xxxx______xx__x__xx__(float _xxxx__xx__x__xx_x_x_x_x, float _x____xxx_xx___x______x_, int __x_x_xxx_x_x__x__xx_x__,
        int _xxxx__xxxxx_xx___xx__x_, bool ____x___xxxxxx__x__x_x__, bool __x_xxx____xx____x_xxxx, bool _xx__xx__x_xx___x____x_, bool __x__x___xx__x_xx_xx_xx_,
        bool _xx__xx_xx_xx____x__xx_x, SKPoint ___x_xx__x___x_xx____xxx, out bool __xx_x__x_____xxxx__xxxx)
    {
        _xx_xxx_xxx_x____xxx_xx_.__x__xxx_xxxx_x__xxxxx__(_xxxx__xx__x__xx_x_x_x_x, _x____xxx_xx___x______x_, __x_x_xxx_x_x__x__xx_x__,
            _xxxx__xxxxx_xx___xx__x_, ____x___xxxxxx__x__x_x__, __x_xxx____xx____x_xxxx, _xx__xx__x_xx___x____x_, __x__x___xx__x_xx_xx_xx_,
            _xx__xx_xx_xx____x__xx_x, ___x_xx__x___x_xx____xxx, out __xx_x__x_____xxxx__xxxx);
    }

    public void ______x_xx_xxxx__x__x___(float __xxx_x____x_xx_x__xx_x_, float ___xx___x__x_x__xxx_xxxx)
    {
        _xx_xxx_xxx_x____xxx_xx_.__xx__x______xxxxx___x(__xxx_x____x_xx_x__xx_x_, ___xx___x__x_x__xxx_xxxx);
    }

    public bool _x_x_x_x_xxx__xx_xxx_ => _xx_xxx_xxx_x____xxx_xx_._xxx_xx__x____xxxxxxxx__;

    /// <summary>
    /// Moves the tiles into place first, then forwards with the last flag set to true.
    /// </summary>
    public virtual void _xx_xx___x_xx_xxx______(float ___x_x__xx___x_xx___x_x_, float ____xxxx_xx_x__x__xxx_xx)
    {
        _x_x__xx__xx__xx_______();
        _x__xx__x__xx_x__xx_xx_x(___x_x__xx___x_xx___x_x_, ____xxxx_xx_x__x__xxx_xx, false, false, false, false, true);
    }

    public virtual void _x__xx__x__xx_x__xx_xx_x(float _xxxxx________x__xx_xx, float _xx__x__x__xxxx_xxxx___, bool _xxxxxxx_x_xx_xxx_xx_xxx,
        bool _x___xx_xxx_xx_____x_x_, bool _x_xx_xxx_x__x____x___xx, bool __xx__x___x___xx_x___x__,
        bool _xxx__xxxxx____xxxx____)
    {
        _xx_xxx_xxx_x____xxx_xx_._x__xx_x__xx_xxx_xx_xx_(_xxxxx________x__xx_xx, _xx__x__x__xxxx_xxxx___, _xxxxxxx_x_xx_xxx_xx_xxx,
            _x___xx_xxx_xx_____x_x_, _x_xx_xxx_x__x____x___xx, __xx__x___x___xx_x___x__, _xxx__xxxxx____xxxx____);
    }

    public virtual void _xxx___xxx_x___xxx_xx()
    {
        _xx_xxx_xxx_x____xxx_xx_.__x_x_x__x_xx__xxxxx__x();
    }

    /// <summary>
    /// After the engine call, an activation that the _xxxxx____xx_xx_xxxx__x_ setter deferred is
    /// applied once and the pending flag is cleared.
    /// </summary>
    public virtual void ______x_xx______x_xx_x_(float ___x___x___xxx_x____x_xx, float __xx_xxxx_xxxx____xxxx__)
    {
        _xx_xxx_xxx_x____xxx_xx_.__xx_____xx_x__x__x____x(___x___x___xxx_x____x_xx, __xx_xxxx_xxxx____xxxx__);
        if (_activationPending)
        {
            ApplyActiveState();
            _activationPending = false;
        }
    }

    /// <summary>
    /// Stores width and height first, so engine creation and the width update see the new values.
    /// The first call creates the engine, which already updates the width and tiles, so it returns
    /// early. Later calls only update the width and tiles.
    /// </summary>
    public virtual void _____xx___x_xxxxx___x(int _x__x_x_____x___xxxx, int _x___x_x_xx__xxx_x)
    {
        ___xxxx_x_xx_x_xxxxxxx = _x__x_x_____x___xxxx;
        _xx___xxxx_x__xx_x_x____ = _x___x_x_xx__xxx_x;
        if (__xx_xxxx_x_xxx_x_x_x_x_ == null)
        {
            ____x_x__x_x___xx_x_____();
            return;
        }

        UpdateContentWidth();
        _x_x__xx__xx__xx_______();
    }

    /// <summary>
    /// Builds the engine from this organizer, the view, the document, the view's spell checker and
    /// the current style. It then copies in the stored handler, updates the width and tiles, copies
    /// the zoom, and finishes with two engine calls, the second with argument 0.
    /// </summary>
    protected void ____x_x__x_x___xx_x_____()
    {
        _engine = new _xxxxxxx__xxx_x_x_xx_xx(this, _xxxx_x_xx_xx_xxx_x___x_, __x___garvabex_x,
            _xxxx_x_xx_xx_xxx_x___x_._xxxxx___xxx_xxx_x_x_xxx(), ___x___xxxxx____xx_x_xx_, true);
        _engine.___x___xx_xx____x_x_x = _x__xx__x__xxxx_xx_xxx_;
        UpdateContentWidth();
        _x_x__xx__xx__xx_______();
        _engine._x__x___x__x_x___x_xxx__ = _xxxxxx____xx_x_xxxx_x__;
        _engine.__x___x___x_xxx___x__x__();
        _engine._xx_xxxx___x__xx(0);
    }

    private void UpdateContentWidth()
    {
        // Width in engine units: for example, width 400 at view scale 2.0 gives 800. The cast
        // truncates any fraction.
        __xx_xxxx_x_xxx_x_x_x_x_.___________x___xx_x_____((int)(___xxxx_x_xx_x_xxxxxxx * _xxxx_x_xx_xx_xxx_x___x_.___x___xx_x__x______x_x));
    }

    /// <summary>
    /// Shifts the visible rectangle by a fraction of its own height. For example, height 600 and a
    /// fraction of 0.5 move both edges by 300, and a negative fraction moves it up. No clamping
    /// happens here.
    /// </summary>
    public void ______x_x___xx_xxxx_x(float _x___xxx_x___x__xxx___x_)
    {
        SKRect visible = _xxxx_x_xx_xx_xxx_x___x_._xx__x_x_x_x_x_xx__x__();
        float offset = visible.Height * _x___xxx_x___x__xxx___x_;
        _xxxx_x_xx_xx_xxx_x___x_._x_xx_xx_xx___x_x___(new SKRect(visible.Left, visible.Top + offset, visible.Right, visible.Bottom + offset));
    }

    /// <summary>
    /// Recomputes which tiles cover the visible area plus one tile of margin on each side. It
    /// creates the missing tiles, places each one, drops tiles out of range, and invalidates the
    /// ones that remain.
    /// </summary>
    protected virtual void _x_x__xx__xx__xx_______()
    {
        // Nothing happens until the view flag is true.
        if (!_xxxx_x_xx_xx_xxx_x___x_.____xxx_____xxx_xxxx__x)
        {
            return;
        }

        // Runs inside the view's dispatch call.
        _xxxx_x_xx_xx_xxx_x___x_.__xxxx_x__xxx_x_xxxx_(() =>
        {
            _xxxx_x_xx_xx_xxx_x___x_._xxx___x_x_xxx__x_x();
            SKRect visible = _xxxx_x_xx_xx_xxx_x___x_._xx__x_x_x_x_x_xx__x__();
            // A short visible rectangle is stretched to the view's minimum height before the range
            // is computed.
            if (visible.Height < _xxxx_x_xx_xx_xxx_x___x_.___x__xxx_xxxxx_____xx_x)
            {
                visible.Bottom = visible.Top + _xxxx_x_xx_xx_xxx_x___x_.___x__xxx_xxxxx_____xx_x;
            }

            // Tile height in view units is the constant divided by the view scale. The range is
            // padded by one tile on each side, clamped to 0 and to content height ÷ scale, then
            // aligned outward to tile multiples. For example, a constant of 512 and scale 2 give
            // 256. A visible range of 300–900 then gives top 44 → 0 and bottom 1156 → 1280, so
            // tiles sit at 0, 256, 512, 768 and 1024.
            int tileHeight = (int)(_xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x / _xxxx_x_xx_xx_xxx_x___x_.___x___xx_x__x______x_x);
            int top = (int)Math.Max(0f, visible.Top - tileHeight);
            int bottom = (int)Math.Min(__xx_xxxx_x_xxx_x_x_x_x_.____x___xxx___xx_x____x / _xxxx_x_xx_xx_xxx_x___x_.___x___xx_x__x______x_x,
                visible.Bottom + tileHeight);
            top = top / tileHeight * tileHeight;
            bottom = (bottom + tileHeight - 1) / tileHeight * tileHeight;
            for (int y = top; y < bottom; y += tileHeight)
            {
                // Each key gets a tile only once, and the tile is reused; every pass places every
                // tile in range again.
                if (!_canvasTiles.ContainsKey(y))
                {
                    _canvasTiles[y] = _xxxx_x_xx_xx_xxx_x___x_.____x___xxx__x____x(__xx_xxxx_x_xxx_x_x_x_x_);
                }

                _xxxx_x_xx_xx_xxx_x___x_._x____x_xx_x__xx__xxx_x_(_canvasTiles[y],
                    new SKRect(0f, y, ___xxxx_x_xx_x_xxxxxxx, y + tileHeight));
            }

            // Removals are collected first because a Dictionary cannot be changed while its keys
            // are being enumerated. The test is key > bottom, so a tile keyed exactly at bottom is
            // kept.
            List<int> removed = new List<int>();
            foreach (int key in _canvasTiles.Keys)
            {
                if (key < top || key > bottom)
                {
                    _xxxx_x_xx_xx_xxx_x___x_.__xx_x_xx___xxx__x__xxx(_canvasTiles[key]);
                    removed.Add(key);
                }
            }

            foreach (int key in removed)
            {
                _canvasTiles.Remove(key);
            }

            // Invalidates each remaining tile over its full width and the constant height.
            foreach (int key in _canvasTiles.Keys)
            {
                SKRect destRect = new SKRect(0f, 0f, ___xxxx_x_xx_x_xxxxxxx, _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x);
                _canvasTiles[key]._xx_x___x_xx_xxxxxx_xxx_(destRect);
            }
        });
    }

    public void _x_x__x__x__x_xxx__x_x_x()
    {
        _xx_xxx_xxx_x____xxx_xx_.__x___x___xx_x_xx_xx_x__();
    }

    public void __x_xxx_x_x___xx_xx_xx_x()
    {
        _xx_xxx_xxx_x____xxx_xx_._x_x__x_xx_x__xxx___x();
    }

    public virtual void ___xxx_x___xxxx__xxxx__x(_xxxxxxx__xxx_x_x_xx_xx _xxxx_x__xx_x______x__xx,
        Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ __x_____x_____x___x__xxx, bool _xx__xxx__x__x_xx___)
    {
        // Raises the event with the current selection before recomputing the highlighted block.
        __x__x_x__xx__xxxxx_x_x_?.Invoke(this,
            new _xxx__xxx_x__xxxxx___xx(__x__xx_xx_xx________xx, __x_____x_____x___x__xxx, _xx__xxx__x__x_xx___));
        UpdateHighlightedBlock();
    }

    private void UpdateHighlightedBlock()
    {
        // Highlighting needs the document flag off, the document check on the caret line to hold,
        // and the engine's block map to exist.
        if (!__x___garvabex_x.__xxxxxx____x___x____x_ &&
            __x___garvabex_x._x__xxx___x___xx____x_x_(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx) &&
            _xx_xxx_xxx_x____xxx_xx_._xxx___xx_xx_x_x_xxxxxxx != null)
        {
            ___________xxxxx_x_x_xxx block = _xx_xxx_xxx_x____xxx_xx_._xxx___xx_xx_x_x_xxxxxxx?
                .____xx__xxx_x__x__xxx(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx);
            if (block == null)
            {
                ClearHighlightedIndex();
                return;
            }

            if (__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx >= block.___x___xxx__x___x_xxxx &&
                __x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx <= block.___xx__x_x_x_xxxxx_xxxx)
            {
                SetHighlightedIndex(block.___x___xxx__x___x_xxxx);
                return;
            }

            ClearHighlightedIndex();
            return;
        }

        ClearHighlightedIndex();
    }

    /// <summary>
    /// True only when the global option is on, the block starting at that line is highlighted, and
    /// the document reports no selection.
    /// </summary>
    public bool ___xxx__xxxx_xx____xx_x(int _x_x__x_xx_x_x__x_x___xx)
    {
        bool hasSelection = __x___garvabex_x._xxx_xxx_x__xxxxxx(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x,
            __x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, false, false);
        return _x_x_____xx__xx_x____x_x._x__x_xx_xxxx___x__x___x && _highlightedIndex == _x_x__x_xx_x_x__x_x___xx && !hasSelection;
    }

    public bool __x_x_xx__xx_x__xxxx__x => _xx_xxx_xxx_x____xxx_xx_._xxxxx___x_xx__x_xxx__x;

    public string __xx_xx_x_____xx_x_xx()
    {
        return _xx_xxx_xxx_x____xxx_xx_.__x__x___xx________xxxx_();
    }

    private void SetHighlightedIndex(int index)
    {
        if (_highlightedIndex != index)
        {
            _highlightedIndex = index;
            _x______xxx___xxxxxxx___();
        }
    }

    private void ClearHighlightedIndex()
    {
        if (_highlightedIndex != -1)
        {
            _highlightedIndex = -1;
            _x______xxx___xxxxxxx___();
        }
    }

    /// <summary>
    /// Any stamp that differs from the last one sets the changed flag, whether it is larger or
    /// smaller. An equal stamp clears the flag, even if an earlier change has not been refreshed
    /// yet.
    /// </summary>
    public virtual void _x_x_x_xxxx_x_x_x_xx_xx(int _xx__xxxx__xx_x_____xx_, int _____x__xx_______x____xx)
    {
        _xx_xxx__x_x__x___x_xxx_ = _xx__xxxx__xx_x_____xx_ != _lastChangeStamp;
        _lastChangeStamp = _xx__xxxx__xx_x_____xx_;
    }

    protected virtual void ___x_xxxx__xx_x_xx____x(object _x__x_x_x___xx___x_x, EventArgs _xx___xx____xx_x__xxxx)
    {
        // Nothing to do without an engine, or while the content height is zero.
        if (__xx_xxxx_x_xxx_x_x_x_x_ == null || __xx_xxxx_x_xxx_x_x_x_x_.____x___xxx___xx_x____x == 0f)
        {
            return;
        }

        // An engine timestamp newer than the last refresh means there are changes not yet
        // refreshed.
        if (__xx_xxxx_x_xxx_x_x_x_x_._x_____x_x_xx_x____x_x > _lastRefreshTime)
        {
            // Refreshes once that timestamp is more than 100 ms old, or at once if no refresh has
            // happened yet. For example, a timestamp 40 ms old waits for a later event, while one
            // 150 ms old refreshes.
            if ((DateTime.UtcNow - __xx_xxxx_x_xxx_x_x_x_x_._x_____x_x_xx_x____x_x).TotalMilliseconds > 100.0 ||
                _lastRefreshTime == DateTime.MinValue)
            {
                _xxxx_x_xx_xx_xxx_x___x_.__x___xx_xx_x___x___x_(() => _x_x_xxxxxx_x_x___xx__xx());
            }
        }
        else if (__xx_xxxx_x_xxx_x_x_x_x_.____x___xxx___xx_x____x != _lastContentHeight)
        {
            _lastRefreshTime = DateTime.MinValue;
        }
    }

    public void _x___x_xx_xxxxxx_xxx__x_()
    {
        _x_x_xxxxxx_x_x___xx__xx();
    }

    /// <summary>
    /// Records the height and the time, pushes the scaled height to the view, and runs the change
    /// hook with the pending flag. It then clears that flag and sets the engine timestamp to
    /// MinValue, so the handler's newer-than-last-refresh test stays false until the engine records
    /// a new time.
    /// </summary>
    protected virtual void _x_x_xxxxxx_x_x___xx__xx()
    {
        _lastContentHeight = __xx_xxxx_x_xxx_x_x_x_x_.____x___xxx___xx_x____x;
        _xxxx_x_xx_xx_xxx_x___x_.__xxxx___xxxx_xx__xxxx(_x______xx_xxxx__xxxxxxx);
        _lastRefreshTime = DateTime.UtcNow;
        _xx____xxx__x__x__x__(_xx_xxx__x_x__x___x_xxx_);
        _xx_xxx__x_x__x___x_xxx_ = false;
        __xx_xxxx_x_xxx_x_x_x_x_._x_____x_x_xx_x____x_x = DateTime.MinValue;
    }

    /// <summary>
    /// Places the tiles, then invalidates every tile in full.
    /// </summary>
    public virtual void _x______xxx___xxxxxxx___()
    {
        _x_x__xx__xx__xx_______();
        foreach (int key in _canvasTiles.Keys)
        {
            SKRect destRect = new SKRect(0f, 0f, ___xxxx_x_xx_x_xxxxxxx, _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x);
            _canvasTiles[key]._xx_x___x_xx_xxxxxx_xxx_(destRect);
        }
    }

    /// <summary>
    /// The one-shot skip flag takes priority. Otherwise a pending change makes the engine update
    /// and the tiles repaint.
    /// </summary>
    protected virtual void _xx____xxx__x__x__x__(bool _x_x_x__xxx_x_x_x_____x)
    {
        if (__x_x__x_xx_xx_x_)
        {
            __x_x__x_xx_xx_x_ = false;
            return;
        }

        if (_x_x_x__xxx_x_x_x_____x)
        {
            _xx_xxx_xxx_x____xxx_xx_._____x__x__xxx__x_xxxxx();
            _x______xxx___xxxxxxx___();
        }
    }

    protected virtual void ___xxxxx_xx_xx__xx____(object _x_xx_x_xxxx__xxx_x_xx, EventArgs __x__xx__x___xxxxxxx____)
    {
    }

    /// <summary>
    /// For each tile, multiplies its key by the view scale to get its top in engine units. Each
    /// tile the rectangle intersects is invalidated with the whole rectangle moved into tile-local
    /// coordinates. For example, key 256 at scale 2 gives tileTop 512, and a rectangle from 600 to
    /// 700 becomes 88 to 188. ToList copies the keys before the loop starts.
    /// </summary>
    public virtual void _x______xxx___xxxxxxx___(_xxxxxxx__xxx_x_x_xx_xx _xxx__xxx__x_x_x___x____, SKRect ____x_____xxx_x__x______)
    {
        foreach (int key in _canvasTiles.Keys.ToList())
        {
            float tileTop = key * _xxxx_x_xx_xx_xxx_x___x_.___x___xx_x__x______x_x;
            SKRect tileRect = new SKRect(0f, tileTop, ___xxxx_x_xx_x_xxxxxxx, tileTop + _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x);
            if (tileRect.IntersectsWith(____x_____xxx_x__x______))
            {
                SKRect localRect = ____x_____xxx_x__x______;
                localRect.Top -= tileTop;
                localRect.Bottom -= tileTop;
                _canvasTiles[key]._xx_x___x_xx_xxxxxx_xxx_(localRect);
            }
        }
    }

    public void __xxx__xxxxx_xxxx_xx___x(bool __x_x___xxxx__x__x__x)
    {
        _xx_xxx_xxx_x____xxx_xx_._x__x__x_x_xx_xxxx__x__x(__x_x___xxxx__x__x__x);
    }

    public SKRect _xxx__x_x___xx_x_x_xxxx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __x_xx____x_x_x__x____xx)
    {
        return _xx_xxx_xxx_x____xxx_xx_._xxxx_x___x____x_xx_xx(__x_xx____x_x_x__x____xx);
    }

    /// <summary>
    /// Starts from the engine's current selection, sets two positions, and applies it with true.
    /// </summary>
    public void _xxxxx__x_x___x____xxx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x_x___x_x_x____xxxx____,
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ______x__xxx___xxxx_x)
    {
        Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_ selection = new Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_();
        selection.__xx_x__xx_xx__xx__x_x__(__xx_xxxx_x_xxx_x_x_x_x_._xxx_xxxx_xx__x_x__x_xx_);
        selection._x___xxxxx_x___xxx_xx_x = _x_x___x_x_x____xxxx____;
        selection._xxxxx____xxxxxx_x_xxxx = ______x__xxx___xxxx_x;
        __xx_xxxx_x_xxx_x_x_x_x_.__x_xxxxxxxxxxxx__x_x_x_(new Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_(selection), true);
    }

    /// <summary>
    /// Same as above, but the selection's own method sets the range.
    /// </summary>
    public void _x_xx_xxx_x___xxx______x()
    {
        Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_ selection = new Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_();
        selection.__xx_x__xx_xx__xx__x_x__(__xx_xxxx_x_xxx_x_x_x_x_._xxx_xxxx_xx__x_x__x_xx_);
        selection._xx_xxx_x__xxxxxx_xxx__x();
        __xx_xxxx_x_xxx_x_x_x_x_.__x_xxxxxxxxxxxx__x_x_x_(new Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_(selection), true);
    }

    /// <summary>
    /// The first argument goes to _xxxxx_xxx__xx_x__x__ and the second to both of the other
    /// position fields. The selection is then applied through _x____xxx_x_xxxx_xx___.
    /// </summary>
    public void __xxxx___xx_x_xx_xxxx_x_(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ___x___x____xxx___xxx___,
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x_x___xxxx_x_x__xx_xx__, bool __xx_x_xxxxx___x____xxx)
    {
        Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_ selection = new Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_();
        selection.__xx_x__xx_xx__xx__x_x__(__xx_xxxx_x_xxx_x_x_x_x_._xxx_xxxx_xx__x_x__x_xx_);
        selection._xxxxx_xxx__xx_x__x__ = ___x___x____xxx___xxx___;
        selection._xxxx_x_x_x__xx_____xx = selection.__xx_____xx_x_xxx_xxx__x = _x_x___xxxx_x_x__xx_xx__;
        _x____xxx_x_xxxx_xx___(new Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_(selection), __xx_x_xxxxx___x____xxx);
    }

    /// <summary>
    /// Selects from the first to the last position the document reports for the block.
    /// </summary>
    public void _xxx__x__x_x__xx_xx__x_(Guid _xx_____xx_x___x_____xxx)
    {
        __x___garvabex_x._xxxx_x____xxxx__x__x_(_xx_____xx_x___x_____xxx, false,
            out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx first,
            out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx last);
        __xxxx___xx_x_xx_xxxx_x_(first, last, false);
    }

    public void _x____xxx_x_xxxx_xx___(Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ _xxx___x_____x_______x_x, bool _xxxx__xxxxx_xxxx____xx)
    {
        __xx_xxxx_x_xxx_x_x_x_x_.__x_xxxxxxxxxxxx__x_x_x_(_xxx___x_____x_______x_x, _xxxx__xxxxx_xxxx____xx);
    }

    /// <summary>
    /// A null string returns false without calling the view.
    /// </summary>
    public bool __x___xxxx______xx______(string ___x____xxxxxxxx_______, float _xxxx_x__x_xxx___x_xx___, float _x_xx_x_x___x_xxx_x,
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __x__x_xx_x_x_xx_x_____)
    {
        if (___x____xxxxxxxx_______ == null)
        {
            return false;
        }

        return _xxxx_x_xx_xx_xxx_x___x_._xx____xx____xxx____x_xx(___x____xxxxxxxx_______, _xxxx_x__x_xxx___x_xx___,
            _x_xx_x_x___x_xxx_x, __x__x_xx_x_x_xx_x_____, false);
    }

    public void _____xxxxx_xx_x__x_x_(string _x_xx__x_xx___xx______)
    {
        // The prefix has eight characters, because Unscramble keeps the length, so Substring(8) is
        // the text after it. A tail that is not a number falls through to the second log call.
        if (_x_xx__x_xx___xx______.StartsWith(Unscramble("÷ÃÌÐÒ¬®ý", ""), StringComparison.InvariantCulture) &&
            int.TryParse(_x_xx__x_xx___xx______.Substring(8), out int number))
        {
            int line = __x___garvabex_x._x_xx__xx_xxxxxxxxxx_xxx(number);
            // Only a positive line number navigates. A result of 0 or less logs the number with
            // code 1069.
            if (line > 0)
            {
                _xx_xxx_xxx_x____xxx_xx_._xxx__x_x___xxxxx__x__xx(line);
                return;
            }

            _logger.__x_xx____xx__xx____x_xx(
                WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                    Unscramble("_{DHZT&h!#0\u0006\u000E\0Y", "ÝÚ|á,ï{") + string.Format("{0}", number) +
                    Unscramble("\u0004O]\\3g :(C\u000F\t\u0011\u000Cò£", ""), Array.Empty<object>()), 1069);
            return;
        }

        _logger.__x_xx____xx__xx____x_xx(
            WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                Unscramble("", "") + _x_xx__x_xx___xx______, Array.Empty<object>()), 1074);
    }

    public bool ____x___xx_xx_____xxx(string ___x_x_xxx__xxxxx_x____, float ____x__xxxx_x_x_x_xxxxx_, float ___xx_x_xx_x__xxx___xx_,
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xx_x_xx__x__x_x_____x_x, int ___x_x_xxx__x_____xx_)
    {
        return _xxxx_x_xx_xx_xxx_x___x_.___xx_x___xx_x__xxx__x_(___x_x_xxx__xxxxx_x____, ____x__xxxx_x_x_x_xxxxx_,
            ___xx_x_xx_x__xxx___xx_, _xx_x_xx__x__x_x_____x_x, ___x_x_xxx__x_____xx_);
    }

    /// <summary>
    /// One rectangle covering the full width and the content height; it is virtual, so a subclass
    /// can return several.
    /// </summary>
    public virtual List<SKRect> __x_x_xxxx____x_xxx_xx_()
    {
        List<SKRect> rects = new List<SKRect>();
        SKRect full = new SKRect(0f, 0f, ___xxxx_x_xx_x_xxxxxxx, __xx_xxxx_x_xxx_x_x_x_x_.____x___xxx___xx_x____x);
        rects.Add(full);
        return rects;
    }

    public int _x__xxx_xx____x_xx__xxx_ => __xx_xxxx_x_xxx_x_x_x_x_._x__xxxx_x______xx_x_;

    public bool __xx___xxx_____x_x____ => __xx_xxxx_x_xxx_x_x_x_x_.__x_xxx___x__xxx______x;

    public bool _x__xxx__xx_x__x___x__xx => __xx_xxxx_x_xxx_x_x_x_x_._____x__x_xxx___x_x____x;

    /// <summary>
    /// Types missing from the map get None and Default.
    /// </summary>
    public _xx____xx_x_x__xxxx____ _xxxx_x__xx_xxx__x__x_(ParagraphBlockType __x__xx_____x_xx______x) =>
        _blockStyles.TryGetValue(__x__xx_____x_xx______x, out _xx____xx_x_x__xxxx____ value) ? value : _xx____xx_x_x__xxxx____.None;

    public __xxxx____x_xxx____x ______xx____xxxx_x_x_x_(ParagraphBlockType _x_____xxx_x_x____x___x) =>
        _blockColors.TryGetValue(_x_____xxx_x_x____x___x, out __xxxx____x_xxx____x value) ? value : __xxxx____x_xxx____x.Default;

    public __xxxx____x_xxx____x _xx__xx__xx__x__x_xx__xx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ___x__xxx____x_xxx__xxx) =>
        __xx_xxxx_x_xxx_x_x_x_x_._x_____xx__x_____x__x_x_(___x__xxx____x_xxx__xxx);

    public void _x__xx_xx_xxx_____xxxx__(string __xxx_____x_______x__xx_, bool _xxx_xxxxx__x____xx_x__x, bool _xxx_xxx__xxx_xx_x__x___,
        bool ___x_xxx__xx_xxxxx____x) =>
        __xx_xxxx_x_xxx_x_x_x_x_._x_xx_x___xx__xx_x_x_x_(__xxx_____x_______x__xx_, _xxx_xxxxx__x____xx_x__x, _xxx_xxx__xxx_xx_x__x___,
            ___x_xxx__xx_xxxxx____x);

    public void _x_xx_xxxxx_xx_x_x___x_(string _xx_x_xxxx__xxx___x__, bool _x__xx_x__xxxxxx____xx, bool __xx_xxxxx__xx_xxxxx____) =>
        __xx_xxxx_x_xxx_x_x_x_x_._xx___xx_x__x__xx_xx_x(_xx_x_xxxx__xxx___x__, _x__xx_x__xxxxxx____xx, __xx_xxxxx__xx_xxxxx____);

    public void _xxxx_xx_x_x______xxxx_(___xxx_xxxx_xxx_x_x_x_x _xxxx____xx__x_xxxxxx___) =>
        _xx_xxx_xxx_x____xxx_xx_._xxx__x______x_xxxx_x___(_xxxx____xx__x_xxxxxx___);

    public void _x_x___xxx_x_xxx__x_x_xx() => __xx_xxxx_x_xxx_x_x_x_x_._xx____xxx_x__x__x__x();

    public void _xx__x_xx___xxx_x_x__x__(string ___xxx__xxx_xx__xxx__x_) =>
        _xx_xxx_xxx_x____xxx_xx_._x_x__x__xxxx_xxx_x_xx_(___xxx__xxx_xx__xxx__x_);

    public void __x__xx_x_____xxx__x__(string _x__xx_x_____xx_x_xx__x_) =>
        _xx_xxx_xxx_x____xxx_xx_._x___xxx____xx_x_x_x_x(_x__xx_x_____xx_x_xx__x_);

    /// <summary>
    /// Applies a fixed preset. Some of these setters have side effects: the mode property moves the
    /// selection, turning _xxx____x_xxxx__x_xxx_xx off refreshes the engine, and
    /// _x_xx_x___xxx__xxx_x___ updates the view.
    /// </summary>
    public void _xx___xxxxxx__xx_xxx_xxx()
    {
        __x___garvabex_x.___x_xx__xxxxxxx__xx_xx_ = Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___._x__x_x____xx__x_x___x_x;
        __x___garvabex_x.__xxxxxx____x___x____x_ = true;
        _xxx___x_xxxx_x__x__x_x_ = true;
        __xx_x______xx__xx__xxx = true;
        _xxx____x_xxxx__x_xxx_xx = false;
        __xxxx_xxx_x__x____x_xx = true;
        _x_xx_x___xxx__xxx_x___ = true;
    }

    public void ____x___x__xxx_xxxxx_x__(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ___xx_x_x__x_x_x_x_x__x_,
        out string? _xxxxx_xx__xx___x_xxxx, out string? _xxxxxxx_xxxxxxxx_x____,
        out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ___xx_x_x_xx__x_x_x_x__, out bool _xx__xx_x___xx__xxx__x_) =>
        __xx_xxxx_x_xxx_x_x_x_x_.___x___x_x______xxx(___xx_x_x__x_x_x_x_x__x_, out _xxxxx_xx__xx___x_xxxx, out _xxxxxxx_xxxxxxxx_x____,
            out ___xx_x_x_xx__x_x_x_x__, out _, out _xx__xx_x___xx__xxx__x_);

    public void __xx__x_xx_x__xxx__x__x_(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xxx_x__xxxxx_____x_x_x_, string __x_______xx___xxxxx,
        string __xxx_xxx__xxxxx_xx_x___) =>
        __xx_xxxx_x_xxx_x_x_x_x_._x_____xx_xx_____xx__xx(_xxx_x__xxxxx_____x_x_x_, __x_______xx___xxxxx, __xxx_xxx__xxxxx_xx_x___);

    public bool _____x_______x_______x_(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __xx___xxxxxx__x_x_,
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __x_x__x_xxxxxxx__xxx) =>
        __xx_xxxx_x_xxx_x_x_x_x_.____xx___x_x__x_x_x__(__xx___xxxxxx__x_x_, __x_x__x_xxxxxxx__xxx);

    public void __x_xx__x__xx__x__x_x__x(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xxxx__xxxx_xxxx_x_____x,
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __xx_xxxx_x_xxxxxx__x__x, string _x_x____xx___xx_xxxxx__,
        string ____xx__________xx__x___) =>
        __xx_xxxx_x_xxx_x_x_x_x_._xx_xxxx__x___x__x_xx_xx(_xxxx__xxxx_xxxx_x_____x, __xx_xxxx_x_xxxxxx__x__x, _x_x____xx___xx_xxxxx__,
            ____xx__________xx__x___);

    public void __xxxx__xxxx____xxxxx(int _xxx_xxx__xx___xx____x_) =>
        __xx_xxxx_x_xxx_x_x_x_x_.__xxx____x___xx___xx_xx(_xxx_xxx__xx___xx____x_);

    public SKColor __xx_xx__xx__x__xxxxxxx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __x__x_xx_xxxx_xxxxx____) =>
        __xx_xxxx_x_xxx_x_x_x_x_._x__x__x_xx__x_x_x___xxx(__x__x_xx_xxxx_xxxxx____);

    public SKColor __xxxxxxxx_x_xx___x_x_x_(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x_xxxx_xx____xxxx__x__) =>
        __xx_xxxx_x_xxx_x_x_x_x_.___xx_xxx________x_x___x(_x_xxxx_xx____xxxx__x__);

    public string ____xx__xxxx___xxxx_(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __x_x_x_xx____xxxxxxxxx) =>
        __xx_xxxx_x_xxx_x_x_x_x_.__xx_xx_____xx____x_xx(__x_x_x_xx____xxxxxxxxx);

    public float _xxx_xx___x_xxxxxxx_x__(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x_x_xx_xxx__x____xxx___) =>
        __xx_xxxx_x_xxx_x_x_x_x_.______xxx__x__xx__(_x_x_xx_xxx__x____xxx___);

    /// <summary>
    /// Null settings become a new default object. With the flag set, the stored settings are
    /// replaced by the result of __x_xxx_xx___x___x_x_x, and that method is then called on it
    /// before the rebuild.
    /// </summary>
    public virtual void ____x__xx__xx___x__x__x(_x__xx_x__xxxx_x__xxx___ _xxxxxx___x_x__xxxxxxxxx, bool _x__x_xx_x_x_xxxxx___xx)
    {
        ___x__x______x__xx__x_x_ = _xxxxxx___x_x__xxxxxxxxx ?? new _x__xx_x__xxxx_x__xxx___();
        if (_x__x_xx_x_x_xxxxx___xx)
        {
            ___x__x______x__xx__x_x_ = ___x__x______x__xx__x_x_.__x_xxx_xx___x___x_x_x();
            ___x__x______x__xx__x_x_.__x_xx__x_x_xx_x___xx___();
        }

        _x__x__xx__xx_xx_xxx_x_();
    }

    /// <summary>
    /// Builds a new state and style even without settings. With null settings the block maps stay
    /// as they were.
    /// </summary>
    public virtual void _x__x__xx__xx_xx_xxx_x_()
    {
        _x__xx_x__xxxx_x__xxx___ settings = ___x__x______x__xx__x_x_;
        ___x___xxx_____x__x_____ state = new ___x___xxx_____x__x_____();
        ___x___xx____xxx_x__xx_x style = new ___x___xx____xxx_x__xx_x(
            Ixlerio.__x_x_____x__xx__x__x_xx._xx___x_____xx___xx__xx._xxx__x_xxx___x_xx____x_.______xxxx_xx___xx_x__xx,
            _xx_____x_x__x_x_xxx___x._x_x_x___x_xx_xx__x_x__);
        if (settings != null)
        {
            settings._x_____xxx_xxxxxxxxx_xx(state);
            _blockStyles = settings._x__x__x_xx__x_x__xxxxx_;
            _blockColors = settings._x__x_____x__x__xxx__x;
            style.__xxxxxxxx_x___x_xxx__xx(settings);
        }

        __x__x_____xx_xxx__x____ = state;
        // The state is swapped at once, while the style swap and the engine refresh run inside the
        // view dispatch.
        _xxxx_x_xx_xx_xxx_x___x_.__x___xx_xx_x___x___x_(() =>
        {
            _xxxx_x_xx_xx_xxx_x___x_.________xxx_x___x___x_x_();
            ___x___xxxxx____xx_x_xx_ = style;
            _x___x__xx____xx_xx___x_();
        });
        // These static calls run right after scheduling the dispatch, whether or not it has run
        // yet.
        __x_xxx___x__xx____x_xx_.____xx___x_x___x___x_();
        __x_xxx___x__xx____x_xx_._xxxx_xx_____xx__xxx___x();
        __xxx__x____xxx_x_x__xx_._x_xxxxx___xx_________x();
        __xxx__x____xxx_x_x__xx_._xxx_x__xx___xxxx_xxxx_x();
        _xxx__xxxxxxx__xxxxxx_x_._x__x_x__xx__xx_xxxxxxxx();
    }

    public void ___x__xxx___x_x_x_x_xx(string ___xx____xxx_xx_xx__x___)
    {
        this._____x_x_xx_x_x_xx_x_x_?.Invoke(this, new _xx_x_xxxxx____x_xx_x(___xx____xxx_xx_xx__x___));
    }

    public void _xx_x_xx_xxxxx___xx_xx_x(SKPoint _____x_xx__x___x_x_xx_xx)
    {
        _xx_xxx_xxx_x____xxx_xx_._x_x__xx_____xxxx___xx__(_____x_xx__x___x_x_xx_xx);
    }

    public void _x_xx_xxx_x_xxxxx___x_x_()
    {
        _xx_xxx_xxx_x____xxx_xx_.__xx__x_x____x_xx_xxxx_();
    }

    /// <summary>
    /// Blank input, or no spell checker, gives false. Otherwise a word counts as misspelled only
    /// while the _liveUpdateEnabled flag is on and the checker rejects it.
    /// </summary>
    public bool ____x_x__x___xxxx_xx_(string? ____xxx_x____xx__x__x__)
    {
        if (string.IsNullOrWhiteSpace(____xxx_x____xx__x__x__))
        {
            return false;
        }

        PlatformSpellChecker s = _xxxx_x_xx_xx_xxx_x___x_._xxxxx___xxx_xxx_x_x_xxx();
        if (s == null)
        {
            return false;
        }

        return _xxx____x_xxxx__x_xxx_xx && !s.IsCorrect(____xxx_x____xx__x__x__);
    }

    public string? __x___x_x_x_xx_xxx_x__x
    {
        get { return ___x___xxxxx____xx_x_xx_._xxx_x_xxxxx_xx_xx_x_x_; }
        set
        {
            // Makes a new style from the current one through its constructor and changes one value
            // on it. Assigning it pushes it to the engine and runs the style hook, and the refresh
            // follows.
            ___x___xx____xxx_x__xx_x s = new ___x___xx____xxx_x__xx_x(___x___xxxxx____xx_x_xx_);
            s._xxx_x_xxxxx_xx_xx_x_x_ = value;
            ___x___xxxxx____xx_x_xx_ = s;
            _x___x__xx____xx_xx___x_();
        }
    }

    public bool __xxxx_xxx_x__x____x_xx
    {
        get { return _optionFlag; }
        set { _optionFlag = value; }
    }

    public bool _x_xx_x___xxx__xxx_x___
    {
        get { return _viewModeFlag; }
        set
        {
            // The view gets Enabled or Disabled to match the flag.
            _viewModeFlag = value;
            _xxxx_x_xx_xx_xxx_x___x_._____x_x__x_____xx_x(_viewModeFlag
                ? __xx_xx_xx_______xx___x.Enabled
                : __xx_xx_xx_______xx___x.Disabled);
        }
    }

    public Func<string, string>? _xxxxx__xxxx___xxx_xxx__ { get; set; }

    public DragFeedbackHandler? _x_x_xx_xxx___xxxx__x__ { get; set; }

    public Action<float, float, _x__xxx_x__xx____xxxxx> ___xxxx___xxxxx__xxx__xx { get; set; }

    public Action<float, float, _x__xxx_x__xx____xxxxx> __x_x_xx__xx__x__xxx__xx { get; set; }

    public Func<object, bool>? __xxxx___xx_xx___x_xx___ { get; set; }

    public Func<byte[], string[]>? ___x__x_x_xxxxxxxx__xx_x { get; set; }

    public Action<long>? _xx____x_xx__xxx__xx_x__ { get; set; }

    public Func<string, string>? __x_x______________x_xx_ { get; set; }

    public GetLinkPreviewHandler? ____xxxx____xx__x_xxx { get; set; }

    public _xx_x____x__xx___xxx__ ____x__xxxxx____x_x(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __xxx___x__x___xx__xxxxx) =>
        __xx_xxxx_x_xxx_x_x_x_x_.___xxx_xxx_____xxx_xx_x_(__xxx___x__x___xx__xxxxx);

    public void _x_xx_______x_xx_xx___x_()
    {
        _foldingManager.____xx_x__x__x_x_xx__x__();
    }

    public bool __x__x___xxx_x__xxxxx_x_(int _x_xxx___xx___xxx_x_xxxx)
    {
        return _foldingManager.___x______xxx_xxx__x___x(_x_xxx___xx___xxx_x_xxxx);
    }

    /// <summary>
    /// Unfolds a folded line and folds any other, then moves caret and anchor off hidden lines.
    /// </summary>
    public void _xx_x_x____x__x_x__x___x(int __xx_x_______x_xx__x___x, bool ____xxxxx__x_xx__xxxxxxx)
    {
        if (__x__x___xxx_x__xxxxx_x_(__xx_x_______x_xx__x___x))
        {
            _foldingManager.__xxxxx_____xxxxx_xx__x_(__xx_x_______x_xx__x___x, ____xxxxx__x_xx__xxxxxxx);
        }
        else
        {
            _foldingManager.____xx__xxxx_xx_x_x_x_x(__xx_x_______x_xx__x___x, ____xxxxx__x_xx__xxxxxxx);
        }

        _____xx____x_x___x__xxx_(_____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____);
    }

    /// <summary>
    /// Moves caret and anchor off hidden lines in the given direction. The result is applied only
    /// if either position changed and the caret is not None.
    /// </summary>
    public void _____xx____x_x___x__xxx_(_____x__xx__x_xx_____xx_ _x_x______x__x____x__xxx = _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____)
    {
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx caret = __x___x______xxx_xxx_xxx(
            __x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _x_x______x__x____x__xxx,
            _xx_xxx_xxx_x____xxx_xx_._xx__xx_x_x__xx_x____, false, false, false);
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx anchor = __x___x______xxx_xxx_xxx(
            __x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, _x_x______x__x____x__xxx,
            _xx_xxx_xxx_x____xxx_xx_._xx__xx_x_x__xx_x____, false, false, false);
        if ((caret != __x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x || anchor != __x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____) &&
            caret != Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None)
        {
            __xxxx___xx_x_xx_xxxx_x_(caret, anchor, false);
        }
    }

    /// <summary>
    /// Folds every line of the first line's block that the document allows to fold and that is not
    /// folded or hidden. Both given lines, and lines that the folding manager's three-argument
    /// check accepts, are left alone. The selection is then moved off hidden lines.
    /// </summary>
    public void _xxx_xx_xxxx_xxx_____xx_(int ___x__xxxx__x__xxxx_, int _xx___x__x__x_xx__xxxx_x)
    {
        Guid blockId = __x___garvabex_x.__xxx__xxxxx_x__x_xxxxx(___x__xxxx__x__xxxx_);
        __x___garvabex_x._xxxx_x____xxxx__x__x_(blockId, false,
            out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx first,
            out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx last);
        for (int line = first.__x_x_xxx_x_xxxxx__x_xx; line <= last.__x_x_xxx_x_xxxxx__x_xx; line++)
        {
            if (__x___garvabex_x._x__xxx_xx_xxxxx_xx__xxx(line) &&
                !_foldingManager.___x______xxx_xxx__x___x(line) &&
                !_foldingManager.____xx_x__xx___x__xxxx__(line, false) &&
                !_foldingManager.__xx_xx____xxxx__xx_x_xx(line, ___x__xxxx__x__xxxx_, _xx___x__x__x_xx__xxxx_x) &&
                line != ___x__xxxx__x__xxxx_ && line != _xx___x__x__x_xx__xxxx_x)
            {
                _foldingManager.____xx__xxxx_xx_x_x_x_x(line, true);
            }
        }

        _____xx____x_x___x__xxx_(_____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____);
    }

    /// <summary>
    /// Folds every foldable, unfolded, visible line of the block, then moves the selection.
    /// </summary>
    public void _xx__x_xxx_x_x_xxx_x(Guid ___x_x_xxx_x__x_x_xxx_xx)
    {
        __x___garvabex_x._xxxx_x____xxxx__x__x_(___x_x_xxx_x__x_x_xxx_xx, false,
            out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx first,
            out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx last);
        for (int line = first.__x_x_xxx_x_xxxxx__x_xx; line <= last.__x_x_xxx_x_xxxxx__x_xx; line++)
        {
            if (__x___garvabex_x._x__xxx_xx_xxxxx_xx__xxx(line) &&
                !_foldingManager.___x______xxx_xxx__x___x(line) &&
                !_foldingManager.____xx_x__xx___x__xxxx__(line, false))
            {
                _foldingManager.____xx__xxxx_xx_x_x_x_x(line, true);
            }
        }

        _____xx____x_x___x__xxx_(_____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____);
    }

    /// <summary>
    /// Unfolds every folded line of the block, and does not move the selection.
    /// </summary>
    public void __xxx____xxx_x_xxxxxxx_(Guid _x__x_xx__xx____xxxx_xx)
    {
        __x___garvabex_x._xxxx_x____xxxx__x__x_(_x__x_xx__xx____xxxx_xx, false,
            out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx first,
            out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx last);
        for (int line = first.__x_x_xxx_x_xxxxx__x_xx; line <= last.__x_x_xxx_x_xxxxx__x_xx; line++)
        {
            if (_foldingManager.___x______xxx_xxx__x___x(line))
            {
                _foldingManager.__xxxxx_____xxxxx_xx__x_(line, true);
            }
        }
    }

    public void _xx______x__x__x__xx___(int ___xx_x____xxx_____x_xxx)
    {
        SetNestedFoldState(___xx_x____xxx_____x_xxx, true);
        _____xx____x_x___x__xxx_(_____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____);
    }

    public void _xxx_xxx__x__x__xx__x__(int _x_x_xxxx__x___x_x___x_)
    {
        SetNestedFoldState(_x_x_xxxx__x___x_x___x_, false);
    }

    /// <summary>
    /// Folds or unfolds the run of lines that share this line's parent.
    /// </summary>
    private void SetNestedFoldState(int line, bool collapse)
    {
        Guid blockId = __x___garvabex_x.__xxx__xxxxx_x__x_xxxxx(line);
        __x___garvabex_x._xxxx_x____xxxx__x__x_(blockId, false,
            out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx first,
            out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx last);
        int level = __x___garvabex_x.___x_xx_____x___x_xxxx_x(line);
        int parentLine = -1;
        for (int i = line; i >= first.__x_x_xxx_x_xxxxx__x_xx; i--)
        {
            if (__x___garvabex_x.___x_xx_____x___x_xxxx_x(i) < level)
            {
                parentLine = i;
                break;
            }
        }

        // With no parent inside the block, the whole block is folded or unfolded.
        if (parentLine == -1)
        {
            if (collapse)
            {
                _xx__x_xxx_x_x_xxx_x(blockId);
                return;
            }

            __xxx____xxx_x_xxxxxxx_(blockId);
            return;
        }

        for (int i = parentLine + 1; i <= last.__x_x_xxx_x_xxxxx__x_xx; i++)
        {
            if (__x___garvabex_x.___x_xx_____x___x_xxxx_x(i) < level)
            {
                break;
            }

            if (collapse)
            {
                if (__x___garvabex_x._x__xxx_xx_xxxxx_xx__xxx(i) &&
                    !_foldingManager.___x______xxx_xxx__x___x(i) &&
                    !_foldingManager.____xx_x__xx___x__xxxx__(i, false))
                {
                    _foldingManager.____xx__xxxx_xx_x_x_x_x(i, true);
                }
            }
            else if (_foldingManager.___x______xxx_xxx__x___x(i))
            {
                _foldingManager.__xxxxx_____xxxxx_xx__x_(i, true);
            }
        }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so a line is hidden if the folding manager says so, or if
    /// the document flag, the static text test and the mode flag all hold.
    /// </summary>
    public bool ___x__xxxx__xxxxx__xx_(int __x__x_xxxxx_xxx______x_, bool _x____x__x__xx___xxx_ = false)
    {
        return _foldingManager.____xx_x__xx___x__xxxx__(__x__x_xxxxx_xxx______x_, _x____x__x__xx___xxx_) ||
               __x___garvabex_x._xxxxx__xxx_x____xx_xx_x &&
               Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_x__x_xxx__x__xx__x_x_(
                   __x___garvabex_x.__x__x_____x_x_xx___xxx(__x__x_xxxxx_xxx______x_)) &&
               _xxx___x_xxxx_x__x__x_x_;
    }

    public _xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x> _x_xx_x_xxx__xxx______(string _xxx_x_x_xx_x____xx_xx_,
        string ___x__xx__x__x_xxx__x__, string _x_xx__xx__xxx______xx_, int ___xx__xxx_x__x_____x_xx, int _xxx_x_x_x__x_x_xx__xxx_,
        int ___x__________xxx_xx_x_x, int _____xx___xx_x___xx_____, __xxxx____x_xxx____x _x__x__xxx_xx_x___x__xx_,
        bool _xxx__x______x_x_xxxxx__, int __x____xx___x___x_xxx___)
    {
        return __xx_xxxx_x_xxx_x_x_x_x_._x__x__xx____xxx____x__x(_xxx_x_x_xx_x____xx_xx_, ___x__xx__x__x_xxx__x__,
            _x_xx__xx__xxx______xx_, ___xx__xxx_x__x_____x_xx, _xxx_x_x_x__x_x_xx__xxx_, ___x__________xxx_xx_x_x,
            _____xx___xx_x___xx_____, _x__x__xxx_xx_x___x__xx_, _xxx__x______x_x_xxxxx__, __x____xx___x___x_xxx___);
    }

    public Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __x___x______xxx_xxx_xxx(
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ____xxx_xx_xxxxxxx_____, _____x__xx__x_xx_____xx_ _xx____x_x___xx_____x__x,
        bool __x_xxx__xx____x_xxx____, bool _xx__x______x_xxx__x_ = false, bool _____xxx____xxx__x__x = false,
        bool _xxx_x_xxxx_x_xx_xxx_xxx = false)
    {
        return FindVisiblePosition(____xxx_xx_xxxxxxx_____, _xx____x_x___xx_____x__x, __x_xxx__xx____x_xxx____,
            _xx__x______x_xxx__x_, _____xxx____xxx__x__x, _xxx_x_xxxx_x_xx_xxx_xxx, 0);
    }

    /// <summary>
    /// Asks the document for a position. If it lands on a hidden line, the method walks line by
    /// line to another line and recurses from there. Depth above 2 returns None, so at most three
    /// lookups do work.
    /// </summary>
    private Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx FindVisiblePosition(
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position, _____x__xx__x_xx_____xx_ direction,
        bool option, bool reverse = false, bool secondOption = false, bool thirdOption = false, int depth = 0)
    {
        if (depth > 2)
        {
            return Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None;
        }

        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx found = __x___garvabex_x.__x__x__x_x__xxxx_x__(
            position, direction, option, reverse, secondOption, thirdOption);
        if (!___x__xxxx__xxxxx__xx_(found.__x_x_xxx_x_xxxxx__x_xx, false))
        {
            return found;
        }

        int line = found.__x_x_xxx_x_xxxxx__x_xx;
        int step;
        // Walks backward if the found position is before the start, or equal to it with the
        // default direction; otherwise it walks forward. The reverse flag flips this unless the
        // global option is set.
        if (position > found || position == found && direction == _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____)
        {
            step = -1;
        }
        else
        {
            step = 1;
        }

        if (reverse && !_x_x_____xx__xx_x____x_x._xx_xx_x__x_xxx_x_xxxx_)
        {
            step *= -1;
        }

        bool canTurn = true;
        // Hidden lines in range are skipped. Any line other than 0 and the line count ends the
        // walk. Reaching 0 or the count turns the walk once, back from the found line, and a
        // second turn throws.
        while (true)
        {
            line += step;
            if (line >= 0 && line < __x___garvabex_x._xxx__x_x__xxx__x_xx_x && ___x__xxxx__xxxxx__xx_(line, false))
            {
                continue;
            }

            if (line != 0 && line != __x___garvabex_x._xxx__x_x__xxx__x_xx_x)
            {
                break;
            }

            if (!canTurn)
            {
                throw new Exception(Unscramble("óÖÐâ¸ó¼\u0088\u0086\u008BÖ\u009C%b|t\u000C@FRY!%r5\t\t\u000B", ""));
            }

            canTurn = false;
            step *= -1;
            line = found.__x_x_xxx_x_xxxxx__x_xx;
        }

        // A forward walk takes one document position for the line and a backward walk takes
        // another; the recursion continues in the matching direction.
        if (step == 1)
        {
            found = __x___garvabex_x._xxx_x_x__xx_x__x_x___xx(line);
        }
        else
        {
            found = __x___garvabex_x.__x__xx__x_xxx__xxx__xx(line);
        }

        return FindVisiblePosition(found,
            step < 0 ? _____x__xx__x_xx_____xx_.Backward : _____x__xx__x_xx_____xx_.Forward,
            option, reverse, secondOption, thirdOption, depth + 1);
    }

    public void _xx__xx_xx_x___xx__x_x_x(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __x__xx_______x__xxxx_xx,
        Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x _x_xxxx_xxxxx__x__xx_xx)
    {
        _xxx__xxxxxxxx__xxxxx_?.Invoke(this, new _x______x__x_xx_x___xx_x(__x__xx_______x__xxxx_xx, _x_xxxx_xxxxx__x__xx_xx));
    }

    public void ___x_x_x_x_x_xx____xxx__(Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x __xx__xx____xxxxxx_x_x_x)
    {
        _xx_xxxx_xx__x_xx_xxx__?.Invoke(this, new _x_xxxx_______x___x_xxx(__xx__xx____xxxxxx_x_x_x));
    }

    public bool _x_____xx__x_____x_x_x__()
    {
        return _xx_xxx_xxx_x____xxx_xx_.____x___x__xxxx______x__();
    }

    public void ____xxx_x___x___xx__xxx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x_xxx_x_____xx__x__x,
        Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x _xx____xxx_x_xx_xx__xxx)
    {
        _xx_xxx_xxx_x____xxx_xx_._x_x__x_x___xxx___xxxx_x(_x_xxx_x_____xx__x__x, _xx____xxx_x_xx_xx__xxx);
    }

    public void _xxxx_xxxxxx_______x__x(SKImage _______xxx___xxx__x_____, SKRect __x___xxxxx_xx_x_x__xxx_, SKRect __x__xx____xxx_x_x__xx_x,
        float __x___xxxx____xx_xx__xx)
    {
        _xx_xxx_xxx_x____xxx_xx_.__x_xxx_x_xx___x_xxxxx(_______xxx___xxx__x_____, __x___xxxxx_xx_x_x__xxx_, __x__xx____xxx_x_x__xx_x,
            __x___xxxx____xx_xx__xx);
    }

    public bool __x_xx_x_x_xx__xxx___x(string __xxx_x__xxxx___x_xxx_xx)
    {
        // Returns false when the global option is off or the caret line is special.
        if (!_x_x_____xx__xx_x____x_x._xx___x_x__xxxx__x_xx__x ||
            __x___garvabex_x.__xx_x__x___x_x___xx_x(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx) ||
            Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_xx_xxxxx_x__xxxxxxx(
                __x___garvabex_x.__x__x_____x_x_xx___xxx(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx)))
        {
            return false;
        }

        // When the global setting equals a fixed value, all four texts are replaced, and the
        // change stays for the rest of this instance's life.
        if (_x_x_____xx__xx_x____x_x.___xxxxxxxx__xx_xxxxx___ == Unscramble("\u0082\u0088Ù¿F", ""))
        {
            _firstOpenText = Unscramble("\u206C", "\u009A\u00A0¤\u0096ý");
            _secondOpenText = Unscramble("₊", "Ý)\u0004\u0089y³à");
            _firstCloseText = Unscramble("\u200F", "&\u0090¯°K\u0012");
            _secondCloseText = Unscramble("‸", "ýeqO÷RBÑú&");
        }

        // For the first trigger input, the close text is used unless the caret is at column 0 or
        // the document check at the caret holds, in which case the open text is used. Either text
        // goes through the normal insert path, and true reports the input as consumed.
        if (__xxx_x__xxxx___x_xxx_xx == Unscramble("\u0087", "\\<å\""))
        {
            string text = _firstCloseText;
            if (__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x__x___xxx_x_____xxx_ == 0 ||
                __x___garvabex_x._____x__x__x_xxxx_xx__x(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x))
            {
                text = _firstOpenText;
            }

            ____xx_xx___xxx_x__xx_xx(text, out bool _);
            return true;
        }

        // Same rule for the second trigger input, using the second pair of texts.
        if (__xxx_x__xxxx___x_xxx_xx == Unscramble("3", "µ9\u000F\u0013"))
        {
            string text = _secondCloseText;
            if (__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x__x___xxx_x_____xxx_ == 0 ||
                __x___garvabex_x._____x__x__x_xxxx_xx__x(__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x))
            {
                text = _secondOpenText;
            }

            ____xx_xx___xxx_x__xx_xx(text, out bool _);
            return true;
        }

        return false;
    }

    /// <summary>
    /// These forwarders differ only in the enum value they pass to the same engine method. The
    /// three that take a color pass it in place of null.
    /// </summary>
    public void _xxxx______xxx__xxxx___x(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __x__x_x_xx__x__xxxx_xxx)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(__x__x_x_xx__x__xxxx_xxx, _x___x__x___x__xx__x__xx.__xx__xxx_xx_x___x_x_xx_, null);
    }

    public void __x__xx__x__xx__xxxx_x__(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xxxxxx___xx_xxx_x__)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(_xxxxxx___xx_xxx_x__, _x___x__x___x__xx__x__xx.___x_xx_xx_x_xxx_x_x__x_, null);
    }

    public void _xxxxxx_xx___x_xx_xx_x(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xxxxxxxx__x__x_xx_xx_)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(_xxxxxxxx__x__x_xx_xx_, _x___x__x___x__xx__x__xx._x_x__x_xxx__x_x_xx_xx, null);
    }

    public void _xx____xx___xxx__x_x_x__(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xxx_xxxx_x_x_x_x__xx)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(_xxx_xxxx_x_x_x_x__xx, _x___x__x___x__xx__x__xx._x_______x_xxx__xx_xxx_x, null);
    }

    public void __xxx___x_x___xx_x______(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __xxxx__x__x_x__xx_x___)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(__xxxx__x__x_x__xx_x___, _x___x__x___x__xx__x__xx._xx_x_xx___x___xxxx_x_x_, null);
    }

    public void _x__x_xx___x_xx_x_xx_x_(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xxxxxxx_x__xxx_x___xx_x)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(_xxxxxxx_x__xxx_x___xx_x, _x___x__x___x__xx__x__xx._xx_x___xx_xxx___xxxx_xx, null);
    }

    public void __x__xxxxxx______xx_x__x(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ____xxx___xxx_xxxxxxxxx)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(____xxx___xxx_xxxxxxxxx, _x___x__x___x__xx__x__xx.__x_x__x_x___xxxxx___x__, null);
    }

    public void _xxxxx___xxxx____xxx__x_(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x___xxxx_x__xxxxx_____x)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(_x___xxxx_x__xxxxx_____x, _x___x__x___x__xx__x__xx._xx__x___xxx_xxxx_x_x__x, null);
    }

    public void _x__xxx_x___x_xxx_x_xxx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x____xx__xx_x_x__)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(_x____xx__xx_x_x__, _x___x__x___x__xx__x__xx.__xx_x_x__xxxxx__x__xxx, null);
    }

    public void ____xxx__x_____x__xx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ____xxxxx_xx_xx__x__x_x_)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(____xxxxx_xx_xx__x__x_x_, _x___x__x___x__xx__x__xx._xxx_x_xx_x____x_xx__x_, null);
    }

    public void __x___xxx_x_xxx____xx__x(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xx___xx____xx__xxxx____)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(_xx___xx____xx__xxxx____, _x___x__x___x__xx__x__xx._xx_xx_xx_xxxx_xxxxxxx_x, null);
    }

    public void __x______xxxxxxxx_xx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x_xx_x__x__x___x___x_xx)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(_x_xx_x__x__x___x___x_xx, _x___x__x___x__xx__x__xx._x_xx_x__xxx_x__xxxxxx_x, null);
    }

    public void ____x__x__xx_x__x_x__(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x__xx__xx_x_____xx__xx)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(_x__xx__xx_x_____xx__xx, _x___x__x___x__xx__x__xx._xx__xxxxxxxxxxxx_xx____, null);
    }

    public void ____xx_____x____x_xx_xxx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ___x_xx_x_____x_x_____xx)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(___x_xx_x_____x_x_____xx, _x___x__x___x__xx__x__xx._____x___x_______x___x, null);
    }

    public void _xx__x__x___x_x_xxxx_x__(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x__x__xxx_xx_xxx_xx____,
        __xxxx____x_xxx____x __x_x_xx_x_x__x__x__x__)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(_x__x__xxx_xx_xxx_xx____, _x___x__x___x__xx__x__xx._xx____x_x___x__x__x_xx_,
            __x_x_xx_x_x__x__x__x__);
    }

    public void __x_xxx__xx___x_xxx_xxx_(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __xxxx_xx__xxxxx_x__x__x,
        __xxxx____x_xxx____x _x___x_x___x_xx_x__x____)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(__xxxx_xx__xxxxx_x__x__x, _x___x__x___x__xx__x__xx.____xx_x_x____x____xxxxx,
            _x___x_x___x_xx_x__x____);
    }

    public void _xx_x_x__x_xxxxx___xx___(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xxxx_xx__xx_____x_xx_xx,
        __xxxx____x_xxx____x ___x___xx_x___xx_x__x__x)
    {
        _xx_xxx_xxx_x____xxx_xx_._x___xx____xxxx___xx____(_xxxx_xx__xx_____x_xx_xx, _x___x__x___x__xx__x__xx.__xx_x_xxxxx_xxxx___xxx,
            ___x___xx_x___xx_x__x__x);
    }

    public void __x___x___xx__x__x_x____(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xxxxx_x___xxxx____xxxxx)
    {
        _xx_xxx_xxx_x____xxx_xx_._xxxxx__xxxxxx_xxx_x_xx_(_xxxxx_x___xxxx____xxxxx);
    }

    public bool __xx_xx__xxxxxx__xxx___x(out List<int> ___xx___x_x_xx___xxxx_, out List<int> _xxx_x__x____xx____x_xxx)
    {
        return _xx_xxx_xxx_x____xxx_xx_._x_x_____________x_xxx(out ___xx___x_x_xx___xxxx_, out _xxx_x__x____xx____x_xxx);
    }

    public void _xxxxx_x___xxxx_x____x()
    {
        _xx_xxx_xxx_x____xxx_xx_._x__xx_x____xx_x_x_xx_x();
    }

    public ___________xxxxx_x_x_xxx _x_x_x___x__xxx_x_____xx(int _xx___xxx_xxx___xxxx_xx)
    {
        return _xx_xxx_xxx_x____xxx_xx_._xxx____xx_xx_x__xx_x_x_(_xx___xxx_xxx___xxxx_xx);
    }

    public void _xx__xx____xx___xxxxx_x(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __xx_x___xxx__xx__xxx___,
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __x____xxx__x________xxx, out int _x_x__x_x___x_xxx______,
        out int _xxx____x__xx_x_x_xx_x_, out int __xx_x_x_x__xx_xx_x_xx, out int __xxx__x___xxxx__x__xx_x)
    {
        _xx_xxx_xxx_x____xxx_xx_.____xx_x_x___x__x__x_xxx(__xx_x___xxx__xx__xxx___, __x____xxx__x________xxx, out _x_x__x_x___x_xxx______,
            out _xxx____x__xx_x_x_xx_x_, out __xx_x_x_x__xx_xx_x_xx, out __xxx__x___xxxx__x__xx_x);
    }

    /// <summary>
    /// Passes true and a fixed enum value.
    /// </summary>
    public void ___x_______x_x___x_xxx()
    {
        _xx_xxx_xxx_x____xxx_xx_.__x_xx_xx__x___xx_______(true, __x_xxxx_____xx_xx__xxxx.__x_x__xxxxx__xx__xxx__);
    }

    public void __xx_xxx_x____xxx__x__x_(bool __xxx___x___xxxxx_xxx)
    {
        _xx_xxx_xxx_x____xxx_xx_.__xxx___x_xxxx__xxxxxx_(__xxx___x___xxxxx_xxx);
    }
}
