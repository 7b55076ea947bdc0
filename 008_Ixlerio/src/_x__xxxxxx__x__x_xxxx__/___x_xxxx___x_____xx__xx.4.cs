/*
 * Finds word-boundary positions in a line-based document and supports related text and
 * notification work. The word search adjusts one working position through several steps: clamp it,
 * apply indent and prefix rules, snap to segment and range boundaries, and optionally scan until a
 * predicate stops holding. It then calls itself on the new position until the position stops
 * changing, using two visited-position sets to catch cycles. The other members validate a URL
 * through a parse helper, split a line into typed segments, and extract text between regex
 * matches. They also record positions per key under a shared lock, so a later flush can raise one
 * line notification per recorded position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using _x_x___xxx_xxx___x_xxx_x._x_x_x__x__x__xx__x_x;
using System.Text.RegularExpressions;
using _x_x_xx_xx_xxxx___xx_xx___;
using WelreLio._x___xxx__x___x_xx______.__xx__x__x_x_xx___x;
using Ixlerio._x__xxxxxx__x__x_xxxx__;
using _x_x_xxx_x__xxxx_x__x;

namespace Ixlerio._x__xxxxxx__x__x_xxxx__
{
    public partial class ___x_xxxx___x_____xx__xx
    {
        /// <summary>
        /// Gets a position within the next or the previous word with the specified parameters.
        /// </summary>
        /// <param name="____xxxxxx_x_xx_x_x_xx__">A position within the document.</param>
        /// <param name="____x_x_xx____x_____x_">Specifies the direction that should be followed.</param>
        /// <returns>A position within the next or the previous word.</returns>
        private __x_xxxxx__x_xx__xxx __xx_x__xx_xx__x__x____x(__x_xxxxx__x_xx__xxx ____xxxxxx_x_xx_x_x_xx__, ____x_x_x_____x_xx_x_x_ ____x_x_xx____x_____x_, bool _xx_x__x___xx__x_xx_xx__, bool __xx_x_x____xxx_xxx_xx, bool _x_x_xx__xxxxx_x__xx__, bool _x_x___xx___x____xx_xxx_, HashSet<__x_xxxxx__x_xx__xxx> __xx__x__x_____xx___xx__, HashSet<__x_xxxxx__x_xx__xxx> ___xx_____xxxx_x____x__)
        {
            // Taken through the same static helper that later shifts positions by -1 and 1, here
            // with offset 0. The final comparison against this value decides whether another
            // recursive pass is needed.
            __x_xxxxx__x_xx__xxx originalPosition = __x_xxxxx__x_xx__xxx._xxxxxx___xxxx_x_x____x(____xxxxxx_x_xx_x_x_xx__, 0);
            bool isRevisited = false;
            // Cycle guard. Direction _x__xxx__x__xx__xxx____x records positions in the first set,
            // and every other direction, including the default value, uses the second set. Because
            // recursion passes the same sets down, reaching a position twice in the same direction
            // means the adjustments are looping.
            if (____x_x_xx____x_____x_ == ____x_x_x_____x_xx_x_x_._x__xxx__x__xx__xxx____x)
            {
                if (__xx__x__x_____xx___xx__.Contains(____xxxxxx_x_xx_x_x_xx__))
                {
                    isRevisited = true;
                }
                else
                {
                    __xx__x__x_____xx___xx__.Add(____xxxxxx_x_xx_x_x_xx__);
                }
            }
            else if (___xx_____xxxx_x____x__.Contains(____xxxxxx_x_xx_x_x_xx__))
            {
                isRevisited = true;
            }
            else
            {
                ___xx_____xxxx_x____x__.Add(____xxxxxx_x_xx_x_x_xx__);
            }

            if (isRevisited)
            {
                // The message is built from the repeated position, the direction and the first
                // flag, so the loop can be identified from the exception alone.
                throw new Exception(_x_xx_x_x_x_xxxxxx__xx_("ÞîúôÀÊÆÜ\u0094¢¶¡\u008C\u008C\u0099\u0098\u008Cih`\\rWOCV^*m<:\u0011I\u0014\u0012\nàïçÿÅ\u0088ÆØÛ\u00AD¥»\u00AD\u0085Ç\u009C\u0090\u009FqyapOI\u000E", "vUËð´¡\u009AÁ\u0089") + $"{____xxxxxx_x_xx_x_x_xx__}" + _x_xx_x_x_x_xxxxxx__xx_("*", "") + $"{____x_x_xx____x_____x_}" + _x_xx_x_x_x_xxxxxx__xx_("$", "\u0013~V\u001C/ÅÔ") + $"{_xx_x__x___xx__x_xx_xx__}");
            }

            // A position equal to this static field is returned unchanged, before any range check
            // or line lookup.
            if (____xxxxxx_x_xx_x_x_xx__ == __x_xxxxx__x_xx__xxx._x__x_x_xx__x_xx__xxx__)
            {
                return ____xxxxxx_x_xx_x_x_xx__;
            }

            // The first coordinate is used as a line index, so a negative value cannot be mapped
            // to a line and is rejected.
            if (____xxxxxx_x_xx_x_x_xx__._xx___xxx__xxxxxxxx_x___ < 0)
            {
                throw new Exception(_x_xx_x_x_x_xxxxxx__xx_("ØöéÇÁÝßâ¥¹¹»Å\u0082\u0086\u0097`lb7", "") + $"{____xxxxxx_x_xx_x_x_xx__._xx___xxx__xxxxxxxx_x___}");
            }

            if (____xxxxxx_x_xx_x_x_xx__._xx___xxx__xxxxxxxx_x___ >= _____xx__xx_____xx_x)
            {
                ____xxxxxx_x_xx_x_x_xx__ = new __x_xxxxx__x_xx__xxx(_____xx__xx_____xx_x - 1, _x__x_____x___xxxxxx__x[_____xx__xx_____xx_x - 1].Length);
            }

            // Rebuilds the working position by moving the requested column count forward from the
            // line start. From here on, only this working copy changes, while the parameter keeps
            // the starting point.
            __x_xxxxx__x_xx__xxx ___xxx_xx_xxx__xx__xxxx = __x__x__xxxxx__x_x_x__x(new __x_xxxxx__x_xx__xxx(____xxxxxx_x_xx_x_x_xx__._xx___xxx__xxxxxxxx_x___, 0), ____xxxxxx_x_xx_x_x_xx__.__x__x_xxxxxx__xx_x__xx, true);
            string lineText = __x_xx_xx_xxxxxxxxxxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___);
            // Special lines skip the text scan that runs later. Either the line-index predicate or
            // the text predicate is enough to mark a line special.
            bool isSpecialLine = ____xx_x_x__xx____xxx__(____xxxxxx_x_xx_x_x_xx__._xx___xxx__xxxxxxxx_x___) || _x_x_xx_xx__xxx__xx_xxxx._xxx______xx__x__xxxx_(lineText);
            if (!_x_xxx__xx__xxx_xxx_xxx_._x___x_x___x_xxx_x_x_x_)
            {
                // Columns inside the leading indent are pushed to the indent width. For direction
                // _x__xxx__x__xx__xxx____x on a line after the first, the position is first moved
                // one step back from the line start. The indent is then applied on whichever line
                // that step reached.
                int indent = _x_x_xx_xx__xxx__xx_xxxx._x____xx_xxx___xxx__xx_x(lineText);
                if (indent > ___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx)
                {
                    if (____x_x_xx____x_____x_ == ____x_x_x_____x_xx_x_x_._x__xxx__x__xx__xxx____x && ___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___ > 0)
                    {
                        ___xxx_xx_xxx__xx__xxxx = __x__x__xxxxx__x_x_x__x(new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___, 0), -1, true);
                    }
                    ___xxx_xx_xxx__xx__xxxx = new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___, indent);
                }
            }

            // Prefix handling runs only when the first flag and this field are both set.
            if (_xx_x__x___xx__x_xx_xx__ && _x_x_xx______xxxxx_____)
            {
                int prefixLength = _x_x_xx_xx__xxx__xx_xxxx._x______x____x_x__xx__xx(lineText);

                // Characters equal to the marker are replaced with '~' before the helper
                // transforms the line. The later marker checks therefore look at the helper's
                // output, not at the raw text.
                string maskedText = _x_x_xx_xx__xxx__xx_xxxx.__x__xx__x____xxxxxx__x_(lineText.Replace(_x_x_xx_xx__xxx__xx_xxxx.___x_x___xx_x_x______x, '~'));
                // A column inside the line's prefix is moved out of it. Going backward from a line
                // after the first, when the line-index predicate fails for the previous line, the
                // search restarts at the end of that previous line. Otherwise the column jumps to
                // the prefix end.
                if (prefixLength > 0 && ___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx < prefixLength)
                {
                    if (____x_x_xx____x_____x_ == ____x_x_x_____x_xx_x_x_._x__xxx__x__xx__xxx____x && ___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___ > 0 && !___x_xxxxx__x_x__xx__x_(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___ - 1, true))
                    {
                        ___xxx_xx_xxx__xx__xxxx = new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___ - 1, __x_xx_xx_xxxxxxxxxxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___ - 1).Length);
                        return __xx_x__xx_xx__x__x____x(___xxx_xx_xxx__xx__xxxx, ____x_x_x_____x_xx_x_x_._x__xxx__x__xx__xxx____x, _xx_x__x___xx__x_xx_xx__, __xx_x_x____xxx_xxx_xx, _x_x_xx__xxxxx_x__xx__, _x_x___xx___x____xx_xxx_, __xx__x__x_____xx___xx__, ___xx_____xxxx_x____x__);
                    }
                    ___xxx_xx_xxx__xx__xxxx = new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___, prefixLength);
                }
                else if (_x_x_xx_xx__xxx__xx_xxxx.__xx_____x__x_x_x_x__xx_(lineText) || _x_x_xx_xx__xxx__xx_xxxx.__xxx_xx__x_xx_x__x__x(lineText) || _x_x_xx_xx__xxx__xx_xxxx._x___x_______x______x__x(lineText))
                {
                    // For lines matched by any of the three predicates, a non-zero column snaps to
                    // column 0 going backward. Going any other way, it snaps to the start of the
                    // next line.
                    if (___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx > 0)
                    {
                        if (____x_x_xx____x_____x_ == ____x_x_x_____x_xx_x_x_._x__xxx__x__xx__xxx____x)
                        {
                            ___xxx_xx_xxx__xx__xxxx = new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___, 0);
                        }
                        else
                        {
                            ___xxx_xx_xxx__xx__xxxx = new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___ + 1, 0);
                        }
                    }
                }
                else if (maskedText.Contains(_x_x_xx_xx__xxx__xx_xxxx.___x_x___xx_x_x______x))
                {
                    // Only a column strictly after the start and inside the masked text counts. If
                    // the marker sits there, the position steps one back (direction
                    // _x__xxx__x__xx__xxx____x or default) or one forward.
                    if (___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx > 0 && ___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx < maskedText.Length && maskedText[___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx] == _x_x_xx_xx__xxx__xx_xxxx.___x_x___xx_x_x______x)
                    {
                        if (____x_x_xx____x_____x_ == ____x_x_x_____x_xx_x_x_._x__xxx__x__xx__xxx____x || ____x_x_xx____x_____x_ == default(____x_x_x_____x_xx_x_x_))
                        {
                            ___xxx_xx_xxx__xx__xxxx = __x_xxxxx__x_xx__xxx._xxxxxx___xxxx_x_x____x(___xxx_xx_xxx__xx__xxxx, -1);
                        }
                        else
                        {
                            ___xxx_xx_xxx__xx__xxxx = __x_xxxxx__x_xx__xxx._xxxxxx___xxxx_x_x____x(___xxx_xx_xxx__xx__xxxx, 1);
                        }
                    }

                }
                else
                {
                    // Both bounds start at int.MaxValue, so an end segment met before any start
                    // segment can never satisfy the strict inside test below.
                    List<__x____x___xxxxx___xxx> segments = ___x_x__xx_____x_x_xx_x(lineText, ____xx_x_x__xx____xxx__(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___), _x_x_xx_xx_xxx_x_x__x_x_(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___));
                    int segmentStart = int.MaxValue;
                    int segmentEnd = int.MaxValue;
                    foreach (__x____x___xxxxx___xxx segment in segments)
                    {
                        if (segment._x_xx_xx_xx____xxxx_x__ == __x_x__x__x___xxx__xxx_x._x_xx__x_x_x_xx___xxxx_x)
                        {
                            if (segment.____xx_x_____xx__xxx__xx)
                            {
                                segmentStart = segment.____xx__xxxx_x_x___x;
                            }
                            else
                            {
                                // An end segment closes the span opened by the latest start
                                // segment. Only a column strictly inside that span moves, to the
                                // span start for backward or default and to the span end
                                // otherwise.
                                segmentEnd = segment.____xx__xxxx_x_x___x;
                                if (segmentStart < ___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx && segmentEnd > ___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx)
                                {
                                    ___xxx_xx_xxx__xx__xxxx = new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___, ____x_x_xx____x_____x_ == ____x_x_x_____x_xx_x_x_._x__xxx__x__xx__xxx____x || ____x_x_xx____x_____x_ == default(____x_x_x_____x_xx_x_x_) ? segmentStart : segmentEnd);
                                    // A span end at or past the line length is moved off the line.
                                    // Before the last line, the search restarts at the next line's
                                    // start going forward. On the last line, it falls back to the
                                    // span start.
                                    if (___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx >= lineText.Length)
                                    {
                                        if (___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___ < _____xx__xx_____xx_x - 1)
                                        {
                                            ___xxx_xx_xxx__xx__xxxx = new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___ + 1, 0);
                                            return __xx_x__xx_xx__x__x____x(___xxx_xx_xxx__xx__xxxx, ____x_x_x_____x_xx_x_x_._x___xxxx_x__xxxxx_____x, _xx_x__x___xx__x_xx_xx__, __xx_x_x____xxx_xxx_xx, _x_x_xx__xxxxx_x__xx__, _x_x___xx___x____xx_xxx_, __xx__x__x_____xx___xx__, ___xx_____xxxx_x____x__);
                                        }
                                        ___xxx_xx_xxx__xx__xxxx = new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___, segmentStart);
                                    }
                                }
                            }

                        }
                        else if (segment._x_xx_xx_xx____xxxx_x__ == __x_x__x__x___xxx__xxx_x._xx_x__x___x______x___x && segment.____xx_x_____xx__xxx__xx && segment.____xx__xxxx_x_x___x == ___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx)
                        {
                            // A segment of the second type that begins exactly at the column
                            // pushes the position one step off it, backward for direction
                            // _x__xxx__x__xx__xxx____x or default and forward otherwise.
                            if (____x_x_xx____x_____x_ == ____x_x_x_____x_xx_x_x_._x__xxx__x__xx__xxx____x || ____x_x_xx____x_____x_ == default(____x_x_x_____x_xx_x_x_))
                            {
                                ___xxx_xx_xxx__xx__xxxx = __x_xxxxx__x_xx__xxx._xxxxxx___xxxx_x_x____x(___xxx_xx_xxx__xx__xxxx, -1);
                            }
                            else
                            {
                                ___xxx_xx_xxx__xx__xxxx = __x_xxxxx__x_xx__xxx._xxxxxx___xxxx_x_x____x(___xxx_xx_xxx__xx__xxxx, 1);
                            }
                        }
                    }
                }
            }
            else if (___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx == 0 && !_____xx__x_x_x_xx_x___x(___xxx_xx_xxx__xx__xxxx, true, false))
            {
                return ___xxx_xx_xxx__xx__xxxx;
            }

            // The callback reads the working position on each call. A range found later is
            // therefore tested against a column already moved by an earlier range.
            int __x__x___x__xxxxx___ = -1;
            WelreLio._x_x___xxx_xxx___x_xxx_x._x_x_x__x__x__xx__x_x.___x__xx___xx__x__x_____.  _x____x__x__x_x__x_x__(lineText, new WelreLio._x_x___xxx_xxx___x_xxx_x._x_x_x__x__x__xx__x_x.TargetCharacterTypeFound((int __x_xxx_xxxxxx_x__x___, int __xx________x__x__x_x_x) =>
            {
                __xxx_x__xx_xx_____x___x(__x_xxx_xxxxxx_x__x___, __xx________x__x__x_x_x, ___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx, ____x_x_xx____x_____x_, out __x__x___x__xxxxx___);
                if (__x__x___x__xxxxx___ != -1)
                {
                    ___xxx_xx_xxx__xx__xxxx = new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___, __x__x___x__xxxxx___);
                }
            }));

            if (!isSpecialLine && _x_x_xx______xxxxx_____)
            {
                _x_x_xx_xx__xxx__xx_xxxx.__xx__xx__x___xx_x_____x(lineText, __xx_x_x____xxx_xxx_xx, new _x_x_xx_xx__xxx__xx_xxxx.TextFound((int __x_xxx_xxxxxx_x__x___, int __xx________x__x__x_x_x, string _______xx__xxx_x_x_x) =>
                {
                    // A range may also end exactly at the column when three things hold: the
                    // line-index predicate is true, the position comparison with itself is false,
                    // and the found text matches the static regex.
                    bool includeEnd = _x_x_xx_xx_xxx_x_x__x_x_(____xxxxxx_x_xx_x_x_xx__._xx___xxx__xxxxxxxx_x___) && !_x__x_xx_xx____x__x__xx_(____xxxxxx_x_xx_x_x_xx__, ____xxxxxx_x_xx_x_x_xx__) && _x_x_xx_xx__xxx__xx_xxxx._xx_x__x__x_x_x__xxx___x.IsMatch(_______xx__xxx_x_x_x);
                    __xxx_x__xx_xx_____x___x(__x_xxx_xxxxxx_x__x___, __xx________x__x__x_x_x, ___xxx_xx_xxx__xx__xxxx.__x__x_xxxxxx__xx_x__xx, ____x_x_xx____x_____x_, out __x__x___x__xxxxx___, includeEnd);
                    if (__x__x___x__xxxxx___ != -1)
                    {
                        ___xxx_xx_xxx__xx__xxxx = new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___, __x__x___x__xxxxx___);
                    }
                }));
            }

            if (!_x_x_xx__xxxxx_x__xx__)
            {
                __x_xxxxx__x_xx__xxx startingPosition = ___xxx_xx_xxx__xx__xxxx;
                // Only direction _x___xxxx_x__xxxxx_____x steps forward. _x__xxx__x__xx__xxx____x
                // and the default value both step by -1.
                int step = ____x_x_xx____x_____x_ == ____x_x_x_____x_xx_x_x_._x___xxxx_x__xxxxx_____x ? 1 : -1;
                int bounceCount = 0;
                bool searchWholeDocument;
                __x_xxxxx__x_xx__xxx lowerBound, upperBound;
                // The default direction first searches only the current line, from column 0 to the
                // line length. Other directions search between the two document-wide bound fields
                // from the start.
                if (____x_x_xx____x_____x_ == default(____x_x_x_____x_xx_x_x_))
                {
                    searchWholeDocument = false;
                    lowerBound = new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___, 0);
                    upperBound = new __x_xxxxx__x_xx__xxx(___xxx_xx_xxx__xx__xxxx._xx___xxx__xxxxxxxx_x___, lineText.Length);
                }
                else
                {
                    searchWholeDocument = true;
                    lowerBound = _xx_______xxx______xxxxx;
                    upperBound = _xx_xxx_xx__x_x_x__xxx;
                }
                // Moves while the predicate holds for the working position. Hitting a bound flips
                // the step, restarts from the starting position and counts a bounce. Example: on a
                // line of length 5 from column 2 going -1, the walk reaches 0 (bounce 1), restarts
                // at 2 going +1, and reaches 5 (bounce 2). The next pass widens the search to the
                // whole document and resets the count.
                while (__x_xxxx_xx_xx_xx___xx__(___xxx_xx_xxx__xx__xxxx, false, _x_x___xx___x____xx_xxx_))
                {
                    if (bounceCount > 1)
                    {
                        if (!searchWholeDocument)
                        {
                            searchWholeDocument = true;
                            bounceCount = 0;
                            lowerBound = _xx_______xxx______xxxxx;
                            upperBound = _xx_xxx_xx__x_x_x__xxx;
                        }
                        else
                        {
                            // If the predicate still holds after two bounces across the whole
                            // document, a message is reported with code 4690. The lower document
                            // bound is then returned instead of a found position.
                            _x_x_xxx_______x_xx__xx_.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x_xx_x_x_x_xxxxxx__xx_("", "ÁÆ[A}ùËÊ"), new object[] { }), 4690);
                            return _xx_______xxx______xxxxx;
                        }
                    }
                    ___xxx_xx_xxx__xx__xxxx = __x__x__xxxxx__x_x_x__x(___xxx_xx_xxx__xx__xxxx, step, true);
                    // Bounds are inclusive on both ends through the position type's comparison
                    // operators. If the predicate no longer holds at the bound, the walk ends
                    // there instead of reversing.
                    if (___xxx_xx_xxx__xx__xxxx <= lowerBound || ___xxx_xx_xxx__xx__xxxx >= upperBound)
                    {
                        if (!__x_xxxx_xx_xx_xx___xx__(___xxx_xx_xxx__xx__xxxx, false, _x_x___xx___x____xx_xxx_))
                        {
                            break;
                        }
                        step *= -1;
                        ___xxx_xx_xxx__xx__xxxx = startingPosition;
                        bounceCount++;
                    }
                }
            }
            // Any change leads to another full pass with the same direction, flags and visited
            // sets. The result is therefore the first position that no step moves, or an exception
            // if the passes cycle.
            if (___xxx_xx_xxx__xx__xxxx != originalPosition)
            {
                return __xx_x__xx_xx__x__x____x(___xxx_xx_xxx__xx__xxxx, ____x_x_xx____x_____x_, _xx_x__x___xx__x_xx_xx__, __xx_x_x____xxx_xxx_xx, _x_x_xx__xxxxx_x__xx__, _x_x___xx___x____xx_xxx_, __xx__x__x_____xx___xx__, ___xx_____xxxx_x____x__);
            }

            return ___xxx_xx_xxx__xx__xxxx;
        }

        /// <summary>
        /// Validates whether a URL has valid pattern.
        /// </summary>
        /// <param name="_____x__x___x___x_xxx__x">URL.</param>
        /// <param name="______xx__xx_xxxxxxx___">Possibly corrected URL.</param>
        /// <returns>True for valid URLs.</returns>
        public bool ____xx_xx____x_x_x_x(__x_x____x__x___xx_x__ _____x__x___x___x_xxx__x, out string ______xx__xx_xxxxxxx___)
        {
            // The out value starts as null so that the return value depends only on whether a
            // parse produced a corrected string.
            ______xx__xx_xxxxxxx___ = null;
            _x___x___xxxx_x_x__xx parsedType;
            // The second property is tried only when parsing the first returns false. Success is
            // judged by the out string being non-null, not by the parse result.
            if (!___x__x__xx_x_xxxxxx___x(_____x__x___x___x_xxx__x.___x__xxx__x__x_x_x____, out parsedType, out ______xx__xx_xxxxxxx___, ____x_x_x_____x_xx_x_x_.___x_xx__xx_xxxxxxxx_x_x, true))
            {
                ___x__x__xx_x_xxxxxx___x(_____x__x___x___x_xxx__x._x_x__xxxx____x__xxxx_x, out parsedType, out ______xx__xx_xxxxxxx___, ____x_x_x_____x_xx_x_x_.___x_xx__xx_xxxxxxxx_x_x, true);
            }
            if (______xx__xx_xxxxxxx___ != null)
            {
                return true;
            }
            return false;
        }

        internal List<__x____x___xxxxx___xxx> ___x_x__xx_____x_x_xx_x(string _xx_xx___xxxxx_x_xxxx__, bool _x_xxxx_x_xx_x____xx, bool _x_xxx_x_xxx___________)
        {
            int start = 0;
            int length = 0;
            ____xx__x__xx__xx_xxx_x_ textType;
            _xxxxxx__xx__x_x_x_xxx_ subType;
            int unused;
            // When the flag is set, the text is treated as code and start and length stay 0.
            // Otherwise the static classifier supplies the type, start and length, and its subtype
            // and last output are discarded.
            textType = _x_xxxx_x_xx_x____xx ? ____xx__x__xx__xx_xxx_x_.Code : _x_x_xx_xx__xxx__xx_xxxx._x__x_x_x_x__xxx_x_x___x(_xx_xx___xxxxx_x_xxxx__, _x_xxx_x_xxx___________, out subType, out start, out length, out unused, new Func<____xx__x__xx__xx_xxx_x_, _xxxxxx__xx__x_x_x_xxx_>(_xx_x_xxxxxx____x_x___xx));
            // The boolean argument is true whenever the field differs from the enum value it is
            // compared with.
            return _x_x_xx_xx__xxx__xx_xxxx.___x_xx_xx_xx_xx__xx__x_(_xx_xx___xxxxx_x_xxxx__, textType, start, length, _xxxx_x_x__xx___x_xx_xx_, !(_x_x_x_xx____x__x_x____x == _xxx__xxx_x_____xx__xx_._x___xx_x_xx__xxxx_x___x), false, -1);
        }

        private void __xxx_x__xx_xx_____x___x(int __x__x__xx___x_x___x____, int _x___xxxx_x__xx_xx, int _x__xx_x_xxxxxx___x_, ____x_x_x_____x_xx_x_x_ _x_________x_xx_x_x____, out int ____xx__x_x_xxx_x___xx, bool _x_xxx____x__xxxxxx_xxx_ = false)
        {
            // The result stays -1 unless the column is strictly inside the range, or the last
            // argument is set and the range ends exactly at the column.
            ____xx__x_x_xxx_x___xx = -1;
            int end = __x__x__xx___x_x___x____ + _x___xxxx_x__xx_xx;
            if ((__x__x__xx___x_x___x____ < _x__xx_x_xxxxxx___x_ && end > _x__xx_x_xxxxxx___x_) || (_x_xxx____x__xxxxxx_xxx_ && end == _x__xx_x_xxxxxx___x_))
            {
                // Example: start 4 with length 6 gives end 10. Column 6 is 2 from the start and 4
                // from the end, so it is closer to the start. Column 7 ties at 3 and 3, which is
                // not strictly closer, so the default direction picks the end.
                bool closerToStart = _x__xx_x_xxxxxx___x_ - __x__x__xx___x_x___x____ < end - _x__xx_x_xxxxxx___x_;
                // Direction _x__xxx__x__xx__xxx____x always takes the range start. The default
                // direction takes the start when the end is allowed or the column is closer to the
                // start. Every other case takes the end.
                if (_x_________x_xx_x_x____ == ____x_x_x_____x_xx_x_x_._x__xxx__x__xx__xxx____x || (_x_________x_xx_x_x____ == default(____x_x_x_____x_xx_x_x_) && (_x_xxx____x__xxxxxx_xxx_ | closerToStart)))
                {
                    ____xx__x_x_xxx_x___xx = __x__x__xx___x_x___x____;
                    return;
                }
                ____xx__x_x_xxx_x___xx = end;
            }
        }

        public void _x_____xxxx_______x__x__(__x_x____x__x___xx_x__ ___xxx_xxx__x_x_xx_xxxx_, string __xx___x_x_xx_x_x_x__x__, bool _x_x___xxxxx_xxxx___xxx_ = false)
        {
            // Calls this handler with this object and null before forwarding the arguments to the
            // component.
            __xxx__x_xxx__x_xxxxx(this, null);
            _x__________xxxx__xx___x._xx_x_x_x__xxx__x__x_x_(___xxx_xxx__x_x_xx_xxxx_, __xx___x_x_xx_x_x_x__x__, _x_x___xxxxx_xxxx___xxx_);
        }

        public void _xxxxx_______x___x_(__x_x____x__x___xx_x__ _x______xxx_xxx__xxxx__, string _x_xxxxx__xx_x_____xx_xx)
        {
            _x__________xxxx__xx___x._xxxxx____xx____xxx___x_(_x______xxx_xxx__xxxx__, _x_xxxxx__xx_x_____xx_xx);
        }

        internal void ___x_x___xx__x__xxxxxx_x(int _____xxx_xx_xx__________)
        {
            // The null-conditional call does nothing when no handler is attached. Each call
            // reports one line, given by the line index argument.
            _xx_x_x_xxx___x_xx_?.Invoke(this, new __xxx_xxx_xxxxx_xx_xxx__(__xx_xxxx___xx____xx__x_.__xx___xx___xx_xx, _____xxx_xx_xx__________, 1, false, true, _xxxx_xx_xx__x_x_x_x_xxx._x_xxxxx_x_xxx______x_x_, null));
        }

        internal void ______xxx_x__x_x_xxx_xxx(_xx__x_x_xxxxx___x__xx__ ____xx_xx_xx___x___x_x)
        {
            // Shares its lock with the recording method below, so a flush and an insert for the
            // same key cannot interleave. Each recorded position raises its own notification, even
            // when several share a line, and the key is removed afterwards.
            lock (__x__x_x_xxxx____x_x_)
            {
                foreach (__x_xxxxx__x_xx__xxx position in __x__x_x_xxxx____x_x_[____xx_xx_xx___x___x_x])
                {
                    ___x_x___xx__x__xxxxxx_x(position._xx___xxx__xxxxxxxx_x___);
                }
                __x__x_x_xxxx____x_x_.Remove(____xx_xx_xx___x___x_x);
            }
        }

        internal void _x__x_xxx_x_xx___x____x_(_xx__x_x_xxxxx___x__xx__ _x_x_x__xxxxxx_xxx_x_xx, __x_xxxxx__x_xx__xxx _x_x_x_x__x_xx_xxx___)
        {
            lock (__x__x_x_xxxx____x_x_)
            {
                // The set is created the first time a key is seen. Adding a position that is
                // already recorded leaves the set unchanged.
                if (!__x__x_x_xxxx____x_x_.ContainsKey(_x_x_x__xxxxxx_xxx_x_xx))
                {
                    __x__x_x_xxxx____x_x_[_x_x_x__xxxxxx_xxx_x_xx] = new HashSet<__x_xxxxx__x_xx__xxx>();
                }
                __x__x_x_xxxx____x_x_[_x_x_x__xxxxxx_xxx_x_xx].Add(_x_x_x_x__x_xx_xxx___);
            }
        }

        public string __x__x___x_x__xxx_xx_x__(__x_xxxxx__x_xx__xxx _xx_x__x___x__x_xxxx__x_, bool _xxx__xxxxx_____x_xxx_, out int _xxxx__xxxxx_xxxxxx_x_x, out string __x__xxxx__xxx____xx_xx)
        {
            // Rejects the position when the comparison helper returns false for the position
            // against itself.
            if (!_x__x_xx_xx____x__x__xx_(_xx_x__x___x__x_xxxx__x_, _xx_x__x___x__x_xxxx__x_))
            {
                throw new Exception($"{_xx_x__x___x__x_xxxx__x_}" + _x_xx_x_x_x_xxxxxx__xx_("", ""));
            }
            string lineText = __x_xx_xx_xxxxxxxxxxx(_xx_x__x___x__x_xxxx__x_._xx___xxx__xxxxxxxx_x___);
            MatchCollection matches = _x_x_xx_xx__xxx__xx_xxxx._xx____x__xxx_x_xxxxx.Matches(lineText);
            // Content starts one past the last group-1 match before the column and ends at the
            // first group-1 match at or after it. For example, groups at 3 and 10 with column 6
            // give start 4 and length 6. LINQ Last and First throw when no match lies on the
            // required side.
            _xxxx__xxxxx_xxxxxx_x_x = matches.Cast<Match>().Last(match => match.Groups[1].Index < _xx_x__x___x__x_xxxx__x_.__x__x_xxxxxx__xx_x__xx).Groups[1].Index + 1;
            int end = matches.Cast<Match>().First(match => match.Groups[1].Index >= _xx_x__x___x__x_xxxx__x_.__x__x_xxxxxx__xx_x__xx).Groups[1].Index;
            string content = lineText.Substring(_xxxx__xxxxx_xxxxxx_x_x, end - _xxxx__xxxxx_xxxxxx_x_x);
            string separator = _x_xx_x_x_x_xxxxxx__xx_("Ç", "");
            __x__xxxx__xxx____xx_xx = "";
            // With the flag set, the out string becomes zero-width spaces, one fewer than the
            // length of the static string. It also prefixes the separator. Without the flag, the
            // out string stays empty.
            if (_xxx__xxxxx_____x_xxx_)
            {
                __x__xxxx__xxx____xx_xx = new string('\u200B', _x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_.Length - 1);
                separator = __x__xxxx__xxx____xx_xx + _x_xx_x_x_x_xxxxxx__xx_("_", "ÅyÞ7á)\u0016r\u0090");
            }
            return _x_x_xx_xx__xxx__xx_xxxx.__xxxx___xxx__xxx_x_____(content, separator);
        }

        internal void ___xxxxxx__x_xx____xxxx_(__x_x____x__x___xx_x__ __x_xx_xxx__xx_xx_xxxx_)
        {
            bool firstFlag, secondFlag;
            // Applies the same helper to two properties of the argument, each paired with its own
            // field, in this order.
            _xx_xxx____xxxxxx_xx_xxx(__x_xx_xxx__xx_xx_xxxx_._x_x_x__xx__x_x_x___x__x, __xx___xxxx___x__xx_xxx_, __x_xx_xxx__xx_xx_xxxx_, out firstFlag, out secondFlag, false);
            _xx_xxx____xxxxxx_xx_xxx(__x_xx_xxx__xx_xx_xxxx_.__xxxx_xxxxx__xx_xx___x, __xxxxx__xxx__x_xxx_xx__, __x_xx_xxx__xx_xx_xxxx_, out secondFlag, out firstFlag, false);
        }
    }
}
