/*
 * Hosts a note editor as a vertical box: a toolbar on top and a platform-built content widget
 * below. The content widget comes from the wrapper view that the constructor creates. The
 * constructor creates that view first, because the organizer and settings properties are read
 * through it, and then wires view and organizer events and callbacks back into this instance.
 * Several read-only properties pass flags through from the shared configuration object, and the
 * up-to-date setter turns that state into organizer flags. A static background loop, started once
 * per process, repeatedly polls a shared object with a fixed pause between calls.
 */
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio.____xxxxx_x_x__x_x___;
using Ixlerio;
using Ixlerio._xxxxxx_xxxxx_xx_xx;
using Ixlerio.__x__x_xx__xx___x_x__xx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using System.IO;

namespace WelreLio._xxxxxx_x_x_____x______;

/// <summary>
/// Neuron edit view
/// </summary>
public partial class _xx__x_x__xxx___x_xxxxxx : Xwt.VBox, IIxlerioNotesEditor
{
    /// <summary>
    ///    - check for updates on the server
    /// </summary>
    private const int ____xxx__xxx_x_xx_xx__xx = 10000;

    /// <summary>
    ///  - max tabs to serialize
    /// </summary>
    private const int _xx___x_x_xxxx_x_ = 100;

    /// <summary>
    ///  - our view
    /// </summary>
    private readonly IIxlerioWrapperView ____xxx_x_x_x___xxxx_xxx;

    /// <summary>
    /// Source passed to the constructor; it is assigned once and is also handed to the helper
    /// objects built there.
    /// </summary>
    public readonly __x___xxxxxxxxxxx_xxxx__ _xxxxxxx___x_x_xxx___x_;

    /// <summary>
    /// Built in the constructor from the source and this instance; one of its members becomes an
    /// organizer callback.
    /// </summary>
    public readonly ____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___.__x_xx_x__xxx_x___x_xxx _xxxx_xxxx_xx_x_xx_xx_;

    /// <summary>
    ///  - organizer in which to show
    /// </summary>
    private _xxxx__xxxx_x_xxx_xxx___ _xx_x______xxx__x_x_;

    private ____xx___xx__xx_______ _xx_x___x_x_x_xx______x;

    /// <summary>
    ///  - colorizer used for tab formatting
    /// </summary>
    private _x____x__x_xxxxxx_xxx__x __x_x__xxx__xxx___x_x;

    /// <summary>
    ///  - editor of neuron note
    /// </summary>
    private ____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___.__x___xxx_xxxxxx_x_x__x_ __x_xx_xx_x___xx__xx_x;

    /// <summary>
    ///  - when it changes at server side (how it looked)
    /// </summary>
    private ____xx_xx_x______x_xx_ ___xxxxxxx_x_x_x___x;

    /// <summary>
    ///  - whether is up to date
    /// </summary>
    private bool __x_xxxx__xxxx__xx_xx___;
    
    /// <summary>
    /// Toolbar created in the constructor with the up-to-date flag; it stays null until then, which
    /// the up-to-date setter allows for.
    /// </summary>
    public readonly ____x_x_xx__x___x__x__x _x_x__x__x__x_xxxx_xx___;

    /// <summary>
    ///  - pages list for quick navigation
    /// </summary>
    private ___xx_______x___xx__xxx_ _xxx__x_____x_xx_xx_xx;

    /// <summary>
    ///  - scanner of addresses and things in notes
    /// </summary>
    private readonly _x__xx_xxx___x_xxxxx__xx.__x_x____x_x_x_x_xxx_x__._xx__xx____xx_x_x__xxx_ __x_x___x_xx_xxx___x___x;

    /// <summary>
    ///  - neuron currently shown
    /// </summary>
    private _xxxx__xxxx_x_xxx_xxx___ ___xxxx_xxxx____xx_x;
    /// <summary>
    ///  - wrap in which it is hosted within
    /// </summary>
    private _xx__x_x__xxx___x_xxxxxx.___xxx__xx__x_____x____x _xxxxxx__x_xx__x_xx_xx_;

    /// <summary>
    ///  - max tabs to show
    /// </summary>
    private const int _xx__xxxx_x___xx______x = 100;

    /// <summary>
    ///  - list with visited items
    /// </summary>
    private List<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx__x_x__x_xxx_x_> _x_xxx___xxxx________;

    /// <summary>
    ///  - current level
    /// </summary>
    private Guid _xx_xx____x_xx__x____x;

    /// <summary>
    ///  - true while processing history
    /// </summary>
    private bool _xx_x______x__xxx__xx_xx;

    /// <summary>
    ///  - current shown
    /// </summary>
    private _x__xx_xxx___x_xxxxx__xx._xx_x__xxx_xx_xx_xxx__ _xxx___xx_x__xxxx_x_xxx_;

    /// <summary>
    ///  - true if is focused
    /// </summary>
    private bool _xx__xxx____xxxx_____x_;

    /// <summary>
    ///  - last focus time (to avoid some glitches)
    /// </summary>
    private DateTime _x_xxxx_x___xx_x_____xx_;

    /// <summary>
    /// Content widget returned by the platform factory, which also supplies the wrapper view
    /// through an out parameter; it is packed as the expanding child.
    /// </summary>
    public Xwt.Widget ___x__xx____x____x__xx_
    {
        get;
        private set;
    }

    /// <summary>
    /// Raised with this instance as sender, rebuilding the view's event arguments from three of
    /// their values.
    /// </summary>
    public event EventHandler<__xx_xxxx_x_xxxxx___xxx> _x__x_xx____xx__x_x___;

    public event EventHandler<_xx_x__x____x_xx_xxx> __xxx_xxxxxxx_x____x__x;

    public event EventHandler<Xwt.KeyEventArgs> KeyPressed;

    /// <summary>
    /// Each of these flags is read from the shared configuration object on every access, so it
    /// follows later setting changes rather than the values seen at construction.
    /// </summary>
    public bool ____xx_xxxxxxx__xxxxx_xx => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x__xxxx__xxx_xxx__x___;

    public bool _x____x_xx__xxx_xx_xx_x => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx___x____x___x_xxxx_;

    public bool _x___x_x___xxx__xx__x__x => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____x__xx_xxxx_xx_xx___;

    public bool ____x__xxxx__xx_xxx_x___ => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx_xx_x_xx_xxx__x_x__;

    public bool _xx_xx_xx_x_x_____xxxx_x => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx_xxxx__xxx_x_xxx__;

    public bool _x___xxx___x_xx_xx_x____ => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x_xx__x_xxxxx_xx__x_;

    public bool ___xx____xxx_x_x_x_xx__x => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_____x_xxx_x___xxx_xxx;

    public bool _x____xxxx_xxxx__x_xx_x => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x_xxx_x_x_xx_______x;

    public bool _xxxx__x__xx___x__xx__x => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__xx__x_x___x_____xx;

    public bool __x____xx_x__xx_x_xx => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx_____x_x_xxx_xx_x_x;

    /// <summary>
    ///  - current config
    /// </summary>
    public ___xx__x_x_xx_x___xxx___ _x_x__x___x_xx_x__xx___ => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_x__xxx_xx_xx__x_xx;

    public int _xx_xxxx____xxx____x_x => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx___x___x_xx__x__x_x_;

    public bool _x_xx_x_x___xxxx___x__x_ => ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_____xxxx___xx__xx____;

    /// <summary>
    /// Casts the source to a concrete type, so a source of any other type makes this getter throw
    /// InvalidCastException.
    /// </summary>
    public _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._____xxxxxxxx__x_x_xx_x_ _x_x_xxx___x__x____xx => ((_x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).__xx_x___x__xxxxxxx__._xxxx__xx_x_xx_x_x__x_x_;

    public __x_______xx__x___xxx___ _x_xxxxx_____xx__x__x__x
    {
        get;
        set;
    }

    public __x_______xx__x___xxx___ ___xxxxx_____xxx____x_xx
    {
        get;
        set;
    }

    public string _xxx_xx_xx___x_______
    {
        get;
        set;
    }

    public string _x_x___xx___xx__x______x
    {
        get;
        set;
    }

    public string _x__x_x_x___x_x_x_x_xxx_
    {
        get;
        set;
    }

    /// <summary>
    /// Falls back to the organizer's default entry whenever no organizer entry has been assigned to
    /// this editor.
    /// </summary>
    public _xxxx__xxxx_x_xxx_xxx___ ___x_x_x_xx_xxxxxx__x
    {
        get
        {
            if (_xx_x______xxx__x_x_ == null)
            {
                return __x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_x_x___xx_x__x_xxxx_xx;
            }
            else
            {
                return _xx_x______xxx__x_x_;
            }
        }
    }

    /// <summary>
    /// Looks the item up through the source and converts the result with a static helper.
    /// </summary>
    public string __x_____x_x_x_xxxx___(_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x item)
    {
        return __xx__x____x_xxx_xxxx_.__x_xxx___x___x_xx_x__x_(_xxxxxxx___x_x_xxx___x_.___x__x__xx___x_x____xx_(item));
    }

    /// <summary>
    /// Requires a key of at least four characters, or indexing throws. The four character codes are
    /// summed into a char, and each character is XORed with (seed + 7·i) % 255, because % binds
    /// tighter than ^. With seed 100, position 0 uses 100 and position 1 uses 107. Running it twice
    /// with the same key restores the input.
    /// </summary>
    private static string ___xx_xx___x_xx_xx_xx__x(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
        }

        return new string(chars);
    }

    public bool _xx_xx__xxx__x_x_xx___x_ => __xxx_xxx___x_x_____xxx_.IsMac;

    /// <summary>
    /// Returns the stored value only when it begins with the shared prefix followed by one of two
    /// specific values; a missing value or any other prefix gives an empty string.
    /// </summary>
    public string _x_x___xxxxx____xx_x_
    {
        get
        {
            if (__x____x_____x_xx__x_x.__xx___x_xxx__x_____._xxx_x_xx____x__x_xxx_(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_, out var value))
            {
                if (value.StartsWith(____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xxxxxx_x__x__xxx._x_xxx__x__x_______xx___ + ____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xx____x_x_xx______xx._xxx_xx____x___xx_xx.ToString()) || value.StartsWith(____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xxxxxx_x__x__xxx._x_xxx__x__x_______xx___ + ____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xx____x_x_xx______xx._xx_xx___xxxxx__x_x_.ToString()))
                {
                    return value;
                }
            }

            return "";
        }
    }

    /// <summary>
    /// Does nothing unless the flag is set; otherwise passes two values to the helper created in
    /// the constructor.
    /// </summary>
    internal void __xxx_x_x_x_x___xx__()
    {
        if (_xx___xxx____xx__x__xx_x)
        {
            _xxxx_xxxx_xx_x_xx_xx_.___x___x_xx_x_xxx__x_x_x(_x___x_xx__x_xxx_xxx____, _____xx___xx_x_x___xxx_x);
        }
    }

    /// <summary>
    /// A static flag makes later calls return at once, so every instance shares one loop. The loop
    /// never ends: exceptions are logged and it carries on, sleeping for the update interval after
    /// each pass.
    /// </summary>
    private static void ___xx_x_xx_____x__xx_x_()
    {
        if (_x_xx__xxxx_x__x_x_xxx_)
        {
            return;
        }

        _x_xx__xxxx_x__x_x_xxx_ = true;
        Task.Run(() =>
        {
            while (true)
            {
                try
                {
                    _x_xxx_xxx___xx___xxxxx_.__x__x_x_x__x__xxx_();
                }
                catch (Exception exception)
                {
                    _x___xx_____xx___x_x_x_x.____xx____x____xx_______(__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx_xx___x_xx_xx_xx__x("", "fy~_Ý") + $"{exception}"));
                }

                Thread.Sleep(____xxx__xxx_x_xx_xx__xx);
            }
        });
    }

    /// <summary>
    /// True only when a current shared object exists and its flag is set.
    /// </summary>
    public static bool _x_xxxxx_____xxx__x__xxx
    {
        get
        {
            var current = _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___;
            return (current != null && current._xxx__x___xx_x__x____xx_);
        }
    }

    public event EventHandler<_xxx__xxx__x_x____x_____> __xxxx_xx___x__xx_x_x;

    /// <summary>
    /// Read through the wrapper view, so it can only be used after the constructor has assigned
    /// that view.
    /// </summary>
    public IIxlerioOrganizer __x____x_____x_xx__x_x
    {
        get
        {
            return ____xxx_x_x_x___xxxx_xxx.______xxx____xxxx_xx_x_;
        }
    }

    public _xxxxx_x_x_____xx__x_xx __x__xx__x__xxx____xx
    {
        get
        {
            return __x____x_____x_xx__x_x.__xx___x_xxx__x_____;
        }
    }

    public IIxlerioWrapperView _x_xxxxxxx_xxxxxx__x_
    {
        get
        {
            return ____xxx_x_x_x___xxxx_xxx;
        }
    }

    /// <summary>
    /// The setter turns one flag into several organizer flags. If the first config flag is on, the
    /// organizer flag is forced true. Otherwise it mirrors the up-to-date value when the second
    /// config flag is on, or becomes false when that flag is off. Two more flags follow the inverse
    /// of up-to-date, and the toolbar flag is cleared only once the toolbar exists.
    /// </summary>
    public bool _xxx__xxx_____x_xxx_x__
    {
        get
        {
            return __x_xxxx__xxxx__xx_xx___;
        }
        set
        {
            __x_xxxx__xxxx__xx_xx___ = value;
            if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__x_xx_x__xx____xxxxx)
            {
                __x____x_____x_xx__x_x._x____x__xx_x__x_x_x___ = true;
            }
            else
            {
                __x____x_____x_xx__x_x._x____x__xx_x__x_x_x___ = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_______x____x_x__ ? __x_xxxx__xxxx__xx_xx___ : false;
            }

            __x____x_____x_xx__x_x.____xx____x____xx__xxx__ = !__x_xxxx__xxxx__xx_xx___ && ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx_xx_x___xx_xxx_xxx_;
            __x____x_____x_xx__x_x.____x_xx______x_xxxxxx = !__x_xxxx__xxxx__xx_xx___;
            if (__x_xxxx__xxxx__xx_xx___ && _x_x__x__x__x_xxxx_xx___ != null)
            {
                _x_x__x__x__x_xxxx_xx___.___xxx__x_x_x_xx_xx___ = false;
            }
        }
    }

    /// <summary>
    ///  - change the note editor font size
    /// </summary>
    public static void __x__x_xxx__x__xx__x_x_(float factor)
    {
        // Multiplies the current editor's size by the factor, so 1.1 turns 12 into 13.2; if no
        // editor is reachable, nothing happens.
        var editor = _____xx_xxx_x_xxx_xx__xx;

        if (editor != null)
        {
            editor.__x_____x_x_xxxx_xxx__xx *= factor;
        }
    }

    /// <summary>
    /// The &amp;&amp; chain short-circuits left to right, so each member is read only after the one
    /// before it has been found non-null.
    /// </summary>
    protected static bool ___xxxxxxx_xxx___xx___x_ => _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___ != null && _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.__xxx_x________xxxxx_x_ != null && _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.__xxx_x________xxxxx_x_._x_xx___x_x_x__x_x______;

    protected static _xx__x_x__xxx___x_xxxxxx _____xx_xxx_x_xxx_xx__xx
    {
        get
        {
            // Returns null unless the whole chain above holds, so callers must check for null.
            if (!___xxxxxxx_xxx___xx___x_)
            {
                return null;
            }

            return _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.__xx__xxx__x__x_x__xxxx_;
        }
    }
    
    /// <summary>
    ///  - create
    /// </summary>
    public _xx__x_x__xxx___x_xxxxxx(__x___xxxxxxxxxxx_xxxx__ source, ___xx_______x___xx__xxx_ pages, _x_x__x_xxxxx_xxxxx_x__x options, __x_x__xxx__x___x_xxxxx_ factory, bool isUpToDate, bool useFullScale, bool showToolbar)
    {
        ___xxxxxxx_x_x_x___x = new ____xx_xx_x______x_xx_();
        _xxxxxxx___x_x_xxx___x_ = source;
        _xxx__x_____x_xx_xx_xx = pages;
        __x_x___x_xx_xxx___x___x = ___xxxx_x_x_xx__x_____x._x_x__x_xx_x_x__x_____x._______xxx_x_x_xx_x__<_x__xx_xxx___x_xxxxx__xx.__x_x____x_x_x_x_xxx_x__._xx__xx____xx_x_x__xxx_>();
        // Must run before the up-to-date assignment below: that setter reaches the organizer
        // through the wrapper view that this call assigns.
        ___x__xx____x____x__xx_ = ___xxxx_x_x_xx__x_____x.Platform._____xx___xxxxx_x__xx_x(factory, true, out ____xxx_x_x_x___xxxx_xxx);
        _xxx__xxx_____x_xxx_x__ = true;
        // When the organizer raises this event, the flag is restored to the constructor's value
        // and the shared handler is notified with this instance.
        __x____x_____x_xx__x_x._xx_x__x_xx__x_x_xxx___x += (object sender, EventArgs e) =>
        {
            _xxx__xxx_____x_xxx_x__ = isUpToDate;
            ___xxxxx_xx___x_x____x_x.___x_____xx_x_x__xxxxx_(this);
        };

        if (isUpToDate)
        {
            __x____x_____x_xx__x_x._xxxxx___x_x__x_xxx__xx();
        }

        __x__xx__x__xxx____xx._xxxxx_x_xxx__xxx_x_x = options;
        __x__xx__x__xxx____xx._x__xxx_x___xxx_xxx__xxx();
        _xxxx_xxxx_xx_x_xx_xx_ = new ____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___.__x_xx_x__xxx_x___x_xxx(_xxxxxxx___x_x_xxx___x_, this);
        __xxxxxxx_x__x____x__x__();
        __x____x_____x_xx__x_x._xxxxx____x___xx__xxxx = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxxx_xxx________xx_xx_;
        __x____x_____x_xx__x_x.__xx____x_xxxxxxx__x__x_ = 100;
        __x____x_____x_xx__x_x._xxx_x_xx_xxx_xx_x__x_x = ___xx___xxx_xx_______x_x;
        _x_x__x__x__x_xxxx_xx___ = new ____x_x_xx__x___x__x__x(this, isUpToDate);
        _x_x__x__x__x_xxxx_xx___._x_x___x__xxx_xx_xx_x__x = true;
        // The source is cast to a concrete type, so construction fails if the source is not that
        // type.
        __x_xx_xx_x___xx__xx_x = new ____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___.__x___xxx_xxxxxx_x_x__x_((_x_x_x__xx_xxxx_xx__x_xx)source, ___xxxx_x_x_xx__x_____x._x_x__x_xx_x_x__x_____x._______xxx_x_x_xx_x__<_x_x_xxxxxx_xxx_xxxxxx__>(), __xxx_xxx___x_x_____xxx_.IsMac);
        __x____x_____x_xx__x_x.__xxxxxxxxx_x_x__xxx____ = (Ixlerio.____xx__xx_x___xx_x_x_)__x_xx_xx_x___xx__xx_x;
        Spacing = 0;
        // The toolbar is packed without expanding, and the content widget below takes the
        // remaining space.
        PackStart(_x_x__x__x__x_xxxx_xx___, false);
        PackStart(___x__xx____x____x__xx_, true);
        if (useFullScale)
        {
            ____xxx_x_x_x___xxxx_xxx._x____xxx__x__x__x_xx_x = 1;
        }

        if (!showToolbar)
        {
            _x_x__x__x__x_xxxx_xx___.Visible = false;
        }
        
        // wire
        ____xxx_x_x_x___xxxx_xxx.___xxx_______x___x_x_x__ += (sender, e) => __xxxx_xx___x__xx_x_x?.Invoke(this, e);
        __x__xx__x__xxx____xx._xx_xxxxx_xx__x___xx_xx += _xxxxxx__xxx__xx_xx;
        ____xxx_x_x_x___xxxx_xxx._xx___x____x__xx_xxx__x_ += (sender, e) => _x__x_xx____xx__x_x___?.Invoke(this, new __xx_xxxx_x_xxxxx___xxx(e.___xx____xxx_x_xxx___x, e._____xx___x__x_x_x_, e._____x_______xx___x___));
        ____xxx_x_x_x___xxxx_xxx.___xxxx__xxx_xx_____x__ += __x__x_xxx_x______x_x__x;
        __x____x_____x_xx__x_x.__x_xxxxx____xxx___x____ += ____xx__xxx_xxx____x_;
        __x____x_____x_xx__x_x.__xx_x_xxx__xxxxxx__x_ = _xxx___x_xx_x__xx_xx_xx;
        ____xxx_x_x_x___xxxx_xxx.__xxx_x___x__xxxx__x____ = __xxxxx__x_xx__xxxx___x_;
        _x_xxxxxxx_xxxxxx__x_.___x__x_xxxxxxx_xxxx_ += __xxx_xxx__x_xx____xx__;
        ____xxx_x_x_x___xxxx_xxx.__xx_xxx_____x_x__x___x += __x_____xxx_xxxx_xx___;
        ____xxx_x_x_x___xxxx_xxx.__x_x___xx____xx_x_xxx__ += _x_xx___x___x_x___xx___;
        ____xxx_x_x_x___xxxx_xxx._x___xxx__xx___xxx_xxx_ += ___xx___x_____x_x____xxx;
        __x____x_____x_xx__x_x._xxx___xx_xxx____xxx_ += ___xxx__xx_x___xxx_x_xxx;
        __x____x_____x_xx__x_x.__xx_x_xx__x_xx_x_x__x_x += _x____xxxxx__x_____xx___;
        __x____x_____x_xx__x_x._x__xxx___x__x_x_x______ += _x_xxxxx__x__x____x____;
        __x____x_____x_xx__x_x.______xxxxx_x____xxx__xx = ____x__x_x_xx_xx_x_x__xx;
        __x____x_____x_xx__x_x._xx_x_x_x__x____xxxx__x = _xx__xxx_xxx_xx___x_x;
        __x____x_____x_xx__x_x.__xxxx_xxx_x______ = _x__x_xxx_xx_xx_xx_____;
        __x____x_____x_xx__x_x.___xxx_x_xx_xxx__xxx_ = _xx____x_x_x__xxxx___x;
        __x____x_____x_xx__x_x._x___xxx___x___xxx_x_x__ = __xxxx_x_______xx___x_;
        __x____x_____x_xx__x_x._x_xxxxx____x___xx__xxx_ = _xxxx_xxxx_xx_x_xx_xx_._____xxxx_x__xxxxx_xxx__;
        __x____x_____x_xx__x_x.___xx_x_xxx__x_xxxxxx_xx += ___xx___x_____x_x____xxx;
        __x____x_____x_xx__x_x._____x_x___xx__xxx_x_x__ = _____xxxx__xxx_x___x_x;
        _x___xxx__xxxx_xx__xx_x();
        // Clears an organizer flag that the up-to-date assignment above may have set through its
        // setter.
        __x____x_____x_xx__x_x.____xx____x____xx__xxx__ = false;
        __x_xx_xx___x__xx_x__x_();
        // Starts the shared polling loop, or does nothing if an earlier instance already started
        // it.
        ___xx_x_xx_____x__xx_x_();
    }

    /// <summary>
    /// Repeatedly scans the text and, for the first match whose third group starts with the shared
    /// prefix, replaces that match's full text with its second group. The scan restarts because the
    /// text has changed. The loop ends when nothing matches or no match qualifies. A fixed marker
    /// is then removed and the text passes through a final static transform.
    /// </summary>
    private string ___xx___xxx_xx_______x_x(string text)
    {
        List<Ixlerio.__x__x_xx__xx___x_x__xx._xxxx___xxxx____xx_x_xx.__x_____xx_x_x_xxx____xx> matches;
        bool replaced;
        do
        {
            matches = ____xx_____xx______xxxxx.___x_x____x_xxx_x_xx_(text);
            if (matches.Count == 0)
            {
                break;
            }

            replaced = false;
            for (var i = 0; i < matches.Count; i++)
            {
                if (matches[i]._____xx__x_xx_xx_x__xxx_[2]._xx_xx_x_xxxxx__xxx_xx_.StartsWith(____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xxxxxx_x__x__xxx._x_xxx__x__x_______xx___))
                {
                    // Replace changes every occurrence of the matched text, not only the matched
                    // position.
                    text = text.Replace(matches[i].__x_x___xxx_x___xx_x__x_, matches[i]._____xx__x_xx_xx_x__xxx_[1]._xx_xx_x_xxxxx__xxx_xx_);
                    replaced = true;
                    break;
                }
            }
        } while (replaced);

        text = text.Replace(_xxxxx_x_x_____xx__x_xx.____x_x_xx___xx___xx___, "");
        text = _xxxx__xxx______x___x._x_x___xxxx_xxxxx___xxx(text);
        return text;
    }

    /// <summary>
    /// On Windows the bytes are first unwrapped with BinaryFormatter and the result is cast to
    /// byte[]. The parsed entries are then projected to strings. If parsing yields null, null is
    /// returned rather than an empty array.
    /// </summary>
    private string[] __xxxx_x_______xx___x_(byte[] data)
    {
        if (__xxx_xxx___x_x_____xxx_.IsWindows)
        {
            using var stream = new MemoryStream(data);
            // The binder rejects every type the formatter asks it to resolve, so only payloads
            // that need no type lookup can be read.
            var formatter = new BinaryFormatter { Binder = new NoTypesBinder() };
            data = (byte[]) formatter.Deserialize(stream);
        }

        var parsed = _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_xxx_xx__x__xx__xx_xx._xx_xxxx_x_x__x_xxx_xx(data);
        string[] result = null;
        if (parsed != null)
        {
            result = parsed._xxxxx__x_x_x_x_x_xxx___.Select(entry => entry._xx__x_xx_x_____xx_x___x).ToArray();
        }

        return result;
    }

    /// <summary>
    ///  - accepts only primitive payloads such as byte arrays
    /// </summary>
    private sealed class NoTypesBinder : SerializationBinder
    {
        /// <summary>
        /// Throws for every request, so deserialization fails as soon as the formatter needs to
        /// resolve a named type.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            throw new SerializationException("Only primitive data is accepted.");
        }
    }
}
