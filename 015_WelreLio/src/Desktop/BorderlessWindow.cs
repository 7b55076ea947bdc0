/*
 * Gives an undecorated, non-resizable window that stays out of the taskbar and shows a canvas
 * drawing its border, and lets the user move it by dragging any widget in DragWidgets. Off Mac,
 * press, move and release handlers on those widgets track the pointer in screen coordinates and
 * shift Location by the pointer's offset from the press point. On Mac, the widgets are instead
 * handed to App.Windows as native drag regions when the window is shown. Handlers are bound again
 * on Shown and detached in Dispose.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
	public class BorderlessWindow : BrainWindow
	{
		protected DrawingCanvas BackgroundCanvas;
		/// <summary>
		/// Widget that received the current press; move and release events from any other sender
		/// are ignored, and null means no press is in progress.
		/// </summary>
		private object dragSource;
		private bool isDragging;
		private Point dragStart;
		private Point windowStart;

		/// <summary>
		/// Subclasses fill this list; OnShown binds handlers to whatever it holds at that time, so
		/// widgets added after construction still take part.
		/// </summary>
		protected List<Widget> DragWidgets = new List<Widget>();

		public BorderlessWindow()
		{
			InitializeWindow();
			AttachDragHandlers();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (Platform.IsMac)
				return;
			foreach (var widget in DragWidgets)
			{
				widget.ButtonPressed -= OnButtonPressed;
				widget.ButtonReleased -= OnButtonReleased;
				widget.MouseMoved -= OnMouseMoved;
			}
		}
		void InitializeWindow()
		{
			App.Windows.Register(this);
			ShowInTaskbar = false;
			Decorated = false;
			BackgroundCanvas = new DrawingCanvas(DrawBackground);
			Content = BackgroundCanvas;
		}
		void AttachDragHandlers()
		{
			Shown += OnShown;
			if (Platform.IsMac)
				return;
			
			foreach (var widget in DragWidgets)
			{
				widget.ButtonPressed += OnButtonPressed;
				widget.ButtonReleased += OnButtonReleased;
				widget.MouseMoved += OnMouseMoved;
			}
		}

		void OnButtonPressed(object sender, ButtonEventArgs e)
		{
			// Only presses that start on the widget itself begin tracking, and the event is marked
			// handled.
			if (!e.IsFromSource)
				return;
			e.Handled = true;

			dragSource = sender;
			// The press point and the window position are both taken in screen coordinates, so
			// later offsets do not change as the widget moves with the window.
			dragStart = UiHelper.ToScreenCoordinates((Widget)sender, e.Position);
			windowStart = Location;
			App.Windows.BeginDrag((Widget)sender);
		}

		void OnMouseMoved(object sender, MouseMovedEventArgs e)
		{
			if (dragSource != sender)
				return;

			var position = UiHelper.ToScreenCoordinates((Widget)sender, e.Position);
			double dx = dragStart.X - position.X,
				dy =  dragStart.Y - position.Y;
			// A 4-unit threshold separates clicks from drags: a move of (3,3) from the press gives
			// about 4.24 and starts the drag, while (2,2) gives about 2.83 and leaves the window
			// in place.
			if (!isDragging && Math.Sqrt(dx * dx + dy * dy) > 4)
			{
				isDragging = true;
			}
			if (isDragging)
			{
				// dx is press minus current, so subtracting it adds the pointer's movement: a
				// pointer 10 units further right gives dx = -10, and X grows by 10.
				var location = windowStart;
				location.X -= dx;
				location.Y -= dy;
				Location = location;
			}
		}
		void OnButtonReleased(object sender, ButtonEventArgs e)
		{
			if (dragSource != sender)
				return;
			dragSource = null;
			App.Windows.EndDrag((Widget)sender);
		}
		protected virtual void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds)
		{
			// Shifts the outline by half a unit and shrinks it by one so the border lies inside
			// the canvas; corners are rounded only on Mac.
			bounds.X += 0.5;
			bounds.Y += 0.5;
			bounds.Width -= 1;
			bounds.Height -= 1;
			DrawingHelper.DrawRoundedRectangle(context,
				bounds, Platform.IsMac ? 5f : 0, Colors.Transparent,
			    UiHelper.Palette.WindowBorder);
		}
		void OnShown(object sender, EventArgs e)
		{
			if (!Platform.IsMac)
			{
				// Removing before adding keeps each handler attached at most once, even if the
				// window is shown again.
				foreach (var widget in DragWidgets)
				{
					widget.ButtonPressed -= OnButtonPressed;
					widget.ButtonReleased -= OnButtonReleased;
					widget.MouseMoved -= OnMouseMoved;
					widget.ButtonPressed += OnButtonPressed;
					widget.ButtonReleased += OnButtonReleased;
					widget.MouseMoved += OnMouseMoved;
				}
				return;
			}
			App.Windows.EnableNativeDrag(this);
			foreach (var widget in DragWidgets)
				App.Windows.SetDragRegion(widget, true);
		}
		public override bool SavesBounds
		{
			get { return false; }
		}
		public override bool CanResize
		{
			get { return false; }
		}
	}
}
