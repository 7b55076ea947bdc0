/*
 * Lays out a horizontal strip of list entries inside a bounding rectangle, in one of two modes
 * picked by the constructor used. The unpaged mode measures every item, shrinks the widths to fit
 * the strip and places entries left to right until one no longer fits. The paged mode keeps a
 * strip at the left for two arrows, places entries right to left from a start index, and moves
 * that start earlier until the page is full. It then records the visible count, total, start and
 * whether items remain, and Draw uses them to paint the arrows with their enabled state and paging
 * actions.
 */
namespace WelreLio.Client.Hexagon.View
{
        using System;
        using System.Collections.Generic;
        using CoreFx.System.Drawing;
        using WelreLio.Client.Hexagon.Input;
        using WelreLio.Core.Model;
        using WelreLio.Core.Theming;
        using WelreLio.Graphics;

        /// <summary>
        /// Each instance lays itself out once, in its constructor; the chosen layout fills Entries
        /// and sets Owner, Context and the bounds before anything is drawn.
        /// </summary>
        public class PagedItemListView : ItemListView
        {
                /// <summary>
                /// The rectangle given to the constructor. Layout uses its left and right edges,
                /// and DrawArrows uses its left edge to place the arrows.
                /// </summary>
                private RectangleF _bounds;
                /// <summary>
                /// These four fields are written only at the end of LayoutPaged and read only by
                /// Draw to decide which arrows are enabled; in unpaged mode they keep their
                /// defaults and are never read.
                /// </summary>
                private int _visibleCount;
                private int _totalCount;
                private int _firstIndex;
                private bool _hasMore;

                /// <summary>
                /// True after the unpaged layout and false after the paged one; Draw draws the
                /// paging arrows only when this is false.
                /// </summary>
                public bool IsUnpaged
                {
                        get;
                        private set;
                }

                /// <summary>
                /// Spacing, Margin and ArrowSize all scale with RowHeight; for a RowHeight of 20
                /// they give 9, 5 and 14.
                /// </summary>
                private float Spacing
                {
                        get
                        {
                                return RowHeight * 0.45f;
                        }
                }

                private float Margin
                {
                        get
                        {
                                return RowHeight * 0.25f;
                        }
                }

                private float ArrowSize
                {
                        get
                        {
                                return RowHeight * 0.7f;
                        }
                }

                /// <summary>
                /// Caps the base size at 13 times the display scale but never lets it drop below
                /// half the base size; at scale 1 a base of 20 gives 13 and a base of 30 gives 15.
                /// </summary>
                protected override float FontSize
                {
                        get
                        {
                                return Math.Max(base.FontSize * 0.5f, Math.Min(base.FontSize, 13f * Context.DisplayScale));
                        }
                }

                /// <summary>
                /// Twice the font size, rounded to an int, so a FontSize of 13 gives 26.
                /// </summary>
                public int LineHeight
                {
                        get
                        {
                                return (int)Math.Round((double)(FontSize * 2f));
                        }
                }

                /// <summary>
                /// Both directions are reported as None whatever the two entries and role, so the
                /// navigator gets no step between entries of this view.
                /// </summary>
                public override void GetNavigation(EntryView from, EntryView to, EntryRole role, out Navigator.Direction forward, out Navigator.Direction backward)
                {
                        forward = Navigator.Direction.None;
                        backward = Navigator.Direction.None;
                }

                /// <summary>
                /// Builds a closed triangle inset inside rect, with its base on the left edge and
                /// its tip at the vertical middle of the right edge, so it points right.
                /// </summary>
                private static DrawingContext.Shape CreateArrowPath(DrawingContext context, RectangleF rect)
                {
                        float insetX = rect.Width * ArrowInset;
                        float insetY = rect.Height * ArrowInset;
                        float middle = 0.5f * rect.Top + 0.5f * rect.Bottom;
                        return context.AddShape(Geometry.PathBuilder.Create().MoveTo(rect.Right - insetX, middle).LineTo(rect.Left + insetX, rect.Top + insetY).LineTo(rect.Left + insetX, rect.Bottom - insetY).LineTo(rect.Right - insetX, middle).Close());
                }

                /// <summary>
                /// Swaps Left and Right by giving the rectangle a negative width at the old right
                /// edge, which also makes the horizontal inset negative, so the same path points
                /// left inside the same area.
                /// </summary>
                private static DrawingContext.Shape CreateReversedArrowPath(DrawingContext context, RectangleF rect)
                {
                        RectangleF mirrored = new RectangleF(rect.Right, rect.Top, -rect.Width, rect.Height);
                        return CreateArrowPath(context, mirrored);
                }

                /// <summary>
                /// Draws on the Context property. The left-pointing "more" arrow steps the paging
                /// by +1 and the right-pointing "back" arrow by -1. Each arrow gets a hit area and
                /// an action only while it is enabled; otherwise it is just painted.
                /// </summary>
                private void DrawArrows(DrawingContext context, int visibleCount, int totalCount, int firstIndex, bool hasMore, bool moreHovered, bool backHovered)
                {
                        ColorScheme palette = Owner.GetSkin().Palette;
                        // Arrows sit at the bottom-left, inside the strip that the paged layout
                        // leaves free to the left of the entries.
                        float left = Margin + _bounds.Left;
                        float bottom = Context.Height - Margin;
                        // Both arrows are squares of ArrowSize resting Margin above the bottom.
                        // The back arrow sits Spacing to the right of the more arrow, which fits
                        // inside the strip that LayoutPaged keeps free.
                        RectangleF moreRect = new RectangleF(left, bottom - ArrowSize, ArrowSize, ArrowSize);
                        RectangleF backRect = new RectangleF(left + Spacing + ArrowSize, bottom - ArrowSize, ArrowSize, ArrowSize);
                        bool canGoBack = firstIndex > 0;
                        // More is enabled only when some items are hidden and the last layout left
                        // items beyond the visible ones. Back is enabled whenever the page does
                        // not start at the first item.
                        bool canShowMore = visibleCount < totalCount & hasMore;
                        Context.StrokeWidth = 1.5f;
                        // An enabled arrow is filled at alpha 220 and a disabled one at 40. The
                        // outline is strong only when the arrow is both enabled and hovered, and
                        // in that case the palette highlight colour replaces it.
                        Context.FillColor = ColorUtil.WithAlpha(canShowMore ? 220 : 40, ColorUtil.Gray);
                        Context.StrokeColor = ColorUtil.WithAlpha(canShowMore & moreHovered ? 220 : 40, ColorUtil.Gray);
                        if (moreHovered & canShowMore)
                        {
                                Context.StrokeColor = palette.HighlightColor;
                        }

                        DrawingContext.Shape moreArrow = CreateReversedArrowPath(Context, moreRect);
                        if (canShowMore)
                        {
                                // The action comes from the PagingController service, so a click
                                // on the enabled arrow asks it to step forward by one.
                                moreArrow.AddHitArea(moreRect, 0f, HitAreaKind.Default).WithAction(GetService<PagingController>().CreateStepAction(1)).Render(4);
                        }
                        else
                        {
                                moreArrow.Paint(4);
                        }

                        Context.FillColor = ColorUtil.WithAlpha(canGoBack ? 220 : 40, ColorUtil.Gray);
                        Context.StrokeColor = ColorUtil.WithAlpha(canGoBack & backHovered ? 220 : 40, ColorUtil.Gray);
                        if (backHovered & canGoBack)
                        {
                                Context.StrokeColor = palette.HighlightColor;
                        }

                        DrawingContext.Shape backArrow = CreateArrowPath(Context, backRect);
                        if (canGoBack)
                        {
                                backArrow.AddHitArea(backRect, 0f, HitAreaKind.Default).WithAction(GetService<PagingController>().CreateStepAction(-1)).Render(4);
                                return;
                        }

                        backArrow.Paint(4);
                }

                /// <summary>
                /// Unpaged mode: every item gets a width share of the strip, and items that still
                /// do not fit get no entry.
                /// </summary>
                public PagedItemListView(RectangleF bounds, HostView host, DrawingContext context, List<ListItem> items)
                {
                        ItemCount = items.Count;
                        LayoutUnpaged(bounds, host, context, items.Count, items);
                }

                /// <summary>
                /// Adds the values in list order and returns 0 for an empty list.
                /// </summary>
                private float SumOf(List<float> values)
                {
                        float sum = 0f;
                        foreach (float value in values)
                        {
                                sum += value;
                        }

                        return sum;
                }

                /// <summary>
                /// First measures each item's natural width, then shrinks the widths in up to two
                /// passes if their total exceeds the space, then places entries left to right from
                /// the top margin.
                /// </summary>
                private void LayoutUnpaged(RectangleF bounds, HostView host, DrawingContext context, int count, List<ListItem> items)
                {
                        IsUnpaged = true;
                        Owner = host;
                        _bounds = bounds;
                        Context = context;
                        ClearEntries();
                        float left = ArrowSize * 2f + Spacing * 2f + Margin + bounds.Left;
                        float right = bounds.Right - Margin + Spacing;
                        float top = Margin + context.Top;
                        List<float> widths = new List<float>();
                        // The horizontal padding and text margin are factors of the font size, so
                        // this is the padding width in the same units as the measured text.
                        float textPadding = (ItemListView.HorizontalTextPadding + context.TextMargin) * FontSize;
                        float available;
                        float gap;
                        float minWidth;
                        int index;
                        foreach (ListItem item in items)
                        {
                                // The natural width is text width plus padding plus Spacing, plus
                                // one FontSize when the item shows an icon.
                                float width = context.TextMetrics.Measure(item.Name, TextStyle, FontSize).Width;
                                width += textPadding;
                                width += Spacing;
                                if (item.HasIcon())
                                {
                                        width += FontSize;
                                }

                                widths.Add(width);
                        }

                        // The arrow strip is not reserved here: the strip spans the full bounds
                        // minus a Margin on each side.
                        left = Margin + bounds.Left;
                        right = bounds.Right - Margin;
                        available = right - left;
                        // One RowHeight is kept back from the usable width, so measured widths
                        // must fit in less than the full strip.
                        available -= RowHeight;
                        gap = Spacing;
                        // The gap is halved when the combined spacing is over 5% of the space; for
                        // 10 items, Spacing 9 and 1000 available, 90/1000 = 0.09, so the gap
                        // becomes 4.5.
                        if (widths.Count * Spacing / available > 0.05f)
                        {
                                gap *= 0.5f;
                        }

                        // This is the smallest width a squeezed item may get: half a row height,
                        // two gaps and the text padding.
                        minWidth = RowHeight * 0.5f + gap + gap + textPadding;
                        if (SumOf(widths) > available)
                        {
                                // The first pass caps every width at 1.5 times an even share. With
                                // 300 available and widths 400, 100 and 50, the cap is 150, giving
                                // 150, 100 and 50, which sums to 300 and needs no more.
                                float maxWidth = available * 1.5f / widths.Count;
                                for (int j = 0; j < widths.Count; j++)
                                {
                                        widths[j] = Math.Min(widths[j], maxWidth);
                                }

                                if (SumOf(widths) > available)
                                {
                                        // The second pass scales all widths by the same factor,
                                        // raises any that fall under minWidth, and takes the total
                                        // amount raised back evenly from the wider ones. For
                                        // example, 150, 150 and 50 in 300 scale by 300/350 to
                                        // about 128.6, 128.6 and 42.9. With a minWidth of 60 the
                                        // deficit is 17.1, so each wide item loses 8.57, giving
                                        // 120, 120 and 60.
                                        float factor = available / SumOf(widths);
                                        float deficit = 0f;
                                        int clampedCount = 0;
                                        float reduction;
                                        for (int j = 0; j < widths.Count; j++)
                                        {
                                                widths[j] *= factor;
                                                if (widths[j] < minWidth)
                                                {
                                                        deficit += minWidth - widths[j];
                                                        clampedCount++;
                                                        widths[j] = minWidth;
                                                }
                                        }

                                        // The deficit is split only among the items that were not
                                        // raised to minWidth.
                                        reduction = deficit / (widths.Count - clampedCount);
                                        for (int j = 0; j < widths.Count; j++)
                                        {
                                                if (widths[j] > minWidth)
                                                {
                                                        widths[j] -= reduction;
                                                }
                                        }
                                }
                        }

                        // index walks items in the same order the widths were built, so
                        // widths[index] always belongs to the current item.
                        index = 0;
                        foreach (ListItem item in items)
                        {
                                float iconWidth = 0f;
                                if (item.HasIcon())
                                {
                                        iconWidth = FontSize;
                                }

                                string text = item.Name;
                                float maxTextWidth = widths[index];
                                maxTextWidth -= gap;
                                maxTextWidth -= iconWidth;
                                maxTextWidth -= textPadding;
                                // The text gets the item's width minus gap, icon and padding, plus
                                // one unit of slack. FitText returns the measured size and the
                                // text to show within that width.
                                KeyValuePair<SizeF, string> fitted = ItemListView.FitText(context, maxTextWidth + 1f, text, context.Font, FontSize);
                                SizeF size = fitted.Key;
                                text = fitted.Value;
                                float width = size.Width + textPadding + iconWidth;
                                float height = size.Height + FontSize * (ItemListView.VerticalTextPadding + context.TextMargin);
                                // The first item that would pass the right edge ends the layout,
                                // so it and every item after it get no entry.
                                if (left + width + gap > right)
                                {
                                        return;
                                }

                                RectangleF rect = new RectangleF(left, top, width, height);
                                EntryView entry = new EntryView(item, EntryRole.Default, host.GetSkin().Palette, text, rect, FontSize, context.Font, size.Width, size.Height, this, false, false, true, false);
                                // Entries are keyed by the entity Id, so two items with the same
                                // Id leave only the later entry.
                                Entries[((Entity)item).Id] = entry;
                                left += width + gap;
                                index++;
                        }
                }

                /// <summary>
                /// Paged mode: firstIndex is read as the wanted first visible item and written back
                /// with the start the layout actually used.
                /// </summary>
                public PagedItemListView(RectangleF bounds, HostView host, DrawingContext context, List<ListItem> items, ref int firstIndex)
                {
                        int count = items.Count;
                        ItemCount = items.Count;
                        LayoutPaged(bounds, host, context, count, items, ref firstIndex);
                }

                /// <summary>
                /// Tries to fill the page from firstIndex. When everything from that start fits, it
                /// moves the start one item earlier and lays out again. The result of the last pass
                /// is kept: either the first pass that overflowed, or the pass at index 0.
                /// </summary>
                private void LayoutPaged(RectangleF bounds, HostView host, DrawingContext context, int totalCount, List<ListItem> items, ref int firstIndex)
                {
                        IsUnpaged = false;
                        Owner = host;
                        _bounds = bounds;
                        // A negative start is treated as the first item, and the caller sees the 0
                        // through the ref.
                        if (firstIndex < 0)
                        {
                                firstIndex = 0;
                        }

                        Context = context;
                        ClearEntries();
                        int visibleCount = 0;
                        // Leaves room on the left for two arrows, two spacings and a margin,
                        // matching where DrawArrows places the arrows.
                        float left = ArrowSize * 2f + Spacing * 2f + Margin + bounds.Left;
                        // Spacing is added here because each entry subtracts Spacing to its right,
                        // so the first entry's right edge lands at bounds.Right - Margin.
                        float right = bounds.Right - Margin + Spacing;
                        float bottom = context.Height - Margin;
                        // Each entry may take at most one column's share of the usable width,
                        // which is also what maxItemWidth limits text to below.
                        int columns = ComputeColumnCount(right - left);
                        float maxItemWidth = (right - left) / (1f * columns);
                        // Moves the start back until more than columns items remain after it. With
                        // 10 items, 4 columns and a start of 8, the start goes 8→7→6→5, where
                        // 10-4-5 = 1 ends the loop. It stops at 0 if there are too few items.
                        while (totalCount - columns - firstIndex <= 0)
                        {
                                firstIndex--;
                                if (firstIndex <= 0)
                                {
                                        firstIndex = 0;
                                        break;
                                }
                        }

                        // Each pass collects into this temporary map and Entries is filled only
                        // after the loop, so entries from discarded passes never reach the view.
                        Dictionary<Guid, EntryView> laidOut = new Dictionary<Guid, EntryView>();
                        int processed = 0;
                        bool hasMore;
                        // Every pass restarts from the full right edge and recounts, so each pass
                        // is a complete layout for the current firstIndex.
                        do
                        {
                                left = ArrowSize * 2f + Spacing * 2f + Margin + bounds.Left;
                                right = bounds.Right - Margin + Spacing;
                                visibleCount = 0;
                                laidOut.Clear();
                                bool overflow = false;
                                int toSkip = firstIndex;
                                processed = 0;
                                foreach (ListItem item in items)
                                {
                                        // Skipped items count toward processed, so processed ends
                                        // as skipped plus placed items.
                                        if (toSkip > 0)
                                        {
                                                toSkip--;
                                                processed++;
                                        }
                                        else
                                        {
                                                float iconWidth = 0f;
                                                if (item.HasIcon())
                                                {
                                                        iconWidth = FontSize;
                                                }

                                                string text = item.Name;
                                                // The room left to the right of the arrow strip is
                                                // truncated to an int and capped at one column's
                                                // width, then reduced by the icon, the spacing and
                                                // the text padding.
                                                float maxTextWidth = (int)(right - left);
                                                if (maxTextWidth > maxItemWidth)
                                                {
                                                        maxTextWidth = maxItemWidth;
                                                }

                                                maxTextWidth -= iconWidth;
                                                maxTextWidth -= Spacing;
                                                maxTextWidth -= FontSize * (1.3f + context.TextMargin);
                                                // Once less than a row height of text width remains,
                                                // the page is treated as full and no further item is
                                                // tried.
                                                if (maxTextWidth < RowHeight)
                                                {
                                                        overflow = true;
                                                        break;
                                                }

                                                KeyValuePair<SizeF, string> fitted = ItemListView.FitText(context, (int)maxTextWidth, text, context.Font, FontSize);
                                                SizeF size = fitted.Key;
                                                text = fitted.Value;
                                                float width = size.Width + FontSize * (ItemListView.HorizontalTextPadding + context.TextMargin) + iconWidth;
                                                float height = size.Height + FontSize * (ItemListView.VerticalTextPadding + context.TextMargin);
                                                // Entries are placed right to left and
                                                // bottom-aligned. An entry that would start left of
                                                // the arrow strip marks the page as full.
                                                float x = right - width - Spacing;
                                                if (x < left)
                                                {
                                                        overflow = true;
                                                        break;
                                                }

                                                RectangleF rect = new RectangleF(x, bottom - height, width, height);
                                                EntryView entry = new EntryView(item, EntryRole.Default, host.GetSkin().Palette, text, rect, FontSize, context.Font, size.Width, size.Height, this, false, false, true, false);
                                                laidOut[((Entity)item).Id] = entry;
                                                visibleCount++;
                                                // Moves the right edge past the new entry and its
                                                // spacing, so the next item goes to its left.
                                                right -= width + Spacing;
                                                processed++;
                                        }
                                }

                                // Stops when the start reaches the first item or the page has
                                // filled. With 6 items and a start of 4 where items 4 and 5 fit,
                                // the next pass starts at 3; if the pass at 2 overflows while
                                // placing item 5, it keeps start 2 with three visible items and 5
                                // processed, so hasMore is true.
                                if (firstIndex == 0 | overflow)
                                {
                                        break;
                                }

                                firstIndex--;
                        }
                        while (firstIndex >= 0);

                        // Counts skipped and placed items; hasMore is true when at least one
                        // item lies beyond them.
                        hasMore = processed < items.Count;
                        // Copies the final pass into Entries under the same Id keys.
                        foreach (Guid id in laidOut.Keys)
                        {
                                Entries[id] = laidOut[id];
                        }

                        // Saves the paging state for Draw, including the start after any
                        // adjustment.
                        _visibleCount = visibleCount;
                        _totalCount = totalCount;
                        _firstIndex = firstIndex;
                        _hasMore = hasMore;
                }

                /// <summary>
                /// Draws the entries through the base class first, so the arrows appear over them.
                /// Hover state is read from Owner on every draw, and the arrows are drawn only in
                /// paged mode.
                /// </summary>
                public override void Draw(DrawingContext context, float opacity)
                {
                        base.Draw(context, opacity);
                        bool moreHovered = Owner.IsMoreHovered;
                        bool backHovered = Owner.IsBackHovered;
                        if (!IsUnpaged)
                        {
                                DrawArrows(context, _visibleCount, _totalCount, _firstIndex, _hasMore, moreHovered, backHovered);
                        }
                }

                /// <summary>
                /// Empty, and base.Release is not called, so releasing this view does nothing.
                /// </summary>
                public override void Release()
                {
                }

                /// <summary>
                /// Empty, and base.ApplySelection is not called, so selection requests are ignored
                /// for this view.
                /// </summary>
                public override void ApplySelection(int[] indices, int focusIndex, bool extend)
                {
                }
        }
}
