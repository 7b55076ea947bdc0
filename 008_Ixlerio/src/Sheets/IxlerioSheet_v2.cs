/*
 * Holds the state behind a SkiaSharp-drawn spreadsheet view: selection, editing, pointer and
 * scroll tracking, margins, and paints colored from a theme. Most setters return early when the
 * value is unchanged. Otherwise they store it, recompute sizes through _adjustSizeXY where layout
 * is affected, and queue a redraw through MarkForRedrawing. Changing headers or grid layers
 * captures a scroll anchor before the change and restores it after, so the same content stays in
 * view. Paints are built once in CreatePaints and recolored from Organizer.Theme by
 * PrepnoutPenNaVyberovy, which drops cached pictures when the tracked theme colors differ from the
 * last ones seen.
 */
namespace Ixlerio.Sheets
{
    using System;
    using System.Text.RegularExpressions;
    using Ixlerio.Model;
    using SkiaSharp;

    public partial class IxlerioSheet_v2 : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Passes both arguments straight to WelreLio.EncodedStringTable.Decode.
        /// ApplyToSelectedColumn uses it to build the text it reports when a column lookup fails.
        /// </summary>
        private static string DecodeText(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        private readonly SheetContext _context;
        private readonly bool _isReadOnly;
        private bool _isLayoutPending;
        private string _searchText;
        private Regex _searchRegex;
        private bool _isSearchActive;
        private bool _suppressRedraw;
        private const bool DebugDrawing = false;
        private SheetMeasurer _measurer;
        private SheetInputState _inputState;
        private SheetScroller _scroller;
        private IxlerioCell _hoveredCell;
        private SKRect _hoverRect;
        private bool _isDragging;
        private bool _isResizing;
        private DateTime _lastTouchTime;
        private SKRect _visibleRect;
        private bool _isPanning;
        private bool _isZooming;
        private DateTime _lastPanTime;
        private DateTime _lastZoomTime;
        private SKImage _cachedImage;
        private SKRect _cachedImageRect;
        private SKRect _selectionRect;
        private SKRect _previousSelectionRect;
        private DateTime _selectionChangedTime;
        private DateTime _lastRedrawTime;
        private SKPoint _pointerDownPosition;
        /// <summary>
        /// Compared strictly against 6 in IsBeyondDragThreshold, so a pointer that has moved
        /// exactly 6 units is not yet dragging.
        /// </summary>
        private float _dragDistance;
        private bool _hasMoved;
        private bool _isLongPress;
        private bool _isDoubleTap;
        private bool _isPointerDown;
        private IxlerioCellPosition _dragStartPosition;
        private SelectionRange _selectionRange;
        private IxlerioCell _editedCell;
        private IxlerioCellPosition _editedPosition;
        private DateTime _lastEditTime;
        private IxlerioCell _pressedCell;
        private DateTime _lastTapTime;
        private DateTime _lastScrollTime;
        private int _tapCount;
        private PossibleExpression _possibleExpression;
        private SKRect _editorRect;
        private SKPaint _backgroundPaint;
        private SKPaint _selectionPaint;
        private SKPaint _highlightPaint;
        private SKPaint _headerPaint;
        private SKPaint _gridFillPaint;
        private SKPaint _headerTextPaint;
        private SKPaint _errorPaint;
        private SKPaint _warningPaint;
        private SKPaint _infoPaint;
        private SKPaint _gridLinePaint;
        private SKPaint _gridLineFillPaint;
        private SKPaint _measureTextPaint;
        private SKPaint _fadePaint;
        private SKPaint _overlayPaint;
        private SKPaint _markerPaint;
        private SKPaint _selectionFillPaint;
        private SKPaint _frozenPaint;
        private SKPaint _debugStrokePaint;
        private SKPaint _debugFillPaint;
        private SKPaint _textPaint;
        private SKPaint _cellBackgroundPaint;
        private SKPaint _dashedBorderPaint;
        private SKPaint _dashedBorderAlternatePaint;
        private SKPaint _highlightDashPaint;
        private SKPaint _handlePaint;
        private SKPaint _handleBorderPaint;
        private SKColor[] _fadeColors;
        /// <summary>
        /// Snapshot of six theme colors taken by the last HaveThemeColorsChanged call. They start
        /// as default(SKColor), so the first call compares the theme against that default.
        /// </summary>
        private SKColor _lastCellBackgroundColor;
        private SKColor _lastSheetBackgroundColor;
        private SKColor _lastBackgroundColor;
        private SKColor _lastForegroundColor;
        private SKColor _lastAccentColor;
        private SKColor _lastBorderColor;
        private int _viewWidth;
        private float _scale;
        private bool _showHeaders;
        private bool _isDisposed;
        private SheetPictureCache _pictureCache;
        private SheetIconRenderer _iconRenderer;
        private SheetMathRenderer _mathRenderer;
        private IxlerioVrstvyGridu _gridLayers;
        private bool _needsRelayout;
        private float _scrollX;
        private float _scrollY;
        private SKPoint _scrollOffset;
        private const int DefaultHeaderSize = 40;
        private SKPicture _cachedPicture;
        private IxlerioCell _lastClickedCell;
        private DateTime? _longPressStart;
        private SKPoint _lastPointerPosition;
        private IxlerioCell _contextMenuCell;
        private ColumnFilter _columnFilter;
        private string _filterText;
        private bool _isFilterActive;
        private float _measuredContentWidth;
        private float _measuredContentHeight;
        private bool _isContentSizeValid;
        private int _frozenColumnCount;
        private float _frozenWidth;
        private SKRect _frozenRect;
        private SKRect _scrollableRect;
        private DateTime _lastLayoutTime;
        private DateTime _lastMeasureTime;
        private bool _isAnimating;
        private bool _animationRequested;
        private float _animationProgress;
        private float _animationTarget;

        public SheetPager Pager { get; set; }

        public float TopOffset { get; set; }

        public ExpressionProcessor CurrentExpressionProcessor { get; private set; }

        /// <summary>
        /// Forwards to the organizer, so Organizer must be assigned before any reference is
        /// resolved.
        /// </summary>
        public ReferenceResult ResolveReference(SheetReference reference)
        {
            return Organizer.Resolve(reference);
        }

        public SheetData Document { get; private set; }

        /// <summary>
        /// The null check short-circuits, so a missing Document reads as not loaded instead of
        /// throwing.
        /// </summary>
        private bool IsDataLoaded
        {
            get
            {
                return Document != null && Document.IsLoaded;
            }
        }

        public bool IsEditing { get; private set; }

        public bool IsSelecting { get; private set; }

        public CenosnostiRow ActiveRow { get; private set; }

        public event EventHandler ZeeScrollControlChanged;

        /// <summary>
        /// True only while the pointer is held and the drag distance exceeds 6. A press that never
        /// moves, or a moved pointer already released, is not a drag.
        /// </summary>
        public bool IsDragActive
        {
            get
            {
                return _isPointerDown && IsBeyondDragThreshold;
            }
        }

        private bool IsBeyondDragThreshold
        {
            get
            {
                return _dragDistance > 6f;
            }
        }

        /// <summary>
        /// The setter queues a redraw for both the old cell and the new cell, so the previous edit
        /// marker is erased and the new one drawn. Assigning the same instance returns without
        /// redrawing, and assigning null redraws only the old cell.
        /// </summary>
        private IxlerioCell EditedIxlerioCell
        {
            get
            {
                return _editedCell;
            }
            set
            {
                if (_editedCell == value)
                {
                    return;
                }
                if (_editedCell != null)
                {
                    MarkForRedrawing(_editedCell.Index, false, 0f);
                }
                _editedCell = value;
                if (_editedCell != null)
                {
                    MarkForRedrawing(_editedCell.Index, false, 0f);
                }
            }
        }

        /// <summary>
        /// Equality uses ReferenceEquals, so a distinct position object with the same column and
        /// row still counts as a change and redraws both locations. Redraws are addressed by column
        /// and row index instead of by cell index.
        /// </summary>
        private IxlerioCellPosition EditedPosition
        {
            get
            {
                return _editedPosition;
            }
            set
            {
                if (ReferenceEquals(_editedPosition, value))
                {
                    return;
                }
                if (_editedPosition != null)
                {
                    MarkForRedrawing(_editedPosition.Column.Index, _editedPosition.Row.Index);
                }
                _editedPosition = value;
                if (_editedPosition != null)
                {
                    MarkForRedrawing(_editedPosition.Column.Index, _editedPosition.Row.Index);
                }
            }
        }

        /// <summary>
        /// Each setter queues its own redraws, so passing nulls for both clears the markers of the
        /// previous edit. IsEditing is not touched here.
        /// </summary>
        public void HandleEditing(IxlerioCell cell, IxlerioCellPosition position)
        {
            EditedIxlerioCell = cell;
            EditedPosition = position;
        }

        /// <summary>
        /// Read from Organizer on every access, so there is no local copy. Recoloring must be
        /// redone through PrepnoutPenNaVyberovy for paints to follow a new theme.
        /// </summary>
        public SheetTheme Theme
        {
            get
            {
                return Organizer.Theme;
            }
        }

        public SKPaint TextPaint
        {
            get
            {
                return _textPaint;
            }
        }

        /// <summary>
        /// Creates every paint and then colors them from the theme as the last step. Because that
        /// step also touches _mathRenderer, _iconRenderer, _pictureCache and Organizer, all of them
        /// must already be set when this runs.
        /// </summary>
        private void CreatePaints()
        {
            _backgroundPaint = new SKPaint();
            _selectionPaint = new SKPaint();
            _highlightPaint = new SKPaint();
            _headerPaint = new SKPaint();
            _gridFillPaint = new SKPaint();
            _textPaint = new SKPaint();
            _headerTextPaint = new SKPaint();
            _cellBackgroundPaint = new SKPaint();
            _dashedBorderPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                PathEffect = SKPathEffect.CreateDash(new float[] { 5f, 5f }, 0f),
                StrokeWidth = AppDefaults.DashedLineWidth,
            };
            // Same 5-on/5-off dash as _dashedBorderPaint, but with a phase of 5. The dashes shift
            // by one dash length and fall into the other paint's gaps, so drawing both over one
            // edge gives an unbroken two-color line.
            _dashedBorderAlternatePaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                PathEffect = SKPathEffect.CreateDash(new float[] { 5f, 5f }, 5f),
                StrokeWidth = AppDefaults.DashedLineWidth,
            };
            _errorPaint = new SKPaint();
            _warningPaint = new SKPaint();
            _infoPaint = new SKPaint();
            _gridLinePaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = AppDefaults.GridLineWidth,
            };
            _gridLineFillPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
            };
            _selectionFillPaint = new SKPaint();
            _frozenPaint = new SKPaint();
            _measureTextPaint = new SKPaint
            {
                SubpixelText = true,
                IsAntialias = true,
            };
            _fadePaint = new SKPaint();
            _overlayPaint = new SKPaint();
            _markerPaint = new SKPaint();
            // Semi-transparent red outlines and fills, with alpha 128 for the stroke and 64 for
            // the fill.
            _debugStrokePaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 0.5f,
                Color = new SKColor(255, 0, 0, 128),
            };
            _debugFillPaint = new SKPaint
            {
                Color = new SKColor(255, 0, 0, 64),
            };
            _highlightDashPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                PathEffect = SKPathEffect.CreateDash(new float[] { 5f, 5f }, 5f),
                StrokeWidth = AppDefaults.GridLineWidth,
            };
            _handlePaint = new SKPaint
            {
                IsAntialias = true,
            };
            _handleBorderPaint = new SKPaint
            {
                IsAntialias = true,
                IsStroke = true,
                StrokeWidth = 1.0f,
            };
            PrepnoutPenNaVyberovy();
        }

        /// <summary>
        /// Delegates to _measurer, which must be assigned before blocks are measured.
        /// </summary>
        internal float MeasureBlock(SheetBlock block, bool includeHidden)
        {
            return _measurer.Measure(block, includeHidden);
        }

        /// <summary>
        /// Only reassigns colors and the fade shader on paints that already exist. It can run again
        /// after a theme change without recreating paints, but CreatePaints must have run first.
        /// </summary>
        private void PrepnoutPenNaVyberovy()
        {
            _backgroundPaint.Color = Theme.Background;
            _selectionPaint.Color = Theme.Selection;
            _highlightPaint.Color = Theme.Highlight;
            _headerPaint.Color = Theme.HeaderBackground;
            _headerTextPaint.Color = Theme.HeaderText;
            _textPaint.Color = Theme.Text;
            _cellBackgroundPaint.Color = Theme.CellBackground;
            _dashedBorderPaint.Color = Theme.DashedBorder;
            _dashedBorderAlternatePaint.Color = Theme.DashedBorderAlternate;
            _errorPaint.Color = Theme.Error;
            _warningPaint.Color = Theme.Warning;
            _infoPaint.Color = Theme.Info;
            _gridLinePaint.Color = Theme.GridLine;
            _gridLineFillPaint.Color = Theme.GridLine;
            _selectionFillPaint.Color = Theme.Selection;
            _highlightDashPaint.Color = Theme.Highlight;
            _handlePaint.Color = Theme.Handle;
            _handleBorderPaint.Color = Theme.HandleBorder;
            _mathRenderer.Theme = Theme;
            _iconRenderer.ApplyTheme(Theme);
            _fadeColors = new SKColor[]
            {
                Theme.FadeStart,
                Theme.Selection
            };
            // The previous shader is disposed before it is replaced, so repeated recoloring does
            // not pile up native shaders. On the first call Shader is null and nothing is
            // disposed.
            _fadePaint.Shader?.Dispose();
            // Horizontal gradient from x = AppDefaults.CannotScrollGridScrollDataNoOfPixels
            // (FadeStart) back to x = 0 (Selection). Clamp holds the end colors beyond that span.
            _fadePaint.Shader = SKShader.CreateLinearGradient(
                new SKPoint(AppDefaults.CannotScrollGridScrollDataNoOfPixels, 0),
                new SKPoint(0, 0),
                _fadeColors,
                null,
                SKShaderTileMode.Clamp);
            UpdateForWidth(ViewWidth);
            // HaveThemeColorsChanged also overwrites its snapshot, so it must be called once per
            // pass. When it reports a change, the cached picture and the picture cache are
            // cleared, and the next draw renders with the new colors.
            if (HaveThemeColorsChanged())
            {
                _cachedPicture?.Dispose();
                _cachedPicture = null;
                _pictureCache.Invalidate();
            }
        }

        /// <summary>
        /// Takes the StartColumn index from __xxx__xxxxxx_xx__xxxx_ and looks that column up in
        /// Document. If the column is found, the action runs with the organizer, a fresh
        /// SelectionRange and the column's Definition.
        /// </summary>
        internal void ApplyToSelectedColumn(SelectionAction action)
        {
            int columnIndex = __xxx__xxxxxx_xx__xxxx_.StartColumn.Index;
            SheetColumn column = Document.FindColumn(columnIndex);
            if (column == null)
            {
                // When the column is missing, a message made of the decoded text followed by the
                // column index is passed on, and the method returns without running the action.
                _x____x_x_x_xxx_xxx_xx_.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(string.Concat(DecodeText("¡\u008F\u009C\u0090ao2mO\u0007IPHc>0:3\u0003M\u001D\u0015äæ°ññ×\u008CßÓ¯\u00ADï", "¼<Ü\u0012\u009F\u000Cd"), $"{columnIndex}"), Array.Empty<object>()), 311);
                return;
            }
            action.Execute(Organizer, SelectionRange, column.Definition);
        }

        /// <summary>
        /// Computes the result from the old snapshot first and then refreshes it, so an immediate
        /// second call returns false. Only these six colors are compared, so a change limited to
        /// other theme colors, such as Selection, returns false.
        /// </summary>
        private bool HaveThemeColorsChanged()
        {
            bool changed = _lastCellBackgroundColor != Theme.CellBackground || _lastSheetBackgroundColor != Theme.SheetBackground || _lastBackgroundColor != Theme.Background || _lastForegroundColor != Theme.Foreground || _lastAccentColor != Theme.Accent || _lastBorderColor != Theme.Border;
            _lastCellBackgroundColor = Theme.CellBackground;
            _lastSheetBackgroundColor = Theme.SheetBackground;
            _lastBackgroundColor = Theme.Background;
            _lastForegroundColor = Theme.Foreground;
            _lastAccentColor = Theme.Accent;
            _lastBorderColor = Theme.Border;
            return changed;
        }

        /// <summary>
        /// The view width minus both side margins. For example, 800 - 10 - 10 gives 780. The result
        /// goes negative if the margins add up to more than the width.
        /// </summary>
        public int InnerWidth
        {
            get
            {
                return _viewWidth - _x_xxxx__x_x_xxx_xxxx - __x_x__xx_xx_x_x_x_x_;
            }
        }

        public int LeftMargin
        {
            get
            {
                return _x_xxxx__x_x_xxx_xxxx;
            }
        }

        public int RightMargin
        {
            get
            {
                return __x_x__xx_xx_x_x_x_x_;
            }
        }

        public int TopMargin
        {
            get
            {
                return _xxxxxxx__x___x__x_x_x;
            }
        }

        public int BottomMargin
        {
            get
            {
                return _xxxxx___x_x_xx__xxx;
            }
        }

        /// <summary>
        /// Builds a new SelectionRange from __xxx__xxxxxx_xx__xxxx_ on every read, so callers
        /// receive a separate object each time.
        /// </summary>
        public SelectionRange SelectionRange
        {
            get { return new SelectionRange(__xxx__xxxxxx_xx__xxxx_); }
        }

        public float RowHeaderWidth { get; set; }

        /// <summary>
        /// A changed scale queues a full redraw with a 0 delay argument, unlike ViewHeight, which
        /// passes AppDefaults.RedrawDelay.
        /// </summary>
        public float Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                if (_scale == value)
                {
                    return;
                }
                _scale = value;
                MarkForRedrawing(0, true, 0f);
            }
        }

        /// <summary>
        /// Sums the height of each row returned by block.GetRows(), passing -1 as the third
        /// argument. A block with no rows measures 0.
        /// </summary>
        internal float MeasureHeight(SheetBlock block)
        {
            float height = 0f;
            foreach (SheetRow row in block.GetRows())
            {
                height += MeasureHeight(row, block, -1);
            }
            return height;
        }

        /// <summary>
        /// Subtracts half of __x__xx__xxx___xxxxx_x_x from TopMargin after truncating it to int.
        /// For example, with TopMargin 20 and a field value of 15, 7.5 truncates to 7, giving 13.
        /// </summary>
        public float ContentTop
        {
            get
            {
                return TopMargin - (int)(__x__xx__xxx___xxxxx_x_x * 0.5f);
            }
        }

        public IIxlerioWrapperView WrapperView { get; set; }

        public IIxlerioOrganizer Organizer { get; set; }

        /// <summary>
        /// A changed width recomputes sizes through _adjustSizeXY but queues no redraw itself,
        /// unlike ViewHeight.
        /// </summary>
        public int ViewWidth
        {
            get
            {
                return _viewWidth;
            }
            set
            {
                if (_viewWidth == value)
                {
                    return;
                }
                _viewWidth = value;
                _adjustSizeXY();
            }
        }

        public int ViewHeight
        {
            get
            {
                return ___xx_x__xxxxx_xx_x___x;
            }
            set
            {
                if (___xx_x__xxxxx_xx_x___x == value)
                {
                    return;
                }
                ___xx_x__xxxxx_xx_x___x = value;
                _adjustSizeXY();
                MarkForRedrawing(0, true, AppDefaults.RedrawDelay);
            }
        }

        public void RefreshOrganizer()
        {
            Organizer.Refresh();
        }

        /// <summary>
        /// Assigns both fields from the other sheet directly, without triggering any redraw.
        /// </summary>
        public void CopySelectionFrom(IxlerioSheet_v2 other)
        {
            __xxx__xxxxxx_xx__xxxx_ = other.__xxx__xxxxxx_xx__xxxx_;
            __x__xx_xx__x_x__xx_x___ = other.__x__xx_xx__x_x__xx_x___;
        }

        /// <summary>
        /// The anchor is captured while the old header layout still applies. Sizes are recomputed,
        /// and the anchor is restored against the new layout. Swapping this order would restore
        /// against the wrong geometry and shift the visible content.
        /// </summary>
        public bool ShowHeaders
        {
            get
            {
                return _showHeaders;
            }
            set
            {
                if (_showHeaders == value)
                {
                    return;
                }
                SKPoint anchorPoint;
                IxlerioCell anchorCell;
                CaptureScrollAnchor(out anchorPoint, out anchorCell);
                _showHeaders = value;
                _adjustSizeXY();
                RestoreScrollAnchor(anchorPoint, anchorCell);
                MarkForRedrawing(0, true, AppDefaults.RedrawDelay);
            }
        }

        /// <summary>
        /// Uses reference identity, so assigning a different but equivalent layers object still
        /// re-lays out. It follows the same capture, resize, restore and redraw sequence as
        /// ShowHeaders.
        /// </summary>
        public IxlerioVrstvyGridu GridLayers
        {
            get
            {
                return _gridLayers;
            }
            set
            {
                if (ReferenceEquals(_gridLayers, value))
                {
                    return;
                }
                SKPoint anchorPoint;
                IxlerioCell anchorCell;
                CaptureScrollAnchor(out anchorPoint, out anchorCell);
                _gridLayers = value;
                _adjustSizeXY();
                RestoreScrollAnchor(anchorPoint, anchorCell);
                MarkForRedrawing(0, true, AppDefaults.RedrawDelay);
            }
        }
    }
}
