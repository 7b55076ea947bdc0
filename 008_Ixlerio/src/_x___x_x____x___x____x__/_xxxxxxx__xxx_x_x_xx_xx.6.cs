/*
 * Turns pointer presses at a sheet point into link opens, element activations, caret or word
 * selection, and the start of drags, then finishes those gestures in two follow-up methods.
 * __x__xxx_xxxx_x__xxxxx__ checks, in order, a link area, button 1, elements under the point, a
 * press inside the current selection, and finally plain text, which _xx_xx_x_xx_x__xx_x__x
 * handles. The press leaves instance state behind: the _x_x_______x__x__x__xxx flag, the
 * ___x____x__xx_xx__x_x flag, the held element in __x_x_x___x_xxxx__xxxx, and a snapshot of the
 * selection. _xxx__xx_xx_x__xxxxxxx__ reads and clears that state. ____x___x__xxxx______x__
 * completes a drop by moving or copying the range _xxx_xxxx_xx__x_x__x_xx_ to
 * __xx____xx_x_xx_xxxx___x.
 */
using Ixlerio._x_x_xx__x__x_xxxxx___;
using Ixlerio._x___x__x_xx_x_x___x_x_;
using Ixlerio._xx_xxxx_x_x_____x_x____;
using Ixlerio._xx_xxxx_x_x_____x_x____.____x_xx_x_x_x_x__xxxxx_;
using Ixlerio._xx_x__x___x_xxx__x__x_.___x_x_xx____xxx__;
using Ixlerio._xx_x__x___x_xxx__x__x_.__x_x_x__x_xxx__xxx_;
using Ixlerio._xx_x__x___x_xxx__x__x_.__x_x_;
using Ixlerio._xx_x__x___x_xxx__x__x_._xx_____x___x__x_x__;
using Ixlerio._xx_x__x___x_xxx__x__x_.___x_x_xxx_x___x_x___;
using Ixlerio._x_x_x___x_x_xx____________;
using Ixlerio._xx_x__x___x_xxx__x__x_._xx_xx__x__x_x_x_x__;
using Ixlerio._x___xxxxx_x__xx_____xxxxxx_;
using Ixlerio._x_x_xx__x__x_xxxxx___._xxx__xxx__x__x____xx;
using Ixlerio._x_x_xx__x__x_.__xxx_xxxxx_xxxx__x__;
using Ixlerio._x_x_xx__x__x_._xxx__x_x_x____;
using Ixlerio._xx_x__x___x_xxx__x__x_._x_xx_xx_x_xx__x___xx;
using Ixlerio._x_x_xx__x__x_xxxxx___._x_x_x__xx____xx_xxx;
using Ixlerio._xx_x__x___x_xxx__x__x_.__xxxx_x__x____x__x;
using SkiaSharp;
using System;
using System.Linq;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.__x___xx__x_x__xx_____x;
using WelreLio.__xxxx__x_x______x_x_x;
using WelreLio.__xx_xx___x_x___x_x_xx;
using WelreLio.__xx__xx__x__x__x__xxx;
using WelreLio.Class;
using WelreLio.Classes;
using WelreLio.Controllers;
using WelreLio.CountryCodes;
using WelreLio.Interfaces;
using WelreLio.KeyCombos;
using WelreLio.Mine.__x_xx__xxx__x_xx_xx;
using WelreLio.Models.__x_x_xxx__xx____;
using WelreLio.Models.__xx__xx__x_xx____;
using WelreLio.Models.__xx__xx__x__x__x__xxx;
using WelreLio.Models.__xx_xx___x_x___x_x_xx;
using WelreLio.Models.__xx_xxxx___x____x_;
using WelreLio.Models._x_x_x_x_x_x___x__x___;
using WelreLio.Models._xx__xx____x___x_xx___;
using WelreLio.Models._xx___x__x___x_x___x__;
using WelreLio.Models._xxx_x_xx_x_xx__x_xx_x;
using WelreLio.ModelsBrain;
using WelreLio.Secondary;
using WelreLio.Secondary.__x____x_x_xx;
using WelreLio.Secondary._x_x_x_xxxx_x__xxx_x_;
using WelreLio.Secondary._x_x___xx_xx_x___x__;
using WelreLio.Secondary._x_x____x__x___xxx__;
using WelreLio.Secondary.__x__xx_x__x___xxxx_;
using WelreLio.Secondary._x_x__xxx__x__xxx__x;
using WelreLio.Secondary._x__xxx_____xx_x__xx;
using WelreLio.Secondary._x__xx__________x_xx;
using WelreLio.Secondary._____xx_xxxxx____x_;
using WelreLio.Secondary._____x__x_xxxx_xx__x;
using WelreLio.Secondary._xx_x__xx_xx__x__x__;
using WelreLio.Secondary._x____x_x__xx_____xx;
using WelreLio.Secondary.__xx__x_xx__xx__xxx;
using WelreLio.Secondary.__xx_xx_xx__xx_x_xx;
using WelreLio.Secondary._x_x_________x_x_xxx;
using WelreLio.SecondaryBrain;
using WelreLio.Session;
using WelreLio.StaticData;
using WelreLio.Windows.__x___x_x_x__x_x_x_x__;
using WelreLio.Windows.__x___x_xxx__x_x____x_;
using WelreLio.Windows._x_x_xx__x_x__x__xxxx;
using WelreLio.Windows._xxx__xx_______xx_xxx_;
using WelreLio.Windows._x___x_x_x__x_xx__xxx;
using WelreLio.Windows._x___x_x_x_x__x_______;
using WelreLio.Windows._x___x_x___x__x___x__x;
using WelreLio.Windows._x___x_xx_x____x__xx___;
using WelreLio.Windows._x___x_xx__xx_xx_x__x;
using WelreLio.Windows._x___x_xxxxx_x_____x_;
using WelreLio.Windows._x___x_x________xx__x_;
using WelreLio.Windows._x___x_xx_xx___x__x__;
using WelreLio.Windows._x___x_xx___x_xxx_x___;
using WelreLio.Windows._x___x_x_x___x__x____;
using WelreLio.Windows._x___x_x___x__x___x_x_;
using WelreLio.Windows._x___x_x_______xx___x;
using WelreLio.Windows._x___x_x___xx___x__x_;
using WelreLio.Windows._x___x_x___xxx___xx_;
using WelreLio.Windows._x___x_x_x___x_xx_x_xx;
using WelreLio.Windows._x___x_x_x_xx_x_x__x;
using WelreLio.Windows._x___x_x_x___x_xx__x_;
using WelreLio.Windows._x___x_x___xx_xxx_xx;
using WelreLio.Windows._x___x_x____x_x__xx__;
using WelreLio.Windows._x___x_x_________x__x;
using WelreLio.Windows._x___x_x______x_x___x;
using WelreLio.Windows._x___x_x_x_____x___xx_;
using WelreLio.Windows._x___x_x_x__x_x____xx;
using WelreLio.Windows._x___x_x___x_x_x_xx_x;
using WelreLio.Windows._x___x_x_x____xxx_xx_;
using WelreLio.Windows._x___x_x__xxx__xx____;
using WelreLio.Windows._x___x_x_x_xx_x__xx;
using WelreLio.Windows._x___x_x_xx___xxx___x;
using WelreLio.Windows._x___x_x_____x___xx___;
using WelreLio.Windows._x___x_x_x____xx____x;
using WelreLio.Windows._x___x_xx__x_xx_xxx_;
using WelreLio.Windows._x___x_xxx__x___x_x_;
using WelreLio.Windows._x___x_x__x_xx__x___x;
using WelreLio.Windows._x____xx____x___x_xxx;
using WelreLio.Windows._x____x_x_xx__x__xx_;
using WelreLio.Windows._x____x_____xxxxx_xx;
using WelreLio.Windows._x____x_x___x___x___;
using WelreLio.Windows._x____x_xx_x__x___x_;
using WelreLio.Windows._x____x___xx___xx_x_;
using WelreLio.Windows._x____x_xxxx_x___x__x;
using WelreLio.Windows._x____x__xxxx___x___x;
using WelreLio.Windows._x____x___xxx_xx__xx;
using WelreLio.Windows._x____x_x_x__x__xx___;
using WelreLio.Windows._x____x__xx_xx_x____x;
using WelreLio.Windows._x____x_____x____x__x;
using WelreLio.Windows._x____x_x__x_____xxxx;
using WelreLio.Windows._x____xx___xxxxx_x___;
using WelreLio.Windows._x____xx_x_x_x___xx__;
using WelreLio.Windows._xx_x_xx_x____xxx_xxxxxx;
using WelreLio.Windows._x____x___x__x_xxxx_x;
using WelreLio.Windows._x____x__x_x_xx_____x;
using WelreLio.Windows._x____xx____xxx_x___x;
using WelreLio.Windows._x____x_x___xx_x_x__x;
using WelreLio.Windows._x____x___xx_x__x__xx;
using WelreLio.Windows._x___xx__xxx_xx___xxx;
using WelreLio.Windows._x____xx___x__xx__x_;
using WelreLio.Windows._x____x_x_____x___x__;
using WelreLio.Windows._x____xx_x__x____x_x_;
using WelreLio.Windows._x____xxxx__x___x____;
using WelreLio.Windows._x____x_xxxxx_x_____;
using WelreLio.Windows._x____x____x_______xx;
using WelreLio.Windows._x____xx___xxxx_xx_x;
using WelreLio.Windows._x____x_x__xx___x__x_;
using WelreLio.Windows._x____x_x_______x_x_x;
using WelreLio.Windows._x____x___x__xx__xxx_;
using WelreLio.Windows._x____x_x___x_xxxx___;
using WelreLio.Windows._x____x___x__x___xx__;
using WelreLio.Windows._x____xx___x_x_x__xxx;
using WelreLio.Windows._x____x_xxx_x___xx__;
using WelreLio.Windows._x____x_______xx_x_xx;
using WelreLio.Windows._x____x__x_x_x___xx__;
using WelreLio.Windows._x____xxxx_x______x__;
using WelreLio.Windows._x____x_x___x_x_xx___;
using WelreLio.Windows._x____x_x________x_xx;
using WelreLio.Windows._x____x_x_xx___x__x__;
using WelreLio.Windows._x____x_x__xxx_x_x_x_;
using WelreLio.Windows._x____x___x_x___xxx_x;
using WelreLio.Windows._x____x_x_x__x_______;
using WelreLio.Windows._x____x___x_xxx_x_x__;
using WelreLio.Windows._x____x____x__xx____x;
using WelreLio.Windows._x____x_xx__xxx_x_xx_;
using WelreLio.Windows._x____x_____xx__xxxx_;
using WelreLio.Windows._x____xx___x_xxxx_xx;
using WelreLio.Windows._x____x_xxxx____x_x__;
using WelreLio.Windows._x____x___x_x_x_x_x__;
using WelreLio.WindowsManager;
using _x____x_x_x__x__xx___.___x_____x__xx_;
using _x____x_x_x__x__xx___.__x_x_x__x__x__x_;
using _x____x_x_x__x__xx___.___x_xx__x____x_xx_x;
using _x____x_x_x__x__xx___.__x__x___x_xxx__x_xx;
using _x____x_x_x__x__xx___.__xxx__x_x_______;
using _x____x_x_x__x__xx___.__x_____x__x_x___x;
using _x____x_x_x__x__xx___.__xx__xxxx__x_xx_;
using _x____x_x_x__x__xx___.__x_xx___x___x__x_;
using _x____x_x_x__x__xx___.__x_x_x_x____x__x_;
using _x____x_x_x__x__xx___.__xx__xx____x_x__;
using _x____x_x_x__x__xx___.__x______xxxxx__xx;

namespace Ixlerio._x___x_x____x___x____x__
{
    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, System.IDisposable
    {
        /// <summary>
        /// Sets handled to true only when an element, link or menu path takes the press. A button-1
        /// press that sets a selection returns with handled false, and so do the drag-in-selection
        /// and drop-anchor paths that return before plain text.
        /// </summary>
        public void __x__xxx_xxxx_x__xxxxx__(float x, float y, int clickCount, int button, bool extendSelection, bool controlDown, bool altDown, bool commandDown, bool elementsOnly, SKPoint screenPoint, out bool handled)
        {
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position;
            _xx_x_xx_x____xxx_xxxxxx hit;
            bool hitFlag;
            bool hitValid;
            __x____xx__xxx_xx_xx___ element;
            string linkTarget;
            string text;
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx rangeStart;
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx rangeEnd;
            // The link area is checked before any hit-test of the text, so a link there wins over
            // text and elements. elementsOnly skips this check.
            if (!elementsOnly && _x_xx_x___x__x_xx_xxx_xx.Contains(x, y))
            {
                bool found;
                ___x___x_x______xxx(___xxxx_x__xxxxx____x_x, out text, out linkTarget, out rangeStart, out rangeEnd, out found);
                // When no link target comes back, control falls through to the normal hit-test;
                // the other out values are overwritten later or unused.
                if (linkTarget != null)
                {
                    // openSeparately depends only on the control and command modifiers; the link
                    // call receives it along with the press point.
                    bool openSeparately = _xxxx_xxxx_x_x__x___x_xx(controlDown, commandDown);
                    ____x__x_x____x___xx_xx_._xx____xx____xxx____x_xx(linkTarget, x, y, ___xxxx_x__xxxxx____x_x, openSeparately);
                    handled = true;
                    return;
                }
            }
            // Maps the view point to a document position. hit, hitFlag and hitValid describe what
            // lies under the point and are read by later branches, which need both hit != null and
            // hitValid.
            position = _x__x__xx_x_x_x_xxxx____.__x__xx_x_x___xx__xx__xx(x, y, false, out hit, out hitFlag, out hitValid);
            // Per-press state is reset here, before any branch runs, so that a release or move
            // after an early return never sees values from an earlier press.
            ___xx_xx__x__xxx__x_x__x = new SKPoint(x, y);
            _xxx_x___xxxxx__xx_x_xxx = 0f;
            // This flag is true only for a plain press: it is false when extending the selection
            // or when only elements are being tested.
            _xx__xxxx_____xx__xx_xx_ = !extendSelection && !elementsOnly;
            _xx__xx___xxxx_x_xxx___x = controlDown;
            // Cleared here; it is set again only by the hit-text match further down, so a stale
            // position cannot survive to a later press.
            _____x____xx_xx_xxxx_x = null;
            __x______xxxxxx_x_x____x = commandDown;
            handled = false;
            ___xx_xxxxxxxxxx___xxxx = null;
            // A snapshot built from the selection before this press changes it;
            // _xxx__xx_xx_x__xxxxxxx__ passes it to __x_xxxxxxxxxxxx__x_x_x_ when the gesture
            // ends.
            _xxxxxxxx__x_x_xx_x____x = new Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_(_xxx____xx_x_xx__xxxxx);
            // Element hit-test in view coordinates, taken separately from the text hit-test above.
            // It may be null.
            element = ___xx_xx_xx___xx____xx._x_x___x_x__xxxx_x__x_xx(x, y);
            // Button 1 has its own path, and every case inside it returns before the element and
            // text handling below.
            if (button == 1)
            {
                bool selected = false;
                _xx_x____x__xx___xxx__ marker;
                // The inner work runs only when no selection is active or the press lies outside
                // [_x____x___x_xx_xx_xx__x_, _xx_x__x_xx_x_x___x_____]. A press inside an active
                // selection keeps that selection as it is.
                if (!_xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_ || !(_xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_ <= position) || !(_xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____ >= position))
                {
                    // An element of this type gets the callback at screen coordinates, not view
                    // coordinates, and no selection is changed.
                    if (element is _x__xxx_x__xx____xxxxx)
                    {
                        _x__xxx_x__xx____xxxxx item = element as _x__xxx_x__xx____xxxxx;
                        _xxxx___x__x__xx_xx.___xxxx___xxxxx__xxx__xx?.Invoke(screenPoint.X, screenPoint.Y, item);
                        handled = true;
                        return;
                    }
                    // When this setting is off, selected stays false and the code below decides
                    // between the menu call and a plain return.
                    if (_x_x_____xx__xx_x____x_x._x__xxx_xx_x____x_x__)
                    {
                        __x_xxx_x_xx_xx____xx_x_();
                        Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x range;
                        // If a range is found at the press, it becomes the selection. Both the far
                        // end and _xxxxx_xxx__xx_x__x__ are set to its end, and the near end to
                        // its start.
                        if (____xxx_x___x____x_x__.______x_x_x______x(position, out range, out text, _____x__xx__x_xx_____xx_._x_x_x_x___x_x_xx____x, false))
                        {
                            _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx = range.__x_xxxx_xx_____x_x_xxxx;
                            Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_ selection = _xxx____xx_x_xx__xxxxx;
                            _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = rangeEnd = range._x_xxx______xxx___x___x_;
                            selection.__xx_____xx_x_xxx_xxx__x = rangeEnd;
                            selected = _x__x_xxxx_xx___xx_x_xx(false, false);
                        }
                        else if (!____xxx_x___x____x_x__.___x_x__xxx_xx__x_xx____(position.__x_x_xxx_x_xxxxx__x_xx, true))
                        {
                            // When no range is found, the caret collapses to the adjusted press
                            // position, provided the check on the position's
                            // __x_x_xxx_x_xxxxx__x_xx is false. All three selection fields then
                            // hold the same position.
                            Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_ startSelection = _xxx____xx_x_xx__xxxxx;
                            Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_ endSelection = _xxx____xx_x_xx__xxxxx;
                            _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = rangeStart = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(position, _____x__xx__x_xx_____xx_._x_x_x_x___x_x_xx____x, _xx__xx_x_x__xx_x____, false, false, false);
                            endSelection.__xx_____xx_x_xxx_xxx__x = rangeEnd = rangeStart;
                            startSelection._xxxx_x_x_x__xx_____xx = rangeEnd;
                            // The bool returned by _x__x_xxxx_xx___xx_x_xx decides which branch
                            // below runs. If neither selection step ran, selected stays false.
                            selected = _x__x_xxxx_xx___xx_x_xx(false, true);
                        }
                    }
                }
                // The marker is looked up at the press position whether or not a selection was
                // made, because both branches below use it.
                marker = ___xxx_xxx_____xxx_xx_x_(position);
                if (!selected)
                {
                    string linkText = null;
                    // The single & evaluates both bools, and hit.__x_x_x__x____x__xxxx___ is read
                    // only after the null check has passed.
                    if (hit != null & hitValid)
                    {
                        if (hit._x__x_xx_xxx___xxx__xx_ || hit._xx_xx___xxx__xx___xxx_x)
                        {
                            linkText = hit.__x_x_x__x____x__xxxx___;
                        }
                    }
                    // The call is skipped only when the setting is on, there is no link text, no
                    // marker and no active selection. In that case the method returns with handled
                    // false.
                    if (!_x_x_____xx__xx_x____x_x.__x_________x____x___x__ || linkText != null || marker != null || _xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_)
                    {
                        // Gets screen coordinates for placement, plus the document position,
                        // marker and link text found above.
                        ____x__x_x____x___xx_xx_._xx__x_x_x_x_____xx_xxx_(screenPoint.X, screenPoint.Y, position, marker, linkText);
                        handled = true;
                        return;
                    }
                }
                else
                {
                    // Worked example: with the flag set and _xx_x_xxx_x_xx_xx___xx_x equal to 30,
                    // the deadline is UtcNow plus 50 ms; with the flag clear it is UtcNow plus 20
                    // ms.
                    int delayMs = 20;
                    if (_x_x_____xx__xx_x____x_x.__x______xxxx_x__x__x__)
                    {
                        delayMs += _xx_____x_x__x_x_xxx___x._xx_x_xxx_x_xx_xx___xx_x;
                    }
                    // After selecting, the menu data is stored with a deadline instead of being
                    // used at once. The screen point, position, marker and link text are saved for
                    // that later use.
                    ___xxxxx_xx__xxxxxx___xx = DateTime.UtcNow + TimeSpan.FromMilliseconds((double)delayMs);
                    __xxxxx_x_x__x____x_xxx_ = screenPoint;
                    _x___xx__xxx_xx___xxxxx = position;
                    _x____x____x_xxx_xx_xx_x = marker;
                    _xx__xx__x__x_xx__x_xxxx = null;
                    if (hit != null & hitValid)
                    {
                        if (hit._x__x_xx_xxx___xxx__xx_ || hit._xx_xx___xxx__xx___xxx_x)
                        {
                            _xx__xx__x__x_xx__x_xxxx = hit.__x_x_x__x____x__xxxx___;
                        }
                    }
                }
                // Every button-1 path ends here, so button 1 never reaches element activation,
                // drag start or text selection below.
                return;
            }
            // Elements are activated only when not extending the selection; shift-style presses go
            // straight to the text logic.
            if (!extendSelection && element != null)
            {
                // With elementsOnly, an element lacking __x___x_xx___x__xxxx___ is ignored and the
                // press is reported as not handled.
                if (elementsOnly && !element.__x___x_xx___x__xxxx___)
                {
                    handled = false;
                    return;
                }
                if (element is _x___x__x_x__xxx___x_x__)
                {
                    // If the controller already has an element, its current region is invalidated
                    // before the element is replaced, so the old one is redrawn.
                    if (_x___x_____x____x____x_.___xxx_xxx______x__x_xx)
                    {
                        _xxxxxx_xxx_xxxx___x___x(_x___x_____x____x____x_.__x__x____xxxx__xxxx_xx);
                    }
                    // The element is set before _xxx__x_____xxx__x_x_xx starts at (x, y); the
                    // region invalidated afterwards is the new element's.
                    _x___x_____x____x____x_.__x__xxx_xxx_x___xxxxx_ = element as _x___x__x_x__xxx___x_x__;
                    _x___x_____x____x____x_._xxx__x_____xxx__x_x_xx(x, y);
                    _xxxxxx_xxx_xxxx___x___x(_x___x_____x____x____x_.__x__x____xxxx__xxxx_xx);
                    _x_x_______x__x__x__xxx = true;
                    handled = true;
                    return;
                }
                // The element is only remembered here. _xxx__xx_xx_x__xxxxxxx__ clears
                // __x_x_x___x_xxxx__xxxx when the gesture ends.
                if (element is _x_xxxxx_x__xx___xx_)
                {
                    __x_x_x___x_xxxx__xxxx = element as _x_xxxxx_x__xx___xx_;
                    _x_x_______x__x__x__xxx = true;
                    handled = true;
                    return;
                }
                if (element is ___x_x___xxxx__x______xx)
                {
                    ___x_x___xxxx__x______xx linkElement = element as ___x_x___xxxx__x______xx;
                    // Passes the element's ___x_xx_xxxxx_xxx_xxx_x_ with true and does not touch
                    // the selection.
                    _xxxx___x__x__xx_xx._xx_x_x____x__x_x__x___x(linkElement.___x_xx_xxxxx_xxx_xxx_x_, true);
                    handled = true;
                    return;
                }
                if (element is __x_xxxxx___xx_xxx__ || element is __xxx__x____xxx_x_x__xx_)
                {
                    // Both element types are passed through an as-cast to _x__xxx_x__xx____xxxxx.
                    // The region that _xx_x_x_x_x___xxx_x_xxx returns is then invalidated.
                    _____x___x__x_x__xxxx__x.__xx___xxx_xx__xxx_x__(element as _x__xxx_x__xx____xxxxx, x, y);
                    _xxxxxx_xxx_xxxx___x___x(_____x___x__x_x__xxxx__x._xx_x_x_x_x___xxx_x_xxx());
                    _x_x_______x__x__x__xxx = true;
                    handled = true;
                    return;
                }
                if (element is __x_xxx___x__xx____x_xx_)
                {
                    __x_xxx___x__xx____x_xx_ checkBox = element as __x_xxx___x__xx____x_xx_;
                    Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx checkPosition = checkBox._xxx_xx_xx__xxxxxx__x__;
                    // The flag decides which of the two _x___x__x___x__xx__x__xx values is applied
                    // at the element's stored position. Each press applies the other value.
                    if (checkBox.__________xx___x________)
                    {
                        _x___xx____xxxx___xx____(checkPosition, _x___x__x___x__xx__x__xx._x_______x_xxx__xx_xxx_x, null);
                    }
                    else
                    {
                        _x___xx____xxxx___xx____(checkPosition, _x___x__x___x__xx__x__xx.__xx__xxx_xx_x___x_x_xx_, null);
                    }
                    handled = true;
                    return;
                }
                if (element is _xxx__xxxxxxx__xxxxxx_x_)
                {
                    _xxx__xxxxxxx__xxxxxx_x_ embedded = element as _xxx__xxxxxxx__xxxxxx_x_;
                    // Unlike the button-1 callback, this one gets view coordinates (x, y), not the
                    // screen point.
                    _xxxx___x__x__xx_xx.__x_x_xx__xx__x__xxx__xx?.Invoke(x, y, (_x__xxx_x__xx____xxxxx)embedded);
                    handled = true;
                    return;
                }
            }
            // When only elements are wanted, no element matched above, so the press ends here with
            // handled false.
            if (elementsOnly)
            {
                return;
            }
            // A single plain click inside an active selection does not move the caret. It sets
            // ___x____x__xx_xx__x_x so the gesture can be handled as a drag of the selection, and
            // _xxx__xx_xx_x__xxxxxxx__ clears that flag.
            if (!extendSelection && clickCount == 1 && _xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_ && _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_ <= position && _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____ >= position)
            {
                _x_x_______x__x__x__xxx = true;
                ___x____x__xx_xx__x_x = true;
                return;
            }
            // A press on text ends any activity in the controller, invalidating its region before
            // _xxx_xx___xx_xx___x_x__x is called.
            if (_x___x_____x____x____x_.___xxx_xxx______x__x_xx)
            {
                _xxxxxx_xxx_xxxx___x___x(_x___x_____x____x____x_.__x__x____xxxx__xxxx_xx);
                _x___x_____x____x____x_._xxx_xx___xx_xx___x_x__x();
            }
            _x_x_______x__x__x__xxx = true;
            // Stores whether this gesture extends the selection, for use after the press returns.
            ____xx__xxxx__xxxxxx__x = extendSelection;
            // Fills the field cleared at the start of this method from the press position.
            ____xxx_x___x____x_x__._xxxx____xxxxxx_xxxx_x__(position, out ___xx_xxxxxxxxxx___xxxx);
            ___x_xx_x_x__x___xx_xx = y;
            // A valid hit with ___xx__x____xx____x___x_ whose text equals one of two fixed strings
            // records the hit position and stops here, before any selection change.
            if (hit != null & hitValid && hit.___xx__x____xx____x___x_)
            {
                if (hit.____xx_xxx_xx_x__x_xx_x_ == _x_x_x__x_xx_x___xx_x_x_("\u0094", "&ÕHu]\u008CCÌ") || hit.____xx_xxx_xx_x__x_xx_x_ == _x_x_x__x_xx_x___xx_x_x_("Z", "@\r½f¸S(\u001B!¯®Ñy¿["))
                {
                    _____x____xx_xx_xxxx_x = hit._x___x_x_x__x_______;
                    handled = true;
                    return;
                }
            }
            // Text selection runs only when this check on the position's __x_x_xxx_x_xxxxx__x_xx
            // is false; otherwise handled stays false.
            if (!____xxx_x___x____x_x__.___x_x__xxx_xx__x_xx____(position.__x_x_xxx_x_xxxxx__x_xx, true))
            {
                _xx_xx_x_xx_x__xx_x__x(x, y, clickCount, button, extendSelection, controlDown, altDown, commandDown, out handled);
            }
        }

        /// <summary>
        /// Applies a text press to the selection: a hit with _x______x______xxx_x__xx selects the
        /// hit's text, otherwise clickCount picks the granularity and the extent. Both paths end by
        /// calling _x__x_xxxx_xx___xx_x_xx and setting the flag on __xx_xx_xx_x_x_x__xxx__.
        /// </summary>
        private void _xx_xx_x_xx_x__xx_x__x(float x, float y, int clickCount, int button, bool extendSelection, bool controlDown, bool altDown, bool commandDown, out bool handled)
        {
            handled = false;
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position;
            _xx_x_xx_x____xxx_xxxxxx hit;
            bool hitFlag;
            bool hitValid;
            // Repeats the hit-test for the same point, because only x and y are passed in.
            position = _x__x__xx_x_x_x_xxxx____.__x__xx_x_x___xx__xx__xx(x, y, false, out hit, out hitFlag, out hitValid);
            // Diagnostic log of the position and two values derived from it, at code 3052. The
            // string arguments are passed through _x_x_x__x_xx_x___xx_x_x_ before use.
            _xx____xx__xx__x_x___xxx._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("¿\u0099\u0094kxvheGXX\u001D%?r", ")mênyQ") + string.Format("{0}", (object)position) + _x_x_x__x_xx_x___xx_x_x_("Q4\u001Aðèø»", "") + string.Format("{0}", (object)____xxx_x___x____x_x__.___x_xx_____x___x_xxxx_x(position.__x_x_xxx_x_xxxxx__x_xx)) + _x_x_x__x_xx_x___xx_x_x_("±ÛúÊÁ\u0094", "\u009DÃ\u0003-òÄê¥") + string.Format("{0}", (object)_x__x__xx_x_x_x_xxxx____.__x_xxxx___x_x_x__x_x_xx(position)), Array.Empty<object>()), 3052);
            // Called before the selection fields are written, matching the order used on the
            // button-1 path.
            __x_xxx_x_xx_xx____xx_x_();
            if (hit != null && hit._x______x______xxx_x__xx & hitValid)
            {
                _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx = hit._x___x_x_x__x_______;
                // The far end is the hit position moved by the length of the hit text. For
                // example, a hit at offset 10 with 4 characters of text gives a selection from 10
                // to 14.
                _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x = Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(hit._x___x_x_x__x_______, hit.____xx_xxx_xx_x__x_xx_x_.Length);
                // When extending, _xxxxx_xxx__xx_x__x__ keeps its earlier value, so the selection
                // grows from it.
                if (!extendSelection)
                {
                    _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx;
                }
                // If the hit handler returns true, the _x_x_______x__x__x__xxx flag is cleared, so
                // the release does no drag work.
                if (_xxxx___x__x__xx_xx.____x___xx_xx_____xxx(hit._xx__xx_xxx_x_x___x_xx_, x, y, position, clickCount))
                {
                    _x_x_______x__x__x__xxx = false;
                }
                handled = true;
            }
            else
            {
                // Counts 2 and 3 get their own granularity values; 1, 4 and higher share the
                // default.
                switch (clickCount)
                {
                    case 2:
                        _x__xx_x_xxxx_xxxxxxxx = ___x___x___x___xx__x__._x_xxxxxxx_xx__xxxx__x_;
                        break;
                    case 3:
                        _x__xx_x_xxxx_xxxxxxxx = ___x___x___x___xx__x__.____x__x___x__xxx__x_xx_;
                        break;
                    default:
                        _x__xx_x_xxxx_xxxxxxxx = ___x___x___x___xx__x__._x_xx_x_x__xx_x_x_xx_xxx;
                        break;
                }
                // A shift-style multi-click skips the word and range logic below and only moves
                // the caret.
                if (clickCount > 1 && !extendSelection)
                {
                    if (clickCount == 2)
                    {
                        // A double click delegates with (true, true) and does not set the
                        // selection fields here.
                        _xxx__xxx_x_x___x_x__(true, true);
                    }
                    else
                    {
                        // A click count of 3 or more steps one unit each way from the press
                        // position. Each side is then adjusted with its own mode, and the
                        // selection runs from before to after.
                        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx before = __x__x__x___xxx__x__xxxx(position, -1);
                        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx after = __x__x__x___xxx__x__xxxx(position, 1);
                        before = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(before, _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____, _xx__xx_x_x__xx_x____, false, false, false);
                        after = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(after, _____x__xx__x_xx_____xx_.__x__xxx_xx_xx__x___xx_, _xx__xx_x_x__xx_x____, false, false, false);
                        _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx = before;
                        _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x = after;
                        _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = before;
                    }
                }
                else
                {
                    // The chained assignment collapses both ends to one adjusted position; the
                    // final true argument is passed only on this path.
                    _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx = _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(position, _____x__xx__x_xx_____xx_._x_x_x_x___x_x_xx____x, _xx__xx_x_x__xx_x____, false, false, true);
                    if (!extendSelection)
                    {
                        _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx;
                    }
                }
            }
            // Called on every path, including after the hit branch has set handled.
            _x__x_xxxx_xx___xx_x_xx(false, true);
            __xx_xx_xx_x_x_x__xxx__._x_xx_x_x_xx__x_xxxx_x = true;
        }

        /// <summary>
        /// Ends the gesture started by __x__xxx_xxxx_x__xxxxx__: it clears the held element and the
        /// drag flags, closes any controller activity, and passes the selection snapshot taken at
        /// the press to __x_xxxxxxxxxxxx__x_x_x_.
        /// </summary>
        public void _xxx__xx_xx_x__xxxxxxx__()
        {
            // Runs before the flag check, so it happens even when no gesture is active.
            _x_x__x_x___xxx___xxxx_x(null, null);
            if (!_x_x_______x__x__x__xxx)
            {
                return;
            }
            _x_x_______x__x__x__xxx = false;
            __x_x_x___x_xxxx__xxxx = null;
            // Set only for a plain click inside an active selection. The range is invalidated and
            // the flag cleared here.
            if (___x____x__xx_xx__x_x)
            {
                _xxxxxx_xxx_xxxx___x___x(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx, _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx);
                ___x____x__xx_xx__x_x = false;
            }
            if (_x___x_____x____x____x_.___xxx_xxx______x__x_xx)
            {
                _xxxxxx_xxx_xxxx___x___x(_x___x_____x____x____x_.__x__x____xxxx__xxxx_xx);
                _x___x_____x____x____x_._xxx_xx___xx_xx___x_x__x();
            }
            // An active _____x___x__x_x__xxxx__x has its region invalidated before
            // __xx_xx_xxx_____x___xxxx is called.
            if (_____x___x__x_x__xxxx__x._x_xxx_xx___x_____xxxxxx)
            {
                _xxxxxx_xxx_xxxx___x___x(_____x___x__x_x__xxxx__x.__x_xx__xx__x_____xx_x_x.__xxx_xxx___xx_x_xx__x);
                _____x___x__x_x__xxxx__x.__xx_xx_xxx_____x___xxxx();
            }
            // Passes the snapshot built at press time; this line is reached only when the
            // _x_x_______x__x__x__xxx flag was set.
            __x_xxxxxxxxxxxx__x_x_x_(_xxxxxxxx__x_x_xx_x____x, true);
        }

        /// <summary>
        /// Returns true when the __x_x__xx__xxx_x___x_x_ flag is set, whether or not a drop
        /// position exists; both outcomes first call _x_x__x_x___xxx___xxxx_x(null, null).
        /// </summary>
        public bool ____x___x__xxxx______x__()
        {
            if (__x_x__xx__xxx_x___x_x_)
            {
                // With no drop position nothing is changed, but the method still returns true.
                if (__xx____xx_x_xx_xxxx___x != (Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx)null)
                {
                    _x_x_______x__x__x__xxx = false;
                    ___x____x__xx_xx__x_x = false;
                    // A drop inside the dragged range, bounds included, changes no text; the range
                    // is only invalidated.
                    if (_xx_x_xx____xx___x__x_x_ >= _xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x && _xx_x_xx____xx___x__x_x_ <= _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____)
                    {
                        _xxxxxx_xxx_xxxx___x___x(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx, _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx);
                    }
                    else if (____xxx_x___x____x_x__.___x_x__xxx_xx__x_xx____(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx, true))
                    {
                        // When the check on the range start is true, the range and the drop
                        // position are handed to this call and no text is copied here.
                        _xxxx___x__x__xx_xx._xx__xx_xx_x___xx__x_x_x(__xx____xx_x_xx_xxxx___x, new Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x, _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____));
                    }
                    else
                    {
                        // This call and the one at the end of the block enclose the insert, the
                        // selection update and the range removal.
                        ____xxx_x___x____x_x__.__x_xxx_xxxxxxxx_x____xx(_xxx_xxxx_xx__x_x__x_xx_, _x_x_x__x_xx_x___xx_x_x_("H}tPKKAY\n$%=-\u0008\u000C\u0018?ðè÷ØîÀÞÒÎ¨§¡", ""), false);
                        // The range text is read before anything is inserted, so the inserted copy
                        // matches the original.
                        string text = ____xxx_x___x____x_x__._____xx_xxxx_x_x__xx__xx(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x, _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____, false);
                        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx start, end;
                        bool inserted, adjusted;
                        // Inserts at the drop position; the inserted and adjusted results are not
                        // read afterwards.
                        ____xxx_x___x____x_x__._x__x___xxxx_x_x___xx_(__xx____xx_x_xx_xxxx___x, text, _xxx_xxxx_xx__x_x__x_xx_, out inserted, out adjusted, false);
                        // The bounds to remove are read from the selection after the insert and
                        // before it is reset below; swapping these steps would remove the new
                        // selection's bounds.
                        start = _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_;
                        end = _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____;
                        // Called before the selection fields are written, as in the other
                        // selection updates.
                        __x_xxx_x_xx_xx____xx_x_();
                        _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx = __xx____xx_x_xx_xxxx___x;
                        _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x = __xx____xx_x_xx_xxxx___x;
                        // For example, 5 characters dropped at offset 40 put the caret ends at 40
                        // and _xxxxx_xxx__xx_x__x__ at offset 40 moved by 5.
                        _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = ____xxx_x___x____x_x__._xx____x_x____x_xx_xxx_x(__xx____xx_x_xx_xxxx___x, text.Length, true);
                        _x__x_xxxx_xx___xx_x_xx(false, true);
                        // The old bounds are passed to _xxx_xx___xxx_xx_xx_xxx only when the
                        // setting is on or the drop position and start give equal
                        // __xxx__xxxxx_x__x_xxxxx values.
                        if (_x_x_____xx__xx_x____x_x.__x___x__x_x_xxxxx_ || ____xxx_x___x____x_x__.__xxx__xxxxx_x__x_xxxxx(__xx____xx_x_xx_xxxx___x) == ____xxx_x___x____x_x__.__xxx__xxxxx_x__x_xxxxx(start))
                        {
                            ____xxx_x___x____x_x__._xxx_xx___xxx_xx_xx_xxx(start, end, _xxx_xxxx_xx__x_x__x_xx_, out adjusted, false);
                        }
                        ____xxx_x___x____x_x__.____x_____xxxx__x__xx_x_(_xxx_xxxx_xx__x_x__x_xx_, _x_x_x__x_xx_x___xx_x_x_("pU,8#3)\u0001\"\u001C\råõàôðçØÐßð¶¨¦º\u0096\u0080\u009F\u0099", "«©H\u0095ô¤3ÐµW`"));
                    }
                }
                // Both exits make the same call before returning.
                _x_x__x_x___xxx___xxxx_x(null, null);
                return true;
            }
            _x_x__x_x___xxx___xxxx_x(null, null);
            return false;
        }
    }
}
