/*
 * Turns a document line into a row of display cells for the organizer's layout. The line-info
 * builder classifies the line as code, a checklist entry, a numbered or plain bullet, or another
 * kind. The line builder then takes one of two paths. Code lines get one cell per raw character.
 * Other lines are laid out by the organizer, and each segment is converted to cells.
 * Zero-character cells from the state's three positions are slipped in at their columns, and every
 * cell's styling is copied from its source segment.
 */
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Ixlerio;
using System.Linq;
using Ixlerio._xxxx_x__xx_x_x_xxxx__;
using Newtonsoft.Json;
using SkiaSharp;
using Ixlerio._x__x_xxx_xx______________;
using ReverseMarkdown.Converters;
using Ixlerio._xx__x_xx_xx__x_______x_xxx;
using System.Web;
using Ixlerio._x_xxx_xx__xx__xx_xx_x___x_;
using Ixlerio._x_x___xxx__xx_x__xx_x;
using Ixlerio._xxx___xxx_xxxxx__x;
using Ixlerio._x__x_xxx______x_x__x_;
using Ixlerio._xxxx_x___xxx_x__x_xx_xx._x_____x_x_xx_x__x_;
using System.Text.Json;
using Ixlerio._xxxx_x_x__xx_x___x__xxx;
using System.Diagnostics.Metrics;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
    public partial class _xx_x_x__x_xxx_x_x____
    {
        /// <summary>
        /// Organizer supplied at construction; every document query and the layout call go through
        /// it.
        /// </summary>
        private readonly IIxlerioOrganizer _x__x_xxx_x______x_x__x_;
        /// <summary>
        /// Re-reads the organizer's member on each access rather than caching it, so it always
        /// reflects the organizer's current value.
        /// </summary>
        private _x_x__x____xxxx_x_xx___ _x___xxxx_xx_x___xx____
        {
            get { return _x__x_xxx_x______x_x__x_.____xx___xx_x_xxx___xx__; }
        }
        /// <summary>
        /// String settings taken from static members of _xx_x__xx_x_xxxxx__x_xx when each instance
        /// is created.
        /// </summary>
        private readonly String _xxx_x___x___x__xx_____ = _xx_x__xx_x_xxxxx__x_xx._xxxx_xxxx_x____x___xx_._x_x__xx____xx_x_xxxxxx_;
        private readonly String _xxx_x_x_____xx_xx_xxxx_ = _xx_x__xx_x_xxxxx__x_xx._xx_xxx_xxx_xxxx_x__x__x._x_x__xx____xx_x_xxxxxx_;
        private readonly String ___x__xx_x_x_x_xx_x__x_ = _xx_x__xx_x_xxxxx__x_xx._x_x_xxx____xxxxxxxx__._x_x__xx____xx_x_xxxxxx_;
        private readonly String _____x_xx_____x_xx___x__ = _xx_x__xx_x_xxxxx__x_xx._xxxxx_x_x___x__xx__x._x_x__xx____xx_x_xxxxxx_;
        private readonly String _x___xxxx_xxxxx_x_x_x_xx = _xx_x__xx_x_xxxxx__x_xx._xxxxx_x_x___x__xx__x._x_xx____x_____xx___xxx;
        private readonly String __xx__xxx_xx_x__xx_xx_xx = _xx_x__xx_x_xxxxx__x_xx.__x_x____x_xx_x__xx_x_xx._x_x__xx____xx_x_xxxxxx_;
        private readonly String _x_x_xxx__xx__xx_x_x = _xx_x__xx_x_xxxxx__x_xx.__x_x____x_xx_x__xx_x_xx._x_xx____x_____xx___xxx;
        private readonly String __xxx__x_x__x__x__x__xx_ = _xx_x__xx_x_xxxxx__x_xx.____x__xxx_x_____xx_._x_x__xx____xx_x_xxxxxx_;
        private readonly String __x__x__xxx_____x_x_xxx_ = _xx_x__xx_x_xxxxx__x_xx.__xxxxx_x__xx_x_x___xx__._x_x__xx____xx_x_xxxxxx_;
        private readonly string _x___xx__x____xx__xxx = _xx_x__xx_x_xxxxx__x_xx._x__x_____xxx_x__xx_xx;
        internal _xx_x_x__x_xxx_x_x____(IIxlerioOrganizer organizer)
        {
            _x__x_xxx_x______x_x__x_ = organizer;
        }

        /// <summary>
        /// Builds the per-line info from the raw text. Code lines return straight after setting
        /// their flag, so none of the bullet fields are filled for them.
        /// </summary>
        private _xx__x_x___x_x___x_____ _x_x_xx___x__xx_x___x_x_(String lineText, int lineIndex)
        {
            _xx__x_x___x_x___x_____ info = new _xx__x_x___x_x___x_____();
            bool isCodeLine = _x___xxxx_xx_x___xx____._x_____xxx_xx__x__x__xx(lineIndex);
            if (isCodeLine)
            {
                info.___xx_x_xx_x_x____xxx__x = true;
                return info;
            }

            ____xx_x_xxxx_x_xxx__x_ bulletKind;
            _x____xx__x__xx_xxx_xxx alignment;
            int indent, prefixLength, level;
            // isCodeLine is always false here because the true case has already returned. The
            // parser reports the bullet kind plus alignment, indent, prefix length and level
            // through out parameters.
            bulletKind = _xx_x__xx_x_xxxxx__x_xx._xxxxxxx____x_x____(lineText, isCodeLine, out alignment, out indent, out prefixLength, out level, null);
            info._xx_x____x_x__x_x__ = indent;
            info.__xx__xxxxx__x__x_xxx_ = level;
            info.__xx_____xxx_xxxx_x_xx__ = alignment;
            // Everything after the bullet prefix. This is what the number, and the value for the
            // fallback branch, are read from.
            var content = lineText.Substring(prefixLength);
            // When this line check passes, it takes priority over every bullet kind, so none of
            // the branches below run.
            if (_x___xxxx_xx_x___xx____._xxxxx_x__xx_x__xxxxx_xx(lineIndex))
            {
                info._x___x_x___xxx_xx___ = true;

            }
            else if (bulletKind == ____xx_x_xxxx_x_xxx__x_.BulletOrdered)
            {
                info.____x___xxx__xx___xx = _xx_x__xx_x_xxxxx__x_xx._xx____xxxx___xxxx_x_(content);
            }
            else if (bulletKind == ____xx_x_xxxx_x_xxx__x_.BulletTodo)
            {
                info.__xxxxxx___x_xxxx__x_x_x = ___xxxx_xx_xx_xx_xxxxx_._x___x_x_x_xxxxx___xx_;
            }
            else if (bulletKind == ____xx_x_xxxx_x_xxx__x_.BulletDone)
            {
                info.__xxxxxx___x_xxxx__x_x_x = ___xxxx_xx_xx_xx_xxxxx_.__xx_xx___xxx__x_____x_;
            }
            else if (bulletKind == ____xx_x_xxxx_x_xxx__x_.BulletUnordered)
            {
                info._x____x_x__x_xxx_x__xxx = true;
            }
            else
            {
                // Lines of no bullet kind store the helper's result for the content, cast to the
                // enum type.
                info._xxx__x_x_x_xxx____xx__ = (__x___x_xx__x__xxx_xxxxx)_xx_x__xx_x_xxxxx__x_xx._xxxxxxxxx____xx_xxx__x_(content);
            }
            return info;
        }

        /// <summary>
        /// Copies styling from a segment onto a cell and tags the cell with its kind. Link and
        /// content fields are set only when kind is the zero value, which is the ordinary text kind
        /// used for character cells.
        /// </summary>
        private void _xx__x_xxx___x_xx_x_x(__xxxxxx___x____xx_x_ cell, Ixlerio._xxxx_x___xxx_x__x_xx_xx._xxxxx________x_xxxx_x_ segment, _x__x__xxx_xxxxx_x__xx__ kind, bool marked)
        {
            cell._x__x_x____xx___x_xx_x_ = kind;
            // Marker cells can be built with no segment. They then keep only their kind, and every
            // other field stays at its constructor default.
            if (segment == null)
                return;
            cell.__x_xxxx_xx_x_x__x_x__xx = segment._x_x_x_xx__xxxxx__xx___;
            cell._xxx_x_x__xx_x___x__xx__ = segment._xx___xxx_x_xxxx__x__xxx;
            cell._xxx_x_xxxxx__x__x_____ = segment._x__x_x__x_xxxxx_x___x_x;
            cell.__x_xxxxx__xx_____x_xx_ = segment._x_x__xx__x____x_x_xx__;
            cell.___xx__xx____xx_x_xx__xx = segment.__x__xxxxxxx_xxx_x_x_x__;
            cell._xxx__xx_xx_x_xx__x_x = segment.__xxx_x_____xxx_xxx__xxx;
            cell.__x_xx_xxx___x_x___xxx_x = segment.__xx_x______x_xxx_xxx__x;
            cell.___x_x___xxxx___x__x_xxx = segment._x_x____x_xxx_x_x__xx__x;
            cell._x_xxxx_____x__xx_xx__x = marked;
            cell._xx_x___xx_xxx_xxx_x__x = segment._xxx________x_x__xx___xx;
            cell.__x_____x_____xx_x______ = segment.___xxxx______x___x__x;
            cell._xx_xxx___xx_xx_xx_____ = segment._xx__xx_xx_x_xxxx_xxxxx_;
            cell._xxx_x_x_x_x_xx_xx___xx_ = segment._x_x_xx______xx_x_____;
            // These flags need kind == 0, so marker cells never inherit them even when a segment
            // is passed.
            cell._x__xxxx___xx___x__xxx_ = kind == 0 && segment._xx_xxx__x__xx_x_xx_xxx;
            cell.__xxxxx_xxxx_xxx___xx_xx = kind == 0 && segment.____x_xxx_xxx__xxx__xxx == _xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_;
            cell.__xx____xxxx_x_x__x____x = kind == 0 && _xx_x__xx_x_xxxxx__x_xx._xxxx____x__x_x___x_____(segment.____x_xxx_xxx__xxx__xxx);
            cell._xxx_xx___xx__xx_xxx_x_x = kind == 0 && segment._x__xx_xxx__x_x__x_xx__;
            cell._xxx_x_xxx__xx_xxx_xx_xx = kind == 0 && segment._xxx_xxx_x_x___x__x_xxx && !segment._x__xx_xxx__x_x__x_xx__;
            if (kind == 0)
            {
                // Only the first matching branch applies. The flag checked here takes priority
                // over the two that build a ___xxx_xxxxxxx____xxxx object.
                if (segment._______x_x_x_____x_x___)
                {
                    cell._xxx___xx_____xx__x___x_ = segment.____x_xxx_xxx__xxx__xxx;
                }
                else if (segment.____xxxx__xxxx__x__x__)
                {
                    cell._x_xxxx_xxxxxx__xxxx__xx = new ___xxx_xxxxxxx____xxxx { _x__xx_x__x_____x____x_ = segment._xxx__xxxx_xxx_x_xx_x_x_, _xxxxxx_xx_x_x____x_x__x = "" };
                }
                else if (segment._xx__x____x__xxx_x_x_x__)
                {
                    // The second value is the text between the first '[' and the first ']'. For
                    // example, "[abc](u)" gives IndexOf('[') = 0 and IndexOf(']') = 4, so
                    // Substring(1, 3) returns "abc".
                    cell._x_xxxx_xxxxxx__xxxx__xx = new ___xxx_xxxxxxx____xxxx
                    {
                        _x__xx_x__x_____x____x_ = segment._xxx__xxxx_xxx_x_xx_x_x_,
                        _xxxxxx_xx_x_x____x_x__x = segment.____x_xxx_xxx__xxx__xxx.Substring(segment.____x_xxx_xxx__xxx__xxx.IndexOf('[') + 1, segment.____x_xxx_xxx__xxx__xxx.IndexOf(']') - (segment.____x_xxx_xxx__xxx__xxx.IndexOf('[') + 1))
                    };
                }
            }
            // This value is copied for any kind, but only when the second flag is false.
            if (segment._x_xx_x__x_x_____x___x_ && !segment._x___xx_x___x___xx__)
            {
                cell._x_x__xxxxx__x_x_xx___x = segment.___xx____x___x___xx_xx;
            }
        }

        private _xxxx_xxxx_xxx__x_xx_xxx _xxx__xx_x____x_x_x_x___(int lineIndex, int layoutOption, _xxx___xxxx__xx_xx_____ state, bool insertMarker)
        {
            var text = _x___xxxx_xx_x___xx____.____x_xx_______xx__x__xx(lineIndex);
            // Line info is computed from the text before the marker is inserted. Its
            // classification therefore ignores the inserted character.
            var line = new _xxxx_xxxx_xxx__x_xx_xxx(_x_x_xx___x__xx_x___x_x_(text, lineIndex), lineIndex);
            if (insertMarker)
            {
                text = text.Insert(state._____xx_xxxxx__x_xxx._xxxxx_x___x____x____xxx, '\uF409'.ToString());
            }
            // Code lines skip layout. Each character of the text becomes one cell, in order, with
            // its flag cleared.
            if (line._xxxxxxx_xxxxx_x__x_x__x.___xx_x_xx_x_x____xxx__x)
            {
                var cells = new List<__xxxxxx___x____xx_x_>();
                for (int index = 0; index < text.Length; index++)
                {
                    var ch = text[index];
                    // Marker cells for a column are added before that column's character, so a
                    // marker at column 0 comes first.
                    ___xx________x___xx__xx(cells, new __x_xx_x_xx___x__x____xx(lineIndex, index), state, null);
                    __xxxxxx___x____xx_x_ cell = new __xxxxxx___x____xx_x_(ch, false) { _x_xxxx_____x__xx_xx__x = false };
                    cells.Add(cell);
                }
                // This extra check at column text.Length lets a marker that sits just past the
                // last character still appear.
                ___xx________x___xx__xx(cells, new __x_xx_x_xx___x__x____xx(lineIndex, text.Length), state, null);
                line.___x__x_xx__xx__x____x_x(cells);
            }
            else
            {
                // Lays the line out with int.MaxValue as the width argument and left alignment.
                // Each returned row yields segments that are converted to cells in order.
                var rows = _x__x_xxx_x______x_x__x_.___xx___xxxx_xxx_x_x(text, "", "", int.MaxValue, lineIndex, 0, 0, _x____xx__x__xx_xxx_xxx.Left, true, layoutOption);
                foreach (var row in rows)
                {
                    var segments = row._x__xxx_x____x___x__x_xx().ToList();
                    foreach (var segment in segments)
                    {
                        var segmentCells = _x_x___x__xxxx_xxxxxxx_x(segment, state, lineIndex, line._xxxxxxx_xxxxx_x__x_x__x);
                        line.___x__x_xx__xx__x____x_x(segmentCells);
                    }
                    // Reference comparison with the final row. Trailing markers are only
                    // considered once, after that row's segments.
                    if (row == rows[rows._x_x_xx_xx_____xx____xxx - 1])
                    {
                        var trailingCells = new List<__xxxxxx___x____xx_x_>();
                        var lastSegment = segments.Last();
                        // Checks the position held in the last segment's field, so that a marker
                        // placed at the line's end is emitted after all text cells.
                        ___xx________x___xx__xx(trailingCells, lastSegment._xxx____________________, state, lastSegment);
                        if (trailingCells.Count() > 0)
                        {
                            line.___x__x_xx__xx__x____x_x(trailingCells);
                        }
                    }
                }
            }
            // Counts cells with this flag across the whole line. More than three makes the method
            // throw, with the line's field added to the message.
            var markedCount = line._xx____xx____xxxx__.Where(cell => cell._x__x_xxx_xx_x__x__xxxx).Count();
            if (markedCount > 3)
                throw new Exception(__x_x________xx_xx__x("ÆúáùÎÚÅÑÑ¡í\u00A0´Â\u0088\u0094\u0093Þkbf~\u0002]XVPe\u007Fs9\u0014\u001A\u001C\u0019\u000F¤äðóÅÄÚÆ\u009C·¥ñ¹ÿ\u0095\u0084\u009A\u009Coo1~pT@UO6,4w*\0\u0014\u0007Zíááó½Åß\u0092Õ¯\u00A0§¶½\u008FÊ\u009D\u0091nb.{iNHTJ\u0005f", "á»½,Vvw\u0086T÷|é") + line.______xx_xxxxx_x___x_xxx + __x_x________xx_xx__x("\u0007", "\u0089á6\u0087E"));
            return line;
        }

        /// <summary>
        /// Converts one laid-out segment into cells. visibleFrom is the first character index that
        /// gets a cell, and -1 means every character does.
        /// </summary>
        private List<__xxxxxx___x____xx_x_> _x_x___x__xxxx_xxxxxxx_x(_xxxxx________x_xxxx_x_ segment, _xxx___xxxx__xx_xx_____ state, int lineIndex, _xx__x_x___x_x___x_____ lineInfo)
        {
            var text = segment.____x_xxx_xxx__xxx__xxx;
            var startColumn = segment.__x_xx__x___xx__x_x____x._xxxxx_x___x____x____xxx;
            var cells = new List<__xxxxxx___x____xx_x_>();
            var visibleFrom = -1;
            if (segment.__xx__x__xx_xxxx_x_xx)
            {
                // Hides the whole segment (visibleFrom = text length) when the flag is set, the
                // related segment's text differs from the first returned string, and the text
                // equals one of three returned strings.
                if (segment.__xxx___x______xxxxxx?.____x_xxx_xxx__xxx__xxx != __x_x________xx_xx__x("\0", "")
                    && (
                         text == __x_x________xx_xx__x("\u0085", "") ||
                         text == __x_x________xx_xx__x("2", "÷æ\u00088\u008B5") ||
                         text == __x_x________xx_xx__x("µ", "\u000F\u008F¶Ièe\u000C")))
                {
                    visibleFrom = segment.____x_xxx_xxx__xxx__xxx.Length;
                }
            }

            // Any of these three flags also hides the whole text, unless the segment's own flag is
            // set or the helper accepts its text.
            if (segment._x___xx_xx__x_xxx____x__ || segment.__xxx__x___x_xxx__xx_ || segment.__x__x__x_x__x__x_xxx__x)
            {
                if (!segment.___xxxxxxx___x_x_xx && !_xx_x__xx_x_xxxxx__x_xx._xxxx____x__x_x___x_____(segment.____x_xxx_xxx__xxx__xxx))
                    visibleFrom = segment.____x_xxx_xxx__xxx__xxx.Length;
            }

            // Skips only the first character, the leading space that the helper below requires.
            if (_x_x___xxx_xxxx_xxxx_xx_(segment, lineInfo))
            {
                visibleFrom = 1;
            }

            // Applies only if nothing above set visibleFrom. The line text is re-parsed to find
            // the numbering, and the characters before the computed offset are hidden.
            if (visibleFrom == -1 && lineInfo._x___x___x_____xx___xx__)
            {
                _xx_x__xx_x_xxxxx__x_xx.__x__x_x_xxxxx____x_xx__(_x___xxxx_xx_x___xx____._xx_xxx__x_xx_x_x___x_(segment.__x_xx__x___xx__x_x____x.____xx_x_x_x_x__x_xxx___),
                    out var bulletStart, out var number, out var numberEnd, out var bulletText);

                // Example: number 12, numberEnd 3 and segment start column 0 give 2 + 2 + 3 - 0 =
                // 7, so the first seven characters get no cells. A result of 0 or less leaves
                // visibleFrom at -1.
                var numberOffset = number.ToString().Length + 2 + numberEnd - segment.__x_xx__x___xx__x_x____x._xxxxx_x___x____x____xxx;
                if (numberOffset > 0)
                {
                    visibleFrom = numberOffset;
                }
            }

            var isSpecialText = segment.____x_xxx_xxx__xxx__xxx == _xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_;
            // Segments of these kinds collapse into one cell with no character. Marker checks
            // still run for every column they span, so markers inside them are kept.
            if (!string.IsNullOrEmpty(segment.____x_xxx_xxx__xxx__xxx) && ((segment._xx__x____x__xxx_x_x_x__ || segment._______x_x_x_____x_x___ || segment._xx_xxx__x__xx_x_xx_xxx) || isSpecialText || segment._xxx_xxx_x_x___x__x_xxx || segment._x__xx_xxx__x_x__x_xx__ || _xx_x__xx_x_xxxxx__x_xx._xxxx____x__x_x___x_____(segment.____x_xxx_xxx__xxx__xxx)))
            {
                for (int index = 0; index < segment.____x_xxx_xxx__xxx__xxx.Length; index++)
                {
                    ___xx________x___xx__xx(cells, new __x_xx_x_xx___x__x____xx(lineIndex, startColumn + index), state, segment);
                }
                // The single cell receives all styling and content from the segment through the
                // copy method.
                var cell = new __xxxxxx___x____xx_x_(default(char?), false);

                _xx__x_xxx___x_xx_x_x(cell, segment, _x__x__xxx_xxxxx_x__xx__._____xx_xx_x__xx_x_xxxx_, false);
                cells.Add(cell);
                return cells;
            }

            for (int index = 0; index < text.Length; index++)
            {
                // For segments with this flag, marker cells copy styling from the related segment
                // rather than from the segment itself.
                var markerSegment = segment;
                if (segment._x___xx_xx__x_xxx____x__ && segment.__xxx___x______xxxxxx != null)
                {
                    markerSegment = segment.__xxx___x______xxxxxx;
                }
                ___xx________x___xx__xx(cells, new __x_xx_x_xx___x__x____xx(lineIndex, startColumn + index), state, markerSegment);
                if (index >= visibleFrom && text[index] != '\uF409')
                {
                    // Compared by reference with the organizer's current state. The result goes
                    // into the cell's constructor.
                    bool isOtherState = _x__x_xxx_x______x_x__x_._x_x__x___xx___xxx___xx_ != state;
                    var cell = new __xxxxxx___x____xx_x_(text[index], isOtherState);
                    bool marked = false;
                    // Marking is considered only when the line fails the line check, the helper
                    // rejects the line text, and the segment's flag is off. Otherwise marked stays
                    // false.
                    if (!_x___xxxx_xx_x___xx____._xxxxx_x__xx_x__xxxxx_xx(lineIndex) && !_xx_x__xx_x_xxxxx__x_xx.___x__xxx___x_xxxxxxxxxx(_x___xxxx_xx_x___xx____._xx_xxx__x_xx_x_x___x_(lineIndex))
                        && !segment.____xxx_xxxxx_xxxxxx___)
                    {
                        // Keeps whatever the new cell already reports, or marks index 0 when the
                        // related segment's text equals the returned string and that segment has
                        // its flag set.
                        marked = cell._x_xxxx_____x__xx_xx__x || (index == 0 && segment.__xxx___x______xxxxxx != null && segment.__xxx___x______xxxxxx.____x_xxx_xxx__xxx__xxx == __x_x________xx_xx__x("!", "") && segment.__xxx___x______xxxxxx._x___xx_xx__x_xxx____x__);
                    }

                    _xx__x_xxx___x_xx_x_x(cell, segment, _x__x__xxx_xxxxx_x__xx__._____xx_xx_x__xx_x_xxxx_, marked);
                    cells.Add(cell);
                }
            }

            return cells;
        }

        /// <summary>
        /// Adds a zero-character marker cell for each of the state's three positions that equals
        /// this position, in a fixed order. One position can therefore yield up to three cells.
        /// Returns true if at least one was added.
        /// </summary>
        private bool ___xx________x___xx__xx(List<__xxxxxx___x____xx_x_> cells, __x_xx_x_xx___x__x____xx position, _xxx___xxxx__xx_xx_____ state, Ixlerio._xxxx_x___xxx_x__x_xx_xx._xxxxx________x_xxxx_x_ segment)
        {
            bool added = false;
            // Compared with ==, so the result depends on how the position type defines equality.
            if (position == state.____xx_xx_x___xxx_xx__x)
            {
                var cell = new __xxxxxx___x____xx_x_(default(char?), false);
                _xx__x_xxx___x_xx_x_x(cell, segment, _x__x__xxx_xxxxx_x__xx__.__x___xxx_______x__xx__, false);
                cells.Add(cell);
                added = true;
            }
            if (position == state._x___x____________xx)
            {
                var cell = new __xxxxxx___x____xx_x_(default(char?), false);
                _xx__x_xxx___x_xx_x_x(cell, segment, _x__x__xxx_xxxxx_x__xx__.___x___x_xxx__x___xxx, false);
                cells.Add(cell);
                added = true;
            }
            if (position == state._x_xx_x__x___x___xx___x_)
            {
                var cell = new __xxxxxx___x____xx_x_(default(char?), false);
                _xx__x_xxx___x_xx_x_x(cell, segment, _x__x__xxx_xxxxx_x__xx__.___x_xx_x___xx_x_xxx_xx, false);
                cells.Add(cell);
                added = true;
            }
            return added;
        }

        /// <summary>
        /// True only when all of these hold: the segment text starts with a space, the line has one
        /// of two bullet flags, and a related segment exists with its flag set and text equal to
        /// one of three returned strings.
        /// </summary>
        private bool _x_x___xxx_xxxx_xxxx_xx_(Ixlerio._xxxx_x___xxx_x__x_xx_xx._xxxxx________x_xxxx_x_ segment, _xx__x_x___x_x___x_____ lineInfo)
        {
            // Checking IsNullOrEmpty first keeps the [0] index from failing on empty text.
            if (!string.IsNullOrEmpty(segment.____x_xxx_xxx__xxx__xxx)
                && segment.____x_xxx_xxx__xxx__xxx[0] == ' ')
            {
                if (lineInfo.____x__xxxxxxxx______x || lineInfo._x____x_x__x_xxx_x__xxx)
                {
                    return segment.__xxx___x______xxxxxx != null && segment.__xxx___x______xxxxxx.__xx__x__xx_xxxx_x_xx
                        && (segment.__xxx___x______xxxxxx.____x_xxx_xxx__xxx__xxx == __x_x________xx_xx__x("\u0092", "") ||
                            segment.__xxx___x______xxxxxx.____x_xxx_xxx__xxx__xxx == __x_x________xx_xx__x("\u0098", "ª¸«¦©Z") ||
                            segment.__xxx___x______xxxxxx.____x_xxx_xxx__xxx__xxx == __x_x________xx_xx__x("µ", "h%PÀq"));
                }
            }
            return false;
        }
    }
}
