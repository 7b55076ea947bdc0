/*
 * Handles pointer and caret interaction for a text sheet: it tracks a highlighted line index and a
 * highlighted object, finds the stored position nearest a point, and updates end-piece highlights
 * while a drag is active. The drag routine stamps the time, works out which word and which regex
 * match the selection touches, and passes the areas of old and new targets to
 * _xxxxxx_xxx_xxxx___x___x. It then calls the line-commit routine, which rewrites a pending line
 * through the formatter. The rest extends a selection toward a point with snapping, trims unwanted
 * characters off a selection's ends, and builds a word-sized selection around the caret.
 */
using SkiaSharp;
using System;
using WelreLio.Utils;
using System.Linq;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using static WelreLio.Utils.Core;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio.__xxxx_xxx_x_x_x___x_x;
using Ixlerio._x_x_x__x_xx_x___xx_x_x_;
using Ixlerio._x_x_x___xx_x_xx_____x__;
using Ixlerio._x_x_xxx____xx_x_xx_xxx_;
using Ixlerio._x_x_xxx____xx_x_xx_xxx_._xx____x_x_x_x_____;
using Ixlerio._x_x_x__x_xx_x___xx_x_x_._____x_____x_xx_____x;
using Ixlerio._x_x_x______x_xxx_x_____;
using CSharpMath;
using Ixlerio._x_x_xxx____xx_x_xx_xxx_._xx_____x___xx___xx;
using Ixlerio._x_x_xxx____xx_x_xx_xxx_._x___x__x_x_x_x____x;
using Ixlerio.___xxx____xx__x_xx_x;
using Ixlerio.___xxx____xx__x_xx_x._x__xx__xx__xxx____x;
using Ixlerio._x_x_x______x_xxx_x_____._x___x______xxx__xx;
using Ixlerio._x_x_x__x_xx_x___xx_x_x_._x_x__x__xx_x_x_xx__x;
using SkiaSharp.Extended.Svg;
using Ixlerio._x_x_x__x_xx_x___xx_x_x_._xx____x_x_x_x___xxxx;

namespace Ixlerio._x___x_x____x___x____x__
{
    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable
    {
        void __x__x_xxx___x_xx___x_x(int value)
        {
            if (_x_x__xx_x_x___x_xxxxx_ == value)
                return;

            /* clear the old line */
            if (_x_x__xx_x_x___x_xxxxx_ != -1)
                _xxxxxx_xxx_xxxx___x___x(__xxxx____x_x___xx__xx_x(_x_x__xx_x_x___x_xxxxx_));

            /* draw the new line */
            if (value != -1)
                _xxxxxx_xxx_xxxx___x___x(__xxxx____x_x___xx__xx_x(value));

            _x_x__xx_x_x___x_xxxxx_ = value;
        }

        /// <summary>
        /// Same pattern for the highlighted object. ReferenceEquals means a distinct instance with
        /// equal contents still counts as a change.
        /// </summary>
        void _x_x__x__x_xxxx___x_xxxx(_x__xxx_x__xx____xxxxx value)
        {
            if (ReferenceEquals(_x_xxxx__x____x_x_x_x_, value))
                return;

            // An object whose position has line index -1 has no area, so nothing is passed for it.
            if (_x_xxxx__x____x_x_x_x_ != null && _x_xxxx__x____x_x_x_x_._xxx_xx_xx__xxxxxx__x__.__x_x_xxx_x_xxxxx__x_xx != -1)
                _xxxxxx_xxx_xxxx___x___x(_x_xxxx__x____x_x_x_x_.__xxx_xxx___xx_x_xx__x);

            if (value != null && value._xxx_xx_xx__xxxxxx__x__.__x_x_xxx_x_xxxxx__x_xx != -1)
                _xxxxxx_xxx_xxxx___x___x(value.__xxx_xxx___xx_x_xx__x);

            _x_xxxx__x____x_x_x_x_ = value;
        }

        #region Hit tests

        /// <summary>
        /// Returns the stored position for the given Guid that lies nearest the point, or null when
        /// that Guid has no positions.
        /// </summary>
        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ____xxxx__xxx___xx__x_xx(Guid ___x_xx_____x__xxxx____,
            float __x___xxx_____xx_xxx__xx, float __xxx__x_xxxx_x_xxxx__xx)
        {
            var __xxxx____xxx__x___x_x = ____xxx_x___x____x_x__._x_x_xx_x_x___xxx_xxxxx_(___x_xx_____x__xxxx____);
            // The point is first turned into a text position, so distance is measured between
            // positions, not pixels.
            var _xxxx_xx_x__xx_x_x___x = _x__x__xx_x_x_x_xxxx____.__x__xx_x_x___xx__xx__xx(__x___xxx_____xx_xxx__xx, __xxx__x_xxxx_x_xxxx__xx, false);
            int __xxx__x__xx_x_x__xx = int.MaxValue;
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xx_x__x_xxx__x_x__x = null;

            foreach (var position in __xxxx____xxx__x___x_x)
            {
                // The distance may be signed, so Math.Abs makes positions before and after the
                // point compare the same way.
                var _x____x__xx__xx_x___xx = Math.Abs(____xxx_x___x____x_x__._x_x__xxxx__x______x_(position, _xxxx_xx_x__xx_x_x___x));
                // A strict less-than means that on a tie the earlier position in the list wins.
                if (_x____x__xx__xx_x___xx < __xxx__x__xx_x_x__xx)
                {
                    __xxx__x__xx_x_x__xx = _x____x__xx__xx_x___xx;
                    _xx_x__x_xxx__x_x__x = position;
                }
            }

            return _xx_x__x_xxx__x_x__x;
        }

        #endregion Hit tests

        #region ActionText drags

        #region End pieces

        /// <summary>
        /// True while either the flag on _x_x_____xx__xx_x____x_x or the local backing field is
        /// set. The setter changes only the local field, so the getter can stay true after the
        /// setter is given false.
        /// </summary>
        bool ___xxx_x_x__xx__xxx__xxx
        {
            get
            {
                return _x_x_____xx__xx_x____x_x.____xx_x_x__x____xx__xx || __xx_xxx_x___xxxx_____x;
            }

            set
            {
                if (value == __xx_xxx_x___xxxx_____x)
                    return;

                __xx_xxx_x___xxxx_____x = value;
                // Turning off resets the line index field directly, without the old line's area
                // being passed as __x__x_xxx___x_xx___x_x would do. The call that follows then
                // redraws.
                if (__xx_xxx_x___xxxx_____x == false)
                    _x_x__xx_x_x___x_xxxxx_ = -1;
                _xxxxxx_xxx_xxxx___x___x(0, true, 0);
            }
        }

        /// <summary>
        /// Passes the previously stored word rectangle, if there is one, and then the rectangle of
        /// the word at the given position. The stored field is read here but not updated.
        /// </summary>
        void _xxx_xx___x_xxx__xx___xx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _x_x__xx_____xx___xxx__)
        {
            if (_x_xx_x___x__x_xx_xxx_xx != SKRect.Empty)
                _xxxxxx_xxx_xxxx___x___x(_x_xx_x___x__x_xx_xxx_xx);

            // A position outside the sheet's line range gets only the old rectangle cleared.
            if (_x_x__xx_____xx___xxx__.__x_x_xxx_x_xxxxx__x_xx < 0 || _x_x__xx_____xx___xxx__.__x_x_xxx_x_xxxxx__x_xx >= ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x)
                return;

            ___x___x_x______xxx(_x_x__xx_____xx___xxx__,
                out string leading,
                out string word,
                out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx wordStart,
                out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx wordEnd,
                out bool force);

            // An empty word means there is no word at the position, so no new rectangle is
            // computed.
            if (!string.IsNullOrEmpty(word))
            {
                SKRect rect = _xxx__x__x____x_x___(null, word, wordStart, wordEnd);
                _xxxxxx_xxx_xxxx___x___x(rect);
            }
        }

        /// <summary>
        /// Same shape as the word version, but for end pieces. _x_x_x_x_x_xx__xx_x_xx_x finds the
        /// piece at the position, and a null result means there is nothing to draw.
        /// </summary>
        void __x_______xx_xxxx__xx_x_(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx tac)
        {
            if (___xx_x______xx_x_x != SKRect.Empty)
                _xxxxxx_xxx_xxxx___x___x(___xx_x______xx_x_x);

            if (tac.__x_x_xxx_x_xxxxx__x_xx < 0 || tac.__x_x_xxx_x_xxxxx__x_xx >= ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x)
                return;

            var _x_x_xxx_x_xxxxx__x_xx_x_x_ = _x_x_x_x_x_xx__xx_x_xx_x(tac);
            if (_x_x_xxx_x_xxxxx__x_xx_x_x_ != null)
            {
                var _x_x_xxx_x_xxxxx__x_xx_xxx_x = __xxx__x____x_xx___x_x(null, _x_x_xxx_x_xxxxx__x_xx_x_x_, tac);
                _xxxxxx_xxx_xxxx___x___x(_x_x_xxx_x_xxxxx__x_xx_xxx_x);
            }
        }

        #endregion End pieces

        /// <summary>
        /// Drag tick. It records the current UTC time, clears a flag, and refreshes the word target
        /// and the regex-match target while _xxx___xx_xx_x_x_xxxxxxx is set.
        /// </summary>
        void __xxxxx_xx_xx_xxxx______()
        {
            ______xx__xxxx_x_xxx___ = DateTime.UtcNow;
            __x_x_x__x__xxxxxxx_x_ = false;

            if (_xxx___xx_xx_x_x_xxxxxxx != null)
            {
                // None stays the target unless the checks below choose the selection start.
                var target = Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None;

                if (!_xxx_xxxx_xx__x_x__x_xx_._xxx__x_xx__x__x__x_)
                {
                    ___x___x_x______xxx(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x,
                        out string leading,
                        out string word,
                        out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx wordStart,
                        out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx wordEnd,
                        out bool force);

                    if (!string.IsNullOrEmpty(word))
                    {
                        // The start becomes the target when the word is non-empty and the
                        // selection starts off the word's start and also ends off its end, or when
                        // force is set. Example: word at columns 4..9 and selection 5..7 gives a
                        // target, but 4..7 gives one only with force.
                        if (!(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x == wordStart || _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____ == wordEnd) || force)
                            target = _xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x;
                    }
                }

                // Work is done only when the target changes, and the last target is remembered so
                // the next tick can compare with it.
                if (target != ___xxxx_x__xxxxx____x_x)
                {
                    _xxx_xx___x_xxx__xx___xx(target);
                    ___xxxx_x__xxxxx____x_x = target;
                }

                int lineIndex = _xxx_xxxx_xx__x_x__x_xx_._xxx__x_xx__xx______x_x.__x_x_xxx_x_xxxxx__x_xx;
                string lineText = ____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(lineIndex);
                if (lineText != null)
                {
                    var found = Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None;

                    // Each match's group 2 is tested against the position. Both ends count as
                    // inside, so a position right after the matched text still hits. The first hit
                    // wins.
                    foreach (System.Text.RegularExpressions.Match match in Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_xx_xx__x__x_x____x_x.Matches(lineText))
                    {
                        var from = new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(lineIndex, match.Groups[2].Index);
                        var to = new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(lineIndex, match.Groups[2].Index + match.Groups[2].Length);
                        if (from <= _xxx_xxxx_xx__x_x__x_xx_._xxx__x_xx__xx______x_x && to >= _xxx_xxxx_xx__x_x__x_xx_._xxx__x_xx__xx______x_x)
                        {
                            found = from;
                            break;
                        }
                    }

                    // Nothing changes while the same match, or the same absence of one, persists.
                    if (found != __x_xx_x_x_xx_x_xx___xxx)
                    {
                        if (found != Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None)
                            _xxx___xx_xx_x_x_xxxxxxx.__x___x___xx__xxx__xx(found.__x_x_xxx_x_xxxxx__x_xx);

                        if (__x_xx_x_x_xx_x_xx___xxx != Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None)
                        {
                            // The previous match's line is read again because it may no longer
                            // exist. A null line text skips the call for that line.
                            lineText = ____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(__x_xx_x_x_xx_x_xx___xxx.__x_x_xxx_x_xxxxx__x_xx);
                            if (lineText != null)
                                _xxx___xx_xx_x_x_xxxxxxx.__x___x___xx__xxx__xx(__x_xx_x_x_xx_x_xx___xxx.__x_x_xxx_x_xxxxx__x_xx);
                        }

                        __x_______xx_xxxx__xx_x_(found);
                        // Stored only after the end-piece update, so __x_______xx_xxxx__xx_x_ sees
                        // the new match while this field still holds the old one.
                        __x_xx_x_x_xx_x_xx___xxx = found;
                    }
                }
            }

            // Each tick ends with an unforced attempt to commit the pending line.
            __x_xx_xx__x___xx_______(false, __x_xxxx_____xx_xx__xxxx.__x_x__xxxxx__xx__xxx__);
        }

        /// <summary>
        /// Rewrites the pending line through the formatter. It runs only when the sheet flag is on,
        /// a line is pending (index not -1) and the kind matches. Unless forced, it waits until the
        /// selection start has moved to another line.
        /// </summary>
        public void __x_xx_xx__x___xx_______(bool ___xxx__x_x____xxxx___, __x_xxxx_____xx_xx__xxxx __xxx___x_x__x_x__x____)
        {
            if (!____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x || _xx_xxx___x_x__x___x_x__ == -1 || __xxx___x_x__x_x__x____ != __x_xxxx_____xx_xx__xxxx.__x_x__xxxxx__xx__xxx__)
                return;

            if (___xxx__x_x____xxxx___ || _xx_xxx___x_x__x___x_x__ != _xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx)
            {
                int lineIndex = _xx_xxx___x_x__x___x_x__;
                // The pending index is cleared before any edit, so edits made below cannot make
                // this line commit twice.
                _xx_xxx___x_x__x___x_x__ = -1;

                bool emptyLine = ____xxx_x___x____x_x__._x__x__x_xx_x____xxx_x_x(lineIndex) == 0;
                bool lineFlag = ____xxx_x___x____x_x__.__xx_x__x___x_x___xx_x(lineIndex);
                bool lineState = ____xxx_x___x____x_x__.___x_x__xxx_xx__x_xx____(lineIndex, false);
                bool kindFlag = ____xxx_x___x____x_x__._____xx_x_xx____xxxx_xx_(____xxx_x___x____x_x__._xxx_x_x__xx_x__x_x___xx(lineIndex), true, false);
                bool kindMissing = !____xxx_x___x____x_x__._xxx__________xxxx_(____xxx_x___x____x_x__._xxx_x_x__xx_x__x_x___xx(lineIndex));

                // The line is rewritten only if all five checks pass: a non-zero result from
                // _x__x__x_xx_x____xxx_x_x, both line flags off, a known kind and kind flag off.
                if (!emptyLine && !lineFlag && !kindMissing && !lineState && !kindFlag)
                {
                    var range = new Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_();
                    // A zero-width range at column 0 of the line is passed to the formatter, which
                    // returns the text this line should hold.
                    range._xxxx_x_x_x__xx_____xx = range.__xx_____xx_x_xxx_xxx__x = range._xxxxx_xxx__xx_x__x__ = new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(lineIndex, 0);
                    var selection = new Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_(range);

                    string text = _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x._xxx____xxx__x_x_x__x_x(selection);
                    bool changed;
                    // The line is replaced only when the formatted text differs, so an unchanged
                    // line makes no edit.
                    if (____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(lineIndex) != text)
                        _xx_xx_x____x_x__x__xxxx(text, ____xxx_x___x____x_x__._xxx_x_x__xx_x__x_x___xx(lineIndex), ____xxx_x___x____x_x__.__x__xx__x_xxx__xxx__xx(lineIndex), out changed, false, true);

                    // The second pass formats the text left by the first pass and again writes
                    // only on a difference.
                    if (_xxxx___x__x__xx_xx._xxx___x_xxxx_x__x__x_x_)
                    {
                        text = _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x._x___xx__xxx_x_xx_x____x(selection);
                        if (____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(lineIndex) != text)
                            _xx_xx_x____x_x__x__xxxx(text, ____xxx_x___x____x_x__._xxx_x_x__xx_x__x_x___xx(lineIndex), ____xxx_x___x____x_x__.__x__xx__x_xxx__xxx__xx(lineIndex), out changed, false, true);
                    }
                }
            }
        }

        #endregion ActionText drags

        #region Topbars

        /// <summary>
        /// Moves the active end of the selection toward a point, snapping by the current unit.
        /// </summary>
        void ____x_x_x__x__xx______x_(
            float _x___xx_____x__xxx_xx___,
            float _x__x_xx_xx__xxxx_x____x,
            ___x___x___x___xx__x__ ___x___xxx__xxx_xx___xxx)
        {
            var ___xxx_xx__x___xxx__xxx = _x__x__xx_x_x_x_xxxx____.__x__xx_x_x___xx__xx__xx(_x___xx_____x__xxx_xx___, _x__x_xx_xx__xxxx_x____x, false);

            // The fixed end is normally _x____x___x_xx_xx_xx__x_. When that equals the active end,
            // the other end field is used, so direction is judged from a distinct end.
            var anchor = _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_;
            if (_xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_ == _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__)
                anchor = _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____;

            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx target;
            // With this flag on, the raw position under the point is used and the unit switch is
            // skipped.
            if (_x_x_____xx__xx_x____x_x._xx___x_x_x_x__x__x_xxx_)
            {
                target = ___xxx_xx__x___xxx__xxx;
            }
            else
            {
                switch (___x___xxx__xxx_xx___xxx)
                {
                    case ___x___x___x___xx__x__._x_xxxxxxx_xx__xxxx__x_:
                        // Steps one unit away from the fixed end: -1 when the point lies before
                        // it, otherwise +1.
                        target = ___xxx_xx__x___xxx__xxx < anchor
                            ? __x__x___xxx__x_x_xxxxx(___xxx_xx__x___xxx__xxx, -1, true)
                            : __x__x___xxx__x_x_xxxxx(___xxx_xx__x___xxx__xxx, 1, true);
                        break;

                    case ___x___x___x___xx__x__.____x__x___x__xxx__x_xx_:
                        target = ___xxx_xx__x___xxx__xxx < anchor
                            ? __x__x__x___xxx__x__xxxx(___xxx_xx__x___xxx__xxx, -1)
                            : __x__x__x___xxx__x__xxxx(___xxx_xx__x___xxx__xxx, 1);
                        break;

                    default:
                        target = ___xxx_xx__x___xxx__xxx;
                        break;
                }
            }

            // The snap direction comes from where the active end was before this update: after the
            // range end, before the range start, or in between. Each case uses a different snap
            // mode.
            var snap = _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ > _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x
                ? _____x__xx__x_xx_____xx_.__x__xxx_xx_xx__x___xx_
                : _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ < _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx
                    ? _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____
                    : _____x__xx__x_xx_____xx_._x_x_x_x___x_x_xx____x;

            _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(target, snap, _xx__xx_x_x__xx_x____, false, false, false);
        }

        #endregion Topbars

        /// <summary>
        /// Trims with both character tests on.
        /// </summary>
        public void ___x_xx_xx__xx___xx____x()
        {
            _x_xxxxx_xx__x__xx__xxx(true, true);
        }

        /// <summary>
        /// Trims with only the first character test on.
        /// </summary>
        public void _x__x_x_x_xxxx_xxx__x_x_()
        {
            _x_xxxxx_xx__x__xx__xxx(true, false);
        }

        /// <summary>
        /// Returns a selection with characters cut from both ends. The first flag enables one
        /// character test and the second enables another, and a character is cut if any enabled
        /// test accepts it. An empty selection, or one that would become empty, is returned
        /// unchanged.
        /// </summary>
        Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ _x_xxxxx_xx__x__xx__xxx(
            Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ _xx_x_xxx___x____xxx_xx,
            bool __x_x_xxx_x____x_xxxx_x_,
            bool __xx_x_x____xxxxxx_xx_x)
        {
            if (_xx_x_xxx___x____xxx_xx._x_x_xx___xxx__x__xx__x == _xx_x_xxx___x____xxx_xx._xx_x_x_x_xxx____xx_____)
                return _xx_x_xxx___x____xxx_xx;

            // caretAtStart and keepRange are taken from the input first, because start and end are
            // moved below.
            bool caretAtStart = _xx_x_xxx___x____xxx_xx._x_x_xx___xxx__x__xx__x == _xx_x_xxx___x____xxx_xx._x__x___x_xx____xx___x_;
            bool keepRange = _xx_x_xxx___x____xxx_xx._xxx__x_xx__xx______x_x != _xx_x_xxx___x____xxx_xx._x_x_x________xxxx_xx_x_;
            var start = _xx_x_xxx___x____xxx_xx._x_x_xx___xxx__x__xx__x;
            var end = _xx_x_xxx___x____xxx_xx._xx_x_x_x_xxx____xx_____;

            // Moves start forward and stops at the first character that no enabled test accepts.
            // Positions at or past a line's end have no character, so they are passed over too.
            for (; start < end; start = ____xxx_x___x____x_x__._xx____x_x____x_xx_xxx_x(start, 1, true))
            {
                string line = ____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(start.__x_x_xxx_x_xxxxx__x_xx);
                if (start.__x__x___xxx_x_____xxx_ < line.Length
                    && (!__x_x_xxx_x____x_xxxx_x_ || !WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._x_____xx_x__xx__x___x_(line[start.__x__x___xxx_x_____xxx_]))
                    && (!__xx_x_x____xxxxxx_xx_x || !WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._xxxx_xxxxx__xx_x______x(line[start.__x__x___xxx_x_____xxx_])))
                    break;
            }

            // Nothing is left after the skipped characters, so the input is returned.
            if (start >= end)
                return _xx_x_xxx___x____xxx_xx;

            // Moves end backward using the character before it. Column 0 has none, so end crosses
            // to the previous line.
            while (end > start)
            {
                string line = ____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(end.__x_x_xxx_x_xxxxx__x_xx);
                if (end.__x__x___xxx_x_____xxx_ > 0
                    && (!__x_x_xxx_x____x_xxxx_x_ || !WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._x_____xx_x__xx__x___x_(line[end.__x__x___xxx_x_____xxx_ - 1]))
                    && (!__xx_x_x____xxxxxx_xx_x || !WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._xxxx_xxxxx__xx_x______x(line[end.__x__x___xxx_x_____xxx_ - 1])))
                    break;

                end = ____xxx_x___x____x_x__._xx____x_x____x_xx_xxx_x(end, -1, true);
            }

            if (end <= start)
                return _xx_x_xxx___x____xxx_xx;

            // After trimming, the start is snapped one way and the end the other way.
            start = ____xxx_x___x____x_x__.__x__x__x_x__xxxx_x__(start, _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____, false, false, false, false);
            end = ____xxx_x___x____x_x__.__x__x__x_x__xxxx_x__(end, _____x__xx__x_xx_____xx_.__x__xxx_xx_xx__x___xx_, false, false, false, false);

            var range = new Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_();
            range._xxxxx_xxx__xx_x__x__ = caretAtStart ? start : end;
            // Without keepRange, both range ends are set to one point: end when the caret was at
            // the start, otherwise start.
            if (keepRange)
            {
                range._xxxx_x_x_x__xx_____xx = start;
                range.__xx_____xx_x_xxx_xxx__x = end;
            }
            else
            {
                range._xxxx_x_x_x__xx_____xx = range.__xx_____xx_x_xxx_xxx__x = caretAtStart ? end : start;
            }

            return new Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_(range);
        }

        /// <summary>
        /// Asks the sheet for a trimmed copy of the current selection. An equal result means
        /// nothing was trimmed, so nothing is applied. Otherwise __x_xxx_x_xx_xx____xx_x_ is called
        /// before the new selection is set on _xxx____xx_x_xx__xxxxx, and then a flag is set.
        /// </summary>
        void _x_xxxxx_xx__x__xx__xxx(bool __x_x_xxx_x____x_xxxx_x_, bool __xx_x_x____xxxxxx_xx_x)
        {
            var selection = ____xxx_x___x____x_x__.___x_x_x___xxxx__x__xx_x(_xxx_xxxx_xx__x_x__x_xx_, __x_x_xxx_x____x_xxxx_x_, __xx_x_x____xxxxxx_xx_x);
            if (selection == _xxx_xxxx_xx__x_x__x_xx_)
                return;

            __x_xxx_x_xx_xx____xx_x_();
            _xxx____xx_x_xx__xxxxx.__xx_x__xx_xx__xx__x_x__(selection);
            _x__x_xxxx_xx___xx_x_xx(false, true);
            __xx_xx_xx_x_x_x__xxx__._x_xx_x_x_xx__x_xxxx_x = true;
        }

        /// <summary>
        /// Builds the selection of the word at the caret. The out value is null when no selection
        /// should be made.
        /// </summary>
        void _xxxx_xx_____x_x__x____(
            Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ ___xxx_xxx_xxxx___x_xx_x,
            bool _____x_xx_x____xx_xxx,
            bool _xx_xxx_x_xx__xx_xxxx__x,
            out Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ _x_xxx_x_x___xxxx__x_xxx)
        {
            _x_xxx_x_x___xxxx__x_xxx = null;

            // With this property set on the input, a message is posted with code 3668 and no
            // selection is made.
            if (___xxx_xxx_xxxx___x_xx_x._xxx__x_xx__x__x__x_)
            {
                _xx____xx__xx__x_x___xxx._xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("e_F\\-7:<2\u0004J\u0005\u0017_õèøþÁÝ\u0090ÖÚ¯\u00AD°¿\u008F\u009CÏ\u0082\u0098}x3mIACS\u001D%k!<\u000C\u0002\r\u0001\u0015ìä±ùóÔÈÕß»éµ¯·\u0096\u0098\u0080Ô\"@wyqWE]]o", ""), Array.Empty<object>()), 3668);
                return;
            }

            var caret = ___xxx_xxx_xxxx___x_xx_x._x_x_xx___xxx__x__xx__x;
            string line = ____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(caret.__x_x_xxx_x_xxxxx__x_xx);

            // Returns with no selection when the caret is between two characters that pass the
            // first character test, or between a line edge and one that passes. It also returns
            // between two '|' characters.
            if (_____x_xx_x____xx_xxx)
            {
                bool spaceBefore = caret.__x__x___xxx_x_____xxx_ == 0 || WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._x_____xx_x__xx__x___x_(line[caret.__x__x___xxx_x_____xxx_ - 1]);
                bool spaceAfter = caret.__x__x___xxx_x_____xxx_ == line.Length || WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._x_____xx_x__xx__x___x_(line[caret.__x__x___xxx_x_____xxx_]);
                if (spaceBefore && spaceAfter)
                    return;

                bool barBefore = caret.__x__x___xxx_x_____xxx_ > 0 && line[caret.__x__x___xxx_x_____xxx_ - 1] == '|';
                bool barAfter = caret.__x__x___xxx_x_____xxx_ < line.Length && line[caret.__x__x___xxx_x_____xxx_] == '|';
                if (barBefore && barAfter)
                    return;
            }

            // before and after are one step left and right of the caret, each snapped outward. At
            // column 0 there is no left step, so before stays at the caret.
            var before = caret.__x__x___xxx_x_____xxx_ == 0 ? caret : __x__x___xxx__x_x_xxxxx(caret, -1, true);
            var after = __x__x___xxx__x_x_xxxxx(caret, 1, true);
            before = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(before, _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____, _xx__xx_x_x__xx_x____, false, false, false);
            after = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(after, _____x__xx__x_xx_____xx_.__x__xxx_xx_xx__x___xx_, _xx__xx_x_x__xx_x____, false, false, false);

            // Stepping back in from before and from after, with snapping, shows whether the caret
            // sits on a word boundary on either side.
            var nextFromBefore = __x__x___xxx__x_x_xxxxx(before, 1, true);
            nextFromBefore = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(nextFromBefore, _____x__xx__x_xx_____xx_.__x__xxx_xx_xx__x___xx_, _xx__xx_x_x__xx_x____, false, false, false);
            var previousFromAfter = __x__x___xxx__x_x_xxxxx(after, -1, true);
            previousFromAfter = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(previousFromAfter, _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____, _xx__xx_x_x__xx_x____, false, false, false);

            var range = new Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_();
            bool noSelection = false;

            // The caret is at a boundary on both sides, so the cells next to it are tested with
            // the third snap mode to choose a side.
            if (caret == previousFromAfter && caret == nextFromBefore)
            {
                var left = Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(caret, -1);
                var right = Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(caret, 1);
                bool boundaryLeft = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(left, _____x__xx__x_xx_____xx_._x_x_x_x___x_x_xx____x, _xx__xx_x_x__xx_x____, false, false, false) != left;
                bool boundaryRight = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(right, _____x__xx__x_xx_____xx_._x_x_x_x___x_x_xx____x, _xx__xx_x_x__xx_x____, false, false, false) != right;

                // Both sides moving under the snap means neither side gives a word, so no
                // selection is produced.
                if (boundaryLeft && boundaryRight)
                {
                    noSelection = true;
                }
                else if (boundaryLeft)
                {
                    range._xxxx_x_x_x__xx_____xx = caret;
                    range.__xx_____xx_x_xxx_xxx__x = after;
                    range._xxxxx_xxx__xx_x__x__ = caret;
                }
                else if (boundaryRight)
                {
                    range._xxxx_x_x_x__xx_____xx = before;
                    range.__xx_____xx_x_xxx_xxx__x = caret;
                    range._xxxxx_xxx__xx_x__x__ = before;
                }
                else if (caret.__x__x___xxx_x_____xxx_ > 0 && WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x.__x__xxx_x_xx____xxxx__(line[caret.__x__x___xxx_x_____xxx_ - 1]))
                {
                    range._xxxx_x_x_x__xx_____xx = before;
                    range.__xx_____xx_x_xxx_xxx__x = caret;
                    range._xxxxx_xxx__xx_x__x__ = before;
                }
                else
                {
                    range._xxxx_x_x_x__xx_____xx = caret;
                    range.__xx_____xx_x_xxx_xxx__x = after;
                    range._xxxxx_xxx__xx_x__x__ = caret;
                }
            }
            else if (caret == nextFromBefore)
            {
                range._xxxx_x_x_x__xx_____xx = before;
                range.__xx_____xx_x_xxx_xxx__x = caret;
                range._xxxxx_xxx__xx_x__x__ = before;
            }
            else if (caret == previousFromAfter)
            {
                range._xxxx_x_x_x__xx_____xx = caret;
                range.__xx_____xx_x_xxx_xxx__x = after;
                range._xxxxx_xxx__xx_x__x__ = caret;
            }
            else
            {
                // The caret is inside a word, so both snapped ends are used. In every branch the
                // caret field is set to the range start.
                range._xxxx_x_x_x__xx_____xx = before;
                range.__xx_____xx_x_xxx_xxx__x = after;
                range._xxxxx_xxx__xx_x__x__ = before;
            }

            if (!noSelection)
                _x_xxx_x_x___xxxx__x_xxx = new Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_(range);
        }

        /// <summary>
        /// Selects the word at the caret and applies it, passing the negated second flag on to
        /// __x_xxxxxxxxxxxx__x_x_x_.
        /// </summary>
        public void _xxx__xxx_x_x___x_x__(bool ____xx____x__xxx_xx__x_x, bool _x__xx_xxxx____x_x___)
        {
            _xxxx_xx_____x_x__x____(_xxx_xxxx_xx__x_x__x_xx_, ____xx____x__xxx_xx__x_x, _x__xx_xxxx____x_x___, out Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ _x___x__xx_x_x_x_____x);

            /* alter the selection */
            if (_x___x__xx_x_x_x_____x != (Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_)null)
            {
                // The selection is applied and the flag set only when a word was found. A null
                // result leaves the current selection as it was.
                __x_xxxxxxxxxxxx__x_x_x_(_x___x__xx_x_x_x_____x, !_x__xx_xxxx____x_x___);
                __xx_xx_xx_x_x_x__xxx__._x_xx_x_x_xx__x_xxxx_x = true;
            }
        }
    }
}
