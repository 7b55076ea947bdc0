/*
 * Moves a line and column position through text lines until it settles on a word boundary, and
 * holds several smaller helpers of the same class. The recursive search normalises the position,
 * snaps it to boundaries found by character scans, target matches and range enumerations, then
 * runs a fallback walk, and calls itself again until a call leaves the position unchanged. Two
 * visited sets, one per direction, are shared across that recursion so a repeated position raises
 * an exception instead of looping. Other members snap a column into a range, build a token list
 * for one line, and keep a lock-guarded map from keys to position sets whose lines are reported
 * through an event and then dropped. The rest pull the text between regular-expression matches
 * around a column and forward calls to other objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Math;
using SkiaSharp;
using HtmlAgilityPack;
using Ixlerio.Json;
using System.Diagnostics.CodeAnalysis;
using WelreLio;
using WelreLio.Sys;
using Newtonsoft.Json;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    public partial class ____xx___xx_xx__xxxx_x__
    {
        /// <summary>
        /// Callers pass fresh, empty visited sets; every recursive call below passes the same two
        /// sets on, so they record each position this search has already tried. The result is a
        /// fixed point: it is returned only when a pass leaves the position where it started.
        /// </summary>
        private _x______x_xx____x_x_x_xx __x_xx__xx_xxxx_xx__xx__(_x______x_xx____x_x_x_xx position, _xx_________xx_x_x_x_x direction, bool useTargets, bool matchOption, bool skipFallback, bool checkOption, HashSet<_x______x_xx____x_x_x_xx> visitedBackward, HashSet<_x______x_xx____x_x_x_xx> visitedForward)
        {
            // Kept before the line clamp below so the final comparison sees any clamp or snap as a
            // change and runs one more pass.
            var original = _x______x_xx____x_x_x_xx._x__x_x__x__x_x___xxxxxx(position, 0);
            bool inRecursion = false;
            // if you are going backwards, then given a certain line, you may be able to find yourself again in the same line (since you are now moving backwards)
            if (direction == _xx_________xx_x_x_x_x.__x__xxxxx___x_xxx_)
            {
                // The backward value uses its own set and every other direction value shares the
                // forward set, so one position may be visited once per direction before an
                // exception is thrown.
                if (visitedBackward.Contains(position))
                {
                    inRecursion = true;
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
                    inRecursion = true;
                }
                else
                {
                    visitedForward.Add(position);
                }
            }


            // Reaching a position a second time in the same direction means the passes are
            // cycling, for example A snaps to B and B snaps back to A, so an exception stops the
            // recursion.
            if (inRecursion)
            {
                throw new Exception(
                            $"______xx________xx_x_x___x_x_x___x_xx____xx_x_xxx__x_x__x_xx_xx__x_x___x___x____xx__x_x_x__x___x_x_x_x_______."
                            + $"{position}" + ".\n___xx_x_x____x_x__x_x_xx_x__" + $"{direction}" + ".\nx________x______x___x__" + $"{useTargets}");
            }

            // The sentinel position is returned untouched, before the line checks that follow.
            if (position == _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x)
            {
                return position;
            }

            if (position.__x_xxx__x____xxx_x_xxx < 0)
            {
                throw new Exception(
                    $"_x___x__x___x_x___xxx_____x__x_ ______xx______x_x_x_x_x_x___x" + $"{position.__x_xxx__x____xxx_x_xxx}");
            }

            // calling code may call us with an invalid line
            // assume we start at the end of the line
            if (position.__x_xxx__x____xxx_x_xxx >= _xxx_xxxx__xx_xx_x___xx_)
            {
                position = new _x______x_xx____x_x_x_xx(_xxx_xxxx__xx_xx_x___xx_ - 1, _xxxxx_x_x_x_xxx_x_x___x[_xxx_xxxx__xx_xx_x___xx_ - 1].Length);
            }

            // The scan starts from column 0 of the position's line and passes the column and true
            // as the other arguments.
            var tmpStart = __xxx__xxxxxxx_____x__x_(new _x______x_xx____x_x_x_xx(position.__x_xxx__x____xxx_x_xxx, 0), position._x__x__xxx__x__xx__xx_x_, true);

            var text = ___xx_x__xx_xx_xxxx_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx);

            // Computed once from the starting line, before any snapping; a true value later skips
            // the match-based snapping.
            bool startOfWord = _xxx_x_____xx_x_x_x_x_x(position.__x_xxx__x____xxx_x_xxx) || __xxx___xxx_xx___xx_x__.____x__x_____x_xx_x___xx(text);
            // if we're in the middle of a number then jump to the end or beginning.
            if (!__xxx____xx__xx_xx__x___._xx____x_xx_x____x_xx_)
            {
                // When the scan reports a column to the right of the current one, the position
                // jumps to it; backward moves first step to the previous line, but the column
                // still comes from the original line's text.
                var charCodeFound = __xxx___xxx_xx___xx_x__._xx___x__xx_x_x_x_xxx__x(text);
                if (charCodeFound > tmpStart._x__x__xxx__x__xx__xx_x_)
                {
                    if (direction == _xx_________xx_x_x_x_x.__x__xxxxx___x_xxx_ && tmpStart.__x_xxx__x____xxx_x_xxx > 0)
                    {
                        tmpStart = __xxx__xxxxxxx_____x__x_(new _x______x_xx____x_x_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx, 0), -1, true);
                    }
                    tmpStart = new _x______x_xx____x_x_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx, charCodeFound);
                }
            }

            // Only with targets requested and the flag field set are the target, digit,
            // special-character and token checks tried; otherwise only the column-0 early return
            // below applies.
            if (useTargets && __xx_x__x_xxxxxx___)
            {
                var searchResult = __xxx___xxx_xx___xx_x__.__xx___x__x___xx__x___x(text);
                // Special characters are swapped for '~' before the transform, so the contains
                // test and index test below work on that copy while the other checks use the raw
                // text.
                var text_12 = __xxx___xxx_xx___xx_x__.__x_x___x_x_x_____xx_x_(text.Replace(__xxx___xxx_xx___xx_x__.__xxxxxx__x_xxx__x_x_x_, '~')); // the ~ means specialSkipChar

                // if there is a taget with this WordStyle, then return that
                if (searchResult > 0 && tmpStart._x__x__xxx__x__xx__xx_x_ < searchResult)
                {
                    // Moving backward from before the first target, when the previous line fails
                    // the check, restarts the whole search from the end of the previous line.
                    if (direction == _xx_________xx_x_x_x_x.__x__xxxxx___x_xxx_ && tmpStart.__x_xxx__x____xxx_x_xxx > 0
                        && !__x_xx__________x_x__x_(tmpStart.__x_xxx__x____xxx_x_xxx - 1, true))
                    {
                        tmpStart = new _x______x_xx____x_x_x_xx(
                            tmpStart.__x_xxx__x____xxx_x_xxx - 1,
                            ___xx_x__xx_xx_xxxx_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx - 1).Length);
                        return __x_xx__xx_xxxx_xx__xx__(tmpStart, _xx_________xx_x_x_x_x.__x__xxxxx___x_xxx_, useTargets, matchOption, skipFallback, checkOption, visitedBackward, visitedForward);
                    }

                    // Otherwise the column snaps forward to the target column reported for this
                    // line.
                    tmpStart = new _x______x_xx____x_x_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx, searchResult);
                }
                else if (__xxx___xxx_xx___xx_x__.___x__x_xx_______xx_xxx(text) || __xxx___xxx_xx___xx_x__.__xxx_xxx_xxx___xxxx_x_(text) || __xxx___xxx_xx___xx_x__._x___x_xx__xxx_xx_xx(text))
                {
                    // if you hit a number or a digit then just stop.

                    if (tmpStart._x__x__xxx__x__xx__xx_x_ > 0)
                    {
                        // Backward goes to column 0 of the same line; forward goes to column 0 of
                        // the next line, with no check against the line count here.
                        if (direction == _xx_________xx_x_x_x_x.__x__xxxxx___x_xxx_)
                        {
                            tmpStart = new _x______x_xx____x_x_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx, 0);
                        }
                        else
                        {
                            tmpStart = new _x______x_xx____x_x_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx + 1, 0);
                        }
                    }
                }
                else if (text_12.Contains(__xxx___xxx_xx___xx_x__.__xxxxxx__x_xxx__x_x_x_)) // the ~ means specialSkipChar
                {
                    // are you just reading ~ characters? i.e. DOM nodes

                    // then let's jump to the next ~ and stop just before that
                    if (tmpStart._x__x__xxx__x__xx__xx_x_ > 0 && tmpStart._x__x__xxx__x__xx__xx_x_ < text_12.Length
                        && text_12[tmpStart._x__x__xxx__x__xx__xx_x_] == __xxx___xxx_xx___xx_x__.__xxxxxx__x_xxx__x_x_x_) // the ~ means specialSkipChar
                    {
                        // Sitting on a special character moves one column: left for the backward
                        // and default values, right for the forward value.
                        if (direction == _xx_________xx_x_x_x_x.__x__xxxxx___x_xxx_ || direction == default(_xx_________xx_x_x_x_x))
                        {
                            tmpStart = _x______x_xx____x_x_x_xx._x__x_x__x__x_x___xxxxxx(tmpStart, -1);
                        }
                        else
                        {
                            tmpStart = _x______x_xx____x_x_x_xx._x__x_x__x__x_x___xxxxxx(tmpStart, 1);
                        }
                    }
                }
                else
                {
                    // The two flags come from line checks on the current line and choose whether
                    // the line is parsed as code.
                    var resultList = _x__xxx________xx__xxx_x(text, _xxx_x_____xx_x_x_x_x_x(tmpStart.__x_xxx__x____xxx_x_xxx), _x____x_xx___x____xxxx(tmpStart.__x_xxx__x____xxx_x_xxx));

                    // find out which one is greater, an opening or a closing code. (closest one to position wins)
                    int openingCharFound = int.MaxValue;
                    int closingCharFound = int.MaxValue;
                    foreach (var res in resultList)
                    {
                        if (res._xx_x_____x__x_x___xx__ == _x_x_xxxx_xxx_x_xxx____x._xx__xx__xxx______x_x__x)
                        {
                            if (res._x_x__xxxx___xxxx_xxx__x)
                            {
                                openingCharFound = res._____xx__x____x_xx__xxx_;
                            }
                            else
                            {
                                closingCharFound = res._____xx__x____x_xx__xxx_;
                                // The column must lie strictly between the two markers; a column
                                // exactly on a marker is left alone.
                                if (openingCharFound < tmpStart._x__x__xxx__x__xx__xx_x_ && closingCharFound > tmpStart._x__x__xxx__x__xx__xx_x_)
                                {
                                    // if you are inside a word then jump to the end of that word
                                    tmpStart = new _x______x_xx____x_x_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx,
                                        direction == _xx_________xx_x_x_x_x.__x__xxxxx___x_xxx_ || direction == default(_xx_________xx_x_x_x_x) ? openingCharFound : closingCharFound);

                                    // recursive call, and check this new tmpStart
                                    if (tmpStart._x__x__xxx__x__xx__xx_x_ >= text.Length)
                                    {
                                        // A closing marker at or past the line end carries the
                                        // search to column 0 of the next line, forcing the forward
                                        // direction for that call.
                                        if (tmpStart.__x_xxx__x____xxx_x_xxx < _xxx_xxxx__xx_xx_x___xx_ - 1)
                                        {
                                            tmpStart = new _x______x_xx____x_x_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx + 1, 0);
                                            return __x_xx__xx_xxxx_xx__xx__(tmpStart, _xx_________xx_x_x_x_x._xx_x_xx__x_xx__xxxxxxx_, useTargets, matchOption, skipFallback, checkOption, visitedBackward, visitedForward);
                                        }
                                        // On the last line there is no next line, so the column
                                        // falls back to the opening marker.
                                        tmpStart = new _x______x_xx____x_x_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx, openingCharFound);
                                    }
                                }
                            }
                        }
                        else if (res._xx_x_____x__x_x___xx__ == _x_x_xxxx_xxx_x_xxx____x.__x___xx____x__x__x__x_ &&
                            res._x_x__xxxx___xxxx_xxx__x && res._____xx__x____x_xx__xxx_ == tmpStart._x__x__xxx__x__xx__xx_x_)
                        {
                            // A token of the other kind that starts exactly at the column nudges
                            // the column one step, left for backward or default and right for
                            // forward.
                            if (direction == _xx_________xx_x_x_x_x.__x__xxxxx___x_xxx_ || direction == default(_xx_________xx_x_x_x_x))
                            {
                                tmpStart = _x______x_xx____x_x_x_xx._x__x_x__x__x_x___xxxxxx(tmpStart, -1);
                            }
                            else
                            {
                                tmpStart = _x______x_xx____x_x_x_xx._x__x_x__x__x_x___xxxxxx(tmpStart, 1);
                            }
                        }
                    }

                }
            }

            else if (tmpStart._x__x__xxx__x__xx__xx_x_ == 0 && !___xx_____x_xxxxxx___x_(tmpStart, true, false))
            {
                // Column 0 of a line that fails this check is taken as the answer at once,
                // skipping the snapping and fallback steps.
                return tmpStart;
            }


            // Starts at -1 because the range snapper writes -1 when the column is not inside the
            // range it is given.
            int lastPosSeen = -1;
            // The callback reads and writes the captured position, so each range is tested against
            // the column left by the previous range, not the starting one.
            WelreLio._x_x__xx__x_x__xxx_xx_x.__x_x_xx_x_____x__x_xx_.___x___x_xxxxxx__x___.__xx_xxxx_xxxx___x_xx_x(text, (int start, int length) =>
            {
                _x__x_xx__x__x__xx__(start, length, tmpStart._x__x__xxx__x__xx__xx_x_, direction,
                    out lastPosSeen, false);
                if (lastPosSeen != -1)
                {
                    tmpStart = new _x______x_xx____x_x_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx, lastPosSeen);
                }

                return;
            });

            // Match-based snapping runs only when the line did not qualify as a start of word and
            // the flag field is set.
            if (!startOfWord && __xx_x__x_xxxxxx___)
            {
                __xxx___xxx_xx___xx_x__._x_xxxx___xxxxx___x___x_(text, matchOption, (int start, int length, string matchText) =>
                {
                    // A match may also claim a column equal to its end, but only when the line
                    // passes the check, the position fails the range check against itself, and the
                    // match text fits the pattern.
                    bool matchAtEnd = _x____x_xx___x____xxxx(position.__x_xxx__x____xxx_x_xxx) && !_xx__x_xx_xxx_xx__x__(position, position) && __xxx___xxx_xx___xx_x__._x_xx_xx_x_x_x___x_____x.IsMatch(matchText);

                    _x__x_xx__x__x__xx__(start, length, tmpStart._x__x__xxx__x__xx__xx_x_, direction,
                        out lastPosSeen, matchAtEnd);

                    if (lastPosSeen != -1)
                    {
                        tmpStart = new _x______x_xx____x_x_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx, lastPosSeen);
                    }

                    return;
                });
            }

            //if not found find out how far the nearest wordStartOrEnd is. And if there is no nearest wordStartOrEnd
            //then jump to the start/end
            if (!skipFallback)
            {

                {
                    // Each time the walk passes a limit it restarts from this position in the
                    // opposite direction.
                    var originalStart = tmpStart;
                    // Only the forward value walks right; backward and default start by walking
                    // left.
                    var dir = direction == _xx_________xx_x_x_x_x._xx_x_xx__x_xx__xxxxxxx_ ? 1 : -1; // dir is used to reverse finding so you can recursive keep checking silently

                    int added = 0; // lets increment again so we can try only the left side again
                    bool leftSide;
                    _x______x_xx____x_x_x_xx limitLower, limitUpper;
                    // The default value first searches only inside the current line; the other
                    // values use the two limit fields from the start.
                    if (direction == default(_xx_________xx_x_x_x_x))
                    {
                        leftSide = false;
                        limitLower = new _x______x_xx____x_x_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx, 0);
                        limitUpper = new _x______x_xx____x_x_x_xx(tmpStart.__x_xxx__x____xxx_x_xxx, text.Length);
                    }
                    else
                    {
                        leftSide = true;
                        limitLower = __x___x_xx____xx_xxxxx_;
                        limitUpper = _x_xxxx_xx__xx_xxxx____x;
                    }

                    // The loop steps while the position still fails the check and stops at the
                    // first position that passes.
                    while (_____x___xx__xxxx_xx___x(tmpStart, false, checkOption))
                    {
                        // Two restarts mean both sides have been tried; a line-bounded search then
                        // widens to the limit fields, and a second failure reports an error and
                        // returns the lower limit.
                        if (added > 1) // i.e. once backward, once forward
                        {
                            if (!leftSide)
                            {
                                leftSide = true;
                                added = 0;
                                limitLower = __x___x_xx____xx_xxxxx_;
                                limitUpper = _x_xxxx_xx__xx_xxxx____x;
                            }
                            else
                            {
                                _xx___x__x_xxx_xx_xx__.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(xx________x__xxxxxxxxxx.TB_ERROR_getWordStart_EndFailed, Array.Empty<object>()),
                                    SiteErrorCode.N4691);

                                return __x___x_xx____xx_xxxxx_;
                            }
                        }
                        // Each step goes through the same scan as the start of the method, one
                        // column in the current direction.
                        tmpStart = __xxx__xxxxxxx_____x__x_(tmpStart, dir, true);

                        // Reaching a limit exactly counts as passing it; the walk ends there if
                        // that position passes the check, otherwise it turns around.
                        if (tmpStart <= limitLower || tmpStart >= limitUpper)
                        {
                            if (!_____x___xx__xxxx_xx___x(tmpStart, false, checkOption))
                            {
                                break;
                            }
                            dir *= -1;
                            tmpStart = originalStart;
                            added++;
                        }
                    }
                }
            }

            // A changed position is checked again from scratch with the same settings and visited
            // sets until a pass changes nothing.
            if (tmpStart != original)
            {
                return __x_xx__xx_xxxx_xx__xx__(tmpStart, direction, useTargets, matchOption, skipFallback, checkOption, visitedBackward, visitedForward);
            }

            return tmpStart;
        }

        /// <summary>
        /// The first attempt uses one member of the source; only if it returns false is a second
        /// member tried, which overwrites the message.
        /// </summary>
        public bool _x_____xxx_____xxx__xxx_(_xx__xxx_xx_x___xx_xxx__ source, out string message)
        {
            message = null;
            _xxxx_xxxxxxxxxx__xx_ tmpGrammar;
            if (_x____x___x_xx___xxxx(
                source._xx_xx__xxxxxxxxx_x_x__,
                out tmpGrammar,
                out message,
                _xx_________xx_x_x_x_x.___xx_____xx__x____xxx__,
                true))
            {
            }
            else
            {
                _x____x___x_xx___xxxx(
                    source.___x_x_x_x_x_x_x______xx,
                    out tmpGrammar,
                    out message,
                    _xx_________xx_x_x_x_x.___xx_____xx__x____xxx__,
                    true);
            }

            // The return value reports only whether a message was produced, not what either
            // attempt returned.
            if (message != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the token list for one line of text; the range snapping above pairs its opening
        /// and closing markers.
        /// </summary>
        internal List<_x_xxx__x____xxxx_x> _x__xxx________xx__xxx_x(string text, bool isCode, bool checkFlag)
        {
            int start = 0;
            int end = 0;
            __xx_____x____xx_x_x_xxx style;
            _x__xxx_xxx_x__x_xxxxx_x info;
            int length;
            // For code, the style is fixed and start and end stay 0; otherwise both come out of
            // the style detection on the text.
            style = isCode
                ? __xx_____x____xx_x_x_xxx.Code
                : __xxx___xxx_xx___xx_x__._xxxxxxxxx___xx__x_xx__(text, checkFlag, out info, out start, out end, out length, __xx__x__x_x_x_xx_____x_);
            return __xxx___xxx_xx___xx_x__.______xx_xx_x_xxx__x_x_(text, style, start, end, _xx______xxx__x__x_x__x, !(_x_xxx___x_xx___xx_xx__x == __x___xxxx__xxxx_x___x_._x___x_x___x__xxxxx___), false, -1);
        }

        /// <summary>
        /// Snaps a column to one end of a range; result stays -1 unless the column is strictly
        /// inside the range, or on its end when includeEnd is set.
        /// </summary>
        private void _x__x_xx__x__x__xx__(int start, int length, int position, _xx_________xx_x_x_x_x direction, out int result, bool includeEnd = false)
        {
            result = -1;
            int end = start + length;
            if ((start < position && end > position) || (includeEnd && end == position))
            {
                // Example: start 4, length 6 gives end 10; column 6 is 2 from the start and 4 from
                // the end, so it is closer to the start; column 7 ties at 3 and 3 and counts as
                // closer to the end.
                bool closerToStart = position - start < end - position;
                // Backward always takes the start; the default value takes the start when
                // includeEnd is set or it is nearer; forward always takes the end.
                if (direction == _xx_________xx_x_x_x_x.__x__xxxxx___x_xxx_ || (direction == default(_xx_________xx_x_x_x_x) && (includeEnd || closerToStart)))
                {
                    result = start;
                    return;
                }
                result = end;
            }
        }

        public void __x_x_x_xxxx_____xx_x__x(_xx__xxx_xx_x___xx_xxx__ source, string text, bool option = false)
        {
            // The handler is invoked before the text is forwarded, with this class as sender and a
            // null argument.
            __x___xxx_____x__xx_xx__(this, null);
            _xxx_x_______x___xx._x___x_x_xxx_x____xx(source, text, option);
        }

        public void _x_x______x_xx__xxxx____(_xx__xxx_xx_x___xx_xxx__ source, string text)
        {
            _xxx_x_______x___xx._x_xxxx___x__x_______xx(source, text);
        }

        internal void ___xx_xx____x_x__xx____x(int line)
        {
            // Raises the event only when a handler is attached, passing the line with a fixed
            // column of 1 and fixed settings.
            _x_x___xxxx___xx____x__?.Invoke(this, new _x_xx_x___xx_xxxx__x_xx(_____x__xxx_xxx_xxxxxx._x_x__xx__x_x_x_xx___xxx, line, 1, false, true, __xxx____x_xxx__xxx____.__x_x_x____xx_x_x_____xx, null));
        }


        internal void ______x___xxxxx__x_x__x(_x_xx_x_x_x__x_x___x__ key)
        {
            // Holding the lock while reporting and removing means no position can be added to the
            // key partway through.
            lock (_x__x___xxx_xxx_xxxxxx_x)
            {
                // Every stored position is reported by its line alone, so two positions on one
                // line raise the event twice.
                foreach (var position in _x__x___xxx_xxx_xxxxxx_x[key])
                {
                    ___xx_xx____x_x__xx____x(position.__x_xxx__x____xxx_x_xxx);
                }
                // The key is dropped after reporting, so a later add for it starts an empty set.
                _x__x___xxx_xxx_xxxxxx_x.Remove(key);
            }
        }


        internal void ______x___x_xxxxxx_xxx_x(_x_xx_x_x_x__x_x___x__ key, _x______x_xx____x_x_x_xx position)
        {
            lock (_x__x___xxx_xxx_xxxxxx_x)
            {
                if (!_x__x___xxx_xxx_xxxxxx_x.ContainsKey(key))
                {
                    // The set is created on the first add for a key; the HashSet ignores a
                    // position already stored.
                    _x__x___xxx_xxx_xxxxxx_x[key] = new HashSet<_x______x_xx____x_x_x_xx>();
                }
                _x__x___xxx_xxx_xxxxxx_x[key].Add(position);
            }
        }

        public string _________x_xx___xxx_____(_x______x_xx____x_x_x_xx position, bool includePadding, out int start, out string padding)
        {
            // The position must pass the range check against itself, or an exception is thrown
            // before any text is read.
            if (!_xx__x_xx_xxx_xx__x__(position, position))
            {
                throw new Exception(position + " _xxx_x_______x_x​________x");
            }
            var text = ___xx_x__xx_xx_xxxx_x_xx(position.__x_xxx__x____xxx_x_xxx);

            MatchCollection matches = __xxx___xxx_xx___xx_x__._x__x_xx_____xx_x_xx_x_.Matches(text);
            // Last and First throw InvalidOperationException when no match lies before, or at or
            // after, the column. Example: group-1 indexes 3 and 12 with column 7 give start 4 and
            // end 12, an eight-character slice.
            start = matches.Cast<Match>().Last(match => match.Groups[1].Index < position._x__x__xxx__x__xx__xx_x_).Groups[1].Index + 1;
            int endPos = matches.Cast<Match>().First(match => match.Groups[1].Index >= position._x__x__xxx__x__xx__xx_x_).Groups[1].Index;

            string untilEnd = text.Substring(start, endPos - start);

            // Only the first character of LanguageChars wraps the replacement string.
            char wrapChar = LanguageChars[0];
            string replaceText = wrapChar + __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_ + wrapChar;
            padding = "";
            if (includePadding)
            {
                // With padding, the zero-width spaces number one fewer than the replacement
                // string's characters, and they go in front of the wrapped string.
                padding = new string('\u200B', __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_.Length - 1);
                replaceText = padding + wrapChar + __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_ + wrapChar;
            }

            return __xxx___xxx_xx___xx_x__.__xx_x___xx_x_xx_xx__x(untilEnd, replaceText);
        }


        internal void ____xx___xx__xxxx____x_(_xx__xxx_xx_x___xx_xxx__ source)
        {
            // The same helper runs for two members of the source, each with its own field, in this
            // order, and neither out value is read afterwards.
            _x_x__xxxx___xxxxx_xx_x_(source.__x___x___x_x_xx_x_x____, ___xx__xx__xx__x_xx_____, source, out var originalHeadJavascript, out var otherFlag, false);
            _x_x__xxxx___xxxxx_xx_x_(source._x______x___x_x__x_x___x, _x__xxxx_x___x_xxxx_xx__, source, out otherFlag, out originalHeadJavascript, false);
        }
    }
}
