/*
 * Draws selection overlays, underline strips, framed boxes and horizontal row bands for the sheet
 * onto a SkiaSharp canvas. Each routine asks a shared helper or layout object for geometry in
 * canvas coordinates, then draws only what falls inside the supplied clip rectangle.
 * Size-indicator glyphs come from a single picture that is recorded on first use and cached in a
 * field, so later draws replay it instead of rebuilding the path.
 */
using System;
using System.Linq;
using SkiaSharp;
using WelreLio;
using Ixlerio._x__xx__xx__x_x___xx_x_x;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
    {
        private void _xxx_xxxx_x__xx_xxxx____(SKCanvas canvas, SKRect clipRect,
            ____xxx_xx__x_x__xxx____ firstRange, ____xxx_xx__x_x__xxx____ secondRange,
            SKPaint paint, bool extendToSelection,
            SKPaint sizeIndicatorPaint)
        {
            // The two true flags and the sizePoints out value are what set this call apart from
            // the underline routine below, which passes false twice and ignores the points.
            var sIndicators = __x_xx_xx_x____x_xx____x.__x_xxxx__x_____x__x__x_(firstRange, secondRange, clipRect, true, true, out var sizePoints);
            if (sIndicators.Count == 1)
            {
                var sIndicator = sIndicators.First();
                // Widening happens only while the DateTime field lies in the future, so the
                // stretched look ends once that moment passes.
                if (extendToSelection && _x_x______x_xxx_xx___ > DateTime.UtcNow)
                {
                    if (sIndicator.Left == _x_xx__xxxxx___x__x__.Left) sIndicator.Left = ___xx_xx_x___xx___x____.Left;
                    if (sIndicator.Right == _x_xx__xxxxx___x__x__.Right) sIndicator.Right = ___xx_xx_x___xx___x____.Right;
                    // SKRect is a struct, so the edited copy must be written back into the list
                    // for the change to be drawn.
                    sIndicators[0] = sIndicator;
                }
            }
            else if (sIndicators.Count > 1)
            {
                var sIndicator1 = sIndicators.First();
                var sIndicator2 = sIndicators.Last();
                if (extendToSelection && _x_x______x_xxx_xx___ > DateTime.UtcNow)
                {
                    // With several rectangles, only the first one's left edge and the last one's
                    // right edge can widen, and each needs a matching Top as well as a matching
                    // side.
                    if (sIndicator1.Left == _x_xx__xxxxx___x__x__.Left && sIndicator1.Top == _x_xx__xxxxx___x__x__.Top)
                        sIndicator1.Left = ___xx_xx_x___xx___x____.Left;
                    if (sIndicator2.Right == _x_xx__xxxxx___x__x__.Right && sIndicator2.Top == _x_xx__xxxxx___x__x__.Top)
                        sIndicator2.Right = ___xx_xx_x___xx___x____.Right;
                    sIndicators[0] = sIndicator1;
                    sIndicators[sIndicators.Count - 1] = sIndicator2;
                }
            }
            foreach (var rect in sIndicators)
                if (rect.IntersectsWith(clipRect))
                    canvas.DrawRect(rect, paint);

            if (sizeIndicatorPaint != null)
            {
                // Growing the clip by 40 below keeps glyphs whose anchor point sits just under the
                // visible area from being skipped.
                clipRect.Bottom += 40;
                foreach (var point in sizePoints)
                    if (clipRect.Contains(point))
                    {
                        canvas.Save();
                        canvas.Translate(point.X, point.Y);
                        // The field is treated as a percentage, so a value of 150 draws the glyph
                        // at 1.5 times its recorded size.
                        canvas.Scale(_x_xxxxx___x_x__x_xxx / 100f);
                        canvas.DrawPicture(SizeIndicator, null);
                        canvas.Restore();
                    }
            }
        }
        private SKPicture SizeIndicator
        {
            get
            {
                // Once recorded, the picture is reused for every later draw, and the paint it was
                // recorded with is fixed at that point.
                if (__x___x___x___x_xx_xxxxx != null) return __x___x___x___x_xx_xxxxx;
                using (var pr = new SKPictureRecorder())
                {
                    using (var recordingCanvas = pr.BeginRecording(new SKRect(-20, -20, 20, 20)))
                    {
                        // The closed polygon runs from the origin out to x=11 and spans y -4 to 4,
                        // which fits well inside the -20..20 recording bounds.
                        using (var path = new SKPath() { FillType = SKPathFillType.EvenOdd })
                        {
                            path.MoveTo(0, 0);
                            path.LineTo(4, -4);
                            path.LineTo(4, -1);
                            path.LineTo(9, -1);
                            path.LineTo(9, -4);
                            path.LineTo(11, -4);
                            path.LineTo(11, 1);
                            path.LineTo(4, 1);
                            path.LineTo(4, 4);
                            path.LineTo(0, 0);
                            path.Close();
                            recordingCanvas.DrawPath(path, _x__xx_xxx_x_xx___x__xx);
                            __x___x___x___x_xx_xxxxx = pr.EndRecording();
                        }
                    }
                }

                return __x___x___x___x_xx_xxxxx;
            }
        }

        private void _xxx___xx_xx__x___x__xx(SKCanvas canvas, SKRect clipRect,
            ____xxx_xx__x_x__xxx____ firstRange, ____xxx_xx__x_x__xxx____ secondRange,
            SKPaint paint, bool flag)
        {
            var rectangles = __x_xx_xx_x____x_xx____x.__x_xxxx__x_____x__x__x_(firstRange, secondRange, clipRect, false, false, out var points);
            foreach (var cellRect in rectangles)
            {
                if (cellRect.IntersectsWith(clipRect))
                {
                    var rect = cellRect;
                    rect.Bottom += MarkdownLayoutMetrics._x__xx___xx_x___xx_xxx_x;
                    // The strip's height always equals the second metric. For example, a bottom of
                    // 100 with metrics 2 and 3 gives bottom 102 and top 99.
                    rect.Top = rect.Bottom - MarkdownLayoutMetrics.__x_xxxx_xxx__x___x__x_;
                    // Moving the left edge in by one pixel keeps adjacent strips from touching.
                    rect.Left++;
                    canvas.DrawRect(rect, paint);
                }
            }
        }

        private void ___xx__xx___x__xx__xxxxx(SKCanvas canvas, SKRect bounds)
        {
            // Cutting one unit off the right and bottom keeps the drawn outline inside bounds.
            var rect = new SKRect(bounds.Left, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
            canvas.DrawRect(rect, ____x_x________x__x___x_);
            // The second paint is drawn over the first on the same rectangle.
            canvas.DrawRect(rect, _xx_xx__xx__xxxxxx___x_x);
        }

        private void __xx___x_________x___xxx(SKCanvas canvas, SKRect clipRect)
        {
            // Looking up the row just above the clip, offset by the same field added to y0, lets
            // the band overlapping the top edge be drawn too.
            var row = __xx__x_xxxxx__x__xx__._xx__x___x_xxxxx_x_x__x_(clipRect.Top - _xx_xx_x___xxxx_xxxx_xx, out _, true);
            var x0 = 0f;
            var x1 = ___________xx_xxxx_;
            var y0 = __xx__x_xxxxx__x__xx__.__x_x_x_xxxx___xxx__xx_x(row) + _xx_xx_x___xxxx_xxxx_xx;
            var y1 = y0;
            // The check comes after drawing, so at least one band is drawn even if row already
            // reaches LineCount.
            while (true)
            {
                y0 = __xx__x_xxxxx__x__xx__.__x_x_x_xxxx___xxx__xx_x(row) + _xx_xx_x___xxxx_xxxx_xx;
                y1 = __xx__x_xxxxx__x__xx__._xx_x_xx____x__x_xx_x__x(row);
                canvas.DrawRect(new SKRect(x0, y0, x1, y1), _xx_xx__xx__xxxxxx___x_x);
                row++;
                if (y1 >= clipRect.Bottom || row >= ___x_xxx___xxx_x_x___x__.LineCount) break;
            }
        }
        /// <summary>
        /// This is a read-only pass-through to the value held by the layout object.
        /// </summary>
        public bool _xxxx_xxx_x__x___xxxxxx_ { get => __xx__x_xxxxx__x__xx__._xxxx_x____xx______xxx; }
    }
}
