/*
 * Lays out two child widgets on either side of a draggable separator, stacked vertically or side
 * by side, with an optional strip of swap, orientation and collapse buttons. The split is stored
 * as a ratio (mRatio) when no panel is fixed, or as a pixel size (mPosition) for the fixed panel.
 * Setters for Position, orientation, panels and collapse mode all end in HandleBoundsChanged.
 * HandleBoundsChanged gets the separator rectangle from GetSeparatorRect and derives both panel
 * rectangles, the drag handle and the arrow strip from it. Dragging the transparent handle canvas
 * converts screen-space mouse deltas into new Position values, and EndDrag may turn a drag to
 * either end into a collapse.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Widgets
{
    public class SplitPanel : Canvas
    {
        private const double SizeRatio = 1.35;
        /// <summary>
        /// Fixed at construction: when false, no arrow strip is ever created and EndDrag never
        /// collapses a panel.
        /// </summary>
        private readonly bool mAllowCollapse;
        private double mPanel1MinWidth;
        private double mPanel2MinWidth;
        private double mPanel1MinHeight;
        private double mPanel2MinHeight;
        private const double MaxRatio = 1d;
        private const double DefaultHandleWidth = 8d;
        private const double ArrowSize = 20d;
        /// <summary>
        /// Pixel size of the fixed panel; only read when mFixedPanel is not None. When Panel2 is
        /// fixed it is measured from the far edge.
        /// </summary>
        private double mPosition;
        private FixedPanelMode mFixedPanel;
        private Widget mPanel1;
        private Widget mPanel2;
        private Rectangle mPanel1Bounds;
        private Rectangle mPanel2Bounds;
        private Canvas mDragHandle;
        private Canvas mSeparator;
        private Canvas mArrowBox;
        private ArrowsPopup mArrowsPopup;
        private OrientationButton mOrientationButton;
        private SwapButton mSwapButton;
        private CollapseArrow mFirstArrow;
        private CollapseArrow mSecondArrow;
        private bool mIsDragging;
        private double mDragStartPosition;
        /// <summary>
        /// Position assigned while the window is hidden, has no screen or the panel has empty
        /// bounds; OnDraw reapplies it once drawing is possible.
        /// </summary>
        private double? mPendingPosition;
        private CollapseMode mCollapse;
        /// <summary>
        /// Raised at the end of every HandleBoundsChanged run, after children and separator have
        /// been placed.
        /// </summary>
        public EventHandler BoundsUpdated;

        public double SeparatorWidth
        {
            get;
            set;
        }

        public double HandleWidth
        {
            get;
            set;
        }

        public double Panel1MinWidth
        {
            get => mPanel1MinWidth;
            set => mPanel1MinWidth = value;
        }

        public double Panel2MinWidth
        {
            get => mPanel2MinWidth;
            set => mPanel2MinWidth = value;
        }

        public double Panel1MinHeight
        {
            get => mPanel1MinHeight;
            set => mPanel1MinHeight = value;
        }

        public double Panel2MinHeight
        {
            get => mPanel2MinHeight;
            set => mPanel2MinHeight = value;
        }

        /// <summary>
        /// Extra pixels added to Panel1's extent past the separator edge; applied only when Panel1
        /// has a nonzero size.
        /// </summary>
        public double Panel1Overlap
        {
            get;
            set;
        }

        public double Panel2Overlap
        {
            get;
            set;
        }

        /// <summary>
        /// Lower limit for Position in the current unit: a ratio when no panel is fixed and
        /// ignoreRatio is false, otherwise pixels. Example: Panel1MinWidth 100 with AvailableLength
        /// 400 gives 0.25. When not resizable the limit is 0, so any value down to 0 is accepted.
        /// </summary>
        private double GetMinPosition(bool ignoreRatio)
        {
            if (!mResizable)
            {
                return 0;
            }

            switch (mOrientation)
            {
                case SplitOrientation.Horizontal:
                    if (mFixedPanel == FixedPanelMode.None &&
                        !ignoreRatio) return mPanel1MinWidth / AvailableLength;
                    // With Panel2 fixed, Position measures Panel2 from the far edge, so Panel2's
                    // minimum is the lower limit.
                    if (FixedPanel != FixedPanelMode.Panel2)
                        return mPanel1MinWidth;
                    return mPanel2MinWidth;

                case SplitOrientation.Vertical:
                default:
                    if (mFixedPanel == FixedPanelMode.None &&
                        !ignoreRatio) return mPanel1MinHeight / AvailableLength;
                    if (FixedPanel != FixedPanelMode.Panel2)
                        return mPanel1MinHeight;
                    return mPanel2MinHeight;
            }
        }

        /// <summary>
        /// Upper limit for Position, in the same unit as GetMinPosition. Proportional example:
        /// width 401, Panel2MinWidth 100, AvailableLength 400 gives (400 - 100) / 400 = 0.75. An
        /// unmeasured panel (zero width) gets 1 or infinity, so a value set before layout is not
        /// cut down to 0.
        /// </summary>
        private double GetMaxPosition(bool ignoreRatio)
        {
            if (!mResizable)
            {
                if (mFixedPanel != FixedPanelMode.None || ignoreRatio)
                    return Double.PositiveInfinity;
                return MaxRatio;
            }

            switch (mOrientation)
            {
                case SplitOrientation.Horizontal:
                    if (mFixedPanel == FixedPanelMode.None &&
                        !ignoreRatio)
                        return Rect.Width > 0f
                            ? (Rect.Width - SeparatorWidth - mPanel2MinWidth) / AvailableLength
                            : 1;
                    // Pixel limit: the full width minus the minimum of the panel on the other side
                    // of the fixed one, e.g. width 500, Panel1 fixed, Panel2MinWidth 100 gives
                    // 400. Unlike the ratio branch, SeparatorWidth is not subtracted here.
                    return Rect.Width > 0f
                        ? Rect.Width - (FixedPanel == FixedPanelMode.Panel2
                            ? mPanel1MinWidth
                            : mPanel2MinWidth)
                        : double.PositiveInfinity;

                case SplitOrientation.Vertical:
                default:
                    if (mFixedPanel == FixedPanelMode.None &&
                        !ignoreRatio)
                        return Rect.Height > 0f
                            ? (Rect.Height - SeparatorWidth - mPanel2MinHeight) / AvailableLength
                            : 1;
                    return Rect.Height > 0f
                        ? Rect.Height - (FixedPanel == FixedPanelMode.Panel2
                            ? mPanel1MinHeight
                            : mPanel2MinHeight)
                        : double.PositiveInfinity;
            }
        }

        /// <summary>
        /// Bounds as a value that never throws: if reading Bounds fails, the default empty
        /// rectangle is returned, and callers treat a zero size as not yet measured.
        /// </summary>
        private Rectangle Rect
        {
            get
            {
                var r = new Rectangle();
                try
                {
                    r = Bounds;
                }
                catch
                {
                }

                return r;
            }
        }

        public bool AllowSwap
        {
            get;
            set;
        }

        public bool IsSwapped
        {
            get;
            private set;
        }

        public event EventHandler DragCompleted;
        public event EventHandler PanelsSwapped;
        public event EventHandler PositionChanged;
        public event EventHandler OrientationChanged;

        /// <summary>
        /// Only the mode changes; mRatio and mPosition keep their separate values, so switching
        /// modes picks up whatever the other field last held.
        /// </summary>
        public FixedPanelMode FixedPanel
        {
            get => mFixedPanel;
            set
            {
                mFixedPanel = value;
                HandleBoundsChanged(null, null);
            }
        }

        /// <summary>
        /// The equality guard makes a repeated assignment a no-op, with no event and no relayout.
        /// </summary>
        public SplitOrientation Orientation
        {
            get => mOrientation;
            set
            {
                if (mOrientation == value) return;
                mOrientation = value;
                ClampPosition();
                OrientationChanged?.Invoke(this, EventArgs.Empty);
                HandleBoundsChanged(null, null);
            }
        }

        /// <summary>
        /// Assigning null only removes the old child. AttachChildren then re-adds the separator,
        /// handle and inline arrow box, so they stay later in the child list than the new panel.
        /// </summary>
        public Widget Panel1
        {
            get => mPanel1;
            set
            {
                if (mPanel1 == value) return;
                if (mPanel1 != null) RemoveChild(mPanel1);
                mPanel1 = value;
                if (mPanel1 != null)
                {
                    AddChild(mPanel1);
                    AttachChildren(true);
                }

                HandleBoundsChanged(null, null);
            }
        }

        public Widget Panel2
        {
            get => mPanel2;
            set
            {
                if (mPanel2 == value) return;
                if (mPanel2 != null) RemoveChild(mPanel2);
                mPanel2 = value;
                if (mPanel2 != null)
                {
                    AddChild(mPanel2);
                    AttachChildren(true);
                }

                HandleBoundsChanged(null, null);
            }
        }

        /// <summary>
        /// Returns the rectangle from the last layout, overlap included. For a widget that is
        /// neither panel, Rectangle.Zero is returned.
        /// </summary>
        public Rectangle GetPanelBounds(Widget panel)
        {
            if (panel == mPanel1) return mPanel1Bounds;
            if (panel == mPanel2) return mPanel2Bounds;
            return Rectangle.Zero;
        }

        /// <summary>
        /// Turning this off hides the drag handle. It also makes GetMinPosition return 0 and
        /// GetMaxPosition return 1 or infinity, so the limits span the whole range, and mouse moves
        /// on the handle are ignored.
        /// </summary>
        public bool Resizable
        {
            get => mResizable;
            set
            {
                if (mResizable != value)
                {
                    mResizable = value;
                    UpdateHandleVisibility();
                }
            }
        }

        /// <summary>
        /// Reads and writes the ratio or the pixel size depending on FixedPanel. Assigning the
        /// value already stored returns early, without clamping or raising PositionChanged.
        /// </summary>
        public double Position
        {
            get => mFixedPanel == FixedPanelMode.None
                ? mRatio
                : mPosition;
            set
            {
                if (mFixedPanel == FixedPanelMode.None)
                {
                    if (mRatio == value) return;
                    mRatio = value;
                }
                else
                {
                    if (mPosition == value) return;
                    mPosition = value;
                }

                OnPositionChanged();
            }
        }

        /// <summary>
        /// Clamps the stored value, relays out and notifies in that order. Listeners therefore see
        /// the clamped Position.
        /// </summary>
        private void OnPositionChanged()
        {
            ClampPosition();
            HandleBoundsChanged(null, null);
            PositionChanged?.Invoke(this, EventArgs.Empty);
            // If the widget cannot be shown yet, the clamped value is kept so OnDraw can apply it
            // again after the first real layout. Otherwise any older pending value is dropped.
            if (ParentWindow == null || !ParentWindow.Visible || ParentWindow.Screen == null ||
                Bounds.IsEmpty || !Visible)
                mPendingPosition = mFixedPanel == FixedPanelMode.None
                    ? mRatio
                    : mPosition;
            else
                mPendingPosition = null;
        }

        /// <summary>
        /// Clamps whichever field Position currently exposes, using the unit of the current mode.
        /// </summary>
        private void ClampPosition()
        {
            if (mFixedPanel == FixedPanelMode.None)
                Clamp(ref mRatio, false);
            else
                Clamp(ref mPosition, false);
        }

        /// <summary>
        /// Callers pass ignoreRatio true with a pixel value even in ratio mode; GetSeparatorRect
        /// does this so the minimum sizes apply to the computed separator offset.
        /// </summary>
        private void Clamp(ref double value,
            bool ignoreRatio = false)
        {
            value = Math.Min(GetMaxPosition(ignoreRatio),
                Math.Max(value, GetMinPosition(ignoreRatio)));
            // In pixel units, when the two minimums cannot both fit, the separator is centred
            // instead. Example: width 150, Panel1MinWidth 100, Panel2MinWidth 100, Panel1 fixed.
            // The max is 150 - 100 = 50, which is below 100, so the value becomes 75.
            if (ignoreRatio || mFixedPanel != FixedPanelMode.None)
            {
                var l = mOrientation == SplitOrientation.Horizontal
                    ? mPanel1MinWidth
                    : mPanel1MinHeight;
                if (GetMaxPosition(true) < l && Panel2MinWidth != 0f &&
                    SeparatorWidth != 0f)
                    value = mOrientation == SplitOrientation.Horizontal
                        ? Rect.Width / 2f
                        : Rect.Height / 2f;
            }
        }

        /// <summary>
        /// Length shared by the two panels along the split axis, used as the denominator between
        /// pixels and ratio. Width 401 with SeparatorWidth 1 gives 400, so a 40 px drag changes the
        /// ratio by 0.1.
        /// </summary>
        public double AvailableLength
        {
            get
            {
                if (mOrientation == SplitOrientation.Horizontal)
                    return Bounds.Width - SeparatorWidth;
                return Bounds.Height - SeparatorWidth;
            }
        }

        public CollapseMode Collapse
        {
            get => mCollapse;
            set
            {
                if (mCollapse != value)
                {
                    mCollapse = value;

                    HandleBoundsChanged(null, null);
                    UpdateHandle();
                }
            }
        }

        /// <summary>
        /// Steps one state toward the start: an uncollapsed split collapses Panel1, and a collapsed
        /// Panel2 is restored. When Panel1 is already collapsed nothing happens.
        /// </summary>
        public void MoveSeparatorToStart()
        {
            switch (mCollapse)
            {
                case CollapseMode.None:
                    Collapse = CollapseMode.Panel1Collapsed;
                    break;
                case CollapseMode.Panel2Collapsed:
                    Collapse = CollapseMode.None;
                    break;
            }
        }

        /// <summary>
        /// Mirror of MoveSeparatorToStart: collapses Panel2, restores Panel1, and leaves an already
        /// collapsed Panel2 alone.
        /// </summary>
        public void MoveSeparatorToEnd()
        {
            switch (mCollapse)
            {
                case CollapseMode.None:
                    Collapse = CollapseMode.Panel2Collapsed;
                    break;
                case CollapseMode.Panel1Collapsed:
                    Collapse = CollapseMode.None;
                    break;
            }
        }

        private Point ToScreenPoint(Point point, Widget widget)
        {
            var r = Platform.Instance.GetScreenLocation(widget);
            return new Point(r.X + point.X, r.Y + point.Y);
        }

        /// <summary>
        /// Initial ratio: half of AvailableLength goes to Panel1.
        /// </summary>
        private double mRatio = 0.5;
        /// <summary>
        /// Starts as Unset so the constructor's assignment to Vertical passes the equality guard in
        /// the Orientation setter.
        /// </summary>
        private SplitOrientation mOrientation = SplitOrientation.Unset;
        private Point mArrowsOffset = Point.Zero;
        private Point mDragStartPoint = Point.Zero;
        private bool mResizable = true;

        /// <summary>
        /// Builds the separator and handle before attaching children. The BoundsChanged hook is
        /// added before the final Orientation assignment, which clamps the position, raises
        /// OrientationChanged and performs the first layout.
        /// </summary>
        public SplitPanel(bool allowCollapse)
        {
            mAllowCollapse = allowCollapse;
            mSeparator = new SeparatorCanvas(this);
            SeparatorWidth = 1f;
            HandleWidth = 8f;
            AllowSwap = true;
            mDragHandle = new Canvas();
            mDragHandle.BackgroundColor = Colors.Transparent;
            mDragHandle.ButtonPressed += OnDragHandleButtonPressed;
            mDragHandle.ButtonReleased += OnDragHandleButtonReleased;
            mDragHandle.MouseMoved += OnDragHandleMouseMoved;
            AttachChildren(false);
            BoundsChanged += HandleBoundsChanged;
            Orientation = SplitOrientation.Vertical;
        }

        /// <summary>
        /// Drawing is used as the point where the window is known to be shown. Nothing here paints;
        /// it only applies deferred work.
        /// </summary>
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            if (ParentWindow == null || !ParentWindow.Visible ||
                ParentWindow.Screen == null || Bounds.IsEmpty) return;
            // Reapplies a Position stored while the widget was hidden, then clears it so this
            // happens once.
            if (mPendingPosition.HasValue)
            {
                Position = mPendingPosition.Value;
                mPendingPosition = null;
            }

            // The arrow strip is created lazily on the first real draw, and only when collapse was
            // allowed at construction.
            if (!HasArrows && mAllowCollapse) CreateArrows();
        }

        private bool UseArrowPopup
        {
            get => WelreLio.Sys.PlatformFeatures.UseArrowPopup;
        }

        private bool HasArrows => mArrowBox != null;

        /// <summary>
        /// Puts the arrow box either in a popup window or directly inside this canvas, depending on
        /// the platform setting. The swap button starts hidden; HandleBoundsChanged later shows it
        /// according to AllowSwap and the collapse mode.
        /// </summary>
        private void CreateArrows()
        {
            mArrowBox = new Canvas();
            if (UseArrowPopup)
            {
                mArrowsPopup = new ArrowsPopup(this, 50, 50);
                mArrowsPopup.Content = mArrowBox;
            }
            else
            {
                AddChild(mArrowBox);
            }

            mSwapButton = new SwapButton(this) { Visible = false };
            mOrientationButton = new OrientationButton(this);
            mFirstArrow = new CollapseArrow(this, true);
            mSecondArrow = new CollapseArrow(this, false);
            mArrowBox.AddChild(mSwapButton);
            mArrowBox.AddChild(mOrientationButton);
            mArrowBox.AddChild(mFirstArrow);
            mArrowBox.AddChild(mSecondArrow);
            // The timed retry returns false so it runs once, and it skips the layout if the widget
            // has been disposed in the meantime.
            HandleBoundsChanged(null, null);
            // A first call might not update the bounds because the window hasn't been layout yet
            Timeout.Invoke(100, () =>
            {
                if (!IsDisposed) HandleBoundsChanged(null, null);
                return false;
            });
        }

        /// <summary>
        /// With reattach false this is the first attach in the constructor. Before CreateArrows
        /// runs, the arrow box does not exist and is skipped.
        /// </summary>
        private void AttachChildren(bool reattach)
        {
            if (reattach)
            {
                RemoveChild(mSeparator);
                RemoveChild(mDragHandle);
                if (HasArrows && !UseArrowPopup)
                    RemoveChild(mArrowBox);
            }

            AddChild(mSeparator);
            AddChild(mDragHandle);
            if (HasArrows && !UseArrowPopup)
                AddChild(mArrowBox);
        }

        /// <summary>
        /// Each move is measured from the press point, not the previous event, so rounding does not
        /// accumulate. Both points are in screen coordinates, so the delta does not depend on where
        /// the handle widget sits.
        /// </summary>
        private void OnDragHandleMouseMoved(object sender, MouseMovedEventArgs args)
        {
            if (!mResizable) return;

            var p = ToScreenPoint(args.Position, (Widget)sender);
            if (mIsDragging)
            {
                double change;
                double delta;
                if (mOrientation == SplitOrientation.Horizontal)
                    delta = p.X - mDragStartPoint.X;
                else
                    delta = p.Y - mDragStartPoint.Y;

                // Converts the pixel delta to the Position unit. In ratio mode it is divided by
                // AvailableLength. With Panel1 fixed it is used as is. With Panel2 fixed it is
                // negated, because moving right by 30 px shrinks Panel2 by 30 px.
                if (mFixedPanel == FixedPanelMode.None)
                    change = delta / AvailableLength;
                else if (mFixedPanel == FixedPanelMode.Panel1)
                    change = delta;
                else
                    change = -delta;

                Position = mDragStartPosition + change;
            }
        }

        /// <summary>
        /// Exchanges the panel references and their minimum sizes, but not the overlaps or the
        /// position. The child list is unchanged; the relayout in OnPositionChanged places each
        /// widget in the other's rectangle.
        /// </summary>
        public void SwapPanels()
        {
            IsSwapped = !IsSwapped;

            var panel = mPanel1;
            double minWidth = mPanel1MinWidth;
            double minHeight = mPanel1MinHeight;
            mPanel1 = mPanel2;
            mPanel1MinWidth = mPanel2MinWidth;
            mPanel1MinHeight = mPanel2MinHeight;
            mPanel2 = panel;
            mPanel2MinWidth = minWidth;
            mPanel2MinHeight = minHeight;

            OnPositionChanged();
            PanelsSwapped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Grabs the pointer so move and release events keep reaching the handle while the mouse is
        /// outside it. The start position is recorded before a double-click swap runs.
        /// </summary>
        private void OnDragHandleButtonPressed(object sender, ButtonEventArgs args)
        {
            args.Handled = true;
            Platform.Instance.GrabPointer(mDragHandle);

            mIsDragging = true;
            var p = ToScreenPoint(args.Position,
                (Widget)sender);
            mDragStartPoint = p;
            mDragStartPosition = Position;
            if (args.MultiplePress == 2 && AllowSwap)
                SwapPanels();

            if (mOrientation == SplitOrientation.Vertical)
                Cursor = CursorType.ResizeUpDown;
            else
                Cursor = CursorType.ResizeLeftRight;
        }

        private void UpdateHandleVisibility()
        {
            if (mCollapse != CollapseMode.None)
                mDragHandle.Visible = false;
            else
                mDragHandle.Visible = mResizable;
        }

        /// <summary>
        /// Places the handle over the separator widened by HandleWidth, then updates its
        /// visibility. The cursor is set from a one-shot 10 ms timeout, using the orientation at
        /// the moment the timeout runs.
        /// </summary>
        private void UpdateHandle()
        {
            WidgetUtils.SetChildBounds(this, mDragHandle,
                GetSeparatorRect(true));
            UpdateHandleVisibility();
            // Change the cursor
            Timeout.Invoke(10, () =>
            {
                if (mOrientation == SplitOrientation.Vertical)
                    mDragHandle.Cursor = CursorType.ResizeUpDown;
                else
                    mDragHandle.Cursor = CursorType.ResizeLeftRight;
                return false;
            });
        }

        private void OnDragHandleButtonReleased(object sender,
            ButtonEventArgs args)
        {
            EndDrag();
        }

        /// <summary>
        /// Does nothing unless a drag is in progress. It ends with UpdateHandle because
        /// HandleBoundsChanged skips the handle while dragging.
        /// </summary>
        internal void EndDrag()
        {
            if (!mIsDragging) return;
            Platform.Instance.ReleasePointer(mDragHandle);
            mIsDragging = false;
            // Exactly 0 or 1 can only be reached when the clamp limits allow it, e.g. zero minimum
            // sizes. The ratio is reset to the value from before the drag, so restoring the panel
            // returns the separator there. mCollapse is set directly, without the Collapse setter.
            if (mAllowCollapse && mFixedPanel == FixedPanelMode.None)
            {
                if (Position == 0)
                {
                    mCollapse = CollapseMode.Panel1Collapsed;
                    mRatio = mDragStartPosition;
                    HandleBoundsChanged(null, null);
                }
                else if (Position == 1)
                {
                    mCollapse = CollapseMode.Panel2Collapsed;
                    mRatio = mDragStartPosition;
                    HandleBoundsChanged(null, null);
                }
            }

            OnDragCompleted();
            UpdateHandle();
            Cursor = CursorType.Arrow;
        }

        /// <summary>
        /// Handles the bounds changed. Effectively move/resize the children
        /// </summary>
        private void HandleBoundsChanged(object sender, EventArgs args)
        {
            // Separator rectangle without handle margins; every panel and arrow position below is
            // derived from it.
            var cr = GetSeparatorRect(false);
            var origin = Bounds;

            if (HasArrows)
            {
                // While collapsed, only one collapse arrow stays visible: the second when Panel1
                // is collapsed, the first when Panel2 is collapsed. Hover flags are cleared on
                // every layout.
                if (mCollapse != CollapseMode.None)
                {
                    mSwapButton.Visible = false;
                    mOrientationButton.Visible = false;
                    mSecondArrow.Visible = mCollapse == CollapseMode.Panel1Collapsed;
                    mFirstArrow.Visible = mCollapse == CollapseMode.Panel2Collapsed;
                }
                else
                {
                    mSwapButton.Visible = AllowSwap;
                    mOrientationButton.Visible = true;
                    mFirstArrow.Visible = true;
                    mSecondArrow.Visible = true;
                }

                mOrientationButton.IsHovered = false;
                mSwapButton.IsHovered = false;
                mSecondArrow.IsHovered = false;
                mFirstArrow.IsHovered = false;
            }

            // For the popup, the widget's offset inside its window is computed here; it is added
            // to the local arrow position below and scaled to screen units.
            if (HasArrows && UseArrowPopup &&
                WidgetUtils.HasParentWindow(this))
            {
                var pos = Platform.Instance.GetScreenLocation(this);
                var parentRect = Platform.Instance.GetWindowRect((Window)ParentWindow, true);
                mArrowsOffset.X = pos.X - parentRect.X;
                mArrowsOffset.Y = pos.Y - parentRect.Y;
            }

            if (Orientation == SplitOrientation.Vertical)
            {
                // Panel1 runs from the top edge to the separator top, plus its overlap. If the
                // separator sits at the top, the height is 0 and the panel is hidden further down.
                double diff = cr.Top - origin.Top;
                if (diff > 0)
                    mPanel1Bounds = new Rectangle(origin.Left, origin.Top,
                        (int)origin.Width, diff + Panel1Overlap);
                else
                    mPanel1Bounds = new Rectangle(origin.Left, origin.Top, (int)origin.Width, 0);

                // Space below the separator. Example: height 500, separator top at 349 with width
                // 1 gives 500 - 350 = 150 for Panel2.
                diff = origin.Height - (cr.Bottom - origin.Top);
                if (diff > 0)
                    mPanel2Bounds = new Rectangle(origin.Left, cr.Top + cr.Height - Panel2Overlap,
                        (int)origin.Width, diff + Panel2Overlap);
                else mPanel2Bounds = new Rectangle(origin.Left, cr.Top + cr.Height, (int)origin.Width, 0);

                // Four buttons, each 27 wide and 20 high, in a row whose left edge is 108 before
                // the separator's right end, centred on the separator line. From left to right:
                // first arrow, second arrow, swap, orientation.
                if (HasArrows)
                {
                    var sw = 27f;
                    var sh = ArrowSize;
                    var x = cr.Width - sw * 4f;
                    var y = cr.Y - sh / 2f + 1f;
                    // When collapsed, the separator lies on an outer edge, and the strip moves 5
                    // px inward from that edge.
                    if (mCollapse != CollapseMode.None)
                        y += mCollapse == CollapseMode.Panel2Collapsed ? -5 : 5;

                    // A popup that belongs to another window than the current parent is rebuilt.
                    // CreateArrows runs this layout again for the new popup.
                    if (UseArrowPopup)
                    {
                        if (mArrowsPopup.OwnerWindow !=
                            (Window)ParentWindow &&
                            WidgetUtils.HasParentWindow(this))
                            RecreateArrows();

                        var r = Platform.Instance.GetScaleFactor(
                            mArrowsPopup
                                .OwnerWindow);
                        mArrowsPopup.ScreenPosition = new Point(
                            (mArrowsOffset.X + x) * r,
                            (mArrowsOffset.Y + y) * r);
                        mArrowsPopup.SetSize(sw * 4f, sh);
                    }
                    else
                    {
                        SetChildBounds(mArrowBox,
                            new Rectangle(x, y, sw * 4f, sh));
                    }

                    WidgetUtils.SetChildBounds(mArrowBox,
                        mOrientationButton, new Rectangle(sw * 3f, 0, sw, sh));
                    WidgetUtils.SetChildBounds(mArrowBox,
                        mSwapButton, new Rectangle(sw * 2f, 0, sw, sh));
                    WidgetUtils.SetChildBounds(mArrowBox,
                        mSecondArrow, new Rectangle(sw * 1f, 0, sw, sh));
                    WidgetUtils.SetChildBounds(mArrowBox,
                        mFirstArrow, new Rectangle(sw * 0f, 0, sw, sh));
                }
            }
            else
            {
                // Same layout rotated: Panel1 spans from the left edge to the separator, and
                // Panel2 from the separator's right edge to the far side, each widened by its
                // overlap.
                double diff = cr.Left - origin.Left;
                if (diff > 0)
                    mPanel1Bounds = new Rectangle(origin.Left, origin.Top,
                        diff + Panel1Overlap, (int)origin.Height);
                else
                    mPanel1Bounds = new Rectangle(origin.Left, origin.Top, 0,
                        (int)origin.Height);

                diff = origin.Width - (cr.Right - origin.Left);
                if (diff > 0)
                    mPanel2Bounds = new Rectangle(cr.Left + cr.Width - Panel2Overlap,
                        cr.Top, diff + Panel2Overlap, (int)origin.Height);
                else mPanel2Bounds = new Rectangle(cr.Left + cr.Width, cr.Top, 0, (int)origin.Height);

                // Column of four 20 x 27 buttons centred on the separator, ending 108 px above the
                // bottom edge. Order from the top matches the vertical layout's order from the
                // left.
                if (HasArrows)
                {
                    var    sw = ArrowSize;
                    double sh = 27f;

                    double x  = cr.X - sw / 2f + 1;
                    double y  = cr.Height - sh * 4f;

                    if (mCollapse != CollapseMode.None)
                        x += mCollapse == CollapseMode.Panel2Collapsed ? -5 : 5;

                    if (UseArrowPopup)
                    {
                        if (mArrowsPopup.OwnerWindow !=
                            (Window)ParentWindow &&
                            WidgetUtils.HasParentWindow(this))
                            RecreateArrows();

                        var r = Platform.Instance.GetScaleFactor(
                            mArrowsPopup
                                .OwnerWindow);
                        mArrowsPopup.ScreenPosition = new Point(
                            (mArrowsOffset.X + x) * r,
                            (mArrowsOffset.Y + y) * r);
                        mArrowsPopup.SetSize(sw, sh * 4f);
                    }
                    else
                    {
                        SetChildBounds(mArrowBox,
                            new Rectangle(x, y, sw, sh * 4f));
                    }

                    WidgetUtils.SetChildBounds(mArrowBox,
                        mOrientationButton, new Rectangle(0, sh * 3f, sw, sh));
                    WidgetUtils.SetChildBounds(mArrowBox,
                        mSwapButton, new Rectangle(0, sh * 2f, sw, sh));
                    WidgetUtils.SetChildBounds(mArrowBox,
                        mSecondArrow, new Rectangle(0, sh * 1f, sw, sh));
                    WidgetUtils.SetChildBounds(mArrowBox,
                        mFirstArrow, new Rectangle(0, sh * 0f, sw, sh));
                }
            }

            // While dragging, the handle is not moved; EndDrag calls UpdateHandle itself.
            if (!mIsDragging)
                UpdateHandle();

            // A panel with zero width or height is hidden instead of being given an empty
            // rectangle, and shown again once it has space. This is how collapse hides a panel.
            if (mPanel1 != null)
            {
                if (mPanel1Bounds.Width == 0 || mPanel1Bounds.Height == 0)
                {
                    if (mPanel1.Visible)
                        mPanel1.Visible = false;
                }
                else
                {
                    if (!mPanel1.Visible)
                        mPanel1.Visible = true;
                    WidgetUtils.SetChildBounds(this,
                        mPanel1, mPanel1Bounds);
                }
            }

            if (mPanel2 != null)
            {
                if (mPanel2Bounds.Width == 0 || mPanel2Bounds.Height == 0)
                {
                    if (mPanel2.Visible)
                        mPanel2.Visible = false;
                }
                else
                {
                    if (!mPanel2.Visible)
                        mPanel2.Visible = true;
                    WidgetUtils.SetChildBounds(this,
                        mPanel2, mPanel2Bounds);
                }
            }

            // The separator canvas is positioned after the panels and gets the rectangle without
            // handle margins.
            WidgetUtils.SetChildBounds(this,
                mSeparator, GetSeparatorRect(false));
            QueueDraw();
            // We need to redraw the arrows when we change size because the arrows that are out of
            // bounds need to the hidden.
            if (UseArrowPopup && HasArrows)
            {
                mSecondArrow.QueueDraw();
                mFirstArrow.QueueDraw();
            }

            BoundsUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes the buttons from the old box and disposes the popup before building a new box,
        /// popup and buttons.
        /// </summary>
        private void RecreateArrows()
        {
            WidgetUtils.ClearChildren(mArrowBox);
            mArrowsPopup.Dispose();
            CreateArrows();
        }

        /// <summary>
        /// Computes the separator rectangle in this widget's coordinates. With includeHandle set it
        /// is widened by HandleWidth / 2 on each side for the drag handle.
        /// </summary>
        private Rectangle GetSeparatorRect(bool includeHandle)
        {
            double hr = 0;
            if (includeHandle)
            {
                var hs = HandleWidth / 2;
                hr = hs;
            }

            var origin = Bounds;
            int handleNum = 0;
            // With collapse allowed, three ArrowSize lengths (60 px) are taken off the handle's
            // far end, the end where the arrow strip is placed.
            if (mAllowCollapse)
            {
                handleNum++;
                handleNum += 2;
            }

            double sh = includeHandle ? ArrowSize * handleNum : 0;
            double a;
            if (Orientation == SplitOrientation.Vertical)
            {
                if (mCollapse == CollapseMode.None)
                {
                    if (mFixedPanel == FixedPanelMode.None)
                    {
                        // Ratio mode converts to pixels, e.g. height 401, SeparatorWidth 1 and
                        // ratio 0.5 give 200. Clamp with ignoreRatio then keeps it between
                        // Panel1MinHeight and the height minus Panel2MinHeight.
                        a = (origin.Height - SeparatorWidth) * mRatio;
                        Clamp(ref a, true);
                    }
                    else if (mFixedPanel == FixedPanelMode.Panel1)
                    {
                        a = Math.Max(0, Math.Min(origin.Height - SeparatorWidth, mPosition));
                    }
                    else
                    {
                        // Panel2 fixed: the separator sits mPosition plus its own width above the
                        // bottom, e.g. 500 - (150 + 1) = 349, limited to the range 0 to height -
                        // SeparatorWidth.
                        a = Math.Max(0,
                            Math.Min(origin.Height - SeparatorWidth,
                                origin.Height - (mPosition + SeparatorWidth)));
                    }
                }
                else
                {
                    // Collapsed: the separator goes to the start edge or to the last position that
                    // still fits its width.
                    a = mCollapse == CollapseMode.Panel1Collapsed
                        ? 0
                        : origin.Height - SeparatorWidth;
                }

                a = Math.Round(a);
                // The offset is rounded to whole pixels first, so the separator and panel edges
                // land on pixel boundaries.
                return new Rectangle(origin.Left, origin.Top + a - hr, origin.Width - sh,
                    SeparatorWidth + hr * 2);
            }

            double x;
            if (mCollapse == CollapseMode.None)
            {
                if (mFixedPanel == FixedPanelMode.None)
                {
                    x = (origin.Width - SeparatorWidth) * mRatio;
                    Clamp(ref x, true);
                }
                else if (mFixedPanel == FixedPanelMode.Panel1)
                {
                    x = Math.Max(0, Math.Min(origin.Width - SeparatorWidth, mPosition));
                }
                else
                {
                    x = Math.Max(0,
                        Math.Min(origin.Width - SeparatorWidth,
                            origin.Width - (mPosition + SeparatorWidth)));
                }
            }
            else
            {
                x = mCollapse == CollapseMode.Panel1Collapsed
                    ? 0
                    : origin.Width - SeparatorWidth;
            }

            x = Math.Round(x);
            return new Rectangle(origin.Left + x - hr, origin.Top, SeparatorWidth + hr * 2,
                origin.Height - sh);
        }

        private void OnDragCompleted()
        {
            DragCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Flips between Vertical and Horizontal through the setter, which relays out. Then the
        /// swap and orientation buttons are redrawn.
        /// </summary>
        public void ToggleOrientation()
        {
            if (Orientation ==
                SplitOrientation.Vertical)
                Orientation = SplitOrientation.Horizontal;
            else
                Orientation = SplitOrientation.Vertical;

            if (HasArrows)
            {
                mSwapButton.QueueDraw();
                mOrientationButton.QueueDraw();
            }

            OrientationChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draws the separator line as a filled rectangle in the theme colour and shows a resize
        /// cursor over it while the owner is resizable.
        /// </summary>
        private class SeparatorCanvas : Canvas
        {
            private SplitPanel mOwner;

            public SeparatorCanvas(SplitPanel owner)
            {
                mOwner = owner;
                Platform.Instance.SetupCanvas(this);
            }

            /// <summary>
            /// Nothing is drawn for a zero separator width or before the window is shown. In
            /// Horizontal orientation the line is made 0.5 px narrower unless the platform supports
            /// Retina and the screen scale is not 1.
            /// </summary>
            protected override void OnDraw(Context ctx, Rectangle dirtyRect)
            {
                if (mOwner.SeparatorWidth == 0) return;

                var r = Bounds;
                if (ParentWindow == null || !ParentWindow.Visible ||
                    ParentWindow.Screen == null)
                    return;
                if (mOwner.mOrientation ==
                    SplitOrientation.Horizontal)
                {
                    if (!WelreLio.Sys.PlatformFeatures.SupportsRetina ||
                        ParentWindow.Screen.ScaleFactor == 1) r.Width -= 0.5;
                }

                ctx.Rectangle(r);
                ctx.SetColor(ThemeColors.Separator);
                ctx.Fill();
            }

            protected override void OnMouseMoved(MouseMovedEventArgs args)
            {
                base.OnMouseMoved(args);
                if (mOwner.Resizable)
                {
                    if (mOwner.Orientation == SplitOrientation.Vertical)
                        Cursor = CursorType.ResizeUpDown;
                    else
                        Cursor = CursorType.ResizeLeftRight;
                }
            }

            protected override void OnMouseExited(EventArgs args)
            {
                base.OnMouseExited(args);
                Cursor = CursorType.Arrow;
            }
        }

        public enum FixedPanelMode
        {
            None = 0,
            Panel1 = 1,
            Panel2 = 2
        }

        /// <summary>
        /// Unset is only the initial value, so that setting Vertical in the constructor is not
        /// skipped as a repeat.
        /// </summary>
        public enum SplitOrientation
        {
            Vertical = 0,
            Horizontal = 1,
            Unset = 2
        }

        public enum CollapseMode
        {
            None = 0,
            Panel1Collapsed = 1,
            Panel2Collapsed = 2
        }
    }
}
