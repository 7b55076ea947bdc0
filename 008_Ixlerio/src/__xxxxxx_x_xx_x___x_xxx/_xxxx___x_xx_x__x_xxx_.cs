/*
 * Renders one frame of the sheet onto a SkiaSharp canvas and computes the bounds of the hover and
 * preview pop-ups it draws. The main method first adjusts the target rectangle and runs the layout
 * pass, which yields the visible index range. It then paints layers in a fixed order: background,
 * highlighted ranges, selection, a fading flash, caret or cursor, a marker bar, an image overlay
 * with its caption, a translucent veil and a final image. Several fields are shared between
 * frames: timestamps that drive the fade animations, the midpoints of the selection ends, and the
 * rectangles that this method clears and refills for the pop-ups. The two private helpers find the
 * text for a hovered position and build the preview pop-up that the main method draws last.
 */
using __x_xx_x_______xxx____x;
using __x_xx_x_______xxx____x._x_xx_x___xxxxxx_;
using _x_x___xx__xxx_xxx;
using _x_xx_xx_x_xxx_______;
using Ixlerio._x_xxx_xxx_xxx_xx_xx_x;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using Ixlerio.__xxx_xx_x____x_x___x;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using Ixlerio.___xx___xxxx_xxxx__xx_;
using Ixlerio._____xxxxxx_xx__;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Web;

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx
{
    public partial class _xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Draws the sheet into the given rectangle and returns the float from the layout pass. The
        /// nullable out value reports whether the whole content fit. When the optional last flag is
        /// true, the background fill is skipped so that earlier drawing on the canvas stays
        /// visible.
        /// </summary>
        public float ____x__xxx___x____x_x__x(SKCanvas _xx_xx___x__x_x_xx_x___, SKRect __x__x____x__x_xx_xxxxx, bool ___xxxxx_xxxxx_x_x_xxx_x,
            bool ___x_xxxxx_xxx_x___x__x_, bool _xxxxxxxxx___x_x____xxx_, out bool? _xxx___x____________x__x,
            bool _xxx__x__x__xx__xxx = false)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            _x____xx__x__x______x___();
            // From here on, every layer uses the rectangle returned by this helper rather than the
            // caller's rectangle, so the layout and the painting agree on the area.
            __x__x____x__x_xx_xxxxx = __xxxxx__x_x_xx___x_._xx_xxx_____xx_x___xx__x(__x__x____x__x_xx_xxxxx);
            // The layout pass produces the returned value. It also yields the half-open index
            // range [startIndex, endIndex) that the loop below paints, and a nullable completeness
            // flag. The final -1 is passed as it stands.
            var result = _xxxx_xx__x_xxx_____xxx(__x__x____x__x_xx_xxxxx, ___xxxxx_xxxxx_x_x_xxx_x, ___x_xxxxx_xxx_x___x__x_, _xxxxxxxxx___x_x____xxx_, out var startIndex, out var endIndex, out var isComplete, -1);
            if (isComplete != null)
            {
                // The content counts as complete only if the layout says so and endIndex reaches
                // the count minus one. For example, with a count of 10, an endIndex of 9 gives
                // true, while an endIndex of 8 gives false even when the layout reported true.
                _xxx___x____________x__x = isComplete.Value && !(endIndex < _xx_xx_x_x_x_xxxx_xx_x_._xx___xx___xx_xx_x___xx - 1);
            }
            else
            {
                // A null from the layout is passed on unchanged, so callers can tell "not
                // determined" apart from false.
                _xxx___x____________x__x = null;
            }
            // The background rectangle is drawn first because every later layer paints over it.
            if (!_xxx__x__x__xx__xxx)
            {
                _xx_xx___x__x_x_xx_x___.DrawRect(__x__x____x__x_xx_xxxxx, _____x_xxxx_xx__x___x___);
            }
            ___x___x_x__x_x__xx_x__x._x__xx______xxx_____xx(_xx_xx___x__x_x_xx_x___, __x__x____x__x_xx_xxxxx, _xxx_xx__x_xx_x_xx_xx_ && !_x_____xx_xxx___x_xxx_xx._xx_xxx_x_xxxx_x___x_x_);
            // This layer is skipped whenever the field is true. The range highlights below are
            // still drawn in that case.
            if (!_xx_xxx_x_x_______x___)
            {
                ____xx___x_x__xx_xx_xxxx(_xx_xx___x__x_x_xx_x___, __x__x____x__x_xx_xxxxx);
            }
            // Only indices inside the visible range are visited, so ranges stored for scrolled-out
            // indices cost nothing here.
            for (int index = startIndex; index < endIndex; index++)
            {
                if (___xxxxx_x_x_xx__x__xxxx.ContainsKey(index))
                {
                    // Each tuple on an index is drawn as its own span. The second value gets +1,
                    // so a tuple (3, 5) on index 7 runs from (7, 3) to (7, 6).
                    foreach (Tuple<int, int> range in ___xxxxx_x_x_xx__x__xxxx[index])
                    {
                        _xxxx___xx__x__x__x____x(_xx_xx___x__x_x_xx_x___, __x__x____x__x_xx_xxxxx, new __xx_x____xxxxxx_xx___x_(index, range.Item1), new __xx_x____xxxxxx_xx___x_(index, range.Item2 + 1), _x_____x_x_x__x_x, false, null);
                    }
                }
            }
            // Both rectangles stay empty when the flag below is set. The caret branch that
            // compares them is only reached when that flag is clear, so it always sees the
            // computed values.
            var startRect = SKRect.Empty; var endRect = SKRect.Empty;
            if (!__xxx__xxx___xxx_xx)
            {
                // The two ends of the selection object are measured here. Their midpoints are
                // stored in shared point fields for use outside this method.
                startRect = _x_xxxxx___xxx_x_xx__xx(__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____);
                _xxx__xxxxxx_xx_xx__xx_x.X = startRect.MidX;
                _xxx__xxxxxx_xx_xx__xx_x.Y = startRect.MidY;
                endRect = _x_xxxxx___xxx_x_xx__xx(__xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____);
                _xxx_xxx_x_xx_______xxxx.X = endRect.MidX;
                _xxx_xxx_x_xx_______xxxx.Y = endRect.MidY;
                // This is a one-shot hand-off: the flag is cleared right away, so the X midpoints
                // are copied into the object only on the first frame after something sets the flag
                // again.
                if (__x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_)
                {
                    __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = false;
                    __x__xx_xx__x_x__xx_x___._x_xxxxx_x___xxx_xx_x__ = _xxx__xxxxxx_xx_xx__xx_x.X;
                    __x__xx_xx__x_x__xx_x___._x__xxx___x_x____x_xxx__ = _xxx_xxx_x_xx_______xxxx.X;
                }
                // The selected span is drawn by one of two routines, chosen by the option flag.
                // Both get the same start and end positions.
                if (__xxx__xxxxxx_xx__xxxx_.__x_xxx____xxxx____x__x)
                {
                    if (_xx_x_xxx__xxx_xx__x_x_.__xxx___xxxx_xxxx_xx__)
                    {
                        __xxx_xx_xx_xx_xxxx_xxx(_xx_xx___x__x_x_xx_x___, __x__x____x__x_xx_xxxxx, __xxx__xxxxxx_xx__xxxx_._x___xx_x_xxxx_x_xx___x, __xxx__xxxxxx_xx__xxxx_._xxx__x_____x_x_x____, _x____xxxxx__x_x_xx____, false);
                    }
                    else
                    {
                        _xxxx___xx__x__x__x____x(_xx_xx___x__x_x_xx_x___, __x__x____x__x_xx_xxxxx, __xxx__xxxxxx_xx__xxxx_._x___xx_x_xxxx_x_xx___x, __xxx__xxxxxx_xx__xxxx_._xxx__x_____x_x_x____, __x___xx_x_________xxx_x, false, null);
                    }
                }
                // The colour of this second span depends on the mode flag. It is set on the shared
                // paint before the draw call, so the paint carries that colour until something
                // sets it again.
                if (__xxx__xxxxxx_xx__xxxx_._______x____xx___x_xxx_)
                {
                    if (_x_____xx_xxx___x_xxx_xx._xx_xxx_x_xxxx_x___x_x_)
                    {
                        __xxx_x_____x__x_xx_x_x.Color = _xxxx_xx_x_x__x____xx_.__xxx_xxxxx__xx___x_x_xx;
                    }
                    else
                    {
                        __xxx_x_____x__x_xx_x_x.Color = _xxxx_xx_x_x__x____xx_._xx_xx_xx__xx_______xx__;
                    }
                    _xxxx___xx__x__x__x____x(_xx_xx___x__x_x_xx_x___, __x__x____x__x_xx_xxxxx, __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x, __xxx__xxxxxx_xx__xxxx_._x____x__x__x_x_xx_____, __xxx_x_____x__x_xx_x_x, true, _xx_x_____x_xxxx_____xx_);
                }
            }
            // These locals are filled through out parameters further down. extraFlag is reused as
            // a throwaway out target by both the typeface lookup and the preview lookup.
            SKRect focusRect; bool typefaceFlagA, typefaceFlagB, extraFlag;
            {
                // MinValue marks "no flash pending", so this fade runs only after a timestamp has
                // been set.
                if (_xx__xx_xx_x_xxx__xx != DateTime.MinValue)
                {
                    var elapsed = DateTime.UtcNow - _xx__xx_xx_x_xxx__xx;
                    float elapsedMs = (float)elapsed.TotalMilliseconds;
                    if (elapsedMs < _xx_x__x___x_xx_xx_xx.__x___x___xxxxxx___x_x_x)
                    {
                        // Progress runs linearly from 0 to 1 over the configured duration, and the
                        // alpha shrinks to match. For example, with a 300 ms duration and 75 ms
                        // elapsed, progress is 0.25, so a base alpha of 200 becomes 150. The byte
                        // cast truncates any fraction.
                        float progress = elapsedMs / _xx_x__x___x_xx_xx_xx.__x___x___xxxxxx___x_x_x;
                        SKRect flashRect = ___x___xx__xx__xx__x__(__x__x____xx___xx_x____);
                        ___x__xx_x_xxxxx_xx___x_.Color = _xxxx_xx_x_x__x____xx_.___xx_xxx_x__x_x_xxxx___.WithAlpha((byte)(_xxxx_xx_x_x__x____xx_.___xx_xxx_x__x_x_xxxx___.Alpha * (1f - progress)));
                        _xx_xx___x__x_x_xx_x___.DrawRect(flashRect, ___x__xx_x_xxxxx_xx___x_);
                        // This timestamp is written on every frame while the fade is still running
                        // and is left alone once the fade has finished.
                        _xx___xx_x__x_x__xx__ = DateTime.UtcNow;
                    }
                }
                ___x_xxx_x__xx_____xx___.___x_x__xxx_x_x_x___xx__(_xx_xx___x__x_x_xx_x___, __x__x____x__x_xx_xxxxx, false, __x__xxxxx_xxxxxx_xxx___, _xx___xxx____xx___xxx__x);
                if (_______x_xx_xxxx__x___x_._xxxxx_____x_x__xx___x_)
                {
                    _xx_xx___x__x_x_xx_x___.DrawRect(_______x_xx_xxxx__x___x_.___x__xx_x__xx_xxxxxx(), _xx__xxx____xx___xxx__.___x__x__x_x_xxxxx___x_x);
                }
                if (_______x_xx_xxxx__x___x_._xx___xx_x_xxx__xx__x_x_)
                {
                    _xx_xx___x__x_x_xx_x___.DrawRect(_______x_xx_xxxx__x___x_._xx_x_xxx_x___xxx___xx_(false), _xx__xxx____xx___xxx__.____x_x___x_xx_xxxxx__x);
                    _xx_xx___x__x_x_xx_x___.DrawRect(_______x_xx_xxxx__x___x_._xx_x_xxx_x___xxx___xx_(true), _xx__xxx____xx___xxx__._x_xx__x__xx____x_xx____);
                    if (_______x_xx_xxxx__x___x_._xx____x___xxxx_x____xx_())
                    {
                        _xx_xx___x__x_x_xx_x___.DrawRect(_______x_xx_xxxx__x___x_._xx_xx_x_xxxxx__x______x(), _xx__xxx____xx___xxx__.____xxx___xxx___x___x__);
                    }
                }
                if (_x__x_x_x_x_xxx_x_xxxxxx)
                {
                    __xxx_x_____x__x_xx_x_x.Color = _xxxx_xx_x_x__x____xx_._x__x_xxx___xxx__xxx___;
                    _xxxx___xx__x__x__x____x(_xx_xx___x__x_x_xx_x___, __x__x____x__x_xx_xxxxx, __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x, __xxx__xxxxxx_xx__xxxx_._x____x__x__x_x_xx_____, __xxx_x_____x__x_xx_x_x, true, _xx_x_____x_xxxx_____xx_);
                }
                {
                    {
                        {
                            {
                                {
                                    {
                                        {
                                            {
                                                {
                                                    {
                                                        // When this position is set, the cursor is drawn at
                                                        // it and the whole caret branch below is skipped,
                                                        // including the widening-lines animation.
                                                        if (_x_____xxxxx_xx_xxx____x != null)
                                                        {
                                                            SKRect cursorRect = _x_xxxxx___xxx_x_xx__xx(_x_____xxxxx_xx_xxx____x);
                                                            _xx___xx__xx__x___xxxx_x(_xx_xx___x__x_x_xx_x___, cursorRect, _______x_xx__xx_xxxxx_);
                                                        }
                                                        else if (!__xxx__xxx___xxx_xx)
                                                        {
                                                            // Like the flash, this animation is off while its
                                                            // timestamp holds MinValue.
                                                            if (_x__xx____x__x_______xx != DateTime.MinValue)
                                                            {
                                                                var caretElapsed = DateTime.UtcNow - _x__xx____x__x_______xx;
                                                                float caretMs = (float)caretElapsed.TotalMilliseconds;
                                                                if (caretMs < _xx_x__x___x_xx_xx_xx.__xxxx_x___x_x___xxxx_x)
                                                                {
                                                                    _x_xx____xx_x__x_x__x__ = false;
                                                                    float caretProgress = caretMs / _xx_x__x___x_xx_xx_xx.__xxxx_x___x_x___xxxx_x;
                                                                    SKRect caretRect = _x_xxxxx___xxx_x_xx__xx(__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____);
                                                                    // The spread drops from 1 to 0, so the two vertical
                                                                    // lines start at the full offset and close in on the
                                                                    // caret's edges. For example, with an offset of 6 at
                                                                    // progress 0.5, each line sits 3 units outside the
                                                                    // caret rectangle.
                                                                    float spread = 1f - caretProgress;
                                                                    _xx_xx___x__x_x_xx_x___.DrawLine(caretRect.Left - _xx_x__x___x_xx_xx_xx.____xxx___x_x * spread, caretRect.Top - _xx_x__x___x_xx_xx_xx._x_x___xxxx___x___x___ * spread, caretRect.Left - _xx_x__x___x_xx_xx_xx.____xxx___x_x * spread, caretRect.Bottom + _xx_x__x___x_xx_xx_xx._x_x___xxxx___x___x___ * spread, _x_xx__x____x_xx_xx__x__);
                                                                    _xx_xx___x__x_x_xx_x___.DrawLine(caretRect.Right + _xx_x__x___x_xx_xx_xx.____xxx___x_x * spread, caretRect.Top - _xx_x__x___x_xx_xx_xx._x_x___xxxx___x___x___ * spread, caretRect.Right + _xx_x__x___x_xx_xx_xx.____xxx___x_x * spread, caretRect.Bottom + _xx_x__x___x_xx_xx_xx._x_x___xxxx___x___x___ * spread, _x_xx__x____x_xx_xx__x__);
                                                                    // The dirty rectangle covers both lines plus the
                                                                    // extra horizontal padding, so invalidating it
                                                                    // repaints the whole animated area on the next
                                                                    // frame.
                                                                    SKRect dirtyRect = new SKRect(caretRect.Left - _xx_x__x___x_xx_xx_xx.____xxx___x_x * spread - _xx_x__x___x_xx_xx_xx._xx__xxxx__xx___x_xx___, caretRect.Top - _xx_x__x___x_xx_xx_xx._x_x___xxxx___x___x___ * spread, caretRect.Right + _xx_x__x___x_xx_xx_xx.____xxx___x_x * spread + _xx_x__x___x_xx_xx_xx._xx__xxxx__xx___x_xx___, caretRect.Bottom + _xx_x__x___x_xx_xx_xx._x_x___xxxx___x___x___ * spread);
                                                                    _xx_xxx_x_xxx_xxxxxxxx_(dirtyRect);
                                                                }
                                                            }
                                                            // The caret is drawn only in either of the two
                                                            // modes. In other modes nothing below is shown apart
                                                            // from the flash and highlight layers.
                                                            if (_x_____xx_xxx___x_xxx_xx._xx_xxx_x_xxxx_x___x_x_ || _x_____xx_xxx___x_xxx_xx._x_xxxx_x__xxx__xxx__x)
                                                            {
                                                                if (_x__xxxxx_____xxxxxxxx == null)
                                                                {
                                                                    // A deadline in the future keeps the caret at its
                                                                    // stored rectangle and adds the highlight and the
                                                                    // trail. Once the deadline passes, the live
                                                                    // selection is used instead.
                                                                    if (_xx_xx_x_xx___xx__x__x > DateTime.UtcNow)
                                                                    {
                                                                        _xx___xx__xx__x___xxxx_x(_xx_xx___x__x_x_xx_x___, __x____xxx_xx__xxxx_x_x, _______x_xx__xx_xxxxx_);
                                                                        if (_xxxxx_xx__x_xxxx____x)
                                                                        {
                                                                            _xxxx_xxx______x_xx_xxx.Color = ___xxx_xxx_____x___xxx_(__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____);
                                                                            _xx_xx___x__x_x_xx_x___.DrawRect(_x_xxx___xx__xxxxxxx___x(__x____xxx_xx__xxxx_x_x, __x___x_xxxxxxx_x_xxxx_x), _xxxx_xxx______x_xx_xxx);
                                                                        }
                                                                        // The trail alpha starts at 14 and is multiplied by
                                                                        // 0.98 before each rectangle. The first rectangle
                                                                        // gets 13.72, truncated to 13, and later ones fade
                                                                        // slowly toward zero.
                                                                        float alpha = 14f;
                                                                        // ToArray takes a snapshot, so changes to the
                                                                        // collection while it is enumerated do not affect
                                                                        // this loop.
                                                                        foreach (var trailRect in ___x_xxx_x___x___x_x_.ToArray())
                                                                        {
                                                                            alpha *= .98f;
                                                                            __x_xx__x_xxxxxx__xxx__.Color = _xxxx_xx_x_x__x____xx_.__x_x_x____x_xxxx_xxx_x_.WithAlpha((byte)alpha);
                                                                            _xx_xx___x__x_x_xx_x___.DrawRect(trailRect, __x_xx__x_xxxxxx__xxx__);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // This call runs before the caret is drawn, so the
                                                                        // caret position it uses reflects the call's
                                                                        // effects.
                                                                        _x___x__xx_xx_x__xxx__xx(__x__xxxxx_xxxxxx_xxx___, true, false);
                                                                        if (!_x_xx____xx_x__x_x__x__)
                                                                        {
                                                                            // This flag takes priority: the caret is drawn at a
                                                                            // separate position, and the selection ends are
                                                                            // ignored.
                                                                            if (_x_x_x__xx__xxx_x_x_xxxx)
                                                                            {
                                                                                focusRect = _x_xxxxx___xxx_x_xx__xx(__xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_);
                                                                                _xx___xx__xx__x___xxxx_x(_xx_xx___x__x_x_xx_x___, focusRect, _______x_xx__xx_xxxxx_);
                                                                            }
                                                                            else if (startRect == endRect)
                                                                            {
                                                                                _xx___xx__xx__x___xxxx_x(_xx_xx___x__x_x_xx_x___, startRect, _______x_xx__xx_xxxxx_);
                                                                            }
                                                                            else
                                                                            {
                                                                                // When the padding is at least 2, the start caret
                                                                                // loses half of it on the right and the end caret
                                                                                // loses half on the left. For example, a padding of
                                                                                // 4 moves each edge by 2.
                                                                                if (_xx_x__x___x_xx_xx_xx._xx__xxxx__xx___x_xx___ >= 2f)
                                                                                {
                                                                                    startRect.Right -= _xx_x__x___x_xx_xx_xx._xx__xxxx__xx___x_xx___ / 2f;
                                                                                    endRect.Left += _xx_x__x___x_xx_xx_xx._xx__xxxx__xx___x_xx___ / 2f;
                                                                                }
                                                                                _xx___xx__xx__x___xxxx_x(_xx_xx___x__x_x_xx_x___, startRect, _______x_xx__xx_xxxxx_);
                                                                                _xx___xx__xx__x___xxxx_x(_xx_xx___x__x_x_xx_x___, endRect, _______x_xx__xx_xxxxx_);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        {
                                                            if (_x__xxxxx_____xxxxxxxx != null)
                                                            {
                                                                // The top and bottom come from the marker's two
                                                                // stored positions, converted to offsets by the
                                                                // layout object.
                                                                float markerTop = __x__x_x_____x_xxxx___._xx_xxxxxx_xxxxx___xxxx(_x__xxxxx_____xxxxxxxx._x__x_x_xxxx_x_xxx_xxxx.__xx__xxx___x__x_x_____);
                                                                float markerBottom = __x__x_x_____x_xxxx___._x_xx__x___xx__xx_xx_xxx(_x__xxxxx_____xxxxxxxx._xxxx_x_xxx____xx__x_xx_.__xx__xxx___x__x_x_____);
                                                                {
                                                                    // The marker's horizontal position and width come
                                                                    // from fields. The vertical offsets are added to a
                                                                    // base value, so the bar lines up with the area
                                                                    // occupied by the marker's two positions.
                                                                    SKRect markerRect = new SKRect(___x_x____x_____xxxx_x_ + _x__x_____x____x_______, __xx__x__xxxx_xxx_xxx + markerTop, ___x_x____x_____xxxx_x_ + _x__x_____x____x_______ + _x_x__xxxx_x__x_____x__, __xx__x__xxxx_xxx_xxx + markerBottom);
                                                                    _xx_xx___x__x_x_xx_x___.DrawRect(markerRect, _xx_xxx_x___x_x_xx_xx__x);
                                                                }
                                                            }
                                                            if (__xxx___xxx_xxx__x_x____)
                                                            {
                                                                _xx_xx___x__x_x_xx_x___.DrawRect(_xx_xx_xx___xxxx_xxx_x, __x_xx___xxxxx_x_xxxxxx_);
                                                            }
                                                            {
                                                                {
                                                                    {
                                                                        {
                                                                            {
                                                                                {
                                                                                    {
                                                                                        {
                                                                                            // The overlay is painted only when it is enabled and
                                                                                            // its rectangle overlaps the visible area. If either
                                                                                            // check fails, all the image and caption work is
                                                                                            // skipped.
                                                                                            if (_xx___xxx____xx___xxx__x.__xx___xxx___xxxx__x__x_ && __x__x____x__x_xx_xxxxx.IntersectsWith(_xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_))
                                                                                            {
                                                                                                // The scale is applied only to the raster path, so
                                                                                                // the bitmap is generated at device resolution
                                                                                                // rather than at the rectangle's logical size.
                                                                                                var scale = _x_____xx_xxx___x_xxx_xx.__x_____x__x_xx__xxx___;
                                                                                                var image = _xx___xxx____xx___xxx__x.___xx_xx_x_xx_xx_x______._x__x___x_xx__xx____._x_x_x__x_x_xx__xxx__xxx;
                                                                                                if (image._x__xxx_x_x_x_xxx__x__)
                                                                                                {
                                                                                                    if (image._x_xx__xx___x__________)
                                                                                                    {
                                                                                                        var svg = image._x____x___xx__xx_xxxxxx();
                                                                                                        // Both axes use the width ratio, so the picture
                                                                                                        // keeps its aspect ratio and its height follows from
                                                                                                        // the width. For example, a canvas width of 100
                                                                                                        // drawn into a width of 200 gives scale 2 on both
                                                                                                        // axes.
                                                                                                        var matrix = SKMatrix.CreateScale((float)(_xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_.Width / (double)svg.CanvasSize.Width), (float)(_xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_.Width / (double)svg.CanvasSize.Width));
                                                                                                        matrix.TransX = _xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_.Left;
                                                                                                        matrix.TransY = _xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_.Top;
                                                                                                        _xx_xx___x__x_x_xx_x___.DrawPicture(svg.Picture, ref matrix);
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // The bitmap is requested at the scaled size, then
                                                                                                        // squeezed into the unscaled rectangle. The using
                                                                                                        // block disposes it once it has been drawn, and a
                                                                                                        // null result draws nothing.
                                                                                                        using (var bitmap = image._____________xxx_x__x(_xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_.Width * scale, _xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_.Height * scale))
                                                                                                        {
                                                                                                            if (bitmap != null)
                                                                                                            {
                                                                                                                _xx_xx___x__x_x_xx_x___.DrawBitmap(bitmap, _xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_);
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                                var paint = new SKPaint()
                                                                                                {
                                                                                                    IsAntialias = true
                                                                                                };
                                                                                                // The typeface lookup also returns flags through out
                                                                                                // parameters. The painting below does not read them.
                                                                                                paint.Typeface = _x_xxx_xxx_xxx_xx_xx_x._xx_x_xx_xx_____xxxxxx__.__x______xxx__x_x____x_._x_x____xxx__xxx__x(_xx___xxx____xx___xxx__x.___xx_xx_x_xx_xx_x______._x__x___x_xx__xx____, _xx__xx_x_xxxxxx_xxx, out typefaceFlagA, out typefaceFlagB, out extraFlag);
                                                                                                paint.Color = _xxxx_xx_x_x__x____xx_._x____x___x___x_x_xx__x.WithAlpha((byte)(128));
                                                                                                ____xxxxx_x_x_xx_xxxxx__._xx__x_______xx___xx__x_(_xx_xx___x__x_x_xx_x___, paint, _xx___xxx____xx___xxx__x.___xx_xx_x_xx_xx_x______._x__x___x_xx__xx____, _xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_, _xx___xxx____xx___xxx__x._x_xx_xx_xxxxx_xxx_x__x);
                                                                                                paint.Color = _xxxx_xx_x_x__x____xx_._x____xx__x_x_x_x__xxx_x;
                                                                                                ____xxxxx_x_x_xx_xxxxx__.___x_x__x__________xx__(_xx_xx___x__x_x_xx_x___, paint, _xx___xxx____xx___xxx__x.___xx_xx_x_xx_xx_x______._x__x___x_xx__xx____, _xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_, _xx___xxx____xx___xxx__x._x_xx_xx_xxxxx_xxx_x__x);
                                                                                                // Two rectangles are drawn over the overlay area,
                                                                                                // each with its own paint.
                                                                                                _xx_xx___x__x_x_xx_x___.DrawRect(_xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_, ___xxx___x_x_x_xxxxxx__x);
                                                                                                _xx_xx___x__x_x_xx_x___.DrawRect(_xx___xxx____xx___xxx__x.___x__x_x___x_x____x_xx_, __xx__x____x_x_xxx__x_);
                                                                                            }
                                                                                            ___x_xxx_x__xx_____xx___.___x_x__xxx_x_x_x___xx__(_xx_xx___x__x_x_xx_x___, __x__x____x__x_xx_xxxxx, true, __x__xxxxx_xxxxxx_xxx___, _xx___xxx____xx___xxx__x);
                                                                                            _xx__xxx____xx___xxx__._xx____xx__xxx_xxx__(_xx_xx___x__x_x_xx_x___, __x__x____x__x_xx_xxxxx);
                                                                                            // The alpha field is a 0..1 fraction turned into a
                                                                                            // byte alpha. For example, 0.5 becomes 127 after
                                                                                            // truncation, and 0 skips the veil entirely.
                                                                                            if (_xxx_xxxx________xx_xx > 0)
                                                                                            {
                                                                                                __xxx__xx_xx__x_____xxx_.Color = __xxx__xx_xx__x_____xxx_.Color.WithAlpha((byte)(_xxx_xxxx________xx_xx * 255));
                                                                                                _xx_xx___x__x_x_xx_x___.DrawRect(__x__x____x__x_xx_xxxxx, __xxx__xx_xx__x_____xxx_);
                                                                                            }
                                                                                            // The image is drawn only when one is set and its
                                                                                            // target rectangle is not empty.
                                                                                            if (_xx_xx__xxxx______xx___x != null && !__xx_xx_x_x_____x___xxx_.IsEmpty)
                                                                                            {
                                                                                                _xx_xx___x__x_x_xx_x___.DrawImage(_xx_xx__xxxx______xx___x, __xx_xx_x_x_____x___xxx_);
                                                                                            }
                                                                                            // These rectangles are cleared on every frame, so
                                                                                            // when no pop-up is drawn the stored bounds are
                                                                                            // empty rather than left over from an earlier frame.
                                                                                            _xxx_____x_x_x___xx___xx = SKRect.Empty;
                                                                                            ____xxxx_xxx__x_____x___ = SKRect.Empty;
                                                                                            ___xx__x_____xxxxx_xxx = SKRect.Empty;
                                                                                            if (!__xxx__xxx___xxx_xx)
                                                                                            {
                                                                                                if (_x_____xx_xxx___x_xxx_xx._xx_xxx_x_xxxx_x___x_x_ || _x_____xx_xxx___x_xxx_xx._x_xxxx_x__xxx__xxx__x)
                                                                                                {
                                                                                                    // The sentinel position means nothing is hovered, so
                                                                                                    // no lookup or pop-up happens.
                                                                                                    if (_x_xx_x_x___xx_xx___xx != _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x)
                                                                                                    {
                                                                                                        string hoverText = _xx_xx_x_xxx_x_x__xxxx_(_x_xx_x_x___xx_xx___xx);
                                                                                                        if (!string.IsNullOrEmpty(hoverText))
                                                                                                        {
                                                                                                            // The helper draws the pop-up and returns its
                                                                                                            // bounds, which are kept for the next interactions.
                                                                                                            _xxx_____x_x_x___xx___xx = ____xxxxxxxxxxx_x_xx___x(_xx_xx___x__x_x_xx_x___, hoverText, _x_xx_x_x___xx_xx___xx);
                                                                                                        }
                                                                                                    }
                                                                                                    // The preview needs a real position and the option
                                                                                                    // flag to be on. Empty text from the lookup leaves
                                                                                                    // the rectangle empty.
                                                                                                    if (_____x_____xxxxxxx_x_x != _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x && _xx_x_xxx__xxx_xx__x_x_.__xx__xx_xxxx__x_x_xxxx)
                                                                                                    {
                                                                                                        string previewText; __xx_x____xxxxxx_xx___x_ previewStart, previewEnd; string previewKey;
                                                                                                        _x_xxxxx__x_x__xxx_xxxx_(_____x_____xxxxxxx_x_x, out previewKey, out previewText, out previewStart, out previewEnd, out extraFlag);
                                                                                                        if (!string.IsNullOrEmpty(previewText))
                                                                                                        {
                                                                                                            ____xxxx_xxx__x_____x___ = __x____x___xx_x_x__(_xx_xx___x__x_x_xx_x___, previewText, previewStart, previewEnd);
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                            return result;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Looks up the entry at the position and builds a string from the entry's two fields. It
        /// returns null when there is no entry, which the caller treats the same as empty text.
        /// </summary>
        private string _xx_xx_x_xxx_x_x__xxxx_(_xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ position)
        {
            if (_xx_xx_x_x_x_xxxx_xx_x_._xxx____x___x_____xxxx(position, out _xxx__x_x__x_xxxx_xxxx._xx_____xxxx_xx__x_x__ entry))
            {
                return _xx_xx_x_x_x_xxxx_xx_x_.__xxxx_xxx___x____xx_x(entry._x__x_x_xxxx_x_xxx_xxxx, entry._xxxx_x_xxx____xx__x_xx_, false);
            }
            return null;
        }
        /// <summary>
        /// Passes the canvas, text and bounds to a shared pop-up routine, together with a factory
        /// it calls with a key. The factory builds a painter, fills it with content, and returns
        /// the painter's result with an optional colour. The factory uses the captured text rather
        /// than its key argument.
        /// </summary>
        private SKRect __x____x___xx_x_x__(SKCanvas canvas, string text,
            __xx_x____xxxxxx_xx___x_ start, __xx_x____xxxxxx_xx___x_ end)
        {
            return _xxx__x___x_xxxx_____xx_(canvas, text, start, end, false, (string key) =>
            {
                var painter = new __x______xx__xxxxx__x_(new ____xxxx_xxxxxxx_xx_x___());
                painter.__xxxxxxx___x_xx__xx_xxx(_x_xxx_xxxxxxxx_x_xx_x.__xxx____x______x___x__x, false);
                string content;
                SKColor? color = null;
                // When the delegate is set, it supplies both the content and the colour. Otherwise
                // the text is converted, with "" standing in for a null result and the colour left
                // null.
                if (_x_xxx_xxxxxxxx_x_xx_x.__xxxxxx_xx__x_x_xxx_x_x != null)
                {
                    content = _x_xxx_xxxxxxxx_x_xx_x.__xxxxxx_xx__x_x_xxx_x_x?.Invoke(out color);
                }
                else
                {
                    content = _xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._xx___x___x___xxx__x(text, false) ?? "";
                }
                painter.___x_x_x_x_x_xxx__xxx_xx._x_x_xxxxx______x_xxxxxx(painter.___x_x_x_x_x_xxx__xxx_xx._x___x_xxx_x__x_x____x__, content);
                // The painter's size is 90% of the source value, truncated. For example, 20
                // becomes 18.
                painter._x_____x___x____x_xx_x = (int)(_x_xxx_xxxxxxxx_x_xx_x._x_____x___x____x_xx_x * .9f);
                painter.____xxx__xx___x_x__xxx = true;
                // The width passed in is the base width minus three times the second field, and
                // the height is half of that base value. The remaining arguments are 0, 0, 0 and
                // true.
                return Tuple.Create(painter.__x_xx__x_xx_____xxx_x_x(_x_x__xxxx_x__x_____x__ - _xx_x_x__x__xx___xx__x_x * 3, _x_x__xxxx_x__x_____x__ / 2, 0, 0, 0, true), color);
            });
        }
    }
}
