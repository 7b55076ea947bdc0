/*
 * Splices inserted text into a line-based document, announces the changes to event listeners, and
 * renders a line's chain of enclosing lines and its indented children as one string. The public
 * insert wrappers choose a change kind and the raw and read-only flags, then call one locked core
 * routine. The core routine splices the text into the caret line, may auto-complete table pipes or
 * cell text by calling itself again, and writes the resulting lines. It raises events before and
 * after new lines are added and a change event for each line it touched, then moves the caret
 * forward by the net length change. Per-line change handling can arm a shared 500 ms timer, whose
 * handler later raises change events for the matching entries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Ixlerio._x_xx__xxxx_x__x__x___;
public partial class ____xx___xx_xx__xxxx_x__
{
    /// <summary>
    /// Walks upward from lineIndex to collect enclosing lines, then writes them outermost first
    /// with one more tab per level. With includeChildren, the deeper-indented lines that follow are
    /// added as pipe-delimited rows after a "---|" header row.
    /// </summary>
    public string __xx_xxx_xxxx__x_xxx___x(int lineIndex, int indent, bool includeChildren, bool appendMarker)
    {
        Guid id = this._x__x__x___x___x_xx_____(lineIndex);
        List<string> ancestors = new();
        int line = lineIndex;
        // Indent level of this line's entry at which the upward walk stops. The enclosing line
        // found at or below this level is not itself collected.
        int stopIndent = _x______x___x_x___x_x__[id].__xxxx_xx_x___xx__xxx___;
        int currentIndent = _x__x__xx_xxxx_xx_x_x___(line);
        StringBuilder builder = new();
        while (line >= 0)
        {
            string lineText = this.___xx_x__xx_xx_xxxx_x_xx(line);
            // The starting line is always kept. Enclosing lines are kept only when their parsed
            // type is something other than Normal or HR, so plain paragraphs are skipped while the
            // indent chain is still followed through them.
            if (line == lineIndex || __xxx___xxx_xx___xx_x__._xxxxxxxxx___xx__x_xx__(lineText, this._x____x_xx___x____xxxx(line), out _, out _, out _, out _) is not __xx_____x____xx_x_x_xxx.Normal and not __xx_____x____xx_x_x_xxx.HR)
            {
                ancestors.Add(lineText);
            }
            line--;
            // Skips lines at the same or deeper indent until one is strictly shallower, which
            // becomes the next enclosing line. If none exists, line drops below 0 and the outer
            // loop ends.
            while (line >= 0)
            {
                int lineIndent = _x__x__xx_xxxx_xx_x_x___(line);
                if (lineIndent < currentIndent)
                {
                    currentIndent = lineIndent;
                    break;
                }
                line--;
            }
            if (currentIndent <= stopIndent)
            {
                break;
            }
        }
        builder = new StringBuilder();
        // Ancestors were gathered innermost first, so they are read backwards. indent is raised
        // once per ancestor, so afterwards it also sets how far the child rows are padded.
        for (int i = ancestors.Count - 1; i >= 0; i--)
        {
            string lineText = ancestors[i];
            string content = __xxx___xxx_xx___xx_x__._____x__xxxx_x_x__x__x_(lineText, out var lineType, out string prefix);
            // Only block quotes and list items keep their marker prefix. Other types contribute
            // just their content.
            builder.Append(new string('\t', indent++) + (lineType is __xx_____x____xx_x_x_xxx.BlockQuote or __xx_____x____xx_x_x_xxx.OrderedList or __xx_____x____xx_x_x_xxx.UnOrderedList ? prefix : ""));
            // The backtick test asks about lineIndex, not the ancestor, so a true result wraps
            // every ancestor in the chain.
            builder.Append(lineType == __xx_____x____xx_x_x_xxx.Code || this._xxx_x_____xx_x_x_x_x_x(lineIndex) ? "`" + content.Trim() + "`" : content);
            if (appendMarker)
            {
                builder.Append('\uF402');
            }

            // Two spaces separate consecutive ancestors, and none follow the last one.
            if (i > 0)
            {
                builder.Append("  ");
            }
        }

        if (includeChildren)
        {
            int baseIndent = _x__x__xx_xxxx_xx_x_x___(lineIndex);
            line = lineIndex + 1;
            // Starting with previousBlank set means blank lines right after the starting line are
            // dropped. Later, each run of blank lines collapses into a single row.
            bool previousBlank = true;
            bool firstRow = true;
            bool anyRow = false;
            while (line < _xxx_xxxx__xx_xx_x___xx_)
            {
                // Children end at the first line whose state holds this value, or at the first
                // line no deeper than the starting line.
                if (__xx__xxxx__x__xx_x_____[line]._xx_xx___x__xxx_xx_xx__x == ____xx___xx_xx__xxxx_x__.__xxx___x__x__xx___x___x._xxxx__xxx__xx_______)
                {
                    break;
                }
                currentIndent = _x__x__xx_xxxx_xx_x_x___(line);
                if (currentIndent <= baseIndent)
                {
                    break;
                }

                string lineText = this.___xx_x__xx_xx_xxxx_x_xx(line);
                bool blank = lineText.Trim().Length == 0;
                if (!blank || !previousBlank)
                {
                    builder.Append("|");
                    // The first emitted row is preceded by the _x_x__x_xx__x_xxx_x__x_x string,
                    // the optional marker and "---|", which together form the header separator.
                    if (firstRow)
                    {
                        firstRow = false;
                        builder.Append(_x_x__x_xx__x_xxx_x__x_x);
                        if (appendMarker)
                        {
                            builder.Append('\uF402');
                        }

                        builder.Append("---|");
                    }

                    // indent now equals the caller's value plus the number of ancestors. For
                    // example, an indent of 1 with 2 ancestors gives 3, so each row gets six
                    // spaces.
                    for (int tab = 0; tab < indent; tab++)
                    {
                        builder.Append("  ");
                    }

                    builder.Append(lineText);

                    // Only a blank row is closed with the _x_x__x_xx__x_xxx_x__x_x string. A
                    // non-blank row is closed by whichever row follows it, or by the closing pipe
                    // below.
                    if (blank)
                    {
                        builder.Append(_x_x__x_xx__x_xxx_x__x_x);
                        previousBlank = true;
                    }
                    else
                    {
                        previousBlank = false;
                    }

                    if (appendMarker)
                    {
                        builder.Append('\uF402');
                    }

                    anyRow = true;
                }

                line++;
            }

            // Closes the last row when the final emitted row held text.
            if (anyRow && !previousBlank)
            {
                builder.Append("|");
                builder.Append(_x_x__x_xx__x_xxx_x__x_x);
                if (appendMarker)
                {
                    builder.Append('\uF402');
                }
            }
        }

        return builder.ToString();
    }
    /// <summary>
    /// Marks the line's entry, then raises a change event for every line in the range that
    /// __x__xxx_xxxxxx___xx_x__ reports around lineIndex. Each event carries a count of 1 and flags
    /// for whether the line is the one that was asked about and whether it is the last line of the
    /// range.
    /// </summary>
    private int _xxxx_x_xx_xx_x__xx_x_x_(int lineIndex, __xxx____x_xxx__xxx____ changeKind, _xx__xxx_xx_x___xx_xxx__ changeContext)
    {
        _x______x___x_x___x_x__[_x__x__x___x___x_xx_____(lineIndex)].___xx__xx__x___________ = true;
        __x__xxx_xxxxxx___xx_x__(lineIndex, out int first, out int last);
        for (int line = first; line <= last; line++)
        {
            _x_x___xxxx___xx____x__?.Invoke(this, new _x_xx_x___xx_xxxx__x_xx(_____x__xxx_xxx_xxxxxx._x_x__xx__x_x_x_xx___xxx, line, 1, line == lineIndex, line == last, changeKind, changeContext));
        }

        // When the line's text passes this test, the delayed timer pass is armed.
        if (__xxx___xxx_xx___xx_x__._xxx_xx_x_xxxx__xx___x(this.___xx_x__xx_xx_xxxx_x_xx(lineIndex)))
        {
            this._x_x__xx_x__x___xxx_xx_x();
        }

        // Returning the range end lets the insert loop continue after the range instead of
        // reporting those lines again.
        return last;
    }
    /// <summary>
    /// The timer is created and started only once and never stopped here, so a newly armed pass
    /// fires at the timer's next tick, up to 500 ms later. The flag keeps the handler subscribed at
    /// most once per pending pass.
    /// </summary>
    private void _x_x__xx_x__x___xxx_xx_x()
    {
        lock (this._x_x____xxx___xx___xx__)
        {
            if (______x_______x_xx_xxx_x == null)
            {
                ______x_______x_xx_xxx_x = new Timer(500.0);
                ______x_______x_xx_xxx_x.Start();
            }
            if (!this.__x__x_x_xxxxx_xx__xxx__)
            {
                ______x_______x_xx_xxx_x.Elapsed += this._xx____xx___x________xx_;
                __x__x_x_xxxxx_xx__xxx__ = true;
            }
        }
    }
    /// <summary>
    /// Runs on a timer thread, so it takes the same lock as the arming code. It raises a change
    /// event for every entry with the matching state and then detaches itself, so each arming
    /// produces one pass.
    /// </summary>
    private void _xx____xx___x________xx_(object? sender, ElapsedEventArgs? e)
    {
        lock (this._x_x____xxx___xx___xx__)
        {
            if (__x__x_x_xxxxx_xx__xxx__)
            {
                // Iterates a snapshot, so changes to the collection during event handlers cannot
                // disturb the loop.
                List<___x___xxx__xx__x_x_xxx> items = this.___x_xxxxxx__x_xxxx__xx_.ToList();
                foreach (___x___xxx__xx__x_x_xxx item in items)
                {
                    if (item._xxx_xx__x_xxxx_xxxxxxx == ____xx___xx_xx__xxxx_x__._x_x__x__x____x_xxx_xx_._x__x_xxx_________x__x_)
                    {
                        this._x_x__x_x_____xxx___xxxx(item.___xx_____x____x_xxx_x, __xxx____x_xxx__xxx____.__x_x_x____xx_x_x_____xx, null);
                    }
                }
                __x__x_x_xxxxx_xx__xxx__ = false;
            }
            // Detaching happens even when the flag was already clear, leaving no handler until the
            // next arming.
            ______x_______x_xx_xxx_x.Elapsed -= this._xx____xx___x________xx_;
        }
    }

    public void _x_x__x_x_____xxx___xxxx(int lineIndex, __xxx____x_xxx__xxx____ changeKind, _xx__xxx_xx_x___xx_xxx__ changeContext)
    {
        // Only lines at or past the line count are filtered out.
        if (lineIndex >= _xxx_xxxx__xx_xx_x___xx_)
        {
            return;
        }

        ___x_x__x_xx___x____xxxx?.Invoke(this, new _x_xx_x___xx_xxxx__x_xx(_____x__xxx_xxx_xxxxxx._xx________xx____x_____, lineIndex, 1, false, true, changeKind, changeContext));
    }
    /// <summary>
    /// Raised before the extra lines are written. The after-event in _xx_x_x___x__x_xxx___x__ uses
    /// the same event kind and is raised once they exist.
    /// </summary>
    private void _xxx___xx__x_____x_xxxxx(int startLine, int count, __xxx____x_xxx__xxx____ changeKind, _xx__xxx_xx_x___xx_xxx__ changeContext)
    {
        ___x__x_x______x_x_xx_x?.Invoke(this, new _x_xx_x___xx_xxxx__x_xx(_____x__xxx_xxx_xxxxxx.__xx____xxx__x_xxxx_xx_x, startLine, count, true, true, changeKind, changeContext));
    }
    #region Insert
    private void _xx_x_x___x__x_xxx___x__(int startLine, int count, __xxx____x_xxx__xxx____ changeKind, _xx__xxx_xx_x___xx_xxx__ changeContext)
    {
        // Marks the entry of the first new line before announcing the inserted lines.
        this._x______x___x_x___x_x__[_x__x__x___x___x_xx_____(startLine)].___xx__xx__x___________ = true;
        ____xxxxx_xxxxxx__x___x?.Invoke(this, new _x_xx_x___xx_xxxx__x_xx(_____x__xxx_xxx_xxxxxx.__xx____xxx__x_xxxx_xx_x, startLine, count, true, true, changeKind, changeContext));
    }
    #endregion
    #region API
    /// <summary>
    /// Typing entry point. Its change kind is the only one that enables table auto-completion in
    /// the core routine.
    /// </summary>
    public _x______x_xx____x_x_x_xx _x_x__xxxx___xxxxx_xx_x_(_x______x_xx____x_x_x_xx position, string text, _xx__xxx_xx_x___xx_xxx__ changeContext, out bool inserted, out bool autoCompleted, bool ignoreReadOnly = false)
    {
        return this._x_x__xxxx___xxxxx_xx_x_(position, text, __xxx____x_xxx__xxx____.___xx_x_xx_xx__xx_x, changeContext, out inserted, out autoCompleted, false, ignoreReadOnly);
    }
    public _x______x_xx____x_x_x_xx __xxxx__xxx_____xxxx_xx_(_x______x_xx____x_x_x_xx position, string text, _xx__xxx_xx_x___xx_xxx__ changeContext, out bool inserted, out bool autoCompleted, bool ignoreReadOnly = false)
    {
        return this._x_x__xxxx___xxxxx_xx_x_(position, text, __xxx____x_xxx__xxx____.__x_xxxx___x___xx_x__, changeContext, out inserted, out autoCompleted, false, ignoreReadOnly);
    }
    /// <summary>
    /// Inserts text without the transform step and ignores the read-only check.
    /// </summary>
    public _x______x_xx____x_x_x_xx _x_x_xxx__x__x_x_x_x_x(_x______x_xx____x_x_x_xx position, string text, _xx__xxx_xx_x___xx_xxx__ changeContext, out bool inserted, out bool autoCompleted)
    {
        return this._xxx_x___x_x_x_x_xx_xxxx(position, text, true, true, __xxx____x_xxx__xxx____._xx_xxxx_x__xxx__xxx_x, changeContext, out inserted, out autoCompleted, false);
    }
    internal _x______x_xx____x_x_x_xx _x_x__xxxx___xxxxx_xx_x_(_x______x_xx____x_x_x_xx position, string text, __xxx____x_xxx__xxx____ changeKind, _xx__xxx_xx_x___xx_xxx__ changeContext, out bool inserted, out bool autoCompleted, bool skipTableCompletion = false, bool ignoreReadOnly = false)
    {
        return this._xxx_x___x_x_x_x_xx_xxxx(position, text, false, ignoreReadOnly, changeKind, changeContext, out inserted, out autoCompleted, skipTableCompletion);
    }
    /// <summary>
    /// The core insertion routine. All of its steps run under one lock, and it returns the caret
    /// position after the inserted text.
    /// </summary>
    private _x______x_xx____x_x_x_xx _xxx_x___x_x_x_x_xx_xxxx(_x______x_xx____x_x_x_xx position, string text, bool raw, bool ignoreReadOnly, __xxx____x_xxx__xxx____ changeKind, _xx__xxx_xx_x___xx_xxx__ changeContext, out bool inserted, out bool autoCompleted, bool skipTableCompletion = false)
    {
        lock (_xxxx___xx_xxxxxx_x____)
        {
            autoCompleted = false;
            // Empty text, or a read-only position when not ignored, leaves the document unchanged
            // and returns the caret where it was.
            if (text.Length == 0 || (!ignoreReadOnly && this.___xx_____x_xxxxxx___x_(position, true, false)))
            {
                inserted = false;
                return position;
            }

            // Normalizes CRLF and lone CR to LF so the split below sees only '\n' breaks.
            text = text.Replace("\r\n", "\n").Replace('\r', '\n');
            // At positions matching this test, the text must stay on one line: a lone newline is
            // refused and embedded newlines become spaces.
            if (this._x_xx____x__x_x_x__x_x_(position))
            {
                if (text == "\n")
                {
                    inserted = false;
                    return position;
                }

                text = text.Replace('\n', ' ');
            }
            inserted = true;
            if (!raw)
            {
                text = _xxx_x_xx_xx_x__x_x___._x_xxxx_x__x__x__xx_xx_(text);
            }
            string lineText = this.___xx_x__xx_xx_xxxx_x_xx(position.__x_xxx__x____xxx_x_xxx);
            // Splices the text into the caret line at the caret column. An empty or null line is
            // simply replaced by the text.
            string newText = string.IsNullOrEmpty(lineText) ? text : lineText.Substring(0, position._x__x__xxx__x__xx__xx_x_) + text + lineText.Substring(position._x__x__xxx__x__xx__xx_x_);
            string[] lines = newText.Split(new char[1] { '\n' });
            // Table completion applies only to typed "|" or the separator string, when the feature
            // flag is on, and when this call is not already a completion re-entry.
            if (changeKind == __xxx____x_xxx__xxx____.___xx_x_xx_xx__xx_x && (text == "|" || text == __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_) && this.__xx_x__x_xxxxxx___ && !skipTableCompletion)
            {
                string before;
                string after;
                _x______x_xx____x_x_x_xx target;
                // columns comes from the original line. If that line is not a row but the spliced
                // text is, columns is whatever the first test wrote.
                if (__xxx___xxx_xx___xx_x__.__xxxx____x___xxxxx(lineText, out int columns) || __xxx___xxx_xx___xx_x__.__xxxx____x___xxxxx(newText, out int _))
                {
                    // rowEnd is the row's end without its trailing element, so typing just before
                    // that element still counts as typing at the end of the row.
                    int rowEnd = lineText.Length;
                    _x___xx___x__x_x_xx_x trailing = __xxx___xxx_xx___xx_x__._xxx_x_xxxxxx_x__x_____x(lineText, out _, out int _);
                    if (trailing != null)
                    {
                        rowEnd = lineText.Remove(lineText.LastIndexOf(trailing.ToString())).Length;
                    }
                    // At the end of a row, the caret is moved past any trailing element. Example:
                    // with 4 columns, pipes is "|||".
                    if (position._x__x__xxx__x__xx__xx_x_ == rowEnd)
                    {
                        target = position;
                        if (trailing != null)
                        {
                            target = new _x______x_xx____x_x_x_xx(position.__x_xxx__x____xxx_x_xxx, position._x__x__xxx__x__xx__xx_x_ + trailing.ToString().Length);
                        }
                        string pipes = new string('|', columns - 1);
                        // Unless the line already consists only of those pipes and the line above
                        // passes the same test, the completion pipes are appended by re-entering
                        // with skipTableCompletion set, which prevents a second completion.
                        if (lineText != pipes || !this._x____x_xx___x____xxxx(position.__x_xxx__x____xxx_x_xxx - 1))
                        {
                            return this._x_x__xxxx___xxxxx_xx_x_(target, text + pipes, changeKind, changeContext, out _, out _, true, false);
                        }
                        // Otherwise the call is made from the start of the line with the pipes'
                        // length, and that start is returned.
                        target = new _x______x_xx____x_x_x_xx(position.__x_xxx__x____xxx_x_xxx, 0);
                        this.__x_x_xx_x_xx___x__x___(target, pipes.Length, changeContext, out _);
                        return target;
                    }
                    // Column 0 has no cell to its left, so the sentinel target turns completion
                    // off.
                    if (position._x__x__xxx__x__xx__xx_x_ == 0)
                    {
                        before = null;
                        after = null;
                        target = _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x;
                    }
                    else
                    {
                        string cellText = __xxx___xxx_xx___xx_x__.__x_x___x_x_x_____xx_x_(lineText);
                        // Finds the cell boundaries as the nearest '|' before the caret and the
                        // next '|' at or after it.
                        int cellStart = cellText.LastIndexOf('|', position._x__x__xxx__x__xx__xx_x_ - 1);
                        int cellEnd = cellText.IndexOf('|', position._x__x__xxx__x__xx__xx_x_);
                        if (cellStart != -1 && cellEnd != -1 && cellStart < position._x__x__xxx__x__xx__xx_x_)
                        {
                            cellStart++;
                            int separatorStart = cellText.LastIndexOf(__xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_, position._x__x__xxx__x__xx__xx_x_);
                            if (separatorStart != -1)
                            {
                                separatorStart += __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_.Length;
                            }
                            // A separator string inside the cell narrows the cell to the part
                            // around the caret.
                            if (separatorStart > cellStart)
                            {
                                cellStart = separatorStart;
                            }
                            int separatorEnd = cellText.IndexOf(__xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_, position._x__x__xxx__x__xx__xx_x_);
                            if (separatorEnd != -1 && separatorEnd < cellEnd)
                            {
                                cellEnd = separatorEnd;
                            }
                            // before and after are the cell's text on each side of the caret, and
                            // target is the cell's start.
                            before = lineText.Substring(cellStart, position._x__x__xxx__x__xx__xx_x_ - cellStart);
                            after = lineText.Substring(position._x__x__xxx__x__xx__xx_x_, cellEnd - position._x__x__xxx__x__xx__xx_x_);
                            target = new _x______x_xx____x_x_x_xx(position.__x_xxx__x____xxx_x_xxx, cellStart);
                        }
                        else
                        {
                            before = null;
                            after = null;
                            target = _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x;
                        }
                    }
                }
                else
                {
                    // For a line that is not a table row, completion works on the first split
                    // line, and only when the text created a second line.
                    before = lines[0];
                    after = lines.Length > 1 ? lines[1] : null;
                    target = lines.Length > 1 ? new _x______x_xx____x_x_x_xx(position.__x_xxx__x____xxx_x_xxx, 0) : _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x;
                }
                // after is never null here: the cell branch always sets it, and the non-table
                // branch reaches this point only when a second line exists.
                if (target != _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x)
                {
                    string completion = __xxx___xxx_xx___xx_x__._x_xx__xxxxx__x__xxx(before);
                    if (completion.Length > 0)
                    {
                        autoCompleted = true;
                        // When the completion exactly matches the whole text before the caret,
                        // nothing follows it and the extra test fails, the call is made on that
                        // cell range and its start is returned. Otherwise the completion is
                        // inserted right after the typed text by re-entry.
                        if (before.Length == completion.Length && after.Length == 0 && !__xxx___xxx_xx___xx_x__.___xx__x___x__x___x____(completion))
                        {
                            this.__x_x_xx_x_xx___x__x___(target, completion.Length, changeKind, changeContext, out _);
                            return target;
                        }
                        return this._x_x__xxxx___xxxxx_xx_x_(position, text + completion, changeKind, changeContext, out _, out _, true, false);
                    }
                }
            }

            if (changeKind == __xxx____x_xxx__xxx____.___xx_x_xx_xx__xx_x || changeKind == __xxx____x_xxx__xxx____.__x_xxxx___x___xx_x__)
            {
                this.__x_x_x_xxxx_____xx_x__x(changeContext, "**/~~", false);
            }

            this._xxx_xx__xx_xx__xx___x__();
            // The caret line is rewritten first. Additional lines are then inserted one at a time,
            // each directly below the previous one, between the before-event and after-event.
            this.__x_xxxxxxx_xxx_x__x_x_(position.__x_xxx__x____xxx_x_xxx, lines[0]);
            this._xxx_x_______x___xx.__xxxx_x__xx__xx_xxx__xx(this._xxxx___x_xx__xx_xx_xx__.___xxx_xxx__x_xx____x(position, text.Length, changeContext), changeKind);
            if (lines.Length > 1)
            {
                this._xxx___xx__x_____x_xxxxx(position.__x_xxx__x____xxx_x_xxx + 1, lines.Length - 1, changeKind, changeContext);
                for (int i = 1; i < lines.Length; i++)
                {
                    this.____x__xxxxxx____x__x(position.__x_xxx__x____xxx_x_xxx + i, lines[i]);
                }

                this._xx_x_x___x__x_xxx___x__(position.__x_xxx__x____xxx_x_xxx + 1, lines.Length - 1, changeKind, changeContext);
            }
            int length = 0;
            for (int j = 0; j < lines.Length; j++)
            {
                length += this.___xx_x__xx_xx_xxxx_x_xx(position.__x_xxx__x____xxx_x_xxx + j).Length;
            }
            // Adds one character for each line break, so the length is comparable with the single
            // original line. Example: "abc" with "X\nY" at column 1 gives "aX" and "Ybc", so the
            // length is 2+3+1 = 6 and delta is 3.
            length += lines.Length - 1;
            int delta = length - lineText.Length;
            this.__x_xxx_x_x___x_x_xx_x__?.Invoke(this, ____xx_x___xx_xx___xx_x._x_x_xxxxx_x____x_x__x__(position, delta));
            for (int line = this._xxxx_x_xx_xx_x__xx_x_x_(position.__x_xxx__x____xxx_x_xxx, changeKind, changeContext) + 1; line < position.__x_xxx__x____xxx_x_xxx + lines.Length; line = this._xxxx_x_xx_xx_x__xx_x_x_(line, changeKind, changeContext), line++)
            {
            }

            this._x____xxxx__xx__xxxx__x_(changeKind, changeContext);
            if (changeKind == __xxx____x_xxx__xxx____.___xx_x_xx_xx__xx_x || changeKind == __xxx____x_xxx__xxx____.__x_xxxx___x___xx_x__)
            {
                this._x_x______x_xx__xxxx____(changeContext, "");
            }
            // Measured again because the calls after the first measurement may have changed these
            // lines, and the returned caret must reflect their final text.
            int finalLength = 0;
            for (int l = 0; l < lines.Length; l++)
            {
                finalLength += this.___xx_x__xx_xx_xxxx_x_xx(position.__x_xxx__x____xxx_x_xxx + l).Length;
            }
            finalLength += lines.Length - 1;
            delta = finalLength - lineText.Length;
            this._x_x_x_xx__x___x_x_xxxxx(____xx_x___xx_xx___xx_x._x_x_xxxxx_x____x_x__x__(position, delta));
            return this.__xxx__xxxxxxx_____x__x_(position, delta, true);
        }
    }
    /// <summary>
    /// Moves a position by offset characters, counting each line break as one character. Moving
    /// forward past the end clamps to the end of the last line, and moving backward past the start
    /// returns __x___x_xx____xx_xxxxx_.
    /// </summary>
    public _x______x_xx____x_x_x_xx __xxx__xxxxxxx_____x__x_(_x______x_xx____x_x_x_xx position, int offset, bool expandPlaceholders = true)
    {
        if (offset == 0)
        {
            return position;
        }

        int line = position.__x_xxx__x____xxx_x_xxx;
        int column = position._x__x__xxx__x__xx__xx_x_;
        int remaining = offset;
        if (offset > 0)
        {
            while (true)
            {
                // With expandPlaceholders set, a placeholder line is measured by its expanded
                // text.
                string lineText = (expandPlaceholders ? this._xx__x____xx___xx_xxx_x(this.___xx_x__xx_xx_xxxx_x_xx(line), line) : this.___xx_x__xx_xx_xxxx_x_xx(line));
                int available = lineText.Length - column;
                if (available >= remaining)
                {
                    break;
                }

                // Example: from column 1 of "aX" with offset 3, one character remains on the line
                // and the break uses another, so the result is column 1 of the next line.
                remaining -= available + 1;
                line++;
                column = 0;
                if (line >= this._xxx_xxxx__xx_xx_x___xx_)
                {
                    return new _x______x_xx____x_x_x_xx(line - 1, lineText.Length);
                }
            }
            return new _x______x_xx____x_x_x_xx(line, column + remaining);
        }
        remaining = -remaining;
        while (true)
        {
            int available = column;
            if (available >= remaining)
            {
                break;
            }

            remaining -= available + 1;
            line--;
            if (line < 0)
            {
                return this.__x___x_xx____xx_xxxxx_;
            }

            column = (expandPlaceholders ? this._xx__x____xx___xx_xxx_x(this.___xx_x__xx_xx_xxxx_x_xx(line), line) : this.___xx_x__xx_xx_xxxx_x_xx(line)).Length;
        }
        return new _x______x_xx____x_x_x_xx(line, column - remaining);
    }
    /// <summary>
    /// Only text equal to the placeholder constant is replaced, using the line's entry id. All
    /// other text is returned unchanged.
    /// </summary>
    public string _xx__x____xx___xx_xxx_x(string lineText, int lineIndex)
    {
        if (!(lineText == ____xx___xx_xx__xxxx_x__.__xxxx_xxxx__xxxx_xx__x_))
        {
            return lineText;
        }

        return this._x___xxxxx__xx_____xxxx_(this._x__x__x___x___x_xx_____(lineIndex), lineIndex);
    }
    #endregion
}
