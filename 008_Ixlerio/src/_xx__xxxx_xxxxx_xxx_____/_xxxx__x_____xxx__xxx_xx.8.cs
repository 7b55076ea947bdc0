/*
 * Handles pointer input for a text sheet: a press at (x, y) is routed to a link, a button-1 menu
 * path, an interactive element, a press inside an existing selection, or a new text selection.
 * Press-time state (origin point, modifier flags, a selection snapshot and the
 * ___x_xx_xxx__xx_xxx__xxx flag) is stored in fields that __x___xx_x___xxx__x_xxx_ later reads to
 * end the gesture. _x_x_x_x_____x__xx_x__x_ ends a pending move: it either does nothing, hands the
 * range to the host, or copies the range's text to _xxxx__x_x______x_x_x_x_ and, depending on a
 * setting or on both ends sharing a block, deletes the source. __xx__xx__x_x__x_x__xx_ separately
 * stores an image together with its bounds and a start and end time.
 */
using System;
using SkiaSharp;
using WelreLio;
using static WelreLio._____xx_x_x__x__xxxx____x._xx__x__x____x__xx____.__xx_x_xxxx__x__xx_x____;
using WelreLio._xx_x__x__x_x__x_x_xx;
using static Ixlerio._xx__xxxxx_x___x___xx._xxxx_x______xx_xxxxx.__x_xx_x___x_xx____;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using System.Collections.Concurrent;
using WelreLio._xxx_x_____x_xx_x;
using Ixlerio._x__xx__xx__x_x___xx_x_x;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Takes ownership of image and records a timed span: start is now, end is now plus
        /// seconds, so seconds of 0.5 puts the end 500 ms after the start; sourceBounds fills two
        /// fields, and only targetBounds is kept on its own.
        /// </summary>
        public void __xx__xx__x_x__x_x__xx_(SKImage image, SKRect sourceBounds, SKRect targetBounds, float seconds)
        {
            // The previous image is disposed only when it is a different object, so passing the
            // image already held does not dispose it.
            if (__x_xxx_xx_xxx___x__x__x != null && __x_xxx_xx_xxx___x__x__x != image)
            {
                __x_xxx_xx_xxx___x__x__x.Dispose();
            }

            __x_xxx_xx_xxx___x__x__x = image;
            _x_xx___x_xx__xxx__ = DateTime.UtcNow;
            _x__________x_x________x = DateTime.UtcNow + TimeSpan.FromSeconds(seconds);

            __x__xx___x__xx_xxxx__x = sourceBounds;
            _xx_x_x__xxxx___x = sourceBounds;
            ____x_xxxxx__xxxxxxxxx = targetBounds;
        }

        /// <summary>
        /// Steps are checked in a fixed order and the first match returns: link, button 1, hit
        /// element, passive exit, press inside the selection, special hit text, and finally
        /// StartTextSelection; handled is true only on the paths that set it.
        /// </summary>
        public void __xxx_x____xxxx__xxx_(float x, float y, int clickCount, int button, bool isShift, bool isControl, bool isAlt, bool isCommand, bool isPassive, SKPoint screenPoint, out bool handled)
        {
            // Links are followed only on active presses that fall inside the
            // ___xx__x_x_x__x___x_xxxx rectangle.
            if (isPassive == false)
            {
                if (___xx__x_x_x__x___x_xxxx.Contains(x, y))
                {
                    // The link is looked up at the stored position _xxx_x_xxxxxx_x_x_xxxxx_, not
                    // at (x, y); the other outputs are discarded.
                    __xxx__x__xx___xx(_xxx_x_xxxxxx_x_x_xxxxx_, out string _, out string linkTarget, out ____xxx_xx__x_x__xxx____ _, out ____xxx_xx__x_x__xxx____ _, out bool _);

                    if (linkTarget != null)
                    {
                        // Control or Command decides through __xx___x____x_x__x_x_x_x whether the
                        // link opens separately.
                        bool openSeparately = __xx___x____x_x__x_x_x_x(isControl, isCommand);
                        __x_xxx_x_x____xx___x__._x___xxx_x_xxxx______x_x(linkTarget, x, y, _xxx_x_xxxxxx_x_x_xxxxx_, openSeparately);
                        handled = true;
                        return;
                    }
                }
            }

            // The position is resolved before any state is reset, and hitInfo together with
            // isValidHit drives several later branches.
            ____xxx_xx__x_x__xxx____ position = __x_xx_xx_x____x_xx____x._x_x______xxxxxx(x, y, false, out _x__x_x_____xxxx_xx_x_x_ hitInfo, out bool _, out bool isValidHit);
            __xx_xxxx______xxx__xx_ = new SKPoint(x, y);
            ______xxx__xx__xxxxxxx = 0;
            // The flag is true only for a press with no Shift that is also not passive.
            __x____xx_xx_xx___x_x__ = !isShift && !isPassive;
            _xx__x__x___x_xxxx___x_x = isControl;
            _xxx_xxx_x_x_xxxxx__x_x_ = null;
            __x_x___x_x___xxx_xx_x__ = isCommand;
            handled = false;
            _x__x__xx__xxxx____x_xx = null;
            // The snapshot taken here is what __x___xx_x___xxx__x_xxx_ passes on at release, so it
            // must be captured before the selection changes below.
            __x_x_xxxxx___x__xx___x = new SelectionStateSnapshot(___xx_xxx_xx_x_xx_x_x__x);
            _xxxxx_x______x_xx_xx_x hitElement = _xxx__x___xx_x_xx____xx.__x__xx_xxx_xx_x__xx___x(x, y);

            // Button 1 always returns from inside this block and never reaches the element or
            // text-selection handling below.
            if (button == 1)
            {
                bool selectionChanged = false;
                // The menu element and word snapping are checked only when the selection is empty
                // or the position lies outside it; a press inside a non-empty selection keeps that
                // selection.
                if (!___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___ || !(___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x <= position) || !(___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx >= position))
                {
                    if (hitElement is __xxx__xx_xxxx___xx____x menuElement)
                    {
                        __xx_xx___xx_x__xx__x_x_._xxx___x_x_x__x____x_x?.Invoke(screenPoint.X, screenPoint.Y, menuElement);
                        handled = true;
                        return;
                    }
                    // With this setting on, a press on a word selects that word; when no word is
                    // found and the line check fails, the selection collapses to the snapped
                    // position instead.
                    if (MarkdownParserSettings._x___x_xxxx___xx__xxx_xx)
                    {
                        _x_xx_x_xxxx_xxx__x___x_();
                        if (___x_xxx___xxx_x_x___x__.__xx__xx_xx__xxxxx___x_(position, out _x_x_xxx_xx_____xxx_x_x_ wordRange, out string _, PositionSnapMode._xxxxx____xx_xx_x___x_x, false))
                        {
                            ___xx_xxx_xx_x_xx_x_x__x.Start = wordRange.__xxx_xx___x_xxxx_xx_xx;
                            ___xx_xxx_xx_x_xx_x_x__x.End = ___xx_xxx_xx_x_xx_x_x__x.Caret = wordRange.__xx__xx__xx_xxx__xx_x__;
                            selectionChanged = _x__x_x_x_____x___x___x(false, false);
                        }
                        else if (!___x_xxx___xxx_x_x___x__._x___xx__x_xxxxxxxx_x__x(position.Line, true))
                        {
                            // Start, End and Caret all receive the same snapped position, which
                            // gives an empty selection.
                            ___xx_xxx_xx_x_xx_x_x__x.Start = ___xx_xxx_xx_x_xx_x_x__x.End = ___xx_xxx_xx_x_xx_x_x__x.Caret = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(position, PositionSnapMode._xxxxx____xx_xx_x___x_x, __xx____x__x__xx_xxxx__, false, false, false);
                            selectionChanged = _x__x_x_x_____x___x___x(false, true);
                        }
                    }
                }

                // menuContext is computed for both the immediate and the deferred path.
                _x__xx___x__x_x___xxx_xx menuContext = ____x__x__xx_xx_xx__xx__(position);
                if (!selectionChanged)
                {
                    // Hit text is taken only from a valid hit that has one of the two flags set;
                    // otherwise it stays null.
                    string hitText = null;
                    if (hitInfo != null && isValidHit)
                    {
                        if (hitInfo._xxxx__x___x_x__xxxx_xxx || hitInfo._x____x___x_xx__x__x_x__)
                        {
                            hitText = hitInfo.__xxx_x_xx____xxx_x_xx_x;
                        }
                    }
                    // The callback fires right away unless the setting is on and there is no hit
                    // text, no menuContext and no selection; in that case the method falls through
                    // with handled still false.
                    if (!MarkdownParserSettings.__x____xx__x___xxxxx_xx || hitText != null || menuContext != null || ___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___)
                    {
                        __x_xxx_x_x____xx___x__._x_____x___x___xxxx_xxxx(screenPoint.X, screenPoint.Y, position, menuContext, hitText);
                        handled = true;
                        return;
                    }
                }
                else
                {
                    // When the selection just changed, the callback is deferred: the delay is 20
                    // ms, plus MarkdownLayoutMetrics.___x_xx_x_x________xxx when that setting is
                    // on, measured from now.
                    int delay = 20;
                    if (MarkdownParserSettings.___xx__x_____x_x_xx_xxx_)
                    {
                        delay += MarkdownLayoutMetrics.___x_xx_x_x________xxx;
                    }
                    ____xx_xx_xxx__xxxx_x_x_ = DateTime.UtcNow + TimeSpan.FromMilliseconds(delay);
                    // Screen point, position, menuContext and hit text are stored so that the
                    // deferred call can use them later.
                    _xx___x__xx______xx_x__x = screenPoint;
                    ____x_xx___xx__xxxxxxxx_ = position;
                    __x__x___x__xx_xx_xxx = menuContext;
                    _xx____x_xx__x___xxx__x = null;
                    if (hitInfo != null && isValidHit)
                    {
                        if (hitInfo._xxxx__x___x_x__xxxx_xxx || hitInfo._x____x___x_xx__x__x_x__)
                        {
                            _xx____x_xx__x___xxx__x = hitInfo.__xxx_x_xx____xxx_x_xx_x;
                        }
                    }
                }
                // handled stays false on the deferred path.
                return;
            }

            // Element hits apply only without Shift; a Shift press skips straight to selection
            // handling.
            if (!isShift && hitElement != null)
            {
                // A passive press affects only elements whose _xx__x_x_x__x_xxxx_xxxx flag is set.
                if (isPassive && !hitElement._xx__x_x_x__x_xxxx_xxxx)
                {
                    handled = false;
                    return;
                }
                if (hitElement is __x__xxx____xxxx____x__ scrollBar)
                {
                    // Any scroll bar that is still active is invalidated first, so the region of
                    // the old bar is redrawn before the new one takes over.
                    if (__xx____x_x_x___x_x_xx_._xx_x_xxxx___x_xx_xxx_xx)
                    {
                        __xx_xxx__xxxx_x_xx_x_(__xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___);
                    }
                    __xx____x_x_x___x_x_xx_._xxx_x_xxx_xx_xx__xx__xx = scrollBar;
                    __xx____x_x_x___x_x_xx_._x___x_xxxx__x__x____x__(x, y);
                    // The area is invalidated again once the new scroll bar has started at (x, y).
                    __xx_xxx__xxxx_x_xx_x_(__xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___);
                    ___x_xx_xxx__xx_xxx__xxx = true;
                    handled = true;
                    return;
                }
                // Storing the handle and setting the press flag lets __x___xx_x___xxx__x_xxx_
                // clear it on release.
                if (hitElement is _xx__xxxxx__xxxxxx_x_ handle)
                {
                    __xx__________x_x_xx_x_x = handle;
                    ___x_xx_xxx__xx_xxx__xxx = true;
                    handled = true;
                    return;
                }
                if (hitElement is _xx___x_xx__xxx____x__ toggle)
                {
                    __xx_xx___xx_x__xx__x_x_.___x____xxxxxxx_xxx_(toggle._xx_x___x__x_xxxxx__x___, true);
                    handled = true;
                    return;
                }
                // Both element types go through the same controller, which is passed the element
                // cast with as, and its region is invalidated.
                if (hitElement is ___x_x_xx_x__x_____xxxx || hitElement is _x___x_xx_xxxx____xx_xx_)
                {
                    ___x_xx_xxx__xx__xx__._xx__xx_xx__xx_x_x__xx(hitElement as __xxx__xx_xxxx___xx____x, x, y);
                    __xx_xxx__xxxx_x_xx_x_(___x_xx_xxx__xx__xx__.__xxxx_xx_x___x_xxx_x_xx());
                    ___x_xx_xxx__xx_xxx__xxx = true;
                    handled = true;
                    return;
                }
                if (hitElement is __x_x_xx_x_x_x_x_xx_x marker)
                {
                    ____xxx_xx__x_x__xxx____ markerPosition = marker.__xxx_xxx_x__xx_____xxx_;
                    // The marker's flag picks one of the two action constants; both calls use the
                    // marker's own position, not the hit position.
                    if (marker._x__x____x_x___xxx_xx__x)
                    {
                        __x__x__xx_x_xxxx_xxx(markerPosition, __x_x_xxxxxxxx_xxxxxx___._x_x_x_x_x_xx_xx_xx_x__x, null);
                    }
                    else
                    {
                        __x__x__xx_x_xxxx_xxx(markerPosition, __x_x_xxxxxxxx_xxxxxx___._xxx______xx__x_x__xx_x_, null);
                    }
                    handled = true;
                    return;
                }
                if (hitElement is _xx__x__x_xx___x____x__ clickable)
                {
                    __xx_xx___xx_x__xx__x_x_._x____x__x_xxxx_x_x_xx?.Invoke(x, y, (__xxx__xx_xxxx___xx____x)clickable);
                    handled = true;
                    return;
                }
            }

            // Passive presses stop here and never change the text selection.
            if (isPassive)
            {
                return;
            }

            // A single unshifted click inside a non-empty selection keeps the selection and only
            // sets the pending flag; __x___xx_x___xxx__x_xxx_ then invalidates the lines of that
            // range when the press ends.
            if (!isShift && clickCount == 1 && ___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___ && ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x <= position && ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx >= position)
            {
                ___x_xx_xxx__xx_xxx__xxx = true;
                _x______xx___xx____xx_x = true;
                return;
            }

            // An active scroll gesture is ended before a new text press begins.
            if (__xx____x_x_x___x_x_xx_._xx_x_xxxx___x_xx_xxx_xx)
            {
                __xx_xxx__xxxx_x_xx_x_(__xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___);
                __xx____x_x_x___x_x_xx_._xx_x_xxx____xx_xx_____();
            }

            ___x_xx_xxx__xx_xxx__xxx = true;
            __xx_x_xx__x_x__xxx_x_x = isShift;
            // The out field is filled from the position before any selection work starts.
            ___x_xxx___xxx_x_x___x__._xxxxxx__xx_xx___x_xx__x(position, out _x__x__xx__xxxx____x_xx);
            ___xxxx___x_x____xx_xxxx = y;

            if (hitInfo != null && isValidHit && hitInfo._x__xxxx__x__x__xxx_xx_)
            {
                // When the hit text equals either of the two constant strings, only the hit
                // position is stored and the selection is left as it is.
                if (hitInfo._xxx_xx_xxxx_x__x_x_xx == _________xx_x_x__x__x__x("\u008A", "j\u000FÚSU\u0015ð.") || hitInfo._xxx_xx_xxxx_x__x_x_xx == _________xx_x_x__x__x__x("¼", ""))
                {
                    _xxx_xxx_x_x_xxxxx__x_x_ = hitInfo.__xx__x__x_x__x__xxx_xxx;
                    handled = true;
                    return;
                }
            }

            // The selection is started only when the line check on position.Line returns false.
            if (!___x_xxx___xxx_x_x___x__._x___xx__x_xxxxxxxx_x__x(position.Line, true))
            {
                StartTextSelection(x, y, clickCount, button, isShift, isControl, isAlt, isCommand, out handled);
            }
        }

        /// <summary>
        /// Hit-tests (x, y) again, then either selects the hit span or sets the selection from
        /// clickCount, and finally updates the selection.
        /// </summary>
        void StartTextSelection(float x, float y, int clickCount, int button, bool isShift, bool isControl, bool isAlt, bool isCommand, out bool handled)
        {
            handled = false;
            ____xxx_xx__x_x__xxx____ position = __x_xx_xx_x____x_xx____x._x_x______xxxxxx(x, y, false, out _x__x_x_____xxxx_xx_x_x_ hitInfo, out bool _, out bool isValidHit);
            // A debug message is built from the position, its line's indent level and a value
            // derived from the position.
            __x_x______x_xx_x_xxxx__._x_x__xxxxx_xxxxxxx(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                _________xx_x_x__x__x__x("*îááâøÖïÝÎ®ç¯¡ü", "\u009F\"0\u0088") + position
                + _________xx_x_x__x__x__x("$GwoEK\u000E", "") + ___x_xxx___xxx_x_x___x__.GetIndentLevel(position.Line)
                + _________xx_x_x__x__x__x("å\u008F¶¶\u008DÈ", "") + __x_xx_xx_x____x_xx____x._x___x___x_xx__x___x_xx_(position)), 3149);
            _x_xx_x_xxxx_xxx__x___x_();

            // When the hit carries the _xx_x_xxx_x___x_xx_ flag, the selection spans the hit text:
            // a hit at a given position with text of length 4 selects from that position to one
            // offset by 4.
            if (hitInfo != null && hitInfo._xx_x_xxx_x___x_xx_ && isValidHit)
            {
                ___xx_xxx_xx_x_xx_x_x__x.Start = hitInfo.__xx__x__x_x__x__xxx_xxx;
                ___xx_xxx_xx_x_xx_x_x__x.End = ____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(hitInfo.__xx__x__x_x__x__xxx_xxx, hitInfo._xxx_xx_xxxx_x__x_x_xx.Length);
                if (!isShift)
                {
                    ___xx_xxx_xx_x_xx_x_x__x.Caret = ___xx_xxx_xx_x_xx_x_x__x.Start;
                }
                // When the host callback returns true, the press flag is cleared, so the release
                // handler returns early.
                if (__xx_xx___xx_x__xx__x_x_._xx_x_x__xxx_xxxxxxx_x_x(hitInfo.___x_x_xxxxx__xx__xx_x__, x, y, position, clickCount))
                {
                    ___x_xx_xxx__xx_xxx__xxx = false;
                }
                handled = true;
            }
            else
            {
                // The granularity is chosen from clickCount: 2 and 3 have their own values, and
                // any other count, including 1 or 4, uses the default.
                switch (clickCount)
                {
                    case 2:
                        _x_x___x___xx__xxxxx____ = _xxxxxx_____x_x_xx__x._xx___x_x___x_x___x_x__x;
                        break;
                    case 3:
                        _x_x___x___xx__xxxxx____ = _xxxxxx_____x_x_xx__x.___xxxxxx_x_x__x_____x_;
                        break;
                    default:
                        _x_x___x___xx__xxxxx____ = _xxxxxx_____x_x_xx__x._x__x___x_xxxxxx_xx_____;
                        break;
                }

                // Shift with several clicks skips word and line expansion and falls through to the
                // single-click branch.
                if (clickCount > 1 && !isShift)
                {
                    if (clickCount == 2)
                    {
                        __xxx_x_xxx_x____x_xxxxx(true, true);
                    }
                    else
                    {
                        // The offsets -1 and 1 find the bounds around position, and each bound is
                        // then snapped with its own mode.
                        ____xxx_xx__x_x__xxx____ lineStart = _x_____x__xxxxx__x___(position, -1);
                        ____xxx_xx__x_x__xxx____ lineEnd = _x_____x__xxxxx__x___(position, 1);
                        lineStart = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(lineStart, PositionSnapMode.____x______x___x_____xx, __xx____x__x__xx_xxxx__, false, false, false);
                        lineEnd = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(lineEnd, PositionSnapMode.__xxx_x_x_x_xx__xx__xx_, __xx____x__x__xx_xxxx__, false, false, false);
                        ___xx_xxx_xx_x_xx_x_x__x.Start = lineStart;
                        ___xx_xxx_xx_x_xx_x_x__x.End = lineEnd;
                        ___xx_xxx_xx_x_xx_x_x__x.Caret = lineStart;
                    }
                }
                else
                {
                    // Start and End get the same snapped position; with Shift the Caret is left
                    // where it was.
                    ___xx_xxx_xx_x_xx_x_x__x.Start = ___xx_xxx_xx_x_xx_x_x__x.End = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(position, PositionSnapMode._xxxxx____xx_xx_x___x_x, __xx____x__x__xx_xxxx__, false, false, true);
                    if (!isShift)
                    {
                        ___xx_xxx_xx_x_xx_x_x__x.Caret = ___xx_xxx_xx_x_xx_x_x__x.Start;
                    }
                }
            }

            // The update runs on every path, including the path where the hit span was selected.
            _x__x_x_x_____x___x___x(false, true);
            ___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
        }

        /// <summary>
        /// Ends a press: the first call runs every time, and the rest runs only when a press was
        /// recorded.
        /// </summary>
        public void __x___xx_x___xxx__x_xxx_()
        {
            ___x__x__xxxx__xxx_x____(null, null);

            if (!___x_xx_xxx__xx_xxx__xxx)
            {
                return;
            }

            // Clearing the press flag and the handle first means a second release does nothing.
            ___x_xx_xxx__xx_xxx__xxx = false;
            __xx__________x_x_xx_x_x = null;

            // A press that started inside the selection redraws the lines of the range, then
            // clears the pending flag.
            if (_x______xx___xx____xx_x)
            {
                __xx_xxx__xxxx_x_xx_x_(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line, __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_.Line);
                _x______xx___xx____xx_x = false;
            }

            if (__xx____x_x_x___x_x_xx_._xx_x_xxxx___x_xx_xxx_xx)
            {
                __xx_xxx__xxxx_x_xx_x_(__xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___);
                __xx____x_x_x___x_x_xx_._xx_x_xxx____xx_xx_____();
            }

            // An active controller gesture has its region invalidated before the controller
            // finishes.
            if (___x_xx_xxx__xx__xx__._x____x__x_xx_____xx___x)
            {
                __xx_xxx__xxxx_x_xx_x_(___x_xx_xxx__xx__xx__._x___xx__x__x_x_xxxx___.___xxxxx_xxxx____x_xx_xx);
                ___x_xx_xxx__xx__xx__._xxxxx_xx___x___xx_xx_x();
            }

            // The selection snapshot captured at press time is passed here together with true.
            _____xx__xxxxxx__x_xx_x_(__x_x_xxxxx___x__xx___x, true);
        }

        /// <summary>
        /// Returns true only when _x__xx__x__xxxxx_x__xxxx is set; the first call runs on both
        /// paths.
        /// </summary>
        public bool _x_x_x_x_____x__xx_x__x_()
        {
            if (_x__xx__x__xxxxx_x__xxxx)
            {
                // With no target position, the call clears state and returns true without any
                // edit.
                if (_xxxx__x_x______x_x_x_x_ != null)
                {
                    ___x_xx_xxx__xx_xxx__xxx = false;
                    _x______xx___xx____xx_x = false;

                    // When _xx_xxx_xx_xxx_xxxx__ lies inside the range, only the lines of the
                    // range are redrawn.
                    if (_xx_xxx_xx_xxx_xxxx__ >= __x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx && _xx_xxx_xx_xxx_xxxx__ <= __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_)
                    {
                        __xx_xxx__xxxx_x_xx_x_(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line, __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_.Line);
                    }
                    else if (___x_xxx___xxx_x_x___x__._x___xx__x_xxxxxxxx_x__x(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line, true))
                    {
                        // When the line check holds for the range's first line, the target and the
                        // range go to the host and no edit is made here.
                        __xx_xx___xx_x__xx__x_x_._xxxxxx_____xxx_xx_x___x(_xxxx__x_x______x_x_x_x_, new _x_x_xxx_xx_____xxx_x_x_(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx, __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_));
                    }
                    else
                    {
                        // Every edit from here to CloseGroup sits inside one group that is opened
                        // and closed on the same object.
                        ___x_xxx___xxx_x_x___x__.OpenGroup(__x__xxx_________x__x_xx, _________xx_x_x__x__x__x("õÒ©»¾¼\u0094\u0082§\u009B\u0088ay|xLc\\T[\u000C:4*>\u0012\u0004\u001B\u0015", "x»\u0008zî\u001CjâgW\u000B"), false);
                        string movedText = ___x_xxx___xxx_x_x___x__.GetText(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx, __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_, false);
                        // The copied text is placed at _xxxx__x_x______x_x_x_x_ before the source
                        // is deleted.
                        ___x_xxx___xxx_x_x___x__.ReplaceText(_xxxx__x_x______x_x_x_x_, movedText, __x__xxx_________x__x_xx, out bool _, out bool _, false);
                        // The source bounds are read from the selection after the insertion and
                        // before the selection is reset.
                        ____xxx_xx__x_x__xxx____ sourceStart = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x;
                        ____xxx_xx__x_x__xxx____ sourceEnd = ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx;
                        _x_xx_x_xxxx_xxx__x___x_();
                        ___xx_xxx_xx_x_xx_x_x__x.Start = _xxxx__x_x______x_x_x_x_;
                        ___xx_xxx_xx_x_xx_x_x__x.End = _xxxx__x_x______x_x_x_x_;
                        // The selection becomes empty at the target, with the caret moved past the
                        // inserted text, for example 12 characters past it.
                        ___xx_xxx_xx_x_xx_x_x__x.Caret = ___x_xxx___xxx_x_x___x__.OffsetPosition(_xxxx__x_x______x_x_x_x_, movedText.Length, true);
                        _x__x_x_x_____x___x___x(false, true);
                        // The source is deleted only when the setting is on or both ends lie in
                        // the same block; otherwise the text remains in both places.
                        if (MarkdownParserSettings.__xxxxx___x_xx_x___x__x || ___x_xxx___xxx_x_x___x__.GetLineBlock(_xxxx__x_x______x_x_x_x_) == ___x_xxx___xxx_x_x___x__.GetLineBlock(sourceStart))
                        {
                            ___x_xxx___xxx_x_x___x__.DeleteText(sourceStart, sourceEnd, __x__xxx_________x__x_xx, out bool _, false);
                        }
                        ___x_xxx___xxx_x_x___x__.CloseGroup(__x__xxx_________x__x_xx, _________xx_x_x__x__x__x("\n?:.\t\t\u0007\u001FÈæûóïÊÊÞý²¦©\u009A¬\u0086\u0098\u0090\u008Cih`", ""));
                    }
                }

                // Returns true once the flag was set, whether or not a move took place.
                ___x__x__xxxx__xxx_x____(null, null);
                return true;
            }

            // Returns false when _x__xx__x__xxxxx_x__xxxx is not set, after running the same call.
            ___x__x__xxxx__xxx_x____(null, null);
            return false;
        }
    }
}
