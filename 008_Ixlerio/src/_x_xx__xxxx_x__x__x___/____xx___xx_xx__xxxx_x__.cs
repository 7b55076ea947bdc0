/*
 * Answers whether a line lies in a marked range or section, and manages sections identified by
 * Guid, with thin pass-throughs to an undo manager. Two line-indexed structures drive the queries.
 * The first is a list of range items, each with a line, a kind and a state; RecalculateRangeStates
 * writes those states and IsInSection reads them. The second is the line list, where a section
 * begins at a header line made of U+F405 followed by the section's Guid. A dictionary of section
 * entries, keyed by the same Guid, holds per-section tags and flags; InsertSection writes both the
 * entry and the header line. GetSectionOffsets is the shared primitive that text reads, text
 * writes, start and end queries and marker scans use to locate a section.
 */
using System;
using System.Collections.Generic;
using _x_x__x__x___xxx_xxxxx;
using _x_xxxxx_xxx___x_x;
using ______x___xxx____xxx___xxx_.__xx_x_x__x___x___x__;
using ______x___xxx____xxx___xxx_.______x_xx____________xx_x;
using WelreLio;
using WelreLio.Sys;
using WelreLio.Sys.____x_x_xxx;
using WelreLio.TB.UI;
using _x_xxx_____x_x____xxx_x;
using _x_xxxxxx______x_xx___x;
using _x_x__x__x___xxx_xxxxx._xxxx_xxx___xx___x___;
using System.Text.RegularExpressions;
using Ixlerio._xxx_x__x__x__x_xx___._xx__xxxx__x_xx;
using Ixlerio._x_x__xxxxx______x_x._x_x___x___x____x_x;
using Ixlerio._x_x__xxxxx______x_x.__x__xx_xxx_x;
using Ixlerio._x_x__xxxxx______x_x;
using Ixlerio._xx_x__xxx_xxx_xx;
using Ixlerio._x_xxx_xx__xxxx.______x_xxxx_x__x____x;
using Ixlerio._x_xxx_xx__xxxx.______x_xxxx_x__x____x.__x_x__xxx__x_;
using Ixlerio._x_xxx_xx__xxxx.__xx_x_x__x___x___x__;
using Ixlerio._x_xxx_xx__xxxx.______x_xxxx_x__x____x._x__x_xx;
using Ixlerio._x_xxx_xx__xxxx.______x_xxxx_x__x____x.__xxxx___xx;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    public partial class ____xx___xx_xx__xxxx_x__
    {
        private void RecalculateRangeStates()
        {
            bool foundStart = false;
            int endIndex = -1;
            for (int j = 0; j < ___x_xxxxxx__x_xxxx__xx_.Count; j++)
            {
                ____xx___xx_xx__xxxx_x__.___x___xxx__xx__x_x_xxx item = ___x_xxxxxx__x_xxxx__xx_[j];
                if (item._xxx_xx__x_xxxx_xxxxxxx == ____xx___xx_xx__xxxx_x__._x_x__x__x____x_xxx_xx_._x_xxxx___x_x_x_x_x__x__)
                {
                    item.__xx___x_x__x_x__x_xx = foundStart ? ____xx___xx_xx__xxxx_x__._xxxxx__x____xx__x___.___x___x___xxxxx___x____ : ____xx___xx_xx__xxxx_x__._xxxxx__x____xx__x___._xxxx_xxxx_xxxx___xxx__;
                    foundStart = !foundStart;
                    endIndex = j;
                }
                else if (foundStart)
                    item.__xx___x_x__x_x__x_xx = ____xx___xx_xx__xxxx_x__._xxxxx__x____xx__x___.__x_x__xxxxx__xx__x__xxx;
                else
                    item.__xx___x_x__x_x__x_xx = ____xx___xx_xx__xxxx_x__._xxxxx__x____xx__x___._____x_xx_____x____x_xx_;
            }
            // An odd count of marker items leaves the last one open. That item is demoted to the
            // inside state, and every later item is reset to outside, replacing the inside states
            // the loop gave them.
            if (foundStart)
            {
                ___x_xxxxxx__x_xxxx__xx_[endIndex].__xx___x_x__x_x__x_xx = ____xx___xx_xx__xxxx_x__._xxxxx__x____xx__x___.__x_x__xxxxx__xx__x__xxx;
                foundStart = false;
                for (int j = endIndex + 1; j < ___x_xxxxxx__x_xxxx__xx_.Count; j++)
                    ___x_xxxxxx__x_xxxx__xx_[j].__xx___x_x__x_x__x_xx = ____xx___xx_xx__xxxx_x__._xxxxx__x____xx__x___._____x_xx_____x____x_xx_;
            }
            // Clears the flag field once every item has been given a fresh state.
            _xxx_xxxxx__x_x_x__xxx_x = false;
        }
        public bool IsInMarkerSection(int line)
        {
            return IsInSection(line, ____xx___xx_xx__xxxx_x__._x_x__x__x____x_xxx_xx_._x_xxxx___x_x_x_x_x__x__);
        }
        public bool IsInFieldSection(int line)
        {
            return IsInSection(line, ____xx___xx_xx__xxxx_x__._x_x__x__x____x_xxx_xx_._xx___xxx_xx_x_xx_x_x);
        }
        /// <summary>
        /// Single-point form: the offset serves as both ends of the span.
        /// </summary>
        public bool TryGetFieldRange(_x______x_xx____x_x_x_xx offset, out _xxxx_xxxxxxxxxx__xx_ range)
        {
            return TryGetFieldRange(offset, offset, out range);
        }
        /// <summary>
        /// Succeeds only when the span sits on one line, outside any marker range, within group 2
        /// of some match of the field pattern on that line; the first such match wins. Both bounds
        /// are inclusive, so a caret just after the group's last character still counts. Example:
        /// group 2 at index 5 with length 4 covers columns 5 to 9, and an offset at column 9 yields
        /// the range (line,5)-(line,9).
        /// </summary>
        public bool TryGetFieldRange(_x______x_xx____x_x_x_xx start, _x______x_xx____x_x_x_xx end, out _xxxx_xxxxxxxxxx__xx_ range)
        {
            // Fails at once if the flag field is false, if the span crosses lines, or if the line
            // is inside a marker range.
            if (!__xx_x__x_xxxxxx___ || start.__x_xxx__x____xxx_x_xxx != end.__x_xxx__x____xxx_x_xxx || IsInMarkerSection(start.__x_xxx__x____xxx_x_xxx))
            {
                range = null;
                return false;
            }
            string text = ___xx_x__xx_xx_xxxx_x_xx(start.__x_xxx__x____xxx_x_xxx);
            foreach (Match item in __xxx___xxx_xx___xx_x__.__x___x_xx_x__x__xx__xx.Matches(text))
            {
                int num = item.Groups[2].Index;
                int num2 = num + item.Groups[2].Length;
                if (num <= start._x__x__xxx__x__xx__xx_x_ && num2 >= end._x__x__xxx__x__xx__xx_x_)
                {
                    range = new _xxxx_xxxxxxxxxx__xx_(new _x______x_xx____x_x_x_xx(start.__x_xxx__x____xxx_x_xxx, num), new _x______x_xx____x_x_x_xx(start.__x_xxx__x____xxx_x_xxx, num2));
                    return true;
                }
            }
            range = null;
            return false;
        }
        /// <summary>
        /// A span is editable only when both ends are on field-section lines and both columns fall
        /// in a half-open window. The window runs from the second value up to, but not including,
        /// the next-to-last value of the array computed from the start line's text. A non-empty
        /// span must also contain no match of the second pattern. Both columns are checked against
        /// bounds taken from the start line only.
        /// </summary>
        public bool IsEditableSpan(_x______x_xx____x_x_x_xx start, _x______x_xx____x_x_x_xx end)
        {
            if (!__xx_x__x_xxxxxx___ || !IsInFieldSection(start.__x_xxx__x____xxx_x_xxx) || !IsInFieldSection(end.__x_xxx__x____xxx_x_xxx))
            {
                return false;
            }
            int[] array = __xxx___xxx_xx___xx_x__.__x_xx_x__xx_x____xx_xx_(___xx_x__xx_xx_xxxx_x_xx(start.__x_xxx__x____xxx_x_xxx), true);
            if (start._x__x__xxx__x__xx__xx_x_ < array[1] || start._x__x__xxx__x__xx__xx_x_ >= array[array.Length - 2] || end._x__x__xxx__x__xx__xx_x_ < array[1] || end._x__x__xxx__x__xx__xx_x_ >= array[array.Length - 2])
            {
                return false;
            }
            // An empty span, where start equals end, skips the pattern test and is editable once
            // the bounds pass.
            if (start != end)
            {
                string text = _xxxx__x_xx_x_xxx___(start, end, false);
                return __xxx___xxx_xx___xx_x__._x__x_xx_____xx_x_xx_x_.Matches(text).Count == 0;
            }
            return true;
        }
        public bool IsInContentSection(int line)
        {
            return IsInSection(line, ____xx___xx_xx__xxxx_x__._x_x__x__x____x_xxx_xx_._x_xx_xxxx____xxx_x__x_x);
        }
        /// <summary>
        /// Replays items in list order, keeping the latest candidate range for the given kind as an
        /// inclusive line window [num, num2]. An outside item narrows the window to its own line.
        /// An opening item starts it on the next line with no upper bound. A closing item ends it
        /// on the previous line, and an inside item leaves it unchanged. Items of other kinds only
        /// serve to stop the scan.
        /// </summary>
        private bool IsInSection(int line, ____xx___xx_xx__xxxx_x__._x_x__x__x____x_xxx_xx_ kind)
        {
            if (!__xx_x__x_xxxxxx___)
            {
                return false;
            }
            // Both bounds start at int.MaxValue, so any line below int.MaxValue is out of range
            // until an item of the kind has been seen.
            int num = int.MaxValue;
            int num2 = int.MaxValue;
            for (int i = 0; i < ___x_xxxxxx__x_xxxx__xx_.Count; i++)
            {
                ____xx___xx_xx__xxxx_x__.___x___xxx__xx__x_x_xxx item = ___x_xxxxxx__x_xxxx__xx_[i];
                // A null entry is logged with its index and skipped rather than aborting the
                // query.
                if (item == null)
                {
                    _xx___x__x_xxx_xx_xx__._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(string.Concat(___x__x_xx_x_xx__x_xx("ÖîõðÏÉ\u008E×Ó±®´ªÿ", "vý<Ów\u0084¿\u001CwMz"), $"{i}", "] is null"), Array.Empty<object>()), 1079);
                    continue;
                }
                if (item._xxx_xx__x_xxxx_xxxxxxx == kind)
                {
                    if (item.__xx___x_x__x_x__x_xx == ____xx___xx_xx__xxxx_x__._xxxxx__x____xx__x___._____x_xx_____x____x_xx_)
                        num = (num2 = item.___xx_____x____x_xxx_x);
                    else if (item.__xx___x_x__x_x__x_xx == ____xx___xx_xx__xxxx_x__._xxxxx__x____xx__x___._xxxx_xxxx_xxxx___xxx__)
                    {
                        num = item.___xx_____x____x_xxx_x + 1;
                        num2 = int.MaxValue;
                    }
                    else if (item.__xx___x_x__x_x__x_xx == ____xx___xx_xx__xxxx_x__._xxxxx__x____xx__x___.___x___x___xxxxx___x____)
                        num2 = item.___xx_____x____x_xxx_x - 1;
                }
                if (item.___xx_____x____x_xxx_x >= line)
                {
                    break;
                }
            }
            return line >= num && line <= num2;
        }
        /// <summary>
        /// True only when the first item found exactly on the line has the kind tested here. The
        /// scan gives up once items pass the line, so later items on the same line are never
        /// consulted.
        /// </summary>
        public bool IsAnchorLine(int line)
        {
            for (int i = 0; i < ___x_xxxxxx__x_xxxx__xx_.Count; i++)
            {
                ____xx___xx_xx__xxxx_x__.___x___xxx__xx__x_x_xxx item = ___x_xxxxxx__x_xxxx__xx_[i];
                if (item.___xx_____x____x_xxx_x == line)
                {
                    if (item._xxx_xx__x_xxxx_xxxxxxx == ____xx___xx_xx__xxxx_x__._x_x__x__x____x_xxx_xx_.__xx_xxxx__xx_x_xxxx_x_x)
                        return true;
                    return false;
                }
                if (item.___xx_____x____x_xxx_x > line)
                {
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Collects the line of every field-kind item whose line lies between the two offsets'
        /// lines, inclusive. Columns are ignored and order follows the item list. The out list is
        /// empty, not null, when nothing matches.
        /// </summary>
        public void GetFieldLines(_x______x_xx____x_x_x_xx from, _x______x_xx____x_x_x_xx to, out List<int> lines)
        {
            List<____xx___xx_xx__xxxx_x__.___x___xxx__xx__x_x_xxx> list = ___x_xxxxxx__x_xxxx__xx_.FindAll((____xx___xx_xx__xxxx_x__.___x___xxx__xx__x_x_xxx range) => range._xxx_xx__x_xxxx_xxxxxxx == ____xx___xx_xx__xxxx_x__._x_x__x__x____x_xxx_xx_._xx___xxx_xx_x_xx_x_x);
            lines = new List<int>();
            foreach (____xx___xx_xx__xxxx_x__.___x___xxx__xx__x_x_xxx item in list)
            {
                if (item.___xx_____x____x_xxx_x >= from.__x_xxx__x____xxx_x_xxx && item.___xx_____x____x_xxx_x <= to.__x_xxx__x____xxx_x_xxx)
                {
                    lines.Add(item.___xx_____x____x_xxx_x);
                }
            }
        }
        /// <summary>
        /// Undo and redo both report false while the flag field tested here is true, whatever the
        /// undo manager's state; HasUndoHistory and UndoDescription ignore that flag.
        /// </summary>
        public bool CanUndo
        {
            get
            {
                if (!_xx_xxx___x_x____xxxx_x_)
                {
                    return _xxx_x_______x___xx._x______xx_xx_x__x_____x;
                }
                return false;
            }
        }
        public bool CanRedo
        {
            get
            {
                if (!_xx_xxx___x_x____xxxx_x_)
                {
                    return _xxx_x_______x___xx.__xxxxx_xxxx_xxx__xx_;
                }
                return false;
            }
        }
        public bool HasUndoHistory
        {
            get
            {
                return _xxx_x_______x___xx.__x__x__x__xxxx___x_xxx;
            }
        }
        public string UndoDescription
        {
            get
            {
                return _xxx_x_______x___xx._x____xxx___x_xxx_x_x__;
            }
        }
        /// <summary>
        /// While the same flag is true, the call is dropped and the callback is never handed to the
        /// manager, so the caller gets no completion call.
        /// </summary>
        public void Undo(_xx__xxx_xx_x___xx_xxx__ message, Action<_xx__xxx_xx_x___xx_xxx__> callback)
        {
            if (!_xx_xxx___x_x____xxxx_x_)
            {
                _xxx_x_______x___xx._xx__xx_xxxxx_x_xxxx__xx(message, callback);
            }
        }
        /// <summary>
        /// Unlike Undo and Redo, this is not gated by the flag.
        /// </summary>
        public void ClearUndoHistory()
        {
            _xxx_x_______x___xx.__x__xx_x_xxx_xx_xx___xx();
        }
        public void Redo(_xx__xxx_xx_x___xx_xxx__ message, Action<_xx__xxx_xx_x___xx_xxx__> callback)
        {
            if (!_xx_xxx___x_x____xxxx_x_)
            {
                _xxx_x_______x___xx.______xx__x__x_xx__x_xx(message, callback);
            }
        }
        public string DocumentName
        {
            get;
            private set;
        }
        public bool ContainsSection(Guid id)
        {
            return _x______x___x_x___x_x__.ContainsKey(id);
        }
        /// <summary>
        /// With no section entries, the new section is added with no predecessor. Otherwise it goes
        /// after the section whose header is last in the line list, which is looked up from the
        /// lines rather than the dictionary.
        /// </summary>
        public Guid AddSection(int sectionType, Guid? id = null)
        {
            if (_x______x___x_x___x_x__.Count == 0)
            {
                return InsertSection(null, sectionType, id);
            }
            return InsertSection(LastSectionId, sectionType, id);
        }
        /// <summary>
        /// The entry is registered in the section dictionary first, and Dictionary.Add throws
        /// ArgumentException on a duplicate id before any line changes. The returned Guid is the
        /// one held by the new entry, so callers that pass null get the id the entry chose.
        /// </summary>
        public Guid InsertSection(Guid? afterId, int sectionType, Guid? id = null)
        {
            ____xx___xx_xx__xxxx_x__._x_x__xxx____x_x_xx_ entry = new ____xx___xx_xx__xxxx_x__._x_x__xxx____x_x_xx_(sectionType, id);
            _x______x___x_x___x_x__.Add(entry._x_x__xx_xxx_____x_xxx, entry);
            // Without a predecessor, the header and an empty body line are appended straight to
            // the line list, bypassing the insert routine. The line metadata list therefore gets
            // two matching records, the helper is called with the new header's index (Count - 2),
            // and the change event is raised here.
            if (!afterId.HasValue)
            {
                _xxxxx_x_x_x_xxx_x_x___x.Add($"{'\uF405'}{entry._x_x__xx_xxx_____x_xxx}");
                _xxxxx_x_x_x_xxx_x_x___x.Add("");
                __xx__xxxx__x__xx_x_____.Add(new ____xx___xx_xx__xxxx_x__.____xxxxxxx____x_xxx(____xx___xx_xx__xxxx_x__.__xxx___x__x__xx___x___x._x____xx_xx_x____xx_xxxx, 0, 0));
                __xx__xxxx__x__xx_x_____.Add(new ____xx___xx_xx__xxxx_x__.____xxxxxxx____x_xxx(____xx___xx_xx__xxxx_x__.__xxx___x__x__xx___x___x._x____xx_xx_x____xx_xxxx, 0, 0));
                ______x_x_____xx________(_xxxxx_x_x_x_xxx_x_x___x.Count - 2);
                ____xxxxx_xxxxxx__x___x?.Invoke(this, new _x_xx_x___xx_xxxx__x_xx(_____x__xxx_xxx_xxxxxx.__xx____xxx__x_xxxx_xx_x, 0, 2, true, true, __xxx____x_xxx__xxx____._xx_xxxx_x__xxx__xxx_x, new _xx__xxx_xx_x___xx_xxx__(new ___xx_x_x_x__xx__xxx__xx())));
            }
            else
            {
                // The check on the preceding section runs before the insert. When its result was
                // false, the follow-up call on that section runs after the insert.
                bool docWasClean = _____xxxxx___x________x(afterId.Value);
                // The new header text is inserted at the end offset of the preceding section, so
                // the new header follows that section's body.
                GetSectionOffsets(afterId.Value, false, out var rangeLeftOffset, out var rangeRightOffset);
                _x_x_xxx__x__x_x_x_x_x(rangeRightOffset, string.Concat(___x__x_xx_x_xx__x_xx("ì", "Ô\u0094-PQ\nã"), $"{'\uF405'}{entry._x_x__xx_xxx_____x_xxx}", ___x__x_xx_x_xx__x_xx("Q", "\u0019ç±¨Ô\u0006")), new _xx__xxx_xx_x___xx_xxx__(new ___xx_x_x_x__xx__xxx__xx()), out bool _, out bool _);
                if (!docWasClean)
                    _x_xxxx__xx_xx_x___x_xxx(afterId.Value, false);
            }
            // This entry flag is cleared on both paths once the header is in place.
            entry.___xx__xx__x___________ = false;
            return entry._x_x__xx_xxx_____x_xxx;
        }
        /// <summary>
        /// Reads from the first body line after the header to the end of the last body line,
        /// passing true to the reader, then runs the result through the transform helper.
        /// </summary>
        public string GetSectionText(Guid id)
        {
            GetSectionOffsets(id, false, out var rangeLeftOffset, out var rangeRightOffset);
            string text = _xxxx__x_xx_x_xxx___(rangeLeftOffset, rangeRightOffset, true);
            return ____xxx_x_x_x_x__x_x_x__(text);
        }
        /// <summary>
        /// Returns the text of the field around the offset, or a fixed fallback string when the
        /// offset is in no field.
        /// </summary>
        public string GetFieldText(_x______x_xx____x_x_x_xx offset)
        {
            if (TryGetFieldRange(offset, out var range))
            {
                return _xxxx__x_xx_x_xxx___(range.___xx__xxxx_x_x__, range._xxxx___xx__x__xxxx_x_xx, false);
            }
            return ___x__x_xx_x_xx__x_xx("\u008C©»¾ý\u0090\u008E\u008A\u008D!f`b=BDGW$i`{", "ö×A±lÐ\u0085>");
        }
        /// <summary>
        /// Scans every body line of the section for U+F407 characters, which must come in pairs on
        /// one line; only the first of each pair is recorded. Example: a line of a, U+F407, b,
        /// U+F407, c yields column 1 and skips the closing one at column 3. A line holding a single
        /// U+F407 throws with the line index.
        /// </summary>
        public List<_x______x_xx____x_x_x_xx> GetMarkerOffsets(Guid id)
        {
            List<_x______x_xx____x_x_x_xx> list = new List<_x______x_xx____x_x_x_xx>();
            GetSectionOffsets(id, false, out var rangeLeftOffset, out var rangeRightOffset);
            for (int i = rangeLeftOffset.__x_xxx__x____xxx_x_xxx; i <= rangeRightOffset.__x_xxx__x____xxx_x_xxx; i++)
            {
                string text = ___xx_x__xx_xx_xxxx_x_xx(i);
                int num = text.IndexOf('\uF407');
                while (num != -1)
                {
                    list.Add(new _x______x_xx____x_x_x_xx(i, num));
                    num = text.IndexOf('\uF407', num + 1);
                    if (num == -1)
                    {
                        throw new Exception(string.Concat(___x__x_xx_x_xx__x_xx("ÉâáêÉÉÉ\u0095ø±¥¡\u0088°\u0095\u0084\u0080\u0092ldEwxAAQx*(\"6=\u0011\t\u0001Zèæ¯úôÊÎ\u0092", "qÏ\u0082À\u008CÕ\u000C~4"), $"{i}"));
                    }
                    // Moves past the closing character to look for the next pair.
                    num = text.IndexOf('\uF407', num + 1);
                }
            }
            return list;
        }
        /// <summary>
        /// The whole replace runs under the lock object field, so other calls taking the same lock
        /// wait until the removal, insertion and undo bookkeeping are done.
        /// </summary>
        public void SetSectionText(Guid id, string text)
        {
            lock (_xxxx___xx_xxxxxx_x____)
            {
                // Null is treated as empty text.
                if (text == null)
                {
                    text = "";
                }
                GetSectionOffsets(id, false, out var rangeLeftOffset, out var rangeRightOffset);
                bool changed;
                // The call over the whole old body comes first, so the new text is inserted at the
                // left offset where the old body began.
                _x_x__xxxxxx_xxx__xxxx_(rangeLeftOffset, rangeRightOffset, __xxx____x_xxx__xxx____._xx_xxxx_x__xxx__xxx_x, new _xx__xxx_xx_x___xx_xxx__(new ___xx_x_x_x__xx__xxx__xx()), out changed, false);
                text = text.Replace(___x__x_xx_x_xx__x_xx("B\\", "Àf\u0006\"3®"), ___x__x_xx_x_xx__x_xx("X", ""));
                _x_x_xxx__x__x_x_x_x_x(rangeLeftOffset, text, new _xx__xxx_xx_x___xx_xxx__(new ___xx_x_x_x__xx__xxx__xx()), out changed, out bool _);
                ___x____xx____x__xxxxxxx(id);
                _x______x___x_x___x_x__[id].___xx__xx__x___________ = false;
                _xxx_x_______x___xx._x_x___x_xxx_xxx_xx___x(rangeLeftOffset, rangeRightOffset);
                GetSectionOffsets(id, false, out var _, out var rangeRightOffsetAfter);
                int num = rangeRightOffsetAfter.__x_xxx__x____xxx_x_xxx - rangeRightOffset.__x_xxx__x____xxx_x_xxx;
                if (num != 0)
                {
                    _xxx_x_______x___xx.___x__x_xxx___xx___xxx__(rangeLeftOffset, num);
                }
            }
        }
        /// <summary>
        /// With startOnly true, the scan returns at the header and skips the search for the section
        /// end.
        /// </summary>
        public _x______x_xx____x_x_x_xx GetSectionStart(Guid id)
        {
            GetSectionOffsets(id, true, out var rangeLeftOffset, out var _);
            return rangeLeftOffset;
        }
        public _x______x_xx____x_x_x_xx GetSectionEnd(Guid id)
        {
            GetSectionOffsets(id, false, out var _, out var rangeRightOffset);
            return rangeRightOffset;
        }
        /// <summary>
        /// A section runs from the line after its header to the line before the next header, or to
        /// the last line. Example: lines [header A, x, header B, yy] give A as (1,0)-(1,1) and B as
        /// (3,0)-(3,2). Throws if no header carries the id.
        /// </summary>
        public void GetSectionOffsets(Guid id, bool startOnly, out _x______x_xx____x_x_x_xx rangeLeftOffset, out _x______x_xx____x_x_x_xx rangeRightOffset)
        {
            int num = -1;
            int num2 = -1;
            // Both outputs get the default offset first, so they are assigned on the early-return
            // path too.
            rangeLeftOffset = (rangeRightOffset = _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x);
            for (int i = 0; i < _xxxxx_x_x_x_xxx_x_x___x.Count; i++)
            {
                // A header line is recognized by its exact length, taken from the field compared
                // here, and a leading U+F405. The rest of the line is parsed as a Guid, and
                // Guid.Parse throws FormatException if it is not one.
                if (_xxxxx_x_x_x_xxx_x_x___x[i].Length == _x_x__x_x_xxxxx_xxxxxx_ && _xxxxx_x_x_x_xxx_x_x___x[i][0] == '\uF405')
                {
                    Guid other = Guid.Parse(_xxxxx_x_x_x_xxx_x_x___x[i].Substring(1));
                    if (other == id)
                    {
                        if (num == -1)
                        {
                            num = i;
                            rangeLeftOffset = new _x______x_xx____x_x_x_xx(i + 1, 0);
                            if (startOnly)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // A repeated header for the same id throws only if it comes before any
                            // other section's header, because the first foreign header ends the
                            // scan.
                            throw new Exception(string.Concat(___x__x_xx_x_xx__x_xx("E}\u007FztGJF\\`4+6(\n\u0005\u001FX\u0016â\u00AD", "\u0005âUÃl¼\u00A0"), $"{other}", ___x__x_xx_x_xx__x_xx("Ñ\u0099t'", "ÐN\u0097;àXÖ±Rè"), $"{i}"));
                        }
                    }
                    else if (num != -1)
                    {
                        num2 = i - 1;
                        break;
                    }
                }
            }
            // With no later header, the section ends on the document's last line.
            if (num2 == -1)
            {
                num2 = _xxxxx_x_x_x_xxx_x_x___x.Count - 1;
            }
            if (num == -1)
            {
                throw new Exception(string.Concat(___x__x_xx_x_xx__x_xx("ÐïòìöÉÃ\u0094Õ\u00AD½ð±±\u0090\u0082\u0097Ú", ""), $"{id}"));
            }
            // The end column is the full length of the last body line.
            rangeRightOffset = new _x______x_xx____x_x_x_xx(num2, _xxxxx_x_x_x_xxx_x_x___x[num2].Length);
        }
        public Guid GetSectionId(int line)
        {
            Guid? guid = null;
            for (int i = 0; i < _xxxxx_x_x_x_xxx_x_x___x.Count; i++)
            {
                if (_xxxxx_x_x_x_xxx_x_x___x[i].Length == _x_x__x_x_xxxxx_xxxxxx_ && _xxxxx_x_x_x_xxx_x_x___x[i][0] == '\uF405')
                {
                    if (line < i)
                    {
                        if (!guid.HasValue)
                        {
                            throw new Exception("BeforeTextOffset is before first guid " + line);
                        }
                        return guid.Value;
                    }
                    guid = Guid.Parse(_xxxxx_x_x_x_xxx_x_x___x[i].Substring(1));
                }
            }
            if (!guid.HasValue)
            {
                throw new Exception(___x__x_xx_x_xx__x_xx("aEFP2\"n13\0\u001F\u001C\u001D\u0011ò\u00ADüúÆ\u0089ÞØ\u009E¬¨\u00A0", "#îÞ3Ú"));
            }
            return guid.Value;
        }
        public Guid GetSectionId(_x______x_xx____x_x_x_xx offset)
        {
            return GetSectionId(offset.__x_xxx__x____xxx_x_xxx);
        }
        public Guid FirstSectionId
        {
            get
            {
                if (_xxxxx_x_x_x_xxx_x_x___x[0].Length != _x_x__x_x_xxxxx_xxxxxx_ || _xxxxx_x_x_x_xxx_x_x___x[0][0] != '\uF405')
                {
                    throw new Exception("Either header section or offset(0) is missing");
                }
                return Guid.Parse(_xxxxx_x_x_x_xxx_x_x___x[0].Substring(1));
            }
        }
        /// <summary>
        /// Scans from the bottom, so the first header found belongs to the last section; throws
        /// when no line is a header.
        /// </summary>
        public Guid LastSectionId
        {
            get
            {
                for (int num = _xxxxx_x_x_x_xxx_x_x___x.Count - 1; num >= 0; num--)
                {
                    if (_xxxxx_x_x_x_xxx_x_x___x[num].Length == _x_x__x_x_xxxxx_xxxxxx_ && _xxxxx_x_x_x_xxx_x_x___x[num][0] == '\uF405')
                    {
                        return Guid.Parse(_xxxxx_x_x_x_xxx_x_x___x[num].Substring(1));
                    }
                }
                throw new Exception(___x__x_xx_x_xx__x_xx("CwnP\u000BA\\#3':2C\u0003\u0002X\u0011éù´ÿÇÏÙÙÛ¡", ""));
            }
        }
        /// <summary>
        /// The tag and flag accessors index the section dictionary directly, so an unknown id
        /// throws KeyNotFoundException. They change no lines.
        /// </summary>
        public void SetSectionTag(Guid id, string tag)
        {
            _x______x___x_x___x_x__[id]._x__xxx_xxxxxxx______x_x = tag;
        }
        public string GetSectionTag(Guid id)
        {
            return _x______x___x_x___x_x__[id]._x__xxx_xxxxxxx______x_x;
        }
        public void SetSectionCollapsed(Guid id, bool value)
        {
            _x______x___x_x___x_x__[id].___x______x_xxx__x_x__x = value;
        }
        public void SetSectionHighlighted(Guid id, bool value)
        {
            _x______x___x_x___x_x__[id]._xx__x___xxx_x___x___x_ = value;
        }
        public bool IsSectionCollapsed(Guid id)
        {
            return _x______x___x_x___x_x__[id].___x______x_xxx__x_x__x;
        }
        public void SetSectionLocked(Guid id, bool value)
        {
            _x______x___x_x___x_x__[id]._xxxxx_xx__x_x_x__xx__x_ = value;
        }
        public bool IsSectionLocked(Guid id)
        {
            return _x______x___x_x___x_x__[id]._xxxxx_xx__x_x_x__xx__x_;
        }
    }
}
