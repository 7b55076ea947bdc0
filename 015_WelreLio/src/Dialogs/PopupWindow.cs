/*
 * Borderless popup window, hidden from the taskbar, that draws its own outline and can be dragged
 * by the widgets in _dragHandles. On macOS, dragging is handed to platform services when the
 * window is shown. On other platforms, mouse handlers move the window themselves. A press records
 * the screen start point and window location and captures the mouse. Moves past a 4-pixel
 * threshold shift the window by the pointer's offset. A release ends the drag and frees the
 * capture. Its bounds are not persisted and it cannot be resized.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Controls;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Dialogs {
public class PopupWindow: WindowBase  {
	protected DrawingCanvas _canvas;
	private object _dragSource;
	private bool _isDragging;
	private global::Xwt.Point _dragStartPoint;
	private global::Xwt.Point _dragStartLocation;
	/// <summary>
	/// Widgets that act as drag grips; the handlers are attached only to entries present when
	/// AttachEvents or OnShown runs.
	/// </summary>
	protected global::System.Collections.Generic.List<global::Xwt.Widget> _dragHandles = new global::System.Collections.Generic.List<global::Xwt.Widget>();
	public PopupWindow() {
		this.InitializeWindow();
		this.AttachEvents();
	}


	protected override void Dispose(bool disposing) {
		base.Dispose(disposing);
		// Unsubscribes the same three handlers AttachEvents added, on the same platforms.
		if (!Platform.IsMac) {
			foreach (global::Xwt.Widget current in this._dragHandles) {
				current.ButtonPressed -= new global::System.EventHandler<global::Xwt.ButtonEventArgs>(this.OnHandleButtonPressed);
				current.ButtonReleased -= new global::System.EventHandler<global::Xwt.ButtonEventArgs>(this.OnHandleButtonReleased);
				current.MouseMoved -= new global::System.EventHandler<global::Xwt.MouseMovedEventArgs>(this.OnHandleMouseMoved);
			}
		}
	}


	private void InitializeWindow() {
		App.PlatformServices.PrepareWindow(this);
		base.ShowInTaskbar = false;
		base.Decorated = false;
		this._canvas = new DrawingCanvas(new DrawingCanvas.DrawRoutine(this.Draw));
		base.Content = this._canvas;
	}


	private void AttachEvents() {
		base.Shown += new global::System.EventHandler(this.OnShown);
		if (!Platform.IsMac) {
			foreach (global::Xwt.Widget current in this._dragHandles) {
				current.ButtonPressed += new global::System.EventHandler<global::Xwt.ButtonEventArgs>(this.OnHandleButtonPressed);
				current.ButtonReleased += new global::System.EventHandler<global::Xwt.ButtonEventArgs>(this.OnHandleButtonReleased);
				current.MouseMoved += new global::System.EventHandler<global::Xwt.MouseMovedEventArgs>(this.OnHandleMouseMoved);
			}
		}
	}


	private void OnHandleButtonPressed(object sender, global::Xwt.ButtonEventArgs e) {
		// Only presses that start on the handle itself begin a drag; the press is marked handled.
		if (e.IsFromSource) {
			e.Handled = true;
			this._dragSource = sender;
			this._dragStartPoint = Ui.ToScreenCoordinates((global::Xwt.Widget)sender, e.Position);
			this._dragStartLocation = base.Location;
			// Capturing the mouse keeps move and release events coming to this handle even when
			// the pointer leaves it.
			App.PlatformServices.CaptureMouse((global::Xwt.Widget)sender);
		}
	}


	/// <summary>
	/// Example: start point (100,100), current point (110,103) gives num = -10 and num2 = -3. The
	/// distance is about 10.4, which is above 4, so dragging starts and the window moves 10 right
	/// and 3 down.
	/// </summary>
	private void OnHandleMouseMoved(object sender, global::Xwt.MouseMovedEventArgs e) {
		if (this._dragSource == sender) {
			global::Xwt.Point point = Ui.ToScreenCoordinates((global::Xwt.Widget)sender, e.Position);
			double num = this._dragStartPoint.X - point.X;
			double num2 = this._dragStartPoint.Y - point.Y;
			// The 4-pixel threshold keeps small jitter during a click from moving the window.
			if (!this._isDragging && Math.Sqrt(num * num + num2 * num2) > 4.0) {
				this._isDragging = true;
			}
			if (this._isDragging) {
				global::Xwt.Point location = this._dragStartLocation;
				location.X -= num;
				location.Y -= num2;
				base.Location = location;
			}
		}
	}


	private void OnHandleButtonReleased(object sender, global::Xwt.ButtonEventArgs e) {
		if (this._dragSource == sender) {
			this._dragSource = null;
			App.PlatformServices.ReleaseMouse((global::Xwt.Widget)sender);
		}
	}


	protected virtual void Draw(global::Xwt.Drawing.Context context, global::Xwt.Rectangle dirtyRect, global::Xwt.Rectangle bounds) {
		// Shifting by half a pixel and shrinking by one keeps a one-pixel stroke on pixel centres
		// and inside the window.
		bounds.X += 0.5;
		bounds.Y += 0.5;
		bounds.Width -= 1.0;
		bounds.Height -= 1.0;
		// Corners are rounded with radius 5 on macOS and square elsewhere. The fill is transparent
		// and only the themed border is drawn.
		Painter.DrawRoundedRectangle(context, bounds, Platform.IsMac ? 5f : 0f, Colors.Transparent, Ui.Theme.PopupBorderColor);
	}


	private void OnShown(object sender, global::System.EventArgs e) {
		if (Platform.IsMac) {
			App.PlatformServices.EnableWindowDragging(this);
			foreach (global::Xwt.Widget current in this._dragHandles) {
				App.PlatformServices.SetDragHandle(current, true);
			}
		}
	}

	public override bool PersistsBounds {
		get {
			return false;
		}
	}

	public override bool IsResizable {
		get {
			return false;
		}
	}
}
}
