/*
 * Part of a sheet class that edits text through _xxxxx_xx_xxx___xxxxx_ and keeps caret positions
 * in _xx___xxxx__xx__x__x. It appends text to the ends of two adjacent lines, and repairs a table
 * by padding short rows with '|', rewriting rows and deleting blank lines inside it. It also moves
 * or collapses the caret, tests word boundaries and widens a position to a whole word. Each
 * multi-step edit runs between a _xx_xx__xxx___xx_xx__xx call and a __x_xxx___x_x_xxx__x__ call on
 * _xxx__xx__xx__xxx_x___xx, and every step in between passes false as its last argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio._x__x_xx_xxx_x__x__x_x_____;
using WelreLio._x__x__x____x__x__xx_x_x__x;
using WelreLio._x__x__xxx___x_xxx_x__xxxx_;
using WelreLio._____x___xxxx_xxx_xx_xx;
using static WelreLio._x__x_xx_xxx_x__x__x_x_____.___xx__xx_x_____x_xx______x;
using WelreLio._x__x____x__xxx__x________.____x__xx_x_______xx_xx_;
using WelreLio._x__x____x__xxx__x________;
using WelreLio._x____xxx__xx_x__xx_x.___x__xx_x_x_x_x___x;
using Ixlerio.____x_xx____xxxxxx___x;
using WelreLio._x____xxx__xx_x__xx_x;
using WelreLio._x__x____x__xx_____x___x;
using WelreLio._x__x____x__xxx__x________.____x__xx_x;
using WelreLio._x__x__x____x__x__xx_x_x__x._____xxxx_____xxx_xx;
using WelreLio._x__x_xx_xxx_x__x__x_x_____.____xx__________xx_;
using static WelreLio._____x___xxxx_xxx_xx_xx._x_xx__xxx_x__xxx___x__x._x_xxx_x_xx_x__xxx_x__xxx__xx;
using static WelreLio._x__x____x__xxx__x________.____x__xx_x._x_x___x_x___xxx_xx_x__x________x__x_;

namespace Ixlerio.__x_x__x__x_____xx_____
{
    public partial class _xxxxx_xxxx___x_xx_xx_x : IIxlerioSheet, IDisposable
    {
        public void _xxxx_xxxx___xx_x__xxx_x(___x__x_xx__x_____x__x_ position)
        {
            // Opens the bracket that the __x_xxx___x_x_xxx__x__ call at the end of this method
            // closes, so both appends form one unit.
            _xxxxx_xx_xxx___xxxxx_._xx_xx__xxx___xx_xx__xx(_xxx__xx__xx__xxx_x___xx, ___xx_x_x__x_x___x__x__x("KoJD@o#+<2", "ÖÍK(è\u0019;¡x"), false);

            // The current line's length gives the end-of-line column, so the first string goes
            // after the last character and does not split the line.
            var currentLine = _xxxxx_xx_xxx___xxxxx_._x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx);
            bool firstResult, secondResult;
            _xxxxx_xx_xxx___xxxxx_._x_xxxx___x_x_x__xxxx___(new ___x__x_xx__x_____x__x_(position._____xxxx__x___x___x_xxx, currentLine.Length), ___xx_x_x__x_x___x__x__x("\u009C", "\u000C§jx\u0091"), _xxx__xx__xx__xxx_x___xx, out firstResult, out secondResult, false);
            // The next line is read only after the first append; that edit did not touch this
            // line, so its length is still its end column.
            var nextLine = _xxxxx_xx_xxx___xxxxx_._x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx + 1);
            _xxxxx_xx_xxx___xxxxx_._x_xxxx___x_x_x__xxxx___(new ___x__x_xx__x_____x__x_(position._____xxxx__x___x___x_xxx + 1, nextLine.Length), ___xx_x_x__x_x___x__x__x("µ", "?\u008E9¸.3sáÃY"), _xxx__xx__xx__xxx_x___xx, out secondResult, out firstResult, false);

            _xxxxx_xx_xxx___xxxxx_.__x_xxx___x_x_xxx__x__(_xxx__xx__xx__xxx_x___xx, ___xx_x_x__x_x___x__x__x("", "N¸WîÎ\u0005\u00830z¸<hN"));
        }

        public bool _x_xxxx__x_______xxx__x(out List<int> tableLines, out List<int> blankLines)
        {
            blankLines = new List<int>();
            tableLines = new List<int>();
            bool hasBlankLines = false;

            if (_xxx__xx__xx__xxx_x___xx.______xx___x_x___x_x__x)
            {
                _xxxxx_xx_xxx___xxxxx_.__xx_x_x_____xx___x_xx_x(_xxx__xx__xx__xxx_x___xx._xx__xx____x_x__x__x___, _xxx__xx__xx__xxx_x___xx.__xx__xx___x_x_xx__xx_x_, out tableLines);

                // With two or fewer table lines nothing is scanned, so the result is false and
                // blankLines is empty.
                if (tableLines.Count > 2)
                {
                    // Runs from the first table line up to, but not including, the last; the last
                    // line is a table line anyway, so no gap is missed. Gaps are added in
                    // ascending order, and the deletion loop in _x_x_x___x__x_____x__xxx relies on
                    // this.
                    for (int line = tableLines.Min(); line < tableLines.Max(); line++)
                    {
                        var lineText = _xxxxx_xx_xxx___xxxxx_._x___xxx__x_xx___x______(line);
                        if (!tableLines.Contains(line))
                        {
                            if (lineText == string.Empty || string.IsNullOrWhiteSpace(lineText))
                            {
                                blankLines.Add(line);
                                hasBlankLines = true;
                            }
                            else
                            {
                                // A line with text breaks the result back to false even if blank
                                // gaps were found earlier. Those earlier gaps stay in blankLines,
                                // but callers act on them only when the result is true.
                                hasBlankLines = false;
                                break;
                            }
                        }

                    }
                }
            }

            return hasBlankLines;
        }

        /// <summary>
        /// Repairs the table only when _x_xxxx__x_______xxx__x reports blank gaps. It pads short
        /// rows, rewrites rows after the first, then deletes the gaps. Both the padding and the
        /// rewrites stay within their lines, so the line numbers gathered beforehand remain valid
        /// until the deletions at the end.
        /// </summary>
        public void _x_x_x___x__x_____x__xxx()
        {
            if (_x_xxxx__x_______xxx__x(out List<int> tableLines, out List<int> blankLines))
            {
                int maxColumns = 0;
                var firstLine = ____xx__x___xx___x____x_._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx;
                var lastLine = ____xx__x___xx___x____x_._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx;
                int startLine = -1;
                int endLine = -1;
                // The first matching line's _x___xxx_x____x__xx__x_x gives the first row to pad.
                // The backward loop below takes __x_x__x_xxxxxxx__x__x__ from the last matching
                // line as the end.
                for (int line = firstLine; line <= lastLine; line++)
                {
                    if (_xxxxx_xx_xxx___xxxxx_._x_xxx_x_xx_x__x(line))
                    {
                        startLine = _x_xxxxxx___x_x__x__x_(line)._x___xxx_x____x__xx__x_x;
                        break;
                    }
                }

                for (int line = lastLine; line >= firstLine; line--)
                {
                    if (_xxxxx_xx_xxx___xxxxx_._x_xxx_x_xx_x__x(line))
                    {
                        endLine = _x_xxxxxx___x_x__x__x_(line).__x_x__x_xxxxxxx__x__x__;
                        break;
                    }
                }


                // The widest row decides the width; every row between startLine and endLine is
                // brought up to this count.
                foreach (int line in tableLines)
                    maxColumns = Math.Max(_x_xxxxxx___x_x__x__x_(line)._x_x_xxx__x_x___x____xx, maxColumns);
                _xxxxx_xx_xxx___xxxxx_._xx_xx__xxx___xx_xx__xx(_xxx__xx__xx__xxx_x___xx, ___xx_x_x__x_x___x__x__x("", "¥Ú\u001BÇï´\u009C¡a"), false);
                for (int line = startLine; line <= endLine; line++)
                {
                    var lineText = _xxxxx_xx_xxx___xxxxx_._x___xxx__x_xx___x______(line);
                    // The split returns one more piece than the count kept here, hence the minus
                    // one. For example, with maxColumns 4 and a line that splits into 3 pieces,
                    // columns is 2, so "||" is inserted at the line end.
                    var columns = (__x_x_x___x__xxx_xx_x_x_.__x___xx___xx_____xxxx_(lineText, false).Length - 1);
                    if (maxColumns > columns)
                    {
                        int missingColumns = maxColumns - columns;
                        // The start and end positions are the same, so the pipes are inserted at
                        // the line end and no text is replaced.
                        _____x___x_x_xx_xxx_x__x(new string('|', missingColumns), new ___x__x_xx__x_____x__x_(line, lineText.Length), new ___x__x_xx__x_____x__x_(line, lineText.Length), out bool padded, false);
                    }
                }

                // Every table line except the first is passed to __x_____xx__x_xxxxxxx__x, and
                // when the check holds the whole line is replaced by the replacement text it
                // returns.
                foreach (int line in tableLines)
                {
                    var lineText = _xxxxx_xx_xxx___xxxxx_._x___xxx__x_xx___x______(line);
                    var rowKind = __x_x_x___x__xxx_xx_x_x_.__x_____xx__x_xxxxxxx__x(lineText, out string replacement);
                    if (line != tableLines.Min())
                    {
                        if (rowKind != __x___x__x__x_____xx_xx_.Default || rowKind != 0)
                        {
                            _____x___x_x_xx_xxx_x__x(replacement, new ___x__x_xx__x_____x__x_(line, 0), new ___x__x_xx__x_____x__x_(line, lineText.Length), out bool replaced, false);
                        }
                    }
                }

                int removedLines = 0;
                foreach (int blankLine in blankLines)
                {
                    var line = blankLine - removedLines;
                    _____x___x_x_xx_xxx_x__x("", new ___x__x_xx__x_____x__x_(line, 0), new ___x__x_xx__x_____x__x_(line + 1, 0), out bool removed, false);
                    removedLines++;
                }

                _xxxxx_xx_xxx___xxxxx_.__x_xxx___x_x_xxx__x__(_xxx__xx__xx__xxx_x___xx,
                            ___xx_x_x__x_x___x__x__x("åÊÄÚ¡\u009F³»\u008C\u0082\u009D¼\u0092Wn~|CSGZR", "vÕË\u0090,\u0088ÈÜ;û"));
            }
        }

        /// <summary>
        /// _xxxxxx______xxxx__xx__ is moved only when extendSelection is false; when it is true,
        /// that field stays put while the other two follow the caret. Scrolling happens only on
        /// request, after the fields are updated.
        /// </summary>
        public void __xxxxx___x_xxxx__xxx_x_(___x__x_xx__x_____x__x_ position, bool extendSelection, bool ensureVisible)
        {
            _xx__xx_x_xx_xx__xxx_xx();

            // Converts the requested position with _xxxxxxx__xx____x_xxxxxx and
            // ___x_xx____xx___xxx____x.__x__xxxx_xxx_______xx_x before any state field takes it.
            var caret = ____xx__x___xx___x____x_.__xx___x___x____xxx_x__x(position, ___x_xx____xx___xxx____x.__x__xxxx_xxx_______xx_x, _xxxxxxx__xx____x_xxxxxx, false, false, false);

            if (!extendSelection)
                _xx___xxxx__xx__x__x._xxxxxx______xxxx__xx__ = caret;

            _xx___xxxx__xx__x__x._xxx_x__x_x__x_xxxx_xx_ = _xx___xxxx__xx__x__x._x_xx__x_x_____x_x__x_xx = caret;
            if (ensureVisible)
                __x_xx___x__x__xx_x_x___();

            ______x__x_x___x__xxx(false, true);
        }



        /// <summary>
        /// Puts all three position fields at one position, derived through ___x__x__xx___xx_x_x_
        /// from _x_x_xx____x_xxx_xx_x__.
        /// </summary>
        public void ________x__xxx__x_x_()
        {
            var state = _xx___xxxx__xx__x__x;
            var position = _xx___xxxx__xx__x__x._x_xx__x_x_____x_x__x_xx = _xx___xxxx__xx__x__x._xxxxxx______xxxx__xx__ = _xxxxx_xx_xxx___xxxxx_.___x__x__xx___xx_x_x_(_xxxxx_xx_xxx___xxxxx_._x_x_xx____x_xxx_xx_x__);
            state._xxx_x__x_x__x_xxxx_xx_ = position;
        }


        /// <summary>
        /// Looks at the characters on each side of the column. A kind counts as a start when its
        /// predicate fails before the column and holds after it, and as an end when the reverse is
        /// true. Any kind not listed gives false.
        /// </summary>
        public bool _x___x_x___x_x_xxxxx_x_x(___x__x_xx__x_____x__x_ position, _x_x_x_xx_xxxx_xx_xx_x kind)
        {
            char before, after;
            _x_xx__xxx_x__xxx___x__x.____x__x_x____x__x_xxx_(_xxxxx_xx_xxx___xxxxx_._x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx), position.__x__xxxxx_xxxx_x__x_xx, out before, out after);

            if (kind == _x_x_x_xx_xxxx_xx_xx_x._x_x____x______x____x_x_)
                return _x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(before) && !_x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(after);
            else if (kind == _x_x_x_xx_xxxx_xx_xx_x._xx_xx_xxx_x_xx_xxxx_x)
                return !_x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(before) && _x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(after);
            else if (kind == _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xx__x___x__xxx_)
                return _x_xx__xxx_x__xxx___x__x.__xx_x_xx_x__xx__xxxx_x(before) && !_x_xx__xxx_x__xxx___x__x.__xx_x_xx_x__xx__xxxx_x(after);
            else if (kind == _x_x_x_xx_xxxx_xx_xx_x._x_x__x___x__xxx_xx_xx)
                return !_x_xx__xxx_x__xxx___x__x.__xx_x_xx_x__xx__xxxx_x(before) && _x_xx__xxx_x__xxx___x__x.__xx_x_xx_x__xx__xxxx_x(after);
            return false;
        }

        /// <summary>
        /// Besides an exact boundary, the two _x__xxxx... kinds also accept a column where the
        /// predicate holds before and not after. The two __xx_x... kinds accept a column where
        /// ___xx___x_xxx__xx_x holds on neither side.
        /// </summary>
        public bool __xxx______xxx_x__xxxx_(___x__x_xx__x_____x__x_ position, _x_x_x_xx_xxxx_xx_xx_x kind)
        {
            if (_x___x_x___x_x_xxxxx_x_x(position, kind))
                return true;

            char before, after;
            _x_xx__xxx_x__xxx___x__x.____x__x_x____x__x_xxx_(_xxxxx_xx_xxx___xxxxx_._x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx), position.__x__xxxxx_xxxx_x__x_xx, out before, out after);
            if (kind == _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xx__x___x__xxx_ ||
                kind == _x_x_x_xx_xxxx_xx_xx_x._x_x__x___x__xxx_xx_xx)
                return !_x_xx__xxx_x__xxx___x__x.___xx___x_xxx__xx_x(before) && !_x_xx__xxx_x__xxx___x__x.___xx___x_xxx__xx_x(after);
            else if (kind == _x_x_x_xx_xxxx_xx_xx_x._x_x____x______x____x_x_ ||
                     kind == _x_x_x_xx_xxxx_xx_xx_x._xx_xx_xxx_x_xx_xxxx_x)
                return _x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(before) && !_x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(after);
            return false;
        }


        #region MyRegion

        /// <summary>
        /// Each of the five kind pairs maps to the first member of its pair; any other kind is
        /// returned unchanged. ToEndKind maps the same pairs to the second member.
        /// </summary>
        private _x_x_x_xx_xxxx_xx_xx_x ToStartKind(_x_x_x_xx_xxxx_xx_xx_x kind)
        {
            switch (kind)
            {
                case _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xxx______x___:
                    return _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xxx______x___;
                case _x_x_x_xx_xxxx_xx_xx_x._______xx_x__x_xxxxxxx:
                    return _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xxx______x___;
                case _x_x_x_xx_xxxx_xx_xx_x._x_x____x______x____x_x_:
                    return _x_x_x_xx_xxxx_xx_xx_x._x_x____x______x____x_x_;
                case _x_x_x_xx_xxxx_xx_xx_x._xx_xx_xxx_x_xx_xxxx_x:
                    return _x_x_x_xx_xxxx_xx_xx_x._x_x____x______x____x_x_;
                case _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xx__x___x__xxx_:
                    return _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xx__x___x__xxx_;
                case _x_x_x_xx_xxxx_xx_xx_x._x_x__x___x__xxx_xx_xx:
                    return _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xx__x___x__xxx_;
                case _x_x_x_xx_xxxx_xx_xx_x.__x__x__xxx______xx_xxx_:
                    return _x_x_x_xx_xxxx_xx_xx_x.__x__x__xxx______xx_xxx_;
                case _x_x_x_xx_xxxx_xx_xx_x._x_x__xxx_xxx___x_xx_x_x:
                    return _x_x_x_xx_xxxx_xx_xx_x.__x__x__xxx______xx_xxx_;
                case _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xx__x_xx_x_xxxx:
                    return _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xx__x_xx_x_xxxx;
                case _x_x_x_xx_xxxx_xx_xx_x._xx_xxx__xxx___xxx_____x:
                    return _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xx__x_xx_x_xxxx;
                default:
                    return kind;

            }
        }

        private _x_x_x_xx_xxxx_xx_xx_x ToEndKind(_x_x_x_xx_xxxx_xx_xx_x kind)
        {
            switch (kind)
            {
                case _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xxx______x___:
                    return _x_x_x_xx_xxxx_xx_xx_x._______xx_x__x_xxxxxxx;
                case _x_x_x_xx_xxxx_xx_xx_x._______xx_x__x_xxxxxxx:
                    return _x_x_x_xx_xxxx_xx_xx_x._______xx_x__x_xxxxxxx;
                case _x_x_x_xx_xxxx_xx_xx_x._x_x____x______x____x_x_:
                    return _x_x_x_xx_xxxx_xx_xx_x._xx_xx_xxx_x_xx_xxxx_x;
                case _x_x_x_xx_xxxx_xx_xx_x._xx_xx_xxx_x_xx_xxxx_x:
                    return _x_x_x_xx_xxxx_xx_xx_x._xx_xx_xxx_x_xx_xxxx_x;
                case _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xx__x___x__xxx_:
                    return _x_x_x_xx_xxxx_xx_xx_x._x_x__x___x__xxx_xx_xx;
                case _x_x_x_xx_xxxx_xx_xx_x._x_x__x___x__xxx_xx_xx:
                    return _x_x_x_xx_xxxx_xx_xx_x._x_x__x___x__xxx_xx_xx;
                case _x_x_x_xx_xxxx_xx_xx_x.__x__x__xxx______xx_xxx_:
                    return _x_x_x_xx_xxxx_xx_xx_x._x_x__xxx_xxx___x_xx_x_x;
                case _x_x_x_xx_xxxx_xx_xx_x._x_x__xxx_xxx___x_xx_x_x:
                    return _x_x_x_xx_xxxx_xx_xx_x._x_x__xxx_xxx___x_xx_x_x;
                case _x_x_x_xx_xxxx_xx_xx_x._x__x_x_xx__x_xx_x_xxxx:
                    return _x_x_x_xx_xxxx_xx_xx_x._xx_xxx__xxx___xxx_____x;
                case _x_x_x_xx_xxxx_xx_xx_x._xx_xxx__xxx___xxx_____x:
                    return _x_x_x_xx_xxxx_xx_xx_x._xx_xxx__xxx___xxx_____x;
                default:
                    return kind;

            }
        }


        /// <summary>
        /// Widens a position to the word around it. When __xxx______xxx_x__xxxx_ rejects the
        /// position, start and end both stay equal to it.
        /// </summary>
        public void __xxx_x___xxx_x__xxx__xx(
                                                ___x__x_xx__x_____x__x_ position,
                                                _x_x_x_xx_xxxx_xx_xx_x kind,
                                                out ___x__x_xx__x_____x__x_ start,
                                                out ___x__x_xx__x_____x__x_ end)
        {
            start = position;
            end = position;

            if (!__xxx______xxx_x__xxxx_(position, kind))
                return;

            _xxxxx_xx_xxx___xxxxx_._x__xxxxx__xxx_x_x__xxx(_xxxxx_xx_xxx___xxxxx_.__xx___xx__xx__xxxxx__xx(position._____xxxx__x___x___x_xxx), false, out ___x__x_xx__x_____x__x_ lineStart, out ___x__x_xx__x_____x__x_ lineEnd);

            var startKind = ToStartKind(kind);
            var endKind = ToEndKind(kind);

            // At the line start the search for a start is skipped, and at the line end the search
            // for an end is skipped, so neither search crosses the line edge.
            var wordStart = position == lineStart ? position : _x__xx_xxx_x____xxxxxx_(startKind, position);
            var wordEnd = position == lineEnd ? position : _x__xx_xxx_x____xxxxxx_(endKind, position);

            // The two searches can return positions in either order, so they are swapped where
            // needed to keep start no later than end.
            if (wordStart <= wordEnd)
            {
                start = wordStart;
                end = wordEnd;
            }
            else
            {
                start = wordEnd;
                end = wordStart;
            }
        }



        #endregion

    }




}
