/*
 * Part of the _xxxxx_x_x_x_xxx_____xx_ control, which edits a line-based document. This part
 * builds a text excerpt of a line with its outline ancestors and, if asked, its nested children.
 * It inserts text at a position and turns a position plus a character offset into a new position.
 * Insertion runs under the __xx________x_xxx_xx_x__ lock, normalises line breaks, splices the text
 * into the current line and may first hand off to table-row or cell completion through recursive
 * calls. It then writes the lines, raises the insert and change events and returns the caret moved
 * by the length delta. Lines refreshed through _x_x__xx__x_x__xx_x__x__ can start a 500 ms timer
 * that later re-notifies matching entries once and then unsubscribes.
 */
using _xxx_xxxxxx_xx__x_x___x;
using Ixlerio._xxxxxxxxx_x_x_x___x_x_;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Text;
using Ixlerio._x___xxxxxxxxxx_x__xx_x___;
using _xx_xx_xx__x_x_x_x___x___x.fontawesome;
using Ixlerio.Data;
using Timer = System.Timers.Timer;
namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{
    // 表示一个控件
    public partial class _xxxxx_x_x_x_xxx_____xx_
    {
        public String _xx__x___xxx__x_x_xx_x_x(int lineIndex, int indent, bool includeChildren, bool appendMarker)
        {
            Guid blockId = this._x_xxx_x_xxxx_x__xxx__(lineIndex);
            List<String> lines = new List<string>();

            int line = lineIndex;
            // The block's own minimum level bounds the climb, so ancestors outside the block are
            // never collected.
            int minLevel = ___xxxx_xxx_xxx__x___x_x[blockId]._x_xxx___xxxxxxx__x___xx;
            int level = this.__x_x__xxx______xxxx____(line);
            while (line >= 0)
            {
                string text = _xxx_xxxxxxxxxx_xxxxxx_x(line);
                // The requested line is always kept whatever its kind; only ancestors are filtered
                // by kind.
                bool keep = line == lineIndex;
                if (!keep)
                {
                    _xx_____xxxx____xxxxx___ kind;
                    _x_xx___x_xxxxx__x_x_x_ info;
                    int value1, value2, value3;
                    kind = _____x_x__xx_x__xxx_xx__.__x___xxx__xx__x___x_x(
                      text, this.__xx____xx__xxxx__x___x(line),
                      out info, out value1, out value2, out value3, null);
                    keep = (kind != _xx_____xxxx____xxxxx___.Normal && kind != _xx_____xxxx____xxxxx___.HR);
                }
                if (keep)
                {
                    lines.Add(text);
                }

                line--;
                // Scans upward for the nearest line with a strictly smaller level, which is the
                // next ancestor. If none is found, line ends at -1 and the outer while exits.
                for (; line >= 0; line--)
                {
                    int lineLevel = this.__x_x__xxx______xxxx____(line);
                    if (lineLevel < level)
                    {
                        level = lineLevel;
                        break;
                    }
                }
                if (level <= minLevel)
                    break;
            }

            StringBuilder result = new StringBuilder();
            // lines was filled bottom-up, so reading it backwards puts the outermost ancestor
            // first. For example, with indent 0 and two collected lines, the ancestor gets no tab
            // and the start line gets one tab.
            for (int i = lines.Count - 1; i >= 0; i--)
            {
                string content = _____x_x__xx_x__xxx_xx__.___xx_x____x_x_xx___(lines[i], out _xx_____xxxx____xxxxx___ kind, out String prefix);
                string lead;
                switch (kind)
                {
                    // Table rows, table block lines and table cells keep their own parsed prefix.
                    // Every other kind gets a fixed lead string instead.
                    case _xx_____xxxx____xxxxx___.TBLP:
                    case _xx_____xxxx____xxxxx___.TBLB:
                    case _xx_____xxxx____xxxxx___.TBLCELL:
                        lead = prefix;
                        break;

                    default:
                        lead = _xx_xxx__xxx__xxx_xx___x(">;", "&è\u000Eö`L^öl\u00A0");
                        break;
                }

                // indent is post-incremented, so after this loop it equals the starting indent
                // plus lines.Count. The children below reuse that deeper value.
                result.Append(new string('\t', indent++) + lead);
                // The second test checks lineIndex, not the line being emitted. If it holds, every
                // collected line is wrapped this way, not just the start line.
                if (kind == _xx_____xxxx____xxxxx___.Code || _xxxx_x_____x_x__xxxxxx(lineIndex))
                {
                    result.Append(_xx_xxx__xxx__xxx_xx___x("O", "") + content.Trim() + _xx_xxx__xxx__xxx_xx___x("v", "\u007F&$L¼\u0010$"));
                }
                else
                {
                    result.Append(content);
                }

                if (appendMarker)
                {
                    result.Append('\uf402');
                }

                // The separator goes only between lines, never after the last one.
                if (i > 0)
                {
                    result.Append(_xx_xxx__xxx__xxx_xx___x("\u0085", ",å\u009EÞ\u0097"));
                }
            }

            if (includeChildren)
            {
                int parentLevel = this.__x_x__xxx______xxxx____(lineIndex);
                line = lineIndex + 1;
                bool lastBlank = true, first = true, appended = false;
                // Children are the following lines whose level is deeper than the start line. The
                // scan ends at the first line that is not deeper, or at a line whose
                // _xxxx_xx__xx__x_x____x has the stopping enum value.
                for (; line < _xxxx____xxxxxxx___xx; line++)
                {
                    if (_xxx_____xx_xx_x_x_x__xx[line]._xxxx_xx__xx__x_x____x == _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx._xxx___xxxx__xxx_xx_x_x_)
                        break;

                    level = this.__x_x__xxx______xxxx____(line);
                    if (level <= parentLevel)
                        break;

                    string childText = _xxx_xxxxxxxxxx_xxxxxx_x(line);
                    bool blank = childText.Trim().Length == 0;
                    // lastBlank starts true, so leading blank children are skipped, and a blank
                    // line directly after another blank is dropped.
                    if (!blank || !lastBlank)
                    {
                        result.Append(_xx_xxx__xxx__xxx_xx___x("\r", "aJ=\u001EÃ\u0008:Ñq\u0012Bþ³"));
                        // The first emitted child also closes the header part with
                        // __xxx_xx___x___xxxx_x__x, an optional marker and an opening string, so
                        // this only happens when some child is actually emitted.
                        if (first)
                        {
                            first = false;
                            result.Append(__xxx_xx___x___xxxx_x__x);
                            if (appendMarker)
                                result.Append('\uf402');
                            result.Append(_xx_xxx__xxx__xxx_xx___x("»", ""));
                        }
                        // Children are indented by the already advanced indent, one unit per
                        // collected ancestor line plus the starting indent.
                        for (int j = 0; j < indent; j++)
                            result.Append(_xx_xxx__xxx__xxx_xx___x("ª»", "RÔB+é5EÇ\u001E\u0012"));
                        result.Append(childText);
                        if (blank)
                        {
                            result.Append(__xxx_xx___x___xxxx_x__x);
                            lastBlank = true;
                        }
                        else
                            lastBlank = false;

                        if (appendMarker)
                            result.Append('\uf402');
                        appended = true;
                    }
                }
                // If the last emitted child was blank it already ended with
                // __xxx_xx___x___xxxx_x__x, so the closing sequence is added only after a
                // non-blank child.
                if (appended && !lastBlank)
                {
                    result.Append(_xx_xxx__xxx__xxx_xx___x("o", "1«Ö±\u0082Úgª"));
                    result.Append(__xxx_xx___x___xxxx_x__x);
                    if (appendMarker)
                        result.Append('\uf402');
                }
            }


            return result.ToString();
        }

        /// <summary>
        /// Marks the block holding lineIndex and raises one per-line event for every line of the
        /// range that __x_xx__x_xx__x__x_xx reports around it. Each event flags whether the line is
        /// lineIndex and whether it is the range's last line. Returns that last line, so callers
        /// can skip past the whole range.
        /// </summary>
        private int _x_x__xx__x_x__xx_x__x__(int lineIndex, __xx_xx_xx__xx_x_xxxx_x mode, __xx_x___x____xx__x__xx context)
        {
            ___xxxx_xxx_xxx__x___x_x[this._x_xxx_x_xxxx_x__xxx__(lineIndex)]._x___xxxxx__xxxx__x_x_ = true;
            int first, last;
            this.__x_xx__x_xx__x__x_xx(lineIndex, out first, out last);

            for (int line = first; line <= last; line++)
            {
                ___xx____x____x_x__xxx_x?.Invoke(this, new _x_xxx_x__x___x___x_(__xxxx_x_x__xx______xx__._x_x_x________x__xxx__x_, line, 1, line == lineIndex, line == last, mode, context));
            }

            // When the parser's predicate matches the text of lineIndex, the delayed
            // re-notification timer is armed.
            if (_____x_x__xx_x__xxx_xx__._xx_xxx__xxx_xx__xxx__xx(_xxx_xxxxxxxxxx_xxxxxx_x(lineIndex)))
                this.__xx_x___xxxxx_xxxx___x();

            return last;
        }

        /// <summary>
        /// The timer is created and started once and then reused. The flag makes sure the Elapsed
        /// handler is attached at most once per pending round, however many refreshes ask for it.
        /// </summary>
        private void __xx_x___xxxxx_xxxx___x()
        {
            lock (this._xxx_xxx_x_x__x__xxxxx__)
            {
                if (_xxxxxx__xx_xxx_x_x___x_ == null)
                {
                    _xxxxxx__xx_xxx_x_x___x_ = new Timer(500);
                    _xxxxxx__xx_xxx_x_x___x_.Start();
                }
                if (!this._x_______xx_x_xx___x_x_x)
                {
                    _xxxxxx__xx_xxx_x_x___x_.Elapsed += this._x_x_x__xx_xx____x_xxxx_;
                    this._x_______xx_x_xx___x_x_x = true;
                }
            }
        }
        /// <summary>
        /// Runs on the System.Timers.Timer callback, so it takes the same lock as the arming
        /// method. It re-notifies entries in the matching state with a null context, clears the
        /// flag and detaches itself. The timer keeps running, but later ticks have no handler until
        /// it is armed again.
        /// </summary>
        private void _x_x_x__xx_xx____x_xxxx_(object sender, ElapsedEventArgs e)
        {
            lock (this._xxx_xxx_x_x__x__xxxxx__)
            {
                if (this._x_______xx_x_xx___x_x_x)
                {
                    foreach (____x___xxxx___xx__xxx__ entry in this._x_____x_xx_x__x______x_)
                    {
                        if (entry.____xx___x________x_xx_ == _xxxxx_x_x_x_xxx_____xx_.______x_x_x_xx_x_x_x_x_x._x___xxxx_xx_xx___xx__x)
                        {
                            this._xxx____xxxx_xxxx_xx___(entry._xx_xxxxx__x_x_xxxx_xx__, __xx_xx_xx__xx_x_xxxx_x._x__xx___xxx_xxxxx_xx___, null);
                        }
                    }
                    this._x_______xx_x_xx___x_x_x = false;
                }
                _xxxxxx__xx_xxx_x_x___x_.Elapsed -= this._x_x_x__xx_xx____x_xxxx_;
            }
        }

        /// <summary>
        /// Indices at or past the line count are ignored silently, so entries referring to removed
        /// lines raise nothing.
        /// </summary>
        public void _xxx____xxxx_xxxx_xx___(int lineIndex, __xx_xx_xx__xx_x_xxxx_x mode, __xx_x___x____xx__x__xx context)
        {
            if (lineIndex < this._xxxx____xxxxxxx___xx)
            {
                this._xxxx__x_xxx____xxx__x__?.Invoke(this, new _x_xxx_x__x___x___x_(__xxxx_x_x__xx______xx__._x__x__x__xxx_xx_xxxx___, lineIndex, 1, false, true, mode, context));
            }
        }
        /// <summary>
        /// Raised before new lines are written; it carries the first new line index and how many
        /// lines follow.
        /// </summary>
        private void _x__x__xxxxxx__xx__xx___(int startLine, int count, __xx_xx_xx__xx_x_xxxx_x mode, __xx_x___x____xx__x__xx context)
        {
            this._____x___xxxx_____xxx__x?.Invoke(this, new _x_xxx_x__x___x___x_(__xxxx_x_x__xx______xx__.__xxxxx__xx_xx_, startLine, count, true, true, mode, context));
        }

        /// <summary>
        /// Raised after the new lines are written. It also marks the block containing startLine, as
        /// the per-line refresh does.
        /// </summary>
        private void _xxx_x__xxxx_xxxx___x(int startLine, int count, __xx_xx_xx__xx_x_xxxx_x mode, __xx_x___x____xx__x__xx context)
        {
            ___xxxx_xxx_xxx__x___x_x[this._x_xxx_x_xxxx_x__xxx__(startLine)]._x___xxxxx__xxxx__x_x_ = true;

            this._____x__x___x___x__xx__x?.Invoke(this, new _x_xxx_x__x___x___x_(__xxxx_x_x__xx______xx__.__xxxxx__xx_xx_, startLine, count, true, true, mode, context));
        }

        /// <summary>
        /// Public entry for typed text: raw is false, so the text is transformed, and completion
        /// stays enabled.
        /// </summary>
        public IxlerioDocPosition __xxx____xx__xxx__xxxxx(IxlerioDocPosition position, String text, __xx_x___x____xx__x__xx context, out bool inserted, out bool completed, bool force = false)
        {
            return this.__xxx____xx__xxx__xxxxx(position, text, __xx_xx_xx__xx_x_xxxx_x.___x_x_x_x__x_x_x_xx_x__, context, out inserted, out completed, false, force);
        }

        /// <summary>
        /// Inserts text verbatim: raw and force are both true, so the text is not transformed and
        /// the position check that can refuse an insert is skipped.
        /// </summary>
        public IxlerioDocPosition __xx___xx_____xxxx_xx___(IxlerioDocPosition position, String text, __xx_x___x____xx__x__xx context, out bool inserted, out bool completed)
        {
            return this.____xxxx_x_x_xx__xx(position, text, true, true, __xx_xx_xx__xx_x_xxxx_x._xxxxx__x_x_x_x____x_x, context, out inserted, out completed, false);
        }

        internal IxlerioDocPosition __xxx____xx__xxx__xxxxx(IxlerioDocPosition position, String text, __xx_xx_xx__xx_x_xxxx_x mode, __xx_x___x____xx__x__xx context, out bool inserted, out bool completed, bool noCompletion = false, bool force = false)
        {
            return this.____xxxx_x_x_xx__xx(position, text, false, force, mode, context, out inserted, out completed, noCompletion);
        }

        /// <summary>
        /// Core insertion. It returns the caret after the insert or the position to use instead,
        /// sets inserted when text was written and sets completed when a completion was applied.
        /// Completion branches call the public overload again with noCompletion true; the Monitor
        /// lock is re-entrant, so this works inside the lock and cannot loop back into completion.
        /// </summary>
        private IxlerioDocPosition ____xxxx_x_x_xx__xx(IxlerioDocPosition position, String text, bool raw, bool force,
                         __xx_xx_xx__xx_x_xxxx_x mode, __xx_x___x____xx__x__xx context, out bool inserted, out bool completed, bool noCompletion = false)
        {
            lock (this.__xx________x_xxx_xx_x__)
            {
                completed = false;
                // Empty text, or a position the predicate rejects when force is false, leaves the
                // document untouched and returns the position unchanged.
                if (text.Length == 0 || (!force && this.__xxx_xxx_xx_xxx___xx(position, true, false)))
                {
                    inserted = false;
                    return position;
                }

                // Every line-break form is reduced to '\n', so the single Split below sees every
                // break.
                text = text.Replace("\r\n", "\n").Replace('\r', '\n');

                if (this._xx__x_x___x_x_x__xxx_xx(position))
                {
                    if (text == _xx_xxx__xxx__xxx_xx___x("ø", "\u0006EÊÜàPÑ"))
                    {
                        inserted = false;
                        return position;
                    }

                    // 多行模式下，应把当编辑行的n换为空格。单行模式下也换了，无影响
                    text = text.Replace('\n', ' ');
                }

                inserted = true;
                if (!raw)
                {
                    text = _x_x_xxxxxx_xxx____xxx_x.____xx__x__x_x__xxx__x__(text);
                }

                string oldLine = this._xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx);
                // An empty old line takes the text as is. Otherwise the text is spliced in at the
                // column, e.g. old "abc", column 1, text "X\nY" gives "aX\nYbc".
                string newLine = string.IsNullOrEmpty(oldLine) ? text :  // 原行为空
                  oldLine.Substring(0, position._____x_x_xx____x____x___) + text + oldLine.Substring(position._____x_x_xx____x____x___);

                String[] newLines = newLine.Split(new char[] { '\n' });

                if (mode == __xx_xx_xx__xx_x_xxxx_x.___x_x_x_x__x_x_x_xx_x__)
                {
                    // Completion is considered only in the typed-input mode, only for one of two
                    // trigger texts, only when __x_xxx___x__x_x_xxx__x is set and only when this
                    // is not already a completion re-entry.
                    if ((text == _xx_xxx__xxx__xxx_xx___x("P", "") || text == _____x_x__xx_x__xxx_xx__._x_x_xxx__x__x__x_x_xxx) && this.__x_xxx___x__x_x_xxx__x
                      && !noCompletion)
                    {
                        string beforeCaret, afterCaret;
                        IxlerioDocPosition cellStart;
                        int columnCount, cellCount, trailingIndex;
                        bool innerInserted, innerCompleted;

                        // Table-row handling applies when either the line before the edit or the
                        // line after it parses as a row. Because of short-circuiting, the second
                        // call runs only when the first returns false.
                        if (_____x_x__xx_x__xxx_xx__.__xxxx________xxx__x__(oldLine, out columnCount) ||
                            _____x_x__xx_x__xxx_xx__.__xxxx________xxx__x__(newLine, out cellCount))
                        {
                            int rowEnd = oldLine.Length;
                            __x_x___x_x_xx_x___x__x trailing = _____x_x__xx_x__xxx_xx__.__x___xx_x_xx__xxx___xx_(oldLine, out cellCount, out trailingIndex);
                            if (trailing != null)
                            {
                                // With a trailing element, the row's content ends where its last
                                // textual occurrence begins, so rowEnd excludes it.
                                rowEnd = oldLine.Remove(oldLine.LastIndexOf(trailing.ToString())).Length;
                            }

                            // Caret at the end of a row: a new empty row is added. For example,
                            // columnCount 4 gives "|||".
                            if (position._____x_x_xx____x____x___ == rowEnd)
                            {
                                IxlerioDocPosition target = position;
                                if (trailing != null)
                                {
                                    target = new IxlerioDocPosition(position.__xxx_x___x____x_xxxx,
                                      position._____x_x_xx____x____x___ + trailing.ToString().Length);
                                }

                                string emptyRow = new string('|', columnCount - 1);
                                // Unless the current line is itself an empty row and the line
                                // above passes __xx____xx__xxxx__x___x, the text plus an empty row
                                // is inserted after any trailing element, with completion
                                // disabled.
                                if (oldLine != emptyRow || !this.__xx____xx__xxxx__x___x(position.__xxx_x___x____x_xxxx - 1))
                                {
                                    return this.__xxx____xx__xxx__xxxxx(target, text + emptyRow, mode, context, out innerInserted, out innerCompleted, true, false);
                                }
                                else
                                {
                                    // Otherwise the empty row's separators are removed from the
                                    // start of the line and the caret is returned at column 0, so
                                    // nothing new is added.
                                    IxlerioDocPosition rowStart = new IxlerioDocPosition(
                                      position.__xxx_x___x____x_xxxx, 0);
                                    this._x_xxxx_xxx_x_xxxxx_xx(rowStart, emptyRow.Length, context, out innerCompleted);
                                    return rowStart;
                                }
                            }

                            if (position._____x_x_xx____x____x___ == 0)
                            {
                                beforeCaret = null;
                                afterCaret = null;
                                cellStart = IxlerioDocPosition._____xx__xx_xxx_xxx_x;
                            }
                            else
                            {
                                String plain = _____x_x__xx_x__xxx_xx__._xx__x_x___x_____xxx___x(oldLine);
                                // Looks for the nearest '|' before the caret and the next '|' at
                                // or after it in the stripped copy of the line. Those indices are
                                // then used directly on oldLine.
                                int cellBegin = plain.LastIndexOf('|', position._____x_x_xx____x____x___ - 1);
                                int cellEnd = plain.IndexOf('|', position._____x_x_xx____x____x___);

                                if (cellBegin != -1 && cellEnd != -1 &&
                                  cellBegin < position._____x_x_xx____x____x___)
                                {
                                    cellBegin++;
                                    // The cell is narrowed further when a separator string lies
                                    // between the bars: the start moves past the last one before
                                    // the caret, and the end moves to the next one after it.
                                    int separatorEnd = plain.LastIndexOf(_____x_x__xx_x__xxx_xx__._x_x_xxx__x__x__x_x_xxx, position._____x_x_xx____x____x___);
                                    if (separatorEnd != -1)
                                        separatorEnd += _____x_x__xx_x__xxx_xx__._x_x_xxx__x__x__x_x_xxx.Length;
                                    if (separatorEnd > cellBegin)
                                        cellBegin = separatorEnd;

                                    int separatorStart = plain.IndexOf(_____x_x__xx_x__xxx_xx__._x_x_xxx__x__x__x_x_xxx, position._____x_x_xx____x____x___);
                                    if (separatorStart != -1 && separatorStart < cellEnd)
                                        cellEnd = separatorStart;

                                    beforeCaret = oldLine.Substring(
                                      cellBegin, position._____x_x_xx____x____x___ - cellBegin);
                                    afterCaret =
                                      oldLine.Substring(position._____x_x_xx____x____x___, cellEnd - position._____x_x_xx____x____x___);
                                    cellStart = new IxlerioDocPosition(position.__xxx_x___x____x_xxxx, cellBegin);
                                }
                                else
                                {
                                    beforeCaret = null;
                                    afterCaret = null;
                                    cellStart = IxlerioDocPosition._____xx__xx_xxx_xxx_x;
                                }
                            }
                        }
                        else
                        {
                            // Outside a table, the split halves of the new line give the text
                            // before and after the break. A completion target exists only when the
                            // text really produced a second line.
                            beforeCaret = newLines[0];
                            afterCaret = newLines.Length > 1 ? newLines[1] : null;
                            cellStart = newLines.Length > 1 ? new IxlerioDocPosition(position.__xxx_x___x____x_xxxx, 0) : IxlerioDocPosition._____xx__xx_xxx_xxx_x;
                        }

                        if (cellStart != IxlerioDocPosition._____xx__xx_xxx_xxx_x)
                        {
                            // An empty completion string leaves the insert to go ahead as normal
                            // below.
                            string completion = _____x_x__xx_x__xxx_xx__.__xxxx_xx_x__x_x______x(beforeCaret);
                            if (completion.Length > 0)
                            {
                                completed = true;
                                // When the text before the caret is exactly the completion,
                                // nothing follows it and the completion fails the parser check,
                                // the completion text is deleted from the cell start instead of
                                // being inserted.
                                if (beforeCaret.Length == completion.Length && afterCaret.Length == 0 && !_____x_x__xx_x__xxx_xx__._x___x______x__xxxxx__x(completion))
                                {
                                    this._x_xxxx_xxx_x_xxxxx_xx(cellStart, completion.Length, mode, context,
                                      out innerCompleted);
                                    return cellStart;
                                }
                                else
                                {
                                    // Otherwise the trigger text and the completion are inserted
                                    // together in one recursive call with completion disabled.
                                    return this.__xxx____xx__xxx__xxxxx(position, text + completion, mode, context,
                                      out innerCompleted, out innerInserted, true, false);
                                }
                            }
                        }
                    }
                }

                if (mode == __xx_xx_xx__xx_x_xxxx_x.___x_x_x_x__x_x_x_xx_x__)
                {
                    this._x__x__xxx_xx_xxx___x_xx(context, _xx_xxx__xxx__xxx_xx___x("\u008E\u00A0¦¹\u0091\u009E¥\u009DxsG{hFX_YS", "éC\u008F\u000Bðõã\u0089åäßã"), false);
                }

                this.___x___x__xxx___xxx();
                // Only the first piece replaces the current line; the remaining pieces become new
                // lines below it.
                this.___xx_x__xxx_____xxxx__(position.__xxx_x___x____x_xxxx, newLines[0]);

                // Records the edit as a range starting at position with the inserted text's
                // length, under the current mode.
                this.__x___xxx_xxx_x___xxx.__xx_x__x____x_xxxx___(
                  this._x_____xx__xx__xxxxx___.__x___x_x_x_____x_x__x(position, text.Length, context), mode);

                if (newLines.Length > 1)
                {
                    // The new lines are announced before they are written and confirmed
                    // afterwards, with the same start and count on both events.
                    _x__x__xxxxxx__xx__xx___(position.__xxx_x___x____x_xxxx + 1, newLines.Length - 1, mode, context);
                    for (int i = 1; i < newLines.Length; i++)
                    {
                        this.___xx_x____xx_xx_xx_x_x_(position.__xxx_x___x____x_xxxx + i, newLines[i]);
                    }
                    _xxx_x__xxxx_xxxx___x(position.__xxx_x___x____x_xxxx + 1, newLines.Length - 1, mode, context);
                }


                // The resulting lines' lengths plus one per line break, minus the old line's
                // length, give the delta. Example: "abc" becoming "aX" and "Ybc" gives 2 + 3 + 1 −
                // 3 = 3.
                int totalLength = 0;
                for (int i = 0; i < newLines.Length; i++)
                {
                    totalLength += this._xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx + i).Length;
                }

                totalLength += newLines.Length - 1;

                int delta;
                delta = totalLength - oldLine.Length;
                ________xxx_x___xxx____?.Invoke(this, __xx_x________xxx__x____._xxx_xx_x______x_(position, delta));

                // Each call refreshes a whole range and returns its last line, and the step then
                // moves just past it. Every touched range is therefore notified once, even when
                // one range spans several new lines.
                for (int line = this._x_x__xx__x_x__xx_x__x__(position.__xxx_x___x____x_xxxx, mode, context) + 1;
                  line < position.__xxx_x___x____x_xxxx + newLines.Length;
                  line = this._x_x__xx__x_x__xx_x__x__(line, mode, context), line++)
                { }

                this.___x_x__xx____xxx_x__x__(mode, context);
                if (mode == __xx_xx_xx__xx_x_xxxx_x.___x_x_x_x__x_x_x_xx_x__)
                {
                    this.__xxx__xxxxxxx__xxx_xxxx(context, _xx_xxx__xxx__xxx_xx___x("|R0/#,\u000B\u0003\u0015\02ìýõåðÄÀ", ""));
                }


                // 触发后续事件
                totalLength = 0;
                // The delta is recomputed from the lines as they stand after the refresh calls, so
                // the follow-up event and the returned caret use the current lengths.
                for (int i = 0; i < newLines.Length; i++)
                {
                    totalLength += this._xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx + i).Length;
                }
                totalLength += newLines.Length - 1;
                delta = totalLength - oldLine.Length;

                this.___x__xxxxx_x__xxxx_x___(__xx_x________xxx__x____._xxx_xx_x______x_(position, delta));
                // The returned caret is the insert position moved forward by the delta, counting
                // expanded line text.
                return this._xxxxxx_x_xxxxxx__xxxxxx(position, delta, true);
            }
        }

        public IxlerioDocPosition _xxxxxx_x_xxxxxx__xxxxxx(
          IxlerioDocPosition position, int offset, bool expand = true)
        {
            if (offset == 0)
            {
                return position;
            }

            int line = position.__xxx_x___x____x_xxxx;
            int column = position._____x_x_xx____x____x___;
            int remaining = offset;

            if (offset > 0)
            {
                String text = null;
                do
                {
                    text = expand ? _x_x____xxx_x___x____xx(_xxx_xxxxxxxxxx_xxxxxx_x(line), line) : _xxx_xxxxxxxxxx_xxxxxx_x(line);
                    // Characters left on this line after the column. If the offset fits, the
                    // result stays on this line.
                    int available = text.Length - column;
                    if (available >= remaining)
                    {
                        return new IxlerioDocPosition(line, column + remaining);
                    }

                    // The extra 1 pays for the line break. Example: lines "ab" and "cde", position
                    // (0,1), offset 3: 1 is available, 3 − 2 = 1 remains, and the result is (1,1).
                    remaining -= available + 1;
                    line++;
                    column = 0;
                } while (line < this._xxxx____xxxxxxx___xx);
                // The do loop runs at least once, so text is set here; the position is clamped to
                // the end of the last line.
                return new IxlerioDocPosition(line - 1, text.Length);
            }
            else
            {
                remaining = -remaining;
                for (; ; )
                {
                    int available = column;
                    if (available >= remaining)
                    {
                        return new IxlerioDocPosition(line, column - remaining);
                    }

                    // Moving back over the column plus one line break lands at the end of the
                    // previous line, whose length is read next.
                    remaining -= available + 1;
                    line--;
                    if (line < 0)
                    {
                        return _xx___xx__xxx_____xx_xx_;
                    }
                    column =
                      ((expand ? _x_x____xxx_x___x____xx(_xxx_xxxxxxxxxx_xxxxxx_x(line), line) : _xxx_xxxxxxxxxx_xxxxxx_x(line))).Length;

                }
            }
        }

        /// <summary>
        /// Only a line whose text equals the _x_x__xxxxx_x__x_x_xxxxx field is replaced, by a value
        /// computed from its block and index; any other text is returned unchanged.
        /// </summary>
        public String _x_x____xxx_x___x____xx(String text, int lineIndex)
        {
            if (text == _xxxxx_x_x_x_xxx_____xx_._x_x__xxxxx_x__x_x_xxxxx)
            {
                return this._xx__x__x____xxxx__xx_xx(this._x_xxx_x_xxxx_x__xxx__(lineIndex), lineIndex);
            }
            else
            {
                return text;
            }
        }
    }
}
