/*
 * Paints one frame of the sheet onto a SkiaSharp canvas in a fixed back-to-front order, so later
 * layers cover earlier ones. RenderFrame first lays out the visible lines. It then draws the
 * background, headers, grid lines, line segments, band and mark highlights, flash and a first
 * renderer pass. Next come the scroller, the selection or cursor animation, the active row, hover,
 * the overlay, a second renderer pass, frozen panes, fade and snapshot, and last the label and
 * tooltip popups. Several fields written along the way (anchorPoint, lastPoint, renderStyle,
 * lastFlashFrame, isRefreshing and the three popup bounds) keep their values after the call
 * returns. DrawTooltip supplies DrawPopup with a callback that builds the tooltip content as a
 * formula layout picture.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using Ixlerio.Typography;
using Ixlerio.Caching;

namespace Ixlerio.Sheets
{
    public partial class SheetRenderer
    {

        /// <summary>
        /// Returns the width computed by LayoutLines. reachedEnd is true only when layout reports
        /// completion and the last laid-out line is at or beyond the final row, false when either
        /// fails, and null when layout gives no completeness answer. Set skipBackground to paint
        /// over whatever the canvas already holds.
        /// </summary>
        public float RenderFrame(SKCanvas canvas, SKRect bounds, bool fullLayout, bool alignTop, bool wrapLines, out bool? reachedEnd, bool skipBackground = false)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // Bounds are snapped once, before layout, so layout and every draw call below work
            // from the same rectangle.
            PrepareFrame();
            bounds = PixelGrid.Snap(bounds);

            int firstLine, lastLine;
            bool? layoutComplete;
            // firstLine and lastLine returned here bound the segment loop below, and
            // layoutComplete drives reachedEnd.
            float width = LayoutLines(bounds, fullLayout, alignTop, wrapLines, out firstLine, out lastLine, out layoutComplete, -1);

            if (layoutComplete.HasValue)
            {
                reachedEnd = layoutComplete.Value && !(lastLine < CellText.RowCount - 1);
            }
            else
            {
                reachedEnd = null;
            }

            if (!skipBackground)
            {
                canvas.DrawRect(bounds, ____xx___x__xx_x______x_);
            }

            // The header flag is set only when this renderer is active but its view lacks focus.
            HeaderPaint.Draw(canvas, bounds, IsActive && !View.IsFocused);

            if (!gridLinesHidden)
            {
                DrawGridLines(canvas, bounds);
            }

            // Inclusive: lastLine itself is drawn.
            for (int line = firstLine; line <= lastLine; line++)
            {
                // Lines without an entry in lineSegments are skipped. Each segment's end is
                // inclusive, so one is added to make the range end exclusive: a segment (2, 4)
                // draws from position 2 up to 5.
                if (lineSegments.ContainsKey(line))
                {
                    foreach (var segment in lineSegments[line])
                    {
                        DrawRange(canvas, bounds, new CellAddress(line, segment.Item1), new CellAddress(line, segment.Item2 + 1), segmentPaint, false, null);
                    }
                }
            }

            // Both rectangles stay Empty while the selection is hidden; they are read again only
            // inside later branches guarded by the same flag.
            SKRect anchorRect = SKRect.Empty;
            SKRect cursorRect = SKRect.Empty;
            if (!selectionHidden)
            {
                anchorRect = GetCellRect(pageCursor.Anchor);
                // The anchor and cursor cell centres are kept in fields, not locals, so they
                // outlive this frame.
                anchorPoint = new SKPoint(anchorRect.MidX, anchorRect.MidY);

                cursorRect = GetCellRect(pageCursor.Cursor);
                lastPoint = new SKPoint(cursorRect.MidX, cursorRect.MidY);

                // One-shot reset: the style's X positions are seeded from the current centres, and
                // the flag is cleared so later frames leave them alone.
                if (renderStyle.NeedsReset)
                {
                    renderStyle.NeedsReset = false;
                    renderStyle.AnchorX = anchorPoint.X;
                    renderStyle.CursorX = lastPoint.X;
                }

                if (pageCursor.HasBand)
                {
                    if (Preferences.BandedHighlight)
                    {
                        DrawBands(canvas, bounds, pageCursor.BandStart, pageCursor.BandEnd, bandPaint, false);
                    }
                    else
                    {
                        DrawRange(canvas, bounds, pageCursor.BandStart, pageCursor.BandEnd, _x__x_xxxxx__x____xx_x_x, false, null);
                    }
                }

                if (pageCursor.HasMarks)
                {
                    // The mark colour is recomputed every frame, and the focused colour overrides
                    // the default one.
                    markPaint.Color = Canvas.MarkColor;
                    if (View.IsFocused)
                    {
                        markPaint.Color = Canvas.FocusedMarkColor;
                    }
                    DrawRange(canvas, bounds, pageCursor.MarkStart, pageCursor.MarkEnd, markPaint, true, markStyle);
                }
            }

            // The flash fades linearly. With a duration of 300 ms and 150 ms elapsed, progress is
            // 0.5 and alpha is half of FlashColor's alpha. Once the duration has passed nothing is
            // drawn, but flashStarted is not cleared here.
            if (flashStarted != DateTime.MinValue)
            {
                TimeSpan elapsed = DateTime.UtcNow - flashStarted;
                float elapsedMs = (float)elapsed.TotalMilliseconds;
                if (elapsedMs < Dimensions.FlashDuration)
                {
                    float progress = elapsedMs / Dimensions.FlashDuration;
                    SKRect flashRect = GetRangeRect(flashRange);
                    flashPaint.Color = Canvas.FlashColor.WithAlpha((byte)(Canvas.FlashColor.Alpha * (1f - progress)));
                    canvas.DrawRect(flashRect, flashPaint);
                    lastFlashFrame = DateTime.UtcNow;
                }
            }

            // The first of two renderer passes, called with false; the pass called with true runs
            // after the overlay.
            renderer.Render(canvas, bounds, false, Geometry, overlay);

            if (scroller.IsVisible)
            {
                canvas.DrawRect(scroller.GetTrackRect(), GridPaint.TrackPaint);
            }

            if (scroller.IsThumbVisible)
            {
                canvas.DrawRect(scroller.GetThumbRect(false), GridPaint.ThumbPaint);
                canvas.DrawRect(scroller.GetThumbRect(true), GridPaint.ThumbBorderPaint);
                if (scroller.HasCorner())
                {
                    canvas.DrawRect(scroller.GetCornerRect(), GridPaint.CornerPaint);
                }
            }

            // The copy marker reuses markPaint and the mark range, overwriting the colour set
            // earlier in this frame.
            if (showCopyMarker)
            {
                markPaint.Color = Canvas.CopyMarkColor;
                DrawRange(canvas, bounds, pageCursor.MarkStart, pageCursor.MarkEnd, markPaint, true, markStyle);
            }

            // An explicit Selection takes precedence and skips the cursor animation and all focus
            // outline drawing.
            if (Selection != null)
            {
                SKRect selectionRect = GetCellRect(Selection);
                DrawSelection(canvas, selectionRect, selectionPaint);
            }
            else
            {
                // While the animation runs, two vertical lines flank the anchor cell and close in
                // as spread falls from 1 to 0. With CursorSpreadX at 10 and progress 0.5, they sit
                // 5 px outside the cell.
                if (!selectionHidden && cursorMoved != DateTime.MinValue)
                {
                    TimeSpan sinceMove = DateTime.UtcNow - cursorMoved;
                    float moveMs = (float)sinceMove.TotalMilliseconds;
                    if (moveMs < Dimensions.CursorAnimationDuration)
                    {
                        isRefreshing = false;
                        float moveProgress = moveMs / Dimensions.CursorAnimationDuration;
                        SKRect anchorCellRect = GetCellRect(pageCursor.Anchor);
                        float spread = 1f - moveProgress;
                        canvas.DrawLine(anchorCellRect.Left - Dimensions.CursorSpreadX * spread, anchorCellRect.Top - Dimensions.CursorSpreadY * spread, anchorCellRect.Left - Dimensions.CursorSpreadX * spread, anchorCellRect.Bottom + Dimensions.CursorSpreadY * spread, cursorLinePaint);
                        canvas.DrawLine(anchorCellRect.Right + Dimensions.CursorSpreadX * spread, anchorCellRect.Top - Dimensions.CursorSpreadY * spread, anchorCellRect.Right + Dimensions.CursorSpreadX * spread, anchorCellRect.Bottom + Dimensions.CursorSpreadY * spread, cursorLinePaint);
                        // The dirty rectangle covers both lines plus the border width on each
                        // side, so the next frame repaints the whole animated area.
                        SKRect dirtyRect = new SKRect(
                            anchorCellRect.Left - Dimensions.CursorSpreadX * spread - Dimensions.SelectionBorderWidth, anchorCellRect.Top - Dimensions.CursorSpreadY * spread,
                            anchorCellRect.Right + Dimensions.CursorSpreadX * spread + Dimensions.SelectionBorderWidth, anchorCellRect.Bottom + Dimensions.CursorSpreadY * spread);
                        Invalidate(dirtyRect);
                    }
                }

                if (!selectionHidden)
                {
                    if (View.IsFocused || View.IsSelecting)
                    {
                        if (ActiveCell == null)
                        {
                            // While the trail is active, the editor rectangle is outlined and
                            // lineRects are painted with decaying alpha. Starting from 14, the
                            // first rectangle gets 13.72, truncated to 13, and the second 13.4456,
                            // also 13.
                            if (trailUntil > DateTime.UtcNow)
                            {
                                DrawSelection(canvas, editorRect, selectionPaint);
                                if (highlightEditorCell)
                                {
                                    editorCellPaint.Color = GetCellBackground(pageCursor.Anchor);
                                    canvas.DrawRect(Inflate(editorRect, editorPadding), editorCellPaint);
                                }

                                float trailAlpha = 14;
                                var trail = lineRects.ToArray();
                                foreach (var trailRect in trail)
                                {
                                    trailAlpha *= 0.98f;
                                    trailPaint.Color = Canvas.TrailColor.WithAlpha((byte)(trailAlpha));
                                    canvas.DrawRect(trailRect, trailPaint);
                                }
                            }
                            else
                            {
                                // Layout is refreshed first, and outlines are drawn only if
                                // isRefreshing is not set afterwards.
                                UpdateLayout(Geometry, true, false);
                                if (!isRefreshing)
                                {
                                    if (focusMode)
                                    {
                                        SKRect focusRect = GetCellRect(pageCursor.Focus);
                                        DrawSelection(canvas, focusRect, selectionPaint);
                                    }
                                    else if (anchorRect == cursorRect)
                                    {
                                        DrawSelection(canvas, anchorRect, selectionPaint);
                                    }
                                    else
                                    {
                                        // With a border 2 or wider, the anchor's right edge and
                                        // the cursor's left edge are each trimmed by half the
                                        // width. A 4 px border moves each edge by 2 px.
                                        if (Dimensions.SelectionBorderWidth >= 2)
                                        {
                                            anchorRect.Right -= Dimensions.SelectionBorderWidth / 2f;
                                            cursorRect.Left += Dimensions.SelectionBorderWidth / 2f;
                                        }
                                        DrawSelection(canvas, anchorRect, selectionPaint);
                                        DrawSelection(canvas, cursorRect, selectionPaint);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (ActiveCell != null)
            {
                // The active row band spans the full view width and runs from the top of the start
                // row to the bottom of the end row, with HeaderRowCount added to both offsets.
                float rowTop = Metrics.GetRowTop(ActiveCell.Start.Row);
                float rowBottom = Metrics.GetRowBottom(ActiveCell.End.Row);
                SKRect rowRect = new SKRect(
                    originX + LeftEdge, HeaderRowCount + rowTop,
                    originX + LeftEdge + viewWidth, HeaderRowCount + rowBottom);

                canvas.DrawRect(rowRect, activeRowPaint);
            }

            if (isHovering)
            {
                canvas.DrawRect(hoverRect, hoverPaint);
            }

            // The overlay is painted only when it is visible and overlaps the frame bounds.
            if (overlay.IsVisible && bounds.IntersectsWith(overlay.Bounds))
            {
                float scale = View.Scale;
                canvas.DrawRect(overlay.Bounds, overlayFillPaint);
                ImageData image = overlay.Content.Watermark.Image;
                if (image.IsLoaded)
                {
                    if (image.IsVector)
                    {
                        SKSvg svg = image.LoadSvg();
                        // A single ratio is used for both axes, so the SVG keeps its aspect ratio.
                        // A 100-wide SVG in 200-wide bounds gives ratio 2, and its drawn height
                        // may then differ from the bounds height.
                        float ratio = overlay.Bounds.Width / svg.CanvasSize.Width;
                        SKMatrix matrix = SKMatrix.CreateScale(ratio, ratio);
                        matrix.TransX = overlay.Bounds.Left;
                        matrix.TransY = overlay.Bounds.Top;
                        canvas.DrawPicture(svg.Picture, ref matrix, null);
                    }
                    else
                    {
                        // Raster images are rendered at bounds size times View.Scale, drawn into
                        // the bounds, and disposed by the using block.
                        using (SKBitmap bitmap = image.RenderBitmap(overlay.Bounds.Width * scale, overlay.Bounds.Height * scale))
                        {
                            if (bitmap != null)
                            {
                                canvas.DrawBitmap(bitmap, overlay.Bounds);
                            }
                        }
                    }
                }

                // The caption is drawn twice, first as a shadow in the watermark colour at alpha
                // 128 and then as text in the caption colour, and the border goes on top of both.
                SKPaint captionPaint = new SKPaint { IsAntialias = true };
                bool isBold, isItalic, isSubstituted;
                captionPaint.Typeface = FontStore.Shared.GetTypeface(overlay.Content.Watermark, typefaceOptions, out isBold, out isItalic, out isSubstituted);
                captionPaint.Color = Canvas.WatermarkColor.WithAlpha(128);
                TextDrawer.DrawShadow(canvas, captionPaint, overlay.Content.Watermark, overlay.Bounds, overlay.Caption);
                captionPaint.Color = Canvas.CaptionColor;
                TextDrawer.DrawText(canvas, captionPaint, overlay.Content.Watermark, overlay.Bounds, overlay.Caption);
                canvas.DrawRect(overlay.Bounds, overlayBorderPaint);
            }

            renderer.Render(canvas, bounds, true, Geometry, overlay);
            GridPaint.DrawFrozenPanes(canvas, bounds);

            // fadeAmount is scaled to an alpha byte: 0.5 gives 127.5, which the cast truncates to
            // 127.
            if (fadeAmount > 0)
            {
                __xxxx_x_____xx_____xxx.Color = __xxxx_x_____xx_____xxx.Color.WithAlpha((byte)(fadeAmount * 255));

                canvas.DrawRect(bounds, __xxxx_x_____xx_____xxx);
            }

            if (snapshotImage != null && !HighlightRect.IsEmpty)
            {
                canvas.DrawImage(snapshotImage, HighlightRect);
            }

            // The popup bounds are reset every frame, so they stay Empty unless a label or tooltip
            // is drawn this time.
            headerBounds = SKRect.Empty;
            cellBounds = SKRect.Empty;
            noteBounds = SKRect.Empty;
            if (!selectionHidden)
            {
                if (View.IsFocused || View.IsSelecting)
                {
                    if (activeCell != CellAddress.None)
                    {
                        // A label exists only for merged cells, because GetLabel returns null
                        // otherwise.
                        string label = GetLabel(activeCell);
                        if (!string.IsNullOrEmpty(label))
                        {
                            headerBounds = DrawLabel(canvas, label, activeCell);
                        }
                    }

                    // A tooltip needs both a hovered cell and the ShowTooltips preference, and it
                    // is drawn only when GetCellTooltip yields non-empty text.
                    if (hoverCell != CellAddress.None && Preferences.ShowTooltips)
                    {
                        string displayText;
                        string tooltipText;
                        CellAddress tooltipFrom, tooltipTo;
                        bool isFormula;
                        GetCellTooltip(hoverCell, out displayText, out tooltipText, out tooltipFrom, out tooltipTo, out isFormula);
                        if (!string.IsNullOrEmpty(tooltipText))
                        {
                            cellBounds = DrawTooltip(canvas, tooltipText, tooltipFrom, tooltipTo);
                        }
                    }
                }
            }

            return width;
        }

        /// <summary>
        /// Returns the text spanning the merge that contains the address, or null when the address
        /// is in no merge.
        /// </summary>
        private string GetLabel(CellAddress address)
        {
            if (CellText.TryGetMerge(address, out MergeInfo merge))
            {
                return CellText.GetRangeText(merge.Start, merge.End, false);
            }
            return null;
        }

        /// <summary>
        /// When a TooltipProvider is set, it supplies both the content and an optional background;
        /// otherwise the text is formatted, and a null result becomes an empty string. The font is
        /// 90% of the organizer size, truncated, so 15 becomes 13.
        /// </summary>
        private SKRect DrawTooltip(SKCanvas canvas, string text, CellAddress from, CellAddress to)
        {
            return DrawPopup(canvas, text, from, to, false, value =>
            {
                FormulaLayout layout = new FormulaLayout(new LayoutOptions());
                layout.ApplyTheme(Organizer.Theme, false);
                string content;
                SKColor? background = null;
                if (Organizer.TooltipProvider != null)
                {
                    content = Organizer.TooltipProvider(out background);
                }
                else
                {
                    content = FormulaText.Format(text, false) ?? "";
                }
                layout.Document.Insert(layout.Document.Start, content);
                layout.FontSize = (int)(Organizer.FontSize * 0.9f);
                layout.Compact = true;
                return Tuple.Create(layout.RenderPicture(viewWidth - ScaledWidth * 3, viewWidth / 2, 0, 0f, 0, true), background);
            });
        }
    }

}
