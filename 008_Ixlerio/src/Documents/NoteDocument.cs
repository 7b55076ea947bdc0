/*
 * Keeps a note as a list of text lines split into sections, plus a list of block markers that each
 * carry a line number, a kind and a state. A section starts at a header line made of the character
 * U+F405 followed by the section's Guid. Its body runs to the line before the next header, or to
 * the end of the document. The section methods find a section's range by scanning those header
 * lines, then edit it through shared insert and delete primitives and report each change to the
 * history object that backs undo and redo. The marker queries stop at the first marker past the
 * line they are asked about, so the marker list must stay in line order. Line edits must therefore
 * go through ShiftLineIndices, and fence pairing must be recomputed by UpdateMarkerStates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Logger;
using HtmlAgilityPack;
using System.Text.RegularExpressions;
using ReverseMarkdown;
using CSharpMath.SkiaSharp;
using CSharpMath.Rendering;
using SkiaSharp.Extended.Svg;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NLog;

namespace Ixlerio.Documents
{
    public partial class NoteDocument
    {
        /// <summary>
        /// Passes a literal and its key to the shared string-table decoder; the message and
        /// separator literals below go through this helper rather than being used as written.
        /// </summary>
        private static string _xx_xx____x_xx_x_x_x____(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        private bool RemoveMarkerAtLine(int line)
        {
            // Removes at most one marker, the first one found on the line, and reports whether any
            // marker was removed.
            bool removed = false;
            for (int i = 0; i < __xxx_____xx__x___xxx_x_.Count; i++)
            {
                if (__xxx_____xx__x___xxx_x_[i].__x___xxxx__x_x__x_xx_x == line)
                {
                    // Removing a marker of this kind (the kind IsInMathBlock tests for) triggers
                    // the refresh call below; every other kind just leaves the loop.
                    bool needsRefresh = __xxx_____xx__x___xxx_x_[i]._xxxx_________x_xx_xxx__ == _xx_x____xx_x_x_x_x_x_xx._____xxxx_x_xx_xxx__x_xx;
                    __xxx_____xx__x___xxx_x_.Remove(__xxx_____xx__x___xxx_x_[i]);
                    removed = true;
                    if (!needsRefresh)
                    {
                        break;
                    }
                    __x__x__x__xx_x_xxx__x();
                    break;
                }
                else if (__xxx_____xx__x___xxx_x_[i].__x___xxxx__x_x__x_xx_x > line)
                {
                    break;
                }
            }
            return removed;
        }

        public void ClearSectionDirty(Guid sectionId)
        {
            __x___x___x_x_xxxx___xx[sectionId].______xx__xx_x__x__xxx_ = false;
        }

        private void ShiftLineIndices(int fromLine, int delta)
        {
            for (int i = 0; i < __xxx_____xx__x___xxx_x_.Count; i++)
            {
                if (__xxx_____xx__x___xxx_x_[i].__x___xxxx__x_x__x_xx_x >= fromLine)
                {
                    __xxx_____xx__x___xxx_x_[i].__x___xxxx__x_x__x_xx_x += delta;
                }
            }
            // The second line-number list is rebuilt as a new list under the same rule, instead of
            // being changed in place.
            List<int> shifted = new List<int>();
            foreach (int line in __x____xxxx___xxx___x___)
            {
                int newLine;
                if ((newLine = line) >= fromLine)
                {
                    newLine += delta;
                }
                shifted.Add(newLine);
            }
            __x____xxxx___xxx___x___ = shifted;
        }

        private void UpdateMarkerStates()
        {
            // Pairs fence markers in order: the 1st, 3rd, ... become openers, the 2nd, 4th, ...
            // become closers, markers between a pair get the inside state, and all other markers
            // get the standalone state.
            bool open = false;
            int lastFence = -1;
            for (int i = 0; i < __xxx_____xx__x___xxx_x_.Count; i++)
            {
                __x_x_xxx_x_xx___x_xxxx marker = __xxx_____xx__x___xxx_x_[i];
                if (marker._xxxx_________x_xx_xxx__ == _xx_x____xx_x_x_x_x_x_xx._____xxxxx___xx___xxx_x)
                {
                    marker.__x___xx___x_xx_x__x_x__ = open ? _x_x_xxxxxx__x____xxx_x_._xxx__x_x_x_xxx__xxx_x_ : _x_x_xxxxxx__x____xxx_x_.__xx__x__xxxxx__x_xx_xxx;
                    open = !open;
                    lastFence = i;
                }
                else if (open)
                {
                    marker.__x___xx___x_xx_x__x_x__ = _x_x_xxxxxx__x____xxx_x_._x__x____xxx_x_x___xx_x_;
                }
                else
                {
                    marker.__x___xx___x_xx_x__x_x__ = _x_x_xxxxxx__x____xxx_x_.__x__x__xx__x_xx___xx__x;
                }
            }
            // An unmatched final fence is demoted to the inside state, and every marker after it
            // is reset to standalone, so an unclosed fence never leaves the rest of the document
            // marked as inside a block.
            if (open)
            {
                __xxx_____xx__x___xxx_x_[lastFence].__x___xx___x_xx_x__x_x__ = _x_x_xxxxxx__x____xxx_x_._x__x____xxx_x_x___xx_x_;
                open = false;
                for (int i = lastFence + 1; i < __xxx_____xx__x___xxx_x_.Count; i++)
                {
                    __xxx_____xx__x___xxx_x_[i].__x___xx___x_xx_x__x_x__ = _x_x_xxxxxx__x____xxx_x_.__x__x__xx__x_xx___xx__x;
                }
            }
            // Clears the flag marking the fence states as stale; this method is what brings them
            // up to date.
            __x__x_xxx__x_x_xxx_xxx_ = false;
        }

        public bool IsInFencedBlock(int line)
        {
            return IsInsideBlock(line, _xx_x____xx_x_x_x_x_x_xx._____xxxxx___xx___xxx_x);
        }

        public bool IsInTable(int line)
        {
            return IsInsideBlock(line, _xx_x____xx_x_x_x_x_x_xx._x__xxx_x_xxx_x____xx);
        }

        public bool TryGetLinkRangeAt(_x__xxx_xxx_xx____xx___ position, out __xx_xxxxxxxxx__x_xx_ range)
        {
            return TryGetLinkRange(position, position, out range);
        }

        public bool TryGetLinkRange(_x__xxx_xxx_xx____xx___ start, _x__xxx_xxx_xx____xx___ end, out __xx_xxxxxxxxx__x_xx_ range)
        {
            // Only single-line ranges on a line outside any fenced block are searched; a
            // multi-line range or a disabled feature flag gives no range.
            if (!_x_____xx_x__xx____x_xxx || start._xxx_x__x_xx_xx_x_x_x_ != end._xxx_x__x_xx_xx_x_x_x_ || IsInFencedBlock(start._xxx_x__x_xx_xx_x_x_x_))
            {
                range = null;
                return false;
            }
            string lineText = __x___x_x___xx_x_x_x_xxx(start._xxx_x__x_xx_xx_x_x_x_);
            foreach (Match match in _x_xxxx_x_x__x__xx___._x_x_x_x_x_xx_x__x_x_xx.Matches(lineText))
            {
                // Only capture group 2 of the pattern counts. Its end is exclusive, yet a position
                // equal to it still matches: with group 2 at index 10 and length 5, columns 10
                // through 15 resolve to the range (line,10)-(line,15).
                int from = match.Groups[2].Index;
                int to = from + match.Groups[2].Length;
                if (from <= start.__xxxx__xx___x___xx____ && to >= end.__xxxx__xx___x___xx____)
                {
                    range = new __xx_xxxxxxxxx__x_xx_(new _x__xxx_xxx_xx____xx___(start._xxx_x__x_xx_xx_x_x_x_, from), new _x__xxx_xxx_xx____xx___(start._xxx_x__x_xx_xx_x_x_x_, to));
                    return true;
                }
            }
            range = null;
            return false;
        }

        public bool IsSelectionInTableCell(_x__xxx_xxx_xx____xx___ start, _x__xxx_xxx_xx____xx___ end)
        {
            // Both ends must be on table lines. A non-empty selection is accepted only if its text
            // holds no match of the pattern; an empty one is checked against the line's bounds.
            if (!_x_____xx_x__xx____x_xxx || !IsInTable(start._xxx_x__x_xx_xx_x_x_x_) || !IsInTable(end._xxx_x__x_xx_xx_x_x_x_))
            {
                return false;
            }
            int[] cellBounds;
            if (start != end)
            {
                string text = __x_x_x__xxxx_x___xx_x_(start, end, false);
                return _x_xxxx_x_x__x__xx___.__x_x_____x__xxx_x_x____.Matches(text).Count == 0;
            }
            else
            {
                cellBounds = _x_xxxx_x_x__x__xx___._xx__x_xx_xx____xx__(__x___x_x___xx_x_x_x_xxx(start._xxx_x__x_xx_xx_x_x_x_), true);
                // The caret must be at or after cellBounds[1] and before the second-to-last bound.
                // With bounds {0, 2, 8, 12}, columns 2 to 7 pass, while column 1 and column 8
                // fail.
                if (start.__xxxx__xx___x___xx____ < cellBounds[1] || start.__xxxx__xx___x___xx____ >= cellBounds[cellBounds.Length - 2])
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsInMathBlock(int line)
        {
            return IsInsideBlock(line, _xx_x____xx_x_x_x_x_x_xx._____xxxx_x_xx_xxx__x_xx);
        }

        private bool IsInsideBlock(int line, _xx_x____xx_x_x_x_x_x_xx kind)
        {
            // Replays markers of the requested kind up to the target line. A standalone marker
            // makes a one-line range. An opener starts a range on the next line that stays open. A
            // closer ends the open range on the line before it.
            if (!_x_____xx_x__xx____x_xxx)
            {
                return false;
            }
            int firstLine = int.MaxValue;
            int lastLine = int.MaxValue;
            for (int i = 0; i < __xxx_____xx__x___xxx_x_.Count; i++)
            {
                __x_x_xxx_x_xx___x_xxxx marker = __xxx_____xx__x___xxx_x_[i];
                if (marker._xxxx_________x_xx_xxx__ == kind)
                {
                    if (marker.__x___xx___x_xx_x__x_x__ == _x_x_xxxxxx__x____xxx_x_.__x__x__xx__x_xx___xx__x)
                    {
                        firstLine = lastLine = marker.__x___xxxx__x_x__x_xx_x;
                    }
                    else if (marker.__x___xx___x_xx_x__x_x__ == _x_x_xxxxxx__x____xxx_x_.__xx__x__xxxxx__x_xx_xxx)
                    {
                        firstLine = marker.__x___xxxx__x_x__x_xx_x + 1;
                        lastLine = int.MaxValue;
                    }
                    else if (marker.__x___xx___x_xx_x__x_x__ == _x_x_xxxxxx__x____xxx_x_._xxx__x_x_x_xxx__xxx_x_)
                    {
                        lastLine = marker.__x___xxxx__x_x__x_xx_x - 1;
                    }
                }
                if (marker.__x___xxxx__x_x__x_xx_x >= line)
                {
                    break;
                }
            }
            // When no matching marker comes before the line, firstLine stays int.MaxValue and the
            // result is false.
            return line >= firstLine && !(line > lastLine);
        }

        public bool IsMarkerLine(int line)
        {
            // Only the first marker on the line decides the result: it is true only if that marker
            // has this one kind, even when a later marker on the same line has it.
            for (int i = 0; i < __xxx_____xx__x___xxx_x_.Count; i++)
            {
                __x_x_xxx_x_xx___x_xxxx marker = __xxx_____xx__x___xxx_x_[i];
                if (marker.__x___xxxx__x_x__x_xx_x == line)
                {
                    if (marker._xxxx_________x_xx_xxx__ == _xx_x____xx_x_x_x_x_x_xx._xx_x_x___x__x_x___xx_x_)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (marker.__x___xxxx__x_x__x_xx_x > line)
                {
                    return false;
                }
            }
            return false;
        }

        public void GetTableLinesInRange(_x__xxx_xxx_xx____xx___ start, _x__xxx_xxx_xx____xx___ end, out List<int> lines)
        {
            // Uses only the line parts of start and end, so table marker lines in the inclusive
            // range are collected whatever the columns.
            List<__x_x_xxx_x_xx___x_xxxx> tableMarkers = __xxx_____xx__x___xxx_x_.FindAll((__x_x_xxx_x_xx___x_xxxx marker) => marker._xxxx_________x_xx_xxx__ == _xx_x____xx_x_x_x_x_x_xx._x__xxx_x_xxx_x____xx);
            lines = new List<int>();
            foreach (__x_x_xxx_x_xx___x_xxxx marker in tableMarkers)
            {
                if (marker.__x___xxxx__x_x__x_xx_x >= start._xxx_x__x_xx_xx_x_x_x_ && marker.__x___xxxx__x_x__x_xx_x <= end._xxx_x__x_xx_xx_x_x_x_)
                {
                    lines.Add(marker.__x___xxxx__x_x__x_xx_x);
                }
            }
        }

        public bool CanUndo
        {
            get
            {
                // The same flag that turns Undo and Redo into no-ops makes both properties report
                // false, even when the history has steps.
                return !_xx_x_x_x_x_____x___x_xx && ___x_xxx_x_x____x_xx._x__x___xx_xxxx_xx__x_;
            }
        }

        public bool CanRedo
        {
            get
            {
                return !_xx_x_x_x_x_____x___x_xx && ___x_xxx_x_x____x_xx._x_xxx_xxxxx__xxxx___xxx;
            }
        }

        public bool HasHistoryChanges
        {
            get
            {
                return ___x_xxx_x_x____x_xx._x____x_x_x__xx_xxxxxx;
            }
        }

        public string HistoryDescription
        {
            get
            {
                return ___x_xxx_x_x____x_xx.__x_xxx_x__xx_x_x_xxx;
            }
        }

        public string DocumentName { get; private set; }

        public void Undo(_x_x___x_x____x_xxxxx_x format, Action<_x_x___x_x____x_xxxxx_x> onFormat)
        {
            if (_xx_x_x_x_x_____x___x_xx)
            {
                return;
            }
            ___x_xxx_x_x____x_xx._xxx_x_x_x_xx___xxxx_x_(format, onFormat);
        }

        public void ClearHistory()
        {
            ___x_xxx_x_x____x_xx.__x_xx_xxxx__xxxx_x__x__();
        }

        public void Redo(_x_x___x_x____x_xxxxx_x format, Action<_x_x___x_x____x_xxxxx_x> onFormat)
        {
            if (_xx_x_x_x_x_____x___x_xx)
            {
                return;
            }
            ___x_xxx_x_x____x_xx.___xxx__xxx_x_x__xx__xxx(format, onFormat);
        }

        public bool ContainsSection(Guid sectionId)
        {
            return __x___x___x_x_xxxx___xx.ContainsKey(sectionId);
        }

        public Guid AppendSection(int sectionKind, Guid? parentId = default)
        {
            // With no sections the null default goes to InsertSection's append branch; otherwise
            // the new section goes after the current last header.
            if (__x___x___x_x_xxxx___xx.Count == 0)
            {
                return InsertSection(default, sectionKind, parentId);
            }
            return InsertSection(LastSectionId, sectionKind, parentId);
        }

        public Guid InsertSection(Guid? afterSectionId, int sectionKind, Guid? parentId = default)
        {
            // The section is registered in the table before any text changes, so lookups by its id
            // work during the insert.
            _x_x_x_xxxx_xx__xx_xxxxx section = new _x_x_x_xxxx_xx__xx_xxxxx(sectionKind, parentId);
            __x___x___x_x_xxxx___xx.Add(section.___xx__xx___x___xxx_x_x_, section);
            if (!afterSectionId.HasValue)
            {
                // Appends a header line and an empty body line straight to the line list, adding a
                // zeroed entry for each of the two lines to the parallel list. It then calls the
                // helper with the header's index and raises the change event if a handler is
                // attached.
                __x_x_xx_xxx_x__xxx_.Add(string.Format("{0}{1}", '\uF405', section.___xx__xx___x___xxx_x_x_));
                __x_x_xx_xxx_x__xxx_.Add("");
                _x_x_xx_x_xx_xx___xx_xxx.Add(new _xxx_x___x__xxx_xxxxx__(_xxx__x__x__xx__x__xxxx.___xx_xxx___xxx__x____, 0, 0));
                _x_x_xx_x_xx_xx___xx_xxx.Add(new _xxx_x___x__xxx_xxxxx__(_xxx__x__x__xx__x__xxxx.___xx_xxx___xxx__x____, 0, 0));
                _xx__xx______x__x__xxx(__x_x_xx_xxx_x__xxx_.Count - 2);
                _xxx_xxx____xx_xxxxx_xx_?.Invoke(this, new _xxxx_x_x___xxx__xxx___x(_x_x___x___xxx_x_x_xxxxx._x_x__x____xx_x__xx_xx, 0, 2, true, true, _x____xxxxxxxxxxx__x_x_x.___xx__x__x__x_x__x_x__x, new _x_x___x_x____x_xxxxx_x(new _xx_xxxx__xx___x____xx_())));
            }
            else
            {
                // The header is inserted at the end of the previous section's range, so that
                // section's flag is saved first and reset afterwards if it was clear, keeping the
                // insert from marking the neighbour as changed.
                bool wasDirty = _xx___x_xxx_xx_x_____x__(afterSectionId.Value);
                _x__xxx_xxx_xx____xx___ sectionEnd, sectionStart;
                GetSectionRange(afterSectionId.Value, false, out sectionStart, out sectionEnd);
                bool textChanged, linesChanged;
                _xxxxx__xx____xx__xxx(sectionEnd, _xx_xx____x_xx_x_x_x____("\u0095", "\n{ÑH\u0016VÊR") + string.Format("{0}{1}", '\uF405', section.___xx__xx___x___xxx_x_x_) + _xx_xx____x_xx_x_x_x____("\u0014", ""), new _x_x___x_x____x_xxxxx_x(new _xx_xxxx__xx___x____xx_()), out textChanged, out linesChanged);
                if (!wasDirty)
                {
                    ClearSectionDirty(afterSectionId.Value);
                }
            }
            // A new section always starts with its flag cleared, whichever branch created it.
            section.______xx__xx_x__x__xxx_ = false;
            return section.___xx__xx___x___xxx_x_x_;
        }

        public string GetSectionText(Guid sectionId)
        {
            _x__xxx_xxx_xx____xx___ start, end;
            GetSectionRange(sectionId, false, out start, out end);
            // Copies the text between the header's next line and the section end, then passes it
            // through the transform before returning it.
            string text = __x_x_x__xxxx_x___xx_x_(start, end, true);
            return __x___xxx__xxx___xxx_x_(text);
        }

        public string GetLinkTextAt(_x__xxx_xxx_xx____xx___ position)
        {
            if (TryGetLinkRangeAt(position, out __xx_xxxxxxxxx__x_xx_ range))
            {
                return __x_x_x__xxxx_x___xx_x_(range.__xx___x__x_xx_x_x__xxxx, range._x__x____x_xxx___xx__x__, false);
            }
            // When the position is not on a link, a decoded fallback string is returned instead of
            // null.
            return _xx_xx____x_xx_x_x_x____("s$8;z\u0015\r\u0017\u0002]êäæ¹ÆÈÛÛØíäÿ", "");
        }

        public List<_x__xxx_xxx_xx____xx___> GetPlaceholderPositions(Guid sectionId)
        {
            List<_x__xxx_xxx_xx____xx___> positions = new List<_x__xxx_xxx_xx____xx___>();
            _x__xxx_xxx_xx____xx___ start, end;
            GetSectionRange(sectionId, false, out start, out end);
            for (int line = start._xxx_x__x_xx_xx_x_x_x_; line <= end._xxx_x__x_xx_xx_x_x_x_; line++)
            {
                string lineText = __x___x_x___xx_x_x_x_xxx(line);
                // Placeholder characters must come in pairs on one line. Only the opening
                // character's position is recorded; the search then skips past its partner. An
                // opener without a partner on the same line throws, naming the line.
                int index = lineText.IndexOf('\uF407');
                while (index != -1)
                {
                    positions.Add(new _x__xxx_xxx_xx____xx___(line, index));
                    index = lineText.IndexOf('\uF407', index + 1);
                    if (index == -1)
                    {
                        throw new Exception(_xx_xx____x_xx_x_x_x____("", "") + string.Format("{0}", line));
                    }
                    index = lineText.IndexOf('\uF407', index + 1);
                }
            }
            return positions;
        }

        public void SetSectionText(Guid sectionId, string text)
        {
            // The whole replace runs under the lock, so the delete, insert and history update are
            // not interleaved with another SetSectionText.
            lock (__xxxxxx_xx__x__x__xxx_x)
            {
                if (text == null)
                {
                    text = "";
                }
                _x__xxx_xxx_xx____xx___ start, end;
                GetSectionRange(sectionId, false, out start, out end);
                _x__xxx_xxx_xx____xx___ newEnd;
                int lineDelta;
                bool changed;
                // Deletes the old body first; the header line is kept because the range starts on
                // the line after it.
                _x_xx____x_xx__xx_xxxx_(start, end, _x____xxxxxxxxxxx__x_x_x.___xx__x__x__x_x__x_x__x, new _x_x___x_x____x_xxxxx_x(new _xx_xxxx__xx___x____xx_()), out changed, false);
                // One decoded sequence in the new text is replaced by another before it is
                // inserted.
                text = text.Replace(_xx_xx____x_xx_x_x_x____("ØÖ", ""), _xx_xx____x_xx_x_x_x____("\u000C", ""));
                bool linesChanged;
                _xxxxx__xx____xx__xxx(start, text, new _x_x___x_x____x_xxxxx_x(new _xx_xxxx__xx___x____xx_()), out changed, out linesChanged);
                __xx_x___x__x__x__xx_(sectionId);
                // Writing the section's own text is not counted as a change to it, so its flag is
                // cleared after the insert.
                __x___x___x_x_xxxx___xx[sectionId].______xx__xx_x__x__xxx_ = false;
                ___x_xxx_x_x____x_xx._xx_xx____x___xxxx_xxxx(start, end);
                _x__xxx_xxx_xx____xx___ newStart;
                GetSectionRange(sectionId, false, out newStart, out newEnd);
                lineDelta = newEnd._xxx_x__x_xx_xx_x_x_x_ - end._xxx_x__x_xx_xx_x_x_x_;
                if (lineDelta != 0)
                {
                    ___x_xxx_x_x____x_xx._x_xx____xxxxxxx_xx___x(start, lineDelta);
                }
            }
        }

        public _x__xxx_xxx_xx____xx___ GetSectionStart(Guid sectionId)
        {
            _x__xxx_xxx_xx____xx___ start, end;
            // Asks for the start only, so the scan stops at the header and end stays at the
            // placeholder value.
            GetSectionRange(sectionId, true, out start, out end);
            return start;
        }

        public _x__xxx_xxx_xx____xx___ GetSectionEnd(Guid sectionId)
        {
            _x__xxx_xxx_xx____xx___ end, start;
            GetSectionRange(sectionId, false, out start, out end);
            return end;
        }

        public void GetSectionRange(Guid sectionId, bool startOnly, out _x__xxx_xxx_xx____xx___ start, out _x__xxx_xxx_xx____xx___ end)
        {
            int headerLine = -1;
            int lastLine = -1;
            // Both outputs begin as the placeholder position, which is what end keeps when
            // startOnly returns early.
            start = end = _x__xxx_xxx_xx____xx___._xxx_xxxx_x__xxxx_x_xx;
            for (int i = 0; i < __x_x_xx_xxx_x__xxx_.Count; i++)
            {
                // A line counts as a header only if its length equals the header length field and
                // it starts with U+F405; the rest of the line is parsed as a Guid.
                if (__x_x_xx_xxx_x__xxx_[i].Length == _xx___xxx__x___x__xx_xx && __x_x_xx_xxx_x__xxx_[i][0] == '\uF405')
                {
                    Guid id = Guid.Parse(__x_x_xx_xxx_x__xxx_[i].Substring(1));
                    if (id == sectionId)
                    {
                        if (headerLine == -1)
                        {
                            headerLine = i;
                            start = new _x__xxx_xxx_xx____xx___(i + 1, 0);
                            if (startOnly)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // The same id appearing in two headers throws, naming the id and the
                            // second header's line.
                            throw new Exception(_xx_xx____x_xx_x_x_x____("Dr~yu@KE]\u001F5(7/\u000B\u0006\u001EW\u0017á¬", "") + string.Format("{0}", id) + _xx_xx____x_xx_x_x_x____("»ÃÝ\u0090", "k\raÁdj ×´üüÝ") + string.Format("{0}", i));
                        }
                    }
                    else if (headerLine != -1)
                    {
                        // The first header of a different section after the match ends the range
                        // on the line before it. For lines [header A, "x", "", header B, "y"],
                        // section A spans (1,0) to (2,0).
                        lastLine = i - 1;
                        break;
                    }
                }
            }
            // When no later header exists, the section runs to the document's last line.
            if (lastLine == -1)
            {
                lastLine = __x_x_xx_xxx_x__xxx_.Count - 1;
            }
            if (headerLine == -1)
            {
                throw new Exception(_xx_xx____x_xx_x_x_x____("", "õ\u0093Ê6å\u001D") + string.Format("{0}", sectionId));
            }
            // The end column is the length of the last line, so the range covers that line in
            // full, and an empty last line gives column 0.
            end = new _x__xxx_xxx_xx____xx___(lastLine, __x_x_xx_xxx_x__xxx_[lastLine].Length);
        }

        public Guid GetSectionIdAt(int line)
        {
            Guid? currentId = default;
            for (int i = 0; i < __x_x_xx_xxx_x__xxx_.Count; i++)
            {
                if (__x_x_xx_xxx_x__xxx_[i].Length == _xx___xxx__x___x__xx_xx && __x_x_xx_xxx_x__xxx_[i][0] == '\uF405')
                {
                    // Returns the id of the last header at or before the line; a header line
                    // belongs to its own section. A line before the first header throws.
                    if (line < i)
                    {
                        if (!currentId.HasValue)
                        {
                            throw new Exception(_xx_xx____x_xx_x_x_x____("¥\u009DÙrmlbtKE\u0012P$g*</\0\u0005\u0007\u001D\rãé´ùÇÏßÅÛå", "") + string.Format("{0}", line));
                        }
                        return currentId.Value;
                    }
                    else
                    {
                        currentId = Guid.Parse(__x_x_xx_xxx_x__xxx_[i].Substring(1));
                    }
                }
            }
            // Reached when the line is at or after the last header; throws only if the document
            // has no header at all.
            if (!currentId.HasValue)
            {
                throw new Exception(_xx_xx____x_xx_x_x_x____("", "¨Þ\u001CøÚ"));
            }
            return currentId.Value;
        }

        public Guid GetSectionIdAt(_x__xxx_xxx_xx____xx___ position)
        {
            return GetSectionIdAt(position._xxx_x__x_xx_xx_x_x_x_);
        }

        public Guid FirstSectionId
        {
            get
            {
                // The document must begin with a header line; otherwise this throws instead of
                // searching further.
                if (__x_x_xx_xxx_x__xxx_[0].Length != _xx___xxx__x___x__xx_xx || __x_x_xx_xxx_x__xxx_[0][0] != '\uF405')
                {
                    throw new Exception(_xx_xx____x_xx_x_x_x____(")\u001F\u000F÷ÿ²êÅÄÚÜÓ\u00ADê¸«ÿ\u0088\u0082\u0080ÛgowqqCI", ""));
                }
                return Guid.Parse(__x_x_xx_xxx_x__xxx_[0].Substring(1));
            }
        }

        public Guid LastSectionId
        {
            get
            {
                // Scans from the end so that the first header found is the last one; throws if no
                // header exists.
                for (int i = __x_x_xx_xxx_x__xxx_.Count - 1; i >= 0; i--)
                {
                    if (__x_x_xx_xxx_x__xxx_[i].Length == _xx___xxx__x___x__xx_xx && __x_x_xx_xxx_x__xxx_[i][0] == '\uF405')
                    {
                        return Guid.Parse(__x_x_xx_xxx_x__xxx_[i].Substring(1));
                    }
                }
                throw new Exception(_xx_xx____x_xx_x_x_x____("êÌÇÏâºµ´ª\u008C\u0083\u009DÚkz0yqQ\u000CW_'!!39", "\u009D9°\u001FczHº>"));
            }
        }

        public void SetSectionLabel(Guid sectionId, string label)
        {
            __x___x___x_x_xxxx___xx[sectionId].__x_xx_xxxx__x_xx_x__x_ = label;
        }

        public string GetSectionLabel(Guid sectionId)
        {
            return __x___x___x_x_xxxx___xx[sectionId].__x_xx_xxxx__x_xx_x__x_;
        }

        public void SetSectionCollapsed(Guid sectionId, bool collapsed)
        {
            __x___x___x_x_xxxx___xx[sectionId]._xx__x__xx__x____x_x____ = collapsed;
        }
    }
}
