/*
 * Builds a text snippet from one line, the lines above it with strictly smaller indentation and,
 * optionally, the deeper-indented lines below it. It also inserts text at a line/column position.
 * InsertText, InsertRawText and the internal overload all lead to InsertTextCore. That method
 * splices the text into the line and splits it on line feeds. It announces extra lines before and
 * after adding them, raises one block-change pass per touched block and normally returns the
 * position just past the insert via OffsetPosition. A 500 ms System.Timers.Timer, guarded by one
 * lock shared by StartRefreshTimer and OnRefreshTimerElapsed, defers RaiseLineRefresh calls to the
 * next tick.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Timers;
using System.Xml.Linq;
using Newtonsoft.Json;
using Ixlerio.______x__xx___xxx______.____xx_x_x__x__x_x___x;
using Timer = System.Timers.Timer;

namespace Ixlerio.______x__xx___xxx______
{
    public partial class _xxxxxxxx_x_xx___x_xxx__
    {
        public string BuildContextText(int lineIndex, int indentLevel, bool includeChildren, bool markLines)
        {
            Guid lineId = _x_x_____xxxx_____xx___x(lineIndex);
            List<string> lines = new List<string>();
            int current = lineIndex;
            // The stored indent of this line's entry is the floor: the upward walk stops as soon
            // as an enclosing line at or below it is found, and that line itself is not collected.
            int minIndent = ___xx_xx_x____xxx__x____[lineId]._x__xxx_x_x_x___xxxxxx_;
            int indent = _____xxx____xx___x_x_x_(current);
            StringBuilder result;
            // Example: start indent 3, minIndent 1, then lines above at indent 2 and 1: the start
            // line and the indent-2 line are collected, and the indent-1 line ends the walk.
            while (current >= 0)
            {
                string text = __x_x__xx_xxxxxxx__xxx(current);
                // The start line is kept regardless of type; an ancestor is kept only when its
                // parsed type is neither Normal nor HR, though it still moves the walk upward.
                bool include = current == lineIndex;
                if (!include)
                {
                    _xxx_____x_xxxxx___xxx_x lineInfo;
                    int first, second, third;
                    __x__x_xxx____x___xxxx_ lineType = __xx__xx_xxxxx_x_x_x_x__._xx_xx___x_x__x____xx_(text, ___x_x_x__x_xxx_x__(current), out lineInfo, out first, out second, out third, null);
                    include = lineType != __x__x_xxx____x___xxxx_.Normal && lineType != __x__x_xxx____x___xxxx_.HR;
                }
                if (include)
                {
                    lines.Add(text);
                }
                current--;
                while (current >= 0)
                {
                    int parentIndent = _____xxx____xx___x_x_x_(current);
                    if (parentIndent < indent)
                    {
                        indent = parentIndent;
                        break;
                    }
                    current--;
                }
                if (indent <= minIndent)
                {
                    break;
                }
            }
            result = new StringBuilder();
            // lines holds the start line first, so iterating backward emits the outermost ancestor
            // first.
            for (int i = lines.Count - 1; i >= 0; i--)
            {
                __x__x_xxx____x___xxxx_ lineType;
                string prefix;
                string content = __xx__xx_xxxxx_x_x_x_x__._x__x_xxx_xxx__xx__x_x__(lines[i], out lineType, out prefix);
                string lead;
                // List lines keep their own prefix; every other type gets one fixed lead instead.
                if (lineType == __x__x_xxx____x___xxxx_.Bullet || lineType == __x__x_xxx____x___xxxx_.OrderedList || lineType == __x__x_xxx____x___xxxx_.CheckedList)
                {
                    lead = prefix;
                }
                else
                {
                    lead = _xxx_xxxx_xx_______xxxxx("¨©", "");
                }
                // indentLevel is post-incremented, so after this loop it equals the starting value
                // plus the number of emitted lines, which is the depth the child section uses.
                result.Append(new string('\t', indentLevel++) + lead);
                // The second check looks at lineIndex, not lines[i], so when it holds every
                // emitted line is wrapped, not only Code lines.
                if (lineType == __x__x_xxx____x___xxxx_.Code || _xxx_______xx__x_x_xxxxx(lineIndex))
                {
                    result.Append(_xxx_xxxx_xx_______xxxxx("3", "") + content.Trim() + _xxx_xxxx_xx_______xxxxx("1", "")); //Code block
                }
                else
                {
                    result.Append(content);
                }
                if (markLines)
                {
                    result.Append('\uF402');
                }
                // The separator goes between lines only, never after the last one.
                if (i > 0)
                {
                    result.Append(_xxx_xxxx_xx_______xxxxx("N", "\u000B5÷\u000C"));
                }
            }
            // Children are the following lines indented deeper than the start line; the scan stops
            // at the first line that is not deeper or whose state equals the listed enum value.
            if (includeChildren)
            {
                int baseIndent = _____xxx____xx___x_x_x_(lineIndex);
                current = lineIndex + 1;
                bool lastWasEmpty = true;
                bool firstChild = true;
                bool anyChild = false;
                for (; current < _x___xx_xxx___xxx_x__x; current++)
                {
                    if (_x_x_xx_xxxx___xxx____x[current].__xx_xx_xxxx_xx____xx___ == _xxxxxxxx_x_xx___x_xxx__._xxxx_____x_xx_xxxx__x._____x_xxxxx__x__x_x_x_x)
                    {
                        break;
                    }
                    indent = _____xxx____xx___x_x_x_(current);
                    if (indent <= baseIndent)
                    {
                        break;
                    }
                    string text = __x_x__xx_xxxxxxx__xxx(current);
                    bool isEmpty = text.Trim().Length == 0;
                    // Runs of empty lines collapse to one, and empty lines before the first
                    // non-empty child are dropped because lastWasEmpty starts true.
                    if (!isEmpty || !lastWasEmpty)
                    {
                        result.Append(_xxx_xxxx_xx_______xxxxx("N", "à´ü±ÞÍ\u0082"));
                        // The first appended child is preceded by _x_xxx____xxxxx__x_x_x, the
                        // optional marker and a fixed string.
                        if (firstChild)
                        {
                            firstChild = false;
                            result.Append(_x_xxx____xxxxx__x_x_x);
                            if (markLines)
                            {
                                result.Append('\uF402');
                            }
                            result.Append(_xxx_xxxx_xx_______xxxxx("ý", ""));
                        }
                        for (int level = 0; level < indentLevel; level++)
                        {
                            result.Append(_xxx_xxxx_xx_______xxxxx(";,", ""));
                        }
                        result.Append(text);
                        // An empty child is followed by _x_xxx____xxxxx__x_x_x and leaves
                        // lastWasEmpty set, which suppresses the next empty line and skips the
                        // closing sequence if the section ends here.
                        if (isEmpty)
                        {
                            result.Append(_x_xxx____xxxxx__x_x_x);
                            lastWasEmpty = true;
                        }
                        else
                        {
                            lastWasEmpty = false;
                        }
                        if (markLines)
                        {
                            result.Append('\uF402');
                        }
                        anyChild = true;
                    }
                }
                // The closing sequence is added only after a non-empty last child, since an empty
                // last child has already appended _x_xxx____xxxxx__x_x_x.
                if (anyChild && !lastWasEmpty)
                {
                    result.Append(_xxx_xxxx_xx_______xxxxx("\n", "¥f¤OEIrN")); //End blocks
                    result.Append(_x_xxx____xxxxx__x_x_x); //Close
                    if (markLines)
                    {
                        result.Append('\uF402');
                    }
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Flags the line's entry, then raises one event per line of the range from
        /// _x___xxxxx_x__xxxx__xx_, marking the passed line and the range's last line. It returns
        /// the range end so callers can jump past the block. When the line text passes the check
        /// below, a deferred refresh is scheduled.
        /// </summary>
        private int RaiseBlockChanged(int lineIndex, __x___xxx__xx_xxx____x mode, _xxxxx__x___xxx_x____x_ context)
        {
            ___xx_xx_x____xxx__x____[_x_x_____xxxx_____xx___x(lineIndex)]._x_xx___xxxxx_xx__xxx_ = true;
            int start, end;
            _x___xxxxx_x__xxxx__xx_(lineIndex, out start, out end);
            for (int line = start; line <= end; line++)
            {
                _xxx_x__xxx____x_xxx__x_?.Invoke(this, new _x____x__x__x____xxx(_xxxxx_x__x_xxx_xxx_x_x_.__xxx_x_________x_x_xx_, line, 1, line == lineIndex, line == end, mode, context));
            }
            if (__xx__xx_xxxxx_x_x_x_x__.__x_xxx_____x____xxxxxx(__x_x__xx_xxxxxxx__xxx(lineIndex)))
            {
                StartRefreshTimer();
            }
            return end;
        }

        /// <summary>
        /// Creates and starts the 500 ms timer on first use; the flag keeps Elapsed subscribed at
        /// most once, so repeated calls before a tick add no second handler.
        /// </summary>
        private void StartRefreshTimer()
        {
            lock (__xx_x_x____x_x_xxx___x)
            {
                if (__xx_xx___xx_x_xx_xx___ == null)
                {
                    __xx_xx___xx_x_xx_xx___ = new Timer(500);
                    __xx_xx___xx_x_xx_xx___.Start();
                }
                if (!__x_xx__xx_xx_x___xx___x)
                {
                    __xx_xx___xx_x_xx_xx___.Elapsed += OnRefreshTimerElapsed;
                    __x_xx__xx_xx_x___xx___x = true;
                }
            }
        }

        /// <summary>
        /// Takes the same lock as StartRefreshTimer, refreshes each listed item whose state
        /// matches, using a fixed mode and a null context, then clears the flag and unsubscribes.
        /// The timer keeps running but does nothing until StartRefreshTimer subscribes again.
        /// </summary>
        private void OnRefreshTimerElapsed(object sender, ElapsedEventArgs e)
        {
            lock (__xx_x_x____x_x_xxx___x)
            {
                if (__x_xx__xx_xx_x___xx___x)
                {
                    foreach (_xxxxxxxx_x_xx___x_xxx__.____x_x______xx_x_xxx_x item in __x___x_xxx_xxxx____xx_x)
                    {
                        if (item._x_x__x__xxxxxxx_x____ == _xxxxxxxx_x_xx___x_xxx__._xx_x_xxx_x_x__xx_xxx.__xx______xx_x_xx___xxxx)
                        {
                            RaiseLineRefresh(item.____x_____x_xxx____x_xx_, __x___xxx__xx_xxx____x._x__x_xxxx__x__xxxx__xx_, null);
                        }
                    }
                    __x_xx__xx_xx_x___xx___x = false;
                }
                __xx_xx___xx_x_xx_xx___.Elapsed -= OnRefreshTimerElapsed;
            }
        }

        /// <summary>
        /// Indexes at or beyond _x___xx_xxx___xxx_x__x, the bound the child and offset loops also
        /// stop at, are ignored; the event reports one line, flagged as last but not as the start.
        /// </summary>
        public void RaiseLineRefresh(int lineIndex, __x___xxx__xx_xxx____x mode, _xxxxx__x___xxx_x____x_ context)
        {
            if (lineIndex < _x___xx_xxx___xxx_x__x)
            {
                __xxxx_x_xxx____xx_x_x__?.Invoke(this, new _x____x__x__x____xxx(_xxxxx_x__x_xxx_xxx_x_x_._____xxxxx__x_x_xx_x___, lineIndex, 1, false, true, mode, context));
            }
        }

        /// <summary>
        /// Called before the extra lines are added, with the index of the first new line and their
        /// count.
        /// </summary>
        private void RaiseLinesInserting(int firstLine, int count, __x___xxx__xx_xxx____x mode, _xxxxx__x___xxx_x____x_ context)
        {
            _x___x__xx____x__x__xxxx?.Invoke(this, new _x____x__x__x____xxx(_xxxxx_x__x_xxx_xxx_x_x_.____xx__x_x_x_xxxx_____, firstLine, count, true, true, mode, context));
        }

        /// <summary>
        /// Called after the lines have been added, so the first new line's entry is flagged before
        /// subscribers are told.
        /// </summary>
        private void RaiseLinesInserted(int firstLine, int count, __x___xxx__xx_xxx____x mode, _xxxxx__x___xxx_x____x_ context)
        {
            ___xx_xx_x____xxx__x____[_x_x_____xxxx_____xx___x(firstLine)]._x_xx___xxxxx_xx__xxx_ = true;
            ____x_xxxxxxx____x_x_xx_?.Invoke(this, new _x____x__x__x____xxx(_xxxxx_x__x_xxx_xxx_x_x_.____xx__x_x_x_xxxx_____, firstLine, count, true, true, mode, context));
        }

        /// <summary>
        /// Default-mode insert: unless force is set, the position check at the start of
        /// InsertTextCore may reject it, and the text goes through the non-raw transform.
        /// </summary>
        public _xxx_________x_x____xxx_ InsertText(_xxx_________x_x____xxx_ position, string text, _xxxxx__x___xxx_x____x_ context, out bool edited, out bool markerHandled, bool force = false)
        {
            return InsertText(position, text, __x___xxx__xx_xxx____x._x__x_xxx__x__x_xx_xx__x, context, out edited, out markerHandled, false, force);
        }

        /// <summary>
        /// Raw insert: skips the transform, always forces past the position check and uses a
        /// non-default mode, so no auto-closing is attempted.
        /// </summary>
        public _xxx_________x_x____xxx_ InsertRawText(_xxx_________x_x____xxx_ position, string text, _xxxxx__x___xxx_x____x_ context, out bool edited, out bool markerHandled)
        {
            return InsertTextCore(position, text, true, true, __x___xxx__xx_xxx____x._x_x________x_xx__x____x, context, out edited, out markerHandled, false);
        }

        internal _xxx_________x_x____xxx_ InsertText(_xxx_________x_x____xxx_ position, string text, __x___xxx__xx_xxx____x mode, _xxxxx__x___xxx_x____x_ context, out bool edited, out bool markerHandled, bool nested = false, bool force = false)
        {
            return InsertTextCore(position, text, false, force, mode, context, out edited, out markerHandled, nested);
        }

        /// <summary>
        /// Returns the position after the inserted text, or the unchanged position with edited
        /// false when nothing is inserted. Auto-closing paths return early through a nested
        /// InsertText call with nested true, which keeps that call from auto-closing again.
        /// </summary>
        private _xxx_________x_x____xxx_ InsertTextCore(_xxx_________x_x____xxx_ position, string text, bool raw, bool force, __x___xxx__xx_xxx____x mode, _xxxxx__x___xxx_x____x_ context, out bool edited, out bool markerHandled, bool nested = false)
        {
            lock (__x__xx_xxxxxx_____xxx_x)
            {
                markerHandled = false;
                // Empty text never edits; otherwise a position that fails _x__x_____xx_xx__x__x_x
                // is rejected unless force is set.
                if (text.Length == 0 || (!force && _x__x_____xx_xx__x__x_x(position, true, false)))
                {
                    edited = false;
                    return position;
                }
                // CRLF and lone CR both become LF, so the later split on '\n' yields one piece per
                // line.
                text = text.Replace("\r\n", "\n").Replace('\r', '\n');
                if (_____x_x__xx_____x_x_xx(position))
                {
                    if (text == _xxx_xxxx_xx_______xxxxx("\"", "ìh÷ÚÖ"))
                    {
                        edited = false;
                        return position; //Ending qoute
                    }
                    // At positions where _____x_x__xx_____x_x_xx holds, the text must stay on one
                    // line, so line feeds become spaces.
                    text = text.Replace('\n', ' ');
                }
                edited = true; //Was edited
                if (!raw)
                {
                    text = _xx__x_xx_x_xx___xxx___.___xxx_x_x_x__x_______xx(text);
                }
                string lineText = __x_x__xx_xxxxxxx__xxx(position.__xxx_x_xxx_xxx_x_____xx);
                string newText;
                // On an empty line the column is ignored; otherwise the column must not exceed the
                // line length, or Substring throws.
                if (string.IsNullOrEmpty(lineText))
                {
                    newText = text;
                }
                else
                {
                    newText = lineText.Substring(0, position.__xx____x___x___x_xx_xx) + text + lineText.Substring(position.__xx____x___x___x_xx_xx); //Inline editing
                }
                // newLines[0] replaces the current line and each further piece becomes a new line
                // below it.
                string[] newLines = newText.Split(new char[] { '\n' });
                int length, delta;
                if (mode == __x___xxx__xx_xxx____x._x__x_xxx__x__x_xx_xx__x)
                {
                    // Auto-closing runs only in the default mode, for the two trigger strings,
                    // when __xxxx___xxxxx__x_xx____ is set and this is not already a nested
                    // insert.
                    if ((text == _xxx_xxxx_xx_______xxxxx("\u0088", " \u001B&!b\u00818\u001C") || text == __xx__xx_xxxxx_x_x_x_x__._xx_xxxxxxx_x_x___x_xx) && __xxxx___xxxxx__x_xx____ && !nested)
                    {
                        string before, after;
                        _xxx_________x_x____xxx_ markerStart;
                        int columnCount, otherCount, endColumn;
                        ____x_x___xx_x__xxxx__xx trailing;
                        int trailingIndex;
                        _xxx_________x_x____xxx_ insertAt;
                        string separators;
                        bool nestedEdited, nestedMarker;
                        // When the check succeeds for the current line or the spliced text,
                        // columnCount sets how many '|' separators are built.
                        if (__xx__xx_xxxxx_x_x_x_x__._xxxx_x_xx_x__x_xx___x_(lineText, out columnCount) || __xx__xx_xxxxx_x_x_x_x__._xxxx_x_xx_x__x_xx___x_(newText, out otherCount))
                        {
                            //Check horizontal lines
                            endColumn = lineText.Length;
                            // endColumn is the line up to the last occurrence of the trailing
                            // value, so a cursor just before that trailing part counts as being at
                            // the end.
                            trailing = __xx__xx_xxxxx_x_x_x_x__._x_xxx__xx___xx_____xxxx(lineText, out otherCount, out trailingIndex);
                            if (trailing != null)
                            {
                                endColumn = lineText.Remove(lineText.LastIndexOf(trailing.ToString())).Length;
                            }
                            // At the end the insert moves past the trailing part and appends
                            // columnCount - 1 pipes, so 3 columns give "||".
                            if (position.__xx____x___x___x_xx_xx == endColumn)
                            {
                                insertAt = position;
                                if (trailing != null)
                                {
                                    insertAt = new _xxx_________x_x____xxx_(position.__xxx_x_xxx_xxx_x_____xx, position.__xx____x___x___x_xx_xx + trailing.ToString().Length);
                                }
                                separators = new string('|', columnCount - 1);
                                // When the line already equals the separators and the previous
                                // line passes the check, the line start and the separator length
                                // go to _x_x_______xxxxxxxx____ instead of adding another run.
                                if (lineText != separators || !___x_x_x__x_xxx_x__(position.__xxx_x_xxx_xxx_x_____xx - 1))
                                {
                                    return InsertText(insertAt, text + separators, mode, context, out nestedEdited, out nestedMarker, true, false);
                                }
                                _xxx_________x_x____xxx_ lineStart = new _xxx_________x_x____xxx_(position.__xxx_x_xxx_xxx_x_____xx, 0);
                                _x_x_______xxxxxxxx____(lineStart, separators.Length, context, out nestedMarker);
                                return lineStart;
                            }
                            //Check marked places
                            if (position.__xx____x___x___x_xx_xx == 0)
                            {
                                before = null;
                                after = null;
                                markerStart = _xxx_________x_x____xxx_._xx____xx_xxxxxxxxx_xx_;
                            }
                            else
                            {
                                // The pipes around the cursor bound the cell, narrowed by markers
                                // on either side. Example with no markers and plain equal to
                                // lineText: "|ab|cd|" at column 5 gives cellStart 4, cellEnd 6,
                                // before "c" and after "d".
                                string plain = __xx__xx_xxxxx_x_x_x_x__._x_xx_xx_x__x____x_xx_(lineText);
                                int cellStart = plain.LastIndexOf('|', position.__xx____x___x___x_xx_xx - 1);
                                int cellEnd = plain.IndexOf('|', position.__xx____x___x___x_xx_xx);
                                if (cellStart != -1 && cellEnd != -1 && cellStart < position.__xx____x___x___x_xx_xx)
                                {
                                    cellStart++;
                                    int markerBefore = plain.LastIndexOf(__xx__xx_xxxxx_x_x_x_x__._xx_xxxxxxx_x_x___x_xx, position.__xx____x___x___x_xx_xx);
                                    if (markerBefore != -1)
                                    {
                                        markerBefore += __xx__xx_xxxxx_x_x_x_x__._xx_xxxxxxx_x_x___x_xx.Length;
                                    }
                                    if (markerBefore > cellStart)
                                    {
                                        cellStart = markerBefore;
                                    }
                                    int markerAfter = plain.IndexOf(__xx__xx_xxxxx_x_x_x_x__._xx_xxxxxxx_x_x___x_xx, position.__xx____x___x___x_xx_xx);
                                    if (markerAfter != -1 && markerAfter < cellEnd)
                                    {
                                        cellEnd = markerAfter;
                                    }
                                    before = lineText.Substring(cellStart, position.__xx____x___x___x_xx_xx - cellStart);
                                    after = lineText.Substring(position.__xx____x___x___x_xx_xx, cellEnd - position.__xx____x___x___x_xx_xx);
                                    markerStart = new _xxx_________x_x____xxx_(position.__xxx_x_xxx_xxx_x_____xx, cellStart);
                                }
                                else
                                {
                                    before = null;
                                    after = null;
                                    markerStart = _xxx_________x_x____xxx_._xx____xx_xxxxxxxxx_xx_;
                                }
                            }
                        }
                        else
                        {
                            // When neither check succeeds, the first piece is before and the
                            // second is after; a single piece leaves markerStart unset, so nothing
                            // is closed.
                            before = newLines[0];
                            after = newLines.Length > 1 ? newLines[1] : null;
                            markerStart = newLines.Length > 1 ? new _xxx_________x_x____xxx_(position.__xxx_x_xxx_xxx_x_____xx, 0) : _xxx_________x_x____xxx_._xx____xx_xxxxxxxxx_xx_;
                        }
                        if (markerStart != _xxx_________x_x____xxx_._xx____xx_xxxxxxxxx_xx_)
                        {
                            // closing is derived from before; when it is empty the insert falls
                            // through to the normal path.
                            string closing = __xx__xx_xxxxx_x_x_x_x__.__x_xx_____xx__x_x_x_x__(before);
                            if (closing.Length > 0)
                            {
                                markerHandled = true;
                                // If before is exactly the closing sequence, nothing follows and
                                // the second check fails, the closing span at markerStart goes to
                                // _x_x_______xxxxxxxx____ and the method returns; otherwise the
                                // text is inserted again with closing appended.
                                if (before.Length == closing.Length && after.Length == 0 && !__xx__xx_xxxxx_x_x_x_x__.__xx___x__x_xx__xx_xx_(closing))
                                {
                                    //Last charcter is marker
                                    _x_x_______xxxxxxxx____(markerStart, closing.Length, mode, context, out nestedMarker);
                                    return markerStart;
                                }
                                return InsertText(position, text + closing, mode, context, out nestedMarker, out nestedEdited, true, false);
                            }
                        }
                    }
                }
                if (mode == __x___xxx__xx_xxx____x._x__x_xxx__x__x_xx_xx__x)
                {
                    _____xx__xxx_x_x__x____x(context, _xxx_xxxx_xx_______xxxxx("", "9å2°-:¤"), false);
                }
                // The order matters here: the first piece is passed to __xx_xxxx_xx__xx_xx___x_,
                // the edit is recorded with the text length, and only then are the extra lines
                // announced, added and announced again.
                _xxx_xxx____xxx_x___xx();
                __xx_xxxx_xx__xx_xx___x_(position.__xxx_x_xxx_xxx_x_____xx, newLines[0]);
                ____x__xx__x___xx___xx._xx________x__x_____x_x(____x__xx_xx__x__xxxxx__._x_xx_xxxx_x_xxxx_xx(position, text.Length, context), mode);
                if (newLines.Length > 1)
                {
                    RaiseLinesInserting(position.__xxx_x_xxx_xxx_x_____xx + 1, newLines.Length - 1, mode, context);
                    for (int i = 1; i < newLines.Length; i++)
                    {
                        _x____x_xxx__x_x_x_xxxx(position.__xxx_x_xxx_xxx_x_____xx + i, newLines[i]);
                    }
                    RaiseLinesInserted(position.__xxx_x_xxx_xxx_x_____xx + 1, newLines.Length - 1, mode, context);
                }
                // length counts the affected lines plus one per line break. Example: "ab" with
                // "X\nY" at column 1 and no transform gives "aX" and "Yb", so length 2 + 2 + 1 = 5
                // and delta 3.
                length = 0;
                for (int i = 0; i < newLines.Length; i++)
                {
                    length += __x_x__xx_xxxxxxx__xxx(position.__xxx_x_xxx_xxx_x_____xx + i).Length;
                }
                length += newLines.Length - 1;
                delta = length - lineText.Length;
                ______x_x_xx_x_____xx__x?.Invoke(this, _xx__________x__x__xxxx._xx_x_x__x_xxxx__x_xxxx(position, delta));
                // Each RaiseBlockChanged call returns its block's end, and the next call starts on
                // the line after it, so each block in the inserted span is handled once. Example:
                // three lines at 10, first block ending at 11, give calls for 10 and 12.
                for (int line = RaiseBlockChanged(position.__xxx_x_xxx_xxx_x_____xx, mode, context) + 1; line < position.__xxx_x_xxx_xxx_x_____xx + newLines.Length; line = RaiseBlockChanged(line, mode, context), line++)
                {
                }
                _x_x_xxx__xx__xxxxx_xx(mode, context); //Unmark limit broken blocks
                if (mode == __x___xxx__xx_xxx____x._x__x_xxx__x__x_xx_xx__x)
                {
                    // Changes for the alternative version
                    _x__xx___xx____xx_xx_x(context, _xxx_xxxx_xx_______xxxxx("v(>1)\u0016=\u0015\u000F\nÌâçÿÓÆÎÚ", "\u000F©>HeØ\u0001Ú"));
                }
                // Counted again because the calls since the first count may have changed the
                // affected lines.
                length = 0;
                for (int i = 0; i < newLines.Length; i++)
                {
                    length += __x_x__xx_xxxxxxx__xxx(position.__xxx_x_xxx_xxx_x_____xx + i).Length;
                }
                length += newLines.Length - 1;
                delta = length - lineText.Length;
                //Selection change
                __xx____xx_xx_x____xx__(_xx__________x__x__xxxx._xx_x_x__x_xxxx__x_xxxx(position, delta));
                // In the example above, OffsetPosition moves (0,1) by 3 to (1,1), just after the
                // Y.
                return OffsetPosition(position, delta, true);
            }
        }

        public _xxx_________x_x____xxx_ OffsetPosition(_xxx_________x_x____xxx_ position, int offset, bool useDisplayText = true)
        {
            if (offset == 0)
            {
                return position;
            }
            int line = position.__xxx_x_xxx_xxx_x_____xx;
            int column = position.__xx____x___x___x_xx_xx;
            int remaining = offset;
            if (offset > 0)
            {
                string text;
                do
                {
                    text = useDisplayText ? GetDisplayText(__x_x__xx_xxxxxxx__xxx(line), line) : __x_x__xx_xxxxxxx__xxx(line);
                    int available = text.Length - column;
                    if (available >= remaining)
                    {
                        return new _xxx_________x_x____xxx_(line, column + remaining);
                    }
                    // Entering the next line costs the rest of this line plus one for the break.
                    remaining -= available + 1;
                    line++;
                    column = 0;
                } while (line < _x___xx_xxx___xxx_x__x);
                return new _xxx_________x_x____xxx_(line - 1, text.Length);
            }
            remaining = -remaining;
            while (true)
            {
                int available = column;
                if (available >= remaining)
                {
                    return new _xxx_________x_x____xxx_(line, column - remaining);
                }
                // Stepping into the previous line costs the current column plus one for the break.
                // Example: (1,1) by -3 over "aX": remaining 3 - 2 = 1, then column 2 - 1 gives
                // (0,1).
                remaining -= available + 1;
                line--;
                if (line < 0)
                {
                    return _xxx__xx_xx__x_xx__xx_x_;
                }
                column = (useDisplayText ? GetDisplayText(__x_x__xx_xxxxxxx__xxx(line), line) : __x_x__xx_xxxxxxx__xxx(line)).Length;
            }
        }

        /// <summary>
        /// Text equal to the ____x__x___x_xx_xxxx_x_ field is replaced by what
        /// __xxx_xx__xx__xx_xxx____ returns for the line's Guid and index; any other text comes
        /// back unchanged.
        /// </summary>
        public string GetDisplayText(string text, int lineIndex)
        {
            if (text == ____x__x___x_xx_xxxx_x_)
            {
                return __xxx_xx__xx__xx_xxx____(_x_x_____xxxx_____xx___x(lineIndex), lineIndex);
            }
            return text;
        }
    }
}
