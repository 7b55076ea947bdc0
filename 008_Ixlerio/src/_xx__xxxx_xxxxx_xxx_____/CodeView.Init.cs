/*
 * Works out where the caret lands for word-wise and table-cell-wise moves over the lines of
 * ___x_xxx___xxx_x_x___x__, and applies line-type, color and text-value changes to the current
 * selection. Word movement builds an ascending list of stop columns for one line. It then takes
 * the first stop after the caret going forward, or the last stop before it going backward, and
 * crosses to a neighbouring line only from a line edge. Each formatting method first runs
 * ___xx_xx_x__x__xxxx___x_ on the selection. It then passes the same update call with one argument
 * filled: either through _x_xxx_x_xxx_________xx_ for each organizer's own snapshot when
 * __x__x_x__xx_x_xx__x_ returns true, or once on __xx_xx___xx_x__xx__x_x_.
 */
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx__x___xxx_xxxx_;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns the next word stop in the given direction (+1 forward, -1 backward);
        /// ignoreOption forces the default stop rules even when the settings flag is set.
        /// </summary>
        private ____xxx_xx__x_x__xxx____ ___xxxxxxxxxx__xxxx__xxx(____xxx_xx__x_x__xxx____ position, int direction, bool ignoreOption)
        {
            if (direction != -1 && direction != +1)
            {
                throw new Exception(_________xx_x_x__x__x__x("\u00AD\u0085\u0084\u0098mak6yAGFX", "s!®¡¾È"));
            }

            var text = ___x_xxx___xxx_x_x___x__.GetLineText(position.Line);
            // Line edges are handled first: forward from the line end jumps to column 0 of the
            // next line, backward from column 0 jumps to the end of the previous line, and the
            // first or last position of the document stays put.
            if (direction == 1)
            {
                if (position.Column == text.Length)
                {
                    if (position.Line == ___x_xxx___xxx_x_x___x__.LineCount - 1)
                    {
                        return position;
                    }
                    else
                    {
                        return new ____xxx_xx__x_x__xxx____(position.Line + 1, 0);
                    }
                }
            }
            else if (position.Column == 0)
            {
                if (position.Line == 0)
                {
                    return position;
                }

                var previousText = ___x_xxx___xxx_x_x___x__.GetLineText(position.Line - 1);
                return new ____xxx_xx__x_x__xxx____(position.Line - 1, previousText.Length);
            }

            List<int> cellStops = null;
            var isTableLine = ___x_xxx___xxx_x_x___x__.IsTableLine(position.Line);
            // On table lines, the column of each separator match (group 1) becomes a cell
            // boundary, checked before the character-class rules below.
            if (isTableLine)
            {
                cellStops = MarkdownLineParser.TableSeparatorRegex.Matches(text).Cast<Match>().Select(match => match.Groups[1].Index).ToList();
            }

            var stops = new List<int>();

            // By default, forward moves stop at word ends and backward moves at word starts; with
            // the settings flag on, both directions stop at word starts.
            var useOption = MarkdownParserSettings.__x_x_xxx_xx___x_____ && !ignoreOption;
            bool stopAtWordEnd = !useOption && direction == 1;
            bool stopAtWordStart = useOption || direction == -1;

            // The loop runs to text.Length inclusive, so stops always hold 0 and the line length
            // in ascending order. For example, with letters as word characters, "foo bar" forward
            // gives stops 0, 3 and 7, and backward gives 0, 4 and 7.
            for (int index = 0; index < text.Length + 1; index++)
            {
                if (index == 0 || index == text.Length)
                {
                    stops.Add(index);
                }
                else
                {
                    if (isTableLine)
                    {
                        // A stop goes both at the separator and just after it, so the caret can
                        // land on either side of a cell border.
                        if (cellStops.Contains(index - 1) || cellStops.Contains(index))
                        {
                            stops.Add(index);
                            continue;
                        }
                    }

                    var previousChar = text[index - 1];
                    var nextChar = text[index];
                    bool previousIsWord = TextCharacterClasses.IsWordChar(previousChar);
                    bool nextIsWord = TextCharacterClasses.IsWordChar(nextChar);
                    bool previousIsSpace = TextCharacterClasses.IsWhitespace(previousChar);
                    bool nextIsSpace = TextCharacterClasses.IsWhitespace(nextChar);
                    bool previousIsSymbol = TextCharacterClasses.IsPunctuation(previousChar);
                    bool nextIsSymbol = TextCharacterClasses.IsPunctuation(nextChar);

                    // A change between word characters and punctuation is always a stop.
                    // Boundaries next to whitespace count only for the word-start or word-end mode
                    // chosen above.
                    if (previousIsWord & nextIsSymbol || previousIsSymbol & nextIsWord || (stopAtWordStart && (previousIsSpace & nextIsWord || previousIsSpace & nextIsSymbol) || stopAtWordEnd && (previousIsWord & nextIsSpace || previousIsSymbol & nextIsSpace)))
                    {
                        stops.Add(index);
                    }
                }
            }

            if (direction == 1)
            {
                foreach (var partIndex in stops)
                {
                    // Because stops ascend, the first one greater than the column is the nearest
                    // stop ahead; from column 0 in "foo bar" this returns 3.
                    if (partIndex > position.Column)
                    {
                        return new ____xxx_xx__x_x__xxx____(position.Line, partIndex);
                    }
                }
            }
            else
            {
                // Keeps the last stop below the column; it stays -1 only if the first stop is
                // already at or past the column, which cannot happen here because column 0
                // returned earlier and 0 is always a stop.
                int previousPartIndex = -1;

                foreach (var partIndex in stops)
                {
                    if (partIndex >= position.Column)
                    {
                        return new ____xxx_xx__x_x__xxx____(position.Line, previousPartIndex);
                    }

                    previousPartIndex = partIndex;
                }
            }

            // Reached only when the column lies beyond the line's length. The message passed on
            // holds the line text, the direction and the column, and the method then falls back to
            // the line's last or first stop.
            __x_x______x_xx_x_xxxx__.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(string.Concat(new string[]
            {
                _________xx_x_x__x__x__x("ÄàñôÇÊÞ\u0099¥µ¼º®Ã\u0083\u009FØMhxpLLYXLV)#\u0016\"5\u0006\u0002\u0013+ëúòöÈÌÎÂØ\u00A0ë´¶\u0092ÇÉ", "%ðÞ\u0093:\u001Að¨Õs"),
                text,
                _________xx_x_x__x__x__x("", "°:zòîR\u001AaßÁÀ"),
                $@"{direction}",
                _________xx_x_x__x__x__x("", "\u0094ì×ÛÐ\u0091"),
                $@"{position.Column}",
                _________xx_x_x__x__x__x("A", "")
            }), Array.Empty<object>()), 4521);

            if (direction == 1)
            {
                return new ____xxx_xx__x_x__xxx____(position.Line, stops.Last());
            }
            else
            {
                return new ____xxx_xx__x_x__xxx____(position.Line, stops.First());
            }
        }

        /// <summary>
        /// Moves the caret to the start of the adjacent table cell in the given direction, wrapping
        /// onto the neighbouring line when it is also a table line.
        /// </summary>
        private ____xxx_xx__x_x__xxx____ _x_xx_xx_xxx_x_x_xxx_x(____xxx_xx__x_x__xxx____ position, int direction)
        {
            if (direction != -1 && direction != +1)
            {
                throw new Exception(_________xx_x_x__x__x__x("Úô×ÉÃßÙä¯·µ\u0094\u0086", "r\u008A.h-\u0011¬3"));
            }

            if (!___x_xxx___xxx_x_x___x__.IsTableLine(position.Line)) { throw new Exception(_________xx_x_x__x__x__x("fZAY.:%x+\tM\u0019\u0014ôì°õç\u0085ÏÖÖ\u00ADè\u00A0£©\u0097\u0082\u0096\u009C!gi6|\u0004_S[,\"", "")); }

            // The last offset is not counted as a cell start, so valid target cells run from 0 to
            // Length - 2. For example, four offsets give cells 0 to 2, and moving +1 from cell 2
            // wraps to cell 0 of the next line.
            var cellStarts = MarkdownLineParser.GetCellOffsets(___x_xxx___xxx_x_x___x__.GetLineText(position.Line), false);
            var cellIndex = MarkdownLineParser.FindSegmentIndex(cellStarts, position.Column);
            var line = position.Line;
            var targetCell = cellIndex + direction;

            if (targetCell < 0 || targetCell >= cellStarts.Length - 1)
            {
                line += direction;
                // If the neighbouring line is not a table line, the caret does not move.
                if (!___x_xxx___xxx_x_x___x__.IsTableLine(line)) { return position; }
                cellStarts = MarkdownLineParser.GetCellOffsets(___x_xxx___xxx_x_x___x__.GetLineText(line), false);
                // Going backward lands on the last cell of the previous row; going forward lands
                // on the first cell of the next row.
                if (direction == -1)
                {
                    targetCell = cellStarts.Length - 2;
                }
                else
                {
                    targetCell = 0;
                }
            }

            return new ____xxx_xx__x_x__xxx____(line, cellStarts[targetCell]);
        }

        /// <summary>
        /// Applies a line type to the lines of the area. HR requests are ignored, and Code is
        /// refused when any line in the area's range is a table line.
        /// </summary>
        internal void _x_xxx___xx_xxx_x_x_xx_(LineType kind, SelectionStateSnapshot area)
        {
            if (kind == LineType.HR)
            {
                return;
            }
            if (kind == LineType.Code)
            {
                for (int line = area._x_x__x____x_xxx__x_xx.Line; line <= area.____xx_x_x__x___x__xx_x_.Line; line++)
                {
                    if (___x_xxx___xxx_x_x___x__.IsTableLine(line))
                    {
                        return;
                    }
                }
            }

            _xx_xxxx__x___x_xx_x_x_x? heading = default;
            int? firstValue = default;
            int? secondValue = default;

            // For kinds other than Code, heading and the two numeric values come from parsing the
            // area's first line. Code passes them as null.
            if (kind != LineType.Code)
            {
                MarkdownLineParser.ParseLineType(___x_xxx___xxx_x_x___x__.GetLineText(area._x_x__x____x_xxx__x_xx.Line), ___x_xxx___xxx_x_x___x__.IsTableLine(area._x_x__x____x_xxx__x_xx.Line), out var parsedHeading, out var parsedFirst, out _, out var parsedSecond, null);
                heading = parsedHeading;
                firstValue = parsedFirst;
                secondValue = parsedSecond;
            }

            // When __x__x_x__xx_x_xx__x_ holds for the area, the update runs per organizer against
            // that organizer's own snapshot rather than against area.
            if (__x__x_x__xx_x_xx__x_(area))
            {
                _x_xxx_x_xxx_________xx_(default, (organizer, _) => organizer._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(organizer.____x_x______xxx____x_xx, null, kind, heading, firstValue, secondValue, null, null, null, null, null));
            }
            else
            {
                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(area, null, kind, heading, firstValue, secondValue, null, null, null, null, null);
            }
        }

        /// <summary>
        /// Adjusts the caret before a formatting change, and only when nothing is selected. With
        /// checkLength set and the line's measured value past the caret column, one call handles
        /// it; otherwise a caret inside a word goes to __xxx_x_xxx_x____x_xxxxx.
        /// </summary>
        private void ___xx_xx_x__x__xxxx___x_(bool checkLength = false)
        {
            if (!__x__xxx_________x__x_xx.HasSelection)
            {
                // Every caller in this file passes false, so from here only the inside-word branch
                // can run.
                if (checkLength && ___x_xxx___xxx_x_x___x__.__x_xx_x_xx__x_xxx_xxx_x(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line) > __x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Column)
                {
                    _xxxx_xxxxxx_x__xxx_x__x(_xx_x_________xx__x_.____x_x_x_xxxxxxxx_xx, true, false);
                    return;
                }

                if (___x_xxx___xxx_x_x___x__.IsInsideWord(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx))
                {
                    __xxx_x_xxx_x____x_xxxxx(false, true);
                    return;
                }
            }
        }

        /// <summary>
        /// Passes color in the ninth slot of the update call and leaves all other attributes null
        /// so they are not changed.
        /// </summary>
        public void __x_x_xxx_x__x_x___x_x__(SkiaSharp.SKColor color)
        {
            ___xx_xx_x__x__xxxx___x_(false);

            if (__x__x_x__xx_x_xx__x_(__x__xxx_________x__x_xx))
            {
                _x_xxx_x_xxx_________xx_(default, (organizer, _) => organizer._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(organizer.____x_x______xxx____x_xx, null, null, null, null, null, null, null, color, null, null));
            }
            else
            {
                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(__x__xxx_________x__x_xx, null, null, null, null, null, null, null, color, null, null);
            }
        }

        /// <summary>
        /// Same flow as the method above, but the color goes in the tenth slot.
        /// </summary>
        public void _xx___xxx___xx_x___x_x_x(SkiaSharp.SKColor color)
        {
            ___xx_xx_x__x__xxxx___x_(false);

            if (__x__x_x__xx_x_xx__x_(__x__xxx_________x__x_xx))
            {
                _x_xxx_x_xxx_________xx_(default, (organizer, _) => organizer._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(organizer.____x_x______xxx____x_xx, null, null, null, null, null, null, null, null, color, null));
            }
            else
            {
                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(__x__xxx_________x__x_xx, null, null, null, null, null, null, null, null, color, null);
            }
        }

        /// <summary>
        /// Passes value in the seventh slot of the update call.
        /// </summary>
        public void __xx__x___x__xxxx__x_x__(string value)
        {
            ___xx_xx_x__x__xxxx___x_(false);

            if (__x__x_x__xx_x_xx__x_(__x__xxx_________x__x_xx))
            {
                _x_xxx_x_xxx_________xx_(default, (organizer, _) => organizer._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(organizer.____x_x______xxx____x_xx, null, null, null, null, null, value, null, null, null, null));
            }
            else
            {
                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(__x__xxx_________x__x_xx, null, null, null, null, null, value, null, null, null, null);
            }
        }

        /// <summary>
        /// Passes value in the eighth slot, next to the seventh slot filled by the method above.
        /// </summary>
        public void _x_xxx_xxxx_xxx__x____x_(string value)
        {
            ___xx_xx_x__x__xxxx___x_(false);

            if (__x__x_x__xx_x_xx__x_(__x__xxx_________x__x_xx))
            {
                _x_xxx_x_xxx_________xx_(default, (organizer, _) => organizer._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(organizer.____x_x______xxx____x_xx, null, null, null, null, null, null, value, null, null, null));
            }
            else
            {
                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(__x__xxx_________x__x_xx, null, null, null, null, null, null, value, null, null, null);
            }
        }

        /// <summary>
        /// Sends SKColor.Empty in the same ninth slot that __x_x_xxx_x__x_x___x_x__ fills, in place
        /// of a chosen color.
        /// </summary>
        public void _x__xx_xxx_xx__xxx___x_()
        {
            ___xx_xx_x__x__xxxx___x_(false);

            if (__x__x_x__xx_x_xx__x_(__x__xxx_________x__x_xx))
            {
                _x_xxx_x_xxx_________xx_(default, (organizer, _) => organizer._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(organizer.____x_x______xxx____x_xx, null, null, null, null, null, null, null, SkiaSharp.SKColor.Empty, null, null));
            }
            else
            {
                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(__x__xxx_________x__x_xx, null, null, null, null, null, null, null, SkiaSharp.SKColor.Empty, null, null);
            }
        }
    }
}
