/*
 * Lays out two child widgets on either side of a divider line, with a draggable grab handle and
 * small buttons that swap the panels, flip the orientation and collapse one side. Almost every
 * state change (position, orientation, collapse state, child widgets, button visibility) ends in
 * HandleBoundsChanged. That method gets the line rectangle from GetLineBounds, sizes both panels
 * and the buttons, then raises LayoutUpdated. Position lives in one of two fields chosen by
 * PositionMode: a 0–1 fraction for Proportional, or a pixel offset from the start or end edge
 * otherwise. A drag runs from HandleButtonPressed through HandleMouseMoved to EndDrag, and a
 * position set while the window is not showing is kept in pendingPosition and applied again on the
 * next draw.
 */
using System;
using Xwt;
using WelreLio.Common;

namespace WelreLio.Gui
{
	public class CollapsingLine : Canvas
	{
		const double DefaultLineWidth = 1;
		const double DefaultGrabWidth = 8;
		const double ButtonSize = 16;

		/// <summary>
		/// Minimum panel sizes in pixels, one per axis for each side; Swap exchanges the first and
		/// second values together with the widgets.
		/// </summary>
		double firstMinWidth;
		double secondMinWidth;
		double firstMinHeight;
		double secondMinHeight;

		public double LineWidth { get; set; }
		public double GrabWidth { get; set; }

		public double FirstMinWidth
		{
			get
			{
				return firstMinWidth;
			}

			set
			{
				firstMinWidth = value;
			}
		}

		public double SecondMinWidth
		{
			get
			{
				return secondMinWidth;
			}

			set
			{
				secondMinWidth = value;
			}
		}

		public double FirstMinHeight
		{
			get
			{
				return firstMinHeight;
			}

			set
			{
				firstMinHeight = value;
			}
		}

		public double SecondMinHeight
		{
			get
			{
				return secondMinHeight;
			}

			set
			{
				secondMinHeight = value;
			}
		}

		/// <summary>
		/// Amounts by which each panel's bounds are stretched past the line toward the other panel,
		/// so the panel can reach under the divider.
		/// </summary>
		public double FirstPanelOverlap { get; set; }
		public double SecondPanelOverlap { get; set; }

		/// <summary>
		/// Lower limit for the stored position, in fraction units for Proportional unless absolute
		/// asks for pixels. In End mode the offset runs from the far edge, so the limit is the
		/// second panel's minimum. Example: Proportional, horizontal, firstMinWidth 50,
		/// AvailableSize 500 gives 0.1.
		/// </summary>
		double GetMinPosition (bool absolute)
		{
			if (!isDraggable)
				return 0;
			if (orientation == SplitOrientation.Horizontal)
				{
				if (positionMode == PositionAnchor.Proportional && !absolute)
					return firstMinWidth / AvailableSize;
				if (positionMode != PositionAnchor.End)
					return firstMinWidth;
				return secondMinWidth;
				}
			if (positionMode == PositionAnchor.Proportional && !absolute)
				return firstMinHeight / AvailableSize;
			if (positionMode != PositionAnchor.End)
				return firstMinHeight;
			return secondMinHeight;
		}

		/// <summary>
		/// Upper limit for the stored position. Example: Proportional, horizontal, width 501,
		/// LineWidth 1, secondMinWidth 100 gives (501 - 1 - 100) / 500 = 0.8. When the bounds are
		/// still zero, 1 or infinity is returned so the position is not squeezed to nothing.
		/// </summary>
		double GetMaxPosition (bool absolute)
		{
			if (!isDraggable) {
				if (positionMode != PositionAnchor.Proportional || absolute)
					return double.PositiveInfinity;
				return 1;
			}
			if (orientation == SplitOrientation.Horizontal) {
				if (positionMode == PositionAnchor.Proportional && !absolute) {
					if (SafeBounds.Width > 0)
						return (SafeBounds.Width - LineWidth - secondMinWidth) / AvailableSize;
					return 1;
				}
				if (SafeBounds.Width > 0)
					return SafeBounds.Width - (positionMode == PositionAnchor.End ? firstMinWidth : secondMinWidth);
				return double.PositiveInfinity;
			}
			if (positionMode == PositionAnchor.Proportional && !absolute) {
				if (SafeBounds.Height > 0)
					return (SafeBounds.Height - LineWidth - secondMinHeight) / AvailableSize;
				return 1;
			}
			if (SafeBounds.Height > 0)
				return SafeBounds.Height - (positionMode == PositionAnchor.End ? firstMinHeight : secondMinHeight);
			return double.PositiveInfinity;
		}

		/// <summary>
		/// Yields an empty rectangle when reading Bounds throws, so the limit math can run at any
		/// time; a zero size then sends GetMaxPosition to its fallback values.
		/// </summary>
		Rectangle SafeBounds {
			get {
				var bounds = new Rectangle ();
				try {
					bounds = Bounds;
				} catch {
				}
				return bounds;
			}
		}

		public bool AllowSwap { get; set; }
		public bool IsSwapped { get; private set; }

		public event EventHandler DragFinished;
		public event EventHandler Swapped;
		public event EventHandler PositionChanged;
		public event EventHandler OrientationChanged;

		/// <summary>
		/// A public delegate field, not an event, so outside code can assign or invoke it directly;
		/// it fires at the end of every layout pass.
		/// </summary>
		public EventHandler LayoutUpdated;

		bool showOrientationButton = true;
		public bool ShowOrientationButton {
			get {
				return showOrientationButton;
			}
			// A change relays out, because the button count shortens the handle in GetLineBounds.
			set {
				if (showOrientationButton == value)
					return;
				showOrientationButton = value;
				orientationButton.Visible = showOrientationButton;
				HandleBoundsChanged (null, null);
			}
		}

		bool showCollapseButtons = true;
		public bool ShowCollapseButtons {
			get {
				return showCollapseButtons;
			}
			set {
				if (showCollapseButtons == value)
					return;
				showCollapseButtons = value;
				collapseStartButton.Visible = showCollapseButtons;
				collapseEndButton.Visible = showCollapseButtons;
				HandleBoundsChanged (null, null);
			}
		}

		PositionAnchor positionMode;
		public PositionAnchor PositionMode {
			get {
				return positionMode;
			}
			// The value is not converted between modes; switching modes brings up whichever of
			// proportionalPosition or fixedPosition was stored for the new mode.
			set {
				positionMode = value;
				HandleBoundsChanged (null, null);
			}
		}

		SplitOrientation orientation = SplitOrientation.Undefined;

		public SplitOrientation Orientation {
			get {
				return orientation;
			}
			// The position is clamped before listeners are told, because the limits depend on the
			// axis. The field starts as Undefined so the constructor's first assignment is not
			// skipped by the equality check.
			set {
				if (orientation == value)
					return;
				orientation = value;
				ClampPosition ();
				if (OrientationChanged != null)
					OrientationChanged (this, EventArgs.Empty);
				HandleBoundsChanged (null, null);
			}
		}

		Widget firstWidget;
		public Widget FirstWidget {
			get {
				return firstWidget;
			}
			// AttachControls(true) removes and adds the line, handle and buttons again so they
			// come after the new child in the canvas's child list.
			set {
				if (firstWidget == value)
					return;
				if (firstWidget != null)
					RemoveChild (firstWidget);
				firstWidget = value;
				if (firstWidget != null) {
					AddChild (firstWidget);
					AttachControls (true);
				}
				HandleBoundsChanged (null, null);
			}
		}
		Widget secondWidget;
		public Widget SecondWidget {
			get {
				return secondWidget;
			}
			set {
				if (secondWidget == value)
					return;
				if (secondWidget != null)
					RemoveChild (secondWidget);
				secondWidget = value;
				if (secondWidget != null) {
					AddChild (secondWidget);
					AttachControls (true);
				}
				HandleBoundsChanged (null, null);
			}
		}
		Rectangle firstBounds;
		Rectangle secondBounds;
		/// <summary>
		/// Returns the rectangles computed by the last HandleBoundsChanged, and Rectangle.Zero for
		/// any widget that is not one of the two panels.
		/// </summary>
		public Rectangle GetPanelBounds (Widget widget)
		{
			if (widget == firstWidget)
				return firstBounds;
			if (widget == secondWidget)
				return secondBounds;
			return Rectangle.Zero;
		}

		public bool IsDraggable {
			get {
				return isDraggable;
			}
			set {
				if (isDraggable != value) {
					isDraggable = value;
					UpdateHandleVisibility ();
				}
			}
		}

		double proportionalPosition = 0.5;
		double fixedPosition;
		public double Position {
			get {
				if (positionMode == PositionAnchor.Proportional)
					return proportionalPosition;
				return fixedPosition;
			}
			// Equal values are ignored, so PositionChanged only fires on a real change. The value
			// written may be clamped afterward by OnPositionChanged.
			set {
				if (positionMode == PositionAnchor.Proportional) {
					if (proportionalPosition == value)
						return;
					proportionalPosition = value;
				} else {
					if (fixedPosition == value)
						return;
					fixedPosition = value;
				}
				OnPositionChanged ();
			}
		}

		/// <summary>
		/// The order is clamp, lay out, then notify, so listeners see the final value. If the
		/// window is not showing or the bounds are empty, the clamped value is kept in
		/// pendingPosition so OnDraw can apply it once real sizes exist.
		/// </summary>
		void OnPositionChanged ()
		{
			ClampPosition ();
			HandleBoundsChanged (null, null);
			if (PositionChanged != null)
				PositionChanged (this, EventArgs.Empty);
			if (ParentWindow == null || !ParentWindow.Visible || ParentWindow.Screen == null || Bounds.IsEmpty || !Visible) {
				pendingPosition = positionMode == PositionAnchor.Proportional ? proportionalPosition : fixedPosition;
			} else {
				pendingPosition = null;
			}
		}

		void ClampPosition ()
		{
			if (positionMode == PositionAnchor.Proportional) {
				Clamp (ref proportionalPosition);
			} else {
				Clamp (ref fixedPosition);
			}
		}

		/// <summary>
		/// Clamps to the mode's limits. In pixel terms, if even the maximum can't fit the first
		/// panel's minimum (and SecondMinWidth and LineWidth are nonzero), the line is centered
		/// instead. Example: horizontal, Start mode, width 100, firstMinWidth 80, secondMinWidth 40
		/// gives a maximum of 60, which is below 80, so the position becomes 50.
		/// </summary>
		void Clamp (ref double position, bool absolute = false)
		{
			position = Math.Min (GetMaxPosition (absolute), Math.Max (position, GetMinPosition (absolute)));
			if (absolute || positionMode != PositionAnchor.Proportional) {
				var firstMinSize = orientation == SplitOrientation.Horizontal ? firstMinWidth : firstMinHeight;
				if (GetMaxPosition (true) < firstMinSize && SecondMinWidth != 0 && LineWidth != 0)
					position = orientation == SplitOrientation.Horizontal ? SafeBounds.Width / 2 : SafeBounds.Height / 2;
			}
		}

		/// <summary>
		/// The pixels the line can travel, used to convert between fractions and pixels. It reads
		/// Bounds directly, not SafeBounds.
		/// </summary>
		public double AvailableSize {
			get {
				if (orientation == SplitOrientation.Horizontal)
					return Bounds.Width - LineWidth;
				return Bounds.Height - LineWidth;
			}
		}

		CollapsedPanel collapsed;
		public CollapsedPanel Collapsed {
			get {
				return collapsed;
			}
			// Collapsing leaves the stored position alone, so setting None later restores the
			// earlier split.
			set {
				if (collapsed != value) {
					collapsed = value;
					HandleBoundsChanged (null, null);
					UpdateHandle ();
				}
			}
		}

		/// <summary>
		/// From None this collapses the first panel, and from Second it restores both; when First
		/// is already collapsed it does nothing.
		/// </summary>
		public void StepTowardStart ()
		{
			switch (collapsed) {
			case CollapsedPanel.None:
				Collapsed = CollapsedPanel.First;
				break;
			case CollapsedPanel.Second:
				Collapsed = CollapsedPanel.None;
				break;
			}
		}

		/// <summary>
		/// Mirror of StepTowardStart: None collapses the second panel, First restores both, and
		/// Second is left as is.
		/// </summary>
		public void StepTowardEnd ()
		{
			switch (collapsed) {
			case CollapsedPanel.None:
				Collapsed = CollapsedPanel.Second;
				break;
			case CollapsedPanel.First:
				Collapsed = CollapsedPanel.None;
				break;
			}
		}

		/// <summary>
		/// Drag deltas are measured in screen coordinates so they do not depend on the sender
		/// widget's local origin.
		/// </summary>
		Point ToScreen (Point point, Widget widget)
		{
			var origin = WidgetService.Instance.GetScreenPosition (widget);
			return new Point (origin.X + point.X, origin.Y + point.Y);
		}

		Point dragStartPoint = Point.Zero;

		bool isDraggable = true;

		Canvas handle;
		Canvas lineCanvas;
		double dragStartPosition;
		double? pendingPosition;

		/// <summary>
		/// The line canvas, handle and buttons must exist before Orientation is set, because that
		/// setter runs a full layout that positions them.
		/// </summary>
		public CollapsingLine ()
		{
			lineCanvas = new LineCanvas (this);
			LineWidth = 1;
			GrabWidth = 8;
			AllowSwap = true;
			handle = new Canvas ();
			handle.BackgroundColor = Xwt.Drawing.Colors.Transparent;
			handle.ButtonPressed += HandleButtonPressed;
			handle.ButtonReleased += HandleButtonReleased;
			handle.MouseMoved += HandleMouseMoved;
			swapButton = new SwapButton (this) { Visible = false };
			orientationButton = new OrientationButton (this);
			collapseStartButton = new CollapseButton (this, true);
			collapseEndButton = new CollapseButton (this, false);
			AttachControls (false);
			BoundsChanged += HandleBoundsChanged;
			Orientation = SplitOrientation.Vertical;
		}

		/// <summary>
		/// Once the window is showing with real bounds, a parked position is applied through the
		/// Position setter, which clamps it against the now-known size. The field is cleared here
		/// as well, because the setter returns early when the value is unchanged.
		/// </summary>
		protected override void OnDraw (Xwt.Drawing.Context ctx, Rectangle dirtyRect)
		{
			if (ParentWindow == null || !ParentWindow.Visible || ParentWindow.Screen == null || Bounds.IsEmpty) {
				return;
			}
			if (pendingPosition != null) {
				Position = (double)pendingPosition;
				pendingPosition = null;
			}
		}

		/// <summary>
		/// Children are added in a fixed order: line, handle, swap, orientation, collapse start,
		/// collapse end.
		/// </summary>
		void AttachControls (bool reattach)
		{
			if (reattach) {
				RemoveChild (lineCanvas);
				RemoveChild (handle);
				RemoveChild (swapButton);
				RemoveChild (orientationButton);
				RemoveChild (collapseEndButton);
				RemoveChild (collapseStartButton);
			}

			AddChild (lineCanvas);
			AddChild (handle);
			AddChild (swapButton);
			AddChild (orientationButton);
			AddChild (collapseStartButton);
			AddChild (collapseEndButton);
		}

		/// <summary>
		/// The position is recomputed from the drag start rather than added to step by step.
		/// Example: Proportional, AvailableSize 400, a 40 px move gives 0.5 + 0.1 = 0.6. In End
		/// mode the sign flips, because the offset is measured from the far edge.
		/// </summary>
		void HandleMouseMoved (object sender, Xwt.MouseMovedEventArgs args)
		{
			if (!isDraggable)
				return;
			var point = ToScreen (args.Position, (Widget)sender);
			if (dragging) {
				double change = 0;
				double delta = 0;
				if (orientation == SplitOrientation.Horizontal)
					delta = point.X - dragStartPoint.X;
				else
					delta = point.Y - dragStartPoint.Y;
				if (PositionMode == PositionAnchor.Proportional)
					change = delta / AvailableSize;
				else if (PositionMode == PositionAnchor.Start)
					change = delta;
				else
					change = -delta;
				double newPosition = dragStartPosition + change;
				Position = newPosition;
			}
		}

		/// <summary>
		/// Exchanges the widgets and their minimum sizes but not the position, so the line stays
		/// put and the panels trade places. Children are not re-added; OnPositionChanged re-clamps
		/// against the new minimums and relays out.
		/// </summary>
		public void Swap ()
		{
			IsSwapped = !IsSwapped;
			var widget = firstWidget;
			double minWidth = firstMinWidth;
			double minHeight = firstMinHeight;
			firstWidget = secondWidget;
			firstMinWidth = secondMinWidth;
			firstMinHeight = secondMinHeight;
			secondWidget = widget;
			secondMinWidth = minWidth;
			secondMinHeight = minHeight;
			OnPositionChanged ();
			if (Swapped != null)
				Swapped (this, EventArgs.Empty);
		}

		/// <summary>
		/// The pointer is grabbed so that moves and the release keep reaching the handle when the
		/// mouse leaves it. dragStartPosition is taken before a double-click swap, so one press can
		/// both swap and start a drag.
		/// </summary>
		void HandleButtonPressed (object sender, Xwt.ButtonEventArgs args)
		{
			args.Handled = true;
			WidgetService.Instance.GrabPointer (handle);
			dragging = true;
			var point = ToScreen (args.Position, (Widget)sender);
			dragStartPoint = point;
			dragStartPosition = Position;
			if (args.MultiplePress == 2 && AllowSwap)
				Swap ();
			if (orientation == SplitOrientation.Vertical)
				Cursor = CursorType.ResizeUpDown;
			else
				Cursor = CursorType.ResizeLeftRight;
		}

		/// <summary>
		/// The handle is hidden whenever a panel is collapsed, whatever IsDraggable says.
		/// </summary>
		void UpdateHandleVisibility ()
		{
			if (collapsed != CollapsedPanel.None) {
				handle.Visible = false;
				return;
			}
			handle.Visible = isDraggable;
		}

		/// <summary>
		/// Moves the handle to the line rectangle widened by the grab area, then sets its resize
		/// cursor from a 10 ms timer callback rather than at once.
		/// </summary>
		void UpdateHandle ()
		{
			SetChildBounds (handle, GetLineBounds (true));
			UpdateHandleVisibility ();
			GuiHelper.Timeout (10, () => {
				if (orientation == SplitOrientation.Vertical)
					handle.Cursor = CursorType.ResizeUpDown;
				else
					handle.Cursor = CursorType.ResizeLeftRight;
				return false;
			});
		}

		/// <summary>
		/// Fills the visible divider with the theme colour. Drawing is skipped when LineWidth is 0
		/// or the window is not showing.
		/// </summary>
		class LineCanvas : Canvas
		{
			CollapsingLine owner;

			public LineCanvas (CollapsingLine owner)
			{
				this.owner = owner;
				WidgetService.Instance.Register (this);
			}

			protected override void OnDraw (Xwt.Drawing.Context ctx, Rectangle dirtyRect)
			{
				if (owner.LineWidth == 0)
					return;
				var bounds = Bounds;
				if (ParentWindow == null || !ParentWindow.Visible || ParentWindow.Screen == null)
					return;
				if (owner.orientation == SplitOrientation.Horizontal) {
					// For a horizontal split, the width is trimmed by half a pixel except on a Mac
					// screen whose scale factor is not 1.
					if (!Platform.IsMac || ParentWindow.Screen.ScaleFactor == 1)
						bounds.Width -= 0.5;
				}
				ctx.Rectangle (bounds);
				ctx.SetColor (ThemeColors.Divider);
				ctx.Fill ();
			}

			protected override void OnMouseMoved (Xwt.MouseMovedEventArgs args)
			{
				base.OnMouseMoved (args);
				if (owner.IsDraggable) {
					if (owner.Orientation == SplitOrientation.Vertical)
						Cursor = CursorType.ResizeUpDown;
					else
						Cursor = CursorType.ResizeLeftRight;
				}
			}

			protected override void OnMouseExited (EventArgs args)
			{
				base.OnMouseExited (args);
				Cursor = CursorType.Arrow;
			}
		}

		SwapButton swapButton;
		/// <summary>
		/// Draws the orientation-matching image centred in its bounds, truncated to whole pixels.
		/// On release it ends any drag and swaps the panels.
		/// </summary>
		class SwapButton : Canvas
		{
			CollapsingLine owner;
			Xwt.Drawing.Image horizontalImage;
			Xwt.Drawing.Image verticalImage;

			public SwapButton (CollapsingLine line)
			{
				ButtonReleased += HandleButtonReleased;
				owner = line;
				horizontalImage = GuiHelper.LoadImage (Decode (
                    "", "â\u0084wÂY\u0004~Á\u00A0i"
                ), true);
				verticalImage = GuiHelper.LoadImage (Decode (
                    "TokWnBC_\u0016{#>?/\r\u0019^>\u0013äëöé\u008FûßÚÔ°¿·«Î´\u009E\u0099\u0095p\u007FwksPOEj&8\u007F(1\u0001",
				    "\u001ETHE$d+Æ\u0092üÀ1"
				), true);
			}

			protected override void OnDraw (Xwt.Drawing.Context ctx, Rectangle dirtyRect)
			{
				var image = owner.orientation == SplitOrientation.Vertical ? verticalImage : horizontalImage;
				ctx.DrawImage (image, (int)(Bounds.Left + (Bounds.Width - image.Width) / 2), (int)(Bounds.Top + (Bounds.Height - image.Height) / 2));
			}

			void HandleButtonReleased (object sender, Xwt.ButtonEventArgs args)
			{
				owner.EndDrag ();
				owner.Swap ();
			}

			/// <summary>
			/// XORs each character with (seed + 7·i) mod 255, where the seed is the sum of the
			/// key's first four characters; applying it twice with the same key gives back the
			/// input.
			/// </summary>
			static string Decode (string text, string key)
			{
				var seed = (char)(key [0] + key [1] + key [2] + key [3]);
				var chars = text.ToCharArray ();
				for (var i = 0; i < chars.Length; i++)
					chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
				return new string (chars);
			}
		}

		OrientationButton orientationButton;
		class OrientationButton : Canvas
		{
			CollapsingLine owner;
			Xwt.Drawing.Image verticalImage;
			Xwt.Drawing.Image horizontalImage;
			public OrientationButton (CollapsingLine line)
			{
				ButtonReleased += HandleButtonReleased;
				owner = line;
				verticalImage = GuiHelper.LoadImage (Decode (
					"@sGkBVW+b\u0017?\u0012\u0003\u001B\u0019\rªÂÿøÇÂÝ\u009Bï³¦¸¬«\u0083\u009FÚ¨sfxlkC_fT6($2p\u0015\u0002\u0014",
					"iãj\\\u0097×\u0086§Uº"
				), true);
				horizontalImage = GuiHelper.LoadImage (Decode (
					"/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å»\u0094`oje3w[^P43+'r0\u001A\u001D\u0011\u000BòèæÉÍÝÑÃÛ\u0097©¥¿\u0093\u009B\u008AØ\u008Dkk",
					"âIâl\u0091?éð-)2^?E¬Ê"
				), true);
			}
			protected override void OnDraw (Xwt.Drawing.Context ctx, Rectangle dirtyRect)
			{
				if (owner.orientation == SplitOrientation.Vertical)
					ctx.DrawImage (verticalImage, Bounds.Left + (Bounds.Width - verticalImage.Width) / 2, Bounds.Top + (Bounds.Height - verticalImage.Height) / 2);
				else
					ctx.DrawImage (horizontalImage, Bounds.Left + (Bounds.Width - verticalImage.Width) / 2, Bounds.Top + (Bounds.Height - verticalImage.Height) / 2);
			}

			/// <summary>
			/// The orientation is toggled through the owner's setter, which clamps and relays out.
			/// Both buttons are then redrawn, since their images depend on the orientation.
			/// </summary>
			void HandleButtonReleased (object sender, Xwt.ButtonEventArgs args)
			{
				owner.EndDrag ();
				if (owner.orientation == SplitOrientation.Vertical)
					owner.Orientation = SplitOrientation.Horizontal;
				else
					owner.Orientation = SplitOrientation.Vertical;
				owner.swapButton.QueueDraw ();
				owner.orientationButton.QueueDraw ();
			}

			static string Decode (string text, string key)
			{
				var seed = (char)(key [0] + key [1] + key [2] + key [3]);
				var chars = text.ToCharArray ();
				for (var i = 0; i < chars.Length; i++)
					chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
				return new string (chars);
			}
		}

		CollapseButton collapseStartButton;
		CollapseButton collapseEndButton;
		class CollapseButton : Canvas
		{
			CollapsingLine owner;
			Xwt.Drawing.Image verticalImage;
			Xwt.Drawing.Image horizontalImage;
			bool towardStart;

			public CollapseButton (CollapsingLine line, bool towardStart)
			{
				ButtonReleased += HandleButtonReleased;
				owner = line;
				this.towardStart = towardStart;
				if (towardStart) {
					verticalImage = GuiHelper.LoadImage (Decode (
						"áÔ¦\u0088£¹¶\u0088Ã°\u009Epaewo\u0008dYZ%,#y\r\u0015\0\u001A\u000Eõíý¸ÎÔÇÛÍ´¢¼\u0094®\u0091\u0085\u0086\u00ADp)~{{",
						""
					), true);
					horizontalImage = GuiHelper.LoadImage (Decode (
						"ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085ÒMfs~ET\0fL/#%,:\u0014C'\u000Bîàäãû×íÁÈ®¿\u0083³»\u0090Å\u0082\u0097f",
						"q\u0087\u001Eu)k'!Á&f\u00A0"
					), true);
				} else {
					verticalImage = GuiHelper.LoadImage (Decode (
						"",
						"~cìÈa\u008B\u009F©^"
					), true);
					horizontalImage = GuiHelper.LoadImage (Decode (
						"_z|bUO\\Rm\u000E4+4\u0012\u0002\u0004UËäñðûÖ\u0082àÊ\u00AD¡»¢¸\u0096Å¡\u0089ma{bxVj@K/0\u001C<;\u000B\u001E_\u0008\u0011á",
						"ïû%ùXl'\u0007¨\u00A0\u000CN\u0017;"
					), true);
				}
			}
			protected override void OnDraw (Xwt.Drawing.Context ctx, Rectangle dirtyRect)
			{
				var image = owner.orientation == SplitOrientation.Vertical ? verticalImage : horizontalImage;
				ctx.DrawImage (image, Bounds.Left + (Bounds.Width - image.Width) / 2, Bounds.Top + (Bounds.Height - image.Height) / 2);
			}

			/// <summary>
			/// Ends any drag first; EndDrag does nothing when none is in progress. It then steps
			/// the collapse state toward this button's side.
			/// </summary>
			void HandleButtonReleased (object sender, Xwt.ButtonEventArgs args)
			{
				owner.EndDrag ();
				if (towardStart)
					owner.StepTowardStart ();
				else
					owner.StepTowardEnd ();
			}

			static string Decode (string text, string key)
			{
				// Keys shorter than four characters return the text unchanged.
				if (key.Length < 4) return text;
				var seed = (char)(key [0] + key [1] + key [2] + key [3]);
				var chars = text.ToCharArray ();
				for (var i = 0; i < chars.Length; i++)
					chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
				return new string (chars);
			}
		}

		void HandleButtonReleased (object sender, Xwt.ButtonEventArgs args)
		{
			EndDrag ();
		}

		bool dragging = false;
		/// <summary>
		/// In Proportional mode with collapse buttons shown, a drag that ends exactly at 0 or 1
		/// becomes a collapse. The fraction is reset to its value before the drag, so expanding
		/// again returns there. The field is set directly, bypassing the Collapsed setter, so the
		/// relayout is called here and UpdateHandle follows below.
		/// </summary>
		void EndDrag ()
		{
			if (!dragging) {
				return;
			}

			WidgetService.Instance.ReleasePointer (handle);
			dragging = false;
			if (showCollapseButtons && positionMode == PositionAnchor.Proportional) {
				if (Position == 0) {
					collapsed = CollapsedPanel.First;
					proportionalPosition = dragStartPosition;
					HandleBoundsChanged (null, null);
				} else if (Position == 1) {
					collapsed = CollapsedPanel.Second;
					proportionalPosition = dragStartPosition;
					HandleBoundsChanged (null, null);
				}
			} 
			OnDragFinished ();
			UpdateHandle ();
			Cursor = CursorType.Arrow;
		}

		/// <summary>
		/// For a vertical split the first panel spans from the top edge to the line, and the second
		/// from below the line; each is stretched by its overlap and given zero size when its space
		/// is not positive. The buttons are placed from the line's far end inward (orientation,
		/// swap, collapse end, collapse start), 16 px each and centred on the line. Hidden buttons
		/// are placed too. When a panel is collapsed, the buttons move 4 px inward so they stay
		/// inside the bounds.
		/// </summary>
		void HandleBoundsChanged (object sender, EventArgs e)
		{
			var line = GetLineBounds (false);
			var bounds = Bounds;
			if (collapsed != CollapsedPanel.None) {
				swapButton.Visible = false;
				orientationButton.Visible = false;
				collapseEndButton.Visible = collapsed == CollapsedPanel.First;
				collapseStartButton.Visible = collapsed == CollapsedPanel.Second;
			} else {
				swapButton.Visible = AllowSwap;
				orientationButton.Visible = showOrientationButton;
				if (showCollapseButtons) {
					collapseStartButton.Visible = true;
					collapseEndButton.Visible = true;
				}
			}
			if (orientation == SplitOrientation.Vertical) {
				var space = line.Top - bounds.Top;
				if (space > 0) {
					firstBounds = new Rectangle (bounds.Left, bounds.Top, (int)bounds.Width, space + FirstPanelOverlap);
				} else {
					firstBounds = new Rectangle (bounds.Left, bounds.Top, (int)bounds.Width, 0);
				}
				space = bounds.Height - (line.Top - bounds.Top);
				if (space > 0) {
					secondBounds = new Rectangle (bounds.Left, line.Top + line.Height - SecondPanelOverlap, (int)bounds.Width, space + SecondPanelOverlap);
				} else {
					secondBounds = new Rectangle (bounds.Left, line.Top + line.Height, (int)bounds.Width, 0);
				}
				if (collapsed != CollapsedPanel.None) {
					line.Top = line.Top + (collapsed == CollapsedPanel.Second ? -4 : 4);
				}
				line.Width = line.Width - ButtonSize;
				SetChildBounds (orientationButton, new Rectangle ((int)(bounds.Left + line.Width), (int)(line.Top - 8) + 1, ButtonSize, ButtonSize));
				line.Width = line.Width - ButtonSize;
				SetChildBounds (swapButton, new Rectangle ((int)(bounds.Left + line.Width), (int)(line.Top - 8) + 1, ButtonSize, ButtonSize));
				line.Width = line.Width - ButtonSize;
				SetChildBounds (collapseEndButton, new Rectangle ((int)(bounds.Left + line.Width), (int)(line.Top - 8) + 1, ButtonSize, ButtonSize));
				line.Width = line.Width - ButtonSize;
				SetChildBounds (collapseStartButton, new Rectangle ((int)(bounds.Left + line.Width), (int)(line.Top - 8) + 1, ButtonSize, ButtonSize));
			} else {
				var space = line.Left - bounds.Left;
				if (space > 0)
					firstBounds = new Rectangle (bounds.Left, bounds.Top, space + FirstPanelOverlap, (int)bounds.Height);
				else
					firstBounds = new Rectangle (bounds.Left, bounds.Top, 0,(int)bounds.Height);
				space = bounds.Width - (line.Left - bounds.Left);
				if (space > 0)
					secondBounds = new Rectangle (line.Left + line.Width - SecondPanelOverlap, line.Top, space + SecondPanelOverlap, (int)bounds.Height);
				else
					secondBounds = new Rectangle (line.Left + line.Width, line.Top, 0,(int)bounds.Height);
				if (collapsed != CollapsedPanel.None) {
					line.Left = line.Left + (collapsed == CollapsedPanel.Second ? -4 : 4);
				}
				line.Height = line.Height - ButtonSize;
				SetChildBounds (orientationButton, new Rectangle ((int)(line.Left - 8) + 1, (int)(bounds.Top + line.Height), ButtonSize, ButtonSize));
				line.Height = line.Height - ButtonSize;
				SetChildBounds (swapButton, new Rectangle ((int)(line.Left - 8) + 1, (int)(bounds.Top + line.Height), ButtonSize, ButtonSize));
				line.Height = line.Height - ButtonSize;
				SetChildBounds (collapseEndButton, new Rectangle ((int)(line.Left - 8) + 1, (int)(bounds.Top + line.Height), ButtonSize, ButtonSize));
				line.Height = line.Height - ButtonSize;
				SetChildBounds (collapseStartButton, new Rectangle ((int)(line.Left - 8) + 1, (int)(bounds.Top + line.Height), ButtonSize, ButtonSize));
			}
			// The handle is left in place during a drag; EndDrag moves it afterwards through
			// UpdateHandle.
			if (!dragging)
				UpdateHandle ();
			if (firstWidget != null)
				SetChildBounds (firstWidget, firstBounds);
			if (secondWidget != null)
				SetChildBounds (secondWidget, secondBounds);
			SetChildBounds (lineCanvas, GetLineBounds (false));
			QueueDraw ();

			// On Windows the collapse buttons are explicitly redrawn after each layout.
			if (Platform.IsWindows && showCollapseButtons) {
				collapseEndButton.QueueDraw ();
				collapseStartButton.QueueDraw ();
			}
			if (LayoutUpdated != null)
				LayoutUpdated(this, EventArgs.Empty);
		}

		/// <summary>
		/// With includeGrabArea, the rectangle is widened by GrabWidth/2 on each side and shortened
		/// by 16 px per visible button. Example: vertical, height 301, LineWidth 1, GrabWidth 8,
		/// fraction 0.5, all four buttons shown: top 150, rectangle top 146, height 9, width
		/// reduced by 64. In End mode, height 301 with fixedPosition 100 gives top 200.
		/// </summary>
		Rectangle GetLineBounds (bool includeGrabArea)
		{
			double grabOffset = 0;
			if (includeGrabArea)
				grabOffset = GrabWidth / 2;
			var bounds = Bounds;
			int buttonCount = 0;
			if (showOrientationButton)
				buttonCount++;
			if (AllowSwap)
				buttonCount++;
			if (showCollapseButtons)
				buttonCount += 2;
			double buttonsSize = includeGrabArea ? ButtonSize * buttonCount : 0;
			double top;
			if (orientation == SplitOrientation.Vertical) {
				if (collapsed == CollapsedPanel.None) {
					if (positionMode == PositionAnchor.Proportional) {
						// The pixel value is clamped with absolute limits, so the minimum sizes
						// hold even though the stored fraction is not changed here.
						top = (bounds.Height - LineWidth) * proportionalPosition;
						Clamp (ref top, true);
					} else if (positionMode == PositionAnchor.Start) {
						top = Math.Max(0, Math.Min(bounds.Height - LineWidth, fixedPosition));
					} else {
						top = Math.Max(0, Math.Min(bounds.Height - LineWidth, bounds.Height - (fixedPosition + LineWidth)));
					}
				} else {
					top = collapsed == CollapsedPanel.First ? 0:(bounds.Height - LineWidth);
				}
				top = Math.Round (top);
				return new Rectangle ((int)bounds.Left, (int)(bounds.Top + top - grabOffset), (int)(bounds.Width - buttonsSize), (int)(LineWidth + grabOffset * 2));
			}

			double left;
			if (collapsed == CollapsedPanel.None) {
				if (positionMode == PositionAnchor.Proportional) {
					left = (bounds.Width - LineWidth) * proportionalPosition;
					Clamp (ref left, true);
				} else if (positionMode == PositionAnchor.Start) {
					left = Math.Max(0, Math.Min(bounds.Width - LineWidth, fixedPosition));
				} else {
					left = Math.Max(0, Math.Min(bounds.Width - LineWidth, bounds.Width - (fixedPosition + LineWidth)));
				}
			} else {
				left = collapsed == CollapsedPanel.First ? 0:(bounds.Width - LineWidth);
			}
			left = Math.Round (left);
			return new Rectangle ((int)(bounds.Left + left - grabOffset), (int)bounds.Top, (int)(LineWidth + grabOffset * 2), (int)(bounds.Height - buttonsSize));
		}

		void OnDragFinished ()
		{
			if (DragFinished != null)
				DragFinished(this, EventArgs.Empty);
		}

		/// <summary>
		/// Start and End keep fixedPosition as a pixel distance from the leading or trailing edge;
		/// Proportional keeps a 0–1 fraction.
		/// </summary>
		public enum PositionAnchor
		{
			Proportional = 0,
			Start = 1,
			End = 2,
		}

		public enum CollapsedPanel
		{
			None = 0,
			First = 1,
			Second = 2,
		}

		/// <summary>
		/// Vertical stacks the panels top and bottom with a horizontal line; Horizontal puts them
		/// side by side. Undefined is only the initial value.
		/// </summary>
		public enum SplitOrientation
		{
			Vertical = 0,
			Horizontal = 1,
			Undefined = 2,
		}
	}
}
