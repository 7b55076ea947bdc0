/*
 * A single tab header drawn on a canvas: it shows a title label, paints its own background and
 * borders, and tracks a Normal, Active or Hover state that picks the label and fill colours. The
 * content widget passed in is wrapped in a hidden HBox that callers reach through a property, so
 * the tab itself only draws the header. Pointer events from both the canvas and its label go to
 * the same press, move and release handlers. These turn horizontal drags into calls on the owning
 * tab bar to slide and reorder the tab. Setting the active flag updates the state, asks the bar to
 * re-add the tab as its last child and then raises the activation event.
 */
using System;
using IxlerioForms;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using Xwt.Backends;
using SkiaSharp;
using WelreLio;
using WelreLio.BackEnds;
using WelreLio.Common.DataExchange;
using WelreLio.Common.StateAndSnapShot;
using WelreLio.Common.Database;
using WelreLio.Common.Database.Clauses;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
	public class ___xxx__xxx____xxxx__x_ : Canvas {

		private HBox contentBox;
		public Widget ____x_xxxxxxx__xx__xx__ { get { return contentBox; } }


		private Label titleLabel;
		public Widget contentWidget;

		public Widget __xx__xxx_x____xx__xx___ {
			get {
				return contentWidget;
			}
		}

		private TabState state;


		private string title;
		public string ____xxxx_xxxx_x__x_xxxxx {
			get {
				return title;
			}
			set {
				title = value;
				titleLabel.Text = value;
			}
		}
        /// <summary>
        /// Vertical slack in pixels above and below the tab bar within which a drag still reorders
        /// tabs.
        /// </summary>
        private const int DragMargin = 30;

		/// <summary>
		/// Tab height in pixels; the bar uses it as its own height request and as the height of
		/// each slot it lays out.
		/// </summary>
		public const int _xxx_xx________xxxx_____ = 23;
		public const int _x___xxx_x_xxxxx_xxxxxx_ = 1;

		_x_xxx_x_x_xxx__xxxx__xx tabBar;
		public _x_xxx_x_x_xxx__xxxx__xx ___xx_xxx__xx_x_x_x_xxx {
			get { return tabBar; }
			set { tabBar = value; }
		}

		private const int LabelPadding = 6;
		private bool isReorderable;

		/// <summary>
		/// reorderable only gates sliding in OnMouseMoved; presses and releases still notify the
		/// bar when it is false.
		/// </summary>
		public ___xxx__xxx____xxxx__x_ (string tabTitle, _x_xxx_x_x_xxx__xxxx__xx owningTabBar, Xwt.Widget content, bool reorderable = false) {
            title = tabTitle;
			tabBar = owningTabBar;
			isReorderable = reorderable;

            titleLabel = new _x_x__xxxx_x_xx_xx_x____ (tabTitle) {
				Ellipsize = Xwt.EllipsizeMode.End,
                TextColor = _x__xx__xx__xxxx_xx__x_._____xx_____x__x__xx_x
			};
            // Starts at the bar's current slot width; the bar sets the real bounds each time it
            // lays out its tabs.
            WidthRequest = owningTabBar.___xxxxx_x__xx_x__;
            AddChild (titleLabel);
            // The label is inset 6 px on each side, so a 100 px slot gives an 88 px wide label;
            // Math.Floor(0.5) gives a top of 0.
            BoundsChanged += (sender, e) => SetChildBounds (titleLabel, new Rectangle (LabelPadding, Math.Floor ((double)0.5f), owningTabBar.___xxxxx_x__xx_x__ - (LabelPadding+LabelPadding), _xxx_xx________xxxx_____));
			// state already holds the enum default Normal, so this call returns at once; the
			// initial text colour comes from the label initializer above.
			SetState (TabState.Normal);

            contentWidget = content;
            contentBox = new Xwt.HBox ();
			contentBox.PackStart (content, true);
			contentBox.Visible = false;

            ButtonPressed += OnButtonPressed;
            ButtonReleased += OnButtonReleased;
            MouseMoved += OnMouseMoved;

            MouseEntered += __xx_xx___x_xxxxx_x__xxx;
            MouseExited += ___xxxxx__x_xxx_xx_xx_x_;

            // The label covers most of the tab, so its pointer events go to the same handlers,
            // which convert positions using the sender.
            titleLabel.ButtonPressed += OnButtonPressed;
			titleLabel.ButtonReleased += OnButtonReleased;
			titleLabel.MouseMoved += OnMouseMoved;
		}
		/// <summary>
		/// Returning early when nothing changed keeps repeated hover moves from queuing redraws.
		/// </summary>
		void SetState (TabState newState) {
			if (state == newState)
				return;
			state = newState;

			if (state == TabState.Active) {
				titleLabel.TextColor = _x__xx__xx__xxxx_xx__x_._____xx_____x__x__xx_x;
			} else if (state == TabState.Hover) {
				titleLabel.TextColor = _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x;
			} else {
				titleLabel.TextColor = _x__xx__xx__xxxx_xx__x_._x_xx____x__x_xxx_xxxxx_;
			}

			QueueDraw ();
		}
		enum TabState {
            Normal,
			Active,
			Hover,
		}
		protected override void OnDraw (Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
		{
			DrawBackground (ctx, this.Bounds);
		}
		void DrawBackground (Context ctx, Xwt.Rectangle bounds)
		{
			var height = bounds.Height;
			var x = 0.0d;
			var y = 0.5d;
			var width = bounds.Width;

			var heightAdjust = 0.0d;

			// On macOS with a visible window on a screen, a scale factor of 1.0 trims 1.5 px off
			// the bottom and other scales trim 1 px; elsewhere the trim is 1.5 px.
			if (global::WelreLio.Common.ClientInfo.IsMacOS
				&& this.ParentWindow.Visible && this.ParentWindow.Screen != null) {
				heightAdjust = this.ParentWindow.Screen.ScaleFactor == 1.0 ? -1.5 : -1;
			} else {
				heightAdjust = -1.5;
			}

			// The active tab keeps its full height, so its background reaches the bottom edge
			// while inactive tabs stop just short of it.
			if (isActive)
				heightAdjust = 0;
			
            ctx.Rectangle (x,
											  y,
											  width,
											  height + heightAdjust);

			Color fillColor = _x__xx__xx__xxxx_xx__x_.___xx__x_xx_____xxxxxxx;

			switch (state) {
				case TabState.Active:
				case TabState.Hover:
					fillColor = _x__xx__xx__xxxx_xx__x_._xx__xxxxx_____x_xx__x_x;
					break;
			}

            ctx.SetColor (fillColor);
            ctx.Fill ();

            // Side borders sit half a pixel in from each edge; all lines added to the path here
            // are stroked together below at width 0.5.
            ctx.MoveTo (x + 0.5, y);
			ctx.LineTo (x + 0.5, y + height + heightAdjust);

			ctx.MoveTo (x + width - 0.5, y);
			ctx.LineTo (x + width - 0.5, y + height + heightAdjust);

			if (tabBar.____x_xxx__xx__xx__xxxx_.__x___x_xx__xx_x___x_x_x) {
				ctx.MoveTo (x + 0.5, y);
				ctx.LineTo (x + width - 0.5, y);
			}

            ctx.SetLineWidth (0.5);
            ctx.SetColor (_x__xx__xx__xxxx_xx__x_._x__xxx__xx_xx____x____);
            ctx.Stroke ();
		}
		/// <summary>
		/// Leaving the tab drops Hover and returns to Active or Normal according to the active
		/// flag.
		/// </summary>
		public void ___xxxxx__x_xxx_xx_xx_x_ (object sender, EventArgs e)
		{
            SetState (isActive ? TabState.Active : TabState.Normal);
		}
		void OnButtonPressed (object sender, Xwt.ButtonEventArgs e)
		{
			// The screen position becomes the baseline for drag deltas, and the tab's current slot
			// bounds in the bar are stored in the public field.
			e.Handled = true;

			isPressed = true;
			pressLocation = ToScreenLocation (e.Position, (Xwt.Widget)sender);
			lastLocation = pressLocation;
			_x________xxx__x__x__ = tabBar.GetChildBounds (this);
            _xxxxx_____x_xxxx___x.Platform._xx_xx___x__x_xxxxx_x_x_ ((Xwt.Widget)sender);
		}
		void OnButtonReleased (object sender, Xwt.ButtonEventArgs e)
		{
			// After notifying the owner, the bar lays out all tabs with none skipped, so a dragged
			// tab snaps into its slot in the possibly changed order.
			if (tabBar != null)
				tabBar.____x_xxx__xx__xx__xxxx_.____xx_x_x_x____x____xx (this);
			isPressed = false;
			tabBar._x__xxx__xx__xx___x___ (null);
            _xxxxx_____x_xxxx___x.Platform.____x_xxxxxx___xx_xx_x_x ((Xwt.Widget)sender);
		}
		private Point pressLocation, lastLocation;
		Point ToScreenLocation (Point position, Xwt.Widget widget)
		{
            // Adds the platform's point for the widget to the event position, so deltas match
            // whether the event came from the tab or its label.
            var p = _xxxxx_____x_xxxx___x.Platform._x_xx_x_x_xx_xx_xxx_x(widget);
			return new Point (p.X + position.X, p.Y + position.Y);
		}
		Point ToParentLocation (Point position, Xwt.Widget widget)
		{
            var p = _xxxxx_____x_xxxx___x.Platform.__x_x__xx_x__xx____xxxx_(widget);

			// For the label, the tab's own offset is added to the label's, so positions from
			// either sender are comparable in the drag-area test.
			if (widget != this) {
                var p2 = _xxxxx_____x_xxxx___x.Platform.__x_x__xx_x__xx____xxxx_(this);
				p.X += p2.X;
				p.Y += p2.Y;
			}

			return new Point (position.X + p.X, position.Y + p.Y);
		}

		void OnMouseMoved (object sender, Xwt.MouseMovedEventArgs e)
		{
			// Without a press, movement only means hover.
			if (!isPressed) {
				SetState (TabState.Hover);
				return;
			}
			
			Point loc = ToScreenLocation (e.Position, (Xwt.Widget)sender);
			if (tabBar != null) {
				if (tabBar.____x__xxx__xx__x__x_xxx != 1
					|| __x_xx_x_____xx_x_xxxx_x._x__x_x_xxxxxxx__x__xxxx != 1) {
					Point localLocation = ToParentLocation (e.Position, (Xwt.Widget)sender);
					
					// Bar width by bar height plus 30 px above and below; a 23 px bar gives y from
					// -30 to 53.
					Rectangle dragArea = new Rectangle (0, -DragMargin, tabBar.Size.Width, tabBar.Size.Height + DragMargin * 2);
					if (isReorderable && dragArea.Contains(localLocation)
						&& tabBar.____x__xxx__xx__x__x_xxx > 1) {
						// Delta since the previous move event; last X 100 and now 112 moves the
						// tab 12 px right.
						double delta = loc.X - lastLocation.X;

						tabBar._xx____xxxxxxxx__xxxxx_ (
							this,
							delta);
					}
					
				}
			}
			// Updated even when the tab did not move, so leaving and re-entering the drag area
			// does not produce one large jump.
			lastLocation = loc;
		}

		public bool _xx_x__x__x_x______x___ {
			get {
				return isActive;
			}
			set {
				isActive = value;
				SetState (
					isActive
					? TabState.Active
					: TabState.Normal
					);

				// Activating asks the bar to re-add this tab as its last child before the
				// activation handler runs; deactivating only changes the state.
				if (isActive && tabBar != null)
					tabBar._x__xxxx_xxxx_x__xxxxx_x (this);
				if (isActive)
					_xxx__xx_x_xxx_x__xxx__?.Invoke (this, EventArgs.Empty);
			}
		}
		bool isActive;
		/// <summary>
		/// Slot bounds of the tab within the bar, captured on each press.
		/// </summary>
		public Rectangle _x________xxx__x__x__;
		public Rectangle ____xxxxx___x_x__x_xx__;
		public void __xx_xx___x_xxxxx_x__xxx (object sender, EventArgs e)
		{
            SetState (TabState.Hover);
		}
		bool isPressed;
		public EventHandler _xxx__xx_x_xxx_x__xxx__;
	}
}
