/*
 * Lets the user move a borderless overlay window that is kept out of the taskbar by dragging any
 * widget in dragHandles. Where the platform drags windows natively, OnShown registers the handles
 * as native drag regions. Otherwise the press, move and release handlers move the window
 * themselves and share dragSource, isDragging and the two start points. The canvas paints a
 * one-pixel border.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using WelreLio.Overlays;
using WelreLio.UI;
using Xwt;

namespace WelreLio.Overlays {
	public class DraggableOverlayWindow: OverlayWindow {
		protected DrawingCanvas drawingCanvas;
		/// <summary>
		/// Handle that began the current press; events from other widgets are ignored while it is
		/// set.
		/// </summary>
		private object dragSource;
		private bool isDragging;
		private Point dragStartPoint;
		private Point dragStartLocation;
		protected List<Widget> dragHandles = new List<Widget>();

		public DraggableOverlayWindow() {
			InitializeComponent();
			AttachEvents();
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (!WelreLio.PlatformInfo.Current.UsesNativeWindowDragging) {
				foreach (Widget s in dragHandles) {
					s.ButtonPressed -= OnHandleButtonPressed;
					s.ButtonReleased -= OnHandleButtonReleased;
					s.MouseMoved -= OnHandleMouseMoved;
				}
			}
		}

		private void InitializeComponent()
		{
			NativeWindowing.Service.PrepareOverlayWindow(this);
			ShowInTaskbar = false;
Decorated = false;
			drawingCanvas = new DrawingCanvas(DrawBackground);
Content = drawingCanvas;
		}

		private void AttachEvents() {
			Shown += OnShown;
			if (!WelreLio.PlatformInfo.Current.UsesNativeWindowDragging) {
				foreach (Widget s in dragHandles) {
					s.ButtonPressed += OnHandleButtonPressed;
					s.ButtonReleased += OnHandleButtonReleased;
					s.MouseMoved += OnHandleMouseMoved;
				}
			}
		}

		private void OnHandleButtonPressed(object sender, ButtonEventArgs e) {
			if (!(e.IsFromSource)) { return; }
			e.Handled = true;
			dragSource = sender;
			// Kept in screen coordinates so the point stays comparable while the window, and the
			// handle with it, moves.
			dragStartPoint = WidgetHelper.ToScreenPoint((Widget) sender, e.Position);
			dragStartLocation = Location;
			NativeWindowing.Service.CaptureMouse((Widget) sender);
		}

		private void OnHandleMouseMoved(object sender, MouseMovedEventArgs e) {
			if (dragSource != sender) { return; }
			var screenPoint = WidgetHelper.ToScreenPoint((Widget) sender, e.Position);
			var deltaX = dragStartPoint.X - screenPoint.X;
			double deltaY = dragStartPoint.Y - screenPoint.Y;
			// A drag starts only past 4 units, e.g. a 3,3 move gives about 4.24.
			if (!isDragging && Math.Sqrt(deltaX * deltaX + deltaY * deltaY) > 4) {
				isDragging = true;
			}
			if (isDragging) {
				var newLocation = dragStartLocation;
				// The delta is start minus current, so pressing at X 100 and moving to 110 gives
				// -10 and shifts the window right by 10.
				newLocation.X -= deltaX;
				newLocation.Y -= deltaY;
				Location = newLocation;
			}
		}

		private void OnHandleButtonReleased(object sender, ButtonEventArgs e) {
			if (dragSource != sender) { return; }
			dragSource = null;
			isDragging = false;
			NativeWindowing.Service.ReleaseMouse((Widget) sender);
		}

		protected virtual void DrawBackground(Xwt.Drawing.Context ctx, Rectangle dirtyRect, Rectangle bounds) {
			// The half-pixel inset and one-unit shrink keep the stroke inside the bounds.
			bounds.X += 0.5;
			bounds.Y += 0.5;
			bounds.Width -= 1;
			bounds.Height -= 1;
			DrawingUtil.DrawRoundedRectangle(ctx, bounds, WelreLio.PlatformInfo.Current.UsesNativeWindowDragging ? 5 : 0f, Xwt.Drawing.Colors.Transparent, WidgetHelper.Theme.OverlayBorderColor);
		}

		private void OnShown(object sender, EventArgs e) {
			if (WelreLio.PlatformInfo.Current.UsesNativeWindowDragging) {
				NativeWindowing.Service.EnableWindowDragging(this);
				foreach (Widget s in dragHandles) {
					NativeWindowing.Service.SetDragRegion(s, true);
				}
			} else {
				// Removing before adding leaves each handler attached once if the window is shown
				// again.
				foreach (Widget s in dragHandles) {
					s.ButtonPressed -= OnHandleButtonPressed;
					s.ButtonReleased -= OnHandleButtonReleased;
					s.MouseMoved -= OnHandleMouseMoved;
					s.ButtonPressed += OnHandleButtonPressed;
					s.ButtonReleased += OnHandleButtonReleased;
					s.MouseMoved += OnHandleMouseMoved;
				}
			}
		}

		public override bool ShouldPreventActionItemCommands  {
			get { return false; }
		}

		public override bool ShouldBlockStageInteraction  {
			get { return false; }
		}
	}
}
