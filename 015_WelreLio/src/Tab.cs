/*
 * Draws one tab header with a title label and lets the user drag it sideways to reorder it inside
 * its TabGroup. A press records the pointer's screen position and selects the tab through App.UI.
 * Each later move with the button held passes the horizontal change since the last move to
 * TabGroup.MoveTab. Release ends the drag through the group's TabView and lays the group out
 * again. The state field sets both the label color and the header background, and DragAndDropTab
 * holds it at Selected while a drag-and-drop is active.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Motion;
using Xwt.Drawing;

namespace WelreLio
{
	public class Tab : Canvas
	{
		/// <summary>
		/// The label's layout height is this minus 7, which gives 23. In HandleMouseMoved it is
		/// also the vertical slack above and below the group within which a drag still moves the
		/// tab.
		/// </summary>
		const int cusHeaderHeight = 30;
		public const int HeaderHeight = 23;
		public const int Border = 1;
		const int headerMargin = 6;
		
		HBox contentHeadBox;
		Label titleLabel;
		
		public Widget contentHeadBoxWidget { get { return contentHeadBox; } }
		public Widget contentWidget; 

		public Rectangle headerBounds;
		public Rectangle contentBounds;
		
		public EventHandler Selected;
		
		bool closeable;
		Point dragOffset;
		Point oldDragLoc;
		
		bool buttonDown = false;
		
		TabGroup group;
		
		public Widget CloseBtn {get{return contentWidget;}}
		
		public string TabTitle {
			get {
				return tabTitle;
			}
			set {
				tabTitle = value;
				titleLabel.Text = value;
			}
		}
		string tabTitle;
		
		public TabGroup TabGroup {
			get {
				return group;
			}
			set {
				group = value;
			}
		}
		
		
		public Tab (string title, TabGroup group, Widget contentWidget, bool closeable = false)
		{
			tabTitle = title;
			this.group = group;
			this.closeable = closeable;
			
			// The label starts with the selected text color. Because state starts at Normal, the
			// SetState call below returns early, so this color stays until the state changes.
			titleLabel = new TabLabel (title) { Ellipsize = EllipsizeMode.End, TextColor = Colors.TabHeaderSelTextColor };
			
			WidthRequest = group.DefaultTabWidth;
			AddChild (titleLabel);
			// The label bounds are recomputed on every resize: 6 in from the left, width
			// DefaultTabWidth minus 12, y 0 (Math.Floor of 0.5), height 23.
			BoundsChanged += delegate(object sender, EventArgs e) {
				CanvasHelper.ComputeChildBounds (this, titleLabel, new Rectangle (headerMargin, Math.Floor (1d / 2d), group.DefaultTabWidth - headerMargin * 2, cusHeaderHeight - 7));
			};
			
			SetState (State.Normal);
			
			this.contentWidget = contentWidget;
			
			contentHeadBox = new HBox ();
			contentHeadBox.PackStart (contentWidget,true);
			contentHeadBox.Visible = false;
			
			ButtonPressed += HandleButtonPressed;
			ButtonReleased += HandleButtonReleased;
			MouseMoved += HandleMouseMoved;
			MouseEntered += HandleMouseEntered;
			MouseExited += HandleMouseExited;
			
			// The label gets the same handlers so that a press on the title starts a drag too.
			// Each handler treats sender as the widget that the event position is relative to.
			titleLabel.ButtonPressed += HandleButtonPressed;
			titleLabel.ButtonReleased += HandleButtonReleased;
			titleLabel.MouseMoved += HandleMouseMoved;
		}
		
		enum State
		{
			Normal,
			Hover,
			Selected
		}
		
		void SetState (State st)
		{
			// Skipping an unchanged state avoids a redraw on every mouse move over the tab.
			if (state == st)
				return;
			
			state = st;
			
			if (state == State.Selected)
				titleLabel.TextColor = Colors.TabHeaderSelTextColor;
			else if (state == State.Hover)
				titleLabel.TextColor = Colors.TabHeaderHoverTextColor;
			else
				titleLabel.TextColor = Colors.TabHeaderNormTextColor;
			
			QueueDraw ();
		}
		
		protected override void OnDraw (Context ctx, Rectangle dirtyRect)
		{		
			DrawBackground (ctx, Bounds);
		}
		
		void DrawBackground (Context ctx, Rectangle bounds)
		{
			double w = bounds.Height;
			double x = 0;
			double y = .5;
			double headerWidth = bounds.Width;
			double mpw;
			// mpw trims the filled height. It is -1.5 by default, -1 when borders are shown on a
			// screen whose scale factor is not 1, and 0 while dragging. For a height of 23 and
			// -1.5, the fill runs from y 0.5 to y 22.
			if (AppConfig.Context.ShowBorder && ParentWindow.Visible && ParentWindow.Screen != null)
				mpw = ParentWindow.Screen.ScaleFactor == 1 ? -1.5d : -1d;
			else
				mpw = -1.5;
			
			if (_dragAndDropTab)
				mpw = 0d;
			
			ctx.Rectangle (x, y, headerWidth, w + mpw);
			Color headerBackground;
			if (state == State.Selected || state == State.Hover)
				headerBackground = Colors.TabHeaderSelBackground;
			else 
				headerBackground = Colors.TabHeaderBackground;
			ctx.SetColor (headerBackground);

			ctx.Fill ();
			
			// Half-pixel offsets center the 0.5-wide separator lines on pixel edges. Both side
			// lines, and the top line when the view has markup, are stroked together in one color.
			ctx.MoveTo (x+0.5, y);
			ctx.LineTo (x+0.5, y + w + mpw);
			ctx.MoveTo (x+headerWidth - 0.5, y);
			ctx.LineTo (x+headerWidth - 0.5, y + w + mpw);
			if (group.TabView.HasMarkup) {
				ctx.MoveTo (x+0.5, y);
				ctx.LineTo (x+headerWidth - 0.5, y);
			}
			ctx.SetLineWidth (0.5);
			ctx.SetColor (Colors.TabHeaderSepColor);
			ctx.Stroke ();
		}
		
		public void HandleMouseExited (object sender, EventArgs e)
		{
			// While a drag-and-drop is active, leaving keeps the tab highlighted as selected.
			SetState (_dragAndDropTab ? State.Selected : State.Normal);
		}
		
		void HandleButtonPressed (object sender, ButtonEventArgs args)
		{
			// The press is marked handled so it is not passed on. The start point adds the event
			// position to App.UI.GetPointInScreen of the sender, and it serves as both the drag
			// origin and the first previous location.
			args.Handled = true;
			buttonDown = true;
			
			dragOffset = GetPointInTabGroup (args.Position, (Widget)sender);
			oldDragLoc = dragOffset;
			
			headerBounds = group.GetChildBounds (this);
			
			App.UI.SelectTab ((Widget)sender);
		}
		
		void HandleButtonReleased (object sender, ButtonEventArgs e)
		{
			if (group != null)
				group.TabView.EndTabDrag (this);
			
			buttonDown = false;
			group.UpdateTabLayout (null, true);
			
			App.UI.ShowButtonsFocus ((Widget)sender);
		}
		
		Point GetPointInTabGroup (Point p, Widget from)
		{
			Point bp = App.UI.GetPointInScreen (from);
			return new Point (bp.X + p.X, bp.Y + p.Y);
		}
		
		Point GetPointInTabCoors (Point p, Widget from)
		{
			// This starts from the sender's window-relative point. When the sender is the label,
			// the tab's own window point is added as well.
			Point bp = App.UI.GetPointInWindow (from);
			if (from != this) {
				Point tp = App.UI.GetPointInWindow (this);
				bp.X += tp.X;
				bp.Y += tp.Y;
			}
			return new Point (p.X + bp.X, p.Y + bp.Y);
		}

		void HandleMouseMoved (object sender, MouseMovedEventArgs e)
		{

			if (!buttonDown)
			{
				SetState (State.Hover);

				return;
			}
			
			Point p = GetPointInTabGroup (e.Position, (Widget)sender);
			// A lone tab in the only main window never moves. Otherwise the tab moves only when it
			// is closeable, the group holds more than one tab, and the pointer lies within the
			// group's width and up to 30 above or below it.
			if (group == null || group.TabCount != 1 || MainWindows.Count != 1) {
				if (group != null) {
					Point np = GetPointInTabCoors (e.Position, (Widget)sender);
					Rectangle dragBounds = new Rectangle (0, -cusHeaderHeight, group.Size.Width, group.Size.Height + cusHeaderHeight * 2);
					
					if (closeable && dragBounds.Contains (np) && group.TabCount > 1) {
						// Example: if the last location was X 100 and the pointer is now at X 112,
						// diff is 12 and the tab shifts 12 to the right.
						double diff = p.X - oldDragLoc.X;
						group.MoveTab (this, diff);
					}
				}
			}
			
			// This is updated even when no move happens, so the next delta counts from the current
			// pointer and never builds up.
			oldDragLoc = p;
		}

		public void HandleMouseEntered (object sender, EventArgs e)
		{
			SetState (State.Hover);

		}
		
		bool _dragAndDropTab;
		
		public bool DragAndDropTab {
			get {
				return _dragAndDropTab;
			}
			set {
				_dragAndDropTab = value;
				// Bringing the tab on top makes it draw over its neighbours. Selected is raised
				// only when the flag turns on.
				SetState (value ? State.Selected : State.Normal);
				if (value == true && group != null) {
					group.MakeTabOnTop (this);
				}
				if (value) {
					Selected?.Invoke (this, EventArgs.Empty);
				}
			}
		}
		
		State state;
	}
}
