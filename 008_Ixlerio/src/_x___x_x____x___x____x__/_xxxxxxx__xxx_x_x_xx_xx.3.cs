/*
 * Draws one frame of a sheet onto a SkiaSharp canvas and returns the height that the layout pass
 * computes at the start. The main method runs layout first to get the height and the visible line
 * range, then paints in layers: background, separators, marked ranges, cursor and selection, timed
 * flashes, overlays, hover or cursor feedback, an optional image block, and finally hover
 * descriptions. Later layers paint over earlier ones, so the order of the blocks sets what ends up
 * on top. Several fields carry state between frames, such as cursor centre points, timestamps that
 * drive fades, and rectangles that the description step clears and refills. The two private
 * helpers supply the text for a hovered position and the popup picture for a run.
 */
using System;
using SkiaSharp;
namespace Ixlerio._x___x_x____x___x____x__
{
    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Renders the sheet into the specified rectangle and returns the computed height.
        /// </summary>
        public float ___xx__x_x________x_x_x_(
            SKCanvas canvas,
            SKRect rect,
            bool measureOnly,
            bool editMode,
            bool hideCaret,
            out bool? animating,
            bool skipBackground = false)
        {
            var stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();

            _xx__xxxx__xx_xx_x_x();

            // The adjusted rectangle replaces the argument, so layout, background, separators and
            // both overlay passes all use the adjusted bounds rather than the caller's.
            rect = RectOperations.__x_________xxxxxx_x____(rect);

            int firstIndex, lastIndex;
            // Layout comes first because its outputs drive the rest of the method: the returned
            // height is what the method returns, and firstIndex/lastIndex bound the marked-range
            // loop below, with lastIndex excluded. That loop treats each stored range's second
            // item as inclusive and passes Item2 + 1 as the end, so a range (3, 5) on a line is
            // drawn from 3 up to 6.
            var height = ___xxxxxxxx__xx_x_x__x_(
                rect,
                measureOnly,
                editMode,
                hideCaret,
                out firstIndex,
                out lastIndex,
                out var layoutAnimating,
                -1);
            // Animation is reported only when layout reports it and lastIndex is at least the
            // count minus one. With a count of 10, lastIndex 9 keeps a true value, while lastIndex
            // 5 turns it into false. A null from layout stays null.
            animating = layoutAnimating.HasValue
                        ? (bool?)(layoutAnimating.Value && !(lastIndex < ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x - 1))
                        : null;


            //  Background
            if (!skipBackground)
            {
                // Skipping the fill leaves whatever the caller has already drawn under the sheet
                // visible.
                canvas.DrawRect(rect, ___xx__xxxx_x__xxx_xx_x);
            }

            // This is drawn before the separators and all later layers, so anything painted
            // afterwards lies on top of it.
            ___xx_xx__x__x_x_____x_x._x____xxxx_xxxxxxx__xx_x(canvas, rect, _xx__xx_x_x__xx_x____ && !____x__x_x____x___xx_xx_._xxxx__x__x_x__x__xx_);

            //  Separators between columns
            if (!____xx_xxxx_xx_xxxxxxx)
            {
                __xxxxxx_x_xx___xx___xxx(canvas, rect);
            }

            //  Draw the marked ranges of the visible lines.
            for (int index = firstIndex; index < lastIndex; index++)
                if (_xx_valleren_xx.ContainsKey(index))
                    foreach (var range in _xx_valleren_xx[index])
                        __xx_x___x___xxx__x_xx_(
                            canvas,
                            rect,
                            new _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(index, range.Item1),
                            new _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(index, range.Item2 + 1),
                            ___xxxxx_x_x__xxx_x__xx_,
                            false,
                            null);

            // Both rectangles start empty so they have a defined value when the cursor block is
            // skipped; the later comparison of the two only runs under the same flag, after they
            // have been set.
            var cursorRect = SKRect.Empty;
            var secondCursorRect = SKRect.Empty;
            if (!__x_____xxx_x__xxx_x_xx_)
            {
                //  The cursor...
                cursorRect = _x___xxxx__x__xx_xxx___(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx);
                // The centre of the main cursor rectangle is stored in a field each frame, so
                // other code reading the point sees the position from the last draw.
                ______x_x_xx_xx_xxxxx___.X = cursorRect.MidX;
                ______x_x_xx_xx_xxxxx___.Y = cursorRect.MidY;

                //  The 2nd cursor.
                secondCursorRect = _x___xxxx__x__xx_xxx___(_xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x);
                // The second cursor's centre is stored the same way as the first.
                __xx_xx__x_______x__x___.X = secondCursorRect.MidX;
                __xx_xx__x_______x__x___.Y = secondCursorRect.MidY;

                //  Reset?
                if (__xx_xx_xx_x_x_x__xxx__._x_xx_x_x_xx__x_xxxx_x)
                {
                    // The flag is cleared first, so this capture of both cursors' current X values
                    // happens once per request and not on every frame.
                    __xx_xx_xx_x_x_x__xxx__._x_xx_x_x_xx__x_xxxx_x = false;
                    __xx_xx_xx_x_x_x__xxx__._x__xx__x_x_x_xx_xxx_x = ______x_x_xx_xx_xxxxx___.X;
                    __xx_xx_xx_x_x_x__xxx__.__x__xx______xxxx_xx__x_ = __xx_xx__x_______x__x___.X;
                }

                if (_xxx____xx_x_xx__xxxxx.___x___x___xxx____x_xx_x)
                {
                    // The same range is drawn by one of two routines, with a different paint for
                    // each, depending on the flag.
                    if (_x_x_____xx__xx_x____x_x._x_xxxxxx__xx_xxxxx_xx_x)
                        ____xxx__x_x__xx____x_x_(canvas, rect,
                            _xxx____xx_x_xx__xxxxx._x___xxxxx_x___xxx_xx_x, _xxx____xx_x_xx__xxxxx._xxxxx____xxxxxx_x_xxxx,
                            __x__x_x___xxxxx_x_xx___, false);
                    else
                        __xx_x___x___xxx__x_xx_(canvas, rect,
                            _xxx____xx_x_xx__xxxxx._x___xxxxx_x___xxx_xx_x, _xxx____xx_x_xx__xxxxx._xxxxx____xxxxxx_x_xxxx,
                            _x_xxxx_xx_x_x_x_xx__, false, null);
                }

                // The text paint colour is chosen from two theme colours by a flag before the
                // range text is drawn; the markup block further down reuses the same paint with
                // another colour.
                if (_xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_)
                {
                    //  Set text color.
                    if (____x__x_x____x___xx_xx_._xxxx__x__x_x__x__xx_)
                        __x_xxxxxxx______xx.Color = __x_xx___x_xx_x__x__._x_xx____xxxx___x_xx__x_;
                    else
                        __x_xxxxxxx______xx.Color = __x_xx___x_xx_x__x__._xxx____x_xx_x_xx__xx_x_;

                    //  The text.
                    __xx_x___x___xxx__x_xx_(canvas, rect,
                        _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_, _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____,
                        __x_xxxxxxx______xx, true, ____x_x_xxxx_x__xxx_____);
                }
            }

            //  Fading flash.
            if (_xxx__xx_x__x_x__xxx_x_ != DateTime.MinValue)
            {
                // The flash fades linearly: the progress is the elapsed time divided by the
                // duration, and the alpha is the colour's alpha times (1 - progress). With a 300
                // ms duration and 75 ms elapsed, progress is 0.25 and three quarters of the alpha
                // remains. Once the duration has passed, nothing is drawn.
                var elapseFlash = DateTime.UtcNow - _xxx__xx_x__x_x__xxx_x_;
                var flashMs = (float)elapseFlash.TotalMilliseconds;
                if (flashMs < _xx_____x_x__x_x_xxx___x._xx_xx_____xx__x_xx_xxxx)
                {
                    var flashProgress = flashMs / _xx_____x_x__x_x_xxx___x._xx_xx_____xx__x_xx_xxxx;
                    var flashRect = __xxxx____x_x___xx__xx_x(_x_x__xx_____________xxx);
                    __xxx_x__xxxxxx_x___x.Color = __x_xx___x_xx_x__x__._x_xx_xx__x_xxxx____xx_.WithAlpha(
                        (byte)(__x_xx___x_xx_x__x__._x_xx_xx__x_xxxx____xx_.Alpha * (1f - flashProgress)));
                    canvas.DrawRect(flashRect, __xxx_x__xxxxxx_x___x);
                    // This timestamp is set to now on every frame in which the flash is still
                    // visible.
                    ____x___xxx_x_xx____ = DateTime.UtcNow;
                }
            }

            // This call runs twice, once here with false and again after the image block with
            // true, so its second pass lies above everything drawn in between.
            ___xxxxx__x_xxxx___x_._xx____x_x_____x_x_xxx__(canvas, rect, false, _xxx_xxxx_xx__x_x__x_xx_, _x___x_____x____x____x_);

            //  Show layout rectangles, when activated.
            if (_____x___x__x_x__xxxx__x.__xxx__xxxx_x___x_x_x_x)
            {
                canvas.DrawRect(_____x___x__x_x__xxxx__x.__x____xxxx__x___xx___x(), ___xx_xx_xx___xx____xx._xx___xxxx_xx___xx_);
            }

            if (_____x___x__x_x__xxxx__x._xx__xxx_____x____x__xx)
            {
                // The same rectangle routine is called with false and then with true, and each
                // result is drawn in its own paint.
                canvas.DrawRect(_____x___x__x_x__xxxx__x._x_xxx_____xx_xx__x_x(false), ___xx_xx_xx___xx____xx._x__xxx_xxxxx_x__xxxxx_x);

                canvas.DrawRect(_____x___x__x_x__xxxx__x._x_xxx_____xx_xx__x_x(true), ___xx_xx_xx___xx____xx.___x_xxxxx___x___xxx___);

                if (_____x___x__x_x__xxxx__x.__xx_x____x___xxxxx())
                {
                    canvas.DrawRect(_____x___x__x_x__xxxx__x.__x_x_xxxxxxx__xxxxx_xx_(), ___xx_xx_xx___xx____xx.__xx_x__x_xx_x__x_xx_xx);
                }
            }

            // -----------------------------
            // ====   DRAWING MARKUP   ====
            // -----------------------------

            if (_xxx_xx__x____xxxxxxxx__)
            {
                // When active, this redraws the same text range as the cursor block but in a
                // different colour, painting over the earlier text.
                __x_xxxxxxx______xx.Color = __x_xx___x_xx_x__x__._x____xxxxxx__x_xx_xxx;
                __xx_x___x___xxx__x_xx_(canvas, rect,
                    _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_, _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____,
                    __x_xxxxxxx______xx, true, ____x_x_xxxx_x__xxx_____);
            }

            //  Hover feedback.
            if (__xx____xx_x_xx_xxxx___x != null)
            {
                // A hover position takes precedence: while it is set, the cursor flash, waiting
                // bar and cursor drawing in the else branch are all skipped for this frame.
                var hoverRect = _x___xxxx__x__xx_xxx___(__xx____xx_x_xx_xxxx___x);
                ___xx_x_x_xx___x_xx_xxx(canvas, hoverRect, _x__xx_x____xxxx____x_xx);
            }
            else
            {
                //  Flash the cursor.
                if (!__x_____xxx_x__xxx_x_xx_ && _x___x_____x__xxxx_xxx__ != DateTime.MinValue)
                {
                    // The cursor flash works like the fading flash: progress runs from 0 to 1 over
                    // its duration and gs = 1 - progress shrinks towards 0.
                    var elapsed = DateTime.UtcNow - _x___x_____x__xxxx_xxx__;
                    var ms = (float)elapsed.TotalMilliseconds;
                    if (ms < _xx_____x_x__x_x_xxx___x._x___xx____xx_x_x_x_xxx_)
                    {
                        // Clearing this flag lets the cursor-drawing branch further down run in
                        // this same frame.
                        __x_x_x__x__xxxxxxx_x_ = false;
                        var progress = ms / _xx_____x_x__x_x_xxx___x._x___xx____xx_x_x_x_xxx_;
                        var highlight = _x___xxxx__x__xx_xxx___(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx);
                        // Both vertical lines and the filled area are pushed out from the cursor
                        // rectangle by constants times gs, so they close in on the cursor as time
                        // passes. At progress 0.5 each offset is half its starting size. The
                        // filled area also gets a fixed extra width on each side that does not
                        // shrink.
                        var gs = 1f - progress;
                        //  Left vertical line...
                        canvas.DrawLine(highlight.Left - _xx_____x_x__x_x_xxx___x._x_xxxx_x_x_x_x__xxx_xx_ * gs, highlight.Top - _xx_____x_x__x_x_xxx___x.___x_x_xx_x____xxx_xxx * gs,
                            highlight.Left - _xx_____x_x__x_x_xxx___x._x_xxxx_x_x_x_x__xxx_xx_ * gs, highlight.Bottom + _xx_____x_x__x_x_xxx___x.___x_x_xx_x____xxx_xxx * gs, _x______xx_x____xxx_xxxx);

                        //  Right vertical line...
                        canvas.DrawLine(highlight.Right + _xx_____x_x__x_x_xxx___x._x_xxxx_x_x_x_x__xxx_xx_ * gs, highlight.Top - _xx_____x_x__x_x_xxx___x.___x_x_xx_x____xxx_xxx * gs,
                            highlight.Right + _xx_____x_x__x_x_xxx___x._x_xxxx_x_x_x_x__xxx_xx_ * gs, highlight.Bottom + _xx_____x_x__x_x_xxx___x.___x_x_xx_x____xxx_xxx * gs, _x______xx_x____xxx_xxxx);

                        //  Filled area.
                        var pr = new SKRect(
                            highlight.Left - _xx_____x_x__x_x_xxx___x._x_xxxx_x_x_x_x__xxx_xx_ * gs - _xx_____x_x__x_x_xxx___x.__x__x_x__x_x__xxx_xx_xx,
                            highlight.Top - _xx_____x_x__x_x_xxx___x.___x_x_xx_x____xxx_xxx * gs,
                            highlight.Right + _xx_____x_x__x_x_xxx___x._x_xxxx_x_x_x_x__xxx_xx_ * gs + _xx_____x_x__x_x_xxx___x.__x__x_x__x_x__xxx_xx_xx,
                            highlight.Bottom + _xx_____x_x__x_x_xxx___x.___x_x_xx_x____xxx_xxx * gs);
                        _xxxxxx_xxx_xxxx___x___x(pr);
                    }
                }

                if (!__x_____xxx_x__xxx_x_xx_)
                {
                    if (____x__x_x____x___xx_xx_._xxxx__x__x_x__x__xx_ || ____x__x_x____x___xx_xx_.__x___xxx_x_x_x_x__x_x__)
                    {
                        //  Tooltip animation
                        if (_x____x___x___x_xxx_xx__ == null)
                        {
                            // While the stored time is still in the future, only a waiting bar is
                            // drawn, plus an optional rectangle coloured from the cursor position
                            // and a trail of faint rectangles.
                            if (_xxxxx___xx_xx___x_x_x_x_ > DateTime.UtcNow)
                            {
                                //  Just a "waiting" bar.
                                ___xx_x_x_xx___x_xx_xxx(canvas, _xx__xx_x________xxxxx_, _x__xx_x____xxxx____x_xx);
                                if (_x_x___x_xx__xx_x__x_xx_)
                                {
                                    _xxxx_x__x_______x__.Color = _x__x__x_xx__x_x_x___xxx(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx);
                                    canvas.DrawRect(_x__x__xx__xx_x_x_x__x_(_xx__xx_x________xxxxx_, _xxxx_xx_x___x_x__xx_xx), _xxxx_x__x_______x__);
                                }
                                // Each trail rectangle's alpha is the previous one times 0.98,
                                // starting from 14: 13.72, 13.45, 13.18, 12.91, which truncate to
                                // bytes 13, 13, 13, 12. Later rectangles in the collection are
                                // drawn fainter.
                                var df = 14f;
                                // Iterating a copy made with ToArray means that changes to the
                                // collection during drawing do not affect this loop.
                                foreach (var dn in _x_x_x_xxx__x_______xx.ToArray())
                                {
                                    df *= 0.98f;
                                    _xxx_x__x_____xx_xx___x_.Color = __x_xx___x_xx_x__x__._xx_x__xx_x_xxxxx_x___xx.WithAlpha((byte)df);
                                    canvas.DrawRect(dn, _xxx_x__x_____xx_xx___x_);
                                }
                            }
                            else
                            {
                                // Once the wait is over, this call runs before the cursor is
                                // drawn, with true and false as its flags.
                                __x__x_xx___x__x_x__xx__(_xxx_xxxx_xx__x_x__x_xx_, true, false);

                                if (!__x_x_x__x__xxxxxxx_x_)
                                    if (__xx____x_____x_xxxx_x)
                                    {
                                        // When this flag is set, a single rectangle at a third
                                        // position is drawn instead of the two cursors.
                                        var rr = _x___xxxx__x__xx_xxx___(_xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__);
                                        ___xx_x_x_xx___x_xx_xxx(canvas, rr, _x__xx_x____xxxx____x_xx);
                                    }
                                    else if (cursorRect == secondCursorRect)
                                    {
                                        // When both cursors resolve to the same rectangle, it is
                                        // drawn once.
                                        ___xx_x_x_xx___x_xx_xxx(canvas, cursorRect, _x__xx_x____xxxx____x_xx);
                                    }
                                    else
                                    {
                                        //  Two rectangles that don't overlap.
                                        if (_xx_____x_x__x_x_xxx___x.__x__x_x__x_x__xxx_xx_xx >= 2)
                                        {
                                            // When the spacing constant is at least 2, the facing
                                            // edges of the two cursor rectangles are each pulled
                                            // in by half of it; with a constant of 4, the first
                                            // loses 2 on the right and the second loses 2 on the
                                            // left.
                                            cursorRect.Right -= _xx_____x_x__x_x_xxx___x.__x__x_x__x_x__xxx_xx_xx / 2;
                                            secondCursorRect.Left += _xx_____x_x__x_x_xxx___x.__x__x_x__x_x__xxx_xx_xx / 2;
                                        }

                                        ___xx_x_x_xx___x_xx_xxx(canvas, cursorRect, _x__xx_x____xxxx____x_xx);
                                        ___xx_x_x_xx___x_xx_xxx(canvas, secondCursorRect, _x__xx_x____xxxx____x_xx);
                                    }
                            }
                        }
                    }
                }
            }

            if (_x____x___x___x_xxx_xx__ != null)
            {
                // The rectangle's horizontal extent is the sum of two offset fields plus a width
                // field. Its top and bottom are a base field plus two values looked up for the
                // current entry.
                var margin = _xxx___xx_xx_x_x_xxxxxxx.____xxxx_x_xxxxxx_x_x_x_(_x____x___x___x_xxx_xx__.__x_xxxx_xx_____x_x_xxxx.__x_x_xxx_x_xxxxx__x_xx);
                var lineh = _xxx___xx_xx_x_x_xxxxxxx._x_x_xx_x_xxx_x____xx__(_x____x___x___x_xxx_xx__._x_xxx______xxx___x___x_.__x_x_xxx_x_xxxxx__x_xx);
                var dr = new SKRect(___x__xx__x_______xxxxx + _x_____xxxxxxx_xx_x_x, _x_x_xxx_x_xx____xx____ + margin,
                    ___x__xx__x_______xxxxx + _x_____xxxxxxx_xx_x_x + _x__x__x___x__x__x___xxx, _x_x_xxx_x_xx____xx____ + lineh);
                canvas.DrawRect(dr, ____xx___x_xxx___x_x__);
            }

            if (___x_x_xx_xx__x_x_x____x)
            {
                canvas.DrawRect(_x___x____x__x_xxxxxx___, _xxx_x_xx____x__xx___xxx);
            }

            //  Sheet image.
            if (_x___x_____x____x____x_.___xxx_xxx______x__x_xx && rect.IntersectsWith(_x___x_____x____x____x_.__x__x____xxxx__xxxx_xx))
            {
                // The image block runs only when its flag is set and its rectangle intersects the
                // drawing rectangle. The value read here scales the bitmap's pixel size.
                var dg = ____x__x_x____x___xx_xx_.__x___x___x_xxxx__x__;
                var gfx = _x___x_____x____x____x_.__x__xxx_xxx_x___xxxxx_._xxxx___x___x____xx_xxx_._x_x__x_x_xx__x___xxx__;

                if (gfx._x_x_____x_____xxxxx___)
                {
                    if (gfx.__x_xx__x_____xx_xxx)
                    {
                        var svg = gfx.__xx___xxxx___xx__x____x();
                        // The picture is scaled uniformly by the ratio of target width to picture
                        // width, so its aspect ratio is kept. A 200-wide target for a 100-wide
                        // picture gives a scale of 2. The picture is then translated to the
                        // target's top-left corner.
                        var scale = _x___x_____x____x____x_.__x__x____xxxx__xxxx_xx.Width / svg.CanvasSize.Width;
                        var mat = SKMatrix.CreateScale(scale, scale);
                        mat.TransX = _x___x_____x____x____x_.__x__x____xxxx__xxxx_xx.Left;
                        mat.TransY = _x___x_____x____x____x_.__x__x____xxxx__xxxx_xx.Top;
                        canvas.DrawPicture(svg.Picture, ref mat);
                    }
                    else
                    {
                        var cx = gfx;
                        // The bitmap is requested at the target size times the scale factor and
                        // disposed after drawing. A null result draws nothing.
                        using (var bitmap = cx._xx__x_xx__xx__xx___xxx(
                            _x___x_____x____x____x_.__x__x____xxxx__xxxx_xx.Width * dg, _x___x_____x____x____x_.__x__x____xxxx__xxxx_xx.Height * dg))
                        {
                            if (bitmap != null) canvas.DrawBitmap(bitmap, _x___x_____x____x____x_.__x__x____xxxx__xxxx_xx);
                        }
                    }
                }

                // One antialiased paint, with a typeface resolved for the image's data, is shared
                // by the shadow pass and the text pass.
                var antialias = new SKPaint { IsAntialias = true };
                antialias.Typeface = Ixlerio.__x_x_____x__xx__x__x_xx._xx___x_____xx___xx__xx._xxx__x_xxx___x_xx____x_._x_x__x___x_xxxxx____xx_(_x___x_____x____x____x_.__x__xxx_xxx_x___xxxxx_._xxxx___x___x____xx_xxx_, __xxxxx_xx_xxxxx____x_x, out _, out _,
                    out _);

                //  The text...
                antialias.Color = __x_xx___x_xx_x__x__.___x_____x_xxxx__x___xxx.WithAlpha(128);      // -> shadow,
                // The shadow is drawn first at alpha 128, so the full-colour text drawn next lands
                // on top of it.
                __x__xxx__xxx_xx_xx__x_x.___xx__x__x___xxxxxx_xxx(
                    canvas, antialias, _x___x_____x____x____x_.__x__xxx_xxx_x___xxxxx_._xxxx___x___x____xx_xxx_,
                    _x___x_____x____x____x_.__x__x____xxxx__xxxx_xx, _x___x_____x____x____x_._xx__xx_xx__xxx______x_x);

                antialias.Color = __x_xx___x_xx_x__x__.__xxx__xx_x_x_x___x_xx_x;     // -> and text
                __x__xxx__xxx_xx_xx__x_x.__x______xx_xx_x_xxx__xx(
                    canvas, antialias, _x___x_____x____x____x_.__x__xxx_xxx_x___xxxxx_._xxxx___x___x____xx_xxx_,
                    _x___x_____x____x____x_.__x__x____xxxx__xxxx_xx, _x___x_____x____x____x_._xx__xx_xx__xxx______x_x);

                // Two rectangles over the same bounds are drawn with two different paints, after
                // the text.
                canvas.DrawRect(_x___x_____x____x____x_.__x__x____xxxx__xxxx_xx, _x__xxxx______x_xx_x__xx);
                canvas.DrawRect(_x___x_____x____x____x_.__x__x____xxxx__xxxx_xx, _x_x_x_x____xx__xx__x_x);
            }

            // This is the second pass of the earlier overlay call, now with true; the next call
            // draws its own overlay over the whole rectangle.
            ___xxxxx__x_xxxx___x_._xx____x_x_____x_x_xxx__(canvas, rect, true, _xxx_xxxx_xx__x_x__x_xx_, _x___x_____x____x____x_);
            ___xx_xx_xx___xx____xx._xxxx_x__xxxxx____xx_x_x(canvas, rect);

            //  Click, blink...
            if (___x_x_x__xx__x_x__xxxx_ > 0)
            {
                // While the value is positive, it sets the alpha of the paint's existing colour as
                // value × 255. A value of 0.5 gives (byte)127.5 = 127, and a value of 1 gives 255.
                ___xxx__x__xxx____x_x__x.Color = ___xxx__x__xxx____x_x__x.Color.WithAlpha((byte)(___x_x_x__xx__x_x__xxxx_ * 255f));
                canvas.DrawRect(rect, ___xxx__x__xxx____x_x__x);
            }

            // The image is drawn only when the reference is non-null and the target rectangle is
            // not empty.
            if (_xx_xxxx_x_xxx_x_____x_x is object && !_x__x_x_______xx_xx__x_.IsEmpty)
            {
                canvas.DrawImage(_xx_xxxx_x_xxx_x_____x_x, _x__x_x_______xx_xx__x_);
            }

            // These three rectangles are cleared on every call. The code below refills two of them
            // only when a description is found and is non-empty. The third is not set again in
            // this method, so it stays empty after each frame.
            ___xx_x______xx_x_x = SKRect.Empty;
            _x_xx_x___x__x_xx_xxx_xx = SKRect.Empty;
            _________xxxx_xx_x_xx___ = SKRect.Empty;
            if (!__x_____xxx_x__xxx_x_xx_)
            {
                if (____x__x_x____x___xx_xx_._xxxx__x__x_x__x__xx_ || ____x__x_x____x___xx_xx_.__x___xxx_x_x_x_x__x_x__)
                {
                    //  Explain mouse hover.
                    if (__x_xx_x_x_xx_x_xx___xxx != _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None)
                    {
                        // Hover text is looked up only for a position that is not None, and a null
                        // or empty string draws nothing.
                        var description = _x_x_x_x_x_xx__xx_x_xx_x(__x_xx_x_x_xx_x_xx___xxx);
                        if (!string.IsNullOrEmpty(description))
                        {
                            ___xx_x______xx_x_x = __xxx__x____x_xx___x_x(canvas, description, __x_xx_x_x_xx_x_xx___xxx);
                        }
                    }

                    if (___xxxx_x__xxxxx____x_x != _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None && _x_x_____xx__xx_x____x_x.__x___xxxx__xx_x__xx_)
                    {
                        // Only the description and the two positions are used; the other outputs
                        // are discarded. The returned rectangle is stored only when the
                        // description is non-empty.
                        ___x___x_x______xxx(___xxxx_x__xxxxx____x_x, out string _, out string description, out _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx run, out _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx xpos, out bool _);
                        if (!string.IsNullOrEmpty(description))
                        {
                            _x_xx_x___x__x_xx_xxx_xx = _xxx__x__x____x_x___(canvas, description, run, xpos);
                        }
                    }
                }
            }
            // The result is the height from the layout call at the top; nothing drawn after it
            // changes the value.
            return height;
        }

        private string _x_x_x_x_x_xx__xx_x_xx_x(_x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position)
        {
            // A failed lookup returns null, which the caller treats as nothing to describe.
            if (____xxx_x___x____x_x__.__xx_xxxx_x___x__x_xxx(position, out _x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x entry))
                return ____xxx_x___x____x_x__._____xx_xxxx_x_x__xx__xx(entry.__x_xxxx_xx_____x_x_xxxx, entry._x_xxx______xxx___x___x_, false);
            else
                return null;
        }

        private SKRect _xxx__x__x____x_x___(SKCanvas canvas, string text,
                    _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx run, _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position)
        {
            // The drawing helper receives a factory that builds the popup picture on demand. The
            // factory ignores its key argument and builds a new renderer on each call.
            return _x__xx_____xxx___xxx(canvas, text, run, position, false,
                key => {
                    var renderer = new _xx_x____x_x____x__xxxx_(new _x_x__x_x_xxxx_xxxxxx());
                    renderer.____x__xx__xx___x__x__x(_xxxx___x__x__xx_xx.___x__x______x__xx__x_x_, false);
                    string content;
                    System.Nullable<SkiaSharp.SKColor> color;
                    // The colour starts as null, so the fallback branch returns no colour. Only
                    // the delegate branch can supply one, through its out parameter.
                    color = default(System.Nullable<SkiaSharp.SKColor>);
                    if (_xxxx___x__x__xx_xx.____xxxx____xx__x_xxx != null) {
                        content = _xxxx___x__x__xx_xx.____xxxx____xx__x_xxx?.Invoke(out color);
                    } else {
                        // Without a delegate, the content is the converted text of the run, and a
                        // null result becomes an empty string.
                        content = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x___xx_____xxx_x(text, false) ?? "";
                    }
                    renderer.__x___garvabex_x._xx_x_xx_xx_xx_x_x_xxx_(renderer.__x___garvabex_x._x___x___x____x_x__x_x, content);
                    // The renderer's size value is 90% of the stored one, truncated to an int: 20
                    // becomes 18, and 15 becomes (int)13.5 = 13.
                    renderer._x_xxx__xx__xxxx____x_x = (int)(_xxxx___x__x__xx_xx._x_xxx__xx__xxxx____x_x * 0.9f);
                    renderer._xxx___x_xxxx_x__x__x_x_ = true;
                    // The picture's width is the width field minus three times the other field,
                    // and its second size argument is half of the width field. The picture is
                    // returned together with the colour, which may be null.
                    return new System.Tuple<SkiaSharp.SKPicture, System.Nullable<SkiaSharp.SKColor>>(renderer.___x__xxx__x__xxxx_x_x_x(_x__x__x___x__x__x___xxx - _xx____x__x___xxx_xxx * 3, _x__x__x___x__x__x___xxx / 2, 0, 0f, 0, true), color);
                });
        }
    }
}
