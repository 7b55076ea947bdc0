/*
 * A split container drawn on an Xwt Canvas: it places two child widgets on either side of a thin
 * handle, stacked top and bottom or side by side, and lets the user drag, swap, rotate or collapse
 * them. The split is stored as a ratio in `_panelRatio` or as a pixel length in `_fixedSize`,
 * chosen by `PanelSizing`. Writes go through `OnSplitPositionChanged`, which clamps against
 * `GetMinimumPosition`/`GetMaximumPosition` and reruns `HandleBoundsChanged`. That layout pass
 * asks `GetHandleBounds` for the handle rectangle and derives the panel bounds, the four 16-pixel
 * buttons and the wider grab canvas from it. A drag on the grab canvas records the press point and
 * split, adds the pointer delta on each move, and on release may turn a drag to an edge into a
 * collapse.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
	public class RollingPanel : Canvas
	{
		/// <summary>
		/// Minimum pane lengths in pixels, used both to clamp the split and, through `SwapPanels`,
		/// swapped together with the panels.
		/// </summary>
		double _firstMinWidth;
		double _secondMinWidth;
		double _firstMinHeight;
		double _secondMinHeight;

		const double _handleThickness = 1.0;
		const double _handleGrabSize = 8.0;
		const double _handleButtonWidth = 16.0;

		/// <summary>
		/// Pixel length of the first pane under `FixedFirst`, or of the second pane under
		/// `FixedSecond`; unused under `Proportional`.
		/// </summary>
		double _fixedSize;
		PanelSizing _panelSizeMode;
		Widget _firstPanel;
		Widget _secondPanel;
		Rectangle _firstPanelBounds;
		Rectangle _secondPanelBounds;
		Canvas _handleCanvas;
		Canvas _handleLine;
		OrientationButton _btnOrientation;
		SwapButton _btnSwap;
		CollapseButton _btnCollapseStart;
		CollapseButton _btnCollapseEnd;
		bool _isDragging;
		/// <summary>
		/// Split value captured at button press; drag moves are added to it, and a collapse on
		/// release restores `_panelRatio` to it.
		/// </summary>
		double _hmarkStartRatio;
		/// <summary>
		/// A split value parked while the panel cannot be laid out on screen; `OnDraw` applies it
		/// once a visible window with a screen exists.
		/// </summary>
		double? _sizeInDrawTernminals;
		CollapsedState _collapsedState;

		/// <summary>
		/// Raised at the end of every `HandleBoundsChanged` pass, after all children have their new
		/// bounds.
		/// </summary>
		public EventHandler BoundsUpdated;

		/// <summary>
		/// Drawn width of the handle line; it is subtracted from the container length in
		/// `AvailableSize` and `GetHandleBounds`, and zero stops `HandleLineCanvas` from drawing.
		/// </summary>
		public double HandleThickness
		{
			get;
			set;
		}
		/// <summary>
		/// Extra hit area around the line, split half before and half after it by
		/// `GetHandleBounds(true)`.
		/// </summary>
		public double HandleGrabSize
		{
			get;
			set;
		}
		public double FirstPanelMinWidth
		{
			get
			{
				return _firstMinWidth;
			}
			set
			{
				_firstMinWidth = value;
			}
		}
		public double SecondPanelMinWidth
		{
			get
			{
				return _secondMinWidth;
			}
			set
			{
				_secondMinWidth = value;
			}
		}
		public double FirstPanelMinHeight
		{
			get
			{
				return _firstMinHeight;
			}
			set
			{
				_firstMinHeight = value;
			}
		}
		public double SecondPanelMinHeight
		{
			get
			{
				return _secondMinHeight;
			}
			set
			{
				_secondMinHeight = value;
			}
		}
		/// <summary>
		/// Added to the first pane's length so it reaches under the handle; `SecondPanelOverlap`
		/// likewise moves the second pane's start back.
		/// </summary>
		public double FirstPanelOverlap
		{
			get;
			set;
		}
		public double SecondPanelOverlap
		{
			get;
			set;
		}

		/// <summary>
		/// In ratio units when `Proportional` and not absolute. For example, a first minimum of 100
		/// in an `AvailableSize` of 400 gives 0.25. Otherwise it is the pixel minimum of the pane
		/// whose length `_fixedSize` holds, so `FixedSecond` uses the second pane's minimum. With
		/// resizing off there is no lower bound.
		/// </summary>
		double GetMinimumPosition(bool absolute)
		{
			if (!_allowResize)
				return 0.0;

			if (_orientation == Orientation.Horizontal)
			{
				if (_panelSizeMode == PanelSizing.Proportional && !absolute)
					return _firstMinWidth / AvailableSize;

				if (_panelSizeMode != PanelSizing.FixedSecond)
					return _firstMinWidth;

				return _secondMinWidth;
			}

			if (_panelSizeMode == PanelSizing.Proportional && !absolute)
				return _firstMinHeight / AvailableSize;

			if (_panelSizeMode != PanelSizing.FixedSecond)
				return _firstMinHeight;

			return _secondMinHeight;
		}

		/// <summary>
		/// This is the highest allowed split value: the container size minus the other pane's
		/// minimum. For example, a width of 400 with a second minimum of 100 gives 300 pixels, or
		/// (300 - HandleThickness)/AvailableSize as a ratio. Before the size is known it is 1.0 or
		/// infinity.
		/// </summary>
		double GetMaximumPosition(bool absolute)
		{
			if (!_allowResize)
			{
				// With resizing off there is no upper bound: infinity in pixels, or 1.0 as a
				// ratio.
				if (_panelSizeMode != PanelSizing.Proportional || absolute)
					return double.PositiveInfinity;

				return 1.0;
			}

			if (_orientation == Orientation.Horizontal)
			{
				if (_panelSizeMode == PanelSizing.Proportional && !absolute)
				{
					if (SafeBounds.Width > 0)
						return (SafeBounds.Width - HandleThickness - _secondMinWidth) / AvailableSize;

					return 1.0;
				}

				// Fixed modes subtract the other pane's minimum from the full length without
				// removing the handle thickness; for example, width 400 under `FixedFirst` with a
				// second minimum of 100 gives 300.
				if (SafeBounds.Width > 0)
					return SafeBounds.Width - (_panelSizeMode == PanelSizing.FixedSecond ? _firstMinWidth : _secondMinWidth);

				return double.PositiveInfinity;
			}

			if (_panelSizeMode == PanelSizing.Proportional && !absolute)
			{
				if (SafeBounds.Height > 0)
					return (SafeBounds.Height - HandleThickness - _secondMinHeight) / AvailableSize;

				return 1.0;
			}

			if (SafeBounds.Height > 0)
				return SafeBounds.Height - (_panelSizeMode == PanelSizing.FixedSecond ? _firstMinHeight : _secondMinHeight);

			return double.PositiveInfinity;
		}

		/// <summary>
		/// Returns an empty rectangle when reading `Bounds` throws, so the `Width &gt; 0` and
		/// `Height &gt; 0` checks above treat the size as unknown instead of failing.
		/// </summary>
		Rectangle SafeBounds
		{
			get
			{
				Rectangle bounds = default(Rectangle);
				try
				{
					bounds = Bounds;
				}
				catch
				{
				}
				return bounds;
			}
		}

		/// <summary>
		/// Controls the double-click swap, the swap button's visibility and one button slot in the
		/// handle length computed by `GetHandleBounds`.
		/// </summary>
		public bool AllowSwap
		{
			get;
			set;
		}

		/// <summary>
		/// Flips on every `SwapPanels` call, so two swaps bring it back to false.
		/// </summary>
		public bool IsSwapped
		{
			get;
			private set;
		}
		/// <summary>
		/// Raised by `_DoContentChanged` after a drag ends, not on programmatic `SplitPosition`
		/// writes.
		/// </summary>
		public event EventHandler UserChangedState;
		public event EventHandler PanelsSwapped;
		public event EventHandler SplitPositionChanged;
		public event EventHandler OrientationChanged;

		public bool ShowOrientationButton
		{
			get
			{
				return _showOrientationButton;
			}
			set
			{
				// The equality check avoids a needless layout pass; a real change re-lays out
				// because the button count changes the grab canvas length.
				if (_showOrientationButton == value)
				{
					return;
				}

				_showOrientationButton = value;

				_btnOrientation.Visible = _showOrientationButton;

				HandleBoundsChanged(null, null);
			}
		}

		public bool ShowCollapseButtons
		{
			get
			{
				return _showCollapseButtons;
			}
			set
			{
				if (_showCollapseButtons == value)
				{
					return;
				}

				_showCollapseButtons = value;

				_btnCollapseStart.Visible = _showCollapseButtons;

				_btnCollapseEnd.Visible = _showCollapseButtons;

				HandleBoundsChanged(null, null);
			}
		}

		public PanelSizing PanelSizeMode
		{
			get
			{
				return _panelSizeMode;
			}
			set
			{
				// No conversion between ratio and pixels is done, so switching modes exposes
				// whichever value the new mode stored, unclamped until the next
				// `ValidateSplitPosition`.
				_panelSizeMode = value;

				HandleBoundsChanged(null, null);
			}
		}

		public Orientation PanelOrientation
		{
			get
			{
				return _orientation;
			}
			set
			{
				// The order is clamp first, because the limits switch between widths and heights,
				// then notify, then lay out.
				if (_orientation == value)
					return;

				_orientation = value;

				ValidateSplitPosition();

				if (OrientationChanged != null)
				{
					OrientationChanged(this, EventArgs.Empty);
				}

				HandleBoundsChanged(null, null);
			}
		}

		public Widget FirstPanel
		{
			get
			{
				return _firstPanel;
			}
			set
			{
				// A new widget is added and `SetupCanvases(true)` then moves the handle widgets
				// back on top of it; assigning null only removes the old child.
				if (_firstPanel == value)
					return;

				if (_firstPanel != null)
					RemoveChild(_firstPanel);

				_firstPanel = value;

				if (_firstPanel != null)
				{
					AddChild(_firstPanel);
					SetupCanvases(true);
				}

				HandleBoundsChanged(null, null);
			}
		}

		public Widget SecondPanel
		{
			get
			{
				return _secondPanel;
			}
			set
			{
				if (_secondPanel == value)
					return;

				if (_secondPanel != null)
					RemoveChild(_secondPanel);

				_secondPanel = value;

				if (_secondPanel != null)
				{
					AddChild(_secondPanel);
					SetupCanvases(true);
				}

				HandleBoundsChanged(null, null);
			}
		}

		/// <summary>
		/// Returns the rectangles from the last `HandleBoundsChanged` pass; after `SwapPanels` they
		/// follow the widgets' new roles. An unknown widget gets `Rectangle.Zero`.
		/// </summary>
		public Rectangle GetPanelBounds(Widget panel)
		{
			if (panel == _firstPanel)
				return _firstPanelBounds;

			if (panel == _secondPanel)
				return _secondPanelBounds;

			return Rectangle.Zero;
		}

		public bool AllowResize
		{
			get
			{
				return _allowResize;
			}
			set
			{
				// Only the grab canvas visibility changes here; the limit functions and the
				// mouse-move handler read `_allowResize` directly.
				if (_allowResize != value)
				{
					_allowResize = value;
					UpdateHandleVisibility();
				}
			}
		}

		/// <summary>
		/// A ratio from 0 to 1 under `Proportional`, otherwise pixels. Setting the stored value
		/// again returns early with no event. A new value is clamped after storing, so reading it
		/// back can give a different number.
		/// </summary>
		public double SplitPosition
		{
			get
			{
				if (_panelSizeMode == PanelSizing.Proportional)
					return _panelRatio;

				return _fixedSize;
			}
			set
			{
				if (_panelSizeMode == PanelSizing.Proportional)
				{
					if (_panelRatio == value)
						return;

					_panelRatio = value;
				}
				else
				{
					if (_fixedSize == value)
						return;

					_fixedSize = value;
				}

				OnSplitPositionChanged();
			}
		}

		/// <summary>
		/// The order is clamp, lay out, raise `SplitPositionChanged`, then decide whether the value
		/// must be parked for a later `OnDraw`.
		/// </summary>
		void OnSplitPositionChanged()
		{
			ValidateSplitPosition();
			HandleBoundsChanged(null, null);

			if (SplitPositionChanged != null)
			{
				SplitPositionChanged(this, EventArgs.Empty);
			}

			// Keep the position until the panel can be laid out on screen
			if (ParentWindow == null || !ParentWindow.Visible || ParentWindow.Screen == null || Bounds.IsEmpty || !Visible)
			{
				// For example, a ratio of 0.3 set before the window is shown is kept here and
				// reapplied through `SplitPosition` in the first `OnDraw` that has a screen.
				_sizeInDrawTernminals = _panelSizeMode == PanelSizing.Proportional ? _panelRatio : _fixedSize;
				return;
			}

			_sizeInDrawTernminals = null;
		}

		/// <summary>
		/// Clamps the stored value in its own units, as a ratio or in pixels, never as absolute
		/// pixels of a ratio.
		/// </summary>
		void ValidateSplitPosition()
		{
			if (_panelSizeMode == PanelSizing.Proportional)
			{
				ClampPosition(ref _panelRatio, false);
				return;
			}

			ClampPosition(ref _fixedSize, false);
		}

		/// <summary>
		/// The minimum is applied first and the maximum last, so when the minimum exceeds the
		/// maximum the maximum wins. For example, with a width of 400, minimums of 100 each and a
		/// fixed mode, 350 becomes 300 and 50 becomes 100.
		/// </summary>
		void ClampPosition(ref double value, bool absolute = false)
		{
			value = Math.Min(GetMaximumPosition(absolute), Math.Max(value, GetMinimumPosition(absolute)));

			if (absolute || _panelSizeMode != PanelSizing.Proportional)
			{
				double minSize = _orientation == Orientation.Horizontal ? _firstMinWidth : _firstMinHeight;

				// Not enough room for both panels: split in the middle
				if (GetMaximumPosition(true) < minSize && SecondPanelMinWidth != 0 && HandleThickness != 0)
				{
					// For example, a height of 150 gives 75, whatever the minimums.
					value = _orientation == Orientation.Horizontal ? SafeBounds.Width / 2 : SafeBounds.Height / 2;
				}
			}
		}

		/// <summary>
		/// Length left for the panes, which is the denominator for ratio conversions: a width of
		/// 401 with thickness 1 gives 400, so a ratio of 0.5 is 200 pixels. It reads `Bounds`, not
		/// `SafeBounds`.
		/// </summary>
		public double AvailableSize
		{
			get
			{
				if (_orientation == Orientation.Horizontal)
					return Bounds.Width - HandleThickness;

				return Bounds.Height - HandleThickness;
			}
		}

		public CollapsedState CollapseState
		{
			get
			{
				return _collapsedState;
			}
			set
			{
				// Collapsing keeps `_panelRatio` and `_fixedSize` untouched, so setting `None`
				// later restores the previous split; `UpdateHandleCanvas` hides the grab canvas
				// while collapsed.
				if (_collapsedState != value)
				{
					_collapsedState = value;
					HandleBoundsChanged(null, null);
					UpdateHandleCanvas();
				}
			}
		}

		/// <summary>
		/// Moves one step toward the start: from `AtEnd` to `None`, from `None` to `AtStart`, and
		/// makes no change when already at the start. Going from `AtEnd` to `AtStart` takes two
		/// calls.
		/// </summary>
		public void MoveHandleToStart()
		{
			switch (_collapsedState)
			{
				case CollapsedState.None:
					CollapseState = CollapsedState.AtStart;
					return;
				case CollapsedState.AtEnd:
					CollapseState = CollapsedState.None;
					return;
			}
		}

		public void MoveHandleToEnd()
		{
			switch (_collapsedState)
			{
				case CollapsedState.None:
					CollapseState = CollapsedState.AtEnd;
					return;
				case CollapsedState.AtStart:
					CollapseState = CollapsedState.None;
					return;
			}
		}

		/// <summary>
		/// Adds the widget's offset from `PointerHandler` so the positions from press and move
		/// events share one frame and their difference is a true pointer delta.
		/// </summary>
		Point TranslateToRelativeToWidget(Point position, Widget widget)
		{
			Point offset = PointerHandler.GetWidgetOffset(widget);
			return new Point(offset.X + position.X, offset.Y + position.Y);
		}

		/// <summary>
		/// `_orientation` starts as `None` so that setting `Vertical` in the constructor is a real
		/// change and runs the first validate-and-layout pass.
		/// </summary>
		bool _showOrientationButton = true;
		bool _showCollapseButtons = true;
		double _panelRatio = 0.5;
		Orientation _orientation = Orientation.None;
		Point _mouseStartPosition = Point.Zero;
		bool _allowResize = true;

		/// <summary>
		/// The children are created before `SetupCanvases` adds them in stacking order, and the
		/// `BoundsChanged` subscription comes before the orientation is set so later resizes re-lay
		/// out.
		/// </summary>
		public RollingPanel()
		{
			_handleLine = new HandleLineCanvas(this);

			HandleThickness = _handleThickness;
			HandleGrabSize = _handleGrabSize;
			AllowSwap = true;

			_handleCanvas = new Canvas();

			_handleCanvas.BackgroundColor = Colors.Transparent;

			_handleCanvas.ButtonPressed += HandleButtonPressedInCanvas;
			_handleCanvas.ButtonReleased += HandleButtonReleasedInCanvas;
			_handleCanvas.MouseMoved += HandleMouseOverCanvas;

			// Starts hidden; the first `HandleBoundsChanged` pass sets its visibility from
			// `AllowSwap`.
			_btnSwap = new SwapButton(this) { Visible = false };

			_btnOrientation = new OrientationButton(this);

			_btnCollapseStart = new CollapseButton(this, true);

			_btnCollapseEnd = new CollapseButton(this, false);

			SetupCanvases(false);

			BoundsChanged += HandleBoundsChanged;

			PanelOrientation = Orientation.Vertical;
		}
		/// <summary>
		/// Draws nothing itself; it only applies a parked split once the window is visible, has a
		/// screen and the bounds are non-empty.
		/// </summary>
		protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
		{
			if (ParentWindow == null || !ParentWindow.Visible || ParentWindow.Screen == null || Bounds.IsEmpty)
				return;
			
			if (_sizeInDrawTernminals.HasValue)
			{
				SplitPosition = _sizeInDrawTernminals.Value;
				_sizeInDrawTernminals = null;
			}
		}

		/// <summary>
		/// `reAdd` is false only in the constructor, where none of these children have been added
		/// yet.
		/// </summary>
		void SetupCanvases(bool reAdd)
		{
			// Keep the handle and its buttons above the panels
			if (reAdd)
			{
				RemoveChild(_handleLine);
				RemoveChild(_handleCanvas);
				RemoveChild(_btnSwap);
				RemoveChild(_btnOrientation);
				RemoveChild(_btnCollapseEnd);
				RemoveChild(_btnCollapseStart);
			}

			AddChild(_handleLine);
			AddChild(_handleCanvas);
			AddChild(_btnSwap);
			AddChild(_btnOrientation);
			AddChild(_btnCollapseStart);
			AddChild(_btnCollapseEnd);
		}
		/// <summary>
		/// Acts only while dragging. The pointer delta since the press is turned into split units:
		/// divided by `AvailableSize` as a ratio, or used as pixels. Under `FixedSecond` it is
		/// negated, because moving the handle toward the end shrinks the second pane.
		/// </summary>
		void HandleMouseOverCanvas(object sender, MouseMovedEventArgs e)
		{
			if (!_allowResize)
				return;

			Point pos = TranslateToRelativeToWidget(e.Position, (Widget)sender);

			if (_isDragging)
			{
				double ds = 0;
				double delta = 0;
				
				//we use delta as the amount of pixels the mouse moved since the press
				if (PanelOrientation == Orientation.Horizontal)
				{
					delta = pos.X - _mouseStartPosition.X;
				}
				else
					delta = pos.Y - _mouseStartPosition.Y;

				if (_panelSizeMode == PanelSizing.Proportional)
				{
					ds = delta / AvailableSize;
				}
				else
				if (_panelSizeMode == PanelSizing.FixedFirst)
				{
					ds = delta;
				}
				else
				{
					ds = -delta;
				}

				// For example, `Proportional` with an `AvailableSize` of 400, a start of 0.5 and a
				// 40-pixel move gives 0.6; `FixedSecond` with a start of 200 and a +30 move gives
				// 170.
				var hr = _hmarkStartRatio + ds;


				// Every move goes through the setter, so each one clamps, re-lays out and raises
				// `SplitPositionChanged`.
				SplitPosition = hr;

			}
		}

		/// <summary>
		/// Swaps the widget references and the minimums but not the split value or the overlaps, so
		/// the new first panel takes the old first pane's size. Children are not re-added; the
		/// layout pass only gives them new bounds.
		/// </summary>
		public void SwapPanels()
		{
			IsSwapped = !IsSwapped;

			Widget panel = _firstPanel;
			double minWidth = _firstMinWidth;
			double minHeight = _firstMinHeight;

			_firstPanel = _secondPanel;
			_firstMinWidth = _secondMinWidth;
			_firstMinHeight = _secondMinHeight;

			_secondPanel = panel;
			_secondMinWidth = minWidth;
			_secondMinHeight = minHeight;

			OnSplitPositionChanged();

			if (PanelsSwapped != null)
			{
				PanelsSwapped(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Marks the event as handled, hands the grab canvas to `PointerHandler` for the drag, and
		/// records the press point and split. `DoReleaseHandle` releases the pointer later.
		/// </summary>
		void HandleButtonPressedInCanvas(object sender, ButtonEventArgs e)
		{
			e.Handled = true;

			PointerHandler.PointerSettle(_handleCanvas);

			_isDragging = true;

			var mouseStartPos = TranslateToRelativeToWidget(e.Position, (Widget)sender);

			_mouseStartPosition = mouseStartPos;
			// position at which start the move
			_hmarkStartRatio = SplitPosition;

			// A double press swaps the panels while the drag state set above stays active.
			if (e.MultiplePress == 2 && AllowSwap)
			{
				SwapPanels();
			}

			if (_orientation == Orientation.Vertical)
			{
				Cursor = CursorType.ResizeUpDown;
				return;
			}

			Cursor = CursorType.ResizeLeftRight;
		}

		/// <summary>
		/// The grab canvas is hidden while collapsed or when resizing is off, so no drag can start
		/// then.
		/// </summary>
		void UpdateHandleVisibility()
		{
			if (_collapsedState != CollapsedState.None)
			{
				_handleCanvas.Visible = false;
				return;
			}

			_handleCanvas.Visible = _allowResize;
		}

		void UpdateHandleCanvas()
		{
			// Uses the grab-inclusive rectangle, which is shorter than the handle by the button
			// strip so the buttons stay clickable.
			SetChildBounds(_handleCanvas, GetHandleBounds(true));

			UpdateHandleVisibility();

			// The cursor is set from a callback run 10 milliseconds later instead of here.
			WelreLioUtils.TimeoutInvoke(10, () =>
			{
				if (_orientation == Orientation.Vertical)
					_handleCanvas.Cursor = CursorType.ResizeUpDown;
				else
					_handleCanvas.Cursor = CursorType.ResizeLeftRight;

				return false;
			});
		}

		void HandleButtonReleasedInCanvas(object sender, ButtonEventArgs e)
		{
			DoReleaseHandle();
		}
		/// <summary>
		/// Returns at once when no drag is active, so the buttons can call it before their own
		/// action.
		/// </summary>
		void DoReleaseHandle()
		{
			if (!_isDragging)
				return;

			//Release Pointer for dragging mode.
			PointerHandler.ReleasePointer(_handleCanvas);

			_isDragging = false;

			//dragged to an edge: collapse and remember the position to restore
			if (_showCollapseButtons && _panelSizeMode == PanelSizing.Proportional)
			{
				// The exact comparisons match only when clamping has pinned the ratio to 0.0 or
				// 1.0. The field is set directly, bypassing the `CollapseState` setter, so the
				// layout call is made here.
				if (SplitPosition == 0.0)
				{
					_collapsedState = CollapsedState.AtStart;
					_panelRatio = _hmarkStartRatio;
					HandleBoundsChanged(null, null);
				}
				else
				if (SplitPosition == 1.0)
				{
					_collapsedState = CollapsedState.AtEnd;
					_panelRatio = _hmarkStartRatio;
					HandleBoundsChanged(null, null);
				}
			}

			// Raised even when the drag did not collapse, then the grab canvas is moved to the
			// final handle position that was held back during the drag.
			_DoContentChanged();

			UpdateHandleCanvas();

			Cursor = CursorType.Arrow;
		}    
		
		/// <summary>
		/// Central layout pass: it sets button visibility, derives both panel rectangles from the
		/// thin handle rectangle, lines the buttons up along the handle's far end, and applies all
		/// child bounds.
		/// </summary>
		void HandleBoundsChanged(object sender, EventArgs e)
		{
			Rectangle handleBounds = GetHandleBounds(false);
			Rectangle selfBounds = Bounds;

			if (_collapsedState != CollapsedState.None)
			{
				_btnSwap.Visible = false;
				_btnOrientation.Visible = false;
				_btnCollapseEnd.Visible = _collapsedState == CollapsedState.AtStart;
				_btnCollapseStart.Visible = _collapsedState == CollapsedState.AtEnd;
			}
			else
			{
				_btnSwap.Visible = AllowSwap;
				_btnOrientation.Visible = _showOrientationButton;

				if (_showCollapseButtons)
				{
					_btnCollapseStart.Visible = true;
					_btnCollapseEnd.Visible = true;
				}
			}

			if (_orientation == Orientation.Vertical)
			{
				// For example, a height of 300 with the handle top at 150 and height 1 gives a
				// first pane 150 tall plus the overlap, and a second pane starting at 151 minus
				// the overlap.
				double size = handleBounds.Top - selfBounds.Top;

				if (size > 0)
					_firstPanelBounds = new Rectangle(selfBounds.Left, selfBounds.Top, (int)selfBounds.Width, size + FirstPanelOverlap);
				else
					_firstPanelBounds = new Rectangle(selfBounds.Left, selfBounds.Top, (int)selfBounds.Width, 0);

				size = selfBounds.Height - (handleBounds.Top - selfBounds.Top);

				if (size > 0)
					_secondPanelBounds = new Rectangle(selfBounds.Left, handleBounds.Top + handleBounds.Height - SecondPanelOverlap, (int)selfBounds.Width, size + SecondPanelOverlap);
				else
					_secondPanelBounds = new Rectangle(selfBounds.Left, handleBounds.Top + handleBounds.Height, (int)selfBounds.Width, 0);

				// When collapsed, the reference point moves 4 pixels inward so the buttons are not
				// cut off at the edge.
				if (_collapsedState != CollapsedState.None)
					handleBounds.Top = handleBounds.Top + (_collapsedState == CollapsedState.AtEnd ? -4 : 4);

				// Centres the 16-pixel buttons on the handle line: 8 pixels above it, plus 1.
				int buttonTop = (int)(handleBounds.Top - _handleButtonWidth / 2) + 1;

				// The buttons are placed from the far end backward: orientation last, then swap,
				// collapse-end and collapse-start, each 16 pixels before the previous one.
				handleBounds.Width -= _handleButtonWidth;
				SetChildBounds(_btnOrientation, new Rectangle((int)(selfBounds.Left + handleBounds.Width), buttonTop, _handleButtonWidth, _handleButtonWidth));
				handleBounds.Width -= _handleButtonWidth;
				SetChildBounds(_btnSwap, new Rectangle((int)(selfBounds.Left + handleBounds.Width), buttonTop, _handleButtonWidth, _handleButtonWidth));
				handleBounds.Width -= _handleButtonWidth;
				SetChildBounds(_btnCollapseEnd, new Rectangle((int)(selfBounds.Left + handleBounds.Width), buttonTop, _handleButtonWidth, _handleButtonWidth));
				handleBounds.Width -= _handleButtonWidth;
				SetChildBounds(_btnCollapseStart, new Rectangle((int)(selfBounds.Left + handleBounds.Width), buttonTop, _handleButtonWidth, _handleButtonWidth));
			}
			else
			{
				double size = handleBounds.Left - selfBounds.Left;

				if (size > 0)
					_firstPanelBounds = new Rectangle(selfBounds.Left, selfBounds.Top, size + FirstPanelOverlap, (int)selfBounds.Height);
				else
					_firstPanelBounds = new Rectangle(selfBounds.Left, selfBounds.Top, 0, (int)selfBounds.Height);

				size = selfBounds.Width - (handleBounds.Left - selfBounds.Left);

				if (size > 0)
					_secondPanelBounds = new Rectangle(handleBounds.Left + handleBounds.Width - SecondPanelOverlap, handleBounds.Top, size + SecondPanelOverlap, (int)selfBounds.Height);
				else
					_secondPanelBounds = new Rectangle(handleBounds.Left + handleBounds.Width, handleBounds.Top, 0, (int)selfBounds.Height);

				if (_collapsedState != CollapsedState.None)
					handleBounds.Left = handleBounds.Left + (_collapsedState == CollapsedState.AtEnd ? -4 : 4);

				int buttonLeft = (int)(handleBounds.Left - _handleButtonWidth / 2) + 1;

				handleBounds.Height -= _handleButtonWidth;
				SetChildBounds(_btnOrientation, new Rectangle(buttonLeft, (int)(selfBounds.Top + handleBounds.Height), _handleButtonWidth, _handleButtonWidth));
				handleBounds.Height -= _handleButtonWidth;
				SetChildBounds(_btnSwap, new Rectangle(buttonLeft, (int)(selfBounds.Top + handleBounds.Height), _handleButtonWidth, _handleButtonWidth));
				handleBounds.Height -= _handleButtonWidth;
				SetChildBounds(_btnCollapseEnd, new Rectangle(buttonLeft, (int)(selfBounds.Top + handleBounds.Height), _handleButtonWidth, _handleButtonWidth));
				handleBounds.Height -= _handleButtonWidth;
				SetChildBounds(_btnCollapseStart, new Rectangle(buttonLeft, (int)(selfBounds.Top + handleBounds.Height), _handleButtonWidth, _handleButtonWidth));
			}

			// During a drag the grab canvas keeps its place so it keeps the pointer;
			// `DoReleaseHandle` moves it afterward.
			if (!_isDragging)
				UpdateHandleCanvas();

			if (_firstPanel != null)
				SetChildBounds(_firstPanel, _firstPanelBounds);

			if (_secondPanel != null)
				SetChildBounds(_secondPanel, _secondPanelBounds);

			SetChildBounds(_handleLine, GetHandleBounds(false));

			QueueDraw();

			// Extra redraw of the collapse buttons, gated by a console option.
			if (WelreLioConsole.Options.RedrawCollapseButtons && _showCollapseButtons)
			{
				_btnCollapseEnd.QueueDraw();
				_btnCollapseStart.QueueDraw();
			}

			BoundsUpdated?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Computes the Rectangle of the handle w.r.t the current orientation 
		/// </summary>
		/// <param name="includeGrabArea">True adds the grab area and leaves room for the buttons</param>
		Rectangle GetHandleBounds(bool includeGrabArea)
		{
			// Half the grab size is added before and after the line, so a grab size of 8 with a
			// thickness of 1 gives a 9-pixel band starting 4 pixels before the line.
			double grab = 0.0;
			if (includeGrabArea)
				grab = HandleGrabSize / 2;

			Rectangle bounds = Bounds;

			// Counts the same buttons that `HandleBoundsChanged` makes visible; four buttons give
			// 64 pixels taken off the grab canvas length.
			int buttonCount = 0;
			if (_showOrientationButton)
				buttonCount++;
			if (AllowSwap)
				buttonCount++;
			if (_showCollapseButtons)
				buttonCount += 2;

			double buttonsLength = includeGrabArea ? _handleButtonWidth * buttonCount : 0.0;

			bool vertical = _orientation == Orientation.Vertical;
			double length = vertical ? bounds.Height : bounds.Width;

			double position;
			if (_collapsedState == CollapsedState.None)
			{
				if (_panelSizeMode == PanelSizing.Proportional)
				{
					// For example, a height of 401 with a ratio of 0.25 gives 100, then it is
					// clamped in pixels against the pane minimums.
					position = (length - HandleThickness) * _panelRatio;
					ClampPosition(ref position, true);
				}
				else
				if (_panelSizeMode == PanelSizing.FixedFirst)
				{
					position = Math.Max(0, Math.Min(length - HandleThickness, _fixedSize));
				}
				else
				{
					// Measured from the end: a length of 401 with `_fixedSize` 100 gives 300,
					// leaving 100 pixels after the 1-pixel line.
					position = Math.Max(0, Math.Min(length - HandleThickness, length - (_fixedSize + HandleThickness)));
				}
			}
			else
			{
				// Collapsed positions ignore the stored split and pin the line to the first or
				// last pixel.
				position = _collapsedState == CollapsedState.AtStart ? 0.0 : length - HandleThickness;
			}

			//Round to a pixel value
			position = Math.Round(position);

			if (vertical)
			{
				return new Rectangle((int)bounds.Left,
								  (int)(bounds.Top + position - grab),
								  (int)(bounds.Width - buttonsLength),
								  (int)(HandleThickness + grab * 2));
			}

			return new Rectangle((int)(bounds.Left + position - grab),
							  (int)bounds.Top,
							  (int)(HandleThickness + grab * 2),
							  (int)(bounds.Height - buttonsLength));
		}

		void _DoContentChanged()
		{
			if (UserChangedState != null)
			{
				UserChangedState(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Draws the visible handle line and sets resize cursors on hover; it is registered with
		/// `PointerHandler` as pass-through.
		/// </summary>
		class HandleLineCanvas : Canvas
		{
			private RollingPanel _Panel;

			public HandleLineCanvas(RollingPanel parent)
			{
				_Panel = parent;
				PointerHandler.RegisterPassThroughWidget(this);
			}

			protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
			{
				if (_Panel.HandleThickness == 0)
					return;

				Rectangle r = Bounds;

				if (ParentWindow == null || !ParentWindow.Visible || ParentWindow.Screen == null)
					return;

				if (_Panel.PanelOrientation == Orientation.Horizontal)
				{
					// In the horizontal layout the line is narrowed by half a pixel unless
					// high-DPI is enabled with a scale factor other than 1.
					if (!WelreLioConsole.Options.IsHighDpiEnabled || ParentWindow.Screen.ScaleFactor == 1)
						r.Width -= 0.5;
				}

				ctx.Rectangle(r);
				ctx.SetColor(ThemeColors.HandleColor);
				ctx.Fill();
			}

			protected override void OnMouseMoved(MouseMovedEventArgs args)
			{
				base.OnMouseMoved(args);

				if (_Panel.AllowResize)
				{
					if (_Panel.PanelOrientation == Orientation.Vertical)
					{
						Cursor = CursorType.ResizeUpDown;
						return;
					}

					Cursor = CursorType.ResizeLeftRight;
				}
			}

			protected override void OnMouseExited(EventArgs args)
			{
				base.OnMouseExited(args);
				Cursor = CursorType.Arrow;
			}
		}

		/// <summary>
		/// Button that toggles the parent's orientation on button release, then redraws itself and
		/// the swap button, whose icons depend on orientation.
		/// </summary>
		class OrientationButton : Canvas
		{
			private RollingPanel _Panel;
			private Image _ImgVertical;
			private Image _ImgHorizontal;

			public OrientationButton(RollingPanel parent)
			{
				ButtonReleased += HandleButtonPressed;
				_Panel = parent;

				// Both icons are loaded once, from paths produced by `DecodeString`, and chosen at
				// draw time.
				_ImgVertical = WelreLioUtils.ImageAssembly(DecodeString("õÀÊôÏ¥¢¼÷¤\u0082\u009D\u009E\u0088k{<PMFIPOm\u0019!46\u0012\u0019\u0011\t¬Úàû÷ÑØÖÈ\u0093§»·©\u0081Å\u0082\u0097f",
					                            "áÞúåY1ä"),
					true);
				_ImgHorizontal = WelreLioUtils.ImageAssembly(DecodeString("ËÎÈöÉ£\u00A0¾ù\u009A\u0080\u009F\u0098\u008Emy>^sDKVIo\u001B?:4\u0010\u001F\u0017\u000B®Ôþùõ×ÞÔÊí©¹µ¯\u0087»\u0095\u0081\u009Bt~q5RGW",
					                            "Ãú\u001FÁ×\u0013í"),
					true);
			}

			protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
			{
				if (_Panel.PanelOrientation == Orientation.Vertical)
				{
					ctx.DrawImage(_ImgVertical,
					              Bounds.Left + (Bounds.Width - _ImgVertical.Width) / 2,
					              Bounds.Top + (Bounds.Height - _ImgVertical.Height) / 2,
					              1);
					return;
				}

				ctx.DrawImage(_ImgHorizontal,
				              Bounds.Left + (Bounds.Width - _ImgVertical.Width) / 2,
				              Bounds.Top + (Bounds.Height - _ImgVertical.Height) / 2,
				              1);
			}

			void HandleButtonPressed(object sender, ButtonEventArgs e)
			{
				// Any active drag is ended first so the pointer and drag state are not left behind
				// across the layout change.
				_Panel.DoReleaseHandle();

				if (_Panel.PanelOrientation == Orientation.Vertical)
					_Panel.PanelOrientation = Orientation.Horizontal;
				else
					_Panel.PanelOrientation = Orientation.Vertical;

				_Panel._btnSwap.QueueDraw();
				_Panel._btnOrientation.QueueDraw();
			}

			/// <summary>
			/// XORs each character with `(seed + 7*i) % 255`, where `seed` is the sum of the key's
			/// first four characters truncated to a char; the key needs at least four characters.
			/// </summary>
			static string DecodeString(string value, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = value.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				}
				return new string(chars);
			}
		}

		/// <summary>
		/// Button that ends any drag and then swaps the panels; it does not check `AllowSwap`
		/// itself, and the layout pass hides it when swapping is off.
		/// </summary>
		class SwapButton : Canvas
		{
			private RollingPanel _Panel;
			private Image _ImgSwapHorizontal;
			private Image _ImgSwapVertical;

			public SwapButton(RollingPanel parent)
			{
				ButtonReleased += HandleButtonPressed;
				_Panel = parent;

				_ImgSwapHorizontal = WelreLioUtils.ImageAssembly(DecodeString("¢\u0095`Na{HF\u0001rX7 &6\u0010I'\u0018\u001Däïâ¶ÌÖÁÝÏ¶¬¢ù\u008D\u0095\u0080\u009A\u008EvlbDiD\\{U3f?8:",
					                            "h\u0012¸Ã;»øT"),
					true);
				_ImgSwapVertical = WelreLioUtils.ImageAssembly(DecodeString("\u00025\u0001)\0\u0018éé\u00A0ÑùÐÁÅ×Ïè\u0084¹º\u0085\u008C\u0083Ù\u00ADva}oVLB\u0019m5 :.\u0015\r\u001D%\nåûÄüÒ\u0089ÞÛÛ",
					                            "ü\u009FJoF¬"),
					true);
			}

			protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
			{
				// Picks the icon by orientation and centres it, rounding the position to whole
				// pixels.
				Image img = _Panel.PanelOrientation == Orientation.Vertical ? _ImgSwapVertical : _ImgSwapHorizontal;

				ctx.DrawImage(img,
				              (int)(Bounds.Left + (Bounds.Width - img.Width) / 2),
				              (int)(Bounds.Top + (Bounds.Height - img.Height) / 2),
				              1);
			}

			/// <summary>
			/// Same transform as `OrientationButton.DecodeString`.
			/// </summary>
			static string DecodeString(string value, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = value.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				}
				return new string(chars);
			}

			void HandleButtonPressed(object sender, ButtonEventArgs e)
			{
				_Panel.DoReleaseHandle();
				_Panel.SwapPanels();
			}
		}

		/// <summary>
		/// Collapse button whose direction is fixed at construction; each release moves the
		/// parent's collapse state one step toward that side.
		/// </summary>
		class CollapseButton : Canvas
		{
			private RollingPanel _Panel;
			private Image _ImgVertical;
			private Image _ImgHorizontal;
			private bool _towardsStart;

			public CollapseButton(RollingPanel parent, bool towardsStart)
			{
				ButtonReleased += HandleButtonPressed;
				_Panel = parent;
				_towardsStart = towardsStart;

				// Each direction loads its own pair of vertical and horizontal icons.
				if (towardsStart)
				{
					_ImgVertical = WelreLioUtils.ImageAssembly(DecodeString("þÙÝý´¬½µÌ\u00AD\u0095\u0084\u0095rbd5kDQP[6b\0*\r\u0001\u001B\u0002\u0018ö¥ÁéÌÎÚÁÙ±\u008B£ª°\u0091¸\u0084Õsdv",
						                            "ïv\u000B99\u007FOáC%é\u008DC"),
						true);
					_ImgHorizontal = WelreLioUtils.ImageAssembly(DecodeString(",\u0017ãÏæúËÇ\u009EóÛ¶§§µ\u0091Æ¦\u009B\u009Cbi`4rXC_I0. w3\u0017\u0002\u001C\u0008÷ïãÙíÔÂÃ÷§¯¤ù®\u008B\u008B",
						                            "øpÓ;*\u008Dê\u009Fg"),
						true);
					return;
				}

				_ImgVertical = WelreLioUtils.ImageAssembly(DecodeString("¸\u009B\u009F@{q~p\u000BhVI*< &s-\u0006\u0013\u001Eåô\u00A0ÆìÏÃÅÌÚ´ã\u0087«\u008E\u0080\u0084\u0083\u009BtLfiM^tXI+b#4\u0006",
					                            "\u009BfõôZK\u0087\u0007[_Wàóí"),
					true);
				_ImgHorizontal = WelreLioUtils.ImageAssembly(DecodeString("\u00061\u0005%\u001C\u0014\u0015í¤ÕýìÍÙÛËì\u0080½¶¹\u0080\u009FÝ©reycj@^\u001Di1$&\")\u0001\u00193\u000BòèùÇõÄÂÅ\u0096Ï¨ª",
					                            "¬Xdè"),
					true);
			}

			protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
			{
				Image img = _Panel.PanelOrientation == Orientation.Vertical ? _ImgVertical : _ImgHorizontal;

				ctx.DrawImage(img,
				              Bounds.Left + (Bounds.Width - img.Width) / 2,
				              Bounds.Top + (Bounds.Height - img.Height) / 2,
				              1);
			}

			/// <summary>
			/// Same transform as `OrientationButton.DecodeString`.
			/// </summary>
			static string DecodeString(string value, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = value.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				}
				return new string(chars);
			}

			void HandleButtonPressed(object sender, ButtonEventArgs e)
			{
				// Ends any drag first, so a collapse does not compete with a drag still in
				// progress.
				_Panel.DoReleaseHandle();

				if (_towardsStart)
				{
					_Panel.MoveHandleToStart();
					return;
				}

				_Panel.MoveHandleToEnd();
			}
		}

		/// <summary>
		/// `AtStart` puts the handle at the first pixel, hiding the first pane, and `AtEnd` puts it
		/// at the last.
		/// </summary>
		public enum CollapsedState
		{
			None = 0,
			AtStart = 1,
			AtEnd = 2,
		}

		/// <summary>
		/// `None` is only the initial field value, so the constructor's assignment of `Vertical` is
		/// seen as a change.
		/// </summary>
		public enum Orientation
		{
			Vertical = 0,
			Horizontal = 1,
			None = 2,
		}

		/// <summary>
		/// Chooses whether `SplitPosition` is a ratio or a pixel length, and which pane that length
		/// belongs to.
		/// </summary>
		public enum PanelSizing
		{
			Proportional = 0,
			FixedFirst = 1,
			FixedSecond = 2,
		}
	}
}
