/*
 * A borderless, transparent window that cannot become key and floats over its owner's parent
 * window at a set offset from that window's rect. It recomputes its position whenever the offset
 * or the parent's bounds change, and it hides, shows or closes when the parent does. A 100 ms
 * timer shows or hides it based on the suspend flag, whether the parent is minimized, and a helper
 * check on the owner. Content sits inside a drawing canvas, and that canvas's draw callback hands
 * content-sized bounds to an overridable hook.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using System.Linq;

namespace WelreLio.___xx__x___x__xxx__xxx {
	public class _xx_x_xxx____xxx__x_xx_x : _xxx_xxxxx____xxxxx___ {
		private Widget content;

		private double offsetX;
		private double offsetY;
		private double windowWidth;
		private double windowHeight;
		private double contentWidth;
		private double contentHeight;

		private bool suspended;
		private readonly _x__xxxxx_x_x_xxxx______ canvas;
		private Window parentWindow;
		/// <summary>
		/// The setter moves all four parent event subscriptions from the old window to the new one,
		/// so no handler stays attached to a replaced window; assigning the current window does
		/// nothing.
		/// </summary>
		public Window _x__x____xxx__xxx_xx__x {
			get { return parentWindow; }
			private set {
				if (parentWindow == value) return;

				if (parentWindow != null) {
					parentWindow.BoundsChanged -= HandleParentBoundsChanged;
					parentWindow.Hidden -= HandleParentHidden;
					parentWindow.Shown -= HandleParentShown;
					parentWindow.Closed -= HandleParentClosed;
				}

				parentWindow = value;

				if (parentWindow != null) {
					parentWindow.BoundsChanged += HandleParentBoundsChanged;
					parentWindow.Hidden += HandleParentHidden;
					parentWindow.Shown += HandleParentShown;
					parentWindow.Closed += HandleParentClosed;
				}
			}
		}
		/// <summary>
		/// This is an offset from the parent window rect's origin, and setting it repositions the
		/// window at once.
		/// </summary>
		public Point _xx___xxx_x__xxxx_x_x {
			get { return new Point(offsetX, offsetY); }
			set {
				offsetX = value.X;
				offsetY = value.Y;

				UpdatePosition();
			}
		}

		/// <summary>
		/// Reports the content size rather than the window size, because the window may be enlarged
		/// to at least 200 on each side.
		/// </summary>
		public Rectangle ScreenBounds {
			get {
				var bounds = base.ScreenBounds;
				bounds.Width = contentWidth;
				bounds.Height = contentHeight;

				return bounds;
			}
			set {
				base.ScreenBounds = value;
			}
		}

		public _xx_x_xxx____xxx__x_xx_x (Widget owner, double width, double height) : base(owner) {
			_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.MakeWindowTransparent(this);

			Decorated = false;
			Resizable = false;
			ShowInTaskbar = false;
			Padding = 0;
			BackgroundColor = Colors.Transparent;
			CanBecomeKey = false;
			// The canvas does not exist yet here, so the null checks inside skip the canvas steps
			// and only the sizes are stored.
			_x_xx_xxxxxx______xxxx_x(width, height);
			Padding = 0;

			canvas = new _x__xxxxx_x_x_xxxx______(DrawBackground);
			base.Content = canvas;
			Closed += HandleClosed;

			// Assigning through the property subscribes to the parent's events, and UpdatePosition
			// reads this parent's rect.
			_x__x____xxx__xxx_xx__x = (Window)owner.ParentWindow;

			UpdatePosition();
			Show();

			// Returning false after disposal stops this repeating timer; otherwise returning true
			// keeps it polling every 100 ms.
			Application.TimeoutInvoke(100, () => {
				if (IsDisposed) return false;

				if (_x__x____xxx__xxx_xx__x != null) {
					var shouldShow = !suspended && _x__x____xxx__xxx_xx__x.WindowState != WindowState.Minimized && XwtWidgetHelper._x_xxx_xx_xx_______x_x_x(owner);
					if (shouldShow && !Visible)
						Show();
					else if (!shouldShow && Visible)
						Hide();
				}

				return true;
			});

			// These handlers are attached to static events and are detached in Dispose.
			_x_xx__x____xxxxxx_____x.__x_xxxx_xxx__xxxx += HandleSuspend;
			_x_xx__x____xxxxxx_____x.__x___xx_xxx__xx_xx_xx += HandleResume;
		}

		private void HandleSuspend(object sender, System.EventArgs e) {
			suspended = true;
		}

		private void HandleResume(object sender, System.EventArgs e) {
			suspended = false;
		}

		public override bool _xxx____xxxxxxx__x___x { get { return false; } }
		protected override bool _x_xx_x_xxxx__x_xxx_xx__ { get { return true; } }

		public override bool _x_x_xxxx__xxxxx_x_x__x_ { get { return false; } }

		private void HandleParentBoundsChanged(object sender, System.EventArgs e) {
			UpdatePosition();
		}

		private void HandleParentHidden(object sender, System.EventArgs e) {
			Hide();
		}

		private void HandleParentShown(object sender, System.EventArgs e) {
			Show();
		}

		private void HandleParentClosed(object sender, System.EventArgs e) {
			Close();
		}

		private void UpdatePosition() {
			var parentRect = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetWindowRect(_x__x____xxx__xxx_xx__x, false);
			_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.SetWindowBounds(this, new Rectangle(parentRect.X + offsetX, parentRect.Y + offsetY, windowWidth, windowHeight));
		}

		private void HandleClosed(object sender, System.EventArgs e) {
			// Clearing the parent first detaches the parent event handlers before disposal.
			_x__x____xxx__xxx_xx__x = null; Dispose();
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			_x_xx__x____xxxxxx_____x.__x_xxxx_xxx__xxxx -= HandleSuspend;
			_x_xx__x____xxxxxx_____x.__x___xx_xxx__xx_xx_xx -= HandleResume;
		}

/// <summary>
/// A width of 150 keeps the content at 150 but makes the window 200 wide, because the window size
/// is clamped to at least 200 per side.
/// </summary>
public void _x_xx_xxxxxx______xxxx_x(double width, double height) {
	contentWidth = width;
	contentHeight = height;

	if (content != null) {
		if (canvas != null)
			XwtWidgetHelper.__x___xxx___xxxxx__(canvas, content, new Rectangle(0, 0, contentWidth, contentHeight));
	}

	if (width != windowWidth) {
		windowWidth = System.Math.Max(200, width);
		Width = windowWidth;
	}

	if (height != windowHeight) {
		windowHeight = System.Math.Max(200, height);
		Height = windowHeight;
	}

	canvas?.QueueDraw();
}

public Widget Content {
	get { return content; }
	set {	
		// The previous content is removed only if the canvas still holds it.
		if (content != null && canvas.Children.Contains(content))
			canvas.RemoveChild(content);

		content = value;

		if (content != null)
			canvas.AddChild(content, new Rectangle(0, 0, contentWidth, contentHeight));
	}
}

		/// <summary>
		/// For a 100x50 content area at the origin, the hook receives (0.5, 0.5, 99, 49), which
		/// keeps a one-unit line inside the content area.
		/// </summary>
		private void DrawBackground(Context ctx, Rectangle dirtyRect, Rectangle bounds) {
			bounds.Width = contentWidth;
			bounds.Height = contentHeight;

			bounds.X += 0.5;
			bounds.Y += 0.5;
			bounds.Width -= 1;
			bounds.Height -= 1;
			______xxx_x__xxx_x_xx(ctx, bounds);
		}

		/// <summary>
		/// The default does nothing, so subclasses draw the background here.
		/// </summary>
		protected virtual void ______xxx_x__xxx_x_xx(Context ctx, Rectangle bounds) {

		}
}
}
