/*
 * Adjusts a line-and-column position in a line-based text buffer until no rule moves it further,
 * manages structure text, and queues per-key line-change notifications. AdjustPosition clamps the
 * position, then applies indentation, line-kind, marker and range rules. GetTextMarkers and
 * SnapToRange feed those rules. A search then steps past blocked positions, and the method
 * recurses until the result is stable. AddPendingPosition and FlushPendingLines share one locked
 * map: the first fills a set per key, and the second raises RaiseLineChanged for each stored
 * position and then drops the key. GetCellText cuts a line at the separator matches around the
 * column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    public partial class _xxxxxxx_______x_xx_
    {
        /// <summary>
        /// The two visited sets are passed unchanged through every recursive call, so they record
        /// every position tried in one adjustment. Revisiting a position in the same direction set
        /// throws instead of recursing forever.
        /// </summary>
        private ___xx_____xxx___xxx AdjustPosition(___xx_____xxx___xxx position, __x_x_____xxx_xx_xxx__x_ direction, bool applyRules, bool includeTrailing, bool skipBlockedSearch, bool allowBlocked, HashSet<___xx_____xxx___xxx> visitedBackward, HashSet<___xx_____xxx___xxx> visitedForward)
        {
            // Keeps the incoming position so that, at the end, the method can tell whether any
            // rule moved it. Only a moved result triggers another pass.
            ___xx_____xxx___xxx original = ___xx_____xxx___xxx._xx___x_xx_xx__xxx__x__x(position, 0);
            bool repeated = false;
            // Only __x__xxxx_____xxx_____x uses the first set. Every other direction, including
            // default, is recorded in visitedForward.
            if (direction == __x_x_____xxx_xx_xxx__x_.__x__xxxx_____xxx_____x)
            {
                if (visitedBackward.Contains(position))
                {
                    repeated = true;
                }
                else
                {
                    visitedBackward.Add(position);
                }
            }
            else if (visitedForward.Contains(position))
            {
                repeated = true;
            }
            else
            {
                visitedForward.Add(position);
            }
            if (repeated)
            {
                // The message carries the position, direction and applyRules flag, so a cycle of
                // adjustments can be traced from the exception.
                throw new Exception(string.Concat(new string[]
                {
                    ___x__x_xxxxx_x_x_xx("ÑïùõÇËÅÝë£µ\u00A0\u008B\u008D\u009A\u0099\u0083\u0097ic]uVLBY_)l;;\u0012H\u000B\u0013\táèæüÄ\u0087ÇÛÚª¤¸¬ºÆ\u009F\u0091\u0098vxbqpH\r", ""),
                    $"{position}",
                    ___x__x_xxxxx_x_x_xx("i", ""),
                    $"{direction}",
                    ___x__x_xxxxx_x_x_xx("ú", "Ñ¬kð\u0094å\u0005s¼"),
                    $"{applyRules}"
                }));
            }
            // This static position is returned as is, without any bounds checks or rules applied.
            if (position == ___xx_____xxx___xxx.____x_xx___x__xx_x___x)
            {
                return position;
            }
            if (position.__xxx__xxxx_xx_xxxxx_x < 0)
            {
                throw new Exception(string.Concat(___x__x_xxxxx_x_x_xx("", ""), $"{position.__xxx__xxxx_xx_xxxxx_x}"));
            }
            if (position.__xxx__xxxx_xx_xxxxx_x >= _x_x_x__x__xx_x_xxx_x___)
            {
                position = new ___xx_____xxx___xxx(_x_x_x__x__xx_x_xxx_x___ - 1, _xx_x_____x__xxxx__xxx__[_x_x_x__x__xx_x_xxx_x___ - 1].Length);
            }
            ___xx_____xxx___xxx current = _xx_xxx___xx__xxxx_x_x__(new ___xx_____xxx___xxx(position.__xxx__xxxx_xx_xxxxx_x, 0), position.__xx___xxxxxx___xx__xxx, true);
            string lineText = _x_x_xxxxx___x_____x__x(current.__xxx__xxxx_xx_xxxxx_x);
            bool isCodeLine = _____x_x_x__xxx___xxxxx(position.__xxx__xxxx_xx_xxxxx_x) || _x____xx____x_xxx_xx_x.______x__xxxxx_____xx__x(lineText);
            // While this flag is off, a column left of the line's minimum column is raised to it.
            // For a move with the -1 direction on a later line, the position is first stepped back
            // once from column 0, and the minimum column is then applied to whatever line that
            // step lands on.
            if (!___x_xxx__x__x_xx_x___x.____x_xx__xxxx____xx____)
            {
                int minColumn = _x____xx____x_xxx_xx_x.___x__xxx__x__x____xxx(lineText);
                if (minColumn > current.__xx___xxxxxx___xx__xxx)
                {
                    if (direction == __x_x_____xxx_xx_xxx__x_.__x__xxxx_____xxx_____x && current.__xxx__xxxx_xx_xxxxx_x > 0)
                    {
                        current = _xx_xxx___xx__xxxx_x_x__(new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x, 0), -1, true);
                    }
                    current = new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x, minColumn);
                }
            }
            // Rules run only when both the argument and the field are true. Otherwise, see the
            // else branch below, which may return early.
            if (applyRules && _xxxx_x_x_xx_xx__xx__xx_)
            {
                int indentEnd = _x____xx____x_xxx_xx_x._x_x__xxx_xxxx___xxx_(lineText);
                string normalizedText = _x____xx____x_xxx_xx_x.___x___x_x______x__(lineText.Replace(_x____xx____x_xxx_xx_x._x__x_xxxxx_x__xx___x_xx, '~'));
                // A column inside the indentation goes to the indentation end. For a -1 direction
                // move, if the previous line fails the check, it instead jumps to that line's end
                // and restarts the whole adjustment from there.
                if (indentEnd > 0 && current.__xx___xxxxxx___xx__xxx < indentEnd)
                {
                    if (direction == __x_x_____xxx_xx_xxx__x_.__x__xxxx_____xxx_____x && current.__xxx__xxxx_xx_xxxxx_x > 0 && !__x_xx_xx_x_x_x__x__x_x(current.__xxx__xxxx_xx_xxxxx_x - 1, true))
                    {
                        current = new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x - 1, _x_x_xxxxx___x_____x__x(current.__xxx__xxxx_xx_xxxxx_x - 1).Length);
                        return AdjustPosition(current, __x_x_____xxx_xx_xxx__x_.__x__xxxx_____xxx_____x, applyRules, includeTrailing, skipBlockedSearch, allowBlocked, visitedBackward, visitedForward);
                    }
                    current = new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x, indentEnd);
                }
                else if (_x____xx____x_xxx_xx_x._x_xx___x__x__x__xx_x___(lineText) || _x____xx____x_xxx_xx_x._xx_x_x___x______x__x_xx(lineText) || _x____xx____x_xxx_xx_x._xxxx_x____x_xx____x_xxx(lineText))
                {
                    if (current.__xx___xxxxxx___xx__xxx > 0)
                    {
                        if (direction == __x_x_____xxx_xx_xxx__x_.__x__xxxx_____xxx_____x)
                        {
                            current = new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x, 0);
                        }
                        else
                        {
                            current = new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x + 1, 0);
                        }
                    }
                }
                else if (normalizedText.Contains(_x____xx____x_xxx_xx_x._x__x_xxxxx_x__xx___x_xx))
                {
                    // A column sitting on the tested character of the normalized text, but not at
                    // column 0, moves one step off it. The step is to the left for the -1
                    // direction or default, and to the right otherwise.
                    if (current.__xx___xxxxxx___xx__xxx > 0 && current.__xx___xxxxxx___xx__xxx < normalizedText.Length && normalizedText[current.__xx___xxxxxx___xx__xxx] == _x____xx____x_xxx_xx_x._x__x_xxxxx_x__xx___x_xx)
                    {
                        if (direction == __x_x_____xxx_xx_xxx__x_.__x__xxxx_____xxx_____x || direction == default)
                        {
                            current = ___xx_____xxx___xxx._xx___x_xx_xx__xxx__x__x(current, -1);
                        }
                        else
                        {
                            current = ___xx_____xxx___xxx._xx___x_xx_xx__xxx__x__x(current, 1);
                        }
                    }
                }
                else
                {
                    List<_xxxx___xx_xx_xx____x> markers = GetTextMarkers(lineText, _____x_x_x__xxx___xxxxx(current.__xxx__xxxx_xx_xxxxx_x), ___xxxxxx_x_x_xxxxx__(current.__xxx__xxxx_xx_xxxxx_x));
                    // Both offsets start at int.MaxValue. A closing marker seen before any opening
                    // one therefore never satisfies openOffset < column, and cannot move the
                    // position.
                    int openOffset = int.MaxValue;
                    int closeOffset = int.MaxValue;
                    foreach (_xxxx___xx_xx_xx____x marker in markers)
                    {
                        if (marker._x_xxx_x_x_x_xxx_x_x_x_x == _x___x_x_xx______x_xxxx.______x_x____x_____xx_xx)
                        {
                            if (marker._x____xx____xx__x__x_x__)
                            {
                                openOffset = marker._x__x_xx_x___x___xxx_x_;
                            }
                            else
                            {
                                closeOffset = marker._x__x_xx_x___x___xxx_x_;
                                // Only a column strictly between the last opening marker and this
                                // closing marker is moved. It goes to the opening offset for the
                                // -1 direction or default, and to the closing offset otherwise.
                                if (openOffset < current.__xx___xxxxxx___xx__xxx && closeOffset > current.__xx___xxxxxx___xx__xxx)
                                {
                                    current = new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x, direction == __x_x_____xxx_xx_xxx__x_.__x__xxxx_____xxx_____x || direction == default ? openOffset : closeOffset);
                                    // If the chosen offset is at or past the line end, the
                                    // position goes to the start of the next line and re-enters
                                    // with the forward (+1) direction. On the last line it falls
                                    // back to the opening offset instead.
                                    if (current.__xx___xxxxxx___xx__xxx >= lineText.Length)
                                    {
                                        if (current.__xxx__xxxx_xx_xxxxx_x < _x_x_x__x__xx_x_xxx_x___ - 1)
                                        {
                                            current = new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x + 1, 0);
                                            return AdjustPosition(current, __x_x_____xxx_xx_xxx__x_._x_x______xxx_x_____x_x, applyRules, includeTrailing, skipBlockedSearch, allowBlocked, visitedBackward, visitedForward);
                                        }
                                        current = new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x, openOffset);
                                    }
                                }
                            }
                        }
                        else if (marker._x_xxx_x_x_x_xxx_x_x_x_x == _x___x_x_xx______x_xxxx._xxx__x_x___x_x___xx_xx_ && marker._x____xx____xx__x__x_x__ && marker._x__x_xx_x___x___xxx_x_ == current.__xx___xxxxxx___xx__xxx)
                        {
                            // An opening marker of the second kind exactly at the column pushes
                            // the position one step left or right, by the same direction rule as
                            // above.
                            if (direction == __x_x_____xxx_xx_xxx__x_.__x__xxxx_____xxx_____x || direction == default)
                            {
                                current = ___xx_____xxx___xxx._xx___x_xx_xx__xxx__x__x(current, -1);
                            }
                            else
                            {
                                current = ___xx_____xxx___xxx._xx___x_xx_xx__xxx__x__x(current, 1);
                            }
                        }
                    }
                }
            }
            else if (current.__xx___xxxxxx___xx__xxx == 0 && !_xx___xx_x_x_xxx__x_xxx_(current, true, false))
            {
                return current;
            }
            int snapped = -1;
            // The scanner calls back once per range it finds. Each callback reads the captured
            // current, which earlier callbacks may already have moved, so later ranges are tested
            // against the updated column.
            WelreLio.__xxxxxxx______xx_xx__xx.__xx_xxxx__xxx_x___x_xxx.____xxxxx_xxxx_________x.___x___xxx_x_xx___x(lineText, new WelreLio.__xxxxxxx______xx_xx__xx.__xx_xxxx__xxx_x___x_xxx.TargetCharacterTypeFound((int start, int length) =>
            {
                SnapToRange(start, length, current.__xx___xxxxxx___xx__xxx, direction, out snapped, false);
                if (snapped != -1)
                {
                    current = new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x, snapped);
                }
            }));
            if (!isCodeLine && _xxxx_x_x_xx_xx__xx__xx_)
            {
                _x____xx____x_xxx_xx_x.___xxxx_x_xx_x_x___(lineText, includeTrailing, new _x____xx____x_xxx_xx_x.TextFound((int start, int length, string found) =>
                {
                    // The range end counts as inside only when the position's line passes the
                    // first predicate, the position check fails, and the found text matches the
                    // pattern. SnapToRange then moves such a column to the range start.
                    bool includeEnd = ___xxxxxx_x_x_xxxxx__(position.__xxx__xxxx_xx_xxxxx_x) && !___xx_____xx_x_xxx__x_(position, position) && _x____xx____x_xxx_xx_x.__xx__x__xx_x__xx_xx__.IsMatch(found);
                    SnapToRange(start, length, current.__xx___xxxxxx___xx__xxx, direction, out snapped, includeEnd);
                    if (snapped != -1)
                    {
                        current = new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x, snapped);
                    }
                }));
            }
            if (!skipBlockedSearch)
            {
                ___xx_____xxx___xxx start = current;
                // The forward value steps by +1; every other direction, including default, steps
                // by -1.
                int step = direction == __x_x_____xxx_xx_xxx__x_._x_x______xxx_x_____x_x ? 1 : -1;
                int turns = 0;
                bool wholeDocument;
                ___xx_____xxx___xxx lower, upper;
                // The default direction first searches only the current line. Explicit directions
                // search between the two document-wide bounds from the start.
                if (direction == default)
                {
                    wholeDocument = false;
                    lower = new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x, 0);
                    upper = new ___xx_____xxx___xxx(current.__xxx__xxxx_xx_xxxxx_x, lineText.Length);
                }
                else
                {
                    wholeDocument = true;
                    lower = _x__x_x_x_xxxxxx_xxx_xxx;
                    upper = _xx_x__x___xx____x____;
                }
                while (____xxxx_x_xx_xx_xxx_xx_(current, false, allowBlocked))
                {
                    // turns counts bounces off a bound. Starting with step -1, hitting the lower
                    // bound sets turns to 1, and hitting the upper bound sets it to 2. At that
                    // point a line-limited search widens to the whole document with turns reset,
                    // while a document-wide search reports code 4691 and returns the static
                    // position.
                    if (turns > 1)
                    {
                        if (!wholeDocument)
                        {
                            wholeDocument = true;
                            turns = 0;
                            lower = _x__x_x_x_xxxxxx_xxx_xxx;
                            upper = _xx_x__x___xx____x____;
                        }
                        else
                        {
                            ____x_x_xxxx_x_x_x_xx._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(___x__x_xxxxx_x_x_xx("", "e\u008Dí[x_>["), Array.Empty<object>()), 4691);
                            return _x__x_x_x_xxxxxx_xxx_xxx;
                        }
                    }
                    current = _xx_xxx___xx__xxxx_x_x__(current, step, true);
                    // Reaching or passing either bound ends the search if the position there is
                    // not blocked. Otherwise the walk restarts from the starting position in the
                    // opposite direction.
                    if (current <= lower || current >= upper)
                    {
                        if (!____xxxx_x_xx_xx_xxx_xx_(current, false, allowBlocked))
                        {
                            break;
                        }
                        step *= -1;
                        current = start;
                        turns++;
                    }
                }
            }
            // Any change re-runs every rule with the same direction, so the method returns only a
            // position that none of its rules move.
            if (current != original)
            {
                return AdjustPosition(current, direction, applyRules, includeTrailing, skipBlockedSearch, allowBlocked, visitedBackward, visitedForward);
            }
            return current;
        }

        /// <summary>
        /// Tries the first member and falls back to the second only when the first call fails. The
        /// result depends only on whether text ended up non-null, not on what the calls returned,
        /// so a successful call that yields null text still gives false.
        /// </summary>
        public bool TryGetStructureText(ContainerBox structure, out string text)
        {
            text = null;
            _x_x_xx_xxx_x_xx__xxx_x_ structureType;
            if (!__xx__xxx____x_x_xx_xxx(structure.__xxxx__x____xx_xx_x_xx_, out structureType, out text, __x_x_____xxx_xx_xxx__x_.__xxxx_x__xx___x_xxx_, true))
            {
                __xx__xxx____x_x_xx_xxx(structure._xxxx_x____x__xx__xxx_x_, out structureType, out text, __x_x_____xxx_xx_xxx__x_.__xxxx_x__xx___x_xxx_, true);
            }
            if (text != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// For code lines the text type is fixed and start and end stay 0. Otherwise the classifier
        /// picks the type and fills start and end, and all of these are passed on to build the
        /// marker list.
        /// </summary>
        internal List<_xxxx___xx_xx_xx____x> GetTextMarkers(string text, bool isCode, bool isFormula)
        {
            int start = 0;
            int end = 0;
            __xx__x_x_xxxx__x__x_xx_ textType;
            _xxxx_x____xxx___xx styleKind;
            int length;
            textType = isCode ? __xx__x_x_xxxx__x__x_xx_.Code : _x____xx____x_xxx_xx_x._xxx_x__xx__xxx_xx_xx_(text, isFormula, out styleKind, out start, out end, out length, new Func<__xx__x_x_xxxx__x__x_xx_, _xxxx_x____xxx___xx>(___x_x___x_x_xx_xx__x_x_));
            return _x____xx____x_xxx_xx_x._xxx___x__x______xxxx__x(text, textType, start, end, _xx______xx_x____xxx_x__, !(_x_xxxxx_xx___x___x__x__ == __x___x_x___x_______x__x._x____x___xxx___x_x_x), false, -1);
        }

        /// <summary>
        /// Returns -1 unless the column lies strictly inside the range, or sits on its end while
        /// includeEnd is set. For example, with start 4 and length 6 (end 10), column 6 gives 4 for
        /// the -1 direction and for default (2 &lt; 4), and 10 for forward. Column 8, or a tie such
        /// as column 7, gives 10 for default.
        /// </summary>
        private void SnapToRange(int start, int length, int column, __x_x_____xxx_xx_xxx__x_ direction, out int result, bool includeEnd = false)
        {
            result = -1;
            int end = start + length;
            if (start < column && end > column || includeEnd && end == column)
            {
                bool closerToStart = column - start < end - column;
                // The && binds tighter than ||, so the -1 direction always snaps to start. Default
                // snaps to start only when includeEnd is set or the column is strictly nearer the
                // start.
                if (direction == __x_x_____xxx_xx_xxx__x_.__x__xxxx_____xxx_____x || direction == default && (includeEnd | closerToStart))
                {
                    result = start;
                    return;
                }
                result = end;
            }
        }

        /// <summary>
        /// Unlike UpdateStructureText, this first makes a call on this instance with null, and only
        /// then hands the structure, text and formatting flag on.
        /// </summary>
        public void SetStructureText(ContainerBox structure, string text, bool keepFormatting = false)
        {
            __x_x___xx___x_x__x____x(this, null);
            __x_xxx_x__xx_x___xxx_xx.__x__xxxxxxxxx_____xx___(structure, text, keepFormatting);
        }

        public void UpdateStructureText(ContainerBox structure, string text)
        {
            __x_xxx_x__xx_x___xxx_xx._x_xxxx_xx____xxx__xxx(structure, text);
        }

        internal void RaiseLineChanged(int line)
        {
            // Does nothing when no handler is attached. Each call reports exactly one line,
            // starting at the given line.
            _xx_x_xxx__xx_x_x_xxx_x?.Invoke(this, new _xxxxxx_xx_x______x____x(_xxxx__x__xxx__xxxxx__x.__x_____xx___xxx__x__xx_, line, 1, false, true, ___x_xxx_____x_x__xxx_x_._x_x__x_x_xx_____xxxx___, null));
        }

        internal void FlushPendingLines(_x_xx__xxxx_xxx_x_xx___x key)
        {
            // Handlers run while the lock is held. A position list on this key is consumed once
            // and then removed, so a second flush needs new AddPendingPosition calls.
            lock (__x_xx_x___x_x__x_x_x_)
            {
                // Two stored positions on the same line but at different columns raise the event
                // twice for that line.
                foreach (___xx_____xxx___xxx pending in __x_xx_x___x_x__x_x_x_[key])
                {
                    RaiseLineChanged(pending.__xxx__xxxx_xx_xxxxx_x);
                }
                __x_xx_x___x_x__x_x_x_.Remove(key);
            }
        }

        internal void AddPendingPosition(_x_xx__xxxx_xxx_x_xx___x key, ___xx_____xxx___xxx position)
        {
            lock (__x_xx_x___x_x__x_x_x_)
            {
                // The set is created on first use of a key. Adding the same position again has no
                // effect, because the set keeps one copy.
                if (!__x_xx_x___x_x__x_x_x_.ContainsKey(key))
                {
                    __x_xx_x___x_x__x_x_x_[key] = new HashSet<___xx_____xxx___xxx>();
                }
                __x_xx_x___x_x__x_x_x_[key].Add(position);
            }
        }

        public string GetCellText(___xx_____xxx___xxx position, bool padSeparator, out int startColumn, out string padding)
        {
            if (!___xx_____xx_x_xxx__x_(position, position))
            {
                throw new Exception(string.Concat($"{position}", ___x__x_xxxxx_x_x_xx("2pS\u0007@ZHc#?+6\u0002\u0008T\u0014ä©ñ·êÄÎßßá«ªº±", "&z±¿.ÄçÅ")));
            }
            string lineText = _x_x_xxxxx___x_____x__x(position.__xxx__xxxx_xx_xxxxx_x);
            MatchCollection separators = _x____xx____x_xxx_xx_x._x_xx_x_x_x____xx_x_.Matches(lineText);
            // The cell runs from just after the last group-1 match before the column up to the
            // first match at or after it. For example, with matches at 0, 3 and 6 and column 4,
            // startColumn is 4 and endColumn is 6. If no match lies on one side, LINQ's Last or
            // First throws InvalidOperationException.
            startColumn = separators.Cast<Match>().Last((Match match) => match.Groups[1].Index < position.__xx___xxxxxx___xx__xxx).Groups[1].Index + 1;
            int endColumn = separators.Cast<Match>().First((Match match) => match.Groups[1].Index >= position.__xx___xxxxxx___xx__xxx).Groups[1].Index;
            string cell = lineText.Substring(startColumn, endColumn - startColumn);
            string separator = ___x__x_xxxxx_x_x_xx("Ø", "");
            padding = "";
            if (padSeparator)
            {
                // The padding is zero-width spaces, one fewer than the length of the referenced
                // string. It is placed in front of the separator and also returned through the out
                // parameter.
                padding = new string('\u200B', _x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__.Length - 1);
                separator = padding + ___x__x_xxxxx_x_x_xx("×", "A}iµåGS1");
            }
            return _x____xx____x_xxx_xx_x._xxx___x__x________x(cell, separator);
        }

        internal void ApplyStructureMarkers(ContainerBox structure)
        {
            bool first, second;
            // The two calls pass the out flags in swapped order, so the second call writes into
            // first and second in the opposite roles from the first call.
            _x_________xx_x__xxxx__x(structure.___x____x_xx__xxx__xx__, __x__xx_x_x_x__x__x_x___, structure, out first, out second, false);
            _x_________xx_x__xxxx__x(structure.__xxx_x_xxxxx_x__x___xx_, ___xx_xxx___xx____xx__x, structure, out second, out first, false);
        }
    }
}
