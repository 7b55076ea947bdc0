/*
 * Hosts a note editor as an Xwt VBox that stacks a toolbar above a text view and implements
 * IIxlerioNotesEditor. The constructor gets the view and its organizer from a static factory,
 * wires view and organizer events to handlers, and re-raises some of them as this class's public
 * events. The editor starts read-only and switches to the requested mode when an organizer event
 * fires. Most display and editing settings are read through one shared static settings object. The
 * first instance starts one background loop that calls a save routine every ten seconds.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using Ixlerio._x;
using Ixlerio.__xx_xxxx_;
using Ixlerio.__xxxx__xx__x_xxxxxx___;
using Ixlerio._x____x_x_;
using Ixlerio._x____x_x_xx_xxxx__xxxx;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._x;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_xxx_____xxx_xx__;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_x_x__x__xx__x__x;
using WelreLio._x_x___xxx_xx___xxx__x_._xxx_x_x__xxxxx;
using WelreLio._x_x___xxx_xx___xxx__x_._xxxxx___xxxx_xxx_xxxxx;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio.___x__xx_xxx__x__xx_xx_._xxx_____x;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x_xx_x___xx__x__x._x____xxxx;
using WelreLio.___x_xx_x___xx__x__x._x____xxxx._x;
using WelreLio.___x_xx_x___xx__x__x._x____xxxx._xx_xx_xxx____;
using WelreLio.___x_xx_x___xx__x__x._x____xxxx._xx_x_x__x__xx__x__x;
using WelreLio.___x_xx_x___xx__x__x._x____xxxx._xxx_x_x__xxxxx;
using WelreLio.___x_xx_x___xx__x__x._x____xxxx._xxxxx___xxxx_xxx_xxxxx;
using WelreLio.___x_xx_x___xx__x__x._x____xxxx._xx_xx_x___x____x;
using WelreLio.___x_xx_x___xx__x__x_._x_xx_x__x__xx_xx_xxx;
using WelreLio.___x_xx_x___xx__x__x_.__xxxx_x_xxx______x;
using WelreLio.___x_xx_x___xx__x__x_.___xxxxxxxxx__xxx______xx;
using WelreLio.___xx_____xxxxx_x_x___;
using WelreLio.___xx_____xxxxx_x_x___._____xxxx__x_xxxx____;
using WelreLio.___xx_____xxxxx_x_x___.____x_xx_xx_x___;
using WelreLio.___xx_____xxxxx_x_x___.___x_x_x__xx___x_x____;
using Xwt;
using Ixlerio;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;

namespace WelreLio.___xx__x___x__xxx__xxx
{
public partial class _______x_xxx__xx_xxxx_x : VBox, IIxlerioNotesEditor
{
    /// <summary>
    /// Pause the auto-save loop takes between save attempts. The first attempt runs at once and the
    /// pause follows it.
    /// </summary>
    private const int SAVE_TIMER_PERIOD_MS = 10000; // 10 sec
    private const int UI_UPDATE_TIMER_PERIOD_MS = 100; // 100 ms
    private readonly IIxlerioWrapperView _textControl;

    public readonly WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__ TabController;
    public readonly WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_.____xx___xx____x______xx NotesHelper;
    private Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx _notes;
    private __xx______xx__xxxxx____x _editorHelper;
    private _xxx_xxx____x_____xxxx__ _contentHelper;
    private WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_._x_xx_x_xxxxxx_xxxxx_xx _spellChecker;
    private ____xx___x__x__xx__x__ _viewSettings;
    private bool _isReadOnly;
    public readonly _xx__xxx_xxxx_xxx_ Toolbar;
    private _x_xxx_xx_xx___x_xxxx _options;
    private readonly WelreLio._x_x___xxx_xx___xxx__x_.__xxxxx___xxxx_xxx_xxxxx.__xxx____xxxx___xx_x__x _textServices;
    private Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx _pendingNotes;
    private _xx____x__x_x__x_xx_xxx _saveState;
    private const int CHANGE_DELAY_MS = 100;

    private List<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x____xxxxxxx_x_____x> _FoundSearchHits;
    private Guid _LastSavedNoteK;
    private WelreLio._x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x _BufferedNote;
    private bool _BufferedNoteChanged = false;

    private bool _SpellChecked;
    private DateTime _LastActionTime;

    public Widget EditorWidget { get; private set; }

    public event EventHandler<_x________x_____xxx___> StatusChanged;
    public event EventHandler<_xxx__xx_xx_xxxx_xxx__xx> NotesChanged;
    /// <summary>
    /// The new keyword hides Xwt's inherited KeyPressed, so code that holds this editor as a Widget
    /// or VBox subscribes to the base event, not this one.
    /// </summary>
    public new event EventHandler<KeyEventArgs> KeyPressed;

    /// <summary>
    /// This property and those through TabSize are read-only views of one static settings object.
    /// Every editor instance sees the same values, and nothing is cached here.
    /// </summary>
    public bool ShowRuler => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xxx_xxx____xx__xx___x;

    public bool ShowLineNumbers => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xxx__xx__xx__xxxx_x;

    public bool WordWrap => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__x_x__xx_xx___x__;

    public bool ShowInvisibles => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx_x____x_x_x_xxx_xx;

    public bool AutoIndent => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx__x_x_xx_xxxxx_____x;

    public bool SmartQuotes => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx__xx__xx_x_x___xx;

    public bool AutoCorrect => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xxx_xxx_____xx__;

    public bool CheckSpelling => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx_x_x_x___xx___x__x_;

    public bool DetectLinks => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx___x__xx__xxxx___;

    public bool PastePlainText => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_x_x_x_____xx______xx;

    public WelreLio.___x__xx_xxx__x__xx_xx_.__xxxxxxx_xxxxx_x___x_ ToolbarMode => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxx____x_xx_x_x__x__;

    public int TabSize => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xx_x_xxxxxxx_xxx_____x;

    public bool UseSpacesForTabs => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx_x_xxx_________xx__;

    /// <summary>
    /// Casts TabController to a more specific host type, so this throws InvalidCastException when
    /// the editor was built with a host of another type.
    /// </summary>
    public WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xxxxx_xx_x__x_ CurrentContext => ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)TabController).__xxx_x_xxx___x___x_____.___xx___x_xxxxx_xxx_x__;

    public _xx___x___xxx_xx_xx_xx_ PrimaryStyle { get; set; }
    public _xx___x___xxx_xx_xx_xx_ SecondaryStyle { get; set; }

    public string Schema { get; set; }

    public string TypeName { get; set; }

    public string StoringNoteKey { get; set; }

    public Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx Notes
    {
        get
        {
            // Falls back to a static default collection, so callers get that object instead of
            // null before notes are assigned.
            if (_notes == null)
                return ThingEditor.__x__xxx__x_____x_xx_x._x_xxx____xxxxx___xx__x_;
            return _notes;
        }
    }

    /// <summary>
    /// Asks the host to resolve the item and passes the result to a static formatter to build the
    /// title.
    /// </summary>
    public string GetTitle(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x item) => ___xx__x___xx_x_xx_xx_x.__x__x___xxxx___________(TabController.____xx_x_x__x_x__x__x_x_(item));

    public bool SpellCheckAvailable => WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx;

    private static string Decode(string text, string key)
    {
        // The seed is the sum of the key's first four chars, wrapped into a char. A key shorter
        // than four chars throws IndexOutOfRangeException.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // The % binds tighter than ^, so each char is XORed with (seed + 7i) mod 255. If the
            // seed were 300, index 2 would use mask (300 + 14) % 255 = 59. XOR undoes itself, so
            // running the result through again with the same key restores the input.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    public string ThingLink
    {
        get
        {
            string link;
            // The link is kept only when the organizer yields one and it starts with the shared
            // prefix followed by the Thought or Link enum name. Any other link, or no link, gives
            // an empty string and never null.
            if (ThingEditor._x_x__x_xxx___x____xxxx._xxxxxxx_xx__x_xxxx_xx__(ThingEditor, out link))
            {
                if (link.StartsWith(WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_.__x___xx_xx_x_xxx___x_xx._xx__x__x___x___x____x + WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_.__xxx_xx_x__xxxxx_x___x_.Thought.ToString())
                    || link.StartsWith(WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_.__x___xx_xx_x_xxx___x_xx._xx__x__x___x___x____x + WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_.__xxx_xx_x__xxxxx_x___x_.Link.ToString()))
                    return link;
            }
            return "";
        }
    }

    internal void Reload()
    {
        // Does nothing unless the flag is set. Otherwise it hands the reload to NotesHelper with
        // the two values.
        if (__xx__x__xx_____________)
            NotesHelper.____x_x__x_____x____x_x_(_x_xxxxx___x____x__x___x, __xxxxxx_x___x__xx_____x);
    }

    private static void StartAutoSave()
    {
        // A static flag lets only the first call across all instances start the loop. Later calls,
        // including every later constructor, return here.
        if (___xx_xxx___xxx_x__xx_x_)
            return;
        ___xx_xxx___xxx_x__xx_x_ = true;
        Task.Run(() =>
        {
            // The loop never ends, so it lives as long as the process. Each exception is caught
            // and logged with the exception text appended, and the next attempt still runs after
            // the pause.
            while (true)
            {
                try
                {
                    _x_xxx____x_x_x_xxxx_xxx.__xx_x__x__xx_xxxxx___();
                }
                catch (Exception _ex)
                {
                    ___xxx_xx__xxx_xx_x__x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("¨\u008C\u0098fzeqpH\rWZ7.8#~\u0012\u0004\u001A\u0016ä¨ÿäòÇÎÁÊ©©©õ½\u0096\u009E\u009EÕsfxp<MEE]L|m", "\u0094ï27#7ªB") + $"{_ex}"));
                }
                System.Threading.Thread.Sleep(SAVE_TIMER_PERIOD_MS);
            }
        });
    }

    public static bool IsActive
    {
        get
        {
            var active = _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____;
            // True only when a shared active object exists and its flag is set. A missing object
            // counts as inactive rather than throwing.
            if (active != null && active._x_x_x_xx___xx_xx___xx)
                return true;
            return false;
        }
    }

    public event EventHandler<___xxx_x__xx__x______> ViewActionRequested;

    public IIxlerioOrganizer ThingEditor => _textControl.____x_x_xxx__xxxx_xx_xx_;

    public Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x__xx_x__xx_xx__x_ Thing => ThingEditor._x_x__x_xxx___x____xxxx;

    public IIxlerioWrapperView TextControl => _textControl;

    public bool IsReadOnly
    {
        get
        {
            return _isReadOnly;
        }
        set
        {
            _isReadOnly = value;
            // The first setting forces the organizer's flag on regardless of mode. Otherwise, when
            // the second setting is on, the flag follows read-only, and when it is off the flag
            // stays false.
            if (_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_x____x___xxx_x_xx)
                ThingEditor.______x__xx_xxx___x_xxx = true;
            else
                ThingEditor.______x__xx_xxx___x_xxx = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx_x__x____xxx_x_x_ ? _isReadOnly : false;
            // This feature runs only when the editor is editable and its setting is enabled.
            ThingEditor._xx_x_x_x_xxx_xx_x_x___x = !_isReadOnly && _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x___x_x_xxx_xxx_xxx__;
            ThingEditor.__xxxx___xxx__x__xxxxx__ = !_isReadOnly;
            // The null check matters because the constructor sets IsReadOnly before the toolbar is
            // created. Leaving read-only never turns the toolbar flag back on here.
            if (_isReadOnly && Toolbar != null)
                Toolbar._____xxx___x___xxx_xxxx = false;
        }
    }

    public static void ZoomBy(float factor)
    {
        // Resolves the active editor through Current and does nothing when there is none. The
        // scale is multiplied, so 1.25 followed by 0.8 returns to the starting scale.
        _______x_xxx__xx_xxxx_x editor = Current;
        if (editor != null)
            editor._x__x_x___x_xxx___x_xxxx *= factor;
    }

    /// <summary>
    /// Checks each link of the chain for null in order, so the static state can be partly set up
    /// without this throwing.
    /// </summary>
    protected static bool HasActiveEditor =>
        _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____ != null
        && _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____._____xxxx_xx____x__xx_xx != null
        && _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____._____xxxx_xx____x__xx_xx.___x__x_xx___x___xx____x;

    protected static _______x_xxx__xx_xxxx_x Current
    {
        get
        {
            if (!HasActiveEditor)
                return null;
            return _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____._x_x_xxxx___x_x_x_xxx;
        }
    }

    public _______x_xxx__xx_xxxx_x(WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__ host, _x_xxx_xx_xx___x_xxxx options, Ixlerio.__xxxx__xx__x_xxxxxx___.__x__xxx___x_x_x_x_xxxx_ notesSource, Ixlerio._xxx___x_____x__xx__x__x viewKind, bool readOnly, bool resetScale, bool showToolbar)
    {
        _viewSettings = new ____xx___x__x__xx__x__();
        TabController = host;
        _options = options;
        _textServices = _xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<WelreLio._x_x___xxx_xx___xxx__x_.__xxxxx___xxxx_xxx_xxxxx.__xxx____xxxx___xx_x__x>();
        // Creates the widget and the text control in one call. It must come before any use of
        // ThingEditor or Thing, since both read _textControl.
        EditorWidget = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.________x_xx_x_x_x___x__(viewKind, true, out _textControl);
        // Locks the editor until the organizer event below fires. Only then is the requested
        // readOnly value applied and the editor passed to the static handler.
        IsReadOnly = true;
        ThingEditor.__x___x_xx_xx__xx___x += new EventHandler((sender, e) =>
        {
            IsReadOnly = readOnly;
            __x_xxxxxxxx___x_x_xx_xx.__xx_xx__xxx__x___x_____(this);
        });
        if (readOnly)
            ThingEditor._x___x_x___x__x___x___();

        // The notes source is set on Thing before its method runs and before NotesHelper is built,
        // so both see the source this editor was given.
        Thing._x__x_xx__xxx_xx___x__xx = notesSource;
        Thing.__xx__x_x___x____x_x_x();
        NotesHelper = new WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_.____xx___xx____x______xx(TabController, this);
        _______xx__xx_xx____xx();

        ThingEditor._____xxxxxx_x__x_xxxx__ = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxxx_x_x____xx__xxx_x_;
        ThingEditor._x___x_xx_xxxx_x_xxxx__x = 100;
        // The organizer calls ResolvePlainText whenever it needs a plain-text form of content.
        ThingEditor._xxxx_x__x_xx_xx__xx_xxx = new Func<string, string>(ResolvePlainText);

        Toolbar = new _xx__xxx_xxxx_xxx_(this, readOnly);
        Toolbar._xxxxxx_xxx__x_x__x = true;
        // The spell checker gets the host cast to the concrete host type, a service resolved by
        // type, and the static availability flag. It is then handed to the organizer.
        _spellChecker = new WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_._x_xx_x_xxxxxx_xxxxx_xx((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)host, _xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<Ixlerio.____x___x_____xxxx_____>(), WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx);
        ThingEditor._xxx__xx___x_xx__x___xxx = _spellChecker;

        Spacing = 0;
        // The toolbar does not expand, and the editor widget takes the remaining space. When
        // showToolbar is false the toolbar is still packed, just hidden.
        PackStart(Toolbar, false);
        PackStart(EditorWidget, true);
        // When asked to reset, a scale of 1 replaces any zoom the view may already have.
        if (resetScale)
            _textControl._x_____x_xx___xxxxxxx = 1f;
        if (!showToolbar)
            Toolbar.Visible = false;

        _textControl._xxxx__x_xx_xxx_xxx_x_ += (sender, e) =>
        {
            ViewActionRequested?.Invoke(this, e);
        };
        Thing.____x_x_xxxxxx_xxx_x += __x_____x__x________xxx;
        _textControl.___xx_xxxxx_xxx_xx_x__xx += (sender, e) =>
        {
            // The view's status arguments are copied into a new event-args object of this class's
            // type, with this editor as the sender.
            StatusChanged?.Invoke(this, new _x________x_____xxx___(e._x_xx__xxx_xx__xxx_x_xxx, e._x_x_xxx__x__x_xxxxxx_xx, e._xx__x__x_x_xxxxx_xxxxx));
        };

        _textControl.__x__xx_xxxxxx__xx__xxx += ___x_x_xx___x_x__x__xx_;
        ThingEditor.___xxx_xx__xx______x__x += __x__x_x___x_xx_x_x___x_;
        ThingEditor.__x____x_x__xx___x___x = _x__xxxx_x___xxx_xx_xxx;
        _textControl._x____xx_x_xx_x_x____xxx = __xxxxx_x_xx_x_x__x_xx__;
        TextControl.__xx_x_x_x_xxxxx___xx_x += __xxx__xx_x_____xx__xxx;
        _textControl.__xx_x_x__xxxxxxxx_xxx += __x_x__xx__xx__xx_xxxx_;
        _textControl._x__x_x__x_xxxx_x_____x += __xx_xx_x_xx_x___;
        // The same handler is also subscribed to an organizer event further down, so it runs for
        // either source.
        _textControl.__xxxxxx____xx__x_x__x_ += __x_x__x_xx___x___x__xxx;
        ThingEditor.____x_x_x________xxxxx_ += _xxxx__x__x_x__xx__xxxx;
        ThingEditor._x__xxx_x_x____xx__xxx_ += __x_xx_xxx__xxxx___xx___;
        ThingEditor._x____x_xx__x____x_x___x += __x_xx__xxx_xx_x___x_xx_;
        ThingEditor._xxxx___xx_x_____xx_x___ = _____x_xxxxxx_______x___;
        ThingEditor.___x__x_x__x_x___xx_x_x_ = _x_x_x_________x__xx__x_;
        ThingEditor._x_x__x____xx_xxxx_x_xx_ = __x_x____xx__x_xxxxxx_x_;
        ThingEditor.__x__x____xx_____x__xx = _xx___x__x__x__xx_xx_xxx;
        ThingEditor._xxxxxx_x_x__x__x__x_x_x = ConvertHitRegions;
        ThingEditor._x__xx___xxxx_x_xx__x_x = NotesHelper._xxxx__x_xx_x__xxxxx___;
        ThingEditor._xxxxxx_x__xx_x__x__x_x_ += __x_x__x_xx___x___x__xxx;
        ThingEditor._x__x_x__xx___x_x_xx_xx = __x___x_x_x__xx_xx____x_;

        ___x_xxx__x_xxxx_xx_x__();
        // Forces this organizer flag off after wiring, whatever the IsReadOnly setter chose
        // earlier.
        ThingEditor._xx_x_x_x_xxx_xx_x_x___x = false;
        __x___x_x_x___x__x_x__x();
        // Each new editor calls this, but the static flag leaves only one loop running.
        StartAutoSave();
    }

    private string ResolvePlainText(string text)
    {
        // resolve thingURIs

        List<Ixlerio.__xxxx__xx__x_xxxxxx___.__xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_> thingURIs;
        bool replaced;
        do
        {
            // Each pass rescans the current text. For example, with two matching URIs, the first
            // pass replaces one, the second replaces the other, and the third finds none and
            // stops.
            thingURIs = Ixlerio.__xxxx__xx__x_xxxxxx___.___x__x________xxxxxx__x.__xxxx__x_xx_x_xxxxx__x_(text);
            if (thingURIs.Count == 0)
                break;
            replaced = false;
            for (int i = 0; i < thingURIs.Count; i++)
            {
                // Only a URI whose third part starts with the shared link prefix is rewritten. The
                // whole URI text is replaced by its second part, at every place it occurs. After
                // one replacement the scan restarts, since the text and match positions have
                // changed.
                if (thingURIs[i]._____x__x_x_x____xxxx_x_[2]._x_xxx_x__x__x_x__xx_xx.
                    StartsWith(WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_.__x___xx_xx_x_xxx___x_xx._xx__x__x___x___x____x))
                {
                    text = text
                        .Replace(thingURIs[i].__xxx_xxxx___xx_xxx_x_,
                          thingURIs[i]._____x__x_x_x____xxxx_x_[1]._x_xxx_x__x__x_x__xx_xx);
                    replaced = true;
                    break;
                }
            } // for i
        } while (replaced);

        // remove notelinkTags

        text =
            text.Replace(
                         Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x__xx_x__xx_xx__x_._x_x_xx_x_xx_xx___xx__, "");

        // Runs after link resolution and tag removal, so this transform sees text that is already
        // resolved.
        text = Ixlerio.__xxxx__xx__x_xxxxxx___._x_xx_xxxx_xxxx__x___xxx._xxx_xxx_x_xxx__x__x(text);

        return text;
    }

    private string[] ConvertHitRegions(byte[] data)
    {
        // On macOS the blob is first unwrapped from its legacy array wrapper before the shared
        // parser reads it.
        if (WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac)
        {
            data = ReadLegacyByteArray(data);
        }

        var hitRegions = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._______x__xx_x_xx_xxxx._x__xxx____xx__xx_xx__(data);

        // Stays null when the parser returns null, so callers must handle a null array as well as
        // an empty one.
        string[] result = null;
        if (hitRegions != null)
        {
            result = hitRegions._xxx_xxxxx____x_x_x_x_xx
                .Select(hr => hr.__xxxx__xxxxxxxx__x___).ToArray();
        }
        return result;
    }

    private static byte[] ReadLegacyByteArray(byte[] data)
    {
        // Expects a serialized byte array record. Anything else throws InvalidDataException, and a
        // stream too short to hold the header or counts throws EndOfStreamException.
        using (var reader = new BinaryReader(new MemoryStream(data)))
        {
            // header record: record type, root id, header id, major and minor version
            reader.ReadBytes(17);
            if (reader.ReadByte() != 15) // array of a single primitive type
                throw new InvalidDataException();
            reader.ReadInt32(); // object id
            // BinaryReader reads this count as a little-endian Int32.
            int length = reader.ReadInt32();
            if (reader.ReadByte() != 2) // element type byte
                throw new InvalidDataException();
            // Returns fewer bytes than the length when the stream ends early, with no error.
            return reader.ReadBytes(length);
        }
    }
}
}
