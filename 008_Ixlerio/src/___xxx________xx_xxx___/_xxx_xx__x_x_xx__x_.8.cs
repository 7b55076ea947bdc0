/*
 * Works out the style and format shared by a run of rows, keeps per-note comments as a
 * marker-delimited suffix on a note's last line, and sets an attribute on a tag placed at the end
 * of a selection. The style query walks rows from start to end, classifies each row by two row
 * predicates or by parsing its line group, and merges the results. It can instead hand the whole
 * query to an owner document through a callback. Comments are stored on note records indexed by
 * note id, and the note's last line is then rewritten under a lock. Tag edits split a multi-row
 * range into per-row calls that share one undo group. Each call may wrap the range in open and
 * close markers, removes the tags inside it and inserts the updated tag at its end.
 */
using System;
using System.Collections.Generic;
using Ixlerio._x_xx___x_xxx_x_x___xxx_;

namespace Ixlerio.___xxx________xx_xxx___;

public partial class _xxx_xx__x_x_xx__x_
{
    /// <summary>
    /// Returns the style shared by the rows from start to end, or Unknown when a code or
    /// source-linked row disagrees with the style already found. Format returns as the common
    /// format, as Unknown when parsed lines disagree, or as Default when nothing set it. If the
    /// start row is after the end row, the loop never runs and the result is Normal with format
    /// Default.
    /// </summary>
    public __xxx__x___x_x_x_xxxxx_ __x___x____xxxx____xx__x(_xx_x_____xxxx_x_____xx_ start, _xx_x_____xxxx_x_____xx_ end,
        out _xxx___x_xxxx_xxxxx_ format, bool delegateToOwner = false)
    {
        __xxx__x___x_x_x_xxxxx_ ownerStyle;
        var ownerFormat = _xxx___x_xxxx_xxxxx_.Unknown;
        // With delegation the query runs against the owner's document and its selection instead.
        // If the callback is never invoked, both style and format come back Unknown.
        if (delegateToOwner)
        {
            var ownerKey = _xx_x____xx_xxx_xxx_xx__(start, true, out _, out _);
            ownerStyle = __xxx__x___x_x_x_xxxxx_.Unknown;
            // The flag is passed on as true, so the owner's document delegates in turn through its
            // own owner key.
            __x_x_xxxxx___xx__x_x__x._x__xx_xxxx_xx___xx_xxxx(ownerKey, false, o =>
            {
                ownerStyle = o.Document.__x___x____xxxx____xx__x(o.Selection.Start,
                    o.Selection.End, out ownerFormat, delegateToOwner);
            });

            format = ownerFormat;
            return ownerStyle;
        }

        // Each branch below must advance this cursor, or the loop would not end.
        var row = start._x_x__xxx___xx____xxx_x;
        var style = __xxx__x___x_x_x_xxxxx_.Normal;
        var styleSet = false;
        var formatSet = false;

        format = _xxx___x_xxxx_xxxxx_.Unknown;
        while (row <= end._x_x__xxx___xx____xxx_x)
        {
            // Rows matching this predicate count as Code with Default format and advance one row
            // at a time.
            if (___x__xxx__xxx__xx_xxxx(row) && !delegateToOwner)
            {
                var codeStyle = __xxx__x___x_x_x_xxxxx_.Code;
                format = _xxx___x_xxxx_xxxxx_.Default;
                formatSet = true;
                // A different style found earlier makes the range mixed, so the method returns at
                // once with the format just set.
                if (styleSet && codeStyle != style)
                {
                    return __xxx__x___x_x_x_xxxxx_.Unknown;
                }

                style = codeStyle;
                styleSet = true;
                row++;
            }
            else if (_xx_x__x_xxx_x____x__x__(row) && !delegateToOwner)
            {
                // For rows matching the second predicate, the format is taken from the row that
                // this lookup reports as the source row, and the style is Normal.
                _x_xxx_x_x_xxxxxxx_xx_._x_xxxxxxxx_____x_x_x(this, row, out var sourceRow, out _, out _);
                _xx__x____x__xxx____xxx_.__xx_x_x_xx__xx____xxx_(_xxx_xx_x_xx_x_xx____x_x(row), false);
                var sourceFormat = _xx__x____x__xxx____xxx_._x_x__xxxx__xxxx__x____x(_xxx_xx_x_xx_x_xx____x_x(sourceRow), out _);
                const __xxx__x___x_x_x_xxxxx_ normalStyle = __xxx__x___x_x_x_xxxxx_.Normal;
                format = sourceFormat;
                formatSet = true;
                if (styleSet && normalStyle != style)
                {
                    return __xxx__x___x_x_x_xxxxx_.Unknown;
                }

                style = normalStyle;
                styleSet = true;
                row++;
            }
            else
            {
                // Other rows are read as a group of lines starting at row. Only the group's first
                // line is parsed, and an empty first line leaves both style and format untouched.
                var lines = _x_x_x_____xxx_x_x__xx_(row, out var nextRow);
                var firstLine = lines[0];
                row = nextRow;
                if (firstLine.Length > 0)
                {
                    // Row already holds nextRow here, so the second predicate is checked at that
                    // row.
                    var lineStyle = _xx__x____x__xxx____xxx_._xxx__x__x__x_(firstLine, _xx_x__x_xxx_x____x__x__(row),
                        out var lineFormat, out _,
                        out _, out _, _xxxx_xxx____xxxx__x_x_x);

                    // The first parsed format is taken as it is. A later, different one turns the
                    // result into Unknown, and among parsed lines it stays Unknown because later
                    // formats are compared against Unknown.
                    switch (formatSet)
                    {
                        case false:
                            format = lineFormat;
                            break;
                        default:
                            {
                                if (lineFormat != format)
                                {
                                    format = _xxx___x_xxxx_xxxxx_.Unknown;
                                }

                                break;
                            }
                    }

                    switch (styleSet)
                    {
                        case true
                            when lineStyle != style && (lineStyle == __xxx__x___x_x_x_xxxxx_.BulletTodo ||
                                                        lineStyle == __xxx__x___x_x_x_xxxxx_.BulletDone)
                            && (style == __xxx__x___x_x_x_xxxxx_.BulletTodo ||
                                style == __xxx__x___x_x_x_xxxxx_.BulletDone):
                            {
                                style = __xxx__x___x_x_x_xxxxx_.BulletTodo;
                                break;
                            }
                        case false:
                            style = lineStyle;
                            break;
                    }

                    styleSet = true;
                    formatSet = true;
                }

                row += lines.Count;
            }
        }

        // Format falls back to Default only when no branch ever set it.
        switch (formatSet)
        {
            case false when format == _xxx___x_xxxx_xxxxx_.Unknown:
                format = _xxx___x_xxxx_xxxxx_.Default;
                break;
        }

        return style;
    }

    /// <summary>
    /// Stores the comment on the note record, then rewrites the note's last line so that the text
    /// carries it.
    /// </summary>
    public void __xxx_xxxx_xx___xx_x_x__(Guid noteId, string comment)
    {
        __x_xx__x_x__xxxxxxx_x__[noteId].__xx_xxxxx_xxx___x = comment;
        _xxxxx_x_xxxx___x_xx_(noteId);
    }

    /// <summary>
    /// Reads back the stored comment string, not the text on the line.
    /// </summary>
    public string _xx__xxx_xx_x_x_x_x_(Guid noteId)
    {
        return __x_xx__x_x__xxxxxxx_x__[noteId].__xx_xxxxx_xxx___x;
    }

    private void _xxxxx_x_xxxx___x_xx_(Guid noteId)
    {
        lock (_x__xx__x_xx_x__xx_xxx_)
        {
            _xx_x___x____xxxxxxx_(noteId, false, out var first, out var last);
            var lineText = _xxx_xx_x_xx_x_xx____x_x(last._x_x__xxx___xx____xxx_x);
            lineText = __x______x_xxxx_x__xxxxx(lineText);
            switch (string.IsNullOrEmpty(__x_xx__x_x__xxxxxxx_x__[noteId].__xx_xxxxx_xxx___x))
            {
                case false:
                    {
                        // Two replacements, using strings built by the helper, run on the comment
                        // before it is appended.
                        var comment = __x_xx__x_x__xxxxxxx_x__[noteId].__xx_xxxxx_xxx___x.Replace(
                            _xxx_____x_xx_x_xx__x_("k", ")\u0096í³ôn¹Å\tz"),
                            _xxx_____x_xx_x_xx__x_("õ", "*%\u001Al\u0012òZ(µ"));
                        comment = comment.Replace(_xxx_____x_xx_x_xx__x_("\u0007", ""), "");
                        lineText = $"{lineText}{'\uF406'}{comment}{'\uF406'}";
                        ___xx___x__x_x___xx_x(last._x_x__xxx___xx____xxx_x, lineText);
                        break;
                    }
            }

            // This runs on the last row with a freshly built saved selection state, for empty and
            // non-empty comments alike.
            _x____xxx__x__x_x_xx_x__(last._x_x__xxx___xx____xxx_x,
                ___xx_____x_x_xx___x_xx_._xx_xx__x__x_xx______xxx, new SavedSelectionState(
                    new SavedSelectionStateBuilder()));
        }
    }

    /// <summary>
    /// Returns null for null text or for text holding U+F403 or U+F405. Otherwise it cuts any
    /// comment suffix and applies the static transform to what remains.
    /// </summary>
    private string _x_xx_x_xxxxxx_x__x____(string text)
    {
        if (text == null || text.Contains('\uF403') || text.Contains('\uF405'))
        {
            return null;
        }

        text = __x______x_xxxx_x__xxxxx(text);
        text = ___x_xx_xx_xx__xxxx_xx_x._xx___xxx_xx_x_x_______x(text);
        return text;
    }

    private string __x______x_xxxx_x__xxxxx(string text)
    {
        var markerIndex = text.IndexOf('\uF406');
        switch (markerIndex == -1)
        {
            case false:
                text = text.Remove(markerIndex);
                break;
        }

        return text;
    }

    /// <summary>
    /// Maps the row to its note id and returns that note's flag, which starts as true on a new note
    /// record.
    /// </summary>
    internal bool _x_xxx_x_x____xx_x_x_xxx(int row)
    {
        var noteId = _____xx__x__x__x__xxx__x(row);
        return __x_xx__x_x__xxxxxxx_x__[noteId].____x_x_x__xx_xx_x__xxx;
    }

    /// <summary>
    /// Sets one attribute on a tag inserted at the end of a range, on one line or across several,
    /// and passes undoGroup to every edit.
    /// </summary>
    internal void __xx__x___x__xx_x_xxxxx(_xx_x_____xxxx_x_____xx_ start,
        _xx_x_____xxxx_x_____xx_ end, string tagName,
        string attributeName, string value, SavedSelectionState undoGroup,
        bool isPart = false)
    {
        // A range that spans rows is split into per-row pieces marked isPart, with paired calls
        // before and after that receive undoGroup around all of them. For example, rows 2 to 4
        // give row 2 from start to its line end, row 3 from 0 to its length, and row 4 from 0 to
        // end.
        switch (start._x_x__xxx___xx____xxx_x)
        {
            case < end._x_x__xxx___xx____xxx_x:
                {
                    _x_x_x__x_x_x_x_xxxx__xx(undoGroup,
                        _xxx_____x_xx_x_xx__x_("ÖîÕÀÊûµ¼½¿¿\u0091\u009F\u0097\u00ADnZnxzA", "\u0095\u0099º\u00ADRO"), false);
                    __xx__x___x__xx_x_xxxxx(start, new _xx_x_____xxxx_x_____xx_(start._x_x__xxx___xx____xxx_x, _xxx_xx_x_xx_x_xx____x_x(start._x_x__xxx___xx____xxx_x)
                        .Length), tagName, attributeName, value, undoGroup,
                        isPart: true);
                    for (var row = start._x_x__xxx___xx____xxx_x + 1;
                         row <= end._x_x__xxx___xx____xxx_x - 1;
                         row++)
                    {
                        __xx__x___x__xx_x_xxxxx(
                            new _xx_x_____xxxx_x_____xx_(row, 0),
                            new _xx_x_____xxxx_x_____xx_(row, _xxx_xx_x_xx_x_xx____x_x(row).Length),
                            tagName, attributeName,
                            value, undoGroup,
                            isPart: true);
                    }

                    __xx__x___x__xx_x_xxxxx(
                        new _xx_x_____xxxx_x_____xx_(end._x_x__xxx___xx____xxx_x, 0),
                        end, tagName, attributeName,
                        value, undoGroup,
                        isPart: true);
                    _x___x_x___x_xx_xxx_x_x_(undoGroup,
                        _xxx_____x_xx_x_xx__x_("á×ÞÙÅ\u0082¾¥ª¶\u0084\u0098\u0080\u009EWeCyqAH", ""));
                    return;
                }
        }

        // An empty piece of a split range is skipped, whereas an empty top-level range is widened
        // to the whole line below.
        switch (isPart)
        {
            case true when start == end:
                return;
        }

        var lineText = _xxx_xx_x_xx_x_xx____x_x(start._x_x__xxx___xx____xxx_x);

        // A line containing U+F408 is left unchanged, and nothing is passed to the undo group.
        switch (lineText.Contains('\uF408'))
        {
            case true:
                return;
        }

        _x_x_x__x_x_x_x_xxxx__xx(undoGroup,
            _xxx_____x_xx_x_xx__x_("QgnIUrN5:&4(\u0010\u000E&\u0016Òæàòù\u0091", "´qF£Ó"), false);
        // With no selection, the edit covers the entire line.
        switch (start == end)
        {
            case true:
                start =
                    new _xx_x_____xxxx_x_____xx_(start._x_x__xxx___xx____xxx_x, 0);
                end =
                    new _xx_x_____xxxx_x_____xx_(start._x_x__xxx___xx____xxx_x, lineText.Length);
                break;
        }

        // Markers are only considered when the range is a strict part of the line; a range from
        // column 0 to the line length gets none.
        var wrapSelection = start != end &&
                 (start.___xxx_xx_xx_____xxx___x != 0 || !(
                     end.___xxx_xx_xx_____xxx___x == lineText.Length));
        switch (wrapSelection)
        {
            case true:
                {
                    // Grows the range outwards over pattern matches that touch it. A match ending
                    // exactly at start pulls start back to the match's index, and one beginning
                    // exactly at end pushes end past it. The pass repeats until nothing moves, so
                    // chains of adjacent matches are all taken in.
                    var markers = _xx__x____x__xxx____xxx_.____xxxx_xx_x__xx_x__.Matches(lineText);
                    var adjusted = true;
                    while (adjusted)
                    {
                        adjusted = false;
                        foreach (var match in markers)
                        {
                            switch (match.Index + match.Length == start.___xxx_xx_xx_____xxx___x)
                            {
                                case true:
                                    start =
                                        new _xx_x_____xxxx_x_____xx_(start._x_x__xxx___xx____xxx_x,
                                            match.Index);
                                    adjusted = true;
                                    break;
                            }

                            switch (match.Index == end.___xxx_xx_xx_____xxx___x)
                            {
                                case true:
                                    end =
                                        new _xx_x_____xxxx_x_____xx_(end._x_x__xxx___xx____xxx_x,
                                            match.Index + match.Length);
                                    adjusted = true;
                                    break;
                            }
                        }
                    }

                    // The open marker counts as present at start or up to two columns before it,
                    // and the close marker likewise at end or up to two before it. When both are
                    // found, no new markers are inserted.
                    var startsAtOpen = _xx__x____x__xxx____xxx_.__x___x_x__x_xx_x_xxxx_(lineText,
                                  _xx__x____x__xxx____xxx_.__xxxxxxxxxx_xx_x_xxxx,
                                  start.___xxx_xx_xx_____xxx___x) ||
                              _xx__x____x__xxx____xxx_.__x___x_x__x_xx_x_xxxx_(lineText,
                                  _xx__x____x__xxx____xxx_.__xxxxxxxxxx_xx_x_xxxx,
                                  start.___xxx_xx_xx_____xxx___x - 1) ||
                              _xx__x____x__xxx____xxx_.__x___x_x__x_xx_x_xxxx_(lineText,
                                  _xx__x____x__xxx____xxx_.__xxxxxxxxxx_xx_x_xxxx,
                                  start.___xxx_xx_xx_____xxx___x - 2);
                    var endsAtClose = _xx__x____x__xxx____xxx_.__x___x_x__x_xx_x_xxxx_(lineText,
                                  _xx__x____x__xxx____xxx_._____xxx__xxx_x_x_x_xxx,
                                  end.___xxx_xx_xx_____xxx___x) ||
                              _xx__x____x__xxx____xxx_.__x___x_x__x_xx_x_xxxx_(lineText,
                                  _xx__x____x__xxx____xxx_._____xxx__xxx_x_x_x_xxx,
                                  end.___xxx_xx_xx_____xxx___x - 1) ||
                              _xx__x____x__xxx____xxx_.__x___x_x__x_xx_x_xxxx_(lineText,
                                  _xx__x____x__xxx____xxx_._____xxx__xxx_x_x_x_xxx,
                                  end.___xxx_xx_xx_____xxx___x - 2);
                    switch (startsAtOpen && endsAtClose)
                    {
                        case true:
                            wrapSelection = false;
                            break;
                    }

                    break;
                }
        }

        switch (wrapSelection)
        {
            case true:
                {
                    // The open marker goes in first, and end and start are both shifted past that
                    // insertion before the close marker goes in at the shifted end. This keeps the
                    // second insert after the selected text rather than inside it.
                    _x_x_xxxxxxx____xxx____(start,
                        _xx__x____x__xxx____xxx_.__xxxxxxxxxx_xx_x_xxxx, undoGroup, out _, out _,
                        false);
                    end =
                        end._x_x__xx____x__xx_x_xxx_(start,
                            _xx__x____x__xxx____xxx_.__xxxxxxxxxx_xx_x_xxxx);
                    start =
                        start._x_x__xx____x__xx_x_xxx_(start,
                            _xx__x____x__xxx____xxx_.__xxxxxxxxxx_xx_x_xxxx);
                    _x_x_xxxxxxx____xxx____(end,
                        _xx__x____x__xxx____xxx_._____xxx__xxx_x_x_x_xxx, undoGroup, out _, out _,
                        false);
                    break;
                }
        }

        // The line is re-read because the inserts changed it. The tag search looks only between
        // start and end and reports an offset relative to start and a length.
        lineText = _xxx_xx_x_xx_x_xx____x_x(start._x_x__xxx___xx____xxx_x);
        var tag = _xx__x____x__xxx____xxx_.__x_xx_x__x_x____xx___(
            lineText.Substring(start.___xxx_xx_xx_____xxx___x,
                end.___xxx_xx_xx_____xxx___x - start.___xxx_xx_xx_____xxx___x),
            out var tagOffset, out var tagLength);
        // With no tag found, a new empty one is used. Otherwise each tag found in the range is
        // deleted and end is pulled back by its length, repeating until none remains; the first
        // tag found is the one that gets updated.
        switch (tag == null)
        {
            case true:
                tag = new ______x_xx_____x__xx_x__();
                break;
            default:
                {
                    var existing = tag;
                    while (existing != null)
                    {
                        var removeAt = _xx_x_____xxxx_x_____xx_._x___x__x___xxx___xxxx_(start, tagOffset);
                        _xxx_xx_x_x_x_xx__xxxx_x(removeAt, tagLength, undoGroup,
                            out _);
                        end = end.__xx__x___xx_xxxx_xxx__x(removeAt, tagLength);
                        lineText = _xxx_xx_x_xx_x_xx____x_x(start._x_x__xxx___xx____xxx_x);
                        existing = _xx__x____x__xxx____xxx_.__x_xx_x__x_x____xx___(
                            lineText.Substring(start.___xxx_xx_xx_____xxx___x,
                                end.___xxx_xx_xx_____xxx___x -
                                start.___xxx_xx_xx_____xxx___x),
                            out tagOffset, out tagLength);
                    }

                    break;
                }
        }

        // The attribute is set on that tag, and its text, if non-empty, is inserted at end.
        tag._x____xx_x_xx__x_xx__x_x(tagName, attributeName, value);
        var tagText = tag.ToString();

        switch (tagText.Length == 0)
        {
            case false:
                _x_x_xxxxxxx____xxx____(end, tagText, undoGroup, out _, out _, false);
                break;
        }

        _x___x_x___x_xx_xxx_x_x_(undoGroup,
            _xxx_____x_xx_x_xx__x_("æÞÅÐº\u008B¥¬\u00AD\u008F\u008F\u0081\u008Ff^~J~HJQ\t", "þ#¼È\u0013#ÝfÙ\u0002®"));
    }

    /// <summary>
    /// Shared logger, obtained once when the type initialises.
    /// </summary>
    private static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger
        __x_x_x___x_xx__x_x__ = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x
            .____x_xxx__xx_x___xxx_x.GetLogger(
                "");
    public static readonly string _xx_x__x__x_x___xx_x_xx = "";
    public static readonly string _xxx___x_x___x_x__xxxx_ = "";
    public static readonly string _xx_x_xx__xx____xxxx__x_ = "";
    public static readonly string _x_x_xxx__x_x____xx____ = "";
    /// <summary>
    /// Static timer slot shared by every instance; it starts null.
    /// </summary>
    private static System.Timers.Timer _xx__x__xx__xx_xx__xxx__ = null;
    private static readonly string ___xx__x___xxxx___x_xx_x = "";
    /// <summary>
    /// Equals 37, because the default string form of a Guid has 36 characters and one is added.
    /// </summary>
    private static readonly int __xxx__xx_x_x__xxx_xx___ = 1 + System.Guid.Empty.ToString().Length;
    private static readonly string _x____xxx__xxx_xx____xxx = "";
    public static readonly string ____xx_____x_xxxxxxx_xxx = "";
    public static readonly string __x____xx___xxxx_x__ = "";
    public static readonly string _xx__x_xxxxx_xxx__xxxx__ = "";
    public static readonly string _xx_x__xx_xxxx_xx___x_x_ = "";
    public static readonly string _x__xxx_x________xxx_x = "";
    public static readonly string _xxx__x__xxxxxx_x = "";
    public static readonly string __x__x______x____xxxx_x_ = "";
    public static readonly string _x_xx_x_xxxxxxx__x_xx_ = "";
    public static readonly string ___x__xxxxx_xx_xx__x_x_ = "";
    public static readonly string __x___xx_x_x_x___x__xx_x = "";
    public static readonly string _________x_____xx___xxx = "";
    public static readonly string _x_x_xx_xx_x___x_xxxx_ = "";
    private static readonly string _x_x__x__x__x__xx______ = "";
    private static readonly string _xxx_____x_xx__x_xx__x = "";
    private static readonly string _xx___xxx_xx___x_xx_xx_x = "";
    /// <summary>
    /// Regex built with Compiled from the pattern field above, created once for the type and shared
    /// by all instances.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex _xx______x_x___xxx____x_ =
        new System.Text.RegularExpressions.Regex(_xx___xxx_xx___x_xx_xx_x,
            System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// Immutable record whose constructor copies each of its seven arguments into the matching
    /// readonly field.
    /// </summary>
    private class _x_x__x_x_xx_xx____x_x_x
    {
        public readonly _xxx__x_______xx__xx_xx ___x_xx_x_x_xx_xxxx_xx__;
        public readonly int __x__xxxx__x_xx__x____x;
        public readonly int _x____xx_x__xxx___xxx_x;
        public readonly bool _xxxx__xx_x___xx_xxx;
        public readonly bool _xx__xxxxxxxxx_xxx__xxx_;
        public readonly ___xx_____x_x_xx___x_xx_ _x__xxx___x_xxx_xx_xxxxx;
        public readonly SavedSelectionState __x_xx_x_x_xxxx_xx_xx_x;

        public _x_x__x_x_xx_xx____x_x_x(_xxx__x_______xx__xx_xx kind,
            int offset, int count,
            bool first, bool second, ___xx_____x_x_xx___x_xx_ attribute,
            SavedSelectionState undoGroup)
        {
            this.___x_xx_x_x_xx_xxxx_xx__ = kind;
            this.__x__xxxx__x_xx__x____x = offset;
            this._x____xx_x__xxx___xxx_x = count;
            this._xxxx__xx_x___xx_xxx = first;
            this._xx__xxxxxxxxx_xxx__xxx_ = second;
            this._x__xxx___x_xxx_xx_xxxxx = attribute;
            this.__x_xx_x_x_xxxx_xx_xx_x = undoGroup;
        }
    }

    /// <summary>
    /// Readonly pair of a character and an integer position. Only code in the same assembly can
    /// build one with values, while default gives '\0' and 0.
    /// </summary>
    public struct _x__xxxx_x__x_x__x__xxx_
    {
        public readonly int _x_xxx__xxx__x______xx;

        public readonly char _x________xxxx_xxxx_x_xx;

        internal _x__xxxx_x__x_x__x__xxx_(char character, int position)
        {
            this._x________xxxx_xxxx_x_xx = character;
            this._x_xxx__xxx__x______xx = position;
        }
    }

    /// <summary>
    /// Mutable per-note record. The comment methods above read and write one of its string fields,
    /// and the row flag check reads one of its booleans.
    /// </summary>
    private class _xx_xxx__x__x_xxxxxxx_x
    {
        public readonly System.Guid __xxx_xx_x__xxx_x_x_x___;
        public bool __xx_x_xx_xxx___xxxxxx;
        public string __x___xxxxxxxxxxxxx_x_x;
        public int _xx__x_x____x_x_xxxx____;
        public int _x_x_xxxx____xxx_x___x_;
        public string __xx_xxxxx_xxx___x;
        public int __xxxx_x_x___xxxx_x_x_xx;
        public double ____xxxx___x___xxxx__x__;
        public bool ____x_x_x__xx_xx_x__xxx;
        public bool _x_xx_xx__x__xxx__x__x_x;
        public bool ____x___xxx_x__x__xx___x;

        /// <summary>
        /// The id comes from the argument when it has a value, else from a new random Guid. Order
        /// is stored as given, the text fields start empty, the numbers start at zero, one flag
        /// starts false and three start true.
        /// </summary>
        public _xx_xxx__x__x_xxxxxxx_x(int order, System.Nullable<System.Guid> id)
        {
            this.__xxx_xx_x__xxx_x_x_x___ = id.HasValue ? id.Value : System.Guid.NewGuid();
            this.__xx_x_xx_xxx___xxxxxx = false;
            this.__x___xxxxxxxxxxxxx_x_x = "";
            this._x_x_xxxx____xxx_x___x_ = 0;
            this._xx__x_x____x_x_xxxx____ = 0;
            this.__xx_xxxxx_xxx___x = "";
            this.__xxxx_x_x___xxxx_x_x_xx = order;
            this.____xxxx___x___xxxx__x__ = 0d;
            this.____x_x_x__xx_xx_x__xxx = true;
            this._x_xx_xx__x__xxx__x__x_x = true;
            this.____x___xxx_x__x__xx___x = true;
        }
    }
}
