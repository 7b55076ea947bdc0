/*
 * Handles a press on the sheet, then the steps that finish it and complete a move. The press
 * method runs a chain of hit tests and stops at the first match: an overlay link region, then the
 * element under the point, then the text position. It branches on the second int argument, the
 * element type, and whether the point lies inside the active range state; presses that reach text
 * go to the private placement helper. The press leaves flags, a start point and other values in
 * fields, which the finish method and the bool-returning move method later read and clear.
 */
using System;
using SkiaSharp;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;

namespace Ixlerio.______x_xx____xxx_xx_x_
{
    public partial class _xxxxx__________x_xxxxxx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Processes one press at the two float coordinates, and the out flag reports whether a
        /// branch consumed it. The fifth bool narrows the work: it skips the overlay check, lets an
        /// element act only when that element's own flag allows it, and ends the method right after
        /// the element branches. The SKPoint goes to callbacks and is stored as the start point of
        /// a delayed action.
        /// </summary>
        public void _xxxx_x_xx__x___x__xxxx_(float ___xxx_x_xxx___xx_x_x, float _x_xxx_x__xxxxx_xx______, int _______xxx__xx_xxxx__xxx, int __xx__xx__x_____xx_xx__x, bool __xx____x_x_x___x___xx__, bool __x_x_xx_x_xx_xx_x_x____, bool _______xxx__x_xx_x__xxx, bool __x_________x___x____, bool _x__x_xxx__xxxxxxxx__xxx, SKPoint _x____x_x___x__xxxxxxx_, out bool __x__x_x__xx__x_x_x__)
        {
            if (!_x__x_xxx__xxxxxxxx__xxx)
            {
                // The overlay link check runs first, so a link in that region wins over any
                // element or text underneath. When no url comes back, processing falls through to
                // the normal hit test.
                if (__xx___xxxx__x_xx__x___x.Contains(___xxx_x_xxx___xx_x_x, _x_xxx_x__xxxxx_xx______))
                {
                    _x_____x_xxx_x__xx_x___x(____x__x__x_xxxxx_xxx__x, out var json, out var url, out var hyperlinkElement, out var span, out var z);
                    if (url != null)
                    {
                        // A helper combines the second and third bool arguments into one flag,
                        // which is handed to the link call.
                        var exists = ___xxxx____xxxx_x___x_x(__x_x_xx_x_xx_xx_x_x____, __x_________x___x____);
                        _xx___x_x_x__xxx_x___xxx._xx___xx_xx_xxxx_xxxx__x(url, ___xxx_x_xxx___xx_x_x, _x_xxx_x__xxxxx_xx______, ____x__x__x_xxxxx_xxx__x, exists);
                        __x__x_x__xx__x_x_x__ = true;
                        return;
                    }
                }
            }
            // Hit-tests the point against the text, and the returned position drives every later
            // branch. The out values describe a styled link span at that point; spanStyle must be
            // true before hyperlinkStyle is read anywhere below.
            var _xxx_x__xxxxx_x_xx_ = ____xxxxxxxx__xx__xxxxx._x__xx___x___xxx_____(___xxx_x_xxx___xx_x_x, _x_xxx_x__xxxxx_xx______, false, out var hyperlinkStyle, out _, out var spanStyle);
            _x__x__xxx_____x__xx__x_ = new SKPoint(___xxx_x_xxx___xx_x_x, _x_xxx_x__xxxxx_xx______);
            _x_xx_x_xxx____xxxx__x__ = 0f;
            ____x___xxx_x______xxx_ = (!__xx____x_x_x___x___xx__ && !_x__x_xxx__xxxxxxxx__xxx);
            _xx_x_x_xxxx__x_xxxx__xx = __x_x_xx_x_xx_xx_x_x____;
            _xx__xxxxx_xxxxxx_xx__x = null;
            __x_____x_x__xx_xxx_x_x_ = __x_________x___x____;
            __x__x_x__xx__x_x_x__ = false;
            _x___xxx__xxx_x_x____xx_ = null;
            // Builds an object from the range state before this press changes the range; the
            // finish method passes it back to a helper.
            ___x_x__xxxx____xx__xx_x = new Ixlerio.______x__xx___xxx______._xxxxx__x___xxx_x____x_(____xx_x__xxx__x_xxxx_xx);
            // Finds the element under the point, or null when there is none; the type checks below
            // pick its handler.
            var _xx__xxxx_xxxx___x_ = _xxxx_xx_xxxxx_xx___xx__.__xx_xx__xx_x_xxx__xxx(___xxx_x_xxx___xx_x_x, _x_xxx_x__xxxxx_xx______);
            // The branch for a second int argument of 1 returns on every path, so none of the
            // element or text-placement logic below runs for it.
            if (__xx__xx__x_____xx_xx__x == 1)
            {
                var _xxx__xx__xxx_xxx___ = false;
                // Runs only when the range state is inactive or the position lies outside its
                // lower and upper bounds. A press inside an active range skips straight to the
                // link handling below and leaves the range as it is.
                if (!____xx_x__xxx__x_xxxx_xx.__x____x_x__x_xx___ || !(____xx_x__xxx__x_xxxx_xx.________x_xx_x____xx_x_ <= _xxx_x__xxxxx_x_xx_) || !(____xx_x__xxx__x_xxxx_xx.___x_x__xx_xxxx___xx >= _xxx_x__xxxxx_x_xx_))
                {
                    // An element of this type is reported through an optional callback with the
                    // SKPoint coordinates; with no subscriber the press is still marked handled.
                    if (_xx__xxxx_xxxx___x_ is _x___xx_xxx_____xxxxx_x)
                    {
                        _x___xx_xxx_____xxxxx_x clickedElement = (_x___xx_xxx_____xxxxx_x)_xx__xxxx_xxxx___x_;
                        __xx__xx_xxxxxx_x__xx_.__x___xx_xxxxx_xx____xxx?.Invoke(_x____x_x___x__xxxxxxx_.X, _x____x_x___x__xxxxxxx_.Y, clickedElement);
                        __x__x_x__xx__x_x_x__ = true;
                        return;
                    }
                    // With this setting on, the range first moves to the press: to the found range
                    // if the position lies in one, otherwise to a single caret. The helper's
                    // result then decides between immediate and delayed link handling.
                    if (__xxx_xx_x_xxx_x_x_x_xx._x_xx_x_x_x_x_xxx_x_x)
                    {
                        _x_xxx_x_xxxxxxxx_xxxxxx();
                        if (_xxx___xxxxxxx_____xx_.__xxxx_xx__xxx____x(_xxx_x__xxxxx_x_xx_, out Ixlerio.______x__xx___xxx______.___xxx____xx___xx_xx__ linkRange, out _, _x____x_____x__x_xx_x___._x__xx__x_xxxx_xxx_xx__, false))
                        {
                            // The found range's end bound fills both the second and the third
                            // field, so the third field points at the end.
                            ____xx_x__xxx__x_xxxx_xx._xxx__xx_x___xxx_x_x_x_ = linkRange._x_____x___x___x_x_x_;
                            ____xx_x__xxx__x_xxxx_xx.___x_____xx___x_xx___x__ = linkRange.__xx_xxx__xxxxxx__xxx_xx;
                            ____xx_x__xxx__x_xxxx_xx.__xx__xx__x___xxx__x_ = linkRange.__xx_xxx__xxxxxx__xxx_xx;
                            _xxx__xx__xxx_xxx___ = _____xxx_____xx_x__xxxxx(false, false);
                        }
                        else if (!_xxx___xxxxxxx_____xx_._x_x_xxx_x_x_xx__x__xx(_xxx_x__xxxxx_x_xx_.__xxx_x_xxx_xxx_x_____xx, true))
                        {
                            // Reached when no range was found and the check on the position's
                            // index fails; setting all three fields to one caret collapses the
                            // range.
                            Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ caret = __xx__xx_xxxxxx_x__xx_.__xxx__xx_xxxx__x_x_x_(_xxx_x__xxxxx_x_xx_, _x____x_____x__x_xx_x___._x__xx__x_xxxx_xxx_xx__, ______xxxxxxx____x_x_, false, false, false);
                            ____xx_x__xxx__x_xxxx_xx.___x_____xx___x_xx___x__ = caret;
                            ____xx_x__xxx__x_xxxx_xx.__xx__xx__x___xxx__x_ = caret;
                            ____xx_x__xxx__x_xxxx_xx._xxx__xx_x___xxx_x_x_x_ = caret;
                            _xxx__xx__xxx_xxx___ = _____xxx_____xx_x__xxxxx(false, true);
                        }
                    }
                }
                // The link target is computed once for both paths below, so the immediate action
                // and the delayed one use the same target.
                var linkTarget = __xxx_xx_x__x_x__x_x_xx(_xxx_x__xxxxx_x_xx_);
                // Immediate path, taken when the helper result is false or was never set. A url is
                // taken only from a real link span whose style has at least one of its two flags
                // set.
                if (!_xxx__xx__xxx_xxx___)
                {
                    string hyperlinkUrl = null;
                    if (hyperlinkStyle != null && spanStyle)
                    {
                        if (hyperlinkStyle.__xxx__xx_xx_x_x_xx_x_xx || hyperlinkStyle.__xx__xxx_xx_x_xxx___xx_)
                        {
                            hyperlinkUrl = hyperlinkStyle._xxxx_xxx_xxxx__x__x_;
                        }
                    }
                    // The action fires when the setting is off, or when there is a url, a target
                    // or an active range. Otherwise the method returns with the out flag still
                    // false.
                    if (!__xxx_xx_x_xxx_x_x_x_xx.__x_xxx___xx_x__xx___xx || hyperlinkUrl != null || linkTarget != null || ____xx_x__xxx__x_xxxx_xx.__x____x_x__x_xx___)
                    {
                        _xx___x_x_x__xxx_x___xxx._xxx_x__x__x__x___x_x_x(_x____x_x___x__xxxxxxx_.X, _x____x_x___x__xxxxxxx_.Y, _xxx_x__xxxxx_x_xx_, linkTarget, hyperlinkUrl);
                        __x__x_x__xx__x_x_x__ = true;
                        return;
                    }
                }
                else
                {
                    // Delayed path: the action is stored instead of run. The deadline is the
                    // current UTC time plus 20 ms plus the optional setting value, so a setting of
                    // 300 gives 320 ms. The point, position, target and url are kept with it.
                    int delay = 20;
                    if (__xxx_xx_x_xxx_x_x_x_xx.___xxx__x_xxx____x__xx__)
                    {
                        delay += ___xx_x_x_x____xx_xx_x_.___x__xx_______x_x_x_xxx;
                    }
                    _x___xxx_xx__x____x_xxxx = DateTime.UtcNow + TimeSpan.FromMilliseconds(delay);
                    __x_x___x_xx_____xxxx_x = _x____x_x___x__xxxxxxx_;
                    _xx_____x_x______xx_xx_ = _xxx_x__xxxxx_x_xx_;
                    _____xx__x_xxxxxxxxx_xxx = linkTarget;
                    __xx_x_xxx_x___x___xxxx = null;
                    if (hyperlinkStyle != null && spanStyle)
                    {
                        if (hyperlinkStyle.__xxx__xx_xx_x_x_xx_x_xx || hyperlinkStyle.__xx__xxx_xx_x_xxx___xx_)
                        {
                            __xx_x_xxx_x___x___xxxx = hyperlinkStyle._xxxx_xxx_xxxx__x__x_;
                        }
                    }
                }
                // Reached after storing a delayed action or when no immediate action fired; the
                // out flag is still false from the reset above.
                return;
            }

            // Element branches apply only when the first bool is false and an element was hit.
            // Each matching branch returns, and all of them except the flag check set the out flag
            // true.
            if (!__xx____x_x_x___x___xx__ && _xx__xxxx_xxxx___x_ != null)
            {
                // With the fifth bool set, an element whose own flag is false ends the press as
                // unhandled.
                if (_x__x_xxx__xxxxxxxx__xxx && !_xx__xxxx_xxxx___x_.___x_xx_x_x_x_xx_x_x_x_x)
                {
                    __x__x_x__xx__x_x_x__ = false;
                    return;
                }
                // If the tracker is already active, its current member goes to the helper first.
                // The tracker then takes the element and starts at the press point, its member
                // goes to the helper again, and the pressed flag is set so the finish method ends
                // the tracking.
                if (_xx__xxxx_xxxx___x_ is _x___x_xxxxx_x_xx_xxxx__)
                {
                    if (____x_xxxx__x____xxx_x_.___xx__x__x_x__x_x_x__x)
                    {
                        _xx__x_x_x__x__xxx__xxx_(____x_xxxx__x____xxx_x_._xxx_x_xx_xxx_____x___x);
                    }
                    ____x_xxxx__x____xxx_x_.___xxxxxxxx__xxx_x__xx = (_x___x_xxxxx_x_xx_xxxx__)_xx__xxxx_xxxx___x_;
                    ____x_xxxx__x____xxx_x_.___xx__xx_xx__x_x_x__x_x(___xxx_x_xxx___xx_x_x, _x_xxx_x__xxxxx_xx______);
                    _xx__x_x_x__x__xxx__xxx_(____x_xxxx__x____xxx_x_._xxx_x_xx_xxx_____x___x);
                    ____xxxxx________xx_x_ = true;
                    __x__x_x__xx__x_x_x__ = true;
                    return;
                }
                // This element type is only remembered, and the finish method clears the stored
                // reference.
                if (_xx__xxxx_xxxx___x_ is _x____x_xxx_x_x_x______x)
                {
                    _xxxx_xxx___x__x_xx___xx = (_x____x_xxx_x_x_x______x)_xx__xxxx_xxxx___x_;
                    ____xxxxx________xx_x_ = true;
                    __x__x_x__xx__x_x_x__ = true;
                    return;
                }
                // Passes the element's member to a method together with true, without setting the
                // pressed flag.
                if (_xx__xxxx_xxxx___x_ is _xxx_xxxx__x_x_x___x__x)
                {
                    _xxx_xxxx__x_x_x___x__x _x_x_x___xxx_____x_ = (_xxx_xxxx__x_x_x___x__x)_xx__xxxx_xxxx___x_;
                    __xx__xx_xxxxxx_x__xx_.____x_xxx__x__xx_xx_xx_(_x_x_x___xxx_____x_._x_xxxxxxxx_xx__xx_x___x, true);
                    __x__x_x__xx__x_x_x__ = true;
                    return;
                }
                // Both types share one handler: the element is passed as the base type to a start
                // call with the press point, and the value returned afterwards goes to the same
                // helper used above.
                if (_xx__xxxx_xxxx___x_ is _x__x___xx___x_____x__xx || _xx__xxxx_xxxx___x_ is _xx__x__xx____x_x_xx__)
                {
                    _x__x_xx__xx_xx__x_x__xx.__xx_xxxx__x_x_x_(_xx__xxxx_xxxx___x_ as _x___xx_xxx_____xxxxx_x, ___xxx_x_xxx___xx_x_x, _x_xxx_x__xxxxx_xx______);
                    _xx__x_x_x__x__xxx__xxx_(_x__x_xx__xx_xx__x_x__xx._____x_xxx__xx_x_xx____());
                    ____xxxxx________xx_x_ = true;
                    __x__x_x__xx__x_x_x__ = true;
                    return;
                }
                // Uses the position stored in the element. Its bool picks which of two values goes
                // to the helper along with that position, with null as the third argument.
                if (_xx__xxxx_xxxx___x_ is __xxx___xxxx__x______x_)
                {
                    __xxx___xxxx__x______x_ _xx_x_xxx_x_x_x_xx___ = (__xxx___xxxx__x______x_)_xx__xxxx_xxxx___x_;
                    Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ _xx_xxx_x__x_x_x_xx_x__ = _xx_x_xxx_x_x_x_xx___._xx_x____x_x_x__x__xxx_;
                    if (_xx_x_xxx_x_x_x_xx___._xxx_x_____xx_xx_xx__xx_)
                    {
                        _xx___xx___x__x__xx_x__x(_xx_xxx_x__x_x_x_xx_x__, _xx_x__xxxx__xxx____x.__x__xx___x___xx___xxx_, null);
                    }
                    else
                    {
                        _xx___xx___x__x__xx_x__x(_xx_xxx_x__x_x_x_xx_x__, _xx_x__xxxx__xxx____x._x__xxx___x_x_x_____x_x_, null);
                    }
                    __x__x_x__xx__x_x_x__ = true;
                    return;
                }
                // Reported through an optional callback with the float coordinates, not the
                // SKPoint used by the earlier callback.
                if (_xx__xxxx_xxxx___x_ is _xxxxxx_xxxxx__xxx__x___)
                {
                    _xxxxxx_xxxxx__xxx__x___ embeddedElement = (_xxxxxx_xxxxx__xxx__x___)_xx__xxxx_xxxx___x_;
                    __xx__xx_xxxxxx_x__xx_._x____x__x_xxxxxxxxxxx_?.Invoke(___xxx_x_xxx___xx_x_x, _x_xxx_x__xxxxx_xx______, (_x___xx_xxx_____xxxxx_x)embeddedElement);
                    __x__x_x__xx__x_x_x__ = true;
                    return;
                }
            }

            // With the fifth bool set nothing below runs, and the out flag stays false.
            if (_x__x_xxx__xxxxxxxx__xxx)
            {
                return;
            }

            // A single click (first int 1) inside the active range leaves the range unmoved. The
            // pressed flag and a second flag are set so that the finish method runs its own step
            // for this case, and the press is left unhandled.
            if (!__xx____x_x_x___x___xx__ && _______xxx__xx_xxxx__xxx == 1 && ____xx_x__xxx__x_xxxx_xx.__x____x_x__x_xx___ && ____xx_x__xxx__x_xxxx_xx.________x_xx_x____xx_x_ <= _xxx_x__xxxxx_x_xx_ && ____xx_x__xxx__x_xxxx_xx.___x_x__xx_xxxx___xx >= _xxx_x__xxxxx_x_xx_)
            {
                ____xxxxx________xx_x_ = true;
                _____xx_xx_x_x_xx_x_ = true;
                return;
            }

            // Any tracking still active from an earlier press is ended before text placement.
            if (____x_xxxx__x____xxx_x_.___xx__x__x_x__x_x_x__x)
            {
                _xx__x_x_x__x__xxx__xxx_(____x_xxxx__x____xxx_x_._xxx_x_xx_xxx_____x___x);
                ____x_xxxx__x____xxx_x_._________xx_xxxx___xx__();
            }

            // The press is marked as pressed before the link check, so even a press consumed below
            // is finished by the finish method.
            ____xxxxx________xx_x_ = true;

            // Keeps the first bool, an out value computed from the position, and the vertical
            // coordinate for later steps.
            _xx_x_x__x_x_xx_x_x__x__ = __xx____x_x_x___x___xx__;
            _xxx___xxxxxxx_____xx_._x___x__x_x___x__x_____x(_xxx_x__xxxxx_x_xx_, out _x___xxx__xxx_x_x____xx_);
            _____x___xx___xxxxxx_x__ = _x_xxx_x__xxxxx_xx______;
            // A link span whose style flag is set and whose string member equals one of two
            // helper-built strings stores the style's start position. It then ends the press as
            // handled without moving the range.
            if (hyperlinkStyle != null && spanStyle && hyperlinkStyle.__xxxx_x_x_xx____xx_xx_x)
            {
                if (hyperlinkStyle.__x_xx_x__x_xx_xx_x_xxx == _x_x_xx__x_x___xx__x_xx_("ð", "¾wy.T@\u0097B£7") || hyperlinkStyle.__x_xx_x__x_xx_xx_x_xxx == _x_x_xx__x_x___xx__x_xx_("ª", ""))
                {
                    _xx__xxxxx_xxxxxx_xx__x = hyperlinkStyle._xxxxx_x___xx_xxxx_xx___;
                    __x__x_x__xx__x_x_x__ = true;
                    return;
                }
            }
            // Text placement runs only when the check on the position's index fails; otherwise the
            // press ends with the out flag false.
            if (!_xxx___xxxxxxx_____xx_._x_x_xxx_x_x_xx__x__xx(_xxx_x__xxxxx_x_xx_.__xxx_x_xxx_xxx_x_____xx, true))
            {
                _x__xx____x_x_____xxx_(___xxx_x_xxx___xx_x_x, _x_xxx_x__xxxxx_xx______, _______xxx__xx_xxxx__xxx, __xx__xx__x_____xx_xx__x, __xx____x_x_x___x___xx__, __x_x_xx_x_xx_xx_x_x____, _______xxx__x_xx_x__xxx, __x_________x___x____, out __x__x_x__xx__x_x_x__);
            }
        }

        /// <summary>
        /// Places the range for a press that reached text. A link span selects the span; otherwise
        /// the first int argument picks a mode, and the range becomes a caret, a helper-made range,
        /// or bounds found by scanning in both directions. The first bool keeps the third field
        /// unchanged in the span and caret paths.
        /// </summary>
        private void _x__xx____x_x_____xxx_(float _xx____xx______xxx___x_, float ___x_xxxx_xx___x___xxx_, int __x_x_xx__xxxxx_x_xx_xx, int _x_xxx_x_xxxx___xx_x_xx, bool __xx___x_xx_x_x_xxx____x, bool _x_xxx_x__x_xx__xx_xx_xx, bool _xxxx___x_x_x_x_xxx_xxxx, bool _xx_xx_x_x____xx_____x, out bool _xxxxxxx_xxxxx__xxx_x_)
        {
            _xxxxxxx_xxxxx__xxx_x_ = false;
            var _xxxxx___x__x_x_x = ____xxxxxxxx__xx__xxxxx._x__xx___x___xxx_____(_xx____xx______xxx___x_, ___x_xxxx_xx___x___xxx_, false, out var hyperlinkStyle, out _, out var spanStyle);
            // Writes a diagnostic line with the position, a value looked up for its index and a
            // value from the hit-test object, tagged with a fixed number.
            _x__x__xx_xxx_xx_xxxx._xxxxxx__xx_xxx_xxxx___x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x_x_xx__x_x___xx__x_xx_("", "ß\u009BòRL\u000C¥KÉ") + string.Format("{0}", _xxxxx___x__x_x_x) + _x_x_xx__x_x___xx__x_xx_("\u0098ó£»±·Â", "É\u0016\u008BMqyÄ") + string.Format("{0}", _xxx___xxxxxxx_____xx_._____xxx____xx___x_x_x_(_xxxxx___x__x_x_x.__xxx_x_xxx_xxx_x_____xx)) + _x_x_xx__x_x___xx__x_xx_("", "\u0005äûpûò¾à|") + string.Format("{0}", ____xxxxxxxx__xx__xxxxx.__x_x_xx__xx_xx__x_x__x(_xxxxx___x__x_x_x))), 3042);
            _x_xxx_x_xxxxxxxx_xxxxxx();
            // For a link span, the range starts at the style's start position and ends at a
            // position built by a static method from that start and the length of the span's
            // string.
            if (hyperlinkStyle != null && hyperlinkStyle.__x_x__x__xxx_xx_x && spanStyle)
            {
                ____xx_x__xxx__x_xxxx_xx._xxx__xx_x___xxx_x_x_x_ = hyperlinkStyle._xxxxx_x___xx_xxxx_xx___;
                ____xx_x__xxx__x_xxxx_xx.__xx__xx__x___xxx__x_ = Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_._x__x_xxx__xx_xxxxx(hyperlinkStyle._xxxxx_x___xx_xxxx_xx___, hyperlinkStyle.__x_xx_x__x_xx_xx_x_xxx.Length);
                if (!__xx___x_xx_x_x_xxx____x)
                {
                    ____xx_x__xxx__x_xxxx_xx.___x_____xx___x_xx___x__ = ____xx_x__xxx__x_xxxx_xx._xxx__xx_x___xxx_x_x_x_;
                }

                // If the callback accepts the link, the pressed flag is cleared so the finish
                // method does no more; the press counts as handled either way.
                if (__xx__xx_xxxxxx_x__xx_._xxxx_x___xx_xxxxxxx___(hyperlinkStyle.__xx____x_____xxx, _xx____xx______xxx___x_, ___x_xxxx_xx___x___xxx_, _xxxxx___x__x_x_x, __x_x_xx__xxxxx_x_xx_xx))
                {
                    ____xxxxx________xx_x_ = false;
                }
                _xxxxxxx_xxxxx__xxx_x_ = true;
            }
            else
            {
                // Maps the click count to a mode: 2 and 3 have their own values, and every other
                // count, such as 1 or 4, falls to the default.
                switch (__x_x_xx__xxxxx_x_xx_xx)
                {
                    case 2:
                        _x_xx____xxxx__xx__xx__ = ___x__x___xxxxx__xx__xxx._____x__xx__xxxxxxx_____;
                        break;
                    case 3:
                        _x_xx____xxxx__xx__xx__ = ___x__x___xxxxx__xx__xxx._xxxx____xxx_xx__xx___x;
                        break;
                    default:
                        _x_xx____xxxx__xx__xx__ = ___x__x___xxxxx__xx__xxx.____x_x_x_xx_______xx_xx;
                        break;
                }
                if (__x_x_xx__xxxxx_x_xx_xx > 1 && !__xx___x_xx_x_x_xxx____x) //Double or Triple Click as well as starting selection. Don't do when user doesn't actuall click
                {
                    if (__x_x_xx__xxxxx_x_xx_xx == 2) //Double
                    {
                        ____xx_x__x_xxx_____xx(true, true);
                    }
                    else
                    {
                        // Triple click: scans from the position in the -1 and +1 directions and
                        // resolves each end with its own rule value. The first and third fields
                        // get the start and the second field gets the end.
                        Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ _xxx__xxxxxxxxx_xxxx_ = ___x__xxxx___xxxx_x_x_x_(_xxxxx___x__x_x_x, -1);
                        Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ _xx_xx_xxxxx__xx_xx__x = ___x__xxxx___xxxx_x_x_x_(_xxxxx___x__x_x_x, 1);
                        _xxx__xxxxxxxxx_xxxx_ = __xx__xx_xxxxxx_x__xx_.__xxx__xx_xxxx__x_x_x_(_xxx__xxxxxxxxx_xxxx_, _x____x_____x__x_xx_x___._xxx___x___xx_____xx___x, ______xxxxxxx____x_x_, false, false, false);
                        _xx_xx_xxxxx__xx_xx__x = __xx__xx_xxxxxx_x__xx_.__xxx__xx_xxxx__x_x_x_(_xx_xx_xxxxx__xx_xx__x, _x____x_____x__x_xx_x___.___xx___xxxx_x_x_______, ______xxxxxxx____x_x_, false, false, false);
                        ____xx_x__xxx__x_xxxx_xx._xxx__xx_x___xxx_x_x_x_ = _xxx__xxxxxxxxx_xxxx_;
                        ____xx_x__xxx__x_xxxx_xx.__xx__xx__x___xxx__x_ = _xx_xx_xxxxx__xx_xx__x;
                        ____xx_x__xxx__x_xxxx_xx.___x_____xx___x_xx___x__ = _xxx__xxxxxxxxx_xxxx_;
                    }
                }
                else
                {
                    // Taken for a count of 1, or for any count when the first bool is set. The
                    // first and second fields get the same resolved caret, so the range is empty;
                    // the third field follows them only when the first bool is false.
                    ____xx_x__xxx__x_xxxx_xx._xxx__xx_x___xxx_x_x_x_ = ____xx_x__xxx__x_xxxx_xx.__xx__xx__x___xxx__x_ = __xx__xx_xxxxxx_x__xx_.__xxx__xx_xxxx__x_x_x_(_xxxxx___x__x_x_x, _x____x_____x__x_xx_x___._x__xx__x_xxxx_xxx_xx__, ______xxxxxxx____x_x_, false, false, true);
                    if (!__xx___x_xx_x_x_xxx____x)
                    {
                        ____xx_x__xxx__x_xxxx_xx.___x_____xx___x_xx___x__ = ____xx_x__xxx__x_xxxx_xx._xxx__xx_x___xxx_x_x_x_;
                    }
                }
            }

            // Runs after every path, including the link span one, and then sets a flag on a shared
            // object.
            _____xxx_____xx_x__xxxxx(false, true);
            __x_x__x_xxxxxx___xx____._xxxx_x___xx_x_x__xxxxx_ = true;
        }

        /// <summary>
        /// Finishes a press. It always clears a stored pair with nulls. Only when the press set the
        /// pressed flag does it clear that flag and the remembered element, run the unmoved-range
        /// step, end any tracking or other active interaction, and hand back the object built at
        /// press time.
        /// </summary>
        public void _xxxxx__x____x____xxxx_()
        {
            _x____x____xxxx__xxxxx_x(null, null);
            if (!____xxxxx________xx_x_)
            {
                return;
            }
            ____xxxxx________xx_x_ = false;
            _xxxx_xxx___x__x_xx___xx = null;

            // Set by a single click inside the active range. The helper gets the index values of
            // another range object's two bounds, and the flag is cleared so this runs once.
            if (_____xx_xx_x_x_xx_x_)
            {
                _xx__x_x_x__x__xxx__xxx_(_xx_x_xxx___x__xxxx_x__x.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx, _xx_x_xxx___x__xxxx_x__x.__xxx_x_x_xx_x_x_xx_x__x.__xxx_x_xxx_xxx_x_____xx);

                _____xx_xx_x_x_xx_x_ = false;
            }
            if (____x_xxxx__x____xxx_x_.___xx__x__x_x__x_x_x__x)
            {
                _xx__x_x_x__x__xxx__xxx_(____x_xxxx__x____xxx_x_._xxx_x_xx_xxx_____x___x);
                ____x_xxxx__x____xxx_x_._________xx_xxxx___xx__();
            }
            // A second kind of interaction is finished the same way: its member goes to the
            // helper, and then it is ended.
            if (_x__x_xx__xx_xx__x_x__xx._x____xxx_____xx_xx_xx_x)
            {
                _xx__x_x_x__x__xxx__xxx_(_x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_._xxxxx_x_xxx_x_x__x_);
                _x__x_xx__xx_xx__x_x__xx.__xxxxx_x_x_xxxx_xxx__x();
            }
            // Hands back the object built from the range state at press time, together with true.
            _x_x_x_x___x___x_xxx_x(___x_x__xxxx____xx__xx_x, true);
        }

        /// <summary>
        /// Completes a pending move. When no move is pending it only clears the stored pair and
        /// returns false. Otherwise it returns true, and when a target position is set it first
        /// clears the press flags and runs one of three cases.
        /// </summary>
        public bool _____x____xx_x_xxx_x____()
        {
            if (____x_xx_xxxxx___xx___x)
            {
                // Three cases with a target position. If the target lies inside the source range,
                // the helper gets that range's own indices and nothing moves. If the check on the
                // source start index passes, a callback receives the target and a new range from
                // the source bounds. Otherwise the text is moved.
                if (_x_x__x_xx_xxx_x__xx_x_x != null)
                {
                    ____xxxxx________xx_x_ = false;
                    _____xx_xx_x_x_xx_x_ = false;

                    if (__x_x___x_x___xx_x_xx_ >= _xx_x_xxx___x__xxxx_x__x.__x_xxxxx___xx__xxx__x && __x_x___x_x___xx_x_xx_ <= _xx_x_xxx___x__xxxx_x__x.__xxx_x_x_xx_x_x_xx_x__x)
                    {
                        _xx__x_x_x__x__xxx__xxx_(_xx_x_xxx___x__xxxx_x__x.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx, _xx_x_xxx___x__xxxx_x__x.__xxx_x_x_xx_x_x_xx_x__x.__xxx_x_xxx_xxx_x_____xx);
                    }
                    else if (_xxx___xxxxxxx_____xx_._x_x_xxx_x_x_xx__x__xx(_xx_x_xxx___x__xxxx_x__x.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx, true))
                    {
                        __xx__xx_xxxxxx_x__xx_.__x___x__x_xxxxxx_xxxx_(_x_x__x_xx_xxx_x__xx_x_x, new Ixlerio.______x__xx___xxx______.___xxx____xx___xx_xx__(_xx_x_xxx___x__xxxx_x__x.__x_xxxxx___xx__xxx__x, _xx_x_xxx___x__xxxx_x__x.__xxx_x_x_xx_x_x_xx_x__x));
                    }
                    else
                    {
                        // The move is bracketed by a call at its start and a closing call at its
                        // end, both on the same object and each given a helper-built string.
                        _xxx___xxxxxxx_____xx_._____xx__xxx_x_x__x____x(_xx_x_xxx___x__xxxx_x__x, _x_x_xx__x_x___xx__x_xx_("ÚÏÊÞÙÙ·¯\u0098¶«\u0083\u009F\u009A\u009AoNcyxi]QI#=980",
                            ""),
                            false);

                        // Reads the source text before the insertion call, because its length is
                        // needed to set the new range.
                        string _x_x___x_x_xxx___x = _xxx___xxxxxxx_____xx_.____x_x____xx_xx_xxxx__x(_xx_x_xxx___x__xxxx_x__x.__x_xxxxx___xx__xxx__x, _xx_x_xxx___x__xxxx_x__x.__xxx_x_x_xx_x_x_xx_x__x, false);
                        Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ _x_xxx___x_xx___x_, _x___x__x_____x_x_____;
                        bool _xxx__xxxx__xxxx__, _x_xx_xxx_x__x__;
                        _xxx___xxxxxxx_____xx_.___x_x_x_xx_xx__x_xxx__(_x_x__x_xx_xxx_x__xx_x_x, _x_x___x_x_xxx___x, _xx_x_xxx___x__xxxx_x__x, out _xxx__xxxx__xxxx__, out _x_xx_xxx_x__x__, false);
                        // The lower and upper bounds of the range state are captured after the
                        // insertion call and before the reset below. They are then used with the
                        // source range in the conditional call.
                        _x_xxx___x_xx___x_ = ____xx_x__xxx__x_xxxx_xx.________x_xx_x____xx_x_;
                        _x___x__x_____x_x_____ = ____xx_x__xxx__x_xxxx_xx.___x_x__xx_xxxx___xx;
                        _x_xxx_x_xxxxxxxx_xxxxxx();

                        // The new range starts and ends at the target, and its third field comes
                        // from a helper given the target and the length of the moved text.
                        ____xx_x__xxx__x_xxxx_xx._xxx__xx_x___xxx_x_x_x_ = _x_x__x_xx_xxx_x__xx_x_x;
                        ____xx_x__xxx__x_xxxx_xx.__xx__xx__x___xxx__x_ = _x_x__x_xx_xxx_x__xx_x_x;
                        ____xx_x__xxx__x_xxxx_xx.___x_____xx___x_xx___x__ = _xxx___xxxxxxx_____xx_.___xxxx_xxx___xx_____xxx(_x_x__x_xx_xxx_x__xx_x_x, _x_x___x_x_xxx___x.Length, true);

                        _____xxx_____xx_x__xxxxx(false, true);

                        // The conditional call runs when the setting is on, or when a per-position
                        // value is equal for the target and the captured lower bound.
                        if (__xxx_xx_x_xxx_x_x_x_xx.__x_xxx_x_x_xx_xx__x_ || _xxx___xxxxxxx_____xx_._x_x_____xxxx_____xx___x(_x_x__x_xx_xxx_x__xx_x_x) == _xxx___xxxxxxx_____xx_._x_x_____xxxx_____xx___x(_x_xxx___x_xx___x_))
                        {
                            _xxx___xxxxxxx_____xx_._x_x_______xxxxxxxx____(_x_xxx___x_xx___x_, _x___x__x_____x_x_____, _xx_x_xxx___x__xxxx_x__x, out _x_xx_xxx_x__x__, false);
                        }
                        _xxx___xxxxxxx_____xx_._x__xx___xx____xx_xx_x(_xx_x_xxx___x__xxxx_x__x,
                            _x_x_xx__x_x___xx__x_xx_("ÔñÈÜßßµ\u00AD\u0086¸©\u0081\u0099\u009C\u0098mL}wzk[WK!3':2",
                            ""));
                    }
                }
                // The stored pair is cleared with nulls on both return paths.
                _x____x____xxxx__xxxxx_x(null, null);
                return true;
            }

            _x____x____xxxx__xxxxx_x(null, null);
            return false;
        }
    }
}
