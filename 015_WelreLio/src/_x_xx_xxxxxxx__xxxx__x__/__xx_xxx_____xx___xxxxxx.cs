/*
 * A VBox editor widget that puts a wrapper view and a second widget packed above it around an
 * organizer and its document. The constructor builds the view, applies style and read-only
 * settings, creates helper objects that share the data source, wires view and organizer events and
 * callbacks to handler methods, and then starts a process-wide background loop. Most boolean
 * properties read live values from a static settings object, and the read-only setter turns these
 * into organizer flags. Helpers rewrite bracket links in incoming text and turn dropped byte data
 * into link strings, and a nested binder limits that data's deserialization to byte arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__;

public partial class __xx_xxx_____xx___xxxxxx : VBox, Ixlerio.Notes.IIxlerioNotesEditor
{
    /// <summary>
    /// Sleep interval of the background loop, in milliseconds: 10000 ms gives one pass about every
    /// 10 seconds.
    /// </summary>
    private const int ___xx___xxxxx_x_xxxx___x = 10000;

    private const int _x_x_xxxxxx___x__xxx___ = 100;

    /// <summary>
    /// Filled through the out parameter in the constructor. The Organizer, Document and view
    /// properties below all read through it, so they need the constructor to have reached that
    /// call.
    /// </summary>
    private readonly Ixlerio.IIxlerioWrapperView _x_x___xxx_x______x_x;
    /// <summary>
    /// The data source passed to the constructor. Other members cast it to a more specific type, so
    /// a data source of another type makes those casts throw InvalidCastException.
    /// </summary>
    public readonly WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx _xxx__xxxx___x___x_x__;
    /// <summary>
    /// Built from the data source and this editor. Its method is installed as an organizer
    /// callback, and it is called when the flag is set.
    /// </summary>
    public readonly WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_.__xxx__xx__x_xxx__xxx __x_xxx_xx_x____x__x_x;

    /// <summary>
    /// Optional caret override. While it is non-null, the caret property returns it instead of the
    /// organizer's selection caret.
    /// </summary>
    private Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ __x__x__xxxxxx_x__xx_x_;
    private _xxx_x_xxxxxx__xx_____x_ __xx___xx_x__xxxxxx_xx;
    private __x_x_x__xx_x_x_xxx__ _______x____x____xxxx;
    private WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_._xxxxx_____x__x___x___x __x___xxx__xxxx____;
    private Ixlerio._x_xx___x_xxx_x_x___xxx_.___xxx_____xxx_x____x__ _x___xx____xx_x___xx__x_;
    /// <summary>
    /// Backing field for the read-only property, which also updates organizer flags whenever it is
    /// set.
    /// </summary>
    private bool __x_xx__xxx__x__xxxx____;

    /// <summary>
    /// Created with this editor and the read-only flag and packed first, above the view. It is
    /// hidden when the constructor's showToolbar is false.
    /// </summary>
    public readonly _xxxx_x_xxxx____x_xx_x_x _x_x___x__x_xx___xxxx___;
    private ___x_x__x___x_x__xx___xx _x_x__xx___x_x_xxxx___x;
    private readonly WelreLio._xx__xx___xxxx_x___x____._xxxxx_x_x_x_xxx__x____.____xx__xxxx__xx_x___xx_ __x_xxx_xx___x___xxxx_x;
    private Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ __xx__x_x__xxx_x__x__x;
    private __xx_xxx_____xx___xxxxxx.___x_x____x__x_____x__x_ ____xx_x___xx___xxx_xx__;
    private const int _____xxx_x___xx__x_x__x_ = 100;
    private List<WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._______x___xx_x__x______> ___xx____xxx___xxx_;
    private Guid __xxx__xxxxx_xxxx_xxx_xx;
    private bool _xx_xxxx__x__xxxxxx__x__;
    private WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____ _x___x_xxx_____x_xxxxxx;
    private bool _xx__xxx__xx__xx__x_xx_;
    private DateTime ___x_xxx_x_xxxx__x_x___x;

    /// <summary>
    /// Raised on every mouse-down in the view, carrying X, Y and the button, with this editor as
    /// sender.
    /// </summary>
    public event EventHandler<__x__xxxxx__x_xx___xx_xx> __x_x_xx__xxx___x_xx__x;

    /// <summary>
    /// Re-raises the view's EditorResized with this editor as sender, so listeners need not hold
    /// the view.
    /// </summary>
    public event EventHandler<Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorResizeEventArgs> __x__xxxxxxx__xx_x_xx_;
    public event EventHandler<Ixlerio.___xxx________xx_xxx___.__xxxxx_x__xx___x_xx___> __x__xx___x____x_xxx___;
    public Ixlerio.IIxlerioOrganizer _xx_x_x_xx____xxx_x____ => _x_x___xxx_x______x_x.Organizer;
    public Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_ __xxx__xxxx_x_x_xx_x_x__ => _xx_x_x_xx____xxx_x____.Document;
    public Ixlerio.IIxlerioWrapperView _x_xxxx______xx__xxx_x_x => _x_x___xxx_x______x_x;

    public event EventHandler<KeyEventArgs> KeyPressed;
    /// <summary>
    /// Position-dependent XOR of each character. The seed is the sum of the key's first four
    /// characters, so the key must be at least four characters long or indexing throws. Character i
    /// is XORed with (seed + i * 7) % 255: index 0 uses seed % 255 and index 1 uses (seed + 7) %
    /// 255. Running the result through again with the same key gives back the input.
    /// </summary>
    private static string __xx__x_x_x_____x_xx_(string input, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = input.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }

        return new string(chars);
    }

    /// <summary>
    /// Each of these properties reads the static settings object on every access and caches
    /// nothing, so changed settings show at once.
    /// </summary>
    public bool __x_x_xxx__xxx____xx__xx =>
        _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x__xxx_xxx___xxx_xx_;

    public bool _xxx_____xxx___x__x__ =>
        _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx__xxxx_x_x__xx___x___;

    public bool __xxxx__xxxxx_xx_____xxx => _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x_x__xxx___xxxx;

    public bool _xxx__x_x__xx_x_xx__x_x_ => _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x_xxx_xxxxxx____x____;

    public bool ___xxx_x__xx__xxx_x_ => _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x___xx_xx_x___x__x_x_x;

    public bool _x_x_x__x_xx_xx___xxx => _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.____xxx__xx_xxx__x__xxx_;

    public bool __xxx_xx_xxxx_x____x__xx => _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x________x_xxx__xxx;

    public bool _xx___xxxx___x_x______ => _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx_xx_xxx_x_x_xx___x_;

    public bool __xx__xx__x______xx____x => _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx_x_____x_xxx___x___;
    public bool _xx_____xxxx_xx____ => _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x_x________xxxx;

    public WelreLio.__xxx_x_xxxx_____x_xxx_.____x__x_x_____xxxxxx_xx _xx__xxxx_x__xxxxx__x___ => _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x___x_xx__x_x__x___x_;

    public int ____x_xxxx__xx___x_x_x_ => _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xxxxxx__x_xxx_xxxx_xx;

    public bool _xxxxxxx_x__xxx_xxx => _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xxxx____x_x_xxxxxxxxx_x;

    /// <summary>
    /// Casts the data source on each read, so it throws when the data source is not that type.
    /// </summary>
    public WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx____xxx_x_x_x__x___ __x___x_xx__xx____xxx_ =>
        ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xxx__xxxx___x___x_x__).___xxx__x__x____x_xxxx__.__xxxx_xx_xxx__xxx__x;

    public Ixlerio.___xxx________xx_xxx___.SavedSelectionState __xxx_x____x_x__x__xx_ { get; set; }
    public Ixlerio.___xxx________xx_xxx___.SavedSelectionState ______x_x______x____ { get; set; }
    public string _x___x__x_x____xx_x_x_x_ { get; set; }
    public string _x__xxx__x_x_xxxxxx___ { get; set; }
    public string __xx___xx_x__x___x___ { get; set; }

    public Widget _xxx____x_xx___xx_xx { get; private set; }

    /// <summary>
    /// Returns the override caret while one is set, otherwise the live caret of the organizer's
    /// selection.
    /// </summary>
    public Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ _x__xxx_xx_x_x___xx_x__ =>
        __x__x__xxxxxx_x__xx_x_ != null
            ? __x__x__xxxxxx_x__xx_x_
            : _xx_x_x_xx____xxx_x____.Selection.Caret;

    /// <summary>
    /// Link text under the current selection. It is empty when TryGetLink fails or when the text
    /// starts with neither the shared prefix plus Thought nor the shared prefix plus Link.
    /// </summary>
    public string __x_x_xxxxx__x__x___
    {
        get
        {
            string text;
            if (!_xx_x_x_xx____xxx_x____.Document.TryGetLink(
                    _xx_x_x_xx____xxx_x____.Selection,
                    out text))
            {
                return "";
            }

            // Thought links are returned from the else branch. Any other text gets a second check
            // for the Link kind before falling through to the empty result.
            if (!text.StartsWith(WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_._xxxxx______xxxx_xx_xx_._x_xx__xx_xx_xxxxxxx__ +
                                 WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_._xxxxx____x__xx_x_xx_x_x.Thought))
            {
                if (text.StartsWith(WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_._xxxxx______xxxx_xx_xx_._x_xx__xx_xx_xxxxxxx__ +
                                    WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_._xxxxx____x__xx_x_xx_x_x.Link))
                {
                    return text;
                }
            }
            else
            {
                return text;
            }

            return "";
        }
    }

    /// <summary>
    /// Looks the item up through the data source, then formats the result with a static helper.
    /// </summary>
    public string _x__x_xxx_xx_xx__xx___x_(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x item) =>
        __x__xx__xxxxx_x_xxxxx._xx_xx_____x_xxxx__xxx_(
            _xxx__xxxx___x___x_x__.___xx_xx_____x_xx_x_x__x(item));

    /// <summary>
    /// True only when the platform reports GTK.
    /// </summary>
    public bool ____xxxx_xx____x__x__x__ => WelreLio.Common.PlatformInfo.IsGtk;

    /// <summary>
    /// Forwards the two values to the handler only while the flag is set. Otherwise it does
    /// nothing.
    /// </summary>
    internal void _xxx_xxxxxxx___xxx____x_()
    {
        if (_xx___xx__xx_xxxxxx_xxx_)
        {
            __x_xxx_xx_x____x__x_x.___xxx_xx__x__xxxx__xx(___x_xx_xxxxxxxxxx____xx, ____x_xx_x_xxx_xx__xxx_);
        }
    }

    /// <summary>
    /// Starts the background loop at most once per process, guarded by a static flag. The loop
    /// never ends: it calls the static method, logs any exception and sleeps, so one failing pass
    /// does not stop later ones.
    /// </summary>
    private static void ______x_x_xx__xxx_x_()
    {
        if (__x_x_x_xx__xx_xxx___xxx)
        {
            return;
        }

        // The flag is set before the task starts, so editors constructed later return at the check
        // above.
        __x_x_x_xx__xx_xxx___xxx = true;
        Task.Run(() =>
        {
            while (true)
            {
                try
                {
                    _xxxx__x__x___xx_xxx____._x_x_x_____x_xx____xxxxx();
                }
                catch (Exception ex)
                {
                    // Logs the full exception text after a message decoded by the XOR helper,
                    // under the number 139, and the loop keeps running.
                    _____x_xxxx_____x_x_____.__xx_xxx_x_xxxxx__xxxx(
                        WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                            string.Concat(__xx__x_x_x_____x_xx_("þºªµ§ª\u008C\u0083\u009DÚahepvQ\u000CDR($*v-\u0016\u0004\u0011\u001Cóôçûû\u0083ËÄÌÐë¾µ\u00AD\u0087É\u009E\u0098\u008Ac~.;", "=ô\u0098ðÁ\u0013\u0012?ây]U\t"), $"{ex}")),
                        139);
                }

                Thread.Sleep(___xx___xxxxx_x_xxxx___x);
            }
        });
    }

    /// <summary>
    /// False when there is no current instance. Otherwise it is that instance's flag.
    /// </summary>
    public static bool _x__xxx_x_x___xx_xx_xx_x
    {
        get
        {
            _xx__xxxx__x_x____xxxxx current = _xxxx__x__x___xx_xxx____.___x________x____xxx__x_;
            return current is not null && current.____x____x_x___xx__x_x__;
        }
    }

    /// <summary>
    /// Null-checks each link of the chain before reading the final flag, so a missing instance or
    /// member gives false instead of throwing.
    /// </summary>
    protected static bool __xx_xxx_xxx__xx_x_x_xx_ =>
        _xxxx__x__x___xx_xxx____.___x________x____xxx__x_ != null &&
        _xxxx__x__x___xx_xxx____.___x________x____xxx__x_._xx___xxxxxx__x_xxxx_x_x != null &&
        _xxxx__x__x___xx_xxx____.___x________x____xxx__x_._xx___xxxxxx__x_xxxx_x_x.____x_x_x_xxx_xx__xxx__;

    /// <summary>
    /// The current editor only when the check above holds, otherwise null, so callers must handle
    /// null.
    /// </summary>
    protected static __xx_xxx_____xx___xxxxxx _x_xx_xxx_x____xx__xx__ =>
        !__xx_xxx_xxx__xx_x_x_xx_
            ? null
            : _xxxx__x__x___xx_xxx____.___x________x____xxx__x_.__x_xx____xxxx_________;

    /// <summary>
    /// The setter stores the value and then updates the organizer. The first organizer flag is
    /// forced true by one setting. Otherwise it mirrors the read-only value, but only when a second
    /// setting allows it. Example: value true with both settings false gives false for that flag,
    /// false for the next one (it needs read-only false) and false for the flag after it.
    /// </summary>
    public bool _xxx_x__x__xxx_xx__x__x_
    {
        get => __x_xx__xxx__x__xxxx____;
        set
        {
            __x_xx__xxx__x__xxxx____ = value;
            if (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xxxx_x_x___x_x_x_x__)
            {
                _xx_x_x_xx____xxx_x____.__x__x_x__x___x__x_x__ = true;
            }
            else
            {
                _xx_x_x_xx____xxx_x____.__x__x_x__x___x__x_x__ = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x_xxx__xxxx_xx_xx_xx_
                    ? __x_xx__xxx__x__xxxx____
                    : false;
            }

            _xx_x_x_xx____xxx_x____._xx____xxxxx_xx_x___xxx = !__x_xx__xxx__x__xxxx____ &&
                                                              _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx
                                                                  ._xxxx__xx_xxxx__x_xx_xxx;
            _xx_x_x_xx____xxx_x____.___xxxxx_xx__x_xx_x_x = !__x_xx__xxx__x__xxxx____;
            // The second widget is changed only when turning read-only on and only if it exists,
            // since this setter already runs in the constructor before that widget is created.
            if (!__x_xx__xxx__x__xxxx____ || _x_x___x__x_xx___xxxx___ == null)
            {
                return;
            }

            _x_x___x__x_xx___xxxx___._x_xxx__x__x__xxxx__x__x = false;
        }
    }

    /// <summary>
    /// Multiplies the current editor's value by the factor and does nothing when there is no
    /// current editor. Example: 2 with factor 1.5 becomes 3.
    /// </summary>
    public static void _x_xx___xx_x_xx____xxxx_(float factor)
    {
        var editor = _x_xx_xxx_x____xx__xx__;
        if (editor != null)
        {
            editor.______x__x__xx_x_x_x_x__ *= factor;
        }
    }

    public __xx_xxx_____xx___xxxxxx(WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx dataSource,
        ___x_x__x___x_x__xx___xx owner,
        Ixlerio.___xxx________xx_xxx___.___xxxxxxx_x_x___x__xx styleSettings,
        Ixlerio.DocumentKind wrapperOptions, bool isReadOnly,
        bool fixedScale, bool showToolbar)
    {
        // The view must be created before any organizer access, because Organizer and Document
        // read through the field filled by the out parameter.
        _x___xx____xx_x___xx__x_ = new Ixlerio._x_xx___x_xxx_x_x___xxx_.___xxx_____xxx_x____x__();
        _xxx__xxxx___x___x_x__ = dataSource;
        _x_x__xx___x_x_xxxx___x = owner;
        __x_xxx_xx___x___xxxx_x =
            _x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<WelreLio._xx__xx___xxxx_x___x____._xxxxx_x_x_x_xxx__x____.____xx__xxxx__xx_x___xx_>();
        _xxx____x_xx___xx_xx = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.___xx__x___xxxx____x____(
            wrapperOptions, true, out _x_x___xxx_x______x_x);
        // Starts read-only. The handler attached next restores the requested isReadOnly value when
        // the organizer raises its event, and then passes this editor to a static method.
        _xxx_x__x__xxx_xx__x__x_ = true;
        _xx_x_x_xx____xxx_x____._xxxxxxxxxxx_x_x___xx_xx += delegate
        {
            _xxx_x__x__xxx_xx__x__x_ = isReadOnly;
            __x___xxxxxxxxx___xxx_xx._x_xxx__xx_x__x___x____(this);
        };
        if (isReadOnly)
        {
            _xx_x_x_xx____xxx_x____._____x____xx_xxxx__xxx_();
        }

        // Style settings are assigned before the apply call that uses them.
        __xxx__xxxx_x_x_xx_x_x__._xxxx_xxxx__x__x__x___xx = styleSettings;
        __xxx__xxxx_x_x_xx_x_x__.__xxx___xx__x____xxx_x();
        // Needs the data source assigned above, because it is built from that field.
        __x_xxx_xx_x____x__x_x = new WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_.__xxx__xx__x_xxx__xxx(
            _xxx__xxxx___x___x_x__, this);
        _x__xxx_xxx__xx__x____xx();
        _xx_x_x_xx____xxx_x____._xx__x__x_xx__x_xxxxxx__ = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xxx__xxxxxx_xxxxx_x__;
        _xx_x_x_xx____xxx_x____.__x____x__xx__xx_xxx = 100;
        _xx_x_x_xx____xxx_x____._x__x________xx_xxxxxx_x = ____xxxxx__x__xx__x__x_x;
        _x_x___x__x_xx___xxxx___ = new _xxxx_x_xxxx____x_xx_x_x(this, isReadOnly);
        _x_x___x__x_xx___xxxx___._x_x_xxxxxxxxxxx__x_____ = true;
        __x___xxx__xxxx____ = new WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_._xxxxx_____x__x___x___x(
            (WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)dataSource,
            _x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<Ixlerio._x__x_x_xx_xxxx___xx__xx>(),
            WelreLio.Common.PlatformInfo.IsGtk);
        _xx_x_x_xx____xxx_x____._____xx_x____xx_x__x___x = (Ixlerio.__xxx_xxx__xxx____x__x)__x___xxx__xxxx____;
        // The second widget is packed first with default options, and the view widget is packed
        // with expand set to true.
        Spacing = 0.0;
        PackStart(_x_x___x__x_xx___xxxx___);
        PackStart(_xxx____x_xx___xx_xx, true);
        if (fixedScale)
        {
            // A fixed scale pins the view's scale value to 1.
            _x_x___xxx_x______x_x.___x__x__xxxxxx_x____x__ = 1f;
        }

        if (!showToolbar)
        {
            _x_x___x__x_xx___xxxx___.Visible = false;
        }

        _x_x___xxx_x______x_x.EditorResized += delegate(object sender,
            Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorResizeEventArgs e)
        {
            __x__xxxxxxx__xx_x_xx_?.Invoke(this, e);
        };
        __xxx__xxxx_x_x_xx_x_x__.__x_x__xx____x_____ += ___x_____xxx_x________;
        _x_x___xxx_x______x_x.EditorMouseDown += delegate(object sender,
            Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorMouseEventArgs e)
        {
            __x_x_xx__xxx___x_xx__x?.Invoke(this,
                new __x__xxxxx__x_xx___xx_xx(e.X,
                    e.Y, e.Button));
        };
        _x_x___xxx_x______x_x.EditorKeyDown += _xx_xxx_xx__x_x___xxx;
        _xx_x_x_xx____xxx_x____.____xx__xxxxx___x_x___x += ___x__x__xx__xxxxx___x_;
        _xx_x_x_xx____xxx_x____.__x___xx__x___xxx_x_xxx = _xx_x_xx____xx_xxxxx_x__;
        _x_x___xxx_x______x_x.__x_x__xx_____xx___x____ = _x_xx__xx___x_x_x_x_x_;
        _x_xxxx______xx__xxx_x_x.EditorMagnified += _______x____xxxxx_xx_x_x;
        _x_x___xxx_x______x_x.LinkClicked += _x_x_x_x_x_xxxxx_xx_x___;
        _x_x___xxx_x______x_x.WordClicked += __x_xx_xxxxx____x_xx__xx;
        _x_x___xxx_x______x_x._x_xxxxx__x_xx__xx___xx_ += _xx_xxxxx__x__xxxx__xx__;
        _xx_x_x_xx____xxx_x____.__x_xxx_xx_____xxx___ += _xxxxxxx_x____x_xxxxx_;
        _xx_x_x_xx____xxx_x____._x_xxx__xxx__x_xx__x_x_ += _xxxx_xxx__xx_x__x__x_xx;
        _xx_x_x_xx____xxx_x____.__xx_xxx__xxxxxxx___xx += __xx_x_x_x_x__x_xxx__x_x;
        _xx_x_x_xx____xxx_x____.__xxxxx_xxx__xxx____xx_ = _xxx_xx__xx___x_x__x__x_;
        _xx_x_x_xx____xxx_x____._xx_xxx_xxxxxx__xx___ = _x____xx_x__x__x_x_x___;
        _xx_x_x_xx____xxx_x____.__xxxxxxxx_x_x___x_x__xx = _xx__xx__x_xx___x_xx_xx;
        _xx_x_x_xx____xxx_x____._xxx__x_x__xx__x__x____ = ____xx_x___x_x__x_x_xx;
        _xx_x_x_xx____xxx_x____.__xxxxx_xxx__xxxxxx = __xxx__x_xxx_x_x___xx___;
        _xx_x_x_xx____xxx_x____._____x__x_x__xxx__x_ = __x_xxx_xx_x____x__x_x.__x_xxxxx____x___x___x;
        _xx_x_x_xx____xxx_x____.____x___x___xxxxxxx_xx__ += _xx_xxxxx__x__xxxx__xx__;
        _xx_x_x_xx____xxx_x____._x_x_x_xxx_xx_xxx___xx = ____xxxx_x__x__x__xx_x__;
        // Setup calls run after every handler is attached. The organizer flag is then cleared, and
        // the shared background loop is started last.
        _xx___xx_x__xx__xxxx_xxx();
        _xx_x_x_xx____xxx_x____._xx____xxxxx_xx_x___xxx = false;
        _x_x_x__xxxxxx____xx_x();
        ______x_x_xx__xxx_x_();
    }

    /// <summary>
    /// Rewrites incoming text. Each pass rescans the whole text for bracket links and picks the
    /// first match whose third group starts with the shared prefix. Every occurrence of that
    /// match's full text is replaced by its second group. The scan then starts again, until no such
    /// match remains or the text has no matches. Example: two such links take three scans, with the
    /// third finding nothing to replace. A marker string is then removed and the text goes through
    /// a final static transform.
    /// </summary>
    private string ____xxxxx__x__xx__x__x_x(string text)
    {
        List<Ixlerio.___xxx________xx_xxx___.BracketLinkReplacerBase.BracketLinkMatch> matches;
        bool replaced;
        do
        {
            matches = Ixlerio.___xxx________xx_xxx___.____xxxx_x_____x__x____x.__xxxx__xxxx_____xx____(text);
            if (matches.Count == 0)
            {
                break;
            }

            replaced = false;
            for (var i = 0; i < matches.Count; i++)
            {
                if (!matches[i].___xxxx__xx_xx__x__x_x_[2].__xxx_x___xxxxxxx_x___.StartsWith(
                        WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_._xxxxx______xxxx_xx_xx_._x_xx__xx_xx_xxxxxxx__))
                {
                    continue;
                }

                text = text.Replace(
                    matches[i].__x_x__xxx_xxxx_xxxx_xx_,
                    matches[i].___xxxx__xx_xx__x__x_x_[1].__xxx_x___xxxxxxx_x___);
                replaced = true;
                break;
            }
        } while (replaced);

        text = text.Replace(
            Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_.____xx_____x_xxxxxxx_xxx, "");
        text = Ixlerio.___xxx________xx_xxx___.___x_xx_xx_xx__xxxx_xx_x
            ._xx___xxx_xx_x_x_______x(text);
        return text;
    }

    /// <summary>
    /// On platforms that report accessible-text support, the bytes are first unwrapped from a
    /// BinaryFormatter payload restricted to byte arrays. The bytes are then parsed into a link
    /// collection, and the string of each link is returned. The result is null when parsing gives
    /// null.
    /// </summary>
    private string[] __xxx__x_xxx_x_x___xx___(byte[] data)
    {
        if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
        {
            using (var memoryStream = new MemoryStream(data))
            {
                var binaryFormatter = new BinaryFormatter { Binder = new ByteArrayOnlyBinder() };
                data = (byte[])binaryFormatter.Deserialize(memoryStream);
            }
        }

        var links = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x
            .___x__xx______x______x.___x_xx______x__x_x_x_._x__xx_x_x_xxxxxx_xx__x_(data);
        string[] result = null;
        if (links != null)
        {
            result = links.__x__x__x__xx___x_xxx__
                .Select((WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____ link) =>
                    link.____xxx_xxx_x__x_xx_x__x).ToArray<string>();
        }

        return result;
    }

    /// <summary>
    /// Binds only the full name of byte[] and throws SerializationException for any other type. Any
    /// payload holding other objects therefore makes Deserialize fail instead of creating them.
    /// </summary>
    private sealed class ByteArrayOnlyBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(byte[]).FullName)
            {
                return typeof(byte[]);
            }

            throw new SerializationException("Unexpected type in dropped data: " + typeName);
        }
    }
}
