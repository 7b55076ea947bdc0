/*
 * Wraps an editor widget and a text document in a VBox that serves as the notes editor. It
 * forwards focus, emptiness, identifier, colour, font and sensitivity to those two objects. It
 * reacts to a note-link event by loading the linked note, and inserts a date/time stamp, a table
 * grid and other snippets at the caret or over the selection. It switches widget commands
 * according to settings and clipboard contents, and watches each text insertion so that one fixed
 * one- or two-character sequence is removed after a short delay. Teardown runs through
 * _x_xxxx_x__xxx___xx___, which Dispose also calls before unhooking the event handlers attached
 * here.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Linq;
using System.Text;
using WelreLio._xx___x_xx___x_xxxxxxxxx__;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx._xx_x___x___xx__;
using WelreLio.Desktop;
using Ixlerio;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using Ixlerio._xxx__x_x__x_xxxx_xxxx._xx_____xxxxxx___x__;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx._x_xxxxx_x___xxx_xx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx;

public partial class _x_xxx__x_x_xx_x____x__x : VBox, IIxlerioNotesEditor
{
    public bool _xxxxxxx_x_x__xx_xxxx__
    {
        get
        {
            return ______xx_x__x_xx_xxxxx._xx_xxx_x_xxxx_x___x_x_;
        }
    }

    public bool HasFocus
    {
        get
        {
            return ______xx_x__x_xx_xxxxx.___x_x_____x_;
        }
    }

    public bool ___x__xxxx___xx_x___x_x_
    {
        get
        {
            // The document counts as empty with zero lines, or with exactly one line of length
            // zero. Any second line makes it non-empty, so a document holding only a line break
            // (two lines, both blank) returns false.
            int number_of_lines = _xxx__xxx____xx__xxxxxxx._xx___xx___xx_xx_x___xx;
            if (number_of_lines == 0)
            {
                return true;
            }

            if (number_of_lines > 1)
            {
                return false;
            }

            return _xxx__xxx____xx__xxxxxxx.____x_xx_x____xxx__xxxx_(0).Length == 0;
        }
    }

    /// <summary>
    /// This Guid property and the seven after it have no logic of their own; each reads one
    /// identifier straight from __xxx____x_xxx___xxx__x_ on every access.
    /// </summary>
    public Guid ____xxx__xx__xx___xx__x
    {
        get
        {
            return __xxx____x_xxx___xxx__x_.__xxx_xx___x__x_xxx____;
        }
    }

    public Guid __x_xxx_xxx__x___xxx__
    {
        get
        {
            return __xxx____x_xxx___xxx__x_.__x_x_x__xxxxxxxx_______;
        }
    }

    public Guid _x____xxx____xxx___xxxx_
    {
        get
        {
            return __xxx____x_xxx___xxx__x_.__xxx___x__xxx__xxx_____;
        }
    }

    public Guid __x_xxxxxxxx__xx__xxx_xx
    {
        get
        {
            return __xxx____x_xxx___xxx__x_.___xxx_____xxxxxxxxxx_x;
        }
    }

    public Guid _x__xxx___xxx_x_x_xxx_xx
    {
        get
        {
            return __xxx____x_xxx___xxx__x_.__xxxx_xxx_x_x_____x__xx;
        }
    }

    public Guid _x_____x__xxxxxx___x__x
    {
        get
        {
            return __xxx____x_xxx___xxx__x_._x____x_xxxx_x_xxx__xx_x;
        }
    }

    public Guid _xx_xxxxx__x__xxxxx__x__
    {
        get
        {
            return __xxx____x_xxx___xxx__x_.__x_x_xx_x___xx_xx__xxx;
        }
    }

    public Guid __x_xxxxxxx_xxxx__x_x_x
    {
        get
        {
            return __xxx____x_xxx___xxx__x_.______x__xxx__x___xx__xx;
        }
    }

    public Guid ___xxx_x_xxx_x_x___xxx__
    {
        get
        {
            return _x__xxxx__x_x_xx_xxx_xx_;
        }
        private set
        {
            // The setter writes only when the value actually changes, and it mirrors the new value
            // onto _x___xx_x____xx__x_____x. Assigning the backing field directly would leave that
            // mirror stale.
            if (value != _x__xxxx__x_x_xx_xxx_xx_)
            {
                _x__xxxx__x_x_xx_xxx_xx_ = value;
                _x___xx_x____xx__x_____x._xxxx____x_xxxx_____ = _x__xxxx__x_x_xx_xxx_xx_;
            }
        }
    }

    public _xx__x___xxxxxxx_xx__xx_ _xxxx_x_x_xx_x__xxxxxx { get; private set; }

    public bool _____x__xx_x___xx_x_x__x
    {
        get
        {
            // True only when an identifier has been assigned (not Guid.Empty) and no object is
            // held in _xx___xxxxx_xx__x_xx___x; holding one makes this false even when the
            // identifier is set.
            return ___xxx_x_xxx_x_x___xxx__ != Guid.Empty && _xx___xxxxx_xx__x_xx___x == null;
        }
    }

    public Guid? __x_xxxxx____x__xxx_x__x
    {
        get
        {
            // Gives null when nothing is held, so callers can tell "no object" apart from an
            // object whose identifier is Guid.Empty.
            if (_xx___xxxxx_xx__x_xx___x == null)
            {
                return null;
            }
            return _xx___xxxxx_xx__x_xx___x._xx____x__x__x____x__x_;
        }
    }

    private _x__xx_x_x_xx_x_x____xxx _xx___xxxxx_xx__x_xx___x
    {
        get
        {
            return _xx__xxxxx__xx__xxx_xx__;
        }
        set
        {
            // The flag on _xx_xxx____xxxxx_xxx__xx is touched only on a null/non-null transition
            // and is set true when the value is cleared. Replacing one non-null object with
            // another leaves the flag as it was.
            if ((_xx__xxxxx__xx__xxx_xx__ == null && value != null) || (_xx__xxxxx__xx__xxx_xx__ != null && value == null))
            {
                _xx_xxx____xxxxx_xxx__xx.___xxx___x__xxx_xxx_xxx = value == null;
            }
            _xx__xxxxx__xx__xxx_xx__ = value;
        }
    }

    public bool _x_xx_xxxxx__x__xx_x__ { get; private set; }

    private void ____xx____xxxx____xx___x()
    {
        // _____x__x_________x_x_xx makes the subscription happen at most once, and Dispose checks
        // it to decide whether to unsubscribe. The handler only attaches once the cast object
        // exposes a non-null source, so a later call can still subscribe if the first found none.
        if (!_____x__x_________x_x_xx && ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).___x_x_xx__x___x_______x != null)
        {
            _____x__x_________x_x_xx = true;
            ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).___x_x_xx__x___x_______x._xx____xxx__xx_x__xxxx_x +=
                _xx_____xxxx______x___x;
            // Calls the handler once at once, so the current link state is applied without waiting
            // for the first event.
            _xx_____xxxx______x___x(null, EventArgs.Empty);
        }

        // Runs on every call, whether or not the subscription above happened, so the setting is
        // re-applied each time.
        _x___xx_x____xx__x_____x._______x___xx_______xx__ = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xxxx_x__x_xx____xxx__;
    }

    public void _xx_____xxxx______x___x(object sender, EventArgs e)
    {
        // Does nothing when the source object is null; sender and the event arguments are not
        // read.
        if (((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).__x___x_x_x_x____x__xxxx != null)
        {
            string note_id_s = ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).__x___x_x_x_x____x__xxxx._xx_x_xx__x_xx___xx____;
            // A null or whitespace-only identifier loads a freshly constructed empty instance
            // instead of looking anything up.
            if (string.IsNullOrWhiteSpace(note_id_s))
            {
                _xxx___x_x____x____x_xx_.__xxxxxxx___x_xx__xx_xxx(new Ixlerio.__xxxxxx_x_xx_x___x_xxx.__x_____x___xx__xx__xx__(), false);
                return;
            }

            // Looks the identifier up first and falls back to the static factory only when the
            // lookup returns null; the event is raised only when one of the two yields an
            // instance.
            Ixlerio.__xxxxxx_x_xx_x___x_xxx.__x_____x___xx__xx__xx__ note = ___x_xxx_x_x_x____x_x.__x_x_xxxxxxxxx_____x_xx(note_id_s);
            if (note == null)
            {
                note = Ixlerio.__xxxxxx_x_xx_x___x_xxx.__x_____x___xx__xx__xx__._x__x_x___x____x__xxxx__(note_id_s);
            }

            if (note != null)
            {
                _xxx___x_x____x____x_xx_.__xxxxxxx___x_xx__xx_xxx(note, false);
                ______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_?._x_x_xxxx__xxxxx_xxx_x__?.___xxxx__xxx__x_xxxxx___(this, EventArgs.Empty);
            }
            else
            {
                // When both attempts return null, a message ending in the unresolved identifier is
                // logged and nothing is loaded.
                ___xxxx__xx_x___x__x_x.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_x_xx_____xx__xx_("\u008C°±³\u0083\u0089Ô\u008Fl*}w~B\r@S'$5w8\u0017\u0003\u001EZòíûâôÊÌÁ\u0083à", "f\u0090\"±?]3\u008B0S") + note_id_s));
            }
        }
    }

    public void _x________x__x____x__x()
    {
        bool show;
        string dt;
        DateTime now = DateTime.Now;
        // The custom format is used only when the setting is on and the format value passes the
        // check on ____x__x__x___x_xx____xx. Otherwise a formatter call with fixed boolean options
        // builds the text.
        if (__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxxx______xxx___x_x___ && WelreLio._x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx._xx_xxx_xx_x__xxxx_x_xx_(__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x_x_x__x__xxx_xx____x_))
        {
            dt = now.ToString(WelreLio._x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx._x_x___x_xx_xxx_x__x_x_x(__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x_x_x__x__xxx_xx____x_));
        }
        else
        {
            dt = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_._x__x___xxx__x_x_xxxx___(now, false, true, true, true, false);
        }
        // With no selection the stamp is inserted at the caret. With a selection it replaces the
        // range between the caret and the other end, so the selected text is overwritten. The show
        // output is not used afterwards.
        if (!_xxx___x_x____x____x_xx_.____xxx__xx___x_x__xxx)
        {
            _xxx___x_x____x____x_xx_._x__x_xxx_x__x___x_x_x_x(dt, out show, false);
        }
        else
        {
            _xxx___x_x____x____x_xx_.___x_xxx____xxx_xx_xxxxx(dt, _xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_, _xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x, out show, false);
        }
    }

    /// <summary>
    /// Insert a table at the prompt.
    /// </summary>
    /// <param name="columns"></param>
    /// <param name="rows"></param>
    public void __x____xxxxx_____xx_xxx_(int columns, int rows)
    {
        // Nothing is inserted when the line at the caret row fails either of the two checks on the
        // text document.
        if (_xxx__xxx____xx__xxxxxxx.____x_xxxxxxx___x____x__(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____) ||
            _xxx__xxx____xx__xxxxxxx._____xx____x______x__x_x(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____))
        {
            return;
        }

        System.Text.StringBuilder builder = new();

        builder.Append(_x___x_x_xx_____xx__xx_("\u007F", ""));

        // The outer loop runs once per row despite its variable name. Each row appends `columns`
        // cell pieces and then one row terminator. For columns 3 and rows 2 the text is prefix, 3
        // cells, terminator, 3 cells, terminator. Zero rows gives only the prefix, and zero
        // columns gives only the terminators.
        for (int word_index = 0; word_index < rows; word_index++)
        {
            for (int column_index = 0; column_index < columns; column_index++)
            {
                builder.Append(_x___x_x_xx_____xx__xx_("4", "A,õä0&A8\u008E«\u0007"));
            }

            builder.Append(_x___x_x_xx_____xx__xx_("\u001Ag", "\u0086æw\u0081¨á¤õÍZVwM|òd"));
        }

        string s = builder.ToString();

        // The caret position is captured before insertion, so the caret move below uses the
        // original row.
        Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ loc = _xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_;
        _xxx___x_x____x____x_xx_._x__x_xxx_x__x___x_x_x_x(s, out _, false);
        // After insertion the caret goes to column 1 of the row after the original caret row. If
        // the caret was on row 4, it ends on row 5, column 1.
        loc = new Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(loc.__xx__xxx___x__x_x_____ + 1, 1);
        _xxx___x_x____x____x_xx_.______xx_xx_x___x_(loc, false, false);
    }

    public void ___xx_x___xxxx_xx____x()
    {
        if (_xxx__xxx____xx__xxxxxxx.____x_xxxxxxx___x____x__(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____))
        {
            return;
        }

        // Resolves a service by its type argument and hands it a callback; whatever string that
        // service produces is inserted at the caret.
        _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_.__x__xxx_xxx___x_xx_xx_x>().__x_xx_xx_x_x__xxx_(new Action<string>(x => _xxx___x_x____x____x_xx_.__xx___x______x_xxx__x__(x, false)));
    }

    public void ___x_x_x_xxx______x__xx()
    {
        if (_xxx__xxx____xx__xxxxxxx.____x_xxxxxxx___x____x__(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____) ||
            _xxx__xxx____xx__xxxxxxx._____xx____x______x__x_x(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____))
        {
            return;
        }

        string s = Ixlerio._xxx__x_x__x_xxxx_xxxx._xx__xxxxxx___x_x_x_xxx.__x__x__xx__xx_x__xxx___ + _x___x_x_xx_____xx__xx_("M", "á\u008E\u008AL3\u00A0Ã");

        // The extra leading piece is added only when the caret is past column 0, so text inserted
        // at the start of a line gets no prefix.
        if (_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_._xx___x__x___x__x_x_____ > 0)
        {
            s = _x___x_x_xx_____xx__xx_("U", "s\u001B\u000CÄ\\¤\"}") + s;
        }

        _xxx___x_x____x____x_xx_._x__x_xxx_x__x___x_x_x_x(s, out _, false);
    }

    public void ___x_xx_xxx_____xxx__xxx()
    {
        if (_xxx__xxx____xx__xxxxxxx.____x_xxxxxxx___x____x__(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____))
        {
            return;
        }

        // The static value from _xx__xxxxxx___x_x_x_xxx is placed between two fixed pieces before
        // insertion at the caret.
        string s = _x___x_x_xx_____xx__xx_("\u0014\u0013", "\u0088ë\u000B°Ü][\u00AD Í½uÞ") + Ixlerio._xxx__x_x__x_xxxx_xxxx._xx__xxxxxx___x_x_x_xxx.__x______xx___x_x__xx_ + _x___x_x_xx_____xx__xx_("»\u0082", "");

        _xxx___x_x____x____x_xx_._x__x_xxx_x__x___x_x_x_x(s, out _, false);
    }

    public void _xxx_xxxx__x_____x_x__xx()
    {
        __x__x_xx__x_x_xx___x_x.Platform.___________x_x_xxx_xx__();
    }

    public void _xx_____________x_x___x()
    {
        // Returns at once when the platform flag is false, before any selection change.
        if (!__x__x_xx__x_x_xx___x_x.Platform._xx_x___x__x_x___x__x__)
        {
            return;
        }

        // With no selection, _x__xx____x_x_(false, false) runs first. If the document still has no
        // selection afterwards, the helper below returns an empty string and that is what the
        // platform call receives.
        if (!_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xxx_x_x__xxxxx___xx__)
        {
            _xxx___x_x____x____x_xx_._x__xx____x_x_(false, false);
        }

        string web_uri_s = _xx_xx_xx_____x____();

        __x__x_xx__x_x_xx___x_x.Platform.____x_xxxxxx___xxx_xx_(web_uri_s);
    }

    private string _xx_xx_xx_____x____()
    {
        // Checks for a selection again and returns an empty string when there is none; a null
        // result from the text document also becomes an empty string, so the caller never receives
        // null.
        if (!_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xxx_x_x__xxxxx___xx__)
        {
            return "";
        }

        string web_uri_s = _xxx__xxx____xx__xxxxxxx.__xxxx_xxx___x____xx_x(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_, _xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x, false);
        if (web_uri_s == null)
        {
            return "";
        }

        return web_uri_s;
    }

    public void __x__x_x__xx__x__xxxx_x()
    {
        // The first setting is copied only when the sub-object exists; the second only when the
        // widget flag exposed through _xxxxxxx_x_x__xx_xxxx__ is true.
        if (_xx_xxx____xxxxx_xxx__xx._xx___x______x__xx__x != null)
        {
            _xx_xxx____xxxxx_xxx__xx._xx___x______x__xx__x._x_x_xx____x__xxx_xx____ = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x____xxx_x__x_xx__xx_x;
        }

        if (_xxxxxxx_x_x__xx_xxxx__)
        {
            _xxx___x_x____x____x_xx_._xx_xx_x_______x___xx_xx = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x____xxx_x__x_xx__xx_x;
        }
    }

    public void SetFocus()
    {
        ______xx_x__x_xx_xxxxx.____x_xxxxxx_xxxx_x_x___();
    }

    public bool Sensitive
    {
        get
        {
            return _xxx__xxx____xx__xxxxxxx._xx_x__x_xxxx_x_xx_x_x_;
        }
        set
        {
            _xxx__xxx____xx__xxxxxxx._xx_x__x_xxxx_x_xx_x_x_ = true;
        }
    }

    public bool _xx_x__x__xx__xxxx__x__x()
    {
        bool onoff = false;

        // onoff is true only when the setting is on and the clipboard holds neither an image nor a
        // URI. Either kind of clipboard data turns it off.
        if (__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x______x_x___x_x_x_xx_x && !Clipboard.ContainsData(TransferDataType.Image) && !Clipboard.ContainsData(TransferDataType.Uri))
        {
            onoff = true;
        }

        // The computed state and a second setting value are both passed to the widget; the method
        // then returns true in every case.
        ______xx_x__x_xx_xxxxx.___x_xxx_xxx__x_xx__xxx_(onoff, __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xxx___xx____xxx___xxx);

        return true;
    }

    public bool ____xx__xxx_xx_x_xx_xx_x()
    {
        bool onoff = false;

        // Here onoff is simply the negation of the same setting, with no clipboard check.
        if (!__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x______x_x___x_x_x_xx_x)
        {
            onoff = true;
        }

        ______xx_x__x_xx_xxxxx.___x_xxx_xxx__x_xx__xxx_(onoff, __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xxx___xx____xxx___xxx);

        return true;
    }

    public bool _x_xxxxxxxx_xx__x______x()
    {
        // When the string field is non-empty, a message is sent through the resolved service
        // instead of calling the widget; otherwise the widget handles it directly. The method
        // returns true either way.
        if (!string.IsNullOrEmpty(_x__x__xx__x_x_xx__x_x__))
        {
            _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_._xxx___x__x_x___x_xxxxx_>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._xxxx_xxxx__x__x__xxx_xx));
        }
        else
        {
            ______xx_x__x_xx_xxxxx.___x_xx_x_xx__x_x_x_x_x_();
        }

        return true;
    }

    public bool _xx___xx_xx_x__xxxx_xx()
    {
        // Same branching as the previous method but with a different service type and widget
        // command.
        if (!string.IsNullOrEmpty(_x__x__xx__x_x_xx__x_x__))
        {
            _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_.__xxxxxx_x_x___xx____x_x>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._xxxx_xxxx__x__x__xxx_xx));
        }
        else
        {
            ______xx_x__x_xx_xxxxx.__xx_xxxxxx___x__x___x(_x_xx______x_xx__xx_x_xx._x_x___xx___x__xx_xxx_x_x___xxx);
        }

        return true;
    }

    internal void _xxx_x___xx__x______x()
    {
        // The widget command is issued only when the text document allows it.
        if (!_xxx__xxx____xx__xxxxxxx.____xx___x_____x_x__x_xx)
        {
            return;
        }

        ______xx_x__x_xx_xxxxx.__xx_xxxxxx___x__x___x(_x_xx______x_xx__xx_x_xx._x___old_INSERT_CHILD_NOTE);
    }

    internal void _x_____x_x_xxxx_xx_x()
    {
        // The guard here reads the flag from an object reached through _xxx___x_x____x____x_xx_,
        // not from the text document used in the guard above.
        if (!_xxx___x_x____x____x_xx_.___x_x_x_x_x_xxx__xxx_xx.____xx___x_____x_x__x_xx)
        {
            return;
        }

        ______xx_x__x_xx_xxxxx.__xx_xxxxxx___x__x___x(_x_xx______x_xx__xx_x_xx._x___INSERT_JUMP);
    }

    internal void _xx_x_xxx__x_x_xx___xx()
    {
        ______xx_x__x_xx_xxxxx.__xx_xxxxxx___x__x___x(_x_xx______x_xx__xx_x_xx._x___INSERT_PARENT_NOTE);
    }

    internal void __xx__xx_x__x__xxx_xx()
    {
        ______xx_x__x_xx_xxxxx.__xx_xxxxxx___x__x___x(_x_xx______x_xx__xx_x_xx._x___INSERT_SIBLING_NOTE);
    }

    public bool ___xxx_xxx__x_xx_xx_x_x
    {
        get
        {
            return _xxx__xxx____xx__xxxxxxx.______x___xxx_x_xx_x__;
        }
    }

    public bool _x__xxx_____xxxxxxx__xxx
    {
        get
        {
            return _xxx__xxx____xx__xxxxxxx._xxxxxxx____xx____x_xx_;
        }
    }

    public void _xxx_x___x_xxxx_xx_xx_x()
    {
        _xxx___x_x____x____x_xx_._x___xxxx_____xx_xx_xxx_();
    }

    public void _xxx__xx_x__xx_xxx_x_xxx()
    {
        _xxx___x_x____x____x_xx_._x__xx_x_xx_xxxxxxxx_x_();
    }

    /// <summary>
    /// Moving the caret to the document start and then to the end with the extend flag true selects
    /// the whole document. The selection object is then filled from the caret and passed on, and
    /// the method always returns true.
    /// </summary>
    public bool _xxx_xx_xxx__x_xxxxxxx()
    {
        _xxx___x_x____x____x_xx_.______xx_xx_x___x_(CaretDirection.DocumentStart, false, false);
        _xxx___x_x____x____x_xx_.______xx_xx_x___x_(CaretDirection.DocumentEnd, true, false);

        Ixlerio._xxx__x_x__x_xxxx_xxxx._xx___xx_xxx____x___ selection = new Ixlerio._xxx__x_x__x_xxxx_xxxx._xx___xx_xxx____x___();
        selection._x__x__x_x____xx__x_x_x(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x);
        selection.__x_x_x_x____xxxxxx____();

        _xxx___x_x____x____x_xx_.____x__x_x______xx__x__(new Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx(selection), false);

        return true;
    }

    public void _______xx_x_xxxx_xxx___(bool state)
    {
        _xx_xxx____xxxxx_xxx__xx._xxx__x__xxx_xxxx_xx____(state);
    }

    public Color TextColor
    {
        get
        {
            // Colours are converted through __x__x___x_xx_x__xxx__x_ in both directions, so the
            // getter and setter work on the Xwt Color type while the editor stores its own form.
            return __x__x___x_xx_x__xxx__x_.__x_x_xx__x_xxx__x_xxx(_xxx___x_x____x____x_xx_.___xx_xxx_xx__x__xxxxxx_._x____xx__x_x_x_x__xxx_x);
        }
        set
        {
            _xxx___x_x____x____x_xx_.___xx_xxx_xx__x__xxxxxx_._x____xx__x_x_x_x__xxx_x = __x__x___x_xx_x__xxx__x_._xxxx__xx_xxxx__xx_xx_(value);
        }
    }

    public Color BackgroundColor
    {
        get
        {
            return __x__x___x_xx_x__xxx__x_.__x_x_xx__x_xxx__x_xxx(_xxx___x_x____x____x_xx_.___xx_xxx_xx__x__xxxxxx_._x____x___x___x_x_xx__x);
        }
        set
        {
            _xxx___x_x____x____x_xx_.___xx_xxx_xx__x__xxxxxx_._x____x___x___x_x_xx__x = __x__x___x_xx_x__xxx__x_._xxxx__xx_xxxx__xx_xx_(value);
        }
    }

    public Xwt.Drawing.Font Font
    {
        get
        {
            // Builds a new Font from the stored family name and size on every read. The setter
            // stores size as float, so precision beyond float is lost on a round trip.
            return Xwt.Drawing.Font.FromName(_xxx___x_x____x____x_xx_.__x_x___xxx__xx__x_xxx).WithSize(_xxx___x_x____x____x_xx_.___x_xxx_x_xxxx__xxx_xxx);
        }
        set
        {
            _xxx___x_x____x____x_xx_.__x_x___xxx__xx__x_xxx = value.Family;
            _xxx___x_x____x____x_xx_.___x_xxx_x_xxxx__xxx_xxx = (float)value.Size;
        }
    }

    private void ____x_xx___x_x__xx_x_xx_(object sender, Ixlerio._xxx__x_x__x_xxxx_xxxx.___xxx__xxx_x__xxxx_xxx_ e)
    {
        // The watched sequence is two characters long when the editor has a selection and one
        // otherwise.
        int length = _xxx___x_x____x____x_xx_.____xxx__xx___x_x__xxx ? 2 : 1;
        // The check runs only when the inserted length equals that sequence length, at least
        // `length` characters precede the insertion column, and the row's identifier equals
        // ____xxx__xx__xx___xx__x.
        if (e.___xxxxx_____xx_xx__xx == length &&
            e._x______x_xx_x__x_xxx__x._xx___x__x___x__x_x_____ > length - 1 &&
            _xxx__xxx____xx__xxxxxxx._x__xx_x__x_xx_x_xx___xx(e._x______x_xx_x__x_xxx__x.__xx__xxx___x__x_x_____) == ____xxx__xx__xx___xx__x)
        {
            string line = _xxx__xxx____xx__xxxxxxx.____x_xx_x____xxx__xxxx_(e._x______x_xx_x__x_xxx__x.__xx__xxx___x__x_x_____);
            try
            {
                // Reads length * 2 characters starting `length` before the insertion column. With
                // length 1 and column 5 that is Substring(4, 2). If the line is too short,
                // Substring throws and the catch below logs it.
                string typed = line.Substring(e._x______x_xx_x__x_xxx__x._xx___x__x___x__x_x_____ - length, length * 2);
                if ((!_xxx___x_x____x____x_xx_.____xxx__xx___x_x__xxx && typed == _x___x_x_xx_____xx__xx_("ØÑ", "")) ||
                    (_xxx___x_x____x____x_xx_.____xxx__xx___x_x__xxx && typed == _x___x_x_xx_____xx__xx_(";5)'", ",âF\u0012Ñ²¬\u0014Uü\r6©")))
                {
                    // The removal is deferred by 50 through the timer helper. The callback deletes
                    // from `length` before to `length` after the insertion point, collapses the
                    // selection at the start, and sends a message through the resolved service.
                    _x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(50, new Func<bool>(() =>
                    {
                        Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ start = Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(e._x______x_xx_x__x_xxx__x, -length);
                        Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ end = Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(e._x______x_xx_x__x_xxx__x, length);
                        _xxx___x_x____x____x_xx_.___x_xxx____xxx_xx_xxxxx("", start, end, out _, false);
                        _xxx___x_x____x____x_xx_._x_xxx__xxx__xx__xxxx_x(start, start, false);
                        _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_.__x___xxx____xx____x_x_x>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._xxxx_xxxx__x__x__xxx_xx));
                        return false;
                    }));
                }

                // This return runs whether or not the sequence matched, so any insertion that
                // passes the outer check skips the event and the final call below; those run only
                // when the outer check fails or an exception was caught.
                return;
            }
            catch (Exception ex)
            {
                ___xxxx__xx_x___x__x_x.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_x_xx_____xx__xx_("\u00A0\u0094\u0090\u009Fr}yxp\u0005[[S--o:2\u000B\0\u001B\u0017ç§èúî\u0083ÞÈÈÚ¢í\u00A0¾\u009A\u009DÊ×", "") + ex.Message));
            }
        }

        __x_xxx_x________xx_x_x_?.Invoke(this, e);
        _x_x_xx_xxx__xxx_xx___x._xxx___xxx__________xx__(((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_)._x_xxx_x__x_x_xxx__x____._x___x__x_xx_xxx_xxxxxx);
    }

    protected override void Dispose(bool disposing)
    {
        // Teardown runs with the editor reset enabled, before any event handler is removed.
        _x_xxxx_x__xxx___xx___(false);

        // Unsubscribes only if the subscription in ____xx____xxxx____xx___x actually happened,
        // matching the flag set there.
        if (_____x__x_________x_x_xx)
        {
            ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).___x_x_xx__x___x_______x._xx____xxx__xx_x__xxxx_x -= _xx_____xxxx______x___x;
        }

        base.Dispose(disposing);

        // The text-change handler is removed only after base.Dispose, and the widget cleanup is
        // skipped when the widget field is null.
        _xxx__xxx____xx__xxxxxxx._xx____xxxxx__xx_xxxx_xx -= ____x_xx___x_x__xx_x_xx_;
        ______xx_x__x_xx_xxxxx?.___x_xx__x__xxxx__xx___x();
    }

    internal void _x_xxxx_x__xxx___xx___(bool skipEditorReset = false)
    {
        // Teardown runs only when the flag is set; otherwise only a log message is written.
        // Passing true skips the editor reset but still runs the remaining cleanup calls in the
        // same order.
        if (____x_xxxx_xxxxx_xx_x__)
        {
            if (!skipEditorReset)
            {
                _xxx___x_x____x____x_xx_._x__xx_xx_xxxxx_xx_xxxxx();
            }

            __xx_xx_xx__x__xx___x_x();
            __x_x__xxx_xx__x__xx___();
            _x__xx_xxx_xx___x__xxx_x();
            _x____x_xxx_xxxx____x__();
            __xxx____x_xxx___xxx__x_._x__xx__x_xxxx_xxxxxxxxx();
            return;
        }

        ___xxxx__xx_x___x__x_x.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_x_xx_____xx__xx_("", "J<\u0082§È")));
    }
}
