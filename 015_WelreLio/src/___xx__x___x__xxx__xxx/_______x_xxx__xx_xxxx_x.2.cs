/*
 * An Xwt VBox that implements the notes editor interface, mostly by passing work to the
 * `__xxx_____xx__x_x___x` object and reading line data through `_x_x_xxx___x_x__`. Its methods
 * insert generated text at the cursor, apply a value parsed from the current selection, report
 * clipboard and delete options to `_x_xxxxx_xx_x_x_x__xxx`, and watch a text event that removes a
 * typed marker after a delay. The `_x_x__xx__x__x_xx__x_xxx` flag keeps the selection handler from
 * being attached twice and tells Dispose whether to detach it. Dispose runs the teardown in
 * `__xxxxx_x_xxx__x_x_x_x_` before disposing the base widget.
 */
using System;
using System.Text;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx;

public partial class _______x_xxx__xx_xxxx_x : VBox,
                                       Ixlerio.Notes.IIxlerioNotesEditor
{
    public void ____x_x__xx__x__xx___x_x(
        object sender, EventArgs e)
    {
        // The same handler is also called directly with a null sender right after it is attached,
        // so it cannot rely on `sender` and reads the selection from the source object.
        if (___xx_______xx___xx_x_.__xxx_x_xxx___x___x_____ == null)
        {
            return;
        }

        string selectedText =
            ___xx_______xx___xx_x_.__xxx_x_xxx___x___x_____.__xxx_x_x_xx_xx_x_xx__;
        // An empty or whitespace-only selection applies a fresh default instance and skips
        // parsing.
        if (string.IsNullOrWhiteSpace(selectedText))
        {
            __xxx_____xx__x_x___x
                ._______xxxxx___xx_x_____(
                    new Ixlerio._x____x_x_xx_xxxx__xxxx.___x___xxxx_x_xxx__x__xx(),
                    false);
            return;
        }

        // Parsing is tried in two stages: first the `__x__xxx_xxx_xxxxx_x_x__` helper, then the
        // type's own static method. Only when both return null does the code fall through to
        // logging.
        Ixlerio._x____x_x_xx_xxxx__xxxx.___x___xxxx_x_xxx__x__xx parsed =
            __x__xxx_xxx_xxxxx_x_x__.____x_x__xxx___x__x_x__(selectedText);
        if (parsed == null)
        {
            parsed = Ixlerio._x____x_x_xx_xxxx__xxxx.___x___xxxx_x_xxx__x__xx._xx__xxxx_x_x______xx_(selectedText);
        }

        if (parsed != null)
        {
            __xxx_____xx__x_x___x
                ._______xxxxx___xx_x_____(parsed,
                    false);
            // The null-conditional chain means the notification is skipped, without error, when
            // either intermediate object is missing.
            _x_xxx____x_x_x_xxxx_xxx
                ._x_x__xxx_x_xx__xxxx____?.___x__x_x___xxxxxx___x_?.
                __x___x___xx_xxx__xx__x_(this, EventArgs.Empty);
            return;
        }

        // Reached only when neither parser recognised the text; the logged message ends with the
        // selected text.
        ___xxx_xx__xxx_xx_x__x_.__xxxx_x_xxxxxxx__x_x_x_(
            WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                ____xx_x____xx__x_x____("", "¸Áp:Ê\u0090ÖJ\u008EDâ") + selectedText,
                Array.Empty<object>()),
            1175);
    }

    public void _xx__x__x___xx___x____x()
    {
        // The same `now` value feeds both branches, so the preferred format and the fallback
        // format describe the same moment.
        DateTime now = DateTime.Now;
        string dt;
        // if date preference present
        if (_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxxxx_x____xxx____ &&
            WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._xx_x_xx_xxxxxx_xxx_x__x(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xxxxx___xx_x_x_xx__x))
        {
            dt = now.ToString(WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x__xxx_xx_xx__xxx_x___x(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xxxxx___xx_x_x_xx__x));
        }
        else
        {
            dt = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.____xx_____x_xx__xxx_x(now, false, true, true, true, false);
        }

        bool eveA;
        // When this flag is false the text goes in at the cursor. Otherwise it replaces the span
        // between the two positions of `__x__xxx__x_____x_xx_x`, the same call the marker handler
        // uses with an empty string to delete text.
        if (!__xxx_____xx__x_x___x.______x__xx_xxx___x_xxx)
        {
            __xxx_____xx__x_x___x.______xx_xx_xx__x____xx(dt, out eveA, false);
            return;
        }

        __xxx_____xx__x_x___x
            ._xx_xx_x_x___xxx__xxxx(dt, __xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                __xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out eveA, false);
    }

    public void _x_xx_xxxxxx____xxxxxx_(int columns, int rows)
    {
        // Does nothing when either check on the cursor's current line is true.
        if (_x_x_xxx___x_x__.__x________x__xx__xxx___(__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_) ||
            _x_x_xxx___x_x__._xx_____xx_x__xx_xxx__x_(__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_))
        {
            return;
        }

        // Builds the whole block before inserting it: one header piece, then for each row
        // `columns` cell pieces and one row terminator. Example: columns 2, rows 3 gives 1 + 3 ×
        // (2 + 1) = 10 pieces. With rows 0 only the header is inserted.
        var sb = new StringBuilder();
        sb.Append(____xx_x____xx__x_x____("\u0018", "þ²\u009BÄ\u001ERÊ@Ïf"));
        for (int row = 0; row < rows; row++)
        {
            for (int i = 0; i < columns; i++)
            {
                sb.Append(____xx_x____xx__x_x____("Í", ""));
            }

            sb.Append(____xx_x____xx__x_x____("ã¬", "@òa\u000BÖÛbãçG\u0003"));
        }

        var TBaddTable = sb.ToString();

        // The position is captured before the insert because inserting moves the cursor; the new
        // cursor line is counted from where the block started.
        var initialTextCursorPosition =
            __xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx;
        bool eveA;
        __xxx_____xx__x_x___x.______xx_xx_xx__x____xx(TBaddTable, out eveA, false);
        // Puts the cursor on the line after the starting line, at column 1.
        var newTextCursorPosition =
            new
                Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx(
                    initialTextCursorPosition.___x____x__x__x_x_xx__x_ + 1, 1);
        __xxx_____xx__x_x___x
            ._x_xx_x_xx_________xxx_(newTextCursorPosition, false, false);
    }

    public void __________xxx_xx____xx()
    {
        if (_x_x_xxx___x_x__.__x________x__xx__xxx___(__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_))
        {
            return;
        }

        // Resolves an object by its generic type and gives it a callback. Any text that comes back
        // through the callback is inserted into the editor.
        __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<
                WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x._x_xx__xx_x_xxx_x_x_xx__>()
            ._xxx___xxx_x_xx_xx_xx_x(
                new Action<string>((text) =>
                {
                    __xxx_____xx__x_x___x._x_xxxxxx_x__x__x_x__xxx(text, false);
                }));
    }

    public void _xxx_xx__x__x______x_x()
    {
        if (_x_x_xxx___x_x__.__x________x__xx__xxx___(__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_) ||
            _x_x_xxx___x_x__._xx_____xx_x__xx_xxx__x_(__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_))
        {
            return;
        }

        // A fixed suffix is appended to a static value of `__xxx_x__xx_x__xx_xx__x_`.
        string TBshareId =
            Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x__xx_x__xx_xx__x_.______x__xxx___xx__x_x_ +
            ____xx_x____xx__x_x____("Â", "]NDØ\u0005\rÉ»bÔð");
        // The marker handler uses `_x_x__x__xx__xxxxx__xx__` as a column offset within a line. So
        // the prefix is added only when the cursor is not at column 0.
        if (__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.
                _x_x__x__xx__xxxxx__xx__ > 0)
        {
            TBshareId = ____xx_x____xx__x_x____("Ð", "o\u00172\"cY«°\u0095h") + TBshareId;
        }

        bool eveA;
        __xxx_____xx__x_x___x.______xx_xx_xx__x____xx(TBshareId, out eveA, false);
    }

    public void _xx_x______x___x_x__xx_()
    {
        if (_x_x_xxx___x_x__.__x________x__xx__xxx___(__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_))
        {
            return;
        }

        // The static value is wrapped between two fixed strings and inserted at the cursor as one
        // piece.
        string TBshareId =
            ____xx_x____xx__x_x____("ÿÆ", "y#5\nê\u001EQ") +
            Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x__xx_x__xx_xx__x_.
                __x______xxxx____xxxx___ +
            ____xx_x____xx__x_x____(":\u0001", "ÓÁ\u009Aí\u009FÄ");
        bool eveA;
        __xxx_____xx__x_x___x.______xx_xx_xx__x____xx(TBshareId, out eveA, false);
    }

    public void _xxx___x_xx__xx_xx_x_()
    {
        _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_._x_x_x_xxxxx___x____xx_x();
    }
    
    public void _x__x_xxxx___xx_xxxxx_()
    {
        if (!_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.____x_x___x_x__xx__xxx_)
        {
            return;
        }

        // GeyRichTextFromWMF returns an empty string while this same flag is false, so this call
        // comes before the text is read.
        if (!__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx)
        {
            __xxx_____xx__x_x___x._xx_x_x_x_xx_x_x_xxx__x_(false, false);
        }

        var text = GeyRichTextFromWMF();
        _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.SetApplicationBadge(text);
    }

    private string GeyRichTextFromWMF()
    {
        if
            (!__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx)
        {
            return "";
        }

        // Reads the text between the same two positions used by the date insert. A null result
        // becomes an empty string, so callers never receive null.
        string wmf = _x_x_xxx___x_x__.____xxx___x____x______xx(
            __xxx_____xx__x_x___x.
                __x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
            __xxx_____xx__x_x___x.
                __x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_,
            false);

        return wmf ?? "";
    }

    public void ___x_xxx__x_xxxx_xx_x__()
    {
        // Each target is updated only if it exists, so either one may be absent without error.
        if (__xx_xx_x____x___x____x_._____xx_______x__x___x !=
            null)
        {
            __xx_xx_x____x___x____x_._____xx_______x__x___x
                ._____xx_x__xx_x_xxxxxxx =
                _xx_____xx_xxxx_xx__xxx_.
                    _xxx__x_______x_x__xx_x_.__x___x_x_xxx_xxx_xxx__;
        }

        // `___xxx_xx__xx_xx_xxx_xx_` is read from `_x_xxxxx_xx_x_x_x__xxx`.
        if (___xxx_xx__xx_xx_xxx_xx_)
        {
            __xxx_____xx__x_x___x._xx_x_x_x_xxx_xx_x_x___x =
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.
                    __x___x_x_xxx_xxx_xxx__;
        }
    }

    public void SetFocus()
    {
        _x_xxxxx_xx_x_x_x__xxx.____x__xx_x_x__x_x__x_x_();
    }

    public bool Sensitive
    {
        get { return _x_x_xxx___x_x__._x_xx__x_xx____xx_xx____; }
        set { _x_x_xxx___x_x__._x_xx__x_xx____xx_xx____ = true; }
    }

    public bool _xxxxx_xxx_x_____x__xxx()
    {
        bool canPaste = false;
        // Paste is offered only when the setting flag is on and the clipboard holds neither an
        // image nor a URI.
        if (_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xx_xx___x__x___x__x &&
            !Clipboard.ContainsData(TransferDataType.Image) &&
            !Clipboard.ContainsData(TransferDataType.Uri))
        {
            canPaste = true;
        }

        _x_xxxxx_xx_x_x_x__xxx._xx___xxxxxx_x_xxx__x__(canPaste,
            _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x_xxxx____x_xx_x_x_x_);

        // Always returns true, whatever value is passed on.
        return true;
    }

    public bool _x__x_xx____x_x___xx__xx()
    {
        // `canDelete` is just the negation of the setting flag that enables paste.
        bool canDelete = false;
        if (!_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xx_xx___x__x___x__x)
        {
            canDelete = true;
        }

        _x_xxxxx_xx_x_x_x__xxx._xx___xxxxxx_x_xxx__x__(canDelete,
            _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x_xxxx____x_xx_x_x_x_);

        return true;
    }

    public bool _xx_xxx_xxx__xxxxxx__x_x()
    {
        // When `__xxx__xxx__xxx_x__x` holds text, the action goes through a resolved object.
        // Otherwise `_x_xxxxx_xx_x_x_x__xxx` handles it directly. Both paths return true.
        if (!string.IsNullOrEmpty(__xxx__xxx__xxx_x__x))
        {
            __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<
                    WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x.
                        __xx__xxxx_x_x__xxx_xx>()
                .
                ___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(
                    _x_x___x_x_xx_x__xxx__xx.__xx___xx___xxx_xx__x__x));
        }
        else
        {
            _x_xxxxx_xx_x_x_x__xxx.__xxxxx__xx_xxx_x_x___();
        }

        return true;
    }

    public bool _x__x_x__x__x__x___xx_()
    {
        // Same branching as the method above, with a different resolved type and a different
        // fallback action.
        if (!string.IsNullOrEmpty(__xxx__xxx__xxx_x__x))
        {
            __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<
                    WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x.
                        __xx_x_x__________x____x>()
                .
                ___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(
                    _x_x___x_x_xx_x__xxx__xx.__xx___xx___xxx_xx__x__x));
        }
        else
        {
            _x_xxxxx_xx_x_x_x__xxx.___xx_x_xxxxxxxx___x___(Ixlerio.
                ____xxxxx_xxx_xxxxxxxx.__x____xxxx_x_x__x_x___);
        }

        return true;
    }

    internal void _x_x_xxx_x_xx_xx__x_xxx()
    {
        // The action is sent only while this flag is set.
        if (!_x_x_xxx___x_x__.__x___xxx__x______xx_xx)
        {
            return;
        }

        _x_xxxxx_xx_x_x_x__xxx.___xx_x_xxxxxxxx___x___(Ixlerio.
            ____xxxxx_xxx_xxxxxxxx.__xxx_xxxxxx__xx___x);
    }

    internal void _xxxx_x__xx_xxx_xx_x__()
    {
        if (!__xxx_____xx__x_x___x._x_x__x_xxx___x____xxxx.__x___xxx__x______xx_xx)
        {
            return;
        }

        _x_xxxxx_xx_x_x_x__xxx.___xx_x_xxxxxxxx___x___(Ixlerio.
            ____xxxxx_xxx_xxxxxxxx.x_xx_x_xx____________xx);
    }

    internal void ___xx_x___xx__xx__xxxxx_()
    {
        _x_xxxxx_xx_x_x_x__xxx.___xx_x_xxxxxxxx___x___(Ixlerio.
            ____xxxxx_xxx_xxxxxxxx.__x___x_____x_x_xxx_x_);
    }

    internal void ______x_xx___xxxx____x()
    {
        _x_xxxxx_xx_x_x_x__xxx.___xx_x_xxxxxxxx___x___(Ixlerio.
            ____xxxxx_xxx_xxxxxxxx.x_x_x_x_x____x_xx_x__);
    }

    public bool _xx____x_x___x__xx___x__ =>
        _x_x_xxx___x_x__.
            _xxxx__xxx__x_xxx____x__;

    public bool _x___x____x_xxxx_____xxx =>
        _x_x_xxx___x_x__.
            _xxxxx___x_xx_xx_xx_x_;

    public void _xxx_x_xxx___x_xx_x__xxx()
    {
        __xxx_____xx__x_x___x._x_xx______xxxxx__x_x__();
    }

    public void _xxxx_xxxxx___x_x______()
    {
        __xxx_____xx__x_x___x.___x__xxx_x_xx_xx_x__x();
    }
    
    public bool _x_x__x__x__x___x____xx_() {
        // The position is set twice: first with false, then with true as the second argument, in
        // that order.
        __xxx_____xx__x_x___x
            ._x_xx_x_xx_________xxx_(Ixlerio._x_xx__xxxx__x____xxx.x_x__xxx__xx__x_x_xxx_x, false, false);
        __xxx_____xx__x_x___x
            ._x_xx_x_xx_________xxx_(Ixlerio._x_xx__xxxx__x____xxx.__x_x_x___x_, true, false);

        // A new state is filled from the editor's current state, modified by
        // `_x_x_xx_xx_x___x_xxxx_`, and then applied back through the wrapper.
        Ixlerio.__xxxx__xx__x_xxxxxx___.ContainerBoxState canParseResult =
            new Ixlerio.__xxxx__xx__x_xxxxxx___.ContainerBoxState();
        canParseResult
            .CopyFrom(__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x);
        canParseResult._x_x_xx_xx_x___x_xxxx_();

        __xxx_____xx__x_x___x
            ._x_xx_xxx__xx__xx_xx___x(new
                Ixlerio.__xxxx__xx__x_xxxxxx___._xx___x___xxx_xx_xx_xx_(canParseResult),
                false);
        return true;
    }

    public void _x__xx_______x__xxx__x_(bool value)
    {
        __xx_xx_x____x___x____x_
            .___x__x_x_x_xx_x_xxx_xx(
                value);
    }

    public Xwt.Drawing.Color TextColor
    {
        // Colours are converted through XwtWidgetHelper in both directions, so the stored value
        // keeps the editor's own type.
        get { return XwtWidgetHelper._x___x__x_x__xx_____x(__xxx_____xx__x_x___x.__x_x__x_xxx_xxxxxx__xx_._xxxx_xxxxx___x__xx__xx_); }
        set { __xxx_____xx__x_x___x.__x_x__x_xxx_xxxxxx__xx_._xxxx_xxxxx___x__xx__xx_ = XwtWidgetHelper._x__x_xxxxxx___x_xxx__x(value); }
    }

    public Xwt.Drawing.Color BackgroundColor
    {
        get { return XwtWidgetHelper._x___x__x_x__xx_____x(__xxx_____xx__x_x___x.__x_x__x_xxx_xxxxxx__xx_._xxx________xxx____x_xx); }
        set { __xxx_____xx__x_x___x.__x_x__x_xxx_xxxxxx__xx_._xxx________xxx____x_xx = XwtWidgetHelper._x__x_xxxxxx___x_xxx__x(value); }
    }

    public Xwt.Drawing.Font Font
    {
        get { return Xwt.Drawing.Font.FromName(__xxx_____xx__x_x___x.__x__xx_x_x_x_x_x_x___x).WithSize(__xxx_____xx__x_x___x._xxx_____x_xxx__xx____x); }
        // Only the family and the size are stored, so these are the only font attributes the
        // getter can rebuild.
        set { __xxx_____xx__x_x___x.__x__xx_x_x_x_x_x_x___x = value.Family; __xxx_____xx__x_x___x._xxx_____x_xxx__xx____x = (float)value.Size; }
    }

    private void __x_____x__x________xxx(object sender,
                                         Ixlerio.__xxxx__xx__x_xxxxxx___._xxx__xx_xx_xxxx_xxx__xx args)
    {
        // The marker is 2 characters when the flag is set and 1 otherwise. The check uses the same
        // length: the event count must equal it, and the column must be at least that length.
        int markerLength = __xxx_____xx__x_x___x.______x__xx_xxx___x_xxx ? 2 : 1;
        if (args.__x__x__x_x_x_x_____x_x_ == markerLength &&
            args._x_xxxxxxxxx___x_x___xx_._x_x__x__xx__xxxxx__xx__ >
            markerLength - 1 &&
            _x_x_xxx___x_x__._x_xx_xxx_x____xx___(args.
                    _x_xxxxxxxxx___x_x___xx_.___x____x__x__x_x_xx__x_) ==
            _x_xx__x_xx__x_xx_xx_)
        {
            string line =
                _x_x_xxx___x_x__._____x_x___x_xx_xxxxxx__(
                    args.
                        _x_xxxxxxxxx___x_x___xx_.___x____x__x__x_x_xx__x_);
            try
            {
                // Takes `markerLength` characters on each side of the column. Example:
                // markerLength 2 at column 5 gives `Substring(3, 4)`. A line too short for this
                // throws, and the catch below logs the error.
                string marker = line.Substring(
                    args.
                        _x_xxxxxxxxx___x_x___xx_._x_x__x__xx__xxxxx__xx__ - markerLength, markerLength * 2);

                if ((!__xxx_____xx__x_x___x.______x__xx_xxx___x_xxx &&
                     marker == ____xx_x____xx__x_x____("wh", "Râ\u0001õ=¾v\u0006[@M"))
                    || (__xxx_____xx__x_x___x.______x__xx_xxx___x_xxx &&
                        marker == ____xx_x____xx__x_x____("ÍÃÃý", "")))
                {
                    // The removal is deferred by 50 through `_x__x___xxx__________x__`, not done
                    // inside the event.
                    ___x_xx_xx_x__xx______xx._x__x___xxx__________x__(50, new Func<bool>(() =>
                    {
                        // Start and end are the event position moved back and forward by
                        // `markerLength`. Replacing that span with an empty string removes the
                        // marker, and the cursor is then put where the marker began.
                        Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx start = Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx.__x____x___x____xxxxx__x(args._x_xxxxxxxxx___x_x___xx_, -markerLength);
                        Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx end = Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx.__x____x___x____xxxxx__x(args._x_xxxxxxxxx___x_x___xx_,
                            markerLength);

                        bool eveA;
                        __xxx_____xx__x_x___x
                            ._xx_xx_x_x___xxx__xxxx("", start,
                                end, out eveA, false);

                        __xxx_____xx__x_x___x
                            ._xx_x_x___xxx_xx____x__(start, start, false);

                        __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<
                                WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x._x___xx____x____xxx_x_xx>()
                            .___x__xxx____x_xxx_x__x_(
                                new _x__x__x__xxxx__x_x__xx(
                                    _x_x___x_x_xx_x__xxx__xx.__xx___xx___xxx_xx__x__x));

                        return false;
                    }));
                }

                // This return runs whenever the outer condition holds and no exception occurs,
                // whether or not the marker matched. In those cases the event is not forwarded
                // below.
                return;
            }
            catch (System.Exception ex)
            {
                ___xxx_xx__xxx_xx_x__x_.__xxxx_x_xxxxxxx__x_x_x_(
                    WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                        ____xx_x____xx__x_x____("%\u001F\r\u0010\u000C÷ãþö¿ÑÅÝ×§é¼¸±\u008E\u0085\u009D\u009D\"o\u007Fe>QUC_%h;3%\u0010QR", "") + ex.Message,
                        Array.Empty<object>()),
                    1449);
            }
        }

        // Reached only when the outer condition fails or the substring step threw.
        ____x___xxxxxxxxx_xxxxxx?.Invoke(this, args);
        _xx______x__x___xxx_x_xx.___x______x___xxx_xx__(
            ___xx_______xx___xx_x_._x_x_xxx_x__xxxx__x____.
                __xx__xx__x_x_xxx___x__x);
    }

    protected override void Dispose(bool disposing)
    {
        // Teardown runs before the base widget is disposed, and with `false`, so its optional
        // first call is made.
        __xxxxx_x_xxx__x_x_x_x_(false);

        // The handler is detached only if it was attached, as recorded by the flag set when
        // subscribing.
        if (_x_x__xx__x__x_xx__x_xxx)
        {
            ___xx_______xx___xx_x_.__xxx_x_xx_x___x__xxx__x._xx___x_x_xxxx__x_xxx__x -=
                new EventHandler(____x_x__xx__x__xx___x_x);
        }

        base.Dispose(disposing);

        // `-=` with a new delegate for the same instance method removes the handler that was added
        // earlier.
        _x_x_xxx___x_x__.____x_x_xxxxxx_xxx_x -= new
            EventHandler<Ixlerio.__xxxx__xx__x_xxxxxx___._xxx__xx_xx_xxxx_xxx__xx>(
                __x_____x__x________xxx);
        _x_xxxxx_xx_x_x_x__xxx?.__xxxxxx_xxx_xxxxxxx__x_();
    }

    public bool ___xxx_xx__xx_xx_xxx_xx_ =>
        _x_xxxxx_xx_x_x_x__xxx.___xxx_x___xxxxx_x_x___;

    public bool HasFocus =>
        _x_xxxxx_xx_x_x_x__xxx.___xx___xxxx_x__x_x_x;

    public bool _xxxxxxxx___xxxxx___x_x_
    {
        get
        {
            // The count is compared as follows: no items counts as empty, more than one item
            // counts as not empty, and a single item counts as empty only when its length is 0.
            int count = _x_x_xxx___x_x__.__xxx_xx_x_x_x___xxxxxx_;
            if (count == 0)
            {
                return true;
            }

            if (count > 1)
            {
                return false;
            }

            return
                _x_x_xxx___x_x__._____x_x___x_xx_xxxxxx__(0).Length ==
                    0;
        }
    }

    public Guid _x_xx__x_xx__x_xx_xx_ =>
        __xx_xxx_xx__x____xx___x._x_xxx_x__x_x__xx__xxxxx;

    public Guid __x_x___x____xx_x_xxx =>
        __xx_xxx_xx__x____xx___x._x_x_xx__xxxx__xxxxxxxxx;

    public Guid __x__x____xx__x____x__x_ =>
        __xx_xxx_xx__x____xx___x.__xxx___x_xxx_x_xx_xxxx_;

    public Guid _xxx_x__x___xxxx_x_xxxx_ =>
        __xx_xxx_xx__x____xx___x._xxx_x___xx____x_xxxx__;

    public Guid ___xxxxx_xx__x_xx__x__ =>
        __xx_xxx_xx__x____xx___x._xx___xx_xx____xxxxx_x__;

    public Guid __x_xx_xx_x_xxx__xxxx =>
        __xx_xxx_xx__x____xx___x.___xxx_xx__x_x__x___xx_;

    public Guid _xxxxx_xx_xx_xx_xx___x_ =>
        __xx_xxx_xx__x____xx___x.___xx_xx_xxxx____xxxx_xx;

    public Guid ___x_x__xx__x_xxx__xxxx_ =>
        __xx_xxx_xx__x____xx___x._x_x___x___x___xxxx_xx__;

    public Guid _x_xxxxx___x____x__x___x
    {
        get { return ____xx_x_xx_xxx_x_x_x_x_; }
        // Writes and passes the id on to `_____xx__x_xx__xx_x__xx` only when it changes, so
        // setting the same id twice does nothing extra.
        private set
        {
            if (value != ____xx_x_xx_xxx_x_x_x_x_)
            {
                ____xx_x_xx_xxx_x_x_x_x_ = value;
                _____xx__x_xx__xx_x__xx.___xxxxxx_____x____x_xxx =
                    ____xx_x_xx_xxx_x_x_x_x_;
            }
        }
    }

    public
        WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.
        _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ __xxxxxx_x___x__xx_____x { get; private set; }

    /// <summary>
    /// True when an id is set but no `__xx_xx__xx_x_x_xx__x__x` object is held.
    /// </summary>
    public bool __xx__x__xx_____________ =>
        _x_xxxxx___x____x__x___x != Guid.Empty && __xx_xx__xx_x_x_xx__x__x == null;

    public Guid? _xxxx__x___xx_x_x____x__ =>
        __xx_xx__xx_x_x_xx__x__x?._xxxx_x_x_xxxx_x_x_x_xx;

    private
        WelreLio._x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x __xx_xx__xx_x_x_xx__x__x
    {
        get
        {
            return _xx_x_x_x_x__xx_xxx____;
        }
        set
        {
            // The flag is touched only when the value goes from null to non-null or back. It
            // becomes true when the value turns null. Swapping one non-null value for another
            // leaves it unchanged.
            if ((_xx_x_x_x_x__xx_xxx____ == null && value != null)
                || (_xx_x_x_x_x__xx_xxx____ != null && value == null))
            {
                __xx_xx_x____x___x____x_.
                        _xxxxxx_xxx__x_x__x =
                    value == null;
            }

            _xx_x_x_x_x__xx_xxx____ = value;
        }
    }

    private void ___x_xx__xx___x___xxxx_x()
    {
        // Subscribes at most once, and only when the source exists. The handler is then called
        // right away so the editor matches the selection already present.
        if (!_x_x__xx__x__x_xx__x_xxx && ___xx_______xx___xx_x_.__xxx_x_xx_x___x__xxx__x != null)
        {
            _x_x__xx__x__x_xx__x_xxx = true;
            ___xx_______xx___xx_x_.__xxx_x_xx_x___x__xxx__x._xx___x_x_xxxx__x_xxx__x +=
                new EventHandler(____x_x__xx__x__xx___x_x);
            ____x_x__xx__x__xx___x_x(null, EventArgs.Empty);
        }

        // This setting is copied on every call, including calls that do not subscribe.
        _____xx__x_xx__xx_x__xx._xxxx_xxxxxxx_xxxxx_xxxx =
            _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.
            __x__xxxxxxx___xx__x___;
    }

    internal void __xxxxx_x_xxx__x_x_x_x_(bool suppress = false)
    {
        // When the flag is false nothing is torn down; the call is only logged.
        if (______xxxxx____xx_x____)
        {
            // `suppress` skips only this first call; the five calls after it always run, in this
            // order.
            if (!suppress)
            {
                __xxx_____xx__x_x___x.
                    _____xx_xxx____x___xxx_x();
            }

            ____xx____xx___xxx____x_();
            ____x_x__xx____xxxx__();
            __x_xxxx_xx__x_x_xx____();
            __xxxx_xxx__xxxx__x_xxxx();
            __xx_xxx_xx__x____xx___x.
                __x__xxx__x___xxx__x_x_();
        }
        else
        {
            ___xxx_xx__xxx_xx_x__x_.__xxxx_x_xxxxxxx__x_x_x_(
                WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                    ____xx_x____xx__x_x____("", "2kìÎ§|É\tF$¾"),
                    Array.Empty<object>()),
                1574);
        }
    }

    public bool __xxx__xxx_xxxxxxx_____x { get; private set; }
}
