/*
 * Converts between three ways of naming a place in the document: positions (a line and character
 * index), locations (a line plus an element index, optionally narrowed to a part and a 1-based
 * segment on lines for which the special-line predicate holds), and flat indexes counted across
 * lines. Both location conversions build element lists with the same builder, so a position taken
 * to a location and back lands on an element boundary. The recursive nearest-valid-position search
 * snaps a position past indentation, content starts, markers and spans, then walks along the line
 * or the document. It recurses until the result stops moving, and it uses per-direction visited
 * sets to throw on cycles. The remaining methods read text at a range's endpoints, classify a line
 * into elements and snap a target to the nearer end of a span.
 */
using System.Collections.Generic;
using System;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using System.Linq;
using WelreLio.__x__xx____x_xx__xxx__xx.___xx____xxxx___xx__;
using System.Text.RegularExpressions;


namespace Ixlerio._xx_xxxxxxxx__xxxx___xx
{

    /// <summary>
    /// A document.
    /// </summary>
    public partial class ___x_xx_xxx_x_x_x___x_x_
    {
        /// <summary>
        /// Passes the text and key to WelreLio.EncodedStringTable.Decode; the exception and log
        /// messages in this class are built from its results.
        /// </summary>
        private static string _x_____x__xxx__xxxx_x_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        #region Sanitize and validate position methods

        /// <summary>
        /// Get a valid position based on given location.
        /// </summary>
        /// <param name="location">Location to get valid position based on.</param>
        /// <returns>
        /// Valid position.
        /// </returns>
        public __x_____xx____x_x____x_ __x_xx______xxx__x____x(___x_xx_x_xx____xx__x location)
        {
            // Turns a location back into a position. A null location, or a line index at or beyond
            // the line count, gives the invalid position sentinel rather than an exception.
            if (location == null || location.__x_x__x__x_x_x_xx____x_ >= __x__xx_x_____xx_x_x_x__)
            {
                return __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_;
            }

            int lineIndex = location.__x_x__x__x_x_x_xx____x_;

            int elementIndex = location._xxxxxx___xx__x_x_x_x_x;

            if (elementIndex < 0)
            {
                return __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_;
            }

            // A location that is not resolved to elements stores a plain character index, so it
            // maps straight to a position, mirroring the reverse method.
            if (!location._x_x_x____xxx_x_xxx_x__)
            {
                return new __x_____xx____x_x____x_(lineIndex, elementIndex);
            }

            // Offset collects the characters that come before the chosen part and segment, because
            // element indexes are measured inside that shorter text and must be shifted back onto
            // the full line.
            int offset = 0;

            string lineText = _xx__xx________x______(lineIndex);

            // Narrowing happens only when both the part and the segment numbers are set; a part
            // number without a segment number leaves the whole line in use.
            if (location._x_xx____xxxxx_xx___x__x != null)
            {
                if (location._xxxx_x_xx___x______xxxx != null)
                {
                    int[] starts = ____xxxx_x_x___x__x__._xx___xx____x___xx_xx__(lineText, false);

                    // A part number at or beyond the number of part starts is out of range and
                    // yields the invalid position.
                    if (starts.Length <= location._x_xx____xxxxx_xx___x__x.Value)
                    {
                        return __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_;
                    }

                    offset += starts[location._x_xx____xxxxx_xx___x__x.Value];

                    string part = ____xxxx_x_x___x__x__.___xxxx__xx_x_xxxxx_x_x(lineText, false)[location._x_xx____xxxxx_xx___x__x.Value];

                    // Segment numbers are 1-based: segment 1 begins at the part start, and segment
                    // n begins right after the separator found by group 1 of match n-2. Segment 3,
                    // for example, reads match 1, the second separator in the part.
                    if (location._xxxx_x_xx___x______xxxx.Value > 1)
                    {
                        MatchCollection matches = ____xxxx_x_x___x__x__.__xx_xx_x_x_xxx_xxxx_xx_.Matches(part);

                        // With fewer than n-1 separator matches, segment n does not exist and the
                        // invalid position is returned.
                        if (matches.Count <= location._xxxx_x_xx___x______xxxx.Value - 2)
                        {
                            return __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_;
                        }

                        int segmentStart = matches[location._xxxx_x_xx___x______xxxx.Value - 2].Groups[1].Index + ____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x.Length;

                        offset += segmentStart;

                        lineText = part.Substring(segmentStart);
                    }
                    else
                    {
                        lineText = part;
                    }
                }
            }

            // The element list comes from the narrowed text and the line's code flag, the same way
            // the reverse method builds it, so element indexes agree in both directions.
            List<_x___xx_xxx_x__x_x__xx_> elements = _x_xx_x_xxxxxxxx___x____(lineText, _______xxxx___xx_x_x_x(lineIndex), true);

            // An element index past the last element is accepted only on lines for which the
            // special-line predicate holds; there the result is the second-last value of the
            // boundary array computed for the current text.
            if (elementIndex >= elements.Count)
            {
                if (!__x_x__xxxx__x_x_x_xxxxx(lineIndex))
                {
                    return __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_;
                }

                int[] ends = ____xxxx_x_x___x__x__._xx___xx____x___xx_xx__(lineText, false);

                return new __x_____xx____x_x____x_(lineIndex, ends[ends.Length - 2]);
            }

            // Unless the preceding element's character field is a newline, element k maps to one
            // past the preceding element's index value. Otherwise it maps to its own index value.
            // In both cases the part and segment offset is added.
            if (elementIndex > 0 && elements[elementIndex - 1].________xxxx_x___x___ != '\n')
            {
                return new __x_____xx____x_x____x_(lineIndex, elements[elementIndex - 1].___xx__x_xxxx_xx_x_xx_x + 1 + offset);
            }

            return new __x_____xx____x_x____x_(lineIndex, elements[elementIndex].___xx__x_xxxx_xx_x_xx_x + offset);
        }

        /// <summary>
        /// Get the location of a position.
        /// </summary>
        /// <param name="position">Position to get the location of.</param>
        /// <param name="resolveElements">Whether to express the location in elements instead of characters.</param>
        /// <returns>
        /// Location of given position, or null if the position is invalid.
        /// </returns>
        public ___x_xx_x_xx____xx__x __xx_xxxx___x_x_xxx_xxx(__x_____xx____x_x____x_ position, bool resolveElements)
        {
            // The invalid sentinel has no location, so null is returned instead.
            if (position == __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_)
            {
                return null;
            }

            int lineIndex = position.___x__x_x_xx____x_x_x_x_;

            int characterIndex = position.________xxx_x__x___xx__x;

            // Every location records the resolution mode and the line; the element, part and
            // segment fields are filled in below according to the mode.
            ___x_xx_x_xx____xx__x location = new ___x_xx_x_xx____xx__x
            {
                _x_x_x____xxx_x_xxx_x__ = resolveElements,
                __x_x__x__x_x_x_xx____x_ = lineIndex
            };

            // In character mode the element index field simply carries the character index.
            if (!resolveElements)
            {
                location._xxxxxx___xx__x_x_x_x_x = characterIndex;

                return location;
            }

            string lineText = _xx__xx________x______(lineIndex);

            // On lines for which the special-line predicate holds, the character index is rebased
            // first into its part and then into its segment, so element lookup works on the same
            // narrowed text the first method rebuilds.
            if (__x_x__xxxx__x_x_x_xxxxx(lineIndex))
            {
                int[] starts = ____xxxx_x_x___x__x__._xx___xx____x___xx_xx__(lineText, false);

                string[] parts = ____xxxx_x_x___x__x__.___xxxx__xx_x_xxxxx_x_x(lineText, false);

                // The part is chosen by the helper from the part starts, and the character index
                // is then made relative to that part's start.
                location._x_xx____xxxxx_xx___x__x = ____xxxx_x_x___x__x__._x______x_x__xx__(starts, characterIndex);

                characterIndex -= starts[location._x_xx____xxxxx_xx___x__x.Value];

                string part = parts[location._x_xx____xxxxx_xx___x__x.Value];

                string[] segments = _____xx__x_x_x____x____._x_xx_xxxx_x_xxx_xxxx__(____xxxx_x_x___x__x__.__xx_xx_x_x_xxx_xxxx_xx_, part, 1, -1);

                // Each passed segment removes its length plus one separator. With segments of
                // lengths 3 and 5 and a separator of length s, index 3 stays in segment 1, while
                // index 3+s+2 becomes offset 2 in segment 2.
                for (int i = 0; i < segments.Length; i++)
                {
                    string segment = segments[i];

                    // The comparison is <=, so an index exactly at a segment's end belongs to that
                    // segment. If no segment contains the index, the segment number stays unset
                    // and the whole line is searched with the part-relative index.
                    if (characterIndex <= segment.Length)
                    {
                        location._xxxx_x_xx___x______xxxx = i + 1;

                        lineText = segment;

                        break;
                    }

                    characterIndex -= segment.Length + ____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x.Length;
                }
            }

            List<_x___xx_xxx_x__x_x__xx_> elements = _x_xx_x_xxxxxxxx___x____(lineText, _______xxxx___xx_x_x_x(lineIndex), true);

            // The element index is that of the first element whose index value is at least the
            // character index. When there is none it is the element count, which the first method
            // treats as past the end.
            for (int i = 0; i < elements.Count; i++)
            {
                if (elements[i].___xx__x_xxxx_xx_x_xx_x >= characterIndex)
                {
                    location._xxxxxx___xx__x_x_x_x_x = i;

                    return location;
                }
            }

            location._xxxxxx___xx__x_x_x_x_x = elements.Count;

            return location;
        }

        /// <summary>
        /// Get a position based on given index.
        /// </summary>
        /// <param name="index">Index to consider when creating position.</param>
        /// <returns>
        /// Position for given index.
        /// </returns>
        public __x_____xx____x_x____x_ _xxx___x_x____x___x____x(int index)
        {
            // Offsets the document's start position, the same one used as the lower bound of
            // whole-document search, by the given index through the shared move helper.
            return _x____xxxx__xx_xx_xx_x_x(___xx_x____x_xx_x_xxxx__, index, true);
        }

        /// <summary>
        /// Get the index of a position.
        /// </summary>
        /// <param name="lines">Lines to count from the first line to the position.</param>
        /// <param name="firstLine">Index of the first line in the given lines.</param>
        /// <param name="position">Position to consider when determining index.</param>
        /// <returns>
        /// Index of given position.
        /// </returns>
        private int _x_x_x___x__xx_xx___(List<string> lines, int firstLine, __x_____xx____x_x____x_ position)
        {
            // Lines are read from the start of the list for as many lines as lie between firstLine
            // and the position's line, so the list must begin at firstLine. A position on or
            // before firstLine just returns its character index.
            int lineCount = position.___x__x_x_xx____x_x_x_x_ - firstLine;

            int index = position.________xxx_x__x___xx__x;

            for (int i = 0; i < lineCount; i++)
            {
                // The extra 1 counts one separator per line. With lines "ab" and "cde", firstLine
                // 0 and position (2, 1), the index is 1 + 3 + 4 = 8.
                index += lines[i].Length + 1;
            }

            return index;
        }
        #endregion Sanitize and validate position methods

        #region Find page at position methods

        /// <summary>
        /// Get the nearest valid position to the given position.
        /// </summary>
        /// <param name="position">Position to start searching from.</param>
        /// <param name="direction">Direction to search in.</param>
        /// <param name="alignToElements">Whether to align the position to element boundaries.</param>
        /// <param name="textSearchOption">Option passed on to the text search.</param>
        /// <param name="skipLinearSearch">Whether to skip the search along the line and the document.</param>
        /// <param name="validityOption">Option passed on to the validity check.</param>
        /// <returns>
        /// Valid position, or the invalid position if given.
        /// </returns>
        public __x_____xx____x_x____x_ _x_xxxxxx_x_xx__xxx____x(__x_____xx____x_x____x_ position, __x_xxx___xx_xxx______x_ direction, bool alignToElements, bool textSearchOption = false, bool skipLinearSearch = false, bool validityOption = false)
        {
            // Fresh visited sets are created on each public call, so cycle detection covers only
            // the recursion of one search.
            return _xx_xx__xxxxxx_x___xx___(position, direction, alignToElements, textSearchOption, skipLinearSearch, validityOption, new HashSet<__x_____xx____x_x____x_>(), new HashSet<__x_____xx____x_x____x_>());
        }

        /// <summary>
        /// Get the nearest valid position to the given position.
        /// </summary>
        /// <param name="position">Position to start searching from.</param>
        /// <param name="direction">Direction to search in.</param>
        /// <param name="alignToElements">Whether to align the position to element boundaries.</param>
        /// <param name="textSearchOption">Option passed on to the text search.</param>
        /// <param name="skipLinearSearch">Whether to skip the search along the line and the document.</param>
        /// <param name="validityOption">Option passed on to the validity check.</param>
        /// <param name="visitedBackward">HashSet to store positions visited backward in to check for circular loops.</param>
        /// <param name="visitedForward">HashSet to store other visited positions in to check for circular loops.</param>
        /// <returns>
        /// Valid position, or the invalid position if given.
        /// </returns>
        private __x_____xx____x_x____x_ _xx_xx__xxxxxx_x___xx___(__x_____xx____x_x____x_ position, __x_xxx___xx_xxx______x_ direction, bool alignToElements, bool textSearchOption, bool skipLinearSearch, bool validityOption, HashSet<__x_____xx____x_x____x_> visitedBackward, HashSet<__x_____xx____x_x____x_> visitedForward)
        {
            // The input, moved by zero, is kept for the final comparison that decides whether
            // another normalization pass is needed.
            __x_____xx____x_x____x_ originalPosition = __x_____xx____x_x____x_._x___xxx____x__xxx_x____(position, 0);

            bool circular = false;

            // Backward visits have their own set and every other direction value shares the
            // forward set, so a position may be visited once each way before a revisit counts as a
            // cycle.
            if (direction == __x_xxx___xx_xxx______x_.__xxxxxx__xxxx__xx__xx_)
            {
                if (visitedBackward.Contains(position))
                {
                    circular = true;
                }
                else
                {
                    visitedBackward.Add(position);
                }
            }
            else
            {
                if (visitedForward.Contains(position))
                {
                    circular = true;
                }
                else
                {
                    visitedForward.Add(position);
                }
            }

            // Revisiting a position in the same direction means the snapping rules bounce between
            // positions, so the search throws with the position, direction and alignment flag
            // instead of recursing forever.
            if (circular)
            {
                throw new Exception(_x_____x__xxx__xxxx_x_("_q{wAMG_\u0015-7\"\r\u000B\u0018\u001B\réèàÜò×ÏÃÖÞªí¼º\u0091É\u0094\u0092\u008Acn`~F\tYYX,\":.\u0004H\u001D\u0013\u001EñùáðÏÉ\u008E", "")
            + $"{position}"
            + _x_____x__xxx__xxxx_x_("û", "]kä.½W\u0004QªÜ¢")
            + $"{direction}"
            + _x_____x__xxx__xxxx_x_("(", "î\u0087GJ\u0014Â")
            +$"{alignToElements}");
            }

            if (position == __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_)
            {
                return position;
            }

            // A negative line index is rejected with an exception that carries the line index.
            if (position.___x__x_x_xx____x_x_x_x_ < 0)
            {
                throw new Exception(string.Concat(
             _x_____x__xxx__xxxx_x_(")\t\u0018\u0014\u0010êî±ôöÈÈ\u0094Õ·¤²²¬Å", ""),
            $"{position.___x__x_x_xx____x_x_x_x_}"
            ));
            }

            // A line index past the end is clamped to the end of the last line, so the search can
            // proceed from a real position.
            if(position.___x__x_x_xx____x_x_x_x_ >= __x__xx_x_____xx_x_x_x__)
            {
                position = new __x_____xx____x_x____x_(__x__xx_x_____xx_x_x_x__ - 1, ___x___x_xx_x_xx__x___xx[__x__xx_x_____xx_x_x_x__ - 1].Length);
            }

            // The candidate is rebuilt by moving from the line start by the character index,
            // letting the move helper settle columns that lie past the line.
            __x_____xx____x_x____x_ candidate = _x____xxxx__xx_xx_xx_x_x(new __x_____xx____x_x____x_(position.___x__x_x_xx____x_x_x_x_, 0), position.________xxx_x__x___xx__x, true);

            string lineText = _xx__xx________x______(candidate.___x__x_x_xx____x_x_x_x_);

            // The text search below is skipped on lines for which the code predicate holds and on
            // lines the text helper flags.
            bool skipTextSearch = _______xxxx___xx_x_x_x(position.___x__x_x_xx____x_x_x_x_) || ____xxxx_x_x___x__x__._x___xxx_x_xxx_xxx_x_x_(lineText);

            // Ignore leading space(s), if any present.
            if (!___xx_____xxx_x______x._____x__x__x__xxx___x__)
            {
                // Unless the static setting is set, a candidate inside the leading indentation
                // moves to the first column after it.
                int indentation = ____xxxx_x_x___x__x__._xxx_x_x__xxxxx_xxx(lineText);

                if (indentation > candidate.________xxx_x__x___xx__x)
                {
                    // Moving backward from the start of a line that is not the first, the
                    // candidate first steps one back from its line start before its column is set
                    // to the indentation.
                    if (direction == __x_xxx___xx_xxx______x_.__xxxxxx__xxxx__xx__xx_ && candidate.___x__x_x_xx____x_x_x_x_ > 0)
                    {
                        candidate = _x____xxxx__xx_xx_xx_x_x(new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_, 0), -1, true);
                    }

                    candidate = new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_, indentation);
                }
            }

            // Element alignment runs only when the caller asks for it and the instance flag is
            // also set; otherwise only the column-0 shortcut below applies.
            if (alignToElements && _x_xx_x__xxx__xxx___)
            {
                int contentStart = ____xxxx_x_x___x__x__.__xx___xx_x___x___xx_xx_(lineText);

                // The marker character is replaced with '~' before the helper runs, so any marker
                // later found in the masked text was produced by the helper rather than copied
                // from the line.
                string maskedText = ____xxxx_x_x___x__x__.___x_xxx___xxx___xx_x(lineText.Replace(____xxxx_x_x___x__x__._xxxx__x_x___x___x_xxx__, '~'));

                if (contentStart > 0 && candidate.________xxx_x__x___xx__x < contentStart)
                {
                    // Moving backward from before the content start, the search jumps to the end
                    // of the previous line and restarts backward, provided that line is not
                    // rejected by the check. The restart shares the visited sets.
                    if (direction == __x_xxx___xx_xxx______x_.__xxxxxx__xxxx__xx__xx_ && candidate.___x__x_x_xx____x_x_x_x_ > 0 && !_x_x_x_xx__xxxxx__x___x_(candidate.___x__x_x_xx____x_x_x_x_ - 1, true))
                    {
                        candidate = new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_ - 1, _xx__xx________x______(candidate.___x__x_x_xx____x_x_x_x_ - 1).Length);

                        return _xx_xx__xxxxxx_x___xx___(candidate, __x_xxx___xx_xxx______x_.__xxxxxx__xxxx__xx__xx_, alignToElements, textSearchOption, skipLinearSearch, validityOption, visitedBackward, visitedForward);
                    }

                    candidate = new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_, contentStart);
                }
                // move past empty lines
                else if (____xxxx_x_x___x__x__._x____xx_xxxxx_x__x_xx(lineText) || ____xxxx_x_x___x__x__._xxx_xx__xxx_x__xx____(lineText) || ____xxxx_x_x___x__x__._x___x_x_xx_x______xxx__(lineText))
                {
                    // On lines matched by these three predicates, any nonzero column goes to
                    // column 0 when moving backward, and to the start of the next line otherwise.
                    if (candidate.________xxx_x__x___xx__x > 0)
                    {
                        if (direction == __x_xxx___xx_xxx______x_.__xxxxxx__xxxx__xx__xx_)
                        {
                            candidate = new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_, 0);
                        }
                        else
                        {
                            candidate = new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_ + 1, 0);
                        }
                    }
                }
                else if (maskedText.Contains(____xxxx_x_x___x__x__._xxxx__x_x___x___x_xxx__))
                {
                    // A candidate strictly inside the line and sitting on a marker is nudged by
                    // one: left for backward and for direction value 0, right for any other
                    // direction.
                    if (candidate.________xxx_x__x___xx__x > 0 && candidate.________xxx_x__x___xx__x < maskedText.Length && maskedText[candidate.________xxx_x__x___xx__x] == ____xxxx_x_x___x__x__._xxxx__x_x___x___x_xxx__)
                    {
                        if (direction == __x_xxx___xx_xxx______x_.__xxxxxx__xxxx__xx__xx_ || (int)direction == 0)
                        {
                            candidate = __x_____xx____x_x____x_._x___xxx____x__xxx_x____(candidate, -1);
                        }
                        else
                        {
                            candidate = __x_____xx____x_x____x_._x___xxx____x__xxx_x____(candidate, 1);
                        }
                    }
                }
                else
                {
                    List<_x_xx_xxx__x_xxxx____xxx> elements = _________xxxx_x___x_xx__(lineText, _______xxxx___xx_x_x_x(candidate.___x__x_x_xx____x_x_x_x_), __x_x__xxxx__x_x_x_xxxxx(candidate.___x__x_x_xx____x_x_x_x_));

                    // Both indexes start at int.MaxValue, so the inside-a-pair test cannot succeed
                    // until an opening element and its closing element have both been seen.
                    int openIndex = int.MaxValue;

                    int closeIndex = int.MaxValue;

                    foreach (_x_xx_xxx__x_xxxx____xxx element in elements)
                    {
                        if (element.___xx_xxx_x___xxx___x_xx == ___________x_x_xxxxx__.__x_x___xx_xx_x____x_x_)
                        {
                            if (element.___x__xxx_x_x_xxx__x___x)
                            {
                                openIndex = element.__x_xxxxx_x__xxxxxx___xx;
                            }
                            else
                            {
                                closeIndex = element.__x_xxxxx_x__xxxxxx___xx;

                                // A candidate strictly between the last opening element and this
                                // closing element snaps to the opening index for backward or
                                // direction value 0, and to the closing index otherwise.
                                if (openIndex < candidate.________xxx_x__x___xx__x && closeIndex > candidate.________xxx_x__x___xx__x)
                                {
                                    candidate = new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_, direction == __x_xxx___xx_xxx______x_.__xxxxxx__xxxx__xx__xx_ || (int)direction == 0 ? openIndex : closeIndex);

                                    // A snap at or past the line end moves on to the next line's
                                    // start and restarts forward; on the last line the opening
                                    // index is used instead.
                                    if (candidate.________xxx_x__x___xx__x >= lineText.Length)
                                    {
                                        if (candidate.___x__x_x_xx____x_x_x_x_ < __x__xx_x_____xx_x_x_x__ - 1)
                                        {
                                            candidate = new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_ + 1, 0);

                                            return _xx_xx__xxxxxx_x___xx___(candidate, __x_xxx___xx_xxx______x_._xx___xxx___xxxxxxx_xxx, alignToElements, textSearchOption, skipLinearSearch, validityOption, visitedBackward, visitedForward);
                                        }
                                        else
                                        {
                                            candidate = new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_, openIndex);
                                        }
                                    }
                                }
                            }
                        }
                        else if (element.___xx_xxx_x___xxx___x_xx == ___________x_x_xxxxx__.___x____xxx_x_xx_xxxxxx && element.___x__xxx_x_x_xxx__x___x && element.__x_xxxxx_x__xxxxxx___xx == candidate.________xxx_x__x___xx__x)
                        {
                            // An opening element of this other kind lying exactly at the candidate
                            // pushes it one step off, in the same direction rule as the marker
                            // nudge.
                            if (direction == __x_xxx___xx_xxx______x_.__xxxxxx__xxxx__xx__xx_ || (int)direction == 0)
                            {
                                candidate = __x_____xx____x_x____x_._x___xxx____x__xxx_x____(candidate, -1);
                            }
                            else
                            {
                                candidate = __x_____xx____x_x____x_._x___xxx____x__xxx_x____(candidate, 1);
                            }
                        }
                    }
                }
            }
            else if (candidate.________xxx_x__x___xx__x == 0 && !__xx__xx_x________xx_xx(candidate, true, false))
            {
                // Without alignment, a candidate at column 0 for which the check returns false is
                // returned as it is, skipping the span, text and linear searches.
                return candidate;
            }

            int foundIndex = -1;

            // Each span reported for the line is tested against the candidate's current column, so
            // a span later in the callback sequence sees any snap made by an earlier one.
            __x__x_x___xx_xxx_x__xx.____xxxxx__x__xx_(lineText, (int start, int length) =>
            {
                _x____xx_xxx__xx___x_xx_(start, length, candidate.________xxx_x__x___xx__x, direction, out foundIndex, false);

                if (foundIndex != -1)
                {
                    candidate = new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_, foundIndex);
                }

                return;
            });

            if (!skipTextSearch && _x_xx_x__xxx__xxx___)
            {
                 ____xxxx_x_x___x__x__.__x__xx_xx_xx___xxxxx__(lineText, textSearchOption, (int start, int length, string text) =>
                 {
                    // A span ending exactly at the candidate counts only on lines for which the
                    // special-line predicate holds, when the check on the original position
                    // returns false and the regex matches the span's text.
                    bool allowAtEnd = __x_x__xxxx__x_x_x_xxxxx(position.___x__x_x_xx____x_x_x_x_) && !__xxxxx_x_x__x_xxxxx___x(position, position) && ____xxxx_x_x___x__x__.___x_x___xxxxx__xx_x_xx_.IsMatch(text);

                    _x____xx_xxx__xx___x_xx_(start, length, candidate.________xxx_x__x___xx__x, direction, out foundIndex, allowAtEnd);

                    if (foundIndex != -1)
                    {
                        candidate = new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_, foundIndex);
                    }
                    return;
                 });
            }

            // Search along linear axes.
            if (!skipLinearSearch)
            {
                __x_____xx____x_x____x_ startCandidate = candidate;

                // Only the forward direction steps +1; backward and direction value 0 both walk
                // left first.
                int step =
                    direction == __x_xxx___xx_xxx______x_._xx___xxx___xxxxxxx_xxx ? 1 : -1;

                int flips = 0;

                bool searchWholeDocument;

                __x_____xx____x_x____x_ lowerBound, upperBound;

                // Direction value 0 confines the first walk to the current line; other directions
                // search between the document's start and end positions from the outset.
                if ((int)direction == 0)
                {
                    searchWholeDocument = false;
                    lowerBound = new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_, 0);
                    upperBound = new __x_____xx____x_x____x_(candidate.___x__x_x_xx____x_x_x_x_, lineText.Length);
                }
                else
                {
                    searchWholeDocument = true;
                    lowerBound = ___xx_x____x_xx_x_xxxx__;
                    upperBound = ____xxx_x__x___x______;
                }

                // The walk continues while the check, called with false and validityOption, holds
                // for the candidate.
                while
                (
                    _x_____xx_x_x____x__xxx_
                    (
                        candidate,
                        false,
                        validityOption
                    )
                )
                {
                    // Widen the search to the whole document if no valid position could be found.
                    if (flips > 1)
                    {
                        if (!searchWholeDocument)
                        {
                            searchWholeDocument = true;

                            flips = 0;

                            lowerBound = ___xx_x____x_xx_x_xxxx__;
                            upperBound = ____xxx_x__x___x______;
                        }
                        else
                        {
                            __xx___x_x_xxxxx_xx__x_.__x__xx_xx_xx__x__xxx__(_x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_x_____x__xxx__xxxx_x_("_BD_WKf+=5\u0006I\u0011W\u0008äàúþ\u0081ØÃ×Þ¡ë´¶\u0092Ç\u008D\u0080\u008Ewd`9\r\u0007KCY1>911\u0001M\u001D\u0008¢æåã¾ÊÊ\u0093Ø®½¡²®", "\"õ\u0093p"), Array.Empty<object>()), 4690);

                            return ___xx_x____x_xx_x_xxxx__;
                        }
                    }

                    candidate = _x____xxxx__xx_xx_xx_x_x(candidate, step, true);

                    // Reaching or passing a bound ends the walk if the check no longer holds
                    // there; otherwise the step reverses and the walk restarts from where it
                    // began. For direction 0 it goes left to the line start, flips, goes right to
                    // the line end and flips again, which triggers widening.
                    if (candidate <= lowerBound ||
                        candidate >= upperBound)
                    {
                        if
                        (
                            !_x_____xx_x_x____x__xxx_
                            (
                                candidate,
                                false,
                                validityOption
                            )
                        )
                        {
                            break;
                        }

                        step *= -1;

                        candidate = startCandidate;

                        flips++;
                    }
                }
            }

            // Any change starts another pass from the new candidate, so the result is a fixed
            // point of all the rules above. A pass landing on a position already seen in that
            // direction throws.
            if (candidate != originalPosition)
            {
                return _xx_xx__xxxxxx_x___xx___(candidate, direction, alignToElements, textSearchOption, skipLinearSearch, validityOption, visitedBackward, visitedForward);
            }

            return candidate;
        }

        /// <summary>
        /// Get the text at the first valid position of the given range.
        /// </summary>
        /// <param name="range">Range whose start and end are searched.</param>
        /// <param name="text">Text found, or null if none found.</param>
        /// <returns>
        /// Whether any text was found.
        /// </returns>
        public bool __xxx_xx_____xxxxxxxxx__(__x__x_xxxx____xxx____ range, out string text)
        {
            text = null;

            _xx_xx_x_xx_______x___xx found;

            // The first endpoint is tried first, and the second only when the call for the first
            // returns false; both calls use the same direction value and true.
            if
            (
                !_x__x_x__x__x__xxx_x_xxx
                (
                    range._x_xxxxx_x____xx__x__x_x,
                    out found,
                    out text,
                    __x_xxx___xx_xxx______x_.____xxxx_______xxx_xxxx_,
                    true
                )
            )
            {
                _x__x_x__x__x__xxx_x_xxx
                (
                    range._x_x_xxx_x___xxx_x_xx_x_,
                    out found,
                    out text,
                    __x_xxx___xx_xxx______x_.____xxxx_______xxx_xxxx_,
                    true
                );
            }

            // The result depends on whether text ended up non-null, not on the return value of the
            // last call.
            if (text != null)
            {
                return true;
            }

            return false;
        }

        internal List<_x_xx_xxx__x_xxxx____xxx> _________xxxx_x___x_xx__(string lineText, bool isCode, bool isSpecial)
        {
            int start = 0;

            int end = 0;

            _x___x_xxxx__xxx_xx_ kind;

            _x_xx_xxx_x___xx____xxx_ style;

            int count;

            // Code lines skip classification, so their start and end stay 0. Other lines are
            // classified by the helper, which also supplies the start and end passed on.
            kind = isCode ? _x___x_xxxx__xxx_xx_.Code : ____xxxx_x_x___x__x__._xx_______xx_xx__x___x__(lineText, isSpecial, out style, out start, out end, out count, ___xx___x_xx_xx_x_x_x_);

            // The builder receives the kind and bounds, and a flag that is true unless the field
            // equals the enum member it is compared with.
            return ____xxxx_x_x___x__x__.___xxx_xx_xxxxx_x__xxxx_(lineText, kind, start, end, _xx_x_x_xx_xx_x__xx_, !(_x_xx__x_x__x_x_x______x == _x_xx_xx__x__xx_xx__xx_._____xx__xxx__xx_x__xx_), false, -1);
        }

        private void _x____xx_xxx__xx___x_xx_(int start, int length, int target, __x_xxx___xx_xxx______x_ direction, out int result, bool includeEnd = false)
        {
            // Default to invalid value.
            result = -1;

            // End is exclusive, so a span of length 0 can only match through includeEnd.
            int end = start + length;

            // A target matches when it lies strictly inside the span, or exactly at its end when
            // includeEnd is set; any other target leaves the result at -1.
            if (start < target && end > target || includeEnd && end == target)
            {
                bool closerToStart = target - start < end - target;

                // Since | binds tighter than && and && tighter than ||, backward always picks the
                // start, direction value 0 picks it when includeEnd is set or the target is closer
                // to the start, and other directions pick the end. With start 4, length 6 and
                // target 6, direction 0 gives 4 and forward gives 10.
                if (direction == __x_xxx___xx_xxx______x_.__xxxxxx__xxxx__xx__xx_ || (int)direction == 0 &&
                    includeEnd |
                    closerToStart
                )
                {
                    result = start;

                    return;
                }

                // This covers forward directions, and direction value 0 when the target is not
                // closer to the start and includeEnd is off; a tie such as target 7 in span 4 to
                // 10 gives 10.
                result = end;
            }
        }



        #endregion Find page at position methods
    }
}
