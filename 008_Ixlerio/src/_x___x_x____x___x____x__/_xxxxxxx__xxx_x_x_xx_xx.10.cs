/*
 * Handles part of the sheet's focus (selection) handling: switching back to a saved focus, working
 * out which screen areas must be redrawn, and animating the rectangle that marks the focus.
 * _x__x_xxxx_xx___xx_x_xx takes a saved entry, checks and logs the ranges, then calls
 * __x__x_xx___x__x_x__xx__ to retarget the focus rectangle and _xxxxx_xxx_x_xx____x_x to
 * invalidate the old and new areas. Each redraw request goes through _xxxxxx_xxx_xxxx___x___x with
 * an SKRect. Several DateTime fields hold animation start and end times, and the three properties
 * at the end read them.
 */
using System;
using System.Collections.Generic;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using WelreLio.___x_xxx_x__x_x_____xxx;
using SkiaSharp;

namespace Ixlerio._x___x_x____x___x____x__
{
    /// <summary>
    /// Provides sheet functionality for Ixlerio.
    /// </summary>
    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, System.IDisposable
    {
        /// <summary>
        /// Paints highlight rectangles at the focus start and end, then invalidates only the lines
        /// that changed between previousFocus and the current focus; skipRedraw stops after the
        /// highlight and flag steps, before any invalidation.
        /// </summary>
        internal void _xxxxx_xxx_x_xx____x_x(_x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ previousFocus, bool skipRedraw)
        {
            __xxxxx_xx_xx_xxxx______();
            // Highlights are drawn only when the mode value on _x_x_____xx__xx_x____x_x is not the
            // enum default.
            if (_x_x_____xx__xx_x____x_x.___xx_x________xx____x_ != default(__xxxx____x_____xx_xxxx))
            {
                ___xx_xx_xx___xx____xx._x__xx_x_xxxxx_xx_xx();
                var highlight = true;
                if (_xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_)
                {
                    // Looks up the container at the focus start; when its string property is
                    // empty, the lookup moves one level out through _xx___x_x____xx__xxxx__ before
                    // the match test.
                    var container = _x_x___x___xx_xxx_x_xxxx(_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
                    if (container != null && container.____xx_xxx_xx_x__x_xx_x_ == "")
                    {
                        container = container._xx___x_x____xx__xxxx__;
                    }
                    // No highlight is drawn when the container has its flag set and spans exactly
                    // the focus start and end.
                    if (container != null && container._x______x______xxx_x__xx && container._x___x_x_x__x_______ == _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x && container.___xx_xx_x_xxx__x_xx__x == _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____)
                    {
                        highlight = false;
                    }
                    if (highlight)
                    {
                        // One rectangle is built for the start position and one for the end; the
                        // second call below uses a different marker kind for the end rectangle.
                        var rect = _xxxx___x__x__xx_xx._x_xxxx_x__x_xx_x_xx_xxx(_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
                        var rect2 = _xxxx___x__x__xx_xx._x_xxxx_x__x_xx_x_xx_xxx(_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____);
                        if (_x_x_____xx__xx_x____x_x.___xx_x________xx____x_ == __xxxx____x_____xx_xxxx._x______x_xx___xx_______)
                        {
                            ___xx_xx_xx___xx____xx.__xxx__x_xx_x_x_x__x___x(rect, _x_xxxxx_x__xx___xx_._x__________x_xx___xx_x.___xxx_xx_xxxxxxx____x_x, _x_x_____xx__xx_x____x_x.___xx_x________xx____x_);
                        }
                        else
                        {
                            ___xx_xx_xx___xx____xx.__xxx__x_xx_x_x_x__x___x(rect, _x_xxxxx_x__xx___xx_._x__________x_xx___xx_x.___xxx_xx_xxxxxxx____x_x, _x_x_____xx__xx_x____x_x.___xx_x________xx____x_);
                        }
                        ___xx_xx_xx___xx____xx.__xxx__x_xx_x_x_x__x___x(rect2, _x_xxxxx_x__xx___xx_._x__________x_xx___xx_x._x___x___x__x_x__xx__, _x_x_____xx__xx_x____x_x.___xx_x________xx____x_);
                    }
                }
            }
            // Stores the negation of __xxxxx__x_x__x__xx_ on the current state, but only when the
            // flag on ____xxx_x___x____x_x__ is set.
            if (____xxx_x___x____x_x__.__xxxxxx____x___x____x_)
            {
                __x_____xxx_x__xxx_x_xx_ = !_xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_;
            }
            // With no line layout object there are no line positions to measure, so nothing is
            // invalidated.
            if (skipRedraw || _xxx___xx_xx_x_x_xxxxxxx == null)
            {
                return;
            }
            // The line-based path runs only when both the old and the new focus have their flags
            // set and neither range passes the _xxx_x_x_xx__xx__xxx____ check; any other case
            // falls to the broader invalidation in the else branch.
            if (!(_x__x__xx_x_x_x_xxxx____._xxx_x_x_xx__xx__xxx____(previousFocus._x_x_xx___xxx__x__xx__x, previousFocus._xx_x_x_x_xxx____xx_____) || _x__x__xx_x_x_x_xxxx____._xxx_x_x_xx__xx__xxx____(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x, _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____)) && _xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_ && previousFocus._xxx__x_xx__x__x__x_)
            {
                Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx previousStart = previousFocus._x_x_xx___xxx__x__xx__x;
                Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx previousEnd = previousFocus._xx_x_x_x_xxx____xx_____;
                Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx currentStart = _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_;
                Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx currentEnd = _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____;
                if (previousStart != currentStart)
                {
                    int firstLine;
                    int lastLine;
                    if (previousStart < currentStart)
                    {
                        firstLine = previousStart.__x_x_xxx_x_xxxxx__x_xx;
                        lastLine = currentStart.__x_x_xxx_x_xxxxx__x_xx;
                    }
                    else
                    {
                        firstLine = currentStart.__x_x_xxx_x_xxxxx__x_xx;
                        lastLine = previousStart.__x_x_xxx_x_xxxxx__x_xx;
                    }
                    // The band begins at the left offset, is _xxx______x_xxxx___xx_x wide, and
                    // runs from the top of the first line to the bottom of the last line plus an
                    // extra height, with both edges moved by the same vertical offset.
                    _xxxxxx_xxx_xxxx___x___x(new SkiaSharp.SKRect(_x_____xxxxxxx_xx_x_x, _xxx___xx_xx_x_x_xxxxxxx.____xxxx_x_xxxxxx_x_x_x_(firstLine) + _xx_x___x_xx__xx_x_xxx__, _xxx______x_xxxx___xx_x + _x_____xxxxxxx_xx_x_x, _xxx___xx_xx_x_x_xxxxxxx._x_x_xx_x_xxx_x____xx__(lastLine) + _x___x__xxx___x_xxx_x__x + _xx_x___x_xx__xx_x_xxx__));
                }
                // An unchanged end needs no second band, so the method returns here.
                if (previousEnd == currentEnd)
                {
                    return;
                }
                int firstEndLine;
                int lastEndLine;
                if (previousEnd < currentEnd)
                {
                    firstEndLine = previousEnd.__x_x_xxx_x_xxxxx__x_xx;
                    lastEndLine = currentEnd.__x_x_xxx_x_xxxxx__x_xx;
                }
                else
                {
                    firstEndLine = currentEnd.__x_x_xxx_x_xxxxx__x_xx;
                    lastEndLine = previousEnd.__x_x_xxx_x_xxxxx__x_xx;
                }
                _xxxxxx_xxx_xxxx___x___x(new SkiaSharp.SKRect(_x_____xxxxxxx_xx_x_x, _xxx___xx_xx_x_x_xxxxxxx.____xxxx_x_xxxxxx_x_x_x_(firstEndLine) + _xx_x___x_xx__xx_x_xxx__, _xxx______x_xxxx___xx_x + _x_____xxxxxxx_xx_x_x, _xxx___xx_xx_x_x_xxxxxxx._x_x_xx_x_xxx_x____xx__(lastEndLine) + _x___x__xxx___x_xxx_x__x + _xx_x___x_xx__xx_x_xxx__));
            }
            else
            {
                // The current focus is invalidated as a full line band when its flag is set, or
                // else as the rectangle of its single position.
                if (_xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_)
                {
                    _xxxxxx_xxx_xxxx___x___x(new SkiaSharp.SKRect(_x_____xxxxxxx_xx_x_x, _xxx___xx_xx_x_x_xxxxxxx.____xxxx_x_xxxxxx_x_x_x_(_xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_.__x_x_xxx_x_xxxxx__x_xx) + _xx_x___x_xx__xx_x_xxx__, _xxx______x_xxxx___xx_x + _x_____xxxxxxx_xx_x_x, _xxx___xx_xx_x_x_xxxxxxx._x_x_xx_x_xxx_x____xx__(_xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____.__x_x_xxx_x_xxxxx__x_xx) + _x___x__xxx___x_xxx_x__x + _xx_x___x_xx__xx_x_xxx__));
                }
                else
                {
                    _xxxxxx_xxx_xxxx___x___x(_x___xxxx__x__xx_xxx___(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx));
                }
                // The previous focus is invalidated the same way: its single rectangle when its
                // flag is clear, or else the band from its start line to its end line.
                if (!previousFocus._xxx__x_xx__x__x__x_)
                {
                    _xxxxxx_xxx_xxxx___x___x(_x___xxxx__x__xx_xxx___(previousFocus._xxx__x_xx__xx______x_x));
                    return;
                }
                _xxxxxx_xxx_xxxx___x___x(new SkiaSharp.SKRect(_x_____xxxxxxx_xx_x_x, _xxx___xx_xx_x_x_xxxxxxx.____xxxx_x_xxxxxx_x_x_x_(previousFocus._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx) + _xx_x___x_xx__xx_x_xxx__, _xxx______x_xxxx___xx_x + _x_____xxxxxxx_xx_x_x, _xxx___xx_xx_x_x_xxxxxxx._x_x_xx_x_xxx_x____xx__(previousFocus._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx) + _x___x__xxx___x_xxx_x__x + _xx_x___x_xx__xx_x_xxx__));
            }
        }
        /// <summary>
        /// Takes the saved focus entry and, if it differs from the current focus, runs the checks,
        /// retargets the focus rectangle and redraws; returns true only then. The entry is removed
        /// before the comparison, so it is consumed even when false is returned.
        /// </summary>
        private bool _x__x_xxxx_xx___xx_x_xx(bool force = false, bool updateState = true)
        {
            _xxxxxxx__xxx_x_x_xx_xx.__x__xx_xx_x__xxx_xx_xxx entry = __x__xxxxx_x_x_xx_xx__xx.Pop();
            _x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ previousFocus = entry._x__x_x__x____x__x____xx;
            bool previousFlag = entry.__________x_xxxxx_xx___;

            // If it is a new focus mode.
            if (_xxx_xxxx_xx__x_x__x_xx_ != previousFocus)
            {
                // With updateState false the checks and logging are skipped, but the focus
                // rectangle and redraw steps below still run.
                if (updateState)
                {
                    // When the current range passes the check, the previous range is checked too;
                    // if it fails, the current state is adjusted against the field that contains
                    // the previous start.
                    if (____xxx_x___x____x_x__._xxx_xxx_x__xxxxxx(_xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_, _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____, true, true))
                    {
                        if (____xxx_x___x____x_x__._xxx_xxx_x__xxxxxx(previousFocus._x_x_xx___xxx__x__xx__x, previousFocus._xx_x_x_x_xxx____xx_____, true, true))
                        {
                            _xx____xx__xx__x_x___xxx.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("", "N`¦\u0007ïDß"), Array.Empty<object>()), 5604);
                        }
                        else
                        {
                            List<Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x> fields = ____xxx_x___x____x_x__._x_xx___xx_x__x___x___x();
                            int index = Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x._xx_x___x_x___x_______xx(previousFocus._x_x_xx___xxx__x__xx__x, fields);
                            // An index of -1 means no field contains the previous start; this
                            // throws with that position in the message instead of indexing the
                            // list.
                            if (index == -1)
                            {
                                fields = ____xxx_x___x____x_x__._x_xx___xx_x__x___x___x();
                                index = Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x._xx_x___x_x___x_______xx(previousFocus._x_x_xx___xxx__x__xx__x, fields);
                                throw new Exception(_x_x_x__x_xx_x___xx_x_x_("", "") + string.Format("{0}", previousFocus._x_x_xx___xxx__x__xx__x));
                            }
                            Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x field = fields[index];
                            // Three values on the current state are each passed through the found
                            // field's method and stored back, and the state is then logged.
                            _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx = field.___xxxx_x____________(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx);
                            _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x = field.___xxxx_x____________(_xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x);
                            _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = field.___xxxx_x____________(_xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__);
                            _xx____xx__xx__x_x___xxx._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("îÉÃÎá«º¤®\u008B\u0099Ò\u0090o(myhJOA\u0019", "\u0002ù¾ê\u001F>") + string.Format("{0}", (object)_xxx____xx_x_xx__xxxxx), Array.Empty<object>()), 5618);
                        }
                    }
                    if (____xxx_x___x____x_x__._xxx_xxx_x__xxxxxx(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x, _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____, true, true))
                    {
                        _xx____xx__xx__x_x___xxx.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("", "") + string.Format("{0}", (object)_xxx_xxxx_xx__x_x__x_xx_), Array.Empty<object>()), 5623);
                    }
                }
                // force is passed as the instant argument, so a forced change jumps the focus
                // rectangle without animating it; growing is never allowed on this path.
                __x__x_xx___x__x_x__xx__(_xxx_xxxx_xx__x_x__x_xx_, force, false);
                // The flag from the entry is passed as skipRedraw, so an entry saved with it set
                // restores the focus without invalidating the screen.
                _xxxxx_xxx_x_xx____x_x(previousFocus, previousFlag);
                _xxxx___x__x__xx_xx.___xxx_x___xxxx__xxxx__x(this, previousFocus, previousFlag);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Passes text, the current focus and the optional flag to ____xxx_x___x____x_x__.
        /// </summary>
        private void _x__xx_x__xx__xxxxx_xx_(string text, bool flag = false)
        {
            ____xxx_x___x____x_x__.__x_xxx_xxxxxxxx_x____xx(_xxx_xxxx_xx__x_x__x_xx_, text, flag);
        }
        /// <summary>
        /// Passes text with the current focus to ____xxx_x___x____x_x__.
        /// </summary>
        private void _xxxxxx__x__x__x____xx_(string text)
        {
            ____xxx_x___x____x_x__.____x_____xxxx__x__xx_x_(_xxx_xxxx_xx__x_x__x_xx_, text);
        }
        /// <summary>
        /// Sets a tracked value either at once or as a timed change from the value it has now.
        /// </summary>
        private void ____xx__xxxx_xx_x__xx_x(float value, bool animate)
        {
            // Without animation the current, start and target values are all set to value and both
            // times to now, so nothing is left to interpolate; the rectangle is then rebuilt and
            // invalidated.
            if (!animate)
            {
                ___x_x_x__xx__x_x__xxxx_ = _xxx_x_x__xxx____xx_x_ = _x___x_x_xx______x____ = value;
                __x__xxxx_xx_x_xx_x__ = __x_xxxx___x__xxxx____ = System.DateTime.UtcNow;
                __xxx___xx_x_xxx_xx__x_ = __x__xxxxxx__x_x_x__x();
                _xxxxxx_xxx_xxxx___x___x(__xxx___xx_x_xxx_xx__x_);
                return;
            }
            // The animation starts from whatever value is current, so a change that interrupts a
            // running one carries on from its present point.
            _x___x_x_xx______x____ = ___x_x_x__xx__x_x__xxxx_;
            _xxx_x_x__xxx____xx_x_ = value;
            // The end time is the start time plus the configured duration taken from
            // _xx_____x_x__x_x_xxx___x.
            var duration = TimeSpan.FromMilliseconds(_xx_____x_x__x_x_xxx___x._xxx___x__x_x_x_xx_xx_x_);
            __x__xxxx_xx_x_xx_x__ = System.DateTime.UtcNow;
            __x_xxxx___x__xxxx____ = __x__xxxx_xx_x_xx_x__.Add(duration);
        }
        /// <summary>
        /// Builds the rectangle from ____x__x_x____x___xx_xx_, stores it in __xxx___xx_x_xxx_xx__x_
        /// and returns it.
        /// </summary>
        private SkiaSharp.SKRect __x__xxxxxx__x_x_x__x()
        {
            __xxx___xx_x_xxx_xx__x_ = ____x__x_x____x___xx_xx_._xx__x_x_x_x_x_xx__x__();
            // Taking the same amount from Top and Bottom moves the rectangle up without changing
            // its height.
            __xxx___xx_x_xxx_xx__x_.Top -= __x__xxx_xxxxxxxx____x_;
            __xxx___xx_x_xxx_xx__x_.Bottom -= __x__xxx_xxxxxxxx____x_;

            // Grows the rectangle by the margin on both sides. Example: top 100, bottom 120, shift
            // 30, margin 4 gives top 66 and bottom 94.
            __xxx___xx_x_xxx_xx__x_.Top -= _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x;
            __xxx___xx_x_xxx_xx__x_.Bottom += _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x;
            return __xxx___xx_x_xxx_xx__x_;
        }
        /// <summary>
        /// Redraws only where the two rectangles differ: the parts of newRect outside oldRect and
        /// the parts of oldRect outside newRect; their overlap is not invalidated.
        /// </summary>
        private void _____x_xx_xxx__x_xxxx__(SkiaSharp.SKRect oldRect, SkiaSharp.SKRect newRect)
        {
            List<SkiaSharp.SKRect> removedParts = RectOperations.Subtract(oldRect, newRect);
            List<SkiaSharp.SKRect> addedParts = RectOperations.Subtract(newRect, oldRect);
            // Convert the subtraction outputs to a single list.
            addedParts.AddRange(removedParts);
            // Each piece is invalidated on its own, so the area between two separate pieces is not
            // redrawn.
            foreach (SkiaSharp.SKRect part in addedParts)
            {
                _xxxxxx_xxx_xxxx___x___x(part);
            }
        }
        /// <summary>
        /// Moves the focus rectangle to the one for focus, animating only when the target rectangle
        /// field is not empty, instant is false, the setting is on, and the move is shorter than
        /// the configured limit; otherwise it jumps.
        /// </summary>
        private void __x__x_xx___x__x_x__xx__(_x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ focus, bool instant, bool allowGrow)
        {
            var animating = false;
            if (!_xx__xx_x________xxxxx_.IsEmpty && !instant && _x_x_____xx__xx_x____x_x.__x______xxxx_x__x__x__)
            {
                // Compares the end of the last animation with the target rectangle field;
                // wasMoving feeds the flag set below.
                var wasMoving = _xxxx_xx_x___x_x__xx_xx != _xx__xx_x________xxxxx_;
                __x_xx_x_x______x___x___ = _xxxx_xx_x___x_x__xx_xx;
                // The new animation starts where the last one was heading.
                _xxxx_xx_x___x_x__xx_xx = ______x_x__x____xxx_xx(focus);
                if (__x_xx_x_x______x___x___ != _xxxx_xx_x___x_x__xx_xx)
                {
                    var distance = RectOperations.___x_xx_____x__xxx_x___x(__x_xx_x_x______x___x___, _xxxx_xx_x___x_x__xx_xx);
                    // A move at or above the limit gets no animation; it restarts the focus
                    // indication instead and then jumps in the block below.
                    if (distance < _xx_____x_x__x_x_xxx___x._x___x__xx_x___xxx_x_)
                    {
                        TimeSpan duration;
                        // Duration is picked by distance in three steps: above the upper limit it
                        // is the long value, above the lower limit the middle value, otherwise the
                        // short one.
                        if (distance > _xx_____x_x__x_x_xxx___x._x_x_xxx_xx__xxx____xx_)
                        {
                            duration = TimeSpan.FromMilliseconds(_xx_____x_x__x_x_xxx___x._xx_x_xxx_x_xx_xx___xx_x);
                        }
                        else
                        {
                            if (distance > _xx_____x_x__x_x_xxx___x.____xxx__xx_x_xx__x__x)
                            {
                                duration = TimeSpan.FromMilliseconds(_xx_____x_x__x_x_xxx___x._xx___xx__xx_x___x_xx_x_);
                            }
                            else
                            {
                                duration = TimeSpan.FromMilliseconds(_xx_____x_x__x_x_xxx___x._xxxx_xx_x_xxxxxx___x__);
                            }
                        }
                        _xx_xx__xx__xxx_xxxxx_x = System.DateTime.UtcNow;
                        _xxxxx__xx_xx___x_x_x_x_ = _xx_xx__xx__xxx_xxxxx_x.Add(duration);
                        // This flag is set only when its setting is on, the move is longer than
                        // its own limit, and wasMoving was false.
                        _xxx____xx_x_x___xx___x = _x_x_____xx__xx_x____x_x._____x___x__x_x__x_xxx_x && distance > _xx_____x_x__x_x_xxx___x._xx___xxx_xxxx__x__xx_x && !wasMoving;
                        // Growing applies only when allowed, the new rectangle's right edge is
                        // further right, and the old vertical middle lies inside the new
                        // rectangle's height.
                        _x_x___x_xx__xx_x__x_xx_ = allowGrow && __x_xx_x_x______x___x___.Right < _xxxx_xx_x___x_x__xx_xx.Right && __x_xx_x_x______x___x___.MidY > _xxxx_xx_x___x_x__xx_xx.Top && __x_xx_x_x______x___x___.MidY < _xxxx_xx_x___x_x__xx_xx.Bottom;
                        ____xx_____xxx_xx_x_xx_x = 0f;
                        ___x__xxx___x__xxxx__ = 0f;
                        // Only one of the two speed values is set, chosen by the RectOperations
                        // result against 1.5. Example: a left edge moving from 40 to 240 gives 200
                        // / 100 = 2 in the first case; otherwise the top-edge change is divided by
                        // 30.
                        if (RectOperations._xx__x___x_xxx__xxxx_(__x_xx_x_x______x___x___, _xxxx_xx_x___x_x__xx_xx) < 1.5)
                        {
                            ____xx_____xxx_xx_x_xx_x = System.Math.Abs(__x_xx_x_x______x___x___.Left - _xxxx_xx_x___x_x__xx_xx.Left) / 100f;
                        }
                        else
                        {
                            ___x__xxx___x__xxxx__ = System.Math.Abs(__x_xx_x_x______x___x___.Top - _xxxx_xx_x___x_x__xx_xx.Top) / 30f;
                        }

                        animating = true;
                    }
                    else
                    {
                        __xx_x________xxx_xx_x();
                    }
                }
            }
            // Jumping sets start, end and target to the same rectangle and both times to now, so
            // no animation remains.
            if (!animating)
            {
                __x_xx_x_x______x___x___ = _xxxx_xx_x___x_x__xx_xx = _xx__xx_x________xxxxx_ = ______x_x__x____xxx_xx(focus);
                _xx_xx__xx__xxx_xxxxx_x = _xxxxx__xx_xx___x_x_x_x_ = System.DateTime.UtcNow;
            }

        }
        /// <summary>
        /// Jumps with animation to an indexed field.
        /// </summary>
        /// <param name="fieldIndex">Mini index of the field.</param>
        public void ___xxxx___x_xxxxxxx_xxx(int fieldIndex)
        {
            // Only if animations are on.
            if (_xx____x_x__x_x____x__)
            {
                // Stop animation.
                _xxxxxx_xxx_xxxx___x___x(__xxxx____x_x___xx__xx_x(_x_x__xx_____________xxx));
            }
            // Records the field index and start time; _xx____x_x__x_x____x__ measures from this
            // time, which is why any running animation for the old index is invalidated first.
            _x_x__xx_____________xxx = fieldIndex;
            _xxx__xx_x__x_x__xxx_x_ = System.DateTime.UtcNow;
            // With MinValue, the time since this field is far above the threshold, so
            // __x__x_xxxxx_____xx_x__ returns true until the field is set again.
            ____x___xxx_x_xx____ = System.DateTime.MinValue;
        }
        /// <summary>
        /// Starts the focus indication from the current moment.
        /// </summary>
        public void __xx_x________xxx_xx_x()
        {
            // _x____xx__xx_xx_xx__xx_ measures from this time.
            _x___x_____x__xxxx_xxx__ = System.DateTime.UtcNow;
        }
        /// <summary>
        /// Returns the rectangle for the focus's first position, or one covering both positions
        /// when they differ.
        /// </summary>
        private SkiaSharp.SKRect ______x_x__x____xxx_xx(_x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ focus)
        {
            // Get first rectangle.
            SkiaSharp.SKRect rect = _x___xxxx__x__xx_xxx___(focus._xxx__x_xx__xx______x_x);
            // Identical positions share one rectangle, so no second lookup or merge is done.
            if (focus._xxx__x_xx__xx______x_x == focus._x_x_x________xxxx_xx_x_)
            {
                // Return.
                return rect;
            }
            // Get second rectangle.
            SkiaSharp.SKRect rect2 = _x___xxxx__x__xx_xxx___(focus._x_x_x________xxxx_xx_x_);
            // Try to get a merged rectangle of them.
            if (rect.MidY > rect2.Top && rect.MidY < rect2.Bottom)
            {
                // A vertical middle of the first rectangle inside the second's height means both
                // sit on one line, so they are merged; otherwise the result has the first
                // rectangle's width, is centred at half of _xxx______x_xxxx___xx_x, and runs from
                // the first top to the second bottom. Example: width 800 and rectangle width 10
                // give left 395 and right 405.
                return RectOperations._xxxxxxxxxx_x_xxxx__xx_(rect, rect2);
            }
            else
            {
                // Return a full by height rectangle (so the next one works correctly).
                return new SkiaSharp.SKRect(_xxx______x_xxxx___xx_x / 2 - rect.Width / 2f, rect.Top, _xxx______x_xxxx___xx_x / 2 + rect.Width / 2f, rect2.Bottom);
            }
        }
        private bool _x____xx__xx_xx_xx__xx_
        {
            // If is focused.
            get
            {
                // Stays true for 10% longer than the configured indication duration after
                // __xx_x________xxx_xx_x; for 200 ms that is 220 ms.
                return (System.DateTime.UtcNow - _x___x_____x__xxxx_xxx__).TotalMilliseconds < _xx_____x_x__x_x_xxx___x._x___xx____xx_x_x_x_xxx_ * 1.1f;
            }
        }
        private bool _xx____x_x__x_x____x__
        {
            // If is animating.
            get
            {
                // True until 1.1 times the animation duration has passed since the last
                // ___xxxx___x_xxxxxxx_xxx call.
                return (System.DateTime.UtcNow - _xxx__xx_x__x_x__xxx_x_).TotalMilliseconds < _xx_____x_x__x_x_xxx___x._xx_xx_____xx__x_xx_xxxx * 1.1f;
            }
        }
        private bool __x__x_xxxxx_____xx_x__
        {
            // If is paused.
            get
            {
                // True once the time since ____x___xxx_x_xx____ is greater than the threshold; a
                // time equal to the threshold still counts as false.
                return (System.DateTime.UtcNow - ____x___xxx_x_xx____).TotalMilliseconds > _xx_____x_x__x_x_xxx___x.__xx__xx__x______xx__x;
            }
        }
    }
}
