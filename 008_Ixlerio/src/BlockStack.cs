/*
 * Builds quoted copies of an indented line and its ancestors, applies text insertions to a line
 * store while raising per-line events, and converts character offsets back into line and column
 * positions. Local, remote and blockquote edits all go through ReplaceTextCore under one lock. It
 * normalizes newlines, may turn table-row input into cell completion or a new row, writes the
 * first resulting line, inserts the remaining lines, raises insert, folding and render events, and
 * returns the caret moved by the measured length change through OffsetPosition. Rendering a line
 * with a title link starts a 500 ms timer; its handler refreshes generic links, and a separate
 * lock guards the timer and its hooked flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio
{

    public partial class BlockStack
    {
        /// <summary>
        /// Literal text passed through this helper is resolved at run time from a text and key pair
        /// by WelreLio.EncodedStringTable.Decode.
        /// </summary>
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Walks up from lineIndex and collects the line itself plus shallower ancestors that
        /// classify as neither Normal nor HR, stopping at the stored base indent. Emits them
        /// outermost first, each one tab deeper than the last, starting at tabCount. With
        /// includeChildren, it then appends the deeper-indented lines that follow, collapsing runs
        /// of blank lines.
        /// </summary>
        public string BuildQuoteText(int lineIndex, int tabCount, bool includeChildren, bool appendMarker)
        {
            var lineId = GetLineId(lineIndex);

            var collected = new List<string>();

            // Collect lines from lineIndex up the chain
            var index = lineIndex;
            // The base indent is read from the line record keyed by line id, not by index.
            var baseIndent = _xx__xx____x___x_x____x_[lineId].BaseIndent;
            // level is the indent of the last ancestor reached; the upward search accepts only
            // lines strictly shallower than it.
            var level = GetIndentLevel(index);
            System.Text.StringBuilder builder;
            while (index >= 0)
            {
                var text = GetLineText(index);
                // The starting line is always kept; an ancestor is kept only when ClassifyLine
                // gives a type other than Normal or HR.
                var include = index == lineIndex;
                if (!include)
                {
                    var type = MarkdownParser.ClassifyLine(
                        text,
                        IsTableLine(index),
                        out _,
                        out _,
                        out _,
                        out _,
                        null
                    );

                    if (type != LineType.Normal && !(type == LineType.HR))
                    {
                        include = true;
                    }
                }
                if (include)
                {
                    collected.Add(text);
                }

                index--;
                // Skips back past siblings and deeper lines to the first strictly shallower line;
                // e.g. indents 0,1,2,1,2 starting at index 4 (level 2) stop at index 3 (level 1),
                // and the next pass skips index 2 and 1 and stops at index 0 (level 0).
                for (; index >= 0; index--)
                {
                    var indent = GetIndentLevel(index);
                    if (indent < level)
                    {
                        level = indent;
                        break;
                    }
                }

                // The ancestor that reaches the base indent is not collected, because the loop
                // breaks before processing it; if no shallower line exists, index falls below zero
                // and the outer loop ends.
                if (level <= baseIndent)
                {
                    break;
                }
            }

            builder = new System.Text.StringBuilder();
            // collected holds the start line first and ancestors after it, so iterating from the
            // end emits the outermost ancestor first.
            for (int i = collected.Count - 1; i >= 0; i--)
            {
                var content = MarkdownParser.SplitPrefix(collected[i], out var type, out var prefix);
                // List-type lines keep their own prefix; every other type gets one fixed lead from
                // the string table.
                var lead = type switch
                {
                    LineType.NestedList => prefix,
                    LineType.AltList => prefix,
                    LineType.EmptyList => prefix,
                    _ => DecodeString("½¾", "ôð¦\u000B£3åmÁ¬")
                };

                // tabCount is post-incremented, so the outermost line gets tabCount tabs and each
                // inner line one more; its final value also indents the children below.
                builder.Append(new string('\t', tabCount++) + lead);

                // The code test uses lineIndex rather than the collected line, so if the starting
                // line is a code line every emitted line is wrapped.
                if (type == LineType.Code ||
                    IsCodeLine(lineIndex))
                {
                    builder.Append(DecodeString("\u0004", "*ñ?\tä1\u0006¤")
                        + content.Trim()
                        + DecodeString("æ", "\u009E\u001B£)ûe\u0008LC\u0082]õ«.»"));
                }
                else
                {
                    builder.Append(content);
                }
                if (appendMarker)
                {
                    // When appendMarker is set, the private-use character U+F402 follows each
                    // emitted line.
                    builder.Append('\uF402');
                }

                // The separator goes only between quoted lines, not after the last one.
                if (i > 0)
                {
                    builder.Append(DecodeString("]", "üd\u008Ciê0÷\u008F'zã\u00A0"));
                }
            }

            // Children are the lines after lineIndex that are deeper than it, up to the first line
            // at or above its indent or an entry of kind Terminator.
            if (includeChildren)
            {
                var parentLevel = GetIndentLevel(lineIndex);
                index = lineIndex + 1;
                // lastWasBlank starts true, so blank lines right after the quoted line are
                // dropped, and in a run of blanks only the first one after a non-blank line is
                // emitted.
                var lastWasBlank = true;
                var first = true;
                bool any = false;
                for (; index < _xx___xx___xx_xx_x___xx; index++)
                {
                    if (_x__xxxx_xx__xx____xxx_x[index].Kind == EntryKind.Terminator)
                    {
                        break;
                    }

                    level = GetIndentLevel(index);
                    if (level <= parentLevel)
                    {
                        break;
                    }

                    var text = GetLineText(index);
                    bool blank = text.Trim().Length == 0;

                    if (!blank || !lastWasBlank)
                    {
                        builder.Append(DecodeString("b", "Ôñç¹v!y¾"));
                        // Before the first emitted child only, the field _x__x__xxxxxxx_x_x_x_x_x,
                        // an optional marker and a fixed string are appended.
                        if (first)
                        {
                            first = false;
                            builder.Append(_x__x__xxxxxxx_x_x_x_x_x);
                            if (appendMarker)
                            {
                                builder.Append('\uF402');
                            }
                            builder.Append(DecodeString("À", "Cð\u0014\u0082U2#Ë"));
                        }
                        // Each child is indented with one copy of a fixed string per tab, using
                        // tabCount as left after the ancestor loop.
                        for (int t = 0; t < tabCount; t++)
                        {
                            builder.Append(DecodeString("\u0015\u0012", "\u0087\u009EW\u00AD4î"));
                        }
                        builder.Append(text);
                        // A blank child gets the same field appended that closes the block; that
                        // is why the closing tail below is added only when the last child was not
                        // blank.
                        if (blank)
                        {
                            builder.Append(_x__x__xxxxxxx_x_x_x_x_x);
                            lastWasBlank = true;
                        }
                        else
                        {
                            lastWasBlank = false;
                        }

                        if (appendMarker)
                        {
                            builder.Append('\uF402');
                        }

                        any = true;
                    }
                }

                if (any && !lastWasBlank)
                {
                    builder.Append(DecodeString("A", ""));
                    builder.Append(_x__x__xxxxxxx_x_x_x_x_x);

                    if (appendMarker)
                    {
                        builder.Append('\uF402');
                    }
                }

            }

            return builder.ToString();
        }

        /// <summary>
        /// Marks the line record rendered and raises a Render event for each line of the range from
        /// GetBlockRange, flagging the requested line and the last line. Returns the last line so
        /// callers can continue after the block.
        /// </summary>
        private int RenderBlock(int lineIndex, EditSource source, EditContext context)
        {
            var lineInfo = _xx__xx____x___x_x____x_[GetLineId(lineIndex)];
            lineInfo.IsRendered = true;

            GetBlockRange(lineIndex, out var firstLine, out var lastLine);
            for (int i = firstLine; i <= lastLine; i++)
            {
                _xx_xx_xxxxxxxxx___xxx?.Invoke(this, new LineEventArgs(LineChangeKind.Render, i, 1, i == lineIndex, i == lastLine, source, context));
            }


            // Only the requested line is checked for a title link, not the other lines of the
            // block.
            if (MarkdownParser.HasTitleLink(GetLineText(lineIndex)))
            {
                // Start the timer that grays out the title links
                StartGrayOutTimer();
            }

            return lastLine;
        }

        /// <summary>
        /// Creates and starts the timer only once. The handler is attached only while the hooked
        /// flag is false, so repeated renders before a tick do not attach it twice.
        /// </summary>
        private void StartGrayOutTimer()
        {
            lock (_xx___x__x__xx___x____x_)
            {
                if (_xx___x___xx__x_____x___ == null)
                {
                    // Create timer with a 500ms interval
                    _xx___x___xx__x_____x___ = new System.Timers.Timer(500);
                    _xx___x___xx__x_____x___.Start();
                }
                if (!_xx_____xx_xxxx___x_x__x)
                {
                    _xx___x___xx__x_____x___.Elapsed += OnGrayOutTimerElapsed; // Hook up the Elapsed event
                    _xx_____xx_xxxx___x_x__x = true;
                }
            }
        }
        /// <summary>
        /// Called when the timer hits 500 ms.
        /// </summary>

        private void OnGrayOutTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Shares the lock with StartGrayOutTimer; System.Timers.Timer raises Elapsed on a
            // thread-pool thread by default.
            lock (_xx___x__x__xx___x____x_)
            {
                if (_xx_____xx_xxxx___x_x__x)
                {
                    // Gray out the generic title links
                    foreach (var link in __xx_x_xxxx_x_xx_x__x_x.ToList())
                    {
                        if (link.Kind == LinkKind.Generic)
                        {
                            RefreshLine(link.LineIndex, EditSource.Background, null);
                        }
                    }


                    _xx_____xx_xxxx___x_x__x = false;
                }
                // The handler detaches itself after every tick, so it runs once per hook made in
                // StartGrayOutTimer.
                _xx___x___xx__x_____x___.Elapsed -= OnGrayOutTimerElapsed; // Unhook the Elapsed event
            }
        }

        /// <summary>
        /// Indices at or past the line count are ignored. Otherwise it raises a one-line Modify
        /// event with the last-line flag set.
        /// </summary>
        public void RefreshLine(int lineIndex, EditSource source, EditContext context)
        {
            if (lineIndex >= _xx___xx___xx_xx_x___xx) return;

            _xxxxxx__x__xx__x_xx__?.Invoke(this, new LineEventArgs(
                LineChangeKind.Modify,
                lineIndex,
                1,
                false,
                true,
                source,
                context));
        }

        /// <summary>
        /// Raises an Insert event for lineCount lines from startLine, with both flags true.
        /// </summary>
        private void RaiseLinesInserted(int startLine, int lineCount, EditSource source, EditContext context)
        {
            _x__xx__xx__xxxxx__x__xx?.Invoke(this, new LineEventArgs(
                LineChangeKind.Insert,
                startLine,
                lineCount,
                true,
                true,
                source,
                context));
        }

        /// <summary>
        /// Marks the first inserted line's record rendered, then raises an Insert-kind event
        /// through the folding event.
        /// </summary>
        private void RaiseFoldingChanged(int startLine, int lineCount, EditSource source, EditContext context)
        {
            _xx__xx____x___x_x____x_[GetLineId(startLine)].IsRendered = true;
            _____x_x_xx___x_____x__x?.Invoke(this, new LineEventArgs(
                LineChangeKind.Insert,
                startLine,
                lineCount,
                true,
                true,
                source,
                context));
        }

        /// <summary>
        /// Local edit; table assist stays enabled.
        /// </summary>
        public TextPosition ReplaceText(TextPosition position, string text, EditContext context, out bool replaced, out bool autoCompleted, bool allowProtected = false)
        {

            return ReplaceText(position, text, EditSource.Local, context, out replaced, out autoCompleted, false, allowProtected);
        }

        /// <summary>
        /// Same as the local overload, but tagged Remote, so table assist is skipped.
        /// </summary>
        public TextPosition ReplaceRemoteText(TextPosition position, string text, EditContext context, out bool replaced, out bool autoCompleted, bool allowProtected = false)
        {
            return ReplaceText(position, text, EditSource.Remote, context, out replaced, out autoCompleted, false, allowProtected);
        }

        /// <summary>
        /// Blockquote edits always allow protected positions and skip TextSanitizer normalization.
        /// </summary>
        public TextPosition ReplaceBlockquoteText(TextPosition position, string text, EditContext context, out bool replaced, out bool autoCompleted)
        {
            return ReplaceTextCore(position, text, true, true, EditSource.Blockquote, context, out replaced, out autoCompleted, false);
        }

        internal TextPosition ReplaceText(TextPosition position, string text, EditSource source, EditContext context, out bool replaced, out bool autoCompleted, bool suppressTableAssist = false, bool allowProtected = false)
        {
            return ReplaceTextCore(
                position,
                text,
                false,    // Blockquote
                allowProtected,
                source,
                context,
                out replaced,
                out autoCompleted,
                suppressTableAssist);

        }

        /// <summary>
        /// Returns the caret after the inserted text; replaced tells whether anything was written
        /// and autoCompleted whether a table cell completion was used.
        /// </summary>
        private TextPosition ReplaceTextCore(TextPosition position, string text, bool isBlockquote, bool allowProtected, EditSource source, EditContext context, out bool replaced, out bool autoCompleted, bool suppressTableAssist = false)
        {
            lock (__xx_x_xxx____xxxx___xx)
            {
                autoCompleted = false;
                // Empty text, or a protected position when not allowed, returns the position
                // unchanged with replaced false.
                if (text.Length == 0 || (!allowProtected && IsProtectedPosition(position, true, false)))
                {
                    replaced = false;
                    return position;
                }
                // CRLF and lone CR become LF first, so the split below sees only "\n".
                text = text.Replace("\r\n", "\n").Replace('\r', '\n');
                // Inside a code block one fixed string is refused, and newlines become spaces, so
                // the edit never adds lines there.
                if (IsInCodeBlock(position))
                {
                    if (text == DecodeString("\u000E", "Qy,\r¡ßâ$vâ"))
                    {
                        replaced = false;
                        return position;
                    }
                    text = text.Replace('\n', ' ');
                }
                replaced = true;
                if (!isBlockquote)
                {

                    text = TextSanitizer.Normalize(text);
                }
                var oldText = GetLineText(position.Line);
                // An empty line takes the text whole and the column is ignored; e.g. old "abcd",
                // column 2, text "X\nY" gives "abX\nYcd" and two new lines.
                var newText = string.IsNullOrEmpty(oldText)
                    ? // Typing on a blank line
                      text
                    // Any editing after text
                    : oldText.Substring(0, position.Column) + text + oldText.Substring(position.Column);
                var newLines = newText.Split(new string[] { "\n" }, StringSplitOptions.None);

                if (source == EditSource.Local)
                {
                    // Assist runs only for local edits of one fixed string or CellBreak while the
                    // flag field is set; recursive calls pass suppressTableAssist true so they
                    // skip this branch.
                    if ((text == DecodeString("\u0087", "s\u008D½Î$a5¯,") || text == MarkdownParser.CellBreak) && ____xx___x_____x_x__x_xx && !suppressTableAssist)
                    {
                        string before;
                        string after;
                        TextPosition cellStart;
                        if (MarkdownParser.IsTableRow(oldText, out var columnCount) ||
                            MarkdownParser.IsTableRow(newText, out _))
                        {
                            // tailStart is where the trailing token begins, or the end of the line
                            // when there is none.
                            var tailStart = oldText.Length;
                            var trailing = MarkdownParser.GetTrailingToken(oldText, out _, out _);
                            if (trailing != null)
                                tailStart = oldText.Remove(oldText.LastIndexOf(trailing.ToString())).Length;

                            // Caret at the row's tail: appends an empty row after the typed text,
                            // unless this line already is an empty row right under a table line,
                            // in which case it is cleared.
                            if (position.Column == tailStart)
                            {
                                var target = position;
                                if (trailing != null)
                                {
                                    target = new TextPosition(
                                        position.Line,
                                        position.Column + trailing.ToString().Length
                                    );
                                }
                                // The empty row is columnCount - 1 pipes; e.g. columnCount 3 gives
                                // "||".
                                var emptyRow = new string('|', columnCount - 1);
                                if (oldText != emptyRow || !IsTableLine(position.Line - 1))
                                {
                                    return ReplaceText(target, text + emptyRow, source, context, out _, out _, true, false);
                                }
                                // An empty row below a table row: clear it instead of adding another one.
                                var lineStart = new TextPosition(position.Line, 0);
                                DeleteText(lineStart, emptyRow.Length, context, out _);
                                return lineStart;
                            }
                            else if (position.Column == 0)
                            {

                                before = null;
                                after = null;
                                cellStart = TextPosition.None;
                            }
                            else
                            {
                                // Escaped pipes are masked so only real separators bound the cell,
                                // which is then narrowed to any CellBreak inside it; e.g.
                                // "|ab|cd|" at column 5 gives begin 4, end 6, before "c", after
                                // "d".
                                var masked = MarkdownParser.MaskEscapedPipes(oldText);
                                var cellBegin = masked.LastIndexOf('|', position.Column - 1);
                                var cellEnd = masked.IndexOf('|', position.Column);
                                if (cellBegin != -1 && cellEnd != -1 && cellBegin < position.Column)
                                {
                                    cellBegin++; // Skip the | we found
                                    var breakBegin = masked.LastIndexOf(MarkdownParser.CellBreak, position.Column);
                                    if (breakBegin != -1)
                                        breakBegin += MarkdownParser.CellBreak.Length;
                                    if (breakBegin > cellBegin)
                                        cellBegin = breakBegin;
                                    var breakEnd = masked.IndexOf(MarkdownParser.CellBreak, position.Column);
                                    if (breakEnd != -1 && breakEnd < cellEnd)
                                        cellEnd = breakEnd;
                                    before = oldText[cellBegin..position.Column];
                                    after = oldText[position.Column..cellEnd];
                                    cellStart = new TextPosition(position.Line, cellBegin);
                                }
                                else
                                {
                                    before = null;
                                    after = null;
                                    cellStart = TextPosition.None;
                                }
                            }
                        }
                        else
                        {
                            // Mainly for typing into new blank lines
                            before = newLines[0];
                            after = newLines.Length > 1 ? newLines[1] : null;
                            cellStart = newLines.Length > 1 ? new TextPosition(position.Line, 0) : TextPosition.None;
                        }
                        if (cellStart != TextPosition.None)
                        {
                            // If the cell held exactly a full, non-partial completion with nothing
                            // after it, the completion is deleted and the caret goes to the cell
                            // start; otherwise text plus completion is inserted through a
                            // recursive call.
                            var completion = MarkdownParser.GetCompletion(before);
                            if (completion.Length > 0)
                            {
                                autoCompleted = true;
                                if (before.Length == completion.Length && after.Length == 0 && !MarkdownParser.IsPartialMatch(completion))
                                {
                                    DeleteText(cellStart, completion.Length, source, context, out _);
                                    return cellStart;
                                }
                                else
                                    return ReplaceText(position, text + completion, source, context, out _, out _, true, false);
                            }
                        }
                    }
                }
                // NotifyEdit and NotifyEditComplete bracket the edit only for local and remote
                // sources.
                if (source == EditSource.Local || source == EditSource.Remote)
                {
                    NotifyEdit(context, DecodeString("¢\u009C\u008Adz{Bx\\_{W4\"<;=\u000F", ""), false);
                }
                StopGrayOutTimer();

                // Only the first piece stays in the current line; the remaining pieces become new
                // lines after it.
                SetLineText(position.Line, newLines[0]); // Store the title line ASAP after we take modification responsibility

                // The edit record stores the inserted text length at the original position.
                _x__xx_xx__xxx_xx_xxxx_.Apply(EditRecord.CreateInsert(position, text.Length, context), source);

                // The Insert event is raised before InsertLine runs, and the folding event after.
                if (newLines.Length > 1)
                {
                    // Multiple lines inserted into one
                    RaiseLinesInserted(position.Line + 1, newLines.Length - 1, source, context);
                    for (int i = 1; i < newLines.Length; i++)
                    {
                        InsertLine(position.Line + i, newLines[i]);
                    }

                    RaiseFoldingChanged(position.Line + 1, newLines.Length - 1, source, context);
                }

                // Sums the stored lengths plus one per newline, so delta is the change in
                // characters; e.g. "abcd" becoming "abX" and "Ycd" gives 3+3+1-4 = 3.
                var totalLength = 0;
                for (int i = 0; i < newLines.Length; i++)
                {
                    totalLength += GetLineText(position.Line + i).Length;
                }

                totalLength += newLines.Length - 1;
                var delta = totalLength - oldText.Length;

                _x_____x___xxx_x_xxx_x__?.Invoke(this, TextChangedEventArgs.Create(position, delta));

                // Each RenderBlock returns its block's last line, so lines already covered by a
                // block are skipped and the loop stops after the last inserted line.
                var line = RenderBlock(position.Line, source, context) + 1;
                while (line < position.Line + newLines.Length)
                {
                    line = RenderBlock(line, source, context) + 1;
                }

                ReprocessTables(source, context);
                if (source == EditSource.Local || source == EditSource.Remote)
                {
                    NotifyEditComplete(context, DecodeString("\u0013\u000F\u001B\n\u0004\tÐîêíéÉÚÐÎ\u00AD«½", "ç¦äæÒ8\u007F¨§·\u0083ê;d"));
                }

                // The delta is measured again after rendering and ReprocessTables, and this second
                // value drives OnTextChanged and the returned caret.
                totalLength = 0;
                for (int i = 0; i < newLines.Length; i++)
                {
                    totalLength += GetLineText(position.Line + i).Length;
                }

                totalLength += newLines.Length - 1;
                delta = totalLength - oldText.Length;

                OnTextChanged(TextChangedEventArgs.Create(position, delta));

                return OffsetPosition(position, delta, true);
            }
        }

        /// <summary>
        /// Returns index adjusted for replacing with longer or shorter length text
        /// </summary>
        public TextPosition OffsetPosition(TextPosition position, int offset, bool resolvePlaceholders = true)
        {
            // A positive offset walks forward line by line and a negative one backward; each line
            // break counts as one character.
            if (offset == 0) return position;
            var line = position.Line;
            var column = position.Column;
            var remaining = offset;
            if (offset > 0)
            {
                string lineText;
                do
                {
                    lineText = resolvePlaceholders
                       ? ResolveLineText(GetLineText(line), line)
                       : GetLineText(line);
                    var available = lineText.Length - column;
                    if (available >= remaining)
                    {
                        return new TextPosition(line, column + remaining);
                    }
                    else
                    {
                        // Consumes the rest of the line plus its newline, then continues at column
                        // 0 of the next line.
                        remaining -= (available + 1); // Includes advancing past the newline at end of line
                        line++;
                        column = 0;
                    }
                } while (line < _xx___xx___xx_xx_x___xx);
                // Running past the last line clamps to the end of the last line visited.
                return new TextPosition(line - 1, lineText.Length);
            }
            else
            {
                remaining = -remaining;
                while (true)
                {
                    int available = column;

                    if (available >= remaining)
                    {
                        return new TextPosition(line, column - remaining);
                    }
                    else
                    {
                        remaining -= (available + 1); // Includes advancing past the newline at end of line
                        line--;
                        if (line < 0)
                        {
                            return __xxxx____xxxxxx__xxx_;
                        }
                        column = (resolvePlaceholders
                            ? ResolveLineText(GetLineText(line), line)
                            : GetLineText(line)).Length;
                    }
                }
            }
        }


        /// <summary>
        /// A line whose stored text equals the field __x__x__xx__xx_x__xxx___ is replaced by its
        /// placeholder text, looked up by line id and index; any other text comes back unchanged.
        /// OffsetPosition measures this resolved text when resolvePlaceholders is true.
        /// </summary>
        public string ResolveLineText(string text, int lineIndex)
        {
            if (text == __x__x__xx__xx_x__xxx___)
            {
                return GetPlaceholderText(GetLineId(lineIndex), lineIndex);
            }
            return text;
        }
    }


}
