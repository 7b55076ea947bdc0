/*
 * Draws the sheet's overlay graphics and answers per-cell style queries. Math labels are rendered
 * through CSharpMath into a recorded SKPicture, then placed by DrawLabel in a bubble above the
 * anchor cell or below the target cell. RemoveMarkup deletes marked entries from the text inside
 * one undo group. The Get* style methods all resolve through FindEntryAt. Shadows, highlights,
 * selections and the lazily cached arrow picture reuse shared paint fields, and their shaders and
 * colors are overwritten on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSharpMath.Rendering.FrontEnd;
using CSharpMath.SkiaSharp;
using Ixlerio.Caching;
using SkiaSharp;

namespace Ixlerio.Sheets
{
  public partial class SheetRenderer : IIxlerioSheet, IDisposable
  {
    /// <summary>
    /// The target cell is the anchor moved by the label's length. The label counts as mixed when
    /// StringUtil.Contains finds a tab in it. The callback renders the LaTeX only to learn its size
    /// and a picture; DrawLabel does the placement and drawing.
    /// </summary>
    private SKRect DrawMathLabel(
      SKCanvas labelCanvas,
      string label,
      CellAddress anchor)
    {
      CellAddress target =
        CellAddress.Offset(anchor, label.Length);

      return DrawLabel(
          labelCanvas, label, anchor, target,
          WelreLio.StringColors.StringUtil.Contains(label, '\t'),
          latex => {
            var painter = new MathPainter();
            painter.LaTeX = latex;
            painter.TextColor = Canvas.TextColor;
            painter.ErrorColor = Canvas.ErrorColor;
            painter.AntiAlias = true;
            // Measuring with 2000 as the width gives the natural formula size. The scale factor
            // can only shrink the formula, never enlarge it: a 1000-wide formula with ContentWidth
            // 500 gets factor 0.5 and ends up 500 wide.
            var mathSize = painter.Measure(2000).Size;
            var scaleFactor = 1f;
            if (mathSize.Width > ContentWidth)
            {
              scaleFactor = ContentWidth / mathSize.Width;
            }
            mathSize.Width *= scaleFactor;
            mathSize.Height *= scaleFactor;
            using var recorder = new SKPictureRecorder();
            // The recording bounds equal the scaled size, and DrawLabel reads the picture's
            // CullRect as the label size, so these bounds decide the bubble's dimensions.
            using var canvas = recorder.BeginRecording(new SKRect(0, 0, (float)mathSize.Width,(float)mathSize.Height));
            // Magnification must match the factor applied to mathSize, or the drawing would not
            // fit the recorded bounds.
            painter.Magnification = scaleFactor;
            painter.Draw(canvas, TextAlignment.BottomRight, default, 0, 0);
            // The color element is null here, so DrawLabel falls back to Canvas.EdgeColor for the
            // bubble fill.
            return new(recorder.EndRecording(), default);
          });
    }

    /// <summary>
    ///     Get bounds of node labels and add anchors
    /// </summary>
    private SKRect DrawLabel(
      SKCanvas canvas,
      string label,
      CellAddress anchor,
      CellAddress target,
      bool isMixed,
      Func<string, Tuple<SKPicture, SKColor?>> paintLabel){
        var anchorRect = measurer.GetCellRect(anchor);
        var targetRect = measurer.GetCellRect(target);
        var paintBundle = paintLabel(label);
        // Padding and gap scale with ScaledWidth. With ScaledWidth 10 and a 100x20 picture,
        // padding is 4 and gap 5, so the label box is 108x28.
        var padding = ScaledWidth * 0.4f;
        var gap = ScaledWidth * 0.5f;
        // Now we know node label size
        var labelWidth = paintBundle.Item1.CullRect.Width + padding * 2;
        float labelHeight = paintBundle.Item1.CullRect.Height + padding * 2;
        // Now suggest a position above the anchor
          var labelTop = anchorRect.Top - gap - labelHeight;
        // The label goes above the anchor by default. It moves below the target only when its top
        // would start above the visible rect.
        var direction = WelreLio.BubbleSide.BubblePath.Placement.Above;
        // If no space above — place below
        if (labelTop < View.GetVisibleRect().Top)
        {
          labelTop = targetRect.Bottom + gap;
          direction = WelreLio.BubbleSide.BubblePath.Placement.Below;
          // Give up if it doesn't fit below either
          if (labelTop + labelHeight > Metrics.Height + HeaderRowCount + FooterRowCount)
          {
            // An empty rect means no room in either direction, and nothing is drawn.
            return SKRect.Empty;
          }
        }
        float pointerX;
      // pointerX is where the bubble's pointer aims. Mixed labels follow the anchor line's parsed
      // alignment; the other cases use a midpoint that depends on the row layout and placement.
      if (isMixed)
      {
        // Align the label like the anchor's line
        var alignment = FormulaText.ParseAlignment(CellText.GetLine(anchor.Line), out _);
        if (alignment == Alignment2.Center)
        {
          pointerX = ContentWidth / 2 + Margin;
        }
        else if (alignment == Alignment2.Right)
        {
          pointerX = Margin + ContentWidth;
        }
        else
        {
          pointerX = Margin;
        }
      }
      // Anchor and target on the same row
      else if (anchorRect.Top == targetRect.Top)
      {
        // Same row: the pointer sits halfway between the anchor's right edge and the target's left
        // edge.
        pointerX = (anchorRect.Right + targetRect.Left) / 2;
      }
      // Label above the anchor
      else if (direction == WelreLio.BubbleSide.BubblePath.Placement.Above)
      {
          // Above: the midpoint between the anchor's left edge and the right content edge.
          pointerX = (anchorRect.Left + ContentWidth + Margin) / 2;
      }
      else
      {
        // Label below the target
        pointerX = (targetRect.Right + Margin) / 2;
      }
      // Only the box centre is clamped to the content area; pointerX keeps its value so the
      // pointer still aims at the cell. Example: Margin 10, ContentWidth 500, labelWidth 108 and
      // pointerX 20 give xAnchor 64, so the box spans 10 to 118. The resulting box is stored in
      // the labelRect field.
      float xAnchor = pointerX;
      // Don't go outside canvas horizontally
      xAnchor = Math.Max(xAnchor, Margin + labelWidth / 2);
      xAnchor = Math.Min(xAnchor, ContentWidth + Margin - labelWidth / 2);
      // Finally, we know our node’s bounds
      labelRect = new(xAnchor - labelWidth * 0.5f, labelTop, xAnchor + labelWidth * 0.5f, labelTop + labelHeight);
      // And we know the path from anchor to node
      var bubblePath = WelreLio.BubbleSide.BubblePath.Create(
          labelRect,
          padding / 2,
          gap,
          gap * 0.5f,
          pointerX,
          direction);
      // Draw edge and anchor only if requested to do that (we need it to calculate bounds of anchor intersecting canvas)
      if (canvas != null)
      {
        // edgeFillPaint is shared, so its color is set on every call: either the callback's color
        // or the canvas edge color.
        if (paintBundle.Item2.HasValue)
        {
          edgeFillPaint.Color = paintBundle.Item2.Value;
        }
        else
        {
          edgeFillPaint.Color = Canvas.EdgeColor;
        }
        // The fill goes first and the stroke second, so the outline stays on top. The picture is
        // then inset by padding inside the box.
        canvas.DrawPath(bubblePath, edgeFillPaint);
        canvas.DrawPath(bubblePath, edgeStrokePaint);
        // And draw node’s label
        canvas.DrawPicture(paintBundle.Item1, xAnchor - labelWidth * 0.5f + padding, labelTop + padding);
      }
      // The path bounds include the pointer and are returned even when canvas is null, which lets
      // callers measure without drawing.
      return bubblePath.Bounds;
    }

    /// <summary>
    /// Runs every deletion between BeginUndoGroup and EndUndoGroup. Hidden, line-break, placeholder
    /// and temporary entries are always removed. Notes are removed only when keepNotes is false,
    /// because &amp;&amp; binds tighter than || in the condition.
    /// </summary>
    internal void RemoveMarkup(bool keepNotes)
    {
      BeginUndoGroup
        (Decode("¸\u0094\u0095oqkTpOgPJT\"\"#5", "Ã\u00178×\u000B|9\u00913"), false);
      var firstLine = 0;
      var lastLine = CellText.LineCount - 1;
      CellAddress documentStart
          = new CellAddress(firstLine, 0);
      var documentEnd = new CellAddress(lastLine, CellText.GetLine(lastLine).Length);
      for (var line = firstLine; line <= lastLine; ++line)
      {
        var rows = WrapText(line, true, -1);
        // Entry positions come from the wrapping done before any deletion on this line. Each
        // delete shifts later text back, so positions are offset by the running total: after
        // removing 3 characters, an entry recorded at column 10 is deleted at column 7. The total
        // resets for each line.
        var removed = 0;
        foreach (var row in rows)
        {
          foreach (Cell cell in row)
          {
            foreach (var entry in cell.GetEntries())
            {
              if (entry.Text.Length > 0 && entry.RangeStart >= documentStart && entry.Position <= documentEnd)
              {
                if (entry.IsHidden || entry.IsLineBreak || entry.IsPlaceholder || (entry.IsNote && !keepNotes || entry.IsTemporary))
                {
                  var length = entry.Text.Length;
                  // A one-character line-break entry at column 0 deletes one extra character.
                  if (entry.IsLineBreak && length == 1 && entry.Position.Column == 0)
                  {
                    length++;
                  }
                  CellText.Delete(CellAddress.Offset(entry.Position, -removed), length, changeLog, out _);
                  removed += length;
                }
              }
            }
          }
        }
      }
      EndUndoGroup(Decode("", "\u0011_?,!3È"));
    }

    internal CellBinding GetBinding(int index)
    {
      return Metrics.GetBinding(index);
    }

    /// <summary>
    /// Paints three stripes of height Zoom*2, then outlines the whole rect. With a 40-high rect and
    /// Zoom 1, the top stripe spans 0–2, the middle 4–36 and the bottom 38–40, which leaves gaps at
    /// 2–4 and 36–38.
    /// </summary>
    private void DrawCellHighlight(SKCanvas canvas, SKRect rect, SKPaint paint)
    {
      var middle = rect;
      var top = rect;
      var bottom = rect;
      var stripeHeight = Zoom * 2;
      middle.Top += stripeHeight * 2;
      middle.Bottom -= stripeHeight * 2;
      top.Bottom = top.Top + stripeHeight;
      bottom.Top = bottom.Bottom - stripeHeight;
      canvas
        .DrawRect(top, stripePaint);
      canvas
        .DrawRect(middle, stripePaint);
      canvas
        .DrawRect(bottom, stripePaint);
      canvas
        .DrawRect(rect, outlinePaint);
    }
      /// <summary>
      /// Blank lines use a dedicated color. Otherwise a fully transparent entry color means the
      /// entry sets none, so the canvas default applies.
      /// </summary>
      public SKColor GetBackgroundColor(CellAddress address)
      {
        if (CellText.IsLineEmpty(address.Line)) return Canvas.BlankLineBackground;
        var entry = FindEntryAt(address);
        if (entry == null) return Canvas.BackgroundColor;
        if (entry.BackgroundColor.Alpha != 0) return entry.BackgroundColor;
        return Canvas.BackgroundColor;
      }
      /// <summary>
      /// The same fallback order as GetBackgroundColor: blank line, then missing entry, then
      /// transparent entry color.
      /// </summary>
      public SKColor GetTextColor(CellAddress address)
      {
        if (CellText.IsLineEmpty(address.Line)) return Canvas.BlankLineTextColor;
        var entry = FindEntryAt(address);
        if (entry == null) return Canvas.TextColor;
        if (entry.TextColor.Alpha != 0) return entry.TextColor;
        return Canvas.TextColor;
      }
      /// <summary>
      /// The scale is neutral (1) for blank lines and for addresses with no entry.
      /// </summary>
      public float GetFontScale(CellAddress address) {
        if (CellText.IsLineEmpty(address.Line))
        {
          return 1;
        }
        var entry = FindEntryAt(address);
        if (entry == null)
        {
          return 1;
        }
        return entry.FontScale;
      }
      /// <summary>
      /// Blank lines are monospace. IsMonospace overrides any FontFamily the entry sets, and a null
      /// family falls back to Default.
      /// </summary>
      public string GetFontFamily(CellAddress address)
      {
        if (CellText.IsLineEmpty(address.Line)) return Ixlerio.Styling.Fonts.FontNames.Monospace;
        var entry = FindEntryAt(address);
        if (entry == null) return Ixlerio.Styling.Fonts.FontNames.Default;
        var fontFamily = entry.FontFamily == null ? Ixlerio.Styling.Fonts.FontNames.Default : entry.FontFamily;
        if (entry.IsMonospace) fontFamily = Ixlerio.Styling.Fonts.FontNames.Monospace;
        return fontFamily;
      }

    /// <summary>
    /// Returns null until IsReady. Otherwise it scans the rows of the address's line in order and
    /// returns the first entry whose span contains the column. Both ends are inclusive, so an entry
    /// at column 0 of length 5 also matches column 5, ahead of an entry starting there.
    /// </summary>
    private SheetEntry FindEntryAt(CellAddress address)
    {
      if (!IsReady)
      {
        return null;
      }
      foreach (var row in Metrics.GetRows(address.Line, false))
      {
        foreach (Cell cell in row)
        {
          foreach (var entry in cell.GetEntries())
          {
            if (entry.Position.Column <= address.Column && entry.Position.Column + entry.Text.Length >= address.Column)
            {
              return entry;
            }
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Each edge is drawn only when the visible rect comes within ShadowSize of it. The left and
    /// right edges use plain paints. The top and bottom edges get a linear gradient strip, an
    /// outsidePaint fill beyond it, and radial corners centred on the strip's inner ends.
    /// shadowPaint is shared, so each old shader is disposed before it is replaced.
    /// </summary>
    private void DrawEdgeShadows(SKCanvas canvas, SKRect visibleRect)
    {
      var shadowRect = visibleRect;
      // Left edge
      if (shadowRect.Left < Dimensions.ShadowSize)
      {
        shadowRect.Right = Dimensions.ShadowSize;
        canvas.DrawRect(shadowRect, leftShadowPaint);
      }
      // Right edge
      shadowRect = visibleRect;
      if (shadowRect.Right > ViewWidth - Dimensions.ShadowSize)
      {
        shadowRect.Left = ViewWidth - Dimensions.ShadowSize;
        canvas.DrawRect(shadowRect, rightShadowPaint);
      }
      // Bottom edge with its corners
      shadowRect = visibleRect;
      if (shadowRect.Bottom > ContentHeight - 1f - Dimensions.ShadowSize)
      {
        shadowRect.Top = ContentHeight - 1f - Dimensions.ShadowSize;
        shadowRect.Bottom = ContentHeight - 1f;
        shadowRect.Left = Dimensions.ShadowSize;
        shadowRect.Right = ViewWidth - Dimensions.ShadowSize;
        shadowPaint.Shader?.Dispose();
        shadowPaint.Shader = SKShader.CreateLinearGradient(new SKPoint(0, shadowRect.Top), new SKPoint(0, shadowRect.Bottom), GradientColors, null, SKShaderTileMode.Clamp);
        canvas.DrawRect(shadowRect, shadowPaint);
        var belowRect = visibleRect;
        belowRect.Top = shadowRect.Bottom;
        canvas.DrawRect(belowRect, outsidePaint);
        var cornerRect = shadowRect;
        cornerRect.Left = 0;
        cornerRect.Right = shadowRect.Left;
        shadowPaint.Shader?.Dispose();
        shadowPaint.Shader = SKShader.CreateRadialGradient(new SKPoint(cornerRect.Right, cornerRect.Top), Dimensions.ShadowSize, GradientColors, null, SKShaderTileMode.Clamp);
        canvas.DrawRect(cornerRect, shadowPaint);
        cornerRect.Left = shadowRect.Right;
        cornerRect.Right = ViewWidth;
        shadowPaint.Shader?.Dispose();
        shadowPaint.Shader = SKShader.CreateRadialGradient(new SKPoint(cornerRect.Left, cornerRect.Top), Dimensions.ShadowSize, GradientColors, null, SKShaderTileMode.Clamp);
        canvas.DrawRect(cornerRect, shadowPaint);
      }
      // Top edge with its corners
      shadowRect = visibleRect;
      if (shadowRect.Top < Dimensions.ShadowSize)
      {
        shadowRect.Top = 0;
        shadowRect.Bottom = Dimensions.ShadowSize;
        shadowRect.Left = Dimensions.ShadowSize;
        shadowRect.Right = ViewWidth - Dimensions.ShadowSize;
        shadowPaint.Shader?.Dispose();
        // The gradient runs from the bottom to the top, mirroring the bottom edge, so
        // GradientColors run outward from the content on both sides.
        shadowPaint.Shader = SKShader.CreateLinearGradient(new SKPoint(0, shadowRect.Bottom), new SKPoint(0, shadowRect.Top), GradientColors, null, SKShaderTileMode.Clamp);
        canvas.DrawRect(shadowRect, shadowPaint);
        var aboveRect = visibleRect;
        aboveRect.Bottom = shadowRect.Top;
        canvas.DrawRect(aboveRect, outsidePaint);
        var cornerRect = shadowRect;
        cornerRect.Left = 0;
        cornerRect.Right = shadowRect.Left;
        shadowPaint.Shader?.Dispose();
        shadowPaint.Shader = SKShader.CreateRadialGradient(new SKPoint(cornerRect.Right, cornerRect.Bottom), Dimensions.ShadowSize, GradientColors, null, SKShaderTileMode.Clamp);
        canvas.DrawRect(cornerRect, shadowPaint);
        cornerRect.Left = shadowRect.Right;
        cornerRect.Right = ViewWidth;
        shadowPaint.Shader?.Dispose();
        shadowPaint.Shader = SKShader.CreateRadialGradient(new SKPoint(cornerRect.Left, cornerRect.Bottom), Dimensions.ShadowSize, GradientColors, null, SKShaderTileMode.Clamp);
        canvas.DrawRect(cornerRect, shadowPaint);
      }
    }

    /// <summary>
    /// The empty clip rect and false flags ask the measurer for plain rects without anchor points.
    /// </summary>
    public List<SKRect> GetSelectionRects(
      CellAddress start,
      CellAddress end)
      {
        return measurer.GetSelectionRects(start, end, SKRect.Empty, false, false, out _);
      }
    private void DrawSelection(
      SKCanvas canvas,
      SKRect visibleRect,
      CellAddress start,
      CellAddress end,
      SKPaint selectionPaint,
      bool isEditable,
      SKPaint anchorPaint)
    {
      // Passing the visible rect and true flags also collects the anchor points for the arrows.
      var skRects = measurer.GetSelectionRects(
        start,
        end,
        visibleRect,
        true, true, out var anchorPoints);
      if (skRects.Count == 1)
      {
        var rect = skRects.First();

        // While the selection hint is active on an editable sheet, selection sides that touch
        // cellRect are widened to paddedCellRect. SKRect is a struct, so the changed copies must
        // be written back into the list.
        if (isEditable && selectionHintUntil > DateTime.UtcNow)
        {
          if (rect.Left == cellRect.Left)
          {
            rect.Left = paddedCellRect.Left;
          }
          if (rect.Right == cellRect.Right)
          {
            rect.Right = paddedCellRect.Right;
          }
          skRects[0] = rect;
        }
      }
      else if (skRects.Count > 1)
      {
        var firstRect = skRects.First();
        var lastRect = skRects.Last();

        if (isEditable && selectionHintUntil > DateTime.UtcNow)
        {
          // With several rects, only the first rect's left side and the last rect's right side are
          // widened, and only when that rect lies on cellRect's top row.
          if (firstRect.Left == cellRect.Left && firstRect.Top == cellRect.Top)
          {
            firstRect.Left = paddedCellRect.Left;
          }
          if (lastRect.Right == cellRect.Right && lastRect.Top == cellRect.Top)
          {
            lastRect.Right = paddedCellRect.Right;
          }
          skRects[0] = firstRect;
          skRects[skRects.Count - 1] = lastRect;
        }
      }
      foreach (var item in skRects)
      {
        if (item.IntersectsWith(visibleRect))
          canvas.DrawRect(item, selectionPaint);
      }
      // Draw an arrow at each anchor point
      if (anchorPaint != null)
      {
        // Also take arrows just below the visible area
        visibleRect.Bottom += 40;
        // Bottom was grown by 40 on this by-value copy, so arrows just under the view still draw
        // and the caller's rect is untouched. Each arrow is scaled by BaseWidth/100: a BaseWidth
        // of 200 doubles it.
        foreach (var item in anchorPoints)
        {
          if (visibleRect.Contains(item))
          {
          canvas.Save();
          canvas.Translate(item.X, item.Y);
          canvas.Scale(BaseWidth / 100f);
          canvas.DrawPicture(ArrowPicture, default);
          canvas.Restore();
          }
        }
      }
    }

    /// <summary>
    /// Recorded once and cached in arrowPicture. The shape's tip is at the origin and it extends to
    /// x=11, so the anchor point marks the tip.
    /// </summary>
    SKPicture ArrowPicture
    {
      get
      {
      if (arrowPicture != null) return arrowPicture;
      using var recorder = new SKPictureRecorder();
      using var canvas = recorder.BeginRecording(new SKRect(-20, -20, 20, 20));
      using var path = new SKPath
      {
        FillType = SKPathFillType.EvenOdd
      };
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

      canvas.DrawPath(path, arrowPaint);
      return arrowPicture = recorder.EndRecording();
      }
    }
  }
}
