/*
 * Renders a spreadsheet-like grid with SkiaSharp and keeps its line layout, cursor and redraw
 * regions in step with a CacheContainer document. The constructor subscribes to the document's
 * edit and layout events, and those handlers shift lines, re-snap the cursor or rebuild the
 * layout. Layout changes go through ApplyLayout, which swaps the lineLayout object while trying to
 * keep the top visible line in place. Vertical shifts collect into visibleBounds and
 * pendingBounds. FlushSelection and the BoundsCommitted handler later invalidate those rectangles
 * and reset them. Text wrapping splits a cell entry into pieces that fit a given width.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Ixlerio.Caching;

namespace Ixlerio.Sheets
{
    public partial class SheetRenderer : IIxlerioSheet, IDisposable
    {
        private readonly object syncRoot = new object();

        /// <summary>
        /// The field initializers below run before the constructor body, so helpers built there see
        /// these defaults.
        /// </summary>
        private readonly Dictionary<int, List<Tuple<int, int>>> lineSegments = new Dictionary<int, List<Tuple<int, int>>>();
        private bool autoRefreshEnabled = true;
        private RangeTracker rangeTracker = new RangeTracker();
        private Ixlerio.Caching.SelectionRange pageCursor = new Ixlerio.Caching.SelectionRange();
        private Ixlerio.Caching.AppState renderStyle = new Ixlerio.Caching.AppState();
        private SkiaSharp.SKPoint anchorPoint = new SkiaSharp.SKPoint(0f, 0f);
        private SkiaSharp.SKPoint lastPoint = new SkiaSharp.SKPoint(0f, 0f);
        private List<SKRect> lineRects = new List<SkiaSharp.SKRect>();
        private float pixelRatio = 1f;
        private float horizontalScale = 1f;
        private float verticalScale = 1f;
        private CellAddress activeCell = CellAddress.None;
        private SkiaSharp.SKRect headerBounds = SkiaSharp.SKRect.Empty;
        private CellAddress focusCell = CellAddress.None;
        private SkiaSharp.SKRect cellBounds = SkiaSharp.SKRect.Empty;
        private int hoveredIndex = -1;
        private int selectedIndex = -1;
        /// <summary>
        /// Starts at the default left margin; SetMargins overwrites it with its left argument.
        /// </summary>
        private int cachedIndex = Dimensions.MarginLeft;
        private int marginTop = Dimensions.MarginTop;
        private int marginRight = Dimensions.MarginRight;
        private int marginBottom = Dimensions.MarginBottom;
        private int RowHeight = 100;
        private Dictionary<float, float> widthCache = new Dictionary<float, float>();
        /// <summary>
        /// Accumulated redraw rectangle for vertical shifts; empty means nothing is waiting for
        /// FlushSelection.
        /// </summary>
        private SkiaSharp.SKRect visibleBounds = SkiaSharp.SKRect.Empty;
        /// <summary>
        /// Same role as visibleBounds, but for ShiftOverlay; FlushPendingBounds clears it.
        /// </summary>
        private SkiaSharp.SKRect pendingBounds = SkiaSharp.SKRect.Empty;
        private Stopwatch frameTimer = new Stopwatch();
        private int scrollTargetRow = -1;
        private DateTime lastRefreshTime = DateTime.MinValue;
        private Stack<UndoEntry> undoStack = new Stack<UndoEntry>();

        public SheetRenderer(IIxlerioOrganizer organizer, IIxlerioWrapperView view,
            CacheContainer source, ViewDispatcher dispatcher,
            ViewSettings settings, bool interactive)
        {
            View = view;
            Organizer = organizer;
            document = source;
            viewSettings = settings;
            // All three line events share one handler, which tells them apart by ChangeType.
            document.LineInserted += OnDocumentEdited;
            document.LineRemoved += OnDocumentEdited;
            document.LineChanged += OnDocumentEdited;
            document.LayoutChanged += OnLayoutChanged;

            // Cell changes and committed view bounds are only tracked in interactive mode, so
            // pendingBounds is only flushed there.
            if (interactive)
            {
                document.CellChanged += OnCellChanged;
                View.BoundsCommitted += FlushPendingBounds;
            }

            // lineLayout stays null until ApplyLayout creates one, and code that reads it before
            // then must check for null.
            lineLayout = null;
            layoutContext = dispatcher;
            isInteractive = interactive;
            // The helpers are built before PaintInit and Initialize run, since they take this
            // renderer as an argument.
            measurer = new CellLayout(this);
            renderer = new ViewRenderer(this);
            GridPaint = new Layouter(this);
            scroller = new Scroller(this);
            HeaderPaint = new SelectionTracker(document, Canvas);
            PaintInit();
            Initialize();
        }

        public void ResetView()
        {
            // The old layout is only cleared in interactive mode. ApplyLayout then releases it and
            // builds a new one, unless needsRefresh blocks the rebuild.
            if (isInteractive && lineLayout != null)
            {
                lineLayout.Clear();
            }

            ApplyLayout();
            Invalidate(0, true, Dimensions.DefaultOffset);
        }

        private void OnLayoutChanged(object sender, EventArgs e)
        {
            // Pending edits are committed first, because the layout they were made against is
            // about to change.
            if (IsLocked)
            {
                CommitPendingEdits();
            }

            activeCell = CellAddress.None;
            focusCell = CellAddress.None;
            // Anchor, Caret and Extent are each re-snapped through the organizer with default
            // alignment, so none of them points into a cell the new layout no longer has.
            pageCursor.Anchor = Organizer.AdjustCell(pageCursor.Anchor, Alignment.Default, IsActive, false, false, false);
            pageCursor.Caret = Organizer.AdjustCell(pageCursor.Caret, Alignment.Default, IsActive, false, false, false);
            pageCursor.Extent = Organizer.AdjustCell(pageCursor.Extent, Alignment.Default, IsActive, false, false, false);
            GridPaint.Reset();
            Organizer.Refresh();
        }

        private void OnDocumentEdited(object sender, DocumentChangeArgs e)
        {
            // Line changes are only passed on to the renderer while IsLocked is true; the flag and
            // selection updates below run in every case.
            if (IsLocked)
            {
                if (e.ChangeType == Ixlerio.Caching.ChangeKind.Updated)
                {
                    RefreshLine(e.Line);
                }
                else if (e.ChangeType == Ixlerio.Caching.ChangeKind.Inserted)
                {
                    ShiftLines(e.Line, e.Count);
                }
                else if (e.ChangeType == Ixlerio.Caching.ChangeKind.Removed)
                {
                    ShiftLines(e.Line, -e.Count);
                }
            }

            HasPendingChange = true;

            // Runs only when the edited line is the start row of Geometry and is not already the
            // selected line. A previous selection (SelectedLine other than -1) has its pending
            // focus applied before SelectedLine moves.
            if (e.Line == Geometry.Start.Row && SelectedLine != e.Line)
            {
                if (SelectedLine != -1)
                {
                    ApplyPendingFocus(false, e.Source);
                }

                SelectedLine = e.Line;
            }

            if (e.Line == activeCell.Row)
            {
                RedrawCell(activeCell);
            }
        }

        public void SetMargins(int left, int top, int right, int bottom)
        {
            cachedIndex = left;
            marginTop = top;
            marginRight = right;
            marginBottom = bottom;
        }

        /// <summary>
        /// Nothing in the constructor calls this, so frame, dispatch and idle handlers stay
        /// unregistered until a caller does.
        /// </summary>
        public void WireEvents()
        {
            View.AddFrameHandler(OnFrameTick);
            View.AddFrameHandler(OnViewChanged);
            ViewDispatcher.Register(OnDispatch);
            ActionRegistry.Add(OnIdle);
        }

        /// <summary>
        /// Update a range of lines.
        /// </summary>
        /// <param name="firstLine"> The first affected line.</param>
        /// <param name="lastLine"> The last affected line.</param>
        internal void Invalidate(int firstLine, int lastLine)
        {
            // Both ends are inclusive. If firstLine is greater than lastLine, nothing is
            // invalidated.
            for (int line = firstLine; line <= lastLine; line++)
            {
                Invalidate(line, false, 0f);
            }
        }

        /// <summary>
        /// Update a line.
        /// </summary>
        /// <param name="line"> The line number.</param>
        /// <param name="toContentEnd"> Whether the redrawn area reaches down to the end of the content.</param>
        internal void Invalidate(int line, bool toContentEnd, float extraHeight = 0)
        {
            if (!IsReady)
            {
                return;
            }

            if (line >= document.LineCount)
            {
                line = document.LineCount - 1;
            }

            float lineTop = lineLayout.GetLineTop(line);
            // Without toContentEnd, the bottom edge is top plus line height plus PixelWidth plus
            // extraHeight. For example, top 40, height 20, PixelWidth 2 and extra 0 give 62.
            float lineBottom = toContentEnd ? ContentHeight + extraHeight : lineTop + lineLayout.GetLineHeight(line) + PixelWidth + extraHeight;

            // Both edges are shifted down by LineHeight, so the example above invalidates from 50
            // to 72. The width runs from LeftEdge across startColumn.
            Invalidate(new SkiaSharp.SKRect(LeftEdge, lineTop + LineHeight, startColumn + LeftEdge, lineBottom + LineHeight));
        }

        private void CaptureScrollAnchor(out SKPoint position, out CellAddress cell)
        {
            if (!isInteractive)
            {
                position = SKPoint.Empty;
                cell = CellAddress.None;
                return;
            }

            // The cursor origin is the preferred anchor. If its position is outside the visible
            // rectangle, the cell under the centre of the visible rectangle is used instead.
            cell = pageCursor.Origin;
            float left, top, right, bottom;
            Cell hit;
            position = measurer.GetCellPosition(cell, out left, out top, out right, out bottom, out hit);
            SKRect visible = View.GetVisibleRect();
            if (!visible.Contains(position))
            {
                cell = measurer.HitTest(visible.MidX, visible.MidY, true);
                position = measurer.GetCellPosition(cell, out left, out top, out right, out bottom, out hit);
            }
        }

        private void RestoreScrollAnchor(SKPoint position, CellAddress cell)
        {
            if (!isInteractive)
            {
                return;
            }

            float left, top, right, bottom;
            Cell hit;
            SKPoint current = measurer.GetCellPosition(cell, out left, out top, out right, out bottom, out hit);
            // The anchor cell's position is measured again under the new layout. The difference
            // goes to ShiftVertical with its sign flipped: old Y 300 and new Y 340 give
            // ShiftVertical(40).
            float shift = position.Y - current.Y;
            ShiftVertical(-shift);
        }

        public bool IsActive
        {
            get
            {
                return ReadOnlyFlag;
            }
            set
            {
                // Setting the same value returns early, so no layout rebuild or refresh happens.
                if (ReadOnlyFlag == value)
                {
                    return;
                }

                if (IsReady)
                {
                    // The anchor must be captured before ReadOnlyFlag changes and ApplyLayout
                    // runs, because it is measured against the old layout.
                    SKPoint position;
                    CellAddress cell;
                    CaptureScrollAnchor(out position, out cell);
                    ReadOnlyFlag = value;
                    ApplyLayout();
                    RestoreScrollAnchor(position, cell);
                    Organizer.Refresh();
                    return;
                }

                // Before the renderer is ready, only the flag is stored; the next layout build
                // picks it up.
                ReadOnlyFlag = value;
            }
        }

        public void RenderAll()
        {
            if (!IsReady)
            {
                return;
            }

            int firstLine, lastLine;
            GetVisibleLineRange(out firstLine, out lastLine);
            // Only lines in the visible range are updated; lines outside it keep their current
            // layout state.
            lineLayout.BeginUpdate();
            for (int line = firstLine; line <= lastLine; line++)
            {
                lineLayout.UpdateLine(line);
            }

            Organizer.Refresh();
        }

        internal LineBox CreateLine(int line)
        {
            LineBox widest = new LineBox();
            // With no columns to measure, the box holds a single entry of PixelWidth.
            if (startColumn <= 0)
            {
                widest.Add(PixelWidth);
                return widest;
            }

            float maxWidth = 0f;
            List<CellRow<Cell>> rows = lineLayout.GetRows(line, false);
            for (int i = 0; i < rows.Count; i++)
            {
                CellRow<Cell> row = rows[i];
                LineBox box = new LineBox();
                foreach (Cell cell in row)
                {
                    float width = cell.MeasureWidth(document);
                    box.Add(width);
                }

                // The comparison is strict, so among rows of equal total width the first one wins.
                // If there are no rows, or every total is 0, the empty box is returned.
                if (box.TotalWidth > maxWidth)
                {
                    maxWidth = box.TotalWidth;
                    widest = box;
                }
            }

            return widest;
        }

        internal float GetLastCellWidth()
        {
            if (document.IsLoaded)
            {
                // Measures the last cell of the first row of the document's last line. ScaledWidth
                // is the fallback when the document is not loaded.
                List<CellRow<Cell>> rows = lineLayout.GetRows(document.LineCount - 1, false);
                return rows[0][rows[0].Count - 1].MeasureWidth(document);
            }

            return ScaledWidth;
        }

        public bool AutoRefresh
        {
            get
            {
                return needsRefresh;
            }
            set
            {
                if (needsRefresh == value)
                {
                    return;
                }

                // Only a change to false triggers a rebuild. Setting it to true just stores the
                // value, and ApplyLayout skips its work while it stays true.
                needsRefresh = value;
                if (!needsRefresh)
                {
                    ApplyLayout();
                }
            }
        }

        private void ApplyLayout()
        {
            if (needsRefresh)
            {
                return;
            }

            float scrollOffset = 0f;
            int topLine = 0;
            float topPosition = 0f;
            // With an existing layout, its scroll offset and the top visible line (with that
            // line's position) are saved before it goes back to the factory.
            if (lineLayout != null)
            {
                scrollOffset = lineLayout.ScrollOffset;
                SKRect visible = View.GetVisibleRect();
                float lineOffset;
                topLine = lineLayout.FindLine(visible.Top, out lineOffset, true);
                topPosition = visible.Top + lineOffset;
                LayoutFactory.Instance.Release(this, lineLayout);
            }

            lineLayout = LayoutFactory.Instance.Create(this, document, startColumn, BaseWidth, _xxxxxxx__xx_x_xx_xxxxxx, ReadOnlyFlag, viewSettings);
            // The saved position is restored only when the new layout starts with a zero scroll
            // offset. With no previous layout, zeros are passed.
            if (lineLayout.ScrollOffset == 0f)
            {
                lineLayout.RestoreScroll(topPosition, topLine, scrollOffset);
            }
        }

        internal void FlushSelection()
        {
            if (visibleBounds.IsEmpty)
            {
                return;
            }

            // The collected rectangle is scaled by 1 / DisplayScale before it is invalidated, so a
            // DisplayScale of 2 gives a factor of 0.5.
            visibleBounds = WelreLio.BubbleSide.RectMath.Scale(visibleBounds, 1f / Organizer.DisplayScale);
            View.InvalidateRect(visibleBounds);
            // Both the rectangle and verticalOffset are reset, so the next shift starts from zero.
            visibleBounds = SKRect.Empty;
            verticalOffset = 0f;
        }

        internal void ShiftVertical(float delta)
        {
            // Shifts add up until the next FlushSelection. Two calls of 10 and 5 record the
            // visible rectangle offset by 15.
            verticalOffset += delta;
            visibleBounds = View.GetVisibleRect();
            visibleBounds.Offset(0f, verticalOffset);
        }

        internal void ShiftOverlay(float delta)
        {
            // Works like ShiftVertical, but uses its own offset and rectangle, which
            // FlushPendingBounds clears.
            secondaryOffset += delta;
            pendingBounds = View.GetVisibleRect();
            pendingBounds.Offset(0f, secondaryOffset);
        }

        private void FlushPendingBounds(object sender, ItemEventArgs e)
        {
            if (pendingBounds == SKRect.Empty)
            {
                return;
            }

            View.InvalidateRect(pendingBounds);
            pendingBounds = SKRect.Empty;
            secondaryOffset = 0f;
        }

        public int ScaledWidth
        {
            get
            {
                // Integer arithmetic truncates: DefaultWidth 3 and BaseWidth 150 give 450 / 100 =
                // 4.
                return Dimensions.DefaultWidth * BaseWidth / 100;
            }
        }

        public int PixelWidth
        {
            get
            {
                // The cast truncates as well: a ScaledWidth of 4 at zoom 1.5 gives 6.
                return (int)(ScaledWidth * Organizer.ZoomFactor);
            }
        }

        public int RowCount
        {
            get
            {
                return PixelWidth - ScaledWidth;
            }
        }

        public float Scale
        {
            get
            {
                return Organizer.ZoomFactor;
            }
        }

        public int GetMatchLength(string text, int position)
        {
            // A segment moves position to its end only when it strictly straddles position. With a
            // segment at 0 of length 3 and position 1, the result is 3. Segments after that are
            // compared against the updated position.
            WelreLio.BubbleSide.SegmentFinder.Default.FindSegments(text, new WelreLio.BubbleSide.SegmentFinder.TargetCharacterTypeFound((int start, int length) =>
            {
                if (start < position && start + length > position)
                {
                    position = start + length;
                }
            }));
            return position;
        }

        private List<string> WrapText(SheetEntry entry, float maxWidth, bool singleLine, out bool split)
        {
            List<string> lines = new List<string>();
            int consumed = 0;
            split = false;
            // An unwrapped entry becomes one line holding its full text, or no lines at all if it
            // is empty.
            if (!entry.IsWrapped)
            {
                split = false;
                if (!entry.IsEmpty)
                {
                    lines.Add(entry.Text);
                }

                return lines;
            }

            string fullText = entry.Text;
            CellAddress origin = entry.Address;
            string remaining = fullText;
            do
            {
                // Text and Address of entry are rewritten on each pass so that MeasureFit measures
                // the normalized remainder at its offset cell.
                entry.Text = TextNormalizer.Normalize(remaining);
                entry.Address = CellAddress.Offset(origin, consumed);
                int fit = MeasureFit(entry, maxWidth);
                // Nothing fits on the first pass. A single-line request then returns one empty
                // string, and otherwise the first segment found from position 1 is forced in.
                if (fit == 0 && consumed == 0)
                {
                    if (singleLine)
                    {
                        lines.Add("");
                        split = false;
                        return lines;
                    }

                    fit = GetMatchLength(entry.Text, 1);
                }

                // When the remainder fits whole, any characters of fullText beyond consumed are
                // appended to it, and it becomes the last line.
                if (fit == entry.Text.Length)
                {
                    consumed += remaining.Length;
                    if (consumed < fullText.Length)
                    {
                        remaining += fullText.Substring(consumed);
                    }

                    lines.Add(remaining);
                    break;
                }

                // If nothing fits on a later pass, wrapping stops and the unplaced text is dropped
                // from the result.
                if (fit == 0)
                {
                    break;
                }

                string piece;
                // A fit of one, on text shorter than two characters or starting with a character
                // pair, takes just the first character. For example, remaining "xy" gives "x",
                // then "y" on the next pass.
                if (fit == 1 && (entry.Text.Length < 2 || WelreLio.BubbleSide.CharacterPairs.IsPair(entry.Text[0], entry.Text[1])))
                {
                    piece = remaining == "" ? "" : remaining.Substring(0, 1);
                }
                else
                {
                    // Otherwise the split is made at fit by SplitAt, which can also set split.
                    piece = WelreLio.BubbleSide.CharacterPairs.SplitAt(remaining, fit, true, ref split);
                }

                consumed += piece.Length;
                lines.Add(piece);
                // The next remainder is cut from fullText at consumed, so pieces follow each other
                // through the original text.
                remaining = TextNormalizer.Normalize(fullText.Substring(consumed));
            }
            while (remaining.Length > 0 && !singleLine);

            return lines;
        }
    }
}
