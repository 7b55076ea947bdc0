/*
 * Provides a borderless window, hidden from the taskbar, that the user can move by dragging any
 * widget in _dragHandles. Off macOS, press, move and release handlers on each handle track the
 * pointer and move the window once it has travelled more than four units. On macOS, OnShown
 * instead passes the window and each handle to a helper. The background canvas draws through the
 * overridable DrawBackground.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class DraggableBorderlessWindow : __xxxx_xx_x__x___x_x_xx
	{
		protected _x___xxxxx_xxxxxxxxxxx_ _backgroundCanvas;

		private object _dragSource;

		private bool _isDragging;

		private Point _dragStartPoint;

		private Point _windowStartLocation;

		protected List<Widget> _dragHandles = new List<Widget>();

		public DraggableBorderlessWindow()
		{
			InitializeWindow();
			// AttachEvents subscribes whichever widgets are in _dragHandles at that moment, and
			// Dispose later unsubscribes the same list.
			AttachEvents();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (!WelreLio.Common.ClientInfo.IsMacOS)
			{
				foreach (Widget item in _dragHandles)
				{
					item.ButtonPressed -= OnButtonPressed;
					item.ButtonReleased -= OnButtonReleased;
					item.MouseMoved -= OnMouseMoved;
				}
			}
		}

		private void InitializeWindow()
		{
			___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.___xxxx_xx_x_xxx______x(this);
			base.ShowInTaskbar = false;
			base.Decorated = false;
			_backgroundCanvas = new _x___xxxxx_xxxxxxxxxxx_(DrawBackground);
			base.Content = _backgroundCanvas;
		}

		private void AttachEvents()
		{
			base.Shown += OnShown;
			if (!WelreLio.Common.ClientInfo.IsMacOS)
			{
				foreach (Widget item in _dragHandles)
				{
					item.ButtonPressed += OnButtonPressed;
					item.ButtonReleased += OnButtonReleased;
					item.MouseMoved += OnMouseMoved;
				}
			}
		}

		private void OnButtonPressed(object sender, ButtonEventArgs e)
		{
			if (!e.IsFromSource)
			{
				return;
			}
			e.Handled = true;
			_dragSource = sender;
			// The press point, the window location and the source widget are recorded so
			// OnMouseMoved can compute offsets from them.
			_dragStartPoint = _xx_xxx__x___x_x_____x._x_xxxxx__x__x__xx_xxxx((Widget)sender, e.Position);
			_windowStartLocation = base.Location;
			___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.______x____xx_xxxxx__xx((Widget)sender);
		}

		private void OnMouseMoved(object sender, MouseMovedEventArgs e)
		{
			if (_dragSource != sender)
			{
				return;
			}
			Point point = _xx_xxx__x___x_x_____x._x_xxxxx__x__x__xx_xxxx((Widget)sender, e.Position);
			double num = _dragStartPoint.X - point.X;
			double num2 = _dragStartPoint.Y - point.Y;
			// The drag starts only past a distance of 4 units. A 3,3 move gives about 4.24 and
			// starts it, while 2,2 gives about 2.83 and does not.
			if (!_isDragging && Math.Sqrt(num * num + num2 * num2) > 4.0)
			{
				_isDragging = true;
			}
			if (_isDragging)
			{
				// Because num holds start minus current, subtracting it yields the start location
				// plus the pointer's travel.
				Point location = _windowStartLocation;
				location.X -= num;
				location.Y -= num2;
				base.Location = location;
			}
		}

		private void OnButtonReleased(object sender, ButtonEventArgs e)
		{
			if (_dragSource != sender)
			{
				return;
			}
			_dragSource = null;
			___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xxxxx__xxxx_xxxxx_x_x_((Widget)sender);
		}

		protected virtual void DrawBackground(Xwt.Drawing.Context context, Rectangle dirtyRect, Rectangle bounds)
		{
			// Insets by half a unit and shrinks by one, so 0,0,200,100 becomes 0.5,0.5,199,99. The
			// corner radius is 5 on macOS and 0 elsewhere.
			bounds.X += 0.5;
			bounds.Y += 0.5;
			bounds.Width -= 1.0;
			bounds.Height -= 1.0;
			_x__xxx_xxx_x_x_x__x._xx__x_xxxxx__xxx___x(context, bounds, WelreLio.Common.ClientInfo.IsMacOS ? 5f : 0f, Xwt.Drawing.Colors.Transparent, _xx_xxx__x___x_x_____x._xx___x_x_xxxxx__x_xxxxx.____x_xx_x_xx____x_xx);
		}

		private void OnShown(object sender, EventArgs e)
		{
			if (WelreLio.Common.ClientInfo.IsMacOS)
			{
				___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x_x_xxx__xxx__xx__xx__x(this);
				foreach (Widget item in _dragHandles)
				{
					___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xx_xx_xxx_x__x_x_x__x(item, true);
				}
			}
		}

		public override bool ___xx_xxx_xx_x_x__xxx_x
		{
			get
			{
				return false;
			}
		}

		public override bool _xx____xx_xx__xx_____xx_
		{
			get
			{
				return false;
			}
		}
	}
}
