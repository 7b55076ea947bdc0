/*
 * Holds the state of a sheet view: selection, drag, timing and scroll fields, a set of SkiaSharp
 * paints, and properties whose changes trigger layout or redraw. PaintInit builds the paints with
 * their fixed style, dash and width settings, then calls ApplyTheme. ApplyTheme copies colors from
 * the organizer's current viewport onto most of the paints and rebuilds the gradient shader. It
 * drops the cached picture only when the six tracked theme colors differ from the last ones seen.
 * Because ApplyTheme reads Organizer, HeaderPaint, GridPaint and renderer, those must be set
 * before PaintInit runs. The selection setters and the layout setters (StartColumn, BaseWidth,
 * IsCompact, Settings) return early when nothing changed and otherwise invalidate or re-lay out
 * the affected area.
 */
using Ixlerio.Caching;
using SkiaSharp;
using System;
using System.Linq;
using WelreLio;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;

namespace Ixlerio.Sheets
{
    /// <summary>
    ///     The sheet view
    /// </summary>
    public partial class SheetRenderer : IIxlerioSheet, IDisposable
    {
        /// <summary>
        ///     The manager for pages within the sheet.
        /// </summary>
        private readonly SheetLayout layoutContext;

        private readonly bool isInteractive;

        private bool Flag;

        private string pendingText;

        private System.Text.RegularExpressions.Regex splitRegex;

        /// <summary>
        ///     Set this to true to bypass redraw policy
        /// </summary>
        private bool forceRedraw;

        /// <summary>
        ///     Whether or not the sheet is "Select all mode"
        /// </summary>
        private bool selectAllMode;

        private const bool DebugDraw = false;

        private CellLayout measurer;

        private Scroller scroller;

        private FontSettings Layer;

        /// <summary>
        ///     The selected sheet Element (if any)
        /// </summary>
        private CellAddress selectedCell;

        /// <summary>
        ///     The selection box coordinates, when in "select all mode"
        /// </summary>
        private SKRect selectionBox;

        /// <summary>
        ///     If we're moving an item
        /// </summary>
        private bool isMoving;

        private bool isRefreshing;

        /// <summary>
        ///     The last time the draw function ran
        /// </summary>
        private DateTime lastRefreshUtc;

        /// <summary>
        ///     Coordinates to use to draw selection polygon
        /// </summary>
        private SKRect selectionPolygon;

        private bool isAnimating;

        private bool isFading;

        /// <summary>
        ///     Last emitted touch event
        /// </summary>
        private DateTime lastTouchTime;

        /// <summary>
        ///     The last time the mouse was moved
        /// </summary>
        private DateTime lastMouseMove;

        /// <summary>
        ///     Last screenshot taken of this sheet.
        /// </summary>
        private SKImage snapshotImage;

        private SKRect HighlightRect;

        /// <summary>
        ///     The old title bar bounds - drawn on the off chance that titles were
        ///     hidden/shown while this sheet was onscreen
        /// </summary>
        private SKRect titleBounds;

        private SKRect headerBounds;

        private DateTime lastResize;

        private DateTime SheetBounds;

        /// <summary>
        ///     The position of the mouse click
        /// </summary>
        private SKPoint mouseDownPoint;

        /// <summary>
        /// IsZoomedIn is true only when this is above 6, and CanShowText also depends on it.
        /// </summary>
        private float zoomFactor;

        /// <summary>
        ///     We're holding down the alt keyboard button right now
        /// </summary>
        private bool altPressed;

        /// <summary>
        ///     If we're copying
        /// </summary>
        private bool isCopying;

        /// <summary>
        ///     True if we're holding down the left mouse button
        /// </summary>
        private bool leftButtonDown;

        /// <summary>
        ///     Indicates whether the sheet has been fully loaded
        /// </summary>
        private bool isLoaded;

        /// <summary>
        ///     For dragging/dropping
        /// </summary>
        private MergeInfo dragMerge;

        /// <summary>
        ///     For right click context menu
        /// </summary>
        private CellRange contextRange;

        private CellAddress selectedAddress;

        private MergeInfo activeCell;

        private DateTime lastCaretBlink;

        /// <summary>
        ///     Sheet Element temp offset while dragging/dropping
        /// </summary>
        private CellAddress dragOffsetCell;

        private DateTime lastSectionUpdate;

        private DateTime lastOffsetUpdate;

        private int pasteIndex;

        private ColorPalette currentLine;

        private SKRect clipBounds;

        /// <summary>
        /// The paints below are created in PaintInit. ApplyTheme sets colors on most of them;
        /// arrowPaint, textPaint, sectionShadePaint, dragLinePaint, auxPaint, cellPaint and
        /// linePaint keep whatever PaintInit gave them.
        /// </summary>
        private SKPaint ____xx___x__xx_x______x_;

        private SKPaint __xxxx_x_____xx_____xxx;

        private SKPaint sheetBorderPaint;

        private SKPaint itemOutlinePaint;

        private SKPaint arrowPaint;

        private SKPaint alignmentPaint;

        private SKPaint _x__x_xxxxx__x____xx_x_x;

        private SKPaint overlayBorderPaint;

        private SKPaint clickedPaint;

        private SKPaint selectedStrokePaint;

        private SKPaint selectedFillPaint;

        private SKPaint textPaint;

        private SKPaint gradientPaint;

        private SKPaint sectionShadePaint;

        private SKPaint dragLinePaint;

        private SKPaint dividerPaint;

        private SKPaint auxPaint;

        private SKPaint cellPaint;

        private SKPaint linePaint;

        private SKPaint targetPaint;

        private SKPaint backPaint;

        private SKPaint dashPaint;

        private SKPaint offsetDashPaint;

        private SKPaint selectionDashPaint;

        private SKPaint buttonPaint;

        private SKPaint buttonStrokePaint;

        /// <summary>
        ///     Temp variable to hold drawing colors so they can be changed by theme
        /// </summary>
        private SKColor[] GradientColors;

        /// <summary>
        /// These are the last theme colors seen by ThemeChanged. The comparison against the
        /// viewport's current colors decides whether the cached picture is thrown away.
        /// </summary>
        private SKColor BackColor;

        private SKColor BorderColor;

        private SKColor GridColor;

        private SKColor HeaderColor;

        private SKColor SelectionColor;

        private SKColor AccentColor;

        private int startColumn;

        private float leftEdge;

        private bool isCompact;

        private bool ReadOnlyFlag;

        private ViewRenderer renderer;

        private Layouter GridPaint;

        private SelectionTracker HeaderPaint;

        private ViewSettings viewSettings;

        private bool needsRefresh;

        private float verticalOffset;

        private float secondaryOffset;

        /// <summary>
        ///     The direction we're dragging the selection
        /// </summary>
        private SKPoint dragDirection;

        private const int EdgeThreshold = 40;

        /// <summary>
        /// ApplyTheme disposes this picture and sets it to null whenever ThemeChanged reports a
        /// difference.
        /// </summary>
        private SKPicture cachedPicture;

        private CellAddress hoverCell;

        private DateTime? lastLayoutTime;

        private SKPoint originPoint;

        private CellAddress highlightCell;

        private SheetHeader lastHeader;

        private string keyBuffer;

        private bool suppressUpdates;

        private float otherWidth;

        private float scrollOffset;

        /// <summary>
        ///     Used to know if we're in the middle of loading a file.
        /// </summary>
        private bool isLoading;

        private int RowIndex;

        private float focusOffset;

        private SKRect insertBounds;

        private SKRect borderBounds;

        private DateTime createdTime;

        private DateTime lastModifiedBackup;

        private bool isSingleTask;

        private bool showInsertPoint;

        private float renderScale;

        private float extraOffset;

        public ActionRegistry Actions { get; set; }

        public float ArrowStep { get; set; }

        public CacheContainer Cache { get; private set; }

        public SheetSnapshot CreateSnapshot(ColumnSpec spec) => Organizer.CreateSnapshot(spec);

        public SheetHost Host { get; private set; }

        /// <summary>
        /// This is false when there is no host or when the host does not have focus.
        /// </summary>
        private bool IsReady => Host != null && Host.HasFocus;

        public bool IsDetached { get; private set; }

        public bool SheetUpdate { get; private set; }

        public RenderState State { get; private set; }

        /// <summary>
        /// Text is allowed only after loading has finished and while the zoom factor is above 6.
        /// </summary>
        public bool CanShowText {
            get { return isLoaded && IsZoomedIn; }
        }

        private bool IsZoomedIn => zoomFactor > 6;

        /// <summary>
        /// When the address changes, both the old and the new address are invalidated, so the
        /// outgoing highlight is erased and the incoming one is drawn. An address that compares
        /// equal to the current one causes no redraw.
        /// </summary>
        private CellAddress Selection {
            get => selectedAddress;
            set {
                if (selectedAddress == value) {
                    return;
                }
                if (selectedAddress != null)
                    Invalidate(selectedAddress.Index, false, 0f);
                selectedAddress = value;
                if (selectedAddress != null)
                    Invalidate(selectedAddress.Index, false, 0f);
            }
        }

        /// <summary>
        /// ReferenceEquals is used here, so a different MergeInfo object is treated as a change
        /// even if its content matches. In that case the old merge's Start..End index range is
        /// invalidated, and then the new one's.
        /// </summary>
        private MergeInfo ActiveCell {
            get => activeCell;
            set {
                if (ReferenceEquals(activeCell, value)) {
                    return;
                }
                if (activeCell != null)
                    Invalidate(activeCell.Start.Index, activeCell.End.Index);
                activeCell = value;
                if (activeCell != null)
                    Invalidate(activeCell.Start.Index, activeCell.End.Index);
            }
        }

        /// <summary>
        /// Selection is set before ActiveCell, and each setter does its own invalidation, so up to
        /// four regions may be marked for redraw.
        /// </summary>
        public void SetSelection(CellAddress address, MergeInfo merge) {
            Selection = address;
            ActiveCell = merge;
        }

        /// <summary>
        /// This reads Organizer.CurrentViewport on every access, so ApplyTheme picks up whichever
        /// viewport is current at call time.
        /// </summary>
        public Viewport Canvas => Organizer.CurrentViewport;

        public SKPaint TargetPaint => targetPaint;

        /// <summary>
        /// Only the structural paint settings are fixed here. Colors come from the ApplyTheme call
        /// at the end.
        /// </summary>
        private void PaintInit() {
            ____xx___x__xx_x______x_ = new SKPaint();

            __xxxx_x_____xx_____xxx = new SKPaint();

            sheetBorderPaint = new SKPaint();

            itemOutlinePaint = new SKPaint();

            arrowPaint = new SKPaint();

            targetPaint = new SKPaint();

            alignmentPaint = new SKPaint();

            backPaint = new SKPaint();

            // The dash pattern is 5 on, 5 off, with phase 0, giving a 10-unit period that starts
            // with a dash.
            dashPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                PathEffect = SKPathEffect.CreateDash(new[] { 5.0f, 5.0f }, 0.0f),
                StrokeWidth = Dimensions.DashStrokeWidth
            };

            // This uses the same 5/5 pattern with phase 5. That shifts it half a period, so its
            // dashes fall where dashPaint has gaps along the same path.
            offsetDashPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                PathEffect = SKPathEffect.CreateDash(new[] { 5.0f, 5.0f }, 5.0f),
                StrokeWidth = Dimensions.DashStrokeWidth
            };

            _x__x_xxxxx__x____xx_x_x = new SKPaint();

            overlayBorderPaint = new SKPaint();

            clickedPaint = new SKPaint();

            selectedStrokePaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = Dimensions.SelectionStrokeWidth
            };

            selectedFillPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill
            };

            dividerPaint = new SKPaint();

            auxPaint = new SKPaint();

            textPaint = new SKPaint
            {
                SubpixelText = true,
                IsAntialias = true
            };

            gradientPaint = new SKPaint();

            sectionShadePaint = new SKPaint();

            dragLinePaint = new SKPaint();

            // This color is a fixed semi-transparent red (alpha 128 of 255), and ApplyTheme never
            // changes it.
            cellPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 0.5f,
                Color = new SKColor(255, 0, 0, 128)
            };

            // This is also fixed red, at alpha 64, and it is not themed.
            linePaint = new SKPaint
            {
                Color = new SKColor(255, 0, 0, 64)
            };

            // This has the same offset 5/5 dash as offsetDashPaint, but it uses the selection
            // stroke width. ApplyTheme colors it with the sheet border color.
            selectionDashPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                PathEffect = SKPathEffect.CreateDash(new[] { 5.0f, 5.0f }, 5.0f),
                StrokeWidth = Dimensions.SelectionStrokeWidth
            };

            buttonPaint = new SKPaint
            {
                IsAntialias = true
            };

            buttonStrokePaint = new SKPaint
            {
                IsAntialias = true,
                IsStroke = true,
                StrokeWidth = 1
            };

            // This call must come last, because ApplyTheme assigns Color on every paint created
            // above and would fail on any that were still null.
            ApplyTheme();
        }

        /// <summary>
        /// Width measurement is delegated entirely to the CellLayout in measurer.
        /// </summary>
        internal float MeasureWidth(Cell cell, bool includeMargins) => measurer.MeasureWidth(cell, includeMargins);

        /// <summary>
        ///     Set sheet color theme
        /// </summary>
        private void ApplyTheme() {
            // Each paint's color is reread from the viewport on every call, so calling this again
            // after a viewport change re-themes the existing paints without recreating them.
            ____xx___x__xx_x______x_.Color = Canvas.GridColor;

            __xxxx_x_____xx_____xxx.Color = Canvas.DividerColor;

            sheetBorderPaint.Color = Canvas.SheetBorderColor;

            itemOutlinePaint.Color = Canvas.ItemOutlineColor;

            alignmentPaint.Color = Canvas.AlignmentColor;

            targetPaint.Color = Canvas.TargetColor;

            backPaint.Color = Canvas.BackColor;

            dashPaint.Color = Canvas.DashColor;

            offsetDashPaint.Color = Canvas.OffsetDashColor;

            _x__x_xxxxx__x____xx_x_x.Color = Canvas.OverlayColor;

            overlayBorderPaint.Color = Canvas.OverlayBorderColor;

            clickedPaint.Color = Canvas.ClickedColor;

            selectedStrokePaint.Color = Canvas.SelectedColor;

            selectedFillPaint.Color = Canvas.SelectedColor;

            // dividerPaint is given the same viewport DividerColor as the paint on the line above.
            dividerPaint.Color = Canvas.DividerColor;

            selectionDashPaint.Color = Canvas.SheetBorderColor;

            buttonPaint.Color = Canvas.ButtonColor;

            buttonStrokePaint.Color = Canvas.ButtonStrokeColor;

            // The header and grid helpers receive the same viewport, so they stay in step with the
            // paints here.
            HeaderPaint.Theme = Canvas;

            GridPaint.ApplyTheme(Canvas);

            // This is a two-stop gradient: GradientStartColor, then DividerColor.
            GradientColors = new SKColor[]
            {
                Canvas.GradientStartColor,
                Canvas.DividerColor
            };

            // The previous shader is disposed before a new one is built, so repeated theme
            // applications do not leak native shader objects.
            gradientPaint.Shader?.Dispose();
            // The gradient runs from x = Dimensions.GradientWidth down to x = 0. With a width of
            // 20, a point at x = 20 gets the start color and x = 0 gets DividerColor. Clamp mode
            // keeps the end colors beyond that span.
            gradientPaint.Shader = SKShader.CreateLinearGradient(
                new SKPoint((float)Dimensions.GradientWidth, 0),
                new SKPoint(0, 0),
                GradientColors,
                null,
                SKShaderTileMode.Clamp);

            // The current start column is refreshed after the paints are updated, so that column
            // is redrawn with the new colors.
            RefreshColumn(StartColumn);

            // ThemeChanged also stores the current colors, so it reports a difference only once
            // per change. A second call right after would return false.
            if (ThemeChanged())
            {
                cachedPicture?.Dispose();
                cachedPicture = null;
                renderer.Reset();
            }
        }

        /// <summary>
        /// The binding is looked up from the page cursor's anchor index. If none exists, a message
        /// with that index is logged and the handler is never called.
        /// </summary>
        internal void ApplySelection(SelectionHandler handler) {
            var index = pageCursor.Anchor.Index;
            var binding = Host.FindBinding(index);
            if (binding == null)
            {
                ILogger.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("2\u001Aëåõó¾ÑÃ\u0093Ý¤¼ï¢¼\u0086\u0087\u0097Ùhfiy=BD@\u0019,. 0|", "u\u0008²D\u000C!8È:\u0091Þ\u00060") + string.Format("{0}", index), Array.Empty<object>()), 307);
                return;
            }

            // Geometry builds a fresh CellRange from pageCursor on each access, so the handler
            // gets the range as it stands at this moment.
            handler.Apply(Organizer, Geometry, binding.Target);
        }

        /// <summary>
        /// It compares six viewport colors against the cached fields, then overwrites all six
        /// regardless of the result. For example, if only AccentColor differs, the method returns
        /// true, and an immediate second call returns false.
        /// </summary>
        private bool ThemeChanged()
        {
            var changed = BackColor != Canvas.BackColor || BorderColor != Canvas.BorderColor || GridColor != Canvas.GridColor || HeaderColor != Canvas.HeaderColor || SelectionColor != Canvas.SelectionColor || AccentColor != Canvas.AccentColor;
            BackColor = Canvas.BackColor;
            BorderColor = Canvas.BorderColor;
            GridColor = Canvas.GridColor;
            HeaderColor = Canvas.HeaderColor;
            SelectionColor = Canvas.SelectionColor;
            AccentColor = Canvas.AccentColor;
            return changed;
        }

        /// <summary>
        /// For example, startColumn 10, cachedIndex 3 and marginTop 2 give 10 - 3 - 2 = 5.
        /// </summary>
        public int ColumnSpan {
            get {
                return startColumn - cachedIndex - marginTop;
            }
        }

        public int FirstIndex => cachedIndex;

        public int TopMargin => marginTop;

        public int HeaderRowCount => marginRight;

        public int FooterRowCount => marginBottom;

        public CellRange Geometry => new CellRange(pageCursor);

        public float ScrollPosition { get; set; }

        /// <summary>
        /// Any real change invalidates from index 0 with the second argument true, and an unchanged
        /// value does nothing.
        /// </summary>
        public float LeftEdge {
            get {
                return leftEdge;
            }
            set
            {
                if (leftEdge == value)
                {
                    return;
                }
                leftEdge = value;
                Invalidate(0, true, 0f);
            }
        }

        /// <summary>
        /// The height is the sum of each entry's height, measured with -1 as the third argument. A
        /// cell with no entries measures 0.
        /// </summary>
        internal float MeasureHeight(Cell cell) {
            var height = 0F;
            foreach (SheetEntry entry in cell.GetEntries())
            {
                height += MeasureHeight(entry, cell, -1);
            }
            return height;
        }

        /// <summary>
        /// The int cast truncates. For example, RowCount 5 gives 2.5, which truncates to 2, so a
        /// HeaderRowCount of 4 yields 2.
        /// </summary>
        public float LineHeight => HeaderRowCount - (int)(RowCount * .5f);

        public IIxlerioWrapperView View { get; set; }

        public IIxlerioOrganizer Organizer { get; set; }

        /// <summary>
        /// Setting a new start column re-runs ApplyLayout immediately, and setting the same value
        /// skips it.
        /// </summary>
        public int StartColumn {
            get => startColumn;
            set {
                if (startColumn == value) {
                    return;
                }
                startColumn = value;
                ApplyLayout();
            }
        }

        /// <summary>
        /// This property is backed by RowHeight. A change re-lays out the sheet and then
        /// invalidates from index 0, passing Dimensions.RedrawDelay as the third argument.
        /// </summary>
        public int BaseWidth {
            get => RowHeight;
            set {
                if (RowHeight == value) {
                    return;
                }
                RowHeight = value;
                ApplyLayout();
                Invalidate(0, true, (float)Dimensions.RedrawDelay);
            }
        }

        public void RefreshOrganizer() {
            Organizer.Refresh();
        }

        /// <summary>
        /// Only pageCursor and renderStyle are taken from the other renderer. No layout or
        /// invalidation follows, so the caller must trigger a redraw if one is needed.
        /// </summary>
        public void CopyFrom(SheetRenderer other) {
            pageCursor = other.pageCursor;
            renderStyle = other.renderStyle;
        }

        /// <summary>
        /// The caret is saved under the old layout before the flag flips. After ApplyLayout,
        /// ScrollToCaret brings that same caret back into view. Reordering these steps would
        /// restore the caret against the wrong layout.
        /// </summary>
        public bool IsCompact {
            get => isCompact;
            set {
                if (isCompact == value) {
                    return;
                }
                SaveCaret(out var caretPoint, out var caretCell);
                isCompact = value;
                ApplyLayout();
                ScrollToCaret(caretPoint, caretCell);
                Invalidate(0, true, (float)Dimensions.RedrawDelay);
            }
        }

        /// <summary>
        /// This is replaced only when a different object is assigned. Like IsCompact, it saves the
        /// caret before re-layout and scrolls back to it afterward.
        /// </summary>
        public ViewSettings Settings {
            get => viewSettings;
            set {
                if (ReferenceEquals(viewSettings, value)) {
                    return;
                }
                SaveCaret(out var caretPoint, out var caretCell);
                viewSettings = value;
                ApplyLayout();
                ScrollToCaret(caretPoint, caretCell);
                Invalidate(0, true, (float)Dimensions.RedrawDelay);
            }
        }
    }
}
