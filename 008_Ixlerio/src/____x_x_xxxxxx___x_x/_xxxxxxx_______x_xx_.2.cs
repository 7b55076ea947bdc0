/*
 * Builds the editable text for a line from its chain of structural ancestors and, if asked, its
 * deeper child lines, and applies edits to the stored lines. Each edit runs under one lock. It
 * normalizes line breaks and may turn a typed trigger into a pipe-delimited row or cell completion
 * through a recursive, non-completing edit. It then stores the first split line, inserts any
 * others, and raises before and after events, per-line range events and delta notifications. Some
 * range passes arm a shared 500 ms timer whose handler re-raises a refresh event for lines in one
 * state and then detaches itself. Positions move by character offsets across lines, with each line
 * break counting as one character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
	/// <summary>
	/// Provides standalone core logic for the Markdown Editor.
	/// </summary>
    public partial class _xxxxxxx_______x_xx_
    {
		#region Public Methods
		/// <summary>
		/// Grabs the C# editable markdown text from the line given
		/// index and block index.
		/// </summary>
		public string _x_xxxx__xx__x__xxxx_(int lineIndex, int depth, bool includeChildren, bool addMarkers)
        {
            // The line's id selects the entry whose stored value is the floor for the ancestor
            // walk. The walk stops on reaching a line whose level is at or below that floor, and
            // that line is not collected.
            Guid lineId = ___x__xxx____xxx__xx___x(lineIndex);
            List<string> parents = new List<string>();
            int index = lineIndex;
            int baseLevel = _xxx___xxxxx__xxx_x_x__[lineId].___x__xx_xxxx__xx_x_x;
            int level = _x__x__xxxx_x_x____x_xx_(index);
            StringBuilder builder;
            while (index >= 0)
            {
                string line = _x_x_xxxxx___x_____x__x(index);
                bool include = index == lineIndex;
                if (!include)
                {
                    __xx__x_x_xxxx__x__x_xx_ lineType;
                    _xxxx_x____xxx___xx style;
                    int first, second, third;
                    lineType = _x____xx____x_xxx_xx_x._xxx_x__xx__xxx_xx_xx_(line, ___xxxxxx_x_x_xxxxx__(index), out style, out first, out second, out third, null);
                    // Lines the parser classifies as Normal or HR are skipped as ancestors; only
                    // the starting line is kept whatever its type.
                    include = lineType != __xx__x_x_xxxx__x__x_xx_.Normal && lineType != __xx__x_x_xxxx__x__x_xx_.HR;
                }
                if (include)
                {
                    parents.Add(line);
                }
                index--;
                for (; index >= 0; index--)
                {
                    int parentLevel = _x__x__xxxx_x_x____x_xx_(index);
                    if (parentLevel < level)
                    {
                        level = parentLevel;
                        break;
                    }
                }
                // The floor check runs before the next candidate is read, so the line that reaches
                // the floor never enters parents.
                if (level <= baseLevel)
                {
                    break;
                }
            }
            builder = new StringBuilder();
            // parents holds the starting line first and the outer ancestors after it, so walking
            // it backwards emits the outermost line first.
            for (int i = parents.Count - 1; i >= 0; i--)
            {
                string content;
                __xx__x_x_xxxx__x__x_xx_ blockType;
                string blockPrefix;
                // The parser splits each collected line into its content, its block type and the
                // prefix that marks it.
                content = _x____xx____x_xxx_xx_x._xx___x___xxxx__x__x(parents[i], out blockType, out blockPrefix);
                string prefix;
                switch (blockType)
                {
                    case __xx__x_x_xxxx__x__x_xx_.MathTex:
                    case __xx__x_x_xxxx__x__x_xx_.DisplayCode:
                    case __xx__x_x_xxxx__x__x_xx_.FrontMatter:
                        prefix = blockPrefix;
                        break;
                    default:
                        // Only MathTex, DisplayCode and FrontMatter blocks keep the prefix
                        // returned by the split; every other type gets one fixed prefix.
                        prefix = ___x__x_xxxxx_x_x_xx(".+", "aÓ\u008AD0Pá3^");
                        break;
                }
                // depth is post-incremented, so each nested entry gets one more tab than its
                // parent. After the loop, depth equals the starting depth plus the number of
                // collected lines, and the child indentation below reuses that value.
                builder.Append(new string('\t', depth++) + prefix);
                // The predicate is tested on the starting line, not on the entry. When it holds,
                // every entry is trimmed and wrapped between two fixed strings; when it does not,
                // only Code entries are.
                if (blockType == __xx__x_x_xxxx__x__x_xx_.Code || _____x_x_x__xxx___xxxxx(lineIndex))
                {
                    builder.Append(___x__x_xxxxx_x_x_xx("\u000E", "!éÞ\u00840éa") + content.Trim() + ___x__x_xxxxx_x_x_xx("\u001D", ""));
                }
                else
                {
                    builder.Append(content);
                }
                if (addMarkers)
                {
                    builder.Append('\uF402');
                }
                // The separator goes only between entries, never after the last one.
                if (i > 0)
                {
                    builder.Append(___x__x_xxxxx_x_x_xx("n", "\u009Dåüãªo¯\u008D"));
                }
            }
            // Children are the following lines that are deeper than the starting line, up to the
            // first line that is not.
            if (includeChildren)
            {
                int lineLevel = _x__x__xxxx_x_x____x_xx_(lineIndex);
                index = lineIndex + 1;
                // lastWasBlank starts true, so leading blank children are dropped. Runs of blank
                // lines collapse to one, because a blank line is kept only right after a non-blank
                // one.
                bool lastWasBlank = true;
                bool isFirst = true;
                bool appended = false;
                for (; index < _x_x_x__x__xx_x_xxx_x___; index++)
                {
                    // Scanning also ends at the first line whose entry field equals that constant,
                    // even if deeper lines follow it.
                    if (___xxxx__xx___xx___x_xx[index].____x__x_____xxx___x____ == _xxxxxxx_______x_xx_._x__xxx__x__xxxxx_xxx.__x__x__xx__xx___xxx)
                    {
                        break;
                    }
                    level = _x__x__xxxx_x_x____x_xx_(index);
                    if (level <= lineLevel)
                    {
                        break;
                    }
                    string childLine = _x_x_xxxxx___x_____x__x(index);
                    bool isBlank = childLine.Trim().Length == 0;
                    if (!isBlank || !lastWasBlank)
                    {
                        builder.Append(___x__x_xxxxx_x_x_xx("\u0096", ""));
                        // Before the first kept child only, the line-break field, an optional
                        // marker and a fixed string are emitted, which separates the children from
                        // the ancestor text.
                        if (isFirst)
                        {
                            isFirst = false;
                            builder.Append(__xx_x_x_____x_x_xx_____);
                            if (addMarkers)
                            {
                                builder.Append('\uF402');
                            }
                            builder.Append(___x__x_xxxxx_x_x_xx("\u009C", "Y<Ä<\u0005Xaw"));
                        }
                        // Children are indented by the final depth, one step past the deepest
                        // ancestor.
                        for (int j = 0; j < depth; j++)
                        {
                            builder.Append(___x__x_xxxxx_x_x_xx("æÿ", ""));
                        }
                        builder.Append(childLine);
                        // A kept blank line gets an extra line-break field after it.
                        if (isBlank)
                        {
                            builder.Append(__xx_x_x_____x_x_xx_____);
                            lastWasBlank = true;
                        }
                        else
                        {
                            lastWasBlank = false;
                        }
                        if (addMarkers)
                        {
                            builder.Append('\uF402');
                        }
                        appended = true;
                    }
                }
                // A closing break is added only when the last kept child was non-blank, since a
                // trailing blank child already appended one.
                if (appended && !lastWasBlank)
                {
                    builder.Append(___x__x_xxxxx_x_x_xx("\u001B", "I×!Î,¡EA\u009Eç"));
                    builder.Append(__xx_x_x_____x_x_xx_____);
                    if (addMarkers)
                    {
                        builder.Append('\uF402');
                    }
                }
            }
            return builder.ToString();
        }
        #endregion

        #region Private Helper Methods
        /// <summary>
        /// Flags the line's entry, resolves the range of lines that goes with it, and raises the
        /// per-line event once for each line in that range, marking which is the given line and
        /// which is last. If the parser's test on the line's text holds, it arms the delayed
        /// refresh. It returns the last line of the range, so the edit loop can resume after it.
        /// </summary>
        private int ________x_x__xxx_(int lineIndex, ___x_xxx_____x_x__xxx_x_ kind, ContainerBox context)
        {
            _xxx___xxxxx__xxx_x_x__[___x__xxx____xxx__xx___x(lineIndex)].___xx_xx__x__xx_x__xx_x_ = true;
            int first, last;
            ___xxx____xx_xx_xxx___x_(lineIndex, out first, out last);
            for (int i = first; i <= last; i++)
            {
                _xx_x_xxx__xx_x_x_xxx_x?.Invoke(this, new _xxxxxx_xx_x______x____x(_xxxx__x__xxx__xxxxx__x.__x_____xx___xxx__x__xx_, i, 1, i == lineIndex, i == last, kind, context));
            }
            if (_x____xx____x_xxx_xx_x.__xxxx___xxxxxxxxxxxx_x_(_x_x_xxxxx___x_____x__x(lineIndex)))
            {
                __x____x_x_____xxxxx_xxx();
            }
            return last;
        }

        /// <summary>
        /// Runs under the shared lock. The 500 ms timer is created and started only once and then
        /// keeps ticking. The handler is attached only while the pending flag is clear, so arming
        /// again before a tick adds no second subscription.
        /// </summary>
        private void __x____x_x_____xxxxx_xxx()
        {
            lock (__x_x_x_____x_x_xx_xx__x)
            {
                if (_xxx_xx_xx__xxxx___xx___ == null)
                {
                    _xxx_xx_xx__xxxx___xx___ = new System.Timers.Timer(500);
                    _xxx_xx_xx__xxxx___xx___.Start();
                }
                if (!_xx_xxxxxxx__x__x___xx__)
                {
                    _xxx_xx_xx__xxxx___xx___.Elapsed += ___x___x________x_x_x__x;
                    _xx_xxxxxxx__x__x___xx__ = true;
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread and takes the same lock as arming, so it cannot interleave with a
        /// new subscription. It iterates a ToList snapshot rather than the live collection. For
        /// each line in the matching state it raises the refresh with a null context, then clears
        /// the flag.
        /// </summary>
        private void ___x___x________x_x_x__x(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (__x_x_x_____x_x_xx_xx__x)
            {
                if (_xx_xxxxxxx__x__x___xx__)
                {
                    foreach (_xxxxxxx_______x_xx_.__x__x_xx_x___xx__xx___ line in _xx_xxxxx_xx__xxx___xxx.ToList())
                    {
                        if (line.___xxxx__xxxxxx_x____x__ == _xxxxxxx_______x_xx_.__x__________x_xx_xx__x._x__xx__xxx__x_xx_x__)
                        {
                            _xx____xxxxx__xx______x_(line.__xx___x____xxxxx_x_x___, ___x_xxx_____x_x__xxx_x_._x_x__x_x_xx_____xxxx___, null);
                        }
                    }
                    _xx_xxxxxxx__x__x___xx__ = false;
                }
                // The handler detaches itself on every tick it runs, even when the flag was
                // already clear, so each arming gives at most one refresh pass.
                _xxx_xx_xx__xxxx___xx___.Elapsed -= ___x___x________x_x_x__x;
            }
        }

        /// <summary>
        /// Raises the refresh for one line. Only the upper bound is checked, so any index at or
        /// beyond the line count is ignored.
        /// </summary>
        public void _xx____xxxxx__xx______x_(int lineIndex, ___x_xxx_____x_x__xxx_x_ kind, ContainerBox context)
        {
            if (lineIndex >= _x_x_x__x__xx_x_xxx_x___)
            {
                return;
            }
            _x___x_xx_x_xxxx____xx_?.Invoke(this, new _xxxxxx_xx_x______x____x(_xxxx__x__xxx__xxxxx__x.___xx_x_xxx__x_____x_x_x, lineIndex, 1, false, true, kind, context));
        }

        /// <summary>
        /// Raised before extra lines are inserted. The next method is raised after them: it uses
        /// the same constant but a different event, and it also flags the entry of the first
        /// inserted line.
        /// </summary>
        private void _xxx_x_x_xx_xx___x(int lineIndex, int count, ___x_xxx_____x_x__xxx_x_ kind, ContainerBox context)
        {
            _x_xx_x___x___x_xxxxxxx_?.Invoke(this, new _xxxxxx_xx_x______x____x(_xxxx__x__xxx__xxxxx__x._x___x__x_x_x_x_________, lineIndex, count, true, true, kind, context));
        }

        private void ___x_x_x___x__xxxxx_x_x_(int lineIndex, int count, ___x_xxx_____x_x__xxx_x_ kind, ContainerBox context)
        {
            _xxx___xxxxx__xxx_x_x__[___x__xxx____xxx__xx___x(lineIndex)].___xx_xx__x__xx_x__xx_x_ = true;
            _x___xx_x_x___xx____xxx_?.Invoke(this, new _xxxxxx_xx_x______x____x(_xxxx__x__xxx__xxxxx__x._x___x__x_x_x_x_________, lineIndex, count, true, true, kind, context));
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Edits the focused block in the current markdown state.
        /// Can be blocked from updating itself if desired.
        /// </summary>
        /// <param name="editorText">Editable markdown text for block.</param>
        public ___xx_____xxx___xxx _x_________xx_x__xxxx__x(___xx_____xxx___xxx position, string editorText, ContainerBox context, out bool edited, out bool autoCompleted, bool force = false)
        {
            // Uses the first edit kind on the non-raw path with completion allowed. force skips
            // the position guard.
            return _x_________xx_x__xxxx__x(position, editorText, ___x_xxx_____x_x__xxx_x_._x_x___xxx_xxx__xx__xxx_, context, out edited, out autoCompleted, false, force);
        }
        #endregion

        #region Editable Markdown Methods
        /// <summary>
		/// Edits the focused block in the current markdown state.
		/// Can be blocked from updating itself if desired.
		/// </summary>
		/// <param name="editorText">Editable markdown text for block.</param>
		/// <param name="edited">Whether the block was edited successfully.</param>
		public ___xx_____xxx___xxx _xx__x_x_x__xxx_xx_xxx_(___xx_____xxx___xxx position, string editorText, ContainerBox context, out bool edited, out bool autoCompleted, bool force = false)
        {
            // Same path as above, but with the second edit kind, which still shares the before and
            // after calls in the core.
            return _x_________xx_x__xxxx__x(position, editorText, ___x_xxx_____x_x__xxx_x_._____x____xxxx_x__x_x_, context, out edited, out autoCompleted, false, force);
        }

        /// <summary>
		/// Edits the focused block in the current markdown state.
		/// Can be blocked from updating itself if desired.
		/// </summary>
		/// <param name="editorText">Editable markdown text for block.</param>
		/// <param name="edited">Whether the block was edited successfully.</param>
		public ___xx_____xxx___xxx _xx__xxx_x_xx_xxxx__xx(___xx_____xxx___xxx position, string editorText, ContainerBox context, out bool edited, out bool autoCompleted)
        {
            // Sends the text raw and forced, so both the position guard and the text
            // transformation are skipped.
            return __x__x_x_xxxx_xx_xx_xx(position, editorText, true, true, ___x_xxx_____x_x__xxx_x_.___xxx_xx___x____xxx_x_, context, out edited, out autoCompleted, false);
        }

        /// <summary>
        /// Edits the focused block's line index in the current markdown state.
        /// Can be blocked from updating itself if desired.
        /// </summary>
        internal ___xx_____xxx___xxx _x_________xx_x__xxxx__x(___xx_____xxx___xxx position, string editorText, ___x_xxx_____x_x__xxx_x_ kind, ContainerBox context, out bool edited, out bool autoCompleted, bool suppressCompletion = false, bool force = false)
        {
            // The recursive calls from the core set suppressCompletion, so text inserted as a
            // completion never starts another completion.
            return __x__x_x_xxxx_xx_xx_xx(position, editorText, false, force, kind, context, out edited, out autoCompleted, suppressCompletion);
        }

		/// <summary>
		/// Edits the focused block in the current markdown state.
		/// Can be blocked from updating itself if desired.
		/// </summary>
		/// <param name="editorText">Editable markdown text for block.</param>
		/// <param name="edited">Whether the block was edited successfully.</param>
		private ___xx_____xxx___xxx __x__x_x_xxxx_xx_xx_xx(___xx_____xxx___xxx position, string editorText, bool raw, bool force, ___x_xxx_____x_x__xxx_x_ kind, ContainerBox context, out bool edited, out bool autoCompleted, bool suppressCompletion = false)
        {
            // Edits are serialized by this lock. Because C# locks are reentrant, the recursive
            // completion calls re-enter it without blocking.
            lock (_x__x__x___xx_xx_xx__x_)
            {
                autoCompleted = false;
                // Empty text changes nothing. Without force, a position the guard rejects is also
                // returned unchanged, with edited false.
                if (editorText.Length == 0 ||
                    !force && _xx___xx_x_x_xxx__x_xxx_(position, true, false))
                {
                    edited = false;
                    return position;
                }
                // Converts CRLF and lone CR to LF, so the split below sees a single separator.
                editorText = editorText.Replace("\r\n", "\n").Replace('\r', '\n');
                // At positions this test accepts, one fixed text is refused outright, and any
                // other text is flattened to one line by turning its newlines into spaces.
                if (_xx__xx_xxxx_x_xxxx____x(position))
                {
                    if (editorText == ___x__x_xxxxx_x_x_xx("%", "C»Ná\u0002#\u0008År\u0092ðVÓ"))
                    {
                        edited = false;
                        return position;
                    }
                    editorText = editorText.Replace('\n', ' ');
                }
                edited = true;
                // Only non-raw text goes through the transformation helper before it is spliced
                // in.
                if (!raw)
                {
                    editorText = __xxx_x_x__xx__xx_x____._x___x___x_xx__x_x_xx(editorText);
                }
                string oldLine = _x_x_xxxxx___x_____x__x(position.__xxx__xxxx_xx_xxxxx_x);
                string newLine;
                // An empty or null stored line takes the text as it is and ignores the column;
                // otherwise the text is spliced in at the column.
                if (string.IsNullOrEmpty(oldLine))
                {
                    newLine = editorText;
                }
                else
                {
                    newLine = oldLine.Substring(0, position.__xx___xxxxxx___xx__xxx) + editorText + oldLine.Substring(position.__xx___xxxxxx___xx__xxx);
                }
                string[] lines = newLine.Split(new char[] { '\n' });
                int length, delta;
                if (kind == ___x_xxx_____x_x__xxx_x_._x_x___xxx_xxx__xx__xxx_)
                {
                    // Completion is tried only for the first kind, when the typed text is one of
                    // the two trigger strings, the enabling field is set and this is not a
                    // recursive call.
                    if ((editorText == ___x__x_xxxxx_x_x_xx("\u0019", "eÒ®,¹g*") || editorText == _x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__) && _xxxx_x_x_xx_xx__xx__xx_ && !suppressCompletion)
                    {
                        string before, after;
                        ___xx_____xxx___xxx cellStart;
                        int columnCount, ignoredCount, rowEnd;
                        __xxxx_x_xxxx_x__xx_xx__ trailing;
                        int trailingIndex;
                        ___xx_____xxx___xxx target;
                        string emptyRow;
                        bool ignoredEdited, ignoredCompleted;
                        // Row handling applies when the old or the new line parses as a
                        // pipe-delimited row. The column count comes from the parse of the old
                        // line.
                        if (_x____xx____x_xxx_xx_x._xx_x_xx_xx__x____x____x(oldLine, out columnCount) || _x____xx____x_xxx_xx_x._xx_x_xx_xx__x____x____x(newLine, out ignoredCount))
                        {
                            // rowEnd is the full line length, or the index of the last occurrence
                            // of the trailing token when there is one. Example: a token of length
                            // 2 that occurs only at the end of a 10-character line gives rowEnd 8.
                            rowEnd = oldLine.Length;
                            trailing = _x____xx____x_xxx_xx_x._xx_xxx_xx_x_x____x__x(oldLine, out ignoredCount, out trailingIndex);
                            if (trailing != null)
                            {
                                rowEnd = oldLine.Remove(oldLine.LastIndexOf(trailing.ToString())).Length;
                            }
                            // With the cursor at rowEnd, an empty row of columnCount - 1 pipes is
                            // built; 3 columns give "||". It is inserted after any trailing token
                            // by a non-completing edit. The exception is when the line already is
                            // that empty row and the line above passes the check: then the row
                            // start and the row length go to the row-start method, and column 0 is
                            // returned.
                            if (position.__xx___xxxxxx___xx__xxx == rowEnd)
                            {
                                target = position;
                                if (trailing != null)
                                {
                                    target = new ___xx_____xxx___xxx(position.__xxx__xxxx_xx_xxxxx_x, position.__xx___xxxxxx___xx__xxx + trailing.ToString().Length);
                                }
                                emptyRow = new string('|', columnCount - 1);
                                if (oldLine != emptyRow || !___xxxxxx_x_x_xxxxx__(position.__xxx__xxxx_xx_xxxxx_x - 1))
                                {
                                    return _x_________xx_x__xxxx__x(target, editorText + emptyRow, kind, context, out ignoredEdited, out ignoredCompleted, true);
                                }
                                ___xx_____xxx___xxx rowStart = new ___xx_____xxx___xxx(position.__xxx__xxxx_xx_xxxxx_x, 0);
                                _xxx_xx_xxxx___x___xx___(rowStart, emptyRow.Length, context, out ignoredCompleted);
                                return rowStart;
                            }
                            // At column 0 there is no cell to the left, so no completion is
                            // attempted.
                            if (position.__xx___xxxxxx___xx__xxx == 0)
                            {
                                before = null;
                                after = null;
                                cellStart = ___xx_____xxx___xxx.____x_xx___x__xx_x___x;
                            }
                            else
                            {
                                // Pipes are located in the masked copy but substrings are cut from
                                // the original line, which relies on the mask keeping positions.
                                // Example: in "|ab|cd|" with the cursor at 5, left becomes 4 and
                                // right 6, so before is "c", after is "d" and the cell starts at
                                // 4. The cell is then narrowed to the nearest tokens inside it.
                                string masked = _x____xx____x_xxx_xx_x.___x___x_x______x__(oldLine);
                                int left = masked.LastIndexOf('|', position.__xx___xxxxxx___xx__xxx - 1);
                                int right = masked.IndexOf('|', position.__xx___xxxxxx___xx__xxx);
                                if (left != -1 && right != -1 && left < position.__xx___xxxxxx___xx__xxx)
                                {
                                    left++;
                                    int codeStart = masked.LastIndexOf(_x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__, position.__xx___xxxxxx___xx__xxx);
                                    if (codeStart != -1)
                                    {
                                        codeStart += _x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__.Length;
                                    }
                                    if (codeStart > left)
                                    {
                                        left = codeStart;
                                    }
                                    int codeEnd = masked.IndexOf(_x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__, position.__xx___xxxxxx___xx__xxx);
                                    if (codeEnd != -1 && codeEnd < right)
                                    {
                                        right = codeEnd;
                                    }
                                    before = oldLine.Substring(left, position.__xx___xxxxxx___xx__xxx - left);
                                    after = oldLine.Substring(position.__xx___xxxxxx___xx__xxx, right - position.__xx___xxxxxx___xx__xxx);
                                    cellStart = new ___xx_____xxx___xxx(position.__xxx__xxxx_xx_xxxxx_x, left);
                                }
                                else
                                {
                                    before = null;
                                    after = null;
                                    cellStart = ___xx_____xxx___xxx.____x_xx___x__xx_x___x;
                                }
                            }
                        }
                        else
                        {
                            // Outside a row, before is the first split line and after is the next
                            // one. A cell start is set only when the text held a break, so after
                            // is never null where it is used below.
                            before = lines[0];
                            after = lines.Length > 1 ? lines[1] : null;
                            cellStart = lines.Length > 1 ? new ___xx_____xxx___xxx(position.__xxx__xxxx_xx_xxxxx_x, 0) : ___xx_____xxx___xxx.____x_xx___x__xx_x___x;
                        }
                        // The parser derives a completion from the text before the cursor; an
                        // empty result leaves the edit as typed.
                        if (cellStart != ___xx_____xxx___xxx.____x_xx___x__xx_x___x)
                        {
                            string completion = _x____xx____x_xxx_xx_x._x_xx__x_x_x_x_x_x(before);
                            if (completion.Length > 0)
                            {
                                autoCompleted = true;
                                // If the completion is as long as the text before the cursor,
                                // nothing follows it in the cell and the parser's check on it
                                // fails, the completion length is passed to the cell-start method
                                // and the cell start is returned. Otherwise the completion is
                                // appended to the typed text and inserted by a non-completing
                                // edit.
                                if (before.Length == completion.Length && after.Length == 0 && !_x____xx____x_xxx_xx_x.____xxx___x_x__x__x__x__(completion))
                                {
                                    _xxx_xx_xxxx___x___xx___(cellStart, completion.Length, kind, context, out ignoredCompleted);
                                    return cellStart;
                                }
                                return _x_________xx_x__xxxx__x(position, editorText + completion, kind, context, out ignoredCompleted, out ignoredEdited, true);
                            }
                        }
                    }
                }
                // For the first two kinds, a call with a fixed string comes before the change and
                // a matching call with another fixed string comes after it.
                if (kind == ___x_xxx_____x_x__xxx_x_._x_x___xxx_xxx__xx__xxx_ || kind == ___x_xxx_____x_x__xxx_x_._____x____xxxx_x__x_x_)
                {
                    _xx_xx__xx_xx_xx_xx___x_(context, ___x__x_xxxxx_x_x_xx("", "\\4÷Ng]ðî\u00A0\u0098\u0018\u00836|Ã"), false);
                }
                // The first split line replaces the stored line, and the change is then recorded
                // with the position and the inserted text length.
                __xxx_xx_x__xxxx_xxxxx();
                __x_x__x___________(position.__xxx__xxxx_xx_xxxxx_x, lines[0]);
                __x_xxx_x__xx_x___xxx_xx._x_____x_x_x_x_____xxx(_xx__xx_xx__x_xxx__xx__x.__x___x___xx__xx__xxxx(position, editorText.Length, context), kind);
                // Extra lines are announced, inserted one by one below the edited line, then
                // announced again.
                if (lines.Length > 1)
                {
                    _xxx_x_x_xx_xx___x(position.__xxx__xxxx_xx_xxxxx_x + 1, lines.Length - 1, kind, context);
                    for (int i = 1; i < lines.Length; i++)
                    {
                        _x_xxx__xx____xxx_x(position.__xxx__xxxx_xx_xxxxx_x + i, lines[i]);
                    }
                    ___x_x_x___x__xxxxx_x_x_(position.__xxx__xxxx_xx_xxxxx_x + 1, lines.Length - 1, kind, context);
                }
                // Length is taken from the lines as stored, plus one for each break. Example:
                // inserting "X\nY" at column 1 of "abc" stores "aX" and "Ybc", so length is 2 + 3
                // + 1 = 6 and delta is 3.
                length = 0;
                for (int i = 0; i < lines.Length; i++)
                {
                    length += _x_x_xxxxx___x_____x__x(position.__xxx__xxxx_xx_xxxxx_x + i).Length;
                }
                length += lines.Length - 1;
                delta = length - oldLine.Length;
                _________xxxx_x____x__xx?.Invoke(this, _x___x_xx_x_x_xxx_xxx_xx._xxxx___x_xxxxxxx_xx(position, delta));
                // Each call handles one range and returns its last line, so the loop resumes after
                // it until every edited line is covered. The body is empty because all the work
                // happens in the header.
                for (int next = ________x_x__xxx_(position.__xxx__xxxx_xx_xxxxx_x, kind, context) + 1; next < position.__xxx__xxxx_xx_xxxxx_x + lines.Length; next = ________x_x__xxx_(next, kind, context), next++)
                {
                    ;
                }
                _x___xx__x_xxxxxx_xxx___(kind, context);
                if (kind == ___x_xxx_____x_x__xxx_x_._x_x___xxx_xxx__xx__xxx_ || kind == ___x_xxx_____x_x__xxx_x_._____x____xxxx_x__x_x_)
                {
                    ____x_x_xx_____x_x___(context, ___x__x_xxxxx_x_x_xx("n@FY1>\u0005='\u0012$\u001A\u000Fçûþöò", ""));
                }
                // The lines are measured again after the events and handlers above. This second
                // delta feeds the final handler and the returned position.
                length = 0;
                for (int i = 0; i < lines.Length; i++)
                {
                    length += _x_x_xxxxx___x_____x__x(position.__xxx__xxxx_xx_xxxxx_x + i).Length;
                }
                length += lines.Length - 1;
                delta = length - oldLine.Length;
                ___xxx___x_x_xx__xxx_(_x___x_xx_x_x_xxx_xxx_xx._xxxx___x_xxxxxxx_xx(position, delta));
                // The result is the edit start moved forward by delta, measured on cleaned text.
                return _xx_xxx___xx__xxxx_x_x__(position, delta, true);
            }
        }
        #endregion

		#region Utility Methods
		/// <summary>
		/// Moves a position by offset characters across lines. A zero offset returns the position
		/// unchanged.
		/// </summary>
		public ___xx_____xxx___xxx _xx_xxx___xx__xxxx_x_x__(___xx_____xxx___xxx position, int offset, bool clean = true)
        {
            if (offset == 0)
            {
                return position;
            }
            int line = position.__xxx__xxxx_xx_xxxxx_x;
            int column = position.__xx___xxxxxx___xx__xxx;
            int remaining = offset;
            if (offset > 0)
            {
                string text;
                do
                {
                    // With clean set, padding lines are measured by their resolved text.
                    text = clean ? _xxxxxxxxx_x_xxx__xxxx_(_x_x_xxxxx___x_____x__x(line), line) : _x_x_xxxxx___x_____x__x(line);
                    int available = text.Length - column;
                    if (available >= remaining)
                    {
                        return new ___xx_____xxx___xxx(line, column + remaining);
                    }
                    remaining -= available + 1;
                    line++;
                    column = 0;
                }
                while (line < _x_x_x__x__xx_x_xxx_x___);
                // Running past the last line clamps to the end of the last line read.
                return new ___xx_____xxx___xxx(line - 1, text.Length);
            }
            // Backward moves take characters from the current column, and each crossed break costs
            // one more.
            remaining = -remaining;
            while (true)
            {
                int available = column;
                if (available >= remaining)
                {
                    return new ___xx_____xxx___xxx(line, column - remaining);
                }
                remaining -= available + 1;
                line--;
                if (line < 0)
                {
                    // Moving before the first line returns a fixed sentinel position instead of
                    // clamping.
                    return _x__x_x_x_xxxxxx_xxx_xxx;
                }
                column = (clean ? _xxxxxxxxx_x_xxx__xxxx_(_x_x_xxxxx___x_____x__x(line), line) : _x_x_xxxxx___x_____x__x(line)).Length;
            }
        }

        /// <summary>
        /// Returns the editable text of a line, replacing a line that
        /// consists of the padding symbol by its resolved text.
        /// </summary>
        /// <param name="text">Target editable text to clean.</param>
        /// <returns>Editable text without padding.</returns>
        public string _xxxxxxxxx_x_xxx__xxxx_(string text, int lineIndex)
        {
            // The comparison is by string value. The position arithmetic above calls this method,
            // so the lengths it uses reflect the resolved text.
            if (text == _x_x___x_xx__xxx___xx_)
            {
                return _xxx__x__xxx__x_xxxxx___(___x__xxx____xxx__xx___x(lineIndex), lineIndex);
            }
            return text;
        }
		#endregion
    }
}
