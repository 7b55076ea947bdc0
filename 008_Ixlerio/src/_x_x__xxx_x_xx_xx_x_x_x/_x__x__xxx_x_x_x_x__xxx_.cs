/*
 * Reads, splits and re-renders the lines of a selection, and moves link paths of line elements
 * under a base directory when they only resolve there. When a selection passes the
 * __xx____xx_x_x___xxxx_._____x_xxx___x_x_x__x_x check, _xxx___xx_x______xx__xx cuts out the
 * enclosing block and marks the selection inside it. It then runs the same operation on a nested
 * organizer built from that text and splices the result back in. Otherwise lines come from
 * _______xx_xxx___xxx___x_ and are changed in place, and _xx__x_____xx_xx______ turns them back
 * into output strings and a selection, adding table strings where a line flag changes.
 * Replacements go through ___xx_______x__xxx___x__, which also signals this class's own organizer
 * field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x {
    public partial class _x__x__xxx_x_x_x_x__xxx_ {
        /// <summary>
        /// Returns whatever WelreLio.EncodedStringTable.Decode yields for the text and key; the
        /// comparison, marker and separator strings below are obtained through it.
        /// </summary>
        private static string _x_xx_x__x__x__x____(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Runs edit against a nested organizer built from the block that holds the selection
        /// start, then splices that organizer's text back into the document text of the start line.
        /// The callback's result decides whether anything is replaced; newSelection and the return
        /// value come from IxlerioUtils.______xxxxx_x__xxx___xxx on the rebuilt text.
        /// </summary>
        private string _xxx___xx_x______xx__xx(
            _xx_x_x___x____xxx_x_x_ selection,
            out _xx_x_x___x____xxx_x_x_ newSelection,
            Func<Ixlerio.IIxlerioOrganizer, __x_xx_xx_xxxxx__x___xx> edit,
            bool widenLines = false
        )
        {
            // blockOffset is where blockText begins in the line's document text, and indent is the
            // prefix that is stripped from the block below.
            string blockText = __xx____xx_x_x___xxxx_._x_xxxxx_x___xxx___(
                selection._x__x_x___xxx___x_x_x_x_,
                true,
                out int blockOffset,
                out string indent
            );
            // Converts the selection offsets to positions inside blockText; for example, a start
            // at 40 in a block at offset 30 gives 10.
            int startOffset =
                selection._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_ - blockOffset;
            int endOffset =
                selection.__x__x_x__xxxx__xx__xx_.___xx______xx__xx_xx_xx_ - blockOffset;
            // The end marker is inserted before the start marker so startOffset stays valid,
            // because inserting at the larger offset shifts nothing before it. Each occurrence of
            // indent is then removed, so the nested organizer sees the block without that prefix.
            Ixlerio.IIxlerioOrganizer innerOrganizer = IxlerioUtils.__xxx___x_____xx_x_x__x_(
                blockText.Insert(endOffset, _x_____xx_x__x_x__x_.__x_x__x_x__x___x_x__xx_).Insert(
                    startOffset,
                    _x_____xx_x__x_x__x_._x_xxx___x__xxxxxx_xxx_x
                ).Replace(indent, ""), true,
                organizer => {
                    // Carries this class's organizer setting into the nested organizer before edit
                    // runs.
                    organizer.__x_xxxxxxxx___xx_x_xxxx =
                        _____xx____xx_xx_x_xx_xx.__x_xxxxxxxx___xx_x_xxxx;
                    __x_xx_xx_xxxxx__x___xx editResult = edit(organizer);
                    // A null text in the result means read only: no replacement is made, but the
                    // selection call after this block still runs.
                    if (editResult._xx___x___________x_xxxx != null) {
                        int startLine =
                            organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_;
                        int endLine =
                            organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_;
                        if (widenLines) {
                            startLine = organizer._xx_xx_x_x___xx__x_.___x_xxxxxx__xxx_xxxx_x(
                                organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_ - 1,
                                false
                            ) ? startLine : organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_ - 1;
                            endLine = organizer._xx_xx_x_x___xx__x_.___x_xxxxxx__xxx_xxxx_x(
                                organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_ + 1,
                                false
                            ) ? endLine : organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_ + 1;
                        }
                        // Replaces the line range in the nested organizer; this overload also
                        // signals this class's own organizer field.
                        ___xx_______x__xxx___x__(
                            organizer,
                            editResult._xx___x___________x_xxxx,
                            editResult._xx____xx___xxxx____,
                            startLine,
                            endLine,
                            false
                        );
                    }
                    // Runs whether or not text was replaced, using the nested organizer's current
                    // selection.
                    organizer._xx_xx_x_x___xx__x_.________xxx_x_xxxxx__x(
                        organizer._xxx_____x___xxxx_xxx
                    );
                    return;
                }
            );
            // Reads the edited text back from the nested organizer.
            string innerText = innerOrganizer._xx_xx_x_x___xx__x_.__xxx_x__xxx_x__x_____(
                innerOrganizer._xx_xx_x_x___xx__x_.__xxxxxxx__x_xxx_____xx_);
            // Swaps the table line break for the _xxxx_xxx___xxxx____x__x value before the text
            // goes back into the document.
            innerText = innerText.Replace(_x_xx_x__x__x__x____("1", "\n"),
                _xxxx_xxx___xxxx____x__x.__x_xx_xxx_x_xx____xxx_x);
            // The original block is removed before the edited text is inserted at the same offset;
            // inserting first would make the removal cut into the new text, since the lengths may
            // differ.
            string documentText =
                __xx____xx_x_x___xxxx_.__xxxxx_x_xx___xxx_x__x(selection._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_)
                .Remove(blockOffset, blockText.Length);
            documentText = documentText.Insert(blockOffset, innerText);
            // Turns the rebuilt text into the returned string and a selection anchored at the
            // start line.
            newSelection = IxlerioUtils.______xxxxx_x__xxx___xxx(
                documentText,
                selection._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_,
                out string result
            );
            return result;
        }

        /// <summary>
        /// Collects one line object per line from the selection's start line to its end line,
        /// optionally adding one line before and one after. When the selection passes the block
        /// check, the lines come from the nested organizer instead, and the edit returns null text
        /// so nothing is written back.
        /// </summary>
        internal List<____x_x___x__xxxx__x_xx> _______xx_xxx___xxx___x_(
            _xx_x_x___x____xxx_x_x_ selection,
            bool includePrevious = false,
            bool includeNext = false,
            bool strict = false
        )
        {
            List<____x_x___x__xxxx__x_xx> result = new List<____x_x___x__xxxx__x_xx>();
            if (__xx____xx_x_x___xxxx_._____x_xxx___x_x_x__x_x(
                    selection._x__x_x___xxx___x_x_x_x_,
                    selection.__x__x_x__xxxx__xx__xx_))
            {
                _xxx___xx_x______xx__xx(
                    selection,
                    out _xx_x_x___x____xxx_x_x_ innerSelection,
                    organizer => {
                        // result is captured by the callback; the text returned by
                        // _xxx___xx_x______xx__xx is discarded here.
                        result = organizer._xx___xx_xxxxxx_x__xx__
                            ._______xx_xxx___xxx___x_(organizer._xxx_____x___xxxx_xxx, includePrevious, includeNext, strict);
                        return new __x_xx_xx_xxxxx__x___xx {
                            _xx___x___________x_xxxx = null,
                            _xx____xx___xxxx____ = null
                        };
                    },
                    false);
                return result;
            }
            int firstLine = includePrevious ?
                selection._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_ - 1 :
                selection._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_;
            int lastLine = includeNext ?
                selection.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_ + 1 :
                selection.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_;
            for (int index = firstLine; index <= lastLine; index++)
            {
                // Each line is built from column 0 with the same selection and strict flag.
                ____x_x___x__xxxx__x_xx line = _x___x_x_xx___x_xx______(
                    index,
                    0,
                    selection,
                    strict);
                result.Add(line);
            }
            return result;
        }

        /// <summary>
        /// Renders line objects to output strings and a selection. lines must hold at least one
        /// entry, since the first and last are read before the loop. Line numbers in the list are
        /// shifted in place to match the output rows, so the objects' numbers change for the caller
        /// too.
        /// </summary>
        internal List<string> _xx__x_____xx_xx______(
            List<____x_x___x__xxxx__x_xx> lines,
            out _xx_x_x___x____xxx_x_x_ newSelection
        )
        {
            List<string> output = new List<string>();
            _xxx_xx__x__xx__xxxx startMark = null;
            _xxx_xx__x__xx__xxxx endMark = null;
            _xxx_xx__x__xx__xxxx focusMark = null;
            bool firstInBlock =
                __xx____xx_x_x___xxxx_.__x_xxxxx_x__xxxxxxx___x(lines[0]._x___x___xxxxx___x_x_xx);
            bool lastInBlock =
                __xx____xx_x_x___xxxx_.__x_xxxxx_x__xxxxxxx___x(
                    lines[lines.Count - 1]._x___x___xxxxx___x_x_xx);
            // The last line counts as closed if any of its elements has the
            // __x___x_x__xxx_______xxx flag or its document text passes _x__xx_x__xxx_x_xx_xxx__;
            // a closed last line suppresses the trailing table row.
            bool lastClosed = lines[lines.Count - 1]._____x____xx_x_xx_xxx.Any(
                element => element.__x___x_x__xxx_______xxx) || _xxxx_xxx___xxxx____x__x._x__xx_x__xxx_x_xx_xxx__(
                    __xx____xx_x_x___xxxx_.__xxxxx_x_xx___xxx_x__x(
                        lines[lines.Count - 1]._x___x___xxxxx___x_x_xx));
            bool inBlock = firstInBlock;
            // If any line has the flag, every line whose text equals the compared table string is
            // dropped below.
            bool anyInBlock = lines.Any(
                line => line._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx
            );
            for (int i = 0; i < lines.Count; i++)
            {
                ____x_x___x__xxxx__x_xx line = lines[i];
                // When the flag changes between consecutive lines, a table string row is emitted
                // first and this and each later line number grows by one. For example, lines
                // numbered 5 and 6 become 6 and 7, so the marks recorded below point at their
                // output rows.
                if (line._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx != inBlock)
                {
                    output.Add(_x_xx_x__x__x__x____("Ù\u00A0§", "\u0018Ó\u0019´©&+Ad¨"));
                    for (int j = i; j < lines.Count; j++)
                    {
                        lines[j]._x___x___xxxxx___x_x_xx++;
                    }
                    inBlock = line._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx;
                }
                string text = _xx__x_x__xx___x_____x_x(
                    line,
                    out int? startColumn,
                    out int? endColumn,
                    out int? focusColumn);
                // True only for an inner line whose two neighbours share the flag value.
                bool betweenSameBlock = i > 0 && i < lines.Count - 1 &&
                    lines[i - 1]._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx ==
                    lines[i + 1]._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx;
                // A dropped line shifts its own and every later line number down by one, undoing
                // the row it would have taken.
                if (!(text == _x_xx_x__x__x__x____(")07", "XªC\u0003¬/\u008C+ò") && (anyInBlock || betweenSameBlock)))
                {
                    output.Add(text);
                }
                else
                {
                    for (int k = i; k < lines.Count; k++)
                    {
                        lines[k]._x___x___xxxxx___x_x_xx--;
                    }
                }
                // Marks use the adjusted line number, and a later line that reports a column
                // replaces an earlier mark.
                if (startColumn.HasValue)
                {
                    startMark = new _xxx_xx__x__xx__xxxx(line._x___x___xxxxx___x_x_xx, startColumn.Value);
                }
                if (endColumn.HasValue)
                {
                    endMark = new _xxx_xx__x__xx__xxxx(line._x___x___xxxxx___x_x_xx, endColumn.Value);
                }
                if (focusColumn.HasValue)
                {
                    focusMark = new _xxx_xx__x__xx__xxxx(line._x___x___xxxxx___x_x_xx, focusColumn.Value);
                }
            }
            // Adds a closing table row only when the last line is not closed and the flag state at
            // the end differs from the value computed for the last line's number.
            if (!lastClosed && lastInBlock != inBlock)
            {
                output.Add(_x_xx_x__x__x__x____("\u0013\u001Aá", "é\u001F\u0005ez½"));
            }
            // Any mark that no line reported falls back to the last element column of the last
            // line.
            _xxx_xx__x__xx__xxxx lastPosition = new _xxx_xx__x__xx__xxxx(
                lines.Last()._x___x___xxxxx___x_x_xx,
                lines.Last()._____x____xx_x_xx_xxx.Count - 1);
            _xx_xx_xxxx__x_x__xxxx marks = new _xx_xx_xxxx__x_x__xxxx
            {
                _x__x_____x_x_xx____xxx = startMark != null ? startMark : lastPosition,
                _x__xxx___x__xx_x___xx_x = endMark != null ? endMark : lastPosition,
                _____xxxx__xx_xx_x__x___ = focusMark != null ? focusMark : lastPosition
            };
            newSelection = new _xx_x_x___x____xxx_x_x_(marks);
            return output;
        }

        /// <summary>
        /// Uses this class's organizer field as the target.
        /// </summary>
        private void ___xx_______x__xxx___x__(
            string text,
            _xx_x_x___x____xxx_x_x_ selection,
            int? startLine = null,
            int? endLine = null,
            bool flag = false
        ) {
            ___xx_______x__xxx___x__(_____xx____xx_xx_x_xx_xx, text, selection, startLine, endLine, flag);
        }

        /// <summary>
        /// Replaces text across whole lines, from the position returned for startIndex to the
        /// position returned for endIndex, with both defaulting to the organizer's selection lines.
        /// The replaced out value is not used.
        /// </summary>
        internal void ___xx_______x__xxx___x__(
            Ixlerio.IIxlerioOrganizer organizer,
            string text,
            _xx_x_x___x____xxx_x_x_ selection,
            int? startLine = null,
            int? endLine = null,
            bool flag = false
        ) {
            int startIndex = startLine.HasValue
                ? startLine.Value
                : organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_;
            int endIndex = endLine.HasValue
                ? endLine.Value
                : organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_;
            _xxx_xx__x__xx__xxxx from = organizer._xx_xx_x_x___xx__x_._xxxxxxxx__x_____xx_xx_(startIndex);
            _xxx_xx__x__xx__xxxx to = organizer._xx_xx_x_x___xx__x_._xx_x_____x__x___xxx_xx(endIndex);
            organizer.__xx_________x_xx_x___x(text, from, to, out bool replaced, flag);
            // A null selection leaves the organizer's selection as it is after the replacement.
            if (selection != null) {
                organizer._x___x____x_x__x____x__x(selection, false);
            }
            // This call always goes to this class's organizer field, even when a nested organizer
            // was passed in.
            _____xx____xx_xx_x_xx_xx._x_xxx_x_xx_____xx__xx_x(
                __x_xxx_xxx__x_xxxx___xx._x___xxx_xxx_x_x__x__xx_);
        }

        /// <summary>
        /// Inserts text at the column reported by _x__x__x_____xxxxx___x_ on the selected lines and
        /// returns the re-rendered lines joined by a table separator. Selections that pass the
        /// block check are handled in the nested organizer and spliced back through
        /// _xxx___xx_x______xx__xx.
        /// </summary>
        internal string _x_x_x_xx___x_x____x_xx(
            string text,
            _xx_x_x___x____xxx_x_x_ selection,
            out _xx_x_x___x____xxx_x_x_ newSelection
        ) {
            if (__xx____xx_x_x___xxxx_._____x_xxx___x_x_x__x_x(selection._x__x_x___xxx___x_x_x_x_, selection.__x__x_x__xxxx__xx__xx_)) {
                return _xxx___xx_x______xx__xx(selection, out newSelection,
                    organizer => {
                        // The nested call's text and selection become the edit result, so the
                        // block's line range is replaced with them.
                        string innerText = organizer._xx___xx_xxxxxx_x__xx__._x_x_x_xx___x_x____x_xx(
                            _x_xx_x__x__x__x____("ã", ""),
                            organizer._xxx_____x___xxxx_xxx,
                            out _xx_x_x___x____xxx_x_x_ innerSelection);
                        return new __x_xx_xx_xxxxx__x___xx {
                            _xx___x___________x_xxxx = innerText,
                            _xx____xx___xxxx____ = innerSelection
                        };
                    },
                    false);
            }
            List<____x_x___x__xxxx__x_xx> lines =
                _______xx_xxx___xxx___x_(selection, false, false, false);
            // Only currentLine and column are used below.
            _x__x__x_____xxxxx___x_(
                lines,
                out ____x_x___x__xxxx__x_xx currentLine,
                out ____x_x___x__xxxx__x_xx otherLine,
                out int column,
                out int otherColumn);
            // For either of the two break values, a single element is inserted at the column with
            // the flag that matches the value, and the line is not split.
            if (text == _xxxx_xxx___xxxx____x__x._x___xxxxxxxxxx_x_ || text == _xxxx_xxx___xxxx____x__x.__x_xx_xxx_x_xx____xxx_x)
            {
                ___x__x_x_xx_x__xx___x__ breakElement = new ___x__x_x_xx_x__xx___x__(default(char?), false)
                {
                    _x____xxxxx__xx__xx_xxx_ = text == _xxxx_xxx___xxxx____x__x._x___xxxxxxxxxx_x_,
                    _xxxxxx_x_x__xxxxx_ = text == _xxxx_xxx___xxxx____x__x.__x_xx_xxx_x_xx____xxx_x
                };
                currentLine.__xx_xxxxxxx____x_xxx_x(column, new List<___x__x_x_xx_x__xx___x__> { breakElement });
            }
            else if (currentLine._xxx____xx__x__xx___x_x_.__x_x_xx____x__x_xxx_x ||
                     currentLine._xxx____xx__x__xx___x_x_._x_xx_x__x__x_x_xx____ ||
                     currentLine._xxx____xx__x__xx___x_x_.__xx__xx__x_xx_x_x__x__x)
            {
                // Splits the line: elements from column to the end move, in order, to a new line
                // numbered one higher that takes a copy of the format.
                if (!currentLine.__xx__x___x_xxx_xxxx_xx)
                {
                    ____x_x___x__xxxx__x_xx newLine = new ____x_x___x__xxxx__x_xx(
                        new _xxx_x____xx_xx_x_x___x(currentLine._xxx____xx__x__xx___x_x_),
                        currentLine._x___x___xxxxx___x_x_xx + 1);
                    newLine.__xx_xxxxxxx____x_xxx_x(
                        0,
                        currentLine._____x____xx_x_xx_xxx.GetRange(
                            column,
                            currentLine._____x____xx_x_xx_xxx.Count - column));
                    currentLine.__x_x______xxxxxx___xxxx(
                        column,
                        currentLine._____x____xx_x_xx_xxx.Count - column);
                    lines.Add(newLine);
                }
                else
                {
                    // Here the line stays whole, and its format is replaced by a copy with the
                    // first flag cleared, the enum field reset and both counters set to zero.
                    currentLine._xxx____xx__x__xx___x_x_ = new _xxx_x____xx_xx_x_x___x(currentLine._xxx____xx__x__xx___x_x_)
                    {
                        __x_x_xx____x__x_xxx_x = false,
                        ____xx_x_x___xx__x_x___ = __x_x_xx___x_xxx___xxx_._x_xxx__xxxx_______x_x__,
                        ____xxxx_xx_x_xx_xx_x__x = 0,
                        _x_xx_____x____x_xxxxx__ = 0
                    };
                }
            }
            else
            {
                _xxx_x____xx_xx_x_x___x format;
                // If every element from column on has _xxx____x_x______xx_xx set, or none remain,
                // the tail line gets only three format properties; otherwise it gets a full copy
                // of the format.
                if (!currentLine._____x____xx_x_xx_xxx.GetRange(column, currentLine._____x____xx_x_xx_xxx.Count - column).Any(
                        element => !element._xxx____x_x______xx_xx))
                {
                    format = new _xxx_x____xx_xx_x_x___x
                    {
                        _xx__x_xx__xx____x_x_ = currentLine._xxx____xx__x__xx___x_x_._xx__x_xx__xx____x_x_,
                        _xxxxx_x_xxx__xx_x___xx_ = currentLine._xxx____xx__x__xx___x_x_._xxxxx_x_xxx__xx_x___xx_,
                        _x_xxxxxx__x_xxxxxx___xx = currentLine._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx
                    };
                }
                else
                {
                    format = new _xxx_x____xx_xx_x_x___x(currentLine._xxx____xx__x__xx___x_x_);
                }
                // Splits at column the same way as the branch above.
                ____x_x___x__xxxx__x_xx tailLine = new ____x_x___x__xxxx__x_xx(format, currentLine._x___x___xxxxx___x_x_xx + 1);
                tailLine.__xx_xxxxxxx____x_xxx_x(
                    0,
                    currentLine._____x____xx_x_xx_xxx.GetRange(
                        column,
                        currentLine._____x____xx_x_xx_xxx.Count - column));
                currentLine.__x_x______xxxxxx___xxxx(
                    column,
                    currentLine._____x____xx_x_xx_xxx.Count - column);
                // clearLeading becomes true only when the tail starts with zero or more elements
                // that have both _xxx____x_x______xx_xx and __x_x_xx_x__x_xxx__xxx__, followed by
                // one that has neither. Any other first mismatch, no mismatch, or an empty tail
                // leaves it false.
                bool clearLeading = false;
                foreach (___x__x_x_xx_x__xx___x__ element in tailLine._____x____xx_x_xx_xxx)
                {
                    if (!element._xxx____x_x______xx_xx)
                    {
                        if (element.__x_x_xx_x__x_xxx__xxx__)
                        {
                            break;
                        }
                        clearLeading = true;
                        break;
                    }
                    if (!element.__x_x_xx_x__x_xxx__xxx__)
                    {
                        break;
                    }
                }
                // Clears _xxx_x___x_xx___xxx___x on the leading elements while
                // _xxx____x_x______xx_xx holds, stopping at the first element without it.
                if (clearLeading)
                {
                    foreach (___x__x_x_xx_x__xx___x__ element in tailLine._____x____xx_x_xx_xxx)
                    {
                        if (!element._xxx____x_x______xx_xx)
                        {
                            break;
                        }
                        element._xxx_x___x_xx___xxx___x = null;
                    }
                }
                lines.Add(tailLine);
            }
            // Rendering also computes newSelection from the marks that the lines report.
            return string.Join(
                _x_xx_x__x__x__x____("¨", ",ÒÎÔ\u0016=p\u0089Oûû\u0081Ó"),
                _xx__x_____xx_xx______(lines, out newSelection));
        }

        /// <summary>
        /// Moves the link path of a flagged element under baseDirectory when the path does not
        /// resolve as given but does resolve there. Elements with _xxxxxxx_________xx_xx_x set must
        /// carry a ___xxx____x__xx__xx__xx value, since .Value is read.
        /// </summary>
        internal void ___xxxxx____x__x___x_xx(
            List<____x_x___x__xxxx__x_xx> lines,
            string baseDirectory
        ) {
            foreach (____x_x___x__xxxx__x_xx line in lines) {
                foreach (___x__x_x_xx_x__xx___x__ lineElement in line._____x____xx_x_xx_xxx) {
                    if (lineElement._xxxxxxx_________xx_xx_x) {
                        string sourcePath = lineElement.___xxx____x__xx__xx__xx.Value.
                            __xxxxx___x_xxxxxx______;
                        // Only the part before the first '#' is checked for existence; for
                        // example, "pics/a.png#top" is checked as "pics/a.png".
                        int hashIndex = sourcePath.IndexOf('#');
                        string filePath =
                            hashIndex == -1
                                ? sourcePath
                                : sourcePath.Remove(hashIndex);
                        // File.Exists resolves a relative path against the current working
                        // directory, so the first check is made there and the second under
                        // baseDirectory.
                        if (!IxlerioUtils._xxx__x_xxx_xx___x_x_xx_(filePath) &&
                            !File.Exists(filePath) &&
                            File.Exists(baseDirectory + _x_xx_x__x__x__x____("q", "KãåI\u0099æ¢\u008EUt\"\u0096Ç") + filePath))
                        {
                            // The new value keeps the full sourcePath, including any '#' part,
                            // copies the other field from the old value, and is stored back on the
                            // element.
                            ___xx_x_____x__x_x_xx link = default(___xx_x_____x__x_x_xx);
                            link.__xxxxx___x_xxxxxx______ =
                                baseDirectory + _x_xx_x__x__x__x____("ú", "~") + sourcePath;
                            link._____x__x__x_xxxx__xx_ =
                                lineElement.___xxx____x__xx__xx__xx.Value._____x__x__x_xxxx__xx_;
                            lineElement.___xxx____x__xx__xx__xx = link;
                        }
                    }
                }
            }
        }
    }
}
