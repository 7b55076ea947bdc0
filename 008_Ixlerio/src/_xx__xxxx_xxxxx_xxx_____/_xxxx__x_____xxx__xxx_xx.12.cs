/*
 * Draws the focus and selection highlight of a sheet, restores earlier positions from a stack, and
 * animates scale and scrolling by storing start and target values with a start and end time.
 * PopPosition pops an entry, can check the selection and remap it through a view, and then calls
 * ScrollToPosition and DrawFocus. DrawFocus, SetScale and InvalidateDifference all pass rectangles
 * to one shared repaint routine. The timestamps set here are read by the three elapsed-time
 * properties at the end.
 */
#nullable disable
using SkiaSharp;
using System;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Paints the collapsed-line markers when the setting value is nonzero. It then sends the
        /// rows that need repainting to the shared rectangle routine; hideFocus or a null
        /// line-layout object skips that second part.
        /// </summary>
        internal void DrawFocus(SelectionStateSnapshot position, bool hideFocus)
        {
            ____x____xx___xxx_xx_x_();

            // A zero setting value turns marker painting off, and the same value is passed as the
            // last argument of each drawing call.
            if (MarkdownParserSettings.___xx______x_x__x_xx_x_x != 0)
            {
                _xxx__x___xx_x_xx____xx._xxxx_x_x__x__xx____x__();

                bool renderCollapsedLine = true;
                if (___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___)
                {
                    // When the token found at the begin has an empty text property, its linked
                    // token is used instead; a null result from either step skips the suppression
                    // check below.
                    var token = _xxx_x_x_____xx_x____xx(__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx);
                    if (token != null && token._xxx_xx_xxxx_x__x_x_xx == "")
                        token = token._x_xx__x__xxxx___xx_x__x;

                    // Markers are suppressed only when the resolved token is flagged and its begin
                    // and end both match the structure's begin and end exactly.
                    if (token != null && token._xx_x_xxx_x___x_xx_ && token.__xx__x__x_x__x__xxx_xxx == __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx && token._______x__xxxxxxxx_x_x == __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_)
                        renderCollapsedLine = false;

                    if (renderCollapsedLine)
                    {
                        // The begin and end rectangles are drawn with different colours, and the
                        // begin one is drawn first.
                        var tokenRect = __xx_xx___xx_x__xx__x_x_._x_xxxx_xxxx_x_x_______(__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx);
                        var focusRect = __xx_xx___xx_x__xx__x_x_._x_xxxx_xxxx_x_x_______(__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_);
                        if (MarkdownParserSettings.___xx______x_x__x_xx_x_x == _____x_xxxx__xxxx___x__._xx__xxx___x__xxx_x_x_x)
                            _xxx__x___xx_x_xx____xx._x__x___x__x_xxxxxx_xx_(tokenRect, _xx__xxxxx__xxxxxx_x_.______x___x___xx_xx__.__x_xx_xxxx_xx__xxx__, MarkdownParserSettings.___xx______x_x__x_xx_x_x);
                        else
                            _xxx__x___xx_x_xx____xx._x__x___x__x_xxxxxx_xx_(tokenRect, _xx__xxxxx__xxxxxx_x_.______x___x___xx_xx__.__x_xx_xxxx_xx__xxx__, MarkdownParserSettings.___xx______x_x__x_xx_x_x);

                        _xxx__x___xx_x_xx____xx._x__x___x__x_xxxxxx_xx_(focusRect, _xx__xxxxx__xxxxxx_x_.______x___x___xx_xx__._xx___xx__x__xxx, MarkdownParserSettings.___xx______x_x__x_xx_x_x);
                    }
                }
            }

            // When this flag is set, the field is recomputed on each call as the negation of the
            // selection's flag.
            if (___x_xxx___xxx_x_x___x__.____x_____x__x____x___)
                _xxxxxx__x_x_xx_xxx_xx_ = !___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___;

            if (!hideFocus && __xx__x_xxxxx__x__xx__ != null)
            {
                // This narrow path runs only when neither the given position's range nor the
                // current position's range passes the check, the selection flag is set and the
                // position has a selection. It repaints just the rows between the selection ends
                // and the focus/last-child pair, not the whole span.
                if (!(__x_xx_xx_x____x_xx____x.__xx___xxx__x_x_xx_(position._x_x__x____x_xxx__x_xx, position.____xx_x_x__x___x__xx_x_) || __x_xx_xx_x____x_xx____x.__xx___xxx__x_x_xx_(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx, __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_)) && ___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___ && position.HasSelection)
                {
                    var fromToken = position._x_x__x____x_xxx__x_xx; // begin
                    var toToken = position.____xx_x_x__x___x__xx_x_; // end

                    var focusToken = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x; // focus
                    var lastChildToken = ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx; // last child

                    if (fromToken != focusToken)
                    {
                        int fromN, toN;
                        if (fromToken < focusToken)
                        {
                            fromN = fromToken.Line;
                            toN = focusToken.Line;
                        }
                        else
                        {
                            fromN = focusToken.Line;
                            toN = fromToken.Line;
                        }

                        // Every repaint rectangle covers the full sheet width plus the horizontal
                        // offset. It runs from the top of the first line to the bottom of the last
                        // line plus padding, and the whole rectangle is shifted by the vertical
                        // offset.
                        __xx_xxx__xxxx_x_xx_x_(new SKRect(
                             _x_x___xxx_x_xxxx_x_x___,
                            __xx__x_xxxxx__x__xx__.__x_x_x_xxxx___xxx__xx_x(fromN) + _xx_xx_x___xxxx_xxxx_xx,
                             ___________xx_xxxx_ + _x_x___xxx_x_xxxx_x_x___,
                            __xx__x_xxxxx__x__xx__._xx_x_xx____x__x_xx_x__x(toN) + _x____xxxx___x_xxxxxx___ + _xx_xx_x___xxxx_xxxx_xx));
                    }

                    // Equal tokens leave no gap between the end and the last child, so no
                    // rectangle is sent.
                    if (toToken != lastChildToken)
                    {
                        int fromN, toN;
                        if (toToken < lastChildToken)
                        {
                            fromN = toToken.Line;
                            toN = lastChildToken.Line;
                        }
                        else
                        {
                            fromN = lastChildToken.Line;
                            toN = toToken.Line;
                        }

                        __xx_xxx__xxxx_x_xx_x_(new SKRect(
                             _x_x___xxx_x_xxxx_x_x___,
                            __xx__x_xxxxx__x__xx__.__x_x_x_xxxx___xxx__xx_x(fromN) + _xx_xx_x___xxxx_xxxx_xx,
                             ___________xx_xxxx_ + _x_x___xxx_x_xxxx_x_x___,
                            __xx__x_xxxxx__x__xx__._xx_x_xx____x__x_xx_x__x(toN) + _x____xxxx___x_xxxxxx___ + _xx_xx_x___xxxx_xxxx_xx));
                        return;
                    }
                }
                else
                {
                    // With the flag set, the stale area is the span from focus to last child;
                    // without it, only the rectangle of the selection's start point is stale.
                    if (___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___)
                    {
                        __xx_xxx__xxxx_x_xx_x_(new SKRect(
                             _x_x___xxx_x_xxxx_x_x___,
                            __xx__x_xxxxx__x__xx__.__x_x_x_xxxx___xxx__xx_x(___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Line) + _xx_xx_x___xxxx_xxxx_xx,
                             ___________xx_xxxx_ + _x_x___xxx_x_xxxx_x_x___,
                            __xx__x_xxxxx__x__xx__._xx_x_xx____x__x_xx_x__x(___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx.Line) + _x____xxxx___x_xxxxxx___ + _xx_xx_x___xxxx_xxxx_xx));
                    }
                    else
                    {
                        __xx_xxx__xxxx_x_xx_x_(__xxxx_xx__x__x___xxxx_x(___xx_xxx_xx_x_xx_x_x__x.Start));
                    }

                    // A position with a selection has its whole span from begin line to end line
                    // repainted; a caret-only position gets just its start rectangle.
                    if (position.HasSelection)
                    {
                        __xx_xxx__xxxx_x_xx_x_(new SKRect(
                             _x_x___xxx_x_xxxx_x_x___,
                            __xx__x_xxxxx__x__xx__.__x_x_x_xxxx___xxx__xx_x(position._x_x__x____x_xxx__x_xx.Line) + _xx_xx_x___xxxx_xxxx_xx,
                             ___________xx_xxxx_ + _x_x___xxx_x_xxxx_x_x___,
                            __xx__x_xxxxx__x__xx__._xx_x_xx____x__x_xx_x__x(position.____xx_x_x__x___x__xx_x_.Line) + _x____xxxx___x_xxxxxx___ + _xx_xx_x___xxxx_xxxx_xx));
                        return;
                    }
                    __xx_xxx__xxxx_x_xx_x_(__xxxx_xx__x__x___xxxx_x(position.Start));
                }
            }
        }

        /// <summary>
        /// Pops the top entry and returns false, doing nothing more, when its snapshot equals the
        /// current position. Otherwise it can validate, then scrolls, redraws focus for the popped
        /// snapshot with its stored collapsed flag, notifies, and returns true.
        /// </summary>
        bool PopPosition(bool immediate = false, bool validate = true)
        {
            var x = _xxxxxx___xxxx__xx__x.Pop();
            var y = x._xxxxx___xxxx_xxx_;
            var collapsed = x._xxx__x___xxxx_xx__xxx;

            if (__x__xxx_________x__x_xx != y)
            {
                // With validate false, the checks, the logging and the Start/End/Caret remapping
                // below are all skipped.
                if (validate)
                {
                    // The checks run in order: first the selection's focus/last-child range, then
                    // the popped snapshot's range. The selection is remapped only when the first
                    // check holds and the second fails.
                    if (___x_xxx___xxx_x_x___x__._x__xx_xxxxxx_x___x_xxx(___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x, ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx, true, true))
                    {
                        if (___x_xxx___xxx_x_x___x__._x__xx_xxxxxx_x___x_xxx(y._x_x__x____x_xxx__x_xx, y.____xx_x_x__x___x__xx_x_, true, true))
                        {
                            __x_x______x_xx_x_xxxx__.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_________xx_x_x__x__x__x("G~`jOU\u000E\\Oc%$,\u007F\t\u000BT\u0019íüþóí\u0085ÍÝÞá¿®¥ý\u008B\u009E\u0086Ùnn/trQEVJ`7<<3\u0011J\u0005\u0017_ååõõÅÌ", "o/,9\u0089¹¾"), Array.Empty<object>()), 5710);
                        }
                        else
                        {
                            // The selection is remapped through the view whose index is found for
                            // the snapshot's begin. An index of -1 makes the code re-read the
                            // views once and repeat the lookup, and it then throws whatever the
                            // second result is.
                            var views = ___x_xxx___xxx_x_x___x__.__xxxx___xxx_xx___x_x_x();
                            int index = _x_x_xxx_xx_____xxx_x_x_.____xx___x_x__xx__xxx_x_(y._x_x__x____x_xxx__x_xx, views);
                            if (index == -1)
                            {
                                views = ___x_xxx___xxx_x_x___x__.__xxxx___xxx_xx___x_x_x();
                                index = _x_x_xxx_xx_____xxx_x_x_.____xx___x_x__xx__xxx_x_(y._x_x__x____x_xxx__x_xx, views);
                                throw new Exception(_________xx_x_x__x__x__x("Ryq\u0001Y\u0014]+'4w*\r\tS\u001B¡þîúôÀ\u008BÀØ®\u00A0«õº\u008C\u0098Ñ\u008Chb.viQY^J\u001F595)\u0016\0\u001E\u0010^õãàóÕÁÀØ\u009D", "©bó\u0011%") + y._x_x__x____x_xxx__x_xx);
                            }

                            var view = views[index];
                            // Start, End and Caret each pass through the same view method, so all
                            // three stay consistent with that one view.
                            ___xx_xxx_xx_x_xx_x_x__x.Start = view._xxx_xxxx_xx__xx____x__x(___xx_xxx_xx_x_xx_x_x__x.Start);
                            ___xx_xxx_xx_x_xx_x_x__x.End = view._xxx_xxxx_xx__xx____x__x(___xx_xxx_xx_x_xx_x_x__x.End);
                            ___xx_xxx_xx_x_xx_x_x__x.Caret = view._xxx_xxxx_xx__xx____x__x(___xx_xxx_xx_x_xx_x_x__x.Caret);
                            __x_x______x_xx_x_xxxx__._x_x__xxxxx_xxxxxxx(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_________xx_x_x__x__x__x("q$8;v>\u0011\u0019\u0001\u0016ò§çû¼ÁÅÄÖÛµí", "c&;u") + ___xx_xxx_xx_x_xx_x_x__x, Array.Empty<object>()), 5724);
                        }
                    }

                    // After any remapping, the current position's range is checked again and is
                    // logged when it passes the check.
                    if (___x_xxx___xxx_x_x___x__._x__xx_xxxxxx_x___x_xxx(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx, __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_, true, true))
                        __x_x______x_xx_x_xxxx__.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_________xx_x_x__x__x__x("", "") + __x__xxx_________x__x_xx, Array.Empty<object>()), 5729);
                }

                // Scrolling targets the current position field with sliding turned off, while
                // DrawFocus and the notification receive the popped snapshot.
                ScrollToPosition(__x__xxx_________x__x_xx, immediate, false);
                DrawFocus(y, collapsed);
                __xx_xx___xx_x__xx__x_x_.__xx____xxx_x_x___x_x_xx(this, y, collapsed);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Both methods forward the current position: the text opens a group and the command closes
        /// it.
        /// </summary>
        void ApplyText(string text, bool flag = false) => ___x_xxx___xxx_x_x___x__.OpenGroup(__x__xxx_________x__x_xx, text, flag);
        void ApplyCommand(string command) => ___x_xxx___xxx_x_x___x__.CloseGroup(__x__xxx_________x__x_xx, command);

        /// <summary>
        /// An animated call stores the current scale as the start, the requested scale as the
        /// target, and a start and end time one configured duration apart; it leaves the drawn
        /// scale unchanged. An immediate call sets all three scale fields and both times at once,
        /// then recomputes and repaints the visible area.
        /// </summary>
        void SetScale(float scale, bool animate)
        {
            if (animate)
            {
                _x_xxx____xxx_x_x__x_xxx = _xx_xx___x_xx_____x_xxx;
                ___xxx__xx_x___x_xxxx__x = scale;
                var t = TimeSpan.FromMilliseconds(MarkdownLayoutMetrics.______x__x_xx_xx__xxx_);
                __x_xxx__xx_x_x____xx = DateTime.UtcNow;
                _xxxx_xx_x____x_x_xx___ = __x_xxx__xx_x_x____xx + t;
                return;
            }

            _x_xxx____xxx_x_x__x_xxx = ___xxx__xx_x___x_xxxx__x = _xx_xx___x_xx_____x_xxx = scale;
            __x_xxx__xx_x_x____xx = _xxxx_xx_x____x_x_xx___ = DateTime.UtcNow;
            _x_x__xxxx_xxxxx_x____xx = ComputeVisibleArea();
            __xx_xxx__xxxx_x_xx_x_(_x_x__xxxx_xxxxx_x____xx);
        }

        /// <summary>
        /// Shifts the rectangle from the source object up by an offset, then widens it vertically
        /// by a margin on each side. For example, top 0, bottom 600, offset 100 and margin 50 give
        /// top -150 and bottom 550. It also overwrites the field that it returns.
        /// </summary>
        SKRect ComputeVisibleArea()
        {
            _x_x__xxxx_xxxxx_x____xx = __x_xxx_x_x____xx___x__._x__xx_xxxx___xx__x_xxxx();
            _x_x__xxxx_xxxxx_x____xx.Top -= _xxxx_x_xxxx_xxx___xxx_x;
            _x_x__xxxx_xxxxx_x____xx.Bottom -= _xxxx_x_xxxx_xxx___xxx_x;
            _x_x__xxxx_xxxxx_x____xx.Top -= MarkdownLayoutMetrics._xxx_xxx_x__xx_x__x__;
            _x_x__xxxx_xxxxx_x____xx.Bottom += MarkdownLayoutMetrics._xxx_xxx_x__xx_x__x__;
            return _x_x__xxxx_xxxxx_x____xx;
        }

        /// <summary>
        /// Subtracts each area from the other and sends every resulting rectangle, from both
        /// directions, to the shared repaint routine.
        /// </summary>
        void InvalidateDifference(SKRect oldArea, SKRect newArea)
        {
            var removed = _x___xxx_x__x__xxx_xx__.Subtract(oldArea, newArea);
            var added = _x___xxx_x__x__xxx_xx__.Subtract(newArea, oldArea);
            added.AddRange(removed);
            foreach (var change in added)
                __xx_xxx__xxxx_x_xx_x_(change);
        }

        /// <summary>
        /// Starts an animated move from the current target rectangle to the new one only when a
        /// reference rectangle exists, the call is not immediate, the setting allows it and the
        /// distance is under the limit. In every other case all three rectangles snap to the new
        /// position, with a start and end time that are equal.
        /// </summary>
        void ScrollToPosition(SelectionStateSnapshot position, bool immediate, bool allowSlide)
        {
            bool foundCached = false;
            if (!___xx_xx_x___xx___x____.IsEmpty && !immediate && MarkdownParserSettings.___xx__x_____x_x_xx_xxx_)
            {
                // changed is computed before the current target is replaced. It is true when an
                // earlier animated move has left the current target away from the reference
                // rectangle, which within this method only the snap path resets.
                bool changed = _x_xx__xxxxx___x__x__ != ___xx_xx_x___xx___x____;
                _xxxx_____x_x_xx____xx_ = _x_xx__xxxxx___x__x__;
                _x_xx__xxxxx___x__x__ = GetPositionRect(position);

                if (_xxxx_____x_x_xx____xx_ != _x_xx__xxxxx___x__x__)
                {
                    var distance = _x___xxx_x__x__xxx_xx__._x__xx____xxx_xx___xx(_xxxx_____x_x_xx____xx_, _x_xx__xxxxx___x__x__);
                    // A distance at or above the limit skips the animation, records the mark time
                    // that IsRecentlyMarked reads, and falls through to the snap.
                    if (distance < MarkdownLayoutMetrics.__x_x____x_x__x__xx__x__)
                    {
                        TimeSpan t;
                        // Durations come in tiers: large distances take the first duration,
                        // middling ones the second and short ones the third.
                        if (distance > MarkdownLayoutMetrics.__x____x__x_xx_xx__x___x)
                            t = TimeSpan.FromMilliseconds(MarkdownLayoutMetrics.___x_xx_x_x________xxx);
                        else if (distance > MarkdownLayoutMetrics._x__xxxxxxx___x_xx_____x)
                            t = TimeSpan.FromMilliseconds(MarkdownLayoutMetrics._xxxxx__xx____xx__x__x__);
                        else
                            t = TimeSpan.FromMilliseconds(MarkdownLayoutMetrics._x___x_x_xx_x______xxx_x);

                        __x________x__xxx_x_xxx = DateTime.UtcNow;
                        _x_x______x_xxx_xx___ = __x________x__xxx_x_xxx + t;
                        // This flag needs the setting, a distance beyond its own threshold and
                        // changed being false.
                        _____xxxx_x__x____x___ = MarkdownParserSettings.___xx_x_xxx_x_xx_xxx____ && distance > MarkdownLayoutMetrics._xx____x_x_xxxx_xxx__x_x && !changed;
                        // Sliding is allowed only when the caller permits it and the old rectangle
                        // lies left of the new one with its vertical middle between the new
                        // rectangle's top and bottom, which is a move to the right on the same
                        // line.
                        _____xxx___xxx__xx______ = allowSlide && _xxxx_____x_x_xx____xx_.Right < _x_xx__xxxxx___x__x__.Right && _xxxx_____x_x_xx____xx_.MidY > _x_xx__xxxxx___x__x__.Top && _xxxx_____x_x_xx____xx_.MidY < _x_xx__xxxxx___x__x__.Bottom;
                        __xx__x____xxxxxx___xxx_ = 0;
                        __xxx_______x___xx_xxxx = 0;
                        // Only one speed is set and the other stays 0. A ratio under 1.5 gives a
                        // horizontal speed of the left-edge gap divided by 100, otherwise a
                        // vertical speed of the top-edge gap divided by 30; a horizontal gap of
                        // 250 gives 2.5.
                        if (_x___xxx_x__x__xxx_xx__._x_______xx____x_xx__(_xxxx_____x_x_xx____xx_, _x_xx__xxxxx___x__x__) < 1.5)
                            __xx__x____xxxxxx___xxx_ = Math.Abs(_xxxx_____x_x_xx____xx_.Left - _x_xx__xxxxx___x__x__.Left) / 100f;
                        else
                            __xxx_______x___xx_xxxx = Math.Abs(_xxxx_____x_x_xx____xx_.Top - _x_xx__xxxxx___x__x__.Top) / 30f;

                        foundCached = true;
                    }
                    else
                    {
                        __x_xxx_xx_xx_x__x_x_xx();
                    }
                }
            }

            // This is also reached when the new rectangle equals the old one, so an unchanged
            // target simply resets its times.
            if (!foundCached)
            {
                _xxxx_____x_x_xx____xx_ = _x_xx__xxxxx___x__x__ = ___xx_xx_x___xx___x____ = GetPositionRect(position);
                __x________x__xxx_x_xxx = _x_x______x_xxx_xx___ = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Repaints the previously stored row first if it changed recently, then stores the new row
        /// and the current time. Setting the other timestamp to DateTime.MinValue makes IsPastDelay
        /// true on its next read, because the elapsed time becomes very large.
        /// </summary>
        public void ___x_xxxxx___x___x______(int row)
        {
            if (IsRowChangeRecent)
                __xx_xxx__xxxx_x_xx_x_(_xxxxx____xx_xx____xxxx(_xx_x_xxxxxx______xx_xxx));

            _xx_x_xxxxxx______xx_xxx = row;
            _xx_xx____xx_x_xx______ = DateTime.UtcNow;
            _xx_x___x_x____xxx__xxx = DateTime.MinValue;
        }

        public void __x_xxx_xx_xx_x__x_x_xx() => ______xxx__xxxx___xxxx_x = DateTime.UtcNow;

        /// <summary>
        /// A collapsed position returns the start rectangle. When the start's vertical middle lies
        /// between the end rectangle's top and bottom, the two rectangles are combined. Otherwise
        /// the result is a column as wide as the start, centred on the sheet width and running from
        /// the start's top to the end's bottom; for example, width 800 and start width 10 give left
        /// 395 and right 405.
        /// </summary>
        SKRect GetPositionRect(SelectionStateSnapshot position)
        {
            var tokenRect = __xxxx_xx__x__x___xxxx_x(position.Start);
            if (position.Start == position.End)
                return tokenRect;
            var focusRect = __xxxx_xx__x__x___xxxx_x(position.End);
            if (tokenRect.MidY > focusRect.Top && tokenRect.MidY < focusRect.Bottom) return _x___xxx_x__x__xxx_xx__._x__xx__xx_x___xxx___x_(tokenRect, focusRect);
            return new SKRect(___________xx_xxxx_ / 2 - tokenRect.Width / 2f, tokenRect.Top, ___________xx_xxxx_ / 2 + tokenRect.Width / 2f, focusRect.Bottom);
        }

        /// <summary>
        /// The 1.1 factor gives a ten percent margin past the configured duration before the mark
        /// stops counting as recent.
        /// </summary>
        bool IsRecentlyMarked
            => (DateTime.UtcNow - ______xxx__xxxx___xxxx_x).TotalMilliseconds
               < MarkdownLayoutMetrics.__x__xxx__x_x__x____ * 1.1f;

        bool IsRowChangeRecent
            => (DateTime.UtcNow - _xx_xx____xx_x_xx______).TotalMilliseconds
               < MarkdownLayoutMetrics._xx___x_x_x__x__xxx_xxx_ * 1.1f;

        /// <summary>
        /// The comparison is strictly greater, so an elapsed time exactly equal to the delay still
        /// counts as not past.
        /// </summary>
        bool IsPastDelay
            => (DateTime.UtcNow - _xx_x___x_x____xxx__xxx).TotalMilliseconds
               > MarkdownLayoutMetrics._xxxx_x__x___xx___xx_xx;
    }
}
