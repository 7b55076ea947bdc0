/*
 * Implements line-level editing for the markdown document. ReplaceText and its variants splice
 * typed or pasted text into the stored lines, carry line prefixes and table rows forward when a
 * line break is typed, and raise insert, change and shift events. After an edit, UpdateBlockTokens
 * walks each touched block and raises a per-line event. Heading edits arm a shared 500 ms timer;
 * its handler, under timerLock, refreshes the lines of blockMarkers entries of one kind once and
 * then detaches itself. OffsetPosition turns a character delta back into a line and column, and
 * __xxx_xx_xx_xx_xxx____ assembles a line with its less-indented ancestors and, optionally, its
 * more-indented children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
    // A class to represent a document in the markdown editor.
    public partial class _xx_xx_x_x__x__xx_xx_xx
    {
        public string __xxx_xx_xx_xx_xxx____x(int lineIndex, int indent, bool includeChildren, bool markLines)
        {
            Guid blockId = GetLineBlock(lineIndex);
            List<string> ancestors = new();
            int line = lineIndex;
            // The value read from the line's block record acts as a floor: the upward walk below
            // stops once the indent level reached is at or below it.
            int blockStart = _xx__x_xxxx_____xx_x_xx[blockId]._xx__xxxx_x_xxxxxx_x_xx_;
            int level = GetIndentLevel(line);
            while (line >= 0)
            {
                string text = GetLineText(line);
                // The starting line is always kept; other lines are kept only when the parser
                // classifies them as neither Normal nor HR, though skipped lines still lower the
                // level used for the next step.
                bool include = line == lineIndex;
                if (!include)
                {
                    include = MarkdownLineParser.ParseLineType(text, IsTableLine(line), out _, out _, out _, out _, null) switch
                    {
                        LineType.Normal or LineType.HR => false,
                        _ => true
                    };
                }
                if (include)
                {
                    ancestors.Add(text);
                }
                line--;
                // Scans upward for the nearest line with a strictly lower indent level; if none
                // exists, line ends at -1 and the outer loop stops.
                for (; line >= 0; line--)
                {
                    int parentLevel = GetIndentLevel(line);
                    if (parentLevel < level)
                    {
                        level = parentLevel;
                        break;
                    }
                }
                if (level <= blockStart)
                {
                    break;
                }
            }
            StringBuilder builder = new();
            // ancestors was filled from the line upward, so iterating backwards emits the
            // outermost entry first. With indent 0 and two entries, the outer one gets no tab, the
            // starting line gets one, and indent ends at 2 for the child section.
            for (int i = (ancestors.Count - 1); i >= 0; i--)
            {
                string body = MarkdownLineParser._xxxx__xxxx_xx_xxxxx___x(ancestors[i], out LineType kind, out string prefix);
                // Fence, table and code lines keep the prefix returned by the parser; every other
                // kind gets the fixed string from __xx_xx_x__xxx_x_xxx___ instead of its own
                // prefix.
                builder.Append(new string('\t', indent++) + (kind switch
                {
                    LineType.Fence or LineType.Table or LineType.Code => prefix,
                    _ => __xx_xx_x__xxx_x_xxx___("\u0017d", ""),
                }));
                // The trimmed body is wrapped between two fixed strings when that entry is a code
                // line or when lineIndex itself is a code line, so a code line at lineIndex wraps
                // every ancestor too.
                if (kind == LineType.Code || IsCodeLine(lineIndex))
                {
                    builder.Append(__xx_xx_x__xxx_x_xxx___("\u0097", "3Ôè\u0007ü@¿â\u001C\u009A\"º\u000C") + body.Trim() + __xx_xx_x__xxx_x_xxx___("ñ", "\u0007(¯²ð"));
                }
                else
                {
                    builder.Append(body);
                }
                if (markLines)
                {
                    builder.Append('\uF402');
                }
                // The separator goes only between entries, not after the last one.
                if (i > 0)
                {
                    builder.Append(__xx_xx_x__xxx_x_xxx___("T", ""));
                }
            }
            if (includeChildren)
            {
                // Children are the lines after lineIndex whose indent level is strictly greater
                // than its own; the scan stops at the first line at or below that level, or at a
                // record of kind __x_x_xx___________xxx__.
                int baseLevel = GetIndentLevel(lineIndex);
                line = lineIndex + 1;
                // lastBlank starts true, so blank lines directly after lineIndex are dropped, and
                // later runs of blank lines collapse to a single one.
                bool lastBlank = true;
                bool first = true;
                bool anyAppended = false;
                for (; line < LineCount; line++)
                {
                    if (_xx_x_x_x__xxx____x__xx_[line].Kind == LineRecordKind.__x_x_xx___________xxx__)
                    {
                        break;
                    }
                    level = GetIndentLevel(line);
                    if (level <= baseLevel)
                    {
                        break;
                    }
                    string childText = GetLineText(line);
                    bool isBlank = childText.Trim().Length == 0;
                    if (!isBlank || !lastBlank)
                    {
                        builder.Append(__xx_xx_x__xxx_x_xxx___("S", "¢0\u009Fæ%Â\rA:"));
                        // Only before the first child do the _x__x_x__xxxx_x__xxxx__x text, an
                        // optional marker and another fixed string open the child section.
                        if (first)
                        {
                            first = false;
                            builder.Append(_x__x_x__xxxx_x__xxxx__x);
                            if (markLines)
                            {
                                builder.Append('\uF402');
                            }
                            builder.Append(__xx_xx_x__xxx_x_xxx___("A", ""));
                        }
                        // indent now equals the starting indent plus the number of ancestor
                        // entries, so each child gets one more repetition than the tab count of
                        // the last ancestor line.
                        for (int k = 0; k < indent; k++)
                        {
                            builder.Append(__xx_xx_x__xxx_x_xxx___("/8", "@\u0085ôV¯,áøyG±éã}"));
                        }
                        builder.Append(childText);
                        if (isBlank)
                        {
                            builder.Append(_x__x_x__xxxx_x__xxxx__x);
                            lastBlank = true;
                        }
                        else
                        {
                            lastBlank = false;
                        }
                        if (markLines)
                        {
                            builder.Append('\uF402');
                        }
                        anyAppended = true;
                    }
                }
                // If the section ended on a non-blank child, a closing string and
                // _x__x_x__xxxx_x__xxxx__x are added; a trailing blank line already carried
                // _x__x_x__xxxx_x__xxxx__x.
                if (anyAppended && !lastBlank)
                {
                    builder.Append(__xx_xx_x__xxx_x_xxx___("\u0018", "*éf\u0097ñí:\"Æ"));
                    builder.Append(_x__x_x__xxxx_x__xxxx__x);
                    if (markLines)
                    {
                        builder.Append('\uF402');
                    }
                }
            }
            return builder.ToString();
        }

        // Update the given token Id.
        private int UpdateBlockTokens(int line, EditSource source, SelectionStateSnapshot context)
        {
            // Flags the whole block containing the line as changed before its lines are reported.
            _xx__x_xxxx_____xx_x_xx[GetLineBlock(line)].IsChanged = true;

            GetBlockLineRange(line,
              out int lowLimit, out int hiLimit);

            // Raises one event per line of the block, lowLimit through hiLimit inclusive, flagging
            // the line that was edited and the block's last line.
            for (int baseId = lowLimit; baseId <= hiLimit; baseId++)
            {
                _____x_x__x_xxx_x__xx_?.Invoke(this,
                         new(LineChangeKind._xxx_x___x__xx_____xx_x, baseId, 1,
                             baseId == line,
                             baseId == hiLimit, source, context));
            }

            // Edits to a heading line schedule a delayed refresh through the shared timer instead
            // of refreshing marker lines here.
            if (MarkdownLineParser.IsHeading(GetLineText(line)))
            {
                EnsureTimerStarted();
            }
            // Returning the block's last line lets ReplaceTextCore resume after this block, so
            // each block is processed once per edit.
            return hiLimit;
        }
        /// <summary>
        /// Creates the 500 ms timer only on first use and leaves it running; later calls just
        /// reattach the handler after OnUpdateTimerElapsed has detached it, and isTimerSubscribed
        /// under timerLock keeps it to one subscription.
        /// </summary>
        private void EnsureTimerStarted()
        {
            lock (timerLock)
            {
                if (updateTimer == null)
                {
                    updateTimer = new Timer(500);
                    updateTimer.Start();
                }
                if (!isTimerSubscribed)
                {
                    updateTimer.Elapsed += OnUpdateTimerElapsed;
                    isTimerSubscribed = true;
                }
            }
        }

        // Fire updaters. Lock for duration of execution to protect against detatchment.
        private void OnUpdateTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // With no SynchronizingObject set, System.Timers.Timer raises Elapsed on a thread-pool
            // thread, so this lock is what orders the handler against EnsureTimerStarted.
            lock (timerLock)
            {
                if (isTimerSubscribed)
                {
                    // Iterates a snapshot list, so the loop is unaffected if blockMarkers changes
                    // during the RefreshLine calls; only entries of kind __x_xx_x____xxx_xx____x
                    // are refreshed.
                    foreach (var tokenizer in blockMarkers.ToList())
                        if (tokenizer.Kind == _xx_xx_x_x__x__xx_xx_xx.UpdateItemKind.__x_xx_x____xxx_xx____x)
                        {
                            RefreshLine(tokenizer.Line, EditSource.__xxx__x_x__xxxx_xxxxxx, null);
                        }
                    isTimerSubscribed = false;
                }
                // The handler detaches itself after every tick, so a burst of heading edits yields
                // one refresh pass; the timer keeps ticking with no handler until
                // EnsureTimerStarted subscribes again.
                updateTimer.Elapsed -= OnUpdateTimerElapsed;
            }
        }

        public void RefreshLine(int line, EditSource source, SelectionStateSnapshot context)
        {
            // Only the upper bound is checked; the event covers a single line.
            if (line < LineCount)
            {
                _xx_x_xx___xx_xxx_xxxxxx?.Invoke(this, new(LineChangeKind._xxxx__x_xx___x_x__x__xx, line, 1, false, true, source, context));
            }
        }

        private void RaiseLinesInserting(int start, int count, EditSource source, SelectionStateSnapshot context)
        {
            LinesInserting?.Invoke(this, new(LineChangeKind._xxxxxx_x_____xxx___xx__, start, count, true, true, source, context));
        }

        private void RaiseLinesInserted(int start, int count, EditSource source, SelectionStateSnapshot context)
        {
            // Unlike RaiseLinesInserting, this also flags the block at start as changed.
            _xx__x_xxxx_____xx_x_xx[GetLineBlock(start)].IsChanged = true;

            LinesInserted?.Invoke(this, new(LineChangeKind._xxxxxx_x_____xxx___xx__, start, count, true, true, source, context));
        }

        //
        // The plain caret change
        //
        public ____xxx_xx__x_x__xxx____ ReplaceText(____xxx_xx__x_x__xxx____ position,
                      string text, SelectionStateSnapshot context,
                      out bool changed, out bool handled,
                      bool force = false)
        {
            // Forwards with recursive fixed to false, so the caret-source line-break handling in
            // ReplaceTextCore may run.
            return ReplaceText(position, text,
                       EditSource.__x__x_______x__x____xx, context,
                       out changed, out handled, false,
                       force);
        }

        //
        // A change to the paragraph text
        //
        public ____xxx_xx__x_x__xxx____ ReplaceParagraphText(____xxx_xx__x_x__xxx____ position,
                            string text, SelectionStateSnapshot context,
                            out bool changed, out bool handled,
                            bool force = false)
        {
            // Same path as ReplaceText but tagged with the paragraph source, which ReplaceTextCore
            // brackets with OpenGroup and CloseGroup but excludes from prefix and table-row
            // handling.
            return ReplaceText(position, text,
                       EditSource._xxx_x_x_xx__x_x__, context,
                       out changed, out handled, false, force);
        }

        //
        // (Typically) large changes which are outside the editing zone,
        // but shouldn't trigger a reparse (e.g. marking a list item)
        //
        public ____xxx_xx__x_x__xxx____ ReplaceTextOutOfBand(____xxx_xx__x_x__xxx____ position,
                          string text, SelectionStateSnapshot context,
                          out bool changed, out bool handled)
        {
            // Passes outOfBand and force as true: the contents-line check is skipped and the text
            // keeps the characters RemoveMarkers would strip; its source also bypasses grouping
            // and line-break handling.
            return ReplaceTextCore(position, text, true, true,
                       EditSource.__xxxxx__xx__x__x_____x, context,
                       out changed, out handled);
        }

        internal ____xxx_xx__x_x__xxx____ ReplaceText(____xxx_xx__x_x__xxx____ position,
                                string text, EditSource source, SelectionStateSnapshot context,
                                out bool changed, out bool handled, bool recursive = false, bool force = false)
        {
            // outOfBand is always false here, so inserted text goes through
            // MarkdownMarkerCharacters.RemoveMarkers.
            return ReplaceTextCore(position, text, false, force, source, context,
                       out changed, out handled, recursive);
        }

        private ____xxx_xx__x_x__xxx____ ReplaceTextCore(____xxx_xx__x_x__xxx____ position, string text, bool outOfBand, bool force, EditSource source, SelectionStateSnapshot context, out bool changed, out bool handled, bool recursive = false)
        {
            // Respond to a change, either from the foreground or from the background.
            lock (SyncRoot)
            {
                handled = false;
                // Changed to no text at all
                if (text.Length == 0 || !force && IsInContentsLine(position, true, false))
                {
                    changed = false;
                    return position;
                }
                // Turn carriage returns into newlines.
                text = text.Replace("\r\n", "\n").Replace('\r', '\n');
                // Table rows must stay on one line, so line breaks become spaces here and one
                // particular text is rejected outright.
                if (IsInTableLine(position))
                {
                    if (text == __xx_xx_x__xxx_x_xxx___("h", "d©N\u0006>\u009B5v]E"))
                    {
                        changed = false;
                        return position;
                    }
                    text = text.Replace('\n', ' ');
                }
                // This is an actual change.
                changed = true;

                if (!outOfBand)  // If out of band mode
                {
                    text = MarkdownMarkerCharacters.RemoveMarkers(text);
                }
                string lineText = GetLineText(position.Line);
                // Splices the text in at position.Column, which must lie within 0..lineText.Length
                // or the range slicing throws; an empty line simply takes the text.
                string newText = string.IsNullOrEmpty(lineText) ? text
                                          : lineText[..position.Column] + text + lineText[position.Column..];
                // Break into paragraphs (typically only one)
                string[] lines = newText.Split(new[] { '\n' }, StringSplitOptions.None);

                int newLength; int delta;
                if (source == EditSource.__x__x_______x__x____xx)
                {
                    // Runs only for caret edits inserting one of two particular texts, when
                    // __x_____xxxxxxx__x__x__ is set and the call isn't recursive; the calls below
                    // pass recursive true so they don't re-enter here.
                    if ((text == __xx_xx_x__xxx_x_xxx___("\u0015", "") || text == MarkdownLineParser.__x__x_x___xxxx__x___x_) && __x_____xxxxxxx__x__x__ && !recursive)
                    {
                        string before;
                        string after;
                        ____xxx_xx__x_x__xxx____ cellStart;
                        if (MarkdownLineParser.IsTableRow(lineText, out int pipeCount) || MarkdownLineParser.IsTableRow(newText, out _))
                        {
                            // rowEnd is where row content ends: the index of the last occurrence
                            // of the trailing block label, or the full length when there is none.
                            int rowEnd = lineText.Length;
                            MarkdownBlockLabel marker = MarkdownLineParser._x__x__x__xxxxx___xx_x_x(lineText, out _, out _);
                            if (marker != null)
                                rowEnd = lineText.Remove(lineText.LastIndexOf(marker.ToString())).Length;
                            // At the row end, a row of pipeCount - 1 pipes is inserted after the
                            // label by a recursive call. But if the line already is such an empty
                            // row and follows a table line, it is deleted and the caret goes to
                            // its start.
                            if (position.Column == rowEnd)
                            {
                                ____xxx_xx__x_x__xxx____ target = position;
                                if (marker != null)
                                    target = new ____xxx_xx__x_x__xxx____(position.Line, position.Column + marker.ToString().Length);
                                string emptyRow = new string('|', pipeCount - 1);
                                if (lineText != emptyRow || !IsTableLine(position.Line - 1))
                                {
                                    return ReplaceText(target, text + emptyRow, source, context, out _, out _, true, false);
                                }
                                ____xxx_xx__x_x__xxx____ lineStart = new(position.Line, 0);
                                DeleteText(lineStart, emptyRow.Length, context, out _);
                                return lineStart;
                            }
                            if (position.Column == 0)
                            {
                                before = null;
                                after = null;
                                cellStart = ____xxx_xx__x_x__xxx____.None;
                            }
                            else
                            {
                                // Cell bounds come from the text ___xxxxxx_____x__xx____x returns:
                                // the last '|' before the caret and the next '|' at or after it,
                                // narrowed to any __x__x_x___xxxx__x___x_ inside the cell. before
                                // and after then hold the cell text on each side of the caret.
                                string plainLine = MarkdownLineParser.___xxxxxx_____x__xx____x(lineText);
                                int cellFrom = plainLine.LastIndexOf('|', position.Column - 1);
                                int cellTo = plainLine.IndexOf('|', position.Column);
                                if (cellFrom != -1 && cellTo != -1 && cellFrom < position.Column)
                                {
                                    cellFrom++;
                                    int breakBefore = plainLine.LastIndexOf(MarkdownLineParser.__x__x_x___xxxx__x___x_, position.Column);
                                    if (breakBefore != -1)
                                    {
                                        breakBefore += MarkdownLineParser.__x__x_x___xxxx__x___x_.Length;
                                    }

                                    if (breakBefore > cellFrom)
                                    {
                                        cellFrom = breakBefore;
                                    }

                                    int breakAfter = plainLine.IndexOf(MarkdownLineParser.__x__x_x___xxxx__x___x_, position.Column);
                                    if (breakAfter != -1 && breakAfter < cellTo)
                                    {
                                        cellTo = breakAfter;
                                    }

                                    before = lineText[cellFrom..position.Column];
                                    after = lineText[position.Column..cellTo];
                                    cellStart = new(position.Line, cellFrom);
                                }
                                else
                                {
                                    before = null;
                                    after = null;
                                    cellStart = ____xxx_xx__x_x__xxx____.None;
                                }
                            }
                        }
                        else
                        {
                            // Outside a table, before is the text up to the break and after the
                            // text following it; cellStart is set only if the inserted text split
                            // the line.
                            before = lines[0];
                            after = lines.Length > 1 ? lines[1] : null;
                            cellStart = lines.Length > 1 ? new(position.Line, 0) : ____xxx_xx__x_x__xxx____.None;
                        }
                        if (cellStart != ____xxx_xx__x_x__xxx____.None)
                        {
                            // If GetLinePrefix returns a non-empty prefix for before, the edit is
                            // handled. A line holding only that prefix, with nothing after the
                            // caret, has the prefix deleted unless _x__xx_x___xx__x_xxxx_xx
                            // returns true for it; otherwise the text is reinserted with the
                            // prefix appended so the new line repeats it.
                            string prefix = MarkdownLineParser.GetLinePrefix(before);
                            if (prefix.Length > 0)
                            {
                                handled = true;
                                if (before.Length == prefix.Length && after.Length == 0 && !MarkdownLineParser._x__xx_x___xx__x_xxxx_xx(prefix))
                                {
                                    DeleteText(cellStart, prefix.Length, source, context, out _);
                                    return cellStart;
                                }
                                return ReplaceText(position, text + prefix, source, context, out _, out _, true, false);
                            }
                        }
                    }
                }
                // Caret and paragraph edits are bracketed by OpenGroup and CloseGroup so their
                // line updates and events fall into one group.
                if (source == EditSource.__x__x_______x__x____xx || source == EditSource._xxx_x_x_xx__x_x__)
                {
                    OpenGroup(context, __xx_xx_x__xxx_x_xxx___(":\u0014òíýâÉÁÓÆð®³«§²\u0082\u0086", "\u000Eì'Q\u0003+"), false);
                }
                _x_x_xxxxxxxxxx___x_x_x();
                // The first resulting line replaces the edited line, and the tracker records an
                // insert of text.Length characters at position; further lines are inserted below
                // between the inserting and inserted events.
                SetLineText(position.Line, lines[0]);
                changeTracker.Add(EditRecord.CreateInsert(position, text.Length, context), source);
                if (lines.Length > 1)
                {
                    RaiseLinesInserting(position.Line + 1, lines.Length - 1, source, context);
                    for (int i = 1; i < lines.Length; i++)
                    {
                        InsertLine(position.Line + i, lines[i]);
                    }
                    RaiseLinesInserted(position.Line + 1, lines.Length - 1, source, context);
                }
                // newLength counts each resulting line plus one per line break; for the "aX"/"Ybc"
                // example it is 2 + 3 + 1 = 6, so delta is 6 - 3 = 3, the inserted length.
                newLength = 0;
                for (int i = 0; i < lines.Length; i++)
                {
                    newLength += GetLineText(position.Line + i).Length;
                }
                newLength += lines.Length - 1;
                delta = newLength - lineText.Length;
                TextChanged?.Invoke(this, TextRangeChangeEventArgs.CreateShift(position, delta));
                // Each UpdateBlockTokens call returns the last line of its block, so the loop
                // resumes just after that block and stops past the last inserted line, updating
                // every touched block once.
                for (int next = (UpdateBlockTokens(position.Line, source, context) + 1);
                     next < position.Line + lines.Length;
                     next = (UpdateBlockTokens(next, source, context) + 1)) ;

                __x___x__xx_xx__xxxxxx__(source, context);

                if (source == EditSource.__x__x_______x__x____xx || source == EditSource._xxx_x_x_xx__x_x__)
                {
                    CloseGroup(context, __xx_xx_x__xxx_x_xxx___("»\u0097rm}bIASFp.3+'2\u0002\u0006", "uB\u0098¢«NûÔJ#×"));
                }

                // Lengths are measured again after the calls above, so the shift passed to
                // _______x_xx_x_x_xx_x__x_ and the returned caret reflect the lines as they now
                // stand.
                newLength = 0;
                for (int i = 0; i < lines.Length; i++)
                {
                    newLength += GetLineText(position.Line + i).Length;
                }
                newLength += lines.Length - 1;
                delta = newLength - lineText.Length;
                _______x_xx_x_x_xx_x__x_(TextRangeChangeEventArgs.CreateShift(position, delta));

                return OffsetPosition(position, delta, true);
            }
        }

        /// <summary>
        /// Moves a position by offset characters, counting each line break as one; with
        /// useDisplayText, placeholder lines are measured by the text ResolveLineText gives them.
        /// </summary>
        public ____xxx_xx__x_x__xxx____ OffsetPosition(____xxx_xx__x_x__xxx____ position, int offset, bool useDisplayText = true)
        {
            // Move the LineStart by (- back, + forwards)
            if (offset == 0)
            {
                return position;
            }
            int line = position.Line;
            int column = position.Column;
            int remaining = offset;
            if (offset > 0)
            {
                string lineText;
                do
                {
                    lineText = useDisplayText ? ResolveLineText(GetLineText(line), line) : GetLineText(line);
                    int available = lineText.Length - column;
                    // Example: lines "ab" and "cde", position (0,1), offset 3: one character is
                    // available, so remaining becomes 3 - 2 = 1 at (1,0), giving (1,1).
                    if (available >= remaining)
                    {
                        return new(line, column + remaining);
                    }
                    remaining -= available + 1;
                    line++;
                    column = 0;
                }
                while (line < LineCount);
                // Running past the last line clamps to the end of the last line.
                return new(line - 1, lineText.Length);
            }
            else
            {
                // go backwards
                remaining = -remaining;
                while (true)
                {
                    int available = column;
                    if (available >= remaining)
                        return new(line, column - remaining);
                    remaining -= available + 1;
                    line--;
                    // Moving before the first line returns DocumentStart.
                    if (line < 0)
                        return DocumentStart; // Just home.
                    string previousText = useDisplayText ? ResolveLineText(GetLineText(line), line) : GetLineText(line);

                    column = previousText.Length; // start at the end of the string
                }
            }
        }

        /// <summary>
        /// Lines whose stored text equals __xxx_x___x_xx__xx_x__x_ are shown as their block's
        /// placeholder text; any other text is returned unchanged.
        /// </summary>
        public string ResolveLineText(string text, int line)
        {
            if (text == __xxx_x___x_xx__xx_x__x_)
            {
                return GetPlaceholderText(GetLineBlock(line), line);
            }
            return text;
        }
    }
}
