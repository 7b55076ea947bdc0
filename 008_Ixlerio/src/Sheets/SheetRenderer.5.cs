/*
 * Paints sheet decorations with SkiaSharp: short bands under cells in a range, a frame around
 * given bounds, and a strip of row rectangles left of startColumn.
 */
using Ixlerio.Caching;
using SkiaSharp;
using System;

namespace Ixlerio.Sheets
{
    public partial class SheetRenderer : IIxlerioSheet, IDisposable
    {
        private void DrawBands(SKCanvas canvas, SKRect clip, CellAddress from, CellAddress to, SKPaint paint, bool highlight)
        {
            foreach (SKRect cell in measurer.GetCellRects(from, to, clip, false, false, out _))
            {
                if (cell.IntersectsWith(clip))
                {
                    SKRect band = cell;
                    // Bottom shifts by BandOffset, then top sits BandHeight above it; with Bottom
                    // 40, offset 2, height 3 the band spans 39 to 42.
                    band.Bottom += Dimensions.BandOffset;
                    band.Top = band.Bottom - Dimensions.BandHeight;
                    band.Left += 1f;
                    canvas.DrawRect(band, paint);
                }
            }
        }

        private void DrawFrame(SKCanvas canvas, SKRect bounds)
        {
            SKRect rect = new SKRect(bounds.Left, bounds.Top, bounds.Right - 1f, bounds.Bottom - 1f);
            // Same rectangle twice; cellPaint is drawn last, over linePaint.
            canvas.DrawRect(rect, linePaint);
            canvas.DrawRect(rect, cellPaint);
        }

        private void DrawRows(SKCanvas canvas, SKRect bounds)
        {
            int row;
            // LineHeight is subtracted here because each row's drawn top and bottom add it back.
            row = Metrics.FindRow(bounds.Top - LineHeight, out float by, true);
            float left = 0f;
            float top, right = startColumn;
            float bottom = (top = Metrics.RowTop(row) + LineHeight);
            // At least one row is drawn before the bottom and RowCount checks.
            do
            {
                top = Metrics.RowTop(row) + LineHeight;
                bottom = Metrics.RowBottom(row) + LineHeight;
                canvas.DrawRect(new SKRect(left, top, right, bottom), cellPaint);
                row++;
            }
            while (bottom < bounds.Bottom && row < CellText.RowCount);
        }

        public bool IsVisible2
        {
            get
            {
                return Metrics.IsVisible;
            }
        }
    }
}
