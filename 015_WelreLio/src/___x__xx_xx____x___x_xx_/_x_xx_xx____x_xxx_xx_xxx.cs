/*
 * Hosts a notes editor in a vertical box: a header bar stacked above an editing widget, with the
 * surrounding organizer and wrapper view driven by the shared settings. The constructor builds the
 * widget and wrapper view and connects the organizer's callbacks and events to handlers on this
 * class. It then starts one process-wide background loop that runs a periodic task every ten
 * seconds and logs any failure without stopping. Helpers rewrite matching links in text down to
 * their captured label, and unpack exported byte data into an array of strings.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
namespace WelreLio.___x__xx_xx____x___x_xx_;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.__x_x__x__x_____xx_____;
using Ixlerio.____x_xx____xxxxxx___x;
using WelreLio.___x___________xx_x_xx;
using WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using Xwt;
using Task = System.Threading.Tasks.Task;

public partial class _x_xx_xx____x_xxx_xx_xxx : VBox, IIxlerioNotesEditor
{
    /// <summary>
    /// Pause in milliseconds between runs of the background loop started by _xxx_xxxx_x_____xxx_x,
    /// so 10000 means one run every ten seconds.
    /// </summary>
    private const int _xxxx_x_x____x_xxx_x_x = 10000;

    /// <summary>
    /// Copied into the organizer's _xx_x__x____x_xx___xx_xx property by the constructor.
    /// </summary>
    private const int ____xxxx_xxx_x__x_x__x_x = 100;

    private const int ___x__xxx_xxx_x_xx____xx = 100;

    /// <summary>
    /// Assigned through the out parameter when the constructor creates the editing widget; the
    /// organizer and the wrapper-view property both read through it.
    /// </summary>
    private readonly IIxlerioWrapperView __x__xx_xxx_xxxxx___xx__;

    public readonly _x_____xxx_x___xx_x_xxxx _________xx__x__x_x__xx_;

    public readonly ___xx__x_xxxx_x_xxxxxxxx ________x____x;

    private ___x__x_xx__x_____x__x_ _x__x__xx_x__x_xx_xx_xxx;

    private ___x__x_xx__x_____x__x_ ___x_xx_x_xxx____x__xxxx;

    private _x__x_x_________xx_x__x_ ____xx_xx_xxx_xx_xxxxxx;

    private bool _xx_x_xx_xx_xxx___xx___;

    private bool _xxx__xxxx_x_x_x____xxx;

    private DateTime _x_xxxxx__x__x__xx__;

    private List<___xx_xxx_xx_xx_____x__> _xx_xx____x_x_x_xxx__xx;

    private bool ____xxxxx___x_x__xxx____;

    private Guid __xx_x_x_xxx_x___xx_xxx_;

    private ____x____x_xxxxxxxxx_xx __x__x_x___x__x_xx_x_;

    private ___x_xx_xx_x_x___x_xxx_ _x_x_x_x_xx___xx____x___;

    public string ___xx_xxxx_xx__xxxx___(__xx___x___x___xx_ item)
    {
        return __xx__x____x____xx___x_x._x__xxx_xx____xxxxx_(_________xx__x__x_x__xx_.__x_xx___x_x__xx____xx__(item));
    }

    /// <summary>
    /// Gives the organizer's link only when it starts with the shared prefix followed by Note or
    /// Entity; any other link, or no link at all, yields an empty string rather than null.
    /// </summary>
    public string ___x_x____x_x_x_x_x_xx
    {
        get
        {
            string link;
            if (____x__x_xxxx______x_xxx.___xxx__xx_xx_x__xx_xx.___x____x_xxx___xxxxxxx(____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____, out link))
            {
                if (link.StartsWith(__xx_xx__x____x_xx_x_xx._x___xxxx_xx_x_xx_x_x_ + ___x_xx__xxx__xx__xx____.Note.ToString()) || link.StartsWith(__xx_xx__x____x_xx_x_xx._x___xxxx_xx_x_xx_x_x_ + ___x_xx__xxx__xx__xx____.Entity.ToString()))
                {
                    return link;
                }
            }

            return "";
        }
    }

    public readonly _xxx_____x_____xx_xxx_ _x_xx____x____xxx_x____x;

    /// <summary>
    /// Applying the value also pushes derived flags into the organizer, so the constructor sets it
    /// to true before any handler runs.
    /// </summary>
    public bool __xxxx_x_x_x__xxx__xx_x_
    {
        get
        {
            return ____xxxxx___x_x__xxx____;
        }
        set
        {
            ____xxxxx___x_x__xxx____ = value;
            // When the first setting is on, the organizer flag is forced to true whatever the
            // value; otherwise it follows the value only if the second setting is on, and is false
            // in every other case.
            if (_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xxx_____xx___x__x)
            {
                ____x__x_xxxx______x_xxx.___xx__x___xxx_____x_xx_ = true;
            }
            else
            {
                ____x__x_xxxx______x_xxx.___xx__x___xxx_____x_xx_ = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xxx__x_x_x_x___x_x ? ____xxxxx___x_x__xxx____ : false;
            }

            // This flag can be true only while the value is false and the third setting is on; the
            // next line is simply the inverse of the value.
            ____x__x_xxxx______x_xxx.__x___x____x_______x__x_ = !____xxxxx___x_x__xxx____ && _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxx__xx____x_x_xx_x___;
            ____x__x_xxxx______x_xxx.____x__xx__x__x____x_x_ = !____xxxxx___x_x__xxx____;
            // The header may still be null during construction, hence the check; a true value
            // clears the header's flag.
            if (____xxxxx___x_x__xxx____ && _x_xx____x____xxx_x____x != null)
            {
                _x_xx____x____xxx_x____x.__xx_x_xx__xxx_xxx_____x = false;
            }
        }
    }

    private _xx_x_x_xxxx_xx_xx___x__ _xxxx_xx__xx_xxxx____xxx;

    private __x_xx_x_xxxxx_x_xxxxxxx _xxx_xxxx________xx__xxx;

    public Xwt.Widget _x__x_x_x_xx_xx_xx_xx_xx { get; private set; }

    private _____xxxx___xx__xx___x__ __xx__xx_xx_x__xxx__x;

    private readonly WelreLio._xx__x_x__xx_x___x_xx_.____x_x___xx_xx_x__x_xxx._x__x__x_x___x_xxxxxxx_x __xxx_xxx____x__x_xx__xx;

    private _x_xx_xx____x_xxx_xx_xxx.____x_xx__x_xx__x_xxxx__ _x_x_x_xxxx____x_x_x_x_;

    public event EventHandler<_xxxxx__xxxxx____x_x__xx> __xx_x_x_x_xx_x___xxx;

    public event EventHandler<__xxx_xx_x_xxx_xxxxxx> _x__x__x_xx_xx_xxx_x__x;

    public event EventHandler<__xx__x_xxx_xx____xxxx_> _xxx___x____xx_xxx_x__x;

    public event EventHandler<KeyEventArgs> KeyPressed;

    public IIxlerioOrganizer ____x__x_xxxx______x_xxx
    {
        get
        {
            return __x__xx_xxx_xxxxx___xx__._x___x_x_x__xxxxx__xx__x;
        }
    }

    public __________x____x__xx__x _x_x__xx__xxxxxxx_xx_xx
    {
        get
        {
            return ____x__x_xxxx______x_xxx.___xxx__xx_xx_x__xx_xx;
        }
    }

    public IIxlerioWrapperView ____xxxx___x_x_x___x_x_x
    {
        get
        {
            return __x__xx_xxx_xxxxx___xx__;
        }
    }

    public bool _xx_xxxxxxxxxx_xxxx_xxx_
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx__xxx_x_xxx_x_x_x_x;
        }
    }

    public bool _x______x_xxxxxxx___xx
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xxx__x_x_x_____x_x_;
        }
    }

    public bool _x________xx__x___xxx__x
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx___x_xxx_xxxxx_x___x_;
        }
    }

    public bool _x___xxx_xx_____x_xx___
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x___xx_x_xx_x_x__xx_x_;
        }
    }

    public bool _x____xxx__xxxx_x_____x
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x__x____x_x__x___xx___x;
        }
    }

    public bool _xx__xx_xxx___xx_xx_x_xx
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x_x_____xxx_____x__x;
        }
    }

    public bool _x___xx__xxxx_x__x_x__x_
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x__x____xxx_______xx_;
        }
    }

    public bool ___x_xx__xx_x_xx____x_x
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx_x_xx_xx_x_x_x__x_;
        }
    }

    public bool __x_x__xxx__x_xx_x__xxx_
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxxxx__xxx__x__x__xx;
        }
    }

    public bool _xx_x_x_xxxx_xx_xx__xxx
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x_xxx_xx_x_xx__xx_;
        }
    }

    public _xxx_x_____xxx__xxxxxx__ _x_xxx_xx____x_xxxx__xx
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_xxx__x__x_xxx__x;
        }
    }

    public int _xx__x_x__x_xx_xxx__x_x_
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xx_xxx___x___xxxx_xx;
        }
    }

    public bool _x__x_x__xx_x_____xxxxx
    {
        get
        {
            return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_x__xxx_____xx___xx_;
        }
    }

    /// <summary>
    /// The cast throws InvalidCastException if the brain passed to the constructor is not of this
    /// concrete type.
    /// </summary>
    public WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx_xxx_xx____x__x_x___ __x___x___xx__xx____xx_x
    {
        get
        {
            return ((_x____x_xx_____xx_xx_x_)_________xx__x__x_x__xx_)._x_xxx_x__x_x________x_.__x__x_xx_xx_xx_x_x_x___;
        }
    }

    public __x____x_x__x__x_xxx_x__ __xxxxxxx__x_x_x_xxx__x { get; set; }

    public __x____x_x__x__x_xxx_x__ ___xx__x_xx_x_xxxxxx___ { get; set; }

    /// <summary>
    /// Free string slots; nothing shown here reads them.
    /// </summary>
    public string __xx_xxxxx__x_x__x____x_ { get; set; }

    public string _x__xxxxxx__xxx___x_x_x_ { get; set; }

    public string _x_____x____x_xx__xxxx { get; set; }

    /// <summary>
    /// Falls back to the organizer's current value while no local override has been set.
    /// </summary>
    public ___x__x_xx__x_____x__x_ _____xx_x__x__x__xxx_xxx
    {
        get
        {
            if (_x__x__xx_x__x_xx_xx_xxx == null)
            {
                return ____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.__xxxx__xx____xxxxx_x___;
            }

            return _x__x__xx_x__x_xx_xx_xxx;
        }
    }

    public bool _x_xx_xxxxx_x___x_xx_
    {
        get
        {
            return WelreLio.Core.ClientInfo.IsMacOs;
        }
    }

    /// <summary>
    /// The order matters: the brain and owner are stored before the widget is built, the editor
    /// mode is assigned before the initialisation call that follows it, and the organizer exists
    /// before any of its properties or events are set.
    /// </summary>
    public _x_xx_xx____x_xxx_xx_xxx(_x_____xxx_x___xx_x_xxxx brain, ___x_xx_xx_x_x___x_xxx_ owner, ___x__x_____x_xx_xx___ editorMode, ____x_x___xx_x__xx____ host, bool locked, bool fullScale, bool showHeader)
    {
        // Created first, before anything else in the constructor runs.
        ____xx_xx_xxx_xx_xxxxxx = new _x__x_x_________xx_x__x_();

        _________xx__x__x_x__xx_ = brain;
        _x_x_x_x_xx___xx____x___ = owner;
        __xxx_xxx____x__x_xx__xx = _xxxxxxxx_xx__x___xx_x__.___xxx_____x_x___x_xxxxx.__xxx_xx_xx_x_xxxxx__xxx<WelreLio._xx__x_x__xx_x___x_xx_.____x_x___xx_xx_x__x_xxx._x__x__x_x___x_xxxxxxx_x>();
        // Creates the editing widget and, through the out parameter, the wrapper view that every
        // later organizer access depends on.
        _x__x_x_x_xx_xx_xx_xx_xx = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xx__xxx_x_x__x___x(host, true, out __x__xx_xxx_xxxxx___xx__);

        // Starts unlocked; the handler below applies the real locked value once the organizer
        // raises that event.
        __xxxx_x_x_x__xxx__xx_x_ = true;
        ____x__x_xxxx______x_xxx.__x_x___xxx____x__xx___x += (sender, e) =>
        {
            __xxxx_x_x_x__xxx__xx_x_ = locked;
            __xxx_x______xx_x__x____.__xx___x___xx_xxxxxxxxx_(this);
        };
        // A locked editor also triggers this organizer call right away, without waiting for the
        // event.
        if (locked)
        {
            ____x__x_xxxx______x_xxx._______xxx___xxx_x___x_x();
        }

        _x_x__xx__xxxxxxx_xx_xx.__x_xx__x_x_____xxx = editorMode;

        _x_x__xx__xxxxxxx_xx_xx.__x_xxx___x___x__xx_x__();
        ________x____x = new ___xx__x_xxxx_x_xxxxxxxx(brain, this);
        _xxx__x_x_x_xxx_xxxxx__();

        ____x__x_xxxx______x_xxx._xxxx___x___x_x_x_x_x = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx_x____xx____xx_x_x;
        ____x__x_xxxx______x_xxx._xx_x__x____x_xx___xx_xx = ____xxxx_xxx_x__x_x__x_x;
        ____x__x_xxxx______x_xxx._xx______xxx________x = ___xxxxx_xxx___x_x_xx___;

        // The header receives the same locked flag and is packed above the widget without
        // expanding, while the widget takes the remaining space.
        _x_xx____x____xxx_x____x = new _xxx_____x_____xx_xxx_(this, locked);
        _x_xx____x____xxx_x____x._x__x_x_x_xx__xxxx__xx_ = true;

        __xx__xx_xx_x__xxx__x = new _____xxxx___xx__xx___x__((_x____x_xx_____xx_xx_x_)brain, _xxxxxxxx_xx__x___xx_x__.___xxx_____x_x___x_xxxxx.__xxx_xx_xx_x_xxxxx__xxx<____x__xx___x_____xx>(), WelreLio.Core.ClientInfo.IsMacOs);
        ____x__x_xxxx______x_xxx._x_xxxx__xx_xx___xxxxxx_ = __xx__xx_xx_x__xxx__x;

        base.Spacing = 0;

        base.PackStart(_x_xx____x____xxx_x____x, false);
        base.PackStart(_x__x_x_x_xx_xx_xx_xx_xx, true);

        // Full-scale mode sets this wrapper-view property to 1.
        if (fullScale)
        {
            __x__xx_xxx_xxxxx___xx__.___x_xxx_x_xxxxxxxx_x__x = 1;
        }

        if (!showHeader)
        {
            _x_xx____x____xxx_x____x.Visible = false;
        }

        // Several wrapper-view events are re-raised from this instance so that subscribers see the
        // editor as the sender.
        __x__xx_xxx_xxxxx___xx__.__xx_xxxx__x_x_xx_x_x_xx += (sender, e) =>
        {
            _x__x__x_xx_xx_xxx_x__x?.Invoke(this, e);
        };
        _x_x__xx__xxxxxxx_xx_xx._______xx__xxx_x_xx___ += ___xxxxx__xxxx_xx_x__xx_;
        __x__xx_xxx_xxxxx___xx__.___x__x_xxxxxx__xxx_x__ += (sender, e) =>
        {
            __xx_x_x_x_xx_x___xxx?.Invoke(this, new _xxxxx__xxxxx____x_x__xx(e._x____xxx_xx_x_x_x__xxx_, e._xx___x________xx_xxx_xx, e.__xxx_xx_x____x_xx_xx_x));
        };
        __x__xx_xxx_xxxxx___xx__._xx__xx___xx__x__xx_x__x += _x_x__x__xx__xx______xx;
        ____x__x_xxxx______x_xxx._x__xxxxxx_xx_xxx___x_xx += _xx_xx_xx___xxx_____x__;
        ____x__x_xxxx______x_xxx._____x___xxx_x_xxxx__xxx = __xx_xx__xx_____xx_x_;
        __x__xx_xxx_xxxxx___xx__._xx__x_xx_xxx__xx_x___xx = _xxx__xx_xxxx_xx_x__x_;

        ____xxxx___x_x_x___x_x_x._xx_xxx_x_x_xxx____x____ += _xxxx__xx__xx__x___xx__;
        __x__xx_xxx_xxxxx___xx__.____x___xx_x___xxxxx___ += ___xx_xxx___xxx__x_xxx__;
        __x__xx_xxx_xxxxx___xx__.___x___xx_____xxxxx_x_ += _x_xx_xxxx_x_xxx_xxx_x_x;
        __x__xx_xxx_xxxxx___xx__._xxx__x_x__xxx__x__xxx_ += ____xxx_xxxx_x___x____;
        ____x__x_xxxx______x_xxx._xxx__xx___x_xxxxxx___ += __xxxxx_x__x__xx_x_xxxxx;
        ____x__x_xxxx______x_xxx.__xx__x___xx_x_xxx____ += _____xx___xx__xxx_x__xxx;
        ____x__x_xxxx______x_xxx._x__x__xxxxx___x_x__x_ += _x_x__xx__xx_xx_xx__xx_x;

        ____x__x_xxxx______x_xxx.___x_xxxx_xxxx_x_xx_____ = ___x_x____x___xx____xxx;
        ____x__x_xxxx______x_xxx._x_x_xx_x___xx_xx_x___x_ = _x___xxx_x_x__xx_x__xx__;
        ____x__x_xxxx______x_xxx.__x_xx__x__x_ = ____xxx___x_x____xx__x;
        ____x__x_xxxx______x_xxx.__x_x_xx__x_xx_x___ = _xx__xx___x___xx______;
        ____x__x_xxxx______x_xxx._x__xxx___x_x_xxx__x___ = ___x__x_xx_____xx_x____x;
        ____x__x_xxxx______x_xxx._xxx__xxxx_xx__xxxxx__x_ = ________x____x._xxxx_____xx__x__x__x__x;
        ____x__x_xxxx______x_xxx.____x______x____x___xxxx += ____xxx_xxxx_x___x____;
        ____x__x_xxxx______x_xxx.____x_xx__xx___x_x_xx__ = __x_x_xxx_xxx_xxx_xx___x;
        _xxxx_x__x__x__xxx_();
        // Cleared again after the setup call above, overriding whatever the lock setter wrote
        // earlier.
        ____x__x_xxxx______x_xxx.__x___x____x_______x__x_ = false;

        _x_xx_xxxx_xx____x_xxx();
        // Static, so only the first editor ever constructed starts the loop; later constructions
        // return at once.
        _xxx_xxxx_x_____xxx_x();
    }

    /// <summary>
    /// Does nothing unless the flag is set; otherwise it forwards both values to the component
    /// created in the constructor.
    /// </summary>
    internal void ____x_xxxxx_x___xxxxx_x_()
    {
        if (__x_xxxx_xx_x_xx__x)
        {
            ________x____x._x_x_xx_x___x_xxxxx_x_x(__xx_x__xx___xxx__x_x___, _xxx_x_xxxxx___xxxxx_x_x);
        }
    }

    /// <summary>
    /// Strips links whose target starts with the shared prefix, keeping only their captured text,
    /// then removes a fixed marker and passes the result through one more transform.
    /// </summary>
    private string ___xxxxx_xxx___x_x_xx___(string text)
    {
        List<Ixlerio.____x_xx____xxxxxx___x.MarkdownFinderBase.MarkdownFinderMatch> matches;
        // The finder runs again after each replacement because the text has changed; the loop ends
        // when there are no matches or none of them has a qualifying group 2.
        do
        {
            matches = _xxx_x____x____x__x__x_x._xx_____x_x_xxxx___x_x(text);
            if (matches.Count == 0)
            {
                break;
            }

            var found = false;
            for (var i = 0; i < matches.Count; i++)
            {
                // Only the first qualifying match is handled per pass. For example, a match whose
                // group 1 is "Title" and whose group 2 starts with the prefix is replaced by
                // "Title", and every identical occurrence is replaced along with it.
                if (matches[i].Groups[2].Value.StartsWith(__xx_xx__x____x_xx_x_xx._x___xxxx_xx_x_xx_x_x_))
                {
                    text = text.Replace(matches[i].Value, matches[i].Groups[1].Value);
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                break;
            }
        } while (true);

        text = text.Replace(Ixlerio.____x_xx____xxxxxx___x.__________x____x__xx__x.__x___xxxx_xx__x__xxxxx, "");
        text = Ixlerio.____x_xx____xxxxxx___x.__xx__x_xx_xx___x______x._xxx_x__x_xx_____xx_xx_(text);
        return text;
    }

    /// <summary>
    /// Returns null when the exported data cannot be read; otherwise it returns one string per
    /// item, in the order the items appear.
    /// </summary>
    private string[] ___x__x_xx_____xx_x____x(byte[] data)
    {
        // On Windows the payload arrives wrapped, so the header is removed before it is parsed.
        if (WelreLio.Core.ClientInfo.IsWindows)
        {
            data = ReadSerializedByteArray(data);
        }

        var exportData = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x__x__x__x_x____xxxx_x_.___xxx_x__xxxxx_xx_x_x(data);
        string[] result = null;
        if (exportData != null)
        {
            result = exportData._xxx_x_x_x__xxx_x_xx___x.Select(n => n._x_x___xxxx_xxxx_xxx_x_).ToArray();
        }

        return result;
    }

    /// <summary>
    /// Checks a fixed header and returns the inner block: byte 0, 16 skipped bytes, byte 15, one
    /// skipped Int32, a length Int32, then byte 2. Any other marker byte, a negative length, or a
    /// length beyond the bytes that remain throws InvalidDataException.
    /// </summary>
    private static byte[] ReadSerializedByteArray(byte[] data)
    {
        using var stream = new MemoryStream(data);
        using var reader = new BinaryReader(stream);
        if (reader.ReadByte() != 0)
        {
            throw new InvalidDataException();
        }

        reader.ReadBytes(16);
        if (reader.ReadByte() != 15)
        {
            throw new InvalidDataException();
        }

        reader.ReadInt32();
        var length = reader.ReadInt32();
        // The length is checked against the remaining stream so ReadBytes cannot return a short
        // block without the check catching it.
        if (reader.ReadByte() != 2 || length < 0 || length > stream.Length - stream.Position)
        {
            throw new InvalidDataException();
        }

        return reader.ReadBytes(length);
    }

    /// <summary>
    /// XORs each character with a rolling value. The seed is the sum of the first four key
    /// characters, so the key must have at least four characters or indexing throws.
    /// </summary>
    private static string ____xx_xx_______x__xxx(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            // The % binds tighter than ^, so the mask is (seed + 7i) mod 255. For example, with a
            // seed of 300 at index 2 the mask is (300 + 14) % 255 = 59.
            chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % byte.MaxValue);
        }

        return new string(chars);
    }

    /// <summary>
    /// Scales a value on the current editor by the given factor, and does nothing while no current
    /// editor is available.
    /// </summary>
    public static void __xxx__xxxxx_xx_xxxxxx_x(float factor)
    {
        if (_xx__x__x____xxx____x_ != null)
        {
            _xx__x__x____xxx____x_._x_x_x____xx___x_x__x_ *= factor;
        }
    }

    private static void _xxx_xxxx_x_____xxx_x()
    {
        if (__x____x_xx__xxx_xx_____)
        {
            return;
        }

        __x____x_xx__xxx_xx_____ = true;

        // Runs the loop on a pool thread as a fire-and-forget task that never ends; the discard
        // drops the returned task.
        _ = Task.Run(
            () =>
            {
                while (true)
                {
                    try
                    {
                        __x__xxx______x_x_x_____._xxxx_____xx__x_x_____x();
                    }
                    catch (Exception e)
                    {
                        _x___x_xx_xxxxxx___xxx__._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(____xx_xx_______x__xxx("Pd@OALV)#t8\u0003\u001C\u0017\u001F\n¥ûûóÍÍ\u008FÆÏ«¨·ª\u0093\u008E\u0080\u0092Üe~fv\rTOCYc$>,:\u0015WT", "'m¸Ç") + $"{e}", Array.Empty<object>()), 129);
                    }

                    Thread.Sleep(_xxxx_x_x____x_xxx_x_x);
                }
            });
    }

    /// <summary>
    /// False when there is no current instance; otherwise it reflects that instance's flag.
    /// </summary>
    public static bool _x_xx_x_x_xx_x__x_xx___
    {
        get
        {
            var current = __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__;
            return current != null && current._x___xxx_xx__xxxx_xxx__;
        }
    }

    /// <summary>
    /// True only when the current instance exists, its nested member is non-null, and that member's
    /// flag is set.
    /// </summary>
    protected static bool _x_x_xxx__x___x_xxxx_x__
    {
        get
        {
            return __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__ != null
                   && __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__._xx_x__x_____xx_x_xxx_x_ != null
                   && __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__._xx_x__x_____xx_x_xxx_x_._x_x___xx__xx__xxxx_x___;
        }
    }

    /// <summary>
    /// Returns null unless the check above holds, so callers such as __xxx__xxxxx_xx_xxxxxx_x have
    /// to handle null.
    /// </summary>
    protected static _x_xx_xx____x_xxx_xx_xxx _xx__x__x____xxx____x_
    {
        get
        {
            if (!_x_x_xxx__x___x_xxxx_x__)
            {
                return null;
            }

            return __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__._xxx_____x__xx___xxxx__;
        }
    }
}
